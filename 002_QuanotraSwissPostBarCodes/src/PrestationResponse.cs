/*
 * Turns additional-service and delivery-instruction entries from the PostBarCodeService proxy into
 * plain name and description objects. Both createArray overloads copy each entry's PRZL into Name
 * and its Description into Description, so callers get one result type for either lookup.
 */
using Quanotra.SwissPost.BarCodes.PostBarCodeService;

namespace Quanotra.SwissPost.BarCodes
{
    public class PrestationResponse
    {
        #region Constructors
        /// <summary>
        /// Leaves Description null; the two-argument overload sets both.
        /// </summary>
        public PrestationResponse(string name)
        {
            this.Name = name;
        }

        public PrestationResponse(string name, string description)
        {
            this.Name = name;
            this.Description = description;
        }
        #endregion

        #region Properties
        public string Name
        {
            get;
            set;
        }

        public string Description
        {
            get;
            set;
        }
        #endregion

        #region Static methods
        internal static PrestationResponse[] createArray(ReadAdditionalServicesResponseAdditionalService[] items)
        {
            // The result has the same length and order as items, so an empty input gives an empty
            // array, and a null input throws when Length is read.
            PrestationResponse[] resultArray = new PrestationResponse[items.Length];
            for (int i = 0; i < resultArray.Length; i++)
            {
                resultArray[i] = new PrestationResponse(items[i].PRZL, items[i].Description);
            }
            return resultArray;
        }

        internal static PrestationResponse[] createArray(ReadDeliveryInstructionsResponseDeliveryInstructions[] items)
        {
            PrestationResponse[] resultArray = new PrestationResponse[items.Length];
            for (int i = 0; i < resultArray.Length; i++)
            {
                resultArray[i] = new PrestationResponse(items[i].PRZL, items[i].Description);
            }
            return resultArray;
        }
        #endregion
    }
}
