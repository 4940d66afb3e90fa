namespace EvnoRix.WebServiceBarcode.Client.ServiceReference {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="https://wsbc.post.ch/wsbc/barcode/v2_4", ConfigurationName="ServiceReference.BarcodePortType")]
    public interface BarcodePortType {
        
        [System.ServiceModel.OperationContractAttribute(Action="GenerateLabel", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GenerateLabelResponse1 GenerateLabel(GenerateLabelRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="GenerateSingleBarcodes", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GenerateSingleBarcodesResponse1 GenerateSingleBarcodes(GenerateSingleBarcodesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="GenerateBarcode", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GenerateBarcodeResponse1 GenerateBarcode(GenerateBarcodeRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="ValidateCombination", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ValidateCombinationResponse1 ValidateCombination(ValidateCombinationRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="ReadServiceGroups", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ReadServiceGroupsResponse1 ReadServiceGroups(ReadServiceGroupsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="ReadBasicServices", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ReadBasicServicesResponse1 ReadBasicServices(ReadBasicServicesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="ReadAdditionalServices", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ReadAdditionalServicesResponse1 ReadAdditionalServices(ReadAdditionalServicesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="ReadDeliveryInstructions", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ReadDeliveryInstructionsResponse1 ReadDeliveryInstructions(ReadDeliveryInstructionsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="ReadLabelLayouts", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ReadLabelLayoutsResponse1 ReadLabelLayouts(ReadLabelLayoutsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="ReadAllowedServicesByFrankingLicense", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ReadAllowedServicesByFrankingLicenseResponse1 ReadAllowedServicesByFrankingLicense(ReadAllowedServicesByFrankingLicenseRequest request);
    }
}
