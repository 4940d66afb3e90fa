namespace EvnoRix.WebServiceBarcode.Client.ServiceReference {

#pragma warning disable 1591

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://wsbc.post.ch/wsbc/barcode/v2_4/types")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GenerateLabelDefinition))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GenerateLabelResponseDefinition))]
    public class LabelDefinition : object, System.ComponentModel.INotifyPropertyChanged {
        private string labelLayoutField;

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

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
