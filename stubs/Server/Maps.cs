// Stand-in for the Google Geocoding / Distance Matrix / Places and Bing Locations / Routes services.
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Configuration;

namespace Passenger.Server
{
	public static class Maps
	{
		public static void Map (WebApplication app, string dataDir, IConfiguration config)
		{
		}
	}
}
