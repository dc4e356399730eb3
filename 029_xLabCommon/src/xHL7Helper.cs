/*
 * Assembles HL7 2.3 messages as xHL7Storage segment lists. The results, billing and demographics
 * messages share Start, which adds MSH, PID and, for the first visit only, PV1. Results then add
 * OBR and OBX segments, and billing adds one FT1 per order, across every visit and sample of the
 * patient. The order messages build their own MSH and read each patient by sample id, using the
 * first sample of the first visit. Test codes come from TestModel.FromTid, and a test it cannot
 * find leaves those components empty.
 */
using System;
using System.Collections.Generic;
using System.IO;
using prineTia.Framework;

namespace xLab.Common
{
    /// <summary>
    /// Builds the HL7 messages to a host: results (ORU^R01, the report PDF as an encapsulated
    /// OBX), billing (DFT^P03, one FT1 per order) and demographics (ADT^A08).
    /// </summary>
    public class xHL7Helper
    {
        private static xHL7Storage Start(string type_, PatientDto patient_, HostDto host_)
        {
            var st = new xHL7Storage();
            // The sender is xLab and its GUID, and the receiver is the host device,
            // null-conditional on host_ and its device. The control id is a new 32-digit GUID, so
            // each message gets its own.
            st.Add("MSH", @"^~\&", "xLab", QSCommonEnv.xLabGUID, host_?.device?.dev_name, host_?.device?.dev_guid, DateTime.Now, "", type_, Guid.NewGuid().ToString("N"), "P", "2.3");
            st.Add("PID", "1", patient_.pt_placermrn, patient_.pt_mrn, "", patient_.pt_lname + "^" + patient_.pt_fname + "^" + patient_.pt_mi, "",
                new xHL7Storage.PatientDate { Value = patient_.pt_dob }, patient_.pt_sex, "", patient_.pt_race,
                patient_.pt_addr1 + "^" + patient_.pt_addr2 + "^" + patient_.pt_city + "^" + patient_.pt_state + "^" + patient_.pt_zip, "", patient_.pt_hphone);
            if (patient_.Visits.Count > 0)
                st.Add("PV1", "1", patient_.Visits[0].v_type, patient_.Visits[0].v_pointofcare + "^" + patient_.Visits[0].v_room, "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", patient_.Visits[0].v_id);
            return st;
        }

        public xHL7Storage renderHL7Results(PatientDto patient_, HostDto host_, Stream report_)
        {
            var st = Start("ORU^R01", patient_, host_);
            // OBR numbers run on across all samples. OBX numbers restart at each sample and
            // continue through its orders, so the report OBX takes the next number; for example,
            // orders with 3 and 2 results give OBX 1 to 5 and the PDF as OBX 6.
            int obr = 0;
            foreach (VisitDto visit in patient_.Visits)
                foreach (SampleDto sample in visit.Samples)
                {
                    int obx = 0;
                    foreach (OrderDto order in sample.SampleOrders)
                    {
                        TestsDto test = TestModel.FromTid(order.o_testid);
                        st.Add("OBR", ++obr, sample.s_placersample, sample.s_accno, test?.ts_code + "^" + test?.ts_name, order.o_priority, sample.s_dtordered, sample.s_dtcollected,
                            "", "", "", "", "", "", sample.s_dtreceived, "", sample.s_orderphysician, "", "", "", "", "", order.o_dtverified, "", "", order.o_status);
                        // When the test is unknown, every result of the sample goes under this
                        // OBR. Otherwise only results whose definition id is among the test's
                        // results are listed, so a result shared by two ordered tests appears
                        // under both.
                        foreach (DResultDto r in sample.resultList.FindAll(r => test == null || test.resultsList.Exists(t => t.rs_id == r.r_rsid)))
                            st.Add("OBX", ++obx, "ST", r.rs_code + "^" + r.rs_name, "", r.r_raw, r.r_units, r.r_range, r.r_refflag, "", "", r.r_status, "", "", r.r_dtverified);
                    }
                    if (report_ != null)
                    {
                        // The stream is rewound before each read because the same report is
                        // embedded once per sample.
                        report_.Position = 0;
                        st.Add("OBX", ++obx, "ED", "PDF^Report", "", "^AP^PDF^Base64^" + Convert.ToBase64String(APFileIO.StreamToByte(report_)), "", "", "", "", "", "F");
                    }
                }
            return st;
        }

        public xHL7Storage renderHL7Billing(PatientDto patient_, HostDto host_)
        {
            var st = Start("DFT^P03", patient_, host_);
            // FT1 numbers run across all orders of the patient. Each FT1 is a CG charge of
            // quantity 1, with the build time as its date, bill code and name as its code, and the
            // CPT code last.
            int ft1 = 0;
            foreach (VisitDto visit in patient_.Visits)
                foreach (SampleDto sample in visit.Samples)
                    foreach (OrderDto order in sample.SampleOrders)
                    {
                        TestsDto test = TestModel.FromTid(order.o_testid);
                        st.Add("FT1", ++ft1, sample.s_accno, "", sample.s_dtcollected, DateTime.Now, "CG", test?.ts_billcode + "^" + test?.ts_name, "", "", "1", "", "", "", "", "", "", "", "", "", "",
                            sample.s_orderphysician, "", "", "", "", test?.ts_cpt);
                    }
            return st;
        }

        public xHL7Storage renderHL7Adt(PatientDto patient_, HostDto host_)
        {
            // Demographics need only the segments Start writes.
            return Start("ADT^A08", patient_, host_);
        }

        /// <summary>
        /// The orders (ORM^O01) of samples sent to a reference lab's device: per sample its
        /// patient (PID), an ORC and one OBR per order.
        /// </summary>
        public xHL7Storage RenderHL7Orders(List<int> sids_, DeviceDto device_, ReferenceLabDto refLab_)
        {
            var st = new xHL7Storage();
            st.Add("MSH", @"^~\&", "xLab", QSCommonEnv.xLabGUID, device_?.dev_name, device_?.dev_guid, DateTime.Now, "", "ORM^O01", Guid.NewGuid().ToString("N"), "P", "2.3");
            foreach (int sid in sids_)
            {
                PatientDto patient = PatientModel.Read(sid, ePatientRead.SampleId, eModelFlags.All);
                // A sample whose patient has no visit or no sample adds no segments at all.
                if (patient.Visits.Count == 0 || patient.Visits[0].Samples.Count == 0) continue;
                SampleDto sample = patient.Visits[0].Samples[0];
                st.Add("PID", "1", patient.pt_placermrn, patient.pt_mrn, "", patient.pt_lname + "^" + patient.pt_fname + "^" + patient.pt_mi, "",
                    new xHL7Storage.PatientDate { Value = patient.pt_dob }, patient.pt_sex);
                st.Add("ORC", "NW", sample.s_accno);
                // Each sample gets its own PID with set id 1, an ORC NW keyed by accession number,
                // and OBRs numbered from 1 again.
                int obr = 0;
                foreach (OrderDto order in sample.SampleOrders)
                {
                    TestsDto test = TestModel.FromTid(order.o_testid);
                    st.Add("OBR", ++obr, sample.s_placersample, sample.s_accno, test?.ts_code + "^" + test?.ts_name, order.o_priority, sample.s_dtordered, sample.s_dtcollected);
                }
            }
            return st;
        }
    }

    /// <summary>
    /// Builds the HL7 order (ORM^O01) of a cup for its instrument: one OBR per test the
    /// instrument takes (its test equates marked for download) that is not downloaded yet.
    /// </summary>
    public class Generate_xHL7
    {
        private Logger m_log;

        public Generate_xHL7(Logger log_)
        {
            m_log = log_;
        }

        /// <summary>Null when the cup has nothing to download or cannot be read.</summary>
        public PacketBuffer Generate_HL7Order(CupDto cup_, out InstrumentDto inst_, out PatientDto patient_)
        {
            // Both out values are assigned before any return, so the caller gets them even when
            // the result is null.
            inst_ = InstrumentModel.ReadInstrument(cup_.cup_instrument);
            patient_ = PatientModel.Read(cup_.cup_sid, ePatientRead.SampleId, eModelFlags.All);
            if (inst_ == null || patient_.Visits.Count == 0 || patient_.Visits[0].Samples.Count == 0) return null;
            SampleDto sample = patient_.Visits[0].Samples[0];
            var st = new xHL7Storage();
            st.Add("MSH", @"^~\&", "xLab", QSCommonEnv.xLabGUID, inst_.Device?.dev_name, inst_.Device?.dev_guid, DateTime.Now, "", "ORM^O01", Guid.NewGuid().ToString("N"), "P", "2.3");
            st.Add("PID", "1", patient_.pt_placermrn, patient_.pt_mrn, "", patient_.pt_lname + "^" + patient_.pt_fname + "^" + patient_.pt_mi, "",
                new xHL7Storage.PatientDate { Value = patient_.pt_dob }, patient_.pt_sex);
            st.Add("ORC", "NW", cup_.cup_id);
            int obr = 0;
            // A cup test is sent only when it has no download time (ct_dtdwn is still MinValue),
            // the instrument has an equate for it marked for download, and the sample has an order
            // for that test. The equate's instrument code replaces the lab's test code.
            foreach (CtestsDto ct in cup_.ctlist)
            {
                if (ct.ct_dtdwn != DateTime.MinValue) continue;
                TestEquateDto te = inst_.TestEqu.Find(t => t.tsid == ct.ct_tsid);
                OrderDto order = sample.SampleOrders.Find(o => o.o_testid == ct.ct_tsid);
                if (te == null || !te.download || order == null) continue;
                st.Add("OBR", ++obr, cup_.cup_id, sample.s_accno, "^^^" + te.icode, order.o_priority, sample.s_dtordered, sample.s_dtcollected);
            }
            // Without an OBR there is nothing to download, so null is returned even though MSH,
            // PID and ORC were built.
            if (obr == 0)
            {
                m_log?.Debug4("No Test Id's found to download for " + cup_.cup_id);
                return null;
            }
            return st.Serialize(new PacketBuffer());
        }
    }
}
