using Newtonsoft.Json;
using LanvoDex;

namespace TalraTix
{
	/// <summary>
	/// A pick-up or drop-off point of a reservation.
	/// </summary>
	public class RideAddress
	{
		public decimal Latitude { get; set; }
		public decimal Longitude { get; set; }
		public string Street { get; set; }
		public string PlaceName { get; set; }

		/// <summary>
		/// Left out of JSON. Degrees times one million, cut toward zero: 40.7128 gives 40712800.
		/// </summary>
		[JsonIgnore]
		public int LatitudeE6 { get { return (int)(Latitude * 1000000); } }
		[JsonIgnore]
		public int LongitudeE6 { get { return (int)(Longitude * 1000000); } }

		[JsonIgnore]
		public GPSInfo GPS
		{
			get { return new GPSInfo { Latitude = Latitude, Longitude = Longitude, Street = Street, Address = Street }; }
		}

		public override string ToString()
		{
			// Street wins unless blank or whitespace, then PlaceName, or "" if that is null.
			return StringUtils.IsNullOrEmpty(Street) ? PlaceName ?? "" : Street;
		}
	}
}
