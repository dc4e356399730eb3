/*
 * Imports locations and physicians from a user-chosen CSV file. Browse parses the file into the
 * row list and two de-duplicated lists and shows them in grids. Import then creates each missing
 * location and each missing physician through LocationModel and PhysicianModel, and links every
 * new physician to the locations named on its rows. Import stays disabled until a file has been
 * parsed, because it works only from the lists that parsing fills. Locations are written before
 * physicians so that the physician links can find them by code.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using xLab.Enums;
using xLab.Common;
using prineTia.Framework;

namespace TallaVik
{
    public partial class MeldeTec : Form
    {
        private string m_CsvFileName;
        /// <summary>
        /// Facility value given to every location and physician created here.
        /// </summary>
        private int m_facility = 1; 
        /// <summary>
        /// Every accepted CSV row, duplicates included; the physician-to-location links are built
        /// from this list, not from the de-duplicated ones.
        /// </summary>
        private List<Fields> itemlist = new List<Fields>();
        private List<Fields> m_LocationList = new List<Fields>();
        private List<Fields> m_physicianList = new List<Fields>();

        public MeldeTec()
        {
            InitializeComponent();
        }

        private void MeldeTec_Load(object sender, EventArgs e)
        {
            // The Import button and the grids stay unavailable until Browse has parsed a file.
            btn_ImportCsv.Enabled = false;
            Tab_ControlImportPhysicians.Visible = false;
            lbl_Reading.Visible = false;
            pb_Progress.Visible = false;
        }

        private void btn_BrowseCsv_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.InitialDirectory = "c:\\";
                ofd.Filter = "csv files (*.csv)|*.csv";
                ofd.FilterIndex = 1;
                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    m_CsvFileName = ofd.FileName;
                    tb_CSVFile.Text = m_CsvFileName;
                    // An exception from reading the file leaves Import and the grids as they were
                    // before this click.
                    parseCsvData();
                    btn_ImportCsv.Enabled = true;
                    Tab_ControlImportPhysicians.Visible = true;
                }
            }
        }

        /// <summary>
        /// Rebuilds both grids from the chosen file, replacing any earlier list. Fields are split
        /// on plain commas, so a quoted comma shifts columns, and a row with fewer than five fields
        /// is skipped.
        /// </summary>
        private void parseCsvData()
        {
            // The assignment inside the argument also writes the path into the text box, and the
            // whole file is read at once.
            string[] lines = System.IO.File.ReadAllLines(tb_CSVFile.Text = m_CsvFileName);

            itemlist.Clear();
            // Starts at 1 to skip the header row, so a file with only a header gives empty lists.
            // Example: "Clinic A,123,Smith,Jan,999" gives Name "Clinic A", Apu "123", lastname
            // "Smith", firstname "Jan", Npi "999", and any fields after the fifth are ignored.
            for (int i = 1; i < lines.Length; i++)
            {
                string[] list = lines[i].Split(',');
                if (list.Length < 5)
                {
                    continue;
                }
                Fields item = new Fields
                {
                    Name = list[0],
                    Apu = list[1],
                    lastname = list[2],
                    firstname = list[3],
                    Npi = list[4]
                };
                itemlist.Add(item);
            }

            // Grouped by Name, not by Apu: if "Clinic A" appears with codes 123 and 456, only the
            // first row's code is kept here and imported.
            m_LocationList = itemlist.GroupBy(x => x.Name).Select(x => x.First()).ToList<Fields>();
            SetupLocationsFg(m_LocationList);
            // One row per NPI; a doctor listed at several locations is linked to each of them below.
            m_physicianList = itemlist.GroupBy(x => x.Npi).Select(x => x.First()).ToList<Fields>();
            SetupPhysicianFg(m_physicianList);
        }

        private void SetupLocationsFg(List<Fields> locationsList)
        {
            DataTable dt = locationsList.ToDataTable("");
            dt.TableName = "Locations";
            DataSet ds = new DataSet();
            ds.Tables.Add(dt);
            DataViewManager dvm = new DataViewManager(ds);
            fg_Locations.SetDataBinding(dvm, "Locations");
            // These column indexes depend on the order in which ToDataTable emits the Fields
            // members, so changing Fields changes which columns are hidden.
            fg_Locations.Cols[0].Visible = false;
            fg_Locations.Cols[3].Visible = false;
            fg_Locations.Cols[4].Visible = false;
            fg_Locations.Cols[5].Visible = false;
            fg_Locations.AutoSizeCols();
        }

        private void SetupPhysicianFg(List<Fields> physicianList)
        {
            DataTable dt = physicianList.ToDataTable("");
            dt.TableName = "Physicians";
            DataSet ds = new DataSet();
            ds.Tables.Add(dt);
            DataViewManager dvm = new DataViewManager(ds);
            fg_Physicians.SetDataBinding(dvm, "Physicians");
            fg_Physicians.Cols[0].Visible = false;
            fg_Physicians.Cols[1].Visible = false;
            fg_Physicians.Cols[2].Visible = false;
            fg_Physicians.AutoSizeCols();
        }

        private void btn_ImportCsv_Click(object sender, EventArgs e)
        {
            // disable browse and done buttons, enable progress bar
            btn_Done.Enabled = false;
            btn_BrowseCsv.Enabled = false;
            pb_Progress.Minimum = 0;
            // Each location adds one to the value, so it reaches Maximum exactly when the loop
            // ends.
            pb_Progress.Maximum = m_LocationList.Count;
            pb_Progress.Value = 0;
            pb_Progress.Visible = true;
            // read in existing locations
            lbl_Reading.Text = "Reading Locations";
            lbl_Reading.Visible = true;
            // Called once before any FromCode lookup in the loop.
            LocationModel.ReadPersistent();
            foreach (Fields loc in m_LocationList)
            {
                pb_Progress.Value += 1;
                if (string.IsNullOrWhiteSpace(loc.Apu))
                {
                    // no apu to check
                }
                else
                {
                    // Only codes that FromCode cannot find are inserted; existing locations are
                    // left unchanged, and rows with a blank Apu are never inserted.
                    LocationDto dto = LocationModel.FromCode(loc.Apu, false);
                    if (dto == null)
                    {
                        dto = new LocationDto
                        {
                            loc_code = loc.Apu,
                            loc_name = loc.Name,
                            loc_facility = m_facility,
                            lastModified = DateTime.Now
                        };
                        LocationModel.InsertOrUpdate(dto);
                    }
                }
            }

            lbl_Reading.Text = "Reading Physicians";
            PhysicianModel.ReadPersistent();
            // The bar is reset for the physician pass, now sized to the number of distinct NPIs.
            pb_Progress.Maximum = m_physicianList.Count;
            pb_Progress.Value = 0;
            foreach (Fields phy in m_physicianList)
            {
                pb_Progress.Value += 1;
                if (string.IsNullOrWhiteSpace(phy.Npi))
                {
                    // no NPI# to check
                }
                else
                {
                    // A physician whose NPI is already found is skipped entirely, including its
                    // links.
                    PhysicianDto dto = PhysicianModel.FromNpin(phy.Npi, false);
                    if (dto == null)
                    {
                        // The NPI is stored as both doc_code and doc_upin.
                        dto = new PhysicianDto
                        {
                            doc_code = phy.Npi,
                            doc_upin = phy.Npi,
                            doc_fname = phy.firstname,
                            doc_lname = phy.lastname,
                            doc_facility = m_facility,
                            lastModified = DateTime.Now
                        };
                        // The links below read dto.doc_id, so this save comes before they are
                        // built.
                        PhysicianModel.InsertOrUpdate(dto);
                        // Every row with this doctor's NPI adds one link to its location.
                        var ph2LocList = itemlist.FindAll(l => l.Npi == phy.Npi);
                        foreach (Fields item in ph2LocList)
                        {
                            var loc = LocationModel.FromCode(item.Apu, false);
                            // A row whose code has no location, such as a blank Apu, adds no link.
                            if (loc == null)
                            {
                                continue;
                            }
                            var ph2locItem = new PhyToLocDto
                            {
                                docId = dto.doc_id,
                                locId = loc.loc_id
                            };
                            dto.phy2loc.Add(ph2locItem);
                        }
                        dto.Status = eStatus.Draft;
                        // Second save writes the Draft status together with the collected links.
                        PhysicianModel.InsertOrUpdate(dto);
                    }
                }
            }
            lbl_Reading.Text = "Import Complete";
            // Browse stays disabled after an import, so only Done is available.
            btn_Done.Enabled = true;
        }

        private void btn_Done_Click(object sender, EventArgs e)
        {
            // This form is the one given to Application.Run, so closing it ends the application.
            this.Close();
        }
    }

}
