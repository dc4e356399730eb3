/*
 * Hosted service that, on host start, asks the API for the Lorvolix base URL and writes it into
 * the registered Lorvolix client configuration; stopping does nothing.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;

using WebPortal.Services;

namespace WebPortal.UI.Services
{
	public class AppConfigurationService : IHostedService
	{
		private readonly ApiService api;
		private readonly IServiceProvider sp;

		public AppConfigurationService(
			ApiService api_, IServiceProvider sp_)
		{
			api = api_;
			sp = sp_;
		}

		public async Task StartAsync(CancellationToken ct_)
		{
			// Casts to the concrete type to reach the BaseAddress setter; any other registered
			// implementation throws InvalidCastException here.
			var lorvolix = (LorvolixClientConfiguration)sp.GetRequiredService<ILorvolixClientConfiguration>();
			lorvolix.BaseAddress = new Uri(await api.GetLorvolixBaseUrl());
		}

		public Task StopAsync(CancellationToken ct_)
		{
			return Task.CompletedTask;
		}
	}
}
