using System.Threading;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;
using Quanotra.BatchTool.SwissPostWebServices;
using Quanotra.SwissPost.Barcode;
using Xunit;

namespace BatchTool.Tests
{
	/// <summary>
	/// BatchTool's service selection dialog, opened as examples/BarcodeExample opens it, checking its
	/// codes through BarCodeWebService and the service stand-in (needs a display: xvfb-run).
	/// </summary>
	[Collection ("barcode stand-in")]
	public class BarcodeSelectionFormTest
	{
		[Fact]
		public void TheDialogShowsTheVerdictOfTheServiceAndEnablesOkOnlyForAValidCombination()
		{
			BarcodeService service = BarcodeStandIn.Service ();
			BarCodeServiceRecord[] records = BarcodeExample.Program.ReadCatalogue (service);

			string status;
			Assert.True (BarcodeSelectionFormTest.Check (service, records, "PRI SI ZAW3233 _AUTO#2", out status));
			Assert.Equal ("Combinaison de prestations valide.", status);

			Assert.False (BarcodeSelectionFormTest.Check (service, records, "PRI SI AS BLN FRA", out status));
			Assert.Equal ("The label layout 'A6' takes at most 3 additional services.", status);

			Assert.False (BarcodeSelectionFormTest.Check (service, records, "", out status));
			Assert.Equal ("Aucun code spécifié", status);
		}

		[Fact]
		public void ClosingTheDialogWhileItsCheckReportsBackDoesNotHang()
		{
			BarcodeService service = BarcodeStandIn.Service ();
			BarCodeServiceRecord[] records = BarcodeExample.Program.ReadCatalogue (service);

			var thread = new Thread (() =>
			{
				using (var form = new BarCodeWebServiceSelectionForm (records, false))
				{
					form.BarCodeWebService = new BarCodeWebService (service, LabelSize.A6);
					form.ServiceCodes = "PRI SI";
					// The UI thread is busy while the check ends and reports back; then the dialog closes.
					form.Shown += (sender, e) => { Thread.Sleep (5000); form.Close (); };
					form.ShowDialog ();
				}
			});
			thread.IsBackground = true;
			thread.SetApartmentState (ApartmentState.STA);
			thread.Start ();

			Assert.True (thread.Join (60000));
		}

		/// <summary>
		/// Shows the dialog with these codes until its check is done; returns whether OK is enabled.
		/// </summary>
		private static bool Check(BarcodeService service, BarCodeServiceRecord[] records, string codes, out string status)
		{
			using (var form = new BarCodeWebServiceSelectionForm (records, false))
			using (var timer = new Timer ())
			{
				form.BarCodeWebService = new BarCodeWebService (service, LabelSize.A6);
				form.ServiceCodes = codes;
				Control statusBox = form.Controls.Find ("textBoxStatus", true)[0];
				Control ok = form.Controls.Find ("buttonOK", true)[0];
				int ticks = 0;
				bool enabled = false;
				timer.Interval = 100;
				timer.Tick += (sender, e) =>
				{
					if ((statusBox.Text != "" && statusBox.Text != "Vérification en cours...") || ++ticks > 300)
					{
						enabled = ok.Enabled;
						form.Close ();
					}
				};
				form.Shown += (sender, e) => timer.Start ();
				form.ShowDialog ();
				status = statusBox.Text;
				return enabled;
			}
		}
	}
}
