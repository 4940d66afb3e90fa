/*
 * Each test writes a script that drives many file commands in sequence inside the runner's folder.
 * It then checks the printed lines, the error stream and the files left on disk. The scripts use
 * IgnoreError and {Error} to observe refusals without stopping, and they rely on missing files
 * yielding empty values. A command that fails outright ends the script and is reported with the
 * script path and line. List flattens the folder tree into sorted relative paths for comparing the
 * final layout.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Xunit;

namespace BatchTool.Tests
{
	/// <summary>
	/// Jobs 6 to 9: file operations, text files, file attributes and file signatures.
	/// </summary>
	public class FileTests
	{
		[Fact]
		public void FilesAreCopiedMovedMeasuredAndDeleted()
		{
			using (var runner = new BatchToolRunner ())
			{
				Directory.CreateDirectory (runner.Path ("src/sub"));
				Directory.CreateDirectory (runner.Path ("src/.svn"));
				runner.Write ("src/a.txt", "alpha");
				runner.Write ("src/sub/b.txt", "beta");
				runner.Write ("src/c.log", "log");
				runner.Write ("src/.svn/entries", "svn");
				// A known write time lets the test see that the copy keeps the source's timestamp.
				File.SetLastWriteTime (runner.Path ("src/a.txt"), new DateTime (2001, 2, 3, 4, 5, 6));

				var result = runner.Run (
					"CopyFile src/a.txt, copy.txt\n" +
					"IgnoreError CopyFile src/c.log, copy.txt\n" +
					"If {Error} != \"\" : Echo refused\n" +
					"GetFileLastWriteDate copy.txt, written\n" +
					"Echo {written} {DateYear}\n" +
					"CopyFileAndOverwrite src/c.log, copy.txt\n" +
					"CreateDirectory dst/x\n" +
					"CopyFileToFolder src/a.txt, dst\n" +
					"CopyMultipleFilesAndOverwrite src, *.txt, dst/x\n" +
					"CopyDirectoryAndOverwrite src/, tree\n" +
					"MoveFile copy.txt, moved.txt\n" +
					"GetFileSize moved.txt, size\n" +
					"GetFileSize none.txt, none\n" +
					"GetFileLastWriteDate none.txt, noDate\n" +
					"Echo {size} [{none}] [{noDate}]\n" +
					"GetFileCreationDate moved.txt, created\n" +
					"Echo {created}\n" +
					"DeleteFile moved.txt\n" +
					"DeleteFile moved.txt\n" +
					"WaitForFileReady src/a.txt, 5\n" +
					"WaitForFileReady missing.txt, 0.2\n" +
					"DeleteDirectory src\n" +
					"DeleteDirectory src\n");

				var lines = result.Output.Split ('\n');

				// The run writes at least one warning but no error. Deleting a file or directory a
				// second time and waiting on a missing file do not stop the script.
				Assert.StartsWith ("Warning: ", result.Error);
				Assert.DoesNotContain ("Error", result.Error);
				// copy.txt already exists, so CopyFile is refused. The copy keeps the source's
				// write time, and GetFileLastWriteDate also sets DateYear. moved.txt holds the
				// three bytes of c.log after the overwrite, and a missing file gives an empty size
				// and date.
				Assert.Equal (new[] { "refused", "2001-02-03 04:05:06 2001", "3 [] []" }, new[] { lines[0], lines[1], lines[2] });
				// The moved file's creation date must lie between ten minutes before and one
				// minute after this check.
				Assert.InRange ((DateTime.Now - DateTime.ParseExact (lines[3], "yyyy-MM-dd HH:mm:ss", null)).TotalMinutes, -1, 10);
				// dst/x gets only a.txt because the pattern copy does not descend into sub. tree
				// gets everything except the .svn folder. src, copy.txt and moved.txt are gone.
				Assert.Equal (
					new[] { "dst", "dst/a.txt", "dst/x", "dst/x/a.txt", "script.bat", "tree", "tree/a.txt", "tree/c.log", "tree/sub", "tree/sub/b.txt" },
					FileTests.List (runner.Folder));
			}
		}

		[Fact]
		public void TextFilesAreWrittenAppendedReadAndInsertedIntoLines()
		{
			using (var runner = new BatchToolRunner ())
			{
				// The text contains braces to show that contents read through {file:...} are not
				// expanded again.
				runner.Write ("braces.txt", "a}}b{c\nd");

				// The C# text {\\n} reaches the script as {\n}, which writes a line break.
				// {file:name} reads the file named by the variable name, while {file::braces.txt}
				// reads the file named literally.
				var result = runner.Run (
					"TextFileWrite t.txt, \"one{\\n}two\"\n" +
					"TextFileAppend t.txt, \"{\\n}three\"\n" +
					"TextFileRead t.txt, shared:text\n" +
					"Echo [{shared:text}]\n" +
					"Set name = braces.txt\n" +
					"Echo [{file:name}] [{file::braces.txt}]\n" +
					"UTF8FileWrite u.txt, \"x{\\n}\"\n" +
					"UTF8FileAppend u.txt, y\n" +
					"UTF8FileRead u.txt, shared:u\n" +
					"Echo [{shared:u}]\n" +
					"IgnoreError Echo {file:nothing}\n" +
					"Echo {Error}\n" +
					"Echo {file::missing.txt}\n");

				Assert.Equal (
					"[one\ntwo\nthree]\n[a}}b{c\nd] [a}}b{c\nd]\n[x\ny]\nCannot find variable 'nothing' in {file:nothing} directive.\n",
					result.Output);
				// A missing file in {file::...} is an error that ends the script. It is reported
				// on standard error together with the failing script line.
				Assert.Contains ("missing.txt", result.Error);
				Assert.EndsWith (", line 13\n", result.Error);
				// On disk the written line breaks are CRLF.
				Assert.Equal ("one\r\ntwo\r\nthree", File.ReadAllText (runner.Path ("t.txt")));
				// The UTF-8 file holds a byte order mark followed by four bytes: x, CR, LF and y.
				Assert.Equal (Encoding.UTF8.GetPreamble ().Length + 4, File.ReadAllBytes (runner.Path ("u.txt")).Length);
				Assert.Equal ("x\r\ny", File.ReadAllText (runner.Path ("u.txt")));
			}
		}

		[Fact]
		public void FileAttributesAreReadAndSetAndCompressionNeedsWindows()
		{
			using (var runner = new BatchToolRunner ())
			{
				runner.Write ("f.txt", "f");
				runner.Write ("g.txt", "g");

				var result = runner.Run (
					"GetFileAttribute f.txt, ReadOnly, before\n" +
					"SetFileAttribute f.txt, readonly, 1\n" +
					"GetFileAttribute f.txt, ReadOnly, during\n" +
					"SetFileAttribute f.txt, ReadOnly, 0\n" +
					"GetFileAttribute f.txt, ReadOnly, after\n" +
					"SetFileAttribute g.txt, ReadOnly, 1\n" +
					"GetFileAttribute ., Directory, directory\n" +
					"Echo {before}{during}{after} {directory}\n" +
					"SetFileAttribute f.txt, Compressed, 1\n" +
					"Echo never\n");

				// before, during and after give 0, 1 and 0, and the folder reports Directory as 1.
				// The lowercase readonly is accepted like ReadOnly.
				Assert.Equal ("010 1\n", result.Output);
				// g.txt keeps its read-only flag, while f.txt was cleared again.
				Assert.Equal (FileAttributes.ReadOnly, File.GetAttributes (runner.Path ("g.txt")) & FileAttributes.ReadOnly);
				Assert.Equal (0, (int) (File.GetAttributes (runner.Path ("f.txt")) & FileAttributes.ReadOnly));
				// Setting Compressed needs a Windows device call. That call fails here and ends
				// the script at that command, so Echo never prints nothing.
				Assert.StartsWith ("Error: DeviceIoControl", result.Error);
				Assert.EndsWith (" in " + runner.Path ("script.bat") + ", line 9\n", result.Error);
			}
		}

		[Fact]
		public void FileSignaturesAreReadFromSignedFilesOnly()
		{
			using (var runner = new BatchToolRunner ())
			{
				// A library shipped next to BatchTool.exe serves as the signed file. BatchTool.exe
				// itself and the nonexistent missing.dll are the other two cases.
				var signed = Path.Combine (Path.GetDirectoryName (BatchToolRunner.ExePath), "DocumentFormat.OpenXml.dll");
				// {0} is the file, and {{a}} becomes {a} after string.Format, so the same four
				// script lines run for each file.
				var check  = "CheckFileSignature {0}, a\nGetFileSignatureSubject {0}, b\nGetFileSignatureExpirationDate {0}, c\nEcho [{{a}}] [{{b}}] [{{c}}]\n";

				var script = runner.Write ("script.bat", string.Format (check, signed) + string.Format (check, BatchToolRunner.ExePath) + string.Format (check, "missing.dll"));
				// The C locale is set so that the expiration date prints in the fixed pattern the
				// regex expects.
				var result = runner.RunFile (script, new Dictionary<string, string> { { "LANG", "C" }, { "LC_ALL", "C" } });
				var lines = result.Output.Split ('\n');

				// Only the signed file gives ok, a subject made of CN and O parts, and a date. The
				// other two files give three empty values without an error.
				Assert.Matches (@"^\[ok\] \[CN=Microsoft Corporation, O=Microsoft Corporation, .*\] \[\d\d/\d\d/\d{4}\]$", lines[0]);
				Assert.Equal ("[] [] []", lines[1]);
				Assert.Equal ("[] [] []", lines[2]);
			}
		}

		/// <summary>
		/// Returns every file and folder below the folder as a path relative to it. The ordinal
		/// sort puts each folder's path directly before the paths inside it.
		/// </summary>
		private static string[] List(string folder)
		{
			var entries = Directory.GetFileSystemEntries (folder, "*", SearchOption.AllDirectories);

			for (int i = 0; i < entries.Length; i++)
			{
				// Cuts off the folder and the separator after it, giving paths like
				// tree/sub/b.txt.
				entries[i] = entries[i].Substring (folder.Length + 1);
			}

			Array.Sort (entries, StringComparer.Ordinal);
			return entries;
		}
	}
}
