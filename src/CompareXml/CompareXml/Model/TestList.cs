/*
 * A minimal XmlNodeList backed by an in-memory list, so that filtered selections of nodes can be
 * passed wherever the comparison code expects the framework's node list type.
 */
using System.Xml;
using System.Collections;
using System.Collections.Generic;

namespace CompareXmlCore.Model
{
    class TestList<E>
        : XmlNodeList
        where E : XmlNode
    {
        private List<E> container = new List<E>();

        public override XmlNode Item(int index)
        {
            return container[index];
        }

        public override int Count
        {
            get
            {
                return container.Count;
            }
        }

        public void Add(E e)
        {
            container.Add(e);
        }

        public override IEnumerator GetEnumerator()
        {
            return container.GetEnumerator();
        }
    }
}
