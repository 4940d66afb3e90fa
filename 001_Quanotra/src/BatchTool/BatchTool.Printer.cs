/*
 * Collects print elements (positioned text, flowing text, images and page breaks) and prints them
 * through a PrintDocument in the order they were added. The Define methods configure the printer,
 * paper and orientation and report whether the setting was accepted, while the Add methods only
 * queue elements. PrintDocument starts an enumerator over the list and calls Print, and the
 * PrintPage handler draws elements from that shared enumerator until it reaches a page break or
 * the end. Positions are given in millimetres and converted to hundredths of an inch, and text
 * elements share the printer's origin, width and insertion point so that flowing text continues
 * where the previous text stopped.
 */
namespace Quanotra.BatchTool
{
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;

    internal class Printer : System.IDisposable
    {
        public Printer()
        {
            this.document = new PrintDocument();
            this.elements = new List<PrintElement>();

            this.document.PrintPage += this.HandlePrintPage;
        }

        /// <summary>
        /// Returns whether the settings are valid for the named printer, so an unknown name yields
        /// false even though the name has already been assigned.
        /// </summary>
        public bool DefinePrinterName(string printerName)
        {
            this.document.PrinterSettings.PrinterName = printerName;
            return this.document.PrinterSettings.IsValid;
        }

        /// <summary>
        /// Turns on printing to file together with the file name; the result is the validity of the
        /// settings as a whole, not a check of the path.
        /// </summary>
        public bool DefinePrintFileName(string printFileName)
        {
            this.document.PrinterSettings.PrintFileName = printFileName;
            this.document.PrinterSettings.PrintToFile = true;
            return this.document.PrinterSettings.IsValid;
        }

        /// <summary>
        /// Looks up the paper by exact, case-sensitive name among the sizes offered by the
        /// currently selected printer, so the printer name should be defined first; if nothing
        /// matches, the page settings stay unchanged and the method returns false.
        /// </summary>
        public bool DefinePaperSize(string paperName)
        {
            var paper = this.document.PrinterSettings.PaperSizes.Cast<PaperSize>().Where(x => x.PaperName == paperName).FirstOrDefault();
            
            if (paper == null)
            {
                return false;
            }

            this.document.DefaultPageSettings.PaperSize = paper;

            return true;
        }

        /// <summary>
        /// Same exact-name matching as DefinePaperSize, applied to the selected printer's paper
        /// sources.
        /// </summary>
        public bool DefinePaperSource(string sourceName)
        {
            var source = this.document.PrinterSettings.PaperSources.Cast<PaperSource>().Where(x => x.SourceName == sourceName).FirstOrDefault();

            if (source == null)
            {
                return false;
            }

            this.document.DefaultPageSettings.PaperSource = source;

            return true;
        }

        /// <summary>
        /// Matching ignores case, and "paysage" is accepted as landscape; any other word returns
        /// false and leaves the current orientation unchanged.
        /// </summary>
        public bool DefinePaperOrientation(string orientation)
        {
            switch (orientation.ToLowerInvariant())
            {
                case "portrait":
                    this.document.DefaultPageSettings.Landscape = false;
                    return true;
                case "paysage":
                case "landscape":
                    this.document.DefaultPageSettings.Landscape = true;
                    return true;
            }

            return false;
        }

        /// <summary>
        /// These millimetre offsets are added to every positioned text and image element at print
        /// time, so they also apply to elements queued before this call.
        /// </summary>
        public void DefineOffset(double ox, double oy)
        {
            this.offsetX = ox;
            this.offsetY = oy;
        }

        /// <summary>
        /// Nothing is printed when the settings are invalid or the list is empty. The enumerator is
        /// moved to the first element before Print so that HandlePrintPage finds a current element
        /// on the first page, and it is disposed once Print returns.
        /// </summary>
        public void PrintDocument()
        {
            if (this.document.PrinterSettings.IsValid)
            {
                using (this.elementEnumerator = this.elements.GetEnumerator())
                {
                    if (this.elementEnumerator.MoveNext())
                    {
                        this.document.Print();
                    }
                }
            }
        }

        /// <summary>
        /// The dpi value sets the printed size: the pixel count divided by dpi gives inches.
        /// </summary>
        public void AddImage(double ox, double oy, System.Drawing.Image image, int dpi)
        {
            this.elements.Add(new ImageElement(ox, oy, image, dpi));
        }

        /// <summary>
        /// Queues text at (ox, oy) mm, wrapped within dx mm. Styles are space-separated words read
        /// without regard to case, so "Bold italic" gives Bold|Italic; unknown words and null are
        /// ignored and leave Regular. The text is always drawn in black.
        /// </summary>
        public void AddText(double ox, double oy, double dx, string text, string fontFamily, string fontStyles, float emSize)
        {
            var fontStyle = System.Drawing.FontStyle.Regular;
            var styles = (fontStyles ?? "").ToLowerInvariant().Split(new char[] { ' ' });

            foreach (var style in styles)
            {
                switch (style)
                {
                    case "bold":
                        fontStyle |= System.Drawing.FontStyle.Bold;
                        break;
                    case "italic":
                        fontStyle |= System.Drawing.FontStyle.Italic;
                        break;
                    case "underline":
                        fontStyle |= System.Drawing.FontStyle.Underline;
                        break;
                }
            }

            this.elements.Add(new TextElement(new System.Drawing.Font(fontFamily, emSize, fontStyle), ox, oy, dx, text, System.Drawing.Brushes.Black));
        }

        /// <summary>
        /// Uses the same style parsing but takes no position: the text flows on from where the
        /// previous text element stopped and uses that element's left edge and width.
        /// </summary>
        public void AddText(string text, string fontFamily, string fontStyles, float emSize)
        {
            var fontStyle = System.Drawing.FontStyle.Regular;
            var styles = (fontStyles ?? "").ToLowerInvariant().Split(new char[] { ' ' });

            foreach (var style in styles)
            {
                switch (style)
                {
                    case "bold":
                        fontStyle |= System.Drawing.FontStyle.Bold;
                        break;
                    case "italic":
                        fontStyle |= System.Drawing.FontStyle.Italic;
                        break;
                    case "underline":
                        fontStyle |= System.Drawing.FontStyle.Underline;
                        break;
                }
            }

            this.elements.Add(new TextElement(new System.Drawing.Font(fontFamily, emSize, fontStyle), text, System.Drawing.Brushes.Black));
        }


        /// <summary>
        /// Elements queued after this marker print on the next page.
        /// </summary>
        public void AddNextPage()
        {
            this.elements.Add(new NextPageElement());
        }

        /// <summary>
        /// Shows the print dialog owned by a hidden form, with page range, selection and
        /// print-to-file options turned off. Returns five CRLF-separated lines: the dialog result,
        /// the printer name, the paper name, the paper source name, and "Landscape" or "Portrait".
        /// </summary>
        public string ShowSelectionDialog()
        {
            using Form form = new Form();

            using PrintDialog printDialog = new PrintDialog
            {
                Document = this.document,
                AllowCurrentPage = false,
                AllowPrintToFile = false,
                AllowSelection = false,
                AllowSomePages = false,
                UseEXDialog = true,
            };

            var result = printDialog.ShowDialog(form);
            var type = this.document.DefaultPageSettings.Landscape ? "Landscape" : "Portrait";
            var output = $"{result.ToString()}\r\n{this.document.PrinterSettings.PrinterName}\r\n{this.document.DefaultPageSettings.PaperSize.PaperName}\r\n{this.document.DefaultPageSettings.PaperSource.SourceName}\r\n{type}";

            return output;
        }

        /// <summary>
        /// Runs once per page. Starting from the enumerator's current element, it prints elements
        /// in order; after a NextPageElement it requests another page, and the next call resumes at
        /// the element that follows the break.
        /// </summary>
        private void HandlePrintPage(object sender, PrintPageEventArgs e)
        {
            Graphics graphics = e.Graphics;

            // On printers the Display unit is a hundredth of an inch, which matches
            // MillimetersToPageUnit and the image size formula.
            graphics.PageUnit = GraphicsUnit.Display;

            PrintElement element;

            while (true)
            {
                element = this.elementEnumerator.Current;
            
                element.Print(this, graphics);
                
                // The end-of-list check comes before the page-break check, so a NextPageElement at
                // the very end of the list does not produce an empty trailing page.
                if (!this.elementEnumerator.MoveNext())
                {
                    e.HasMorePages = false;
                    return;
                }
                
                // Here element is still the one just printed, while the enumerator already points
                // to the first element of the next page.
                if (element is NextPageElement)
                {
                    break;
                }
            }

            e.HasMorePages = true;
        }

        /// <summary>
        /// Converts millimetres to hundredths of an inch: 25.4 mm gives 100, and 210 mm gives about
        /// 826.8.
        /// </summary>
        private static float MillimetersToPageUnit(double mm)
        {
            return (float) (mm / 25.4 * 100);
        }

        /// <summary>
        /// Reads the whole file into memory first, so the image depends on an in-memory stream
        /// rather than on the file.
        /// </summary>
        public static System.Drawing.Image LoadImage(string path)
        {
            return Printer.LoadImage(System.IO.File.ReadAllBytes(path));
        }

        /// <summary>
        /// GDI+ needs the source stream for the life of the image, so the stream is left open.
        /// </summary>
        public static System.Drawing.Image LoadImage(System.Byte[] data)
        {
            MemoryStream ms = new MemoryStream(data);
            return System.Drawing.Image.FromStream(ms);
        }

        public void Dispose()
        {
            this.document.Dispose();
        }

        #region Private Classes
        /// <summary>
        /// Base type for queued items; each item draws itself using the printer's offsets and
        /// shared text state.
        /// </summary>
        private abstract class PrintElement
        {
            public abstract void Print(Printer printer, Graphics graphics);
        }

        /// <summary>
        /// Draws nothing; HandlePrintPage treats it as the end of a page.
        /// </summary>
        private class NextPageElement : PrintElement
        {
            public override void Print(Printer printer, Graphics graphics)
            {
                return;
            }
        }

        private class TextElement : PrintElement
        {
            /// <summary>
            /// Positioned form: starts a new text block whose origin and width become the printer's
            /// shared text state.
            /// </summary>
            public TextElement(System.Drawing.Font font, double ox, double oy, double width, string text, System.Drawing.Brush brush)
            {
                this.font = font;
                this.ox = ox;
                this.oy = oy;
                this.width = width;
                this.text = text;
                this.brush = brush;

                this.continued = false;
            }

            /// <summary>
            /// Flowing form: ox, oy and width stay zero, and position and width come from the state
            /// left by earlier text elements, so a positioned text element should come before it.
            /// </summary>
            public TextElement(System.Drawing.Font font, string text, System.Drawing.Brush brush)
            {
                this.font = font;
                this.text = text;
                this.brush = brush;

                this.continued = true;
            }

            /// <summary>
            /// Draws each '\n'-separated line in as many passes as needed to fit the available
            /// width, and leaves the printer's insertion point at the end of the last drawn
            /// segment.
            /// </summary>
            public override void Print(Printer printer, Graphics graphics)
            {
                float x = Printer.MillimetersToPageUnit(printer.offsetX + this.ox);
                float y = Printer.MillimetersToPageUnit(printer.offsetY + this.oy);
                float leftMargin = x;
                float width = Printer.MillimetersToPageUnit(this.width);

                // Continued text starts at the previous insertion point, and its first pass gets
                // only the width left on that line. For example, with origin x 100, width 500 and
                // insertion point x 300, it gets 500 - (300 - 100) = 300.
                if (this.continued)
                {
                    x = printer.textInsertionPoint.X;
                    y = printer.textInsertionPoint.Y;
                    leftMargin = printer.textOrigin.X;
                    width = printer.textWidth - (x - printer.textOrigin.X);
                }
                else
                {
                    // A positioned element sets the block's left edge and full width, both for
                    // itself and for any continued elements that follow it.
                    printer.textOrigin = new PointF(x, y);
                    printer.textWidth = Printer.MillimetersToPageUnit(this.width);
                }

                var lines = this.text.Split(new char[] { '\n' });
                using var format = new StringFormat(StringFormat.GenericTypographic);
                format.FormatFlags = StringFormatFlags.MeasureTrailingSpaces | StringFormatFlags.NoWrap;
                format.Trimming = StringTrimming.Word;

                foreach (var line in lines)
                {
                    var text = line;

                    do
                    {
                        var layout = new RectangleF(x, y, width, printer.document.DefaultPageSettings.PrintableArea.Height);
                        // The MeasureString overload puts the count of characters that fit into
                        // linesFilled and the count of lines used into linesLayout.
                        var size = graphics.MeasureString(text, this.font, layout.Size, format, out var linesFilled, out var linesLayout);

                        graphics.DrawString(text, this.font, this.brush, layout, format);

                        // Drops the characters already drawn, plus leading spaces. For example, if
                        // 6 characters of "hello world" fit, "world" remains.
                        text = text.Substring(linesFilled).TrimStart();
                        // Marks where the drawn text ended: right of its measured width, at the
                        // top of its last line, so that a following continued element can pick up
                        // there.
                        printer.textInsertionPoint = new PointF(x + size.Width, y + this.font.Height * (System.Math.Max(1, linesLayout) - 1));

                        // Further passes of the same line, and later lines, start at the block's
                        // left edge with the full width, moved down one font height per line
                        // filled.
                        x = leftMargin;
                        y += this.font.Height * linesLayout;
                        width = printer.textWidth;
                        printer.textOrigin = new PointF(x, y);
                    } while (text.Length > 0);
                }
            }

            private readonly System.Drawing.Font font;

            private readonly double ox;
            private readonly double oy;
            private readonly double width;
            private readonly string text;
            private readonly System.Drawing.Brush brush;

            private readonly bool continued;
        }
        
        private class ImageElement : PrintElement
        {
            /// <summary>
            /// The default of 300 dpi is unused by AddImage, which always passes its own value.
            /// </summary>
            public ImageElement(double ox, double oy, System.Drawing.Image image, float dpi = 300)
            {
                this.image = image;
                this.ox = ox;
                this.oy = oy;
                this.dpi = dpi;
            }

            public override void Print(Printer printer, Graphics graphics)
            {
                float x = Printer.MillimetersToPageUnit(printer.offsetX + this.ox);
                float y = Printer.MillimetersToPageUnit(printer.offsetY + this.oy);
                // Pixels times 100 over dpi gives hundredths of an inch: a 600-pixel-wide image at
                // 300 dpi prints 200 units, which is 2 inches wide.
                float width = this.image.Width * 100 / this.dpi;
                float height = this.image.Height * 100 / this.dpi;
                
                graphics.DrawImage(this.image, x, y, width, height);
            }

            private readonly System.Drawing.Image image;
            private readonly float dpi;
            private readonly double ox;
            private readonly double oy;
        }
        #endregion


        private readonly PrintDocument document;
        private readonly List<PrintElement> elements;

        /// <summary>
        /// Shared by PrintDocument and HandlePrintPage; it carries the current element across
        /// pages.
        /// </summary>
        private IEnumerator<PrintElement> elementEnumerator;
        private double offsetX;
        private double offsetY;
        /// <summary>
        /// Text state shared by TextElements, in page units: textOrigin and textWidth give the
        /// current block's left edge and width, and textInsertionPoint gives where the last drawn
        /// text ended. None of it is reset between pages.
        /// </summary>
        private PointF textOrigin;
        private PointF textInsertionPoint;
        private float textWidth;
    }
}
