/*
 * Builds InstrumentDto entries in the model's lDto from instrument rows, joining each row to
 * DeviceModel.Persistent by inst_devid and then to FacilityModel.Persistent by that device's
 * facility. Both caches must be loaded first, or the device and facility fields stay null. The
 * table overload appends every row; the row overload appends one entry and also returns it.
 */
using System.Data;
using prineTia.Framework;
using xLab.Enums;

namespace xLab.Common;
public static class InstrumentModelExtensions
{
	public static void Init(this InstrumentModel model_, DataTable dt_)
	{
		foreach (DataRow Row_ in dt_.Rows)
		{
			InstrumentDto Dto_ = new()
			{
				inst_id = Row_.ToInt("inst_id"),
				inst_devid = Row_.ToInt("inst_devid"),
				inst_dl_devid = Row_.ToInt("inst_dl_devid"),
				inst_type = (InstrumentType)Row_.ToInt("inst_type").Value,
				inst_wstype = (WorkstationType)Row_.ToInt("inst_wstype").Value,
				inst_referenceby = (WorkstationRefBy)Row_.ToInt("inst_referenceby").Value,
				inst_attributes = Row_.ToInt("inst_attributes"),
				inst_reflab = Row_.ToInt("inst_reflab"),
				lastmodified = Row_.DbToDateTime("lastmodified"),
				Device = DeviceModel.Persistent.Find(d => d.dev_id == Row_.ToInt("inst_devid")),
				dev_alias = DeviceModel.Persistent.Find(d => d.dev_id == Row_.ToInt("inst_devid"))?.dev_alias,
				dev_name = DeviceModel.Persistent.Find(d => d.dev_id == Row_.ToInt("inst_devid"))?.dev_name,
				dev_facility = DeviceModel.Persistent.Find(d => d.dev_id == Row_.ToInt("inst_devid"))?.dev_facility,				
				Status = eStatus.Read
			};
			// When no device or facility matches, the four facility strings become null despite
			// their empty-string defaults.
			var Facility = FacilityModel.Persistent.Find(f => f.fid == Dto_.dev_facility);
			Dto_.FacilityName = Facility?.fname;
			Dto_.FacilityCity = Facility?.fcity;
			Dto_.FacilityState = Facility?.fstate;
			Dto_.FacilityAddress = Facility?.faddr1;
			model_.lDto.Add(Dto_);
		}
	}
	public static InstrumentDto Init(this InstrumentModel model_, DataRow dr)
	{
		InstrumentDto Dto_ = new()
		{
			inst_id = dr.ToInt("inst_id"),
			inst_devid = dr.ToInt("inst_devid"),
			inst_dl_devid = dr.ToInt("inst_dl_devid"),
			inst_type = (InstrumentType)dr.ToInt("inst_type").Value,
			inst_wstype = (WorkstationType)dr.ToInt("inst_wstype").Value,
			inst_referenceby = (WorkstationRefBy)dr.ToInt("inst_referenceby").Value,
			inst_attributes = dr.ToInt("inst_attributes"),
			inst_reflab = dr.ToInt("inst_reflab"),
			lastmodified = dr.DbToDateTime("lastmodified"),
			Device = DeviceModel.Persistent.Find(d => d.dev_id == dr.ToInt("inst_devid")),
			dev_alias = DeviceModel.Persistent.Find(d => d.dev_id == dr.ToInt("inst_devid"))?.dev_alias,
			dev_name = DeviceModel.Persistent.Find(d => d.dev_id == dr.ToInt("inst_devid"))?.dev_name,
			dev_facility = DeviceModel.Persistent.Find(d => d.dev_id == dr.ToInt("inst_devid"))?.dev_facility,			
			Status = eStatus.Read
		};
		var Facility = FacilityModel.Persistent.Find(f => f.fid == Dto_.dev_facility);
		Dto_.FacilityName = Facility?.fname;
		Dto_.FacilityCity = Facility?.fcity;
		Dto_.FacilityState = Facility?.fstate;
		Dto_.FacilityAddress = Facility?.faddr1;
		// The entry is appended as well as returned, so loading the same row through both
		// overloads gives duplicates.
		model_.lDto.Add(Dto_);
		return Dto_;
	}
}
