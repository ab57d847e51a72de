/*
 * Shows a modal dialog, which the back key cannot close, where the passenger picks a service tip
 * percentage with a seek bar and saves it on the current reservation. Show calls RefreshControls
 * first, since every control field is filled only by that inflation. It then sets the tip floor
 * from the account or the device settings and offsets the seek bar by that floor. When the account
 * has prices they fill the list through the static adapter; otherwise a dial button for the
 * account phone number is shown, or hidden if there is no number.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using LanvoDex;
using RestSharp;
using Passenger;

namespace Passenger.Views
{
	public class SelectServiceTip
	{
		/// <summary>
		/// Row model for the price list; FillView copies Category and Pricing into the two labels
		/// of one inflated row.
		/// </summary>
		public class ListItem : IViewFillable
		{
			public string Category { get; set; }
			public string Pricing { get; set; }

			public void FillView (View v)
			{
				TextView lblCategory = v.FindViewById<TextView> (Resource.Id.lblCategory);
				lblCategory.Text = Category;

				TextView lblRate = v.FindViewById<TextView> (Resource.Id.lblRate);
				lblRate.Text = Pricing;
			}

		}

		private Forms.ConfirmRide MyForm;

		private Android.App.Dialog MyDialog = null;
		public List<ListItem> MyList; 
		public static GenericAdapter<ListItem> myGenericAdapter = null;
		/// <summary>
		/// Chosen tip in percent, kept equal to the seek bar progress plus MinTipPercent by
		/// SeekBar_ProgressChanged.
		/// </summary>
		public int Value = 0;
		private int MinTipPercent = 0; 
		private Activity ParentActivity;

		protected ImageView imgBox = null;
		protected TextView lblSelectTip = null;
		protected SeekBar seekBarTip = null;
		protected TextView lblTipAmount = null;
		protected TextView lblNotice = null;
		protected ListView lvPriceInfo = null;
		protected Button btnCall = null;
		protected Button btnCancel = null;
		protected Button btnSelect = null;
		protected View MyView;

		public SelectServiceTip(Forms.ConfirmRide pForm)
		{
			MyForm = pForm;
			ParentActivity = Application.MyApplication;
		}

		private void btnCancelClicked (object c, EventArgs e)
		{
			btnCancel.PerformHapticFeedback(FeedbackConstants.Confirm, FeedbackFlags.IgnoreGlobalSetting);
			MyDismiss();
		}
		private void btnSelectClicked (object c, EventArgs e)
		{
			btnSelect.PerformHapticFeedback(FeedbackConstants.Confirm, FeedbackFlags.IgnoreGlobalSetting);
			// Only Select writes the reservation; Cancel leaves the earlier ServiceTip as it was.
			Application.CurrentReservation.ServiceTip = Value;
			MyDismiss();
			// The dialog is dismissed before the application moves on to its next step.
			Application.DisplayStep();
		}
		private void btnCallClicked (object c, EventArgs e)
		{
			string phoneNo = Application.MyAccount.AccountPhoneNo;
			btnCall.PerformHapticFeedback(FeedbackConstants.Confirm, FeedbackFlags.IgnoreGlobalSetting);
			Android.Content.Intent callIntent = new Android.Content.Intent (Android.Content.Intent.ActionDial);
			// ActionDial opens the dialer with the number filled in; the user still has to place
			// the call.
			callIntent.SetData(Android.Net.Uri.Parse(string.Format("tel:{0}", phoneNo)));
			Application.MyApplication.StartActivity (callIntent);
		}
		/// <summary>
		/// Rebuilds MyList from the account price list on each call; the adapter is given this
		/// method as its data source.
		/// </summary>
		private List<ListItem> GetList ()
		{
			MyList = new List<ListItem>();

			foreach (TalraTix.RideAccount.PriceItem item in Application.MyAccount.PriceList)
			{
				MyList.Add (new ListItem () { 
					Category = item.Category, 
					Pricing = item.Pricing});
			}

			return MyList;
		}

		public void Show()
		{
			RefreshControls ();

			Application.LogEvent ("Select Tip");

			MyDialog = new Android.App.Dialog(ParentActivity, Android.Resource.Style.ThemeTranslucentNoTitleBar);

			MyDialog.SetContentView (MyView);
			MyDialog.SetCancelable (false);

			MyDialog.Show();

			// A fleet app uses the account minimum only when it is positive; in every other case
			// the device minimum applies.
			if ((Application.IsFleetApp) && (Application.MyAccount.MinServicePercent > 0)) 
			{
				MinTipPercent = Application.MyAccount.MinServicePercent;
			}
			else
			{
				MinTipPercent = Passenger.Utils.AppInfo.MyDevice.ServiceTipMinPct;
			}

			// The seek bar starts at 0, so both values are shifted by the floor: with a minimum of
			// 10 and a maximum of 25, Max is 15 and a saved tip of 18 gives progress 8.
			seekBarTip.Max = Passenger.Utils.AppInfo.MyDevice.ServiceTipMaxPct - MinTipPercent;
			seekBarTip.Progress = Application.CurrentReservation.ServiceTip - MinTipPercent;

			seekBarTip.ProgressChanged += SeekBar_ProgressChanged;
			// Called once by hand so the label shows the starting value; the handler reads only
			// seekBarTip and ignores both arguments.
			SeekBar_ProgressChanged (null, null);

			btnCancel.Click += new EventHandler(btnCancelClicked);
			btnSelect.Click += new EventHandler(btnSelectClicked);

			if (Application.MyAccount.PriceList.Count > 0)
			{
				btnCall.Visibility = ViewStates.Gone;
				myGenericAdapter = new GenericAdapter<ListItem>(ParentActivity, Resource.Layout.ListCategoryRateRow, GetList, true);
				lvPriceInfo.Adapter = myGenericAdapter;
			}
			else
			{
				lvPriceInfo.Visibility = ViewStates.Gone;

				if (!StringUtils.IsNullOrEmpty(Application.MyAccount.AccountPhoneNo)) 
				{
					btnCall.Click += new EventHandler (btnCallClicked);
				} 
				else
				{
					btnCall.Visibility = ViewStates.Gone;
				}
			}
		}
		void SeekBar_ProgressChanged (object sender, SeekBar.ProgressChangedEventArgs e)
		{
			// Undoes the shift from Show: progress 8 with a floor of 10 gives 18, shown as "18%".
			Value = seekBarTip.Progress + MinTipPercent;
			lblTipAmount.Text = String.Format ("{0}%", Value);
		}
		private void MyDismiss()
		{
			MyDialog.Dismiss ();
		}

		/// <summary>
		/// Inflates a new view on every Show, so the control fields always point into the dialog
		/// being built.
		/// </summary>
		private void RefreshControls ()
		{
			LayoutInflater inflater = LayoutInflater.From (ParentActivity);
			MyView = inflater.Inflate (Resource.Layout.SelectServiceTip, null);

			imgBox = MyView.FindViewById<ImageView> (Resource.Id.imgBox);

			lblSelectTip = MyView.FindViewById<TextView> (Resource.Id.lblSelectTip);

			seekBarTip = MyView.FindViewById<SeekBar>(Resource.Id.seekBarTip);
			lblTipAmount = MyView.FindViewById<TextView> (Resource.Id.lblTipAmount);

			lblNotice = MyView.FindViewById<TextView> (Resource.Id.lblNotice);

			lvPriceInfo = MyView.FindViewById<ListView>(Resource.Id.lvPriceInfo);

			btnCall = MyView.FindViewById<Button> (Resource.Id.btnCall);

			btnCancel = MyView.FindViewById<Button> (Resource.Id.btnCancel);
			btnSelect = MyView.FindViewById<Button> (Resource.Id.btnSelect);
		}
	}
}
