/*
 * Starts the web portal host either interactively or as a Windows service, depending on the parsed
 * command-line options. The RunService flag decides the working directory, whether logs also go to
 * the console, and how the host is run. Any exception while building or running the host returns
 * exit code 1, and logs are flushed on every exit path.
 */
using Microsoft.AspNetCore;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Serilog;
using Serilog.Events;
using Serilog.Sinks.SystemConsole.Themes;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using WebPortal.UI;
using WebPortal.UI.Extensions;
using WebPortal.UI.Services;

namespace WebPortal.UI
{
    public class Program
    {
        /// <summary>
        /// Main static method
        /// </summary>
        /// <param name="args">Input arguments from command string</param>
        /// <returns>Exit code</returns>
        public static int Main(string[] args)
        {
            var allArgs = args.ToList();

            // This must run before Options is read, both here and inside the Serilog callback
            // further down.
            ArgsHandler.ParseAndHandle(allArgs);

            if (ArgsHandler.Options.RunService)
            {
                // Windows services usually start in the system directory. Moving to the
                // executable's folder anchors the content root and the relative log path.
                var pathToExe = Process.GetCurrentProcess().MainModule.FileName;
                var pathToContentRoot = Path.GetDirectoryName(pathToExe);

                Directory.SetCurrentDirectory(pathToContentRoot);
            }

            Console.WriteLine("Current directory before building WebHost: " + Directory.GetCurrentDirectory());

            try
            {
                var host = WebHost.CreateDefaultBuilder<Startup>(args)
                    .ConfigureServices(svc =>
                    {
                        svc.AddHostedService<AppConfigurationService>();
                    })
                    .ConfigureAppConfiguration((builderContext, options) =>
                    {
                        var env = builderContext.HostingEnvironment;

                        // These optional files are added after the default sources, so later files
                        // override earlier keys. For example, Development on machine HOST gives
                        // appsettings.Development.host.json, then the user file, then the
                        // user-and-machine file, with names lowercased.
                        options.AddJsonFile($"appsettings.{env.EnvironmentName}.{Environment.MachineName.ToLower()}.json", true);
                        options.AddJsonFile($"appsettings.{env.EnvironmentName}.{Environment.UserName.ToLower()}.json", true);
                        options.AddJsonFile($"appsettings.{env.EnvironmentName}.{Environment.UserName.ToLower()}.{Environment.MachineName.ToLower()}.json", true);
                    })
                    .ConfigureKestrel((builderContext, serverOptions) =>
                    {
                        var configuration = builderContext.Configuration;

                        // The database entries and the HTTPS certificate setting go through the
                        // Unprotect extension inside the Kestrel callback, where the built
                        // configuration is available.
                        configuration.Unprotect("ApiDb:portal", "cn");
                        configuration.Unprotect("ApiDb:xlab", "cn");
                        configuration.Unprotect("ApiDb:client_prefix", "cn");
                        configuration.Unprotect("Kestrel:EndPoints:Https:Certificate", "Password");
                    })
                    .UseSerilog((builderContext, options) =>
                    {
                        options
                            .ReadFrom.Configuration(builderContext.Configuration)
                            .Enrich.FromLogContext();

                        var outputTemplate = "[{Timestamp:HH:mm:ss} {Level}] {SourceContext}{NewLine}{Message:lj}{NewLine}{Exception}{NewLine}";

                        // A service has no console, so the console sink is added only when running
                        // interactively.
                        if (!ArgsHandler.Options.RunService)
                        {
                            options.WriteTo.Console(
                                LogEventLevel.Verbose,
                                outputTemplate,
                                theme: AnsiConsoleTheme.Code
                            );
                        }

                        // This path is relative to the working directory. Files roll daily, keep
                        // the 31 most recent, and are capped at 5,000,000 bytes each. Setting
                        // shared to true lets several processes write the same file.
                        options.WriteTo.File(
                            Path.Combine("..", "logs", "wp2..log"),
                            LogEventLevel.Verbose,
                            retainedFileCountLimit: 31,
                            outputTemplate: outputTemplate,
                            fileSizeLimitBytes: 5000000,
                            shared: true,
                            rollingInterval: RollingInterval.Day,
                            flushToDiskInterval: TimeSpan.FromSeconds(5)
                        );

                    }).Build();

                Log.Warning("Current directory: " + Directory.GetCurrentDirectory());

                if (ArgsHandler.Options.RunService)
                {
                    Log.Information("Running as Windows Service");

                    // Like Run, this blocks until shutdown, so the return of 0 is reached only
                    // after the host stops.
                    host.RunAsWindowsService();
                }
                else
                {
                    Log.Information("Running interactively");

                    host.Run();
                }

                return 0;
            }
            catch (Exception ex)
            {
                // Serilog may not be set up if the build failed, so the error goes straight to the
                // console.
                Console.WriteLine($"Host terminated unexpectedly: {ex.Message}{Environment.NewLine}{ex.StackTrace}");
                return 1;
            }
            finally
            {
                Log.CloseAndFlush();
            }
        }
    }
}
