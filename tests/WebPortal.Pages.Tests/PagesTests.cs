/*
 * Drives the portal's pages in headless Chromium through PuppeteerSharp as a signed-in user would,
 * then checks what the page shows and what reached the databases behind host.Client() and
 * host.XLab(). Every test starts with Open, which makes a separate browser context, loads a path
 * and fills in the login form found there. Small static helpers then run scripts in the page to
 * read text, wait for text, set values or click inside a table row. Data a test does not enter
 * through the UI is made beforehand with host.Post or plain SQL, under Unique names so lookups
 * find only that test's rows.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using PuppeteerSharp;
using WebPortal.Tests;
using Xunit;

namespace WebPortal.Pages.Tests
{
    /// <summary>
    /// Every class marked [Collection("pages")] gets one shared PortalHost and one shared Chromium,
    /// built before the first test and disposed after the last; xUnit runs the tests of one
    /// collection one at a time.
    /// </summary>
    [CollectionDefinition("pages")]
    public class PagesCollection : ICollectionFixture<PortalHost>, ICollectionFixture<Chromium> { }

    /// <summary>
    /// Debian's chromium, headless, with a fresh profile.
    /// </summary>
    public sealed class Chromium : IAsyncLifetime
    {
        /// <summary>
        /// A new folder name per fixture, so the browser never starts with state left by another
        /// run; DisposeAsync removes it.
        /// </summary>
        readonly string profile = Path.Combine(Path.GetTempPath(), "wp_chromium_" + Guid.NewGuid().ToString("N"));
        public IBrowser Browser;

        public async Task InitializeAsync()
        {
            // Launches the system binary at a fixed path; the flags turn off the sandbox, the GPU,
            // QUIC, the first-run screens and background traffic such as sync and component
            // updates.
            Browser = await Puppeteer.LaunchAsync(new LaunchOptions
            {
                ExecutablePath = "/usr/bin/chromium",
                Headless = true,
                UserDataDir = profile,
                Args = new[] { "--no-sandbox", "--disable-gpu", "--disable-quic", "--no-first-run", "--disable-background-networking", "--disable-component-update", "--disable-sync" },
            });
        }

        public async Task DisposeAsync()
        {
            // The profile folder is deleted only after the browser using it has closed.
            await Browser.CloseAsync();
            Directory.Delete(profile, true);
        }
    }

    /// <summary>
    /// Each page as a person uses it: signed in through the login page, in a browser context of
    /// its own; a screenshot of each goes to the temp folder (wp_*.png).
    /// </summary>
    [Collection("pages")]
    public class PagesTests
    {
        readonly PortalHost host;
        readonly Chromium chromium;

        public PagesTests(PortalHost host_, Chromium chromium_) { host = host_; chromium = chromium_; }

        /// <summary>
        /// Appends the first six hex digits of a new Guid, so Unique("Dash") gives something like
        /// "Dash3f9a1c" and a search on it matches only rows this test made.
        /// </summary>
        static string Unique(string prefix_) => prefix_ + Guid.NewGuid().ToString("N").Substring(0, 6);

        string Url(string path_) => new Uri(host.Http.BaseAddress, path_).ToString();

        /// <summary>
        /// Each call gets its own browser context, so cookies and the session never carry over
        /// between tests. The path must show the login form, which an unauthenticated visit does
        /// (Logout_ends_the_session checks the redirect); later steps look for the requested page's
        /// elements, so they rely on sign-in returning there.
        /// </summary>
        async Task<IPage> Open(string path_, string password_ = "admin")
        {
            var context = await chromium.Browser.CreateBrowserContextAsync();
            var page = await context.NewPageAsync();
            await page.SetViewportAsync(new ViewPortOptions { Width = 1280, Height = 900 });
            await page.GoToAsync(Url(path_));
            await SignIn(page, password_);
            return page;
        }

        static async Task SignIn(IPage page_, string password_)
        {
            await page_.TypeAsync("[name='LoginReq.ClientId']", "100");
            await page_.TypeAsync("[name='LoginReq.Username']", "admin");
            await page_.TypeAsync("[name='LoginReq.Password']", password_);
            // The navigation wait starts together with the click so a fast form post cannot finish
            // before anything listens for it; both complete once the next page has loaded.
            await Task.WhenAll(page_.WaitForNavigationAsync(), page_.ClickAsync("button[type=submit]"));
        }

        static Task Shot(IPage page_, string name_) => page_.ScreenshotAsync(Path.Combine(Path.GetTempPath(), $"wp_{name_}.png"), new ScreenshotOptions { FullPage = true });

        /// <summary>
        /// Reads the first match only; if nothing matches, querySelector gives null and the script
        /// fails, which surfaces as an exception in the test.
        /// </summary>
        static Task<string> Text(IPage page_, string selector_) => page_.EvaluateFunctionAsync<string>("(s) => document.querySelector(s).textContent", selector_);

        /// <summary>
        /// Polls in the page until some matching element contains the text as a substring, so it
        /// also waits for rows filled in after load; it fails on Puppeteer's timeout if the text
        /// never shows.
        /// </summary>
        static Task WaitText(IPage page_, string selector_, string text_) => page_.WaitForFunctionAsync(
            "(s, t) => Array.from(document.querySelectorAll(s)).some((e) => e.textContent.includes(t))", selector_, text_);

        /// <summary>
        /// Assigning the value replaces what the field holds, where TypeAsync appends: with "pw2"
        /// already in confirmPassword, typing "pw1" would give "pw2pw1". The assignment fires no
        /// input or change event.
        /// </summary>
        static Task Set(IPage page_, string name_, string value_) => page_.EvaluateFunctionAsync(
            "(n, v) => document.querySelector(`[name='${n}']`).value = v", name_, value_);

        /// <summary>
        /// Clicks inside the first row whose text contains rowText_, so the row text should be
        /// unique, such as an accession number.
        /// </summary>
        static Task ClickIn(IPage page_, string rowText_, string button_) => page_.EvaluateFunctionAsync(
            "(t, b) => Array.from(document.querySelectorAll('tr')).find((tr) => tr.textContent.includes(t)).querySelector(b).click()", rowText_, button_);

        /// <summary>
        /// Makes an order through the API for tests that only need an existing sample, and returns
        /// its accession number (sampleRn) from the response body.
        /// </summary>
        string SaveOrder(string lastName_) => (string)host.Post("api/wp2/orders/save", new
        {
            Patient = new { lastName = lastName_, firstName = "Test", dob = "1970-01-01", gender = "M" },
            Visit = new { room = "12" },
            Sample = new { futureDate = "2026-12-20", futureTime = "08:30" },
            SampleTestOrders = new[] { new { testId = 1, icdIds = new[] { 1 } } },
        }).body["sample"]["sampleRn"];

        [Fact]
        public async Task Login_refuses_a_wrong_password_with_its_message_then_opens_the_home_page()
        {
            // Signing in with the wrong password leaves the page on the login form with its error
            // shown.
            var page = await Open("auth/login", "wrong");
            Assert.Equal("Invalid client id, username or password.", await Text(page, "#loginError"));
            await Shot(page, "login");

            await SignIn(page, "admin");
            Assert.EndsWith("/portal/inbox", page.Url);
            Assert.Contains("Portal Administrator", await Text(page, "#authenticationStatus"));
        }

        [Fact]
        public async Task Inbox_lists_a_seeded_report_and_opens_it()
        {
            var accno = Unique("R");
            int sid;
            using (var client = host.Client())
            {
                // Rows are seeded straight into the portal database; LAST_INSERT_ID() hands each
                // new row's id to the next insert, and the accession number also serves as the
                // MRN.
                var pid = client.ExecuteScalar<int>("INSERT INTO patient (Patient_mrn, Patient_lname, Patient_fname) VALUES (@accno, 'Reported', 'Rita'); SELECT LAST_INSERT_ID()", new { accno });
                sid = client.ExecuteScalar<int>("INSERT INTO sample (Sample_id, Patient_id, Status) VALUES (@accno, @pid, 'F'); SELECT LAST_INSERT_ID()", new { accno, pid });
                client.Execute("INSERT INTO sample_reports (sid, report) VALUES (@sid, 'seeded report')", new { sid });
            }

            var page = await Open("portal/inbox");
            await WaitText(page, "#inbox td", accno);
            await Shot(page, "inbox");
            Assert.Contains("Reported", await page.EvaluateFunctionAsync<string>("(t) => Array.from(document.querySelectorAll('tr')).find((tr) => tr.textContent.includes(t)).textContent", accno));

            // fetch runs inside the page, so each request carries the signed-in session's cookies;
            // the URL is api/wp2/<kind>/<sid>/true.
            Task<string> Fetch(string kind_) => page.EvaluateFunctionAsync<string>("(u) => fetch(u).then((r) => r.text())", Url($"api/wp2/{kind_}/{sid}/true"));
            Assert.Equal("seeded report", await Fetch("reports"));
            Assert.Contains("Requisition not found", await Fetch("requisitions"));
        }

        [Fact]
        public async Task Dashboard_lists_the_samples()
        {
            var accno = SaveOrder(Unique("Dash"));
            var page = await Open("portal/dashboard");
            await WaitText(page, "#dashboard td", accno);
            await Shot(page, "dashboard");
        }

        [Fact]
        public async Task Patients_lists_the_patients()
        {
            var lastName = Unique("Pat");
            SaveOrder(lastName);
            var page = await Open("portal/inbox");
            // Admin > Patients in the menu.
            await Task.WhenAll(page.WaitForNavigationAsync(), page.ClickAsync("nav .navgroup a[href='/portal/admin/patients']"));
            await WaitText(page, "#patients td", lastName);
            await Shot(page, "patients");
        }

        [Fact]
        public async Task Order_is_entered_with_an_icd_added_through_its_modal()
        {
            var lastName = Unique("Ord");
            var icd = Unique("Z");
            var page = await Open("portal/orders");
            await page.TypeAsync("[name='Patient.lastName']", lastName);
            await page.TypeAsync("[name='Patient.firstName']", "Olga");
            await Set(page, "Patient.dob", "1980-02-03");
            await page.SelectAsync("[name='Patient.gender']", "F");
            await page.ClickAsync(".test-pick");

            await page.ClickAsync("#addIcd");
            // The modal gets the show class once opened; typing earlier could miss its fields.
            await page.WaitForSelectorAsync("#modalAddIcd.show");
            await page.TypeAsync("#modalAddIcd [name=Code]", icd);
            await page.TypeAsync("#modalAddIcd [name=Description]", "Added in the modal");
            await Shot(page, "orders_icd");
            await page.ClickAsync("#modalAddIcd_Submit");
            // The new ICD appears as an option in #icds after the modal's submit; its value is
            // found by its text and selected so the order uses it.
            await WaitText(page, "#icds option", icd);
            var icdId = await page.EvaluateFunctionAsync<string>("(t) => Array.from(document.querySelectorAll('#icds option')).find((o) => o.textContent.includes(t)).value", icd);
            await page.SelectAsync("#icds", icdId);

            await page.ClickAsync("#saveOrder");
            await page.WaitForSelectorAsync("#lastOrder b");
            await Shot(page, "orders");
            var accno = await Text(page, "#lastOrder b");
            using var client = host.Client();
            // QuerySingle throws unless exactly one row joins the sample to its patient and its
            // ICD through order_icd, so a missing or second ICD link fails the test as well as a
            // wrong name, gender or code.
            Assert.Equal((lastName, "F", icd), client.QuerySingle<(string, string, string)>(@"SELECT p.Patient_lname, p.Patient_sex, i.Code FROM sample s
JOIN patient p ON p.Patient_id = s.Patient_id JOIN order_icd oi ON oi.sid = s.Sid JOIN icd i ON i.Idx = oi.icd_idx WHERE s.Sample_id = @accno", new { accno }));
        }

        [Fact]
        public async Task Collections_collects_a_sample_in_its_modal()
        {
            var accno = SaveOrder(Unique("Col"));
            var page = await Open("portal/collections");
            await WaitText(page, "#collections td", accno);
            await ClickIn(page, accno, ".collect");
            // Waits until the shown modal has rows with a data-container attribute before taking
            // the screenshot and submitting.
            await page.WaitForSelectorAsync("#modalCollectSample.show tr[data-container]");
            await Shot(page, "collections");
            await page.ClickAsync("#modalCollectSample_Submit");
            await WaitText(page, ".toast-success", "collected");

            // Collection must show in both databases: status 'C' in the portal's sample and
            // s_collected = 1 for the same accession number in host.XLab().
            using (var client = host.Client())
                Assert.Equal("C", client.ExecuteScalar<string>("SELECT Status FROM sample WHERE Sample_id = @accno", new { accno }));
            using (var xlab = host.XLab())
                Assert.Equal(1, xlab.ExecuteScalar<int>("SELECT s_collected FROM samples WHERE s_accno = @accno", new { accno }));
        }

        [Fact]
        public async Task User_is_added_through_its_modal()
        {
            var username = Unique("u");
            var page = await Open("portal/admin/users");
            await page.ClickAsync("#addUser");
            await page.WaitForSelectorAsync("#modalAddUser.show");
            // confirmPassword gets "pw2", unlike password "pw1", so the first submit must raise
            // the mismatch message.
            foreach (var (name, value) in new[] { ("code", username), ("firstName", "Una"), ("lastName", "User"), ("username", username), ("password", "pw1"), ("confirmPassword", "pw2") })
                await page.TypeAsync($"#modalAddUser [name={name}]", value);
            await page.ClickAsync("#modalAddUser [name=chkEnabled]");
            await page.ClickAsync("#modalAddUser [name=acl][value='1']");
            await page.ClickAsync("#modalAddUser [name=acl][value='4']");
            await page.ClickAsync("#modalAddUser_Submit");
            Assert.NotEqual("", await Text(page, "#modalAddUser [data-valmsg-for=confirmPassword]"));

            // Set turns "pw2" into "pw1", and the second submit adds the user.
            await Set(page, "confirmPassword", "pw1");
            await page.ClickAsync("#modalAddUser_Submit");
            await WaitText(page, "#users td", username);
            await Shot(page, "users");
            using var client = host.Client();
            // Enabled comes from the chkEnabled click, and permissions 5 from the ticked acl boxes
            // 1 and 4.
            Assert.Equal((true, 5), client.QuerySingle<(bool, int)>("SELECT enabled, permissions FROM user WHERE username = @username", new { username }));
        }

        [Fact]
        public async Task Physician_is_added_through_its_modal()
        {
            var code = Unique("D");
            var page = await Open("portal/admin/physicians");
            await page.ClickAsync("#addPhysician");
            await page.WaitForSelectorAsync("#modalAddPhysician.show");
            foreach (var (name, value) in new[] { ("code", code), ("upin", code), ("lastName", "Lee"), ("firstName", "Ann") })
                await page.TypeAsync($"#modalAddPhysician [name={name}]", value);
            await page.ClickAsync("#modalAddPhysician [name=chkEnabled]");
            await page.ClickAsync("#modalAddPhysician_Submit");
            await WaitText(page, "#physicians td", code);
            await Shot(page, "physicians");
            using var client = host.Client();
            Assert.True(client.ExecuteScalar<bool>("SELECT Enabled FROM physicians WHERE Physician_code = @code", new { code }));
        }

        [Fact]
        public async Task System_setting_is_changed_and_kept()
        {
            var page = await Open("portal/admin/settings");
            await page.SelectAsync("[name=SystemDateFormat]", "yyyy-MM-dd");
            // Clicking toggles the box; the check below expects it ticked, so it must start
            // unticked, as the 'N' written in finally leaves it.
            await page.ClickAsync("[name=IsCarryForwardMedications]");
            try
            {
                await Task.WhenAll(page.WaitForNavigationAsync(), page.ClickAsync("button[type=submit]"));
                await page.ReloadAsync();
                await Shot(page, "settings");
                Assert.Equal("yyyy-MM-dd", await page.EvaluateExpressionAsync<string>("document.querySelector('[name=SystemDateFormat]').value"));
                Assert.True(await page.EvaluateExpressionAsync<bool>("document.querySelector('[name=IsCarryForwardMedications]').checked"));
            }
            finally
            {
                using var client = host.Client();
                // Puts back the values the suite expects, such as the 'MM/dd/yyyy' read in
                // System_settings_are_read; it runs even when an assertion above fails.
                client.Execute("UPDATE param SET value = 'MM/dd/yyyy' WHERE name = 'dateformat'; UPDATE param SET value = 'N' WHERE name = 'carrymeds'");
            }
        }

        [Fact]
        public async Task Logout_ends_the_session()
        {
            var page = await Open("portal/orders");
            await Task.WhenAll(page.WaitForNavigationAsync(), page.ClickAsync("a[href='/auth/logout']"));
            Assert.EndsWith("/auth/login", page.Url);
            // A protected page visited after logout must redirect to the login page with a
            // ReturnUrl.
            await page.GoToAsync(Url("portal/orders"));
            Assert.Contains("/auth/login?ReturnUrl=", page.Url);
            await Shot(page, "logout");
        }
    }
}
