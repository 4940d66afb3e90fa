/*
 * Converts cash-on-delivery details into the service's type. A missing beneficiary becomes null,
 * and the transaction type goes through its mapping extension.
 */
namespace Quanotra.SwissPost.WebStamp
{
    /// <summary>
    /// The setters are private and nothing here assigns them. Outside code only reads these
    /// values.
    /// </summary>
    public class CashOnDelivery
    {
        public Address Beneficiary { get; private set; }

        public string ESRCustomerNumber { get; private set; }

        public string IBAN { get; private set; }

        public TransactionType TransactionType { get; private set; }

        public SwissPostWebStamp.wsws_cash_on_delivery ToServiceCashOnDelivery()
        {
            // Beneficiary is checked because ToServiceAddress is an instance call and would throw
            // on null; the other values pass through unchanged.
            return new SwissPostWebStamp.wsws_cash_on_delivery
            {
                beneficiary = this.Beneficiary != null ? this.Beneficiary.ToServiceAddress() : null,
                esr_customer_number = this.ESRCustomerNumber,
                iban = this.IBAN,
                transaction_type = this.TransactionType.ToServiceTransactionType()
            };
        }
    }
}
