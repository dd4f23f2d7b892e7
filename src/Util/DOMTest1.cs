/*
 * Walks an XML node tree and writes a plain-text report to the console of elements whose stored
 * comparison status calls for a check, each with its path from the document root. The one-argument
 * report creates the shared builder, prints the node, recurses through the tree via reportElement
 * and reportStatus, then prints the collected text and drops the builder. Only Element and
 * Document nodes are examined; text and other node kinds add nothing.
 */
using System;
using System.Text;
using System.Xml;
using CompareXmlCore;
using CompareXmlCore.Model;

namespace CompareXmlUI
{
	class DOMTest1
	{
		private StringBuilder builder;

		public void report(XmlNode node)
		{
			builder = new StringBuilder();
			Console.WriteLine("-----" + node);
			report(node, 0);

			Console.WriteLine("-----------------");

			Console.WriteLine(builder.ToString());

			builder = null;
		}

		public void report(XmlNode node, int level)
		{
			switch (node.NodeType) {
			case XmlNodeType.Element:
			case XmlNodeType.Document:
				XmlElement elem = node as XmlElement;
				if (elem != null)
					reportElement(elem, level);
				for (XmlNode child = node.FirstChild; child != null;
				     child = child.NextSibling) {
					report(child,level+1);
				}
				break;
			case XmlNodeType.Comment:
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

		private void reportElement(XmlElement elem, int level)
		{
			reportStatus( elem);
		}

		private void reportStatus(XmlNode elem)
		{
			TestStatus status = (TestStatus) UserData.getUserData(elem, "status");
			// An element without a stored status is still listed, with its name and path.
			if (status == null)
			{
				builder.Append("Check Node with Name at following path:" + elem.Name + '\n');
				builder.Append("path:" + getPath(elem) + '\n');
				return;
			}
			// Value and attribute match or mismatch statuses add nothing. Root, text, no-match and
			// partial-match statuses add a message and a path. PARTIAL_MATCH also adds the path of
			// the reference node from the other document.
			switch (status.getStatus()) {
				case TestStatus.Status.VALUE_MISMATCH :
				case TestStatus.Status.ATTR_MATCH :
				case TestStatus.Status.ATTR_VALUE_MISMATCH :
				case TestStatus.Status.ATTR_NAME_MISMATCH :
					
					break;
				case TestStatus.Status.ROOT_ELEM_ISSUE:
					builder.Append("Check Root Element:" + elem.Name + '\n');
					builder.Append("path:" + getPath(elem) + '\n');
					break;
				case TestStatus.Status.ROOT_ELEM_ATTR_ISSUE:
					builder.Append("Check Root Element attributes:" + elem.Name + '\n');
					builder.Append("path:" + getPath(elem) + '\n');
					break;
				case TestStatus.Status.TEXT_NO_MATCH :
				case TestStatus.Status.TEXT_PARTIAL_MATCH :
					builder.Append("Check Text or attributes for Node with Name at following path:" + elem.Name + '\n');
					builder.Append("path:" + getPath(elem) + '\n');
					break;
				case TestStatus.Status.NO_MATCH :

					builder.Append("No match found for Node with Name at following path:" + elem.Name + '\n');
					builder.Append("path:" + getPath(elem) + '\n');
					break;
				case TestStatus.Status.PARTIAL_MATCH:
					builder.Append("Mismatch found for Node with Name at following path:" + elem.Name + '\n');
					builder.Append("path1:" + getPath(elem) + '\n');
					builder.Append("Node is compared at following path from other document:"+ '\n');
					builder.Append("path2:" + getPath(status.getRefNode()) + '\n');
					break;
			}
		}

		/// <summary>
		/// Builds a comma-separated chain of names by walking ParentNode upward and prepending each
		/// name, stopping at the owner document; for elements root/a/b this gives "root,a,b".
		/// </summary>
		private string getPath(XmlNode elem) 
		{
			System.Collections.Generic.List<string> path =new System.Collections.Generic.List<string>();
			XmlDocument ownerDoc= elem.OwnerDocument;
			while (elem!=null && elem != ownerDoc)
			{
				path.Insert(0, elem.Name);
				elem = elem.ParentNode;
			}
			return string.Join(",", path);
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
				reportStatus(attr);
			}
		}

		private void printText(XmlNode node)
		{
			builder.Append(node.InnerText);
		}
	}
}
