/*
 * Carries one panel row and the tests attached to it. CloneRoot builds a new panel from another
 * panel's scalar fields, so the copy starts with its own empty test list.
 */
using System;
using System.Collections.Generic;
using xLab.Enums;
namespace xLab.Common
{
    public class PanelDto 
    {
        public int? pan_id { get; set; } = null;

        public string pan_code { get; set; } = string.Empty;

        public string pan_name { get; set; } = string.Empty;

        public string pan_uid { get; set; } = string.Empty;

        public string pan_loinc { get; set; } = string.Empty;

        public string pan_cpt { get; set; } = string.Empty;

        public DateTime lastmodified { get; set; } = DateTime.MinValue;

        public int? facility { get; set; } = null;

        /// <summary>
        /// New panels start as New.
        /// </summary>
        public eStatus Status { get; set; } = eStatus.New;

        public List<PanelTestDto> testlist = new List<PanelTestDto>();
        /// <summary>
        /// Reads only other_ and never this, so the instance it is called on does not matter.
        /// </summary>
        public PanelDto CloneRoot(PanelDto other_)
        { return new PanelDto()
            {
                pan_id = other_.pan_id,
                pan_code = other_.pan_code,
                pan_name = other_.pan_name,
                pan_uid = other_.pan_uid,
                pan_loinc = other_.pan_loinc,
                pan_cpt = other_.pan_cpt,
                lastmodified = other_.lastmodified,
                facility = other_.facility,
                Status = other_.Status
            }
            ;
        }    

        
    }

    public class PanelTestDto
    {
        /// <summary>
        /// This has no initializer, so it holds the enum's zero value rather than New as PanelDto
        /// does.
        /// </summary>
        public eStatus Status;
        public int? ts_id { get; set; }
        public string ts_code { get; set; }
        public string ts_name { get; set; }
    }


}
