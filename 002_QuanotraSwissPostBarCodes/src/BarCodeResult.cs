using Quanotra.SwissPost.BarCodes.PostBarCodeService;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quanotra.SwissPost.BarCodes
{
    /// <summary>
    /// Represents the result from the Web Service when asking for an ident code.
    /// If the <see cref="IsOk"/> property is true, then <see cref="WarningMessages"/>
    /// (if any) are important to the user. If <see cref="IsOk"/> is false, then
    /// the customer probably cannot send the item, so <see cref="ErrorMessages"/>
    /// should be included to explain the error.
    /// </summary>
    public class BarCodeResult
    {
        /// <summary>
        /// Set only through the private constructor used by Failure, so IsOk can be false even with
        /// no error messages.
        /// </summary>
        private readonly bool failure;

        /// <summary>
        /// Constructor needed by XML deserializer
        /// </summary>
        public BarCodeResult() { }
        /// <summary>
        /// Always sets failure to true, whatever the argument.
        /// </summary>
        private BarCodeResult(bool failure) { this.failure = true; }

        /// <summary>
        /// Initialize a new instance from a Web Service Response
        /// </summary>
        /// <param name="result"></param>
        internal BarCodeResult(ValidateCombinationResponseEnvelopeDataProviderItem result)
        {
            // Null and empty error lists both leave ErrorCodes and ErrorMessages null, which
            // HasErrors treats as no errors.
            if (result.Errors != null && result.Errors.Length > 0)
            {
                this.ErrorCodes = result.Errors.Select(x => x.Code).ToArray();
                this.ErrorMessages = result.Errors.Select(x => x.Message).ToArray();
            }

            if (result.Warnings != null && result.Warnings.Length > 0)
            {
                this.WarningCodes= result.Warnings.Select(x => x.Code).ToArray();
                this.WarningMessages = result.Warnings.Select(x => x.Message).ToArray();
            }
        }

        /// <summary>
        /// Indicates if all went successful. Remember that the warnings are important too
        /// to make sure the item will be processed correctly.
        /// </summary>
        public bool IsOk
        {
            // Failure is checked first because a local failure carries no messages; HasErrors
            // alone would report it as OK.
            get { return !failure && !HasErrors; }
        }

        /// <summary>
        /// Returns true if there are errors in this operation
        /// </summary>
        public bool HasErrors
        {
            get { return ErrorMessages != null && ErrorMessages.Length > 0; }
        }

        /// <summary>
        /// Returns true if there are warnings in this operation
        /// </summary>
        public bool HasWarnings
        {
            get { return WarningMessages != null && WarningMessages.Length > 0; }
        }

        public string[] WarningCodes { get; set; }

        public string[] ErrorCodes { get; set; }

        public string[] WarningMessages { get; set; }

        public string[] ErrorMessages { get; set; }

        /// <summary>
        /// static property to return an instance indicating failure
        /// </summary>
        public static BarCodeResult Failure { get { return new BarCodeResult(true); } }

        /// <summary>
        /// Errors come before warnings, one per line; an empty string when there are neither.
        /// </summary>
        public override string ToString()
        {
            var messages = new List<string>();
            if (HasErrors)
            {
                messages.AddRange(ErrorMessages);
            }
            if (HasWarnings)
            {
                messages.AddRange(WarningMessages);
            }
            return String.Join("\n", messages.ToArray());
        }
    }
}
