/*
 * Reads and writes three MySQL tables of AOE data: question definitions (aoeq), links from
 * questions to tests (aoetest) and answers stored per order (aoeorders). Each static method opens
 * its own MySqlClientProxy in a using block, binds values through SetAndAdd, and turns result
 * tables into DTO lists with ConvertToList. Loaded rows are marked eStatus.Clean. The
 * InsertOrUpdate methods then act on each DTO's Status, inserting New rows, updating Dirty ones
 * and, for tests and orders, deleting Deleted ones. Every method catches all exceptions and
 * reports failure as null, an empty list or false. A question's options text is packed by
 * SerializeOptions and unpacked by DeserializeOptions, which also builds the WinForms control that
 * asks the question.
 */
using MySqlClient;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using prineTia.Framework;
using xLab.Enums;
using xLab.Types;
using xWidgets;

namespace xLab.Common
{
    /// <summary>
    /// One stored answer for an order: oid is the order, aoe_idx is the question and value is the
    /// answer text. idx is the row key; it stays null until the row is loaded or inserted.
    /// </summary>
    public class AoeOrderDto
    {
        public int? idx { get => _idx; set => _idx = value; }
        public int? oid { get => _oid; set => _oid = value; }
        public int? aoe_idx { get => _aoeIdx; set => _aoeIdx = value; }

        public string value { get; set; } = string.Empty;

        /// <summary>
        /// This is the change flag that AoeOrderModel.InsertOrUpdate switches on. It starts as New,
        /// so a freshly built answer is inserted, and the loaders reset it to Clean.
        /// </summary>
        [SkipAttribute(true)]
        public eStatus Status { get; set; } = eStatus.New;

        /// <summary>
        /// The backing fields are hidden from the debugger, so only the public properties show when
        /// inspecting an instance.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? _idx = null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? _oid = null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? _aoeIdx = null;

    }

    public class AoeModel 
    {
        /// <summary>
        /// Maps each stored aoetype code to a display label. DeserializeOptions builds a control
        /// for DD, DDC, RTB, TX, DT, TM, CK and PH; SLC has no branch there and yields no control.
        /// </summary>
        public static xParamDictionary AoeTypeToText = new xParamDictionary
        {
            { "SLC", "<Select>" },
            { "TX", "Text" },
            { "RTB", "TextBox" },
            { "DD", "Select" },
            { "DDC", "SelectCombo" },
            { "DT", "Date" },
            { "TM", "Time" },
            { "CK", "CheckBox" },
            { "PH", "Phone" },
        };

        /// <summary>
        /// Code-to-label pairs for phone default choices, with "None" mapping to itself.
        /// </summary>
        public static xParamDictionary AoePhoneDefaults = new xParamDictionary
        {
            { "None", "None" },
            { "OF", "Ordering Facility" },
            { "PCF", "Patient Cell phone" },
            { "PHF", "Patient Home phone" },
            { "PWF", "Patient Work phone" },
            { "OD", "Ordering Doctors Phone" },
            { "PD", "Primary Doctors Phone" },
        };

        private AoeQuestionDto Dto { get; set; }
        private static List<AoeQuestionDto> lDto = new List<AoeQuestionDto>();

        /// <summary>
        /// Loads every question row and marks each one Clean, so a later InsertOrUpdate writes only
        /// rows that have since been set to New or Dirty. Any exception yields an empty list rather
        /// than a partial one.
        /// </summary>
        public static List<AoeQuestionDto> ReadAll()
        {
            var list = new List<AoeQuestionDto>();
            try
            {
                using (var mcp = new MySqlClientProxy())
                {
                    string strQry = @"
SELECT
    *
FROM
    aoeq";
                    list = mcp.DtQuery(strQry).ConvertToList<AoeQuestionDto>();
                    foreach (var Dto in list)
                    {
                        Dto.Status = eStatus.Clean;
                    }
                }
                return list;
            }
            catch (Exception)
            {
                return new List<AoeQuestionDto>();
            }
        }

        /// <summary>
        /// Returns the first question whose idx matches. It returns null both when no row matches
        /// and when the query throws, so callers cannot tell a missing row from a failure.
        /// </summary>
        public static AoeQuestionDto FromId(int id_)
        {
            try
            {
                using (var mcp = new MySqlClientProxy())
                {
                    string strQry = @"
SELECT
    *
FROM
    `aoeq`
WHERE
    `idx` = @IDX";
                    mcp.SetAndAdd("@IDX", id_, mcp);

                    var list = mcp.DtQuery(strQry).ConvertToList<AoeQuestionDto>();
                    if (list.Count > 0) return list[0];
                    else return null;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Same lookup as FromId but keyed by aoecode. When several rows share the code, the first
        /// row the query returns is used.
        /// </summary>
        public static AoeQuestionDto FromCode(string code_)
        {
            try
            {
                using (var mcp = new MySqlClientProxy())
                {
                    string strQry = @"
SELECT
    *
FROM
    `aoeq`
WHERE
    `aoecode` = @Code";
                    mcp.SetAndAdd("@Code", code_, mcp);

                    var list = mcp.DtQuery(strQry).ConvertToList<AoeQuestionDto>();
                    if (list.Count > 0) return list[0];
                    else return null;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Reads the text written by SerializeControlTag. "CODE|T1|True" gives aoecode "CODE" and
        /// testcode "T1", and the third field is ignored; "CODE" alone sets only aoecode. An empty
        /// string splits to one empty element, so aoecode becomes empty.
        /// </summary>
        public static ControlTag DeserializeControlTag(string tag_)
        {
            var result = new ControlTag();

            var values = tag_.Split('|');
            if (values.Length == 1)
            {
                result.aoecode = values[0];
                return result;
            }
            else
            {
                result.aoecode = values[0];
                result.testcode = values[1];
                return result;
            }
        }

        /// <summary>
        /// Always writes three '|' separated fields, so an empty testcode still keeps its slot. For
        /// example, aoecode "CODE", an empty testcode and a required value printing as False give
        /// "CODE||False".
        /// </summary>
        public static string SerializeControlTag(ControlTag tag_)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(tag_.aoecode);
            sb.Append("|");
            sb.Append(tag_.testcode);
            sb.Append("|");
            sb.Append(tag_.required.ToString());

            return sb.ToString();
        }

        /// <summary>
        /// Packs the choices joined by '~', then optional '|' fields for default, trigger value,
        /// oAoe and oAoeCode. Example: choices A and B, default A, trigger B, oAoe X and oAoeCode Y
        /// give "A~B|A|B|X|Y". With only choices and a blank default, the result is just "A~B".
        /// </summary>
        public static StringBuilder SerializeOptions(Options opts_)
        {
            StringBuilder sb = new StringBuilder();

            if (opts_.oChoices.Count > 0)
            {
                foreach (string choice in opts_.oChoices)
                {
                    // A choice gets a leading '~' only once the builder already holds
                    // non-whitespace text, so leading blank choices add no separator.
                    if (string.IsNullOrWhiteSpace(sb.ToString())) sb.Append(choice);
                    else sb.Append("~" + choice);
                }
            }

            // The default is written when it is non-blank or when any trigger field is set, and
            // the trigger fields are then written as one group of three, so positions stay fixed.
            bool bTrigger = !string.IsNullOrWhiteSpace(opts_.oTriggerValue) || !string.IsNullOrWhiteSpace(opts_.oAoe) || !string.IsNullOrWhiteSpace(opts_.oAoeCode);
            // Example with a trigger but a blank default: choices A and B, default empty, trigger
            // B, blank oAoe and oAoeCode give "A~B||B||".
            if (!string.IsNullOrWhiteSpace(opts_.oDefault) || bTrigger) sb.Append("|" + opts_.oDefault);
            if (bTrigger) sb.Append("|" + opts_.oTriggerValue);
            if (bTrigger) sb.Append("|" + opts_.oAoe);
            if (bTrigger) sb.Append("|" + opts_.oAoeCode);

            return sb;
        }

        /// <summary>
        /// Turns a question row into an Options holding the parsed default and choices, a label
        /// with the question text, and a new control chosen by aoetype. A null row or an unmatched
        /// type returns an Options with no control set.
        /// </summary>
        public static Options DeserializeOptions(AoeQuestionDto Dto_)
        {
            var oResult = new Options();
            if (Dto_ == null) return oResult;

            // List types parse the full format written by SerializeOptions. A DD or DDC row with
            // blank options falls through every later branch and gets no control.
            if ((Dto_.aoetype == "DD" || Dto_.aoetype == "DDC") && !string.IsNullOrWhiteSpace(Dto_.aoeoptions))
            {
                int nItem = 0;
                // Fields are read by position, and nItem counts how many have been consumed.
                // "A~B|A|B|X|Y" yields choices A and B, default A, trigger B, oAoe X and oAoeCode
                // Y; a shorter string leaves the later fields unset.
                var split = Dto_.aoeoptions.Split(new char[] { '|' });
                // Split returns at least one element, so the choices field is always read here.
                if (split.Length > 0)
                {
                    var choices = split[nItem].Split(new char[] { '~' });
                    foreach (string choice in choices)
                    {
                        oResult.oChoices.Add(choice);
                    }
                    nItem++;
                }
                if (split.Length > nItem) oResult.oDefault = split[nItem++];
                // The last three fields are read only when a trigger value field is present,
                // matching how SerializeOptions writes them as one group.
                if (split.Length > nItem)
                {
                    oResult.oTriggerValue = split[nItem++];
                    if (split.Length > nItem) oResult.oAoe = split[nItem++];
                    if (split.Length > nItem) oResult.oAoeCode = split[nItem++];
                }

                oResult.oControl = new ComboBox();
                var cbo = (ComboBox)oResult.oControl;
                // "<Select>" is added as the first item, ahead of the choices. The choices are
                // added in upper case, so "abc" shows as "ABC".
                cbo.Items.Add("<Select>");
                cbo.Text = oResult.oDefault;
                foreach (var choice in oResult.oChoices)
                {
                    (cbo as ComboBox).Items.Add(choice.ToUpper());
                }
                oResult.oControlType = typeof(ComboBox);
                oResult.oLable = new Label() { Text = Dto_.aoequestion };
                return oResult;
            }
            else if (Dto_.aoetype == "RTB")
            {
                oResult.oControl = new RichTextBox();
                // For free-text types only the first '|' field is used, as the default text;
                // "hello|x" shows "hello".
                var split = Dto_.aoeoptions.Split(new char[] { '|' });
                oResult.oDefault = string.Empty;
                if (split.Length > 0) oResult.oDefault = split[0];

                var txt = (RichTextBox)oResult.oControl;
                txt.Text = oResult.oDefault;
                oResult.oLable = new Label() { Text = Dto_.aoequestion };
                oResult.oControlType = typeof(RichTextBox);
                return oResult;
            }
            else if (Dto_.aoetype == "TX")
            {
                oResult.oControl = new TextBox();
                var split = Dto_.aoeoptions.Split(new char[] { '|' });
                oResult.oDefault = string.Empty;
                if (split.Length > 0) oResult.oDefault = split[0];

                var txt = (TextBox)oResult.oControl;
                txt.Text = oResult.oDefault;
                oResult.oLable = new Label() { Text = Dto_.aoequestion };
                oResult.oControlType = typeof(TextBox);
                return oResult;
            }
            else if (Dto_.aoetype == "DT")
            {
                // Date and time questions read no options and start empty, using fixed masks.
                oResult.oControl = new DateTextBox() { Mask = "00/00/0000", DateMask = "00/00/0000" };
                oResult.oLable = new Label() { Text = Dto_.aoequestion };
                oResult.oControlType = typeof(DateTextBox);
                return oResult;
            }
            else if (Dto_.aoetype == "TM")
            {
                oResult.oControl = new TimeTextBox() { Mask = "00:00", TimeMask = "00:00" };
                oResult.oLable = new Label() { Text = Dto_.aoequestion };
                oResult.oControlType = typeof(TimeTextBox);
                return oResult;
            }
            else if (Dto_.aoetype == "CK")
            {
                oResult.oControl = new CheckBox();
                var split = Dto_.aoeoptions.Split(new char[] { '|' });
                oResult.oDefault = string.Empty;
                // The box is ticked only when the first field is exactly "True", the text a bool
                // prints as; "true" or "1" leave it unticked.
                if (split.Length > 0) oResult.oDefault = split[0];
                ((CheckBox)oResult.oControl).Checked = oResult.oDefault == "True" ? true : false;

                oResult.oLable = new Label() { Text = Dto_.aoequestion };
                oResult.oControlType = typeof(CheckBox);
                return oResult;
            }
            else if (Dto_.aoetype == "PH")
            {
                // Phone questions use a fixed mask and take their default text from the first '|'
                // field, as text questions do.
                oResult.oControl = new PhoneTextBoxEx() { Mask = "(999) 000-0000" };
                var split = Dto_.aoeoptions.Split(new char[] { '|' });
                oResult.oDefault = string.Empty;
                if (split.Length > 0) oResult.oDefault = split[0];

                var txt = (PhoneTextBoxEx)oResult.oControl;
                txt.Text = oResult.oDefault;
                oResult.oLable = new Label() { Text = Dto_.aoequestion };
                oResult.oControlType = typeof(PhoneTextBoxEx);
                return oResult;
            }

            return oResult;
        }

        /// <summary>
        /// Writes one question according to its Status. New inserts a row with a fresh aoe_uid and
        /// stores the returned key in idx; Dirty updates the row by idx; any other status writes
        /// nothing and returns true. Status becomes Clean only after a successful write, so a
        /// failed call leaves the DTO ready to retry.
        /// </summary>
        public static bool InsertOrUpdate(AoeQuestionDto Dto)
        {

            try
            {
                using (var mcp = new MySqlClientProxy())
                {
                    switch (Dto.Status)
                    {
                        case eStatus.New:
                            // aoe_uid is the current UTC time as a Windows file time, a count of
                            // 100-nanosecond intervals since 1601, placed into the SQL text as a
                            // number. The other values are bound as parameters.
                            string strQry = $@"
INSERT INTO
    `aoeq`
SET
    `aoecode` = @Code,
    `aoe_uid` = {DateTime.UtcNow.ToFileTimeUtc()},
    `aoequestion` = @Question,
    `aoetype` = @Type,
    `aoeoptions` = @Options,
    `aoeshared` = @Shared";
                            // Parameters are cleared first, so values left on the proxy are not
                            // sent with this statement.
                            mcp.ClearParameters();
                            mcp.SetAndAdd("@Code", Dto.aoecode, mcp);
                            mcp.SetAndAdd("@Question", Dto.aoequestion, mcp);
                            mcp.SetAndAdd("@Type", Dto.aoetype, mcp);
                            mcp.SetAndAdd("@Options", Dto.aoeoptions, mcp);
                            mcp.SetAndAdd("@Shared", Dto.aoeshared, mcp);
                            Dto.idx = mcp.Insert(strQry);
                            // A key below 1 counts as a failed insert, and Status stays New.
                            if (Dto.idx < 1) return false;
                            Dto.Status = eStatus.Clean;
                            break;
                        case eStatus.Dirty:
                            string strQry2 = @"
UPDATE
    `aoeq`
SET
    `aoecode` = @Code,
    `aoequestion` = @Question,
    `aoetype` = @Type,
    `aoeoptions` = @Options,
    `aoeshared` = @Shared
WHERE
    `idx` = @IDX
";

                            mcp.ClearParameters();
                            mcp.SetAndAdd("@Code", Dto.aoecode, mcp);
                            mcp.SetAndAdd("@Question", Dto.aoequestion, mcp);
                            mcp.SetAndAdd("@Type", Dto.aoetype, mcp);
                            mcp.SetAndAdd("@Options", Dto.aoeoptions, mcp);
                            mcp.SetAndAdd("@Shared", Dto.aoeshared, mcp);
                            mcp.SetAndAdd("@IDX", Dto.idx, mcp);
                            bool bUpdated = mcp.Update(strQry2);
                            if (!bUpdated) return false;
                            Dto.Status = eStatus.Clean;
                            break;
                    }

                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

    }

    public class AoeTestModel 
    {
        /// <summary>
        /// Loads every question-to-test link for one test and marks each one Clean; failure yields
        /// an empty list.
        /// </summary>
        public static List<AoeTestDto> Read(int testid_)
        {
            var list = new List<AoeTestDto>();
            try
            {
                using (var mcp = new MySqlClientProxy())
                {
                    string strQry = @"
SELECT
    *
FROM
    `aoetest`
WHERE
    `testid` = @TestID";
                    mcp.ClearParameters();
                    mcp.SetAndAdd("@TestID", testid_, mcp);

                    list = mcp.DtQuery(strQry).ConvertToList<AoeTestDto>();
                    foreach (var Dto in list)
                    {
                        Dto.Status = eStatus.Clean;
                    }

                    return list;
                }
            }
            catch (Exception)
            {
                return new List<AoeTestDto>();
            }
        }

        /// <summary>
        /// Finds the link between a question and a test. With testID_ null the test filter is left
        /// out, so the first link to that question in any test is returned. All matched rows are
        /// marked Clean, but only the first is returned.
        /// </summary>
        public static AoeTestDto FromAoe(int aoeIdx_, int? testID_)
        {
            string strQry = string.Empty;
            try
            {
                using (var mcp = new MySqlClientProxy())
                {
                    if (!testID_.HasValue)
                    {
                        strQry = $@"
SELECT
    *
FROM
    `aoetest`
WHERE
    `aoeq_idx` = @AOEIDX";

                    }
                    else
                    {
                        strQry = $@"
SELECT
    *
FROM
    `aoetest`
WHERE
    `aoeq_idx` = @AOEIDX
AND
    `testid` = @TestID";

                    }
                    mcp.ClearParameters();
                    // @TestID is bound in both cases, although the query without the test filter
                    // does not reference it.
                    mcp.SetAndAdd("@TestID", testID_, mcp);
                    mcp.SetAndAdd("@AOEIDX", aoeIdx_, mcp);

                    var list = mcp.DtQuery(strQry).ConvertToList<AoeTestDto>();
                    if (list.Count == 0) return null;
                    list.ForEach(Dto_ => { Dto_.Status = eStatus.Clean; });

                    return list[0];
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Applies each link's Status in list order over one connection: New inserts, Dirty
        /// updates, Deleted removes by idx, and other statuses are skipped. The first failed write
        /// returns false at once, so links before it are already stored and Clean, while links
        /// after it are untouched.
        /// </summary>
        public static bool InsertOrUpdate(List<AoeTestDto> lDto)
        {
            try
            {
                using (var mcp = new MySqlClientProxy())
                {
                    foreach (AoeTestDto Dto in lDto)
                    {
                        switch (Dto.Status)
                        {
                            case eStatus.New:
                                string strQry = @"
INSERT INTO
    `aoetest`
SET
    `testid` = @TestID,
    `aoeq_idx` = @Aoe,
    `required` = @Required";

                                mcp.ClearParameters();
                                mcp.SetAndAdd("@TestID", Dto.testid, mcp);
                                mcp.SetAndAdd("@Aoe", Dto.aoeq_idx, mcp);
                                mcp.SetAndAdd("@Required", Dto.required, mcp);
                                Dto.idx = mcp.Insert(strQry);
                                if (Dto.idx < 1) return false;
                                Dto.Status = eStatus.Clean;
                                break;
                            case eStatus.Dirty:
                                string strQry2 = @"
UPDATE
    `aoetest`
SET
    `testid` = @TestID,
    `aoeq_idx` = @Aoe,
    `required` = @Required
WHERE
    `idx` = @IDX
";

                                mcp.ClearParameters();
                                mcp.SetAndAdd("@TestID", Dto.testid, mcp);
                                mcp.SetAndAdd("@Aoe", Dto.aoeq_idx, mcp);
                                mcp.SetAndAdd("@Required", Dto.required, mcp);
                                mcp.SetAndAdd("@IDX", Dto.idx, mcp);
                                bool bUpdated = mcp.Update(strQry2);
                                if (!bUpdated) return false;
                                Dto.Status = eStatus.Clean;
                                break;
                            case eStatus.Deleted:
                                string strQry3 = @"
DELETE FROM
    `aoetest`
WHERE
    `idx` = @IDX
";

                                mcp.ClearParameters();
                                mcp.SetAndAdd("@IDX", Dto.idx, mcp);
                                // Status is not changed after the delete, so the entry stays
                                // Deleted in the caller's list.
                                if (!mcp.Delete(strQry3)) return false;
                                break;
                        }
                    }
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

    }

    public class AoeOrderModel 
    {
        /// <summary>
        /// Loads all stored answers for one order, each marked Clean; on failure an empty list is
        /// returned.
        /// </summary>
        public static List<AoeOrderDto> FromOid(int? oid_)
        {
            try
            {
                using (var mcp = new MySqlClientProxy())
                {
                    string strQry = @"
SELECT
    *
FROM
    `aoeorders`
WHERE
    `oid` = @OID";
                    mcp.ClearParameters();
                    mcp.SetAndAdd("@oid", oid_, mcp);

                    var list = mcp.DtQuery(strQry).ConvertToList<AoeOrderDto>();
                    foreach (var Dto in list)
                    {
                        Dto.Status = eStatus.Clean;
                    }

                    return list;
                }
            }
            catch (Exception)
            {
                return new List<AoeOrderDto>();
            }
        }

        /// <summary>
        /// Returns the stored answer for an order and a question, matched by the question's idx. It
        /// returns null when none exists or the query throws, and only the first row is kept when
        /// several match.
        /// </summary>
        public static AoeOrderDto FromOidAoe(int? oid_, AoeQuestionDto aoe_)
        {
            try
            {
                using (var mcp = new MySqlClientProxy())
                {
                    string strQry = @"
SELECT
    *
FROM
    `aoeorders`
WHERE
    `oid` = @OID
AND
    `aoe_idx` = @AoeIDX";
                    mcp.ClearParameters();
                    mcp.SetAndAdd("@OID", oid_, mcp);
                    mcp.SetAndAdd("@AoeIDX", aoe_.idx, mcp);

                    var list = mcp.DtQuery(strQry).ConvertToList<AoeOrderDto>();
                    if (list.Count == 0) return null;
                    list[0].Status = eStatus.Clean;
                    return list[0];
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Saves an order's answers the same way AoeTestModel.InsertOrUpdate saves links: in list
        /// order on one connection, returning false at the first failed insert, update or delete.
        /// </summary>
        public static bool InsertOrUpdate(List<AoeOrderDto> lDto)
        {
            try
            {
                using (var mcp = new MySqlClientProxy())
                {
                    foreach (AoeOrderDto Dto in lDto)
                    {
                        switch (Dto.Status)
                        {
                            case eStatus.New:
                                string strQry = @"
INSERT INTO
    `aoeorders`
SET
    `oid` = @OID,
    `aoe_idx` = @Aoe,
    `value` = @Value";

                                mcp.ClearParameters();
                                mcp.SetAndAdd("@OID", Dto.oid, mcp);
                                mcp.SetAndAdd("@Aoe", Dto.aoe_idx, mcp);
                                mcp.SetAndAdd("@Value", Dto.value, mcp);
                                // The inserted key is stored so that a later Dirty or Deleted pass
                                // can address the row by idx.
                                Dto.idx = mcp.Insert(strQry);
                                if (Dto.idx < 1) return false;
                                Dto.Status = eStatus.Clean;
                                break;
                            case eStatus.Dirty:
                                string strQry2 = @"
UPDATE
    `aoeorders`
SET
    `oid` = @OID,
    `aoe_idx` = @Aoe,
    `value` = @Value
WHERE
    `idx` = @IDX
";

                                mcp.ClearParameters();
                                mcp.SetAndAdd("@OID", Dto.oid, mcp);
                                mcp.SetAndAdd("@Aoe", Dto.aoe_idx, mcp);
                                mcp.SetAndAdd("@Value", Dto.value, mcp);
                                mcp.SetAndAdd("@IDX", Dto.idx, mcp);
                                bool bUpdated = mcp.Update(strQry2);
                                if (!bUpdated) return false;
                                Dto.Status = eStatus.Clean;
                                break;
                            case eStatus.Deleted:
                                string strQry3 = @"
DELETE FROM
    `aoeorders`
WHERE
    `idx` = @IDX
";

                                mcp.ClearParameters();
                                mcp.SetAndAdd("@IDX", Dto.idx, mcp);
                                if (!mcp.Delete(strQry3)) return false;
                                break;
                        }
                    }

                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

    }
}
