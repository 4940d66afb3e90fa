/*
 * Runs line-based scripts. Main turns the command-line arguments into variables %0, %1 and so on,
 * then runs the script named by the first argument. Each line is split into a verb and
 * comma-separated arguments, brace expressions are replaced with variable values, and ExecuteVerb
 * calls the matching public Executor method through reflection, with optional retries. A chain of
 * Context frames, pushed for each script file and macro and popped on normal return, records file,
 * line and macro so an error can be reported with its whole call stack. Engines for parallel
 * threads copy the parent's locals and macros but share its shared: variables, while the root
 * engine holds the thread list and named locks.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates; 
using System.Reflection;
using System.Xml;

using Quanotra.Messaging;
using Quanotra.Mail;

namespace Quanotra.BatchTool
{
	partial class Engine
	{
		/// <summary>
		/// One frame of the call stack: the file name, its lines, the next line index and, for
		/// macro frames, the Macro. Caller links to the frame below.
		/// </summary>
		public class Context
		{
			public Context(Engine engine, string file_name, Context caller, string[] lines, int lineNumber = 0)
			{
				this.engine = engine;
				this.fileName = file_name;
				this.caller = caller;
				this.lines = lines;
				this.lineNumber = lineNumber;
			}

			
			public string							FileName
			{
				get
				{
					return this.fileName;
				}
			}

			
			public Context							Caller
			{
				get
				{
					return this.caller;
				}
			}
			
			
			public Engine							Engine
			{
				get
				{
					return this.engine;
				}
			}
			
			
			public int								LineNumber
			{
				get
				{
					return this.lineNumber;
				}
				set
				{
					this.lineNumber = value;
				}
			}
			
			
			public Macro							Macro
			{
				get;
				set;
			}
			
			
			public int CallDepth
			{
				get
				{
					// Counts the frames below this one; the outermost frame has depth 0.
					return this.Caller == null ? 0 : (1 + this.caller.CallDepth);
				}
			}

			public string[]							Lines
			{
				get
				{
					return this.lines;
				}
			}


			/// <summary>
			/// Copies the whole caller chain, so a child engine can advance its own line numbers
			/// without moving the parent's. The lines array and the Macro are shared, not copied.
			/// </summary>
			public static Context Clone(Context context)
			{
				if (context == null)
				{
					return null;
				}

				return new Context(context.engine, context.fileName, Clone(context.caller), context.lines, context.lineNumber) { Macro = context.Macro };
			}


			private readonly Engine engine;
			private readonly string fileName;
			private int lineNumber;
			private readonly Context caller;
			
			private readonly string[] lines;
		}

		[STAThread]
		static void Main(string[] args)
		{
			var engine = new Engine ();

			
			// Exceptions thrown on parallel threads end here: the error and its call stack are
			// printed, then the process exits with code 1.
			AppDomain.CurrentDomain.UnhandledException += delegate(object sender, UnhandledExceptionEventArgs e)
			{
				engine.DisplayExceptionInformation (e.ExceptionObject as Exception);
				Environment.Exit (1);
		
			};
			
			// With CatchException mode set below, exceptions in Windows Forms event handling are
			// reported here and execution continues.
			System.Windows.Forms.Application.ThreadException += delegate(object sender, System.Threading.ThreadExceptionEventArgs e)
			{
				engine.DisplayExceptionInformation (e.Exception);
			};
			
			System.Windows.Forms.Application.SetUnhandledExceptionMode (System.Windows.Forms.UnhandledExceptionMode.CatchException);

			engine.isTraceEnabled = true;

			// Version is the a.b.c.d text from the assembly full name, parsed the same way
			// VersionTest parses it.
			engine.localVariables ["Version"] = typeof (Engine).Assembly.FullName.Split (new char[] { ','})[1].Split (new char[] { '='})[1];

			try
			{
				if (args.Length > 0)
				{
					string batchName = args[0];

					// Arguments are shifted by one, so %1 is the script path itself and script
					// arguments start at %2. Example: BatchTool.exe run.txt a b gives %1 =
					// run.txt, %2 = a, %3 = b.
					engine.localVariables["%0"] = "BatchTool.exe";
					for (int i = 0; i < args.Length; i++)
					{
						engine.localVariables[string.Format("%{0}", i + 1)] = args[i];
					}
					engine.ExecuteBatchFile (batchName);
				}
			}
			catch (ExitException)
			{
				// ExitException ends the run early with exit code 0, after temporary files are
				// deleted.
				Console.WriteLine ("Exited.");
				engine.CleanUp ();
				Environment.Exit (0);
			}
			catch (Exception ex)
			{
				// Other errors are reported, and Main then returns after CleanUp.
				engine.DisplayExceptionInformation (ex);
			}
			
			engine.CleanUp ();
		}

		/// <summary>
		/// Walks to the innermost exception. If that is a RethrowException from a parallel thread,
		/// its engine and source exception are used, so the report shows the thread's context
		/// instead of this engine's.
		/// </summary>
		private Tuple<Engine, Exception> FindThrowingEngine(Exception ex)
		{
			while (ex.InnerException != null)
			{
				ex = ex.InnerException;
			}

			Engine engine = this;

			if (ex is RethrowException)
			{
				var re = (RethrowException) ex;
				engine = re.Engine;
				ex = re.SourceException;
			}

			return Tuple.Create(engine, ex);
		}

		private void DisplayExceptionInformation(Exception ex)
		{
			Executor.NativeShowConsoleWindow ();
			
			var info = this.FindThrowingEngine(ex);
			var engine = info.Item1;
			ex = info.Item2;

			Executor.NativeShowConsoleWindow();

			System.Diagnostics.Trace.WriteLine (string.Format ("Error: {0}", ex.Message));
			Console.Error.WriteLine ("Error: {0}", ex.Message);

			var context = engine.context;
			var prefix = "in";

			while (context != null)
			{
				engine = context.Engine;

				int lineNumber = context.LineNumber;
				string macro = "";
				
				
				if (context.Macro != null)
				{
					lineNumber += context.Macro.StartLine;
					macro = string.Format (" in macro {0}", context.Macro.Name);
				}
				
				var threadName = engine.GetVariable ("ThreadName");
				if (!string.IsNullOrEmpty (threadName))
				{
					macro = macro + ", thread " + threadName;
				}

				Console.Error.WriteLine (" {2} {0}, line {1}{3}", context.FileName, lineNumber, prefix, macro);
				
				context = context.Caller;
				prefix = "called from";
			}

			string onExceptionWait;

			// After the loop, engine refers to the outermost frame's engine, so OnErrorWait and
			// OnErrorMessageBox are read from its locals. A nonempty OnErrorWait is substituted,
			// printed, and followed by a wait for Enter.
			if (engine.localVariables.ContainsKey ("OnErrorWait"))
			{
				onExceptionWait = engine.localVariables["OnErrorWait"];

				if (!string.IsNullOrEmpty (onExceptionWait))
				{
					onExceptionWait = engine.SubstVariables (onExceptionWait);
					Console.WriteLine (onExceptionWait);
					Console.ReadLine ();
				}
			}


			string message;
			string caption = null;

			if (engine.localVariables.ContainsKey ("OnErrorMessageBox"))
			{
				message = engine.localVariables["OnErrorMessageBox"];

				// %0 in the message text stands for the exception message and is replaced before
				// variable substitution runs; its braces are doubled, so substitution keeps them.
				if (message.Contains ("%0"))
				{
					message = message.Replace ("%0", ex.Message.Replace ("{", "{{").Replace ("}", "}}"));
				}

				// A missing caption stays null and becomes "Batch Tool". An empty message shows no
				// box.
				engine.localVariables.TryGetValue ("OnErrorMessageBoxCaption", out caption);

				if (message.Length > 0)
				{
					if (caption == null)
					{
						caption = "Batch Tool";
					}

					message = engine.SubstVariables (message);
					caption = engine.SubstVariables (caption);
					
					MessageBox.Show (message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}

		}

		/// <summary>
		/// Every engine starts with one Executor bound to itself. The variables named backslash-n
		/// and backslash-t let scripts write {\n} for CRLF and {\t} for a tab.
		/// </summary>
		public Engine()
		{
			this.tempFiles = new List<string> ();

			this.localVariables    = new Dictionary<string, string> ();
			this.sharedVariables   = new Dictionary<string, string> ();
			this.globalLocks       = new Dictionary<string, object> ();
			this.macros            = new Dictionary<string, Macro> ();
			this.executors         = new List<Executor> ()
			{
				new Executor (this),
			};
			this.processes         = new List<Process> ();
			this.runningThreads    = new List<Thread> ();

			this.dictionaries      = new Dictionary<string, Dictionary<string, string>> ();

			this.localVariables["\\n"] = "\r\n";
			this.localVariables["\\t"] = "\t";
		}


		public Engine(Engine parentEngine) : this ()
		{
			// This is the same dictionary object, not a copy, so shared: writes from any thread
			// are seen by every engine in the tree, each locking on it.
			this.sharedVariables = parentEngine.sharedVariables;

			this.parentEngine = parentEngine;
			// A null list marks a child engine; thread tracking goes through GetRootEngine
			// instead.
			this.runningThreads = null;
			this.context = Context.Clone (parentEngine.context);

			// Locals and macros are snapshots taken under the parent's locals lock. Later changes
			// on either side are not seen by the other.
			lock (parentEngine.localVariables)
			{
				foreach (var kv in parentEngine.localVariables)
				{
					this.localVariables[kv.Key] = kv.Value;
				}

				foreach (var kv in parentEngine.macros)
				{
					this.macros[kv.Key] = kv.Value;
				}
			}
		}
		
		public static IWin32Window              OwnerWindow
		{
			get;
			
			set;
		}

		/// <summary>
		/// Deletes every recorded temporary file, ignoring failures, and then empties the list.
		/// </summary>
		public void CleanUp()
		{
			foreach (var temp in this.tempFiles)
			{
				try
				{
					File.Delete (temp);
				}
				catch
				{
				}
			}

			this.tempFiles.Clear ();	
		}

		public static string[] ReadFileLines(string file_name)
		{
			return ReadFileLines (file_name, Encoding.Default);	
		}

		/// <summary>
		/// Returns the lines without terminators, and the reader is closed even if reading throws.
		/// The one-argument overload uses Encoding.Default.
		/// </summary>
		public static string[] ReadFileLines(string file_name, Encoding encoding)
		{
			var resultContent = new List<string> ();

			using (var stream = new StreamReader (file_name, encoding))
			{
				while (true)
				{
					var line = stream.ReadLine ();

					if (line == null)
					{
						break;
					}

					resultContent.Add (line);
				}
			}

			return resultContent.ToArray ();
		}

		/// <summary>
		/// Each token is trimmed and passed through StringSimplify. A lone empty token, as empty
		/// args yield, becomes an empty array, so a verb without arguments matches a method without
		/// parameters.
		/// </summary>
		public static string[] SplitToTokens(string args, char sep)
		{
			string[] tokens;

			Common.Support.Utilities.StringToTokens (args, sep, out tokens);

			for (int i = 0; i < tokens.Length; i++)
			{
				tokens[i] = Common.Support.Utilities.StringSimplify (tokens[i].Trim ());
			}

			if ((tokens.Length == 1) && (tokens[0] == ""))
			{
				return new string[0];
			}

			return tokens;
		}

		/// <summary>
		/// Pushes a frame holding a copy of the file's lines, runs them, and pops the frame. If a
		/// line throws, the frame stays pushed, so DisplayExceptionInformation can walk the stack
		/// from the failing line. After a SwitchTo, the loop reads the named file and runs it in a
		/// new frame.
		/// </summary>
		public void ExecuteBatchFile(string batchPath)
		{
			while (true)
			{
				string[] lines = Engine.ReadFileLines (batchPath);
				
				string[] savedLines = lines.Clone () as string[];

				this.context = new Context (this, batchPath, this.context, savedLines);

				this.ExecuteLines (lines);

				this.context = this.context.Caller;
				
				if (this.switchToBatch == null)
				{
					break;
				}
				else
				{
					batchPath = this.switchToBatch;
					this.switchToBatch = null;
				}
			}
		}

		/// <summary>
		/// Runs the macro body from index 1, skipping its DefineMacro header, in a new frame that
		/// keeps the caller's file name for error reports.
		/// </summary>
		public void ExecuteMacro(Macro macro)
		{
			this.context = new Context (this, this.context.FileName, this.context, macro.Lines);

			this.context.Macro = macro;

			this.ExecuteLines (macro.Lines, 1);
			
			this.context = this.context.Caller;
		}

		public void ExecuteLines(string[] lines)
		{
			this.ExecuteLines (lines, 0);
		}

		public void ExecuteLines(string[] lines, int start)
		{
			// Macros are collected before the first line runs, so a line can call a macro defined
			// further down.
			this.ParseMacros (lines, start);

			this.context.LineNumber = start;

			while (this.context.LineNumber < lines.Length)
			{
				// The index is advanced before the line runs, so LineNumber points past the
				// running line while it executes.
				int lineNumber = this.context.LineNumber++;

				this.ExecuteLine (lines[lineNumber].Trim ());
				
				// A pending exit breaks only this loop and uses up one count. ExitMacro,
				// DefineMacro and SwitchTo therefore leave just the innermost loop.
				if (this.exitMacros > 0)
				{
					this.exitMacros--;
					break;
				}
			}
		}

		private void ParseMacros(string[] lines, int start)
		{
			int pos = -1;

			for (int i = start; i < lines.Length; i++)
			{
				if (lines[i].Trim ().StartsWith ("DefineMacro "))
				{
					if (pos >= 0)
					{
						int length = i - pos;

						var name = lines[pos].Trim ().Split (' ')[1];
						var code = new string[length];

						System.Array.Copy (lines, pos, code, 0, length);

						this.macros[name] = new Macro (name, code, pos);
					}

					pos = i;
				}
			}

			//	The last macro extends up to the last line...
			
			if (pos >= 0)
			{
				var length = lines.Length - pos;

				var name = lines[pos].Trim ().Split (' ')[1];
				var code = new string[length];

				System.Array.Copy (lines, pos, code, 0, length);

				this.macros[name] = new Macro (name, code, pos);
			}
		}

		public void ExecuteLine(string line)
		{
			if (line.Length == 0)
			{
				return;
			}

			if (line.StartsWith ("#") || line.StartsWith ("--"))
			{
				//	Just a comment line
				return;
			}

			// The verb is the text before the first space, and the trimmed rest is the argument
			// string. Example: "Start app.exe, -x" gives verb Start and args "app.exe, -x".
			var tokens = line.Split (' ');

			var verb = tokens[0].Trim ();
			var args = line.Substring (verb.Length).Trim ();

			this.ExecuteVerb (verb, args);
		}

		

		public void ExecuteVerb(string verb, string args)
		{
			foreach (var executor in this.executors)
			{
				var executorType = executor.GetType ();

				foreach (var method in executorType.GetMethods ())
				{
					// Public method names are verbs, and overloads are tried in reflection order;
					// the first whose parameter count equals the token count runs. Example: "Start
					// a" calls Start(name), and "Start a, b" calls Start(name, args).
					if (method != null && method.Name == verb)
					{
						var parameters = method.GetParameters ();

						try
						{
							//	Check if the verb needs raw arguments (containing spaces etc.)

							if (method.GetCustomAttributes (typeof (RawArgumentsAttribute), false).Length > 0)
							{
								if (parameters.Length == 1)
								{
									InvokeMethod (method, executor, new[] { args } );
									return;
								}
							}

							// Substitution happens after splitting, so commas inside a variable's
							// value do not add arguments.
							var tokens = Engine.SplitToTokens (args, ',');

							for (int i = 0; i < tokens.Length; i++)
							{
								tokens[i] = this.SubstVariables (tokens[i]);
							}

							if (parameters.Length == tokens.Length)
							{
								InvokeMethod (method, executor, tokens );
								return;
							}
						}
						catch (Exception e)
						{
							// Reflection wraps a verb's exception in TargetInvocationException.
							// Rethrowing the inner exception lets callers and the error report see
							// the verb's own exception.
							if (e.InnerException != null)
							{
								throw e.InnerException;
							}
							else
							{
								throw;
							}
						}
					}
				}
			}

			// Reached when no method has this name, or no overload matches the argument count.
			throw new ApplicationException (string.Format ("Unknown verb '{0}'.", verb));
		}

		/// <summary>
		/// Retries a failing call as set by OnErrorRetry (extra attempts) and OnErrorDelay
		/// (milliseconds between attempts), both read once at the first failure; OnErrorRetry 2
		/// allows three attempts. Before each retry the context is reset to the frame saved here,
		/// since a call that failed inside a script or macro leaves its frames pushed.
		/// </summary>
		private void InvokeMethod(MethodInfo info, Executor executor, object[] tokens)
		{
			int delay = 0;
			var context = this.context;

			for (int? retry = null; true; )
			{
				try
				{
					info.Invoke (executor, tokens);
				}
				catch (Exception e)
				{
					if (retry == null)
					{
						//	First time we encounter that exception... let's fetch the variables

						String value;
						if (this.localVariables.TryGetValue ("OnErrorRetry", out value))
						{
							retry = int.Parse (value, CultureInfo.InvariantCulture);
						}
						else
						{
							retry = 0;
						}

						if (this.localVariables.TryGetValue ("OnErrorDelay", out value))
						{
							delay = int.Parse (value, CultureInfo.InvariantCulture);
						}
					}

					if (retry > 0)
					{
						var engineEx = FindThrowingEngine(e);
						
						Console.Error.WriteLine ("Error: {0} // retrying, {1}", engineEx.Item2.Message.Trim ('\r', '\n'), retry);
						System.Threading.Thread.Sleep (delay);

						retry = retry - 1;
						this.context = context;
						continue;
					}
					else
					{
						throw;
					}
				}

				break;
			}
		}


		/// <summary>
		/// Replaces each {name} with the variable's value and {{ with a literal {. Inserted values
		/// have } doubled, and the final Replace turns every }} back into }, so a } inside a value
		/// survives. Example: "a{x}b" with x = "1}" builds "a1}}b" and returns "a1}b". An unknown
		/// variable or a missing closing brace throws.
		/// </summary>
		public string SubstVariables(string text)
		{
			var buffer = new StringBuilder ();

			while (true)
			{
				var pos = text.IndexOf ('{');

				if (pos < 0)
				{
					break;
				}

				var head = text.Substring (0, pos);
				var tail = text.Substring (pos+1);
				
				buffer.Append (head);

				if (tail.StartsWith ("{"))
				{
					//	handle special '{{' sequence which means a simple '{'

					buffer.Append ("{");
					text = tail.Substring (1);
				}
				else
				{
					text = tail;
					pos = text.IndexOf ('}');

					if (pos < 0)
					{
						throw new ApplicationException (string.Format ("Cannot find closing '{0}'.", '}'));
					}

					head = text.Substring (0, pos);
					tail = text.Substring (pos+1);

					// Spaces, tabs and stray braces around the name are dropped, so { x } refers
					// to x.
					var varName = head.Trim (' ', '{', '}', '\t');

					// {file:name} inserts the lines of the file whose path is held in variable
					// name, joined with CRLF. {file::path} takes the path literally.
					if (varName.StartsWith ("file:"))
					{
						var name = varName.Substring ("file:".Length);

						var file = name.StartsWith (":") ? name.Substring (1) : this.GetVariable (name);
						
						if (file == null)
						{
							throw new ArgumentException (string.Format ("Cannot find variable '{0}' in {2}file:{0}{1} directive.", name, '}', '{'));
						}

						var lines = ReadFileLines (file);

						buffer.Append (string.Join ("\r\n", lines).Replace ("}", "}}"));
					}
					else
					{
						var value = this.GetVariable (varName);

						if (value == null)
						{
							throw new ApplicationException (string.Format ("Cannot find variable '{0}' -- undefined here.", varName));
						}

						buffer.Append (value.Replace ("}", "}}"));
					}

					text = tail;
				}
			}

			buffer.Append (text);

			return buffer.ToString ().Replace ("}}", "}");
		}

		/// <summary>
		/// Retries only on IOException, every 20 ms, up to 50 failures (about one second). It
		/// prints one message at the first failure and one when giving up. Other errors are
		/// reported once, and a missing file is not an error.
		/// </summary>
		public static void DeleteExistingFile(string file_name)
		{
			int count = 0;
			int count_max = 50;

			while (true)
			{
				try
				{
					if (File.Exists (file_name))
					{
						File.Delete (file_name);

						if (count > 0)
						{
							Console.Error.WriteLine ("Succeeded to delete file after {0} attempts", count+1);
						}
					}
				}
				catch (IOException)
				{
					if (count++ == 0)
					{
						Console.Error.WriteLine ("Could not delete file {0} -- retrying", file_name);
					}
				
					if (count >= count_max)
					{
						Console.Error.WriteLine ("Failed to delete file after {0} retries", count_max);
					}
					else
					{
						Thread.Sleep (20);
						continue;
					}
				}
				catch
				{
					Console.Error.WriteLine ("Could not delete file {0}", file_name);
				}
				
				break;
			}
		}

		
		/// <summary>
		/// A null name is ignored. Names starting with shared: go to the dictionary shared by all
		/// engines and raise VariableChanged on the root engine; other names are local and raise it
		/// on this engine. The event fires after the lock is released, and only when the text
		/// changed, including a change from absent to a value.
		/// </summary>
		public void SetVariable(string name, string value)
		{
			if (name == null)
			{
				return;
			}

			string oldValue;
			string newValue = value;

			if (name.StartsWith ("shared:"))
			{
				lock (this.sharedVariables)
				{
					this.sharedVariables.TryGetValue (name, out oldValue);
					this.sharedVariables[name] = value;
				}

				if (oldValue != newValue)
				{
					this.GetRootEngine ().OnVariableChanged (new PropertyChangedEventArgs (name, oldValue, newValue));
				}
			}

			else
			{
				lock (this.localVariables)
				{
					this.localVariables.TryGetValue (name, out oldValue);
					this.localVariables[name] = value;
				}

				if (oldValue != newValue)
				{
					this.OnVariableChanged (new PropertyChangedEventArgs (name, oldValue, newValue));
				}
			}
		}

		/// <summary>
		/// Removes the variable without raising VariableChanged; a missing name is ignored.
		/// </summary>
		public void ClearVariable(string name)
		{
			if (name.StartsWith ("shared:"))
			{
				lock (this.sharedVariables)
				{
					this.sharedVariables.Remove (name);
				}
			}
			else
			{
				lock (this.localVariables)
				{
					this.localVariables.Remove (name);
				}
			}
		}

		/// <summary>
		/// Returns null for an unknown name; SubstVariables turns that into an error.
		/// </summary>
		public string GetVariable(string name)
		{
			string value;
			
			if (name.StartsWith ("shared:"))
			{
				lock (this.sharedVariables)
				{
					this.sharedVariables.TryGetValue (name, out value);
				}
			}
			else
			{
				lock (this.localVariables)
				{
					this.localVariables.TryGetValue (name, out value);
				}
			}
			
			return value;
		}

		/// <summary>
		/// Names with the xml: prefix, optionally after shared:, are returned parsed as an
		/// XmlDocument. LoadXml throws if the text is not well-formed.
		/// </summary>
		public object GetSmartVariable(string name)
		{
			var strValue = this.GetVariable (name);

			if (name.StartsWith ("xml:") || name.StartsWith ("shared:xml:"))
			{
				var xml = new XmlDocument ();
				xml.LoadXml (strValue);

				return xml;
			}

			return strValue;
		}

		private void OnVariableChanged(PropertyChangedEventArgs e)
		{
			var handler = this.VariableChanged;

			if (handler != null)
			{
				handler (this, e);
			}
		}

		
		public event EventHandler<PropertyChangedEventArgs>		VariableChanged;


		private void RefreshProcessList()
		{
			// Passes every process running on the system to UpdateProcess.
			foreach (var process in System.Diagnostics.Process.GetProcesses ())
			{
				this.UpdateProcess (process);
			}
		}

		private Process GetProcessById(int id)
		{
			this.RefreshProcessList ();

			foreach (var process in this.processes)
			{
				if (process.Id == id)
				{
					return process;
				}
			}

			return null;
		}

		/// <summary>
		/// Keeps one entry per process Id. If an existing entry's name differs, it is replaced,
		/// treating the new process as a different one that reused the Id.
		/// </summary>
		private void UpdateProcess(Process process)
		{
			if (process != null)
			{
				for (int i = 0; i < this.processes.Count; i++)
				{
					if (this.processes[i].Id == process.Id)
					{
						if (this.processes[i].ProcessName != process.ProcessName)
						{
							this.processes[i] = process;
						}

						return;
					}
				}

				this.processes.Add (process);
			}
		}

		
		/// <summary>
		/// Follows parent links up to the engine with no parent, which holds the thread list and
		/// the named locks.
		/// </summary>
		private Engine GetRootEngine()
		{
			if (this.parentEngine == null)
			{
				return this;
			}
			else
			{
				return parentEngine.GetRootEngine ();
			}
		}

		
		/// <summary>
		/// The lock object is created on first use under the dictionary lock. Monitor.Enter waits
		/// outside that lock, so waiting on one name does not block access to other names.
		/// </summary>
		private void LockEnter(string name)
		{
			var engine = this.GetRootEngine ();

			object lockObj;

			lock (engine.globalLocks)
			{
				if (!engine.globalLocks.TryGetValue (name, out lockObj))
				{
					lockObj = new object ();
					engine.globalLocks[name] = lockObj;
				}
			}

			Monitor.Enter (lockObj);
		}

		
		/// <summary>
		/// Throws for a name that was never entered. Monitor.Exit also throws
		/// SynchronizationLockException if this thread does not hold the lock.
		/// </summary>
		private void LockExit(string name)
		{
			var engine = this.GetRootEngine ();

			object lockObj;

			lock (engine.globalLocks)
			{
				if (!engine.globalLocks.TryGetValue (name, out lockObj))
				{
					throw new ApplicationException ("Cannot exit lock, never entered before");
				}
			}

			Monitor.Exit (lockObj);
		}


		/// <summary>
		/// Top frame of the call stack; null until the first script or macro runs.
		/// </summary>
		Context context;
		
		List<Executor> executors;
	
		Dictionary<string, string> localVariables;
		Dictionary<string, string> sharedVariables;
		readonly Dictionary<string, Dictionary<string, string>> dictionaries; 
		
		Engine parentEngine;
		/// <summary>
		/// Threads started by parallel verbs. It is null on child engines, which use the root
		/// engine's list.
		/// </summary>
		List<Thread> runningThreads;

		Dictionary<string, Macro> macros;

		/// <summary>
		/// Paths that CleanUp deletes.
		/// </summary>
		List<string> tempFiles;
		List<Process> processes;
		
		Dictionary<string, object> globalLocks;
		
		/// <summary>
		/// Number of line loops still to break out of; ExecuteLines decrements it as each loop
		/// exits.
		/// </summary>
		int exitMacros = 0;

		/// <summary>
		/// File to run after the current one ends. SwitchTo sets it and ExecuteBatchFile clears it.
		/// </summary>
		string switchToBatch;

		bool isTraceEnabled;
	}

}
