// Stand-in for the VMware VIX COM interop (VixCOM): VMware Workstation cannot be had here. It holds
// only the members and constants that 005 Quanotra.Vix VirtualMachine.cs uses.
using System;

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
			throw new NotImplementedException ();
		}

		public bool ErrorIndicatesFailure(ulong error)
		{
			return error != 0;
		}

		public string GetErrorText(ulong error, string locale)
		{
			return string.Format ("VIX error {0}", error);
		}
	}
}
