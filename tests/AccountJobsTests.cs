using System;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using Xunit;

namespace Passenger.Tests
{
	/// <summary>J2 account, J3 profile, J4 cards: through the app's screens on the device stand-in, then the checks they rest on.</summary>
	public class AccountJobsTests
	{
		/// <summary>
		/// Reads a public property by name. A name the type lacks throws.
		/// </summary>
		static object Prop (object o, string name) { return o.GetType ().GetProperty (name).GetValue (o); }

		static object Profile (AppHost app) { return app.Get ("Passenger.Application", "MyProfile"); }

		/// <summary>First run as a new rider (device login, tour) up to the home map.</summary>
		static async Task<AppHost> Home (ServerHost server, string dir = null)
		{
			var app = await AppHost.Start (server, dir);
			// With a dir, the earlier run's saved data is reused, and the e-mail login and tour
			// are not shown again.
			if (dir == null) {
				app.Until ("#editTextEMail");
				app.Device.Type ("editTextEMail", "ana@example.org");
				app.Device.Tap ("imageButtonLogin");
				app.Until ("#btnStart");
				app.Device.Tap ("btnStart");
			}
			// Screen text is quoted, so this waits for the driver's name itself.
			app.Until ("\"Ben Okafor\"");	// the nearby drivers are in
			return app;
		}

		static void Card (AppHost app, string no, string expiry, string cvv)
		{
			app.Device.Type ("txtCardNo", no);
			app.Device.Type ("txtCardExpiry", expiry);
			app.Device.Type ("txtCardCVV", cvv);
			app.Device.Tap ("btnOk");
		}

		/// <summary>The create tab of the login form, filled and sent.</summary>
		static void CreateTab (AppHost app)
		{
			app.Device.Tap ("btnLogin");
			app.Until ("#createAccountTxtName");
			app.Device.Type ("createAccountTxtName", "Ana Ruiz");
			app.Device.Type ("createAccountTxtPassword", "secret1");
			app.Device.Tap ("logInBtnOk");
		}

		/// <summary>Creates the account with a Visa card through the login form and the card step.</summary>
		static void SignUp (AppHost app)
		{
			CreateTab (app);
			app.Until ("#txtCardNo");
			app.Device.Type ("txtCardHolder", "Ana Ruiz");
			Card (app, "4111111111111111", "1239", "123");
			// A positive ID means the server has created the account.
			app.Until (() => (long)Prop (Profile (app), "PassengerID") > 0);
			app.Until ("\"Ben Okafor\"");
		}

		static void OpenProfile (AppHost app)
		{
			app.Device.Tap ("btnLogin");
			app.Until ("#profile_save");
		}

		[Fact]
		public async Task J2_NewRiderCreatesAnAccountWithACard_SignsInOnAnotherPhone_ForgottenPasswordIsSent ()
		{
			await using var server = await ServerHost.Start ();
			await using (var app = await Home (server)) {
				SignUp (app);
				OpenProfile (app);
				// A 16-digit card shows its first digit, 11 stars and its last four.
				Assert.Contains ("\"4***********1111\"", app.Screen);
			}

			// A second start without a dir is a fresh phone on the same server, so only the server
			// knows the account made above.
			await using (var app = await Home (server)) {
				app.Device.Tap ("btnLogin");
				app.Until ("#btnSignIn");
				app.Device.Tap ("btnSignIn");
				app.Device.Tap ("signInBtnForgotPassword");
				app.Until ("Your password has been sent to 3035550100.");
				app.Device.DialogButton ("Ok");

				app.Device.Type ("signInTxtPassword", "wrong1");
				app.Device.Tap ("logInBtnOk");
				app.Until ("The password is not correct.");
				app.Device.DialogButton ("Ok");
				app.Device.Type ("signInTxtPassword", "secret1");
				app.Device.Tap ("logInBtnOk");

				app.Until (() => (string)Prop (Profile (app), "Name") == "Ana Ruiz");
				app.Until ("#btnPickUp");
			}
		}

		[Fact]
		public async Task J3_RiderEditsTheProfile_ChangesThePassword_LogsOut ()
		{
			await using var server = await ServerHost.Start ();
			string dir;
			// Kept so the next start reuses this phone's storage.
			await using (var app = await Home (server)) {
				dir = app.Dir;
				SignUp (app);
				OpenProfile (app);
				// Rows 0 to 2 of the profile list are name, phone and e-mail. Row 3 opens the
				// password dialog and row 4 the cards.
				app.Device.Type ("profile_list[0]/profile_value_text", "Ana Maria Ruiz");
				app.Device.Type ("profile_list[1]/profile_value_text", "3035550199");
				app.Device.Type ("profile_list[2]/profile_value_text", "ana.ruiz@example.org");
				app.Device.Tap ("profile_save");
				app.Until ("#btnPickUp");

				OpenProfile (app);
				app.Device.PickItem ("profile_list", 3);
				app.Device.Type ("txtCurrentPwd", "secret1");
				app.Device.Type ("txtNewPwd", "secret2");
				app.Device.Type ("txtConfirmPwd", "secret2");
				app.Device.Tap ("btnChange");
				app.Until ("Your password has been changed.");
			}

			// The saved profile comes back on the next start; log out deletes it.
			await using (var app = await Home (server, dir)) {
				OpenProfile (app);
				string s = app.Screen;
				Assert.Contains ("\"Ana Maria Ruiz\"", s);
				Assert.Contains ("\"3035550199\"", s);
				Assert.Contains ("\"ana.ruiz@example.org\"", s);
				// The saved profile lives in this file under the device's sdcard folder.
				Assert.True (File.Exists (Path.Combine (dir, "sdcard", "ST001Profile.dat")));

				app.Device.Tap ("profile_logout");
				app.Until ("#btnPickUp");
				// Logging out clears the ID to 0 and deletes the file.
				Assert.Equal (0L, (long)Prop (Profile (app), "PassengerID"));
				Assert.False (File.Exists (Path.Combine (dir, "sdcard", "ST001Profile.dat")));

				// The server took the new phone and password.
				app.Device.Tap ("btnLogin");
				app.Until ("#btnSignIn");
				app.Device.Tap ("btnSignIn");
				app.Device.Type ("signInTxtCell", "3035550199");
				app.Device.Type ("signInTxtPassword", "secret2");
				app.Device.Tap ("logInBtnOk");
				app.Until (() => (string)Prop (Profile (app), "Email") == "ana.ruiz@example.org");
			}
		}

		[Fact]
		public async Task J4_RiderAddsAndChoosesACardForTheRide_ThenAddsEditsDefaultsAndDeletesCards ()
		{
			await using var server = await ServerHost.Start ();
			await using var app = await Home (server);
			SignUp (app);

			// On the ride's confirmation: a card added in the popup is chosen for the ride.
			app.Device.Tap ("btnPickUp");
			app.Until ("\"4***********1111\"");
			app.Device.PickItem ("lvDetails", 4);
			app.Until ("#lv1");
			app.Device.PickItem ("lv1", 1);
			app.Until ("\"Save & Add Card\"");
			Card (app, "378282246310005", "1128", "1234");
			// A 15-digit card shows its first digit, 10 stars and its last four.
			app.Until ("\"3**********0005\"");
			// The new card now sits at row 1 of the popup, and picking it chooses it for the ride
			// and closes the popup.
			app.Device.PickItem ("lv1", 1);
			Assert.DoesNotContain ("#lv1", app.Screen);
			Assert.Contains ("\"3**********0005\"", app.Screen);
			var cards = (System.Collections.IList)Prop (Profile (app), "CardList");
			object ride = app.Get ("Passenger.Application", "CurrentReservation");
			// The ride holds the second card of the profile, the one just added in the popup,
			// matched by token and not by display text.
			Assert.Equal (Prop (cards[1], "CardToken"), Prop (Prop (ride, "CCard"), "CardToken"));

			// The card list in the profile.
			app.Device.Tap ("btnCancel");
			app.Until ("#btnPickUp");
			OpenProfile (app);
			app.Device.PickItem ("profile_list", 4);
			app.Until ("\" + add\"");
			// With two cards, row 2 is " + add". Once the new card is saved it takes row 2 and
			// pushes the add row down.
			app.Device.PickItem ("lvDetails", 2);
			Card (app, "5555555555554444", "1239", "321");
			app.Until ("\"5***********4444\"");

			app.Device.PickItem ("lvDetails", 2);
			app.Until ("\"Update Card\"");
			app.Device.Tap ("chkDefault");
			app.Device.Type ("txtCardCVV", "654");
			app.Device.Tap ("btnOk");
			// The updated card, row 2, becomes the default.
			app.Until (() => (bool)Prop (((System.Collections.IList)Prop (Profile (app), "CardList"))[2], "IsDefault"));
			app.Until ("#lvDetails");

			// A saved card masked from its first digit on ("**", as the form's security-code rule reads it) is updated
			// without retyping its number.
			object saved = ((System.Collections.IList)Prop (Profile (app), "CardList"))[2];
			// Setting the display text through reflection stands in for a card saved with every
			// digit before the last four masked. No card typed in the form is ever shown that way.
			saved.GetType ().GetProperty ("CardNumberDisplay").SetValue (saved, "************4444");
			app.Device.PickItem ("lvDetails", 2);
			app.Until ("#txtCardNo \"************4444\"");
			app.Device.Type ("txtCardExpiry", "1240");
			app.Device.Tap ("btnOk");
			app.Until (() => (string)Prop (((System.Collections.IList)Prop (Profile (app), "CardList"))[2], "CardExpYear") == "40");
			app.Until ("#lvDetails");

			app.Device.PickItem ("lvDetails", 0);
			app.Device.Tap ("btnDelete");
			app.Until ("Delete the card 4***********1111?");
			app.Device.Tap ("btnYes");
			app.Until (() => ((System.Collections.IList)Prop (Profile (app), "CardList")).Count == 2);
			// Deleting row 0, the Visa, leaves two cards and none ending in 1111.
			Assert.DoesNotContain ("1111", app.Until ("#lvDetails"));
		}

		/// <summary>
		/// The previous month as MMYY in invariant digits. Its month has already ended on any day
		/// the test runs, and in January it rolls back to December of the year before.
		/// </summary>
		static string LastMonth { get { return DateTime.Today.AddMonths (-1).ToString ("MMyy", CultureInfo.InvariantCulture); } }

		[Fact]
		public async Task CardFormChecksNumberByCardTypeExpiryAndSecurityCode ()
		{
			await using var server = await ServerHost.Start ();
			await using var app = await Home (server);
			CreateTab (app);
			app.Until ("#txtCardNo");

			// Each case is number, expiry, security code, the field that shows the error, and the
			// expected message text.
			var cases = new[] {
				new[] { "555555555555444", "1239", "123", "txtCardNo", "MasterCard number is not 16 digits." },
				new[] { "411111111111111", "1239", "123", "txtCardNo", "Visa card number is not 16 digits." },
				new[] { "3782822463100", "1239", "1234", "txtCardNo", "American Express card number is not 15 digits." },
				new[] { "6011111111111117", "1239", "123", "txtCardNo", "Not a valid credit card number." },
				new[] { "41111111111111x1", "1239", "123", "txtCardNo", "Credit card number is invalid." },
				new[] { "4111111111111111", "", "123", "txtCardExpiry", "Please enter your credit card expiration date." },
				new[] { "4111111111111111", "123", "123", "txtCardExpiry", "Please enter it as MMYY." },
				new[] { "4111111111111111", "1339", "123", "txtCardExpiry", "Credit card expiration date is invalid." },
				new[] { "4111111111111111", LastMonth, "123", "txtCardExpiry", "must be in the future." },
				new[] { "4111111111111111", "1239", "", "txtCardCVV", "Please enter your credit card security code." },
				new[] { "4111111111111111", "1239", "12a", "txtCardCVV", "Credit card security code is not valid." },
				new[] { "4111111111111111", "1239", "1234", "txtCardCVV", "is 3 digits on the back of the card." },
				new[] { "378282246310005", "1239", "123", "txtCardCVV", "is 4 digits on the front of the card." },
			};
			foreach (var c in cases) {
				Card (app, c[0], c[1], c[2]);
				// [^"]* lets the expected text be the tail of a longer message, such as "must be
				// in the future.". Regex.Escape keeps the dots in the messages literal.
				Assert.Matches ("#" + c[3] + " .* error \"[^\"]*" + System.Text.RegularExpressions.Regex.Escape (c[4]), app.Screen);
			}
			// None of the failing cards created the account.
			Assert.Equal (0L, (long)Prop (Profile (app), "PassengerID"));
		}

		[Fact]
		public async Task CardPopupChecksNumberLengthExpiryByMonthEndAndSecurityCode ()
		{
			await using var server = await ServerHost.Start ();
			await using var app = await Home (server);
			SignUp (app);
			app.Device.Tap ("btnPickUp");
			app.Until ("\"4***********1111\"");
			app.Device.PickItem ("lvDetails", 4);
			app.Until ("#lv1");
			app.Device.PickItem ("lv1", 1);
			app.Until ("\"Save & Add Card\"");

			// The expiry is checked as a month and year "MM/yy"; 0239 passes although 39 is no day of a month.
			var cases = new[] {
				new[] { "", "1128", "123", "txtCardNo", "Please enter a credit card number." },
				new[] { "37828224631000", "1128", "1234", "txtCardNo", "Invalid Credit Card No." },
				new[] { "411111111111111", "1128", "123", "txtCardNo", "Invalid Credit Card No." },
				new[] { "4111111111111111", "12", "123", "txtCardExpiry", "Invalid expiry" },
				new[] { "4111111111111111", "1328", "123", "txtCardExpiry", "Invalid month" },
				new[] { "4111111111111111", LastMonth, "123", "txtCardExpiry", "Invalid expiry" },
				new[] { "4111111111111111", "1128", "12", "txtCardCVV", "Invalid CVV" },
				new[] { "4111111111111111", "1128", "12a", "txtCardCVV", "Invalid CVV" },
				new[] { "378282246310005", "1128", "123", "txtCardCVV", "Invalid CVV" },
			};
			foreach (var c in cases) {
				Card (app, c[0], c[1], c[2]);
				// Here the messages must match from their start.
				Assert.Matches ("#" + c[3] + " .* error \"" + c[4], app.Screen);
			}

			// Any 16-digit number passes here.
			Card (app, "6011111111111117", "0239", "321");
			app.Until ("\"6***********1117\"");
		}

		[Fact]
		public async Task ChangePasswordDialogChecksRequiredLengthMismatchAndUnchanged_TheServerChecksTheCurrentOne ()
		{
			await using var server = await ServerHost.Start ();
			await using var app = await Home (server);
			SignUp (app);
			OpenProfile (app);
			app.Device.PickItem ("profile_list", 3);
			app.Until ("#btnChange");

			var cases = new[] {
				new[] { "", "abcd", "abcd", "txtCurrentPwd", "Please enter your current password." },
				new[] { "secret1", "", "", "txtNewPwd", "Please enter a new password." },
				new[] { "secret1", "abc", "abc", "txtNewPwd", "at least 4 characters." },
				new[] { "secret1", "abcd", "abce", "txtConfirmPwd", "do not match." },
				new[] { "secret1", "SECRET1", "SECRET1", "txtNewPwd", "must differ from the current one." },
			};
			foreach (var c in cases) {
				app.Device.Type ("txtCurrentPwd", c[0]);
				app.Device.Type ("txtNewPwd", c[1]);
				app.Device.Type ("txtConfirmPwd", c[2]);
				app.Device.Tap ("btnChange");
				Assert.Matches ("#" + c[3] + " .* error \"[^\"]*" + c[4], app.Screen);
			}

			app.Device.Type ("txtCurrentPwd", "secret9");
			app.Device.Type ("txtNewPwd", "secret2");
			app.Device.Type ("txtConfirmPwd", "secret2");
			app.Device.Tap ("btnChange");
			app.Until ("The current password is not correct.");
			// The server refused the change, so the local copy keeps the old password.
			Assert.Equal ("secret1", Prop (Profile (app), "Password"));
		}

		[Theory]
		[InlineData ("NoCreditCard")]
		[InlineData ("SkipCreditCard")]
		public async Task AccountsWithoutCardsCreateTheAccountWithoutOne (string flag)
		{
			await using var server = await ServerHost.Start ();
			await using var app = await Home (server);
			object account = app.Get ("Passenger.Application", "MyAccount");
			// The flag is set before the form is sent so that account creation follows it.
			account.GetType ().GetProperty (flag).SetValue (account, true);

			CreateTab (app);
			if (flag == "SkipCreditCard") {
				// The trailing newline makes the button's text exactly "Skip".
				app.Until ("Button #btnSkip \"Skip\"\n");
				app.Device.Tap ("btnSkip");
			}

			app.Until (() => (long)Prop (Profile (app), "PassengerID") > 0);
			Assert.Empty ((System.Collections.IList)Prop (Profile (app), "CardList"));
		}

		[Fact]
		public async Task LoginFormChecksPhonePasswordEMailAndName ()
		{
			await using var server = await ServerHost.Start ();
			await using var app = await Home (server);
			app.Device.Tap ("btnLogin");
			app.Until ("#createAccountTxtName");

			var cases = new[] {
				new[] { "Ana", "13035550100", "ana@example.org", "pw", "createAccountTxtCell", "Phone number needs 10 numbers" },
				new[] { "Ana", "3035550100", "ana@example.org", "", "createAccountTxtPassword", "A password is required" },
				new[] { "Ana", "3035550100", "ana@", "pw", "createAccountTxtEMail", "Invalid e-mail" },
				new[] { "", "3035550100", "ana@example.org", "pw", "createAccountTxtName", "Name is invalid" },
			};
			foreach (var c in cases) {
				app.Device.Type ("createAccountTxtName", c[0]);
				app.Device.Type ("createAccountTxtCell", c[1]);
				app.Device.Type ("createAccountTxtEMail", c[2]);
				app.Device.Type ("createAccountTxtPassword", c[3]);
				app.Device.Tap ("logInBtnOk");
				Assert.Matches ("#" + c[4] + " .* error \"" + c[5], app.Screen);
			}

			app.Device.Tap ("btnSignIn");
			app.Device.Tap ("logInBtnOk");
			Assert.Matches ("#signInTxtPassword .* error \"Password is required", app.Screen);
			// Six digits is too short for the forgotten-password request.
			app.Device.Type ("signInTxtCell", "303555");
			app.Device.Tap ("signInBtnForgotPassword");
			app.Until ("Please enter your 10 digit phone number");
		}

		[Fact]
		public async Task ProfileFieldsShowTheirErrors_SaveSendsTheLastValidValues ()
		{
			await using var server = await ServerHost.Start ();
			await using var app = await Home (server);
			SignUp (app);
			OpenProfile (app);

			app.Device.Type ("profile_list[0]/profile_value_text", "");
			app.Device.Type ("profile_list[1]/profile_value_text", "30355501ab");
			app.Device.Type ("profile_list[2]/profile_value_text", "ana@");
			string s = app.Screen;
			Assert.Contains ("\"\" error \"Name cannot be blank.\"", s);
			Assert.Contains ("\"30355501ab\" error \"Phone number can only contain digits.\"", s);
			Assert.Contains ("\"ana@\" error \"Please enter a valid email address.\"", s);
			// Once only digits remain, the error changes from the digits rule to the length rule.
			app.Device.Type ("profile_list[1]/profile_value_text", "30355");
			Assert.Contains ("\"30355\" error \"Please enter a 10 digit phone number.\"", app.Screen);

			app.Device.Tap ("profile_save");
			app.Until ("#btnPickUp");
			object p = Profile (app);
			// The invalid entries were not kept, so save sends the values from sign-up.
			Assert.Equal (new object[] { "Ana Ruiz", "3035550100", "ana@example.org" }, new[] { Prop (p, "Name"), Prop (p, "LoginPhone"), Prop (p, "Email") });
		}
	}
}
