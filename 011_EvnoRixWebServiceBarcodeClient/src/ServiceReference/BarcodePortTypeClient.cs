namespace EvnoRix.WebServiceBarcode.Client.ServiceReference {
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class BarcodePortTypeClient : System.ServiceModel.ClientBase<BarcodePortType>, BarcodePortType {
        
        public BarcodePortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GenerateLabelResponse1 BarcodePortType.GenerateLabel(GenerateLabelRequest request) {
            return base.Channel.GenerateLabel(request);
        }
        
        public GenerateLabelResponse GenerateLabel(GenerateLabel GenerateLabel1) {
            GenerateLabelRequest inValue = new GenerateLabelRequest();
            inValue.GenerateLabel = GenerateLabel1;
            GenerateLabelResponse1 retVal = ((BarcodePortType)(this)).GenerateLabel(inValue);
            return retVal.GenerateLabelResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GenerateSingleBarcodesResponse1 BarcodePortType.GenerateSingleBarcodes(GenerateSingleBarcodesRequest request) {
            return base.Channel.GenerateSingleBarcodes(request);
        }
        
        public GenerateSingleBarcodesResponse GenerateSingleBarcodes(GenerateSingleBarcodes GenerateSingleBarcodes1) {
            GenerateSingleBarcodesRequest inValue = new GenerateSingleBarcodesRequest();
            inValue.GenerateSingleBarcodes = GenerateSingleBarcodes1;
            GenerateSingleBarcodesResponse1 retVal = ((BarcodePortType)(this)).GenerateSingleBarcodes(inValue);
            return retVal.GenerateSingleBarcodesResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GenerateBarcodeResponse1 BarcodePortType.GenerateBarcode(GenerateBarcodeRequest request) {
            return base.Channel.GenerateBarcode(request);
        }
        
        public GenerateBarcodeResponse GenerateBarcode(GenerateBarcode GenerateBarcode1) {
            GenerateBarcodeRequest inValue = new GenerateBarcodeRequest();
            inValue.GenerateBarcode = GenerateBarcode1;
            GenerateBarcodeResponse1 retVal = ((BarcodePortType)(this)).GenerateBarcode(inValue);
            return retVal.GenerateBarcodeResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ValidateCombinationResponse1 BarcodePortType.ValidateCombination(ValidateCombinationRequest request) {
            return base.Channel.ValidateCombination(request);
        }
        
        public ValidateCombinationResponse ValidateCombination(ValidateCombination ValidateCombination1) {
            ValidateCombinationRequest inValue = new ValidateCombinationRequest();
            inValue.ValidateCombination = ValidateCombination1;
            ValidateCombinationResponse1 retVal = ((BarcodePortType)(this)).ValidateCombination(inValue);
            return retVal.ValidateCombinationResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ReadServiceGroupsResponse1 BarcodePortType.ReadServiceGroups(ReadServiceGroupsRequest request) {
            return base.Channel.ReadServiceGroups(request);
        }
        
        public ReadServiceGroupsResponse ReadServiceGroups(ReadServiceGroups ReadServiceGroups1) {
            ReadServiceGroupsRequest inValue = new ReadServiceGroupsRequest();
            inValue.ReadServiceGroups = ReadServiceGroups1;
            ReadServiceGroupsResponse1 retVal = ((BarcodePortType)(this)).ReadServiceGroups(inValue);
            return retVal.ReadServiceGroupsResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ReadBasicServicesResponse1 BarcodePortType.ReadBasicServices(ReadBasicServicesRequest request) {
            return base.Channel.ReadBasicServices(request);
        }
        
        public ReadBasicServicesResponse ReadBasicServices(ReadBasicServices ReadBasicServices1) {
            ReadBasicServicesRequest inValue = new ReadBasicServicesRequest();
            inValue.ReadBasicServices = ReadBasicServices1;
            ReadBasicServicesResponse1 retVal = ((BarcodePortType)(this)).ReadBasicServices(inValue);
            return retVal.ReadBasicServicesResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ReadAdditionalServicesResponse1 BarcodePortType.ReadAdditionalServices(ReadAdditionalServicesRequest request) {
            return base.Channel.ReadAdditionalServices(request);
        }
        
        public ReadAdditionalServicesResponse ReadAdditionalServices(ReadAdditionalServices ReadAdditionalServices1) {
            ReadAdditionalServicesRequest inValue = new ReadAdditionalServicesRequest();
            inValue.ReadAdditionalServices = ReadAdditionalServices1;
            ReadAdditionalServicesResponse1 retVal = ((BarcodePortType)(this)).ReadAdditionalServices(inValue);
            return retVal.ReadAdditionalServicesResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ReadDeliveryInstructionsResponse1 BarcodePortType.ReadDeliveryInstructions(ReadDeliveryInstructionsRequest request) {
            return base.Channel.ReadDeliveryInstructions(request);
        }
        
        public ReadDeliveryInstructionsResponse ReadDeliveryInstructions(ReadDeliveryInstructions ReadDeliveryInstructions1) {
            ReadDeliveryInstructionsRequest inValue = new ReadDeliveryInstructionsRequest();
            inValue.ReadDeliveryInstructions = ReadDeliveryInstructions1;
            ReadDeliveryInstructionsResponse1 retVal = ((BarcodePortType)(this)).ReadDeliveryInstructions(inValue);
            return retVal.ReadDeliveryInstructionsResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ReadLabelLayoutsResponse1 BarcodePortType.ReadLabelLayouts(ReadLabelLayoutsRequest request) {
            return base.Channel.ReadLabelLayouts(request);
        }
        
        public ReadLabelLayoutsResponse ReadLabelLayouts(ReadLabelLayouts ReadLabelLayouts1) {
            ReadLabelLayoutsRequest inValue = new ReadLabelLayoutsRequest();
            inValue.ReadLabelLayouts = ReadLabelLayouts1;
            ReadLabelLayoutsResponse1 retVal = ((BarcodePortType)(this)).ReadLabelLayouts(inValue);
            return retVal.ReadLabelLayoutsResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ReadAllowedServicesByFrankingLicenseResponse1 BarcodePortType.ReadAllowedServicesByFrankingLicense(ReadAllowedServicesByFrankingLicenseRequest request) {
            return base.Channel.ReadAllowedServicesByFrankingLicense(request);
        }
        
        public ReadAllowedServicesByFrankingLicenseResponse ReadAllowedServicesByFrankingLicense(ReadAllowedServicesByFrankingLicense ReadAllowedServicesByFrankingLicense1) {
            ReadAllowedServicesByFrankingLicenseRequest inValue = new ReadAllowedServicesByFrankingLicenseRequest();
            inValue.ReadAllowedServicesByFrankingLicense = ReadAllowedServicesByFrankingLicense1;
            ReadAllowedServicesByFrankingLicenseResponse1 retVal = ((BarcodePortType)(this)).ReadAllowedServicesByFrankingLicense(inValue);
            return retVal.ReadAllowedServicesByFrankingLicenseResponse;
        }
    }
}
