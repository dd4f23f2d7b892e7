/*
 * Holds a nested line range from start to end, tied to an XML node. Ranges form a tree through
 * their sub-range lists, and getMatchingRange finds the deepest one containing a line.
 */
using System.Collections.Generic;
using System.Xml;

namespace CompareXml.CompareXmlCore.Model {
    internal class TextRange {
        private List<TextRange> subRanges = new List<TextRange>();
        private XmlNode rangeNode;
        public int start;
        public int end;
        public XmlNode node {
            get { return rangeNode; }
            // Setting the node also stores this range on it under "textrangeattr", so the node
            // leads back to its range.
            set {
                rangeNode = value;
                global::CompareXmlCore.UserData.setUserData(rangeNode, "textrangeattr", this, null);
            }
        }

        /// <summary>
        /// Passing a parent already registers the range there; calling add as well would list it
        /// twice.
        /// </summary>
        public TextRange(TextRange parent) {
            if (parent != null) {
                parent.getSubRanges().Add(this);
            }
        }

        public List<TextRange> getSubRanges() {
            return subRanges;
        }

        public void add(TextRange range) {
            subRanges.Add(range);
        }

        public TextRange getMatchingRange(int line) {
            if (!contains(line)) {
                return null;
            }
            TextRange toreturn = this;
            foreach (TextRange range in subRanges) {
                var temp = range.getMatchingRange(line);
                if (temp != null) {
                    toreturn = temp;
                    break;
                }
            }
            return toreturn;
        }

        public bool contains(int line) {
            // Both bounds are inclusive, and a range with no node never matches.
            return this.start <= line && this.end >= line && node != null;
        }
    }
}
