// Stand-in for the Infragistics.Win part of the Infragistics WinForms control library, written
// from this program's calls: appearances, value lists, UI elements and the shared enums.
using System;
using System.Collections;
using System.Drawing;

namespace Infragistics.Win
{
    #region Enums

    /// <summary>Boolean with a "not set" state.</summary>
    public enum DefaultableBoolean { Default = 0, True = 1, False = 2 }

    /// <summary>Horizontal alignment.</summary>
    public enum HAlign { Default = 0, Left = 1, Center = 2, Right = 3 }

    /// <summary>Vertical alignment.</summary>
    public enum VAlign { Default = 0, Top = 1, Middle = 2, Bottom = 3 }

    /// <summary>Background gradient kind (stored only).</summary>
    public enum GradientStyle { Default = 0, None = 1, Vertical = 2, Horizontal = 3, BackwardDiagonal = 4, ForwardDiagonal = 5 }

    /// <summary>What a gradient is stretched over (stored only).</summary>
    public enum GradientAlignment { Default = 0, Element = 1, Client = 2, Container = 3, Form = 4 }

    /// <summary>Alpha blending mode (stored only).</summary>
    public enum Alpha { Default = 0, UseAlphaLevel = 1, Opaque = 2, Transparent = 3 }

    /// <summary>Border style of an element.</summary>
    public enum UIElementBorderStyle { Default = 0, None = 1, Dotted = 2, Dashed = 3, Solid = 4, Inset = 5, Raised = 6, InsetSoft = 7, RaisedSoft = 8, Etched = 9, Rounded1 = 10 }

    /// <summary>Button look.</summary>
    public enum UIElementButtonStyle { Default = 0, Button = 1, Button3D = 2, Flat = 3, Borderless = 4, PopupBorderless = 5, Office2003ToolbarButton = 6 }

    /// <summary>Text trimming (stored only).</summary>
    public enum TextTrimming { Default = 0, None = 1, Character = 2, Word = 3, EllipsisCharacter = 4, EllipsisWord = 5, EllipsisPath = 6 }

    /// <summary>Placement of a caption (stored only).</summary>
    public enum TextPlacement { Default = 0, LeftOfImage = 1, BelowImage = 2, RightOfImage = 3, AboveImage = 4 }

    /// <summary>When an editor shows its buttons (stored only).</summary>
    public enum ButtonDisplayStyle { Always = 0, OnMouseEnter = 1, OnMouseEnterOrFocus = 2, OnFocus = 3, Never = 4 }

    #endregion

    #region Appearance

    /// <summary>
    /// Font settings of an appearance. Changing a value raises the owning appearance's Changed.
    /// </summary>
    public class FontData
    {
        private DefaultableBoolean m_eUnderline = DefaultableBoolean.Default;
        private DefaultableBoolean m_eBold = DefaultableBoolean.Default;
        private float m_fSizeInPoints = 0f;
        internal event EventHandler Changed;

        /// <summary>Underlined text.</summary>
        public DefaultableBoolean Underline
        {
            get { return m_eUnderline; }
            set { m_eUnderline = value; raise(); }
        }

        /// <summary>Bold text.</summary>
        public DefaultableBoolean Bold
        {
            get { return m_eBold; }
            set { m_eBold = value; raise(); }
        }

        /// <summary>Font size; 0 = inherited.</summary>
        public float SizeInPoints
        {
            get { return m_fSizeInPoints; }
            set { m_fSizeInPoints = value; raise(); }
        }

        /// <summary>Font from baseFont with these settings applied; null if nothing is set.</summary>
        internal Font apply(Font baseFont)
        {
            if (baseFont == null || (m_eUnderline == DefaultableBoolean.Default && m_eBold == DefaultableBoolean.Default && m_fSizeInPoints <= 0f))
            {
                return null;
            }
            FontStyle style = baseFont.Style;
            if (m_eUnderline == DefaultableBoolean.True) style |= FontStyle.Underline;
            if (m_eUnderline == DefaultableBoolean.False) style &= ~FontStyle.Underline;
            if (m_eBold == DefaultableBoolean.True) style |= FontStyle.Bold;
            if (m_eBold == DefaultableBoolean.False) style &= ~FontStyle.Bold;
            float fSize = m_fSizeInPoints > 0f ? m_fSizeInPoints : baseFont.SizeInPoints;
            return new Font(baseFont.FontFamily, fSize, style);
        }

        private void raise()
        {
            if (Changed != null) Changed(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Set of look properties (colours, image, alignment, font). Owners listen to Changed and copy
    /// what they can show onto their WinForms control.
    /// </summary>
    public abstract class AppearanceBase
    {
        private Color m_clrBack = Color.Empty;
        private Color m_clrBack2 = Color.Empty;
        private Color m_clrFore = Color.Empty;
        private Color m_clrBorder = Color.Empty;
        private object m_oImage = null;
        private HAlign m_eTextHAlign = HAlign.Default;
        private VAlign m_eTextVAlign = VAlign.Default;
        private HAlign m_eImageHAlign = HAlign.Default;
        private Alpha m_eForegroundAlpha = Alpha.Default;
        private short m_nAlphaLevel = 0;
        private FontData m_fontData = null;

        /// <summary>Raised whenever a property changes.</summary>
        public event EventHandler Changed;

        public Color BackColor { get { return m_clrBack; } set { m_clrBack = value; OnChanged(); } }
        public Color BackColor2 { get { return m_clrBack2; } set { m_clrBack2 = value; OnChanged(); } }
        public GradientStyle BackGradientStyle { get; set; }
        public GradientAlignment BackGradientAlignment { get; set; }
        public Color ForeColor { get { return m_clrFore; } set { m_clrFore = value; OnChanged(); } }
        public Color BorderColor { get { return m_clrBorder; } set { m_clrBorder = value; OnChanged(); } }
        public Alpha BorderAlpha { get; set; }
        /// <summary>An Image, or whatever a resource held.</summary>
        public object Image { get { return m_oImage; } set { m_oImage = value; OnChanged(); } }
        public HAlign ImageHAlign { get { return m_eImageHAlign; } set { m_eImageHAlign = value; OnChanged(); } }
        public HAlign TextHAlign { get { return m_eTextHAlign; } set { m_eTextHAlign = value; OnChanged(); } }
        public VAlign TextVAlign { get { return m_eTextVAlign; } set { m_eTextVAlign = value; OnChanged(); } }
        public TextTrimming TextTrimming { get; set; }
        public Alpha ForegroundAlpha { get { return m_eForegroundAlpha; } set { m_eForegroundAlpha = value; OnChanged(); } }
        public short AlphaLevel { get { return m_nAlphaLevel; } set { m_nAlphaLevel = value; OnChanged(); } }

        /// <summary>Font settings.</summary>
        public FontData FontData
        {
            get
            {
                if (m_fontData == null)
                {
                    m_fontData = new FontData();
                    m_fontData.Changed += delegate { OnChanged(); };
                }
                return m_fontData;
            }
        }

        internal bool HasFontData { get { return m_fontData != null; } }

        public void ResetAlphaLevel() { AlphaLevel = 0; }
        public void ResetForegroundAlpha() { ForegroundAlpha = Alpha.Default; }

        /// <summary>The image as System.Drawing.Image, or null.</summary>
        internal Image ImageValue { get { return m_oImage as Image; } }

        /// <summary>Content alignment from TextHAlign/TextVAlign; fallback when both are Default.</summary>
        internal ContentAlignment getTextAlign(ContentAlignment fallback)
        {
            if (m_eTextHAlign == HAlign.Default && m_eTextVAlign == VAlign.Default) return fallback;
            int iCol = m_eTextHAlign == HAlign.Center ? 1 : (m_eTextHAlign == HAlign.Right ? 2 : 0);
            int iRow = m_eTextVAlign == VAlign.Top ? 0 : (m_eTextVAlign == VAlign.Bottom ? 2 : 1);
            return (ContentAlignment)(1 << (iRow * 4 + iCol));
        }

        protected virtual void OnChanged()
        {
            if (Changed != null) Changed(this, EventArgs.Empty);
        }

        /// <summary>Puts value into field and moves the owner's Changed handler from the old appearance to it.</summary>
        internal static void swap(ref AppearanceBase field, AppearanceBase value, EventHandler onChanged)
        {
            if (field != null) field.Changed -= onChanged;
            field = value;
            if (field != null) field.Changed += onChanged;
        }
    }

    /// <summary>A free-standing appearance, as the designers create them.</summary>
    public class Appearance : AppearanceBase
    {
        public Appearance() { }
    }

    #endregion

    #region Value lists

    /// <summary>One data value with its display text.</summary>
    public class ValueListItem
    {
        public ValueListItem(object dataValue, string displayText)
        {
            DataValue = dataValue;
            DisplayText = displayText;
        }
        public object DataValue { get; set; }
        public string DisplayText { get; set; }
        public override string ToString() { return DisplayText; }
    }

    /// <summary>Ordered items of a ValueList.</summary>
    public class ValueListItemsCollection : IEnumerable
    {
        private readonly ArrayList m_alItems = new ArrayList();

        /// <summary>Adds a value shown as itself.</summary>
        public ValueListItem Add(object dataValue)
        {
            return Add(dataValue, dataValue == null ? "" : dataValue.ToString());
        }

        /// <summary>Adds a value with the text shown for it.</summary>
        public ValueListItem Add(object dataValue, string displayText)
        {
            ValueListItem item = new ValueListItem(dataValue, displayText);
            m_alItems.Add(item);
            return item;
        }

        public IEnumerator GetEnumerator() { return m_alItems.GetEnumerator(); }
    }

    /// <summary>
    /// Keyed list of (data value, display text) pairs; a grid column with a value list shows the
    /// text of the cell's value.
    /// </summary>
    public class ValueList
    {
        private readonly ValueListItemsCollection m_items = new ValueListItemsCollection();

        public ValueList() { Key = ""; }
        public string Key { get; set; }
        public ValueListItemsCollection ValueListItems { get { return m_items; } }

        /// <summary>
        /// Display text for a data value; null when no item matches. Numbers of different types
        /// (int, short, long, enum) are compared by value.
        /// </summary>
        public string GetText(object dataValue)
        {
            foreach (ValueListItem item in m_items)
            {
                if (valuesEqual(item.DataValue, dataValue)) return item.DisplayText;
            }
            return null;
        }

        private static bool valuesEqual(object a, object b)
        {
            if (a == null || b == null || a is DBNull || b is DBNull) return false;
            if (a.Equals(b)) return true;
            try
            {
                if ((a is IConvertible) && (b is IConvertible) && !(a is string) && !(b is string))
                {
                    return Convert.ToInt64(a) == Convert.ToInt64(b);
                }
            }
            catch { }
            return a.ToString() == b.ToString();
        }

        public override string ToString() { return Key; }
    }

    /// <summary>Value lists of a grid layout, by key.</summary>
    public class ValueListsCollection : IEnumerable
    {
        private readonly ArrayList m_alLists = new ArrayList();

        public ValueList Add(ValueList valueList)
        {
            m_alLists.Add(valueList);
            return valueList;
        }
        public ValueList Add(string key)
        {
            ValueList vl = new ValueList();
            vl.Key = key;
            return Add(vl);
        }
        public void Clear() { m_alLists.Clear(); }
        public bool Exists(string key) { return this[key] != null; }
        public ValueList this[int index] { get { return (ValueList)m_alLists[index]; } }

        /// <summary>The list with this key, or null.</summary>
        public ValueList this[string key]
        {
            get
            {
                foreach (ValueList vl in m_alLists)
                {
                    if (vl.Key == key) return vl;
                }
                return null;
            }
        }
        public IEnumerator GetEnumerator() { return m_alLists.GetEnumerator(); }
    }

    #endregion

    #region UI elements

    /// <summary>
    /// A rectangle of a control's surface (hit-test tree). The grid keeps one element per row and
    /// per cell, so the same instance comes back for the same place.
    /// </summary>
    public class UIElement
    {
        private readonly UIElement m_parent;
        private readonly System.Windows.Forms.Control m_control;

        protected UIElement(UIElement parent, System.Windows.Forms.Control control)
        {
            m_parent = parent;
            m_control = control;
        }

        /// <summary>Containing element, or null at the top.</summary>
        public UIElement Parent { get { return m_parent; } }

        /// <summary>Area in control client coordinates.</summary>
        public virtual Rectangle Rect { get { return m_control == null ? Rectangle.Empty : m_control.ClientRectangle; } }

        /// <summary>Repaints the element's area.</summary>
        public virtual void Invalidate(bool recursive)
        {
            if (m_control != null && !m_control.IsDisposed) m_control.Invalidate(Rect);
        }

        /// <summary>This element or the nearest parent of the given type.</summary>
        public UIElement GetAncestor(Type type)
        {
            for (UIElement e = this; e != null; e = e.Parent)
            {
                if (type.IsInstanceOfType(e)) return e;
            }
            return null;
        }

        /// <summary>Innermost element at a point in client coordinates.</summary>
        public virtual UIElement ElementFromPoint(Point point)
        {
            return Rect.Contains(point) ? this : null;
        }
    }

    /// <summary>Arguments naming an element.</summary>
    public class UIElementEventArgs : EventArgs
    {
        public UIElementEventArgs(UIElement element) { Element = element; }
        public UIElement Element { get; private set; }
    }

    public delegate void UIElementEventHandler(object sender, UIElementEventArgs e);

    #endregion
}

namespace Infragistics.Win.UltraWinMaskedEdit
{
    /// <summary>Tab key behaviour of a masked editor (stored only).</summary>
    public enum MaskedEditTabNavigation { NextControl = 0, NextSection = 1, Field = 2 }
}
