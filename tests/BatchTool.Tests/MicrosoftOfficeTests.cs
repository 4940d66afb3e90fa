/*
 * Runs BatchTool's Word and Excel verbs on documents built here with the Open XML SDK, then opens
 * the results again to check them. WriteDocx and AddSheet make the input templates and workbooks,
 * BatchToolRunner runs a script against them, and ReadBody or SpreadsheetDocument.Open read the
 * output. A test checks the script's error stream first and then the document content. The
 * printing tests point WORD_SPOOL_FOLDER at a folder where each print lands as a copy of the file
 * under a subfolder named after the selected printer.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using Xunit;
using S = DocumentFormat.OpenXml.Spreadsheet;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace BatchTool.Tests
{
	/// <summary>
	/// The Word and Excel verbs (jobs 17-19), run by BatchTool.exe on templates made here.
	/// </summary>
	public class MicrosoftOfficeTests
	{
		[Fact]
		public void GenerateDocumentReplacesTheDictionaryKeysInTheText()
		{
			using (var runner = new BatchToolRunner ())
			{
				MicrosoftOfficeTests.WriteDocx (runner.Path ("template.docx"), new W.Paragraph (new W.Run (new W.Text ("Dear #NAME# from #CITY#"))));

				// The same key is set twice; the later value, Alice, replaces Bob.
				var result = runner.Run (
					"DictionarySet d, #NAME#, Bob\n" +
					"DictionarySet d, #NAME#, Alice\n" +
					"DictionarySet d, #CITY#, Bern\n" +
					"MicrosoftOfficeWordGenerateDocument template.docx, out.docx, d\n");

				Assert.Equal ("", result.Error);
				// Only the placeholders in the text change; the text around them stays as it was.
				Assert.Equal ("Dear Alice from Bern", MicrosoftOfficeTests.ReadBody (runner.Path ("out.docx")).InnerText);
			}
		}

		[Fact]
		public void CreateDocumentReplacesContentControlsByTitleKeepingTheirFormatting()
		{
			using (var runner = new BatchToolRunner ())
			{
				MicrosoftOfficeTests.WriteDocx (runner.Path ("template.docx"),
					new W.SdtBlock (MicrosoftOfficeTests.Title ("Address"), new W.SdtContentBlock (new W.Paragraph (new W.Run (new W.RunProperties (new W.Bold ()), new W.Text ("address"))))),
					new W.Paragraph (
						new W.SdtRun (MicrosoftOfficeTests.Title ("Name"), new W.SdtContentRun (new W.Run (new W.RunProperties (new W.Italic ()), new W.Text ("name")))),
						new W.SdtRun (MicrosoftOfficeTests.Title ("Other"), new W.SdtContentRun (new W.Run (new W.Text ("other"))))),
					new W.Table (new W.TableRow (new W.SdtCell (MicrosoftOfficeTests.Title ("Amount"), new W.SdtContentCell (MicrosoftOfficeTests.Cell ("amount"))))));

				// The {\n} in the Address value becomes a line break inside the replaced control.
				var result = runner.Run (
					"DictionarySet d, Address, Line 1{\\n}Line 2\n" +
					"DictionarySet d, Name, Alice\n" +
					"DictionarySet d, Amount, 42\n" +
					"MicrosoftOfficeWordCreateDocument template.docx, out.docx, d\n");

				Assert.Equal ("", result.Error);

				var body = MicrosoftOfficeTests.ReadBody (runner.Path ("out.docx"));
				var runs = body.Descendants<W.Run> ().ToList ();

				// The controls that had a dictionary entry are removed along with their titles.
				// Other had no entry, so its control stays.
				Assert.Equal (new[] { "Other" }, body.Descendants<W.SdtAlias> ().Select (x => x.Val.Value));
				Assert.NotNull (runs[0].RunProperties.Bold);
				// The two-line value is split into two Text elements within the original bold run,
				// with one Break between them.
				Assert.Equal (new[] { "Line 1", "Line 2" }, runs[0].Elements<W.Text> ().Select (x => x.Text));
				Assert.Single (runs[0].Elements<W.Break> ());
				Assert.NotNull (runs[1].RunProperties.Italic);
				Assert.Equal ("Alice", runs[1].InnerText);
				// A cell-level control is replaced by a table cell holding the value.
				Assert.Equal ("42", body.Descendants<W.TableCell> ().Single ().InnerText);
			}
		}

		[Fact]
		public void InjectTable1FillsTheMarkedTableFromItsLayoutRowsWithCellStyles()
		{
			using (var runner = new BatchToolRunner ())
			{
				// Layout rows are marked by a $name$ text in their cells; the shading added to
				// this row is what each data line that starts with $Header$ must inherit.
				var header = MicrosoftOfficeTests.Row ("$Header$", "$Header$");
				foreach (var cell in header.Elements<W.TableCell> ())
				{
					cell.PrependChild (new W.TableCellProperties (new W.Shading { Fill = "CCCCCC" }));
				}

				MicrosoftOfficeTests.WriteDocx (runner.Path ("template.docx"),
					new W.Paragraph (new W.Run (new W.Text ("Items:"))),
					new W.Table (MicrosoftOfficeTests.Row ("$Items$", "$Items$"), header, MicrosoftOfficeTests.Row ("$Line$", "$Line$")));

				// Each data line names its layout row first. A value may begin with style elements
				// in brackets, ended by a |; those values are quoted so the brackets and bar reach
				// the verb whole.
				var result = runner.Run (
					"Set data = $Header$,Name,Qty{\\n}$Line$,\"[bold][fontsize=14]|Apple\",3{\\n}$Line$,Pear,\"[alignmenthorizontal=r]|5\"\n" +
					"MicrosoftOfficeWordInjectTable1 template.docx, out.docx, Items, {data}\n");

				Assert.Equal ("", result.Error);

				var rows = MicrosoftOfficeTests.ReadBody (runner.Path ("out.docx")).Descendants<W.TableRow> ().ToList ();
				var apple = rows[1].Descendants<W.Run> ().First ().RunProperties;

				// Only three rows remain, so the $Items$ marker row and both layout rows are
				// dropped from the output.
				Assert.Equal (new[] { "Name|Qty", "Apple|3", "Pear|5" }, MicrosoftOfficeTests.Texts (rows));
				Assert.Equal ("CCCCCC", rows[0].Descendants<W.Shading> ().First ().Fill.Value);
				Assert.NotNull (apple.Bold);
				// Word keeps font sizes in half-points, so [fontsize=14] is stored as 28.
				Assert.Equal ("28", apple.FontSize.Val.Value);
				// [alignmenthorizontal=r] becomes right justification of the paragraph in that
				// cell.
				Assert.Equal (W.JustificationValues.Right, rows[2].Descendants<W.Justification> ().Single ().Val.Value);
			}
		}

		[Fact]
		public void InjectTable2MakesOneCellOfEveryValueOfARow()
		{
			using (var runner = new BatchToolRunner ())
			{
				MicrosoftOfficeTests.WriteDocx (runner.Path ("template.docx"),
					new W.Table (MicrosoftOfficeTests.Row ("$Items$"), MicrosoftOfficeTests.Row ("$Line$")));

				var result = runner.Run (
					"Set data = $Line$,a,b{\\n}$Line$,c,d\n" +
					"MicrosoftOfficeWordInjectTable2 template.docx, out.docx, Items, {data}\n");

				Assert.Equal ("", result.Error);
				// The $Line$ layout row has one cell, but each output row has one cell for each of
				// its two values.
				Assert.Equal (new[] { "a|b", "c|d" }, MicrosoftOfficeTests.Texts (MicrosoftOfficeTests.ReadBody (runner.Path ("out.docx")).Descendants<W.TableRow> ()));
			}
		}

		[Fact]
		public void InjectTableRejectsAnUnknownStyleElementAndAMissingTable()
		{
			using (var runner = new BatchToolRunner ())
			{
				MicrosoftOfficeTests.WriteDocx (runner.Path ("template.docx"),
					new W.Table (MicrosoftOfficeTests.Row ("$Items$"), MicrosoftOfficeTests.Row ("$Line$")));

				// Both failures run under IgnoreError, so the script goes on and Echo {Error}
				// prints each message to the output.
				var result = runner.Run (
					"Set data = $Line$,\"[blink]|a\"\n" +
					"IgnoreError MicrosoftOfficeWordInjectTable1 template.docx, out.docx, Items, {data}\n" +
					"Echo {Error}\n" +
					"Set data = $Line$,a\n" +
					"IgnoreError MicrosoftOfficeWordInjectTable1 template.docx, out.docx, Missing, {data}\n" +
					"Echo {Error}\n");

				Assert.Contains ("Format error. Unknown Style element: blink\n", result.Output);
				Assert.Contains ("Table 'Missing' not found.\n", result.Output);
			}
		}

		[Fact]
		public void ExcelCreateDocumentWritesTheRowsIntoASheetNamedAfterTheFile()
		{
			using (var runner = new BatchToolRunner ())
			{
				var result = runner.Run (
					"Set data = a,b{\\n}c,d\n" +
					"MicrosoftOfficeExcelCreateDocument report.xlsx, {data}\n" +
					"MicrosoftOfficeExcelGetSheetNames report.xlsx, names\n" +
					"Echo {names}\n" +
					"MicrosoftOfficeExcelCreateDocument quarterly-report-[draft]-for-the-board.xlsx, {data}\n" +
					"MicrosoftOfficeExcelGetSheetNames quarterly-report-[draft]-for-the-board.xlsx, names\n" +
					"Echo {names}\n");

				Assert.Equal ("", result.Error);
				// A sheet name takes at most 31 characters, and no [ or ].
				Assert.Equal ("report\nquarterly-report-_draft_-for-th\n", result.Output);

				using (var document = SpreadsheetDocument.Open (runner.Path ("report.xlsx"), false))
				{
					var rows = document.WorkbookPart.WorksheetParts.Single ().Worksheet.Descendants<S.Row> ();
					// Each line of the data becomes a row, and each comma-separated value becomes
					// a cell.
					Assert.Equal (new[] { "a|b", "c|d" }, rows.Select (r => string.Join ("|", r.Elements<S.Cell> ().Select (c => c.InnerText))));
				}
			}
		}

		[Fact]
		public void ExcelLoadDocumentReadsSharedStringsOfTheFirstOrTheNamedSheet()
		{
			using (var runner = new BatchToolRunner ())
			{
				using (var document = SpreadsheetDocument.Create (runner.Path ("book.xlsx"), SpreadsheetDocumentType.Workbook))
				{
					var workbook = document.AddWorkbookPart ();
					// The second item is rich text in two runs, and the third holds a newline;
					// both check how shared strings are read back.
					workbook.AddNewPart<SharedStringTablePart> ().SharedStringTable = new S.SharedStringTable (
						new S.SharedStringItem (new S.Text ("Apple")),
						new S.SharedStringItem (new S.Run (new S.Text ("Pe")), new S.Run (new S.Text ("ar"))),
						new S.SharedStringItem (new S.Text ("two\nlines")),
						new S.SharedStringItem (new S.Text ("Stock")));
					workbook.Workbook = new S.Workbook (new S.Sheets ());

					// Prices is added first, so it is the first sheet that LoadDocument reads when
					// no sheet is named.
					MicrosoftOfficeTests.AddSheet (workbook, "Prices",
						new S.Row (MicrosoftOfficeTests.Shared ("A1", 0), new S.Cell { CellReference = "B1", CellValue = new S.CellValue ("3") }),
						new S.Row (MicrosoftOfficeTests.Shared ("A2", 1), MicrosoftOfficeTests.Shared ("C2", 2)));
					MicrosoftOfficeTests.AddSheet (workbook, "Stock", new S.Row (MicrosoftOfficeTests.Shared ("A1", 3)));
				}

				var result = runner.Run (
					"MicrosoftOfficeExcelLoadDocument book.xlsx, first\n" +
					"MicrosoftOfficeExcelLoadDocument book.xlsx, Stock, second\n" +
					"Echo {first}\n" +
					"Echo {second}\n");

				Assert.Equal ("", result.Error);
				// Cells are joined by tabs and rows by newlines. The runs join into Pear, C2
				// leaves an empty B column, and the newline inside a cell value is read as a
				// space.
				Assert.Equal ("Apple\t3\nPear\t\ttwo lines\nStock\n", result.Output);
			}
		}

		[Fact]
		public void ExcelLoadDocumentReadsBackACreatedTableAndPadsGapsByTheWholeColumnName()
		{
			using (var runner = new BatchToolRunner ())
			{
				using (var document = SpreadsheetDocument.Create (runner.Path ("gaps.xlsx"), SpreadsheetDocumentType.Workbook))
				{
					var workbook = document.AddWorkbookPart ();
					workbook.Workbook = new S.Workbook (new S.Sheets ());
					// B1 has a style but no value, and AB2 leaves columns A to AA empty in its
					// row.
					MicrosoftOfficeTests.AddSheet (workbook, "Gaps",
						new S.Row (new S.Cell { CellReference = "A1", CellValue = new S.CellValue ("1") }, new S.Cell { CellReference = "B1", StyleIndex = 1 }),
						new S.Row (new S.Cell { CellReference = "AB2", CellValue = new S.CellValue ("2") }));
				}

				var result = runner.Run (
					"Set data = Smith,\"Smith & Co, Ltd\"{\\n}a,b\n" +
					"MicrosoftOfficeExcelCreateDocument book.xlsx, {data}\n" +
					"MicrosoftOfficeExcelLoadDocument book.xlsx, table\n" +
					"MicrosoftOfficeExcelLoadDocument gaps.xlsx, gaps\n" +
					"Echo {table}\n" +
					"Echo {gaps}\n");

				Assert.Equal ("", result.Error);
				// B1 reads as an empty cell. AB is column 28 (26 + 2), so 27 tabs come before the
				// 2.
				Assert.Equal ("Smith\tSmith & Co, Ltd\na\tb\n1\t\n" + new string ('\t', 27) + "2\n", result.Output);
			}
		}

		[Fact]
		public void WordPrintsAnAlreadyOpenDocumentAgain()
		{
			using (var runner = new BatchToolRunner ())
			{
				MicrosoftOfficeTests.WriteDocx (runner.Path ("a.docx"), new W.Paragraph (new W.Run (new W.Text ("A"))));
				MicrosoftOfficeTests.WriteDocx (runner.Path ("b.docx"), new W.Paragraph (new W.Run (new W.Text ("B"))));

				// The document paths are absolute, so each print is keyed by full path and a.docx
				// is printed a second time after b.docx.
				var script = runner.Write ("script.bat",
					"MicrosoftOfficeWordSetPrinter P1\n" +
					"MicrosoftOfficeWordPrintDocument " + runner.Path ("a.docx") + "\n" +
					"MicrosoftOfficeWordSetPrinter P2\n" +
					"MicrosoftOfficeWordPrintDocument " + runner.Path ("b.docx") + "\n" +
					"MicrosoftOfficeWordSetPrinter P3\n" +
					"MicrosoftOfficeWordPrintDocument " + runner.Path ("a.docx") + "\n");
				var result = runner.RunFile (script, new Dictionary<string, string> { { "WORD_SPOOL_FOLDER", runner.Path ("spool") } });

				Assert.Equal ("", result.Error);
				// Each printer's spool folder holds exactly one file, which shows the later P3
				// print of a.docx went to P3 and not to P1.
				Assert.Equal (new[] { "a.docx", "b.docx", "a.docx" }, new[] { "P1", "P2", "P3" }.Select (p => Path.GetFileName (Directory.GetFiles (runner.Path (Path.Combine ("spool", p))).Single ())));
			}
		}

		[Fact]
		public void WordExportsAPdfAndPrintsIntoTheSelectedPrintersSpoolFolder()
		{
			using (var runner = new BatchToolRunner ())
			{
				MicrosoftOfficeTests.WriteDocx (runner.Path ("letter.docx"), new W.Paragraph (new W.Run (new W.Text ("Hello"))));

				// After MicrosoftOfficeWordQuit, the last print goes to the Default folder, so
				// quitting drops the printer that was selected before.
				var script = runner.Write ("script.bat",
					"MicrosoftOfficeWordExportDocumentAsPdf letter.docx, letter.pdf\n" +
					"MicrosoftOfficeWordSetPrinter Office Printer\n" +
					"MicrosoftOfficeWordPrintDocument letter.docx\n" +
					"MicrosoftOfficeWordQuit\n" +
					"MicrosoftOfficeWordPrintDocument letter.docx\n");
				var result = runner.RunFile (script, new Dictionary<string, string> { { "WORD_SPOOL_FOLDER", runner.Path ("spool") } });

				Assert.Equal ("", result.Error);
				Assert.StartsWith ("%PDF", File.ReadAllText (runner.Path ("letter.pdf")));
				// The spooled copy must match the source file byte for byte.
				Assert.Equal (File.ReadAllBytes (runner.Path ("letter.docx")), File.ReadAllBytes (runner.Path (Path.Combine ("spool", "Office Printer", "letter.docx"))));
				Assert.True (File.Exists (runner.Path (Path.Combine ("spool", "Default", "letter.docx"))));
			}
		}

		private static void WriteDocx(string path, params OpenXmlElement[] content)
		{
			using (var document = WordprocessingDocument.Create (path, WordprocessingDocumentType.Document))
			{
				// The given elements become the body in order, with no styles or other parts.
				document.AddMainDocumentPart ().Document = new W.Document (new W.Body (content));
			}
		}

		private static W.Body ReadBody(string path)
		{
			using (var document = WordprocessingDocument.Open (path, false))
			{
				// A deep copy of the body, so tests can read it after the package is closed at the
				// end of the using block.
				return (W.Body) document.MainDocumentPart.Document.Body.CloneNode (true);
			}
		}

		private static W.SdtProperties Title(string title)
		{
			// The verbs match a content control by this alias, the title shown in Word.
			return new W.SdtProperties (new W.SdtAlias { Val = title });
		}

		private static W.TableCell Cell(string text)
		{
			return new W.TableCell (new W.Paragraph (new W.Run (new W.Text (text))));
		}

		private static W.TableRow Row(params string[] texts)
		{
			// One cell per text, each with a single paragraph and run.
			return new W.TableRow (texts.Select (MicrosoftOfficeTests.Cell));
		}

		private static IEnumerable<string> Texts(IEnumerable<W.TableRow> rows)
		{
			// Renders each row as its cells' texts joined by |, for example a|b.
			return rows.Select (r => string.Join ("|", r.Elements<W.TableCell> ().Select (c => c.InnerText)));
		}

		private static S.Cell Shared(string reference, int index)
		{
			// The cell value is an index into the shared string table, not the text.
			return new S.Cell { CellReference = reference, DataType = S.CellValues.SharedString, CellValue = new S.CellValue (index.ToString ()) };
		}

		private static void AddSheet(WorkbookPart workbook, string name, params S.Row[] rows)
		{
			// The worksheet part and its Sheet entry are tied by the relationship id from
			// GetIdOfPart.
			var sheet = workbook.AddNewPart<WorksheetPart> ();
			sheet.Worksheet = new S.Worksheet (new S.SheetData (rows));

			var sheets = workbook.Workbook.Sheets;
			// SheetId is numbered 1, 2, ... in call order, since the count is taken before the new
			// sheet is appended.
			sheets.Append (new S.Sheet { Id = workbook.GetIdOfPart (sheet), SheetId = (uint) sheets.Count () + 1, Name = name });
		}
	}
}
