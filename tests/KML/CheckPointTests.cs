using System.Drawing;
using System.Linq;
using System.IO;
using System.Text;
using BrariNo;
using KML;
using Xunit;

namespace KMLTests
{
    public class CheckPointTests : TempFolder
    {
        [Fact]
        public void ImportsChpFile()
        {
            var path = Path.Combine(Dir, "points.chp");
            File.WriteAllLines(path, new[]
            {
                "Name=Склад",
                "PExt=(55.70 37.60,55.70 37.70,55.80 37.70,55.80 37.60)",
                "PInt=(55.74 37.64,55.74 37.66,55.76 37.66)",
                "Prms=30,60,1,90",
                "Atrc=255",
                "Addr=Москва, Тверская 1",
                "IDPT=17",
                "Name=Точка",
                "PExt=(55.75 37.62 R150)",
                "Prms=0,0,0,0",
                "Name=Юг",
                "PExt=(-33.90 -18.40,-33.90 -18.30,-33.80 -18.30)"
            }, Encoding.GetEncoding(1251));

            var file = CheckPoint.ImportChpFile(path);
            using (new FileStream(path, FileMode.Open, FileAccess.Write, FileShare.None)) { }

            Assert.Equal("points.chp", file.Name);
            var zone = (KMLPolygon)file.Items[0];
            Assert.Equal("Склад", zone.Name);
            Assert.Equal(4, zone.Points.Count);
            Assert.Equal(55.8, zone.Points[2].Lat);
            Assert.Equal(37.7, zone.Points[2].Lng);
            Assert.Equal(3, zone.Holes.Single().Count);
            Assert.Equal("90", zone.Metadata["SpeedLimit"].Value);
            Assert.Equal("30", zone.Metadata["TimeRefraction"].Value);
            Assert.Equal("Москва, Тверская 1", zone.Metadata["AdressPoint"].Value);
            Assert.Equal("17", zone.Metadata["IdptPoint"].Value);
            Assert.True(file[zone.StyleID].Line.Color.IsEqual(Color.Blue));
            Assert.Equal(128, file[zone.StyleID].Fill.Color.A);

            var point = (KMLPoint)file.Items[1];
            Assert.Equal("Точка", point.Name);
            Assert.Equal(new[] { 55.75, 37.62 }, new[] { point.Lat, point.Lng });
            Assert.Equal(150, point.Radius);
            Assert.True(file[point.StyleID].Line.Color.IsEqual(Color.Green));
            Assert.Equal(2, file.Styles.Count);

            var south = (KMLPolygon)file.Items[2];
            Assert.Equal(new[] { -33.9, -33.9, -33.8 }, south.Points.Select(p => p.Lat));
            Assert.Equal(new[] { -18.4, -18.3, -18.3 }, south.Points.Select(p => p.Lng));
        }
    }
}
