/*
 * Wraps an embedded Crystal Reports definition in a strongly typed ReportClass, crGenericSample,
 * and adds a companion component, CachedcrGenericSample, that implements ICachedReport. Each named
 * property on the report simply indexes ReportDefinition.Sections or
 * DataDefinition.ParameterFields by a fixed position, so a name stays correct only while the .rpt
 * keeps its sections and parameters in that order. The cached component's CreateReport builds a
 * fresh crGenericSample and passes it the component's Site. Its caching properties return
 * constants and ignore assignment. Neither class keeps state of its own beyond what its base type
 * holds.
 */
namespace xLab
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using CrystalDecisions.CrystalReports.Engine;
    using CrystalDecisions.ReportSource;
    using CrystalDecisions.Shared;
    /// <summary>
    /// Summary description for crGenericSample.
    /// </summary>
    public class crGenericSample : ReportClass
    {
        /// <summary>
        /// The constructor adds nothing; all behaviour comes from ReportClass and the overridden
        /// properties below.
        /// </summary>
        public crGenericSample()
        {
        }

        /// <summary>
        /// Returns a fixed file name, and the setter discards any value, so reads always give
        /// "crGenericSample.rpt" whatever was assigned.
        /// </summary>
        public override string ResourceName
        {
            get
            {
                return "crGenericSample.rpt";
            }
            set
            {
                // do nothing
            }
        }

        /// <summary>
        /// Always true; the setter is empty, like every other overridden property in this class.
        /// </summary>
        public override bool NewGenerator
        {
            get
            {
                return true;
            }
            set
            {
                // do nothing
            }
        }

        /// <summary>
        /// The namespace-qualified form of ResourceName: the "xLab." prefix followed by the same
        /// file name. If one of these strings changes, the other must change with it to keep the
        /// two consistent.
        /// </summary>
        public override string FullResourceName
        {
            get
            {
                return "xLab.crGenericSample.rpt";
            }
            set
            {
                // do nothing
            }
        }

        /// <summary>
        /// Gets the Section1 section.
        /// </summary>
        /// <value>The Section1 section.</value>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section Section1
        {
            get
            {
                // Sections are looked up by position, not by name. Index 0 is the first section in
                // the report definition, so inserting or reordering sections in the .rpt silently
                // changes which section this property returns.
                return this.ReportDefinition.Sections[0];
            }
        }

        /// <summary>
        /// Gets the Section2 section.
        /// </summary>
        /// <value>The Section2 section.</value>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section Section2
        {
            get
            {
                // Position 1. A report with fewer sections makes this indexer fail when the
                // property is read, not when the report is constructed.
                return this.ReportDefinition.Sections[1];
            }
        }

        /// <summary>
        /// Gets the DetailSection13 section.
        /// </summary>
        /// <value>The DetailSection13 section.</value>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section DetailSection13
        {
            get
            {
                // Index 2, the third section. The number in the property name has no relation to
                // the index.
                return this.ReportDefinition.Sections[2];
            }
        }

        /// <summary>
        /// Gets the Section4 section.
        /// </summary>
        /// <value>The Section4 section.</value>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section Section4
        {
            get
            {
                // Index 3, the fourth section.
                return this.ReportDefinition.Sections[3];
            }
        }

        /// <summary>
        /// Gets the Section5 section.
        /// </summary>
        /// <value>The Section5 section.</value>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section Section5
        {
            get
            {
                // Index 4, the last section exposed here, so the class assumes five sections,
                // indexes 0 to 4.
                return this.ReportDefinition.Sections[4];
            }
        }

        /// <summary>
        /// These attributes hide each parameter property from the designer's property grid and keep
        /// it out of serialized designer code, so the accessors are meant to be used from code.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.Shared.IParameterField Parameter_hPatientName
        {
            get
            {
                // Parameters, like sections, are fetched by position in
                // DataDefinition.ParameterFields. hPatientName is index 0, and the following
                // properties run in declaration order up to index 24.
                return this.DataDefinition.ParameterFields[0];
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.Shared.IParameterField Parameter_hPatientDOB
        {
            get
            {
                return this.DataDefinition.ParameterFields[1];
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.Shared.IParameterField Parameter_hPatientSex
        {
            get
            {
                return this.DataDefinition.ParameterFields[2];
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.Shared.IParameterField Parameter_hPatientMRN
        {
            get
            {
                return this.DataDefinition.ParameterFields[3];
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.Shared.IParameterField Parameter_hAccessionNumber
        {
            get
            {
                // Index 4 begins the run of hAccession names, which continues through index 9
                // (hAccessionReceivedDT).
                return this.DataDefinition.ParameterFields[4];
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.Shared.IParameterField Parameter_hAccessionRequestFacility
        {
            get
            {
                return this.DataDefinition.ParameterFields[5];
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.Shared.IParameterField Parameter_hAccessionRequestPhysician
        {
            get
            {
                return this.DataDefinition.ParameterFields[6];
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.Shared.IParameterField Parameter_hAccessionOrderDT
        {
            get
            {
                return this.DataDefinition.ParameterFields[7];
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.Shared.IParameterField Parameter_hAccessionCollectedDT
        {
            get
            {
                return this.DataDefinition.ParameterFields[8];
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.Shared.IParameterField Parameter_hAccessionReceivedDT
        {
            get
            {
                return this.DataDefinition.ParameterFields[9];
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.Shared.IParameterField Parameter_tFacilityName
        {
            get
            {
                // Index 10 begins the t-prefixed names, which run through index 19. tTitle sits at
                // 18, between tFacilityMedDir and tFacilityLabDir.
                return this.DataDefinition.ParameterFields[10];
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.Shared.IParameterField Parameter_tFacilityAddr1
        {
            get
            {
                return this.DataDefinition.ParameterFields[11];
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.Shared.IParameterField Parameter_tFacilityAddr2
        {
            get
            {
                return this.DataDefinition.ParameterFields[12];
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.Shared.IParameterField Parameter_tFacilityCity
        {
            get
            {
                return this.DataDefinition.ParameterFields[13];
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.Shared.IParameterField Parameter_tFacilityState
        {
            get
            {
                return this.DataDefinition.ParameterFields[14];
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.Shared.IParameterField Parameter_tFacilityZip
        {
            get
            {
                return this.DataDefinition.ParameterFields[15];
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.Shared.IParameterField Parameter_tFacilityPhone
        {
            get
            {
                return this.DataDefinition.ParameterFields[16];
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.Shared.IParameterField Parameter_tFacilityMedDir
        {
            get
            {
                return this.DataDefinition.ParameterFields[17];
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.Shared.IParameterField Parameter_tTitle
        {
            get
            {
                return this.DataDefinition.ParameterFields[18];
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.Shared.IParameterField Parameter_tFacilityLabDir
        {
            get
            {
                return this.DataDefinition.ParameterFields[19];
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.Shared.IParameterField Parameter_hLogo
        {
            get
            {
                // Index 20. The h-prefixed names resume here after the t-prefixed block at 10 to
                // 19.
                return this.DataDefinition.ParameterFields[20];
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.Shared.IParameterField Parameter_hReportType
        {
            get
            {
                return this.DataDefinition.ParameterFields[21];
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.Shared.IParameterField Parameter_hReportDT
        {
            get
            {
                return this.DataDefinition.ParameterFields[22];
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.Shared.IParameterField Parameter_hcReportDT
        {
            get
            {
                // hcReportDT is index 23, directly after hReportDT at 22. The two are separate
                // parameter fields despite their similar names.
                return this.DataDefinition.ParameterFields[23];
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.Shared.IParameterField Parameter_sSignatureImage
        {
            get
            {
                // Index 24, the last of the 25 parameter fields exposed. If the report defines
                // fewer parameters, this accessor fails when it is read.
                return this.DataDefinition.ParameterFields[24];
            }
        }
    }

    /// <summary>
    /// The toolbox icon is taken from a resource named report.bmp, located through the
    /// ExportOptions type from CrystalDecisions.Shared.
    /// </summary>
    [ToolboxBitmapAttribute(typeof(ExportOptions), "report.bmp")]
    public class CachedcrGenericSample : Component, ICachedReport
    {
        /// <summary>
        /// Holds no state. Every ICachedReport member below either returns a constant or creates a
        /// new report.
        /// </summary>
        public CachedcrGenericSample()
        {
        }

        /// <summary>
        /// Always true. Assignments are discarded, so the value can only differ in a subclass that
        /// overrides this virtual property.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool IsCacheable
        {
            get
            {
                return true;
            }
            set
            {
                // do nothing
            }
        }

        /// <summary>
        /// Always false and not settable. As with IsCacheable, only an override can change it.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool ShareDBLogonInfo
        {
            get
            {
                return false;
            }
            set
            {
                // do nothing
            }
        }

        /// <summary>
        /// Returns CachedReportConstants.DEFAULT_TIMEOUT. The setter ignores any value, so a
        /// different timeout needs a subclass override.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual TimeSpan CacheTimeOut
        {
            get
            {
                return CachedReportConstants.DEFAULT_TIMEOUT;
            }
            set
            {
                // do nothing
            }
        }

        /// <summary>
        /// Each call constructs a new crGenericSample, so two calls never return the same instance.
        /// </summary>
        public virtual ReportDocument CreateReport()
        {
            crGenericSample rpt = new crGenericSample();

            // Copying Site gives the new report the same component site as this component. When
            // this component is not sited, Site is null and the report receives null.
            rpt.Site = this.Site;

            // The return type is ReportDocument, so callers that need the typed section and
            // parameter accessors must cast back to crGenericSample.
            return rpt;
        }

        /// <summary>
        /// The request argument is not read, and null is returned for every call, so no
        /// request-specific key is produced here.
        /// </summary>
        public virtual string GetCustomizedCacheKey(RequestContext request)
        {
            string key = null;

            return key;
        }

    }
}
