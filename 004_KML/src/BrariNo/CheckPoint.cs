/*
 * Reads a check-point text file (code page 1251) into a KMLFile: each record starts with a Name=
 * line, and later lines up to the next Name= line fill its outline, holes, address, identifier,
 * colour and parameters. When a record ends, ImportChpFile builds one geo object from the first
 * outer shape. That object is a circle point if the shape has a radius, or otherwise a polygon
 * with the inner polygons as holes. ExtractingCoordinates turns the bracketed coordinate text into
 * CheckPoint instances, which only carry a vertex array and a radius between the two methods.
 * Styles are shared across objects that have an equal style.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using KML;
using System.Drawing;
using System.Globalization;

namespace BrariNo
{
    public sealed class CheckPoint
    {
        /// <summary>
        /// Line prefixes recognised in the file; the value is whatever follows the prefix on the
        /// same line.
        /// </summary>
        const string constName = "Name=";
        const string constPExt = "PExt=";
        const string constPInt = "PInt=";
        const string constAtrc = "Atrc=";
        const string constPrms = "Prms=";
        const string constIDPT = "IDPT=";
        const string constAddr = "Addr=";

        /// <summary>
        /// Keys of the metadata entries attached to every imported object.
        /// </summary>
        const string SpeedLimit = "SpeedLimit";
        const string TimeRefraction = "TimeRefraction";
        const string AdressPoint = "AdressPoint";
        const string IdptPoint = "IdptPoint";

        /// <summary>
        /// Vertices of one shape: one slot for a circle, one per vertex for a polygon; slots whose
        /// text failed to parse stay null.
        /// </summary>
        private KMLSinglePoint[] arrayKMLSinglePoint;

        /// <summary>
        /// Circle radius in metres; 0 marks a polygon, and a positive value marks a circle.
        /// </summary>
        private double RadiusMtr;

        /// <summary>
        /// Allocates the vertex array at its final length; the caller fills the slots.
        /// </summary>
        private CheckPoint(int count, double rad)
        {
            arrayKMLSinglePoint = new KMLSinglePoint[count];
            this.RadiusMtr = rad;
        }

        /// <summary>
        /// Чтение файл формата *.chp
        /// </summary>
        /// <param name="pathFile">Полный путь к файлу</param>
        /// <returns>KMLFile - объект c набором объектов</returns>
        public static KMLFile ImportChpFile(string pathFile)
        {
            // The result is named after the file name only, without its directory.
            var file = new KMLFile(Path.GetFileName(pathFile));
            StreamReader reader = null;
            try
            {
                Stream myStream = new FileStream(pathFile, FileMode.Open, FileAccess.Read, FileShare.Read);
                reader = new StreamReader(myStream, Encoding.GetEncoding(1251));
                string line = reader.ReadLine();
                // Lines before the first Name= line are skipped; inside a record the inner loop
                // reads ahead, so the line that ends a record is re-examined here as the start of
                // the next one.
                while (line != null)
                {
                    if (line.StartsWith(constName))
                    {
                        // Per-record state starts from its defaults; a record without an Atrc=
                        // line is drawn green.
                        CheckPoint[] arrayExternalCheckPoint = null;
                        CheckPoint[] arrayInternalCheckPoints = null;
                        string name = line.Remove(0, constName.Length);
                        int timeRefraction = 0;
                        int SpeedLimit = -1;
                        int AtrFill = 0;
                        int timeMaxRel = 0;
                        string pdsAddress = string.Empty;
                        string pdsIdpt = string.Empty;
                        Color color = Color.Green;
                        while (true)
                        {
                            line = reader.ReadLine();
                            // End of file or the next Name= line closes the current record; a
                            // record with no usable PExt= shape produces nothing.
                            if ((line == null) || line.StartsWith(constName))
                            {
                                if (arrayExternalCheckPoint != null && arrayExternalCheckPoint.Length > 0)
                                {
                                    // Only the first outer shape is used even if PExt= lists
                                    // several.
                                    CheckPoint point = arrayExternalCheckPoint[0];
                                    KMLGeoObject gobj = null;
                                    // A circle keeps its centre and its radius truncated to whole
                                    // metres (e.g. 150.7 becomes 150); inner shapes are ignored
                                    // for circles.
                                    if (point.RadiusMtr > 0)
                                    {
                                        gobj = new KMLPoint() { Lat = point.arrayKMLSinglePoint[0].Lat, Lng = point.arrayKMLSinglePoint[0].Lng, Radius = (int)point.RadiusMtr };
                                    }
                                    else
                                    {
                                        KMLPolygon polygon = new KMLPolygon();
                                        polygon.Points = new List<KMLSinglePoint>(point.arrayKMLSinglePoint);
                                        if (arrayInternalCheckPoints != null)
                                        {
                                            for(int j = 0; j < arrayInternalCheckPoints.Length; j++)
                                            {
                                                // Circles among the inner shapes cannot become
                                                // polygon holes and are skipped.
                                                if (arrayInternalCheckPoints[j].RadiusMtr > 0) continue;
                                                polygon.Holes.Add(new List<KMLSinglePoint>(arrayInternalCheckPoints[j].arrayKMLSinglePoint));
                                            }
                                        }
                                        gobj = polygon;
                                    }
                                    if (gobj != null)
                                    {
                                        gobj.Name = name;
                                        var md = gobj.Metadata;
                                        // The SpeedLimit entry receives the fourth Prms= value,
                                        // timeMaxRel, as text.
                                        md.Add(CheckPoint.SpeedLimit, new KMLMetaItem(CheckPoint.SpeedLimit, timeMaxRel.ToString()));
                                        md.Add(CheckPoint.TimeRefraction, new KMLMetaItem(CheckPoint.TimeRefraction, timeRefraction.ToString()));
                                        md.Add(CheckPoint.AdressPoint, new KMLMetaItem(CheckPoint.AdressPoint, pdsAddress));
                                        md.Add(CheckPoint.IdptPoint, new KMLMetaItem(CheckPoint.IdptPoint, pdsIdpt));
                                        // Fill is the record colour at alpha 128 over an opaque
                                        // outline of the same colour, width 1.
                                        var style = new KMLStyle(Color.FromArgb(128, color), color , 1f);
                                        bool bNew = true;
                                        // An existing equal style is reused under its key, so
                                        // records of the same colour share one style entry.
                                        foreach (var kvp in file.Styles)
                                            if (style.IsEqual(kvp.Value))
                                            {
                                                gobj.StyleID = kvp.Key;
                                                style.ID = kvp.Key;
                                                bNew = false;
                                                break;
                                            }
                                        if (bNew)
                                        {
                                            file.Styles.Add(style.ID, style);
                                            gobj.StyleID = style.ID;
                                        }
                                        file.Items.Add(gobj);
                                    }
                                }
                                break;
                            }
                            else if (line.StartsWith(constPExt))
                            {
                                // A repeated PExt= or PInt= line replaces the earlier shapes
                                // rather than adding to them.
                                arrayExternalCheckPoint = ExtractingCoordinates(line.Remove(0, constPExt.Length));
                            }
                            else if (line.StartsWith(constPInt))
                            {
                                arrayInternalCheckPoints = ExtractingCoordinates(line.Remove(0, constPInt.Length));
                            }
                            else if (line.StartsWith(constAddr))
                            {
                                pdsAddress = line.Remove(0, constAddr.Length);
                            }
                            else if (line.StartsWith(constIDPT))
                            {
                                pdsIdpt = line.Remove(0, constIDPT.Length);
                            }
                            else if (line.StartsWith(constAtrc))
                            {
                                // Atrc= holds the colour as a decimal unsigned integer; unparsable
                                // text keeps the previous colour.
                                uint a;
                                if (uint.TryParse(line.Remove(0, constAtrc.Length), out a))
                                {
                                    // Forcing the top byte to 0xFF makes the ARGB colour fully
                                    // opaque whatever alpha the file gave.
                                    a |= 0xFF000000;
                                    color = Color.FromArgb((int)a);
                                }
                            }
                            else if (line.StartsWith(constPrms))
                            {
                                var parameters = line.Remove(0, constPrms.Length).Split(new char[] { ',' });
                                // Fewer than four comma-separated fields leave all four parameters
                                // at their defaults; any single field that fails to parse falls
                                // back to its own default.
                                if (parameters.Length > 3)
                                {
                                    if (!int.TryParse(parameters[0], out timeRefraction)) timeRefraction = 0;
                                    if (!int.TryParse(parameters[1], out SpeedLimit)) SpeedLimit = -1;
                                    if (!int.TryParse(parameters[2], out AtrFill)) AtrFill = 0;
                                    if (!int.TryParse(parameters[3], out timeMaxRel)) timeMaxRel = 0;
                                }
                            }
                        }
                    }
                    else
                        line = reader.ReadLine();
                }
            }
            catch
            {
                // Any exception while opening or reading, including a malformed coordinate line,
                // discards the partly built result and returns null.
                file = null;
            }
            finally
            {
                if (reader != null) reader.Close();
            }
            return file;
        }

        /// <summary>
        /// Parses a list of bracketed shapes such as "(55.1 37.1,55.2 37.2,55.3 37.1),(55.7 37.6
        /// R150)" into one polygon and one circle; shapes that fail the checks below are dropped
        /// silently.
        /// </summary>
        private static CheckPoint[] ExtractingCoordinates(string coordinates)
        {
            List<CheckPoint> arrayCheckPoint = new List<CheckPoint>();
            // "),(" separates shapes, so after it becomes ";" and all brackets are removed,
            // splitting on ';' yields one string per shape.
            string[] chp = coordinates.Replace("),(", ";").Replace("(", "").Replace(")", "").Split(new char[] { ';' });
            foreach (var chpitem in chp)
            {
                var chpitems = chpitem.Split(new char[] { ',' });
                // Commas separate polygon vertices, so a single part means a circle entry.
                if (chpitems.Length > 1)
                {
                    // Polygons need at least three vertices; a two-vertex shape is dropped.
                    if (chpitems.Length > 2)
                    {
                        var newCheckPoint = new CheckPoint(chpitems.Length, 0f);
                        for (int j = 0; j < chpitems.Length; j++)
                        {
                            // Each vertex must be exactly "lat lon" with one space and
                            // invariant-culture numbers; a vertex with a leading space or bad
                            // number leaves its slot null but the polygon is still kept.
                            var chpItem = chpitems[j].Split(new char[] { ' ' });
                            double latItem, lonItem;
                            if (chpItem.Length == 2 && double.TryParse(chpItem[0], System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out latItem) && double.TryParse(chpItem[1], System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out lonItem))
                            {
                                newCheckPoint.arrayKMLSinglePoint[j] = new KMLSinglePoint(latItem, lonItem);
                            }
                        }
                        arrayCheckPoint.Add(newCheckPoint);
                    }
                }
                else
                {
                    // "55.7 37.6 R150" becomes "55.7,37.6,150", so a valid circle splits into
                    // exactly three fields.
                    var chpItem = chpitems[0].Replace(" R", ",").Replace(" ", ",").Split(new char[] { ',' });
                    if (chpItem.Length == 3)
                    {
                        double latItem, lonItem, radItem;
                        // The circle is kept only when all three numbers parse and the radius is
                        // positive.
                        if (
                            double.TryParse(chpItem[0], System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out latItem) &&
                            double.TryParse(chpItem[1], System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out lonItem) &&
                            double.TryParse(chpItem[2], System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out radItem) && radItem > 0
                            )
                        {
                            var newCheckPoint = new CheckPoint(1, radItem);
                            newCheckPoint.arrayKMLSinglePoint[0] = new KMLSinglePoint(latItem, lonItem);
                            arrayCheckPoint.Add(newCheckPoint);
                        }
                    }
                }
            }
            return arrayCheckPoint.ToArray();
        }
    }
}
