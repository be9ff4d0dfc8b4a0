using System;
using System.Linq;
using System.Collections.Generic;

namespace KML
{
    /// <summary>
    /// KMLMultipointObject serves as a base for the KMLPoint, KMLPolyline and KMLPolygon classes.
    /// Each class has only one field (Points) that holds the individual KMLSinglePoint geometry group.
    /// The KMLMultipointObject holds a Points field as well, and handles the sole read
    /// and write tasks from and to that field. Specific objects, such as the KMLPoints has a simple implementation of the Points
    /// field as KMLMultipointObject.Points.First or since the KMLPoint only allows one single location geometry also as:
    /// KMLPoint.Point.
    /// KMLPolyline and KMLPolygon implement their unique Points (KMLPolygon implements InnerPoints as well) fields as a wrapper to the
    /// base KMLMultipointObject's Points.
    /// </summary>
    public abstract class KMLMultipointObject : KMLGeoObject, BrariNo.IXElement
    {
        /// <summary>
        /// The collection of individual KMLSinglePoint items which define the geometry of this object.
        /// </summary>
        public List<KMLSinglePoint> Points;

        #region Constructors & some methods

        /// <summary>
        /// Constructor for a new all multi-point object. Don't use this constructor, better use a specific derived object
        /// instead.
        /// </summary>
        protected KMLMultipointObject()
        {
        }

        /// <summary>
        /// Constructor for a new all multi-point object. Don't use this constructor, better use a specific derived object
        /// instead.
        /// </summary>
        /// <param name="style">The Style of this object.</param>
        /// <param name="points">The collection points of this object.</param>
        protected KMLMultipointObject(KMLStyle style, IEnumerable<KMLSinglePoint> points)
        {
            this.style = style;
            StyleID = style != null ? style.ID : null;
            Name = "";
            Points = points.ToList();
        }

        /// <summary>
        /// Constructor for a new all multi-point object. Don't use this constructor, better use a specific derived object
        /// instead.
        /// </summary>
        /// <param name="style">The Style of this object.</param>
        /// <param name="points">The collection points of this object.</param>
        /// <param name="metadataItems">
        /// The collection of metadata items which should be used to identify this object.
        /// </param>
        protected KMLMultipointObject(KMLStyle style, IEnumerable<KMLSinglePoint> points, KMLMetadata metadataItems)
        {
            this.style = style;
            StyleID = style != null ? style.ID : null;
            Name = "";
            Points = points.ToList();
            Metadata = metadataItems ?? new KMLMetadata();
        }

        /// <summary>
        /// Constructor for a new all multi-point object. Don't use this constructor, better use a specific derived object
        /// instead.
        /// </summary>
        /// <param name="ID">The specified ID of this object.</param>
        /// <param name="Name">The Name of this object.</param>
        /// <param name="style">The Style of this object.</param>
        /// <param name="points">The collection points of this object.</param>
        protected KMLMultipointObject(Guid ID, string Name, KMLStyle style,
            IEnumerable<KMLSinglePoint> points)
        {
            this.Name = Name;
            this.style = style;
            StyleID = style != null ? style.ID : null;
            Points = points.ToList();
            this.ID = ID;
        }

        /// <summary>
        /// Constructor for a new all multi-point object. Don't use this constructor, better use a specific derived object
        /// instead.
        /// </summary>
        /// <param name="ID">The specified ID of this object.</param>
        /// <param name="Name">The Name of this object.</param>
        /// <param name="style">The Style of this object.</param>
        /// <param name="points">The collection points of this point.</param>
        /// <param name="metadataItems">
        /// The collection of metadata items which should be used to identify this object.
        /// </param>
        protected KMLMultipointObject(Guid ID, string Name, KMLStyle style,
            IEnumerable<KMLSinglePoint> points, KMLMetadata metadataItems)
        {
            this.Name = Name;
            this.style = style;
            StyleID = style != null ? style.ID : null;
            Points = points.ToList();
            Metadata = metadataItems ?? new KMLMetadata();
            this.ID = ID;
        }

        #endregion

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        public override string ToString()
        {
            return Name + @": Points=" + Points.Count;
        }

        public override bool IsEqual(KMLGeoObject to)
        {
            var mp = to as KMLMultipointObject;
            if (mp == null)
                return false;

            if (mp.Points.Count != Points.Count || mp.StyleID != StyleID || mp.AltitudeMode != AltitudeMode ||
                mp.Description != Description || !mp.Metadata.IsEqual(Metadata) || mp.Name != Name)
                return false;

            for (int x = 0; x < Points.Count; x++)
            {
                if (mp.Points[x].Altitude != Points[x].Altitude ||
                    mp.Points[x].Lat != Points[x].Lat ||
                    mp.Points[x].Lng != Points[x].Lng)
                    return false;
            }

            return Metadata.IsEqual(to.Metadata);
        }
    }
}
