using System.Collections.Generic;
using Android.Graphics.Drawables;

namespace LanvoDex
{
    /// <summary>
    /// Top-to-bottom colour pairs for button backgrounds.
    /// </summary>
    public static class GradientColor
    {
        public static List<int[]> AllGradients()
        {
            // Each pair is top colour, then bottom, given as ARGB with full alpha.
            return new List<int[]>
            {
                new int[] { unchecked((int)0xFF4A8CD6), unchecked((int)0xFF1F5496) },
                new int[] { unchecked((int)0xFF78BE50), unchecked((int)0xFF3C8228) },
                new int[] { unchecked((int)0xFF6E6E6E), unchecked((int)0xFF323232) }
            };
        }

        public static Drawable NewGradient(int[] pColors)
        {
            GradientDrawable lDrawable = new GradientDrawable(GradientDrawable.Orientation.TopBottom, pColors);
            // Corner radius in pixels, not dp.
            lDrawable.SetCornerRadius(8);
            return lDrawable;
        }
    }
}
