using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using LanvoDex.GPS;
using Newtonsoft.Json;
using Xunit;

namespace Passenger.Tests
{
	public class GpsTests
	{
		static readonly Coordinate Colfax = new Coordinate (39.739359m, -104.983614m);
		static readonly Coordinate Larimer = new Coordinate (39.747017m, -105.000046m);

		[Fact]
		public async Task ReverseGeoCodeGivesTheNearestAddressAndBingPastTheQuota ()
		{
			await using (await ServerHost.Start ()) {
				var lDetail = MapHelper.ReverseGeoCode (39.7394m, -104.9836m);
				Assert.Equal ("OK", lDetail.status);
				Assert.Equal (("619 E Colfax Ave", "Denver", "CO", "80203"), (lDetail.Street, lDetail.City, lDetail.State, lDetail.ZipCode));
			}
			// With a Google quota of 0 the lookup goes to Bing, and its answer comes back in the
			// Google shape.
			await using (await ServerHost.Start ("--GoogleQuota", "0")) {
				var lDetail = MapHelper.ReverseGeoCode (39.7394m, -104.9836m);
				Assert.Equal ("route", lDetail.results[0].address_components[0].types[0]);
				Assert.Equal (("619 E Colfax Ave", "Denver", "CO", "80203"), (lDetail.Street, lDetail.City, lDetail.State, lDetail.ZipCode));
			}
		}

		[Fact]
		public async Task DrivingDistanceForOneDestinationAndTheBingRoutePastTheQuota ()
		{
			double lMiles = MapHelper.Distance (Colfax, Larimer, UnitsOfLength.Miles);
			await using (await ServerHost.Start ()) {
				var lDistance = MapHelper.DrivingDistance (Colfax, Larimer);
				Assert.Equal ("619 E Colfax Ave", lDistance.PickUpAddress);
				Assert.StartsWith ("1417 Larimer St", lDistance.DropOffAddress);
				Assert.Equal (lMiles, (double)lDistance.Distance, 1);
				// Travel time is whole minutes at 11.176 m/s, which is 25 mph. Miles × 1609.344
				// gives metres.
				Assert.Equal (Math.Floor (lMiles * 1609.344 / 11.176 / 60), (double)lDistance.TravelTime);
			}
			await using (await ServerHost.Start ("--GoogleQuota", "0")) {
				var lDistance = MapHelper.DrivingDistance (Colfax, Larimer);
				// The fallback route gives no addresses.
				Assert.Null (lDistance.PickUpAddress);
				Assert.Equal (lMiles, (double)lDistance.Distance, 1);
				Assert.True (lDistance.TravelTime > 0);
			}
		}

		[Fact]
		public async Task DrivingDistanceForManyKeepsTheOrderAndEstimatesPastTheQuota ()
		{
			var lEnds = new List<Coordinate> { Larimer, Colfax };
			await using (await ServerHost.Start ()) {
				// Results follow the order of the destinations given.
				var lDistances = MapHelper.DrivingDistance (Colfax, lEnds);
				Assert.Equal (2, lDistances.Count);
				Assert.StartsWith ("1417 Larimer St", lDistances[0].DropOffAddress);
				// Start and end are the same point, so the distance is 0.
				Assert.Equal (0m, lDistances[1].Distance);
			}
			await using (await ServerHost.Start ("--GoogleQuota", "0")) {
				var lDistances = MapHelper.DrivingDistance (Colfax, lEnds);
				double lMiles = MapHelper.Distance (Colfax, Larimer, UnitsOfLength.Miles);
				Assert.Equal (lMiles, (double)lDistances[0].Distance, 6);
				// Past the quota the estimate is the straight-line distance, at two minutes per
				// mile.
				Assert.Equal (lMiles * 2, (double)lDistances[0].TravelTime, 6);
				var lPoint = new Coordinate (39.724m, -104.99m);	// the same point twice: rounding puts the cosine sum above 1
				lDistances = MapHelper.DrivingDistance (lPoint, new List<Coordinate> { lPoint, Larimer });
				Assert.Equal (2, lDistances.Count);
				// Math.Acos of a value above 1 is NaN, yet the distance still comes back as 0.
				Assert.Equal (0m, lDistances[0].Distance);
			}
		}

		[Fact]
		public async Task PlaceDetailResolvesAReference ()
		{
			await using (await ServerHost.Start ()) {
				var lDetail = await MapHelper.PlaceDetail ("place7", "key");
				Assert.Equal (("1417 Larimer St", "Denver", "CO", "80202", "US"), (lDetail.Street, lDetail.City, lDetail.State, lDetail.ZipCode, lDetail.Country));
				// An unknown reference gives a null result rather than an exception.
				Assert.Null ((await MapHelper.PlaceDetail ("nowhere", "key")).result);
			}
		}

		[Fact]
		public void DistanceInTheThreeUnits ()
		{
			var lDenver = new Coordinate (39.7392m, -104.9903m);
			var lBoulder = new Coordinate (40.0150m, -105.2705m);
			Assert.Equal (24.2, MapHelper.Distance (lDenver, lBoulder, UnitsOfLength.Miles), 1);
			// Kilometres and nautical miles are the miles times a fixed factor.
			Assert.Equal (24.2 * 1.609344, MapHelper.Distance (lDenver, lBoulder, UnitsOfLength.Kilometer), 1);
			Assert.Equal (24.2 * 0.868976242, MapHelper.Distance (lDenver, lBoulder, UnitsOfLength.NauticalMiles), 1);
		}

		[Theory]
		[InlineData ("Main St, Springfield 80203", "80203")]
		[InlineData ("Main St, Springfield 80203-1234", "80203-1234")]
		[InlineData ("Main St, Springfield", "")]
		public void PlaceZipCodeFallsBackToTheVicinity (string pVicinity, string pZip)
		{
			var lDetail = JsonConvert.DeserializeObject<GooglePlaceDetail> (JsonConvert.SerializeObject (new {
				result = new { address_components = new[] { new { long_name = "Main St", types = new[] { "route" } } }, vicinity = pVicinity } }));
			// Without a postal-code component, the zip is the trailing five digits (or ZIP+4) of
			// the vicinity, or empty when there are none.
			Assert.Equal (pZip, lDetail.ZipCode);
		}
	}
}
