namespace Syncfusion.DocIO.DLS.Convertors
{
    /// <summary>
    /// Represents the formatting that an html element gives its text, keyed by
    /// CSSStyleItem.TextFormatKey.
    /// </summary>
    internal class TextFormat : FormatBase
    {
        /// <summary>
        /// Creates the format that a child element inherits. Like css, it keeps the text
        /// properties and alignment, but not the margins, sizes and vertical alignment.
        /// </summary>
        internal TextFormat Clone()
        {
            TextFormat format = new TextFormat();
            foreach (int key in m_propertiesHash.Keys)
            {
                if (key <= (int)CSSStyleItem.TextFormatKey.TextAlign)
                    format.m_propertiesHash.Add(key, m_propertiesHash[key]);
            }
            return format;
        }

        internal void Close()
        {
            m_propertiesHash.Clear();
        }
    }
}
