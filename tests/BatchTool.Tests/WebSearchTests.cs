/*
 * Tests the TelSearch client and WebSearchExample.exe against a local TelSearchServer that answers
 * from entries.xml. The constructor saves WebRequest.DefaultWebProxy and routes requests through
 * the server, and Dispose puts the saved proxy back before disposing the server. Because that
 * proxy is static, it applies to the whole test process while an instance lives. In-process
 * queries go through Query with the key "key", and the child process reaches the server through
 * its http_proxy variable.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using Quanotra.WebSearch;
using TelSearchStandIn;
using Xunit;

namespace BatchTool.Tests
{
	/// <summary>
	/// 008 Quanotra.WebSearch against the tel.search.ch stand-in (stubs/TelSearch, answering from its
	/// entries.xml), which the default proxy points at.
	/// </summary>
	public class WebSearchTests : IDisposable
	{
		private readonly TelSearchServer server;
		private readonly IWebProxy proxy;

		public WebSearchTests()
		{
			this.server = new TelSearchServer (Path.Combine (AppDomain.CurrentDomain.BaseDirectory, "entries.xml"));
			this.proxy  = WebRequest.DefaultWebProxy;

			// The true argument lets local addresses bypass the proxy; other hosts go through the
			// server.
			WebRequest.DefaultWebProxy = new WebProxy (this.server.Url, true);
		}

		public void Dispose()
		{
			// The proxy is restored first, so no later request goes to the closed server address.
			WebRequest.DefaultWebProxy = this.proxy;
			this.server.Dispose ();
		}

		[Fact]
		public void TheExamplePrintsEachEntryOfTheQuery()
		{
			// The exe is found by its bare name because WorkingDirectory is the test output
			// folder.
			var info = new ProcessStartInfo ("mono", "WebSearchExample.exe key Muster Bern")
			{
				WorkingDirectory       = AppDomain.CurrentDomain.BaseDirectory,
				UseShellExecute        = false,
				RedirectStandardOutput = true,
			};

			// The child process does not see this process's DefaultWebProxy, so it gets the server
			// through http_proxy.
			info.EnvironmentVariables["http_proxy"] = this.server.Url;

			using (var process = Process.Start (info))
			{
				var output = process.StandardOutput.ReadToEnd ();

				Assert.True (process.WaitForExit (60000));
				Assert.Equal ("3 entries\n" +
					"Muster Anna, Bahnhofstrasse 12, 3011 Bern, +41313101010\n" +
					"Muster Beat, Kramgasse 5, 3011 Bern, +41313202020\n" +
					"Muster Brot AG, Bahnhofplatz 1, 3001 Bern, +41313303030\n", output.Replace ("\r\n", "\n"));
			}
		}

		[Fact]
		public void AQueryReturnsTheMatchingEntriesWithTheirFields()
		{
			// With Where "Bern", only three of the four "Muster" entries match.
			var result  = WebSearchTests.Query (new TelSearchRequest { What = "muster", Where = "Bern", SearchPersons = true, SearchOrganisations = true, Language = Language.German });
			var entries = result.Entries.ToArray ();

			Assert.Equal (3, result.TotalResults);
			Assert.Equal (1, result.StartIndex);
			Assert.Equal (new[] { "Muster, Anna", "Muster, Beat", "Muster Brot AG" }, entries.Select (x => x.Title));

			var anna = entries[0];

			// Comparing whole object arrays reports the full record on a mismatch; null marks a
			// field the entry does not have.
			Assert.Equal (new object[] { 1, TelSearchEntryType.Person, "Muster", "Anna", "Beispiel", null, "Bäckerin", "Bahnhofstrasse", "12", null, "3011", "Bern", "BE", "+41313101010", true, "+41313101011", "anna.muster@example.ch" },
				new object[] { anna.Position, anna.Type, anna.Name, anna.FirstName, anna.MaidenName, anna.SubName, anna.Occupation, anna.Street, anna.StreetNumber, anna.POBox, anna.Zip, anna.City, anna.Canton, anna.Phone, anna.NoPromo, anna.Fax, anna.EMail });

			// Without nopromo and extra: no promotion flag, no fax, no e-mail.
			Assert.Equal (new object[] { 2, false, null, null }, new object[] { entries[1].Position, entries[1].NoPromo, entries[1].Fax, entries[1].EMail });

			var firm = entries[2];

			Assert.Equal (new object[] { TelSearchEntryType.Organisation, "Filiale Bahnhof", "Postfach 123", "+41313303031", null },
				new object[] { firm.Type, firm.SubName, firm.POBox, firm.Fax, firm.EMail });
		}

		[Fact]
		public void AQueryWithoutKeyFailsWithTheServersError()
		{
			// A null key makes the server answer 403, which arrives as a WebException with the
			// response attached.
			var error = Assert.Throws<WebException> (() => new TelSearch (null).Query (new TelSearchRequest { What = "Muster" }));

			Assert.Equal (HttpStatusCode.Forbidden, ((HttpWebResponse) error.Response).StatusCode);
		}

		[Fact]
		public void SkipAndTakePageThroughTheResults()
		{
			var page = WebSearchTests.Query (new TelSearchRequest { What = "Muster", Skip = 1, Take = 2 });

			// StartIndex counts from 1 while Skip counts skipped entries, so Skip 1 gives
			// StartIndex 2; TotalResults stays 4 whatever the page.
			Assert.Equal (new[] { 4, 2 }, new[] { page.TotalResults, page.StartIndex });
			Assert.Equal (new[] { 2, 3 }, page.Entries.Select (x => x.Position));
			// The entry at position 3 is the organisation, which has no first name.
			Assert.Equal (new[] { "Beat", null }, page.Entries.Select (x => x.FirstName));

			var last = WebSearchTests.Query (new TelSearchRequest { What = "Muster", Skip = 3, Take = 2 });

			// Skip 3 with Take 2 leaves only the fourth entry.
			Assert.Equal (new[] { 4 }, last.Entries.Select (x => x.Position));
			Assert.Equal ("Daniel", last.Entries.Single ().FirstName);

			// Skip 0 starts at the first entry; Take 0 asks for up to 200.
			var all = WebSearchTests.Query (new TelSearchRequest { What = "Muster" });

			Assert.Equal (1, all.StartIndex);
			Assert.Equal (new[] { 1, 2, 3, 4 }, all.Entries.Select (x => x.Position));
		}

		[Fact]
		public void PersonsOnlyOrOrganisationsOnly()
		{
			var persons = WebSearchTests.Query (new TelSearchRequest { What = "Muster", SearchPersons = true });
			var firms   = WebSearchTests.Query (new TelSearchRequest { What = "Muster", SearchOrganisations = true });

			Assert.Equal (new[] { "Anna", "Beat", "Daniel" }, persons.Entries.Select (x => x.FirstName));
			Assert.All (persons.Entries, x => Assert.Equal (TelSearchEntryType.Person, x.Type));
			Assert.Equal (new[] { "Muster Brot AG" }, firms.Entries.Select (x => x.Name));
			Assert.Equal (TelSearchEntryType.Organisation, firms.Entries.Single ().Type);
		}

		[Fact]
		public void ALanguageIsSentAsItsLangCode()
		{
			// The stand-in answers the occupation in the asked language; Undefined is sent as French.
			var languages = new[] { Language.English, Language.French, Language.German, Language.Italian, Language.Undefined };

			// The results keep the order of the languages array, so Undefined comes last and gives
			// the French answer.
			Assert.Equal (new[] { "Baker", "Boulangère", "Bäckerin", "Panettiera", "Boulangère" },
				languages.Select (x => WebSearchTests.Query (new TelSearchRequest { What = "Anna", Where = "3011", Language = x }).Entries.Single ().Occupation));
		}

		/// <summary>
		/// A new client for each call, always with the key "key".
		/// </summary>
		private static TelSearchResult Query(TelSearchRequest request)
		{
			return new TelSearch ("key").Query (request);
		}
	}
}
