/*
 * Turns an XML element into a route step by decoding the text of its polyline child into a
 * sequence of points that is built only when read. Each coordinate is a run of characters, each
 * holding five bits and a flag that says more follow. Each value is a signed change from the
 * previous point, and the running totals are divided by 100000 to give degrees.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using BrariNo.GeoRouting;

namespace BrariNo.GeoRouting
{
    internal sealed class GoogleResultStep : GRResultStep
    {
        /// <summary>
        /// Конструкция кандеры !
        /// </summary>
        /// <param name="from"></param>
        internal GoogleResultStep(XElement from)
        {
            // бесконечные точки...
            Points = polylineDecode(from.Element("polyline").Value);
        }
        /// <summary>
        /// Вспомогательная процедура гаражного декода многодетной encoded строки.
        /// Типа из "e`uxFqdy`M]p@o@|@{BbJ" возвращает {37.628086,55.763298}, {37.628303,55.762798}, {37.629392,55.761264}...
        /// </summary>
        /// <param name="encodedPoints"></param>
        /// <returns></returns>
        private IEnumerable<PNT> polylineDecode(string encodedPoints)
        {
            if (!String.IsNullOrEmpty(encodedPoints))
            {
                var poly = encodedPoints.ToCharArray();
                int index = 0;
                var currentLat = 0;
                var currentLng = 0;
                var next5bits = 0;
                var sum = 0;
                var shifter = 0;

                while (index < poly.Length)
                {
                    // calculate next latitude
                    sum = 0; shifter = 0;
                    do
                    {
                        // Subtracting 63 gives a 6-bit chunk whose bit of value 32 means another
                        // chunk follows; the low five bits are placed least significant first.
                        next5bits = (int)poly[index++] - 63;
                        sum |= (next5bits & 31) << shifter;
                        shifter += 5;
                    } while (next5bits >= 32 && index < poly.Length);

                    // A latitude that ends the string has no longitude, so the loop stops without
                    // yielding it.
                    if (index >= poly.Length) break;

                    // An odd sum is negative: sum 3 gives ~1 = -2, while sum 4 gives 2.
                    currentLat += (sum & 1) == 1 ? ~(sum >> 1) : (sum >> 1);

                    //calculate next longitude
                    sum = 0; shifter = 0;
                    do
                    {
                        next5bits = (int)poly[index++] - 63;
                        sum |= (next5bits & 31) << shifter;
                        shifter += 5;
                    } while (next5bits >= 32 && index < poly.Length);

                    // A longitude may end on the last character; only a run still flagged to
                    // continue is dropped.
                    if (index >= poly.Length && next5bits >= 32) break;

                    currentLng += (sum & 1) == 1 ? ~(sum >> 1) : (sum >> 1);

                    // A running total of 3776309 yields 37.76309.
                    yield return new PNT()
                    {
                        Lat = Convert.ToDouble(currentLat) / 100000.0,
                        Lng = Convert.ToDouble(currentLng) / 100000.0
                    };
                }
            }
        }
    }
}
