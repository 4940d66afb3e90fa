/*
 * Converts one ReadAllowedServicesServiceGroups element from the service reference into client
 * types. Its service group becomes a ServiceGroup, and each basic service becomes a BasicService
 * in the same order.
 */
using EvnoRix.WebServiceBarcode.Client.ServiceReference;

namespace EvnoRix.WebServiceBarcode.Client
{
    public class AllowedService
    {
        public ServiceGroup ServiceGroup { get; set; }

        private BasicService[] basicServices;

        public BasicService[] BasicServices
        {
            get
            {
                return basicServices;
            }
            internal set
            {
                basicServices = value;
            }
        }

        internal AllowedService(ReadAllowedServicesServiceGroups allowedServicesElement)
        {
            ServiceGroup = new ServiceGroup(allowedServicesElement.ServiceGroup);

            ServiceReference.BasicService[] basicServicesSource = allowedServicesElement.BasicService;

            // The array matches the source length, and i counts loop passes, so each converted
            // item lands at its source index; for example, three source services fill indexes 0, 1
            // and 2.
            basicServices = new BasicService[basicServicesSource.Length];
            int i = 0;
            foreach (ServiceReference.BasicService basicService in basicServicesSource)
            {
                basicServices[i] = new BasicService(basicServicesSource[i]);
                i++;
            }
        }
    }
}
