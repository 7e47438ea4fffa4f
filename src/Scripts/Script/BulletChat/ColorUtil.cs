/*
 * Converts between Unity colours and hex text: ColorToHex writes RRGGBBAA with two upper-case
 * digits per channel, and HexToColor reads RRGGBB or RRGGBBAA after stripping any "0x" or "#".
 */
using System;
using UnityEngine;

public static class ColorUtil 
{
    public static string ColorToHex(Color32 color)
    {
        return color.r.ToString("X2") + color.g.ToString("X2") + color.b.ToString("X2") + color.a.ToString("X2");
    }

    public static Color HexToColor(this string hex)
    {
        hex = hex.Replace("0x", "");
        hex = hex.Replace("#", "");
        byte a = 255;
        byte r = byte.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
        byte g = byte.Parse(hex.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
        byte b = byte.Parse(hex.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
        // Only an eight-digit string sets alpha, so "FF000080" gives red at alpha 128, while six
        // or seven digits keep 255; fewer than six characters make Substring throw.
        if (hex.Length == 8)
        {
            a = byte.Parse(hex.Substring(6, 2), System.Globalization.NumberStyles.HexNumber);
        }
        return new Color32(r, g, b, a);
    }
}
