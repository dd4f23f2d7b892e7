/*
 * Holds one candidate pairing's score for the XML comparison. The score counts children that
 * matched exactly and children that matched only by name, and it counts attributes that matched
 * fully, by name only, or by value only. A score is built in two halves, one from child counts and
 * one from attribute counts, and the halves are then merged together with the node they were
 * measured against. CompareTo orders scores field by field, so more exact child matches outrank
 * everything else and the later counts only break ties.
 */
using System;
using System.Xml;

namespace CompareXmlCore.Model
{
    class TestInt
        : IComparable
    {
        private int matchCount;
        private int sameNameCount;
        private int attrMatchCount, attrValueMismatchCount, attrNameMismatchCount;

        private XmlNode refNode;

        public TestInt(int attrMatchCount, int attrValueMismatchCount, int attrNameMismatchCount)
        {
            this.attrMatchCount = attrMatchCount;
            this.attrValueMismatchCount = attrValueMismatchCount;
            this.attrNameMismatchCount = attrNameMismatchCount;
        }

        public TestInt(int matchCount, int sameNameCount)
        {
            this.matchCount = matchCount;
            this.sameNameCount = sameNameCount;
        }

        /// <summary>
        /// Merges two partial scores: only the child fields of childCounts and only the attribute
        /// fields of attrCounts are read, so each argument can come from one of the other two
        /// constructors.
        /// </summary>
        public TestInt(TestInt childCounts, TestInt attrCounts, XmlNode refNode)
        {
            this.matchCount = childCounts.matchCount;
            this.sameNameCount = childCounts.sameNameCount;
            this.attrMatchCount = attrCounts.attrMatchCount;
            this.attrValueMismatchCount = attrCounts.attrValueMismatchCount;
            this.attrNameMismatchCount = attrCounts.attrNameMismatchCount;
            this.refNode = refNode;
        }
        public int CompareTo(Object obj) {
		    TestInt other = (TestInt) obj;
		    if (other == null) {
			    return 1;
		    }
		    // Lexicographic order, with a higher count ranking higher in every field: for example
		    // (3,0,…) ranks above (2,5,…) because matchCount decides before sameNameCount is
		    // looked at.
		    int retVal = compare(matchCount, other.matchCount);
		    if (retVal == 0) {
			    retVal = compare(sameNameCount, other.sameNameCount);
			    if (retVal == 0) {
                    retVal = compare(attrMatchCount, other.attrMatchCount);
                    if (retVal == 0)
                    {
                        retVal = compare(attrValueMismatchCount, other.attrValueMismatchCount);
                        if (retVal == 0)
                        {
                            retVal = compare(attrNameMismatchCount, other.attrNameMismatchCount);
                        }
                    }
			    }

		    }
		    return retVal;

	    }
        private int compare(int value1, int value2)
        {
		    if (value1 < value2) {
			    return -1;
		    } else if (value1 > value2) {
			    return 1;
		    }
		    return 0;
	    }

        public XmlNode getRefNode()
        {
            return this.refNode;
        }

        /// <summary>
        /// Returns only the exact child match count; the recursive child comparison checks this
        /// against the number of non-text children.
        /// </summary>
        public int getCount()
        {
            return matchCount;
        }
    }
}
