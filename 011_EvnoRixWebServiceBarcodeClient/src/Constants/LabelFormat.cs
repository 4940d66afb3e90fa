namespace EvnoRix.WebServiceBarcode.Client.Constants
{
    /// <summary>
    /// Represents the label format.
    /// </summary>
    public class LabelFormat
    {
        /// <summary>
        /// A5 format
        /// </summary>
        public const string A5 = "A5";

        /// <summary>
        /// A6 format
        /// </summary>
        public const string A6 = "A6";

        /// <summary>
        /// A7 format
        /// </summary>
        public const string A7 = "A7";

        /// <summary>
        /// Template for free shipment posting
        /// </summary>
        public const string FE = "FE";

        /// <summary>
        /// Template for invoice printing
        /// </summary>
        public const string IB = "IB";
    }
}
