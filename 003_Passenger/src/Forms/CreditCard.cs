/*
 * Shows a card entry screen on the shared application activity, fills it from a RideCard, checks
 * the typed number, expiry and security code, then passes the card on. Show must run before
 * anything else, because InitializeBase loads the layout and finds the views that every handler
 * uses. The Ok handler validates (unless skipping), copies the fields into Card, and sends it to
 * the profile when on the card list step, to the pending LoginForm account when one has a name, or
 * to the profile otherwise. Skip reuses the Ok path without validation, Delete passes Card to a
 * DeleteCard dialog, and Back returns to the previous step.
 */
using System;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;

using Passenger.Forms.Templates;
using Passenger.Utils;
using Passenger.Enums;
using Passenger.Views;
using LanvoDex;
using TalraTix;
using Com.Garrinia;

namespace Passenger.Forms
{
    public class CreditCard
    {
        #region Android Properties

        protected ImageView imgHeaderBar;
        protected LinearLayout llBack;
        protected Button btnBack;
        protected ImageView imgLogo;
        protected TextView lblTitle;
        protected Button btnOk;
        protected LinearLayout llMain;
        protected TextView tvTitle;
        protected TableRow trCardHolder;
        protected EditText txtCardHolder;
        protected EditText txtCardNo;
        protected EditText txtCardExpiry;
        protected EditText txtCardCVV;
        protected Button btnSkip;
        protected CheckBox chkDefault;
        protected Button btnDelete;
        protected TextView txtVersion;

        #endregion

        #region Properties

        /// <summary>
        /// The card being edited, and the object BtnOk_Click writes the fields into. A non-empty
        /// CardToken marks it as a saved card, which changes the Ok label and keeps the delete
        /// button visible.
        /// </summary>
        private RideCard Card;
        private DeleteCard deleteCard;
        /// <summary>
        /// Set only by the skip button. Once true it stays true for this instance, so later Ok
        /// clicks also skip validation, and on the pending-account path the card is not added to
        /// that account's CardList.
        /// </summary>
        private bool SkipProcess = false;
        /// <summary>
        /// Captured when the form is built; every view lookup and SetContentView call goes through
        /// this activity.
        /// </summary>
        private Activity activity = Application.MyApplication;

        #endregion

        /// <summary>
        /// Starts from a fresh RideCard, for entering a new card rather than editing a saved one.
        /// </summary>
        public CreditCard() : this(new RideCard())
        {
        }

        public CreditCard(RideCard pCard)
        {
            Card = pCard;
        }

        #region Display Methods

        public void Show()
        {
            InitializeBase();

            // Log Event
            Application.LogEvent(AnalyticsStrings.DisplayStep(AnalyticsStrings.AddCreditCard));

            txtVersion.Text = Application.VersionLabel;

            // Set Image
            btnOk.SetBackgroundResource(Resource.Drawable.roundedcornershalf);

            // Example: a saved card with a token shows the update label, while a new card shows
            // the save label and hides delete, since there is nothing stored to remove.
            if (StringUtils.IsNullOrEmpty(Card.CardToken) == false)
            {
                btnOk.Text = AppStrings.UpdateCard;
            }
            else
            {
                btnOk.Text = AppStrings.SaveCard;
                btnDelete.Visibility = ViewStates.Gone;
            }

            // Buttons
            btnBack.Click += BtnBack_Click;
            // Handlers attach to the views that InitializeBase has just found, so they belong to
            // this layout instance.
            btnOk.Click += BtnOk_Click;
            btnDelete.Click += BtnDelete_Click;

            // Skip Button
            if (Application.MyAccount.SkipCreditCard == false)
            {
                btnSkip.Visibility = ViewStates.Invisible;
            }
            else if (AppInfo.CurrentStep == PassengerStep.CreditCardList)
            {
                btnSkip.Visibility = ViewStates.Invisible;
            }
            else if (Application.MyProfile == null || Application.MyProfile.PassengerID <= 0 || StringUtils.IsNullOrEmpty(Application.MyProfile.Password))
            {
                // In the skip case the card field hints are cleared; the button keeps the
                // visibility the layout gives it.
                txtCardNo.Hint = "";
                txtCardCVV.Hint = "";
                txtCardExpiry.Hint = "";

                btnSkip.Click += BtnSkip_Click;
            }
            else
            {
                btnSkip.Visibility = ViewStates.Invisible;
            }

            // Render Card Info
            RenderCardInfo();

            // Account for small screens
            if (Passenger.Utils.AppInfo.IsSmallScreen())
            {
                // LayoutParameters.Height is in pixels, so the header bar is fixed at 55 pixels on
                // screens AppInfo reports as small.
                imgHeaderBar.LayoutParameters.Height = 55;
            }

            // The keyboard opens on the card number, the first field to fill in.
            Application.ShowKeyboard(txtCardNo);
        }

        /// <summary>
        /// SetContentView has to come first, since each FindViewById after it searches the layout
        /// it has just set.
        /// </summary>
        private void InitializeBase()
        {
            // Payment Activity
            activity.SetContentView(Resource.Layout.CreditCard);

            // Title Bar
            imgHeaderBar = activity.FindViewById<ImageView>(Resource.Id.imgHeaderBar);
            llBack = activity.FindViewById<LinearLayout>(Resource.Id.llBack);
            btnBack = activity.FindViewById<Button>(Resource.Id.btnBack);
            imgLogo = activity.FindViewById<ImageView>(Resource.Id.imgLogo);
            lblTitle = activity.FindViewById<TextView>(Resource.Id.txtTitle);

            // Reference Page Objects
            btnOk = activity.FindViewById<Button>(Resource.Id.btnOk);
            llMain = activity.FindViewById<LinearLayout>(Resource.Id.llMain);
            tvTitle = activity.FindViewById<TextView>(Resource.Id.tvTitle);
            trCardHolder = activity.FindViewById<TableRow>(Resource.Id.trCardHolder);
            txtCardHolder = activity.FindViewById<EditText>(Resource.Id.txtCardHolder);
            txtCardNo = activity.FindViewById<EditText>(Resource.Id.txtCardNo);
            txtCardExpiry = activity.FindViewById<EditText>(Resource.Id.txtCardExpiry);
            txtCardCVV = activity.FindViewById<EditText>(Resource.Id.txtCardCVV);
            btnSkip = activity.FindViewById<Button>(Resource.Id.btnSkip);
            chkDefault = activity.FindViewById<CheckBox>(Resource.Id.chkDefault);
            btnDelete = activity.FindViewById<Button>(Resource.Id.btnDelete);

            txtVersion = activity.FindViewById<TextView>(Resource.Id.txtVersion);

            Application.SetAppTitle(imgLogo, lblTitle);
        }

        private void RenderCardInfo()
        {
            // For a saved card, CardNumberDisplay is the masked form; Validated and BtnOk_Click
            // both recognise it by comparing against this text or looking for '*'.
            txtCardHolder.Text = Card.DisplayCardHolderName();
            txtCardNo.Text = Card.CardNumberDisplay;

            if (StringUtils.IsNullOrEmpty(Card.CardExpYear) == false)
            {
                // Example: month "3" and year "2027" give "03" + "27" = "0327", the MMYY form that
                // Validated and BtnOk_Click split back into two-character pieces.
                txtCardExpiry.Text = Card.CardExpMonth.PadLeft(2, '0') + StringUtils.Right(Card.CardExpYear, 2);
            }

            // Also ticked when there is no profile or it has no cards, so the first card entered
            // defaults to being the default card.
            chkDefault.Checked = Card.IsDefault || Application.MyProfile == null || Application.MyProfile.CardList == null || Application.MyProfile.CardList.Count == 0;
        }

        #endregion

        #region Events

        /// <summary>
        /// Validation runs before any field is copied, so a failed check leaves Card untouched and
        /// the error markers on screen.
        /// </summary>
        private void BtnOk_Click(object sender, EventArgs e)
        {
            // Vibrate
            btnOk.PerformHapticFeedback(FeedbackConstants.KeyboardTap, FeedbackFlags.IgnoreGlobalSetting);

            // Is Error
            if (SkipProcess == false && Validated() == false)
            {
                return;
            }

            Application.HideKeyboard(txtCardNo);
            Application.ShowPleaseWait();

            // Set Properties
            Card.CardHolder = txtCardHolder.Text;
            // An unchanged masked number contains '*', so the stored CardNumber is kept rather
            // than overwritten with the masked text.
            if (txtCardNo.Text.Contains('*') == false)
            {
                Card.CardNumber = txtCardNo.Text;
            }
            // Example: "0327" or "03/27" both give month "03" and year "27", because only the
            // first and last two characters are read.
            Card.CardExpMonth = StringUtils.Left(txtCardExpiry.Text, 2);
            Card.CardExpYear = StringUtils.Right(txtCardExpiry.Text, 2);
            Card.CVV = txtCardCVV.Text;
            Card.IsDefault = chkDefault.Checked;

            // On the card list step the profile takes the card and the method stops, so neither
            // the pending account nor the final profile call runs.
            if (AppInfo.CurrentStep == PassengerStep.CreditCardList)
            {
                Application.MyProfile.AddAndUpdateCards(Card);
                return;
            }

            // A pending account with a name creates the account here, with the card added unless
            // skipping; the return keeps the profile call below from also running.
            if (LoginForm.PassAcct != null && StringUtils.IsNullOrEmpty(LoginForm.PassAcct.Name) == false)
            {
                if (SkipProcess == false)
                {
                    LoginForm.PassAcct.CardList.Add(Card);
                }
                LoginForm.PassAcct.CreateAccount();
                return;
            }

            Application.MyProfile.AddAndUpdateCards(Card);
        }

        private void BtnDelete_Click(object sender, EventArgs e)
        {
            // Vibrate
            btnDelete.PerformHapticFeedback(FeedbackConstants.KeyboardTap, FeedbackFlags.IgnoreGlobalSetting);

            Application.ShowKeyboard(txtCardCVV);
            Application.HideKeyboard(txtCardCVV);

            // A new DeleteCard is made on each click and given the same Card instance this form is
            // showing.
            deleteCard = new DeleteCard();

            deleteCard.Show(Card);
        }

        private void BtnSkip_Click(object sender, EventArgs e)
        {
            this.SkipProcess = true;
            // Routes through the Ok handler with SkipProcess already true, so the same copy and
            // hand-off steps run without validation.
            this.BtnOk_Click(sender, e);
        }

        private void BtnBack_Click(object sender, EventArgs e)
        {
            // Vibrate
            btnBack.PerformHapticFeedback(FeedbackConstants.KeyboardTap, FeedbackFlags.IgnoreGlobalSetting);

            Application.HideKeyboard(txtCardNo);

            // Returning is done by restoring the previous step and asking the application to
            // display it, not by closing the activity.
            AppInfo.CurrentStep = AppInfo.PreviousStep;
            Application.DisplayStep();
        }

        #endregion

        #region Supporting Methods

        /// <summary>
        /// Determines if InputText is Valid
        /// </summary>
        private bool Validated()
        {
            // Every check runs even after one fails, so several fields can show their own Error at
            // once; the result is true only when none failed.
            bool IsError = false;

            // Prepare for trimming
            txtCardNo.Text = txtCardNo.Text.Trim();
            txtCardExpiry.Text = txtCardExpiry.Text.Trim();
            txtCardCVV.Text = txtCardCVV.Text.Trim();

            // cardNo
            if (StringUtils.IsNullOrEmpty(txtCardNo.Text))
            {
                txtCardNo.Error = AppStrings.ErrorPleaseEnterYourCardNumber;
                IsError = true;
            }
            else
            {
                // The card type is inferred from the first digit only: 5 for Mastercard, 4 for
                // Visa and 3 for American Express. Any other first digit is rejected, unless the
                // text is still the saved card's masked display, which is checked below.
                if (txtCardNo.Text.StartsWith("5"))
                {
                    // Mastercard
                    if (txtCardNo.Text.Length != 16)
                    {
                        txtCardNo.Error = AppStrings.ErrorMasterCardNumberIsNot16Digits;
                        IsError = true;
                    }
                }
                else if(txtCardNo.Text.StartsWith("4"))
                {
                    // Visa
                    if (txtCardNo.Text.Length != 16)
                    {
                        txtCardNo.Error = AppStrings.ErrorVisaCardNumberIsNot16Digits;
                        IsError = true;
                    }
                }
                else if (txtCardNo.Text.StartsWith("3"))
                {
                    // American Express
                    if (txtCardNo.Text.Length != 15) {
                        txtCardNo.Error = AppStrings.ErrorAmericanExpressCardNumberIsNot15Digits;
                        IsError = true;
                    }
                }
                else if (Card.CardNumberDisplay != txtCardNo.Text)
                {
                    txtCardNo.Error = AppStrings.ErrorNotAValidCreditCardNumberMasterCardVisaOrAmericanExpress;
                    IsError = true;
                }
            }

            // A non-numeric number always fails for a card without a token; for a saved card it
            // passes if it equals the masked display, and otherwise fails when it contains '*'.
            if (StringUtils.IsNumeric(txtCardNo.Text) == false)
            {
                if (Card.CardToken == null)
                {
                    txtCardNo.Error = AppStrings.ErrorCreditCardNumberIsInvalid;
                    IsError = true;
                }
                else
                {
                    // If app info is already loaded
                    if (Card.CardNumberDisplay != txtCardNo.Text)
                    {
                        if (Card.CardToken == null)
                        {
                            txtCardNo.Error = AppStrings.ErrorCreditCardNumberIsInvalid;
                            IsError = true;
                        }
                        else
                        {
                            if (txtCardNo.Text.Contains("*"))
                            {
                                txtCardNo.Error = AppStrings.ErrorCreditCardNumberIsInvalid;
                                IsError = true;
                            }
                        }
                    }

                }
            }

            // cardExpiration
            if (StringUtils.IsNullOrEmpty(txtCardExpiry.Text))
            {
                txtCardExpiry.Error = AppStrings.ErrorPleaseEnterYourCreditCardExpirationDate;
                IsError = true;
            }
            else
            {
                // At least four characters are needed for the two-character month and year pieces
                // taken below.
                if (txtCardExpiry.Text.Length < 4)
                {
                    txtCardExpiry.Error = AppStrings.ErrorCreditCardExpirationDateIsInvalid;
                    IsError = true;
                }
                else
                {
                    // Example: "0327" becomes "03/01/27", the first of the expiry month.
                    String sDate = String.Format("{0}/01/{1}", StringUtils.Left(txtCardExpiry.Text, 2), StringUtils.Right(txtCardExpiry.Text, 2));
                    if (StringUtils.IsDate(sDate) == false)
                    {
                        txtCardExpiry.Error = AppStrings.ErrorCreditCardExpirationDateIsInvalid2;
                        IsError = true;
                    }
                    else
                    {
                        // Read as MM/dd/yy whatever the device's locale, as IsDate checked it.
                        DateTime dtExpiry = StringUtils.ToDateTime(sDate);
                        // The card is good through its expiry month, so it fails once the first
                        // day of the following month has come.
                        if (dtExpiry.AddMonths(1) <= DateTime.Today)
                        {
                            // Example: "0327" gives 1 March 2027; adding a month gives 1 April
                            // 2027, so the error appears from that day on.
                            txtCardExpiry.Error = AppStrings.ErrorCreditCardExpirationDateMustBeInTheFuture;
                            IsError = true;
                        }
                    }
                }
            }

            // cardCVV
            if (StringUtils.IsNullOrEmpty(txtCardCVV.Text))
            {
                // An empty security code is always rejected for a card without a token; a saved
                // card may leave it empty only while its number still starts with "**", the masked
                // display.
                if (Card.CardToken == null)
                {
                    txtCardCVV.Error = AppStrings.ErrorPleaseEnterYourCreditCardSecurityCode;
                    IsError = true;
                }
                else
                {
                    if (txtCardNo.Text.StartsWith("**"))
                    {
                        // Do Nothing
                    }
                    else
                    {
                        txtCardCVV.Error = AppStrings.ErrorPleaseEnterYourCreditCardSecurityCode;
                        IsError = true;
                    }
                }
            }
            else
            {
                if (StringUtils.IsNumeric(txtCardCVV.Text) ==  false)
                {
                    txtCardCVV.Error = AppStrings.ErrorCreditCardSecurityCodeIsNotValid;
                    IsError = true;
                }
                else
                {
                    // The required length follows the first digit of the number: 4 digits when it
                    // starts with "3", 3 digits otherwise, including a masked number starting with
                    // "*".
                    if (txtCardNo.Text.StartsWith("3"))
                    {
                        // American Express
                        if (txtCardCVV.Text.Trim().Length != 4)
                        {
                            txtCardCVV.Error = AppStrings.ErrorYourSecurityCodeForYourAmericanExpressCardIs4DigitsOnTheFrontOfTheCard;
                            IsError = true;
                        }
                    }
                    else 
                    {
                        // Mastercard/Visa
                        if (txtCardCVV.Text.Trim().Length != 3)
                        {
                            txtCardCVV.Error = AppStrings.ErrorYourSecurityCodeForYourMastercardOrVisaCardIs3DigitsOnTheBackOfTheCard;
                            IsError = true;
                        }
                    }
                }
            }

            // IsError collects the failures, so the method returns true only when no field was
            // marked.
            return !IsError;
        }

        #endregion
    }
}
