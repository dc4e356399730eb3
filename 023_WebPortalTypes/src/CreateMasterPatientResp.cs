/*
 * Response that bundles a patient with its visit, visit insurance, sample and sample medications,
 * plus save errors. The wrapper and the error list start non-null, but each bundled member starts
 * null.
 */
using System.Collections.Generic;

namespace WebPortal.Types
{
    public class CreateMasterPatientResp
    {
        public MasterPatientObject MasterPatientObject { get; set; } = new MasterPatientObject();
        public List<SaveUpdateError> Errors { get; set; } = new List<SaveUpdateError>();
    }

    public class MasterPatientObject
    {
        public Patient Patient { get; set; }
        public Visit Visit { get; set; }
        public VisitInsurance VisitInsurance { get; set; }
        public Sample Sample { get; set; }
        public List<SampleMedication> SampleMedications { get; set; }
    }
}
