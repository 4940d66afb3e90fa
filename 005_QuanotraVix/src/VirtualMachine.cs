using System;
using System.Collections.Generic;
using System.IO;
using VixCOM;

namespace Quanotra.Vix
{
	/// <summary>
	/// A wrapper class for the VIX API.
	/// </summary>
	public class VirtualMachine : IDisposable
	{
		/// <summary>
		/// The vix library.
		/// </summary>
		private readonly VixLibClass vixLib;

		/// <summary>
		/// Opened machine handles are cached per .vmx path for the lifetime of this instance, so
		/// repeated calls reuse one handle. Entries are never removed.
		/// </summary>
		private readonly Dictionary<string, IVM> virtualMachines;

		private readonly HostInstance host;

		/// <summary>
		/// Initializes a new instance of the <see cref="VirtualMachine"/> class.
		/// </summary>
		public VirtualMachine()
		{
			this.vixLib = new VixLibClass ();
			this.virtualMachines = new Dictionary<string, IVM> ();
			// HostInstance keeps a reference back to this wrapper so it can use the shared library
			// object, the machine cache and the result checks.
			this.host = new HostInstance (this);
		}

		/// <summary>
		/// Gets or sets the account name used in virtual machine credentials.
		/// </summary>
		/// <value>The account name.</value>
		public string AccountName {
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the account password used in virtual machine credentials.
		/// </summary>
		public string AccountPassword {
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the path where the virtual machine files reside.
		/// </summary>
		public string VirtualMachineRootPath {
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the name of the machine.
		/// </summary>
		/// <value>The name of the machine.</value>
		public string MachineName {
			get;
			set;
		}
		
		/// <summary>
		/// Restores the most recent snapshot on the virtual machine.
		/// </summary>
		public void RevertToSnapshot()
		{
			// Snapshot operations only open the machine. They do not power it on or log into the
			// guest.
			var vixHandle = this.host.GetVirtualMachine (MachineName);
			ISnapshot snapshot;
			ProcessResult (@"Could not retrieve virtual machine's snapshot!", vixHandle.GetCurrentSnapshot (out snapshot));

		    // The suppress flag keeps the machine from powering on after the revert, even if the
		    // snapshot was taken while it was running.
		    ProcessResult(@"Error executing revert to snapshot command!",
				vixHandle.RevertToSnapshot(snapshot, 
				                           Constants.VIX_VMPOWEROP_SUPPRESS_SNAPSHOT_POWERSTATE, 
				                           null, 
				                           null)
			);
		}

		/// <summary>
		/// Restores the snapshot of the supplied name.
		/// </summary>
		/// <param name='snapshotName'>Name of the snapshot to resume.</param>
		public void RevertToSnapshot(string snapshotName)
		{
			var vixHandle = this.host.GetVirtualMachine (MachineName);
			ISnapshot snapshot;
			// A snapshot name that does not exist makes this lookup fail, which throws before any
			// revert is attempted.
			ProcessResult (@"Could not retrieve virtual machine's snapshot!", vixHandle.GetNamedSnapshot (snapshotName, out snapshot));

			ProcessResult (@"Error executing revert to snapshot command!", vixHandle.RevertToSnapshot (snapshot, Constants.VIX_VMPOWEROP_SUPPRESS_SNAPSHOT_POWERSTATE, null, null));
		}
		/// <summary>
		/// Copies the file from host to guest.
		/// </summary>
		/// <param name="hostPath">The path on the host machine.</param>
		/// <param name="guestPath">The path on the virtual machine.</param>
		public void CopyFileFromHostToGuest(string hostPath, string guestPath)
		{
			// Guest file operations require a logged-in session, so AccountName and
			// AccountPassword must be set before this call.
			var vixHandle = this.host.GetVirtualMachine (MachineName, AccountName, AccountPassword);

			ProcessResult (@"Error copying specified file!", 
			               vixHandle.CopyFileFromHostToGuest (hostPath, 
			                                                  guestPath, 
			                                                  0, 
			                                                  null, 
			                                                  null));
		}
		/// <summary>
		/// Copies the file from guest to host.
		/// </summary>
		/// <param name="guestPath">The path on the virtual machine.</param>
		/// <param name="hostPath">The path on the host machine.</param>
		public void CopyFileFromGuestToHost(string guestPath, string hostPath)
		{
			var vixHandle = this.host.GetVirtualMachine (MachineName, AccountName, AccountPassword);

			ProcessResult (@"Error copying specified file!", 
						   vixHandle.CopyFileFromGuestToHost (guestPath, 
			                                                  hostPath, 
			                                                  0, 
			                                                  null, 
			                                                  null));
		}
		/// <summary>
		/// Creates the directory in guest.
		/// </summary>
		/// <param name="guestPath">The path on the virtual machine.</param>
		public void CreateDirectoryInGuest(string guestPath)
		{
			var vixHandle = this.host.GetVirtualMachine (MachineName, AccountName, AccountPassword);

			ProcessResult (@"Error creating specified directory!", 
			               vixHandle.CreateDirectoryInGuest  (guestPath, 
				                                              null, 
				                                              null));
		}
		/// <summary>
		/// Runs the specified program in guest.
		/// </summary>
		/// <param name="program">Path on the virtual machine to the desired program.</param>
		/// <param name="cmdLine">Arguments</param>
		public void RunProgramInGuest(string program, string cmdLine)
		{
			var vixHandle = this.host.GetVirtualMachine (MachineName, AccountName, AccountPassword);

			ProcessResult (@"Error executing specified program on virtual machine!", 
			               vixHandle.RunProgramInGuest(program,
				                                       cmdLine,
				                                       0, 
				                                       null,
				                                       null)
			);
		}

		/// <summary>
		/// Powers on the virtual machine.
		/// </summary>
		public void PowerOn()
		{
			// Powering on also waits for Tools and logs in, so this needs valid credentials and
			// blocks until the login completes.
			this.host.GetVirtualMachine (MachineName, AccountName, AccountPassword);
		}

		/// <summary>
		/// Powers off the virtual machine.
		/// </summary>
		public void PowerOff()
		{
			// Shutting down first goes through the same power-on, Tools and login sequence.
			var vixHandle = this.host.GetVirtualMachine (MachineName, AccountName, AccountPassword);

			ProcessResult (@"Error shutting down specifeid virtual machine!", vixHandle.PowerOff (0, null));
		}

		/// <summary>
		/// Disconnects the host.
		/// </summary>
		public void Dispose()
		{
			// Disconnects the host connection that every cached machine handle was obtained
			// through.
			this.host.Dispose ();
		}

		/// <summary>
		/// Performs a check on the given vix command result and raises an error with supplied message of one is encountered.
		/// </summary>
		/// <param name="errorMessage">Error message.</param>
		/// <param name="result">Result.</param>
		private void ProcessResult(string errorMessage, ulong result)
		{
			// Any failing code throws, except VIX_E_FILE_ALREADY_LOCKED, which passes silently as
			// if it had succeeded.
			if(this.vixLib.ErrorIndicatesFailure(result) && result != Constants.VIX_E_FILE_ALREADY_LOCKED)
			{
				throw new Exception(errorMessage + "\nError: " + this.vixLib.GetErrorText(result, null));				   
			}
		}

		/// <summary>
		/// Performs a check on the supplied job to ensure it succeeded.
		/// </summary>
		/// <param name="errorMessage">Error message to provide if job failed.</param>
		/// <param name="job">Job to check for success.</param>
		private void ProcessResult(string errorMessage, IJob job)
		{
			// This blocks until the job finishes and then applies the same failure rule as the
			// result-code overload.
			ProcessResult(errorMessage, job.WaitWithoutResults());
		}

		/// <summary>
		/// Returns the path to the virtual machine vmx file.
		/// </summary>
		/// <returns>The machine disk path.</returns>
		/// <param name="machineName">Name of virtual machine.</param>
		private string GetMachineDiskPath(string machineName)
		{
			// The machine folder is VirtualMachineRootPath joined with the machine name, for
			// example "C:\VMs" and "Build" give "C:\VMs\Build". A missing folder throws
			// DirectoryNotFoundException.
			var files = Directory.GetFiles(Path.Combine(this.VirtualMachineRootPath, machineName), "*.vmx");

			foreach(var file in files)
			{
				// Directory.GetFiles with a three-letter extension pattern also matches longer
				// extensions such as ".vmxf", so this check keeps only true ".vmx" files. The
				// first match in enumeration order wins.
				if(file.EndsWith(".vmx", StringComparison.OrdinalIgnoreCase))
				{
					return file;
				}
			}

			return null;
		}

		/// <summary>
		/// Gets the virtual machine by querying the supplied host instance.
		/// </summary>
		/// <returns>The virtual machine.</returns>
		/// <param name="host">Host.</param>
		/// <param name="machineName">Name of the machine.</param>
		private IVM GetVirtualMachine(IHost host, string machineName)
		{
			var path = GetMachineDiskPath (machineName);

			IVM machine;

			// The cache is keyed by the .vmx path. If no .vmx file was found, path is null and
			// TryGetValue throws ArgumentNullException before OpenVM is reached.
			if(this.virtualMachines.TryGetValue(path, out machine))
			{
				return machine;
			}

			var openJob = host.OpenVM (path, null);
			object properties = null;

			// Wait fills properties with an object array holding one entry per requested property.
			// Index 0 is the job result handle, which here is the opened machine.
			ulong result = openJob.Wait (new int[] { Constants.VIX_PROPERTY_JOB_RESULT_HANDLE }, ref properties);

			if (this.vixLib.ErrorIndicatesFailure (result)) {
				throw new Exception ("Could not connect to specified Virtual Machine.\nError: " + this.vixLib.GetErrorText (result, null));				   
			}
			
			machine = ((object[])properties)[0] as IVM;

			if(machine == null)
			{
				throw new Exception("Could not obtain Virtual Machine!");
			}

			this.virtualMachines [path] = machine;
			return machine;
		}

		/// <summary>
		/// Service to connect to host machine and prepare virtual machine.
		/// </summary>
		private sealed class HostInstance : IDisposable
		{
			private readonly VirtualMachine wrapper;
			private readonly IHost host;

			/// <summary>
			/// Initializes a new instance of the <see cref="VirtualMachine.HostInstance"/> class.
			/// </summary>
			/// <param name="wrapper">The owning wrapper.</param>
			public HostInstance(VirtualMachine wrapper)
			{
				this.wrapper = wrapper;

				// Connects to the local VMware Workstation service with no host name or port.
				// Because the constructor calls this, creating a VirtualMachine fails at once if
				// the connection cannot be made.
				var connect = this.wrapper.vixLib.Connect (1, Constants.VIX_SERVICEPROVIDER_VMWARE_WORKSTATION, null, 0, null, null, 0, null, null);

				object properties = null;
				ulong result = connect.Wait (new int[] { Constants.VIX_PROPERTY_JOB_RESULT_HANDLE }, ref properties);

                if (this.wrapper.vixLib.ErrorIndicatesFailure (result))
                {
                    throw new Exception ("Could not connect to specified Virtual Server.\nError: " + this.wrapper.vixLib.GetErrorText (result, null));
                }

				// The result is the first entry of the property array, in the same layout as the
				// one used when opening a machine.
				var response = ((object[])properties)[0] as IHost;

				if(response == null)
				{
					throw new Exception("Returned host is null!");
				}

				this.host = response;
			}

			/// <summary>
			/// Gets the host.
			/// </summary>
			public IHost Host
			{
				get
				{
					return this.host;
				}
			}
			
			/// <summary>
			/// Disconnects the host.
			/// </summary>
			public void Dispose()
			{
				this.host.Disconnect ();
			}
			
			/// <summary>
			/// Gets the virtual machine.
			/// </summary>
			/// <returns>The virtual machine.</returns>
			/// <param name="machineName">Name of the machine.</param>
			public IVM GetVirtualMachine(string machineName)
			{
				return this.wrapper.GetVirtualMachine (this.host, machineName);
			}

			/// <summary>
			/// Gets the virtual machine and logs in with supplied crednetials.
			/// </summary>
			/// <returns>The virtual machine.</returns>
			/// <param name="machineName">Name of the machine.</param>
			/// <param name="username">Username.</param>
			/// <param name="password">Password.</param>
			public IVM GetVirtualMachine(string machineName, string username, string password)
			{
				var vixHandle = GetVirtualMachine (machineName);

				// The order matters. Login needs VMware Tools running in the guest, and Tools need
				// the machine powered on. Every credentialed operation repeats all three steps.
				var job = vixHandle.PowerOn (Constants.VIX_VMPOWEROP_LAUNCH_GUI, null, null);
				this.wrapper.ProcessResult(@"Error powering on specified virtual machine!", job.WaitWithoutResults());

				// This waits up to 300 seconds for Tools to start before the step fails.
				job = vixHandle.WaitForToolsInGuest (300, null);
				this.wrapper.ProcessResult(@"Error waiting for tools in guest!", job.WaitWithoutResults());
				
				job = vixHandle.LoginInGuest (username, password, 0, null);
				this.wrapper.ProcessResult(@"Error logging into specified virtual machine!", job.WaitWithoutResults());

				return vixHandle;
			}
		}
	}
}
