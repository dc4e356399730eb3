using System;
using System.Collections.Generic;
using System.Data;
using prineTia.Framework;
using xLab.Common;

namespace CommonControls
{
    public partial class xFindPatient
    {
        /// <summary>A patient found, with the samples of its visits.</summary>
        public class FindByPatientDvo
        {
            public string pt_mrn { get; set; }
            public string pt_lname { get; set; }
            public string pt_fname { get; set; }
            public string pt_mi { get; set; }
            public string pt_sex { get; set; }
            public DateTime? pt_dob { get; set; }
            public List<string> Visits = new List<string>();
            public List<SampleDto> Samples = new List<SampleDto>();
        }

        /// <summary>
        /// Builds the found patients from the search rows: one per patient row, then its visits
        /// and samples from the rows of its visit query.
        /// </summary>
        private class PatientModel
        {
            public List<FindByPatientDvo> lFpDvo = new List<FindByPatientDvo>();

            public void FindInit(DataTable dt_)
            {
                foreach (DataRow row in dt_.Rows)
                {
                    lFpDvo.Add(new FindByPatientDvo
                    {
                        pt_mrn = row.ToDbString("pt_mrn"),
                        pt_lname = row.ToDbString("pt_lname"),
                        pt_fname = row.ToDbString("pt_fname"),
                        pt_mi = row.ToDbString("pt_mi"),
                        pt_sex = row.ToDbString("pt_sex"),
                        pt_dob = row.ToDbDateTime("pt_dob")
                    });
                }
            }

            public void VisitInit(DataTable dt_, FindByPatientDvo patient_)
            {
                foreach (DataRow row in dt_.Rows)
                {
                    string vid = row.ToDbString("v_id");
                    if (!string.IsNullOrEmpty(vid) && !patient_.Visits.Contains(vid))
                        patient_.Visits.Add(vid);
                }
            }

            /// <summary>A visit without samples gives a row with no accession: it adds no sample.</summary>
            public void SampleInit(DataTable dt_, FindByPatientDvo patient_)
            {
                foreach (DataRow row in dt_.Rows)
                {
                    if (!string.IsNullOrEmpty(row.ToDbString("s_accno")))
                        patient_.Samples.Add(new SampleDto { s_id = row.ToInt("s_id"), s_accno = row.ToDbString("s_accno"), s_status = row.ToDbString("s_status") });
                }
            }
        }
    }
}
