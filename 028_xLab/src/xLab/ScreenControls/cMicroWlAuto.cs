/*
 * Sets up a workstation screen whose workstation id comes from the target form's first argument.
 * InitControl, not the constructor, reads that workstation, styles and repositions both grids,
 * hides the results grid, and shows Print Labels only when the workstation has a label printer.
 * Sample-list cells in the Tests column are painted through a shared C1SuperLabel instead of as
 * plain grid text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1SuperTooltip;
using xLab.Common;
using CommonLib;
using xLab.Xml;

namespace xLab.ScreenControls
{
    public partial class cMicroWlAuto : UserControl, IControlInit
    {
        private bool initializing = true;
        private bool commentChanged = false;

        private int thisWorkStationId = 0;
        private WorkstationDto m_Workstation;
        private Functions funcs;


        private int? m_deviceid = -1;
        /// <summary>
        /// One label serves every Tests cell: each draw overwrites its Text before painting, so it
        /// keeps no per-row state.
        /// </summary>
        private C1SuperLabel _html = new C1SuperLabel();
        public cMicroWlAuto()
        {
            InitializeComponent();
        }

        public void InitControl()
        {
            initializing = true;
            commentChanged = false;

            thisWorkStationId = Convert.ToInt32(QSCommonEnv.targetFormInfo.arg1);

            funcs = new Functions(QSCommonEnv.Facility);

            FlexGridHelper.Initialize();

            FlexGridHelper.SetFgStyles(fg_SampleList);
            FlexGridHelper.SetFgStyles(fg_Results);
            fg_SampleList.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            // The grid raises OwnerDrawCell only in owner-draw mode; the handler then takes over
            // just the Tests column.
            fg_SampleList.OwnerDrawCell += new C1.Win.C1FlexGrid.OwnerDrawCellEventHandler(fg_SampleList_OwnerDrawCell);

            m_Workstation = WorkstationModel.ReadWorkstation(QSCommonEnv.targetFormInfo.arg1);

            m_deviceid = m_Workstation.Instrument.inst_devid;
            fg_SampleList.Location = new Point(6, 6);
            fg_SampleList.Size = new Size(609, 437);
            fg_Results.Location = new Point(6, 6);
            fg_Results.Size = new Size(676, 464);
            fg_Results.Visible = false;
            
            if (m_Workstation.w_labelprinter != null)
            {
                printLabelsToolStripMenuItem.Visible = true;
            }
            else
            {
                printLabelsToolStripMenuItem.Visible = false;
            }
            MenuColors.SetScreenToolStrip(this.menuStrip1);
            this.BackColor = System.Drawing.Color.Transparent;
        }

        /// <summary>
        /// Always reports no unsaved changes.
        /// </summary>
        public bool isDirty() { return false; }


        private void fg_SampleList_OwnerDrawCell(object sender, C1.Win.C1FlexGrid.OwnerDrawCellEventArgs e)
        {
            if (fg_SampleList.Cols[e.Col].Name == "Tests")
            {
                // Row 0 is left to default drawing. For data rows with zero width or height
                // nothing is painted, but Handled is still set so the grid draws no plain text
                // there.
                if (e.Row > 0)
                {
                    if (e.Bounds.Width > 0 && e.Bounds.Height > 0)
                    {
                        _html.Text = fg_SampleList.GetDataDisplay(e.Row, e.Col);
                        _html.DrawToGraphics(e.Graphics, e.Bounds);
                    }
                    e.Handled = true;
                }
            }
        }

    }
}
