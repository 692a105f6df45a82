using System.Collections.Generic;

namespace Syncfusion.DocIO.DLS.Convertors
{
    /// <summary>
    /// Represents the parsed style sheets of an html document: the style items by selector type
    /// and name.
    /// </summary>
    internal class CSSStyle
    {
        private Dictionary<CSSStyleItem.CssStyleType, Dictionary<string, CSSStyleItem>> m_styleCollection =
            new Dictionary<CSSStyleItem.CssStyleType, Dictionary<string, CSSStyleItem>>();

        internal Dictionary<CSSStyleItem.CssStyleType, Dictionary<string, CSSStyleItem>> StyleCollection
        {
            get { return m_styleCollection; }
        }

        /// <summary>
        /// Gets the style item of this name and type, or null.
        /// </summary>
        internal CSSStyleItem GetCSSStyleItem(string styleName, CSSStyleItem.CssStyleType styleType)
        {
            Dictionary<string, CSSStyleItem> styles;
            CSSStyleItem styleItem = null;
            if (m_styleCollection.TryGetValue(styleType, out styles))
                styles.TryGetValue(styleName, out styleItem);
            return styleItem;
        }

        internal void AddCSSStyleItem(CSSStyleItem styleItem, string styleName, CSSStyleItem.CssStyleType styleType)
        {
            Dictionary<string, CSSStyleItem> styles;
            if (!m_styleCollection.TryGetValue(styleType, out styles))
            {
                styles = new Dictionary<string, CSSStyleItem>();
                m_styleCollection.Add(styleType, styles);
            }
            styles[styleName] = styleItem;
        }

        /// <summary>
        /// Gets the style items of one type, in the order they were added, or null when there is none.
        /// </summary>
        internal List<CSSStyleItem> GetStylesByType(CSSStyleItem.CssStyleType styleType)
        {
            Dictionary<string, CSSStyleItem> styles;
            return m_styleCollection.TryGetValue(styleType, out styles) ? new List<CSSStyleItem>(styles.Values) : null;
        }

        internal void Close()
        {
            m_styleCollection.Clear();
        }
    }
}
