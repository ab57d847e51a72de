using System.Collections.Generic;
using Newtonsoft.Json;
using Passenger.Utils;

namespace TalraTix
{
	/// <summary>
	/// A driver with fleet, vehicle, rates, ratings and last position.
	/// </summary>
	public class RideDriver
	{
		public long DriverID { get; set; }
		public string DriverName { get; set; }
		public string DriverCell { get; set; }
		public string Fleet { get; set; }
		public bool IsFleet { get; set; }
		public string VehicleColor { get; set; }
		public string VehicleType { get; set; }
		public string VehicleNo { get; set; }
		public string ServiceType { get; set; }
		public int MaxPassengers { get; set; }
		public decimal BaseRate { get; set; }
		public decimal MileageRate { get; set; }
		public int StarRating { get; set; }
		public int LikePercent { get; set; }
		public int LikesCount { get; set; }
		public int ReplyPercent { get; set; }
		public int ReplyCount { get; set; }
		public bool Favorite { get; set; }
		public bool Referred { get; set; }
		public int FavoriteSortOrder { get; set; }
		public int ReferredSortOrder { get; set; }
		public string MinsAway { get; set; }
		public GPSInfo GPS { get; set; }
		public RideImage Picture { get; set; }
		public RideImage Thumbnail { get; set; }
		public List<RideReservation> ReservationList { get; set; }

		[JsonIgnore]
		public DriverCard DriverCardView { get; set; }

		public RideDriver()
		{
			GPS = new GPSInfo();
			Picture = new RideImage();
		}

		/// <summary>
		/// The driver's last position for the reservation in ReservationList; its Message carries
		/// "PUSHALERTCODE=n" with the reservation's status. Null when the server can't be reached.
		/// </summary>
		public GPSInfo GetDriverLocation()
		{
			return RideService.Post<GPSInfo>("Driver", "GetDriverLocation", this);
		}
	}
}
