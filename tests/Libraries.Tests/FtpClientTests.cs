/*
 * Runs FTPClient upload and download against a real FTP server, started once per test class by the
 * LocalFtpServer fixture. The fixture picks a free loopback port and starts a Python script that
 * serves a temp folder. It then polls until the port accepts connections. Each test builds its own
 * client on that port and checks three things: the file contents, the last progress percentage,
 * and the error string passed to the completion events.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using ftpClient;
using Xunit;

/// <summary>
/// Starts Debian's pyftpdlib FTP server on 127.0.0.1 over a folder the test makes. Mono's
/// FtpWebRequest asks SIZE before any TYPE command, which pyftpdlib refuses in ASCII mode, so the
/// server answers SIZE as in binary mode.
/// </summary>
public sealed class LocalFtpServer : IDisposable
{
    public readonly string Root = Path.Combine(Path.GetTempPath(), "ftp-" + Guid.NewGuid().ToString("N"));
    public readonly int Port;
    readonly Process server;

    public LocalFtpServer()
    {
        Directory.CreateDirectory(Root);
        // Binding to port 0 lets the OS choose a free port. The listener is stopped at once so the
        // Python server can bind the same number.
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        Port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        // The try/finally restores the previous transfer type even when SIZE fails, so later
        // transfers keep the mode the client set.
        const string script = "import sys\n" +
            "from pyftpdlib.authorizers import DummyAuthorizer\n" +
            "from pyftpdlib.handlers import FTPHandler\n" +
            "from pyftpdlib.servers import FTPServer\n" +
            "class Handler(FTPHandler):\n" +
            "    def ftp_SIZE(self, path):\n" +
            "        kept, self._current_type = self._current_type, 'i'\n" +
            "        try: return FTPHandler.ftp_SIZE(self, path)\n" +
            "        finally: self._current_type = kept\n" +
            "auth = DummyAuthorizer()\n" +
            "auth.add_user('lab', 'secret', sys.argv[2], perm='elradfmw')\n" +
            "Handler.authorizer = auth\n" +
            "FTPServer(('127.0.0.1', int(sys.argv[1])), Handler).serve_forever()\n";
        var scriptFile = Path.Combine(Path.GetTempPath(), "ftp-" + Guid.NewGuid().ToString("N") + ".py");
        File.WriteAllText(scriptFile, script);
        server = Process.Start(new ProcessStartInfo("/usr/bin/python3", $"{scriptFile} {Port} {Root}")
        { UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true });
        // Both redirected pipes are drained asynchronously, so the server cannot stall on a full
        // pipe buffer.
        server.BeginErrorReadLine();
        server.BeginOutputReadLine();
        // Tries up to 100 times, 100 ms apart, for about ten seconds in all. The first successful
        // connect returns from the constructor; the constructor throws only if every attempt is
        // refused.
        for (int i = 0; i < 100; i++)
        {
            try { using (new TcpClient("127.0.0.1", Port)) return; }
            catch (SocketException) { Thread.Sleep(100); }
        }
        throw new InvalidOperationException("the FTP server did not start");
    }

    public void Dispose()
    {
        // The process is killed only while it is still running. Deleting Root also removes
        // everything the tests uploaded.
        if (!server.HasExited) server.Kill();
        Directory.Delete(Root, true);
    }
}

public class FtpClientTests : IClassFixture<LocalFtpServer>
{
    readonly LocalFtpServer ftp;
    public FtpClientTests(LocalFtpServer ftp) { this.ftp = ftp; }

    [Fact]
    public void Upload_and_download_a_file_with_progress_and_completion_events()
    {
        var client = new FTPClient($"ftp://127.0.0.1:{ftp.Port}", "lab", "secret");
        var local = Path.GetTempFileName();
        // A seeded Random fills 10000 bytes with the same binary content every run. The
        // byte-for-byte comparisons would show any conversion applied in transit.
        var data = new byte[10000];
        new Random(1).NextBytes(data);
        File.WriteAllBytes(local, data);
        var upProgress = new List<decimal>();
        var downProgress = new List<decimal>();
        string upError = null, downError = null;
        client.UploadProgressChange += (s, e) => upProgress.Add(e.PctUploaded);
        client.UploadComplete += (s, e) => upError = e.error;
        client.DownloadProgressChange += (s, e) => downProgress.Add(e.PctDownloaded);
        client.DownloadComplete += (s, e) => downError = e.error;

        // FtpError serves as the assertion message, so a failure shows the client's own reason.
        Assert.True(client.upload("data.bin", local), client.FtpError);
        Assert.Equal(data, File.ReadAllBytes(Path.Combine(ftp.Root, "data.bin")));
        // A successful transfer reports an empty string, not null. Null here would mean
        // UploadComplete never fired.
        Assert.Equal("", upError);
        Assert.Equal(100m, upProgress[upProgress.Count - 1]);

        var back = local + ".back";
        Assert.True(client.download("data.bin", back), client.FtpError);
        Assert.Equal(data, File.ReadAllBytes(back));
        Assert.Equal("", downError);
        Assert.Equal(100m, downProgress[downProgress.Count - 1]);
    }

    [Fact]
    public void Download_of_a_missing_file_fails_and_reports_the_error()
    {
        var client = new FTPClient($"ftp://127.0.0.1:{ftp.Port}", "lab", "secret");
        string error = null;
        client.DownloadComplete += (s, e) => error = e.error;

        // The error handed to DownloadComplete must be the same string that is left in FtpError.
        Assert.False(client.download("nothing-here.bin", Path.GetTempFileName()));
        Assert.NotEqual("", client.FtpError);
        Assert.Equal(client.FtpError, error);
    }
}
