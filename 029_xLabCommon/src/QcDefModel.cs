/*
 * Defines the QC definition record for a control material, result set and instrument, with mean
 * and 2SD limits held as strings. It also fills a model's list of these records from a query
 * result. QcDefSelector and QcDefDto.Equals both treat two definitions as equal when their
 * qcd_rsid values match. Init looks up each row's result set through TestModel.FromRid and
 * attaches its code and name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using prineTia.Framework;
using xLab.Enums;

namespace xLab.Common
{
    /// <summary>
    /// Equality comparer for set operations that take an IEqualityComparer. Two definitions match
    /// when their qcd_rsid values match, including when both are null, because == on int? treats
    /// two nulls as equal. The hash of a null int? is 0, so those definitions also hash alike.
    /// </summary>
    public class QcDefSelector : IEqualityComparer<QcDefDto>
    {
        public bool Equals(QcDefDto x, QcDefDto y)
        {
            if(x.qcd_rsid == y.qcd_rsid)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public int GetHashCode(QcDefDto obj)
        {
            return obj.qcd_rsid.GetHashCode();
        }
    }

    public class QcDefDto : IEquatable<QcDefDto>
    {

        public int? qcd_id { get; set; } = default(int?);
        public int? qcd_qcmid { get; set; } = default(int?);
        public int? qcd_rsid { get; set; } = default(int?);
        public int? qcd_instid { get; set; } = default(int?);
        public string qcd_mean { get; set; } = String.Empty;
        public string qcd_2sd { get; set; } = String.Empty;
        public string qcd_amean { get; set; } = String.Empty;
        public string qcd_a2sd { get; set; } = String.Empty;
        public int? qcd_wid { get; set; } = default(int?);
        public int? qcd_dp { get; set; } = default(int?);
        public DateTime lastmodified { get; set; } = DateTime.MinValue;
        public DateTime effectiveDate { get; set; }
        public eStatus Status { get; set; } = eStatus.New;

        /// <summary>
        /// Copies the definition values but not qcd_id, the timestamps or the result fields. The
        /// copy therefore has a null id, Status New and an empty ResultCode.
        /// </summary>
        public QcDefDto Clone()
        {
            QcDefDto clonedobj = new QcDefDto
            {
                qcd_qcmid = this.qcd_qcmid,
                qcd_rsid = this.qcd_rsid,
                qcd_instid = this.qcd_instid,
                qcd_mean = this.qcd_mean,
                qcd_2sd = this.qcd_2sd,
                qcd_amean = this.qcd_amean,
                qcd_a2sd = this.qcd_a2sd,
                qcd_dp = this.qcd_dp,
                qcd_wid = this.qcd_wid
            };
            return clonedobj;
        }

        /// <summary>
        /// Follows the same rule as the comparer: the same instance, or the same qcd_rsid whatever
        /// the instrument or material. A null argument is never equal.
        /// </summary>
        public bool Equals(QcDefDto other_)
        {
            if (ReferenceEquals(this, other_)) return true;

            if (ReferenceEquals(other_, null)) return false;

            if (this.qcd_rsid == other_.qcd_rsid) return true;

            return false;
        }

        public int GetHashCode(QcDefDto obj)
        {
            return obj.qcd_rsid.GetHashCode();
        }

        public ResultsDto Results_Dto { get; set; } = new ResultsDto();

        public string ResultCode { get; set; } = String.Empty;

        public string ResultName { get; set; } = String.Empty;


        //Static members
        public static QcDefDto Select = new QcDefDto() { qcd_id = -2,  ResultCode = "Select" };
        /// <summary>
        /// These placeholder entries, including Select above, are marked by qcd_id values from -1
        /// to -5 and by ResultCode. Each is a single static instance, so a change to one is seen by
        /// every code path that uses it.
        /// </summary>
        public static QcDefDto New = new QcDefDto() { qcd_id = -1,  ResultCode = "New" };
        public static QcDefDto Default = new QcDefDto() { qcd_id = -3, ResultCode = "Default" };
        public static QcDefDto None = new QcDefDto() { qcd_id = -4,ResultCode = "" };
        public static QcDefDto All = new QcDefDto() { qcd_id = -5, ResultCode = "All" };

    }

    public static class QcDefModelExtensions
    {
        /// <summary>
        /// Appends one Synced QcDefDto per row to model_.lDto without clearing the list first. When
        /// FromRid returns null, a result with code "NF" and name "Not Found" is attached instead,
        /// so ResultCode and ResultName are still filled.
        /// </summary>
        public static void Init(this QcDefModel model_, DataTable dt_)
        {
            foreach (DataRow r in dt_.Rows)
            {
                var testresult = TestModel.FromRid(r.ToInt("qcd_rsid"),false);
                if(testresult == null)
                {
                    testresult = new ResultsDto();
                    testresult.rs_code = "NF";
                    testresult.rs_name = "Not Found";
                }

                model_.lDto.Add(new QcDefDto
                {
                    qcd_id = r.ToInt("qcd_id"),
                    qcd_qcmid = r.ToInt("qcd_qcmid"),
                    qcd_rsid = r.ToInt("qcd_rsid"),
                    qcd_instid = r.ToInt("qcd_instid"),
                    qcd_mean = r.ToDbString("qcd_mean"),
                    qcd_2sd = r.ToDbString("qcd_2sd"),
                    qcd_amean = r.ToDbString("qcd_amean"),
                    qcd_a2sd = r.ToDbString("qcd_a2sd"),
                    qcd_wid = r.ToInt("qcd_wid"),
                    qcd_dp = r.ToInt("qcd_dp"),
                    lastmodified = r.DbToDateTime("lastModified"),
                    effectiveDate = r.DbToDateTime("effectiveDate"),
                    Results_Dto = testresult,
                    ResultCode = testresult.rs_code,
                    ResultName = testresult.rs_name,
                    Status = eStatus.Synced
                });
            }
        }
    }
}
