/*
 * Applies per-field configuration records (DefaultDto) to the controls of an order-entry group box
 * and checks them before saving. Each record is matched to a control by the control's Tag.
 * SetDefaultValues writes the configured starting value into that control. setAttributes sets tab
 * order, visibility, label text and position, and the required-field label styling.
 * validateRequired and ValidateAoe later flag blank required fields and reference-lab question
 * answers through the shared error provider err, while clearGroupControls resets entered values
 * and clearLocks releases any patient, sample and visit locks still held.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using xLab.Common;
using xLabShared;
using CommonLib;
using CommonControls;

using xLab.Enums;
using prineTia;
using System.Runtime;
using prineTia.Framework;

namespace xLab
{
	public partial class cOrderEntry : UserControl, IControlInit  
	{
		#region application functions
		/// <summary>
		/// Finds the control whose Tag equals def_field among the group box's direct children and
		/// writes def_value into it in the way def_type selects; a record with no matching control
		/// is skipped. Any exception, such as a failed cast or an unparsable date, is caught and
		/// dropped, so that control keeps its previous value and the caller carries on.
		/// </summary>
		private void SetDefaultValues(DefaultDto thisfield, GroupBox thisGroupBox)
		{
			
			
			Control ctl = findControlByTag(thisfield.def_field, thisGroupBox);
			if (ctl == null) return;
			try
			{	
				switch (thisfield.def_type)
				{
					case "tb":
						ctl.Text = thisfield.def_value;
						break;
					case "mtb":
						ctl.Text = thisfield.def_value;
						break;
					// def_value is read as a list index, and unparsable text becomes -1, which
					// clears the selection; for example "2" selects the third item.
					case "cb":
						ComboBox cb = (ComboBox)ctl;
						int result_;
						if (!Int32.TryParse(thisfield.def_value, out result_))
							result_ = -1;
						cb.SelectedIndex = result_;
						break;
					case "lcb":
						var ctl_ = (xWidgets.LocationComboBoxEx)ctl;
						// An empty def_dvalue clears the location before def_value is read; only a
						// non-empty def_dvalue lets the Tag decide how def_value is used.
						if (string.IsNullOrEmpty(thisfield.def_dvalue))
						{
							ctl_.Set(null);
							break;
						}
						switch(ctl_.Tag.ToString())
						{
							case "pt_primarylocation":
								if (!Int32.TryParse(thisfield.def_value, out int loc))
								{
									ctl_.Set(null);
									break;
								}
								ctl_.Set(loc);
								break;
							// "P" copies the patient's primary location from lcb_Ploc. When the
							// sample's s_orderphysician default is also "P" and a patient
							// physician is chosen, that physician is copied into pcb_Odoc. With no
							// patient location, control falls through to parsing def_value as a
							// number, which fails for "P" and clears lcb_Oloc.
							case "s_orderlocation":
								if(thisfield.def_value == "P")
								{
									int? pLoc = lcb_Ploc.Get();
									// Comparing a null int? with > 0 yields false, so an unset
									// patient location is handled like no location.
									if (pLoc > 0)
									{
										ctl_.Set(lcb_Ploc.Get());
										List<DefaultDto> myDefaults = DefaultsModel.FromGroup("SAMPLE", m_Defaultsfacility);
										DefaultDto myDefault = myDefaults.Find(p => p.def_field == "s_orderphysician");
										List<DefaultDto> pDefaults = DefaultsModel.FromGroup("PATIENT", m_Defaultsfacility);
										DefaultDto pDefault = pDefaults.Find(p => p.def_field == "pt_primaryphysician");
										var pDOcCtl = findControlByTag("pt_primaryphysician", gb_Patient);
										var myDocCtl = findControlByTag("s_orderphysician", gb_Sample);
										if(myDefault.def_value == "P" && pcb_Doc.Get() > 0)
										{
											pcb_Odoc.Set(pcb_Doc.Get());
										}
										break;
									}
								}
								if (!Int32.TryParse(thisfield.def_value, out int oloc))
								{
									lcb_Oloc.Set(null);
									break;
								}
								lcb_Oloc.Set(oloc);
								break;
							default:
								lcb_Oloc.Set(null);
								break;
						}
						break;
					case "pcb":
						var pcb_ = (xWidgets.PhysicianComboBoxEx)ctl;
						if (string.IsNullOrEmpty(thisfield.def_dvalue))
						{
							pcb_.Set(null);
							break;
						}
						switch (pcb_.Tag.ToString())
						{
							case "pt_primaryphysician":
								if (!Int32.TryParse(thisfield.def_value, out int doc__))
								{
									pcb_.Set(null);
									break;
								}
								pcb_.Set(doc__);
								break;
							// "P" copies the patient's primary physician from pcb_Doc when one is
							// selected. Otherwise def_value is parsed as a physician id, so "P"
							// with no patient physician clears the box.
							case "s_orderphysician":
								if (thisfield.def_value == "P" && pcb_Doc.Get() > 0)
								{
									pcb_.Set(pcb_Doc.Get());
									break;
								}
								if (!Int32.TryParse(thisfield.def_value, out int doc_))
								{
									pcb_.Set(null);
									break;
								}
								pcb_.Set(doc_);
								break;
							default:
								pcb_.Set(null);
								break;
						}
						break;
					case "mccb":
						xWidgets.MultiColumnComboBox mc = (xWidgets.MultiColumnComboBox)ctl;
						// A non-empty value is parsed as an id, with -1 when parsing fails, and
						// assigned as SelectedValue; the s_orderlocation tag is left as it is. An
						// empty value clears the selection.
						if (thisfield.def_value != string.Empty)
						{
							int result = -1;
							if (!Int32.TryParse(thisfield.def_value,out result))
								result = -1;
							if(mc.Tag.ToString() != "s_orderlocation")
								mc.SelectedValue = result;
						}
						else
						{
							mc.SelectedIndex = -1;
						}
						break;
					// Date, time and date-time boxes take their display patterns from
					// QSCommonEnv.DateTimeFormat. The keyword NOW, in any letter case, becomes the
					// current moment formatted with those patterns; any other value is written as
					// given.
					case "dtb":
						((xWidgets.DateTextBox)ctl).DateFormat = xLab.Common.QSCommonEnv.DateTimeFormat.ShortDatePattern;
						
						if (thisfield.def_value.ToUpper() == "NOW")
							((xWidgets.DateTextBox)ctl).Text = prineTia.Framework.DateTimeExtensions.ToDate(DateTime.Now, xLab.Common.QSCommonEnv.DateTimeFormat);
						else
							((xWidgets.DateTextBox)ctl).Text = thisfield.def_value;
						break;
					case "ttb":
						((xWidgets.TimeTextBox)ctl).TimeFormat = xLab.Common.QSCommonEnv.DateTimeFormat.ShortTimePattern;
						if (thisfield.def_value.ToUpper() == "NOW")
							((xWidgets.TimeTextBox)ctl).Text = prineTia.Framework.DateTimeExtensions.ToTime(DateTime.Now, xLab.Common.QSCommonEnv.DateTimeFormat);
						else
							((xWidgets.TimeTextBox)ctl).Text = thisfield.def_value;
						break;
					case "dttb":
						((xWidgets.DateTimeTextBox)ctl).TimeFormat = xLab.Common.QSCommonEnv.DateTimeFormat.ShortTimePattern;
						((xWidgets.DateTimeTextBox)ctl).DateFormat = xLab.Common.QSCommonEnv.DateTimeFormat.ShortDatePattern;
						if (thisfield.def_value.ToUpper() == "NOW")
							((xWidgets.DateTimeTextBox)ctl).Text = prineTia.Framework.DateTimeExtensions.ToDateTime(DateTime.Now, xLab.Common.QSCommonEnv.DateTimeFormat) ?? "";
						else
							((xWidgets.DateTimeTextBox)ctl).Text = thisfield.def_value;
						break;
					case "mtbd":
						// Text is written only when the control is exactly ExMaskedTextBox, and
						// AllowEmpty then follows def_required, so a required date may not be left
						// blank.
						if (ctl.GetType() == typeof(xWidgets.ExMaskedTextBox))
						{
							if (thisfield.def_value.ToUpper() == "NOW")
								((xWidgets.ExMaskedTextBox)ctl).Text = dth.ReturnCurrentDate();
							else
								((MaskedTextBox)ctl).Text = thisfield.def_value;
						}
						if (thisfield.def_required)
							((xWidgets.ExMaskedTextBox)ctl).AllowEmpty = false;
						else
							((xWidgets.ExMaskedTextBox)ctl).AllowEmpty = true;
						break;
					// A value other than NOW goes through Convert.ToDateTime with the current
					// culture; text that does not parse throws into the catch below and the picker
					// keeps its value.
					case "tpk":
						DateTimePicker dtp = (DateTimePicker)ctl;
						if (thisfield.def_value.ToUpper() == "NOW")
							dtp.Value = DateTime.Now;
						else
							dtp.Value = Convert.ToDateTime(thisfield.def_value);
						break;
					case "mtbt":
						MaskedTextBox mtbt = (MaskedTextBox)ctl;
						if (thisfield.def_value.ToUpper() == "NOW")
							mtbt.Text = dth.ReturnCurrentTime();
						else
							mtbt.Text = thisfield.def_value;
						break;
					case "mtbdt":
						MaskedTextBox mtbdt = (MaskedTextBox)ctl;
						if (thisfield.def_value.ToUpper() == "NOW")
							mtbdt.Text = dth.ReturnCurrentDateTime();
						else
							mtbdt.Text = thisfield.def_value;
						break;
					// Only "TRUE", in any letter case, ticks the box; any other text, such as "1"
					// or "yes", leaves it unticked.
					case "ckb":
						CheckBox cb_ = (CheckBox)ctl;
						if (thisfield.def_value.ToUpper() == "TRUE")
							cb_.Checked = true;
						else
							cb_.Checked = false;
						break;
					// An empty def_dvalue clears the box. For the ordered-by, received-by and
					// collected-by tags, def_dvalue "D" selects the signed-in user
					// QSCommonEnv.mUID; otherwise def_value is parsed as an id. Every other tag
					// parses def_value as an id, and unparsable text clears the box.
					case "cbx":
						var gcb = (xWidgets.GenericComboBoxEx)ctl;
						if (string.IsNullOrEmpty(thisfield.def_dvalue))
						{
							gcb.Set(null);
							break;
						}
						switch (gcb.Tag.ToString())
						{
							case "s_byordered":
							case "s_byreceived":
							case "s_bycollected":
								if(thisfield.def_dvalue == "D")
								{
									gcb.Set(QSCommonEnv.mUID);
									break;
								}
								int user;
								if (!Int32.TryParse(thisfield.def_value, out user))
								{
									gcb.Set(null);
									break;
								}
								gcb.Set(user);
								break;
							default:
								int table;
								if (!Int32.TryParse(thisfield.def_value, out table))
								{
									gcb.Set(null);
									break;
								}
								gcb.Set(table);
								break;
						}
						break;
					case "rtb":
						RichTextBox richTextBox = (RichTextBox)ctl;
						break;
				}
			}
			catch (Exception err)
			{
				string x = err.Message;
			}
		}

		/// <summary>
		/// Returns def_order as the field's tab position, or -1 when the field is hidden or has no
		/// matching control, so callers can tell which fields take part in tabbing. TabIndex is set
		/// even for hidden fields. A null def_order throws InvalidOperationException, because this
		/// method catches nothing.
		/// </summary>
		int setAttributes(DefaultDto thisfield, GroupBox thisGroupBox)
		{
			int order = 0;
			Control ctl = findControlByTag(thisfield.def_field, thisGroupBox);
			if (ctl == null) return -1;
			ctl.TabIndex = thisfield.def_order.Value;
			order = thisfield.def_order.Value;
			ctl.Visible = thisfield.def_visable;
			if (!ctl.Visible)
				order = -1;
			// Removing each handler before adding it keeps exactly one subscription when
			// attributes are applied again to the same control; without the removal, fieldEnter
			// and fieldLeave would run once per earlier call.
			ctl.Enter -= fieldEnter;
			ctl.Enter += fieldEnter;
			ctl.Leave -= fieldLeave;
			ctl.Leave += fieldLeave;
			err.SetError(ctl, "");
			// The label carries the tag "lbl_" plus the field name, so field pt_dob has label
			// lbl_pt_dob. The label follows the field's visibility and takes def_labeltext only
			// when that text is not empty.
			Control lablectl = findControlByTag("lbl_" + thisfield.def_field, thisGroupBox);
			if (lablectl != null)
			{
				lablectl.Visible = thisfield.def_visable;
				if (!string.IsNullOrEmpty(thisfield.def_labeltext))
					lablectl.Text = thisfield.def_labeltext;
				Point myloc = lablectl.Location;
				// A label not at the control's X is moved so its right edge meets the control's
				// left edge, keeping its own Y; for example, a control at X 200 with an 80-wide
				// label puts the label at X 120.
				if(myloc.X != ctl.Location.X)
				{
					Point controlloc = ctl.Location;
					lablectl.Location = new Point(controlloc.X - lablectl.Size.Width,myloc.Y);
				}
			}
			setRequiredBack(ctl, thisfield, lablectl);
			
			return order;
		}

		

		/// <summary>
		/// Marks the required state on the label only: red underlined text when def_required is
		/// set, black regular text otherwise. Without a label nothing changes. Each new Font is
		/// built from the label's current font, so family and size are kept.
		/// </summary>
		private void setRequiredBack(Control currControl, DefaultDto currField, Control lable_)
		{
			if (lable_ == null) return;
			if (currField.def_required)
			{
				lable_.ForeColor = Color.Red;
				lable_.Font = new System.Drawing.Font(lable_.Font, FontStyle.Underline);
			}
			else
			{
				lable_.ForeColor = Color.Black;
				lable_.Font = new System.Drawing.Font(lable_.Font, FontStyle.Regular);
			}
		}
		/// <summary>
		/// Returns true only when every visible, required field in the group has a value. It walks
		/// the group's direct children that have a Tag and finds each one's record by tag. It then
		/// switches on the exact runtime type name, so a control whose type name is not listed is
		/// not checked. A failing control gets def_errortext on err; when that text is empty, a
		/// fallback message is stored back into the record.
		/// </summary>
		private bool validateRequired(System.Windows.Forms.Control thisGroup, List<DefaultDto> thisdefaults)
		{
			bool passed = true;
			foreach (Control ctl in thisGroup.Controls)
			{
				if (ctl.Tag != null)
				{
					DefaultDto ctlDefault = findDefault(thisdefaults, ctl.Tag.ToString());
					string controlType = ctl.GetType().Name;
					switch (controlType)
					{
						
						case "RichTestBox":
							break;
						case "TextBox":
							if ((ctlDefault != null) && (ctlDefault.def_visable) && (ctlDefault.def_required) && (ctl.Text == string.Empty))
							{
								if (ctlDefault.def_errortext == string.Empty)
									ctlDefault.def_errortext = "Error";
								err.SetError(ctl, ctlDefault.def_errortext);
								passed = false;
								break;
							}
							err.SetError(ctl, "");
							break;
						case "LocationComboBoxEx":
							var locCtl = (xWidgets.LocationComboBoxEx)ctl;
							// A null SelectedValue or a negative id means no location; the cast
							// expects SelectedValue to hold a boxed int.
							if ((ctlDefault != null) && (ctlDefault.def_visable) && (ctlDefault.def_required) && (locCtl.SelectedValue == null || (int)locCtl.SelectedValue < 0))
							{
								if (ctlDefault.def_errortext == string.Empty)
									ctlDefault.def_errortext = "Location Required";
								err.SetError(ctl, ctlDefault.def_errortext);
								passed = false;
								break;
							}
							err.SetError(ctl, "");
							break;
						case "DateTextBox":
							// These boxes rely on their own IsValid, and the message comes from
							// the last error recorded by DateError or TimeError.
							if ((ctlDefault != null) && (ctlDefault.def_visable) && (ctlDefault.def_required) && (!((xWidgets.DateTextBox)ctl).IsValid()))
							{
								err.SetError(ctl, DateError.GetLastDateError());
								passed = false;
							}
							break;
						case "TimeTextBox":
							if ((ctlDefault != null) && (ctlDefault.def_visable) && (ctlDefault.def_required) && (!((xWidgets.TimeTextBox)ctl).IsValid()))
							{
								err.SetError(ctl, TimeError.GetLastTimeError());
								passed = false;
							}
							break;
						case "DateTimeTextBox":
							if ((ctlDefault != null) && (ctlDefault.def_visable) && (ctlDefault.def_required) && (!((xWidgets.DateTimeTextBox)ctl).IsValid()))
							{
								err.SetError(ctl, DateError.GetLastDateError() + " - " + TimeError.GetLastTimeError());
								passed = false;
							}
							break;
						case "GenericComboBoxEx":
							var gcb = (xWidgets.GenericComboBoxEx)ctl;
							// SelectedIndex below 1 fails, so the first item at index 0 counts as
							// missing, the same as no selection at -1.
							if ((ctlDefault != null) && (ctlDefault.def_visable) && (ctlDefault.def_required) && (gcb.SelectedIndex < 1))
							{
								if (ctlDefault.def_errortext == string.Empty)
									ctlDefault.def_errortext = "Missing Required Field";
								err.SetError(ctl, ctlDefault.def_errortext);
								passed = false;
								break;
							}
							err.SetError(ctl, "");
							break;
						case "PhysicianComboBoxEx":
							var pcb = (xWidgets.PhysicianComboBoxEx)ctl;
							if ((ctlDefault != null) && (ctlDefault.def_visable) && (ctlDefault.def_required))
							{
								if(pcb.SelectedValue == null || (int)pcb.SelectedValue < 0)
                                {

									if (ctlDefault.def_errortext == string.Empty)
										ctlDefault.def_errortext = "Physician Required";
									err.SetError(ctl, ctlDefault.def_errortext);
									passed = false;
									break;
								}
							}
							err.SetError(ctl, "");
							break;
						case "MultiColumnComboBox":
							xWidgets.MultiColumnComboBox mccb = (xWidgets.MultiColumnComboBox)ctl;
							// Only an index of -1 counts as missing here; any chosen row passes.
							if ((ctlDefault != null) && (ctlDefault.def_visable) && (ctlDefault.def_required) && ((mccb.SelectedIndex == -1)))
							{
								if (ctlDefault.def_errortext == string.Empty)
									ctlDefault.def_errortext = "Required Field";
								err.SetError(ctl, ctlDefault.def_errortext);
								passed = false;
								break;
							}
							err.SetError(ctl, "");
							break;
						case "MaskedTextBox":
							MaskedTextBox mtb = (MaskedTextBox)ctl;
							if ((ctlDefault != null) && (ctlDefault.def_visable) && (ctlDefault.def_required))
                            {
								string tag = (String)mtb.Tag;
								switch(tag)
                                {
									// Empty values are valid for these four date tags, so they are
									// never flagged.
									case "pt_dob":		// these dates are type date time and can have a blank date which is valid
									case "s_dordered":
									case "s_dreceived":
									case "s_dcollected":
										break;
									default:
										// Reading the text with prompts and literals excluded
										// makes a mask that holds only its literals read as empty.
										// The format is then set back to IncludePromptAndLiterals.
										mtb.TextMaskFormat = MaskFormat.ExcludePromptAndLiterals;
										string text = mtb.Text;
										mtb.TextMaskFormat = MaskFormat.IncludePromptAndLiterals;
										if (string.IsNullOrEmpty(text))
										{
											err.SetError(ctl, ctlDefault.def_errortext);
											passed = false;
										}
										else
										{
											err.SetError(mtb, "");
										}
										break;
								}
							}
							break;
					}

				}
			}
			return passed;
		}
		/// <summary>
		/// Linear search by def_field that returns the first match, so with duplicate records the
		/// first one wins; null when none matches.
		/// </summary>
		private DefaultDto findDefault(List<DefaultDto> localDefaults, string field)
		{
			foreach (DefaultDto field_ in localDefaults)
			{
				if (field_.def_field == field)
					return field_;
			}

			return null;
		}
		/// <summary>
		/// Searches only the direct children of the group box and compares the Tag as a string, so
		/// a control whose Tag is not a string never matches a non-null tag. The first matching
		/// child is returned.
		/// </summary>
		private Control findControlByTag(string tag, GroupBox localGroupBox)
		{
			foreach(Control ctl in localGroupBox.Controls)
			{
				if (ctl.Tag as string == tag)
					return ctl;
			}
			return null;
		}
		#endregion

		#region private functions

		/// <summary>
		/// Resets each non-button control by comparing its exact type, so a subclass of a listed
		/// type is left as it is. The physician combo's filter is reset to empty before its
		/// selection is cleared.
		/// </summary>
		private void clearGroupControls(System.Windows.Forms.GroupBox thisGroup)
		{
			foreach (Control ctl in thisGroup.Controls)
			{
				if (!(ctl.GetType() == typeof(Button)))
				{
					if ( ctl.GetType() == typeof(TextBox))
					{
						ctl.Text = string.Empty;
					}
					else if(ctl.GetType() == typeof(xWidgets.MultiColumnComboBox))
					{
						xWidgets.MultiColumnComboBox mc = (xWidgets.MultiColumnComboBox)ctl;
						mc.SelectedIndex = -1;
					}
					else if (ctl.GetType() == typeof(xWidgets.PhysicianComboBoxEx))
					{
						var pcb = (xWidgets.PhysicianComboBoxEx)ctl;
						pcb.Filter(string.Empty);
						pcb.Set(null);
					}
					else if (ctl.GetType() == typeof(xWidgets.LocationComboBoxEx))
					{
						var lcb = (xWidgets.LocationComboBoxEx)ctl;
						lcb.Set(null);
					}
					else if (ctl.GetType() == typeof(xWidgets.GenericComboBoxEx))
                    {
						var gcb = (xWidgets.GenericComboBoxEx)ctl;
						gcb.Set(null);
					}
					if ( ctl.GetType() == typeof(RichTextBox))
					{
						RichTextBox rc = (RichTextBox)ctl;
						rc.Clear();
					}
					else if (ctl.GetType() == typeof(MaskedTextBox))
					{
						MaskedTextBox mt = (MaskedTextBox)ctl;
						mt.Text = string.Empty;
					}
					else if (ctl.GetType() == typeof(ComboBox))
					{
						ComboBox cb = (ComboBox)ctl;
						cb.SelectedIndex = -1;
					}
					else if (ctl.GetType() == typeof(xWidgets.DateTextBox))
					{
						((xWidgets.DateTextBox)ctl).Text = string.Empty;
					}
					else if (ctl.GetType() == typeof(xWidgets.TimeTextBox))
					{
						((xWidgets.TimeTextBox)ctl).Text = string.Empty;
					}
				}
			}
		}

		/// <summary>
		/// Enables the F3 lookup menu item; disableLookup below turns it off again.
		/// </summary>
		private void enableLookup()
		{
			lookupF3ToolStripMenuItem.Enabled = true;
		}

		private void disableLookup()
		{
			lookupF3ToolStripMenuItem.Enabled = false;
		}
		#endregion

		/// <summary>
		/// Releases each lock still held through LockingModel in the order patient, sample, visit,
		/// and nulls its field, so a second call releases nothing more.
		/// </summary>
		public void clearLocks()
		{
			
			if(oPatientLock != null)
			{
				LockingModel.releaseLock(oPatientLock);
				oPatientLock = null;
			}
			if (oSampleLock != null)
			{
				LockingModel.releaseLock(oSampleLock);
				oSampleLock = null;
			}
			if(oVisitLock != null)
			{
				LockingModel.releaseLock(oVisitLock);
				oVisitLock = null;
			}
		}
		
		/// <summary>
		/// Remembers the entered control in lastControl and shows the lookup menu item in white;
		/// lookup_Leave greys it again and forgets the control.
		/// </summary>
		private void lookup_Enter(object sender, EventArgs e){
			lookupF3ToolStripMenuItem.ForeColor = Color.White;
			lastControl = (Control)sender;
		}
		private void lookup_Leave(object sender, EventArgs e){
			lookupF3ToolStripMenuItem.ForeColor=Color.LightGray;
			lastControl=null;
		}

		/// <summary>
		/// Returns the answer typed or chosen for one reference-lab question and hands back its
		/// control through ctlCtl. DateTime and Text questions read a TextBox, and Boolean
		/// questions read the value of the selected RefLabCbDto. A missing control or any other
		/// question type gives an empty string.
		/// </summary>
		private string GetAoeValue(RefLabAoeDto dto_, out object ctlCtl)
		{
			ctlCtl = GetAoeControl(dto_);
			if (ctlCtl == null)
			{
				return string.Empty;
			}
			switch(dto_.type)
			{
				case eRefLabAoeType.DateTime:
					return ((TextBox)ctlCtl).Text;
				case eRefLabAoeType.Text:
					return ((TextBox)ctlCtl).Text;
				case eRefLabAoeType.Boolean:
					// With nothing selected, SelectedItem is null and the answer is empty.
					var cb= (RefLabCbDto)((ComboBox)ctlCtl).SelectedItem;
					return cb == null ? string.Empty : cb.value;
				default:
					return string.Empty;
			}
		}
		/// <summary>
		/// Searches in two levels by name: a panel named "flp" plus aoe_idx directly inside
		/// flp_Top, then a control named aoe_idx inside that panel. For example, aoe_idx 7 finds
		/// panel "flp7" and control "7". Null when either level has no match.
		/// </summary>
		private object GetAoeControl(RefLabAoeDto dto_)
		{
			Control[] fc;
			fc = flp_Top.Controls.Find("flp" + dto_.aoe_idx.ToString(), false);
			if (fc.Length == 0)
			{
				return null;
			}
			Control[] ac;
			ac = fc[0].Controls.Find(dto_.aoe_idx.ToString(), false);
			if (ac.Length == 0)
			{
				return null;
			}
			return ac[0];
		}

		/// <summary>
		/// This returns true when a required question is left blank, which is the reverse sense of
		/// validateRequired. It also returns false when no reference lab is set.
		/// </summary>
		private bool ValidateAoe()
		{
			if (m_ReferenceLab == null)
				return false;
			bool badaoe = false;
			// Earlier question errors are cleared first, so an answer given since the last check
			// no longer shows an error.
			ClearAoeErrors();
			foreach (RefLabAoeDto dto in m_ReferenceLab.Aoe)
			{
				string aoevalue;
				object ctl;
				aoevalue = GetAoeValue(dto, out ctl);
				if (ctl != null)
				{
					// A whitespace-only answer counts as blank, and every blank required question
					// is flagged, not just the first.
					if ((dto.required) && string.IsNullOrWhiteSpace(aoevalue))
					{
						badaoe = true;
						err.SetError((Control)ctl, "Question Response is Required");
					}
				}
			}
			return badaoe;
		}
		/// <summary>
		/// Removes the error mark from every question control that can still be found; questions
		/// without a control are skipped.
		/// </summary>
		private void ClearAoeErrors()
		{
			if (m_ReferenceLab == null)
				return ;
			foreach (RefLabAoeDto dto in m_ReferenceLab.Aoe)
			{
				object ctl;
				ctl = GetAoeControl(dto);
				if (ctl != null)
				{
					err.SetError((Control)ctl, "");
				}
			}
		}
	}

}
