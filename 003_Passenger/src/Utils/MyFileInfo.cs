/*
 * Plain property bag holding phone numbers, a UUID, PIN, email, VIP code and a tour-shown flag.
 */
namespace Passenger.Utils
{
	public class MyFileInfo
	{
		public string DevicePhoneNo {get;set;}
		public string UUID { get;set;}
		public string PassengerCell { get;set;}
		public string PIN{get;set;}
		public string EMail {get;set;}
		public bool  TourDisplayed{get;set;}
		public string  VIPCode{get;set;}

	}
}
