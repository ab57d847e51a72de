// Stand-in for Android.App.Activity and its [Activity] attribute (Mono.Android): lifecycle, content view and UI thread.
using System;
using Android.Content;
using Android.Content.PM;
using Android.Host;
using Android.OS;
using Android.Views;

namespace Android.App
{
	public enum Result { Canceled = 0, Ok = -1, FirstUser = 1 }

	[AttributeUsage (AttributeTargets.Class)]
	public sealed class ActivityAttribute : Attribute
	{
		public bool MainLauncher { get; set; }
		public ScreenOrientation ScreenOrientation { get; set; }
		public bool AlwaysRetainTaskState { get; set; }
		public SoftInput WindowSoftInputMode { get; set; }
		public LaunchMode LaunchMode { get; set; }
	}

	public partial class Activity : ContextThemeWrapper
	{
		Window window;
		public Window Window { get { return window ??= new Window (this); } }
		public IWindowManager WindowManager { get; } = new Android.Views.WindowManager ();
		public LayoutInflater LayoutInflater { get { return LayoutInflater.From (this); } }
		public Intent Intent { get; set; }
		public string LocalClassName { get { return GetType ().FullName; } }
		bool finishing;
		internal View Content { get { return window?.Content; } }

		protected virtual void OnCreate (Bundle savedInstanceState) { }
		protected virtual void OnStart () { }
		protected virtual void OnResume () { }
		protected virtual void OnPause () { }
		protected virtual void OnStop () { }
		protected virtual void OnDestroy () { }
		protected virtual void OnNewIntent (Intent intent) { }
		public virtual void OnLowMemory () { }
		protected virtual void OnActivityResult (int requestCode, Result resultCode, Intent data) { }
		protected virtual Dialog OnCreateDialog (int id) { return null; }
		public virtual void OnBackPressed () { Finish (); }

		internal void Create () { OnCreate (null); if (!finishing) { OnStart (); OnResume (); } }
		internal void Stop () { OnPause (); OnStop (); }
		/// <summary>The running activity to the front (LaunchMode.SingleTask): paused if in front, else back from the background (OnStart);
		/// OnNewIntent first if an intent comes (the activity's Intent stays unless the app sets it); then OnResume.</summary>
		internal void Resume (Intent intent, bool stopped) { if (!stopped) OnPause (); if (intent != null) OnNewIntent (intent); if (stopped) OnStart (); OnResume (); }

		/// <summary>Ends the activity; it is the app's only one, so the app leaves the screen.</summary>
		public void Finish ()
		{
			if (finishing) return;
			finishing = true;
			Dev.Ui.Post (() => { Stop (); OnDestroy (); Dev.End (); });
		}

		public void SetContentView (int layoutResID) { Window.SetContentView (LayoutInflater.Inflate (layoutResID, null)); }
		public void SetContentView (View view) { Window.SetContentView (view); }
		public View FindViewById (int id) { return Window.FindViewById (id); }
		public T FindViewById<T> (int id) where T : View { return (T)FindViewById (id); }
		public bool RequestWindowFeature (WindowFeatures featureId) { return true; }
		public void SetProgressBarVisibility (bool visible) { }
		public void SetProgress (int progress) { }

		/// <summary>Runs at once on the UI thread, else queues it there.</summary>
		public void RunOnUiThread (Action action)
		{
			var ui = Dev.Ui;
			if (ui.IsCurrent) action (); else ui.Post (action);
		}
	}
}
