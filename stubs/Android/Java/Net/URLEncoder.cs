// Stand-in for Java.Net.URLEncoder (Mono.Android).
namespace Java.Net
{
	public static class URLEncoder
	{
		/// <summary>application/x-www-form-urlencoded: spaces become '+'.</summary>
		public static string Encode (string s, string enc) { return System.Net.WebUtility.UrlEncode (s); }
	}
}
