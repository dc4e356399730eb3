/*
 * Holds the insurance of one visit as settable properties: a guarantor block (vins_g...), a
 * primary block (vins_p...) and a secondary block (vins_s...), each with names, and with insurer
 * and relationship as nullable int ids. The workers' compensation flag is a plain bool. Copy moves
 * every column value from this object onto another one but leaves the target's Status alone. A
 * caller can therefore load new values into an object it already tracks without changing how that
 * object is marked.
 */
using xLab.Enums;

namespace xLab.Types
{
    /// <summary>
    /// Columns of a row of the visitins table: guarantor, primary and secondary insurance of the
    /// visit vins_vid; relationships and insurers are ids.
    /// </summary>
    public class VisitInsuranceDtoType
    {
        /// <summary>
        /// The visit this insurance belongs to, held as a string id.
        /// </summary>
        public string vins_vid { get; set; }
        public string vins_glname { get; set; }
        public string vins_gfname { get; set; }
        public string vins_gmi { get; set; }
        public string vins_gaddr1 { get; set; }
        public string vins_gaddr2 { get; set; }
        public string vins_gcity { get; set; }
        public string vins_gcity2 { get; set; }
        public string vins_gstate { get; set; }
        public string vins_gcountry { get; set; }
        public string vins_gzip { get; set; }
        /// <summary>
        /// The guarantor's relationship is an int id, not text.
        /// </summary>
        public int? vins_grelationship { get; set; }
        public bool vins_workmanscomp { get; set; }
        /// <summary>
        /// The primary insurer is an int id; the names, group, plan code and policy that follow
        /// belong to the primary block.
        /// </summary>
        public int? vins_pinsurance { get; set; }
        public string vins_pfname { get; set; }
        public string vins_plname { get; set; }
        public string vins_pmi { get; set; }
        public string vins_pgroup { get; set; }
        public string vins_pplancode { get; set; }
        public string vins_ppolicy { get; set; }
        public int? vins_prelationship { get; set; }
        /// <summary>
        /// The secondary block mirrors the primary block field for field.
        /// </summary>
        public int? vins_sinsurance { get; set; }
        public string vins_sfname { get; set; }
        public string vins_slname { get; set; }
        public string vins_smi { get; set; }
        public string vins_sgroup { get; set; }
        public string vins_splancode { get; set; }
        public string vins_spolicy { get; set; }
        public int? vins_srelationship { get; set; }
        /// <summary>
        /// An eStatus value that belongs to the object, not to the visitins row; Copy does not
        /// touch it.
        /// </summary>
        public eStatus Status { get; set; }

        /// <summary>
        /// Overwrites the target's columns with this insurance's values; Status stays.
        /// </summary>
        public void Copy(VisitInsuranceDtoType target_)
        {
            // Assigns all 29 column values one by one. Strings are immutable, so sharing the
            // references is enough. Status is left out, so a target marked, for example, Unchanged
            // keeps that mark after receiving new values. A column added to the class must also be
            // added here, or Copy will leave it at the target's old value.
            target_.vins_vid = vins_vid;
            target_.vins_glname = vins_glname;
            target_.vins_gfname = vins_gfname;
            target_.vins_gmi = vins_gmi;
            target_.vins_gaddr1 = vins_gaddr1;
            target_.vins_gaddr2 = vins_gaddr2;
            target_.vins_gcity = vins_gcity;
            target_.vins_gcity2 = vins_gcity2;
            target_.vins_gstate = vins_gstate;
            target_.vins_gcountry = vins_gcountry;
            target_.vins_gzip = vins_gzip;
            target_.vins_grelationship = vins_grelationship;
            target_.vins_workmanscomp = vins_workmanscomp;
            target_.vins_pinsurance = vins_pinsurance;
            target_.vins_pfname = vins_pfname;
            target_.vins_plname = vins_plname;
            target_.vins_pmi = vins_pmi;
            target_.vins_pgroup = vins_pgroup;
            target_.vins_pplancode = vins_pplancode;
            target_.vins_ppolicy = vins_ppolicy;
            target_.vins_prelationship = vins_prelationship;
            target_.vins_sinsurance = vins_sinsurance;
            target_.vins_sfname = vins_sfname;
            target_.vins_slname = vins_slname;
            target_.vins_smi = vins_smi;
            target_.vins_sgroup = vins_sgroup;
            target_.vins_splancode = vins_splancode;
            target_.vins_spolicy = vins_spolicy;
            target_.vins_srelationship = vins_srelationship;
        }
    }
}
