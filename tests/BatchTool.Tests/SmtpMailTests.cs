/*
 * Runs BatchTool's mail verbs against a local aiosmtpd server that stores each mail in a maildir,
 * and a dnsmasq server that answers MX queries for the .test domain. MailServers starts both on
 * free loopback ports and waits until each accepts TCP connections. It passes the DNS address to
 * BatchTool through QUANOTRA_DNS_SERVER, reads back the stored messages with MimeKit, and on
 * Dispose stops both and deletes the maildir. Tests pass port numbers as script arguments {%2} and
 * {%3} and compare the received envelope, headers, bodies and attachments with what the script
 * set.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using MimeKit;
using Xunit;

namespace BatchTool.Tests
{
	/// <summary>
	/// Job 14: the Smtp* verbs, PrepareMail, PrepareMailAttachment and SendMail, run by BatchTool.exe.
	/// </summary>
	public class SmtpMailTests
	{
		[Fact]
		public void TheSmtpVerbsSendOneMessageWithBothBodiesAndAttachments()
		{
			using (var servers = new MailServers (0))
			using (var runner = new BatchToolRunner ())
			{
				runner.Write ("data.csv", "a;b\n1;2\n");
				var result = servers.Run (runner,
					"SmtpBegin 127.0.0.1, {%2}\n" +
					"SmtpFrom sender@example.test\n" +
					"SmtpTo to@example.test\n" +
					"SmtpCC cc@example.test\n" +
					"SmtpBCC bcc@example.test\n" +
					"SmtpSubject \"Réunion à Genève\"\n" +
					"SmtpBody \"Plain text\"\n" +
					"SmtpBodyHtml \"<p>Html text</p>\"\n" +
					"SmtpAttachText \"Some notes\", notes.txt\n" +
					"SmtpAttachFile data.csv, table.csv, text/csv\n" +
					"SmtpSend\n" +
					"SmtpEnd\n",
					servers.SmtpPort.ToString ());

				Assert.Equal ("", result.Error);
				var mail = servers.Single ();
				// The BCC address appears only among the envelope recipients, sorted here by
				// Single.
				Assert.Equal (new[] { "bcc@example.test", "cc@example.test", "to@example.test" }, mail.Item1);
				Assert.Equal ("sender@example.test", mail.Item2.From.Mailboxes.Single ().Address);
				Assert.Equal ("Réunion à Genève", mail.Item2.Subject);
				Assert.Equal ("Plain text", mail.Item2.TextBody);
				Assert.Equal ("<p>Html text</p>", mail.Item2.HtmlBody);
				// Attachments are keyed by the file name the script gave them; data.csv was sent
				// as table.csv.
				var attachments = mail.Item2.Attachments.OfType<MimePart> ().ToDictionary (x => x.FileName, MailServers.Text);
				Assert.Equal ("Some notes", attachments["notes.txt"]);
				Assert.Equal ("a;b\n1;2\n", attachments["table.csv"]);
			}
		}

		[Fact]
		public void SmtpSendWithAnErrorVariableKeepsTheFailureTextAndEmptiesItAfterAGoodSend()
		{
			using (var servers = new MailServers (0))
			using (var runner = new BatchToolRunner ())
			{
				// The first send goes to a port with nothing listening, and its error text is kept
				// in the variable. The second send succeeds and empties it.
				var result = servers.Run (runner,
					"SmtpBegin 127.0.0.1, {%2}\n" +
					"SmtpFrom sender@example.test\n" +
					"SmtpTo to@example.test\n" +
					"SmtpBody Text\n" +
					"SmtpSend error\n" +
					"Echo \"[{error}]\"\n" +
					"SmtpBegin 127.0.0.1, {%3}\n" +
					"SmtpFrom sender@example.test\n" +
					"SmtpTo to@example.test\n" +
					"SmtpBody Text\n" +
					"SmtpSend error\n" +
					"Echo \"[{error}]\"\n",
					MailServers.ClosedPort ().ToString (), servers.SmtpPort.ToString ());

				Assert.Equal ("", result.Error);
				// Only the second mail reaches the server.
				Assert.Equal ("[" + MailServers.SendFailure () + "]\n[]\n", result.Output);
				Assert.Single (servers.Received ());
			}
		}

		[Fact]
		public void SmtpToRefusesADomainWithoutAnMXRecord()
		{
			using (var servers = new MailServers (0))
			using (var runner = new BatchToolRunner ())
			{
				// nomx.test resolves to an address but has no MX record, so SmtpTo stops the
				// script before Echo.
				var result = servers.Run (runner, "SmtpBegin 127.0.0.1, {%2}\nSmtpTo someone@nomx.test\nEcho never\n", servers.SmtpPort.ToString ());

				Assert.Equal ("", result.Output);
				Assert.Contains ("Error: someone@nomx.test cannot be validated; no MX record found in DNS\n in " + runner.Path ("script.bat") + ", line 2", result.Error);
			}
		}

		[Fact]
		public void PrepareMailAttachmentAndSendMailDeliverOneMessageOnTheDefaultPort()
		{
			// PrepareMailAttachment has no port argument, so the server must listen on 25.
			using (var servers = new MailServers (25))
			using (var runner = new BatchToolRunner ())
			{
				runner.Write ("report.txt", "report body");
				var result = servers.Run (runner,
					"PrepareMailAttachment 127.0.0.1, sender@example.test, to@example.test, Report, \"See the file\", report.txt, text/plain\n" +
					"SendMail\n");

				Assert.Equal ("", result.Error);
				var mail = servers.Single ();
				Assert.Equal (new[] { "to@example.test" }, mail.Item1);
				Assert.Equal ("Report", mail.Item2.Subject);
				// Mono's SmtpClient writes the body part beside attachments with a byte order mark.
				Assert.Equal ("See the file", mail.Item2.TextBody.TrimStart ('\uFEFF'));
				var attachment = mail.Item2.Attachments.OfType<MimePart> ().Single ();
				Assert.Equal ("report.txt", attachment.FileName);
				Assert.Equal ("report body", MailServers.Text (attachment));
			}
		}

		[Fact]
		public void SmtpSendWithDialogShowsAWindowWhileSendingAndSendsLikeSmtpSend()
		{
			// This listener accepts connections but never sends a greeting, so the first
			// SmtpSendWithDialog stays waiting.
			var silent = new TcpListener (IPAddress.Loopback, 0);
			silent.Start ();

			using (var servers = new MailServers (0))
			using (var runner = new BatchToolRunner ())
			{
				var script = runner.Write ("script.bat",
					"SmtpBegin 127.0.0.1, {%2}\n" +
					"SmtpFrom sender@example.test\n" +
					"SmtpTo to@example.test\n" +
					"SmtpBody Text\n" +
					"SmtpSendWithDialog error\n" +
					"Echo \"[{error}]\"\n" +
					"SmtpBegin 127.0.0.1, {%3}\n" +
					"SmtpFrom sender@example.test\n" +
					"SmtpTo to@example.test\n" +
					"SmtpSubject Dialog\n" +
					"SmtpBody Text\n" +
					"SmtpSendWithDialog error\n" +
					"Echo \"[{error}]\"\n");
				// The run is started without waiting, so the window can be looked for while the
				// first send is stuck.
				var process = BatchToolRunner.Start (runner.Folder, script, servers.Environment, ((IPEndPoint) silent.LocalEndpoint).Port.ToString (), servers.SmtpPort.ToString ());

				// The first send waits on a server that never greets: the window is up meanwhile.
				using (var connection = silent.AcceptTcpClient ())
				{
					// xdotool waits with --sync until a visible window titled exactly Mail
					// appears.
					var xdotool = Process.Start (new ProcessStartInfo ("xdotool", "search --sync --onlyvisible --name \"^Mail$\"") { UseShellExecute = false, RedirectStandardOutput = true });
					bool shown = xdotool.WaitForExit (20000);
					if (!shown)
					{
						// The window never appeared, so xdotool is stopped here to avoid waiting
						// on it for good.
						xdotool.Kill ();
					}
					// Stopping the listener drops the waiting connection, so the first send fails
					// and the script moves on to the second.
					silent.Stop ();
					Assert.True (shown && xdotool.ExitCode == 0);
				}

				var output = process.StandardOutput.ReadToEnd ();
				Assert.True (process.WaitForExit (60000));
				Assert.Equal ("", process.StandardError.ReadToEnd ());
				// The first error text is not empty and the second is empty.
				Assert.Matches ("^\\[.+\\]\n\\[\\]\n$", output);
				Assert.Equal ("Dialog", servers.Single ().Item2.Subject);
			}
		}

		/// <summary>
		/// dnsmasq answering MX for example.test (QUANOTRA_DNS_SERVER points BatchTool at it) and
		/// aiosmtpd on 127.0.0.1 keeping each mail it receives in a maildir.
		/// </summary>
		private sealed class MailServers : IDisposable
		{
			public MailServers(int smtpPort)
			{
				// A port of 0 means any free port; PrepareMailAttachment needs 25.
				this.SmtpPort = smtpPort == 0 ? MailServers.ClosedPort () : smtpPort;
				this.dnsPort  = MailServers.ClosedPort ();
				this.maildir  = Path.Combine (Path.GetTempPath (), "maildir-" + Guid.NewGuid ().ToString ("N"));
				// The Mailbox handler writes each received mail into the maildir; its new
				// subfolder is read by Received.
				this.smtp     = MailServers.Start ("aiosmtpd", "-n -l 127.0.0.1:" + this.SmtpPort + " -c aiosmtpd.handlers.Mailbox " + this.maildir, this.SmtpPort);
				// With --local=/test/ and --no-resolv, only names under .test are answered.
				// example.test gets an MX record and nomx.test gets only an address record.
				this.dns      = MailServers.Start ("dnsmasq", "--keep-in-foreground --conf-file=/dev/null --pid-file= --no-resolv --no-hosts --bind-interfaces --listen-address=127.0.0.1 --port=" + this.dnsPort + " --local=/test/ --mx-host=example.test,mail.example.test --host-record=nomx.test,127.0.0.1", this.dnsPort);
			}

			public int SmtpPort { get; private set; }

			public Dictionary<string, string> Environment
			{
				get
				{
					return new Dictionary<string, string> { { "QUANOTRA_DNS_SERVER", "127.0.0.1:" + this.dnsPort } };
				}
			}

			public BatchToolRunner.Result Run(BatchToolRunner runner, string script, params string[] args)
			{
				return runner.RunFile (runner.Write ("script.bat", script), this.Environment, args);
			}

			public string[] Received()
			{
				var folder = Path.Combine (this.maildir, "new");
				// Before the first mail the folder may not exist yet, which counts as nothing
				// received.
				return Directory.Exists (folder) ? Directory.GetFiles (folder) : new string[0];
			}

			/// <summary>The envelope recipients, sorted, and the message of the one mail received.</summary>
			public Tuple<string[], MimeMessage> Single()
			{
				var message = MimeMessage.Load (Assert.Single (this.Received ()));
				// The envelope recipients are read from the X-RcptTo header, split at commas,
				// trimmed and sorted so the order they were sent in does not matter.
				var recipients = message.Headers["X-RcptTo"].Split (',').Select (x => x.Trim ()).OrderBy (x => x).ToArray ();
				return Tuple.Create (recipients, message);
			}

			public static string Text(MimePart part)
			{
				// Content.Open gives the decoded bytes, so base64 or quoted-printable attachments
				// read back as plain text.
				using (var reader = new StreamReader (part.Content.Open ()))
				{
					return reader.ReadToEnd ();
				}
			}

			public static int ClosedPort()
			{
				// Binding to port 0 makes the system pick a free port. Once the listener stops,
				// nothing listens on that port, so it can be refused or given to a server.
				var listener = new TcpListener (IPAddress.Loopback, 0);
				listener.Start ();
				int port = ((IPEndPoint) listener.LocalEndpoint).Port;
				listener.Stop ();
				return port;
			}

			/// <summary>The message System.Net.Mail gives here for a server that cannot be reached.</summary>
			public static string SendFailure()
			{
				try
				{
					// The send goes to a closed port, so this returns the exception message the
					// runtime gives for that failure; it returns null only if the send succeeds.
					new System.Net.Mail.SmtpClient ("127.0.0.1", MailServers.ClosedPort ()).Send ("a@example.test", "b@example.test", "s", "b");
					return null;
				}
				catch (Exception ex)
				{
					return ex.Message;
				}
			}

			public void Dispose()
			{
				foreach (var process in new[] { this.smtp, this.dns })
				{
					// Both servers are stopped and awaited before the maildir is deleted.
					process.Kill ();
					process.WaitForExit ();
				}

				if (Directory.Exists (this.maildir))
				{
					Directory.Delete (this.maildir, true);
				}
			}

			/// <summary>Starts a server and waits until it accepts connections on its TCP port.</summary>
			private static Process Start(string program, string arguments, int port)
			{
				var process = Process.Start (new ProcessStartInfo (program, arguments) { UseShellExecute = false });

				// Tries to connect every 50 ms. The filter swallows the failure only before the
				// 10-second deadline and while the server is still running; otherwise the
				// SocketException is thrown to the caller.
				for (var until = DateTime.Now.AddSeconds (10); ; System.Threading.Thread.Sleep (50))
				{
					try
					{
						new TcpClient ("127.0.0.1", port).Close ();
						return process;
					}
					catch (SocketException) when (DateTime.Now < until && !process.HasExited)
					{
					}
				}
			}

			private readonly int dnsPort;
			private readonly string maildir;
			private readonly Process smtp;
			private readonly Process dns;
		}
	}
}
