/*
 * Event handlers for the web portal client setup screen. The radio buttons pick which screen's
 * required-field defaults are listed, the logo and colour buttons collect branding, and the save
 * buttons run SaveClient and then reset the screen for a new client. ProcessWebPortalInit does the
 * main work. For a new client it first creates the "cl" + client id database and runs the schema
 * script. It then merges compendium tests, billing types, ICDs, medications, races, relationships,
 * physicians and field defaults into the client DTO, adds physician, location and sales rep users,
 * and writes the client. It reads shared state from m_currentPortalClient, licenseData, the global
 * model caches and the selected location.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CommonLib;
using WebPortal.Types;
using xLab;
using xLab.Common;
using xLab.Common.WebPortalAccess;
using xLab.Enums;
using xWidgets;

namespace xLab.ScreenControls
{
    public partial class cWebPortalSetUp : UserControl, IControlInit
    {
        /// <summary>
        /// Sets filterxPortalRequired to an expression that selects defaults for one screen, then
        /// calls refreshDefaults so the list follows it. If none of the four buttons is checked,
        /// the previous filter is kept and refreshDefaults still runs.
        /// </summary>
        private void rb_CheckedChanged(object sender, EventArgs e)
        {
            if (rb_Demographics.Checked)
            {
                // The single quotes around the screen name are part of the filter expression, not
                // C# string delimiters.
                filterxPortalRequired = @"screen = 'Patient'";
            }
            else if (rb_Encounter.Checked)
            {
                filterxPortalRequired = @"screen = 'Visit'";
            }
            else if (rb_Insurance.Checked)
            {
                filterxPortalRequired = @"screen = 'VisitIns'";
            }
            else if (rb_Sample.Checked)
            {
                filterxPortalRequired = @"screen = 'Sample'";
            }
            refreshDefaults();
        }

        /// <summary>
        /// Reads the chosen file twice: once into m_LogoMs as the raw bytes, and once through
        /// FromFile to build the preview, which is scaled to imageSize.
        /// </summary>
        private void btn_LogoBrowse_Click(object sender, EventArgs e)
        {
            // Use the OpenFileDialog to select the image file
            fLogo.Title = "Select Logo Image File";
            fLogo.Filter = "image files|*.png";
            fLogo.InitialDirectory = @"C:\";
            // Cancelling the dialog leaves the path, the stored stream and the preview as they
            // were.
            if (fLogo.ShowDialog() == DialogResult.OK)
            {
                tb_LogoPath.Text = fLogo.FileName.ToString();

                var bytes = File.ReadAllBytes(tb_LogoPath.Text);
                // m_LogoMs keeps the original, unscaled bytes, so scaling the preview below does
                // not change them.
                m_LogoMs = new MemoryStream(bytes);


                this.pb_logo.Image = ScaleImage(FromFile(tb_LogoPath.Text), imageSize);


            }
        }

        /// <summary>
        /// Fits the image inside size and keeps its aspect ratio by taking the smaller of the two
        /// scale factors. A 400x200 image into 100x100 gives widthScale 0.25 and heightScale 0.5,
        /// so the scale is 0.25 and the result is 100x50. Small images are scaled up: 50x50 becomes
        /// 100x100. The result is not padded out to size.
        /// </summary>
        public static Image ScaleImage(Image image, Size size)
        {

            var newWidth = size.Width;
            var newHeight = size.Height;
            var widthScale = (double)newWidth / image.Width;
            var heightScale = (double)newHeight / image.Height;

            var scale = Math.Min(widthScale, heightScale);

            // The int cast truncates, so 333.7 pixels becomes 333.
            var scaleWidth = (int)(image.Width * scale);
            var scaleHeight = (int)(image.Height * scale);

            var newImage = new Bitmap(scaleWidth, scaleHeight, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            using (var graphics = Graphics.FromImage(newImage))
            {
                // The whole source is drawn at the origin of the new bitmap. The Graphics object
                // is disposed here, and the caller owns the returned bitmap.
                graphics.DrawImage(image, 0, 0, scaleWidth, scaleHeight);
            }

            return newImage;
        }

        /// <summary>
        /// Loads the image from an in-memory copy, so the file on disk is not held open. The
        /// MemoryStream is not disposed because GDI+ needs the stream for as long as the image
        /// lives.
        /// </summary>
        public static Image FromFile(string path)
        {
            var bytes = File.ReadAllBytes(path);
            var ms = new MemoryStream(bytes);
            var Img = Image.FromStream(ms);

            return Img;
        }

        /// <summary>
        /// Save/Update takes exactly the same path as the client save button.
        /// </summary>
        private void btn_SaveUpdate_Click(object sender, EventArgs e)
        {
            btn_ClientSave_Click(sender, e);

        }

        /// <summary>
        /// The header colour is kept as an HTML colour string in HeaderBackground, and the dialog
        /// opens on the current value. The swatch colour is read back from the stored string, so it
        /// shows what was saved.
        /// </summary>
        private void btn_HeaderBackground_Click(object sender, EventArgs e)
        {
            ColorDialog headerDialog = new ColorDialog();
            headerDialog.Color = ColorTranslator.FromHtml(HeaderBackground);
            DialogResult result = headerDialog.ShowDialog();

            if (result == DialogResult.OK)
            {
                HeaderBackground = ColorTranslator.ToHtml(headerDialog.Color);
                tb_HeaderBackground.BackColor = ColorTranslator.FromHtml(HeaderBackground);
            }
        }

        /// <summary>
        /// Same as the header handler, but for FooterBackground and its swatch.
        /// </summary>
        private void btn_FooterBackground_Click(object sender, EventArgs e)
        {
            ColorDialog footerDialog = new ColorDialog();
            footerDialog.Color = ColorTranslator.FromHtml(FooterBackground);
            DialogResult result = footerDialog.ShowDialog();

            if (result == DialogResult.OK)
            {
                FooterBackground = ColorTranslator.ToHtml(footerDialog.Color);
                tb_FooterBackground.BackColor = ColorTranslator.FromHtml(FooterBackground);
            }
        }

        /// <summary>
        /// If SaveClient fails, a red message is shown and the method returns with the form
        /// untouched so the user can correct it. On success the screen is reset for a new client
        /// and the tab control is hidden. New Client stays enabled only while m_WebLicenseCount, as
        /// it stands after SaveClient, is above zero.
        /// </summary>
        private void btn_ClientSave_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            var success = SaveClient();
            if (!success)
            {
                lbl_SaveComplete.Text = "Check for Errors";
                lbl_SaveComplete.ForeColor = Color.Red;
                lbl_SaveComplete.Visible = true;
                Cursor = Cursors.Default;
                return;
            }
            Cursor = Cursors.Default;
            lbl_SaveComplete.Text = "Web Portal Client " + tb_ClientName.Text + " Saved";
            lbl_SaveComplete.ForeColor = Color.Black;
            lbl_NoxPortal.Text = string.Format($"You have {m_WebLicenseCount} Web Portal Client Licenses remaining");
            lbl_SaveComplete.Visible = true;
            // These calls rebuild the new-client state, the request grid, attributes, the target
            // grid, defaults and the client grid, in that order.
            initializeNewClient();
            initFgRequest();
            InitializeAttributes();
            setupFgTo();
            setupNewDefaults();
            initClientFG();
            tctrl_Client.Visible = false;

            if(m_WebLicenseCount > 0)
            {
                btn_NewClient.Enabled = true;
            }
            else
            {
                btn_NewClient.Enabled = false;
            }

          
           
        }

        /// <summary>
        /// For eNew it builds a fresh DTO from the client id text box, with client_uid taken from
        /// the license guid. Otherwise it marks the existing m_CurrentPortal as eUpdated, so that
        /// field must already be set. Both cases then run ProcessWebPortalInit, and its result is
        /// discarded here.
        /// </summary>
        private void CreateUpdatePortalData(eStatus status_)
        {

            if (status_ == eStatus.eNew)
            {
                m_CurrentPortal = new PortalClientsDto();
                m_CurrentPortal.client_id = this.tb_ClientId.Text;
                m_CurrentPortal.client_uid = licenseData.sGuid;
               
            }
            else
            {
                m_CurrentPortal.Status = eStatus.eUpdated;
            }

            ProcessWebPortalInit(m_CurrentPortal, status_);

        }

        /// <summary>
        /// Every sync below only adds entries that are missing, matched by code. Existing entries
        /// are kept, so the method can be run again on an existing client. Failures in database
        /// creation and the schema script are logged, and the method returns false without
        /// writing the client.
        /// </summary>
        public bool ProcessWebPortalInit(PortalClientsDto clientDto, eStatus status_)
        {

            // The database name is "cl" + client id: client id "1042" gives "cl1042". It is set on
            // the DTO before anything else, so the created users and the saved client all refer to
            // the same database.
            var name = clientDto.client_id;
            var guid = licenseData.sGuid;
            var db_name = "cl" + clientDto.client_id;

            clientDto.db_name = db_name;

            // Only new clients get a database and the schema. Updates go straight to the merges
            // below.
            if (status_ == eStatus.eNew)
            {


                QSCommonEnv.ws_log.Info("Creating Web Portal Client " + db_name);

                if (!PortalClientsModel.CreateClientDb(clientDto)) { QSCommonEnv.ws_log.Error("Creating Web Portal Client " + db_name + " Failed!"); return false; }

                QSCommonEnv.ws_log.Info("Initalizing Tables for " + db_name);

                var ret = RunMySqlScriptAsync(DatabaseXML.Schema, db_name);
                if (!ret) { QSCommonEnv.ws_log.Error("Initalizing Tables for " + name + "\r\nExperienced and Error"); return false; }

            }

            // The compendium, ICD, physician and default lists come from m_currentPortalClient.
            // Billing types, medications, races and relationships come from global models.
            QSCommonEnv.ws_log.Info(string.Format("Initializing Compendium for {0} Items", m_currentPortalClient.Compendium.Count));

            using (var itr = m_currentPortalClient.Compendium.GetEnumerator())
            {
                while (itr.MoveNext())
                {
                    var itm = itr.Current;
                    // Items with order 0 or below are skipped entirely. A test already on the
                    // client, matched by ts_code, gets the new order, and if it was marked deleted
                    // it becomes eUpdated again. This restores a test that was removed earlier.
                    if (itm.order >= 1)
                    {

                        var aSysTest = clientDto.systests.Find(p => p.ts_code == itm.ts_code);
                        if (aSysTest != null)
                        {
                            aSysTest.ts_order = itm.order;

                            if (aSysTest.Status == eStatus.eDeleted)
                            {
                                aSysTest.Status = eStatus.eUpdated;
                            }
                        }
                        else
                        {
                            // New tests are looked up by testid in TestModel.Persistent. If no
                            // test matches, the item is skipped without a log entry.
                            var newTest = TestModel.Persistent.Find(p => p.ts_id == itm.testid);

                            if (newTest != null)
                            {
                                if (itm.order >= 0)
                                {
                                    // The container name is resolved from the test's primary
                                    // container id. The instructions join cs_notes and ts_note
                                    // with a newline.
                                    clientDto.systests.Add(new WebPortalSysTests
                                    {
                                        ts_id = newTest.ts_id,
                                        ts_code = newTest.ts_code,
                                        ts_name = newTest.ts_name,
                                        ts_container = ContainerModel.FromId(newTest.ts_primarycontainer).Name,
                                        ts_instructions = newTest.cs_notes + Environment.NewLine + newTest.ts_note,
                                        ts_order = itm.order
                                    });
                                }

                            }
                        }
                    }
                }
            }

            //Setup the Billing Types
            QSCommonEnv.ws_log.Info(string.Format($"Initializing Billing Types {BillingTypeModel.Persistent.Count} Items"));

            using (var itr = BillingTypeModel.Persistent.GetEnumerator())
            {
                while (itr.MoveNext())
                {
                    var bt = itr.Current;

                    // Billing types are matched on code. An existing entry keeps its description
                    // even if the source has changed.
                    var billingType = clientDto.billingtype.Find(p => p.code == bt.bt_code);

                    if (billingType == null)
                    {
                        clientDto.billingtype.Add(new WebPortalBillingType()
                        {
                            idx = -1,
                            code = bt.bt_code,
                            desc = bt.bt_description
                        });
                    }


                }
            }

            QSCommonEnv.ws_log.Info(string.Format($"Initializing ICD's {m_currentPortalClient.Icds.Count} Items"));

            using (var itr = m_currentPortalClient.Icds.GetEnumerator())
            {
                while (itr.MoveNext())
                {
                    var icd = itr.Current;
                    // ICDs are matched by code only. The description of an existing code is not
                    // refreshed.
                    var aICD = clientDto.icdList.Find(i => i.Code == icd.code);
                    if (aICD == null)
                    {
                        clientDto.icdList.Add(new WebPortalIcd()
                        {
                            Code = icd.code,
                            Description = icd.description
                        });

                    }

                }
            }

            QSCommonEnv.ws_log.Info(string.Format($"Initializing Medications {MedicationModel.Persistent.Count} Items"));

            using (var itr = MedicationModel.Persistent.GetEnumerator())
            {
                while (itr.MoveNext())
                {
                    var med = itr.Current;
                    // Medications are matched by name alone.
                    if (clientDto.medicationList.Find(i => i.Name == med.pmed_name) == null)
                    {
                        clientDto.medicationList.Add(new WebPortalMedication()
                        {
                            Name = med.pmed_name
                        });
                    }
                }
            }

            // Races are read fresh on every run, and sr_type is stored as its int value.
            var races = RaceSpeciesModel.ReadRaces();

            #region 

            QSCommonEnv.ws_log.Info(string.Format($"Initializing Races {races.Count} Items"));

            using (var itr = races.GetEnumerator())
            {
                while (itr.MoveNext())
                {
                    var race = itr.Current;
                    var aRace = clientDto.raceList.Find(i => i.code == race.sr_code);

                    if (aRace == null)
                    {
                        clientDto.raceList.Add(new WebPortalRace()
                        {

                            code = race.sr_code,
                            desc = race.sr_desc,
                            type = (int)race.sr_type

                        });

                    }

                }
            }

            #endregion


            QSCommonEnv.ws_log.Info(string.Format($"Initializing Relationships {RelationshipModel.Persistent.Count} Items"));


            using (var itr = RelationshipModel.Persistent.GetEnumerator())
            {
                while (itr.MoveNext())
                {
                    var rel = itr.Current;

                    // Relationships are matched on rel_code. rel_codecode is stored as the
                    // description.
                    if (clientDto.relationshipList.Find(i => i.Code == rel.rel_code) == null)
                    {
                        clientDto.relationshipList.Add(new WebPortalRelationship()
                        {
                            Desc = rel.rel_codecode,
                            Code = rel.rel_code

                        });

                    }

                }
            }

            QSCommonEnv.ws_log.Info(string.Format($"Initializing Physicians {m_currentPortalClient.Physicians.Count} Items"));

            using (var itr = m_currentPortalClient.Physicians.GetEnumerator())
            {
                while (itr.MoveNext())
                {
                    var phy = itr.Current;

                    // A physician is matched on both NPI (held in Physician_upin) and code. The
                    // same code with a different NPI therefore adds a second entry. New entries
                    // start enabled.
                    if (clientDto.physicianList.Find(ph => ph.Physician_upin == phy.PhysicianNPI && ph.Physician_code == phy.PhysicianCode) == null)
                    {
                        var ar = new WebPortalPhysician
                        {
                            Enabled = true,
                            Physician_code = phy.PhysicianCode,
                            Physician_lname = phy.PhysicianLastName,
                            Physician_fname = phy.PhysicianFirstName,
                            Physician_mname = phy.PhysicianMiddle,
                            Physician_upin = phy.PhysicianNPI,
                            Physician_id = phy.PhysicianId
                        };

                        clientDto.physicianList.Add(ar);

                    }


                }
            }


            QSCommonEnv.ws_log.Info(string.Format($"Initializing Defaults {m_currentPortalClient.Defaults.Count} Items"));

            using (var itr = m_currentPortalClient.Defaults.GetEnumerator())
            {
                while (itr.MoveNext())
                {
                    var def = itr.Current;

                    // Defaults are matched by ftag. Existing entries keep their own default,
                    // required and visible settings, so values already on the client are not
                    // overwritten.
                    if (clientDto.required.Find(p => p.ftag == def.ftag) == null)
                    {
                        clientDto.required.Add(new WebRequiredFields
                        {

                            fdto = def.fdto,
                            ftag = def.ftag,
                            fdefault = def.fdefault,
                            frequired = def.frequired,
                            fvisible = def.fvisible,
                            fid = def.fid

                        });
                    }

                }
            }



            // A client marked deleted is brought back as updated, so the write below keeps it.
            if (clientDto.Status == eStatus.eDeleted)
            {
                clientDto.Status = eStatus.eUpdated;
            }

            //Create Physican User
            using (var itr = clientDto.physicianList.GetEnumerator())
            {
                // This runs after the physician merge, so physicians added above also get a user.
                // A user is created for each physician whose code has no user with the same
                // user_code.
                while (itr.MoveNext())
                {
                    var phy = itr.Current;
                    var aUser = clientDto.users.Find(u => u.user_code == phy.Physician_code);

                    if(aUser == null)
                    {
                        clientDto.users.Add(PortalUserModel.CreateOrUdatePhysicianUser(phy.Physician_code, db_name));
                    }
                }
            }

            //Create Location User
            var xUser = db_name.Replace("cl", "");
            // The location user's code is db_name with "cl" removed, so "cl1042" gives "1042". It
            // is added only if no user has that code yet.
            if (clientDto.users.Find(u => u.user_code == xUser) == null)
            {
                clientDto.users.Add(PortalUserModel.CreateOrUpdateLocationUser(name, db_name));
            }

            //Find all the SalesAEs associated with this location
            var lb = this.lcb_Loc.GetSelected();
            // Sales reps are read from the location currently selected in lcb_Loc, so the result
            // depends on the screen state at call time. Each rep without a user of the same code
            // gets one.
            List<SalesRepDto> sList = SalesRepModel.FromLocation(lb);
            using (var itr = sList.GetEnumerator())
            {
                while (itr.MoveNext())
                {
                    var rep = itr.Current;
                    if (clientDto.users.Find(u => u.user_code == rep.code) == null)
                    {
                        clientDto.users.Add(PortalUserModel.CreateOrUpdateSalesRepUser(rep, db_name));
                    }
                }
            }

            QSCommonEnv.ws_log.Info("Inserting/Updating Client " + name + ", " + db_name + " ");
            // The client is written only after every merge has finished. The method returns true
            // once this call returns.
            PortalClientsModel.InsertOrUpdateClient(clientDto);

            return true;

        }

        /// <summary>
        /// Opens a MySQL proxy on dbName, runs the script and returns its result. The proxy is
        /// disposed either way. Any exception is logged by message only and becomes false, which
        /// makes ProcessWebPortalInit stop before writing the client.
        /// </summary>
        private bool RunMySqlScriptAsync(string script_, string dbName)
        {
            try
            {
                using (var client = new MySqlClient.MySqlClientProxy(dbName))
                {
                    var success = client.ExecuteScript(script_);

                    return success;

                }
            }
            catch (Exception ex)
            {
                QSCommonEnv.ws_log.Error(ex.Message);
                return false;
            }
        }
    }


  
}
