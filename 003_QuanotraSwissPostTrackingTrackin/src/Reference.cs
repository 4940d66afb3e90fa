namespace Quanotra.SwissPost.Tracking.Tracking {
    using System;
    
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3130.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.post.ch/ShipmentModelLibrary/v02", IncludeInSchema=false)]
    public enum ItemChoiceType {
        
        [System.Xml.Serialization.XmlEnumAttribute(":Id")]
        Id,
        
        [System.Xml.Serialization.XmlEnumAttribute(":Stream")]
        Stream,
        
        [System.Xml.Serialization.XmlEnumAttribute(":URL")]
        URL,
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3130.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.post.ch/npp/trackandtracews/v02/common")]
    public enum LanguageType {
        
        de,
        
        fr,
        
        it,
        
        en,
    }
}
