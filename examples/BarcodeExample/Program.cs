// Example of 006 Quanotra.SwissPost.Barcode and of BatchTool's service selection dialog: reads the
// service catalogue of the barcode web service, opens the dialog with it, prints the chosen service
// codes after OK, then generates one label with them to label.png.
//
//   WSBC_URL=https://127.0.0.1:PORT/wsbc/barcode/v2_4 mono BarcodeExample.exe USER PASSWORD LICENCE [CERTIFICATE-HASH]
//
// WSBC_URL points the client at the service (the stand-in prints its address); CERTIFICATE-HASH, the
// SHA-1 hash that the stand-in prints, accepts its own certificate.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;

using EvnoRix.WebServiceBarcode.Client;
using EvnoRix.WebServiceBarcode.Client.ServiceReference;
using Quanotra.BatchTool.SwissPostWebServices;
using Quanotra.SwissPost.Barcode;

namespace BarcodeExample
{
	public static class Program
	{
		[STAThread]
		public static int Main(string[] args)
		{
			// The label is asked for on this thread after the dialog has closed: Windows Forms must
			// not leave its synchronization context here, or Mono's HTTP client posts its
			// continuations to the ended message loop and the call never returns.
			WindowsFormsSynchronizationContext.AutoInstall = false;
			if (args.Length > 3)
			{
				string hash = args[3];
				ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, errors) =>
					errors == System.Net.Security.SslPolicyErrors.None || certificate.GetCertHashString() == hash;
			}
			var customer = new SenderAddress { Name1 = "Quanotra SA", Street = "Rue du Lac 1", Zip = 1003, City = "Lausanne" };
			var service = new BarcodeService(args[0], args[1], Language.fr, args[2], customer);

			var records = Program.ReadCatalogue(service);
			string codes;
			using (var form = new BarCodeWebServiceSelectionForm(records, false))
			{
				form.BarCodeWebService = new BarCodeWebService(service, LabelSize.A6);
				form.ServiceCodes = "PRI";
				if (form.ShowDialog() != DialogResult.OK)
				{
					return 1;
				}
				codes = form.ServiceCodes;
			}
			Console.WriteLine(codes);

			var recipient = new RecipientAddress { FirstName = "Anna", Name1 = "Muster", Street = "Bahnhofstrasse", HouseNo = "10", Zip = "8001", City = "Zürich" };
			string[] przl = codes.Split(' ').Where((x) => !x.StartsWith("_")).ToArray();
			BarcodeLabelResponse label = service.GenerateLabel(LabelSize.A6, Quanotra.SwissPost.Barcode.LabelFormat.PNG, null, recipient, przl);
			File.WriteAllBytes("label.png", label.LabelBinaryData);
			Console.WriteLine();
			Console.WriteLine("label.png: {0}", label.IdentCode);
			return 0;
		}

		/// <summary>
		/// One record for each basic service of each service group, with its additional services and
		/// delivery instructions.
		/// </summary>
		public static BarCodeServiceRecord[] ReadCatalogue(BarcodeService service)
		{
			return service.ReadServiceGroups()
				.SelectMany((group) => service.ReadBasicServices(group.ServiceGroupID))
				.Select((basic) => new BarCodeServiceRecord(basic.PRZL, basic.Description,
					service.ReadAdditionalServices(basic.PRZL).Select((x) => new BarCodePrestation(x.PRZL, x.Description)),
					service.ReadDeliveryInstructions(basic.PRZL).Select((x) => new BarCodePrestation(x.PRZL, x.Description))))
				.ToArray();
		}
	}
}
