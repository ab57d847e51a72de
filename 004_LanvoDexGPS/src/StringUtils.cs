using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace LanvoDex
{
    /// <summary>
    /// String helpers shared by every part of the app.
    /// </summary>
    public static class StringUtils
    {
        /// <summary>
        /// SHA-256 gives 32 bytes, so AES uses a 256-bit key. Changing this string makes earlier
        /// ciphertext undecryptable.
        /// </summary>
        private static readonly byte[] mKey = SHA256.HashData(Encoding.UTF8.GetBytes("LanvoDex.StringUtils"));

        /// <summary>
        /// An extension method; whitespace-only counts as empty, unlike string.IsNullOrEmpty.
        /// </summary>
        public static bool IsNullOrEmpty(this string pValue)
        {
            return string.IsNullOrWhiteSpace(pValue);
        }

        public static bool IsNumeric(string pValue)
        {
            decimal lNumber;
            // Invariant culture: "1,234.5" passes, "1.234,5" does not.
            return decimal.TryParse(pValue, NumberStyles.Number, CultureInfo.InvariantCulture, out lNumber);
        }

        public static bool IsEmail(string pValue)
        {
            return !IsNullOrEmpty(pValue) && Regex.IsMatch(pValue.Trim(), @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
        }

        /// <summary>
        /// A date, or a month and year such as a card's expiry ("MM/yy").
        /// </summary>
        public static bool IsDate(string pValue)
        {
            DateTime lDate;
            return DateTime.TryParse(pValue, CultureInfo.InvariantCulture, DateTimeStyles.None, out lDate)
                || DateTime.TryParseExact(pValue, new[] { "MM/yy", "M/yy", "MM/yyyy" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out lDate);
        }

        public static DateTime ToDateTime(string pValue)
        {
            DateTime lDate;
            // Null or unparseable text gives DateTime.MinValue instead of throwing.
            return DateTime.TryParse(pValue, CultureInfo.InvariantCulture, DateTimeStyles.None, out lDate) ? lDate : DateTime.MinValue;
        }

        public static string Left(string pValue, int pLength)
        {
            pValue = pValue ?? "";
            // Null becomes "". A length at or past the end gives the whole string.
            return pValue.Length <= pLength ? pValue : pValue.Substring(0, pLength);
        }

        public static string Right(string pValue, int pLength)
        {
            pValue = pValue ?? "";
            return pValue.Length <= pLength ? pValue : pValue.Substring(pValue.Length - pLength);
        }

        /// <summary>
        /// Ten digits become (999) 999-9999; anything else comes back as it is.
        /// </summary>
        public static string FormattedPhoneNumber(string pValue)
        {
            string lDigits = new string((pValue ?? "").Where(char.IsDigit).ToArray());
            // "555 123 4567" gives "(555) 123-4567". Any other digit count returns the input as it
            // was, null included.
            return lDigits.Length == 10 ? string.Format("({0}) {1}-{2}", lDigits.Substring(0, 3), lDigits.Substring(3, 3), lDigits.Substring(6)) : pValue;
        }

        public static string Encrypt(string pValue)
        {
            using (Aes lAes = Aes.Create())
            {
                lAes.Key = mKey;
                byte[] lPlain = Encoding.UTF8.GetBytes(pValue ?? "");
                // Aes.Create makes a random IV, so the same text encrypts differently each call.
                // The output is 16 IV bytes then ciphertext, in base64.
                byte[] lCipher = lAes.EncryptCbc(lPlain, lAes.IV);
                return Convert.ToBase64String(lAes.IV.Concat(lCipher).ToArray());
            }
        }

        public static string Decrypt(string pValue)
        {
            byte[] lData = Convert.FromBase64String(pValue ?? "");
            using (Aes lAes = Aes.Create())
            {
                lAes.Key = mKey;
                // The first 16 bytes are the IV written by Encrypt. Bad base64 or a wrong key
                // throws.
                return Encoding.UTF8.GetString(lAes.DecryptCbc(lData.Skip(16).ToArray(), lData.Take(16).ToArray()));
            }
        }
    }
}
