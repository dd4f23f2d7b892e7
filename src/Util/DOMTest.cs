/*
 * Serializes an XML node tree into a tag-style string and writes it to the console. Each element
 * and attribute is annotated with the status stored against it as user data under "status". The
 * one-argument print creates the shared builder, the recursive overload and helpers append to it,
 * and the builder is dropped after printing.
 */
using System;
using System.Text;
using System.Xml;
using CompareXmlCore;
using CompareXmlCore.Model;

namespace CompareXmlUI
{
	class DOMTest
	{
		/// <summary>
		/// Set only during the one-argument print; the recursive overload and every helper need it
		/// to be non-null.
		/// </summary>
		private StringBuilder builder;

		public void print(XmlNode node)
		{
			builder = new StringBuilder();
			print(node, 0);

			Console.WriteLine("-----------------");

			Console.WriteLine(builder.ToString());

			builder = null;
		}

		public void print(XmlNode node, int level)
		{
			// A Document node is not an XmlElement, so it emits no tags and only its children are
			// walked; comments are skipped, and any other node kind contributes its InnerText.
			switch (node.NodeType) {
			case XmlNodeType.Element:
			case XmlNodeType.Document:
				XmlElement elem = node as XmlElement;
				if (elem != null)
					printStartTag(elem, level);
				for (XmlNode child = node.FirstChild; child != null;
				     child = child.NextSibling) {
					print(child,level+1);
				}
				if (elem != null)
					printEndTag(elem, level);
				break;
			case XmlNodeType.Comment:
				break;
			default:
				printText(node);
				break;
			}
		}

		private void indent(int level)
		{
		}

		private void printEndTag(XmlElement elem, int level)
		{
			indent(level);
			builder.Append("</" + elem.Name + '>');
		}

		private void printStartTag(XmlElement elem, int level)
		{
			indent(level);
			builder.Append('<' + elem.Name);
			printAttributes(elem.Attributes);
			printStatus(elem);
			builder.Append('>');
		}

		private void printStatus(XmlNode elem)
		{
			TestStatus status = (TestStatus) UserData.getUserData(elem, "status");
			if (status == null)
				return;
			builder.Append(" " + status.getStatus());
		}

		private void printAttributes(XmlAttributeCollection map)
		{
			if (map == null || map.Count == 0)
				return;
			for (int i = 0; i < map.Count; i++) {
				builder.Append(' ');
				XmlNode attr = map.Item(i);
				builder.Append(attr.Name + '=');
				builder.Append('"' + attr.Value + '"');
				printStatus(attr);
			}
		}

		private void printText(XmlNode node)
		{
			builder.Append(node.InnerText);
		}
	}
}
