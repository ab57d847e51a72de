namespace Passenger.Forms.Templates
{
	/// <summary>
	/// Texts of the card screen.
	/// </summary>
	public static class AppStrings
	{
		public const string UpdateCard = "Update Card";
		public const string SaveCard = "Save Card";

		public const string ErrorPleaseEnterYourCardNumber = "Please enter your card number.";
		/// <summary>
		/// Length rules: MasterCard and Visa take 16 digits, American Express 15.
		/// </summary>
		public const string ErrorMasterCardNumberIsNot16Digits = "MasterCard number is not 16 digits.";
		public const string ErrorVisaCardNumberIsNot16Digits = "Visa card number is not 16 digits.";
		public const string ErrorAmericanExpressCardNumberIsNot15Digits = "American Express card number is not 15 digits.";
		public const string ErrorNotAValidCreditCardNumberMasterCardVisaOrAmericanExpress = "Not a valid credit card number. Please enter a MasterCard, Visa or American Express card.";
		public const string ErrorCreditCardNumberIsInvalid = "Credit card number is invalid.";
		public const string ErrorPleaseEnterYourCreditCardExpirationDate = "Please enter your credit card expiration date.";
		/// <summary>
		/// This text asks for MMYY, four digits with no slash; keep it in step with the check that
		/// shows it.
		/// </summary>
		public const string ErrorCreditCardExpirationDateIsInvalid = "Credit card expiration date is invalid. Please enter it as MMYY.";
		/// <summary>
		/// The same error without the format hint.
		/// </summary>
		public const string ErrorCreditCardExpirationDateIsInvalid2 = "Credit card expiration date is invalid.";
		public const string ErrorCreditCardExpirationDateMustBeInTheFuture = "Credit card expiration date must be in the future.";
		public const string ErrorPleaseEnterYourCreditCardSecurityCode = "Please enter your credit card security code.";
		public const string ErrorCreditCardSecurityCodeIsNotValid = "Credit card security code is not valid.";
		/// <summary>
		/// Security codes: American Express 4 digits, MasterCard and Visa 3; keep these texts in
		/// step with the length checks that use them.
		/// </summary>
		public const string ErrorYourSecurityCodeForYourAmericanExpressCardIs4DigitsOnTheFrontOfTheCard = "Your security code for your American Express card is 4 digits on the front of the card.";
		public const string ErrorYourSecurityCodeForYourMastercardOrVisaCardIs3DigitsOnTheBackOfTheCard = "Your security code for your MasterCard or Visa card is 3 digits on the back of the card.";
	}
}
