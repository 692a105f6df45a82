namespace Syncfusion.DocIO.DLS
{
    /// <summary>
    /// Represents a word-processing document: its styles and the body that an import fills.
    /// </summary>
    internal class WordDocument
    {
        private StyleCollection m_styles = new StyleCollection();
        private BodyItemCollection m_body;

        internal WordDocument()
        {
            m_body = new BodyItemCollection(this);
            // Every paragraph has a style, so a new document starts with "Normal".
            AddParagraphStyle("Normal");
        }

        internal StyleCollection Styles
        {
            get { return m_styles; }
        }

        internal BodyItemCollection Body
        {
            get { return m_body; }
        }

        internal IWParagraphStyle AddParagraphStyle(string name)
        {
            WParagraphStyle style = new WParagraphStyle(name);
            m_styles.Add(style);
            return style;
        }

        internal IWCharacterStyle AddCharacterStyle(string name)
        {
            WCharacterStyle style = new WCharacterStyle(name);
            m_styles.Add(style);
            return style;
        }
    }
}
