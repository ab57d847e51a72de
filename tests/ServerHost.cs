using System;
using System.Collections.Generic;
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
		readonly List<string> mAnswered;
		public string Url { get; }

		ServerHost (WebApplication app, List<string> answered)
		{
			mApp = app;
			mAnswered = answered;
			Url = app.Urls.First ();
			// The variable is process-wide, which is one reason tests in this assembly never run
			// in parallel.
			Environment.SetEnvironmentVariable ("PASSENGER_WEB_HOST", Url);
		}

		public static async Task<ServerHost> Start (params string[] args)
		{
			// Port 0 lets the system pick a free port. The bound address is known only after
			// StartAsync, which is why Url is read in the constructor. Extra args come after the
			// defaults.
			var app = Passenger.Server.Program.Build (new[] { "--urls", "http://127.0.0.1:0", "--Logging:LogLevel:Default", "Warning" }.Concat (args).ToArray ());
			var answered = new List<string> ();
			// The path is recorded after next returns, so only answered requests count. The lock
			// is needed because requests run concurrently.
			app.Use (async (ctx, next) => { await next (); lock (answered) answered.Add (ctx.Request.Path); });
			await app.StartAsync ();
			return new ServerHost (app, answered);
		}

		/// <summary>How many requests whose path holds the text the server has answered.</summary>
		public int Asked (string text) { lock (mAnswered) return mAnswered.Count (p => p.Contains (text)); }

		public async ValueTask DisposeAsync ()
		{
			// The address is cleared before the server stops.
			Environment.SetEnvironmentVariable ("PASSENGER_WEB_HOST", null);
			await mApp.StopAsync ();
		}
	}
}
