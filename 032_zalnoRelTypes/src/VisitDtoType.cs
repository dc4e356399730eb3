/*
 * Maps one row of the Dapper.Contrib "visit" table, with v_id as its key. Columns marked
 * Write(false) are left out of inserts and updates and only carry related data in memory. Copy
 * moves the stored columns, plus any insurance data, onto another instance.
 */
using System;
using Dapper.Contrib.Extensions;
using xLab.Enums;

namespace xLab.Types
{
    [Table("visit")]
    public class VisitDtoType
    {
        /// <summary>
        /// Dapper.Contrib uses this key to find the row in Get, Update and Delete calls.
        /// </summary>
        [Key]
        public string v_id { get; set; } = string.Empty;
        public string v_ptmrn { get; set; } = string.Empty;
        private int? v_type_;
        /// <summary>
        /// DateTime.MinValue stands for an admit date that has not been set yet.
        /// </summary>
        public DateTime v_dtadmit { get; set; } = DateTime.MinValue;
        public string v_emr { get; set; } = string.Empty;
        public string v_pointofcare { get; set; } = string.Empty;
        public string v_ward { get; set; } = string.Empty;
        public string v_room { get; set; } = string.Empty;
        public string v_heightunits { get; set; } = string.Empty;
        private decimal? v_height_;
        public string v_weightunits { get; set; } = string.Empty;
        private decimal? v_weight_;
        private int? v_billtype_;
        public string v_placerVisit { get; set; } = string.Empty;
        /// <summary>
        /// Write(false) keeps this property out of the generated INSERT and UPDATE. The same holds
        /// for bt_desc, VisitInsurance, sample and Status.
        /// </summary>
        [Write(false)]
        public string bt_code { get; set; }
        [Write(false)]
        public string bt_desc { get; set; }

        [Write(false)]
        public VisitInsuranceDtoType VisitInsurance { get; set; }
        [Write(false)]
        public SampleDtoType sample { get; set; }
        [Write(false)]
        public eStatus Status { get; set; } = eStatus.Normal;

        /// <summary>
        /// Nullable, so a NULL column reads back as no value instead of zero. v_height, v_weight
        /// and v_billtype wrap their private fields the same way.
        /// </summary>
        public int? v_type
        {
            get => v_type_;
            set => v_type_ = value;
        }

        public decimal? v_height
        {
            get => v_height_;
            set => v_height_ = value;
        }

        public decimal? v_weight
        {
            get => v_weight_;
            set => v_weight_ = value;
        }

        public int? v_billtype
        {
            get => v_billtype_;
            set => v_billtype_ = value;
        }

        /// <summary>
        /// Overwrites every written column on target_, and target_ must not be null. bt_code,
        /// bt_desc, sample and Status are not copied, so the target keeps its own values for them.
        /// </summary>
        public void Copy(VisitDtoType target_)
        {
            target_.v_id = v_id;
            target_.v_ptmrn = v_ptmrn;
            target_.v_type = v_type;
            target_.v_dtadmit = v_dtadmit;
            target_.v_emr = v_emr;
            target_.v_pointofcare = v_pointofcare;
            target_.v_ward = v_ward;
            target_.v_room = v_room;
            target_.v_heightunits = v_heightunits;
            target_.v_height = v_height;
            target_.v_weightunits = v_weightunits;
            target_.v_weight = v_weight;
            target_.v_billtype = v_billtype;
            target_.v_placerVisit = v_placerVisit;
            // Nothing is copied for insurance when this visit has no VisitInsurance.
            // Insurance values are copied into the target's existing VisitInsurance object, not
            // into a new one.
            if (VisitInsurance != null)
                VisitInsurance.Copy(target_.VisitInsurance);
        }
    }
}
