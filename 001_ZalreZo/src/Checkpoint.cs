/*
 * Loads named zones from a key=value text file and tests GPS fixes or track segments against them.
 * LoadKT groups file lines into records, and each record's constructor parses speed parameters and
 * builds one SqlGeography shape from its outer and inner ring strings. CheckIntersect and
 * CheckIntersectLine then build a point or a segment from the coordinates and return the first
 * zone it touches. The zone hit on the previous fix is tested before the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Globalization;
using Microsoft.SqlServer.Types;

namespace ZalreZo
{
    public class Checkpoint
    {
        /// <summary>
        /// идентификатор сигнала КТ
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// родительский элемент
        /// </summary>
        public int ParentID { get; set; }

        /// <summary>
        /// имя КТ
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// полигон сигнала КТ
        /// </summary>
        public SqlGeography Polygon { get; set; }

        /// <summary>
        /// сигнал КТ является кругом
        /// </summary>
        public bool IsCircle { get; set; }

        /// <summary>
        /// радиус сигнала КТ
        /// </summary>
        public double Radius { get; set; }

        /// <summary>
        /// Максимальная скорость
        /// </summary>
        public double MaxSpeed { get; set; }

        /// <summary>
        /// Минимальная скорость
        /// </summary>
        public double MinSpeed { get; set; }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="id">Идентификатор КТ</param>
        /// <param name="AName">Имя КТ</param>
        /// <param name="PExt">Внешние полигоны</param>
        /// <param name="PInt">Внутренние полигоны</param>
        /// <param name="Prms">Параметры полигона</param>
        public Checkpoint(int id, string AName, string PExt, string PInt = "", string Prms = "")
        {
            // ParseParams runs outside the try block, so a bad speed field throws out of the
            // constructor instead of being reported in the message box.
            ID = id;
            Name = AName;
            ParseParams(Prms);
            try
            {
                // Outer rings are parsed before inner ones so the inner rings are subtracted from
                // an existing shape. With empty PExt, the first inner ring becomes the shape
                // itself.
                if (false == string.IsNullOrEmpty(PExt))
                    ParsePolygonString(PExt, true);

                if (false == string.IsNullOrEmpty(PInt))
                    ParsePolygonString(PInt, false);
            }
            catch (Exception e)
            {
                // A null Polygon marks the zone as invalid; LoadKT drops zones in this state.
                Polygon = null;
                MessageBox.Show("Полигон \"" + Name + "\" является некорректным \r\n" + e.Message, "Ошибка",
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Проверяет, находится ли точка в данном КТ.
        /// </summary>
        /// <param name="point">точка в координатах WGS 84</param>
        /// <returns></returns>
        public bool IsIntersects(SqlGeography point)
        {
            // For a circle, Polygon holds only the centre. The point is inside when its distance
            // is at most Radius, and also when STDistance returns SQL null, because negating a
            // null comparison's IsTrue gives true.
            if (IsCircle)
                return !(Polygon.STDistance(point) > Radius).IsTrue;
            // A null STIntersects result counts as no hit.
            return Polygon.STIntersects(point).IsNull ? false : Polygon.STIntersects(point).Value;
        }

        public string PolygonToString()
        {
            return Polygon.ToString();
        }

        private void ParseParams(string prms)
        {
            // Fields are comma-separated with invariant-culture numbers. Index 3 is the maximum
            // and index 5 the minimum speed. Missing fields give 0, so "" yields 0 and 0.
            string[] sprms = prms.Split(',');
            MaxSpeed = sprms.Count() > 3 ? double.Parse(sprms[3], CultureInfo.InvariantCulture) : 0;
            MinSpeed = sprms.Count() > 5 ? double.Parse(sprms[5], CultureInfo.InvariantCulture) : 0;
        }

        private void ParsePolygonString(string PolStr, bool IsExternal)
        {
            double CurrentLat = 0.0;
            double CurrentLong = 0.0;
            // Rings are wrapped in parentheses and separated by "),(", so "(a,b,c),(d,e,f)" yields
            // two rings, "a,b,c" and "d,e,f".
            string[] arrStrs = PolStr.Split(new[] { "(", "),(", ")" }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string sOneRing in arrStrs)
            {
                SqlGeography curPolygon = new SqlGeography();
                // Shapes are built as SqlGeometry and turned into SqlGeography through WKB using
                // the same SRID.
                SqlGeometryBuilder SqlGeometryBuilder = new SqlGeometryBuilder();
                SqlGeometryBuilder.SetSrid(CS.SRID);

                string[] arrCoords = sOneRing.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                int nCoordsType = 0; // 1 - points (double), 2 - circle
                // Input always uses '.', which is swapped for the current culture's separator
                // before double.Parse. Under a culture with ',' as separator, "59.9" becomes
                // "59,9".
                string Delim = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
                foreach (string singlePoint in arrCoords)
                {
                    string[] arrLatLong = singlePoint.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    // A circle entry has three space-separated tokens, one containing 'R'. The
                    // first token is longitude, the second latitude, and the third is the radius
                    // after its first character is dropped. "30.5 59.9 R100" gives centre (59.9,
                    // 30.5) and Radius 100.
                    if (-1 < singlePoint.IndexOf('R') && 3 == arrLatLong.Length) // just a circle
                    {
                        SqlGeometryBuilder.BeginGeometry(OpenGisGeometryType.Point);
                        SqlGeometryBuilder.BeginFigure(double.Parse(arrLatLong[1].Replace(".", Delim)), double.Parse(arrLatLong[0].Replace(".", Delim)));
                        SqlGeometryBuilder.EndFigure();
                        SqlGeometryBuilder.EndGeometry();
                        string sRadius = arrLatLong[2];
                        sRadius = sRadius.Substring(1, sRadius.Length - 1);
                        Radius = double.Parse(sRadius.Replace(".", Delim));
                        IsCircle = true;
                        SqlGeometry geomPoint = SqlGeometryBuilder.ConstructedGeometry;
                        // дублирую и объединяю прямоугольник с самим собой (без этого не работал SqlGeography.STIntersects), отбрасывая истинную точку
                        curPolygon = SqlGeography.STGeomFromWKB(geomPoint.MakeValid().STUnion(geomPoint.STUnion(geomPoint.STStartPoint())).STAsBinary(), CS.SRID);
                    }
                    else
                    {
                        // The first pair of a ring opens the polygon and is stored so the ring can
                        // be closed back to it. Each point is written longitude first, then
                        // latitude.
                        if (0 == nCoordsType)
                        {
                            CurrentLat = double.Parse(arrLatLong[1].Replace(".", Delim));
                            CurrentLong = double.Parse(arrLatLong[0].Replace(".", Delim));
                            SqlGeometryBuilder.BeginGeometry(OpenGisGeometryType.Polygon);
                            SqlGeometryBuilder.BeginFigure(CurrentLat, CurrentLong);
                            nCoordsType = 1;
                        }
                        else
                        {
                            SqlGeometryBuilder.AddLine(double.Parse(arrLatLong[1].Replace(".", Delim)), double.Parse(arrLatLong[0].Replace(".", Delim)));
                            // The ring is closed when the entry's text matches the ring's last
                            // entry. A line back to the stored first point is added, so input
                            // rings need not repeat their start.
                            if (singlePoint == arrCoords.Last())
                            {
                                SqlGeometryBuilder.AddLine(CurrentLat, CurrentLong);
                                SqlGeometryBuilder.EndFigure();
                                SqlGeometryBuilder.EndGeometry();
                                SqlGeometry geomPoly = SqlGeometryBuilder.ConstructedGeometry;
                                // дублирую и объединяю полигон с самим собой (без этого не работал SqlGeography.STIntersects)
                                curPolygon = SqlGeography.STGeomFromWKB(geomPoly.MakeValid().STUnion(geomPoly.STUnion(geomPoly.STStartPoint())).STAsBinary(), CS.SRID);
                            }
                        }
                    }
                }
                // The first ring of the zone becomes the shape. Each later ring is merged into it
                // when outer and cut out of it when inner.
                if (null == Polygon)
                    Polygon = curPolygon;
                else
                    Polygon = IsExternal ? (Polygon.STUnion(curPolygon)) : (Polygon.STDifference(curPolygon));
            }
        }

        /// <summary>
        /// Загрузка конфигурационного файла КТ
        /// </summary>
        /// <param name="FileName"></param>
        /// <returns></returns>
        public static List<Checkpoint> LoadKT(string FileName)
        {
            var arKT = new List<Checkpoint>();
            if (false == string.IsNullOrEmpty(FileName))
            {
                /// --> Загрузка КТ
                var lKT = new List<CHPInfo>();
                var strKT = new string[0];
                if (File.Exists(FileName))
                {
                    // The file is opened with FileShare.ReadWrite, so it can be read while another
                    // process has it open for writing.
                    using (var f = File.Open(FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        byte[] bufKT = new byte[f.Length];
                        int lf = (int)f.Length;
                        // The whole file is read into one buffer with a single Read call, and the
                        // bytes are converted from code page 1251 to the default encoding.
                        f.Read(bufKT, 0, lf);
                        string sr = System.Text.Encoding.Default.GetString(
                            System.Text.Encoding.Convert(System.Text.Encoding.GetEncoding(1251), System.Text.Encoding.Default, bufKT));
                        // Both CRLF and LF line endings are accepted, and empty lines are removed.
                        strKT = sr.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
                    }
                }
                foreach (var lr in strKT)
                {
                    if (string.IsNullOrEmpty(lr))
                        continue;
                    // Only the text before the first '=' is the key, and everything after it is
                    // the value. Lines without '=' and unknown keys are skipped. Keys are matched
                    // exactly, with no trimming and with case sensitivity.
                    int eqp = lr.IndexOf('=');
                    if (eqp < 0)
                        continue;
                    switch (lr.Substring(0, eqp))
                    {
                        // Each Name line starts a new record. The PExt, PInt and Prms lines that
                        // follow fill the latest record, and a repeated key overwrites the earlier
                        // value.
                        case "Name":
                            string nm = lr.Substring(eqp + 1, lr.Length - eqp - 1);
                            lKT.Add(new CHPInfo());
                            lKT.Last().Name = nm;
                            break;
                        case "PExt":
                            string pe = lr.Substring(eqp + 1, lr.Length - eqp - 1);
                            if (null != lKT.Last())
                                lKT.Last().PExt = pe;
                            break;
                        case "PInt":
                            string pi = lr.Substring(eqp + 1, lr.Length - eqp - 1);
                            if (null != lKT.Last())
                                lKT.Last().PInt = pi;
                            break;
                        case "Prms":
                            string pr = lr.Substring(eqp + 1, lr.Length - eqp - 1);
                            if (null != lKT.Last())
                                lKT.Last().Prms = pr;
                            break;
                    }
                }
                // The counter advances for every zone constructed, including ones dropped later
                // for an invalid shape. If the second of three zones fails, the kept IDs are 1 and
                // 3.
                int i = 1;

                // A record needs both Name and PExt to be built at all. Records keep their file
                // order, which sets which zone wins when zones overlap.
                arKT.AddRange(lKT.Where(chpItem => !string.IsNullOrEmpty(chpItem.Name) && !string.IsNullOrEmpty(chpItem.PExt)).Select(chpItem => new Checkpoint(i++, chpItem.Name, chpItem.PExt, chpItem.PInt, chpItem.Prms)).Where(chp => chp.Polygon != null));
                /// <--
            }
            return arKT;
        }

        private static Checkpoint GetIntersectedKTName(List<Checkpoint> chpList, Checkpoint PreviousChp, double Lat, double Lng, double PrevPointLat, double PrevPointLong, int type)
        {
            // type 1 tests the current point alone. type 2 tests the segment from the previous
            // point to the current one, and previous coordinates of -666 mean there is no previous
            // point.
            if (2 == type && -666 == PrevPointLat && -666 == PrevPointLong)
                return null; // нет точки для LineString
            // Out-of-range coordinates return null without any geometry test. The previous point
            // is checked only in segment mode.
            if ((Lat < -90 || Lat > 90 || (2 == type && (PrevPointLat < -90 || PrevPointLat > 90))))
                return null; // выход широты за диапазон [-90;90]
            if ((Lng < -180 || Lng > 180 || (2 == type && (PrevPointLong < -180 || PrevPointLong > 180))))
                return null; // выход долготы за диапазон [-180;180]
            Checkpoint chkPt = null;
            // An empty list returns null even when PreviousChp is given.
            if (chpList.Count > 0)
            {
                try
                {
                    SqlGeography pnt;
                    SqlGeographyBuilder sqlPoint = new SqlGeographyBuilder();
                    sqlPoint.SetSrid(CS.SRID);
                    if (1 == type)
                    {
                        sqlPoint.BeginGeography(OpenGisGeographyType.Point);
                        sqlPoint.BeginFigure(Lat, Lng);
                    }
                    else
                    {
                        // A zero-length segment would not make a valid line, so the previous zone
                        // is returned unchanged without testing.
                        if (PrevPointLat == Lat && PrevPointLong == Lng)
                            return PreviousChp;
                        else
                        {
                            sqlPoint.BeginGeography(OpenGisGeographyType.LineString);
                            sqlPoint.BeginFigure(Lat, Lng);
                            sqlPoint.AddLine(PrevPointLat, PrevPointLong);
                        }
                    }
                    sqlPoint.EndFigure();
                    sqlPoint.EndGeography();
                    pnt = sqlPoint.ConstructedGeography;

                    // сначала проверяем предыдущий КТ
                    if (null != PreviousChp && PreviousChp.IsIntersects(pnt))
                        chkPt = PreviousChp;
                    // Otherwise, list order decides, and the first zone that intersects is
                    // returned.
                    if (null == chkPt)
                    {
                        chkPt = chpList.FirstOrDefault(p => p.IsIntersects(pnt));
                    }
                }

                catch (Exception ex)
                {
                    // On failure the message is shown and the method returns chkPt as it stands:
                    // null, or PreviousChp if it matched before the error.
                    MessageBox.Show(ex.Message);
                }
            }
            return chkPt;
        }

        /// <summary>
        /// Получает КТ, в котором находится конкретная координата
        /// </summary>
        /// <param name="chpList"></param>
        /// <param name="PreviousChp"></param>
        /// <param name="Lat"></param>
        /// <param name="Lng"></param>
        /// <returns></returns>
        public static Checkpoint CheckIntersect(List<Checkpoint> chpList, Checkpoint PreviousChp, double Lat, double Lng, double PrevPointLat, double PrevPointLong)
        {
            // In point mode the previous coordinates are passed through but play no part in the
            // test.
            return GetIntersectedKTName(chpList, PreviousChp, Lat, Lng, PrevPointLat, PrevPointLong, 1);
        }

        /// <summary>
        /// Получает КТ, который пересекает отрезок между предыдущей и текущей координатой
        /// </summary>
        public static Checkpoint CheckIntersectLine(List<Checkpoint> chpList, Checkpoint PreviousChp, double Lat, double Lng, double PrevPointLat, double PrevPointLong)
        {
            // Segment mode lets a zone crossed between two fixes be detected even when neither fix
            // lies inside it.
            return GetIntersectedKTName(chpList, PreviousChp, Lat, Lng, PrevPointLat, PrevPointLong, 2);
        }

    }
}
