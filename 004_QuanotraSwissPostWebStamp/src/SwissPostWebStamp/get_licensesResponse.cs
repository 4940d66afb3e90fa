using System.Diagnostics;
using System.Xml.Serialization;
using System.ServiceModel;

namespace Quanotra.SwissPost.WebStamp.SwissPostWebStamp {
    [DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="get_licensesResponse", WrapperNamespace="https://ws.sso.post.ch/business/soap_v3/literal/user/", IsWrapped=true)]
    internal class get_licensesResponse
    {
        [MessageBodyMemberAttribute(Namespace="https://ws.sso.post.ch/business/soap_v3/literal/user/", Order=0)]
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("item", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public Quanotra.SwissPost.WebStamp.SwissPostWebStamp.wsws_license[] get_licensesResult;
        
        public get_licensesResponse()
        {
        }
        
        public get_licensesResponse(Quanotra.SwissPost.WebStamp.SwissPostWebStamp.wsws_license[] get_licensesResult)
        {
            this.get_licensesResult = get_licensesResult;
        }
    }
}
