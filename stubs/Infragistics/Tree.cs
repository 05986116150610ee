// Stand-in for the Infragistics.Win.UltraWinTree part of the Infragistics WinForms control
// library, written from this program's calls. UltraTree is a TreeView; every UltraTreeNode keeps
// its logical children (hidden ones too) and shows the visible ones through its own TreeNode.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinTree
{
    #region Enums

    /// <summary>Node selection kind (1 = single).</summary>
    public enum SelectType { Default = 0, Single = 1, Extended = 2, None = 3, SingleAutoDrag = 4, ExtendedAutoDrag = 5 }

    /// <summary>When a node shows its expansion indicator.</summary>
    public enum ShowExpansionIndicator { Default = 0, Always = 1, Never = 2, CheckOnExpand = 3, CheckOnDisplay = 4 }

    /// <summary>Sorting of sibling nodes.</summary>
    public enum SortType { Default = 0, None = 1, Ascending = 2, Descending = 3 }

    #endregion

    #region Event arguments and delegates

    /// <summary>Nodes that are (to be) selected.</summary>
    public class SelectedNodesCollection : IEnumerable
    {
        private readonly List<UltraTreeNode> m_list = new List<UltraTreeNode>();
        internal SelectedNodesCollection(UltraTreeNode node) { if (node != null) m_list.Add(node); }
        public int Count { get { return m_list.Count; } }
        public UltraTreeNode this[int index] { get { return m_list[index]; } }
        public IEnumerator GetEnumerator() { return m_list.GetEnumerator(); }
    }

    public class SelectEventArgs : EventArgs
    {
        public SelectEventArgs(SelectedNodesCollection newSelections) { NewSelections = newSelections; }
        public SelectedNodesCollection NewSelections { get; private set; }
    }

    public class BeforeSelectEventArgs : CancelEventArgs
    {
        public BeforeSelectEventArgs(SelectedNodesCollection newSelections) { NewSelections = newSelections; }
        public SelectedNodesCollection NewSelections { get; private set; }
    }

    public class NodeEventArgs : EventArgs
    {
        public NodeEventArgs(UltraTreeNode node) { TreeNode = node; }
        public UltraTreeNode TreeNode { get; private set; }
    }

    public class CancelableNodeEventArgs : CancelEventArgs
    {
        public CancelableNodeEventArgs(UltraTreeNode node) { TreeNode = node; }
        public UltraTreeNode TreeNode { get; private set; }
    }

    public delegate void AfterNodeSelectEventHandler(object sender, SelectEventArgs e);
    public delegate void BeforeNodeSelectEventHandler(object sender, BeforeSelectEventArgs e);
    public delegate void BeforeNodeChangedEventHandler(object sender, CancelableNodeEventArgs e);
    public delegate void AfterNodeChangedEventHandler(object sender, NodeEventArgs e);

    #endregion

    #region Override

    /// <summary>Settings of a tree or of one node.</summary>
    public class Override
    {
        private SortType m_eSort = SortType.Default;
        private IComparer m_comparer;
        private ShowExpansionIndicator m_eShowExpansionIndicator = ShowExpansionIndicator.Default;
        private AppearanceBase m_nodeAppearance;
        private AppearanceBase m_selectedNodeAppearance;
        internal event EventHandler SortChanged;
        internal event EventHandler LookChanged;

        public Override() { }

        /// <summary>
        /// SelectionType is only stored in this stub: no code reads it, so at most one node is ever
        /// selected, whereas the library's Extended types let several nodes be selected at once.
        /// </summary>
        public SelectType SelectionType { get; set; }

        public SortType Sort
        {
            get { return m_eSort; }
            set { m_eSort = value; if (SortChanged != null) SortChanged(this, EventArgs.Empty); }
        }

        /// <summary>Compares two UltraTreeNodes for sorting.</summary>
        public IComparer SortComparer
        {
            get { return m_comparer; }
            set { m_comparer = value; if (SortChanged != null) SortChanged(this, EventArgs.Empty); }
        }

        public ShowExpansionIndicator ShowExpansionIndicator
        {
            get { return m_eShowExpansionIndicator; }
            set { m_eShowExpansionIndicator = value; if (LookChanged != null) LookChanged(this, EventArgs.Empty); }
        }

        public AppearanceBase NodeAppearance
        {
            get
            {
                if (m_nodeAppearance == null)
                {
                    m_nodeAppearance = new Infragistics.Win.Appearance();
                    m_nodeAppearance.Changed += delegate { if (LookChanged != null) LookChanged(this, EventArgs.Empty); };
                }
                return m_nodeAppearance;
            }
            set { m_nodeAppearance = value; }
        }
        internal AppearanceBase NodeAppearanceIfSet { get { return m_nodeAppearance; } }

        /// <summary>Look of the selected node (stored).</summary>
        public AppearanceBase SelectedNodeAppearance
        {
            get
            {
                // The selected node's appearance is only kept in this stub and never applied to
                // the shown TreeNode, so a selected node looks the same as the others, unlike the
                // library, which draws the selected node with this appearance.
                if (m_selectedNodeAppearance == null) m_selectedNodeAppearance = new Infragistics.Win.Appearance();
                return m_selectedNodeAppearance;
            }
            set { m_selectedNodeAppearance = value; }
        }
    }

    #endregion

    #region Nodes

    /// <summary>
    /// Child nodes of a tree or node, in insertion order, including hidden ones.
    /// </summary>
    public class TreeNodesCollection : IEnumerable
    {
        private readonly List<UltraTreeNode> m_list = new List<UltraTreeNode>();
        private readonly object m_sync = new object();
        private readonly UltraTree m_tree;
        private readonly UltraTreeNode m_parent;

        internal TreeNodesCollection(UltraTree tree, UltraTreeNode parent)
        {
            m_tree = tree;
            m_parent = parent;
        }

        internal List<UltraTreeNode> List { get { return m_list; } }
        internal UltraTreeNode ParentNode { get { return m_parent; } }

        /// <summary>Tree owning this collection (null while a parent node is not in a tree).</summary>
        internal UltraTree Tree { get { return m_tree ?? (m_parent == null ? null : m_parent.Tree); } }

        /// <summary>TreeNodeCollection where the visible nodes are shown; null if not shown.</summary>
        internal TreeNodeCollection ViewNodes
        {
            get
            {
                if (m_tree != null) return ((TreeView)m_tree).Nodes;
                return m_parent.ViewNode.Nodes;
            }
        }

        public object SyncRoot { get { return m_sync; } }
        public int Count { get { return m_list.Count; } }
        public UltraTreeNode this[int index] { get { return m_list[index]; } }

        /// <summary>The child with the key, or null.</summary>
        public UltraTreeNode this[string key]
        {
            get
            {
                foreach (UltraTreeNode n in m_list) if (n.Key == key) return n;
                return null;
            }
        }

        /// <summary>
        /// No key check is made in this stub: a key already used elsewhere in the tree is accepted,
        /// and GetNodeByKey then gives the first match in depth-first order. The library requires
        /// keys to be unique within the tree and throws on a duplicate.
        /// </summary>
        public UltraTreeNode Add(UltraTreeNode node)
        {
            if (node.ParentCollection != null) node.ParentCollection.Remove(node);
            m_list.Add(node);
            node.ParentCollection = this;
            node.show();
            if (Tree != null) node.onAttached();
            return node;
        }

        public UltraTreeNode Add(string key, string text)
        {
            UltraTreeNode n = new UltraTreeNode(key, text);
            return Add(n);
        }

        public UltraTreeNode Add(string key) { return Add(key, key); }

        public void Remove(UltraTreeNode node)
        {
            if (!m_list.Remove(node)) return;
            node.hide();
            node.ParentCollection = null;
            if (m_parent != null) m_parent.updateIndicator();
        }

        public void Clear()
        {
            foreach (UltraTreeNode n in m_list.ToArray()) Remove(n);
        }

        public IEnumerator GetEnumerator() { return m_list.ToArray().GetEnumerator(); }

        /// <summary>Sort comparison of the owning tree; null when unsorted.</summary>
        internal Comparison<UltraTreeNode> Comparison
        {
            get
            {
                UltraTree t = Tree;
                if (t == null) return null;
                SortType st = t.Override.Sort;
                if (st != SortType.Ascending && st != SortType.Descending) return null;
                IComparer cmp = t.Override.SortComparer;
                int sign = st == SortType.Descending ? -1 : 1;
                if (cmp != null) return delegate (UltraTreeNode a, UltraTreeNode b) { return sign * cmp.Compare(a, b); };
                return delegate (UltraTreeNode a, UltraTreeNode b) { return sign * string.Compare(a.Text, b.Text, StringComparison.CurrentCultureIgnoreCase); };
            }
        }

        /// <summary>Index in the view collection where a visible child belongs.</summary>
        internal int viewIndexOf(UltraTreeNode node)
        {
            TreeNodeCollection view = ViewNodes;
            Comparison<UltraTreeNode> cmp = Comparison;
            int i = 0;
            if (cmp != null)
            {
                for (; i < view.Count; i++)
                {
                    UltraTreeNode other = view[i].Tag as UltraTreeNode;
                    if (other != null && other != node && cmp(node, other) < 0) break;
                }
                return i;
            }
            foreach (UltraTreeNode n in m_list)
            {
                if (n == node) break;
                if (n.IsShown) i++;
            }
            return Math.Min(i, view.Count);
        }

        /// <summary>Puts the shown children in sort order, recursively.</summary>
        internal void resort()
        {
            Comparison<UltraTreeNode> cmp = Comparison;
            if (cmp != null)
            {
                TreeNodeCollection view = ViewNodes;
                List<UltraTreeNode> shown = new List<UltraTreeNode>();
                foreach (TreeNode tn in view) if (tn.Tag is UltraTreeNode) shown.Add((UltraTreeNode)tn.Tag);
                List<UltraTreeNode> sorted = new List<UltraTreeNode>(shown);
                mergeSort(sorted, cmp);
                bool bSame = true;
                for (int i = 0; i < shown.Count && bSame; i++) bSame = shown[i] == sorted[i];
                if (!bSame)
                {
                    foreach (UltraTreeNode n in sorted) n.hide();
                    foreach (UltraTreeNode n in sorted) n.show();
                }
            }
            foreach (UltraTreeNode n in m_list) n.Nodes.resort();
        }

        private static void mergeSort(List<UltraTreeNode> list, Comparison<UltraTreeNode> cmp)
        {
            // stable insertion sort (folder lists are short)
            for (int i = 1; i < list.Count; i++)
            {
                UltraTreeNode x = list[i];
                int j = i - 1;
                while (j >= 0 && cmp(list[j], x) > 0) { list[j + 1] = list[j]; j--; }
                list[j + 1] = x;
            }
        }
    }

    /// <summary>
    /// A tree node with a key. Works before it is added to a tree; Visible=false keeps it in its
    /// parent's Nodes but takes it off the screen.
    /// </summary>
    public class UltraTreeNode
    {
        private string m_sKey;
        private readonly TreeNode m_view;
        private readonly TreeNodesCollection m_nodes;
        private Override m_override;
        private object m_oImage;
        private bool m_bVisible = true;
        private bool m_bExpanded;
        private TreeNode m_placeholder;

        public UltraTreeNode() : this(null, "") { }

        public UltraTreeNode(string key) : this(key, key) { }

        public UltraTreeNode(string key, string text)
        {
            m_sKey = key;
            m_view = new TreeNode(text ?? "");
            m_view.Tag = this;
            m_nodes = new TreeNodesCollection(null, this);
        }

        #region Properties

        public string Key
        {
            get { return m_sKey; }
            set { m_sKey = value; m_view.Name = value ?? ""; }
        }

        public string Text
        {
            get { return m_view.Text; }
            set
            {
                if (m_view.Text == value) return;
                m_view.Text = value ?? "";
                if (IsShown && ParentCollection.Comparison != null) reposition();
            }
        }

        public object Tag { get; set; }

        public Color ForeColor
        {
            get { return m_view.ForeColor; }
            set { m_view.ForeColor = value; }
        }

        /// <summary>Image shown before the text (Image, or null).</summary>
        public object Image
        {
            get { return m_oImage; }
            set { m_oImage = value; applyImage(); }
        }

        public TreeNodesCollection Nodes { get { return m_nodes; } }

        /// <summary>Node-level settings (expansion indicator, node appearance).</summary>
        public Override Override
        {
            get
            {
                if (m_override == null)
                {
                    m_override = new Override();
                    m_override.LookChanged += delegate { updateIndicator(); applyFont(); };
                }
                return m_override;
            }
        }

        public UltraTreeNode Parent { get { return ParentCollection == null ? null : ParentCollection.ParentNode; } }

        public bool IsRootLevelNode { get { return ParentCollection != null && ParentCollection.ParentNode == null; } }

        /// <summary>The tree control this node is in, or null.</summary>
        public UltraTree Control { get { return Tree; } }

        /// <summary>Shown (and its parent chain allows it).</summary>
        public virtual bool Visible
        {
            get { return m_bVisible; }
            set
            {
                if (m_bVisible == value) return;
                m_bVisible = value;
                if (value) show(); else hide();
                if (Parent != null) Parent.updateIndicator();
            }
        }

        public bool Expanded
        {
            get { return m_view.TreeView != null ? m_view.IsExpanded : m_bExpanded; }
            set
            {
                m_bExpanded = value;
                if (m_view.TreeView == null) return;
                if (value) m_view.Expand(); else m_view.Collapse();
            }
        }

        /// <summary>Selected in its tree; setting raises the tree's BeforeSelect/AfterSelect.</summary>
        public bool Selected
        {
            get { return Tree != null && Tree.SelectedViewNode == m_view && IsShown; }
            set
            {
                UltraTree t = Tree;
                if (t == null) return;
                if (value) t.selectNode(this);
                else if (Selected) t.selectNode(null);
            }
        }

        #endregion

        #region Internals

        internal TreeNodesCollection ParentCollection { get; set; }
        internal TreeNode ViewNode { get { return m_view; } }
        internal UltraTree Tree { get { return ParentCollection == null ? null : ParentCollection.Tree; } }

        /// <summary>Its TreeNode is in the parent's shown children.</summary>
        internal bool IsShown { get { return m_view.Parent != null || m_view.TreeView != null; } }

        /// <summary>Puts the TreeNode into the parent's shown children if this node should show.</summary>
        internal void show()
        {
            TreeNodesCollection pc = ParentCollection;
            if (pc == null || !m_bVisible || IsShown) return;
            if (pc.ParentNode != null && pc.ParentNode.m_placeholder != null) pc.ParentNode.removePlaceholder();
            UltraTree t = Tree;
            if (t != null) t.m_iSuppressNative++;
            try
            {
                pc.ViewNodes.Insert(pc.viewIndexOf(this), m_view);
                applyImage();
                applyFont();
                updateIndicator();
                if (m_bExpanded && m_view.TreeView != null) m_view.Expand();
            }
            finally
            {
                if (t != null) t.m_iSuppressNative--;
            }
        }

        /// <summary>Moves the shown TreeNode to its sorted place; selection and expansion stay, no events.</summary>
        private void reposition()
        {
            UltraTree t = Tree;
            TreeNode selected = t == null ? null : t.SelectedViewNode;
            bool bExpanded = m_view.IsExpanded;
            if (t != null) t.m_iSuppressNative++;
            try
            {
                m_view.Remove();
                ParentCollection.ViewNodes.Insert(ParentCollection.viewIndexOf(this), m_view);
                if (bExpanded) m_view.Expand();
                if (selected != null) t.SelectedNode = selected;
            }
            finally
            {
                if (t != null) t.m_iSuppressNative--;
            }
        }

        /// <summary>Takes the TreeNode off the screen (keeps the logical node).</summary>
        internal void hide()
        {
            if (!IsShown) return;
            UltraTree t = Tree;
            // a disposed tree keeps its shown nodes: Mono would make it a new handle to collapse one
            if (t != null && t.IsDisposed) return;
            bool bWasSelected = t != null && t.SelectedViewNode != null && (t.SelectedViewNode == m_view || isAncestorOf(t.SelectedViewNode));
            m_bExpanded = m_view.IsExpanded;
            if (t != null) t.m_iSuppressNative++;
            try
            {
                m_view.Remove();
            }
            finally
            {
                if (t != null) t.m_iSuppressNative--;
            }
            if (bWasSelected && t != null) t.onSelectionLost();
        }

        private bool isAncestorOf(TreeNode tn)
        {
            for (TreeNode p = tn; p != null; p = p.Parent) if (p == m_view) return true;
            return false;
        }

        /// <summary>Shows a "+" for a node without shown children when its indicator asks for it.</summary>
        internal void updateIndicator()
        {
            ShowExpansionIndicator sei = m_override == null ? ShowExpansionIndicator.Default : m_override.ShowExpansionIndicator;
            if (sei == ShowExpansionIndicator.Default && Tree != null) sei = Tree.Override.ShowExpansionIndicator;
            bool bHasShown = false;
            foreach (TreeNode tn in m_view.Nodes) if (tn != m_placeholder) { bHasShown = true; break; }
            // In this stub, CheckOnDisplay adds the "+" placeholder just as Always does whenever
            // no child is shown. Never also leaves the native "+" on a node that has shown
            // children. The library checks for children at display time for CheckOnDisplay and
            // hides the indicator for Never.
            bool bWant = !bHasShown && (sei == ShowExpansionIndicator.Always || sei == ShowExpansionIndicator.CheckOnExpand || sei == ShowExpansionIndicator.CheckOnDisplay);
            if (bWant && m_placeholder == null)
            {
                m_placeholder = new TreeNode("");
                m_view.Nodes.Add(m_placeholder);
            }
            else if (!bWant && m_placeholder != null)
            {
                removePlaceholder();
            }
        }

        internal void removePlaceholder()
        {
            if (m_placeholder == null) return;
            TreeNode ph = m_placeholder;
            m_placeholder = null;
            ph.Remove();
        }

        /// <summary>Node (with its subtree) now belongs to a tree: apply images, fonts, sorting.</summary>
        internal void onAttached()
        {
            applyImage();
            applyFont();
            updateIndicator();
            foreach (UltraTreeNode n in m_nodes.List) n.onAttached();
            m_nodes.resort();
        }

        internal bool HasPlaceholder { get { return m_placeholder != null; } }

        private void applyImage()
        {
            UltraTree t = Tree;
            Image img = m_oImage as Image;
            if (t == null) return;
            int i = img == null ? -1 : t.imageIndexOf(img);
            if (i < 0 && t.ImageList != null) i = t.blankImageIndex();
            m_view.ImageIndex = i;
            m_view.SelectedImageIndex = i;
        }

        private void applyFont()
        {
            // Only the font part of the node's own Override appearance takes effect in this stub.
            // Its colors and image are not applied, and the tree-level Override.NodeAppearance is
            // never used. In the library, tree-level and node-level appearances are resolved
            // together and applied whole.
            AppearanceBase a = m_override == null ? null : m_override.NodeAppearanceIfSet;
            UltraTree t = Tree;
            if (a == null || t == null || !a.HasFontData) return;
            Font f = a.FontData.apply(t.Font);
            m_view.NodeFont = f;
        }

        #endregion

        /// <summary>Removes the node from its parent's Nodes.</summary>
        public void Remove()
        {
            if (ParentCollection != null) ParentCollection.Remove(this);
        }

        public override string ToString() { return Text; }
    }

    #endregion

    #region Tree control

    /// <summary>
    /// Tree of keyed nodes (a TreeView). Selecting a node raises BeforeSelect (cancellable) and
    /// AfterSelect, also when done from code; expanding raises BeforeExpand, where children can be
    /// filled in.
    /// </summary>
    public class UltraTree : TreeView, ISupportInitialize
    {
        private readonly TreeNodesCollection m_nodes;
        private Override m_override;
        private UltraTreeNode m_activeNode;
        private readonly Dictionary<Image, int> m_images = new Dictionary<Image, int>();
        private int m_iBlankImage = -1;
        internal int m_iSuppressNative;
        private TreeNode m_selectionOfLostHandle;

        public new event AfterNodeSelectEventHandler AfterSelect;
        public new event BeforeNodeSelectEventHandler BeforeSelect;
        public new event BeforeNodeChangedEventHandler BeforeExpand;
        public new event AfterNodeChangedEventHandler AfterCollapse;

        public UltraTree()
        {
            m_nodes = new TreeNodesCollection(this, null);
            Override = new Override();
            HideSelection = false;
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }

        #region Properties

        /// <summary>Top-level nodes (including hidden ones).</summary>
        public new TreeNodesCollection Nodes { get { return m_nodes; } }

        public Override Override
        {
            get { return m_override; }
            set
            {
                if (value == null) value = new Override();
                if (m_override != null) m_override.SortChanged -= onSortChanged;
                m_override = value;
                m_override.SortChanged += onSortChanged;
                if (m_nodes.Count > 0) RefreshSort();
            }
        }

        /// <summary>Node with the focus; stored (null allowed).</summary>
        public UltraTreeNode ActiveNode
        {
            get { return m_activeNode; }
            // ActiveNode is only a stored value in this stub and does not follow clicks, keyboard
            // moves or selection, unlike the library, where it changes to the node the user
            // activates.
            set { m_activeNode = value; }
        }

        /// <summary>The selected nodes (none or one).</summary>
        public SelectedNodesCollection SelectedNodes
        {
            get { return new SelectedNodesCollection(SelectedViewNode == null ? null : SelectedViewNode.Tag as UltraTreeNode); }
        }

        public new UIElementBorderStyle BorderStyle
        {
            get { return base.BorderStyle == System.Windows.Forms.BorderStyle.None ? UIElementBorderStyle.None : UIElementBorderStyle.Solid; }
            // Any style other than None gives a FixedSingle border in this stub and reads back as
            // Solid. The library draws each UIElementBorderStyle value in its own way.
            set { base.BorderStyle = value == UIElementBorderStyle.None ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle; }
        }

        /// <summary>A right click selects the node under the mouse.</summary>
        public bool ActivateNodeOnRightClick { get; set; }

        /// <summary>
        /// The shown selected node. Mono's TreeView without a handle answers (and selects again in
        /// a new handle) the node chosen before its first handle; the lost handle's selection is
        /// kept for both.
        /// </summary>
        internal TreeNode SelectedViewNode { get { return IsHandleCreated || m_selectionOfLostHandle == null ? base.SelectedNode : m_selectionOfLostHandle; } }

        #endregion

        #region Methods

        /// <summary>Node with the key anywhere in the tree (hidden ones too), or null.</summary>
        public UltraTreeNode GetNodeByKey(string key)
        {
            return find(m_nodes, key);
        }

        private static UltraTreeNode find(TreeNodesCollection nodes, string key)
        {
            foreach (UltraTreeNode n in nodes.List)
            {
                if (n.Key == key) return n;
                UltraTreeNode c = find(n.Nodes, key);
                if (c != null) return c;
            }
            return null;
        }

        /// <summary>Shown node at a client point, or null.</summary>
        public UltraTreeNode GetNodeFromPoint(Point point)
        {
            TreeNode tn = GetNodeAt(point);
            return tn == null ? null : tn.Tag as UltraTreeNode;
        }

        public UltraTreeNode GetNodeFromPoint(int x, int y) { return GetNodeFromPoint(new Point(x, y)); }

        /// <summary>Puts all shown nodes in sort order again.</summary>
        public void RefreshSort()
        {
            TreeNode sel = base.SelectedNode;
            m_iSuppressNative++;
            try
            {
                m_nodes.resort();
                if (sel != null && (sel.TreeView == this) && base.SelectedNode != sel) base.SelectedNode = sel;
            }
            finally
            {
                m_iSuppressNative--;
            }
        }

        private void onSortChanged(object sender, EventArgs e) { RefreshSort(); }

        /// <summary>Selects a node (null clears) with the tree's select events.</summary>
        internal void selectNode(UltraTreeNode node)
        {
            TreeNode target = node == null ? null : node.ViewNode;
            if (node != null && !node.IsShown) return;
            if (base.SelectedNode == target) return;
            if (node != null)
            {
                BeforeSelectEventArgs be = new BeforeSelectEventArgs(new SelectedNodesCollection(node));
                OnBeforeSelect(be);
                if (be.Cancel) return;
            }
            m_iSuppressNative++;
            try
            {
                base.SelectedNode = target;
            }
            finally
            {
                m_iSuppressNative--;
            }
            if (node != null) OnAfterSelect(new SelectEventArgs(new SelectedNodesCollection(node)));
        }

        /// <summary>The selected node was hidden or removed: report the tree's new selection.</summary>
        internal void onSelectionLost()
        {
            UltraTreeNode now = base.SelectedNode == null ? null : base.SelectedNode.Tag as UltraTreeNode;
            if (now != null) OnAfterSelect(new SelectEventArgs(new SelectedNodesCollection(now)));
        }

        internal int imageIndexOf(Image img)
        {
            int i;
            if (m_images.TryGetValue(img, out i)) return i;
            if (ImageList == null)
            {
                ImageList = new ImageList();
                ImageList.ColorDepth = ColorDepth.Depth32Bit;
                ImageList.ImageSize = new Size(16, 16);
            }
            ImageList.Images.Add(img);
            i = ImageList.Images.Count - 1;
            m_images[img] = i;
            return i;
        }

        internal int blankImageIndex()
        {
            if (m_iBlankImage < 0) m_iBlankImage = imageIndexOf(new Bitmap(16, 16));
            return m_iBlankImage;
        }

        #endregion

        #region Events

        protected virtual void OnBeforeSelect(BeforeSelectEventArgs e)
        {
            if (BeforeSelect != null) BeforeSelect(this, e);
        }

        protected virtual void OnAfterSelect(SelectEventArgs e)
        {
            if (AfterSelect != null) AfterSelect(this, e);
        }

        protected virtual void OnBeforeExpand(CancelableNodeEventArgs e)
        {
            if (BeforeExpand != null) BeforeExpand(this, e);
        }

        protected virtual void OnAfterCollapse(NodeEventArgs e)
        {
            if (AfterCollapse != null) AfterCollapse(this, e);
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            m_selectionOfLostHandle = base.SelectedNode;
            base.OnHandleDestroyed(e);
        }

        protected override void CreateHandle()
        {
            if (m_selectionOfLostHandle != null && m_selectionOfLostHandle.TreeView == this) base.SelectedNode = m_selectionOfLostHandle;
            base.CreateHandle();
        }

        protected override void OnBeforeSelect(TreeViewCancelEventArgs e)
        {
            base.OnBeforeSelect(e);
            if (m_iSuppressNative > 0) return;
            UltraTreeNode n = e.Node == null ? null : e.Node.Tag as UltraTreeNode;
            if (n == null) { e.Cancel = e.Node != null; return; }
            BeforeSelectEventArgs be = new BeforeSelectEventArgs(new SelectedNodesCollection(n));
            OnBeforeSelect(be);
            e.Cancel = be.Cancel;
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            if (m_iSuppressNative > 0) return;
            UltraTreeNode n = e.Node == null ? null : e.Node.Tag as UltraTreeNode;
            if (n != null) OnAfterSelect(new SelectEventArgs(new SelectedNodesCollection(n)));
        }

        protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
        {
            base.OnBeforeExpand(e);
            if (m_iSuppressNative > 0) return;
            UltraTreeNode n = e.Node == null ? null : e.Node.Tag as UltraTreeNode;
            if (n == null) return;
            CancelableNodeEventArgs ce = new CancelableNodeEventArgs(n);
            OnBeforeExpand(ce);
            if (n.HasPlaceholder)
            {
                bool bOnlyPlaceholder = e.Node.Nodes.Count <= 1;
                n.removePlaceholder();
                if (bOnlyPlaceholder) ce.Cancel = true;
            }
            e.Cancel = ce.Cancel;
        }

        protected override void OnAfterCollapse(TreeViewEventArgs e)
        {
            base.OnAfterCollapse(e);
            UltraTreeNode n = e.Node == null ? null : e.Node.Tag as UltraTreeNode;
            if (n != null && m_iSuppressNative == 0) OnAfterCollapse(new NodeEventArgs(n));
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right && ActivateNodeOnRightClick)
            {
                UltraTreeNode n = GetNodeFromPoint(e.Location);
                if (n != null) selectNode(n);
            }
            base.OnMouseDown(e);
        }

        #endregion
    }

    #endregion
}
