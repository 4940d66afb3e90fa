namespace EvnoRix.WebServiceBarcode.Client.ServiceReference {
#pragma warning disable 1591
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://wsbc.post.ch/wsbc/barcode/v2_4/types")]
    public class BarcodeResponseData : object, System.ComponentModel.INotifyPropertyChanged {
        private byte[] barcodeField;

        private string deliveryNoteRefField;

        private BarcodeDefinition barcodeDefinitionField;

        private bool colorPrintRequiredField;

        private MessageType[] errorsField;

        private MessageType[] warningsField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary", Order=0)]
        public byte[] Barcode {
            get {
                return this.barcodeField;
            }
            set {
                this.barcodeField = value;
                this.RaisePropertyChanged("Barcode");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string DeliveryNoteRef {
            get {
                return this.deliveryNoteRefField;
            }
            set {
                this.deliveryNoteRefField = value;
                this.RaisePropertyChanged("DeliveryNoteRef");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public BarcodeDefinition BarcodeDefinition {
            get {
                return this.barcodeDefinitionField;
            }
            set {
                this.barcodeDefinitionField = value;
                this.RaisePropertyChanged("BarcodeDefinition");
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

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=4)]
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
        [System.Xml.Serialization.XmlArrayAttribute(Order=5)]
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
