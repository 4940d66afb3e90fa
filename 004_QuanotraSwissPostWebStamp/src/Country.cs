/*
 * Turns an already ordered sequence of service countries into Country objects, copying alias, zone
 * and name; the projection keeps the input order.
 */
using Quanotra.SwissPost.WebStamp.SwissPostWebStamp;
using System.Collections.Generic;
using System.Linq;

namespace Quanotra.SwissPost.WebStamp
{
	public class Country
	{
		public string Alias { get; set; }

		public int Zone { get; set; }

		public string Name { get; set; }

		public static IEnumerable<Country> FromServiceCountries(IOrderedEnumerable<wsws_country> countries)
		{
			return countries.Select(c => new Country()
			{
				Alias = c.alias,
				Zone = c.zone,
				Name = c.name
			});
		}
	}
}
