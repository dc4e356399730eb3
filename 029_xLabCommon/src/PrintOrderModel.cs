using System;
using System.Collections.Generic;
using System.Linq;
using MySqlClient;
using prineTia.Framework;

namespace xLab.Common
{
    /// <summary>
    /// Cache of the print orders (printorder) with the position of each test (xtspo) and of each
    /// result within its test (xrspr) on a report.
    /// </summary>
    public class PrintOrderModel
    {
        public static List<PrintOrderDto> Persistent = new List<PrintOrderDto>();
        public PrintOrderDto Dto { get; set; }
        public List<PrintOrderDto> lDto { get; set; } = new List<PrintOrderDto>();

        public static List<PrintOrderDto> ReadPersistent()
        {
            try
            {
                using (var dbSQL = new MySqlClientProxy())
                {
                    var model = new PrintOrderModel();
                    model.Init(dbSQL.DtQuery("Select * From printorder"));
                    var tests = dbSQL.DtQuery("Select * From xtspo").ConvertToList<TestPoDto>();
                    var results = dbSQL.DtQuery("Select * From xrspr").ConvertToList<ResultPoDto>();
                    foreach (var po in model.lDto)
                    {
                        po.testlist = tests.FindAll(t => t.x_pid == po.po_id);
                        foreach (var test in po.testlist)
                            test.resultlist = results.FindAll(r => r.x_poid == po.po_id && r.x_tspid == test.x_pts);
                    }
                    Persistent = model.lDto;
                }
            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "PrintOrderModel-Persistent", ex.Message);
            }
            return Persistent;
        }

        /// <summary>The test's position in the print order; null when the order does not place it.</summary>
        public static int? TestOrder(int? poid_, int? tsid_)
        {
            return Persistent.Find(p => p.po_id == poid_)?.testlist.Find(t => t.x_pts == tsid_)?.x_ptsorder;
        }

        /// <summary>The result's position within its test in the print order; null when not placed.</summary>
        public static int? ResultOrder(int? poid_, int? tsid_, int? rsid_)
        {
            return Persistent.Find(p => p.po_id == poid_)?.testlist.Find(t => t.x_pts == tsid_)?.resultlist.Find(r => r.x_rs == rsid_)?.x_rsord;
        }
    }
}
