using System;

namespace EvnoRix.WebServiceBarcode.Client.Messages
{
    /// <summary>
    /// Represents a warning message.
    /// </summary>
    /// <seealso cref="EvnoRix.WebServiceBarcode.Client.Messages.BarcodeMessage" />
    public class BarcodeWarning : BarcodeMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BarcodeWarning"/> class.
        /// </summary>
        /// <param name="code">The code.</param>
        /// <param name="message">The message.</param>
        public BarcodeWarning(String code, String message) : base(code, message) {}
    }
}
