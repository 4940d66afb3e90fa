// Example for 008 Quanotra.WebSearch: searches tel.search.ch for persons and organisations and prints
// each entry's name, address and phone. The query goes through the default proxy (http_proxy, or
// defaultProxy in WebSearchExample.exe.config).
//
//     mono WebSearchExample.exe <api key> <what> [<where>]
using System;
using System.Linq;
using Quanotra.WebSearch;

namespace WebSearchExample
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			if (args.Length < 2)
			{
				Console.Error.WriteLine ("Usage: WebSearchExample <api key> <what> [<where>]");
				return 1;
			}

			var request = new TelSearchRequest
			{
				What                = args[1],
				Where               = args.Length > 2 ? args[2] : null,
				SearchPersons       = true,
				SearchOrganisations = true,
			};

			var result = new TelSearch (args[0]).Query (request);

			Console.WriteLine ("{0} entries", result.TotalResults);

			foreach (var entry in result.Entries)
			{
				Console.WriteLine ("{0}, {1}, {2}, {3}", Program.Join (entry.Name, entry.FirstName), Program.Join (entry.Street, entry.StreetNumber), Program.Join (entry.Zip, entry.City), entry.Phone);
			}

			return 0;
		}

		private static string Join(params string[] parts)
		{
			return string.Join (" ", parts.Where (x => !string.IsNullOrEmpty (x)));
		}
	}
}
