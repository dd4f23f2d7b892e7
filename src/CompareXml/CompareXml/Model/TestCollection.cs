using System;
using System.Collections.Generic;

namespace CompareXmlCore.Model
{
    class TestCollection<E>
        where E : IComparable
    {
        private List<E> container = new List<E>();

        // Keeps the best entry first: greatest first, equal entries in the order added.
        public void add(E e)
        {
            int index = 0;
            // Skipping entries that compare equal puts a new entry after them: adding 5 to [7, 5,
            // 3] inserts at index 2.
            while (index < container.Count && container[index].CompareTo(e) >= 0)
            {
                index++;
            }
            container.Insert(index, e);
        }

        public List<E> getList()
        {
            return container;
        }
    }
}
