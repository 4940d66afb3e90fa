using ResponseServiceGroup = EvnoRix.WebServiceBarcode.Client.ServiceReference.ServiceGroup;

namespace EvnoRix.WebServiceBarcode.Client
{
    /// <summary>
    /// Represents a service group.
    /// </summary>
    public class ServiceGroup
    {
        /// <summary>
        /// Gets or sets the service group ID.
        /// </summary>
        public int ServiceGroupID { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        public string Description { get; set; }

        internal ServiceGroup(ResponseServiceGroup responseServiceGroup)
        {
            this.ServiceGroupID = responseServiceGroup.ServiceGroupID;
            this.Description = responseServiceGroup.Description;
        }
    }
}
