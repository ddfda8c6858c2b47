using System;
using System.Drawing;
using System.IO;
using System.Resources;

namespace jallaRen.Properties
{
    /// <summary>
    /// Button and picture images of the panels. Resources.resx holds each as a BMP file in base64
    /// text, so the resources stay plain strings.
    /// </summary>
    internal static class Resources
    {
        private static readonly ResourceManager resourceMan = new ResourceManager("jallaRen.Properties.Resources", typeof(Resources).Assembly);

        private static Bitmap GetBitmap(string name)
        {
            return new Bitmap(new MemoryStream(Convert.FromBase64String(resourceMan.GetString(name))));
        }

        internal static Bitmap CreateEntity => GetBitmap("CreateEntity");
        internal static Bitmap CrossEntityDescription => GetBitmap("CrossEntityDescription");
        internal static Bitmap UpdateSlice => GetBitmap("UpdateSlice");
        internal static Bitmap StoreSlice => GetBitmap("StoreSlice");
    }
}
