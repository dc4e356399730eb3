/*
 * Groups everything one order needs: patient, visit, visit insurance, sample, ordering physician,
 * test orders, medications and two sample flags. Every member is a settable property with no
 * initializer, so the lists and SampleOptions stay null until assigned.
 */
using WebPortal.Types;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace WebPortal.Services
{
    public class OrderContext
    {
        public class Options
        {
            /// <summary>
            /// The Display names give DataAnnotations-aware UI, such as MVC label helpers, the
            /// readable labels for these flags.
            /// </summary>
            [Display ( Name = "Collect now" )]
            public bool CollectNow { get; set; }
            [Display ( Name = "Fasting" )]
            public bool Fasting { get; set; }
        }

        public PatientViewModel    Patient                 { get; set; }
        public VisitViewModel      Visit                   { get; set; }
        public VisitInsuranceViewModel VisitInsurance      { get; set; }
        public SampleViewModel     Sample                  { get; set; }
        public PhysicianViewModel  SampleOrderingPhysician { get; set; }
        public List <OrderViewModel> SampleTestOrders      { get; set; }
        public List <SampleMedication> SampleMedications   { get; set; } 
        public Options             SampleOptions           { get; set; }
    }
}
