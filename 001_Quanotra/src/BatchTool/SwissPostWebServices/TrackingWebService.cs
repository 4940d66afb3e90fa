using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

using Quanotra.SwissPost.Tracking;
using Quanotra.SwissPost.Tracking.ServiceLanguages;

namespace Quanotra.BatchTool.SwissPostWebServices
{
	/// <summary>
	/// Cette classe englobe les appels <i>web service</i> à destination du service de
	/// pistage d'envois de la Poste Suisse. Elle se réfère à l'API:
	/// http://www.swisspost.ch/download/advanced-services/track-trace/2010_Track_Trace-Webservice_manual_FR.pdf
	/// </summary>
	internal class TrackingWebService
	{
		private TrackingService service;
		private string          username;
		private string          password;
		private Languages       language;
		private IDictionary<string, Shipment> packages;

		public TrackingWebService(string username, string password)
		{
			this.username = username;
			this.password = password;
			this.packages = new Dictionary<string, Shipment> ();
			this.language = Languages.Standard;
			// The service starts with Standard until SetDefaultLanguage is called.
			this.service  = new TrackingService (this.username, this.password, language);
		}

		/// <summary>
		/// Réglage de la langue par défaut pour messages retournés, si pas déjà présente ou pas
		/// supportée par les requêtes. Les valeurs autorisées sont "de", "fr", "en" et "it",
		/// toute autre valeur entraîne le reset à défaut "fr".
		/// </summary>
		/// <param name="language">Description of the parameter language.</param>
		public void SetDefaultLanguage(string language)
		{
			switch (language)
			{
				case "de":
					this.language = Languages.German;
					break;
				
				case "en":
					this.language = Languages.English;
					break;
				
				case "it":
					this.language = Languages.Italian;
					break;
				
				// "fr" and every unknown code both map to Standard, so no input is rejected.
				case "fr":  // passe-plat volontaire
				default:
					this.language = Languages.Standard;
					break;
			}

			// The new language is pushed to the service object; without this the setting would
			// only change the local field.
			this.service.Language = this.language;
		}

		/// <summary>
		/// D'abord, interroge le <i>web service</i> pour obtenir le double chiffre qu'il
		/// faudra ensuite passer en paramètre pour télécharger l'image. Ce double-chiffre
		/// (ImageID) a été extrait (renvoyé) et est contenu dans l'enregistrement «Id» qui
		/// encapsule l'image du colis dans les données de suivi (shipmentId). Ensuite enfin,
		/// en encapsulant le résultat de l'appel, le sauve dans un fichier.
		/// </summary>
		/// <returns><c>true</c> si la sauveagarde s'est bien effectuée, <c>false</c> en cas d'erreur.</returns>
		/// <param name="shipmentId">Description of the parameter shipmentId.</param>
		/// <param name="filename">Description of the parameter filename.</param>
		public bool SavePackageImage(string shipmentId, string filename)
		{
			// The first lookup of an id calls ShipmentsSearch and caches the result; later calls
			// for the same id reuse it, so data stays as first fetched for the lifetime of this
			// object.
			var shipment = this.GetCachedShipment (shipmentId);
			if (shipment == null)
			{
				return false;
			}

			// Only the first event carrying a package image is used; any later images are ignored.
			foreach (var ev in shipment.Events)
			{
				if (ev.PackageImage != null)
				{
					try
					{
						byte[] picture = this.service.GetShipmentImage (ev.PackageImage.Id);
						File.WriteAllBytes (filename, picture);
					}
					catch (Exception)
					{
						// Any failure, network or file write, is reported as false with no detail;
						// a partly written file may remain.
						return false;
					}

					// Returning inside the loop stops at the first image found; without it a later
					// event could overwrite the file.
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Voir les documentation de SavePackageImage
		/// </summary>
		/// <returns>Description of the return value.</returns>
		/// <param name="shipmentId">Description of the parameter shipmentId.</param>
		/// <param name="filename">Description of the parameter filename.</param>
		public bool SaveSignatureImage(string shipmentId, string filename)
		{
			var shipment = this.GetCachedShipment (shipmentId);
			if (shipment == null)
			{
				return false;
			}

			// Same rule as SavePackageImage: the first event with a signature wins.
			foreach (var ev in shipment.Events)
			{
				if (ev.SignatureImage != null)
				{
					try
					{
						byte[] picture = this.service.GetShipmentSignature (ev.SignatureImage);
						File.WriteAllBytes (filename, picture);
					}
					catch (Exception)
					{
						return false;
					}

					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Retourne le bon de livraison (PDF) sous forme de document PDF. L'identifiant a été
		/// donné en réponse dans l'objet Shipment au moment de la recherche de l'envoi.
		/// </summary>
		/// <returns>Description of the return value.</returns>
		/// <param name="shipmentId">Description of the parameter shipmentId.</param>
		/// <param name="filename">Description of the parameter filename.</param>
		public bool SaveTransportDocument(string shipmentId, string filename)
		{
			var shipment = this.GetCachedShipment (shipmentId);
			if (shipment == null)
			{
				return false;
			}

			try
			{
				// TransportDocumentId is passed as returned by the search; if the service rejects
				// it, the exception is turned into false.
				byte[] doc = this.service.GetTransportDocument (shipment.TransportDocumentId);
				File.WriteAllBytes (filename, doc);
			}
			catch (Exception)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Indique si une signature pour l'envoi spécifié est disponible.
		/// </summary>
		/// <returns>Description of the return value.</returns>
		/// <param name="shipmentId">Description of the parameter shipmentId.</param>
		public bool HasSignaturePicture(string shipmentId)
		{
			var shipment = this.GetCachedShipment (shipmentId);
			if (shipment == null) {
				return false;
			}
			
			foreach (var ev in shipment.Events)
			{
				if (ev.SignatureImage != null)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Indique si un image du colis pour l'envoi spécifié est disponible.
		/// </summary>
		/// <returns>Description of the return value.</returns>
		/// <param name="shipmentId">Description of the parameter shipmentId.</param>
		public bool HasPackagePicture(string shipmentId)
		{
			var shipment = this.GetCachedShipment(shipmentId);
			if (shipment == null)
			{
				return false;
			}

			foreach (var ev in shipment.Events)
			{
				if (ev.PackageImage != null)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Utile pour certain dump raw dans l'outil.
		/// </summary>
		/// <returns>Description of the return value.</returns>
		/// <param name="shipmentId">Description of the parameter shipmentId.</param>
		public Shipment GetRawShipment(string shipmentId)
		{
			return this.GetCachedShipment(shipmentId);
		}

		/// <summary>
		/// The cache never expires or evicts entries, and a null search result is stored too, so an
		/// id that returned null once keeps returning null without a new request.
		/// </summary>
		private Shipment GetCachedShipment(string shipmentId)
		{
			Shipment package;
			if (!this.packages.TryGetValue (shipmentId, out package))
			{
				package = this.service.ShipmentsSearch (shipmentId);
				// Add runs only after TryGetValue failed, so the key is never a duplicate here.
				this.packages.Add (shipmentId, package);
			}
			return package;
		}
	}
}
