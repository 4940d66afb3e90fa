/*
 * Builds new Word table, row, cell, paragraph and run elements. Each new element holds a deep copy
 * of the source's properties element but none of its content. CloneTableCell chains the helpers to
 * produce an empty cell that holds one paragraph with one run, each keeping only its formatting.
 * Missing properties or children are replaced by new empty ones, so the result always has this
 * full cell, paragraph and run shape.
 */
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Wordprocessing;

namespace Quanotra.BatchTool.MicrosoftOffice
{
    class Cloner
    {
        public static Table CloneWithProperties(Table table)
        {
            return CloneWithProperties<Table, TableProperties>(table);
        }

        public static TableRow CloneWithProperties(TableRow tableRow)
        {
            return CloneWithProperties<TableRow, TableRowProperties>(tableRow);
        }

        public static TableCell CloneWithProperties(TableCell tableCell)
        {
            return CloneWithProperties<TableCell, TableCellProperties>(tableCell);
        }

        public static Paragraph CloneWithProperties(Paragraph paragraph)
        {
            return CloneWithProperties<Paragraph, ParagraphProperties>(paragraph);
        }

        public static Run CloneWithProperties(Run run)
        {
            return CloneWithProperties<Run, RunProperties>(run);
        }

        /// <summary>
        /// Falls back to a new empty properties element when the source has none. CloneNode(true)
        /// copies the whole properties subtree, so editing the clone's formatting leaves the source
        /// untouched.
        /// </summary>
        private static TElement CloneWithProperties<TElement, TProperties>(TElement element)     
            where TElement : OpenXmlElement, new()
            where TProperties : OpenXmlElement, new()
        {
            TElement clone = new TElement();

            TProperties property = element.GetFirstChild<TProperties>() ?? new TProperties();
            clone.Append(property.CloneNode(true));

            return clone;
        }

        public static TableCell CloneTableCell(TableCell tableCell)
        {
            TableCell clone = CloneWithProperties(tableCell);

            // Only the first paragraph is copied, and a new one stands in when the cell has none.
            Paragraph cloneParagraph = CloneParagraph(tableCell.GetFirstChild<Paragraph>() ?? new Paragraph());
            clone.Append(cloneParagraph);

            return clone;
        }

        public static Paragraph CloneParagraph(Paragraph paragraph)
        {
            Paragraph clone = CloneWithProperties(paragraph);

            // Only the first run's formatting is kept; its text and any further runs are not
            // copied.
            Run cloneRun = CloneRun(paragraph.GetFirstChild<Run>() ?? new Run());
            clone.Append(cloneRun);

            return clone;
        }

        public static Run CloneRun(Run run)
        {
            return CloneWithProperties(run);
        }
    }
}
