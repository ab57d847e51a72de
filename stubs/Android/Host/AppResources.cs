// Stand-in for the packaged resources of an Android app (resources.arsc and compiled layouts): read from the app's Resources folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Host
{
	public class AppResources
	{
		public static readonly XNamespace A = "http://schemas.android.com/apk/res/android";
		public readonly string Dir;
		readonly Assembly app;
		readonly Dictionary<string, Dictionary<string, int>> ids = new Dictionary<string, Dictionary<string, int>> ();
		readonly Dictionary<string, string> strings = new Dictionary<string, string> ();

		public AppResources (Assembly app)
		{
			this.app = app;
			Dir = Path.GetDirectoryName (app.Location);
			var res = app.GetTypes ().FirstOrDefault (t => t.Name == "Resource" && t.GetNestedType ("Layout") != null);
			if (res != null)
				foreach (var kind in res.GetNestedTypes ())
					ids [kind.Name] = kind.GetFields (BindingFlags.Public | BindingFlags.Static).Where (f => f.IsLiteral && f.FieldType == typeof (int))
						.ToDictionary (f => f.Name, f => (int)f.GetRawConstantValue ());
			var file = Path.Combine (Dir, "Resources", "values", "strings.xml");
			if (File.Exists (file))
				foreach (var s in XDocument.Load (file).Root.Elements ("string"))
					strings [(string)s.Attribute ("name")] = Unescape (s.Value);
		}

		static string Unescape (string s) { return s.Replace ("\\n", "\n").Replace ("\\'", "'").Replace ("\\\"", "\""); }

		public int Id (string name, string kind = "Id")
		{
			return ids.TryGetValue (kind, out var d) && d.TryGetValue (name, out int v) ? v : throw new ArgumentException ($"No Resource.{kind}.{name}");
		}

		public string Name (int id, string kind = "Id")
		{
			return ids.TryGetValue (kind, out var d) ? d.FirstOrDefault (p => p.Value == id).Key : null;
		}

		public string GetString (int id)
		{
			var name = Name (id, "String");
			if (name == null || !strings.TryGetValue (name, out var s)) throw new Android.Content.Res.Resources.NotFoundException ("String resource ID #0x" + id.ToString ("x"));
			return s;
		}

		/// <summary>Resolves @string/x and @drawable/x references; other text as it is.</summary>
		public string Text (string value)
		{
			// An unknown string name leaves the reference text as it is in this stub, while
			// Android's build rejects it.
			if (value != null && value.StartsWith ("@string/")) return strings.TryGetValue (value.Substring (8), out var s) ? s : value;
			return value;
		}

		public View Inflate (int layoutId, Context context, ViewGroup root)
		{
			var name = Name (layoutId, "Layout") ?? throw new Android.Content.Res.Resources.NotFoundException ("Layout resource ID #0x" + layoutId.ToString ("x"));
			var view = Build (XDocument.Load (Path.Combine (Dir, "Resources", "layout", name + ".xml")).Root, context);
			root?.AddView (view);
			return view;
		}

		View Build (XElement e, Context context)
		{
			var attrs = new AttributeSet (e.Attributes ().ToDictionary (a => a.Name.LocalName, a => a.Value));
			string n = e.Name.LocalName;
			Type t = n.Contains (".") ? app.GetType (n) ?? typeof (View).Assembly.GetType (n)
				: new [] { "Android.Widget.", "Android.Views.", "Android.Webkit." }.Select (p => typeof (View).Assembly.GetType (p + n)).FirstOrDefault (x => x != null);
			if (t == null) throw new InvalidOperationException ("Unknown view class " + n);
			var view = (View)Activator.CreateInstance (t, context, attrs);
			var idRef = attrs.Get ("id");
			if (idRef != null && ids.TryGetValue ("Id", out var d) && d.TryGetValue (idRef.Substring (idRef.IndexOf ('/') + 1), out int id)) view.Id = id;
			view.Apply (attrs, this);
			if (view is ViewGroup g)
				foreach (var c in e.Elements ()) g.AddView (Build (c, context));
			return view;
		}
	}

	/// <summary>The attributes of one layout element.</summary>
	public class AttributeSet : Java.Lang.Object, IAttributeSet
	{
		readonly Dictionary<string, string> values;
		public AttributeSet (Dictionary<string, string> values) { this.values = values; }
		public string Get (string name) { return values.TryGetValue (name, out var v) ? v : null; }
	}
}
