/*
 * Starts the barcode service process once for the xunit collection and gives the tests ready-made
 * clients. The constructor launches the executable under mono with its catalogue and credentials.
 * It then reads the URL and certificate hash the process prints, publishes the URL through the
 * environment and installs a certificate check, all before any test runs. Dispose stops the
 * process after the last test of the collection.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Security;
using EvnoRix.WebServiceBarcode.Client;
using EvnoRix.WebServiceBarcode.Client.ServiceReference;
using Quanotra.SwissPost.Barcode;
using Xunit;

namespace BatchTool.Tests
{
	/// <summary>
	/// Starts the stand-in of the Swiss Post barcode service (stubs/SwissPostBarcodeService) for the
	/// tests of its collection, points the client at it with WSBC_URL and accepts its own certificate.
	/// </summary>
	public sealed class BarcodeStandIn : IDisposable
	{
		public const string User = "wsbc-user";
		public const string Password = "wsbc-secret";
		public const string Licence = "60123456";

		/// <summary>
		/// The running service, killed in Dispose.
		/// </summary>
		private readonly Process process;

		public BarcodeStandIn()
		{
			string folder = AppDomain.CurrentDomain.BaseDirectory;
			var info = new ProcessStartInfo ("mono", string.Format ("\"{0}\" \"{1}\" {2} {3}",
				System.IO.Path.Combine (folder, "SwissPostBarcodeService.exe"), System.IO.Path.Combine (folder, "catalogue.xml"), User, Password));
			info.UseShellExecute = false;
			info.RedirectStandardOutput = true;
			this.process = Process.Start (info);
			// The process prints its URL on the first line, and on the second the word certificate
			// followed by the hash. A null from ReadLine means the process ended before printing
			// them.
			string url = this.process.StandardOutput.ReadLine ();
			string hash = this.process.StandardOutput.ReadLine ();
			if (url == null || hash == null)
			{
				throw new InvalidOperationException ("The barcode service stand-in did not start.");
			}
			hash = hash.Substring ("certificate ".Length);
			Environment.SetEnvironmentVariable ("WSBC_URL", url);
			RemoteCertificateValidationCallback previous = ServicePointManager.ServerCertificateValidationCallback;
			// Accepts exactly the certificate whose hash the process printed. Any other
			// certificate goes to the callback installed before this one, or, if there was none,
			// passes only when there are no policy errors.
			ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, errors) =>
				certificate.GetCertHashString () == hash || (previous == null ? errors == SslPolicyErrors.None : previous (sender, certificate, chain, errors));
		}

		public static SenderAddress Sender
		{
			// A new instance on each read, so a test can change it freely.
			get { return new SenderAddress { Name1 = "Quanotra SA", Street = "Rue du Lac 1", Zip = 1003, City = "Lausanne" }; }
		}

		public static RecipientAddress Recipient
		{
			get { return new RecipientAddress { FirstName = "Anna", Name1 = "Muster", Street = "Bahnhofstrasse", HouseNo = "10", Zip = "8001", City = "Zürich" }; }
		}

		/// <summary>
		/// The licence defaults to the one the service accepts. Tests pass another licence, or
		/// null, to see refusals.
		/// </summary>
		public static BarcodeService Service(string licence = Licence)
		{
			return new BarcodeService (User, Password, Language.fr, licence, BarcodeStandIn.Sender);
		}

		public static BarcodeWebService Client(string licence = Licence)
		{
			var client = new BarcodeWebService (Language.fr, licence);
			client.UserName = User;
			client.Password = Password;
			return client;
		}

		public void Dispose()
		{
			this.process.Kill ();
			// Waits up to ten seconds so the killed process is gone before the fixture is
			// released.
			this.process.WaitForExit (10000);
			this.process.Dispose ();
		}
	}

	/// <summary>
	/// xunit creates one BarcodeStandIn for all tests marked with this collection name and disposes
	/// it after the last of them. Tests of one collection do not run in parallel.
	/// </summary>
	[CollectionDefinition ("barcode stand-in")]
	public class BarcodeStandInCollection : ICollectionFixture<BarcodeStandIn>
	{
	}
}
