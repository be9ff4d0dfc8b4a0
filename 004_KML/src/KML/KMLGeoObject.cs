namespace KML
{
    /// <summary>
    /// Geo object class object. This class is used for _ALL_ objects which have a geo feature associated with them.
    /// </summary>
    public abstract class KMLGeoObject : KMLBaseObject, BrariNo.IXElement
    {
        /// <summary>
        /// The ID of use style for the object
        /// </summary>
        public string StyleID;
        public KMLAltitudeMode AltitudeMode;
        internal KMLStyle style;
        
        /// <summary>
        /// Initialize new geo object
        /// </summary>
        internal KMLGeoObject()
        {
            Metadata = new KMLMetadata();
        }

        public abstract bool IsEqual(KMLGeoObject to);
    }
}
