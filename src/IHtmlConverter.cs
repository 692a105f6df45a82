namespace Syncfusion.DocIO.DLS
{
    /// <summary>
    /// Imports html into a document.
    /// </summary>
    internal interface IHtmlConverter
    {
        /// <summary>
        /// Appends the paragraphs, tables and lists of the xhtml to the body, with the rules of
        /// its style sheets as document styles and formats.
        /// </summary>
        /// <exception cref="System.Xml.XmlException">The xhtml is not well formed.</exception>
        void AppendToBody(BodyItemCollection bodyItems, string xhtml);
    }
}
