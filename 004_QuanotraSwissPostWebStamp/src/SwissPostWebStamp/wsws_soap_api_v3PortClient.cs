using System.ServiceModel;
using System.Xml.Serialization;

namespace Quanotra.SwissPost.WebStamp.SwissPostWebStamp {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    internal class wsws_soap_api_v3PortClient : System.ServiceModel.ClientBase<Quanotra.SwissPost.WebStamp.SwissPostWebStamp.wsws_soap_api_v3Port>, Quanotra.SwissPost.WebStamp.SwissPostWebStamp.wsws_soap_api_v3Port {
        public wsws_soap_api_v3PortClient() {
        }

        public wsws_soap_api_v3PortClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }

        public wsws_soap_api_v3PortClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public wsws_soap_api_v3PortClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public wsws_soap_api_v3PortClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        get_categoriesResponse wsws_soap_api_v3Port.get_categories(get_categoriesRequest request) {
                return base.Channel.get_categories(request);
        }

        public wsws_category[] get_categories(get_categories_request args) {
                get_categoriesRequest inValue = new get_categoriesRequest();
                inValue.args = args;
                get_categoriesResponse retVal = ((wsws_soap_api_v3Port)(this)).get_categories(inValue);
                return retVal.get_categoriesResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        get_productsResponse wsws_soap_api_v3Port.get_products(get_productsRequest request) {
                return base.Channel.get_products(request);
        }

        public wsws_product[] get_products(get_products_request args) {
                get_productsRequest inValue = new get_productsRequest();
                inValue.args = args;
                get_productsResponse retVal = ((wsws_soap_api_v3Port)(this)).get_products(inValue);
                return retVal.get_productsResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        get_media_typesResponse wsws_soap_api_v3Port.get_media_types(get_media_typesRequest request) {
                return base.Channel.get_media_types(request);
        }

        public wsws_media_type[] get_media_types(get_media_types_request args) {
                get_media_typesRequest inValue = new get_media_typesRequest();
                inValue.args = args;
                get_media_typesResponse retVal = ((wsws_soap_api_v3Port)(this)).get_media_types(inValue);
                return retVal.get_media_typesResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        get_mediasResponse wsws_soap_api_v3Port.get_medias(get_mediasRequest request) {
                return base.Channel.get_medias(request);
        }

        public wsws_media[] get_medias(get_medias_request args) {
                get_mediasRequest inValue = new get_mediasRequest();
                inValue.args = args;
                get_mediasResponse retVal = ((wsws_soap_api_v3Port)(this)).get_medias(inValue);
                return retVal.get_mediasResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        get_zonesResponse wsws_soap_api_v3Port.get_zones(get_zonesRequest request) {
                return base.Channel.get_zones(request);
        }

        public wsws_zone[] get_zones(get_zones_request args) {
                get_zonesRequest inValue = new get_zonesRequest();
                inValue.args = args;
                get_zonesResponse retVal = ((wsws_soap_api_v3Port)(this)).get_zones(inValue);
                return retVal.get_zonesResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        get_countriesResponse wsws_soap_api_v3Port.get_countries(get_countriesRequest request) {
                return base.Channel.get_countries(request);
        }

        public wsws_country[] get_countries(get_countries_request args) {
                get_countriesRequest inValue = new get_countriesRequest();
                inValue.args = args;
                get_countriesResponse retVal = ((wsws_soap_api_v3Port)(this)).get_countries(inValue);
                return retVal.get_countriesResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        get_pickup_placesResponse wsws_soap_api_v3Port.get_pickup_places(get_pickup_placesRequest request) {
                return base.Channel.get_pickup_places(request);
        }

        public wsws_pickup_place[] get_pickup_places(get_pickup_places_request args) {
                get_pickup_placesRequest inValue = new get_pickup_placesRequest();
                inValue.args = args;
                get_pickup_placesResponse retVal = ((wsws_soap_api_v3Port)(this)).get_pickup_places(inValue);
                return retVal.get_pickup_placesResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        get_pickup_sizesResponse wsws_soap_api_v3Port.get_pickup_sizes(get_pickup_sizesRequest request) {
                return base.Channel.get_pickup_sizes(request);
        }

        public wsws_pickup_size[] get_pickup_sizes(get_pickup_sizes_request args) {
                get_pickup_sizesRequest inValue = new get_pickup_sizesRequest();
                inValue.args = args;
                get_pickup_sizesResponse retVal = ((wsws_soap_api_v3Port)(this)).get_pickup_sizes(inValue);
                return retVal.get_pickup_sizesResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        get_pickup_datesResponse wsws_soap_api_v3Port.get_pickup_dates(get_pickup_datesRequest request) {
                return base.Channel.get_pickup_dates(request);
        }

        public wsws_pickup_date[] get_pickup_dates(get_pickup_dates_request args) {
                get_pickup_datesRequest inValue = new get_pickup_datesRequest();
                inValue.args = args;
                get_pickup_datesResponse retVal = ((wsws_soap_api_v3Port)(this)).get_pickup_dates(inValue);
                return retVal.get_pickup_datesResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        get_product_listsResponse wsws_soap_api_v3Port.get_product_lists(get_product_listsRequest request) {
                return base.Channel.get_product_lists(request);
        }

        public wsws_product_list[] get_product_lists(get_product_lists_request args) {
                get_product_listsRequest inValue = new get_product_listsRequest();
                inValue.args = args;
                get_product_listsResponse retVal = ((wsws_soap_api_v3Port)(this)).get_product_lists(inValue);
                return retVal.get_product_listsResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        register_userResponse wsws_soap_api_v3Port.register_user(register_userRequest request) {
                return base.Channel.register_user(request);
        }

        public wsws_register_user register_user(register_user_request args) {
                register_userRequest inValue = new register_userRequest();
                inValue.args = args;
                register_userResponse retVal = ((wsws_soap_api_v3Port)(this)).register_user(inValue);
                return retVal.register_userResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        new_order_previewResponse wsws_soap_api_v3Port.new_order_preview(new_order_previewRequest request) {
                return base.Channel.new_order_preview(request);
        }

        public wsws_order new_order_preview(order_request args) {
                new_order_previewRequest inValue = new new_order_previewRequest();
                inValue.args = args;
                new_order_previewResponse retVal = ((wsws_soap_api_v3Port)(this)).new_order_preview(inValue);
                return retVal.new_order_previewResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        new_orderResponse wsws_soap_api_v3Port.new_order(new_orderRequest request) {
                return base.Channel.new_order(request);
        }

        public wsws_order new_order(order_request args) {
                new_orderRequest inValue = new new_orderRequest();
                inValue.args = args;
                new_orderResponse retVal = ((wsws_soap_api_v3Port)(this)).new_order(inValue);
                return retVal.new_orderResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        copy_order_by_id_previewResponse wsws_soap_api_v3Port.copy_order_by_id_preview(copy_order_by_id_previewRequest request) {
                return base.Channel.copy_order_by_id_preview(request);
        }

        public wsws_order copy_order_by_id_preview(copy_order_request args) {
                copy_order_by_id_previewRequest inValue = new copy_order_by_id_previewRequest();
                inValue.args = args;
                copy_order_by_id_previewResponse retVal = ((wsws_soap_api_v3Port)(this)).copy_order_by_id_preview(inValue);
                return retVal.copy_order_by_id_previewResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        copy_order_by_idResponse wsws_soap_api_v3Port.copy_order_by_id(copy_order_by_idRequest request) {
                return base.Channel.copy_order_by_id(request);
        }

        public wsws_order copy_order_by_id(copy_order_request args) {
                copy_order_by_idRequest inValue = new copy_order_by_idRequest();
                inValue.args = args;
                copy_order_by_idResponse retVal = ((wsws_soap_api_v3Port)(this)).copy_order_by_id(inValue);
                return retVal.copy_order_by_idResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        previous_orderResponse wsws_soap_api_v3Port.previous_order(previous_orderRequest request) {
                return base.Channel.previous_order(request);
        }

        public wsws_order previous_order(previous_order_request args) {
                previous_orderRequest inValue = new previous_orderRequest();
                inValue.args = args;
                previous_orderResponse retVal = ((wsws_soap_api_v3Port)(this)).previous_order(inValue);
                return retVal.previous_orderResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        get_queueResponse wsws_soap_api_v3Port.get_queue(get_queueRequest request) {
                return base.Channel.get_queue(request);
        }

        public wsws_order get_queue(get_queue_request args) {
                get_queueRequest inValue = new get_queueRequest();
                inValue.args = args;
                get_queueResponse retVal = ((wsws_soap_api_v3Port)(this)).get_queue(inValue);
                return retVal.get_queueResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        get_info_journalResponse wsws_soap_api_v3Port.get_info_journal(get_info_journalRequest request) {
                return base.Channel.get_info_journal(request);
        }

        public wsws_information get_info_journal(get_info_journal_request args) {
                get_info_journalRequest inValue = new get_info_journalRequest();
                inValue.args = args;
                get_info_journalResponse retVal = ((wsws_soap_api_v3Port)(this)).get_info_journal(inValue);
                return retVal.get_info_journalResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        get_info_receiptResponse wsws_soap_api_v3Port.get_info_receipt(get_info_receiptRequest request) {
                return base.Channel.get_info_receipt(request);
        }

        public wsws_information get_info_receipt(get_info_receipt_request args) {
                get_info_receiptRequest inValue = new get_info_receiptRequest();
                inValue.args = args;
                get_info_receiptResponse retVal = ((wsws_soap_api_v3Port)(this)).get_info_receipt(inValue);
                return retVal.get_info_receiptResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        get_info_delivery_receiptResponse wsws_soap_api_v3Port.get_info_delivery_receipt(get_info_delivery_receiptRequest request) {
                return base.Channel.get_info_delivery_receipt(request);
        }

        public wsws_information get_info_delivery_receipt(get_info_delivery_receipt_request args) {
                get_info_delivery_receiptRequest inValue = new get_info_delivery_receiptRequest();
                inValue.args = args;
                get_info_delivery_receiptResponse retVal = ((wsws_soap_api_v3Port)(this)).get_info_delivery_receipt(inValue);
                return retVal.get_info_delivery_receiptResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        get_info_billingResponse wsws_soap_api_v3Port.get_info_billing(get_info_billingRequest request) {
                return base.Channel.get_info_billing(request);
        }

        public wsws_billing get_info_billing(get_info_billing_request args) {
                get_info_billingRequest inValue = new get_info_billingRequest();
                inValue.args = args;
                get_info_billingResponse retVal = ((wsws_soap_api_v3Port)(this)).get_info_billing(inValue);
                return retVal.get_info_billingResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Quanotra.SwissPost.WebStamp.SwissPostWebStamp.get_licensesResponse Quanotra.SwissPost.WebStamp.SwissPostWebStamp.wsws_soap_api_v3Port.get_licenses(Quanotra.SwissPost.WebStamp.SwissPostWebStamp.get_licensesRequest request) {
                return base.Channel.get_licenses(request);
        }
        
        public wsws_license[] get_licenses(Quanotra.SwissPost.WebStamp.SwissPostWebStamp.get_licenses_request args) {
                Quanotra.SwissPost.WebStamp.SwissPostWebStamp.get_licensesRequest inValue = new Quanotra.SwissPost.WebStamp.SwissPostWebStamp.get_licensesRequest();
                inValue.args = args;
                Quanotra.SwissPost.WebStamp.SwissPostWebStamp.get_licensesResponse retVal = ((Quanotra.SwissPost.WebStamp.SwissPostWebStamp.wsws_soap_api_v3Port)(this)).get_licenses(inValue);
                return retVal.get_licensesResult;
        }
    }
}
