// Stand-in for Android.App.Dialog, AlertDialog, ProgressDialog and Android.Widget.Toast (Mono.Android): what is shown is kept in the device's list.
using System;
using System.Collections.Generic;
using System.Text;
using Android.Content;
using Android.Host;
using Android.Views;
using Android.Widget;

namespace Android.Content
{
	public class DialogClickEventArgs : EventArgs
	{
		public DialogClickEventArgs (int which) { Which = which; }
		public int Which { get; }
	}
}

namespace Android.App
{
	public enum DialogButtonType { Positive = -1, Negative = -2, Neutral = -3 }
	public enum ProgressDialogStyle { Spinner = 0, Horizontal = 1 }

	public class Dialog : Java.Lang.Object
	{
		public Dialog (Context context) { Context = context; }
		/// <summary>
		/// The theme is ignored in this stub; Android applies it to the dialog window.
		/// </summary>
		public Dialog (Context context, int theme) : this (context) { }
		public Context Context { get; }
		public string Title { get; private set; }
		public bool Cancelable { get; private set; } = true;
		internal View Content;

		public bool IsShowing { get { return Context.Dev.Shown.Contains (this); } }
		public void SetContentView (int layoutResID) { Content = LayoutInflater.From (Context).Inflate (layoutResID, null); }
		public void SetContentView (View view) { Content = view; }
		public void SetTitle (string title) { Title = title; }
		public void SetCancelable (bool flag) { Cancelable = flag; }
		public View FindViewById (int id) { return Content?.FindViewById (id); }
		public virtual void Show () { if (!IsShowing) Context.Dev.Shown.Add (this); }
		/// <summary>
		/// Same as Dismiss in this stub; on Android, Hide only hides the window and the dialog
		/// stays.
		/// </summary>
		public void Hide () { Context.Dev.Shown.Remove (this); }
		public void Dismiss () { Context.Dev.Shown.Remove (this); }
		/// <summary>Back or a tap outside: dismisses it and raises CancelEvent.</summary>
		public void Cancel () { Dismiss (); CancelEvent?.Invoke (this, EventArgs.Empty); }
		public event EventHandler CancelEvent;
		internal virtual void Render (StringBuilder sb) { Content?.Render (sb, 1); }
	}

	public class AlertDialog : Dialog
	{
		protected AlertDialog (Context context) : base (context) { }
		string message;
		TextView messageView;
		View view;
		readonly SortedDictionary<int, (string text, EventHandler<DialogClickEventArgs> handler)> buttons = new SortedDictionary<int, (string, EventHandler<DialogClickEventArgs>)> ();

		public void SetMessage (string message) { this.message = message; if (messageView != null) messageView.Text = message; }
		public void SetMessage (Java.Lang.ICharSequence message) { SetMessage (message?.ToString ()); }
		/// <summary>
		/// Ignored in this stub; Android shows the icon by the title.
		/// </summary>
		public void SetIcon (int iconId) { }
		public void SetView (View view) { this.view = view; }
		public void SetButton (int whichButton, string text, EventHandler<DialogClickEventArgs> handler) { buttons [whichButton] = (text, handler); }

		/// <summary>Builds the dialog's views as it first shows: message (android:id/message), custom view, buttons that dismiss it.</summary>
		public override void Show ()
		{
			if (Content == null) Build ();
			base.Show ();
		}

		void Build ()
		{
			var box = new LinearLayout (Context);
			if (message != null) box.AddView (messageView = new TextView (Context) { Id = Android.Resource.Id.Message, Text = message });
			if (view != null) box.AddView (view);
			foreach (var b in buttons) {
				var which = b.Key; var h = b.Value.handler;
				var btn = new Button (Context) { Text = b.Value.text };
				btn.Click += (s, e) => { h?.Invoke (this, new DialogClickEventArgs (which)); Dismiss (); };
				box.AddView (btn);
			}
			SetContentView (box);
		}

		public class Builder : Java.Lang.Object
		{
			readonly AlertDialog d;
			public Builder (Context context) { d = new AlertDialog (context); }
			public Builder SetTitle (string title) { d.SetTitle (title); return this; }
			public Builder SetMessage (string message) { d.SetMessage (message); return this; }
			public Builder SetView (View view) { d.SetView (view); return this; }
			public Builder SetPositiveButton (string text, EventHandler<DialogClickEventArgs> handler) { d.SetButton ((int)DialogButtonType.Positive, text, handler); return this; }
			public Builder SetNegativeButton (string text, EventHandler<DialogClickEventArgs> handler) { d.SetButton ((int)DialogButtonType.Negative, text, handler); return this; }
			public Builder SetNeutralButton (string text, EventHandler<DialogClickEventArgs> handler) { d.SetButton ((int)DialogButtonType.Neutral, text, handler); return this; }
			public AlertDialog Create () { return d; }
			public AlertDialog Show () { d.Show (); return d; }
		}
	}

	public class ProgressDialog : AlertDialog
	{
		public ProgressDialog (Context context) : base (context) { }
		public void SetProgressStyle (ProgressDialogStyle style) { }

		public static ProgressDialog Show (Context context, string title, string message, bool indeterminate)
		{
			var d = new ProgressDialog (context);
			d.SetTitle (title); d.SetMessage (message); d.Show ();
			return d;
		}
	}
}

namespace Android.Widget
{
	public enum ToastLength { Short = 0, Long = 1 }

	/// <summary>Shown for 2 s (short) or 3.5 s (long), then gone.</summary>
	public class Toast : Java.Lang.Object
	{
		readonly ToastLength length;
		readonly Device dev;
		Toast (Context context, string text, ToastLength length) { dev = context.Dev; Text = text; this.length = length; }
		public string Text { get; }
		public GravityFlags Gravity { get; private set; }
		/// <summary>
		/// Offsets are ignored in this stub; Android shifts the toast by them.
		/// </summary>
		public void SetGravity (GravityFlags gravity, int xOffset, int yOffset) { Gravity = gravity; }
		public static Toast MakeText (Context context, string text, ToastLength duration) { return new Toast (context, text, duration); }
		public void Show ()
		{
			dev.Shown.Add (this);
			dev.Ui.Post (() => dev.Shown.Remove (this), length == ToastLength.Short ? 2000 : 3500);
		}
	}
}
