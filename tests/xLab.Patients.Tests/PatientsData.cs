using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using prineTia.Framework;
using xLab.Common;

/// <summary>The rows the Patients jobs work on, written straight into the test database.</summary>
public static class PatientsData
{
    /// <summary>A patient with one visit and one sample (s_status_) with one order of test 9501 (o_status_); returns s_id.</summary>
    public static int Sample(XLabSession s_, string mrn_, string lname_, string fname_, string accno_, string s_status_ = "V", string o_status_ = "V")
    {
        s_.Scalar($"INSERT INTO patient (pt_mrn, pt_lname, pt_fname, pt_mi, pt_dob, pt_sex, pt_facility) VALUES ('{mrn_}', '{lname_}', '{fname_}', '', '1980-02-03', 'F', 1)");
        s_.Scalar($"INSERT INTO visit (v_id, v_ptmrn, v_dtadmit) VALUES ('V{accno_}', '{mrn_}', '2025-01-02 08:00:00')");
        int sid = Convert.ToInt32(s_.Scalar($"INSERT INTO samples (s_accno, s_visit, s_status, s_dtcollected, s_dtordered, s_byordered) VALUES ('{accno_}', 'V{accno_}', '{s_status_}', '2025-01-02 08:30:00', '2025-01-02 08:00:00', 1); SELECT LAST_INSERT_ID()"));
        s_.Scalar("INSERT IGNORE INTO containerstatic (cs_id, cs_code, cs_name, lastmodified) VALUES (9501, 'RT', 'Red Top', NOW())");
        s_.Scalar("INSERT IGNORE INTO teststatic (ts_id, ts_code, ts_name, ts_primarycontainer) VALUES (9501, 'GLU', 'Glucose', 9501)");
        s_.Scalar($"INSERT INTO orders (o_sid, o_testid, o_status) VALUES ({sid}, 9501, '{o_status_}')");
        Reload(kvPersistent.CONTAINER, kvPersistent.TEST);
        return sid;
    }

    public const string PrinterGuid = "{9f1e2d3c-4b5a-6978-8a9b-0c1d2e3f4a5b}";

    /// <summary>The file local report printer n_ writes to (off Windows a printer's name is the file it prints into).</summary>
    public static string PrinterFile(XLabSession s_, int n_ = 1) => Path.Combine(s_.Folder, "Report Printer " + n_);

    /// <summary>The text of the PDF that report printer n_ wrote last.</summary>
    public static string PrinterText(XLabSession s_, int n_ = 1)
    {
        using (var p = Process.Start(new ProcessStartInfo("pdftotext", $"\"{PrinterFile(s_, n_)}\" -") { UseShellExecute = false, RedirectStandardOutput = true }))
            return p.StandardOutput.ReadToEnd();
    }

    /// <summary>This workstation's client row (as its installer registers it), naming its local report printer.</summary>
    public static void Workstation(XLabSession s_)
    {
        QSCommonEnv.xLabGUID = "{4a8e7c1d-2b3f-4e5a-9c6d-7e8f9a0b1c2d}";
        s_.Scalar($"INSERT IGNORE INTO devices (dev_id, dev_alias, dev_name, dev_guid, dev_type, dev_status, dev_location, dev_facility) VALUES (9501, 'RPT1', '{PrinterFile(s_)}', '{PrinterGuid}', 7, 1, 1, 1)");
        s_.Scalar("INSERT IGNORE INTO reportprinters (rpd_id, rpd_devid, rpd_online) VALUES (9501, 9501, 1)");
        s_.Scalar($"INSERT IGNORE INTO xclient (xclient_id, xclient_guid, xclient_name, xclient_facility, xclient_printer) VALUES (9501, '{QSCommonEnv.xLabGUID}', 'WS1', 1, 'RPT1')");
        Reload(kvPersistent.DEVICES, kvPersistent.REPORT_PRINTERS);
    }

    /// <summary>A Red Top container of the sample that holds its orders, collected by the administrator, and the open cup of their tests (what receiving lists).</summary>
    public static void Container(XLabSession s_, int sid_, string contId_)
    {
        int idx = Convert.ToInt32(s_.Scalar($"INSERT INTO container (cont_id, cont_sid, cont_contid, cont_dtordered, cont_dtcollected, cont_bycollected) VALUES ('{contId_}', {sid_}, 9501, '2025-01-02 08:00:00', '2025-01-02 08:30:00', 1); SELECT LAST_INSERT_ID()"));
        s_.Scalar($"UPDATE orders SET o_containerid = {idx} WHERE o_sid = {sid_}");
        int cup = Convert.ToInt32(s_.Scalar($"INSERT INTO cups (cup_id, cup_sid, cup_status, cup_containerid) VALUES ('{contId_}', {sid_}, 'O', {idx}); SELECT LAST_INSERT_ID()"));
        s_.Scalar($"INSERT INTO ctests (ct_cup, ct_oid) SELECT {cup}, o_id FROM orders WHERE o_sid = {sid_}");
    }

    /// <summary>Reloads the client's caches of these tables, as it does when they change.</summary>
    public static void Reload(params kvPersistent[] tables_)
    {
        foreach (kvPersistent table in tables_)
            BuildPersistent.GetModelFunc(table)();
    }

    /// <summary>The open, visible form with this caption (a MessageBox too); waits up to 30 s.</summary>
    public static Form WaitForCaption(XLabSession s_, string caption_)
    {
        for (int i = 0; i < 300; i++)
        {
            Form form = s_.Run(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Text == caption_ && f != s_.Main));
            if (form != null) return form;
            System.Threading.Thread.Sleep(100);
        }
        throw new TimeoutException("No window " + caption_);
    }

    /// <summary>The first control under parent_ (at any depth) that matches.</summary>
    public static Control Find(Control parent_, Func<Control, bool> match_) =>
        parent_.Controls.Cast<Control>().Select(c => match_(c) ? c : Find(c, match_)).FirstOrDefault(c => c != null);

    public static void Until(Func<bool> done_)
    {
        for (int i = 0; !done_(); i++)
        {
            if (i > 300) throw new TimeoutException();
            System.Threading.Thread.Sleep(100);
        }
    }
}
