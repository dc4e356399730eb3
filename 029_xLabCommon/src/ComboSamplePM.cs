/*
 * Holds a set of report objects in public fields and has no behavior of its own; fields of the
 * same type are told apart only by their names.
 */
using Reporting;

namespace xLab.Common
{
    class ComboSamplePM
    {
        public SubReport top;
        public crSampleReport pm_sample;
        public crPMReport pm_Screen;
        public crPMReport pm_ScreenCon;
        public Millennium pm_summary;
        public Reporting.Millennium pm_Millennium;
        public crPMCumulative pm_Cum5;
        public crPMCumulative pm_Cum7;
        public crSampleReport ds_sample;
        public crPMReport ds_screen;
        public crPMReport ds_ScreenCon;
        public crPatientCumulative Cum5;
        public crPatientCumulative Cum7;
        public FaxCover fax_Cover;
    }

}
