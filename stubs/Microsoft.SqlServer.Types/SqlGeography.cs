// Stand-in for Microsoft.SqlServer.Types (SqlGeography, SqlGeographyBuilder): the members 001_ZalreZo calls,
// with the geometry work done by NetTopologySuite; distances and lengths in metres on the WGS-84 ellipsoid.
// Not Microsoft code.
using System;
using System.Data.SqlTypes;
using NetTopologySuite.Geometries;
using NetTopologySuite.IO;

namespace Microsoft.SqlServer.Types
{
    public enum OpenGisGeographyType
    {
        Point = 1,
        LineString = 2
    }

    /// <summary>Geography on WGS-84: held as a NetTopologySuite shape with x = longitude, y = latitude (degrees).</summary>
    public class SqlGeography
    {
        const double A = 6378137.0, F = 1 / 298.257223563, B = A * (1 - F);

        internal readonly Geometry Shape;

        public SqlGeography()
        {
            Shape = new GeometryFactory().CreateGeometryCollection();
        }

        internal SqlGeography(Geometry shape)
        {
            Shape = shape;
        }

        /// <summary>Well-known binary: x is the longitude, y the latitude.</summary>
        public static SqlGeography STGeomFromWKB(SqlBytes wkbGeography, int srid)
        {
            Geometry shape = new WKBReader().Read(wkbGeography.Value);
            shape.SRID = srid;
            return new SqlGeography(shape);
        }

        /// <summary>Containment and crossing are tested on the longitude/latitude plane.</summary>
        public SqlBoolean STIntersects(SqlGeography other)
        {
            return Shape.Intersects(other.Shape);
        }

        public SqlGeography STUnion(SqlGeography other)
        {
            return new SqlGeography(Shape.Union(other.Shape));
        }

        public SqlGeography STDifference(SqlGeography other)
        {
            return new SqlGeography(Shape.Difference(other.Shape));
        }

        /// <summary>Length in metres: the sum of the geodesic lengths of the segments.</summary>
        public SqlDouble STLength()
        {
            Coordinate[] c = Shape.Coordinates;
            double length = 0;
            for (int i = 1; i < c.Length; i++)
                length += Inverse(c[i - 1], c[i]).X;
            return length;
        }

        /// <summary>
        /// Shortest distance in metres. Both shapes are laid out in an azimuthal equidistant plane around this shape's
        /// first point (geodesic distance and azimuth from it), so a distance from that point is exact.
        /// </summary>
        public SqlDouble STDistance(SqlGeography other)
        {
            Coordinate centre = Shape.Coordinates[0];
            return Project(Shape, centre).Distance(Project(other.Shape, centre));
        }

        public override string ToString()
        {
            return Shape.AsText();
        }

        /// <summary>Vincenty's inverse formula on WGS-84: X = distance in metres, Y = initial azimuth in radians.</summary>
        static Coordinate Inverse(Coordinate from, Coordinate to)
        {
            double L = (to.X - from.X) * Math.PI / 180;
            double U1 = Math.Atan((1 - F) * Math.Tan(from.Y * Math.PI / 180));
            double U2 = Math.Atan((1 - F) * Math.Tan(to.Y * Math.PI / 180));
            double sinU1 = Math.Sin(U1), cosU1 = Math.Cos(U1), sinU2 = Math.Sin(U2), cosU2 = Math.Cos(U2);
            double lambda = L, sinSigma = 0, cosSigma = 1, sigma = 0, cos2Alpha = 1, cos2SigmaM = 0, prev;
            int iter = 0;
            do
            {
                double sinLambda = Math.Sin(lambda), cosLambda = Math.Cos(lambda);
                sinSigma = Math.Sqrt(Math.Pow(cosU2 * sinLambda, 2) + Math.Pow(cosU1 * sinU2 - sinU1 * cosU2 * cosLambda, 2));
                if (sinSigma == 0)
                    return new Coordinate(0, 0);
                cosSigma = sinU1 * sinU2 + cosU1 * cosU2 * cosLambda;
                sigma = Math.Atan2(sinSigma, cosSigma);
                double sinAlpha = cosU1 * cosU2 * sinLambda / sinSigma;
                cos2Alpha = 1 - sinAlpha * sinAlpha;
                cos2SigmaM = cos2Alpha == 0 ? 0 : cosSigma - 2 * sinU1 * sinU2 / cos2Alpha;
                double C = F / 16 * cos2Alpha * (4 + F * (4 - 3 * cos2Alpha));
                prev = lambda;
                lambda = L + (1 - C) * F * sinAlpha *
                         (sigma + C * sinSigma * (cos2SigmaM + C * cosSigma * (-1 + 2 * cos2SigmaM * cos2SigmaM)));
            } while (Math.Abs(lambda - prev) > 1e-12 && ++iter < 200);
            double u2 = cos2Alpha * (A * A - B * B) / (B * B);
            double a = 1 + u2 / 16384 * (4096 + u2 * (-768 + u2 * (320 - 175 * u2)));
            double b = u2 / 1024 * (256 + u2 * (-128 + u2 * (74 - 47 * u2)));
            double deltaSigma = b * sinSigma * (cos2SigmaM + b / 4 * (cosSigma * (-1 + 2 * cos2SigmaM * cos2SigmaM) -
                                b / 6 * cos2SigmaM * (-3 + 4 * sinSigma * sinSigma) * (-3 + 4 * cos2SigmaM * cos2SigmaM)));
            double azimuth = Math.Atan2(cosU2 * Math.Sin(lambda), cosU1 * sinU2 - sinU1 * cosU2 * Math.Cos(lambda));
            return new Coordinate(B * a * (sigma - deltaSigma), azimuth);
        }

        static Geometry Project(Geometry shape, Coordinate centre)
        {
            Geometry plane = shape.Copy();
            plane.Apply(new ProjectFilter(centre));
            return plane;
        }

        /// <summary>Azimuthal equidistant projection around a centre: metres east and north along the geodesic.</summary>
        class ProjectFilter : ICoordinateSequenceFilter
        {
            readonly Coordinate centre;

            internal ProjectFilter(Coordinate centre)
            {
                this.centre = centre;
            }

            public void Filter(CoordinateSequence seq, int i)
            {
                Coordinate da = Inverse(centre, seq.GetCoordinate(i));
                seq.SetX(i, da.X * Math.Sin(da.Y));
                seq.SetY(i, da.X * Math.Cos(da.Y));
            }

            public bool Done
            {
                get { return false; }
            }

            public bool GeometryChanged
            {
                get { return true; }
            }
        }
    }

    public class SqlGeographyBuilder
    {
        readonly ShapeBuilder builder = new ShapeBuilder();

        public SqlGeography ConstructedGeography
        {
            get { return new SqlGeography(builder.Shape); }
        }

        public void SetSrid(int srid)
        {
            builder.SetSrid(srid);
        }

        public void BeginGeography(OpenGisGeographyType type)
        {
            builder.Begin((int)type);
        }

        public void BeginFigure(double latitude, double longitude)
        {
            builder.Add(longitude, latitude);
        }

        public void AddLine(double latitude, double longitude)
        {
            builder.Add(longitude, latitude);
        }

        public void EndFigure()
        {
        }

        public void EndGeography()
        {
            builder.End();
        }
    }
}
