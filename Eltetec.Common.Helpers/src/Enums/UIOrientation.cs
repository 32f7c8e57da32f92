namespace Eltetec.Common.Helpers.Enums
{
    /// <summary>
    /// Values run from Unknown 0 to LandscapeLeft 4. Landscape is 7, which equals LandscapeRight |
    /// LandscapeLeft (3 | 4).
    /// </summary>
    public enum UIOrientation
    {
        Unknown = 0,

        // Portrait orientation, home on the bottom
        Portrait,

        // Portrait orientation upside down, home on top
        PortraitUpsideDown,

        // Landscape orientation, home on the right
        LandscapeRight,

        // Landscape orientation, home on the left
        LandscapeLeft,

        // Supports all landscape orientations
        Landscape = 7
    }
}
