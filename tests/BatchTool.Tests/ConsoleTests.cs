/*
 * These tests start scripts with BatchToolRunner.Start because they must write to standard input
 * or read output while the process is still running. The first test checks the output bytes across
 * the switch to UTF-8, so it copies the raw stream instead of reading text. The second checks that
 * OnErrorWait blocks on its prompt until a line is typed.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace BatchTool.Tests
{
	/// <summary>
	/// Job 2: console output and input, and OnErrorWait, which waits for a line on the console.
	/// </summary>
	public class ConsoleTests
	{
		[Fact]
		public void EchoColorsTitleAndReadLineUseTheConsoleAndEchoSetUTF8ChangesItsEncoding()
		{
			using (var runner = new BatchToolRunner ())
			{
				// The file is written as UTF-8, so its accented letter and check mark print
				// differently before and after EchoSetUTF8.
				File.WriteAllBytes (runner.Path ("u.txt"), Encoding.UTF8.GetBytes ("h\u00e9llo \u2713"));
				var script = runner.Write ("script.bat",
					"Echo\n" +
					"Echo \"a, b\"\n" +
					"EchoSetForegroundColor Red\n" +
					"EchoSetBackgroundColor DarkBlue\n" +
					"Echo colored\n" +
					"EchoResetColors\n" +
					"EchoSetTitle \"A title\"\n" +
					"ReadLine answer\n" +
					"Echo got {answer}\n" +
					"UTF8FileRead u.txt, text\n" +
					"Echo {text}\n" +
					"EchoSetUTF8\n" +
					"Echo {text}\n" +
					"IgnoreError EchoSetForegroundColor Purple\n" +
					"Echo {Error}\n");

				// The C locale makes the console ASCII until EchoSetUTF8.
				var environment = new Dictionary<string, string> { { "LANG", "C" }, { "LC_ALL", "C" } };
				var process = BatchToolRunner.Start (runner.Folder, script, environment);

				// This is the line that ReadLine answer receives. Closing input afterwards means
				// no further read can block.
				process.StandardInput.Write ("typed line\n");
				process.StandardInput.Close ();

				var output = new MemoryStream ();
				// The raw bytes are copied because the encoding changes mid-run. Decoded as UTF-8
				// afterwards, they show question marks where the ASCII console could not write a
				// character.
				process.StandardOutput.BaseStream.CopyTo (output);
				Assert.True (process.WaitForExit (30000));

				// The colour and title commands print nothing. The unknown colour Purple leaves
				// its parse error in Error, which the last Echo prints. Any byte order mark
				// written at the switch to UTF-8 is removed before comparing.
				Assert.Equal (
					"\na, b\ncolored\ngot typed line\nh?llo ?\nh\u00e9llo \u2713\nRequested value 'Purple' was not found.\n",
					Encoding.UTF8.GetString (output.ToArray ()).Replace ("\uFEFF", ""));
			}
		}

		[Fact]
		public async Task OnErrorWaitShowsItsTextAndWaitsForALineBeforeEnding()
		{
			using (var runner = new BatchToolRunner ())
			{
				// The doubled opening brace keeps {x} unexpanded when the setting is stored. The
				// prompt therefore shows the value x has when the error happens.
				var script = runner.Write ("script.bat",
					"Set OnErrorWait = \"Press enter ({{x})\"\n" +
					"Set x = 1\n" +
					"Echo {bad}\n" +
					"Echo never\n");
				var process = BatchToolRunner.Start (runner.Folder, script, null);

				try
				{
					var line = process.StandardOutput.ReadLineAsync ();

					// The prompt must appear within 30 seconds. The process must still be running
					// half a second later, which shows it is waiting for input.
					Assert.Same (line, await Task.WhenAny (line, Task.Delay (30000)));
					Assert.Equal ("Press enter (1)", await line);
					Assert.False (process.WaitForExit (500));

					// An empty line answers the prompt. The run then ends without running the line
					// after the error.
					process.StandardInput.WriteLine ();
					process.StandardInput.Flush ();

					Assert.True (process.WaitForExit (30000));
					Assert.Equal ("", process.StandardOutput.ReadToEnd ());
					Assert.StartsWith ("Error: Cannot find variable 'bad'", process.StandardError.ReadToEnd ());
				}
				finally
				{
					if (!process.HasExited)
					{
						process.Kill ();
					}
				}
			}
		}
	}
}
