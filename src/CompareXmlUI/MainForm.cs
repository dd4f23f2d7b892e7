/*
 * Shows two compared XML documents side by side, each rebuilt as text while recording the lines
 * every element spans. A comparison result goes from a button click through show, which stores
 * each root range in a field. The mouse handlers then use those ranges, the status each node
 * carries as user data, and the counterpart's range to highlight lines in the other view. Until a
 * comparison succeeds the root ranges stay null and clicks do nothing.
 */
using System.Text;
using System.Windows.Forms;
using System.Xml;
using CompareXml.CompareXmlCore.Model;
using CompareXml.Properties;
using CompareXmlCore;
using CompareXmlCore.Model;
using CompareXmlUtil;

namespace CompareXmlUI
{
    class MainForm : Form
    {
        private TextBox path1 = new TextBox { Width = 300 };
        private TextBox path2 = new TextBox { Width = 300 };
        private RichTextBox view1 = newView(DockStyle.Left);
        private RichTextBox view2 = newView(DockStyle.Fill);
        private Label statusLabel = new Label { Dock = DockStyle.Bottom };
        private TextRange root1, root2;

        public MainForm()
        {
            Text = "CompareXml";
            // Subscribed before Width is set below, so the first sizing already gives the left
            // view half the client width.
            Resize += (sender, e) => view1.Width = ClientSize.Width / 2;
            Width = 1000;
            Height = 700;
            Button compareButton = new Button { Text = "Compare", AutoSize = true };
            Button samplesButton = new Button { Text = "Compare samples", AutoSize = true };
            compareButton.Click += (sender, e) =>
            {
                if (Validator.validateUserInput(path1.Text, path2.Text))
                {
                    show(CompareApp.compare(path1.Text, path2.Text));
                }
            };
            samplesButton.Click += (sender, e) => show(CompareApp.compareDefault());
            view1.MouseUp += (sender, e) => showMatch(view1, root1, view2);
            view2.MouseUp += (sender, e) => showMatch(view2, root2, view1);
            FlowLayoutPanel top = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            top.Controls.AddRange(new Control[] { path1, path2, compareButton, samplesButton });
            // The Fill view is added first because Windows Forms docks controls in reverse
            // collection order, so the bars and the left view take their space before view2 fills
            // the rest.
            Controls.AddRange(new Control[] { view2, view1, top, statusLabel });
        }

        private static RichTextBox newView(DockStyle dock)
        {
            // Wrapping is off so each text line stays one line of the box, keeping
            // GetLineFromCharIndex in step with the lines counted in append. HideSelection off
            // keeps the highlight visible in the view without focus.
            return new RichTextBox { Dock = dock, ReadOnly = true, WordWrap = false, HideSelection = false };
        }

        private void show(CompareResult result)
        {
            // On error the previous texts and root ranges stay as they were.
            if (result.error)
            {
                MessageBox.Show(result.errorMessage);
                return;
            }
            root1 = show(result.doc1, view1);
            root2 = show(result.doc2, view2);
            if (Settings.Default.DISPLAY_CONSOLE)
            {
                foreach (XmlDocument doc in new XmlDocument[] { result.doc1, result.doc2 })
                {
                    new DOMTest().print(doc.DocumentElement);
                    new DOMTest1().report(doc.DocumentElement);
                }
            }
        }

        private static TextRange show(XmlDocument doc, RichTextBox view)
        {
            StringBuilder text = new StringBuilder();
            TextRange root = writeDocument(doc, text);
            view.Text = text.ToString();
            return root;
        }

        private void showMatch(RichTextBox view, TextRange root, RichTextBox other)
        {
            // Null before any comparison or when no range comes back for the caret's line.
            TextRange range = root == null ? null : root.getMatchingRange(view.GetLineFromCharIndex(view.SelectionStart));
            if (range == null)
            {
                return;
            }
            TestStatus status = (TestStatus)UserData.getUserData(range.node, "status");
            statusLabel.Text = range.node.Name + ": " + (status == null ? "" : status.getStatus().ToString());
            TextRange match = matchingRange(range);
            if (match != null)
            {
                int start = other.GetFirstCharIndexFromLine(match.start);
                other.Select(start, other.GetFirstCharIndexFromLine(match.end) + other.Lines[match.end].Length - start);
                other.ScrollToCaret();
            }
        }

        // The range of the node that the range's node was matched with, or null.
        internal static TextRange matchingRange(TextRange range)
        {
            TestStatus status = (TestStatus)UserData.getUserData(range.node, "status");
            if (status == null || status.getRefNode() == null)
            {
                return null;
            }
            // The counterpart lives in the other document, and its range is read under the same
            // key writeDocument uses to fetch the root's range.
            return (TextRange)UserData.getUserData(status.getRefNode(), "textrangeattr");
        }

        // Writes the document as the file had it and returns the range of its root element.
        internal static TextRange writeDocument(XmlDocument doc, StringBuilder text)
        {
            // Lines count from 0 across all top-level nodes, so a declaration and whitespace
            // before the root push the root's start line down.
            int line = 0;
            foreach (XmlNode child in doc.ChildNodes)
            {
                write(child, null, text, ref line);
            }
            return (TextRange)UserData.getUserData(doc.DocumentElement, "textrangeattr");
        }

        private static void write(XmlNode node, TextRange parent, StringBuilder text, ref int line)
        {
            // Non-elements such as text, whitespace and comments are written verbatim and get no
            // range.
            XmlElement elem = node as XmlElement;
            if (elem == null)
            {
                append(text, node.OuterXml, ref line);
                return;
            }
            TextRange range = new TextRange(parent);
            // Taken before any markup of the element is written, so start is the line where its
            // opening tag begins.
            range.start = line;
            append(text, "<" + elem.Name, ref line);
            foreach (XmlAttribute attr in elem.Attributes)
            {
                // Each attribute is written after a single space, whatever spacing the file had
                // between attributes.
                append(text, " " + attr.OuterXml, ref line);
            }
            // IsEmpty is true only for the self-closing form, so <a></a> is written back with its
            // end tag.
            append(text, elem.IsEmpty ? "/>" : ">", ref line);
            foreach (XmlNode child in elem.ChildNodes)
            {
                write(child, range, text, ref line);
            }
            if (!elem.IsEmpty)
            {
                append(text, "</" + elem.Name + ">", ref line);
            }
            // The line of the closing tag. For "<?xml?>\n<r>\n  <a>x</a>\n  <lost/>\n</r>" the
            // root spans 1..4 and a spans 2..2.
            range.end = line;
            range.node = elem;
        }

        private static void append(StringBuilder text, string markup, ref int line)
        {
            text.Append(markup);
            // Only '\n' counts, so a "\r\n" pair adds one line.
            foreach (char c in markup)
            {
                if (c == '\n')
                {
                    line++;
                }
            }
        }
    }
}
