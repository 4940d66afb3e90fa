/*
 * Drives one USB TwixClip unit over two Win32 handles, one for writing fixed 40-byte command
 * frames and one for reading replies, found through the device ids under a registry key. Every
 * exchange passes through ExecuteCommand under a lock, so the manager's device thread and the
 * auto-dialer timer thread never interleave frames. Reset must run first. Poll then turns the
 * status reply's line level into line and hook states and reports caller digits, while Dial and
 * DisconnectAfterDial take and release the line. A state changes only after the same value is set
 * twice, and each change raises an event on the calling thread; after any read or write failure
 * every command throws, so a new instance is needed.
 */
using Quanotra.TwixClip.Native;

using Microsoft.Win32;
using Microsoft.Win32.SafeHandles;

using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace Quanotra.TwixClip
{
	internal
	sealed class TwixClipDevice : IDisposable
	{
		/// <summary>
		/// When the registry key is missing, both handles stay null, which TelephoneLineState
		/// reports as TwixClipAbsent. Otherwise each subkey name is tried in turn, and the first id
		/// whose write and read opens both succeed is kept.
		/// </summary>
		public TwixClipDevice()
		{
			using (RegistryKey usbKey = Registry.LocalMachine.OpenSubKey (@"SYSTEM\CurrentControlSet\Enum\USB\VID_04D8&PID_FF7C"))
			{
				if (usbKey == null)
				{
					return;
				}

				string[] ids = usbKey.GetSubKeyNames ();

				//
				//Look at all the TwixClip devices that are connected to the computer
				//and try to find one that we can open for communication
				//
	
				foreach (string id in ids)
				{
					string path;

					//	
					//First open the device for writing (command/response)
					//

					path = @"\\?\USB#Vid_04d8&Pid_ff7c#" + id + @"#{5354fa28-6d14-4e35-a1f5-75bb54e6030f}\MCHP_EP1";

					this.writeHandle = Win32NativeMethods.CreateFile
					(
						path,
						TwixClipDevice.GenericWrite,
						0,
						IntPtr.Zero,
						TwixClipDevice.OpenExisting,
						0,
						IntPtr.Zero
					);

					//
					//Then open the device again for reading (command/response+notifications)
					//

					this.readHandle = Win32NativeMethods.CreateFile
					(
						path,
						TwixClipDevice.GenericRead,
						0,
						IntPtr.Zero,
						TwixClipDevice.OpenExisting,
						0,
						IntPtr.Zero
					);

					// When no id succeeds, the last id's handles remain, and at least one of them
					// is invalid, so the device reads as absent.
					if (!this.writeHandle.IsInvalid && !this.readHandle.IsInvalid)
					{
						break;
					}

					// Closes the handle that opened, if any, before the next id replaces it.
					this.Dispose (true);
				}
			}
		}

		/// <summary>
		/// The handle check overrides the stored state, which starts as Unknown until two matching
		/// polls set it.
		/// </summary>
		public TelephoneLineState
		TelephoneLineState
		{
			get
			{
				if ((this.writeHandle == null) ||
					(this.readHandle == null) ||
					(this.writeHandle.IsInvalid) ||
					(this.readHandle.IsInvalid))
				{
					return TelephoneLineState.TwixClipAbsent;
				}

				return this.telephoneLineState;
			}
			private set
			{
				// A new value must be seen on two consecutive sets before it is accepted and the
				// change event fires; a single differing reading is only remembered, and a reading
				// equal to the current state forgets it.
				if (this.telephoneLineState != value)
				{
					if (this.pendingTelephoneLineState == value)
					{
						var oldState = this.telephoneLineState;
						this.telephoneLineState = value;
						this.OnTelephoneLineStateChanged (oldState, value);
					}
					else
					{
						this.pendingTelephoneLineState = value;
					}
				}
				else
				{
					this.pendingTelephoneLineState = value;
				}
			}
		}

		public TelephoneHookState
		TelephoneHookState
		{
			get
			{
				return this.telephoneHookState;
			}
			private set
			{
				if (this.telephoneHookState != value)
				{
					if (this.pendingTelephoneHookState == value)
					{
						var oldState = this.telephoneHookState;
						this.telephoneHookState = value;
						this.OnTelephoneHookStateChanged (oldState, value);
					}
					else
					{
						this.pendingTelephoneHookState = value;
					}
				}
				else
				{
					this.pendingTelephoneHookState = value;
				}
			}
		}

		public int
		LineLevel
		{
			get
			{
				return this.lineLevel;
			}
		}
		
		/// <summary>
		/// Dial sets this after sending the dial frame, and DisconnectAfterDial clears it. While it
		/// is set, Poll uses the holding thresholds and Dial refuses.
		/// </summary>
		public bool
		IsHoldingTheLine
		{
			get;
			set;
		}


		/// <summary>
		/// Bytes 2 to 10 of the info reply must equal V211,V210 exactly, or the device is marked
		/// failed. The failed flag is cleared only at the end, but ExecuteCommand throws while it
		/// is set, so a failed instance cannot be reset again.
		/// </summary>
		public void
		Reset()
		{
			byte[] infoBuffer = this.ExecuteCommand ("mA", 'm');
			string version = Encoding.ASCII.GetString (infoBuffer, 2, 9);

			if (version != "V211,V210")
			{
				this.failed = true;
				throw new IOException ("Unsupported TwixClip hardware version");
			}

			this.ExecuteCommand ("uK", 'u');
			this.ExecuteCommand ("xN", 'x');
			this.ExecuteCommand ("a",  'a');
			this.ExecuteCommand ("lF\x80", 'l');

			this.failed = false;
		}

		/// <summary>
		/// Example traces: level 5 gives Disconnected. When not holding, 20 gives OffHook, 100
		/// gives OnHook, and 200 gives OnHook plus Connected. While holding, 20 gives Connected
		/// plus OffHook. Levels outside every band, such as 8 to 16 or 40 to 80 when not holding,
		/// set nothing, and such polls also leave the pending values in place.
		/// </summary>
		public void
		Poll()
		{
			byte[] inputStatusBuffer = this.ExecuteCommand ("h", 'H');

			this.lineLevel = inputStatusBuffer[38];

			if (this.lineLevel < 8)
			{
				//	The line level is too low; we cannot communicate
				//	on this line.
				
				this.TelephoneLineState = TelephoneLineState.Disconnected;
			}
			else if (this.IsHoldingTheLine)
			{
				if (this.lineLevel > 35)
				{
					this.TelephoneLineState	= TelephoneLineState.Connected;
					this.TelephoneHookState	= TelephoneHookState.OnHook;
				}

				if ((this.lineLevel > 16) && (this.lineLevel < 28))
				{
					this.TelephoneLineState = TelephoneLineState.Connected;
					this.TelephoneHookState = TelephoneHookState.OffHook;
				}
			}
			else
			{
				if ((this.lineLevel > 16) && (this.lineLevel < 40))
				{
					this.TelephoneHookState = TelephoneHookState.OffHook;
				}

				if (this.lineLevel > 80)
				{
					this.TelephoneHookState = TelephoneHookState.OnHook;
				}

				if (this.lineLevel > 170)
				{
					this.TelephoneLineState = TelephoneLineState.Connected;
				}
			}

			//
			//Extract the number of the incoming caller
			//

			if (inputStatusBuffer[6] != '-')
			{
				// Reading starts at byte 6 and stops at the first non-digit, so digits in bytes 6
				// to 12 followed by '-' give a seven-digit caller. Any other non-digit at byte 6
				// gives an empty string. The event fires again on every poll whose byte 6 is not
				// '-'.
				string caller = TwixClipDevice.ExtractDigits (inputStatusBuffer, 6, 16);

				this.OnIncomingCall (caller);
			}
		}

		/// <summary>
		/// The first poll refreshes the states, but dialing still needs the debounced values to
		/// read OnHook and Connected already. The dial frame accepts any reply byte. A number
		/// longer than 37 characters makes the frame exceed 40 characters, so ExecuteCommand throws
		/// before anything is written.
		/// </summary>
		public bool
		Dial(string number)
		{
			if (this.IsHoldingTheLine)
			{
				return false;
			}

			this.Poll ();

			if ((this.TelephoneHookState == TelephoneHookState.OnHook) &&
				(this.TelephoneLineState == TelephoneLineState.Connected))
			{
				//	Initiate the connection by going off-hook.

				this.ExecuteCommand ("dä" + number + "Z", '*');
				this.IsHoldingTheLine = true;
				this.Poll ();

				this.OnDialed ();
				return true;
			}

			return false;
		}



		/// <summary>
		/// Does nothing unless the line is held. The closing poll lets the states follow the
		/// release.
		/// </summary>
		public void
		DisconnectAfterDial()
		{
			if (this.IsHoldingTheLine)
			{
				this.ExecuteCommand ("a", 'a');
				this.IsHoldingTheLine = false;
				this.Poll ();
			}
		}


		private static string
		ExtractDigits(byte[] data, int offset, int length)
		{
			var s = new StringBuilder ();

			for (int i = offset; i < offset + length; i++)
			{
				char ch = (char) data[i];

				if ((ch < '0') ||
					(ch > '9'))
				{
					break;
				}

				s.Append (ch);
			}

			return s.ToString ();
		}


		/// <summary>
		/// Each char is narrowed to one byte after padding with '-'. For example, "h" becomes 'h'
		/// followed by 39 dashes. A command over 40 characters throws from the string constructor
		/// because the pad count goes negative.
		/// </summary>
		private byte[]
		ExecuteCommand(string command, char expectedResult)
		{
			lock (this.exclusion)
			{
				if (this.failed)
				{
					throw new InvalidOperationException ("TwixClipDevice in failed state; reinitialize first");
				}

				byte[] commandBuffer = new byte[40];
				string commandText = command + new string ('-', 40 - command.Length);

				for (int i = 0; i < 40; i++)
				{
					commandBuffer[i] = (byte) commandText[i];
				}

				int length = 0;

				//
				//Send the command to TwixClip
				//

				if (Win32NativeMethods.WriteFile (this.writeHandle, commandBuffer, commandBuffer.Length, ref length, IntPtr.Zero) &&
					(length == 40))
				{
					//
					//Receive the response data from TwixClip
					//

					length = 0;

					byte[] responseBuffer = new byte[64];

					if (Win32NativeMethods.ReadFile (this.readHandle, responseBuffer, responseBuffer.Length, ref length, IntPtr.Zero))
					{
						byte[] data = new byte[length];

						System.Array.Copy (responseBuffer, data, length);

						// A wrong first byte throws without setting failed, so the device stays
						// usable. Passing '*' skips this check.
						if ((expectedResult != '*') &&
							(data[0] != expectedResult))
						{
							throw new IOException ("TwixClip protocol mismatch");
						}

						//
						//We return the response data to the caller
						//

						return data;
					}
					else
					{
						// After failed is set, every later ExecuteCommand call throws
						// InvalidOperationException.
						this.failed = true;
						throw new IOException ("USB ReadFile failed", Marshal.GetLastWin32Error ());
					}
				}
				else
				{
					//
					//Report the error that we failed to write the command on the USB device
					//

					this.failed = true;
					throw new IOException ("USB WriteFile failed", Marshal.GetLastWin32Error ());
				}
			}
		}
		

		#region IDisposable Members

		public void
		Dispose()
		{
			GC.SuppressFinalize (this);
			this.Dispose (true);
		}

		#endregion

		/// <summary>
		/// SetHandleAsInvalid stops the SafeFileHandle from releasing the already closed handle
		/// again. It also makes IsClosed true, so a second Dispose skips that handle.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (disposing)
			{
				if ((this.writeHandle != null) &&
					(!this.writeHandle.IsInvalid) &&
					(!this.writeHandle.IsClosed))
				{
					Win32NativeMethods.CloseHandle (this.writeHandle);
					this.writeHandle.SetHandleAsInvalid ();
				}

				if ((this.readHandle != null) &&
					(!this.readHandle.IsInvalid) &&
					(!this.readHandle.IsClosed))
				{
					Win32NativeMethods.CloseHandle (this.readHandle);
					this.readHandle.SetHandleAsInvalid ();
				}
			}
		}


		#region Event Handlers

		/// <summary>
		/// These run synchronously on whichever thread called Poll, either the manager's device
		/// thread or the auto-dialer timer thread.
		/// </summary>
		private void
		OnTelephoneLineStateChanged(TelephoneLineState oldState, TelephoneLineState newState)
		{
			if (this.TelephoneLineStateChanged != null)
			{
				this.TelephoneLineStateChanged (this, new EventArgs ());
			}
		}

		private void
		OnTelephoneHookStateChanged(TelephoneHookState oldState, TelephoneHookState newState)
		{
			if (this.TelephoneHookStateChanged != null)
			{
				this.TelephoneHookStateChanged (this, new EventArgs ());
			}
		}

		private void
		OnIncomingCall(string caller)
		{
			if (this.IncomingCall != null)
			{
				this.IncomingCall (this, new IncomingCallEventArgs (caller));
			}
		}

		private void
		OnDialed()
		{
			if (this.Dialed != null)
			{
				this.Dialed (this, new EventArgs ());
			}
		}

		#endregion

		#region Events

		public event EventHandler<IncomingCallEventArgs>	IncomingCall;

		public event EventHandler							TelephoneLineStateChanged;
		public event EventHandler							TelephoneHookStateChanged;

		public event EventHandler							Dialed;

		#endregion


		private const uint								GenericRead  = 0x80000000;
		private const uint								GenericWrite = 0x40000000;
		private const uint								OpenExisting = 3;

		private SafeFileHandle							writeHandle;
		private SafeFileHandle							readHandle;
		
		private bool									failed;

		private TelephoneLineState						telephoneLineState;
		/// <summary>
		/// A value seen once and not yet accepted; a matching second set promotes it, and a set
		/// equal to the current state overwrites it.
		/// </summary>
		private TelephoneLineState						pendingTelephoneLineState;

		private TelephoneHookState						telephoneHookState;
		private TelephoneHookState						pendingTelephoneHookState;

		private int										lineLevel;

		private readonly object							exclusion = new object ();
	}
}
