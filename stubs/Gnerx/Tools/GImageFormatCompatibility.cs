// Stand-in for the maker's Gnerx image format conversion, written from how the editor calls it.
using System;
using System.Drawing.Imaging;
using Gnerx.Tools.Presentation.Display;

namespace Gnerx.Tools.Compatibility
{
    /// <summary>Conversions from System.Drawing types.</summary>
    public static class GImageFormatCompatibility
    {
        /// <summary>The GImageFormat of the same name; the default one for null or an unknown format.</summary>
        public static GImageFormat ConvertImageFormat(this ImageFormat format)
        {
            foreach (GImageFormat value in Enum.GetValues(typeof(GImageFormat)))
            {
                if (format != null && format.Equals(typeof(ImageFormat).GetProperty(value.ToString())?.GetValue(null)))
                    return value;
            }
            return default(GImageFormat);
        }
    }
}
