/*
 * Represents one KML placemark located by a single coordinate, read from and written to LINQ to
 * XML elements. The XML constructor fills the name, style reference, description, position,
 * heading and metadata from a Placemark element, and ToXElement writes them back in a fixed
 * element order. Clone and IsEqual copy and compare these same fields. Radius has no field of its
 * own: it is an entry in the inherited Metadata dictionary, so it travels through ExtendedData
 * parsing, metadata serialization and Metadata.Clone like any other item.
 */
namespace KML
{
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Xml.Linq;
    using BrariNo;

    public sealed class KMLPoint : KMLGeoObject, IXElement
    {
        /// <summary>
        /// Metadata key under which Radius is stored; the XML constructor checks for this same key
        /// before it adds a default radius.
        /// </summary>
        private const string NAME_RADIUS = "RADIUS";

        public int Radius
        {
            get
            {
                // A point without a RADIUS metadata entry reads a radius of 0.
                return Metadata.SafeGet<int>(NAME_RADIUS, 0);
            }
            set
            {
                Metadata.SafeSet<int>(NAME_RADIUS, value);
            }
        }

        public double Lat;
        public double Lng;
        public double Altitude;
        public double Azimuth;

        public KMLPoint() : base()
        {

        }

        public KMLPoint(KMLFolder parentFolder, XElement node, int defaultPointRadius) : base()
        {
            Name = node.nodeValue("name");
            // The style reference is stored without its leading '#'; ToXElement adds the '#' back
            // when it writes styleUrl.
            StyleID = node.nodeValue("styleUrl").Replace("#", "");
            Description = node.nodeValue("description");

            if (parentFolder != null) ParentGUID = parentFolder.ID;

            var points = node.nodeElement(KMLExtenders.nsDEF + "Point").nodeValue("coordinates").ToCoordinates();
            // Only the first coordinate tuple is used, mapped by index to Lat, Lng and Altitude;
            // with no coordinates all three keep their default of 0.
            if (points.Any())
            {
                Lat = points[0][0];
                Lng = points[0][1];
                Altitude = points[0][2];
            }

            var lookAt = node.nodeElement(KMLExtenders.nsDEF + "LookAt");
            if (lookAt != null)
            {
                // A LookAt without a heading gives an azimuth of 0; the text is parsed with the
                // culture held in KMLExtenders.ci.
                Azimuth = double.Parse(lookAt.nodeValue("heading", "0"), KMLExtenders.ci);
            }

            var extendedData = node.nodeElement(KMLExtenders.nsDEF + "ExtendedData");
            if (extendedData != null)
            {
                // Each child of ExtendedData becomes a metadata item; a child without a name
                // attribute is keyed by an empty string.
                var metaItems = extendedData.Elements().Select(p=>new KMLMetaItem(p.Attribute("name") != null ? p.Attribute("name").Value : string.Empty, p.nodeValue("displayName"), p.nodeValue("value")));
                // When names repeat, the first item is kept and later ones are skipped instead of
                // being added again.
                foreach (var i in metaItems) if (!Metadata.ContainsKey(i.Name)) Metadata.Add(i.Name, i);
            }

            // The default only applies when the XML carried no RADIUS item and the default is
            // positive; for example, a defaultPointRadius of 0 leaves Radius reading 0.
            if (!Metadata.ContainsKey(NAME_RADIUS) && defaultPointRadius > 0)
            {
                Metadata.Add(NAME_RADIUS, new KMLMetaItem(NAME_RADIUS, defaultPointRadius.ToString()));
            }
        }

        public KMLPoint(KMLStyle style, double _Lat, double _Lng)
        {
            Name = "";
            Lat = _Lat;
            Lng = _Lng;
            this.style = style;
            StyleID = style?.ID;
            Altitude = 0;
        }

        public KMLPoint(KMLStyle style, Guid ID, string Name, double _Lat, double _Lng)
        {
            this.Name = Name;
            Lat = _Lat;
            Lng = _Lng;
            this.style = style;
            StyleID = style != null ? style.ID : null;
            Altitude = 0;
            this.ID = ID;
        }

        public override XElement ToXElement()
        {
            var result = new XElement("Placemark", new XElement("name", Name));

            if (!string.IsNullOrEmpty(Description)) result.Add(new XElement("description", Description));

            // Numbers are written with the invariant culture, so the decimal separator is always a
            // dot: latitude and longitude get nine decimals, altitude and heading three. For
            // example, Lat 1.5 becomes 1.500000000.
            var lookAt = new XElement("LookAt",
                new XElement("longitude", Lng.ToString("F9", CultureInfo.InvariantCulture)),
                new XElement("latitude", Lat.ToString("F9", CultureInfo.InvariantCulture)),
                new XElement("altitude", Altitude.ToString("F3", CultureInfo.InvariantCulture)),
                new XElement("heading", Azimuth.ToString("F3", CultureInfo.InvariantCulture)));
            // The altitude mode is written in both LookAt and Point, and left out of both when it
            // is none.
            if (AltitudeMode != KMLAltitudeMode.none) lookAt.Add(new XElement("altitudeMode", AltitudeMode));
            result.Add(lookAt);

            var point = new XElement("Point");
            if (AltitudeMode != KMLAltitudeMode.none) point.Add(new XElement("altitudeMode", AltitudeMode));
            // The position goes through a one-element KMLSinglePoint array so it uses the same
            // coordinate formatter as the multipoint types.
            point.Add(new XElement("coordinates", new[] { new KMLSinglePoint(Lat, Lng) { Altitude = Altitude } }.FromCoordinates()));
            result.Add(point);

            if (!string.IsNullOrEmpty(StyleID)) result.Add(new XElement("styleUrl", "#" + StyleID));

            var metadata = ((IHasMetadata)this).MetadataToXElement();
            if (metadata != null) result.Add(metadata);

            return result;
        }

        /// <summary>
        /// Style and Metadata are cloned, and Radius comes along inside the cloned metadata.
        /// </summary>
        public override object Clone() => new KMLPoint(style != null ? style.Clone() as KMLStyle : null, Lat, Lng) { ID = ID, Name = Name, StyleID = StyleID, Description = Description, Altitude = Altitude, AltitudeMode = AltitudeMode, Azimuth = Azimuth, Metadata = Metadata.Clone(), Tag = Tag };
      
        public override bool IsEqual(KMLGeoObject to)
        {
            // Because the class is sealed, only another KMLPoint passes this check.
            if (to.GetType() != GetType()) return false;

            var node = to as KMLPoint;
            if (node == null) return false;

            // Coordinates and azimuth use exact double equality and the name uses string.Compare;
            // Description and ID are not compared.
            return node.Lat == Lat && node.Lng == Lng && node.Altitude == Altitude && node.Azimuth == Azimuth && node.AltitudeMode == AltitudeMode && node.StyleID == StyleID && string.Compare(node.Name, Name) == 0 && Metadata.IsEqual(node.Metadata);
        }

        /// <summary>
        /// Uses eight decimals, not the nine written by ToXElement.
        /// </summary>
        public override string ToString() => Name + ": Lat=" + Lat.ToString("F8", CultureInfo.InvariantCulture) + ", Lng=" + Lng.ToString("F8", CultureInfo.InvariantCulture);
    }
}
