using System;
using System.Globalization;

namespace KML
{
    /// <summary>
    /// A single point is the holder item for individual lats/lngs inside an object.
    /// </summary>
    public sealed class KMLSinglePoint : ICloneable
    {
        /// <summary>
        /// The latitude coordinate.
        /// </summary>
        public double Lat;

        /// <summary>
        /// The longitude coordinate.
        /// </summary>
        public double Lng;

        /// <summary>
        /// The altitude coordinate, in meters.
        /// </summary>
        public double Altitude;

        public KMLSinglePoint(double _lat, double _lng)
        {
            Lat = _lat;
            Lng = _lng;
        }
        /// <summary>
        /// Returns a copy of the object.
        /// </summary>
        /// <returns>A copy of the object.</returns>
        public object Clone()
        {
            return new KMLSinglePoint(Lat, Lng){Altitude = Altitude};
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        public override string ToString()
        {
            return Lat.ToString(@"F8", CultureInfo.InvariantCulture) + @", " + Lng.ToString(@"F8", CultureInfo.InvariantCulture);
        }
    }
}
