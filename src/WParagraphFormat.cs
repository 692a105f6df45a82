/*
 * Defines paragraph alignment and the paragraph format. Each property is kept under an integer key
 * through FormatBase's get and set calls, and a getter falls back to 0 points or Left when its key
 * holds no value. An imported paragraph gets these properties from css rules and list indents, and
 * applying a built-in style with clearFormat empties them all.
 */
namespace Syncfusion.DocIO.DLS
{
    internal enum HorizontalAlignment
    {
        Left,
        Center,
        Right,
        Justify
    }

    /// <summary>
    /// Represents the indents, spacing and alignment of a paragraph or a paragraph style. Sizes
    /// are in points.
    /// </summary>
    internal class WParagraphFormat : FormatBase
    {
        /// <summary>
        /// These keys index this format's own property store, so they can share numbers with
        /// WCharacterFormat's keys without clashing.
        /// </summary>
        internal const int LeftIndentKey = 0;
        internal const int RightIndentKey = 1;
        internal const int BeforeSpacingKey = 2;
        internal const int AfterSpacingKey = 3;
        internal const int HorizontalAlignmentKey = 4;

        internal float LeftIndent
        {
            // The stored value must be a boxed float. Unboxing any other type, such as a double,
            // throws.
            get { return (float)(GetPropertyValue(LeftIndentKey) ?? 0f); }
            set { SetPropertyValue(LeftIndentKey, value); }
        }

        internal float RightIndent
        {
            get { return (float)(GetPropertyValue(RightIndentKey) ?? 0f); }
            set { SetPropertyValue(RightIndentKey, value); }
        }

        internal float BeforeSpacing
        {
            get { return (float)(GetPropertyValue(BeforeSpacingKey) ?? 0f); }
            set { SetPropertyValue(BeforeSpacingKey, value); }
        }

        internal float AfterSpacing
        {
            get { return (float)(GetPropertyValue(AfterSpacingKey) ?? 0f); }
            set { SetPropertyValue(AfterSpacingKey, value); }
        }

        internal HorizontalAlignment HorizontalAlignment
        {
            get { return (HorizontalAlignment)(GetPropertyValue(HorizontalAlignmentKey) ?? HorizontalAlignment.Left); }
            set { SetPropertyValue(HorizontalAlignmentKey, value); }
        }
    }
}
