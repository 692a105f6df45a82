using System;
using System.Collections.Generic;

namespace Syncfusion.DocIO.DLS
{
    internal interface IStyle
    {
        string Name { get; }
    }

    internal interface IWParagraphStyle : IStyle
    {
        WParagraphFormat ParagraphFormat { get; }
        WCharacterFormat CharacterFormat { get; }
    }

    internal interface IWCharacterStyle : IStyle
    {
        WCharacterFormat CharacterFormat { get; }
    }

    /// <summary>
    /// Represents a named style of the document. Every style has character formatting.
    /// </summary>
    internal abstract class Style : IStyle
    {
        private string m_name;
        private WCharacterFormat m_charFormat = new WCharacterFormat();

        protected Style(string name)
        {
            m_name = name;
        }

        public string Name
        {
            get { return m_name; }
        }

        public WCharacterFormat CharacterFormat
        {
            get { return m_charFormat; }
        }
    }

    internal class WParagraphStyle : Style, IWParagraphStyle
    {
        private WParagraphFormat m_paraFormat = new WParagraphFormat();

        internal WParagraphStyle(string name)
            : base(name)
        {
        }

        public WParagraphFormat ParagraphFormat
        {
            get { return m_paraFormat; }
        }
    }

    internal class WCharacterStyle : Style, IWCharacterStyle
    {
        internal WCharacterStyle(string name)
            : base(name)
        {
        }
    }

    /// <summary>
    /// Represents the styles of a document, in the order they were added.
    /// </summary>
    internal class StyleCollection : List<Style>
    {
        /// <summary>
        /// Gets the style of exactly this name, of any kind, or null.
        /// </summary>
        internal IStyle FindByName(string name)
        {
            return Find(style => String.Equals(style.Name, name, StringComparison.Ordinal));
        }
    }

    /// <summary>
    /// The built-in styles that an import applies by name.
    /// </summary>
    internal enum BuiltinStyle
    {
        NormalWeb,
        Heading1,
        Heading2,
        Heading3,
        Heading4,
        Heading5,
        Heading6
    }
}
