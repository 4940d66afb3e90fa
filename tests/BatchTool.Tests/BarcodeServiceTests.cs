/*
 * Exercises both barcode clients against the service process that BarcodeStandIn starts.
 * BarcodeService builds its own requests from sizes and service codes, and it throws
 * BarcodeErrorException on an error answer. With BarcodeWebService the test creates each request,
 * fills in the address and codes, and passes the sender with every call. The tests check the
 * answers: 18-digit ident codes, layout names, decoded PNG images and catalogue entries. They also
 * check which problems the client rejects itself, before any call, and which ones come back from
 * the service as item errors. All tests share one service process through the xunit collection, so
 * they never run in parallel with each other.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using EvnoRix.WebServiceBarcode.Client;
using EvnoRix.WebServiceBarcode.Client.Constants;
using EvnoRix.WebServiceBarcode.Client.ServiceReference;
using Quanotra.SwissPost.Barcode;
using Xunit;
using LabelFormat = Quanotra.SwissPost.Barcode.LabelFormat;
using NotificationService = EvnoRix.WebServiceBarcode.Client.NotificationService;

namespace BatchTool.Tests
{
	/// <summary>
	/// The barcode jobs through 006 Quanotra.SwissPost.Barcode and 011's BarcodeWebService, against
	/// the service stand-in.
	/// </summary>
	[Collection ("barcode stand-in")]
	public class BarcodeServiceTests
	{
		[Fact]
		public void GenerateLabelReturnsThePngLabelAndItsIdentCode()
		{
			// Recipient returns a fresh address on each read, so nothing set on it here leaks into
			// other tests.
			var recipient = BarcodeStandIn.Recipient;
			BarcodeLabelResponse response = BarcodeStandIn.Service ().GenerateLabel (LabelSize.A6, LabelFormat.PNG,
				new AdditionalLabelInformation { FreeText = "1/2" }, recipient, BasicServiceCode.PRI, AdditionalServiceCode.SI);

			Assert.False (response.HasErrors ());
			// The ident code is exactly 18 digits, and it is written back into the request that
			// the response carries.
			Assert.Matches ("^[0-9]{18}$", response.IdentCode);
			Assert.Equal (response.IdentCode, response.Request.IdentCode);
			Assert.Equal ("A6", response.LabelLayout);
			BarcodeServiceTests.AssertPng (response.LabelBinaryData);

			// A franking licence the service refuses: its item error reaches the caller.
			var refused = Assert.Throws<BarcodeErrorException> (() => BarcodeStandIn.Service ("11111111").GenerateLabel (LabelSize.A6, LabelFormat.PNG,
				null, BarcodeStandIn.Recipient, BasicServiceCode.PRI));
			// Single fails the test unless exactly one error comes back, so the service must
			// report the refusal once.
			Assert.Equal ("E2001", refused.Errors.Single ().Code);
		}

		[Fact]
		public void ValidateCombinationAcceptsAllowedCodesAndReportsTheOthers()
		{
			BarcodeService service = BarcodeStandIn.Service ();

			ValidationResponse valid = service.ValidateCombination (LabelSize.A6, BasicServiceCode.PRI, AdditionalServiceCode.SI, DeliveryInstructionCode.ZAW3233);
			// The joined error messages become the assertion message, so a failing run shows why
			// the service refused the combination.
			Assert.False (valid.HasErrors (), string.Join ("; ", valid.GetErrors ().Select ((e) => e.Message)));
			Assert.Equal ("A6", valid.LabelLayout);

			// AR is not allowed with this size and basic service, and the single error message
			// quotes the offending code.
			ValidationResponse invalid = service.ValidateCombination (LabelSize.A6, BasicServiceCode.PRI, AdditionalServiceCode.AR);
			Assert.True (invalid.HasErrors ());
			Assert.Contains ("'AR'", invalid.GetErrors ().Single ().Message);
		}

		[Fact]
		public void TheCatalogueIsReadThroughTheService()
		{
			BarcodeService service = BarcodeStandIn.Service ();

			// Basic services carry their codes as a list, so PRZL joined with spaces gives PRI SP.
			// Additional services and delivery instructions carry a single code string.
			Assert.Contains (service.ReadServiceGroups (), (g) => g.ServiceGroupID == 1 && g.Description == "Colis");
			Assert.Contains (service.ReadBasicServices (1), (b) => string.Join (" ", b.PRZL) == "PRI SP");
			Assert.Contains (service.ReadAdditionalServices ("PRI"), (a) => a.PRZL == "SA");
			Assert.Contains (service.ReadDeliveryInstructions ("PRI"), (d) => d.PRZL == "ZAW3233");
			// With both codes given, only the layouts valid for PRI together with SP come back, in
			// the order A5 then A6. Without arguments every layout is listed, A7 included.
			Assert.Equal (new[] { "A5", "A6" }, service.ReadLabelLayouts ("PRI", "SP").Select ((l) => l.Layout));
			Assert.Equal (2, service.ReadLabelLayouts ().Single ((l) => l.Layout == "A7").MaxServices);

			// An error answer of the service becomes an exception with its errors.
			var error = Assert.Throws<BarcodeErrorException> (() => service.ReadBasicServices (99));
			// Group 99 is not in the catalogue, so the service answers with an error rather than
			// an empty list.
			Assert.Equal ("E1030", error.Errors.Single ().Code);
		}

		[Fact]
		public void ReadAllowedServicesByFrankingLicenseListsTheGroupsOfTheLicence()
		{
			BarcodeWebService client = BarcodeStandIn.Client ();

			var allowed = client.ReadAllowedServicesByFrankingLicense (BarcodeStandIn.Licence);
			// Groups come back in ascending id order, and each one lists its basic services with
			// their codes joined by spaces.
			Assert.Equal (new[] { 1, 2 }, allowed.Select ((a) => a.ServiceGroup.ServiceGroupID));
			Assert.Equal (new[] { "ECO", "PRI", "PRI SP" }, allowed[0].BasicServices.Select ((b) => string.Join (" ", b.PRZL)));

			// Here a refused licence throws. GenerateLabel of the same client instead hands a
			// service error back inside its response, as NotificationsTravelWithTheLabel shows.
			Assert.Throws<BarcodeErrorException> (() => client.ReadAllowedServicesByFrankingLicense ("11111111"));
		}

		[Fact]
		public void GenerateSingleBarcodesAndGenerateBarcodeReturnImages()
		{
			BarcodeWebService client = BarcodeStandIn.Client ();
			// Requests come from the client's Create methods. They then get the address and at
			// least one service code before they are sent.
			SingleBarcodesRequest request = client.CreateSingleBarcodesRequest ();
			request.Address = BarcodeStandIn.Recipient;
			request.AddServiceCode (BasicServiceCode.ECO);

			SingleBarcodesResponse response = client.GenerateSingleBarcodes (BarcodeStandIn.Sender, request);
			Assert.False (response.HasErrors ());
			Assert.Matches ("^[0-9]{18}$", response.Request.IdentCode);
			// One address with one basic service yields exactly one label image.
			BarcodeServiceTests.AssertPng (response.LabelBinaryData.Single ());

			IndividualBarcodeRequest barcodeRequest = client.CreateIndividualBarcodeRequest ();
			// The individual barcode needs no address, only a definition of type, file format and
			// resolution. The response echoes that definition back.
			barcodeRequest.Definition = new BarcodeDefinition { BarcodeType = BarcodeType.DATAMATRIX, ImageFileType = ImageFileType.PNG, ImageResolution = ImageResolution.DPI_300 };
			IndividualBarcodeResponse barcode = client.GenerateBarcode (barcodeRequest);
			Assert.False (barcode.HasErrors ());
			Assert.False (string.IsNullOrEmpty (barcode.DeliveryNoteRef));
			Assert.Equal (BarcodeType.DATAMATRIX, barcode.Definition.BarcodeType);
			BarcodeServiceTests.AssertPng (barcode.BarcodeData);
		}

		[Fact]
		public void GenerateSingleBarcodesPutsTheIdentCodeOnTheResponse()
		{
			BarcodeWebService client = BarcodeStandIn.Client ();
			SingleBarcodesRequest request = client.CreateSingleBarcodesRequest ();
			request.Address = BarcodeStandIn.Recipient;
			request.AddServiceCode (BasicServiceCode.ECO);

			SingleBarcodesResponse response = client.GenerateSingleBarcodes (BarcodeStandIn.Sender, request);
			// The response's own IdentCode must mirror the ident code stored on its request.
			Assert.Matches ("^[0-9]{18}$", response.IdentCode);
			Assert.Equal (response.Request.IdentCode, response.IdentCode);
		}

		[Fact]
		public void NotificationsTravelWithTheLabel()
		{
			BarcodeWebService client = BarcodeStandIn.Client ();
			BarcodeLabelRequest request = client.CreateLabelRequest ();
			request.Address = BarcodeStandIn.Recipient;
			request.AddServiceCode (BasicServiceCode.PRI);
			// The builder attaches an e-mail contact to a CODE_1 notification in German before it
			// is added to the request.
			request.AddNotificationService (new NotificationService.Builder (NotificationService.NotificationType.CODE_1, Language.de).email ("anna@example.ch").build ());
			Assert.False (client.GenerateLabel (BarcodeStandIn.Sender, request).HasErrors ());

			// The service checks the address it is given.
			request = client.CreateLabelRequest ();
			request.Address = BarcodeStandIn.Recipient;
			request.AddNotificationService (new NotificationService.Builder (NotificationService.NotificationType.CODE_1, Language.de).email ("anna").build ());
			// The client does not refuse a malformed e-mail. The service reports it as a single
			// error in the response, without throwing.
			Assert.Equal ("E2020", client.GenerateLabel (BarcodeStandIn.Sender, request).GetErrors ().Single ().Code);

			// Neither e-mail nor mobile: refused before any call.
			request.AddNotificationService (new NotificationService (NotificationService.NotificationType.CODE_2, Language.fr));
			// A notification made with the constructor has neither e-mail nor mobile, so the
			// client throws ArgumentException before sending. This happens even though the request
			// also still holds the earlier notification.
			Assert.Throws<ArgumentException> (() => client.GenerateLabel (BarcodeStandIn.Sender, request));
		}

		[Fact]
		public void TheClientRefusesALabelWithoutFrankingLicenceOrWithAnIncompleteAddress()
		{
			// Client(null) builds a client without a franking licence, and its GenerateLabel
			// refuses with InvalidOperationException.
			BarcodeWebService client = BarcodeStandIn.Client (null);
			Assert.Throws<InvalidOperationException> (() => client.GenerateLabel (BarcodeStandIn.Sender, client.CreateLabelRequest ()));

			client = BarcodeStandIn.Client ();
			BarcodeLabelRequest request = client.CreateLabelRequest ();
			request.Address = new RecipientAddress { City = "Bern" };
			var onlyCity = Assert.Throws<ArgumentException> (() => client.GenerateLabel (BarcodeStandIn.Sender, request));
			// The message lists the address fields, so the lone city shows up in it.
			Assert.Contains ("city='Bern'", onlyCity.Message);

			request.Address = new RecipientAddress { Name1 = "Muster", Street = "Weg 1", City = "Bern" };
			// Name, street and city without a postcode are still refused.
			Assert.Throws<ArgumentException> (() => client.GenerateLabel (BarcodeStandIn.Sender, request));
			request.Address = BarcodeStandIn.Recipient;
			// The sender is checked too: without Zip it is refused, although the recipient is
			// complete.
			Assert.Throws<ArgumentException> (() => client.GenerateLabel (new SenderAddress { Name1 = "Quanotra SA", Street = "Rue du Lac 1", City = "Lausanne" }, request));

			// A post office box stands for the street.
			request.Address = new RecipientAddress { Name1 = "Muster", POBox = "Postfach 12", Zip = "3000", City = "Bern" };
			Assert.False (client.GenerateLabel (BarcodeStandIn.Sender, request).HasErrors ());
		}

		/// <summary>
		/// Decodes the bytes with System.Drawing, then checks that the decoded format is PNG and
		/// that the image has a nonzero size. This tests the whole encoding, not just a byte
		/// prefix.
		/// </summary>
		private static void AssertPng(byte[] data)
		{
			using (var image = Image.FromStream (new MemoryStream (data)))
			{
				Assert.Equal (ImageFormat.Png.Guid, image.RawFormat.Guid);
				Assert.True (image.Width > 0 && image.Height > 0);
			}
		}
	}
}
