// Stand-in for the tel.search.ch API (http://tel.search.ch/api/), which cannot be had here: an HTTP
// server on 127.0.0.1 (a free port) that Quanotra.WebSearch's WebClient reaches as its proxy
// (http_proxy, or defaultProxy in the caller's .config). It answers the API's query from a small data
// file of entries (entries.xml): each word of was must start a word of the name, first name or
// occupation (in the asked lang), each word of wo must be the zip, a word of the city or the canton;
// privat=1 / firma=1 choose persons / organisations (neither: both); pos (from 1) and maxnum page.
// The answer is the Atom feed with totalResults, startIndex and the entries of that page. A request
// without key gets HTTP 403.
using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;
using System.Xml.Linq;

namespace TelSearchStandIn
{
	public sealed class TelSearchServer : IDisposable
	{
		static readonly XNamespace ns = "http://www.w3.org/2005/Atom";
		static readonly XNamespace nsOpenSearch = "http://a9.com/-/spec/opensearchrss/1.0/";
		static readonly XNamespace nsTel = "http://tel.search.ch/api/spec/result/1.0/";

		static readonly string[] fields = { "name", "firstname", "maidenname", "subname", "street", "streetno", "pobox", "zip", "city", "canton", "phone", "nopromo" };
		static readonly string[] extras = { "fax", "email" };

		private readonly XElement[] entries;
		private readonly TcpListener listener;

		public TelSearchServer(string dataFile)
		{
			this.entries  = XElement.Load (dataFile).Elements ("entry").ToArray ();
			this.listener = new TcpListener (IPAddress.Loopback, 0);
			this.listener.Start ();

			new Thread (this.Run) { IsBackground = true }.Start ();
		}

		/// <summary>
		/// The address to give the caller as its proxy.
		/// </summary>
		public string Url
		{
			get
			{
				return string.Format ("http://127.0.0.1:{0}/", ((IPEndPoint) this.listener.LocalEndpoint).Port);
			}
		}

		/// <summary>
		/// TelSearchStandIn.exe [entries.xml]: prints the proxy address, then serves until stopped.
		/// </summary>
		public static void Main(string[] args)
		{
			var dataFile = args.Length > 0 ? args[0] : Path.Combine (AppDomain.CurrentDomain.BaseDirectory, "entries.xml");
			var server   = new TelSearchServer (dataFile);

			Console.WriteLine (server.Url);
			Thread.Sleep (Timeout.Infinite);
		}

		public void Dispose()
		{
			this.listener.Stop ();
		}

		private void Run()
		{
			while (true)
			{
				TcpClient client;

				try
				{
					client = this.listener.AcceptTcpClient ();
				}
				catch (Exception)
				{
					return;		// stopped
				}

				ThreadPool.QueueUserWorkItem (x => this.Serve (client));
			}
		}

		private void Serve(TcpClient client)
		{
			using (client)
			using (var stream = client.GetStream ())
			{
				var reader = new StreamReader (stream, Encoding.ASCII);
				var target = (reader.ReadLine () ?? "").Split (' ');		// GET http://tel.search.ch/api/?was=... HTTP/1.1
				var host   = "";

				for (var line = reader.ReadLine (); !string.IsNullOrEmpty (line); line = reader.ReadLine ())
				{
					if (line.StartsWith ("Host:", StringComparison.OrdinalIgnoreCase))
					{
						host = line.Substring (5).Trim ();
					}
				}

				string status = "200 OK";
				string type   = "application/atom+xml";
				string body;
				Uri    uri;

				if ((target.Length < 2) || !Uri.TryCreate (target[1].StartsWith ("/") ? "http://" + host + target[1] : target[1], UriKind.Absolute, out uri) || (uri.AbsolutePath != "/api/"))
				{
					status = "404 Not Found";
					type   = "text/plain";
					body   = "Not found";
				}
				else if (string.IsNullOrEmpty (HttpUtility.ParseQueryString (uri.Query)["key"]))
				{
					status = "403 Forbidden";
					type   = "text/plain";
					body   = "No API key given";
				}
				else
				{
					body = TelSearchServer.Answer (this.entries, HttpUtility.ParseQueryString (uri.Query)).ToString ();
				}

				var bytes = Encoding.UTF8.GetBytes (body);
				var head  = Encoding.ASCII.GetBytes (string.Format ("HTTP/1.1 {0}\r\nContent-Type: {1}; charset=utf-8\r\nContent-Length: {2}\r\nConnection: close\r\n\r\n", status, type, bytes.Length));

				stream.Write (head, 0, head.Length);
				stream.Write (bytes, 0, bytes.Length);
			}
		}

		private static XElement Answer(XElement[] entries, NameValueCollection query)
		{
			var lang    = query["lang"];
			var what    = TelSearchServer.Words (query["was"]);
			var where   = TelSearchServer.Words (query["wo"]);
			var persons = query["privat"] == "1";
			var firms   = query["firma"] == "1";
			var pos     = TelSearchServer.Number (query["pos"], 1);
			var maxnum  = TelSearchServer.Number (query["maxnum"], 10);

			var found = entries.Where (e =>
				((persons == firms) || ((string) e.Attribute ("type") == (persons ? "Person" : "Organisation"))) &&
				what.All (w => TelSearchServer.Words ((string) e.Attribute ("name"), (string) e.Attribute ("firstname"), TelSearchServer.Occupation (e, lang))
					.Any (x => x.StartsWith (w, StringComparison.OrdinalIgnoreCase))) &&
				where.All (w => TelSearchServer.Words ((string) e.Attribute ("city"))
					.Concat (new[] { (string) e.Attribute ("zip"), (string) e.Attribute ("canton") })
					.Any (x => string.Equals (x, w, StringComparison.OrdinalIgnoreCase))))
				.ToList ();

			return new XElement (ns + "feed",
				new XAttribute (XNamespace.Xmlns + "openSearch", nsOpenSearch),
				new XAttribute (XNamespace.Xmlns + "tel", nsTel),
				new XElement (ns + "title", "tel.search.ch API Search Results"),
				new XElement (nsOpenSearch + "totalResults", found.Count),
				new XElement (nsOpenSearch + "startIndex", pos),
				new XElement (nsOpenSearch + "itemsPerPage", maxnum),
				found.Skip (pos - 1).Take (maxnum).Select ((e, i) => TelSearchServer.Entry (e, pos + i, lang)));
		}

		private static XElement Entry(XElement data, int pos, string lang)
		{
			var firstName = (string) data.Attribute ("firstname");
			var entry     = new XElement (ns + "entry",
				new XElement (ns + "title", firstName == null ? (string) data.Attribute ("name") : (string) data.Attribute ("name") + ", " + firstName),
				new XElement (nsTel + "pos", pos),
				new XElement (nsTel + "type", (string) data.Attribute ("type")));
			var occupation = TelSearchServer.Occupation (data, lang);

			if (occupation != null)
			{
				entry.Add (new XElement (nsTel + "occupation", occupation));
			}

			entry.Add (fields.Where (x => data.Attribute (x) != null).Select (x => new XElement (nsTel + x, (string) data.Attribute (x))));
			entry.Add (extras.Where (x => data.Attribute (x) != null).Select (x => new XElement (nsTel + "extra", new XAttribute ("type", x), (string) data.Attribute (x))));

			return entry;
		}

		private static string Occupation(XElement data, string lang)
		{
			var occupations = data.Elements ("occupation");

			return (string) (occupations.FirstOrDefault (x => (string) x.Attribute ("lang") == lang) ?? occupations.FirstOrDefault ());
		}

		private static string[] Words(params string[] texts)
		{
			return texts.SelectMany (x => (x ?? "").Split (new[] { ' ', ',', '-' }, StringSplitOptions.RemoveEmptyEntries)).ToArray ();
		}

		private static int Number(string text, int value)
		{
			int number;

			return int.TryParse (text, out number) ? number : value;
		}
	}
}
