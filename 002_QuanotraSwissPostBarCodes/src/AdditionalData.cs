/*
 * Holds one typed entry of extra recipient data and maps it to the web-service REC_DAT record;
 * PackageItem converts each recipient entry this way when building a label request.
 */
using System;

namespace Quanotra.SwissPost.BarCodes
{
    public class AdditionalData
    {
        public AdditionalData(AdditionalDataType type, string value)
        {
            this.Type = type;
            this.Value = value;
        }
        public AdditionalData(AdditionalDataType type, int value)
        {
            this.Type = type;
            this.Value = Convert.ToString(value);
        }

        public AdditionalDataType Type { get; set; }
        public string Value { get; set; }

        internal PostBarCodeService.GenerateLabelEnvelopeDataProviderItemRecipientREC_DAT ToGenerateLabelEnvelopeDataProviderItemRecipientREC_DAT()
        {
            // The type is sent as its enum member name, not as its numeric value.
            return new PostBarCodeService.GenerateLabelEnvelopeDataProviderItemRecipientREC_DAT() { REC_DAT_Type = this.Type.ToString(), REC_DAT_Value = this.Value };
        }
    }
}
