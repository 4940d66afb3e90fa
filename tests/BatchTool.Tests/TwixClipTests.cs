/*
 * Runs TwixClipExample.exe as a separate mono process and checks its console output and the files
 * left in a per-test temp folder, then calls the TwixTel number helpers and an empty-path TwixTel
 * directly. The constructor makes a fresh folder for each test instance and Dispose removes it, so
 * tests never share state, commands or dialled files. A test writes the "state" file first, then
 * calls RunExample, then reads the "commands" and "dialled" files written while the process ran.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using Quanotra.TwixClip;
using Xunit;

namespace BatchTool.Tests
{
	/// <summary>
	/// 007 Quanotra.TwixClip: the TwixClipManager as TwixClipExample.exe runs it against the device
	/// stand-in (stubs/TwixClipDevice), and the TwixTel phone-number helpers.
	/// </summary>
	public class TwixClipTests : IDisposable
	{
		public TwixClipTests()
		{
			// The "N" format gives 32 hex digits with no dashes, so each test instance gets its
			// own folder name.
			this.folder = Path.Combine (Path.GetTempPath (), "twixclip-" + Guid.NewGuid ().ToString ("N"));
			Directory.CreateDirectory (this.folder);
		}

		public void Dispose()
		{
			// The delete is recursive because the registry tree and the device files sit inside
			// this folder.
			Directory.Delete (this.folder, true);
		}

		[Fact]
		public void TheManagerFollowsTheUnitTakesTheCallerAndDials()
		{
			// The state must exist before RunExample starts the process, because TWIXCLIP_DEVICE
			// points the process at this folder.
			File.WriteAllText (Path.Combine (this.folder, "state"), "200 0441234567\n");

			string output = this.RunExample (true, "0791234567", "3");

			// These expect "\n" endings because RunExample has already turned every "\r\n" into
			// "\n".
			Assert.Contains ("Line: Connected\n", output);
			Assert.Contains ("Hook: OnHook\n", output);
			Assert.Contains ("Incoming call: 0441234567\n", output);
			Assert.Contains ("Dialed\n", output);
			// The file holds exactly the number given on the command line, with no trailing
			// newline.
			Assert.Equal ("0791234567", File.ReadAllText (Path.Combine (this.folder, "dialled")));

			// The commands as the unit received them, 40 bytes each with the '-' padding dropped.
			byte[] log = File.ReadAllBytes (Path.Combine (this.folder, "commands"));
			// Each command takes 40 bytes, and the integer division drops any trailing partial
			// record. Codepage 28591 (ISO-8859-1) maps each byte to the char of the same value, so
			// bytes above 0x7F come through as "\x80" and "\xe4". TrimEnd removes only trailing
			// '-' characters.
			string[] commands = Enumerable.Range (0, log.Length / 40)
				.Select (i => Encoding.GetEncoding (28591).GetString (log, i * 40, 40).TrimEnd ('-'))
				.ToArray ();

			// Take(6) pins the order of only the first six commands; later ones are not checked
			// here.
			Assert.Equal (new[] { "mA", "uK", "xN", "a", "lF\x80", "h" }, commands.Take (6));
			// The literal is split after "\xe4" because a C# \x escape takes up to four hex
			// digits, and "\xe40791..." would read as a different char.
			Assert.Contains ("d\xe4" + "0791234567Z", commands);
			// The predicate skips any trailing "h" commands, so the last command of any other kind
			// must be "a".
			Assert.Equal ("a", commands.Last (c => c != "h"));
		}

		[Fact]
		public void WithoutTheRegistryKeyTheUnitIsAbsent()
		{
			// The state file is still present, so only the missing registry key decides the
			// outcome.
			File.WriteAllText (Path.Combine (this.folder, "state"), "200 -\n");

			// false skips creating the USB key folder in the private registry.
			string output = this.RunExample (false, "0791234567", "1");

			// Equal rather than Contains: this must be the only line printed.
			Assert.Equal ("Line: TwixClipAbsent\n", output);
			// No commands file means nothing was sent to the unit.
			Assert.False (File.Exists (Path.Combine (this.folder, "commands")));
		}

		[Fact]
		public void ThePhoneNumberRules()
		{
			string area;
			string phone;

			// Each call overwrites both out values, so each Equal checks only the call just before
			// it.
			Assert.True (TwixTel.NormalizePhoneNumber ("+41 44 123 45 67", out area, out phone));
			Assert.Equal (new[] { "044", "1234567" }, new[] { area, phone });
			Assert.True (TwixTel.NormalizePhoneNumber ("0041 79 123 45 67", out area, out phone));
			Assert.Equal (new[] { "079", "1234567" }, new[] { area, phone });
			// An "01" number comes back as area "044" with the rest as the phone part, for example
			// "01 234 56 78" gives "044" and "2345678".
			Assert.True (TwixTel.NormalizePhoneNumber ("01 234 56 78", out area, out phone));
			Assert.Equal (new[] { "044", "2345678" }, new[] { area, phone });
			// A false result still fills both outputs: foreign numbers are split after the country
			// prefix, with "+" written as "00".
			Assert.False (TwixTel.NormalizePhoneNumber ("+49 30 1234", out area, out phone));
			Assert.Equal (new[] { "0049", "301234" }, new[] { area, phone });
			Assert.False (TwixTel.NormalizePhoneNumber ("001 212 555 1234", out area, out phone));
			Assert.Equal (new[] { "001", "2125551234" }, new[] { area, phone });
			Assert.True (TwixTel.NormalizePhoneNumber ("00800 1234 5678", out area, out phone));
			Assert.Equal (new[] { "00800", "12345678" }, new[] { area, phone });
			Assert.True (TwixTel.NormalizePhoneNumber ("0800 123 456", out area, out phone));
			Assert.Equal (new[] { "0800", "123456" }, new[] { area, phone });
			Assert.True (TwixTel.NormalizePhoneNumber ("117", out area, out phone));
			Assert.Equal (new[] { "", "117" }, new[] { area, phone });
			Assert.True (TwixTel.NormalizePhoneNumber ("044+123", out area, out phone));
			Assert.Equal (new[] { "044", "123" }, new[] { area, phone });
			// Input with no digits fails and leaves both outputs empty.
			Assert.False (TwixTel.NormalizePhoneNumber ("abc", out area, out phone));
			Assert.Equal (new[] { "", "" }, new[] { area, phone });

			Assert.True (TwixTel.IsValidPhoneNumber ("044 123 45 67", false));
			Assert.False (TwixTel.IsValidPhoneNumber ("044 023 45 67", false));
			Assert.False (TwixTel.IsValidPhoneNumber ("044 123 45 6", false));
			Assert.True (TwixTel.IsValidPhoneNumber ("+49 30 123456", false));
			Assert.False (TwixTel.IsValidPhoneNumber ("0049 12345", false));
			Assert.True (TwixTel.IsValidPhoneNumber ("086 1234567890", false));
			Assert.True (TwixTel.IsValidPhoneNumber ("0800 123 456", false));
			Assert.False (TwixTel.IsValidPhoneNumber ("0800 12345", false));
			Assert.True (TwixTel.IsValidPhoneNumber ("1414", false));
			Assert.False (TwixTel.IsValidPhoneNumber ("11", false));
			Assert.False (TwixTel.IsValidPhoneNumber ("abc", false));
			// The second argument is true only here, and with it a blank string passes.
			Assert.True (TwixTel.IsValidPhoneNumber (" ", true));
			Assert.False (TwixTel.IsValidPhoneNumber (null, false));

			// Parsing yields a "+" form: a leading single 0 becomes "+41", a leading "00" becomes
			// "+", and a short number such as "117" gets "+41" in front.
			Assert.Equal ("+41441234567", TwixTel.ParsePhoneNumber ("044 123 45 67"));
			Assert.Equal ("+49301234", TwixTel.ParsePhoneNumber ("0049301234"));
			Assert.Equal ("+41117", TwixTel.ParsePhoneNumber ("117"));
			Assert.Equal ("", TwixTel.ParsePhoneNumber (" "));

			// Formatting turns "+41" back into "0" and groups the subscriber digits after the
			// area, as in "+41441234567" to "044 123 45 67".
			Assert.Equal ("044 123 45 67", TwixTel.FormatPhoneNumber ("+41441234567"));
			Assert.Equal ("0800 123 456", TwixTel.FormatPhoneNumber ("0800123456"));
			Assert.Equal ("086 123 456 78 90", TwixTel.FormatPhoneNumber ("0861234567890"));
			Assert.Equal ("0049 3 01 23 45 67", TwixTel.FormatPhoneNumber ("0049301234567"));
			Assert.Equal ("117", TwixTel.FormatPhoneNumber ("117"));
			Assert.Equal ("", TwixTel.FormatPhoneNumber (""));
		}

		[Fact]
		public void TwixTelOnAnEmptyPathReportsErrorCodeOneAndNoResults()
		{
			// An empty path sets ErrorCode 1 rather than throwing, and the later calls return
			// zero, false or an empty list.
			var twixTel = new TwixTel ("");

			Assert.Equal (1, twixTel.ErrorCode);
			Assert.Equal (0, twixTel.Search (new TwixTelSearch { Name = "Muster" }));
			Assert.Equal (0, twixTel.ResultCount);
			Assert.False (twixTel.TooManyResults);
			Assert.Empty (twixTel.GetResults ());
		}

		/// <summary>
		/// Runs TwixClipExample.exe with a registry folder of its own (MONO_REGISTRY_PATH), where the
		/// unit's key is made as Mono keeps keys: one folder each, in lower case. TWIXCLIP_DEVICE points
		/// the device stand-in at this test's folder.
		/// </summary>
		private string RunExample(bool withRegistryKey, params string[] args)
		{
			string registry = Path.Combine (this.folder, "registry");
			string exe      = Path.Combine (AppDomain.CurrentDomain.BaseDirectory, "TwixClipExample.exe");

			Directory.CreateDirectory (registry);

			if (withRegistryKey)
			{
				// Only the key's folder is created, with no values in it; the absent-unit test
				// leaves it out.
				Directory.CreateDirectory (Path.Combine (registry, "LocalMachine", "system", "currentcontrolset", "enum", "usb", "vid_04d8&pid_ff7c", "5&1a2b3c4d&0&2"));
			}

			// The exe path is quoted, but the arguments are joined with plain spaces, so each must
			// be free of spaces.
			var info = new ProcessStartInfo ("mono", "\"" + exe + "\" " + string.Join (" ", args))
			{
				UseShellExecute        = false,
				RedirectStandardOutput = true,
			};

			info.EnvironmentVariables["MONO_REGISTRY_PATH"] = registry;
			info.EnvironmentVariables["TWIXCLIP_DEVICE"]    = this.folder;

			using (var process = Process.Start (info))
			{
				// Reading all of the output before WaitForExit stops a full stdout pipe from
				// blocking the child; the 60-second wait then fails the test instead of hanging.
				string output = process.StandardOutput.ReadToEnd ();

				Assert.True (process.WaitForExit (60000));
				return output.Replace ("\r\n", "\n");
			}
		}

		/// <summary>
		/// Per-instance temp folder holding state, commands, dialled and the registry subfolder.
		/// </summary>
		private readonly string folder;
	}
}
