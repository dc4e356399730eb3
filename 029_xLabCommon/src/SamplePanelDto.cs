/*
 * Links samples to panels: FromSample reads the xpantosid rows for one sample and hands the table
 * to the Init extension, which builds one SamplePanelDto per row. Each DTO is marked eOK and gets
 * its panel from PanelModel.Persistent. The static Status is reset at the start of each FromSample
 * call, so it describes only the most recent call.
 */
using System;
using System.IO;
using System.Data;
using MySqlClient;
using xLab.Enums;
using System.Collections.Generic;
using prineTia.Framework;

using PdfSharp.Pdf;

using xLab.Types;
using Syncfusion.DocToPDFConverter;
using Syncfusion.DocIO.DLS;

using Syncfusion.Pdf;



namespace xLab.Common
{
    /// <summary>
    /// One panel attached to one sample; its ids are null and its status is eNew until it is filled
    /// from a row.
    /// </summary>
    public class SamplePanelDto
    {
        public int? xpan_id { get; set; } = null;
        public int? xpan_sid { get; set; } = null;
        public PanelDto panel { get; set; } = null;
        public eStatus Status { get; set; } = eStatus.eNew;
    }



    public static class SamplePanelsModelExtensions
    {
        /// <summary>
        /// Appends to lDto without clearing it, so running Init twice on one model duplicates
        /// entries; panel is found by matching pan_id to the row's xpan_id, so
        /// PanelModel.Persistent must be loaded first for panel to be set.
        /// </summary>
        public static void Init(this SamplePanelsModel model_, System.Data.DataTable dt_)
        {
            foreach (System.Data.DataRow dr in dt_.Rows)
            {
                model_.lDto.Add(new SamplePanelDto
                {
                    xpan_id = dr.ToInt("xpan_id"),
                    xpan_sid = dr.ToInt("xpan_sid"),
                    panel = PanelModel.Persistent.Find(p => p.pan_id == dr.ToInt("xpan_id")),
                    Status = eStatus.eOK
                });
            }
        }

    }

    public class SamplePanelsModel
    {
        public SamplePanelDto Dto { get; set; }
        /// <summary>
        /// Shared by every caller; FromSample overwrites it on each call, so it reflects only the
        /// most recent call.
        /// </summary>
        public static DataBaseStatus Status = new DataBaseStatus();
        public List<SamplePanelDto> lDto = new List<SamplePanelDto>();



        public static SamplePanelsModel Create() => new SamplePanelsModel();
        #region File
        public static List<SamplePanelDto> Panels = new List<SamplePanelDto>();
        #endregion File



        /// <summary>
        /// On any exception it logs, sets Status to Error and returns an empty list, so a failure
        /// looks like a sample with no panels unless Status is checked.
        /// </summary>
        public static List<SamplePanelDto> FromSample(SampleDto dtoSample_)
        {
            try
            {
                Status = new DataBaseStatus();
                using (var dbSQL = new MySqlClientProxy())
                {
                    string query = @"Select *
                    From xpantosid Where xPan_sid = @Sid";

                    dbSQL.ClearParameters();
                    dbSQL.SetAndAdd("@Sid", dtoSample_.s_id, dbSQL);
                    var dt = dbSQL.DtQuery(query);

                    SamplePanelsModel model = new SamplePanelsModel();
                    model.Init(dt);

                    return model.lDto;
                }
            }
            catch (System.Exception e)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "SamplePanelsModel-FromSample", e.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "SamplePanelsModel-FromSample, " + e.Message;
                return new List<SamplePanelDto>();
            }
        }

        /// <summary>
        /// Builds a DTO from the two id columns only; panel stays null and Status stays eNew.
        /// </summary>
        private static SamplePanelDto create(System.Data.DataRow dr)
        {
            SamplePanelDto dto = new SamplePanelDto();
            {
                dto.xpan_id = dr.ToInt("xpand_id");
                dto.xpan_sid = dr.ToInt("xpan_sid");
            }
            return dto;
        }
    }

}
