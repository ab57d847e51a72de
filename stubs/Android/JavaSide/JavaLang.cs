// Stand-in for the Java classes of java.lang, java.math, java.util, java.io and org.json that JNI callers meet.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace JavaSide
{
	public sealed class JStream : JObject { public Stream Input; }

	// org.json.JSONObject: names and plain values in insertion order.
	public sealed class JJson : JObject
	{
		public readonly Dictionary<string, object> Values = new Dictionary<string, object> ();
		public override string ToString () => JsonSerializer.Serialize (Values);
	}

	// An object of a stand-in class that keeps named values: models and events.
	public class JRecord : JObject
	{
		public readonly Dictionary<string, object> Values = new Dictionary<string, object> ();
		public object this [string name] {
			get { lock (Values) return Values.TryGetValue (name, out var v) ? v : null; }
			set { lock (Values) Values [name] = value; }
		}
		public override string ToString () => Class.Name.Substring (Class.Name.LastIndexOf ('/') + 1) + ToJson ();
		public JJson ToJson ()
		{
			var j = (JJson) JavaVm.Find ("org/json/JSONObject").New ();
			lock (Values)
				foreach (var p in Values)
					j.Values [p.Key] = JavaVm.Plain (p.Value);
			return j;
		}
	}

	public static partial class JavaVm
	{
		// A value as JSON writes it.
		public static object Plain (object v)
		{
			switch (v) {
			case JString s: return s.Value;
			case JBox b: return b.Value;
			case JEnum e: return e.Name.ToLowerInvariant ();
			case JList l: return l.Items.Select (Plain).ToList ();
			case JRecord r: return r.ToJson ().Values;
			case JObject o: return o.ToString ();
			}
			return v;
		}

		static Body Get (string name) => (s, a) => ((JRecord) s) [name];

		static JClass ArrayOf (string sig)
		{
			return Find ("[" + sig) ?? Define ("[" + sig);
		}

		// A Java enum: its constants as static fields, valueOf by exact name and values in declaration order.
		public static JClass Enum (string name, string[] constants, params string[] interfaces)
		{
			var c = Define (name, "java/lang/Enum", null, interfaces);
			string sig = "L" + name + ";";
			var all = constants.Select ((n, i) => new JEnum { Name = n, Ordinal = i, Class = c }).ToArray ();
			foreach (var e in all)
				c.Field (e.Name, sig, e);
			c.Static ("valueOf", "(Ljava/lang/String;)" + sig, (s, a) => a [0] == null ? throw new Java.Lang.NullPointerException ("Name is null")
				: all.FirstOrDefault (e => e.Name == (string) a [0]) ?? throw new Java.Lang.IllegalArgumentException ("No enum constant " + name.Replace ('/', '.') + "." + a [0]));
			c.Static ("values", "()[" + sig, (s, a) => new JArray { Class = ArrayOf (sig), Items = all.ToArray<JObject> () });
			return c;
		}

		static void DefineJavaLang ()
		{
			Define ("java/lang/Object", null, () => new JObject ())
				.Method ("toString", "()Ljava/lang/String;", (s, a) => s.ToString ())
				.Method ("equals", "(Ljava/lang/Object;)Z", (s, a) => s.Equals (a [0]))
				.Method ("hashCode", "()I", (s, a) => s.GetHashCode ());
			Define ("java/lang/Class").Method ("getName", "()Ljava/lang/String;", (s, a) => ((JClass) s).Name.Replace ('/', '.'));
			foreach (var c in classes.Values)
				c.Class = Find ("java/lang/Class");
			Define ("java/lang/String");
			Define ("java/lang/Enum")
				.Method ("name", "()Ljava/lang/String;", (s, a) => ((JEnum) s).Name)
				.Method ("ordinal", "()I", (s, a) => ((JEnum) s).Ordinal);
			Define ("java/lang/Number", "java/lang/Object", () => new JBox ());
			Define ("java/lang/Integer", "java/lang/Number")
				.Method ("<init>", "(I)V", (s, a) => ((JBox) s).Value = a [0])
				.Method ("intValue", "()I", (s, a) => ((JBox) s).Value);
			Define ("java/lang/Long", "java/lang/Number");
			Define ("java/lang/Double", "java/lang/Number");
			Define ("java/lang/Boolean", "java/lang/Object", () => new JBox ());
			// decimal refuses values past about 7.9e28 and rounds past 28 or 29 significant
			// digits, and NumberStyles.Float lets surrounding spaces through; java.math.BigDecimal
			// takes any size and precision and rejects spaces.
			Define ("java/math/BigDecimal", "java/lang/Number")
				.Method ("<init>", "(Ljava/lang/String;)V", (s, a) => ((JBox) s).Value = decimal.TryParse ((string) a [0], NumberStyles.Float, CultureInfo.InvariantCulture, out decimal d) ? d
					: throw new Java.Lang.IllegalArgumentException ("Bad BigDecimal: " + a [0]));
			Interface ("java/util/Collection").Method ("size", "()I", null);
			Interface ("java/util/List", "java/util/Collection").Method ("get", "(I)Ljava/lang/Object;", null);
			Interface ("java/util/Map");
			// A bad index throws ArgumentOutOfRangeException here, not Java's
			// IndexOutOfBoundsException.
			Define ("java/util/ArrayList", "java/lang/Object", () => new JList (), "java/util/List")
				.Method ("size", "()I", (s, a) => ((JList) s).Items.Count)
				.Method ("get", "(I)Ljava/lang/Object;", (s, a) => ((JList) s).Items [(int) a [0]]);
			Define ("java/util/HashMap", "java/lang/Object", () => new JMap (), "java/util/Map");
			Define ("java/io/InputStream", "java/lang/Object", () => new JStream ());
			Define ("org/json/JSONObject", "java/lang/Object", () => new JJson ())
				.Method ("optString", "(Ljava/lang/String;)Ljava/lang/String;", (s, a) => ((JJson) s).Values.TryGetValue ((string) a [0], out var v) && v != null ? Convert.ToString (v, CultureInfo.InvariantCulture) : "");
		}
	}
}
