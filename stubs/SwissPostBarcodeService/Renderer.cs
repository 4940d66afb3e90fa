// Part of the stand-in for the Swiss Post barcode SOAP web service: draws labels and barcodes with
// System.Drawing; the barcode symbols are encoded by ZXing.Net.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using ZXing;
using ZXing.Common;

namespace SwissPostBarcodeService
{
	public static class Renderer
	{
		/// <summary>
		/// The image format of an image file type of the service, or null when the stand-in cannot
		/// write it.
		/// </summary>
		public static ImageFormat Format(string fileType)
		{
			switch ((fileType ?? "").ToUpperInvariant ())
			{
				case "PNG":
					return ImageFormat.Png;
				case "GIF":
					return ImageFormat.Gif;
				case "JPG":
					return ImageFormat.Jpeg;
				default:
					return null;
			}
		}

		/// <summary>
		/// One barcode symbol alone, one module being a hundredth of the resolution in pixels.
		/// </summary>
		public static byte[] Barcode(BarcodeFormat format, string content, int resolution, ImageFormat imageFormat)
		{
			BitMatrix matrix = Renderer.Encode (format, content);
			int module = Math.Max (1, resolution / 100);
			int barHeight = matrix.Height == 1 ? module * 50 : 0;
			int quiet = module * 10;
			int width = matrix.Width * module + 2 * quiet;
			int height = (barHeight > 0 ? barHeight : matrix.Height * module) + 2 * quiet;
			using (var bitmap = new Bitmap (width, height))
			using (Graphics graphics = Graphics.FromImage (bitmap))
			{
				graphics.Clear (Color.White);
				Renderer.Draw (graphics, matrix, quiet, quiet, module, barHeight);
				return Renderer.Save (bitmap, imageFormat);
			}
		}

		/// <summary>
		/// A label of the layout's size at the given resolution: the sender's lines, the service
		/// codes, the recipient's lines, the free text, and the ident code as a Code 128 barcode with
		/// its text.
		/// </summary>
		public static byte[] Label(Catalogue.Layout layout, int resolution, ImageFormat imageFormat, IList<string> senderLines,
			IList<string> recipientLines, IEnumerable<string> codes, string freeText, string identCode)
		{
			float mm = resolution / 25.4f;
			int width = (int) (layout.Width * mm);
			int height = (int) (layout.Height * mm);
			float margin = 4 * mm;
			using (var bitmap = new Bitmap (width, height))
			using (Graphics graphics = Graphics.FromImage (bitmap))
			using (var small = new Font (FontFamily.GenericSansSerif, 2.5f * mm, GraphicsUnit.Pixel))
			using (var large = new Font (FontFamily.GenericSansSerif, 4 * mm, GraphicsUnit.Pixel))
			using (var bold = new Font (FontFamily.GenericSansSerif, 6 * mm, FontStyle.Bold, GraphicsUnit.Pixel))
			{
				graphics.Clear (Color.White);
				float y = margin;
				foreach (string line in senderLines)
				{
					graphics.DrawString (line, small, Brushes.Black, margin, y);
					y += small.GetHeight (graphics);
				}
				y += mm;
				graphics.DrawString (string.Join (" ", codes), bold, Brushes.Black, margin, y);
				y += bold.GetHeight (graphics);
				graphics.DrawLine (new Pen (Color.Black, Math.Max (1, mm / 4)), margin, y, width - margin, y);
				y += 2 * mm;
				foreach (string line in recipientLines)
				{
					graphics.DrawString (line, large, Brushes.Black, margin, y);
					y += large.GetHeight (graphics);
				}
				if (!string.IsNullOrEmpty (freeText))
				{
					graphics.DrawString (freeText, small, Brushes.Black, margin, y + mm);
				}

				BitMatrix matrix = Renderer.Encode (BarcodeFormat.CODE_128, identCode);
				int module = Math.Max (1, (int) (0.3f * mm));
				int barHeight = (int) (12 * mm);
				float textHeight = small.GetHeight (graphics);
				int top = (int) (height - margin - textHeight - barHeight);
				Renderer.Draw (graphics, matrix, (int) margin, top, module, barHeight);
				string text = identCode.Length == 18 ? string.Format ("{0}.{1}.{2}.{3}", identCode.Substring (0, 2), identCode.Substring (2, 2), identCode.Substring (4, 6), identCode.Substring (10)) : identCode;
				graphics.DrawString (text, small, Brushes.Black, margin, top + barHeight);
				return Renderer.Save (bitmap, imageFormat);
			}
		}

		private static BitMatrix Encode(BarcodeFormat format, string content)
		{
			var hints = new Dictionary<EncodeHintType, object> { { EncodeHintType.MARGIN, 0 } };
			return new MultiFormatWriter ().encode (content, format, 0, 0, hints);
		}

		/// <summary>
		/// Draws the symbol's dark modules; a one-row (linear) symbol gets bars of barHeight.
		/// </summary>
		private static void Draw(Graphics graphics, BitMatrix matrix, int x, int y, int module, int barHeight)
		{
			for (int row = 0; row < matrix.Height; row++)
			{
				for (int column = 0; column < matrix.Width; column++)
				{
					if (matrix[column, row])
					{
						int h = matrix.Height == 1 ? barHeight : module;
						graphics.FillRectangle (Brushes.Black, x + column * module, y + row * module, module, h);
					}
				}
			}
		}

		private static byte[] Save(Bitmap bitmap, ImageFormat imageFormat)
		{
			using (var stream = new MemoryStream ())
			{
				bitmap.Save (stream, imageFormat);
				return stream.ToArray ();
			}
		}
	}
}
