/*
 * Implements the script commands for files, messaging, mail, virtual machines and office
 * documents; each public method takes string arguments and reports results by writing script
 * variables through engine.SetVariable. Many commands turn a missing file, message or certificate
 * into an empty string or "0" instead of throwing, so scripts test variables rather than catch
 * errors. The bus commands share two lazily created fields: the bus connection and busMessages, a
 * name-to-message map filled by BusSet* calls, which create messages, and by BusWaitForMessages,
 * which stores received ones. The Smtp*, Mapi*, Vix* and Word commands each keep one shared object
 * that a Begin or Define call must create before the other calls use it and an End or Quit call
 * releases. Named dictionaries in engine.dictionaries are shared by DictionarySet and the Word
 * document commands under a two-step lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Globalization;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using System.Xml.Schema;
using System.Threading;
using Quanotra.BatchTool.MicrosoftOffice;
using Quanotra.Vix;
using Quanotra.Messaging;

namespace Quanotra.BatchTool
{
	partial class Engine
	{
		public partial class Executor
		{
			#region FilterInclusiveColumns
			/// <summary>
			/// Builds a new array holding items[colIndex[i]] for each i, so column order and
			/// repeats follow colIndex. For example items {"a","b","c"} with colIndex {2,0} gives
			/// {"c","a"}. An index beyond items throws IndexOutOfRangeException, and an empty
			/// colIndex gives an empty array.
			/// </summary>
			static string[] FilterInclusiveColumns(string[] items, int[] colIndex)
			{
				string[] result = new string[colIndex.Length];
				for (int i = 0; i < colIndex.Length; i++)
				{
					result[i] = items[colIndex[i]];
				}
				return result;
			}
			#endregion FilterInclusiveColumns

			#region TextFileWrite
			/// <summary>
			/// Replaces the whole file with data in Encoding.Default. The old file is removed
			/// first, and the writer then creates a new one.
			/// </summary>
			public void TextFileWrite(string file_name, string data)
			{
				// Vérifier qu'il ne traine pas un fichier read-only qu'il faut d'abord supprimer
				DeleteExistingFile(file_name);

				using (StreamWriter output = new StreamWriter(file_name, false, Encoding.Default))
				{
					output.Write(data);
				}
			}
			#endregion TextFileWrite

			#region TextFileAppend
			/// <summary>
			/// Appends data in Encoding.Default without deleting anything first; StreamWriter with
			/// append set to true creates the file if it does not exist.
			/// </summary>
			public void TextFileAppend(string file_name, string data)
			{
				using (StreamWriter output = new StreamWriter(file_name, true, Encoding.Default))
				{
					output.Write(data);
				}
			}
			#endregion TextFileAppend

			#region TextFileRead
			/// <summary>
			/// Loads the file through ReadFileLines and stores the lines joined with CRLF, so the
			/// variable always uses CRLF line endings whatever the file used.
			/// </summary>
			public void TextFileRead(string file_name, string variable_name)
			{
				string[] lines = ReadFileLines(file_name);
				engine.SetVariable(variable_name, string.Join("\r\n", lines));
			}
			#endregion TextFileRead

			#region UTF8FileRead
			/// <summary>
			/// Same as TextFileRead, but the lines are decoded as UTF-8 before they are joined with
			/// CRLF.
			/// </summary>
			public void UTF8FileRead(string file_name, string variable_name)
			{
				string[] lines = ReadFileLines(file_name, Encoding.UTF8);
				engine.SetVariable(variable_name, string.Join("\r\n", lines));
			}
			#endregion UTF8FileRead

			#region UTF8FileWrite
			public void UTF8FileWrite(string file_name, string data)
			{
				// Vérifier qu'il ne traine pas un fichier read-only qu'il faut d'abord supprimer
				DeleteExistingFile(file_name);

				// Encoding.UTF8 makes StreamWriter write a byte order mark at the start of the new
				// file.
				using (StreamWriter output = new StreamWriter(file_name, false, Encoding.UTF8))
				{
					output.Write(data);
				}
			}
			#endregion UTF8FileWrite

			#region UTF8FileAppend
			/// <summary>
			/// Appends UTF-8 text. StreamWriter writes the byte order mark only when it starts at
			/// position zero, so appending to a non-empty file adds no second mark.
			/// </summary>
			public void UTF8FileAppend(string file_name, string data)
			{
				using (StreamWriter output = new StreamWriter(file_name, true, Encoding.UTF8))
				{
					output.Write(data);
				}
			}
			#endregion UTF8FileAppend

			#region WaitForFileReady
			/// <summary>
			/// Polls until the file can be opened or max_wait seconds pass, and returns silently in
			/// both cases. max_wait is parsed with the invariant culture, so "2.5" means two and a
			/// half seconds. With a 50 ms pause between failures, "2" allows about 40 attempts.
			/// </summary>
			public void WaitForFileReady(string path, string max_wait)
			{
				double seconds = double.Parse(max_wait, CultureInfo.InvariantCulture);
				DateTime date = DateTime.Now + TimeSpan.FromSeconds(seconds);

				while (date > DateTime.Now)
				{
					try
					{
						// FileMode.Open with the default access asks for read-write access, so the
						// open fails while the file is missing or another process holds it in a
						// conflicting share mode.
						using (var fs = new FileStream(path, FileMode.Open))
						{
							fs.Close();
						}
					}
					catch
					{
						// Any exception counts as not ready. The loop condition ends the wait at
						// the deadline.
						Thread.Sleep(50);
						continue;
					}
					break;
				}
			}
			#endregion WaitForFileReady

			#region WaitForFileChanges
			/// <summary>
			/// Runs the macro once for each created or changed file path the watcher reports, with
			/// fileVariable set to that path. The macro is looked up before the watcher exists, so
			/// an unknown name throws ArgumentException right away. The loop has no exit, so the
			/// method only leaves through an exception.
			/// </summary>
			public void WaitForFileChanges(string path, string fileVariable, string macroName)
			{
				Macro macro;
				if (!engine.macros.TryGetValue(macroName, out macro))
				{
					throw new ArgumentException(string.Format("{0} is not a macro", macroName));
				}

				using (var watcher = new DelayedFileSystemWatcher(path, false))
				{
					while (true)
					{
						// Each batch is reduced to Created and Changed events. Duplicate paths in
						// a batch collapse to one, and the paths are sorted, so a file written
						// several times in one batch runs the macro once.
						string[] fileSystemEvents =
							watcher
							.WaitForChanges(10000)
							.Where(x => x.Type == FileSystemWatcherEventType.Created || x.Type == FileSystemWatcherEventType.Changed)
							.Select(x => x.FullPath)
							.Distinct()
							.OrderBy(x => x)
							.ToArray();

						foreach (string changedFilePath in fileSystemEvents)
						{
							engine.SetVariable(fileVariable, changedFilePath);
							engine.ExecuteMacro(macro);
						}
					}
				}
			}

			/// <summary>
			/// Runs the macro once for every event the watcher reports, without filtering or
			/// removing duplicates. Before each run it sets three variables: the path, the event
			/// type name, and OldFullPath, which holds the previous name for a rename.
			/// </summary>
			public void WaitForFileChanges(string path, string fileVariable, string typeVariable, string renameOldNameVariable, string macroName)
			{
				Macro macro;
				if (!engine.macros.TryGetValue(macroName, out macro))
				{
					throw new ArgumentException(string.Format("{0} is not a macro", macroName));
				}

				using (var watcher = new DelayedFileSystemWatcher(path, true))
				{
					while (true)
					{
						// Events are handled in the order WaitForChanges returns them.
						FileSystemWatcherEvent[] fileSystemEvents = watcher.WaitForChanges(10000);

						foreach (var fileSystemEvent in fileSystemEvents)
						{
							engine.SetVariable(fileVariable, fileSystemEvent.FullPath);
							engine.SetVariable(typeVariable, fileSystemEvent.Type.ToString());
							engine.SetVariable(renameOldNameVariable, fileSystemEvent.OldFullPath);

							engine.ExecuteMacro(macro);
						}
					}
				}
			}
			#endregion WaitForFileChanges

			#region Subversion
			/// <summary>
			/// Both Subversion commands store the string the Subversion helper returns for the
			/// given revision and repository.
			/// </summary>
			public void SvnGetRevisionComment(string revision, string repository, string variable)
			{
				engine.SetVariable(variable, Subversion.GetRevisionComment(revision, repository));
			}

			public void SvnGetRevisionAuthor(string revision, string repository, string variable)
			{
				engine.SetVariable(variable, Subversion.GetRevisionAuthor(revision, repository));
			}
			#endregion Subversion

			#region BusSetMessageChannel
			/// <summary>
			/// GetMessage creates the named message on first use, so the BusSet* commands can be
			/// called in any order to build a message before BusSendMessage.
			/// </summary>
			public void BusSetMessageChannel(string messageName, string messageChannel)
			{
				var m = GetMessage(messageName);
				m.Header.Channel = messageChannel;
			}
			#endregion BusSetMessageChannel

			#region BusSetMessageAsReplyTo
			/// <summary>
			/// identity has the form "message:source", the same two-GUID form BusGetMessageIdentity
			/// produces, so an identity read from a received message can be passed straight in
			/// here. The new reference list replaces any earlier one.
			/// </summary>
			public void BusSetMessageAsReplyTo(string messageName, string identity)
			{
				// Any number of parts other than two, for example a value with no colon, is
				// rejected before any GUID is parsed.
				string[] split = identity.Split(':');
				if (split.Length != 2)
				{
					throw new ArgumentException("Invalid identity specified");
				}

				// The Guid constructor accepts the 32-digit "N" format, and a malformed part
				// throws FormatException.
				var message = new Guid(split[0]);
				var source = new Guid(split[1]);

				var m = GetMessage(messageName);
				m.Header.References = new MessageIdentity[] { new MessageIdentity() { Message = message, Source = source } };
			}
			#endregion BusSetMessageAsReplyTo

			#region BusSetMessageValue
			public void BusSetMessageValue(string messageName, string messageValue)
			{
				var m = GetMessage(messageName);
				m.Header.Value = messageValue;
			}
			#endregion BusSetMessageValue

			#region BusSetMessageDataFile
			/// <summary>
			/// Reads the whole file into memory at once and replaces any data stream set earlier on
			/// this message.
			/// </summary>
			public void BusSetMessageDataFile(string messageName, string filePath)
			{
				var data = File.ReadAllBytes(filePath);

				var m = GetMessage(messageName);
				m.DataStream = new MemoryStream(data);
			}
			#endregion BusSetMessageDataFile

			#region BusSetMessageDataString
			public void BusSetMessageDataString(string messageName, string value)
			{
				var data = Encoding.UTF8.GetBytes(value);

				var m = GetMessage(messageName);
				m.DataStream = new MemoryStream(data);
			}
			#endregion BusSetMessageDataString

			#region BusSetMessageExpiration
			/// <summary>
			/// The expiration is stored in UTC as the current time plus the parsed duration; for
			/// example "01:30:00" expires ninety minutes after this call.
			/// </summary>
			public void BusSetMessageExpiration(string messageName, string durationUntilExpiration)
			{
				var timeSpan = TimeSpan.Parse(durationUntilExpiration);
				var dt = DateTime.Now.ToUniversalTime() + timeSpan;

				var m = GetMessage(messageName);
				m.Header.Expiration = dt;
			}
			#endregion BusSetMessageExpiration

			#region BusSendMessage
			/// <summary>
			/// Sends the named message, making up to 60 attempts. After the first failure it waits
			/// 10 seconds before each later attempt, so 60 failures take about 590 seconds of
			/// waiting before the last exception is rethrown. The first retry prints attempt 1.
			/// </summary>
			public void BusSendMessage(string messageName)
			{
				var message = GetMessage(messageName);
				var hasFailed = false;

				for (int i = 0; i < 60; ++i)
				{
					if (hasFailed)
					{
						System.Threading.Thread.Sleep(1000 * 10);
						System.Console.Out.WriteLine("Retrying failed send, attempt {0}", i);
					}

					try
					{
						this.bus.Send(message);
						break;
					}
					catch (Exception ex)
					{
						System.Console.Out.WriteLine("Warning, could not send message :");
						System.Console.Out.WriteLine(ex.Message);
						hasFailed = true;

						// Only the 60th failure (i == 59) escapes. Earlier failures are only
						// written to the console.
						if (i == 59)
						{
							throw;
						}
					}
				}
			}
			#endregion BusSendMessage

			#region BusGetMessageChannel
			/// <summary>
			/// This getter and the ones below never create a message: an unknown name sets the
			/// variable to an empty string, or to "0" for the BusIs* tests.
			/// </summary>
			public void BusGetMessageChannel(string messageName, string variable)
			{
				Message m;
				if (this.busMessages.TryGetValue(messageName, out m))
				{
					this.engine.SetVariable(variable, m.Header.Channel);
					return;
				}

				this.engine.SetVariable(variable, "");
			}
			#endregion BusGetMessageChannel

			#region BusGetMessageValue
			public void BusGetMessageValue(string messageName, string variable)
			{
				Message m;
				if (this.busMessages.TryGetValue(messageName, out m))
				{
					this.engine.SetVariable(variable, m.Header.Value ?? "");
					return;
				}

				this.engine.SetVariable(variable, "");
			}
			#endregion BusGetMessageValue

			#region BusGetMessageIdentity
			public void BusGetMessageIdentity(string messageName, string variable)
			{
				Message m;
				if (this.busMessages.TryGetValue(messageName, out m))
				{
					// Both GUIDs use the "N" format with no hyphens, joined by ':'.
					// BusSetMessageAsReplyTo parses this form.
					string identity = m.Header.Identity.Message.ToString("N") + ":" + m.Header.Identity.Source.ToString("N");
					this.engine.SetVariable(variable, identity);
					return;
				}

				this.engine.SetVariable(variable, "");
			}
			#endregion BusGetMessageIdentity

			#region BusGetMessageSerialId
			/// <summary>
			/// The serial id is written with the invariant culture. It can be passed as
			/// lastSerialId to BusWaitForMessages to resume after this message.
			/// </summary>
			public void BusGetMessageSerialId(string messageName, string variable)
			{
				Message m;
				if (this.busMessages.TryGetValue(messageName, out m))
				{
					string serialId = m.Header.SerialId.ToString(CultureInfo.InvariantCulture);
					this.engine.SetVariable(variable, serialId);
					return;
				}

				this.engine.SetVariable(variable, "");
			}
			#endregion BusGetMessageSerialId

			#region BusIsMessageReplyToMe
			/// <summary>
			/// Sets "1" when any entry in the message's References has this bus's source identity
			/// as its Source; otherwise "0", including when there are no references.
			/// </summary>
			public void BusIsMessageReplyToMe(string messageName, string variable)
			{
				Message m;
				string replyToMe = "0";
				if (this.busMessages.TryGetValue(messageName, out m))
				{
					var sourceIdentity = this.bus.GetSourceIdentity();

					if (m.Header.References != null)
					{
						foreach (var reference in m.Header.References)
						{
							if (reference.Source == sourceIdentity)
							{
								replyToMe = "1";
								break;
							}
						}
					}
				}

				this.engine.SetVariable(variable, replyToMe);
			}
			#endregion BusIsMessageReplyToMe

			#region BusIsMessageFromMe
			/// <summary>
			/// Sets "1" only when the message's own identity source equals this bus's source
			/// identity.
			/// </summary>
			public void BusIsMessageFromMe(string messageName, string variable)
			{
				Message m;
				string fromMe = "0";
				if (this.busMessages.TryGetValue(messageName, out m))
				{
					var sourceIdentity = this.bus.GetSourceIdentity();

					if (m.Header.Identity.Source == sourceIdentity)
					{
						fromMe = "1";
					}
				}

				this.engine.SetVariable(variable, fromMe);
			}
			#endregion BusIsMessageFromMe

			#region BusIsMessageWithData
			/// <summary>
			/// Reports only the header's ContainsData flag as "1" or "0"; the data itself is not
			/// fetched.
			/// </summary>
			public void BusIsMessageWithData(string messageName, string variable)
			{
				Message m;
				string withData = "0";
				if (this.busMessages.TryGetValue(messageName, out m))
				{
					if (m.Header.ContainsData)
					{
						withData = "1";
					}
				}

				this.engine.SetVariable(variable, withData);
			}
			#endregion BusIsMessageWithData

			#region BusSaveMessageDataToFile
			/// <summary>
			/// Writes the message data to filePath. If the name is unknown or the header says there
			/// is no data, the file is left untouched.
			/// </summary>
			public void BusSaveMessageDataToFile(string messageName, string filePath)
			{
				Message m;
				if (this.busMessages.TryGetValue(messageName, out m))
				{
					if (m.Header.ContainsData)
					{
						var data = this.bus.GetMessageData(m.Header);
						if (data == null)
						{
							System.Console.Out.WriteLine("Warning, could not retrieve data for message #{0}", m.Header.SerialId);
							// When the bus returns no data, the target file is deleted so that no
							// earlier content remains at that path.
							File.Delete(filePath);
							return;
						}

						File.WriteAllBytes(filePath, data);
					}
				}
			}
			#endregion BusSaveMessageDataToFile

			#region BusSaveMessageDataToString
			/// <summary>
			/// Decodes the message data as UTF-8 into the variable. Every path that finds no data,
			/// whether the name is unknown, the data is absent or fetching fails, sets an empty
			/// string.
			/// </summary>
			public void BusSaveMessageDataToString(string messageName, string variable)
			{
				Message m;
				if (this.busMessages.TryGetValue(messageName, out m))
				{
					if (m.Header.ContainsData)
					{
						var data = this.bus.GetMessageData(m.Header);
						if (data == null)
						{
							System.Console.Out.WriteLine("Warning, could not retrieve data for message #{0}", m.Header.SerialId);
							this.engine.SetVariable(variable, "");
							return;
						}

						this.engine.SetVariable(variable, Encoding.UTF8.GetString(data));
						return;
					}
				}

				this.engine.SetVariable(variable, "");
			}
			#endregion BusSaveMessageDataToString

			#region BusWaitForMessages
			/// <summary>
			/// With "0" as the last serial id, the subscription starts at serial id 1.
			/// </summary>
			public void BusWaitForMessages(string channel, string messageVariable, string macroName)
			{
				BusWaitForMessages(channel, messageVariable, macroName, "0");
			}

			/// <summary>
			/// Runs the receive loop again after each exception that escapes it, except
			/// ArgumentException, FormatException and OverflowException, which come from a bad
			/// macro name or serial id and would fail the same way every time. Every restart builds
			/// a new subscription from the same lastSerialId.
			/// </summary>
			public void BusWaitForMessages(string channel, string messageVariable, string macroName, string lastSerialId)
			{
				while (true)
				{
					try
					{
						this.InternalBusWaitForMessages(channel, messageVariable, macroName, lastSerialId);
					}
					catch(Exception ex)
					{
						if(ex is ArgumentException || ex is FormatException || ex is OverflowException)
						{
							throw; // stop !
						}

						System.Console.Out.WriteLine("Warning: {0}", ex.Message); // but not stop !
					}
				}
			}

			/// <summary>
			/// Subscribes to the channel pattern starting after lastSerialId. Every 10 seconds it
			/// fetches headers, stores each one in busMessages and runs the macro with
			/// messageVariable set to the message key. The inner loop never exits normally.
			/// </summary>
			private void InternalBusWaitForMessages(string channel, string messageVariable, string macroName, string lastSerialId)
			{
				// The id after lastSerialId is used; for example "41" starts at 42. Non-numeric
				// text throws FormatException, which the caller rethrows.
				long serialId = long.Parse(lastSerialId, NumberStyles.Integer, CultureInfo.InvariantCulture) + 1;

				//	Try to locate the macro by its name.

				Macro macro;
				if (!this.engine.macros.TryGetValue(macroName, out macro))
				{
					throw new ArgumentException(string.Format("{0} is not a macro", macroName));
				}

				//	Setup the messageBus and get messages from the recommended connection method.

				CreateBusIfNeeded();
				CreateBusMessagesIfNeeded();

				// The subscription is built once per call and reused on every poll.
				var subscription = new Quanotra.Messaging.MessageSubscription();
				var messageFilter = new MessageFilter()
				{
					ChannelPattern = channel,
					StartingSerialId = serialId,
				};
				subscription.Add(messageFilter);

				while (true)
				{										
					var headers = new List<Quanotra.Messaging.MessageHeader>();
					// A failed fetch is only logged, so that poll processes no headers and the
					// loop waits for the next one.
					try
					{
						headers.AddRange(this.bus.GetMessageHeaders(subscription));
					}
					catch(Exception ex)
					{
						System.Console.Out.WriteLine("Warning, {0}", ex.Message);
					}
					
					//	Handle each message from the list.

					foreach (var header in headers)
					{
						try
						{
							//note:
							//A ce stade les sources sont apparemment toutes les mêmes. Je fixe mes clefs sur message seulement car la "portée" de l'envoi est limitée à une seule machine.
							string messageIdentity = header.Identity.Message.ToString("N");
							// Storing by this key replaces any earlier entry with the same message
							// id. The script then uses the key as the message name in BusGet*,
							// BusIs*, BusSave* and BusForgetMessage calls.
							this.busMessages[messageIdentity] = new Message() { Header = header };

							this.engine.SetVariable(messageVariable, messageIdentity);

							this.engine.ExecuteMacro(macro);
						}
						catch (Exception ex)
						{
							System.Console.Out.WriteLine("Warning, {0}", ex.Message);
						}
					}

					// Waits 10 seconds between polls.
					System.Threading.Thread.Sleep(1000 * 10);
				}
			}
			#endregion BusWaitForMessages

			#region BusForgetMessage
			/// <summary>
			/// Does nothing if no message has been stored under this name or if no message map has
			/// been created yet.
			/// </summary>
			public void BusForgetMessage(string messageName)
			{
				if (this.busMessages != null && this.busMessages.ContainsKey(messageName))
				{
					this.busMessages.Remove(messageName);
				}
			}
			#endregion BusForgetMessage

			#region Messaging helpers

			/// <summary>
			/// Returns the message stored under messageName, creating the bus, the map and a new
			/// bus message on first use.
			/// </summary>
			private Message GetMessage(string messageName)
			{
				CreateBusIfNeeded();
				CreateBusMessagesIfNeeded();

				Message message;
				if (!this.busMessages.TryGetValue(messageName, out message))
				{
					// A new message is registered under the name at once, so later BusSet* calls
					// for the same name modify the same object.
					message = this.bus.CreateMessage();
					this.busMessages[messageName] = message;
				}

				return message;
			}

			private void CreateBusMessagesIfNeeded()
			{
				if (this.busMessages == null)
				{
					this.busMessages = new Dictionary<string, Message>();
				}
			}			
			
			private void CreateBusIfNeeded()
			{
				if (this.bus == null)
				{
					this.bus = new MessageBus();
				}
			}
			
			#endregion
			
			#region DeleteFile
			public void DeleteFile(string path)
			{
				DeleteExistingFile(path);
			}
			#endregion DeleteFile

			#region MoveFile
			/// <summary>
			/// File.Move throws if the destination already exists.
			/// </summary>
			public void MoveFile(string name_1, string name_2)
			{
				File.Move(name_1, name_2);
			}
			#endregion MoveFile

			#region CopyFile
			/// <summary>
			/// Copies a file and gives the copy the source's last write time. Without the overwrite
			/// flag, File.Copy throws IOException when the destination exists.
			/// </summary>
			public void CopyFile(string name_1, string name_2)
			{
				// The timestamp is read before the copy and applied afterwards, because the copy
				// would otherwise carry a new write time.
				var date = File.GetLastWriteTime(name_1);
				File.Copy(name_1, name_2);
				File.SetLastWriteTime(name_2, date);
			}
			#endregion CopyFile

			#region CopyFileToFolder
			/// <summary>
			/// Keeps the source file name; for example a file b.txt copied to folder D:\out becomes
			/// D:\out\b.txt.
			/// </summary>
			public void CopyFileToFolder(string file, string dir)
			{
				CopyFile(file, System.IO.Path.Combine(dir, System.IO.Path.GetFileName(file)));
			}
			#endregion CopyFileToFolder

			#region CopyFileAndOverwrite
			/// <summary>
			/// Copy a file and overwrite if destination file already exists.
			/// </summary>
			/// <param name="name_1">The name of the source file.</param>
			/// <param name="name_2">The name of the destination file.</param>
			public void CopyFileAndOverwrite(string name_1, string name_2)
			{
				var date = File.GetLastWriteTime(name_1);
				File.Copy(name_1, name_2, true);
				File.SetLastWriteTime(name_2, date);
			}

			/// <summary>
			/// Copies only the files directly in src_path that match the pattern; subfolders are
			/// not searched. The destination folder is not created here, so it must exist.
			/// </summary>
			public void CopyMultipleFilesAndOverwrite(string src_path, string pattern, string dst_path)
			{
				// Get all the files matching the source path according the pattern
				var files = Directory.GetFiles(src_path, pattern);

				foreach (var current_file in files)
				{
					// Build the destination full path using the destination path and the current filename
					var dest_path = Path.Combine(dst_path, Path.GetFileName(current_file));

					// Copy the file with overwritting
					CopyFileAndOverwrite(current_file, dest_path);
				}
			}

			/// <summary>
			/// Copies every file under src_root_path into the same relative path below dst_path,
			/// creating folders as needed and keeping write times. Only files are listed, so empty
			/// source folders are not recreated.
			/// </summary>
			public void CopyDirectoryAndOverwrite(string src_root_path, string dst_path)
			{
				var src_files = Directory.GetFiles(src_root_path, "*", SearchOption.AllDirectories);

				// The relative part is found by trimming trailing separators from the root and
				// skipping one more character. For example, with root C:\src\ the trimmed root
				// C:\src has length 6, so C:\src\sub\a.txt gives sub\a.txt. Any file whose full
				// path contains .svn anywhere is skipped.
				foreach (var current_file in src_files)
				{
					// Build the dest path using the dst_root (dst_path) and the current file without the src_root path
					var current_file_dest_path = Path.Combine(dst_path, current_file.Substring(src_root_path.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar).Length + 1));

					// Ignore SVN folder
					if (current_file.Contains(".svn"))
						continue;

					// Ensure destination path exists
					var current_file_dest_dir = Path.GetDirectoryName(current_file_dest_path);
					// Directory.CreateDirectory also creates any missing parent folders.
					if (Directory.Exists(current_file_dest_dir) == false)
					{
						Directory.CreateDirectory(current_file_dest_dir);
					}

					// Copy the file with overwritting
					CopyFileAndOverwrite(current_file, current_file_dest_path);
				}
			}

			#endregion CopyFileAndOverwrite

			#region GetFileSize
			/// <summary>
			/// Stores the length in bytes as an invariant-culture number, or an empty string when
			/// the file does not exist.
			/// </summary>
			public void GetFileSize(string path, string value)
			{
				var info = new FileInfo(path);
				if (info.Exists)
				{
					this.engine.SetVariable(value, info.Length.ToString(CultureInfo.InvariantCulture));
				}
				else
				{
					this.engine.SetVariable(value, "");
				}
			}
			#endregion GetFileSize

			#region GetFileLastWriteDate
			/// <summary>
			/// Stores the local last write time as "yyyy-MM-dd HH:mm:ss", or an empty string for a
			/// missing file. GenerateDateTime runs only when the file exists.
			/// </summary>
			public void GetFileLastWriteDate(string path, string fileDate)
			{
				var info = new FileInfo(path);
				if (info.Exists)
				{
					var lastWriteTime = info.LastWriteTime;
					this.engine.SetVariable(fileDate, lastWriteTime.ToString("yyyy-MM-dd HH:mm:ss"));
					GenerateDateTime(lastWriteTime);
				}
				else
				{
					this.engine.SetVariable(fileDate, "");
				}
			}
			#endregion GetFileLastWriteDate

			#region GetFileCreationDate
			public void GetFileCreationDate(string path, string fileDate)
			{
				var info = new FileInfo(path);
				if (info.Exists)
				{
					var creationTime = info.CreationTime;
					this.engine.SetVariable(fileDate, creationTime.ToString("yyyy-MM-dd HH:mm:ss"));
					GenerateDateTime(creationTime);
				}
				else
				{
					this.engine.SetVariable(fileDate, "");
				}
			}
			#endregion GetFileCreationDate

			#region GetFileAttribute
			/// <summary>
			/// Sets "1" when the file has any bit of the named attribute, otherwise "0". Enum.Parse
			/// ignores case here, so "readonly" works. A comma list such as "Hidden, System" gives
			/// "1" if either bit is set. An unknown name throws ArgumentException.
			/// </summary>
			public void GetFileAttribute(string path, string attribute_name, string attribute_value)
			{
				// Get the file attribute
				System.IO.FileAttributes file_attribute = System.IO.File.GetAttributes(path);
				System.IO.FileAttributes expected_attribute = (System.IO.FileAttributes)System.Enum.Parse(typeof(System.IO.FileAttributes), attribute_name, true);

				this.engine.SetVariable(attribute_value, ((file_attribute & expected_attribute) != 0) ? "1" : "0");
			}
			#endregion GetFileAttribute

			#region SetFileAttribute
			/// <summary>
			/// attribute_value "1" adds the attribute and "0" removes it; any other value changes
			/// nothing. The Compressed attribute goes to the Win32 helpers, and every other
			/// attribute is changed with File.SetAttributes on the bits read at the start.
			/// </summary>
			public void SetFileAttribute(string path, string attribute_name, string attribute_value)
			{
				// Get the file attribute
				System.IO.FileAttributes file_attribute = System.IO.File.GetAttributes(path);
				System.IO.FileAttributes expected_attribute = (System.IO.FileAttributes)System.Enum.Parse(typeof(System.IO.FileAttributes), attribute_name, true);

				// Add the new attribute
				if (attribute_value == "1")
				{
					if (expected_attribute == System.IO.FileAttributes.Compressed)
					{
						CompressWin32(path);
					}
					else
					{
						file_attribute |= expected_attribute;
						System.IO.File.SetAttributes(path, file_attribute);
					}
				}
				else if (attribute_value == "0")
				{
					if (expected_attribute == System.IO.FileAttributes.Compressed)
					{
						DecompressWin32(path);
					}
					else
					{
						file_attribute &= ~expected_attribute;
						System.IO.File.SetAttributes(path, file_attribute);
					}
				}
			}
			#endregion SetFileAttribute

			#region CheckFileSignature
			/// <summary>
			/// Sets "ok" when a signer certificate can be read from the file. Any exception, such
			/// as an unsigned or missing file, leaves an empty string. "ok" means only that a
			/// certificate was extracted.
			/// </summary>
			public void CheckFileSignature(string path, string value)
			{
				try
				{
					var cert = X509Certificate.CreateFromSignedFile(path);
					this.engine.SetVariable(value, cert == null ? "" : "ok");
				}
				catch
				{
					this.engine.SetVariable(value, "");
				}
			}
			#endregion CheckFileSignature

			#region GetFileSignatureExpirationDate
			/// <summary>
			/// Stores the signer certificate's expiration date, or an empty string when none can be
			/// read.
			/// </summary>
			public void GetFileSignatureExpirationDate(string path, string value)
			{
				try
				{
					var cert = X509Certificate.CreateFromSignedFile(path);
					// GetExpirationDateString returns a date and time in the current culture's
					// format. Keeping the text before the first space leaves just the date part in
					// that same format.
					var date = cert.GetExpirationDateString().Split(' ')[0];
					this.engine.SetVariable(value, date);
				}
				catch
				{
					this.engine.SetVariable(value, "");
				}
			}
			#endregion GetFileSignatureExpirationDate

			#region GetFileSignatureSubject
			/// <summary>
			/// Stores the signer certificate's subject name, or an empty string if the file has no
			/// readable signature.
			/// </summary>
			public void GetFileSignatureSubject(string path, string value)
			{
				try
				{
					var cert = X509Certificate.CreateFromSignedFile(path);
					this.engine.SetVariable(value, cert.Subject);
				}
				catch
				{
					this.engine.SetVariable(value, "");
				}
			}
			#endregion GetFileSignatureSubject

			#region XmlValidate
			/// <summary>
			/// Validates xml, which is the document text and not a path, against the schemas it
			/// names. All errors go into one variable and all warnings into another, each message
			/// ending with CRLF. Two empty variables mean validation found nothing.
			/// </summary>
			public void XmlValidate(string xml, string errors_variable, string warnings_variable)
			{
				var settings = new XmlReaderSettings();
				var buffer_errors = new StringBuilder();
				var buffer_warnings = new StringBuilder();

				settings.ValidationType = ValidationType.Schema;
				// ProcessSchemaLocation makes the reader load the schemas named by the document's
				// schemaLocation attributes.
				settings.ValidationFlags |= XmlSchemaValidationFlags.ProcessSchemaLocation;
				settings.ValidationFlags |= XmlSchemaValidationFlags.ReportValidationWarnings;
				// With a handler attached, schema problems are collected here instead of thrown.
				// Newlines inside messages become CRLF to match the separators.
				settings.ValidationEventHandler += (sender, args) =>
				{
					switch (args.Severity)
					{
						case XmlSeverityType.Error:
							{
								buffer_errors.Append(args.Message.Replace("\n", "\r\n"));
								buffer_errors.Append("\r\n");

								break;
							}
						case XmlSeverityType.Warning:
							{
								buffer_warnings.Append(args.Message.Replace("\n", "\r\n"));
								buffer_warnings.Append("\r\n");

								break;
							}
					}
				};

				var reader = XmlReader.Create(new StringReader(xml), settings);

				// Reading to the end is what drives validation. A document that is not well-formed
				// still throws XmlException from Read.
				while (reader.Read())
				{
				}

				this.engine.SetVariable(errors_variable, buffer_errors.ToString());
				this.engine.SetVariable(warnings_variable, buffer_warnings.ToString());
			}
			#endregion XmlValidate

			#region Win32 compression routines
			// Interface code to handle compression and decompression
			// for files and directories.

			// Per-file compression via Windows API
			private static void CompressWin32(string file_name)
			{
				// CompressWin32 and DecompressWin32 differ only in the compressionFormat value, 1
				// or 0, sent with FSCTL_SET_COMPRESSION.
				int bytesReturned = 0;
				int FSCTL_SET_COMPRESSION = 0x9C040;
				short compressionFormat = 1;
				// The file is opened read-write with FileShare.None, so this fails with
				// IOException if another process has the file open.
				using (FileStream stream = System.IO.File.Open(file_name, System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite, System.IO.FileShare.None))
				{
					DeviceIoControl(stream.SafeFileHandle, FSCTL_SET_COMPRESSION, ref compressionFormat, 2, IntPtr.Zero, 0, ref bytesReturned, IntPtr.Zero);
				}
			}

			private static void DecompressWin32(string file_name)
			{
				int bytesReturned = 0;
				int FSCTL_SET_COMPRESSION = 0x9C040;
				short compressionFormat = 0;
				using (FileStream stream = System.IO.File.Open(file_name, System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite, System.IO.FileShare.None))
				{
					DeviceIoControl(stream.SafeFileHandle, FSCTL_SET_COMPRESSION, ref compressionFormat, 2, IntPtr.Zero, 0, ref bytesReturned, IntPtr.Zero);
				}
			}
			#endregion Win32 compression routines

			#region CreateDirectory
			public void CreateDirectory(string path)
			{
				System.IO.Directory.CreateDirectory(path);
			}
			#endregion CreateDirectory

			#region DeleteDirectory
			/// <summary>
			/// Deletes the folder and everything inside it; a missing folder is ignored.
			/// </summary>
			public void DeleteDirectory(string path)
			{
				if (System.IO.Directory.Exists(path))
				{
					System.IO.Directory.Delete(path, true);
				}
			}
			#endregion DeleteDirectory

			#region PrepareMail
			/// <summary>
			/// Starts a new SMTP mail on port 25 with one recipient and a plain body. Any mail
			/// still being built is discarded by SmtpBegin.
			/// </summary>
			public void PrepareMail(string server, string from_addr, string to_addr, string subject, string body)
			{
				this.SmtpBegin(server, "25");
				this.SmtpFrom(from_addr);
				this.SmtpTo(to_addr);
				this.SmtpSubject(subject);
				this.SmtpBody(body);
			}

			/// <summary>
			/// Attaches the file under its own file name after preparing the mail.
			/// </summary>
			public void PrepareMailAttachment(string server, string from_addr, string to_addr, string subject, string body, string path, string mime_type)
			{
				this.PrepareMail(server, from_addr, to_addr, subject, body);
				this.SmtpAttachFile(path, Path.GetFileName(path), mime_type);
			}

			/// <summary>
			/// If sending throws, SmtpEnd is skipped and the mail object remains until the next
			/// SmtpBegin disposes it.
			/// </summary>
			public void SendMail()
			{
				this.SmtpSend();
				this.SmtpEnd();
			}
			#endregion PrepareMail
			
#region Batch/Smtp
			/// <summary>
			/// Must run before any other Smtp* command, because they all use the mail object
			/// created here. The port is parsed as an invariant-culture integer, so a non-numeric
			/// value throws FormatException.
			/// </summary>
			public void SmtpBegin(string server, string port)
			{
				// Disposes a mail left from an earlier SmtpBegin so that its recipients and
				// attachments are not reused.
				if (this.smtp != null)
				{
					this.smtp.Dispose();
					this.smtp = null;
				}

				this.smtp = new Quanotra.Mail.Mail();
				this.smtp.DefineSmtpServer(server, int.Parse(port, CultureInfo.InvariantCulture));
			}
			
			public void SmtpFrom(string address)
			{
				this.smtp.DefineFrom(address);
			}
			
			public void SmtpTo(string address)
			{
				this.smtp.AddTo(address);
			}
			
			public void SmtpCC(string address)
			{
				this.smtp.AddCC(address);
			}
			
			public void SmtpBCC(string address)
			{
				this.smtp.AddBcc(address);
			}
			
			public void SmtpSubject(string text)
			{
				this.smtp.DefineSubject(text);
			}
			
			public void SmtpBody(string text)
			{
				this.smtp.DefineBody(text);
			}

			public void SmtpBodyHtml(string text)
			{
				this.smtp.DefineHtmlBody(text);
			}

			public void SmtpCredentials(string username, string password)
			{
				this.smtp.DefineCredentials(username, password);
			}

			public void SmtpAttachText(string text, string name)
			{
				this.smtp.AddTextAttachment(text, name);
			}
			
			public void SmtpAttachFile(string path, string name, string mediaType)
			{
				this.smtp.AddFileAttachment(path, name, mediaType);
			}
			
			public void SmtpSend()
			{
				this.smtp.Send();
			}

			/// <summary>
			/// Never throws from sending: the error variable gets an empty string on success or the
			/// exception message on failure.
			/// </summary>
			public void SmtpSend(string error)
			{
				try
				{
					this.smtp.Send();
					this.engine.SetVariable(error, "");
				}
				catch(Exception ex)
				{
					this.engine.SetVariable(error, ex.Message);
				}
			}
			
			public void SmtpSendWithDialog()
			{
				this.SendWithDialog(() => this.SmtpSend());
			}

			public void SmtpSendWithDialog(string error)
			{
				this.SendWithDialog(() => this.SmtpSend(error));
			}

			/// <summary>
			/// Shows a small modeless window while send runs on the calling thread, then closes it
			/// whether send succeeds or throws.
			/// </summary>
			private void SendWithDialog(Action send)
			{
				// A small window tells the user that the mail is being sent, until send returns.
				using (var form = new System.Windows.Forms.Form())
				{
					form.Text            = "Mail";
					form.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
					form.ControlBox      = false;
					form.ShowInTaskbar   = false;
					form.StartPosition   = System.Windows.Forms.FormStartPosition.CenterScreen;
					form.ClientSize      = new System.Drawing.Size(280, 60);
					form.Controls.Add(new System.Windows.Forms.Label() { Text = "Sending the mail...", Dock = System.Windows.Forms.DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleCenter });

					// Engine.OwnerWindow is passed as the owner so the window stays in front of
					// that window.
					form.Show(Engine.OwnerWindow);
					// DoEvents lets the window paint before the blocking send starts. The window
					// is not repainted while send runs.
					System.Windows.Forms.Application.DoEvents();

					try
					{
						send();
					}
					finally
					{
						form.Close();
					}
				}
			}

			/// <summary>
			/// Requires an active mail; it disposes the mail and clears the field so the next mail
			/// starts with SmtpBegin.
			/// </summary>
			public void SmtpEnd()
			{
				this.smtp.Dispose();
				this.smtp = null;
			}
#endregion				
			
#region Batch/Mapi
			/// <summary>
			/// Replaces any message being built without sending it. All other Mapi* commands need
			/// this call first.
			/// </summary>
			public void MapiBegin()
			{
				this.mapi = new MapiMailMessage();
			}
			
			public void MapiTo(string address)
			{
				this.mapi.Recipients.Add(address, MapiMailMessage.RecipientType.To);
			}
			
			public void MapiCC(string address)
			{
				this.mapi.Recipients.Add(address, MapiMailMessage.RecipientType.Cc);
			}
			
			public void MapiBCC(string address)
			{
				this.mapi.Recipients.Add(address, MapiMailMessage.RecipientType.Bcc);
			}

			public void MapiSubject(string text)
			{
				this.mapi.Subject = text;
			}
			
			public void MapiBody(string text)
			{
				this.mapi.Body = text;
			}
			
			/// <summary>
			/// The path is made absolute against the current directory before it is stored.
			/// </summary>
			public void MapiAttachFile(string path)
			{
				path = System.IO.Path.GetFullPath(path);
				this.mapi.Files.Add(path);
			}
			
			/// <summary>
			/// Opens the send dialog, waits until it finishes, and stores its Error text, with an
			/// empty string meaning no error.
			/// </summary>
			public void MapiSendDialog(string variable)
			{
				try
				{
					// The failure text is set first, so if ShowDialog or Join throws, the empty
					// catch leaves this text in the variable.
					this.engine.SetVariable(variable, "General failure - MAPI SendDialog did not return through the normal path");
					
					this.mapi.ShowDialog().Join();
					
					this.engine.SetVariable(variable, this.mapi.Error ?? "");
				}
				catch
				{
				}
			}

			public void MapiEnd()
			{
				this.mapi = null;
			}
#endregion
			
#region Batch/Vix
			/// <summary>
			/// VixDefineMachine and VixDefineAccount each create the shared VirtualMachine if
			/// needed, so they can be called in either order. The other Vix* commands use that
			/// object directly and need one of them first.
			/// </summary>
			public void VixDefineMachine(string virtualMachineRootPath, string machineName)
			{
				if (this.vix == null)
				{
					this.vix = new VirtualMachine();
				}
				this.vix.VirtualMachineRootPath = virtualMachineRootPath;
				this.vix.MachineName = machineName;
			}

			public void VixDefineAccount(string userName, string password)
			{
				if (this.vix == null)
				{
					this.vix = new VirtualMachine();
				}
				this.vix.AccountName = userName;
				this.vix.AccountPassword = password;
			}

			public void VixRevertToSnapshot()
			{
				this.vix.RevertToSnapshot();
			}

			public void VixRevertToSnapshot(string name)
			{
				this.vix.RevertToSnapshot(name);
			}

			public void VixCopyFileFromHostToGuest(string hostPath, string guestPath)
			{
				this.vix.CopyFileFromHostToGuest(hostPath, guestPath);
			}

			public void VixCopyFileFromGuestToHost(string guestPath, string hostPath)
			{
				this.vix.CopyFileFromGuestToHost(guestPath, hostPath);
			}

			public void VixCreateDirectoryInGuest(string guestPath)
			{
				this.vix.CreateDirectoryInGuest(guestPath);
			}

			public void VixRunProgramInGuest(string program, string commandLine)
			{
				this.vix.RunProgramInGuest(program, commandLine);
			}

			public void VixPowerOn()
			{
				this.vix.PowerOn();
			}

			public void VixPowerOff()
			{
				this.vix.PowerOff();
			}
			#endregion

			#region Batch/Word
			/// <summary>
			/// The first three Word commands create the shared Word object on first use. It stays
			/// alive, keeping the chosen printer, until MicrosoftOfficeWordQuit disposes it.
			/// </summary>
			public void MicrosoftOfficeWordSetPrinter(string printerName)
			{
				if (this.msWord == null)
					this.msWord = new Quanotra.BatchTool.MicrosoftOffice.Word();
				this.msWord.DefinePrinter(printerName);
			}
			
			public void MicrosoftOfficeWordPrintDocument(string path)
			{
				if (this.msWord == null)
					this.msWord = new Quanotra.BatchTool.MicrosoftOffice.Word();
				this.msWord.PrintDocument(path);
			}

			public void MicrosoftOfficeWordExportDocumentAsPdf(string path, string outputPath)
			{
				if (this.msWord == null)
					this.msWord = new Quanotra.BatchTool.MicrosoftOffice.Word();
				this.msWord.ExportDocumentAsPdf(path, outputPath);
			}

			public void MicrosoftOfficeWordQuit()
			{
				if (this.msWord != null)
				{
					this.msWord.Dispose();
					this.msWord = null;
				}
			}
			/// <summary>
			/// Looks up the named dictionary and fills the template with it through
			/// Word.ReplaceOld. An unknown name throws InvalidOperationException.
			/// </summary>
			public void MicrosoftOfficeWordGenerateDocument(string templatePath, string outputPath, string dictionaryName)
			{
				Dictionary<string, string> dictionary;

				// The map lock is held only for the lookup and released before the dictionary's
				// own lock is taken, as in DictionarySet, so the two locks are never held
				// together.
				lock (this.engine.dictionaries)
				{
					this.engine.dictionaries.TryGetValue(dictionaryName, out dictionary);
				}
				if (dictionary != null)
				{
					// Holding the dictionary's lock during the replace keeps DictionarySet calls
					// on other threads from changing entries partway through.
					lock (dictionary)
					{
						Word.ReplaceOld(templatePath, outputPath, dictionary);
					}
				}
				else
				{
					throw new InvalidOperationException("Unknown dictionary " + dictionaryName);
				}			
			}

			/// <summary>
			/// Same lookup and locking as MicrosoftOfficeWordGenerateDocument, but the document is
			/// filled through Word.Replace.
			/// </summary>
			public void MicrosoftOfficeWordCreateDocument(string templatePath, string outputPath, string dictionaryName)
			{
				Dictionary<string, string> dictionary;

				lock (this.engine.dictionaries)
				{
					this.engine.dictionaries.TryGetValue(dictionaryName, out dictionary);
				}
				if (dictionary != null)
				{
					lock (dictionary)
					{
						Word.Replace(templatePath, outputPath, dictionary);
					}
				}
				else
				{
					throw new InvalidOperationException("Unknown dictionary " + dictionaryName);
				}
			}

			/// <summary>
			/// InjectTable1 fills a multi-column table and InjectTable2 a single-column one;
			/// neither uses the shared Word object.
			/// </summary>
			public void MicrosoftOfficeWordInjectTable1(string templatePath, string outputPath, string tableName, string tableData)
			{
				Quanotra.BatchTool.MicrosoftOffice.Word.ReplaceTableMultiColumn(templatePath, outputPath, tableName, tableData);
			}

			public void MicrosoftOfficeWordInjectTable2(string templatePath, string outputPath, string tableName, string tableData)
			{
				Quanotra.BatchTool.MicrosoftOffice.Word.ReplaceTableSingleColumn(templatePath, outputPath, tableName, tableData);
			}

			#endregion

			#region DictionarySet
			/// <summary>
			/// Creates the named dictionary on first use, then sets or overwrites the key. A later
			/// value for the same key replaces the earlier one.
			/// </summary>
			public void DictionarySet(string dictionaryName, string key, string value)
			{
				Dictionary<string, string> dictionary;

				lock (this.engine.dictionaries)
				{
					if (!this.engine.dictionaries.TryGetValue(dictionaryName, out dictionary))
					{
						dictionary = new Dictionary<string, string>();
						this.engine.dictionaries[dictionaryName] = dictionary;
					}
				}
				// Writes take the dictionary's own lock, the same one the Word document commands
				// hold while they read it.
				lock (dictionary)
				{
					dictionary[key] = value;
				}
			}
			#endregion DictionarySet

			#region Batch/Excel
			public void MicrosoftOfficeExcelCreateDocument(string outputPath, string data)
			{
				Quanotra.BatchTool.MicrosoftOffice.Excel.FillSpreadsheetDocument(outputPath, data);
			}

			/// <summary>
			/// Stores the sheet names one per line, separated by CRLF.
			/// </summary>
			public void MicrosoftOfficeExcelGetSheetNames(string inputPath, string variable)
			{
				var sheetNames = Quanotra.BatchTool.MicrosoftOffice.Excel.GetSpreadsheetDocumentSheetNames(inputPath);
				var text = string.Join("\r\n", sheetNames);

				this.engine.SetVariable(variable, text);
			}

			public void MicrosoftOfficeExcelLoadDocument(string inputPath, string variable)
			{
				MicrosoftOfficeExcelLoadDocument(inputPath, null, variable);
			}

			/// <summary>
			/// Stores the sheet as text with rows separated by CRLF and cells by tabs. For example
			/// the rows {"a","b\nc"} and {"d"} give "a\tb c" then "d" on the next line.
			/// </summary>
			public void MicrosoftOfficeExcelLoadDocument(string inputPath, string sheetName, string variable)
			{
				var values = Quanotra.BatchTool.MicrosoftOffice.Excel.LoadSpreadsheetDocument(inputPath, sheetName);
				var builder = new StringBuilder();

				foreach (var row in values)
				{
					if (builder.Length > 0)
					{
						builder.Append("\r\n");
					}

					// Newlines inside a cell become spaces so that one cell cannot split a row.
					builder.Append(string.Join("\t", row.Select(x => x.Replace("\n", " "))));
				}

				this.engine.SetVariable(variable, builder.ToString());
			}

			/// <summary>
			/// Reads the script lines from the current position up to the first blank line and
			/// stores them in the variable. It then moves the script position to that blank line,
			/// or to the end, so the engine does not run those lines as commands.
			/// </summary>
			public void Xml(string variable)
			{
				var builder = new StringBuilder();

				int lineNumber = this.engine.context.LineNumber;
				for (; lineNumber < this.engine.context.Lines.Length; lineNumber++)
				{
					var line = this.engine.context.Lines[lineNumber];

					if (line.Trim().Length == 0)
					{
						break;
					}

					// These prefixes are checked before trimming, so only comment lines that start
					// in the first column are skipped.
					if (line.StartsWith("#") || line.StartsWith("--"))
					{
						continue;
					}
					else if (line.TrimStart().StartsWith("{"))
					{
						// Lines whose first non-blank character is '{' get variable substitution
						// and are appended without a line break. The text that follows continues
						// on the same line.
						builder.Append(this.engine.SubstVariables(line));
					}
					else
					{
						// Other lines are copied as they are, each followed by a newline.
						builder.AppendLine(line);
					}
				}

				this.engine.SetVariable(variable, builder.ToString());
				this.engine.context.LineNumber = lineNumber;
			}

			#endregion

			#region SetVariable
			public void SetVariable(string variable, string value)
			{
				this.engine.SetVariable(variable, value);
			}
			#endregion SetVariable

			#region GetVariable
			/// <summary>
			/// Copies the value of variable into output_variable.
			/// </summary>
			public void GetVariable(string variable, string output_variable)
			{
				this.engine.SetVariable(output_variable, this.engine.GetVariable(variable));
			}
			#endregion GetVariable
		}
	}
}
