/*
 * Runs the portal process with a command-line switch, speaks to it over standard input and output,
 * and always stops it in finally; the encrypted value from one run configures a normal portal
 * start.
 */
using System.Diagnostics;
using System.Linq;
using Xunit;

namespace WebPortal.Tests
{
    [Collection("portal")]
    public class CommandLineTests
    {
        readonly PortalHost host;

        public CommandLineTests(PortalHost host_) { host = host_; }

        static string ReadLineWith(Process p_, string text_)
        {
            string line;
            // Discards output lines until one contains the text, blocking while the process has
            // not written it yet.
            while (!(line = p_.StandardOutput.ReadLine()).Contains(text_)) { }
            return line;
        }

        [Fact]
        public void PasswordHash_hashes_a_password_and_validates_it()
        {
            var p = host.StartPortalProcess("--password-hash", host.Env());
            try
            {
                p.StandardInput.WriteLine("s3cret");
                var hash = ReadLineWith(p, "Password: ").Split("Password: ")[1];
                // The text after "Password: " must have three colon-separated parts, and feeding
                // it back must validate.
                Assert.Equal(3, hash.Split(':').Length);
                p.StandardInput.WriteLine(hash);
                Assert.Equal("Valid: True", ReadLineWith(p, "Valid: "));
            }
            finally { host.Stop(p); }
        }

        [Fact]
        public void SecretsAutomation_encrypts_a_value_the_portal_decrypts_at_start()
        {
            // Port 0 lets the system pick any free port.
            var p = host.StartPortalProcess("--secrets-automation --urls http://127.0.0.1:0", host.Env());
            string encrypted;
            try
            {
                p.StandardInput.WriteLine(host.Cn("portal"));
                Assert.Equal(host.Cn("portal"), p.StandardOutput.ReadLine());
                encrypted = p.StandardOutput.ReadLine();
                Assert.DoesNotContain("Database", encrypted);
            }
            finally { host.Stop(p); }

            var env = host.Env();
            // Double underscores map to nested configuration keys, so these replace the portal
            // connection with its encrypted form.
            env["ApiDb__portal__cn"] = encrypted;
            env["ApiDb__portal__encrypted"] = "true";
            var http = host.StartPortal(env);
            Assert.Equal("Clinical laboratory web portal", http.GetStringAsync("api/wp2/branding/text/tag_lines").Result);
        }
    }
}
