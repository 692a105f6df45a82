namespace Syncfusion.DocIO.DLS.Convertors
{
    /// <summary>
    /// Represents the shape types.
    /// </summary>
    internal enum ShapeType
    {
        /// <summary>
        /// Values are implicit, 0 through 5; reordering members renumbers them.
        /// </summary>
        TextboxShape,
        GroupedShape,
        PictureShape,
        WatermarkShape,
        OleObject,
        XmlParagraphItem
    }
}
