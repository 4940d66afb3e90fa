/*
 * Runs the process verbs and the date and time verbs through BatchToolRunner and checks their
 * effects from outside. Programs started without waiting are observed through files they write,
 * polled for up to ten seconds. The date tests fix TZ so the local time is a known offset from
 * UTC, and each printed part is compared with clock readings taken just before the run.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using Xunit;

namespace BatchTool.Tests
{
	/// <summary>
	/// Jobs 4 and 5: starting processes, and the date and time variables.
	/// </summary>
	public class ProcessAndDateTimeTests
	{
		[Fact]
		public void StartRunsProgramsAndStartAndWaitForExitTellsWhetherTheyEndedInTime()
		{
			using (var runner = new BatchToolRunner ())
			{
				runner.Write ("record.sh", "#!/bin/sh\necho \"$1\" > \"$(dirname \"$0\")/$1.txt\"\n");
				// A .ticket file goes to Process.Start as any other file; an executable one is run.
				runner.Write ("a.ticket", "#!/bin/sh\necho ticket > \"$(dirname \"$0\")/ticket.txt\"\n");
				// Both scripts must be executable to run by path, including the file whose
				// extension is not a program extension.
				Process.Start ("chmod", "+x " + runner.Path ("record.sh") + " " + runner.Path ("a.ticket")).WaitForExit ();

				// StartAndWaitForExit takes a program, its argument, and a wait in seconds; -1
				// waits until the program ends. Result is 0 when the program outlives the wait
				// (sleep 2 against 0.3 s) and 1 when it ends.
				var result = runner.Run (
					"StartAndWaitForExit /bin/sleep, 2, 0.3\n" +
					"Echo {Result}\n" +
					"StartAndWaitForExit ./record.sh, waited, -1\n" +
					"Echo {Result} {file::waited.txt}\n" +
					"Start ./record.sh, two\n" +
					"Start ./record.sh, three, shared:pid\n" +
					"Echo {shared:pid}\n" +
					"Start ./record.sh\n" +
					"Start ./a.ticket\n");

				var lines = result.Output.Split ('\n');

				Assert.Equal ("", result.Error);
				Assert.Equal ("0", lines[0]);
				Assert.Equal ("1 waited", lines[1]);
				// The third line is the process id that Start stored in shared:pid.
				Assert.True (int.Parse (lines[2], CultureInfo.InvariantCulture) > 0);

				// The empty name covers Start with no argument: record.sh then writes an empty
				// line into .txt.
				foreach (var name in new[] { "two", "three", "", "ticket" })
				{
					var path = runner.Path (name + ".txt");

					// Start does not wait, so this polls up to 100 × 100 ms for the file to hold
					// its full text.
					for (int i = 0; i < 100 && !(File.Exists (path) && File.ReadAllText (path) == name + "\n"); i++)
					{
						Thread.Sleep (100);
					}

					Assert.Equal (name + "\n", File.ReadAllText (path));
				}
			}
		}

		[Fact]
		public void CurrentDateTimeSetsLocalAndUniversalDateAndTimeParts()
		{
			using (var runner = new BatchToolRunner ())
			{
				var environment = new Dictionary<string, string> { { "TZ", "Asia/Kathmandu" } };
				var parts = "{DateYear}-{DateMonth}-{DateDay} {TimeHour}:{TimeMinute}:{TimeSecond} {DateDayOfWeek} {DateDayOfYear} {DateTimeTicks}";
				var script = runner.Write ("script.bat",
					"CurrentDateTime now\nEcho {now}\nEcho " + parts + "\n" +
					"CurrentDateTimeUTC\nEcho " + parts + "\n" +
					"CurrentDateTime\nEcho " + parts + "\n");

				var utc = DateTime.UtcNow;
				// Asia/Kathmandu is UTC+5:45 with no daylight saving time, so local time is 345
				// minutes after UTC.
				var local = utc.AddMinutes (345);
				var lines = runner.RunFile (script, environment).Output.Split ('\n');

				// The lower bound of -1 second covers the seconds the output drops; the 60-second
				// upper bound covers the time the run takes after utc was read.
				Assert.InRange ((ProcessAndDateTimeTests.ParseDate (lines[0]) - local).TotalSeconds, -1, 60);
				ProcessAndDateTimeTests.CheckParts (lines[1], local);
				ProcessAndDateTimeTests.CheckParts (lines[2], utc);
				// CurrentDateTime after CurrentDateTimeUTC switches the parts back to local time.
				ProcessAndDateTimeTests.CheckParts (lines[3], local);
			}
		}

		private static DateTime ParseDate(string text)
		{
			// The exact pattern means each date and time part must print with two digits, for
			// example 05.
			return DateTime.ParseExact (text, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
		}

		private static void CheckParts(string line, DateTime expected)
		{
			var fields = line.Split (' ');
			var date   = ProcessAndDateTimeTests.ParseDate (fields[0] + " " + fields[1]);
			var ticks  = long.Parse (fields[4], CultureInfo.InvariantCulture);

			Assert.InRange ((date - expected).TotalSeconds, -1, 60);
			// DateTimeTicks keeps sub-second ticks, so it is cut to whole seconds before it is
			// compared with the printed date and time.
			Assert.Equal (date.Ticks, ticks - ticks % TimeSpan.TicksPerSecond);
			Assert.Equal (date.DayOfWeek.ToString (), fields[2]);
			Assert.Equal (date.DayOfYear.ToString (CultureInfo.InvariantCulture), fields[3]);
		}
	}
}
