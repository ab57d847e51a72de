// Stand-in for the ride server (/TalraTix/Services/{Name}Service.svc/{Request}); filled in with issue [D].
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Configuration;

namespace Passenger.Server
{
	public static class Ride
	{
		public static void Map (WebApplication app, string dataDir, IConfiguration config)
		{
		}
	}
}
