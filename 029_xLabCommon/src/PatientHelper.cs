/*
 * Collects helpers for patient and sample handling: lookups that turn ids or codes into codes or
 * descriptions through the model classes, wrappers that each run one SQL statement on a fresh
 * MySqlClientProxy, and cup deletion. samplePrep carries the main logic. It pushes a sample's
 * collection data down to its containers, their orders, the matching cup tests and cup results,
 * and the sample's direct results, and it keeps their C/O status codes in step with whether the
 * sample is collected. Objects found Unsaved along the way become Pending, and the method itself
 * saves nothing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using prineTia.Framework;

namespace xLab.Common
{
    public class PatientHelper
    {
        xLogger logger = xLogger.Instance;
        public enum eAddTestErrors
        {
            None,
            NoWorklist,
            DuplicateTest
        }
        public PatientHelper()
        {

        }
        public string removestate { get; set; }
        public string rflag { get; set; }
        public string rlow { get; set; }
        public string rhigh { get; set; }
        public string rrString { get; set; }
        public int numcontainers { get; set; }
        public string returnTechCode(int? id)
        {
            return UserModel.ReadUserCode(id);
        }
        /// <summary>
        /// Returns the whole hours between the two times, rounded by Convert.ToInt32 to the nearest
        /// integer, with ties going to the even number. A MinValue input or reversed order gives 0.
        /// Example: 08:00 to 10:40 is 2.67 hours and is returned as 3.
        /// </summary>
        public int returnHourDiff(DateTime oldest, DateTime newest)
        {
            if (newest == DateTime.MinValue || oldest == DateTime.MinValue) return 0;
            if (oldest > newest) return 0;
            return Convert.ToInt32(newest.Subtract(oldest).TotalHours);
        }
        /// <summary>
        /// Each generic query opens and disposes its own proxy, so consecutive calls share no
        /// connection or transaction.
        /// </summary>
        public bool genericNonQuery(string sQuery_)
        {
            using (MySqlClient.MySqlClientProxy dbh = new MySqlClient.MySqlClientProxy())
            {
                return dbh.NonQuery(sQuery_);
            }
        }
        public int genericCountQuery(string sQuery_)
        {
            using (MySqlClient.MySqlClientProxy dbh = new MySqlClient.MySqlClientProxy())
            {
                return dbh.GetScalarInt(sQuery_);
            }
        }
        public DataTable genericDtQuery(string sQuery_)
        {
            using (MySqlClient.MySqlClientProxy dbh = new MySqlClient.MySqlClientProxy())
            {
                return dbh.DtQuery(sQuery_);
            }
        }
        /// <summary>
        /// The FromCode result is dereferenced directly, so a null lookup throws here. This differs
        /// from the int? overload of returnVisitType, which falls back to an empty string.
        /// </summary>
        public int returnRelationshipByCode(string code_)
        {
            return RelationshipModel.FromCode(code_).rel_id;
        }
        /// <summary>
        /// An unknown id gives an empty string instead of an exception.
        /// </summary>
        public string returnVisitType(int? type_)
        {
            VisitTypeDto thistype = VisitTypeModel.FromId(type_);
            if (thistype == null) return string.Empty;
            return thistype.vt_desc;
        }
        /// <summary>
        /// Reads vt_id.Value, which throws when the found type has no id; a null lookup result
        /// throws too.
        /// </summary>
        public int returnVisitType(string vtype_)
        {
            return VisitTypeModel.FromCode(vtype_).vt_id.Value;
        }
        /// <summary>
        /// Returns the first visit of the patient read by visit placer; an empty Visits list
        /// throws.
        /// </summary>
        public VisitDto readVisitByPlacer(string placer, PatientDto localPatientDto)
        {
            return PatientModel.Read(placer, ePatientRead.VisitPlacer).Visits[0];
        }
        public bool saveVisit(VisitDto visit_)
        {
            return VisitModel.InsertOrUpdate(visit_);
        }
        public string readOrdDocByID(int? id_)
        {
            return PhysicianModel.FromId(id_, false).doc_code;
        }
        public string readOrdLocByID(int? id_)
        {
            return LocationModel.FromId(id_).loc_code;
        }

        //PREP SAMPLE, PUT STATUS IN STATUS...   
        public void samplePrep(SampleDto thisSampleDto)
        {
            // A null sample is ignored.
            if (thisSampleDto == null) return;
            List<OrderDto> ThisContainersOrders;
            foreach (SampleContainerDto thisContainer in thisSampleDto.containerList)
            {
                // Either branch of this condition leaves the container time equal to the sample's.
                // The sample is therefore the source for time, collector and collected flag, and
                // the container then passes them on to its orders below.
                if (thisContainer.cont_dtcollected == DateTime.MinValue || thisContainer.cont_dtcollected != thisSampleDto.s_dtcollected) thisContainer.cont_dtcollected = thisSampleDto.s_dtcollected;
                thisContainer.cont_bycollected = thisSampleDto.s_bycollected;
                thisContainer.cont_collected = thisSampleDto.s_collected;
                // Only Unsaved becomes Pending, and other states are kept. The same promotion is
                // applied to every order, cup test, cup result, cup and result touched below.
                if (thisContainer.Status == xLab.Enums.eStatus.Unsaved) thisContainer.Status = xLab.Enums.eStatus.Pending;
                // Orders belong to a container when o_containerid equals cont_idx.
                if (thisContainer.Status == xLab.Enums.eStatus.New)
                    ThisContainersOrders = thisSampleDto.SampleOrders.FindAll(o => o.o_containerid == thisContainer.cont_idx);
                else ThisContainersOrders = thisSampleDto.SampleOrders.FindAll(o => o.o_containerid == thisContainer.cont_idx);
                foreach (OrderDto order in ThisContainersOrders)
                {
                    // Only orders in status C or O are updated; an order with any other status
                    // code keeps it along with its collection data.
                    if (order.o_status == "C" || order.o_status == "O")
                    {
                        order.o_collectedby = thisContainer.cont_bycollected;
                        order.o_dtcollected = thisContainer.cont_dtcollected;
                        order.o_collected = thisContainer.cont_collected;
                        if (!order.o_orderedby.HasValue) order.o_orderedby = thisSampleDto.s_byordered;
                        // A collected sample gives status C, and an uncollected sample gives O.
                        // The cup tests and results below copy this status.
                        if (thisSampleDto.s_collected) order.o_status = "C"; else order.o_status = "O";
                        if (order.Status == xLab.Enums.eStatus.Unsaved) order.Status = xLab.Enums.eStatus.Pending;
                        foreach (CupDto cup in thisSampleDto.cuplist)
                        {
                            // Every cup of the sample is searched for each order, so one order can
                            // update tests and results in several cups. Tests match on test id,
                            // and only the first matching test in a cup is updated.
                            CtestsDto ctest = cup.ctlist.Find(ct => ct.ct_tsid == order.o_testid);
                            if (ctest != null)
                            {
                                ctest.ct_status = order.o_status;
                                if (ctest.Status == xLab.Enums.eStatus.Unsaved) ctest.Status = xLab.Enums.eStatus.Pending;
                            }
                            List<CresultsDto> crfinds = cup.crlist.FindAll(cr => cr.cr_ctest == order.o_testid);
                            foreach (CresultsDto crfind in crfinds)
                            {
                                // Only cup results still in C or O follow the order's new status,
                                // both on the result and on its resultdata, which must be set.
                                if (crfind.cr_rstatus == "C" || crfind.cr_rstatus == "O")
                                {
                                    crfind.cr_rstatus = order.o_status;
                                    if (crfind.Status == xLab.Enums.eStatus.Unsaved) crfind.Status = xLab.Enums.eStatus.Pending;
                                    crfind.resultdata.r_status = order.o_status;
                                    if (crfind.resultdata.Status == xLab.Enums.eStatus.Unsaved) crfind.resultdata.Status = xLab.Enums.eStatus.Pending;
                                }
                            }
                            // The cup status is recomputed from all of its tests: any test in O
                            // makes the cup O, otherwise it becomes C. Example: tests C and O give
                            // O, and all C gives C. Cups whose status is not O, C or empty are
                            // left alone.
                            if (cup.cup_status == "O" || cup.cup_status == string.Empty || cup.cup_status == "C")
                            {
                                ctest = cup.ctlist.Find(ct => ct.ct_status == "O");
                                if (ctest  != null) cup.cup_status = "O";
                                else cup.cup_status = "C";
                                if (cup.Status == xLab.Enums.eStatus.Unsaved) cup.Status = xLab.Enums.eStatus.Pending;
                            }
                        }

                    }
                }
            }
            // Direct results follow the same C/O rule as orders, but the Unsaved-to-Pending step
            // runs whatever their status is, because the else belongs to the inner if.
            foreach (DResultDto dresult in thisSampleDto.resultList)
            {
                if (dresult.r_status == "C" || dresult.r_status == "O")
                    if (thisSampleDto.s_collected) dresult.r_status = "C";
                    else dresult.r_status = "O";
                if (dresult.Status == xLab.Enums.eStatus.Unsaved) dresult.Status = xLab.Enums.eStatus.Pending;
            }
        }

        public List<CupDto> readCupsByWorkstation(WorkstationDto ws)
        {
            return CupModel.FromQuery(string.Format("Select * From cups Where cup_wid={0}", ws.Id), true, null);
        }
        public CupDto readCup(int cupid)
        {
            return CupModel.FromId(cupid, true);
        }
        /// <summary>
        /// Deletes all cups of a sample by cup_sid and discards the result. The CupDto overload
        /// below deletes a single cup by cup_idx and returns the proxy's result.
        /// </summary>
        public void deleteCup( int? sid)
        {
            using (MySqlClient.MySqlClientProxy dbh = new MySqlClient.MySqlClientProxy())
            {
                string sql = string.Format("Delete From cups Where cup_sid={0}", sid);
                dbh.Delete(sql);
            }
        }
        public bool deleteCup(CupDto cup)
        {
            using (MySqlClient.MySqlClientProxy dbh = new MySqlClient.MySqlClientProxy())
            {
                string sql = string.Format("Delete From cups where cup_idx ={0}", cup.cup_idx);
                return dbh.Delete(sql);
            }
        }

        /// <summary>
        /// Deletion that needs patient context goes through CupModel.DeleteCup, with removeAll
        /// passed on unchanged.
        /// </summary>
        public void deleteCup( CupDto thisCup, PatientDto thisPatientDto, bool removeAll=false)
        {
            CupModel.DeleteCup(thisCup,thisPatientDto,removeAll);
        }




    }
}
