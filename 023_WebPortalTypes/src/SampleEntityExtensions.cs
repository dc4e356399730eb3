/*
 * Copies a Sample entity into a SampleViewModel, one field at a time, with no conversion of
 * values. Sample_id becomes sampleRn and Ordering_provider becomes orderingPhysician. A null
 * entity maps to null. SampleModelExtensions.ToEntity in SampleViewModel.cs performs the reverse
 * mapping, and there empty or zero values may be normalised.
 */
namespace WebPortal.Types
{
    public static class SampleEntityExtensions
    {
        public static SampleViewModel ToViewModel( this Sample entity_ )
        {
            if( entity_ == null )
                return null;

            var viewModel = new SampleViewModel
            {
                sid                = entity_.Sid,
                visitId            = entity_.Visit_id,
                patientId          = entity_.Patient_id,
                patientMrn         = entity_.patient_mrn,
                sampleRn           = entity_.Sample_id,
                visitRn            = entity_.visit_rn,

                status             = entity_.Status,
                fasting            = entity_.Fasting,

                collectedBy        = entity_.Collectedby,
                orderedBy          = entity_.Orderedby,
                orderingPhysician  = entity_.Ordering_provider,

                dtOrdered          = entity_.Dtordered,
                dtCollected        = entity_.Dtcollected,

                reviewed           = entity_.reviewed,
                dtReviewed         = entity_.dt_reviewed,

                lastModified       = entity_.lastmodified,
            };

            return viewModel;
        }
    }
}
