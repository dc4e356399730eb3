/*
 * Builds one isolated portal environment that the xUnit collection "portal" shares. Three
 * databases with a random name prefix are created and filled from the repository's db/ SQL
 * scripts, and a few lookup rows are seeded. LORVOLIX and WebPortal.UI then start as dotnet child
 * processes on free loopback ports, reading their connection strings from environment variables.
 * The constructor finishes by signing in as admin and putting the returned token on Http as a
 * Bearer header, so every later Get and Post is authenticated. Start records each child process,
 * and Dispose stops them all before it drops the databases.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Dapper;
using MySqlConnector;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace WebPortal.Tests
{
    /// <summary>
    /// Every test class marked [Collection("portal")] shares one PortalHost, which is built before
    /// the first of those tests and disposed after the last.
    /// </summary>
    [CollectionDefinition("portal")]
    public class PortalCollection : ICollectionFixture<PortalHost> { }

    /// <summary>
    /// Databases of its own (portal, client 100, xLab) loaded from db/, the LORVOLIX stand-in and
    /// the portal started from their build folders on free ports, and a signed-in admin token.
    /// </summary>
    public sealed class PortalHost : IDisposable
    {
        /// <summary>
        /// Root is the nearest ancestor of the test output folder that holds xLab.sln; the paths to
        /// db/, stubs/ and the portal's build output all start from it.
        /// </summary>
        public static readonly string Root = FindRoot();
        /// <summary>
        /// This is the last folder name of the test output path, so the other programs are looked
        /// for under a bin folder of the same name in their own projects.
        /// </summary>
        static readonly string Config = new DirectoryInfo(AppContext.BaseDirectory).Name;
        /// <summary>
        /// The string names no database, so it serves CREATE and DROP DATABASE and is the prefix
        /// that Cn appends Database= to.
        /// </summary>
        const string Server = "Server=127.0.0.1;Port=3306;User ID=xlab;Password=xlab;";

        /// <summary>
        /// The first 8 hex digits of a new Guid give a prefix such as test_wp_1a2b3c4d, and the
        /// three databases are that prefix plus _portal, _cl100 and _xlab.
        /// </summary>
        public readonly string Db = "test_wp_" + Guid.NewGuid().ToString("N").Substring(0, 8);
        readonly List<Process> processes = new List<Process>();
        public readonly HttpClient Http;

        public PortalHost()
        {
            using (var db = new MySqlConnection(Server))
                db.Execute($"CREATE DATABASE {Db}_portal; CREATE DATABASE {Db}_cl100; CREATE DATABASE {Db}_xlab;");
            Load($"{Db}_portal", "portal.sql");
            Load($"{Db}_cl100", "portal_client.sql");
            // Both client scripts load into the same client 100 database, portal_client.sql first.
            Load($"{Db}_cl100", "portal_cl100.sql");
            Load($"{Db}_xlab", "xlab.sql");
            // Fixed ids (tests 11 and 12, race 1, ethnic group 1, relationship 1, physician 7)
            // give the tests known rows in the xLab database.
            using (var xlab = XLab())
                xlab.Execute(@"INSERT INTO teststatic (ts_id, ts_code, ts_name) VALUES (11, 'GLU', 'Glucose'), (12, 'CBC', 'Blood count');
INSERT INTO racestatic (sr_idx, sr_code) VALUES (1, 'W'); INSERT INTO ethnicgroup (e_idx, e_code) VALUES (1, 'N');
INSERT INTO relationships (rel_id, rel_code) VALUES (1, 'S'); INSERT INTO physicians (doc_id, doc_code) VALUES (7, 'DOC1');");

            // LORVOLIX's URL is chosen before it starts because the portal's param table must
            // already point at it.
            var lorvolix = $"http://127.0.0.1:{FreePort()}/";
            // Client 100's db_name is set to the _cl100 database created above.
            using (var portal = new MySqlConnection(Cn("portal")))
                portal.Execute("UPDATE param SET value = @lorvolix WHERE module_name = 'lorvolix'; UPDATE clients SET db_name = @db WHERE client_id = '100'",
                    new { lorvolix, db = Db + "_cl100" });
            // Its output is read asynchronously and thrown away, so the child never stalls on a
            // full stdout pipe.
            Start(Path.Combine(Root, "stubs", "LORVOLIX", "bin", Config), "LORVOLIX.dll", "--urls " + lorvolix, Env()).BeginOutputReadLine();
            // StartPortal returns only once the portal answers, so the sign-in below can succeed.
            Http = StartPortal(Env());
            var signin = Post("api/wp2/auth/signin", new { ClientId = "100", Username = "admin", Password = "admin" });
            Http.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", (string)signin.body["token"]);
        }

        /// <summary>
        /// For example, Cn("cl100") is Server followed by Database=test_wp_1a2b3c4d_cl100; Server
        /// already ends with ';'.
        /// </summary>
        public string Cn(string name_) => Server + $"Database={Db}_{name_}";

        /// <summary>
        /// A double underscore in these variable names maps to ':' in .NET's environment
        /// configuration, which gives keys such as ApiDb:portal:cn. client_prefix gets a database
        /// name ending in _cl, which is the start of the _cl100 database's name.
        /// </summary>
        public Dictionary<string, string> Env() => new Dictionary<string, string>
        {
            ["ApiDb__portal__cn"] = Cn("portal"),
            ["ApiDb__xlab__cn"] = Cn("xlab"),
            ["ApiDb__client_prefix__cn"] = Cn("cl"),
        };

        /// <summary>
        /// Each call returns a new, unopened connection, and the caller disposes it.
        /// </summary>
        public MySqlConnection Client() => new MySqlConnection(Cn("cl100"));
        public MySqlConnection XLab() => new MySqlConnection(Cn("xlab"));

        /// <summary>
        /// Starts the portal as README says (the built WebPortal.UI with --urls) and waits until
        /// /api/xlab/version answers.
        /// </summary>
        public HttpClient StartPortal(Dictionary<string, string> env_)
        {
            // The base address ends in '/', so relative paths such as "api/xlab/version" resolve
            // beneath it.
            var http = new HttpClient { BaseAddress = new Uri($"http://127.0.0.1:{FreePort()}/") };
            var p = StartPortalProcess("--urls " + http.BaseAddress, env_);
            p.BeginOutputReadLine();
            // The loop polls up to 300 times with 200 ms pauses, about 60 seconds in all, and
            // stops early if the process exits.
            for (var i = 0; i < 300 && !p.HasExited; i++)
            {
                try
                {
                    // Blocking on Result wraps a refused connection in an AggregateException;
                    // catching it means a portal that is not yet listening just costs one more
                    // try, and so does any status other than OK.
                    if (http.PostAsync("api/xlab/version", Json(new { })).Result.StatusCode == HttpStatusCode.OK)
                        return http;
                }
                catch (AggregateException) { }
                Thread.Sleep(200);
            }
            throw new InvalidOperationException("The portal did not start");
        }

        /// <summary>
        /// A process started here goes into processes like the others, so Dispose also stops a
        /// second portal a test may launch.
        /// </summary>
        public Process StartPortalProcess(string args_, Dictionary<string, string> env_)
            => Start(Path.Combine(Root, "024_WebPortalUI", "bin", Config), "WebPortal.UI.dll", args_, env_);

        Process Start(string dir_, string dll_, string args_, Dictionary<string, string> env_)
        {
            var psi = new ProcessStartInfo("dotnet", $"{dll_} {args_}")
            {
                WorkingDirectory = dir_,
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            // The entries in env_ are added to, and override, the variables the child inherits.
            foreach (var kv in env_) psi.Environment[kv.Key] = kv.Value;
            var p = Process.Start(psi);
            // Stderr is always drained here; stdout is left for the caller, and every caller
            // starts reading it.
            p.BeginErrorReadLine();
            processes.Add(p);
            return p;
        }

        public static StringContent Json(object body_) => new StringContent(JsonConvert.SerializeObject(body_), Encoding.UTF8, "application/json");

        /// <summary>
        /// http_ lets a test post through another client, such as a second portal's; otherwise the
        /// signed-in Http is used.
        /// </summary>
        public (HttpStatusCode status, JToken body) Post(string path_, object body_, HttpClient http_ = null) => Read((http_ ?? Http).PostAsync(path_, Json(body_)).Result);

        public (HttpStatusCode status, JToken body) Get(string path_) => Read(Http.GetAsync(path_).Result);

        static (HttpStatusCode, JToken) Read(HttpResponseMessage resp_)
        {
            var text = resp_.Content.ReadAsStringAsync().Result;
            // An empty body yields a null body; any other text must be JSON, or JToken.Parse
            // throws.
            return (resp_.StatusCode, text.Length == 0 ? null : JToken.Parse(text));
        }

        public void Stop(Process p_)
        {
            // Kill(true) ends the whole process tree; a process that has already exited is only
            // waited on.
            if (!p_.HasExited) p_.Kill(true);
            p_.WaitForExit();
        }

        void Load(string db_, string file_)
        {
            // The SQL file is piped into the mariadb command-line client for the given database.
            var psi = new ProcessStartInfo("mariadb", $"-h 127.0.0.1 -u xlab -pxlab --default-character-set=utf8 {db_}")
            { RedirectStandardInput = true, RedirectStandardError = true, UseShellExecute = false };
            using var p = Process.Start(psi);
            p.StandardInput.Write(File.ReadAllText(Path.Combine(Root, "db", file_)));
            p.StandardInput.Close();
            // Stderr is read only after stdin is closed, and the exit code is asserted with that
            // text as the message, so a script that fails makes fixture construction fail with the
            // client's error.
            var err = p.StandardError.ReadToEnd();
            p.WaitForExit();
            Assert.True(p.ExitCode == 0, err);
        }

        static int FreePort()
        {
            // Port 0 lets the operating system assign a free loopback port, which is read back and
            // released.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            var port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        static string FindRoot()
        {
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "xLab.sln"))) dir = dir.Parent;
            return dir.FullName;
        }

        public void Dispose()
        {
            // Processes stop first; IF EXISTS keeps the drop from failing when a database was
            // never created.
            foreach (var p in processes) Stop(p);
            using var db = new MySqlConnection(Server);
            db.Execute($"DROP DATABASE IF EXISTS {Db}_portal; DROP DATABASE IF EXISTS {Db}_cl100; DROP DATABASE IF EXISTS {Db}_xlab;");
        }
    }
}
