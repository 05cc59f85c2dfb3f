/*
 * Runs a two-page wizard dialog. The first page shows a checkbox tree of interfaces found in the
 * project library. The second page is rebuilt each time it is entered and lists the ports of the
 * ECU's atomic software components that use the checked interfaces. Next validates the current
 * page and copies the checked leaf elements into selectedInterfaces or selectedElements. The
 * caller reads SelectedElements after an OK result; it maps those elements through
 * automationObjects, which PortSearcher fills. Both trees are pre-checked from previousElements,
 * and a user's check is pushed down to descendants and recomputed up the ancestors.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using torneTec.SystemDesk.Components.AutomationFacade;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.DialogFoundation.ComplexControls;
using torneTec.SystemDesk.DialogFoundation.DialogBase;
using torneTec.SystemDesk.DialogFoundation.DialogUtilities;
using torneTec.SystemDesk.DialogFoundation.DialogUtilities.TreeThing;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using torneTec.SystemDesk.Entities.SoftwareSystems.Interface;
using torneTec.SystemDesk.Entities.SoftwareSystems.InterfaceElements;
using torneTec.SystemDesk.Entities.SoftwareSystems.Port;
using torneTec.SystemDesk.Entities.SoftwareSystems.Presentation;
using torneTec.SystemDesk.Plugins.BasicSw.IoHwAb.Properties;

namespace torneTec.SystemDesk.Plugins.BasicSw.IoHwAb.Presentation
{
    public class PortSelectWizard : BaseDialog
    {
        #region variables

        /// <summary>
        /// Its software components are searched for ports when the second page is built.
        /// </summary>
        private IEcuConfiguration ecuConfiguration;
        /// <summary>
        /// Searched for interfaces when the first page's tree is built in the constructor.
        /// </summary>
        private IProjectLibrary projectLibrary;
        /// <summary>
        /// Filled by ValidatePage on page 0 from the checked leaves of the interface tree.
        /// InitElementsTree casts every entry to InterfaceType, so a non-InterfaceType entry throws
        /// when PortSearcher enumerates the list.
        /// </summary>
        private readonly List<IBaseElement> selectedInterfaces;
        /// <summary>
        /// Filled by ValidatePage on page 1 with checked DataElementValue leaves and with the
        /// owning operation of each checked OperationArgumentValue leaf.
        /// </summary>
        private readonly List<IBaseElement> selectedElements;
        /// <summary>
        /// Maps each element shown in the ports tree to its automation object. It is cleared and
        /// refilled from PortSearcher.EntityMap every time page 1 is entered.
        /// </summary>
        private readonly Dictionary<IBaseElement, IAutomationBase> automationObjects;
        /// <summary>
        /// Elements from an earlier selection. They decide which nodes of both trees start out
        /// checked.
        /// </summary>
        private readonly List<IInterfaceElementValue> previousElements;
        #endregion

        #region properties

        /// <summary>
        /// Results are built on each read from selectedElements and keep its order. An element
        /// missing from automationObjects makes the indexer throw. Entries that are neither
        /// IDataElementValue nor IOperationValue are dropped.
        /// </summary>
        public List<IAutomationBase> SelectedElements
        {
            get
            {
                var elements = new List<IAutomationBase>();
                foreach (var element in this.selectedElements)
                {
                    var dataElement = this.automationObjects[element] as IDataElementValue;
                    if (dataElement != null)
                    {
                        elements.Add(dataElement);
                    }
                    var operation = this.automationObjects[element] as IOperationValue;
                    if (operation != null)
                    {
                        elements.Add(operation);
                    }
                }
                return elements;
            }
        }

        #endregion

        /// <summary>
        /// InitializeComponent must run first because every later step uses the controls it
        /// creates. The image delegates are attached before InitInterfaceTree so that the first
        /// tree gets images. The ports tree stays empty until page 1 is selected.
        /// </summary>
        public PortSelectWizard(IProjectLibrary projectLibrary, IEcuConfiguration ecuConfiguration, List<IInterfaceElementValue> previousElements)
        {
            this.InitializeComponent();

            this.selectedInterfaces = new List<IBaseElement>();
            this.selectedElements = new List<IBaseElement>();
            this.automationObjects = new Dictionary<IBaseElement, IAutomationBase>();

            this.tabControlWizard.SelectedIndex = 0;
            this.ecuConfiguration = ecuConfiguration;
            this.projectLibrary = projectLibrary;
            this.previousElements = previousElements;

            this.filteredTree_Interfaces.DefaultImageDelegate += CommonHelper.GetImage;
            this.filteredTree_Ports.DefaultImageDelegate += CommonHelper.GetImage;

            this.TweakContextMenu(this.filteredTree_Interfaces);
            this.TweakContextMenu(this.filteredTree_Ports);

            this.InitInterfaceTree();
        }

        /// <summary>
        /// Replaces any existing context menu items with Expand and Collapse entries. Each entry's
        /// Tag holds its tree, so the two shared click handlers can find the tree whose selected
        /// node they act on.
        /// </summary>
        private void TweakContextMenu(FilteredTreeControl treeControl)
        {
            var toolStrip = treeControl.TreeViewContextMenuStrip;
            toolStrip.Items.Clear();

            var expandMenu = new ToolStripMenuItem("Expand all sub elements");
            expandMenu.Tag = treeControl;
            expandMenu.Click += ExpandSubElements;
            toolStrip.Items.Add(expandMenu);
            var collapseMenu = new ToolStripMenuItem("Collapse all sub elements");
            collapseMenu.Tag = treeControl;
            collapseMenu.Click += CollapseSubElements;
            toolStrip.Items.Add(collapseMenu);
            treeControl.ShowTreeViewContextMenuStrip = true;
        }

        /// <summary>
        /// Builds the interface tree and then pre-checks it. For each previous data element or
        /// operation, the code goes two Owner steps up to reach its port. It then follows the
        /// port's interface to its library InterfaceType and gathers each such type once.
        /// </summary>
        private void InitInterfaceTree()
        {
            var xmlDocBuilder = new XmlDocBuilder();
            InterfaceSearcher.FindInterfaces("", this.projectLibrary, xmlDocBuilder);
            this.filteredTree_Interfaces.InitView(xmlDocBuilder);

            // Pre-check already defined interfaces
            var interfaceTypes = new List<InterfaceType>();
            foreach (var element in previousElements)
            {
                PortValue port = null;
                var dataElement = element as DataElementValue;
                if (dataElement != null)
                {
                    port = dataElement.Owner.Owner as PortValue;
                }
                var operationElement = element as OperationValue;
                if (operationElement != null)
                {
                    port = operationElement.Owner.Owner as PortValue;
                }
                if (port != null)
                {
                    // A port whose interface links to something other than an InterfaceType adds
                    // nothing to the pre-check list.
                    var interfaceType = port.InterfaceValue.LibraryElementLink as InterfaceType;
                    if (interfaceType != null && !interfaceTypes.Contains(interfaceType))
                    {
                        interfaceTypes.Add(interfaceType);
                    }
                }
            }
            // Runs after InitView, because the tree nodes must exist before their Tags can be
            // matched.
            CheckInterfaceNodes(filteredTree_Interfaces.Nodes, interfaceTypes);
        }

        /// <summary>
        /// Runs on every entry to page 1. Clearing automationObjects first keeps the Add calls
        /// below from throwing on keys left over from an earlier visit. Because the tree is rebuilt
        /// and pre-checked again, checks made on this page before going back are replaced.
        /// </summary>
        private void InitElementsTree()
        {
            this.automationObjects.Clear();
            var xmlDocBuilder = new XmlDocBuilder();
            var portSearcher = new PortSearcher(this.selectedInterfaces.Cast<InterfaceType>(), xmlDocBuilder);
            var ecuSwcs = this.ecuConfiguration.GetAllSoftwareComponents();
            foreach (var ecuSwc in ecuSwcs)
            {
                // Only atomic software components are searched for ports; all other component
                // kinds are skipped.
                var atomicSwc = ecuSwc as IAtomicSoftwareComponentValue;
         
                if (atomicSwc != null)
                {
                    portSearcher.AppendToList("", atomicSwc);
                }
            }
            foreach (var item in portSearcher.EntityMap)
            {
                this.automationObjects.Add(item.Key, item.Value);
            }
            this.filteredTree_Ports.InitView(xmlDocBuilder);

            // Pre-check already defined elements
            CheckElementNodes(filteredTree_Ports.Nodes, this.previousElements);
        }

        /// <summary>
        /// Walks only the children of each root node; the roots themselves are left as they are. A
        /// child whose checks are mixed stays expanded so its partial selection remains visible.
        /// Every other child is collapsed together with its whole subtree.
        /// </summary>
        private void InitTreeCollapsing(TreeNodeCollection nodeCollection)
        {
            foreach (TreeNode node in nodeCollection)
            {
                foreach (TreeNode child in node.Nodes)
                {
                    if (!HasIndeterminateState(child))
                    {
                        Collapse(child);
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when a node's children are a mix of checked and unchecked, or when all of
        /// them are checked but some descendant is mixed. A leaf starts with both flags false and
        /// returns false. Example: children A checked and B unchecked leave both flags false after
        /// B, so the loop breaks and the method returns true. When all children are unchecked, the
        /// method returns false without looking deeper.
        /// </summary>
        private bool HasIndeterminateState(TreeNode node)
        {
            bool isLeaf = node.Nodes.Count == 0;
            bool allChildrenUnchecked = !isLeaf;
            bool allChildrenChecked = !isLeaf;
            foreach (TreeNode child in node.Nodes)
            {
                allChildrenChecked &= child.Checked;
                allChildrenUnchecked &= !child.Checked;
                if(!allChildrenChecked && !allChildrenUnchecked)
                {
                    break;
                }
            }
            bool result = false;
            if (allChildrenChecked)
            {
                foreach (TreeNode child in node.Nodes)
                {
                    result |= HasIndeterminateState(child);
                    if (result)
                    {
                        break;
                    }
                }
            }
            return result || (!isLeaf && !allChildrenChecked && !allChildrenUnchecked);
        }

        /// <summary>
        /// Collapses the descendants before the node itself. A null node, meaning the tree has no
        /// selected node, does nothing.
        /// </summary>
        private void Collapse(TreeNode node)
        {
            if(node == null)
            {
                return;
            }
            foreach(TreeNode child in node.Nodes)
            {
                this.Collapse(child);
            }
            node.Collapse();
        }

        /// <summary>
        /// Expands the descendants first and then the node. Does nothing when the tree has no
        /// selected node.
        /// </summary>
        private void Expand(TreeNode node)
        {
            if(node == null)
            {
                return;
            }
            foreach (TreeNode child in node.Nodes)
            {
                this.Expand(child);
            }
            node.Expand();
        }
        
        /// <summary>
        /// Post-order. A node whose element is in previousInterfaces is checked with its whole subtree.
        /// Any other node is processed recursively first and then checked if at least one child
        /// ended up checked. Every node's Tag must be a TreeNodeTag, or the cast throws. Checked
        /// set here is ignored by FilteredTreeControl_AfterCheck, so parent state is computed here.
        /// </summary>
        private void CheckInterfaceNodes(TreeNodeCollection nodes, List<InterfaceType> previousInterfaces)
        {
            if (nodes != null && nodes.Count > 0)
            {
                foreach (TreeNode childNode in nodes)
                {
                    if (previousInterfaces.Contains<object>(((TreeNodeTag)childNode.Tag).Element))
                    {
                        CheckAllChildNodes(childNode.Nodes, true);
                        childNode.Checked = true;
                    }
                    else
                    {
                        CheckInterfaceNodes(childNode.Nodes, previousInterfaces);
                        bool checkParent = false;
                        foreach (TreeNode child in childNode.Nodes)
                        {
                            checkParent |= child.Checked;
                        }
                        childNode.Checked = checkParent;
                    }
                }
            }
        }

        /// <summary>
        /// Follows the same post-order rule as CheckInterfaceNodes, but matches each node's Tag
        /// element against the previous element values using default object equality. Each matched
        /// node is checked together with its whole subtree.
        /// </summary>
        private void CheckElementNodes(TreeNodeCollection nodes, List<IInterfaceElementValue> previousElements)
        {
            if (nodes != null && nodes.Count > 0)
            {
                foreach (TreeNode childNode in nodes)
                {
                    if (previousElements.Contains<object>(((TreeNodeTag)childNode.Tag).Element))
                    {
                        CheckAllChildNodes(childNode.Nodes, true);
                        childNode.Checked = true;
                    }
                    else
                    {
                        CheckElementNodes(childNode.Nodes, previousElements);
                        bool checkParent = false;
                        foreach (TreeNode child in childNode.Nodes)
                        {
                            checkParent |= child.Checked;
                        }
                        childNode.Checked = checkParent;
                    }
                }
            }
        }

        /// <summary>
        /// Sets every descendant to the given state, each parent before its children; the starting
        /// node itself is left unchanged. These assignments raise AfterCheck with action Unknown,
        /// which FilteredTreeControl_AfterCheck ignores, so no recursion results.
        /// </summary>
        private void CheckAllChildNodes(TreeNodeCollection nodes, bool check)
        {
            if (nodes != null && nodes.Count > 0)
            {
                foreach (TreeNode childNode in nodes)
                {
                    childNode.Checked = check;
                    CheckAllChildNodes(childNode.Nodes, check);
                }
            }
        }

        /// <summary>
        /// Marks a node checked when any of its children is checked, then repeats the same step for
        /// each ancestor up to the root. Example: when a user unchecks a parent's only checked
        /// child, the parent becomes unchecked too, and so does the grandparent if that parent was
        /// its only checked child.
        /// </summary>
        private void CheckParentNode(TreeNode parentNode)
        {
            if (parentNode != null)
            {
                bool anyChildChecked = false;
                foreach (TreeNode child in parentNode.Nodes)
                {
                    anyChildChecked |= child.Checked;
                }
                parentNode.Checked = anyChildChecked;
                CheckParentNode(parentNode.Parent);
            }
        }

        /// <summary>
        /// Returns the elements of checked leaves in tree order. A leaf whose Tag is not a
        /// TreeNodeTag, or whose element is not an IBaseElement, is skipped without error.
        /// </summary>
        private List<IBaseElement> GetAllCheckedLeafElements(TreeNode node)
        {
            List<IBaseElement> result = new List<IBaseElement>();
            if (node != null)
            {
                var leafNodes = GetAllCheckedLeafNodes(node);
                foreach (TreeNode leafNode in leafNodes)
                {
                    if (leafNode != null && leafNode.Tag is TreeNodeTag && ((TreeNodeTag)leafNode.Tag).Element is IBaseElement)
                    {
                        result.Add((IBaseElement)((TreeNodeTag)leafNode.Tag).Element);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Only leaves can be returned: a checked inner node adds nothing of its own. A node
        /// without children returns itself only when it is checked. A null node, or an unchecked
        /// leaf, gives an empty list.
        /// </summary>
        private IEnumerable<TreeNode> GetAllCheckedLeafNodes(TreeNode node)
        {
            List<TreeNode> result = new List<TreeNode>();
            if (node != null)
            {
                if (node.Nodes != null && node.Nodes.Count > 0)
                {
                    foreach (TreeNode childNode in node.Nodes)
                    {
                        result.AddRange(GetAllCheckedLeafNodes(childNode));
                    }
                }
                else if (node.Checked)
                {
                    result.Add(node);
                }
            }
            return result;
        }

        /// <summary>
        /// Checks the current page and returns false, with an error icon on that page's tree, when
        /// no leaf is checked. The selection list is rebuilt from scratch, so it always matches the
        /// tree's current checks.
        /// </summary>
        private bool ValidatePage()
        {
            switch (this.tabControlWizard.SelectedIndex)
            {
                case 0:
                    {
                        selectedInterfaces.Clear();
                        var checkedNodeCount = 0;
                        foreach (TreeNode rootNode in this.filteredTree_Interfaces.Nodes)
                        {
                            // The count covers every checked leaf, including leaves that
                            // GetAllCheckedLeafElements skips.
                            checkedNodeCount += this.GetAllCheckedLeafNodes(rootNode).Count<TreeNode>();
                            selectedInterfaces.AddRange(this.GetAllCheckedLeafElements(rootNode));
                        }
                        if (checkedNodeCount == 0)
                        {
                            this.errorProvider.SetError(this.filteredTree_Interfaces,
                                                   Properties.Resource.errorTextSelectInterfaces);
                            return false;
                        }
                        this.errorProvider.SetError(this.filteredTree_Interfaces, string.Empty);
                    }
                    break;
                case 1:
                    {
                        selectedElements.Clear();
                        var checkedNodeCount = 0;
                        foreach (TreeNode rootNode in this.filteredTree_Ports.Nodes)
                        {
                            checkedNodeCount += this.GetAllCheckedLeafNodes(rootNode).Count<TreeNode>();
                            var retrievedElements = this.GetAllCheckedLeafElements(rootNode);
                            foreach (var element in retrievedElements)
                            {
                                // Data element leaves are kept as they are. An operation argument
                                // leaf is replaced by its Owner, which makes the operation the
                                // selected element. Leaves of any other kind are counted but not
                                // kept.
                                if (element is DataElementValue)
                                {
                                    selectedElements.Add(element);
                                }
                                else if (element is OperationArgumentValue)
                                {
                                    selectedElements.Add(element.Owner);
                                }
                            }
                        }
                        if (checkedNodeCount == 0)
                        {
                            this.errorProvider.SetError(this.filteredTree_Ports,
                                                   Properties.Resource.errorTextSelectElements);
                            return false;
                        }
                        this.errorProvider.SetError(this.filteredTree_Ports, string.Empty);
                    }
                    break;
            }
            return true;
        }

        private void CollapseSubElements(object sender, EventArgs e)
        {
            var treeControl = (FilteredTreeControl)((ToolStripMenuItem)sender).Tag;
            Collapse(treeControl.SelectedNode);
        }

        private void ExpandSubElements(object sender, EventArgs e)
        {
            var treeControl = (FilteredTreeControl)((ToolStripMenuItem)sender).Tag;
            Expand(treeControl.SelectedNode);
        }

        /// <summary>
        /// Action Unknown marks a change made in code, such as those made by CheckAllChildNodes and
        /// CheckParentNode; skipping it stops those changes from cascading again. Only the user's
        /// own click reaches the code below. The ancestors are recomputed first from this node's
        /// new state, and then the state is pushed down to its descendants.
        /// </summary>
        private void FilteredTreeControl_AfterCheck(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            if (e.Node != null && e.Action != TreeViewAction.Unknown)
            {
                // Update the tree selection according to the information of the checkbox tree view.
                e.Node.TreeView.SelectedNode = e.Node;

                CheckParentNode(e.Node.Parent);
                CheckAllChildNodes(e.Node.Nodes, e.Node.Checked);
            }
        }

        /// <summary>
        /// On any page but the last, the page must validate before SelectedIndex is incremented.
        /// The increment raises WizardPageChanged, which builds the ports tree from the interfaces
        /// just collected. Example with two pages: on page 0 a valid Next moves to page 1, the
        /// button text becomes Finish, and Previous becomes visible. On the last page a valid
        /// Finish sets OK and closes the dialog.
        /// </summary>
        private void buttonNext_Click(object sender, EventArgs e)
        {
            if (this.tabControlWizard.SelectedIndex < this.tabControlWizard.TabCount - 1)
            {
                if (!this.ValidatePage())
                {
                    return;
                }
                this.tabControlWizard.SelectedIndex++;
                this.buttonNext.Text = (this.tabControlWizard.SelectedIndex == this.tabControlWizard.TabCount - 1) ? Resource.ButtonTextFinish : Resource.ButtonTextNext;
                this.buttonPrevious.Visible = this.tabControlWizard.SelectedIndex > 0;
            }
            else if (this.tabControlWizard.SelectedIndex == this.tabControlWizard.TabCount - 1)
            {
                if (!ValidatePage())
                {
                    return;
                }
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        /// <summary>
        /// Going back does not validate. Page 0 is not rebuilt, so the interface tree keeps its
        /// checks.
        /// </summary>
        private void buttonPrevious_Click(object sender, EventArgs e)
        {
            if (this.tabControlWizard.SelectedIndex > 0)
            {
                this.tabControlWizard.SelectedIndex--;
                this.buttonNext.Text = (this.tabControlWizard.SelectedIndex == this.tabControlWizard.TabCount - 1) ? Resource.ButtonTextFinish : Resource.ButtonTextNext;
                this.buttonPrevious.Visible = this.tabControlWizard.SelectedIndex > 0;
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            OnButtonCancelClicked(sender, e);
        }

        /// <summary>
        /// Page 0 needs no work because its tree was built in the constructor. Page 1 is rebuilt
        /// and then partly collapsed each time it is entered.
        /// </summary>
        private void WizardPageChanged(object sender, EventArgs e)
        {
            switch (this.tabControlWizard.SelectedIndex)
            {
                case 0:
                    break;
                case 1:
                    InitElementsTree();
                    InitTreeCollapsing(filteredTree_Ports.Nodes);
                    break;
            }
        }

        /// <summary>
        /// Uses help page 10 for the first wizard page and 11 for any other. Nothing is shown when
        /// no help context is created.
        /// </summary>
        private void OnButtonHelpClick(object sender, EventArgs e)
        {
            var helpPage = tabControlWizard.SelectedIndex == 0 ? 10 : 11;
            var helpManager = HelpManager.CreateHelpContext(103, 170, helpPage);
            if (helpManager != null) helpManager.Show();
        }

        /// <summary>
        /// Called if user wants to cancel the dialog. Sets the dialog status to cancel and closes the dialog.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">EventArgs of the event.</param>
        public override void OnButtonCancelClicked(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// F1 and Escape go through the same handlers as the Help and Cancel buttons. The sender
        /// passed is the matching button and the event args are null.
        /// </summary>
        private void PortSelectWizard_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                OnButtonHelpClick(this.buttonHelp, null);
            }
            if (e.KeyCode == Keys.Escape)
            {
                OnButtonCancelClicked(this.buttonCancel, null);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) { components.Dispose(); }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. The tab control uses the Buttons appearance, a fixed size mode and a
        /// tab header one pixel high, so its pages are switched only through the Next and Previous
        /// buttons.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PortSelectWizard));
            this.dialogTableLayoutPanel = new TableLayoutPanel();
            this.panel1 = new Panel();
            this.buttonHelp = new Button();
            this.buttonPrevious = new Button();
            this.buttonCancel = new Button();
            this.buttonNext = new Button();
            this.panel2 = new Panel();
            this.tabControlWizard = new TabControl();
            this.tabPage1 = new TabPage();
            this.labelSelectInterfacesText = new Label();
            this.filteredTree_Interfaces = new FilteredTreeControl();
            this.tabPage2 = new TabPage();
            this.labelSelectElementsText = new Label();
            this.filteredTree_Ports = new FilteredTreeControl();
            this.errorProvider = new ErrorProvider(this.components);
            this.dialogTableLayoutPanel.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tabControlWizard.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            ((ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // dialogTableLayoutPanel
            // 
            this.dialogTableLayoutPanel.ColumnCount = 1;
            this.dialogTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.dialogTableLayoutPanel.Controls.Add(this.panel1, 0, 2);
            this.dialogTableLayoutPanel.Controls.Add(this.panel2, 0, 0);
            this.dialogTableLayoutPanel.Dock = DockStyle.Fill;
            this.dialogTableLayoutPanel.Location = new Point(0, 0);
            this.dialogTableLayoutPanel.Name = "dialogTableLayoutPanel";
            this.dialogTableLayoutPanel.RowCount = 3;
            this.dialogTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.dialogTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 0F));
            this.dialogTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            this.dialogTableLayoutPanel.Size = new Size(508, 457);
            this.dialogTableLayoutPanel.TabIndex = 2;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.buttonHelp);
            this.panel1.Controls.Add(this.buttonPrevious);
            this.panel1.Controls.Add(this.buttonCancel);
            this.panel1.Controls.Add(this.buttonNext);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(3, 414);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(502, 40);
            this.panel1.TabIndex = 2;
            // 
            // buttonHelp
            // 
            this.buttonHelp.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.buttonHelp.Location = new Point(9, 8);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Size = new Size(75, 23);
            this.buttonHelp.TabIndex = 1;
            this.buttonHelp.Text = "&Help";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += OnButtonHelpClick;
            // 
            // buttonPrevious
            // 
            this.buttonPrevious.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonPrevious.Location = new Point(256, 8);
            this.buttonPrevious.Name = "buttonPrevious";
            this.buttonPrevious.Size = new Size(75, 23);
            this.buttonPrevious.TabIndex = 3;
            this.buttonPrevious.Text = "&Previous";
            this.buttonPrevious.UseVisualStyleBackColor = true;
            this.buttonPrevious.Visible = false;
            this.buttonPrevious.Click += buttonPrevious_Click;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(418, 8);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += buttonCancel_Click;
            // 
            // buttonNext
            // 
            this.buttonNext.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonNext.Location = new Point(337, 8);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new Size(75, 23);
            this.buttonNext.TabIndex = 4;
            this.buttonNext.Text = "&Next";
            this.buttonNext.UseVisualStyleBackColor = true;
            this.buttonNext.Click += buttonNext_Click;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.tabControlWizard);
            this.panel2.Dock = DockStyle.Fill;
            this.panel2.Location = new Point(3, 3);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(502, 405);
            this.panel2.TabIndex = 3;
            // 
            // tabControlWizard
            // 
            this.tabControlWizard.Appearance = TabAppearance.Buttons;
            this.tabControlWizard.Controls.Add(this.tabPage1);
            this.tabControlWizard.Controls.Add(this.tabPage2);
            this.tabControlWizard.Dock = DockStyle.Fill;
            this.tabControlWizard.ItemSize = new Size(0, 1);
            this.tabControlWizard.Location = new Point(0, 0);
            this.tabControlWizard.Name = "tabControlWizard";
            this.tabControlWizard.SelectedIndex = 0;
            this.tabControlWizard.Size = new Size(502, 405);
            this.tabControlWizard.SizeMode = TabSizeMode.Fixed;
            this.tabControlWizard.TabIndex = 0;
            this.tabControlWizard.SelectedIndexChanged += this.WizardPageChanged;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.labelSelectInterfacesText);
            this.tabPage1.Controls.Add(this.filteredTree_Interfaces);
            this.tabPage1.Location = new Point(4, 5);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new Padding(3);
            this.tabPage1.Size = new Size(494, 396);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // labelSelectInterfacesText
            // 
            this.labelSelectInterfacesText.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.labelSelectInterfacesText.Location = new Point(0, 0);
            this.labelSelectInterfacesText.Name = "labelSelectInterfacesText";
            this.labelSelectInterfacesText.Size = new Size(494, 35);
            this.labelSelectInterfacesText.TabIndex = 7;
            this.labelSelectInterfacesText.Text = "Select the interfaces of those elements you wish to use with IO hardware abstraction.";
            // 
            // filteredTree_Interfaces
            // 
            this.filteredTree_Interfaces.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            this.filteredTree_Interfaces.CheckBoxes = true;
            this.filteredTree_Interfaces.CheckedElements = ((ArrayList)(resources.GetObject("filteredTree_Interfaces.CheckedElements")));
            this.filteredTree_Interfaces.CheckedNodes = ((ArrayList)(resources.GetObject("filteredTree_Interfaces.CheckedNodes")));
            this.filteredTree_Interfaces.DefaultImageDelegate = null;
            this.errorProvider.SetIconAlignment(this.filteredTree_Interfaces, ErrorIconAlignment.BottomRight);
            this.errorProvider.SetIconPadding(this.filteredTree_Interfaces, -18);
            this.filteredTree_Interfaces.Location = new Point(0, 38);
            this.filteredTree_Interfaces.MinimumSize = new Size(50, 50);
            this.filteredTree_Interfaces.MultipleSelect = false;
            this.filteredTree_Interfaces.Name = "filteredTree_Interfaces";
            this.filteredTree_Interfaces.SelectedElement = null;
            this.filteredTree_Interfaces.SelectedElements = ((ArrayList)(resources.GetObject("filteredTree_Interfaces.SelectedElements")));
            this.filteredTree_Interfaces.SelectedNode = null;
            this.filteredTree_Interfaces.SelectedNodes = ((ArrayList)(resources.GetObject("filteredTree_Interfaces.SelectedNodes")));
            this.filteredTree_Interfaces.ShowTreeViewContextMenuStrip = false;
            this.filteredTree_Interfaces.Size = new Size(494, 358);
            this.filteredTree_Interfaces.TabIndex = 0;
            this.filteredTree_Interfaces.AfterCheck += this.FilteredTreeControl_AfterCheck;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.labelSelectElementsText);
            this.tabPage2.Controls.Add(this.filteredTree_Ports);
            this.tabPage2.Location = new Point(4, 5);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new Padding(3);
            this.tabPage2.Size = new Size(494, 396);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // labelSelectElementsText
            // 
            this.labelSelectElementsText.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.labelSelectElementsText.Location = new Point(0, 0);
            this.labelSelectElementsText.Name = "labelSelectElementsText";
            this.labelSelectElementsText.Size = new Size(494, 36);
            this.labelSelectElementsText.TabIndex = 5;
            this.labelSelectElementsText.Text = "The following interface elements with selected interfaces were found. Select those elements you wish to use with IO hardware abstraction.";
            // 
            // filteredTree_Ports
            // 
            this.filteredTree_Ports.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            this.filteredTree_Ports.CheckBoxes = true;
            this.filteredTree_Ports.CheckedElements = ((ArrayList)(resources.GetObject("filteredTree_Ports.CheckedElements")));
            this.filteredTree_Ports.CheckedNodes = ((ArrayList)(resources.GetObject("filteredTree_Ports.CheckedNodes")));
            this.filteredTree_Ports.DefaultImageDelegate = null;
            this.errorProvider.SetIconAlignment(this.filteredTree_Ports, ErrorIconAlignment.BottomRight);
            this.errorProvider.SetIconPadding(this.filteredTree_Ports, -18);
            this.filteredTree_Ports.Location = new Point(0, 39);
            this.filteredTree_Ports.MinimumSize = new Size(50, 50);
            this.filteredTree_Ports.MultipleSelect = false;
            this.filteredTree_Ports.Name = "filteredTree_Ports";
            this.filteredTree_Ports.SelectedElement = null;
            this.filteredTree_Ports.SelectedElements = ((ArrayList)(resources.GetObject("filteredTree_Ports.SelectedElements")));
            this.filteredTree_Ports.SelectedNode = null;
            this.filteredTree_Ports.SelectedNodes = ((ArrayList)(resources.GetObject("filteredTree_Ports.SelectedNodes")));
            this.filteredTree_Ports.ShowTreeViewContextMenuStrip = false;
            this.filteredTree_Ports.Size = new Size(494, 357);
            this.filteredTree_Ports.TabIndex = 4;
            this.filteredTree_Ports.AfterCheck += this.FilteredTreeControl_AfterCheck;
            // 
            // errorProvider
            // 
            this.errorProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;
            this.errorProvider.ContainerControl = this;
            // 
            // PortSelectWizard
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(508, 457);
            this.Controls.Add(this.dialogTableLayoutPanel);
            this.MinimumSize = new Size(390, 350);
            this.Name = "PortSelectWizard";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Select Interfaces and Elements";
            this.KeyDown += this.PortSelectWizard_KeyDown;
            this.dialogTableLayoutPanel.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.tabControlWizard.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            ((ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
        }

        #region internal variables
        private TableLayoutPanel dialogTableLayoutPanel;
        private Panel panel1;
        private Button buttonPrevious;
        private Button buttonCancel;
        private Button buttonNext;
        private Panel panel2;
        /// <summary>
        /// Page index 0 holds the interface tree and index 1 the ports tree. ValidatePage,
        /// WizardPageChanged and the help handler all branch on SelectedIndex.
        /// </summary>
        private TabControl tabControlWizard;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private Label labelSelectElementsText;
        private FilteredTreeControl filteredTree_Ports;
        private Label labelSelectInterfacesText;
        private FilteredTreeControl filteredTree_Interfaces;
        private Button buttonHelp;
        private IContainer components;
        private ErrorProvider errorProvider;
        #endregion
    }
}
