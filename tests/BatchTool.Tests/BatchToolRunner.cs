/*
 * Gives each test a private temporary folder and starts BatchTool.exe under mono there, with all
 * three standard streams redirected. Run and RunFile wait for the whole run and return its output,
 * errors and exit code. Tests that must type input or watch output during the run call Start and
 * drive the process themselves. Dispose removes the folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace BatchTool.Tests
{
	/// <summary>
	/// Runs BatchTool.exe the way the README starts it: mono BatchTool.exe script [args].
	/// </summary>
	public sealed class BatchToolRunner : IDisposable
	{
		public BatchToolRunner()
		{
			// A new GUID per runner keeps tests running in parallel from sharing a folder.
			this.Folder = System.IO.Path.Combine (System.IO.Path.GetTempPath (), "batchtool-" + Guid.NewGuid ().ToString ("N"));
			Directory.CreateDirectory (this.Folder);
		}

		public static string ExePath
		{
			get
			{
				return System.IO.Path.Combine (AppDomain.CurrentDomain.BaseDirectory, "BatchTool.exe");
			}
		}

		/// <summary>The working folder of the run, removed on Dispose.</summary>
		public string Folder
		{
			get;
			private set;
		}

		public string Path(string name)
		{
			return System.IO.Path.Combine (this.Folder, name);
		}

		public string Write(string name, string text)
		{
			var path = this.Path (name);
			File.WriteAllText (path, text);
			return path;
		}

		/// <summary>Writes the script into the folder and runs it there.</summary>
		public Result Run(string script, params string[] args)
		{
			return this.RunFile (this.Write ("script.bat", script), null, args);
		}

		public Result RunFile(string scriptPath, IDictionary<string, string> environment, params string[] args)
		{
			var process = BatchToolRunner.Start (this.Folder, scriptPath, environment, args);
			// Both streams are read to their end before waiting, so the wait only starts once the
			// output has ended.
			string output = process.StandardOutput.ReadToEnd ();
			string error  = process.StandardError.ReadToEnd ();

			// A run still going after two minutes is killed, and ExitCode is then read from the
			// killed process.
			if (!process.WaitForExit (120000))
			{
				process.Kill ();
			}

			return new Result (output, error, process.ExitCode);
		}

		public static Process Start(string folder, string scriptPath, IDictionary<string, string> environment, params string[] args)
		{
			var arguments = new List<string> { BatchToolRunner.ExePath, scriptPath };
			arguments.AddRange (args);

			// Mono gets one command-line string, so each argument is wrapped in double quotes.
			// Backslashes are doubled and inner quotes get a backslash, which keeps spaces and
			// quotes inside a single argument.
			var info = new ProcessStartInfo ("mono", string.Join (" ", arguments.ConvertAll (x => "\"" + x.Replace ("\\", "\\\\").Replace ("\"", "\\\"") + "\"")))
			{
				// Standard input is redirected so that a test can type lines into the script.
				WorkingDirectory       = folder,
				UseShellExecute        = false,
				RedirectStandardOutput = true,
				RedirectStandardError  = true,
				RedirectStandardInput  = true,
			};

			if (environment != null)
			{
				foreach (var pair in environment)
				{
					// Entries replace any inherited variable of the same name.
					info.EnvironmentVariables[pair.Key] = pair.Value;
				}
			}

			return Process.Start (info);
		}

		public void Dispose()
		{
			try
			{
				// An IOException while deleting is ignored, so cleanup never fails a test.
				Directory.Delete (this.Folder, true);
			}
			catch (IOException)
			{
			}
		}

		public sealed class Result
		{
			public Result(string output, string error, int exitCode)
			{
				// Line endings are normalised to \n, so tests compare against \n-only text
				// whatever ending the tool writes.
				this.Output   = output.Replace ("\r\n", "\n");
				this.Error    = error.Replace ("\r\n", "\n");
				this.ExitCode = exitCode;
			}

			public string Output { get; private set; }
			public string Error { get; private set; }
			public int ExitCode { get; private set; }
		}
	}
}
