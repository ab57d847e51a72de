using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace TalraTix
{
	/// <summary>
	/// A position with its address, as the device or a driver reports it.
	/// </summary>
	public class GPSInfo
	{
		public decimal Latitude { get; set; }
		public decimal Longitude { get; set; }
		public double LatLonAccuracy { get; set; }
		public float Speed { get; set; }
		public string GpsTime { get; set; }
		public string Method { get; set; }
		public string Address { get; set; }
		public string Street { get; set; }
		public string City { get; set; }
		public string State { get; set; }
		public string Country { get; set; }
		public string ZipCode { get; set; }
		public string Message { get; set; }
		public bool TeldaTiaDriver { get; set; }
		public List<string> Settings { get; set; }

		[JsonIgnore]
		public int LatitudeE6 { get { return (int)(Latitude * 1000000); } }
		[JsonIgnore]
		public int LongitudeE6 { get { return (int)(Longitude * 1000000); } }
		[JsonIgnore]
		public double LatitudeAsDouble { get { return (double)Latitude; } }
		[JsonIgnore]
		public double LongitudeAsDouble { get { return (double)Longitude; } }

		/// <summary>
		/// The drivers the server finds near this position, with its settings; an empty list when
		/// the server can't be reached.
		/// </summary>
		public async Task<DriversContainer> GetNearByDriversSync()
		{
			DriversContainer drivers = await RideService.PostAsync<DriversContainer>("GPS", "GetNearByDrivers", this);

			if (drivers == null)
				drivers = new DriversContainer { ErrorMsg = RideService.NoAnswer };
			if (drivers.LocalDrivers == null)
				drivers.LocalDrivers = new List<RideDriver>();

			return drivers;
		}
	}
}
