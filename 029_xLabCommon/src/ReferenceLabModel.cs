/*
 * Defines the data types for reference labs and their attached settings, plus an extension that
 * turns one database row into a ReferenceLabDto. Init copies each column, casts the integer codes
 * to their enums, and resolves the linked device and instrument from ref_devid through DeviceModel
 * and InstrumentModel. The lab's child lists for equates, questions and rules start empty and Init
 * does not fill them. Each child type keeps its own eStatus starting at New, while a lab built
 * from a row is marked Original.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using prineTia.Framework;
using Newtonsoft.Json;
using MySqlClient;
using xLab.Enums;
using xWidgets;

namespace xLab.Common
{
    public static class ReferenceLabModelExtensions
    {
        /// <summary>
        /// The extension's target is not read, so the result depends only on the row. ref_devid is
        /// looked up twice, once for Device and once for instrument, and both reflect those models'
        /// data at the time of the call.
        /// </summary>
        public static ReferenceLabDto Init(this ReferenceLabModel model_, DataRow dr)
        {
            ReferenceLabDto dto = new ReferenceLabDto
            {
                ref_idx = dr.ToInt("ref_idx"),
                ref_type = (DeviceDirection)dr.ToInt("ref_type"),
                ref_referenceby = (WorkstationRefBy)dr.ToInt("ref_referenceby"),
                ref_datatype = (eRefLabDataType)dr.ToInt("ref_datatype"),    
                ref_indatatype = (eRefLabDataType)dr.ToInt("ref_indatatype"),
                ref_outdatatype = (eRefLabDataType)dr.ToInt("ref_outdatatype"),             
                ref_attributes = dr.ToInt("ref_attributes"),
                filefolder = dr.ToDbString("filefolder"),
                ref_devid = dr.ToInt("ref_devid"),
                facility = dr.ToInt("facility"),
                code = dr.ToDbString("code"),
                name = dr.ToDbString("name"),
                addr1 = dr.ToDbString("addr1"),
                addr2 = dr.ToDbString("addr2"),
                city = dr.ToDbString("city"),
                state = dr.ToDbString("state"),
                zip = dr.ToDbString("zip"),
                phone = dr.ToDbString("phone"),
                email = dr.ToDbString("email"),
                weburl = dr.ToDbString("weburl"),
                contact = dr.ToDbString("contact"),
                lastmodified = dr.DbToDateTime("lastmodified"),
                ref_inboundinst = dr.ToInt("ref_inboundinst"),
                ref_outboundinst = dr.ToInt("ref_outboundinst"),
                uploadtype = dr.ToBool("uploadtype"),
                Device = DeviceModel.FromId(dr.ToInt("ref_devid")),
                instrument = InstrumentModel.ReadByDevice(dr.ToInt("ref_devid")),
                Status = eStatus.Original
            };
            return dto;
        }        
    }
   

    //  ------------------------    REFERENCE LAB DTO
    public class ReferenceLabDto
    {
        public int? ref_idx { get; set; } = null;
        public DeviceDirection ref_type { get; set; }
        public WorkstationRefBy ref_referenceby { get; set; }
        public eRefLabDataType ref_datatype { get; set; }
        public eRefLabDataType ref_indatatype { get; set; }
        public eRefLabDataType ref_outdatatype { get; set; }
        public bool uploadtype { get; set; } = false;
        public int? ref_attributes { get; set; }
        public string filefolder { get; set; }
        public int? ref_devid { get; set; }
        public int? facility { get; set; }

        public string code { get; set; }
        public string name { get; set; }
        public string addr1 { get; set; }
        public string addr2 { get; set; }
        public string city { get; set; }
        public string state { get; set; }
        public string zip { get; set; }
        public string phone { get; set; }
        public string email { get; set; }
        public string weburl { get; set; }
        public string contact { get; set; }
        public DateTime lastmodified { get; set; }

        public int? ref_inboundinst { get; set; }
        public int? ref_outboundinst { get; set; }

        /// <summary>
        /// Not a column of the row. Init sets it to Original, and since the property has no
        /// initializer, a lab created directly keeps the enum's default value.
        /// </summary>
        [Skip(true)]
        public eStatus Status { get; set; }

        [Skip(true)]
        public DeviceDto Device { get; set; }

        [Skip(true)]
        public InstrumentDto instrument { get; set; }

        /// <summary>
        /// Reads or writes any public property by name through reflection on each access; the name
        /// must match the property's exact casing.
        /// </summary>
        [Skip(true)]
        public object this[string propertyName] { get { return this.GetType().GetProperty(propertyName).GetValue(this, null); } set { this.GetType().GetProperty(propertyName).SetValue(this, value, null); } }

        /// <summary>
        /// These are plain fields rather than properties, each starting as an empty list so callers
        /// can add to them without a null check.
        /// </summary>
        public List<ResultEquateDto> ResultEqu = new List<ResultEquateDto>();
        public List<TestEquateDto> TestEqu = new List<TestEquateDto>();
        public List<MedEquateDto> MedicationEqu = new List<MedEquateDto>();
        public List<RefLabAoeDto> Aoe = new List<RefLabAoeDto>();
        public List<RefLabRuleDTO> Rules = new List<RefLabRuleDTO>();

        //  ------------------------------------         Statics
        //  -------------------------------------
        #region statics
        public static ReferenceLabDto Select = new ReferenceLabDto { ref_idx = -2, code = BsModel.BSModel.FromType(eBsAdditions.Select), name = "Select Reference Lab", facility = -1 };
        /// <summary>
        /// Sentinel entries for list pickers all use facility -1 and each has its own negative
        /// ref_idx (Select -2, New -1, Default -3, None -4, All -5), with a code taken from BSModel
        /// for the matching addition. Each is a single shared instance, so changing one changes it
        /// for every user.
        /// </summary>
        public static ReferenceLabDto New = new ReferenceLabDto { ref_idx = -1, code = BsModel.BSModel.FromType(eBsAdditions.New), name = "New Reference Lab", facility = -1 };
        public static ReferenceLabDto Default = new ReferenceLabDto { ref_idx = -3, code = BsModel.BSModel.FromType(eBsAdditions.Default), name = "Default Reference Lab", facility = -1 };
        public static ReferenceLabDto None = new ReferenceLabDto { ref_idx = -4, code = BsModel.BSModel.FromType(eBsAdditions.None), name = "None", facility = -1 };
        public static ReferenceLabDto All = new ReferenceLabDto { ref_idx = -5, code = BsModel.BSModel.FromType(eBsAdditions.All), name = "All Reference Lab", facility = -1 };
        #endregion
    }

    /// <summary>
    /// A question tied to a test by testid and to a lab by reflab_id; Cb holds its key/value
    /// choices.
    /// </summary>
    public class RefLabAoeDto
    {
        /// <summary>
        /// The backing fields are hidden from the debugger, so only the properties appear when an
        /// instance is inspected.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? _aoeIdx = null;
        public int? aoe_idx { get { return _aoeIdx; } set { _aoeIdx = value; } }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? _testId = null;
        public int? testid { get { return _testId; } set { _testId = value; } }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? _refLabId = null;
        public int? reflab_id { get { return _refLabId; } set { _refLabId = value; } }
        public string question { get; set; } = string.Empty;
        public eRefLabAoeType type { get; set; } = eRefLabAoeType.None;
        public string defaultvalue { get; set; } = string.Empty;
        public bool required { get; set; } = false;


        /// <summary>
        /// Starts as New, so an instance built in code counts as unsaved until its status is
        /// changed.
        /// </summary>
        [Skip(true)]
        public eStatus Status { get; set; } = eStatus.New;

        [Skip(true)]
        public List<RefLabCbDto> Cb = new List<RefLabCbDto>();
    }

    /// <summary>
    /// One key/value choice, linked to its question through reflabaoe_id.
    /// </summary>
    public class RefLabCbDto
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? _cbIdx = null;
        public int? cb_idx { get { return _cbIdx; } set { _cbIdx = value; } }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? _refLabAoeId = null;
        public int? reflabaoe_id { get { return _refLabAoeId; } set { _refLabAoeId = value; } }

        public string key { get; set; } = string.Empty;
        public string value { get; set; } = string.Empty;

        [Skip(true)]
        public eStatus Status { get; set; } = eStatus.New;
    }

    /// <summary>
    /// Status starts as New, and unlike the lab and question types, it carries no Skip attribute
    /// here.
    /// </summary>
    public class MedEquateDto
    {
        public int? meidx { get; set; }
        public int? medidx { get; set; }
        public int? reflabidx { get; set; }
        public string code { get; set; }
        public eStatus Status { get; set; } = eStatus.New;
    }

    /// <summary>
    /// Status starts as New and, as in MedEquateDto, has no Skip attribute.
    /// </summary>
    public class RefLabRuleDTO
    {
        public int? idx { get; set; }
        public int? testid { get; set; }
        public eRefLabRuleType rule_type { get; set; }
        public int? deviceid { get; set; }
        public int? rule_itm { get; set; }

        public eStatus Status { get; set; } = eStatus.New;

    }
}
