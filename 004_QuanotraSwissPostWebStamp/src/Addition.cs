/*
 * Mirrors the service's addition records as a plain class, copying each field one to one from the
 * arrays the service returns.
 */
using System.Collections.Generic;
using System.Linq;

namespace Quanotra.SwissPost.WebStamp
{
    public class Addition
    {
        public string Code { get; set; }

        public string ShortName { get; set; }

        public string Name { get; set; }

        public bool Optional { get; set; }

        public float Price { get; set; }

        public bool AddPrice { get; set; }

        public static IEnumerable<Addition> FromServiceAdditions(SwissPostWebStamp.wsws_addition[] additions)
        {
            // Select checks for a null array at once and throws ArgumentNullException; otherwise
            // the result is lazy, so each enumeration builds new Addition objects.
            return additions.Select(a => new Addition
            {
                Code = a.code,
                ShortName = a.short_name,
                Name = a.name,
                Optional = a.optional,
                Price = a.price,
                AddPrice = a.add_price,
            });
        }
    }
}
