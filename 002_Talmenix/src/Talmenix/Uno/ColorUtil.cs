/*
 * Converts between Unity Color32/Color values, packed 32-bit integers and hex strings, and
 * compares packed colors for closeness. Every method takes a Format naming the byte order from
 * most to least significant byte, and RGB uses only the low 24 bits. String2Color strips an
 * optional 0x prefix, parses the hex and hands the number to Uint2Color, so both share one
 * unpacking rule. UintColorSimilar splits two packed values into channels with the same masks and
 * passes them to a private overload that sums per-channel distances.
 */
using System;
using UnityEngine;
using System.Globalization;

namespace Talmenix.Uno
{
    /// <summary>
    /// Color 工具类
    /// </summary>
    public static class ColorUtil
    {

        /// <summary>
        /// Color转16进制uint值
        /// </summary>
        /// <param name="color"></param>
        /// <param name="format">颜色格式</param>
        /// <returns></returns>
        public static uint Color2Uint(Color32 color, Format format = Format.RGB)
        {
            // Channels are added rather than OR-ed; as each sits in its own byte the result is the
            // same. Example: Color32(255,128,0,64) gives 0xFF800040 in RGBA, 0x40FF8000 in ARGB,
            // and 0xFF8000 in RGB with alpha dropped.
            switch (format)
            {
                case Format.ARGB:
                    return ((uint)color.a << 24) + ((uint)color.r << 16) + ((uint)color.g << 8) + (uint)color.b;
                case Format.RGBA:
                    return ((uint)color.r << 24) + ((uint)color.g << 16) + ((uint)color.b << 8) + (uint)color.a;
                default:
                    return ((uint)color.r << 16) + ((uint)color.g << 8) + (uint)color.b;
            }
        }

        /// <summary>
        /// 字符串转Color
        /// </summary>
        /// <param name="colorString"></param>
        /// <param name="format"></param>
        /// <returns></returns>
        /// <exception cref="ArgumentException"></exception>
        public static Color String2Color(string colorString, Format format = Format.RGB)
        {
            uint colorNum = 0;
            // 去除开头的“0X”
            if (colorString.Length > 1 && colorString[0] == '0')
            {
                if (colorString[1] == 'X' || colorString[1] == 'x')
                {
                    // NumberStyles.HexNumber does not accept a 0x prefix, so it is cut here; "0x"
                    // alone becomes empty and then fails to parse.
                    colorString = colorString.Substring(2);
                }
            }

            // Parsing fails, and the method throws, for an empty string, non-hex characters or
            // more than eight significant hex digits, since the value must fit a uint. Example:
            // "0xFF8000" with RGB yields Color32(255,128,0,255).
            if (uint.TryParse(colorString, NumberStyles.HexNumber, NumberFormatInfo.CurrentInfo, out colorNum))
            {
                // The Color32 from Uint2Color is returned as a Color, so its channels become
                // floats from 0 to 1.
                return Uint2Color(colorNum, format);
            }
            else
            {
                throw new ArgumentException("colorString is not uint parsable!");
            }
        }

        /// <summary>
        /// 十六进制uint值转Color
        /// </summary>
        /// <param name="colorUint"></param>
        /// <param name="format"></param>
        /// <returns></returns>
        public static Color Uint2Color(uint colorUint, Format format = Format.RGB)
        {
            //（(PB1*256+PB2)*256+PB3)*256+PB4
            switch (format)
            {
                // Example: 0x80FF0000 in ARGB gives alpha 128, red 255, green 0, blue 0.
                case Format.ARGB:
                    {
                        uint aUint = (colorUint & 0xFF000000) >> 24;
                        uint rUint = (colorUint & 0x00FF0000) >> 16;
                        uint gUint = (colorUint & 0x0000FF00) >> 8;
                        uint bUint = colorUint & 0x000000FF;
                        return new Color32((byte)rUint, (byte)gUint, (byte)bUint, (byte)aUint);
                    }
                case Format.RGBA:
                    {
                        uint rUint = (colorUint & 0xFF000000) >> 24;
                        uint gUint = (colorUint & 0x00FF0000) >> 16;
                        uint bUint = (colorUint & 0x0000FF00) >> 8;
                        uint aUint = colorUint & 0x000000FF;
                        return new Color32((byte)rUint, (byte)gUint, (byte)bUint, (byte)aUint);
                    }
                // RGB ignores the top byte entirely and always returns alpha 255.
                default:
                    {
                        uint rUint = (colorUint & 0x00FF0000) >> 16;
                        uint gUint = (colorUint & 0x0000FF00) >> 8;
                        uint bUint = colorUint & 0x000000FF;
                        return new Color32((byte)rUint, (byte)gUint, (byte)bUint, 255);
                    }
            }
        }

        /// <summary>
        /// 判断颜色是否相似
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <param name="format"></param>
        /// <param name="tolerance">容忍度 2-100</param>
        /// <returns></returns>
        public static bool UintColorSimilar(uint a, uint b, Format format, byte tolerance = 8)
        {
            // Integer division turns tolerance into the distance limit: 8 gives 32, 2 gives 128,
            // 100 gives 2, so a larger tolerance is stricter. Tolerance 0 throws
            // DivideByZeroException, and anything above 128 gives 1, so only identical channels
            // pass.
            int diff = 256 / tolerance;

            switch (format)
            {
                case Format.ARGB:
                    {
                        uint aMask = 0xFF000000;
                        uint rMask = 0x00FF0000;
                        uint gMask = 0x0000FF00;
                        uint bMask = 0x000000FF;

                        uint ar = (a & rMask) >> 16;
                        uint ag = (a & gMask) >> 8;
                        uint ab = (a & bMask);
                        uint aa = (a & aMask) >> 24;

                        uint br = (b & rMask) >> 16;
                        uint bg = (b & gMask) >> 8;
                        uint bb = (b & bMask);
                        uint ba = (b & aMask) >> 24;
                        return UintColorSimilar(ar, ag, ab, aa,
                            br, bg, bb, ba,
                            diff);
                    }
                case Format.RGBA:
                    {
                        uint rMask = 0xFF000000;
                        uint gMask = 0x00FF0000;
                        uint bMask = 0x0000FF00;
                        uint aMask = 0x000000FF;

                        uint ar = (a & rMask) >> 24;
                        uint ag = (a & gMask) >> 16;
                        uint ab = (a & bMask) >> 8;
                        uint aa = (a & aMask);

                        uint br = (b & rMask) >> 24;
                        uint bg = (b & gMask) >> 16;
                        uint bb = (b & bMask) >> 8;
                        uint ba = (b & aMask);
                        return UintColorSimilar(ar, ag, ab, aa,
                            br, bg, bb, ba,
                            diff);
                    }
                default:
                    {
                        uint rMask = 0x00FF0000;
                        uint gMask = 0x0000FF00;
                        uint bMask = 0x000000FF;

                        uint ar = (a & rMask) >> 16;
                        uint ag = (a & gMask) >> 8;
                        uint ab = (a & bMask);

                        uint br = (b & rMask) >> 16;
                        uint bg = (b & gMask) >> 8;
                        uint bb = (b & bMask);
                        // Alpha is passed as 0 for both colors, so it adds nothing to the
                        // distance.
                        return UintColorSimilar(ar, ag, ab, 0,
                            br, bg, bb, 0,
                            diff);
                    }
            }
        }

        /// <summary>
        /// Each pair is swapped so the larger value comes first, which keeps the unsigned
        /// subtractions from wrapping; the sum is thus the total absolute channel difference, at
        /// most 1020. Example with diff 32: 0x102030 against 0x182838 in RGB differs by 8 per
        /// channel, 24 in all, so the colors count as similar.
        /// </summary>
        private static bool UintColorSimilar(uint ar, uint ag, uint ab, uint aa, uint br, uint bg, uint bb, uint ba, int diff)
        {
            uint temp = 0;

            if (ar < br) { temp = ar; ar = br; br = temp; }
            if (ag < bg) { temp = ag; ag = bg; bg = temp; }
            if (ab < bb) { temp = ab; ab = bb; bb = temp; }
            if (aa < ba) { temp = aa; aa = ba; ba = temp; }
            return (ar - br + ag - bg + ab - bb + aa - ba) < diff;
        }

        /// <summary>
        /// Names the byte order of a packed color from the most significant byte down; RGB holds no
        /// alpha and uses only the low three bytes.
        /// </summary>
        public enum Format
        {
            RGBA,
            ARGB,
            RGB
        }
    }
}
