/*
 * Attaches named values to XmlNode objects through extension methods, keeping them in one static
 * dictionary keyed by node rather than inside the document. setUserData adds or overwrites a
 * value. getUserData returns null when either the node or the key is absent, so a stored null
 * reads the same as a missing entry. isTextType groups text and whitespace nodes for the
 * comparison code.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace CompareXmlCore
{
    public static class UserData
    {
        private static Dictionary<XmlNode, Dictionary<String, Object>> nodeResults = new Dictionary<XmlNode, Dictionary<String, Object>>();

        public static void setUserData(this XmlNode node, String attr, Object value, Object unused)
        {
            Dictionary<String, Object> data = null;
            if (!nodeResults.TryGetValue(node, out data))
            {
                data = new Dictionary<String, Object>();
                nodeResults.Add(node, data);
            }
            
            if (data.ContainsKey(attr))
            {
                data[attr] = value;
                return;
            }
            data.Add(attr, value);
        }

        public static Object getUserData(this XmlNode node, String attr)
        {
            Dictionary<String, Object> data = null;
            if (nodeResults.TryGetValue(node, out data))
            {
                if (data.ContainsKey(attr))
                    return data[attr];
            }
            return null;
        }

        public static bool isTextType(this XmlNode node)
        {
            return (node.NodeType == XmlNodeType.Text
                    || node.NodeType == XmlNodeType.Whitespace);
        }
    }
}
