/*
 * Runs the passenger login screen, where a create-account tab and a sign-in tab share one layout.
 * Show inflates the layout, binds the controls, prefills phone, e-mail and name, wires the click
 * handlers, and opens a tab by calling that tab's handler directly. boolCreateMode is the shared
 * state: the tab handlers set it, and btnOk_Click uses it to pick which validator runs. The
 * validators stop at the first bad field and set an error on it. On success they build a new
 * PassAcct and either call into it or move the app to its next step.
 */
using System;

using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Webkit;
using Android.Widget;
using Android.Graphics;

using LanvoDex;


using Passenger.Utils;

namespace Passenger.Forms
{
	public class LoginForm
	{
		/// <summary>
		/// True while the create-account tab is showing. The tab handlers read it to skip relayout,
		/// and btnOk_Click reads it to choose a validator.
		/// </summary>
		Boolean boolCreateMode;
		/// <summary>
		/// Static, so it outlives this form. When Show runs again, for example after the credit
		/// card step, the create fields are refilled from it. Each successful validation replaces
		/// it with a new object.
		/// </summary>
		public static TalraTix.RidePassenger PassAcct;
		Activity ThisActivity = Application.MyApplication;

		#region Controls
		protected ImageView imgHeaderBar;
		protected LinearLayout llBack;
		protected Button btnCancel;
		protected ImageView imgLogo;
		protected TextView lblTitle;
		protected ImageButton btnOk;

		protected TableLayout tblButtons;
		protected Button btnCreateAcct;
		protected Button btnSignIn;

		protected LinearLayout linearLayoutCreateAccount;
		protected TableLayout tblLayoutCreateAcct;
		protected TableRow rowName;
		protected EditText txtName;
		protected TableRow rowCell;
		protected EditText txtCell;
		protected TableRow rowEMail;
		protected EditText txtEMail;
		protected TableRow rowPassword;
		protected EditText txtPassword;
		protected WebView webViewTerms;

		protected LinearLayout linearLayoutSignIn;
		protected TableLayout tblLayoutSignIn;
		protected TableRow rowSignInCell;
		protected EditText txtSignInCell;
		protected EditText txtSignInPassword;
		protected Button btnForgotPassword;

		protected TextView lblVersion;
		#endregion

		public void Show()
		{
			// Small screens get the login layout and others get login74. Every lookup below
			// expects its id in whichever layout was chosen.
			ThisActivity.SetContentView(AppInfo.IsSmallScreen() ?
				Resource.Layout.login : Resource.Layout.login74
			);
			imgHeaderBar = ThisActivity.FindViewById<ImageView>(Resource.Id.logInImgHeaderBar);
			imgLogo = ThisActivity.FindViewById<ImageView>(Resource.Id.logInImgLogo);
			lblTitle = ThisActivity.FindViewById<TextView>(Resource.Id.logInLblTitle);

			linearLayoutCreateAccount = ThisActivity.FindViewById<LinearLayout>(Resource.Id.createAccountLinearLayout);
			tblLayoutCreateAcct = ThisActivity.FindViewById<TableLayout>(Resource.Id.createAccountTblLayoutCreateAcct);
			rowName = ThisActivity.FindViewById<TableRow>(Resource.Id.createAccountRowName);
			txtName = ThisActivity.FindViewById<EditText>(Resource.Id.createAccountTxtName);
			// On small screens the name field is half the screen wide, and focus moving down goes
			// to the cell field.
			if (AppInfo.IsSmallScreen ()) {
				txtName.LayoutParameters.Width = AppInfo.ScreenWidth/2;
				txtName.NextFocusDownId = Resource.Id.createAccountTxtCell;
			}

			rowCell = ThisActivity.FindViewById<TableRow>(Resource.Id.createAccountRowCell);
			txtCell = ThisActivity.FindViewById<EditText>(Resource.Id.createAccountTxtCell);
			rowEMail = ThisActivity.FindViewById<TableRow>(Resource.Id.createAccountRowEMail);
			txtEMail = ThisActivity.FindViewById<EditText>(Resource.Id.createAccountTxtEMail);
			rowPassword = ThisActivity.FindViewById<TableRow>(Resource.Id.createAccountRowPassword);
			txtPassword = ThisActivity.FindViewById<EditText>(Resource.Id.createAccountTxtPassword);
			webViewTerms = ThisActivity.FindViewById<WebView>(Resource.Id.createAccountWebViewTerms);
			btnCreateAcct = ThisActivity.FindViewById<Button>(Resource.Id.btnCreateAcct);

			linearLayoutSignIn = ThisActivity.FindViewById<LinearLayout>(Resource.Id.signInLinearLayout);
			tblLayoutSignIn = ThisActivity.FindViewById<TableLayout>(Resource.Id.tblLayoutSignIn);
			rowSignInCell = ThisActivity.FindViewById<TableRow>(Resource.Id.signInRowcell);
			txtSignInCell = ThisActivity.FindViewById<EditText>(Resource.Id.signInTxtCell);
			txtSignInPassword = ThisActivity.FindViewById<EditText>(Resource.Id.signInTxtPassword);
			btnForgotPassword = ThisActivity.FindViewById<Button>(Resource.Id.signInBtnForgotPassword);

			tblButtons = ThisActivity.FindViewById<TableLayout>(Resource.Id.logInTblButtons);
			btnSignIn = ThisActivity.FindViewById<Button>(Resource.Id.btnSignIn);
			btnCancel = ThisActivity.FindViewById<Button>(Resource.Id.logInBtnCancel);
			btnOk = ThisActivity.FindViewById<ImageButton>(Resource.Id.logInBtnOk);
			llBack = ThisActivity.FindViewById<LinearLayout>(Resource.Id.llBack);
			lblVersion = ThisActivity.FindViewById<TextView>(Resource.Id.loginLblVersion);

			lblVersion.Text = Application.VersionLabel;
			Application.SetAppTitle (imgLogo, lblTitle);
			if (AppInfo.IsSmallScreen ()) {
				// LayoutParameters sizes are in pixels, so this is a fixed 55 px header height.
				imgHeaderBar.LayoutParameters.Height = 55;
			}

			// The cell number comes from the saved passenger cell, or from the device's phone
			// number when that is empty. It is then copied to the sign-in cell field. Values from
			// PassAcct further down override both.
			txtCell.Text = Application.CurrentFileInfo.PassengerCell;
			if (StringUtils.IsNullOrEmpty (txtCell.Text)) {
				txtCell.Text = Application.CurrentFileInfo.DevicePhoneNo;
			}
			txtSignInCell.Text = txtCell.Text;
			txtEMail.Text = Application.CurrentFileInfo.EMail;

			// Each tab button gets half the screen width, so the two fill one row.
			btnCreateAcct.LayoutParameters.Width = AppInfo.MyMetrics.WidthPixels / 2;
			btnSignIn.LayoutParameters.Width = AppInfo.MyMetrics.WidthPixels / 2;

			// An existing PassAcct takes priority, but its e-mail falls back to the saved e-mail
			// when it has none.
			if (PassAcct != null) {
				txtCell.Text = PassAcct.LoginPhone;
				if (StringUtils.IsNullOrEmpty(PassAcct.Email)) {
					txtEMail.Text = Application.CurrentFileInfo.EMail;
				} else {
					txtEMail.Text = PassAcct.Email;
				}
				txtName.Text = PassAcct.Name;
				txtSignInCell.Text = PassAcct.LoginPhone;
			}

			NewPassenger.InitTermsAndConditions(webViewTerms, "file:///android_asset/TermsAndConditions.html");
			btnCreateAcct.Click += btnCreateAcct_Click;
			btnSignIn.Click += btnSignIn_Click;
			btnCancel.Click += btnCancel_Click;
			btnOk.Click += btnOk_Click;
			btnForgotPassword.Click += btnForgotPassword_Click;

			// Each tab handler lays out its tab only when switching from the other, so the mode
			// starts as the other tab's.
			boolCreateMode = Application.MyProfile.PassengerID != 0;
			// The tab handlers ignore their sender and args, so null is passed. Example:
			// PassengerID 5 sets the mode to true, so btnSignIn_Click passes its guard and lays
			// out sign-in.
			if (Application.MyProfile.PassengerID != 0) {
				btnSignIn_Click(null, null);
			} else {
				btnCreateAcct_Click(null, null);
			}
			Application.LogEvent ("req_logInScreen");
		}

		/// <summary>
		/// The single OK button serves both tabs, and the current mode decides which validator
		/// runs.
		/// </summary>
		void btnOk_Click(object c, EventArgs e)
		{
			if (boolCreateMode)
				btnCreateAcct_Check_Click(c, e);
			else
				btnSignIn_Check_Click(c, e);
		}

		void btnCreateAcct_Check_Click(object c, EventArgs e)
		{
			btnOk.PerformHapticFeedback (FeedbackConstants.KeyboardTap, FeedbackFlags.IgnoreGlobalSetting);
			Application.HideKeyboard(txtPassword);

			// Phone rule: the trimmed text needs at least 10 characters and must not start with
			// "1" or "+1". "5551234567" passes, "15551234567" fails on the leading 1, and "555123"
			// fails on length. The checks run in order (cell, password, e-mail present, e-mail
			// format, name), so only one error shows at a time.
			if (txtCell.Text.Trim ().Length < 10 || txtCell.Text.StartsWith ("+1") || txtCell.Text.StartsWith ("1"))
			{
				txtCell.Error = "Phone number needs 10 numbers";
				return;
			}
			if (StringUtils.IsNullOrEmpty(txtPassword.Text))
			{
				txtPassword.Error = "A password is required";
				return;
			}
			if (StringUtils.IsNullOrEmpty(txtEMail.Text))
			{
				txtEMail.Error = "E-mail is required";
				return;
			}
			if (StringUtils.IsEmail (txtEMail.Text) == false)
			{
				txtEMail.Error = "Invalid e-mail";
				return;
			}
			if (StringUtils.IsNullOrEmpty(txtName.Text))
			{
				txtName.Error = "Name is invalid";
				return;
			}

			Application.LogEvent ("req_logIn_hasName");
			InputMethodManager inputManager = ThisActivity.GetSystemService(Context.InputMethodService) as InputMethodManager;
			inputManager.HideSoftInputFromWindow(txtSignInPassword.WindowToken, HideSoftInputFlags.None);

			// A fresh account object is filled from the fields and tagged with this device's ID.
			PassAcct = new TalraTix.RidePassenger();
			PassAcct.Name = txtName.Text;
			PassAcct.Email = txtEMail.Text;
			PassAcct.Password = txtPassword.Text;
			PassAcct.LoginPhone = txtCell.Text;
			PassAcct.CustomerDeviceID = AppInfo.MyDevice.DeviceID;

			// Accounts flagged NoCreditCard are created right away. Otherwise the app moves to the
			// CreditCard step, and PassAcct stays in the static field for that step to use.
			if (Application.MyAccount.NoCreditCard)
			{
				PassAcct.CreateAccount();
				return;
			}
			AppInfo.CurrentStep = Enums.PassengerStep.CreditCard;
			Application.DisplayStep();
		}

		void btnCancel_Click(object c, EventArgs e)
		{
			btnCancel.PerformHapticFeedback (FeedbackConstants.KeyboardTap, FeedbackFlags.IgnoreGlobalSetting);
			Application.HideKeyboard (txtPassword);
			// A forced return step is used once and then reset to NoAction, so the next cancel
			// goes to Splash.
			if (AppInfo.ForceReturnToStep == Enums.PassengerStep.NoAction) {
				AppInfo.CurrentStep = Enums.PassengerStep.Splash;
			} else {
				AppInfo.CurrentStep = AppInfo.ForceReturnToStep;
				AppInfo.ForceReturnToStep = Enums.PassengerStep.NoAction;
			}
			Application.DisplayStep();
		}

		void btnCreateAcct_Click(object c, EventArgs e)
		{
			// When already on this tab, a tap only refocuses the name field and shows the
			// keyboard, with no haptic or relayout.
			if (boolCreateMode)
			{
				txtName.RequestFocus();
				Application.ShowKeyboard (txtName);
				return;
			}

			btnCreateAcct.PerformHapticFeedback (FeedbackConstants.KeyboardTap, FeedbackFlags.IgnoreGlobalSetting);

			linearLayoutSignIn.Visibility = ViewStates.Gone;
			linearLayoutCreateAccount.Visibility = ViewStates.Visible;
			// The OK button's image, together with the swapped tab colours, marks which tab is
			// active. The selected tab is light blue with black text.
			btnOk.SetBackgroundResource(Resource.Drawable.btnCheck4);
			btnSignIn.SetBackgroundResource(Resource.Drawable.tabShortDarkBlue);
			btnSignIn.SetTextColor(Color.White);

			btnCreateAcct.SetBackgroundResource(Resource.Drawable.tabShortLightBlue);
			btnCreateAcct.SetTextColor(Color.Black);

			boolCreateMode = true;

			Application.ShowKeyboard (txtName);
		}


		void btnSignIn_Click(object c, EventArgs e)
		{
			// Returning when already in sign-in mode keeps repeated taps from refocusing or
			// replaying haptics.
			if (boolCreateMode == false)
				return;

			btnSignIn.PerformHapticFeedback (FeedbackConstants.KeyboardTap, FeedbackFlags.IgnoreGlobalSetting);

			linearLayoutSignIn.Visibility = ViewStates.Visible;
			linearLayoutCreateAccount.Visibility = ViewStates.Gone;
			btnOk.SetBackgroundResource(Resource.Drawable.logInOk);
			btnSignIn.SetBackgroundResource(Resource.Drawable.tabShortLightBlue);
			btnSignIn.SetTextColor(Color.Black);

			btnCreateAcct.SetBackgroundResource(Resource.Drawable.tabShortDarkBlue);
			btnCreateAcct.SetTextColor(Color.White);

			boolCreateMode = false;

			// If no cell number is filled in, focus starts on the cell field. Otherwise it starts
			// on the password field.
			if (StringUtils.IsNullOrEmpty(txtSignInCell.Text))
			{
				txtSignInCell.RequestFocus();
				Application.ShowKeyboard (txtSignInCell);
			}
			else
			{
				txtSignInPassword.RequestFocus();
				Application.ShowKeyboard (txtSignInPassword);
			}
		}

		void btnSignIn_Check_Click(object c, EventArgs e)
		{
			btnOk.PerformHapticFeedback (FeedbackConstants.KeyboardTap, FeedbackFlags.IgnoreGlobalSetting);
			Application.HideKeyboard (txtSignInPassword);
			// Uses the same phone rule as account creation, applied to the sign-in cell field.
			if (txtSignInCell.Text.Trim ().Length < 10 || txtSignInCell.Text.StartsWith ("+1") || txtSignInCell.Text.StartsWith ("1"))
			{
				txtSignInCell.Error = "Phone number needs 10 numbers";
				return;
			}
			if (StringUtils.IsNullOrEmpty(txtSignInPassword.Text))
			{
				txtSignInPassword.Error = "Password is required";
				return;
			}

			// The please-wait indicator is shown before SignIn is called on a new PassAcct. Its
			// phone list starts empty, and only the login phone and password are set.
			Application.ShowPleaseWait ();
			Application.LogEvent ("req_tapSignIn_Phone");
			PassAcct = new TalraTix.RidePassenger();
			PassAcct.PhoneList = new System.Collections.Generic.List<TalraTix.RidePhone> { };
			PassAcct.LoginPhone = txtSignInCell.Text;
			PassAcct.Password = txtSignInPassword.Text;
			PassAcct.SignIn ();
		}

		/// <summary>
		/// Uses its own passenger object, so PassAcct is left untouched. A bad phone number shows a
		/// message dialog instead of a field error.
		/// </summary>
		void btnForgotPassword_Click(object c, EventArgs e)
		{
			btnForgotPassword.PerformHapticFeedback (FeedbackConstants.KeyboardTap, FeedbackFlags.IgnoreGlobalSetting);
			if (txtSignInCell.Text.Trim ().Length < 10 || txtSignInCell.Text.StartsWith ("+1") || txtSignInCell.Text.StartsWith ("1"))
			{
				MessageForm msg = new MessageForm("Forgot Password", "Please enter your 10 digit phone number");
				msg.Show();
				return;
			}
			Application.ShowPleaseWait ();
			TalraTix.RidePassenger passenger = new TalraTix.RidePassenger();
			passenger.LoginPhone = txtSignInCell.Text;
			passenger.SendPassword();
		}
	}
}
