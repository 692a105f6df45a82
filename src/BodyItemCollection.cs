using System.Collections.Generic;

namespace Syncfusion.DocIO.DLS
{
    /// <summary>
    /// Represents an item of a body: a paragraph or a table.
    /// </summary>
    internal abstract class TextBodyItem
    {
        private BodyItemCollection m_owner;

        protected TextBodyItem(BodyItemCollection owner)
        {
            m_owner = owner;
        }

        internal BodyItemCollection Owner
        {
            get { return m_owner; }
        }

        internal WordDocument Document
        {
            get { return m_owner.Document; }
        }
    }

    /// <summary>
    /// Represents a body of paragraphs and tables: the document's own body or a table cell's.
    /// </summary>
    internal class BodyItemCollection : List<TextBodyItem>
    {
        private WordDocument m_doc;

        internal BodyItemCollection(WordDocument doc)
        {
            m_doc = doc;
        }

        internal WordDocument Document
        {
            get { return m_doc; }
        }

        internal WParagraph AddParagraph()
        {
            WParagraph paragraph = new WParagraph(this);
            Add(paragraph);
            return paragraph;
        }

        internal WTable AddTable()
        {
            WTable table = new WTable(this);
            Add(table);
            return table;
        }
    }
}
