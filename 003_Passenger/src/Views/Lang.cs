namespace Passenger.Views
{
	/// <summary>
	/// Status codes sent to and read from the ride server, and the texts shown with them.
	/// </summary>
	public static class Lang
	{
		public const string RIDER_REQUEST_CANCELED = "RIDER_REQUEST_CANCELED";
		public const string RESERVATION_STATUS_FULFILLED = "FULFILLED";
		public const string ERROR_MSG_REQUEST_NOT_SUBMITTED = "Request Not Submitted";
		public const string ERROR_MSG_NOT_SUBMITTED_PLEASE_RETRY = "Your request was not submitted. Please retry. ";
	}
}
