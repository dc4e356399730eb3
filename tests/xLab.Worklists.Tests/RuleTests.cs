using System;
using System.Collections.Generic;
using xLab.Common;
using xLab.Enums;
using Xunit;

/// <summary>The rules the worklist's jobs rest on: reference ranges, delta ranges, calculations.</summary>
[Collection("xLab")]
public class RuleTests
{
    private readonly XLabSession m_xLab;

    public RuleTests(XLabSession xLab_)
    {
        m_xLab = xLab_;
        Ui.LoadWorklist(xLab_);
    }

    private static string Range(string value_)
    {
        var view = DResultsModel.CalculateReferenceRange(new RangeInfo { rsid = 1, value = value_, sex = "F", dob = new DateTime(1970, 5, 1), collected = DateTime.Now, facility = 1, deviceId = 1 });
        return view.rflag + "|" + view.rrString;
    }

    [Fact]
    public void ReferenceRangeFlagsTheLimits()
    {
        // Glucose 70-110, critical below 40 and above 400, for either sex; a limit itself is in range.
        Assert.Equal("|70 to 110", Range("70"));
        Assert.Equal("L|70 to 110", Range("69"));
        Assert.Equal("H|70 to 110", Range("111"));
        Assert.Equal("CL|40 to 400", Range("39"));
        Assert.Equal("CH|40 to 400", Range("401"));
        Assert.Equal("CL|40 to 400", Range("<30"));
        Assert.Equal("|", Range("abc"));
    }

    [Fact]
    public void ReferenceRangeOfThePatientsSpecies()
    {
        // Glucose of either sex: 70-110 for species 9201, 80-120 for species 9202.
        m_xLab.Scalar("INSERT IGNORE INTO resultstatic (rs_id, rs_code, rs_name, rs_type, rs_dp) VALUES (9201, 'SGLU', 'Glucose', 1, 0);"
            + " INSERT IGNORE INTO refrngnum (refrng_id, refrng_rsid, refrng_sex, refrng_species, refrng_agelow, refrng_agehigh, refrng_low, refrng_high) VALUES"
            + " (9201, 9201, 'U', 9201, 0, 1314000, 70, 110), (9202, 9201, 'U', 9202, 0, 1314000, 80, 120)");
        ResultsModel.ReadPersistent();
        ReferenceRangeModel.ReadPersistent();
        var view = DResultsModel.CalculateReferenceRange(new RangeInfo { rsid = 9201, value = "75", sex = "F", species = 9202, dob = new DateTime(1970, 5, 1), collected = DateTime.Now, facility = 1, deviceId = 1 });
        Assert.Equal("L|80 to 120", view.rflag + "|" + view.rrString);
    }

    [Fact]
    public void DeltaRangeSplitsValueAndModifier()
    {
        Assert.Equal(5m, "5%".FromDeltaRange().Value);
        Assert.Equal("%", "5%".FromDeltaRange().Modifier);
        Assert.Equal(2.5m, " 2.5 ".FromDeltaRange().Value);
        Assert.Equal("", "2.5".FromDeltaRange().Modifier);
        Assert.Null("".FromDeltaRange().Value);
    }

    [Fact]
    public void CalculationNeedsNumericResults()
    {
        var sample = new SampleDto();
        sample.resultList.Add(new DResultDto { r_rsid = 1, r_raw = "250", r_status = "V" });
        var na = new DResultDto { r_rsid = 2, r_raw = "125", r_status = "S" };
        sample.resultList.Add(na);
        Func<CALCRESULTS> calc = () =>
        {
            var ratio = new CALCRESULTS { calc = "Result('GLU')/Result('NA')", neededResults = new List<int> { 1, 2 } };
            new Functions(1).doCalculation(new PatientDto(), new VisitDto(), sample, ratio);
            return ratio;
        };
        Assert.Equal("2", calc().result);
        na.r_raw = "abc";
        Assert.Equal("CNC", calc().result);
        na.r_status = "O";
        Assert.False(calc().isCalculated);
    }
}
