/*
 * Records the outcome attached to a compared node: a Status naming the kind of match or mismatch,
 * and the node on the other side it was paired with. The comparison code stores one of these per
 * node under the "status" key, and a stored status is what marks that node as already processed.
 */
using System.Xml;
using CompareXmlCore;

namespace CompareXmlCore.Model
{
    class TestStatus
    {
        public enum Status
        {
            NODE_MATCH,
            NO_MATCH,
            PARTIAL_MATCH,
            VALUE_MISMATCH,
            ATTR_MATCH,
            ATTR_VALUE_MISMATCH,
            ATTR_NAME_MISMATCH,
            TEXT_NO_MATCH,
            TEXT_PARTIAL_MATCH,
            ROOT_ELEM_ISSUE,
            ROOT_ELEM_ATTR_ISSUE,
            LEAF_NODE_MATCH_ORDER_MIXED,
            LEAF_NODE_MATCH_ATTR_ORDER_MIXED,
            NON_LEAF_NODE_MATCH_ORDER_MIXED
        };

        private XmlNode refNode;
        private Status? status = null;

        public TestStatus(Status status)
        {
            this.status = status;
        }

        public XmlNode getRefNode()
        {
            return refNode;
        }

        public void setRefNode(XmlNode refNode)
        {
            this.refNode = refNode;
        }

        public Status? getStatus()
        {
            return this.status;
        }


    }
}
