/*
 * Loads, summarises and saves quality-control results for one control material and instrument. The
 * readers query qcresults for a date window and turn the rows into result objects: readQCData adds
 * Westgard violations and comments, then a population mean and SD, and readQCDataCondensed builds
 * a grid of run times by result code. The writers update a point's or a run's status, insert or
 * update a full result row, and then pass the comments to QcCommentsModel on the same database
 * proxy. Each public method opens and disposes its own MySqlClientProxy, and every query clears
 * the proxy's parameters before adding its own.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using MySqlClient;
using System.Windows.Forms;
using xLab.Enums;
using prineTia.Framework;
using xLab.BsModel;

namespace xLab.Common
{
    public class QcResultsModel
    {
        /// <summary>
        /// Returns the results for one material, instrument and result id with qcr_dtrun between
        /// dtStart and dtEnd inclusive, in run order. Returns null when QcDefModel finds no
        /// definition in effect at dtStart. Because that check comes after the rows are read, the
        /// database work is done before the null return.
        /// </summary>
        public static QcDataDto readQCData(int qcmid, int instid, int rsid, DateTime dtStart, DateTime dtEnd,bool excludeOmit = false)
        {

            using (MySqlClientProxy dbSQL = new MySqlClientProxy())
            {
                QcDataDto dto = new QcDataDto();

                string query = @"
Select * from qcresults 
Where qcr_qcmid=@Qcmid 
And qcr_instid=@Instid 
And qcr_rsid=@Rsid 
And (qcr_dtrun >=@Start 
And qcr_dtrun <= @End) 
Order By qcr_dtrun";

                dbSQL.ClearParameters();
                dbSQL.AddWithValue("@Qcmid", qcmid, eStringAfiOptions.KeepAsInty);
                dbSQL.AddWithValue("@Instid", instid, eStringAfiOptions.KeepAsInty);
                dbSQL.AddWithValue("@Rsid", rsid, eStringAfiOptions.KeepAsInty);
                dbSQL.AddWithValue("@Start", dtStart, eStringAfiOptions.KeepAsInty);
                dbSQL.AddWithValue("@End", dtEnd, eStringAfiOptions.KeepAsInty);
                
                DataTable dt = dbSQL.DtQuery(query);

                foreach (DataRow row in dt.Rows)
                {
                    // Rows with status "O" are dropped before they reach qcdataList, so when
                    // excludeOmit is set they also count toward neither n nor the mean and SD.
                    if (excludeOmit && row["qcr_status"].ToString() == "O") continue;

                    QcResultsDto tempDto = new QcResultsDto();
                    tempDto.qcr_id = row.ToInt("qcr_id");
                    tempDto.qcr_dtrun = row.DbToDateTime("qcr_dtrun");
                    tempDto.qcr_result = row.ToDbString("qcr_result");
                    tempDto.qcr_user = row.ToInt("qcr_user");
                    tempDto.qcr_sd = row.ToDbString("qcr_sd");
                    tempDto.qcr_status = row.ToDbString("qcr_status");
                    tempDto.qcr_rsid = row.ToInt("qcr_rsid");

                    double res = 0;
                    double qcSD = 0;

                    // A result or SD that does not parse stays 0; the SD value, parsed or 0, is
                    // what is passed to the Westgard check below.
                    double.TryParse(tempDto.qcr_result, out res);
                    double.TryParse(tempDto.qcr_sd, out qcSD);
                    List<string> outlist = QcWestgardModel.getViolationWG(tempDto.qcr_dtrun,qcmid, instid, tempDto.qcr_rsid, qcSD);
                    string violation = string.Empty;
                    // Violation codes are joined with single spaces, so ["1-2s", "2-2s"] becomes
                    // "1-2s 2-2s"; an empty list leaves qcr_wgviol as an empty string.
                    if (outlist.Count > 0)
                    {
                        foreach (string strWG in outlist)
                        {
                            if (string.IsNullOrWhiteSpace(violation))
                                violation = strWG;
                            else
                                violation = violation+ " " + strWG;

                        }
                    }
                    tempDto.qcr_wgviol = violation;

                    // Comments are read as of DateTime.Now rather than the run time.
                    List<QcCommentsDto> comlist = QcCommentsModel.ReadComments(tempDto.qcr_id, QACommentType.QcResult, DateTime.Now);
                    foreach (QcCommentsDto thisDto in comlist)
                    {
                        tempDto.comments.Add(thisDto);
                    }

                    dto.qcdataList.Add(tempDto);

                }


                // n counts every kept row, including rows whose result is not numeric, so n can be
                // larger than the number of values used for the mean and SD.
                dto.n = dto.qcdataList.Count;        

                List<QcDefDto> llDTO = QcDefModel.FromControlResultInstrument(qcmid, rsid, instid);

                // The definition is chosen by the start of the window only, not by each row's run
                // date.
                QcDefDto lDTO = QcDefModel.Effective(dtStart, llDTO);
                if (lDTO == null)
                    return null;
                dto.qcd = lDTO;


                calculateQCMean(dto);

                calculateQCsd(dto);
            

                return dto;
            }
        }


        /// <summary>
        /// Averages the results that parse as numbers. When fewer than two rows exist, or fewer
        /// than two of them parse, mean is left unchanged.
        /// </summary>
        private static void calculateQCMean(QcDataDto qcData)
        {
            if (qcData.qcdataList.Count < 2)
                return;
            List<double> mean = new List<double>();

            foreach (QcResultsDto qcr in qcData.qcdataList)
            {
                double d;
                if (double.TryParse(qcr.qcr_result, out d))
                    mean.Add(d);
            }

            if (mean.Count > 1)
                qcData.mean = mean.Average();
        }

        /// <summary>
        /// Population standard deviation computed as sqrt(mean of squares − square of mean). For
        /// example, results 2 and 4 give avg 3, squares summing to 20, n1 = 10, and sqrt(10 − 9) =
        /// 1. Values below 0.00001 are set to exactly 0.
        /// </summary>
        private static void calculateQCsd(QcDataDto qcData)
        {
            List<double> sd = new List<double>();
            double d,avg;
           
            double cummulative = 0;

            if (qcData.qcdataList.Count < 2)
            {
                qcData.sd = 0;
                return;
            }

            foreach (QcResultsDto qcr in qcData.qcdataList)
            {
                if (double.TryParse(qcr.qcr_result, out d))
                    sd.Add(d);
            }
            // When fewer than two results parse, sd keeps its earlier value instead of being reset
            // to 0.
            if (sd.Count > 1)
            {
                avg = sd.Average();
                foreach (double d1 in sd)
                {
                    cummulative = cummulative + d1 * d1;
                }
                double n1 = cummulative / sd.Count;

                // Rounding can make n1 - avg*avg slightly negative for values that are nearly
                // equal, so the difference is clamped at zero before the square root.
                qcData.sd = Math.Sqrt(Math.Max(0, n1 - avg * avg));
                if (qcData.sd < 0.00001)
                    qcData.sd = 0;

            }
        }


      
        /// <summary>
        /// Finds the QC definition in effect at pointDate and returns, through sd, the value minus
        /// that definition's mean. For example, value "105" with qcd_mean "100" gives 5. Returns
        /// false when no definition applies or value is not numeric. An unparseable qcd_mean is
        /// treated as 0.
        /// </summary>
        public static bool getQCSD(DateTime pointDate, int? qcm, int? qcinst, int? qcrsid, string value,out double sd,out QcDefDto thisQCD)
        {
            List<QcDefDto> llDTO = QcDefModel.FromControlResultInstrument(qcm, qcrsid, qcinst);
            thisQCD = QcDefModel.Effective(pointDate, llDTO);
            sd = 0;
            double cl = 0;
            double mean = 0;
            if (thisQCD == null)
                return false;
            if (!double.TryParse(value, out cl))
                return false;
            double.TryParse(thisQCD.qcd_mean, out mean);
            sd = cl - mean;

            return true;
        }

      

       

        /// <summary>
        /// Builds a table of runs against result codes: one column for each code defined for the
        /// material and instrument, and one row for each distinct run time in the window. Every
        /// cell holds the displayable result, or an empty placeholder when that code was not run at
        /// that time.
        /// </summary>
        public static QcCondensedDto readQCDataCondensed(QcMaterialDto qcMaterial, int instid, DateTime dtStart, DateTime dtEnd)
        {

            using (MySqlClientProxy dbSQL = new MySqlClientProxy())
            {
                QcCondensedDto qcdto = new QcCondensedDto();
                
                DateTimeHandler dth = new DateTimeHandler();
                int? qcmid = qcMaterial.qcm_id;
                InstrumentDto inst = InstrumentModel.ReadInstrument(instid);

                dbSQL.ClearParameters();

               // Column list: the result codes that have a qcdef entry for this material and
               // instrument.
               string query = @"
SELECT 
    rs_code, rs_id 
FROM 
    qcdef 
LEFT JOIN 
    resultstatic ON rs_id = qcd_rsid
WHERE 
    qcd_qcmid = @QcM
AND 
    qcd_instid = @Inst
";

                dbSQL.ClearParameters();
                dbSQL.SetAndAdd("@QcM", qcmid, dbSQL);
                dbSQL.SetAndAdd("@Inst", instid, dbSQL);
                DataTable thistable = dbSQL.DtQuery(query);

          // Every result in the window whose result id, material and instrument match a
          // definition. The WHERE conditions on qcr_ columns drop rows where the qcresults join
          // found nothing.
          query = @"
SELECT 
    * 
FROM 
    qcdef 
LEFT JOIN 
    resultstatic ON rs_id = qcd_rsid
LEFT JOIN 
    qcresults ON qcr_rsid = qcd_rsid 
WHERE  
    qcd_qcmid = @QcM 
AND 
    qcr_qcmid = qcd_qcmid
AND 
    qcd_instid = @Inst
AND
    qcr_instid = qcd_instid
AND
    qcr_dtrun >= @DtStart 
AND 
    qcr_dtrun <= @DtEnd
AND 
    qcr_dtrun IS NOT NULL 
ORDER BY 
    qcr_dtrun
";

                dbSQL.ClearParameters();
                dbSQL.SetAndAdd("@QcM", qcmid, dbSQL);
                dbSQL.SetAndAdd("@Inst", instid, dbSQL);
                dbSQL.SetAndAdd("@DtStart", dth.returnDBDateTime(dtStart), dbSQL);
                dbSQL.SetAndAdd("@DtEnd", dth.returnDBDateTime(dtEnd), dbSQL);

                DataTable dt = dbSQL.DtQuery(query);

                // GROUP BY gives each run time once, and this list drives the run numbering.
                query = @"
SELECT 
    qcr_dtrun 
FROM 
    qcdef 
LEFT JOIN 
    resultstatic ON rs_id = qcd_rsid 
LEFT JOIN 
    qcresults ON qcr_rsid = qcd_rsid 
WHERE 
    qcd_qcmid = @QcM
AND 
    qcr_qcmid = qcd_qcmid 
AND 
    qcd_instid = @Inst
AND 
    qcr_instid = qcd_instid
And 
    qcr_dtrun >= @DtStart
And 
    qcr_dtrun <= @DtEnd 
AND 
    qcr_dtrun IS NOT NULL 
GROUP By 
    qcr_dtrun 
ORDER BY 
    qcr_dtrun";

                dbSQL.ClearParameters();
                dbSQL.SetAndAdd("@QcM", qcmid, dbSQL);
                dbSQL.SetAndAdd("@Inst", instid, dbSQL);
                dbSQL.SetAndAdd("@DtStart", dth.returnDBDateTime(dtStart), dbSQL);
                dbSQL.SetAndAdd("@DtEnd", dth.returnDBDateTime(dtEnd), dbSQL);


                DataTable dt2 = dbSQL.DtQuery(query);
                                

                foreach (DataRow row in thistable.Rows)
                {
                   QcCodesDto codeDTO = new QcCodesDto();
                    codeDTO.code = row.ToDbString("rs_code");
                    codeDTO.id = row.ToInt("rs_id");
                    qcdto.codes.Add(codeDTO);
                }

                // Runs are numbered 1, 2, 3… in time order within this window only, so the numbers
                // change if the window changes.
                Int32 runNum = 1;
                TestHelper thlp = new TestHelper();
                foreach (DataRow row2 in dt2.Rows)
                {
                    QcRunsDto runDto = new QcRunsDto();
                    runDto.runDT = row2.DbToDateTime("qcr_dtRun");
                    runDto.runNum = runNum++;
                    // Run comments are looked up by run time with id 0, not by a result id.
                    List<QcCommentsDto> comlist = QcCommentsModel.ReadComments(0, QACommentType.QcRun,runDto.runDT) ;
                    foreach(QcCommentsDto thisDto in comlist)
                        runDto.comments.Add(thisDto);
                    foreach (DataRow codeRow in thistable.Rows)
                    {
                        // Matches the cell on both run time and result id. Only the first match is
                        // used when several rows share both.
                        string filter = string.Format("qcr_dtrun='{0}' AND qcr_rsid={1}", row2["qcr_dtrun"], codeRow["rs_id"]);

                        DataRow[] results = dt.Select(filter);
                        QcResultsDto tempDto = new QcResultsDto();


                        if (results.Length==0)
                        {
                            tempDto.qcr_result = string.Empty;
                            tempDto.qcr_status = string.Empty;
                        }
                        else
                        {
                            
                            tempDto.qcr_id = results[0].ToInt("qcr_id");
                            tempDto.qcr_dtrun = results[0].DbToDateTime("qcr_dtrun");
                            // The raw stored result is formatted for display using the material's
                            // facility and the instrument's device id.
                            ResultInfo result=  ResultInfo.returnDisplayableResult(codeRow["rs_id"] as int?, results[0]["qcr_result"].ToString(), string.Empty,
                                qcMaterial.facility, inst.inst_devid);
                            tempDto.qcr_result = result.sResult;
                            tempDto.qcr_wgviol = results[0].ToDbString("qcr_wgviol");
                            tempDto.qcr_user = results[0].ToInt("qcr_user");
                            tempDto.qcr_sd = results[0].ToDbString("qcr_sd");
                            tempDto.qcr_status = results[0].ToDbString("qcr_status");
                            tempDto.status = eStatus.EditDB;

                        }
                        tempDto.code = codeRow.ToDbString("rs_code");
                        runDto.values.Add(tempDto);
                    }//forleach columns qc

                    qcdto.runs.Add(runDto);

                }


                return qcdto;
            }//using proxy
        }//readQC

       
        /// <summary>
        /// Saves only the status of one point, by qcr_id. Comments are written on the same proxy
        /// only after the update succeeds; if it fails, false is returned and no comments are
        /// written.
        /// </summary>
        public static bool writeQCPoint(QcResultsDto thispoint)
        {
            using (MySqlClientProxy dbSQL = new MySqlClientProxy())
            {
                string query = "Update qcresults set qcr_status = @Status Where qcr_id=@Idx";

                dbSQL.ClearParameters();
                dbSQL.AddWithValue("@Status", thispoint.qcr_status, eStringAfiOptions.KeepAsInty);
                dbSQL.AddWithValue("@Idx", thispoint.qcr_id, eStringAfiOptions.KeepAsInty);


                if (dbSQL.Update(query))
                    QcCommentsModel.writeQCComment(thispoint.comments, dbSQL, QACommentType.QcResult);
                else
                    return false;
                return true;
            }
        }//writeQCPoint
      
        /// <summary>
        /// Gives every result in the run the run's status. The run's comments are written once for
        /// each value in the loop, and true is returned once the loop ends without checking the
        /// updates.
        /// </summary>
        public static bool writeQCValue(QcRunsDto thisRun)
        {
            using (MySqlClientProxy dbSQL = new MySqlClientProxy())
            {
                foreach (QcResultsDto thisResult in thisRun.values)
                {
                    dbSQL.ClearParameters();
                  string  query = "Update qcresults set qcr_status=@Status Where qcr_id=@Idx";
                    dbSQL.AddWithValue("@Status", thisRun.status, eStringAfiOptions.KeepAsInty);
                    dbSQL.AddWithValue("@Idx", thisResult.qcr_id, eStringAfiOptions.KeepAsInty);
                    dbSQL.Update(query);
                    QcCommentsModel.writeQCComment(thisRun.comments, dbSQL, QACommentType.QcRun);

                }
                return true;
            }

        }
        public static bool saveQCR(QcResultsDto localQCR)
        {
            using (MySqlClientProxy dbSQL = new MySqlClientProxy())
            {


                // A successful insert or update sets status to EditDB, so saving the same object
                // again does nothing. Delete and any other status return true without touching the
                // database.
                switch (localQCR.status)
                {
                    case eStatus.New:
                        localQCR.qcr_id = dbSQL.Insert(setupQCRQuery(localQCR, dbSQL, "Insert Into qcresults ", true));
                        // A negative id from Insert is taken as failure. The object's qcr_id still
                        // holds that negative value afterwards.
                        if (localQCR.qcr_id < 0)
                            return false;
                        localQCR.status = eStatus.EditDB;
                        QcCommentsModel.saveQCComments(localQCR, dbSQL);
                        break;
                    case eStatus.Updated:
                        if (!dbSQL.Update(setupQCRQuery(localQCR, dbSQL, "Update qcresults ", false)))
                            return false;
                        localQCR.status = eStatus.EditDB;
                        QcCommentsModel.saveQCComments(localQCR, dbSQL);
                        break;
                    case eStatus.Delete:
                        break;
                }
                return true;
            }
        }


        private static string setupQCRQuery(QcResultsDto thisQCR, MySqlClientProxy dbSQL, string query, Boolean newflag)
        {
            dbSQL.ClearParameters();
            query = String.Format("{0} Set qcr_qcmid = @Qmid,", query);
            query = String.Format("{0} qcr_instid = @Instid,", query);
            query = String.Format("{0} qcr_rsid = @Rsid,", query);
            query = String.Format("{0} qcr_dtrun = @DTrun,", query);
            query = String.Format("{0} qcr_status = @Status,", query);
            query = String.Format("{0} qcr_result = @Result,", query);
            query = String.Format("{0} qcr_wgviol = @WGviol,", query);
            query = String.Format("{0} qcr_sd = @Sd,", query);
            query = String.Format("{0} qcr_user = @User", query);
            if (!newflag)
                query = String.Format("{0} Where qcr_id = @QCRID", query);

            dbSQL.AddWithValue("@Qmid", thisQCR.qcr_qcmid, eStringAfiOptions.KeepAsInty);
            dbSQL.AddWithValue("@Instid", thisQCR.qcr_instid, eStringAfiOptions.KeepAsInty);
            dbSQL.AddWithValue("@Rsid", thisQCR.qcr_rsid, eStringAfiOptions.KeepAsInty);
            dbSQL.AddWithValue("@DTrun", thisQCR.qcr_dtrun, eStringAfiOptions.KeepAsInty);
            dbSQL.AddWithValue("@Status", thisQCR.qcr_status, eStringAfiOptions.KeepAsInty);
            dbSQL.AddWithValue("@Result", thisQCR.qcr_result, eStringAfiOptions.KeepAsInty);
            dbSQL.AddWithValue("@WGviol", thisQCR.qcr_wgviol, eStringAfiOptions.KeepAsInty);
            dbSQL.AddWithValue("@sd", thisQCR.qcr_sd, eStringAfiOptions.KeepAsInty);
            dbSQL.AddWithValue("@User", thisQCR.qcr_user, eStringAfiOptions.KeepAsInty);
            dbSQL.AddWithValue("@QCRID", thisQCR.qcr_id, eStringAfiOptions.KeepAsInty);
            return query;

        }



    }
}//namespace
