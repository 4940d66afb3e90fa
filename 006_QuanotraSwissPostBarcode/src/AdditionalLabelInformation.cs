using System;

namespace Quanotra.SwissPost.Barcode
{
    /// <summary>
    /// Optional label details copied onto the request by BarcodeService.GenerateLabel; when no
    /// instance is passed, none of these fields are set.
    /// </summary>
    public class AdditionalLabelInformation
    {
        /// <summary>
        /// Gets or sets 'Freitext' (examples: label will be reprinted ; Sender ID...).
        /// </summary>
        public string FreeText
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets if 'pro clima' is selected.
        /// </summary>
        public bool ProClima
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the parcel number (needed if multiple shipments with same general shipment number exist).
        /// </summary>
        public int ParcelNo
        {
            // Defaults to 0 when not set, and 0 is still copied to the request whenever an
            // instance is supplied.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the total number of parcels shipped.
        /// </summary>
        public int ParcelTotal
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the delivery place.
        /// </summary>
        public string DeliveryPlace
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the delivery date.
        /// </summary>
        public DateTime DeliveryDate
        {
            // Defaults to DateTime.MinValue when not set, and that value is still copied to the
            // request.
            get;
            set;
        }
    }
}
