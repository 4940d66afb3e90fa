// Stand-in for the Swiss Post barcode SOAP web service (wsbc, barcode v2_4), which cannot be reached
// here. It serves the SOAP 1.1 operations that 011 EvnoRix.WebServiceBarcode.Client calls, over HTTPS
// with HTTP Basic credentials, on 127.0.0.1 and a free port, with a certificate of its own made by
// openssl at start. Every answer is computed from the request and the catalogue file.
//
//   mono SwissPostBarcodeService.exe CATALOGUE USER PASSWORD
//
// prints the service address and the SHA-1 hash of its certificate, then serves until it is ended.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace SwissPostBarcodeService
{
	public static class Server
	{
		public const string Path = "/wsbc/barcode/v2_4";

		private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";

		public static int Main(string[] args)
		{
			if (args.Length != 3)
			{
				Console.Error.WriteLine ("usage: SwissPostBarcodeService.exe CATALOGUE USER PASSWORD");
				return 2;
			}
			var operations = new BarcodeOperations (Catalogue.Load (args[0]));
			string expected = "Basic " + Convert.ToBase64String (Encoding.UTF8.GetBytes (args[1] + ":" + args[2]));
			X509Certificate2 certificate = Server.CreateCertificate ();

			var listener = new TcpListener (IPAddress.Loopback, 0);
			listener.Start ();
			Console.WriteLine ("https://127.0.0.1:{0}{1}", ((IPEndPoint) listener.LocalEndpoint).Port, Server.Path);
			Console.WriteLine ("certificate {0}", certificate.GetCertHashString ());
			Console.Out.Flush ();

			while (true)
			{
				TcpClient client = listener.AcceptTcpClient ();
				var thread = new Thread (() => Server.Serve (client, certificate, expected, operations));
				thread.IsBackground = true;
				thread.Start ();
			}
		}

		/// <summary>
		/// Makes a self-signed certificate for 127.0.0.1 with openssl, in a PKCS#12 form that Mono
		/// reads (SHA-1 and 3DES).
		/// </summary>
		private static X509Certificate2 CreateCertificate()
		{
			string folder = System.IO.Path.Combine (System.IO.Path.GetTempPath (), "wsbc-" + Guid.NewGuid ().ToString ("N"));
			Directory.CreateDirectory (folder);
			try
			{
				Server.OpenSsl (folder, "req -x509 -newkey rsa:2048 -nodes -keyout key.pem -out cert.pem -days 30 -subj /CN=127.0.0.1");
				Server.OpenSsl (folder, "pkcs12 -export -in cert.pem -inkey key.pem -out cert.pfx -passout pass:wsbc -certpbe PBE-SHA1-3DES -keypbe PBE-SHA1-3DES -macalg sha1");
				return new X509Certificate2 (File.ReadAllBytes (System.IO.Path.Combine (folder, "cert.pfx")), "wsbc");
			}
			finally
			{
				Directory.Delete (folder, true);
			}
		}

		private static void OpenSsl(string folder, string arguments)
		{
			var info = new ProcessStartInfo ("openssl", arguments);
			info.WorkingDirectory = folder;
			info.UseShellExecute = false;
			info.RedirectStandardError = true;
			using (Process process = Process.Start (info))
			{
				string error = process.StandardError.ReadToEnd ();
				process.WaitForExit ();
				if (process.ExitCode != 0)
				{
					throw new InvalidOperationException ("openssl " + arguments + " failed: " + error);
				}
			}
		}

		/// <summary>
		/// Serves the requests of one connection, one after the other, until the client closes it.
		/// </summary>
		private static void Serve(TcpClient client, X509Certificate2 certificate, string expected, BarcodeOperations operations)
		{
			try
			{
				using (client)
				using (var stream = new SslStream (client.GetStream ()))
				{
					stream.AuthenticateAsServer (certificate, false, SslProtocols.Tls12, false);
					while (Server.ServeRequest (stream, expected, operations))
					{
					}
				}
			}
			catch (IOException)
			{
			}
			catch (AuthenticationException)
			{
			}
		}

		private static bool ServeRequest(Stream stream, string expected, BarcodeOperations operations)
		{
			string head = Server.ReadHead (stream);
			if (head == null)
			{
				return false;
			}
			string[] lines = head.Split (new[] { "\r\n" }, StringSplitOptions.None);
			var headers = new Dictionary<string, string> (StringComparer.OrdinalIgnoreCase);
			for (int i = 1; i < lines.Length; i++)
			{
				int colon = lines[i].IndexOf (':');
				if (colon > 0)
				{
					headers[lines[i].Substring (0, colon).Trim ()] = lines[i].Substring (colon + 1).Trim ();
				}
			}
			string value;
			if (headers.TryGetValue ("Expect", out value) && value.Equals ("100-continue", StringComparison.OrdinalIgnoreCase))
			{
				Server.Write (stream, "HTTP/1.1 100 Continue\r\n\r\n", null);
			}
			int length = headers.TryGetValue ("Content-Length", out value) ? int.Parse (value) : 0;
			byte[] body = new byte[length];
			for (int read = 0; read < length;)
			{
				int n = stream.Read (body, read, length - read);
				if (n <= 0)
				{
					return false;
				}
				read += n;
			}

			string[] requestLine = lines[0].Split (' ');
			if (requestLine.Length < 2 || requestLine[0] != "POST" || requestLine[1] != Server.Path)
			{
				Server.Respond (stream, "404 Not Found", null, null);
			}
			else if (!headers.TryGetValue ("Authorization", out value) || value != expected)
			{
				Server.Respond (stream, "401 Unauthorized", "WWW-Authenticate: Basic realm=\"wsbc\"\r\n", null);
			}
			else
			{
				string action = headers.TryGetValue ("SOAPAction", out value) ? value.Trim ('"') : "";
				Server.Answer (stream, action, body, operations);
			}
			return !(headers.TryGetValue ("Connection", out value) && value.Equals ("close", StringComparison.OrdinalIgnoreCase));
		}

		/// <summary>
		/// Reads the SOAP envelope, hands the body element to its operation and writes the answer,
		/// or a SOAP fault when the request cannot be served.
		/// </summary>
		private static void Answer(Stream stream, string action, byte[] body, BarcodeOperations operations)
		{
			XElement response;
			string status = "200 OK";
			try
			{
				XElement request = Server.BodyElement (body);
				if (request.Name.LocalName != action)
				{
					throw new SoapFaultException ("The SOAP action '" + action + "' does not match the body element '" + request.Name.LocalName + "'.");
				}
				response = operations.Execute (request);
			}
			catch (Exception e)
			{
				if (!(e is SoapFaultException) && !(e is FormatException) && !(e is System.Xml.XmlException))
				{
					Console.Error.WriteLine (e);
				}
				status = "500 Internal Server Error";
				response = new XElement (Server.Soap + "Fault",
					new XElement ("faultcode", "s:Client"),
					new XElement ("faultstring", e.Message));
			}
			var envelope = new XElement (Server.Soap + "Envelope",
				new XAttribute (XNamespace.Xmlns + "s", Server.Soap.NamespaceName),
				new XElement (Server.Soap + "Body", response));
			Server.Respond (stream, status, null, envelope.ToString (SaveOptions.DisableFormatting));
		}

		private static XElement BodyElement(byte[] body)
		{
			XDocument document;
			using (var reader = new MemoryStream (body))
			{
				document = XDocument.Load (reader);
			}
			XElement soapBody = document.Root == null || document.Root.Name != Server.Soap + "Envelope" ? null : document.Root.Element (Server.Soap + "Body");
			if (soapBody == null || soapBody.Elements ().Count () != 1)
			{
				throw new SoapFaultException ("The request is no SOAP 1.1 envelope with one body element.");
			}
			return soapBody.Elements ().First ();
		}

		private static void Respond(Stream stream, string status, string extraHeaders, string xml)
		{
			byte[] content = xml == null ? new byte[0] : Encoding.UTF8.GetBytes (xml);
			var head = new StringBuilder ();
			head.Append ("HTTP/1.1 ").Append (status).Append ("\r\n");
			head.Append (extraHeaders);
			if (xml != null)
			{
				head.Append ("Content-Type: text/xml; charset=utf-8\r\n");
			}
			head.Append ("Content-Length: ").Append (content.Length).Append ("\r\n\r\n");
			Server.Write (stream, head.ToString (), content);
		}

		private static void Write(Stream stream, string head, byte[] content)
		{
			byte[] bytes = Encoding.ASCII.GetBytes (head);
			stream.Write (bytes, 0, bytes.Length);
			if (content != null)
			{
				stream.Write (content, 0, content.Length);
			}
			stream.Flush ();
		}

		/// <summary>
		/// Reads the request line and headers up to the empty line; null when the client has closed
		/// the connection.
		/// </summary>
		private static string ReadHead(Stream stream)
		{
			var head = new StringBuilder ();
			while (head.Length < 4 || head.ToString (head.Length - 4, 4) != "\r\n\r\n")
			{
				int b = stream.ReadByte ();
				if (b < 0)
				{
					return null;
				}
				head.Append ((char) b);
			}
			return head.ToString (0, head.Length - 4);
		}
	}

	public class SoapFaultException : Exception
	{
		public SoapFaultException(string message) : base (message)
		{
		}
	}
}
