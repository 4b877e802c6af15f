using System;
using System.Globalization;

namespace VideoOS.Utilities.OemResource.Converters
{
    /// <summary>
    /// Turns the text of a resource into its value by the resource's Type: String (the text),
    /// Int, Bool, Color (#RRGGBB or a color name), VectorGraphics (a <see cref="VectorGraphicsResource"/>),
    /// and on .NET Framework Icon and Image (base64 of the file).
    /// </summary>
    public static class ResourceValueConverter
    {
        public const string StringType = "String";

        public static object Convert(string type, string text)
        {
            switch (type.ToLowerInvariant())
            {
                case "string":
                    return text;
                case "int":
                    return int.Parse(text.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture);
                case "bool":
                    return bool.Parse(text.Trim());
                case "color":
                    return System.Drawing.ColorTranslator.FromHtml(text.Trim());
                case "vectorgraphics":
                    return new VectorGraphicsResource(text);
#if NETFRAMEWORK
                case "icon":
                    return new System.Drawing.Icon(new System.IO.MemoryStream(System.Convert.FromBase64String(text.Trim())));
                case "image":
                    return System.Drawing.Image.FromStream(new System.IO.MemoryStream(System.Convert.FromBase64String(text.Trim())));
#endif
                default:
                    throw new InvalidOemResourceException("Unknown OEM resource type " + type);
            }
        }
    }
}
