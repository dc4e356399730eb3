/*
 * Runs the jobs of the Reports area end to end. Each test seeds rows with Scalar or the Seed
 * helpers and opens a screen or dialog through the session. It sets the screen's private controls,
 * reached by reflection through Field, and clicks its buttons on the UI thread. It then checks the
 * database, the grids or the files produced. Output is caught locally: AnswerDialog answers save
 * and folder dialogs, pdftotext reads PDFs printed to a file-named printer, XlsxText unzips xlsx
 * files as text, and mail goes to the in-process SmtpSink. Clicks that open a dialog or message
 * box are posted, so the test thread stays free to answer or wait for it.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Xunit;

// The jobs of the Reports area, each run from xLab's start through its menu entry and the
// screen's own controls, and the rules they rest on.
[Collection("xLab")]
public class ReportsTests
{
    private readonly XLabSession m_xLab;

    public ReportsTests(XLabSession xLab_)
    {
        m_xLab = xLab_;
    }

    [Fact]
    public void BillingReportForADateRangeIsExportedToXlsx()
    {
        // Sample 7101 gets DateTime's minimum as s_dtbilled and 7102 a real billing date. With New
        // checked, only the first is expected in the sheet. Both are collected NOW(), inside the
        // range set below.
        SeedSample(7101, "BR-1", "Billing", "0001-01-01");
        SeedSample(7102, "BR-2", "Billed", "2020-05-05");
        Control screen = m_xLab.Open("Billing Report");
        RadioButton newOnly = Field<RadioButton>(screen, "rb_New");
        m_xLab.Run(() =>
        {
            Field<DateTimePicker>(screen, "dtp_start").Value = DateTime.Today.AddDays(-1);
            Field<DateTimePicker>(screen, "dtp_End").Value = DateTime.Today;
            newOnly.Checked = true;
            UserClick.Aim(Field<Button>(screen, "btn_Start"))();
        });
        // Export is enabled only after a run that found rows; the empty-range test below checks
        // the opposite case.
        Assert.True(m_xLab.Run(() => Field<ToolStripMenuItem>(screen, "exportToolStripMenuItem").Enabled));

        // Export, then To Excel on its menu, clicked where they show.
        string file = Path.Combine(m_xLab.Folder, "billing.xlsx");
        m_xLab.Run(() => UserClick.Aim(Field<ToolStripMenuItem>(screen, "exportToolStripMenuItem"))());
        // The Aim action is taken on the UI thread and then posted, because To Excel opens the
        // save dialog that AnswerDialog fills with the file path.
        m_xLab.Post(m_xLab.Run(() => UserClick.Aim(Field<ToolStripMenuItem>(screen, "toExcelToolStripMenuItem"))));
        AnswerDialog(file);
        // XlsxText waits for the file and returns the text of its xl/ parts, so names and
        // accessions can be searched as plain substrings.
        string sheet = XlsxText(file);
        Assert.Contains("Billing Ada Q", sheet);
        // BR71010 is SeedSample's accession for MRN BR-1 and id 7101: the letters BR, then 7101,
        // then 0.
        Assert.Contains("BR71010", sheet);
        // New leaves out the sample that was billed before.
        Assert.DoesNotContain("Billed Ada Q", sheet);
    }

    [Fact]
    public void BillingReportWithNothingInTheRangeSaysSoAndOffersNoOutput()
    {
        Control screen = m_xLab.Open("Billing Report");
        m_xLab.Run(() =>
        {
            // A range years in the past holds none of the seeded samples, which are all collected
            // now.
            Field<DateTimePicker>(screen, "dtp_start").Value = new DateTime(2001, 1, 1);
            Field<DateTimePicker>(screen, "dtp_End").Value = new DateTime(2001, 1, 2);
            Field<Button>(screen, "btn_Start").PerformClick();
        });
        Assert.StartsWith("No samples found", m_xLab.Run(() => Field<Label>(screen, "lbl_Feedback").Text));
        Assert.False(m_xLab.Run(() => Field<ToolStripMenuItem>(screen, "exportToolStripMenuItem").Enabled));
    }

    [Fact]
    public void ReportLogListsASentReportAndResendsIt()
    {
        // Sample 7201's accession is RL72010. Device 7201 is the printer the log names, and the
        // soutlist row is its final report.
        SeedSample(7201, "RL-1", "Sent", "0001-01-01");
        m_xLab.Scalar("INSERT INTO devices (dev_id, dev_name, dev_type, dev_dir) VALUES (7201, 'Clinic Printer', 7, 1)");
        m_xLab.Scalar("INSERT INTO soutlist (so_sid, so_devid, so_dt, so_outtype, so_rpttype) VALUES (7201, 7201, NOW(), 0, 0)");
        // An interim of the same sample and device is not listed beside the final.
        m_xLab.Scalar("INSERT INTO ooutlist (oo_oid, oo_devid, oo_dt) SELECT o_id, 7201, NOW() FROM orders WHERE o_sid = 7201");

        Control screen = m_xLab.Open("Report Log");
        C1FlexGrid grid = Field<C1FlexGrid>(screen, "fg_ReportLog");
        // Single fails the test if the accession shows on more than one row, which is how the
        // hidden interim is checked.
        int row = m_xLab.Run(() => Enumerable.Range(1, grid.Rows.Count - 1).Single(r => (string)grid[r, "Accession"] == "RL72010"));
        Assert.Equal("Final", m_xLab.Run(() => grid[row, "Type"]));
        Assert.Equal("Clinic Printer", m_xLab.Run(() => grid[row, "Device"]));
        Assert.Contains("GLU(V)", m_xLab.Run(() => (string)grid[row, "Orders"]));

        m_xLab.Run(() =>
        {
            // The ReSend cell is ticked as a key press would tick it: the protected OnKeyDown is
            // invoked by reflection with Space on the selected cell, then Resend is clicked.
            grid.Select(row, grid.Cols["ReSend"].Index);
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { new KeyEventArgs(Keys.Space) });
            Field<Button>(screen, "btn_Resend").PerformClick();
        });
        // Resend resets so_dt to DateTime(1, 1, 1), the value SeedSample gives s_dtbilled for the
        // samples the billing report treats as new.
        Assert.Equal(new DateTime(1, 1, 1), (DateTime)m_xLab.Scalar("SELECT so_dt FROM soutlist WHERE so_sid = 7201"));
        // The final went back to the queue; the interim it hid is listed now.
        Assert.Equal(new object[] { "Interim" }, m_xLab.Run(() => Enumerable.Range(1, grid.Rows.Count - 1).Where(r => (string)grid[r, "Accession"] == "RL72010").Select(r => grid[r, "Type"]).ToArray()));
    }

    [Fact]
    public void ReportLogListsOnlyTheChosenDevice()
    {
        // Two samples, each sent to its own printer, so the device filter has one row of each to
        // tell apart.
        SeedSample(7211, "RD-1", "Ward", "0001-01-01");
        SeedSample(7212, "RD-2", "Desk", "0001-01-01");
        m_xLab.Scalar("INSERT INTO devices (dev_id, dev_name, dev_type, dev_dir) VALUES (7211, 'Ward Printer', 7, 1), (7212, 'Desk Printer', 7, 1)");
        m_xLab.Scalar("INSERT INTO soutlist (so_sid, so_devid, so_dt, so_outtype, so_rpttype) VALUES (7211, 7211, NOW(), 0, 0), (7212, 7212, NOW(), 0, 0)");

        Control screen = m_xLab.Open("Report Log");
        C1FlexGrid grid = Field<C1FlexGrid>(screen, "fg_ReportLog");
        m_xLab.Run(() =>
        {
            ComboBox devices = Field<ComboBox>(screen, "cb_Device");
            devices.SelectedIndex = devices.FindStringExact("Desk Printer");
            Field<Button>(screen, "btn_Refresh").PerformClick();
        });
        // The distinct device names over every listed row must be exactly Desk Printer. An empty
        // grid also fails, since the expected array has one entry.
        Assert.Equal(new object[] { "Desk Printer" }, m_xLab.Run(() => Enumerable.Range(1, grid.Rows.Count - 1).Select(r => grid[r, "Device"]).Distinct().ToArray()));
    }

    [Fact]
    public void ExportByADefinitionWritesCsv()
    {
        SeedSample(7301, "EX-1", "Export", "0001-01-01");
        // SeedMap defines the columns MRN, Last, Age and Source, which appear in that order in the
        // CSV header.
        SeedMap(7301);
        Control screen = m_xLab.Open("Export");
        m_xLab.Run(() =>
        {
            // Facility 1 and map 7301 are chosen by value. The range from yesterday to tomorrow
            // covers the sample collected NOW().
            Field<xWidgets.GenericComboBoxEx>(screen, "gcb_Facilities").Set(1);
            Field<xWidgets.GenericComboBoxEx>(screen, "gcb_Map").Set(7301);
            Field<DateTimePicker>(screen, "dp_StartDate").Value = DateTime.Today.AddDays(-1);
            Field<DateTimePicker>(screen, "dp_EndDate").Value = DateTime.Today.AddDays(1);
            Field<Button>(screen, "btn_Start").PerformClick();
        });
        // The mapped-data group takes the map's name, Lab Export, once the run has rows.
        Assert.Equal("Lab Export", m_xLab.Run(() => Field<GroupBox>(screen, "gb_MappedData").Text));

        // The folder is created before the export so the folder dialog can be answered with a path
        // that exists.
        string folder = Directory.CreateDirectory(Path.Combine(m_xLab.Folder, "export")).FullName;
        m_xLab.Post(() => Field<ToolStripMenuItem>(screen, "commaSeparatedFileToolStripMenuItem").PerformClick());
        AnswerDialog(folder);
        // The file is named after the facility, then two underscores, then today's date as
        // yyyyMMdd, inside the chosen folder.
        string file = Path.Combine(folder, "Main Laboratory__" + DateTime.Now.ToString("yyyyMMdd") + ".csv");
        // The done label is awaited before reading, since the export was posted and may still be
        // writing.
        Ui.Until(() => m_xLab.Run(() => Field<Label>(screen, "lbl_ExportDone").Visible));
        string[] lines = File.ReadAllLines(file);
        Assert.Equal("MRN,Last,Age,Source", lines[0]);
        // The birth date is day 2 of 1971, so the expected age is the current year minus 1971,
        // less one only on day 1 of the year. In a year Y, from day 2 on, that gives Y − 1971.
        // Source is the fixed text that DefaultString(xLab) produces.
        Assert.Contains("EX-1,Export," + (DateTime.Today.Year - 1971 + (DateTime.Today.DayOfYear >= 2 ? 0 : -1)) + ",xLab", lines);
    }

    [Fact]
    public void ExportRefusesADateRangeThatEndsBeforeItStarts()
    {
        // Only the map is seeded: no sample needs to match, because the range check is what is
        // tested.
        SeedMap(7401);
        Control screen = m_xLab.Open("Export");
        ErrorProvider err = Field<ErrorProvider>(screen, "err");
        DateTimePicker end = Field<DateTimePicker>(screen, "dp_EndDate");
        m_xLab.Run(() =>
        {
            Field<xWidgets.GenericComboBoxEx>(screen, "gcb_Facilities").Set(1);
            Field<xWidgets.GenericComboBoxEx>(screen, "gcb_Map").Set(7401);
            Field<DateTimePicker>(screen, "dp_StartDate").Value = DateTime.Today;
            end.Value = DateTime.Today.AddDays(-1);
            Field<Button>(screen, "btn_Start").PerformClick();
        });
        // Any non-empty error on the end picker passes. The mapped-data group staying hidden shows
        // the run did not go ahead.
        Assert.NotEqual("", m_xLab.Run(() => err.GetError(end)));
        Assert.False(m_xLab.Run(() => Field<GroupBox>(screen, "gb_MappedData").Visible));
    }

    [Fact]
    public void SavedCustomQueryRunsOnTheOutputTab()
    {
        // Saved query 7501 selects facility ids and names. Choosing it on the output tab runs it
        // into fg_QueryResults.
        m_xLab.Scalar("INSERT INTO queries (idx, qname, qquery) VALUES (7501, 'Facilities', 'SELECT fid, fname FROM facilities')");
        Control screen = m_xLab.Open("Custom Query");
        C1FlexGrid results = Field<C1FlexGrid>(screen, "fg_QueryResults");
        m_xLab.Run(() =>
        {
            TabControl tabs = Field<TabControl>(screen, "Tab_Control");
            tabs.SelectedTab = Field<TabPage>(screen, "tab_Display");
            Field<xWidgets.GenericComboBoxEx>(screen, "gcb_SelectQuery").Set(7501);
        });
        // Row 1 is the first data row. The ?. turns an empty cell into null, so the assertion
        // fails instead of throwing.
        Assert.Equal("Main Laboratory", m_xLab.Run(() => results[1, "fname"]?.ToString()));
    }

    [Fact]
    public void AnEditedCustomQueryIsSavedOnceVerified()
    {
        m_xLab.Scalar("INSERT INTO queries (idx, qname, qquery) VALUES (7502, 'Facility ids', 'SELECT fid FROM facilities')");
        Control screen = m_xLab.Open("Custom Query");
        m_xLab.Run(() =>
        {
            Field<TabControl>(screen, "Tab_Control").SelectedTab = Field<TabPage>(screen, "tab_CreateEdit");
            C1FlexGrid queries = Field<C1FlexGrid>(screen, "fg_Queries");
            // Ui.Row finds the saved query by its name, and the click selects it, so Save writes
            // to idx 7502, as the assertion below reads back.
            Ui.Click(queries, Ui.Row(queries, "Name", "Facility ids"), "Name");
            Field<RichTextBox>(screen, "rtb_SqlQuery").Text = "SELECT fid, fname FROM facilities";
            // Verify runs before Save; the stored text is then read back from idx 7502.
            Field<Button>(screen, "btn_VerifySql").PerformClick();
            Field<Button>(screen, "btn_SaveQuery").PerformClick();
        });
        Assert.Equal("SELECT fid, fname FROM facilities", m_xLab.Scalar("SELECT qquery FROM queries WHERE idx = 7502"));
    }

    [Fact]
    public void TestingAQueryThatIsNotASelectRunsNothing()
    {
        m_xLab.Scalar("INSERT INTO queries (idx, qname, qquery) VALUES (7503, 'Facility names', 'SELECT fname FROM facilities')");
        Control screen = m_xLab.Open("Custom Query");
        RichTextBox sql = Field<RichTextBox>(screen, "rtb_SqlQuery");
        m_xLab.Run(() =>
        {
            Field<TabControl>(screen, "Tab_Control").SelectedTab = Field<TabPage>(screen, "tab_CreateEdit");
            C1FlexGrid queries = Field<C1FlexGrid>(screen, "fg_Queries");
            Ui.Click(queries, Ui.Row(queries, "Name", "Facility names"), "Name");
            // A non-SELECT statement that would rename the query if it were executed.
            sql.Text = "UPDATE queries SET qname = 'Changed' WHERE idx = 7503";
            Field<Button>(screen, "btn_TestQuery").PerformClick();
        });
        // An unchanged qname shows the UPDATE never ran. The error on the editor gives the reason,
        // and the test-results group stays hidden.
        Assert.Equal("Facility names", m_xLab.Scalar("SELECT qname FROM queries WHERE idx = 7503"));
        Assert.Equal("All queries must begin with SELECT", m_xLab.Run(() => Field<ErrorProvider>(screen, "err").GetError(sql)));
        Assert.False(m_xLab.Run(() => Field<GroupBox>(screen, "gb_TestQuery").Visible));
    }

    [Fact]
    public void ZipAndEmailSendsTheFolderToTheMailServer()
    {
        // The source folder holds one file, which must be the only entry in the zip and must be
        // gone from the source afterwards.
        string source = Directory.CreateDirectory(Path.Combine(m_xLab.Folder, "outbox")).FullName;
        string temp = Directory.CreateDirectory(Path.Combine(m_xLab.Folder, "temp")).FullName;
        File.WriteAllText(Path.Combine(source, "results.txt"), "glucose 90");
        // The sink listens before the email server row is written, because that row needs its
        // port.
        using (var smtp = new SmtpSink())
        {
            // Port and ssl 0 point the screen at the local SmtpSink; the sink accepts any
            // credentials, since it never checks them.
            m_xLab.Scalar($"INSERT INTO emailserver (device_id, name, server, port, `ssl`, username, password, emailaddress) VALUES (7601, 'Local', '127.0.0.1', {smtp.Port}, 0, 'lab', 'secret', 'lab@localhost')");
            Control screen = m_xLab.Open("Zip and Email");
            m_xLab.Run(() =>
            {
                Field<TextBox>(screen, "tb_SourceDirectory").Text = source;
                Field<TextBox>(screen, "tb_TempDirectory").Text = temp;
                // textBox3 holds the recipient, checked below in the RCPT TO line of the
                // transcript.
                Field<TextBox>(screen, "textBox3").Text = "client@localhost";
                Field<CheckBox>(screen, "ckb_RemoveAfterEmail").Checked = true;
            });
            // Start is posted so this thread can wait on the sink. Message.Wait gives up after 30
            // s and fails the test.
            m_xLab.Post(() => Field<Button>(screen, "btn_Start").PerformClick());
            Assert.True(smtp.Message.Wait(30000), "no mail came");
            string mail = smtp.Message.Result;
            Assert.Contains("RCPT TO:<client@localhost>", mail);
            // The attachment is named after the source folder, with .zip added.
            Assert.Contains("outbox.zip", mail);
        }
        // The zip is read from the temp folder after the sink is disposed, and it must hold
        // results.txt alone.
        using (ZipArchive zip = ZipFile.OpenRead(Path.Combine(temp, "outbox.zip")))
            Assert.Equal("results.txt", zip.Entries.Single().FullName);
        // With Remove After Email ticked, the source is emptied; Until waits for that, since
        // removal can come after the mail.
        Ui.Until(() => Directory.GetFiles(source).Length == 0);
    }

    [Fact]
    public void ZipAndEmailWithoutItsFoldersMarksThemAndSendsNothing()
    {
        Control screen = m_xLab.Open("Zip and Email");
        ErrorProvider err = Field<ErrorProvider>(screen, "err");
        m_xLab.Run(() =>
        {
            // A source of one space and an empty temp folder are both refused. The messages are
            // compared exactly as the screen writes them.
            Field<TextBox>(screen, "tb_SourceDirectory").Text = " ";
            Field<TextBox>(screen, "tb_TempDirectory").Text = "";
            Field<Button>(screen, "btn_Start").PerformClick();
        });
        Assert.Equal("You must specify a Source Directory", m_xLab.Run(() => err.GetError(Field<TextBox>(screen, "tb_SourceDirectory"))));
        Assert.Equal("You must specify a Temorary Directory", m_xLab.Run(() => err.GetError(Field<TextBox>(screen, "tb_TempDirectory"))));
    }

    [Fact]
    public void OutputLogShowsTheTextAStoredWireMessageCarries()
    {
        // The device's guid is what links the queued message to the device name shown in the log.
        Guid device = Guid.NewGuid();
        m_xLab.Scalar($"INSERT INTO devices (dev_id, dev_name, dev_type, dev_dir, dev_guid) VALUES (7701, 'Billing Host', 5, 2, '{device}')");
        // The message object is turned into bytes by an explicit cast. StringBlob is the text the
        // log is expected to display.
        byte[] data = (byte[])new prineTia.Framework.xwmResults { MessageUid = Guid.NewGuid(), StringBlob = "MSH|^~\\&|XLAB" };
        // The blob goes in through a parameterised MySqlConnector command, so the bytes are stored
        // as bytes rather than through SQL text. The connection targets the session's database by
        // name.
        using (var cn = new MySqlConnector.MySqlConnection($"server=127.0.0.1;port=3306;uid=xlab;pwd=xlab;database={m_xLab.Name}"))
        using (var cmd = new MySqlConnector.MySqlCommand("INSERT INTO dsqueue (fenrilia_data, fenrilia_destdevice, fenrilia_dtadd, fenrilia_messagetype, fenrilia_status, fenrilia_type) VALUES (@D, @G, NOW(), 18, 6, 2)", cn))
        {
            cmd.Parameters.AddWithValue("@D", data);
            cmd.Parameters.AddWithValue("@G", device.ToString());
            cn.Open();
            cmd.ExecuteNonQuery();
        }
        Control screen = m_xLab.Open("Output Log");
        C1FlexGrid grid = Field<C1FlexGrid>(screen, "fg_queue");
        // Selecting the Billing Host row fills rtb_Data with the message's text.
        m_xLab.Run(() => grid.Select(Enumerable.Range(1, grid.Rows.Count - 1).Single(r => (string)grid[r, "Device"] == "Billing Host"), 1));
        Assert.Equal("MSH|^~\\&|XLAB", m_xLab.Run(() => Field<RichTextBox>(screen, "rtb_Data").Text));
    }

    [Fact]
    public void ReportOrderIsSavedWithItsResultOrderAndOpensAgain()
    {
        // Test 7801, ROT, with results ROTA (id 7801) and ROTB (id 7802).
        SeedProcedure(7801, "ROT");
        Control screen = m_xLab.Open("Report Order");
        ComboBox names = Field<ComboBox>(screen, "cb_ReportOrderName");
        C1FlexGrid tests = Field<C1FlexGrid>(screen, "fg_Tests"), results = Field<C1FlexGrid>(screen, "fg_Results");
        m_xLab.Run(() =>
        {
            // Entry 0 of the names list is chosen before the new name, Chemistry, is typed.
            names.SelectedIndex = 0;
            Field<TextBox>(screen, "tb_Name").Text = "Chemistry";
            // Clicking test ROT lists its results in fg_Results, where the Order cells are typed.
            Ui.Click(tests, Ui.Row(tests, "Code", "ROT"), "Code");
            // The second result goes first.
            Ui.Type(results, Ui.Row(results, "Code", "ROTB"), "Order", "1");
            Ui.Type(results, Ui.Row(results, "Code", "ROTA"), "Order", "2");
            Field<ToolStripMenuItem>(screen, "saveToolStripMenuItem").PerformClick();
        });
        // GROUP_CONCAT sorted by x_rsord gives code:order pairs. ROTB typed as 1 and ROTA as 2
        // give "ROTB:1,ROTA:2".
        Assert.Equal("ROTB:1,ROTA:2", m_xLab.Scalar("SELECT GROUP_CONCAT(rs_code, ':', x_rsord ORDER BY x_rsord) FROM xrspr JOIN printorder ON po_id = x_poid JOIN resultstatic ON rs_id = x_rs WHERE po_name = 'Chemistry' AND x_tspid = 7801"));

        // Chosen again, the order shows the test's results in the saved order.
        m_xLab.Run(() =>
        {
            names.SelectedIndex = names.FindStringExact("Chemistry");
            Ui.Click(tests, Ui.Row(tests, "Code", "ROT"), "Code");
        });
        // Rows 1 and 2 must follow the saved order, not the test's own x_order, which puts ROTA
        // first.
        Assert.Equal(new object[] { "ROTB", "ROTA" }, m_xLab.Run(() => new[] { results[1, "Code"], results[2, "Code"] }));
    }

    [Fact]
    public void PrintProceduresPrintsEveryTestWithItsReferenceRanges()
    {
        SeedProcedure(7901, "PPT");
        // A female range for result 7901 (PPTA): low 70, high 99, critical low 40, critical high
        // 400.
        m_xLab.Scalar("INSERT INTO refrngnum (refrng_rsid, refrng_sex, refrng_low, refrng_high, refrng_criticallow, refrng_criticalhigh) VALUES (7901, 'F', 70, 99, 40, 400)");
        string file = Path.Combine(m_xLab.Folder, "Procedures Printer");
        // The printer's name is a file path, so the PDF is written into that file. The Guid format
        // B writes the guid in braces.
        m_xLab.Scalar($"INSERT INTO devices (dev_id, dev_alias, dev_name, dev_guid, dev_type, dev_status, dev_location, dev_facility) VALUES (7901, 'PP1', '{file}', '{Guid.NewGuid():B}', 7, 1, 1, 1)");
        m_xLab.Scalar("INSERT INTO reportprinters (rpd_id, rpd_devid, rpd_online) VALUES (7901, 7901, 1)");
        // The device and report-printer caches are rebuilt on the UI thread so the dialog's output
        // list includes the new printer.
        m_xLab.Run(() => new[] { prineTia.Framework.kvPersistent.DEVICES, prineTia.Framework.kvPersistent.REPORT_PRINTERS }.ToList().ForEach(t => xLab.Common.BuildPersistent.GetModelFunc(t)()));

        m_xLab.OpenMenu("Print Procedures");
        xLab.dPrintProcedures dialog = m_xLab.WaitFor<xLab.dPrintProcedures>();
        m_xLab.Run(() =>
        {
            ComboBox output = Field<ComboBox>(dialog, "cb_OutPut");
            // The output is picked by its exact name, which is the file path.
            output.SelectedIndex = output.FindStringExact(file);
            // Reference ranges are expected to be ticked by default; this is checked before
            // anything is output.
            Assert.True(Field<CheckBox>(dialog, "ckb_IncludeRefRng").Checked);
            Field<Button>(dialog, "btn_OutputTests").PerformClick();
            dialog.Close();
        });
        // pdftotext reads the PDF back, and each printed row comes out as fields joined by " | ".
        string text = PdfText(file);
        Assert.Contains("PPT | Chemistry panel", text);
        Assert.Contains("PPTA | First", text);
        // Age, sex, species, critical low, low, high, critical high of the range.
        Assert.Contains("F | - | 40 | 70 | 99 | 400 | 7901", text);
    }

    [Fact]
    public void PrintDrugsClearUnticksTheSectionsTicked()
    {
        m_xLab.OpenMenu("Print Drugs");
        xLab.dPrintDrugs dialog = m_xLab.WaitFor<xLab.dPrintDrugs>();
        // The checkbox state is captured and the dialog closed before the assertion, so a failed
        // check still leaves no dialog open.
        bool ticked = m_xLab.Run(() =>
        {
            Field<CheckBox>(dialog, "ckb_Drugs").Checked = true;
            UserClick.Aim(Field<ToolStripMenuItem>(dialog, "clearToolStripMenuItem"))();
            return Field<CheckBox>(dialog, "ckb_Drugs").Checked;
        });
        m_xLab.Run(() => dialog.Close());
        Assert.False(ticked);
    }

    [Fact]
    public void TestCompendiumExportKeepsANameWithACommaInOneField()
    {
        // The test name contains a comma, so the CSV must quote it to keep it in one field.
        m_xLab.Scalar("INSERT INTO teststatic (ts_id, ts_code, ts_name) VALUES (7951, 'GLUF', 'Glucose, fasting')");
        m_xLab.Scalar("INSERT INTO resultstatic (rs_id, rs_code, rs_name, rs_units) VALUES (7951, 'GLUF', 'Glucose', 'mg/dL')");
        m_xLab.Scalar("INSERT INTO xtsrs (x_ts, x_rs, x_order) VALUES (7951, 7951, 1)");
        string folder = Path.Combine(m_xLab.Folder, "compendium");
        Directory.CreateDirectory(folder);
        m_xLab.OpenMenu("Test Compendium");
        xLab.dTestCompendium dialog = m_xLab.WaitFor<xLab.dTestCompendium>();
        // The list was read when the menu was built at login: read it again, with the test above.
        m_xLab.Run(() => typeof(xLab.dTestCompendium).GetMethod("setupFG", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dialog, null));
        // Export is posted because it opens the folder dialog, which is answered next with the
        // folder just created.
        m_xLab.Post(() => Field<Button>(dialog, "btn_Export").PerformClick());
        AnswerDialog(folder);
        Ui.Until(() => m_xLab.Run(() => Field<Label>(dialog, "lbl_exportSuccess").Visible));
        m_xLab.Run(() => dialog.Close());
        // The expected line holds the test code, the quoted name, then the result's code, name and
        // units.
        Assert.Contains("GLUF,\"Glucose, fasting\",GLUF,Glucose,mg/dL", File.ReadAllLines(Path.Combine(folder, "Compendium.csv")));
    }

    // ---- helpers ----

    /// <summary>A patient with a visit of bill type 71 and a sample collected now with one verified
    /// glucose order (accession "XX" + id + "0").</summary>
    private void SeedSample(int id_, string mrn_, string last_, string billed_)
    {
        // The letters of the MRN, then the id, then 0: MRN RL-1 with id 7201 gives RL72010.
        string acc = new string(mrn_.Where(char.IsLetter).ToArray()) + id_ + "0";
        // INSERT IGNORE keeps the shared rows with id 71 (billing type, tube, test and price) from
        // failing when one test seeds several samples.
        m_xLab.Scalar("INSERT IGNORE INTO billingtype (bt_id, bt_code, bt_description) VALUES (71, 'INS', 'Insurance')");
        SeedTube();
        m_xLab.Scalar("INSERT IGNORE INTO teststatic (ts_id, ts_code, ts_name, ts_cpt, ts_noreport, ts_primarycontainer) VALUES (71, 'GLU', 'Glucose', '82947', 0, 71)");
        m_xLab.Scalar("INSERT IGNORE INTO billschedule (bs_id, bs_billtype, bs_item, bs_itemtype, bs_price) VALUES (71, 71, 71, 0, 12.50)");
        m_xLab.Scalar($"INSERT INTO patient (pt_mrn, pt_fname, pt_lname, pt_mi, pt_dob) VALUES ('{mrn_}', 'Ada', '{last_}', 'Q', '1971-01-02')");
        m_xLab.Scalar($"INSERT INTO visit (v_id, v_ptmrn, v_billtype) VALUES ('V{id_}', '{mrn_}', 71)");
        // The id is set explicitly, so the test can name the sample and its visit, V plus the id.
        // billed_ goes straight into s_dtbilled.
        m_xLab.Scalar($"INSERT INTO samples (s_id, s_accno, s_visit, s_dtcollected, s_dtreceived, s_dtbilled) VALUES ({id_}, '{acc}', 'V{id_}', NOW(), NOW(), '{billed_}')");
        m_xLab.Scalar($"INSERT INTO orders (o_sid, o_testid, o_status) VALUES ({id_}, 71, 'V')");
    }

    /// <summary>An export definition of facility 1: the collected samples' patients, with a column
    /// copied, one from a function of a column and one from a fixed text.</summary>
    private void SeedMap(int id_)
    {
        // map_select lists the columns, and map_where uses @Vstart and @Vend for the screen's date
        // range. The select's column names are what the xlsxtoxlab values refer to.
        m_xLab.Scalar($"INSERT INTO maptoxlsx (idx, facility, map_code, map_name, map_select, map_where, map_orderby) VALUES ({id_}, 1, 'LAB', 'Lab Export', "
            + "'SELECT pt_mrn, pt_lname, pt_dob, o_id, ts_code AS rs_code FROM samples JOIN visit ON v_id = s_visit JOIN patient ON pt_mrn = v_ptmrn JOIN orders ON o_sid = s_id JOIN teststatic ON ts_id = o_testid', "
            + "'WHERE s_dtcollected BETWEEN @Vstart AND @Vend', 'ORDER BY pt_mrn')");
        // Each row maps an output column (key) to a source (value): a plain column, a function of
        // a column, or a fixed text.
        m_xLab.Scalar($"INSERT INTO xlsxtoxlab (map_idx, `key`, `value`) VALUES ({id_}, 'MRN', 'pt_mrn'), ({id_}, 'Last', 'pt_lname'), ({id_}, 'Age', 'ConvertAge(pt_dob)'), ({id_}, 'Source', 'DefaultString(xLab)')");
    }

    /// <summary>Test id_ with a Red Top tube of serum and two numeric results code_ + "A" and + "B" (ids id_, id_ + 1).</summary>
    private void SeedProcedure(int id_, string code_)
    {
        // SeedTube provides container 71, which the test names as its primary container.
        SeedTube();
        m_xLab.Scalar($"INSERT INTO teststatic (ts_id, ts_code, ts_name, ts_primarycontainer) VALUES ({id_}, '{code_}', 'Chemistry panel', 71)");
        m_xLab.Scalar($"INSERT INTO resultstatic (rs_id, rs_code, rs_name, rs_type, rs_dp) VALUES ({id_}, '{code_}A', 'First', 1, 0), ({id_ + 1}, '{code_}B', 'Second', 1, 0)");
        // x_order puts result A before B, the order the report-order test reverses.
        m_xLab.Scalar($"INSERT INTO xtsrs (x_ts, x_rs, x_order) VALUES ({id_}, {id_}, 1), ({id_}, {id_ + 1}, 2)");
    }

    /// <summary>
    /// The Serum sample type and the Red Top container that holds it, both with id 71 and inserted
    /// only if absent.
    /// </summary>
    private void SeedTube()
    {
        m_xLab.Scalar("INSERT IGNORE INTO sampletype (st_idx, st_code, st_desc) VALUES (71, 'SER', 'Serum')");
        m_xLab.Scalar("INSERT IGNORE INTO containerstatic (cs_id, cs_code, cs_name, cs_type) VALUES (71, 'RT', 'Red Top', 71)");
    }

    /// <summary>
    /// Runs pdftotext with "-" as its output, so the text comes back on standard output and is read
    /// to the end.
    /// </summary>
    private static string PdfText(string file_)
    {
        using (var p = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("pdftotext", $"\"{file_}\" -") { UseShellExecute = false, RedirectStandardOutput = true }))
            return p.StandardOutput.ReadToEnd();
    }

    /// <summary>
    /// Walks from the object's own type up through its base types, since a designer field may be
    /// declared on a base class. Public and private instance fields are both searched, and the
    /// first match is cast to T. A name that is never found throws MissingFieldException, naming
    /// both the type and the field.
    /// </summary>
    private static T Field<T>(object owner_, string name_)
    {
        for (Type t = owner_.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(name_, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
            if (f != null)
                return (T)f.GetValue(owner_);
        }
        throw new MissingFieldException(owner_.GetType().Name, name_);
    }

    /// <summary>Answers the open save-file or folder dialog with path_.</summary>
    private void AnswerDialog(string path_)
    {
        // The save or folder dialog shows as a form whose type is named DialogForm, and its owner
        // field holds the dialog object.
        Form form = null;
        Ui.Until(() => (form = m_xLab.Run(() => Application.OpenForms.OfType<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == "DialogForm"))) != null);
        m_xLab.Run(() =>
        {
            object dialog = Field<object>(form, "owner");
            // A folder dialog is answered by writing its private selectedPath and closing the form
            // with OK.
            if (dialog is FolderBrowserDialog)
            {
                typeof(FolderBrowserDialog).GetField("selectedPath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(dialog, path_);
                form.DialogResult = DialogResult.OK;
                return;
            }
            // A file dialog is answered as a user would: the path goes into its file-name box and
            // the open/save button is clicked.
            Field<ComboBox>(dialog, "fileNameComboBox").Text = path_;
            Field<Button>(dialog, "openSaveButton").PerformClick();
        });
    }

    private string XlsxText(string file_)
    {
        // The file can exist before it is filled. Waiting for a non-zero length, then half a
        // second more, keeps the zip from being read while it is still being written.
        Ui.Until(() => File.Exists(file_) && new FileInfo(file_).Length > 0);
        Thread.Sleep(500);
        // An xlsx is a zip, and its parts under xl/ hold the sheets and their strings; their text
        // is concatenated into one string.
        using (ZipArchive zip = ZipFile.OpenRead(file_))
            return string.Concat(zip.Entries.Where(e => e.FullName.StartsWith("xl/")).Select(e => new StreamReader(e.Open()).ReadToEnd()));
    }

    /// <summary>A mail server on 127.0.0.1 that takes one message and gives its whole dialogue.</summary>
    private sealed class SmtpSink : IDisposable
    {
        /// <summary>
        /// Port 0 lets the system choose a free port, which Port reads back after Start.
        /// </summary>
        private readonly TcpListener m_listener = new TcpListener(IPAddress.Loopback, 0);
        public readonly Task<string> Message;
        public int Port => ((IPEndPoint)m_listener.LocalEndpoint).Port;

        public SmtpSink()
        {
            // Start runs in the constructor, so the port is known at once. The task serves exactly
            // one client and finishes with the transcript.
            m_listener.Start();
            Message = Task.Run(() =>
            {
                using (TcpClient client = m_listener.AcceptTcpClient())
                using (var reader = new StreamReader(client.GetStream(), Encoding.ASCII))
                using (var writer = new StreamWriter(client.GetStream(), Encoding.ASCII) { AutoFlush = true, NewLine = "\r\n" })
                {
                    var all = new StringBuilder();
                    writer.WriteLine("220 localhost");
                    // Every client line is recorded. Each gets "250 ok", except DATA, which first
                    // gets 354, and QUIT, which gets 221 and ends the loop.
                    for (string line; (line = reader.ReadLine()) != null;)
                    {
                        all.AppendLine(line);
                        if (line.StartsWith("DATA"))
                        {
                            writer.WriteLine("354 go on");
                            // Body lines are recorded up to the lone ".". The line is then ".", so
                            // the next reply, "250 ok", accepts the message.
                            while ((line = reader.ReadLine()) != ".")
                                all.AppendLine(line);
                        }
                        writer.WriteLine(line.StartsWith("QUIT") ? "221 bye" : "250 ok");
                        if (line.StartsWith("QUIT"))
                            break;
                    }
                    return all.ToString();
                }
            });
        }

        /// <summary>
        /// Stopping the listener shuts the sink; the test reads Message before disposing of it.
        /// </summary>
        public void Dispose() => m_listener.Stop();
    }

    // ---- issue 96 find 65: an export run that fails says so ----

    [Fact]
    public void ExportWithAnUnknownFunctionShowsTheError()
    {
        SeedSample(7961, "EF-1", "Failing", "0001-01-01");
        SeedMap(7961);
        // Upper is not among the functions the other maps use, so the run is expected to fail on
        // it.
        m_xLab.Scalar("UPDATE xlsxtoxlab SET `value` = 'Upper(pt_lname)' WHERE map_idx = 7961 AND `key` = 'Last'");
        Control screen = m_xLab.Open("Export");
        m_xLab.Run(() =>
        {
            Field<DateTimePicker>(screen, "dp_StartDate").Value = DateTime.Today.AddDays(-1);
            Field<DateTimePicker>(screen, "dp_EndDate").Value = DateTime.Today.AddDays(1);
            Field<xWidgets.GenericComboBoxEx>(screen, "gcb_Facilities").Set(1);
            Field<xWidgets.GenericComboBoxEx>(screen, "gcb_Map").Set(7961);
        });
        // Start is posted because the failure shows in a message box, which the test then waits
        // for and closes.
        m_xLab.Post(() => Field<Button>(screen, "btn_Start").PerformClick());
        Form box = null;
        Ui.Until(() => (box = m_xLab.Run(() => Application.OpenForms.OfType<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == "MessageBoxForm"))) != null);
        m_xLab.Run(() => box.Close());
    }
}
