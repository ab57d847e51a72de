/*
 * Shows a full-screen dialog where the user enters or edits a payment card, checks the entries,
 * and sends the card to the server without blocking the UI. Show must be called first: it calls
 * Initialize to inflate the layout and find the views, then fills the fields from the RideCard
 * held in _UpdatedCreditCard and attaches the button handlers. When the user confirms, the field
 * values are copied into that same RideCard and passed to Application.MyProfile.AddAndUpdateCards
 * on a worker thread. On success the returned card list replaces the profile's list and the
 * SelectCard screen given to the constructor reloads through InitData.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using Android.App;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using RestSharp;
using TalraTix;
using LanvoDex;
using Color = Android.Graphics.Color;
using Passenger.Utils;

namespace Passenger.Views
{    
    /// <summary>
    /// Holds the dialog, its views and the card being edited; every view field stays null until
    /// Initialize runs inside Show.
    /// </summary>
    public class AddUpdateCreditCard
    {
        private Dialog               _alert;
        private Activity             _activity;
		protected ImageView          imgHeaderBar;
		protected LinearLayout       llBack;
        protected Button             btnBack;
        protected ImageView          imgLogo;
        protected TextView           lblTitle;
        protected Button             btnOk;
        protected LinearLayout       llMain;
        protected TextView           tvTitle;
        protected TableRow           trCardHolder;
		protected EditText           txtCardHolder;
		protected EditText           txtCardNo;
        protected EditText           txtCardExpiry;
        protected EditText           txtCardCVV;
		protected Button             btnSkip;
		protected CheckBox           chkDefault;
        protected Button             btnDelete;
        protected TextView           txtVersion;
        
        protected View MyView;
		/// <summary>
		/// Card being added or edited: Show and SetDefaultValue read it to fill the fields, and
		/// btnOk_Click writes the entered values back into it before sending it.
		/// </summary>
		private RideCard             _UpdatedCreditCard;
        /// <summary>
        /// Stored as object and cast back to SelectCard after a successful save, so that screen can
        /// reload its card list.
        /// </summary>
        private object _prevActivity;

        /// <summary>
        /// The dialog is built on Application.MyApplication rather than on the SelectCard that
        /// opens it.
        /// </summary>
        public AddUpdateCreditCard(SelectCard pSelectCard)
        {
            _prevActivity = pSelectCard;
            _activity = Application.MyApplication;
            _UpdatedCreditCard = new RideCard();
        }

        public void Show()
        {
            Initialize();

            Application.LogEvent("AddUpdateCreditCard");

            _alert = new Dialog (_activity, Android.Resource.Style.ThemeTranslucentNoTitleBar);

            _alert.SetContentView(MyView);
            // Not cancelable, so the system back key does not dismiss it; it closes only through
            // CloseDialog.
            _alert.SetCancelable(false);
            _alert.Show();

            txtVersion.Text = Application.VersionLabel;

            btnOk.SetBackgroundResource(Resource.Drawable.button_green_flat);
            // An empty token is treated as a new card: the button reads as an add and Delete is
            // hidden; otherwise the card is updated and Delete stays available.
            if (_UpdatedCreditCard.CardToken == null || _UpdatedCreditCard.CardToken == "")
            {
                btnOk.Text = "Save & Add Card";
                btnDelete.Visibility = ViewStates.Gone;
            } else
            {
                btnOk.Text = "Update Card";
            }

            btnBack.Click += btnBack_Click;
            btnOk.Click += btnOk_Click;

            btnDelete.Click += btnDelete_Click;
            btnSkip.Visibility = ViewStates.Invisible;

            txtCardHolder.Text = _UpdatedCreditCard.DisplayCardHolderName();
            txtCardNo.Text = _UpdatedCreditCard.CardNumberDisplay;
            // Expiry is shown as four characters, month then year; PadLeft turns a month of "3"
            // into "03".
            if (!StringUtils.IsNullOrEmpty(_UpdatedCreditCard.CardExpYear))
                txtCardExpiry.Text = _UpdatedCreditCard.CardExpMonth.PadLeft(2, '0') + StringUtils.Right(_UpdatedCreditCard.CardExpYear, 2);
            chkDefault.Checked = _UpdatedCreditCard.IsDefault;
            Application.ShowKeyboard(txtCardNo);

            // LayoutParameters height is in pixels; it is changed only after the dialog is already
            // showing.
            if (AppInfo.IsSmallScreen())
                imgHeaderBar.LayoutParameters.Height = 55;
        }

		/// <summary>
		/// Checks number, expiry and CVV in turn without stopping early, so every bad field gets
		/// its own Error text; returns true only when none failed.
		/// </summary>
		private bool Validate()
		{
			var isError = false;

            txtCardNo.Text = txtCardNo.Text.Trim();
            if (StringUtils.IsNullOrEmpty(txtCardNo.Text))
            {
                txtCardNo.Error = "Please enter a credit card number.";
                isError = true;
            }
            else if (txtCardNo.Text.Length != 15 && txtCardNo.Text.StartsWith("3") && !txtCardNo.Text.Contains('*'))
            {
                txtCardNo.Error = "Invalid Credit Card No.";
                isError = true;
            }
            else if (txtCardNo.Text.Length != 16 && !txtCardNo.Text.StartsWith("3"))
            {
                txtCardNo.Error = "Invalid Credit Card No.";
                isError = true;
            }
            else if (!StringUtils.IsNumeric(txtCardNo.Text) && (StringUtils.IsNullOrEmpty(_UpdatedCreditCard.CardToken) || _UpdatedCreditCard.CardNumberDisplay != txtCardNo.Text))
            {
                txtCardNo.Error = "Invalid Credit Card No.";
                isError = true;
            }

			txtCardExpiry.Text = txtCardExpiry.Text.Trim();
			if (txtCardExpiry.Text.Length < 4)
			{
				txtCardExpiry.Error = "Invalid expiry";
				isError = true;
			}
			else
			{
				// Splits the entry into month and year, so "0527" becomes "05/27".
				string Expiry = string.Format("{0}/{1}", StringUtils.Left(txtCardExpiry.Text, 2), StringUtils.Right(txtCardExpiry.Text, 2));
				if (!StringUtils.IsDate(Expiry))
				{
					txtCardExpiry.Error = "Invalid month";
					isError = true;
				}
				else
				{
					DateTime expiryDate;
					// The parsed date is the first of the expiry month, so the card stays valid
					// for that whole month: "05/27" gives 1 May 2027, and adding a month rejects
					// it from 1 June 2027 on.
					if (!DateTime.TryParseExact(Expiry, "MM/yy", CultureInfo.InvariantCulture, DateTimeStyles.None, out expiryDate)
					    || expiryDate.AddMonths(1) <= DateTime.Today)
					{
						txtCardExpiry.Error = "Invalid expiry";
						isError = true;
					}
				}
			}

			txtCardCVV.Text = txtCardCVV.Text.Trim();
			// CVV is required for a new card; for a saved card it is checked only when something
			// was typed, so leaving it blank keeps the stored one.
			if (StringUtils.IsNullOrEmpty(_UpdatedCreditCard.CardToken) || !StringUtils.IsNullOrEmpty(txtCardCVV.Text))
			{
				// Cards starting with "3" need at least four CVV characters, all others exactly
				// three, and both must be numeric.
				if (txtCardNo.Text.StartsWith("3") && txtCardCVV.Text.Length < 4)
				{
					txtCardCVV.Error = "Invalid CVV";
					isError = true;
				}
				else if (!txtCardNo.Text.StartsWith("3") && txtCardCVV.Text.Length != 3)
				{
					txtCardCVV.Error = "Invalid CVV";
					isError = true;
				}
				else if (!StringUtils.IsNumeric(txtCardCVV.Text))
				{
					txtCardCVV.Error = "Invalid CVV";
					isError = true;
				}
			}

			return (!isError);
		}

		private void CloseDialog()
		{
            Application.HideKeyboard(txtCardCVV);
            _alert.Dismiss();
		}

		/// <summary>
		/// Inflates without a parent because the view becomes the dialog's whole content; this must
		/// run before any view field is used.
		/// </summary>
		private void Initialize()
		{
            LayoutInflater layoutInflater = LayoutInflater.From(_activity);
            MyView = layoutInflater.Inflate(Resource.Layout.Popup_AddUpdateCreditCard, null);

            imgHeaderBar = MyView.FindViewById<ImageView>(Resource.Id.imgHeaderBar);
            llBack = MyView.FindViewById<LinearLayout>(Resource.Id.llBack);
			btnBack = MyView.FindViewById<Button>(Resource.Id.btnBack);
            imgLogo = MyView.FindViewById<ImageView>(Resource.Id.imgLogo);
            lblTitle = MyView.FindViewById<TextView>(Resource.Id.lblTitle);

            Application.SetAppTitle(imgLogo, lblTitle);

            llMain = MyView.FindViewById<LinearLayout>(Resource.Id.llMain);

            tvTitle = MyView.FindViewById<TextView>(Resource.Id.tvTitle);

            trCardHolder = MyView.FindViewById<TableRow>(Resource.Id.trCardHolder);
			txtCardHolder = MyView.FindViewById<EditText>(Resource.Id.txtCardHolder);
			txtCardNo = MyView.FindViewById<EditText>(Resource.Id.txtCardNo);
			txtCardExpiry = MyView.FindViewById<EditText>(Resource.Id.txtCardExpiry);
			txtCardCVV = MyView.FindViewById<EditText>(Resource.Id.txtCardCVV);
			btnSkip = MyView.FindViewById<Button>(Resource.Id.btnSkip);
			chkDefault = MyView.FindViewById<CheckBox>(Resource.Id.chkDefault);
            btnDelete = MyView.FindViewById<Button>(Resource.Id.btnDelete);

            txtVersion = MyView.FindViewById<TextView>(Resource.Id.txtVersion);

            btnOk = MyView.FindViewById<Button>(Resource.Id.btnOk);
		}

		/// <summary>
		/// Closes the dialog without saving anything.
		/// </summary>
		void btnBack_Click(object sender, EventArgs e)
		{
			btnBack.PerformHapticFeedback(FeedbackConstants.KeyboardTap, FeedbackFlags.IgnoreGlobalSetting);
			Application.ShowKeyboard(txtCardCVV);
			Application.HideKeyboard(txtCardCVV);
			CloseDialog();
		}

		/// <summary>
		/// Copies the fields into _UpdatedCreditCard only after Validate passes; a failed check
		/// leaves the card unchanged and the dialog open.
		/// </summary>
		void btnOk_Click(object sender, EventArgs e)
		{
			btnOk.PerformHapticFeedback(FeedbackConstants.KeyboardTap, FeedbackFlags.IgnoreGlobalSetting);
			if (Validate())
			{				
                Application.ShowKeyboard(txtCardCVV);
                Application.HideKeyboard(txtCardCVV);
                Application.ShowPleaseWait();
                _UpdatedCreditCard.CardHolder = txtCardHolder.Text;
                // A masked number is not copied, so the card keeps its existing number and the
                // server receives no masked digits.
                if (!txtCardNo.Text.Contains('*'))
                    _UpdatedCreditCard.CardNumber = txtCardNo.Text;
                _UpdatedCreditCard.CardExpMonth = StringUtils.Left(txtCardExpiry.Text, 2);
                _UpdatedCreditCard.CardExpYear = StringUtils.Right(txtCardExpiry.Text, 2);
                _UpdatedCreditCard.CVV = txtCardCVV.Text;
                _UpdatedCreditCard.IsDefault = chkDefault.Checked;

                // The network call runs off the UI thread; every view or dialog change below is
                // sent back through RunOnUiThread.
                new Thread(() =>
                {
                    IRestResponse response;
                    
                    response = Application.MyProfile.AddAndUpdateCards(_UpdatedCreditCard, true);

                    // The wait indicator is hidden before the result is examined, so it is gone
                    // whether the save succeeds or fails.
                    Application.MyApplication.RunOnUiThread(() => Application.HidePleaseWait());

                    if (response.StatusCode != System.Net.HttpStatusCode.OK)
                    {
                        Application.MyApplication.RunOnUiThread(() => {
                            // Shows the HTTP status description, or RestSharp's error message when
                            // the description is empty.
                            Application.DisplayAlertMessage("Error", !StringUtils.IsNullOrEmpty(response.StatusDescription) ? response.StatusDescription : response.ErrorMessage);
                        });
                    }
                    else {
                        // An OK reply can still be a failure: its body is read as a RidePassenger,
                        // and a non-empty ErrorMsg is shown to the user.
                        var pass = Newtonsoft.Json.JsonConvert.DeserializeObject<RidePassenger>(response.Content);

                        if (!StringUtils.IsNullOrEmpty(pass.ErrorMsg))
                        {
                            Application.MyApplication.RunOnUiThread(() => {
                                Application.DisplayAlertMessage("Error", pass.ErrorMsg);
                            });
                        }
                        else
                        {
                            // On success the dialog closes, the profile takes the returned card
                            // list, and SelectCard.InitData redraws its list from it.
                            Application.MyApplication.RunOnUiThread(() => {
                                CloseDialog();

                                Application.MyProfile.CardList = pass.CardList;

                                var activity = (this._prevActivity as SelectCard);
                                activity.InitData();

                            });
                        }
                    }
                }).Start();
			}
		}
        /// <summary>
        /// Hands the current card to a DeleteCard dialog; this dialog remains open under it.
        /// </summary>
        void btnDelete_Click(object sender, EventArgs e)
        {
            Application.ShowKeyboard(txtCardCVV);
            Application.HideKeyboard(txtCardCVV);
            var mb = new DeleteCard();
            mb.Show(_UpdatedCreditCard);
        }

        /// <summary>
        /// Refills the fields from _UpdatedCreditCard using the same expiry format as Show.
        /// </summary>
        private void SetDefaultValue()
        {
            txtCardHolder.Text = _UpdatedCreditCard.DisplayCardHolderName();
            txtCardNo.Text = _UpdatedCreditCard.CardNumberDisplay;

            if (!StringUtils.IsNullOrEmpty(_UpdatedCreditCard.CardExpYear))
                txtCardExpiry.Text = _UpdatedCreditCard.CardExpMonth.PadLeft(2, '0') + StringUtils.Right(_UpdatedCreditCard.CardExpYear, 2);

            chkDefault.Checked = _UpdatedCreditCard.IsDefault;
        }
    }
}
