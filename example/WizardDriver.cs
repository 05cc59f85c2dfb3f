using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using torneTec.SystemDesk.DialogFoundation.ComplexControls;
using torneTec.SystemDesk.Plugins.BasicSw.IoHwAb.Presentation;

namespace IoHwAbExample
{
    /// <summary>Does what a user does in the port selection wizard: reads its trees, checks nodes, clicks buttons.</summary>
    public static class WizardDriver
    {
        /// <summary>Runs the steps on the wizard once it is shown (the plug-in opens it modally).</summary>
        public static void WhenShown(Action<PortSelectWizard> steps)
        {
            var timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                PortSelectWizard wizard = Application.OpenForms.OfType<PortSelectWizard>().FirstOrDefault(w => w.Visible);
                if (wizard != null)
                {
                    timer.Stop();
                    timer.Dispose();
                    steps(wizard);
                }
            };
            timer.Start();
        }

        public static T Find<T>(Form wizard, string name) where T : Control
        {
            return (T)wizard.Controls.Find(name, true).Single();
        }

        public static FilteredTreeControl Tree(Form wizard, int page)
        {
            return Find<FilteredTreeControl>(wizard, page == 1 ? "filteredTree_Interfaces" : "filteredTree_Ports");
        }

        /// <summary>The node at the path of node texts.</summary>
        public static TreeNode Node(FilteredTreeControl tree, params string[] path)
        {
            TreeNodeCollection nodes = tree.Nodes;
            TreeNode node = null;
            foreach (string text in path)
            {
                node = nodes.Cast<TreeNode>().Single(n => n.Text == text);
                nodes = node.Nodes;
            }
            return node;
        }

        public static void Click(Form wizard, string button)
        {
            Find<Button>(wizard, button).PerformClick();
        }

        /// <summary>The tree as indented lines, "[x]" for a checked node.</summary>
        public static string Dump(FilteredTreeControl tree)
        {
            var text = new StringBuilder();
            Dump(tree.Nodes, "  ", text);
            return text.ToString();
        }

        private static void Dump(TreeNodeCollection nodes, string indent, StringBuilder text)
        {
            foreach (TreeNode node in nodes)
            {
                text.AppendLine(indent + (node.Checked ? "[x] " : "[ ] ") + node.Text);
                Dump(node.Nodes, indent + "  ", text);
            }
        }
    }
}
