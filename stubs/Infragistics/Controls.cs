// Stand-in for the smaller controls of the Infragistics WinForms control library, written from
// this program's calls: status bar (UltraWinStatusBar), tab control (UltraWinTabControl), label
// and button (Misc) and the numeric editor (UltraWinEditors), on plain WinForms controls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinStatusBar
{
    /// <summary>Kind of a status bar panel (text panels only are used).</summary>
    public enum PanelStyle { Text = 0, AutoStatusText = 1, Button = 2, StateButton = 3, Control = 4, Date = 5, Time = 6, Progress = 7, MDIList = 8, KeyState = 9, Marquee = 10, Default = 11 }

    /// <summary>How a panel takes its width.</summary>
    public enum PanelSizingMode { Fixed = 0, Automatic = 1, Spring = 2, Adjustable = 3 }

    /// <summary>A text panel of the status bar.</summary>
    public class UltraStatusPanel
    {
        private readonly ToolStripStatusLabel m_label = new ToolStripStatusLabel();
        private PanelSizingMode m_eSizing = PanelSizingMode.Fixed;

        /// <summary>
        /// Every PanelStyle becomes the same plain text label here, so a Date, Time, Progress or
        /// other non-text panel shows only its Text. Infragistics instead draws such a panel as its
        /// own kind, for example the current date or time.
        /// </summary>
        internal UltraStatusPanel(PanelStyle style)
        {
            Style = style;
            m_label.TextAlign = ContentAlignment.MiddleLeft;
            m_label.BorderSides = ToolStripStatusLabelBorderSides.All;
            m_label.BorderStyle = Border3DStyle.SunkenOuter;
        }

        internal ToolStripStatusLabel Label { get { return m_label; } }
        public PanelStyle Style { get; private set; }
        public string Key { get; set; }
        public string Text { get { return m_label.Text; } set { m_label.Text = value; } }
        public bool Visible { get { return m_label.Visible; } set { m_label.Visible = value; } }

        public PanelSizingMode SizingMode
        {
            get { return m_eSizing; }
            set
            {
                m_eSizing = value;
                m_label.Spring = value == PanelSizingMode.Spring;
                m_label.AutoSize = value != PanelSizingMode.Fixed;
            }
        }
    }

    /// <summary>Panels of a status bar.</summary>
    public class PanelsCollection : IEnumerable
    {
        private readonly UltraStatusBar m_bar;
        private readonly List<UltraStatusPanel> m_list = new List<UltraStatusPanel>();
        internal PanelsCollection(UltraStatusBar bar) { m_bar = bar; }

        public UltraStatusPanel Add(PanelStyle style)
        {
            UltraStatusPanel p = new UltraStatusPanel(style);
            m_list.Add(p);
            m_bar.Items.Add(p.Label);
            return p;
        }

        public UltraStatusPanel Add(string key, PanelStyle style)
        {
            UltraStatusPanel p = Add(style);
            p.Key = key;
            return p;
        }

        public IEnumerator GetEnumerator() { return m_list.GetEnumerator(); }
    }

    /// <summary>Status bar with text panels (a StatusStrip).</summary>
    public class UltraStatusBar : StatusStrip
    {
        private readonly PanelsCollection m_panels;
        public UltraStatusBar()
        {
            m_panels = new PanelsCollection(this);
            Dock = DockStyle.Bottom;
        }
        public PanelsCollection Panels { get { return m_panels; } }
    }
}

namespace Infragistics.Win.UltraWinTabControl
{
    /// <summary>Look of the tab control.</summary>
    public enum UltraTabControlStyle { Default = 0, Flat = 1, Wizard = 2, Excel = 3, PropertyPage = 4, VisualStudio = 5, VisualStudio2002Dockable = 6 }

    /// <summary>One tab: key, caption and the page it shows.</summary>
    public class UltraTab
    {
        private UltraTabPageControl m_page;
        private bool m_bVisible = true;
        private string m_sText = "";
        private AppearanceBase m_appearance;

        public UltraTab() { Key = ""; }

        public string Key { get; set; }
        public string ToolTipText { get; set; }
        public string Text { get { return m_sText; } set { m_sText = value ?? ""; if (Control != null) Control.refreshHeaders(); } }

        /// <summary>Position in the tab control's Tabs, -1 if not in one.</summary>
        public int Index { get { return Control == null ? -1 : Control.Tabs.IndexOf(this); } }

        public UltraTabPageControl TabPage
        {
            get { return m_page; }
            set
            {
                m_page = value;
                if (value != null) value.Tab = this;
            }
        }

        /// <summary>Hidden tabs keep their place but are never shown; hiding the selected tab selects
        /// the next visible one, and showing a tab while none is selected selects it.</summary>
        public bool Visible
        {
            get { return m_bVisible; }
            set { m_bVisible = value; if (Control != null) Control.onTabsChanged(); }
        }

        public AppearanceBase Appearance
        {
            get
            {
                if (m_appearance == null)
                {
                    m_appearance = new Infragistics.Win.Appearance();
                    m_appearance.Changed += delegate { if (m_page != null && !m_appearance.BackColor.IsEmpty) m_page.BackColor = m_appearance.BackColor; };
                }
                return m_appearance;
            }
        }

        internal UltraTabControl Control { get; set; }
        public override string ToString() { return m_sText; }
    }

    /// <summary>Tabs of a tab control in order.</summary>
    public class UltraTabsCollection : IEnumerable
    {
        private readonly UltraTabControl m_ctrl;
        private readonly List<UltraTab> m_list = new List<UltraTab>();
        internal UltraTabsCollection(UltraTabControl ctrl) { m_ctrl = ctrl; }

        public int Count { get { return m_list.Count; } }
        public UltraTab this[int index] { get { return m_list[index]; } }
        public UltraTab this[string key]
        {
            get
            {
                foreach (UltraTab t in m_list) if (t.Key == key) return t;
                throw new ArgumentException("No tab with key '" + key + "'.");
            }
        }
        public int IndexOf(UltraTab tab) { return m_list.IndexOf(tab); }

        public UltraTab Add(UltraTab tab)
        {
            m_list.Add(tab);
            tab.Control = m_ctrl;
            m_ctrl.onTabsChanged();
            return tab;
        }
        public void AddRange(UltraTab[] tabs) { foreach (UltraTab t in tabs) Add(t); }

        public void Remove(UltraTab tab)
        {
            if (tab == null || !m_list.Remove(tab)) return;
            tab.Control = null;
            if (tab.TabPage != null) tab.TabPage.Visible = false;
            m_ctrl.onTabsChanged();
        }

        public IEnumerator GetEnumerator() { return m_list.GetEnumerator(); }
    }

    /// <summary>Controls shown on every page.</summary>
    public class SharedControlsCollection : IEnumerable
    {
        private readonly List<Control> m_list = new List<Control>();
        internal List<Control> List { get { return m_list; } }
        public void AddRange(Control[] cs) { m_list.AddRange(cs); }
        public IEnumerator GetEnumerator() { return m_list.GetEnumerator(); }
    }

    /// <summary>Page of one tab.</summary>
    public class UltraTabPageControl : Panel
    {
        public UltraTabPageControl() { }
        /// <summary>The tab showing this page.</summary>
        public UltraTab Tab { get; internal set; }
    }

    /// <summary>Holder of the controls shared by all pages.</summary>
    public class UltraTabSharedControlsPage : UltraTabPageControl
    {
        public UltraTabSharedControlsPage() { Visible = false; }
    }

    /// <summary>
    /// Page switcher: shows the selected tab's page; non-wizard styles show a header button per
    /// visible tab.
    /// </summary>
    public class UltraTabControl : Panel, ISupportInitialize
    {
        private readonly UltraTabsCollection m_tabs;
        private readonly SharedControlsCollection m_shared = new SharedControlsCollection();
        private UltraTabSharedControlsPage m_sharedPage;
        private UltraTab m_selected;
        private UltraTabControlStyle m_eStyle;
        private readonly ToolStrip m_header = new ToolStrip();
        private bool m_bInitializing;

        public UltraTabControl()
        {
            m_tabs = new UltraTabsCollection(this);
            m_header.Dock = DockStyle.Top;
            m_header.GripStyle = ToolStripGripStyle.Hidden;
            m_header.Visible = false;
            Controls.Add(m_header);
        }

        void ISupportInitialize.BeginInit() { m_bInitializing = true; }
        void ISupportInitialize.EndInit()
        {
            m_bInitializing = false;
            onTabsChanged();
        }

        public UltraTabsCollection Tabs { get { return m_tabs; } }
        public SharedControlsCollection SharedControls { get { return m_shared; } }

        public UltraTabSharedControlsPage SharedControlsPage
        {
            get { return m_sharedPage; }
            set { m_sharedPage = value; }
        }

        public UltraTabControlStyle Style
        {
            get { return m_eStyle; }
            set { m_eStyle = value; refreshHeaders(); }
        }

        /// <summary>The tab whose page is shown.</summary>
        public UltraTab SelectedTab
        {
            get { return m_selected; }
            set { select(value); }
        }

        /// <summary>The current tab (same as SelectedTab here).</summary>
        public UltraTab ActiveTab
        {
            get { return m_selected; }
            set { select(value); }
        }

        private void select(UltraTab tab)
        {
            if (tab != null && (tab.Control != this || !tab.Visible)) return;
            if (tab == m_selected) return;
            m_selected = tab;
            SuspendLayout();
            foreach (UltraTab t in m_tabs)
            {
                if (t.TabPage == null) continue;
                if (t == tab)
                {
                    t.TabPage.Dock = DockStyle.Fill;
                    t.TabPage.Visible = true;
                    t.TabPage.BringToFront();
                }
                else
                {
                    t.TabPage.Visible = false;
                }
            }
            if (tab != null && tab.TabPage != null) moveSharedControls(tab.TabPage);
            ResumeLayout();
            refreshHeaders();
        }

        private void moveSharedControls(UltraTabPageControl page)
        {
            List<Control> list = new List<Control>(m_shared.List);
            if (list.Count == 0 && m_sharedPage != null)
            {
                foreach (Control c in m_sharedPage.Controls) list.Add(c);
                m_shared.List.AddRange(list);
            }
            foreach (Control c in list)
            {
                if (c.Parent != page)
                {
                    c.Parent = page;
                    c.BringToFront();
                }
            }
        }

        internal void onTabsChanged()
        {
            if (m_bInitializing) return;
            if (m_selected == null || m_selected.Control != this || !m_selected.Visible)
            {
                m_selected = null;
                foreach (UltraTab t in m_tabs)
                {
                    if (t.Visible) { select(t); break; }
                }
            }
            foreach (UltraTab t in m_tabs)
            {
                if (t != m_selected && t.TabPage != null) t.TabPage.Visible = false;
            }
            refreshHeaders();
        }

        internal void refreshHeaders()
        {
            m_header.Items.Clear();
            // Only Wizard hides the header row. Every other Style gives the same plain ToolStrip
            // buttons here, unlike Infragistics, which draws each tab style with its own look.
            bool bShow = m_eStyle != UltraTabControlStyle.Wizard && m_tabs.Count > 0;
            m_header.Visible = bShow;
            if (!bShow) return;
            foreach (UltraTab t in m_tabs)
            {
                if (!t.Visible) continue;
                UltraTab tab = t;
                ToolStripButton b = new ToolStripButton(t.Text);
                b.Checked = t == m_selected;
                b.ToolTipText = t.ToolTipText;
                b.Click += delegate { SelectedTab = tab; };
                m_header.Items.Add(b);
            }
            m_header.SendToBack();
        }
    }
}

namespace Infragistics.Win.Misc
{
    /// <summary>Label whose look comes from an Appearance.</summary>
    public class UltraLabel : Label
    {
        private AppearanceBase m_appearance;
        private UIElementBorderStyle m_eOuter, m_eInner;

        public UltraLabel() { }

        public AppearanceBase Appearance
        {
            get
            {
                if (m_appearance == null) Appearance = new Infragistics.Win.Appearance();
                return m_appearance;
            }
            set
            {
                AppearanceBase.swap(ref m_appearance, value, onAppearanceChanged);
                applyAppearance();
            }
        }

        public UIElementBorderStyle BorderStyleOuter
        {
            get { return m_eOuter; }
            set { m_eOuter = value; applyBorder(); }
        }

        public UIElementBorderStyle BorderStyleInner
        {
            get { return m_eInner; }
            set { m_eInner = value; applyBorder(); }
        }

        private void applyBorder()
        {
            bool bBorder = (m_eOuter != UIElementBorderStyle.None && m_eOuter != UIElementBorderStyle.Default)
                || (m_eInner != UIElementBorderStyle.None && m_eInner != UIElementBorderStyle.Default);
            // Any outer or inner style other than None or Default gives one plain single-line
            // border here, and the two are never drawn apart. Infragistics instead draws each
            // UIElementBorderStyle with its own look.
            BorderStyle = bBorder ? System.Windows.Forms.BorderStyle.FixedSingle : System.Windows.Forms.BorderStyle.None;
        }

        private void onAppearanceChanged(object sender, EventArgs e) { applyAppearance(); }

        private void applyAppearance()
        {
            AppearanceBase a = m_appearance;
            if (a == null) return;
            if (!a.BackColor.IsEmpty) BackColor = a.BackColor;
            if (!a.ForeColor.IsEmpty) ForeColor = a.ForeColor;
            TextAlign = a.getTextAlign(TextAlign);
            if (a.ImageValue != null) Image = a.ImageValue;
        }
    }

    /// <summary>Button whose image comes from an Appearance.</summary>
    public class UltraButton : Button
    {
        private AppearanceBase m_appearance;
        private UIElementButtonStyle m_eStyle;

        public UltraButton() { }

        public AppearanceBase Appearance
        {
            get
            {
                if (m_appearance == null) Appearance = new Infragistics.Win.Appearance();
                return m_appearance;
            }
            set
            {
                AppearanceBase.swap(ref m_appearance, value, onAppearanceChanged);
                applyAppearance();
            }
        }

        public UIElementButtonStyle ButtonStyle
        {
            get { return m_eStyle; }
            set
            {
                m_eStyle = value;
                FlatStyle = value == UIElementButtonStyle.Flat || value == UIElementButtonStyle.Borderless ? FlatStyle.Flat : FlatStyle.Standard;
            }
        }

        /// <summary>
        /// HotTracking, ShowFocusRect and ShowOutline are only stored and change nothing in this
        /// stub. In Infragistics they change how the button is drawn.
        /// </summary>
        public bool HotTracking { get; set; }
        public bool ShowFocusRect { get; set; }
        public bool ShowOutline { get; set; }

        private void onAppearanceChanged(object sender, EventArgs e) { applyAppearance(); }

        private void applyAppearance()
        {
            AppearanceBase a = m_appearance;
            if (a == null) return;
            Image = a.ImageValue;
            if (!a.BackColor.IsEmpty) BackColor = a.BackColor;
            if (!a.ForeColor.IsEmpty) ForeColor = a.ForeColor;
            if (a.ImageHAlign == HAlign.Center) ImageAlign = ContentAlignment.MiddleCenter;
        }
    }
}

namespace Infragistics.Win.UltraWinEditors
{
    /// <summary>Numeric editor (a NumericUpDown) taking object values.</summary>
    public class UltraNumericEditor : NumericUpDown, ISupportInitialize
    {
        public UltraNumericEditor() { }

        void ISupportInitialize.BeginInit() { BeginInit(); }
        void ISupportInitialize.EndInit() { EndInit(); }

        /// <summary>The value as an int (set with any number).</summary>
        public new object Value
        {
            // Value always reads back as an int here, so any fraction is dropped. The Infragistics
            // editor instead returns the type chosen by its NumericType setting.
            get { return (int)base.Value; }
            set
            {
                decimal d = value == null || value is DBNull ? Minimum : Convert.ToDecimal(value);
                base.Value = Math.Max(Minimum, Math.Min(Maximum, d));
            }
        }

        public object MinValue
        {
            get { return (int)Minimum; }
            set { Minimum = Convert.ToDecimal(value); }
        }

        public object MaxValue
        {
            get { return (int)Maximum; }
            set { Maximum = Convert.ToDecimal(value); }
        }

        /// <summary>
        /// PromptChar, SpinButtonDisplayStyle and TabNavigation are only stored here. Unlike in
        /// Infragistics, they change neither the prompt, the spin buttons nor tabbing.
        /// </summary>
        public char PromptChar { get; set; }
        public ButtonDisplayStyle SpinButtonDisplayStyle { get; set; }
        public Infragistics.Win.UltraWinMaskedEdit.MaskedEditTabNavigation TabNavigation { get; set; }
    }
}
