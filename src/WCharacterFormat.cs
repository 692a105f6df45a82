using System.Drawing;

namespace Syncfusion.DocIO.DLS
{
    /// <summary>
    /// Represents the character formatting of a text range or a style. Its keys are the style
    /// flags (the values) of the converter's charFormatAndTextFormatMap.
    /// </summary>
    internal class WCharacterFormat : FormatBase
    {
        internal const int ItalicKey = 0;
        internal const int BoldKey = 1;
        internal const int UnderlineKey = 2;
        internal const int TextBackgroundColorKey = 3;
        internal const int FontNameKey = 4;
        internal const int TextColorKey = 5;
        internal const int FontSizeKey = 6;

        internal bool Italic
        {
            get { return (bool)(GetPropertyValue(ItalicKey) ?? false); }
        }

        internal bool Bold
        {
            get { return (bool)(GetPropertyValue(BoldKey) ?? false); }
        }

        internal bool Underline
        {
            get { return (bool)(GetPropertyValue(UnderlineKey) ?? false); }
        }

        internal Color TextBackgroundColor
        {
            get { return (Color)(GetPropertyValue(TextBackgroundColorKey) ?? Color.Empty); }
        }

        internal string FontName
        {
            get { return (string)GetPropertyValue(FontNameKey); }
        }

        internal Color TextColor
        {
            get { return (Color)(GetPropertyValue(TextColorKey) ?? Color.Empty); }
        }

        /// <summary>
        /// Gets the font size in points, or 0 when none is set.
        /// </summary>
        internal float FontSize
        {
            get { return (float)(GetPropertyValue(FontSizeKey) ?? 0f); }
        }
    }
}
