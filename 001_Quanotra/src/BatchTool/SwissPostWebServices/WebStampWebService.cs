using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

using Quanotra.SwissPost.WebStamp;

namespace Quanotra.BatchTool.SwissPostWebServices
{
	internal class WebStampWebService
	{
		readonly List<string> licenceNumbers;
		readonly WebStampService service;

		// Les paramètres concernant l'attribution des timbres acquis à
		// une personne et à une adresse:
		OrderRequest orderRequest;
		Order order; // Contiendra la requête retournée en étiquettes affranchies.
		Address senderAddress;
		List<Address> recipientAddresses;

		public WebStampWebService(string applicationId, string userId, string password, string lang)
		{
			this.service = new WebStampService
			(
				applicationId, userId, password, WebStampWebService.ToServiceLanguage (lang), "wsws_soap_api_v3PortTest"
			);

			this.licenceNumbers = new List<string> ();
		}

		public void AddLicense(string licence)
		{
			this.licenceNumbers.Add (licence);
		}

		/// <summary>
		/// Must be called before any setter or Generate, because orderRequest and
		/// recipientAddresses are only created here.
		/// </summary>
		public void PrepareNewOrder ()
		{
			this.orderRequest = new OrderRequest ();
			this.order = null;

			// Les paramètres concernant l'attribution des timbres acquis à
			// une personne et à une adresse:
			this.senderAddress = null;
			this.recipientAddresses = new List<Address> ();
		}

		public void SetProductId(string id)
		{
			// Int32.Parse throws on a non-numeric or out-of-range string, leaving the request
			// unchanged.
			this.orderRequest.ProductId = Int32.Parse (id);
		}

		public void SetSingle ()
		{
			this.orderRequest.Single = true;
		}

		public void SetMultiple ()
		{
			this.orderRequest.Single = false;
		}

		public void SetFileType(string filetype)
		{
			this.orderRequest.FileType = WebStampWebService.ToServiceFileType (filetype);
		}

		public void SetQuantity(string quantity)
		{
			this.orderRequest.Quantity = Int32.Parse (quantity);
		}

		public void SetSenderAddress(string title, string firstName, string lastName, string street, string zip, string city)
		{
			this.senderAddress = new Address
			{
				Title = title,
				FirstName = firstName,
				LastName  = lastName,
				Street    = street,
				ZIP       = zip,
				City      = city
			};
		}

		public void AddRecipientAddress(string title, string firstName, string lastName, string street, string zip, string city)
		{
			this.recipientAddresses.Add
			(
				new Address
				{
					Title = title,
					FirstName = firstName,
					LastName  = lastName,
					Street    = street,
					ZIP       = zip,
					City      = city
				}
			);
		}

		/// <summary>
		/// Demande au <i>web service</i> de générer les étiquettes, avec la ou les adresses
		/// spécifiées par la méthode «AddRecipientAddress».
		/// </summary>
		public void Generate()
		{
			// Sender and recipients are copied into the request before any attempt, so every
			// licence try sends the same request.
			this.PrepareOrder ();
			
			// Licences are tried in the order they were added; the first one that succeeds ends
			// the loop.
			foreach (var number in this.licenceNumbers)
			{
				this.orderRequest.LicenceNumber = number;
				try
				{
					this.order = this.service.NewOrder (this.orderRequest);
					break;
				}
				catch (WebStampException e)
				{
					// Only error 2258 moves on to the next licence; any other service error stops
					// Generate and propagates.
					if (e.Code != 2258)
					{
						throw e;
					}
				}
			}

			// When no licence was added, or every one failed with 2258, the order is sent once
			// more without a licence; an error there propagates.
			if (this.order == null)
			{
				this.orderRequest.LicenceNumber = null;
				this.order = this.service.NewOrder (this.orderRequest);
			}
		}

		/// <summary>
		/// Sauve les timbres en mode fichier dans des fichiers nommés:
		///
		///    {folder}stamp-{order-id}-{stamp-id}
		///
		/// </summary>
		/// <param name="folder">Répertoire où stocker les fichiers.</param>
		public void SaveStamps(string folder = "./")
		{
			if (this.order == null)
			{
				return;
			}

			// A folder without a trailing separator gets a backslash, e.g. "out" becomes "out\".
			if (!folder.EndsWith ("/") && !folder.EndsWith ("\\"))
			{
				folder += "\\";
			}

			// When the order has combined print data, a single file stamps-{orderId}.pdf is
			// written and individual stamps are skipped.
			if (this.order.PrintData.Length > 0)
			{
				File.WriteAllBytes (string.Format ("{0}stamps-{1}.pdf", folder, this.order.OrderId), this.order.PrintData);
				return;
			}

			foreach (var stamp in this.order.Stamps)
			{
				// The extension is the FileType enum name, e.g. stamp-1234-5.Png.
				string filename = string.Format ("{0}stamp-{1}-{2}.{3}", folder, this.order.OrderId, stamp.StampId, this.orderRequest.FileType);
				if (this.orderRequest.FileType == FileType.PDF)
				{
					File.WriteAllBytes (filename, stamp.PrintData);
				}
				else
				{
					// Non-PDF stamps are decoded into an Image and saved through it.
					using (var img = WebStampWebService.BytesToImage (stamp.PrintData))
					{
						img.Save (filename);
					}
				}
			}
		}

		/// <summary>
		/// Si la commande a généré du PDF, sauve les documents avec addresses pour revendication
		/// en SAV (idéalement ~7 jours après expédition pour donner à La Poste le temps
		/// d'enregistrer l'envoi et terminer le bordereau de fin de journée).
		/// </summary>
		/// <param name="filename">Description of the parameter filename.</param>
		public void SaveDeliveryReceipt(string filename)
		{
			// Nothing is written when there is no order or the receipt is empty.
			if ((this.order == null) || (this.order.DeliveryReceipt.Length == 0))
			{
				return;
			}

			File.WriteAllBytes (filename, this.order.DeliveryReceipt);
		}

		/// <summary>
		/// Retourne le numéro de manifest attribué par le service web, par exemple:
		///
		///		import clr
		///		clr.AddReference("BatchTool")
		///		from Quanotra.BatchTool.SwissPostWebServices import WebStampWebService
		///		....
		///		ws = WebStampWebService(appId, user, pwd, 'fr')
		///		....
		///		ws.Generate()
		///		manifestId = ws.GetOrderId()
		///
		/// </summary>
		/// <returns>Description of the return value.</returns>
		public int GetOrderId()
		{
			// -1 signals that no order exists yet.
			if (this.order == null)
			{
				return -1;
			}

			return this.order.OrderId;
		}

		/// <summary>
		/// Retourne la liste des identifiants des étiquettes de la commande/manifest.
		/// </summary>
		/// <returns>Identifiants d'étiquettes (stamp ids).</returns>
		public List<int> GetStampIds()
		{
			if (this.order == null)
			{
				return null;
			}

			var stampIds = new List<int>();
			foreach (var stamp in this.order.Stamps)
			{
				stampIds.Add (stamp.StampId);
			}
			return stampIds;
		}

		/// <summary>
		/// Retourne une liste (dictionnaire qui se livre dans l'ordre d'insertion) de numéros étiquettes
		/// / numéros de tracking.
		/// </summary>
		/// <returns>Dictionnaire d'étiquettes, numéro (stamp ids), numéro de suivi.</returns>
		public Dictionary<int, string> GetTrackingNumbers()
		{
			if (this.order == null)
			{
				return null;
			}

			var trackingNumbers = new Dictionary<int, string> ();
			foreach (var stamp in this.order.Stamps)
			{
				// Add throws if two stamps share a StampId.
				trackingNumbers.Add (stamp.StampId, stamp.TrackingNumber);
			}
			return trackingNumbers;
		}

		/// <summary>
		/// Sert à pour revendiquer concernant une référence commande déjà partie à La Poste.
		/// </summary>
		public void CopyOrderById(string id)
		{
			order = service.CopyOrderById (Int32.Parse (id));
		}

		public void GetProducts(string filename)
		{
			var list = service.GetSortedProducts ();
			using (StreamWriter writer = new StreamWriter (filename))
			{
				foreach (var categoryEntry in list)
				{
					writer.WriteLine ("Catégorie: {0}", categoryEntry.Key);
					foreach (var deliveryEntry in categoryEntry.Value)
					{
						writer.WriteLine ("  Delivery: {0}", deliveryEntry.Key);
						foreach (var product in deliveryEntry.Value)
						{
							writer.WriteLine ("    {0}, CHF {1}, {2}", product.Number, product.Price.ToString ("00.00"), product.Name);
						}
						writer.WriteLine ();
					}
					writer.WriteLine ();
					writer.WriteLine ();
				}
				writer.Close ();
			}
		}

		/// <summary>
		/// Réédite une étiquette (sous comme une version PDF) demandée par son identifiant
		/// (SAV autre que revendication).
		/// </summary>
		/// <param name="orderId">Description of the parameter orderId.</param>
		/// <param name="stampId">Description of the parameter stampId.</param>
		public void GetOldStamps(string orderId, string stampId)
		{
			try
			{
				int orderNumber = Int32.Parse (orderId);
				int stampNumber = Int32.Parse (stampId);
				this.order = this.service.PreviousOrder (orderNumber, stampNumber);
			}
			catch
			{
				this.order = null;
			}

		}

		private void PrepareOrder()
		{
			if (this.senderAddress != null)
			{
				this.orderRequest.Sender = this.senderAddress;

				// Le champ d'impression est réglé pour authorisé l'impression de l'adresse de l'envoyeur!
				this.orderRequest.PrintZone = PrintZone.Sender;
			}

			// With no recipients added, the request keeps whatever Addresses it already had.
			if (this.recipientAddresses.Count > 0)
			{
				this.orderRequest.Addresses = recipientAddresses;
			}
		}

		private static ServiceLanguage ToServiceLanguage(string lang)
		{
			switch (lang)
			{
				case "de":
					return ServiceLanguage.De;

				case "it":
					return ServiceLanguage.It;
					
				case "fr":  // passe-plat volontaire
				default:
					return ServiceLanguage.Fr;
			}
		}

		/// <summary>
		/// Any value other than "bmp", "gif" or "png", including null, falls back to PDF.
		/// </summary>
		private static FileType ToServiceFileType(string filetype)
		{
			switch (filetype)
			{
				case "bmp":
					return FileType.Bmp;

				case "gif":
					return FileType.Gif;

				case "png":
					return FileType.Png;
			}

			return FileType.PDF;  // Valeur par défaut
		}

		private static Image BytesToImage(Byte[] bytes)
		{
			// GDI+ reads the stream for the life of the image, so it stays open, read from its start.
			MemoryStream ms = new MemoryStream (bytes, 0, bytes.Length);
			ms.Write (bytes, 0, bytes.Length);
			ms.Position = 0;
			return Image.FromStream (ms);
		}
	}
}
