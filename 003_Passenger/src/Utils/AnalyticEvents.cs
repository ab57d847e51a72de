namespace Passenger.Utils
{
	/// <summary>
	/// Names of the analytics events the screens log.
	/// </summary>
	public static class AnalyticEvents
	{
		public const string NEW_AREA = "New Passenger Area";
	}
}
