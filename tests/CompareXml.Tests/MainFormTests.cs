/*
 * Writes both compared documents through MainForm's text builder and checks two things. The text
 * equals each file. Line ranges lead from a doc1 line to the lines of the matched doc2 element.
 */
using System.IO;
using System.Text;
using CompareXml.CompareXmlCore.Model;
using CompareXmlCore;
using CompareXmlCore.Model;
using CompareXmlUI;
using Xunit;

namespace CompareXml.Tests
{
    public class MainFormTests
    {
        [Fact]
        public void ViewKeepsFileTextAndLeadsToMatchingLines()
        {
            string xml1 = "<?xml version=\"1.0\"?>\n<r>\n  <a k=\"1\">x</a>\n  <lost/>\n</r>";
            string xml2 = "<r>\n  <b/>\n  <a k=\"1\">x</a>\n</r>";
            string path1 = CompareAppTests.writeFile(xml1);
            CompareResult result = CompareApp.compare(path1, CompareAppTests.writeFile(xml2));
            StringBuilder text1 = new StringBuilder(), text2 = new StringBuilder();

            TextRange root1 = MainForm.writeDocument(result.doc1, text1);
            TextRange root2 = MainForm.writeDocument(result.doc2, text2);

            Assert.Equal(xml1, text1.ToString());
            Assert.Equal(xml2, text2.ToString());
            Assert.Equal(1, root1.start);
            Assert.Equal(4, root1.end);
            TextRange match = MainForm.matchingRange(root1.getMatchingRange(2));
            Assert.Equal(2, match.start);
            Assert.Equal(2, match.end);
            Assert.Same(root2, MainForm.matchingRange(root1.getMatchingRange(4)));
            Assert.Null(MainForm.matchingRange(root1.getMatchingRange(3)));
        }
    }
}
