/*
 * Models a table as its own RowFormat plus a list of rows, each row holding a list of cells. Each
 * cell is a BodyItemCollection, so it holds paragraphs and nested tables like any body. Rows and
 * cells are only ever appended, and each one is created with the table's Document.
 */
using System.Collections.Generic;

namespace Syncfusion.DocIO.DLS
{
    /// <summary>
    /// Represents a table: its own format and its rows.
    /// </summary>
    internal class WTable : TextBodyItem
    {
        private RowFormat m_tableFormat = new RowFormat();
        private List<WTableRow> m_rows = new List<WTableRow>();

        internal WTable(BodyItemCollection owner)
            : base(owner)
        {
        }

        internal RowFormat TableFormat
        {
            get { return m_tableFormat; }
        }

        internal List<WTableRow> Rows
        {
            get { return m_rows; }
        }

        /// <summary>
        /// Gets the last row, the one an import is filling.
        /// </summary>
        internal WTableRow LastRow
        {
            // Null until the first row is added; otherwise the most recently appended row.
            get { return m_rows.Count > 0 ? m_rows[m_rows.Count - 1] : null; }
        }

        internal WTableRow AddRow()
        {
            // The row keeps the table's document so that the cells it creates belong to that same
            // document.
            WTableRow row = new WTableRow(Document);
            m_rows.Add(row);
            return row;
        }
    }

    internal class WTableRow
    {
        private WordDocument m_doc;
        private RowFormat m_rowFormat = new RowFormat();
        private List<WTableCell> m_cells = new List<WTableCell>();

        internal WTableRow(WordDocument doc)
        {
            m_doc = doc;
        }

        internal RowFormat RowFormat
        {
            get { return m_rowFormat; }
        }

        internal List<WTableCell> Cells
        {
            get { return m_cells; }
        }

        internal WTableCell AddCell()
        {
            WTableCell cell = new WTableCell(m_doc);
            m_cells.Add(cell);
            return cell;
        }
    }

    /// <summary>
    /// Represents a table cell: a body of its own, with the cell's format.
    /// </summary>
    internal class WTableCell : BodyItemCollection
    {
        private CellFormat m_cellFormat = new CellFormat();

        /// <summary>
        /// The cell's body belongs to the given document; during import it becomes the target body
        /// while the cell's content is read.
        /// </summary>
        internal WTableCell(WordDocument doc)
            : base(doc)
        {
        }

        internal CellFormat CellFormat
        {
            get { return m_cellFormat; }
        }
    }
}
