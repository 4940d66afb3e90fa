namespace EvnoRix.WebServiceBarcode.Client.ServiceReference {

#pragma warning disable 1591

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://wsbc.post.ch/wsbc/barcode/v2_4/types")]
    public class ErrorsType : object, System.ComponentModel.INotifyPropertyChanged {
        private MessageType[] errorField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Error", Order=0)]
        public MessageType[] Error {
            get {
                return this.errorField;
            }
            set {
                this.errorField = value;
                this.RaisePropertyChanged("Error");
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
    public class ServiceGroup : object, System.ComponentModel.INotifyPropertyChanged {
        private int serviceGroupIDField;

        private string descriptionField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public int ServiceGroupID {
            get {
                return this.serviceGroupIDField;
            }
            set {
                this.serviceGroupIDField = value;
                this.RaisePropertyChanged("ServiceGroupID");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
                this.RaisePropertyChanged("Description");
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
    public class BasicService : object, System.ComponentModel.INotifyPropertyChanged {
        private string[] pRZLField;

        private string descriptionField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PRZL", Order=0)]
        public string[] PRZL {
            get {
                return this.pRZLField;
            }
            set {
                this.pRZLField = value;
                this.RaisePropertyChanged("PRZL");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
                this.RaisePropertyChanged("Description");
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
    public class ServiceCode : object, System.ComponentModel.INotifyPropertyChanged {
        private string pRZLField;

        private string descriptionField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string PRZL {
            get {
                return this.pRZLField;
            }
            set {
                this.pRZLField = value;
                this.RaisePropertyChanged("PRZL");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
                this.RaisePropertyChanged("Description");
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
    public class LabelLayoutResponse : object, System.ComponentModel.INotifyPropertyChanged {
        private string labelLayoutField;

        private int maxServicesField;

        private int maxDeliveryInstructionsField;

        private bool freeTextAllowedField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string LabelLayout {
            get {
                return this.labelLayoutField;
            }
            set {
                this.labelLayoutField = value;
                this.RaisePropertyChanged("LabelLayout");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public int MaxServices {
            get {
                return this.maxServicesField;
            }
            set {
                this.maxServicesField = value;
                this.RaisePropertyChanged("MaxServices");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public int MaxDeliveryInstructions {
            get {
                return this.maxDeliveryInstructionsField;
            }
            set {
                this.maxDeliveryInstructionsField = value;
                this.RaisePropertyChanged("MaxDeliveryInstructions");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public bool FreeTextAllowed {
            get {
                return this.freeTextAllowedField;
            }
            set {
                this.freeTextAllowedField = value;
                this.RaisePropertyChanged("FreeTextAllowed");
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
    public class ReadServiceGroupsResponse : object, System.ComponentModel.INotifyPropertyChanged {
        private object[] itemsField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Errors", typeof(ErrorsType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("ServiceGroup", typeof(ServiceGroup), Order=0)]
        public object[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
                this.RaisePropertyChanged("Items");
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
    public class ReadBasicServices : object, System.ComponentModel.INotifyPropertyChanged {
        private Language languageField;

        private int serviceGroupIDField;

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
        public int ServiceGroupID {
            get {
                return this.serviceGroupIDField;
            }
            set {
                this.serviceGroupIDField = value;
                this.RaisePropertyChanged("ServiceGroupID");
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
    public class ReadBasicServicesResponse : object, System.ComponentModel.INotifyPropertyChanged {
        private object[] itemsField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("BasicService", typeof(BasicService), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Errors", typeof(ErrorsType), Order=0)]
        public object[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
                this.RaisePropertyChanged("Items");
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
    public class ReadAdditionalServices : object, System.ComponentModel.INotifyPropertyChanged {
        private Language languageField;

        private string[] pRZLField;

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
        [System.Xml.Serialization.XmlElementAttribute("PRZL", Order=1)]
        public string[] PRZL {
            get {
                return this.pRZLField;
            }
            set {
                this.pRZLField = value;
                this.RaisePropertyChanged("PRZL");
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
    public class ReadAdditionalServicesResponse : object, System.ComponentModel.INotifyPropertyChanged {
        private object[] itemsField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("AdditionalService", typeof(ServiceCode), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Errors", typeof(ErrorsType), Order=0)]
        public object[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
                this.RaisePropertyChanged("Items");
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
    public class ReadDeliveryInstructions : object, System.ComponentModel.INotifyPropertyChanged {
        private Language languageField;

        private string[] pRZLField;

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
        [System.Xml.Serialization.XmlElementAttribute("PRZL", Order=1)]
        public string[] PRZL {
            get {
                return this.pRZLField;
            }
            set {
                this.pRZLField = value;
                this.RaisePropertyChanged("PRZL");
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
    public class ReadDeliveryInstructionsResponse : object, System.ComponentModel.INotifyPropertyChanged {
        private object[] itemsField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("DeliveryInstructions", typeof(ServiceCode), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Errors", typeof(ErrorsType), Order=0)]
        public object[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
                this.RaisePropertyChanged("Items");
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
    public class ReadLabelLayouts : object, System.ComponentModel.INotifyPropertyChanged {
        private Language languageField;

        private string[] pRZLField;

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
        [System.Xml.Serialization.XmlElementAttribute("PRZL", Order=1)]
        public string[] PRZL {
            get {
                return this.pRZLField;
            }
            set {
                this.pRZLField = value;
                this.RaisePropertyChanged("PRZL");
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
    public class ReadLabelLayoutsResponse : object, System.ComponentModel.INotifyPropertyChanged {
        private object[] itemsField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Errors", typeof(ErrorsType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("LabelLayout", typeof(LabelLayoutResponse), Order=0)]
        public object[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
                this.RaisePropertyChanged("Items");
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
    public class ReadAllowedServicesByFrankingLicense : object, System.ComponentModel.INotifyPropertyChanged {
        private string frankingLicenseField;

        private Language languageField;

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
        public Language Language {
            get {
                return this.languageField;
            }
            set {
                this.languageField = value;
                this.RaisePropertyChanged("Language");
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
    public class ReadAllowedServicesByFrankingLicenseResponse : object, System.ComponentModel.INotifyPropertyChanged {
        private object[] itemsField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Errors", typeof(ErrorsType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("ServiceGroups", typeof(ReadAllowedServicesServiceGroups), Order=0)]
        public object[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
                this.RaisePropertyChanged("Items");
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
    public class ReadAllowedServicesServiceGroups : object, System.ComponentModel.INotifyPropertyChanged {
        private ServiceGroup serviceGroupField;

        private BasicService[] basicServiceField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public ServiceGroup ServiceGroup {
            get {
                return this.serviceGroupField;
            }
            set {
                this.serviceGroupField = value;
                this.RaisePropertyChanged("ServiceGroup");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("BasicService", Order=1)]
        public BasicService[] BasicService {
            get {
                return this.basicServiceField;
            }
            set {
                this.basicServiceField = value;
                this.RaisePropertyChanged("BasicService");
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
