/*
 * Maps a KML PolyStyle, reading only its color and writing it back with outline fixed to 0.
 * Equality and hash strings come from the label base class.
 */
using System.Xml.Linq;
using System.Drawing;

namespace KML
{
    /// <summary>
    /// Style tag for PolygonStyle
    /// </summary>
    public class KMLStylePolygon : KMLStyleLabel, BrariNo.IXElement
    {
        public KMLStylePolygon() { }
        public KMLStylePolygon(XElement node)
        {
            // This constructor reads no ExtendedData, so Metadata keeps only what the field
            // initialiser creates.
            this.Color = KMLExtenders.ToColor(node.nodeValue("color"));
        }
        public override XElement ToXElement()
        {
            return new XElement("PolyStyle",
                new XElement("color", colorToString(this.Color)),
                new XElement("outline", 0)
            );
        }

        public override object Clone()
        {
            return new KMLStylePolygon() { Color = this.Color };
        }
        public override string ToString()
        {
            return "Color: " + this.Color.ToArgb().ToString("X");
        }
    }
}
