/*
 * Holds the colour and ExtendedData metadata of a KML label style and converts it to and from XML.
 * The XElement constructor parses a node, and ToXElement writes it back through colorToString and
 * MetadataToXElement. IsEqual and GetHash compare instances by colour and metadata. Line and
 * polygon styles derive from it and override its virtual members.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using System.Drawing;

namespace KML
{
    /// <summary>
    /// Style tag for Label (ItemName) in KML
    /// </summary>
    public class KMLStyleLabel : ICloneable, BrariNo.IXElement
    {
        public KMLMetadata Metadata = new KMLMetadata();
        public Color Color;

        public KMLStyleLabel()
        {

        }
        public KMLStyleLabel(XElement node)
        {
            this.Color = KMLExtenders.ToColor(node.nodeValue("color"));
            XElement metaEl = node.Element(KMLExtenders.nsDEF + "ExtendedData");
            // Each ExtendedData Data child becomes a KMLMetaItem keyed by its name attribute; a
            // Data element without that attribute makes .Value throw on null.
            if (metaEl != null)
                foreach (KMLMetaItem item in metaEl.Elements(KMLExtenders.nsDEF + "Data").Select(p => new KMLMetaItem(p.Attribute("name").Value, p.nodeValue("displayName"), p.nodeValue("value"))))
                    this.Metadata.Add(item.Name, item);
        }
        /// <summary>
        /// Colours are written as aabbggrr hex, with alpha first and red last, so opaque red
        /// (A=255, R=255, G=0, B=0) becomes "ff0000ff".
        /// </summary>
        protected string colorToString(Color c)
        {
            return c.A.ToString("x2") + c.B.ToString("x2") + c.G.ToString("x2") + c.R.ToString("x2");
        }
        public virtual XElement ToXElement()
        {
            //<LabelStyle id="haritasiz">
            //	<color>00ffffff</color>
            //</LabelStyle>
            XElement xmlNode = new XElement("LabelStyle",
                new XElement("color", colorToString(this.Color)));
            XElement metaEL = MetadataToXElement();
            if (metaEL != null) xmlNode.Add(metaEL);
            return xmlNode;
        }
        protected XElement MetadataToXElement()
        {
            // Returning null for absent or empty metadata lets ToXElement skip the ExtendedData
            // element and makes GetHash append nothing.
            if (this.Metadata == null || !this.Metadata.Any()) return null;
            return new XElement("ExtendedData",
                this.Metadata.Select(p => p.Value.ToXElement())
                );
        }
        public virtual object Clone()
        {
            return new KMLStyleLabel() { Color = this.Color };
        }
        public override string ToString()
        {
            return "Color: " + this.Color.ToArgb().ToString("X");
        }
        public virtual bool IsEqual(KMLStyleLabel to)
        {
            if (to == null) return false;
            return
                this.Color.IsEqual(to.Color) &&
                (this.Metadata == null && to.Metadata == null || this.Metadata != null && to.Metadata != null && this.Metadata.IsEqual(to.Metadata));
        }
        internal virtual string GetHash()
        {
            StringBuilder sb = new StringBuilder();
            // ToArgb packs the colour into one signed int, so opaque white gives "Color=-1;"; the
            // metadata XML is appended after it.
            sb.Append("Color=" + this.Color.ToArgb() + ";");
            sb.Append(this.MetadataToXElement());
            return sb.ToString();
        }
    }
}
