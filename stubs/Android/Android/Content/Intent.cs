// Stand-in for Android.Content.Intent (Mono.Android).
using System;
using System.Collections.Generic;
using Android.OS;
using Android.Host;

namespace Android.Content
{
	public class Intent : Java.Lang.Object, IParcelable
	{
		public const string ActionMain = "android.intent.action.MAIN", ActionView = "android.intent.action.VIEW", ActionCall = "android.intent.action.CALL", ActionDial = "android.intent.action.DIAL";
		public const string ExtraShortcutName = "android.intent.extra.shortcut.NAME", ExtraShortcutIntent = "android.intent.extra.shortcut.INTENT", ExtraShortcutIconResource = "android.intent.extra.shortcut.ICON_RESOURCE";
		public string Action { get; set; }
		public Android.Net.Uri Data { get; private set; }
		public ComponentName Component { get; private set; }
		Bundle extras;

		public Intent () { }
		public Intent (string action) { Action = action; }
		public Intent (string action, Android.Net.Uri uri) { Action = action; Data = uri; }

		public Bundle Extras { get { return extras == null ? null : new Bundle (extras); } }
		public Intent SetAction (string action) { Action = action; return this; }
		public Intent SetData (Android.Net.Uri uri) { Data = uri; return this; }
		public Intent SetComponent (ComponentName c) { Component = c; return this; }
		Intent Put (string name, object value) { (extras ??= new Bundle ()).Values [name] = value; return this; }
		public Intent PutExtra (string name, string value) { return Put (name, value); }
		public Intent PutExtra (string name, bool value) { return Put (name, value); }
		public Intent PutExtra (string name, IParcelable value) { return Put (name, value); }
		public bool GetBooleanExtra (string name, bool defaultValue) { return extras != null && extras.Values.TryGetValue (name, out var v) && v is bool b ? b : defaultValue; }
		public override string ToString () { return "Intent { act=" + Action + (Data != null ? " dat=" + Data : "") + " }"; }

		public class ShortcutIconResource : Java.Lang.Object, IParcelable
		{
			public string PackageName, ResourceName;
			public static ShortcutIconResource FromContext (Context context, int resourceId)
			{
				return new ShortcutIconResource { PackageName = context.PackageName, ResourceName = Device.Current.Res.Name (resourceId, "Drawable") };
			}
		}
	}
}
