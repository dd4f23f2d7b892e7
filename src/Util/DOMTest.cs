using System;
using System.Text;
using System.Xml;
using CompareXmlCore;
using CompareXmlCore.Model;

namespace CompareXmlUI
{
	class DOMTest
	{
		private StringBuilder builder;

		public void test(XmlNode node)
		{
			builder = new StringBuilder();
			test(node, 0);

			Console.WriteLine("-----------------");

			Console.WriteLine(builder.ToString());

			builder = null;
		}

		public void test(XmlNode node, int level)
		{
			switch (node.NodeType) {
			case XmlNodeType.Element:
			case XmlNodeType.Document:
				XmlElement elem = node as XmlElement;
				if (elem != null)
					test1(elem, level);
				for (XmlNode child = node.FirstChild; child != null;
				     child = child.NextSibling) {
					test(child,level+1);
				}
				if (elem != null)
					test3(elem, level);
				break;
			case XmlNodeType.Comment:
				break;
			default:
				printText(node);
				break;
			}
		}

		private void test4(int level)
		{
		}

		private void test3(XmlElement elem, int level)
		{
			test4(level);
			builder.Append("</" + elem.Name + '>');
		}

		private void test1(XmlElement elem, int level)
		{
			test4(level);
			builder.Append('<' + elem.Name);
			test2(elem.Attributes);
			test5(elem);
			builder.Append('>');
		}

		private void test5(XmlNode elem)
		{
			TestStatus status = (TestStatus) UserData.getUserData(elem, "status");
			if (status == null)
				return;
			builder.Append(" " + status.getStatus());
		}

		private void test2(XmlAttributeCollection map)
		{
			if (map == null || map.Count == 0)
				return;
			for (int i = 0; i < map.Count; i++) {
				builder.Append(' ');
				XmlNode attr = map.Item(i);
				builder.Append(attr.Name + '=');
				builder.Append('"' + attr.Value + '"');
				test5(attr);
			}
		}

		private void printText(XmlNode node)
		{
			builder.Append(node.InnerText);
		}
	}
}
