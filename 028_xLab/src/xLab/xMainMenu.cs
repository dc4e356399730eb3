/*
 * Builds the menu strip at runtime from the mainmenu table and opens the matching screen when a
 * leaf item is clicked. BuildMenuItems reads top-level rows (m_Parent = 0), and AddChildMenuItem
 * recurses on m_ID to add each row's descendants, showing only rows that pass permission. Rows
 * with an m_item value become FormInfo entries in formList, created through reflection. A click on
 * a leaf looks up formList by the item's Name. Depending on formType, it then swaps a control into
 * the host form, shows a modal dialog, raises menuevent or opens the help page.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using xLabShared;
using CommonLib;
using FormInfo = xLab.Common.FormInfo;

namespace xLab
{
    public partial class xMainMenu : UserControl
    {
        /// <summary>
        /// Host form that type "C" controls are added to and removed from.
        /// </summary>
        private System.Windows.Forms.Form main { get; set; }
        /// <summary>
        /// Raised for type "F" items with the created Form instance; the subscriber decides how to
        /// show it.
        /// </summary>
        public event EventHandler<MenuEventArgs> menuevent;

        /// <summary>
        /// With no subscribers this does nothing.
        /// </summary>
        protected virtual void menufired(MenuEventArgs e)
        {
            if (menuevent != null)
            {
                menuevent(this, e);
            }
        }

        /// <summary>
        /// One FormInfo per row with a non-null m_item, keyed by FormID (the row's m_ID); replaced
        /// with a new list on every build.
        /// </summary>
        private List<FormInfo> formList { get; set; }
        private FormInfo thisFormInfo { get; set; }


        private xLogger logger = xLogger.Instance;
        private GlobalData globalData = GlobalData.Instance;
        private Color backcolor = ColorTranslator.FromHtml(MenuColors.MainMenu_Background);
        private Color forecolor = ColorTranslator.FromHtml(MenuColors.MainMenu_Foreground);
        private StartUp m_splash;
        /// <summary>
        /// The designer-built items are cleared so only database rows appear. m_splash must be set
        /// before BuildMenuItems, because addToListStr reports progress through it.
        /// </summary>
        public xMainMenu(System.Windows.Forms.Form thisform, StartUp startupSpash_)
        {
            InitializeComponent();
            main = thisform;
            ts_MainMenu.Items.Clear();
            m_splash = startupSpash_;
            BuildMenuItems();
        }

        /// <summary>
        /// Rebuilds the whole menu and formList, so every "C", "F" and "P" screen is created again
        /// as a new instance.
        /// </summary>
        public void mmRefresh()
        {
            ts_MainMenu.Items.Clear();
            BuildMenuItems();
        }

        /// <summary>
        /// An empty top-level result leaves the strip empty. Failures are logged as Fatal and
        /// rethrown with only the message. The finally disconnects the single MySQLHelper that the
        /// whole recursion shares.
        /// </summary>
        private void BuildMenuItems()
        {
            DataTable dt = new DataTable();
            formList = new List<FormInfo>();
            MySQLHelper dbSQL = null;
            try
            {                
                dbSQL = new MySQLHelper();
                String query = "Select * from mainmenu where m_Parent = 0 And m_Text Is Not Null Order By m_FormID";
                dt = dbSQL.dtQuery(query);
                if (dt.Rows.Count == 0)
                    return;

                foreach (DataRow r in dt.Rows)
                {
                    if (!permission(r)) continue;
                    ToolStripItem tsmi = ts_MainMenu.Items.Add(r["m_Text"].ToString());
                    tsmi.Font = new Font(tsmi.Font, FontStyle.Bold);
                    tsmi.ForeColor = forecolor;
                    tsmi.BackColor = backcolor;
                    // Name carries m_ID as text so MenuItemClicked can convert it back to an int
                    // and find the FormInfo; Tag carries m_Device.
                    tsmi.Name = r["m_ID"].ToString();
                    tsmi.Tag = r["m_Device"].ToString();

                    if (!r["m_item"].Equals(System.DBNull.Value))
                        addToListStr(r);

                    AddChildMenuItem(tsmi, r, dbSQL);
                }
            }
            catch (Exception ex)
            {
                logger.logEvnt(xLogger.ErrorType.Fatal, "MainMenu", ex.Message.ToString());
                throw new Exception(ex.Message);
            }
            finally
            {
                if (dbSQL != null)
                    dbSQL.Disconnect();
            }
        }

        /// <summary>
        /// An item with no child rows is a leaf and is the only kind wired to MenuItemClicked. The
        /// recursion ends at such rows.
        /// </summary>
        private void AddChildMenuItem(ToolStripItem parent, DataRow row, MySQLHelper dbSQL)
        {
            ToolStripMenuItem childItem = (ToolStripMenuItem)parent;
            ToolStripItem tChild;

            DataTable dtChild = new DataTable();
            String childQuery = String.Format("Select * from mainmenu Where m_Parent={0} And m_Text Is Not Null Order By m_formID", Convert.ToInt32(row["m_ID"]));
            dtChild = dbSQL.dtQuery(childQuery);

            if (dtChild.Rows.Count == 0)
            {
                parent.Click += new EventHandler(MenuItemClicked);
                return;
            }

            foreach (DataRow r in dtChild.Rows)
            {
                // For "cTestBased" rows, m_FormID is read as a workstation id. The row is skipped
                // if that workstation is missing or not Active. When a global facility is set, the
                // row is also skipped if the facilities differ: for example, global 2 and
                // workstation 3 means skip, while a null global facility skips the check.
                if (!r["m_item"].Equals(System.DBNull.Value) && r["m_item"].ToString()== "cTestBased")
                {                    
                    int wsid = Convert.ToInt32(r["m_FormID"].ToString());
                    WorkstationHelper wsHelper = new WorkstationHelper();
                    Workstation ws = wsHelper.readWorkstation(wsid);
                    if (ws == null) continue;
                    if (ws.w_status != WorkstationStatus.Active) continue;
                    if (globalData.Facility != null)
                    {
                        int? wFac = ws.w_facility.Get();
                        int? gFac = globalData.Facility;
                        if (wFac != gFac) continue;
                    }
                }
                if (!r["m_item"].Equals(System.DBNull.Value))
                    addToListStr(r);


                if (!permission(r)) continue;

                    childItem.DropDown.AutoSize = true;
                    tChild = childItem.DropDownItems.Add(r["m_Text"].ToString());
                    tChild.ForeColor = forecolor;
                    tChild.BackColor = backcolor;
                    tChild.Name = r["m_ID"].ToString();
                    tChild.Tag = r["m_Device"].ToString();


                AddChildMenuItem(tChild, r, dbSQL);
            }
        }

        private void MenuItemClicked(object sender, EventArgs e)
        {
            // If the current screen implements IControlInit and reports unsaved changes, the click
            // is ignored; a null target or a non-IControlInit screen lets it proceed.
            if ((globalData.targetFormInfo?.form as IControlInit)?.isDirty() == true)
                return;

            FormInfo tmpForm = null;
            if (sender.GetType() == typeof(ToolStripMenuItem))
            {
                ToolStripItem tsmi = (ToolStripItem)sender;
                int i = Convert.ToInt32(tsmi.Name);

                foreach (FormInfo f in formList)
                    if (f.FormID == i)
                    {
                        tmpForm = f;
                        break;
                    }

                if (tmpForm == null)
                    return;

                // Types other than C, P, F and B do nothing.
                switch (tmpForm.formType)
                {
                    case "C":
                        // The previous control is removed first, so the host holds one "C" screen
                        // at a time.
                        if (globalData.targetFormInfo != null)
                            this.main.Controls.Remove(globalData.targetFormInfo.form);
                        globalData.targetFormInfo = tmpForm;
                        this.main.Controls.Add(tmpForm.form);

                        break;
                    case "P":
                        tmpForm.newform.ShowDialog();
                        break;
                    case "F":
                        MenuEventArgs mArgs = new MenuEventArgs();
                        mArgs.form = tmpForm.newform;
                        menufired(mArgs);
                        break;
                    case "B":
                        // Opens the help page through the shell. Win32Exceptions with any other
                        // error code are swallowed without a message.
                        string helpfFile = string.Format(@"{0}\Help\index.html", globalData.programDataPath);
                        try
                        {
                            System.Diagnostics.Process.Start(helpfFile);
                        }
                        catch (System.ComponentModel.Win32Exception noBrowser)
                        {
                            if (noBrowser.ErrorCode == -2147467259)
                                MessageBox.Show(noBrowser.Message);
                        }
                        catch (System.Exception other)
                        {
                            MessageBox.Show(other.Message);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Uses the first formList entry whose FormID matches, makes it the target and adds its
        /// control without removing the current one.
        /// </summary>
        public void showForm(System.Windows.Forms.Form thisForm, int formId)
        {
            foreach (FormInfo f in formList)
                if (f.FormID == formId)
                {
                    thisFormInfo = f;
                    break;
                }
            if (thisFormInfo == null)
                return;
            globalData.targetFormInfo = thisFormInfo;
            main.Controls.Add(thisFormInfo.form);
        }

        /// <summary>
        /// With no mMenu loaded, every row is denied and the menu stays empty. For m_ID 5 the
        /// filter is "x_menu=5", and any matching row grants access.
        /// </summary>
        private bool permission(DataRow dr)
        {
            if (globalData.mMenu == null)
            {
                return false;
            }
            

            DataRow[] menuRow = globalData.mMenu.Select(String.Format("x_menu={0}", Convert.ToInt32(dr["m_ID"])));
            if (menuRow.Length == 0)
                return false;

            return true;
        }

        /// <summary>
        /// CreateInstance returns null when "xLab." plus m_item names no type, so the .Name access
        /// throws. The catch then shows the fault, and no entry is added; the item still appears,
        /// but a click on it finds nothing and returns. Type "B" rows get no instance but are still
        /// listed.
        /// </summary>
        private void addToListStr(DataRow dr)
        {
            try
            {
                FormInfo f = new FormInfo();
                f.FormID = Convert.ToInt32(dr["m_id"]);
                f.formname = dr["m_item"].ToString();
                f.formType = dr["m_type"].ToString();
                String typeName = string.Empty;
                if (!dr["m_item"].Equals(System.DBNull.Value))
                m_splash.updateTextBox("Configuring: " + f.formType + " " + dr["m_item"].ToString());
                switch (f.formType)
                {
                    case "C":
                        f.form = (Control)Assembly.GetExecutingAssembly().CreateInstance(String.Format("xLab.{0}", dr["m_item"].ToString()));
                        typeName = f.form.Name;
                        break;
                    case "F":
                        f.newform = (System.Windows.Forms.Form)Assembly.GetExecutingAssembly().CreateInstance(String.Format("xLab.{0}", dr["m_item"].ToString()));
                        typeName = f.newform.Name;
                        break;
                    case "P":
                        f.newform = (System.Windows.Forms.Form)Assembly.GetExecutingAssembly().CreateInstance(String.Format("xLab.{0}", dr["m_item"].ToString()));
                        typeName = f.newform.Name;
                        break;
                }

                // "as int?" yields null for DBNull or any value not boxed as an int.
                f.arg1 = dr["m_FormID"] as int?;
                f.arg2 = dr["m_Tag"] as int?;
                formList.Add(f);
            }
            catch (Exception exp)
            {
                MessageBox.Show("Build Menu Fault:" + Environment.NewLine + dr["m_item"].ToString() + Environment.NewLine + exp.Message);
            }
        }
    }

    /// <summary>
    /// Carries the Form of a type "F" item to menuevent subscribers.
    /// </summary>
    public class MenuEventArgs : EventArgs
    {
        public System.Windows.Forms.Form form { get; set; }
    }
}
