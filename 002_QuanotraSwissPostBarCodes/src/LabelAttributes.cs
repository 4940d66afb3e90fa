using System;

namespace Quanotra.SwissPost.BarCodes
{
    /// <summary>
    /// Each value type setter also raises a matching Specified flag, so only values assigned by the
    /// caller are sent; an unset 0 or default date is omitted rather than sent.
    /// </summary>
    public class LabelAttributes
    {
        /// <summary>
        /// Special services requested for the parcel. Required to pass prices information.
        /// If empty, the parcel is not correctly built. There is no default service.
        /// </summary>
        public PrestationRequest[] Prestations { get; set; }

        /// <summary>
        /// Optional customer information
        /// </summary>
        public string FreeText { get; set; }

        /// <summary>
        /// Amount to collect, only for CCy service.
        /// </summary>
        public float Amount { get { return amount; } set { this.amount = value; this.amountSpecified = true; } }
        private float amount;
        /// <summary>
        /// Stays false until Amount is assigned, even when the assigned value is 0.
        /// </summary>
        private bool amountSpecified = false;

        /// <summary>
        /// Desired date of delivery (only Pri)
        /// </summary>
        public DateTime DeliveryDate { get { return deliveryDate; } set { this.deliveryDate = value; this.deliveryDateSpecified = true; } }
        private DateTime deliveryDate;
        private bool deliveryDateSpecified = false;

        /// <summary>
        /// Number of this item (only for Pri)
        /// </summary>
        public int ParcelNo { get { return parcelNo; } set { this.parcelNo = value; this.parcelNoSpecified = true; } }
        private int parcelNo = 0;
        private bool parcelNoSpecified = false;

        /// <summary>
        /// Total number of items to send, including this one (only for Pri)
        /// </summary>
        public int ParcelTotal { get { return parcelTotal; } set { this.parcelTotal = value; this.parcelTotalSpecified = true; } }
        private int parcelTotal = 0;
        private bool parcelTotalSpecified = false;

        /// <summary>
        /// For Lagerung
        /// </summary>
        public string DeliveryPlace { get; set; }

        /// <summary>
        /// For Einschreiben
        /// </summary>
        public bool ProClima { get { return proClima; } set { this.proClima = value; this.proClimaSpecified = true; } }
        private bool proClima;
        private bool proClimaSpecified = false;

        /// <summary>
        /// The Specified flags go out next to each value so the serializer can leave unset fields
        /// out of the request.
        /// </summary>
        internal PostBarCodeService.GenerateLabelEnvelopeDataProviderItemAttributes ToGenerateLabelEnvelopeDataProviderItemAttributes()
        {
            return new PostBarCodeService.GenerateLabelEnvelopeDataProviderItemAttributes()
            {
                ATT_Amount = this.Amount,
                ATT_AmountSpecified = this.amountSpecified,
                ATT_DeliveryDate = this.DeliveryDate,
                ATT_DeliveryDateSpecified = this.deliveryDateSpecified,
                ATT_DeliveryPlace = this.DeliveryPlace,
                ATT_FreeText = this.FreeText,
                ATT_ParcelNo = this.ParcelNo,
                ATT_ParcelNoSpecified = this.parcelNoSpecified,
                ATT_ParcelTotal = this.ParcelTotal,
                ATT_ParcelTotalSpecified = this.parcelTotalSpecified,
                ATT_ProClima = this.ProClima,
                ATT_ProClimaSpecified = this.proClimaSpecified,
                ATT_PRZL = PrestationRequest.PrestationsToString(this.Prestations),
            };
        }
    }
}
