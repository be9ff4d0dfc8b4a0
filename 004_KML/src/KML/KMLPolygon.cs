/*
 * Represents a KML polygon placemark: the outer ring is held in the inherited Points list and any
 * number of inner rings are held in Holes. The XML constructor reads the name, style reference,
 * description, ExtendedData metadata, rings and altitude mode from a Placemark element. ToXElement
 * writes the same data back, with the outer ring first and each non-empty hole as its own
 * innerBoundaryIs. Clone builds new ring lists from cloned points. IsEqual runs the base
 * comparison and then adds a ring-by-ring comparison of the holes.
 */
namespace KML
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;
    using BrariNo;

    public sealed class KMLPolygon : KMLMultipointObject, IXElement
    {
        /// <summary>
        /// Each inner list is one ring; the field starts as an empty list, though the methods below
        /// still handle a null value.
        /// </summary>
        public List<List<KMLSinglePoint>> Holes = new List<List<KMLSinglePoint>>();

        public KMLPolygon() : base()
        {
        }

        public KMLPolygon(KMLStyle style, params KMLSinglePoint[] points) : base(style, points)
        {
        }

        public KMLPolygon(Guid ID, string Name, KMLStyle style, params KMLSinglePoint[] points) : base(ID, Name, style, points)
        {
        }

        public KMLPolygon(KMLStyle style, IEnumerable<KMLSinglePoint> points, KMLMetadata metadataItems) : base(style, points, metadataItems)
        {
        }

        public KMLPolygon(Guid ID, string Name, KMLStyle style, IEnumerable<KMLSinglePoint> points, KMLMetadata metadataItems) : base(ID, Name, style, points, metadataItems)
        {

        }

        public KMLPolygon(KMLFolder parentFolder, XElement node) : base()
        {
            Name = node.nodeValue("name");
            // The '#' is stripped here and added back by ToXElement.
            StyleID = node.nodeValue("styleUrl").Replace("#", "");
            Description = node.nodeValue("description");

            if (parentFolder != null) ParentGUID = parentFolder.ID;

            var extendedData = node.nodeElement(KMLExtenders.nsDEF + "ExtendedData");
            if (extendedData != null)
            {
                var metaItems = extendedData.Elements()
                    .Select(p=> new KMLMetaItem(
                        p.Attribute("name") != null ? p.Attribute("name").Value : string.Empty, 
                        p.nodeValue("displayName"), 
                        p.nodeValue("value")));
                // When metadata names repeat, the first item wins and later duplicates are
                // skipped.
                foreach (var i in metaItems) if (!Metadata.ContainsKey(i.Name)) Metadata.Add(i.Name, i);
            }

            // Only the first outerBoundaryIs and the first innerBoundaryIs are looked up here, to
            // decide which case applies; all inner rings are collected separately below.
            var poly = node.nodeElement(KMLExtenders.nsDEF + "Polygon");
            var outerBoundaryIs = poly.nodeElement(KMLExtenders.nsDEF + "outerBoundaryIs");
            var innerBoundaryIs = poly.nodeElement(KMLExtenders.nsDEF + "innerBoundaryIs");

            if (outerBoundaryIs != null)
            {
                // Each coordinate tuple becomes a KMLSinglePoint built from its first two values,
                // with the third value as the altitude.
                Points = outerBoundaryIs.nodeElement(KMLExtenders.nsDEF + "LinearRing").nodeValue("coordinates")
                    .ToCoordinates()
                    .Select(p => new KMLSinglePoint(p[0], p[1]) { Altitude = p[2] })
                    .ToList();

                // Every innerBoundaryIs, not only the first, becomes one hole, kept in document
                // order.
                Holes = poly.Elements(KMLExtenders.nsDEF + "innerBoundaryIs")
                    .Select(w => w.nodeElement(KMLExtenders.nsDEF + "LinearRing").nodeValue("coordinates")
                        .ToCoordinates()
                        .Select(p => new KMLSinglePoint(p[0], p[1]) { Altitude = p[2] })
                        .ToList())
                    .ToList();
            }
            else if (innerBoundaryIs != null)
            {
                // A polygon that has inner rings but no outer ring uses its first inner ring as
                // the outline and keeps no holes; with neither boundary, Points stays as the base
                // constructor left it.
                Points = innerBoundaryIs.nodeElement(KMLExtenders.nsDEF + "LinearRing").nodeValue("coordinates")
                    .ToCoordinates()
                    .Select(p => new KMLSinglePoint(p[0], p[1]) { Altitude = p[2] })
                    .ToList();
            }

            // The mode is matched case-insensitively and a missing altitudeMode maps to none; a
            // value that is not a KMLAltitudeMode member makes Enum.Parse throw.
            AltitudeMode = (KMLAltitudeMode)Enum.Parse(typeof(KMLAltitudeMode),
                poly.nodeValue("altitudeMode", KMLAltitudeMode.none.ToString()), true);
        }

        public override XElement ToXElement()
        {
            var result = new XElement("Placemark", new XElement("name", Name));

            if (!string.IsNullOrEmpty(StyleID)) result.Add(new XElement("styleUrl", "#" + StyleID));
            if (!string.IsNullOrEmpty(Description)) result.Add(new XElement("description", Description));

            // The outer ring is always written, even when Points is empty.
            var coords = new XElement("Polygon",
                new XElement("outerBoundaryIs",
                    new XElement("LinearRing",
                        new XElement("coordinates", Points.FromCoordinates()))));
            // AddFirst places altitudeMode ahead of outerBoundaryIs inside Polygon.
            if (AltitudeMode != KMLAltitudeMode.none) coords.AddFirst(new XElement("altitudeMode", AltitudeMode.ToString()));
            if (Holes != null && Holes.Any())
            {
                   // Empty holes are skipped, so a polygon whose only hole is empty writes no
                   // innerBoundaryIs at all.
                   var holes = Holes
                       .Where(p=>p.Any())
                       .Select(p=> new XElement("innerBoundaryIs", new XElement("LinearRing", new XElement("coordinates", p.FromCoordinates()))));
                coords.Add(holes);
            }
            result.Add(coords);

            var metadata = ((IHasMetadata)this).MetadataToXElement();
            if (metadata != null) result.Add(metadata);

            return result;
        }

        public override object Clone()
        {
            var result = new KMLPolygon(ID, Name,
                style != null ? style.Clone() as KMLStyle : null,
                Points.Select(p=>p.Clone() as KMLSinglePoint).ToArray())
            {
                // Holes starts as a new list and is filled below, so a source whose Holes is null
                // yields an empty list rather than null.
                Holes = new List<List<KMLSinglePoint>>(),
                StyleID = StyleID,
                Description = Description,
                AltitudeMode = AltitudeMode,
                Metadata = Metadata.Clone(),
                Tag = Tag
            };

            // Each hole is rebuilt as a new list of cloned points.
            if (Holes != null) result.Holes.AddRange(Holes.Select(p=>
            {
                var newHole = new List<KMLSinglePoint>();
                newHole.AddRange(p.Select(w => (w.Clone() as KMLSinglePoint)));
                return newHole;
            }));

            return result;
        }

        public override bool IsEqual(KMLGeoObject to)
        {
            // The holes are compared only after the base comparison passes.
            if (!base.IsEqual(to)) return false;
            var node = (KMLPolygon)to;

            // Holes that are null on one side only make the polygons unequal; null on both sides
            // counts as equal.
            if (node.Holes == null && Holes != null || node.Holes != null && Holes == null) return false;
            if (node.Holes != null && Holes != null && node.Holes.Count != Holes.Count) return false;
            
            // Holes are compared in order, point by point, on Lat, Lng and Altitude with exact
            // equality. The same rings listed in another order, or a ring starting at a different
            // vertex, therefore compare unequal.
            if (Holes != null && node.Holes != null)
            for(int i=0; i<Holes.Count; i++)
            {
                var myHoleI = Holes[i];
                var nodeHoleI = node.Holes[i];
                if (myHoleI.Count != nodeHoleI.Count) return false;
                for (int w = 0; w < myHoleI.Count; w++)
                    if (myHoleI[w].Lat != nodeHoleI[w].Lat || myHoleI[w].Lng != nodeHoleI[w].Lng || myHoleI[w].Altitude != nodeHoleI[w].Altitude) return false;
            }

            return true;
        }
        /// <summary>
        /// Points gives the size of the outer ring, and Holes gives the number of inner rings.
        /// </summary>
        public override string ToString() => Name + ": Points=" + Points.Count + ", Holes=" + Holes.Count();
    }
}
