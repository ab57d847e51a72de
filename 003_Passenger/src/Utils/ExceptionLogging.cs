using System;
using System.Text;

namespace Passenger.Utils
{
	public static class ExceptionLogging
	{
		/// <summary>
		/// Reports the exception to the crash logging and returns its message and stack, with
		/// those of each inner exception.
		/// </summary>
		public static string ErrorDescription(Exception pException)
		{
			Application.SendToFlurryError(pException, pException.Message);

			StringBuilder b = new StringBuilder();

			for (Exception e = pException; e != null; e = e.InnerException)
			{
				b.AppendFormat("{0}: {1}\r\n{2}\r\n", e.GetType().FullName, e.Message, e.StackTrace);
			}

			return b.ToString();
		}
	}
}
