// Stand-in for the Google Geocoding / Distance Matrix / Places Autocomplete / Place Details and Bing Locations / Routes
// services: every answer is computed from the address table in data/addresses.json.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;

namespace Passenger.Server
{
	public static class Maps
	{
		public class Address
		{
			public string number { get; set; }
			public string route { get; set; }
			public string city { get; set; }
			public string state { get; set; }
			public string zip { get; set; }
			public string country { get; set; }
			public double lat { get; set; }
			public double lng { get; set; }
			public string Street => number + " " + route;
			public string Formatted => $"{Street}, {city}, {state} {zip}, USA";
			public string Reference { get; set; }
		}

		// Average driving speed used for every duration, in metres per second (about 25 mph).
		public const double Speed = 11.176;

		static List<Address> mAddresses;
		static int mGoogleCalls;

		/// <summary>
		/// No API key is read or checked here, unlike the Google and Bing services, which require
		/// one.
		/// </summary>
		public static void Map (WebApplication app, string dataDir, IConfiguration config)
		{
			mAddresses = JsonSerializer.Deserialize<List<Address>> (File.ReadAllText (Path.Combine (dataDir, "addresses.json")));
			for (int i = 0; i < mAddresses.Count; i++)
				mAddresses[i].Reference = "place" + i;
			// GoogleQuota: how many Google requests are answered before OVER_QUERY_LIMIT; unset means unlimited.
			int quota = config.GetValue ("GoogleQuota", int.MaxValue);
			Func<bool> over = () => System.Threading.Interlocked.Increment (ref mGoogleCalls) > quota;
			var limit = new { status = "OVER_QUERY_LIMIT" };

			app.MapGet ("/maps/api/geocode/json", (string latlng) => {
				if (over ()) return Results.Json (limit);
				var p = Point (latlng);
				var found = Nearest (p.lat, p.lng).Take (3).Select (a => new { address_components = Components (a), formatted_address = a.Formatted, geometry = Geometry (a), types = new[] { "street_address" } });
				return Results.Json (new { results = found, status = "OK" });
			});
			// Distances here are great-circle distances and durations assume the fixed Speed,
			// unlike Google's Distance Matrix, which measures along roads.
			app.MapGet ("/maps/api/distancematrix/json", (string origins, string destinations) => {
				if (over ()) return Results.Json (limit);
				var o = Point (origins);
				var ends = destinations.Split ('|').Select (Point).ToList ();
				var elements = ends.Select (d => {
					double m = Metres (o.lat, o.lng, d.lat, d.lng);
					return new { distance = new { text = (m / 1609.344).ToString ("0.0", CultureInfo.InvariantCulture) + " mi", value = (int)Math.Round (m) },
						duration = new { text = Math.Round (m / Speed / 60) + " mins", value = (int)Math.Round (m / Speed) }, status = "OK" };
				});
				return Results.Json (new { destination_addresses = ends.Select (d => Nearest (d.lat, d.lng).First ().Formatted), origin_addresses = new[] { Nearest (o.lat, o.lng).First ().Formatted },
					rows = new[] { new { elements } }, status = "OK" });
			});
			app.MapGet ("/maps/api/place/autocomplete/json", (string input, string location) => {
				if (over ()) return Results.Json (limit);
				var p = Point (location);
				string text = (input ?? "").Trim ();
				var found = Nearest (p.lat, p.lng).Where (a => text.Split (new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries).All (w => a.Formatted.Contains (w, StringComparison.OrdinalIgnoreCase)))
					.OrderBy (a => a.Formatted.StartsWith (text, StringComparison.OrdinalIgnoreCase) ? 0 : 1).Take (5)
					.Select (a => new { description = a.Formatted, id = a.Reference, reference = a.Reference,
						matched_substrings = new[] { new { length = text.Length, offset = a.Formatted.IndexOf (text, StringComparison.OrdinalIgnoreCase) } },
						terms = new[] { new { value = a.Street, offset = 0 }, new { value = a.city, offset = a.Street.Length + 2 } }, types = new[] { "street_address" } }).ToList ();
				return Results.Json (new { predictions = found, status = found.Count > 0 ? "OK" : "ZERO_RESULTS" });
			});
			app.MapGet ("/maps/api/place/details/json", (string reference) => {
				if (over ()) return Results.Json (limit);
				var a = mAddresses.FirstOrDefault (x => x.Reference == reference);
				if (a == null) return Results.Json (new { status = "NOT_FOUND" });
				return Results.Json (new { result = new { address_components = Components (a), formatted_address = a.Formatted, geometry = Geometry (a), name = a.Street,
					reference = a.Reference, types = new[] { "street_address" }, vicinity = $"{a.Street}, {a.city}" }, status = "OK" });
			});
			app.MapGet ("/REST/v1/Locations/{point}", (string point) => {
				var p = Point (point);
				var a = Nearest (p.lat, p.lng).First ();
				return Results.Json (new { resourceSets = new[] { new { resources = new[] { new { address = new { addressLine = a.Street, locality = a.city, adminDistrict = a.state,
					countryRegion = "United States", postalCode = a.zip } } } } } });
			});
			// Gives the straight-line distance in kilometres and seconds at Speed, unlike Bing,
			// which measures along the driving route.
			app.MapGet ("/REST/v1/Routes/Driving", (HttpRequest request) => {
				var s = Point (request.Query["wp.0"]);
				var e = Point (request.Query["wp.1"]);
				double m = Metres (s.lat, s.lng, e.lat, e.lng);
				return Results.Json (new { resourceSets = new[] { new { resources = new[] { new { routeLegs = new[] { new { travelDistance = m / 1000, travelDuration = m / Speed } } } } } } });
			});
		}

		static (double lat, double lng) Point (string text)
		{
			var parts = text.Split (',');
			return (double.Parse (parts[0].Trim (), CultureInfo.InvariantCulture), double.Parse (parts[1].Trim (), CultureInfo.InvariantCulture));
		}

		static IEnumerable<Address> Nearest (double lat, double lng)
		{
			return mAddresses.OrderBy (a => Metres (lat, lng, a.lat, a.lng));
		}

		static object[] Components (Address a)
		{
			return new object[] {
				new { long_name = a.number, short_name = a.number, types = new[] { "street_number" } },
				new { long_name = a.route, short_name = a.route, types = new[] { "route" } },
				new { long_name = a.city, short_name = a.city, types = new[] { "locality", "political" } },
				new { long_name = a.state, short_name = a.state, types = new[] { "administrative_area_level_1", "political" } },
				new { long_name = "United States", short_name = a.country, types = new[] { "country", "political" } },
				new { long_name = a.zip, short_name = a.zip, types = new[] { "postal_code" } } };
		}

		static object Geometry (Address a)
		{
			return new { location = new { a.lat, a.lng } };
		}

		// Great-circle distance in metres (haversine).
		public static double Metres (double lat1, double lng1, double lat2, double lng2)
		{
			double r = Math.PI / 180, dLat = (lat2 - lat1) * r, dLng = (lng2 - lng1) * r;
			double h = Math.Sin (dLat / 2) * Math.Sin (dLat / 2) + Math.Cos (lat1 * r) * Math.Cos (lat2 * r) * Math.Sin (dLng / 2) * Math.Sin (dLng / 2);
			return 6371000 * 2 * Math.Asin (Math.Sqrt (h));
		}
	}
}
