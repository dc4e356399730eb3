/*
 * Holds the state of one sample container, from request and collection through shipping, receipt,
 * verification, reporting and freezer storage. Unset dates default to DateTime.MinValue and unset
 * text to an empty string rather than null, and nullable ints stay null when unset.
 */
using System;
using System.Collections.Generic;
using prineTia.Framework;
using xLab.Enums;

namespace xLab.Common
{
    public class SampleContainerDto
    {

        public int? cont_idx { get; set; }

        public int? cont_sid { get; set; }

        public int? cont_contid { get; set; }
        public int? facility { get; set; }

        public int? cont_bycollected { get; set; }

        public int? cont_reflab { get; set; }

        public int? cont_shippedby { get; set; }
        public int? cont_shippingmethod { get; set; }
        public decimal? cont_vol { get; set; }
        public decimal? cont_usedvol { get; set; }
        public int? cont_receivedby { get; set; }
        public int? cont_orderedby { get; set; }

        public int? cont_byverified { get; set; }
        public int? cont_bystored { get; set; }
        public int? cont_site { get; set; }

        public string cont_id { get; set; } = string.Empty;
        /// <summary>
        /// DateTime.MinValue stands for a date not yet recorded.
        /// </summary>
        public DateTime cont_dtrequested { get; set; } = DateTime.MinValue;
        public DateTime cont_dtcollected { get; set; } = DateTime.MinValue;
        public bool cont_collected { get; set; } = false;
        
        public DateTime cont_dtuploaded { get; set; } = DateTime.MinValue;
        
        public DateTime cont_dtshipped { get; set; } = DateTime.MinValue;
        
        public string cont_trackingno { get; set; } = string.Empty;
        
        public DateTime cont_dtreceived { get; set; } = DateTime.MinValue;
        
        public DateTime cont_dtordered { get; set; } = DateTime.MinValue;
        
        public DateTime cont_dtstarted { get; set; } = DateTime.MinValue;
        public DateTime cont_dtverified { get; set; } = DateTime.MinValue;
        
        public DateTime cont_dtreported { get; set; } = DateTime.MinValue;
        public DateTime cont_dtstored { get; set; } = DateTime.MinValue;
        public string cont_freezer { get; set; } = string.Empty;
        public string cont_rack { get; set; } = string.Empty;
        public string cont_rackposition { get; set; } = string.Empty;
        public string cont_comment { get; set; } = string.Empty;
        
        /// <summary>
        /// A new container starts as New, so status-driven saves such as the switch in
        /// InsertOrUpdate treat it as unsaved.
        /// </summary>
        public eStatus Status { get; set; } = eStatus.New;
        public string guid { get; set; } = string.Empty;
        
        /// <summary>
        /// Public fields initialized to empty lists, so they are not null on a newly constructed
        /// container.
        /// </summary>
        public List<ContainerEventDto> ContainerEvents = new List<ContainerEventDto>();
        public List<ContainerSiteDto> ContainerSites = new List<ContainerSiteDto>();
    }
}
