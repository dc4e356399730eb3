/*
 * Defines the fax printer record and its document and location entries, plus extension methods
 * that build these records from query results for a FaxPrinterModel. Both Init overloads map the
 * same columns and look up the device in DeviceModel.Persistent by fax_devid, so that cache must
 * be loaded first, or device and dev_facility stay null. The DataTable overload appends to the
 * model's lDto, and the DataRow overload returns a single record.
 */
using System;
using System.Collections.Generic;
using System.Data;
using MySqlClient;
using prineTia.Framework;
using xLab.Enums;

namespace xLab.Common {
    public class FaxPrinterDto
    {
        public FaxPrinterDto() { }

        #region Cotrol

        /// <summary>
        /// Shared static placeholders, told apart by their negative fax_id; being single shared
        /// instances, a field changed on one is seen by every user.
        /// </summary>
        public static FaxPrinterDto Select = new FaxPrinterDto { fax_id = -2, dev_name = "Select Label Printer", dev_facility = -1 };
        public static FaxPrinterDto New = new FaxPrinterDto { fax_id = -1, dev_name = "New Label Printer", dev_facility = -1 };
        public static FaxPrinterDto Default = new FaxPrinterDto { fax_id = -3, dev_name = "Default Label Printer", dev_facility = -1 };
        public static FaxPrinterDto None = new FaxPrinterDto { fax_id = -4, dev_name = "", dev_facility = -1 };
        #endregion

        #region Fax Fields
        private int? _fax_id = null;
        public int? fax_id { get => _fax_id; set => _fax_id = value; }

        public bool fax_auto { get; set; } = false;

        public int? fax_flags { get; set; } = 0;

        public string fax_port { get; set; } = string.Empty;

        public DateTime fax_dt { get; set; } = DateTime.MinValue;

        private int? _fax_devid = null;
        public int? fax_devid { get => _fax_devid; set => _fax_devid = value; }

        public string dev_name { get; set; } = string.Empty;

        private int? _dev_facility = null;
        public int? dev_facility { get => _dev_facility; set => _dev_facility = value; }

        /// <summary>
        /// New by default, so a freshly built record counts as unsaved; both Init methods set OK
        /// for rows read from the database.
        /// </summary>
        public eStatus Status { get; set; } = eStatus.New;

        public DeviceDto device { get; set; } = null;

        /// <summary>
        /// Each instance starts with its own empty lists; every entry carries its own Status.
        /// </summary>
        public List<fDocLocDto> docList = new List<fDocLocDto>();
        public List<fDocLocDto> locList = new List<fDocLocDto>();

        #endregion
    }

    public class fDocLocDto
    {
        public int? xdif_dlid { get; set; }
        public int? xdlf_fpid { get; set; }
        public DocLocType xdlf_type { get; set; }
        public eStatus Status { get; set; }
    }

    //--------------------
    public static class FaxPrinterModelExtensions
    {
        public static FaxPrinterModel Init(this FaxPrinterModel model_, DataTable dt_)
        {
            // One record per row is appended to the existing lDto, so calling Init twice on one
            // model adds each row twice rather than replacing.
            foreach (DataRow dr in dt_.Rows)
            {
                // The device is looked up twice with the same fax_devid, once for the object and
                // once for its facility; the null-conditional makes dev_facility null when no
                // device matches.
                model_.lDto.Add(new FaxPrinterDto
                {
                    fax_id = dr.ToInt("fax_id"),
                    fax_devid = dr.ToInt("fax_devid"),
                    fax_auto = dr.ToBool("fax_auto"),
                    fax_flags = dr.ToInt("fax_flags"),
                    fax_port = dr.ToDbString("fax_port"),
                    fax_dt = dr.DbToDateTime("fax_dt"),
                    Status = eStatus.OK,
                    device = DeviceModel.Persistent.Find(d => d.dev_id == dr.ToInt("fax_devid")),
                    dev_facility = DeviceModel.Persistent.Find(d => d.dev_id == dr.ToInt("fax_devid"))?.dev_facility
                });
            }
            // Returns the same model, so calls can be chained.
            return model_;
        }
        public static FaxPrinterDto Init
            (this FaxPrinterModel model_, DataRow dr)
        {
            // Builds one record without adding it to lDto; the fields match those of the DataTable
            // overload.
            return new FaxPrinterDto
            {
                fax_id = dr.ToInt("fax_id"),
                fax_devid = dr.ToInt("fax_devid"),
                fax_auto = dr.ToBool("fax_auto"),
                fax_flags = dr.ToInt("fax_flags"),
                fax_port = dr.ToDbString("fax_port"),
                fax_dt = dr.DbToDateTime("fax_dt"),
                Status = eStatus.OK,
                device = DeviceModel.Persistent.Find(d => d.dev_id == dr.ToInt("fax_devid")),
                dev_facility = DeviceModel.Persistent.Find(d => d.dev_id == dr.ToInt("fax_devid"))?.dev_facility
            }; ;
        }
    }
}
