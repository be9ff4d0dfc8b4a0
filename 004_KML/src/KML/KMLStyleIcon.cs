/*
 * Models a KML icon style on top of the base label style. One constructor reads scale, color, icon
 * link and hot spot from an XML node, and ToXElement writes them back out as an IconStyle element.
 * GetHash, Clone and IsEqual each extend the base colour handling with this class's own fields.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using System.Drawing;

namespace KML
{
    /// <summary>
    /// Style tag for Icon
    /// </summary>
    public sealed class KMLStyleIcon : KMLStyleLabel, BrariNo.IXElement
    {
        public double Scale;
        public string IconRef;
        /// <summary>
        /// HotSpot coordinates are read according to XUnit and YUnit: pixels are written as whole
        /// numbers and the other unit as a two-decimal fraction.
        /// </summary>
        public PointF HotSpot;
        public KMLIconHotSpotType XUnit;
        public KMLIconHotSpotType YUnit;

        /// <summary>
        /// Leaves Scale at 0 and IconRef null; Clone uses this and then sets every field itself.
        /// </summary>
        public KMLStyleIcon()
        {

        }
        /// <summary>
        /// Defaults to scale 1 and a hot spot at (0,0) measured in pixels.
        /// </summary>
        public KMLStyleIcon(string iconRef)
        {
            this.IconRef = iconRef;
            this.Scale = 1;
            this.HotSpot = new PointF();
            this.XUnit = KMLIconHotSpotType.pixels;
            this.YUnit = KMLIconHotSpotType.pixels;
        }
        public KMLStyleIcon(XElement iconNode)
        {
            XElement icon = iconNode.Element(KMLExtenders.nsDEF + "Icon");
            // The text "1" is passed as the default, so a node with no scale element still yields
            // scale 1.
            this.Scale = double.Parse(iconNode.nodeValue("scale", "1"), KMLExtenders.ci);
            this.Color = KMLExtenders.ToColor(iconNode.nodeValue("color"));
            // A missing Icon child leaves IconRef as an empty string rather than null.
            this.IconRef = icon != null ? icon.nodeValue("href") : "";
            XElement hotSpot = iconNode.Element(KMLExtenders.nsDEF + "hotSpot");
            // Without a hotSpot element, HotSpot stays (0,0) and both units keep the enum's zero
            // value.
            if (hotSpot != null)
            {
                this.HotSpot = new PointF(
                    float.Parse(hotSpot.Attribute("x").Value, KMLExtenders.ci),
                    float.Parse(hotSpot.Attribute("y").Value, KMLExtenders.ci));
                // The parse ignores case, so "Fraction" and "fraction" both match; x, y, xunits
                // and yunits must all be present because each Value is read directly.
                this.XUnit = (KMLIconHotSpotType)Enum.Parse(typeof(KMLIconHotSpotType), hotSpot.Attribute("xunits").Value, true);
                this.YUnit = (KMLIconHotSpotType)Enum.Parse(typeof(KMLIconHotSpotType), hotSpot.Attribute("yunits").Value, true);
            }
        }
        /// <summary>
        /// Color is left out when empty. Scale uses one decimal, so 1 becomes "1.0". A fractional X
        /// of 0.5 becomes "0.50", while a pixel X of 12.6 becomes "13".
        /// </summary>
        public override XElement ToXElement()
        {
            /*
            <IconStyle id="haritasiz_icon">
				<scale>1</scale>
				<Icon>
					<href>http://maps.google.com/mapfiles/kml/shapes/placemark_square.png</href>
				</Icon>
				<hotSpot x="0.5" y="0.5" xunits="fraction" yunits="fraction"/>
			</IconStyle>
            */
            return new XElement("IconStyle",
                this.Color.IsEmpty ? null : new XElement("color", colorToString(this.Color)),
                new XElement("scale", Scale.ToString("F1", KMLExtenders.ci)),
                new XElement("Icon",
                    new XElement("href", IconRef
                    )),
                new XElement("hotSpot",
                    new XAttribute("x", this.XUnit == KMLIconHotSpotType.pixels ? this.HotSpot.X.ToString("F0") : this.HotSpot.X.ToString("F2", System.Globalization.CultureInfo.InvariantCulture)),
                    new XAttribute("y", this.YUnit == KMLIconHotSpotType.pixels ? this.HotSpot.Y.ToString("F0") : this.HotSpot.Y.ToString("F2", System.Globalization.CultureInfo.InvariantCulture)),
                    new XAttribute("xunits", this.XUnit == KMLIconHotSpotType.pixels ? "pixels" : "fraction"),
                    new XAttribute("yunits", this.YUnit == KMLIconHotSpotType.pixels ? "pixels" : "fraction")
                    )
                );
        }

        /// <summary>
        /// Builds a text key as name=value pairs after the base key, for example
        /// "...Scale=1;IconRef=a.png;".
        /// </summary>
        internal override string GetHash()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(base.GetHash());
            sb.Append("Scale=" + this.Scale + ";");
            sb.Append("IconRef=" + (this.IconRef ?? "") + ";");
            sb.Append("HotSpot=" + this.HotSpot + ";");
            sb.Append("XUnit=" + this.XUnit + ";");
            sb.Append("YUnit=" + this.YUnit + ";");
            return sb.ToString();
        }
        public override object Clone()
        {
            // PointF is a struct, so the clone gets its own copy of HotSpot.
            return new KMLStyleIcon() { Color = this.Color, Scale = this.Scale, IconRef = this.IconRef, HotSpot = this.HotSpot, XUnit = this.XUnit, YUnit = this.YUnit };
        }
        public override string ToString()
        {
            return "Color: " + this.Color.ToArgb().ToString("X") + ", Scale: " + this.Scale.ToString("F1", System.Globalization.CultureInfo.InvariantCulture) + ", IconRef: " + this.IconRef;
        }
        public override bool IsEqual(KMLStyleLabel to_)
        {
            KMLStyleIcon to = to_ as KMLStyleIcon;
            // Returns false when the argument is null or is not an icon style.
            if (to_ == null || to == null) return false;
            return base.IsEqual(to_) && this.Scale == to.Scale &&
                this.IconRef == to.IconRef &&
                this.HotSpot == to.HotSpot &&
                this.XUnit == to.XUnit &&
                this.YUnit == to.YUnit;
        }
    }
}
