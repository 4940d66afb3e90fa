using System;

namespace EvnoRix.WebServiceBarcode.Client.Messages
{
    /// <summary>
    /// Represents a error barcode message.
    /// </summary>
    /// <seealso cref="EvnoRix.WebServiceBarcode.Client.Messages.BarcodeMessage" />
    public class BarcodeError : BarcodeMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BarcodeError"/> class.
        /// </summary>
        /// <param name="code">The code.</param>
        /// <param name="message">The message.</param>
        public BarcodeError(String code, String message) : base(code, message) {}
    }
}
