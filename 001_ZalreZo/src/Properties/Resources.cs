using System.Drawing;
using System.IO;

namespace ZalreZo.Properties
{
    /// <summary>
    /// Ресурсы программы: пустые картинки-заготовки (Properties/Images), встроенные в сборку
    /// </summary>
    internal static class Resources
    {
        private static Stream Get(string fileName)
        {
            return typeof(Resources).Assembly.GetManifestResourceStream("ZalreZo.Properties.Images." + fileName);
        }

        internal static Image bus
        {
            get { return new Bitmap(Get("bus.png")); }
        }

        internal static Image blinknotify1
        {
            get { return new Bitmap(Get("blinknotify1.gif")); }
        }

        internal static Icon notify
        {
            get { return new Icon(Get("notify.ico")); }
        }

        internal static Icon newnotify
        {
            get { return new Icon(Get("newnotify.ico")); }
        }

        internal static Icon GroupOpened
        {
            get { return new Icon(Get("GroupOpened.ico")); }
        }

        internal static Icon GroupClosed
        {
            get { return new Icon(Get("GroupClosed.ico")); }
        }
    }
}
