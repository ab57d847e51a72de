/*
 * Supplies the buttons for a grid menu, one for each GridItem in the list given to the
 * constructor. GetView builds and sizes a new button only when Android offers no recycled view. A
 * recycled button keeps its size and click handler and only gets a fresh background, text and tag.
 * The Click handler and IncreaseButtonHeight are read when a button is created, so they must be
 * set before the grid first asks for views. Each item is identified by the button's Tag, because
 * GetItem returns null and GetItemId returns 0.
 */
using System;
using System.Collections.Generic;
using Android.Widget;
using Android.Graphics;
using Android.Content;
using Android.Views;

namespace Passenger.Utils
{
	public class CommonMenuAdapter : BaseAdapter
	{
		Context context;
		List<GridItem> gridItems;

		public event EventHandler Click;

		/// <summary>
		/// Extra height added to each base height before scaling; for example, 10 turns the default
		/// base of 65 into 75.
		/// </summary>
		public int IncreaseButtonHeight = 0;

		public CommonMenuAdapter(Context c, List<GridItem> pGridItems)
		{
			context = c;
			this.gridItems = pGridItems;
		}

		public override int Count
		{
			get { return gridItems.Count; }
		}

		public override Java.Lang.Object GetItem(int position)
		{
			return null;
		}

		public override long GetItemId(int position)
		{
			return 0;
		}

		/// <summary>
		/// Pairs the number stored in the button's Tag with the label shown on it.
		/// </summary>
		public class GridItem
		{
			public int Tag;
			public string Text;

			public GridItem(int pTag, string pText)
			{
				Tag = pTag;
				Text = pText;
			}
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			Button button;

			if (convertView == null)
			{  // if it's not recycled, initialize some attributes


				button = new Button(context);
				if (AppInfo.IsTinyScreen())
					button.SetPadding(5, 5, 5, 5);
				else
					button.SetPadding(10, 10, 10, 10);

				// This is the default for screens that match none of the size checks below. Each
				// branch recomputes the height from its own base, so IncreaseButtonHeight is
				// applied only once.
				int iButtonHeight = AppInfo.ScaledHeight(65 + IncreaseButtonHeight);
				float fontSize = 30f;

				if (AppInfo.IsTinyScreen())
				{
					iButtonHeight = AppInfo.ScaledHeight(15 + IncreaseButtonHeight);
					fontSize = 20f;
				}
				else if (AppInfo.IsSmallScreen())
				{
					iButtonHeight = AppInfo.ScaledHeight(40 + IncreaseButtonHeight);
					fontSize = 24f;
				}
				else if (AppInfo.IsLargeScreen())
				{
					// Large screens with ScreenHeight under 960 use a base of 70 and 25sp text.
					// Taller ones use a base of 100 when the list has five or fewer items and 95
					// otherwise, and keep the default 30sp text.
					if (AppInfo.ScreenHeight < 960)
					{
						iButtonHeight = AppInfo.ScaledHeight(70 + IncreaseButtonHeight);
						fontSize = 25f;
					}
					else if (gridItems.Count < 6)
					{
						iButtonHeight = AppInfo.ScaledHeight(100 + IncreaseButtonHeight);
					}
					else
					{
						iButtonHeight = AppInfo.ScaledHeight(95 + IncreaseButtonHeight);
					}
				}

				button.SetTextSize(Android.Util.ComplexUnitType.Sp, fontSize);
				// MatchParent makes the button fill the cell width.
				button.LayoutParameters = new AbsListView.LayoutParams(ViewGroup.LayoutParams.MatchParent, iButtonHeight);
				button.SetTextColor(Color.White);
				button.SetShadowLayer(3, 3, 2, Color.Black);

				// The handler is added only when a button is first built, so a recycled button
				// never gets it twice, and a handler set later never reaches buttons that already
				// exist.
				if (Click != null)
				{
					button.Click += Click;
				}
			}
			else
			{
				button = (Button)convertView;
			}

			// The first gradient from AllGradients is applied on every call, to new and recycled
			// buttons alike.
			var gradientColor = LanvoDex.GradientColor.AllGradients()[0];
			button.SetBackgroundDrawable(LanvoDex.GradientColor.NewGradient(gradientColor));

			// position indexes the list directly, so it must be below Count.
			GridItem item = gridItems[position];
			button.Text = item.Text;
			button.Tag = item.Tag;

			return button;
		}
	}
}
