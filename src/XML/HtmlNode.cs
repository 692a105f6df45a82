using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace Syncfusion.DocIO.DLS.XML
{
    /// <summary>
    /// Represents the name and the attributes of an html element.
    /// </summary>
    internal class HtmlTag
    {
        internal HtmlTag(string tagName)
        {
            TagName = tagName;
            Attributes = new Dictionary<string, string>();
        }

        /// <summary>
        /// Gets the tag name, in lower case.
        /// </summary>
        internal string TagName { get; private set; }

        /// <summary>
        /// Gets the attribute values by lower-case attribute name.
        /// </summary>
        internal Dictionary<string, string> Attributes { get; private set; }
    }

    /// <summary>
    /// Represents an html element and its child nodes, built from an xml element of the xhtml.
    /// </summary>
    internal class HtmlNode
    {
        private HtmlTag m_tag;
        private HtmlNode m_parent;
        private List<HtmlNode> m_nodes = new List<HtmlNode>();

        protected HtmlNode(HtmlNode parent)
        {
            m_parent = parent;
        }

        internal HtmlNode(XmlElement element, HtmlNode parent)
            : this(parent)
        {
            m_tag = new HtmlTag(element.LocalName.ToLowerInvariant());
            foreach (XmlAttribute attribute in element.Attributes)
            {
                m_tag.Attributes[attribute.LocalName.ToLowerInvariant()] = attribute.Value;
            }
            foreach (XmlNode child in element.ChildNodes)
            {
                if (child is XmlElement)
                    m_nodes.Add(new HtmlNode((XmlElement)child, this));
                // Text, white space and CDATA all carry text; comments and instructions are dropped.
                else if (child is XmlCharacterData && !(child is XmlComment))
                    m_nodes.Add(new HtmlTextNode(child.Value, this));
            }
        }

        internal HtmlTag HTMLTag
        {
            get { return m_tag; }
        }

        internal HtmlNode Parent
        {
            get { return m_parent; }
        }

        internal List<HtmlNode> Nodes
        {
            get { return m_nodes; }
        }

        /// <summary>
        /// Gets the text of all the text nodes below this node, in document order.
        /// </summary>
        internal virtual string GetInnerText()
        {
            StringBuilder text = new StringBuilder();
            foreach (HtmlNode node in m_nodes)
            {
                text.Append(node.GetInnerText());
            }
            return text.ToString();
        }

        internal void Close()
        {
            foreach (HtmlNode node in m_nodes)
            {
                node.Close();
            }
            m_nodes.Clear();
            m_parent = null;
        }
    }

    /// <summary>
    /// Represents a run of text between html elements.
    /// </summary>
    internal class HtmlTextNode : HtmlNode
    {
        internal HtmlTextNode(string text, HtmlNode parent)
            : base(parent)
        {
            Text = text;
        }

        internal string Text { get; private set; }

        internal override string GetInnerText()
        {
            return Text;
        }
    }

    internal static class HtmlConstants
    {
        internal static bool IsHeadingTag(string tagName)
        {
            return tagName.Length == 2 && tagName[0] == 'h' && tagName[1] >= '1' && tagName[1] <= '6';
        }
    }
}
