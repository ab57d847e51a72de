/*
 * Builds and runs the ride confirmation screen, where the passenger reviews the pending
 * reservation and submits it. Show binds the layout, and PopulateList turns the shared
 * Application.CurrentReservation, MyProfile and MyAccount state into a list of ListItem rows.
 * While building the rows it also writes defaults back into the reservation: a coupon, the pickup
 * times, a card token and a tip. A GenericAdapter draws the rows through ListItem.FillView. Row
 * taps either open a dialog in place or set AppInfo.CurrentStep and call Application.DisplayStep.
 * The book button checks the reservation in a fixed order before handing it to
 * MyProfile.AddReservation.
 */
#region Imports

using System;
using System.IO;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Android.OS;
using Android.Graphics;

using Newtonsoft.Json;
using Passenger.Enums;
using Passenger.Views;
using LanvoDex;
using Passenger.Utils;
#endregion

namespace Passenger.Forms
{
    public class ConfirmRide
    {
        #region Data Elements

        /// <summary>
        /// Host activity taken from the application object when the form is created; every layout,
        /// view lookup and dialog in this class goes through it.
        /// </summary>
        private Activity				myActivity = Application.MyApplication;
        /// <summary>
        /// Rows in display order. PopulateList replaces the list on each call, and
        /// lvDetails_ItemClick indexes it by the tapped position, so it must match what the adapter
        /// shows.
        /// </summary>
        public List<ListItem>			ConfirmList;

        /// <summary>
        /// Static, so the last adapter created is reachable without an instance; CreateList
        /// replaces it each time.
        /// </summary>
        public static GenericAdapter<ListItem> myGenericAdapter;

        /// <summary>
        /// Static holder for the inflated promo-entry view, so the dialog button handlers can find
        /// the text box after ShowPromoWindow returns.
        /// </summary>
        private static View				promoView;

        #endregion

        #region UI Elements

        protected ImageView			imgHeaderBar;
        protected LinearLayout		llBack;
        protected Button			btnCancel;
        protected TextView			lblTitle;
        protected ImageView			imgLogo;
        protected ListView			lvDetails;
        protected CheckBox			checkBoxBookRide;
        protected ImageButton		btnBookRide;
        protected TextView			txtVersion;

        #endregion
        
        #region Methods

        public void Show()
        {
            // Must run first: it sets the content view and assigns every control field, and the
            // steps below use those fields.
            InitializeControls();

            Application.LogEvent("ConfirmRide");

            txtVersion.Text = Application.VersionLabel;

            // The checkbox is forced on and then hidden, so the user never sees or changes it.
            checkBoxBookRide.Checked = true;
            checkBoxBookRide.Focusable = false;
            checkBoxBookRide.Visibility = ViewStates.Gone;

            // Builds the rows and picks the book button image; it needs btnBookRide, which
            // InitializeControls assigned above.
            CreateList();

            lvDetails.ItemClick += lvDetails_ItemClick;
            btnCancel.Click += btnCancel_Click;
            btnBookRide.Click += btnBookRide_Click;

            // On small screens the header bar height is set to a fixed 55 pixels, overriding the
            // layout value.
            if (AppInfo.IsSmallScreen())
                imgHeaderBar.LayoutParameters.Height = 55;

            Application.HidePleaseWait();
        }

        private void InitializeControls()
        {
            myActivity.SetContentView(Resource.Layout.ConfirmRide);

            imgHeaderBar = myActivity.FindViewById<ImageView>(Resource.Id.imgHeaderBar);
            llBack = myActivity.FindViewById<LinearLayout>(Resource.Id.llBack);
            btnCancel = myActivity.FindViewById<Button>(Resource.Id.btnCancel);
            lblTitle = myActivity.FindViewById<TextView>(Resource.Id.lblTitle);
            imgLogo = myActivity.FindViewById<ImageView>(Resource.Id.imgLogo);
            lvDetails = myActivity.FindViewById<ListView>(Resource.Id.lvDetails);
            checkBoxBookRide = myActivity.FindViewById<CheckBox>(Resource.Id.checkBoxBookRide);
            btnBookRide = myActivity.FindViewById<ImageButton>(Resource.Id.btnBookRide);
            txtVersion = myActivity.FindViewById<TextView>(Resource.Id.txtVersion);

            Application.SetAppTitle(imgLogo, lblTitle);
        }

        /// <summary>
        /// Builds the rows from the reservation state, picks the button image, then attaches a new
        /// adapter.
        /// </summary>
        public void CreateList()
        {
            PopulateList();

            // Without a profile, a positive passenger id and a password, the book button shows the
            // sign-in image; btnBookRide_Click applies the same test and opens login instead of
            // booking.
            if (Application.MyProfile == null ||
                Application.MyProfile.PassengerID <= 0 ||
                StringUtils.IsNullOrEmpty(Application.MyProfile.Password))
                btnBookRide.SetBackgroundResource(Resource.Drawable.btn_sign_in);
            else
                btnBookRide.SetBackgroundResource(Resource.Drawable.btn_book_ride);

            // The adapter gets a delegate rather than the list, so it reads whatever ConfirmList
            // holds each time it calls GetConfirmList.
            myGenericAdapter = new GenericAdapter<ListItem>(myActivity, Resource.Layout.ConfirmListItem, new Func<IList<ListItem>>(GetConfirmList));
            lvDetails.Adapter = myGenericAdapter;
        }

        private List<ListItem> GetConfirmList()
        {
            return ConfirmList;
        }

        /// <summary>
        /// Rows are added in this order: pickup time, driver, pickup, drop-off, then card and tip
        /// when cards are used, then notes, then promo code when cards are used. Building them also
        /// updates CurrentReservation.
        /// </summary>
        public void PopulateList()
        {
            string					myDropOffLocation = "";
            string					myTipText = "";

            ConfirmList = new List<ListItem>();

            // Auto-applies a coupon only when the profile has coupons and the reservation has no
            // promo code yet, so a code already entered is never replaced.
            if (Application.MyProfile != null && Application.MyProfile.PassengerCoupons.Count > 0 &&
                StringUtils.IsNullOrEmpty(Application.CurrentReservation.PromoCode))
            {
                foreach (TalraTix.RideCoupon myCoupon in Application.MyProfile.PassengerCoupons)
                {
                    // Coupons with a nonzero ErrorNo are skipped; the first one without an error
                    // is applied and the loop stops.
                    if (myCoupon.ErrorNo != 0)
                        continue;

                    Application.CurrentReservation.PromoCode = myCoupon.CouponCode;
                    Application.CurrentReservation.CouponAmount = myCoupon.Amount;
                    break;
                }
            }

			// Pick Up On Date
			Application.CurrentReservation.LocalPickUpDate = DateTime.Now.ToString();

			// The time row is not selectable, and ProcessSelectItem has no case for its type.
			ListItem itemDateTime = new ListItem();
			itemDateTime.ImageID = GetImageID(ConfirmLineItemType.DateTime);
			itemDateTime.Selectable = false;
			itemDateTime.Text = "tcBookRideLeaveNow";
			itemDateTime.Type = ConfirmLineItemType.DateTime;
			ConfirmList.Add(itemDateTime);
            // The reservation always gets the current time: the local value for display and the
            // UTC value as PickUpDate.
            Application.CurrentReservation.PickUpDate = DateTime.Now.ToUniversalTime().ToString();

            ListItem itemDriver = new ListItem();
			itemDriver.ImageID = GetImageID(ConfirmLineItemType.Driver);
			itemDriver.Selectable = true;
            itemDriver.Text = LabelForDrivers();
            itemDriver.Type = ConfirmLineItemType.Driver;
            ConfirmList.Add(itemDriver);

            // Assumes RouteAddresses holds at least one entry; an empty list throws here.
            string		myPickUpAddress = Application.CurrentReservation.RouteAddresses[0].ToString();

            {
                ListItem itemPickUp = new ListItem();
                itemPickUp.ImageID = GetImageID(ConfirmLineItemType.PickUp);
                itemPickUp.Selectable = true;
                itemPickUp.Text = myPickUpAddress;
                itemPickUp.Type = ConfirmLineItemType.PickUp;
                ConfirmList.Add(itemPickUp);
            }
			
			// With only a pickup address, a fixed placeholder string stands in for the drop-off.
			if(Application.CurrentReservation.RouteAddresses.Count > 1)
				myDropOffLocation = Application.CurrentReservation.RouteAddresses[1].ToString();
			else
				myDropOffLocation = "tcBookRideQu[<_DripOffAddress_>]";

			if(StringUtils.IsNullOrEmpty(myDropOffLocation))
				myDropOffLocation = "tcBookRideDestQ";

			// When the account requires a drop-off, the none-marker is turned into the same
			// prompt, so the row asks for a destination.
			if(myDropOffLocation.Equals("tcBookRideNone") &&
               Application.MyAccount.DropOffRequired)
				myDropOffLocation = "tcBookRideDestQ";

            ListItem itemDropOff = new ListItem();
            itemDropOff.ImageID = GetImageID(ConfirmLineItemType.DropOff);
            itemDropOff.Selectable = true;
            itemDropOff.Text = myDropOffLocation;
            itemDropOff.Type = ConfirmLineItemType.DropOff;
            // Only the exact prompt text is drawn faded; a real address keeps the normal color.
            itemDropOff.UseFadedColor = (myDropOffLocation??"").Equals("tcBookRideDestQ");
            ConfirmList.Add(itemDropOff);

			// Ensures CCard exists before its token is read below and in btnBookRide_Click.
			if (Application.CurrentReservation.CCard == null)
				Application.CurrentReservation.CCard = new TalraTix.RideCard();
			
			// An empty token is filled from the profile's default card; without a profile or
			// default card it stays empty, and booking later stops or asks for confirmation.
			if (StringUtils.IsNullOrEmpty(Application.CurrentReservation.CCard.CardToken))
			{
				var card = Application.MyProfile == null ? null : Application.MyProfile.GetDefaultCard();
				if(card != null)
					Application.CurrentReservation.CCard.CardToken = card.CardToken;
			}

            if (!Application.MyAccount.NoCreditCard)
            {
                ListItem itemCard = new ListItem();
                itemCard.ImageID = GetImageID(ConfirmLineItemType.CreditCard);
                itemCard.Selectable = true;
                itemCard.Text = Application.MyProfile == null ? "" : Application.MyProfile.CardTextToDisplay(Application.CurrentReservation.CCard.CardToken);
                itemCard.Type = ConfirmLineItemType.CreditCard;
                ConfirmList.Add(itemCard);

                // A tip of zero or less is replaced by the device default percentage, so a tip the
                // user chose earlier is kept when the list is rebuilt.
                if (Application.CurrentReservation.ServiceTip <= 0)
                {
                    // No default account tip percentage; set one
                    Application.CurrentReservation.ServiceTip = AppInfo.MyDevice.ServiceTipPct;
                }

                myTipText = String.Format("tcBookRideTipValue", Application.CurrentReservation.ServiceTip);

                // Fleet apps use the cash-only tip text when the account has a phone number or any
                // price list entries.
                if (Application.IsFleetApp)
                {
                    if (!StringUtils.IsNullOrEmpty(Application.MyAccount.AccountPhoneNo) ||
                        Application.MyAccount.PriceList.Count > 0)
                    {
                        myTipText = String.Format("tcBookRideTipCashOnly", Application.CurrentReservation.ServiceTip);
                    }
                }

                ListItem itemTip = new ListItem();
                itemTip.ImageID = GetImageID(ConfirmLineItemType.ServiceTip);
                itemTip.Selectable = true;
                itemTip.Text = myTipText;
                itemTip.Type = ConfirmLineItemType.ServiceTip;
                ConfirmList.Add(itemTip);
            }

            ListItem itemNotes = new ListItem();
            itemNotes.ImageID = GetImageID(ConfirmLineItemType.Notes);
            itemNotes.Selectable = true;
            itemNotes.Text = "tcBookRidePickUpNotesTitle";
            itemNotes.Type = ConfirmLineItemType.Notes;

            // Saved notes replace the title text; with no notes, the title is drawn faded as a
            // prompt.
            if (!StringUtils.IsNullOrEmpty(Application.CurrentReservation.Notes))
                itemNotes.Text = Application.CurrentReservation.Notes;
            else
                itemNotes.UseFadedColor = true;

            ConfirmList.Add(itemNotes);

            // The promo row, like the card rows, only appears when the account uses cards.
            if (Application.MyAccount.NoCreditCard)
                return;
        
            // A coupon amount of exactly zero means no coupon: the row is a faded, tappable
            // prompt. Otherwise it shows the applied code and cannot be tapped.
            if (Application.CurrentReservation.CouponAmount == 0.0M)
            {
                ListItem itemPromo = new ListItem();
                itemPromo.ImageID = GetImageID(ConfirmLineItemType.PromoCode);
                itemPromo.Selectable = true;
                itemPromo.Text = "tcBookRidePromoByRidePromptUser";
                itemPromo.Type = ConfirmLineItemType.PromoCode;
                itemPromo.UseFadedColor = true;
                ConfirmList.Add(itemPromo);
            } 
            else
            {
                ListItem itemPromo = new ListItem();
                itemPromo.ImageID = GetImageID(ConfirmLineItemType.PromoCode);
                itemPromo.Selectable = false;
                // The "F" format gives the culture's default decimal places, so 5 becomes "5.00"
                // with a dot-decimal culture.
                itemPromo.Text = String.Format("tcBookRidePromoApplied", Application.CurrentReservation.PromoCode, Application.CurrentReservation.CouponAmount.ToString("F"));
                itemPromo.Type = ConfirmLineItemType.PromoCode;
                ConfirmList.Add(itemPromo);
            }
		}
		
		/// <summary>
		/// Builds the driver row text from the reservation's driver name and fleet name, with a
		/// fixed any-driver text as the fallback.
		/// </summary>
		private static string LabelForDrivers()
		{
			string				driverName = "";

			// Exceptions are swallowed, so a missing Driver object leaves driverName empty instead
			// of failing the screen.
			try
			{
				string name = Application.CurrentReservation.Driver.DriverName;
				if (name == null)
					name = "";
				driverName = name.Trim();
			}
			catch (Exception e) {e.ToString();}

			// A real name is wrapped in the driver-name text, but a name that already equals the
			// any-driver text is left as it is.
			if (!StringUtils.IsNullOrEmpty(driverName) && !driverName.Equals("tcBookRideAnyDriver"))
				driverName = String.Format("tcBookRideDriverName", driverName);

			try {
			// Any fleet name adds fleet text after the driver part, including when the driver part
			// is empty.
			if (!StringUtils.IsNullOrEmpty(Application.CurrentReservation.FleetName))
				{ driverName = driverName + String.Format("tcBookRideAnyDriverFleet", Application.CurrentReservation.FleetName); }
			} catch (Exception e) {e.ToString();}

			// Only when both the driver and fleet parts are empty does the label fall back to the
			// any-driver text.
			if (StringUtils.IsNullOrEmpty(driverName))
				driverName = "tcBookRideAnyDriver";

			return driverName;
		}
        #endregion		
		
        #region Event Handlers

        /// <summary>
        /// Checks run in this order, and each failure shows a message and stops: pickup present,
        /// drop-off when required, logged in, card present unless exempt. Demo accounts and
        /// accounts that skip cards then get a confirmation alert; all others book at once.
        /// </summary>
        private void btnBookRide_Click(object sender, EventArgs e)
        {
            btnBookRide.PerformHapticFeedback(Android.Views.FeedbackConstants.KeyboardTap, Android.Views.FeedbackFlags.IgnoreGlobalSetting);

			// Uses index 0 directly; the same non-empty RouteAddresses rule as PopulateList
			// applies.
			if (StringUtils.IsNullOrEmpty(Application.CurrentReservation.RouteAddresses[0].ToString()))
			{
				Application.ShowErrorMessage("tcBookRidePickUpRequired", "tcBookRideAlert");
				return;
			}

			// A missing second address and an empty one both count as the none-marker, which
			// blocks booking here.
			if (Application.MyAccount.DropOffRequired)
			{
				string dropOff = "tcBookRideNone";
				if (Application.CurrentReservation.RouteAddresses.Count > 1)
					dropOff = Application.CurrentReservation.RouteAddresses[1].ToString();
				if (StringUtils.IsNullOrEmpty(dropOff))
					dropOff = "tcBookRideNone";

				if (dropOff.Equals("tcBookRideNone"))
				{
					Application.ShowErrorMessage("tcBookRideDestRequired", "tcBookRideAlert");
					return;
				}
			}
			
			// Same login test as CreateList; a user who is not logged in goes to login before any
			// card check.
			if (Application.MyProfile == null ||
				Application.MyProfile.PassengerID <= 0 ||
				StringUtils.IsNullOrEmpty(Application.MyProfile.Password))
			{
                // Display login
                DisplayLoginArea();
				return;
			}

			// A card counts only if a non-empty token is set.
			bool hasCard = Application.CurrentReservation.CCard != null &&
				!StringUtils.IsNullOrEmpty(Application.CurrentReservation.CCard.CardToken);

			// Booking without a card is blocked unless the account is flagged SkipCreditCard or
			// NoCreditCard.
			if (!hasCard && !Application.MyAccount.SkipCreditCard && !Application.MyAccount.NoCreditCard)
			{
				Application.ShowErrorMessage("tcBookRideCardRequired", "tcBookRideCardWarning");
				return;
			}
				
			// Demo profiles always get an alert whose callback shows the wait indicator and books,
			// whether or not a card is set.
			if (Application.MyProfile.IsDemoAccount)
			{
				Application.MyApplication.ShowAlert("tcBookRideDemoCard", "tcBookRideCardWarning", delegate { Application.ShowPleaseWait(); Application.MyProfile.AddReservation(Application.CurrentReservation); });
				return;
			}
			
			// Skip-card accounts with no card get an alert with a book callback and an empty
			// second callback, so declining does nothing.
			if (!Application.MyAccount.NoCreditCard && Application.MyAccount.SkipCreditCard && !hasCard)
			{
				Application.MyApplication.ShowAlert("tcBookRidePromoApplyCheck", "tcBookRideAlert", delegate { Application.ShowPleaseWait(); Application.MyProfile.AddReservation(Application.CurrentReservation); }, delegate { });
				return;
			}

			// The normal path shows the wait indicator and submits the reservation.
			Application.ShowPleaseWait();
			Application.MyProfile.AddReservation(Application.CurrentReservation);
		}

        private void btnCancel_Click(object sender, EventArgs e)
        {
            btnCancel.PerformHapticFeedback(Android.Views.FeedbackConstants.KeyboardTap, Android.Views.FeedbackFlags.IgnoreGlobalSetting);
            // Passes false to ProcessStep.
            Application.ProcessStep(false);
        }

        private void lvDetails_ItemClick(object sender, global::Android.Widget.AdapterView.ItemClickEventArgs e)
        {
            lvDetails.PerformHapticFeedback(Android.Views.FeedbackConstants.KeyboardTap, Android.Views.FeedbackFlags.IgnoreGlobalSetting);

            // The position indexes ConfirmList directly, which holds only while the adapter shows
            // that same list.
            ListItem listItem = ConfirmList[e.Position];
            ProcessSelectItem(listItem);
        }

        #endregion

        #region Methods

		/// <summary>
		/// Saves the current step as NextStep, then handles the row. Promo, tip and card rows open
		/// UI in place and return. Driver, pickup, drop-off and notes rows change CurrentStep. A
		/// type with no case falls through to DisplayStep with CurrentStep unchanged.
		/// </summary>
		private void ProcessSelectItem(ListItem listItem)
		{
            AppInfo.NextStep = AppInfo.CurrentStep;
			switch(listItem.Type)
			{
				case ConfirmLineItemType.PromoCode:
					ShowPromoWindow();
					return;
				case ConfirmLineItemType.ServiceTip:

						// Errors while opening the tip window are shown in an alert with the
						// exception message, not thrown.
						try
						{
                            SelectServiceTip selectServiceWindow = new SelectServiceTip(this);
						    selectServiceWindow.Show(); 
						}
						catch (Exception ex)
						{
							Application.DisplayAlertMessage("ServiceTip", ex.Message);	
						}
						return;
				case ConfirmLineItemType.Driver:
					AppInfo.CurrentStep = PassengerStep.ChangeDriver;
					break;
				case ConfirmLineItemType.PickUp:
					AppInfo.CurrentStep = PassengerStep.PickUpAddress;
					break;
				case ConfirmLineItemType.DropOff:
					AppInfo.CurrentStep = PassengerStep.DropOffAddress;
					break;
				case ConfirmLineItemType.CreditCard:
					// Card selection needs the same login test as booking; without it the login
					// step opens and returns here afterwards.
					if (Application.MyProfile == null ||
						Application.MyProfile.PassengerID <= 0 ||
						StringUtils.IsNullOrEmpty(Application.MyProfile.Password))
					{
                        // Display login
                        DisplayLoginArea();
						return;
					}

					Application.MyApplication.SelectCardView = new SelectCard();
					Application.MyApplication.SelectCardView.Show();
					return;
					
				case ConfirmLineItemType.Notes:

					AppInfo.CurrentStep = PassengerStep.PickUpNotes;
                    break;
			}
            Application.DisplayStep();
		}

        /// <summary>
        /// Saves the current step in ForceReturnToStep before switching to Login; the order
        /// matters, since the second line overwrites CurrentStep.
        /// </summary>
        private void DisplayLoginArea()
        {
            AppInfo.ForceReturnToStep = AppInfo.CurrentStep;
            AppInfo.CurrentStep = PassengerStep.Login;
            Application.DisplayStep();
        }

		/// <summary>
		/// Holds the current promo message dialog so both of its button handlers can dismiss it.
		/// </summary>
		Android.App.Dialog dialog;

		/// <summary>
		/// Dismisses the dialog, then books the reservation as the normal path does.
		/// </summary>
		private void BtnShowPromoWindow_Click(object sender, EventArgs e)
		{
            btnCancel.PerformHapticFeedback(Android.Views.FeedbackConstants.KeyboardTap, Android.Views.FeedbackFlags.IgnoreGlobalSetting);
			
			dialog.Dismiss();

			Application.ShowPleaseWait();
			Application.MyProfile.AddReservation(Application.CurrentReservation);
		}
		
		/// <summary>
		/// Inflates the promo message layout into a full-screen translucent dialog: the image
		/// button books, the other button only closes it.
		/// </summary>
		private void DisplayPromoWindow()
		{
			LayoutInflater inflater = LayoutInflater.From(myActivity);
			View view = inflater.Inflate(Resource.Layout.promo_message_widget, null);
			
			ImageButton ibPromo = view.FindViewById<ImageButton>(Resource.Id.imgBtnWashington);
			ImageButton btnPromo = view.FindViewById<ImageButton>(Resource.Id.btnCancel);

			ibPromo.SetBackgroundResource(Resource.Drawable.message_img_off);
			btnPromo.SetBackgroundResource(Resource.Drawable.message_btn_back_on);

            // Caps both buttons at half the screen width minus 50 pixels; for example, 1080 pixels
            // gives 490. Buttons already narrower than that keep their width.
            var myWindowWidth = AppInfo.MyMetrics.WidthPixels / 2 - 30 - 20;
			if (myWindowWidth < btnPromo.LayoutParameters.Width)
			{
				btnPromo.LayoutParameters.Width = myWindowWidth;
				ibPromo.LayoutParameters.Width = myWindowWidth;
			}

			btnPromo.Click += BtnShowStopWindow_Click;
			ibPromo.Click += BtnShowPromoWindow_Click;

			// The new dialog replaces the one in the field, and the handlers dismiss whichever is
			// stored there.
			dialog = new Dialog(myActivity, Android.Resource.Style.ThemeTranslucentNoTitleBar);
			dialog.SetContentView(view);
			dialog.Show();            
		}

		private void BtnShowStopWindow_Click(object sender, EventArgs e)
		{
			btnCancel.PerformHapticFeedback(Android.Views.FeedbackConstants.KeyboardTap, Android.Views.FeedbackFlags.IgnoreGlobalSetting);
			dialog.Dismiss();
		}
		
		/// <summary>
		/// Opens a dialog with an empty promo code box and its two buttons, then focuses the box
		/// and shows the keyboard.
		/// </summary>
		private void ShowPromoWindow()
		{
			Application.LogEvent("EnterPromo");

            btnBookRide.PerformHapticFeedback(Android.Views.FeedbackConstants.KeyboardTap, Android.Views.FeedbackFlags.IgnoreGlobalSetting);
            
            LayoutInflater factory = LayoutInflater.From (myActivity);
			// A new view is inflated and stored on each call, replacing the one the handlers use.
			promoView = factory.Inflate (Resource.Layout.EnterPromoWindow, null);
			
			EditText txtPromo = promoView.FindViewById<EditText>(Resource.Id.txtPromo);
			txtPromo.Text = "";

			AlertDialog alertCheck = new AlertDialog.Builder(myActivity).Create();
			alertCheck.SetIcon(16842845);
			alertCheck.SetView(promoView);
			// The Negative slot carries the apply handler and the Positive slot the cancel
			// handler.
			alertCheck.SetButton((int)DialogButtonType.Negative, "tcBookRideApply", PromoApply_Click);
			alertCheck.SetButton((int)DialogButtonType.Positive, "cbxVARide", PromoCancel_Click);
			alertCheck.Show();
			txtPromo.RequestFocus();
			Application.ShowKeyboard(txtPromo);
		}

		/// <summary>
		/// Reads the code from the stored promo view. An empty entry just closes the dialog;
		/// otherwise it shows the wait indicator and passes the text to ValidateCoupon on a new
		/// RideCoupon.
		/// </summary>
		private void PromoApply_Click(object sender, DialogClickEventArgs e)
		{
			EditText txtPromo = promoView.FindViewById<EditText>(Resource.Id.txtPromo);

			txtPromo.PerformHapticFeedback(Android.Views.FeedbackConstants.KeyboardTap, Android.Views.FeedbackFlags.IgnoreGlobalSetting);
			Application.HideKeyboard(txtPromo);

			if (StringUtils.IsNullOrEmpty(txtPromo.Text)) return;

			Application.ShowPleaseWait();
			TalraTix.RideCoupon coupon = new TalraTix.RideCoupon();
			coupon.ValidateCoupon(txtPromo.Text);
		}

		private void PromoCancel_Click(object sender, DialogClickEventArgs e)
		{
			// Only hides the keyboard; the dialog itself closes through the button.
			btnCancel.PerformHapticFeedback(Android.Views.FeedbackConstants.KeyboardTap, Android.Views.FeedbackFlags.IgnoreGlobalSetting);
			Application.HideKeyboard(promoView.FindViewById<EditText>(Resource.Id.txtPromo));
		}
		
		#endregion

        #region Helper Methods

        /// <summary>
        /// Maps each row type to its list icon; a type with no case returns 0.
        /// </summary>
        public int GetImageID(ConfirmLineItemType pType)
        {
            switch (pType)
            {
                case ConfirmLineItemType.DateTime:
                    return Resource.Drawable.icon_list_clock;
                case ConfirmLineItemType.Driver:
                    return Resource.Drawable.icon_driver;
                case ConfirmLineItemType.PickUp:
                    return Resource.Drawable.icon_list_pin_greend;
                case ConfirmLineItemType.DropOff:
                    return Resource.Drawable.icon_list_pin_red;
                case ConfirmLineItemType.CreditCard:
                    return Resource.Drawable.icon_list_card;
                case ConfirmLineItemType.ServiceTip:
                    return Resource.Drawable.icon_list_tip;
                case ConfirmLineItemType.Notes:
                    return Resource.Drawable.icon_list_notes;
                case ConfirmLineItemType.PromoCode:
                    return Resource.Drawable.icon_list_promo;
            }
            return 0;
        }

        #endregion

        #region Additional Classes

        /// <summary>
        /// One row of the confirmation list: an icon, text, a selectable flag, the row type and a
        /// faded-text flag. FillView writes them into a row view.
        /// </summary>
        public class ListItem : LanvoDex.IViewFillable
        {
            private int			_iImageID;
            private string		_strText;
            private bool		_bSelectable;
            private ConfirmLineItemType _eType;
            private bool _bUseFadedColor;

            public int ImageID
            {
                get { return _iImageID; }
                set { _iImageID = value; }
            }
            public string Text
            {
                get { return _strText; }
                set { _strText = value; }
            }
            public bool Selectable
            {
                get { return _bSelectable; }
                set { _bSelectable = value; }
            }
            public ConfirmLineItemType Type
            {
                get { return _eType; }
                set { _eType = value; }
            }
            public bool UseFadedColor
            {
                get { return _bUseFadedColor; }
                set { _bUseFadedColor = value; }
            }

            /// <summary>
            /// Looks up the icon, arrow and text views by id in the given row view, so that view
            /// must come from the ConfirmListItem layout the adapter uses.
            /// </summary>
            public void FillView(View v)
            {
                ImageView img = v.FindViewById<ImageView>(Resource.Id.imgDetail);
                img.SetImageResource(this.ImageID);

                ImageView imgArrow = v.FindViewById<ImageView>(Resource.Id.imgArrow);

                TextView txt = v.FindViewById<TextView>(Resource.Id.txtDetail);
                txt.Text = this.Text;

                // Non-selectable rows hide the arrow and clear focusability; selectable rows leave
                // both as they are.
                if(!Selectable)
                {
                    imgArrow.Visibility = ViewStates.Invisible;
                    v.Focusable = false;
                }

                // Faded rows are grey. An unfaded drop-off row that still shows the destination
                // prompt is red, and all other rows are near-black.
                if(UseFadedColor)
                {
                    txt.SetTextColor(new Color(151, 151, 151));
                }
                else
                {
                    if ((Type == ConfirmLineItemType.DropOff) && (Text.Equals("tcBookRideDestQ")))
                    {
                        txt.SetTextColor(new Color(255, 0, 0));
                    }
                    else
                    {
                        txt.SetTextColor(new Color(34, 34, 34));
                    }
                }
            }
        }

        #endregion
    }
}
