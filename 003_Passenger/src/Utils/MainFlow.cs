namespace Passenger.Utils
{
	public static class MainFlow
	{
		/// <summary>
		/// Writes an error met at the given place of the flow to the app's log.
		/// </summary>
		public static void Create(string pWhere, string pDescription)
		{
			Application.LogIt(string.Format("{0} - {1}", pWhere, pDescription), true);
		}
	}
}
