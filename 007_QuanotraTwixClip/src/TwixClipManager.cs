/*
 * Owns a background thread that repeatedly opens, resets and polls a TwixClipDevice, replacing it
 * after any exception, and copies its states into volatile fields. Dial, HangUp and AutoDial only
 * store a request in dialNumber, which the thread takes and clears on its next pass. Events are
 * re-raised through the thread pool, and they are marshalled onto the Owner form's thread when one
 * is set. An AutoDialer hangs up an auto-dialed call after about ten seconds, or as soon as the
 * hook goes off.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;

namespace Quanotra.TwixClip
{
	/// <summary>
	/// The <c>TwixClipManager</c> class manages all the communication with the TwixClip
	/// device, which is supposed to be plugged into a free USB slot.
	/// </summary>
	public
	sealed class TwixClipManager : System.IDisposable, ITwixClipManager
	{
		/// <summary>
		/// Any running process named TWIXCLIP is terminated first, and kill failures are ignored.
		/// </summary>
		public TwixClipManager()
		{
			TwixClipManager.KillTwixClipExe ();

			this.deviceThread = new System.Threading.Thread (new ThreadStart (this.TwixClipDeviceThread));

			this.deviceThread.Name		  = "TwixClipDeviceThread";
			this.deviceThread.Priority    = ThreadPriority.AboveNormal;
			this.deviceThread.Start ();
		}

		private static void
		KillTwixClipExe()
		{
			foreach (Process process in Process.GetProcessesByName ("TWIXCLIP"))
			{
				try
				{
					process.Kill ();
				}
				catch
				{
				}
			}
		}

		public Form
		Owner
		{
			get;
			set;
		}
		

		public TelephoneLineState
		TelephoneLineState
		{
			get
			{
				return this.telephoneLineState;
			}
		}

		public TelephoneHookState
		TelephoneHookState
		{
			get
			{
				return this.telephoneHookState;
			}
		}
		
		
		/// <summary>
		/// The request runs on the thread's next pass, within about 250 ms. The string "!" is
		/// reserved for hanging up, so it cannot be dialed.
		/// </summary>
		public void Dial(string number)
		{
			this.dialNumber  = number;
			this.autoDialing = false;
		}

		public void HangUp()
		{
			this.dialNumber  = "!";
		}

		/// <summary>
		/// The flag is written before the number, so when the thread reads the number it also sees
		/// autoDialing set.
		/// </summary>
		public void AutoDial(string number)
		{
			this.autoDialing = true;
			this.dialNumber  = number;
		}


		#region IDisposable Members

		/// <summary>
		/// Disposes the communication thread (must be invoked to free the thread and its resources)
		/// <rpara>After this method returns, it is no longer possible to send or receive notifications.</rpara>
		/// </summary>
		public void Dispose()
		{
			// Waits at most 5 s for the thread to finish; the thread disposes its own device when
			// it exits.
			if (this.deviceThread != null)
			{
				this.abortThread = true;
				this.deviceThread.Join (5000);
				this.deviceThread = null;

				lock (this.exclusion)
				{
					if (this.autoDialer != null)
					{
						this.autoDialer.Dispose ();
						this.autoDialer = null;
					}
				}
			}
		}

		#endregion


		/// <summary>
		/// Apart from the first pass, each pass sleeps 250 ms, and the absent branch adds 4750 ms,
		/// so a missing device is retried every 5 s. A device that has gone absent is reported only
		/// once.
		/// </summary>
		private void TwixClipDeviceThread()
		{
			TwixClipDevice device = null;
			bool initialSequence = true;

			while (this.abortThread == false)
			{
				if (initialSequence)
				{
					initialSequence = false;
				}
				else
				{
					Thread.Sleep (250);
				}

				try
				{
					if (device == null)
					{
						device = new TwixClipDevice ();

						if (device.TelephoneLineState == TelephoneLineState.TwixClipAbsent)
						{
							device.Dispose ();
							device = null;

							if (this.telephoneLineState != TelephoneLineState.TwixClipAbsent)
							{
								this.OnTelephoneLineStateChanged (TelephoneLineState.TwixClipAbsent);
							}

							Thread.Sleep (4750);
							continue;
						}

						device.Reset ();

						// Each handler reads the captured device variable when it runs, then
						// forwards the state into the manager's fields and events.
						device.TelephoneLineStateChanged	+= (sender, e) => this.OnTelephoneLineStateChanged  (device.TelephoneLineState);
						device.TelephoneHookStateChanged	+= (sender, e) => this.OnTelephoneHookStateChanged   (device.TelephoneHookState);
						device.IncomingCall					+= (sender, e) => this.OnIncomingCall                (e.Caller);
						device.Dialed						+= (sender, e) => this.OnDialed                      ();
					}

					device.Poll ();

					// After a reconnect, the manager's absent state is replaced by the device's
					// state; before two matching polls, that state is Unknown.
					if (this.telephoneLineState == TelephoneLineState.TwixClipAbsent)
					{
						this.OnTelephoneLineStateChanged (device.TelephoneLineState);
					}

					// Reading and then nulling the field takes each request once. A request stored
					// between those two steps is lost.
					string number = this.dialNumber;

					if (number != null)
					{
						this.dialNumber = null;

						if (number == "!")
						{
							device.DisconnectAfterDial ();
							
							lock (this.exclusion)
							{
								if (this.autoDialer != null)
								{
									this.autoDialer.Dispose ();
									this.autoDialer = null;
								}
							}
						}
						else
						{
							if (device.IsHoldingTheLine)
							{
								//	We are connecting to one number and we  want  to connect
								//	to another. We must disconnect before starting a new dial
								//	operation, otherwise the device will get stuck and become
								//	unresponsive:

								device.DisconnectAfterDial ();
								Thread.Sleep (500);
							}

							if (this.autoDialing)
							{
								this.autoDialing = false;

								lock (this.exclusion)
								{
									if (this.autoDialer != null)
									{
										this.autoDialer.Dispose ();
										this.autoDialer = null;
									}

									// The dialer is bound to this device, and its timer starts
									// only when Dialed fires, so a refused dial leaves it idle
									// until the next hang-up or replacement.
									this.autoDialer = new AutoDialer (this, device);
								}
							}
							
							device.Dial (number);
						}
					}
				}
				catch (System.Exception)
				{
					// Any failure drops the device, and the next pass builds a new one. Absent is
					// reported only if the state was not already absent.
					if (device != null)
					{
						device.Dispose ();
						device = null;
					}

					if (this.telephoneLineState != TelephoneLineState.TwixClipAbsent)
					{
						this.OnTelephoneLineStateChanged (TelephoneLineState.TwixClipAbsent);
					}
				}
			}

			if (device != null)
			{
				device.Dispose ();
				device = null;
			}
		}

		/// <summary>
		/// Owner is read once per call. Each event runs on a pool thread, or on the form's thread
		/// through a blocking Invoke, so two events queued back to back may run in either order.
		/// </summary>
		private void AsyncInvokeAction(System.Action action)
		{
			Form form = this.Owner;

			ThreadPool.QueueUserWorkItem
			(
				e =>
				{
					if (form == null)
					{
						action ();
					}
					else
					{
						if (form.InvokeRequired)
						{
							form.Invoke (action);
						}
						else
						{
							action ();
						}
					}
				}
			);
		}


		#region Event Handlers

		private void	OnIncomingCall(string caller)
		{
			var handler = this.IncomingCall;

			if (handler != null)
			{
				this.AsyncInvokeAction (() => handler (this, new IncomingCallEventArgs (caller)));
			}
		}

		private void	OnTelephoneLineStateChanged(TelephoneLineState state)
		{
			// The field is updated before queuing, so a handler sees this state or a later one.
			this.telephoneLineState = state;

			var handler = this.TelephoneLineStateChanged;

			if (handler != null)
			{
				this.AsyncInvokeAction (() => handler (this, new EventArgs ()));
			}
		}

		private void	OnTelephoneHookStateChanged(TelephoneHookState state)
		{
			this.telephoneHookState = state;

			var handler = this.TelephoneHookStateChanged;

			if (handler != null)
			{
				this.AsyncInvokeAction (() => handler (this, new EventArgs ()));
			}

			// The field is copied to a local so that a concurrent reset to null cannot fail the
			// call. Any OffHook report ends an auto-dialed call.
			var dialer = this.autoDialer;

			if (dialer != null)
			{
				dialer.NotifyHookChange (state);
			}
		}

		private void	OnDialed()
		{
			var handler = this.Dialed;

			if (handler != null)
			{
				this.AsyncInvokeAction (() => handler (this, new EventArgs ()));
			}

			var dialer = this.autoDialer;

			if (dialer != null)
			{
				dialer.StartTimer ();
			}
		}

		#endregion

		#region Events

		public event EventHandler<IncomingCallEventArgs>	IncomingCall;

		public event EventHandler							TelephoneLineStateChanged;
		public event EventHandler							TelephoneHookStateChanged;

		public event EventHandler							Dialed;

		#endregion

		#region Private AutoDialer class

		/// <summary>
		/// The timer is created stopped. At 500 ms per tick, the twentieth tick comes 20 × 500 =
		/// 10000 ms after StartTimer.
		/// </summary>
		private sealed class AutoDialer : System.IDisposable
		{
			public AutoDialer(TwixClipManager manager, TwixClipDevice device)
			{
				this.timer   = new System.Threading.Timer (this.Tick, null, Timeout.Infinite, Timeout.Infinite);
				this.manager = manager;
				this.device  = device;
			}

			public void StartTimer()
			{
				// Restarting also zeroes the count, so each Dialed event begins a fresh ten-second
				// window.
				this.timer.Change (500, 500);
				this.tickCount = 0;
			}

			public void NotifyHookChange(TelephoneHookState state)
			{
				if (state == TelephoneHookState.OffHook)
				{
					this.HangUpAndDispose ();
				}
			}

			private void Tick(object state)
			{
				this.tickCount++;

				if (this.tickCount == 20)
				{
					this.HangUpAndDispose ();
				}
			}

			/// <summary>
			/// Runs on the timer or the device thread; the lock and the identity check make sure
			/// only the manager's current dialer reference is cleared. A device that failed or was
			/// disposed meanwhile is not hung up here; that is left to the device thread.
			/// </summary>
			private void HangUpAndDispose()
			{
				try
				{
					this.device.DisconnectAfterDial ();
				}
				catch (System.Exception)
				{
				}
				lock (this.manager.exclusion)
				{
					if (this.manager.autoDialer == this)
					{
						this.manager.autoDialer = null;
					}
				}
				this.Dispose ();
			}

			public void Dispose()
			{
				this.timer.Dispose ();
			}

			readonly System.Threading.Timer	timer;

			readonly TwixClipManager	manager;
			readonly TwixClipDevice		device;

			int							tickCount;
		}

		#endregion


		private Thread							deviceThread;
		private volatile bool					abortThread = false;

		private volatile TelephoneLineState		telephoneLineState = TelephoneLineState.Unknown;
		private volatile TelephoneHookState		telephoneHookState = TelephoneHookState.Unknown;

		/// <summary>
		/// Null means no pending request, and "!" means hang up.
		/// </summary>
		private volatile string					dialNumber;
		private volatile bool					autoDialing;

		private AutoDialer						autoDialer;

		private readonly object					exclusion = new object ();
	}
}
