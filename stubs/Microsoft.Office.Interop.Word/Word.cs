// Stand-in for the Microsoft Word COM interop (Microsoft.Office.Interop.Word): there is no Word
// and no COM here. It holds only the members that BatchTool's MicrosoftOffice/Word.cs uses.
using System;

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
			this.Documents = new Documents (this);
			this.WordBasic = new WordBasic (this);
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

		public void PrintOut(ref object background, ref object append, ref object range, ref object outputFileName,
			ref object from, ref object to, ref object item, ref object copies, ref object pages, ref object pageType,
			ref object printToFile, ref object collate, ref object fileName, ref object activePrinterMacGX,
			ref object manualDuplexPrint, ref object printZoomColumn, ref object printZoomRow,
			ref object printZoomPaperWidth, ref object printZoomPaperHeight)
		{
			throw new NotImplementedException ();
		}

		public void Quit(ref object saveChanges, ref object originalFormat, ref object routeDocument)
		{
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
			throw new NotImplementedException ();
		}


		private readonly Application application;
	}

	public class Documents
	{
		public Documents(Application application)
		{
			this.application = application;
		}

		public Document Open(ref object fileName, ref object confirmConversions, ref object readOnly,
			ref object addToRecentFiles, ref object passwordDocument, ref object passwordTemplate, ref object revert,
			ref object writePasswordDocument, ref object writePasswordTemplate, ref object format, ref object encoding,
			ref object visible, ref object openAndRepair, ref object documentDirection, ref object noEncodingDialog,
			ref object xmlTransform)
		{
			throw new NotImplementedException ();
		}


		private readonly Application application;
	}

	public class Document
	{
		public string FullName
		{
			get;
			private set;
		}

		public void ExportAsFixedFormat(string outputFileName, WdExportFormat exportFormat, bool openAfterExport,
			WdExportOptimizeFor optimizeFor, WdExportRange range, int from, int to, WdExportItem item,
			bool includeDocProps, bool keepIRM, WdExportCreateBookmarks createBookmarks, bool docStructureTags,
			bool bitmapMissingFonts, bool useISO19005_1, ref object fixedFormatExtClassPtr)
		{
			throw new NotImplementedException ();
		}

		public void Close(ref object saveChanges, ref object originalFormat, ref object routeDocument)
		{
		}
	}
}
