/*
 * Holds a row of the devices table, plus a richer form of it with the facility's name and place
 * and the record for the device's kind. BaseDeviceDto keeps only the columns. DeviceDto adds the
 * joined fields and three fixed entries that have negative ids and display names.
 */
using System;
using prineTia.Framework;
using xLab.BsModel;
using xLab.Enums;

namespace xLab.Common
{
    /// <summary>
    /// Columns of a row of the devices table.
    /// </summary>
    public class BaseDeviceDto
    {
        public int? dev_id { get; set; } = null;
        public string dev_guid { get; set; } = string.Empty;
        public string dev_alias { get; set; } = string.Empty;
        public string dev_name { get; set; } = string.Empty;
        public DeviceStatus dev_status { get; set; } = DeviceStatus.None;
        /// <summary>
        /// Unlike the other enum columns, dev_type has no initializer, so a new object holds the
        /// zero value of kvDeviceType.
        /// </summary>
        public kvDeviceType dev_type { get; set; }
        public DeviceLocation dev_location { get; set; } = DeviceLocation.None;
        public int? dev_facility { get; set; } = null;
        public string dev_parent { get; set; } = string.Empty;
        public DeviceDirection dev_dir { get; set; } = DeviceDirection.None;
        public DateTime lastmodified { get; set; } = DateTime.MinValue;
        public eStatus Status { get; set; } = eStatus.New;
    }

    /// <summary>
    /// A device with its facility and the record of what it is (instrument, printer, host ...),
    /// which the models of those records link in when they are read.
    /// </summary>
    public class DeviceDto : BaseDeviceDto
    {
        public string FacilityName { get; set; } = string.Empty;
        public string FacilityCity { get; set; } = string.Empty;
        public string FacilityState { get; set; } = string.Empty;
        /// <summary>
        /// All seven kind records start null, so readers must check each one before using it.
        /// </summary>
        public InstrumentDto instrument { get; set; } = null;
        public HostDto host { get; set; } = null;
        public LabelPrinterDto labelPrinter { get; set; } = null;
        public ReportPrinterDto reportPrinter { get; set; } = null;
        public FaxPrinterDto faxPrinter { get; set; } = null;
        public EmailServerDto eMailServer { get; set; } = null;
        public ReferenceLabDto referencelab { get; set; } = null;

        /// <summary>
        /// These are single shared instances in public static, non-readonly fields. Changing a
        /// property on one, or reassigning the field, is seen by every caller. Their ids are -2, -3
        /// and -6, and their aliases come from BSModel.FromType.
        /// </summary>
        public static DeviceDto Select = new DeviceDto() { dev_id = -2, dev_alias = BSModel.FromType(eBsAdditions.Select), dev_name = "Select Device" };
        public static DeviceDto Default = new DeviceDto() { dev_id = -3, dev_alias = BSModel.FromType(eBsAdditions.Default), dev_name = "Default Device" };
        public static DeviceDto Screen = new DeviceDto() { dev_id = -6, dev_alias = BSModel.FromType(eBsAdditions.Screen), dev_name = "Screen" };
    }
}
