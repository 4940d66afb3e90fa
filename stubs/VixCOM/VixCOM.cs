// Stand-in for the VMware VIX COM interop (VixCOM): VMware Workstation cannot be had here. It holds
// only the members and constants that 005 Quanotra.Vix VirtualMachine.cs uses.
//
// A virtual machine is the folder of its .vmx file. Beside the .vmx:
//   guest/               the guest file system; a guest path such as C:\temp\a.txt is guest/C/temp/a.txt
//   power.state          "on" or "off" (no file: off)
//   programs.log         one line per RunProgramInGuest: the program, a tab, its command line
//   <name>.snapshot/     the guest file system as the snapshot <name> holds it
//   <vmx name>.vmsd      the name of the current snapshot (the last one taken)
// Every job runs at once; its Wait gives the VIX error code of the operation (0 for VIX_OK).
using System;
using System.Collections.Generic;
using System.IO;

namespace VixCOM
{
	public static class Constants
	{
		public const int VIX_SERVICEPROVIDER_VMWARE_WORKSTATION = 3;
		public const int VIX_PROPERTY_JOB_RESULT_HANDLE = 3010;
		public const int VIX_VMPOWEROP_LAUNCH_GUI = 0x0200;
		public const int VIX_VMPOWEROP_SUPPRESS_SNAPSHOT_POWERSTATE = 0x0080;
		public const ulong VIX_E_FILE_ALREADY_LOCKED = 15;
	}

	public interface IJob
	{
		ulong Wait(int[] propertyIds, ref object propertiesArray);
		ulong WaitWithoutResults();
	}

	public interface ISnapshot
	{
	}

	public interface IHost
	{
		IJob OpenVM(string vmxFilePathName, object jobDoneCallback);
		void Disconnect();
	}

	public interface IVM
	{
		ulong GetCurrentSnapshot(out ISnapshot snapshot);
		ulong GetNamedSnapshot(string name, out ISnapshot snapshot);
		IJob RevertToSnapshot(ISnapshot snapshot, int options, object propertyList, object jobDoneCallback);
		IJob CopyFileFromHostToGuest(string hostPathName, string guestPathName, int options, object propertyList, object jobDoneCallback);
		IJob CopyFileFromGuestToHost(string guestPathName, string hostPathName, int options, object propertyList, object jobDoneCallback);
		IJob CreateDirectoryInGuest(string pathName, object propertyList, object jobDoneCallback);
		IJob RunProgramInGuest(string guestProgramName, string commandLineArgs, int options, object propertyList, object jobDoneCallback);
		IJob PowerOn(int powerOnOptions, object propertyList, object jobDoneCallback);
		IJob PowerOff(int powerOffOptions, object jobDoneCallback);
		IJob WaitForToolsInGuest(int timeoutInSeconds, object jobDoneCallback);
		IJob LoginInGuest(string userName, string password, int options, object jobDoneCallback);
	}

	public class VixLibClass
	{
		public IJob Connect(int apiVersion, int hostType, string hostName, int hostPort, string userName, string password,
			int options, object propertyList, object jobDoneCallback)
		{
			// The host is this machine: there is nothing to connect to.
			return new Job (VixError.Ok, new Host ());
		}

		public bool ErrorIndicatesFailure(ulong error)
		{
			// The error code is the low 16 bits of a VIX error.
			return (error & 0xFFFF) != VixError.Ok;
		}

		public string GetErrorText(ulong error, string locale)
		{
			string text;

			if (VixError.Texts.TryGetValue (error & 0xFFFF, out text))
			{
				return text;
			}

			return string.Format ("Unknown error {0}", error);
		}
	}

	/// <summary>
	/// The VIX error codes the stand-in gives, with their text.
	/// </summary>
	internal static class VixError
	{
		public const ulong Ok = 0;
		public const ulong FileNotFound = 4;
		public const ulong FileError = 7;
		public const ulong FileAlreadyExists = 12;
		public const ulong FileAccessError = 13;
		public const ulong VmNotRunning = 3006;
		public const ulong InvalidLoginCredentials = 3050;
		public const ulong SnapshotNotFound = 13003;

		public static readonly Dictionary<ulong, string> Texts = new Dictionary<ulong, string>
		{
			{ Ok, "The operation was successful" },
			{ FileNotFound, "A file was not found" },
			{ FileError, "A file access error occurred on the host or guest operating system" },
			{ FileAlreadyExists, "The file already exists" },
			{ FileAccessError, "You do not have access rights to this file" },
			{ VmNotRunning, "The virtual machine needs to be powered on" },
			{ InvalidLoginCredentials, "Invalid user name or password for the guest OS" },
			{ SnapshotNotFound, "The snapshot was not found" },
		};

		/// <summary>
		/// Runs a file operation and gives the VIX error for the way it failed.
		/// </summary>
		public static ulong Run(Action action)
		{
			try
			{
				action ();
				return VixError.Ok;
			}
			catch (FileNotFoundException)
			{
				return VixError.FileNotFound;
			}
			catch (DirectoryNotFoundException)
			{
				return VixError.FileNotFound;
			}
			catch (UnauthorizedAccessException)
			{
				return VixError.FileAccessError;
			}
			catch (IOException)
			{
				return VixError.FileError;
			}
		}
	}

	internal sealed class Job : IJob
	{
		public Job(ulong error, object result = null)
		{
			this.error = error;
			this.result = result;
		}

		public ulong Wait(int[] propertyIds, ref object propertiesArray)
		{
			var properties = new object[propertyIds.Length];

			for (int i = 0; i < propertyIds.Length; i++)
			{
				if (propertyIds[i] == Constants.VIX_PROPERTY_JOB_RESULT_HANDLE)
				{
					properties[i] = this.result;
				}
			}

			propertiesArray = properties;
			return this.error;
		}

		public ulong WaitWithoutResults()
		{
			return this.error;
		}

		private readonly ulong error;
		private readonly object result;
	}

	internal sealed class Host : IHost
	{
		public IJob OpenVM(string vmxFilePathName, object jobDoneCallback)
		{
			if (!File.Exists (vmxFilePathName))
			{
				return new Job (VixError.FileNotFound);
			}

			return new Job (VixError.Ok, new VM (vmxFilePathName));
		}

		public void Disconnect()
		{
			// Opened machines keep their state in their folders: nothing is held open.
		}
	}

	internal sealed class Snapshot : ISnapshot
	{
		public Snapshot(string folder)
		{
			this.Folder = folder;
		}

		public string Folder
		{
			get;
			private set;
		}
	}

	internal sealed class VM : IVM
	{
		public VM(string vmxPath)
		{
			this.folder = Path.GetDirectoryName (Path.GetFullPath (vmxPath));
			this.currentSnapshotFile = Path.ChangeExtension (vmxPath, ".vmsd");
		}

		public ulong GetCurrentSnapshot(out ISnapshot snapshot)
		{
			snapshot = null;

			if (!File.Exists (this.currentSnapshotFile))
			{
				return VixError.SnapshotNotFound;
			}

			return this.GetNamedSnapshot (File.ReadAllText (this.currentSnapshotFile).Trim (), out snapshot);
		}

		public ulong GetNamedSnapshot(string name, out ISnapshot snapshot)
		{
			var path = Path.Combine (this.folder, name + ".snapshot");

			snapshot = Directory.Exists (path) ? new Snapshot (path) : null;

			return snapshot == null ? VixError.SnapshotNotFound : VixError.Ok;
		}

		public IJob RevertToSnapshot(ISnapshot snapshot, int options, object propertyList, object jobDoneCallback)
		{
			var taken = snapshot as Snapshot;

			if (taken == null || !Directory.Exists (taken.Folder))
			{
				return new Job (VixError.SnapshotNotFound);
			}

			// A snapshot here holds no running machine, so the machine is left powered off whatever
			// the options ask.
			return new Job (VixError.Run (() =>
				{
					this.SetPowerState (false);
					var guest = this.GuestPath ("");

					if (Directory.Exists (guest))
					{
						Directory.Delete (guest, true);
					}

					VM.CopyDirectory (taken.Folder, guest);
				}));
		}

		public IJob CopyFileFromHostToGuest(string hostPathName, string guestPathName, int options, object propertyList, object jobDoneCallback)
		{
			return new Job (VixError.Run (() => File.Copy (hostPathName, this.GuestPath (guestPathName), true)));
		}

		public IJob CopyFileFromGuestToHost(string guestPathName, string hostPathName, int options, object propertyList, object jobDoneCallback)
		{
			return new Job (VixError.Run (() => File.Copy (this.GuestPath (guestPathName), hostPathName, true)));
		}

		public IJob CreateDirectoryInGuest(string pathName, object propertyList, object jobDoneCallback)
		{
			var path = this.GuestPath (pathName);

			if (Directory.Exists (path) || File.Exists (path))
			{
				return new Job (VixError.FileAlreadyExists);
			}

			return new Job (VixError.Run (() => Directory.CreateDirectory (path)));
		}

		public IJob RunProgramInGuest(string guestProgramName, string commandLineArgs, int options, object propertyList, object jobDoneCallback)
		{
			var line = guestProgramName + "\t" + commandLineArgs + Environment.NewLine;

			return new Job (VixError.Run (() => File.AppendAllText (Path.Combine (this.folder, "programs.log"), line)));
		}

		public IJob PowerOn(int powerOnOptions, object propertyList, object jobDoneCallback)
		{
			return new Job (VixError.Run (() => this.SetPowerState (true)));
		}

		public IJob PowerOff(int powerOffOptions, object jobDoneCallback)
		{
			if (!this.IsPoweredOn)
			{
				return new Job (VixError.VmNotRunning);
			}

			return new Job (VixError.Run (() => this.SetPowerState (false)));
		}

		public IJob WaitForToolsInGuest(int timeoutInSeconds, object jobDoneCallback)
		{
			return new Job (this.IsPoweredOn ? VixError.Ok : VixError.VmNotRunning);
		}

		public IJob LoginInGuest(string userName, string password, int options, object jobDoneCallback)
		{
			return new Job (string.IsNullOrEmpty (userName) ? VixError.InvalidLoginCredentials : VixError.Ok);
		}

		private bool IsPoweredOn
		{
			get
			{
				var path = Path.Combine (this.folder, "power.state");

				return File.Exists (path) && File.ReadAllText (path).Trim () == "on";
			}
		}

		private void SetPowerState(bool on)
		{
			File.WriteAllText (Path.Combine (this.folder, "power.state"), on ? "on" : "off");
		}

		/// <summary>
		/// Maps a guest path (C:\temp\a.txt or /tmp/a.txt) under the guest folder.
		/// </summary>
		private string GuestPath(string guestPath)
		{
			var path = Path.Combine (this.folder, "guest");

			foreach (var part in guestPath.Split (new char[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries))
			{
				path = Path.Combine (path, part.TrimEnd (':'));
			}

			return path;
		}

		private static void CopyDirectory(string source, string target)
		{
			Directory.CreateDirectory (target);

			foreach (var file in Directory.GetFiles (source))
			{
				File.Copy (file, Path.Combine (target, Path.GetFileName (file)));
			}

			foreach (var directory in Directory.GetDirectories (source))
			{
				VM.CopyDirectory (directory, Path.Combine (target, Path.GetFileName (directory)));
			}
		}

		private readonly string folder;
		private readonly string currentSnapshotFile;
	}
}
