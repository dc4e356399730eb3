/*
 * Lists stored queue transactions (DSQueue records) in a grid. Users can filter them by device,
 * status, device type and queue type, search their message text, purge them by age, delete one,
 * and inspect its details. InitControl must run before anything else: it loads the devices, builds
 * the "Queue" table, purges records older than 30 days, sizes the list, and calls setupFGQueue.
 * setupFGQueue reads queueList, refills the table, rebuilds the filter combos and binds the grid
 * through a DataViewManager. Selecting a row maps its hidden fenrilia_id back to a queueList
 * entry, stores it in currentFENRILIA, and updateDetail picks a detail view from the destination
 * device's type.
 */
using C1.Win.C1FlexGrid;
using C1.Win.C1Command;
using CommonLib;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using xLabShared;
using System.Linq;
using prineTia.Framework;
using GhostViewer;

namespace xLab
{
    /// <summary>   Transaction output log view. </summary>

    public partial class cOutputLog : System.Windows.Forms.UserControl, IControlInit
    {
        /// <summary>
        /// Records read by setupFGQueue. They feed the table rows and the combo entries, and
        /// selection looks them up by id.
        /// </summary>
        private List<DSQueue> queueList;
        /// <summary>
        /// All devices, read once in InitControl. Each record's fenrilia_destdevice is matched
        /// against dev_guid to name its row and to choose its detail view.
        /// </summary>
        private List<xDevice> deviceList;
        /// <summary>
        /// Built once in InitControl, then cleared and refilled on each reload. Its column names
        /// must match the names used in Cols[...], row lookups and RowFilter expressions.
        /// </summary>
        private DataTable dtQue;
        /// <summary>
        /// Holds dtQue so that the DataViewManager instances can address it by the name "Queue".
        /// </summary>
        private DataSet dsQue;
        /// <summary>
        /// The selected record, used by the detail methods and by delete. It is set to null
        /// whenever the grid is rebound by a filter or a search.
        /// </summary>
        private DSQueue currentFENRILIA;
        private DSQueueHelper dsqh;
        /// <summary>
        /// True while InitControl runs, so the selection handlers return early.
        /// </summary>
        private bool initialize = true;
        /// <summary>
        /// Set during every rebinding so that RowColChange, which SetDataBinding can raise, does
        /// not select a row. It starts true so nothing fires before the first binding.
        /// </summary>
        private bool noFire = true;
        private int totalInQueue;
        /// <summary>
        /// Number of records passed to readQueueList. InitControl caps it at 500, and the user can
        /// change it through tb_ListEntries.
        /// </summary>
        private int listEntries;
        private const string COMPANYNAME = "TorsaLor";
        private const string PRODUCTNAME = "xLab";
        /// <summary>
        /// Bound by setupFGQueue. updateFilter and filterSearch bind their own temporary managers
        /// instead.
        /// </summary>
        private DataViewManager dvm;
        /// <summary>
        /// Combined RowFilter. Each of the four partial filters below holds either one clause or an
        /// empty string.
        /// </summary>
        private string queFilter = string.Empty;
        private string deviceFilter = string.Empty;
        private string statusFilter = string.Empty;
        private string typeFilter = string.Empty;
        private string quetypeFilter = string.Empty;
        /// <summary>
        /// Grid row currently painted with csSelected, or -1 when there is none. It is reset on
        /// rebinding because row indexes no longer refer to the same records.
        /// </summary>
        private int fgCurrentRow = -1;
        private CellStyle csSelected;
        private CellStyle csNotSelected;

        /// <summary>   Default constructor. </summary>

        public cOutputLog()
        {
            // Only builds the controls; the control is not usable until InitControl has run.
            InitializeComponent();
        }

        #region IControlInit Members

        /// <summary>   Initializes the control. </summary>

        public void InitControl()
        {
            // Keeps the selection handlers quiet while the setup below binds the grid.
            initialize = true;
            dsqh = new DSQueueHelper();

            // this makes this screen different colored
            MenuColors.SetScreenToolStrip(menuStrip1);

            // this makes it transparent and uses the new backgroud of the form instead
            BackColor = System.Drawing.Color.Transparent;
            // The device list is read only here, so a device added later is not known until
            // InitControl runs again.
            xDeviceHelper dh = new xDeviceHelper();
            deviceList = dh.readAllDevices();

            // Moves and enlarges rtb_Data so it covers the area gViewer1 uses. The detail methods
            // show one or the other, never both.
            rtb_Data.Location = new System.Drawing.Point(13, 48);
            rtb_Data.Size = new System.Drawing.Size(291, 250);
            this.rtb_Data.Visible = false;
            this.gViewer1.Visible = false;

            // Named styles used to mark the selected row by hand; the grid's own HighLight is set
            // to Never.
            csSelected = fg_queue.Styles.Add("Selected");
            csSelected.BackColor = Color.Blue;
            csSelected.ForeColor = Color.White;
            csNotSelected = fg_queue.Styles.Add("NotSelected");
            csNotSelected.BackColor = Color.White;
            csNotSelected.ForeColor = Color.Black;

            // Default for the manual purge is ten days back; the automatic purge uses 30.
            this.dtp_Purge.Value = DateTime.Now.AddDays(-10);

            // fenrilia_id stays in the table, though hidden in the grid, because it is the only
            // link from a grid row back to queueList.
            dtQue = new DataTable("Queue");
            dtQue.Columns.Add("fenrilia_id", typeof(int));
            dtQue.Columns.Add("Device", typeof(string));
            dtQue.Columns.Add("Status", typeof(string));
            dtQue.Columns.Add("Date/Time", typeof(string));
            dtQue.Columns.Add("Device Type", typeof(string));
            dtQue.Columns.Add("Completed", typeof(string));
            dtQue.Columns.Add("Queue Type", typeof(string));
            dtQue.Columns.Add("Exception", typeof(string));

            dsQue = new DataSet();

            // Purging before the count means the total excludes records older than 30 days.
            autoPurge();

            totalInQueue = dsqh.CountDsQueue();
            tb_TotalInQueue.Text = totalInQueue.ToString();
            // Queues of up to 500 records are listed in full. For example, a count of 1200 sets
            // listEntries to 500, so the boxes show 1200 total and 500 listed, while a count of
            // exactly 500 lists all 500.
            if (totalInQueue < 501)
            {
                tb_ListEntries.Text = totalInQueue.ToString();
                listEntries = totalInQueue;
            }
            else
            {
                listEntries = 500;
                tb_ListEntries.Text = listEntries.ToString();
            }
            
            setupFGQueue();

            // Details stay hidden until a row is chosen. initialize is cleared only after binding,
            // so events raised by the binding are ignored.
            gb_Detail.Visible = false;
            initialize = false;
        }

        /// <summary>   Query if this object is dirty. </summary>
        ///
        /// <returns>   True if dirty, false if not. </returns>

        public bool isDirty()
        {
            // Closes any open document as a side effect and reports no unsaved changes; it returns
            // false on every call.
            if (gViewer1 != null)
            {
                gViewer1.close();
            }
           
            return false;
        }
        #endregion

        /// <summary>
        /// Rebuilds each filter list from the loaded queueList, with "&lt;ALL&gt;" first. Setting
        /// SelectedIndex to 0 raises SelectedIndexChanged, whose handler clears that combo's clause
        /// and calls updateFilter, so each reload resets all filters and leaves queFilter empty.
        /// </summary>
        private void initializeComboBoxes()
        {
            cb_device.Items.Clear();
            cb_device.Items.Add("<ALL>");
            // One entry per distinct destination guid. Each guid that has no device adds its own
            // "Unknown" entry, whereas the device-type list below removes duplicate text.
            var deviceQG = queueList.GroupBy(q => q.fenrilia_destdevice.Get());
            foreach (var dqgg in deviceQG)
            {
                xDevice tempDev = deviceList.Find(xd => xd.dev_guid.Get() == dqgg.Key);
                if (tempDev == null)
                {
                    cb_device.Items.Add("Unknown");
                }
                else
                {
                    cb_device.Items.Add(tempDev.dev_name.Get());
                }
            }
            cb_device.SelectedIndex = 0;

            cb_DeviceType.Items.Clear();
            cb_DeviceType.Items.Add("<ALL>");
            // Several devices can share a type, so entries are added only if the text is not
            // already listed.
            var deviceTypeQG = queueList.GroupBy(q => q.fenrilia_destdevice.Get());
            foreach (var dqgg in deviceTypeQG)
            {
                xDevice tempDev = deviceList.Find(xd => xd.dev_guid.Get() == dqgg.Key);
                string tempName = "Unknown";
                if (tempDev != null)
                {
                tempName = deviceType(tempDev.dev_type);
                }
                if (!cb_DeviceType.Items.Contains(tempName))
                {
                    cb_DeviceType.Items.Add(tempName);
                }
                
            }
            cb_DeviceType.SelectedIndex = 0;

            cb_Status.Items.Clear();
            cb_Status.Items.Add("<ALL>");
            var statusQG = queueList.GroupBy(q => q.fenrilia_status);
            foreach (var sqgg in statusQG)
            {
                // The Status filter compares this text with the Status column, which initializeDT
                // fills from Enum.GetName, so the two texts must agree.
                cb_Status.Items.Add(sqgg.Key.ToString());
            }
            cb_Status.SelectedIndex = 0;

            cb_QueueType.Items.Clear();
            cb_QueueType.Items.Add("<ALL>");
            // Groups on message type only and labels each group from its first record. That
            // record's direction alone decides between "Received" and "Sent" for order, billing,
            // ADT and results groups.
            var quetypeQG = queueList.GroupBy(q => q.fenrilia_messagetype);
            foreach (var qtQG in quetypeQG)
            {
                foreach (DSQueue tempq in qtQG)
                {
                   cb_QueueType.Items.Add(queType(tempq.fenrilia_messagetype, tempq.fenrilia_type));
                   break;
                }
            }
            cb_QueueType.SelectedIndex = 0;
        }

        /// <summary>
        /// Display text for a device type, used for both the Device Type column and its combo, so
        /// the filter strings match. Types not listed give "Unknown".
        /// </summary>
        private string deviceType(kvDeviceType type)
        {
            string retStr = "Unknown";

            switch (type)
            {
                case kvDeviceType.fax:
                    retStr = "FAX";
                     break;
                case kvDeviceType.printer:
                    retStr = "Printer";
                    break;
                case kvDeviceType.adt:
                    retStr = "ADT'";
                    break;
                case kvDeviceType.billing:
                    retStr = "Billing";
                    break;
                case kvDeviceType.order:
                    retStr = "Order";
                    break;
                case kvDeviceType.results:
                    retStr = "Results";
                    break;
                case kvDeviceType.instrument:
                    retStr = "Instrument";
                    break;
                case kvDeviceType.labelPrinter:
                    retStr = "Label Printer";
                    break;
                case kvDeviceType.referenceLab:
                    retStr = "Reference Lab";
                    break;
                case kvDeviceType.email:
                    retStr = "Email";
                    break;
                case kvDeviceType.xPortalClient:
                    retStr = "xPortalClient";
                    break;
                case kvDeviceType.xPortal:
                    retStr = "xPortlalServer";
                    break;
                default:
                    break;
            }

            return retStr;
        }

        /// <summary>
        /// Order, billing, ADT and results labels depend on direction; all other message types
        /// ignore dir. quexDetail and RecordErrors compare against these exact strings, so renaming
        /// a label changes which branch those methods take.
        /// </summary>
        private string queType(FENRILIAMessageType type, FENRILIADirection dir)
        {
            string retStr = string.Empty;

            switch (type)
            {
                case FENRILIAMessageType.kqtInstDownload:
                    retStr = "Instrument Download";
                    break;
                case FENRILIAMessageType.kqtFaxReport:
                    retStr = "Faxed Report";
                    break;
                case FENRILIAMessageType.kqtOrder:
                    if (dir == FENRILIADirection.incomming)
                    {
                        retStr = "Order Received";
                    }
                    else
                    {
                        retStr = "Order Sent";
                    }
                    break;
                case FENRILIAMessageType.kqtBilling:
                    if (dir == FENRILIADirection.incomming)
                    {
                        retStr = "Billing Received";
                    }
                    else
                    {
                        retStr = "Billing Sent";
                    }
                    break;
                case FENRILIAMessageType.kqtADT:
                    if (dir == FENRILIADirection.incomming)
                    {
                        retStr = "ADT Received";
                    }
                    else
                    {
                        retStr = "ADT Sent";
                    }
                    break;
                case FENRILIAMessageType.kqtSendResults:
                    if (dir == FENRILIADirection.incomming)
                    {
                        retStr = "Results Received";
                    }
                    else
                    {
                        retStr = "Results Sent";
                    }

                    break;
                case FENRILIAMessageType.kqtSample:
                    retStr = "Sample Label";
                    break;
                case FENRILIAMessageType.kqtReport:
                    retStr = "Patient Report";
                    break;
                case FENRILIAMessageType.kqtInstResults:
                    retStr = "Instrument Results";
                    break;
                case FENRILIAMessageType.kqtEmailNordeviaAlert:
                    retStr = "Email";
                    break;
                case FENRILIAMessageType.kqtCompendiumRefresh:
                    retStr = "Comnpendium";
                    break;
                case FENRILIAMessageType.xqtPortalOrder:
                    retStr = "xPortalOrder";
                    break;
                case FENRILIAMessageType.xqtPortalOrderResult:
                    retStr = "xPortalResults";
                    break;
                default:
                    retStr = "Unknown";
                    break;
            }

            return retStr;
        }

        private void initializeDT()
        {
            // Clears the rows of the same table object, so the existing schema is reused.
            dtQue.Clear();

            foreach (DSQueue thisQ in queueList)
            {
                DataRow newDR = dtQue.NewRow();
                newDR["fenrilia_id"] = thisQ.fenrilia_id.Get();
                xDevice dev = deviceList.Find(xd => xd.dev_guid.Get() == thisQ.fenrilia_destdevice.Get());
                if (dev == null)
                {
                    newDR["Device"] = "Unknown";
                    newDR["Device Type"] = "Unknown";
                }
                else
                {
                    newDR["Device"] = dev.dev_name.Get();
                    newDR["Device Type"] = deviceType(dev.dev_type);
                }
                // The status value's hash code is passed to Enum.GetName as the enum value to
                // name.
                newDR["Status"] = Enum.GetName(typeof(FENRILIAStatus), thisQ.fenrilia_status.GetHashCode());
                newDR["Date/Time"] = thisQ.fenrilia_dtadd.Get();
                newDR["Completed"] = thisQ.fenrilia_dtcomplete.Get();
                newDR["Queue Type"] = queType(thisQ.fenrilia_messagetype, thisQ.fenrilia_type);
                newDR["Exception"] = thisQ.fenrilia_exceptions.Get();
                
                dtQue.Rows.Add(newDR);
            }

            // The table is already in dsQue from the previous load. Adding it again without
            // removing it first would throw.
            if (dsQue.Tables.Count != 0)
            {
                dsQue.Tables.Remove("Queue");
            }
            dsQue.Tables.Add(dtQue);

            // Runs after the table is back in dsQue, because the combos' selection events rebind
            // the grid to dsQue.
            initializeComboBoxes();

        }

        private void setupFGQueue()
        {
            noFire = true;
            fg_queue.MouseUp -= fg_queue_MouseUp;
            // This local helper hides the field of the same name.
            DSQueueHelper dsqh = new DSQueueHelper();
            // Loads the records to list, passing listEntries as the first argument.
            queueList = dsqh.readQueueList(listEntries, 0, false);
            initializeDT();

            // queFilter was just reset to empty through the combo events in initializeComboBoxes,
            // so this binding shows all loaded rows.
            dvm = new DataViewManager(dsQue);
            dvm.DataViewSettings["Queue"].RowFilter = queFilter;

            fg_queue.AutoResize = true;

            fg_queue.SetDataBinding(dvm, "Queue");
            fg_queue.Cols["fenrilia_id"].Visible = false;
            fg_queue.Cols["Completed"].Visible = false;
            fg_queue.Cols["Exception"].Visible = false;
            // Detaching before attaching keeps exactly one MouseUp subscription, however many
            // times the list is reloaded.
            fg_queue.MouseUp += fg_queue_MouseUp;
            noFire = false;
        }

        /// <summary>
        /// Handles clicks. MouseRow is the row under the pointer; it is 0 for the header and
        /// negative outside the rows, and both cases are rejected below.
        /// </summary>
        private void fg_queue_MouseUp(object sender, MouseEventArgs e)
        {
            if (initialize)
                return;

            // Closes any previously shown document before another record is chosen.
            if (gViewer1 != null)
            {
                gViewer1.close();
            }
            

            int index = fg_queue.MouseRow;

            if (index < 1)
            {
                return;
            }

            // Maps the grid row to its record through the hidden id. The lookup yields null if
            // queueList no longer holds that id.
            int id = Convert.ToInt32(fg_queue.Rows[index]["fenrilia_id"]);
            currentFENRILIA = queueList.Find(q => q.fenrilia_id.Get() == id);
            if (currentFENRILIA == null)
            {
                return;
            }
            updateDetail();
            // Unpaints the previously selected row before painting the new one. Only grid styles
            // mark the selection.
            if (fgCurrentRow != -1)
            {
                fg_queue.Rows[fgCurrentRow].Style = csNotSelected;
            }
            
            fg_queue.Rows[index].Style = csSelected;
            fgCurrentRow = index;

        }

        /// <summary>
        /// Reads the record again by id to get its stored data. It writes the data through the
        /// viewer to a file in common application data, named by the time to hundredths of a
        /// second, and shows the viewer in place of the text box. If the read returns null, nothing
        /// here changes.
        /// </summary>
        private void queDetailPDF()
        {
            DSQueueHelper dsqh = new DSQueueHelper();
            DSQueue tempFENRILIA = dsqh.readDSQueue(Convert.ToInt32(currentFENRILIA.fenrilia_id.Get()));
            if (tempFENRILIA != null)
            {
                string fileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                        COMPANYNAME, PRODUCTNAME, DateTime.Now.ToString("yyyyMMddHHmmssff") + ".pdf");
                rtb_Exceptions.Clear();
                rtb_Exceptions.Text = tempFENRILIA.fenrilia_exceptions.Get();
                this.rtb_Data.Visible = false;
                gViewer1.open(tempFENRILIA.fenrilia_data, fileName);
                this.gViewer1.Visible = true;
                gb_Detail.Visible = true;
                btn_DeleteQue.Focus();
            }
        }

        /// <summary>
        /// For email records only the exceptions are shown; the data box is left empty.
        /// </summary>
        private void queEmail()
        {
            DSQueueHelper dsqh = new DSQueueHelper();
            DSQueue tempFENRILIA = dsqh.readDSQueue(Convert.ToInt32(currentFENRILIA.fenrilia_id.Get()));

            if (tempFENRILIA != null)
            {
                rtb_Data.Clear();
                rtb_Exceptions.Clear();
                rtb_Data.Text = string.Empty;
                rtb_Exceptions.Text = tempFENRILIA.fenrilia_exceptions.Get();
                this.rtb_Data.Visible = true;
                gViewer1.close();
                this.gViewer1.Visible = false;
                gb_Detail.Visible = true;
                btn_DeleteQue.Focus();
            }
        }

        /// <summary>
        /// Shows the decoded message text and exceptions, closing and hiding the document viewer.
        /// </summary>
        private void queDetail()
        {
            DSQueueHelper dsqh = new DSQueueHelper();
            DSQueue tempFENRILIA = dsqh.readDSQueue(Convert.ToInt32(currentFENRILIA.fenrilia_id.Get()));

            if (tempFENRILIA != null)
            {
                // The text shown is the text the stored wire message carries.
                string tempData = wireText(tempFENRILIA.fenrilia_data);
                rtb_Data.Clear();
                rtb_Exceptions.Clear();
                rtb_Data.Text = tempData;
                rtb_Exceptions.Text = tempFENRILIA.fenrilia_exceptions.Get();
                this.rtb_Data.Visible = true;
                gViewer1.close();
                this.gViewer1.Visible = false;
                gb_Detail.Visible = true;
                btn_DeleteQue.Focus();
            }
        }

        /// <summary>
        /// Only the "xPortalOrder" and "xPortalResults" labels fill the data box. Any other message
        /// type on these devices shows empty data alongside its exceptions.
        /// </summary>
        private void quexDetail()
        {
            DSQueueHelper dsqh = new DSQueueHelper();
            DSQueue tempFENRILIA = dsqh.readDSQueue(Convert.ToInt32(currentFENRILIA.fenrilia_id.Get()));

            if (tempFENRILIA != null)
            {
                string tempData = string.Empty;

                string queTypeTxt = queType(tempFENRILIA.fenrilia_messagetype, tempFENRILIA.fenrilia_type);

                if (queTypeTxt == "xPortalOrder")
                {
                    tempData = wireText(tempFENRILIA.fenrilia_data);
                }
                else if (queTypeTxt == "xPortalResults")
                {
                    tempData = wireText(tempFENRILIA.fenrilia_data);
                }

                rtb_Data.Clear();
                rtb_Exceptions.Clear();
                rtb_Data.Text = tempData;
                rtb_Exceptions.Text = tempFENRILIA.fenrilia_exceptions.Get();
                this.rtb_Data.Visible = true;
                gViewer1.close();
                this.gViewer1.Visible = false;
                gb_Detail.Visible = true;
                btn_DeleteQue.Focus();
            }
        }

        private void quexResDetail()
        {
            DSQueueHelper dsqh = new DSQueueHelper();
            DSQueue tempFENRILIA = dsqh.readDSQueue(Convert.ToInt32(currentFENRILIA.fenrilia_id.Get()));

            if (tempFENRILIA != null)
            {
                string tempData = wireText(tempFENRILIA.fenrilia_data);
                rtb_Data.Clear();
                rtb_Exceptions.Clear();
                rtb_Data.Text = tempData;
                rtb_Exceptions.Text = tempFENRILIA.fenrilia_exceptions.Get();
                this.rtb_Data.Visible = true;
                gViewer1.close();
                this.gViewer1.Visible = false;
                gb_Detail.Visible = true;
                btn_DeleteQue.Focus();
            }
        }

        /// <summary>
        /// The text of a stored wire message (xWireFormat: type byte, body length, body): its
        /// string blob, else its binary blob decoded; empty for a message without a blob.
        /// </summary>
        private static string wireText(byte[] data_)
        {
            // The first byte selects the message kind, and the body is read after the xWireFormat
            // header. The input must hold at least one byte. A message that is not an
            // xwmBlobMessage yields empty text; otherwise StringBlob is preferred, then BinaryBlob
            // decoded, then empty.
            var msg = xWireMessageBase.Deserialize((kvMessageType)data_[0], new PacketBuffer(data_, prineTia.Global.xWireFormat.HeaderSize, false)) as xwmBlobMessage;
            return msg == null ? string.Empty : msg.StringBlob ?? PacketEncoding.StringEncoding.GetString(msg.BinaryBlob ?? new byte[0]);
        }

        /// <summary>
        /// Picks a detail view from the destination device's type: fax and printer show a document,
        /// email shows exceptions only, the two xPortal types use quexDetail, and the other listed
        /// types show decoded text. If the device is unknown it returns with the panel unchanged.
        /// </summary>
        private void updateDetail()
        {
            xDevice tempdevice = deviceList.Find(xd => xd.dev_guid.Get() == currentFENRILIA.fenrilia_destdevice.Get());
            if (tempdevice == null)
            {
                return;
            }
            rtb_Data.Clear();
            rtb_Exceptions.Clear();
            switch (tempdevice.dev_type)
            {
                case kvDeviceType.fax:
                    queDetailPDF();
                    break;
                case kvDeviceType.printer:
                    queDetailPDF();
                    break;
                case kvDeviceType.adt:
                    queDetail();
                    break;
                case kvDeviceType.billing:
                    queDetail();
                    break;
                case kvDeviceType.order:
                    queDetail();
                    break;
                case kvDeviceType.results:
                    queDetail();
                    break;
                case kvDeviceType.instrument:
                    queDetail();
                    break;
                case kvDeviceType.labelPrinter:
                    queDetail();
                    break;
                case kvDeviceType.email:
                    queEmail();
                    break;
                case kvDeviceType.xPortal:
                    quexDetail();
                    break;
                case kvDeviceType.xPortalClient:
                    quexDetail();
                    break;
                // Types not listed, such as referenceLab, only get the cleared boxes and the panel
                // shown below.
                default:
                    break;
            }
            // Also shows the panel for the default case, with its boxes empty.
            gb_Detail.Visible = true;
        }

        private void btn_DeleteQue_Click(object sender, EventArgs e)
        {
            DSQueueHelper dh = new DSQueueHelper();
            // Deletes the selected record, then reloads. The reload also resets every filter combo
            // to "<ALL>".
            dh.deleteDSQueue(currentFENRILIA);
            setupFGQueue();
        }

        /// <summary>
        /// Raised by keyboard navigation as well as during binding. noFire covers the binding case.
        /// Unlike MouseUp it uses the cursor row, Row, and leaves closing the viewer to the detail
        /// methods.
        /// </summary>
        private void fg_queue_RowColChange(object sender, EventArgs e)
        {
            if (noFire || initialize || fg_queue.Row < 1)
            {
                return;
            }

            int index = fg_queue.Row;

            int id = Convert.ToInt32(fg_queue.Rows[index]["fenrilia_id"]);
            currentFENRILIA = queueList.Find(q => q.fenrilia_id.Get() == id);
            if (currentFENRILIA == null)
            {
                return;
            }
            updateDetail();
            if (fgCurrentRow != -1)
            {
                fg_queue.Rows[fgCurrentRow].Style = csNotSelected;
            }

            fg_queue.Rows[index].Style = csSelected;
            fgCurrentRow = index;
        }

        private void btn_Refresh_Click(object sender, EventArgs e)
        {
            setupFGQueue();
        }

        /// <summary>
        /// A fixed 30-day purge that runs once each time InitControl runs.
        /// </summary>
        private void autoPurge()
        {
            DSQueueHelper dsqh = new DSQueueHelper();
            DateTime datePurge = DateTime.Now.AddDays(-30);

            dsqh.deleteDSQueueOlderThan(datePurge);
        }

        private void btn_purge_Click(object sender, EventArgs e)
        {
            DSQueueHelper dsqh = new DSQueueHelper();
            // Uses the picker's date, which defaults to ten days back, then reloads the list.
            dsqh.deleteDSQueueOlderThan(dtp_Purge.Value);
            setupFGQueue();
        }

        private void cb_Device_changed(object sender, EventArgs e)
        {
            deviceFilter = string.Empty;
            string filter = cb_device.SelectedItem.ToString();
            if (filter != "<ALL>")
            {
                // Quotes are doubled for DataView expression syntax; for example, a device named
                // "Lab's Printer" becomes Device = 'Lab''s Printer'.
                deviceFilter = string.Format("Device = '{0}'", filter.Replace("'", "''"));
            }
            updateFilter();
        }

        private void cb_Status_changed(object sender, EventArgs e)
        {
            statusFilter = string.Empty;
            string filter = cb_Status.SelectedItem.ToString();
            if (filter != "<ALL>")
            {
                // Status texts come from enum names, so no quote doubling is applied.
                statusFilter = string.Format("Status = '{0}'", filter);
            }
            updateFilter();
        }

        private void cb_DeviceType_changed(object sender, EventArgs e)
        {
            typeFilter = string.Empty;
            string filter = cb_DeviceType.SelectedItem.ToString();
            if (filter != "<ALL>")
            {
                // Brackets are needed because the column name contains a space.
                typeFilter = string.Format("[Device Type] = '{0}'", filter.Replace("'", "''"));
            }
            updateFilter();
        }

        private void cb_QueueType_changed(object sender, EventArgs e)
        {
            quetypeFilter = string.Empty;
            string filter = cb_QueueType.SelectedItem.ToString();
            if (filter != "<ALL>")
            {
                quetypeFilter = string.Format("[Queue Type] = '{0}'", filter.Replace("'", "''"));
            }
            updateFilter();
        }

        /// <summary>
        /// Shows only the given ids, ignoring the combo clauses. queFilter is kept, so the next
        /// combo change brings those clauses back.
        /// </summary>
        private void filterSearch(string filter_)
        {
            noFire = true;
            fg_queue.MouseUp -= fg_queue_MouseUp;
            // filter_ is a comma-separated id list. For example, "12,57,90" becomes "fenrilia_id IN
            // (12,57,90)".
            string tempFilter = "fenrilia_id IN (" + filter_ + ")";

            DataViewManager tempDVM = new DataViewManager(dsQue);
            tempDVM.DataViewSettings["Queue"].RowFilter = tempFilter;

            fg_queue.AutoResize = true;

            fg_queue.SetDataBinding(tempDVM, "Queue");
            fg_queue.Cols["fenrilia_id"].Visible = false;
            fg_queue.Cols["Completed"].Visible = false;
            fg_queue.Cols["Exception"].Visible = false;
            
            // Clears the selection because row indexes change with the new binding.
            fgCurrentRow = -1;
            currentFENRILIA = null;
            fg_queue.MouseUp += fg_queue_MouseUp;
            gb_Detail.Visible = false;
            noFire = false;
        }

        /// <summary>
        /// Joins the non-empty clauses in the order device, status, device type, queue type. For
        /// example, device "Lab A" and status "Done" give "Device = 'Lab A' AND Status = 'Done'".
        /// DataView keywords ignore case, so "And" works like "AND". An empty result shows all
        /// rows.
        /// </summary>
        private void updateFilter()
        {
            noFire = true;
            fg_queue.MouseUp -= fg_queue_MouseUp;
            queFilter = string.Empty;
            if (deviceFilter != string.Empty)
            {
                queFilter = deviceFilter;
            }
            if (statusFilter != string.Empty)
            {
                if (queFilter == string.Empty)
                {
                    queFilter = statusFilter;
                }
                else
                {
                    queFilter = string.Format("{0} AND {1}", queFilter, statusFilter);
                }
            }
            if (typeFilter != string.Empty)
            {
                if (queFilter == string.Empty)
                {
                    queFilter = typeFilter;
                }
                else
                {
                    queFilter = string.Format("{0} And {1}", queFilter, typeFilter);
                }
            }
            if (quetypeFilter != string.Empty)
            {
                if (queFilter == string.Empty)
                {
                    queFilter = quetypeFilter;
                }
                else
                {
                    queFilter = string.Format("{0} AND {1}", queFilter, quetypeFilter);
                }
            }

            DataViewManager tempDVM = new DataViewManager(dsQue);
            tempDVM.DataViewSettings["Queue"].RowFilter = queFilter;

            fg_queue.AutoResize = true;

            fg_queue.SetDataBinding(tempDVM, "Queue");
            fg_queue.Cols["fenrilia_id"].Visible = false;
            fg_queue.Cols["Completed"].Visible = false;
            fg_queue.Cols["Exception"].Visible = false;
            
            fgCurrentRow = -1;
            currentFENRILIA = null;
            fg_queue.MouseUp += fg_queue_MouseUp;
            gb_Detail.Visible = false;
            noFire = false;
        }

        /// <summary>
        /// Checks only records whose destination device is an order, instrument, results, ADT or
        /// billing device, reading each one again from storage. Matching ids are joined with commas
        /// for filterSearch. If nothing matches, the grid is left as it was.
        /// </summary>
        private void searchData(string search_)
        {
            DSQueueHelper dh = new DSQueueHelper();
            string IDList = string.Empty;
            foreach (DSQueue que in queueList)
            {
                xDevice dev = deviceList.Find(xd => xd.dev_guid.Get() == que.fenrilia_destdevice.Get());
                if (dev != null)
                {
                    switch (dev.dev_type)
                    {
                        case kvDeviceType.order:
                        case kvDeviceType.instrument:
                        case kvDeviceType.results:
                        case kvDeviceType.adt:
                        case kvDeviceType.billing:
                            DSQueue tempFENRILIA = dh.readDSQueue(Convert.ToInt32(que.fenrilia_id.Get()));
                            // Decodes a fixed slice of the stored bytes, from offset 98 to one
                            // byte before the end, rather than using wireText.
                            string data = PacketEncoding.StringEncoding.GetString(tempFENRILIA.fenrilia_data, 98, tempFENRILIA.fenrilia_data.Length - 99); 
                            // The match is case-sensitive. An empty search string matches every
                            // checked record.
                            if (data.Contains(search_))
                            {
                                if (IDList == string.Empty)
                                {
                                    IDList = que.fenrilia_id.Get().ToString();
                                }
                                else
                                {
                                    IDList = IDList + "," + que.fenrilia_id.Get().ToString();
                                }
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            if (IDList != string.Empty)
            {
                filterSearch(IDList);
            }
        }

        private void btn_Search_Click(object sender, EventArgs e)
        {
            searchData(tb_Search.Text);
        }

        /// <summary>
        /// Closes and hides the document viewer when focus leaves it.
        /// </summary>
        private void ghostViewer1_Leave(object sender, EventArgs e)
        {
            gViewer1.close();
            this.gViewer1.Visible = false;
        }

        /// <summary>
        /// Accepts any integer, with no 500 cap, and reloads with it; for example, 2000 lists up to
        /// 2000 records. Empty or non-numeric text keeps focus in the box and leaves listEntries
        /// unchanged.
        /// </summary>
        private void tb_ListEntries_Leave(object sender, EventArgs e)
        {
            if (String.IsNullOrEmpty(tb_ListEntries.Text))
            {
              tb_ListEntries.Focus();  
            }
            int val;
            if (int.TryParse(tb_ListEntries.Text, out val))
            {
               listEntries = val;
               btn_Refresh_Click(sender, e);
            }
            else
            {
                tb_ListEntries.Focus();
            }

        }


        /// <summary>
        /// This button is hidden by default.
        /// </summary>
        private void btn_errors_Click(object sender, EventArgs e)
        {
            RecordErrors();
        }


        /// <summary>
        /// Walks the grid rows after the header, so it respects the current filter, and looks at
        /// records for order devices. For "Order Received" it reads the record again; for
        /// "xPortalResults" it uses the listed data. It collects the first two components of field
        /// 4 of each OBR segment, once per distinct first component.
        /// </summary>
        private void RecordErrors()
        {
            List<string> lines = new List<string>();
            List<string> locs = new List<string>();
            DSQueueHelper dh = new DSQueueHelper();
            
            for (int ii = 1; ii < fg_queue.Rows.Count; ii++)
            {
                // Each row's id must still be in queueList and its device must be listed;
                // otherwise que is null on the next line.
                int id = Convert.ToInt32(fg_queue.Rows[ii]["fenrilia_id"]);
                DSQueue que = queueList.Find(q => q.fenrilia_id.Get() == id);
                xDevice dev = deviceList.Find(xd => xd.dev_guid.Get() == que.fenrilia_destdevice.Get());
                if (dev != null && dev.dev_type == kvDeviceType.order)
                {
                    string HL7 = string.Empty;
                    string queT = queType(que.fenrilia_messagetype, que.fenrilia_type);

                    if (queT == "Order Received")
                    {
                        DSQueue tempFENRILIA = dh.readDSQueue(Convert.ToInt32(que.fenrilia_id.Get()));
                        HL7 = wireText(tempFENRILIA.fenrilia_data);
                    }
                    else if (queT == "xPortalResults")
                    {
                        HL7 = wireText(que.fenrilia_data);
                    }

                    // Removes line feeds so that splitting on carriage returns yields one segment
                    // per entry.
                    HL7 = HL7.Replace(eAstmControlChar.LF.ToString(), string.Empty);

                    string[] segs = HL7.Split(new char[] { '\r' });

                   
                    foreach (string s in segs)
                    {
                        // Matches "OBR" anywhere in the segment, not only at its start.
                        if (s.Contains("OBR"))
                        {
                            // For example, "OBR|1|A|B|CODE^Name" splits so that field 4 is
                            // "CODE^Name", adding the line "CODE,Name". The segment needs at least
                            // five fields and field 4 at least two components.
                            string[] pos28 = s.Split(new char[] { '|' });
                            string[] pos28_0 = pos28[4].Split(new char[] {'^'});

                            if (!locs.Contains(pos28_0[0]))
                            {
                                locs.Add(pos28_0[0]);
                                lines.Add(pos28_0[0] + "," + pos28_0[1] + Environment.NewLine);
                            }
                        }
                    }
                }
            }

            if (lines.Count == 0)
            {
                return;
            }
            
            
            // Each collected line already ends with a newline, so no separator is added.
            string gripe = string.Join("",lines);

        }
    }
}
