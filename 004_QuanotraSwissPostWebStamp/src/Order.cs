/*
 * Represents an order result returned by the service. FromServiceOrder copies the scalar fields
 * directly and converts stamps through Stamp.FromServiceStamps. Messages go through
 * Message.FromServiceMessages, whose lazy result builds new Message objects each time Messages is
 * enumerated.
 */
using System;
using System.Collections.Generic;

namespace Quanotra.SwissPost.WebStamp
{
    public class Order
    {
        public int OrderId { get; set; }

        public byte[] PrintData { get; set; }

        public IEnumerable<Stamp> Stamps { get; set; }

        public IEnumerable<Message> Messages { get; set; }

        public string Reference { get; set; }

        public float Price { get; set; }

        public float ItemPrice { get; set; }

        public float OrderAdditionPrice { get; set; }

        public int ValidDays { get; set; }

        public DateTime ValidUntil { get; set; }

        public byte[] DeliveryReceipt { get; set; }

        public int ProductNumber { get; set; }

        public int PostProductNumber { get; set; }

        public static Order FromServiceOrder(SwissPostWebStamp.wsws_order order)
        {
            // PrintData and DeliveryReceipt take the service object's byte arrays by reference, so
            // a change to one array shows in the other.
            return new Order
            {
                OrderId = order.order_id,
                PrintData = order.print_data,
                Stamps = Stamp.FromServiceStamps(order.stamps),
                Messages = Message.FromServiceMessages(order.messages),
                Reference = order.reference,
                Price = order.price,
                ItemPrice = order.item_price,
                OrderAdditionPrice = order.order_addition_price,
                ValidDays = order.valid_days,
                ValidUntil = order.valid_until,
                DeliveryReceipt = order.delivery_receipt,
                ProductNumber = order.product_number,
                PostProductNumber = order.post_product_number,
            };
        }
    }
}
