/*
 * Starts a script whose WaitForFileChanges never returns and reads its output on a background
 * thread into a BlockingCollection. The test makes changes in the watched folder until the
 * expected lines appear, then kills each process. Because the watcher may start after the first
 * write, WriteUntilSeen keeps touching a probe file until the macro reports it. Only then are the
 * real changes made and awaited with Seen, which consumes and drops every line before the match.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace BatchTool.Tests
{
	/// <summary>
	/// Job 10: WaitForFileChanges runs a macro for each change, for ever; the test ends the process.
	/// </summary>
	public class FileWatchTests
	{
		[Fact]
		public void WaitForFileChangesRunsTheMacroForEachChange()
		{
			using (var runner = new BatchToolRunner ())
			{
				Directory.CreateDirectory (runner.Path ("watch/sub"));

				// With three arguments the macro gets the changed path in f, relative as given, so
				// the line reads changed watch/one.txt.
				var script = runner.Write ("script.bat", "WaitForFileChanges watch, f, OnChange\nDefineMacro OnChange\nEcho changed {f}\n");
				var process = BatchToolRunner.Start (runner.Folder, script, null);

				try
				{
					FileWatchTests.WriteUntilSeen (FileWatchTests.Lines (process), runner.Path ("watch/one.txt"), "changed watch/one.txt");
				}
				finally
				{
					process.Kill ();
				}

				// The five-argument form also sets t to the change type and o to the old path. The
				// old path equals the new one except on a rename.
				script = runner.Write ("script.bat", "WaitForFileChanges watch, f, t, o, OnChange\nDefineMacro OnChange\nEcho {t} {f} {o}\n");
				process = BatchToolRunner.Start (runner.Folder, script, null);

				try
				{
					var lines = FileWatchTests.Lines (process);

					// The probe's change type may vary, so only the part after it is matched.
					FileWatchTests.WriteUntilSeen (lines, runner.Path ("watch/probe.txt"), " watch/probe.txt watch/probe.txt");

					File.WriteAllText (runner.Path ("watch/sub/a.txt"), "a");
					Assert.True (FileWatchTests.Seen (lines, "Created watch/sub/a.txt watch/sub/a.txt", 30000));

					// mv renames in one step; File.Move under Mono links the new name, then unlinks the old one.
					Process.Start ("mv", "watch/sub/a.txt watch/sub/b.txt".Replace ("watch", runner.Path ("watch"))).WaitForExit ();
					// For a rename the new path is printed first and the old path last.
					Assert.True (FileWatchTests.Seen (lines, "Renamed watch/sub/b.txt watch/sub/a.txt", 30000));

					File.Delete (runner.Path ("watch/sub/b.txt"));
					Assert.True (FileWatchTests.Seen (lines, "Deleted watch/sub/b.txt watch/sub/b.txt", 30000));
				}
				finally
				{
					process.Kill ();
				}
			}
		}

		[Fact]
		public void AMacroThatReadsTheChangedFileRunsOncePerChange()
		{
			using (var runner = new BatchToolRunner ())
			{
				Directory.CreateDirectory (runner.Path ("watch"));

				var script = runner.Write ("script.bat", "WaitForFileChanges watch, f, OnChange\nDefineMacro OnChange\nEcho {file:f} in {f}\n");
				var process = BatchToolRunner.Start (runner.Folder, script, null);

				try
				{
					var lines = FileWatchTests.Lines (process);

					FileWatchTests.WriteUntilSeen (lines, runner.Path ("watch/probe.txt"), " in watch/probe.txt");
					File.WriteAllText (runner.Path ("watch/one.txt"), "one");
					Assert.True (FileWatchTests.Seen (lines, "one in watch/one.txt", 30000));
					// Reading the changed file inside the macro must not count as another change,
					// so the same line must not come again within three seconds.
					Assert.False (FileWatchTests.Seen (lines, "one in watch/one.txt", 3000));
				}
				finally
				{
					process.Kill ();
				}
			}
		}

		/// <summary>
		/// A background thread copies each output line into the collection and completes it when
		/// output ends. After that, TryTake returns at once instead of waiting for lines that will
		/// never come. Being a background thread, it does not keep the test host alive.
		/// </summary>
		private static BlockingCollection<string> Lines(Process process)
		{
			var lines = new BlockingCollection<string> ();
			var thread = new Thread (() =>
			{
				string line;

				while ((line = process.StandardOutput.ReadLine ()) != null)
				{
					lines.Add (line);
				}

				lines.CompleteAdding ();
			});

			thread.IsBackground = true;
			thread.Start ();
			return lines;
		}

		/// <summary>
		/// Writes to the file again and again (the watcher may not be set up yet) until a line ending
		/// with the expected text comes.
		/// </summary>
		private static void WriteUntilSeen(BlockingCollection<string> lines, string path, string expected)
		{
			// Up to 60 attempts of half a second each, so about 30 seconds in all.
			for (int i = 0; i < 60; i++)
			{
				File.AppendAllText (path, "x");

				if (FileWatchTests.Seen (lines, expected, 500))
				{
					return;
				}
			}

			Assert.Fail ("never printed: " + expected);
		}

		private static bool Seen(BlockingCollection<string> lines, string expected, int milliseconds)
		{
			var deadline = DateTime.UtcNow.AddMilliseconds (milliseconds);
			string line;

			// TryTake waits only for what remains until the deadline, clamped at zero. Lines that
			// do not end with the expected text are dropped, so a later Seen only sees newer
			// lines.
			while (lines.TryTake (out line, (int) Math.Max (0, (deadline - DateTime.UtcNow).TotalMilliseconds)))
			{
				if (line.EndsWith (expected))
				{
					return true;
				}
			}

			return false;
		}
	}
}
