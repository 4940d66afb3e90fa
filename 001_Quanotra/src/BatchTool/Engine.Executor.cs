/*
 * Implements the script verbs of the batch interpreter. The engine finds the public methods of
 * Executor by name through reflection and calls the one whose parameter count matches the
 * comma-separated arguments, so each public method is a verb and overloads are picked by argument
 * count. Arguments arrive as strings after variable substitution. Verbs that produce a value write
 * it back into a script variable through the engine's SetVariable. The verbs cover message boxes,
 * console input and output, running scripts and macros on the current or a new thread, named
 * locks, a version check, and starting processes, which are recorded through UpdateProcess.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Collections.Generic;
using System.Threading;
using Microsoft.Win32.SafeHandles;
using System.Text;
using System.Windows.Forms;
using System.Net;
using System.Diagnostics.Eventing.Reader;
using System.Globalization;
using System.Xml.Linq;
using Quanotra.Common.Support;
using Quanotra.Messaging;
using Quanotra.Mail;
using Microsoft.Win32;

using System.Runtime.InteropServices;

using System.Diagnostics.Eventing;
using System.Windows.Forms.VisualStyles;

namespace Quanotra.BatchTool
{
	partial class Engine
	{
		public partial class Executor
		{
			/// <summary>
			/// Every verb acts on this engine. A child engine built for a parallel thread gets its
			/// own Executor from the Engine constructor, so verbs running on that thread touch the
			/// child's variables.
			/// </summary>
			public Executor(Engine engine)
			{
				this.engine = engine;
			}

			#region Window

			/// <summary>
			/// Stores the main window handle of ParentProcess in the static OwnerWindow, which the
			/// message box verbs below pass as the dialog owner. Because it is static, it applies
			/// to every engine and thread.
			/// </summary>
			public void InheritOwnerWindow()
			{
				Engine.OwnerWindow = ParentProcess.MainWindowHandle;
			}

			/// <summary>
			/// The icon text must be a MessageBoxIcon member name, such as "Warning". Enum.Parse
			/// throws ArgumentException for any other text before a dialog appears.
			/// </summary>
			public void MessageBoxOk(string text, string caption, string icon)
			{
				MessageBoxIcon icn = (MessageBoxIcon) Enum.Parse (typeof (MessageBoxIcon), icon);
				MessageBox.Show (Engine.OwnerWindow, text, caption, MessageBoxButtons.OK, icn);
			}

			/// <summary>
			/// Stores the pressed button's DialogResult name, "OK" or "Cancel", in the named
			/// variable so later lines can compare it.
			/// </summary>
			public void MessageBoxOkCancel(string text, string caption, string icon, string variable)
			{
				MessageBoxIcon icn         = (MessageBoxIcon) Enum.Parse (typeof (MessageBoxIcon), icon);
				DialogResult   result      = MessageBox.Show (Engine.OwnerWindow, text, caption, MessageBoxButtons.OKCancel, icn);
				
				this.engine.SetVariable (variable, result.ToString ());
			}
			
			/// <summary>
			/// Like MessageBoxOkCancel, but stores "Yes" or "No".
			/// </summary>
			public void MessageBoxYesNo(string text, string caption, string icon, string variable)
			{
				MessageBoxIcon icn         = (MessageBoxIcon) Enum.Parse (typeof (MessageBoxIcon), icon);
				DialogResult   result      = MessageBox.Show (Engine.OwnerWindow, text, caption, MessageBoxButtons.YesNo, icn);
				
				this.engine.SetVariable (variable, result.ToString ());
			}

			#endregion

			#region Console control
			public void Echo(string args)
			{
				Console.WriteLine (args);
			}
			public void Echo()
			{
				Console.WriteLine ();
			}
			/// <summary>
			/// Sets the console foreground color using the color name; example : "red", "white"
			/// </summary>
			/// <param name="colorName"></param>
			public void EchoSetForegroundColor(string colorName)
			{
				Console.ForegroundColor = (ConsoleColor)Enum.Parse (typeof (ConsoleColor), colorName);
			}
			/// <summary>
			/// Sets the console background color using the color name; example : "red", "white"
			/// </summary>
			/// <param name="colorName"></param>
			public void EchoSetBackgroundColor(string colorName)
			{
				Console.BackgroundColor = (ConsoleColor)Enum.Parse (typeof (ConsoleColor), colorName);
			}
			/// <summary>
			/// Resets the console colors
			/// </summary>
			public void EchoResetColors()
			{
				Console.ResetColor();
			}
			/// <summary>
			/// Sets the title of the console window
			/// </summary>
			/// <param name="title"></param>
			public void EchoSetTitle(string title)
			{
				Console.Title = title;
			}
			/// <summary>
			/// Sets the console output to UTF-8.
			/// </summary>
			public void EchoSetUTF8()
			{
				// Output becomes UTF-8, while input uses the code page passed to GetEncoding. Text
				// typed for ReadLine is therefore decoded with that code page, not UTF-8.
				Console.OutputEncoding = Encoding.UTF8;
				Console.InputEncoding = Encoding.GetEncoding (1252);
			}
			public void ReadLine(string variable)
			{
				// The console window may be hidden, so it is shown before Console.ReadLine blocks
				// this thread. At end of input ReadLine returns null, and null is stored.
				this.ShowConsoleWindow();

				this.engine.SetVariable (variable, Console.ReadLine());
			}

			#endregion
			#region Call


			public void Call(string name)
			{
				// Runs the script synchronously on this engine, sharing its variables and macros.
				// It returns after that script, and any script it switches to with SwitchTo, has
				// finished.
				this.engine.ExecuteBatchFile (name);
			}

			public void ParallelCall(string threadName, string scriptPath)
			{
				// The script runs on a new thread with a child engine, so the caller continues at
				// once. ParallelJoin waits for it.
				this.ParallelAction (threadName, (Engine e) => e.ExecuteBatchFile (scriptPath));
			}

			public void ParallelExecuteMacro(string threadName, string macroName)
			{
				Macro macro;

				// The macro is looked up on the calling engine before the thread starts. The child
				// engine also receives a copy of the macro table.
				if (this.engine.macros.TryGetValue (macroName, out macro))
				{
					this.ParallelAction (threadName, (Engine e) => e.ExecuteMacro (macro));
				}
				else
				{
					throw new ArgumentException (string.Format ("{0} is not a macro", macroName));
				}
			}

			private void ParallelAction(string threadName, Action<Engine> action)
			{
				// The child copies the local variables and macros, shares the parent's shared:
				// dictionary, and clones the context chain. Errors on the thread therefore also
				// list the calling lines.
				var parallelEngine = new Engine (this.engine);

				// ThreadName is set only in the child. DisplayExceptionInformation reads it to tag
				// error lines with the thread.
				parallelEngine.SetVariable ("ThreadName", threadName);

				// Child engines have no thread list of their own, so every parallel thread,
				// however deeply nested, is tracked in the root engine's list that ParallelJoin
				// drains.
				var runningThreads = this.engine.GetRootEngine ().runningThreads;

				var thread = new System.Threading.Thread ((parameter) =>
				{
					try
					{
						action (parallelEngine);
					}
					catch (Exception ex)
					{
						// Attaches the child engine and thread name to the failure, so
						// FindThrowingEngine can report the child's context. Thrown on a worker
						// thread, it reaches the AppDomain handler set in Main, which exits with
						// code 1.
						throw new RethrowException (ex, parallelEngine, threadName);
					}
					finally
					{
						// Removing under the list's lock keeps it consistent with ParallelJoin,
						// which may already have taken this thread out. In that case List.Remove
						// just returns false.
						lock (runningThreads)
						{
							runningThreads.Remove (Thread.CurrentThread);
						}
					}
				});
				
				thread.Name = threadName;

				// The thread is added before Start, so a ParallelJoin issued right after this call
				// cannot miss a thread that is still starting.
				lock (runningThreads)
				{
					runningThreads.Add (thread);
				}

				thread.Start (parallelEngine);
			}

			public void ParallelJoin()
			{
				var rootEngine = this.engine.GetRootEngine ();

				// Only the root engine waits; on a child engine this verb does nothing.
				if (rootEngine == this.engine)
				{
					var threads = rootEngine.runningThreads;
					
					while (true)
					{
						Thread t;

						lock (threads)
						{
							if (threads.Count == 0)
							{
								break;
							}

							// Each thread is taken out under the lock but joined outside it, so
							// finishing threads can still lock the list to remove themselves.
							// Looping until the list is empty also waits for threads started
							// during the join.
							t = threads[0];
							threads.RemoveAt (0);
						}

						t.Join ();
					}
				}
			}

			public void VersionTest(string expectedVersion, string variable)
			{
				// FullName has the form "Name, Version=a.b.c.d, ...". The second comma-separated
				// part, split at '=', yields the "a.b.c.d" text.
				var version  = typeof (Engine).Assembly.FullName.Split (new char[] { ','})[1].Split (new char[] { '='})[1];

				var v_cur = version.Split ('.').Select (x => int.Parse (x, CultureInfo.InvariantCulture)).ToArray ();
				var v_exp = expectedVersion.Split ('.').Select (x => int.Parse (x, CultureInfo.InvariantCulture)).ToArray ();

				string result = "=";

				for (int i = 0; (i < v_exp.Length) && (i < 4); i++)
				{
					if (v_cur[i] < v_exp[i])
					{
						result = "<";
						break;
					}
					if (v_cur[i] > v_exp[i])
					{
						result = ">";
						break;
					}
				}

				this.engine.SetVariable (variable, result);
			}

			/// <summary>
			/// Named locks live in the root engine, so a name entered on one thread blocks that
			/// name on every other thread. They are Monitor-based: entries nest on one thread, and
			/// LockExit must run on the thread that entered.
			/// </summary>
			public void LockEnter(string lockName)
			{
				this.engine.LockEnter (lockName);
			}

			public void LockExit(string lockName)
			{
				this.engine.LockExit (lockName);
			}


			public void SwitchTo(string name)
			{
				// Setting exitMacros to 1 stops the innermost running line loop after this line.
				// ExecuteBatchFile then finds switchToBatch set and loads that file in place of
				// the current one.
				this.engine.switchToBatch = name;
				this.engine.exitMacros = 1;
			}

			public void ExecuteMacro(string name)
			{
				Macro macro;

				if (this.engine.macros.TryGetValue (name, out macro))
				{
					this.engine.ExecuteMacro (macro);
				}
				else
				{
					throw new ArgumentException (string.Format ("{0} is not a macro", name));
				}
			}

			public void DefineMacro(string name)
			{
				// Reaching a DefineMacro line while running ends the current line loop, so a
				// script's main lines must come before its macros. Macro bodies are collected by
				// ParseMacros and run only through ExecuteMacro, which starts after this header
				// line.
				this.engine.exitMacros = 1;
			}

			public void ExitMacro()
			{
				// Leaves the loop running the current macro or script after this line, one level
				// only.
				this.engine.exitMacros = 1;
			}


			#endregion


			#region Processes

			public void Start(string name, string args)
			{
				// Null or empty arguments fall back to the one-argument Start, which applies the
				// extension-specific handling below.
				if (string.IsNullOrEmpty (args))
				{
					this.Start (name);
				}
				else
				{
					var process = Process.Start (name, args);
					this.engine.UpdateProcess (process);
				}
			}

			public void Start(string name)
			{
				Process process = null;

				var path = name.ToLowerInvariant ();

				// Applies only to files ending in .heidi or .ticket. If the sysnative folder
				// exists, which Windows exposes only to 32-bit processes on 64-bit systems, the
				// file is opened through the 64-bit cmd.exe with /C. An error during the check
				// just keeps the normal Process.Start path.
				if (path.EndsWith (".heidi") || path.EndsWith (".ticket"))
				{
					var isOs64Bit = false;
					var cmdExeWin64 = Path.Combine (Environment.GetEnvironmentVariable ("windir") ?? "", "sysnative\\cmd.exe");
					try
					{
						if (File.Exists (cmdExeWin64))
						{
							isOs64Bit = true;
						}
					}
					catch
					{
					}

					if (isOs64Bit)
					{
						Trace.WriteLine ("Using 64-bit trick to start " + name);
						process = Process.Start (cmdExeWin64, "/C " + "\"" + name + "\"");
					}
				}

				if (process == null)
				{
					process = Process.Start (name);
				}

				this.engine.UpdateProcess (process);
			}

			public void StartAndWaitForExit(string name, string args, string max_wait)
			{
				var wait       = double.Parse (max_wait, CultureInfo.InvariantCulture);
				// max_wait is in seconds, and any negative value becomes -1, which WaitForExit
				// treats as no limit. Example: "2.5" gives 2500 ms.
				var wait_ms    = wait < 0 ? -1 : (int)(wait * 1000);
				var process    = Process.Start (name, args);
				this.engine.UpdateProcess (process);
				if (process.WaitForExit (wait_ms))
				{
					this.engine.SetVariable ("Result", "1");		// 1:  OK, timeout did not occur
				}
				else
				{
					this.engine.SetVariable ("Result", "0");		// 0:  bad, timeout occurred
				}
			}

			public void Start(string name, string args, string processId)
			{
				var process = Process.Start (name, args);
				this.engine.UpdateProcess (process);
				// The process Id is stored as invariant digits in the named variable.
				this.engine.SetVariable (processId, process.Id.ToString (CultureInfo.InvariantCulture));
			}
			#endregion

			public void CurrentDateTime()
			{
				GenerateDateTime (DateTime.Now);
			}

			public void CurrentDateTime(string date)
			{
				var now = DateTime.Now;
				
				GenerateDateTime (now);

				// The instant already passed to GenerateDateTime is also stored in the named
				// variable as local time, so both values match.
				this.engine.SetVariable (date, now.ToString ("yyyy-MM-dd HH:mm:ss"));
			}

			public void CurrentDateTimeUTC()
			{
				GenerateDateTime (DateTime.UtcNow);
			}

			[DllImport ("user32.dll")] static extern int ShowWindow(IntPtr handle, int show_state);		// The DLL import statement for ShowWindow
			[DllImport ("kernel32.dll")] public static extern IntPtr GetConsoleWindow();
			[DllImport ("user32.dll")] static extern int SetWindowPos(IntPtr handle, IntPtr hwndInsertAfter, int x, int y, int cx, int cy, int wFlags);

			private const int SWP_NOSIZE        = 0x0001;
			private const int SW_SHOWMINIMIZED  = 2;
			private const int SW_SHOWNORMAL     = 1;		// Show Normal
			private const int SW_HIDE           = 0;		// Hide window (set visible false)

			/// <summary>
			/// Shows the console window. The entry points exist on Windows only; elsewhere there
			/// is nothing to show, and the call does nothing.
			/// </summary>
			internal static void NativeShowConsoleWindow()
			{
				try
				{
					ShowWindow (GetConsoleWindow (), SW_SHOWNORMAL);
				}
				catch (DllNotFoundException)
				{
				}
				catch (EntryPointNotFoundException)
				{
				}
			}

			private void ShowConsoleWindow()
			{
				Executor.NativeShowConsoleWindow ();
			}

			[DllImport ("kernel32.dll")]
			private static extern int DeviceIoControl(
				SafeFileHandle hDevice, int dwIoControlCode,
				ref short				lpInBuffer,
				int						nInBufferSize,
				IntPtr					lpOutBuffer,
				int						nOutBufferSize,
				ref int					lpBytesReturned,
				IntPtr					lpOverlapped);

			private Quanotra.Messaging.MessageBus							bus;
			private Dictionary<string, Quanotra.Messaging.Message>			busMessages;
			private MapiMailMessage 										mapi;
			private Quanotra.Vix.VirtualMachine 							vix;
			private MicrosoftOffice.Word 									msWord;
			/// <summary>
			/// The engine whose variables, macros and context every verb reads and changes. It is
			/// set once by the constructor.
			/// </summary>
			private Engine													engine;
			private Quanotra.Mail.Mail										smtp;
			private string													netFtpRoot;

			private string 												googleApiKey;
			private NetworkCredential 										ftpCredentials;
			private string													ftpServer;
			private List<string>											ftpDir;
			private Printer												printer;
		}
	}
}
