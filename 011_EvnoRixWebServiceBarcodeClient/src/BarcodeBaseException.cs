/*
 * Abstract base for the client's barcode exceptions; each constructor passes its message and inner
 * exception straight to Exception.
 */
using System;

namespace EvnoRix.WebServiceBarcode.Client
{
    [Serializable]
    public abstract class BarcodeBaseException : Exception
    {
        public BarcodeBaseException() : base()
        {
            
        }

        public BarcodeBaseException(string message) : base(message)
        {

        }

        public BarcodeBaseException(string message, Exception ex) : base(message, ex)
        {

        }
    }
}
