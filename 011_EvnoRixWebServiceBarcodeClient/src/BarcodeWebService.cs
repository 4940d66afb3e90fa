/*
 * Wraps a generated SOAP client for a barcode and label web service. Each public operation copies
 * this instance's settings (language, layout, image type and resolution, franking license, sender
 * file info) and the caller's request objects into generated service types, makes one service
 * call, and maps the reply into the library's own response objects. Label and single-barcode
 * generation first check their preconditions, then index requests by ItemID so each reply item can
 * be matched to its request, then build the envelope through CreateLabelData and
 * CreateRequestItem. The Read* lookups scan the reply's untyped Items array, throw on the first
 * errors element and otherwise keep only items of the expected type. The constructor must run
 * first, because the credential and endpoint properties read and write the client it creates.
 */
using EvnoRix.WebServiceBarcode.Client;
using EvnoRix.WebServiceBarcode.Client.ServiceReference;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.ServiceModel;
using System.Globalization;
using EvnoRix.WebServiceBarcode.Client.Messages;

namespace EvnoRix.WebServiceBarcode.Client
{
    /// <summary>
    /// Every operation reads the current property values when it is called, so changing a property
    /// affects only later calls. All calls go through the one client held in service.
    /// </summary>
    public class BarcodeWebService
    {
        /// <summary>
        /// Used only when the WSBC_URL environment variable is not set; the constructor makes that
        /// choice once.
        /// </summary>
        private static string DEFAULT_WEBSERVICE_URL = "https://wsbc.post.ch/wsbc/barcode/v2_4";
        /// <summary>
        /// The three defaults below are copied into LabelLayout, ImageFileType and ImageResolution
        /// by the constructor, and callers may overwrite those properties afterwards.
        /// </summary>
        private static string DEFAULT_LABEL_LAYOUT = "A6";
        private static string DEFAULT_IMAGE_FILE_TYPE = "PNG";
        private static int DEFAULT_IMAGE_RESOLUTION = 300;
        /// <summary>
        /// Counter shared by CreateLabelRequest and CreateSingleBarcodesRequest, so IDs stay
        /// distinct across both request kinds within one instance. For example, a label request and
        /// then a barcodes request get "1" and "2". The counter is never reset.
        /// </summary>
        private int lastRequestItemID = 0;
        /// <summary>
        /// Created in the constructor. UserName, Password and EndpointAddress delegate to this
        /// object, so if it is replaced they then act on the new client.
        /// </summary>
        public EvnoRix.WebServiceBarcode.Client.ServiceReference.BarcodePortTypeClient service { set; get; }
        public EvnoRix.WebServiceBarcode.Client.ServiceReference.BarcodePortType ServiceProxy { set; get; }

        #region Service Parameters

        /// <summary>
        /// Service language (in which errors are returned and notification text is sent)
        /// </summary>
        public Language Language { get; set; }

        /// <summary>
        /// Label layout to use fot the generted label
        /// </summary>
        public string LabelLayout { get; set; }
        /// <summary>
        /// Image file type to use fot the generated label
        /// </summary>
        public string ImageFileType { get; set; }
        /// <summary>
        /// Image resolution of the generated label
        /// </summary>
        public int ImageResolution { get; set; }
        /// <summary>
        /// True if a print preview should be generated
        /// </summary>
        public bool PrintPreview { get; set; }
        /// <summary>
        /// PrintAddresses value (recipient, customer or both)
        /// </summary>
        public PrintAddressesType PrintAddresses { get; set; }
        #endregion

        #region Service parameters relevant for frankign services

        /// <summary>
        /// Customer franking license
        /// </summary>
        public string FrankingLicense { get; set; }
        /// <summary>
        /// True if this should be PP (postpaid) franking rather than office network franking service     
        public bool PpFranking { get; set; }
        /// <summary>
        /// FileInfo: Customer system (client system name, etc.)
        /// </summary>
        public string CustomerSystem { get; set; }
        /// <summary>
        /// FileInfo: Sending ID (e.g. CustomerSystem + running number)
        /// </summary>
        public string SendingId { get; set; }
        #endregion

        #region Web Site User Name & Password
        /// <summary>
        /// Stored on the client's credentials, which the binding sends with HTTP Basic
        /// authentication over transport security. It must be set before a call that needs
        /// authentication.
        /// </summary>
        public string UserName { 
          get { return service.ClientCredentials.UserName.UserName; }
          set { service.ClientCredentials.UserName.UserName = value; }
        }
        /// <summary>
        /// Paired with UserName for the Basic authentication configured in GetDefaultHttpBindings.
        /// </summary>
        public string Password
        {
            get { return service.ClientCredentials.UserName.Password; }
            set { service.ClientCredentials.UserName.Password = value; }
        }
        #endregion

        #region Endpoint Address
        /// <summary>
        /// Gets or set the webservice soap endpoint address.
        /// The default endpoint address is the service's default URL (including the necessary basic http authentication)     
        /// </summary>
        public EndpointAddress EndpointAddress
        {
            get { return service.Endpoint.Address; }
            set { service.Endpoint.Address = value; }
        }
        #endregion



        /// <summary>
        /// Creates a generkc client for the Barcode Web Service. For franking labels the franking license needs to be set.
        /// To set any of the additional desired parameters simply set the corresonding public attributes on the request.
        /// </summary>
        /// <param name="language">Language of error messages and notifications</param>             
        /// <param name="useDefaultWebProxy">(optional) True if the default web proxy of the client's environmental settings
        /// in which the applications runs should be used (default is false)</param>
        public BarcodeWebService(Language language, bool useDefaultWebProxy = false)
        {
            // Only these five properties get explicit defaults. PrintPreview and PpFranking start
            // false, and FrankingLicense, CustomerSystem and SendingId stay null until the caller
            // sets them.
            this.Language = language;
            this.LabelLayout = DEFAULT_LABEL_LAYOUT;
            this.ImageFileType = DEFAULT_IMAGE_FILE_TYPE;
            this.ImageResolution = DEFAULT_IMAGE_RESOLUTION;
            this.PrintAddresses = PrintAddressesType.RecipientAndCustomer;

            // The constructor passes its own useDefaultWebProxy value, false unless the caller
            // asks for the proxy, even though GetDefaultHttpBindings defaults that parameter to
            // true.
            var binding = GetDefaultHttpBindings(useDefaultWebProxy);
            var url = new System.ServiceModel.EndpointAddress(Environment.GetEnvironmentVariable("WSBC_URL") ?? DEFAULT_WEBSERVICE_URL);
            // The client is created with the URL of the WSBC_URL environment variable, else with
            // the default URL; EndpointAddress can replace it later.
            this.service = new BarcodePortTypeClient(binding, url);

        }
        /// <summary>
        /// Creates a generic client for the Barcode Web Service. For franking labels the franking license needs to be set.
        /// If the franking license is already known (e.g. taken from a configuration file) it can be set with the constructor.
        /// To set any of the additional desired parameters simply set the corresonding public attributes on the request.
        /// </summary>
        /// <param name="language">Language of error messages and notifications</param>     
        /// <param name="frankingLicense">FrankingLicense for this client</param>
        /// <param name="useDefaultWebProxy">(optional) True if the default web proxy of the client's environmental settings
        /// in which the applications runs should be used (default is false)</param>
        public BarcodeWebService(Language language, string frankingLicense, bool useDefaultWebProxy = false)
            : this(language, useDefaultWebProxy)
        {
            // Chaining to the other constructor first means the defaults and the client already
            // exist. A non-empty license here is enough to satisfy
            // CheckGenerateLabelPreconditions.
            this.FrankingLicense = frankingLicense;
        }

        /// <summary>
        /// Creates a new label request with proper itemD
        /// </summary>
        /// <returns>BarcodeLabelRequest</returns>
        public BarcodeLabelRequest CreateLabelRequest()
        {
            // The counter is incremented before it is used, so the first request of an instance
            // gets ItemID "1". If a caller overwrites ItemID and creates a duplicate,
            // CreateRequestsPerItemIdMap rejects it later.
            lastRequestItemID++;
            var request = new BarcodeLabelRequest()
            {
                ItemID = lastRequestItemID.ToString()
            };
            return request;
        }

        /// <summary>
        /// Creates a new single barcode request with proper itemD
        /// </summary>
        /// <returns>SingleBarcodesRequest</returns>
        public SingleBarcodesRequest CreateSingleBarcodesRequest()
        {
            // Uses the same counter as CreateLabelRequest, so IDs continue across both request
            // kinds.
            lastRequestItemID++;
            SingleBarcodesRequest request = new SingleBarcodesRequest() { ItemID = lastRequestItemID.ToString() };
            return request;
        }

        /// <summary>
        /// Creates a barcode request
        /// </summary>
        /// <returns>BarcodeRequest</returns>
        public IndividualBarcodeRequest CreateIndividualBarcodeRequest()
        {
            // Gets no ItemID from the counter; GenerateBarcode does not match replies by ItemID.
            IndividualBarcodeRequest request = new IndividualBarcodeRequest();
            return request;
        }

        /// <summary>
        /// Generate a barcode (ATTENTION for customers having a SLA
        /// Only available for customers with a "Vereinbarung Art.13" !!!
        /// </summary>
        /// <param name="sender">Sender information (only mandatory when ordering a label with franking service</param>
        /// <param name="request">SingleBarcodesRequest</param>
        /// <returns>SingleBarcodesResponse</returns>
        public SingleBarcodesResponse GenerateSingleBarcodes(SenderAddress sender, SingleBarcodesRequest request)
        {
            // Wraps the single request in a one-element array. ElementAt(0) throws
            // ArgumentOutOfRangeException if the reply carries no items.
            return GenerateSingleBarcodes(sender, new SingleBarcodesRequest[] { request })
                .ElementAt(0);

        }
        
        /// <summary>
        /// Generate a barcode (ATTENTION for customers having a SLA
        /// Only available for customers with a "Vereinbarung Art.13" !!!
        /// </summary>
        /// <param name="sender">Sender information (only mandatory when ordering a label with franking servic</param>
        /// <param name="request">Array of SingleBarcodesRequest. Only one request in the array is supported!</param>
        /// <returns>List fo SingleBarcodesResponse.</returns>
        public List<SingleBarcodesResponse> GenerateSingleBarcodes(SenderAddress sender, params SingleBarcodesRequest[] requests)
        {
            // The checks run in a fixed order: franking license, then sender address, then every
            // notification service. All of them finish before the envelope is built, so a failing
            // check sends nothing. A null sender fails inside CheckAddressValidPrecondition when
            // IsValid is called on it. Unlike GenerateLabels, an empty requests array is not
            // rejected here.
            CheckGenerateLabelPreconditions();
            CheckAddressValidPrecondition(sender);
            CheckNotificationServicesPrecondition(requests);

            // create itemid map for easier access to response wrt original request
            var requestsMap = CreateRequestsPerItemIdMap(requests);

            // create service request
            var requestData = CreateSingleBarcodesRequestEnvelope(sender, requests);

            // perform service calls
            var request = new EvnoRix.WebServiceBarcode.Client.ServiceReference.GenerateSingleBarcodes();
            request.Envelope = requestData;
            request.Language = this.Language;
            // One service call for all requests. The reply's items carry the ItemIDs sent, and
            // those IDs link each item back to its request.
            var response = service.GenerateSingleBarcodes(request);

            // prepare individual response objects
            var responses = new List<SingleBarcodesResponse>();
            // Responses are added in the order the service returns items, and matching uses the
            // ItemID only. An ItemID missing from requestsMap makes the Dictionary indexer throw
            // KeyNotFoundException.
            foreach (var item in response.Envelope.Data.Provider.Sending.Item)
            {
                var responseItem = CreateSingleBarcodesResponse(requestsMap, response, item);
                responses.Add(responseItem);
            }

            return responses;
        }

        /// <summary>
        /// Generate one barcode (ATTENTION for customers having a SLA
        /// Only available for customers with a "Vereinbarung Art.13" !!!
        /// </summary>
        /// <param name="request">Request defining the barcode to be generated</param>
        /// <returns>Request response, containing the generated dimensions and an image</returns>
        public IndividualBarcodeResponse GenerateBarcode(IndividualBarcodeRequest barcodeRequest)
        {
            // Runs no license, address or notification checks. The request's Definition is passed
            // through unchanged, together with the instance language.
            var barcodeDefinitionType = new EvnoRix.WebServiceBarcode.Client.ServiceReference.GenerateBarcode();
            barcodeDefinitionType.BarcodeDefinition = barcodeRequest.Definition;
            barcodeDefinitionType.Language = this.Language;
            var response = service.GenerateBarcode(barcodeDefinitionType);
            // Only response.Data is mapped. Errors and warnings reported there are attached to the
            // response and are not thrown.
            var responseItem = CreateIndividualBarcodeResponse(barcodeRequest, response.Data);
            return responseItem;
        }

        /// <summary>
        /// Generate a label (ATTENTION unless the service parameter PreviewOnly (operator previewOnly) is explicitly set 
        /// to false this method will not generate a real label but only a preview. 
        /// 
        /// 
        /// </summary>
        /// <param name="request">Array of BarcodeLabelRequest. Only one request in the array is supported!</param>
        /// <returns>First BarcodeLabelResponse in list of genereated BarcodeLabelResponses.</returns>
        public BarcodeLabelResponse GenerateLabel(SenderAddress sender, BarcodeLabelRequest labelRequest)
        {
            // Indexing [0] is safe because GenerateLabels either returns at least one response or
            // throws.
            var response = GenerateLabels(sender, new BarcodeLabelRequest[] { labelRequest });
            return response[0];
        }

        /// <summary>
        /// Generate a label (ATTENTION unless the service parameter PreviewOnly (operator previewOnly) is explicitly set 
        /// to false this method will not generate a real label but only a preview. 
        /// 
        /// 
        /// </summary>
        /// <param name="request">Array of BarcodeLabelRequest. Only one request in the array is supported!</param>
        /// <returns>List fo BarcodeLabelResponse.</returns>
        public List<BarcodeLabelResponse> GenerateLabels(SenderAddress sender, params BarcodeLabelRequest[] labelRequests)
        {
            // Rejects an empty array before any other check or service call. A null array throws
            // NullReferenceException when Length is read.
            if (labelRequests.Length < 1)
            {
                throw new ArgumentException("The argument labelRequests is empty");
            }
            // Same precondition order as GenerateSingleBarcodes. Recipient addresses are checked
            // later, item by item, while CreateRequestItem builds the envelope.
            CheckGenerateLabelPreconditions();
            CheckAddressValidPrecondition(sender);
            CheckNotificationServicesPrecondition(labelRequests);

            // create itemid map for easier access to response wrt original request
            var requestsMap = CreateRequestsPerItemIdMap(labelRequests);

            // create service request
            var requestEnvelope = CreateLabelRequestEnvelope(sender, labelRequests);

            // perform service calls
            var request = new EvnoRix.WebServiceBarcode.Client.ServiceReference.GenerateLabel();
            request.Envelope = requestEnvelope;
            request.Language = this.Language;
            // The envelope holds the label definition from the current properties, the sender file
            // info and one item per request, in request order.
            var response = service.GenerateLabel(request);

            // prepare individual response objects
            var responses = new List<BarcodeLabelResponse>();
            // An empty item array in the reply becomes a BarcodeErrorException, so callers never
            // get an empty list. A null item array instead throws NullReferenceException when
            // Length is read.
            if (response.Envelope.Data.Provider.Sending.Item.Length < 1)
            {
                throw new BarcodeErrorException("No response items received from the service operation GenerateLabel");
            }
            foreach (var item in response.Envelope.Data.Provider.Sending.Item)
            {
                // Each reply item is mapped on its own. Errors from the service are stored on that
                // item's response and are not thrown.
                var responseItem = CreateBarcodeLabelResponse(requestsMap, response, item);
                responses.Add(responseItem);
            }

            return responses;
        }

        /// <summary>
        /// Validates a given combintaion of parameters regardign it's syntactical validity.
        /// 
        /// </summary>
        /// <param name="request">Request containing the labelRequest defining the values to check</param>
        /// <returns>Result of the validation indicating whether the combinations is valid or not</returns>
        public ValidationResponse ValidateCombination(BarcodeLabelRequest labelRequest)
        {
            // Indexing [0] assumes the service answered with at least one item;
            // ValidateCombinations does not check for an empty reply.
            var response = ValidateCombinations(new BarcodeLabelRequest[] { labelRequest });
            return response[0];
        }

        /// <summary>
        /// Validates a given combintaion of parameters regardign it's syntactical validity.
        /// 
        /// </summary>
        /// <param name="request">Request containing the labelRequest defining the values to check</param>
        /// <returns>Result of the validation indicating whether the combinations is valid or not</returns>
        public List<ValidationResponse> ValidateCombinations(params BarcodeLabelRequest[] labelRequests)
        {

            // create itemid map for easier access to response wrt original request
            var requestsMap = CreateRequestsPerItemIdMap(labelRequests);

            // set service data
            var request = new EvnoRix.WebServiceBarcode.Client.ServiceReference.ValidateCombination();
            // Validation sends neither a franking license nor sender details and runs no
            // precondition checks. Only the label layout, plus each request's ItemID, service
            // codes and country, go to the service.
            var requestData = new EvnoRix.WebServiceBarcode.Client.ServiceReference.ValidateCombinationEnvelope();
            var labelDefinition = new EvnoRix.WebServiceBarcode.Client.ServiceReference.LabelDefinition();
            request.Language = this.Language;
            request.Envelope = requestData;
            // Only LabelLayout is taken from the instance settings here; image type, resolution,
            // preview and print-address settings are not sent.
            labelDefinition.LabelLayout = this.LabelLayout ;
            requestData.LabelDefinition = labelDefinition;
    
            // collect label definition (data)
            var requestDataData = new EvnoRix.WebServiceBarcode.Client.ServiceReference.ValidateCombinationEnvelopeData();
            requestData.Data = requestDataData;
            requestDataData.Provider = new EvnoRix.WebServiceBarcode.Client.ServiceReference.ValidateCombinationEnvelopeDataProvider();
            var items = new List<EvnoRix.WebServiceBarcode.Client.ServiceReference.ValidateCombinationItem>();
            // Items follow request order. The recipient address is not sent, so an incomplete
            // address does not stop validation.
            foreach (var labelRequest in labelRequests)
            {
                var item = new EvnoRix.WebServiceBarcode.Client.ServiceReference.ValidateCombinationItem();
                item.ItemID  = labelRequest.ItemID;
                List<String> serviceCodes = labelRequest.GetServiceCodes();
                // An empty service-code list is sent as an empty array. CreateRequestItem would
                // instead substitute "ECO" when generating a label.
                item.Attributes = serviceCodes.ToArray();
                item.Country = labelRequest.CountryIsoCode;
                items.Add(item);
            }
            // On the request side the items go straight into Sending; on the reply side they are
            // read from Sending.Item.
            requestDataData.Provider.Sending = items.ToArray();
            
            // perform service call
            var response = service.ValidateCombination(request);

            // create response objects
            var validationResponses = new List<ValidationResponse>();

            // Each reply item is matched to its request by ItemID. An unknown ItemID makes the
            // Dictionary indexer throw KeyNotFoundException.
            foreach (var responseItem in response.Envelope.Data.Provider.Sending.Item)
            {
                
                var requestItem = requestsMap[responseItem.ItemID];
                if (requestItem == null)
                {
                    throw new ArgumentException("Received a label validation response from server for itemID not sent in request (itemID='" + responseItem.ItemID + "'.");
                }

                var validationResponse = new ValidationResponse()
                {
                    Request = requestItem
                };
                // The layout comes from the reply envelope, so every validation response in one
                // call carries the same value.
                validationResponse.LabelLayout = response.Envelope.LabelDefinition.LabelLayout;
                // error information
                if (responseItem.Errors != null)
                {
                    var errors = CreateErrorsList(responseItem.Errors);
                    validationResponse.SetErrors(errors);
                }
                else
                {
                    // Errors and warnings are set on every path, to an empty list when the reply
                    // has none, so callers can read them without null checks.
                    validationResponse.SetErrors(new List<BarcodeError>());
                }

                // warning information
                if (responseItem.Warnings != null)
                {
                    var warnings = CreateWarningsList(responseItem.Warnings);
                    validationResponse.SetWarnings(warnings);
                }
                else
                {
                    validationResponse.SetWarnings(new List<BarcodeWarning>());
                }
                validationResponses.Add(validationResponse);
            }
            return validationResponses;
        }

        /// <summary>
        /// Reads all service groups
        /// </summary>
        /// <returns>List of ServiceGroups</returns>
        public List<ServiceGroup> ReadServiceGroups()
        {
            // This generated request carries the language in a member named Item, not Language.
            var request = new EvnoRix.WebServiceBarcode.Client.ServiceReference.ReadServiceGroups();
            request.Item = this.Language;

            var response = service.ReadServiceGroups(request);

            // error handling
            if (HasErrors(response.Items))
            {
                // Throws on the first ErrorsType element. Messages in any later errors elements
                // are not included in the exception.
                foreach (var item in response.Items)
                {
                    if (item is ErrorsType)
                    {
                        MessageType[] errorMsgs = (item as ErrorsType).Error;
                        List<BarcodeError> errors = CreateErrorsList(errorMsgs);
                        throw new BarcodeErrorException("Errors on call to service ReadServiceGroups\n", errors);
                    }
                }
            }

            // returns
            var serviceGroups = new List<ServiceGroup>();
            foreach (var item in response.Items)
            {
                // Only service group instances are kept; every other kind of element in Items is
                // ignored.
                if (item is EvnoRix.WebServiceBarcode.Client.ServiceReference.ServiceGroup)
                {
                    serviceGroups.Add(new ServiceGroup(item as EvnoRix.WebServiceBarcode.Client.ServiceReference.ServiceGroup));
                }
            }
            return serviceGroups;
        }

        /// <summary>
        /// Reads all basic services by service group id
        /// </summary>
        /// <returns>List of BasicServices</returns>
        public List<BasicService> ReadBasicServices(int serviceGroupId)
        {
            // The service group ID is passed as given; an unknown ID is reported through the
            // errors handling below.
            var request = new EvnoRix.WebServiceBarcode.Client.ServiceReference.ReadBasicServices();
            request.Language = this.Language;
            request.ServiceGroupID = serviceGroupId;

            var response = service.ReadBasicServices(request);

            // error handling
            if (HasErrors(response.Items))
            {
                // Same error pattern as ReadServiceGroups: the first errors element aborts the
                // call with BarcodeErrorException.
                foreach (var item in response.Items)
                {
                    if (item is ErrorsType)
                    {
                        MessageType[] errorMsgs = (item as ErrorsType).Error;
                        List<BarcodeError> errors = CreateErrorsList(errorMsgs);
                        throw new BarcodeErrorException("Errors on call to service ReadBasicServices\n", errors);
                    }
                }
            }

            // returns
            var basicServices = new List<BasicService>();
            foreach (var item in response.Items)
            {
                if (item is EvnoRix.WebServiceBarcode.Client.ServiceReference.BasicService)
                {
                    basicServices.Add(new BasicService(item as EvnoRix.WebServiceBarcode.Client.ServiceReference.BasicService));
                }
            }
            return basicServices;
        }

        /// <summary>
        /// Reads all additional services by list of basic service codes
        /// </summary>
        /// <returns>List of AdditionalServices</returns>
        public List<AdditionalService> ReadAdditionalServices(params string[] basicServiceCodes)
        {
            var request = new EvnoRix.WebServiceBarcode.Client.ServiceReference.ReadAdditionalServices();
            request.Language = this.Language;
            // With params, calling without arguments sends an empty array, not null.
            request.PRZL = basicServiceCodes;

            var response = service.ReadAdditionalServices(request);

            // error handling
            if (HasErrors(response.Items))
            {
                foreach (var item in response.Items)
                {
                    if (item is EvnoRix.WebServiceBarcode.Client.ServiceReference.ErrorsType)
                    {
                        MessageType[] errorMsgs = (item as ErrorsType).Error;
                        List<BarcodeError> errors = CreateErrorsList(errorMsgs);
                        throw new BarcodeErrorException("Errors on call to service ReadAdditionalServices\n", errors);
                    }
                }
            }

            // returns
            var additionalServices = new List<AdditionalService>();
            // A null Items array yields an empty list and no exception, because HasErrors also
            // returns false for null.
            if (response.Items != null)
            {
                foreach (var item in response.Items)
                {
                    if (item is EvnoRix.WebServiceBarcode.Client.ServiceReference.ServiceCode)
                    {
                        additionalServices.Add(new AdditionalService(item as EvnoRix.WebServiceBarcode.Client.ServiceReference.ServiceCode));
                    }
                }
            }
            return additionalServices;
        }

        /// <summary>
        /// Reads the delivery instructions by basic service code. ATTENTION: there is no language specific service implementation!! 
        /// if this is desired the method readAdditionalService should be used (same informations to be received)
        /// </summary>
        /// <returns>List of DeliveryInstructions</returns>
        public List<DeliveryInstruction> ReadDeliveryInstructions(params string[] basicServiceCodes)
        {
            var request = new EvnoRix.WebServiceBarcode.Client.ServiceReference.ReadDeliveryInstructions();
            request.Language = this.Language;
            request.PRZL = basicServiceCodes;

            var response = service.ReadDeliveryInstructions(request);

            // error handling
            if (HasErrors(response.Items))
            {
                foreach (var item in response.Items)
                {
                    if (item is EvnoRix.WebServiceBarcode.Client.ServiceReference.ErrorsType)
                    {
                        MessageType[] errorMsgs = (item as ErrorsType).Error;
                        List<BarcodeError> errors = CreateErrorsList(errorMsgs);
                        throw new BarcodeErrorException("Errors on call to service ReadDeliveryInstructions\n", errors);
                    }
                }
            }

            // returns
            var deliveryInstructions = new List<DeliveryInstruction>();
            if (response.Items != null)
            {
                foreach (var item in response.Items)
                {
                    if (item is EvnoRix.WebServiceBarcode.Client.ServiceReference.ServiceCode)
                    {
                        // Only PRZL and Description are copied from each service code; other
                        // members of the reply type are dropped.
                        var serviceCode = item as EvnoRix.WebServiceBarcode.Client.ServiceReference.ServiceCode;
                        deliveryInstructions.Add(new DeliveryInstruction()
                        {
                            PRZL = serviceCode.PRZL,
                            Description = serviceCode.Description
                        });
                    }
                }
            }
            return deliveryInstructions;
        }

        /// <summary>
        /// Reads all label layouts (if parameter PRZL is not set) or the label layouts per przl
        /// </summary>
        /// <returns>List of LabelLayouts</returns>
        public List<LabelLayout> ReadLabelLayouts(params string[] przls)
        {
            var request = new EvnoRix.WebServiceBarcode.Client.ServiceReference.ReadLabelLayouts();
            request.Language = this.Language;
            // Calling without arguments sends an empty PRZL array.
            request.PRZL = przls;

            var response = service.ReadLabelLayouts(request);

            // error handling
            if (HasErrors(response.Items))
            {
                foreach (var item in response.Items)
                {
                    if (item is EvnoRix.WebServiceBarcode.Client.ServiceReference.ErrorsType)
                    {
                        MessageType[] errorMsgs = (item as ErrorsType).Error;
                        List<BarcodeError> errors = CreateErrorsList(errorMsgs);
                        throw new BarcodeErrorException("Errors on call to service ReadLabelLayouts\n", errors);
                    }
                }
            }

            // returns
            var labelLayouts = new List<LabelLayout>();
            if (response.Items != null)
            {
                foreach (var item in response.Items)
                {
                    if (item is EvnoRix.WebServiceBarcode.Client.ServiceReference.LabelLayoutResponse)
                    {
                        var labelLayoutResponse = item as EvnoRix.WebServiceBarcode.Client.ServiceReference.LabelLayoutResponse;
                        // Four fields are copied per layout; elements that are not
                        // LabelLayoutResponse are skipped.
                        labelLayouts.Add(new LabelLayout()
                        {
                            Layout = labelLayoutResponse.LabelLayout,
                            FreeTextAllowed = labelLayoutResponse.FreeTextAllowed,
                            MaxDeliveryInstructions = labelLayoutResponse.MaxDeliveryInstructions,
                            MaxServices = labelLayoutResponse.MaxServices
                        });
                    }
                }
            }
            return labelLayouts;
        }

        /// <summary>
        /// Get all allowed services by franking license
        /// </summary>
        /// <returns>List of AllowedServices</returns>
        public List<AllowedService> ReadAllowedServicesByFrankingLicense(string frankingLicense)
        {
            var request = new EvnoRix.WebServiceBarcode.Client.ServiceReference.ReadAllowedServicesByFrankingLicense();
            // Uses the license argument, not the FrankingLicense property, so any license can be
            // queried without changing instance state.
            request.FrankingLicense = frankingLicense;
            request.Language = this.Language;

            var response = service.ReadAllowedServicesByFrankingLicense(request);

            // error handling
            if (HasErrors(response.Items))
            {
                foreach (var item in response.Items)
                {
                    if (item is EvnoRix.WebServiceBarcode.Client.ServiceReference.ErrorsType)
                    {
                        MessageType[] errorMsgs = (item as ErrorsType).Error;
                        List<BarcodeError> errors = CreateErrorsList(errorMsgs);
                        throw new BarcodeErrorException("Errors on call to service readAllowedServicesByFrankingLicense", errors);
                    }
                }
            }

            // returns
            var allowedService = new List<AllowedService>();
            if (response.Items != null)
            {
                foreach (var item in response.Items)
                {
                    if (item is EvnoRix.WebServiceBarcode.Client.ServiceReference.ReadAllowedServicesServiceGroups)
                    {
                        // Only allowed-service group entries are wrapped; other item types in the
                        // reply are ignored.
                        allowedService.Add(new AllowedService(item as EvnoRix.WebServiceBarcode.Client.ServiceReference.ReadAllowedServicesServiceGroups));
                    }
                }
            }
            return allowedService;
        }

        /// <summary>
        /// Builds a buffered, UTF-8 text binding with HTTP Basic authentication over transport
        /// security. The size limits below bound how large a reply can be.
        /// </summary>
        private BasicHttpBinding GetDefaultHttpBindings(bool useDefaultwebProxy = true)
        {
            var binding = new System.ServiceModel.BasicHttpBinding();
            // TimeSpan(0, 1, 0) means 0 hours, 1 minute and 0 seconds, so close, open and send
            // each allow one minute.
            binding.CloseTimeout = new TimeSpan(0, 1, 0);
            binding.OpenTimeout = new TimeSpan(0, 1, 0);
            // Ten minutes, the one timeout longer than the others.
            binding.ReceiveTimeout = new TimeSpan(0, 10, 0);
            binding.SendTimeout = new TimeSpan(0, 1, 0);
            binding.AllowCookies = false;
            binding.BypassProxyOnLocal = false;
            binding.HostNameComparisonMode = HostNameComparisonMode.StrongWildcard;
            // 6144000 bytes is 6000 KiB. In buffered mode the binding requires MaxBufferSize to
            // equal MaxReceivedMessageSize, so change both values together; a reply larger than
            // this fails to be received.
            binding.MaxBufferSize = 6144000; // 6 MB not sent any more as label image are more limited in size and this allows to get massage delivery errors
            // 12288000 is twice the message limit, so the pool can hold two maximum-size buffers.
            binding.MaxBufferPoolSize = 12288000; // 12 MB not sent any more as label image are more limited in size and this allows to get massage delivery errors
            binding.MaxReceivedMessageSize = 6144000; // 6MB not sent any more as label image are more limited in size and this allows to get massage delivery errors
            binding.MessageEncoding = WSMessageEncoding.Text;
            binding.TextEncoding = Encoding.UTF8;
            binding.TransferMode = TransferMode.Buffered;
            binding.UseDefaultWebProxy = useDefaultwebProxy;
            
            // Reader quotas apply while each reply is deserialized. MaxArrayLength of 1638400
            // (1600 KiB) caps any single array, including label image bytes;
            // MaxStringContentLength caps text elements at 8192 characters.
            binding.ReaderQuotas.MaxDepth = 32;
            binding.ReaderQuotas.MaxStringContentLength = 8192;
            binding.ReaderQuotas.MaxArrayLength = 1638400;
            binding.ReaderQuotas.MaxBytesPerRead = 4096;
            binding.ReaderQuotas.MaxNameTableCharCount = 16384;
            // Transport mode needs an https endpoint address, and Basic sends UserName and
            // Password from the client credentials with every request.
            binding.Security.Mode = BasicHttpSecurityMode.Transport;
            binding.Security.Transport.ClientCredentialType = HttpClientCredentialType.Basic;
            binding.Security.Transport.ProxyCredentialType = HttpProxyCredentialType.None;
            return binding;
        }

        private bool HasErrors(object[] items)
        {
            // Returns false for a null array. Otherwise it returns true when at least one element
            // is an ErrorsType, whatever else the array holds.
            return items != null && items.OfType<EvnoRix.WebServiceBarcode.Client.ServiceReference.ErrorsType>().Count() > 0;
        }

        private String GetErrorsAsString(object[] items)
        {
            var errors = new StringBuilder();
            if (items != null)
            {
                foreach (var item in items)
                {
                    if (item is EvnoRix.WebServiceBarcode.Client.ServiceReference.ErrorsType)
                    {
                        var errs = (item as EvnoRix.WebServiceBarcode.Client.ServiceReference.ErrorsType).Error;
                        foreach (var err in errs)
                        {
                            errors.AppendFormat("{0}: {1}{2}", err.Code, err.Message, Environment.NewLine);
                        }
                    }
                }
            }
            return errors.ToString();
        }


        /// <summary>
        /// Assembles the three envelope parts in a fixed pattern: definition from instance
        /// properties, file infos from the sender, and data from the requests.
        /// </summary>
        private EvnoRix.WebServiceBarcode.Client.ServiceReference.GenerateLabelEnvelope CreateLabelRequestEnvelope(SenderAddress sender, params BarcodeLabelRequest[] labelRequests)
        {
            var envelope = new EvnoRix.WebServiceBarcode.Client.ServiceReference.GenerateLabelEnvelope();

            // collect label definition
            envelope.LabelDefinition = CreateGenerateLabelDefinition();

            // collect file info
            envelope.FileInfos = CreateGenerateLabelFileInfos(sender);

            // collect label definition (data)
            envelope.Data = CreateLabelData(labelRequests);
            return envelope;
        }

        /// <summary>
        /// Shares CreateLabelData with label generation. Only the definition and the file infos
        /// differ, and both are narrower than the label versions.
        /// </summary>
        private EvnoRix.WebServiceBarcode.Client.ServiceReference.GenerateSingleBarcodesEnvelope CreateSingleBarcodesRequestEnvelope(SenderAddress sender, params SingleBarcodesRequest[] requests)
        {
            var requestData = new EvnoRix.WebServiceBarcode.Client.ServiceReference.GenerateSingleBarcodesEnvelope();

            // collect label definition
            requestData.BarcodeDefinition = CreateSingleBarcodesDefinition();

            // collect file info
            requestData.FileInfos = CreateSingleBarcodesFileInfos(sender);

            // collect label definition (data)
            requestData.Data = CreateLabelData(requests);
            return requestData;
        }

        private EvnoRix.WebServiceBarcode.Client.ServiceReference.GenerateLabelDefinition CreateGenerateLabelDefinition()
        {
            var labelDefinition = new EvnoRix.WebServiceBarcode.Client.ServiceReference.GenerateLabelDefinition();
            // The values are taken at call time from the properties, so a change made between two
            // GenerateLabels calls shows up in the second call.
            labelDefinition.ImageFileType = ImageFileType;
            labelDefinition.ImageResolution = ImageResolution;
            labelDefinition.PrintPreview = PrintPreview;
            labelDefinition.LabelLayout = LabelLayout;
            labelDefinition.PrintAddresses = PrintAddresses;
            
            return labelDefinition;
        }

        private EvnoRix.WebServiceBarcode.Client.ServiceReference.SingleBarcodesDefinition CreateSingleBarcodesDefinition()
        {
            var barcodeDefinition = new EvnoRix.WebServiceBarcode.Client.ServiceReference.SingleBarcodesDefinition();
            // A barcode definition carries only image type and resolution. Layout, preview and
            // print-address settings do not apply to it.
            barcodeDefinition.ImageFileType = ImageFileType;
            barcodeDefinition.ImageResolution = ImageResolution;

            return barcodeDefinition;
        }

        private EvnoRix.WebServiceBarcode.Client.ServiceReference.GenerateLabelFileInfos CreateGenerateLabelFileInfos(SenderAddress sender)
        {
            var labelFileInfos = new EvnoRix.WebServiceBarcode.Client.ServiceReference.GenerateLabelFileInfos();
            // Franking license, PpFranking and CustomerSystem come from instance properties, and
            // the customer block comes from the sender. The sender has already been validated by
            // the caller's precondition checks.
            labelFileInfos.FrankingLicense = FrankingLicense;
            labelFileInfos.PpFranking = PpFranking;
            labelFileInfos.CustomerSystem = CustomerSystem;
            var labelCustomer = new EvnoRix.WebServiceBarcode.Client.ServiceReference.GenerateLabelCustomer();
            labelFileInfos.Customer = labelCustomer;
            labelCustomer.Name1 = sender.Name1;
            labelCustomer.Name2 = sender.Name2;
            labelCustomer.Street = sender.Street;
            labelCustomer.POBox = sender.POBox;
            // A Zip of 0 counts as absent and is sent as null. For example, 3000 is sent as
            // "3000".
            labelCustomer.ZIP = sender.Zip  != 0? sender.Zip .ToString() : null;
            labelCustomer.City = sender.City;
            labelCustomer.Country = sender.Country;
            labelCustomer.Logo = sender.Logo;
            labelCustomer.LogoFormat = sender.LogoFormat;
            // The Specified flag controls whether the XML serializer emits LogoRotation, so
            // rotation is sent only when the sender has one.
            labelCustomer.LogoRotationSpecified = sender.LogoRotation != null;
            if (labelCustomer.LogoRotationSpecified)
            {
                labelCustomer.LogoRotation = Convert.ToInt32(sender.LogoRotation);
            }
            labelCustomer.LogoAspectRatioSpecified = true;
            if (labelCustomer.LogoAspectRatioSpecified)
            {
                labelCustomer.LogoAspectRatio = sender.LogoAspectRatio;
            }
            labelCustomer.LogoHorizontalAlignSpecified = true;
            if (labelCustomer.LogoHorizontalAlignSpecified)
            {
                labelCustomer.LogoHorizontalAlign = sender.LogoHorizontalAlign;
            }
            labelCustomer.LogoVerticalAlignSpecified = true;
            if (labelCustomer.LogoVerticalAlignSpecified)
            {
                labelCustomer.LogoVerticalAlign = sender.LogoVerticalAlign;
            }
            labelCustomer.DomicilePostOffice = sender.DomicilePostOffice;
            return labelFileInfos;
        }

        /// <summary>
        /// Same mapping as the label file infos, but logo fields are absent from the
        /// single-barcodes customer type.
        /// </summary>
        private EvnoRix.WebServiceBarcode.Client.ServiceReference.SingleBarcodesFileInfos CreateSingleBarcodesFileInfos(SenderAddress sender)
        {
            var labelFileInfos = new EvnoRix.WebServiceBarcode.Client.ServiceReference.SingleBarcodesFileInfos();
            labelFileInfos.FrankingLicense = FrankingLicense;
            labelFileInfos.PpFranking = PpFranking;
            labelFileInfos.CustomerSystem = CustomerSystem;
            var labelCustomer = new EvnoRix.WebServiceBarcode.Client.ServiceReference.SingleBarcodesCustomer();
            labelFileInfos.Customer = labelCustomer;
            labelCustomer.Name1 = sender.Name1;
            labelCustomer.Name2 = sender.Name2;
            labelCustomer.Street = sender.Street;
            labelCustomer.POBox = sender.POBox;
            // Same rule as for labels: a Zip of 0 is sent as null.
            labelCustomer.ZIP = sender.Zip != 0 ? sender.Zip.ToString() : null;
            labelCustomer.City = sender.City;
            labelCustomer.Country = sender.Country;
            labelCustomer.DomicilePostOffice = sender.DomicilePostOffice;

            return labelFileInfos;
        }

        /// <summary>
        /// Takes the shared base type, so both label and single-barcode requests pass through here.
        /// The items keep request order and share one SendingID taken from the SendingId property.
        /// CreateRequestItem validates each recipient address, so a bad address in the third
        /// request throws after the first two items are built but before any service call.
        /// </summary>
        private EvnoRix.WebServiceBarcode.Client.ServiceReference.LabelData CreateLabelData(params AbstractGenerateRequest[] requests)
        {
            var labelData = new LabelData();
            var labelProvider = new EvnoRix.WebServiceBarcode.Client.ServiceReference.LabelDataProvider();
            labelData.Provider = labelProvider;
            var labelSending = new EvnoRix.WebServiceBarcode.Client.ServiceReference.LabelDataProviderSending();
            labelData.Provider.Sending = labelSending;
            labelSending.SendingID = SendingId;
            // The array is sized to the request count and filled by position with i.
            var items = new EvnoRix.WebServiceBarcode.Client.ServiceReference.Item[requests.Length];
            int i = 0;

            foreach (var request in requests)
            {
                var item = CreateRequestItem(request);
                items[i] = item;
                i++;
            }
            labelData.Provider.Sending.Item = items;
            return labelData;
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException on a duplicate ItemID. A null ItemID also makes
        /// Add throw, and that case is reported with the same non-unique message, with the original
        /// exception as the inner one.
        /// </summary>
        private Dictionary<string, BarcodeLabelRequest> CreateRequestsPerItemIdMap(params BarcodeLabelRequest[] requests)
        {
            var requestsMap = new Dictionary<string, BarcodeLabelRequest>();
            foreach (var request in requests)
            {
                try
                {
                    requestsMap.Add(request.ItemID, request);
                }
                catch (Exception ex)
                {
                    throw new ArgumentException("Illegal non-unique itemID in BarcodeLabelRequest. More than one label request passed with same itemID='" + request.ItemID + "'.", ex);
                }
            }
            return requestsMap;
        }

        /// <summary>
        /// Same duplicate-ID rule as the label overload, for single-barcode requests.
        /// </summary>
        private Dictionary<string, SingleBarcodesRequest> CreateRequestsPerItemIdMap(params SingleBarcodesRequest[] requests)
        {
            var requestsMap = new Dictionary<string, SingleBarcodesRequest>();
            foreach (var request in requests)
            {
                try
                {
                    requestsMap.Add(request.ItemID, request);
                }
                catch (Exception ex)
                {
                    throw new ArgumentException("Illegal non-unique itemID in SingleBarcodesRequest. More than one label request passed with same itemID='" + request.ItemID + "'.", ex);
                }
            }
            return requestsMap;
        }

        private BarcodeLabelResponse CreateBarcodeLabelResponse(Dictionary<string, BarcodeLabelRequest> requestsMap, EvnoRix.WebServiceBarcode.Client.ServiceReference.GenerateLabelResponse response, EvnoRix.WebServiceBarcode.Client.ServiceReference.LabelResponseItem item)
        {
            // The ItemID from the reply must be one of the keys built from the requests; otherwise
            // the indexer throws KeyNotFoundException.
            var request = requestsMap[item.ItemID];
            if (request == null)
            {
                throw new ArgumentException("Received a label generation response from server for itemID not sent in request (itemID='" + item.ItemID + "'.");
            }
            var labelResponse = new BarcodeLabelResponse(request);
            // The service-assigned IdentCode is also written back into the caller's original
            // request object, so that object changes as a side effect.
            labelResponse.Request.IdentCode = item.IdentCode;
            labelResponse.IdentCode = item.IdentCode;
            labelResponse.SendingId = response.Envelope.Data.Provider.Sending.SendingID;
            var definition = response.Envelope.LabelDefinition;
            // A missing definition is replaced by a new empty one, so the fields below take the
            // generated type's defaults instead of throwing.
            if (definition == null)
            {
                definition = new EvnoRix.WebServiceBarcode.Client.ServiceReference.GenerateLabelResponseDefinition();
            }
            labelResponse.ColorPrintRequested = definition.ColorPrintRequired;
            labelResponse.ImageFileType = definition.ImageFileType;
            labelResponse.ImageResolution = definition.ImageResolution;
            labelResponse.LabelLayout = definition.LabelLayout;
            labelResponse.PrintAddresses = definition.PrintAddresses;
            // Raw label image bytes for this item, in the image type reported by the definition.
            labelResponse.LabelBinaryData = item.Label;

            // error information
            if (item.Errors != null)
            {
                var errors = CreateErrorsList(item.Errors);
                labelResponse.SetErrors(errors);
            }
            else
            {
                labelResponse.SetErrors(new List<BarcodeError>());
            }

            // warning information
            if (item.Warnings != null)
            {
                var warnings = CreateWarningsList(item.Warnings);
                labelResponse.SetWarnings(warnings);
            }
            else
            {
                labelResponse.SetWarnings(new List<BarcodeWarning>());
            }

            return labelResponse;
        }

        private SingleBarcodesResponse CreateSingleBarcodesResponse(Dictionary<string, SingleBarcodesRequest> requestsMap, EvnoRix.WebServiceBarcode.Client.ServiceReference.GenerateSingleBarcodesResponse responseEnvelope, EvnoRix.WebServiceBarcode.Client.ServiceReference.SingleBarcodesResponseItem item)
        {
            // Same lookup rule as for labels: an unmatched ItemID throws KeyNotFoundException.
            var request = requestsMap[item.ItemID];
            if (request == null)
            {
                throw new ArgumentException("Received a label generation response from server for itemID not sent in request (itemID='" + item.ItemID + "'.");
            }
            var labelResponse = new SingleBarcodesResponse(request);
            // As with labels, the caller's request object gets the service-assigned IdentCode.
            labelResponse.Request.IdentCode = item.IdentCode;
            labelResponse.IdentCode = item.IdentCode;
            labelResponse.SendingId = responseEnvelope.Envelope.Data.Provider.Sending.SendingID;
            var definition = responseEnvelope.Envelope.BarcodeDefinition;
            // The color flag, file type and resolution come from the envelope's barcode definition
            // and are the same for every item in one reply.
            labelResponse.ColorPrintRequested = definition.ColorPrintRequired;
            labelResponse.ImageFileType = definition.ImageFileType;
            labelResponse.ImageResolution = definition.ImageResolution;
            // Each barcode byte array is added to a new list; the arrays themselves are not
            // copied. When Barcodes is null, LabelBinaryData is left unset.
            if (item.Barcodes != null)
            {
                var barcodeData = new List<byte[]>();
                foreach (var data in item.Barcodes)
                {
                    barcodeData.Add(data);
                }
                labelResponse.LabelBinaryData = barcodeData;
            }

            // error information
            if (item.Errors != null)
            {
                var errors = CreateErrorsList(item.Errors);
                labelResponse.SetErrors(errors);
            }
            else
            {
                labelResponse.SetErrors(new List<BarcodeError>());
            }

            // warning information
            if (item.Warnings != null)
            {
                var warnings = CreateWarningsList(item.Warnings);
                labelResponse.SetWarnings(warnings);
            }
            else
            {
                labelResponse.SetWarnings(new List<BarcodeWarning>());
            }



            return labelResponse;
        }

        private IndividualBarcodeResponse CreateIndividualBarcodeResponse(IndividualBarcodeRequest request, EvnoRix.WebServiceBarcode.Client.ServiceReference.BarcodeResponseData responseEnvelope)
        {
            // Copies the barcode bytes, the definition echoed by the service, the color flag and
            // the delivery note reference.
            var response = new IndividualBarcodeResponse(request);
            response.BarcodeData = responseEnvelope.Barcode;
            response.Definition = responseEnvelope.BarcodeDefinition;
            response.ColorPrintRequired = responseEnvelope.ColorPrintRequired;
            response.DeliveryNoteRef = responseEnvelope.DeliveryNoteRef;

            // error information
            if (responseEnvelope.Errors != null)
            {
                var errors = CreateErrorsList(responseEnvelope.Errors);
                response.SetErrors(errors);
            }
            else
            {
                // As elsewhere, errors and warnings become empty lists rather than null when the
                // service sends none.
                response.SetErrors(new List<BarcodeError>());
            }

            // warning information
            if (responseEnvelope.Warnings != null)
            {
                var warnings = CreateWarningsList(responseEnvelope.Warnings);
                response.SetWarnings(warnings);
            }
            else
            {
                response.SetWarnings(new List<BarcodeWarning>());
            }
            return response;
        }

        /// <summary>
        /// Maps one caller request onto the generated Item type, validating the recipient address
        /// and dispatch fields along the way. Optional values are marked through the generated
        /// *Specified flags so that unset values are left out of the XML.
        /// </summary>
        private EvnoRix.WebServiceBarcode.Client.ServiceReference.Item CreateRequestItem(AbstractGenerateRequest request)
        {
            var item = new EvnoRix.WebServiceBarcode.Client.ServiceReference.Item();
            item.ItemID = request.ItemID;
            item.IdentCode = request.IdentCode;
            item.ItemNumber = request.ItemNumber;
            item.Recipient = new EvnoRix.WebServiceBarcode.Client.ServiceReference.Recipient();
            // Validates before reading Address fields. A null Address throws
            // NullReferenceException inside the check.
            CheckAddressValidPrecondition(request.Address);
            item.Recipient.PostIdent = request.Address.PostIdent;
            item.Recipient.City = request.Address.City;
            item.Recipient.Country = request.Address.Country;
            item.Recipient.Mobile = request.Address.Mobile;
            item.Recipient.EMail = request.Address.Email;
            item.Recipient.Phone = request.Address.Phone;
            item.Recipient.PersonallyAddressed =request.Address.PersonallyAddressed ;
            item.Recipient.FirstName = request.Address.FirstName;
            item.Recipient.Name1 = request.Address.Name1;
            item.Recipient.Name2 = request.Address.Name2;
            item.Recipient.Name3 = request.Address.Name3;
            item.Recipient.AddressSuffix = request.Address.AddressSuffix;
            item.Recipient.POBox = request.Address.POBox;
            item.Recipient.FloorNo = request.Address.FloorNo;
            item.Recipient.MailboxNo= request.Address.MailboxNo.ToString();
            item.Recipient.Street = request.Address.Street;
            item.Recipient.HouseNo = request.Address.HouseNo;
            item.Recipient.Title = request.Address.Title;
            item.Recipient.ZIP = request.Address.Zip;
            // Hauskey is sent only when it is set; otherwise the element stays null and is
            // omitted.
            if (request.Address.Hauskey != null)
            {
                item.Recipient.Hauskey = request.Address.Hauskey.ToString();
            }
            if (request.Address.labelLines != null)
            {
                item.Recipient.LabelAddress = request.Address.labelLines;
            }
            item.Attributes = new EvnoRix.WebServiceBarcode.Client.ServiceReference.ServiceCodeAttributes();
            item.Attributes.DeliveryDate = request.DeliveryDate;
            item.Attributes.DeliveryPlace = request.DeliveryPlace;
            item.Attributes.FreeText = request.FreeText;
            item.Attributes.ParcelNo = request.ParcelNo;
            item.Attributes.ParcelTotal = request.ParcelTotal;
            item.Attributes.ProClima = request.ProClima;
            
            // Dimensions is created only when a weight is present, and the weight is sent as its
            // ToString form.
            if (request.Weight != null)
            {
                item.Attributes.Dimensions = new EvnoRix.WebServiceBarcode.Client.ServiceReference.Dimensions();
                item.Attributes.Dimensions.Weight = request.Weight.ToString();
            }
            if (request.UnNumbers != null)
            {
                // Each UN number is converted to its string form, keeping the input order.
                string[] stringNumbers = new string[request.UnNumbers.Length];
                for (int i = 0; i < request.UnNumbers.Length; i++)
                {
                    stringNumbers[i] = request.UnNumbers[i].ToString();
                }
                item.Attributes.UNNumbers = stringNumbers;
            }
            if (request.ReturnInfo != null)
            {
                item.Attributes.ReturnInfo = new ReturnInfoType();
                item.Attributes.ReturnInfo.ReturnNote = request.ReturnInfo.ReturnNote;
                item.Attributes.ReturnInfo.InstructionForReturns = request.ReturnInfo.InstructionForReturns;
                item.Attributes.ReturnInfo.ReturnService = request.ReturnInfo.ReturnService ;
                item.Attributes.ReturnInfo.CustomerIDReturnAddress = request.ReturnInfo.CustomerIDReturnAddress;
            }
            // Rejects a dispatch time given without a dispatch date before any dispatch info is
            // built.
            CheckDispatchInfoValidPrecondition(request.DispatchDate, request.DispatchTime);
            // DateTime.MinValue is the unset marker. DispatchInfo is added only when a date is
            // set, and the time is marked Specified only when it is also set.
            if (request.DispatchDate > DateTime.MinValue)
            {
                item.Attributes.DispatchInfo = new DispatchInfo();
                item.Attributes.DispatchInfo.DispatchDate = request.DispatchDate;
                if (request.DispatchTime > DateTime.MinValue)
                {
                    item.Attributes.DispatchInfo.DispatchTime = request.DispatchTime;
                    item.Attributes.DispatchInfo.DispatchTimeSpecified = true;
                }
            }
            // DeliveryDate, ParcelNo and ParcelTotal were assigned above, but the serializer emits
            // them only when their flags are true. For example, ParcelNo 0 leaves its flag false
            // and the element is omitted.
            if (request.DeliveryDate != DateTime.MinValue)
            {
                item.Attributes.DeliveryDateSpecified = true;
            }
            if (request.ParcelNo > 0)
            {
                item.Attributes.ParcelNoSpecified = true;
            }
            if (request.ParcelTotal > 0)
            {
                item.Attributes.ParcelTotalSpecified = true;
            }
            
            // ProClima is emitted only when true; a false value is left out rather than sent as
            // false.
            item.Attributes.ProClimaSpecified = request.ProClima;

            // Traced: PersonallyAddressed true sets the flag false, so the element is omitted;
            // PersonallyAddressed false sets it true, so the element is sent with the value false.
            item.Recipient.PersonallyAddressedSpecified = !request.Address.PersonallyAddressed;   // FOR SOME REASON THIS FIELDS IS MANDATORY AND SHOUDL BE SET DEFAULT TO NOT BE INLCUDED
            // With no service codes the item gets the single code "ECO". Otherwise the codes are
            // copied in the order GetServiceCodes returns them.
            if (request.GetServiceCodes().Count == 0)
            {
                item.Attributes.PRZL = new string[] { "ECO" };
            }
            else
            {
                var attrs = new List<String>();
                foreach (var service in request.GetServiceCodes())
                {
                    attrs.Add(service);
                }
                item.Attributes.PRZL = attrs.ToArray();
            }

            // additional information
            var additionalInfos = new List<EvnoRix.WebServiceBarcode.Client.ServiceReference.AdditionalData>();
            // Each additional-attribute key becomes the Type of one AdditionalData entry, and its
            // dictionary value becomes the Value.
            foreach (var attributeName in request.GetAdditionalAttributes().Keys)
            {
                var aInfo = new EvnoRix.WebServiceBarcode.Client.ServiceReference.AdditionalData();
                aInfo.Type = attributeName;
                aInfo.Value = request.GetAdditionalAttributes()[attributeName];
                additionalInfos.Add(aInfo);
            }
            // A nonzero amount adds one more entry of type "NN_BETRAG". "F" with en-US formats
            // with a dot and two decimals whatever the thread culture, so 12.5 becomes "12.50".
            if (request.CashOnDeliveryAmount != 0.0f)
            {
                var cashOnDeliveryInfo = new EvnoRix.WebServiceBarcode.Client.ServiceReference.AdditionalData();
                cashOnDeliveryInfo.Type = "NN_BETRAG";
                cashOnDeliveryInfo.Value = request.CashOnDeliveryAmount.ToString("F", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
                additionalInfos.Add(cashOnDeliveryInfo);
            }

            // add additional information 
            var additionalInfoArray = new EvnoRix.WebServiceBarcode.Client.ServiceReference.AdditionalData[additionalInfos.Count];
            int j = 0;
            foreach (var info in additionalInfos)
            {
                additionalInfoArray[j++] = info;
            }
            // The element is set only when at least one entry exists, so an item without extras
            // omits it instead of sending an empty array.
            if (additionalInfos.Count > 0)
            {
                item.AdditionalINFOS = additionalInfoArray;
            }

            // notification
            var notifications = new EvnoRix.WebServiceBarcode.Client.ServiceReference.Notification[request.GetNotificationServices().Count];
            j = 0;
            // A non-empty Email takes precedence and selects EMAIL. Otherwise a non-null Mobile
            // selects SMS. With neither, Communication stays empty and Type keeps its default
            // value.
            foreach (var notification in request.GetNotificationServices())
            {
                var sn = new EvnoRix.WebServiceBarcode.Client.ServiceReference.Notification();
                var snc = new EvnoRix.WebServiceBarcode.Client.ServiceReference.Communication();
                // Set type: SMS or EMAIL
                if (notification.Email != null && notification.Email.Length > 0)
                {
                    snc.Item = notification.Email;
                    snc.ItemElementName = EvnoRix.WebServiceBarcode.Client.ServiceReference.ItemChoiceType.Email;
                    sn.Type = EvnoRix.WebServiceBarcode.Client.ServiceReference.NotificationType.EMAIL;
                }
                else if ( notification.Mobile != null && notification.Mobile.Length >= 0)
                {
                    snc.Item = notification.Mobile;
                    snc.ItemElementName = EvnoRix.WebServiceBarcode.Client.ServiceReference.ItemChoiceType.Mobile;
                    sn.Type = EvnoRix.WebServiceBarcode.Client.ServiceReference.NotificationType.SMS;
                }
                sn.Communication = snc;
                // The numeric service ID is sent as its string form, together with the
                // notification's own language.
                sn.Service = notification.NotificationServiceId.ToString();
                sn.Language = notification.NotificationLanguage;
              
                // set additional information
                sn.FreeText1 = notification.Freetext1;
                sn.FreeText2 = notification.Freetext2;
                sn.DynPic = notification.DynPic;
                sn.NotificationDeliveryInstructions = notification.NotificationDeliveryInstructions;
                notifications[j++] = sn;
            }
            // Unlike AdditionalINFOS, this array is always set and is empty when the request has
            // no notification services.
            item.Notification = notifications;
            return item;
        }

        /// <summary>
        /// Produces one BarcodeError per message, in order. Every caller checks for null before
        /// calling, since a null array would throw in the foreach.
        /// </summary>
        private List<BarcodeError> CreateErrorsList(EvnoRix.WebServiceBarcode.Client.ServiceReference.MessageType[] errorMsgs)
        {
            var errors = new List<BarcodeError>();
            foreach (var error in errorMsgs)
            {
                var err = new BarcodeError(error.Code, error.Message);
                errors.Add(err);
            }
            return errors;
        }

        /// <summary>
        /// Mirrors CreateErrorsList for warnings, preserving message order.
        /// </summary>
        private List<BarcodeWarning> CreateWarningsList(EvnoRix.WebServiceBarcode.Client.ServiceReference.MessageType[] warningMsgs)
        {
            var warnings = new List<BarcodeWarning>();
            foreach (var warn in warningMsgs)
            {
                var warning = new BarcodeWarning(warn.Code, warn.Message);
                warnings.Add(warning);
            }
            return warnings;
        }

        /// <summary>
        /// Only GenerateLabels and GenerateSingleBarcodes call this check. GenerateBarcode,
        /// ValidateCombinations and the Read* methods run without a license.
        /// </summary>
        private void CheckGenerateLabelPreconditions()
        {
            if (String.IsNullOrEmpty(FrankingLicense))
            {
                throw new InvalidOperationException("Missing franking licence. Not allowed to call the generateLabel operation when no franking license has been set.");
            }
        }

        /// <summary>
        /// IsValid decides; the exception message lists the fields that make up an address,
        /// including ZipCode, to show the caller what was sent.
        /// </summary>
        private void CheckAddressValidPrecondition(Address address)
        {
            if (!address.IsValid())
            {
                throw new ArgumentException("Invalid Address. The following required fields are mandatory and not allowed to be empty: name1, zip, city and either street or poBox. (current values: " +
                    "name1='" + address.Name1 + "', street='" + address.Street + "', poBox='" + address.POBox + "', zip='" + address.ZipCode + "', city='" + address.City + "')");
            }
        }

        private void CheckDispatchInfoValidPrecondition(DateTime dispatchDate, DateTime dispatchTime)
        {
            // DateTime.MinValue means unset, so a time is allowed only together with a date.
            if (dispatchDate == DateTime.MinValue && dispatchTime > DateTime.MinValue)
            {
                throw new ArgumentException("Invalid dispatch information. DispatchDate is mandatory if DispatchTime is provided (current values: " +
                    "dispatchDate='" + dispatchDate.ToShortDateString() + "', dispatchTime='" + dispatchTime.ToShortTimeString() + "')");
            }
        }

        /// <summary>
        /// Runs validate on every notification of every request before any envelope is built. An
        /// exception from validate stops the whole call and nothing is sent.
        /// </summary>
        private void CheckNotificationServicesPrecondition(params AbstractGenerateRequest[] labelRequests)
        {
            foreach (var request in labelRequests)
            {
                foreach (var notificationService in request.GetNotificationServices())
                {
                    notificationService.validate();
                }
            }
        }
    }
}
