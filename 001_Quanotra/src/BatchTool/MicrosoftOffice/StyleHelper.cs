/*
 * Writes text and formatting into a Word table cell from a single raw string. ApplyStyleAndSetData
 * hands the string to StyleParser and applies its settings in a fixed order: reset, run
 * formatting, paragraph alignment, cell alignment, borders, background, and finally the parsed
 * text. Each step edits the properties element of the cell, of the cell's first paragraph, or of
 * that paragraph's first run, and a Keep mode leaves the existing value as it is. The SetText
 * overloads walk down from cell to paragraph to run, creating missing elements. BuildTextElements
 * turns tabs and line breaks into Word tab and break elements.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Wordprocessing;

namespace Quanotra.BatchTool.MicrosoftOffice
{
    static class StyleHelper
    {
        /// <summary>
        /// An existing first paragraph is reused, and a new one is appended only when the cell has
        /// none, so the text always lands in the first paragraph.
        /// </summary>
        public static void SetText(TableCell tableCell, String text)
        {
            Paragraph paragraph = tableCell.GetFirstChild<Paragraph>();
            if (paragraph == null)
            {
                paragraph = new Paragraph();
                tableCell.Append(paragraph);
            }

            SetText(paragraph, text);
        }

        /// <summary>
        /// Like the cell overload, this reuses the first run and creates one only when the
        /// paragraph has none.
        /// </summary>
        public static void SetText(Paragraph paragraph, String text)
        {
            Run run = paragraph.GetFirstChild<Run>();
            if (run == null)
            {
                run = new Run();
                paragraph.Append(run);
            }

            SetText(run, text);
        }

        /// <summary>
        /// Appends after whatever the run already holds and removes no existing text, so two calls
        /// put both texts into the run one after the other.
        /// </summary>
        public static void SetText(Run run, String text)
        {
            var newElements = BuildTextElements(text);
            run.Append(newElements);
        }

        public static void ApplyStyleAndSetData(TableCell tableCell, string rawData)
        {
            // Both the first paragraph and its first run must exist. The cell, paragraph and run
            // must also each hold their properties element already, because GetProperties returns
            // it without creating it. Cells made by Cloner.CloneTableCell have this shape.
            Paragraph paragraph = tableCell.GetFirstChild<Paragraph>();
            Run run = paragraph.GetFirstChild<Run>();
            StyleParser styleParser = new StyleParser(rawData);

            try
            {
                // Reset comes first so that the settings applied after it are not cleared again.
                // The text is appended last, once all formatting is in place.
                ApplyStyleReset(tableCell, paragraph, run, styleParser);
                ApplyStyleBold(run, styleParser);
                ApplyStyleItalic(run, styleParser);
                ApplyStyleUnderlined(run, styleParser);
                ApplyStyleFontSize(run, styleParser);
                ApplyStyleFontName(run, styleParser);
                ApplyStyleFontColor(run, styleParser);
                ApplyStyleHorizontalAlignment(paragraph, styleParser);
                ApplyStyleVerticalAlignment(tableCell, styleParser);
                ApplyStyleBorders(tableCell, styleParser);
                ApplyStyleBackground(tableCell, styleParser);

                SetData(run, styleParser);
            }
            catch(NotImplementedException e)
            {
                // Only NotImplementedException is rewrapped with this prefix; other exceptions
                // pass through unchanged.
                throw new NotImplementedException("Feature is not implemented. " + e.Message);
            }
        }

        private static void ApplyStyleReset(TableCell tableCell, Paragraph paragraph, Run run, StyleParser styleParser)
        {
            TableCellProperties cellProperties = GetProperties(tableCell);
            ParagraphProperties paragraphProperties = GetProperties(paragraph);
            RunProperties runProperties = GetProperties(run);

            // ResetParagraph clears paragraph and run formatting but keeps the cell's. ResetCell
            // clears all three. Only the children are removed, and the properties elements stay so
            // that the later steps can write into them.
            switch (styleParser.Reset)
            {
                case StyleParser.ResetMode.ResetParagraph:
                    paragraphProperties.RemoveAllChildren();
                    runProperties.RemoveAllChildren();
                    break;

                case StyleParser.ResetMode.ResetCell:
                    cellProperties.RemoveAllChildren();
                    paragraphProperties.RemoveAllChildren();
                    runProperties.RemoveAllChildren();
                    break;

                case StyleParser.ResetMode.Keep:
                    break;

                default:
                    throw new NotImplementedException("Reset: " + styleParser.Reset.ToString());
            }
        }

        private static void ApplyStyleBold(Run run, StyleParser styleParser)
        {
            RunProperties runProperties = GetProperties(run);

            switch (styleParser.Bold)
            {
                case StyleParser.BoldMode.None:
                    // Setting the property to null removes the bold element from the run
                    // properties, while Keep leaves any existing one in place.
                    runProperties.Bold = null;
                    break;

                case StyleParser.BoldMode.Bold:
                    runProperties.Bold = new Bold();
                    break;

                case StyleParser.BoldMode.Keep:
                    // NOP
                    break;

                default:
                    throw new NotImplementedException("Bold: " + styleParser.Bold.ToString());
            }
        }

        private static void ApplyStyleItalic(Run run, StyleParser styleParser)
        {
            RunProperties runProperties = GetProperties(run);

            switch (styleParser.Italic)
            {
                case StyleParser.ItalicMode.None:
                    runProperties.Italic = null;
                    break;

                case StyleParser.ItalicMode.Italic:
                    runProperties.Italic = new Italic();
                    break;

                case StyleParser.ItalicMode.Keep:
                    // NOP
                    break;

                default:
                    throw new NotImplementedException("Italic: " + styleParser.Italic.ToString());
            }
        }

        private static void ApplyStyleUnderlined(Run run, StyleParser styleParser)
        {
            RunProperties runProperties = GetProperties(run);

            switch (styleParser.Underlined)
            {
                case StyleParser.UnderlinedMode.None:
                    runProperties.Underline = null;
                    break;

                case StyleParser.UnderlinedMode.Single:
                    // Assigning the property replaces any existing underline element, so switching
                    // between Single and Double needs no removal step.
                    runProperties.Underline = new Underline() { Val = UnderlineValues.Single };
                    break;

                case StyleParser.UnderlinedMode.Double:
                    runProperties.Underline = new Underline() { Val = UnderlineValues.Double };
                    break;

                case StyleParser.UnderlinedMode.Keep:
                    break;
                    
                default:
                    throw new NotImplementedException("Underlined: " + styleParser.Underlined.ToString());
            }
        }

        private static void ApplyStyleFontSize(Run run, StyleParser styleParser)
        {
            RunProperties runProperties = GetProperties(run);
            StyleParser.SizeSettings fontSize = styleParser.FontSize;
            
            switch (fontSize.Mode)
            {
                case StyleParser.SizeSettings.SizeMode.Keep:
                    // NOP
                    break;

                case StyleParser.SizeSettings.SizeMode.Absolute:
                    // Word stores font size in half-points, so the value is doubled: a size of 11
                    // is written as 22.
                    String size = Convert.ToString(fontSize.Value * 2);
                    runProperties.FontSize = new FontSize() { Val = size };
                    break;

                default:
                    throw new NotImplementedException("Font size: " + fontSize?.ToString());
            }
        }

        private static void ApplyStyleFontName(Run run, StyleParser styleParser)
        {
            StyleParser.NameSettings fontName = styleParser.FontName;
            RunProperties runProperties = GetProperties(run);

            switch (fontName.Mode)
            {
                case StyleParser.NameSettings.NameMode.Keep:
                    // NOP
                    break;

                case StyleParser.NameSettings.NameMode.Change:
                    // Replaces the whole RunFonts element with one that sets only the Ascii font,
                    // so font attributes set earlier for other scripts are dropped.
                    runProperties.RunFonts = new RunFonts() { Ascii = fontName.Name };
                    break;

                default:
                    throw new NotImplementedException("Font name: " + fontName.Mode.ToString());
            }
        }

        private static void ApplyStyleFontColor(Run run, StyleParser styleParser)
        {
            StyleParser.ColorSettings fontColor = styleParser.FontColor;
            RunProperties runProperties = GetProperties(run);

            switch (fontColor.Mode)
            {
                case StyleParser.ColorSettings.ColorMode.Keep:
                    // NOP
                    break;

                case StyleParser.ColorSettings.ColorMode.Change:
                    // The parsed value goes into Val exactly as it is, with no format conversion
                    // here.
                    runProperties.Color = new Color() { Val = fontColor.Value };
                    break;

                default:
                    throw new NotImplementedException("Font color: " + fontColor.Mode.ToString());
            }
        }

        private static void ApplyStyleHorizontalAlignment(Paragraph paragraph, StyleParser styleParser)
        {
            ParagraphProperties paragraphProperties = GetProperties(paragraph);

            switch (styleParser.HorizontalAlignment)
            {
                case StyleParser.HorizontalAlignmentMode.Left:
                    paragraphProperties.Justification = new Justification() { Val = JustificationValues.Left };
                    break;

                case StyleParser.HorizontalAlignmentMode.Center:
                    paragraphProperties.Justification = new Justification() { Val = JustificationValues.Center };
                    break;

                case StyleParser.HorizontalAlignmentMode.Right:
                    paragraphProperties.Justification = new Justification() { Val = JustificationValues.Right };
                    break;

                case StyleParser.HorizontalAlignmentMode.Justify:
                    // Justify maps to Both, which is Word's value for text aligned to both
                    // margins.
                    paragraphProperties.Justification = new Justification() { Val = JustificationValues.Both };
                    break;

                case StyleParser.HorizontalAlignmentMode.Keep:
                    // NOP
                    break;

                default:
                    throw new NotImplementedException("Horizontal alignment: " + styleParser.HorizontalAlignment.ToString());
            }
        }

        private static void ApplyStyleVerticalAlignment(TableCell tableCell, StyleParser styleParser)
        {
            TableCellProperties tableCellProperties = GetProperties(tableCell);

            switch (styleParser.VerticalAlignment)
            {
                case StyleParser.VerticalAlignmentMode.Top:
                    tableCellProperties.TableCellVerticalAlignment = new TableCellVerticalAlignment() { Val = TableVerticalAlignmentValues.Top };
                    break;

                case StyleParser.VerticalAlignmentMode.Center:
                    tableCellProperties.TableCellVerticalAlignment = new TableCellVerticalAlignment() { Val = TableVerticalAlignmentValues.Center };
                    break;

                case StyleParser.VerticalAlignmentMode.Bottom:
                    tableCellProperties.TableCellVerticalAlignment = new TableCellVerticalAlignment() { Val = TableVerticalAlignmentValues.Bottom };
                    break;

                case StyleParser.VerticalAlignmentMode.Keep:
                    // NOP
                    break;

                default:
                    throw new NotImplementedException("Vertical alignment: " + styleParser.VerticalAlignment.ToString());
            }
        }

        private static void ApplyStyleBorders(TableCell tableCell, StyleParser styleParser)
        {
            // There is not difference between the four borders (Top, Bottum, Left, Right).

            ApplyStyleBorder<TopBorder>(tableCell, styleParser, styleParser.TopBorder);
            // Each side uses its own settings and touches only its own border type, so the four
            // calls are independent of one another.
            ApplyStyleBorder<BottomBorder>(tableCell, styleParser, styleParser.BottomBorder);
            ApplyStyleBorder<LeftBorder>(tableCell, styleParser, styleParser.LeftBorder);
            ApplyStyleBorder<RightBorder>(tableCell, styleParser, styleParser.RightBorder);
        }

        private static void ApplyStyleBorder<TBorder>(TableCell tableCell, StyleParser styleParser, StyleParser.BorderSettings settings)
            where TBorder : BorderType, new()
        {
            // This runs for every mode. It appends the borders container and an empty element for
            // this side when they are missing. None, and BorderIfContent with no text, then remove
            // that element again.
            BorderType border = GetBorder<TBorder>(tableCell);

            switch (settings.Mode)
            {
                case StyleParser.BorderSettings.BorderMode.None:
                    RemoveBorder<TBorder>(tableCell);
                    break;

                case StyleParser.BorderSettings.BorderMode.BorderIfContent:
                    // The border depends on the cell's text: with Data null or "" the border is
                    // removed, and with "x" it is applied.
                    if(String.IsNullOrEmpty(styleParser.Data))
                    {
                        RemoveBorder<TBorder>(tableCell);
                    }
                    else
                    {
                        ApplyStyleBorder(border, settings);
                    }
                    break;

                case StyleParser.BorderSettings.BorderMode.Border:
                    ApplyStyleBorder(border, settings);
                    break;

                case StyleParser.BorderSettings.BorderMode.Keep:
                    // NOP
                    break;

                default:
                    throw new NotImplementedException("Border: " + settings.Mode.ToString());
            }
        }

        /// <summary>
        /// Style must be Single or Double; any other style throws before colour and width are set.
        /// With colour mode Keep, the border's existing colour stays.
        /// </summary>
        private static void ApplyStyleBorder(BorderType border, StyleParser.BorderSettings settings)
        {
            switch (settings.Style)
            {
                case StyleParser.BorderSettings.BorderStyle.Single:
                    border.Val = BorderValues.Single;
                    break;

                case StyleParser.BorderSettings.BorderStyle.Double:
                    border.Val = BorderValues.Double;
                    break;

                default:
                    throw new NotImplementedException("Border: " + settings.Style.ToString());
            }

            switch (settings.Color.Mode)
            {
                case StyleParser.ColorSettings.ColorMode.Keep:
                    // NOP
                    break;

                case StyleParser.ColorSettings.ColorMode.Change:
                    border.Color = settings.Color.Value;
                    break;

                default:
                    throw new NotImplementedException("Font color: " + settings.Mode.ToString());
            }

            // Border size is counted in eighths of a point, so a width of 2 becomes 16.
            border.Size = settings.Width * 8;
        }

        private static void ApplyStyleBackground(TableCell tableCell, StyleParser styleParser)
        {
            TableCellProperties tableCellProperties = GetProperties(tableCell);
            StyleParser.ColorSettings backgoundColor = styleParser.BackgroundColor;

            switch (backgoundColor.Mode)
            {
                case StyleParser.ColorSettings.ColorMode.Keep:
                    // NOP
                    break;

                case StyleParser.ColorSettings.ColorMode.Change:
                    // The new Shading element replaces any earlier one and sets only the fill
                    // colour.
                    tableCellProperties.Shading = new Shading() { Fill = backgoundColor.Value };
                    break;

                default:
                    throw new NotImplementedException("Font color: " + backgoundColor.Mode.ToString());
            }
        }

        /// <summary>
        /// Removes every element of this side's type from the cell's borders container, along with
        /// its attributes.
        /// </summary>
        private static void RemoveBorder<TBorder>(TableCell tableCell)
            where TBorder : BorderType
        {
            var tableCellProperties = tableCell.TableCellProperties ?? new TableCellProperties();
            var tableCellBorders = tableCellProperties.GetFirstChild<TableCellBorders>() ?? new TableCellBorders();
            tableCellBorders.RemoveAllChildren<TBorder>();
        }

        /// <summary>
        /// Creates and attaches the borders container when it is missing. This needs the cell
        /// properties element to exist already.
        /// </summary>
        private static TableCellBorders GetTableCellBorders(TableCell tableCell)
        {
            var properties = GetProperties(tableCell);
            var tableBorders = properties.GetFirstChild<TableCellBorders>();
            if (tableBorders == null)
            {
                tableBorders = new TableCellBorders();
                properties.AppendChild(tableBorders);
            }

            return tableBorders;
        }

        /// <summary>
        /// Returns the existing element for this side, or appends a new empty one, so callers can
        /// always set attributes on the result.
        /// </summary>
        private static TBorder GetBorder<TBorder>(TableCell tableCell)
            where TBorder: BorderType, new()
        {
            var tableCellBorders = GetTableCellBorders(tableCell);
            var border = tableCellBorders.GetFirstChild<TBorder>();
            if (border == null)
            {
                border = new TBorder();
                tableCellBorders.AppendChild(border);
            }

            return border;
        }

        private static void SetData(Run run, StyleParser styleParser)
        {
            SetText(run, styleParser.Data);
        }

        /// <summary>
        /// The text is split lazily as the caller enumerates it, here inside run.Append. For
        /// example, "a\tb\nc" yields Text "a", TabChar, Text "b", Break, Text "c".
        /// </summary>
        private static IEnumerable<OpenXmlElement> BuildTextElements(String value)
        {
            // Carriage returns are dropped first so that "\r\n" produces a single break.
            String data = value.Replace("\r", "");
            int tabPosition;
            int breakPosition;

            do
            {
                tabPosition = data.IndexOf('\t');
                breakPosition = data.IndexOf('\n');
                
                if(tabPosition >= 0 || breakPosition >= 0)
                {
                    // The loop handles whichever separator comes first. A tab wins when there is
                    // no newline or when the tab appears before it; otherwise the newline is
                    // handled.
                    if(breakPosition < 0 || (tabPosition >= 0 && tabPosition < breakPosition))
                    {
                        yield return new Text(data.Substring(0, tabPosition));
                        yield return new TabChar();
                        // Math.Min keeps the start index within the string. When the tab is the
                        // last character, the rest becomes "", and the next pass emits an empty
                        // Text.
                        data = data.Substring(Math.Min(tabPosition + 1, data.Length));
                    }
                    else
                    {
                        yield return new Text(data.Substring(0, breakPosition));
                        yield return new Break();
                        data = data.Substring(Math.Min(breakPosition + 1, data.Length));
                    }
                }
                else
                {
                    // This is the final segment after the last separator, and it may be empty. The
                    // loop ends here because neither separator is found.
                    yield return new Text(data);
                }
            }
            while (tabPosition >= 0 || breakPosition >= 0);
        }

        /// <summary>
        /// Returns null when the element has no properties child; none of these overloads creates
        /// one.
        /// </summary>
        private static TableCellProperties GetProperties(TableCell tableCell)
        {
            return tableCell.GetFirstChild<TableCellProperties>();
        }

        private static ParagraphProperties GetProperties(Paragraph paragraph)
        {
            return paragraph.GetFirstChild<ParagraphProperties>();
        }

        private static RunProperties GetProperties(Run run)
        {
            return run.GetFirstChild<RunProperties>();
        }
    }
}
