// Stand-in for Android.Widget.TextView, EditText, Button, CheckBox, ImageView, ImageButton, ProgressBar and SeekBar (Mono.Android).
using System;
using System.Collections.Generic;
using System.Text;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Host;
using Android.Text;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
	public partial class TextView : View
	{
		public TextView (Context context) : base (context) { }
		public TextView (Context context, IAttributeSet attrs) : base (context, attrs) { }
		public TextView (Context context, IAttributeSet attrs, int defStyle) : base (context, attrs, defStyle) { }

		string text = "";
		readonly List<ITextWatcher> watchers = new List<ITextWatcher> ();
		public event EventHandler<TextChangedEventArgs> TextChanged;
		public string Hint { get; set; }
		public string Error { get; set; }
		public InputTypes InputType { get; set; }
		public float TextSize { get; set; } = 14;
		public int CurrentTextColor { get; private set; } = Color.Black.ToArgb ();
		public GravityFlags Gravity { get; set; }
		public Android.Text.Method.IMovementMethod MovementMethod { get; set; }

		/// <summary>Setting the text calls the watchers and TextChanged, as typing does.</summary>
		public string Text {
			get { return text; }
			set {
				value ??= "";
				foreach (var f in filters) if (f is InputFilterLengthFilter l && value.Length > l.Max) value = value.Substring (0, l.Max);
				var old = text;
				var before = Java.Lang.Object.CharSequence (old);
				foreach (var w in watchers.ToArray ()) w.BeforeTextChanged (before, 0, old.Length, value.Length);
				text = value;
				Error = null;
				var now = Java.Lang.Object.CharSequence (value);
				foreach (var w in watchers.ToArray ()) w.OnTextChanged (now, 0, old.Length, value.Length);
				TextChanged?.Invoke (this, new TextChangedEventArgs (value, 0, old.Length, value.Length));
				foreach (var w in watchers.ToArray ()) w.AfterTextChanged (new Editable (value));
			}
		}

		IInputFilter [] filters = new IInputFilter [0];
		public void SetFilters (IInputFilter [] filters) { this.filters = filters; }
		public void AddTextChangedListener (ITextWatcher watcher) { watchers.Add (watcher); }
		public void SetError (string error, Drawable icon) { Error = error; }
		public void SetTextColor (Color color) { CurrentTextColor = color.ToArgb (); }
		/// <summary>
		/// The unit is ignored in this stub, while Android converts the size to pixels by it.
		/// </summary>
		public void SetTextSize (ComplexUnitType unit, float size) { TextSize = size; }
		/// <summary>
		/// This and SetShadowLayer have no effect in this stub, while on Android they limit the
		/// line count and draw a text shadow.
		/// </summary>
		public void SetMaxLines (int maxlines) { }
		public void SetShadowLayer (float radius, float dx, float dy, Color color) { }
		public void SetGravity (GravityFlags gravity) { Gravity = gravity; }

		internal override void Apply (AttributeSet a, AppResources res)
		{
			base.Apply (a, res);
			if (a.Get ("text") != null) text = res.Text (a.Get ("text"));
			Hint = res.Text (a.Get ("hint"));
			var it = a.Get ("inputType");
			if (it != null) InputType = it.Contains ("Password") ? InputTypes.ClassText | InputTypes.TextVariationPassword : it.StartsWith ("number") ? InputTypes.ClassNumber : it == "phone" ? InputTypes.ClassPhone
				: it.Contains ("Email") ? InputTypes.ClassText | InputTypes.TextVariationEmailAddress : it.Contains ("PersonName") ? InputTypes.ClassText | InputTypes.TextVariationPersonName : InputTypes.ClassText;
		}

		internal override string Describe ()
		{
			var shown = (InputType & InputTypes.TextVariationPassword) == InputTypes.TextVariationPassword ? new string ('*', text.Length) : text;
			var s = "\"" + shown.Replace ("\n", "\\n") + "\"";
			if (text == "" && !string.IsNullOrEmpty (Hint)) s += " hint \"" + Hint + "\"";
			if (Error != null) s += " error \"" + Error + "\"";
			return s;
		}
	}

	public partial class EditText : TextView
	{
		public EditText (Context context) : base (context) { }
		public EditText (Context context, IAttributeSet attrs) : base (context, attrs) { }
	}

	public partial class Button : TextView
	{
		public Button (Context context) : base (context) { Clickable = true; }
		public Button (Context context, IAttributeSet attrs) : base (context, attrs) { Clickable = true; }
	}

	public partial class CompoundButton : Button
	{
		public CompoundButton (Context context) : base (context) { }
		public CompoundButton (Context context, IAttributeSet attrs) : base (context, attrs) { }
		public bool Checked { get; set; }
		/// <summary>A tap toggles the check, then raises Click.</summary>
		public override bool PerformClick () { Checked = !Checked; base.PerformClick (); return true; }
		internal override void Apply (AttributeSet a, AppResources res) { base.Apply (a, res); Checked = a.Get ("checked") == "true"; }
		internal override string Describe () { return base.Describe () + (Checked ? " [x]" : " [ ]"); }
	}

	public partial class CheckBox : CompoundButton
	{
		public CheckBox (Context context) : base (context) { }
		public CheckBox (Context context, IAttributeSet attrs) : base (context, attrs) { }
	}

	public partial class ImageView : View
	{
		public ImageView (Context context) : base (context) { }
		public ImageView (Context context, IAttributeSet attrs) : base (context, attrs) { }
		public ImageView (Context context, IAttributeSet attrs, int defStyle) : base (context, attrs, defStyle) { }

		public enum ScaleType { Matrix = 0, FitXy = 1, FitStart = 2, FitCenter = 3, FitEnd = 4, Center = 5, CenterCrop = 6, CenterInside = 7 }
		public Drawable Drawable { get; private set; }
		public Matrix ImageMatrix { get; set; } = new Matrix ();
		ScaleType scale = ScaleType.FitCenter;

		public void SetImageResource (int resId) { Drawable = Resources.GetDrawable (resId); }
		public void SetImageDrawable (Drawable drawable) { Drawable = drawable; }
		public void SetImageBitmap (Bitmap bm) { Drawable = bm == null ? null : new BitmapDrawable (bm); }
		public void SetScaleType (ScaleType scaleType) { scale = scaleType; }
		protected virtual bool SetFrame (int l, int t, int r, int b) { Layout (l, t, r, b); return true; }
		/// <summary>The drawable's resource name, for views with an id.</summary>
		internal override string Describe () { var n = Id != -1 && Drawable != null ? Device.Current.Res.Name (Drawable.ResourceId, "Drawable") : null; return n == null ? null : "@drawable/" + n; }

		internal override void Apply (AttributeSet a, AppResources res)
		{
			base.Apply (a, res);
			var src = a.Get ("src");
			if (src != null && src.StartsWith ("@drawable/")) SetImageResource (res.Id (src.Substring (10), "Drawable"));
		}
	}

	public partial class ImageButton : ImageView
	{
		public ImageButton (Context context) : base (context) { Clickable = true; }
		public ImageButton (Context context, IAttributeSet attrs) : base (context, attrs) { Clickable = true; }
	}

	public partial class ProgressBar : View
	{
		public ProgressBar (Context context) : base (context) { }
		public ProgressBar (Context context, IAttributeSet attrs) : base (context, attrs) { }
		int progress;
		public int Max { get; set; } = 100;
		public int Progress { get { return progress; } set { SetProgress (value, false); } }
		internal void SetProgress (int value, bool fromUser) { var v = Math.Max (0, Math.Min (Max, value)); if (v != progress) { progress = v; OnProgress (fromUser); } }
		internal virtual void OnProgress (bool fromUser) { }
	}

	/// <summary>The user drags it to a progress through PickItem.</summary>
	public partial class SeekBar : ProgressBar, IPickable
	{
		int IPickable.Picks { get { return Max + 1; } }
		void IPickable.PickItem (int progress) { SetProgress (progress, true); }
		public SeekBar (Context context) : base (context) { }
		public SeekBar (Context context, IAttributeSet attrs) : base (context, attrs) { }
		public event EventHandler<ProgressChangedEventArgs> ProgressChanged;
		internal override void OnProgress (bool fromUser) { ProgressChanged?.Invoke (this, new ProgressChangedEventArgs (this, Progress, fromUser)); }
		internal override string Describe () { return Progress + "/" + Max; }

		public class ProgressChangedEventArgs : EventArgs
		{
			public ProgressChangedEventArgs (SeekBar seekBar, int progress, bool fromUser) { SeekBar = seekBar; Progress = progress; FromUser = fromUser; }
			public SeekBar SeekBar { get; }
			public int Progress { get; }
			public bool FromUser { get; }
		}
	}
}
