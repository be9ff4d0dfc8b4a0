// Stand-in for Microsoft.SqlServer.Types (SqlGeometry, SqlGeometryBuilder): the members 001_ZalreZo calls,
// with the geometry work done by NetTopologySuite. Not Microsoft code.
using System.Data.SqlTypes;
using NetTopologySuite.Geometries;
using NetTopologySuite.Geometries.Utilities;
using NetTopologySuite.IO;

namespace Microsoft.SqlServer.Types
{
    public enum OpenGisGeometryType
    {
        Point = 1,
        Polygon = 3
    }

    /// <summary>Planar geometry: x and y as given to the builder.</summary>
    public class SqlGeometry
    {
        internal readonly Geometry Shape;

        internal SqlGeometry(Geometry shape)
        {
            Shape = shape;
        }

        public SqlGeometry MakeValid()
        {
            return new SqlGeometry(GeometryFixer.Fix(Shape));
        }

        public SqlGeometry STUnion(SqlGeometry other)
        {
            return new SqlGeometry(Shape.Union(other.Shape));
        }

        public SqlGeometry STStartPoint()
        {
            return new SqlGeometry(Shape.Factory.CreatePoint(Shape.Coordinates[0]));
        }

        public SqlBytes STAsBinary()
        {
            return new SqlBytes(new WKBWriter().Write(Shape));
        }
    }

    public class SqlGeometryBuilder
    {
        readonly ShapeBuilder builder = new ShapeBuilder();

        public SqlGeometry ConstructedGeometry
        {
            get { return new SqlGeometry(builder.Shape); }
        }

        public void SetSrid(int srid)
        {
            builder.SetSrid(srid);
        }

        public void BeginGeometry(OpenGisGeometryType type)
        {
            builder.Begin((int)type);
        }

        public void BeginFigure(double x, double y)
        {
            builder.Add(x, y);
        }

        public void AddLine(double x, double y)
        {
            builder.Add(x, y);
        }

        public void EndFigure()
        {
        }

        public void EndGeometry()
        {
            builder.End();
        }
    }

    /// <summary>Collects one figure for both builders and makes the NetTopologySuite shape of it.</summary>
    internal class ShapeBuilder
    {
        GeometryFactory factory = new GeometryFactory();
        int type;
        readonly CoordinateList coords = new CoordinateList();
        internal Geometry Shape;

        internal void SetSrid(int srid)
        {
            factory = new GeometryFactory(new PrecisionModel(), srid);
        }

        internal void Begin(int openGisType)
        {
            type = openGisType;
            coords.Clear();
        }

        internal void Add(double x, double y)
        {
            coords.Add(new Coordinate(x, y), true);
        }

        internal void End()
        {
            Coordinate[] c = coords.ToCoordinateArray();
            if (type == 1)
                Shape = factory.CreatePoint(c[0]);
            else if (type == 2)
                Shape = factory.CreateLineString(c);
            else
                Shape = factory.CreatePolygon(c);
        }
    }
}
