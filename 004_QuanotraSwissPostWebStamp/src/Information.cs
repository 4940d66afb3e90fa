/*
 * Copies a service information record into this class. Journals and messages go through their own
 * lazy mappers, which throw ArgumentNullException when the service array is null.
 */
using System.Collections.Generic;

namespace Quanotra.SwissPost.WebStamp
{
	public class Information
	{
		public int OrderId { get; set; }

		public byte[] Receipt { get; set; }

		public IEnumerable<Journal> Journals { get; set; }

		public IEnumerable<Message> messages{ get; set; }

		public byte[] DeliveryReceipt { get; set; }

		public static Information FromServiceInformation(SwissPostWebStamp.wsws_information info)
		{
			return new Information()
			{
				OrderId = info.order_id,
				Receipt = info.receipt,
				DeliveryReceipt = info.delivery_receipt,
				Journals = Journal.FromServiceJournals(info.journals),
				messages = Message.FromServiceMessages(info.messages)
			};
		}
	}
}
