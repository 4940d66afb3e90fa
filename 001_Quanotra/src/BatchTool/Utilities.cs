using System.Collections.Generic;
using System.Text;

namespace Quanotra.Common.Support
{
	/// <summary>
	/// String helpers for the script syntax: splitting outside double quotes, removing a pair of
	/// surrounding quotes, and reading a comma separated table.
	/// </summary>
	public static class Utilities
	{
		/// <summary>
		/// Splits text at every separator that is not inside a double-quoted part. Each token is
		/// kept as written, quotes and blanks included; an empty text gives one empty token.
		/// </summary>
		public static void StringToTokens(string text, char separator, out string[] tokens)
		{
			var list    = new List<string> ();
			var token   = new StringBuilder ();
			bool quoted = false;

			foreach (char c in text)
			{
				if (c == '"')
				{
					quoted = !quoted;
				}
				else if ((c == separator) && !quoted)
				{
					list.Add (token.ToString ());
					token.Clear ();
					continue;
				}

				token.Append (c);
			}

			list.Add (token.ToString ());
			tokens = list.ToArray ();
		}

		/// <summary>
		/// Removes one pair of surrounding double quotes; anything else is returned unchanged.
		/// </summary>
		public static string StringSimplify(string text)
		{
			if ((text != null) && (text.Length >= 2) && text.StartsWith ("\"") && text.EndsWith ("\""))
			{
				return text.Substring (1, text.Length - 2);
			}

			return text;
		}

		/// <summary>
		/// One row per line (CRLF or LF, a trailing empty line gives no row); cells are split on
		/// ',' outside double quotes, then trimmed and simplified.
		/// </summary>
		public static List<List<string>> ParseCsvTableString(string text)
		{
			var rows  = new List<List<string>> ();
			var lines = text.Replace ("\r\n", "\n").Split ('\n');
			int count = lines.Length;

			if (lines[count - 1].Length == 0)
			{
				count--;
			}

			for (int i = 0; i < count; i++)
			{
				string[] cells;

				Utilities.StringToTokens (lines[i], ',', out cells);

				var row = new List<string> ();

				foreach (var cell in cells)
				{
					row.Add (Utilities.StringSimplify (cell.Trim ()));
				}

				rows.Add (row);
			}

			return rows;
		}
	}
}
