/*
 * Runs the example script shipped with the tool and a short failing script. The tests check the
 * exact output, the exit code, and how an error names the script file and the failing line.
 */
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace BatchTool.Tests
{
	public class HelloExampleTest
	{
		[Fact]
		public void TheExampleScriptPrintsItsGreetingAndArguments()
		{
			using (var runner = new BatchToolRunner ())
			{
				var script = System.IO.Path.Combine (System.AppDomain.CurrentDomain.BaseDirectory, "examples", "hello.bat");
				// The example prints its greeting, then the script path and the first argument.
				var result = runner.RunFile (script, null, "first");

				Assert.Equal (0, result.ExitCode);
				Assert.Equal ("Hello, world\nScript " + script + " got first\n", result.Output);
			}
		}

		[Fact]
		public void AFailingLineIsReportedWithItsFileAndLine()
		{
			using (var runner = new BatchToolRunner ())
			{
				var result = runner.Run ("Echo one\nEcho {missing}\nEcho never\n");

				// Output stops at the failing line, so Echo never does not run.
				Assert.Equal ("one\n", result.Output);
				Assert.Contains ("Error: Cannot find variable 'missing' -- undefined here.", result.Error);
				Assert.Contains (" in " + runner.Path ("script.bat") + ", line 2", result.Error);
			}
		}
	}
}
