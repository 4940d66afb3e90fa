/*
 * Runs BatchTool scripts that use the Vix verbs against a machine folder on disk, then checks what
 * the verbs leave behind: the copied-back file, programs.log, the guest tree and power.state. Each
 * test calls MakeMachine first, so the folder holds a .vmx, two snapshot folders and a .vmsd
 * naming the current snapshot. The second test checks that a failing verb stops the script before
 * its Echo and that the error names the failing script line.
 */
using System.IO;
using Xunit;

namespace BatchTool.Tests
{
	public class VixTests
	{
		/// <summary>
		/// Makes the machine folder root/m for the VIX stand-in: m.vmx, snapshots "first" and
		/// "second" (the current one), each holding one file of its own name.
		/// </summary>
		private static string MakeMachine(BatchToolRunner runner)
		{
			var machine = runner.Path ("m");

			Directory.CreateDirectory (Path.Combine (machine, "first.snapshot", "C"));
			Directory.CreateDirectory (Path.Combine (machine, "second.snapshot", "C"));
			File.WriteAllText (Path.Combine (machine, "m.vmx"), "displayName = \"m\"\n");
			File.WriteAllText (Path.Combine (machine, "first.snapshot", "C", "first.txt"), "first");
			File.WriteAllText (Path.Combine (machine, "second.snapshot", "C", "second.txt"), "second");
			// The .vmsd names "second", so VixRevertToSnapshot with no argument restores that
			// snapshot.
			File.WriteAllText (Path.Combine (machine, "m.vmsd"), "second");

			return machine;
		}

		[Fact]
		public void TheVixVerbsDriveTheMachine()
		{
			using (var runner = new BatchToolRunner ())
			{
				var machine = VixTests.MakeMachine (runner);
				runner.Write ("in.txt", "payload");

				var result = runner.Run (
					"VixDefineMachine " + runner.Folder + ", m\n" +
					"VixDefineAccount user, secret\n" +
					"VixPowerOn\n" +
					"VixCreateDirectoryInGuest C:\\temp\n" +
					"VixCopyFileFromHostToGuest " + runner.Path ("in.txt") + ", C:\\temp\\a.txt\n" +
					"VixRunProgramInGuest C:\\tools\\run.exe, /x C:\\temp\\a.txt\n" +
					"VixCopyFileFromGuestToHost C:\\temp\\a.txt, " + runner.Path ("back.txt") + "\n" +
					"VixRevertToSnapshot\n" +
					"VixCopyFileFromGuestToHost C:\\second.txt, " + runner.Path ("current.txt") + "\n" +
					"VixRevertToSnapshot first\n" +
					"VixPowerOff\n" +
					"Echo done\n");

				// An empty Error and only "done" in Output show that every verb before the Echo
				// succeeded.
				Assert.Equal ("", result.Error);
				Assert.Equal ("done\n", result.Output);
				Assert.Equal ("payload", File.ReadAllText (runner.Path ("back.txt")));
				Assert.Equal ("second", File.ReadAllText (runner.Path ("current.txt")));
				Assert.Equal ("C:\\tools\\run.exe\t/x C:\\temp\\a.txt\n", File.ReadAllText (Path.Combine (machine, "programs.log")));
				// After reverting to "first", the guest C folder holds only first.txt: both a.txt
				// and second.txt from the earlier revert are gone.
				Assert.Equal (new[] { Path.Combine (machine, "guest", "C", "first.txt") }, Directory.GetFileSystemEntries (Path.Combine (machine, "guest", "C")));
				Assert.Equal ("off", File.ReadAllText (Path.Combine (machine, "power.state")));
			}
		}

		[Fact]
		public void VixFailuresStopTheScriptWithTheirError()
		{
			using (var runner = new BatchToolRunner ())
			{
				VixTests.MakeMachine (runner);
				Directory.CreateDirectory (runner.Path ("novmx"));

				var define = "VixDefineMachine " + runner.Folder + ", m\nVixDefineAccount user, secret\n";

				var result = runner.Run (define + "VixRevertToSnapshot third\nEcho never\n");
				Assert.Equal ("", result.Output);
				Assert.Contains ("Error: Could not retrieve virtual machine's snapshot!\nError: The snapshot was not found\n", result.Error);
				Assert.Contains (", line 3", result.Error);

				// Without VixDefineAccount the login in the guest fails.
				result = runner.Run ("VixDefineMachine " + runner.Folder + ", m\nVixPowerOn\nEcho never\n");
				Assert.Equal ("", result.Output);
				Assert.Contains ("Error: Error logging into specified virtual machine!\nError: Invalid user name or password for the guest OS\n", result.Error);

				result = runner.Run ("VixDefineMachine " + runner.Folder + ", novmx\nVixRevertToSnapshot second\nEcho never\n");
				Assert.Equal ("", result.Output);
				Assert.Contains ("Error: ", result.Error);
				Assert.Contains (", line 2", result.Error);
			}
		}
	}
}
