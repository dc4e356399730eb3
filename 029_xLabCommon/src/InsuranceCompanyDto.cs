/*
 * Holds one insurance company row as settable properties. Four shared placeholder instances use
 * negative ids so they stay apart from database ids. A string indexer reads or writes any property
 * by name through reflection, and equality compares only the name and address fields.
 */
using System;
using xLab.Enums;
using prineTia.Framework;


namespace xLab.Common
{
    public class InsuranceCompanyDto : IEquatable<InsuranceCompanyDto>
    {
        public int? ins_id { get; set; } = null;
        public string ins_name { get; set; } = string.Empty;
        public string ins_addr1 { get; set; } = string.Empty;
        public string ins_addr2 { get; set; } = string.Empty;
        public string ins_city { get; set; } = string.Empty;
        public string ins_state { get; set; } = string.Empty;
        public string ins_zip { get; set; } = string.Empty;
        public string ins_phone { get; set; } = string.Empty;
        public string ins_fax { get; set; } = string.Empty;
        public string ins_contact { get; set; } = string.Empty;
        public int? ins_billtype { get; set; } = null;
        public DateTime lastmodified { get; set; }
        public string ins_carriercode { get; set; } = string.Empty;
        public eStatus Status { get; set; } = eStatus.New;

        /// <summary>
        /// These are static fields, each holding one mutable instance, so a change made through any
        /// of them is seen by every caller; InsuranceCompanyModel.MakeCbOptions puts the id of
        /// Select (-2) in the default option list.
        /// </summary>
        public static InsuranceCompanyDto Select = new InsuranceCompanyDto { ins_id = -2, ins_name = "Select Insurance Company" };
        public static InsuranceCompanyDto New = new InsuranceCompanyDto { ins_id = -1, ins_name = "New Insurance Company" };
        public static InsuranceCompanyDto Default = new InsuranceCompanyDto { ins_id = -3, ins_name = "Default Insurance Company" };
        public static InsuranceCompanyDto None = new InsuranceCompanyDto { ins_id = -4, ins_name = "" };

        [Skip(true)]
        public object this[string propertyName]
        {
            // An unknown property name makes GetProperty return null, so both get and set then
            // throw NullReferenceException; a set with a value of the wrong type throws
            // ArgumentException.
            get { return GetType().GetProperty(propertyName).GetValue(this, null); }
            set { GetType().GetProperty(propertyName).SetValue(this, value, null); }
        }

        public bool Equals(InsuranceCompanyDto other_)
		{
            if (ReferenceEquals(this, other_)) return true;

            // Id, zip, phone, fax, contact, bill type, carrier code and status are ignored, so two
            // rows with the same name and address compare equal even when their ids differ.
            return other_ is not null &&
                   ins_name == other_.ins_name &&
                   ins_addr1 == other_.ins_addr1 &&
                   ins_addr2 == other_.ins_addr2 &&
                   ins_city == other_.ins_city &&
                   ins_state == other_.ins_state;
        }
    }
}
