/*
 * Models test definitions (teststatic), their result definitions and each result's reference,
 * delta and alpha ranges and calculation, and moves them between those tables and the screens.
 * Loading goes readTestData, then complete, then completeResult, which marks every loaded row
 * Valid; saving goes saveTestData, then saveResults, then Write for each range row, where the
 * row's eStatus picks insert, update, delete or nothing and saved rows are set back to Valid. Each
 * call opens its own MySqlClientProxy, so a save that fails part way keeps the rows already
 * written. Static methods turn typed values, ages, ranges and flags into stored values and back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using MySqlClient;
using prineTia.Framework;
using xLab.Enums;

namespace xLabShared
{
    /// <summary>A test (teststatic) with its results in their order.</summary>
    public class TestData
    {
        /// <summary>
        /// Null until saveTestData inserts the test and stores the new id here.
        /// </summary>
        public int? ts_id { get; set; }
        public string ts_code { get; set; }
        public string ts_name { get; set; }
        public int ts_type { get; set; }
        public int? ts_primarycontainer { get; set; }
        public decimal? ts_volume { get; set; }
        public bool ts_confidential { get; set; }
        public bool ts_noreport { get; set; }
        public string ts_note { get; set; }
        public string ts_cpt { get; set; }
        /// <summary>Set by the import for the tests it creates or orders.</summary>
        public bool import { get; set; }
        public bool IsOrderable { get; set; }
        public eStatus status { get; set; }
        /// <summary>
        /// Filled by complete in x_order order; saveTestData links, saves or unlinks each entry by
        /// its status.
        /// </summary>
        public List<Results> resultsList { get; set; } = new List<Results>();
    }

    /// <summary>A result of a test with its ranges, alpha results and calculation.</summary>
    public class Results
    {
        public Result res { get; set; } = new Result();
        public Calculated calculation { get; set; } = new Calculated();
        public eStatus status { get; set; }
        public List<ReferenceRanges> referenceRangeList { get; set; } = new List<ReferenceRanges>();
        public List<DeltaRanges> deltaRangeList { get; set; } = new List<DeltaRanges>();
        public List<AlphaResults> alphaResultList { get; set; } = new List<AlphaResults>();
        /// <summary>The reference range rows as read (refrngnum).</summary>
        public DataTable dtreferenceRangeList { get; set; } = new DataTable();
    }

    /// <summary>A result definition (resultstatic); x_order is its place in the test (xtsrs).</summary>
    public class Result
    {
        public int? rs_id { get; set; }
        public string rs_code { get; set; }
        public string rs_name { get; set; }
        public int? rs_type { get; set; }
        /// <summary>
        /// Decimal places used when a value of this result is rounded and shown
        /// (returnNumericResult, returnDP).
        /// </summary>
        public int rs_dp { get; set; }
        public string rs_units { get; set; }
        public int? rs_class { get; set; }
        public decimal? rs_techrnglow { get; set; }
        public decimal? rs_techrnghigh { get; set; }
        public string rs_loinc { get; set; }
        public string rs_alpharange { get; set; }
        public bool rs_resultrequired { get; set; }
        /// <summary>
        /// Not a resultstatic column: complete selects it from xtsrs, addResultsData sets it to the
        /// next place, and saveTestData writes it only when it creates the link.
        /// </summary>
        public int x_order { get; set; }
        public eStatus status { get; set; }
    }

    /// <summary>A numeric reference range (refrngnum); ages in hours.</summary>
    public class ReferenceRanges
    {
        public int? refrng_id { get; set; }
        public int? refrng_agelow { get; set; }
        public int? refrng_agehigh { get; set; }
        public string refrng_sex { get; set; }
        public int? refrng_species { get; set; }
        public decimal? refrng_low { get; set; }
        public decimal? refrng_high { get; set; }
        /// <summary>
        /// Read from refrng_criticallow and refrng_criticalhigh through aliases in completeResult,
        /// and written back to those columns by saveResults.
        /// </summary>
        public decimal? refrng_critlow { get; set; }
        public decimal? refrng_crithigh { get; set; }
        public eStatus status { get; set; }

        /// <summary>The ages as shown ("2y").</summary>
        public string agelow { get { return TestHelper.returnAge(refrng_agelow, false); } }
        /// <summary>
        /// Ages are stored as hours and shown as text through returnAge.
        /// </summary>
        public string agehigh { get { return TestHelper.returnAge(refrng_agehigh, false); } }
    }

    /// <summary>A delta check range (deltarng); a range's type is "%" or "V" (value).</summary>
    public class DeltaRanges
    {
        public int? delta_id { get; set; }
        public int? delta_agelow { get; set; }
        public int? delta_agehigh { get; set; }
        public string delta_sex { get; set; }
        public int? delta_species { get; set; }
        /// <summary>
        /// Each amount goes with its type; returnDeltaRange prints the amount followed by that
        /// type.
        /// </summary>
        public decimal? delta_rnga { get; set; }
        public decimal? delta_rngb { get; set; }
        public string delta_typea { get; set; }
        public string delta_typeb { get; set; }
        public eStatus status { get; set; }

        /// <summary>The ages as shown ("2y").</summary>
        public string agelow { get { return TestHelper.returnAge(delta_agelow, false); } }
        public string agehigh { get { return TestHelper.returnAge(delta_agehigh, false); } }
    }

    /// <summary>An alpha (coded) result value (alpharesultstatic) and its flag.</summary>
    public class AlphaResults
    {
        public int? ars_id { get; set; }
        public string ars_code { get; set; }
        public string ars_desc { get; set; }
        /// <summary>
        /// Also written as x_flagid when saveResults links the value to a result.
        /// </summary>
        public int? ars_flag { get; set; }
        /// <summary>Set while the value is being added on the screen.</summary>
        public bool newflag { get; set; }
        public eStatus status { get; set; }
    }

    /// <summary>The calculation script of a calculated result (calcustatic).</summary>
    public class Calculated
    {
        public string calc_cal { get; set; }
        public eStatus status { get; set; }
    }

    /// <summary>A value as entered, read as a number: modifier ("&lt;", "&gt;" ...), number and its text with the result's decimals.</summary>
    public class numericResult
    {
        public string sResult { get; set; } = string.Empty;
        public decimal dResult { get; set; }
        /// <summary>
        /// When set, sResult holds the trimmed text as entered and dResult stays 0.
        /// </summary>
        public bool notNumber { get; set; }
        public string modifier { get; set; } = string.Empty;
        public string flag { get; set; } = string.Empty;
        /// <summary>The shown text of an alpha (drug) result.</summary>
        public string drugResult { get; set; } = string.Empty;
    }

    /// <summary>Reads and writes tests and result definitions, and turns values, ages and ranges into text.</summary>
    public class TestHelper
    {
        /// <summary>
        /// Receives the message of any exception caught by saveTestData or saveResults.
        /// </summary>
        private readonly xLogger logger = xLogger.Instance;

        #region text of values
        /// <summary>Hours of an age text ("2y", "3 d", "5h").</summary>
        public static int? convertAge(string age_)
        {
            return age_.FromAge();
        }

        /// <summary>Age text of hours ("2y"; "2 years" with longUnits_).</summary>
        public static string returnAge(int? hours_, bool longUnits_ = false)
        {
            return hours_.ToAge(longUnits_);
        }

        public static string returnTechnicalRange(decimal? value_, int dp_)
        {
            // Formats a limit to dp_ decimals; returnRefRange formats the same way.
            return value_.FromDecimal(dp_);
        }

        public static string returnRefRange(decimal? value_, int dp_)
        {
            return value_.FromDecimal(dp_);
        }

        /// <summary>A limit typed in; blank or not a number gives null.</summary>
        public static decimal? convertRefRange(string value_)
        {
            // Null is read as an empty text, so it gets the same answer as a blank.
            return (value_ ?? string.Empty).Trim().ToDecimal();
        }

        /// <summary>The amount of a delta range typed as "10%" or "5V".</summary>
        public static decimal? convertDeltaRange(string value_)
        {
            // "10 %" trims to "10 %", loses its trailing "%" to become "10 ", and trims again to
            // give 10; the type letter is dropped, so the caller keeps it apart.
            return (value_ ?? string.Empty).Trim().TrimEnd('%', 'V', 'v').Trim().ToDecimal();
        }

        public static string returnDeltaRange(decimal? range_, string type_, int dp_)
        {
            // A null amount gives an empty text and the type is not shown either; an amount of 10
            // with type "%" shows as the formatted 10 followed by "%".
            return range_.HasValue ? range_.FromDecimal(dp_) + type_ : string.Empty;
        }

        /// <summary>
        /// Reads "&lt;5", "&gt;=10.2" or "7": the modifier is kept apart and the number is rounded
        /// to dp_ decimals; text that is not a number is kept as it is (notNumber).
        /// </summary>
        public static numericResult returnNumericResult(string value_, int? dp_)
        {
            numericResult nr = new numericResult();
            string s = (value_ ?? string.Empty).Trim();
            int i = 0;
            // Collects the leading run of '<', '>' and '=' as the modifier; ">=10.25" gives ">="
            // and leaves "10.25" to parse.
            while (i < s.Length && (s[i] == '<' || s[i] == '>' || s[i] == '='))
                i++;
            nr.modifier = s.Substring(0, i);
            decimal d;
            // Parsed with the current culture's separators; "<" alone or an empty text fails here.
            if (!decimal.TryParse(s.Substring(i).Trim(), NumberStyles.Number, CultureInfo.CurrentCulture, out d))
            {
                nr.notNumber = true;
                // The whole trimmed text is kept, modifier included, and dResult stays 0.
                nr.sResult = s;
                return nr;
            }
            // A null or negative dp_ counts as 0; with dp_ 1, 10.25 rounds away from zero to 10.3,
            // so ">=10.25" ends as ">=10.3".
            nr.dResult = Math.Round(d, Math.Max(0, dp_ ?? 0), MidpointRounding.AwayFromZero);
            nr.sResult = nr.modifier + nr.dResult.ToString("F" + Math.Max(0, dp_ ?? 0));
            return nr;
        }

        /// <summary>The value as shown: a number with the result's decimals, an alpha result's description (raw_ is its ars_id).</summary>
        public numericResult returnDisplayableResult(int rsid_, string raw_, string flag_)
        {
            // An unknown result id gives null here, so the value is then shown as a number with 0
            // decimals.
            Result r = readResultByID(rsid_);
            numericResult nr;
            if (r != null && r.rs_type == (int)ResultTypes.Alpha)
            {
                int ars;
                // raw_ is taken as an ars_id and looked up among the result's alpha values on all
                // devices; text that is not a whole number or matches no value leaves a null.
                AlphaResults a = int.TryParse(raw_, out ars) ? returnAlphaResults(rsid_).Find(x => x.ars_id == ars) : null;
                // With no match the raw text is shown as it is, or empty when it is null.
                nr = new numericResult { notNumber = true, sResult = a != null ? a.ars_desc : raw_ ?? string.Empty };
            }
            else
            {
                nr = returnNumericResult(raw_, r == null ? 0 : r.rs_dp);
            }
            // drugResult always repeats the shown text, and the flag is passed through
            // untranslated.
            nr.drugResult = nr.sResult;
            nr.flag = flag_;
            return nr;
        }
        #endregion

        #region tests
        public TestData readTest(int tsid_)
        {
            // Reads only the teststatic row; resultsList stays empty, unlike readTestData.
            return Read<TestData>("Select * From teststatic Where ts_id = @Id", tsid_).FirstOrDefault();
        }

        public List<TestData> readAllTests()
        {
            // The bound @Id is not used by this query; no results are loaded.
            return Read<TestData>("Select * From teststatic Order By ts_code", null);
        }

        public TestData readTestData(string code_)
        {
            // complete adds the linked results with their ranges, or passes null on when no test
            // has the code.
            return complete(Read<TestData>("Select * From teststatic Where ts_code = @Id", code_).FirstOrDefault());
        }

        public TestData readTestData(int? tsid_)
        {
            return complete(Read<TestData>("Select * From teststatic Where ts_id = @Id", tsid_).FirstOrDefault());
        }

        public bool testExists(string code_)
        {
            // A code exists only when its id comes back above 0.
            return returnTestIDByCode(code_) > 0;
        }

        /// <summary>The test's id, -1 when no test has the code.</summary>
        public int returnTestIDByCode(string code_)
        {
            using (var dbSQL = new MySqlClientProxy())
                return dbSQL.GetScalarInt("Select ts_id From teststatic Where ts_code = " + dbSQL.SetAndAdd("@Code", code_));
        }

        /// <summary>Deletes the test and its links to results unless it is ordered, in a panel or
        /// orderable (xoets): empty, or the message why it was not deleted.</summary>
        public string deleteTest(int? tsid_)
        {
            // Checks, in this order, orders, panels and the orderable list; the first hit returns
            // its message and nothing is deleted.
            using (var dbSQL = new MySqlClientProxy())
            {
                dbSQL.AddWithValue("@Id", tsid_);
                if (dbSQL.GetScalarInt("Select Count(*) From orders Where o_testid = @Id") > 0)
                    return "The test is ordered on samples and cannot be deleted";
                if (dbSQL.GetScalarInt("Select Count(*) From xpantotest Where x_testid = @Id") > 0)
                    return "The test is in a panel and cannot be deleted";
                // xoets refers to tests by code, so the join through teststatic turns the id into
                // its code.
                if (dbSQL.GetScalarInt("Select Count(*) From xoets Join teststatic On ts_code = xoe_tscode Where ts_id = @Id") > 0)
                    return "The test is in the list of orderable tests and cannot be deleted";
                // The test row is deleted only after the link delete reports success.
                return dbSQL.Delete("Delete From xtsrs Where x_ts = @Id") && dbSQL.Delete("Delete From teststatic Where ts_id = @Id") ? string.Empty : "The test could not be deleted";
            }
        }

        /// <summary>
        /// Writes the test (inserted when it has no id) and each of its results (saveResults); a
        /// result not linked to the test yet is linked at its x_order, a removed one (Deleted) is unlinked.
        /// </summary>
        public bool saveTestData(TestData test_)
        {
            try
            {
                using (var dbSQL = new MySqlClientProxy())
                {
                    // The test's values are bound once and the same Set list serves the insert and
                    // the update.
                    dbSQL.AddWithValue("@Code", test_.ts_code);
                    dbSQL.AddWithValue("@Name", test_.ts_name);
                    dbSQL.AddWithValue("@Type", test_.ts_type);
                    dbSQL.AddWithValue("@Cont", test_.ts_primarycontainer);
                    dbSQL.AddWithValue("@Vol", test_.ts_volume);
                    dbSQL.AddWithValue("@Conf", test_.ts_confidential);
                    dbSQL.AddWithValue("@NoRep", test_.ts_noreport);
                    dbSQL.AddWithValue("@Note", test_.ts_note);
                    dbSQL.AddWithValue("@Cpt", test_.ts_cpt);
                    const string cols = " ts_code = @Code, ts_name = @Name, ts_type = @Type, ts_primarycontainer = @Cont, ts_volume = @Vol, ts_confidential = @Conf, ts_noreport = @NoRep, ts_note = @Note, ts_cpt = @Cpt";
                    if (!test_.ts_id.HasValue)
                    {
                        int id = dbSQL.Insert("Insert Into teststatic Set" + cols);
                        // On a failed insert the test keeps a null id and no result is touched.
                        if (id < 0) return false;
                        test_.ts_id = id;
                    }
                    else
                    {
                        dbSQL.AddWithValue("@Id", test_.ts_id);
                        if (!dbSQL.Update("Update teststatic Set" + cols + " Where ts_id = @Id")) return false;
                    }
                    foreach (Results r in test_.resultsList)
                    {
                        // Read before saveResults, which sets every saved Results back to Valid
                        // and would hide the Deleted mark.
                        bool removed = r.status == eStatus.Deleted;
                        // Writes the result with its calculation on its own connection; a failure
                        // stops the loop, with earlier results already written.
                        if (!saveResults(r, true)) return false;
                        // Drops the test's parameters so only @Ts, @Rs and @Order are bound for
                        // the link statements.
                        dbSQL.ClearParameters();
                        dbSQL.AddWithValue("@Ts", test_.ts_id);
                        dbSQL.AddWithValue("@Rs", r.res.rs_id);
                        dbSQL.AddWithValue("@Order", r.res.x_order);
                        if (removed)
                            dbSQL.Delete("Delete From xtsrs Where x_ts = @Ts And x_rs = @Rs");
                        else
                            dbSQL.Insert("Insert Into xtsrs (x_ts, x_rs, x_order) Select @Ts, @Rs, @Order From Dual Where Not Exists (Select * From xtsrs Where x_ts = @Ts And x_rs = @Rs)");
                    }
                    test_.status = eStatus.Valid;
                    return true;
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the save with false; only its message is logged.
                logger.logEvnt(xLogger.ErrorType.Database, "saveTestData", ex.Message);
                return false;
            }
        }
        #endregion

        #region results
        public Result readResultByID(int? rsid_)
        {
            // Reads only the resultstatic row; its ranges are not loaded.
            return Read<Result>("Select * From resultstatic Where rs_id = @Id", rsid_).FirstOrDefault();
        }

        public Result resurnResultName(int? rsid_)
        {
            // Returns the whole definition from readResultByID, not only its name.
            return readResultByID(rsid_);
        }

        /// <summary>The result's id, -1 when no result has the code.</summary>
        public int ReadResult(string code_)
        {
            return returnResultIDByCode(code_);
        }

        public int returnResultIDByCode(string code_)
        {
            using (var dbSQL = new MySqlClientProxy())
                return dbSQL.GetScalarInt("Select rs_id From resultstatic Where rs_code = " + dbSQL.SetAndAdd("@Code", code_));
        }

        public int returnDP(int? rsid_)
        {
            Result r = readResultByID(rsid_);
            // An unknown result counts as 0 decimals.
            return r == null ? 0 : r.rs_dp;
        }

        public string returnResultCodeById(int? rsid_)
        {
            Result r = readResultByID(rsid_);
            return r == null ? string.Empty : r.rs_code;
        }

        public string returnResultNameById(int? rsid_)
        {
            Result r = readResultByID(rsid_);
            return r == null ? string.Empty : r.rs_name;
        }

        /// <summary>The code of a result type (resulttypesstatic.rts_code, e.g. "N", "A", "C").</summary>
        public string returnResultType(int rtsid_)
        {
            using (var dbSQL = new MySqlClientProxy())
                return dbSQL.GetScalarString("Select rts_code From resulttypesstatic Where rts_id = " + dbSQL.SetAndAdd("@Id", rtsid_));
        }

        /// <summary>The name of a result type (resulttypesstatic.rts_name, e.g. "Numeric").</summary>
        public string GetResultTypeName(int rtsid_)
        {
            using (var dbSQL = new MySqlClientProxy())
                return dbSQL.GetScalarString("Select rts_name From resulttypesstatic Where rts_id = " + dbSQL.SetAndAdd("@Id", rtsid_));
        }

        /// <summary>Adds the result of that code to the test (linked on the next save); false when there is none or the test has it.</summary>
        public bool addResultsData(TestData test_, string code_)
        {
            // An unknown code gives -1, which readResultByID turns into null.
            Result r = readResultByID(returnResultIDByCode(code_));
            if (r == null || test_.resultsList.Any(x => x.res.rs_id == r.rs_id)) return false;
            // Takes the next place: a test with 3 results gets the new one at x_order 4.
            r.x_order = test_.resultsList.Count + 1;
            // Existing keeps saveResults from rewriting the definition, while its loaded ranges
            // stay Valid and are left alone too.
            r.status = eStatus.Existing;
            test_.resultsList.Add(completeResult(new Results { res = r, status = eStatus.Existing }));
            return true;
        }

        public string returnAlphaRange(int? rsid_)
        {
            Result r = readResultByID(rsid_);
            return r == null ? string.Empty : r.rs_alpharange;
        }

        /// <summary>The calculated results (rs_type Calculation) with their scripts.</summary>
        public List<Results> readCalcResults()
        {
            // Each calculated result is completed with its ranges and its calcustatic script.
            return Read<Result>("Select * From resultstatic Where rs_type = @Id Order By rs_code", (int)ResultTypes.Calculation)
                .Select(r => completeResult(new Results { res = r, status = eStatus.Valid })).ToList();
        }

        /// <summary>
        /// Writes the result definition (inserted when it has no id), its reference, delta and
        /// alpha ranges by their status, and its calculation when withCalc_.
        /// </summary>
        public bool saveResults(Results results_, bool withCalc_)
        {
            try
            {
                using (var dbSQL = new MySqlClientProxy())
                {
                    Result r = results_.res;
                    // The definition is written only when it has no id or its status is neither
                    // Existing nor Valid: Modified with id 7 is updated, Valid with id 7 is
                    // skipped, and any status without an id is inserted.
                    if (r.status != eStatus.Existing && r.status != eStatus.Valid || !r.rs_id.HasValue)
                    {
                        // Bind clears the earlier parameters first, so each statement sees only
                        // the values bound for it.
                        Bind(dbSQL, ("@Code", r.rs_code), ("@Name", r.rs_name), ("@Type", r.rs_type), ("@Dp", r.rs_dp), ("@Units", r.rs_units), ("@Class", r.rs_class),
                            ("@Low", r.rs_techrnglow), ("@High", r.rs_techrnghigh), ("@Loinc", r.rs_loinc), ("@Alpha", r.rs_alpharange), ("@Req", r.rs_resultrequired), ("@Id", r.rs_id));
                        const string cols = " rs_code = @Code, rs_name = @Name, rs_type = @Type, rs_dp = @Dp, rs_units = @Units, rs_class = @Class, rs_techrnglow = @Low,"
                                          + " rs_techrnghigh = @High, rs_loinc = @Loinc, rs_alpharange = @Alpha, rs_resultrequired = @Req";
                        if (!r.rs_id.HasValue)
                        {
                            int id = dbSQL.Insert("Insert Into resultstatic Set" + cols);
                            if (id < 0) return false;
                            r.rs_id = id;
                        }
                        else if (!dbSQL.Update("Update resultstatic Set" + cols + " Where rs_id = @Id"))
                        {
                            return false;
                        }
                    }
                    foreach (ReferenceRanges rr in results_.referenceRangeList)
                    {
                        Bind(dbSQL, ("@Rs", r.rs_id), ("@Id", rr.refrng_id), ("@AgeLow", rr.refrng_agelow), ("@AgeHigh", rr.refrng_agehigh), ("@Sex", rr.refrng_sex), ("@Species", rr.refrng_species),
                            ("@Low", rr.refrng_low), ("@High", rr.refrng_high), ("@CLow", rr.refrng_critlow), ("@CHigh", rr.refrng_crithigh));
                        // Write picks delete, insert, update or nothing from the range's status
                        // and returns the id the range has afterwards.
                        rr.refrng_id = Write(dbSQL, rr.status, rr.refrng_id, "refrngnum", "refrng_id",
                            " refrng_rsid = @Rs, refrng_agelow = @AgeLow, refrng_agehigh = @AgeHigh, refrng_sex = @Sex, refrng_species = @Species, refrng_low = @Low,"
                            + " refrng_high = @High, refrng_criticallow = @CLow, refrng_criticalhigh = @CHigh");
                        rr.status = eStatus.Valid;
                    }
                    // Drops every range whose id is null after Write, which includes the deleted
                    // ones.
                    results_.referenceRangeList.RemoveAll(rr => rr.refrng_id == null);
                    foreach (DeltaRanges d in results_.deltaRangeList)
                    {
                        Bind(dbSQL, ("@Rs", r.rs_id), ("@Id", d.delta_id), ("@AgeLow", d.delta_agelow), ("@AgeHigh", d.delta_agehigh), ("@Sex", d.delta_sex), ("@Species", d.delta_species),
                            ("@A", d.delta_rnga), ("@B", d.delta_rngb), ("@TypeA", d.delta_typea), ("@TypeB", d.delta_typeb));
                        d.delta_id = Write(dbSQL, d.status, d.delta_id, "deltarng", "delta_id",
                            " delta_rsid = @Rs, delta_agelow = @AgeLow, delta_agehigh = @AgeHigh, delta_sex = @Sex, delta_species = @Species, delta_rnga = @A,"
                            + " delta_rngb = @B, delta_typea = @TypeA, delta_typeb = @TypeB");
                        d.status = eStatus.Valid;
                    }
                    results_.deltaRangeList.RemoveAll(d => d.delta_id == null);
                    foreach (AlphaResults a in results_.alphaResultList)
                    {
                        // A value that already has an id and is not New is already linked to the
                        // result; any other value gets an xrsars link after it is written.
                        bool linked = a.ars_id.HasValue && a.status != eStatus.New;
                        Bind(dbSQL, ("@Id", a.ars_id), ("@Code", a.ars_code), ("@Desc", a.ars_desc), ("@Flag", a.ars_flag), ("@Rs", r.rs_id), ("@NewFlag", a.ars_flag));
                        if (a.status == eStatus.Delete || a.status == eStatus.Deleted)
                        {
                            // Only the link to this result is removed; the alpharesultstatic row
                            // stays, and the null id makes the RemoveAll below drop the value from
                            // the list.
                            dbSQL.Delete("Delete From xrsars Where x_rsid = @Rs And x_arsid = @Id");
                            a.ars_id = null;
                            continue;
                        }
                        // The Set list has no result column, so the value row itself is shared;
                        // which result it belongs to is held by xrsars.
                        a.ars_id = Write(dbSQL, a.status, a.ars_id, "alpharesultstatic", "ars_id", " ars_code = @Code, ars_desc = @Desc, ars_flag = @Flag");
                        if (!linked)
                        {
                            dbSQL.AddWithValue("@Id", a.ars_id);
                            // The link stores the value's flag as x_flagid.
                            dbSQL.Insert("Insert Into xrsars (x_rsid, x_arsid, x_flagid) Values (@Rs, @Id, @NewFlag)");
                        }
                        a.status = eStatus.Valid;
                    }
                    results_.alphaResultList.RemoveAll(a => a.ars_id == null);
                    // Runs only when withCalc_ and a script is present; a null script leaves
                    // calcustatic untouched.
                    if (withCalc_ && results_.calculation != null && results_.calculation.calc_cal != null)
                    {
                        Bind(dbSQL, ("@Rs", r.rs_id), ("@Calc", results_.calculation.calc_cal));
                        // The script goes in calc_calc; a new row is inserted when the update
                        // reports failure or no calcustatic row exists for the result.
                        if (!dbSQL.Update("Update calcustatic Set calc_calc = @Calc Where calc_rsid = @Rs") || dbSQL.GetScalarInt("Select Count(*) From calcustatic Where calc_rsid = @Rs") <= 0)
                            dbSQL.Insert("Insert Into calcustatic (calc_rsid, calc_calc) Values (@Rs, @Calc)");
                        results_.calculation.status = eStatus.Valid;
                    }
                    // Marking both Valid means a second save of the same object skips the
                    // definition.
                    r.status = eStatus.Valid;
                    results_.status = eStatus.Valid;
                    return true;
                }
            }
            catch (Exception ex)
            {
                logger.logEvnt(xLogger.ErrorType.Database, "saveResults", ex.Message);
                return false;
            }
        }
        #endregion

        #region alpha results and flags
        /// <summary>The alpha results of the result (on the device when one is given).</summary>
        public List<AlphaResults> returnAlphaResults(int? rsid_, int? devid_ = null)
        {
            // A null result id is sent as -1.
            return returnDTAlphaResults(rsid_ ?? -1, devid_).ConvertToList<AlphaResults>();
        }

        public DataTable returnDTAlphaResults(int rsid_, int? devid_ = null)
        {
            using (var dbSQL = new MySqlClientProxy())
            {
                dbSQL.AddWithValue("@Rs", rsid_);
                dbSQL.AddWithValue("@Dev", devid_);
                // A null device id makes the device test true, so the values of every device come
                // back, ordered by code.
                return dbSQL.DtQuery("Select ars_id, ars_code, ars_desc, ars_flag, x_flagid From xrsars Join alpharesultstatic On ars_id = x_arsid"
                    + " Where x_rsid = @Rs And (@Dev Is Null Or x_devid = @Dev) Order By ars_code");
            }
        }

        /// <summary>The shown flag (rfs_disp) of a flag id.</summary>
        public string returnDispFlag4ID(int flagid_)
        {
            return Flag("Select rfs_disp From flagstatic Where rfs_id = @F", flagid_);
        }

        /// <summary>The shown flag of a flag code ("H", "CL" ...); the code itself when it has no row.</summary>
        public string returnDispFlag4Code(string code_)
        {
            string disp = Flag("Select rfs_disp From flagstatic Where rfs_code = @F", code_);
            // An empty answer, from no row or an empty display text, falls back to the code
            // itself, or to an empty text when the code is null.
            return disp == string.Empty ? code_ ?? string.Empty : disp;
        }

        /// <summary>The code of a shown flag; the text itself when it has no row.</summary>
        public string returnCode4DispFlag(string disp_)
        {
            string code = Flag("Select rfs_code From flagstatic Where rfs_disp = @F", disp_);
            return code == string.Empty ? disp_ ?? string.Empty : code;
        }

        /// <summary>The id of a flag code, null when there is none.</summary>
        public int? returnDispID4Code(string code_)
        {
            using (var dbSQL = new MySqlClientProxy())
            {
                int id = dbSQL.GetScalarInt("Select rfs_id From flagstatic Where rfs_code = " + dbSQL.SetAndAdd("@F", code_));
                // A missing code comes back from GetScalarInt as a negative number and is turned
                // into null.
                return id < 0 ? (int?)null : id;
            }
        }
        #endregion

        /// <summary>The result flags: their shown text (Display) is edited, the rest is fixed.</summary>
        public bool readFlags(ref DataTable dt_)
        {
            // The aliases Discription and Display name the columns the screen edits; saveFlags
            // reads Display and rfs_id back by these names. The table given is replaced and true
            // always comes back.
            using (var dbSQL = new MySqlClientProxy())
                dt_ = dbSQL.DtQuery("Select rfs_id, rfs_code, rfs_composit, rfs_description As Discription, rfs_disp As Display From flagstatic Order By rfs_id");
            return true;
        }

        /// <summary>Writes the shown text of the flags changed in the table.</summary>
        public bool saveFlags(DataTable dt_)
        {
            // GetChanges gives null when no row is Modified, so nothing is written; dt_ itself is
            // not accepted, so its rows stay marked Modified.
            DataTable changes = dt_.GetChanges(DataRowState.Modified);
            if (changes == null) return true;
            bool ok = true;
            using (var dbSQL = new MySqlClientProxy())
                foreach (DataRow dr in changes.Rows)
                {
                    // Parameters are cleared per row so each update binds only its own @Disp and
                    // @Id.
                    dbSQL.ClearParameters();
                    // ok only collects failures, so every changed row is still tried after one
                    // fails; lastmodified is stamped on each row written.
                    ok &= dbSQL.Update("Update flagstatic Set rfs_disp = " + dbSQL.SetAndAdd("@Disp", dr["Display"]) + ", lastmodified = Now() Where rfs_id = " + dbSQL.SetAndAdd("@Id", dr["rfs_id"]));
                }
            return ok;
        }

        #region helpers
        private static string Flag(string query_, object value_)
        {
            using (var dbSQL = new MySqlClientProxy())
            {
                dbSQL.AddWithValue("@F", value_);
                return dbSQL.GetScalarString(query_);
            }
        }

        private static List<T> Read<T>(string query_, object id_) where T : new()
        {
            using (var dbSQL = new MySqlClientProxy())
            {
                dbSQL.AddWithValue("@Id", id_);
                return dbSQL.DtQuery(query_).ConvertToList<T>();
            }
        }

        private static void Bind(MySqlClientProxy dbSQL, params (string, object)[] values_)
        {
            dbSQL.ClearParameters();
            foreach (var v in values_)
                dbSQL.AddWithValue(v.Item1, v.Item2);
        }

        /// <summary>A range row by its status: deleted (null comes back), inserted (its new id) or updated.</summary>
        private static int? Write(MySqlClientProxy dbSQL, eStatus status_, int? id_, string table_, string key_, string set_)
        {
            // Relies on @Id being bound by the caller. Delete with no id runs no SQL and returns
            // null; Modified with id 12 updates and returns 12.
            if (status_ == eStatus.Delete || status_ == eStatus.Deleted)
            {
                if (id_.HasValue) dbSQL.Delete(string.Format("Delete From {0} Where {1} = @Id", table_, key_));
                return null;
            }
            // New forces an insert even when an id exists; a failed insert returns the id it had,
            // which is null for a range not yet stored.
            if (!id_.HasValue || status_ == eStatus.New)
            {
                int id = dbSQL.Insert(string.Format("Insert Into {0} Set{1}", table_, set_));
                return id < 0 ? id_ : id;
            }
            if (status_ == eStatus.Modified)
                dbSQL.Update(string.Format("Update {0} Set{1} Where {2} = @Id", table_, set_, key_));
            return id_;
        }

        private TestData complete(TestData test_)
        {
            // Null passes through, so readTestData returns null for an unknown test.
            if (test_ == null) return null;
            using (var dbSQL = new MySqlClientProxy())
            {
                dbSQL.AddWithValue("@Ts", test_.ts_id);
                // The join brings each linked definition with its x_order, in that order; each is
                // completed with its ranges and marked Valid.
                foreach (Result r in dbSQL.DtQuery("Select resultstatic.*, x_order From xtsrs Join resultstatic On rs_id = x_rs Where x_ts = @Ts Order By x_order").ConvertToList<Result>())
                    test_.resultsList.Add(completeResult(new Results { res = r, status = eStatus.Valid }));
            }
            test_.status = eStatus.Valid;
            return test_;
        }

        private Results completeResult(Results results_)
        {
            using (var dbSQL = new MySqlClientProxy())
            {
                dbSQL.AddWithValue("@Rs", results_.res.rs_id);
                // The readers name the critical bounds refrng_critlow/refrng_crithigh.
                results_.dtreferenceRangeList = dbSQL.DtQuery("Select *, refrng_criticallow As refrng_critlow, refrng_criticalhigh As refrng_crithigh From refrngnum Where refrng_rsid = @Rs Order By refrng_sex, refrng_agelow");
                results_.referenceRangeList = results_.dtreferenceRangeList.ConvertToList<ReferenceRanges>();
                results_.deltaRangeList = dbSQL.DtQuery("Select * From deltarng Where delta_rsid = @Rs Order By delta_sex, delta_agelow").ConvertToList<DeltaRanges>();
                DataTable calc = dbSQL.DtQuery("Select calc_calc From calcustatic Where calc_rsid = @Rs");
                // With no calcustatic row, the Calculated already on results_ is kept.
                if (calc.Rows.Count > 0)
                    results_.calculation = new Calculated { calc_cal = calc.Rows[0][0].ToString(), status = eStatus.Valid };
            }
            // Loaded on a separate connection, with the values of every device.
            results_.alphaResultList = returnAlphaResults(results_.res.rs_id);
            // Loaded ranges and values are Valid, so Write and saveResults leave them alone until
            // the screen changes their status.
            results_.referenceRangeList.ForEach(rr => rr.status = eStatus.Valid);
            results_.deltaRangeList.ForEach(d => d.status = eStatus.Valid);
            results_.alphaResultList.ForEach(a => a.status = eStatus.Valid);
            return results_;
        }
        #endregion
    }
}
