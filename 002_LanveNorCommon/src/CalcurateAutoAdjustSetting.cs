using System;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace LanveNor.Common
{
    /// <summary>
    /// Colour balance arithmetic of the palettes.
    /// <para>
    /// CMY filter: colour compensating filter densities in steps of 0.01 (10 = a CC10 filter).
    /// Cyan absorbs red, magenta green and yellow blue, so a filter of density d passes a gain of
    /// 10^(-d/100) in its channel. The channels of an FColorInt / FColorFloat hold C, M, Y in R, G, B.
    /// </para>
    /// <para>
    /// XY: the colour plane of the palette in EV (log2 of the gains), red to the right, blue to the
    /// left, green up (y grows downward as on the screen). Only the ratios of the gains count.
    /// </para>
    /// <para>
    /// GBAM / LBCC: the white balance chart positions green, blue, amber, magenta (0 to 100, in CC
    /// steps) and their two axes LB (amber - blue) and CC (magenta - green). Amber warms (red up,
    /// blue down), magenta takes away green.
    /// </para>
    /// <para>
    /// Colour mixing: the monochrome mixing weights (R + G + B = 1). The palette is a hue wheel,
    /// red at the top; the centre is the neutral mix of thirds.
    /// </para>
    /// </summary>
    public static class CalcurateAutoAdjustSetting
    {
        private static readonly double SQRT3 = Math.Sqrt(3.0);

        #region CMY filter and RGB gains

        /// <summary>RGB gains passed by a CMY filter; no filter gives (1, 1, 1).</summary>
        public static FColorFloat CMYFilterToRGBGains(FColorInt cmy)
        {
            return CMYFilterToRGBGains(new FColorFloat(cmy));
        }

        /// <summary>RGB gains passed by a CMY filter; no filter gives (1, 1, 1).</summary>
        public static FColorFloat CMYFilterToRGBGains(FColorFloat cmy)
        {
            return new FColorFloat(Math.Pow(10.0, -cmy.R / 100.0), Math.Pow(10.0, -cmy.G / 100.0), Math.Pow(10.0, -cmy.B / 100.0));
        }

        /// <summary>
        /// The CMY filter (whole steps) that gives the ratios of the gains: the largest gain needs
        /// no filter, the others the density that brings them down to it.
        /// </summary>
        public static FColorInt RGBGainsToCMYFilter(FColorFloat gains)
        {
            FColorFloat cmy = ChangeRGBToCMY(gains);
            return new FColorInt((int)Math.Round(cmy.R), (int)Math.Round(cmy.G), (int)Math.Round(cmy.B));
        }

        /// <summary>The CMY filter densities (not rounded) for the ratios of the gains.</summary>
        public static FColorFloat ChangeRGBToCMY(FColorFloat gains)
        {
            double max = Math.Max(gains.R, Math.Max(gains.G, gains.B));
            return new FColorFloat(-100.0 * Math.Log10(gains.R / max), -100.0 * Math.Log10(gains.G / max), -100.0 * Math.Log10(gains.B / max));
        }

        /// <summary>
        /// The CC filter string of the gains, e.g. "CC10C+CC05Y"; "CC00" when no filter is needed.
        /// </summary>
        public static String RGBGainsToCCString(FColorFloat gains)
        {
            FColorInt cmy = RGBGainsToCMYFilter(gains);
            StringBuilder sb = new StringBuilder();
            appendCC(sb, cmy.R, 'C');
            appendCC(sb, cmy.G, 'M');
            appendCC(sb, cmy.B, 'Y');
            if (sb.Length == 0)
            {
                sb.Append("CC00");
            }
            return sb.ToString();
        }

        private static void appendCC(StringBuilder sb, int value, char color)
        {
            if (value <= 0)
            {
                return;
            }
            if (sb.Length > 0)
            {
                sb.Append('+');
            }
            sb.Append("CC").Append(value.ToString("00", CultureInfo.InvariantCulture)).Append(color);
        }

        /// <summary>
        /// Reads a CC filter string ("CC10C+CC05Y", "10M 5Y", "CC20R", ...) into CMY densities.
        /// R, G and B filters count as the two CMY filters they are made of (R = M + Y, G = C + Y,
        /// B = C + M). Returns false, leaving cmy as it was, when no filter is found.
        /// </summary>
        public static bool CCStringToCMY(String ccString, ref FColorFloat cmy)
        {
            if (String.IsNullOrEmpty(ccString))
            {
                return false;
            }
            MatchCollection matches = Regex.Matches(ccString.ToUpperInvariant(), @"(\d+(?:\.\d+)?)\s*([CMYRGB])");
            if (matches.Count == 0)
            {
                if (Regex.IsMatch(ccString, @"^\s*(CC)?\s*0+\s*$", RegexOptions.IgnoreCase))
                {
                    cmy = new FColorFloat(0, 0, 0);
                    return true;
                }
                return false;
            }
            double c = 0, m = 0, y = 0;
            foreach (Match match in matches)
            {
                double d = double.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture);
                switch (match.Groups[2].Value)
                {
                    case "C": c += d; break;
                    case "M": m += d; break;
                    case "Y": y += d; break;
                    case "R": m += d; y += d; break;
                    case "G": c += d; y += d; break;
                    case "B": c += d; m += d; break;
                }
            }
            cmy = new FColorFloat(c, m, y);
            return true;
        }

        #endregion

        #region Colour plane

        /// <summary>Position of the gains on the colour plane (EV).</summary>
        public static void RGBtoXY(FColorFloat gains, out float x, out float y)
        {
            double lr = Math.Log(gains.R, 2.0);
            double lg = Math.Log(gains.G, 2.0);
            double lb = Math.Log(gains.B, 2.0);
            x = (float)((lr - lb) * SQRT3 / 2.0);
            y = (float)((lr + lb) / 2.0 - lg);
        }

        /// <summary>
        /// Colour of a point of the palette. White balance: the gains of the point, scaled so that
        /// the largest is 1. Colour mixing: the hue wheel (red at the top) with the saturation
        /// growing to the edge (radius 1).
        /// </summary>
        public static void XYtoRGB(float x, float y, bool colorMixing, ref FColorFloat cf)
        {
            if (cf == null)
            {
                cf = new FColorFloat();
            }
            if (colorMixing)
            {
                double r = Math.Min(1.0, Math.Sqrt((double)x * x + (double)y * y));
                double theta = Math.Atan2(-y, x) * 180.0 / Math.PI;
                FColorFloat hue = hueColor(theta);
                cf.R = 1.0 - r + r * hue.R;
                cf.G = 1.0 - r + r * hue.G;
                cf.B = 1.0 - r + r * hue.B;
                return;
            }
            double lg = -2.0 * y / 3.0;
            double lr = y / 3.0 + x / SQRT3;
            double lb = y / 3.0 - x / SQRT3;
            double max = Math.Max(lr, Math.Max(lg, lb));
            cf.R = Math.Pow(2.0, lr - max);
            cf.G = Math.Pow(2.0, lg - max);
            cf.B = Math.Pow(2.0, lb - max);
        }

        /// <summary>
        /// Gains one arrow key step away from the filter: the point moves by one filter step
        /// (0.01 density) on the colour plane, iX to the right, iY down.
        /// </summary>
        public static FColorFloat MonoTorningUpdateFromKey(int iX, int iY, FColorInt cmy)
        {
            float x, y;
            RGBtoXY(CMYFilterToRGBGains(cmy), out x, out y);
            double step = Math.Log(10.0, 2.0) / 100.0;
            x += (float)(iX * step);
            y += (float)(iY * step);
            FColorFloat cf = new FColorFloat();
            XYtoRGB(x, y, false, ref cf);
            return cf;
        }

        #endregion

        #region Colour mixing

        /// <summary>
        /// The arrow's angle on the screen (clockwise from the right, 0 to 360) as the angle of the
        /// mixing wheel (counterclockwise from the right, 0 to 360).
        /// </summary>
        public static double getColorMixingAngle(double x, double y, double theta)
        {
            double angle = (360.0 - theta) % 360.0;
            if (angle < 0)
            {
                angle += 360.0;
            }
            return angle;
        }

        /// <summary>The fully saturated mixing weights (R + G + B = 1) at a wheel angle.</summary>
        public static FColorFloat getColorMixingGains(double x, double y, double theta)
        {
            FColorFloat hue = hueColor(theta);
            double sum = hue.R + hue.G + hue.B;
            return new FColorFloat(hue.R / sum, hue.G / sum, hue.B / sum);
        }

        /// <summary>
        /// Places the palette's point on the given mixing weights: the inverse of the mixing in
        /// CtmColorAdjust (neutral thirds at the centre, the full weights at 0.9 of the radius).
        /// </summary>
        public static void SetGrayBalanceOnBlacknWhite(FColorFloat weights, int height, int width, int centerX, int centerY, float scale,
            ref float clickX, ref float clickY, ref float x, ref float y)
        {
            double sum = weights.R + weights.G + weights.B;
            FColorFloat w = (sum > 0) ? weights / sum : new FColorFloat(1.0 / 3.0);
            double min = Math.Min(w.R, Math.Min(w.G, w.B));
            double rr = Math.Max(0.0, Math.Min(1.0, 1.0 - 3.0 * min));
            double maxr = 0.5 * 1.8 * Math.Max(width, height) / 2.0;
            double dx = 0;
            double dy = 0;
            if (rr > 0)
            {
                FColorFloat hue = (w - (1.0 - rr) / 3.0) / rr;
                double theta = hueAngle(hue);
                dx = rr * maxr * Math.Cos(theta * Math.PI / 180.0);
                dy = -rr * maxr * Math.Sin(theta * Math.PI / 180.0);
            }
            clickX = (float)(width / 2.0 + dx);
            clickY = (float)(height / 2.0 + dy);
            x = (clickX + centerX - (width - 1.0f) / 2.0f) / scale;
            y = (clickY + centerY - (height - 1.0f) / 2.0f) / scale;
        }

        /// <summary>Saturated colour (largest channel 1, smallest 0) at a wheel angle; red at 90 degrees.</summary>
        private static FColorFloat hueColor(double theta)
        {
            double h = ((theta - 90.0) % 360.0 + 360.0) % 360.0 / 60.0;
            double f = h - Math.Floor(h);
            switch ((int)Math.Floor(h) % 6)
            {
                case 0: return new FColorFloat(1, f, 0);
                case 1: return new FColorFloat(1 - f, 1, 0);
                case 2: return new FColorFloat(0, 1, f);
                case 3: return new FColorFloat(0, 1 - f, 1);
                case 4: return new FColorFloat(f, 0, 1);
                default: return new FColorFloat(1, 0, 1 - f);
            }
        }

        /// <summary>Wheel angle of a colour (inverse of hueColor).</summary>
        private static double hueAngle(FColorFloat c)
        {
            double max = Math.Max(c.R, Math.Max(c.G, c.B));
            double min = Math.Min(c.R, Math.Min(c.G, c.B));
            double d = max - min;
            double h = 0;
            if (d > 0)
            {
                if (max == c.R)
                {
                    h = ((c.G - c.B) / d + 6.0) % 6.0;
                }
                else if (max == c.G)
                {
                    h = (c.B - c.R) / d + 2.0;
                }
                else
                {
                    h = (c.R - c.G) / d + 4.0;
                }
            }
            return (h * 60.0 + 90.0) % 360.0;
        }

        #endregion

        #region White balance chart (GBAM / LBCC)

        /// <summary>The two axes of the chart positions: R = LB (amber - blue), G = CC (magenta - green).</summary>
        public static FColorFloat ChangeGBAMToLBCC(double green, double blue, double amber, double magenta)
        {
            return new FColorFloat(amber - blue, magenta - green, 0);
        }

        /// <summary>
        /// Chart positions of the axes, on the chart's half steps (one pixel); returns the axes
        /// those positions give.
        /// </summary>
        public static FColorFloat ChangeLBCCToGBAM(FColorFloat lbcc, ref double green, ref double blue, ref double amber, ref double magenta)
        {
            double lb = Math.Round(lbcc.R * 2.0) / 2.0;
            double cc = Math.Round(lbcc.G * 2.0) / 2.0;
            amber = Math.Max(0.0, lb);
            blue = Math.Max(0.0, -lb);
            magenta = Math.Max(0.0, cc);
            green = Math.Max(0.0, -cc);
            return ChangeGBAMToLBCC(green, blue, amber, magenta);
        }

        /// <summary>RGB gains of the axes (in CC steps), the largest scaled to 1.</summary>
        public static FColorFloat ChangeLBCCToRGB(FColorFloat lbcc)
        {
            double lr = lbcc.R / 200.0;
            double lb = -lbcc.R / 200.0;
            double lg = -lbcc.G / 100.0;
            double max = Math.Max(lr, Math.Max(lg, lb));
            return new FColorFloat(Math.Pow(10.0, lr - max), Math.Pow(10.0, lg - max), Math.Pow(10.0, lb - max));
        }

        /// <summary>
        /// The axes of RGB gains. The gains are first taken to the engine's fixed point form
        /// (5 integer bits, 7 fraction bits).
        /// </summary>
        public static FColorFloat ChangeRGBToLBCC(FColorFloat gains)
        {
            double r = Math.Round(gains.R * 128.0) / 128.0;
            double g = Math.Round(gains.G * 128.0) / 128.0;
            double b = Math.Round(gains.B * 128.0) / 128.0;
            double lr = Math.Log10(r);
            double lg = Math.Log10(g);
            double lb = Math.Log10(b);
            return new FColorFloat((lr - lb) * 100.0, ((lr + lb) / 2.0 - lg) * 100.0, 0);
        }

        /// <summary>CMY filter densities of the chart positions, times the chart's magnification.</summary>
        public static FColorFloat ChangeGBAMToCMY(double green, double blue, double amber, double magenta, int magnification)
        {
            return ChangeRGBToCMY(ChangeLBCCToRGB(ChangeGBAMToLBCC(green, blue, amber, magenta))) * magnification;
        }

        #endregion
    }
}
