// Stand-in for the host application's API (dialog foundation): a Form base and a check-box tree
// control built from a document builder; only the members that the plug-in and the tests use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using torneTec.SystemDesk.DialogFoundation.DialogBase.Data;
using torneTec.SystemDesk.DialogFoundation.DialogUtilities;
using torneTec.SystemDesk.DialogFoundation.DialogUtilities.TreeThing;

namespace torneTec.SystemDesk.DialogFoundation.DialogBase
{
    public class BaseDialog : Form
    {
        public BaseDialog()
        {
            KeyPreview = true;
        }

        public virtual void OnButtonCancelClicked(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}

namespace torneTec.SystemDesk.DialogFoundation.DialogBase.Data
{
    /// <summary>One element of a document builder: its path, element and name.</summary>
    public class DocElement
    {
        public TreePath Path { get; set; }

        public object Element { get; set; }

        public string Name { get; set; }
    }
}

namespace torneTec.SystemDesk.DialogFoundation.DialogUtilities
{
    /// <summary>A path of names separated by '/'; "/a" starts with an empty root.</summary>
    public class TreePath
    {
        public TreePath(string path)
        {
            Segments = String.IsNullOrEmpty(path) ? new List<string>() : path.Split('/').ToList();
        }

        public List<string> Segments { get; private set; }

        public void RemoveRoot()
        {
            if (Segments.Count > 0)
            {
                Segments.RemoveAt(0);
            }
        }
    }

    public class XmlDocBuilder
    {
        public XmlDocBuilder()
        {
            Elements = new List<DocElement>();
        }

        public List<DocElement> Elements { get; private set; }

        public void AddElement(TreePath path, object element, string name, Dictionary<string, string> attributes)
        {
            Elements.Add(new DocElement { Path = path, Element = element, Name = name });
        }
    }
}

namespace torneTec.SystemDesk.DialogFoundation.DialogUtilities.TreeThing
{
    public class TreeNodeTag
    {
        public TreeNodeTag(object element)
        {
            Element = element;
        }

        public object Element { get; private set; }
    }
}

namespace torneTec.SystemDesk.DialogFoundation.ComplexControls
{
    public delegate Image ImageDelegate(object element);

    /// <summary>A check-box tree whose nodes carry a TreeNodeTag with their element.</summary>
    public class FilteredTreeControl : UserControl
    {
        private readonly TreeView tree = new TreeView { Dock = DockStyle.Fill };

        public FilteredTreeControl()
        {
            TreeViewContextMenuStrip = new ContextMenuStrip();
            Controls.Add(tree);
        }

        public ImageDelegate DefaultImageDelegate;

        public ContextMenuStrip TreeViewContextMenuStrip { get; private set; }

        public bool ShowTreeViewContextMenuStrip
        {
            get { return tree.ContextMenuStrip != null; }
            set { tree.ContextMenuStrip = value ? TreeViewContextMenuStrip : null; }
        }

        public bool CheckBoxes
        {
            get { return tree.CheckBoxes; }
            set { tree.CheckBoxes = value; }
        }

        public bool MultipleSelect { get; set; }

        public ArrayList CheckedElements { get; set; }

        public ArrayList CheckedNodes { get; set; }

        public object SelectedElement { get; set; }

        public ArrayList SelectedElements { get; set; }

        public ArrayList SelectedNodes { get; set; }

        public TreeNode SelectedNode
        {
            get { return tree.SelectedNode; }
            set { tree.SelectedNode = value; }
        }

        public TreeNodeCollection Nodes
        {
            get { return tree.Nodes; }
        }

        public event TreeViewEventHandler AfterCheck
        {
            add { tree.AfterCheck += value; }
            remove { tree.AfterCheck -= value; }
        }

        /// <summary>Builds the nodes from the builder's paths, expanded.</summary>
        public void InitView(XmlDocBuilder builder)
        {
            tree.BeginUpdate();
            tree.Nodes.Clear();
            foreach (DocElement element in builder.Elements)
            {
                TreeNodeCollection nodes = tree.Nodes;
                foreach (string segment in element.Path.Segments)
                {
                    nodes = Find(nodes, segment).Nodes;
                }
                Find(nodes, element.Name).Tag = new TreeNodeTag(element.Element);
            }
            tree.ExpandAll();
            tree.EndUpdate();
        }

        private static TreeNode Find(TreeNodeCollection nodes, string text)
        {
            return nodes.Cast<TreeNode>().FirstOrDefault(n => n.Text == text) ?? nodes.Add(text);
        }
    }
}

namespace torneTec.SystemDesk.Entities.SoftwareSystems.Presentation
{
    public static class CommonHelper
    {
        /// <summary>The stand-in shows no images.</summary>
        public static Image GetImage(object element)
        {
            return null;
        }
    }
}
