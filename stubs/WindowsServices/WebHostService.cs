// Stand-in for Microsoft.AspNetCore.Hosting.WindowsServices.WebHostService (package not served
// here): a Windows service that starts an IWebHost when the service starts and stops it when the
// service stops; a host that stops by itself stops the service.
using System.ComponentModel;
using System.ServiceProcess;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;

namespace Microsoft.AspNetCore.Hosting.WindowsServices
{
    [DesignerCategory("Code")]
    public class WebHostService : ServiceBase
    {
        private readonly IWebHost host;
        private bool stopRequestedByWindows;

        public WebHostService(IWebHost host)
        {
            this.host = host;
        }

        protected sealed override void OnStart(string[] args)
        {
            OnStarting(args);
            host.Services.GetRequiredService<IHostApplicationLifetime>().ApplicationStopped.Register(() =>
            {
                if (!stopRequestedByWindows)
                    Stop();
            });
            host.Start();
            OnStarted();
        }

        protected sealed override void OnStop()
        {
            stopRequestedByWindows = true;
            OnStopping();
            try
            {
                host.StopAsync().GetAwaiter().GetResult();
            }
            finally
            {
                host.Dispose();
                OnStopped();
            }
        }

        protected virtual void OnStarting(string[] args) { }

        protected virtual void OnStarted() { }

        protected virtual void OnStopping() { }

        protected virtual void OnStopped() { }
    }
}
