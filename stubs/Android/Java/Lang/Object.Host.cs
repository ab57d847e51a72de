// Stand-in for the conversions Mono.Android gives Java.Lang.Object (boxing .NET values as Java objects, e.g. for View.Tag).
namespace Java.Lang
{
	public partial class Object
	{
		sealed class Boxed : Object, ICharSequence
		{
			internal readonly object Value;
			public Boxed (object value) { Value = value; }
			public override string ToString () { return Value.ToString (); }
			public override bool Equals (object o) { return o is Boxed b && Equals (Value, b.Value); }
			public override int GetHashCode () { return Value.GetHashCode (); }
		}

		internal static ICharSequence CharSequence (string s) { return new Boxed (s ?? ""); }
		public static implicit operator Object (int value) { return new Boxed (value); }
		public static implicit operator Object (long value) { return new Boxed (value); }
		public static implicit operator Object (bool value) { return new Boxed (value); }
		public static implicit operator Object (double value) { return new Boxed (value); }
		public static explicit operator int (Object value) { return System.Convert.ToInt32 (((Boxed)value).Value); }
	}
}
