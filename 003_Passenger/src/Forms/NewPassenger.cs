/*
 * Builds and runs the new-passenger sign-up screen. Show loads the layout through InitControls,
 * fills in the version and the device phone number, attaches the OK handler and loads the terms
 * into the web view. On OK, btnOk_Click checks the phone number, then the e-mail, and stops at the
 * first failure. When every check passes it saves both values to PhoneInfo, shows the please-wait
 * dialog and passes the referral code to LoginDevice. InitControls must run before any other
 * member reads the control fields, since they stay null until then.
 */
using System;
using System.Linq;
using System.Text;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Webkit;
using Passenger.Utils;
using PushSharp;
using Android.Util;
using Passenger;
using LanvoDex;

namespace Passenger.Forms
{
    #region class NewPassenger
    public class NewPassenger
    {
        #region Fields
        /// <summary>
        /// Taken from Application.MyApplication when the object is created, so the layout and the
        /// view lookups go to whichever activity that was at construction time.
        /// </summary>
        private Activity iContainer = Application.MyApplication;
        protected ImageView imgHeaderBar;
        protected ImageView imgLogo;
        protected TextView lblTitle;
        protected ImageButton btnOk;
        protected LinearLayout llMain;
        protected EditText txtPhoneNo;
        protected EditText txtEMail;
        protected EditText txtReferralCode;
        protected TextView txtVersion;
        protected WebView webViewTerms;
        #endregion


        #region Public Methods
        //This method allows you to show the login area.
        public void Show()
        {
            InitControls();

            Application.LogEvent(AnalyticEvents.NEW_AREA);

            this.txtVersion.Text = Application.VersionLabel;

            // The handler goes on the button instance that InitControls found in this same call.
            this.btnOk.Click += new EventHandler(btnOk_Click);
            this.txtPhoneNo.Text = PhoneInfo.DevicePhoneNo;

            this.txtPhoneNo.RequestFocus();
            Application.ShowKeyboard(this.txtPhoneNo);

            // When the device supplied a phone number, focus moves on to the e-mail box so the
            // user starts at the empty field.
            if (!StringUtils.IsNullOrEmpty(this.txtPhoneNo.Text))
            {
                this.txtEMail.RequestFocus();

                Application.ShowKeyboard(this.txtEMail);
            }

            InitTermsAndConditions(webViewTerms, "");
            // The header height is changed to 55 only when the screen is small and the app is not
            // the fleet app; otherwise the layout's own height stays.
            if (AppInfo.IsSmallScreen())
                if (!Application.IsFleetApp) this.imgHeaderBar.LayoutParameters.Height = 55;

        }
        //Initializes the webview to display the application terms and conditions
        public static void InitTermsAndConditions(WebView pWebView, string pTextColor)
        {
            string content = AppInfo.TermsOfService(pTextColor);
            pWebView.ScrollbarFadingEnabled = false;
            // The HTML string is loaded directly as UTF-8 text, with no base URL and no history
            // URL.
            pWebView.LoadDataWithBaseURL(null, content, "text/html", Android.Util.Xml.Encoding.Utf8.ToString(), null);
            // Color 0 has an alpha of zero, so the background is transparent and the surrounding
            // layout shows behind the terms.
            pWebView.SetBackgroundColor(new Android.Graphics.Color(0));
        }
        #endregion

        #region Private Methods

        //Loads the layout and looks up the controls of the new device area.
        private void InitControls()
        {
            // SetContentView replaces the activity's whole view, so every FindViewById below must
            // come after it.
            iContainer.SetContentView(Resource.Layout.NewDevice);
            imgHeaderBar = iContainer.FindViewById<ImageView>(Resource.Id.imageViewHeaderBar);
            imgLogo = iContainer.FindViewById<ImageView>(Resource.Id.imageViewLogo);
            lblTitle = iContainer.FindViewById<TextView>(Resource.Id.textViewTitle);
            btnOk = iContainer.FindViewById<ImageButton>(Resource.Id.imageButtonLogin);
            llMain = iContainer.FindViewById<LinearLayout>(Resource.Id.linearLayoutMain);
            txtPhoneNo = iContainer.FindViewById<EditText>(Resource.Id.editTextPhone);
            txtEMail = iContainer.FindViewById<EditText>(Resource.Id.editTextEMail);
            txtReferralCode = iContainer.FindViewById<EditText>(Resource.Id.editTextReferralCode);
            txtVersion = iContainer.FindViewById<TextView>(Resource.Id.textViewVersion);
            webViewTerms = iContainer.FindViewById<WebView>(Resource.Id.webview);
            Application.SetAppTitle(imgLogo, lblTitle);
        }

        //Processes the click event for the button to process the new device.
        private void btnOk_Click(object sender, EventArgs e)
        {
            this.btnOk.PerformHapticFeedback(FeedbackConstants.KeyboardTap, FeedbackFlags.IgnoreGlobalSetting);

            string cellPhone = this.txtPhoneNo.Text;
            // Each failed check sets Error on one field and returns, so only the first problem is
            // shown and nothing is saved.
            if (StringUtils.IsNullOrEmpty(cellPhone))
            {
                this.txtPhoneNo.Error = AppInfo.MissingUserPhoneMessage;
                return;
            }
            else
            {
                // Example: "5551234" has 7 characters and is refused here, while "15551234567"
                // passes the length check but is refused by the StartsWith("1") test.
                if (cellPhone.Length < 10)
                {
                    this.txtPhoneNo.Error = AppInfo.MissingValidUserPhoneMessage;
                    return;
                }
                else if (cellPhone.StartsWith("1"))
                {
                    this.txtPhoneNo.Error = AppInfo.MissingValidUserPhoneMessage;
                    return;
                }
                else if (txtPhoneNo.Text.StartsWith(StringUtils.Left(cellPhone, 1) + StringUtils.Left(cellPhone, 1) + StringUtils.Left(cellPhone, 1)))
                {
                    // Reached when the text starts with its first character repeated three times,
                    // so "2223334444" starts with "222" and is refused.
                    this.txtPhoneNo.Error = AppInfo.MissingValidUserPhoneMessage;
                    return;
                }
            }

            if (StringUtils.IsNullOrEmpty(this.txtEMail.Text))
            {
                this.txtEMail.Error = AppInfo.MissingUserEMailMessage;
                return;
            }

            if (!StringUtils.IsEmail(this.txtEMail.Text))
            {
                this.txtEMail.Error = AppInfo.MissingValidUserEMailMessage;
                return;
            }

            // These are written only after every phone and e-mail check has passed.
            PhoneInfo.PassengerCell = this.txtPhoneNo.Text;
            PhoneInfo.EMail = this.txtEMail.Text;

            //Logging in shows a please wait dialog which prevents the keyboard from closing so hide it here.
            Application.HideKeyboard(this.txtPhoneNo);


            // The referral code is passed on as typed, even when empty, because no check is made
            // on it.
            Application.ShowPleaseWait();
            //Login device is process on a different thread so that application is not locked up.
            Application.MyApplication.LoginDevice(this.txtReferralCode.Text);
        }
        #endregion

    }
    #endregion
}
