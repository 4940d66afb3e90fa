using System.Collections.Generic;

namespace EvnoRix.WebServiceBarcode.Client
{
    /// <summary>
    /// A single barcodes response whose barcode images are readable only when no errors were
    /// returned.
    /// </summary>
    public class SingleBarcodesResponse : AbstractGenerateResponse<SingleBarcodesRequest>
    {
        public SingleBarcodesResponse(SingleBarcodesRequest request) : base (request)
        {

        }

        private List<byte[]> labelBinaryData;

        public List<byte[]> LabelBinaryData
        {
            get
            {
                if (this.HasErrors())
                {
                    throw new BarcodeErrorException("Single Barcodes Response contains errors, barcodes not generated.", this.GetErrors());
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
