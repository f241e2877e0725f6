using System.Xml;

namespace Beldaza.Core.Utils.Xml
{
    /// <summary>
    /// Utility methods to use with the .NET XML API
    /// </summary>
    public static class XmlUtils
    {
        // Enables writing code like this:
        // XmlUtils.CreateChildNodeWithValue(doc, someNode, "Name", name);
        public static XmlNode CreateChildNodeWithValue(XmlDocument doc, XmlNode parent, string childNodeName, string value)
        {
            // A null value creates no child and returns null, so optional values can be passed
            // without a check. An empty string still creates an empty element.
            if (value == null)
            {
                return null;
            }

            XmlNode child = doc.CreateElement(childNodeName);
            child.InnerText = value;
            parent.AppendChild(child);

            return child;
        }
    }
}
