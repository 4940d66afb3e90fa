/*
 * Static helpers used across the messaging code. They cover DataContract XML serialization, stream
 * and file copying, file reads and deletes that tolerate failure, parsing of simple "key: value"
 * settings files, and well-known directory paths. Where a missing file is a normal case, errors
 * are swallowed: ReadFileLines returns null and DeleteFile does nothing.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml;

namespace Quanotra.Messaging
{
	public static class Store
	{
		public static byte[] Serialize<T>(T value)
		{
			using (var stream = new MemoryStream ())
			{
				using (var writer = XmlDictionaryWriter.CreateTextWriter (stream))
				{
					var serializer = new DataContractSerializer (typeof (T));
					serializer.WriteObject (writer, value);
					// The flush pushes buffered XML into the stream before ToArray reads it.
					writer.Flush ();

					return stream.ToArray ();
				}
			}
		}

		public static T Deserialize<T>(byte[] data)
		{
			// A new quotas object has the default limits, not the Max quotas that the bindings
			// use.
			var quotas = new XmlDictionaryReaderQuotas ();

			using (var stream = new MemoryStream (data))
			{
				using (var reader = XmlDictionaryReader.CreateTextReader (stream, quotas))
				{
					var serializer = new DataContractSerializer (typeof (T));
					return (T) serializer.ReadObject (reader);
				}
			}
		}

		public static int CopyStreamToFile(Stream input, string path)
		{
			// A null input means there is no data: any old file at that path is removed and -1 is
			// returned instead of a byte count.
			if (input == null)
			{
				DeleteFile (path);
				return -1;
			}
			else
			{
				try
				{
					using (var output = new FileStream (path, FileMode.Create, FileAccess.Write, FileShare.None))
					{
						var copied = Store.CopyStream (input, output);

						output.Flush ();
						// Sets the file length to exactly the number of bytes copied. If copying
						// fails, the partial file is deleted and the exception is rethrown.
						output.SetLength (copied);

						return copied;
					}
				}
				catch
				{
					DeleteFile (path);
					throw;
				}
			}
		}


		public static void DeleteFile(string path)
		{
			try
			{
				if ((string.IsNullOrEmpty (path) == false) &&
					(System.IO.File.Exists (path)))
				{
					File.Delete (path);
				}
			}
			catch
			{
			}
		}


		public static int CopyStream(Stream input, Stream output)
		{
			// Copies in 64 KB chunks until Read returns 0 and returns the total. The input is read
			// to its end, and neither stream is closed or rewound.
			var buffer = new byte[65536];
			var total = 0;
			var n = input.Read (buffer, 0, buffer.Length);

			while (n > 0)
			{
				output.Write (buffer, 0, n);
				total += n;
				n = input.Read (buffer, 0, buffer.Length);
			}

			return total;
		}


		public static void CopyHeaderToFile(MessageHeader header, string path)
		{
			File.WriteAllBytes (path, Store.Serialize (header));
		}

		public static string[] ReadFileLines(string path)
		{
			try
			{
				if (File.Exists (path))
				{
					return File.ReadAllLines (path);
				}
			}
			catch
			{
			}

			return null;
		}

		public static Dictionary<string, string> LoadSettings(string path)
		{
			var result = new Dictionary<string, string> ();
			var lines  = Store.ReadFileLines (path);

			if (lines != null)
			{
				foreach (var rawLine in lines)
				{
					var line = rawLine.Trim ();

					// After trimming, blank lines and lines that start with # or // are treated as
					// comments.
					if ((line.Length == 0) ||
						(line.StartsWith ("#")) ||
						(line.StartsWith ("//")))
					{
						continue;
					}

					// Splits at the first colon, so "Key : a:b" gives the key "Key" and the value
					// "a:b". A line with no colon becomes a key with an empty value, and a later
					// duplicate key overwrites an earlier one.
					var pos = line.IndexOf (':');
					var key = null as string;
					var value = "";

					if (pos < 0)
					{
						key = line;
					}
					else
					{
						key = line.Substring (0, pos).TrimEnd ();
						value = line.Substring (pos + 1).TrimStart ();
					}

					result[key] = value;
				}
			}

			return result;
		}

		public static class Directories
		{
			public static string CommonAppDataRevision
			{
				get
				{
					return System.Windows.Forms.Application.CommonAppDataPath;
				}
			}

			public static string CommonAppData
			{
				get
				{
					// GetDirectoryName drops the last folder of the WinForms CommonAppDataPath, so
					// the result is that folder's parent.
					return System.IO.Path.GetDirectoryName (Store.Directories.CommonAppDataRevision);
				}
			}

			public static string UserAppDataRevision
			{
				get
				{
					return System.Windows.Forms.Application.UserAppDataPath;
				}
			}

			public static string UserAppData
			{
				get
				{
					return System.IO.Path.GetDirectoryName (Store.Directories.UserAppDataRevision);
				}
			}

			public static string Executable
			{
				get
				{
					var exe = System.Windows.Forms.Application.ExecutablePath;
					var root = System.IO.Path.GetPathRoot (exe);
					var dir = System.IO.Path.GetDirectoryName (exe);

					System.IO.Path.Combine (root, dir);

					return System.Windows.Forms.Application.StartupPath;
				}
			}

			public static string ExecutableRoot
			{
				get
				{
					var path = Directories.Executable;

					//	Drop "\bin\{Debug|Release}" if needed ...
					var pathDebug = "\\bin\\Debug";
					var pathRelease = "\\bin\\Release";
					var pathNUnit = "\\nunit";

					// At most one suffix is removed, checked in this order. For the nunit case,
					// everything from the first "\nunit" onward is cut, so "C:\x\nunit\bin"
					// becomes "C:\x".
					if (path.EndsWith (pathDebug))
					{
						path = path.Substring (0, path.Length - pathDebug.Length);
					}
					else if (path.EndsWith (pathRelease))
					{
						path = path.Substring (0, path.Length - pathRelease.Length);
					}
					else if (path.Contains (pathNUnit))
					{
						path = path.Substring (0, path.IndexOf (pathNUnit));
					}

					return path;
				}
			}

			public static string InitialDirectory
			{
				get
				{
					return Directories.initialDirectory;
				}
			}

			public static string ProgramFiles
			{
				get
				{
					return System.Environment.GetFolderPath (System.Environment.SpecialFolder.ProgramFiles);
				}
			}

			public static string Windows
			{
				get
				{
					// The parent of the System folder.
					return System.IO.Path.GetDirectoryName (System.Environment.GetFolderPath (System.Environment.SpecialFolder.System));
				}
			}

			/// <summary>
			/// Captured when the Store type is first initialized, so later changes to the current
			/// directory do not affect it.
			/// </summary>
			private static readonly string initialDirectory = System.IO.Directory.GetCurrentDirectory ();
		}
	}
}
