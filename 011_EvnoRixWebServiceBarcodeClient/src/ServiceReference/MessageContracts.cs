namespace EvnoRix.WebServiceBarcode.Client.ServiceReference {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class GenerateBarcodeRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://wsbc.post.ch/wsbc/barcode/v2_4/types", Order=0)]
        public GenerateBarcode GenerateBarcode;
        
        public GenerateBarcodeRequest() {
        }
        
        public GenerateBarcodeRequest(GenerateBarcode GenerateBarcode) {
            this.GenerateBarcode = GenerateBarcode;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class GenerateBarcodeResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://wsbc.post.ch/wsbc/barcode/v2_4/types", Order=0)]
        public GenerateBarcodeResponse GenerateBarcodeResponse;
        
        public GenerateBarcodeResponse1() {
        }
        
        public GenerateBarcodeResponse1(GenerateBarcodeResponse GenerateBarcodeResponse) {
            this.GenerateBarcodeResponse = GenerateBarcodeResponse;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class ValidateCombinationRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://wsbc.post.ch/wsbc/barcode/v2_4/types", Order=0)]
        public ValidateCombination ValidateCombination;
        
        public ValidateCombinationRequest() {
        }
        
        public ValidateCombinationRequest(ValidateCombination ValidateCombination) {
            this.ValidateCombination = ValidateCombination;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class ValidateCombinationResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://wsbc.post.ch/wsbc/barcode/v2_4/types", Order=0)]
        public ValidateCombinationResponse ValidateCombinationResponse;
        
        public ValidateCombinationResponse1() {
        }
        
        public ValidateCombinationResponse1(ValidateCombinationResponse ValidateCombinationResponse) {
            this.ValidateCombinationResponse = ValidateCombinationResponse;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class ReadServiceGroupsRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://wsbc.post.ch/wsbc/barcode/v2_4/types", Order=0)]
        public ReadServiceGroups ReadServiceGroups;
        
        public ReadServiceGroupsRequest() {
        }
        
        public ReadServiceGroupsRequest(ReadServiceGroups ReadServiceGroups) {
            this.ReadServiceGroups = ReadServiceGroups;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class ReadServiceGroupsResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://wsbc.post.ch/wsbc/barcode/v2_4/types", Order=0)]
        public ReadServiceGroupsResponse ReadServiceGroupsResponse;
        
        public ReadServiceGroupsResponse1() {
        }
        
        public ReadServiceGroupsResponse1(ReadServiceGroupsResponse ReadServiceGroupsResponse) {
            this.ReadServiceGroupsResponse = ReadServiceGroupsResponse;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class ReadBasicServicesRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://wsbc.post.ch/wsbc/barcode/v2_4/types", Order=0)]
        public ReadBasicServices ReadBasicServices;
        
        public ReadBasicServicesRequest() {
        }
        
        public ReadBasicServicesRequest(ReadBasicServices ReadBasicServices) {
            this.ReadBasicServices = ReadBasicServices;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class ReadBasicServicesResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://wsbc.post.ch/wsbc/barcode/v2_4/types", Order=0)]
        public ReadBasicServicesResponse ReadBasicServicesResponse;
        
        public ReadBasicServicesResponse1() {
        }
        
        public ReadBasicServicesResponse1(ReadBasicServicesResponse ReadBasicServicesResponse) {
            this.ReadBasicServicesResponse = ReadBasicServicesResponse;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class ReadAdditionalServicesRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://wsbc.post.ch/wsbc/barcode/v2_4/types", Order=0)]
        public ReadAdditionalServices ReadAdditionalServices;
        
        public ReadAdditionalServicesRequest() {
        }
        
        public ReadAdditionalServicesRequest(ReadAdditionalServices ReadAdditionalServices) {
            this.ReadAdditionalServices = ReadAdditionalServices;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class ReadAdditionalServicesResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://wsbc.post.ch/wsbc/barcode/v2_4/types", Order=0)]
        public ReadAdditionalServicesResponse ReadAdditionalServicesResponse;
        
        public ReadAdditionalServicesResponse1() {
        }
        
        public ReadAdditionalServicesResponse1(ReadAdditionalServicesResponse ReadAdditionalServicesResponse) {
            this.ReadAdditionalServicesResponse = ReadAdditionalServicesResponse;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class ReadDeliveryInstructionsRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://wsbc.post.ch/wsbc/barcode/v2_4/types", Order=0)]
        public ReadDeliveryInstructions ReadDeliveryInstructions;
        
        public ReadDeliveryInstructionsRequest() {
        }
        
        public ReadDeliveryInstructionsRequest(ReadDeliveryInstructions ReadDeliveryInstructions) {
            this.ReadDeliveryInstructions = ReadDeliveryInstructions;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class ReadDeliveryInstructionsResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://wsbc.post.ch/wsbc/barcode/v2_4/types", Order=0)]
        public ReadDeliveryInstructionsResponse ReadDeliveryInstructionsResponse;
        
        public ReadDeliveryInstructionsResponse1() {
        }
        
        public ReadDeliveryInstructionsResponse1(ReadDeliveryInstructionsResponse ReadDeliveryInstructionsResponse) {
            this.ReadDeliveryInstructionsResponse = ReadDeliveryInstructionsResponse;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class ReadLabelLayoutsRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://wsbc.post.ch/wsbc/barcode/v2_4/types", Order=0)]
        public ReadLabelLayouts ReadLabelLayouts;
        
        public ReadLabelLayoutsRequest() {
        }
        
        public ReadLabelLayoutsRequest(ReadLabelLayouts ReadLabelLayouts) {
            this.ReadLabelLayouts = ReadLabelLayouts;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class ReadLabelLayoutsResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://wsbc.post.ch/wsbc/barcode/v2_4/types", Order=0)]
        public ReadLabelLayoutsResponse ReadLabelLayoutsResponse;
        
        public ReadLabelLayoutsResponse1() {
        }
        
        public ReadLabelLayoutsResponse1(ReadLabelLayoutsResponse ReadLabelLayoutsResponse) {
            this.ReadLabelLayoutsResponse = ReadLabelLayoutsResponse;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class ReadAllowedServicesByFrankingLicenseRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://wsbc.post.ch/wsbc/barcode/v2_4/types", Order=0)]
        public ReadAllowedServicesByFrankingLicense ReadAllowedServicesByFrankingLicense;
        
        public ReadAllowedServicesByFrankingLicenseRequest() {
        }
        
        public ReadAllowedServicesByFrankingLicenseRequest(ReadAllowedServicesByFrankingLicense ReadAllowedServicesByFrankingLicense) {
            this.ReadAllowedServicesByFrankingLicense = ReadAllowedServicesByFrankingLicense;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class ReadAllowedServicesByFrankingLicenseResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://wsbc.post.ch/wsbc/barcode/v2_4/types", Order=0)]
        public ReadAllowedServicesByFrankingLicenseResponse ReadAllowedServicesByFrankingLicenseResponse;
        
        public ReadAllowedServicesByFrankingLicenseResponse1() {
        }
        
        public ReadAllowedServicesByFrankingLicenseResponse1(ReadAllowedServicesByFrankingLicenseResponse ReadAllowedServicesByFrankingLicenseResponse) {
            this.ReadAllowedServicesByFrankingLicenseResponse = ReadAllowedServicesByFrankingLicenseResponse;
        }
    }
}
