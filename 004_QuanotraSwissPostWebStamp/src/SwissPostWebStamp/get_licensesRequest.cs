using System.Diagnostics;
using System.Xml.Serialization;
using System.ServiceModel;

namespace Quanotra.SwissPost.WebStamp.SwissPostWebStamp {
    [DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="get_licenses", WrapperNamespace="https://ws.sso.post.ch/business/soap_v3/literal/user/", IsWrapped=true)]
    internal class get_licensesRequest
    {
        [MessageBodyMemberAttribute(Namespace="https://ws.sso.post.ch/business/soap_v3/literal/user/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Quanotra.SwissPost.WebStamp.SwissPostWebStamp.get_licenses_request args;

        public get_licensesRequest()
        {
        }
        
        public get_licensesRequest(Quanotra.SwissPost.WebStamp.SwissPostWebStamp.get_licenses_request args)
        {
            this.args = args;
        }
    }
}
