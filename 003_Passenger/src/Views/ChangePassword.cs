/*
 * Shows a modal dialog where the signed-in passenger changes their password, checks the three
 * entries locally, and sends the change to the profile service. Show must be called first: it
 * inflates the layout through Initialize, opens the dialog and attaches the button handlers. Only
 * when every check passes does DoChange run. DoChange calls UpdatePassword on a worker thread,
 * then returns to the UI thread to report the result. On success it closes the dialog and saves
 * the new password into the stored profile.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System.Threading;
using LanvoDex;
using System.Net.Http;

namespace Passenger.Views
{
	public class ChangePassword
	{
		protected ImageView imgBox;
		protected TextView lblChangePassword;
		protected TableLayout tblChangePassword;
		protected TableRow rowCurrentPwd;
		protected EditText txtCurrentPwd;
		protected TableRow rowNewPassword;
		protected EditText txtNewPwd;
		protected TableRow rowConfirmPwd;
		protected EditText txtConfirmPwd;
		protected Button btnCancel;
		protected Button btnChange;

		/// <summary>
		/// The same activity owns the dialog, supplies the layout inflater and runs the result
		/// callback on the UI thread.
		/// </summary>
		Activity context = Passenger.Application.MyApplication;
		protected View MyView;
		Dialog popup;

		public ChangePassword ()
		{
		}

		public void Show()
		{
			// Must run before the dialog and handlers below, which all use the controls it looks
			// up; each Show inflates a new view, so handlers are never attached twice to the same
			// buttons.
			Initialize();

			Application.LogEvent(Application.GetString(Resource.String.CHANGE_PASSWORD));

			popup = new Dialog(context, Android.Resource.Style.ThemeTranslucentNoTitleBar);
			popup.SetContentView(MyView);
			// With cancelable off, the back key does not close the dialog, so it closes only
			// through Cancel or a successful change.
			popup.SetCancelable(false);
			popup.Show();

			btnCancel.Click += delegate(object c, EventArgs e) {
				btnCancel.PerformHapticFeedback(FeedbackConstants.KeyboardTap, FeedbackFlags.IgnoreGlobalSetting);
				Application.HideKeyboard(txtConfirmPwd as View); popup.Dismiss();};

			btnChange.Click += (object c, EventArgs e) => { 
				btnChange.PerformHapticFeedback(FeedbackConstants.KeyboardTap, FeedbackFlags.IgnoreGlobalSetting);

				bool hasError = false;
				// The trimmed text is written back into the fields, so both the checks and
				// DoChange see the trimmed values.
				txtCurrentPwd.Text = (txtCurrentPwd.Text ?? string.Empty).Trim();
				txtNewPwd.Text = (txtNewPwd.Text ?? string.Empty).Trim();
				txtConfirmPwd.Text = (txtConfirmPwd.Text ?? string.Empty).Trim();

				// check for empty current password field
				if(txtCurrentPwd.Text.IsNullOrEmpty())
				{
					// The last argument is true only for the first failing check, because hasError
					// is still false until a check fails.
					LanvoDex.ControlUtils.SetError(txtCurrentPwd, Passenger.Application.GetString(Resource.String.TA_ERR_REQ_VAL), !hasError);
					hasError = true;
				}

				// check for empty new password
				if(txtNewPwd.Text.IsNullOrEmpty())
				{
					LanvoDex.ControlUtils.SetError(txtNewPwd, Passenger.Application.GetString(Resource.String.TA_NEW_TURO_REQ_VAL), !hasError);
					hasError = true;
				}
				// check for 4 chars
				else if(txtNewPwd.Text.Length < 4)
				{
					// For example, "abc" has length 3 and is rejected, while "abcd" passes.
					LanvoDex.ControlUtils.SetError(txtNewPwd, Passenger.Application.GetString(Resource.String.TA_NEW_PWD_MIN), !hasError);
					hasError = true;
				}

				// check that new password does not equal old one
				if(txtCurrentPwd.Text.Equals(txtNewPwd.Text, StringComparison.CurrentCultureIgnoreCase))
				{
					// This check ignores case, so current "abcd" and new "ABCD" count as
					// unchanged. The confirmation check below is ordinal, so "ABCD" and "abcd"
					// count as a mismatch. Two empty fields also match here.
					LanvoDex.ControlUtils.SetError(txtNewPwd, Passenger.Application.GetString(Resource.String.TA_PWD_NOT_CHANGED), !hasError);
					hasError = true;
				}

				// check that confirmation password is same as new one
				if(!txtNewPwd.Text.Equals(txtConfirmPwd.Text, StringComparison.Ordinal))
				{
					LanvoDex.ControlUtils.SetError(txtConfirmPwd, Passenger.Application.GetString(Resource.String.TA_NEW_PWD_MISMATCH), !hasError);
					hasError = true;
				}

				// Errors do not stop later checks, so several fields can be flagged at once; the
				// change is sent only when none failed.
				if(!hasError)
				{
					Application.HideKeyboard(txtConfirmPwd as View);
					DoChange();
				}
			};

			txtCurrentPwd.RequestFocus();
			Application.ShowKeyboard(txtCurrentPwd as View);
		}

		void Dismiss()
		{
			popup.Dismiss();
		}

		void DoChange()
		{
			Application.ShowPleaseWait();

			// The request is built from the field text before the thread starts, so later edits do
			// not affect it.
			TalraTix.ChangePassword pass = new TalraTix.ChangePassword();
			pass.CurrentPassword = txtCurrentPwd.Text;
			pass.NewPassword = txtNewPwd.Text;

			// The service call runs off the UI thread so the dialog stays responsive, and every
			// view update is sent back through RunOnUiThread.
			new Thread(new ThreadStart(
				delegate {
					TalraTix.RidePassenger resp = Passenger.Application.MyProfile.UpdatePassword(pass);

					context.RunOnUiThread( 
                        delegate 
                        {
							Application.HidePleaseWait();

							// A non-empty ErrorMsg counts as failure; the dialog stays open and
							// focus returns to the fields for another try.
							if (!LanvoDex.StringUtils.IsNullOrEmpty(resp.ErrorMsg))
							{
 								Application.DisplayAlertMessage(Application.GetStringByName("TA_ERROR_MSG"), resp.ErrorMsg);
								txtConfirmPwd.RequestFocus();
								Application.ShowKeyboard(txtNewPwd as View);
							}
							else
							{

								Application.DisplayAlertMessage(Passenger.Application.GetStringByName("Success"), Passenger.Application.GetStringByName("PasswordHasBeenSuccessfullyChanged"));

								Dismiss();

								// need to save new password too
								Application.MyProfile.Password = pass.NewPassword;
								// The stored profile is written only after the service reports no
								// error.
								Passenger.Application.SaveProfile();

							}
						}
			        );
				}
			)).Start();

		}

		void Initialize()
		{
			LayoutInflater inflater = LayoutInflater.From(context);
			// The layout has no parent here; Show attaches it as the dialog's content.
			MyView = inflater.Inflate(Resource.Layout.PopUpChangePassword, null);
 		
			// Actual controls
			imgBox = MyView.FindViewById<ImageView>(Resource.Id.imgBox);
			lblChangePassword = MyView.FindViewById<TextView>(Resource.Id.lblChangePassword);
			tblChangePassword = MyView.FindViewById<TableLayout>(Resource.Id.tblChangePassword);
			rowCurrentPwd = MyView.FindViewById<TableRow>(Resource.Id.rowCurrentPwd);
			txtCurrentPwd = MyView.FindViewById<EditText>(Resource.Id.txtCurrentPwd);
			rowNewPassword = MyView.FindViewById<TableRow>(Resource.Id.rowNewPassword);
			txtNewPwd = MyView.FindViewById<EditText>(Resource.Id.txtNewPwd);
			rowConfirmPwd = MyView.FindViewById<TableRow>(Resource.Id.rowConfirmPwd);
			txtConfirmPwd = MyView.FindViewById<EditText>(Resource.Id.txtConfirmPwd);
			btnCancel = MyView.FindViewById<Button>(Resource.Id.btnCancel);
			btnChange = MyView.FindViewById<Button>(Resource.Id.btnChange);
		}
	}
}
