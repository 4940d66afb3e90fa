/*
 * Response to a BarcodeLabelRequest that holds the generated label bytes. Reading those bytes
 * while errors are present throws BarcodeErrorException with those errors instead of returning
 * data.
 */
namespace EvnoRix.WebServiceBarcode.Client
{
    public class BarcodeLabelResponse : AbstractGenerateResponse<BarcodeLabelRequest>
    {
        public BarcodeLabelResponse(BarcodeLabelRequest request) : base (request)
        {

        }

        private byte[] labelBinaryData;

        public byte[] LabelBinaryData
        {
            get
            {
                // The check runs on every read, so the data can be stored before or after the
                // errors are assigned.
                if (this.HasErrors())
                {
                    throw new BarcodeErrorException("Barcode Label Response contains erros, label not generated.", this.GetErrors());
                }
                return labelBinaryData;
            }
            internal set
            {
                labelBinaryData = value;
            }
        }
    }
}
