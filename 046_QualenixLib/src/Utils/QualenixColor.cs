/*
 * Converts colours between System.Drawing.Color, the Teigha OdCmColor and OdCmEntityColor types,
 * packed integers and HSV. The Teigha conversions carry only red, green and blue, and colours
 * converted back are fully opaque because FromArgb gets no alpha. HsvToRgb and RgbToHsv work on
 * floats in 0..1, with hue also scaled to 0..1 rather than degrees, and they stand apart from the
 * other conversions.
 */
using System;
using System.Drawing;
using Teigha.Core;
using Teigha.TD;
using Math = System.Math;

namespace QualenixLib.Utils
{
    /// <summary>
    /// Conversions between System.Drawing colors, QUALENIX colors and HSV.
    /// </summary>
    public static class QualenixColor
    {
        /// <summary>
        /// Convert System.Drawing.Color to unsigned int
        /// </summary>
        public static uint ToUInt(this Color color)
        {
            // Packs the colour as 0xAARRGGBB; e.g. opaque red (A 255, R 255, G 0, B 0) gives
            // 0xFFFF0000. The shifts are done in int, so an alpha above 127 sets the sign bit, and
            // the final cast keeps that bit pattern.
            return ((uint)(color.A << 24 | color.R << 16 | color.G << 8 | color.B));
        }

        /// <summary>
        /// Alpha is dropped; only R, G and B reach the QUALENIX color.
        /// </summary>
        public static OdCmColor ToOdCmColor(this Color col)
        {
            var res = new OdCmColor();
            res.setRGB(col.R, col.G, col.B);
            return res;
        }

        public static OdCmEntityColor ToOdCmEntityColor(this Color col)
        {
            return new OdCmEntityColor(col.R, col.G, col.B);
        }

        public static Color ToSystemColor(this OdCmEntityColor col)
        {
            return Color.FromArgb((int)col.red(), (int)col.green(), (int)col.blue());
        }

        public static Color ToSystemColor(this OdCmColor col)
        {
            return Color.FromArgb((int)col.red(), (int)col.green(), (int)col.blue());
        }

        /// <summary>
        /// Swaps the lowest and third bytes, keeps the middle byte and drops the top one:
        /// 0x00112233 becomes 0x00332211. Applying it twice restores the low three bytes, so the
        /// same call converts in either direction.
        /// </summary>
        public static int ArgbToRgb(int rgb)
        {
            return (rgb >> 16) & 0xFF |
                   rgb & 0xFF00 |
                   rgb << 16 & 0xFF0000;
        }

        /// <param name="h">hue (0..1)</param>
        /// <param name="s">saturation (0..1)</param>
        /// <param name="v">value (0..1)</param>
        /// <param name="r">Red (0..1)</param>
        /// <param name="g">Green (0..1)</param>
        /// <param name="b">Blue (0..1)</param>
        public static void HsvToRgb(float h, float s, float v, out float r, out float g, out float b, double tolerance = .001)
        {
            r = 0.0f;
            g = 0.0f;
            b = 0.0f;

            //gray
            if (Math.Abs(s) < tolerance)
            {
                r = g = b = v;
                return;
            }

            // Hue 1 is the same angle as hue 0, so it is folded to 0; this keeps h*6 below 6 and
            // the sector at 5 or less.
            if (Math.Abs(h - 1.0) < tolerance)
                h = 0.0f;

            h *= 6.0f;

            // Worked example: h=0.5, s=1, v=1 gives h=3, sector 3 and f=0, so p=0, q=1, t=0 and
            // (r,g,b)=(0,1,1), which is cyan. A sector outside 0..5 matches no case and leaves all
            // three channels at 0.
            var sector = (int)Math.Floor(h);
            var f = h - sector;
            var p = v * (1.0f - s);
            var q = v * (1.0f - s * f);
            var t = v * (1.0f - s * (1.0f - f));

            switch (sector)
            {
                case 0:
                    r = v;
                    g = t;
                    b = p;
                    break;
                case 1:
                    r = q;
                    g = v;
                    b = p;
                    break;
                case 2:
                    r = p;
                    g = v;
                    b = t;
                    break;
                case 3:
                    r = p;
                    g = q;
                    b = v;
                    break;
                case 4:
                    r = t;
                    g = p;
                    b = v;
                    break;
                case 5:
                    r = v;
                    g = p;
                    b = q;
                    break;
            }
        }

        /// <param name="h">hue [0..1]</param>
        /// <param name="s">saturation [0..1]</param>
        /// <param name="v">value [0..1]</param>
        /// <param name="r">Red [0..1]</param>
        /// <param name="g">Green [0..1]</param>
        /// <param name="b">Blue [0..1]</param>
        public static void RgbToHsv(float r, float g, float b, out float h, out float s, out float v, double tolerance = 0)
        {
            h = 0.0f;

            float max = Math.Max(r, Math.Max(g, b));
            float min = Math.Min(r, Math.Min(g, b));
            float diff = max - min;

            v = max;
            s = max > 0.0 ? diff / max : 0.0f;

            // Achromatic input returns hue -1 as a marker instead of a value in 0..1, while s and
            // v are still set.
            if (Math.Abs(s) <= tolerance)
            {
                h = -1.0f;
                return;
            }

            // With the default tolerance of 0, the channel exactly equal to max picks the branch,
            // and red is tested first on ties. Example: (0,1,1) gives max 1 and diff 1; the green
            // branch yields 2+(1-0)/1=3, times 60 is 180, divided by 360 is 0.5, matching
            // HsvToRgb.
            if (Math.Abs(r - max) <= tolerance)
            {
                h = (g - b) / diff;
            }
            else if (Math.Abs(g - max) <= tolerance)
            {
                h = 2.0f + (b - r) / diff;
            }
            else if (Math.Abs(b - max) <= tolerance)
            {
                h = 4.0f + (r - g) / diff;
            }

            // The raw hue is in sixths of the circle, from -1 up to 5. Negative values from the
            // red branch wrap by adding 360 degrees before the final scaling to 0..1.
            h *= 60.0f;
            if (h < 0.0f)
            {
                h += 360.0f;
            }

            h /= 360.0f;
        }
    }
}
