using System.Drawing;

namespace Syncfusion.DocIO.DLS
{
    internal enum VerticalAlignment
    {
        Top,
        Middle,
        Bottom
    }

    /// <summary>
    /// Represents the format of a table (its own format) or of one table row. Sizes are in
    /// points; 0 means not set.
    /// </summary>
    internal class RowFormat
    {
        internal Color BackColor { get; set; }
        internal float Width { get; set; }
        internal float Height { get; set; }
    }

    /// <summary>
    /// Represents the format of one table cell.
    /// </summary>
    internal class CellFormat
    {
        internal Color BackColor { get; set; }
        internal VerticalAlignment VerticalAlignment { get; set; }
        internal float Width { get; set; }
    }
}
