using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace KML
{
    /// <summary>
    /// Namespaces and helpers for reading and writing KML tags.
    /// </summary>
    public static class KMLExtenders
    {
        public static readonly XNamespace nsDEF = "http://www.opengis.net/kml/2.2";
        public static readonly XNamespace nsATOM = "http://www.w3.org/2005/Atom";
        public static readonly XNamespace nsGX = "http://www.google.com/kml/ext/2.2";
        public static readonly CultureInfo ci = CultureInfo.InvariantCulture;

        /// <summary>
        /// Puts the element and its children, which have no or the default namespace, into the xmlns namespace.
        /// </summary>
        public static void SetDefaultXmlNamespace(this XElement xelem, XNamespace xmlns)
        {
            if (xelem.Name.Namespace == XNamespace.None || xelem.Name.Namespace == xelem.GetDefaultNamespace())
                xelem.Name = xmlns + xelem.Name.LocalName;
            foreach (var e in xelem.Elements())
                e.SetDefaultXmlNamespace(xmlns);
        }

        /// <summary>
        /// The value of the child tag, or def if the node or the tag is missing.
        /// </summary>
        public static string nodeValue(this XElement node, string name, string def = "")
        {
            var e = node.nodeElement(nsDEF + name);
            return e != null ? e.Value : def;
        }

        public static XElement nodeElement(this XElement node, XName name)
        {
            return node != null ? node.Element(name) : null;
        }

        /// <summary>
        /// Converts KML coordinates "lng,lat[,alt] ..." to the list of [lat, lng, alt].
        /// </summary>
        public static List<double[]> ToCoordinates(this string coordinates)
        {
            return coordinates.Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(p => p.Split(',').Select(w => double.Parse(w, ci)).ToArray())
                .Select(p => new[] { p[1], p[0], p.Length > 2 ? p[2] : 0 })
                .ToList();
        }

        /// <summary>
        /// Converts the points to KML coordinates "lng,lat,alt ...".
        /// </summary>
        public static string FromCoordinates(this IEnumerable<KMLSinglePoint> points)
        {
            return string.Join(" ", points.Select(p => p.Lng.ToString("R", ci) + "," + p.Lat.ToString("R", ci) + "," + p.Altitude.ToString("R", ci)));
        }

        /// <summary>
        /// Converts KML color "aabbggrr" to Color; a missing color gives Color.Empty.
        /// </summary>
        public static Color ToColor(string color)
        {
            if (string.IsNullOrEmpty(color)) return Color.Empty;
            var c = uint.Parse(color.Trim().TrimStart('#'), NumberStyles.HexNumber);
            return Color.FromArgb((int)(c >> 24), (int)(c & 0xFF), (int)((c >> 8) & 0xFF), (int)((c >> 16) & 0xFF));
        }

        public static bool IsEqual(this Color c, Color to)
        {
            return c.ToArgb() == to.ToArgb();
        }
    }
}
