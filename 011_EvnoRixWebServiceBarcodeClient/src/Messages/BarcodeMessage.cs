namespace EvnoRix.WebServiceBarcode.Client.Messages
{
    /// <summary>
    /// Represents a generate barcode message, used to wrap warnings and errors from the response.
    /// </summary>
    public class BarcodeMessage {
        /// <summary>
        /// Gets or sets the code.
        /// </summary>
        /// <value>
        /// The code.
        /// </value>
        public string Code { get; set; }

        /// <summary>
        /// Gets or sets the message.
        /// </summary>
        /// <value>
        /// The message.
        /// </value>
        public string Message { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="BarcodeMessage"/> class.
        /// </summary>
        /// <param name="code">The code.</param>
        /// <param name="message">The message.</param>
        public BarcodeMessage(string code, string message) {
            // Both values are stored as given. Null or empty code and message are accepted and
            // stay settable afterwards, so errors and warnings can be built from any service
            // message.
            this.Code = code;
            this.Message = message;
        }
    }
}
