/*
 * Runs the web host as a Windows service. WindowsService writes a log line at each lifecycle step
 * and then calls the base method, so the host still starts and stops. RunAsWindowsService hands an
 * instance to ServiceBase.Run.
 */
using System.ComponentModel;

using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.WindowsServices;

using Serilog;

namespace WebPortal.UI.Services
{
	[DesignerCategory("Code")]
	class WindowsService : WebHostService
	{
		public WindowsService(
			IWebHost host) : base(host)
		{
			Log.Information("Service class instance created");
		}

		protected override void OnStarting(string[] args)
		{
			Log.Information("Service starting");
			base.OnStarting(args);
		}

		protected override void OnStarted()
		{
			Log.Information("Service started");
			base.OnStarted();
		}

		protected override void OnStopping()
		{
			Log.Information("Service stopping");
			base.OnStopping();
		}
	}

	public static class WebHostServiceExtensions
	{
		public static void RunAsWindowsService(
			this IWebHost host)
		{
			var webHostService = new WindowsService(host);
			// Blocks until the service is stopped.
			System.ServiceProcess.ServiceBase.Run(webHostService);
		}
	}
}
