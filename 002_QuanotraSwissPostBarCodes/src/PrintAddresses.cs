/*
 * Offers a library-side enum of which addresses to print on a label and translates it to the
 * matching web-service PrintAddressesType value.
 */
using Quanotra.SwissPost.BarCodes.PostBarCodeService;

namespace Quanotra.SwissPost.BarCodes
{
    public class PrintAddresses
    {
        public enum PrintAddressesType
        {
            None,
            OnlyRecipient,
            RecipientAndCustomer
        }

        public static PostBarCodeService.PrintAddressesType ToPrintAddressesType(PrintAddressesType type)
        {
            switch(type)
            {
                case PrintAddressesType.None:
                    return PostBarCodeService.PrintAddressesType.None;
                case PrintAddressesType.OnlyRecipient:
                    return PostBarCodeService.PrintAddressesType.OnlyRecipient;
                case PrintAddressesType.RecipientAndCustomer:
                // Any value outside the three members, such as an integer 7 cast to the enum,
                // falls back to printing both recipient and customer.
                default:
                    return PostBarCodeService.PrintAddressesType.RecipientAndCustomer;
            }
        }
    }
}
