using System;

namespace Quanotra.SwissPost.BarCodes
{
    #region Mandatory Helper Class
    
    /// <summary>
    /// PrestationRequest is used in order to pass PrestationCodes to the ReadAdditionalServices method.
    /// This Helper class is needed because the service reference was generated with the system.array restriction.
    /// This leads to an array of type String, which cannot be assigned with a constant length.
    /// </summary>
    public class PrestationRequest
    {
        #region Constructor
        public PrestationRequest(string name)
        {
            this.Name = name;
        }
        #endregion

        #region Public properties
        public string Name
        {
            get;
            set;
        }
        #endregion

        #region Public static methods
        /// <summary>
        /// Convertes an array of PrestationRequests to an array of Strings.
        /// </summary>
        /// <param name="input">Array of PrestationRequest to be converted.</param>
        /// <returns>Array of strings containing the PrestationCodes.</returns>
        public static string[] PrestationsToString(PrestationRequest[] input)
        {
            // One slot per request, in the same order; an empty input gives an empty array, and a
            // null input throws.
            string[] resultArray = new string[input.Length];
            for (int i = 0; i < resultArray.Length; i++)
            {
                // Every element must be non-null because its Name is read directly; a null Name is
                // copied through as null.
                resultArray[i] = input[i].Name;
            }
            return resultArray;
        }
        /// <summary>
        /// Creates an array of PrestationRequest with the given strings used as PrestationCodes.
        /// By using this method, the initialisation and conversion could be done at once.
        /// </summary>
        /// <param name="input">Variable amount of strings. Used as PrestationCodes.</param>
        /// <returns>Array of PrestationRequest with the given PrestationCodes.</returns>
        public static PrestationRequest[] createArray(params String[] input)
        {
            // With no arguments, params passes an empty array and the result is empty; duplicate
            // codes each get their own request.
            PrestationRequest[] resultArray = new PrestationRequest[input.Length];
            for (int i = 0; i < resultArray.Length; i++)
            {
                resultArray[i] = new PrestationRequest(input[i]);
            }
            return resultArray;
        }
        #endregion
    }
    #endregion
}
