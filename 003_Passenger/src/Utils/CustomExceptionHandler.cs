namespace Passenger.Utils
{
	/// <summary>
	/// Reports an exception no Java thread caught to the crash logging.
	/// </summary>
	public class CustomExceptionHandler : Java.Lang.Object, Java.Lang.Thread.IUncaughtExceptionHandler
	{
		public void UncaughtException(Java.Lang.Thread thread, Java.Lang.Throwable ex)
		{
			Application.LogIt("Uncaught " + ex.Message, true);
			Application.SendToFlurryError(ex, ex.Message);
		}
	}
}
