/*
 * Shows a note-entry screen on the shared application activity, prefilled with a given note, and
 * lets the user confirm or go back. Show loads the layout, finds its views and wires the buttons,
 * so it must run before either click handler can fire. OK copies the edited text into the static
 * Value and moves the step flow forward; Back moves it backward and keeps the old Value.
 */
using System;
using Android.App;
using Android.OS;
using Android.Content;
using Android.Util;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using LanvoDex;
using Passenger.Utils;

namespace Passenger.Forms
{
	public class Notes 
	{
		Activity activity = Application.MyApplication;
		protected ImageView imgHeaderBar;
		protected LinearLayout llBack;
		protected Button btnBack;
		protected TextView lblTitle;
		protected ImageView imgLogo;
		
		protected ImageButton btnOk;
		protected TextView lblMessage;
		protected EditText txtNote;
		protected TextView txtVersion;


		/// <summary>
		/// Static, so the confirmed note outlives this instance and any code can read it through
		/// Value. Only OK writes it.
		/// </summary>
		private static String noteValue;

		public static String Value
		{
			get { return noteValue; }
			set { noteValue = value; }

		}


		public void Show(string pNote)
		{
			Show (pNote, "");
		}

		public void Show(string pNote, string pMessage)
		{
			// Must come first: it replaces the activity's content view, and every field below
			// refers to the newly created views.
			InitializeControls();

			txtVersion.Text = Application.VersionLabel;
			txtNote.Text = pNote;

			txtNote.RequestFocus();

			Application.ShowKeyboard(txtNote);

			btnBack.Click += Back_OnClick;

			btnOk.Click += OK_OnClick;

			// An empty message leaves the header text from the layout, and that text is still
			// logged.
			if (!StringUtils.IsNullOrEmpty(pMessage)) { lblMessage.Text = pMessage; }
			Application.LogEvent(lblMessage.Text);

			if (AppInfo.IsSmallScreen())
			{ 
				// LayoutParameters.Height is in pixels, so this is a fixed pixel height whatever
				// the screen density.
				imgHeaderBar.LayoutParameters.Height = 55;
			}
		}

		void OK_OnClick(object c, EventArgs e)
		{
			btnOk.PerformHapticFeedback(FeedbackConstants.KeyboardTap, FeedbackFlags.IgnoreGlobalSetting);
			// Saved before the step changes, so the next step can already read Value.
			noteValue = txtNote.Text;
			Application.HideKeyboard(txtNote);
			Application.ProcessStep(true);
		}

		void Back_OnClick(object c, EventArgs e)
		{
			btnBack.PerformHapticFeedback(FeedbackConstants.KeyboardTap, FeedbackFlags.IgnoreGlobalSetting);
			Application.HideKeyboard(txtNote);
			// Passes false and leaves noteValue as it was, which drops the user's edits.
			Application.ProcessStep(false);		
		}

		private void InitializeControls()
		{
			activity.SetContentView(Resource.Layout.Notes);

			//content
			imgLogo = activity.FindViewById<ImageView>(Resource.Id.CommonLogo);
			lblTitle = activity.FindViewById<TextView>(Resource.Id.CommonLogoText);
			imgHeaderBar = activity.FindViewById<ImageView>(Resource.Id.HeaderBarImage);
			txtNote = activity.FindViewById<EditText>(Resource.Id.NotesTextEditView);
			llBack = activity.FindViewById<LinearLayout>(Resource.Id.HeaderBarBackButtonLinearLayout);
			btnBack = activity.FindViewById<Button>(Resource.Id.HeaderBarBackButton);
			lblMessage = activity.FindViewById<TextView>(Resource.Id.HeaderBarTextView);



			btnOk = activity.FindViewById<ImageButton>(Resource.Id.NotesOkImageButton);
			txtVersion = activity.FindViewById<TextView>(Resource.Id.VersionTextView);

			//header
			
			Application.SetAppTitle (imgLogo, lblTitle);
		}
	}
}
