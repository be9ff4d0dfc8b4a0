// Stand-in for DevExpress controls (DevExpress.Utils, LookAndFeel, Skins, Data): the members 001_ZalreZo uses,
// written on System.Windows.Forms and System.Drawing. Not DevExpress code.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { True, False, Default }
    public enum FormatType { None, Numeric }
    public enum HorzAlignment { Default, Near, Center, Far }
    public enum VertAlignment { Default, Center }
    public enum Trimming { Default, Character }

    public class AppearanceOptions
    {
        public bool UseBackColor { get; set; }
        public bool UseBorderColor { get; set; }
        public bool UseFont { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseTextOptions { get; set; }
    }

    public class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }
        public VertAlignment VAlignment { get; set; }
        public Trimming Trimming { get; set; }
    }

    public class AppearanceObject
    {
        public Color BackColor { get; set; }
        public Color BackColor2 { get; set; }
        public Color BorderColor { get; set; }
        public Color ForeColor { get; set; }
        public Font Font { get; set; }
        public LinearGradientMode GradientMode { get; set; }
        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public TextOptions TextOptions { get; } = new TextOptions();

        internal StringFormat Format(HorzAlignment h)
        {
            HorzAlignment a = Options.UseTextOptions && TextOptions.HAlignment != HorzAlignment.Default ? TextOptions.HAlignment : h;
            return new StringFormat(StringFormatFlags.NoWrap)
            {
                Alignment = a == HorzAlignment.Center ? StringAlignment.Center : a == HorzAlignment.Far ? StringAlignment.Far : StringAlignment.Near,
                LineAlignment = StringAlignment.Center,
                Trimming = StringTrimming.EllipsisCharacter
            };
        }
    }

    public class SerializableAppearanceObject : AppearanceObject { }

    public class FormatInfo
    {
        public FormatType FormatType { get; set; }
        public string FormatString { get; set; }

        internal string Text(object value)
        {
            if (value == null) return "";
            var f = value as IFormattable;
            return f != null && !string.IsNullOrEmpty(FormatString) ? f.ToString(FormatString, null) : value.ToString();
        }
    }

    public class KeyShortcut
    {
        public KeyShortcut(Keys key) { Key = key; }
        internal Keys Key;
    }

    public class ToolTipItem
    {
        public string Text { get; set; }
    }

    public class ToolTipItemCollection : List<ToolTipItem> { }

    public class SuperToolTip
    {
        public ToolTipItemCollection Items { get; } = new ToolTipItemCollection();
        internal string Text { get { return string.Join("\n", Items.ConvertAll(i => i.Text).ToArray()); } }
    }

    /// <summary>The images of an ImageCollection as a .resx stores them.</summary>
    [Serializable]
    public class ImageCollectionStreamer
    {
        internal List<Image> Images = new List<Image>();
    }

    public class Images
    {
        internal readonly List<Image> List = new List<Image>();
        internal readonly Dictionary<int, string> Keys = new Dictionary<int, string>();

        public void SetKeyName(int index, string name) { Keys[index] = name; }
    }

    /// <summary>Images by index and by key; an image that is missing is a plain square, its colour taken from its key or index.</summary>
    public class ImageCollection : Component, ISupportInitialize
    {
        readonly Dictionary<string, Bitmap> blanks = new Dictionary<string, Bitmap>();

        public ImageCollection(IContainer container) { if (container != null) container.Add(this); }

        public Size ImageSize { get; set; } = new Size(16, 16);
        public Images Images { get; } = new Images();
        public ImageCollectionStreamer ImageStream
        {
            set { Images.List.Clear(); if (value != null) Images.List.AddRange(value.Images); }
        }

        internal Image this[int index]
        {
            get
            {
                if (index >= 0 && index < Images.List.Count && Images.List[index] != null) return Images.List[index];
                string key;
                return Blank(Images.Keys.TryGetValue(index, out key) ? key : "#" + index);
            }
        }

        internal Image this[string key]
        {
            get
            {
                foreach (var k in Images.Keys) if (k.Value == key) return this[k.Key];
                return Blank(key);
            }
        }

        Image Blank(string key)
        {
            Bitmap b;
            if (blanks.TryGetValue(key, out b)) return b;
            int h = 0;
            foreach (char c in key) h = h * 31 + c;
            b = new Bitmap(ImageSize.Width, ImageSize.Height);
            using (var g = Graphics.FromImage(b))
                g.Clear(Color.FromArgb(40 + (h & 0xFF) % 180, 40 + ((h >> 8) & 0xFF) % 180, 40 + ((h >> 16) & 0xFF) % 180));
            return blanks[key] = b;
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.LookAndFeel
{
    public enum LookAndFeelStyle { Skin, Flat }

    public class UserLookAndFeel
    {
        internal readonly Skins.Skin Skin = new Skins.Skin();
        public LookAndFeelStyle Style { get; set; }
        public bool UseDefaultLookAndFeel { get; set; }
    }
}

namespace DevExpress.Skins
{
    public class SkinImage
    {
        public Image Image { get; } = new Bitmap(32, 32);
    }

    public class SkinElement
    {
        public SkinImage Image { get; } = new SkinImage();
    }

    public class Skin
    {
        readonly Dictionary<string, SkinElement> elements = new Dictionary<string, SkinElement>();

        public SkinElement this[string name]
        {
            get
            {
                SkinElement e;
                if (!elements.TryGetValue(name, out e))
                {
                    e = new SkinElement();
                    using (var g = Graphics.FromImage(e.Image.Image)) g.Clear(SystemColors.Info);
                    elements[name] = e;
                }
                return e;
            }
        }
    }

    public static class BarSkins
    {
        public static Skin GetSkin(LookAndFeel.UserLookAndFeel lookAndFeel) { return lookAndFeel.Skin; }
    }
}

namespace DevExpress.Data
{
    public enum ColumnSortOrder { None, Ascending, Descending }
}
