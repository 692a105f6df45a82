/*
 * Reads an xhtml file into a new WordDocument through the html converter, then dumps the result to
 * standard output as text. Main prints every document style with its formats, then hands the body
 * to PrintBody. PrintBody walks paragraphs, their child items and tables, calling itself for each
 * table cell with a deeper indent. The dictionary Format overload prints only the properties
 * actually set in a format's hash.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Syncfusion.DocIO.DLS;

namespace Example
{
    /// <summary>
    /// Imports the xhtml file named on the command line into a new document and prints the
    /// document's styles and body items, one line an item.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// Positions matter: a key of a paragraph or character format hash is used as an index into
        /// these arrays, so key 1 prints as right-indent or bold.
        /// </summary>
        private static readonly string[] s_paraFormatNames = { "left-indent", "right-indent", "space-before", "space-after", "align" };
        private static readonly string[] s_charFormatNames = { "italic", "bold", "underline", "back-color", "font", "color", "size" };

        private static int Main(string[] args)
        {
            // Exactly one argument is accepted; otherwise usage goes to standard error and the
            // exit code is 1.
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: Example FILE.xhtml");
                return 1;
            }
            WordDocument document = new WordDocument();
            IHtmlConverter converter = new HTMLConverterImpl();
            converter.AppendToBody(document.Body, File.ReadAllText(args[0]));

            foreach (Style style in document.Styles)
            {
                IWParagraphStyle paraStyle = style as IWParagraphStyle;
                // Character styles have no paragraph format, so they print only the character
                // part; the trailing space separates the two brace groups.
                string paraFormat = paraStyle != null ? Format(paraStyle.ParagraphFormat.m_propertiesHash, s_paraFormatNames) + " " : "";
                Console.WriteLine("{0} style \"{1}\": {2}{3}", paraStyle != null ? "paragraph" : "character", style.Name,
                    paraFormat, Format(style.CharacterFormat.m_propertiesHash, s_charFormatNames));
            }
            PrintBody(document.Body, "");
            return 0;
        }

        private static void PrintBody(BodyItemCollection body, string indent)
        {
            foreach (TextBodyItem item in body)
            {
                WParagraph paragraph = item as WParagraph;
                if (paragraph != null)
                {
                    Console.WriteLine("{0}paragraph [{1}] {2} \"{3}\"", indent, paragraph.ParaStyle.Name,
                        Format(paragraph.ParagraphFormat.m_propertiesHash, s_paraFormatNames), paragraph.Text);
                    WListFormat list = paragraph.ListFormat;
                    if (list != null)
                        Console.WriteLine("{0}  list {1} {2} level {3} start {4}", indent, list.ListNumber, list.ListType, list.ListLevelNumber, list.StartAt);
                    foreach (ParagraphItem paraItem in paragraph.ChildEntities)
                    {
                        WTextRange textRange = paraItem as WTextRange;
                        // Items other than text ranges print only their entity type.
                        if (textRange == null)
                            Console.WriteLine("{0}  {1}", indent, paraItem.EntityType);
                        else
                            Console.WriteLine("{0}  text \"{1}\" [{2}] {3}", indent, textRange.Text,
                                textRange.CharacterStyle != null ? textRange.CharacterStyle.Name : "",
                                Format(textRange.CharacterFormat.m_propertiesHash, s_charFormatNames));
                    }
                    continue;
                }
                // Anything that is not a paragraph is taken to be a table; another item type would
                // throw InvalidCastException here.
                WTable table = (WTable)item;
                Console.WriteLine("{0}table {1}", indent, Format(table.TableFormat));
                foreach (WTableRow row in table.Rows)
                {
                    Console.WriteLine("{0}  row {1}", indent, Format(row.RowFormat));
                    foreach (WTableCell cell in row.Cells)
                    {
                        Console.WriteLine("{0}    cell back-color={1} valign={2} width={3}", indent,
                            ColorTranslator.ToHtml(cell.CellFormat.BackColor), cell.CellFormat.VerticalAlignment, cell.CellFormat.Width);
                        // A cell is itself a body, so its paragraphs and nested tables print
                        // recursively, six spaces deeper than the table line.
                        PrintBody(cell, indent + "      ");
                    }
                }
            }
        }

        /// <summary>
        /// Serves both the table's TableFormat and each row's RowFormat.
        /// </summary>
        private static string Format(RowFormat format)
        {
            return string.Format("back-color={0} width={1} height={2}", ColorTranslator.ToHtml(format.BackColor), format.Width, format.Height);
        }

        /// <summary>
        /// Builds "{name=value, ...}" in the hash's enumeration order, rendering Color values as
        /// html colour strings; an empty hash gives "{}". For a character hash {0: true, 6: 12f}
        /// the result is "{italic=True, size=12}". A key outside the names array throws
        /// IndexOutOfRangeException.
        /// </summary>
        private static string Format(Dictionary<int, object> properties, string[] names)
        {
            List<string> values = new List<string>();
            foreach (KeyValuePair<int, object> property in properties)
            {
                values.Add(names[property.Key] + "=" + (property.Value is Color ? ColorTranslator.ToHtml((Color)property.Value) : property.Value));
            }
            return "{" + string.Join(", ", values) + "}";
        }
    }
}
