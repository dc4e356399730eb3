/*
 * Fills a DrugOrderModel's lDto from a drugorder DataTable, appending one Normal DTO per row
 * without clearing earlier entries.
 */
using System.Data;
using prineTia.Framework;
using xLab.Enums;

namespace xLab.Common
{
    public static class DrugOrderModelExtensions
    {
        public static void Init(this DrugOrderModel model_, DataTable dt_)
        {
            foreach (DataRow dr in dt_.Rows)
            {
                // DrugFamily comes from DrugFamilyModel's cache, so it is null unless the families
                // were read first.
                model_.lDto.Add(
                    new DrugOrderDto()
                    {
                        idx = dr.ToInt("idx", true),
                        class_idx = dr.ToInt("class_idx", true),
                        Metabolite_idx = dr.ToInt("Metabolite_idx", true),
                        Order = dr.ToInt("order", true),
                        lastmodified = dr.DbToDateTime("lastmodified"),
                        DrugFamily = DrugFamilyModel.FromId(dr.ToInt("class_idx", true)),

                        Status = eStatus.Normal
                    });
            }
        }
    }
}
