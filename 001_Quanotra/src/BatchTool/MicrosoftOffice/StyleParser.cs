/*
 * Splits a raw cell string of the form "[key=value][key]...|text" into its text and a set of typed
 * formatting settings. The constructor takes everything after the first '|' as Data. It then
 * lowercases the part before that '|' and pulls out each bracketed element. Any element whose key,
 * the part before '=', is not in the known prefix list is rejected. Each property is then filled
 * by a getter that finds the first element for its key and reads its argument. A missing element
 * gives a Keep mode, and a malformed one throws a FormatException, which the constructor wraps.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;

namespace Quanotra.BatchTool.MicrosoftOffice
{
	/// <summary>
	/// This class parses and store style elements from a raw data string in following format:
	/// [x1=a][y1=b][z1]|data
	/// </summary>
	internal class StyleParser
	{


		#region Enums


		#region FontSettings


		#region Size
		/// <summary>
		/// Font size from a "fontsize" element; Value is 0 when Mode is Keep, otherwise a point
		/// size from 5 to 99.
		/// </summary>
		internal class SizeSettings
		{
			#region Enums

			public enum SizeMode
			{
				Keep, Absolute
			}


			#endregion

			public SizeSettings(SizeMode mode, uint value)
			{
				this.Mode = mode;
				this.Value = value;
			}


			public SizeMode Mode { get; private set; }
			public uint Value { get; private set; }
		}
		#endregion

		#region BorderSettings
		/// <summary>
		/// Settings for one cell edge, built from "mode,style,width,colour". When Mode is Keep or
		/// None, the other fields hold Single, 0 and a Keep colour.
		/// </summary>
		internal class BorderSettings
		{
			#region Enums

			public enum BorderMode
			{
				Keep, None, BorderIfContent, Border
			}


			public enum BorderStyle
			{
				Single, Double
			}


			#endregion

			public BorderSettings(BorderMode mode, BorderStyle style, uint width, ColorSettings color)
			{
				this.Mode = mode;
				this.Style = style;
				this.Width = width;
				this.Color = color;
			}


			public BorderMode Mode { get; private set; }
			public BorderStyle Style { get; private set; }
			public uint Width { get; private set; }
			public ColorSettings Color { get; private set; }
		}
		#endregion

		#region NameSettings
		/// <summary>
		/// Font name from a "fontname" element; Name is "" for Keep and otherwise the argument,
		/// already lowercased by the parser.
		/// </summary>
		internal class NameSettings
		{
			#region Enums

			public enum NameMode
			{
				Keep, Change
			}


			#endregion

			public NameSettings(NameMode mode, string name)
			{
				this.Mode = mode;
				this.Name = name;
			}


			public NameMode Mode { get; private set; }
			public string Name { get; private set; }
		}
		#endregion

		#region ColorSettings
		/// <summary>
		/// A colour request; Value is "" for Keep, and for Change it holds six uppercase hex digits
		/// in red, green, blue order.
		/// </summary>
		internal class ColorSettings
		{
			#region Enums

			public enum ColorMode
			{
				Keep, Change
			}


			#endregion

			public ColorSettings(ColorMode mode, string value)
			{
				this.Mode = mode;
				this.Value = value;
			}


			public ColorMode Mode { get; private set; }
			public string Value { get; private set; }


			public static ColorSettings FromColor(ColorMode mode, Color color)
			{
				// BitConverter joins the bytes as "RR-GG-BB", and removing the dashes leaves
				// "RRGGBB", so red (255, 0, 0) becomes "FF0000".
				string colorValue = BitConverter.ToString(new byte[] { color.R, color.G, color.B }).Replace("-", "");
				return new ColorSettings(mode, colorValue);
			}
		}

		#endregion


		#endregion


		#region ResetMode

		/// <summary>
		/// Keep when there is no "reset" element, ResetParagraph for "reset=0", and ResetCell for
		/// "reset=1" or a bare "reset".
		/// </summary>
		internal enum ResetMode
		{
			Keep,
			ResetCell,
			ResetParagraph
		}

		#endregion

		#region ItalicMode

		internal enum ItalicMode
		{
			Keep,
			None,
			Italic
		}

		#endregion

		#region Boldmode

		internal enum BoldMode
		{
			Keep,
			None,
			Bold
		}

		#endregion

		#region UnderlinedMode

		internal enum UnderlinedMode
		{
			Keep,
			None,
			Single,
			Double,
		}

		#endregion

		#region HorizontalAlignmentMode

		internal enum HorizontalAlignmentMode
		{
			Keep,
			Left, 
			Center,
			Right,
			Justify
		}


		#endregion

		#region VerticalAlignmentMode

		internal enum VerticalAlignmentMode
		{
			Keep,
			Top, 
			Center,
			Bottom,
		}

		#endregion


		#endregion


		#region Constants

		/// <summary>
		/// Only the first occurrence splits style from data, so any later '|' stays part of Data.
		/// </summary>
		private const char RawStyleDataSeparator = '|';

		private const string PrefixReset = "reset";
		private const string PrefixItalic = "italic";
		private const string PrefixBold = "bold";
		private const string PrefixUnderlined = "underlined";
		private const string PrefixAlignmentHorizontal = "alignmenthorizontal";
		private const string PrefixAlignmentVertical = "alignmentvertical";
		private const string PrefixFontSize = "fontsize";
		private const string PrefixFontName = "fontname";
		private const string PrefixFontColor = "fontcolor";
		private const string PrefixBackgroundColor = "backgroundcolor";
		private const string PrefixBorderTop = "bordertop";
		private const string PrefixBorderBottom = "borderbottom";
		private const string PrefixBorderLeft = "borderleft";
		private const string PrefixBorderRight = "borderright";

		#endregion


		#region Static Fields

		/// <summary>
		/// The keys GetUnknownElements accepts; an element's key must equal one of these exactly,
		/// so adding a new style means adding its prefix here as well as a getter.
		/// </summary>
		private static readonly IEnumerable<string> prefixes = new List<string>()
		{
			PrefixReset,
			PrefixItalic,
			PrefixBold,
			PrefixUnderlined,
			PrefixAlignmentHorizontal,
			PrefixAlignmentVertical,
			PrefixFontSize,
			PrefixFontName,
			PrefixFontColor,
			PrefixBackgroundColor,
			PrefixBorderTop,
			PrefixBorderBottom,
			PrefixBorderLeft,
			PrefixBorderRight
		};

		#endregion


		#region Constructor

		/// <summary>
		/// Data is set before the style is parsed, but a style error still aborts construction.
		/// Only FormatException gets the "Format error." prefix; other exceptions pass through
		/// unchanged.
		/// </summary>
		public StyleParser(string rawData)
		{
			try
			{
				this.ExtractData(rawData);
				this.ExtractStyle(rawData);
			}
			catch (FormatException e)
			{
				throw new FormatException("Format error. " + e.Message);
			}
		}

		#endregion


		#region Public Properties

		public string Data { get; private set; }


		public ResetMode Reset { get; private set; }

		public ItalicMode Italic { get; private set; }

		public BoldMode Bold { get; private set; }

		public UnderlinedMode Underlined { get; private set; }

		public NameSettings FontName { get; private set; }

		public SizeSettings FontSize { get; private set; }

		public ColorSettings FontColor { get; private set; }


		public HorizontalAlignmentMode HorizontalAlignment { get; private set; }

		public VerticalAlignmentMode VerticalAlignment { get; private set; }



		public BorderSettings TopBorder { get; private set; }

		public BorderSettings BottomBorder { get; private set; }

		public BorderSettings LeftBorder { get; private set; }

		public BorderSettings RightBorder { get; private set; }


		public ColorSettings BackgroundColor { get; private set; }


		#endregion


		#region Private Methods


		#region Extract methods

		/// <summary>
		/// Keeps the data text exactly as written; only the style part is lowercased later.
		/// </summary>
		private void ExtractData(string rawData)
		{
			// This will return rawData if there's no styling.

			this.Data = GetData(rawData);
		}


		/// <summary>
		/// ToList runs the lazy regex iterator once, so the many FindElement calls below scan a
		/// fixed list. Unknown keys are checked before any getter, so they are reported ahead of
		/// bad arguments. The getters then run in a fixed order, and the first malformed element
		/// throws.
		/// </summary>
		private void ExtractStyle(string rawData)
		{
			// Extract and verify the elements

			var elements = SplitElements(rawData).ToList();
			var unknownElements = GetUnknownElements(elements).ToArray();

			if (unknownElements.Length > 0)
			{
				throw new FormatException($"Unknown Style element: { string.Join(", ", unknownElements) }");
			}


			// Set values of properties of this class.


			// Reset

			this.Reset = GetReset(elements);


			// Font

			this.Italic = GetItalic(elements);
			this.Bold = GetBold(elements);
			this.Underlined = GetUnderlined(elements);

			this.FontSize = GetFontSize(elements);
			this.FontName = GetFontName(elements);
			this.FontColor = GetFontColor(elements);


			// Alignement

			this.HorizontalAlignment = GetHorizontalAlignment(elements);
			this.VerticalAlignment = GetVerticalAlignment(elements);


			// Borders

			this.TopBorder = GetTopBorderSettings(elements);
			this.BottomBorder = GetBottomBorderSettings(elements);
			this.LeftBorder = GetLeftBorderSettings(elements);
			this.RightBorder = GetRightBorderSettings(elements);


			// Background

			this.BackgroundColor = GetBackgroundColor(elements);
		}


		#region Get text

		/// <summary>
		/// For "[bold]|Hi|there" the separator is at index 6, giving "Hi|there". Text with no '|'
		/// is returned whole and carries no style.
		/// </summary>
		private string GetData(string rawData)
		{
			int separatorIndex = GetSeparatorIndex(rawData);

			if (separatorIndex < 0)
			{
				return rawData;
			}

			return rawData.Substring(separatorIndex + 1);
		}


		/// <summary>
		/// An index below 1 covers both a missing '|' and a leading one. In either case the style
		/// is empty, so "|text" is plain text with no elements.
		/// </summary>
		private string GetStyle(string rawData)
		{
			int separatorIndex = GetSeparatorIndex(rawData);

			if (separatorIndex < 1)
			{
				return "";
			}

			return rawData.Substring(0, separatorIndex);
		}


		private int GetSeparatorIndex(string rawData)
		{
			return rawData.IndexOf(RawStyleDataSeparator);
		}


		#endregion


		#region Split elements

		/// <summary>
		/// Lowercasing here makes keys and arguments case-insensitive, so "[Bold=1]" works. It also
		/// means font names and colour names are lowercased.
		/// </summary>
		private IEnumerable<string> SplitElements(string rawData)
		{
			string style = GetStyle(rawData).ToLowerInvariant();

			// This expression matches all elements between square brackets (ex.: [x])

			string pattern = @"\[([^\[\]]+)\]";

			var matches = Regex.Matches(style, pattern);
			foreach (Match match in matches)
			{
				yield return match.Groups[1].Value;
			}
		}


		/// <summary>
		/// Only the first element starting with the prefix counts, so a later duplicate such as a
		/// second "[bold=0]" is ignored. Returning "" lets callers test for absence with
		/// IsNullOrEmpty.
		/// </summary>
		private string FindElement(IEnumerable<string> elements, string prefix)
		{
			return elements.FirstOrDefault(g => g.StartsWith(prefix)) ?? "";
		}


		/// <summary>
		/// The argument must be non-empty and follow the key directly after '='. "fontsize=12"
		/// gives "12" and a bare "bold" gives "". "bold=" is too short, since it needs the prefix
		/// length plus two characters, and throws.
		/// </summary>
		private string ExtractArguments(string element, string prefix)
		{
			if (string.IsNullOrEmpty(element) || element == prefix)
			{
				return "";
			}
			else if (element.Length >= (prefix.Length + 2) && element[prefix.Length] == '=')
			{
				return element.Substring(prefix.Length + 1);
			}
			else
			{
				throw new FormatException("Invalid argument in element of type " + prefix + ": " + element);
			}
		}


		#endregion


		#region Get unknown elements

		/// <summary>
		/// The key is the text before the first '=', or the whole element if there is none. So
		/// "bolder" and "bold 1" are unknown, while "bold=x" passes here and fails later in
		/// GetBold.
		/// </summary>
		private IEnumerable<string> GetUnknownElements(IEnumerable<string> elements)
		{
			return elements.Where(element =>
			{
				int argumentIndex = element.IndexOf('=');
				string prefix = argumentIndex < 0 ? element : element.Substring(0, argumentIndex);

				return !prefixes.Contains(prefix);
			});
		}

		#endregion


		#region Get specific element value

		#region Reset mode

		/// <summary>
		/// ExtractArguments runs before the absence check, which is harmless because an empty
		/// element yields "". The same order is used by every getter below.
		/// </summary>
		private ResetMode GetReset(IEnumerable<string> elements)
		{
			string prefix = StyleParser.PrefixReset;
			string element = FindElement(elements, prefix);
			string argument = ExtractArguments(element, prefix);

			if (string.IsNullOrEmpty(element))
			{
				return ResetMode.Keep;
			}
			else if (argument == "0")
			{
				return ResetMode.ResetParagraph;
			}
			else if (argument == "1" || string.IsNullOrEmpty(argument))
			{
				return ResetMode.ResetCell;
			}


			throw GetFormatException(prefix, element);
		}

		#endregion


		#region Font mode

		/// <summary>
		/// "italic=0" turns italic off, while "italic=1" or a bare "italic" turns it on. Any other
		/// argument throws.
		/// </summary>
		private ItalicMode GetItalic(IEnumerable<string> elements)
		{
			string prefix = StyleParser.PrefixItalic;
			string element = FindElement(elements, prefix);
			string argument = ExtractArguments(element, prefix);

			if (string.IsNullOrEmpty(element))
			{
				return ItalicMode.Keep;
			}
			else if (argument == "0")
			{
				return ItalicMode.None;
			}
			else if (argument == "1" || string.IsNullOrEmpty(argument))
			{
				return ItalicMode.Italic;
			}


			throw GetFormatException(prefix, element);
		}


		private BoldMode GetBold(IEnumerable<string> elements)
		{
			string prefix = StyleParser.PrefixBold;
			string element = FindElement(elements, prefix);
			string argument = ExtractArguments(element, prefix);

			if (string.IsNullOrEmpty(element))
			{
				return BoldMode.Keep;
			}
			else if (argument == "0")
			{
				return BoldMode.None;
			}
			else if (argument == "1" || string.IsNullOrEmpty(argument))
			{
				return BoldMode.Bold;
			}


			throw GetFormatException(prefix, element);
		}


		/// <summary>
		/// Same as bold and italic, with an extra "2" for double. "underlined=3" throws.
		/// </summary>
		private UnderlinedMode GetUnderlined(IEnumerable<string> elements)
		{
			string prefix = StyleParser.PrefixUnderlined;
			string element = FindElement(elements, prefix);
			string argument = ExtractArguments(element, prefix);

			if (string.IsNullOrEmpty(element))
			{
				return UnderlinedMode.Keep;
			}
			else if (argument == "0")
			{
				return UnderlinedMode.None;
			}
			else if (argument == "1" || string.IsNullOrEmpty(argument))
			{
				return UnderlinedMode.Single;
			}
			else if (argument == "2")
			{
				return UnderlinedMode.Double;
			}


			throw GetFormatException(prefix, element);
		}


		#endregion


		#region Font settings

		/// <summary>
		/// A bare "fontsize" has no argument and throws. The regex allows one or two digits, so the
		/// range is 0 to 99 before the minimum check, and "100" is rejected.
		/// </summary>
		private SizeSettings GetFontSize(IEnumerable<string> elements)
		{
			string prefix = StyleParser.PrefixFontSize;
			string element = FindElement(elements, prefix);
			string argument = ExtractArguments(element, prefix);

			if (string.IsNullOrEmpty(element))
			{
				return new SizeSettings(SizeSettings.SizeMode.Keep, 0);
			}
			else if (!string.IsNullOrEmpty(argument) && Regex.IsMatch(argument, "^\\d{1,2}$"))
			{
				uint size = uint.Parse(argument);

				// This exception carries only the message "Size". The constructor turns it into
				// "Format error. Size".
				if (size < 5)
				{
					throw new FormatException("Size");
				}

				return new SizeSettings(SizeSettings.SizeMode.Absolute, size);
			}


			throw GetFormatException(prefix, element);
		}


		/// <summary>
		/// A bare "fontname" throws, because the name is required.
		/// </summary>
		private NameSettings GetFontName(IEnumerable<string> elements)
		{
			string prefix = StyleParser.PrefixFontName;
			string element = FindElement(elements, prefix);
			string argument = this.ExtractArguments(element, prefix);

			if (string.IsNullOrEmpty(element))
			{
				return new NameSettings(NameSettings.NameMode.Keep, "");
			}
			else if (!string.IsNullOrEmpty(argument))
			{
				return new NameSettings(NameSettings.NameMode.Change, argument);
			}


			throw GetFormatException(prefix, element);
		}


		/// <summary>
		/// This is a colour name, not hex. "[fontcolor=blue]" gives Change with "0000FF".
		/// </summary>
		private ColorSettings GetFontColor(IEnumerable<string> elements)
		{
			string prefix = StyleParser.PrefixFontColor;
			string element = FindElement(elements, prefix);
			string argument = ExtractArguments(element, prefix);


			if (string.IsNullOrEmpty(element))
			{
				return new ColorSettings(ColorSettings.ColorMode.Keep, "");
			}
			else if (!string.IsNullOrEmpty(element))
			{
				// The argument is a colour name as accepted by Color.FromName, after lowercasing,
				// and is stored as RGB hex; an unknown or missing name is a format error.
				var color = Color.FromName(argument);

				if (color.IsKnownColor)
				{
					return ColorSettings.FromColor(ColorSettings.ColorMode.Change, color);
				}
			}



			throw GetFormatException(prefix, element);
		}

		#endregion


		#region Alignement Mode

		/// <summary>
		/// Single-letter codes, after lowercasing: l, c, r or j. A bare element or a full word such
		/// as "left" throws.
		/// </summary>
		private HorizontalAlignmentMode GetHorizontalAlignment(IEnumerable<string> elements)
		{
			string prefix = StyleParser.PrefixAlignmentHorizontal;
			string element = FindElement(elements, prefix);
			string argument = ExtractArguments(element, prefix);

			if (string.IsNullOrEmpty(element))
			{
				return HorizontalAlignmentMode.Keep;
			}
			else if (argument == "l")
			{
				return HorizontalAlignmentMode.Left;
			}
			else if (argument == "c")
			{
				return HorizontalAlignmentMode.Center;
			}
			else if (argument == "r")
			{
				return HorizontalAlignmentMode.Right;
			}
			else if (argument == "j")
			{
				return HorizontalAlignmentMode.Justify;
			}


			throw GetFormatException(prefix, element);
		}


		/// <summary>
		/// Single-letter codes, after lowercasing: t, c or b.
		/// </summary>
		private VerticalAlignmentMode GetVerticalAlignment(IEnumerable<string> elements)
		{
			string prefix = StyleParser.PrefixAlignmentVertical;
			string element = FindElement(elements, prefix);
			string argument = ExtractArguments(element, prefix);

			if (string.IsNullOrEmpty(element))
			{
				return VerticalAlignmentMode.Keep;
			}
			else if (argument == "t")
			{
				return VerticalAlignmentMode.Top;
			}
			else if (argument == "c")
			{
				return VerticalAlignmentMode.Center;
			}
			else if (argument == "b")
			{
				return VerticalAlignmentMode.Bottom;
			}


			throw GetFormatException(prefix, element);
		}


		#endregion


		#region Border settings

		private BorderSettings GetTopBorderSettings(IEnumerable<string> elements)
		{
			string prefix = StyleParser.PrefixBorderTop;
			return GetBorderSettings(elements, prefix);
		}


		private BorderSettings GetBottomBorderSettings(IEnumerable<string> elements)
		{
			string prefix = StyleParser.PrefixBorderBottom;
			return GetBorderSettings(elements, prefix);
		}


		private BorderSettings GetLeftBorderSettings(IEnumerable<string> elements)
		{
			string prefix = StyleParser.PrefixBorderLeft;
			return GetBorderSettings(elements, prefix);
		}


		private BorderSettings GetRightBorderSettings(IEnumerable<string> elements)
		{
			string prefix = StyleParser.PrefixBorderRight;
			return GetBorderSettings(elements, prefix);
		}


		/// <summary>
		/// Shared by all four edges; each calls it with its own prefix. A bare element such as
		/// "[bordertop]" has no argument and throws.
		/// </summary>
		private BorderSettings GetBorderSettings(IEnumerable<string> elements, string prefix)
		{
			string element = FindElement(elements, prefix);
			string argument = ExtractArguments(element, prefix);

			if (string.IsNullOrEmpty(element))
			{
				return new BorderSettings(BorderSettings.BorderMode.Keep, 
					BorderSettings.BorderStyle.Single, 
					0,
					new ColorSettings(ColorSettings.ColorMode.Keep, ""));
			}
			else if (!string.IsNullOrEmpty(argument))
			{
				// No whitespace is trimmed around commas, so "2, 1,3,black" fails on " 1".
				var arguments = argument.Split(new char[] { ',' });

				if (arguments.Length == 0)
				{
					throw GetFormatException(prefix, element);
				}

				var modeValue = ExtractBorderMode(prefix, element, arguments[0]);

				// Mode "0" returns at once, so "bordertop=0" and "bordertop=0,anything" both give
				// None, whatever the other fields hold.
				if (modeValue == BorderSettings.BorderMode.None)
				{
					return new BorderSettings(modeValue,
						BorderSettings.BorderStyle.Single,
						0,
						new ColorSettings(ColorSettings.ColorMode.Keep, ""));
				}
				else if (arguments.Length != 4)
				{
					throw GetFormatException(prefix, element);
				}

				var styleValue = ExtractBorderStyle(prefix, element, arguments[1]);
				var width = ExtractBorderWidth(prefix, element, arguments[2]);
				var color = ExtractBorderColor(prefix, element, arguments[3]);

				return new BorderSettings(modeValue, styleValue, width, color);
			}


			throw GetFormatException(prefix, element);
		}


		/// <summary>
		/// Field one: 0 gives None, 1 gives BorderIfContent, 2 gives Border.
		/// </summary>
		private BorderSettings.BorderMode ExtractBorderMode(string prefix, string element, string modeArgument)
		{
			if (modeArgument == "0")
			{
				return BorderSettings.BorderMode.None;
			}
			else if (modeArgument == "1")
			{
				return BorderSettings.BorderMode.BorderIfContent;
			}
			else if (modeArgument == "2")
			{
				return BorderSettings.BorderMode.Border;
			}


			throw GetFormatException(prefix, element);
		}


		/// <summary>
		/// Field two: 1 gives Single, 2 gives Double. "0" is not accepted here.
		/// </summary>
		private BorderSettings.BorderStyle ExtractBorderStyle(string prefix, string element, string styleArgument)
		{
			if (styleArgument == "1")
			{
				return BorderSettings.BorderStyle.Single;
			}
			else if (styleArgument == "2")
			{
				return BorderSettings.BorderStyle.Double;
			}


			throw GetFormatException(prefix, element);
		}


		/// <summary>
		/// Field three: one or two digits, so 0 to 99, with no lower limit unlike font size.
		/// </summary>
		private uint ExtractBorderWidth(string prefix, string element, string widthArgument)
		{
			if (!string.IsNullOrEmpty(widthArgument) && Regex.IsMatch(widthArgument, "^\\d{1,2}$"))
			{
				return uint.Parse(widthArgument);
			}


			throw GetFormatException(prefix, element);
		}


		/// <summary>
		/// Field four is a colour name like the fontcolor argument, so hex such as "000000" is
		/// rejected.
		/// </summary>
		private ColorSettings ExtractBorderColor(string prefix, string element, string colorArgument)
		{
			var color = Color.FromName(colorArgument); 

			if (color.IsKnownColor)
			{
				return ColorSettings.FromColor(ColorSettings.ColorMode.Change, color);
			}


			throw GetFormatException(prefix, element);
		}


		#endregion


		#region Background


		/// <summary>
		/// Same rules as GetFontColor: a known colour name stored as hex, while a missing or
		/// unknown name throws.
		/// </summary>
		private ColorSettings GetBackgroundColor(IEnumerable<string> elements)
		{
			string prefix = StyleParser.PrefixBackgroundColor;
			string element = FindElement(elements, prefix);
			string argument = ExtractArguments(element, prefix);


			if (string.IsNullOrEmpty(element))
			{
				return new ColorSettings(ColorSettings.ColorMode.Keep, "");
			}
			else if (!string.IsNullOrEmpty(element))
			{
				var color = Color.FromName(argument);

				if (color.IsKnownColor)
				{
					return ColorSettings.FromColor(ColorSettings.ColorMode.Change, color);
				}
			}


			throw GetFormatException(prefix, element);
		}

		#endregion


		#endregion


		#endregion


		#endregion


		#region Static Methods


		/// <summary>
		/// This only builds the exception; every caller throws it. The message shows the lowercased
		/// element.
		/// </summary>
		private static FormatException GetFormatException(string elementType, string element)
		{
			return new FormatException("Invalid element of type " + elementType + ": " + element);
		}


		#endregion

	}
}
