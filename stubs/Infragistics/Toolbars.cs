// Stand-in for the Infragistics.Win.UltraWinToolbars part of the Infragistics WinForms control
// library, written from this program's calls. The toolbars manager keeps root tools (one per key)
// and tool instances (one per menu or toolbar place, cloned from the root so the program's own
// tool classes are kept), and shows them as a MenuStrip, ToolStrips and context menus.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
    #region Enums

    public enum ToolDisplayStyle { DefaultForToolType = 0, ImageOnlyOnToolbars = 1, TextOnlyAlways = 2, TextOnlyInMenus = 3, ImageAndText = 4, ImageOnlyAlways = 5 }
    public enum StateButtonMenuDisplayStyle { DisplayCheckmark = 0, DisplayToolImage = 1 }
    public enum ToolbarStyle { Default = 0, Office2000 = 1, OfficeXP = 2, Office2003 = 3, VisualStudio2005 = 4 }
    public enum GrabHandleStyle { Default = 0, None = 1, Standard = 2, Office2000 = 3, OfficeXP = 4 }
    public enum DockedPosition { Left = 0, Right = 1, Top = 2, Bottom = 3, Floating = 4 }

    #endregion

    #region Event arguments and delegates

    public class ToolClickEventArgs : EventArgs
    {
        /// <summary>
        /// The listToolItem argument is ignored, so these event args carry no list item. The
        /// library's ToolClickEventArgs keeps it and exposes it as ListToolItem.
        /// </summary>
        public ToolClickEventArgs(ToolBase tool, ListToolItem listToolItem) { Tool = tool; }
        public ToolBase Tool { get; private set; }
    }

    /// <summary>Placeholder type of the ToolClickEventArgs constructor (list tools are not used).</summary>
    public class ListToolItem { }

    public class ToolDropdownEventArgs : EventArgs
    {
        public ToolDropdownEventArgs(ToolBase tool) { Tool = tool; }
        public ToolBase Tool { get; private set; }
    }

    public class BeforeToolDropdownEventArgs : CancelEventArgs
    {
        public BeforeToolDropdownEventArgs(ToolBase tool) { Tool = tool; }
        public ToolBase Tool { get; private set; }
    }

    public class BeforeDisplayCustomizeDialogEventArgs : CancelEventArgs { }
    public class BeforeToolbarListDropdownEventArgs : CancelEventArgs { }

    public delegate void ToolClickEventHandler(object sender, ToolClickEventArgs e);
    public delegate void ToolDropdownEventHandler(object sender, ToolDropdownEventArgs e);
    public delegate void BeforeToolDropdownEventHandler(object sender, BeforeToolDropdownEventArgs e);
    public delegate void BeforeDisplayCustomizeDialogEventHandler(object sender, BeforeDisplayCustomizeDialogEventArgs e);
    public delegate void BeforeToolbarListDropdownEventHandler(object sender, BeforeToolbarListDropdownEventArgs e);

    #endregion

    #region Tool properties

    /// <summary>Appearances of a tool for one image size.</summary>
    public class AppearancesHolder
    {
        private readonly Action m_changed;
        private AppearanceBase m_appearance, m_pressed, m_onMenu;
        internal AppearancesHolder(Action changed) { m_changed = changed; }
        public AppearanceBase Appearance { get { return get(ref m_appearance); } set { m_appearance = value; hook(value); } }
        public AppearanceBase PressedAppearance { get { return get(ref m_pressed); } set { m_pressed = value; hook(value); } }
        public AppearanceBase AppearanceOnMenu { get { return get(ref m_onMenu); } set { m_onMenu = value; hook(value); } }
        internal Image MenuImage
        {
            get
            {
                Image img = m_onMenu == null ? null : m_onMenu.Image as Image;
                return img ?? (m_appearance == null ? null : m_appearance.Image as Image);
            }
        }
        internal Image ToolbarImage { get { return m_appearance == null ? null : m_appearance.Image as Image; } }
        private AppearanceBase get(ref AppearanceBase field)
        {
            if (field == null) { field = new Infragistics.Win.Appearance(); hook(field); }
            return field;
        }
        private void hook(AppearanceBase a) { if (a != null) a.Changed += delegate { m_changed(); }; m_changed(); }
    }

    /// <summary>Properties shared by every instance of a tool key.</summary>
    public class SharedProps
    {
        private readonly ToolBase m_root;
        private string m_sCaption = "";
        private bool m_bEnabled = true;
        private bool m_bVisible = true;
        private Shortcut m_eShortcut = Shortcut.None;
        private ToolDisplayStyle m_eDisplayStyle;
        private readonly AppearancesHolder m_small, m_large;

        internal SharedProps(ToolBase root)
        {
            m_root = root;
            m_small = new AppearancesHolder(changed);
            m_large = new AppearancesHolder(changed);
        }

        public string Caption { get { return m_sCaption; } set { m_sCaption = value ?? ""; changed(); } }
        public bool Enabled { get { return m_bEnabled; } set { m_bEnabled = value; changed(); } }
        public bool Visible { get { return m_bVisible; } set { m_bVisible = value; changed(); } }
        public Shortcut Shortcut { get { return m_eShortcut; } set { m_eShortcut = value; changed(); } }
        public ToolDisplayStyle DisplayStyle { get { return m_eDisplayStyle; } set { m_eDisplayStyle = value; changed(); } }
        public string ToolTipText { get; set; }
        public AppearancesHolder AppearancesSmall { get { return m_small; } }
        public AppearancesHolder AppearancesLarge { get { return m_large; } }

        private void changed() { m_root.refreshAllInstances(); }
    }

    /// <summary>Properties of one tool instance.</summary>
    public class InstanceProps
    {
        private readonly ToolBase m_tool;
        private bool m_bIsFirstInGroup;
        private bool m_bVisible = true;
        internal InstanceProps(ToolBase tool) { m_tool = tool; }
        public bool IsFirstInGroup { get { return m_bIsFirstInGroup; } set { m_bIsFirstInGroup = value; m_tool.containerChanged(); } }
        public bool Visible { get { return m_bVisible; } set { m_bVisible = value; m_tool.refreshItems(); } }
        public string Caption { get; set; }
    }

    #endregion

    #region Tools

    /// <summary>
    /// A tool. The manager's Tools hold the root tool of each key; a menu or toolbar holds
    /// instances, clones of the root that share its SharedProps (and checked state).
    /// </summary>
    public abstract class ToolBase
    {
        private string m_sKey;
        private SharedProps m_sharedProps;
        private InstanceProps m_instanceProps;
        private ToolBase m_root;
        private List<ToolBase> m_instances = new List<ToolBase>();
        private List<ToolStripItem> m_items = new List<ToolStripItem>();
        private ToolsCollection m_owner;
        private UltraToolbarsManager m_manager;

        protected ToolBase(string key)
        {
            m_sKey = key;
            m_sharedProps = new SharedProps(this);
            m_instanceProps = new InstanceProps(this);
        }

        /// <summary>Key; the same for the root tool and its instances.</summary>
        public string Key
        {
            get { return m_sKey; }
            set { m_sKey = value; }
        }

        public SharedProps SharedProps { get { return Root.m_sharedProps; } }
        public InstanceProps InstanceProps { get { return m_instanceProps; } }

        /// <summary>The manager the tool belongs to, or null.</summary>
        public UltraToolbarsManager ToolbarsManager { get { return Root.m_manager; } }

        /// <summary>True for the manager's tool, false for an instance in a menu or toolbar.</summary>
        public bool IsRootTool { get { return m_root == null; } }

        /// <summary>The instance is directly on a toolbar.</summary>
        public bool OwnerIsToolbar { get { return m_owner != null && m_owner.Toolbar != null; } }

        public bool EnabledResolved { get { return SharedProps.Enabled; } }
        public bool VisibleResolved { get { return SharedProps.Visible && m_instanceProps.Visible; } }

        internal ToolBase Root { get { return m_root ?? this; } }
        internal ToolsCollection Owner { get { return m_owner; } }
        internal void setManager(UltraToolbarsManager m) { m_manager = m; }

        /// <summary>New instance for a container: a clone that keeps the runtime class.</summary>
        internal ToolBase createInstance(ToolsCollection owner)
        {
            ToolBase inst = (ToolBase)MemberwiseClone();
            inst.m_root = this;
            inst.m_instances = new List<ToolBase>();
            inst.m_items = new List<ToolStripItem>();
            inst.m_instanceProps = new InstanceProps(inst);
            inst.m_owner = owner;
            inst.initInstance();
            m_instances.Add(inst);
            return inst;
        }

        /// <summary>Lets a tool type set up per-instance state after cloning.</summary>
        internal virtual void initInstance() { }

        internal void detachInstance()
        {
            if (m_root != null) m_root.m_instances.Remove(this);
            m_owner = null;
            clearItems();
        }

        internal ToolBase[] Instances { get { return m_instances.ToArray(); } }

        /// <summary>Shown item of this instance for one place.</summary>
        internal ToolStripItem createItem(bool bOnToolbar)
        {
            ToolStripItem item = createItemCore(bOnToolbar);
            item.Tag = this;
            m_items.Add(item);
            updateItem(item);
            return item;
        }

        protected virtual ToolStripItem createItemCore(bool bOnToolbar)
        {
            ToolStripItem item = bOnToolbar ? (ToolStripItem)new ToolStripButton() : new ToolStripMenuItem();
            item.Click += delegate { ToolBase t = this; if (t.ToolbarsManager != null) t.ToolbarsManager.raiseToolClick(t); };
            return item;
        }

        /// <summary>Copies caption, image, enabled, visible and shortcut text onto an item.</summary>
        internal virtual void updateItem(ToolStripItem item)
        {
            SharedProps sp = SharedProps;
            bool bOnToolbar = !(item.Owner is ToolStripDropDown) && !(item is ToolStripMenuItem);
            item.Text = sp.Caption;
            item.Enabled = sp.Enabled;
            item.Visible = VisibleResolved;
            item.ToolTipText = sp.ToolTipText ?? sp.Caption.Replace("&", "");
            UltraToolbarsManager m = ToolbarsManager;
            if (bOnToolbar)
            {
                Image img = (m != null && m.UseLargeImagesOnToolbar ? sp.AppearancesLarge.ToolbarImage : null) ?? sp.AppearancesSmall.ToolbarImage;
                item.Image = img;
                item.DisplayStyle = img == null || sp.DisplayStyle == ToolDisplayStyle.ImageAndText
                    ? (img == null ? ToolStripItemDisplayStyle.Text : ToolStripItemDisplayStyle.ImageAndText)
                    : ToolStripItemDisplayStyle.Image;
                if (item.DisplayStyle == ToolStripItemDisplayStyle.ImageAndText) item.TextImageRelation = TextImageRelation.ImageAboveText;
            }
            else
            {
                item.Image = sp.AppearancesSmall.MenuImage;
                ToolStripMenuItem mi = item as ToolStripMenuItem;
                if (mi != null && sp.Shortcut != Shortcut.None)
                {
                    mi.ShortcutKeyDisplayString = TypeDescriptor.GetConverter(typeof(Keys)).ConvertToString((Keys)sp.Shortcut);
                }
                else if (mi != null) mi.ShortcutKeyDisplayString = null;
            }
        }

        internal void refreshItems()
        {
            foreach (ToolStripItem item in m_items.ToArray()) updateItem(item);
        }

        /// <summary>Shared state changed: update the items of every instance.</summary>
        internal void refreshAllInstances()
        {
            ToolBase root = Root;
            root.refreshItems();
            foreach (ToolBase inst in root.m_instances.ToArray()) inst.refreshItems();
        }

        /// <summary>Separator change: rebuild the container's shown items.</summary>
        internal void containerChanged()
        {
            if (m_owner != null) m_owner.changed();
        }

        internal void clearItems()
        {
            foreach (ToolStripItem item in m_items.ToArray()) item.Dispose();
            m_items.Clear();
        }

        internal void forgetItem(ToolStripItem item) { m_items.Remove(item); }

        public override string ToString() { return m_sKey; }
    }

    /// <summary>A plain command.</summary>
    public class ButtonTool : ToolBase
    {
        public ButtonTool(string key) : base(key) { }
    }

    /// <summary>A command with an on/off state shared by all instances of the key.</summary>
    public class StateButtonTool : ToolBase
    {
        private bool m_bChecked;

        public StateButtonTool(string key) : base(key) { }

        /// <summary>
        /// On/off state (shared by key). Changing it raises the manager's ToolClick, as the library
        /// does; the program removes its handler when it sets the state silently.
        /// </summary>
        public bool Checked
        {
            get { return ((StateButtonTool)Root).m_bChecked; }
            set
            {
                StateButtonTool root = (StateButtonTool)Root;
                if (root.m_bChecked == value) return;
                root.m_bChecked = value;
                refreshAllInstances();
                if (ToolbarsManager != null) ToolbarsManager.raiseToolClick(this);
            }
        }

        public StateButtonMenuDisplayStyle MenuDisplayStyle { get; set; }

        /// <summary>
        /// A click on a toolbar button or a menu item toggles the state before ToolClick; the
        /// program's ToolClick handler flips it back, so its handlers see the state before the click.
        /// </summary>
        protected override ToolStripItem createItemCore(bool bOnToolbar)
        {
            ToolStripItem item = bOnToolbar ? (ToolStripItem)new ToolStripButton() : new ToolStripMenuItem();
            item.Click += delegate
            {
                StateButtonTool root = (StateButtonTool)Root;
                root.m_bChecked = !root.m_bChecked;
                root.refreshAllInstances();
                if (ToolbarsManager != null) ToolbarsManager.raiseToolClick(this);
            };
            return item;
        }

        internal override void updateItem(ToolStripItem item)
        {
            base.updateItem(item);
            if (item is ToolStripMenuItem)
            {
                ((ToolStripMenuItem)item).Checked = Checked;
                if (MenuDisplayStyle == StateButtonMenuDisplayStyle.DisplayCheckmark && Checked) item.Image = null;
            }
            else if (item is ToolStripButton) ((ToolStripButton)item).Checked = Checked;
        }
    }

    /// <summary>
    /// A menu of tools. Its Tools are shared by the root and all its instances; the shown
    /// drop-down is rebuilt from them each time it opens, after BeforeToolDropdown.
    /// </summary>
    public class PopupMenuTool : ToolBase
    {
        private ToolsCollection m_tools;

        public event ToolDropdownEventHandler AfterToolCloseup;

        public PopupMenuTool(string key) : base(key)
        {
            m_tools = new ToolsCollection(this);
        }

        /// <summary>Tool instances of the menu.</summary>
        public ToolsCollection Tools { get { return ((PopupMenuTool)Root).m_tools; } }

        protected override ToolStripItem createItemCore(bool bOnToolbar)
        {
            ToolStripDropDownItem item = bOnToolbar ? (ToolStripDropDownItem)new ToolStripDropDownButton() : new ToolStripMenuItem();
            item.DropDownItems.Add(new ToolStripMenuItem(" "));
            item.DropDownOpening += delegate
            {
                if (!prepareDropDown(item.DropDown)) item.HideDropDown();
            };
            item.DropDownClosed += delegate { raiseCloseup(); };
            return item;
        }

        /// <summary>BeforeToolDropdown, then builds the items; false when cancelled or empty.</summary>
        internal bool prepareDropDown(ToolStripDropDown dd)
        {
            UltraToolbarsManager m = ToolbarsManager;
            BeforeToolDropdownEventArgs e = new BeforeToolDropdownEventArgs(this);
            if (m != null) m.raiseBeforeToolDropdown(e);
            fillItems(dd.Items);
            return !e.Cancel;
        }

        /// <summary>Fills a drop-down with items for the menu's tools.</summary>
        internal void fillItems(ToolStripItemCollection items)
        {
            foreach (ToolStripItem old in new ArrayList(items))
            {
                ToolBase t = old.Tag as ToolBase;
                if (t != null) t.forgetItem(old);
            }
            items.Clear();
            bool bAny = false;
            foreach (ToolBase t in Tools)
            {
                if (t.InstanceProps.IsFirstInGroup && bAny) items.Add(new ToolStripSeparator());
                items.Add(t.createItem(false));
                bAny = true;
            }
            if (items.Count == 0)
            {
                ToolStripMenuItem empty = new ToolStripMenuItem(" ");
                empty.Enabled = false;
                items.Add(empty);
            }
        }

        internal void raiseCloseup()
        {
            ToolDropdownEventArgs e = new ToolDropdownEventArgs(this);
            if (ToolbarsManager != null) ToolbarsManager.raiseAfterToolCloseup(e);
            if (AfterToolCloseup != null) AfterToolCloseup(this, e);
            PopupMenuTool root = (PopupMenuTool)Root;
            if (root != this && root.AfterToolCloseup != null) root.AfterToolCloseup(this, e);
        }

        /// <summary>Shows the menu as a context menu at a screen point.</summary>
        public void ShowPopup(Point location, Control owner)
        {
            ContextMenuStrip cms = new ContextMenuStrip();
            if (!prepareDropDown(cms))
            {
                cms.Dispose();
                return;
            }
            cms.Closed += delegate
            {
                raiseCloseup();
                if (owner != null && !owner.IsDisposed) owner.BeginInvoke(new MethodInvoker(cms.Dispose));
            };
            cms.Show(location);
        }

        public void ShowPopup(Point location) { ShowPopup(location, null); }
        public void ShowPopup() { ShowPopup(Cursor.Position, null); }
    }

    /// <summary>A drop-down list of texts.</summary>
    public class ComboBoxTool : ToolBase
    {
        private ValueList m_valueList;
        private string m_sText = "";

        public ComboBoxTool(string key) : base(key) { }

        public ValueList ValueList
        {
            get { return m_valueList; }
            set { m_valueList = value; refreshAllInstances(); }
        }

        public string Text
        {
            get { return m_sText; }
            set { m_sText = value ?? ""; refreshAllInstances(); }
        }

        protected override ToolStripItem createItemCore(bool bOnToolbar)
        {
            ToolStripComboBox cb = new ToolStripComboBox();
            cb.DropDownStyle = ComboBoxStyle.DropDownList;
            cb.SelectedIndexChanged += delegate
            {
                if (cb.SelectedItem != null && cb.SelectedItem.ToString() != m_sText)
                {
                    m_sText = cb.SelectedItem.ToString();
                    if (ToolbarsManager != null) ToolbarsManager.raiseToolClick(this);
                }
            };
            cb.DropDownClosed += delegate { if (ToolbarsManager != null) ToolbarsManager.raiseAfterToolCloseup(new ToolDropdownEventArgs(this)); };
            return cb;
        }

        internal override void updateItem(ToolStripItem item)
        {
            item.Enabled = SharedProps.Enabled;
            item.Visible = VisibleResolved;
            ToolStripComboBox cb = item as ToolStripComboBox;
            if (cb == null) return;
            cb.Items.Clear();
            if (m_valueList != null) foreach (ValueListItem vi in m_valueList.ValueListItems) cb.Items.Add(vi.DisplayText);
            int i = cb.Items.IndexOf(m_sText);
            if (i >= 0) cb.SelectedIndex = i;
        }
    }

    #endregion

    #region Collections

    /// <summary>
    /// Tools of the manager (root tools), of a toolbar or of a popup menu (instances).
    /// </summary>
    public class ToolsCollection : IEnumerable
    {
        private readonly List<ToolBase> m_list = new List<ToolBase>();
        private readonly UltraToolbarsManager m_manager;
        private readonly UltraToolbar m_toolbar;
        private readonly PopupMenuTool m_popup;

        internal ToolsCollection(UltraToolbarsManager manager) { m_manager = manager; }
        internal ToolsCollection(UltraToolbar toolbar) { m_toolbar = toolbar; }
        internal ToolsCollection(PopupMenuTool popup) { m_popup = popup; }

        internal UltraToolbar Toolbar { get { return m_toolbar; } }
        private UltraToolbarsManager Manager
        {
            get { return m_manager ?? (m_toolbar != null ? m_toolbar.ToolbarsManager : m_popup.ToolbarsManager); }
        }

        public int Count { get { return m_list.Count; } }
        public ToolBase this[int index] { get { return m_list[index]; } }

        /// <summary>The tool with the key; throws for an unknown key.</summary>
        public ToolBase this[string key]
        {
            get
            {
                ToolBase t = find(key);
                if (t == null) throw new KeyNotFoundException("No tool with key '" + key + "'.");
                return t;
            }
        }

        public bool Exists(string key) { return find(key) != null; }

        private ToolBase find(string key)
        {
            foreach (ToolBase t in m_list) if (t.Key == key) return t;
            return null;
        }

        /// <summary>Adds a root tool to the manager.</summary>
        public ToolBase Add(ToolBase tool)
        {
            if (m_manager == null) throw new NotSupportedException("Only the manager's Tools take tool objects; use AddTool.");
            if (Exists(tool.Key)) throw new ArgumentException("A tool with key '" + tool.Key + "' already exists.");
            tool.setManager(m_manager);
            m_list.Add(tool);
            return tool;
        }

        public void AddRange(ToolBase[] tools) { foreach (ToolBase t in tools) Add(t); }

        /// <summary>Adds an instance of the manager's tool with the key.</summary>
        public ToolBase AddTool(string key)
        {
            UltraToolbarsManager m = Manager;
            if (m == null) throw new InvalidOperationException("The container has no toolbars manager.");
            ToolBase inst = m.Tools[key].createInstance(this);
            m_list.Add(inst);
            changed();
            return inst;
        }

        public void AddToolRange(string[] keys)
        {
            foreach (string k in keys) AddTool(k);
        }

        /// <summary>Removes a tool; removing a root tool also removes its instances everywhere.</summary>
        public void Remove(ToolBase tool)
        {
            if (!m_list.Remove(tool)) return;
            if (m_manager != null)
            {
                foreach (ToolBase inst in tool.Instances) if (inst.Owner != null) inst.Owner.Remove(inst);
                tool.clearItems();
                tool.setManager(null);
            }
            else
            {
                tool.detachInstance();
                changed();
            }
        }

        public void Clear()
        {
            foreach (ToolBase t in m_list.ToArray()) Remove(t);
        }

        public IEnumerator GetEnumerator() { return m_list.ToArray().GetEnumerator(); }

        internal void changed()
        {
            if (m_toolbar != null) m_toolbar.invalidate();
        }
    }

    /// <summary>Toolbars of a manager.</summary>
    public class ToolbarsCollection : IEnumerable
    {
        private readonly UltraToolbarsManager m_manager;
        private readonly List<UltraToolbar> m_list = new List<UltraToolbar>();
        internal ToolbarsCollection(UltraToolbarsManager m) { m_manager = m; }

        public UltraToolbar this[int index] { get { return m_list[index]; } }
        public UltraToolbar this[string key]
        {
            get
            {
                foreach (UltraToolbar t in m_list) if (t.Key == key) return t;
                throw new KeyNotFoundException("No toolbar with key '" + key + "'.");
            }
        }

        public UltraToolbar Add(UltraToolbar tb)
        {
            tb.ToolbarsManager = m_manager;
            m_list.Add(tb);
            m_manager.layoutStrips();
            return tb;
        }
        public void AddRange(UltraToolbar[] tbs) { foreach (UltraToolbar t in tbs) Add(t); }
        public IEnumerator GetEnumerator() { return m_list.GetEnumerator(); }
    }

    /// <summary>Option sets of a manager (stored).</summary>
    public class OptionSetsCollection : IEnumerable
    {
        private readonly List<OptionSet> m_list = new List<OptionSet>();
        /// <summary>
        /// Option sets are only stored in this stub. Nothing ties state buttons to them, and
        /// AllowAllUp has no effect. In the library, the state buttons of an option set act as a
        /// radio group.
        /// </summary>
        public OptionSet Add(OptionSet set) { m_list.Add(set); return set; }
        public IEnumerator GetEnumerator() { return m_list.GetEnumerator(); }
    }

    /// <summary>Group of state buttons (stored).</summary>
    public class OptionSet
    {
        public OptionSet(string key) { Key = key; }
        public string Key { get; private set; }
        public bool AllowAllUp { get; set; }
    }

    #endregion

    #region Toolbars

    /// <summary>Look settings of one toolbar (stored).</summary>
    public class ToolbarSettings
    {
        public DefaultableBoolean FillEntireRow { get; set; }
        public GrabHandleStyle GrabHandleStyle { get; set; }
        public ToolDisplayStyle ToolDisplayStyle { get; set; }
    }

    /// <summary>Settings of all toolbars of a manager (stored).</summary>
    public class ToolbarSettingsBase
    {
        public DefaultableBoolean AllowCustomize { get; set; }
        public DefaultableBoolean AllowHiding { get; set; }
        public DefaultableBoolean AllowDockLeft { get; set; }
        public DefaultableBoolean AllowDockRight { get; set; }
        public TextPlacement CaptionPlacement { get; set; }
        public ToolDisplayStyle ToolDisplayStyle { get; set; }
    }

    /// <summary>A menu bar or toolbar; shown as a MenuStrip or ToolStrip.</summary>
    public class UltraToolbar
    {
        private readonly string m_sKey;
        private readonly ToolsCollection m_tools;
        private readonly ToolbarSettings m_settings = new ToolbarSettings();
        private bool m_bVisible = true;
        private ToolStrip m_strip;
        private bool m_bDirty = true;

        public UltraToolbar(string key)
        {
            m_sKey = key;
            m_tools = new ToolsCollection(this);
        }

        public string Key { get { return m_sKey; } }
        public string Text { get; set; }
        public ToolsCollection Tools { get { return m_tools; } }
        public UltraToolbarsManager ToolbarsManager { get; internal set; }
        public ToolbarSettings Settings { get { return m_settings; } }
        public bool IsMainMenuBar { get; set; }
        /// <summary>
        /// DockedColumn is never read in this stub. DockedRow only orders the strips inside one
        /// area, with row 0 at the top. The library places docked toolbars by both row and column.
        /// </summary>
        public int DockedColumn { get; set; }
        public int DockedRow { get; set; }
        public bool ShowInToolbarList { get; set; }

        public bool Visible
        {
            get { return m_bVisible; }
            set { m_bVisible = value; if (m_strip != null) m_strip.Visible = value; }
        }

        /// <summary>The strip showing this toolbar (created on first use).</summary>
        internal ToolStrip Strip
        {
            get
            {
                if (m_strip == null)
                {
                    m_strip = IsMainMenuBar ? new MenuStrip() : new ToolStrip();
                    m_strip.Dock = DockStyle.Top;
                    m_strip.Visible = m_bVisible;
                    if (!IsMainMenuBar) m_strip.ImageScalingSize = new Size(24, 24);
                    m_strip.Text = Text;
                }
                if (m_bDirty) rebuild();
                return m_strip;
            }
        }

        internal void invalidate()
        {
            m_bDirty = true;
            if (m_strip != null && (ToolbarsManager == null || !ToolbarsManager.IsUpdating)) rebuild();
        }

        /// <summary>Rebuilds the shown items only if a change marked them stale.</summary>
        internal void rebuildIfDirty()
        {
            if (m_bDirty && m_strip != null) rebuild();
        }

        private void rebuild()
        {
            m_bDirty = false;
            if (m_strip == null) return;
            m_strip.SuspendLayout();
            foreach (ToolStripItem old in new ArrayList(m_strip.Items))
            {
                ToolBase t = old.Tag as ToolBase;
                if (t != null) t.forgetItem(old);
                old.Dispose();
            }
            m_strip.Items.Clear();
            bool bAny = false;
            foreach (ToolBase t in m_tools)
            {
                if (t.InstanceProps.IsFirstInGroup && bAny) m_strip.Items.Add(new ToolStripSeparator());
                m_strip.Items.Add(t.createItem(!IsMainMenuBar));
                bAny = true;
            }
            m_strip.ResumeLayout();
        }
    }

    /// <summary>Area of a form edge where toolbars are shown.</summary>
    public class UltraToolbarsDockArea : Panel
    {
        private DockedPosition m_ePosition = DockedPosition.Top;
        private UltraToolbarsManager m_manager;

        public UltraToolbarsDockArea()
        {
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Dock = DockStyle.Top;
        }

        public DockedPosition DockedPosition
        {
            get { return m_ePosition; }
            set
            {
                m_ePosition = value;
                Dock = value == DockedPosition.Left ? DockStyle.Left : value == DockedPosition.Right ? DockStyle.Right :
                    value == DockedPosition.Bottom ? DockStyle.Bottom : DockStyle.Top;
            }
        }

        public UltraToolbarsManager ToolbarsManager
        {
            get { return m_manager; }
            set
            {
                m_manager = value;
                if (value != null) value.registerDockArea(this);
            }
        }

        protected override void OnDockChanged(EventArgs e)
        {
            base.OnDockChanged(e);
            DockStyle want = m_ePosition == DockedPosition.Left ? DockStyle.Left : m_ePosition == DockedPosition.Right ? DockStyle.Right :
                m_ePosition == DockedPosition.Bottom ? DockStyle.Bottom : DockStyle.Top;
            if (Dock != want) Dock = want;
        }
    }

    #endregion

    #region Manager

    /// <summary>
    /// Owns the tools and toolbars of a form, shows them, and raises ToolClick and the drop-down
    /// events. Shortcuts of visible, enabled tools work from anywhere in the form.
    /// </summary>
    public class UltraToolbarsManager : Component, ISupportInitialize
    {
        private readonly ToolsCollection m_tools;
        private readonly ToolbarsCollection m_toolbars;
        private readonly OptionSetsCollection m_optionSets = new OptionSetsCollection();
        private readonly ToolbarSettingsBase m_toolbarSettings = new ToolbarSettingsBase();
        private Control m_container;
        private UltraToolbarsDockArea m_topArea;
        private int m_iUpdateLevel;
        private bool m_bInitializing;

        public event ToolClickEventHandler ToolClick;
        public event BeforeToolDropdownEventHandler BeforeToolDropdown;
        public event ToolDropdownEventHandler AfterToolCloseup;
        /// <summary>
        /// This event and BeforeToolbarListDropdown are never raised in this stub, because it has
        /// no customize dialog and no toolbar list. The library raises them before showing those.
        /// </summary>
        public event BeforeDisplayCustomizeDialogEventHandler BeforeDisplayCustomizeDialog;
        public event BeforeToolbarListDropdownEventHandler BeforeToolbarListDropdown;

        public UltraToolbarsManager()
        {
            m_tools = new ToolsCollection(this);
            m_toolbars = new ToolbarsCollection(this);
        }

        public UltraToolbarsManager(IContainer container) : this()
        {
            if (container != null) container.Add(this);
        }

        public ToolsCollection Tools { get { return m_tools; } }
        public ToolbarsCollection Toolbars { get { return m_toolbars; } }
        public OptionSetsCollection OptionSets { get { return m_optionSets; } }
        public ToolbarSettingsBase ToolbarSettings { get { return m_toolbarSettings; } }
        public bool AlwaysShowFullMenus { get; set; }
        public int ShowFullMenusDelay { get; set; }
        public bool ShowQuickCustomizeButton { get; set; }
        /// <summary>
        /// Style, AlwaysShowFullMenus, ShowFullMenusDelay and ShowQuickCustomizeButton are only
        /// stored here and change nothing on screen. The library uses them to set how its toolbars
        /// and menus are drawn and behave.
        /// </summary>
        public ToolbarStyle Style { get; set; }
        public bool UseLargeImagesOnToolbar { get; set; }

        /// <summary>Form (or container) the toolbars are shown in.</summary>
        public Control DockWithinContainer
        {
            get { return m_container; }
            set
            {
                if (m_container is Form) ((Form)m_container).KeyDown -= onContainerKeyDown;
                m_container = value;
                Form f = value as Form;
                if (f != null)
                {
                    f.KeyPreview = true;
                    f.KeyDown += onContainerKeyDown;
                }
                layoutStrips();
            }
        }

        internal bool IsUpdating { get { return m_iUpdateLevel > 0 || m_bInitializing; } }

        void ISupportInitialize.BeginInit() { m_bInitializing = true; }
        void ISupportInitialize.EndInit()
        {
            m_bInitializing = false;
            layoutStrips();
        }

        public void BeginUpdate() { m_iUpdateLevel++; }

        public void EndUpdate()
        {
            if (m_iUpdateLevel > 0) m_iUpdateLevel--;
            if (m_iUpdateLevel == 0) foreach (UltraToolbar tb in m_toolbars) tb.rebuildIfDirty();
        }

        internal void registerDockArea(UltraToolbarsDockArea area)
        {
            // Only a Top dock area becomes the host, and every toolbar strip goes there or into
            // the container. Dock areas at the other edges get no strips, unlike the library,
            // which docks toolbars at any edge or lets them float.
            if (area.DockedPosition == DockedPosition.Top) m_topArea = area;
            layoutStrips();
        }

        /// <summary>Puts the toolbar strips into the top dock area (or the container).</summary>
        internal void layoutStrips()
        {
            if (m_bInitializing) return;
            Control host = (Control)m_topArea ?? m_container;
            if (host == null) return;
            List<UltraToolbar> ordered = new List<UltraToolbar>();
            foreach (UltraToolbar tb in m_toolbars) ordered.Add(tb);
            ordered.Sort((a, b) => b.DockedRow.CompareTo(a.DockedRow));
            host.SuspendLayout();
            foreach (UltraToolbar tb in ordered)
            {
                ToolStrip s = tb.Strip;
                if (s.Parent != host) host.Controls.Add(s);
                s.SendToBack();
                MenuStrip ms = s as MenuStrip;
                Form f = m_container as Form;
                if (ms != null && f != null) f.MainMenuStrip = ms;
            }
            host.ResumeLayout();
        }

        private void onContainerKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.None || e.Handled) return;
            foreach (ToolBase t in m_tools)
            {
                if (t.SharedProps.Shortcut != Shortcut.None && (Keys)t.SharedProps.Shortcut == e.KeyData
                    && t.SharedProps.Enabled && t.SharedProps.Visible && !(t is PopupMenuTool))
                {
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                    raiseToolClick(t);
                    return;
                }
            }
        }

        internal void raiseToolClick(ToolBase tool)
        {
            if (ToolClick != null) ToolClick(this, new ToolClickEventArgs(tool, null));
        }

        internal void raiseBeforeToolDropdown(BeforeToolDropdownEventArgs e)
        {
            if (BeforeToolDropdown != null) BeforeToolDropdown(this, e);
        }

        internal void raiseAfterToolCloseup(ToolDropdownEventArgs e)
        {
            if (AfterToolCloseup != null) AfterToolCloseup(this, e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && m_container is Form) ((Form)m_container).KeyDown -= onContainerKeyDown;
            base.Dispose(disposing);
        }
    }

    #endregion
}
