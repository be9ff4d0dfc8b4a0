/*
 * Represents a KML line-string placemark whose vertices are held in the inherited Points list.
 * Most constructors only forward to KMLMultipointObject. The XML constructor reads the name, style
 * reference, description, LineString coordinates and ExtendedData metadata, and ToXElement writes
 * them back. AltitudeMode is copied by Clone and compared by IsEqual, but it is neither read from
 * nor written to XML here.
 */
namespace KML
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;
    using BrariNo;

    public sealed class KMLPolyline : KMLMultipointObject, IXElement
    {
        public KMLPolyline() : base()
        {
        }

        public KMLPolyline(KMLStyle style, IEnumerable<KMLSinglePoint> points) : base(style, points)
        {
        }

        public KMLPolyline(Guid ID, string Name, KMLStyle style, IEnumerable<KMLSinglePoint> points)
        : base(ID, Name, style, points)
        {
 
        }

        public KMLPolyline(KMLStyle style, IEnumerable<KMLSinglePoint> points, KMLMetadata metadataItems) : base(style, points, metadataItems)
        {
        }

        public KMLPolyline(Guid ID, string Name, KMLStyle style, IEnumerable<KMLSinglePoint> points, KMLMetadata metadataItems) : base(ID, Name, style, points, metadataItems)
        {
        }

        public KMLPolyline(KMLFolder parentFolder, XElement node) : base()
        {
            Name = node.nodeValue("name");
            // The '#' is stripped here and added back by ToXElement.
            StyleID = node.nodeValue("styleUrl").Replace("#", "");
            // An empty string is passed as the default for a missing description.
            Description = node.nodeValue("description", "");

            // Each coordinate tuple becomes a KMLSinglePoint built from its first two values, with
            // the third value as the altitude.
            Points = node.nodeElement(KMLExtenders.nsDEF + "LineString").nodeValue("coordinates")
                .ToCoordinates()
                .Select(p => new KMLSinglePoint(p[0], p[1]) { Altitude = p[2] })
                .ToList();

            if (parentFolder != null) ParentGUID = parentFolder.ID;

            var extendedData = node.nodeElement(KMLExtenders.nsDEF + "ExtendedData");
            if (extendedData != null)
            {
                var metaItems = extendedData.Elements()
                    .Select(p => new KMLMetaItem(p.Attribute("name") != null ? p.Attribute("name").Value : string.Empty, p.nodeValue("displayName"), p.nodeValue("value")));
                // When metadata names repeat, the first item wins and later duplicates are
                // skipped.
                foreach (var i in metaItems) if (!Metadata.ContainsKey(i.Name)) Metadata.Add(i.Name, i);
            }
        }

        public override XElement ToXElement()
        {
            // The description element is always written, even when empty, and styleUrl comes after
            // LineString, unlike the element order used in KMLPoint and KMLPolygon.
            var result = new XElement("Placemark", new XElement("name", Name),
                    new XElement("description", Description),
                    new XElement("LineString", new XElement("coordinates", Points.FromCoordinates())));
            if (!string.IsNullOrEmpty(StyleID)) result.Add(new XElement("styleUrl", "#" + StyleID));

            var metadata = ((IHasMetadata)this).MetadataToXElement();
            if (metadata != null) result.Add(metadata);

            return result;
        }

        /// <summary>
        /// Points are cloned one by one into a new array, and the style is cloned when present.
        /// </summary>
        public override object Clone() => new KMLPolyline(ID, Name, style != null ? style.Clone() as KMLStyle : null, Points.Select(p=>p.Clone() as KMLSinglePoint).ToArray()) { StyleID = StyleID, Description = Description, AltitudeMode = AltitudeMode, Metadata = Metadata.Clone(), Tag = Tag };

        public override bool IsEqual(KMLGeoObject to)
        {
            // Any KMLMultipointObject is accepted, so a KMLPolygon with matching points, name,
            // style, description and metadata compares equal from this side; holes are not
            // examined.
            var node = to as KMLMultipointObject;
            if (node == null) return false;
            else if (node.Points.Count != Points.Count
                || node.StyleID != StyleID
                || node.AltitudeMode != AltitudeMode
                || node.Description != Description
                || !node.Metadata.IsEqual(Metadata)
                || string.Compare(node.Name, Name) != 0) return false;

            // Vertices are compared pairwise by index with exact equality, and the count check
            // above ensures node.Points[i] exists for every i. For example, the same points in
            // reverse order compare unequal.
            return !Points.Where((t, i) => node.Points[i].Altitude != t.Altitude || node.Points[i].Lat != t.Lat || node.Points[i].Lng != t.Lng).Any();
        }
    }
}
