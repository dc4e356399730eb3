/*
 * View models: defaults for technician, date and time fields, data for the container and
 * collect-now modals, and a report that groups each row with its containers.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Security.Claims;
using Dapper;
using Microsoft.AspNetCore.Mvc;
using WebPortal.Services;
using WebPortal.Types;

namespace WebPortal.UI.Pages
{
    /// <summary>
    /// All values are plain strings; no format or range is enforced here.
    /// </summary>
    public class CollectionDefaultsModel
    {
        [Display(Name = "Technician")]
        public string DefaultTech { get; set; }

        [Display(Name = "Date")]
        public string DefaultDate { get; set; }

        [Display(Name = "Time")]
        public string DefaultTime { get; set; }

        [Display(Name = "Starting date")]
        public string StartingDate { get; set; }

        [Display(Name = "Starting time")]
        public string StartingTime { get; set; }

        [Display(Name = "Ending date")]
        public string EndingDate { get; set; }

        [Display(Name = "Ending time")]
        public string EndingTime { get; set; }
    }

    public class ContainerModalVm
    {
        public List<CollectSampleModel> containers { get; set; }

        public string full_name { get; set; }
        public string sample_rn { get; set; }
    }

    public class CollectNowModalVm
    {
        public string full_name { get; set; }
        public string sample_rn { get; set; }
    }

    public class CollectionsReportVm
    {
        /// <summary>
        /// Pairs one CollectionsRowModel with its containers; the list starts empty rather than
        /// null.
        /// </summary>
        public class SampleRow
        {
            public CollectionsRowModel crm { get; set; }
            public List<CollectSampleModel> containers { get; set; } = new List<CollectSampleModel>();
        }

        /// <summary>
        /// Starts empty, so a report with no rows can be iterated without a null check.
        /// </summary>
        public List<SampleRow> samples { get; set; } = new List<SampleRow>();

        public CollectionDefaultsModel defaults { get; set; } = new CollectionDefaultsModel();

        /// <summary>
        /// Format strings carried alongside the rows; this class does not fill them.
        /// </summary>
        public string SystemDateFormat { get; set; }
        public string SystemTimeFormat { get; set; }
    }
}
