/*
 * Keeps a local message cache in one directory. Each message is stored as two files named by its
 * message Guid in "N" format: the data as .bin and the serialized header as .xml. An in-memory
 * header list answers queries. Reload rebuilds that list from the .xml files, deletes expired
 * messages and raises the serial counter to the highest serial id found. Find matches headers
 * against filters, merges the results and returns them in serial id order. The header list also
 * serves as the lock for itself and for the serial counter.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Quanotra.Messaging
{
	/// <summary>
	/// The <c>Repository</c> is used as a local message cache.
	/// </summary>
	public class Repository
	{
		public Repository(string path)
		{
			this.path = path;
			this.messageHeaders = new List<MessageHeader>();

			System.IO.Directory.CreateDirectory (this.path);
		}


		/// <summary>
		/// Gets the path to the repository.
		/// </summary>
		/// <value>The path.</value>
		public string Path
		{
			get
			{
				return this.path;
			}
		}

		/// <summary>
		/// Adds the specified message to the repository.
		/// </summary>
		/// <param name="message">The message.</param>
		public void Add(Message message)
		{
			var name = Repository.GetFileName (message.Header);
			var path = System.IO.Path.Combine (this.path, name);

			// The data is written before the header, so if copying the data throws, no .xml file
			// is written and the header is not indexed. A null DataStream removes any old .bin
			// file of that name.
			Store.CopyStreamToFile (message.DataStream, path + ".bin");
			Store.CopyHeaderToFile (message.Header, path + ".xml");

			lock (this.messageHeaders)
			{
				this.messageHeaders.Add (message.Header);
			}
		}

		/// <summary>
		/// Deletes the specified message from the repository.
		/// </summary>
		/// <param name="message">The message.</param>
		public void Delete(Message message)
		{
			this.Delete (message.Header);
		}

		/// <summary>
		/// Deletes the specified message header from the repository.
		/// </summary>
		/// <param name="messageHeader">The message header.</param>
		public void Delete(MessageHeader messageHeader)
		{
			var name = Repository.GetFileName (messageHeader);
			var path = System.IO.Path.Combine (this.path, name);

			Store.DeleteFile (path + ".xml");
			Store.DeleteFile (path + ".bin");

			var id = messageHeader.Identity.Message;

			lock (this.messageHeaders)
			{
				// Removal goes by message Guid, so every entry with that id is removed, not only
				// the given header object.
				this.messageHeaders.RemoveAll (item => item.Identity.Message == id);
			}
		}

		/// <summary>
		/// Reloads this repository, indexing all message headers.
		/// </summary>
		public void Reload()
		{
			var headers = new List<MessageHeader> ();
			var now = DateTime.Now.ToUniversalTime ();

			foreach (var path in Directory.GetFiles (this.path, "*.xml", SearchOption.TopDirectoryOnly))
			{
				var data = File.ReadAllBytes (path);
				var item = Store.Deserialize<MessageHeader> (data);

				// An expiration of zero ticks means the message never expires. An expired header
				// has both of its files deleted here instead of being indexed.
				if ((item.Expiration.Ticks > 0) &&
					(item.Expiration < now))
				{
					this.Delete (item);
				}
				else
				{
					headers.Add (item);
				}
			}

			headers.Sort ((a, b) => Repository.Compare (a.SerialId, b.SerialId));

			lock (this.messageHeaders)
			{
				this.messageHeaders.Clear ();

				if (headers.Count > 0)
				{
					this.messageHeaders.AddRange (headers);

					// Math.Max keeps the counter from going back. If ids up to 10 were already
					// handed out but the files only reach 7, the next id is still 11.
					this.serialId = Math.Max (this.serialId, this.messageHeaders.Max (item => item.SerialId));
				}
			}
		}

		public long GetNextSerialId()
		{
			lock (this.messageHeaders)
			{
				// Pre-incremented under the lock, so concurrent callers get distinct ids: from a
				// counter of 7 the next call returns 8.
				return ++this.serialId;
			}
		}

		/// <summary>
		/// Finds the message headers matching the filters in the repository.
		/// </summary>
		/// <param name="filters">The filters.</param>
		/// <param name="maxCount">The maximum count.</param>
		/// <returns></returns>
		public IEnumerable<MessageHeader> Find(IEnumerable<MessageFilter> filters, int maxCount)
		{
			var result = new List<MessageHeader> ();
			var now = DateTime.Now.ToUniversalTime ();

			lock (this.messageHeaders)
			{
				// The filters are applied in turn and their results merged. result.Contains skips
				// a header that an earlier filter already took.
				foreach (var filter in filters)
				{
					var expiredItems = new List<MessageHeader> ();

					foreach (var item in Repository.Filter (this.messageHeaders, filter))
					{
						if (result.Contains (item) == false)
						{
							if ((item.Expiration.Ticks > 0) &&
								(item.Expiration < now))
							{
								expiredItems.Add (item);
							}
							else
							{
								result.Add (item);
							}
						}
					}

					// Expired headers are removed only after the filter's loop, because removing
					// from messageHeaders while Filter enumerates it would make the enumerator
					// throw. Only the in-memory entry goes; the files stay until Reload deletes
					// them.
					foreach (var item in expiredItems)
					{
						this.messageHeaders.Remove (item);
					}
				}
			}

			result.Sort ((a, b) => Repository.Compare (a.SerialId, b.SerialId));

			// The cut happens after sorting, so the lowest serial ids are kept: with ids 3, 5 and
			// 9 and a maxCount of 2, only 3 and 5 are returned.
			if (result.Count > maxCount)
			{
				result.RemoveRange (maxCount, result.Count - maxCount);
			}

			return result;
		}

		public string GetDataFilePath(Guid messageId)
		{
			// Builds the same name as GetFileName, so this is the .bin path that Add writes for
			// that message.
			var name = messageId.ToString ("N");

			return System.IO.Path.Combine (this.path, name) + ".bin";
		}

		/// <summary>
		/// Gets the file name from the header.
		/// </summary>
		/// <param name="messageHeader">The message header.</param>
		/// <returns></returns>
		public static string GetFileName(MessageHeader messageHeader)
		{
			return messageHeader.Identity.Message.ToString ("N");
		}

		/// <summary>
		/// Filters the message headers using the filter.
		/// </summary>
		/// <param name="messageHeaders">The message headers.</param>
		/// <param name="filter">The filter.</param>
		/// <returns></returns>
		private static IEnumerable<MessageHeader> Filter(IEnumerable<MessageHeader> messageHeaders, MessageFilter filter)
		{
			// A null or empty ChannelPattern matches every channel. A "regex:" prefix makes the
			// rest of the pattern a case-insensitive regular expression; any other pattern needs
			// an exact, case-insensitive match.
			System.Predicate<string> matchChannel = x => true;

			if (filter.ChannelPattern != null)
			{
				var pattern = filter.ChannelPattern;

				if (string.IsNullOrEmpty (pattern) == false)
				{
					if (pattern.StartsWith ("regex:"))
					{
						pattern = pattern.Substring (6);
						var regex = new Regex (pattern, RegexOptions.Singleline | RegexOptions.Compiled | RegexOptions.IgnoreCase);

						matchChannel = x => regex.IsMatch (x);
					}
					else
					{
						matchChannel = x => string.Equals (x, pattern, StringComparison.OrdinalIgnoreCase);
					}
				}
			}

			foreach (var item in messageHeaders)
			{
				// A header passes only if every criterion that is set holds: its serial id is at
				// least StartingSerialId, its channel matches, some reference names
				// ReferenceMessage, some reference names ReferenceSource (these may be different
				// references), and its own source matches Source. Guid.Empty switches a criterion
				// off. A header with null References fails either reference test.
				if (filter.StartingSerialId <= item.SerialId)
				{
					if (matchChannel (item.Channel))
					{
						if (filter.ReferenceMessage != Guid.Empty)
						{
							if (item.References == null)
							{
								continue;
							}
							
							var isReferenced = false;
							
							foreach (var reference in item.References)
							{
								if (reference.Message == filter.ReferenceMessage)
								{
									isReferenced = true;
									break;
								}
							}

							if (isReferenced == false)
							{
								continue;
							}
						}

						if (filter.ReferenceSource != Guid.Empty)
						{
							if (item.References == null)
							{
								continue;
							}
														
							var isReferenced = false;
							
							foreach (var reference in item.References)
							{
								if (reference.Source == filter.ReferenceSource)
								{
									isReferenced = true;
									break;
								}
							}

							if (isReferenced == false)
							{
								continue;
							}
						}

						if ((filter.Source != Guid.Empty) &&
							(item.Identity.Source != filter.Source))
						{
							continue;
						}

						yield return item;
					}
				}
			}
		}

		private static int Compare(long a, long b)
		{
			// Returns -1, 0 or 1 without subtracting, since casting a long difference to int could
			// overflow and flip the sign.
			if (a == b)
			{
				return 0;
			}
			else if (a < b)
			{
				return -1;
			}
			else
			{
				return 1;
			}
		}

		/// <summary>
		/// Highest serial id that is known or has been handed out, guarded by the messageHeaders
		/// lock.
		/// </summary>
		private long				serialId;
		private readonly string		path;
		private readonly List<MessageHeader> messageHeaders;
	}
}
