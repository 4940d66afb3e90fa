/*
 * Label layout limits from ReadLabelLayouts; Size stays default for unrecognised layout codes.
 */
namespace Quanotra.SwissPost.BarCodes
{
    public class LabelLayout
    {
        public LabelSize Size { get; set; }

        public int MaxServices { get; set; }

        public int MaxDeliveryInstructions { get; set; }

        public bool FreeTextAllowed { get; set; }
    }
}
