/*
 * Runs a screen where the user picks a facility, and that choice refills the map combo with the
 * facility's maps plus Select and New entries. Picking a map then loads it by id, starts a blank
 * one for New, or clears it for Select. InitControl must run after construction: it styles the
 * menu, fills the facility combo and loads the parameter list into its grid. Each combo's handler
 * is detached while the combo is refilled, so refilling does not fire it.
 */
using xLab.Common;
using xLab.Enums;
using xLab.Types;
using xLab.Xml;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using System.Xml.Serialization;
using CommonLib;
using xWidgets;




namespace xLab.ScreenControls
{
	public partial class cExportMaint : UserControl, IControlInit
	{
		public cExportMaint()
		{
			InitializeComponent();
		}

		public void InitControl()
		{
			MenuColors.SetScreenToolStrip(menuStrip1);

			BackColor = Color.Transparent;

			gcb_Facilities.SelectedIndexChanged -= new EventHandler(Gcb_Facilities_SelectedIndexChanged);
			gcb_Facilities.SetComboEx(FacilityModel.MakeCbOptions(null, null, null, null, new List<FacilityDto> { FacilityDto.Select }), AutoCompleteMode.SuggestAppend);
			gcb_Facilities.SelectedIndexChanged += new EventHandler(Gcb_Facilities_SelectedIndexChanged);

			m_XlsxParameters = MapToXlsxModel.ReadParameters();
			SetFgParameters();
		}

		public bool isDirty()
		{
			return false;
		}

		private void Gcb_Facilities_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (gcb_Facilities.GetSelected() == (int) eBsAdditions.Select)
			{
				// Choosing Select stores -3 and returns before the map combo is refilled, so the
				// map combo keeps its previous entries.
				m_Facility = -3;
				return;
			}

			m_Facility= gcb_Facilities.GetSelected() ;

			gcb_Map.SelectedIndexChanged -= new EventHandler(Gcb_Map_SelectedIndexChanged);
			gcb_Map.SetComboEx
			 (
				MapToXlsxModel.MakeCbOptions(m_Facility, null, null, null, new List<MapToXlsxDto> { MapToXlsxDto.Select, MapToXlsxDto.New }),
				AutoCompleteMode.SuggestAppend
			);
			gcb_Map.SelectedIndexChanged += new EventHandler(Gcb_Map_SelectedIndexChanged);


		}

		private void Gcb_Map_SelectedIndexChanged(object sender, EventArgs e)
		{
			int opt =  gcb_Map.GetSelected();

			if (opt == (int)eBsAdditions.Select)
			{
				m_Map = null;
				return;
			}
			else if (opt == (int)eBsAdditions.New)
			{
				m_Map = new MapToXlsxDto();
				return;
			}
			m_Map=MapToXlsxModel.ReadById(opt);
		}

		private void SetFgParameters()
		{
			// Cutting to one row keeps only the header, so each call rebuilds the grid instead of
			// appending. Hidden column 0 holds the DTO itself, so each row maps back to its
			// object.
			fg_Parameters.Rows.Count = 1;
			fg_Parameters.Cols.Count = 3;

			fg_Parameters.Cols[0].Name = "object";
			fg_Parameters.Cols[1].Name = "parameter";
			fg_Parameters.Cols[2].Name = "paramtype";

			foreach (var xp in m_XlsxParameters)
			{
				var row = fg_Parameters.Rows.Add();

				row["object"] = xp;
				row["parameter"] = xp.parameter;
				row["paramtype"] = xp.paramtype;
			}

			fg_Parameters.Rows[0]["parameter"] = "Parameter";
			fg_Parameters.Rows[0]["paramtype"] = "Type";
			fg_Parameters.Cols[0].Visible = false;
		}

		/// <summary>
		/// Reads m_Map.xlsxtoxlab, so m_Map must be non-null; it is null after Select is chosen in
		/// the map combo.
		/// </summary>
		private void SetFgDictionary()
		{
			fg_Dictionary.Rows.Count = 1;
			fg_Dictionary.Cols.Count= 3;

			fg_Dictionary.Cols[0].Name = "object";
			fg_Dictionary.Cols[1].Name = "key";
			fg_Dictionary.Cols[2].Name = "value";

			fg_Dictionary.Rows[0][1] = "Key";
			fg_Dictionary.Rows[0][2] = "Value";

			foreach (var row in m_Map.xlsxtoxlab)
			{
				var r = fg_Dictionary.Rows.Add();
				r[0] = row;
				r[1] = row.key;
				r[2] = row.value;
			}

		}



		List<XlsxParametersDto>	m_XlsxParameters = new List<XlsxParametersDto>();
		int?	m_Facility;
		MapToXlsxDto m_Map;
	}
}
