using System;
using System.Data;
using prineTia.Framework;
using prineTia.Types;
using xLab.Enums;

namespace xLab.Common
{
  public class LockingDto
  {

    public int? Lockid { get; set; } = null;
    public LockType Lockrectype { get; set; } = LockType.None;
    public int? Lockrecno { get; set; } = null;
    public string Locrecid { get; set; } = string.Empty;
    public int? Lockedby { get; set; } = null;
    public DateTime Lockdt { get; set; } = DateTime.MinValue;
    public string Locguid { get; set; } = string.Empty;
    public xLab.Enums.eStatus Status { get; set; } = eStatus.New;
    public LockStatus Lockstatus { get; set; } = LockStatus.None;
  }
  public static class LockingModelExtensions
  {
    /// <summary>
    /// Fills the model's Dto from one lock row and marks it Complete, since it came from the
    /// database.
    /// </summary>
    public static void Init(this LockingModel model_, DataRow dr)
    {
      model_.Dto = new LockingDto
      {
        Lockid = dr.ToInt("lockid", true),
        Lockrectype = (LockType)dr.ToInt("lockrectype", true).Value,
        Lockrecno = dr.ToInt("lockrecno", true),
        Locrecid = dr.ToDbString("lockrecid"),
        Lockedby = dr.ToInt("lockedby", true),
        Lockdt = dr.ToDbDateTime("lockdt"),
        Locguid = dr.ToDbString("lockguid"),
        Status = eStatus.Complete
      };
    }
  }
}
