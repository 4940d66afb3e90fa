using System;
using System.Xml.Serialization;

namespace Quanotra.SwissPost.WebStamp.SwissPostWebStamp {
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3130.0")]
    [XmlTypeAttribute(Namespace="https://ws.sso.post.ch/business/soap_v3/literal/user/")]
    public enum get_info_journal_request_output {
        xml,
        url,
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3130.0")]
    [XmlTypeAttribute(Namespace="https://ws.sso.post.ch/business/soap_v3/literal/user/")]
    public enum get_info_journal_request_source {
        gui,
        webservice,
        all,
        business,
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3130.0")]
    [XmlTypeAttribute(Namespace="https://ws.sso.post.ch/business/soap_v3/literal/user/")]
    public enum get_product_lists_request_customer_type {
        pk,
        gk,
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3130.0")]
    [XmlTypeAttribute(Namespace="https://ws.sso.post.ch/business/soap_v3/literal/user/")]
    public enum get_products_request_customer_type {
        pk,
        gk,
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3130.0")]
    [XmlTypeAttribute(Namespace="https://ws.sso.post.ch/business/soap_v3/literal/user/")]
    public enum order_request_file_type {
        pdf,
        bmp,
        gif,
        png,
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3130.0")]
    [XmlTypeAttribute(Namespace="https://ws.sso.post.ch/business/soap_v3/literal/user/")]
    public enum order_request_print_zone {
        [XmlEnumAttribute("1")]
        Item1,
        [XmlEnumAttribute("2")]
        Item2,
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3130.0")]
    [XmlTypeAttribute(Namespace="https://ws.sso.post.ch/business/soap_v3/literal/user/")]
    public enum register_user_request_alt_language {
        de,
        fr,
        it,
        en,
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3130.0")]
    [XmlTypeAttribute(Namespace="https://ws.sso.post.ch/business/soap_v3/literal/user/")]
    public enum register_user_request_language {
        de,
        fr,
        it,
        en,
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3130.0")]
    [XmlTypeAttribute(Namespace="https://ws.sso.post.ch/business/soap_v3/literal/user/")]
    public enum register_user_request_title {
        mister,
        miss,
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3130.0")]
    [XmlTypeAttribute(Namespace="https://ws.sso.post.ch/business/soap_v3/literal/user/")]
    public enum wsws_address_pobox_lang {
        [XmlEnumAttribute("")]
        Item,
        de,
        fr,
        it,
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3130.0")]
    [XmlTypeAttribute(Namespace="https://ws.sso.post.ch/business/soap_v3/literal/user/")]
    public enum wsws_cash_on_delivery_transaction_type {
        post_bank,
        esr,
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3130.0")]
    [XmlTypeAttribute(Namespace="https://ws.sso.post.ch/business/soap_v3/literal/user/")]
    public enum wsws_identification_encryption_type {
        [XmlEnumAttribute("")]
        Item,
        md5,
        sha1,
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3130.0")]
    [XmlTypeAttribute(Namespace="https://ws.sso.post.ch/business/soap_v3/literal/user/")]
    public enum wsws_identification_language {
        de,
        fr,
        it,
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3130.0")]
    [XmlTypeAttribute(Namespace="https://ws.sso.post.ch/business/soap_v3/literal/user/")]
    public enum wsws_product_list_customer_type {
        pk,
        gk,
    }

    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3130.0")]
    [XmlTypeAttribute(Namespace="https://ws.sso.post.ch/business/soap_v3/literal/user/")]
    public enum wsws_stamp_compression {
        [XmlEnumAttribute("")]
        Item,
        gzip,
    }
}
