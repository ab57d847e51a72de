namespace Passenger.Forms.Templates
{
	/// <summary>
	/// Names of the analytics events the screens log.
	/// </summary>
	public static class AnalyticsStrings
	{
		public const string AddCreditCard = "Add Credit Card";

		public static string DisplayStep(string pStep)
		{
			return string.Format("Display Step: {0}", pStep);
		}
	}
}
