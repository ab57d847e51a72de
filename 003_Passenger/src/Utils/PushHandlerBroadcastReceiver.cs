namespace Passenger.Utils
{
	/// <summary>
	/// Push (GCM) settings of the app: the sender ids the device registers with.
	/// </summary>
	public class PushHandlerBroadcastReceiver
	{
		public static string[] SENDER_IDS = new string[] { "YOUR_GCM_SENDER_ID" };
	}
}
