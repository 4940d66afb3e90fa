using System.Collections.Generic;
using System.IO;
using Xunit;

namespace BatchTool.Tests
{
	/// <summary>
	/// The Mapi verbs, through MapiMailMessage and the Simple MAPI stand-in (stubs/Mapi32), which
	/// keeps each message in a numbered folder under MAPI_STANDIN_FOLDER.
	/// </summary>
	public class MapiMailTests
	{
		private const string Mail = "MapiBegin\n" +
			"MapiTo anna@example.ch\n" +
			"MapiTo bert@example.ch\n" +
			"MapiCC carl@example.ch\n" +
			"MapiBCC dora@example.ch\n" +
			"MapiSubject \"Report, final\"\n" +
			"MapiBody \"First line{\\n}Second line\"\n" +
			"MapiAttachFile report.txt\n" +
			"MapiAttachFile data.bin\n" +
			"MapiSendDialog shared:result\n" +
			"MapiEnd\n" +
			"Echo \"[{shared:result}]\"\n";

		[Fact]
		public void AMailIsHandedToSimpleMapiWithEachRecipientClassAndFile()
		{
			using (var runner = new BatchToolRunner ())
			{
				var folder = Directory.CreateDirectory (runner.Path ("mail")).FullName;
				runner.Write ("report.txt", "the report");
				File.WriteAllBytes (runner.Path ("data.bin"), new byte[] { 1, 0, 2, 255 });

				var result = runner.RunFile (runner.Write ("script.bat", MapiMailTests.Mail), new Dictionary<string, string> { { "MAPI_STANDIN_FOLDER", folder } });

				Assert.Equal ("[]\n", result.Output);
				Assert.Equal ("Subject: Report, final\n" +
					"To: anna@example.ch <SMTP:anna@example.ch>\n" +
					"To: bert@example.ch <SMTP:bert@example.ch>\n" +
					"Cc: carl@example.ch <SMTP:carl@example.ch>\n" +
					"Bcc: dora@example.ch <SMTP:dora@example.ch>\n" +
					"File: report.txt\n" +
					"File: data.bin\n" +
					"\nFirst line\r\nSecond line", File.ReadAllText (Path.Combine (folder, "1", "message.txt")));
				Assert.Equal ("the report", File.ReadAllText (Path.Combine (folder, "1", "report.txt")));
				Assert.Equal (new byte[] { 1, 0, 2, 255 }, File.ReadAllBytes (Path.Combine (folder, "1", "data.bin")));
			}
		}

		[Fact]
		public void MapiSendDialogReportsAFailureInItsVariable()
		{
			using (var runner = new BatchToolRunner ())
			{
				runner.Write ("report.txt", "the report");
				runner.Write ("data.bin", "data");

				// The mail client refuses the mail (the user cancels the dialog): its MAPI error text.
				var refused = runner.RunFile (runner.Write ("script.bat", MapiMailTests.Mail), new Dictionary<string, string> { { "MAPI_STANDIN_REFUSE", "1" } });

				Assert.Equal ("[MAPI error 1: User abort]\n", refused.Output);

				// The dialog does not return normally (no MapiBegin): the failure text stays.
				var failed = runner.Run ("MapiSendDialog result\nEcho \"[{result}]\"\n");

				Assert.Equal ("[General failure - MAPI SendDialog did not return through the normal path]\n", failed.Output);
			}
		}
	}
}
