/*
 * Each test starts a script that opens message boxes and answers them from outside with xdotool,
 * finding each box by its window caption. A fresh GUID in every caption keeps a test from pressing
 * keys on another test's window. Answer waits for the box to appear and keeps pressing until it
 * disappears. The test then checks what the script printed for the pressed button, and Killer ends
 * the process if an assertion fails first.
 */
using System;
using System.Diagnostics;
using System.Threading;
using Xunit;

namespace BatchTool.Tests
{
	/// <summary>
	/// Job 3: message boxes, answered as a user would, by a key press sent to the window (xdotool).
	/// </summary>
	public class MessageBoxTests
	{
		[Fact]
		public void EachMessageBoxReturnsTheButtonTheUserPressed()
		{
			using (var runner = new BatchToolRunner ())
			{
				var id = Guid.NewGuid ().ToString ("N");
				var script = runner.Write ("script.bat",
					"MessageBoxYesNo \"Go on?\", \"Yes or no " + id + "\", Question, yesNo\n" +
					"Echo {yesNo}\n" +
					"MessageBoxOkCancel \"Really?\", \"Ok or cancel " + id + "\", Warning, shared:okCancel\n" +
					"Echo {shared:okCancel}\n" +
					"MessageBoxOk \"Done\", \"Ok " + id + "\", Information\n" +
					"Echo end\n");
				var process = BatchToolRunner.Start (runner.Folder, script, null);

				using (new Killer (process))
				{
					// n answers No, Escape gives Cancel and Return confirms the OK box, which
					// yields the printed No, Cancel and end.
					MessageBoxTests.Answer (process, "Yes or no " + id, "n");
					MessageBoxTests.Answer (process, "Ok or cancel " + id, "Escape");
					MessageBoxTests.Answer (process, "Ok " + id, "Return");

					Assert.True (process.WaitForExit (30000));
					Assert.Equal ("No\nCancel\nend\n", process.StandardOutput.ReadToEnd ());
				}
			}
		}

		[Fact]
		public void OnErrorMessageBoxShowsTheErrorInABoxWithItsCaption()
		{
			using (var runner = new BatchToolRunner ())
			{
				var id = Guid.NewGuid ().ToString ("N");
				// The doubled opening brace keeps {id} unexpanded when the caption is stored. The
				// shown caption therefore carries the id that is set afterwards.
				var script = runner.Write ("script.bat",
					"Set OnErrorMessageBox = \"Failed: %0\"\n" +
					"Set OnErrorMessageBoxCaption = \"Failure {{id}\"\n" +
					"Set id = " + id + "\n" +
					"Echo {bad}\n");
				var process = BatchToolRunner.Start (runner.Folder, script, null);

				using (new Killer (process))
				{
					// The process is still running after a second, because the error box waits for
					// the user.
					Assert.False (process.WaitForExit (1000));

					MessageBoxTests.Answer (process, "Failure " + id, "Return");

					Assert.True (process.WaitForExit (30000));
					// The error still goes to standard error once the box is closed.
					Assert.StartsWith ("Error: Cannot find variable 'bad'", process.StandardError.ReadToEnd ());
				}
			}
		}

		[Fact]
		public void AfterInheritOwnerWindowTheBoxIsShownAndTheScriptGoesOn()
		{
			using (var runner = new BatchToolRunner ())
			{
				var id = Guid.NewGuid ().ToString ("N");
				// The box must still appear with InheritOwnerWindow in effect, and the script must
				// print its Yes answer afterwards.
				var script = runner.Write ("script.bat",
					"InheritOwnerWindow\n" +
					"MessageBoxYesNo \"Go on?\", \"Owner " + id + "\", Question, answer\n" +
					"Echo {answer}\n");
				var process = BatchToolRunner.Start (runner.Folder, script, null);

				using (new Killer (process))
				{
					MessageBoxTests.Answer (process, "Owner " + id, "y");

					Assert.True (process.WaitForExit (30000));
					Assert.Equal ("Yes\n", process.StandardOutput.ReadToEnd ());
				}
			}
		}

		/// <summary>
		/// Waits for the window with the caption, then presses the key on it until it closes.
		/// </summary>
		private static void Answer(Process process, string caption, string key)
		{
			// Each window gets up to 30 seconds to appear and close.
			var deadline = DateTime.UtcNow.AddSeconds (30);
			bool seen = false;

			while (DateTime.UtcNow < deadline)
			{
				// xdotool prints one window id per line, and only the first match is used.
				var window = MessageBoxTests.Xdotool ("search --name \"" + caption + "\"").Split ('\n')[0].Trim ();

				if (window.Length > 0)
				{
					seen = true;
					// The short pause gives a newly found window time to accept keys before one is
					// sent.
					Thread.Sleep (200);
					MessageBoxTests.Xdotool ("key --window " + window + " " + key);
				}
				else if (seen || process.HasExited)
				{
					// Stops once a window that was seen is gone, or when the process ended without
					// ever showing one.
					break;
				}

				Thread.Sleep (100);
			}

			if (!seen)
			{
				// Never seeing the window, whether from timeout or because the process exited,
				// fails the test.
				throw new TimeoutException ("No window answered: " + caption);
			}
		}

		private static string Xdotool(string arguments)
		{
			var info = new ProcessStartInfo ("xdotool", arguments)
			{
				UseShellExecute        = false,
				RedirectStandardOutput = true,
				RedirectStandardError  = true,
			};

			using (var process = Process.Start (info))
			{
				var output = process.StandardOutput.ReadToEnd ();
				// Standard error is drained so a full error pipe cannot stall xdotool, and its
				// text is ignored.
				process.StandardError.ReadToEnd ();
				process.WaitForExit ();
				return output;
			}
		}

		/// <summary>
		/// Kills the script process on dispose unless it has already exited, so a failed assertion
		/// leaves no box open.
		/// </summary>
		private sealed class Killer : IDisposable
		{
			public Killer(Process process)
			{
				this.process = process;
			}

			public void Dispose()
			{
				if (!this.process.HasExited)
				{
					this.process.Kill ();
				}
			}

			private readonly Process process;
		}
	}
}
