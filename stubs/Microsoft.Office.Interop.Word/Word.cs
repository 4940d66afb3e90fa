// Stand-in for the Microsoft Word COM interop (Microsoft.Office.Interop.Word): there is no Word
// and no COM here. It holds only the members that BatchTool's MicrosoftOffice/Word.cs uses.
// PDF export hands the document to LibreOffice (soffice --headless --convert-to pdf). Printing
// copies the active document into a spool folder named after the selected printer, under the
// folder named by the WORD_SPOOL_FOLDER environment variable (default: <temp>/word-spool).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace Microsoft.Office.Interop.Word
{
	public enum WdAlertLevel
	{
		wdAlertsNone = 0,
	}

	public enum WdExportFormat
	{
		wdExportFormatPDF = 17,
	}

	public enum WdExportOptimizeFor
	{
		wdExportOptimizeForPrint = 0,
	}

	public enum WdExportRange
	{
		wdExportAllDocument = 0,
	}

	public enum WdExportItem
	{
		wdExportDocumentContent = 0,
	}

	public enum WdExportCreateBookmarks
	{
		wdExportCreateWordBookmarks = 2,
	}

	public class Options
	{
		public bool PrintBackground
		{
			get;
			set;
		}
	}

	public class Application
	{
		public Application()
		{
			this.Options   = new Options ();
			this.Documents = new Documents ();
			this.WordBasic = new WordBasic (this);
			this.Printer   = "Default";
		}

		public Options Options
		{
			get;
			private set;
		}

		public WdAlertLevel DisplayAlerts
		{
			get;
			set;
		}

		public object WordBasic
		{
			get;
			private set;
		}

		public Documents Documents
		{
			get;
			private set;
		}

		/// <summary>
		/// Every argument is ignored in this stub, unlike Word, which prints with the given copies,
		/// range, pages and other settings. Here the active document's file is only copied
		/// unchanged, replacing an earlier copy of the same name.
		/// </summary>
		public void PrintOut(ref object background, ref object append, ref object range, ref object outputFileName,
			ref object from, ref object to, ref object item, ref object copies, ref object pages, ref object pageType,
			ref object printToFile, ref object collate, ref object fileName, ref object activePrinterMacGX,
			ref object manualDuplexPrint, ref object printZoomColumn, ref object printZoomRow,
			ref object printZoomPaperWidth, ref object printZoomPaperHeight)
		{
			var document = this.Documents.Active;

			if (document == null)
			{
				throw new InvalidOperationException ("No document is open.");
			}

			var spool  = Environment.GetEnvironmentVariable ("WORD_SPOOL_FOLDER");
			var folder = Path.Combine (string.IsNullOrEmpty (spool) ? Path.Combine (Path.GetTempPath (), "word-spool") : spool, this.Printer);

			Directory.CreateDirectory (folder);
			File.Copy (document.FullName, Path.Combine (folder, Path.GetFileName (document.FullName)), true);
		}

		/// <summary>
		/// The arguments are ignored and open documents are dropped without saving, unlike Word,
		/// which can save them first according to saveChanges.
		/// </summary>
		public void Quit(ref object saveChanges, ref object originalFormat, ref object routeDocument)
		{
			this.Documents.CloseAll ();
		}

		/// <summary>The printer chosen by WordBasic.FilePrintSetup.</summary>
		internal string Printer
		{
			get;
			set;
		}
	}

	public class WordBasic
	{
		public WordBasic(Application application)
		{
			this.application = application;
		}

		public void FilePrintSetup(string Printer, int DoNotSetAsSysDefault)
		{
			this.application.Printer = Printer;
		}


		private readonly Application application;
	}

	public class Documents
	{
		/// <summary>
		/// Only fileName is used in this stub; read-only, password, format and the other arguments
		/// are ignored, unlike Word, which honours them.
		/// </summary>
		public Document Open(ref object fileName, ref object confirmConversions, ref object readOnly,
			ref object addToRecentFiles, ref object passwordDocument, ref object passwordTemplate, ref object revert,
			ref object writePasswordDocument, ref object writePasswordTemplate, ref object format, ref object encoding,
			ref object visible, ref object openAndRepair, ref object documentDirection, ref object noEncodingDialog,
			ref object xmlTransform)
		{
			var path = Path.GetFullPath ((string) fileName);

			// Opening for reading fails as Word does when the file is missing or locked.
			using (File.OpenRead (path))
			{
			}

			var document = new Document (this, path);
			this.open.Add (document);

			return document;
		}

		/// <summary>The document opened or activated last is the active one.</summary>
		internal Document Active
		{
			get
			{
				return this.open.Count == 0 ? null : this.open[this.open.Count - 1];
			}
		}

		internal void Remove(Document document)
		{
			this.open.Remove (document);
		}

		internal void Activate(Document document)
		{
			this.open.Remove (document);
			this.open.Add (document);
		}

		internal void CloseAll()
		{
			this.open.Clear ();
		}


		private readonly List<Document> open = new List<Document> ();
	}

	public class Document
	{
		internal Document(Documents documents, string fullName)
		{
			this.documents = documents;
			this.FullName  = fullName;
		}

		public string FullName
		{
			get;
			private set;
		}

		/// <summary>
		/// Only exportFormat and outputFileName are used, so range, from, to, item, bookmarks and
		/// the other options have no effect and the whole document is always converted, unlike
		/// Word. Any format but PDF throws here, though Word also exports XPS.
		/// </summary>
		public void ExportAsFixedFormat(string outputFileName, WdExportFormat exportFormat, bool openAfterExport,
			WdExportOptimizeFor optimizeFor, WdExportRange range, int from, int to, WdExportItem item,
			bool includeDocProps, bool keepIRM, WdExportCreateBookmarks createBookmarks, bool docStructureTags,
			bool bitmapMissingFonts, bool useISO19005_1, ref object fixedFormatExtClassPtr)
		{
			if (exportFormat != WdExportFormat.wdExportFormatPDF)
			{
				throw new NotSupportedException ("Export format " + exportFormat);
			}

			// A private LibreOffice profile per export, so parallel runs do not meet in one
			// LibreOffice instance.
			var work = Path.Combine (Path.GetTempPath (), "word-export-" + Guid.NewGuid ().ToString ("N"));
			Directory.CreateDirectory (work);

			try
			{
				var profile = new Uri (Path.Combine (work, "profile")).AbsoluteUri;
				var info    = new ProcessStartInfo ("soffice", string.Format ("-env:UserInstallation={0} --headless --convert-to pdf --outdir \"{1}\" \"{2}\"", profile, work, this.FullName))
				{
					UseShellExecute        = false,
					RedirectStandardOutput = true,
					RedirectStandardError  = true,
				};

				using (var process = Process.Start (info))
				{
					var output = process.StandardOutput.ReadToEndAsync ();
					var error  = process.StandardError.ReadToEndAsync ();

					if (!process.WaitForExit (120000))
					{
						process.Kill ();
						throw new TimeoutException ("LibreOffice did not finish the PDF export.");
					}

					var pdf = Path.Combine (work, Path.GetFileNameWithoutExtension (this.FullName) + ".pdf");

					if (!File.Exists (pdf))
					{
						throw new IOException ("LibreOffice wrote no PDF: " + output.Result + error.Result);
					}

					File.Copy (pdf, outputFileName, true);
				}
			}
			finally
			{
				Directory.Delete (work, true);
			}
		}

		public void Activate()
		{
			this.documents.Activate (this);
		}

		/// <summary>
		/// Nothing is saved, whatever saveChanges says, unlike Word.
		/// </summary>
		public void Close(ref object saveChanges, ref object originalFormat, ref object routeDocument)
		{
			this.documents.Remove (this);
		}


		private readonly Documents documents;
	}
}
