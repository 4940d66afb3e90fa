/*
 * Sender address and logo data; BarCodesService.SetCustomer copies every property into the
 * web-service customer record attached to each label request.
 */
namespace Quanotra.SwissPost.BarCodes
{
	public class Customer
	{
		public string Name1 { get; set; }
		public string Name2 { get; set; }
		public string Street { get; set; }
		public string POBox { get; set; } // PO BOX
		public string ZIP { get; set; }
		public string City { get; set; }
		public string Country { get; set; }
		public string DomicilePostOffice { get; set; }
		public byte[] Logo { get; set; }
		public string LogoFormat { get; set; }
	}
}
