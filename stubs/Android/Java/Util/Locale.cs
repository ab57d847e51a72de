// Stand-in for Java.Util.Locale (Mono.Android).
namespace Java.Util
{
	public class Locale : Java.Lang.Object
	{
		public static readonly Locale Us = new Locale ("en", "US");
		/// <summary>
		/// Both arguments are dropped here; java.util.Locale keeps them.
		/// </summary>
		public Locale (string language, string country) { }
	}
}
