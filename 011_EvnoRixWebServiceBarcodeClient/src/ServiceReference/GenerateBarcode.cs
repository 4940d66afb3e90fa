namespace EvnoRix.WebServiceBarcode.Client.ServiceReference {

#pragma warning disable 1591

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="https://wsbc.post.ch/wsbc/barcode/v2_4/types")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="https://wsbc.post.ch/wsbc/barcode/v2_4/types", IsNullable=false)]
    public class GenerateBarcode : object, System.ComponentModel.INotifyPropertyChanged {
        private Language languageField;

        private BarcodeDefinition barcodeDefinitionField;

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
        public BarcodeDefinition BarcodeDefinition {
            get {
                return this.barcodeDefinitionField;
            }
            set {
                this.barcodeDefinitionField = value;
                this.RaisePropertyChanged("BarcodeDefinition");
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
    public class GenerateBarcodeResponse : object, System.ComponentModel.INotifyPropertyChanged {
        private BarcodeResponseData dataField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public BarcodeResponseData Data {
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
}
