using System;


namespace xLab.Common {
	/// <summary>
	/// The members after None take implicit values in the order listed, so Logo = 1 and Worksheet =
	/// 30. Inserting or reordering members shifts every later value that has been stored.
	/// </summary>
	public enum ReportDataType {

		None = 0, Logo, Signature, SampleReport, CumReport, BillingReport, DailyLog, Incomplete, AbnormalbyDoc,
		AbnormalByLoc, TestTally, QCCond, QCTab, QCGraph, QCBoth, SampReportNew, TestList,
		Worklist_Sample, Worklist_QCSample, Worklist_Results, Worklist_QCResults, ComboReport, DrugReport,
		PainManagement, ComboSamplePM, ResultList, Relationship, MetaboliteSummary, ParentBy, SampleCollection, Worksheet
	};


	public enum eReason {
		None				= 0,
		NotAll				= 1,
		LessThanLow			= 2,
		GreaterThanHigh		= 3,
		NoMedication		= 4,
	}
	
	public enum eSection {
		None = 0,
		Consistent = 1,
		Inconsistent = 2,
	}

	public enum ePmSection  {
		None = 0,
		PositiveConsistent = 1,
		NegativeInConsistent = 2,
		PositiveNoMed = 3,
	}

	public enum eInconsistentReason {
		None				= 0,
		Notall				= 1,
		LessThanLow			= 2,
		GreaterThanHigh		= 3
	}

	public enum RReportType {
		None					= 0,
		Interim					= 1,
		Final					= 2,
		InterimInquiry			= 3,
		FinalInquiry			= 4,
		InterimReview			= 5,
		FinalReview				= 6,
		BatchFinal				= 7,
		BatchInterim			= 8,
		// The spellings of the patient inquiry (a report that was already output, reprinted).
		Intrim					= Interim,
		FinalAO					= FinalInquiry,
		IntrimAO				= InterimInquiry
	}

	public enum eCustomRpt {
		Sample					= 0,
		Screen					= 1,
		Pm						= 2,
		SampleTrend				= 3,
		PmTrend					= 4,
		Management				= 5,
		FaxCover				= 6,
	}
	public enum eDbStatus {
		None					= 0,
		Error					= 1,
		Ok						= 2
	}

	public enum eClientType {
		None				= 0,
		WebPortal			= 1,
		Host				= 2,
		ReferenceLab    = 3
	}



	

	/// <summary>
	/// Bit masks meant to be OR-ed into one int, so each constant must stay a distinct power of
	/// two. Test with (value &amp; xFinal) != 0.
	/// </summary>
	public static class xOutPutFlags {
		public const int xInterim				= (1);
		public const int xFinal					= (1 << 1);
		public const int xSamp					= (1 << 2);
		public const int xCum					= (1 << 3);
		public const int xAll					= (1 << 4);
		public const int xOrderingPhysician		= (1 << 5);
		public const int xPrimaryPhysician		= (1 << 6);
		public const int xCopyToPhysician		= (1 << 7);
		public const int xDrawLocation			= (1 << 8);
		public const int xPatientLocation		= (1 << 9);
		public const int xResultsToOrderOnly	= (1 << 10);
		public const int xFaxCover				= (1 << 11);
		public const int xFaxLogo				= (1 << 12);
	}

	public enum eAddTestErrors {
		None					= 0,
		NoWorklist				= 1,
		DuplicateTest			= 2
	}
	
	public enum eScriptType {
		None					= 0,
		Reflex					= 1,
		Calculation				= 2,
		Label					= 3,
		Interp                  = 4
	}

	public enum eArgType {
		Function				= 0,
		Operator				= 1,
		Text					= 2,
		Value					= 3,
		Arithmetic				= 4,
	}

	public enum eEquateType {
		Test					= 0,
		Result					= 1,
	}

	/// <summary>
	/// Values go up in powers of two like flags, but the enum has no [Flags] attribute, so ToString
	/// on a combined value prints a number, not member names.
	/// </summary>
	public enum eBaseReportType {
		Sample					= 1,
		PMReport				= 2,
		DrugScreen				= 4,
		DrugSummary				= 8
	}

	/// <summary>
	/// Each member is its own bit, so a set of model parts is stored in one value. All is 65535,
	/// which is bits 0 to 15 set. That also covers Cache and the bit above it that no member uses
	/// yet, so a new member at 32768 is already inside All.
	/// </summary>
	[Flags]
	public enum eModelFlags {
		None					= 0,
		Patient					= 1,
		Samples					= 2,
		// The matching of an unmatched sample reads the patient with its samples.
		SampleForce				= Samples,
		Orders					= 4,
		Results					= 8,
		Cups					= 16,
		SoList					= 32,
		OoList					= 64,
		Visit					= 128,
		Medications				= 256,
		Panels					= 512,
		Icd						= 1024,
		Containers				= 2048,
		Attachments				= 4096,
		CopyTo					= 8192,
		Cache					= 16384,
		All						= 65535,
		ShowAll					= All,
		// The spellings of the worklist move (a full read of the locked patient).
		Read					= All,
		LockRead				= All,
		FollowChildren			= All
	}

	public enum ePatientRead {
		None					= 0,
		Mrn						= 1,
		Visit		 			= 2,
		SampleId				= 3,
		SampleAccno				= 4,
		VisitPlacer		 		= 5,
		SamplePlacer		 	= 6,
		FinalReport				= 7,
		IntrimReport			= 8,
		MRN						= Mrn,
		Accession				= SampleAccno,
		P_P_V_S_So_SOR_OBR_OBX	= SampleAccno,
		// The order entry reads the patient of the sample id that SampleModel.PlacerExists found.
		ByPlacerId				= SampleId,
		// The worklist dialogs read the patient of a sample id; the parts they name besides the
		// key are what every read returns.
		SampleIx				= SampleId,
		LockSampleRead			= SampleId,
		Primaries				= None,
		ListSamples				= None

	}

	
	public enum ePhysicianDtoType {
		None					= 0,
		Physiciandto			= 1,
		PhysicianSelectdto		= 2
	}

	public enum eOrderSource {
		None					= 0,
		xLab					= 1,
		Portal					= 2,
		TestBased				= 3,
		Host					= 4
	}

	public enum eActions
    {
        None = 0, 
		Add = 1,
		Delete = 2,
		// The order entry's names of the reflex actions.
		Select = Add,
		DeSelect = Delete
	}
	public enum eEmailStatus {
		None = 0,
		Queued = 1,
		Error = 2,
		Complete = 3,
	}
	public enum eMainMenuType {
		All = 0,
		Parent = 1,
		Children = 2,
		Screen = Children,
	}
	public enum eRoReportTech {
		None = 0,
		Test = 1,
		Result = 2,
		NONE = None, batch = None,
		TEST = Test, test = Test,
		TESTSAMPLE = Result, all = Result,
	}

	public enum eCallType {
		None = 0,
		Email = 1,
		Phone = 2,
	}

	public enum eRefLabDataType {
		None = 0,
		DescreteOnly=1,
		DescreteWithPdf=2,
		PdfOnly = 3,
		Discrete = 4,
		Manual = 5,
		xLabwm = 6,
	}
	public enum eRefLabRuleType {
		None = 0,
		BillingType = 1,
		VisitType = 2,
		InsCompany = 3,
		SamplePriority = 4,
	}

	public enum eRefLabAoeType {
		None = 0,
		Text=1,
		Number=2,
		Cb=3,
		// The order entry's names: a free-text and a number question are answered in a text box
		// (read back as Text and DateTime), a combo-box question in a combo box (read as Boolean).
		Free_Text=Text,
		Numeric=Number,
		DateTime=Number,
		Combo_Box=Cb,
		Boolean=Cb,
	}

	public enum BillItemType {
		Test = 0,
		Panel = 1,
	}

	/// <summary>
	/// These codes are matched as text, so a changed literal breaks existing mapping rows.
	/// VendorCode and VType share "VT", so a lookup on that code can't tell the two apart.
	/// </summary>
	public static class CompendiumMapType {
		public const string XlabCode		= "XT";
		public const string VendorCode		= "VT";
		public const string VendorName		= "VN";
		public const string VendorSpecific1	= "VS1";
		public const string VQid			= "VC";
		public const string VQuestion		= "VQ";
		public const string VPrompt			= "VP";
		public const string VRequired		= "VR";
		public const string VType			= "VT";
		public const string VTriggerAoe		= "TQ";
		public const string VDefaultvalue	= "DV";
		public const string VTriggerValue	= "TV";
	}

	public enum CompendiumType {
		None = 0,
		Radiology = 1,
		Aoe = 2,
		Standard = 3,
	}

	public enum FENRILIADataType {
		None = 0,
		PDF = 1,
		ZPL = 2,
		ASTM = 3,
		HL7 = 4,
		WireMessage = 5,
		xLabMessage = 6,
		HL7Wire = WireMessage,
	}

	public enum FENRILIADirection {
		None = 0,
		Inbound = 1,
		Outbound = 2,
		OutBound = Outbound,
	}

	public enum FENRILIAMessageType {
		None = 0,
		PrintSampleReport = 1,
		FaxSamplePeport = 2,
		Label = 3,
		HostOrder = 4,
		HostResult = 5,
		InstOrder = 6,
		ManagementReport = 7,
		InstResults = 8,
		Email = 9,
		xCompendium = 10,
		xLicense = 11,
		xPortalOrder = 12,
		xPortalResults = 13,
		SampleCollection = 14,
		FaxReport = 15,
		WebPortalInit = 16,
		HostAdt = 17,
		HostBilling = 18,
		ReferenceLabOrder = 19,
		ReferenceLabResults = 20,
		ReportLayout = ManagementReport,
		// The spellings of the worklist and QC screens (as in xLabShared's copy).
		ORM = HostOrder,
		CUPREPORT = ManagementReport,
		QC = ManagementReport,
	}

	/// <summary>
	/// All = 7 is a query filter, not a state a message reaches. Retry was given 8, after All, so
	/// new values go on the end and stored numbers keep their meaning.
	/// </summary>
	public enum FENRILIAStatus {
		None = 0,
		New = 1,
		Started = 2,
		Waiting = 3,
		Processed = 4,
		Error = 5,
		Complete = 6,
		All = 7,
		Retry = 8,
		Ready = New,
	}

	public enum DataListType {
		None = 0,
		ORC = 1,
		PID = 2,
		PV1 = 3,
		IN1 = 4,
		GT1 = 5,
		OBR = 6,
		OBX = 7,
		FT1 = 8,
		DLR = 9,
	}

	public enum DeviceDirection {
		None = 0,
		Inbound = 1,
		Outbound = 2,
		Both = 3,
		Outgoing = Outbound,
	}

	public enum DeviceLocation {
		None = 0,
		Local = 1,
		Remote = 2,
		NotUsed = 3,
		NotFound = 4,
		Both = 5,
		ThisMachine = Local,
		Server = Remote,
		OtherMachine = NotUsed,
		Outside = Remote,
	}

	public enum DeviceStatus {
		None = 0,
		OnLine = 1,
		OffLine = 2,
		Full = 3,
	}

	public enum DocLocType {
		none = 0,
		Doctor = 1,
		Location = 2,
	}

	public enum EmptyLineBehavior {
		NoColumns = 0,
		EmptyColumn = 1,
		Ignore = 2,
		EndOfFile = 3,
	}

	/// <summary>
	/// Main is 0, so a default or unset facility reads as the main lab.
	/// </summary>
	public enum FacilityTypes {
		Main = 0,
		RemoteLab = 1,
		ReferenceLab = 2,
		WebPortal = 3,
		Testing = 4,
	}

	public enum HostConnection {
		None = 0,
		FileIO = 1,
		Socket = 2,
	}

	public enum HostDirection {
		None = 0,
		Inbound = 1,
		Outbound = 2,
		Both = 3,
	}

	public enum HostFileType {
		None = 0,
		Fixed = 1,
		Julian = 2,
		Unique = 3,
		Sequential = 4,
	}

	public enum HostType {
		None = 0,
		Results = 1,
		Orders = 2,
		ADT = 3,
		Charges = 4,
		Xportal = 5,
		WebPortal = Xportal,
		ReferenceLab = 6,
		OutboundResults = 7,
		InboundOrders = 8,
		ReportPortal = 9,
		OutboundOrders = 10,
		InboundResults = 11,
		// As xLabShared.HostType numbers them (cReceiveSamplesHost).
		none = None,
		Sender = 12,
		placer = Sender,
	}

	public enum InstrumentType {
		None = 0,
		Manual = 1,
		Online = 2,
		ReferenceLab = 3,
		Micro = 4,
	}

	public enum LockStatus {
		None = 0,
		IsLocked = 1,
		LockOK = 2,
	}

	public enum LockType {
		None = 0,
		LPatient = 1,
		Patient = LPatient,
		Lvisit = 2,
		LSample = 3,
		UserWrite = LSample,
		LTest = 4,
		LOrderOutListList = 5,
		LSampleOutList = 6,
		LCup = 7,
	}

	/// <summary>
	/// The values are single bits, so masks such as InprineTia | OutxLab = 9 can be built by
	/// casting, even without [Flags].
	/// </summary>
	public enum Logmask {
		None = 0,
		InprineTia = 1,
		InxLab = 2,
		OutprineTia = 4,
		OutxLab = 8,
	}

	/// <summary>
	/// New is 0, the default of an unset field, so a message nobody has touched reads as New.
	/// </summary>
	public enum MessageStatus {
		New = 0,
		Process = 1,
		Complete = 2,
	}

	public enum ReimbursableReasonCode {
		None = 0,
		Frequency = 1,
		Experimental = 2,
		NotFound = 3,
		Error = 4,
	}

	public enum VargType {
		Result = 0,
		Function = 1,
		Rflag = 2,
		Dflag = 3,
		// The spellings of the calculation value dialog.
		Results = Result,
		Patient = Function,
		Flag = Rflag,
		Delta = Dflag,
	}

	/// <summary>
	/// The spelling RaceContition is part of the member name, and callers compile against it.
	/// </summary>
	public enum WebPortalReportStatus {
		None = 0,
		Locked = 1,
		RaceContition = 2,
		NoData = 3,
		Error = 4,
		NoConnect = 5,
		Ok = 6,
	}

	public enum WorkstationDownloadType {
		None = 0,
		Query = 1,
		Auto = 2,
		Manual = 3,
		ReferenceLab = 4,
		// The spellings and kinds of the worklist screens (the same numbers as xLabShared's copy).
		Automatic = Auto,
		Manually = Manual,
		CAP = 5,
		DEMAND = 6,
		DS_RESULTS = 7,
		DownloadSelection = 8,
		Downloadall = 9,
		ExternalApplication = 10,
		InAppProtocol = 11,
		NSomeone = 13,
		RESULTS = 15,
		SPECIMENS = 16,
		SpecNet = 17,
	}

	public enum WorkstationRefBy {
		None = 0,
		Accession = 1,
		Container = 2,
		TrayCup = 3,
		Sequence = 4,
		Code = Accession,
		ContainerBarcode = Container,
		PostionInTray = TrayCup,
		CupNumber = Sequence,
		// The spellings of the worklist screens (the same numbers as xLabShared's copy).
		AccessionNo = Accession,
		ContainerId = Container,
		CubeNo = TrayCup,
		SpecimenCupNo = TrayCup,
		Tray_Cup = TrayCup,
		Barcode = 5,
		Specimens = 8,
		TestNumber = 9,
	}

	public enum WorkstationStatus {
		None = 0,
		Up = 1,
		Active = Up,
		Down = 2,
		Obsolete = 3,
	}

	public enum WorkstationType {
		None = 0,
		TestBased = 1,
		RunBased = 2,
		ReferenceLab = 3,
		// The kinds the worklist screens test for (the same numbers as xLabShared's copy).
		Manual = 6,
		NetworkOverride = 7,
		TURNAROUND = 9,
	}

}
