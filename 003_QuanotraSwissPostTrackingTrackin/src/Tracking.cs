namespace Quanotra.SwissPost.Tracking.Tracking {
using System.Diagnostics;
using System.Xml.Serialization;
using System.Xml.Schema;
using System;
using System.ComponentModel;
using System.ServiceModel;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.post.ch/npp/trackandtracews/v02/common")]
    public class VersioningType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string wSVersionField;

        private string schemaVersionField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public string WSVersion {
            get {
                return this.wSVersionField;
            }
            set {
                this.wSVersionField = value;
                this.RaisePropertyChanged("WSVersion");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=1)]
        public string SchemaVersion {
            get {
                return this.schemaVersionField;
            }
            set {
                this.schemaVersionField = value;
                this.RaisePropertyChanged("SchemaVersion");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [ServiceContractAttribute(Namespace="http://www.post.ch/npp/trackandtracedfuws/v02", ConfigurationName="Tracking.TrackAndTraceDFUWSPort")]
    internal interface TrackAndTraceDFUWSPort {
        
        [ServiceKnownTypeAttribute(typeof(VersioningType))]
        [FaultContractAttribute(typeof(LogEntryType[]), Action="http://www.w3.org/2005/08/addressing/soap/fault", Name="TrackAndTraceLog", Namespace="http://www.post.ch/npp/trackandtracews/v02/trackandtracelog")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        [OperationContractAttribute(Action="http://www.post.ch/npp/trackandtracedfuws/v02/TrackAndTraceDFUWSPort/ShipmentsSearchRe" +
            "quest", ReplyAction="http://www.post.ch/npp/trackandtracedfuws/v02/TrackAndTraceDFUWSPort/ShipmentsSearchRe" +
            "sponse")]
        [ServiceKnownTypeAttribute(typeof(FileType))]
        ShipmentsSearchResponse ShipmentsSearch(ShipmentsSearchRequest request);

        [ServiceKnownTypeAttribute(typeof(FileType))]
        [FaultContractAttribute(typeof(LogEntryType[]), Action="http://www.w3.org/2005/08/addressing/soap/fault", Name="TrackAndTraceLog", Namespace="http://www.post.ch/npp/trackandtracews/v02/trackandtracelog")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        [OperationContractAttribute(Action="http://www.post.ch/npp/trackandtracedfuws/v02/TrackAndTraceDFUWSPort/GetShipmentImageR" +
            "equest", ReplyAction="http://www.post.ch/npp/trackandtracedfuws/v02/TrackAndTraceDFUWSPort/GetShipmentImageR" +
            "esponse")]
        [ServiceKnownTypeAttribute(typeof(VersioningType))]
        GetShipmentImageResponse GetShipmentImage(GetShipmentImageRequest request);

        [ServiceKnownTypeAttribute(typeof(VersioningType))]
        [FaultContractAttribute(typeof(LogEntryType[]), Action="http://www.w3.org/2005/08/addressing/soap/fault", Name="TrackAndTraceLog", Namespace="http://www.post.ch/npp/trackandtracews/v02/trackandtracelog")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        [OperationContractAttribute(Action="http://www.post.ch/npp/trackandtracedfuws/v02/TrackAndTraceDFUWSPort/GetShipmentSignat" +
            "ureRequest", ReplyAction="http://www.post.ch/npp/trackandtracedfuws/v02/TrackAndTraceDFUWSPort/GetShipmentSignat" +
            "ureResponse")]
        [ServiceKnownTypeAttribute(typeof(FileType))]
        GetShipmentSignatureResponse GetShipmentSignature(GetShipmentSignatureRequest request);

        [ServiceKnownTypeAttribute(typeof(VersioningType))]
        [FaultContractAttribute(typeof(LogEntryType[]), Action="http://www.w3.org/2005/08/addressing/soap/fault", Name="TrackAndTraceLog", Namespace="http://www.post.ch/npp/trackandtracews/v02/trackandtracelog")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        [OperationContractAttribute(Action="http://www.post.ch/npp/trackandtracedfuws/v02/TrackAndTraceDFUWSPort/GetTransportDocum" +
            "entRequest", ReplyAction="http://www.post.ch/npp/trackandtracedfuws/v02/TrackAndTraceDFUWSPort/GetTransportDocum" +
            "entResponse")]
        [ServiceKnownTypeAttribute(typeof(FileType))]
        GetTransportDocumentResponse GetTransportDocument(GetTransportDocumentRequest request);

        [ServiceKnownTypeAttribute(typeof(VersioningType))]
        [FaultContractAttribute(typeof(LogEntryType[]), Action="http://www.w3.org/2005/08/addressing/soap/fault", Name="TrackAndTraceLog", Namespace="http://www.post.ch/npp/trackandtracews/v02/trackandtracelog")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        [OperationContractAttribute(Action="http://www.post.ch/npp/trackandtracedfuws/v02/TrackAndTraceDFUWSPort/GetSignatureDocum" +
            "entRequest", ReplyAction="http://www.post.ch/npp/trackandtracedfuws/v02/TrackAndTraceDFUWSPort/GetSignatureDocum" +
            "entResponse")]
        [ServiceKnownTypeAttribute(typeof(FileType))]
        GetSignatureDocumentResponse GetSignatureDocument(GetSignatureDocumentRequest request);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    internal class TrackAndTraceDFUWSPortClient : System.ServiceModel.ClientBase<TrackAndTraceDFUWSPort>, TrackAndTraceDFUWSPort {
        
        public TrackAndTraceDFUWSPortClient() {
        }
        
        public TrackAndTraceDFUWSPortClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public TrackAndTraceDFUWSPortClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public TrackAndTraceDFUWSPortClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public TrackAndTraceDFUWSPortClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ShipmentsSearchResponse TrackAndTraceDFUWSPort.ShipmentsSearch(ShipmentsSearchRequest request) {
            return base.Channel.ShipmentsSearch(request);
        }
        
        public EnvelopeType[] ShipmentsSearch(LanguageType language, ShipmentNumbersType ShipmentNumbers, string Identity) {
            ShipmentsSearchRequest inValue = new ShipmentsSearchRequest();
            inValue.language = language;
            inValue.ShipmentNumbers = ShipmentNumbers;
            inValue.Identity = Identity;
            ShipmentsSearchResponse retVal = ((TrackAndTraceDFUWSPort)(this)).ShipmentsSearch(inValue);
            return retVal.Envelope;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetShipmentImageResponse TrackAndTraceDFUWSPort.GetShipmentImage(GetShipmentImageRequest request) {
            return base.Channel.GetShipmentImage(request);
        }
        
        public ImageType GetShipmentImage(string ImageId, string Identity) {
            GetShipmentImageRequest inValue = new GetShipmentImageRequest();
            inValue.ImageId = ImageId;
            inValue.Identity = Identity;
            GetShipmentImageResponse retVal = ((TrackAndTraceDFUWSPort)(this)).GetShipmentImage(inValue);
            return retVal.Image;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetShipmentSignatureResponse TrackAndTraceDFUWSPort.GetShipmentSignature(GetShipmentSignatureRequest request) {
            return base.Channel.GetShipmentSignature(request);
        }
        
        public FileType GetShipmentSignature(string SignatureId, string Identity) {
            GetShipmentSignatureRequest inValue = new GetShipmentSignatureRequest();
            inValue.SignatureId = SignatureId;
            inValue.Identity = Identity;
            GetShipmentSignatureResponse retVal = ((TrackAndTraceDFUWSPort)(this)).GetShipmentSignature(inValue);
            return retVal.Image;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetTransportDocumentResponse TrackAndTraceDFUWSPort.GetTransportDocument(GetTransportDocumentRequest request) {
            return base.Channel.GetTransportDocument(request);
        }
        
        public FileType GetTransportDocument(string TransportDocumentId) {
            GetTransportDocumentRequest inValue = new GetTransportDocumentRequest();
            inValue.TransportDocumentId = TransportDocumentId;
            GetTransportDocumentResponse retVal = ((TrackAndTraceDFUWSPort)(this)).GetTransportDocument(inValue);
            return retVal.Document;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetSignatureDocumentResponse TrackAndTraceDFUWSPort.GetSignatureDocument(GetSignatureDocumentRequest request) {
            return base.Channel.GetSignatureDocument(request);
        }
        
        public FileType GetSignatureDocument(string ShipmentNumber, LanguageType Language, string BarcodeNumber, bool PostHeader) {
            GetSignatureDocumentRequest inValue = new GetSignatureDocumentRequest();
            inValue.ShipmentNumber = ShipmentNumber;
            inValue.Language = Language;
            inValue.BarcodeNumber = BarcodeNumber;
            inValue.PostHeader = PostHeader;
            GetSignatureDocumentResponse retVal = ((TrackAndTraceDFUWSPort)(this)).GetSignatureDocument(inValue);
            return retVal.Document;
        }
    }
}
