using System;
using System.ServiceModel;
using System.Xml.Serialization;

namespace Quanotra.SwissPost.WebStamp.SwissPostWebStamp {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [ServiceContractAttribute(Namespace="https://ws.sso.post.ch/business/soap_v3/literal/user/", ConfigurationName="SwissPostWebStamp.wsws_soap_api_v3Port")]
    internal interface wsws_soap_api_v3Port {
        [OperationContractAttribute(Action="https://ws.sso.post.ch/business/soap_v3/literal/user/#get_categories", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        get_categoriesResponse get_categories(get_categoriesRequest request);

        [OperationContractAttribute(Action="https://ws.sso.post.ch/business/soap_v3/literal/user/#get_products", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        get_productsResponse get_products(get_productsRequest request);

        [OperationContractAttribute(Action="https://ws.sso.post.ch/business/soap_v3/literal/user/#get_media_types", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        get_media_typesResponse get_media_types(get_media_typesRequest request);

        [OperationContractAttribute(Action="https://ws.sso.post.ch/business/soap_v3/literal/user/#get_medias", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        get_mediasResponse get_medias(get_mediasRequest request);

        [OperationContractAttribute(Action="https://ws.sso.post.ch/business/soap_v3/literal/user/#get_zones", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        get_zonesResponse get_zones(get_zonesRequest request);

        [OperationContractAttribute(Action="https://ws.sso.post.ch/business/soap_v3/literal/user/#get_countries", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        get_countriesResponse get_countries(get_countriesRequest request);

        [OperationContractAttribute(Action="https://ws.sso.post.ch/business/soap_v3/literal/user/#get_pickup_places", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        get_pickup_placesResponse get_pickup_places(get_pickup_placesRequest request);

        [OperationContractAttribute(Action="https://ws.sso.post.ch/business/soap_v3/literal/user/#get_pickup_sizes", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        get_pickup_sizesResponse get_pickup_sizes(get_pickup_sizesRequest request);

        [OperationContractAttribute(Action="https://ws.sso.post.ch/business/soap_v3/literal/user/#get_pickup_dates", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        get_pickup_datesResponse get_pickup_dates(get_pickup_datesRequest request);

        [OperationContractAttribute(Action="https://ws.sso.post.ch/business/soap_v3/literal/user/#get_product_lists", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        get_product_listsResponse get_product_lists(get_product_listsRequest request);

        [OperationContractAttribute(Action="https://ws.sso.post.ch/business/soap_v3/literal/user/#register_user", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        register_userResponse register_user(register_userRequest request);

        [OperationContractAttribute(Action="https://ws.sso.post.ch/business/soap_v3/literal/user/#new_order_preview", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        new_order_previewResponse new_order_preview(new_order_previewRequest request);

        [OperationContractAttribute(Action="https://ws.sso.post.ch/business/soap_v3/literal/user/#new_order", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        new_orderResponse new_order(new_orderRequest request);

        [OperationContractAttribute(Action="https://ws.sso.post.ch/business/soap_v3/literal/user/#copy_order_by_id_preview", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        copy_order_by_id_previewResponse copy_order_by_id_preview(copy_order_by_id_previewRequest request);

        [OperationContractAttribute(Action="https://ws.sso.post.ch/business/soap_v3/literal/user/#copy_order_by_id", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        copy_order_by_idResponse copy_order_by_id(copy_order_by_idRequest request);

        [OperationContractAttribute(Action="https://ws.sso.post.ch/business/soap_v3/literal/user/#previous_order", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        previous_orderResponse previous_order(previous_orderRequest request);

        [OperationContractAttribute(Action="https://ws.sso.post.ch/business/soap_v3/literal/user/#get_queue", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        get_queueResponse get_queue(get_queueRequest request);

        [OperationContractAttribute(Action="https://ws.sso.post.ch/business/soap_v3/literal/user/#get_info_journal", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        get_info_journalResponse get_info_journal(get_info_journalRequest request);

        [OperationContractAttribute(Action="https://ws.sso.post.ch/business/soap_v3/literal/user/#get_info_receipt", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        get_info_receiptResponse get_info_receipt(get_info_receiptRequest request);

        [OperationContractAttribute(Action="https://ws.sso.post.ch/business/soap_v3/literal/user/#get_info_delivery_receipt", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        get_info_delivery_receiptResponse get_info_delivery_receipt(get_info_delivery_receiptRequest request);

        [OperationContractAttribute(Action="https://ws.sso.post.ch/business/soap_v3/literal/user/#get_info_billing", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        get_info_billingResponse get_info_billing(get_info_billingRequest request);

        [OperationContractAttribute(Action="https://ws.sso.post.ch/business/soap_v3/literal/user/#get_licenses", ReplyAction="*")]
        [XmlSerializerFormatAttribute(SupportFaults=true)]
        get_licensesResponse get_licenses(get_licensesRequest request);
    }
}
