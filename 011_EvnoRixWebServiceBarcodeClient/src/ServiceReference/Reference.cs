namespace EvnoRix.WebServiceBarcode.Client.ServiceReference {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="https://wsbc.post.ch/wsbc/barcode/v2_4/types")]
    public class GenerateLabelResponseEnvelopeData : object, System.ComponentModel.INotifyPropertyChanged {
        
        private GenerateLabelResponseEnvelopeDataProvider providerField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public GenerateLabelResponseEnvelopeDataProvider Provider {
            get {
                return this.providerField;
            }
            set {
                this.providerField = value;
                this.RaisePropertyChanged("Provider");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="https://wsbc.post.ch/wsbc/barcode/v2_4/types")]
    public class GenerateLabelResponseEnvelopeDataProvider : object, System.ComponentModel.INotifyPropertyChanged {
        
        private GenerateLabelResponseEnvelopeDataProviderSending sendingField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public GenerateLabelResponseEnvelopeDataProviderSending Sending {
            get {
                return this.sendingField;
            }
            set {
                this.sendingField = value;
                this.RaisePropertyChanged("Sending");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="https://wsbc.post.ch/wsbc/barcode/v2_4/types")]
    public class GenerateLabelResponseEnvelopeDataProviderSending : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string sendingIDField;
        
        private LabelResponseItem[] itemField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string SendingID {
            get {
                return this.sendingIDField;
            }
            set {
                this.sendingIDField = value;
                this.RaisePropertyChanged("SendingID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Item", Order=1)]
        public LabelResponseItem[] Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
                this.RaisePropertyChanged("Item");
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
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class GenerateLabelRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://wsbc.post.ch/wsbc/barcode/v2_4/types", Order=0)]
        public GenerateLabel GenerateLabel;
        
        public GenerateLabelRequest() {
        }
        
        public GenerateLabelRequest(GenerateLabel GenerateLabel) {
            this.GenerateLabel = GenerateLabel;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class GenerateLabelResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://wsbc.post.ch/wsbc/barcode/v2_4/types", Order=0)]
        public GenerateLabelResponse GenerateLabelResponse;
        
        public GenerateLabelResponse1() {
        }
        
        public GenerateLabelResponse1(GenerateLabelResponse GenerateLabelResponse) {
            this.GenerateLabelResponse = GenerateLabelResponse;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="https://wsbc.post.ch/wsbc/barcode/v2_4/types")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="https://wsbc.post.ch/wsbc/barcode/v2_4/types", IsNullable=false)]
    public class GenerateSingleBarcodes : object, System.ComponentModel.INotifyPropertyChanged {
        
        private Language languageField;

        private GenerateSingleBarcodesEnvelope envelopeField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Language Language {
            get {
                return this.languageField;
            }
            set {
                this.languageField = value;
                this.RaisePropertyChanged("Language");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public GenerateSingleBarcodesEnvelope Envelope {
            get {
                return this.envelopeField;
            }
            set {
                this.envelopeField = value;
                this.RaisePropertyChanged("Envelope");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="https://wsbc.post.ch/wsbc/barcode/v2_4/types")]
    public class GenerateSingleBarcodesEnvelope : object, System.ComponentModel.INotifyPropertyChanged {
        
        private SingleBarcodesDefinition barcodeDefinitionField;
        
        private SingleBarcodesFileInfos fileInfosField;
        
        private LabelData dataField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public SingleBarcodesDefinition BarcodeDefinition {
            get {
                return this.barcodeDefinitionField;
            }
            set {
                this.barcodeDefinitionField = value;
                this.RaisePropertyChanged("BarcodeDefinition");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public SingleBarcodesFileInfos FileInfos {
            get {
                return this.fileInfosField;
            }
            set {
                this.fileInfosField = value;
                this.RaisePropertyChanged("FileInfos");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public LabelData Data {
            get {
                return this.dataField;
            }
            set {
                this.dataField = value;
                this.RaisePropertyChanged("Data");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="https://wsbc.post.ch/wsbc/barcode/v2_4/types")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="https://wsbc.post.ch/wsbc/barcode/v2_4/types", IsNullable=false)]
    public class GenerateSingleBarcodesResponse : object, System.ComponentModel.INotifyPropertyChanged {
        
        private GenerateSingleBarcodesResponseEnvelope envelopeField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public GenerateSingleBarcodesResponseEnvelope Envelope {
            get {
                return this.envelopeField;
            }
            set {
                this.envelopeField = value;
                this.RaisePropertyChanged("Envelope");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="https://wsbc.post.ch/wsbc/barcode/v2_4/types")]
    public class GenerateSingleBarcodesResponseEnvelope : object, System.ComponentModel.INotifyPropertyChanged {
        
        private SingleBarcodesResponseDefinition barcodeDefinitionField;
        
        private GenerateSingleBarcodesResponseEnvelopeData dataField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public SingleBarcodesResponseDefinition BarcodeDefinition {
            get {
                return this.barcodeDefinitionField;
            }
            set {
                this.barcodeDefinitionField = value;
                this.RaisePropertyChanged("BarcodeDefinition");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public GenerateSingleBarcodesResponseEnvelopeData Data {
            get {
                return this.dataField;
            }
            set {
                this.dataField = value;
                this.RaisePropertyChanged("Data");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="https://wsbc.post.ch/wsbc/barcode/v2_4/types")]
    public class GenerateSingleBarcodesResponseEnvelopeData : object, System.ComponentModel.INotifyPropertyChanged {
        
        private GenerateSingleBarcodesResponseEnvelopeDataProvider providerField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public GenerateSingleBarcodesResponseEnvelopeDataProvider Provider {
            get {
                return this.providerField;
            }
            set {
                this.providerField = value;
                this.RaisePropertyChanged("Provider");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="https://wsbc.post.ch/wsbc/barcode/v2_4/types")]
    public class GenerateSingleBarcodesResponseEnvelopeDataProvider : object, System.ComponentModel.INotifyPropertyChanged {
        
        private GenerateSingleBarcodesResponseEnvelopeDataProviderSending sendingField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public GenerateSingleBarcodesResponseEnvelopeDataProviderSending Sending {
            get {
                return this.sendingField;
            }
            set {
                this.sendingField = value;
                this.RaisePropertyChanged("Sending");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="https://wsbc.post.ch/wsbc/barcode/v2_4/types")]
    public class GenerateSingleBarcodesResponseEnvelopeDataProviderSending : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string sendingIDField;
        
        private SingleBarcodesResponseItem[] itemField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string SendingID {
            get {
                return this.sendingIDField;
            }
            set {
                this.sendingIDField = value;
                this.RaisePropertyChanged("SendingID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Item", Order=1)]
        public SingleBarcodesResponseItem[] Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
                this.RaisePropertyChanged("Item");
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
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class GenerateSingleBarcodesRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://wsbc.post.ch/wsbc/barcode/v2_4/types", Order=0)]
        public GenerateSingleBarcodes GenerateSingleBarcodes;
        
        public GenerateSingleBarcodesRequest() {
        }
        
        public GenerateSingleBarcodesRequest(GenerateSingleBarcodes GenerateSingleBarcodes) {
            this.GenerateSingleBarcodes = GenerateSingleBarcodes;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class GenerateSingleBarcodesResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://wsbc.post.ch/wsbc/barcode/v2_4/types", Order=0)]
        public GenerateSingleBarcodesResponse GenerateSingleBarcodesResponse;
        
        public GenerateSingleBarcodesResponse1() {
        }
        
        public GenerateSingleBarcodesResponse1(GenerateSingleBarcodesResponse GenerateSingleBarcodesResponse) {
            this.GenerateSingleBarcodesResponse = GenerateSingleBarcodesResponse;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="https://wsbc.post.ch/wsbc/barcode/v2_4/types")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="https://wsbc.post.ch/wsbc/barcode/v2_4/types", IsNullable=false)]
    public class ReadServiceGroups : object, System.ComponentModel.INotifyPropertyChanged {
        
        private Language itemField;
        
        [System.Xml.Serialization.XmlElementAttribute("Language", Order=0)]
        public Language Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
                this.RaisePropertyChanged("Item");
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
}
