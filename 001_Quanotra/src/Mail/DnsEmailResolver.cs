using System.Linq;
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
			this.lookup = new LookupClient ();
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
