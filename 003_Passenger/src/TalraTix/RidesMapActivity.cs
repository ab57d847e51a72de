namespace TalraTix
{
	/// <summary>
	/// Names of the "name=value" settings the server sends with the nearby drivers.
	/// </summary>
	public static class RidesMapActivity
	{
		public const string ASVC_CURRENT_DRIVER_GPS_AGE_SECS = "ASVC_CURRENT_DRIVER_GPS_AGE_SECS";
		public const string ASVC_CURRENT_DRIVER_SEARCH_RADIUS = "ASVC_CURRENT_DRIVER_SEARCH_RADIUS";
		public const string ASVC_NATIONAL_SERVER_CALL_URL = "ASVC_NATIONAL_SERVER_CALL_URL";
	}
}
