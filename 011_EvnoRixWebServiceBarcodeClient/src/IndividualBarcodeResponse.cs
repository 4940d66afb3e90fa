using EvnoRix.WebServiceBarcode.Client.Messages;
using EvnoRix.WebServiceBarcode.Client.ServiceReference;

using System.Collections.Generic;

namespace EvnoRix.WebServiceBarcode.Client
{
    /// <summary>
    /// Represents the response to an individual generate barcode request.
    /// </summary>
    public class IndividualBarcodeResponse
    {
        /// <summary>
        /// Gets the request.
        /// </summary>
        /// <value>
        /// The request.
        /// </value>
        public IndividualBarcodeRequest Request { get; private set; }

        /// <summary>
        /// Gets or sets the definition.
        /// </summary>
        /// <value>
        /// The definition.
        /// </value>
        public BarcodeDefinition Definition { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [color print required].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [color print required]; otherwise, <c>false</c>.
        /// </value>
        public bool ColorPrintRequired { get; set; }

        /// <summary>
        /// Gets or sets the delivery note reference.
        /// </summary>
        /// <value>
        /// The delivery note reference.
        /// </value>
        public string DeliveryNoteRef { get; set; }

        /// <summary>
        /// Gets the binary barcode data.
        /// </summary>
        /// <value>
        /// The binary barcode data.
        /// </value>
        /// <exception cref="BarcodeErrorException">GenerateBarcode Response contains errors, barcode not generated.</exception>
        public byte[] BarcodeData
        {
            get
            {
                // Errors take precedence: reading the data throws whenever the error list is
                // non-empty, even if barcode bytes were received. Check HasErrors first to avoid
                // the exception.
                if (this.HasErrors())
                {
                    throw new BarcodeErrorException("GenerateBarcode Response contains errors, barcode not generated.", this.GetErrors());
                }
                // Null when nothing was set and no errors are present.
                return barcodeData;
            }

            internal set { barcodeData = value; }
        }

        /// <summary>
        /// The errors
        /// </summary>
        private List<BarcodeError> Errors = new List<BarcodeError>();
        /// <summary>
        /// The warnings
        /// </summary>
        private List<BarcodeWarning> Warnings = new List<BarcodeWarning>();
        /// <summary>
        /// The barcode data.
        /// </summary>
        private byte[] barcodeData;

        /// <summary>
        /// Initializes a new instance of the <see cref="IndividualBarcodeResponse"/> class.
        /// </summary>
        /// <param name="request">The request.</param>
        public IndividualBarcodeResponse(IndividualBarcodeRequest request)
        {
            Request = request;
        }

        /// <summary>
        /// Determines whether this instance has errors.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance has errors; otherwise, <c>false</c>.
        /// </returns>
        public bool HasErrors()
        {
            // Throws NullReferenceException if SetErrors was given null.
            return (Errors.Count > 0);
        }

        /// <summary>
        /// Gets the errors.
        /// </summary>
        /// <returns>A list of errors.</returns>
        public List<BarcodeError> GetErrors()
        {
            // Returns the internal list itself, so adding to it makes HasErrors true and
            // BarcodeData throw from then on.
            return Errors;
        }

        /// <summary>
        /// Sets the errors.
        /// </summary>
        /// <param name="errors">The errors.</param>
        internal void SetErrors(List<BarcodeError> errors)
        {
            // Replaces the list, keeping the caller's reference. Passing null makes HasErrors and
            // BarcodeData throw NullReferenceException.
            Errors = errors;
        }

        /// <summary>
        /// Determines whether this instance has warnings.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance has warnings; otherwise, <c>false</c>.
        /// </returns>
        public bool HasWarnings()
        {
            return (Warnings.Count > 0);
        }

        /// <summary>
        /// Gets the warnings.
        /// </summary>
        /// <returns>A List of warnings.</returns>
        public List<BarcodeWarning> GetWarnings()
        {
            // Returns the internal list itself, so changes made by the caller show up in
            // HasWarnings.
            return Warnings;
        }

        /// <summary>
        /// Sets the warnings.
        /// </summary>
        /// <param name="warnings">The warnings.</param>
        internal void SetWarnings(List<BarcodeWarning> warnings)
        {
            // Replaces the list, keeping the caller's reference. Passing null makes HasWarnings
            // throw NullReferenceException.
            Warnings = warnings;
        }


    }

}
