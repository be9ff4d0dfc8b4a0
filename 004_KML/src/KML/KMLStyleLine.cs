/*
 * Extends the label style with a line width and maps it to and from a KML LineStyle element. Only
 * color and width are read and written. The equality check and the hash string add the width to
 * the base colour and metadata comparison.
 */
using System.Linq;
using System.Text;
using System.Xml.Linq;
using System.Drawing;

namespace KML
{
    /// <summary>
    /// Style tag for Line
    /// </summary>
    public sealed class KMLStyleLine : KMLStyleLabel, BrariNo.IXElement
    {
        public double Width;


        public KMLStyleLine() { }
        public KMLStyleLine(XElement lineNode)
        {
            this.Color = KMLExtenders.ToColor(lineNode.nodeValue("color"));
            // When the width element is missing, "1" is used instead; the text is parsed with the
            // shared culture KMLExtenders.ci.
            this.Width = double.Parse(lineNode.nodeValue("width", "1"), KMLExtenders.ci);
        }
        public override XElement ToXElement()
        {
            // F0 writes the width as a whole number, so a width of 1.4 is written as "1".
            return new XElement("LineStyle",
                new XElement("color", colorToString(this.Color)),
                new XElement("width", this.Width.ToString("F0"))
                );
        }
        public override object Clone()
        {
            return new KMLStyleLine() { Color = this.Color, Width = this.Width };
        }
        public override string ToString()
        {
            return "Color: " + this.Color.ToArgb().ToString("X") + ", Width: " + this.Width.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
        }
        public override bool IsEqual(KMLStyleLabel to_)
        {
            KMLStyleLine to = to_ as KMLStyleLine;
            // Null, or anything that is not a KMLStyleLine, compares unequal.
            if (to_ == null || to == null) return false;
            return base.IsEqual(to_) && this.Width == to.Width;
        }
        internal override string GetHash()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(base.GetHash());
            sb.Append("Width=" + this.Width + ";");
            return sb.ToString();
        }
    }
}
