/*
 * Runs BatchTool scripts that build XML with Xml blocks and check it with XmlValidate, and scripts
 * whose Svn verbs read the author and log message of a revision from a repository made with the
 * svnadmin and svn tools. The XML test cuts the whole output at each "\n[" so that each Echo's
 * bracketed text can be checked alone. The Subversion test needs both tools on PATH, because
 * Execute fails on any non-zero exit code.
 */
using System;
using System.Diagnostics;
using Xunit;

namespace BatchTool.Tests
{
	/// <summary>
	/// Jobs 11 and 12: XML blocks and their validation, and the Subversion verbs (svnlook).
	/// </summary>
	public class XmlAndSubversionTests
	{
		[Fact]
		public void XmlBlocksAreReadAndValidatedAgainstTheirSchema()
		{
			using (var runner = new BatchToolRunner ())
			{
				runner.Write ("order.xsd",
					"<xs:schema xmlns:xs=\"http://www.w3.org/2001/XMLSchema\"><xs:element name=\"order\"><xs:complexType>" +
					"<xs:sequence><xs:element name=\"qty\" type=\"xs:int\"/></xs:sequence></xs:complexType></xs:element></xs:schema>\n");

				var order = "<order xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xsi:noNamespaceSchemaLocation=\"order.xsd\">\n";
				var result = runner.Run (
					"Set n = 5\n" +
					"Xml doc\n" + order + "# a comment line\n<qty>\n {n}\n</qty>\n</order>\n\n" +
					"XmlValidate {doc}, shared:errors, warnings\n" +
					"Echo [{shared:errors}] [{warnings}]\n" +
					"Echo {doc}\n" +
					"Set n = many\n" +
					"Xml bad\n" + order + "<qty>\n{n}\n</qty>\n</order>\n\n" +
					"XmlValidate {bad}, errors, warnings\n" +
					"Echo [{errors}]\n" +
					"XmlValidate <free/>, errors, warnings\n" +
					"Echo [{errors}] [{warnings}]\n" +
					"XmlValidate \"<a><b></a>\", errors, warnings\n" +
					"Echo never\n");

				// The first Echo starts the output, so its "[" stays in part 0; each later part
				// has lost the "[" it started with.
				var output = result.Output.Split (new[] { "\n[" }, StringSplitOptions.None);

				// The comment line is dropped and " {n}" becomes " 5", keeping its leading space;
				// both bracket pairs are empty because the document is valid.
				Assert.Equal ("[] []\n" + order + "<qty>\n 5</qty>\n</order>\n", output[0]);
				Assert.StartsWith ("The 'qty' element is invalid", output[1]);
				Assert.EndsWith ("The string 'many' is not a valid Int32 value.\n]", output[1]);
				// An element that no schema covers leaves errors empty and puts a warning in
				// warnings instead.
				Assert.Equal ("] [Could not find schema information for the element 'free'.\n]\n", output[2]);
				// Malformed XML does not go into the variables; it stops the script with an error
				// that names the script line.
				Assert.StartsWith ("Error: The 'b' start tag on line 1 position 5 does not match the end tag of 'a'.", result.Error);
				Assert.EndsWith (" in " + runner.Path ("script.bat") + ", line 25\n", result.Error);
			}
		}

		[Fact]
		public void SvnVerbsReadTheAuthorAndLogMessageOfARevisionThroughSvnlook()
		{
			using (var runner = new BatchToolRunner ())
			{
				// The space in the path checks that the verbs handle a repository path that
				// contains one.
				var repository = runner.Path ("my repo");

				XmlAndSubversionTests.Execute ("svnadmin", "create \"" + repository + "\"", runner.Folder);
				// --config-dir cfg keeps svn out of the user's own configuration, and --username
				// sets the author read back below.
				XmlAndSubversionTests.Execute ("svn", "--config-dir cfg --non-interactive mkdir -m First --username alice \"file://" + repository + "/a\"", runner.Folder);
				// The two-line log message checks that the comment variable keeps its inner
				// newline.
				XmlAndSubversionTests.Execute ("svn", "--config-dir cfg --non-interactive mkdir -m \"Second\nline two\" --username bob \"file://" + repository + "/b\"", runner.Folder);

				var script = runner.Write ("script.bat",
					"SvnGetRevisionAuthor 1, " + repository + ", shared:first\n" +
					"SvnGetRevisionAuthor 2, " + repository + ", second\n" +
					"SvnGetRevisionComment 2, " + repository + ", comment\n" +
					"Echo {shared:first}{second}{comment}\n");
				var lines = runner.RunFile (script, null).Output.Split ('\n');

				// Echo puts nothing between the values, yet each author lands on its own line, so
				// the values read back end with newlines; the two empty elements come from the
				// newlines at the end of the output.
				Assert.Equal (new[] { "alice", "bob", "Second", "line two", "", "" }, lines);
			}
		}

		/// <summary>
		/// Runs a tool in the given folder without redirecting its output, and fails the test on a
		/// non-zero exit code.
		/// </summary>
		private static void Execute(string program, string arguments, string folder)
		{
			var info = new ProcessStartInfo (program, arguments)
			{
				WorkingDirectory = folder,
				UseShellExecute  = false,
			};

			using (var process = Process.Start (info))
			{
				process.WaitForExit ();
				Assert.Equal (0, process.ExitCode);
			}
		}
	}
}
