// Stand-in for Android.Graphics and Android.Graphics.Drawables (Mono.Android): colours, blank bitmaps and drawables; nothing is drawn.
using System;

namespace Android.Graphics
{
	public struct Color
	{
		readonly int argb;
		public Color (int argb) { this.argb = argb; }
		public Color (int r, int g, int b) : this (255, r, g, b) { }
		public Color (int a, int r, int g, int b) { argb = (a & 255) << 24 | (r & 255) << 16 | (g & 255) << 8 | (b & 255); }
		public int ToArgb () { return argb; }
		public static Color White { get { return new Color (-1); } }
		public static Color Black { get { return new Color (255, 0, 0, 0); } }
		public static Color Transparent { get { return new Color (0); } }
		public static Color LemonChiffon { get { return new Color (255, 250, 205); } }
		public override string ToString () { return "#" + argb.ToString ("X8"); }
	}

	public class Bitmap : Java.Lang.Object
	{
		Bitmap (int width, int height) { Width = width; Height = height; }
		public int Width { get; }
		public int Height { get; }
		internal static Bitmap Blank () { return new Bitmap (1, 1); }
	}

	public class Rect : Java.Lang.Object
	{
		public int Left, Top, Right, Bottom;
		public int Width () { return Right - Left; }
		public int Height () { return Bottom - Top; }
	}

	public class Matrix : Java.Lang.Object
	{
		public float ScaleX = 1, ScaleY = 1, TransX, TransY;
		public void SetScale (float sx, float sy, float px, float py) { ScaleX = sx; ScaleY = sy; TransX = px - sx * px; TransY = py - sy * py; }
		public bool PostTranslate (float dx, float dy) { TransX += dx; TransY += dy; return true; }
	}

	public class Canvas : Java.Lang.Object
	{
		public void DrawColor (Color color) { }
	}

	public class Movie : Java.Lang.Object
	{
		/// <summary>
		/// Always 0 in this stub; Android gives the movie's length in milliseconds.
		/// </summary>
		public int Duration () { return 0; }
		public bool SetTime (int relativeMilliseconds) { return true; }
		public void Draw (Canvas canvas, float x, float y) { }
	}
}

namespace Android.Graphics.Drawables
{
	public abstract partial class Drawable : Java.Lang.Object
	{
		public Rect Bounds { get; } = new Rect ();
		public virtual int IntrinsicWidth { get { return -1; } }
		public virtual int IntrinsicHeight { get { return -1; } }
		/// <summary>The Resource.Drawable id it was made from, if any.</summary>
		public int ResourceId { get; internal set; }
		public void SetBounds (int left, int top, int right, int bottom) { Bounds.Left = left; Bounds.Top = top; Bounds.Right = right; Bounds.Bottom = bottom; }
	}

	public class BitmapDrawable : Drawable
	{
		readonly Bitmap bitmap;
		public BitmapDrawable (Bitmap bitmap) { this.bitmap = bitmap; }
		public override int IntrinsicWidth { get { return bitmap?.Width ?? -1; } }
		public override int IntrinsicHeight { get { return bitmap?.Height ?? -1; } }
	}

	public class GradientDrawable : Drawable
	{
		public enum Orientation { TopBottom = 0, TrBl = 1, RightLeft = 2, BrTl = 3, BottomTop = 4, BlTr = 5, LeftRight = 6, TlBr = 7 }
		/// <summary>
		/// Orientation and colours are ignored here, as is the radius below; Android keeps them for
		/// drawing.
		/// </summary>
		public GradientDrawable (Orientation orientation, int [] colors) { }
		public void SetCornerRadius (float radius) { }
	}

	public class ColorDrawable : Drawable
	{
		public ColorDrawable (Color color) { Color = color; }
		public Color Color { get; }
	}
}
