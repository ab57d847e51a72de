// Stand-in for Java.IO.File and Java.IO.IOException (Mono.Android).
namespace Java.IO
{
	public class File : Java.Lang.Object
	{
		/// <summary>
		/// A null path is kept here; java.io.File throws NullPointerException.
		/// </summary>
		public File (string path) { Path = path; }
		public string Path { get; }
		public override string ToString () { return Path; }
	}

	public class IOException : Java.Lang.Exception
	{
		public IOException (string message) : base (message) { }
	}
}
