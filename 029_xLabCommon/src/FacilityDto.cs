/*
 * Holds a facility record, the link rows that tie a facility to clients, and the code that turns
 * database rows into facility records. FacilityDto carries the column values plus five shared
 * marker instances with negative fid values, used for list choices such as Select or All. The
 * FacilityModel extensions map each DataRow column by column and mark every loaded record with
 * Status Update, while records built directly start as New. FacilityToClientDto uses the same New
 * default.
 */
using xLab.Enums;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using prineTia.Framework;
using MySqlClient;
using xLab.BsModel;

namespace xLab.Common
{
    public class FacilityDto
    {
        /// <summary>
        /// Shared marker instances with fid -1 to -5, each taking its fcode from BSModel.FromType
        /// for the matching addition. They cannot clash with keys from the fid column as long as
        /// those keys are positive. Each is a single public static object that is not readonly, so
        /// a change made through any reference is seen by every user.
        /// </summary>
        public static FacilityDto Select = new FacilityDto() { fid = -2, fcode = BSModel.FromType(eBsAdditions.Select), fname = "Select Facility" };
        public static FacilityDto New = new FacilityDto() { fid = -1, fcode = BSModel.FromType(eBsAdditions.New), fname = "New Facility" };
        public static FacilityDto Default = new FacilityDto() { fid = -3, fcode = BSModel.FromType(eBsAdditions.Default), fname = "Default Facilty" };
        public static FacilityDto None = new FacilityDto() { fid = -4, fcode = BSModel.FromType(eBsAdditions.None), fname = "None" };
        public static FacilityDto All = new FacilityDto() { fid = -5, fcode = BSModel.FromType(eBsAdditions.All), fname = "All Facilities" };
        /// <summary>
        /// Backing field for fid, hidden from the debugger view so the value shows only under fid;
        /// null until a key is assigned.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? aix = default(int?);
        public int? fid { get { return aix; } set { aix = value; } }
        /// <summary>
        /// Reads or writes a public property by its exact, case-sensitive name through reflection,
        /// as in this["fname"]. A name with no matching property makes GetProperty return null, so
        /// the access throws NullReferenceException. A value of the wrong type makes SetValue throw
        /// ArgumentException.
        /// </summary>
        [Skip(true)]
        public object this[string propertyName]
        {
            get { return this.GetType().GetProperty(propertyName).GetValue(this, null); }
            set { this.GetType().GetProperty(propertyName).SetValue(this, value, null); }
        }
        public string fcode { get; set; } = string.Empty;
        public string fname { get; set; } = string.Empty;
        public string faddr1 { get; set; } = string.Empty;
        public string faddr2 { get; set; } = string.Empty;
        public string fcity { get; set; } = string.Empty;
        public string fstate { get; set; } = string.Empty;
        public string fzip { get; set; } = string.Empty;
        public string fphone { get; set; } = string.Empty;
        public string ffax { get; set; } = string.Empty;
        public string femail { get; set; } = string.Empty;
        public string fmedicaldir { get; set; } = string.Empty;
        public string flabdirector { get; set; } = string.Empty;
        public bool fobs { get; set; } = false;
        public FacilityTypes ftype { get; set; } = FacilityTypes.Main;
        public string fdirectortitle { get; set; } = string.Empty;
        public string fdirlastname { get; set; } = string.Empty;
        public string fdirfirstname { get; set; } = string.Empty;
        public string fdirinitial { get; set; } = string.Empty;
        public string fclianumber { get; set; } = string.Empty;
        public string fmnemonic { get; set; } = string.Empty;
        /// <summary>
        /// Defaults to the local time at which the object is built; both Init overloads replace it
        /// with the stored column value.
        /// </summary>
        public DateTime lastmodified { get; set; } = DateTime.Now;
        /// <summary>
        /// Empty at construction; neither Init overload fills it.
        /// </summary>
        [Skip(true)]
        public List<FacilityToClientDto> facilityToClient { get; set; } = new List<FacilityToClientDto>();
        public eStatus Status { get; set; } = eStatus.New;
        /// <summary>
        /// Text name of the ftype number, set by both Init overloads from the FacilityTypes enum.
        /// </summary>
        public string FacilityType { get; set; } = string.Empty;
    }
    /// <summary>
    /// Links one facility to one client of a given client type; idx is nullable and starts null.
    /// </summary>
    public class FacilityToClientDto
    {
        public int? idx { get; set; }
        public eClientType clienttype { get; set; }
        public int facility { get; set; }
        public int client { get; set; }
        public eStatus Status { get; set; } = eStatus.New;
    }
    // builder extension
    public static class FacilityModelExtensions
    {
        /// <summary>
        /// Adds one FacilityDto per row to model_.lDto, skipping any row whose fid already appears
        /// there, so the first row for an fid wins and existing entries are never updated. The
        /// check runs against the list as it grows, so duplicates inside dt_ itself are dropped
        /// too. Example: rows with fid 4, 4 and 9 add two entries.
        /// </summary>
        public static void Init(this FacilityModel model_, DataTable dt_)
        {
            foreach (DataRow dr in dt_.Rows)
            {
                if (model_.lDto.Find(f => f.fid == dr.ToInt("fid")) != null)
                {
                }
                else
                {
                    // ftype takes .Value of the nullable column value, so a row with a null ftype
                    // throws InvalidOperationException, which ends the loop with the earlier rows
                    // already added. FacilityType is the enum member name for that number, or null
                    // when no member has that value.
                    model_.lDto.Add(new FacilityDto()
                    {
                        fid = dr.ToInt("fid"),
                        fcode = dr.ToDbString("fcode"),
                        fname = dr.ToDbString("fname"),
                        faddr1 = dr.ToDbString("faddr1"),
                        faddr2 = dr.ToDbString("faddr2"),
                        fcity = dr.ToDbString("fcity"),
                        fstate = dr.ToDbString("fstate"),
                        fzip = dr.ToDbString("fzip"),
                        fphone = dr.ToDbString("fphone"),
                        ffax = dr.ToDbString("ffax"),
                        femail = dr.ToDbString("femail"),
                        fmedicaldir = dr.ToDbString("fmedicaldir"),
                        flabdirector = dr.ToDbString("flabdirector"),
                        fobs = dr.ToBool("fobs"),
                        ftype = (FacilityTypes)dr.ToInt("ftype").Value,
                        fdirectortitle = dr.ToDbString("fdirectortitle"),
                        fdirlastname = dr.ToDbString("fdirlastname"),
                        fdirfirstname = dr.ToDbString("fdirfirstname"),
                        fdirinitial = dr.ToDbString("fdirinitial"),
                        fclianumber = dr.ToDbString("fclianumber"),
                        fmnemonic = dr.ToDbString("fmnemonic"),
                        lastmodified = dr.DbToDateTime("lastmodified"),
                        Status = eStatus.Update,
                        FacilityType = Enum.GetName(typeof(FacilityTypes), dr.ToInt("ftype")),
                    });
                }
            }
        }
        /// <summary>
        /// Builds a single FacilityDto from one row using the same column mapping, without reading
        /// or changing model_.lDto; model_ serves only to give the method its extension-call form.
        /// The result is marked Update as a record already stored, and a null ftype throws here as
        /// well.
        /// </summary>
        public static FacilityDto Init(this FacilityModel model_, DataRow dr)
        {
            return new FacilityDto()
            {
                fid = dr.ToInt("fid"),
                fcode = dr.ToDbString("fcode"),
                fname = dr.ToDbString("fname"),
                faddr1 = dr.ToDbString("faddr1"),
                faddr2 = dr.ToDbString("faddr2"),
                fcity = dr.ToDbString("fcity"),
                fstate = dr.ToDbString("fstate"),
                fzip = dr.ToDbString("fzip"),
                fphone = dr.ToDbString("fphone"),
                ffax = dr.ToDbString("ffax"),
                femail = dr.ToDbString("femail"),
                fmedicaldir = dr.ToDbString("fmedicaldir"),
                flabdirector = dr.ToDbString("flabdirector"),
                fobs = dr.ToBool("fobs"),
                ftype = (FacilityTypes)dr.ToInt("ftype").Value,
                fdirectortitle = dr.ToDbString("fdirectortitle"),
                fdirlastname = dr.ToDbString("fdirlastname"),
                fdirfirstname = dr.ToDbString("fdirfirstname"),
                fdirinitial = dr.ToDbString("fdirinitial"),
                fclianumber = dr.ToDbString("fclianumber"),
                fmnemonic = dr.ToDbString("fmnemonic"),
                lastmodified = dr.DbToDateTime("lastmodified"),
                Status = eStatus.Update,
                FacilityType = Enum.GetName(typeof(FacilityTypes), dr.ToInt("ftype")),
            };

        }
    }
}
