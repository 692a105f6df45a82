using System.Collections.Generic;
using System.Xml;
using Syncfusion.DocIO.DLS.XML;
using Syncfusion.DocIO.DLS.Convertors;
namespace Syncfusion.DocIO.DLS
{
    internal partial class HTMLConverterImpl
    {
        // The left indent that each list level adds, in points.
        private const float ListLevelIndent = 36f;

        #region Methods

        /// <summary>
        /// Appends the paragraphs, tables and lists of the xhtml to the body, with the rules of
        /// its style sheets as document styles and formats.
        /// </summary>
        /// <exception cref="XmlException">The xhtml is not well formed.</exception>
        public void AppendToBody(BodyItemCollection bodyItems, string xhtml)
        {
            Init();
            try
            {
                m_bodyItems = bodyItems;
                m_currParagraph = null;
                m_userStyle = null;
                m_userCharacterStyle = null;
                m_bIsInDiv = false;
                m_xmlDoc = new XmlDocument();
                // White space between inline elements is text of the document.
                m_xmlDoc.PreserveWhitespace = true;
                m_xmlDoc.LoadXml(xhtml);
                rootNode = new HtmlNode(m_xmlDoc.DocumentElement, null);
                m_styleStack.Push(new TextFormat());
                TraverseNode(rootNode);
            }
            finally
            {
                Close();
            }
        }

        private void TraverseChildNodes(HtmlNode node)
        {
            foreach (HtmlNode childNode in node.Nodes)
            {
                TraverseNode(childNode);
            }
        }

        /// <summary>
        /// Imports one node. The styles that an element's css rules choose do not outlive it.
        /// </summary>
        private void TraverseNode(HtmlNode node)
        {
            HtmlTextNode textNode = node as HtmlTextNode;
            if (textNode != null)
            {
                AppendText(textNode.Text);
                return;
            }
            IWParagraphStyle userStyle = m_userStyle;
            IWCharacterStyle userCharacterStyle = m_userCharacterStyle;
            string tagName = node.HTMLTag.TagName;
            switch (tagName)
            {
                case "style":
                    ParseCssStyle(node);
                    break;
                case "p":
                case "h1":
                case "h2":
                case "h3":
                case "h4":
                case "h5":
                case "h6":
                case "li":
                    ParseParagraph(node);
                    break;
                case "span":
                    PushTextFormat(node, null, null, null);
                    TraverseChildNodes(node);
                    m_styleStack.Pop();
                    break;
                case "div":
                    ParseDiv(node);
                    break;
                case "table":
                    ParseTable(node);
                    break;
                case "tr":
                    ParseTableRow(node);
                    break;
                case "td":
                case "th":
                    ParseTableCell(node);
                    break;
                case "ol":
                case "ul":
                    ParseList(node);
                    break;
                case "br":
                    if (m_currParagraph == null)
                        m_currParagraph = m_bodyItems.AddParagraph();
                    m_currParagraph.AppendBreak();
                    break;
                default:
                    TraverseChildNodes(node);
                    break;
            }
            m_userStyle = userStyle;
            m_userCharacterStyle = userCharacterStyle;
        }

        /// <summary>
        /// Pushes the text format of the element's content, inherited from the current one, with
        /// the element's css rules applied.
        /// </summary>
        private TextFormat PushTextFormat(HtmlNode node, RowFormat rowFormat, SpanHelper spanHelper, CellFormat cellFormat)
        {
            TextFormat textFormat = CurrentFormat.Clone();
            m_styleStack.Push(textFormat);
            m_userStyle = null;
            ApplyCssSelectorStyles(node, textFormat, rowFormat, spanHelper, cellFormat);
            return textFormat;
        }

        private void ParseParagraph(HtmlNode node)
        {
            string tagName = node.HTMLTag.TagName;
            m_currParagraph = m_bodyItems.AddParagraph();
            if (HtmlConstants.IsHeadingTag(tagName))
                m_currParagraph.ApplyStyle(BuiltinStyle.Heading1 + (tagName[1] - '1'), false);
            else if (tagName == "li" && m_listStack != null && m_listStack.Count > 0)
            {
                m_currParagraph.ListFormat = m_listStack.Peek();
                m_currParagraph.ParagraphFormat.LeftIndent = m_listLeftIndentStack.Peek();
            }
            TextFormat textFormat = PushTextFormat(node, null, null, null);
            if (m_userStyle != null)
                m_currParagraph.ApplyStyle(m_userStyle.Name);
            foreach (KeyValuePair<int, object> property in textFormat.m_propertiesHash)
            {
                ApplyParagraphProperty(m_currParagraph.ParagraphFormat, (CSSStyleItem.TextFormatKey)property.Key, property.Value);
            }
            TraverseChildNodes(node);
            m_styleStack.Pop();
            m_currParagraph = null;
        }

        /// <summary>
        /// Imports a div. Its rules become the div format, whose margins the paragraphs styled
        /// by css inside it add to their own.
        /// </summary>
        private void ParseDiv(HtmlNode node)
        {
            TextFormat outerDivFormat = currDivFormat;
            bool isInDiv = m_bIsInDiv;
            m_currParagraph = null;
            currDivFormat = PushTextFormat(node, null, null, null);
            m_bIsInDiv = true;
            TraverseChildNodes(node);
            m_styleStack.Pop();
            currDivFormat = outerDivFormat;
            m_bIsInDiv = isInDiv;
            m_currParagraph = null;
        }

        /// <summary>
        /// Imports a table into the current body. Its rules go into its own format, and its text
        /// properties to the text of its cells.
        /// </summary>
        private void ParseTable(HtmlNode node)
        {
            m_currParagraph = null;
            WTable table = m_bodyItems.AddTable();
            m_nestedTable.Push(table);
            PushTextFormat(node, table.TableFormat, new SpanHelper(), null);
            TraverseChildNodes(node);
            m_styleStack.Pop();
            m_nestedTable.Pop();
        }

        private void ParseTableRow(HtmlNode node)
        {
            WTableRow row = m_nestedTable.Peek().AddRow();
            PushTextFormat(node, row.RowFormat, null, null);
            TraverseChildNodes(node);
            m_styleStack.Pop();
        }

        /// <summary>
        /// Imports a cell of the current row. Its content goes into the cell's own body, and the
        /// enclosing body is taken up again after it.
        /// </summary>
        private void ParseTableCell(HtmlNode node)
        {
            WTableCell cell = m_nestedTable.Peek().LastRow.AddCell();
            PushTextFormat(node, null, null, cell.CellFormat);
            m_nestedBodyItems.Push(m_bodyItems);
            m_bodyItems = cell;
            m_currParagraph = null;
            TraverseChildNodes(node);
            m_bodyItems = m_nestedBodyItems.Pop();
            m_currParagraph = null;
            m_styleStack.Pop();
        }

        /// <summary>
        /// Imports a numbered or bulleted list, one level deeper than the list that encloses it.
        /// </summary>
        private void ParseList(HtmlNode node)
        {
            if (m_listStack == null)
                m_listStack = new Stack<WListFormat>();
            m_currParagraph = null;
            m_curListLevel = m_listLevelNo.Count;
            m_listLevelNo.Add(m_curListLevel);
            listCount++;
            m_listLeftIndentStack.Push(ListLevelIndent * (m_curListLevel + 1));
            WListFormat listFormat = new WListFormat();
            listFormat.ListNumber = listCount;
            listFormat.ListLevelNumber = m_curListLevel;
            listFormat.ListType = node.HTMLTag.TagName == "ol" ? ListType.Numbered : ListType.Bulleted;
            // A start written in roman numerals, as a list of type "i" shows them, is read as such.
            string start = GetAttributeValue(node, "start");
            int startAt = 1;
            if (start != null && !int.TryParse(start, out startAt))
                startAt = RomanToArabic(start);
            listFormat.StartAt = startAt;
            m_listStack.Push(listFormat);
            TraverseChildNodes(node);
            m_listStack.Pop();
            m_listLeftIndentStack.Pop();
            m_listLevelNo.RemoveAt(m_curListLevel);
            m_curListLevel--;
            m_currParagraph = null;
        }

        /// <summary>
        /// Appends the text to the current paragraph with the current format's character
        /// properties. White space alone outside a paragraph adds nothing; other text there starts
        /// a paragraph.
        /// </summary>
        private void AppendText(string text)
        {
            text = m_removeSpaces.Replace(text, " ");
            if (m_currParagraph == null)
            {
                if (text.Trim().Length == 0)
                    return;
                m_currParagraph = m_bodyItems.AddParagraph();
            }
            text = RemoveWhiteSpacesAtParagraphBegin(text, m_currParagraph);
            if (text.Length == 0)
                return;
            WTextRange textRange = m_currParagraph.AppendText(text);
            foreach (KeyValuePair<int, object> property in CurrentFormat.m_propertiesHash)
            {
                ApplyCharacterProperty(textRange.CharacterFormat, property.Key, property.Value);
            }
            textRange.CharacterStyle = m_userCharacterStyle;
        }

        #endregion
    }
}
