/*
 * Formats phone numbers for display and strips them back to digits. FormatStringToPhoneNumber
 * removes spaces, counts the numeric characters and picks a pattern by that count: 7, 10 or 11,
 * keeping a leading plus. Input that matches numberValidator, and any other digit count including
 * zero, comes back with only its spaces removed.
 */
using System;
using System.Text.RegularExpressions;

namespace Com.Brabebex.Shared {

	public class PhoneValidator
	{
		/// <summary>
		/// The pattern has no anchors, so input matches if any part of it holds four dot-separated
		/// numbers from 0 to 255.
		/// </summary>
		static readonly Regex numberValidator = new Regex (@"(?<First>2[0-4]\d|25[0-5]|[01]?\d\d?)\.(?<Second>2[0-4]\d|25[0-5]|[01]?\d\d?)\.(?<Third>2[0-4]\d|25[0-5]|[01]?\d\d?)\.(?<Fourth>2[0-4]\d|25[0-5]|[01]?\d\d?)", RegexOptions.Compiled);
		
		public PhoneValidator ()
		{
		}

		public static string FormatStringToPhoneNumber (string inputString)
		{
			string outputString = "";
			string digitsString = "";
			// Spaces are removed first, so the plus check on the first character still works when
			// the input began with spaces.
			inputString = inputString.Replace (" ", "");
			uint digitsCounter = 0;

			// Char.IsNumber also accepts non-ASCII numeric characters, and those count toward the
			// digit total.
			foreach (var c in inputString) {
				if (Char.IsNumber (c)) {
					digitsCounter++;
					digitsString += c;
				}
			}

			if (numberValidator.IsMatch (inputString)) {
				outputString = inputString;
			} else if (digitsCounter == 7) {
				if (inputString [0] == '+') {
					outputString = string.Format ("+{0}-{1}", digitsString.Substring (0, 3), digitsString.Substring (3, 4));
				} else {
					outputString = digitsString.Substring (0, 3) + "-" + digitsString.Substring (3, 4);
				}
			} else if (digitsCounter == 10) {
				if (inputString [0] == '+') {
					outputString = "+(" + digitsString.Substring (0, 3) + ") " + digitsString.Substring (3, 3) + "-" + digitsString.Substring (6, 4);
				} else {
					outputString = "(" + digitsString.Substring (0, 3) + ") " + digitsString.Substring (3, 3) + "-" + digitsString.Substring (6, 4);
				}
			} else if (digitsCounter == 11) {
				if (inputString [0] == '+') {
					outputString = "+" + digitsString.Substring (0, 1) + " (" + digitsString.Substring (1, 3) + ") " + digitsString.Substring (4, 3) + "-" + digitsString.Substring (7, 4);
				} else {
					outputString = digitsString.Substring (0, 1) + " (" + digitsString.Substring (1, 3) + ") " + digitsString.Substring (4, 3) + "-" + digitsString.Substring (7, 4);
				}
			} else {
				outputString = inputString;
			}
			
			return outputString;
		}
		
		/// <summary>
		/// Drops every non-digit, including the plus, so "+1 (234) 567-8901" gives "12345678901".
		/// </summary>
		public static string FormatPhoneNumberToString (string inputString)
        {
			return Regex.Replace(inputString, @"[^\d]", "");
		}
	}
}
