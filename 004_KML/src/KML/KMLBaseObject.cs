using System;
using System.Linq;
using System.Xml.Linq;

namespace KML
{
    /// <summary>
    /// Object which has a metadata collection that is written as the ExtendedData tag.
    /// </summary>
    public interface IHasMetadata
    {
        XElement MetadataToXElement();
    }

    /// <summary>
    /// Base class for all objects of a KML file: folders and geo objects.
    /// </summary>
    public abstract class KMLBaseObject : ICloneable, BrariNo.IXElement, IHasMetadata
    {
        public string Name;
        public string Description;
        public Guid ID = Guid.NewGuid();
        public Guid ParentGUID;
        public KMLMetadata Metadata;
        public object Tag;

        public abstract XElement ToXElement();

        public abstract object Clone();

        XElement IHasMetadata.MetadataToXElement()
        {
            if (Metadata == null || !Metadata.Any()) return null;
            return new XElement("ExtendedData", Metadata.Select(p => p.Value.ToXElement()));
        }
    }
}
