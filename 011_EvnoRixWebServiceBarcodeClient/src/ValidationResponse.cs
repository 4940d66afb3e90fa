using System.Collections.Generic;
using EvnoRix.WebServiceBarcode.Client.Messages;

namespace EvnoRix.WebServiceBarcode.Client
{
    /// <summary>
    /// The result of validating one label request: its errors and warnings, and the label layout
    /// the service checked it against.
    /// </summary>
    public class ValidationResponse
    {
        public BarcodeLabelRequest Request { get; internal set; }

        public string LabelLayout { get; set; }

        private List<BarcodeError> Errors = new List<BarcodeError>();
        private List<BarcodeWarning> Warnings = new List<BarcodeWarning>();

        public bool HasErrors()
        {
            return Errors.Count > 0;
        }

        public List<BarcodeError> GetErrors()
        {
            return Errors;
        }

        internal void SetErrors(List<BarcodeError> errors)
        {
            Errors = errors;
        }

        public bool HasWarnings()
        {
            return Warnings.Count > 0;
        }

        public List<BarcodeWarning> GetWarnings()
        {
            return Warnings;
        }

        internal void SetWarnings(List<BarcodeWarning> warnings)
        {
            Warnings = warnings;
        }
    }
}
