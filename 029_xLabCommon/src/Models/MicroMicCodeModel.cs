/*
 * Maps mc_* rows from a DataTable or a DataRow into MicroMicCodeDto objects, and supplies fixed
 * placeholder instances for Select, New, Default, None and All. Rows read from the database come
 * back marked InSync, while a newly constructed DTO starts as New.
 */
using System;
using System.Data;
using System.Linq;

using MySqlClient;

using prineTia.Framework;

using xLab.BsModel;
using xLab.Enums;

namespace xLab.Common.Models
{
    public class MicroMicCodeDto
    {
        public int? mc_idx { get; set; } = null;
        public string mc_code { get; set; } = string.Empty;
        public string mc_name { get; set; } = string.Empty;
        public int? mc_order { get; set; } = null;
        public DateTime lastmodified { get; set; } = DateTime.MinValue;
        public eStatus Status { get; set; } = eStatus.New;

        /// <summary>
        /// The placeholders are static fields, so one instance of each is shared. They use distinct
        /// negative mc_idx values from -1 to -5 and take mc_code from BSModel.FromType for the
        /// matching eBsAdditions value.
        /// </summary>
        public static MicroMicCodeDto Select = new MicroMicCodeDto { mc_idx = -2, mc_code = BSModel.FromType(eBsAdditions.Select), mc_name = "Select Class" };
        public static MicroMicCodeDto New = new MicroMicCodeDto { mc_idx = -1, mc_code = BSModel.FromType(eBsAdditions.New), mc_name = "New Class" };
        public static MicroMicCodeDto Default = new MicroMicCodeDto { mc_idx = -3, mc_code = BSModel.FromType(eBsAdditions.Default), mc_name = "Default Class" };
        public static MicroMicCodeDto None = new MicroMicCodeDto { mc_idx = -4, mc_code = BSModel.FromType(eBsAdditions.None), mc_name = "" };
        public static MicroMicCodeDto All = new MicroMicCodeDto { mc_idx = -5, mc_code = BSModel.FromType(eBsAdditions.All), mc_name = "All Classes" };
    }
    public static class MicroMicCodeModelExtensions
    {
        /// <summary>
        /// Appends one InSync DTO per row to the model's lDto and keeps any entries already there.
        /// </summary>
        public static void Init(this MicroMicCodeModel model_, DataTable dt_)
        {
            foreach (DataRow rData in dt_.Rows)
            {
                model_.lDto.Add(new MicroMicCodeDto
                {
                    mc_idx = rData.ToInt("mc_idx"),
                    mc_code = rData.ToDbString("mc_code"),
                    mc_name = rData.ToDbString("mc_name"),
                    mc_order = rData.ToInt("mc_order"),
                    lastmodified = rData.DbToDateTime("lastmodified"),
                    Status = eStatus.InSync
                });
            }
        }
        /// <summary>
        /// Maps a single row to a new InSync DTO and returns it without adding it to lDto.
        /// </summary>
        public static MicroMicCodeDto Init(this MicroMicCodeModel model_, DataRow dr_)
        {
            return new MicroMicCodeDto
            {
                mc_idx = dr_.ToInt("mc_idx"),
                mc_code = dr_.ToDbString("mc_code"),
                mc_name = dr_.ToDbString("mc_name"),
                mc_order = dr_.ToInt("mc_order"),
                lastmodified = dr_.DbToDateTime("lastmodified"),
                Status = eStatus.InSync
            };
        }
    }

}
