/*
 * Converts categories in both directions between this class and the service's category type, field
 * by field, with the same four values on each side.
 */
using System.Collections.Generic;
using System.Linq;

namespace Quanotra.SwissPost.WebStamp
{
    public class Category
    {
        public int Number { get; set; }

        public string Name { get; set; }

        public bool RecipientMandatory { get; set; }

        public int ValidDays { get; set; }

        public static SwissPostWebStamp.wsws_category[] ToServiceCategories(Category[] categories)
        {
            // ToArray builds the array eagerly, so the service type gets a finished snapshot; a
            // null input array throws ArgumentNullException.
            return categories.Select(c => new SwissPostWebStamp.wsws_category
            {
                number = c.Number,
                name = c.Name,
                recipient_mandatory = c.RecipientMandatory,
                valid_days = c.ValidDays,
            }).ToArray();
        }

        internal static IEnumerable<Category> FromServiceCategories(SwissPostWebStamp.wsws_category[] categories)
        {
            // Unlike ToServiceCategories, this returns a lazy sequence that creates new Category
            // objects on each enumeration.
            return categories.Select(c => new Category
            {
                Number = c.number,
                Name = c.name,
                RecipientMandatory = c.recipient_mandatory,
                ValidDays = c.valid_days,
            });
        }
    }
}
