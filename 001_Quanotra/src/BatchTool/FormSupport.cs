/*
 * Swaps the default WinForms face for the system message-box font throughout a form, handling
 * children before their parent and scaling each size relative to 8.25 points.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Quanotra.BatchTool
{
	public static class FormSupport
	{
		public static void SetFont(Form form)
		{
			FormSupport.SetFontRecursively (form, SystemFonts.MessageBoxFont);
		}

		public static void SetFontRecursively(Control control, Font font)
		{
			foreach (var child in control.Controls)
			{
				var childControl = child as Control;
				if (childControl != null)
				{
					FormSupport.SetFontRecursively (childControl, font);
				}
			}

			if (control.Font.Name == "Microsoft Sans Serif" && control.Font.Style == FontStyle.Regular)
			{
				// Keeps each control's ratio to 8.25: with a 9-point system font, an 8.25 control
				// gets 9 and a 12 control about 13.09. Bold or italic controls are left alone.
				var size = font.Size * control.Font.Size / 8.25f;
				control.Font = new Font (font.FontFamily, size, font.Style);
			}
		}
	}
}
