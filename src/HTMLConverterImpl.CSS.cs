using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Xml;
using Syncfusion.DocIO.DLS.XML;
using Syncfusion.DocIO.DLS.Convertors;
namespace Syncfusion.DocIO.DLS
{
    internal partial class HTMLConverterImpl
    {
        #region Fields

        private int m_curListLevel;
        private int lastUsedLevelNo;
        private int lastSkippedLevelNo;
        private int listCount;
        private Stack<TextFormat> m_styleStack;
        private Stack<BodyItemCollection> m_nestedBodyItems;
        private Stack<WTable> m_nestedTable;
        private Stack<bool> m_stackTableStyle;
        private Stack<bool> m_stackRowStyle;
        private Stack<bool> m_stackParentRowStyle;
        private Stack<bool> m_stackCellStyle;
        private Stack<float> m_listLeftIndentStack;
        private List<int> m_listLevelNo;
        private Dictionary<int, int> charFormatAndTextFormatMap;
        private Stack<WListFormat> m_listStack;
        private Stack<object> m_lfoStack;
        private HtmlNode rootNode;
        private HtmlNode tableGrid;
        private CSSStyle m_CSSStyle;
        private TextFormat currDivFormat;
        private XmlDocument m_xmlDoc;
        private Stack<object> m_fieldStack;
        private List<string> bookmarkStartNames;
        private List<string> bookmarkEndNames;
        private static TextFormat s_defFormat;
        private string[] m_selectorTypeNames;
        // Runs of html white space; a no-break space is not one of them.
        private Regex m_removeSpaces = new Regex("[ \t\r\n]+");
        private BodyItemCollection m_bodyItems;
        private WParagraph m_currParagraph;
        private IWParagraphStyle m_userStyle;
        private IWCharacterStyle m_userCharacterStyle;
        private bool m_bIsInDiv;
        // The supported css properties by name.
        private static readonly Dictionary<string, CSSStyleItem.TextFormatKey> s_cssPropertyKeys = new Dictionary<string, CSSStyleItem.TextFormatKey>()
        {
            { "color", CSSStyleItem.TextFormatKey.FontColor },
            { "background-color", CSSStyleItem.TextFormatKey.BackgroundColor },
            { "font-size", CSSStyleItem.TextFormatKey.FontSize },
            { "font-family", CSSStyleItem.TextFormatKey.FontFamily },
            { "font-weight", CSSStyleItem.TextFormatKey.Bold },
            { "font-style", CSSStyleItem.TextFormatKey.Italic },
            { "text-decoration", CSSStyleItem.TextFormatKey.Underline },
            { "text-align", CSSStyleItem.TextFormatKey.TextAlign },
            { "vertical-align", CSSStyleItem.TextFormatKey.VerticalAlign },
            { "margin-left", CSSStyleItem.TextFormatKey.MarginLeft },
            { "margin-right", CSSStyleItem.TextFormatKey.MarginRight },
            { "margin-top", CSSStyleItem.TextFormatKey.MarginTop },
            { "margin-bottom", CSSStyleItem.TextFormatKey.MarginBottom },
            { "width", CSSStyleItem.TextFormatKey.Width },
            { "height", CSSStyleItem.TextFormatKey.Height }
        };

        #endregion

        #region Properties

        private CSSStyle CSSStyle
        {
            get
            {
                if (m_CSSStyle == null)
                    m_CSSStyle = new CSSStyle();
                return m_CSSStyle;
            }
        }

        /// <summary>
        /// Gets the selector types that GetMatchingCssSelectors looks up for each html node.
        /// </summary>
        private string[] SelectorTypeNames
        {
            get
            {
                if (m_selectorTypeNames == null)
                    m_selectorTypeNames = new string[] { "element", "class", "id", "compound", "descendant" };
                return m_selectorTypeNames;
            }
        }

        /// <summary>
        /// Gets the text format of the element being imported, the top of the style stack.
        /// </summary>
        private TextFormat CurrentFormat
        {
            get { return m_styleStack.Count > 0 ? m_styleStack.Peek() : null; }
        }

        #endregion

        #region Methods

        private bool StartsWithExt(string text, string value)
        {
            return text.StartsWith(value, StringComparison.Ordinal);
        }

        /// <summary>
        /// Gets the value of the node's attribute of this name, or null.
        /// </summary>
        private string GetAttributeValue(HtmlNode node, string attributeName)
        {
            string value;
            return node.HTMLTag.Attributes.TryGetValue(attributeName, out value) ? value : null;
        }

        /// <summary>
        /// Reads the "name: value" declarations of the supported properties into the style item. A
        /// value that ends in !important goes into the important properties. An unknown property
        /// or an unreadable value is skipped.
        /// </summary>
        private void ParseCSSTextFormatValue(string declarations, CSSStyleItem styleItem)
        {
            foreach (string declaration in declarations.Split(';'))
            {
                int separator = declaration.IndexOf(':');
                if (separator < 0)
                    continue;
                string name = declaration.Substring(0, separator).Trim();
                string value = declaration.Substring(separator + 1).Trim();
                Dictionary<CSSStyleItem.TextFormatKey, object> properties = styleItem.PropertiesHash;
                if (value.EndsWith("!important", StringComparison.Ordinal))
                {
                    value = value.Substring(0, value.Length - "!important".Length).Trim();
                    properties = styleItem.ImportantPropertiesHash;
                }
                CSSStyleItem.TextFormatKey key;
                object propertyValue = ParseCSSPropertyValue(name, value, out key);
                if (propertyValue != null)
                    properties[key] = propertyValue;
            }
        }

        /// <summary>
        /// Reads the value of one supported property. Returns null for an unknown property or an
        /// unreadable value.
        /// </summary>
        private object ParseCSSPropertyValue(string name, string value, out CSSStyleItem.TextFormatKey key)
        {
            if (!s_cssPropertyKeys.TryGetValue(name, out key))
                return null;
            switch (key)
            {
                case CSSStyleItem.TextFormatKey.FontColor:
                case CSSStyleItem.TextFormatKey.BackgroundColor:
                    return ParseCSSColor(value);
                case CSSStyleItem.TextFormatKey.FontFamily:
                    // Only the first family of the list is kept, without its quotes.
                    return value.Split(',')[0].Trim('\'', '"', ' ');
                case CSSStyleItem.TextFormatKey.Bold:
                    return ParseCSSKeyword(value, "bold", "normal");
                case CSSStyleItem.TextFormatKey.Italic:
                    return ParseCSSKeyword(value, "italic", "normal");
                case CSSStyleItem.TextFormatKey.Underline:
                    return ParseCSSKeyword(value, "underline", "none");
                case CSSStyleItem.TextFormatKey.TextAlign:
                    return ParseCSSEnum<HorizontalAlignment>(value);
                case CSSStyleItem.TextFormatKey.VerticalAlign:
                    return ParseCSSEnum<VerticalAlignment>(value);
                default:
                    return ParseCSSLength(value);
            }
        }

        /// <summary>
        /// Reads a colour by name, #rgb or #rrggbb.
        /// </summary>
        private object ParseCSSColor(string value)
        {
            try
            {
                Color color = ColorTranslator.FromHtml(value);
                return color.IsEmpty ? null : (object)color;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Reads a length in points. Pixels are converted at 96 to the inch, so 4px are 3pt.
        /// </summary>
        private object ParseCSSLength(string value)
        {
            float factor;
            if (value.EndsWith("pt", StringComparison.Ordinal))
                factor = 1f;
            else if (value.EndsWith("px", StringComparison.Ordinal))
                factor = 0.75f;
            else
                return value == "0" ? (object)0f : null;
            float length;
            if (!float.TryParse(value.Substring(0, value.Length - 2), NumberStyles.Float, CultureInfo.InvariantCulture, out length))
                return null;
            return length * factor;
        }

        /// <summary>
        /// Reads a keyword that turns a property on or off.
        /// </summary>
        private object ParseCSSKeyword(string value, string onValue, string offValue)
        {
            if (value == onValue)
                return true;
            return value == offValue ? (object)false : null;
        }

        private object ParseCSSEnum<T>(string value) where T : struct
        {
            T result;
            if (Enum.TryParse(value, true, out result) && Enum.IsDefined(typeof(T), result))
                return result;
            return null;
        }

        /// <summary>
        /// Applies the style item's properties to the paragraph style's paragraph and character
        /// formats, or to the character style's character format. A null item does nothing.
        /// </summary>
        private void ApplyHeadingCSSProperties(CSSStyleItem styleItem, IWParagraphStyle paraStyle, IWCharacterStyle charStyle)
        {
            if (styleItem != null)
                ApplyCSSPropertiesToStyle(styleItem.PropertiesHash, paraStyle, charStyle);
        }

        private void ApplyImportantHeadingCSSProperties(CSSStyleItem styleItem, IWParagraphStyle paraStyle, IWCharacterStyle charStyle)
        {
            if (styleItem != null)
                ApplyCSSPropertiesToStyle(styleItem.ImportantPropertiesHash, paraStyle, charStyle);
        }

        private void ApplyCSSPropertiesToStyle(Dictionary<CSSStyleItem.TextFormatKey, object> properties, IWParagraphStyle paraStyle, IWCharacterStyle charStyle)
        {
            WCharacterFormat charFormat = paraStyle != null ? paraStyle.CharacterFormat : charStyle.CharacterFormat;
            foreach (KeyValuePair<CSSStyleItem.TextFormatKey, object> property in properties)
            {
                ApplyCharacterProperty(charFormat, (int)property.Key, property.Value);
                if (paraStyle != null)
                    ApplyParagraphProperty(paraStyle.ParagraphFormat, property.Key, property.Value);
            }
        }

        /// <summary>
        /// Sets a character property of a text format or css rule on the character format, through
        /// charFormatAndTextFormatMap. Other properties are left out.
        /// </summary>
        private void ApplyCharacterProperty(WCharacterFormat charFormat, int textFormatKey, object value)
        {
            int charFormatKey;
            if (charFormatAndTextFormatMap.TryGetValue(textFormatKey, out charFormatKey))
                charFormat.SetPropertyValue(charFormatKey, value);
        }

        /// <summary>
        /// Sets the alignment or a margin on the paragraph format. Other properties are left out.
        /// </summary>
        private void ApplyParagraphProperty(WParagraphFormat paraFormat, CSSStyleItem.TextFormatKey key, object value)
        {
            switch (key)
            {
                case CSSStyleItem.TextFormatKey.TextAlign:
                    paraFormat.HorizontalAlignment = (HorizontalAlignment)value;
                    break;
                case CSSStyleItem.TextFormatKey.MarginLeft:
                    paraFormat.LeftIndent = (float)value;
                    break;
                case CSSStyleItem.TextFormatKey.MarginRight:
                    paraFormat.RightIndent = (float)value;
                    break;
                case CSSStyleItem.TextFormatKey.MarginTop:
                    paraFormat.BeforeSpacing = (float)value;
                    break;
                case CSSStyleItem.TextFormatKey.MarginBottom:
                    paraFormat.AfterSpacing = (float)value;
                    break;
            }
        }

        private void ApplyCSSTextFormatStyle(HtmlNode htmlNode, CSSStyleItem styleItem, TextFormat textFormat, RowFormat rowFormat, CellFormat cellFormat)
        {
            ApplyCSSTextFormatStyle(styleItem.PropertiesHash, textFormat, rowFormat != null || cellFormat != null);
        }

        private void ApplyImportantCSSTextFormatStyle(HtmlNode htmlNode, CSSStyleItem styleItem, TextFormat textFormat, RowFormat rowFormat, CellFormat cellFormat)
        {
            ApplyCSSTextFormatStyle(styleItem.ImportantPropertiesHash, textFormat, rowFormat != null || cellFormat != null);
        }

        /// <summary>
        /// Writes the properties into the text format. The background of a table, row or cell
        /// belongs to its own format, so it does not reach the text.
        /// </summary>
        private void ApplyCSSTextFormatStyle(Dictionary<CSSStyleItem.TextFormatKey, object> properties, TextFormat textFormat, bool isTablePart)
        {
            foreach (KeyValuePair<CSSStyleItem.TextFormatKey, object> property in properties)
            {
                if (!isTablePart || property.Key != CSSStyleItem.TextFormatKey.BackgroundColor)
                    textFormat.SetPropertyValue((int)property.Key, property.Value);
            }
        }

        private void ApplyTableStyleAttributes(CSSStyleItem styleItem, TextFormat textFormat, RowFormat rowFormat, SpanHelper spanHelper)
        {
            ApplyCSSStyleToRowFormat(styleItem.PropertiesHash, textFormat, rowFormat, true);
        }

        private void ApplyTableImportantStyleAttributes(CSSStyleItem styleItem, TextFormat textFormat, RowFormat rowFormat, SpanHelper spanHelper)
        {
            ApplyCSSStyleToRowFormat(styleItem.ImportantPropertiesHash, textFormat, rowFormat, true);
        }

        private void ApplyCSSStyleForRow(CSSStyleItem styleItem, TextFormat textFormat, RowFormat rowFormat)
        {
            ApplyCSSStyleToRowFormat(styleItem.PropertiesHash, textFormat, rowFormat, false);
        }

        private void ApplyCSSStyleForRowImportant(CSSStyleItem styleItem, TextFormat textFormat, RowFormat rowFormat)
        {
            ApplyCSSStyleToRowFormat(styleItem.ImportantPropertiesHash, textFormat, rowFormat, false);
        }

        /// <summary>
        /// Writes the background, and a table's width or a row's height, into the row format, and
        /// the text properties into the text format.
        /// </summary>
        private void ApplyCSSStyleToRowFormat(Dictionary<CSSStyleItem.TextFormatKey, object> properties, TextFormat textFormat, RowFormat rowFormat, bool isTable)
        {
            foreach (KeyValuePair<CSSStyleItem.TextFormatKey, object> property in properties)
            {
                switch (property.Key)
                {
                    case CSSStyleItem.TextFormatKey.BackgroundColor:
                        rowFormat.BackColor = (Color)property.Value;
                        break;
                    case CSSStyleItem.TextFormatKey.Width:
                        if (isTable)
                            rowFormat.Width = (float)property.Value;
                        break;
                    case CSSStyleItem.TextFormatKey.Height:
                        if (!isTable)
                            rowFormat.Height = (float)property.Value;
                        break;
                    case CSSStyleItem.TextFormatKey.VerticalAlign:
                        break;
                    default:
                        textFormat.SetPropertyValue((int)property.Key, property.Value);
                        break;
                }
            }
        }

        private void ApplyCSSStyleForCell(CellFormat cellFormat, HtmlNode htmlNode, CSSStyleItem styleItem, SpanHelper spanHelper)
        {
            ApplyCSSStyleToCellFormat(styleItem.PropertiesHash, cellFormat);
        }

        private void ApplyImportantCSSStyleForCell(CellFormat cellFormat, HtmlNode htmlNode, CSSStyleItem styleItem, SpanHelper spanHelper)
        {
            ApplyCSSStyleToCellFormat(styleItem.ImportantPropertiesHash, cellFormat);
        }

        /// <summary>
        /// Writes the background, vertical alignment and width into the cell format.
        /// </summary>
        private void ApplyCSSStyleToCellFormat(Dictionary<CSSStyleItem.TextFormatKey, object> properties, CellFormat cellFormat)
        {
            foreach (KeyValuePair<CSSStyleItem.TextFormatKey, object> property in properties)
            {
                switch (property.Key)
                {
                    case CSSStyleItem.TextFormatKey.BackgroundColor:
                        cellFormat.BackColor = (Color)property.Value;
                        break;
                    case CSSStyleItem.TextFormatKey.VerticalAlign:
                        cellFormat.VerticalAlignment = (VerticalAlignment)property.Value;
                        break;
                    case CSSStyleItem.TextFormatKey.Width:
                        cellFormat.Width = (float)property.Value;
                        break;
                }
            }
        }

        /// <summary>
        /// Gives a paragraph style made from css the spacing that an html paragraph has by
        /// default: 1em of 16px, 12pt, above and below.
        /// </summary>
        private void ApplyDefaultParagraphFormatting(IWParagraphStyle paraStyle)
        {
            paraStyle.ParagraphFormat.BeforeSpacing = 12f;
            paraStyle.ParagraphFormat.AfterSpacing = 12f;
        }

        /// <summary>
        /// Gets whether a div encloses the node within the table cell that holds it, if any.
        /// </summary>
        private bool NodeIsInDiv(HtmlNode node)
        {
            for (HtmlNode parent = node.Parent; parent != null; parent = parent.Parent)
            {
                string tagName = parent.HTMLTag.TagName;
                if (tagName == "div")
                    return true;
                if (tagName == "td" || tagName == "th")
                    return false;
            }
            return false;
        }

        private void ApplyLeftAndRightMargin(HtmlNode node, float value, bool isRightMargin)
        {
            if (isRightMargin)
                ApplyMarginWithinDiv(node, WParagraphFormat.RightIndentKey, value, CSSStyleItem.TextFormatKey.MarginRight);
            else
                ApplyMarginWithinDiv(node, WParagraphFormat.LeftIndentKey, value, CSSStyleItem.TextFormatKey.MarginLeft);
        }

        private void ApplyTopAndBottomMargin(HtmlNode node, float value, bool isBottomMargin)
        {
            if (isBottomMargin)
                ApplyMarginWithinDiv(node, WParagraphFormat.AfterSpacingKey, value, CSSStyleItem.TextFormatKey.MarginBottom);
            else
                ApplyMarginWithinDiv(node, WParagraphFormat.BeforeSpacingKey, value, CSSStyleItem.TextFormatKey.MarginTop);
        }

        /// <summary>
        /// Sets one indent or spacing of the current paragraph's own format to the style's value
        /// plus the enclosing div's margin on that side. A span's style does not reach the
        /// paragraph around it.
        /// </summary>
        private void ApplyMarginWithinDiv(HtmlNode node, int paraFormatKey, float value, CSSStyleItem.TextFormatKey divMarginKey)
        {
            if (m_currParagraph == null || node.HTMLTag.TagName == "span")
                return;
            float divMargin = (float)(currDivFormat.GetPropertyValue((int)divMarginKey) ?? 0f);
            m_currParagraph.ParagraphFormat.SetPropertyValue(paraFormatKey, value + divMargin);
        }

        /// <summary>
        /// Checks whether a compound selector matches the node, or a descendant selector matches
        /// it with its earlier parts matched by the node's ancestors in order.
        /// </summary>
        /// <param name="className">When given, the class of the node's class list that the
        /// selector's classes must name.</param>
        private bool CheckSelectorMatchInDomTree(HtmlNode node, CSSStyleItem styleItem, string className)
        {
            string[] selectors = styleItem.StyleName.Split(' ');
            int index = selectors.Length - 1;
            if (!IsSelectorMatch(node, selectors[index], className))
                return false;
            for (HtmlNode parent = node.Parent; parent != null && index > 0; parent = parent.Parent)
            {
                if (IsSelectorMatch(parent, selectors[index - 1], null))
                    index--;
            }
            return index == 0;
        }

        /// <summary>
        /// Checks whether one selector part, such as "p", ".a.b" or "td#x", matches the node.
        /// </summary>
        private bool IsSelectorMatch(HtmlNode node, string selector, string className)
        {
            int start = selector.IndexOfAny(new char[] { '.', '#' });
            string tagName = start < 0 ? selector : selector.Substring(0, start);
            if (tagName != string.Empty && tagName != node.HTMLTag.TagName)
                return false;
            if (start < 0)
                return true;
            if (selector[start] == '#')
                return selector.Substring(start + 1) == GetAttributeValue(node, "id");

            string[] cssClasses = selector.Substring(start + 1).Split('.');
            string[] nodeClasses = (GetAttributeValue(node, "class") ?? string.Empty).Split(' ');
            if (className != null && Array.IndexOf(cssClasses, className) < 0)
                return false;
            foreach (string cssClass in cssClasses)
            {
                if (Array.IndexOf(nodeClasses, cssClass) < 0)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Records the document paragraph style of a paragraph matched by descendant selectors whose
        /// last part names a class. Selectors whose hierarchies are equal share one such style.
        /// A span takes its descendant rules through its text format.
        /// </summary>
        private void ProcessParagraphOrSpanTag(HtmlNode node, List<CSSStyleItem> matchedStyleItems)
        {
            if (node.HTMLTag.TagName != "p")
                return;
            for (int i = 0; i < matchedStyleItems.Count; i++)
            {
                CSSStyleItem styleItem = matchedStyleItems[i];
                string[] hierarchy = styleItem.StyleName.Split(' ');
                string styleName = null;
                for (int j = 0; j < i && styleName == null; j++)
                {
                    CSSStyleItem sharedItem = matchedStyleItems[j];
                    if (AreSelectorHierarchiesEqual(sharedItem.StyleName.Split(' '), hierarchy))
                        sharedItem.DocumentStyleName.TryGetValue(sharedItem.StyleName, out styleName);
                }
                if (styleName != null)
                    styleItem.DocumentStyleName[styleItem.StyleName] = styleName;
                else
                    AddParagraphStyleForDescendantSelector(styleItem);
            }
        }

        #endregion
    }
}
