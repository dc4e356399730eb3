/*
 * Checks three label-side paths against the shared "db" fixture: label scripts turned into ZPL by
 * Labels.CreateZplLabel, the printer choice Labels.PrintLabel makes from the QSCommonEnv
 * workstation settings, and requisitions rendered by Render. LabelsFor builds the patient, sample
 * and label in memory only, and the script is the one thing each label test varies. The
 * requisition tests read the rendered PDF as ASCII, so the texts they assert must appear as plain
 * strings in the bytes. They also rely on the insurers, relationships and portal client that
 * LabelsDb inserts.
 */
using System;
using System.IO;
using System.Text;
using xLab.Common;
using xLab.Labels;
using xLab.Requisition;
using Xunit;

[Collection("db")]
public class RuleTests
{
    private readonly LabelsDb m_Db;

    public RuleTests(LabelsDb db_)
    {
        m_Db = db_;
    }

    /// <summary>
    /// The sample's accession number and the container's cup_id are both 4711, so LabNo and
    /// Container print the same digits. The test list is empty, and the visit is a bare VisitDto.
    /// </summary>
    private static Labels LabelsFor(out LabelsToPrint label_, string script_)
    {
        var patient = new PatientDto { pt_mrn = "MRN-1", pt_lname = "Doe", pt_fname = "Jane", pt_dob = new DateTime(1970, 5, 6), pt_sex = "F" };
        var sample = new SampleDto { s_accno = "4711" };
        label_ = new LabelsToPrint
        {
            oLabelScript = new LabelScriptDto { lbl_script = script_ },
            oContainer = new ContainerLabelDto { cup_id = "4711", cs_code = "RED" },
            oInstrument = new InstrumentDto { inst_referenceby = WorkstationRefBy.Code },
            oTestlist = new System.Collections.Generic.List<string>()
        };
        return new Labels(patient, new VisitDto(), sample);
    }

    [Fact]
    public void ScriptLaysOutTheLabel()
    {
        // Comments, label home, font size (12 pt = 33 dots), a blank line, zero and space
        // fill, a bar width used by one barcode only.
        const string script = "SetHome(20,10)\n/* two lines\n of comment */\nPatName(7,'PLNFI') ' ' DOB() // name\nSetFontSize(12)\n"
            + "LabNo(8,'RJZF') ' ' Container(6,'RJSF')\n\nSetBarCodeWidth(3)\nBarCode(LabNo(8,'LJ'),'BC128')\nBarCode(Pid(),'BC39',30)";
        LabelsToPrint label;
        vFunctionArgs args;
        // args comes back even on success; ErrorTxt stays null unless the script fails.
        string zpl = LabelsFor(out label, script).CreateZplLabel(eLabelCreateType.Creation, label, out args);

        Assert.Null(args.ErrorTxt);
        // The y offsets trace the line height. The first line sits at 5 in the default 22 dots.
        // The next is at 27 (5 + 22), then 60 (27 + 33 after SetFontSize(12)), and the blank line
        // moves the next to 93. Both barcodes sit at 93. LabNo(8,'RJZF') gives 00004711.
        // Container(6,'RJSF') gives "  4711", which joins the ' ' literal to make three spaces.
        // ^BY3 applies to the first barcode only, and the second falls back to ^BY2.
        Assert.Equal("^XA\n^LH20,10\n^FO10,5^A0,22,22^FDDoe,J 05/06/1970^FS\n^FO10,27^A0,33,33^FD00004711   4711^FS\n^FO10,60^A0,33,33^FD^FS\n"
            + "^FO10,93^BY3,3.0^BCN,50,Y^FD4711^FS\n^FO10,93^BY2,3.0^B3N,N,30,Y^FDMRN-1^FS\n^XZ\n", zpl.Replace("\r", ""));
    }

    /// <summary>Script text after a block comment's close, or before its open, is printed; an open
    /// marker inside the comment is part of it.</summary>
    [Theory]
    [InlineData("/* two lines\n of comment */ Sex()")]
    [InlineData("Sex() /* two lines\n of comment */")]
    [InlineData("Sex() /* two lines\n of /* comment */")]
    public void TextBesideABlockCommentIsPrinted(string script_)
    {
        LabelsToPrint label;
        vFunctionArgs args;
        string zpl = LabelsFor(out label, script_).CreateZplLabel(eLabelCreateType.Creation, label, out args);

        Assert.Null(args.ErrorTxt);
        // Whatever the comment's position, only Sex() is printed: one line, "F", at the default
        // offset and font.
        Assert.Equal("^XA\n^FO10,5^A0,22,22^FDF^FS\n^XZ\n", zpl.Replace("\r", ""));
    }

    [Theory]
    [InlineData("PatName(7,'PLNFI'", "Unbalanced Parens': PatName(7,'PLNFI'")]
    [InlineData("Sex() 'F", "You are missing a Closing ': Sex() 'F")]
    [InlineData("Tube() Weight()", "Weight Unknown Function!")]
    [InlineData("PatName(7,'FN')", "FN Parameter two is not a valid Keyword")]
    public void ScriptErrorsStopTheLabel(string script_, string error_)
    {
        LabelsToPrint label;
        vFunctionArgs args;
        // On a script error no ZPL is returned at all, and ErrorTxt names the offending text or
        // token.
        Assert.Null(LabelsFor(out label, script_).CreateZplLabel(eLabelCreateType.Creation, label, out args));
        Assert.Equal(error_, args.ErrorTxt);
    }

    [Fact]
    public void LabelPrinterFollowsTheWorkstation()
    {
        var labels = new Labels();
        try
        {
            // Flags of 0 stop PrintLabel before any printer lookup.
            QSCommonEnv.xClientFlags = 0;
            Assert.Equal("Label Printer not used by this Workstation", labels.PrintLabel("^XA^XZ"));
            QSCommonEnv.xClientFlags = QSCommonEnv.XLABELS;
            // LBL9 matches no dev_alias that LabelsDb inserts, so no printer is found.
            QSCommonEnv.xClientLabelPrinter = "LBL9";
            Assert.Equal("No label printer found", labels.PrintLabel("^XA^XZ"));
        }
        finally
        {
            // The finally puts back LabelsDb's workstation settings, because later tests in the
            // collection print to LBL1.
            QSCommonEnv.xClientFlags = QSCommonEnv.XLABELS;
            QSCommonEnv.xClientLabelPrinter = "LBL1";
        }
    }

    [Fact]
    public void RequisitionCarriesBothInsurersAndTheLiveTestsOfEachContainer()
    {
        var patient = new PatientDto { pt_mrn = "MRN-2", pt_lname = "Roe", pt_fname = "Ann" };
        SampleDto sample = SampleModel.AddNewSample(VisitModel.AddNewVisit(patient));
        sample.s_accno = "4713";
        // AddNewVisit gives the patient the visit whose insurance is filled in here. Insurer ids 1
        // and 2 and relationship ids 91 and 92 are rows that LabelsDb seeds.
        VisitInsuranceDto ins = patient.Visits[0].insurance;
        ins.vins_pinsurance = 1; ins.vins_ppolicy = "P-1"; ins.vins_pgroup = "PG"; ins.vins_pplancode = "PPC"; ins.vins_prelationship = 91;
        ins.vins_sinsurance = 2; ins.vins_spolicy = "S-2"; ins.vins_sgroup = "SG"; ins.vins_splancode = "SPC"; ins.vins_srelationship = 92;
        ins.vins_pfname = "Al"; ins.vins_plname = "Bo"; ins.vins_sfname = "Cy"; ins.vins_slname = "Di";
        sample.SampleOrders.Add(new OrderDto { o_containerid = 10, o_status = "O", cs_name = "Red top", ts_name = "Iron", ts_code = "FE" });
        // Status "D" marks this order deleted; its container 11 and test must not appear.
        sample.SampleOrders.Add(new OrderDto { o_containerid = 11, o_status = "D", cs_name = "Blue top", ts_name = "Ferritin", ts_code = "FERR" });
        sample.SampleOrders.Add(new OrderDto { o_containerid = 12, o_status = "O", cs_name = "Gold top", ts_name = "Zinc", ts_code = "ZN" });
        // This is a second order on container 10, so one container carries two tests.
        sample.SampleOrders.Add(new OrderDto { o_containerid = 10, o_status = "O", cs_name = "Red top", ts_name = "Copper", ts_code = "CU" });

        string text;
        using (var pdf = new MemoryStream())
        {
            // "100" is the ClientId of the xportalclient row that LabelsDb inserts.
            Render.RenderRequisition("100", "Requisition.rpt", patient).CopyTo(pdf);
            text = Encoding.ASCII.GetString(pdf.ToArray());
        }
        // Each insurer with its own policy, group, plan, insured name and relationship.
        foreach (string value in new[] { "P-1", "PG", "PPC", "Al", "Bo", "SELF", "S-2", "SG", "SPC", "Cy", "Di", "SPOUSE" })
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(text, "\\b" + value + "\\b"));
        // Containers are numbered in order of first use; a deleted order's container and test drop out.
        Assert.Contains("1 | 1 | Red top", text);
        // Gold top is numbered 2 because the deleted Blue top container is left out before
        // numbering.
        Assert.Contains("2 | 1 | Gold top", text);
        Assert.Contains("1 | Copper | CU", text);
        Assert.Contains("2 | Zinc | ZN", text);
        Assert.DoesNotContain("Blue top", text);
        Assert.DoesNotContain("Ferritin", text);
    }

    /// <summary>Issue 98 find 79: the fixed sample requisition fills the data set's own container table.</summary>
    [Fact]
    public void DebugRequisitionListsItsSampleContainersAndMedications()
    {
        string text;
        using (var pdf = new MemoryStream())
        {
            // Debug renders without the database rows the other test builds.
            Render.Debug().CopyTo(pdf);
            text = Encoding.ASCII.GetString(pdf.ToArray());
        }
        Assert.Contains("1 | 1 | Cont1", text);
        Assert.Contains("2 | 1 | Cont2", text);
        Assert.Contains("2 | Name2 | Code2", text);
        Assert.Contains("Abilify", text);
    }
}
