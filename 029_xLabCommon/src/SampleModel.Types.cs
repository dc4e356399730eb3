using System;
using System.Collections.Generic;
using xLab.Types;
using prineTia.Framework;

namespace xLab.Common
{
    #region DTOs

    /// <summary>
    /// Sample Data Transfer Object - Contains all sample information for a patient specimen including 
    /// collection details, container tracking, timing information, and processing status. This DTO is used
    /// to transfer sample data between application layers and represents a single sample record.
    /// </summary>
    public class SampleDto : SampleDtoType
    {
        #region Fields
        /// <summary>
        /// Collection of orders associated with this sample.
        /// </summary>
        [Skip]
        public List<OrderDto> SampleOrders = new List<OrderDto>();

        /// <summary>
        /// The orders the order entry keeps besides SampleOrders (the order of a sample's
        /// rejection); nothing reads them from the database.
        /// </summary>
        [Skip]
        public List<OrderDtoType> orders = new List<OrderDtoType>();

        /// <summary>
        /// List of medications recorded for this sample.
        /// </summary>
        [Skip]
        public List<SampleMedicationsDto> SampleMedications = new List<SampleMedicationsDto>();

        /// <summary>
        /// Collection of cup records associated with this sample.
        /// </summary>
        [Skip]
        public List<CupDto> cuplist = new List<CupDto>();

        /// <summary>
        /// Collection of individual test results associated with this sample.
        /// </summary>
        [Skip]
        public List<DResultDto> resultList { get; set; } = new List<DResultDto>();

        /// <summary>
        /// Collection of panels associated with this sample.
        /// </summary>
        [Skip]
        public List<SamplePanelDto> panels = new List<SamplePanelDto>();
       
        /// <summary>
        /// List of containers used to collect and store the sample.
        /// </summary>
        [Skip]
        public List<SampleContainerDto> containerList = new List<SampleContainerDto>();

        /// <summary>
        /// Collection of sout list records associated with this sample.
        /// </summary>
        [Skip]
        public List<SoutListDto> soutList { get; set; } = new List<SoutListDto>();

        /// <summary>
        /// Collection of oout list records associated with this sample.
        /// </summary>
        [Skip]
        public List<OOutListDto> ooutList { get; set; } = new List<OOutListDto>();

        /// <summary>
        /// List of physicians that should receive copies of results for this sample.
        /// </summary>
        [Skip]
        public List<PhysicianDto> copyTo { get; set; } = new List<PhysicianDto>();

        /// <summary>
        /// Collection of PDF documents associated with this sample.
        /// </summary>
        [Skip]
        public List<SamplePdfDto> SamplePdf { get; set; } = new List<SamplePdfDto>();

        /// <summary>
        /// Collection of ICD diagnosis codes associated with this sample.
        /// </summary>
        [Skip]
        public List<SampleIcdDto> sampleIcds = new List<SampleIcdDto>();
     
        /// <summary>
        /// Collection of reference laboratory information associated with this sample.
        /// </summary>
        [Skip]
        public List<ReferenceLabDto> ReferenceLabs = new List<ReferenceLabDto>();
        
        /// <summary>
        /// Collection of Ask At Order Entry (AOE) answers associated with this sample.
        /// </summary>
        [Skip]
        public List<SampleAoeDto> SampleAoe = new List<SampleAoeDto>();
        #endregion
    }
    #endregion

    /// <summary>
    /// Contains the extensions used to Get SampleModel Data Info.
    /// </summary>
    public static class SampleModelExtensions
    {
        /// <summary>
        /// Creates a SampleDto from a data row, loads its containers and adds it to the model.
        /// </summary>
        /// <param name="model_">The SampleModel.</param>
        /// <param name="dr">The data row holding the sample.</param>
        /// <returns>The new SampleDto.</returns>
        public static SampleDto Init(this SampleModel model_, System.Data.DataRow dr)
        {
            // Only the scalar columns and the containers are filled here; orders, results,
            // medications and the other child lists stay empty until loaded elsewhere.
            var dtoNew = new SampleDto()
            {
                s_id              = dr.ToInt("s_id"),
                s_accno           = dr.ToDbString("s_accno"),
                s_dtcreate        = dr.DbToDateTime("s_dtcreate"),
                s_bycreated       = dr.ToInt("s_bycreated"),
                s_dtordered       = dr.DbToDateTime("s_dtordered"),
                s_byordered       = dr.ToInt("s_byordered"),
                s_dtcollected     = dr.DbToDateTime("s_dtcollected"),
                s_bycollected     = dr.ToInt("s_bycollected"),
                s_collected       = dr.ToBool("s_collected"),
                s_dtreceived      = dr.DbToDateTime("s_dtreceived"),
                s_byreceived      = dr.ToInt("s_byreceived"),
                s_fasting         = dr.ToBool("s_fasting"),
                s_fastinghrs      = dr.ToDecimal("s_fastinghrs"),
                s_orderphysician  = dr.ToInt("s_orderphysician"),
                s_orderlocation   = dr.ToInt("s_orderlocation"),
                s_visit           = dr.ToDbString("s_visit"),
                s_vol             = dr.ToDecimal("s_vol"),
                s_volunit         = dr.ToDbString("s_volunit"),
                s_comments        = dr.ToDbString("s_comments"),
                s_status          = dr.ToDbString("s_status"),
                s_billed          = dr.ToBool("s_billed"),
                s_placersample    = dr.ToDbString("s_placersample"),
                s_fillersample    = dr.ToDbString("s_fillersample"),
                s_hostid          = dr.ToInt("s_hostid"),
                s_clientUid       = dr.ToDbString("s_clientUid"),
                s_reviewed        = dr.ToBool("s_reviewed"),
                s_reviewedby      = dr.ToInt("s_reviewedby"),
                s_referencelab    = dr.ToInt("s_referencelab"),
                s_priority        = dr.ToInt("s_priority"),
                s_eplinhealth     = dr.ToDbString("s_eplinhealth"),
                s_rincc           = dr.ToDbString("s_rincc"),
                s_pregnant        = dr.ToDbString("s_pregnant"),
                s_cdcsymp         = dr.ToDbString("s_cdcsymp"),
                s_symptomonset    = dr.ToDbDateTime("s_symptomonset"),
                Status = xLab.Enums.eStatus.Ok,
                containerList = SampleContainerModel.FromSid(dr.ToInt("s_id"))
            };
            // The new object is added to model_.lDto as well as returned, so calling Init twice
            // for the same row adds two entries.
            model_.lDto.Add(dtoNew);

            return dtoNew;
        }
    }
}
