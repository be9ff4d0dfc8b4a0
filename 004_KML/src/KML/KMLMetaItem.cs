using System;
using System.Xml.Linq;

namespace KML
{
    /// <summary>
    /// One item which should be placed in the Metadata dictionary of a KMLBaseObject.
    /// </summary>
    public sealed class KMLMetaItem : ICloneable, BrariNo.IXElement
    {
        public string Name;
        public string DisplayName;
        public string Value;

        /// <summary>
        /// Constructor for a new KML metadata item.
        /// </summary>
        /// <param name="name">The name of the item. This value is extremely important as the Name value is unique per dictionary object.</param>
        /// <param name="value">The value of the item.</param>
        public KMLMetaItem(string name, string value)
        {
            Name = name;
            Value = value;
        }

        /// <summary>
        /// Constructor for a new KML metadata item.
        /// </summary>
        /// <param name="name">The name of the item. This value is extremely important as the Name value is unique per dictionary object.</param>
        /// <param name="displayName">The desired display name of the data item.</param>
        /// <param name="value">The value of the item.</param>
        public KMLMetaItem(string name, string displayName, string value)
        {
            Name = name;
            Value = value;
            DisplayName = displayName;
        }

        public XElement ToXElement()
        {
            XElement x = new XElement("Data",
                new XAttribute("name", Name),
                new XElement("value", Value));
            if (!string.IsNullOrEmpty(DisplayName))
                x.Add(new XElement("displayName", DisplayName));
            return x;
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        public object Clone()
        {
            return new KMLMetaItem(Name, DisplayName, Value);
        }

        /// <summary>
        /// Returns a string representation of this metadata item.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            return Name + @": " + Value;
        }
    }
}
