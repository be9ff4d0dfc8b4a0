/*
 * Represents a KML StyleMap, which links a normal style and a highlight style by id. The XElement
 * constructor reads the Pair elements into the two id fields with '#' removed. ToXElement rebuilds
 * both Pairs from those fields. Ids are therefore stored bare, and the '#' is added back only on
 * output.
 */
using System;
using System.Linq;
using System.Xml.Linq;

namespace KML
{
    /// <summary>
    /// Style tag for StyleMap
    /// </summary>
    public sealed class KMLStyleMap : ICloneable, BrariNo.IXElement
    {
        /*
         * <StyleMap id="YellowLineGreenPoly">
            <Pair>
              <key>normal</key>
              <styleUrl>#truck_icon</styleUrl>
            </Pair>
            <Pair>
              <key>highlight</key>
              <styleUrl>#YellowPoly</styleUrl>
            </Pair>
          </StyleMap>
         */
        public string ID;
        public string styleIdNormal;
        public string styleIdHighlight;


        public KMLStyleMap() { }
        public KMLStyleMap(XElement node)
        {
            // A StyleMap element without an id attribute throws here on null.
            this.ID = node.Attribute("id").Value;
            // ToDictionary throws if two Pairs share a key, and the "normal" lookup below throws
            // when no normal Pair exists.
            var keys = node.Elements(KMLExtenders.nsDEF + "Pair").ToDictionary(p => p.nodeValue("key"), p => p.nodeValue("styleUrl"));
            // Replace removes every '#', not just the first, so "#truck_icon" becomes
            // "truck_icon".
            this.styleIdNormal = keys["normal"].Replace("#", "");
            // Without a highlight Pair the id is empty, and ToXElement still writes a highlight
            // Pair whose styleUrl is just "#".
            this.styleIdHighlight = (keys.ContainsKey("highlight") ? keys["highlight"] : "").Replace("#", "");

        }
        public XElement ToXElement()
        {
            return new XElement("StyleMap", new XAttribute("id", this.ID),
                new XElement("Pair",
                    new XElement("key", "normal"),
                    new XElement("styleUrl", "#" + this.styleIdNormal)
                    ),
                new XElement("Pair",
                    new XElement("key", "highlight"),
                    new XElement("styleUrl", "#" + this.styleIdHighlight)
                    )
                );
        }

        public object Clone()
        {
            return new KMLStyleMap() { ID = this.ID, styleIdHighlight = this.styleIdHighlight, styleIdNormal = this.styleIdNormal };
        }
        public override string ToString()
        {
            return this.ID + ": " + this.styleIdNormal + (string.IsNullOrEmpty(this.styleIdHighlight) ? "" : ", hl=" + this.styleIdHighlight);
        }
    }
}
