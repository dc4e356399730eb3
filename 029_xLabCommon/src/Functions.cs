/*
 * Builds and runs the scripted rules of a lab sample: calculated results, interpretive comments
 * and reflex orders. Each script is a text expression given to the Evaluant.Calculator Expression
 * class. Its EvaluateFunction event goes to xFunction for a real run, or to xFunctionValidation
 * for a check against sample values. getVargList scans a script first, to collect the results it
 * depends on and to reject bad arguments. Before any evaluation, the patient, visit and sample are
 * stored in shared properties that xFunction reads. Reflex runs collect Order and Delete actions
 * in a shared list, which selectReflex then applies to the sample's orders.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using prineTia.Framework;
using xLab.BsModel;
using xLab.Enums;
using Evaluant.Calculator;

namespace xLab.Common
{
    /// <summary>
    /// One instance holds the evaluation context between calls, so a run uses whatever patient,
    /// visit, sample and action list were set last; the public entry points set these before they
    /// evaluate anything.
    /// </summary>
    public class Functions
    {
        /// <summary>
        /// Sample values that xFunctionValidation hands back through retValue; validateExpression
        /// replaces it with a copy of the caller's list on each call.
        /// </summary>
        private List<Varg> vArgList;

        /// <summary>
        /// Context read by xFunction during evaluation: DOB, sex and race come from the patient;
        /// orders, results, collection time and fasting come from the sample. Set it before calling
        /// evaluateExpression directly, or xFunction has no patient and sample to read.
        /// </summary>
        public PatientDto fThisPatient { get; set; }
        public VisitDto fThisVisit { get; set; }
        public SampleDto fThisSample { get; set; }

        public bool validate { get; set; }
        /// <summary>
        /// Facility passed to ResultInfo.returnDisplayableResult when a Result(...) call converts a
        /// stored raw value, so the displayed value follows that facility's settings.
        /// </summary>
        public int? m_facility
        {
            get;
            set;
        }
        /// <summary>
        /// Actions produced by Order(...) and Delete(...) calls while a reflex script is evaluated;
        /// selectReflex replaces it with a new list before each run and returns it to the caller.
        /// </summary>
        List<Actions> actionList = new List<Actions>();
        /// <summary>
        /// Tokens that getVargList looks for, each ending in "(" so that only calls match. Each
        /// entry starts a fresh scan of the whole script, so a token listed twice is scanned twice;
        /// addToVlist keeps only one entry per name.
        /// </summary>
        string[] commandlist = { "if(", "Sex(", "Race(", "OrdDoc(", "OrdLoc(", "Age(", "DOB(", "Fasting(", "Height(", "Weight(",
            "Age(", "Rflag(", "Dflag(", "Result(", "Sqrt(", "Log10(", "Log(", "Exp(", "Pow(", "Round(",
            "IsOrdered(", "Order(", "IsNotOrdered(", "Delete(" };

        /// <summary>
        /// The facility is kept only for result formatting in xFunction; the rest of the class uses
        /// QSCommonEnv.Facility or a facility passed in.
        /// </summary>
        public Functions(int? facility_)
        {
            m_facility = facility_;
        }

        /// <summary>The screens' form: the facility of the signed-in user.</summary>
        public Functions() : this(QSCommonEnv.Facility)
        {
        }

        //
        //  This is really just to determine which results and what type, as wells as any Racial Norms
        public List<Varg> getVargList(string evalText, out vFunctionArgs args, string calcName)
        {

            // Prepares the output arguments, although RemoveComments below replaces args with its
            // own instance. On any error the method returns at once, with ErrorTxt set and the
            // entries found so far, so callers must check ErrorTxt rather than rely on an empty
            // list.
            args = new vFunctionArgs();
            args.ErrorTxt = string.Empty;
            args.Result = 0;


            List<Varg> varlist = new List<Varg>();
            // Comments are stripped first, so function calls written inside comments are neither
            // checked nor counted as dependencies.
            string rVal = RemoveComments(evalText, out args);
            if (!string.IsNullOrEmpty((string)args.ErrorTxt)) return varlist;

            string sRacialNorm = string.Empty;

            rVal = rVal.Replace("\t\r\n", "");
            //
            // remove all whitespace
            rVal = System.Text.RegularExpressions.Regex.Replace(rVal, @"\s+", "");

            // Each token is searched from the start of the script. pos then moves past every
            // match, so all occurrences of the token are checked before the next token is scanned.
            foreach (string search in commandlist)
            {
                int pos = 0;
                int spos = 0;
                int len = 0;
                while (true)
                {

                    // The search runs on the text after pos, so the index it finds is relative to
                    // pos; the next line turns it into an absolute index just past the "(".
                    spos = rVal.Substring(pos).IndexOf(search);
                    if (spos == -1) break;
                    // Example: with rVal "x+Result('GLU')" and pos 0, the token "Result(" is found
                    // at 2, so spos becomes 2 + 7 + 0 = 9, the index of the opening quote.
                    spos += search.Length + pos;
                    switch (search)
                    {
                        // The test-code commands Delete, Order, IsNotOrdered and IsOrdered need
                        // one quoted test code that exists in TestModel. len is the distance from
                        // spos to the next ")", so for "Order('CBC')" the argument read is
                        // "'CBC'", which has the 2 quotes required, and the code looked up is
                        // "CBC".
                        case "Delete(":
                            len = rVal.Substring(spos).IndexOf(")");
                            string parg = rVal.Substring(spos, len);
                            if (CountChar('\'', parg) != 2)
                            {
                                args.ErrorTxt = string.Format("Invalid Test Code {0}", parg);
                                return varlist;
                            }

                            parg = parg.Replace("'", "");

                            TestsDto testD = TestModel.FromTcode(parg, false);
                            if (testD == null)
                            {
                                args.ErrorTxt = string.Format("Test Code does not exist {0}", parg);
                                return varlist;
                            }
                            // Only the function name ("Delete") is recorded, not the test code, so
                            // these calls add no dependency and are skipped later by
                            // allResultsAvailable.
                            addToVlist(varlist, search.Substring(0, search.Length - 1), VargType.Function, false, null, search);
                            // Moves the scan to the closing ")" of this call, so the next search
                            // cannot match inside the argument just checked.
                            pos = len + spos;
                            break;
                        case "Order(":
                            len = rVal.Substring(spos).IndexOf(")");
                            parg = rVal.Substring(spos, len);
                            if (CountChar('\'', parg) != 2)
                            {
                                args.ErrorTxt = string.Format("Invalid Test Code {0}", parg);
                                return varlist;
                            }

                            parg = parg.Replace("'", "");

                            testD = TestModel.FromTcode(parg, false);
                            if (testD == null)
                            {
                                args.ErrorTxt = string.Format("Test Code does not exist {0}", parg);
                                return varlist;
                            }
                            addToVlist(varlist, search.Substring(0, search.Length - 1), VargType.Function, false, null, search);
                            pos = len + spos;
                            break;
                        case "IsNotOrdered(":
                            len = rVal.Substring(spos).IndexOf(")");
                            parg = rVal.Substring(spos, len);
                            if (CountChar('\'', parg) != 2)
                            {
                                args.ErrorTxt = string.Format("Invalid Test Code {0}", parg);
                                return varlist;
                            }

                            parg = parg.Replace("'", "");

                            testD = TestModel.FromTcode(parg, false);
                            if (testD == null)
                            {
                                args.ErrorTxt = string.Format("Test Code does not exist {0}", parg);
                                return varlist;
                            }
                            addToVlist(varlist, search.Substring(0, search.Length - 1), VargType.Function, false, null, search);
                            pos = len + spos;
                            break;
                        case "IsOrdered(":
                            len = rVal.Substring(spos).IndexOf(")");
                            parg = rVal.Substring(spos, len);
                            if (CountChar('\'', parg) != 2)
                            {
                                args.ErrorTxt = string.Format("Invalid Test Code {0}", parg);
                                return varlist;
                            }

                            parg = parg.Replace("'", "");

                            testD = TestModel.FromTcode(parg, false);
                            if (testD == null)
                            {
                                args.ErrorTxt = string.Format("Test Code does not exist {0}", parg);
                                return varlist;
                            }
                            addToVlist(varlist, search.Substring(0, search.Length - 1), VargType.Function, false, null, search);
                            pos = len + spos;
                            break;
                        // Result, Rflag and Dflag name a result code; each adds that code as a
                        // dependency, so a calculation is only run once that result exists.
                        case "Result(":
                        case "Rflag(":
                        case "Dflag(":
                            len = rVal.Substring(spos).IndexOf(")");
                            parg = rVal.Substring(spos, len);
                            if (CountChar('\'', parg) != 2)
                            {
                                args.ErrorTxt = string.Format("Invalid Result Code {0}", parg);
                                return varlist;
                            }

                            parg = parg.Replace("'", "");

                            // Rejects a calculation that reads its own result. calcName is the
                            // code of the result the calculation produces, as passed by
                            // allResultsAvailable.
                            if (parg == calcName)
                            {
                                args.ErrorTxt = "You cannot use the result of this Calculation within the Calculation";
                                return varlist;
                            }

                            ResultsDto resultD = ResultsModel.FromCode(parg);
                            if (resultD == null)
                            {
                                args.ErrorTxt = string.Format("{0} is not a valid result code", parg);
                                return varlist;
                            }
                            string sResT = resultD.ResultTypeString;
                            // Only numeric (N), alpha (A), C, date (D) and TH result types may
                            // feed a calculation; PDF, image and text results, and any type not
                            // listed, stop the scan with an error.
                            switch (sResT)
                            {
                                case "N":
                                case "A":
                                case "C":
                                case "D":
                                case "TH":
                                    break;
                                case "P":
                                    args.ErrorTxt = "You cannot use a PDF result in a Calculation";
                                    return varlist;
                                case "I":
                                    args.ErrorTxt = "You cannot use an Image result in a Calculation";
                                    return varlist;
                                case "T":
                                    args.ErrorTxt = "You cannot use a Text result in a Calculation";
                                    return varlist;
                                default:
                                    args.ErrorTxt = "Unknown Result Type";
                                    return varlist;

                            }

                            // Both entries use the result code as the name, so Result('X') and
                            // Rflag('X') together add only one entry; the first one found sets the
                            // type and the display text.
                            if (search == "Result(") addToVlist(varlist, parg, VargType.Result, false, sResT, "Result");
                            else addToVlist(varlist, parg, VargType.Rflag, false, sResT, "Result Flag");
                            pos = len + spos;
                            break;


                        // These commands take no argument: the ")" must come right after the "(",
                        // so len is 0 for "Sex()" and anything between the brackets is an error.
                        case "Sex(":
                        case "Race(":
                        case "OrdDoc(":
                        case "OrdLoc(":
                        case "DOB(":
                        case "Fasting(":
                            len = rVal.Substring(spos).IndexOf(")");
                            if (len != 0)
                            {
                                args.ErrorTxt = string.Format("{0} does not support arguments", search);
                                return varlist;
                            }
                            addToVlist(varlist, search.Substring(0, search.Length - 1), VargType.Function, false, null, search);
                            pos = len + spos;
                            break;

                        case "Age(":
                            len = rVal.Substring(spos).IndexOf(")");
                            // A bare "Age()" means age in years. pos is left at spos here, but
                            // since the next character is ")", the next search still moves
                            // forward.
                            if (len == 0)
                            {
                                addToVlist(varlist, search.Substring(0, search.Length - 1), VargType.Function, false, null, search);
                                pos = spos;
                                break;
                            }

                            parg = rVal.Substring(spos, len);
                            if (CountChar('\'', parg) != 2)
                            {
                                args.ErrorTxt = string.Format("Arguments are enclosed in ''' {0}", parg);
                                return varlist;
                            }

                            parg = parg.Replace("'", "");

                            // Age takes one quoted unit: H, D, M or Y (hours, days, months,
                            // years), matching the branches in xFunction.
                            switch (parg)
                            {
                                case "H":
                                case "D":
                                case "M":
                                case "Y":
                                    break;
                                default:
                                    args.ErrorTxt = string.Format("Invalid argument for Age( {0}", parg);
                                    return varlist;
                            }
                            addToVlist(varlist, search.Substring(0, search.Length - 1), VargType.Function, false, null, search);
                            pos = len + spos;
                            break;

                        // Height and Weight need a quoted unit, 'IN' or 'CM' for Height and 'LBS'
                        // or 'KG' for Weight; an empty argument list is an error, unlike Age.
                        case "Height(":
                            len = rVal.Substring(spos).IndexOf(")");
                            if (len == 0)
                            {
                                args.ErrorTxt = "Height( requires an Argument ('IN' or 'CM')";
                                return varlist;
                            }

                            string hs = rVal.Substring(spos, len);
                            if (CountChar('\'', hs) != 2)
                            {
                                args.ErrorTxt = string.Format("Arguments are enclosed in ''' {0}", hs);
                                return varlist;
                            }

                            hs = hs.Replace("'", "");

                            switch (hs)
                            {
                                case "IN":
                                case "CM":
                                    break;
                                default:
                                    args.ErrorTxt = string.Format("Invalid Argument: {0}", hs);
                                    return varlist;
                            }

                            addToVlist(varlist, search.Substring(0, search.Length - 1), VargType.Function, false, null, search);
                            pos = len + spos;
                            break;

                        case "Weight(":
                            len = rVal.Substring(spos).IndexOf(")");
                            if (len == 0)
                            {
                                args.ErrorTxt = "Weight( requires an Argument ('LBS' or 'KG')";
                                return varlist;
                            }

                            string ws = rVal.Substring(spos, len);
                            if (CountChar('\'', ws) != 2)
                            {
                                args.ErrorTxt = string.Format("Arguments are enclosed in ''' {0}", ws);
                                return varlist;
                            }

                            ws = ws.Replace("'", "");

                            switch (ws)
                            {
                                case "LBS":
                                case "KG":
                                    break;
                                default:
                                    args.ErrorTxt = string.Format("Invalide Agrement: {0}", ws);
                                    return varlist;
                            }

                            addToVlist(varlist, search.Substring(0, search.Length - 1), VargType.Function, false, null, search);
                            pos = len + spos;
                            break;

                        // The end of an if( is found by counting brackets, starting at depth 1.
                        // Each "(" adds one, each ")" takes one away, and the scan stops when the
                        // depth returns to 0; len is then the length of the text inside. Example:
                        // "if(a>(b),1,0)" reaches depth 0 at the final ")" with len 10.
                        case "if(":
                            int par = 1;
                            len = 0;
                            for (int i = spos; i < rVal.Length; i++)
                            {
                                if (rVal[i] == '(') par++;
                                if (rVal[i] == ')')
                                {
                                    par--;
                                    if (par == 0) break;
                                }
                                len++;

                            }
                            if (par != 0)
                            {
                                args.ErrorTxt = "mismatched parenthesis in if(";
                                return varlist;
                            }
                            string cmp = rVal.Substring(spos, len);

                            // The text inside must contain exactly two commas (condition, then
                            // value, else value). Commas in nested calls count too, so
                            // "if(Pow(2,3)>1,1,0)" has three and is rejected.
                            if (CountChar(',', cmp) != 2)
                            {
                                args.ErrorTxt = "If( command missing a comma";
                                return varlist;
                            }

                            pos = len + spos;
                            break;
                        // Math functions are left to the evaluator to check; the scan only skips
                        // past the token, adding nothing to the list.
                        case "Sqrt(":
                        case "Log10(":
                        case "Log(":
                        case "Exp(":
                        case "Pow(":
                        case "Round(":
                            pos = spos;
                            break;
                        // Reached only by a token in commandlist that has no case of its own; the
                        // error text is set, but the scan goes on.
                        default:
                            args.ErrorTxt = string.Format("Invalid Command " + search);
                            pos = spos;
                            break;
                    }

                }
            }


            // Entries carry only names, types, result types and display text; vValue is not set
            // here, and validation callers fill it in before validateExpression reads it through
            // retValue.
            return varlist;
        }

        public string RemoveComments(string evalText, out vFunctionArgs args)
        {
            args = new vFunctionArgs();
            args.ErrorTxt = string.Empty;
            args.Result = 0;


            string evaStr = evalText;
            int pos;
            int x1;
            int x2;
            //
            // remove any comment statements
            while (true)
            {
                pos = evaStr.IndexOf("//");
                if (pos == -1) break;
                // Removes from the "//" up to the line break but keeps the break itself; a comment
                // on the last line with no break after it is removed to the end of the text.
                x2 = evaStr.Substring(pos).IndexOf("\r\n");
                if (x2 == -1) x2 = evaStr.Length - pos;
                evaStr = evaStr.Remove(pos, x2);
            }
            while (true)
            {
                // Block comments "/*" ... "*/" are removed; x1+2 is taken from the position of
                // "*/" and so reaches past its final slash.
                pos = evaStr.IndexOf("/*");
                if (pos == -1) break;
                x1 = evaStr.Substring(pos).IndexOf("*/");
                evaStr = evaStr.Remove(pos, x1+2);
            }
            //
            // check if script is valid
            if (CountChar('(', evaStr) != CountChar(')', evaStr))
            {
                // Only the totals are compared, so ")(" passes this check; getVargList's bracket
                // scan for if( then catches mismatches inside if( calls.
                args.ErrorTxt = "Un-balanced parenthesis";
            }
            return evaStr;
        }

        /// <summary>
        /// Counts the occurrences of c in s by repeated IndexOf, starting each search one character
        /// past the last match; for example, "'GLU'" has 2 quote characters.
        /// </summary>
        private int CountChar(char c, string s)
        {
            int pos = 0;
            int count = 0;
            while ((pos = s.IndexOf(c, pos)) != -1)
            {
                count++;
                pos++;
            }
            return count;
        }

        /// <summary>
        /// Builds a Varg from the parts given. When allowDuplicate is false and an entry with the
        /// same vName exists, the new one is dropped silently, so the first occurrence keeps its
        /// type and display text. Every call in this class passes false.
        /// </summary>
        private void addToVlist(List<Varg> list, string name, VargType vtype, bool allowDuplicate, string rType, string item)
        {
            Varg thisArg = new Varg();
            thisArg.vName = name;
            thisArg.vType = vtype;
            thisArg.vResType = rType;
            thisArg.vDispItem = item;

            Varg found = list.Find(v => v.vName == thisArg.vName);
            if (!allowDuplicate && found != null) return;
            list.Add(thisArg);
        }

        //
        //  Returns the result ids that a calculation depends on
        public List<int> allResultsAvailable(CalculatedDto thisCalc)
        {
            // Returns the result ids that a calculation reads, found by scanning its script with
            // getVargList. The calculation's own result code is passed as calcName, so
            // self-reference is rejected.
            List<int> resultIds = new List<int>();
            vFunctionArgs args = new vFunctionArgs();
            List<Varg> varlist = getVargList(thisCalc.calc_calc, out args, ResultsModel.FromId(thisCalc.calc_rsid, false).rs_code);
            foreach (Varg varg in varlist)
            {
                // Entries of type Function hold command names such as "Age" or "Order", not result
                // codes, so only Result and Rflag entries are turned into ids.
                if (varg.vType == VargType.Function) continue;

                // Result and Rflag entries both store a result code, so a flag used on its own
                // still counts as a dependency. The list may repeat an id; setupCalculation
                // removes repeats.
                int nRsid = ResultsModel.FromCode(varg.vName).rs_id.Value;
                resultIds.Add(nRsid);
            }
            return resultIds;
        }

        //
        //  Calculates every calculation that depends on the given result, once all
        //  the results it needs are available
        public List<CALCRESULTS> doCalculation(PatientDto thisPatient, VisitDto thisVisit, SampleDto thisSample, List<CALCRESULTS> listofCalcs, int rsid)
        {
            // The context is stored on the instance because xFunction, called by the evaluator,
            // has no other way to reach the patient and sample.
            this.fThisPatient = thisPatient;
            this.fThisVisit = thisVisit;
            this.fThisSample = thisSample;

            foreach (CALCRESULTS calc in listofCalcs)
            {
                // A calculation with no recorded dependencies is never run by this overload.
                if (calc.neededResults.Count == 0) continue;

                int canCalc = 0;
                // List<int>.Find returns 0 when no element matches, so this skips every
                // calculation that does not depend on the result rsid that has just changed.
                if (calc.neededResults.Find(s => s == rsid) == 0) continue;

                foreach (int nres in calc.neededResults)
                {
                    canCalc = 1;
                    // Each needed result must have a stored row with status S, V or E. If any
                    // needed result has none, canCalc drops to 0 and the calculation waits for a
                    // later call.
                    List<DResultDto> results_ = thisSample.resultList.FindAll(r => r.r_rsid == nres
                        && (r.r_status == "S" || r.r_status == "V" || r.r_status == "E"));
                    if (results_.Count == 0) canCalc = 0;

                    foreach (DResultDto res in results_)
                    {
                        if (res.r_status != "S" && res.r_status != "V" && res.r_status != "E")
                        {
                            canCalc = 0;
                            break;
                        }
                        double dValue = 0;
                        // The raw value must parse as a double. A non-empty value that does not
                        // parse marks the calculation as done with result "CNC", so it is reported
                        // rather than retried; an empty raw value only means "not yet available".
                        if (!double.TryParse(res.r_raw, out dValue))
                        {
                            if (res.r_raw != string.Empty)
                            {
                                calc.isCalculated = true;
                                calc.result = "CNC";
                            }
                            canCalc = 0;
                            break;
                        }
                    }
                    if (canCalc == 0) break;
                }
                if (canCalc == 0) continue;

                // The stored script is run through xFunction, which reads the patient and sample
                // set above.
                vFunctionArgs args = evaluateExpression(calc.calc);
                // evaluateExpression sets ErrorTxt only in its catch blocks, so a null value means
                // success and the evaluator's result is stored as text. On failure the error
                // message is stored and the result is left empty; both paths mark the calculation
                // as done.
                if (args.ErrorTxt == null)
                {
                    calc.isCalculated = true;
                    calc.result = args.Result.ToString();
                    calc.error = string.Empty;
                }
                else
                {
                    calc.isCalculated = true;
                    calc.result = string.Empty;
                    calc.error = args.ErrorTxt.ToString();
                }
            }
            return listofCalcs;
        }

        //
        //  Calculates a single calculation, returns an empty result if it cannot be calculated
        public CALCRESULTS doCalculation(PatientDto thisPatient, VisitDto thisVisit, SampleDto thisSample, CALCRESULTS oCalc)
        {
            // Returned whenever the calculation cannot run, so callers can tell "not run" apart
            // from a run by checking isCalculated on the returned object.
            CALCRESULTS emptyCalc = new CALCRESULTS();
            this.fThisPatient = thisPatient;
            this.fThisVisit = thisVisit;
            this.fThisSample = thisSample;

            int canCalc = 0;
            if (oCalc.neededResults.Count == 0) return emptyCalc;

            foreach (int nres in oCalc.neededResults)
            {
                canCalc = 1;
                // Stricter than the list overload: exactly one row per needed result is allowed.
                // The search admits status R, but the status check below accepts only S and V, so
                // an R row blocks the calculation.
                List<DResultDto> results_ = thisSample.resultList.FindAll(r => r.r_rsid == nres
                    && (r.r_status == "S" || r.r_status == "V" || r.r_status == "R"));
                if (results_.Count == 0 || results_.Count > 1)
                {
                    canCalc = 0;
                    break;
                }

                foreach (DResultDto res in results_)
                {
                    if (res.r_status != "S" && res.r_status != "V")
                    {
                        canCalc = 0;
                        break;
                    }
                    double dValue = 0;
                    if (!double.TryParse(res.r_raw, out dValue))
                    {
                        // The "CNC" marking is made on oCalc, which the caller holds, while the
                        // method then returns the empty object.
                        if (res.r_raw != string.Empty)
                        {
                            oCalc.isCalculated = true;
                            oCalc.result = "CNC";
                        }
                        canCalc = 0;
                        break;
                    }
                }
                if (canCalc == 0) break;
            }
            if (canCalc == 0) return emptyCalc;

            // Evaluation and the storing of the result or error follow the same rules as in the
            // list overload.
            vFunctionArgs args = evaluateExpression(oCalc.calc);
            if (args.ErrorTxt == null)
            {
                oCalc.isCalculated = true;
                oCalc.result = args.Result.ToString();
                oCalc.error = string.Empty;
            }
            else
            {
                oCalc.isCalculated = true;
                oCalc.result = string.Empty;
                oCalc.error = args.ErrorTxt.ToString();
            }
            return oCalc;
        }

        //
        //  Builds the list of calculations for all calculated results of the sample
        public List<CALCRESULTS> setupCalculation(SampleDto thisSample)
        {
            // Creates one CALCRESULTS for each calculated result on the sample; rows with status D
            // are left out.
            List<CALCRESULTS> calcs = new List<CALCRESULTS>();
            foreach (DResultDto res in thisSample.resultList)
            {
                if (res.r_type != ResultTypes.Calculated || res.r_status == "D") continue;

                CALCRESULTS calc = new CALCRESULTS();
                CalculatedDto calcDto = CalculatedModel.FromRsid(res.r_rsid);
                // The script comes from the test linked to this result id, while the dependencies
                // are read from CalculatedModel's record for the same id.
                calc.calc = TestModel.FromRid(res.r_rsid, false).calculation.calc_calc;
                calc.rsid = res.r_rsid.Value;
                // Distinct removes repeats; for example, a script using both Result('X') and
                // Rflag('X') yields X's id once.
                calc.neededResults = allResultsAvailable(calcDto).Distinct().ToList();
                calc.error = string.Empty;
                calcs.Add(calc);
            }
            return calcs;
        }

        //
        //  Is it really valid
        public vFunctionArgs validateExpression(string expression, List<Varg> arglist)
        {
            int pos = 0;
            int x1 = 0;
            int x2 = 0;

            // Copied so that retValue works on this call's sample values, whatever the caller
            // later does to its own list.
            this.vArgList = new List<Varg>(arglist);
            object oRes;
            //
            // remove All comments
            vFunctionArgs result = new vFunctionArgs();

            string tempStr = expression;
            //
            // remove any comment statements
            while (true)
            {
                // The same comment stripping as RemoveComments, but applied to the expression
                // itself; the bracket check is not repeated here.
                pos = expression.IndexOf("//");
                if (pos == -1) break;
                x2 = expression.Substring(pos).IndexOf("\r\n");
                if (x2 == -1) x2 = expression.Length - pos;
                expression = expression.Remove(pos, x2);
            }
            while (true)
            {
                pos = expression.IndexOf("/*");
                if (pos == -1) break;
                x1 = expression.Substring(pos).IndexOf("*/");
                expression = expression.Remove(pos, x1+2);
            }
            // Only line breaks and tabs are removed; spaces stay, since the expression parser
            // accepts them.
            expression = expression.Replace("\r\n", "");
            expression = expression.Replace("\t", "");

            var exp = new global::Evaluant.Calculator.Expression(expression);

            // Custom functions in the expression are answered by xFunctionValidation with the test
            // values from vArgList, so no patient or sample data is read.
            exp.EvaluateFunction += xFunctionValidation;
            oRes = null;
            result.Result = null;
            try
            {      
                // Only ArgumentException and EvaluationException are turned into ErrorTxt here;
                // any other exception reaches the caller.
                oRes = exp.Evaluate();
                result.Result = oRes;
            }
            catch (ArgumentException X)
            {
                result.ErrorTxt = X.Message;
            }
            catch (EvaluationException Y)
            {
                result.ErrorTxt = Y.Message;
            }
            //
            // Remove the validation handler
            exp.EvaluateFunction -= xFunctionValidation;
            return result;
        }
        //
        //      This function just evaluates the expression
        //      All custom Functions were MUST be include
        public vFunctionArgs evaluateExpression(string expression)
        {
            // Runs an expression against the current patient and sample through xFunction. The
            // returned vFunctionArgs carries the evaluator's result on success, or ErrorTxt from
            // one of the catch blocks.
            int pos = 0;
            int x1 = 0;
            int x2 = 0;

            string tempStr = expression;
            //
            // remove any comment statements
            while (true)
            {
                pos = expression.IndexOf("//");
                if (pos == -1) break;
                x2 = expression.Substring(pos).IndexOf("\r\n");
                if (x2 == -1) x2 = expression.Length - pos;
                expression = expression.Remove(pos, x2);
            }
            while (true)
            {
                pos = expression.IndexOf("/*");
                if (pos == -1) break;
                x1 = expression.Substring(pos).IndexOf("*/");
                expression = expression.Remove(pos, x1+2);
            }
            // Line breaks and tabs are dropped after comment removal, so a "//" comment ending in
            // "\r\n" does not join the next line to the comment.
            expression = expression.Replace("\r\n", "");
            expression = expression.Replace("\t", "");

            var exp = new global::Evaluant.Calculator.Expression(expression);
            vFunctionArgs result = new vFunctionArgs();

            // The handler is attached to this Expression instance only and removed again before
            // returning.
            exp.EvaluateFunction += xFunction;

            try
            {
                object oRes = exp.Evaluate();
                result.Result = oRes;
            }
            catch (ArgumentException X)
            {
                result.ErrorTxt = X.Message;
            }
            catch (EvaluationException Y)
            {
                result.ErrorTxt = Y.Message;
            }
            catch (DivideByZeroException)
            {
                // A DivideByZeroException is reported as plain text rather than the exception
                // message.
                result.ErrorTxt = "Divide By Zero";
            }
            catch (Exception Y)
            {
                // Any other exception is caught too, so evaluateExpression reports every failure
                // through ErrorTxt instead of throwing.
                result.ErrorTxt = "Unknown calculation error\n" + Y.Message;
            }
            //
            // Removed the evaluate handler
            exp.EvaluateFunction -= xFunction;
            return result;
        }

        /// <summary>
        /// Handler for custom function calls during a real evaluation. name is the function name
        /// without brackets; Args.Parameters holds the evaluated arguments; the value assigned to
        /// Args.Result becomes the value of the call. Names not listed leave Args.Result unset.
        /// </summary>
        public void xFunction(string name, FunctionArgs Args)
        {
            var dBirth = this.fThisPatient.pt_dob;
            var dCollected = this.fThisSample.s_dtcollected;


            // The patient's age is worked out on every call, for any function name, so
            // fThisPatient and fThisSample must be set even for scripts that never use Age.
            int nHours = ResultInfo.returnHourDiff(dBirth, dCollected);
            // Fixed divisors: 8760 hours per year (365 × 24), 730 per month (8760 / 12) and 24 per
            // day. Example: 26280 hours gives 3 years, 36 months and 1095 days.
            decimal dYears = ((decimal)nHours) / 8760m;
            decimal dmonths = ((decimal)nHours) / 730m;
            decimal dDays = ((decimal)nHours) / 24m;
            int nRsid;
            DResultDto result_ = null;

            switch (name)
            {
                case "Sex":
                    Args.Result = this.fThisPatient.pt_sex;
                    break;
                case "Age":
                    // With no argument, Age returns whole years. With one, the unit letter selects
                    // hours, days, months or years. Every value is truncated and returned as a
                    // string.
                    if (Args.Parameters.Length == 0)
                        Args.Result = (Math.Truncate(dYears).ToString());
                    else 
                        switch (Args.Parameters[0].ToString())
                        {
                            case "H":
                                Args.Result = nHours.ToString();
                                break;
                            case "D":
                                Args.Result = Math.Truncate(dDays).ToString();
                                break;
                            case "M":
                                Args.Result = Math.Truncate(dmonths).ToString();
                                break;
                            case "Y":
                                Args.Result = Math.Truncate(dYears).ToString();
                                break;
                        }
                    break;
                case "Race":
                    string sRace = string.Empty;
                    RaceSpeciesDto rDto;
                    // Returns the race code for the patient's race id, or an empty string when no
                    // race record is found.
                    rDto = RaceSpeciesModel.FromId(this.fThisPatient.pt_race,  RaceType.Race); 
                    if (rDto != null) sRace = rDto.sr_code;
                    Args.Result = sRace;
                    break;
                case "DOB":
                    Args.Result = this.fThisPatient.pt_dob.ToDate(QSCommonEnv.DateTimeFormat);
                    break;
                case "Height()":

                    break;
                case "Weight":
                    break;
                case "OrdDoc":
                    Args.Result = PhysicianModel.FromId(this.fThisSample.s_orderphysician).doc_code;
                    break;
                case "OrdLoc":
                    Args.Result = LocationModel.FromId(this.fThisSample.s_orderlocation).loc_code;
                    break;
                case "Fasting":
                    Args.Result = this.fThisSample.s_fasting;
                    break;
                case "Rflag":
                case "Dflag":
                    nRsid = ResultsModel.FromCode((string)Args.Parameters[0]).rs_id.Value;
                    result_ = getValidResult(nRsid);
                    if (result_ != null && 
                        (result_.r_status == "S" 
                        || result_.r_status == "V"))
                    {
                        // Dflag returns the delta flag and Rflag the reference flag, each looked
                        // up by its code. A missing result, or one whose status is not S or V,
                        // yields a single space, so comparisons still have a value.
                        Args.Result = ResultFlagModel.FromCode(name == "Dflag" ? result_.r_deltaflag : result_.r_refflag, QSCommonEnv.Facility);
                    }
                    else
                        Args.Result = " ";
                    
                    break;
                case "CanAutoAdd":
                    bool bAutoAdd = false;
                    // True when some order's container has been collected by a user with
                    // allow_autoadd, and the order's test requires blood collection. With one
                    // argument, the order's priority must also match that priority code; an
                    // unknown code skips the order.
                    foreach(OrderDto o in this.fThisSample.SampleOrders)
                    {
                        SampleContainerDto cr = o.Conainer;
                        if (cr == null) continue;
                        if (!cr.cont_collected) continue;
                        UserDto uDto = UserModel.FromId(cr.cont_bycollected);
                        if (uDto == null) continue;
                        if(!uDto.allow_autoadd) continue;

                        TestsDto tsDto = TestModel.FromTid(o.o_testid);
                        if (!tsDto.ts_bloodcoll_required) continue;

                        if (Args.Parameters.Length == 1)
                        {
                            PriorityDto pDto = PriorityModel.FromCode(Args.Parameters[0].ToString());
                            if (pDto == null) continue;
                            if (o.o_priority != pDto.code) continue;

                        }
                        bAutoAdd = true;
                        break;

                    }
                    Args.Result = bAutoAdd;
                    break;
                case "Tflag":
                    Args.Result = " ";
                    break;
             
                case "IsOrdered":
                   
                    Args.Result = false;
                    int tsid = TestModel.FromTcode((string)Args.Parameters[0], false).ts_id.Value;
                    // IsOrdered and IsNotOrdered test only whether the sample has an order for the
                    // test's id. Both start from false, so each returns true only when its own
                    // condition holds.
                    OrderDto orderRes = this.fThisSample.SampleOrders.Find(o => (o.o_testid == tsid));
                    if (orderRes != null) Args.Result = true;

                    break;
                case "IsNotOrdered":
                    Args.Result = false;
                    int tsid2 = TestModel.FromTcode((string)Args.Parameters[0],false).ts_id.Value;
                    OrderDto orderRes2 = this.fThisSample.SampleOrders.Find(o => (o.o_testid == tsid2));
                    if (orderRes2 == null) Args.Result = true;

                    break;
                case "Result":
                    nRsid = ResultsModel.FromCode((string)Args.Parameters[0]).rs_id.Value;
                    result_ = getValidResult(nRsid);
                    // A missing result, or an empty raw value, returns a single space rather than
                    // a number.
                    if (result_ == null || result_.r_raw == "" || result_.r_raw == null)
                    {
                        Args.Result = " ";
                        break;
                    }
                    // The type of the result decides what the script receives. N and C give the
                    // decimal value from ResultInfo; A gives its text; TH gives text when the
                    // value is not a number, else the decimal; D gives dResult; text, image and
                    // PDF results give a space.
                    ResultsDto ses = ResultsModel.FromId(nRsid, false);
                    string sType = ses.ResultTypeString;
                    switch(sType)
                    {

                        case "N":
                        case "C":
                            ResultInfo resNum = ResultInfo.returnDisplayableResult(nRsid, result_.r_raw, result_.r_refflag, m_facility);

                            decimal? dRes = resNum.dResult;
                            Args.Result = dRes;
                            break;
                        case "A":
                            ResultInfo resAlpha = ResultInfo.returnDisplayableResult(nRsid, result_.r_raw, result_.r_refflag, m_facility);
                            Args.Result = resAlpha.sResult;

                            break;
                        case "TH":
                            ResultInfo resThan = ResultInfo.returnDisplayableResult(nRsid, result_.r_raw, result_.r_refflag, m_facility);
                            if (resThan.isNotNumber) Args.Result = resThan.sResult;
                            else Args.Result = resThan.dResult;

                            break;
                        case "D":
                            ResultInfo resDate = ResultInfo.returnDisplayableResult(nRsid, result_.r_raw, result_.r_refflag, m_facility);
                            if (resDate.isNotNumber)
                                Args.Result = resDate.dResult;
                            else
                                Args.Result = resDate.dResult;
                            break;
                        case "T":
                        case "I":
                        case "P":
                            Args.Result = " ";
                            break;
                            
                        default:
                            break;
                    }
                    break;

                case "Ln":
                    // Ln is the natural logarithm; the argument is converted to double first.
                    Args.Result = Math.Log(Convert.ToDouble(Args.Parameters[0]));
                    break;
                case "Order":
                    TestsDto test =  TestModel.FromTcode((string)Args.Parameters[0], false);
                    if (test == null) throw new EvaluationException("Cannot find Test");

                    // Order and Delete change nothing at once: they append an action to actionList
                    // and return true, so they can sit in an expression. selectReflex applies the
                    // actions afterwards. An unknown test code throws an EvaluationException,
                    // which evaluateExpression reports as ErrorTxt.
                    Actions order = new Actions() { action = eActions.Add, testid = test.ts_id.Value};
                    actionList.Add(order);
                    Args.Result = true;

                    break;
                case "Delete":
                    TestsDto test2 = TestModel.FromTcode((string)Args.Parameters[0], false);
                    if (test2 == null) throw new EvaluationException("Cannot find Test");

                    Actions delete = new Actions() { action = eActions.Delete, testid = test2.ts_id.Value };
                    actionList.Add(delete);
                    Args.Result = true;
                    break;
                default:
                    break;
            }
        }

        //
        //  At this time we need to validate that parameter(s) name are correct and that
        //  Any returned values for parameter results are valid.
        public void xFunctionValidation(string name, FunctionArgs Args)
        {
            // Answers function calls with test values instead of sample data. Fixed-name functions
            // are looked up by their own name, while Result, Rflag, Dflag and IsOrdered are looked
            // up by their first argument, the code recorded by getVargList.
            switch (name)
            {
                case "Sex":
                    Args.Result = retValue("Sex");
                    break;
                case "Race":
                    Args.Result = retValue("Race");
                    break;
                case "OrdDoc":
                    Args.Result = retValue("OrdDoc");
                    break;
                case "OrdLoc":
                    Args.Result = retValue("OrdLoc");
                 break;
                case "Age":
                    Args.Result = retValue("Age");
                    break;
                case "DOB":
                    Args.Result = retValue("DOB");
                    break;
                case "Fasting":
                    Args.Result = retValue("Fasting");
                    break;
                case "Height()":
                    Args.Result = retValue("Height");
                    break;
                case "Weight":
                    Args.Result = retValue("Weight");
                    break;

                case "Rflag":
                case "Dflag":
                case "Result":
                    // Rflag and Dflag use the same entry as Result for their code, since
                    // getVargList stores only one entry per code.
                    Args.Result = retValue((string)Args.Parameters[0]);
                    break;

                case "IsOrdered":
                    Args.Result = retValue((string)Args.Parameters[0]);
                    break;
            }
        }

        /// <summary>
        /// Returns the test value of the Varg whose vName matches; the list given to
        /// validateExpression must contain an entry for each name the script uses.
        /// </summary>
        private object retValue(string name)
        {
            Varg res = vArgList.Find(v =>v.vName == name);
            return res.vValue;
        }
        //
        //  This function returns the result object where the status is validated, or null 
        //  if there isn't a valud result.
        
        DResultDto getValidResult(int nres)
        {
            // Returns the first row for this result id, in list order, whose status is S, V or E;
            // any other statuses are passed over.
            List<DResultDto> list_ = fThisSample.resultList.FindAll(r => r.r_rsid == nres);
            foreach (DResultDto res in list_ )
            {
                if (res.r_status != "S" 
                    && res.r_status != "V" 
                    && res.r_status != "E") continue;
                return res;
            }
            return null;
        }
        //
        //  If found this returns the interp Comment of a Result that was previously
        //  Calculated and NOT have been removed
        public string makeInterpComment(PatientDto patient, SampleDto sample, VisitDto visit, int rsid_)
        {

            // Loads the interpretive comments defined for this result; with none, there is nothing
            // to evaluate and the sample context is left unchanged.
            List<InterpCommentDto> interps_ = InterpCommentModel.FromResult(rsid_, null);
            if (interps_.Count == 0) return string.Empty;


            vFunctionArgs Args = new vFunctionArgs();
            // Stored because makeIntCmt runs each comment's script through evaluateExpression,
            // which reads these properties in xFunction.
            this.fThisPatient = patient;
            this.fThisSample = sample;
            this.fThisVisit = visit;
     
            string result = makeIntCmt(interps_, out Args);
            // Any error while evaluating the comments turns into an empty comment rather than an
            // error for the caller.
            if (Args.ErrorTxt == null || Args.ErrorTxt.ToString() == string.Empty)
            {
                return result;
            }
            else
                return string.Empty;

        }

        public string makeIntCmt(List<InterpCommentDto> list_, out vFunctionArgs Args)
        {
            // Each comment's ic_script is treated as a condition that must evaluate to True or
            // False. The texts of the True ones are joined with line breaks in list order.
            Args = new vFunctionArgs();
            string intComment = string.Empty;
            foreach(InterpCommentDto ic in list_)
            {
                if (IntCmtCondition(ic.ic_script, null,out Args, false))
                {
                    string fin = ic.ic_text;
                    // A text starting with a line break loses its first two characters, which is
                    // the length of Environment.NewLine on Windows.
                    if (fin.IndexOf(Environment.NewLine) == 0)
                    {
                        fin = fin.Substring(2);
                    }

                    if (intComment == string.Empty) intComment = fin;
                    else
                        intComment = intComment + Environment.NewLine + fin;
                }
                else
                {
                    // A condition that is False is skipped; an error, or a value that is not
                    // boolean, ends the loop and empties the whole result. Example: with three
                    // comments, True, then False, then one that errors, the method returns an
                    // empty string.
                    if (Args.Result == null || Args.Result.ToString().ToUpper() != "FALSE") return string.Empty;
                }
            }
            return intComment;
        }

        public string makeIntCmt(string evalText, List<Varg> arglist, out vFunctionArgs args, bool isValidate)
        {
            args = new vFunctionArgs();

            string tempStr = evalText;
            // The script has the form "condition THEN text". The position is found in an
            // upper-case copy, so "then" in any case matches, and the first occurrence is used,
            // even one inside the condition.
            string xx = evalText.ToUpper();
            int nPos = xx.IndexOf("THEN");
            if (nPos < 0)
            {
                args.ErrorTxt = "Missing 'Then' statement";
                return string.Empty;
            }

            // The condition is cut from the original text, so its case is kept for the evaluator.
            string sCondition = tempStr.Substring(0, nPos);

            if (IntCmtCondition(sCondition, arglist, out args, isValidate))
            {
                // nPos + 4 skips the four letters of "THEN"; the rest, without one leading line
                // break, is the comment text.
                string fin = tempStr.Substring(nPos+4);
                if (fin.IndexOf(Environment.NewLine) == 0)
                {
                    fin = fin.Substring(2);
                }
                return fin;

            }
            else
                return string.Empty;

        }
        //
        //  It is here to Validate the expression in the If(Condition) part
        //
        bool IntCmtCondition(string condition, List<Varg> arglist,out vFunctionArgs Args, bool isValidate)
        {
            Args = new vFunctionArgs();
            // isValidate picks between a check against the test values in arglist and a real run
            // on the current patient and sample.
            if (isValidate)
                Args = validateExpression(condition, arglist);
            else
                Args = evaluateExpression(condition);
            //
            // deal with expression errors
            if (Args.ErrorTxt == null || Args.ErrorTxt.ToString() == string.Empty)
            {
                // The result is compared as text, case-insensitively, so a bool true ("True") or
                // the string "true" both count. Anything else, such as a number, sets an error and
                // counts as false.
                if (Args.Result.ToString().ToUpper() != "TRUE" && Args.Result.ToString().ToUpper() != "FALSE")
                {
                    Args.ErrorTxt = "Conditional does not evaluate to True or False";
                    return false;
                }
                else
                    if (Args.Result.ToString().ToUpper() == "TRUE")
                {
                    return true;
                }
                else
                    return false;
            }
            else
            {
                return false;
            }
        }

        //
        //  This validates that the conditional is really True or False 
        //  and if True then evaluates the conditional to return the 
        //  actions, else returns null,
        public List<Actions> selectReflex(PatientDto thisPatient, VisitDto thisVisit, SampleDto thisSample, out bool hasError, 
            bool fMsgBox = true)
        {
            // Runs every stored reflex script against the given patient, visit and sample, and
            // returns the Order and Delete actions their True branches produced. On error the
            // actions collected so far are returned, with hasError set.
            hasError = false;
            List<ReflexDto> reflex_ = new List<ReflexDto>();

            // A new list for this run, so that actions left by an earlier run are not applied
            // again.
            actionList = new List<Actions>();

            // With no reflex scripts, the empty action list is returned before the context
            // properties are set.
            reflex_ = ReflexModel.Persistent;
            if (reflex_.Count == 0) return actionList;

            this.fThisPatient = thisPatient;
            this.fThisVisit = thisVisit;
            this.fThisSample = thisSample;

            // Reflexes are run in the order of ReflexModel.Persistent, and each one adds its
            // actions to the same actionList.
            foreach (ReflexDto reflex in reflex_)
            {
                vFunctionArgs Args;
                // Actions are not returned by ProcessReflex; they are gathered as side effects of
                // Order and Delete calls in xFunction.
                ProcessReflex(reflex.script, out Args);
                if (!string.IsNullOrEmpty((string)Args.ErrorTxt))
                {
                    // The first error stops the remaining reflexes. fMsgBox chooses between a
                    // message box for interactive use and a log entry.
                    if (fMsgBox)
                    {
                        MessageBox.Show("A Reflex error occured\n" + (string)Args.ErrorTxt, "Error");
                        hasError = true;
                        return actionList;
                    }
                    else
                    {
                        QSCommonEnv.ws_log.Error("A Reflex error occured\n" + (string)Args.ErrorTxt);
                        hasError = true;
                        return actionList;
                    }
                }

            }
            return actionList;
        }

        /// <summary>
        /// Runs the reflexes and applies their actions to the sample's orders. Adds are made only
        /// for tests not yet ordered and deletes only for tests that are ordered. If anything
        /// changed, business rules are applied and the sample is saved.
        /// </summary>
        public bool selectReflex(PatientDto thisPatient, VisitDto thisVisit, SampleDto thisSample, int Facility, bool fMsgBox = true)
        {
            bool hasErr = false;
            List<Actions> reflexList_ = selectReflex(thisPatient, thisVisit, thisSample, out hasErr, fMsgBox);
            if (hasErr) return hasErr;
            // With no actions, there is nothing to change and the sample is not saved.
            if (reflexList_.Count == 0 ) return true;

            bool addReflex = false;
            List<int> newTests = new List<int>(); 
            foreach(Actions action in reflexList_)
            {
                // The same test may appear in several actions; checking the current orders on each
                // step means a second Add of one test is skipped.
                OrderDto order_ = thisSample.SampleOrders.Find(o => (o.o_testid == action.testid));
                if(action.action == eActions.Add)
                {
                    if (order_ == null)
                    {

                        // Hack so we can add fasting tests
                        SampleModel.AddOrderToSample(thisSample, action.testid, Facility);
                        // Only tests that were really added are remembered, so that their
                        // containers can be updated after the business rules have run.
                        newTests.Add(action.testid);

                        addReflex = true;
                    }
                    else
                        continue;
                }
                else if (action.action == eActions.Delete)
                {
                    if (order_ == null)
                        continue;
                    SampleModel.RemoveOrderFromSample(thisSample, action.testid);
                    addReflex = true;
                }
            }
            if (addReflex) 
            {
                        // Business rules run before the sample is saved, and their reference lab
                        // samples are stored after the save.
                        List<RefsamplesDto> listOrderable = BusinessRules.ApplyBusinessRules(thisPatient, thisVisit, thisSample, eOrderSource.xLab);
                        // New orders reopen a finished sample: Complete goes back to InProgress.
                        if (thisSample.Status == eStatus.Complete) thisSample.Status = eStatus.InProgress;
                        // Copy the collection details to the containers of the new tests
                        foreach (int nTestid in newTests)
                        {
                            // The order is found again after the business rules have run, and its
                            // containerGUID is used to find the container created for it.
                            OrderDto order_ =  thisSample.SampleOrders.Find(o => (o.o_testid == nTestid));
                            SampleContainerDto container_ = thisSample.containerList.Find(c => c.guid == order_.containerGUID);
                            // Only for a collected sample are the collection and receipt details
                            // copied, so the new containers do not show as uncollected.
                            if (thisSample.s_collected)
                            {
                                container_.cont_collected = true;
                                container_.cont_dtcollected = thisSample.s_dtcollected;
                                container_.cont_bycollected = thisSample.s_bycollected;
                                container_.cont_dtreceived = thisSample.s_dtreceived;
                                container_.cont_receivedby = thisSample.s_byreceived;
                            }
                        }

                        // Saves the changed orders, containers and status in one update under the
                        // patient's facility.
                        SampleModel.UpdateSample(thisSample, thisPatient.pt_facility, false, false);
                        if (listOrderable.Count > 0)
                        {
                            foreach (RefsamplesDto refSamp in listOrderable)
                                ReferenceLabSamplesModel.InsertOrUpdate(refSamp);
                        }
            }
            return true;
        }

        // Given an Exection script does the following:
        //  If Conditional Expression is true perform the ActionD
        private void ProcessReflex(string script, out vFunctionArgs Args)
        {
            // Splits the script at its first "THEN" (any case): the part before it is the
            // condition, the part after it the actions. A script without "THEN" only sets an
            // error.
            Args = new vFunctionArgs();
            Args.Result = null;
            int nPos = script.ToUpper().IndexOf("THEN");
            if( nPos < 0)
            {
                Args.ErrorTxt = "Missing THEN";
            }
            else
            {
                // Example: for "IsNotOrdered('A') THEN Order('A')", the condition is
                // "IsNotOrdered('A') " and the actions are " Order('A')".
                string sCondition = script.Substring(0, nPos);
                string sActions = script.Substring(nPos + 4);

                // The actions are run only when the condition is True. Args then holds the outcome
                // of the action run, or of the condition when that was False or failed, so errors
                // from either part reach selectReflex.
                if (evaluateCondition(sCondition, out Args))
                {
                    evaluateActions(sActions, out Args);
                }
            }

        }
        
        //  Used by reflex Validation
        private bool evaluateActions(string expression , out vFunctionArgs Args)
        {
           string ss = expression.Replace("\n", "");
            Args = new vFunctionArgs();

            
            // The actions are run as one expression through xFunction; success is judged only by
            // an empty or null ErrorTxt.
            Args = evaluateExpression(expression);
            if (Args.ErrorTxt == null || Args.ErrorTxt.ToString() == string.Empty)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        //
        //  This is the main Conditional test.  When given a condition from reflex
        //  or If( script parses out the epression to determine if it's true or false.
        private bool evaluateCondition(string condition, out vFunctionArgs Args)
        {
            Args = new vFunctionArgs();


            // Run against the current patient and sample; the True or False test below follows the
            // same rules as IntCmtCondition.
            Args = evaluateExpression(condition);

            // deal with expression errors
            if (Args.ErrorTxt == null || Args.ErrorTxt.ToString() == string.Empty)
            {
                // Any value other than the text True or False, in any case, becomes an error, so a
                // reflex whose condition returns a number stops selectReflex.
                if (Args.Result.ToString().ToUpper() != "TRUE" && Args.Result.ToString().ToUpper() != "FALSE")
                {
                    Args.ErrorTxt = "Conditional does not evaluate to True or False";
                    return false;
                }
                else
                        if (Args.Result.ToString().ToUpper() == "TRUE")
                {
                    return true;
                }
                else
                    return false;
            }
            else
            {
                return false;
            }
        }
    }

}
