/*
 * xUnit tests that share the CommonLibDb collection fixture, so every test writes into the same
 * database and its rows stay there for the others. Each test seeds the rows it needs and opens a
 * dialog the way its caller does. Dialogs the test creates are run through Ui.ShowDialog, and
 * dialogs that the code under test opens itself are run through UiWait.OnDialog. The controls are
 * reached through their private fields by name and driven with simulated clicks and keys, and the
 * test asserts on what the dialog hands back and on what was written to the database.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using CommonLib;
using prineTia.Framework;
using xLabShared;
using Xunit;

/// <summary>The patient search, the output and label printer choices, the HL7 replace rule and
/// the unsaved-changes prompt, as their callers open them, against the test database.</summary>
[Collection("CommonLib")]
public class DialogTests
{
    private readonly CommonLibDb m_Db;

    public DialogTests(CommonLibDb db_)
    {
        m_Db = db_;
    }

    [Fact]
    public void FindPatient_drills_from_the_patient_clicked_to_its_one_sample_and_returns_it_for_editing()
    {
        // Two patients have last names starting with "Qui" and FP1003 does not, so the search
        // below should list only the two. The empty pt_mi is the reason the expected display name
        // ends in a space: "Quill" + "Ann" + "".
        m_Db.Exec("INSERT INTO patient (pt_mrn, pt_lname, pt_fname, pt_mi, pt_dob, pt_sex) VALUES"
            + " ('FP1001', 'Quill', 'Ann', '', '1970-01-01', 'F'), ('FP1002', 'Quill', 'Bob', '', '1971-01-01', 'M'), ('FP1003', 'Other', 'Ann', '', '1972-01-01', 'F')");
        m_Db.Exec("INSERT INTO visit (v_id, v_ptmrn, v_dtadmit) VALUES ('FPV1', 'FP1001', '2024-03-01 08:00:00')");
        int sid = m_Db.Insert("INSERT INTO samples (s_accno, s_visit, s_dtcollected) VALUES ('FPA1', 'FPV1', '2024-03-01 08:30:00')");
        m_Db.Exec("INSERT INTO teststatic (ts_id, ts_code, ts_name) VALUES (901, 'NA', 'Sodium')");
        // Test 901 ties the order to the name "Sodium", which the orders grid is expected to show
        // once the patient is clicked.
        m_Db.Exec($"INSERT INTO orders (o_sid, o_testid, o_status) VALUES ({sid}, 901, 'O')");

        // lastName is set before the dialog is shown, so the grid is already filled with the "Qui"
        // matches when the actions run.
        var dlg = new FindPatient(FindBy.Name, FindType.Add) { lastName = "Qui" };
        Ui.ShowDialog(dlg, () =>
        {
            var patients = Ui.Field<C1FlexGrid>(dlg, "fg_Patients");
            // The count of 3 is the header row plus the two Quill patients, and row 1 is the first
            // data row.
            Assert.Equal(3, patients.Rows.Count);
            Assert.Equal("Quill Ann ", patients[1, "Name"]);
            // The click on the patient row is what fills fg_Orders, so the assertion on the next
            // line depends on it.
            Ui.Click(patients, 1, patients.Cols["Name"].Index);
            Assert.Equal("Sodium", Ui.Field<C1FlexGrid>(dlg, "fg_Orders")[1, "Test Name"]);
            Button edit = Ui.Field<Button>(dlg, "btn_selectAccession");
            Assert.True(edit.Visible);
            edit.PerformClick();
        });
        Assert.Equal(intention.EditSample, dlg.selected_intention);
        Assert.Equal("FP1001", dlg.selected_Mrn);
        Assert.Equal("FPV1", dlg.selected_Visit);
        Assert.Equal("FPA1", dlg.selected_Accno);
        Assert.Equal(sid, dlg.selected_sid);
    }

    [Fact]
    public void Changing_the_output_lists_the_printers_and_faxes_and_puts_the_one_chosen_in_the_box()
    {
        // Each device also gets a row in reportprinters or faxes, and the grid below is expected
        // to list exactly these two.
        int printerDev = m_Db.Insert($"INSERT INTO devices (dev_name, dev_alias, dev_type) VALUES ('Laser 1', 'LZ1', {(int)kvDeviceType.ReportPrinter})");
        m_Db.Exec($"INSERT INTO reportprinters (rpd_devid) VALUES ({printerDev})");
        int faxDev = m_Db.Insert($"INSERT INTO devices (dev_name, dev_alias, dev_type) VALUES ('Fax 1', 'FX1', {(int)kvDeviceType.Fax})");
        m_Db.Exec($"INSERT INTO faxes (fax_devid) VALUES ({faxDev})");
        var box = new TextBox();

        // selectOutPutDevice opens dPrintDialog modally itself, so the actions have to run from
        // UiWait's timer while that call blocks.
        OutPutDevice chosen = UiWait.OnDialog<dPrintDialog, OutPutDevice>(
            () => new OutPutDeviceHelper().selectOutPutDevice(box, dPrintDialogType.CupReport),
            dlg =>
            {
                var grid = Ui.Field<C1FlexGrid>(dlg, "fg_device");
                // Row 0 is the header, so rows 1 and 2 are expected to be the printer and then the
                // fax.
                Assert.Equal(new[] { "Printer", "Fax" }, Enumerable.Range(1, grid.Rows.Count - 1).Select(r => (string)grid[r, "dTypeName"]));
                // Row 2 is the fax, which is why the asserts below expect the Fax type, faxDev and
                // "Fax 1".
                Ui.Click(grid, 2, grid.Cols["dName"].Index);
                Ui.Field<Button>(dlg, "btn_OK").PerformClick();
            });
        Assert.Equal(kvDeviceType.Fax, chosen.type);
        Assert.Equal(faxDev, chosen.devid);
        Assert.Equal("Fax 1", box.Text);
    }

    [Fact]
    public void The_output_for_charges_lists_the_charges_hosts_and_returns_the_one_chosen()
    {
        int chargesDev = m_Db.Insert($"INSERT INTO devices (dev_name, dev_alias, dev_type) VALUES ('Billing Host', 'BH1', {(int)kvDeviceType.OutboundCharges})");
        m_Db.Exec($"INSERT INTO hosts (host_devid, host_type) VALUES ({chargesDev}, {(int)HostType.Charges})");
        // The Sender host is there to be left out: only the charges host may appear for
        // HostCharges.
        int senderDev = m_Db.Insert($"INSERT INTO devices (dev_name, dev_alias, dev_type) VALUES ('Order Host', 'OH1', {(int)kvDeviceType.Sender})");
        m_Db.Exec($"INSERT INTO hosts (host_devid, host_type) VALUES ({senderDev}, {(int)HostType.Sender})");
        var box = new TextBox();

        OutPutDevice chosen = UiWait.OnDialog<dPrintDialog, OutPutDevice>(
            () => new OutPutDeviceHelper().selectOutPutDevice(box, dPrintDialogType.HostCharges),
            dlg =>
            {
                var grid = Ui.Field<C1FlexGrid>(dlg, "fg_device");
                Assert.Equal(new[] { "Billing Host" }, Enumerable.Range(1, grid.Rows.Count - 1).Select(r => (string)grid[r, "dName"]));
                Ui.Click(grid, 1, grid.Cols["dName"].Index);
                Ui.Field<Button>(dlg, "btn_OK").PerformClick();
            });
        Assert.Equal(kvDeviceType.OutboundCharges, chosen.type);
        Assert.Equal(chargesDev, chosen.devid);
        Assert.Equal("Billing Host", box.Text);
    }

    [Fact]
    public void dSelectPrinter_returns_the_label_printer_clicked_and_makes_it_the_workstation_default()
    {
        // A fresh GUID gives this test its own xclient row in the shared database, so the default
        // written by the dialog can be read back without clashing with other rows.
        GlobalData.Instance.xLabGUID = Guid.NewGuid().ToString();
        m_Db.Exec($"INSERT INTO xclient (xclient_guid, xclient_name) VALUES ('{GlobalData.Instance.xLabGUID}', 'WS1')");
        m_Db.Exec($"INSERT INTO devices (dev_name, dev_alias, dev_type, dev_guid) VALUES ('Zebra 1', 'LBL1', {(int)kvDeviceType.LabelPrinter}, 'g-1')");

        var dlg = new dSelectPrinter();
        Ui.ShowDialog(dlg, () =>
        {
            var grid = Ui.Field<C1FlexGrid>(dlg, "fg_list");
            Assert.Equal("LBL1", grid[1, "dev_alias"]);
            Ui.Click(grid, 1, grid.Cols["dev_name"].Index);
            Ui.Field<CheckBox>(dlg, "cb_MakeDefault").Checked = true;
            Ui.Field<Button>(dlg, "btn_ok").PerformClick();
        });
        Assert.Equal("LBL1", dlg.selectedPrinter.dev_alias.Get());
        // The readback confirms that ticking cb_MakeDefault stored the alias in the workstation's
        // row, not only in the returned printer.
        Assert.Equal("LBL1", new xClientHelper().readxClient(GlobalData.Instance.xLabGUID).xclient_labelprinter.Get());
    }

    [Fact]
    public void gb_replace_completes_the_segment_typed_and_hands_the_rule_to_its_host()
    {
        // "P" matches both PID and PV1, and the test expects the completion to give PID.
        m_Db.Exec("INSERT INTO hl7segments (segment) VALUES ('MSH'), ('PID'), ('PV1')");
        using (var form = new Form())
        {
            var rule = new gb_replace(true, "Replace", "7") { ruleGUID = "r-1" };
            form.Controls.Add(rule);
            // The form is shown so the rule's boxes are visible when Ui.Type focuses them.
            form.Show();
            UCEventArgs raised = null;
            // The handler keeps the event args, so the asserts can check the id "7" and the
            // ruleGUID given at construction.
            rule.btn_replace_click += (s, e) => raised = e;

            Ui.Type(rule.seg, "P");
            Assert.Equal("PID", rule.seg.Text);
            Ui.Type(rule.field, "5.1");
            Ui.Type(rule.value, "DOE");
            rule.button.PerformClick();

            Assert.Equal("7", raised.id);
            Assert.Equal("r-1", raised.ruleGuid);
            Assert.Equal(new[] { "PID", "5.1", "DOE" }, new[] { rule.seg.Text, rule.field.Text, rule.value.Text });
        }
    }

    [Fact]
    public void MsgBoxExit_answers_No_for_Dont_Save()
    {
        var box = new MsgBoxExit();
        // The button is found by its text inside the dialog's single FlowLayoutPanel; Single
        // throws if there is not exactly one panel or one matching button.
        Ui.ShowDialog(box, () => box.Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<Button>().Single(b => b.Text == "Don't Save").PerformClick());
        Assert.Equal(DialogResult.No, box.DialogResult);
    }
}
