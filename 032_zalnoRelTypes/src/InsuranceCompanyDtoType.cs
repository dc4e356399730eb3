namespace xLab.Types
{
    /// <summary>
    /// Columns of a row of the insurance table, as the web portal copies them.
    /// </summary>
    public class InsuranceCompanyDtoType
    {
        public string ins_name { get; set; }
        public string ins_addr1 { get; set; }
        public string ins_addr2 { get; set; }
        public string ins_city { get; set; }
        public string ins_state { get; set; }
        public string ins_zip { get; set; }
        public string ins_phone { get; set; }
        public string ins_fax { get; set; }
        public string ins_contact { get; set; }
        public string ins_carriercode { get; set; }
    }
}
