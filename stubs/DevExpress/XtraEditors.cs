// Stand-in for DevExpress controls (DevExpress.XtraEditors and its Repository, Controls and Mask namespaces, XtraTab,
// XtraLayout): the editors 001_ZalreZo uses, each on the nearest System.Windows.Forms control. Not DevExpress code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public enum ImageLocation { Default, MiddleCenter }
    public enum LabelAutoSizeMode { Default, None }

    public class XtraForm : Form { }

    static class Look
    {
        // Appearance of Properties put on the control; called at EndInit and when a property changes.
        internal static void Apply(Control c, AppearanceObject a)
        {
            if (a.Options.UseBackColor) c.BackColor = a.BackColor;
            if (a.Options.UseForeColor) c.ForeColor = a.ForeColor;
            if (a.Options.UseFont && a.Font != null) c.Font = a.Font;
            var t = c as TextBox;
            if (t != null && a.Options.UseTextOptions)
                t.TextAlign = a.TextOptions.HAlignment == HorzAlignment.Center ? HorizontalAlignment.Center
                    : a.TextOptions.HAlignment == HorzAlignment.Far ? HorizontalAlignment.Right : HorizontalAlignment.Left;
        }

        internal static void Raise(RepositoryItemButtonEdit p, object sender, EditorButton b)
        {
            p.OnButtonClick(sender, new ButtonPressedEventArgs(b));
        }
    }

    public class TextEdit : TextBox
    {
        public TextEdit() { Properties = CreateProperties(); Properties.Changed = ApplyProperties; }

        internal virtual RepositoryItemTextEdit CreateProperties() { return new RepositoryItemTextEdit(); }
        public RepositoryItemTextEdit Properties { get; }
        public object EditValue { get { return Text; } set { Text = value == null ? "" : value.ToString(); } }

        internal virtual void ApplyProperties()
        {
            Look.Apply(this, Properties.Appearance);
            if (Properties.PasswordChar != '\0') PasswordChar = Properties.PasswordChar;
        }
    }

    public class MemoEdit : TextEdit
    {
        public MemoEdit() { Multiline = true; ScrollBars = ScrollBars.Vertical; }
        internal override RepositoryItemTextEdit CreateProperties() { return new RepositoryItemMemoEdit(); }
        public new RepositoryItemMemoEdit Properties { get { return (RepositoryItemMemoEdit)base.Properties; } }
    }

    /// <summary>A text box with the buttons of Properties.Buttons at its right; a click raises ButtonClick.</summary>
    public class ButtonEdit : TextEdit
    {
        readonly List<Button> shown = new List<Button>();

        internal override RepositoryItemTextEdit CreateProperties() { return new RepositoryItemButtonEdit(); }
        public new RepositoryItemButtonEdit Properties { get { return (RepositoryItemButtonEdit)base.Properties; } }
        public event ButtonPressedEventHandler ButtonClick
        {
            add { Properties.ButtonClick += value; }
            remove { Properties.ButtonClick -= value; }
        }

        internal override void ApplyProperties()
        {
            base.ApplyProperties();
            ReadOnly = Properties.TextEditStyle == TextEditStyles.DisableTextEditor;
            foreach (var b in shown) Controls.Remove(b);
            shown.Clear();
            for (int i = Properties.Buttons.Count - 1; i >= 0; i--)
            {
                EditorButton eb = Properties.Buttons[i];
                var b = new Button { Dock = DockStyle.Right, Width = 20, Image = eb.Image, Cursor = Cursors.Default, TabStop = false };
                b.Click += (s, e) => Look.Raise(Properties, this, eb);
                if (eb.Image == null) b.Paint += (s, e) => TextRenderer.DrawText(e.Graphics, eb.Kind == ButtonPredefines.Combo ? "▾" : "…", Font, b.ClientRectangle, ForeColor);
                shown.Add(b);
                Controls.Add(b);
            }
        }
    }

    /// <summary>Its button opens a ColorDialog; EditValue is the Color.</summary>
    public class ColorEdit : ButtonEdit
    {
        Color color;

        public ColorEdit()
        {
            base.Properties.ButtonClick += (s, e) =>
            {
                using (var d = new ColorDialog { Color = color })
                    if (d.ShowDialog(this) == DialogResult.OK) EditValue = d.Color;
            };
        }

        internal override RepositoryItemTextEdit CreateProperties() { return new RepositoryItemColorEdit { TextEditStyle = TextEditStyles.DisableTextEditor }; }
        public new RepositoryItemColorEdit Properties { get { return (RepositoryItemColorEdit)base.Properties; } }
        public new object EditValue
        {
            get { return color; }
            set
            {
                color = value is Color ? (Color)value : Color.Empty;
                Text = color.IsEmpty ? "" : color.IsNamedColor ? color.Name : string.Format("{0}, {1}, {2}", color.R, color.G, color.B);
                BackColor = color.IsEmpty ? SystemColors.Window : color;
                ForeColor = color.GetBrightness() < 0.5 && !color.IsEmpty ? Color.White : Color.Black;
            }
        }
    }

    public class ComboBoxEdit : ComboBox
    {
        public ComboBoxEdit()
        {
            Properties = CreateProperties();
            Properties.Items.List = Items;
            Properties.Changed = ApplyProperties;
        }

        internal virtual RepositoryItemComboBox CreateProperties() { return new RepositoryItemComboBox(); }
        public RepositoryItemComboBox Properties { get; }
        public object EditValue
        {
            get { return SelectedItem ?? Text; }
            set
            {
                string s = value == null ? "" : value.ToString();
                int i = FindStringExact(s);
                if (i >= 0) SelectedIndex = i; else Text = s;
            }
        }

        internal virtual void ApplyProperties()
        {
            object v = EditValue;
            DropDownStyle = Properties.TextEditStyle == TextEditStyles.DisableTextEditor ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
            if (Properties.DropDownRows > 0) MaxDropDownItems = Properties.DropDownRows;
            Look.Apply(this, Properties.Appearance);
            EditValue = v;
        }
    }

    /// <summary>A combo box of the installed font families; Text is the family name.</summary>
    public class FontEdit : ComboBoxEdit
    {
        public FontEdit()
        {
            foreach (FontFamily f in FontFamily.Families) Items.Add(f.Name);
        }

        internal override RepositoryItemComboBox CreateProperties() { return new RepositoryItemFontEdit(); }
        public new RepositoryItemFontEdit Properties { get { return (RepositoryItemFontEdit)base.Properties; } }
    }

    public class CheckEdit : CheckBox
    {
        public CheckEdit() { Properties = new RepositoryItemCheckEdit { Changed = ApplyProperties }; }

        public RepositoryItemCheckEdit Properties { get; }
        public object EditValue { get { return Checked; } set { Checked = value is bool && (bool)value; } }

        void ApplyProperties()
        {
            Text = Properties.Caption;
            bool user = Properties.CheckStyle == CheckStyles.UserDefined && Properties.Images != null;
            Appearance = user ? Appearance.Button : Appearance.Normal;
            FlatStyle = user ? FlatStyle.Flat : FlatStyle.Standard;
            FlatAppearance.BorderSize = user ? 0 : 1;
            FlatAppearance.CheckedBackColor = Color.Transparent;
            Image = user ? Properties.Images[Checked ? Properties.ImageIndexChecked : Properties.ImageIndexUnchecked] : null;
        }

        protected override void OnCheckedChanged(EventArgs e)
        {
            ApplyProperties();
            base.OnCheckedChanged(e);
        }
    }

    public class SpinEdit : NumericUpDown
    {
        public SpinEdit()
        {
            Minimum = -1000000000;
            Maximum = 1000000000;
            Properties = new RepositoryItemSpinEdit { Changed = ApplyProperties };
        }

        public RepositoryItemSpinEdit Properties { get; }
        public object EditValue
        {
            get { return Value; }
            set { Value = Math.Max(Minimum, Math.Min(Maximum, Convert.ToDecimal(value ?? 0m))); }
        }

        void ApplyProperties()
        {
            // As DevExpress: MinValue and MaxValue both 0 mean no limits.
            bool limits = Properties.MinValue != 0 || Properties.MaxValue != 0;
            Minimum = limits ? Properties.MinValue : -1000000000;
            Maximum = limits ? Properties.MaxValue : 1000000000;
            Look.Apply(this, Properties.Appearance);
        }
    }

    public class TrackBarControl : TrackBar
    {
        public TrackBarControl() { Properties = new RepositoryItemTrackBar { Changed = ApplyProperties }; }

        public RepositoryItemTrackBar Properties { get; }
        public event EventHandler EditValueChanged { add { ValueChanged += value; } remove { ValueChanged -= value; } }
        public object EditValue { get { return Value; } set { if (value != null) Value = Convert.ToInt32(value); } }
        public new int Value { get { return base.Value; } set { base.Value = Math.Max(Minimum, Math.Min(Maximum, value)); } }

        void ApplyProperties()
        {
            AutoSize = Properties.AutoSize;
            TickStyle = Properties.TickStyle;
            SetRange(Properties.Minimum, Math.Max(Properties.Minimum, Properties.Maximum));
        }
    }

    public class PictureEdit : PictureBox
    {
        public PictureEdit()
        {
            BorderStyle = BorderStyle.FixedSingle;
            Properties = new RepositoryItemPictureEdit();
            Properties.Changed = () =>
            {
                SizeMode = Properties.SizeMode == PictureSizeMode.Squeeze ? PictureBoxSizeMode.Zoom : PictureBoxSizeMode.Normal;
                Look.Apply(this, Properties.Appearance);
            };
        }

        public RepositoryItemPictureEdit Properties { get; }
        public object EditValue { get { return Image; } set { Image = RepositoryItemPictureEdit.ToImage(value); } }
    }

    public class LabelControl : Label
    {
        public LabelControl() { AutoSize = true; }

        public LabelAutoSizeMode AutoSizeMode { set { AutoSize = value != LabelAutoSizeMode.None; } }
        public new BorderStyles BorderStyle
        {
            set { base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle; }
        }
    }

    public class SimpleButton : Button
    {
        ImageCollection images;
        int imageIndex = -1;

        public bool AllowFocus { set { SetStyle(ControlStyles.Selectable, value); TabStop = value; } }
        public BorderStyles ButtonStyle { set { FlatStyle = value == BorderStyles.UltraFlat || value == BorderStyles.NoBorder ? FlatStyle.Flat : FlatStyle.Standard; } }
        public ImageLocation ImageLocation { set { ImageAlign = ContentAlignment.MiddleCenter; } }
        public new ImageCollection ImageList { get { return images; } set { images = value; ImageIndex = imageIndex; } }
        public new int ImageIndex
        {
            get { return imageIndex; }
            set { imageIndex = value; if (images != null) Image = images[value]; }
        }
    }

    public class PanelControl : Panel, ISupportInitialize
    {
        public PanelControl() { BorderStyle = BorderStyle.FixedSingle; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class GroupControl : GroupBox, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { Default, NoBorder, Simple, UltraFlat }
    public enum ButtonPredefines { Ellipsis, Glyph, Combo }
    public enum CheckStyles { Standard, UserDefined }
    public enum PictureSizeMode { Clip, Squeeze }
    public enum TextEditStyles { Standard, DisableTextEditor }

    public class EditorButton
    {
        public EditorButton() : this(ButtonPredefines.Ellipsis) { }
        public EditorButton(ButtonPredefines kind) { Kind = kind; }
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft, ImageLocation imageLocation,
            Image image, KeyShortcut shortcut, AppearanceObject appearance, string toolTip, object tag, SuperToolTip superTip, bool enableImageTransparency)
            : this(kind) { Image = image; }

        internal ButtonPredefines Kind;
        internal Image Image;
        internal EditorButtonCollection Collection;
        public int Index { get { return Collection == null ? -1 : Collection.IndexOf(this); } }
    }

    public class EditorButtonCollection : List<EditorButton>
    {
        internal Action Changed;

        public void AddRange(EditorButton[] buttons)
        {
            foreach (var b in buttons) { b.Collection = this; Add(b); }
            if (Changed != null) Changed();
        }
    }

    public class ButtonPressedEventArgs : EventArgs
    {
        internal ButtonPressedEventArgs(EditorButton button) { Button = button; }
        public EditorButton Button { get; }
    }

    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

    /// <summary>The items of a combo box: the ComboBox's own list once an editor owns them.</summary>
    public class ComboBoxItemCollection : IEnumerable
    {
        internal IList List = new ArrayList();

        public int Count { get { return List.Count; } }
        public void AddRange(object[] items) { foreach (var i in items) List.Add(i); }
        public void Clear() { List.Clear(); }
        public IEnumerator GetEnumerator() { return List.GetEnumerator(); }
    }

    public class ImageComboBoxItem
    {
        public ImageComboBoxItem(string description, object value, int imageIndex) { Description = description; Value = value; ImageIndex = imageIndex; }
        internal string Description;
        internal object Value;
        internal int ImageIndex;
    }

    public class ImageComboBoxItemCollection : List<ImageComboBoxItem> { }

    public class RadioGroupItem { }

    public class RadioGroupItemCollection : List<RadioGroupItem> { }
}

namespace DevExpress.XtraEditors.Mask
{
    public class MaskProperties
    {
        public string EditMask { get; set; }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>Editor settings; an editor's Properties, or a cell editor of TreeList and GridControl.</summary>
    public class RepositoryItem : Component, ISupportInitialize
    {
        internal Action Changed;

        public string Name { get; set; }
        public void BeginInit() { }
        public void EndInit() { OnChanged(); }
        internal void OnChanged() { if (Changed != null) Changed(); }
    }

    public class RepositoryItemCollection : List<RepositoryItem> { }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        char passwordChar;

        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceDisabled { get; } = new AppearanceObject();
        public FormatInfo EditFormat { get; } = new FormatInfo();
        public Mask.MaskProperties Mask { get; } = new Mask.MaskProperties();
        public bool AutoHeight { get; set; }
        public char PasswordChar { get { return passwordChar; } set { passwordChar = value; OnChanged(); } }
    }

    public class RepositoryItemMemoEdit : RepositoryItemTextEdit { }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        TextEditStyles style;

        public RepositoryItemButtonEdit() { Buttons.Changed = OnChanged; }
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
        public TextEditStyles TextEditStyle { get { return style; } set { style = value; OnChanged(); } }
        public event ButtonPressedEventHandler ButtonClick;
        internal void OnButtonClick(object sender, ButtonPressedEventArgs e) { if (ButtonClick != null) ButtonClick(sender, e); }
    }

    public class RepositoryItemColorEdit : RepositoryItemButtonEdit { }

    public class RepositoryItemComboBox : RepositoryItemButtonEdit
    {
        public ComboBoxItemCollection Items { get; } = new ComboBoxItemCollection();
        public int DropDownRows { get; set; }
    }

    public class RepositoryItemFontEdit : RepositoryItemComboBox { }

    public class RepositoryItemSpinEdit : RepositoryItemButtonEdit
    {
        decimal min, max;

        public RepositoryItemSpinEdit() { IsFloatValue = true; }
        public bool IsFloatValue { get; set; }
        public int MaxLength { get; set; }
        public decimal MaxValue { get { return max; } set { max = value; OnChanged(); } }
        public decimal MinValue { get { return min; } set { min = value; OnChanged(); } }
    }

    public class RepositoryItemImageComboBox : RepositoryItemButtonEdit
    {
        public ImageComboBoxItemCollection Items { get; } = new ImageComboBoxItemCollection();
        public ImageCollection LargeImages { get; set; }

        internal ImageComboBoxItem Find(object value)
        {
            foreach (var i in Items) if (Equals(i.Value, value) || (i.Value != null && value != null && i.Value.ToString() == value.ToString())) return i;
            return null;
        }
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        string caption = "";
        CheckStyles checkStyle;
        int imageChecked = -1, imageUnchecked = -1;
        ImageCollection images;

        public string Caption { get { return caption; } set { caption = value; OnChanged(); } }
        public CheckStyles CheckStyle { get { return checkStyle; } set { checkStyle = value; OnChanged(); } }
        public int ImageIndexChecked { get { return imageChecked; } set { imageChecked = value; OnChanged(); } }
        public int ImageIndexUnchecked { get { return imageUnchecked; } set { imageUnchecked = value; OnChanged(); } }
        public ImageCollection Images { get { return images; } set { images = value; OnChanged(); } }
    }

    public class RepositoryItemPictureEdit : RepositoryItem
    {
        readonly Dictionary<byte[], Image> decoded = new Dictionary<byte[], Image>();

        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public int CustomHeight { get; set; }
        public PictureSizeMode SizeMode { get; set; }

        internal static Image ToImage(object value)
        {
            var bytes = value as byte[];
            if (bytes == null) return value as Image;
            try { return Image.FromStream(new System.IO.MemoryStream(bytes)); } catch (ArgumentException) { return null; }
        }

        internal Image Cached(object value)
        {
            var bytes = value as byte[];
            if (bytes == null) return value as Image;
            Image img;
            if (!decoded.TryGetValue(bytes, out img)) decoded[bytes] = img = ToImage(bytes);
            return img;
        }
    }

    public class RepositoryItemRadioGroup : RepositoryItem
    {
        public RadioGroupItemCollection Items { get; } = new RadioGroupItemCollection();
    }

    public class RepositoryItemTrackBar : RepositoryItem
    {
        int minimum, maximum = 10;
        TickStyle tickStyle = TickStyle.BottomRight;

        public bool AutoSize { get; set; } = true;
        public BorderStyles BorderStyle { get; set; }
        public int Maximum { get { return maximum; } set { maximum = value; OnChanged(); } }
        public int Minimum { get { return minimum; } set { minimum = value; OnChanged(); } }
        public TickStyle TickStyle { get { return tickStyle; } set { tickStyle = value; OnChanged(); } }
    }
}

namespace DevExpress.XtraTab
{
    public class XtraTabPage : Panel { }

    public class XtraTabPageCollection : List<XtraTabPage>
    {
        internal XtraTabControl Owner;

        public new void AddRange(IEnumerable<XtraTabPage> pages)
        {
            foreach (var p in pages) { Add(p); p.Dock = DockStyle.Fill; Owner.Controls.Add(p); }
            Owner.ShowHeader();
            Owner.SelectedTabPage = Owner.SelectedTabPage ?? (Count > 0 ? this[0] : null);
        }
    }

    /// <summary>Shows one page at a time; a row of page buttons on top unless ShowTabHeader is False.</summary>
    public class XtraTabControl : Panel, ISupportInitialize
    {
        readonly ToolStrip header = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden };
        XtraTabPage selected;
        DefaultBoolean showHeader = DefaultBoolean.Default;

        public XtraTabControl()
        {
            TabPages = new XtraTabPageCollection { Owner = this };
            Controls.Add(header);
        }

        public XtraTabPageCollection TabPages { get; }
        public DefaultBoolean ShowTabHeader { get { return showHeader; } set { showHeader = value; ShowHeader(); } }
        public XtraTabPage SelectedTabPage
        {
            get { return selected; }
            set
            {
                selected = value;
                foreach (var p in TabPages) p.Visible = p == value;
            }
        }

        internal void ShowHeader()
        {
            header.Items.Clear();
            foreach (var p in TabPages)
            {
                var page = p;
                header.Items.Add(p.Text, null, (s, e) => SelectedTabPage = page);
            }
            header.Visible = showHeader != DefaultBoolean.False;
            Controls.SetChildIndex(header, Controls.Count - 1);
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.XtraLayout
{
    public enum SizeConstraintsType { Default, Custom }

    public abstract class BaseLayoutItem : Component, ISupportInitialize
    {
        public string Name { get; set; }
        public string CustomizationFormText { get; set; }
        public Point Location { get; set; }
        public Size Size { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class LayoutGroupItemCollection : List<BaseLayoutItem> { }

    public class LayoutControlGroup : BaseLayoutItem
    {
        public LayoutGroupItemCollection Items { get; } = new LayoutGroupItemCollection();
        public DefaultBoolean EnableIndentsWithoutBorders { get; set; }
        public bool GroupBordersVisible { get; set; }
        public bool TextVisible { get; set; }
    }

    public class LayoutControlItem : BaseLayoutItem
    {
        public Control Control { get; set; }
        public Size MaxSize { get; set; }
        public Size MinSize { get; set; }
        public SizeConstraintsType SizeConstraintsType { get; set; }
        public Size TextSize { get; set; }
        public bool TextVisible { get; set; }
    }

    public class SimpleSeparator : BaseLayoutItem
    {
        public bool AllowHotTrack { get; set; }
    }

    /// <summary>Places each item's control at the item's location and size, inside the root group's 10 px margin and the item's 2 px padding, scaled as the form scales.</summary>
    public class LayoutControl : Panel, ISupportInitialize
    {
        SizeF scale = new SizeF(1, 1);

        public LayoutControlGroup Root { get; set; }

        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            scale = new SizeF(scale.Width * factor.Width, scale.Height * factor.Height);
            base.ScaleControl(factor, specified);
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            if (Root == null) return;
            foreach (var item in Root.Items)
            {
                var ci = item as LayoutControlItem;
                if (ci != null && ci.Control != null)
                    ci.Control.Bounds = Rectangle.Round(new RectangleF((Root.Location.X + ci.Location.X + 12) * scale.Width, (Root.Location.Y + ci.Location.Y + 12) * scale.Height,
                        (ci.Size.Width - 4) * scale.Width, (ci.Size.Height - 4) * scale.Height));
            }
        }

        public void BeginInit() { }
        public void EndInit() { PerformLayout(); }
    }
}
