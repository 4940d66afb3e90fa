using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace Quanotra.ZipMe
{
	/// <summary>
	/// The entries of a zip archive held in memory: loaded from a stream, changed by name and
	/// written back to a file.
	/// </summary>
	public class ZipFile
	{
		public ZipFile()
		{
			this.entries = new List<ZipEntry> ();
		}

		/// <summary>
		/// The entry of that name, or an empty entry when none was loaded or added.
		/// </summary>
		public ZipEntry this[string name]
		{
			get
			{
				return this.entries.Find (x => x.Name == name) ?? new ZipEntry (name, null);
			}
		}

		/// <summary>
		/// Loads the entries whose name the filter accepts.
		/// </summary>
		public void LoadFile(Stream stream, Predicate<string> filter)
		{
			using (var archive = new ZipArchive (stream, ZipArchiveMode.Read, true))
			{
				foreach (var entry in archive.Entries)
				{
					if (filter (entry.FullName))
					{
						using (var input = entry.Open ())
						using (var buffer = new MemoryStream ())
						{
							input.CopyTo (buffer);
							this.AddEntry (entry.FullName, buffer.ToArray ());
						}
					}
				}
			}
		}

		public void RemoveEntry(string name)
		{
			this.entries.RemoveAll (x => x.Name == name);
		}

		public void AddEntry(string name, byte[] data)
		{
			this.entries.Add (new ZipEntry (name, data));
		}

		/// <summary>
		/// Writes every entry to a new archive at path.
		/// </summary>
		public void SaveFile(string path)
		{
			using (var archive = new ZipArchive (File.Create (path), ZipArchiveMode.Create))
			{
				foreach (var entry in this.entries)
				{
					using (var output = archive.CreateEntry (entry.Name).Open ())
					{
						output.Write (entry.Data, 0, entry.Data.Length);
					}
				}
			}
		}


		private readonly List<ZipEntry> entries;
	}

	public class ZipEntry
	{
		public ZipEntry(string name, byte[] data)
		{
			this.Name = name;
			this.Data = data;
		}

		public string Name
		{
			get;
			private set;
		}

		public byte[] Data
		{
			get;
			private set;
		}

		public bool IsEmpty
		{
			get
			{
				return this.Data == null;
			}
		}
	}
}
