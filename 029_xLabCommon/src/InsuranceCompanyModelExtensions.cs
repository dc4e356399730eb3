/*
 * Turns each DataTable row into an InsuranceCompanyDto marked Persistent and appends it to the
 * model's lDto; both FromQuery and ReadPersistent fill their models through this.
 */
using System.Data;
using prineTia.Framework;
using xLab.Enums;


namespace xLab.Common
{
    public static class InsuranceCompanyModelExtensions
    {
        public static void Init(this InsuranceCompanyModel model_, DataTable dt_)
        {
            foreach (DataRow dr in dt_.Rows)
            {
                // Rows are appended in table order without clearing lDto first, so a second Init
                // on the same model adds every row a second time.
                model_.lDto.Add(new InsuranceCompanyDto
                {
                    ins_id = dr.ToInt("ins_id", true),
                    ins_name = dr.ToDbString("ins_name"),
                    ins_addr1 = dr.ToDbString("ins_addr1"),
                    ins_addr2 = dr.ToDbString("ins_addr2"),
                    ins_city = dr.ToDbString("ins_city"),
                    ins_state = dr.ToDbString("ins_state"),
                    ins_zip = dr.ToDbString("ins_zip"),
                    ins_phone = dr.ToDbString("ins_phone"),
                    ins_fax = dr.ToDbString("ins_fax"),
                    ins_contact = dr.ToDbString("ins_contact"),
                    ins_billtype = dr.ToInt("ins_billtype", true),
                    ins_carriercode = dr.ToDbString("ins_carriercode"),
                    lastmodified = dr.DbToDateTime("lastmodified"),
                    Status = eStatus.Persistent
                });
            }
        }
    }
}
