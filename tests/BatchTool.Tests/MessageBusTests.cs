using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Xunit;

namespace BatchTool.Tests
{
	/// <summary>
	/// The Bus verbs against the stand-in bus service (stubs/MessageBusService). Its pipe name is
	/// fixed, so every bus test stays in this one class, whose tests xunit never runs in parallel.
	/// </summary>
	public class MessageBusTests
	{
		private const string SendScript =
			"BusSetMessageChannel first, bus.test\n" +
			"BusSetMessageValue first, ping\n" +
			"BusSetMessageDataString first, payload one\n" +
			"BusSendMessage first\n" +
			"BusForgetMessage first\n" +
			"BusGetMessageValue first, v\n" +
			"Echo [{v}]\n" +
			"BusSetMessageChannel second, bus.test\n" +
			"BusSetMessageValue second, file\n" +
			"BusSetMessageDataFile second, data.txt\n" +
			"BusSetMessageExpiration second, 01:00:00\n" +
			"BusSendMessage second\n" +
			"BusSetMessageChannel third, bus.test\n" +
			"BusSetMessageValue third, header\n" +
			"BusSendMessage third\n" +
			"BusSetMessageChannel other, bus.other\n" +
			"BusSendMessage other\n" +
			"BusSetMessageChannel expired, bus.test\n" +
			"BusSetMessageExpiration expired, -00:00:01\n" +
			"BusSendMessage expired\n";

		private const string ListenMacro =
			"DefineMacro OnMessage\n" +
			"BusGetMessageValue {id}, v\n" +
			"BusGetMessageChannel {id}, c\n" +
			"BusGetMessageSerialId {id}, s\n" +
			"BusGetMessageIdentity {id}, i\n" +
			"BusIsMessageFromMe {id}, f\n" +
			"BusIsMessageWithData {id}, w\n" +
			"BusIsMessageReplyToMe {id}, r\n" +
			"BusSaveMessageDataToString {id}, d\n" +
			"BusSaveMessageDataToFile {id}, data-{s}.txt\n" +
			"Echo {v}|{c}|{s}|{f}|{w}|{r}|{d}|{i}\n" +
			"If {v} == ping : ExecuteMacro Reply\n" +
			"DefineMacro Reply\n" +
			"BusSetMessageChannel answer, bus.test\n" +
			"BusSetMessageValue answer, pong\n" +
			"BusSetMessageAsReplyTo answer, {i}\n" +
			"BusSendMessage answer\n";

		[Fact]
		public void AListenerGetsWhatAScriptSentAndTheReplyToIt()
		{
			using (var runner = new BatchToolRunner ())
			using (var bus = new BusService (runner.Path ("repository")))
			{
				// 100 KB of data: more than the 8,192 characters of the default reader quotas.
				var payload = string.Concat (Enumerable.Range (0, 10000).Select (x => x.ToString ("D9") + " "));
				runner.Write ("data.txt", payload);

				// BusForgetMessage drops the held message: its value reads "" afterwards.
				Assert.Equal ("[]\n", runner.Run (SendScript).Output);

				// bus.other and the expired message stay out; the header-only message gives "" and
				// no file (not the data of the message before); the reply comes in on the next poll.
				var lines = MessageBusTests.Listen (runner, "BusWaitForMessages bus.test, id, OnMessage\n" + ListenMacro, "pong|");
				Assert.Equal (
					"ping|bus.test|1|1|1|0|payload one\n" +
					"file|bus.test|2|1|1|0|" + payload + "\n" +
					"header|bus.test|3|1|0|0|\n" +
					"pong|bus.test|6|1|0|1|", MessageBusTests.WithoutIdentities (lines));

				var identities = lines.Select (x => x.Substring (x.LastIndexOf ('|') + 1)).ToArray ();
				var source = identities[0].Split (':')[1];
				Assert.All (identities, x => Assert.Matches ("^[0-9a-f]{32}:" + source + "$", x));
				Assert.Equal (4, identities.Distinct ().Count ());

				Assert.Equal ("payload one", File.ReadAllText (runner.Path ("data-1.txt")));
				Assert.Equal (File.ReadAllBytes (runner.Path ("data.txt")), File.ReadAllBytes (runner.Path ("data-2.txt")));
				Assert.False (File.Exists (runner.Path ("data-3.txt")));

				// A last serial id skips the messages up to it; a regex: channel matches without case.
				lines = MessageBusTests.Listen (runner, "BusWaitForMessages regex:^BUS\\.T, id, OnMessage, 2\n" + ListenMacro, "pong|");
				Assert.Equal ("header|bus.test|3|1|0|0|\npong|bus.test|6|1|0|1|", MessageBusTests.WithoutIdentities (lines));
			}
		}

		[Fact]
		public void ABadIdentityABadLastSerialIdOrAnUnknownMacroStopsTheVerb()
		{
			using (var runner = new BatchToolRunner ())
			{
				var script =
					"IgnoreError BusSetMessageAsReplyTo answer, 0123\n" +
					"Echo {Error}\n" +
					"IgnoreError BusWaitForMessages bus.test, id, Missing, first\n" +
					"Echo {Error}\n" +
					"IgnoreError BusWaitForMessages bus.test, id, Missing\n" +
					"Echo {Error}\n";

				Assert.Equal ("Invalid identity specified\nInput string was not in a correct format.\nMissing is not a macro", string.Join ("\n", MessageBusTests.Listen (runner, script, "macro")));
			}
		}

		private static string WithoutIdentities(string[] lines)
		{
			return string.Join ("\n", lines.Select (x => (x.LastIndexOf ('|') < 0) ? x : x.Substring (0, x.LastIndexOf ('|'))));
		}

		/// <summary>
		/// Runs a script that does not end by itself and stops it once its output holds the marker
		/// (or after a minute); returns the output lines.
		/// </summary>
		private static string[] Listen(BatchToolRunner runner, string script, string marker)
		{
			var output = new StringBuilder ();
			var process = BatchToolRunner.Start (runner.Folder, runner.Write ("listen.bat", script), null);

			process.OutputDataReceived += (sender, e) => { lock (output) { output.AppendLine (e.Data); } };
			process.BeginOutputReadLine ();

			for (int i = 0; (i < 600) && !process.HasExited; i++)
			{
				lock (output)
				{
					if (output.ToString ().Contains (marker))
					{
						break;
					}
				}

				Thread.Sleep (100);
			}

			try
			{
				process.Kill ();
			}
			catch (InvalidOperationException)
			{
			}

			process.WaitForExit ();

			lock (output)
			{
				return output.ToString ().Split (new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
			}
		}

		/// <summary>
		/// Starts the stand-in bus service on a fresh repository folder and waits until it listens.
		/// </summary>
		private sealed class BusService : IDisposable
		{
			public BusService(string repository)
			{
				var path = System.IO.Path.Combine (AppDomain.CurrentDomain.BaseDirectory, "MessageBusService.exe");
				var ready = new ManualResetEvent (false);
				var info = new ProcessStartInfo ("mono", "\"" + path + "\" \"" + repository + "\"")
				{
					UseShellExecute        = false,
					RedirectStandardInput  = true,
					RedirectStandardOutput = true,
				};

				this.process = Process.Start (info);
				this.process.OutputDataReceived += (sender, e) => { if ((e.Data != null) && e.Data.StartsWith ("net.tcp://")) { ready.Set (); } };
				this.process.BeginOutputReadLine ();

				if (!ready.WaitOne (60000))
				{
					this.process.Kill ();
					throw new TimeoutException ("the bus service did not start");
				}
			}

			public void Dispose()
			{
				this.process.StandardInput.Close ();

				if (!this.process.WaitForExit (10000))
				{
					this.process.Kill ();
				}
			}

			private readonly Process process;
		}
	}
}
