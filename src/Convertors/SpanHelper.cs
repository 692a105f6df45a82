namespace Syncfusion.DocIO.DLS.Convertors
{
    /// <summary>
    /// Passed with the table's own format when the css rules of a table element are applied, so
    /// that they are applied as a table's rather than a row's.
    /// </summary>
    internal class SpanHelper
    {
    }
}
