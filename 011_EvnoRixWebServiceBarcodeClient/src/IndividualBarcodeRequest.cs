using EvnoRix.WebServiceBarcode.Client.ServiceReference;


namespace EvnoRix.WebServiceBarcode.Client
{
    /// <summary>
    /// Represents a request to generate an individual barcode.
    /// </summary>
    public class IndividualBarcodeRequest
    {
        /// <summary>
        /// Gets or sets the definition.
        /// </summary>
        /// <value>
        /// The definition.
        /// </value>
        public BarcodeDefinition Definition { get; set; }

    }
}
