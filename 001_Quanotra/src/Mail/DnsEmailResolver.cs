using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Threading.Tasks;

using DnsClient;

namespace Quanotra.Net
{
	/// <summary>
	/// Checks through DNS that the domain of an e-mail address can receive mail.
	/// </summary>
	public sealed class DnsEmailResolver
	{
		private DnsEmailResolver()
		{
			// QUANOTRA_DNS_SERVER, as address:port (for example 127.0.0.1:5353), points the
			// lookups at one name server; without it the system's name servers answer.
			var server = Environment.GetEnvironmentVariable ("QUANOTRA_DNS_SERVER");

			if (string.IsNullOrEmpty (server))
			{
				this.lookup = new LookupClient ();
			}
			else
			{
				int colon = server.LastIndexOf (':');
				this.lookup = new LookupClient (IPAddress.Parse (server.Substring (0, colon)), int.Parse (server.Substring (colon + 1), CultureInfo.InvariantCulture));
			}
		}

		public static DnsEmailResolver			Instance
		{
			get
			{
				return DnsEmailResolver.instance;
			}
		}

		/// <summary>
		/// Returns the domain part of an address, for example "example.com" for "a@example.com".
		/// </summary>
		public static string GetHostFromAddress(string address)
		{
			return address.Substring (address.LastIndexOf ('@') + 1).Trim ();
		}

		/// <summary>
		/// True when DNS holds an MX record for the host.
		/// </summary>
		public async Task<bool> ValidateMXRecord(string host)
		{
			var response = await this.lookup.QueryAsync (host, QueryType.MX).ConfigureAwait (false);

			return response.Answers.MxRecords ().Any ();
		}


		private static readonly DnsEmailResolver instance = new DnsEmailResolver ();

		private readonly LookupClient lookup;
	}
}
