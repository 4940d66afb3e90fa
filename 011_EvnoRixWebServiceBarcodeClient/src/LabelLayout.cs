namespace EvnoRix.WebServiceBarcode.Client
{
    /// <summary>
    /// Represents the label Layout in EvnoRix Web Service.
    /// </summary>
    public class LabelLayout
    {
        /// <summary>
        /// Gets or sets the layout value.
        /// </summary>
        /// <value>
        /// The layout.
        /// </value>
        public string Layout { get; set; }

        /// <summary>
        /// Gets or sets the maximum services.
        /// </summary>
        /// <value>
        /// The maximum services.
        /// </value>
        public int MaxServices { get; set; }

        /// <summary>
        /// Gets or sets the maximum of delivery instructions.
        /// </summary>
        /// <value>
        /// The maximum of delivery instructions.
        /// </value>
        public int MaxDeliveryInstructions { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [free text allowed].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [free text allowed]; otherwise, <c>false</c>.
        /// </value>
        public bool FreeTextAllowed { get; set; }

    }
}
