/*
 * Loads two XML files and marks how the direct children of their root elements correspond, storing
 * each outcome on the nodes as user data under "status" and reading candidate lists back from
 * "testcount". compareElements checks the root pair, then runs the children through
 * findExactMatch, then scoreCandidates, then matchRemainingNodes. Each pass skips text nodes and
 * nodes TestUtil already reports as processed, so the order of the passes decides which pairing a
 * node gets. The marked documents are returned in a CompareResult.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;
using CompareXml;
using CompareXml.CompareXmlCore;
using CompareXml.CompareXmlLog;
using CompareXmlCore.Model;
using System.Collections.Generic;

namespace CompareXmlCore {
    class CompareApp {
        private static ILogger LOGGER = LogFactory.GetLogger();
        /// <summary>
        /// Load and compare failures are caught and returned as an error result carrying the
        /// exception text, so callers check CompareResult.error instead of catching.
        /// </summary>
        public static CompareResult compare(string filePath1, string filePath2) {
            XmlDocument doc1 = new XmlDocument();
            // Whitespace is kept, so child lists include whitespace text nodes, which every pass
            // skips through isTextType. A null resolver stops loading from fetching external DTDs
            // or entities.
            doc1.PreserveWhitespace = true;
            doc1.XmlResolver = null;
            try {
                doc1.Load(filePath1);
            } catch (Exception e) {
                LOGGER.TraceError("Error while parsing file1:" + filePath1 , e);
                return CompareResult.errorResult("Error while parsing file1:\n" + e.ToString());
            }
            XmlDocument doc2 = new XmlDocument();
            doc2.PreserveWhitespace = true;
            doc2.XmlResolver = null;
            try {
                doc2.Load(filePath2);
            } catch (Exception e) {
                LOGGER.TraceError("Error while parsing file2:" + filePath2 , e);
                return CompareResult.errorResult("Error while parsing file2:\n" + e.ToString());
            }
            LOGGER.TraceInformation(
                "Parsing completed successfully");
            LOGGER.TraceInformation(
                "File1::" + doc1.DocumentElement.Name + "::File2:::" + doc2.DocumentElement.Name);
            try {
                compareElements(doc1.DocumentElement, doc2.DocumentElement);
            } catch (Exception e) {
                LOGGER.TraceError("Error while performing compare operation" , e);
                return CompareResult.errorResult("Error while performing compare operation\n" +e.ToString());
            }
            return CompareResult.successResult(doc1, doc2);
        }

        /// <summary>
        /// Same flow as compare, on two fixed files under resources resolved against the working
        /// directory, but with no try/catch, so failures reach the caller as exceptions.
        /// </summary>
        public static CompareResult compareDefault() {

            XmlDocument doc1 = new XmlDocument();
            doc1.PreserveWhitespace = true;
            doc1.XmlResolver = null;
            doc1.Load("resources/test1.xml");
            XmlDocument doc2 = new XmlDocument();
            doc2.PreserveWhitespace = true;
            doc2.XmlResolver = null;
            doc2.Load("resources/test2.xml");
            System.Diagnostics.Trace.TraceInformation(
                "Test App:doc1::" + doc1.DocumentElement.Name + "::doc2:::" + doc2.DocumentElement.Name);
            compareElements(doc1.DocumentElement, doc2.DocumentElement);
            return CompareResult.successResult(doc1, doc2);
        }


        /// <summary>
        /// Same name and matching attributes gives NODE_MATCH, same name with differing attributes
        /// gives ROOT_ELEM_ATTR_ISSUE, and different names give ROOT_ELEM_ISSUE.
        /// </summary>
        private static void checkRootElement(XmlElement elem1, XmlElement elem2) {
            if (elem1.Name.Equals(elem2.Name)) {
                bool res = TestUtil.attributesMatch(elem1, elem2, true);
                if (res) {
                    TestUtil.updateStatus(elem1, elem2, TestStatus.Status.NODE_MATCH);
                } else {
                    TestUtil.updateStatus(elem1, elem2, TestStatus.Status.ROOT_ELEM_ATTR_ISSUE);
                }
            } else {
                TestUtil.updateStatus(elem1, elem2, TestStatus.Status.ROOT_ELEM_ISSUE);
            }
        }


        /// <summary>
        /// Only the direct children are walked here; this method does not recurse itself.
        /// </summary>
        public static void compareElements(XmlElement elem1, XmlElement elem2) {
        
            XmlNodeList list11 = elem1.ChildNodes;
            XmlNodeList list21 = elem2.ChildNodes;

            checkRootElement(elem1, elem2);
            // Every non-text child of elem1 is offered to findExactMatch before any scoring takes
            // place.
            for (int i = 0; i < list11.Count; i++) {
                XmlNode node1 = list11.Item(i);
                if (UserData.isTextType(node1)) {
                    continue;
                } 
                XMLTest1Attr.findExactMatch(node1, list21);
            }
        
            // Only children the first pass left unprocessed reach scoreCandidates; a true result
            // is just logged here.
            for (int i = 0; i < list11.Count; i++) {
                 XmlNode node1 = list11.Item(i);
                if (UserData.isTextType(node1)) {
                    continue;
                }
                if( TestUtil.isProcessedNode(node1)) {
                     continue;
                }
                bool match = XMLTest6Attr.scoreCandidates(node1, list21);
                if (match) {
                    LOGGER.TraceInformation("Partial Match Found");
                }
            }
            matchRemainingNodes(list11, list21);
        }

        /// <summary>
        /// Leftovers in the second list are resolved first, then every still unprocessed non-text
        /// node of the first list gets its own NO_MATCH status.
        /// </summary>
        public static void matchRemainingNodes(XmlNodeList list1, XmlNodeList list2) {
            // The second run gives nodes that failed the mutual check another try, after the first
            // run's status updates have changed which candidates count as processed.
            matchOrderMixedNodes(list2);
            matchOrderMixedNodes(list2);
            for (int i = 0; i < list1.Count; i++) {
                XmlNode node1 = list1.Item(i);
                if (UserData.isTextType(node1)) {
                    continue;
                }
                if (TestUtil.isProcessedNode(node1)) {
                    continue;
                }
                TestStatus status = new TestStatus(TestStatus.Status.NO_MATCH);
                UserData.setUserData(node1, "status", status, null);
            }
        }
        /// <summary>
        /// For each unprocessed node in the second list, takes the first unprocessed entry of its
        /// "testcount" list and pairs the two only if that candidate also ranks this node first.
        /// </summary>
        private static void matchOrderMixedNodes(XmlNodeList list2) {
            for (int i = 0; i < list2.Count; i++) {
                XmlNode node2 = list2.Item(i);
                if (UserData.isTextType(node2)) {
                    continue;
                }
                if (TestUtil.isProcessedNode(node2)) {
                    continue;
                }
                
                TestCollection<TestInt> testCount2 = 
                    (TestCollection<TestInt>)UserData.getUserData(node2, "testcount");
                bool isLeaf = TestUtil.isLeafElement(node2);
                TestInt testInt2 = null;
                // Entries are scanned in stored order; with no list, or no unprocessed entry, the
                // node falls through to NO_MATCH below.
                if (testCount2 != null) {
                    List<TestInt> list = testCount2.getList();
                    foreach (TestInt int1 in list) {
                        if (!TestUtil.isProcessedNode(int1.getRefNode())) {
                            testInt2 = int1;
                            break;
                        }
                    }
                }
                if (testInt2 != null) {
                    bool match = isMutualBestMatch(node2, testInt2);
                    if (match) {
                        // Leaf nodes get LEAF_NODE_MATCH_ATTR_ORDER_MIXED when the candidate's
                        // count is 0 and LEAF_NODE_MATCH_ORDER_MIXED otherwise; non-leaf nodes get
                        // NON_LEAF_NODE_MATCH_ORDER_MIXED.
                        TestStatus.Status status = 
                            isLeaf ? 
                                (testInt2.getCount() == 0 ? TestStatus.Status.LEAF_NODE_MATCH_ATTR_ORDER_MIXED 
                                    : TestStatus.Status.LEAF_NODE_MATCH_ORDER_MIXED) 
                            : 
                                TestStatus.Status.NON_LEAF_NODE_MATCH_ORDER_MIXED;
                        TestUtil.updateStatus(testInt2.getRefNode(), node2, status);
                        XMLTest6Attr.compareChildren(testInt2.getRefNode(), node2, true);
                        TestUtil.compareAttributes(testInt2.getRefNode(), node2, true);
                    } else {
                        // The node is left without a status here, so the next run can still pair
                        // it.
                        LOGGER.TraceWarning("matchOrderMixedNodes():skipped:" + node2);
                    }
                } else {
                    TestStatus status = new TestStatus(TestStatus.Status.NO_MATCH);
                    UserData.setUserData(node2, "status", status, null);
                }
            }
        }
                
        /// <summary>
        /// Example: node2's first unprocessed candidate is A. If A's first unprocessed candidate is
        /// node2, the result is true. If it is another node X, the result is false even when node2
        /// appears later in A's list. It is also false when A has no unprocessed entry.
        /// </summary>
        private static bool isMutualBestMatch(XmlNode node2, TestInt testInt2) {
            XmlNode matchNode2 = testInt2.getRefNode();
            TestCollection<TestInt> candidates = (TestCollection<TestInt>)UserData.getUserData(matchNode2, "testcount");
            List<TestInt> list = candidates.getList();
            foreach (TestInt int2 in list) {
                XmlNode xmlNode = int2.getRefNode();
                if (!TestUtil.isProcessedNode(xmlNode)) {
                    if (node2 == xmlNode) {
                        return true;
                    } else {
                        return false;
                    }
                }
            }
            return false;
        }       
    }
}
