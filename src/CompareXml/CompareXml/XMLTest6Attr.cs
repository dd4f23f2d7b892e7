/*
 * Scores candidate pairings between nodes of two documents. For an element node, the candidates
 * are the unprocessed same-named nodes on the other side. Each pairing is scored as a TestInt of
 * child and attribute counts and appended to a "testcount" collection on both nodes, each copy
 * referring to the opposite node. Leaf elements are scored by shared text length, and non-leaf
 * elements by compareChildren, which counts the children that match exactly. When asked to update,
 * compareChildren also tags those children and recurses into the rest. A leaf element with no
 * candidate is tagged NO_MATCH at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using CompareXmlCore.Model;

namespace CompareXmlCore
{
    class XMLTest6Attr
    {
        /// <summary>
        /// Returns false for a non-element and for a leaf with no candidates, after tagging that
        /// leaf NO_MATCH. Otherwise it records scores and returns true, even when a non-leaf had no
        /// candidates and nothing was stored.
        /// </summary>
        public static bool scoreCandidates(XmlNode node, XmlNodeList list2)
        {
            if (node.NodeType != XmlNodeType.Element)
            {
                return false;
            }

            TestList<XmlNode> nl = TestUtil.getMatchingNodes(node, list2);

            bool isLeafElement = TestUtil.isLeafElement(node);
            TestStatus status = null;

            if (isLeafElement)
            {
                if (nl.Count == 0)
                {
                    status = new TestStatus(TestStatus.Status.NO_MATCH);
                    node.setUserData("status", status, null);
                    return false;
                }

                scoreLeafCandidates(node, nl);
                return true;
            }


            //Only for ELEMENT type node (should be tested after leaf element nodes)
            TestInt childScore = null,
                    attrScore = null;
            for (int i = 0; i < nl.Count; i++)
            {
                XmlNode n = nl.Item(i);
                // Scoring runs with update set to false, so no new match tags are set and the
                // scores go only into the testcount collections.
                childScore = compareChildren(node, n, false);
                attrScore = TestUtil.compareAttributes(node, n, false);
                updateCount(childScore, attrScore, node, n);
            }

            return true;
        }

        /// <summary>
        /// Counts node1's non-text children that have an exact counterpart among node2's same-named
        /// children; these become foundCount. Unmatched children are tallied in diffSameChildCount
        /// when a same-named node2 child has not yet been counted. For example,
        /// &lt;p&gt;&lt;x&gt;1&lt;/x&gt;&lt;y/&gt;&lt;/p&gt; against
        /// &lt;p&gt;&lt;x&gt;2&lt;/x&gt;&lt;y/&gt;&lt;/p&gt; gives foundCount 1 (y) and
        /// diffSameChildCount 1 (x).
        /// </summary>
        public static TestInt compareChildren(XmlNode node1, XmlNode node2, bool updateNode)
        {
            int foundCount = 0, diffSameChildCount = 0;
            XmlNodeList list11 = node1.ChildNodes;

            List<XmlNode> listOfSameNodes = new List<XmlNode>();
            List<XmlNode> listOfDifferentNodes = new List<XmlNode>();

            for (int i = 0; i < list11.Count; i++)
            {
                XmlNode n11 = list11.Item(i);
                if (!n11.isTextType())
                {
                    TestList<XmlNode> list21 = TestUtil.getMatchingNodes(n11, node2.ChildNodes);

                    bool foundMatch = false;
                    bool node1IsLeafElement = TestUtil.isLeafElement(n11);
                    for (int j = 0; j < list21.Count; j++)
                    {
                        XmlNode n21 = list21.Item(j);
                        bool node2IsLeafElement = TestUtil.isLeafElement(n21);
                        if (node1IsLeafElement)
                        {
                            if (node2IsLeafElement)
                            {
                                if (!(TestUtil.textMatch(n11, n21)
                                        && TestUtil.attributesMatch(n11, n21)))
                                {
                                    continue;
                                }
                                if (updateNode)
                                {
                                    TestUtil.updateStatus(n11, n21, TestStatus.Status.NODE_MATCH);
                                }
                                foundCount++;
                                foundMatch = true;
                                listOfSameNodes.Add(n21);
                                break;
                            }
                        } // If not matched then continue
                        // Reached for a non-leaf n11 with a non-leaf candidate; a leaf n11 against
                        // a non-leaf candidate is skipped.
                        if (!node1IsLeafElement && !node2IsLeafElement)
                        {
                            bool nodeMatched = false;
                            if (TestUtil.attributesMatch(n11, n21))
                            {
                                TestInt retVal = compareChildren(n11, n21, updateNode);

                                int cc = countNonTextChildren(n11), cc2 = countNonTextChildren(n21);

                                // A non-leaf child counts as found only if every non-text child of
                                // n11 matched exactly and both sides have the same number of
                                // non-text children; for example, 2 of 2 matched against a
                                // candidate with 3 fails.
                                if (retVal.getCount() == cc && cc == cc2)
                                {

                                    if (updateNode)
                                    {
                                        TestUtil.updateStatus(n11, n21, TestStatus.Status.NODE_MATCH);
                                    }
                                    foundCount++;
                                    foundMatch = true;
                                    nodeMatched = true;

                                    listOfSameNodes.Add(n21);
                                    break;
                                }
                                // In Else don't do
                                // anything we are already
                                // continuing to next n1.
                            }
                            // A failed non-leaf attempt clears the status of both subtrees,
                            // dropping any tags the recursive call set when updateNode is true.
                            if (!nodeMatched) {
                                clearStatus(n11, n21);
                            }
                        }
                    }

                    if (!foundMatch)
                    {
                        listOfDifferentNodes.Add(n11);
                        continue;
                    }
                }
            }
            // In update mode, each remaining unprocessed child is scored as a candidate and the
            // child lists are then passed to CompareApp.matchRemainingNodes. In scoring mode, each
            // unmatched child adds one to diffSameChildCount instead, provided a same-named node2
            // child remains uncounted.
            if (updateNode)
            {
                XmlNodeList list21 = node2.ChildNodes;
                for (int i = 0; i < list11.Count; i++)
                {
                    XmlNode testNode11 = list11.Item(i);

                    if (!testNode11.isTextType()
                            && !TestUtil.isProcessedNode(testNode11))
                    {
                        scoreCandidates(testNode11, list21);
                    }
                }

                CompareApp.matchRemainingNodes(list11, list21);
            }
            else {
                foreach (var testNode11 in listOfDifferentNodes)
                {
                    if (!testNode11.isTextType()
                            && !TestUtil.isProcessedNode(testNode11))
                    {
                        TestList<XmlNode> list21 = TestUtil.getMatchingNodes(testNode11, node2.ChildNodes);
                        
                        foreach (XmlNode testNode2 in list21)
                        {
                            // listOfSameNodes keeps one node2 child from being counted for two
                            // node1 children.
                            if (!listOfSameNodes.Contains(testNode2))
                            {
                                listOfSameNodes.Add(testNode2);
                                diffSameChildCount++;
                                break;
                            }
                        }
                    }
                }
            }
            return new TestInt(foundCount, diffSameChildCount);
        }

        /// <summary>
        /// Clears the status of both nodes and all their descendants, but not of their attributes.
        /// </summary>
        private static void  clearStatus(XmlNode node1, XmlNode node2)
        {
            node1.setUserData("status", null, null);
            clearDescendantStatus(node1);
		    node2.setUserData("status", null, null);
		    clearDescendantStatus(node2);
	    }

        private static void clearDescendantStatus(XmlNode node)
        {
            for (XmlNode child = node.FirstChild; child != null; child = child.NextSibling)
            {
                child.setUserData("status", null, null);
                clearDescendantStatus(child);
            }
        }

        /// <summary>
        /// Scores each leaf candidate by the commonTextLength of the trimmed texts, stored as
        /// matchCount, together with its attribute counts; non-leaf candidates get no score.
        /// </summary>
        private static void scoreLeafCandidates(XmlNode node, XmlNodeList list2)
        {
            String text = node.InnerText.Trim();
            int commonTxt = 0;
            TestInt attrScore = null;
            for (int i = 0; i < list2.Count; i++)
            {
                XmlNode n2 = list2.Item(i);

                if(TestUtil.isLeafElement(n2))
                {
                    commonTxt = commonTextLength(text, n2.InnerText.Trim());
                    attrScore = TestUtil.compareAttributes(node, n2, false);
                    updateCount(new TestInt(commonTxt, 0), attrScore, node, n2);
                }
            }
        }
        /// <summary>
        /// Stores the score on both sides: node2's collection gets an entry referring to node1, and
        /// node1's gets one referring to node2, with each collection created on first use.
        /// </summary>
        private static void updateCount(TestInt testInt1, TestInt testInt2, XmlNode node1, XmlNode node2)
        {
            TestInt tint = new TestInt(testInt1, testInt2, node1);
            TestCollection<TestInt> counter = (TestCollection<TestInt>)node2.getUserData("testcount");
            if(counter == null)
            {
                counter = new TestCollection<TestInt>();
                node2.setUserData("testcount", counter, null);
            }
            counter.add(tint);

            tint = new TestInt(testInt1, testInt2, node2);
            counter = (TestCollection<TestInt>)node1.getUserData("testcount"); 
            if (counter == null)
            {
                counter = new TestCollection<TestInt>();
                node1.setUserData("testcount", counter, null);
            }
            counter.add(tint);
        }

        /// <summary>
        /// Returns the length of the shorter text when one contains the other, and 0 otherwise. For
        /// example, "abc" against "xabcx" gives 3 and "abc" against "abd" gives 0. An empty text
        /// gives 0, since its own length is returned.
        /// </summary>
        private static int commonTextLength(String text1, String text2) {
		    if (text2.Contains(text1)) {
			    return text1.Length;
		    } else if (text1.Contains(text2)) {
			    return text2.Length;
		    }
		    return 0;
	    }

        /// <summary>
        /// Counts the children that are not text or whitespace; comments and CDATA are counted.
        /// </summary>
        private static int countNonTextChildren(XmlNode node)
        {
            int count = 0;
            XmlNodeList list = node.ChildNodes;
            for (int i = 0; i < list.Count; i++)
            {
                XmlNode n1 = list.Item(i);

                if (!n1.isTextType())
                {
                    count++;
                }
            }
            return count;
        }
    }
}
