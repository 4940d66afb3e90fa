/*
 * Maps service journal entries to Journal objects, copying dates, order id, quantity and prices
 * unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quanotra.SwissPost.WebStamp
{
    public class Journal
    {
        public DateTime Date { get; set; }

        public int OrderId { get; set; }

        public int Quantity { get; set; }

        public float Price { get; set; }

        public float TotalPrice { get; set; }

        public DateTime ValidUntil { get; set; }

        public static IEnumerable<Journal> FromServiceJournals(SwissPostWebStamp.wsws_journal[] journals)
        {
            // The sequence is lazy, so enumerating it twice yields two sets of Journal objects; a
            // null array throws at once.
            return journals.Select(j => new Journal
            {
                Date = j.date,
                OrderId = j.order_id,
                Quantity = j.quantity,
                Price = j.price,
                TotalPrice = j.total_price,
                ValidUntil = j.valid_until
            });
        }
    }
}
