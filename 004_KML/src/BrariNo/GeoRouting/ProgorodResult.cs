/*
 * Reads plain text and collects every bracketed pair of unsigned decimal numbers into one segment
 * holding one step.
 */
using System.Linq;
using System.Text.RegularExpressions;
using BrariNo.GeoRouting;
using System.Globalization;

namespace BrariNo.GeoRouting
{
    internal sealed class ProgorodResult : GRResult
    {
        /// <summary>
        /// Only digits and dots match, so signs and spaces break a pair; the first number is
        /// longitude.
        /// </summary>
        readonly Regex rxPOINT = new Regex(@"\[([1234567890\.]+?),([1234567890\.]+?)\]");
        internal ProgorodResult(string from)
        {
            var points = from m in rxPOINT.Matches(@from).Cast<Match>() select m;
            // With no matches, Segments stays unset.
            if (!points.Any()) return;
            Segments = new GRResultSegment[]{
                    new GRResultSegment()
                    {
                        Steps = new GRResultStep[]{
                            new GRResultStep(){
                                // The invariant culture keeps the dot as the decimal separator
                                // whatever the current culture is.
                                Points = from p in points select new PNT(){ Lat = double.Parse(p.Groups[2].Value, CultureInfo.InvariantCulture), Lng = double.Parse(p.Groups[1].Value, CultureInfo.InvariantCulture) }
                            }
                        }
                    }
                };
        }
    }
}
