/*
 * Routes each open order of a sample either to in-house workstations or to a reference lab, then
 * builds or updates the per-workstation cups, container tests and result rows on that sample.
 * ApplyBusinessRules picks a reference lab per test, records a RefsamplesDto for it, tags the
 * order and its container, and then calls ProcessCup for every routed order. Afterwards
 * ApplyReflexRules adds or removes orders and saves the sample. ProcessCup picks workstations
 * through a facility fallback chain, and ByContainer syncs container dates and statuses and
 * creates, revives or deletes the cup, ctest and cresult rows. All state is shared by changing the
 * SampleDto and its lists in place, so later orders see cups that earlier orders created.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using xLab.Enums;
using xLab.Common;
using System.Data;
using prineTia.Framework;
using MySqlClient;
using prineTia.Connector.ClientSocket;


namespace xLab.Common
{
    public class BusinessRules
    {
        /// <summary>
        /// Returns one RefsamplesDto for each order sent to a reference lab. Any exception is
        /// logged and yields an empty list, so a failure looks the same as a sample with no
        /// reference-lab orders. Changes made to the sample before the exception stay on it.
        /// </summary>
        public static List<RefsamplesDto> ApplyBusinessRules(PatientDto patient_, VisitDto visit_, SampleDto sample_, Common.eOrderSource orderSource_ = Common.eOrderSource.xLab)
        {
            List<RefsamplesDto> refList = new List<RefsamplesDto>();

            bool success = false;
            try
            {
                PatientDto PatientSelected = patient_;
                VisitDto Visit = visit_;
                SampleDto Sample = sample_;

                ReferenceLabDto reference = null;

                Functions functions = new Functions(QSCommonEnv.Facility);

                using (MySqlClientProxy proxy = new MySqlClientProxy())
                {
                    foreach (OrderDto order in Sample.SampleOrders)
                    {
                        // Completed orders are skipped entirely, so they get neither cups nor a
                        // RefsamplesDto.
                        if (order.Status == eStatus.complete)
                        {
                            continue;
                        }
                        reference = null;
                        int? test = order.o_testid;
                        TestsDto tst = TestModel.FromTid(test);
                        // Tests flagged ts_noreport get no routing or cup work in this loop.
                        if (tst.ts_noreport)
                            continue;
                        // The candidate labs are those whose TestEqu list contains this test id.
                        // The number of candidates chooses the branch below.
                        List<ReferenceLabDto> referenceList = ReferenceLabModel.Persistent.FindAll(p => p.TestEqu.Find(t => t.tsid == test) != null);

                        if (referenceList.Count == 0) //  ALL INTERNAL - NO REFERENCE ASSOSIACTED WITH TEST
                        {
                            //  Sample
                            ProcessCup(order, Sample, patient_.pt_facility.Value, orderSource_);
                        }
                        else
                        {
                            // With several candidates, the first lab in list order that has all
                            // four rules for this test wins. Example: a lab with matching
                            // billing-type, visit-type and insurance rules but no rule for the
                            // sample's s_priority is passed over.
                            if (referenceList.Count > 1)
                            {
                                foreach (ReferenceLabDto r in referenceList)
                                {
                                    RefLabRuleDTO billRule = r.Rules.Find(r1 => (r1.rule_type == eRefLabRuleType.BillingType && r1.rule_itm == Visit.v_billtype && r1.testid == test));
                                    RefLabRuleDTO vtRule = r.Rules.Find(r1 => (r1.rule_type == eRefLabRuleType.VisitType && r1.rule_itm == Visit.v_type && r1.testid == test));
                                    RefLabRuleDTO insRule = r.Rules.Find(r1 => (r1.rule_type == eRefLabRuleType.InsCompany && r1.rule_itm == Visit.insurance.vins_pinsurance && r1.testid == test));
                                    RefLabRuleDTO priRule = r.Rules.Find(r1 => (r1.rule_type == eRefLabRuleType.SamplePriority && r1.rule_itm == Sample.s_priority && r1.testid == test));
                                    if (billRule != null && vtRule != null && insRule != null && priRule != null)
                                    {
                                        reference = r;
                                        break;
                                    }
                                }
                            }
                            else if (referenceList.Count == 1)
                            {
                                // A single candidate is used without checking any of its rules.
                                reference = referenceList[0];
                            }
                            // When no candidate matched every rule, the order falls back to
                            // in-house processing, the same as a test with no reference lab.
                            if (reference == null)
                            {
                                ProcessCup(order, Sample, patient_.pt_facility.Value, orderSource_);         //  Sample
                            }
                            else
                            {
                                // DateTime.MinValue marks the entry as not yet uploaded or
                                // received. One entry is added per order, so a sample with two
                                // reference-lab orders yields two entries with the same sid.
                                RefsamplesDto dataRefSample = new RefsamplesDto()
                                {
                                    instid = reference.instrument.inst_id,
                                    uploaded = DateTime.MinValue,
                                    recieved = DateTime.MinValue,
                                    sid = Sample.s_id,
                                    status = string.Empty
                                };
                                refList.Add(dataRefSample);

                                // The container found for the order and the order itself both take
                                // the chosen lab's ref_idx before ProcessCup runs.
                                SampleContainerDto dContainer = GetSampleContainerFromOrder(order, sample_);
                                dContainer.cont_reflab = reference.ref_idx;
                                order.o_reflab = reference.ref_idx;
                                ProcessCup(order, Sample, patient_.pt_facility.Value, orderSource_);         //  Reference Lab
                            }
                        }
                    }
                    // Reflex rules run once, after all orders are routed, and they see the orders
                    // as changed above.
                    ApplyReflexRules(patient_, visit_, sample_, orderSource_);
                }
            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "WorkstationModel-Persistent", ex.Message);
                return new List<RefsamplesDto>();
            }
            return refList;
        }

        /// <summary>
        /// Gets actions from Functions.selectReflex for the sample. An Add creates an order only
        /// when that test is not already on the sample, and a Delete removes the order through
        /// SampleModel. The sample is saved whenever at least one action came back.
        /// </summary>
        public static void ApplyReflexRules(PatientDto patient_, VisitDto visit_, SampleDto sample_, Common.eOrderSource orderSource_)
        {

            bool isTestExist = false; // bypass other additional/reflex signaling
            Functions functions = new Functions(patient_.pt_facility);

            List<Actions> actions = functions.selectReflex(patient_, visit_, sample_, out isTestExist, false);

            foreach (Actions action in actions)
            {
                if (action.action == eActions.Add)
                {
                    // An Add for a test that is already ordered does nothing, so evaluating the
                    // reflex rules again does not duplicate orders.
                    OrderDto order = sample_.SampleOrders.Find(o => o.o_testid == action.testid);
                    if (order == null)
                    {
                        // Add new order for the reflex  
                        SampleModel.AddOrderToSample(sample_, action.testid, patient_.pt_facility);

                        TestsDto newtest = TestModel.FromTid(action.testid);
                        // The order is looked up again because AddOrderToSample creates the new
                        // OrderDto inside the sample.
                        order = sample_.SampleOrders.Find(o => o.o_testid == action.testid);
                        // Reportable reflex tests get cups through ProcessCup. Non-reportable ones
                        // get no container and a fresh containerGUID, and take the orderer and
                        // verifier from the sample's s_bycollected.
                        if (!newtest.ts_noreport)
                        {
                            ProcessCup(order, sample_, patient_.pt_facility.Value, orderSource_);
                        }
                        else
                        {
                            order.o_orderedby = sample_.s_bycollected;
                            order.o_verifyedby = sample_.s_bycollected;
                            order.Conainer = null;
                            order.containerGUID = Guid.NewGuid().ToString();
                        }
                    }
                }
                else if (action.action == eActions.Delete)
                {
                    SampleModel.RemoveOrderFromSample(sample_, action.testid);
                }
            }

            if (actions.Count > 0) // reset FromServer Modes for SampleDto object
            {
                // Saving happens even when every Add was a no-op, as long as the action list was
                // not empty.
                if (sample_.Status == eStatus.complete)
                    sample_.Status = eStatus.loaded;
                SampleModel.InsertOrUpdate(sample_);
            }
        }

        /// <summary>
        /// Builds or updates the cup for one order on one workstation. It first copies the order's
        /// dates onto the container and applies the handling for the order source. Then it either
        /// marks ctest and cresult rows deleted, for deleted, report or "D" orders, or adds the
        /// ctest and result rows.
        /// </summary>
        private static void ByContainer(OrderDto order_, SampleDto sampleDto_, WorkstationDto ws, int facility_, eOrderSource orderSource_)
        {
            TestsDto test = TestModel.FromTid(order_.o_testid);
            InstrumentDto instrument = ws.Instrument;
            bool parent = false;
            SampleContainerDto dContainer = GetSampleContainerFromOrder(order_, sampleDto_);
            // Without a matching container there is nothing to do for this workstation.
            if (dContainer == null)
                return;

            // Ordered and collected data are copied only while the container has none. The first
            // order processed for a shared container therefore sets them.
            if (dContainer.cont_dtordered == DateTime.MinValue)
            {
                dContainer.cont_dtordered = order_.o_dtordered;
                dContainer.cont_orderedby = order_.o_orderedby;
            }
            dContainer.cont_dtrequested = dContainer.cont_dtordered;

            if (dContainer.cont_dtcollected == DateTime.MinValue)
            {
                if (order_.o_dtcollected != DateTime.MinValue)
                {
                    dContainer.cont_dtcollected = order_.o_dtcollected;
                    dContainer.cont_bycollected = order_.o_collectedby;
                    dContainer.cont_collected = true;
                }
            }
            // A complete or deleted container is reopened as loaded so it is handled again with
            // this order.
            if (dContainer.Status == eStatus.complete || dContainer.Status == eStatus.deleted)
                dContainer.Status = eStatus.loaded;

            switch (orderSource_)
            {
                case eOrderSource.xLab:

                    // Received data is copied only when the workstation sits at the parent of the
                    // ordering facility. Example: the ordering facility's parent is 1 and
                    // ws.WsFacility is 1, so the sample's s_dtreceived and s_byreceived go onto a
                    // container that has no receive date yet.
                    FacilityDto parentFacility = FacilityModel.ParentFacility(facility_);

                    if (ws.WsFacility == parentFacility.fid)
                    {
                        if (dContainer.cont_dtreceived == DateTime.MinValue)
                        {
                            if (sampleDto_.s_dtreceived != DateTime.MinValue)
                            {
                                dContainer.cont_dtreceived = sampleDto_.s_dtreceived;
                                dContainer.cont_receivedby = sampleDto_.s_byreceived;
                                if (dContainer.Status == eStatus.complete)
                                    dContainer.Status = eStatus.loaded;
                            }
                        }
                        parent = true;
                    }
                    break;
                case eOrderSource.Host:
                    break;
                case eOrderSource.Portal:
                    break;
                // For test-based orders the collection values are also written as the received
                // date and receiver.
                case eOrderSource.TestBased:
                    if (order_.o_collected)
                    {
                        if (dContainer.cont_dtcollected != DateTime.MinValue)
                        {
                            dContainer.cont_dtcollected = order_.o_dtcollected;
                            dContainer.cont_bycollected = order_.o_collectedby;
                            dContainer.cont_collected = true;
                            dContainer.cont_dtreceived = order_.o_dtcollected;
                            dContainer.cont_receivedby = order_.o_collectedby;
                            if (dContainer.Status == eStatus.complete)
                                dContainer.Status = eStatus.loaded;
                        }
                    }
                    break;
                // An unknown order source stops here, before any cup work.
                default:
                    return;
            }

            CupDto cup = null;
            // An unsaved container is matched by GUID and workstation. A saved one is matched by
            // container id and workstation, ignoring deleted cups.
            if (dContainer.cont_idx == null)
            {
                cup = sampleDto_.cuplist.Find(c => c.container_guid == order_.containerGUID && c.cup_wid == ws.Id);
            }
            else
            {
                cup = sampleDto_.cuplist.Find(c => c.cup_containerid == dContainer.cont_idx && c.cup_wid == ws.Id && c.Status != eStatus.deleted);
            }

            // A "D" order with no live cup has nothing to remove, so no cup is created for it.
            if ((cup == null || cup.Status == eStatus.deleted) && order_.o_status == "D")
                return;

            if (cup == null || cup.cup_wid != ws.Id)
            {
                // A new cup starts with cup_status "O", or "C" when the container already has a
                // collection date, and carries the container's cont_idx once it has been saved.
                cup = new CupDto()
                {
                    container_guid = order_.containerGUID,
                    cup_wid = ws.Id,
                    cup_referenceby = 2,
                    cup_instrument = ws.InstrumentId,
                    cup_stype = test.SampleTypeId,
                    cup_container = dContainer.cont_contid,
                    cup_status = "O",
                };
                if (dContainer.cont_idx != null)
                {
                    cup.cup_containerid = dContainer.cont_idx;
                }
                if (dContainer.cont_dtcollected != DateTime.MinValue)
                    cup.cup_status = "C";

                // Adding the cup to cuplist lets later orders that share this container and
                // workstation find it.
                sampleDto_.cuplist.Add(cup);
            }

            // Deleted, report-status and "D" orders take the removal path, and all other orders
            // take the path that adds work.
            if (order_.Status == eStatus.deleted || order_.Status == eStatus.report || order_.o_status == "D")
            {
                if (cup != null)
                {
                    CtestsDto ctest = cup.ctlist.Find(ct => ct.ct_tsid == test.ts_id);
                    if (ctest != null)
                        ctest.Status = eStatus.deleted;

                    List<ResultsDto> testResults = TestModel.readAllResultsForTest(test.ts_id);
                    // Only result definitions of this test that the workstation also lists are
                    // considered.
                    List<WorkstationResultsDto> resultList = ws.resultList.Where(p => testResults.Any(p1 => p1.rs_id == p.ResultId)).ToList();

                    foreach (WorkstationResultsDto itm in resultList)
                    {
                        List<CresultsDto> crs = cup.crlist.FindAll(cr => cr.cr_rsid == itm.ResultId);
                        foreach (CresultsDto cr in crs)
                        {
                            DResultDto dr = order_.Results.Find(or => or.r_rsid == itm.ResultId);
                            if (dr != null)
                            {
                                // A cresult is marked deleted only when the order's matching
                                // result row has r_status "D".
                                if (dr.r_status == "D")
                                    cr.Status = eStatus.deleted;
                            }
                        }
                    }

                    // When no live ctest remains, the cup and its container are marked deleted.
                    // Otherwise they are reopened as loaded.
                    int countNotDeletedCTs = cup.ctlist.FindAll(ct => ct.Status != eStatus.deleted).Count;
                    if (countNotDeletedCTs == 0) // set container & workstation rows to status deleted
                    {
                        cup.Status = eStatus.deleted;
                        if (cup.container != null && (cup.container.Status == eStatus.complete || cup.container.Status == eStatus.loaded))
                            cup.container.Status = eStatus.deleted;
                        if (cup.container != null && (dContainer.Status == eStatus.complete || dContainer.Status == eStatus.loaded))
                            dContainer.Status = eStatus.deleted;
                    }
                    else // set container & workstation rows to status incomplete
                    {
                        if (cup.Status == eStatus.complete)
                            cup.Status = eStatus.loaded;
                        if (cup.container.Status == eStatus.complete)
                            cup.container.Status = eStatus.loaded;
                        if (dContainer.Status == eStatus.complete)
                            dContainer.Status = eStatus.loaded;
                    }
                }
            }
            else
            {
                // Orders in loaded status stop here, so no ctest or result rows are added for
                // them.
                if (order_.Status == eStatus.loaded)
                    return;
                CtestsDto ctest = null;
                // A container with a collection date passes collection on to the order and the
                // cup, and revives a deleted cup.
                if (dContainer.cont_dtcollected != DateTime.MinValue)
                {
                    order_.o_collected = sampleDto_.s_collected;
                    order_.o_dtcollected = dContainer.cont_dtcollected;
                    order_.o_collectedby = dContainer.cont_bycollected;
                    order_.o_status = "C";
                    cup.cup_status = "C";
                    cup.cup_dtcollected = dContainer.cont_dtcollected;
                    cup.cup_collected = true;
                    if (cup.Status == eStatus.deleted)
                        cup.Status = eStatus.loaded;
                }

                // A ctest is added only once per test per cup, and its status follows o_collected.
                if (cup.ctlist.Find(ct => ct.ct_tsid == order_.o_testid) == null)
                {
                    ctest = new CtestsDto()
                    {
                        ct_tsid = test.ts_id,
                        ct_wid = ws.Id,
                        ct_oid = order_.o_id,
                    };
                    ctest.ct_status = order_.o_collected ? "C" : "O";
                    cup.ctlist.Add(ctest);
                    if (cup.Status == eStatus.complete || cup.Status == eStatus.deleted)
                        cup.Status = eStatus.loaded;
                }
                // Makes the cup point at the container instance held by this sample.
                if (cup.container != dContainer)
                    cup.container = dContainer;

                List<ResultsDto> resultList = TestModel.readAllResultsForTest(test.ts_id);

                // Results with rs_type 3 are added to the cup even when the workstation does not
                // list them, and always as required. An existing row that is not "D" is reused,
                // and revived if it was deleted.
                List<ResultsDto> calculatedResults = resultList.FindAll(r => r.rs_type == 3);
                foreach (ResultsDto calRes in calculatedResults)
                {
                    CresultsDto cres = cup.crlist.Find(cr => cr.cr_rsid == calRes.rs_id && cr.cr_rstatus != "D");
                    if (cres == null)
                    {
                        cres = new CresultsDto()
                        {
                            cr_rsid = calRes.rs_id,
                            cr_wid = ws.Id,
                            cr_ctest = test.ts_id,
                            cr_resultrequired = true,
                            cr_rstatus = order_.o_collected ? "C" : "O",
                        };
                        cup.crlist.Add(cres);
                    }
                    else
                    {
                        if (cres.Status == eStatus.deleted)
                            cres.Status = eStatus.loaded;
                    }
                }

                // Workstation results that do not belong to this test are skipped. For the
                // matching ones, the sample's non-"D" result row has its status reset from
                // o_collected. A missing cresult is created with rs_resultrequired read through
                // ResultsModel.
                foreach (WorkstationResultsDto res in ws.resultList)
                {
                    ResultsDto rsTest = resultList.Find(r => r.rs_id == res.ResultId);
                    if (rsTest == null)
                        continue;

                    DResultDto dres = sampleDto_.resultList.Find(r => r.r_rsid == res.ResultId && r.r_status != "D");
                    if (dres != null)
                        dres.r_status = order_.o_collected ? "C" : "O";

                    CresultsDto cres = cup.crlist.Find(cr => cr.cr_rsid == res.ResultId);
                    if (cres == null)
                    {
                        ResultsDto result = ResultsModel.FromId(res.ResultId);
                        cres = new CresultsDto()
                        {
                            cr_rsid = res.ResultId,
                            cr_wid = ws.Id,
                            cr_ctest = test.ts_id,
                            cr_resultrequired = result.rs_resultrequired,
                            cr_rstatus = order_.o_collected ? "C" : "O",
                        };
                        cup.crlist.Add(cres);
                    }
                    else
                    {
                        if (cres.Status == eStatus.deleted)
                            cres.Status = eStatus.loaded;
                    }
                }
            }
        }

        /// <summary>
        /// Completed orders and orders with o_status "V" are left alone. Every other order goes
        /// through ByContainer for each workstation returned, except workstations with the
        /// ReferenceLab download type, which get no cup here.
        /// </summary>
        private static void ProcessCup(OrderDto order_, SampleDto sampleDto_, int facility_, eOrderSource orderSource_)
        {
            if (order_.Status == eStatus.complete || order_.o_status == "V")
                return;

            List<WorkstationDto> wsList = GetWorkstationList(order_, facility_);
            if (wsList.Count == 0)       //  No suitable workstation
                return;

            foreach (WorkstationDto ws in wsList)
            {
                if (ws.DownloadType == WorkstationDownloadType.ReferenceLab)
                {
                }
                else
                    ByContainer(order_, sampleDto_, ws, facility_, orderSource_);
            }
        }

        /// <summary>
        /// Narrows the test's workstations in three steps: first those at the ordering facility,
        /// then those at the facility from FacilityModel.FromClient, then those at the main lab.
        /// Example: no workstation at facility 5, but one at FromClient(5), so that one is
        /// returned. The list may come back empty.
        /// </summary>
        private static List<WorkstationDto> GetWorkstationList(OrderDto order_, int? orderingFacility_)
        {
            // o_testid must be set, or .Value throws before any lookup.
            List<WorkstationDto> wsList = WorkstationModel.ReadByTest(order_.o_testid.Value);
            List<WorkstationDto> tList = wsList.FindAll(w => w.WsFacility == orderingFacility_);
            if (tList.Count > 0)
            {
                wsList = tList;
            }
            else
            {
                FacilityDto parent = FacilityModel.FromClient(orderingFacility_);
                tList = wsList.FindAll(w => w.WsFacility == parent.fid);
                if (tList.Count == 0)
                {
                    parent = FacilityModel.MainLab();
                    tList = wsList.FindAll(w => w.WsFacility == parent.fid);
                    wsList = tList;
                }
                else
                {
                    wsList = tList;
                }
            }
            return wsList;
        }

        /// <summary>
        /// Unsaved orders (New or Undefined status) find their container by GUID, others by container
        /// index. A found container is linked back to the order; otherwise null is returned.
        /// </summary>
        public static SampleContainerDto GetSampleContainerFromOrder(OrderDto order_, SampleDto sampleDto_)
        {
            SampleContainerDto dContainer = null;
            if (order_.Status == eStatus.Undefined || order_.Status == eStatus.New)
            {
                dContainer = sampleDto_.containerList.Find(c => c.guid == order_.containerGUID);
                if (dContainer != null)
                    order_.Conainer = dContainer;
            }
            else
            {
                dContainer = sampleDto_.containerList.Find(c => c.cont_idx == order_.o_containerid);
                if (dContainer != null)
                    order_.Conainer = dContainer;
            }

            if (dContainer == null)
                return null;
            return dContainer;
        }

    }
}
