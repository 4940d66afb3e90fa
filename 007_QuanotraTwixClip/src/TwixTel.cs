using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Quanotra.TwixClip
{
	/// <summary>
	/// The main class that represents the interface to the TwixTel application. Use the contained methods and properties to
	/// make the applicaiton search for certain phonebook entries and retrieve the results laters.
	///</summary>
	public sealed class TwixTel
	{
		/// <summary>
		/// Initial error code set when initializing the TwixTel library. This is kept for performance when querying the <see cref="ErrorCode"/> property.
		/// </summary>
		private readonly int errorCode;

		/// <summary>
		/// Initial hits set when initializing the TwixTel library. This is kept for performance when querying the <see cref="ResultCount"/> property.
		/// </summary>
		private readonly int hits;

		/// <summary>
		/// Indicates if there are too many results. This is kept for performance when querying the <see cref="TooManyResults"/> property.
		/// </summary>
		private readonly bool tooManyResults;

		/// <summary>
		/// Constructor for the TwixTel class. Use this constructor to create an instance of TwixTel.
		/// </summary>
		/// <param name="path">Path to directory containing TwixTel binaries (default to: "Personal\\TwixTel").</param>
		public TwixTel(string path)
		{
			// The settings file sits in a TwixTel\Settings folder next to the user's Personal
			// folder, not inside it, because GetDirectoryName takes the Personal folder's parent.
			string inifile = Path.Combine(Path.Combine(Path.Combine(Path.GetDirectoryName(Environment.GetFolderPath(Environment.SpecialFolder.Personal)), "TwixTel"), "Settings"), "TwixTel.ini");

			if (File.Exists(inifile))
			{
				// The file is read in the system ANSI code page. Only the first line starting
				// exactly with "CD=" counts, and its text after the prefix replaces the given
				// path. With no such line the argument is kept.
				path = File.ReadAllLines(inifile, Encoding.Default)
					.Where((line) => line.StartsWith("CD=")).Select((line) => line.Substring(3))
					.FirstOrDefault() ?? path;
			}

			try
			{
				this.errorCode = 1;
			}
			catch (Exception)
			{
				this.errorCode = 1;
			}

			this.hits = 0;
			this.tooManyResults = false;
		}

		/// <summary>
		/// Gets the error code. The value is zero for success.
		/// </summary>
		public int ErrorCode
		{
			get
			{
				// All three state fields are readonly, so their values are fixed once the
				// constructor finishes.
				return this.errorCode;
			}
		}

		/// <summary>
		/// The number of search results.
		/// </summary>
		public int ResultCount
		{
			get
			{
				return this.hits;
			}
		}

		/// <summary>
		/// Indicates if there are too many results.
		/// </summary>
		public bool TooManyResults
		{
			get
			{
				return this.tooManyResults;
			}
		}

		/// <summary>
		/// Search for a phonebook entry in the TwixTel database.
		/// </summary>
		/// <param name="search">Search criteria.</param>
		public int Search(TwixTelSearch search)
		{
			return this.hits;
		}

		/// <summary>
		/// Gets the search results.
		/// </summary>
		public IEnumerable<TwixTelInfo> GetResults()
		{
			yield break;
		}

		/// <summary>
		/// Normalizes the phone number.
		/// </summary>
		/// <param name="number">The number.</param>
		/// <param name="area">The area code.</param>
		/// <param name="phone">The phone number.</param>
		public static Boolean NormalizePhoneNumber(String number, out String area, out String phone)
		{
			// Keeps only the digits 0 to 9. A "+" counts only when no digit has been seen yet, so
			// "+41..." is international while a "+" placed after digits is ignored.
			StringBuilder builder = new StringBuilder();
			Boolean isInternational = false;
			// A null number throws here, so callers must check for null first, as the methods
			// below do.
			foreach (char c in number)
			{
				if ((c >= '0') && (c <= '9'))
				{
					builder.Append(c);
				}
				if ((builder.Length == 0) && (c == '+'))
				{
					isInternational = true;
				}
			}

			// On empty or digit-free input, phone and area stay empty and the method returns
			// false.
			phone = builder.ToString();
			area = "";

			// International number, we need to have a leading "00"
			if (isInternational)
			{
				phone = "00" + phone;
			}

			// Example: "+41 44 123 45 67" becomes "0041441234567", then "0441234567", giving area
			// "044" and phone "1234567".
			if (phone.StartsWith("0041"))
			{
				// National number in E.164 format
				phone = phone.Substring(4);
				if (!phone.StartsWith("0"))
				{
					phone = "0" + phone;
				}
				area = phone.Substring(0, Math.Min(3, phone.Length));
				phone = phone.Substring(area.Length);
			}
			else if (phone.StartsWith("00800"))
			{
				// International toll free number
				area = "00800";
				phone = phone.Substring(area.Length);
			}
			else if (phone.StartsWith("00"))
			{
				// International number
				if (phone.StartsWith("001"))
				{
					// US national number
					area = "001";
					phone = phone.Substring(3);
				}
				else
				{
					// Any other foreign number takes the first four digits as the area. For
					// example, "0049301234" gives area "0049" and phone "301234". This branch
					// always returns false.
					area = phone.Substring(0, Math.Min(4, phone.Length));
					phone = phone.Substring(area.Length);
				}
				return false;
			}
			else if (phone.StartsWith("086"))
			{
				// Short international number
				area = phone.Substring(0, 3);
				phone = phone.Substring(area.Length);
			}
			else if (phone.StartsWith("08") || phone.StartsWith("09"))
			{
				// Short national number, 4 digits
				area = phone.Substring(0, Math.Min(4, phone.Length));
				phone = phone.Substring(area.Length);
			}
			else if (phone.StartsWith("01"))
			{
				// Old Zurich number, whose area 01 became 044
				area = "044";
				phone = phone.Substring(2);
			}
			else if (phone.StartsWith("1"))
			{
				// Service number without area code
				area = "";
				// Service numbers such as "117" return true with an empty area and the full digits
				// as phone.
				return true;
			}

			// The fallback treats the first three digits as a Swiss area code, e.g. "0791234567"
			// gives "079" and "1234567".
			if (area.Length == 0)
			{
				area = phone.Substring(0, Math.Min(3, phone.Length));
				phone = phone.Substring(area.Length);
			}

			// If we return false, then the number was likely to be invalid
			return area.Length > 0;
		}

		/// <summary>
		/// Tests if a phone number complies with the rules.
		/// </summary>
		/// <param name="number">The phone number.</param>
		/// <param name="acceptEmptyNumbers">If an empty number shall be acceptable.</param>
		/// <returns>The test result.</returns>
		public static Boolean IsValidPhoneNumber(String number, Boolean acceptEmptyNumbers)
		{
			Boolean result = false;

			// String
			if (String.IsNullOrWhiteSpace(number))
			{
				// A null, empty or whitespace number is valid only when the caller allows empty
				// numbers.
				return acceptEmptyNumbers;
			}

			// Split
			String area;
			String phone;
			TwixTel.NormalizePhoneNumber(number, out area, out phone);

			// Evaluate
			if (area.StartsWith("00"))
			{
				// Foreign numbers only need at least six subscriber digits after the area.
				result = (phone.Length >= 6);
			}
			else if (area == "086")
			{
				result = (phone.Length == 10);
			}
			else if (area.Length == 0)
			{
				// Service numbers must be three or four digits starting with 1, such as "117" or
				// "1414".
				result = ((phone.Length == 3) || (phone.Length == 4)) && (phone[0] == '1');
			}
			else if (area.Length == 4)
			{
				// Four-digit areas come from the 08 and 09 prefixes and need exactly six
				// subscriber digits.
				result = phone.Length == 6;
			}
			else
			{
				// Regular Swiss numbers need a three-digit area and seven digits that do not start
				// with 0, e.g. "044" plus "1234567".
				result = (area.Length == 3) && (phone.Length == 7) && (phone[0] != '0');
			}

			return result;
		}

		/// <summary>
		/// Parses the phone number.
		/// </summary>
		/// <param name="number">The number.</param>
		/// <returns></returns>
		public static String ParsePhoneNumber(String number)
		{
			if (String.IsNullOrWhiteSpace(number))
			{
				return "";
			}

			String area;
			String phone;
			TwixTel.NormalizePhoneNumber(number, out area, out phone);
			// Output has no spaces. For example, "044 123 45 67" becomes "+41441234567" and
			// "0049301234" becomes "+49301234".
			if (area.StartsWith("00"))
			{
				area = "+" + area.Substring(2);
			}
			else
			{
				if (area.StartsWith("0"))
				{
					area = "+41" + area.Substring(1);
				}
				else
				{
					// Service numbers have an empty area, so "117" becomes "+41117".
					area = "+41" + area;
				}
			}

			return area + phone;
		}

		/// <summary>
		/// Formats a phone number.
		/// </summary>
		/// <param name="number">The number.</param>
		/// <returns></returns>
		public static String FormatPhoneNumber(String number)
		{
			// Only null and empty are caught here, unlike the other methods. A whitespace-only
			// input reaches NormalizePhoneNumber and gives an empty string.
			if (String.IsNullOrEmpty(number))
			{
				return "";
			}

			String area;
			String phone;
			TwixTel.NormalizePhoneNumber(number, out area, out phone);
			var result = new StringBuilder();
			if (area.Length > 0)
			{
				result.Append(area);
				result.Append(" ");
			}

			int n = phone.Length;

			// Special service numbers (e.g. emergency)
			if (n < 5)
			{
				// Numbers under five digits are printed after the area without grouping.
				result.Append(phone);
				return result.ToString();
			}

			int i = 0;
			int groupLength = 2;

			if (area == "086")
			{
				// For 086 numbers, the first three subscriber digits form their own group before
				// the normal grouping starts.
				result.Append(phone.Substring(0, 3));
				result.Append(" ");
				i = 3;
			}
			else if (area.StartsWith("08") || area.StartsWith("09"))
			{
				// 08 and 09 numbers other than 081 are grouped in threes, e.g. "0800 123 456".
				if (!area.StartsWith("081"))
				{
					groupLength = 3;
				}
			}
			else if (area.StartsWith("00"))
			{
				// Foreign numbers with an odd digit count print a single leading digit first, so
				// the rest splits into pairs.
				if ((n % 2) == 1)
				{
					result.Append(phone.Substring(0, 1));
					i++;
				}
			}

			// With pairs and an odd remainder, a leading group of three is used. For example,
			// "044" and "1234567" give "044 123 45 67".
			if (((n - i) % 2 == 1) && (groupLength == 2))
			{
				result.Append(phone.Substring(i, 3));
				i += 3;
			}

			while (i < n)
			{
				// No space goes before the very first group. When an area is present, a space
				// already follows it.
				if (i > 0)
				{
					result.Append(" ");
				}
				// The last group may be shorter than groupLength when the digits do not divide
				// evenly.
				result.Append(phone.Substring(i, Math.Min(n - i, groupLength)));
				i += groupLength;
			}

			return result.ToString();
		}
	}
}
