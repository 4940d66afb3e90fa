/*
 * Copies the PRZL and Description of a service-reference ServiceCode into a public client object
 * when it is constructed.
 */
using EvnoRix.WebServiceBarcode.Client.ServiceReference;

namespace EvnoRix.WebServiceBarcode.Client
{
    public class AdditionalService
    {
        public string PRZL { get; set; }
        public string Description { get; set; }

        internal AdditionalService(ServiceCode serviceCode)
        {
            this.PRZL = serviceCode.PRZL;
            this.Description = serviceCode.Description;
        }
    }
}
