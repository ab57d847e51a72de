using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;

[assembly: Xunit.CollectionBehavior (DisableTestParallelization = true)]

namespace Passenger.Tests
{
	/// <summary>The server stand-in on a free 127.0.0.1 port, with PASSENGER_WEB_HOST pointing at it.</summary>
	public sealed class ServerHost : IAsyncDisposable
	{
		readonly WebApplication mApp;
		public string Url { get; }

		ServerHost (WebApplication app)
		{
			mApp = app;
			Url = app.Urls.First ();
			Environment.SetEnvironmentVariable ("PASSENGER_WEB_HOST", Url);
		}

		public static async Task<ServerHost> Start (params string[] args)
		{
			var app = Passenger.Server.Program.Build (new[] { "--urls", "http://127.0.0.1:0", "--Logging:LogLevel:Default", "Warning" }.Concat (args).ToArray ());
			await app.StartAsync ();
			return new ServerHost (app);
		}

		public async ValueTask DisposeAsync ()
		{
			Environment.SetEnvironmentVariable ("PASSENGER_WEB_HOST", null);
			await mApp.StopAsync ();
		}
	}
}
