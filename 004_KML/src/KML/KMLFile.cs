using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Linq;
using Ionic.Zip;

namespace KML
{
    /// <summary>
    /// KMLFile should be used to any work, import or export work with KML files.
    /// Typically, the KMLFile will be loaded with one of the Stream, path or XDocument constructors.
    /// Saving is done by converting the file with ToXDocument.
    /// The styles which are used by the geo object members are cached into a Styles dictionary with their respective string key.
    /// Usually the style key is equal or based on the style name.
    /// </summary>
    public sealed class KMLFile : KMLFolder, ICloneable, BrariNo.IXElement
    {
        public Dictionary<string, KMLStyle> Styles;
        private Dictionary<string, KMLStyleMap> StyleMap;

        #region Properties

        /// <summary>
        /// Selects a Style from the collection, filtered by its key
        /// </summary>
        /// <param name="id">The unique key</param>
        /// <returns>If the style with the key exists, the Style associated with the key, or null otherwise.</returns>
        public KMLStyle this[string id]
        {
            get
            {
                if (string.IsNullOrEmpty(id))
                    return null;
                // A key in Styles takes priority; a StyleMap key resolves to the style named by
                // its styleIdNormal, so highlight styles are never returned here.
                return Styles.ContainsKey(id)
                    ? Styles[id]
                    : StyleMap.ContainsKey(id) ? Styles[StyleMap[id].styleIdNormal] : null;
            }
        }

        #endregion

        #region Constructors & co

        /// <summary>
        /// Constructor for a new KMLFile, based on the list of BaseObjects which it should contain.
        /// </summary>
        /// <param name="name">The name of the KML file</param>
        /// <param name="objects">The objects that will be placed into the KML file</param>
        public KMLFile(string name, params KMLBaseObject[] objects)
        {
            Items = new List<KMLBaseObject>();

            Name = name;
            Styles = new Dictionary<string, KMLStyle>();
            StyleMap = new Dictionary<string, KMLStyleMap>();
            Metadata = new KMLMetadata();

            // Styles are gathered only from the objects themselves. When several objects share a
            // StyleID, the first style found is kept.
            Items = objects.ToList();
            foreach (KMLBaseObject obj in objects)
                fetchStyles(obj);
        }

        /// <summary>
        /// Loads a KML/KMZ file from a stream.
        /// </summary>
        /// <param name="from">The input stream</param>
        /// <param name="defaultPointRadius">The radius (in meters) of a point which doesn't have the radius suffix (RP:n).</param>
        /// <param name="isKMZ">True if file if KMZ</param>
        public KMLFile(Stream from, int defaultPointRadius, bool isKMZ = false)
        {
            processXDocument(isKMZ ? getFromKMZ(from) : XDocument.Load(from), defaultPointRadius);
        }

        /// <summary>
        /// Loads a KML/KMZ file from a path.
        /// </summary>
        /// <param name="from">The path to load the file from</param>
        /// <param name="defaultPointRadius">The radius (in meters) of a point which doesn't have the radius suffix (RP:n).</param>
        public KMLFile(string from, int defaultPointRadius)
        {
            // The extension check ignores case, and a KMZ file is read fully into memory.
            processXDocument(Path.GetExtension(from).ToLower() == ".kmz" ? getFromKMZ(new MemoryStream(File.ReadAllBytes(from))) : XDocument.Load(from), defaultPointRadius);
        }

        /// <summary>
        /// Loads a KML/KMZ file from an XDocument.
        /// </summary>
        /// <param name="from">The document to load</param>
        /// <param name="defaultPointRadius">The radius (in meters) of a point which doesn't have the radius suffix (RP:n).</param>
        public KMLFile(XDocument from, int defaultPointRadius)
        {
            processXDocument(from, defaultPointRadius);
        }

        private XDocument getFromKMZ(Stream stm)
        {
            var z = ZipFile.Read(stm);
            var ms = new MemoryStream();

            // The first .kml entry in archive order is used. First throws when the archive has
            // none.
            z.First(p => Path.GetExtension(p.FileName).ToLower() == ".kml").Extract(ms);
            // The stream must be rewound after extraction, or XDocument.Load would start reading
            // at its end.
            ms.Position = 0;

            return XDocument.Load(ms);
        }
        #endregion

        #region Implementation of IKMLCloneable

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        public override object Clone()
        {
            // The initializer replaces the style dictionaries the constructor gathered from the
            // cloned items with copies of this file's own dictionaries. Metadata is a new
            // instance, not a copy.
            return new KMLFile(Name,
                Items.Select(p => p.Clone() as KMLBaseObject).ToArray())
            {
                Styles = Styles != null
                    ? Styles.ToDictionary(p => p.Key, p => p.Value.Clone() as KMLStyle)
                    : null,
                StyleMap = StyleMap != null
                    ? StyleMap.ToDictionary(p => p.Key, p => p.Value.Clone() as KMLStyleMap)
                    : null
            };
        }

        #endregion

        #region Styles cleaning

        /// <summary>
        /// Cleans up the styles collection by removing all styles which are not referenced by any of the collection objects.
        /// </summary>
        public void CleanupStyles()
        {
            var stylesInObjects =
                Flatten().OfType<KMLGeoObject>().Select(p => p.StyleID).Where(p => !string.IsNullOrEmpty(p)).Distinct()
                    .ToArray();
            // A style is kept if a geo object uses it, if a StyleMap has the same key, or if any
            // map names it as normal or highlight. StyleMap itself is never pruned.
            var keys =
                Styles.Where(
                    p =>
                        !stylesInObjects.Contains(p.Key) && !StyleMap.ContainsKey(p.Key) &&
                        StyleMap.All(w => w.Value.styleIdHighlight != p.Key) &&
                        StyleMap.All(w => w.Value.styleIdNormal != p.Key)).ToArray();
            foreach (var key in keys)
                Styles.Remove(key.Key);
        }

        #endregion

        #region KMZLoad/KMLLoad

        private XElement getDocumentNode(XDocument x)
        {
            var nse = KMLExtenders.nsDEF;
            var returnXElement = x.Root.Element(nse + "Document");
            if (returnXElement == null)
            {
                //Document may have empty or invalid default namespace
                KMLExtenders.SetDefaultXmlNamespace(x.Root, nse);
                returnXElement = x.Root.Element(nse + "Document") ?? x.Root;
            }

            if (returnXElement == null)
            {
                #region NetworkLink
                //No Root node in document (kml type), possibly NetworkLink only (pointing to linked file), attempt to load the linked
                //Document/kml node
                var n = x.Root.Element(nse + "NetworkLink");
                if (n == null) throw new InvalidDataException("Invalid KML file, no Document/kml node");
                var l = n.Element(nse + "Link");
                if (l == null) throw new InvalidDataException("Invalid KML file, no NetworkLink/Link node");
                var href = l.Element(nse + "href");
                if (href == null) throw new InvalidDataException("Invalid KML file, no NetworkLink/Link/href node");
                var lnk = href.Value;
                System.Diagnostics.Trace.WriteLine(@"Download from: " + lnk, @"KML");
                var ms = new MemoryStream(new WebClient().DownloadData(lnk));
                var linked = getDocumentNode(Path.GetExtension(lnk).ToLower() == ".kmz"
                    ? getFromKMZ(ms)
                    : XDocument.Load(ms));
                returnXElement = new XElement(nse + "Document", linked.Elements());
                #endregion
            }
            
            return returnXElement;
        }

        private void prepareNode(XElement n)
        {
            var nse = KMLExtenders.nsDEF;

            // The NetworkLinks are copied to an array first because ReplaceWith below changes the
            // element collection being enumerated.
            var networkLinks = n.Elements().Where(p => p.Name == nse + "NetworkLink").ToArray();
            foreach (var nl in networkLinks)
            {
                var lnk = nl.Element(nse + "Link").Element(nse + "href").Value;
                Uri uri;
                // Only absolute http or https links are followed; anything else stops the whole
                // load.
                if (!Uri.TryCreate(lnk, UriKind.Absolute, out uri) || uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps)
                    throw new InvalidDataException("Invalid KML file, NetworkLink/Link/href is not an http address: " + lnk);
                //A link back to a document that encloses it is loaded there already
                if (nl.Ancestors().Any(p => p.Annotation<string>() == lnk)) continue;
                System.Diagnostics.Trace.WriteLine(@"Download from: " + lnk, @"KML");

                var ms = new MemoryStream(new WebClient().DownloadData(uri));
                var folder = getDocumentNode(Path.GetExtension(lnk).ToLower() == ".kmz"
                    ? getFromKMZ(ms)
                    : XDocument.Load(ms));
                var name = folder.Element(nse + "name");

                // The Folder takes the linked document's name, or the file name from the link when
                // it has none.
                var linked = new XElement(nse + "Folder", new XElement(nse + "name", name != null ? name.Value : Path.GetFileName(lnk)), folder.Elements());
                // The link is stored as an annotation on the inserted Folder so that NetworkLinks
                // nested inside it can see which links enclose them and skip cycles.
                linked.AddAnnotation(lnk);
                nl.ReplaceWith(linked);
            }
            // This recursion runs after the replacements, so Folders inserted from linked files
            // are expanded in turn, to any depth.
            foreach (var xElement in n.Elements())
                prepareNode(xElement);
        }

        private void processXDocument(XDocument x, int defaultPointRadius)
        {
            var nse = KMLExtenders.nsDEF;
            XElement root = getDocumentNode(x);
            prepareNode(root);
            
            Name = root.nodeValue("name");
            // Only Style and StyleMap elements directly under the document are read. When IDs
            // repeat, the first element wins instead of ToDictionary throwing on a duplicate key.
            Styles =
                root.Elements(nse + "Style")
                    .Select(p => new KMLStyle(p))
                    .GroupBy(p => p.ID).ToDictionary(p => p.Key, p => p.First());
            StyleMap =
                root.Elements(nse + "StyleMap")
                    .Select(p => new KMLStyleMap(p))
                    .GroupBy(p => p.ID).ToDictionary(p => p.Key, p => p.First());

            #region Objects

            Items = new List<KMLBaseObject>();
            Metadata = new KMLMetadata();
            var namePlacemark = nse + "Placemark";
            var nameFolder = nse + "Folder";
            var namePoint = nse + "Point";
            var nameLine = nse + "LineString";
            var namePoly = nse + "Polygon";

            // Placemarks with no Point, LineString or Polygon are dropped, and document order is
            // preserved.
            foreach (var p in root.Elements().Where(p => p.Name == nameFolder || p.Name == namePlacemark))
            {
                if (p.Name == nameFolder)
                    Items.Add(new KMLFolder(this, p, defaultPointRadius));
                else if (p.Element(namePoint) != null)
                    Items.Add(new KMLPoint(this, p, defaultPointRadius));
                else if (p.Element(nameLine) != null)
                    Items.Add(new KMLPolyline(this, p));
                else if (p.Element(namePoly) != null)
                    Items.Add(new KMLPolygon(this, p));
            }

            #endregion
        }

        #endregion 

        private void fetchStyles(KMLBaseObject obj)
        {
            if (obj is KMLFolder)
            {
                KMLFolder folder = obj as KMLFolder;
                foreach (KMLBaseObject o in folder.Items)
                    fetchStyles(o);
            }
            else if (obj is KMLGeoObject)
            {
                var o = obj as KMLGeoObject;
                // A style is registered only when the object has both a style and a non-empty
                // StyleID.
                if (o.style != null)
                    if (!string.IsNullOrEmpty(o.StyleID))
                        if (!Styles.ContainsKey(o.StyleID))
                            Styles.Add(o.StyleID, o.style);
            }
        }

        /// <summary>
        /// Removes duplicate styles from the collection and updates the objects and style maps to use reference the correct style key.
        /// This is used to optimize the KML file size, mainly for more complex data sets.
        /// It returns an array of XElements which should be used by ToXDocument for the final document.
        /// </summary>
        /// <param name="items">The items to remove</param>
        /// <returns></returns>
        private XElement[] removeDuplicatesWithObjectsUpdate(Dictionary<string, KMLStyle> items)
        {
            // Only this copy loses entries, so Styles keeps every key. The geo objects and style
            // maps, however, are changed in place.
            var rets = new Dictionary<string, KMLStyle>(items);
            var geoObjects = Flatten().OfType<KMLGeoObject>().ToArray();

            // Styles count as duplicates only when GetHash matches. The first key of each group is
            // kept. For example, if "a", "b" and "c" share a hash, objects and maps that use "b"
            // or "c" are pointed at "a", and only "a" is written.
            foreach (var x in rets.GroupBy(p => p.Value.GetHash(), p => p.Key).Where(p => p.Count() > 1))
            {
                var idToLeave = x.First();
                foreach (var id in x.Skip(1))
                {
                    foreach (var obj in geoObjects.Where(w => w.StyleID == id))
                        obj.StyleID = idToLeave;
                    foreach (var map in StyleMap.Values.Where(w => w.styleIdNormal == id))
                        map.styleIdNormal = idToLeave;
                    foreach (var map in StyleMap.Values.Where(w => w.styleIdHighlight == id))
                        map.styleIdHighlight = idToLeave;
                    rets.Remove(id);
                }
            }

            return rets.Select(p => p.Value.ToXElement()).ToArray();
        }

        #region Implementation of ISerializableKML

        /// <summary>
        /// Outputs to an XML document.
        /// </summary>
        /// <returns></returns>
        public XDocument ToXDocument()
        {
            var nsATOM = KMLExtenders.nsATOM;
            var nsGX = KMLExtenders.nsGX;
            // ToXDocument has a side effect. removeDuplicatesWithObjectsUpdate runs while the
            // arguments are evaluated, before the lazy StyleMap and Items selections are
            // enumerated, so maps and objects are written with their remapped style IDs. The
            // elements are built without a namespace, and the default KML namespace is applied
            // afterwards.
            XDocument x = new XDocument(new XElement("kml",
                        new XAttribute(XNamespace.Xmlns + "gx", nsGX),
                        new XAttribute(XNamespace.Xmlns + "atom", nsATOM),
                        new XElement("Document",
                            new XElement("name", Name),
                            StyleMap.Select(p => p.Value.ToXElement()),
                            removeDuplicatesWithObjectsUpdate(Styles),
                            Items.Select(p => p.ToXElement()))));
            KMLExtenders.SetDefaultXmlNamespace(x.Root, KMLExtenders.nsDEF.NamespaceName);
            return x;
        }

        #endregion
    }
}
