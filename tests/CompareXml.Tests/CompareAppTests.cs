/*
 * Runs the comparison end to end on XML written to temp files. The tests check the status and
 * counterpart each node carries as user data, parse errors, the choice between candidates, the
 * console reports and the bundled samples. The tests swap Console.Out and the current directory,
 * which are process-wide, and the assembly attribute runs them one at a time.
 */
using System;
using System.IO;
using System.Xml;
using CompareXmlCore;
using CompareXmlCore.Model;
using CompareXmlUI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CompareXml.Tests
{
    public class CompareAppTests
    {
        internal static string writeFile(string xml)
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, xml);
            return path;
        }

        internal static CompareResult compare(string xml1, string xml2)
        {
            return CompareApp.compare(writeFile(xml1), writeFile(xml2));
        }

        private static TestStatus status(XmlNode node)
        {
            return (TestStatus)UserData.getUserData(node, "status");
        }

        private static XmlNode find(XmlDocument doc, string xpath)
        {
            return doc.SelectSingleNode(xpath);
        }

        [Fact]
        public void CompareMarksEachNodeAndItsCounterpart()
        {
            // Each child of doc1's root sits elsewhere in doc2 and differs in one way: same is
            // identical, text has other content, book has a changed nested leaf, attr has another
            // attribute value, and only has no counterpart.
            CompareResult result = compare(
                "<root><same id='1'>a</same><text>old</text><book><t>x</t><!--c--><a>y</a></book><attr v='1'>t</attr><only>z</only></root>",
                "<root><attr v='2'>t</attr><book><t>x</t><!--c--><a>changed</a></book><text>new</text><same id='1'>a</same></root>");

            Assert.False(result.error);
            XmlDocument doc1 = result.doc1, doc2 = result.doc2;
            Assert.Equal(TestStatus.Status.NODE_MATCH, status(doc1.DocumentElement).getStatus());
            Assert.Equal(TestStatus.Status.NODE_MATCH, status(find(doc1, "/root/same")).getStatus());
            Assert.Same(find(doc2, "/root/same"), status(find(doc1, "/root/same")).getRefNode());
            Assert.Equal(TestStatus.Status.LEAF_NODE_MATCH_ATTR_ORDER_MIXED, status(find(doc1, "/root/text")).getStatus());
            Assert.Same(find(doc2, "/root/text"), status(find(doc1, "/root/text")).getRefNode());
            Assert.Equal(TestStatus.Status.NON_LEAF_NODE_MATCH_ORDER_MIXED, status(find(doc1, "/root/book")).getStatus());
            // Checked from the doc2 side, so counterparts are recorded in both documents.
            Assert.Same(find(doc1, "/root/book/t"), status(find(doc2, "/root/book/t")).getRefNode());
            Assert.Equal(TestStatus.Status.LEAF_NODE_MATCH_ORDER_MIXED, status(find(doc1, "/root/attr")).getStatus());
            // The attribute node carries its own status, apart from its element's.
            Assert.Equal(TestStatus.Status.ATTR_VALUE_MISMATCH, status(find(doc1, "/root/attr/@v")).getStatus());
            Assert.Equal(TestStatus.Status.NO_MATCH, status(find(doc1, "/root/only")).getStatus());
            Assert.Null(status(find(doc1, "/root/only")).getRefNode());
        }

        [Fact]
        public void RootsWithOtherNamesGiveRootIssue()
        {
            // The roots still reference each other even though their names differ.
            CompareResult result = compare("<a><x/></a>", "<b><x/></b>");

            Assert.Equal(TestStatus.Status.ROOT_ELEM_ISSUE, status(result.doc1.DocumentElement).getStatus());
            Assert.Same(result.doc1.DocumentElement, status(result.doc2.DocumentElement).getRefNode());
        }

        [Fact]
        public void FileThatIsNotWellFormedGivesError()
        {
            // An unclosed element in file1, then mismatched tags in file2; the message names the
            // file that failed.
            CompareResult result = compare("<a>", "<a/>");
            Assert.True(result.error);
            Assert.StartsWith("Error while parsing file1", result.errorMessage);

            result = compare("<a/>", "<a><b></a>");
            Assert.True(result.error);
            Assert.StartsWith("Error while parsing file2", result.errorMessage);
        }

        [Fact]
        public void BestCandidateWinsAndEqualCandidatesKeepDocumentOrder()
        {
            // The doc2 a is expected to pair with the second doc1 a. The two b candidates both
            // differ from z, and the first in document order wins.
            CompareResult result = compare(
                "<r><a>ab</a><a>abc</a><b>x</b><b>y</b></r>",
                "<r><a>abcd</a><b>z</b></r>");

            Assert.Same(find(result.doc1, "/r/a[2]"), status(find(result.doc2, "/r/a")).getRefNode());
            Assert.Equal(TestStatus.Status.NO_MATCH, status(find(result.doc1, "/r/a[1]")).getStatus());
            Assert.Same(find(result.doc1, "/r/b[1]"), status(find(result.doc2, "/r/b")).getRefNode());
            Assert.Equal(TestStatus.Status.NO_MATCH, status(find(result.doc1, "/r/b[2]")).getStatus());
        }

        [Fact]
        public void ReportNamesUnmatchedNodeAndItsPath()
        {
            CompareResult result = compare("<r><a>1</a><lost>2</lost></r>", "<r><a>1</a></r>");
            StringWriter output = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(output);
            // The finally block restores the real console even if a report call throws.
            try
            {
                new DOMTest1().report(result.doc1);
                new DOMTest().print(result.doc1);
            }
            finally
            {
                Console.SetOut(console);
            }

            // Only unmatched nodes are reported, each with its comma-separated path from the root.
            Assert.Contains("No match found for Node with Name at following path:lost\npath:r,lost\n", output.ToString());
            Assert.DoesNotContain("path:r,a", output.ToString());
            // print writes each element tag with its status inside.
            Assert.Contains("<r NODE_MATCH><a NODE_MATCH>1</a><lost NO_MATCH>2</lost></r>", output.ToString());
        }

        [Fact]
        public void SamplesCompareWithoutError()
        {
            // compareDefault runs from the test output folder.
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            CompareResult result = CompareApp.compareDefault();

            Assert.False(result.error);
            Assert.NotNull(result.doc1);
            Assert.NotNull(result.doc2);
        }
    }
}
