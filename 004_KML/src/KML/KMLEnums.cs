namespace KML
{
    /// <summary>
    /// altitudeMode of KML; none means the tag is not set.
    /// </summary>
    public enum KMLAltitudeMode
    {
        none,
        clampToGround,
        relativeToGround,
        absolute
    }

    /// <summary>
    /// xunits/yunits of the hotSpot tag of IconStyle.
    /// </summary>
    public enum KMLIconHotSpotType
    {
        fraction,
        pixels,
        insetPixels
    }
}
