/*
 * Holds a comparison's outcome: successResult carries both marked documents with error false,
 * while errorResult sets error and a message and leaves the documents null.
 */
using System.Xml;

namespace CompareXmlCore.Model {
    public class CompareResult {
        public bool error;

        public string errorMessage;

        public XmlDocument doc1 { get; set; }

        public XmlDocument doc2 { get; set; }

        public static CompareResult successResult(XmlDocument doc1, XmlDocument doc2) {
            return new CompareResult {
                doc1 = doc1,
                doc2 = doc2
            };
        }

        public static CompareResult errorResult(string error) {
            return new CompareResult {
                error = true,
                errorMessage = error
            };
        }
    }
}
