using System.Collections.Generic;
using System.Linq;

namespace Quanotra.SwissPost.WebStamp
{
    public class OrderAddition
    {
        public string Alias { get; set; }

        public string Name { get; set; }

        public int MinItems { get; set; }

        public int MaxItems { get; set; }

        public float Price { get; set; }

        /// <summary>
        /// Each entry is copied as it arrives, and MinItems and MaxItems are not checked against
        /// each other. The result is lazy.
        /// </summary>
        public static IEnumerable<OrderAddition> FromServiceOrderAdditions(SwissPostWebStamp.wsws_order_addition[] orderAdditions)
        {
            return orderAdditions.Select(o => new OrderAddition
            {
                Alias = o.alias,
                Name = o.name,
                MinItems = o.min_items,
                MaxItems = o.max_items,
                Price = o.price,
            });
        }
    }
}
