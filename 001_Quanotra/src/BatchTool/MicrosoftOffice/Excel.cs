/*
 * Writes and reads single-sheet .xlsx workbooks through the Open XML SDK. Writing first creates a
 * fresh workbook whose only sheet is named after the file and holds one empty inline-string cell.
 * It then reopens that file and replaces the worksheet content with one row of inline-string cells
 * per input row, optionally parsed first from a CSV string. Reading lists sheet names or loads one
 * sheet into rows of strings, resolving shared-string indexes and padding skipped columns with
 * empty strings so each value sits at its column position.
 */
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using DF = DocumentFormat.OpenXml;

namespace Quanotra.BatchTool.MicrosoftOffice
{
	public static class Excel
	{
		/// <summary>
		/// Fill a spreadsheet document
		/// </summary>
		/// <param name="outputDocumentPath">
		/// Path to the output document
		/// </param>
		/// <param name="tableData">
		/// Data of the table to insert in the output document
		/// </param>
		public static void FillSpreadsheetDocument(string outputDocumentPath, List<List<string>> tableData)
		{
			// Any existing file at the path is deleted here, so its content is replaced, not
			// extended; failures here surface with the creation message, outside this try.
			CreateSpreadsheetDocument(outputDocumentPath);
			try
			{
				using (DF.Packaging.SpreadsheetDocument document = DF.Packaging.SpreadsheetDocument.Open(outputDocumentPath, true))
				{
					// The newly created workbook has a single worksheet part, so First picks the
					// placeholder sheet.
					DF.Spreadsheet.Worksheet worksheet = document.WorkbookPart.WorksheetParts.First().Worksheet;
					SheetData sheetData = CreateSheetData(tableData);

					// Dropping the placeholder SheetData first keeps the worksheet to a single
					// SheetData element.
					worksheet.RemoveAllChildren();
					worksheet.Append(sheetData);

					worksheet.Save();
				}
			}
			catch (Exception ex)
			{
				Console.Error.WriteLine(ex.Message);

				// The error is printed to stderr and still rethrown, wrapped with the path, so
				// callers see the failure.
				throw new Exception("An error occured while inserting the data in '" + outputDocumentPath + "'.", ex);
			}
		}

		public static void FillSpreadsheetDocument(string outputDocumentPath, string tableData)
		{
			var parsedData = Common.Support.Utilities.ParseCsvTableString(tableData);

			FillSpreadsheetDocument(outputDocumentPath, parsedData);
		}

		/// <summary>
		/// Cells get no CellReference and are placed left to right; every value, numbers included,
		/// is stored as inline text, and empty input gives an empty SheetData.
		/// </summary>
		private static SheetData CreateSheetData(List<List<string>> tableData)
		{
			SheetData sheetData = new SheetData();

			foreach (List<string> rowData in tableData)
			{
				Row row = new Row();
				foreach (string cellData in rowData)
				{
					Cell cell = new Cell(
						new InlineString(
							new DF.Spreadsheet.Text(cellData)
						)
					)
					{
						DataType = CellValues.InlineString
					};
					row.Append(cell);
				}
				sheetData.Append(row);
			}

			return sheetData;
		}

		public static List<string> GetSpreadsheetDocumentSheetNames(string documentPath)
		{

			List<string> sheetNames = new List<string>();
			using (SpreadsheetDocument document = SpreadsheetDocument.Open(documentPath, false))
			{
				// Names come in the order of the workbook's Sheets element.
				foreach (var sheet in document.WorkbookPart.Workbook.GetFirstChild<Sheets>().Elements<Sheet>().ToArray())
				{
					sheetNames.Add(sheet.Name);
				}
			}

			return sheetNames;
		}

		public static List<List<string>> LoadSpreadsheetDocument(string documentPath, string sheetName)
		{
			List<List<string>> tableData = new List<List<string>>();

			using (SpreadsheetDocument document = SpreadsheetDocument.Open(documentPath, false))
			{
				var sheets = document.WorkbookPart.Workbook.GetFirstChild<Sheets>().Elements<Sheet>();
				// A null or empty name takes the first sheet, and First throws if there is none;
				// an unknown name gives null and thus an empty result.
				var sheet = string.IsNullOrEmpty(sheetName) ? sheets.First() : sheets.FirstOrDefault(x => x.Name == sheetName);

				if (sheet != null)
				{
					string relationshipId = sheet.Id.Value;
					WorksheetPart worksheetPart = (WorksheetPart)document.WorkbookPart.GetPartById(relationshipId);
					Worksheet workSheet = worksheetPart.Worksheet;
					SheetData sheetData = workSheet.GetFirstChild<SheetData>();
					// Rows are read as listed, so gaps between row numbers are not padded; only
					// columns inside a row are.
					IEnumerable<Row> rows = sheetData.Descendants<Row>();

					foreach (Row row in rows)
					{
						var rowData = new List<string>();

						var expectedColumnName = "A";
						// Descendants is walked again for Count and for ElementAt on every pass,
						// so a row of n cells costs on the order of n squared steps.
						for (int i = 0; i < row.Descendants<Cell>().Count(); i++)
						{
							Cell cell = row.Descendants<Cell>().ElementAt(i);

							var cellValue = GetCellValue(document, cell);

							// A cell without a reference takes the next column; otherwise the gap
							// up to the letter part of its reference, e.g. "AB" of "AB3", is padded.
							// A cell whose column never comes up would loop until three letters are
							// passed and NotSupportedException is thrown.
							while (cell.CellReference != null && cell.CellReference.Value.TrimEnd("0123456789".ToCharArray()) != expectedColumnName)
							{
								rowData.Add("");
								// Example: expected "A" and cell "C5" add "" for A and B, expected
								// reaches "C", then the value is added and expected moves to "D".
								expectedColumnName = GetNextColumn(expectedColumnName);
							}

							rowData.Add(cellValue);
							expectedColumnName = GetNextColumn(expectedColumnName);
						}

						tableData.Add(rowData);
					}
				}
			}

			return tableData;
		}

		/// <summary>
		/// Dispatches by name length; a name longer than three letters throws
		/// NotSupportedException.
		/// </summary>
		private static string GetNextColumn(string expectedColumnName)
		{
			switch (expectedColumnName.Length)
			{
				case 1: return GetNextColumnLevel1(expectedColumnName);
				case 2: return GetNextColumnLevel2(expectedColumnName);
				case 3: return GetNextColumnLevel3(expectedColumnName);
				default: throw new NotSupportedException();
			}
		}

		private static string GetNextColumnLevel3(string expectedColumnName)
		{
			// Example: "AZZ" becomes Level2("AZ") = "BA" plus "A", giving "BAA".
			if (expectedColumnName[2] == 'Z')
			{
				return GetNextColumnLevel2(expectedColumnName.Substring(0, 2)) + "A";
			}
			else
			{
				return expectedColumnName.Substring(0, 2) + GetNextColumnLevel1(expectedColumnName.Substring(2, 1));
			}
		}

		private static string GetNextColumnLevel2(string expectedColumnName)
		{
			// Example: "AZ" gives "BA", and "ZZ" gives "AA" + "A" = "AAA", the step into three
			// letters.
			if (expectedColumnName[1] == 'Z')
			{
				return GetNextColumnLevel1(expectedColumnName.Substring(0, 1)) + "A";
			}
			else
			{
				return expectedColumnName.Substring(0, 1) + GetNextColumnLevel1(expectedColumnName.Substring(1, 1));
			}
		}

		private static string GetNextColumnLevel1(string expectedColumnName)
		{
			if (expectedColumnName == "Z")
			{
				return "AA";
			}
			else
			{
				// Adds one to the character code, so "A" gives "B"; a single uppercase letter is
				// expected.
				return ((Char)(((Int32)expectedColumnName[0]) + 1)).ToString();
			}
		}

		public static string GetCellValue(SpreadsheetDocument document, Cell cell)
		{
			SharedStringTablePart stringTablePart = document.WorkbookPart.SharedStringTablePart;
			// An inline-string cell holds its text in InlineString; a cell with neither, such as a
			// formatted empty cell, gives "".
			string value = cell.CellValue?.InnerText ?? cell.InlineString?.InnerText ?? "";

			// For shared-string cells the stored text is an index, e.g. "3" returns the fourth
			// entry of the shared string table; all other types return their raw stored text.
			if (cell.DataType != null && cell.DataType.Value == CellValues.SharedString)
			{
				return stringTablePart.SharedStringTable.ChildElements[Int32.Parse(value)].InnerText;
			}
			else
			{
				return value;
			}
		}

		/// <summary>
		/// Create a spreadsheet document
		/// </summary>
		/// <param name="documentPath">
		/// The path where to create the file
		/// </param>
		public static void CreateSpreadsheetDocument(string documentPath)
		{
			try
			{
				if (File.Exists(documentPath))
				{
					File.Delete(documentPath);
				}
				using (SpreadsheetDocument excelDoc = SpreadsheetDocument.Create(documentPath, SpreadsheetDocumentType.Workbook))
				{
					// The sheet is named after the file without its last extension, e.g.
					// "report.v2.xlsx" gives "report.v2"; a sheet name takes at most 31 characters
					// and none of : \ / ? * [ ], which become _.
					string fileName = new FileInfo(documentPath).Name;
					if (fileName.Contains('.'))
					{
						fileName = fileName.Substring(0, fileName.LastIndexOf('.'));
					}
					// Example: "a:b*c.xlsx" gives "a_b_c".
					fileName = new string(fileName.Select(c => ":\\/?*[]".IndexOf(c) < 0 ? c : '_').Take(31).ToArray());
					WorkbookPart workbookPart = excelDoc.AddWorkbookPart();
					WorksheetPart worksheetPart = workbookPart.AddNewPart<WorksheetPart>();
					// The placeholder row with one empty cell is what FillSpreadsheetDocument
					// later removes.
					worksheetPart.Worksheet =
						new Worksheet(
							new SheetData(
								new Row(
									new Cell()
									{
										DataType = CellValues.InlineString,
										InlineString = new InlineString(
											new DF.Spreadsheet.Text("")
										)
									}
								)
							)
						);
					worksheetPart.Worksheet.Save();

					// The sheet points to the worksheet through the relationship id from
					// GetIdOfPart, and SheetId 1 is its only entry.
					workbookPart.Workbook =
						new Workbook(
							new Sheets(
								new Sheet()
								{
									Id = workbookPart.GetIdOfPart(worksheetPart),
									SheetId = 1,
									Name = fileName
								}
							)
						);
					workbookPart.Workbook.Save();
				}
			}
			catch (Exception ex)
			{
				Console.Error.WriteLine(ex.Message);

				// Creation errors are printed and rethrown wrapped with the path, like the fill
				// errors.
				throw new Exception("An error occured while creating '" + documentPath + "'." , ex);
			}
		}
	}
}
