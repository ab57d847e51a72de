// Stand-in for Android.Views.Window, IWindowManager, Display, LayoutInflater and ContextThemeWrapper (Mono.Android).
using System;
using Android.Content;
using Android.Host;
using Android.Util;
using Android.Widget;

namespace Android.Views
{
	public enum WindowFeatures { NoTitle = 1, Progress = 2, IndeterminateProgress = 5 }
	[Flags] public enum SoftInput { AdjustResize = 16, AdjustPan = 32 }

	public partial class ContextThemeWrapper : ContextWrapper
	{
	}

	public class Window : Java.Lang.Object
	{
		/// <summary>The content frame: SetContentView replaces what it holds, AddContentView adds to it.</summary>
		internal readonly FrameLayout Content;
		internal Window (Context context) { Content = new FrameLayout (context); }
		internal void SetContentView (View view) { Content.RemoveAllViews (); Content.AddView (view); }
		public void AddContentView (View view, ViewGroup.LayoutParams p) { Content.AddView (view, p); }
		public View FindViewById (int id) { return Content.FindViewById (id); }
	}

	public interface IWindowManager : Android.Runtime.IJavaObject
	{
		Display DefaultDisplay { get; }
	}

	class WindowManager : Java.Lang.Object, IWindowManager
	{
		public Display DefaultDisplay { get; } = new Display ();
	}

	public class Display : Java.Lang.Object
	{
		public void GetMetrics (DisplayMetrics outMetrics) { outMetrics.Fill (); }
	}

	public class LayoutInflater : Java.Lang.Object
	{
		readonly Context context;
		internal LayoutInflater (Context context) { this.context = context; }
		public static LayoutInflater From (Context context) { return new LayoutInflater (context); }
		/// <summary>Builds the views of Resources/layout/{name}.xml; with a root, they are added to it.</summary>
		public View Inflate (int resource, ViewGroup root) { return Inflate (resource, root, root != null); }
		public View Inflate (int resource, ViewGroup root, bool attachToRoot)
		{
			// When not attaching, root is dropped here; Android still uses it for the views'
			// layout parameters.
			var v = Device.Current.Res.Inflate (resource, context, attachToRoot ? root : null);
			return attachToRoot ? root : v;
		}
	}
}
