namespace EvnoRix.WebServiceBarcode.Client.ServiceReference {

#pragma warning disable 1591

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://wsbc.post.ch/wsbc/barcode/v2_4/types")]
    public class SingleBarcodesDefinition : object, System.ComponentModel.INotifyPropertyChanged {
        private string imageFileTypeField;

        private int imageResolutionField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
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
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public int ImageResolution {
            get {
                return this.imageResolutionField;
            }
            set {
                this.imageResolutionField = value;
                this.RaisePropertyChanged("ImageResolution");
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
    public class SingleBarcodesFileInfos : object, System.ComponentModel.INotifyPropertyChanged {
        private string frankingLicenseField;

        private bool ppFrankingField;

        private SingleBarcodesCustomer customerField;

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
        public SingleBarcodesCustomer Customer {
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://wsbc.post.ch/wsbc/barcode/v2_4/types")]
    public class SingleBarcodesCustomer : object, System.ComponentModel.INotifyPropertyChanged {
        private string name1Field;

        private string name2Field;

        private string streetField;

        private string pOBoxField;

        private string zIPField;

        private string cityField;

        private string countryField;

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
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://wsbc.post.ch/wsbc/barcode/v2_4/types")]
    public class SingleBarcodesResponseDefinition : object, System.ComponentModel.INotifyPropertyChanged {
        private string imageFileTypeField;

        private int imageResolutionField;

        private bool colorPrintRequiredField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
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
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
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
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public bool ColorPrintRequired {
            get {
                return this.colorPrintRequiredField;
            }
            set {
                this.colorPrintRequiredField = value;
                this.RaisePropertyChanged("ColorPrintRequired");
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
    public class SingleBarcodesResponseItem : object, System.ComponentModel.INotifyPropertyChanged {
        private string itemIDField;

        private string identCodeField;

        private byte[][] barcodesField;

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
        [System.Xml.Serialization.XmlArrayAttribute(Order=2)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Barcode", DataType="base64Binary", IsNullable=false)]
        public byte[][] Barcodes {
            get {
                return this.barcodesField;
            }
            set {
                this.barcodesField = value;
                this.RaisePropertyChanged("Barcodes");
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
