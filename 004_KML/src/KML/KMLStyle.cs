/*
 * Represents a KML style built from up to four optional parts: icon, label, line and polygon fill.
 * Any part may be null. A style can be built from colors, from an icon reference, from another
 * style, or from a parsed Style element. ToXElement writes it back and emits only the parts that
 * are set. GetHash, IsEqual and IsEqualExceptIcon look only at the parts, never at ID or Tag. So
 * two styles with different IDs can still hash and compare the same.
 */
namespace KML
{
    using System;
    using System.Drawing;
    using System.Text;
    using System.Xml.Linq;
    using BrariNo;

    public sealed class KMLStyle : ICloneable, IXElement
    {
        /// <summary>
        /// Written out as the id attribute. Every constructor except the parameterless one gives it
        /// a new GUID string. The parameterless constructor leaves it null unless the caller sets
        /// it.
        /// </summary>
        public string ID;
        /// <summary>
        /// Clone passes this along as the same reference. It is not used in hashing, equality or
        /// XML output.
        /// </summary>
        public object Tag;

        public KMLStyleIcon Icon;
        public KMLStyleLabel Label;
        public KMLStyleLine Line;
        public KMLStylePolygon Fill;

        public KMLStyle() : base()
        {
        }

        /// <summary>
        /// Joins the part hashes in a fixed order, using empty text for a missing part. For
        /// example, a style with only a line gives "Icon=;Label=;Line=&lt;line hash&gt;;Fill=;".
        /// </summary>
        internal String GetHash()
        {
            var result = new StringBuilder();
            result.Append("Icon=" + (Icon != null ? Icon.GetHash() : "") + ";");
            result.Append("Label=" + (Label != null ? Label.GetHash() : "") + ";");
            result.Append("Line=" + (Line != null ? Line.GetHash() : "") + ";");
            result.Append("Fill=" + (Fill != null ? Fill.GetHash() : "") + ";");
            return result.ToString();
        }

        /// <summary>
        /// Deep-copies each part through its Clone but assigns a fresh GUID and leaves Tag unset,
        /// unlike Clone. A null source throws NullReferenceException.
        /// </summary>
        public KMLStyle(KMLStyle from)
        {
            ID = Guid.NewGuid().ToString();
            Icon = (from.Icon == null) ? null : from.Icon.Clone() as KMLStyleIcon;
            Label = (from.Label == null) ? null : from.Label.Clone() as KMLStyleLabel;
            Line = (from.Line == null) ? null : from.Line.Clone() as KMLStyleLine;
            Fill = (from.Fill == null) ? null : from.Fill.Clone() as KMLStylePolygon;
        }

        public XElement ToXElement()
        {
            var style = new XElement("Style",
                new XAttribute("id", ID));

            if (Icon != null) style.Add(Icon.ToXElement());
            if (Label != null) style.Add(Label.ToXElement());
            if (Line != null) style.Add(Line.ToXElement());
            if (Fill != null) style.Add(Fill.ToXElement());

            return style;
        }

        public KMLStyle(Color lineColor, double width)
        {
            Line = new KMLStyleLine
            {
                Color = lineColor,
                Width = width
            };
            ID = Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Same as the two-argument line overload with Width fixed at 1.
        /// </summary>
        public KMLStyle(Color lineColor)
        {
            Line = new KMLStyleLine
            {
                Color = lineColor,
                Width = 1
            };
            ID = Guid.NewGuid().ToString();
        }

        /// <summary>
        /// The single hotspotType is used for both the X and Y units of the hot spot.
        /// </summary>
        public KMLStyle(string iconRef, double scale, PointF hotSpot, KMLIconHotSpotType hotspotType)
        {
            ID = Guid.NewGuid().ToString();
            Icon = new KMLStyleIcon
            {
                IconRef = iconRef,
                Scale = scale,
                HotSpot = hotSpot,
                XUnit = hotspotType,
                YUnit = hotspotType
            };
        }

        public KMLStyle(string iconRef)
        {
            ID = Guid.NewGuid().ToString();
            Icon = new KMLStyleIcon(iconRef);
        }

        public KMLStyle(Color fillColor, Color lineColor, double lineWidth)
        {
            Line = new KMLStyleLine
            {
                Color = lineColor,
                Width = lineWidth
            };

            Fill = new KMLStylePolygon
            {
                Color = fillColor
            };
            ID = Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Same as the three-argument overload with line Width fixed at 1.
        /// </summary>
        public KMLStyle(Color fillColor, Color lineColor)
        {
            Line = new KMLStyleLine
            {
                Color = lineColor,
                Width = 1
            };

            Fill = new KMLStylePolygon
            {
                Color = fillColor
            };
            ID = Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Requires an id attribute; if it is missing, Attribute returns null and reading Value
        /// throws. Child styles are looked up in the nsDEF namespace, and any that are absent leave
        /// their part null.
        /// </summary>
        public KMLStyle(XElement node)
        {
            ID = node.Attribute("id").Value;

            var icon = KMLExtenders.nodeElement(node, KMLExtenders.nsDEF + "IconStyle");
            if (icon != null) Icon = new KMLStyleIcon(icon);
            var label = KMLExtenders.nodeElement(node, KMLExtenders.nsDEF + "LabelStyle");
            if (label != null) Label = new KMLStyleLabel(label);
            var line = KMLExtenders.nodeElement(node, KMLExtenders.nsDEF + "LineStyle");
            if (line != null) Line = new KMLStyleLine(line);
            var poly = KMLExtenders.nodeElement(node, KMLExtenders.nsDEF + "PolyStyle");
            if (poly != null) Fill = new KMLStylePolygon(poly);
        }

        /// <summary>
        /// Keeps the same ID and Tag, so the copy and the original share an identity, unlike the
        /// copy constructor.
        /// </summary>
        public object Clone()
        {
            return new KMLStyle
            {
                ID = ID,
                Fill = Fill != null ? Fill.Clone() as KMLStylePolygon: null,
                Line = Line != null ? Line.Clone() as KMLStyleLine: null,
                Label = Label != null ? Label.Clone() as KMLStyleLabel : null,
                Icon = Icon != null ? Icon.Clone() as KMLStyleIcon : null,
                Tag = Tag
            };
        }

        /// <summary>
        /// Lists the parts that are present, each followed by a space. For example, "abc: Label
        /// Line " for a style with a label and a line.
        /// </summary>
        public override string ToString()
        {
            return ID + ": " + (Label != null ? "Label " : "") + (Icon != null ? "Icon " : "") + (Line != null ? "Line " : "") + (Fill != null ? "Fill " : "");
        }

        /// <summary>
        /// Each part must be either null on both sides or present on both and equal by its own
        /// IsEqual. A null argument throws.
        /// </summary>
        public bool IsEqual(KMLStyle to)
        {

            return  ((Icon == null && to.Icon == null) || ( Icon != null && to.Icon != null && Icon.IsEqual(to.Icon)))
                 && ((Label == null && to.Label == null) || ( Label != null && to.Label != null && Label.IsEqual(to.Label)))
                 && ((Line == null && to.Line == null) || ( Line != null && to.Line != null && Line.IsEqual(to.Line)))
                 && ((Fill == null && to.Fill == null) || ( Fill != null && to.Fill != null && Fill.IsEqual(to.Fill)));
        }

        /// <summary>
        /// Same rule as IsEqual but skips the Icon part, so styles differing only in their icon
        /// match.
        /// </summary>
        public bool IsEqualExceptIcon(KMLStyle to)
        {

            return  ((Label == null && to.Label == null) || ( Label != null && to.Label != null && Label.IsEqual(to.Label)))
                 && ((Line == null && to.Line == null) || ( Line != null && to.Line != null && Line.IsEqual(to.Line)))
                 && ((Fill == null && to.Fill == null) || ( Fill != null && to.Fill != null && Fill.IsEqual(to.Fill)));
        }

    }
}
