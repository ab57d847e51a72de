/*
 * Shows an account's price list on the shared application activity. Show loads the pricing layout
 * and looks up its views through ViewInitialize, then wires the back and call buttons. It then
 * sets the list's adapter, built on the row layout with AccountPriceItems as its item source. Each
 * ListItem writes its two strings into a row view through FillView.
 */
using Android.App;
using Android.Widget;
using System.Collections.Generic;
using LanvoDex;
using Android.Content;
using Android.Net;
using System;

namespace Passenger.Forms
{
	public class PricingInfo
	{
		/// <summary>
		/// One row of the pricing list. FillView expects a row view that holds the
		/// LbAccountpricingList and LbItempricingList labels.
		/// </summary>
		public class ListItem : LanvoDex.IViewFillable
		{
			public string Category { get; set; }
			public string Pricing { get; set; }

			public void FillView(Android.Views.View v)
			{
				TextView aLabel = v.FindViewById<TextView> (Resource.Id.LbAccountpricingList);
				aLabel.Text = this.Category;
				TextView bLabel = v.FindViewById<TextView> (Resource.Id.LbItempricingList);
				bLabel.Text = this.Pricing;
			}
		}

		/// <summary>
		/// Static, so each Show replaces the adapter left by any earlier instance.
		/// </summary>
		public static GenericAdapter<PricingInfo.ListItem> myGenericAdapter;
		/// <summary>
		/// Set when the instance is created, so a later change to Application.MyApplication does
		/// not reach this instance.
		/// </summary>
		Android.App.Activity activity = Application.MyApplication;

		protected Android.Widget.ImageView imgHeaderBar;
		protected Android.Widget.LinearLayout llBack;
		protected Android.Widget.Button btnBack;
		protected Android.Widget.ImageView imgLogo;
		protected Android.Widget.TextView lblTitle;
		protected Android.Widget.ImageButton btnCallFleet;
		protected Android.Widget.TextView lblPricingInfo;
		protected Android.Widget.ListView lvDetails;
		protected Android.Widget.TextView txtVersion;

		/// <summary>
		/// Copies each price item of the current account into a ListItem, keeping its order; an
		/// empty price list gives an empty list.
		/// </summary>
		private List<ListItem> AccountPriceItems()
		{
			List<ListItem> aListItems = new List<PricingInfo.ListItem>();

			foreach(TalraTix.RideAccount.PriceItem aitem in Application.MyAccount.PriceList)
			{
				ListItem aListItem = new PricingInfo.ListItem();
				aListItem.Category = aitem.Category;
				aListItem.Pricing = aitem.Pricing;

				aListItems.Add(aListItem);
			}
					
			return aListItems;
		}

		private void ViewInitialize()
		{
			// Must come before the lookups below, which search the layout that is set at the time
			// they run.
			activity.SetContentView (Resource.Layout.PricingInfo);
			llBack = activity.FindViewById<Android.Widget.LinearLayout> (Resource.Id.llBack);
			btnBack = activity.FindViewById<Android.Widget.Button> (Resource.Id.btnBack);
			imgLogo = activity.FindViewById<Android.Widget.ImageView> (Resource.Id.imgLogo);
			imgHeaderBar = activity.FindViewById<Android.Widget.ImageView> (Resource.Id.imgHeaderBar);
			lblTitle = activity.FindViewById<Android.Widget.TextView> (Resource.Id.lblTitle);
			btnCallFleet = activity.FindViewById<Android.Widget.ImageButton> (Resource.Id.btnCallFleet);
			lblPricingInfo = activity.FindViewById<Android.Widget.TextView> (Resource.Id.lblPricingInfo);
			lvDetails = activity.FindViewById<Android.Widget.ListView> (Resource.Id.lvDetails);
			txtVersion = activity.FindViewById<Android.Widget.TextView> (Resource.Id.txtVersion);
		}

		public void Show()
		{
			ViewInitialize ();
			// Without a phone number the call button is hidden and gets no handler.
			if (!StringUtils.IsNullOrEmpty (Application.MyAccount.AccountPhoneNo))
				btnCallFleet.Click += delegate {
					btnBack.PerformHapticFeedback(Android.Views.FeedbackConstants.KeyboardTap, Android.Views.FeedbackFlags.IgnoreGlobalSetting);
					var call = new Intent (Intent.ActionDial);
					// The number is read at click time, and ActionDial opens the dialer rather
					// than placing the call.
					call.SetData(Android.Net.Uri.Parse(string.Format("tel:{0}",Application.MyAccount.AccountPhoneNo)));
					Application.MyApplication.StartActivity(call);
				};
			else 
				btnCallFleet.Visibility = Android.Views.ViewStates.Gone;

			btnBack.Click += delegate {
				btnBack.PerformHapticFeedback(Android.Views.FeedbackConstants.KeyboardTap, Android.Views.FeedbackFlags.IgnoreGlobalSetting);
				Application.ProcessStep(false);
			};

			txtVersion.Text = Application.VersionLabel;
			Application.LogEvent ("Pricing");
			myGenericAdapter = new GenericAdapter<PricingInfo.ListItem> (activity, Resource.Layout.RowListAccountPricing, AccountPriceItems, true);

			lvDetails.Adapter = myGenericAdapter;
		}
	}
}
