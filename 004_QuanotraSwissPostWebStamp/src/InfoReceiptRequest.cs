/*
 * Builds the info-receipt request from four optional filters. Each property's setter raises its
 * own flag. ToServiceInfoReceipt copies a value and marks it specified only when its flag is set,
 * so untouched filters are omitted rather than sent as zero or DateTime.MinValue.
 */
using System;
using System.Linq;

namespace Quanotra.SwissPost.WebStamp
{
	public class InfoReceiptRequest
	{
		public DateTime From
		{
			get { return this.from; }
			set
			{
				this.from = value;
				this.fromSpecified = true;
			}
		}
		bool fromSpecified;
		DateTime from;

		public DateTime To
		{
			get { return this.to; }
			set
			{
				this.to = value;
				this.toSpecified = true;
			}
		}
		bool toSpecified;
		DateTime to;

		public int OrderId
		{
			get { return this.orderId; }
			set
			{
				this.orderId = value;
				// Assigning 0 still counts as specified, so a zero order id is sent; none of the
				// flags is ever cleared.
				this.orderSpecified = true;
			}
		}
		bool orderSpecified;
		int orderId;

		public int StampId
		{
			get { return this.stampId; }
			set
			{
				this.stampId = value;
				this.stampSpecified = true;
			}
		}
		bool stampSpecified;
		int stampId;
		
		public SwissPostWebStamp.get_info_receipt_request ToServiceInfoReceipt()
		{
			var request = new SwissPostWebStamp.get_info_receipt_request();

			if (this.fromSpecified)
			{
				request.from = this.From;
				request.fromSpecified = true;
			}
			if (this.toSpecified)
			{
				request.to = this.To;
				request.toSpecified = true;
			}
			if (this.orderSpecified)
			{
				request.order_id = this.OrderId;
				request.order_idSpecified = true;
			}
			if (this.stampSpecified)
			{
				request.stamp_id = this.StampId;
				request.stamp_idSpecified = true;
			}

			return request;
		}
	}
}
