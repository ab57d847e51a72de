// Stand-in for the layouts of Android.Widget (LinearLayout, RelativeLayout, FrameLayout, TableLayout, TableRow) (Mono.Android).
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
	public partial class FrameLayout : ViewGroup
	{
		public FrameLayout (Context context) : base (context) { }
		public FrameLayout (Context context, IAttributeSet attrs) : base (context, attrs) { }
		public FrameLayout (Context context, IAttributeSet attrs, int defStyle) : base (context, attrs, defStyle) { }
	}

	public partial class LinearLayout : ViewGroup
	{
		public LinearLayout (Context context) : base (context) { }
		public LinearLayout (Context context, IAttributeSet attrs) : base (context, attrs) { }
		public Orientation Orientation { get; set; }
		public void SetGravity (GravityFlags gravity) { }
		protected override ViewGroup.LayoutParams NewParams () { return new LayoutParams (LayoutParams.WrapContent, LayoutParams.WrapContent); }
		public new class LayoutParams : MarginLayoutParams
		{
			public LayoutParams (int width, int height) : base (width, height) { }
		}
	}

	public partial class RelativeLayout : ViewGroup
	{
		public RelativeLayout (Context context) : base (context) { }
		public RelativeLayout (Context context, IAttributeSet attrs) : base (context, attrs) { }
		public void SetGravity (GravityFlags gravity) { }
		protected override ViewGroup.LayoutParams NewParams () { return new LayoutParams (LayoutParams.WrapContent, LayoutParams.WrapContent); }
		public new class LayoutParams : MarginLayoutParams
		{
			public LayoutParams (int width, int height) : base (width, height) { }
			/// <summary>
			/// Rules are dropped in this stub, while Android places the child by them.
			/// </summary>
			public void AddRule (LayoutRules verb) { }
			public void AddRule (LayoutRules verb, int anchor) { }
		}
	}

	public enum Orientation { Horizontal = 0, Vertical = 1 }

	public enum LayoutRules { LeftOf = 0, RightOf = 1, Above = 2, Below = 3, AlignParentLeft = 9, AlignParentTop = 10, AlignParentRight = 11, AlignParentBottom = 12, CenterHorizontal = 14 }

	public partial class TableLayout : LinearLayout
	{
		public TableLayout (Context context) : base (context) { }
		public TableLayout (Context context, IAttributeSet attrs) : base (context, attrs) { }
	}

	public partial class TableRow : LinearLayout
	{
		public TableRow (Context context) : base (context) { }
		public TableRow (Context context, IAttributeSet attrs) : base (context, attrs) { }
	}
}
