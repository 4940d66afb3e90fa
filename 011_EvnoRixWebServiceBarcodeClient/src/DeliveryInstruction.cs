namespace EvnoRix.WebServiceBarcode.Client
{
    /// <summary>
    /// Represents the delivery instruction in EvnoRix Web Service.
    /// </summary>
    public class DeliveryInstruction
    {
        /// <summary>
        /// Gets or sets the przl.
        /// </summary>
        /// <value>
        /// The przl.
        /// </value>
        public string PRZL { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public string Description { get; set; }
    }
}
