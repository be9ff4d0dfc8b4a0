using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace KML
{
    /// <summary>
    /// Folder of a KML file, holds other folders and geo objects.
    /// </summary>
    public class KMLFolder : KMLBaseObject, BrariNo.IXElement
    {
        public List<KMLBaseObject> Items;

        public KMLFolder()
        {
            Items = new List<KMLBaseObject>();
            Metadata = new KMLMetadata();
        }

        public KMLFolder(KMLFolder parent, XElement node, int defaultPointRadius) : this()
        {
            var nse = KMLExtenders.nsDEF;
            Name = node.nodeValue("name");
            Description = node.nodeValue("description");
            if (parent != null) ParentGUID = parent.ID;

            foreach (var p in node.Elements())
            {
                if (p.Name == nse + "Folder")
                    Items.Add(new KMLFolder(this, p, defaultPointRadius));
                else if (p.Name != nse + "Placemark")
                    continue;
                else if (p.Element(nse + "Point") != null)
                    Items.Add(new KMLPoint(this, p, defaultPointRadius));
                else if (p.Element(nse + "LineString") != null)
                    Items.Add(new KMLPolyline(this, p));
                else if (p.Element(nse + "Polygon") != null)
                    Items.Add(new KMLPolygon(this, p));
            }
        }

        /// <summary>
        /// All objects of the folder and of its subfolders.
        /// </summary>
        public IEnumerable<KMLBaseObject> Flatten()
        {
            foreach (var item in Items)
            {
                yield return item;
                var folder = item as KMLFolder;
                if (folder != null)
                    foreach (var sub in folder.Flatten())
                        yield return sub;
            }
        }

        public override XElement ToXElement()
        {
            var result = new XElement("Folder", new XElement("name", Name));
            if (!string.IsNullOrEmpty(Description)) result.Add(new XElement("description", Description));

            var metadata = ((IHasMetadata)this).MetadataToXElement();
            if (metadata != null) result.Add(metadata);

            result.Add(Items.Select(p => p.ToXElement()));
            return result;
        }

        public override object Clone()
        {
            return new KMLFolder
            {
                ID = ID,
                Name = Name,
                Description = Description,
                ParentGUID = ParentGUID,
                Metadata = Metadata.Clone(),
                Tag = Tag,
                Items = Items.Select(p => p.Clone() as KMLBaseObject).ToList()
            };
        }

        public override string ToString()
        {
            return Name + @": Items=" + Items.Count;
        }
    }
}
