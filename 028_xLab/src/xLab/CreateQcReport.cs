/*
 * Builds a QC report as a Crystal Reports document from stored QC runs, and also fills a flat
 * export table as it goes. CreateReport turns the chosen instrument, control and procedure ids (0
 * meaning all) into lists. For each combination it asks makeQuery and returnProcList for result
 * ids, then reads the runs in the date range. It fills the typed dataset's Header, Instrument,
 * QCM, Procedures and QCTabular tables, and setchart draws a run chart that is stored as a bitmap.
 * Finally it loads the template for the chosen format, binds the dataset and exports it to PDF, so
 * callers read m_Stream and dtExport only after the call returns.
 */
using C1.Win.C1Document;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using Reporting;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using xLab.Common;
using prineTia.Framework;
using xLab.Enums;
using ReportDataHelper = xLabShared.ReportDataHelper;
using TestHelper = xLabShared.TestHelper;

namespace xLab
{
    /// <summary>
    /// This is the class that makes the QC reports for xLab 
    /// </summary>
    public class CreateQcReport
    {
        /// <summary>
        /// This is the data table that holds the exported QC results
        /// </summary>
        public DataTable dtExport;
        /// <summary>
        /// This is the Private Copy of the ReportDocument Type
        /// </summary>
        private ReportDocument crDoc;
        /// <summary>
        /// This is the Private Copy of the Private Class QcReportContent
        /// </summary>
        private QcReportContent m_ReportContent;
        /// <summary>
        /// This is the Stream that holds the report exported as PDF
        /// </summary>
        public System.IO.Stream m_Stream;
        /// <summary>
        /// This is a Private Class that holds the selection details of the report
        /// </summary>
        private class QcReportContent
        {
            /// <summary>
            /// This is a string that returns the Instrument name
            /// </summary>
            public string Instrument { get; set; } = string.Empty;
            /// <summary>
            /// This is a string that returns the Control name
            /// </summary>
            public string Material { get; set; } = string.Empty;
            /// <summary>
            /// This is a string that returns the Procedure name 
            /// </summary>
            public string Procedure { get; set; } = string.Empty;
            /// <summary>
            /// This is a string that returns the format of the report 
            /// </summary>
            public string Format { get; set; } = string.Empty;
            /// <summary>
            /// This is a string that returns whether or not the report excludes the omitted control runs
            /// </summary>
            public string ExcludeOmitted { get; set; } = string.Empty;
        }
        /// <summary>
        /// This is the Function that creates the QC Report Documents 
        /// </summary>
        public CrystalDecisions.CrystalReports.Engine.ReportDocument CreateReport(int m_CurrentInstrument, List<InstrumentDto> m_Instruments, int m_CurrentControl, List<QcMaterialViewDto> m_Qcm, int m_CurrentProcedure, List<QcDefDto> m_ProcedureList, QcReportFormats rptType, DateTime m_Start, DateTime m_End, bool m_ExcludeOmitted)
        {
            // Typed dataset that the report template binds to; its Header, Instrument, QCM,
            // Procedures and QCTabular tables are all filled before SetDataSource is called at the
            // end.
            dsQCReport dstReport = new dsQCReport();
            List<InstrumentDto> InstrumentList = new List<InstrumentDto>();
            List<QcMaterialDto> QcmList = new List<QcMaterialDto>();
            // Ids are nullable because they can come from qcd_rsid; null entries are skipped in
            // the main loop.
            List<int?> QcdList = new List<int?>();

            m_ReportContent = new QcReportContent();
            // Recreated on every call, so the export holds only the latest report; every column is
            // a string, so the caption row and the run rows share one schema.
            dtExport = new DataTable("Export");
            dtExport.Columns.Add("Instrument", typeof(string));
            dtExport.Columns.Add("Control", typeof(string));
            dtExport.Columns.Add("Procedure", typeof(string));
            dtExport.Columns.Add("dtRun", typeof(string));
            dtExport.Columns.Add("Value", typeof(string));
            dtExport.Columns.Add("SD", typeof(string));
            dtExport.Columns.Add("Tech", typeof(string));
            dtExport.Columns.Add("Comment", typeof(string));
            dtExport.Columns.Add("Status", typeof(string));

            // The first row holds the column captions as data, so writing the rows out in order
            // gives a header line followed by one line per run.
            DataRow exporthead = dtExport.NewRow();
            exporthead["Instrument"] = "Instrument";
            exporthead["Control"] = "Control";
            exporthead["Procedure"] = "Procedure";
            exporthead["dtRun"] = "Run DateTime";
            exporthead["Value"] = "Value";
            exporthead["SD"] = "Std Dev";
            exporthead["Tech"] = "Tech";
            exporthead["Comment"] = "Comment";
            exporthead["Status"] = "Status";
            dtExport.Rows.Add(exporthead);

            string RptName;

            // An id of 0 means all instruments, so each listed instrument gets a report row and
            // joins the loop below; any other id selects the one instrument with that inst_id.
            if (m_CurrentInstrument == 0)
            {
                m_ReportContent.Instrument = "All";
                foreach (var inst in m_Instruments)
                {
                    InstrumentList.Add(inst);
                    DataRow instrow = dstReport.Tables["Instrument"].NewRow();
                    instrow["Inst_name"] = inst.Device.dev_name;
                    instrow["INST_ID"] = inst.inst_id;
                    // The same constant 1 is written into the Header row's link column below, so
                    // these rows share one value.
                    instrow["link"] = 1;
                    dstReport.Tables["Instrument"].Rows.Add(instrow);
                }
            }
            else
            {
                var inst = m_Instruments.Find(i => i.inst_id == m_CurrentInstrument);
                InstrumentList.Add(inst);
                DataRow instrow = dstReport.Tables["Instrument"].NewRow();
                instrow["Inst_name"] = inst.Device.dev_name;
                instrow["INST_ID"] = inst.inst_id;
                instrow["link"] = 1;
                dstReport.Tables["Instrument"].Rows.Add(instrow);
                m_ReportContent.Instrument = inst.Device.dev_name;
            }

            // Same 0-means-all rule for controls; in both branches the QCM row also gets an
            // instrument id from returnInstId4Control.
            if (m_CurrentControl == 0)
            {
                m_ReportContent.Material = "All";
                foreach (var mtl in m_Qcm)
                {
                    QcmList.Add(mtl);
                    DataRow mtlRow = dstReport.Tables["QCM"].NewRow();
                    mtlRow["QCM_Name"] = mtl.qcm_name;
                    mtlRow["QCM_LOT"] = mtl.qcm_lotno;
                    mtlRow["QCM_Exp"] = mtl.qcm_dtend;
                    mtlRow["QCM_ID"] = mtl.qcm_id;
                    mtlRow["INST_ID"] = returnInstId4Control(Convert.ToInt32(mtl.qcm_id));
                    dstReport.Tables["QCM"].Rows.Add(mtlRow);
                }
            }
            else
            {
                var mtl = m_Qcm.Find(q => q.qcm_id == m_CurrentControl);
                QcmList.Add(mtl);
                DataRow mtlRow = dstReport.Tables["QCM"].NewRow();
                mtlRow["QCM_Name"] = mtl.qcm_name;
                mtlRow["QCM_LOT"] = mtl.qcm_lotno;
                mtlRow["QCM_Exp"] = mtl.qcm_dtend;
                mtlRow["QCM_ID"] = mtl.qcm_id;
                mtlRow["INST_ID"] = returnInstId4Control(Convert.ToInt32(mtl.qcm_id));
                dstReport.Tables["QCM"].Rows.Add(mtlRow);
                m_ReportContent.Material = mtl.qcm_name;
            }

            // With 0, the qcd_rsid of every listed procedure definition is collected; otherwise
            // the list holds only the given id.
            if (m_CurrentProcedure == 0)
            {
                foreach (var proc in m_ProcedureList)
                {
                    QcdList.Add(proc.qcd_rsid);
                }
            }
            else
            {
                QcdList.Add(m_CurrentProcedure);
            }

            RptName = string.Empty;

            DataRow rptHead = dstReport.Tables["Header"].NewRow();
            ReportDataHelper rdh = new ReportDataHelper();
            // The header row is filled from the facility settings first; RptName and link are set
            // on the same row afterwards.
            rdh.setReportHeader(rptHead, QSCommonEnv.Facility);
            // A format not named in this switch leaves the report name empty.
            switch (rptType)
            {
                case QcReportFormats.Tabular_Graphic:
                    RptName = "QC Tabular and Graphic Report";
                    break;
                case QcReportFormats.Graphic:
                    RptName = "QC Graphic Report";
                    break;
                case QcReportFormats.Tabular:
                    RptName = "QC Tabular Report";
                    break;
            }
            rptHead["RptName"] = RptName;
            rptHead["link"] = 1;
            dstReport.Tables["Header"].Rows.Add(rptHead);

            // Walks every instrument × control × procedure id combination; for example 2
            // instruments, 3 controls and 4 procedure ids give 24 calls to returnProcList, and
            // each call can return several result rows.
            foreach (InstrumentDto inst_find in InstrumentList)
            {
                foreach (QcMaterialDto mtl_find in QcmList)
                {
                    foreach (int? res in QcdList)
                    {
                        if (res.HasValue)
                        {
                            DataTable dt = returnProcList(inst_find.inst_id, mtl_find.qcm_id, res.Value);
                            // Counter for the AutoInc column; it restarts at 0 for each
                            // combination but keeps counting across every result row of dt, and
                            // the post-increment makes the first run 0.
                            int tabCount = 0;
                            foreach (DataRow dr in dt.Rows)
                            {
                                // Reads the runs and summary figures for this control, instrument
                                // and result, passing the report period and the exclude-omitted
                                // flag.
                                QcDataDto qcData = QcResultsModel.readQCData(Convert.ToInt32(mtl_find.qcm_id), Convert.ToInt32(inst_find.inst_id), Convert.ToInt32(dr["rs_id"]), m_Start, m_End, m_ExcludeOmitted);

                                // A result with no runs gets no Procedures row, no chart and no
                                // tabular or export rows.
                                if (qcData.qcdataList.Count == 0) { continue; }

                                List<QcDefDto> qcdList = QcDefModel.FromControlResultInstrument(mtl_find.qcm_id, Convert.ToInt32(dr["rs_id"]), inst_find.inst_id);

                                // The definition chosen by Effective for the start date supplies
                                // the decimal places and id used below; without one, or with no
                                // entered mean, the result is skipped.
                                QcDefDto qcd = QcDefModel.Effective(m_Start, qcdList);
                                if (qcd == null) { continue; }
                                if (string.IsNullOrEmpty(qcd.qcd_mean)) { continue; }
                                // Skips the result when its standard deviation prints as NaN, so
                                // no row is written with a non-numeric SD or CV.
                                if (!(qcData.sd.ToString() != "NaN")) { continue; }

                                var qcDefComs = QcDefCommentModel.ReadComments(qcd.qcd_id, mtl_find.qcm_id, Convert.ToInt32(dr["rs_id"]), m_Start, m_End);
                                string qcComment = string.Empty;
                                foreach (var qcDefCom in qcDefComs)
                                {
                                    // The first comment has no leading line break, and each later
                                    // one is wrapped in \r\n; with comments A and B the block
                                    // reads A, its By line, B, its By line, then a final line
                                    // break.
                                    if (string.IsNullOrWhiteSpace(qcComment))
                                    {
                                        UserDto qcDefUser = UserModel.ReadUser(qcDefCom.userid);
                                        string qcUser = qcDefUser.UFname + " " + qcDefUser.ULname;
                                        string qcTimeStamp = qcDefCom.timestamp.ToDate(QSCommonEnv.DateTimeFormat);
                                        qcComment = qcDefCom.comment + "\r\nBy: " + qcUser + " On: " + qcTimeStamp;
                                    }
                                    else
                                    {
                                        UserDto qcDefUser = UserModel.ReadUser(qcDefCom.userid);
                                        string qcUser = qcDefUser.UFname + " " + qcDefUser.ULname;
                                        string qcTimeStamp = qcDefCom.timestamp.ToDate(QSCommonEnv.DateTimeFormat);
                                        qcComment += "\r\n" + qcDefCom.comment + "\r\nBy: " + qcUser + " On: " + qcTimeStamp + "\r\n";
                                    }
                                }

                                DataRow drProc = dstReport.Tables["Procedures"].NewRow();
                                drProc["Comments"] = qcComment;
                                // Name and rs id come from the run data's own definition
                                // (qcData.qcd), while decimal places come from the definition
                                // chosen above.
                                drProc["Proc_name"] = TestModel.FromRid(qcData.qcd.qcd_rsid, false).rs_name;
                                drProc["Rs_ID"] = qcData.qcd.qcd_rsid;
                                drProc["QCM_ID"] = mtl_find.qcm_id;
                                // Key is control id, '+', result id, so control 12 and result 7
                                // give "12+7"; the QCTabular rows below get the same key, which
                                // ties each run to this row.
                                drProc["Rs_ID_QCM_ID"] = mtl_find.qcm_id + "+" + qcData.qcd.qcd_rsid;
                                drProc["N"] = qcData.n;
                                // The mean is passed qcd_dp decimal places and the SD one more, so
                                // qcd_dp 2 gives 2 for means and 3 for SDs.
                                drProc["Mean"] = makeValue(qcData.mean.ToString(), qcd.qcd_dp.Value);
                                drProc["SD"] = makeValue(qcData.sd.ToString(), qcd.qcd_dp.Value + 1);
                                // CV is SD divided by mean, as a percentage, with 4 places
                                // requested; SD 2 and mean 40 give 5, and a mean of 0 leaves the
                                // column unset instead of dividing by zero.
                                if (qcData.mean != 0) { drProc["CV"] = makeValue(((qcData.sd / qcData.mean) * 100).ToString(), 4); }
                                drProc["Entered_Mean"] = makeValue(qcData.qcd.qcd_mean, qcd.qcd_dp.Value);
                                drProc["Entered_2sd"] = makeValue(qcData.qcd.qcd_2sd, qcd.qcd_dp.Value + 1);

                                double sdConv = 0;
                                // Entered 2SD as a number for the per-run sdOut test; if it does
                                // not parse, TryParse leaves 0, so any nonzero run SD is flagged.
                                double.TryParse(qcData.qcd.qcd_2sd.ToString(), out sdConv);

                                // setchart returns null when every run in qcdataList is omitted;
                                // no image is saved then.
                                C1.Win.C1Chart.C1Chart C1Chart_ = setchart(qcData, m_Start, m_End);                                

                                System.IO.MemoryStream stream = new System.IO.MemoryStream();

                                C1Chart_?.SaveImage(stream, System.Drawing.Imaging.ImageFormat.Bmp);

                                drProc["LJ_Image"] = new byte[stream.Length];
                                // ToArray takes the bitmap bytes; when the chart is null the
                                // stream is empty and the column holds a zero-length array.
                                drProc["LJ_Image"] = stream.ToArray();     

                                // The Procedures row is added before its runs, and each run then
                                // gives one QCTabular row and one export row with the same
                                // formatted value, SD, tech and comments.
                                dstReport.Tables["Procedures"].Rows.Add(drProc);
                                foreach (QcResultsDto qcr in qcData.qcdataList)
                                {
                                    DataRow exportData = dtExport.NewRow();

                                    DataRow qctab = dstReport.Tables["QCTabular"].NewRow();
                                    qctab["RunDateTime"] = qcr.qcr_dtrun;
                                    qctab["Value"] = makeValue(qcr.qcr_result, qcd.qcd_dp.Value);
                                    qctab["Status"] = qcr.qcr_status;
                                    qctab["SD"] = makeValue(qcr.qcr_sd, qcd.qcd_dp.Value + 1);
                                    // Tech is the user's ucode, looked up here for the tabular row
                                    // and again for the export row.
                                    qctab["Tech"] = UserModel.FromId(qcr.qcr_user).ucode;
                                    qctab["Comment"] = concatComments(qcr.comments);
                                    qctab["Rs_ID"] = qcr.qcr_rsid;
                                    qctab["Rs_ID_QCM_ID"] = mtl_find.qcm_id + "+" + qcData.qcd.qcd_rsid;

                                    exportData["Instrument"] = inst_find.dev_name;
                                    exportData["Control"] = mtl_find.qcm_name;
                                    // The export names the procedure by the run's code and the
                                    // instrument by dev_name, while the report rows use Rs_ID.
                                    exportData["Procedure"] = qcr.code;
                                    // Run time is written as text in the configured date-time
                                    // format, because every export column is a string.
                                    exportData["dtRun"] = qcr.qcr_dtrun.ToDateTime(QSCommonEnv.DateTimeFormat);
                                    exportData["Value"] = makeValue(qcr.qcr_result, qcd.qcd_dp.Value);
                                    exportData["Status"] = qcr.qcr_status;
                                    exportData["SD"] = makeValue(qcr.qcr_sd, qcd.qcd_dp.Value + 1);
                                    exportData["Tech"] = UserModel.FromId(qcr.qcr_user).ucode;
                                    exportData["Comment"] = concatComments(qcr.comments);
                                    dtExport.Rows.Add(exportData);

                                    double sdConv2 = 0;
                                    // sdOut is "true" when the run's SD is larger in absolute
                                    // value than the entered 2SD; with 2SD 4, a run SD of -4.5
                                    // gives true and 4 gives false. A run SD that does not parse
                                    // leaves sdOut unset.
                                    if (double.TryParse(qcr.qcr_sd.ToString(), out sdConv2))
                                    {
                                        if (Math.Abs(sdConv2) > Math.Abs(sdConv))
                                        {
                                            qctab["sdOut"] = "true";
                                        }
                                        else
                                        {
                                            qctab["sdOut"] = "false";
                                        }
                                    }
                                    qctab["AutoInc"] = tabCount++;
                                    dstReport.Tables["QCTabular"].Rows.Add(qctab);
                                }
                            }
                        }
                    }
                }
            }

            // The template comes from the format: FromQcType maps rptType to an item,
            // returnItemPath gives its file path, and Load reads it.
            crDoc = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
            try
            {
                ReportDataHelper qRpt = new ReportDataHelper();
                string filename = qRpt.returnItemPath(ReportDataHelper.FromQcType(rptType));
                crDoc.Load(filename);
            }
            catch (CrystalReportsException eReport)
            {
                // On a load failure the user sees a message and null is returned; dtExport already
                // holds this call's rows, but m_Stream keeps whatever an earlier call left there.
                MessageBox.Show("Could not load report " + eReport.Message);
                return null;
            }

            // Binding must come after every table is filled; the PDF export then renders the bound
            // data into m_Stream, and the loaded document is also returned.
            crDoc.SetDataSource(dstReport);
            m_Stream = crDoc.ExportToStream(CrystalDecisions.Shared.ExportFormatType.PortableDocFormat);

            return crDoc;
        }
        /// <summary>
        /// This is a private function that returns a list of procedures
        /// </summary>
        private DataTable returnProcList(int? inst_, int? qcm_, int res_)
        {
            // Runs the SQL from makeQuery; CreateReport reads only the rs_id column of each
            // returned row.
            DataTable dt = new DataTable();
            dt = GenericQueryModel.DtQuery(makeQuery(inst_, qcm_, res_));
            return dt;
        }
        /// <summary>
        /// This is a private function that makes a query 
        /// </summary>
        private string makeQuery(int? inst_, int? qcm_, int res_)
        {
            // With a nonzero control id the result ids defined for that control in qcdef are
            // listed, whether or not an instrument is given; with only an instrument, results come
            // from resultequate; a nonzero res_ adds an rs_id filter, so control 12 and result 7
            // end in "qcd_qcmid = 12 AND rs_id = 7".
            if (inst_ != 0 && qcm_ != 0)
            {
                if (res_ == 0)
                {
                    return "Select rs_id,rs_name from qcdef Left Join resultstatic ON rs_id = qcd_rsid Where qcd_qcmid = " + qcm_;
                }
                else
                {
                    return "Select rs_id,rs_name from qcdef Left Join resultstatic ON rs_id = qcd_rsid Where qcd_qcmid = " + qcm_ + " AND rs_id = " + res_.ToString();
                }
            }
            if (inst_ != 0 && qcm_ == 0)
            {
                if (res_ == 0)
                {
                    return "Select rs_id, rs_name from resultequate Left Join resultstatic ON rs_id = rsid Where instid = " + inst_.ToString();
                }
                else
                {
                    return "Select rs_id, rs_name from resultequate Left Join resultstatic ON rs_id = rsid Where instid = " + inst_.ToString() + " And rs_id = " + res_.ToString();
                }
            }
            if (inst_ == 0 && qcm_ != 0)
            {
                if (res_ == 0)
                {
                    return "Select rs_id,rs_name from qcdef Left Join resultstatic ON rs_id = qcd_rsid Where qcd_qcmid = " + qcm_;
                }
                else
                {
                    return "Select rs_id,rs_name from qcdef Left Join resultstatic ON rs_id = qcd_rsid Where qcd_qcmid = " + qcm_ + " AND rs_id = " + res_.ToString();
                }
            }
            // Used when both ids are 0; unlike the other queries it also returns rs_code and
            // applies no res_ filter.
            return "Select rs_id, rs_code, rs_name From resultstatic";
        }
        /// <summary>
        /// This is a private function that returns the instrument id for a control that is linked to a instrument
        /// </summary>
        private int returnInstId4Control(int id)
        {
            DataTable inst_ = new DataTable();
            // Takes qcd_instid from the first qcdef row found for the control; with no rows the
            // method returns 0.
            inst_ = GenericQueryModel.DtQuery("Select qcd_instid from qcdef Where qcd_qcmid = " + id.ToString());
            if (inst_.Rows.Count > 0)
            {
                return Convert.ToInt32(inst_.Rows[0]["qcd_instid"]);
            }
            return 0;
        }
        /// <summary>
        /// This is a private function that returns a value formatted to the given decimal places
        /// </summary>
        private string makeValue(string value_, int dp_)
        {
            // Delegates to TestHelper.returnNumericResult and keeps only its sResult text.
            return TestHelper.returnNumericResult(value_, dp_).sResult;
        }
        /// <summary>
        /// This is a private function that concats the string into a displayable string value 
        /// </summary>
        private string concatComments(List<QcCommentsDto> comments_)
        {
            // Joins comments with Environment.NewLine and adds no trailing break, so "a" and "b"
            // give "a", a newline, then "b"; an empty list gives an empty string. The test is for
            // an empty result, so an empty first comment lets the next one start the text without
            // a break.
            string rtn = string.Empty;
            foreach (QcCommentsDto cmt in comments_)
            {
                if (rtn == string.Empty)
                {
                    rtn = cmt.qcc_comment;
                    continue;
                }
                rtn += Environment.NewLine + cmt.qcc_comment;
            }
            return rtn;
        }
        /// <summary>
        /// This is a Private function that returns the control chart for the QC data
        /// </summary>
        private C1.Win.C1Chart.C1Chart setchart(QcDataDto thisqcdata, DateTime m_Start, DateTime m_End)
        {
            // The chart is built off screen; its 720 by 504 size sets the size of the bitmap that
            // CreateReport saves.
            C1.Win.C1Chart.C1Chart c1Chart1 = new C1.Win.C1Chart.C1Chart();
            c1Chart1.BackColor = Color.White;
            c1Chart1.Size = new Size(720, 504);

            C1.Win.C1Chart.ChartGroup MainGroup = c1Chart1.ChartGroups.Group0;

            MainGroup.ChartType = C1.Win.C1Chart.Chart2DTypeEnum.XYPlot;

            C1.Win.C1Chart.ChartDataSeriesCollection SL = MainGroup.ChartData.SeriesList;
            SL.Clear();
            C1.Win.C1Chart.ChartDataSeries Series1 = SL.AddNewSeries();

            //Set Axis Configuration
            C1.Win.C1Chart.Area C1Area = c1Chart1.ChartArea;
            C1.Win.C1Chart.Axis C1Axis = C1Area.AxisX;

            // X axis spans the report period as OLE Automation dates, labelled month/day/year,
            // rotated 30 degrees and starting at the period start.
            C1Axis.AnnoFormat = C1.Win.C1Chart.FormatEnum.DateShort;
            C1Axis.AnnoFormatString = "MM/dd/yyyy";
            C1Axis.AnnotationRotation = -30;
            C1Axis.AutoMinor = true;
            C1Axis.Min = m_Start.ToOADate();
            C1Axis.Max = m_End.ToOADate();
            C1Axis.Origin = C1Axis.Min;

            C1Axis = C1Area.AxisY;

            // qcd_2sd is the entered two-SD width, so sdx3 / 2 is one SD and the Y axis spans mean
            // ± 3 SD; mean 100 and 2SD 10 give 85 to 115. If 2SD does not parse, the axis range is
            // not set and sdx3 stays 0.
            double sdx3 = 0;
            double mean_ = 0;
            double.TryParse(thisqcdata.qcd.qcd_mean, out mean_);
            if (double.TryParse(thisqcdata.qcd.qcd_2sd, out sdx3))
            {
                C1Axis.Min = mean_ - (sdx3 / 2 * 3);
                C1Axis.Max = mean_ + (sdx3 / 2 * 3);
            }

            // Arrays are sized for every run and filled only with runs whose status is not "O",
            // then shrunk to the count kept; a result that does not parse keeps the default 0.
            DateTime[] dateData = new DateTime[thisqcdata.qcdataList.Count];
            double[] data1 = new double[thisqcdata.qcdataList.Count];

            int count_ = 0;
            foreach (QcResultsDto val in thisqcdata.qcdataList)
            {
                if (val.qcr_status == "O") { continue; }
                dateData[count_] = val.qcr_dtrun;
                double conv = 0;
                if (double.TryParse(val.qcr_result, out conv))
                {
                    data1[count_] = conv;
                }
                count_++;
            }
            Array.Resize(ref dateData, count_);
            Array.Resize(ref data1, count_);
            // If every run was omitted there is nothing to plot, and null is returned before any
            // series gets data.
            if (dateData.Length == 0) { return null; }
            Series1.X.CopyDataIn(dateData);
            Series1.Y.CopyDataIn(data1);
            Series1.LineStyle.Pattern = C1.Win.C1Chart.LinePatternEnum.Solid;
            Series1.LineStyle.Color = Color.DarkBlue;
            Series1.SymbolStyle.Color = Color.DarkBlue;

            C1.Win.C1Chart.Area myArea = c1Chart1.ChartArea;
            myArea.AxisX.Text = "Run Date";
            myArea.AxisY.Text = "Values";

            // Series 2 to 5 are horizontal reference lines drawn from the day before the period
            // start to the day after its end, so they reach both edges of the X axis.
            C1.Win.C1Chart.ChartDataSeries Series2 = new C1.Win.C1Chart.ChartDataSeries();
            c1Chart1.ChartGroups.Group0.ChartData.SeriesList.Add(Series2);

            DateTime[] dateData2 = new DateTime[2];
            double[] data2 = new double[2];

            dateData2[0] = m_Start.AddDays(-1);
            dateData2[1] = m_End.AddDays(+1);

            // Dashed black line at the entered mean.
            data2[0] = mean_;
            data2[1] = mean_;

            Series2.X.CopyDataIn(dateData2);
            Series2.Y.CopyDataIn(data2);
            Series2.LineStyle.Color = Color.Black;
            Series2.LineStyle.Thickness = 2;
            Series2.LineStyle.Pattern = C1.Win.C1Chart.LinePatternEnum.Dash;

            C1.Win.C1Chart.ChartDataSeries Series3 = new C1.Win.C1Chart.ChartDataSeries();
            c1Chart1.ChartGroups.Group0.ChartData.SeriesList.Add(Series3);

            // Gray dashed lines at mean minus and plus 2 SD, for example 90 and 110 for mean 100
            // and 2SD 10.
            data2[0] = mean_ - ((sdx3 / 2) * 2);
            data2[1] = mean_ - ((sdx3 / 2) * 2);

            Series3.X.CopyDataIn(dateData2);
            Series3.Y.CopyDataIn(data2);
            Series3.LineStyle.Color = Color.Gray;
            Series3.LineStyle.Pattern = C1.Win.C1Chart.LinePatternEnum.Dash;

            C1.Win.C1Chart.ChartDataSeries Series4 = new C1.Win.C1Chart.ChartDataSeries();
            c1Chart1.ChartGroups.Group0.ChartData.SeriesList.Add(Series4);

            data2[0] = mean_ + ((sdx3 / 2) * 2);
            data2[1] = mean_ + ((sdx3 / 2) * 2);

            Series4.X.CopyDataIn(dateData2);
            Series4.Y.CopyDataIn(data2);
            Series4.LineStyle.Color = Color.Gray;
            Series4.LineStyle.Pattern = C1.Win.C1Chart.LinePatternEnum.Dash;

            C1.Win.C1Chart.ChartDataSeries Series5 = new C1.Win.C1Chart.ChartDataSeries();
            c1Chart1.ChartGroups.Group0.ChartData.SeriesList.Add(Series5);

            // The legend line at mean plus 3 SD matches the Y axis maximum set above when 2SD
            // parsed.
            data2[0] = mean_ + ((sdx3 / 2) * 3);
            data2[1] = mean_ + ((sdx3 / 2) * 3);

            Series5.X.CopyDataIn(dateData2);
            Series5.Y.CopyDataIn(data2);
            Series5.LineStyle.Color = Color.DarkBlue;
            Series5.LineStyle.Pattern = C1.Win.C1Chart.LinePatternEnum.DashDotDot;
            Series5.Label = "3 sd";
            Series5.LegendEntry = true;

            Font ax_ = new Font("Arial", 8);
            Font ay_ = new Font("Arial", 6);
            myArea.AxisX.Font = ay_;
            myArea.AxisY.Font = ax_;
            myArea.AxisX.ForeColor = Color.Black;
            myArea.AxisY.ForeColor = Color.Black;
            C1.Win.C1Chart.Style ax = myArea.Style;
            ax.ForeColor = Color.White;
            ax.GradientStyle = C1.Win.C1Chart.GradientStyleEnum.None;
            c1Chart1.ColorGeneration = C1.Win.C1Chart.ColorGeneration.StandardColors;
            return c1Chart1;
        }
    }
}
