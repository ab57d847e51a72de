/*
 * Builds the profile screen on the shared application activity and handles its edits, navigation,
 * logout and account update. Show copies the stored profile into the static MyPass working copy
 * and builds one list of detail, card and support rows. ListItem rows write valid edits from their
 * text boxes back into MyPass. Save checks MyPass and sends it to the server on a background
 * thread, then copies it into MyProfile on success. Cancel and a successful save call Cleanup,
 * which nulls MyPass; the row handlers reload it if needed. Rapid header taps open an admin prompt
 * that toggles a static flag read the next time Show runs.
 */
using System;
using System.Threading;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Android.Provider;
using Android.Text;
using Android.Text.Method;

using Newtonsoft.Json;
using RestSharp;

using LanvoDex;
using Passenger.Enums;
using Passenger.Utils;
using Passenger.Views;

namespace Passenger.Forms
{
	public class Profile
	{
		/// <summary>
		/// Every view lookup in Show runs against this activity, so the layout must be set on it
		/// before any FindViewById call.
		/// </summary>
		private Activity ctx = Application.MyApplication;

		public List<ListItem> PassengerList;
		public List<ListItem> CardList;
		public List<ListItem> SupportList;

		/// <summary>
		/// Static so that ListItem handlers, which hold no Profile reference, can write edits into
		/// the same working copy that Save sends.
		/// </summary>
		public static TalraTix.RidePassenger MyPass = new TalraTix.RidePassenger();

		public static GenericAdapter<ListItem> myGenericAdapter;
		public static GenericAdapter<ListItem> cardListAdapter;
		public static GenericAdapter<ListItem> supportListAdapter;

		/// <summary>
		/// The last EditText that changed focus or text; the buttons use it to hide the keyboard
		/// and skip that step while it is still null.
		/// </summary>
		public static EditText CurrentTextEntry;

		/// <summary>
		/// Start time of the current burst of header taps; null until the first tap.
		/// </summary>
		private DateTime? MyTime;
		private int TapHit;
		/// <summary>
		/// Static, so the admin toggle outlives this Profile instance and is read again whenever
		/// Show rebuilds the screen.
		/// </summary>
		private static bool _isAdmin;

		protected ImageView imgHeaderBar;
		protected LinearLayout llBack;
		protected Button btnCancel;
		protected ImageView imgLogo;
		protected TextView lblTitle;
		protected Button btnSave;
		protected ListView lvDetails;
		protected ListView lvCard;
		protected ListView lvSupport;
		protected Button btnLogout;
		protected TextView txtVersion;

		public void Show()
		{
			// Must come first, because the lookups below search the layout it sets.
			ctx.SetContentView(Resource.Layout.ProfileView);

			imgHeaderBar = ctx.FindViewById<ImageView>(Resource.Id.header_bar);
			llBack = ctx.FindViewById<LinearLayout>(Resource.Id.ll_back);
			btnCancel = ctx.FindViewById<Button>(Resource.Id.profile_cancel);
			imgLogo = ctx.FindViewById<ImageView>(Resource.Id.header_icon);
			lblTitle = ctx.FindViewById<TextView>(Resource.Id.header_title);
			btnSave = ctx.FindViewById<Button>(Resource.Id.profile_save);
			lvDetails = ctx.FindViewById<ListView>(Resource.Id.profile_list);
			lvCard = ctx.FindViewById<ListView>(Resource.Id.profile_list_card);
			lvSupport = ctx.FindViewById<ListView>(Resource.Id.profile_support);
			btnLogout = ctx.FindViewById<Button>(Resource.Id.profile_logout);
			txtVersion = ctx.FindViewById<TextView>(Resource.Id.profile_version);

			// Text for header title
			Application.SetAppTitle(imgLogo, lblTitle);  

			Application.LogEvent("Profile Viewed");
			txtVersion.Text = Application.VersionLabel;

			imgLogo.Click += OnHeaderTapped;
			lblTitle.Click += OnHeaderTapped;

			// Get passenger and set edit variables
			LoadMyPass();
			// Any unsaved edits from an earlier visit are dropped by the LoadMyPass call above;
			// rows start from the stored profile values.
			PassengerList = new List<ListItem>();

			ListItem item1 = new ListItem {Type = ProfileLineItemType.Name, Selectable = false, Title = "Name", Value=MyPass.Name, EditLength=50, MyInputType = TextInputType.PersonName};
			PassengerList.Add (item1);

			// EditLength 10 caps input at 10 characters, and the Mobile check needs at least 10
			// after trimming, so only exactly 10 digits are accepted.
			ListItem item = new ListItem {Type = ProfileLineItemType.Mobile, Selectable = false, Title = "Mobile App Number", Value = MyPass.LoginPhone, EditLength = 10, MyInputType = TextInputType.Phone};
			PassengerList.Add (item);

			ListItem item2 = new ListItem {Type = ProfileLineItemType.Email, Selectable = false, Title = "Email", Value=MyPass.Email, EditLength=50, MyInputType = TextInputType.EmailAddress};
			PassengerList.Add (item2);

			// Selectable rows show a read-only label instead of an edit box and act on click.
			ListItem item3 = new ListItem {Type = ProfileLineItemType.ChangePassword, Selectable = true, Title = "Change My Password", Value = "", MyInputType = TextInputType.None};
			PassengerList.Add (item3);

			CardList = new List<ListItem>();
			// The card row is added only when the account accepts a credit card.
			if (!Application.MyAccount.NoCreditCard)
			{
				ListItem cardItem = new ListItem {Type = ProfileLineItemType.MyCard, Selectable = true, Title = Application.CardLabel, Value = Application.MyProfile.GetCardNo()};
				CardList.Add (cardItem);
			}

			// The lambda returns the same PassengerList object that the AddRange calls below
			// extend, so card and support rows also appear in this one list view.
			myGenericAdapter = new GenericAdapter<ListItem>(ctx, 
			                                            Resource.Layout.ProfileItem, 
			                                            () => PassengerList,
			                                            true);

			lvDetails.Adapter = myGenericAdapter;
			// Tag 0 makes OnListItemClick index into PassengerList, whose order is detail rows,
			// card row, then support rows.
			lvDetails.Tag = 0;

			PassengerList.AddRange (CardList);

			List<ListItem> supportItems = new List<ListItem>();

			ListItem item4 = new ListItem {Type = ProfileLineItemType.Support, Selectable = true, Title = Application.ContactUsLabel};
			supportItems.Add (item4);

			// The pricing row is added only when the account has a non-empty price list.
			if (Application.MyAccount.PriceList != null && Application.MyAccount.PriceList.Count > 0)
			{
				ListItem item7 = new ListItem {Type = ProfileLineItemType.PricingInfo, Selectable = true, Title = Application.PricingInfoLabel};
				supportItems.Add (item7);
			}

			// The call row is added only in the fleet app and only when the account has a phone
			// number.
			if (Application.IsFleetApp && !StringUtils.IsNullOrEmpty(Application.MyAccount.AccountPhoneNo))
			{
				ListItem fleetPhone = new ListItem {Type = ProfileLineItemType.AccountPhoneNo, Selectable=true, Title = string.Format("Call {0}?", Application.MyAccount.Name)};
				supportItems.Add (fleetPhone);
			}

			ListItem item6 = new ListItem {Type = ProfileLineItemType.Tour, Selectable = true, Title = Application.TourMyAppLabel};
			supportItems.Add (item6);

			// Driver map and referral rows are added only outside the fleet app.
			if (!Application.IsFleetApp)
			{
				ListItem item8 = new ListItem {Type = ProfileLineItemType.MapTeldaTiaDrivers, Selectable = true, Title = Application.FindDriversLabel};
				supportItems.Add (item8);

				ListItem item9 = new ListItem {Type = ProfileLineItemType.ReferDriver, Selectable = true, Title = Application.ReferDriverLabel};
				supportItems.Add (item9);
			}

			// Present only while the static admin flag is set by ShowAdmin.
			if (_isAdmin)
			{
				ListItem itemAdmin = new ListItem {Type = ProfileLineItemType.AdminMenu, Selectable = true, Title = "Admin Menu"};
				supportItems.Add(itemAdmin);
			}

			PassengerList.AddRange (supportItems);

			// The card and support lists are hidden below, so the details list is anchored
			// directly above the logout button to fill the space.
			RelativeLayout.LayoutParams detailsParams = (RelativeLayout.LayoutParams)lvDetails.LayoutParameters;
			detailsParams.AddRule(LayoutRules.Above, btnLogout.Id);
			lvDetails.LayoutParameters = detailsParams;

			RelativeLayout.LayoutParams logoutParams = (RelativeLayout.LayoutParams)btnLogout.LayoutParameters;
			logoutParams.TopMargin = 0;
			btnLogout.LayoutParameters = logoutParams;

			lvCard.Visibility = ViewStates.Gone;
			lvSupport.Visibility = ViewStates.Gone;

			lvDetails.ItemClick += OnListItemClick;
			lvCard.ItemClick += OnListItemClick;
			lvSupport.ItemClick += OnListItemClick;
			// Tag 2 sends clicks from this list to the default branch of OnListItemClick.
			lvSupport.Tag = 2;

			// Attach events
			btnCancel.Click += delegate
			{
				btnCancel.PerformHapticFeedback(FeedbackConstants.KeyboardTap, FeedbackFlags.IgnoreGlobalSetting);
				if (CurrentTextEntry != null)
				{
					Application.HideKeyboard(CurrentTextEntry);
				}
				// Cleanup discards the working copy, so cancelled edits never reach MyProfile.
				Cleanup ();
				Application.ProcessStep(false);
			};

			btnSave.SetBackgroundResource(Resource.Drawable.btn_request_bg);
			btnSave.Click += delegate {
				btnSave.PerformHapticFeedback(FeedbackConstants.KeyboardTap, FeedbackFlags.IgnoreGlobalSetting);
				if (CurrentTextEntry != null)
				{
					Application.HideKeyboard(CurrentTextEntry);
				}

				// Checks MyPass, not the boxes: a rejected entry leaves MyPass holding its
				// previous value, so a blank or invalid box can still pass here.
				if (StringUtils.IsNullOrEmpty(MyPass.Email) == false
				    && StringUtils.IsNullOrEmpty(MyPass.Name) == false
				    && StringUtils.IsNullOrEmpty(MyPass.LoginPhone) == false)
				{
					HitApi();
				}
				else
				{
					Application.DisplayAlertMessage("Missing Information", "Please enter your name, mobile phone and email address.");
				}
			};

			btnLogout.Click += delegate {
				btnLogout.PerformHapticFeedback(FeedbackConstants.KeyboardTap, FeedbackFlags.IgnoreGlobalSetting);
				if (CurrentTextEntry != null)
				{
					Application.HideKeyboard(CurrentTextEntry);
				}
				// DeleteProfile returns false while a ride is in progress, per the message below;
				// only on success does the app return to the splash step.
				if (Application.DeleteProfile())
				{
					AppInfo.CurrentStep = PassengerStep.Splash;
					Application.DisplayStep();
				}
				else
				{
					Application.DisplayAlertMessage("Not done", "Finish current ride before logging out.");
				}
			};

			if (AppInfo.IsSmallScreen())
			{
				// A fixed height of 55 replaces the layout height on small screens.
				imgHeaderBar.LayoutParameters.Height = 55;
			}
		}

		/// <summary>
		/// Counts taps in a 3-second window measured from the first tap of a burst. The first tap
		/// sets MyTime and TapHit to 1. Taps within 3 seconds raise the count, and the seventh
		/// (TapHit 7 &gt; 6) resets it and opens the admin prompt. A tap after the window restarts
		/// the count at 1.
		/// </summary>
		private void OnHeaderTapped(object sender, EventArgs e)
		{
			bool withinWindow = false;
			if (MyTime != null)
			{
				DateTime t = DateTime.Now;
				var c = t.Subtract (MyTime.Value);
				withinWindow = c.TotalSeconds <= 3;
			}
			if (!withinWindow)
			{
				TapHit = 0;
				MyTime = DateTime.Now;
			}
			TapHit++;
			if (TapHit > 6)
			{
				TapHit = 0;
				ShowAdmin ();
			}
		}

		/// <summary>
		/// Releases the static adapters and working copy; row handlers call LoadMyPass if MyPass is
		/// null afterwards.
		/// </summary>
		private void Cleanup()
		{
			myGenericAdapter = null;
			cardListAdapter = null;
			supportListAdapter = null;
			MyPass = null;
		}

		/// <summary>
		/// Static so that ListItem can rebuild the working copy after Cleanup has nulled it.
		/// </summary>
		private static void LoadMyPass()
		{
			MyPass = new TalraTix.RidePassenger()
			{
				AccountNo = Application.MyProfile.AccountNo,
				Email = Application.MyProfile.Email,
				PassengerToken = Application.MyProfile.PassengerToken,
				Name = Application.MyProfile.Name,
				LoginPhone = Application.MyProfile.LoginPhone
			};
		}

		/// <summary>
		/// One profile row: editable rows show an EditText tied to MyPass, selectable rows show a
		/// label and navigate when clicked.
		/// </summary>
		public class ListItem : IViewFillable
		{
			public string Title { get; set; }

			public string Value { get; set; }

			public bool Selectable { get; set; }

			public ProfileLineItemType Type { get; set; }

			public int EditLength { get; set; } 

			public TextInputType MyInputType { get; set; } 

			public void FillView(View v)
			{
				// Row height is scaled from 75 on normal screens and fixed at 40 on small screens.
				if (!AppInfo.IsSmallScreen())
				{
					v.SetMinimumHeight(AppInfo.ScaledHeight(75));
				}
				else
				{
					v.SetMinimumHeight(40);
				}

				TextView titleText = v.FindViewById<TextView>(Resource.Id.ProfileItemTitle);
				titleText.Text = Title;

				TextView valueLabel = v.FindViewById<TextView>(Resource.Id.profile_value);
				valueLabel.Text = Value;
				// The label stays hidden unless the row is selectable.
				valueLabel.Visibility = ViewStates.Gone;

				EditText valueText = v.FindViewById<EditText>(Resource.Id.profile_value_text);
				// Zero, the default for rows without EditLength, leaves the length unlimited.
				if (EditLength > 0)
				{
					ControlUtils.SetMaxLength (valueText, EditLength);
				}
				valueText.Text = Value;

				// Rows with no input type keep the layout's default.
				if (MyInputType != TextInputType.None)
				{
					valueText.InputType = AppInfo.GetPhoneAppInputType(MyInputType);
				}

				ImageView invisibleImage = v.FindViewById<ImageView>(Resource.Id.invisible);
				if (Selectable)
				{
					valueText.Visibility = ViewStates.Gone;
					valueLabel.Visibility = ViewStates.Visible;

					if (Type == ProfileLineItemType.MyCard)
					{
						v.FindViewById<RelativeLayout>(Resource.Id.rlMyItem).SetBackgroundColor(Color.LemonChiffon);
					}

					// A row with no value widens its title to the screen width minus 50.
					if (StringUtils.IsNullOrEmpty(valueText.Text))
					{
						titleText.LayoutParameters.Width = AppInfo.ScreenWidth - 50;
					}
				}
				else
				{
					invisibleImage.Visibility = ViewStates.Gone;
					valueText.Visibility = ViewStates.Visible;
				}

				// Stores the row type as an int for OnFocusChange to tell rows apart.
				valueText.Tag = (int)Type;
				valueText.FocusChange += OnFocusChange;
				valueText.TextChanged += OnTextChanged;
			}

			/// <summary>
			/// Every text change runs the same validation as a focus change, so MyPass follows each
			/// keystroke that leaves a valid value.
			/// </summary>
			private void OnTextChanged(object sender, TextChangedEventArgs args)
			{
				OnFocusChange(sender, null);
			}
			
			private void OnFocusChange(object sender, Android.Views.View.FocusChangeEventArgs args)
			{
				EditText edt = (EditText)sender;
				Profile.CurrentTextEntry = edt;

				// Covers edits made after Cleanup has nulled the working copy.
				if (Profile.MyPass == null)
				{
					Profile.LoadMyPass();
				}

				// The tag holds the item's ProfileLineItemType cast to int in FillView, so this
				// switch compares it with Name and Mobile as ints; every other tag, including the
				// email row, takes the email branch.
				int t = (int)edt.Tag;
				switch (t)
				{
					case (int)ProfileLineItemType.Name:
						if (StringUtils.IsNullOrEmpty(edt.Text) == false)
						{
							Profile.MyPass.Name = edt.Text;
						}
						else
						{
							edt.Error = "Name cannot be blank.";
						}
						break;
					case (int)ProfileLineItemType.Mobile:
						// For example, "555123456" (9 characters) gets the 10-digit error and
						// "555123456a" gets the digits-only error. An accepted value is stored
						// untrimmed.
						if (edt.Text.Trim().Length >= 10)
						{
							if (StringUtils.IsNumeric(edt.Text.Trim()))
							{
								Profile.MyPass.LoginPhone = edt.Text;
							}
							else
							{
								edt.Error = "Phone number can only contain digits.";
							}
						}
						else
						{
							edt.Error = "Please enter a 10 digit phone number.";
						}
						break;
					default:
						if (StringUtils.IsNullOrEmpty(edt.Text) == false)
						{
							if (StringUtils.IsEmail(edt.Text))
							{
								Profile.MyPass.Email = edt.Text;
							}
							else
							{
								edt.Error = "Please enter a valid email address.";
							}
						}
						else
						{
							edt.Error = "Email cannot be blank.";
						}
						break;
				}
			}
		}

		private void OnListItemClick(object c, AdapterView.ItemClickEventArgs e)
		{
			ListItem selectedItem;
			ListView listItemGroup = c as ListView;
			
			if (listItemGroup != null)
			{
				listItemGroup.PerformHapticFeedback(FeedbackConstants.KeyboardTap, FeedbackFlags.IgnoreGlobalSetting);
				Application.HideKeyboard(lvDetails);

				// The tag set in Show picks which list the click position indexes.
				int listType = (int)listItemGroup.Tag;
				switch (listType)
				{
				case 0:
					selectedItem = PassengerList[e.Position];
					break;
				case 1:
					selectedItem = CardList[e.Position];
					break;
				default:
					selectedItem = SupportList[e.Position];
					break;
				}
				
				ProcessItemClick(selectedItem);
			}
		}

		static void ProcessItemClick(ListItem c)
		{
			// ChangePassword draws its own screen, so DisplayStep is skipped for it; every other
			// row redraws through DisplayStep.
			bool isFinished = true;
			// Records the profile step as NextStep before any case below changes CurrentStep.
			AppInfo.NextStep = AppInfo.CurrentStep;
			switch (c.Type)
			{
				case ProfileLineItemType.ChangePassword:
					ChangePassword _changePw = new ChangePassword();
					_changePw.Show();
					isFinished = false;
					break;
				case ProfileLineItemType.AccountPhoneNo:
					// Opens a tel: URI for the account phone; CurrentStep is unchanged, so
					// DisplayStep redraws the current step.
					var fleetPhone = new Intent(Intent.ActionView);
					fleetPhone.SetData(Android.Net.Uri.Parse(string.Format("tel:{0}", Application.MyAccount.AccountPhoneNo)));
					Application.MyApplication.StartActivity(fleetPhone);
					break;
				case ProfileLineItemType.Support:
					// Clears shared note text before the feedback step is shown.
					Notes.Value = "";
					AppInfo.CurrentStep = PassengerStep.Feedback;
					break;
				case ProfileLineItemType.Tour:
					AppInfo.CurrentStep = PassengerStep.Tour;
					break;
				case ProfileLineItemType.AdminMenu:
					AppInfo.CurrentStep = PassengerStep.AdminMenu;
					break;
				case ProfileLineItemType.MyCard:
					AppInfo.CurrentStep = PassengerStep.CreditCardList;
					break;
				case ProfileLineItemType.MapTeldaTiaDrivers:
					AppInfo.CurrentStep = PassengerStep.MapTeldaTiaDrivers;
					break;
				case ProfileLineItemType.PricingInfo:
					AppInfo.CurrentStep = PassengerStep.PricingInfo;
					break;
				case ProfileLineItemType.ReferDriver:
					AppInfo.CurrentStep = PassengerStep.ReferDriver;
					break;
				// No step change here or in the default case; DisplayStep still redraws the
				// current step.
				case ProfileLineItemType.RateApp:
					break;
				default:
					break;
			}
			if (isFinished)
			{
				Application.DisplayStep();
			}
		}

		public void ShowAdmin()
		{
			// A match with the device admin code flips the flag, so a second correct entry turns
			// admin mode off; DisplayStep then redraws the current step to add or drop the Admin
			// Menu row.
			Application.MyApplication.AlertPrompt("Admin Code", "Admin access mode.", delegate(object c, DialogClickEventArgs e)
			{
				if (Application.MyApplication.AlertPromptResult == AppInfo.MyDevice.AdminCode)
				{
					_isAdmin = !_isAdmin;
					Application.DisplayStep();
				}
				else
				{
					Application.ShowErrorMessage("Invalid Code", "The code you entered was not recognized.");
				}
			});
		}

		private void HitApi()
		{
			// The wait indicator is shown on the UI thread before the network call runs on a new
			// thread.
			Application.ShowPleaseWait();
			new Thread (SendAccountUpdate).Start ();
		}

		/// <summary>
		/// Runs off the UI thread; the result is handled inside RunOnUiThread because it touches
		/// views and dialogs.
		/// </summary>
		private void SendAccountUpdate()
		{
			IRestResponse<TalraTix.RidePassenger> response = MyPass.UpdateAccount();

			Application.MyApplication.RunOnUiThread(delegate
			{
				Application.HidePleaseWait();

				// A non-OK status, a null body, or a non-empty ErrorMsg each show an alert and
				// leave the screen open with MyPass intact for another try.
				if (response.StatusCode == System.Net.HttpStatusCode.OK)
				{
					TalraTix.RidePassenger rpRidePass = response.Data;
					if (rpRidePass != null)
					{
						if (StringUtils.IsNullOrEmpty(rpRidePass.ErrorMsg))
						{
							// The saved values come from the local working copy, not from the
							// server response.
							Application.MyProfile.Name = Profile.MyPass.Name;
							Application.MyProfile.Email = Profile.MyPass.Email;
							Application.MyProfile.LoginPhone = Profile.MyPass.LoginPhone;
							Application.SaveProfile();
							Application.HideKeyboard(btnSave);
							Cleanup ();
							Application.ProcessStep(false);
						}
						else
						{
							Application.DisplayAlertMessage("There was a problem", rpRidePass.ErrorMsg);
						}
					}
					else
					{
						Application.DisplayAlertMessage("There was a problem", response.ErrorMessage);
					}
				}
				else
				{
					Application.DisplayAlertMessage("Not done", "Your account was not updated.");
				}
			});
		}
	}
}
