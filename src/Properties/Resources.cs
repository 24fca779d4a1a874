using System.Drawing;

namespace ValneVik.Properties
{
    /// <summary>
    /// The images of the screens, embedded in the exe. The art is missing: each one is a blank
    /// placeholder. Every access returns a new image, so each control draws into its own copy.
    /// </summary>
    internal static class Resources
    {
        private static Bitmap Load(string name)
        {
            using (var stream = typeof(Resources).Assembly.GetManifestResourceStream(name + ".png"))
            using (var image = new Bitmap(stream))
                return new Bitmap(image);
        }

        internal static Bitmap Sky_Gradient => Load("Sky_Gradient");
        internal static Bitmap SUN => Load("SUN");
        internal static Bitmap SUN1 => Load("SUN1");
        internal static Bitmap Header_EngRalriTor => Load("Header_EngRalriTor");
        internal static Bitmap pen => Load("pen");
        internal static Bitmap LinkGold => Load("LinkGold");
        internal static Bitmap UNlinkGold => Load("UNlinkGold");
        /// <summary>PBCurve's drawing surface: a white 24-bit image of 1380 x 480.</summary>
        internal static Bitmap BlankW => Load("BlankW");
    }
}
