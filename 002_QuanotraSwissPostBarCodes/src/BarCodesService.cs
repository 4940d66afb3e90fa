using System;
using System.Collections.Generic;
using System.Linq;
using Quanotra.SwissPost.BarCodes.PostBarCodeService;

namespace Quanotra.SwissPost.BarCodes
{
	public class BarCodesService
	{
		private BarcodePortTypeClient webserviceClient;
		private Language defaultLanguage;
		private string frankingLicence;
		private bool ppFranking;
		private GenerateLabelEnvelopeFileInfosCustomer customer;
		private int labelImageResolution;
		private PrintAddressesType printAddressType;

		/// <summary>
		/// Address printing defaults to recipient and customer, and image resolution to
		/// ThreeHundred; both can be changed afterwards with their setters.
		/// </summary>
		public BarCodesService(string username, string password, Languages language, string frankingLicence, Customer customer, bool usePP = false)
		{
			// SetCustomer dereferences its argument, so a null customer throws here.
			SetDefaultLanguage(language);
			SetFrankingLicence(frankingLicence);
			SetCustomer(customer);
			SetPPFranking(usePP);
            SetPrintAddressType(PostBarCodeService.PrintAddressesType.RecipientAndCustomer);
			SetLabelImageResolution(Quanotra.SwissPost.BarCodes.LabelImageResolution.ThreeHundred);

			// The client reads its endpoint and binding from the application configuration; only
			// credentials are set in code.
			webserviceClient = new BarcodePortTypeClient();
			webserviceClient.ClientCredentials.UserName.UserName = username;
			webserviceClient.ClientCredentials.UserName.Password = password;
		}

		public int LabelImageResolution
		{
			get
			{
				return this.labelImageResolution;
			}
		}

		public void SetPrintAddressType(PrintAddressesType printAddressType)
		{
			this.printAddressType = printAddressType;
		}
		public void SetDefaultLanguage(Languages value)
		{
			// Unknown values fall through to French along with fr.
			switch (value)
			{
				case Languages.en:
					this.defaultLanguage = Language.en;
					break;
				case Languages.de:
					this.defaultLanguage = Language.de;
					break;
				case Languages.it:
					this.defaultLanguage = Language.it;
					break;
				default:
				case Languages.fr:
					this.defaultLanguage = Language.fr;
					break;
			}
		}
		public void SetFrankingLicence(string value)
		{
			this.frankingLicence = value;
		}
		public void SetPPFranking(bool ppFranking)
		{
			this.ppFranking = ppFranking;
		}
		public void SetCustomer(Customer value)
		{
			// Copies the fields now, so later edits to the Customer passed in are not sent.
			this.customer = new GenerateLabelEnvelopeFileInfosCustomer()
			{
				CUS_City = value.City,
				CUS_Country = value.Country,
				CUS_DomicilePostOffice = value.DomicilePostOffice,
				CUS_Name1 = value.Name1,
				CUS_Name2 = value.Name2,
				CUS_POBox = value.POBox,
				CUS_Street = value.Street,
				CUS_ZIP = value.ZIP,
				CUS_Logo = value.Logo,
				CUS_LogoFormat = value.LogoFormat,
			};
		}
		public void SetLabelImageResolution(LabelImageResolution value)
		{
			// Stores the enum's numeric value, which is sent as the image resolution.
			this.labelImageResolution = (int)value;
		}

		/// <summary>
		/// Retrieves basic services based on given parameter (meaning, mosty the label related to a type of normal mail)
		/// </summary>
		/// <param name="service"></param>
		/// <returns></returns>
		public BasicService[] ReadBasicServices(ServiceGroupID service)
		{
			var request = new ReadBasicServices()
			{
				Language = defaultLanguage,
				ServiceGroupID = (int)service
			};

			ReadBasicServicesResponse response = null;
			// Any transport or service fault reaches the caller, as in the other Read methods.
			try
			{
				response = webserviceClient.ReadBasicServices(request);
			}
			catch
			{
				throw;
			}


			if (response.Items.Length == 0)
			{
				return new BasicService[] { };
			}

			// The response mixes result and error item types, so the first item decides how the
			// whole array is read.
			if (response.Items[0] is ReadBasicServicesResponseBasicService)
			{
				var basicServices = new BasicService[response.Items.Length];
				for (int i = 0; i < basicServices.Length; i++)
				{
					var item = (ReadBasicServicesResponseBasicService)response.Items[i];
					basicServices[i] = new BasicService()
					{
						Prestations = item.PRZL,
						Description = item.Description
					};
				}
				return basicServices;
			}

			if (response.Items[0] is ErrorsType)
			{
				// Only the first error is raised; any further ones are dropped.
				throw new ServiceError(((ErrorsType)response.Items[0]).Error[0]);
			}

			return new BasicService[] { };
		}

		/// <summary>
		/// Retrieves additional services based on given list of PRZL parameters (meaning, mosty the label related to a type of normal mail)
		/// </summary>
		/// <param name="przl"></param>
		/// <returns></returns>
		public PrestationResponse[] ReadAdditionalServices(params PrestationRequest[] przl)
		{
			var request = new ReadAdditionalServices()
			{
				Language = defaultLanguage,
				PRZL = PrestationRequest.PrestationsToString(przl)
			};

			ReadAdditionalServicesResponse response = webserviceClient.ReadAdditionalServices(request);

			if (response.Items == null || response.Items.Length == 0)
				return new PrestationResponse[] { };

			if (response.Items[0] is ReadAdditionalServicesResponseAdditionalService)
			{
				// returns PrestationResponse[] 
				return PrestationResponse.createArray(response.Items.Select(item => (ReadAdditionalServicesResponseAdditionalService)item).ToArray());
			}

			if (response.Items[0] is ErrorsType)
			{
				throw new ServiceError(((ErrorsType)response.Items[0]).Error[0]);
			}

			return new PrestationResponse[] { };
		}

		/// <summary>
		/// Retrieves the list of services groups, in other words: different service categories
		/// </summary>
		/// <returns></returns>
		public ServiceGroup[] ReadServiceGroups()
		{
			var request = new ReadServiceGroups()
			{
				Item = defaultLanguage
			};

			ReadServiceGroupsResponse response = webserviceClient.ReadServiceGroups(request);

			// Items is read without a null check here, so a null Items throws
			// NullReferenceException.
			if (response.Items.Length == 0)
				return new ServiceGroup[] { };

			if (response.Items[0] is ReadServiceGroupsResponseServiceGroup)
			{
				var result = new ServiceGroup[response.Items.Length];
				for (int i = 0; i < result.Length; i++)
				{
					var item = (ReadServiceGroupsResponseServiceGroup)response.Items[i];
					result[i] = new ServiceGroup()
					{
						Id = (ServiceGroupID)item.ServiceGroupID,
						Description = item.Description
					};
				}
				return result;
			}

			if (response.Items[0] is ErrorsType)
			{
				throw new ServiceError(((ErrorsType)response.Items[0]).Error[0]);
			}

			return new ServiceGroup[] { };
		}

		/// <summary>
		/// Layouts are an attribute of the sticker to be created. This retrieves the details about the possibilities
		/// based on a specific service type.
		/// </summary>
		/// <param name="service"></param>
		/// <returns></returns>
		public LabelLayout[] ReadLabelLayouts(ServiceGroupID service)
		{
			var request = new ReadLabelLayouts()
			{
				Language = defaultLanguage,
				ServiceGroupID = (int)service
			};

			ReadLabelLayoutsResponse response = webserviceClient.ReadLabelLayouts(request);

			if (response.Items.Length == 0)
				return new LabelLayout[] { };

			if (response.Items[0] is ReadLabelLayoutsResponseLabelLayout)
			{
				var result = new LabelLayout[response.Items.Length];
				for (int i = 0; i < result.Length; i++)
				{
					ReadLabelLayoutsResponseLabelLayout item = (ReadLabelLayoutsResponseLabelLayout)response.Items[i];
					result[i] = new LabelLayout()
					{
						FreeTextAllowed = item.FreeTextAllowed,
						MaxServices = item.MaxServices,
						MaxDeliveryInstructions = item.MaxDeliveryInstructions,
					};
					// Unrecognized layout codes leave Size at its enum default.
					switch (item.LabelLayout)
					{
						case "A5":
							result[i].Size = LabelSize.A5;
							break;
						case "A6":
							result[i].Size = LabelSize.A6;
							break;
						case "A7":
							result[i].Size = LabelSize.A7;
							break;
						case "FE":
							result[i].Size = LabelSize.FE;
							break;
					}
				}
				return result;
			}

			if (response.Items[0] is ErrorsType)
			{
				throw new ServiceError(((ErrorsType)response.Items[0]).Error[0]);
			}

			return new LabelLayout[] { };
		}

		/// <summary>
		/// This function verifies whether the combination of various fields are correct or if there
		/// are combinations that are not supported. Using this function before generating the label
		/// is always useful to be sure to pass the correct data to the correct field. Otherwise the
		/// system will not know how to handle the fields and it will not generate the barcode.
		/// </summary>
		/// <param name="itemName"></param>
		/// <param name="size"></param>
		/// <param name="attr"></param>
		/// <returns></returns>
		public BarCodeResult ValidateCombination(String itemName, LabelSize size, params PrestationRequest[] attr)
		{
			// Fails locally without calling the service when no prestation is given.
			if (attr == null || attr.Length == 0)
			{
				return BarCodeResult.Failure;
			}

			ValidateCombination request = new ValidateCombination()
			{
				Language = defaultLanguage,
				Envelope = new ValidateCombinationEnvelope()
				{
					LabelDefinition = new ValidateCombinationEnvelopeLabelDefinition()
					{
						LabelLayout = size.ToString()
					},
					Data = new ValidateCombinationEnvelopeData()
					{
						Provider = new ValidateCombinationEnvelopeDataProvider()
						{
							Sending = new ValidateCombinationEnvelopeDataProviderItem[1]
						}
					}
				}
			};
			// Exactly one item is validated per call.
			request.Envelope.Data.Provider.Sending[0] = new ValidateCombinationEnvelopeDataProviderItem()
			{
				ItemID = itemName,
				Attributes = PrestationRequest.PrestationsToString(attr)
			};

			ValidateCombinationResponse response = webserviceClient.ValidateCombination(request);

			if (response.Envelope.Data.Provider.Sending == null || response.Envelope.Data.Provider.Sending.Length == 0)
			{
				return BarCodeResult.Failure;
			}
			var result = response.Envelope.Data.Provider.Sending[0];
			// Checked only in debug builds; release builds trust that the first returned item
			// belongs to itemName.
			System.Diagnostics.Debug.Assert(itemName.CompareTo(result.ItemID) == 0);

			return new BarCodeResult(result);
		}

		/// <summary>
		/// This method returns all warnings recors related to prestations and without these warnings parcel/letter can not be created.
		/// </summary>
		/// <param name="przl"></param>
		/// <returns></returns>
		public PrestationResponse[] ReadDeliveryInstructions(params PrestationRequest[] przl)
		{
			var request = new ReadDeliveryInstructions()
			{
				Language = this.defaultLanguage,
				PRZL = PrestationRequest.PrestationsToString(przl)
			};

			ReadDeliveryInstructionsResponse response = webserviceClient.ReadDeliveryInstructions(request);

			// Unlike the other Read methods, a null response is tolerated and gives an empty list.
			if (response != null && response.Items != null && response.Items.Length > 0)
			{
				if (response.Items[0] is ReadDeliveryInstructionsResponseDeliveryInstructions)
				{

					return PrestationResponse.createArray(response.Items.Select(item => (ReadDeliveryInstructionsResponseDeliveryInstructions)item).ToArray());

				}
				else if (response.Items[0] is ErrorsType)
				{
					throw new ServiceError(((ErrorsType)response.Items[0]).Error[0]);
				}
			}

			return new PrestationResponse[] { };
		}

		/// <summary>
		/// Generates a label based on provided parameters
		/// </summary>
		/// <param name="size"></param>
		/// <param name="format"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		public LabelContainer GenerateLabel(LabelSize size, LabelFormat format, PackageItem item)
		{
			// Throws if the service returns no items.
			var labels = GenerateLabels(size, format, item);
			return labels.ElementAt(0);
		}

		/// <summary>
		/// Generates a series of labels based on provided parameters
		/// </summary>
		/// <param name="size"></param>
		/// <param name="format"></param>
		/// <param name="items"></param>
		/// <returns></returns>
		public IEnumerable<LabelContainer> GenerateLabels(LabelSize size, LabelFormat format, params PackageItem[] items)
		{
			GenerateLabel request = new GenerateLabel();
			request.Language = this.defaultLanguage;
			request.Envelope = new GenerateLabelEnvelope();			// GenerateLabelEnvelope
			request.Envelope.LabelDefinition = new GenerateLabelEnvelopeLabelDefinition();
			// The enum names are sent as text, so renaming LabelSize or LabelFormat members
			// changes the request.
			request.Envelope.LabelDefinition.LabelLayout = size.ToString();
			request.Envelope.LabelDefinition.PrintAddresses = this.printAddressType;
			request.Envelope.LabelDefinition.ImageFileType = format.ToString();
			request.Envelope.LabelDefinition.ImageResolution = this.labelImageResolution;
			request.Envelope.FileInfos = new GenerateLabelEnvelopeFileInfos();
			request.Envelope.FileInfos.FrankingLicense = this.frankingLicence;
			request.Envelope.FileInfos.Customer = this.customer;
			request.Envelope.FileInfos.PpFranking = this.ppFranking;
			request.Envelope.Data = new GenerateLabelEnvelopeData();
			request.Envelope.Data.Provider = new GenerateLabelEnvelopeDataProvider();
			// One sending entry per item, in the caller's order; an empty array still calls the
			// service.
			request.Envelope.Data.Provider.Sending = new GenerateLabelEnvelopeDataProviderItem[items.Length];
			for (int i = 0; i < items.Length; i++)
			{
				request.Envelope.Data.Provider.Sending[i] = items[i].ToGenerateLabelEnvelopeDataProviderItem();
			}
			GenerateLabelResponse response = webserviceClient.GenerateLabel(request);		// GenerateLabelResponse

			var labels = new List<LabelContainer>();
			// The first item carrying errors throws ServiceError and discards labels already built
			// from earlier items.
			foreach (GenerateLabelResponseEnvelopeDataProviderItem item in response.Envelope.Data.Provider.Sending)
			{
				if (item.Errors == null)
				{
					labels.Add(new LabelContainer()
					{
						ItemId = item.ItemID,
						IdentCode = item.IdentCode,
						Data = item.Label
					});
				}
				else
				{
					throw new ServiceError(item.Errors[0]);
				}
			}

			return labels;
		}
	}
}
