namespace xLab.Enums
{
    /// <summary>
    /// The extra rows a list or combo box carries besides its records (Select, New, Default ...).
    /// The value is the id the placeholder row of every DTO list uses (Select -2, New -1 ...), and
    /// BsModel.BSModel.FromType gives its text. The parts spell each row in several ways; every
    /// spelling is a member with the value of its row.
    /// </summary>
    public enum eBsAdditions
    {
        Screen = -6,

        All = -5,
        all = All,
        ALL = All,
        AllFacilities = All,
        AllPhysician = All,

        /// <summary>
        /// The blank row.
        /// </summary>
        None = -4,
        blank = None,
        NONE = None,
        NoneText = None,
        NoneSampleType = None,
        tNone = None,
        NoPhysician = None,
        Empty = None,

        /// <summary>
        /// The &lt;Default&gt; row; BSModel files its text under "none".
        /// </summary>
        Default = -3,
        none = Default,
        DefaultText = Default,
        DefaultSampleType = Default,
        tDefault = Default,
        DefaultPhysician = Default,
        MINUS_THREE = Default,

        Select = -2,
        select = Select,
        SELECT = Select,
        SelectText = Select,
        SelectSampleType = Select,
        tSelect = Select,
        MINUS_TWO = Select,
        NotSelected = Select,
        NoDefault = Select,
        ComboBoxTextSelect = Select,

        New = -1,
        add = New,
        NewText = New,
        NewSampleType = New,
        tNew = New,
        NewPhysician = New,
        MINUS_ONE = New,

        // Passed to the combo boxes' Set/GetSelected only; no placeholder row of their own.
        Undefined = 0,
        any = -7,
        AnyOnReadOnly = -8,
        DontInsert = -9,
        Invalid = -10,
        eBsAll = 16,
        eBsEnter = 32
    }
}
