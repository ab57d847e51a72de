// Stand-in for Android.Content.ISharedPreferences and its editor (Mono.Android): one JSON file per name in the app data folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace Android.Content
{
	public interface ISharedPreferences
	{
		ISharedPreferencesEditor Edit ();
		string GetString (string key, string defValue);
		int GetInt (string key, int defValue);
		long GetLong (string key, long defValue);
		bool GetBoolean (string key, bool defValue);
		bool Contains (string key);
	}

	public interface ISharedPreferencesEditor
	{
		ISharedPreferencesEditor PutString (string key, string value);
		ISharedPreferencesEditor PutLong (string key, long value);
		ISharedPreferencesEditor PutBoolean (string key, bool value);
		ISharedPreferencesEditor Remove (string key);
		ISharedPreferencesEditor Clear ();
		bool Commit ();
	}

	class SharedPreferences : ISharedPreferences
	{
		readonly string file;
		readonly Dictionary<string, object> values = new Dictionary<string, object> ();

		public SharedPreferences (string file)
		{
			this.file = file;
			if (File.Exists (file))
				foreach (var p in JsonDocument.Parse (File.ReadAllText (file)).RootElement.EnumerateObject ())
					values [p.Name] = p.Value.ValueKind switch {
						JsonValueKind.String => p.Value.GetString (),
						JsonValueKind.True => true,
						JsonValueKind.False => false,
						_ => p.Value.GetInt64 ()
					};
		}

		T Get<T> (string key, T def)
		{
			// Stored values are converted to the asked type; Android throws ClassCastException
			// instead.
			lock (values) return values.TryGetValue (key, out var v) ? (T)Convert.ChangeType (v, typeof (T)) : def;
		}

		public string GetString (string key, string defValue) { return Get (key, defValue); }
		public int GetInt (string key, int defValue) { return Get (key, defValue); }
		public long GetLong (string key, long defValue) { return Get (key, defValue); }
		public bool GetBoolean (string key, bool defValue) { return Get (key, defValue); }
		public bool Contains (string key) { lock (values) return values.ContainsKey (key); }
		public ISharedPreferencesEditor Edit () { return new Editor (this); }

		class Editor : ISharedPreferencesEditor
		{
			readonly SharedPreferences p;
			readonly Dictionary<string, object> changes = new Dictionary<string, object> ();
			bool clear;
			public Editor (SharedPreferences p) { this.p = p; }
			ISharedPreferencesEditor Put (string key, object value) { changes [key] = value; return this; }
			public ISharedPreferencesEditor PutString (string key, string value) { return Put (key, value); }
			public ISharedPreferencesEditor PutLong (string key, long value) { return Put (key, value); }
			public ISharedPreferencesEditor PutBoolean (string key, bool value) { return Put (key, value); }
			public ISharedPreferencesEditor Remove (string key) { return Put (key, null); }
			public ISharedPreferencesEditor Clear () { clear = true; return this; }

			/// <summary>
			/// Changes and the clear flag stay pending after a commit, unlike Android, which
			/// empties them.
			/// </summary>
			public bool Commit ()
			{
				lock (p.values) {
					if (clear) p.values.Clear ();
					foreach (var c in changes)
						if (c.Value == null) p.values.Remove (c.Key); else p.values [c.Key] = c.Value;
					Directory.CreateDirectory (Path.GetDirectoryName (p.file));
					File.WriteAllText (p.file, JsonSerializer.Serialize (p.values));
				}
				return true;
			}
		}
	}
}
