/*
 * Return options for a shipment. The constructor sets both flags to false and both strings to
 * null, which are the same values the fields would have by default.
 */
namespace EvnoRix.WebServiceBarcode.Client
{
    public class ReturnInfo
    {
        public ReturnInfo()
        {
            this.ReturnNote = false;
            this.InstructionForReturns = false;
            this.ReturnService = null;
            this.CustomerIDReturnAddress = null;
        }

        public bool ReturnNote { get; set; }

        public bool InstructionForReturns { get; set; }

        public string ReturnService { get; set; }

        public string CustomerIDReturnAddress { get; set; }
    }
}
