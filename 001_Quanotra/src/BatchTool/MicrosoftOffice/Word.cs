/*
 * Drives a Word instance over COM to print documents or export them to PDF, and also edits .docx
 * files directly to fill templates. The COM side shares one Application and a list of the
 * documents it opened. PrintDocument and ExportDocumentAsPdf look a path up in that list before
 * opening it, and Quit, which Dispose also reaches, closes them all and ends Word. The static side
 * copies the input to the output path, then edits the copy with the Open XML SDK: Replace swaps
 * titled content controls for text, and the ReplaceTable methods expand a marked template table
 * into generated rows. ReplaceOld instead rewrites the raw document.xml inside the zip with plain
 * string replacement.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using Quanotra.ZipMe;

namespace Quanotra.BatchTool.MicrosoftOffice
{
    /// <summary>
    /// An instance owns one running Word process from construction until Quit or Dispose; the
    /// static members need no instance and never touch Word.
    /// </summary>
    public class Word : System.IDisposable
    {
        #region Constructors

        public Word()
        {
            // Holds the documents this instance opens, so later calls can reuse them and Quit can
            // close them.
            this.documents = new List<Microsoft.Office.Interop.Word.Document>();
            this.application = new Microsoft.Office.Interop.Word.Application();
            // Background printing is turned off so each PrintOut call prints in the foreground
            // rather than handing the work to a background job.
            this.application.Options.PrintBackground = false;
            // Alerts are suppressed so no Word dialog waits for a user during batch work.
            this.application.DisplayAlerts = Microsoft.Office.Interop.Word.WdAlertLevel.wdAlertsNone;
        }

        #endregion

        #region Methods

        public void DefinePrinter(string printerName)
        {
            // WordBasic.FilePrintSetup allows to set the printer name without the port.
            object wordBasic = this.application.WordBasic;
            // Values pair with the names below by position: Printer gets printerName and
            // DoNotSetAsSysDefault gets 1.
            object[] parameters = { printerName, 1 };
            string[] names = { "Printer", "DoNotSetAsSysDefault" };
            // WordBasic is reachable only late-bound, so the call goes through reflection with
            // named arguments.
            wordBasic.GetType().InvokeMember("FilePrintSetup",
                    BindingFlags.InvokeMethod,
                    null,
                    wordBasic,
                    parameters,
                    null,
                    null,
                    names);
        }

        /// <summary>
        /// Returns false only when the document can't be found or opened; once it is open, errors
        /// from the print call are not caught and reach the caller.
        /// </summary>
        public bool PrintDocument(string documentPath)
        {
            // Missing.Value is passed for each optional COM argument so Word uses its default for
            // it.
            object missing = System.Reflection.Missing.Value;

            // Reuse open document if it is already open.
            Microsoft.Office.Interop.Word.Document doc = null;
            foreach (var openDoc in this.documents)
            {
                // Paths are compared case-insensitively with the full name Word reports, so
                // 'C:\Docs\A.docx' and 'c:\docs\a.docx' hit the same open document; a relative
                // path doesn't match here and goes on to the Open call.
                if (string.Equals(documentPath, openDoc.FullName, System.StringComparison.InvariantCultureIgnoreCase))
                {
                    doc = openDoc;
                    break;
                }
            }

            // Open document if not found.
            object filePath = documentPath;
            if (doc is null)
            {
                // Any failure from Open, such as a missing or unreadable file, is swallowed and
                // leaves doc null, which becomes the false result below.
                try
                {
                    doc = this.application.Documents.Open(
                       ref filePath, ref missing, ref missing,
                       ref missing, ref missing, ref missing,
                       ref missing, ref missing, ref missing,
                       ref missing, ref missing, ref missing,
                       ref missing, ref missing, ref missing, ref missing);
                }
                catch
                {
                }
            }

            if (doc is null)
            {
                return false;
            }

            // Add document to list of open docs.
            if (!this.documents.Contains(doc))
            {
                // Tracking the document keeps it open after this call, so repeated prints of one
                // path open it once, and Quit closes it later.
                this.documents.Add(doc);
            }


            // PrintOut is called on the application and prints Word's active document, so doc is
            // made the active one first.
            doc.Activate();
            this.application.PrintOut(
                ref missing, ref missing, ref missing, ref missing,
                ref missing, ref missing, ref missing, ref missing,
                ref missing, ref missing, ref missing, ref missing,
                ref missing, ref missing, ref missing, ref missing,
                ref missing, ref missing, ref missing);

            return true;
        }

        /// <summary>
        /// Opens or reuses the document the same way as PrintDocument, then writes a PDF of the
        /// whole document to outputPath. Returns false when the document can't be opened or the
        /// export throws; the document stays open in the list either way.
        /// </summary>
        public bool ExportDocumentAsPdf(string documentPath, string outputPath)
        {
            object missing = System.Reflection.Missing.Value;

            // Reuse open document if it is already open.
            Microsoft.Office.Interop.Word.Document doc = null;
            foreach (var openDoc in this.documents)
            {
                if (string.Equals(documentPath, openDoc.FullName, System.StringComparison.InvariantCultureIgnoreCase))
                {
                    doc = openDoc;
                    break;
                }
            }

            // Open document if not found.
            object filePath = documentPath;
            if (doc is null)
            {
                try
                {
                    doc = this.application.Documents.Open(
                       ref filePath, ref missing, ref missing,
                       ref missing, ref missing, ref missing,
                       ref missing, ref missing, ref missing,
                       ref missing, ref missing, ref missing,
                       ref missing, ref missing, ref missing, ref missing);
                }
                catch
                {
                }
            }

            if (doc is null)
            {
                return false;
            }

            // Add document to list of open docs.
            if (!this.documents.Contains(doc))
            {
                this.documents.Add(doc);
            }

            if (doc != null)
            {
                // https://learn.microsoft.com/en-us/office/vba/api/word.document.exportasfixedformat
                string outputFilename = outputPath;
                Microsoft.Office.Interop.Word.WdExportFormat exportFormat = Microsoft.Office.Interop.Word.WdExportFormat.wdExportFormatPDF;
                bool openAfterExport = false;
                Microsoft.Office.Interop.Word.WdExportOptimizeFor exportOptimizeFor = Microsoft.Office.Interop.Word.WdExportOptimizeFor.wdExportOptimizeForPrint;
                // With the whole-document range, Word ignores from and to, so their zeros have no
                // effect.
                Microsoft.Office.Interop.Word.WdExportRange exportRange = Microsoft.Office.Interop.Word.WdExportRange.wdExportAllDocument;
                int from = 0;
                int to = 0;
                Microsoft.Office.Interop.Word.WdExportItem exportItem = Microsoft.Office.Interop.Word.WdExportItem.wdExportDocumentContent;
                // Document properties, rights-management info, Word bookmarks and structure tags
                // go into the PDF, and fonts that can't be embedded are drawn as bitmaps.
                // useISO19005_1 false asks for a regular PDF rather than PDF/A.
                bool includeDocProps = true;
                bool keepIrm = true;
                Microsoft.Office.Interop.Word.WdExportCreateBookmarks exportCreateBookmarks = Microsoft.Office.Interop.Word.WdExportCreateBookmarks.wdExportCreateWordBookmarks;
                bool exportDocStructureTags = true;
                bool bitmapMissingFonts = true;
                bool useISO19005_1 = false;

                try
                {
                    // A failing export, for example into a folder that doesn't exist, returns
                    // false without passing on the cause.
                    doc.ExportAsFixedFormat(
                        outputFilename,
                        exportFormat,
                        openAfterExport,
                        exportOptimizeFor,
                        exportRange,
                        from,
                        to,
                        exportItem,
                        includeDocProps,
                        keepIrm,
                        exportCreateBookmarks,
                        exportDocStructureTags,
                        bitmapMissingFonts,
                        useISO19005_1,
                        ref missing);
                }
                catch
                {
                    return false;
                }
                
            }
            return true;
        }

        /// <summary>
        /// Dispose just runs Quit, so a using block ends Word and closes its documents.
        /// </summary>
        public void Dispose()
        {
            this.Quit();
        }

        /// <summary>
        /// A second call finds application null and does nothing. Documents are closed before Word
        /// quits, and the list is cleared so it holds no closed COM documents.
        /// </summary>
        public void Quit()
        {
            if (this.application != null)
            {
                // Missing is passed for the save, format and routing options, leaving Word's
                // defaults for each.
                object saveChanges = System.Reflection.Missing.Value;
                object originalFormat = System.Reflection.Missing.Value;
                object routeDocument = System.Reflection.Missing.Value;

                foreach (var doc in this.documents)
                {
                    doc.Close(ref saveChanges, ref originalFormat, ref routeDocument);
                }
                this.documents.Clear();

                this.application.Quit(ref saveChanges, ref originalFormat, ref routeDocument);

                // The null reference marks the instance as shut down for later Quit calls;
                // printing or exporting again needs a new Word instance.
                this.application = null;
            }
        }

        /// <summary>
        /// Works on the .docx zip as text, without Word or the Open XML SDK. Only the body of
        /// word/document.xml is searched, and only that entry is replaced before the package is
        /// saved to the output path.
        /// </summary>
        public static void ReplaceOld(
            string inputDocumentPath,
            string outputDocumentPath,
            Dictionary<string, string> replacements)
        {
            const string entryName = "word/document.xml";
            const string bodyStart = "<w:body>";
            const string bodyEnd = "</w:body>";

            // Open the Zip file in docx
            var zipfile = new ZipFile();
            using (var stream = System.IO.File.OpenRead(inputDocumentPath))
            {
                // The predicate returns true for every entry name, so no entry is filtered out of
                // the load.
                zipfile.LoadFile(stream, name => true);
            }

            // Find the main document xml data
            var entry = zipfile[entryName];
            // An empty entry means there is no main document part to edit, so the file is rejected
            // as corrupt.
            if (entry.IsEmpty)
            {
                throw new System.FormatException(
                    string.Format("Corrupt file, '{0}' has no section '{1}'",
                    inputDocumentPath,
                    entryName));
            }

            // Extract the body
            var buffer = entry.Data;
            var xml = System.Text.Encoding.UTF8.GetString(buffer);

            int bodyStartIndex = xml.IndexOf(bodyStart);
            // The end tag is searched only from the start tag onward, and only when a start was
            // found.
            int bodyEndIndex = bodyStartIndex == -1 ? -1 : xml.IndexOf(bodyEnd, bodyStartIndex);
            if (bodyStartIndex == -1 || bodyEndIndex == -1)
            {
                throw new System.FormatException(
                    string.Format("Corrupt file, '{0}' has no {1}..{2} XML elements",
                    inputDocumentPath,
                    bodyStart,
                    bodyEnd));
            }

            // Moves the start past the tag, so for '<a><w:body>X</w:body>' head is '<a><w:body>',
            // body is 'X' and tail begins at '</w:body>'. The tags themselves are never part of
            // the replaced text.
            bodyStartIndex += bodyStart.Length;

            var head = xml.Substring(0, bodyStartIndex);
            var body = xml.Substring(bodyStartIndex, bodyEndIndex - bodyStartIndex);
            var tail = xml.Substring(bodyEndIndex);

            // Search and replace in the body
            foreach (var replacement in replacements)
            {
                // Replacement is plain text over XML, so a key matches only where its characters
                // sit side by side in the markup. Text that Word splits across runs or formatting
                // is not found. Keys apply in dictionary order, so a later key can match text an
                // earlier value inserted.
                if (body.Contains(replacement.Key))
                {
                    body = body.Replace(replacement.Key, replacement.Value);
                }
                else
                {
                    // A key with no match only produces a warning on standard error; the remaining
                    // keys and the save still go ahead.
                    System.Console.Error.WriteLine(
                        "Warning: '{0}' not found in '{1}'",
                        replacement.Key,
                        inputDocumentPath);
                }
            }

            // The head and tail go back as the same UTF-8 text they were decoded from, with only
            // the body changed.
            var newBuffer = System.Text.Encoding.UTF8.GetBytes(head + body + tail);

            // Saves the result
            zipfile.RemoveEntry(entryName);
            // The entry is removed and then added again under the same name to replace its
            // content.
            zipfile.AddEntry(entryName, newBuffer);

            // The output may be the input path, because the input stream was closed right after
            // loading.
            zipfile.SaveFile(outputDocumentPath);
        }


        /// <summary>
        /// Edits a copy when the paths differ and the input itself when they are equal. Any failure
        /// is written to standard error and rethrown wrapped with the input path, with the original
        /// as inner exception.
        /// </summary>
        public static void Replace(string inputDocumentPath, string outputDocumentPath, IDictionary<string, string> replacements)
        {
            try
            {
                CopyFile(inputDocumentPath, outputDocumentPath);

                using (var document = WordprocessingDocument.Open(outputDocumentPath, true))
                {
                    var mainDocument = document.MainDocumentPart.Document;
                    ReplaceContentControls(mainDocument, replacements);
                    // Saving the main document writes the changed XML before the using block
                    // closes the package.
                    mainDocument.Save();
                }
            }
            catch (System.Exception e)
            {
                System.Console.Error.WriteLine(e.Message);
                throw new System.Exception($"An error occured while replacing the content controls in document '{inputDocumentPath}'.", e);
            }
        }

        /// <summary>
        /// Each content control in the body whose title (SdtAlias) is a key gets that key's value.
        /// Controls with no title or an unknown title stay as they are, and keys with no control
        /// are ignored without a warning.
        /// </summary>
        private static void ReplaceContentControls(Document document, IDictionary<string, string> replacements)
        {
            // The list is taken first because replacing a control removes it from the tree, which
            // would disturb a lazy walk over Descendants.
            var sdtElements = document.Body.Descendants<SdtElement>().ToList();

            foreach (var sdtElement in sdtElements)
            {
                var sdtProperties = sdtElement.GetFirstChild<SdtProperties>();
                if (sdtProperties != null)
                {
                    var alias = sdtProperties.GetFirstChild<SdtAlias>();
                    // HasValue skips a title element that has no value.
                    if (alias?.Val?.HasValue == true)
                    {
                        string key = alias.Val.Value;
                        if (key != null && replacements.ContainsKey(key))
                        {
                            ReplaceContentControl(sdtElement, replacements[key]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The control is swapped for a copy of its first paragraph, run or cell, chosen by the
        /// control's exact runtime type, with the copy's text set to the value. A block control
        /// holding three paragraphs therefore keeps only the first, and the control's own
        /// properties are dropped. Any other control type is left in place.
        /// </summary>
        private static void ReplaceContentControl(SdtElement contentControl, string replacementValue)
        {
            DocumentFormat.OpenXml.OpenXmlElement replacementElem;

            if (contentControl.GetType() == typeof(SdtBlock))
            {
                var paragraph = Cloner.CloneParagraph((contentControl.GetFirstChild<SdtContentBlock>()).GetFirstChild<Paragraph>());
                StyleHelper.SetText(paragraph, replacementValue);
                replacementElem = paragraph;
            }
            else if (contentControl.GetType() == typeof(SdtRun))
            {
                var run = Cloner.CloneRun((contentControl.GetFirstChild<SdtContentRun>()).GetFirstChild<Run>());
                StyleHelper.SetText(run, replacementValue);
                replacementElem = run;
            }
            else if (contentControl.GetType() == typeof(SdtCell))
            {
                var cell = Cloner.CloneTableCell((contentControl.GetFirstChild<SdtContentCell>()).GetFirstChild<TableCell>());
                StyleHelper.SetText(cell, replacementValue);
                replacementElem = cell;
            }
            else
            {
                replacementElem = null;
            }

            if (replacementElem != null)
            {
                // Inserting after and then removing puts the new element at the control's
                // position; removing first would leave no anchor to insert next to.
                contentControl.InsertAfterSelf(replacementElem);
                contentControl.Remove();
            }
        }

        /// <summary>
        /// Fills a table from rows whose first value names a template row and whose remaining
        /// values go one per cell, in order. The copy runs inside the try, so a failed copy is also
        /// reported with the table name.
        /// </summary>
        public static void ReplaceTableMultiColumn(string inputPath, string outputPath, string tableName, List<List<string>> tableValues)
        {
            try
            {
                CopyFile(inputPath, outputPath);

                using (var document = WordprocessingDocument.Open(outputPath, true))
                {
                    var mainDocument = document.MainDocumentPart.Document;
                    // Validation runs after the copy, so invalid data still leaves the copied
                    // output file behind with its content unchanged.
                    CheckAtLeastTwoColumns(tableValues);

                    var tableTemplate = GetTableTemplateMultiColumn(mainDocument, tableName);
                    var table = GenerateTableMultiColumn(tableTemplate, tableValues);

                    //Replace the table template by the table
                    tableTemplate.InsertAfterSelf(table);
                    // The new table is placed right after the template and the template is then
                    // removed, so the new table takes its position in the body.
                    tableTemplate.Remove();

                    mainDocument.Save();
                }
            }
            catch (System.Exception e)
            {
                throw new System.Exception($"An error occured while filling the table '{tableName}' in document '{inputPath}'.\n\n{e.Message}", e);
            }
        }

        /// <summary>
        /// Parses the string into rows with ParseCsvTableString and fills the table like the list
        /// overload.
        /// </summary>
        public static void ReplaceTableMultiColumn(string inputPath, string outputPath, string tableName, string tableValues)
        {
            var parsedTableValues = Common.Support.Utilities.ParseCsvTableString(tableValues);
            ReplaceTableMultiColumn(inputPath, outputPath, tableName, parsedTableValues);
        }

        /// <summary>
        /// Like the multi-column form, but the template is a one-column table and each value in a
        /// row becomes its own cell, so rows are as wide as their data. The copy runs before the
        /// try, so a copy failure reaches the caller unwrapped.
        /// </summary>
        public static void ReplaceTableSingleColumn(
            string inputPath,
            string outputPath,
            string tableName,
            List<List<string>> tableValues)
        {
            CopyFile(inputPath, outputPath);

            try
            {
                using (var document = WordprocessingDocument.Open(outputPath, true))
                {
                    var mainDocument = document.MainDocumentPart.Document;

                    CheckAtLeastTwoColumns(tableValues);
                    // All rows must have the same count so that every generated row has the same
                    // width; counts 3, 3 and 4 give the distinct set {3, 4} and throw.
                    CheckSameNumberOfColumns(tableValues);

                    var tableTemplate = GetTableTemplateSingleColumn(mainDocument, tableName);
                    var table = GenerateTableSingleColumn(tableTemplate, tableValues);

                    tableTemplate.InsertAfterSelf(table);
                    tableTemplate.Remove();

                    mainDocument.Save();
                }
            }
            catch (System.Exception e)
            {
                throw new System.Exception($"An error occured while filling the table '{tableName}' in document '{inputPath}'.\n\n{e.Message}", e);
            }
        }

        public static void ReplaceTableSingleColumn(
            string inputPath,
            string outputPath,
            string tableName,
            string tableValues)
        {
            var parsedTableValues = Common.Support.Utilities.ParseCsvTableString(tableValues);
            ReplaceTableSingleColumn(inputPath, outputPath, tableName, parsedTableValues);
        }

        /// <summary>
        /// Requires every row to hold a template name and at least one value: a null row, or a row
        /// like ['$line$'] with one entry, throws. An empty list passes and yields a table with no
        /// generated rows.
        /// </summary>
        private static void CheckAtLeastTwoColumns(List<List<string>> tableValues)
        {
            if (tableValues is null)
            {
                throw new System.ArgumentException("No data given.");
            }

            bool atLeastTwoColumns = !tableValues.Any(v => v is null || v.Count < 2);

            if (!atLeastTwoColumns)
            {
                throw new System.ArgumentException("A row cannot have less than two columns.");
            }

        }

        private static void CheckSameNumberOfColumns(List<List<string>> tableValues)
        {
            if (tableValues is null)
            {
                throw new System.ArgumentException("No data given.");
            }

            if (tableValues.Select(r => r.Count).Distinct().Count() > 1)
            {
                throw new System.ArgumentException("The rows cannot have a different number of columns.");
            }
        }

        /// <summary>
        /// The template is the table whose first-row cells each hold exactly $name$ and nothing
        /// else; for 'Orders' every first-row cell reads '$Orders$'. Regex.Escape makes names with
        /// regex characters match literally. Exactly one such table must exist, and nested tables
        /// count too, since Descendants walks the whole body.
        /// </summary>
        private static Table GetTableTemplateMultiColumn(Document document, string tableName)
        {
            var tables = document.Body
                .Descendants<Table>()
                // Consider tables whose first row cells all contain the table name
                .Where(table => table.GetFirstChild<TableRow>().Elements<TableCell>().All(c => System.Text.RegularExpressions.Regex.IsMatch(c.InnerText, $@"^\${System.Text.RegularExpressions.Regex.Escape(tableName)}\$$")))
                .ToList();

            // Check that at least one table was found
            if (tables.Count < 1)
            {
                throw new System.ArgumentException($"Table '{tableName}' not found.");
            }
            // Check that only one table was found
            if (tables.Count > 1)
            {
                throw new System.ArgumentException($"Multiple tables '{tableName}' found.");
            }

            return tables.First();
        }

        /// <summary>
        /// Reuses the multi-column lookup, then requires every row, marker row included, to have
        /// exactly one cell; a wider table with the same marker throws the same 'not found'
        /// message.
        /// </summary>
        private static Table GetTableTemplateSingleColumn(Document document, string tableName)
        {
            var tableTemplate = GetTableTemplateMultiColumn(document, tableName);

            // Check that the template table has only one column
            bool hasOnlyOneColumn = !tableTemplate.Elements<TableRow>().Any(r => r.Elements<TableCell>().Count() != 1);
            if (!hasOnlyOneColumn)
            {
                throw new System.ArgumentException($"Table '{tableName}' not found.");
            }

            return tableTemplate;
        }

        /// <summary>
        /// Builds one new row per data row, in input order, each from the template row that the
        /// row's first value names.
        /// </summary>
        private static Table GenerateTableMultiColumn(Table tableTemplate, List<List<string>> tableValues)
        {
            var newTable = Cloner.CloneWithProperties(tableTemplate);

            // Save row templates
            var modelRowTemplates = GetRowTemplates(tableTemplate);

            //Set new inner content to table
            foreach (var rowValues in tableValues)
            {
                // For ['$item$', 'Pen', '2'] the data is ['Pen', '2'], and the '$item$' template
                // row must have exactly two cells.
                var rowValuesData = GetDataRowValues(rowValues);

                var templateRow = GetRowTemplate(modelRowTemplates, rowValues);
                var newRow = GenerateRowMultiColumn(templateRow, rowValuesData);
                newTable.Append(newRow);
            }

            return newTable;
        }

        private static Table GenerateTableSingleColumn(Table tableTemplate, List<List<string>> tableValues)
        {
            var newTable = Cloner.CloneWithProperties(tableTemplate);

            // Save row templates
            var modelRowTemplates = GetRowTemplates(tableTemplate);

            //Set new inner content to table
            foreach (var rowValues in tableValues)
            {
                var rowValuesData = GetDataRowValues(rowValues);

                var templateRow = GetRowTemplate(modelRowTemplates, rowValues);
                // Unlike the multi-column form, the cell count comes from the data and not from
                // the template row.
                var newRow = GenerateRowSingleColumn(templateRow, rowValuesData);
                newTable.Append(newRow);
            }

            return newTable;
        }

        /// <summary>
        /// Collects the rows after the first (the marker row) whose trimmed cell texts all equal
        /// one name of the form $...$, keyed by that name with its dollars. A row with cells '
        /// $item$ ' and '$item$' is the template '$item$'. Rows that don't fit, such as fixed
        /// header rows, are skipped; a row with no cells or a repeated name throws.
        /// </summary>
        private static Dictionary<string, TableRow> GetRowTemplates(Table tableTemplate)
        {
            var rowTemplatesByValue = new Dictionary<string, TableRow>();
            foreach (var row in tableTemplate.Elements<TableRow>().Skip(1))
            {
                // A template row has all its cells containing the same template name
                var cells = row.Elements<TableCell>().ToList();
                var cellValues = cells.Select(c => c.InnerText.Trim()).ToList();
                if (cells.Count == 0)
                {
                    throw new System.ArgumentException("Row without cell");
                }

                if (cells.Count == cellValues.Count)
                {
                    string name = cellValues.First();
                    // The pattern needs at least one non-dollar character between the dollars, so
                    // '$$' is not a name.
                    bool nameMatch = System.Text.RegularExpressions.Regex.IsMatch(name, @"^\$[^$]+\$$");
                    bool contentMatch = cellValues.All(text => text == name);

                    if (nameMatch && contentMatch)
                    {
                        // Check that there is no duplicated template
                        if (rowTemplatesByValue.ContainsKey(name))
                        {
                            throw new System.ArgumentException($"Model '{name}' is defined twice.");
                        }

                        rowTemplatesByValue[name] = row;
                    }
                }
            }
            return rowTemplatesByValue;
        }

        /// <summary>
        /// The template's cell count must equal the value count. Each value goes into a copy of the
        /// cell at the same position, so each column keeps its own cell formatting.
        /// </summary>
        private static TableRow GenerateRowMultiColumn(TableRow rowTemplate, List<string> cellValues)
        {
            var modelCellTemplates = rowTemplate.Elements<TableCell>().ToList();
            if (modelCellTemplates.Count != cellValues.Count)
            {
                throw new System.Exception("Invalid number of columns in row.");
            }

            var newRow = Cloner.CloneWithProperties(rowTemplate);
            for (int i = 0; i < modelCellTemplates.Count; i++)
            {
                var newCell = Cloner.CloneTableCell(modelCellTemplates[i]);
                StyleHelper.ApplyStyleAndSetData(newCell, cellValues[i]);
                newRow.Append(newCell);
            }

            return newRow;
        }

        private static TableRow GenerateRowSingleColumn(TableRow rowTemplate, List<string> cellValues)
        {
            // Only the first cell of the template row serves as the model for every value.
            var modelCellTemplate = rowTemplate.GetFirstChild<TableCell>();

            var newRow = Cloner.CloneWithProperties(rowTemplate);
            for (int i = 0; i < cellValues.Count; i++)
            {
                var newCell = Cloner.CloneTableCell(modelCellTemplate);
                StyleHelper.ApplyStyleAndSetData(newCell, cellValues[i]);
                newRow.Append(newCell);
            }

            return newRow;
        }

        /// <summary>
        /// The lookup uses the first value as written, untrimmed, while template names were
        /// trimmed, so ' $item$' would not be found.
        /// </summary>
        private static TableRow GetRowTemplate(Dictionary<string, TableRow> rowTemplates, List<string> rowValues)
        {
            // Get row template
            string templateName = rowValues.First();
            if (!rowTemplates.ContainsKey(templateName))
            {
                throw new System.Exception("Unknown template name: " + templateName);
            }
            return rowTemplates[templateName];
        }

        /// <summary>
        /// Drops the template name, leaving only the cell values.
        /// </summary>
        private static List<string> GetDataRowValues(List<string> rowValues)
        {
            return rowValues.Skip(1).ToList();
        }

        /// <summary>
        /// Paths are compared as exact strings; when they are equal the file is edited in place,
        /// otherwise the output is overwritten with a fresh copy.
        /// </summary>
        private static void CopyFile(string sourcePath, string destinationPath)
        {
            if (sourcePath != destinationPath)
            {
                System.IO.File.Copy(sourcePath, destinationPath, overwrite: true);
            }
        }
        #endregion

        #region Members

        /// <summary>
        /// Documents opened by this instance, matched by FullName for reuse and closed by Quit.
        /// </summary>
        private readonly List<Microsoft.Office.Interop.Word.Document> documents;
        /// <summary>
        /// Set to null by Quit, which is how Quit tells that Word has already ended.
        /// </summary>
        private Microsoft.Office.Interop.Word.Application application;

        #endregion

    }
}
