using System.Drawing;

namespace jallaRen.Properties
{
    /// <summary>
    /// Button and picture images of the panels. Each is a BMP file in Icons/ (Icons/CreateEntity.bmp
    /// and so on), embedded as resource "jallaRen.Icons." + file name by jallaRen.csproj, like the
    /// toolbar images.
    /// </summary>
    internal static class Resources
    {
        private static Bitmap GetBitmap(string name)
        {
            return new Bitmap(typeof(Resources).Assembly.GetManifestResourceStream("jallaRen.Icons." + name + ".bmp"));
        }

        internal static Bitmap CreateEntity => GetBitmap("CreateEntity");
        internal static Bitmap CrossEntityDescription => GetBitmap("CrossEntityDescription");
        internal static Bitmap UpdateSlice => GetBitmap("UpdateSlice");
        internal static Bitmap StoreSlice => GetBitmap("StoreSlice");
    }
}
