using System;
using ResponseBasicService = EvnoRix.WebServiceBarcode.Client.ServiceReference.BasicService;

namespace EvnoRix.WebServiceBarcode.Client
{
    /// <summary>
    /// Represents a basic service.
    /// </summary>
    public class BasicService
    {
        /// <summary>
        /// Gets or sets the PRZL.
        /// </summary>
        /// <value>
        /// The PRZL.
        /// </value>
        public String[] PRZL { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public String Description { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="BasicService"/> class.
        /// </summary>
        /// <param name="responseBasicService">The response basic service.</param>
        internal BasicService(ResponseBasicService responseBasicService) {
            // Values are taken from the service object without a null check, so a null
            // responseBasicService throws NullReferenceException here. The constructor is
            // internal, so only this assembly creates instances.
            this.PRZL = responseBasicService.PRZL;
            this.Description = responseBasicService.Description;
        }
    }
}
