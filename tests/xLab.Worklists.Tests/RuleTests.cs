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
    public void WestgardRulesCompareARunWithTheRunsBeforeIt()
    {
        // Control 9902 (mean 100, 2 SD 10) under 41S, 31S, R4S, 22S and 2of32S: three runs at +1 SD
        // nine and a half to eight days ago, then +3, -12 and +12 in the last day and a half.
        m_xLab.Scalar(@"
INSERT IGNORE INTO qcdef (qcd_id, qcd_qcmid, qcd_rsid, qcd_instid, qcd_wid, qcd_mean, qcd_2sd, qcd_dp, effectiveDate) VALUES (9902, 9902, 1, 1, 1, '100', '10', 1, '2020-01-01');
INSERT IGNORE INTO wgrules (wg_id, wg_code) VALUES (9901, '41S'), (9902, '31S'), (9903, 'R4S'), (9904, '22S'), (9905, '2Of32S');
INSERT IGNORE INTO qcwestgard (qcw_id, qcw_instid, qcw_qcmid, qcw_wgid) VALUES (9901, 1, 9902, 9901), (9902, 1, 9902, 9902), (9903, 1, 9902, 9903), (9904, 1, 9902, 9904), (9905, 1, 9902, 9905);
INSERT IGNORE INTO qcresults (qcr_id, qcr_qcmid, qcr_rsid, qcr_instid, qcr_dtrun, qcr_result, qcr_sd, qcr_status, qcr_user) VALUES
(9901, 9902, 1, 1, NOW() - INTERVAL 228 HOUR, '106', '6', 'A', 1), (9902, 9902, 1, 1, NOW() - INTERVAL 216 HOUR, '106', '6', 'A', 1),
(9903, 9902, 1, 1, NOW() - INTERVAL 192 HOUR, '106', '6', 'A', 1), (9904, 9902, 1, 1, NOW() - INTERVAL 36 HOUR, '103', '3', 'A', 1),
(9905, 9902, 1, 1, NOW() - INTERVAL 24 HOUR, '88', '-12', 'A', 1), (9906, 9902, 1, 1, NOW() - INTERVAL 1 HOUR, '112', '12', 'A', 1)");
        QcDefModel.ReadPersistent();
        var runs = QcResultsModel.readQCData(9902, 1, 1, DateTime.Now.AddDays(-10), DateTime.Now).qcdataList;
        // The third +1 SD run, after two more within two days, makes 31S; the last run, 2 SD high
        // right after one 2 SD low, makes R4S; no other run breaks a rule.
        Assert.Equal("||31S|||R4S", string.Join("|", runs.ConvertAll(r => r.qcr_wgviol)));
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
