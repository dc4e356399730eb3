using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MySqlConnector;
using Xunit;

/// <summary>The tests' own xLab database, made by db/load.sh, and the xQueryClient.xml pointing at it.</summary>
public sealed class TallaVikDb : IDisposable
{
    public readonly string Name = "test_tallavik_" + Guid.NewGuid().ToString("N").Substring(0, 12);
    public readonly string Folder = Path.Combine(Path.GetTempPath(), "tallavik-tests-" + Guid.NewGuid().ToString("N"));

    public TallaVikDb()
    {
        TestDatabase.Load(Name, Folder);
    }

    public object Scalar(string sql)
    {
        using (var cn = new MySqlConnection("server=127.0.0.1;uid=xlab;pwd=xlab;database=" + Name))
        using (var cmd = new MySqlCommand(sql, cn))
        {
            cn.Open();
            return cmd.ExecuteScalar();
        }
    }

    public void Dispose()
    {
        Scalar("DROP DATABASE " + Name);
        Directory.Delete(Folder, true);
    }
}

/// <summary>
/// Runs TallaVik's form as its Main does, on the test's thread; the CSV is picked in the form's
/// own Browse dialog and imported with its Import button.
/// </summary>
public class TallaVikTests : IClassFixture<TallaVikDb>
{
    readonly TallaVikDb m_db;

    public TallaVikTests(TallaVikDb db_) { m_db = db_; }

    static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => All(x).Prepend(x));

    void Import(params string[] rows)
    {
        string csv = Path.Combine(m_db.Folder, Guid.NewGuid().ToString("N") + ".csv");
        File.WriteAllLines(csv, new[] { "Location,APU,Last,First,NPI" }.Concat(rows));
        using (var form = new TallaVik.MeldeTec())
        using (var timer = new Timer { Interval = 200 })
        {
            form.Show();
            // Fills the file name into the open dialog once it shows, and presses its Open button.
            timer.Tick += (s, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != form && f.Visible);
                if (dialog == null) return;
                timer.Stop();
                All(dialog).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = csv;
                ((Button)dialog.AcceptButton).PerformClick();
            };
            timer.Start();
            ((Button)form.Controls.Find("btn_BrowseCsv", true)[0]).PerformClick();
            ((Button)form.Controls.Find("btn_ImportCsv", true)[0]).PerformClick();
            Assert.Equal("Import Complete", form.Controls.Find("lbl_Reading", true)[0].Text);
        }
    }

    string Linked(string npi) => (string)m_db.Scalar("SELECT GROUP_CONCAT(CONCAT_WS(' ', doc_lname, doc_fname, loc_code, loc_name) ORDER BY loc_code) FROM physicians JOIN phytolocs ON docid = doc_id JOIN locations ON loc_id = locId WHERE doc_upin = '" + npi + "'");

    [Fact]
    public void Imports_the_locations_physicians_and_their_links()
    {
        Import("North Clinic,N100,Smith,Anna,1111111111", "South Clinic,S200,Jones,Bob,2222222222");
        Assert.Equal("Smith Anna N100 North Clinic", Linked("1111111111"));
        Assert.Equal("Jones Bob S200 South Clinic", Linked("2222222222"));
    }

    [Fact]
    public void A_doctor_on_two_rows_is_imported_once_with_a_link_to_each_location()
    {
        Import("Hill Clinic,H700,Black,Gus,7777777777", "Bay Clinic,B800,Black,Gus,7777777777", "Bay Clinic,B800,Brown,Hal,8888888888");
        Assert.Equal("Black Gus B800 Bay Clinic,Black Gus H700 Hill Clinic", Linked("7777777777"));
        Assert.Equal("Brown Hal B800 Bay Clinic", Linked("8888888888"));
    }

    /// <summary>The code skips a row whose location code or NPI is blank: nothing of it is saved.</summary>
    [Fact]
    public void A_row_without_location_code_and_npi_is_refused()
    {
        Import("East Clinic,,Brown,Carl,", "West Clinic,W400,White,Dana,4444444444");
        Assert.Equal(0L, m_db.Scalar("SELECT COUNT(*) FROM locations WHERE loc_name = 'East Clinic'"));
        Assert.Equal(0L, m_db.Scalar("SELECT COUNT(*) FROM physicians WHERE doc_lname = 'Brown'"));
        Assert.Equal("White Dana W400 West Clinic", Linked("4444444444"));
    }

    /// <summary>A doctor without a location code is saved without a link; a short row is skipped.</summary>
    [Fact]
    public void A_doctor_without_location_code_is_imported_without_link_and_a_short_row_is_skipped()
    {
        Import("East Clinic,,Gray,Eve,5555555555", "Short,Row", "Lake Clinic,L600,Green,Finn,6666666666");
        Assert.Equal(1L, m_db.Scalar("SELECT COUNT(*) FROM physicians WHERE doc_upin = '5555555555'"));
        Assert.Null(m_db.Scalar("SELECT docid FROM phytolocs JOIN physicians ON docid = doc_id WHERE doc_upin = '5555555555'"));
        Assert.Equal("Green Finn L600 Lake Clinic", Linked("6666666666"));
    }
}
