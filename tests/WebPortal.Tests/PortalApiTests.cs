/*
 * Exercises the portal's HTTP API through the shared PortalHost. Each test sends JSON with
 * host.Post or host.Get, which hand back the status and the parsed body, and then checks the
 * answer's fields. Where a write must reach storage, the test opens the portal's database with
 * host.Client() or the lab database with host.XLab() and queries it with Dapper, or seeds rows
 * there first. Unique adds a random suffix to codes and names, so lookups that need exactly one
 * row through Single find only the row that test made. Order builds the body that orders/save
 * takes, and Inbox finds a saved sample by its accession.
 */
using System;
using System.Linq;
using System.Net;
using Dapper;
using Newtonsoft.Json.Linq;
using Xunit;

namespace WebPortal.Tests
{
    /// <summary>
    /// xUnit runs the tests of one collection one after another and gives them the same fixture. So
    /// a test that changes a shared setting, such as require_icd below, does not run alongside
    /// another test of this class, but it must set the setting back for the tests that follow.
    /// </summary>
    [Collection("portal")]
    public class PortalApiTests
    {
        /// <summary>
        /// Shared by every test in the collection; it gives the base address, the request helpers
        /// and both database connections used below.
        /// </summary>
        readonly PortalHost host;

        public PortalApiTests(PortalHost host_) { host = host_; }

        /// <summary>
        /// Appends the first six hex digits of a new GUID in the 32-digit "N" format, so
        /// Unique("D") gives "D" plus six characters, seven in all.
        /// </summary>
        static string Unique(string prefix_) => prefix_ + Guid.NewGuid().ToString("N").Substring(0, 6);

        /// <summary>
        /// lastName_ fills both the patient's and the guarantor's last name, so the visit's
        /// insurance can be checked by it. The MRN, visit id and accession are sent as
        /// "&lt;AUTO&gt;", and the save answers with values for them, the accession starting with
        /// "W". tests_ becomes SampleTestOrders as given, so an empty array saves a sample with no
        /// orders. A null lastName_ gives the order refused for its missing name.
        /// </summary>
        static object Order(string lastName_, object tests_) => new
        {
            Patient = new { id = 0, mrn = "<AUTO>", lastName = lastName_, firstName = "Test", dob = "1970-01-01", gender = "M", race = "W", ethnicity = "N" },
            Visit = new { id = 0, visitId = "<AUTO>", room = "12" },
            VisitInsurance = new { glastname = lastName_, grelationship = "S" },
            Sample = new { sid = 0, sampleRn = "<AUTO>", futureDate = "2026-12-20", futureTime = "08:30" },
            SampleOrderingPhysician = new { id = 1 },
            SampleTestOrders = tests_,
            SampleOptions = new { Fasting = true },
        };

        JToken Inbox(string accno_) => host.Post("api/wp2/inbox/list",
            new { take = 10, search = new[] { new { fields = new[] { "sampleId" }, key = accno_, @operator = "equal" } } }).body;

        [Fact]
        public void Version_answers_success()
        {
            // The lab-facing version endpoint answers a plain Version command with success set.
            var (status, body) = host.Post("api/xlab/version", new { cmd = "Version" });
            Assert.Equal(HttpStatusCode.OK, status);
            Assert.True((bool)body["success"]);
        }

        [Fact]
        public void SignIn_gives_a_token_only_to_a_right_password()
        {
            // A new HttpClient starts with no default headers, so these sign-in requests carry
            // nothing but their body.
            var http = new System.Net.Http.HttpClient { BaseAddress = host.Http.BaseAddress };
            var ok = host.Post("api/wp2/auth/signin", new { ClientId = "100", Username = "admin", Password = "admin" }, http);
            Assert.Equal(HttpStatusCode.OK, ok.status);
            // A JSON Web Token's first part is base64url of JSON that begins with {", and that
            // always encodes to "ey".
            Assert.StartsWith("ey", (string)ok.body["token"]);
            // A wrong password and an unknown client id (999) are both answered 401.
            Assert.Equal(HttpStatusCode.Unauthorized, host.Post("api/wp2/auth/signin", new { ClientId = "100", Username = "admin", Password = "wrong" }, http).status);
            Assert.Equal(HttpStatusCode.Unauthorized, host.Post("api/wp2/auth/signin", new { ClientId = "999", Username = "admin", Password = "admin" }, http).status);
        }

        [Fact]
        public void Lists_show_the_client_rows()
        {
            // The physician and medication lists are POSTed with take and return their rows under
            // "result". These rows must already be in client 100's database.
            Assert.Contains("Smith", host.Post("api/wp2/physicians/list", new { take = 10 }).body["result"].Select(p => (string)p["lastName"]));
            Assert.Contains("Aspirin", host.Post("api/wp2/medications/list", new { take = 10 }).body["result"].Select(m => (string)m["name"]));
            // Client 100 holds no races: the test puts one there as xLab's Web Portal screen writes it.
            using (var client = host.Client())
                client.Execute("INSERT INTO races (`code`, `desc`, `type`) VALUES ('W', 'White', 0)");
            // Unlike the POSTed lists, races/list is a GET whose body is the bare array, with no
            // "result" wrapper.
            Assert.Contains("W", host.Get("api/wp2/races/list").body.Select(r => (string)r["code"]));
            // Only the status is checked, because other tests in the collection add patients, so
            // the rows vary.
            Assert.Equal(HttpStatusCode.OK, host.Post("api/wp2/patients/list", new { take = 10 }).status);
        }

        [Fact]
        public void Physician_and_patient_are_added_once()
        {
            // The same unique value fills code and upin, so the second add below repeats both.
            var code = Unique("D");
            var physician = new { code, upin = code, firstName = "Ann", lastName = "Lee", chkEnabled = true };
            Assert.True((int)host.Post("api/wp2/physicians/add", physician).body["id"] > 0);
            // The identical second add is refused with 409 and a problem body whose title names
            // the duplicate.
            var (status, problem) = host.Post("api/wp2/physicians/add", physician);
            Assert.Equal(HttpStatusCode.Conflict, status);
            Assert.Equal("Object already exists", (string)problem["title"]);

            var lastName = Unique("Pat");
            // mrn is sent empty and the answer carries a non-empty one. That MRN is the key
            // compared with the lookup below.
            var patient = host.Post("api/wp2/patients/add", new { mrn = "", lastName, firstName = "Jane", gender = "F" }).body;
            Assert.False(string.IsNullOrEmpty((string)patient["mrn"]));
            // Single needs exactly one row. The unique last name leaves only this test's patient,
            // whose MRN must match the one the add returned.
            var found = host.Post("api/wp2/patients/lookup", new { take = 10, lastName }).body;
            Assert.Equal((string)patient["mrn"], (string)found["result"].Single()["mrn"]);
        }

        [Fact]
        public void User_is_added_with_its_permissions_and_signs_in()
        {
            var username = Unique("u");
            // acl 5 is expected to give exactly the Orders and Inbox permissions, in that order,
            // read back from the user's own GET.
            var added = host.Post("api/wp2/users/add", new { code = username, firstName = "Una", lastName = "User", username, password = "pw1", confirmPassword = "pw1", homePage = "/portal/orders", chkEnabled = true, acl = 5 }).body;
            Assert.Equal(new[] { "Orders", "Inbox" }, host.Get($"api/wp2/users/{(int)added["id"]}").body["permissions"].Select(p => (string)p["name"]));
            var http = new System.Net.Http.HttpClient { BaseAddress = host.Http.BaseAddress };
            // Signing in on a fresh client under client 100 with the new username and password
            // shows the stored password works.
            Assert.Equal(HttpStatusCode.OK, host.Post("api/wp2/auth/signin", new { ClientId = "100", Username = username, Password = "pw1" }, http).status);
        }

        [Fact]
        public void Grid_lists_count_all_rows_and_page_search_and_sort()
        {
            // The three patients share one unique prefix, so the startsWith search below matches
            // those three and no others.
            var prefix = Unique("Grid");
            foreach (var n in new[] { "A", "B", "C" })
                host.Post("api/wp2/patients/add", new { lastName = prefix + n, firstName = "G" });
            var page = host.Post("api/wp2/patients/list", new
            {
                skip = 0, take = 2,
                search = new[] { new { fields = new[] { "lastName" }, key = prefix, @operator = "startsWith" } },
                sorted = new[] { new { name = "lastName", direction = "descending" } },
            }).body;
            // count is the number of matches before paging (3), while result holds only take rows.
            // Sorted descending by last name the three are C, B, A, and skip 0 with take 2 leaves
            // C and B.
            Assert.Equal(3, (int)page["count"]);
            Assert.Equal(new[] { prefix + "C", prefix + "B" }, page["result"].Select(p => (string)p["lastName"]));
        }

        [Fact]
        public void Order_is_saved_listed_copied_to_xLab_and_cancelled()
        {
            var lastName = Unique("Ord");
            // Test 1 gets ICD 1 and test 2 gets ICDs 1 and 2. The checks below show test 1 as GLU
            // and test 2 as CBC.
            var (status, saved) = host.Post("api/wp2/orders/save", Order(lastName, new[] { new { testId = 1, icdIds = new[] { 1 } }, new { testId = 2, icdIds = new[] { 1, 2 } } }));
            Assert.Equal(HttpStatusCode.OK, status);
            var accno = (string)saved["sample"]["sampleRn"];
            Assert.StartsWith("W", accno);
            // The inbox lists the orders in the order they were sent, GLU then CBC, joined by a
            // comma and a space.
            Assert.Equal("GLU, CBC", (string)Inbox(accno)["result"].Single()["orders"]);
            var visitPk = (int)saved["visit"]["id"];
            // The patient has one visit, the one the save made, and that visit's insurance row
            // carries lastName as the guarantor's last name.
            Assert.Equal(visitPk, (int)host.Post($"api/wp2/patients/{(int)saved["patient"]["id"]}/visits", new { take = 10 }).body["result"].Single()["id"]);
            Assert.Equal(lastName, (string)host.Post($"api/wp2/visits/{visitPk}", new { }).body["result"].Single()["insurance"]["glastname"]);
            Assert.Equal(accno, (string)host.Post($"api/wp2/visits/{visitPk}/samples", new { take = 10 }).body["result"].Single()["sampleRn"]);

            // The save also writes the patient, sample, orders and ICDs into the lab database,
            // where the sample is open ('O').
            using (var xlab = host.XLab())
            {
                Assert.Equal(lastName, xlab.ExecuteScalar<string>("SELECT pt_lname FROM patient WHERE pt_mrn = @mrn", new { mrn = (string)saved["patient"]["mrn"] }));
                var sid = xlab.ExecuteScalar<int>("SELECT s_id FROM samples WHERE s_accno = @accno AND s_status = 'O'", new { accno });
                // ORDER BY 1 sorts the codes, so CBC comes before GLU here although GLU was sent
                // first.
                Assert.Equal(new[] { "CBC", "GLU" }, xlab.Query<string>("SELECT t.ts_code FROM orders o JOIN teststatic t ON t.ts_id = o.o_testid WHERE o.o_sid = @sid ORDER BY 1", new { sid }));
                // ICD 1 is on both tests yet appears once, so there are two codes in x_seq order,
                // not three rows.
                Assert.Equal(new[] { "E11.9", "I10" }, xlab.Query<string>("SELECT x_icd FROM xsamptoicd WHERE x_sid = @sid ORDER BY x_seq", new { sid }));
                // The relationship sent as "S" is stored in the lab's visitins as 1, keyed by the
                // visit id string the save returned.
                Assert.Equal(1, xlab.ExecuteScalar<int>("SELECT COUNT(*) FROM visitins WHERE vins_vid = @v AND vins_grelationship = 1", new { v = (string)saved["visit"]["visitId"] }));
            }

            // Cancelling goes through the orders page's CancelOrder handler with the accession,
            // not through an api/wp2 route. Afterwards the inbox finds nothing and the lab
            // sample's status is 'X'.
            var cancel = host.Post("portal/orders?handler=CancelOrder", new { sample_rn = accno });
            Assert.Equal(HttpStatusCode.OK, cancel.status);
            Assert.Empty(Inbox(accno)["result"]);
            using (var xlab = host.XLab())
                Assert.Equal("X", xlab.ExecuteScalar<string>("SELECT s_status FROM samples WHERE s_accno = @accno", new { accno }));
        }

        [Fact]
        public void Sample_with_no_orders_is_cancelled_too()
        {
            // An empty test list still saves a sample and answers 200.
            var (status, saved) = host.Post("api/wp2/orders/save", Order(Unique("Non"), new object[0]));
            Assert.Equal(HttpStatusCode.OK, status);
            var accno = (string)saved["sample"]["sampleRn"];
            // The cancel's status is not checked here; instead, the portal's own sample row must
            // end with status X.
            host.Post("portal/orders?handler=CancelOrder", new { sample_rn = accno });
            using (var client = host.Client())
                Assert.Equal("X", client.ExecuteScalar<string>("SELECT status FROM sample WHERE sample_id = @accno", new { accno }));
        }

        [Fact]
        public void Order_missing_a_required_value_is_refused_with_a_problem_answer()
        {
            var lastName = Unique("Req");
            // Order(null, ...) leaves the patient's last name null, and the single error names the
            // field as Patient_Patient_lname.
            var noName = Order(null, new object[0]);
            var (status, problem) = host.Post("api/wp2/orders/save", noName);
            Assert.Equal(HttpStatusCode.BadRequest, status);
            Assert.Equal("Patient_Patient_lname", (string)problem["errors"].Single()["fieldName"]);

            using var client = host.Client();
            // With require_icd set to 'Y', an order whose test lists no ICD is refused. The
            // finally block sets 'N' again so later tests that save orders without ICDs are not
            // refused.
            client.Execute("UPDATE param SET value = 'Y' WHERE name = 'require_icd'");
            try
            {
                (status, problem) = host.Post("api/wp2/orders/save", Order(lastName, new[] { new { testId = 1, icdIds = new int[0] } }));
                Assert.Equal(HttpStatusCode.BadRequest, status);
                Assert.Equal("icdIds", (string)problem["errors"].Single()["fieldName"]);
                // With ICD 2 on the test, the same order is accepted.
                Assert.Equal(HttpStatusCode.OK, host.Post("api/wp2/orders/save", Order(lastName, new[] { new { testId = 1, icdIds = new[] { 2 } } })).status);
            }
            finally
            {
                client.Execute("UPDATE param SET value = 'N' WHERE name = 'require_icd'");
            }
            // Only the accepted save made a patient with lastName, and the refused one added none,
            // so the count is 1.
            Assert.Equal(1, client.ExecuteScalar<int>("SELECT COUNT(*) FROM patient WHERE Patient_lname = @lastName", new { lastName }));
        }

        [Fact]
        public void Aoe_question_is_read_by_id_uid_code_and_test()
        {
            var code = Unique("Q");
            // Seeds a question with uid 77001 and marks it required for test 3. The four reads
            // below reach it by uid, by its own id, by code and by test.
            using (var client = host.Client())
                client.Execute("INSERT INTO aoe_questions (aoeq_code, aoeq_uid, aoeq_text) VALUES (@code, 77001, 'Fasting?'); INSERT INTO aoe_test_questions (aoetq_test_id, aoetq_question_uid, aoetq_required) VALUES (3, 77001, 1)", new { code });
            var byUid = host.Get("api/wp2/aoe/questions/uid/77001").body;
            Assert.Equal(code, (string)byUid["code"]);
            Assert.Equal(code, (string)host.Get($"api/wp2/aoe/questions/{(int)byUid["id"]}").body["code"]);
            // The code lookup is a POST with the code in the body, and uid comes back as a JSON
            // integer read as long.
            Assert.Equal(77001L, (long)host.Post("api/wp2/aoe/questions/code", new { code }).body["uid"]);
            // Test 3's question list holds just this question, with required true.
            Assert.True((bool)host.Get("api/wp2/aoe/questions/test/3").body.Single()["required"]);
        }

        [Fact]
        public void Insurance_company_is_added_listed_and_copied_to_xLab()
        {
            var name = Unique("Ins");
            // Adding a company also writes it into the lab's insurance table, once.
            Assert.Equal(HttpStatusCode.OK, host.Post("api/wp2/insurance/add", new { name }).status);
            Assert.Contains(name, host.Get("api/wp2/insurance/list").body.Select(i => (string)i["name"]));
            using (var xlab = host.XLab())
                Assert.Equal(1, xlab.ExecuteScalar<int>("SELECT COUNT(*) FROM insurance WHERE ins_name = @name", new { name }));
        }

        [Fact]
        public void System_settings_are_read()
        {
            var settings = host.Get("api/wp2/settings/system_settings").body;
            // The full list is an array of name/value pairs, while the single-setting route
            // returns one such object.
            Assert.Equal("MM/dd/yyyy", (string)settings.Single(s => (string)s["name"] == "dateformat")["value"]);
            Assert.Equal("HH:mm", (string)host.Get("api/wp2/settings/system_settings/timeformat").body["value"]);
        }

        [Fact]
        public void Patient_is_created_then_updated_from_xLab()
        {
            var mrn = Unique("XM");
            // The MRN, visit id and accession all come from one unique value, for example MRN
            // "XM1a2b3c", visit "XM1a2b3cV" and sample "XM1a2b3cS".
            var refresh = new { clientId = "100", PatientMrn = mrn, VisitId = mrn + "V", Accno = mrn + "S" };
            // The patient, visit, insurance and an open sample are written to the lab database
            // only. The refresh calls copy them into the portal.
            using (var xlab = host.XLab())
                xlab.Execute(@"INSERT INTO patient (pt_mrn, pt_lname, pt_fname, pt_race) VALUES (@mrn, 'Kai', 'Lani', 1);
INSERT INTO visit (v_id, v_ptmrn, v_dtadmit, v_room) VALUES (@visit, @mrn, NOW(), '7');
INSERT INTO visitins (vins_vid, vins_glname, vins_grelationship) VALUES (@visit, 'Kai', 1);
INSERT INTO samples (s_accno, s_visit, s_status, s_dtordered) VALUES (@accno, @visit, 'O', NOW());", new { mrn, visit = refresh.VisitId, accno = refresh.Accno });

            var http = new System.Net.Http.HttpClient { BaseAddress = host.Http.BaseAddress };
            // With no token header, the refresh is refused.
            Assert.Equal(HttpStatusCode.Unauthorized, host.Post("api/xlab/patient/refresh", refresh, http).status);
            // Only the token the portal makes from client 100's LORVOLIX credential is let in.
            http.DefaultRequestHeaders.Add("X-LORVOLIX-TOKEN", "token");
            // A token header that does not match is refused as well.
            Assert.Equal(HttpStatusCode.Unauthorized, host.Post("api/xlab/patient/refresh", refresh, http).status);
            // Remove comes first because Add would put a second value on the same header.
            http.DefaultRequestHeaders.Remove("X-LORVOLIX-TOKEN");
            // The accepted token is base64 of the UTF-8 text "clientId:credential".
            http.DefaultRequestHeaders.Add("X-LORVOLIX-TOKEN", Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("100:lorvolix-100")));
            Assert.Equal(HttpStatusCode.OK, host.Post("api/xlab/patient/refresh", refresh, http).status);
            // The first name is changed in the lab, then a second refresh must update the portal's
            // patient rather than add another.
            using (var xlab = host.XLab())
                xlab.Execute("UPDATE patient SET pt_fname = 'Leilani' WHERE pt_mrn = @mrn", new { mrn });
            Assert.Equal(HttpStatusCode.OK, host.Post("api/xlab/patient/refresh", refresh, http).status);

            using var client = host.Client();
            // QuerySingle needs exactly one row: one patient with one visit, one insurance row
            // and, after two refreshes, still one sample. The lab's race 1 comes back as "W" and
            // relationship 1 as "S", the reverse of the S-to-1 mapping in the order test.
            var row = client.QuerySingle("SELECT p.Patient_fname, p.Patient_race, v.Room, vi.grelationship, COUNT(s.Sid) AS samples FROM patient p JOIN visit v ON v.Patientid = p.Patient_id JOIN visitinsurance vi ON vi.visit = v.Idx JOIN sample s ON s.Visit_id = v.Idx WHERE p.Patient_mrn = @mrn GROUP BY p.Patient_id", new { mrn });
            Assert.Equal(("Leilani", "W", "7", "S", 1L), ((string)row.Patient_fname, (string)row.Patient_race, (string)row.Room, (string)row.grelationship, (long)row.samples));
        }

        [Fact]
        public void Order_and_medication_removed_before_the_save_are_not_saved()
        {
            using var client = host.Client();
            // The seeded medication's key, so that the medication entry points at a real row.
            var aspirin = client.ExecuteScalar<int>("SELECT Idx FROM medications WHERE Name = 'Aspirin'");
            // delPending marks an entry removed on screen before the save; such entries must leave
            // no rows.
            var meds = JArray.FromObject(new[] { new { med_id = aspirin, sHrs = "2d", delPending = true } });
            // A JObject is built so that SampleMedications, a key Order has no member for, can be
            // added.
            var order = JObject.FromObject(Order(Unique("Del"), new object[] { new { testId = 1, icdIds = new[] { 1 } }, new { testId = 2, icdIds = new[] { 1 }, delPending = true } }));
            order["SampleMedications"] = meds;
            var (status, saved) = host.Post("api/wp2/orders/save", order);
            Assert.Equal(HttpStatusCode.OK, status);
            var sid = (int)saved["sample"]["sid"];
            // Only test 1 is stored; the delPending test 2 and the delPending medication leave
            // nothing.
            Assert.Equal(new[] { 1 }, client.Query<int>("SELECT test FROM orders WHERE sample_sid = @sid", new { sid }));
            Assert.Equal(0, client.ExecuteScalar<int>("SELECT COUNT(*) FROM sample_meds WHERE sid = @sid", new { sid }));

            // The stored sample saved again, with a test and a medication added and removed before this save.
            var stored = client.ExecuteScalar<int>("SELECT order_id FROM orders WHERE sample_sid = @sid", new { sid });
            // The save's answer is sent back as the next request. It carries the stored order with
            // its id and sample, a new test 2 marked delPending and the same medication, and the
            // stored rows must come out unchanged.
            saved["sampleTestOrders"] = JArray.FromObject(new object[] { new { id = stored, sampleId = sid, testId = 1, icdIds = new[] { 1 } }, new { testId = 2, icdIds = new[] { 1 }, delPending = true } });
            saved["sampleMedications"] = meds;
            Assert.Equal(HttpStatusCode.OK, host.Post("api/wp2/orders/save", saved).status);
            Assert.Equal(new[] { 1 }, client.Query<int>("SELECT test FROM orders WHERE sample_sid = @sid", new { sid }));
            Assert.Equal(0, client.ExecuteScalar<int>("SELECT COUNT(*) FROM sample_meds WHERE sid = @sid", new { sid }));
        }
    }
}
