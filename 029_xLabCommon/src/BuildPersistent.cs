/*
 * Loads every cached model table by calling each model's ReadPersistent once, then stores that
 * same reader in a shared dictionary keyed by kvPersistent, so a caller holding only the key can
 * run the read again. ReadAllPersistent covers the core tables. ReadPortalPersistent and
 * ReadMicroPersistent add the portal and micro sets to the same dictionary. Readers using
 * ModelDict block on the PersistentLoaded event until it is set, while s_ModelDict and
 * GetModelFunc read the dictionary at once. The loaders never set the event themselves, so the
 * caller must run them and then call Set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Threading;
using prineTia.Framework;
using xLab.Common.Models;

namespace xLab.Common
{
	public class BuildPersistent
	{
        /// <summary>
        /// Starts unsignaled, so every ModelDict read blocks until Set is called. Being a
        /// manual-reset event, once set it stays open for all later readers until Reset.
        /// </summary>
        public static ManualResetEvent PersistentLoaded { get; } = new ManualResetEvent(false);
        /// <summary>
        /// Gated view of s_ModelDict that waits with no timeout, so if PersistentLoaded is never
        /// set, a caller here waits forever.
        /// </summary>
        public static Dictionary<kvPersistent, Func<Object>> ModelDict
        {
            get
            {
                PersistentLoaded.WaitOne();
                return s_ModelDict;
            }
        }
        /// <summary>
        /// The three loaders fill this in place. A Dictionary is not thread-safe, and code reading
        /// this field directly can see a half-filled table while a loader is still adding entries.
        /// </summary>
        public static Dictionary<kvPersistent, Func<Object>> s_ModelDict = new Dictionary<kvPersistent, Func<Object>>();

        /// <summary>
        /// Looks up without waiting on PersistentLoaded. A key that was never registered, for
        /// example because its loader has not run yet, throws KeyNotFoundException.
        /// </summary>
        public static Func<Object> GetModelFunc(kvPersistent model_) => s_ModelDict[model_];

        /// <summary>
        /// Each table is read once here, then its reader is added under its key. Dictionary.Add
        /// throws ArgumentException on a key already present, so a second run without clearing
        /// s_ModelDict re-reads SYSPARAMS and then throws at the first Add. If any reader throws,
        /// the method ends there, and every later table is neither loaded nor registered.
        /// </summary>
        public static void ReadAllPersistent()
        {
            SysParamsModel.ReadPersistent();
            s_ModelDict.Add(kvPersistent.SYSPARAMS, SysParamsModel.ReadPersistent);

            ParamSysModel.ReadPersistent();
            s_ModelDict.Add(kvPersistent.PARAMSYS, ParamSysModel.ReadPersistent);

            StatusLineModel.ReadPersistent();
            s_ModelDict.Add(kvPersistent.STATUS_LINE, StatusLineModel.ReadPersistent);

            // Loaded but given no key, so result types cannot be reloaded through the dictionary.
            ResultTypeModel.ReadPersistent();

            // Medical necessity data takes two reads, the second being ReadCptGroups, and neither
            // is registered under a key.
            MedicalNecessityModel.ReadPersistent();
            MedicalNecessityModel.ReadCptGroups();

            FacilityModel.ReadPersistent();
            s_ModelDict.Add(kvPersistent.FACILITIES, FacilityModel.ReadPersistent);

            UserModel.ReadPersistent();
            s_ModelDict.Add(kvPersistent.USER, UserModel.ReadPersistent);

            CommonLabModel.ReadPersistent();
            s_ModelDict.Add(kvPersistent.COMMONLAB, CommonLabModel.ReadPersistent);

            IcdModel.ReadPersistent();
            s_ModelDict.Add(kvPersistent.ICD, IcdModel.ReadPersistent);

            FaxReceipentModel.ReadPersistent();
            s_ModelDict.Add(kvPersistent.FAXRECEIPIENTS, FaxReceipentModel.ReadPersistent);

            TestGroupModel.ReadPersistent();
            s_ModelDict.Add(kvPersistent.TESTGROUP, TestGroupModel.ReadPersistent);

            ContainerModel.ReadPersistent();
            s_ModelDict.Add(kvPersistent.CONTAINER, ContainerModel.ReadPersistent);

            SampleTypeModel.ReadPersistent();
            s_ModelDict.Add(kvPersistent.SAMPLETYPE, SampleTypeModel.ReadPersistent);

            ClientModel.ReadPersistent();
            s_ModelDict.Add(kvPersistent.CLIENT, ClientModel.ReadPersistent);

            // The reader is wrapped in a lambda that discards any result and returns null, so
            // invoking the CALCULATED function reloads the data but yields null.
            CalculatedModel.ReadPersistent();
            // The CALCULATED key is registered with CalculatedModel's reader, so reloading it
            // re-reads calculated tests.
            s_ModelDict.Add(kvPersistent.CALCULATED, () => { CalculatedModel.ReadPersistent(); return null; });

            ResultsModel.ReadPersistent();
            // The RESULTSDel key is registered with ResultsModel's reader, so reloading it re-reads
            // results.
            s_ModelDict.Add(kvPersistent.RESULTSDel, ResultsModel.ReadPersistent);


            OETestModel.ReadPersistent();
            s_ModelDict.Add(kvPersistent.OETESTS, OETestModel.ReadPersistent);

            TestModel.ReadPersistent();
            s_ModelDict.Add(kvPersistent.TEST, TestModel.ReadPersistent);

            PanelModel.ReadPersistent();
            s_ModelDict.Add(kvPersistent.PANELS, PanelModel.ReadPersistent);

            LocationModel.ReadPersistent();
            s_ModelDict.Add(kvPersistent.LOCATION, LocationModel.ReadPersistent);

            SalesRepModel.ReadPersistent();
            s_ModelDict.Add(kvPersistent.SALESREP, SalesRepModel.ReadPersistent);

            PhysicianModel.ReadPersistent();
            s_ModelDict.Add(kvPersistent.PHYSICIAN, PhysicianModel.ReadPersistent);

            DeviceModel.ReadPersistent();
            s_ModelDict.Add(kvPersistent.DEVICES, DeviceModel.ReadPersistent);

            ReportPrinterModel.ReadPersistent();
            s_ModelDict.Add(kvPersistent.REPORT_PRINTERS, ReportPrinterModel.ReadPersistent);

            LabelPrinterModel.ReadPersistent();
            s_ModelDict.Add(kvPersistent.LABEL_PRINTERS, LabelPrinterModel.ReadPersistent);

            FaxPrinterModel.ReadPersistent();
            s_ModelDict.Add(kvPersistent.FAX_PRINTERS, FaxPrinterModel.ReadPersistent);

            HostModel.ReadPersistent();
            s_ModelDict.Add(kvPersistent.HOSTS, HostModel.ReadPersistent);

            EmailServerModel.ReadPersistent();
            s_ModelDict.Add(kvPersistent.EMAILSERVERS, EmailServerModel.ReadPersistent);

            EmailModel.ReadPersistent();
            s_ModelDict.Add(kvPersistent.EMAILS, EmailModel.ReadPersistent);

            InstrumentModel.ReadPersistent();
            s_ModelDict.Add(kvPersistent.INSTRUMENT, InstrumentModel.ReadPersistent);

            ReferenceLabModel.ReadPersistent();
            s_ModelDict.Add(kvPersistent.REFLABS, ReferenceLabModel.ReadPersistent);

            SamplePriorityModel.ReadPersistent();
            s_ModelDict.Add(kvPersistent.SAMPLEPRIORITY, SamplePriorityModel.ReadPersistent);

            PrintOrderModel.ReadPersistent();
            s_ModelDict.Add(kvPersistent.PRINTORDER, PrintOrderModel.ReadPersistent);

            WorkstationModel.ReadPersistent();
            s_ModelDict.Add(kvPersistent.WORKSTATION, WorkstationModel.ReadPersistent);

            VisitTypeModel.ReadPersistent();
            s_ModelDict.Add(kvPersistent.VISITTYPE, VisitTypeModel.ReadPersistent);

            UserStationModel.ReadPersistent();
            s_ModelDict.Add(kvPersistent.USERSTATION, UserStationModel.ReadPersistent);

            SpecimenValidityModel.ReadPersistent();
            s_ModelDict.Add(kvPersistent.SPECIMENVALIDITY, SpecimenValidityModel.ReadPersistent);

            ResultFlagModel.ReadPersistent();
            s_ModelDict.Add(kvPersistent.RESULTS_FLAGS, ResultFlagModel.ReadPersistent);

            RelationshipModel.ReadPersistent();
            s_ModelDict.Add(kvPersistent.RELATIONSHIP, RelationshipModel.ReadPersistent);

            ReflexModel.ReadPersistent();
            s_ModelDict.Add(kvPersistent.REFLEX, ReflexModel.ReadPersistent);

            RaceSpeciesModel.ReadPersistent();
            s_ModelDict.Add(kvPersistent.RACESPECIES, RaceSpeciesModel.ReadPersistent);

            EthnicityModel.ReadPersistent();
            s_ModelDict.Add(kvPersistent.ETHNICITY, EthnicityModel.ReadPersistent);

            DrugOrderModel.ReadPersistent();
            s_ModelDict.Add(kvPersistent.DRUGORDER, DrugOrderModel.ReadPersistent);

            PainManagementModel.ReadPersistent();
            s_ModelDict.Add(kvPersistent.PAINMANAGEMENT, PainManagementModel.ReadPersistent);

            MedicationModel.ReadPersistent();
            s_ModelDict.Add(kvPersistent.MEDICATION, MedicationModel.ReadPersistent);

            DrugFamilyModel.ReadPersistent();
            s_ModelDict.Add(kvPersistent.DRUGFAMILY, DrugFamilyModel.ReadPersistent);

            PmParmsModel.ReadPersistent();
            s_ModelDict.Add(kvPersistent.PMPARMS, PmParmsModel.ReadPersistent);

            LabelScriptModel.ReadPersistent();
            s_ModelDict.Add(kvPersistent.LABELSCRIPTS, LabelScriptModel.ReadPersistent);

            InterpCommentModel.ReadPersistent();
            s_ModelDict.Add(kvPersistent.INTERP_COMMENT, InterpCommentModel.ReadPersistent);

            BillingTypeModel.ReadPersistent();
            s_ModelDict.Add(kvPersistent.BILLINGTYPE, BillingTypeModel.ReadPersistent);

            DefaultsModel.ReadPersistent();
            s_ModelDict.Add(kvPersistent.DEFAULTS, DefaultsModel.ReadPersistent);

            GroupModel.ReadPersistent();
            s_ModelDict.Add(kvPersistent.GROUP, GroupModel.ReadPersistent);

            InsuranceCompanyModel.ReadPersistent();
            s_ModelDict.Add(kvPersistent.INSURANCECOMPANY, InsuranceCompanyModel.ReadPersistent);

            MenuModel.ReadPersistent();
            s_ModelDict.Add(kvPersistent.MENU, MenuModel.ReadPersistent);

            FeeScheduleModel.ReadPersistent();
            s_ModelDict.Add(kvPersistent.FEESCHEDULES, FeeScheduleModel.ReadPersistent);

            QcMaterialModel.ReadPersistent();
            s_ModelDict.Add(kvPersistent.QC_MATERIALS, QcMaterialModel.ReadPersistent);

            QcDefModel.ReadPersistent();
            s_ModelDict.Add(kvPersistent.QC_DEFINITIONS, QcDefModel.ReadPersistent);

            QcMapModel.ReadPersistent();
            s_ModelDict.Add(kvPersistent.QC_MATERIALMAP, QcMapModel.ReadPersistent);

            // WestgardModel is loaded just before QcWestgardModel and has no key of its own; only
            // QcWestgardModel's reader goes under QC_WESTGARD.
            WestgardModel.ReadPersistent();
            QcWestgardModel.ReadPersistent();
            s_ModelDict.Add(kvPersistent.QC_WESTGARD, QcWestgardModel.ReadPersistent);

            // GENES is the last entry, so it is registered only after every earlier reader has
            // returned without throwing.
            GeneModel.ReadPersistent();
            s_ModelDict.Add(kvPersistent.GENES, GeneModel.ReadPersistent);

        }

        /// <summary>
        /// Each Add is guarded with ContainsKey, so unlike the other loaders this one can run
        /// again. The tables are re-read on every call, but each key is added only on the first.
        /// </summary>
        public static void ReadPortalPersistent()
        {
            PortalClientModel.ReadPersistent();
            if (! s_ModelDict.ContainsKey(kvPersistent.PORTAL_CLIENTS)) s_ModelDict.Add(kvPersistent.PORTAL_CLIENTS, PortalClientModel.ReadPersistent);

            PortalCustomerModel.ReadPersistent();
            if (!s_ModelDict.ContainsKey(kvPersistent.PORTAL_CUSTOMERS)) s_ModelDict.Add(kvPersistent.PORTAL_CUSTOMERS, PortalCustomerModel.ReadPersistent);

        }
        /// <summary>
        /// Adds without a guard, so a second call re-reads the antibiotic table and then throws
        /// ArgumentException at MICRO_ANTIBIOTIC.
        /// </summary>
        public static void ReadMicroPersistent()
        {
            // Micro
            MicroAntibioticModel.ReadPersistent();
            s_ModelDict.Add(kvPersistent.MICRO_ANTIBIOTIC, MicroAntibioticModel.ReadPersistent);

            MicroMediaModel.ReadPersistent();
            s_ModelDict.Add(kvPersistent.MICRO_MEDIA, MicroMediaModel.ReadPersistent);

            MicroMicCodeModel.ReadPersistent();
            s_ModelDict.Add(kvPersistent.MICRO_MICCODE, MicroMicCodeModel.ReadPersistent);

            MicroMicSenseModel.ReadPersistent();
            s_ModelDict.Add(kvPersistent.MICRO_MICSENSE, MicroMicSenseModel.ReadPersistent);

            MicroOrganismModel.ReadPersistent();
            s_ModelDict.Add(kvPersistent.MICRO_ORGANISM, MicroOrganismModel.ReadPersistent);

            MicroOrgClassModel.ReadPersistent();
            s_ModelDict.Add(kvPersistent.MICRO_ORGCLASS, MicroOrgClassModel.ReadPersistent);

            MicroSmearModel.ReadPersistent();
            s_ModelDict.Add(kvPersistent.MICRO_SMEAR, MicroSmearModel.ReadPersistent);

            MicroSourceModel.ReadPersistent();
            s_ModelDict.Add(kvPersistent.MICRO_SOURCE, MicroSourceModel.ReadPersistent);

            MicroTestsModel.ReadPersistent();
            s_ModelDict.Add(kvPersistent.MICRO_TESTS, MicroTestsModel.ReadPersistent);

            MicroWorkstationModel.ReadPersistent();
            s_ModelDict.Add(kvPersistent.MICRO_WORKSTATION, MicroWorkstationModel.ReadPersistent);

        }

    }
}
