// Stand-in for the LORVOLIX service, xLab's side of the web portal (not in the repo). It serves on
// 127.0.0.1 ("urls" in appsettings.json) the endpoints the portal's LorvolixHttpClient posts to:
// a new or changed order of a patient is copied from the client's portal database into xLab's
// patient, visit, visitins, samples, orders and xsamptoicd tables; a cancelled order is cancelled
// there; a new insurer is copied to xLab's insurance table; the containers and labels of samples
// are read from xLab, and a collected container is marked collected there. Every call must carry
// the X-LORVOLIX-TOKEN header the portal makes: base64 of "clientId:password", matching the
// client's row of the portal's lorvolix_credentials.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Dapper;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using MySqlConnector;

var app = WebApplication.CreateBuilder(args).Build();
var cfg = app.Configuration;
MySqlConnection XLab() => new(cfg["ApiDb:xlab:cn"]);

app.MapPost("patients/create", (HttpRequest req) => Serve(req, CopyOrder));
app.MapPost("patients/update", (HttpRequest req) => Serve(req, CopyOrder));
app.MapPost("patients/order/cancel", (HttpRequest req) => Serve(req, CancelOrder));
app.MapPost("insurance/create", (HttpRequest req) => Serve(req, CopyInsurance));
app.MapPost("sample/containers/list", (HttpRequest req) => Serve(req, ListContainers));
app.MapPost("sample/containers/update", (HttpRequest req) => Serve(req, UpdateContainers));
app.MapPost("sample/labels/list", (HttpRequest req) => Serve(req, ListLabels));
app.Run();

// Checks the token, opens the client's portal database (portal.clients.db_name) and runs the
// work; its answer, or {success:true}, is the response.
async Task<IResult> Serve(HttpRequest req_, Func<Client, JsonNode, Task<object>> work_)
{
    string[] token;
    try { token = Encoding.UTF8.GetString(Convert.FromBase64String(req_.Headers["X-LORVOLIX-TOKEN"].ToString())).Split(':', 2); }
    catch (FormatException) { token = new string[0]; }
    if (token.Length != 2)
        return Results.Unauthorized();

    var portalCn = new MySqlConnectionStringBuilder(cfg["ApiDb:portal:cn"]);
    using var portal = new MySqlConnection(portalCn.ConnectionString);
    var client = await portal.QueryFirstOrDefaultAsync<(string uid, string db)>(@"
SELECT cli.`client_uid`, cli.`db_name`
FROM `clients` cli INNER JOIN `lorvolix_credentials` crd ON crd.`client_idx` = cli.`idx`
WHERE cli.`client_id` = @id AND crd.`password` = @password", new { id = token[0], password = token[1] });
    if (client.db == null)
        return Results.Unauthorized();

    portalCn.Database = client.db;
    using var clientDb = new MySqlConnection(portalCn.ConnectionString);
    var body = await JsonNode.ParseAsync(req_.Body);
    return Results.Json(await work_(new Client(token[0], client.uid, clientDb), body) ?? new { success = true });
}

async Task<IDictionary<string, object>> Row(MySqlConnection db_, string sql_, object id_)
    => (IDictionary<string, object>)await db_.QueryFirstOrDefaultAsync(sql_, new { id = id_ });

// Updates the row whose key column holds the key's value, or inserts one.
async Task Upsert(MySqlConnection db_, MySqlTransaction txn_, string table_, Dictionary<string, object> values_)
{
    var key = values_.Keys.First();
    var exists = await db_.ExecuteScalarAsync<int>($"SELECT COUNT(*) FROM `{table_}` WHERE `{key}` = @{key}", values_, txn_) > 0;
    var sql = exists
        ? $"UPDATE `{table_}` SET {string.Join(", ", values_.Keys.Skip(1).Select(k => $"`{k}` = @{k}"))} WHERE `{key}` = @{key}"
        : $"INSERT INTO `{table_}` ({string.Join(", ", values_.Keys.Select(k => $"`{k}`"))}) VALUES ({string.Join(", ", values_.Keys.Select(k => "@" + k))})";
    await db_.ExecuteAsync(sql, values_, txn_);
}

// patients/create {client_id, patient_id, visit_id, sample_id} and patients/update {ClientId, id,
// visitId, sampleId}: the patient, its visit with insurance, and the sample with its test orders
// (tests matched on their code) and ICDs.
async Task<object> CopyOrder(Client client_, JsonNode body_)
{
    int Id(string name_, string other_) => (body_?[name_] ?? body_?[other_])?.GetValue<int>() ?? 0;
    var db = client_.Db;
    var p = await Row(db, "SELECT * FROM `patient` WHERE `Patient_id` = @id", Id("patient_id", "id"))
        ?? throw new InvalidOperationException("No such patient");
    var v = await Row(db, "SELECT * FROM `visit` WHERE `Idx` = @id", Id("visit_id", "visitId"));
    var s = await Row(db, "SELECT * FROM `sample` WHERE `Sid` = @id", Id("sample_id", "sampleId"));

    using var xlab = XLab();
    await xlab.OpenAsync();
    using var txn = await xlab.BeginTransactionAsync();
    async Task<int?> XId(string sql_, object code_) => code_ == null ? null : await xlab.ExecuteScalarAsync<int?>(sql_, new { code = code_ }, txn);
    Task<int?> Relationship(object code_) => XId("SELECT `rel_id` FROM `relationships` WHERE `rel_code` = @code", code_);
    decimal? Dec(object value_) => decimal.TryParse(value_ as string, out var d) ? d : null;

    await Upsert(xlab, txn, "patient", new()
    {
        ["pt_mrn"] = p["Patient_mrn"], ["pt_ssn"] = p["Patient_ssn"], ["pt_dob"] = p["Patient_dob"], ["pt_sex"] = p["Patient_sex"],
        ["pt_maidenname"] = p["Patient_maiden"], ["pt_lname"] = p["Patient_lname"], ["pt_fname"] = p["Patient_fname"], ["pt_mi"] = p["Patient_initial"],
        ["pt_race"] = await XId("SELECT `sr_idx` FROM `racestatic` WHERE `sr_code` = @code", p["Patient_race"]),
        ["pt_ethnicgroup"] = await XId("SELECT `e_idx` FROM `ethnicgroup` WHERE `e_code` = @code", p["Patient_ethnicity"]),
        ["pt_addr1"] = p["Addr1"], ["pt_addr2"] = p["Addr2"], ["pt_city"] = p["City"], ["pt_state"] = p["State"], ["pt_zip"] = p["Zip"],
        ["pt_country"] = p["Country"], ["pt_hphone"] = p["Homephone"], ["pt_wphone"] = p["Workphone"], ["pt_cell"] = p["Cellphone"],
        ["pt_email"] = p["Email"], ["pt_city2"] = p["Island"],
    });
    if (v != null)
    {
        await Upsert(xlab, txn, "visit", new()
        {
            ["v_id"] = v["Visitid"], ["v_ptmrn"] = p["Patient_mrn"], ["v_dtadmit"] = v["Admitdatetime"], ["v_room"] = v["Room"], ["v_ward"] = v["Ward"],
            ["v_heightunits"] = v["HeightUnits"], ["v_height"] = Dec(v["Height"]), ["v_weightunits"] = v["WeightUnits"], ["v_weight"] = Dec(v["Weight"]),
            ["v_billtype"] = v["BillingCode"],
        });
        var vi = await Row(db, "SELECT * FROM `visitinsurance` WHERE `visit` = @id", v["Idx"]);
        if (vi != null)
        {
            await Upsert(xlab, txn, "visitins", new()
            {
                ["vins_vid"] = v["Visitid"], ["vins_glname"] = vi["glastname"], ["vins_gfname"] = vi["gfirstname"], ["vins_gmi"] = vi["gmi"],
                ["vins_gaddr1"] = vi["gaddr1"], ["vins_gaddr2"] = vi["gaddr2"], ["vins_gcity"] = vi["gcity"], ["vins_gstate"] = vi["gstate"],
                ["vins_gzip"] = vi["gzip"], ["vins_grelationship"] = await Relationship(vi["grelationship"]), ["vins_workmanscomp"] = vi["workmanscomp"],
                ["vins_pinsurance"] = vi["pinsid"], ["vins_pgroup"] = vi["pgroupnumber"], ["vins_pplancode"] = vi["pplancode"], ["vins_ppolicy"] = vi["ppolicynumber"],
                ["vins_pfname"] = vi["pfirstname"], ["vins_plname"] = vi["plastname"], ["vins_pmi"] = vi["pmi"], ["vins_prelationship"] = await Relationship(vi["prelationship"]),
                ["vins_sinsurance"] = vi["sinsid"], ["vins_sgroup"] = vi["sgroupnumber"], ["vins_splancode"] = vi["splancode"], ["vins_spolicy"] = vi["spolicynumber"],
                ["vins_sfname"] = vi["sfirstname"], ["vins_slname"] = vi["slastname"], ["vins_smi"] = vi["smi"], ["vins_srelationship"] = await Relationship(vi["srelationship"]),
            });
        }
    }
    if (s != null)
    {
        var physicianCode = await db.ExecuteScalarAsync<string>("SELECT `Physician_code` FROM `physicians` WHERE `Physician_id` = @id", new { id = s["Ordering_provider"] });
        await Upsert(xlab, txn, "samples", new()
        {
            ["s_accno"] = s["Sample_id"], ["s_visit"] = s["visit_rn"], ["s_status"] = s["Status"], ["s_placersample"] = s["Placer"],
            ["s_fillersample"] = s["Filler"], ["s_fasting"] = s["Fasting"], ["s_dtordered"] = s["Dtordered"], ["s_dtcollected"] = s["Dtcollected"],
            ["s_clientUid"] = client_.Uid, ["s_orderphysician"] = await XId("SELECT `doc_id` FROM `physicians` WHERE `doc_code` = @code", physicianCode),
        });
        var sid = await xlab.ExecuteScalarAsync<int>("SELECT `s_id` FROM `samples` WHERE `s_accno` = @accno", new { accno = s["Sample_id"] }, txn);
        var orders = await db.QueryAsync<(int orderId, string code, string status, string priority, DateTime? ordered)>(@"
SELECT o.`order_id`, t.`ts_code`, o.`status`, o.`priority`, o.`requested_timestamp`
FROM `orders` o INNER JOIN `systests` t ON t.`ts_id` = o.`test`
WHERE o.`sample_sid` = @id", new { id = s["Sid"] });
        foreach (var o in orders)
        {
            var testId = await XId("SELECT `ts_id` FROM `teststatic` WHERE `ts_code` = @code", o.code)
                ?? throw new InvalidOperationException($"Test '{o.code}' is not in xLab");
            if (await xlab.ExecuteScalarAsync<int>("SELECT COUNT(*) FROM `orders` WHERE `o_sid` = @sid AND `o_testid` = @testId", new { sid, testId }, txn) == 0)
                await xlab.ExecuteAsync(@"
INSERT INTO `orders` (`o_sid`, `o_vid`, `o_testid`, `o_status`, `o_priority`, `o_dtordered`, `o_placer`)
VALUES (@sid, @vid, @testId, @status, @priority, @ordered, @placer)",
                    new { sid, vid = s["visit_rn"], testId, o.status, o.priority, o.ordered, placer = o.orderId.ToString() }, txn);
        }
        var icds = await db.QueryAsync<string>(@"
SELECT DISTINCT i.`Code` FROM `order_icd` oi INNER JOIN `icd` i ON i.`Idx` = oi.`icd_idx` WHERE oi.`sid` = @id", new { id = s["Sid"] });
        await xlab.ExecuteAsync("DELETE FROM `xsamptoicd` WHERE `x_sid` = @sid", new { sid }, txn);
        var seq = 0;
        foreach (var icd in icds)
            await xlab.ExecuteAsync("INSERT INTO `xsamptoicd` (`x_sid`, `x_icd`, `x_seq`) VALUES (@sid, @icd, @seq)", new { sid, icd, seq = ++seq }, txn);
    }
    await txn.CommitAsync();
    return null;
}

// patients/order/cancel {sample_rn}: the sample and its test orders get status X.
async Task<object> CancelOrder(Client client_, JsonNode body_)
{
    using var xlab = XLab();
    await xlab.ExecuteAsync(@"
UPDATE `samples` s LEFT JOIN `orders` o ON o.`o_sid` = s.`s_id`
SET s.`s_status` = 'X', o.`o_status` = 'X'
WHERE s.`s_accno` = @accno", new { accno = body_?["sample_rn"]?.GetValue<string>() });
    return null;
}

// insurance/create {clientId, index}: the client's insurer of that index, added to xLab (or
// updated there when xLab has one of that name).
async Task<object> CopyInsurance(Client client_, JsonNode body_)
{
    var ins = await Row(client_.Db, "SELECT * FROM `insurance` WHERE `Idx` = @id", body_?["index"]?.GetValue<int>())
        ?? throw new InvalidOperationException("No such insurance");
    using var xlab = XLab();
    await xlab.OpenAsync();
    using var txn = await xlab.BeginTransactionAsync();
    await Upsert(xlab, txn, "insurance", new()
    {
        ["ins_name"] = ins["Name"], ["ins_addr1"] = ins["Addr1"], ["ins_addr2"] = ins["Addr2"], ["ins_city"] = ins["City"], ["ins_state"] = ins["State"],
        ["ins_zip"] = ins["Zip"], ["ins_phone"] = ins["Phone"], ["ins_fax"] = ins["Fax"], ["ins_contact"] = ins["Contact"], ["ins_carriercode"] = ins["CarrierCode"],
    });
    await txn.CommitAsync();
    return null;
}

// The open (O) test orders of the accessions, one container per container id of the orders.
async Task<IEnumerable<(string accno, int container, string codes, string name)>> OpenContainers(IEnumerable<string> accnos_)
{
    using var xlab = XLab();
    return await xlab.QueryAsync<(string, int, string, string)>(@"
SELECT s.`s_accno`, COALESCE(o.`o_containerid`, 0) AS container, GROUP_CONCAT(t.`ts_code` ORDER BY t.`ts_code`) AS codes,
    MAX(CONCAT_WS(', ', p.`pt_lname`, p.`pt_fname`)) AS name
FROM `samples` s
INNER JOIN `orders` o ON o.`o_sid` = s.`s_id`
INNER JOIN `teststatic` t ON t.`ts_id` = o.`o_testid`
LEFT JOIN `visit` v ON v.`v_id` = s.`s_visit`
LEFT JOIN `patient` p ON p.`pt_mrn` = v.`v_ptmrn`
WHERE s.`s_accno` IN @accnos AND o.`o_status` = 'O'
GROUP BY s.`s_accno`, container", new { accnos = accnos_.ToArray() });
}

// sample/containers/list {client_id, accessions[]}: the containers still to collect.
async Task<object> ListContainers(Client client_, JsonNode body_)
{
    var accnos = body_?["accessions"]?.AsArray().Select(a => a.GetValue<string>()).ToArray() ?? new string[0];
    if (accnos.Length == 0)
        return new object[0];
    return (await OpenContainers(accnos)).Select(c => new
    {
        sample_rn = c.accno,
        container_id = c.container.ToString(),
        container_name = "Container " + c.container,
        site_required = false,
        sites = new object[0],
        tests = c.codes.Split(',').Select(code => new { test_code = code, auto_receive = false }),
    }).ToList();
}

// sample/labels/list {sample_rn}: one label line per container still to collect.
async Task<object> ListLabels(Client client_, JsonNode body_)
{
    var accno = body_?["sample_rn"]?.GetValue<string>();
    return (await OpenContainers(new[] { accno })).Select(c => $"{c.accno} {c.name} {c.codes}").ToList();
}

// sample/containers/update {client_id, sample_rn, containers[]}: a collected container's open test
// orders, and the sample, are marked collected at its collection time.
async Task<object> UpdateContainers(Client client_, JsonNode body_)
{
    var accno = body_?["sample_rn"]?.GetValue<string>();
    using var xlab = XLab();
    foreach (var container in body_?["containers"]?.AsArray() ?? new JsonArray())
    {
        if (container?["collected"]?.GetValue<bool>() != true)
            continue;
        await xlab.ExecuteAsync(@"
UPDATE `orders` o INNER JOIN `samples` s ON s.`s_id` = o.`o_sid`
SET o.`o_collected` = 1, o.`o_dtcollected` = @dt, o.`o_status` = 'C', s.`s_collected` = 1, s.`s_dtcollected` = @dt
WHERE s.`s_accno` = @accno AND COALESCE(o.`o_containerid`, 0) = @container AND o.`o_status` = 'O'",
            new { accno, dt = container["dt_collected"]?.GetValue<DateTime>(), container = int.Parse(container["container_id"]?.GetValue<string>() ?? "0") });
    }
    return null;
}

record Client(string Id, string Uid, MySqlConnection Db);
