using System.Collections.Generic;
using System.Text;

namespace Syncfusion.DocIO.DLS
{
    internal enum EntityType
    {
        TextRange,
        Break
    }

    /// <summary>
    /// Represents an item inside a paragraph.
    /// </summary>
    internal abstract class ParagraphItem
    {
        internal abstract EntityType EntityType { get; }
    }

    internal class ParagraphItemCollection : List<ParagraphItem>
    {
        /// <summary>
        /// Gets the last item of the paragraph, or null when it is empty.
        /// </summary>
        internal ParagraphItem LastItem
        {
            get { return Count > 0 ? this[Count - 1] : null; }
        }
    }

    /// <summary>
    /// Represents a run of text with its own character format and character style.
    /// </summary>
    internal class WTextRange : ParagraphItem
    {
        internal WTextRange(string text)
        {
            Text = text;
            CharacterFormat = new WCharacterFormat();
        }

        internal override EntityType EntityType
        {
            get { return EntityType.TextRange; }
        }

        internal string Text { get; set; }

        internal WCharacterFormat CharacterFormat { get; private set; }

        internal IWCharacterStyle CharacterStyle { get; set; }
    }

    /// <summary>
    /// Represents a line break.
    /// </summary>
    internal class Break : ParagraphItem
    {
        internal override EntityType EntityType
        {
            get { return EntityType.Break; }
        }
    }

    internal enum ListType
    {
        Numbered,
        Bulleted
    }

    /// <summary>
    /// Represents the list that a paragraph belongs to, at one level of that list.
    /// </summary>
    internal class WListFormat
    {
        internal int ListNumber { get; set; }
        internal int ListLevelNumber { get; set; }
        internal ListType ListType { get; set; }
        internal int StartAt { get; set; }
    }

    internal class WParagraph : TextBodyItem
    {
        private static readonly string[] s_builtinStyleNames = new string[]
        {
            "Normal (Web)", "Heading 1", "Heading 2", "Heading 3", "Heading 4", "Heading 5", "Heading 6"
        };
        private ParagraphItemCollection m_items = new ParagraphItemCollection();
        private WParagraphFormat m_paraFormat = new WParagraphFormat();
        private IWParagraphStyle m_style;

        internal WParagraph(BodyItemCollection owner)
            : base(owner)
        {
            m_style = (IWParagraphStyle)Document.Styles.FindByName("Normal");
        }

        internal ParagraphItemCollection ChildEntities
        {
            get { return m_items; }
        }

        /// <summary>
        /// Gets the paragraph's own format, which takes precedence over its style's.
        /// </summary>
        internal WParagraphFormat ParagraphFormat
        {
            get { return m_paraFormat; }
        }

        internal WListFormat ListFormat { get; set; }

        internal IWParagraphStyle ParaStyle
        {
            get { return GetStyle(); }
        }

        /// <summary>
        /// Gets the text of the paragraph's text ranges.
        /// </summary>
        internal string Text
        {
            get
            {
                StringBuilder text = new StringBuilder();
                foreach (ParagraphItem item in m_items)
                {
                    WTextRange textRange = item as WTextRange;
                    if (textRange != null)
                        text.Append(textRange.Text);
                }
                return text.ToString();
            }
        }

        internal bool IsInCell
        {
            get { return Owner is WTableCell; }
        }

        internal IWParagraphStyle GetStyle()
        {
            return m_style;
        }

        /// <summary>
        /// Applies the paragraph style of this name. A name that is no paragraph style of the
        /// document leaves the style as it is.
        /// </summary>
        internal void ApplyStyle(string styleName)
        {
            IWParagraphStyle style = Document.Styles.FindByName(styleName) as IWParagraphStyle;
            if (style != null)
                m_style = style;
        }

        /// <summary>
        /// Applies a built-in style, adding it to the document when it is missing. When
        /// clearFormat is true, the paragraph's own format is cleared so the style's shows.
        /// </summary>
        internal void ApplyStyle(BuiltinStyle builtinStyle, bool clearFormat)
        {
            string styleName = s_builtinStyleNames[(int)builtinStyle];
            if (!(Document.Styles.FindByName(styleName) is IWParagraphStyle))
                Document.AddParagraphStyle(styleName);
            ApplyStyle(styleName);
            if (clearFormat)
                m_paraFormat.m_propertiesHash.Clear();
        }

        internal WTextRange AppendText(string text)
        {
            WTextRange textRange = new WTextRange(text);
            m_items.Add(textRange);
            return textRange;
        }

        internal void AppendBreak()
        {
            m_items.Add(new Break());
        }
    }
}
