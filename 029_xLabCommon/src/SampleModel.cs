/*
 * Loads, edits and saves lab samples (accessions) together with their orders, results, containers,
 * cups and output lists. Reads run one joined query into a DataTable, and Initialize groups its
 * rows by s_id into SampleDto graphs, with eModelFlags choosing which child lists are filled.
 * Edits such as adding or removing an order or switching reference lab only change the in-memory
 * graph, marking each item's Status as New, Update or Delete. Saving goes through UpdateSample: it
 * recomputes cup, order and sample statuses, then InsertOrUpdate writes the sample row under an
 * accession lock and UpdateChildren writes each child collection by its Status. Most database
 * methods open their own MySqlClientProxy, clear its parameters before binding new ones, and log
 * exceptions, returning an empty DTO, null, -1, false or true instead of throwing.
 */
using System;
using System.Data;
using System.Linq;
using System.Collections.Generic;
using MySqlClient;
using prineTia.Framework;
using Newtonsoft.Json.Linq;
using xLab.Enums;
using xLab.Types;

namespace xLab.Common
{
    /// <summary>
    /// Nearly every member is static; an instance is only created inside Initialize and
    /// PreviousResults, where Model.Init builds a SampleDto from one DataRow.
    /// </summary>
    public class SampleModel
    {
        public SampleDto Dto { get; set; }
        private List<SampleDto> Samples = new List<SampleDto>();
        /// <summary>
        /// Initialize returns this list from the SampleModel instance it creates, and that instance
        /// starts with an empty list.
        /// </summary>
        public List<SampleDto> lDto { get; set; } = new List<SampleDto>();

        /// <summary>
        /// Maps the named samples columns of one row onto a new SampleDto, reading id-like columns
        /// as ints with the extra true argument and dates through DbToDateTime. Status is set to
        /// NoChange so a sample that was only read is not written back by InsertOrUpdate.
        /// </summary>
        private SampleDto create(DataRow dr)
        {
            var sample = new SampleDto
            {
                s_id = dr.ToInt("s_id", true),
                s_accno = dr.ToDbString("s_accno"),
                s_dtcreate = dr.DbToDateTime("s_dtcreate"),
                s_bycreated = dr.ToInt("s_bycreated", true),
                s_dtordered = dr.DbToDateTime("s_dtordered"),
                s_byordered = dr.ToInt("s_byordered", true),
                s_dtcollected = dr.DbToDateTime("s_dtcollected"),
                s_bycollected = dr.ToInt("s_bycollected", true),
                s_collected = dr.ToBool("s_collected"),
                s_dtreceived = dr.DbToDateTime("s_dtreceived"),
                s_byreceived = dr.ToInt("s_byreceived", true),
                s_fasting = dr.ToBool("s_fasting"),
                s_orderphysician = dr.ToInt("s_orderphysician", true),
                s_orderlocation = dr.ToInt("s_orderlocation", true),
                s_visit = dr.ToDbString("s_visit"),
                s_vol = dr.ToDecimal("s_vol"),
                s_volunit = dr.ToDbString("s_volunit"),
                s_comments = dr.ToDbString("s_comments"),
                s_status = dr.ToDbString("s_status"),
                s_billed = dr.ToBool("s_billed"),
                s_placersample = dr.ToDbString("s_placersample"),
                s_fillersample = dr.ToDbString("s_fillersample"),
                s_hostid = dr.ToInt("s_hostid", true),
                s_clientUid = dr.ToDbString("s_clientUid"),
                s_reviewed = dr.ToBool("s_reviewed"),
                s_reviewedby = dr.ToInt("s_reviewedby", true),
                Status = eStatus.NoChange
            };
            return sample;
        }
       
        /// <summary>
        /// Turns the rows of a joined sample query into SampleDtos, one per distinct s_id. Each
        /// sample's own fields come from its first row; the flags then decide which child
        /// collections are loaded, some from other rows of the same table and some through further
        /// model reads.
        /// </summary>
        public static List<SampleDto> Initialize(DataTable dtSamples, eModelFlags flags)
        {
            var Model = new SampleModel();
            // The joins repeat a sample once per child row, so ids are collapsed. Anonymous types
            // compare by value, so rows for s_id 5 three times and s_id 8 twice give the list [5,
            // 8]. Rows with a null s_id are dropped first.
            var Samples = (from p in dtSamples.AsEnumerable()
                where p.Field<int?>("s_id") != null
                select new{sid=p.Field<int?>("s_id")}).ToList().Distinct().ToList();
            // A table with no sample ids yields an empty list without creating any child reads.
            if(Samples.Count==0) return new List<SampleDto>();

            foreach (var sample in Samples)
            {
                // Every sid here came from this table, so the filter matches at least one row and
                // CopyToDataTable, which throws on an empty sequence, has something to copy.
                var dtSample = dtSamples.AsEnumerable().Where(s => s.Field<int?>("s_id") == sample.sid).Distinct(new DataRowComparer("s_id")).CopyToDataTable();
                var dto = Model.Init(dtSample.Rows[0]);
                // Attachments are read for every sample; the Attachments flag is only passed on as
                // the second argument.
                dto.SamplePdf.AddRange(SamplePdfModel.Read(dto.s_accno,flags.HasFlag(eModelFlags.Attachments)));
                if(flags.HasFlag(eModelFlags.Icd)) dto.sampleIcds.AddRange(SampleIcdModel.Read(dto.s_id));
                if (flags.HasFlag(eModelFlags.CopyTo))
                {
                    // Copy-to physicians come from rows of this sample whose x_docid is set,
                    // collapsed the same way as the sample ids, so each doctor is looked up once.
                    var ids = (from p in dtSamples.AsEnumerable()
                        where (p.Field<int?>("x_docid") != null && p.Field<int?>("x_sid") == sample.sid)
                        select new {pyid = p.Field<int?>("x_docid")}).ToList().Distinct().ToList();
                    foreach (var id in ids)
                    {
                        dto.copyTo.Add(PhysicianModel.FromId(id.pyid,false));
                    }
                }

                // AOE answers are read for every sample regardless of flags.
                dto.SampleAoe.AddRange( ReadSampleAoe(dto.s_id));

                // sample.sid is never null here because null ids were filtered out when the list
                // was built.
                if (flags.HasFlag(eModelFlags.SoList)) dto.soutList.AddRange(SoutListModel.Read(sample.sid.Value, null, true));

                if (flags.HasFlag(eModelFlags.Results))
                {
                    DataTable dtResults = new DataTable();
                    // Result rows are taken from every row of the table that has an r_id, without
                    // a filter on s_id, and are collapsed by r_id. The Any check is needed because
                    // CopyToDataTable throws on an empty sequence.
                    var ResultEnumerable = dtSamples.AsEnumerable().Where(s => s.Field<int?>("r_id") != null).Distinct(new DataRowComparer("r_id"));
                    if (ResultEnumerable.Any())
                    {
                        dtResults = ResultEnumerable.CopyToDataTable();
                        dto.resultList.AddRange(DResultsModel.Initialize(dtResults));
                    }
                }
                if (flags.HasFlag(eModelFlags.Medications))
                {
                    dto.SampleMedications = SampleMedicationsModel.FromSample(dto);
                }
                if (flags.HasFlag(eModelFlags.OoList)) dto.ooutList.AddRange(OOutListModel.ReadBySid(dto.s_id));
                if (flags.HasFlag(eModelFlags.Orders))
                {
                    DataTable dtOrders = new DataTable();
                    // Order rows are filtered to this sample but not de-duplicated, so
                    // OrderModel.Initialize receives every joined row of each order and the same
                    // flags.
                    var OrderEnumerable =
                        dtSamples.AsEnumerable().Where(s => s.Field<int?>("o_id") != null && s.Field<int?>("s_id") == sample.sid);
                    if (OrderEnumerable.Any())
                    {
                        dtOrders = OrderEnumerable.CopyToDataTable();
                        dto.SampleOrders.AddRange(OrderModel.Initialize(dtOrders,flags));
                    }
                }

                if (flags.HasFlag(eModelFlags.Panels))
                {
                    // Panels, cups and medications receive the dto as filled so far, so the cup
                    // step runs after orders and results have been added.
                    dto.panels.AddRange(SamplePanelsModel.FromSample(dto));
                }

                if (flags.HasFlag(eModelFlags.Cups))
                {
                    dto.cuplist.AddRange(CupModel.Initialize(dto));
                }
              
            }

            return Model.lDto;
        }
        /// <summary>
        /// Looks up the sample by accession and, when found, reads it again through Read with only
        /// the Attachments flag set. A scalar below 1 or any exception gives an empty SampleDto.
        /// </summary>
        public static SampleDto ReadSampleAttachments(string accno_)
        {
            DataBaseStatus dbStatus = new DataBaseStatus();
            try
            {
                using (var dbSQL = new MySqlClientProxy())
                {
                    var sQuery = $@"
SELECT s.*
FROM samples s

WHERE s_accno = @Accno";
                    dbSQL.ClearParameters();
                    dbSQL.SetAndAdd("@Accno", accno_, dbSQL);
                    var sid = dbSQL.GetScalarInt(sQuery);
                    if (sid < 1) return new SampleDto();

                    // Read builds the full joined query by s_id, so this path costs a second round
                    // trip after the accession lookup.
                    return Read(sid,eModelFlags.Attachments);
                   
                }

            }
            catch (Exception ex)
            {

                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "SampleModel-Read", ex.Message);
                dbStatus.Status = eDbStatus.Error;
                dbStatus.Message = $@"SampleModel-Read, {ex.Message}";
                return new SampleDto();
            }
            finally
            {

            }

        }
        /// <summary>
        /// An order entry for the container export that carries only a test id plus the container
        /// row it uses.
        /// </summary>
        public class LorvoLixOrders : OrderDtoType
        {
            public SampleContainerDto container;
        }

        /// <summary>
        /// One accession and the open orders with their containers found for it.
        /// </summary>
        public class LorvoLixSampleContainerList
        {
            public string accno;
            public List<LorvoLixOrders> orders=new List<LorvoLixOrders>();
        }

        /// <summary>
        /// Builds one list entry per accession in the JSON array, each holding the open ("O")
        /// orders of that sample with the container row joined to each order. All accessions are
        /// bound as separate parameters in one IN query, and the rows are then split back per
        /// accession in memory.
        /// </summary>
        public static List<LorvoLixSampleContainerList> LorvoLixContainers4Accessions(JArray samples)
        {
            List<LorvoLixSampleContainerList> LIST = new List<LorvoLixSampleContainerList>();
            // An empty array returns before a connection is opened, which also keeps the IN clause
            // from being built with no parameters.
            if (samples.Count < 1) return new List<LorvoLixSampleContainerList>();
            
            try
            {
                using (var dbSQL = new MySqlClientProxy())
                {
                    var sQuery = $@"
SELECT
s.s_accno, o.*, c.*
FROM samples s
LEFT JOIN orders o ON o.o_sid = s.s_id
LEFT JOIN container c ON c.cont_idx = o.o_containerid";
                    var sIn = string.Empty;
                    var paramIndex = 0;
                    dbSQL.ClearParameters();
                    // Each array element gets its own numbered parameter; for ["A1","B2"] the
                    // clause becomes WHERE s.s_accno IN(@Accno0,@Accno1). The first element opens
                    // the clause and later ones are appended with a comma.
                    foreach (var sample in samples.Children())
                    {
                        var paramName = $"@Accno{paramIndex++}";
                        dbSQL.SetAndAdd(paramName, sample.ToString(), dbSQL);
                        if(string.IsNullOrWhiteSpace(sIn)) sIn = $@"WHERE s.s_accno IN({paramName}";
                        else sIn = $@"{sIn},{paramName}";
                    }

                    // The extra condition on o.o_status also removes samples that have no order at
                    // all, because the left-joined NULL status never equals 'O'.
                    sIn += ") AND o.o_status = 'O'";
                    sQuery = sQuery + " " + sIn;
                    var rows = dbSQL.DtQuery(sQuery);
                    foreach (var sample in samples.Children())
                    {
                        // DataTable.Select takes a filter expression, so single quotes in the
                        // accession are doubled to keep the literal intact; O'B becomes 'O''B'.
                        var accnoRows = rows.Select($@"s_accno = '{sample.ToString().Replace("'", "''")}'");
                        LorvoLixSampleContainerList thisList = new LorvoLixSampleContainerList();
                        // An accession with no matching rows still gets an entry, with an empty
                        // orders list, so the output keeps one entry per input element in input
                        // order.
                        thisList.accno = sample.ToString();
                        foreach (var accnoRow in accnoRows)
                        {
                            var container = new SampleContainerModel();
                            container.Init(accnoRow);
                            LorvoLixOrders thisOrder = new LorvoLixOrders();
                            // Only the test id is copied from the order columns; the other
                            // OrderDtoType fields stay at their defaults.
                            thisOrder.o_testid = accnoRow.ToInt("o_testid", true);
                            thisOrder.container = container.Dto;
                            thisList.orders.Add(thisOrder);
                        }
                        LIST.Add(thisList);
                            
                    }

                    return LIST;

                }

            }
            catch (Exception ex)
            {

                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "SampleModel-Read", ex.Message);
                // Any failure during the query or the mapping drops the whole result and returns
                // an empty list rather than a partial one.
                return new List<LorvoLixSampleContainerList>();
            }
            finally
            {

            }

        }

        /// <summary>
        /// Reads one sample by accession through the same joined query that Read uses, here also
        /// joining soutlist and ooutlist rows, and passes the rows to Initialize with the caller's
        /// flags. An unknown accession or an error gives an empty SampleDto.
        /// </summary>
        public static SampleDto FromAccession(string accno_,eModelFlags flags)
        {
            DataBaseStatus dbStatus = new DataBaseStatus();
            try
            {
                using (var dbSQL = new MySqlClientProxy())
                {
                    var dto = new SampleDto();
                    // The left joins fan out to one row per combination of child rows; Initialize
                    // relies on this by collapsing rows by s_id, r_id and x_docid. The ORDER BY
                    // makes the first row of each sample deterministic.
                    var sQuery = 
@"Select *
From patient pt
Left Join visit vs on vs.v_ptmrn = pt.pt_mrn
Left Join visitins vi on vi.vins_vid = vs.v_id
Left Join samples s on s.s_visit = vs.v_id
LEFT JOIN xsamptoicd icd ON icd.x_sid = s.s_id 
Left Join soutlist so on so.so_sid = s.s_id
Left Join orders o On o.o_sid = s.s_id
LEFT JOIN ooutlist oo ON oo.oo_oid = o.o_id
Left Join container c on c.cont_sid = s.s_id
Left Join xtsrs xts on xts.x_ts = o.o_testid
Left Join results rsl on rsl.r_rsid = xts.x_rs AND rsl.r_sid = s.s_id
LEFT JOIN xsamptodoc xs ON xs.x_sid = s.s_id 
Where s.s_accno = @Accno
Order By vs.v_id,s.s_accno,o.o_testid,rsl.r_rsid";
                    dbSQL.ClearParameters();
                    dbSQL.SetAndAdd("@Accno", accno_, dbSQL);
                    DataTable dtSamples = dbSQL.DtQuery(sQuery);
                    var samples = Initialize(dtSamples,flags);
                    // Only the first sample is returned; the accession filter normally yields at
                    // most one.
                    if(samples.Count>0) dto = samples[0];

                   
                   

                    return dto;
                }

            }
            catch (Exception ex)
            {

                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "SampleModel-Read", ex.Message);
                dbStatus.Status = eDbStatus.Error;
                dbStatus.Message = $@"SampleModel-Read, {ex.Message}";
                return new SampleDto();
            }
            finally
            {

            }

        }
        /// <summary>
        /// Returns the s_visit of the sample whose placer id matches, as read by GetScalarString;
        /// an exception is logged and gives null.
        /// </summary>
        public static string SampleVisitIdFromPlacerID(string placerID_)
        {
            try
            {
                using (var dbSQL = new MySqlClientProxy())
                {
                    var sQuery = @"
SELECT
    `s_visit`
FROM
    `samples`
WHERE
    `s_placersample` = @Placer
    ";
                    dbSQL.ClearParameters();
                    dbSQL.SetAndAdd("@Placer", placerID_, dbSQL);
                    return dbSQL.GetScalarString(sQuery);
                }

            }
            catch (Exception ex)
            {

                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "SampleModel-Read", ex.Message);
               return null;
            }
            finally
            {

            }

        }
        /// <summary>
        /// Gathers the values a reference range lookup needs: collection time of the sample and the
        /// patient's birth date, sex, species, race and facility, via visit and patient joins.
        /// </summary>
        public static RangeInfo ReadRefRangeInfo(int? sid_)
        {
            DataBaseStatus dbStatus = new DataBaseStatus();
            RangeInfo ri = null;

            try
            {
                using (var dbSQL = new MySqlClientProxy())
                {
                    var dto = new SampleDto();
                    var sQuery =
                        $@"
SELECT 
s.s_dtcollected, p.pt_dob, p.pt_sex, p.pt_species , p.pt_race,p.pt_facility
FROM samples s
LEFT JOIN visit v ON v.v_id = s.s_visit
LEFT JOIN patient p ON p.pt_mrn = v.v_ptmrn
WHERE s.s_id = {sid_}";
                    DataTable dt = dbSQL.DtQuery(sQuery);
                    // RangeInfo is only built when exactly one row comes back; zero or several
                    // rows leave ri null, the same value an exception returns.
                    if (dt.Rows.Count == 1)
                    {
                        var dr = dt.Rows[0];
                        ri = new RangeInfo()
                        {
                            dob = dr.DbToDateTime("pt_dob"),
                            collected = dr.DbToDateTime("s_dtcollected"),
                            sex = dr.ToDbString("pt_sex"),
                            species = dr.ToInt("pt_species",true),
                            race = dr.ToInt("pt_race",true),
                            facility = dr.ToInt("pt_facility",true),

                        };
                    }

                }

            }
            catch (Exception ex)
            {

                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "SampleModel-Read", ex.Message);
                dbStatus.Status = eDbStatus.Error;
                dbStatus.Message = $@"SampleModel-ReadRef, {ex.Message}";
                return null;
            }

            return ri;
        }
        /// <summary>
        /// Reads one sample by id with the full joined query and the caller's flags and returns the
        /// first built SampleDto, or an empty one when nothing matches.
        /// </summary>
        public static SampleDto Read(int? sid_,eModelFlags flags)
        {
            DataBaseStatus dbStatus = new DataBaseStatus();
            try
            {
                using (var dbSQL = new MySqlClientProxy())
                {
                    var dto = new SampleDto();
                    // sid_.Value throws for a null id; the catch below turns that into an empty
                    // SampleDto. The id is written into the SQL text rather than bound as a
                    // parameter.
                    var sQuery = $@"Select *
From patient pt
Left Join visit vs on vs.v_ptmrn = pt.pt_mrn
Left Join visitins vi on vi.vins_vid = vs.v_id
Left Join samples s on s.s_visit = vs.v_id
LEFT JOIN xsamptoicd icd ON icd.x_sid = s.s_id 

Left Join orders o On o.o_sid = s.s_id

Left Join container c on c.cont_sid = s.s_id
Left Join xtsrs xts on xts.x_ts = o.o_testid
Left Join results rsl on rsl.r_rsid = xts.x_rs AND rsl.r_sid = s.s_id
LEFT JOIN xsamptodoc xs ON xs.x_sid = s.s_id 
Where s.s_id = {sid_.Value}
Order By vs.v_id,s.s_accno,o.o_testid,rsl.r_rsid";
                    DataTable dtSamples = dbSQL.DtQuery(sQuery);
                    var samples = Initialize(dtSamples,flags);
                    if(samples.Count>0) dto = samples[0];
                    return dto;
                }

            }
            catch (Exception ex)
            {

                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "SampleModel-Read", ex.Message);
                dbStatus.Status = eDbStatus.Error;
                dbStatus.Message = $@"SampleModel-Read, {ex.Message}";
                return new SampleDto();
            }
            finally
            {

            }

        }
        /// <summary>
        /// Returns the accession of a sample id, or an empty string when the lookup throws.
        /// </summary>
        public static string AccnoFromSid(int? sid_)
        {
            try
            {
                using (var dbSQL = new MySqlClientProxy())
                {
                  
                  var sQuery = 
@"Select s_accno FROM samples WHERE s_id = @SID";
                    dbSQL.ClearParameters();
                    dbSQL.SetAndAdd("@SID", sid_, dbSQL);
                    return dbSQL.GetScalarString(sQuery);
                }

            }
            catch (Exception ex)
            {

                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "SampleModel-Read", ex.Message);
                return string.Empty;
            }
        }

        /// <summary>
        /// Sets s_dtbilled under a sample lock taken for the current user. When another holder has
        /// the sample locked, the holder id from the lock is returned and nothing is written;
        /// otherwise the method returns 0, also after a logged error.
        /// </summary>
        public static int? SetBillDateTime(DateTime datetime,int? sid)
        {
            DataBaseStatus dbStatus = new DataBaseStatus();
            try
            {
                using (var dbSQL = new MySqlClientProxy())
                {
                    // APPLY LOCK

                    var dLock = new LockingDto();

                    // The lock key is the sample id here, while InsertOrUpdate locks on the
                    // accession.
                    dLock = LockingModel.Lock(sid, LockType.LSample, QSCommonEnv.CurrentUser);

                    if (dLock.Lockstatus == LockStatus.IsLocked) return dLock.Lockedby;


                    var Query = @"
UPDATE
    samples
SET
    s_dtbilled = @DT
WHERE
    s_id = @IDX";
                    dbSQL.ClearParameters();
                    dbSQL.SetAndAdd("@DT", datetime, dbSQL);
                    dbSQL.SetAndAdd("@IDX", sid, dbSQL);
                    // The inner finally releases the lock even when Update throws; the outer catch
                    // then logs the error.
                    try
                    {
                        dbSQL.Update(Query);
                    }
                    finally
                    {
                        // RELEASE
                        LockingModel.releaseLock(dLock);
                    }
                }

            }
            catch (Exception ex)
            {

                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "SampleModel-Read", ex.Message);
                dbStatus.Status = eDbStatus.Error;
                dbStatus.Message = $@"SampleModel-Read, {ex.Message}";
            }

            return 0;
        }
        /// <summary>
        /// Returns true when the sample has at least one order whose test is not flagged
        /// ts_noreport. Because the WHERE tests a teststatic column, orders without a matching test
        /// row are not counted.
        /// </summary>
        public static bool HasReportableTests(int? sid_)
        {
            try
            {
                using (var dbSQL = new MySqlClientProxy())
                {

                    var sQuery =
$@"
SELECT COUNT(*)
FROM orders o
LEFT JOIN teststatic ts ON ts.ts_id = o.o_testid
WHERE ts_noreport = FALSE
AND o.o_sid = {sid_}";
                    var TestCount = dbSQL.GetScalarInt(sQuery);
                    // Any exception is logged and reads as no reportable tests.
                    return TestCount != 0;
                }

            }
            catch (Exception ex)
            {

                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "SampleModel-Read", ex.Message);
                return false;
            }
        }
        /// <summary>
        /// Returns false if the sample is already locked; the locking out-parameter then holds the
        /// lock owner. An unknown id, read as a sample without s_id, also returns false.
        /// </summary>
        public static bool LockAndRead(int? Id_, LockType lockType, UserDto user, eModelFlags flags_, out LockingDto locking, out SampleDto sample)
        {
            // locking is assigned before the read so the out parameter is defined on every early
            // return.
            locking = new LockingDto();
            sample = SampleModel.Read(Id_,flags_);
            // Read returns an empty SampleDto instead of null for unknown ids and errors, which is
            // why s_id is checked as well.
            if (sample == null || sample.s_id == null) return false;
            locking = LockingModel.Lock(sample.s_id, lockType, user);
            if (locking.Lockstatus == LockStatus.IsLocked) return false;
            return true;

        }

        /// <summary>
        /// Builds one SampleDto from the patient's other samples that have verified ("V") results,
        /// excluding the given accession. Sample fields come from the most recently ordered sample,
        /// while resultList receives the verified results of all returned rows.
        /// </summary>
        public static SampleDto PreviousResults(string mrn_, string excludeSample_)
        {
            DataBaseStatus dbStatus = new DataBaseStatus();
            try
            {
                using (var dbSQL = new MySqlClientProxy())
                {
                    var dto = new SampleDto();
                    var sQuery = @"Select s.*,r.*
From visit v
Left Join samples s ON s.s_visit = v.v_id
Left Join results r ON r.r_sid = s.s_id
WHERE v.v_ptmrn = @Mrn
AND r.r_status = 'V'
AND s.s_accno != @Exclude
Order By s.s_dtordered DESC";
                    dbSQL.ClearParameters();
                    dbSQL.SetAndAdd("@Mrn", mrn_, dbSQL);
                    dbSQL.SetAndAdd("@Exclude", excludeSample_, dbSQL);
                    var dtSamples = dbSQL.DtQuery(sQuery);
                    // No matching rows gives an empty SampleDto rather than null.
                    if (dtSamples.Rows.Count == 0) return new SampleDto();
                    var Model = new SampleModel();
                    // Rows are ordered by s_dtordered descending and Distinct keeps the first row
                    // per s_id, so Rows[0] is the newest sample.
                    var dt = dtSamples.AsEnumerable().Distinct(new DataRowComparer("s_id")).CopyToDataTable();
                    dto = Model.Init(dt.Rows[0]);
                    // The full row set, not the de-duplicated one, is passed so every result row
                    // is included.
                    dto.resultList.AddRange( DResultsModel.InitializeNoTest(dtSamples));
                    return dto;
                }

            }
            catch (Exception ex)
            {

                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "SampleModel-PreviousResults", ex.Message);
                dbStatus.Status = eDbStatus.Error;
                dbStatus.Message = $@"SampleModel-PreviousResults, {ex.Message}";
                return new SampleDto();
            }
        }

        /// <summary>
        /// Appends a blank SampleDto to the visit and returns that same instance for the caller to
        /// fill, so edits to it show up in visitDto.Samples.
        /// </summary>
        public static SampleDto AddNewSample(VisitDto visitDto)
        {
            SampleDto dto = new SampleDto();
            visitDto.Samples.Add(dto);
            return dto;
        }

        /// <summary>
        /// Concatenates each ordered test code with its order status in brackets and no separator,
        /// for example "GLU[O]NA[V]". A sample without orders or an exception gives an empty
        /// string.
        /// </summary>
        public static string ListTests(int? sid_)
        {
            DataBaseStatus dbStatus = new DataBaseStatus();
            try
            {
                using (var dbSQL = new MySqlClientProxy())
                {
                    var TestList = "";
                    var dt = dbSQL.DtQuery($@"Select ts_code, o_status
From orders
Left Join teststatic on ts_id = o_testid
Where o_sid ={sid_}");
                    foreach(DataRow dr in dt.Rows)
                    {
                        TestList += $@"{dr.ToDbString("ts_code")}[{dr.ToDbString("o_status")}]";
                    }
                    return TestList;

                }

            }
            catch (Exception ex)
            {

                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "SampleModel-ListTests", ex.Message);
                dbStatus.Status = eDbStatus.Error;
                dbStatus.Message = $@"SampleModel-ReListTestsad, {ex.Message}";
                return string.Empty;
            }
        }
        /// <summary>
        /// Convenience overloads forward to the full AddOrderToSample with no instrument filter and
        /// discard the cup and container out values; this one is the only overload that passes
        /// fNewCup on.
        /// </summary>
        public static eAddTestErrors AddOrderToSample(SampleDto localSample, int testid,bool fNewCup, int? Facility_ = null)
        {
            List<CupDto> cup = new List<CupDto>();
            SampleContainerDto dcontainer;
            return AddOrderToSample(localSample, testid, null, out cup, out dcontainer, Facility_, fNewCup);
        }
        public static eAddTestErrors AddOrderToSample(SampleDto localSample, int testid)
        {
            List<CupDto> cup = new List<CupDto>();
            SampleContainerDto dcontainer;
            return AddOrderToSample(localSample, testid, null, out cup, out dcontainer, null);
        }

       public static eAddTestErrors AddOrderToSample(SampleDto localSample,int testid, int? Facility_)
	   {
		   List<CupDto> cup = new List<CupDto>();
		   SampleContainerDto dcontainer;
		   return AddOrderToSample(localSample, testid, null,out cup,out dcontainer, Facility_);
	   }            
		 
       /// <summary>
       /// Same as the others but hands back the container chosen for the order; the value assigned
       /// here is overwritten by the callee's out parameter.
       /// </summary>
       public static eAddTestErrors AddOrderToSample(SampleDto localSample, int testid, int? Facility_,out SampleContainerDto container)
       {
		   List<CupDto> cup = new List<CupDto>();
		   container = new SampleContainerDto();
           return AddOrderToSample(localSample, testid, null, out cup, out container, Facility_);
       }            


        /// <summary>
        /// Adds an order for test_ to the in-memory sample and returns why it could not when it
        /// fails. Tests flagged ts_noreport become a verified order with no container. Other tests
        /// need a worklist, get pending results (shared results are counted, not duplicated) and
        /// are placed in a container of the test's primary type, preferring workstations of the
        /// client's parent facility and otherwise remote ones. Nothing is written to the database;
        /// the order and containers carry New status until UpdateSample.
        /// </summary>
        public static eAddTestErrors AddOrderToSample(SampleDto sampleDto_, int test_,InstrumentDto instDto, out List<CupDto> cup, out SampleContainerDto dcontainer, int? facility_, bool fNewCup =false)
        {
            // Fallback capacity used when the primary container definition has no Volume.
            int containerVolume = 1000;
            cup = new List<CupDto>();
            dcontainer = null;
            var fAddToExistingContainer = false;

            TestsDto test = TestModel.FromTid(test_,false);

            // Non-reporting tests skip worklists, containers and results entirely.
            if (test.ts_noreport)
            {
                OrderDto o = new OrderDto();
                OrderDto same = sampleDto_.SampleOrders.Find((ord => ord.o_testid == test_));
                if(same!=null)
                {
                    // An existing order for the same test is a duplicate unless it was deleted
                    // ("D"); a deleted one is reused and marked Update instead of adding a new
                    // row.
                    if (same.o_status != "D") return eAddTestErrors.DuplicateTest;
                    o = same;
                    o.Status=eStatus.Update;
                }
                else
                {
                    o = new OrderDto();
                }

                o.o_testid = test_;
                // The status is "V" in both branches; collection only decides whether collection
                // time and collector are copied from the sample.
                if (sampleDto_.s_collected)
                {
                    o.o_status = "V";
                    o.o_dtcollected = sampleDto_.s_dtcollected;
                    o.o_collected = true;
                    o.o_collectedby = sampleDto_.s_bycollected;
                }
                else o.o_status = "V";

                o.o_dtordered = DateTime.Now;
                o.o_dtverified = DateTime.Now;
                o.o_verifyedby = QSCommonEnv.mUID;
                o.o_orderedby = QSCommonEnv.mUID;
                o.o_sid = sampleDto_.s_id;
                o.o_vid = sampleDto_.s_visit;
                sampleDto_.SampleOrders.Add(o);

                CreateOutListItems(sampleDto_);
                return eAddTestErrors.None;
            }

            // A test with no workstation at all is rejected before the duplicate check.
            var worklist = WorkstationModel.ReadByTest(test_);
            if (worklist.Count == 0) return eAddTestErrors.NoWorklist;
            // CHECK TO SEE IF THIS ORDER ALREADY EXISTS
            var testorder = sampleDto_.SampleOrders.Find(o => o.o_testid == test_ && o.o_status != "D");
            if (testorder != null) return eAddTestErrors.DuplicateTest;


            List<WorkstationDto> thisws = WorkstationModel.Worklist4TestFacility(test);
            if (thisws.Count == 0) return eAddTestErrors.NoWorklist;
            var container = ContainerModel.FromId(test.ts_primarycontainer);
            if (container.Volume == null) container.Volume = new decimal(containerVolume);
            // With an instrument given, only workstations on that instrument are kept, even if
            // none remain.
            if(instDto!=null) thisws = thisws.FindAll(ws => ws.InstrumentId == instDto.inst_id);
            // Get worklist containing same works as current
            var runFacility = FacilityModel.FromId(facility_);
            int? facility;

            // Testing and remote-lab facilities run the test themselves; any other facility is
            // treated as a client, and its facility from FromClient is used. A client lookup still
            // in New status means no facility was found, so NoWorklist is returned.
            if (runFacility.ftype == FacilityTypes.Testing ||
                runFacility.ftype == FacilityTypes.RemoteLab)
            {
                facility = runFacility.fid;
            }
            else
            {
                var clFacility = FacilityModel.FromClient(facility_);
                if (clFacility.Status == eStatus.New) return eAddTestErrors.NoWorklist;
                facility = clFacility.fid;
            }
            var wsworking = thisws.FindAll((w => w.WsFacility == facility)); 
            // Workstations at the chosen facility are preferred; when there are none, the whole
            // list is kept.
            if(wsworking.Count>0) thisws=wsworking;

            var orderMod = new OrderModel();
            orderMod.Dto = new OrderDto();
            orderMod.Dto.o_testid = test_;
            orderMod.Dto.o_status = "O";
            orderMod.Dto.o_collected = false;
            orderMod.Dto.o_sid = sampleDto_.s_id;
            orderMod.Dto.o_vid = sampleDto_.s_visit;
			
            var resListNew = TestModel.readAllResultsForTest(test_);
            // Each result defined for the test is shared with other tests in the sample by r_rsid.
            // A new one starts with r_ctests 1; a match is counted up instead, so ordering two
            // tests that both report result 7 leaves one result with r_ctests 2.
            // RemoveOrderFromSample counts it back down.
            foreach (var res in resListNew)
            {
                var resmatch = sampleDto_.resultList.FindAll(dr => dr.r_rsid == res.rs_id && dr.r_status !="D");
                DResultDto rs = null;
                if (resmatch.Count == 0)
                {
                    rs = new DResultDto
                    {
                        r_rsid = res.rs_id,
                        r_ctests = 1,
                        r_units = res.rs_units, r_status = "O",
                        r_sid = sampleDto_.s_id,
                        r_type = (ResultTypes) res.rs_type,
                        r_resultrequired = res.rs_resultrequired
                    };
                    sampleDto_.resultList.Add(rs);
                    orderMod.Dto.Results.Add(rs);

                }
                else
                {
                    foreach (var r in resmatch)
                    {
                        r.r_ctests = r.r_ctests + 1;
                        // Results already marked New or Delete keep that status; only unchanged
                        // ones are flagged for update.
                        if (r.Status == eStatus.NoChange) r.Status = eStatus.Update;
                    }
                    orderMod.Dto.Results.Add(resmatch[0]);
                }
            }
            // Containers are first placed for workstations in the client's parent facility; the
            // loop below only runs for remote workstations when none of those exist.
            var parent = FacilityModel.FromClient(facility_);
            var wsCurrent = thisws.FindAll((w => w.WsFacility == parent.fid));
            foreach (var ws in wsCurrent)
            {

                // Containers are matched by the test's primary container type and the
                // workstation's facility, so each facility gets its own tubes.
                var cuplist = sampleDto_.containerList.FindAll(c => c.cont_contid == test.ts_primarycontainer && c.facility== ws.WsFacility);


                if (cuplist.Count == 0)
                {
                    dcontainer = createNewContainer(sampleDto_, test, ws.WsFacility);
                    dcontainer.cont_usedvol = test.ts_volume;
                    dcontainer.cont_vol = container.Volume;
                   

                }
                else
                {

                    // The first container with room takes the test. With cont_vol 1000,
                    // cont_usedvol 700 and ts_volume 250 the remainder is 50 and the container is
                    // used, raising cont_usedvol to 950; with cont_usedvol 800 the remainder is
                    // -50 and the next one is tried. If cont_vol is null the remainder is null,
                    // the comparison is false and that container is taken.
                    foreach (var cl in cuplist)
                    {
                        var remainder = cl.cont_vol - (test.ts_volume + cl.cont_usedvol);
                        if (remainder < 0) continue;


                        dcontainer = cl;
                        dcontainer.cont_usedvol = test.ts_volume + dcontainer.cont_usedvol;
                        if (string.IsNullOrEmpty(dcontainer.guid)) dcontainer.guid = Guid.NewGuid().ToString();
                        break;

                    }
                }

                // dcontainer is not reset between workstations, so this fallback only creates a
                // tube while nothing has been chosen yet in this call.
                if (dcontainer == null)
                {
                    dcontainer = createNewContainer(sampleDto_, test, ws.WsFacility);
                    dcontainer.cont_usedvol = test.ts_volume;
                    dcontainer.cont_vol = container.Volume;
                }

                if (string.IsNullOrWhiteSpace(dcontainer.guid)) dcontainer.guid = Guid.NewGuid().ToString();
                // The order is linked to its container by guid rather than id, because a new
                // container has no database id yet; with several workstations the last chosen
                // container wins.
                orderMod.Dto.containerGUID = dcontainer.guid;

                fAddToExistingContainer = true;
            }

            if (!fAddToExistingContainer)
            {
                // Remote workstations follow the same placement rules, but only when no
                // parent-facility workstation matched.
                var wsRemote = thisws.FindAll((w => w.WsFacility != parent.fid));
                foreach (var useWS in wsRemote)
                {
                    var cuplist = sampleDto_.containerList.FindAll(c => c.cont_contid == test.ts_primarycontainer && c.facility== useWS.WsFacility);


                    if (cuplist.Count == 0)
                    {
                        dcontainer = createNewContainer(sampleDto_, test, useWS.WsFacility);
                        dcontainer.cont_usedvol = test.ts_volume;
                        dcontainer.cont_vol = container.Volume;

                    }
                    else
                    {
                        foreach (var cl in cuplist)
                        {
                            var remainder = cl.cont_vol - (test.ts_volume + cl.cont_usedvol);
                            if (remainder < 0) continue;


                            dcontainer = cl;
                            dcontainer.cont_usedvol = test.ts_volume + dcontainer.cont_usedvol;
                            if (string.IsNullOrEmpty(dcontainer.guid)) dcontainer.guid = Guid.NewGuid().ToString();
                            break;

                        }
                    }

                    if (dcontainer == null)
                    {
                        dcontainer = createNewContainer(sampleDto_, test, useWS.WsFacility);
                        dcontainer.cont_usedvol = test.ts_volume;
                        dcontainer.cont_vol = container.Volume;
                    }

                    if (string.IsNullOrWhiteSpace(dcontainer.guid)) dcontainer.guid = Guid.NewGuid().ToString();
                    orderMod.Dto.containerGUID = dcontainer.guid;
                }
            }


            
			// The order is added and sample-level output entries are refreshed only after
			// container placement has succeeded.
			sampleDto_.SampleOrders.Add(orderMod.Dto);
            CreateOutListItems(sampleDto_);
			return eAddTestErrors.None;
        }
		
		/// <summary>
		/// Moves the sample's output routing from the previous reference lab to the current one.
		/// The old lab's sample output entry and order output entries are dropped if unsaved (New)
		/// or marked Delete if saved, and a pending sample output entry is added for the new lab's
		/// device.
		/// </summary>
		public static void AlterReferenceLab(SampleDto sampleDto_, int? PreviousRef_, int? CurrentRef_)
        { 
            // No previous lab or an unchanged lab leaves the lists as they are.
            if(PreviousRef_ == null) return;
	        if (PreviousRef_ == CurrentRef_) return;
            var reflabPrev = ReferenceLabModel.Persistent.Find(p => p.ref_idx == PreviousRef_);
            var reflabCurrent = ReferenceLabModel.Persistent.Find(p => p.ref_idx == CurrentRef_);
            var devPrev = sampleDto_.soutList.Find(s => s.so_devid == reflabPrev.ref_devid);



            // Entries already marked Delete fall through the switch unchanged.
            switch (devPrev.Status)
            {
                case eStatus.Update:
                case eStatus.NoChange:
                    devPrev.Status = eStatus.Delete;
                    break;
                case eStatus.New:
                    sampleDto_.soutList.Remove(devPrev);
                    break;

            }
            // so_dt of DateTime.MinValue marks the entry as not yet reported, which GetNotReported
            // relies on.
            var devCurrent = new SoutListDto
            {
                so_devid = reflabCurrent.ref_devid,
                so_dt = DateTime.MinValue,
                so_outtype = OutType.Sample,
                so_rpttype = OutRptType.Normal
            };
            sampleDto_.soutList.Add(devCurrent);
            // FindAll returns a separate list, so removing items from ooutList inside this loop
            // does not disturb the iteration.
            var listPrev = sampleDto_.ooutList.FindAll(r => r.oo_devid == reflabPrev.ref_devid);
            foreach (var itm in listPrev)
            {
                switch (itm.Status)
                {
                    case eStatus.Update:
                    case eStatus.NoChange:
                        itm.Status = eStatus.Delete;
                        break;
                    case eStatus.New:
                        sampleDto_.ooutList.Remove(itm);

                        break;

                }

            }


        }
        

        /// <summary>
        /// Ensures the sample has a pending output entry for each output device of the current
        /// facility of the listed types, for the device tied to the ordering client, and for the
        /// outbound instrument of each order's reference lab. Entries are keyed by device id, so
        /// repeated calls add nothing twice.
        /// </summary>
        private static void CreateOutListItems(SampleDto 
            sampleDto_)
        {

            // CREATE DEFAULT OUTPUT ITEMS
            var deviceList = DeviceModel.ReadOutputDevices(QSCommonEnv.Facility,
                new List<kvDeviceType>
                {
                    kvDeviceType.dvtLabel, kvDeviceType.dvtFax, kvDeviceType.dvtOutboundInterfaceInstrument,
                    kvDeviceType.dvtPdfWeb, kvDeviceType.dvtEmail, kvDeviceType.dvtHisWeb,kvDeviceType.dvtHisClientWeb
                });
            foreach (var device in deviceList)
            {
                var test = sampleDto_.soutList.Find(s => s.so_devid == device.dev_id);
                if (test != null) continue;
                var dev = new SoutListDto()
                {
                	so_devid = device.dev_id,
                    so_dt = DateTime.MinValue,
                        so_outtype = OutType.Sample,
                        so_rpttype = OutRptType.Normal
                };
                sampleDto_.soutList.Add(dev);
            }

            // IF WE HAVE A CLIENT THEN GET THE DEVICE ID
            var client = PortalClientModel.Persistent.Find(p => (p.location_id == sampleDto_.s_orderlocation));
            if (client != null)
            {
                var device = DeviceModel.Persistent.Find(p => p.dev_guid == client.ClientUid);
                if (device != null)
                {
                    var exists = sampleDto_.soutList.Find(s => s.so_devid == device.dev_id);
                    if (exists == null)
                    {
                        var dev = new SoutListDto()
                        {
                            so_devid = device.dev_id,
                            so_dt = DateTime.MinValue,
                            so_outtype = OutType.Sample,
                            so_rpttype = OutRptType.Normal
                        };
                        sampleDto_.soutList.Add(dev);

                    }
                }
            }

            // ADD AL;L OUTBOUND INTERFACE INSTRUMENTS USED BY THE ORDER
            foreach (var itm in sampleDto_.SampleOrders)
            {
                // Orders without a reference lab, or whose lab is not in the cached list, add no
                // outbound instrument.
                if (itm.o_reflab == null) continue;

                var refLab = ReferenceLabModel.Persistent.Find(p => p.ref_idx == itm.o_reflab);
                if (refLab == null) continue;
                var exists = sampleDto_.soutList.Find(s => s.so_devid == refLab.ref_outboundinst);
                if (exists != null) continue;
                var dev = new SoutListDto
                {
                    so_devid = refLab.ref_outboundinst,
                    so_dt = DateTime.MinValue,
                    so_outtype = OutType.Sample,
                    so_rpttype = OutRptType.Normal
                };
                sampleDto_.soutList.Add(dev);
            }
        }
        /// <summary>
        /// Creates a container of the test's primary type for the given facility with no used
        /// volume and a fresh guid, and adds it to the sample's containerList. Callers set
        /// cont_usedvol and cont_vol on the returned instance, which is the same object held in the
        /// list.
        /// </summary>
        public static SampleContainerDto createNewContainer(SampleDto sampleDto_, TestsDto testDto_, int? facility_)
        {
            var containerdto = 
            new SampleContainerDto { cont_sid = sampleDto_.s_id, cont_contid = testDto_.ts_primarycontainer,
	            cont_usedvol = 0,facility = facility_};
            var containerDto = containerdto;

            // GET THE CONTAINER DETAILS AND SET THE DEFAULT VOLUME
            var conMod = ContainerModel.FromId(testDto_.ts_primarycontainer);
            var thiscontainer = containerDto;
            // cont_contid is reset to the Id of the container definition loaded by
            // ContainerModel.FromId.
            thiscontainer.cont_contid = conMod.Id;
	        thiscontainer.guid=Guid.NewGuid().ToString();
            sampleDto_.containerList.Add(thiscontainer);
            return thiscontainer;
        }
		
		 /// <summary>
		 /// Builds a cup for a test on a workstation. A cup for an instrument at another facility
		 /// always starts uncollected with status "O"; at the same facility it is "C" with the
		 /// sample's collection time when the sample is collected, else "O".
		 /// </summary>
		 private static CupDto CreateCup(TestsDto test_, WorkstationDto workStation_, SampleDto sample_
                 , int?facility_)
        {
            CupDto newCup = new CupDto();
            newCup.cup_container = test_.ts_primarycontainer;
            newCup.cup_wid = workStation_.Id;
            newCup.cup_sid = sample_.s_id;
            if (facility_ != workStation_.Instrument.dev_facility)
            {
                newCup.cup_collected = false;
                newCup.cup_status = "O";
            }
            else if (sample_.s_collected)
            {
                newCup.cup_dtcollected = sample_.s_dtcollected;
                newCup.cup_collected = true;
                newCup.cup_status = "C";
            }
            else newCup.cup_status = "O";


            // GET CONTAINER DETAILS
            var osampleContainer = ContainerModel.FromId(test_.ts_primarycontainer);
            // A missing container definition gives sample type 0.
            newCup.cup_stype = osampleContainer == null ? 0 : osampleContainer.SampleType;
            newCup.cup_instrument = workStation_.InstrumentId;
          
            newCup.cup_referenceby = (int)workStation_.ReferenceBy;
            return (newCup);
        }

       /// <summary>
       /// Builds a container whose used volume is the test volume. Example: volume 1000 and test
       /// 250 give 250 used. Ordering and receiving details are copied only when the
       /// workstation's instrument is at this facility.
       /// </summary>
       public static SampleContainerDto CreateContainer(TestsDto testDto, SampleDto sampleDto_, WorkstationDto ws, int? facility_)
       {
                   var container = ContainerModel.FromId(testDto.ts_primarycontainer);
                   var dcontainer = new SampleContainerDto
                   {
                       cont_contid = container.Id
                       , cont_dtcollected = sampleDto_.s_dtcollected
                       , cont_collected = sampleDto_.s_collected
                       , cont_bycollected = sampleDto_.s_bycollected
                       , cont_vol = container.Volume
                       , cont_usedvol = testDto.ts_volume
						
						

		};        
                   dcontainer.guid=Guid.NewGuid().ToString();
                   // Ordering and receiving details are only meaningful at the site where the
                   // instrument sits, so remote containers leave them empty.
                   if (ws.Instrument.dev_facility == facility_)
                   {
                       dcontainer.cont_dtordered = sampleDto_.s_dtordered;
                       dcontainer.cont_orderedby = sampleDto_.s_byordered;
                       dcontainer.cont_dtreceived = sampleDto_.s_dtreceived;
                       dcontainer.cont_receivedby = sampleDto_.s_byreceived;
                   }


                    return dcontainer;

       }
               
        /// <summary>
        /// Marks every result of the order as deleted and flagged for update, together with the
        /// first sample result that has the same r_rsid.
        /// </summary>
        private static void SetOrderToDeleted(OrderDto order_, SampleDto sample_, int test_)
        {
            foreach (var res in order_.Results)
            {
                res.r_status = "D";
                res.Status = eStatus.Update;
                var sres = sample_.resultList.Find(r => r.r_rsid == res.r_rsid);
                if (sres != null)
                {
                    sres.r_status = "D";
                    sres.Status = eStatus.Update;
                }
            }
        }
        /// <summary>
        /// Removes a test from the sample in memory and always returns true. An unsaved order is
        /// removed outright along with its counts; a saved non-reporting order is marked "D"; any
        /// other saved order marks its cup tests, results and output entries for deletion, which
        /// UpdateSample later writes.
        /// </summary>
        public static bool RemoveOrderFromSample(SampleDto Dto_, int test_)
        {
            // Deleted orders are ignored, so removing a test that is not active succeeds without
            // changes.
            var order = Dto_.SampleOrders.Find(o => (o.o_testid == test_) && o.o_status != "D");
            if (order == null) return true;
            
            // Order to be removed has not been written. Remove from sample
            // Any container with only this order will also be deleted.

            if (order.Status == eStatus.New)
            {
                // An unsaved order's container is dropped only when no order for a different test
                // shares its containerGUID.
                var container = Dto_.containerList.Find(c => c.guid == order.containerGUID);
                if (container != null)
                {
                    var found = false;
                    foreach (var otrm in Dto_.SampleOrders)
                    {
                        if ((otrm.containerGUID == order.containerGUID) && otrm.o_testid != order.o_testid)
                        {
                            found = true;
                            break;
                        }

                    }
                    if (!found)
                    {
                        Dto_.containerList.Remove(container);
                    }
                }
                
                foreach (var result in order.Results)
                {
                    var results = Dto_.resultList.FindAll(r => (r.r_rsid == result.r_rsid));
                    // Shared results lose one count; a result at 1 or below is removed from the
                    // sample. Example: r_ctests 2 becomes 1 and stays, r_ctests 1 is removed.
                    foreach (var r in results)
                    {
                        if (r.r_ctests > 1)
                        {
                            r.r_ctests = r.r_ctests - 1;
                        }
                        else
                        {
                            Dto_.resultList.Remove(r);
                        }
                    }
                }

                Dto_.SampleOrders.Remove(order);
                return true;
            }

            // IF THE SampleDto.Test HAS THE noreport FLAG SET THE FIELD TO DELETE
            var test = TestModel.FromTid(order.o_testid,false);
            if (test.ts_noreport)
            {
                order.o_status = "D";
                order.Status = eStatus.Update;
                return true;
            }

            // Order has been saved to DB. Mark for deletion
            // Find the container
            var excontainer = Dto_.containerList.Find(c => c.cont_idx == order.o_containerid);
            // A saved order whose container is not in the sample returns here without marking the
            // order or the sample as changed.
            if (excontainer == null) return true;
            var excuplist = Dto_.cuplist.FindAll(c => c.cup_containerid == excontainer.cont_idx);
            // The order itself is marked "D" inside this loop, so that only happens when at least
            // one cup on the container carries the test.
            foreach (var cup in excuplist)
            {
                // remove test from cup list
                var cupmatch = cup.ctlist.Find(ct => ct.ct_tsid == order.o_testid);
                if (cupmatch == null) continue;
                cupmatch.Status=eStatus.Delete;
                foreach (var res in order.Results)
                {
                    var results = Dto_.resultList.FindAll(r => r.r_rsid == res.r_rsid);
                    foreach (var r in results)
                    {
                        // Result was added by another test
                        if (r.r_status == "R")
                        {
                            r.r_status = "D";
                        }
                        else
                        {
                            r.r_ctests = r.r_ctests - 1;
                            if (r.r_ctests < 1)
                            {
                                r.r_status = "D";
                                res.r_status = "D";
                            }
                            res.r_ctests = r.r_ctests;
                        }

                        r.Status = eStatus.Update;
                    }
                }


                order.o_status = "D";
                order.Status = eStatus.Update;
                // A cup left with no undeleted tests is marked for deletion too.
                var hasTests = cup.ctlist.Find(ct => ct.Status != eStatus.Delete);
                if (hasTests == null) cup.Status=eStatus.Delete;
                foreach (var orderOOut in order.OutList)
                {
                    orderOOut.Status = eStatus.Delete;
                }
            }

            Dto_.Status = eStatus.Update;
            return true;
        }

        public static bool DeleteSample(SampleDto dto)
        {
            DataBaseStatus dbStatus = new DataBaseStatus();
            try
            {
                using (var dbSQL = new MySqlClientProxy())
                {
                    // delete medications
                    foreach (var itm in dto.SampleMedications)
                    {

                    }

                    // DELETE ATTACHMENTS
                    foreach (var itm in dto.SamplePdf)
                    {

                    }

                    // DELETE PANELS
                    foreach (var itm in dto.panels)
                    {

                    }

                    // DELETE ICDS
                    foreach (var itm in dto.sampleIcds)
                    {

                    }
                
                    // DELETE CONTAINERS
                    foreach (var itm in dto.containerList)
                    {

                    }
                }

            }
            catch (Exception ex)
            {

                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "VisitModel-Delete", ex.Message);
                dbStatus.Status = eDbStatus.Error;
                dbStatus.Message = $@"Sample-Delete, {ex.Message}";
            }
            // Returns true in every path, including after a logged exception.
            return true;
        }
        /// <summary>
        /// Looks up a sample by accession. Any id other than -1 counts as existing, and an
        /// exception also answers true.
        /// </summary>
        public static bool AccnoExists(string accno_,int? sid_,string status_)
        {
            DataBaseStatus dbStatus = new DataBaseStatus();
            try
            {
                using (var dbSQL = new MySqlClientProxy())
                {
                    dbSQL.ClearParameters();
                    dbSQL.SetAndAdd("@Accno", accno_, dbSQL);
                    var id = dbSQL.GetScalarInt("Select s_id From samples \r\nWhere s_accno=@Accno");
                    return id != -1;

                }
               
            }
            catch (Exception ex)
            {

                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "SampleModel-AccnoExists", ex.Message);
                dbStatus.Status = eDbStatus.Error;
                dbStatus.Message = $@"SampleModel-AccnoExists, {ex.Message}";
                return true;
            }
        }
        /// <summary>
        /// Same lookup as the three-argument overload, with the same rule that an exception reports
        /// the accession as existing.
        /// </summary>
        public static bool AccnoExists(string accno_)
        {
            DataBaseStatus dbStatus = new DataBaseStatus();
            try
            {
                using (var dbSQL = new MySqlClientProxy())
                {
                   dbSQL.ClearParameters();
                   dbSQL.SetAndAdd("@Accno", accno_, dbSQL);
                   var id = dbSQL.GetScalarInt("Select s_id From samples \r\nWhere s_accno=@Accno");
                    return id != -1;

                }

            }
            catch (Exception ex)
            {

                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "SampleModel-AccnoExists", ex.Message);
                dbStatus.Status = eDbStatus.Error;
                dbStatus.Message = $@"SampleModel-AccnoExists, {ex.Message}";
                return true;
            }
        }

        /// <summary>
        /// Returns the s_id of the sample with this placer id as read by GetScalarInt, or -1 after
        /// a logged exception.
        /// </summary>
        public static int PlacerExists(string placer)
        {
            DataBaseStatus dbStatus = new DataBaseStatus();
            try
            {
                using (var dbSQL = new MySqlClientProxy())
                {
                    dbSQL.ClearParameters();
                    dbSQL.SetAndAdd("@Placer", placer, dbSQL);
                    return dbSQL.GetScalarInt("Select s_id From samples \r\nWhere s_placersample=@Placer");

                }

            }
            catch (Exception ex)
            {

                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "SampleModel-PlacerExists", ex.Message);
                dbStatus.Status = eDbStatus.Error;
                dbStatus.Message = $@"SampleModel-PlacerExists, {ex.Message}";
                return -1;
            }
        }
        /// <summary>
        /// Recomputes statuses and saves the sample with its containers, optional results and cups.
        /// The status before recomputation is kept so that a sample that becomes "V" in this call
        /// can be stamped as reviewed by the current user when the SysReportReview parameter exists
        /// and its sys_bool is false.
        /// </summary>
        public static void UpdateSample(SampleDto sample_,int? Facility_,bool fWriteResults = false, bool fPreliminary = false)
        {
            // Captured before propagateStatus, which may change s_status.
            var sampleStatus = sample_.s_status;
			propagateStatus(sample_);
			CupCompositStatus(sample_.cuplist);
			var sreport = SysParamsModel.GetParam(SysParamsModel.SysReportReview, Facility_);
			
			// Only a transition into "V" stamps the reviewed fields; a sample already "V" before
			// the call is left as it was.
			if (sreport is {sys_bool: false} && sampleStatus != "V" && sample_.s_status=="V")
			{
				        sample_.s_dtreviewed=DateTime.Now;
				        sample_.s_reviewedby=QSCommonEnv.mUID;
				        sample_.s_reviewed = true;
			}

			// The preliminary status "S" is set after the check above, so a preliminary save never
			// stamps the reviewed fields.
			if(fPreliminary) sample_.s_status="S";

            // A negative return means the sample write failed and was logged; nothing else is
            // written.
            if (InsertOrUpdate(sample_) < 0) return;
            SampleContainerModel.InsertOrUpdateAll(sample_);
            
            if (fWriteResults)
            {
                foreach (var r in sample_.resultList)
                {
                    // A new result's r_id before the insert is kept so cup result links holding
                    // that value can be pointed at the r_id the result has after
                    // DResultsModel.InsertOrUpdate; unchanged results keep 0 and skip the
                    // relinking.
                    int? NewResult = 0;
                    if (r.Status == eStatus.New) NewResult = r.r_id;
                    DResultsModel.InsertOrUpdate(r, sample_);
                    if (NewResult != 0)
                    {
                        foreach (var c in sample_.cuplist)
                        {
                            var cup = c.crlist.Find(cup => cup.cr_rid == NewResult);
                            if (cup != null)
                                cup.cr_rid = r.r_id;
                        }
                    }
                }
            }
            // Every cup is written, but tests and results of a cup marked Delete are skipped after
            // the cup itself is handled.
            foreach (var ctlist in sample_.cuplist)
            {
                // INSERT OR UPDATE CUP
                CupModel.InsertOrUpdate(ctlist, sample_);

                // INSERT OR UPDATE ALL CUP CHILDREN


                if (ctlist.Status == eStatus.Delete) continue;
                // INSERT OR UPDATE CTESTS LIST
                foreach (var C in ctlist.ctlist)
                {
                    CupModel.InsertOrUpdateCtests(C);
                }

                // INSERT OR UPDATE CRESULTS LIST
                foreach (var c in ctlist.crlist)
                {
                    CupModel.InsertOrUpdateCresults(c);
                }


            }
        }
        /// <summary>
        /// Writes the sample row according to its Status and returns s_id. New samples get an
        /// accession from AutoNumberModel when it reads "&lt;AUTO&gt;" in any case and are inserted
        /// under an accession lock held by the {DataServer} user; updates and deletes lock only
        /// when no lock exists yet. Children are written only after a successful insert or update,
        /// and any exception, including a null s_id at the end, returns -1.
        /// </summary>
        public static int InsertOrUpdate(SampleDto sample_)
        {
            DataBaseStatus dbStatus = new DataBaseStatus();
            try
            {
                LockingDto dLock = null;
                using (var dbSQL = new MySqlClientProxy())
                {

                    // NoChange and other statuses write nothing and just return the current s_id.
                    switch (sample_.Status)
                    {
                        case eStatus.New:
                            // CHECK FOR AUTONUMBER 
                            if (sample_.s_accno.ToUpper() == "<AUTO>")
                                    sample_.s_accno = AutoNumberModel.GetNextAccno();
                            // APPLY A LOCK TO STOP DUPLICATES ARISING
                            dLock = LockingModel.Lock(sample_.s_accno, LockType.LSample,
                                UserModel.ReadUser("{DataServer}"));
                            try
                            {
                                // The insert returns the new id; a value of 0 or below leaves
                                // Status as New and skips the children.
                                sample_.s_id = dbSQL.Insert(setSampleQuery(sample_, dbSQL, "Insert Into samples ", true));
                                if (sample_.s_id > 0)
                                {
                                    sample_.Status=eStatus.NoChange;
                                    UpdateChildren(sample_, dbSQL);
                                }
                            }
                            finally
                            {
                                // The lock taken for a new sample is released whether or not the
                                // insert succeeded.
                                LockingModel.releaseLock(dLock);
                            }
                            break;
                        case eStatus.Update:
                            // dLock stays null when a lock already exists, so only a lock taken
                            // here is released.
                            if (!LockingModel.IsLocked(sample_.s_accno, LockType.LSample))
                                dLock = LockingModel.Lock(sample_.s_accno, LockType.LSample,
                                    UserModel.ReadUser("{DataServer}"));
                            if (dbSQL.Update(setSampleQuery(sample_, dbSQL, "Update samples ", false)))
                            {
                                sample_.Status=eStatus.NoChange;
                                UpdateChildren(sample_,dbSQL);
                            }
                            if(dLock != null) LockingModel.releaseLock(dLock);
                            break;
                        case eStatus.Delete:
                            if (!LockingModel.IsLocked(sample_.s_accno, LockType.LSample))
                                dLock = LockingModel.Lock(sample_.s_accno, LockType.LSample,
                                    UserModel.ReadUser("{DataServer}"));
                            // Deleting removes only the samples row; child rows are not touched
                            // here.
                            dbSQL.Delete($@"Delete From samples Where s_id = {sample_.s_id}");
                            if(dLock != null) LockingModel.releaseLock(dLock);
                            break;
                    }

                }

                return sample_.s_id.Value;
            }
            catch (Exception ex)
            {

                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "SampleModel-InsertOrUpdate", ex.Message);
                dbStatus.Status = eDbStatus.Error;
                dbStatus.Message = $@"SampleModel-InsertOrUpdate, {ex.Message}";
                return -1;
            }
        }

        /// <summary>
        /// Reads the sample's AOE answers and marks each NoChange so they are only rewritten once
        /// edited. Errors give an empty list.
        /// </summary>
        private static List<SampleAoeDto> ReadSampleAoe(int? sid_)
        {
            DataBaseStatus dbStatus = new DataBaseStatus();
            try
            {
                using (var dbSQL = new MySqlClientProxy())
                {
                    var sQuery = @"
SELECT
    *
FROM
    `sampleaoe`
WHERE
    `sid` = @Sid";
                    dbSQL.ClearParameters();
                    dbSQL.SetAndAdd("@Sid", sid_, dbSQL);
                    var list = dbSQL.DtQuery(sQuery).ConvertToList<SampleAoeDto>();
                    foreach (var Dto in list)
                    {
                        Dto.Status = eStatus.NoChange;
                    }

                    return list;

                }

            }
            catch (Exception ex)
            {

                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "SampleModel-Read", ex.Message);
                dbStatus.Status = eDbStatus.Error;
                dbStatus.Message = $@"SampleModel-Read, {ex.Message}";
                return new List<SampleAoeDto>();
            }

        }

        /// <summary>
        /// Writes each AOE answer by its Status on the sample's connection; unchanged answers are
        /// skipped.
        /// </summary>
        private static void InsertOrUpdateAoe(SampleDto Dto_, MySqlClientProxy dbSQL)
        {


            foreach (var itm in Dto_.SampleAoe)
            {

                switch (itm.Status)
                {
                    case eStatus.New:
                        // SET THE SAMPLE ID
                        itm.sid = Dto_.s_id;
                        // New answers take the sample's id right before the insert, which matters
                        // for a new sample whose id was only assigned by the insert in
                        // InsertOrUpdate.
                        itm.idx =
                            dbSQL.Insert(SetAoeQuery(itm, dbSQL, "INSERT INTO sampleaoe ", true));
                        if (itm.idx > 0)
                            itm.Status = eStatus.NoChange;

                        break;
                    case eStatus.Update:
                        if (dbSQL.Update(SetAoeQuery(itm, dbSQL, "UPDATE sampleaoe ", false)))
                            itm.Status = eStatus.NoChange;

                        break;
                    case eStatus.Delete:
                        dbSQL.ClearParameters();
                        // The value SetAndAdd returns for the bound index is appended to the
                        // DELETE text where the id value goes.
                        var query =
                            @"
DELETE FROM
    `sampleaoe`
Where idx = " +
                            dbSQL.SetAndAdd("@Idx", itm.idx, dbSQL);
                        dbSQL.Delete(query);
                        break;
                }
            }
        }
        
        
        /// <summary>
        /// Ensures every order has a pending order output entry for each listed output device of
        /// the current facility, for the ordering client's device and for its reference lab's
        /// outbound instrument. Entries are matched on both device id and order id, so a device
        /// appears once per order.
        /// </summary>
        private static void CreateOoutList(SampleDto sampleDto_)
        {
            // GET A LIST OF OUTPUT DEVICES FOR THIS FACILITY ALSO INCLUDING LABEL DEVICES
            var deviceList = DeviceModel.ReadOutputDevices(QSCommonEnv.Facility,
                new List<kvDeviceType>
                {
                    kvDeviceType.dvtLabel, kvDeviceType.dvtFax, kvDeviceType.dvtOutboundInterfaceInstrument,
                    kvDeviceType.dvtPdfWeb, kvDeviceType.dvtEmail, kvDeviceType.dvtHisWeb,kvDeviceType.dvtHisClientWeb
                });

            // NOW FOR EACH TEST SEE WHICH OF THE LISTED DEVICES ARE NOT 
            // IN OOUT LIST. IF NOT ADD THEM
            foreach (var itm in sampleDto_.SampleOrders)
            {
                foreach (var device in deviceList)
                {
                    // Runs after OrderModel.InsertOrUpdateAll in UpdateChildren, so entries key on
                    // whatever o_id each order holds after that write.
                    var matched = sampleDto_.ooutList.Find(o => (o.oo_devid == device.dev_id) && (o.oo_oid == itm.o_id));
                    if (matched != null) continue;

                    // THIS NEEDS TO BE ADDED
                    var newout = new OOutListDto
                    {
                        oo_oid = itm.o_id,
                        oo_devid = device.dev_id,
                        oo_dt = DateTime.MinValue,
                        oo_outtype = OutType.Order,
                        oo_rpttype = OutRptType.Normal

                    };
                    sampleDto_.ooutList.Add(newout);

                }
          
                // The client lookup is the same as in CreateOutListItems but is repeated for each
                // order.
                if (sampleDto_.s_orderlocation != null)
                {
                    var client = PortalClientModel.Persistent.Find(p => (p.location_id == sampleDto_.s_orderlocation));
                    if (client != null)
                    {
                        var device = DeviceModel.Persistent.Find(p => p.dev_guid == client.ClientUid);
                        if (device != null)
                        {
                            var exists = sampleDto_.ooutList.Find(o => (o.oo_devid == device.dev_id && (o.oo_oid == itm.o_id)));
                            if (exists == null)
                            {
                                // THIS NEEDS TO BE ADDED
                                var newout = new OOutListDto
                                {
                                    oo_oid = itm.o_id,
                                    oo_devid = device.dev_id,
                                    oo_dt = DateTime.MinValue,
                                    oo_outtype = OutType.Order,
                                    oo_rpttype = OutRptType.Normal

                                };
                                sampleDto_.ooutList.Add(newout);

                            }
                        }
                    }
                }
                if (itm.o_reflab != null)
                {
                    var refLab = ReferenceLabModel.Persistent.Find(p => p.ref_idx == itm.o_reflab);
                    if (refLab != null)
                    {
							var exists = sampleDto_.ooutList.Find(o=>o.oo_devid == refLab.ref_outboundinst && o.oo_oid == itm.o_id);
                            if (exists == null)
                            {
                                var newout = new OOutListDto
                                {
                                    oo_oid = itm.o_id,
                                    oo_devid = refLab.ref_outboundinst,
                                    oo_dt = DateTime.MinValue,
                                    oo_outtype = OutType.Order,
                                    oo_rpttype = OutRptType.Normal

                                };
                                sampleDto_.ooutList.Add(newout);

                            }
                        
                    }
                }
            }
        }

        /// <summary>
        /// Writes every child collection of a saved sample in a fixed order: medications, ICDs,
        /// AOEs, containers, orders, reference lab adjustments and sample outputs, order outputs,
        /// results, cups, attachments, then copy-to physicians. Orders are written after containers
        /// and before order outputs, results and cups.
        /// </summary>
        private static void UpdateChildren(SampleDto sample_,MySqlClientProxy dbSQL)
        {
            
            LockingDto dLock = null;
            bool fLock = false;

            // WRITE CHILDREN

            // WRITE MEDICATIONS
            SampleMedicationsModel.InsertOrUpdate(sample_);

            // WRITE ICDS
            SampleIcdModel.InsertOrUpdate(sample_);

            // WRITE AOEs
            InsertOrUpdateAoe(sample_, dbSQL);




            // WRITE CONTAINERS
            SampleContainerModel.InsertOrUpdateAll(sample_);
            // WRITE ORDERS
            OrderModel.InsertOrUpdateAll(sample_);

            // WRITE WORKSTATION OUT ENTRIES
            // NOW WE NEED TO SEARCH THROUGH CONTROL ARRAYS AND ADD REF LAB INSTRUMENTS FOR REPORTING
            // WE NEED TO ADD NEW INSTRUMENTS BUT WE NEED TO REMOVE ANY FOR OLD REF LAB ASSIGNINGS

            // OBTAIN A LIST OF ALL TESTS IN SAMPLE THAT HAVE A REFERENCE DEVICE CONFIGURED
            if (sample_.s_referencelab != null)
            {
                // When the sample has a reference lab, tests that lab has equivalents for are
                // withdrawn from local cups: unsaved cup tests and cup results are removed, saved
                // ones are marked Delete.
                var refLab = ReferenceLabModel.Persistent.Find(p => p.ref_idx == sample_.s_referencelab);
                if (refLab != null)
                {
                    // FOR THIS REFERENCE INSTRUMENT GET TEST EUIVALENTS
                    foreach (var test in refLab.TestEqu)
                    {
                        // testdata comes from the cached test list and is used for its resultsList
                        // below.
                        var testdata = TestModel.Persistent.Find(p => p.ts_id == test.tsid);

                        // CHECK TO SEE IF THIS TEST HAS THIS TSID
                        foreach (var cup in sample_.cuplist)
                        {
                            var hastest = cup.ctlist.Find(ct => ct.ct_tsid == test.tsid);
                            if (hastest == null) continue;
                            // FOR THIS TEST SEARCH THE CRLIST BY WID/CTEST
                            foreach (var res in testdata.resultsList)
                            {
                                var rsmatched = cup.crlist.Find(cr => cr.cr_rsid == res.rs_id);
                                if (rsmatched == null) continue;
                                if (rsmatched.Status == eStatus.New)
                                {
                                    cup.crlist.Remove(rsmatched);
                                    continue;
                                }
                                rsmatched.Status = eStatus.Delete;
                            }
                            if (hastest.Status == eStatus.New) cup.ctlist.Remove(hastest);
                            else hastest.Status = eStatus.Delete;

                        }
                    }

                    // LETS APPLY THE NEW REF LAB VALUES 
                    var device = sample_.soutList.Find(s => s.so_devid == refLab.ref_devid);
                    // The reference lab's reporting device gets a pending sample output entry if
                    // none exists.
                    if (device == null)
                    {
                        var newout = new SoutListDto
                        {
                            so_devid = refLab.ref_devid,
                            so_dt = DateTime.MinValue,
                            so_outtype = OutType.Sample,
                            so_rpttype = OutRptType.Normal
                        };
                        sample_.soutList.Add(newout);
                    }
                }
            }
            // Default output entries are added just before the sample output list is saved.
            CreateOutListItems(sample_);
            SoutListModel.InsertOrUpdateAll(sample_);

            // WRITE OOUT  ENTRIES 
            CreateOoutList(sample_);
            // Order output entries created just above by CreateOoutList are saved here.
            OOutListModel.InsertOrUpdate(sample_);

            // WRITE RESULTS
            DResultsModel.InsertOrUpdate(sample_);

            // WRITE CUPS
            CupModel.InsertOrUpdate(sample_);

            // WRITE ATTACHMENTS
            foreach (var itm in sample_.SamplePdf)
            {
                // Unchanged attachments are skipped; others go to SamplePdfModel by their own
                // Status.
                if (itm.Status == eStatus.NoChange) continue;
                SamplePdfModel.InsertOrUpdate(itm);
            }

            // REMOVE COPY TO  RECORDS
            var sQuery =
    @"
DELETE FROM
    xsamptodoc
WHERE
    x_sid = @SID";
            // Copy-to rows are replaced wholesale: all existing rows for the sample are deleted,
            // then one row per current copyTo entry is written.
            dbSQL.ClearParameters();
            dbSQL.SetAndAdd("@SID",sample_.s_id,dbSQL);
            dbSQL.Delete(sQuery);

            // ADD COPY TO RECORDS
            foreach (var itm in sample_.copyTo)
            {
                sQuery =
                    @"
INSERT INTO
     xsamptodoc
SET
    x_sid = @SID,
    x_docid = @DocId
";
                dbSQL.ClearParameters();
                dbSQL.SetAndAdd("@SID", sample_.s_id, dbSQL);
                dbSQL.SetAndAdd("@DocId", itm.docId, dbSQL);
                dbSQL.Delete(sQuery);
            }
            

            // RELEASE THE LOCK
            if (fLock)
            {
                LockingModel.releaseLock(dLock);
            }
        }
        /// <summary>
        /// Builds the SET clause of an AOE insert or update, binding each value as a parameter on
        /// the shared proxy. Parameters are cleared first, so the returned text must be run before
        /// the proxy is used for another query.
        /// </summary>
        private static string SetAoeQuery(SampleAoeDto Dto, MySqlClientProxy dbSQL, string sQuery, bool fNew)
        {
            dbSQL.ClearParameters();

            sQuery += $" Set sid = {dbSQL.SetAndAdd("@Sid", Dto.sid, dbSQL)}";
            sQuery += $" ,reflabaoe_id = {dbSQL.SetAndAdd("@RefLab", Dto.aoe_idx, dbSQL)}";
            sQuery += $" ,value = {dbSQL.SetAndAdd("@Value", Dto.value, dbSQL)}";

            // Only updates get a WHERE on idx; inserts leave idx to the database.
            if (!fNew) sQuery += $" Where idx = {dbSQL.SetAndAdd("@Idx", Dto.idx, dbSQL)}";

            return sQuery;


        }

        /// <summary>
        /// Builds the SET clause for inserting or updating a samples row, binding every column as a
        /// named parameter on the shared proxy after clearing the previous ones. The SQL and its
        /// parameters belong together, so the text must be run before anything else clears the
        /// proxy.
        /// </summary>
        private static string setSampleQuery(SampleDto Dto, MySqlClientProxy dbSQL, string sQuery, bool fNew)
        {
            dbSQL.ClearParameters();

            sQuery += $" Set s_accno = {dbSQL.SetAndAdd("@Accno", Dto.s_accno, dbSQL)}";
            sQuery += $" ,s_dtcreate = {dbSQL.SetAndAdd("@DTcreated", Dto.s_dtcreate, dbSQL)}";
            sQuery += $" ,s_bycreated = {dbSQL.SetAndAdd("@BYcreated", Dto.s_bycreated, dbSQL)}";
            sQuery += $" ,s_dtordered = {dbSQL.SetAndAdd("@Dordered", Dto.s_dtordered, dbSQL)}";
            sQuery += $" ,s_byordered = {dbSQL.SetAndAdd("@BYordered", Dto.s_byordered, dbSQL)}";
            sQuery += $" ,s_collected = {dbSQL.SetAndAdd("@Collected", Dto.s_collected, dbSQL)}";
            sQuery += $" ,s_dtcollected = {dbSQL.SetAndAdd("@Dcollected", Dto.s_dtcollected, dbSQL)}";
            sQuery += $" ,s_bycollected = {dbSQL.SetAndAdd("@BYcollected", Dto.s_bycollected, dbSQL)}";
            sQuery += $" ,s_dtreceived = {dbSQL.SetAndAdd("@Dreceived", Dto.s_dtreceived, dbSQL)}";
            sQuery += $" ,s_byreceived = {dbSQL.SetAndAdd("@BYreceived", Dto.s_byreceived, dbSQL)}";
            sQuery += $" ,s_fasting = {dbSQL.SetAndAdd("@Fasting", Dto.s_fasting, dbSQL)}";
            sQuery += $" ,s_fastinghrs = {dbSQL.SetAndAdd("@Fastinghrs", Dto.s_fastinghrs, dbSQL)}";
            sQuery += $" ,s_orderphysician = {dbSQL.SetAndAdd("@Orderphysician", Dto.s_orderphysician, dbSQL)}";
            sQuery += $" ,s_orderlocation = {dbSQL.SetAndAdd("@Orderlocation", Dto.s_orderlocation, dbSQL)}";
            sQuery += $" ,s_visit = {dbSQL.SetAndAdd("@Visit", Dto.s_visit, dbSQL)}";
            sQuery += $" ,s_volunit = {dbSQL.SetAndAdd("@Volunit", Dto.s_volunit, dbSQL)}";
            sQuery += $" ,s_vol = {dbSQL.SetAndAdd("@Vol", Dto.s_vol, dbSQL)}";
            sQuery += $" ,s_comments = {dbSQL.SetAndAdd("@Comments", Dto.s_comments, dbSQL)}";
            sQuery += $" ,s_billed = {dbSQL.SetAndAdd("@Billed", Dto.s_billed, dbSQL)}";
            sQuery += $" ,s_dtbilled = {dbSQL.SetAndAdd("@DTbilled", Dto.s_dtbilled, dbSQL)}";
            sQuery += $" ,s_placersample = {dbSQL.SetAndAdd("@PlacerSample", Dto.s_placersample, dbSQL)}";
            sQuery += $" ,s_fillersample = {dbSQL.SetAndAdd("@FillerSample", Dto.s_fillersample, dbSQL)}";
            sQuery += $" ,s_hostid = {dbSQL.SetAndAdd("@Hostid", Dto.s_hostid, dbSQL)}";
            sQuery += $" ,s_status = {dbSQL.SetAndAdd("@Status", Dto.s_status, dbSQL)}";
            sQuery += $" ,s_clientUid = {dbSQL.SetAndAdd("@Uid", Dto.s_clientUid, dbSQL)}";
            sQuery += $" ,s_reviewed = {dbSQL.SetAndAdd("@Reviewed", Dto.s_reviewed, dbSQL)}";
            sQuery += $" ,s_dtreviewed = {dbSQL.SetAndAdd("@DTreviewed", Dto.s_dtreviewed, dbSQL)}";
            sQuery += $" ,s_reviewedby = {dbSQL.SetAndAdd("@ReviewedBy", Dto.s_reviewedby, dbSQL)}";
            sQuery += $" ,s_referencelab = {dbSQL.SetAndAdd("@RefLab", Dto.s_referencelab, dbSQL)}";
            sQuery += $" ,s_priority = {dbSQL.SetAndAdd("@Priority", Dto.s_priority, dbSQL)}";
            sQuery += $" ,s_eplinhealth = {dbSQL.SetAndAdd("@EpH", Dto.s_eplinhealth, dbSQL)}";
            sQuery += $" ,s_rincc = {dbSQL.SetAndAdd("@Rincc", Dto.s_rincc, dbSQL)}";
            sQuery += $" ,s_pregnant = {dbSQL.SetAndAdd("@Preg", Dto.s_pregnant, dbSQL)}";
            sQuery += $" ,s_cdcsymp = {dbSQL.SetAndAdd("@CdcS", Dto.s_cdcsymp, dbSQL)}";
            sQuery += $" ,s_symptomonset = {dbSQL.SetAndAdd("@Onset", Dto.s_symptomonset, dbSQL)}";

            // Updates are keyed by s_id; for inserts no id is bound and the database assigns one.
            if (!fNew) sQuery += $" Where s_id = {dbSQL.SetAndAdd("@Sid", Dto.s_id, dbSQL)}";

            return sQuery;


        }

        
        /// <summary>
        /// Recomputes statuses bottom-up with compositStatus: each cup test's status from its
        /// results, each matching order from its test, each cup from its tests, and the sample from
        /// its orders. Every changed item that was NoChange is flagged Update so the next save
        /// writes it.
        /// </summary>
        public static void propagateStatus(SampleDto thisSample)
        {
            var resultStatus = "O";
            var cupstatus = "O";

            // CALCULATE COMPLETE ORDER STATUS
            foreach (var thisCup in thisSample.cuplist)
            {
                cupstatus = "O";
                List<string> testStatus = new List<string>();
                List<string> resultList = new List<string>();

                // CALCUALTE TOTAL TEST STATUS
                foreach (var thisTest in thisCup.ctlist)
                {
                    // resultList is cleared per test, so each test's status counts only its own
                    // results.
                    resultStatus = "O";
                    resultList.Clear();
                    // Results of a test are found through the test's result definitions, matched
                    // to cup results by cr_rsid.
                    var t = TestModel.readAllResultsForTest(Convert.ToInt32(thisTest.ct_tsid));
                    foreach (var res in t)
                    {
                        var crlist = thisCup.crlist.FindAll(cr => cr.cr_rsid == res.rs_id);
                        foreach (var cr in crlist)
                        {
                            resultList.Add(cr.cr_rstatus);
                        }
                    }

                    resultStatus = compositStatus(resultList);
                    // composit status
                    testStatus.Add(resultStatus);
                    // apply test status
                    thisTest.ct_status = resultStatus;
                    // ct_status is assigned every time, so every cup test that was NoChange is
                    // flagged Update, even when its status is unchanged.
                    if (thisTest.Status == eStatus.NoChange) thisTest.Status = eStatus.Update;
                    // apply 
                    var ortm = thisSample.SampleOrders.Find(ord => ord.o_testid == thisTest.ct_tsid);
                    // The first order with the cup test's id takes the status; when it becomes "V"
                    // the current user and time are stamped as verifier.
                    if (ortm != null)
                    {
                        ortm.o_status = resultStatus;
                        if (resultStatus == "V")
                        {
                            ortm.o_verifyedby = QSCommonEnv.mUID;
                            ortm.o_dtverified = DateTime.Now;
                        }
                        if (ortm.Status == eStatus.NoChange) ortm.Status = eStatus.Update;
                    }
                }
                // APPLY COMPOSITE FOR WORKSTATION
                cupstatus = compositStatus(testStatus);
                                // The cup is only touched when its composite actually changes.
                                if (thisCup.cup_status != cupstatus)
                {
                    // A cup leaving "O" counts as collected: it takes the sample's collection
                    // time, or now if the sample has none, and its "O" results move to "C" along
                    // with their result data. Items still New keep that status so they are
                    // inserted, not updated.
                    if (thisCup.cup_status == "O")
                    {
                        thisCup.cup_collected = true;
                        if (thisCup.cup_dtcollected == DateTime.MinValue)
                        {
    
                            if (thisSample.s_dtcollected == DateTime.MinValue)
                                thisCup.cup_dtcollected = DateTime.Now;
                            else
                                thisCup.cup_dtcollected = thisSample.s_dtcollected;
                        }

                        foreach (var thisresult in thisCup.crlist)
                        {
                            if (thisresult.cr_rstatus != "O") continue;

                            thisresult.cr_rstatus = "C";
                            if(thisresult.Status != eStatus.New)  thisresult.Status = eStatus.Update;
                            thisresult.resultdata.r_status = "C";
                            if (thisresult.resultdata.Status != eStatus.New)  thisresult.resultdata.Status = eStatus.Update;

                        }
                    }  
                    thisCup.cup_status = cupstatus;
                }
            }
            // NOW WRITE SAMPLE STATUS
            // Need to check status of all results
            var SampleList = new List<string>();
            // The sample status comes from order statuses only. With no orders the empty list
            // gives "O".
            foreach (var itm in thisSample.SampleOrders)
            {
                SampleList.Add(itm.o_status);
            }
            var sampleStatus = compositStatus(SampleList);
            // The sample's Status is only raised to Update when s_status changes.
            if (thisSample.s_status != sampleStatus)
            {
                thisSample.s_status = sampleStatus;
                if (thisSample.Status == eStatus.NoChange) thisSample.Status = eStatus.Update;
            }
        }

        /// <summary>
        /// Rolls a list of status codes into one. Order matters: all "D" gives "D"; all "V" or all
        /// "U" ignoring "D" gives that code; any "S", "R" or "V" gives "S"; any "C" gives "C"; else
        /// "O". Example: {"V","D"} gives "V", {"V","O"} gives "S", {"C","O"} gives "C". An empty
        /// list returns "O".
        /// </summary>
        private static string compositStatus(List<string> list)
        {
            if (list.Count == 0) return "O";
            // The all-"D" check must come first: IsAllstatus with fIgnoreDeleted skips every "D",
            // so an all-"D" list would otherwise count as all "V".
            if (IsAllstatus(list, "D")) return "D";
            if (IsAllstatus(list, "V", true)) return "V";
            if (IsAllstatus(list, "U", true)) return "U";
            if (list.Contains("S") || list.Contains("R") || list.Contains("V")) return "S";
            if (list.Contains("C")) return "C";
            return "O";
        }

        /// <summary>
        /// Returns true when every item equals status, optionally skipping "D" items. An empty
        /// list, or a list of only "D" when skipping, returns true, so callers must handle those
        /// cases first.
        /// </summary>
        private static bool IsAllstatus(List<string> list, string status, bool fIgnoreDeleted = false)
        {
            foreach (var itm in list)
            {
                if (fIgnoreDeleted)
                    if (itm == "D") continue;
                if (itm != status) return false;
            }
            return true;
        }

        /// <summary>
        /// Stores a flag composite on each cup. Both running values reset for each cup, so each
        /// cup's composite covers only its own results.
        /// </summary>
        public static void CupCompositStatus(List<CupDto> cupList)
        {
            var resultComposite = "N";
            var testflag = "N";
            foreach (var thisCup in cupList)
            {
                testflag = "N";
                resultComposite = "N";

                // GET THE TEST FLAGS FROM THE CUP
                foreach (var thisTest in thisCup.ctlist)
                {
                    // Results count for a test only when both their cr_ctest and their cr_wid
                    // match this test and the cup's workstation.
                    var crlist = thisCup.crlist.FindAll(cr => (cr.cr_ctest == thisTest.ct_tsid)&& (cr.cr_wid == thisCup.cup_wid));
                    if (crlist.Count == 0) continue;
                    foreach (var cr in crlist)
                    {
                        resultComposite = resultComposit(resultComposite,cr.cr_resflag);
                    }

                    // resultComposite is not reset between tests of the same cup, so it carries
                    // the highest flag seen so far and testflag follows it.
                    testflag = resultComposit(testflag,resultComposite);
                }
                thisCup.res_composit = testflag;

            }
        }

        private static string resultComposit(string sResultComposit, string resflag)
        {
            switch (resflag)
            {
                case "I":
                    sResultComposit = "I";
                    break;
                case "L":
                case "H":
                case "A":
                    if ((sResultComposit != "I") && (sResultComposit != "C")) sResultComposit = "A";
                    break;
                case "C":
                case "CL":
                case "CH":
                    if (sResultComposit != "I") sResultComposit = "C";
                    break;
            }

            return sResultComposit;
        }

        /// <summary>
        /// Returns the newest oo_dt for the device across all orders' output entries, ignoring
        /// unreported ones with DateTime.MinValue; MinValue means nothing was reported.
        /// </summary>
        public static DateTime GetInterimLastReported(SampleDto dto_, int? devid_)
        {
            var lastDateTime = DateTime.MinValue;
            var dateTime = DateTime.MinValue;
            foreach (var itm in dto_.SampleOrders)
            {
                var sortedOut = itm.OutList.FindAll(o=>o.oo_devid == devid_).OrderByDescending(d => d.oo_dt).ToList();
                if (sortedOut.Count > 0)
                {
                    dateTime = sortedOut[0].oo_dt;
                    if ((dateTime != DateTime.MinValue) && (lastDateTime == DateTime.MinValue)) lastDateTime = dateTime;
                    else if((dateTime != DateTime.MinValue) && (lastDateTime != DateTime.MinValue)){
                        // DateTime.Compare returns 1 when dateTime is later, so only a newer time
                        // replaces the running value.
                        if (DateTime.Compare(dateTime, lastDateTime) == 1)
                        {
                            lastDateTime = dateTime;
                        }
                    }
                }
            }
            return lastDateTime;
        }
        /// <summary>
        /// Returns so_dt of the first matching entry in list order, not the earliest date; no entry
        /// gives DateTime.MinValue.
        /// </summary>
        public static DateTime GetFinalFirstReported(SampleDto dto_, int? devid_)
        {
            var lastDateTime = DateTime.MinValue;
            var dateTime = DateTime.MinValue;
            var sortedList = dto_.soutList.FindAll(s => s.so_devid == devid_);
            if (sortedList.Count > 0) return sortedList[0].so_dt;
            return DateTime.MinValue;
        }
        /// <summary>
        /// Sorts matching entries by so_dt descending and returns the newest; MinValue only when
        /// every entry is unreported or none exists.
        /// </summary>
        public static DateTime GetFinalLastReported(SampleDto dto_, int? devid_)
        {
            var lastDateTime = DateTime.MinValue;
            var dateTime = DateTime.MinValue;
            var sortedList = dto_.soutList.FindAll(s=>s.so_devid == devid_).OrderByDescending(d => d.so_dt).ToList();
            if (sortedList.Count > 0) return sortedList[0].so_dt;
            return DateTime.MinValue;
        }
		/// <summary>
		/// A pending entry is one for the device whose so_dt is still DateTime.MinValue; null when
		/// all are reported or the device has no entry.
		/// </summary>
		public static SoutListDto GetNotReported(SampleDto dto_, int? devid_)
		{
			return dto_.soutList.Find(s=>s.so_devid == devid_ && s.so_dt == DateTime.MinValue);
		}
		/// <summary>
		/// Same rule for an order's output list using oo_dt.
		/// </summary>
		public static OOutListDto GetNotReported(OrderDto dto_, int? devid_)
		{
			return dto_.OutList.Find(o=>o.oo_devid == devid_ && o.oo_dt == DateTime.MinValue);
		}
		
		/// <summary>
		/// Returns true while any result or order of the sample is in a status other than "V" or
		/// "D"; only a sample whose results and orders are all verified or deleted returns false.
		/// </summary>
		public static bool IsRaceCondition(SampleDto dto_)
		{
			var match = dto_.resultList.Find(r=>(r.r_status != "V" && r.r_status != "D"));
			if(match != null) return true;
			var omatch = dto_.SampleOrders.Find(o=>(o.o_status != "V" && o.o_status != "D"));
			if(omatch!= null) return true;
			return false;
		}

    }
}
