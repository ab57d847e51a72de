using System;
using System.Globalization;
using Newtonsoft.Json;

namespace TalraTix
{
	/// <summary>
	/// A passenger's card. The server keeps the number and gives back a token and the masked
	/// number for display.
	/// </summary>
	public class RideCard
	{
		public string CardToken { get; set; }
		public string CardNumberDisplay { get; set; }
		public string CardNumber { get; set; }
		public string CardHolder { get; set; }
		public string CardExpMonth { get; set; }
		public string CardExpYear { get; set; }
		public string CVV { get; set; }
		public string CardType { get; set; }
		public bool IsDefault { get; set; }

		/// <summary>
		/// True once the expiry month (MM, YY) is over; false when the expiry can't be read.
		/// </summary>
		[JsonIgnore]
		public bool CardExpired
		{
			get
			{
				int month, year;
				if (!int.TryParse(CardExpMonth, out month) || !int.TryParse(CardExpYear, out year) || month < 1 || month > 12)
					return false;

				return new DateTime(CultureInfo.InvariantCulture.Calendar.ToFourDigitYear(year), month, 1).AddMonths(1) <= DateTime.Today;
			}
		}

		public string DisplayCardHolderName()
		{
			return CardHolder ?? "";
		}
	}
}
