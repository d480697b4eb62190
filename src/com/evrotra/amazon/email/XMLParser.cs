using System.Collections.Generic;
using System.Xml.Linq;

namespace com.evrotra.amazon.email
{
    /// <summary>
    /// Parses XML text into XMLElements and gives the root element.
    /// </summary>
    public class XMLParser
    {
        private string text;

        public XMLParser(string text)
        {
            this.text = text;
        }

        public XMLElement Parse()
        {
            return convert(XDocument.Parse(text).Root);
        }

        private static XMLElement convert(XNode node)
        {
            XMLElement result = new XMLElement();
            if (node is XText)
            {
                result.value = ((XText)node).Value;
                return result;
            }
            XElement element = (XElement)node;
            result.name = element.Name.LocalName;
            foreach (XNode child in element.Nodes())
            {
                // Whitespace-only text between elements is dropped; comments are skipped.
                if (child is XElement || (child is XText && ((XText)child).Value.Trim().Length > 0))
                {
                    result.Children.Add(convert(child));
                }
            }
            return result;
        }
    }

    /// <summary>
    /// An element (name and Children, elements and text nodes in order) or a text node (value).
    /// </summary>
    public class XMLElement
    {
        public string name;

        public string value;

        public List<XMLElement> Children = new List<XMLElement>();
    }
}
