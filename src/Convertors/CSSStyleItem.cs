using System.Collections.Generic;

namespace Syncfusion.DocIO.DLS.Convertors
{
    /// <summary>
    /// Represents one selector of a style sheet with the declarations parsed for it.
    /// </summary>
    internal class CSSStyleItem
    {
        internal enum CssStyleType
        {
            None,
            ClassSelector,
            IdSelector,
            ElementSelector,
            CompoundSelector,
            DescendantSelector
        }

        /// <summary>
        /// The supported css properties. The character ones carry the html flags (the keys) of
        /// the converter's charFormatAndTextFormatMap, and a TextFormat is keyed by these values.
        /// </summary>
        internal enum TextFormatKey
        {
            FontSize = 1,
            Bold = 2,
            Italic = 3,
            Underline = 4,
            FontFamily = 5,
            FontColor = 6,
            BackgroundColor = 7,
            TextAlign = 20,
            MarginLeft = 21,
            MarginRight = 22,
            MarginTop = 23,
            MarginBottom = 24,
            Width = 25,
            Height = 26,
            VerticalAlign = 27
        }

        internal string StyleName { get; set; }

        internal CssStyleType StyleType { get; set; }

        /// <summary>
        /// Gets or sets the specificity as {ids, classes, elements}.
        /// </summary>
        internal int[] Specificity { get; set; }

        /// <summary>
        /// Gets the names of the document styles made for this selector, by selector name.
        /// </summary>
        internal Dictionary<string, string> DocumentStyleName { get; } = new Dictionary<string, string>();

        /// <summary>
        /// The document style made for this descendant selector, by the class it was applied with.
        /// </summary>
        internal Dictionary<string, string> descendantStyleValues = new Dictionary<string, string>();

        internal Dictionary<TextFormatKey, object> PropertiesHash { get; } = new Dictionary<TextFormatKey, object>();

        internal Dictionary<TextFormatKey, object> ImportantPropertiesHash { get; } = new Dictionary<TextFormatKey, object>();
    }
}
