/*
 * Displays an image scaled to fill its frame while staying horizontally centred and pinned to the
 * top edge. Every constructor switches the view to matrix scaling, and each layout pass through
 * SetFrame rebuilds the image matrix before the base frame is applied.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Widget;
using Android.Util;

namespace Passenger.Controls
{
	public class CenterTopImageView : ImageView
	{
		public CenterTopImageView(Context context) : base(context) {
			SetupImage ();
		}

		public CenterTopImageView(Context context, IAttributeSet attrs) : base(context, attrs) {
			SetupImage ();
		}

		public CenterTopImageView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) {
			SetupImage ();
		}

		private void SetupImage(){
			this.SetScaleType (ImageView.ScaleType.Matrix);
		}

		protected override bool SetFrame (int frameLeft, int frameTop, int frameRight, int frameBottom)
		{
			float frameWidth = frameRight - frameLeft;
			float frameHeight = frameBottom - frameTop;

			Matrix matrix = this.ImageMatrix;
			float drawableWidth = Drawable.IntrinsicWidth;
			float drawableHeight = Drawable.IntrinsicHeight;
			float ratioImg, ratioVisible;

			float scaleFactor = 1.0f;
			// Both branches take the larger of the two axis ratios, so the image covers the frame
			// on both axes. For example, a 200x200 drawable in a 400x300 frame gives ratios 2 and
			// 1.5, so the scale is 2 and 100 px fall below the frame.
			if (frameWidth > drawableWidth || frameHeight > drawableHeight) {
				ratioImg = frameWidth / drawableWidth;
				ratioVisible = frameHeight / drawableHeight;
				scaleFactor = Math.Max (ratioImg, ratioVisible);
			}
			else if (drawableWidth > frameWidth || drawableHeight > frameHeight) {
				ratioImg = frameWidth / drawableWidth;
				ratioVisible = frameHeight / drawableHeight;
				scaleFactor = Math.Max (ratioImg, ratioVisible);
			}

			matrix.SetScale(scaleFactor, scaleFactor, 0, 0);
			var newWidth = drawableWidth * scaleFactor;
			// Only x is shifted, by half the overflow, so the top stays at 0: a scaled width of
			// 450 in a 300 frame moves left by 75.
			matrix.PostTranslate ((frameWidth - newWidth) / 2, 0);

			this.ImageMatrix = matrix;

			return base.SetFrame(frameLeft, frameTop, frameRight, frameBottom);
		}
	}
}
