/*
 * Looks for exact structural matches between a node from one document and candidate nodes from the
 * other. A leaf element matches when the other side is also a leaf with equal trimmed text and
 * matching attributes. A non-leaf matches when its attributes match and childrenMatch, recursing
 * through nodesMatch, pairs every non-text child with nothing left over on the other side.
 * Successful pairs are tagged NODE_MATCH on both nodes and their attributes are tagged ATTR_MATCH.
 * Failed attempts remove tags with clearStatus, because tags left from a partial recursive attempt
 * would mark nodes as processed and hide them from later candidate searches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using CompareXmlCore.Model;

namespace CompareXmlCore
{
    class XMLTest1Attr
    {
        /// <summary>
        /// Pairs node with the first unprocessed, same-named element in list2 that matches exactly;
        /// a non-element node returns false. Returns true only when a pair was tagged.
        /// </summary>
        public static bool findExactMatch(XmlNode node, XmlNodeList list2)
        {
            if (node.NodeType != XmlNodeType.Element)
            {
                return false;
            }

            String name = node.Name;
            bool retVal = false;

            bool node1IsLeafElement = TestUtil.isLeafElement(node);

            for (int i = 0; i < list2.Count; i++)
            {
                XmlNode n2 = list2.Item(i);
                if (!TestUtil.isProcessedNode(n2)
                        && n2.NodeType == node.NodeType
                        && name.Equals(n2.Name))
                {
                    if (node1IsLeafElement)
                    {
                        retVal = leafNodesMatch(node, n2);
                    }
                    else
                    {
                        retVal = TestUtil.attributesMatch(node, n2) && childrenMatch(node, n2);
                    }

                    // Only a full match tags node, n2 and their attributes; the loop stops at the
                    // first such candidate, so earlier positions in list2 win.
                    if (retVal)
                    {
                        updateNodes(node, n2);
                        TestUtil.attributesMatch(node, n2, true);
                        break;
                    }
                }
            }
            return retVal;
        }

        public static bool leafNodesMatch(XmlNode node1, XmlNode node2)
        {
            return TestUtil.isLeafElement(node2) && TestUtil.textMatch(node1, node2)
                    && TestUtil.attributesMatch(node1, node2);
        }

        /// <summary>
        /// Tries to pair every non-text child of node1, comments included, with a distinct
        /// unprocessed same-named child of node2 that nodesMatch accepts. Each pair is tagged at
        /// once, so getMatchingNodes skips it for later siblings. For example,
        /// &lt;a&gt;&lt;b/&gt;&lt;b/&gt;&lt;/a&gt; against &lt;a&gt;&lt;b/&gt;&lt;/a&gt;: the first
        /// b pairs, the second finds no unprocessed candidate, and the whole attempt fails.
        /// </summary>
        public static bool childrenMatch(XmlNode node1, XmlNode node2)
        {
            XmlNodeList list11 = node1.ChildNodes;

            List<XmlNode> alreadyTestedNodes = new List<XmlNode>();
            for (int i = 0; i < list11.Count; i++)
            {
                XmlNode n11 = list11.Item(i);
                if (!n11.isTextType())
                {
                    TestList<XmlNode> matchingNodes = TestUtil.getMatchingNodes(n11, node2.ChildNodes);
                    bool childMatched = false;
                    for (int j = 0; j < matchingNodes.Count; j++)
                    {
                        XmlNode n2 = matchingNodes.Item(j);
                        childMatched = nodesMatch(n11, n2);
                        if (childMatched)
                        {
                            alreadyTestedNodes.Add(n2);
                            updateNodes(n11, n2);
                            TestUtil.attributesMatch(n11, n2, true);
                            break;
                        }
                    }
                    // One unmatched child fails the whole comparison; clearing both subtrees drops
                    // the tags set for siblings that were paired earlier in this attempt.
                    if (!childMatched)
                    {
                        clearStatus(node1, node2);
                        return false;
                    }

                }
            }

            // Any non-text child of node2 left unpaired also fails the match, so success means a
            // one-to-one cover of both non-text child sets.
            bool retVal = false;
            for (XmlNode child = node2.FirstChild; child != null; child = child.NextSibling)
            {
                if (!child.isTextType() && !alreadyTestedNodes.Contains(child))
                {
                    retVal = true;
                    break;
                }

            }
            if (retVal)
            {
                clearStatus(node1, node2);
            }

            return !retVal;
        }

        /// <summary>
        /// Resets the status of both nodes, their attributes, and every descendant with its
        /// attributes, by storing null, which isProcessedNode reads as unprocessed.
        /// </summary>
        private static void clearStatus(XmlNode node1, XmlNode node2)
        {
            node1.setUserData("status", null, null);
            clearAttributeStatus(node1);
            clearDescendantStatus(node1);
            node2.setUserData("status", null, null);
            clearAttributeStatus(node2);
            clearDescendantStatus(node2);
        }

        private static void clearAttributeStatus(XmlNode node)
        {
            if (node.Attributes == null)
            {
                return;
            }
            XmlAttributeCollection coll1 = node.Attributes;
            for (int i = 0; i < coll1.Count; i++)
            {
                XmlNode n11 = coll1.Item(i);
                n11.setUserData("status", null, null);
            }
        }

        private static void clearDescendantStatus(XmlNode node)
        {
            for (XmlNode child = node.FirstChild; child != null; child = child.NextSibling)
            {
                child.setUserData("status", null, null);
                clearAttributeStatus(child);
                clearDescendantStatus(child);
            }
        }

        /// <summary>
        /// A leaf against a leaf compares trimmed text and attributes. A non-leaf against a
        /// non-leaf compares attributes and then the children recursively, clearing both subtrees
        /// on failure. A leaf paired with a non-leaf never matches.
        /// </summary>
        public static bool nodesMatch(XmlNode node1, XmlNode node2)
        {
            bool node1IsLeafElement = TestUtil.isLeafElement(node1),
                node2IsLeafElement = TestUtil.isLeafElement(node2);

            if (node1IsLeafElement)
            {
                if (node2IsLeafElement)
                {
                    if (TestUtil.textMatch(node1, node2) && TestUtil.attributesMatch(node1, node2))
                    {
                        return true;
                    }
                }
                else
                {
                    return false;
                }
            }
            else if (!node1IsLeafElement
                    && !node2IsLeafElement)
            {
                bool retVal = TestUtil.attributesMatch(node1, node2)
                        && childrenMatch(node1, node2);
                if (!retVal)
                {
                    clearStatus(node1, node2);
                }

                return retVal;
            }

            return false;
        }

        /// <summary>
        /// Tags both nodes NODE_MATCH with cross references; it does not touch attributes, which
        /// callers tag separately through attributesMatch with update set to true.
        /// </summary>
        public static void updateNodes(XmlNode node1, XmlNode node2)
        {
            TestStatus testStatus = new TestStatus(TestStatus.Status.NODE_MATCH);
            testStatus.setRefNode(node2);
            node1.setUserData("status", testStatus, null);

            testStatus = new TestStatus(TestStatus.Status.NODE_MATCH);
            testStatus.setRefNode(node1);
            node2.setUserData("status", testStatus, null);
        }

    }
}
