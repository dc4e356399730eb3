/*
 * Lets the user edit cutoff and upper-limit values per sample type for one result set, either as
 * default ranges or for a chosen instrument. When shown, the device grid lists a Default Ranges
 * row and then one row per instrument. Clicking a row loads that device's entries into the limit
 * grid and caches the list, so later clicks reuse it. Grid edits change the cached entries and
 * move their Status from New to Adding or from Saved to Updated. Finish walks every cached list:
 * default ranges are written through TestModel and replace the Devid -3 entries, while instrument
 * entries are merged into the results by Idx; Cancel closes without merging.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using prineTia.Framework;
using xLab.Common;
using xLab.Enums;
using xLab.Types;
using xLabShared;
using CommonLib;
using xWidgets;


namespace xLab {
	public partial class dLimitCutoff : Form {

		/// <summary>
		/// Row styles for the device grid (highlighted and plain) and a strikeout style on the
		/// limit grid. They are created in the Shown handler, so nothing may use them before the
		/// dialog has been shown.
		/// </summary>
		CellStyle				csSelected;
		CellStyle				csNotSelected;
		CellStyle				csDeleted;
		/// <summary>
		/// Counter for the temporary negative Idx values given to new entries; PopulateLimitFg
		/// decrements it before each use.
		/// </summary>
		int							addedRangeId;
		/// <summary>
		/// True while PopulateLimitFg fills the grid, so CellChanged and RowValidating ignore those
		/// programmatic writes.
		/// </summary>
		bool						m_initialize;
		/// <summary>
		/// Entries for the selected device. This same list object is stored in that device's
		/// FlexGridItem, so edits land in the cache.
		/// </summary>
		List<LimitCutoffValuesDto> currentLimits;
		List<FlexGridItem>	m_FlexGridList = new List<FlexGridItem>();
		bool						m_CutoffOnly;
		/// <summary>
		/// Device grid row now highlighted, or -1 for none.
		/// </summary>
		int							currentDeviceRow = -1;
		bool						m_LimitsChanged;
		/// <summary>
		/// Maps limit-grid column indexes, as strings, to column names for the mouse-over help
		/// text; indexes 2 and 3 match the column order set in PopulateLimitFg.
		/// </summary>
		xParamDictionary cells = new xParamDictionary() { { "2", "cutoff" }, { "3", "limit" } };

		/// <summary>
		/// Pairs a device with its cached, edited list of entries.
		/// </summary>
		class FlexGridItem {
			public DeviceDto Device { get; set; }
			public List<LimitCutoffValuesDto> CurrentLimits { get; set; }
		}
		ResultsDto m_Results { get; set; }
		DeviceDto	m_Device {get;set;}
		
		public dLimitCutoff(ResultsDto results_, bool fCutoffOnly) {
			InitializeComponent();
			m_Results = results_;
			m_CutoffOnly = fCutoffOnly;
		}

		private void dLimitCutoff_Shown(object sender, EventArgs e) {
			fg_LimitCutoff.Visible=false;
			if (m_CutoffOnly) {
				lbl_Title.Text = "Cutoffs for: " + m_Results.rs_name;
				this.Text = "Cutoffs for: " + m_Results.rs_name;
			} else { 
				lbl_Title.Text = "Cutoffs and Upper Limits for: " + m_Results.rs_name;
				this.Text = "Cutoffs and Upper Limits for: " + m_Results.rs_name;
			}
			 
			// The MouseUp handler that relies on these styles is attached only at the end of this
			// method, after they exist.
			csSelected = fg_Devices.Styles.Add("Selected");
			csSelected.BackColor = Color.Blue;
			csSelected.ForeColor = Color.White;
			csSelected.Font = new Font(this.Font, FontStyle.Bold);
			csNotSelected = fg_Devices.Styles.Add("NotSelected");
			csNotSelected.BackColor = Color.White;
			csNotSelected.ForeColor = Color.Black;
			csNotSelected.Font = new Font(this.Font, FontStyle.Bold);
			csDeleted = fg_LimitCutoff.Styles.Add("Deleted");
			csDeleted.ForeColor = Color.Gray ;
			csDeleted.Font = new Font(this.Font, FontStyle.Strikeout);
			List<DeviceDto> devs=DeviceModel.ReadInstruments(QSCommonEnv.Facility);

			//add a row for an instrument agnostic item
			//Column A = object
			//Column B = facility
			//Column C = name (instrument)
			fg_Devices.Rows.Count=1;
			fg_Devices.Cols.Count=3;
			fg_Devices.Cols[0].Name= "object";
			fg_Devices.Cols[1].Name= "facility";
			fg_Devices.Cols[2].Name= "name";
			fg_Devices.Rows[0]["facility"]="Facility";
			fg_Devices.Rows[0]["name"]="Instrument";

			fg_Devices.Rows.Add();
			// The Default Ranges row carries a DeviceDto with dev_id -3. Its entries are stored
			// with Devid -3, which is how Finish recognises default ranges.
			fg_Devices.Rows[fg_Devices.Rows.Count-1]["object"]=new DeviceDto(){dev_id=-3};
			fg_Devices.Rows[fg_Devices.Rows.Count-1]["facility"]="Default Ranges";
			fg_Devices.Rows[fg_Devices.Rows.Count-1]["name"]="Default";
			foreach (DeviceDto d in devs) {
				fg_Devices.Rows.Add();
				fg_Devices.Rows[fg_Devices.Rows.Count-1]["object"]=d;
				fg_Devices.Rows[fg_Devices.Rows.Count-1]["facility"]=FacilityModel.FromId(d.dev_facility).fname;
				fg_Devices.Rows[fg_Devices.Rows.Count-1]["name"]=d.dev_name;
			}
			fg_Devices.AutoSizeCols();
			fg_Devices.MouseUp+=Fg_Devices_MouseUp;
			lbl_Instructions.Visible =false;
		}

		private void Fg_Devices_MouseUp(object sender, MouseEventArgs e) {
			int		r=fg_Devices.MouseRow;
			// MouseRow is 0 on the header and -1 off the rows, so both cases are ignored.
			if (r<1) {return;}

			//reset grid background highlight
			if (currentDeviceRow!=-1) {
				fg_Devices.Rows[currentDeviceRow].Style=csNotSelected;
			}
			currentDeviceRow=r;
			fg_Devices.Rows[currentDeviceRow].Style=csSelected;

			m_Device=(DeviceDto)fg_Devices.Rows[currentDeviceRow]["object"];
			// Each device's list is cached on first visit, so switching devices and back keeps
			// unsaved edits. The match is by DeviceDto reference, the one stored in the row. The
			// list holds copies of the stored entries, so Cancel leaves them as they were.
			FlexGridItem fg=m_FlexGridList.Find(delegate(FlexGridItem item) { return item.Device==m_Device;} );
			if (fg==null) {
				if (fg_Devices.Rows[currentDeviceRow]["object"]==null) {
					currentLimits=m_Results.LimitCutoffValues.FindAll(delegate(LimitCutoffValuesDto lc) {return lc.Devid==null;}).ConvertAll(lc => lc.Clone());
				} else {
					currentLimits=m_Results.LimitCutoffValues.FindAll(delegate(LimitCutoffValuesDto lc) { return lc.Devid==((DeviceDto)fg_Devices.Rows[currentDeviceRow]["object"]).dev_id;}).ConvertAll(lc => lc.Clone());
				}
				// New entries get negative Idx values below a base tied to the row: row 2 gives
				// -200, so the first new entry is -201. If the device already has negative Idx
				// entries, the base becomes the most negative of them, e.g. -205, and the next new
				// entry is -206.
				addedRangeId=currentDeviceRow*100*-1;
				List<LimitCutoffValuesDto> delRow=currentLimits.FindAll(delegate(LimitCutoffValuesDto d) {return d.Idx<0;});
				delRow=delRow.OrderBy(delegate(LimitCutoffValuesDto d) {return d.Idx;}).ToList();
				if (delRow.Count>0) {
					addedRangeId=delRow[0].Idx.Value;
				}
				PopulateLimitFg();
			} else {
				currentLimits=fg.CurrentLimits;
				PopulateLimitFg();
			}
			if (m_CutoffOnly) {
				lbl_Instructions.Text="Result Values > entered Cut Off are Positive";
			} else {
				lbl_Instructions.Text="Result Values > entered Cut Off are Positive, " + Environment.NewLine +"Result values > Upper Limit are set = Upper Limit";		
			}	
		  
			fg_LimitCutoff.Visible=true;
			lbl_Instructions.Visible = true;
		}

		void PopulateLimitFg() {
			String		dPattern="#,###";
			if (m_Results.rs_dp>0) {
				dPattern+=".";
				for (int i=0;i<m_Results.rs_dp;i++) {
					dPattern+="0";
				}
			}
			m_initialize=true;
			// Resetting to the header row clears the previous device's rows; the column layout is
			// rebuilt on each call.
			fg_LimitCutoff.Rows.Count=1;
			fg_LimitCutoff.Cols.Count=5;
			fg_LimitCutoff.Cols[0].Name= "object";
			fg_LimitCutoff.Cols[1].Name= "sampletype";
			fg_LimitCutoff.Cols[2].Name= "cutoff";
			fg_LimitCutoff.Cols[2].Editor=new DecimalTextBoxEx();
			fg_LimitCutoff.Cols[3].Name= "limit";
			fg_LimitCutoff.Cols[3].Editor=new DecimalTextBoxEx();
			fg_LimitCutoff.Cols[4].Name= "st_idx";
			fg_LimitCutoff.Rows[0]["sampletype"]="Sample Type";
			fg_LimitCutoff.Rows[0]["cutoff"]="Cut Off";
			fg_LimitCutoff.Rows[0]["limit"]="Upper Limit";

			if (m_Results.rs_type.Value==11) {	//no limit required for qualitative result entry
				fg_LimitCutoff.Cols["limit"].Visible = false;	
			}
			fg_LimitCutoff.Cols["st_idx"].Visible = false;	
			fg_LimitCutoff.Cols["sampletype"].AllowEditing = false;
			// One grid row per persistent sample type. A sample type without a stored entry gets a
			// New placeholder that is also added to currentLimits, so it is cached and a later
			// visit to this device finds it instead of creating another.
			foreach (SampleTypeDto stItm in SampleTypeModel.Persistent) {
				LimitCutoffValuesDto f=currentLimits.Find(delegate(LimitCutoffValuesDto l) {return l.SampleType==stItm.st_idx;});
				if (f==null) {	//adding new - we need to make one from the sample type table
					// Devid comes from the selected device, so placeholders for the Default Ranges
					// row get -3.
					LimitCutoffValuesDto nr=new LimitCutoffValuesDto() {Idx=--addedRangeId,Rsid=m_Results.rs_id,Devid=m_Device.dev_id,SampleType=stItm.st_idx,Cutoff=null,UpperLimit=null,Status=eStatus.New};
					currentLimits.Add(nr);
					fg_LimitCutoff.Rows.Add();
					fg_LimitCutoff.Rows[fg_LimitCutoff.Rows.Count-1]["object"]=nr;
					fg_LimitCutoff.Rows[fg_LimitCutoff.Rows.Count-1]["sampletype"]=stItm.st_desc;
					fg_LimitCutoff.Rows[fg_LimitCutoff.Rows.Count-1]["cutoff"]=null;
					fg_LimitCutoff.Rows[fg_LimitCutoff.Rows.Count-1]["limit"]=null;
				} else {
					fg_LimitCutoff.Rows.Add();
					fg_LimitCutoff.Rows[fg_LimitCutoff.Rows.Count-1]["object"]=f;
					fg_LimitCutoff.Rows[fg_LimitCutoff.Rows.Count-1]["sampletype"]=stItm.st_desc;
					fg_LimitCutoff.Rows[fg_LimitCutoff.Rows.Count-1]["cutoff"]=f.Cutoff;
					fg_LimitCutoff.Rows[fg_LimitCutoff.Rows.Count-1]["limit"]=f.UpperLimit;
				}
			}
			fg_LimitCutoff.AutoSizeCols();
			// Caches the list on the first visit only; on later visits currentLimits already is
			// the cached list.
			FlexGridItem fg = m_FlexGridList.Find(delegate(FlexGridItem item) { return item.Device==m_Device;} );
			if (fg==null) { 
				m_FlexGridList.Add(new FlexGridItem() {Device=this.m_Device, CurrentLimits=this.currentLimits});
			}
			// Puts the cursor on the last row's cutoff cell, ready for typing.
			if (fg_LimitCutoff.Rows.Count > 1) {
				fg_LimitCutoff.Select(fg_LimitCutoff.Rows.Count - 1, fg_LimitCutoff.Cols.IndexOf("cutoff"));
				fg_LimitCutoff.Focus();
			}
			m_initialize=false;
		}

		private void btn_Finish_Click(object sender, EventArgs e) {
			fg_LimitCutoff.Visible=false;
			foreach (FlexGridItem fg in m_FlexGridList) {
				// Default ranges go straight to the database, and the entries written take the
				// place of the stored ones. Instrument entries are only merged into
				// m_Results.LimitCutoffValues by Idx.
				if (fg.Device.dev_id==-3) {	//default ranges
					TestModel.InsertOrUpdateLimitCutoff(fg.CurrentLimits);
					m_Results.LimitCutoffValues.RemoveAll(delegate(LimitCutoffValuesDto x) {return x.Devid==-3;});
					m_Results.LimitCutoffValues.AddRange(fg.CurrentLimits);
				} else {
					// Only Updated and Adding entries change the results. New placeholders that
					// were never edited, and Saved or Deleted entries, are left out.
					foreach (LimitCutoffValuesDto dr in fg.CurrentLimits) {
						switch (dr.Status) {
							case eStatus.Updated:
								LimitCutoffValuesDto drnew=dr;
								// Copies the values onto the results' entry with the same Idx.
								// That entry is marked Updated only if it was Saved, so a New or
								// Adding status there is kept.
								LimitCutoffValuesDto updt=m_Results.LimitCutoffValues.Find(delegate(LimitCutoffValuesDto x) {return x.Idx == drnew.Idx;});
								if (updt!=null) {
									updt.Cutoff=drnew.Cutoff;
									updt.UpperLimit=drnew.UpperLimit;
									if (updt.Status==eStatus.Saved) {
										updt.Status=eStatus.Updated;
									}
								}
								break;
							case eStatus.Adding:
								drnew=dr;
								// An Adding entry is added only once; if an entry with its Idx is
								// already present, only its values are copied.
								LimitCutoffValuesDto ins=m_Results.LimitCutoffValues.Find(delegate(LimitCutoffValuesDto x) {return x.Idx == drnew.Idx;});
								if (ins==null) {
									m_Results.LimitCutoffValues.Add(drnew);
								} else {
									ins.Cutoff=drnew.Cutoff;
									ins.UpperLimit=drnew.UpperLimit;
								}
								break;
							case eStatus.Deleted:
								break;
							case eStatus.Saved:
								break;
						}
					}
				}
			}
			this.Close();
		}

		private void btn_Cancel_Click(object sender, EventArgs e) {
			this.Close();
		}

		/// <summary>
		/// Marks a stored entry as edited and hides any error message. Placeholder entries keep New
		/// here and become Adding in AfterEdit.
		/// </summary>
		private void fg_LimitCutoff_CellChanged(object sender, RowColEventArgs e) {
			if (m_initialize) {return;}
			LimitCutoffValuesDto dr=(LimitCutoffValuesDto)fg_LimitCutoff.Rows[e.Row]["object"];
			if (dr.Status==eStatus.Saved) {
				dr.Status=eStatus.Updated;
			}
			lbl_Error.Visible=false;
			m_LimitsChanged=true;
		}

		private void fg_LimitCutoff_MouseEnterCell(object sender, RowColEventArgs e) {
			// Column indexes other than 2 and 3 map to NA and leave the help text unchanged.
			switch (cells.ParamString(e.Col.ToString(), "NA")) {
				case "cutoff":
					if (m_CutoffOnly) {
						lbl_Instructions.Text="Result values that are <= the Cut-Off will be set to Negative" + Environment.NewLine +"Result values that are > the Cut-Off will be set to Positive";		
					} else {
						lbl_Instructions.Text="Result values that are <= the Cut-Off will be set to Non Detected" + Environment.NewLine;		
					}	
					break;
				case "limit":
					lbl_Instructions.Text="Result values that are >= the Upper Limit will be set to the Upper Limit";		
					break;
			}
		}

		private void btn_Update_Click(object sender, EventArgs e) {
			if (!m_LimitsChanged) {
				return;
			}
			// Row 0 is the header. Edits of stored entries stay in this device's copies until
			// Finish writes them back, so only entries being added join the list here.
			for (int r=1; r<fg_LimitCutoff.Rows.Count;r++) {
				LimitCutoffValuesDto rr=(LimitCutoffValuesDto)fg_LimitCutoff.Rows[r]["object"];
				// An entry added by an earlier Update is still Adding; it is not added again.
				if (rr.Status==eStatus.Adding && !m_Results.LimitCutoffValues.Contains(rr)) {
					m_Results.LimitCutoffValues.Add(rr);
				}
			}
			fg_LimitCutoff.Visible=false;
			fg_Devices.Rows[currentDeviceRow].Style=csNotSelected;
			currentDeviceRow=-1;
			m_LimitsChanged=false;
		}


		/// <summary>
		/// Commits an open editor before the row changes, so AfterEdit writes the value into the
		/// entry.
		/// </summary>
		private void fg_LimitCutoff_RowValidating(object sender, RowColEventArgs e) {
			if (m_initialize) {
				return;
			}
			lbl_Instructions.Visible=false;
			if (fg_LimitCutoff.Editor!=null) {
				fg_LimitCutoff.FinishEditing();
			}
		}

		private void fg_LimitCutoff_ValidateEdit(object sender, ValidateEditEventArgs e) {
			LimitCutoffValuesDto dr=(LimitCutoffValuesDto)fg_LimitCutoff.Rows[e.Row]["object"];
		}

		private void fg_LimitCutoff_AfterEdit(object sender, RowColEventArgs e) {
			LimitCutoffValuesDto dr=(LimitCutoffValuesDto)fg_LimitCutoff.Rows[e.Row]["object"];
			// Writes the edited cell back to its entry via OtoDecimal. The first edit of a
			// placeholder turns it from New to Adding, which is what lets Finish keep it; a stored
			// entry goes from Saved to Updated.
			switch (fg_LimitCutoff.Cols[e.Col].Name) {
				case "limit":
					dr.UpperLimit=prineTia.Framework.ObjectExtensions.OtoDecimal(fg_LimitCutoff.Rows[e.Row][e.Col]);
					if (dr.Status==eStatus.New) {
						dr.Status=eStatus.Adding;
					} else if (dr.Status==eStatus.Saved) {
						dr.Status=eStatus.Updated;
					}
					break;
				case "cutoff":
					dr.Cutoff=prineTia.Framework.ObjectExtensions.OtoDecimal(fg_LimitCutoff.Rows[e.Row][e.Col]);
					if (dr.Status==eStatus.New) {
						dr.Status=eStatus.Adding;
					} else if (dr.Status==eStatus.Saved) {
						dr.Status=eStatus.Updated;
					}
					break;
			}
		}
		private void fg_LimitCutoff_KeyDownEdit(object sender, KeyEditEventArgs e) {
		}
		private void fg_LimitCutoff_KeyUpEdit(object sender, KeyEditEventArgs e) {
			// Keys.Tab has the value Back|LButton, so the second test is Shift+Tab; all other keys
			// are ignored.
			if (e.KeyData!=Keys.Tab && e.KeyData!=(Keys.Back|Keys.Shift|Keys.LButton)) {
				return;
			}
			DecimalTextBoxEx txb=(DecimalTextBoxEx)fg_LimitCutoff.Editor;
			switch (fg_LimitCutoff.Cols[e.Col].Name) {
				case "cutoff":
					// With the limit column hidden for type 11, movement is handed to TabMoveToCol
					// along with the cutoff and limit column indexes.
					if (m_Results.rs_type.Value==11) {
						FlexGridColMoveImpl.TabMoveToCol(fg_LimitCutoff,e,txb.SelectionLength, txb.SelectionStart, txb.Text.Length, fg_LimitCutoff.Cols.IndexOf("cutoff"), fg_LimitCutoff.Cols.IndexOf("limit"), true);
					} else {
						// Above the last row, any selected text is committed first, then the
						// cursor moves to the next row's cutoff cell; on the last row the cursor
						// stays put.
						if (e.Row<fg_LimitCutoff.Rows.Count-1) {
							if (txb.SelectionLength>0) {
								fg_LimitCutoff.Select(e.Row, e.Col);
								fg_LimitCutoff.FinishEditing();
							}
							fg_LimitCutoff.Select(e.Row+1, fg_LimitCutoff.Cols.IndexOf("cutoff"));
						}
					}
					break;
				case "limit":
					if (e.Row<fg_LimitCutoff.Rows.Count-1) {
						if (txb.SelectionLength>0) {
							fg_LimitCutoff.Select(e.Row, e.Col);
							fg_LimitCutoff.FinishEditing();
						}
						fg_LimitCutoff.Select(e.Row+1, fg_LimitCutoff.Cols.IndexOf("cutoff"));
					}
					break;
			}
		}

		/// <summary>
		/// Handles Tab and Shift+Tab outside the editor. For type 11 the cursor goes down to the
		/// next row's cutoff cell; otherwise MoveToColTab is called from the cutoff column, and
		/// from any other column the cursor moves down.
		/// </summary>
		private void fg_LimitCutoff_KeyUp(object sender, KeyEventArgs e) {
			int	posRow=fg_LimitCutoff.Row;
			int	posCol=fg_LimitCutoff.Col;
			if (e.KeyData==Keys.Tab || e.KeyData==(Keys.Back|Keys.Shift|Keys.LButton)) {
				if (m_Results.rs_type.Value==11) {
					if (posRow<fg_LimitCutoff.Rows.Count-1) {//cant edit last two lines of flexgrid if one row extra present
						fg_LimitCutoff.Select(posRow+1, fg_LimitCutoff.Cols.IndexOf("cutoff"));
					}
				} else {
					if (posCol==fg_LimitCutoff.Cols.IndexOf("cutoff")) {
						FlexGridColMoveImpl.MoveToColTab(fg_LimitCutoff,e, fg_LimitCutoff.Row, fg_LimitCutoff.Col, fg_LimitCutoff.Cols.IndexOf("cutoff"), fg_LimitCutoff.Cols.IndexOf("limit"), true);
					} else {
						if (posRow<fg_LimitCutoff.Rows.Count-1) {//cant edit last two lines of flexgrid if one row extra present
							fg_LimitCutoff.Select(posRow+1, fg_LimitCutoff.Cols.IndexOf("cutoff"));
						}
					}
				}
			}
		}
	}
}
