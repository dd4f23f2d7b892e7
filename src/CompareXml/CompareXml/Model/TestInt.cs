using System;
using System.Xml;

namespace CompareXmlCore.Model
{
    class TestInt
        : IComparable
    {
        private int count;
        private int count2;
        private int var1, var2, var3;

        private XmlNode refNode;

        public TestInt(int var1, int var2, int var3)
        {
            this.var1 = var1;
            this.var2 = var2;
            this.var3 = var3;
        }

        public TestInt(int count, int count2)
        {
            this.count = count;
            this.count2 = count2;
        }

        public TestInt(TestInt testInt, TestInt testInt1, XmlNode refNode)
        {
            this.count = testInt.count;
            this.count2 = testInt.count2;
            this.var1 = testInt1.var1;
            this.var2 = testInt1.var2;
            this.var3 = testInt1.var3;
            this.refNode = refNode;
        }
        public int CompareTo(Object testInt1) {
		    TestInt testCount = (TestInt) testInt1;
		    if (testCount == null) {
			    return 1;
		    }
		    int retVal = test(count, testCount.count);
		    if (retVal == 0) {
			    retVal = test(count2, testCount.count2);
			    if (retVal == 0) {
                    retVal = test(var1, testCount.var1);
                    if (retVal == 0)
                    {
                        retVal = test(var2, testCount.var2);
                        if (retVal == 0)
                        {
                            retVal = test(var3, testCount.var3);
                        }
                    }
			    }

		    }
		    return retVal;

	    }
        private int test(int var1, int var2)
        {
		    if (var1 < var2) {
			    return -1;
		    } else if (var1 > var2) {
			    return 1;
		    }
		    return 0;
	    }

        public XmlNode getRefNode()
        {
            return this.refNode;
        }

        public int getCount()
        {
            return count;
        }
    }
}
