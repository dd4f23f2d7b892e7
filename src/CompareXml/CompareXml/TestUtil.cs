/*
 * Shared helpers for the XML comparison that test nodes and record pairings. Pairings are kept
 * outside the DOM, in per-node user data: updateStatus writes a TestStatus on both nodes, each one
 * pointing at the other, and isProcessedNode treats any stored status as taken, so
 * getMatchingNodes skips nodes that are already paired. attributesMatch answers yes or no for
 * whole attribute sets, while compareAttributes grades them in three passes and returns the counts
 * as a TestInt. Both can optionally record per-attribute pairings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using CompareXmlCore.Model;

namespace CompareXmlCore
{
    class TestUtil
    {

        /// <summary>
        /// A node counts as processed once a TestStatus is stored for it; storing null under
        /// "status", as the clear methods do, makes the node available again.
        /// </summary>
        public static bool isProcessedNode(XmlNode node)
        {
            return (UserData.getUserData(node, "status") as TestStatus) != null;

        }

        /// <summary>
        /// True for an element whose children are all text, whitespace, comments or CDATA, so an
        /// empty element is a leaf; any non-element node returns false.
        /// </summary>
        public static bool isLeafElement(XmlNode node)
        {
            if (node.NodeType == XmlNodeType.Element)
            {
                XmlNodeList list = node.ChildNodes;
                for (int i = 0; i < list.Count; i++)
                {
                    XmlNode n1 = list.Item(i);

                    if (!n1.isTextType() && n1.NodeType != XmlNodeType.Comment && n1.NodeType != XmlNodeType.CDATA)
                    {
                        return false;
                    }
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Collects the nodes in list2 that have the same node type and the exact, case-sensitive
        /// name of node, leaving out any already paired. For example, matching &lt;item&gt; against
        /// &lt;item&gt;, &lt;Item&gt; and a processed &lt;item&gt; returns only the first.
        /// </summary>
        public static TestList<XmlNode> getMatchingNodes(XmlNode node, XmlNodeList list2)
        {
            TestList<XmlNode> matchingNodes = new TestList<XmlNode>();
            string name = node.Name;
            for (int i = 0; i < list2.Count; i++)
            {
                XmlNode n2 = list2.Item(i);
                if (!isProcessedNode(n2)
                        && n2.NodeType == node.NodeType
                        && name.Equals(n2.Name, StringComparison.Ordinal))
                {
                    matchingNodes.Add(n2);
                }
            }

            return matchingNodes;
        }

        public static bool attributesMatch(XmlNode node1, XmlNode node2)
        {
            return attributesMatch(node1, node2, false);
        }

        /// <summary>
        /// Attribute sets match only when both are null, or when both have the same count and every
        /// node1 attribute finds a distinct node2 attribute with equal name and value; order does
        /// not matter. A text node has null Attributes, so comparing one with an element yields
        /// false.
        /// </summary>
        public static bool attributesMatch(XmlNode node1, XmlNode node2, bool update)
        {
            XmlAttributeCollection coll1 = node1.Attributes;
            XmlAttributeCollection coll2 = node2.Attributes;

            if (coll1 == null || coll2 == null)
            {
                return coll1 == coll2;
            }
            if (coll1.Count != coll2.Count)
            {
                return false;
            }

            // Tracks the node2 attributes already paired, so each one is consumed at most once.
            List<XmlNode> alreadyTested = new List<XmlNode>();
            for (int i = 0; i < coll1.Count; i++)
            {
                XmlNode n1 = coll1.Item(i);
                bool matched = false;
                for (int j = 0; j < coll2.Count; j++)
                {
                    XmlNode n2 = coll2.Item(j);
                    if (!alreadyTested.Contains(n2)
                            && n1.Name.Equals(n2.Name)
                            && n1.Value.Equals(n2.Value))
                    {
                        matched = true;
                        alreadyTested.Add(n2);
                        // Without update the scan only decides the answer; with update, each pair
                        // is also tagged ATTR_MATCH on both sides via updateNodes.
                        if (!update)
                        {
                            break;
                        }
                        updateNodes(n1, n2);
                        break;
                    }

                }

                if (!matched)
                {
                    return false;
                }

            }
            return true;
        }
        private static void updateNodes(XmlNode node1, XmlNode node2)
        {
            TestStatus testStatus = new TestStatus(TestStatus.Status.ATTR_MATCH);
            testStatus.setRefNode(node2);
            node1.setUserData("status", testStatus, null);

            testStatus = new TestStatus(TestStatus.Status.ATTR_MATCH);
            testStatus.setRefNode(node1);
            node2.setUserData("status", testStatus, null);
        }

        /// <summary>
        /// Compares the full descendant text after trimming outer whitespace, with ordinal,
        /// case-sensitive equality; for example "  abc " equals "abc", but "a b" does not equal
        /// "ab".
        /// </summary>
        public static bool textMatch(XmlNode node1, XmlNode node2)
        {
            return node1.InnerText.Trim().Equals(node2.InnerText.Trim());
        }
        /// <summary>
        /// Symmetric tagging: each node gets its own TestStatus with the same status, referring to
        /// the other node, so either side can find its partner.
        /// </summary>
        public static void updateStatus(XmlNode node1, XmlNode node2, TestStatus.Status status)
        {
            TestStatus testStatus = new TestStatus(status);
            testStatus.setRefNode(node2);
            node1.setUserData("status", testStatus, null);

            testStatus = new TestStatus(status);
            testStatus.setRefNode(node1);
            node2.setUserData("status", testStatus, null);
        }

        /// <summary>
        /// Grades node1's attributes against node2's in three passes, each working only on what
        /// earlier passes left: exact name and value, then same name with a different value, then
        /// same value under a different name. For example, a=1 b=2 c=3 against a=1 b=5 d=3 gives 1
        /// full match, 1 value mismatch (b) and 1 name mismatch (c with d). It reads both attribute
        /// collections directly, so both nodes must be elements.
        /// </summary>
        public static TestInt compareAttributes(XmlNode node1, XmlNode node2, bool update)
        {
            XmlAttributeCollection coll1 = node1.Attributes;
            XmlAttributeCollection coll2 = node2.Attributes;
            int attrCount = 0;
            List<XmlNode> alreadyTested = new List<XmlNode>();
            List<XmlNode> unmatchedAttrs = new List<XmlNode>();
            for (int i = 0; i < coll1.Count; i++)
            {
                XmlNode n1 = coll1.Item(i);
                bool matched = false;
                for (int j = 0; j < coll2.Count; j++)
                {
                    XmlNode n2 = coll2.Item(j);
                    if (!alreadyTested.Contains(n2)
                            && n1.Name.Equals(n2.Name)
                            && n1.Value.Equals(n2.Value))
                    {
                        matched = true;
                        alreadyTested.Add(n2);
                        attrCount++;
                        if (!update)
                        {
                            break;
                        }
                        updateStatus(n1, n2, TestStatus.Status.ATTR_MATCH);
                        break;
                    }
                }

                if (!matched)
                {
                    unmatchedAttrs.Add(n1);
                }
            }
            // Second pass: a leftover attribute pairs with any untaken node2 attribute of the same
            // name, whatever its value.
            int valueMismatchCount = 0;
            List<XmlNode> unmatchedNames = new List<XmlNode>();
            foreach (XmlNode n1 in unmatchedAttrs)
            {
                bool matched = false;
                for (int j = 0; j < coll2.Count; j++)
                {
                    XmlNode n2 = coll2.Item(j);
                    if (!alreadyTested.Contains(n2)
                            && n1.Name.Equals(n2.Name))
                    {
                        matched = true;
                        alreadyTested.Add(n2);
                        valueMismatchCount++;
                        if (!update)
                        {
                            break;
                        }
                        updateStatus(n1, n2, TestStatus.Status.ATTR_VALUE_MISMATCH);
                        break;
                    }
                }

                if (!matched)
                {
                    unmatchedNames.Add(n1);
                }

            }
            // Last pass pairs the remaining leftovers by value alone; a node1 attribute with no
            // candidate here adds to no count.
            int nameMismatchCount = 0;
            foreach (XmlNode n1 in unmatchedNames)
            {
                for (int j = 0; j < coll2.Count; j++)
                {
                    XmlNode n2 = coll2.Item(j);
                    if (!alreadyTested.Contains(n2)
                            && n1.Value.Equals(n2.Value))
                    {
                        nameMismatchCount++;
                        if (!update)
                        {
                            break;
                        }
                        updateStatus(n1, n2, TestStatus.Status.ATTR_NAME_MISMATCH);
                        break;
                    }
                }

            }

            return new TestInt(attrCount, valueMismatchCount, nameMismatchCount);
        }
    }
}
