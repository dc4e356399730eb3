/*
 * Defines the editable form of a sample and the mapping back to a Sample entity. Empty strings,
 * zero ids and MinValue dates are routed through the EmptyAsNull, ZeroAsNull, MinValueAsNull and
 * MinValueAsNow helpers. The optional futureDate and futureTime text fields, when either is filled
 * in, set the collection time. The reverse mapping, SampleEntityExtensions.ToViewModel, copies
 * values straight across.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Globalization;


namespace WebPortal.Types
{
    public class SampleViewModel
    {
        public int sid { get; set; }

        /// <summary>
        /// Sample number, at most 30 characters. It maps to Sample.Sample_id, not to Sid.
        /// </summary>
        [MaxLength( 30 )]
        [Display( Name = "Sample Id" )]
        [Wp2DynamicMetadata( "Sample_Sample_id" )]
        public string sampleRn { get; set; }

        [Wp2DynamicMetadata( "Sample_Fasting" )]
        public bool fasting { get; set; }

        [Display( Name = "Ordering Physician" )]
        [Wp2DynamicMetadata( "Sample_Ordering_provider" )]
        public int? orderingPhysician { get; set; }

        [Wp2DynamicMetadata( "Sample_Dtcollected" )]
        public DateTime? dtCollected { get; set; }

        [Display( Name = "Date" )]
        public string futureDate { get; set; }

        [Display( Name = "Time" )]
        public string futureTime { get; set; }

        public DateTime? dtReviewed { get; set; }

        /// <summary>
        /// Status code, at most one character.
        /// </summary>
        [MaxLength( 1 )]
        [Wp2DynamicMetadata( "Sample_Status" )]
        public string status { get; set; }

        public bool reviewed { get; set; }

        public int? collectedBy { get; set; }

        public int? orderedBy { get; set; }

        /// <summary>
        /// DateTime.MinValue is the unset marker. ToEntity passes it through MinValueAsNow.
        /// </summary>
        public DateTime dtOrdered { get; set; } = DateTime.MinValue;

        /// <summary>
        /// Copied to the entity unchanged, with no MinValue handling.
        /// </summary>
        public DateTime lastModified { get; set; } = DateTime.MinValue;

        public int patientId { get; set; }

        public string patientMrn { get; set; }

        public int visitId { get; set; }

        public string visitRn { get; set; }
    }

    public static class SampleModelExtensions
    {
        /// <summary>
        /// A null model gives a null entity. The future date and time check runs after the object
        /// initialiser, so it takes priority over dtCollected.
        /// </summary>
        public static Sample ToEntity( this SampleViewModel model_ )
        {
            if( model_ == null )
                return null;

            var entity = new Sample
            {
                Sid                = model_.sid,
                Visit_id           = model_.visitId,
                Patient_id         = model_.patientId,
                patient_mrn        = model_.patientMrn.EmptyAsNull(),
                Sample_id          = model_.sampleRn.EmptyAsNull(),
                visit_rn           = model_.visitRn.EmptyAsNull(),

                Status             = model_.status.EmptyAsNull(),
                Fasting            = model_.fasting,

                Collectedby        = model_.collectedBy.ZeroAsNull(),
                Orderedby          = model_.orderedBy.ZeroAsNull(),
                Ordering_provider  = model_.orderingPhysician.ZeroAsNull(),

                Dtordered          = model_.dtOrdered.MinValueAsNow(),
                Dtcollected        = model_.dtCollected.MinValueAsNull(),

                reviewed           = model_.reviewed,
                dt_reviewed        = model_.dtReviewed.MinValueAsNull(),

                lastmodified       = model_.lastModified,
            };

            // When either is given, futureDate and futureTime are joined with a space and parsed
            // with the current culture. The date part is not filled in from today. If they don't
            // parse, an exception is thrown and no entity is returned.
            if( !string.IsNullOrWhiteSpace( model_.futureDate ) || !string.IsNullOrWhiteSpace( model_.futureTime ) )
            {
                // A null part becomes an empty string, and the allowed whitespace lets a lone part
                // parse. For example, a futureTime of "14:30" with no date becomes " 14:30".
                if( !DateTime.TryParse( $"{model_.futureDate ?? string.Empty} {model_.futureTime ?? string.Empty}", null,
                                        DateTimeStyles.AllowInnerWhite | DateTimeStyles.AllowLeadingWhite | DateTimeStyles.AllowTrailingWhite | DateTimeStyles.NoCurrentDateDefault, out DateTime parsed ) )
                    throw new Exception( "Invalid Future Collection date/time specified" );
                // Whatever dtCollected mapped to above is then replaced by the parsed future date
                // and time.
                entity.Dtcollected = parsed;
            }

            return entity;
        }
    }
}
