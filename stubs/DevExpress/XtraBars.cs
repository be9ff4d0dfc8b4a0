// Stand-in for DevExpress controls (DevExpress.XtraBars and XtraBars.Alerter): toolbars, menus and alert windows
// as 001_ZalreZo uses them, written on System.Windows.Forms (ToolStrip, ContextMenuStrip, Form). Not DevExpress code.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    public enum BarDockStyle { None, Top, Bottom }
    public enum BarItemPaintStyle { Standard, CaptionInMenu }

    public class BarShortcut
    {
        public BarShortcut(Keys key) { Key = key; }
        internal Keys Key;
    }

    public class ItemClickEventArgs : EventArgs
    {
        internal ItemClickEventArgs(BarItem item) { Item = item; }
        public BarItem Item { get; }
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) : this(item, false) { }
        public LinkPersistInfo(BarItem item, bool beginGroup) { Item = item; BeginGroup = beginGroup; }
        internal BarItem Item;
        internal bool BeginGroup;
    }

    public class LinksInfo : List<LinkPersistInfo> { }

    /// <summary>A command shown as toolbar buttons and menu items; each shown copy follows Caption, Enabled, Hint and ImageIndex.</summary>
    public abstract class BarItem : Component
    {
        readonly List<ToolStripItem> views = new List<ToolStripItem>();
        string caption = "", hint;
        bool enabled = true;
        int imageIndex = -1, imageIndexDisabled = -1;

        internal BarManager Manager;
        public string Name { get; set; }
        public int Id { get; set; }
        public BarShortcut ItemShortcut { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public string Caption { get { return caption; } set { caption = value; Update(); } }
        public bool Enabled { get { return enabled; } set { enabled = value; Update(); } }
        public string Hint { get { return hint; } set { hint = value; Update(); } }
        public int ImageIndex { get { return imageIndex; } set { imageIndex = value; Update(); } }
        public int ImageIndexDisabled { get { return imageIndexDisabled; } set { imageIndexDisabled = value; Update(); } }
        public event ItemClickEventHandler ItemClick;

        internal void PerformClick() { if (enabled && ItemClick != null) ItemClick(this, new ItemClickEventArgs(this)); }

        internal ToolStripItem CreateView(bool inMenu)
        {
            ToolStripItem v = CreateToolStripItem(inMenu);
            v.Tag = inMenu;
            v.Click += (s, e) => PerformClick();
            views.Add(v);
            Update();
            return v;
        }

        internal virtual ToolStripItem CreateToolStripItem(bool inMenu)
        {
            if (!inMenu) return new ToolStripButton();
            var m = new ToolStripMenuItem();
            if (ItemShortcut != null) m.ShortcutKeyDisplayString = new KeysConverter().ConvertToString(ItemShortcut.Key);
            return m;
        }

        void Update()
        {
            ImageCollection images = Manager == null ? null : Manager.Images;
            foreach (var v in views)
            {
                bool inMenu = (bool)v.Tag;
                v.Text = caption;
                v.Enabled = enabled;
                v.ToolTipText = hint ?? (SuperTip != null ? SuperTip.Text : caption);
                v.Image = images == null || imageIndex < 0 ? null : images[!enabled && imageIndexDisabled >= 0 ? imageIndexDisabled : imageIndex];
                v.DisplayStyle = inMenu || v.Image == null ? ToolStripItemDisplayStyle.ImageAndText : ToolStripItemDisplayStyle.Image;
            }
        }
    }

    public class BarButtonItem : BarItem { }

    public class BarSubItem : BarItem
    {
        public LinksInfo LinksPersistInfo { get; } = new LinksInfo();
        public BarItemPaintStyle PaintStyle { get; set; }

        internal override ToolStripItem CreateToolStripItem(bool inMenu)
        {
            ToolStripDropDownItem d = inMenu ? (ToolStripDropDownItem)new ToolStripMenuItem() : new ToolStripDropDownButton();
            BarManager.Fill(d.DropDownItems, LinksPersistInfo, true);
            return d;
        }
    }

    public class BarItems : List<BarItem> { }
    public class Bars : List<Bar> { }
    public class BarDockControls : List<BarDockControl> { }

    public class BarOptions
    {
        public bool AllowQuickCustomization { get; set; }
        public bool DisableClose { get; set; }
        public bool DisableCustomization { get; set; }
        public bool DrawDragBorder { get; set; }
        public bool UseWholeRow { get; set; }
    }

    public class Bar
    {
        public string BarName { get; set; }
        public string Text { get; set; }
        public int DockCol { get; set; }
        public int DockRow { get; set; }
        public BarDockStyle DockStyle { get; set; }
        public Point FloatLocation { get; set; }
        public LinksInfo LinksPersistInfo { get; } = new LinksInfo();
        public BarOptions OptionsBar { get; } = new BarOptions();
    }

    /// <summary>The strip along one side of the form that holds the bars docked there.</summary>
    public class BarDockControl : Panel { }

    /// <summary>Puts each bar as a ToolStrip into the dock control of its side, and runs the items' shortcuts on the form's keys.</summary>
    public class BarManager : Component, ISupportInitialize
    {
        Control form;

        public BarManager(IContainer container) { if (container != null) container.Add(this); }

        public Bars Bars { get; } = new Bars();
        public BarDockControls DockControls { get; } = new BarDockControls();
        public BarItems Items { get; } = new BarItems();
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public ImageCollection Images { get; set; }
        public int MaxItemId { get; set; }
        public bool AllowCustomization { get; set; }
        public bool AllowMoveBarOnToolbar { get; set; }
        public bool AllowQuickCustomization { get; set; }
        public bool AllowShowToolbarsPopup { get; set; }
        public Control Form
        {
            get { return form; }
            set { form = value; form.KeyDown += Form_KeyDown; }
        }

        void Form_KeyDown(object sender, KeyEventArgs e)
        {
            foreach (var item in Items)
                if (item.ItemShortcut != null && item.ItemShortcut.Key == e.KeyData && item.Enabled)
                {
                    e.Handled = true;
                    item.PerformClick();
                    return;
                }
        }

        internal static void Fill(ToolStripItemCollection target, LinksInfo links, bool inMenu)
        {
            foreach (var l in links)
            {
                if (l.BeginGroup && target.Count > 0) target.Add(new ToolStripSeparator());
                target.Add(l.Item.CreateView(inMenu));
            }
        }

        public void BeginInit() { }

        public void EndInit()
        {
            foreach (var item in Items) item.Manager = this;
            foreach (var bar in Bars)
            {
                DockStyle side = bar.DockStyle == BarDockStyle.Top ? DockStyle.Top : DockStyle.Bottom;
                BarDockControl dock = bar.DockStyle == BarDockStyle.None ? null : DockControls.Find(d => d.Dock == side);
                if (dock == null) continue;
                var strip = new ToolStrip { Dock = DockStyle.Fill, GripStyle = ToolStripGripStyle.Hidden, Text = bar.Text, ShowItemToolTips = true };
                if (Images != null) strip.ImageScalingSize = Images.ImageSize;
                Fill(strip.Items, bar.LinksPersistInfo, false);
                dock.Controls.Add(strip);
            }
        }
    }

    /// <summary>A context menu made from its links each time it opens.</summary>
    public class PopupMenu : Component, ISupportInitialize
    {
        public PopupMenu(IContainer container) { if (container != null) container.Add(this); }

        public string Name { get; set; }
        public BarManager Manager { get; set; }
        public LinksInfo LinksPersistInfo { get; } = new LinksInfo();

        public void ShowPopup(Point screenPoint)
        {
            var menu = new ContextMenuStrip();
            foreach (var l in LinksPersistInfo) l.Item.Manager = l.Item.Manager ?? Manager;
            BarManager.Fill(menu.Items, LinksPersistInfo, true);
            menu.Closed += (s, e) => menu.BeginInvoke(new Action(menu.Dispose));
            menu.Show(screenPoint);
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.XtraBars.Alerter
{
    public enum AlertFormLocation { TopLeft, TopRight, BottomLeft, BottomRight }

    public class AlertInfo
    {
        internal AlertInfo(string caption, string text, Image image, object tag) { Caption = caption; Text = text; Image = image; Tag = tag; }
        internal string Caption, Text;
        internal Image Image;
        public object Tag { get; }
    }

    public class AlertFormEventArgs : EventArgs
    {
        Point location;

        internal AlertFormEventArgs(AlertForm form) { AlertForm = form; }
        internal bool Moved;
        public AlertForm AlertForm { get; }
        public Point Location { get { return location; } set { location = value; Moved = true; } }
    }

    public class AlertFormLoadEventArgs : EventArgs
    {
        internal AlertFormLoadEventArgs(AlertForm form) { AlertForm = form; }
        public AlertForm AlertForm { get; }
    }

    public delegate void AlertFormEventHandler(object sender, AlertFormEventArgs e);
    public delegate void AlertFormLoadEventHandler(object sender, AlertFormLoadEventArgs e);

    /// <summary>A small borderless window that paints the skin's AlertWindow image, the caption and the text (&lt;b&gt; bold when AllowHtmlText).</summary>
    public class AlertForm : Form
    {
        readonly AlertControl control;

        internal AlertForm(AlertControl control, AlertInfo info)
        {
            this.control = control;
            Info = info;
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
            TopMost = true;
            Size = new Size(250, 110);
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw, true);
            if (control.AppearanceText.Font != null) Font = control.AppearanceText.Font;
            if (!control.AppearanceText.ForeColor.IsEmpty) ForeColor = control.AppearanceText.ForeColor;
        }

        public AlertInfo Info { get; }
        protected override bool ShowWithoutActivation { get { return true; } }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
            g.DrawImage(Skins.BarSkins.GetSkin(control.LookAndFeel)["AlertWindow"].Image.Image, ClientRectangle);
            int x = 8, y = 6;
            if (Info.Image != null) { g.DrawImage(Info.Image, 8, 8); x += Info.Image.Width + 8; }
            using (var bold = new Font(Font, FontStyle.Bold))
            using (var brush = new SolidBrush(ForeColor))
            {
                if (!string.IsNullOrEmpty(Info.Caption)) { g.DrawString(Info.Caption, bold, brush, x, y); y += bold.Height + 4; }
                foreach (string line in (Info.Text ?? "").Replace("\r\n", "\n").Split('\n'))
                {
                    float lx = x;
                    bool isBold = false;
                    foreach (string part in control.AllowHtmlText ? line.Replace("</b>", "<b>").Split(new[] { "<b>" }, StringSplitOptions.None) : new[] { line })
                    {
                        Font f = isBold ? bold : Font;
                        g.DrawString(part, f, brush, lx, y, StringFormat.GenericTypographic);
                        lx += g.MeasureString(part, f, PointF.Empty, StringFormat.GenericTypographic).Width;
                        isBold = !isBold;
                    }
                    y += Font.Height;
                }
            }
            ControlPaint.DrawBorder(g, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
        }
    }

    /// <summary>Shows alert windows in a corner of the screen (stacked), closes each after AutoFormDelay.</summary>
    public class AlertControl : Component
    {
        public AlertControl(IContainer container) { if (container != null) container.Add(this); }

        public List<AlertForm> AlertFormList { get; } = new List<AlertForm>();
        public AppearanceObject AppearanceText { get; } = new AppearanceObject();
        public LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new LookAndFeel.UserLookAndFeel();
        public int AutoFormDelay { get; set; } = 7000;
        public AlertFormLocation FormLocation { get; set; } = AlertFormLocation.BottomRight;
        public bool AllowHtmlText { get; set; }
        public bool ShowCloseButton { get; set; }
        public bool ShowPinButton { get; set; }
        public bool ShowToolTips { get; set; }
        public event AlertFormEventHandler BeforeFormShow;
        public event AlertFormLoadEventHandler FormLoad;

        public void Show(Form owner, string caption, string text, string hotTrackedText, Image image, object tag)
        {
            var form = new AlertForm(this, new AlertInfo(caption, text, image, tag));
            if (FormLoad != null) FormLoad(this, new AlertFormLoadEventArgs(form));
            Rectangle wa = Screen.PrimaryScreen.WorkingArea;
            int stacked = 0;
            foreach (var f in AlertFormList) stacked += f.Height;
            bool left = FormLocation == AlertFormLocation.TopLeft || FormLocation == AlertFormLocation.BottomLeft;
            bool top = FormLocation == AlertFormLocation.TopLeft || FormLocation == AlertFormLocation.TopRight;
            var e = new AlertFormEventArgs(form);
            if (BeforeFormShow != null) BeforeFormShow(this, e);
            if (!e.Moved)
                e.Location = new Point(left ? wa.Left : wa.Right - form.Width, top ? wa.Top + stacked : wa.Bottom - stacked - form.Height);
            form.Location = e.Location;
            AlertFormList.Add(form);
            form.FormClosed += (s, a) => AlertFormList.Remove(form);
            var timer = new Timer { Interval = Math.Max(1, AutoFormDelay) };
            timer.Tick += (s, a) => { timer.Dispose(); form.Close(); };
            form.Show();
            form.Location = e.Location;
            timer.Start();
        }
    }
}
