/*
 * Builds TestsDto objects from database rows and adds each one to the model's lDto collection. The
 * DataTable overload calls the DataRow overload once per row, in row order. The DataRow overload
 * reads each column into a new dto, adds it to lDto and returns it.
 */
using System.Data;
using xLab.Enums;
using prineTia.Framework;

namespace xLab.Common
{
    public static class TestModelExtensions
    {
        public static void Init(this TestModel model_, DataTable dt_)
        {
            // An empty table adds nothing. There is no check for an existing ts_id, so loading the
            // same table twice adds every row again.
            foreach (DataRow row in dt_.Rows)
                model_.Init(row);
        }
        public static TestsDto Init(this TestModel model_, DataRow dr)
        {
            // Status is set to NoChanges because the dto matches the stored row. Column cs_type is
            // read into SampleTypeId. ts_billcode, ts_frequency and IsOrderable are not read, so
            // they keep their TestsDto defaults.
            var dto = new TestsDto
            {
                ts_id = dr.ToInt("ts_id", true),
                ts_code = dr.ToDbString("ts_code"),
                ts_name = dr.ToDbString("ts_name"),
                ts_type = dr.ToInt("ts_type", true),
                ts_volume = dr.ToDecimal("ts_volume"),
                ts_primarycontainer = dr.ToInt("ts_primarycontainer", true),
                ts_alqcontainer = dr.ToInt("ts_alqcontainer", true),
                ts_confidential = dr.ToBool("ts_confidential"),
                ts_note = dr.ToDbString("ts_note"),
                ts_noreport = dr.ToBool("ts_noreport"),
                ts_uid = dr.ToDbString("ts_uid"),
                ts_loinc = dr.ToDbString("ts_loinc"),
                ts_lastmodified = dr.DbToDateTime("ts_lastmodified"),
                cs_notes = dr.ToDbString("cs_notes"),
                SampleTypeId = dr.ToInt("cs_type", true),
                ts_group = dr.ToInt("ts_group", true),
                ts_cpt = dr.ToDbString("ts_cpt"),
                ts_preliminary = dr.ToBool("ts_preliminary"),
                ts_prelimtext = dr.ToDbString("ts_prelimtext"),
                ts_DOHreporting = dr.ToBool("ts_DOHreporting"),
                ts_device_ident = dr.ToDbString("ts_device_ident"),
                ts_bloodcoll_required = dr.ToBool("ts_bloodcoll_required"),
                ts_supporticd= dr.ToBool("ts_supporticd") ,
                Status = eStatus.NoChanges,
            };
            model_.lDto.Add(dto);
            return dto;
        }
    }
}
