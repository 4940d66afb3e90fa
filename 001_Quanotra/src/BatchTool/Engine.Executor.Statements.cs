/*
 * Script statements Set, IgnoreError, ForEach, If and While each take their whole argument text
 * and split it at fixed markers such as '=', ' in ', '==', '!=' and ':'. They expand variables
 * through the engine, then either store a variable or pass the trailing command back to the
 * engine's ExecuteLine, so statements nest by recursion. Helpers publish date and time variables
 * and fill '{name}' templates from regex groups. VariableWrapper shows the engine's shared and
 * local variables as one dictionary and relays the engine's change events.
 * DelayedFileSystemWatcher batches file events from watcher threads for a waiting caller, and
 * Subversion runs svnlook and returns its output.
 */
using Quanotra.Common.Support;
using Microsoft.Win32;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;

namespace Quanotra.BatchTool
{
    partial class Engine
    {
        public partial class Executor
        {
            /// <summary>
            /// Assigns a variable. The name is the trimmed text before the first '=', so any later
            /// '=' stays in the value: 'A = b=c' names 'A' with value text 'b=c'. The value text is
            /// cut by SplitToTokens with '+' as separator, each token is expanded by
            /// SubstVariables, and the pieces are joined with no separator. Text without '='
            /// throws.
            /// </summary>
            [RawArguments]
            public void Set(string args)
            {
                int pos = args.IndexOf ('=');
                if (pos < 0)
                {
                    throw new System.ApplicationException ("Syntax error.");
                }

                string name = args.Substring (0, pos).Trim ();
                string[] tokens = SplitToTokens (args.Substring (pos+1).Trim (), '+');

                for (int i = 0; i < tokens.Length; i++)
                {
                    tokens[i] = this.engine.SubstVariables (tokens[i]);
                }

                this.engine.SetVariable (name, string.Concat (tokens));
            }

            /// <summary>
            /// Runs one command line and records its outcome in the variable 'Error': empty on
            /// success, or the exception's message on failure after a warning is printed to
            /// standard error. Every exception is swallowed here, so the script carries on.
            /// </summary>
            [RawArguments]
            public void IgnoreError(string command)
            {
                // A failed Call or ExecuteMacro leaves its frame behind; the caller goes on in its own.
                var context = this.engine.context;

                try
                {
                    this.engine.ExecuteLine (command);
                    // Error is cleared only after the command returns, so a successful command
                    // that set Error itself still leaves it empty.
                    this.engine.SetVariable ("Error", "");
                }
                catch (System.Exception e)
                {
                    System.Console.Error.WriteLine ("Warning: {0}", e.Message);
                    this.engine.context = context;
                    this.engine.SetVariable ("Error", e.Message);
                }
            }

            /// <summary>
            /// Runs the command after ':' once per line of a list variable, with the control
            /// variable set to that line. Both names are expanded before use, so they may be
            /// computed. They are looked up only among local variables, and a missing list variable
            /// throws. For 'ForEach f in Files : cmd' the control name is 'f', the list name is
            /// 'Files' and the command is 'cmd'.
            /// </summary>
            [RawArguments]
            public void ForEach(string args)
            {
                int posIn    = args.IndexOf (" in ");
                int posColon = args.IndexOf (":");

                if ((posIn < 0) || (posColon < 0))
                {
                    throw new System.ApplicationException ("Syntax error in ForEach x in y : z");
                }

                string controlName = args.Substring (0, posIn).Trim ();
                string valueName   = args.Substring (0, posColon).Substring (posIn+4).Trim ();
                string text        = args.Substring (posColon+1).Trim ();

                controlName = this.engine.SubstVariables (controlName);
                valueName   = this.engine.SubstVariables (valueName);

                string listValue;
                string restoreControlString;

                this.engine.localVariables.TryGetValue (valueName, out listValue);
                // The control variable's earlier local value is kept so the finally block can put
                // it back after the loop.
                this.engine.localVariables.TryGetValue (controlName, out restoreControlString);

                if (listValue == null)
                {
                    throw new System.ApplicationException (string.Format ("Cannot find variable '{0}' -- undefined here.", valueName));
                }

                // CRLF is folded to LF so both line-end styles split alike. A trailing newline
                // yields a final empty item: "a\nb\n" gives 'a', 'b' and ''.
                string[] lines = listValue.Replace ("\r\n", "\n").Split ('\n');

                try
                {
                    // An empty list value splits into one empty string, and this test skips the
                    // loop for it. A single non-empty line, or several lines, run it.
                    if ((lines.Length > 1) || (lines[0].Length > 0))
                    {
                        foreach (string value in lines)
                        {
                            this.engine.SetVariable (controlName, value);
                            this.engine.ExecuteLine (text);
                        }
                    }
                }
                finally
                {
                    // This also runs when a command throws. The control variable is cleared if it
                    // had no local value before and exists now; otherwise SetVariable gets the
                    // saved value, which may be null.
                    if (restoreControlString == null && this.engine.GetVariable (controlName) != null)
                    {
                        this.engine.ClearVariable (controlName);
                    }
                    else
                    {
                        this.engine.SetVariable (controlName, restoreControlString);
                    }
                }
            }

            /// <summary>
            /// Runs the command after the first ':' when two expressions are equal ('==') or differ
            /// ('!='). Each side goes through Utilities.StringSimplify and then SubstVariables. The
            /// test is a case-sensitive ordinal string comparison.
            /// </summary>
            [RawArguments]
            public void If(string args)
            {
                int posEqual    = args.IndexOf ("==");
                int posNotEqual = args.IndexOf ("!=");
                int posColon    = args.IndexOf (":");
                // When both operators appear, the later one decides the split. In 'a==b != c : x',
                // posCompare is the position of '!=', so expression1 is 'a==b' and the '!=' branch
                // runs.
                int posCompare  = System.Math.Max (posEqual, posNotEqual);

                if ((posCompare < 0) || (posColon < 0))
                {
                    throw new System.ApplicationException ("Syntax error in If x == y : z");
                }

                string expression1 = args.Substring (0, posCompare).Trim ();
                string expression2 = args.Substring (0, posColon).Substring (posCompare+2).Trim ();
                string text        = args.Substring (posColon+1).Trim ();

                string expression1Expanded = this.engine.SubstVariables (Utilities.StringSimplify (expression1));
                string expression2Expanded = this.engine.SubstVariables (Utilities.StringSimplify (expression2));

                // Each branch needs its operator after position 0, and '==' must also be the
                // chosen operator. For '== b : x', posEqual is 0 and posNotEqual is -1, so neither
                // branch matches and the command is skipped without error.
                if ((posEqual > 0) && (posEqual == posCompare))
                {
                    if (expression1Expanded == expression2Expanded)
                    {
                        this.engine.ExecuteLine (text);
                    }
                }
                else if (posNotEqual > 0)
                {
                    if (expression1Expanded != expression2Expanded)
                    {
                        this.engine.ExecuteLine (text);
                    }
                }
            }

            /// <summary>
            /// Repeats the command after ':' while the condition holds. The text is parsed once,
            /// but both expressions are simplified and expanded again before every pass, so
            /// variables changed by the command affect the next test. The loop ends when the test
            /// fails or a command throws. It also ends at once if the operator sits at position 0.
            /// There is no iteration limit.
            /// </summary>
            [RawArguments]
            public void While(string args)
            {
                int posEqual    = args.IndexOf ("==");
                int posNotEqual = args.IndexOf ("!=");
                int posColon    = args.IndexOf (":");
                int posCompare  = System.Math.Max (posEqual, posNotEqual);

                if ((posCompare < 0) || (posColon < 0))
                {
                    throw new System.ApplicationException ("Syntax error in While x == y : z");
                }

                string expression1 = args.Substring (0, posCompare).Trim ();
                string expression2 = args.Substring (0, posColon).Substring (posCompare+2).Trim ();
                string text        = args.Substring (posColon+1).Trim ();

                while (true)
                {
                    string expression1Expanded = this.engine.SubstVariables (Utilities.StringSimplify (expression1));
                    string expression2Expanded = this.engine.SubstVariables (Utilities.StringSimplify (expression2));

                    if ((posEqual > 0) && (posEqual == posCompare))
                    {
                        if (expression1Expanded != expression2Expanded)
                        {
                            break;
                        }

                        this.engine.ExecuteLine (text);
                    }
                    else if (posNotEqual > 0)
                    {
                        if (expression1Expanded == expression2Expanded)
                        {
                            break;
                        }

                        this.engine.ExecuteLine (text);
                    }
                    else
                    {
                        // Reached when the operator sits at position 0; neither test applies then,
                        // and leaving here keeps the loop from spinning without running or testing
                        // anything.
                        break;
                    }
                }
            }

            /// <summary>
            /// Returns the Base64 form of the SHA-512 hash of the text's UTF-8 bytes: the 64 hash
            /// bytes become an 88-character string. Equal texts always give equal signatures.
            /// </summary>
            private static string ComputeSignature(string text)
            {
                var sha = System.Security.Cryptography.SHA512.Create ();
                var bytes = System.Text.Encoding.UTF8.GetBytes (text);
                return System.Convert.ToBase64String (sha.ComputeHash (bytes));
            }

            /// <summary>
            /// Fills a template from a regex match: each '{name}' is replaced by that named group's
            /// value, and '{{' yields a literal '{'. After the build, every '}}' becomes '}'. Trace
            /// 'a{x}b{{c}}' with group x = '1': 'a' and '1' are appended, '{{' gives '{', 'c}}' is
            /// copied as is, and the final Replace yields 'a1b{c}'.
            /// </summary>
            private string SubstMatches(System.Text.RegularExpressions.Match match, string text)
            {
                System.Text.StringBuilder builder = new System.Text.StringBuilder ();

                while (true)
                {
                    int pos = text.IndexOf ('{');
                    if (pos < 0)
                    {
                        break;
                    }

                    string head = text.Substring (0, pos);
                    string rest = text.Substring (pos+1);

                    builder.Append (head);

                    if (rest.StartsWith ("{"))
                    {
                        builder.Append ("{");
                        text = rest.Substring (1);
                    }
                    else
                    {
                        text = rest;

                        pos = text.IndexOf ('}');
                        if (pos < 0)
                        {
                            // An opening brace with no later '}' throws.
                            throw new System.ApplicationException (string.Format ("Cannot find closing '{0}'.", '}'));
                        }

                        head = text.Substring (0, pos);
                        rest = text.Substring (pos+1);

                        // Spaces, tabs and stray braces around the name are stripped, so '{ x }'
                        // reads group 'x'. An unknown or unmatched group name gives an empty
                        // string from the Groups indexer.
                        string groupName = head.Trim (new char[]{ ' ', '{', '}', '\t' });
                        builder.Append (match.Groups[groupName].Value);

                        text = rest;
                    }
                }

                builder.Append (text);

                return builder.ToString ().Replace ("}}", "}");
            }

            /// <summary>
            /// Publishes the parts of a moment as script variables, all formatted with the
            /// invariant culture so the text never depends on the machine's locale. Year is padded
            /// to four digits, and month, day, hour, minute and second to two: month 3 becomes '03'
            /// and hour 9 becomes '09'. DateDayOfWeek holds the enum name, such as 'Monday'. Day of
            /// year is unpadded, and DateTimeTicks holds the raw count of 100-nanosecond ticks.
            /// </summary>
            void GenerateDateTime(System.DateTime now)
            {
                this.engine.SetVariable ("DateYear", string.Format (CultureInfo.InvariantCulture, "{0:0000}", now.Year));
                this.engine.SetVariable ("DateMonth", string.Format (CultureInfo.InvariantCulture, "{0:00}", now.Month));
                this.engine.SetVariable ("DateDay", string.Format (CultureInfo.InvariantCulture, "{0:00}", now.Day));

                this.engine.SetVariable ("DateDayOfWeek", string.Format (CultureInfo.InvariantCulture, "{0}", now.DayOfWeek));
                this.engine.SetVariable ("DateDayOfYear", string.Format (CultureInfo.InvariantCulture, "{0}", now.DayOfYear));

                this.engine.SetVariable ("TimeHour", string.Format (CultureInfo.InvariantCulture, "{0:00}", now.Hour));
                this.engine.SetVariable ("TimeMinute", string.Format (CultureInfo.InvariantCulture, "{0:00}", now.Minute));
                this.engine.SetVariable ("TimeSecond", string.Format (CultureInfo.InvariantCulture, "{0:00}", now.Second));

                this.engine.SetVariable ("DateTimeTicks", string.Format (CultureInfo.InvariantCulture, "{0}", now.Ticks));
            }

            private static readonly string BarCodeLicenseError = "E2026";
        }

        #region VariableWrapper Class

        /// <summary>
        /// Shows the engine's variables as a dictionary of string keys and object values. Reads go
        /// through GetSmartVariable, writes through SetVariable and removals through ClearVariable.
        /// The constructor subscribes to the engine's VariableChanged event, so Dispose must be
        /// called to detach it; until then the engine's event keeps the wrapper reachable.
        /// </summary>
        private class VariableWrapper : IDictionary<string, object>, System.ComponentModel.INotifyPropertyChanged, IDisposable
        {
            public VariableWrapper(Engine engine)
            {
                this.engine = engine;
                this.engine.VariableChanged += this.HandleEngineVariableChanged;
            }

            /// <summary>
            /// Allows to set up an external event filter which will be called from within
            /// this class, in order to handle events. The purpose of this filter is to allow
            /// the use of a dispatcher to raise the events on the right thread.
            /// </summary>
            /// <param name="action">The event filter, or <c>null</c>.</param>
            public void SetEventFilter(System.Action<System.Action> action)
            {
                this.eventFilter = action;
            }

            #region Event Handlers

            /// <summary>
            /// The handler is copied to a local first, so an unsubscribe on another thread between
            /// the null test and the call cannot leave it null. The old and new values are
            /// forwarded under the name 'Item[]', which stands for the indexer rather than any one
            /// key. With a filter set, the raise is wrapped in an action and handed to the filter,
            /// which decides when and on which thread it runs.
            /// </summary>
            private void HandleEngineVariableChanged(object sender, PropertyChangedEventArgs e)
            {
                System.ComponentModel.PropertyChangedEventHandler handler = this.PropertyChanged;

                if (handler != null)
                {
                    if (this.eventFilter == null)
                    {
                        handler (this, new PropertyChangedEventArgs ("Item[]", e.OldValue, e.NewValue));
                    }
                    else
                    {
                        this.eventFilter (() => handler (this, new PropertyChangedEventArgs ("Item[]", e.OldValue, e.NewValue)));
                    }
                }
            }

            #endregion

            #region INotifyPropertyChanged Members

            public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

            #endregion

            #region IDictionary<string,object> Members

            /// <summary>
            /// The value passes through 'as string', so a non-string value reaches SetVariable as
            /// null.
            /// </summary>
            public void Add(string key, object value)
            {
                this.engine.SetVariable (key, value as string);
            }

            /// <summary>
            /// Presence means GetSmartVariable returns non-null, the same test TryGetValue uses.
            /// </summary>
            public bool ContainsKey(string key)
            {
                return this.engine.GetSmartVariable (key) != null;
            }

            /// <summary>
            /// Returns a snapshot of shared names followed by local names. Each dictionary is
            /// locked only while it is copied. A name present in both appears twice, and later
            /// changes do not touch the returned list.
            /// </summary>
            public ICollection<string> Keys
            {
                get
                {
                    List<string> keys = new List<string> ();

                    lock (this.engine.sharedVariables)
                    {
                        keys.AddRange (this.engine.sharedVariables.Keys);
                    }

                    lock (this.engine.localVariables)
                    {
                        keys.AddRange (this.engine.localVariables.Keys);
                    }

                    return keys;
                }
            }

            /// <summary>
            /// Always reports true, whether or not the key existed.
            /// </summary>
            public bool Remove(string key)
            {
                this.engine.ClearVariable (key);
                return true;
            }

            public bool TryGetValue(string key, out object value)
            {
                value = this.engine.GetSmartVariable (key);
                return value != null;
            }

            /// <summary>
            /// Returns a snapshot in the same order as Keys: shared values first, then local
            /// values.
            /// </summary>
            public ICollection<object> Values
            {
                get
                {
                    List<object> values = new List<object> ();

                    lock (this.engine.sharedVariables)
                    {
                        foreach (string value in this.engine.sharedVariables.Values)
                        {
                            values.Add (value);
                        }
                    }

                    lock (this.engine.localVariables)
                    {
                        foreach (string value in this.engine.localVariables.Values)
                        {
                            values.Add (value);
                        }
                    }

                    return values;
                }
            }

            /// <summary>
            /// Reading a missing key returns null rather than throwing. Writing goes through 'as
            /// string', as in Add.
            /// </summary>
            public object this[string key]
            {
                get
                {
                    return this.engine.GetSmartVariable (key);
                }
                set
                {
                    this.engine.SetVariable (key, value as string);
                }
            }

            #endregion

            #region ICollection<KeyValuePair<string,object>> Members

            public void Add(KeyValuePair<string, object> item)
            {
                this.Add (item.Key, item.Value);
            }

            public void Clear()
            {
                throw new System.NotSupportedException ();
            }

            /// <summary>
            /// Requires the key to be present and its value to match by object.Equals, so string
            /// contents are compared rather than references.
            /// </summary>
            public bool Contains(KeyValuePair<string, object> item)
            {
                object value;
                return this.TryGetValue (item.Key, out value) && object.Equals (value, item.Value);
            }

            public void CopyTo(KeyValuePair<string, object>[] array, int arrayIndex)
            {
                throw new System.NotSupportedException ();
            }

            /// <summary>
            /// Adds the shared and local counts, each read under its own lock, so a name held in
            /// both dictionaries counts twice. A change between the two reads can make the sum
            /// differ from the length of Keys.
            /// </summary>
            public int Count
            {
                get
                {
                    int sharedCount;
                    int localCount;

                    lock (this.engine.sharedVariables)
                    {
                        sharedCount = this.engine.sharedVariables.Count;
                    }

                    lock (this.engine.localVariables)
                    {
                        localCount = this.engine.localVariables.Count;
                    }

                    return sharedCount + localCount;
                }
            }

            public bool IsReadOnly
            {
                get
                {
                    return false;
                }
            }

            /// <summary>
            /// Removes the key only when it currently maps to an equal value and reports false
            /// otherwise, unlike Remove(string), which always reports true.
            /// </summary>
            public bool Remove(KeyValuePair<string, object> item)
            {
                if (this.Contains (item))
                {
                    this.Remove (item.Key);
                    return true;
                }

                return false;
            }

            #endregion

            #region IEnumerable<KeyValuePair<string,object>> Members

            /// <summary>
            /// Copies shared and then local entries into a list, each under its own lock, and
            /// enumerates the copy. The caller may therefore change variables while iterating
            /// without invalidating the enumerator.
            /// </summary>
            public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
            {
                List<KeyValuePair<string, object>> list = new List<KeyValuePair<string, object>> ();

                lock (this.engine.sharedVariables)
                {
                    foreach (var x in this.engine.sharedVariables)
                    {
                        list.Add (new KeyValuePair<string, object> (x.Key, x.Value));
                    }
                }

                lock (this.engine.localVariables)
                {
                    foreach (var x in this.engine.localVariables)
                    {
                        list.Add (new KeyValuePair<string, object> (x.Key, x.Value));
                    }
                }

                return list.GetEnumerator ();
            }

            #endregion

            #region IEnumerable Members

            /// <summary>
            /// The non-generic form builds the same snapshot as the generic enumerator.
            /// </summary>
            IEnumerator IEnumerable.GetEnumerator()
            {
                List<KeyValuePair<string, object>> list = new List<KeyValuePair<string, object>> ();

                lock (this.engine.sharedVariables)
                {
                    foreach (var x in this.engine.sharedVariables)
                    {
                        list.Add (new KeyValuePair<string, object> (x.Key, x.Value));
                    }
                }

                lock (this.engine.localVariables)
                {
                    foreach (var x in this.engine.localVariables)
                    {
                        list.Add (new KeyValuePair<string, object> (x.Key, x.Value));
                    }
                }

                return list.GetEnumerator ();
            }

            #endregion

            #region IDisposable Members

            /// <summary>
            /// Detaches from VariableChanged; after this the wrapper raises no further
            /// PropertyChanged events.
            /// </summary>
            public void Dispose()
            {
                this.engine.VariableChanged -= this.HandleEngineVariableChanged;
            }

            #endregion

            private readonly Engine engine;
            /// <summary>
            /// Optional action through which events are raised; when it is null, handlers run
            /// directly on the thread that raised VariableChanged.
            /// </summary>
            private System.Action<System.Action> eventFilter;
        }

        #endregion
    }

    public class ExitException : System.ApplicationException
	{

		public ExitException()
		{
		}

	}

    /// <summary>
    /// Marker for script commands. Set, IgnoreError, ForEach, If and While carry it and take their
    /// whole argument text as one string that they parse themselves. AllowMultiple lets it repeat
    /// on one method.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Method, AllowMultiple=true),
    System.Serializable]
    public class RawArgumentsAttribute : System.Attribute
    {
        public RawArgumentsAttribute()
        {
        }
    }

    /// <summary>
    /// Collects file system events under a path and delivers them in batches. Each raw event is
    /// queued, and a one-shot timer fires 100 ms after the first event of a burst. The batch is
    /// then simplified and published for WaitForChanges. Events that arrive within those 100 ms
    /// join the same batch; the timer is not pushed back by them.
    /// </summary>
    public class DelayedFileSystemWatcher : System.IDisposable
    {
        public DelayedFileSystemWatcher(string path, bool includeSubdirectories = false)
        {
            this.changes = new List<FileSystemWatcherEvent> ();
            this.syncChanges = new List<FileSystemWatcherEvent> ();
            this.syncEvent = new System.Threading.AutoResetEvent (false);

            // '*' matches every name; with includeSubdirectories set, the whole tree below the
            // path is watched.
            this.watcher = new System.IO.FileSystemWatcher (path, "*");
            // Created with infinite due time and period, so the timer stays disarmed until
            // NotifyChange arms it.
            this.timer = new System.Threading.Timer (this.HandleTimerTick, null, System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);

            this.watcher.IncludeSubdirectories = includeSubdirectories;
            // File name, directory name, size and last-write changes are reported; a change only
            // to attributes, security, access time or creation time raises no event.
            this.watcher.NotifyFilter = System.IO.NotifyFilters.FileName | System.IO.NotifyFilters.DirectoryName
                | System.IO.NotifyFilters.Size | System.IO.NotifyFilters.LastWrite;

            this.watcher.Created += this.HandleWatcherCreated;
            this.watcher.Changed += this.HandleWatcherChanged;
            this.watcher.Deleted += this.HandleWatcherDeleted;
            this.watcher.Renamed += this.HandleWatcherRenamed;
            // Raising starts only after all four handlers are attached.
            this.watcher.EnableRaisingEvents = true;
        }

        /// <summary>
        /// Returns the events published so far, waiting up to timeout milliseconds only when none
        /// are pending; Timeout.Infinite waits without limit. On timeout the result is an empty
        /// array, never null. The pending list is cleared as it is read, so each event is handed
        /// out once.
        /// </summary>
        public FileSystemWatcherEvent[] WaitForChanges(int timeout)
        {
            bool wait = false;

            lock (this.syncChanges)
            {
                if (this.syncChanges.Count == 0)
                {
                    wait = true;
                }
            }

            if (wait)
            {
                // Returns early when HandleTimerTick calls Set. A Set that happened before this
                // call also releases the wait at once, since the AutoResetEvent stays signaled
                // until a wait consumes it.
                this.syncEvent.WaitOne (timeout, false);
            }

            lock (this.syncChanges)
            {
                if (this.syncChanges.Count > 0)
                {
                    // Clears any signal left by a tick whose events are being taken now, so the
                    // next call does not wake at once to an empty list.
                    this.syncEvent.Reset ();
                    var changes = this.syncChanges.ToArray ();

                    this.syncChanges.Clear ();

                    return changes;
                }
            }

            return new FileSystemWatcherEvent[0];
        }

        #region IDisposable Members

        public void Dispose()
        {
            this.watcher.EnableRaisingEvents = false;
            this.watcher.Dispose ();
            this.timer.Dispose ();
        }

        #endregion

        /// <summary>
        /// Runs on watcher threads. It queues the event and arms the timer for one 100 ms due time
        /// only if the timer is not armed yet, so the first event of a burst fixes when the batch
        /// is flushed.
        /// </summary>
        void NotifyChange(FileSystemWatcherEvent fileEvent)
        {
            lock (this.exclusion)
            {
                this.changes.Add (fileEvent);

                if (!this.isTimerActive)
                {
                    this.timer.Change (100, System.Threading.Timeout.Infinite);
                    this.isTimerActive = true;
                }
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread when the timer fires. Under the exclusion lock it disarms
        /// the timer and takes every queued event, so any later event starts a new batch.
        /// FileSystemWatcherEvent.Simplify then runs outside any lock, and its result is appended
        /// to syncChanges before the waiter is signaled.
        /// </summary>
        void HandleTimerTick(System.Object sender)
        {
            var list = new List<FileSystemWatcherEvent> ();

            lock (this.exclusion)
            {
                this.timer.Change (System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);

                this.isTimerActive = false;
                list.AddRange (this.changes);
                this.changes.Clear ();
            }

            var simpleList = FileSystemWatcherEvent.Simplify (list);

            lock (this.syncChanges)
            {
                this.syncChanges.AddRange (simpleList);
                this.syncEvent.Set ();
            }
        }

        void HandleWatcherCreated(object sender, System.IO.FileSystemEventArgs e)
        {
            this.NotifyChange (new FileSystemWatcherEvent (e));
        }

        void HandleWatcherChanged(object sender, System.IO.FileSystemEventArgs e)
        {
            this.NotifyChange (new FileSystemWatcherEvent (e));
        }

        void HandleWatcherDeleted(object sender, System.IO.FileSystemEventArgs e)
        {
            this.NotifyChange (new FileSystemWatcherEvent (e));
        }

        void HandleWatcherRenamed(object sender, System.IO.RenamedEventArgs e)
        {
            this.NotifyChange (new FileSystemWatcherEvent (e));
        }

        private readonly System.IO.FileSystemWatcher watcher;
        private readonly System.Threading.Timer timer;
        /// <summary>
        /// Raw events waiting for the timer, guarded by exclusion.
        /// </summary>
        private readonly List<FileSystemWatcherEvent> changes;
        /// <summary>
        /// Simplified events waiting for WaitForChanges, guarded by locking this list itself.
        /// </summary>
        private readonly List<FileSystemWatcherEvent> syncChanges;
        private readonly System.Threading.AutoResetEvent syncEvent;
        /// <summary>
        /// True while the timer is armed; read and written only under exclusion.
        /// </summary>
        private bool isTimerActive;
        private readonly object exclusion = new object ();
    }

    /// <summary>
    /// Holds a named block of script lines with a StartLine number; the lines array is stored as
    /// given, not copied.
    /// </summary>
    class Macro
    {
        public readonly string Name;
        public readonly string[] Lines;
        public readonly int StartLine;

        public Macro(string name, string[] lines, int startLine)
        {
            this.Name = name;
            this.Lines = lines;
            this.StartLine = startLine;
        }
    }

    public class FileChangedEventArgs : System.EventArgs
    {
        public FileChangedEventArgs(string path)
        {
            this.path = path;
        }

        public string Path
        {
            get
            {
                return this.path;
            }
        }

        private readonly string path;
    }

    /// <summary>
    /// Queries a repository through the svnlook command, returning the log message or author of one
    /// revision as svnlook prints it on standard output.
    /// </summary>
    public static class Subversion
    {
        public static string GetRevisionComment(string revision, string repository)
        {
            return Subversion.ExecuteSvnLook (Subversion.CreateCommandLine ("log", "-r", revision, repository));
        }

        public static string GetRevisionAuthor(string revision, string repository)
        {
            return Subversion.ExecuteSvnLook (Subversion.CreateCommandLine ("author", "-r", revision, repository));
        }

        /// <summary>
        /// Joins the arguments into one command line, each one wrapped in double quotes and escaped
        /// so a standard command-line parser recovers its text. Backslashes before a quote are
        /// doubled and the quote gets its own backslash, so 'a\"b' becomes 'a\\\"b'. Trailing
        /// backslashes are doubled because the closing quote follows, so 'C:\repo\' is written as
        /// "C:\repo\\". A null argument becomes an empty pair of quotes.
        /// </summary>
        private static string CreateCommandLine(params string[] args)
        {
            var builder = new System.Text.StringBuilder ();

            for (int i = 0; i < args.Length; i++)
            {
                var arg = args[i] ?? "";

                if (builder.Length > 0)
                {
                    builder.Append (" ");
                }

                builder.Append ("\"");

                var escaped = System.Text.RegularExpressions.Regex.Replace (arg, @"(\\*)""", @"$1$1\""");
                escaped = System.Text.RegularExpressions.Regex.Replace (escaped, @"(\\+)$", @"$1$1");

                // Each UTF-8 byte is appended as a char of the same value, so ASCII text is
                // unchanged while a character such as 'é' turns into two chars.
                foreach (var b in System.Text.Encoding.UTF8.GetBytes (escaped))
                {
                    builder.Append ((char) b);
                }

                builder.Append ("\"");
            }

            return builder.ToString ();
        }

        /// <summary>
        /// Returns only standard output. Standard error is read and dropped, and the exit code is
        /// not looked at.
        /// </summary>
        private static string ExecuteSvnLook(string commandLine)
        {
            string output;
            string errors;

            Subversion.Execute ("svnlook", commandLine, out output, out errors);

            return output;
        }

        /// <summary>
        /// Starts the program directly, without the shell, with both output streams redirected, and
        /// blocks until it exits; redirection requires UseShellExecute to be false.
        /// </summary>
        private static void Execute(string file, string commandLine, out string output, out string errors)
        {
            // 'using var' disposes the process when the method returns, including when Start or a
            // read throws.
            using var p = new System.Diagnostics.Process ();

            p.StartInfo.FileName = file;
            p.StartInfo.Arguments = commandLine;
            p.StartInfo.RedirectStandardError = true;
            p.StartInfo.RedirectStandardOutput = true;
            p.StartInfo.UseShellExecute = false;

            p.Start ();

            // read data before exit to prevent a deadlock
            output = p.StandardOutput.ReadToEnd ();
            errors = p.StandardError.ReadToEnd ();

            p.WaitForExit ();
        }
    }
}
