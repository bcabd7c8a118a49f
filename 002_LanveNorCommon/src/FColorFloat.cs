using System;
using System.Runtime.InteropServices;

namespace LanveNor.Common
{
    /// <summary>
    /// An RGB (or CMY) triple of doubles: colour gains, filter values and histogram ratios.
    /// The arithmetic works on each channel; a double operand applies to all three.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class FColorFloat
    {
        public double R;
        public double G;
        public double B;

        public FColorFloat()
        {
        }

        public FColorFloat(double r, double g, double b)
        {
            R = r;
            G = g;
            B = b;
        }

        /// <summary>The same value in all three channels.</summary>
        public FColorFloat(double value)
            : this(value, value, value)
        {
        }

        public FColorFloat(FColorInt color)
            : this(color.R, color.G, color.B)
        {
        }

        public static FColorFloat operator +(FColorFloat a, FColorFloat b)
        {
            return new FColorFloat(a.R + b.R, a.G + b.G, a.B + b.B);
        }

        public static FColorFloat operator -(FColorFloat a, FColorFloat b)
        {
            return new FColorFloat(a.R - b.R, a.G - b.G, a.B - b.B);
        }

        public static FColorFloat operator *(FColorFloat a, FColorFloat b)
        {
            return new FColorFloat(a.R * b.R, a.G * b.G, a.B * b.B);
        }

        public static FColorFloat operator /(FColorFloat a, FColorFloat b)
        {
            return new FColorFloat(a.R / b.R, a.G / b.G, a.B / b.B);
        }

        public static FColorFloat operator +(FColorFloat a, double d)
        {
            return new FColorFloat(a.R + d, a.G + d, a.B + d);
        }

        public static FColorFloat operator -(FColorFloat a, double d)
        {
            return new FColorFloat(a.R - d, a.G - d, a.B - d);
        }

        public static FColorFloat operator *(FColorFloat a, double d)
        {
            return new FColorFloat(a.R * d, a.G * d, a.B * d);
        }

        public static FColorFloat operator /(FColorFloat a, double d)
        {
            return new FColorFloat(a.R / d, a.G / d, a.B / d);
        }

        /// <summary>The luma of R, G and B (ITU-R BT.601 weights), in the same range as the channels.</summary>
        public double Luminance()
        {
            return 0.299 * R + 0.587 * G + 0.114 * B;
        }
    }

    /// <summary>
    /// An RGB (or CMY) triple of integers: histogram counts, pixel rows and filter steps.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct FColorInt
    {
        public int R;
        public int G;
        public int B;

        public FColorInt(int r, int g, int b)
        {
            R = r;
            G = g;
            B = b;
        }

        /// <summary>Each channel truncated toward zero.</summary>
        public FColorInt(FColorFloat color)
            : this((int)color.R, (int)color.G, (int)color.B)
        {
        }

        public FColorInt(System.Drawing.Color color)
            : this(color.R, color.G, color.B)
        {
        }

        public static FColorInt operator +(FColorInt a, int i)
        {
            return new FColorInt(a.R + i, a.G + i, a.B + i);
        }

        public static FColorInt operator -(FColorInt a, int i)
        {
            return new FColorInt(a.R - i, a.G - i, a.B - i);
        }

        public static FColorInt operator *(FColorInt a, int i)
        {
            return new FColorInt(a.R * i, a.G * i, a.B * i);
        }

        public static FColorInt operator /(FColorInt a, int i)
        {
            return new FColorInt(a.R / i, a.G / i, a.B / i);
        }
    }
}
