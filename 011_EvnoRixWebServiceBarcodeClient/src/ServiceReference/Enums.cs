namespace EvnoRix.WebServiceBarcode.Client.ServiceReference {

#pragma warning disable 1591

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://wsbc.post.ch/wsbc/barcode/v2_4/types")]
    public enum Language {
        /// <remarks/>
        de,

        /// <remarks/>
        fr,

        /// <remarks/>
        it,

        /// <remarks/>
        en,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://wsbc.post.ch/wsbc/barcode/v2_4/types")]
    public enum PrintAddressesType {
        /// <remarks/>
        None,

        /// <remarks/>
        OnlyRecipient,

        /// <remarks/>
        RecipientAndCustomer,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://wsbc.post.ch/wsbc/barcode/v2_4/types")]
    public enum BarcodeType {
        /// <remarks/>
        CODE128,

        /// <remarks/>
        DATAMATRIX,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://wsbc.post.ch/wsbc/barcode/v2_4/types")]
    public enum LogoAspectRatio {
        /// <remarks/>
        KEEP,

        /// <remarks/>
        FIT,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://wsbc.post.ch/wsbc/barcode/v2_4/types")]
    public enum LogoHorizontalAlign {
        /// <remarks/>
        LEFT,

        /// <remarks/>
        CENTER,

        /// <remarks/>
        RIGHT,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://wsbc.post.ch/wsbc/barcode/v2_4/types")]
    public enum LogoVerticalAlign {
        /// <remarks/>
        TOP,

        /// <remarks/>
        MIDDLE,

        /// <remarks/>
        BOTTOM,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://wsbc.post.ch/wsbc/barcode/v2_4/types")]
    public enum NotificationType {
        /// <remarks/>
        EMAIL,

        /// <remarks/>
        SMS,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://wsbc.post.ch/wsbc/barcode/v2_4/types", IncludeInSchema=false)]
    public enum ItemChoiceType {
        /// <remarks/>
        Email,

        /// <remarks/>
        Mobile,
    }
}
