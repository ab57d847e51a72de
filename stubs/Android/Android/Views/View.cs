// Stand-in for Android.Views.View and ViewGroup (Mono.Android): the view tree as a program sees it; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Host;
using Android.Util;

namespace Android.Views
{
	public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }
	public enum FeedbackConstants { VirtualKey = 1, KeyboardTap = 3, Confirm = 16 }
	[Flags] public enum FeedbackFlags { IgnoreGlobal = 2, IgnoreGlobalSetting = 2 }
	[Flags] public enum GravityFlags { Top = 48, Bottom = 80, Left = 3, Right = 5, CenterHorizontal = 1, CenterVertical = 16, Center = 17 }

	public interface IViewParent : Android.Runtime.IJavaObject
	{
	}

	public partial class View : Java.Lang.Object
	{
		public View (Context context) { Context = context; }
		public View (Context context, IAttributeSet attrs) : this (context) { }
		public View (Context context, IAttributeSet attrs, int defStyle) : this (context) { }

		public Context Context { get; }
		public Android.Content.Res.Resources Resources { get { return Context.Resources; } }
		public int Id { get; set; } = -1;
		public Java.Lang.Object Tag { get; set; }
		public ViewStates Visibility { get; set; }
		public virtual bool Enabled { get; set; } = true;
		/// <summary>
		/// Every view starts focusable here; on Android a plain View does not.
		/// </summary>
		public bool Focusable { get; set; } = true;
		public bool Clickable { get; set; }
		public int NextFocusDownId { get; set; }
		public IViewParent Parent { get; internal set; }
		public ViewGroup.LayoutParams LayoutParameters { get; set; }
		public int Width { get; private set; }
		public int Height { get; private set; }
		public Drawable Background { get; private set; }
		public bool DrawingCacheEnabled { get; set; }
		/// <summary>
		/// Always the same token here, even when the view is not attached; Android gives null then.
		/// </summary>
		public Android.OS.IBinder WindowToken { get { return Android.OS.Binder.Token; } }
		public event EventHandler Click;
		public event EventHandler<FocusChangeEventArgs> FocusChange;

		public class FocusChangeEventArgs : EventArgs
		{
			public FocusChangeEventArgs (bool hasFocus) { HasFocus = hasFocus; }
			public bool HasFocus { get; }
		}

		public virtual bool PerformClick () { if (Click == null) return false; Click (this, EventArgs.Empty); return true; }
		/// <summary>
		/// Always true here, and the flags are ignored.
		/// </summary>
		public bool PerformHapticFeedback (FeedbackConstants feedback, FeedbackFlags flags) { return true; }
		/// <summary>Moves the focus here: the view that had it hears it go, then this one hears it come.</summary>
		public bool RequestFocus ()
		{
			var dev = Device.Current;
			if (!Focusable || Visibility != ViewStates.Visible) return false;
			if (dev.Focused == this) return true;
			var old = dev.Focused;
			dev.Focused = this;
			old?.FocusChange?.Invoke (old, new FocusChangeEventArgs (false));
			FocusChange?.Invoke (this, new FocusChangeEventArgs (true));
			return true;
		}
		public View FindViewById (int id) { return Find (v => v.Id == id, false); }
		public T FindViewById<T> (int id) where T : View { return (T)FindViewById (id); }
		/// <summary>This view or the first below it that matches (only among shown views when asked).</summary>
		internal virtual View Find (Func<View, bool> match, bool shown) { return (!shown || Visibility == ViewStates.Visible) && match (this) ? this : null; }
		/// <summary>The shown view with that id name, or for views without an id, that class name.</summary>
		internal View FindShown (string name) { return Find (v => v.Id != -1 ? Device.Current.Res.Name (v.Id) == name : v.GetType ().Name == name, true); }
		internal View FindText (string text) { return Find (v => v is Android.Widget.Button b && b.Text == text, true); }

		public void SetBackgroundResource (int resid) { Background = Resources.GetDrawable (resid); }
		public virtual void SetBackgroundColor (Color color) { Background = new ColorDrawable (color); }
		public void SetBackgroundDrawable (Drawable d) { Background = d; }
		public void SetPadding (int left, int top, int right, int bottom) { }
		public void SetMinimumHeight (int minHeight) { }
		public void Invalidate () { }
		public void PostInvalidate () { }
		/// <summary>
		/// Nothing is measured here; Width and Height change only through Layout.
		/// </summary>
		public void Measure (int widthMeasureSpec, int heightMeasureSpec) { }
		public void Layout (int l, int t, int r, int b) { Width = r - l; Height = b - t; }
		public void BuildDrawingCache () { }
		/// <summary>
		/// A blank 1×1 bitmap here, whatever the view's size; Android draws the view into it.
		/// </summary>
		public Bitmap GetDrawingCache (bool autoScale) { return DrawingCacheEnabled ? Bitmap.Blank () : null; }
		public virtual void Draw (Canvas canvas) { OnDraw (canvas); }
		protected virtual void OnDraw (Canvas canvas) { }
		/// <summary>
		/// Only reports Clickable here; Android also runs the click when a tap ends.
		/// </summary>
		public virtual bool OnTouchEvent (MotionEvent e) { return Clickable; }

		/// <summary>Applies the layout attributes the inflater reads.</summary>
		internal virtual void Apply (AttributeSet a, AppResources res)
		{
			var vis = a.Get ("visibility");
			if (vis != null) Visibility = vis == "gone" ? ViewStates.Gone : vis == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
			if (a.Get ("enabled") == "false") Enabled = false;
			var bg = a.Get ("background");
			if (bg != null && bg.StartsWith ("@drawable/")) Background = Resources.GetDrawable (res.Id (bg.Substring (10), "Drawable"));
		}

		/// <summary>One line per shown view; a view with neither id nor text only shows its children.</summary>
		internal virtual void Render (StringBuilder sb, int depth)
		{
			if (Visibility == ViewStates.Gone) return;
			var d = Describe ();
			var idName = Id != -1 ? Device.Current.Res.Name (Id) : null;
			if (idName == null && d == null) { RenderChildren (sb, depth); return; }
			sb.Append (' ', depth * 2).Append (GetType ().Name);
			if (idName != null) sb.Append (" #").Append (idName);
			if (d != null) sb.Append (' ').Append (d);
			if (Visibility == ViewStates.Invisible) sb.Append (" (invisible)");
			if (!Enabled) sb.Append (" (disabled)");
			sb.AppendLine ();
			RenderChildren (sb, depth + 1);
		}

		internal virtual string Describe () { return null; }
		internal virtual void RenderChildren (StringBuilder sb, int depth) { }
		public override string ToString () { return GetType ().FullName + (Id != -1 ? "{#" + Device.Current?.Res?.Name (Id) + "}" : ""); }

		public static class MeasureSpec
		{
			public static int MakeMeasureSpec (int size, MeasureSpecMode mode) { return size | (int)mode; }
		}
	}

	public enum MeasureSpecMode { Unspecified = 0, Exactly = 1073741824, AtMost = -2147483648 }

	public partial class ViewGroup : View, IViewParent
	{
		readonly List<View> children = new List<View> ();
		public ViewGroup (Context context) : base (context) { }
		public ViewGroup (Context context, IAttributeSet attrs) : base (context, attrs) { }
		public ViewGroup (Context context, IAttributeSet attrs, int defStyle) : base (context, attrs, defStyle) { }

		public virtual void AddView (View child) { AddView (child, child.LayoutParameters ?? NewParams ()); }
		public virtual void AddView (View child, LayoutParams p)
		{
			if (child.Parent != null) throw new Java.Lang.IllegalStateException ("The specified child already has a parent. You must call removeView() on the child's parent first.");
			child.LayoutParameters = p; child.Parent = this; children.Add (child);
		}
		public virtual void RemoveView (View child) { if (children.Remove (child)) child.Parent = null; }
		public virtual void RemoveAllViews () { foreach (var c in children) c.Parent = null; children.Clear (); }
		protected virtual LayoutParams NewParams () { return new MarginLayoutParams (LayoutParams.WrapContent, LayoutParams.WrapContent); }

		internal override View Find (Func<View, bool> match, bool shown)
		{
			var v = base.Find (match, shown);
			if (v != null || (shown && Visibility != ViewStates.Visible)) return v;
			foreach (var c in children) if ((v = c.Find (match, shown)) != null) return v;
			return null;
		}

		internal override void RenderChildren (StringBuilder sb, int depth) { foreach (var c in children) c.Render (sb, depth); }

		public partial class LayoutParams : Java.Lang.Object
		{
			public const int MatchParent = -1, WrapContent = -2;
			public LayoutParams (int width, int height) { Width = width; Height = height; }
			public int Width { get; set; }
			public int Height { get; set; }
		}

		public partial class MarginLayoutParams : LayoutParams
		{
			public MarginLayoutParams (int width, int height) : base (width, height) { }
			public int LeftMargin { get; set; }
			public int TopMargin { get; set; }
			public int BottomMargin { get; set; }
		}
	}

	public enum MotionEventActions { Down = 0, Up = 1, Move = 2, Cancel = 3 }

	public class MotionEvent : Java.Lang.Object
	{
		public MotionEvent (MotionEventActions action) { Action = action; }
		public MotionEventActions Action { get; }
	}
}
