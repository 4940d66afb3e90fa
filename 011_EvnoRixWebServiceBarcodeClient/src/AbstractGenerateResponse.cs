/*
 * Base class for a response tied to the request type T that produced it, holding that request,
 * label output settings and lists of errors and warnings. Both lists start empty. The internal
 * setters replace them as whole lists, and HasErrors and HasWarnings report whether the current
 * list has any entries.
 */
using System.Collections.Generic;
using EvnoRix.WebServiceBarcode.Client.Messages;
using EvnoRix.WebServiceBarcode.Client.ServiceReference;

namespace EvnoRix.WebServiceBarcode.Client
{
    public abstract class AbstractGenerateResponse<T> where T : AbstractGenerateRequest
    {
        public T Request { get; private set; }

        public string IdentCode { get; set; }

        public string LabelLayout { get; set; }

        public string ImageFileType { get; set; }

        public int ImageResolution { get; set; }

        public int PrintPreview { get; set; }

        public PrintAddressesType PrintAddresses { get; set; }

        public bool ColorPrintRequested { get; set; }

        public string SendingId { get; set; }

        /// <summary>
        /// Starting empty means HasErrors and HasWarnings return false until a list is assigned.
        /// </summary>
        private List<BarcodeError> Errors = new List<BarcodeError>();
        private List<BarcodeWarning> Warnings = new List<BarcodeWarning>();

        public AbstractGenerateResponse(T request)
        {
            Request = request;
        }

        public bool HasErrors()
        {
            if (Errors.Count > 0)
                return true;
            return false;
        }

        public List<BarcodeError> GetErrors()
        {
            return Errors;
        }

        /// <summary>
        /// Replaces the list reference; the argument must not be null, because HasErrors reads its
        /// Count.
        /// </summary>
        internal void SetErrors(List<BarcodeError> errors)
        {
            Errors = errors;
        }

        public bool HasWarnings()
        {
            if (Warnings.Count > 0)
                return true;
            return false;
        }

        public List<BarcodeWarning> GetWarnings()
        {
            return Warnings;
        }

        /// <summary>
        /// Same rule as SetErrors: the argument must not be null, because HasWarnings reads its
        /// Count.
        /// </summary>
        internal void SetWarnings(List<BarcodeWarning> warnings)
        {
            Warnings = warnings;
        }
    }
}
