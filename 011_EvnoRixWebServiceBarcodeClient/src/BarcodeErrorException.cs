/*
 * Exception that carries the BarcodeError list from a response. GetErrorMessages writes each error
 * as a "code: message" line, and ToString places that block between the exception message and the
 * stack trace. Only the (message, errors) constructor sets Errors; the others leave it null, which
 * GetErrorMessages treats as having no errors.
 */
using System;
using System.Text;
using System.Collections.Generic;
using EvnoRix.WebServiceBarcode.Client.Messages;

namespace EvnoRix.WebServiceBarcode.Client
{
    [Serializable]
    public class BarcodeErrorException : BarcodeBaseException
    {
        public List<BarcodeError> Errors { get; private set; }

        public BarcodeErrorException() : base()
        {

        }

        public BarcodeErrorException(string message) : base(message)
        {

        }

        public BarcodeErrorException(string message, Exception ex) : base(message, ex)
        {

        }

        public BarcodeErrorException(string message, List<BarcodeError> errors) : base(message)
        {
            this.Errors = errors;
        }

        public string GetErrorMessages()
        {
            StringBuilder sb = new StringBuilder();
            // A null list gives an empty string rather than an exception.
            if (this.Errors == null)
            {
                return sb.ToString();
            }
            foreach (BarcodeError error in this.Errors)
            {
                // Each error adds one line ending in "\n", so two errors give two lines.
                sb.Append(error.Code);
                sb.Append(": ");
                sb.Append(error.Message);
                sb.Append("\n");
            }
            return sb.ToString();
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            // The message, then the error lines, then the stack trace; the stack trace is null and
            // prints empty if the exception was never thrown.
            sb.AppendFormat("{0}\n{1}\n{2}", Message, GetErrorMessages(), StackTrace);
            return sb.ToString();
        }
    }
}
