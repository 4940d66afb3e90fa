// Part of the stand-in for the Swiss Post barcode SOAP web service: the ten operations that 011
// EvnoRix.WebServiceBarcode.Client calls. Each reads its body element and computes its answer from it
// and the catalogue.
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using ZXing;

namespace SwissPostBarcodeService
{
	public class BarcodeOperations
	{
		private static readonly XNamespace T = "https://wsbc.post.ch/wsbc/barcode/v2_4/types";

		private readonly Catalogue catalogue;
		private int deliveryNotes;

		public BarcodeOperations(Catalogue catalogue)
		{
			this.catalogue = catalogue;
		}

		public XElement Execute(XElement request)
		{
			if (request.Name.Namespace != BarcodeOperations.T)
			{
				throw new SoapFaultException ("Unknown body element " + request.Name + ".");
			}
			switch (request.Name.LocalName)
			{
				case "GenerateLabel":
					return this.GenerateLabel (request);
				case "GenerateSingleBarcodes":
					return this.GenerateSingleBarcodes (request);
				case "GenerateBarcode":
					return this.GenerateBarcode (request);
				case "ValidateCombination":
					return this.ValidateCombination (request);
				case "ReadServiceGroups":
					return BarcodeOperations.Read (request, this.catalogue.Groups.Select (BarcodeOperations.Group));
				case "ReadBasicServices":
					return this.ReadBasicServices (request);
				case "ReadAdditionalServices":
					return this.ReadServiceCodes (request, "AdditionalService", (b) => b.Additional);
				case "ReadDeliveryInstructions":
					return this.ReadServiceCodes (request, "DeliveryInstructions", (b) => b.Delivery);
				case "ReadLabelLayouts":
					return this.ReadLabelLayouts (request);
				case "ReadAllowedServicesByFrankingLicense":
					return this.ReadAllowedServices (request);
				default:
					throw new SoapFaultException ("Unknown operation " + request.Name.LocalName + ".");
			}
		}

		private XElement GenerateLabel(XElement request)
		{
			XElement envelope = request.Element (T + "Envelope");
			XElement definition = envelope.Element (T + "LabelDefinition");
			XElement fileInfos = envelope.Element (T + "FileInfos");
			string layoutName = BarcodeOperations.Text (definition, "LabelLayout");
			string fileType = BarcodeOperations.Text (definition, "ImageFileType");
			int resolution = (int?) definition.Element (T + "ImageResolution") ?? 300;
			string printAddresses = BarcodeOperations.Text (definition, "PrintAddresses") ?? "RecipientAndCustomer";
			string licence = BarcodeOperations.Text (fileInfos, "FrankingLicense");
			XElement customer = fileInfos.Element (T + "Customer");
			Catalogue.Layout layout = this.catalogue.FindLayout (layoutName);
			XElement sending = envelope.Element (T + "Data").Element (T + "Provider").Element (T + "Sending");

			var items = new List<XElement> ();
			foreach (XElement item in sending.Elements (T + "Item"))
			{
				var errors = new List<Message> ();
				var warnings = new List<Message> ();
				XElement attributes = item.Element (T + "Attributes");
				string[] codes = BarcodeOperations.Texts (attributes, "PRZL");
				string freeText = BarcodeOperations.Text (attributes, "FreeText");
				this.CheckItem (licence, customer, item, codes, layoutName ?? "", fileType, errors);
				if (layout != null && !layout.FreeText && !string.IsNullOrEmpty (freeText))
				{
					warnings.Add (new Message ("W1000", "The label layout '" + layout.Name + "' prints no free text."));
				}
				XElement label = null;
				string identCode = null;
				if (errors.Count == 0)
				{
					identCode = BarcodeOperations.IdentCode (licence, item);
					var senderLines = printAddresses == "RecipientAndCustomer" ? BarcodeOperations.SenderLines (customer) : new List<string> ();
					var recipientLines = printAddresses != "None" ? BarcodeOperations.RecipientLines (item.Element (T + "Recipient")) : new List<string> ();
					byte[] image = Renderer.Label (layout, resolution, Renderer.Format (fileType), senderLines, recipientLines, codes,
						layout.FreeText ? freeText : null, identCode);
					label = new XElement (T + "Label", Convert.ToBase64String (image));
				}
				items.Add (new XElement (T + "Item",
					new XElement (T + "ItemID", BarcodeOperations.Text (item, "ItemID")),
					BarcodeOperations.Optional ("IdentCode", identCode),
					label,
					BarcodeOperations.Messages ("Errors", "Error", errors),
					BarcodeOperations.Messages ("Warnings", "Warning", warnings)));
			}

			return new XElement (T + "GenerateLabelResponse",
				new XElement (T + "Envelope",
					new XElement (T + "LabelDefinition",
						BarcodeOperations.Optional ("LabelLayout", layoutName),
						new XElement (T + "PrintAddresses", printAddresses),
						BarcodeOperations.Optional ("ImageFileType", fileType),
						new XElement (T + "ImageResolution", resolution),
						new XElement (T + "ColorPrintRequired", false)),
					BarcodeOperations.Data (sending, items)));
		}

		private XElement GenerateSingleBarcodes(XElement request)
		{
			XElement envelope = request.Element (T + "Envelope");
			XElement definition = envelope.Element (T + "BarcodeDefinition");
			XElement fileInfos = envelope.Element (T + "FileInfos");
			string fileType = BarcodeOperations.Text (definition, "ImageFileType");
			int resolution = (int?) definition.Element (T + "ImageResolution") ?? 300;
			string licence = BarcodeOperations.Text (fileInfos, "FrankingLicense");
			XElement customer = fileInfos.Element (T + "Customer");
			XElement sending = envelope.Element (T + "Data").Element (T + "Provider").Element (T + "Sending");

			var items = new List<XElement> ();
			foreach (XElement item in sending.Elements (T + "Item"))
			{
				var errors = new List<Message> ();
				string[] codes = BarcodeOperations.Texts (item.Element (T + "Attributes"), "PRZL");
				this.CheckItem (licence, customer, item, codes, null, fileType, errors);
				XElement barcodes = null;
				string identCode = null;
				if (errors.Count == 0)
				{
					identCode = BarcodeOperations.IdentCode (licence, item);
					byte[] image = Renderer.Barcode (BarcodeFormat.CODE_128, identCode, resolution, Renderer.Format (fileType));
					barcodes = new XElement (T + "Barcodes", new XElement (T + "Barcode", Convert.ToBase64String (image)));
				}
				items.Add (new XElement (T + "Item",
					new XElement (T + "ItemID", BarcodeOperations.Text (item, "ItemID")),
					BarcodeOperations.Optional ("IdentCode", identCode),
					barcodes,
					BarcodeOperations.Messages ("Errors", "Error", errors)));
			}

			return new XElement (T + "GenerateSingleBarcodesResponse",
				new XElement (T + "Envelope",
					new XElement (T + "BarcodeDefinition",
						BarcodeOperations.Optional ("ImageFileType", fileType),
						new XElement (T + "ImageResolution", resolution),
						new XElement (T + "ColorPrintRequired", false)),
					BarcodeOperations.Data (sending, items)));
		}

		/// <summary>
		/// Renders a new delivery note reference (the date and a running number of this server) in
		/// the requested barcode type.
		/// </summary>
		private XElement GenerateBarcode(XElement request)
		{
			XElement definition = request.Element (T + "BarcodeDefinition");
			string type = BarcodeOperations.Text (definition, "BarcodeType");
			string fileType = BarcodeOperations.Text (definition, "ImageFileType");
			int resolution = (int?) definition.Element (T + "ImageResolution") ?? 300;
			var errors = new List<Message> ();
			BarcodeOperations.CheckFileType (fileType, errors);
			BarcodeFormat format = BarcodeFormat.CODE_128;
			if (type == "DATAMATRIX")
			{
				format = BarcodeFormat.DATA_MATRIX;
			}
			else if (type != "CODE128")
			{
				errors.Add (new Message ("E1021", "Unknown barcode type '" + type + "'."));
			}
			string deliveryNoteRef = DateTime.Today.ToString ("yyMMdd") + Interlocked.Increment (ref this.deliveryNotes).ToString ("D6");
			XElement barcode = null;
			if (errors.Count == 0)
			{
				barcode = new XElement (T + "Barcode", Convert.ToBase64String (Renderer.Barcode (format, deliveryNoteRef, resolution, Renderer.Format (fileType))));
			}
			return new XElement (T + "GenerateBarcodeResponse",
				new XElement (T + "Data",
					barcode,
					new XElement (T + "DeliveryNoteRef", deliveryNoteRef),
					new XElement (definition),
					new XElement (T + "ColorPrintRequired", false),
					BarcodeOperations.Messages ("Errors", "Error", errors)));
		}

		private XElement ValidateCombination(XElement request)
		{
			XElement envelope = request.Element (T + "Envelope");
			string layoutName = BarcodeOperations.Text (envelope.Element (T + "LabelDefinition"), "LabelLayout");
			var items = new List<XElement> ();
			foreach (XElement item in envelope.Element (T + "Data").Element (T + "Provider").Element (T + "Sending").Elements (T + "Item"))
			{
				var errors = new List<Message> ();
				this.CheckCombination (BarcodeOperations.Texts (item.Element (T + "Attributes"), "PRZL"), layoutName, true, errors);
				items.Add (new XElement (T + "Item",
					new XElement (T + "ItemID", BarcodeOperations.Text (item, "ItemID")),
					BarcodeOperations.Messages ("Errors", "Error", errors)));
			}
			return new XElement (T + "ValidateCombinationResponse",
				new XElement (T + "Envelope",
					new XElement (T + "LabelDefinition", BarcodeOperations.Optional ("LabelLayout", layoutName)),
					new XElement (T + "Data", new XElement (T + "Provider", new XElement (T + "Sending", items)))));
		}

		private XElement ReadBasicServices(XElement request)
		{
			int id = (int) request.Element (T + "ServiceGroupID");
			Catalogue.Group group = this.catalogue.Groups.FirstOrDefault ((g) => g.Id == id);
			if (group == null)
			{
				return BarcodeOperations.ReadError (request, "E1030", "Unknown service group " + id + ".");
			}
			return BarcodeOperations.Read (request, group.BasicServices.Select (BarcodeOperations.Basic));
		}

		private XElement ReadServiceCodes(XElement request, string element, Func<Catalogue.BasicService, List<Catalogue.ServiceCode>> codes)
		{
			string[] przl = BarcodeOperations.Texts (request, "PRZL");
			Catalogue.BasicService basic = this.catalogue.FindBasicService (przl);
			if (basic == null)
			{
				return BarcodeOperations.ReadError (request, "E1031", "No basic service has the codes '" + string.Join (" ", przl) + "'.");
			}
			return BarcodeOperations.Read (request, codes (basic).Select ((c) => new XElement (T + element,
				new XElement (T + "PRZL", c.Code),
				new XElement (T + "Description", c.Description))));
		}

		/// <summary>
		/// All layouts without codes, else the layouts of the basic service with these codes.
		/// </summary>
		private XElement ReadLabelLayouts(XElement request)
		{
			string[] przl = BarcodeOperations.Texts (request, "PRZL");
			IEnumerable<Catalogue.Layout> layouts = this.catalogue.Layouts;
			if (przl.Length > 0)
			{
				Catalogue.BasicService basic = this.catalogue.FindBasicService (przl);
				if (basic == null)
				{
					return BarcodeOperations.ReadError (request, "E1031", "No basic service has the codes '" + string.Join (" ", przl) + "'.");
				}
				layouts = layouts.Where ((l) => basic.Layouts.Contains (l.Name));
			}
			return BarcodeOperations.Read (request, layouts.Select ((l) => new XElement (T + "LabelLayout",
				new XElement (T + "LabelLayout", l.Name),
				new XElement (T + "MaxServices", l.MaxServices),
				new XElement (T + "MaxDeliveryInstructions", l.MaxDeliveryInstructions),
				new XElement (T + "FreeTextAllowed", l.FreeText))));
		}

		private XElement ReadAllowedServices(XElement request)
		{
			string licence = BarcodeOperations.Text (request, "FrankingLicense") ?? "";
			int[] groups;
			if (!this.catalogue.Licences.TryGetValue (licence, out groups))
			{
				return BarcodeOperations.ReadError (request, "E2001", "Unknown franking licence '" + licence + "'.");
			}
			return BarcodeOperations.Read (request, this.catalogue.Groups.Where ((g) => groups.Contains (g.Id)).Select ((g) => new XElement (T + "ServiceGroups",
				BarcodeOperations.Group (g),
				g.BasicServices.Select (BarcodeOperations.Basic))));
		}

		/// <summary>
		/// The checks of an item to be franked: the franking licence, the sender's and recipient's
		/// addresses, the service combination and the image file type.
		/// </summary>
		private void CheckItem(string licence, XElement customer, XElement item, string[] codes, string layoutName, string fileType, List<Message> errors)
		{
			Catalogue.BasicService basic = this.CheckCombination (codes, layoutName, layoutName != null, errors);
			int[] groups;
			if (string.IsNullOrEmpty (licence))
			{
				errors.Add (new Message ("E2000", "The franking licence is missing."));
			}
			else if (!this.catalogue.Licences.TryGetValue (licence, out groups))
			{
				errors.Add (new Message ("E2001", "Unknown franking licence '" + licence + "'."));
			}
			else if (basic != null && !groups.Contains (basic.Group.Id))
			{
				errors.Add (new Message ("E2002", "The basic service '" + string.Join (" ", basic.Codes) + "' is not allowed for the franking licence '" + licence + "'."));
			}
			BarcodeOperations.CheckAddress ("sender", customer, errors);
			BarcodeOperations.CheckAddress ("recipient", item.Element (T + "Recipient"), errors);
			BarcodeOperations.CheckFileType (fileType, errors);
			foreach (XElement notification in item.Elements (T + "Notification"))
			{
				BarcodeOperations.CheckNotification (notification, errors);
			}
		}

		/// <summary>
		/// An EMAIL notification needs an e-mail address, an SMS one a mobile number.
		/// </summary>
		private static void CheckNotification(XElement notification, List<Message> errors)
		{
			string type = BarcodeOperations.Text (notification, "Type");
			XElement communication = notification.Element (T + "Communication");
			string email = BarcodeOperations.Text (communication, "Email");
			string mobile = BarcodeOperations.Text (communication, "Mobile");
			if (type == "EMAIL" && (email == null || email.IndexOf ('@') < 1))
			{
				errors.Add (new Message ("E2020", "The notification needs a valid e-mail address, not '" + email + "'."));
			}
			else if (type == "SMS" && (string.IsNullOrEmpty (mobile) || !mobile.TrimStart ('+').All ((c) => char.IsDigit (c) || c == ' ')))
			{
				errors.Add (new Message ("E2021", "The notification needs a valid mobile number, not '" + mobile + "'."));
			}
		}

		/// <summary>
		/// Checks that every code is in the catalogue, that the codes hold a basic service (the one
		/// with the most codes) and that every other code is allowed with it; with a layout, also that
		/// the basic service has it and that its limits hold.
		/// </summary>
		private Catalogue.BasicService CheckCombination(string[] codes, string layoutName, bool checkLayout, List<Message> errors)
		{
			var comparer = StringComparer.OrdinalIgnoreCase;
			codes = codes.Distinct (comparer).ToArray ();
			foreach (string code in codes.Where ((c) => !this.catalogue.IsKnownCode (c)))
			{
				errors.Add (new Message ("E1000", "Unknown service code '" + code + "'."));
			}
			Catalogue.BasicService basic = this.catalogue.BasicServices
				.Where ((b) => b.Codes.All ((c) => codes.Contains (c, comparer)))
				.OrderByDescending ((b) => b.Codes.Length)
				.FirstOrDefault ();
			int additional = 0;
			int delivery = 0;
			if (basic == null)
			{
				errors.Add (new Message ("E1001", "The combination '" + string.Join (" ", codes) + "' has no basic service."));
			}
			else
			{
				foreach (string code in codes.Where ((c) => !basic.Codes.Contains (c, comparer) && this.catalogue.IsKnownCode (c)))
				{
					if (basic.Additional.Any ((s) => comparer.Equals (s.Code, code)))
					{
						additional++;
					}
					else if (basic.Delivery.Any ((s) => comparer.Equals (s.Code, code)))
					{
						delivery++;
					}
					else
					{
						errors.Add (new Message ("E1002", "The service code '" + code + "' is not allowed with the basic service '" + string.Join (" ", basic.Codes) + "'."));
					}
				}
			}
			if (!checkLayout)
			{
				return basic;
			}
			Catalogue.Layout layout = this.catalogue.FindLayout (layoutName);
			if (layout == null)
			{
				errors.Add (new Message ("E1003", "Unknown label layout '" + layoutName + "'."));
			}
			else if (basic != null)
			{
				if (!basic.Layouts.Contains (layout.Name))
				{
					errors.Add (new Message ("E1004", "The label layout '" + layout.Name + "' is not available for the basic service '" + string.Join (" ", basic.Codes) + "'."));
				}
				if (additional > layout.MaxServices)
				{
					errors.Add (new Message ("E1005", "The label layout '" + layout.Name + "' takes at most " + layout.MaxServices + " additional services."));
				}
				if (delivery > layout.MaxDeliveryInstructions)
				{
					errors.Add (new Message ("E1006", "The label layout '" + layout.Name + "' takes at most " + layout.MaxDeliveryInstructions + " delivery instructions."));
				}
			}
			return basic;
		}

		private static void CheckAddress(string who, XElement address, List<Message> errors)
		{
			var missing = new List<string> ();
			foreach (string field in new[] { "Name1", "ZIP", "City" })
			{
				if (string.IsNullOrEmpty (BarcodeOperations.Text (address, field)))
				{
					missing.Add (field);
				}
			}
			if (string.IsNullOrEmpty (BarcodeOperations.Text (address, "Street")) && string.IsNullOrEmpty (BarcodeOperations.Text (address, "POBox")))
			{
				missing.Add ("Street or POBox");
			}
			if (missing.Count > 0)
			{
				errors.Add (new Message ("E2010", "The " + who + " address lacks " + string.Join (", ", missing) + "."));
			}
		}

		private static void CheckFileType(string fileType, List<Message> errors)
		{
			if (Renderer.Format (fileType) == null)
			{
				errors.Add (new Message ("E1020", "The image file type '" + fileType + "' is not supported."));
			}
		}

		/// <summary>
		/// The item's own 18-digit ident code, else "99", the last 8 digits of the franking licence
		/// and 8 digits of the item ID (its number, or a hash of it when it is no number).
		/// </summary>
		private static string IdentCode(string licence, XElement item)
		{
			string given = BarcodeOperations.Text (item, "IdentCode");
			if (given != null && given.Length == 18 && given.All (char.IsDigit))
			{
				return given;
			}
			string digits = new string (licence.Where (char.IsDigit).ToArray ()).PadLeft (8, '0');
			string itemId = BarcodeOperations.Text (item, "ItemID") ?? "";
			long number;
			if (!long.TryParse (itemId, out number))
			{
				number = itemId.Aggregate (17L, (hash, c) => (hash * 31 + c) % 100000000L);
			}
			return "99" + digits.Substring (digits.Length - 8) + (number % 100000000L).ToString ("D8");
		}

		private static List<string> SenderLines(XElement customer)
		{
			return BarcodeOperations.Lines (customer, "Name1", "Name2", "Street", "POBox", "ZIP City");
		}

		private static List<string> RecipientLines(XElement recipient)
		{
			string[] labelLines = BarcodeOperations.Texts (recipient.Element (T + "LabelAddress"), "LabelLine");
			if (labelLines.Length > 0)
			{
				return labelLines.ToList ();
			}
			return BarcodeOperations.Lines (recipient, "Title", "FirstName Name1", "Name2", "Name3", "AddressSuffix", "Street HouseNo", "POBox", "ZIP City");
		}

		/// <summary>
		/// One line for each group of fields that has a value, the fields of a group joined by spaces.
		/// </summary>
		private static List<string> Lines(XElement address, params string[] groups)
		{
			var lines = new List<string> ();
			foreach (string group in groups)
			{
				string line = string.Join (" ", group.Split (' ').Select ((f) => BarcodeOperations.Text (address, f)).Where ((v) => !string.IsNullOrEmpty (v)));
				if (line.Length > 0)
				{
					lines.Add (line);
				}
			}
			return lines;
		}

		private static XElement Group(Catalogue.Group group)
		{
			return new XElement (T + "ServiceGroup",
				new XElement (T + "ServiceGroupID", group.Id),
				new XElement (T + "Description", group.Description));
		}

		private static XElement Basic(Catalogue.BasicService basic)
		{
			return new XElement (T + "BasicService",
				basic.Codes.Select ((c) => new XElement (T + "PRZL", c)),
				new XElement (T + "Description", basic.Description));
		}

		private static XElement Read(XElement request, IEnumerable<XElement> items)
		{
			return new XElement (T + (request.Name.LocalName + "Response"), items);
		}

		private static XElement ReadError(XElement request, string code, string message)
		{
			return BarcodeOperations.Read (request, new[] { BarcodeOperations.Messages ("Errors", "Error", new List<Message> { new Message (code, message) }) });
		}

		private static XElement Data(XElement sending, List<XElement> items)
		{
			return new XElement (T + "Data", new XElement (T + "Provider", new XElement (T + "Sending",
				BarcodeOperations.Optional ("SendingID", BarcodeOperations.Text (sending, "SendingID")),
				items)));
		}

		private static XElement Messages(string name, string itemName, List<Message> messages)
		{
			if (messages.Count == 0)
			{
				return null;
			}
			return new XElement (T + name, messages.Select ((m) => new XElement (T + itemName,
				new XElement (T + "Code", m.Code),
				new XElement (T + "Message", m.Text))));
		}

		private static XElement Optional(string name, string value)
		{
			return value == null ? null : new XElement (T + name, value);
		}

		private static string Text(XElement parent, string name)
		{
			XElement element = parent == null ? null : parent.Element (T + name);
			return element == null ? null : element.Value;
		}

		private static string[] Texts(XElement parent, string name)
		{
			return parent == null ? new string[0] : parent.Elements (T + name).Select ((e) => e.Value).ToArray ();
		}

		private class Message
		{
			public Message(string code, string text)
			{
				this.Code = code;
				this.Text = text;
			}

			public string Code;
			public string Text;
		}
	}
}
