namespace EvnoRix.WebServiceBarcode.Client.ServiceReference {

#pragma warning disable 1591

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="https://wsbc.post.ch/wsbc/barcode/v2_4/types")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="https://wsbc.post.ch/wsbc/barcode/v2_4/types", IsNullable=false)]
    public class GenerateLabel : object, System.ComponentModel.INotifyPropertyChanged {
        private Language languageField;

        private GenerateLabelEnvelope envelopeField;

        /// <remarks/>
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

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public GenerateLabelEnvelope Envelope {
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
    public class GenerateLabelEnvelope : object, System.ComponentModel.INotifyPropertyChanged {
        private GenerateLabelDefinition labelDefinitionField;

        private GenerateLabelFileInfos fileInfosField;

        private LabelData dataField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public GenerateLabelDefinition LabelDefinition {
            get {
                return this.labelDefinitionField;
            }
            set {
                this.labelDefinitionField = value;
                this.RaisePropertyChanged("LabelDefinition");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public GenerateLabelFileInfos FileInfos {
            get {
                return this.fileInfosField;
            }
            set {
                this.fileInfosField = value;
                this.RaisePropertyChanged("FileInfos");
            }
        }

        /// <remarks/>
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://wsbc.post.ch/wsbc/barcode/v2_4/types")]
    public class GenerateLabelDefinition : LabelDefinition {
        private PrintAddressesType printAddressesField;

        private string imageFileTypeField;

        private int imageResolutionField;

        private bool printPreviewField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public PrintAddressesType PrintAddresses {
            get {
                return this.printAddressesField;
            }
            set {
                this.printAddressesField = value;
                this.RaisePropertyChanged("PrintAddresses");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string ImageFileType {
            get {
                return this.imageFileTypeField;
            }
            set {
                this.imageFileTypeField = value;
                this.RaisePropertyChanged("ImageFileType");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public int ImageResolution {
            get {
                return this.imageResolutionField;
            }
            set {
                this.imageResolutionField = value;
                this.RaisePropertyChanged("ImageResolution");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public bool PrintPreview {
            get {
                return this.printPreviewField;
            }
            set {
                this.printPreviewField = value;
                this.RaisePropertyChanged("PrintPreview");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="https://wsbc.post.ch/wsbc/barcode/v2_4/types")]
    public class GenerateLabelFileInfos : object, System.ComponentModel.INotifyPropertyChanged {
        private string frankingLicenseField;

        private bool ppFrankingField;

        private GenerateLabelCustomer customerField;

        private string customerSystemField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string FrankingLicense {
            get {
                return this.frankingLicenseField;
            }
            set {
                this.frankingLicenseField = value;
                this.RaisePropertyChanged("FrankingLicense");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public bool PpFranking {
            get {
                return this.ppFrankingField;
            }
            set {
                this.ppFrankingField = value;
                this.RaisePropertyChanged("PpFranking");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public GenerateLabelCustomer Customer {
            get {
                return this.customerField;
            }
            set {
                this.customerField = value;
                this.RaisePropertyChanged("Customer");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string CustomerSystem {
            get {
                return this.customerSystemField;
            }
            set {
                this.customerSystemField = value;
                this.RaisePropertyChanged("CustomerSystem");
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
    public class GenerateLabelCustomer : object, System.ComponentModel.INotifyPropertyChanged {
        private string name1Field;

        private string name2Field;

        private string streetField;

        private string pOBoxField;

        private string zIPField;

        private string cityField;

        private string countryField;

        private byte[] logoField;

        private string logoFormatField;

        private int logoRotationField;

        private bool logoRotationSpecifiedField;

        private LogoAspectRatio logoAspectRatioField;

        private bool logoAspectRatioSpecifiedField;

        private LogoHorizontalAlign logoHorizontalAlignField;

        private bool logoHorizontalAlignSpecifiedField;

        private LogoVerticalAlign logoVerticalAlignField;

        private bool logoVerticalAlignSpecifiedField;

        private string domicilePostOfficeField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Name1 {
            get {
                return this.name1Field;
            }
            set {
                this.name1Field = value;
                this.RaisePropertyChanged("Name1");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Name2 {
            get {
                return this.name2Field;
            }
            set {
                this.name2Field = value;
                this.RaisePropertyChanged("Name2");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string Street {
            get {
                return this.streetField;
            }
            set {
                this.streetField = value;
                this.RaisePropertyChanged("Street");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string POBox {
            get {
                return this.pOBoxField;
            }
            set {
                this.pOBoxField = value;
                this.RaisePropertyChanged("POBox");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string ZIP {
            get {
                return this.zIPField;
            }
            set {
                this.zIPField = value;
                this.RaisePropertyChanged("ZIP");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string City {
            get {
                return this.cityField;
            }
            set {
                this.cityField = value;
                this.RaisePropertyChanged("City");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string Country {
            get {
                return this.countryField;
            }
            set {
                this.countryField = value;
                this.RaisePropertyChanged("Country");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary", Order=7)]
        public byte[] Logo {
            get {
                return this.logoField;
            }
            set {
                this.logoField = value;
                this.RaisePropertyChanged("Logo");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string LogoFormat {
            get {
                return this.logoFormatField;
            }
            set {
                this.logoFormatField = value;
                this.RaisePropertyChanged("LogoFormat");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public int LogoRotation {
            get {
                return this.logoRotationField;
            }
            set {
                this.logoRotationField = value;
                this.RaisePropertyChanged("LogoRotation");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LogoRotationSpecified {
            get {
                return this.logoRotationSpecifiedField;
            }
            set {
                this.logoRotationSpecifiedField = value;
                this.RaisePropertyChanged("LogoRotationSpecified");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public LogoAspectRatio LogoAspectRatio {
            get {
                return this.logoAspectRatioField;
            }
            set {
                this.logoAspectRatioField = value;
                this.RaisePropertyChanged("LogoAspectRatio");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LogoAspectRatioSpecified {
            get {
                return this.logoAspectRatioSpecifiedField;
            }
            set {
                this.logoAspectRatioSpecifiedField = value;
                this.RaisePropertyChanged("LogoAspectRatioSpecified");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public LogoHorizontalAlign LogoHorizontalAlign {
            get {
                return this.logoHorizontalAlignField;
            }
            set {
                this.logoHorizontalAlignField = value;
                this.RaisePropertyChanged("LogoHorizontalAlign");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LogoHorizontalAlignSpecified {
            get {
                return this.logoHorizontalAlignSpecifiedField;
            }
            set {
                this.logoHorizontalAlignSpecifiedField = value;
                this.RaisePropertyChanged("LogoHorizontalAlignSpecified");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public LogoVerticalAlign LogoVerticalAlign {
            get {
                return this.logoVerticalAlignField;
            }
            set {
                this.logoVerticalAlignField = value;
                this.RaisePropertyChanged("LogoVerticalAlign");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LogoVerticalAlignSpecified {
            get {
                return this.logoVerticalAlignSpecifiedField;
            }
            set {
                this.logoVerticalAlignSpecifiedField = value;
                this.RaisePropertyChanged("LogoVerticalAlignSpecified");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public string DomicilePostOffice {
            get {
                return this.domicilePostOfficeField;
            }
            set {
                this.domicilePostOfficeField = value;
                this.RaisePropertyChanged("DomicilePostOffice");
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
    public class GenerateLabelResponse : object, System.ComponentModel.INotifyPropertyChanged {
        private GenerateLabelResponseEnvelope envelopeField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public GenerateLabelResponseEnvelope Envelope {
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
    public class GenerateLabelResponseEnvelope : object, System.ComponentModel.INotifyPropertyChanged {
        private GenerateLabelResponseDefinition labelDefinitionField;

        private GenerateLabelResponseEnvelopeData dataField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public GenerateLabelResponseDefinition LabelDefinition {
            get {
                return this.labelDefinitionField;
            }
            set {
                this.labelDefinitionField = value;
                this.RaisePropertyChanged("LabelDefinition");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public GenerateLabelResponseEnvelopeData Data {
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://wsbc.post.ch/wsbc/barcode/v2_4/types")]
    public class GenerateLabelResponseDefinition : LabelDefinition {
        private PrintAddressesType printAddressesField;

        private string imageFileTypeField;

        private int imageResolutionField;

        private bool colorPrintRequiredField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public PrintAddressesType PrintAddresses {
            get {
                return this.printAddressesField;
            }
            set {
                this.printAddressesField = value;
                this.RaisePropertyChanged("PrintAddresses");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string ImageFileType {
            get {
                return this.imageFileTypeField;
            }
            set {
                this.imageFileTypeField = value;
                this.RaisePropertyChanged("ImageFileType");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public int ImageResolution {
            get {
                return this.imageResolutionField;
            }
            set {
                this.imageResolutionField = value;
                this.RaisePropertyChanged("ImageResolution");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public bool ColorPrintRequired {
            get {
                return this.colorPrintRequiredField;
            }
            set {
                this.colorPrintRequiredField = value;
                this.RaisePropertyChanged("ColorPrintRequired");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://wsbc.post.ch/wsbc/barcode/v2_4/types")]
    public class LabelResponseItem : object, System.ComponentModel.INotifyPropertyChanged {
        private string itemIDField;

        private string identCodeField;

        private byte[] labelField;

        private MessageType[] errorsField;

        private MessageType[] warningsField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string ItemID {
            get {
                return this.itemIDField;
            }
            set {
                this.itemIDField = value;
                this.RaisePropertyChanged("ItemID");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string IdentCode {
            get {
                return this.identCodeField;
            }
            set {
                this.identCodeField = value;
                this.RaisePropertyChanged("IdentCode");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary", Order=2)]
        public byte[] Label {
            get {
                return this.labelField;
            }
            set {
                this.labelField = value;
                this.RaisePropertyChanged("Label");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=3)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Error", IsNullable=false)]
        public MessageType[] Errors {
            get {
                return this.errorsField;
            }
            set {
                this.errorsField = value;
                this.RaisePropertyChanged("Errors");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=4)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Warning", IsNullable=false)]
        public MessageType[] Warnings {
            get {
                return this.warningsField;
            }
            set {
                this.warningsField = value;
                this.RaisePropertyChanged("Warnings");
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
