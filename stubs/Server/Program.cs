// Stand-in for the web services the app calls (ride server, Google and Bing map services), on 127.0.0.1.
// Start: dotnet run --project stubs/Server -- --urls http://127.0.0.1:5080
using System;
using System.IO;
using Microsoft.AspNetCore.Builder;

namespace Passenger.Server
{
	public static class Program
	{
		public static void Main (string[] args)
		{
			Build (args).Run ();
		}

		public static WebApplication Build (string[] args)
		{
			var builder = WebApplication.CreateBuilder (args);
			var app = builder.Build ();
			string data = Path.Combine (AppContext.BaseDirectory, "data");
			Maps.Map (app, data, builder.Configuration);
			Ride.Map (app, data, builder.Configuration);
			return app;
		}
	}
}
