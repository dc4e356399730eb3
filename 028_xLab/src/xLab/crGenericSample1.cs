/*
 * Wraps an embedded Crystal Reports definition in a strongly typed ReportClass, crGenericSample1,
 * and adds a companion ICachedReport component, CachedcrGenericSample1, that creates instances of
 * it. The report exposes six sections and 26 parameter fields through named properties, each of
 * which indexes the report's Sections or ParameterFields collection by a hard-coded position.
 * Every name therefore depends on the .rpt keeping that exact order. Compared with
 * crGenericSample, there is an extra detail section at index 3, which moves Section4 and Section5
 * down one place, and an extra tLogo parameter at index 25. The cached component returns constant
 * cache settings and ignores assignment. Its CreateReport produces a fresh report carrying the
 * component's Site.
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
    /// Summary description for crGenericSample1.
    /// </summary>
    public class crGenericSample1 : ReportClass
    {
        /// <summary>
        /// Nothing is initialised here; behaviour comes from ReportClass plus the overridden name
        /// properties.
        /// </summary>
        public crGenericSample1()
        {
        }

        /// <summary>
        /// Fixed to "crGenericSample1.rpt". Writes are discarded, so this name cannot be redirected
        /// at runtime.
        /// </summary>
        public override string ResourceName
        {
            get
            {
                return "crGenericSample1.rpt";
            }
            set
            {
                // do nothing
            }
        }

        /// <summary>
        /// Always returns true, and the empty setter makes assignment a no-op.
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
        /// ResourceName with the "xLab." namespace prefix. Both strings name the same .rpt and must
        /// be kept in step if either is changed.
        /// </summary>
        public override string FullResourceName
        {
            get
            {
                return "xLab.crGenericSample1.rpt";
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
                // Index 0 of ReportDefinition.Sections. Lookup is purely positional, so the
                // section's own name in the report plays no part.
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
                // Index 1, the second section in report order.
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
                // Index 2. The 13 in the name does not correspond to any index used here.
                return this.ReportDefinition.Sections[2];
            }
        }

        /// <summary>
        /// Gets the DetailSection2 section.
        /// </summary>
        /// <value>The DetailSection2 section.</value>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Section DetailSection2
        {
            get
            {
                // Index 3. Because this section occupies position 3, Section4 and Section5 below
                // read indexes 4 and 5 rather than 3 and 4. Adding or removing a section before
                // this point shifts every later accessor.
                return this.ReportDefinition.Sections[3];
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
                // Index 4, even though the name ends in 4.
                return this.ReportDefinition.Sections[4];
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
                // Index 5, the sixth and last section. A report with only five sections makes this
                // read fail rather than return null.
                return this.ReportDefinition.Sections[5];
            }
        }

        /// <summary>
        /// Both attributes keep the parameter accessors out of the property grid and out of
        /// designer-generated code, so they are only reached from code.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.Shared.IParameterField Parameter_hPatientName
        {
            get
            {
                // Parameter fields are read by position. hPatientName is 0, and each later
                // property in this class takes the next index, ending with tLogo at 25.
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
                // Index 4. The hAccession names occupy indexes 4 to 9 in declaration order.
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
                // Index 10. The t-prefixed names occupy 10 to 19, with tTitle at 18.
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
                // Index 20. hLogo is a separate parameter from tLogo, which sits at 25.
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
                // Index 23, next to hReportDT at 22. The similar names refer to two distinct
                // positions.
                return this.DataDefinition.ParameterFields[23];
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.Shared.IParameterField Parameter_sSignatureImage
        {
            get
            {
                // Index 24. In this report it is no longer the last parameter, because tLogo
                // follows at 25.
                return this.DataDefinition.ParameterFields[24];
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.Shared.IParameterField Parameter_tLogo
        {
            get
            {
                // Index 25, so the class assumes at least 26 parameter fields. Reading it against
                // a report that defines only 25 fails at that point.
                return this.DataDefinition.ParameterFields[25];
            }
        }
    }

    /// <summary>
    /// The toolbox bitmap comes from a resource named report.bmp, found through the ExportOptions
    /// type.
    /// </summary>
    [ToolboxBitmapAttribute(typeof(ExportOptions), "report.bmp")]
    public class CachedcrGenericSample1 : Component, ICachedReport
    {
        /// <summary>
        /// The component keeps no fields, so every instance behaves identically.
        /// </summary>
        public CachedcrGenericSample1()
        {
        }

        /// <summary>
        /// Reports true on every read. The setter drops the value, so only a subclass override can
        /// return something else.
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
        /// Constant false. Assignments through the setter are ignored.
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
        /// Always CachedReportConstants.DEFAULT_TIMEOUT. Assigning a TimeSpan has no effect, so a
        /// different value needs an override of this virtual property.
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
        /// Builds a new crGenericSample1 on each call. The returned object is never cached or
        /// reused by this method.
        /// </summary>
        public virtual ReportDocument CreateReport()
        {
            crGenericSample1 rpt = new crGenericSample1();

            // The new report shares this component's Site, so it sees the same container and
            // services. If this component is unsited, Site is null and so is the report's.
            rpt.Site = this.Site;

            // Returned as the base ReportDocument. A cast to crGenericSample1 is needed to reach
            // the positional section and parameter accessors.
            return rpt;
        }

        /// <summary>
        /// The request argument is not consulted, and the result is null for every call, so no
        /// per-request key is built here.
        /// </summary>
        public virtual string GetCustomizedCacheKey(RequestContext request)
        {
            string key = null;

            return key;
        }

    }
}
