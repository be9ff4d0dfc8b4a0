using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using IISListing;
using Ionic.Zip;
using KML;
using Xunit;

namespace KMLTests
{
    public class KMLFileTests : TempFolder
    {
        const string Sample = @"<?xml version=""1.0"" encoding=""UTF-8""?>
<kml xmlns=""http://www.opengis.net/kml/2.2"">
<Document>
  <name>Парк</name>
  <Style id=""red""><LineStyle><color>ff0000ff</color><width>3</width></LineStyle><PolyStyle><color>800000ff</color></PolyStyle></Style>
  <Style id=""icon0""><IconStyle><color>ff00ff00</color><scale>1.5</scale><Icon><href>truck.png</href></Icon><hotSpot x=""0.5"" y=""0"" xunits=""fraction"" yunits=""fraction""/></IconStyle></Style>
  <Style id=""icon""><IconStyle><color>ff00ff00</color><scale>1.5</scale><Icon><href>truck.png</href></Icon><hotSpot x=""0.5"" y=""0"" xunits=""fraction"" yunits=""fraction""/></IconStyle></Style>
  <StyleMap id=""map""><Pair><key>normal</key><styleUrl>#icon</styleUrl></Pair><Pair><key>highlight</key><styleUrl>#red</styleUrl></Pair></StyleMap>
  <Folder><name>Points</name>
    <Placemark><name>Depot</name><styleUrl>#map</styleUrl><Point><coordinates>37.6,55.7,120</coordinates></Point>
      <ExtendedData><SchemaData schemaUrl=""#s""><SimpleData name=""kind"">depot</SimpleData></SchemaData><Data name=""RADIUS""><value>250</value></Data><Data name=""Owner""><displayName>Владелец</displayName><value>Иванов</value></Data></ExtendedData>
    </Placemark>
    <Placemark><name>Gate</name><Point><coordinates>37.7,55.8</coordinates></Point></Placemark>
    <Folder><name>Routes</name>
      <Placemark><name>Road</name><styleUrl>#red</styleUrl><LineString><coordinates>37.1,55.1,0 37.2,55.2,0
        37.3,55.3,0</coordinates></LineString>
        <ExtendedData><SchemaData schemaUrl=""#s""><SimpleData name=""kind"">road</SimpleData></SchemaData></ExtendedData></Placemark>
    </Folder>
  </Folder>
  <Placemark><name>Zone</name><description>Склад</description><styleUrl>#red</styleUrl><Polygon><altitudeMode>absolute</altitudeMode>
    <outerBoundaryIs><LinearRing><coordinates>37,55 38,55 38,56 37,56 37,55</coordinates></LinearRing></outerBoundaryIs>
    <innerBoundaryIs><LinearRing><coordinates>37.4,55.4 37.6,55.4 37.6,55.6 37.4,55.4</coordinates></LinearRing></innerBoundaryIs>
  </Polygon></Placemark>
</Document>
</kml>";

        static void CheckSample(KMLFile f)
        {
            Assert.Equal("Парк", f.Name);
            var points = (KMLFolder)f.Items[0];
            var depot = (KMLPoint)points.Items[0];
            Assert.Equal(new[] { 55.7, 37.6, 120 }, new[] { depot.Lat, depot.Lng, depot.Altitude });
            Assert.Equal(250, depot.Radius);
            Assert.Equal("Владелец", depot.Metadata["Owner"].DisplayName);
            Assert.Equal("Иванов", depot.Metadata["Owner"].Value);
            Assert.Equal(points.ID, depot.ParentGUID);
            Assert.Equal(100, ((KMLPoint)points.Items[1]).Radius);

            var routes = (KMLFolder)points.Items[2];
            var road = (KMLPolyline)routes.Items[0];
            Assert.Equal(routes.ID, road.ParentGUID);
            Assert.Equal(new[] { 55.1, 55.2, 55.3 }, road.Points.Select(p => p.Lat));
            Assert.Equal(37.3, road.Points[2].Lng);

            var zone = (KMLPolygon)f.Items[1];
            Assert.Equal("Склад", zone.Description);
            Assert.Equal(5, zone.Points.Count);
            Assert.Equal(4, zone.Holes.Single().Count);
            Assert.Equal(55.6, zone.Holes[0][2].Lat);
            Assert.Equal(KMLAltitudeMode.absolute, zone.AltitudeMode);
            Assert.True(zone.IsEqual((KMLGeoObject)zone.Clone()));
            road.AltitudeMode = KMLAltitudeMode.absolute;
            Assert.True(road.IsEqual((KMLGeoObject)road.Clone()));

            Assert.Equal(6, f.Flatten().Count());
            Assert.Equal("truck.png", f["map"].Icon.IconRef);
            Assert.Equal(KMLIconHotSpotType.fraction, f["map"].Icon.XUnit);
            Assert.Equal(1.5, f[depot.StyleID].Icon.Scale);
            Assert.True(f["map"].Icon.Color.IsEqual(Color.Lime));
            Assert.Equal(3, f[road.StyleID].Line.Width);
            Assert.True(f["red"].Line.Color.IsEqual(Color.Red));
            Assert.True(f["red"].Fill.Color.IsEqual(Color.FromArgb(128, 255, 0, 0)));
        }

        [Fact]
        public void LoadsKmlAndKmz()
        {
            var kml = Path.Combine(Dir, "park.kml");
            File.WriteAllText(kml, Sample);
            var kmz = Path.Combine(Dir, "park.kmz");
            using (var zip = new ZipFile())
            {
                zip.AddEntry("doc.kml", Sample);
                zip.Save(kmz);
            }

            CheckSample(new KMLFile(kml, 100));
            CheckSample(new KMLFile(kmz, 100));
        }

        [Fact]
        public void SavedFileLoadsTheSame()
        {
            var path = Path.Combine(Dir, "saved.kml");
            new KMLFile(XDocument.Parse(Sample), 100).ToXDocument().Save(path);

            CheckSample(new KMLFile(path, 100));
        }

        static string Doc(string name, string content)
        {
            return @"<kml xmlns=""http://www.opengis.net/kml/2.2""><Document><name>" + name + "</name>" + content + "</Document></kml>";
        }

        static string Link(string href)
        {
            return "<NetworkLink><Link><href>" + href + "</href></Link></NetworkLink>";
        }

        [Fact]
        public void NetworkLinkLoadsHttpDocumentOnceAndNoLocalFile()
        {
            int port = Tests.DataLoader.Servers.FreePort();
            var href = "http://127.0.0.1:" + port + "/loop.kml";
            var remote = "<Placemark><name>Remote</name><Point><coordinates>30,60</coordinates></Point></Placemark>";
            File.WriteAllText(Path.Combine(Dir, "loop.kml"), Doc("Кольцо", remote + Link(href)));
            var web = new ListingServer(port, Dir);
            web.Start();
            try
            {
                var f = new KMLFile(XDocument.Parse(Doc("Main", Link(href))), 0);

                Assert.Equal(new[] { "Кольцо", "Remote" }, f.Flatten().Select(p => p.Name));
            }
            finally { web.Stop(); }

            var local = Path.Combine(Dir, "local.kml");
            File.WriteAllText(local, Doc("Local", remote));
            Assert.Throws<InvalidDataException>(() => new KMLFile(XDocument.Parse(Doc("Main", Link(new Uri(local).AbsoluteUri))), 0));
            Assert.Throws<InvalidDataException>(() => new KMLFile(XDocument.Parse(Doc("Main", Link(local))), 0));
        }

        [Fact]
        public void LoadsDocumentWithoutNamespace()
        {
            var f = new KMLFile(XDocument.Parse(Sample.Replace(@" xmlns=""http://www.opengis.net/kml/2.2""", "")), 100);

            CheckSample(f);
        }

        [Fact]
        public void SavesObjectsAndMergesDuplicateStyles()
        {
            var point = new KMLPoint(new KMLStyle("truck.png"), 55.75, 37.62) { Name = "Гараж", Radius = 50, Azimuth = 90 };
            var folder = new KMLFolder { Name = "Объекты" };
            folder.Items.Add(point);
            var road = new KMLPolyline(new KMLStyle(Color.Blue, 2), new[] { new KMLSinglePoint(55.1, 37.1), new KMLSinglePoint(55.2, 37.2) }) { Description = "Дорога" };
            var ring = new[] { new KMLSinglePoint(55, 37), new KMLSinglePoint(55, 38), new KMLSinglePoint(56, 38), new KMLSinglePoint(55, 37) };
            var zone1 = new KMLPolygon(new KMLStyle(Color.Yellow, Color.Red), ring) { Name = "Зона 1", Description = "" };
            zone1.Holes.Add(new[] { new KMLSinglePoint(55.2, 37.2), new KMLSinglePoint(55.2, 37.4), new KMLSinglePoint(55.3, 37.4) }.ToList());
            zone1.Metadata.Add("SpeedLimit", "60");
            var zone2 = new KMLPolygon(new KMLStyle(Color.Yellow, Color.Red), ring) { Name = "Зона 2", Description = "" };
            var file = new KMLFile("Сохранённый", folder, road, zone1, zone2);
            var lineStyle = file[road.StyleID];

            var path = Path.Combine(Dir, "saved.kml");
            file.ToXDocument().Save(path);
            var loaded = new KMLFile(path, 0);

            Assert.Equal(zone1.StyleID, zone2.StyleID);
            Assert.Equal(3, loaded.Styles.Count);
            file.CleanupStyles();
            Assert.Equal(3, file.Styles.Count);

            Assert.Equal("Сохранённый", loaded.Name);
            Assert.Equal("Объекты", loaded.Items[0].Name);
            var expected = file.Flatten().OfType<KMLGeoObject>().ToArray();
            var actual = loaded.Flatten().OfType<KMLGeoObject>().ToArray();
            Assert.Equal(4, actual.Length);
            for (int i = 0; i < expected.Length; i++)
                Assert.True(expected[i].IsEqual(actual[i]), expected[i].ToString());
            Assert.Equal(50, ((KMLPoint)actual[0]).Radius);
            Assert.True(lineStyle.IsEqual(loaded[road.StyleID]));
            Assert.True(file[zone1.StyleID].IsEqual(loaded[zone2.StyleID]));
        }
    }
}
