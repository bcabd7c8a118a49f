/*
 * Builds ICC version 2 RGB display profiles as byte arrays when the static fields of Const are
 * initialised. makeIccProfile turns the chromaticities of three primaries and a white point into
 * an RGB to XYZ matrix and adapts it to D50 with the Bradford matrices, using the 3x3 inv and mul
 * helpers. It wraps that matrix, the white point, a name and a tone curve into tag blobs from
 * descTag, textTag, xyzTag and curveTag. It then lays the blobs out after a 128-byte header and a
 * tag table, writing every multi-byte number big-endian through be32 and s15f16.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace LanveNor.Common
{
    public static partial class Const
    {
        // ICC (version 2) display profiles of the output colour spaces, embedded in saved JPEG and
        // DNG files. Each is built from the space's primaries, white point and tone curve: the
        // colorants are adapted to the D50 connection space with the Bradford transform.

        /// <summary>sRGB (IEC 61966-2-1): D65, sRGB tone curve.</summary>
        public static readonly byte[] ICCProfile_sRGB = makeIccProfile("sRGB",
            0.64, 0.33, 0.30, 0.60, 0.15, 0.06, 0.3127, 0.3290, -1.0);
        /// <summary>Adobe RGB (1998): D65, gamma 563/256.</summary>
        public static readonly byte[] ICCProfile_AdobeRGB = makeIccProfile("Adobe RGB (1998)",
            0.64, 0.33, 0.21, 0.71, 0.15, 0.06, 0.3127, 0.3290, 563.0 / 256.0);
        /// <summary>Apple RGB: D65, gamma 1.8.</summary>
        public static readonly byte[] ICCProfile_AppleRGB = makeIccProfile("Apple RGB",
            0.625, 0.34, 0.28, 0.595, 0.155, 0.07, 0.3127, 0.3290, 1.8);
        /// <summary>ColorMatch RGB: D50, gamma 1.8.</summary>
        public static readonly byte[] ICCProfile_ColorMatchRGB = makeIccProfile("ColorMatch RGB",
            0.630, 0.340, 0.295, 0.605, 0.150, 0.075, 0.3457, 0.3585, 1.8);
        /// <summary>ROMM RGB (ProPhoto): D50, gamma 1.8.</summary>
        public static readonly byte[] ICCProfile_ROMMRGB = makeIccProfile("ROMM RGB",
            0.7347, 0.2653, 0.1596, 0.8404, 0.0366, 0.0001, 0.3457, 0.3585, 1.8);

        /// <summary>
        /// Builds the profile. gamma below 0 means the sRGB curve (as a 1024 entry table);
        /// otherwise a pure power curve.
        /// </summary>
        private static byte[] makeIccProfile(string name, double rx, double ry, double gx, double gy,
            double bx, double by, double wx, double wy, double gamma)
        {
            // RGB to XYZ for the space's own white: columns are the primaries scaled so that
            // R = G = B = 1 gives the white (Y = 1).
            double[] white = { wx / wy, 1.0, (1.0 - wx - wy) / wy };
            // Each column is one primary as XYZ with Y = 1; for sRGB red this is (0.64/0.33, 1,
            // 0.03/0.33) = (1.939, 1, 0.091).
            double[,] prim =
            {
                { rx / ry, gx / gy, bx / by },
                { 1.0, 1.0, 1.0 },
                { (1 - rx - ry) / ry, (1 - gx - gy) / gy, (1 - bx - by) / by },
            };
            // Solves prim * s = white, so s holds the luminance of each primary that makes R = G =
            // B = 1 add up to the white.
            double[] s = mul(inv(prim), white);
            double[,] m = new double[3, 3];
            for (int r = 0; r < 3; r++)
            {
                for (int c = 0; c < 3; c++)
                {
                    // Scales column c by s[c], so m times (1, 1, 1) gives the white vector back.
                    m[r, c] = prim[r, c] * s[c];
                }
            }

            // Bradford adaptation from the space's white to D50.
            double[] d50 = { 0.9642, 1.0, 0.8249 };
            double[,] bfd =
            {
                { 0.8951, 0.2664, -0.1614 },
                { -0.7502, 1.7135, 0.0367 },
                { 0.0389, -0.0685, 1.0296 },
            };
            // The cone responses of the source white and of D50; for the D50 spaces (ColorMatch,
            // ROMM) they match and scale is the identity.
            double[] src = mul(bfd, white);
            double[] dst = mul(bfd, d50);
            double[,] scale = { { dst[0] / src[0], 0, 0 }, { 0, dst[1] / src[1], 0 }, { 0, 0, dst[2] / src[2] } };
            // The product is applied right to left: RGB to XYZ under the space's white, into cone
            // space, scaled per cone, then back to XYZ.
            double[,] adapted = mul(mul(mul(inv(bfd), scale), bfd), m);

            // The order of this list sets the order of both the tag table and the tag data.
            List<KeyValuePair<string, byte[]>> tags = new List<KeyValuePair<string, byte[]>>();
            tags.Add(new KeyValuePair<string, byte[]>("desc", descTag(name)));
            tags.Add(new KeyValuePair<string, byte[]>("cprt", textTag("No copyright, use freely")));
            tags.Add(new KeyValuePair<string, byte[]>("wtpt", xyzTag(white[0], white[1], white[2])));
            tags.Add(new KeyValuePair<string, byte[]>("rXYZ", xyzTag(adapted[0, 0], adapted[1, 0], adapted[2, 0])));
            tags.Add(new KeyValuePair<string, byte[]>("gXYZ", xyzTag(adapted[0, 1], adapted[1, 1], adapted[2, 1])));
            tags.Add(new KeyValuePair<string, byte[]>("bXYZ", xyzTag(adapted[0, 2], adapted[1, 2], adapted[2, 2])));
            // One array is shared by the three TRC tags, so the layout below stores its bytes only
            // once.
            byte[] curve = curveTag(gamma);
            tags.Add(new KeyValuePair<string, byte[]>("rTRC", curve));
            tags.Add(new KeyValuePair<string, byte[]>("gTRC", curve));
            tags.Add(new KeyValuePair<string, byte[]>("bTRC", curve));

            // Header (128) + tag count (4) + 12 per tag, then the tag data, each on 4 bytes.
            List<byte> body = new List<byte>();
            List<int[]> table = new List<int[]>();
            // 128 + 4 + 12 * 9 tags = 240, the first byte after the tag table, which is already a
            // multiple of 4.
            int offset = 128 + 4 + 12 * tags.Count;
            // The dictionary compares arrays by reference, so only the shared curve array is
            // recognised as a repeat; equal bytes held in two different arrays would be stored
            // twice.
            Dictionary<byte[], int> placed = new Dictionary<byte[], int>();
            foreach (KeyValuePair<string, byte[]> tag in tags)
            {
                int at;
                if (!placed.TryGetValue(tag.Value, out at))
                {
                    at = offset + body.Count;
                    placed.Add(tag.Value, at);
                    body.AddRange(tag.Value);
                    // Pads so the next tag starts on a 4-byte boundary; the table still records
                    // the unpadded length.
                    while (body.Count % 4 != 0)
                    {
                        body.Add(0);
                    }
                }
                table.Add(new int[] { at, tag.Value.Length });
            }
            // The size counts the padding after the last tag as well.
            int size = offset + body.Count;

            List<byte> p = new List<byte>(size);
            be32(p, (uint)size);
            p.AddRange(new byte[4]);                    // preferred CMM: none
            be32(p, 0x02100000);                        // version 2.1
            ascii(p, "mntr");
            ascii(p, "RGB ");
            ascii(p, "XYZ ");
            // Six big-endian 16-bit creation date and time fields, fixed so that every run
            // produces the same bytes.
            foreach (ushort v in new ushort[] { 2000, 1, 1, 0, 0, 0 })
            {
                p.Add((byte)(v >> 8));
                p.Add((byte)v);
            }
            ascii(p, "acsp");
            p.AddRange(new byte[4 + 4 + 4 + 4 + 8]);    // platform, flags, manufacturer, model, attributes
            be32(p, 0);                                 // perceptual intent
            // The D50 illuminant of the connection space, the same values the colorants were
            // adapted to.
            s15f16(p, d50[0]);
            s15f16(p, d50[1]);
            s15f16(p, d50[2]);
            p.AddRange(new byte[4 + 16 + 28]);          // creator, profile ID, reserved
            be32(p, (uint)tags.Count);
            for (int i = 0; i < tags.Count; i++)
            {
                // Each entry is the 4-character signature, then the offset and length held at the
                // same index in table.
                ascii(p, tags[i].Key);
                be32(p, (uint)table[i][0]);
                be32(p, (uint)table[i][1]);
            }
            p.AddRange(body);
            return p.ToArray();
        }

        private static byte[] descTag(string text)
        {
            List<byte> t = new List<byte>();
            ascii(t, "desc");
            be32(t, 0);
            // The count includes the terminating zero; it equals the byte count only while the
            // name is plain ASCII.
            be32(t, (uint)text.Length + 1);
            ascii(t, text);
            t.Add(0);
            be32(t, 0);                 // Unicode language code
            be32(t, 0);                 // Unicode count
            t.Add(0);                   // ScriptCode code
            t.Add(0);
            t.Add(0);                   // ScriptCode count
            // An empty 67-byte Macintosh ScriptCode string field completes the fixed layout of the
            // description type.
            t.AddRange(new byte[67]);
            return t.ToArray();
        }

        private static byte[] textTag(string text)
        {
            List<byte> t = new List<byte>();
            ascii(t, "text");
            be32(t, 0);
            ascii(t, text);
            t.Add(0);
            return t.ToArray();
        }

        private static byte[] xyzTag(double x, double y, double z)
        {
            List<byte> t = new List<byte>();
            ascii(t, "XYZ ");
            be32(t, 0);
            s15f16(t, x);
            s15f16(t, y);
            s15f16(t, z);
            return t.ToArray();
        }

        private static byte[] curveTag(double gamma)
        {
            List<byte> t = new List<byte>();
            ascii(t, "curv");
            be32(t, 0);
            // A gamma of 0 would also take this branch and write a single-entry curve of 0.
            if (gamma >= 0)
            {
                be32(t, 1);
                // 1.8 * 256 = 460.8, which rounds to 461; Adobe RGB's 563/256 gives exactly 563.
                ushort g = (ushort)Math.Round(gamma * 256.0);     // u8Fixed8Number
                t.Add((byte)(g >> 8));
                t.Add((byte)g);
            }
            else
            {
                const int count = 1024;
                be32(t, count);
                for (int i = 0; i < count; i++)
                {
                    // Samples the encoded value evenly from 0 to 1: i = 0 gives 0 and i = 1023
                    // gives 1, which is stored as 65535.
                    double v = (double)i / (count - 1);
                    // Below 0.04045 the sRGB curve is linear; above it, the offset power function
                    // with exponent 2.4 is used.
                    double lin = (v <= 0.04045) ? v / 12.92 : Math.Pow((v + 0.055) / 1.055, 2.4);
                    ushort e = (ushort)Math.Round(lin * 65535.0);
                    t.Add((byte)(e >> 8));
                    t.Add((byte)e);
                }
            }
            return t.ToArray();
        }

        private static void be32(List<byte> list, uint v)
        {
            list.Add((byte)(v >> 24));
            list.Add((byte)(v >> 16));
            list.Add((byte)(v >> 8));
            list.Add((byte)v);
        }

        /// <summary>
        /// Stores v * 65536 rounded; 0.9642 becomes 63190 (0x0000F6D6), and a negative value such
        /// as -0.5 becomes the two's complement pattern 0xFFFF8000 through the unchecked cast.
        /// </summary>
        private static void s15f16(List<byte> list, double v)
        {
            be32(list, unchecked((uint)(int)Math.Round(v * 65536.0)));
        }

        /// <summary>
        /// Encoding.ASCII writes '?' for any character outside ASCII, so a signature must be four
        /// ASCII characters, counting trailing spaces as in "RGB ".
        /// </summary>
        private static void ascii(List<byte> list, string s)
        {
            list.AddRange(Encoding.ASCII.GetBytes(s));
        }

        /// <summary>
        /// Handles only 3x3 matrices and 3-element vectors.
        /// </summary>
        private static double[] mul(double[,] a, double[] v)
        {
            double[] r = new double[3];
            for (int i = 0; i < 3; i++)
            {
                r[i] = a[i, 0] * v[0] + a[i, 1] * v[1] + a[i, 2] * v[2];
            }
            return r;
        }

        private static double[,] mul(double[,] a, double[,] b)
        {
            double[,] r = new double[3, 3];
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    r[i, j] = a[i, 0] * b[0, j] + a[i, 1] * b[1, j] + a[i, 2] * b[2, j];
                }
            }
            return r;
        }

        private static double[,] inv(double[,] a)
        {
            // Cofactor expansion along the first row; the entries below form the adjugate divided
            // by the determinant.
            double det = a[0, 0] * (a[1, 1] * a[2, 2] - a[1, 2] * a[2, 1])
                       - a[0, 1] * (a[1, 0] * a[2, 2] - a[1, 2] * a[2, 0])
                       + a[0, 2] * (a[1, 0] * a[2, 1] - a[1, 1] * a[2, 0]);
            // A singular matrix gives a zero det, and the divisions then produce infinite or NaN
            // entries rather than an exception.
            double[,] r = new double[3, 3];
            r[0, 0] = (a[1, 1] * a[2, 2] - a[1, 2] * a[2, 1]) / det;
            r[0, 1] = (a[0, 2] * a[2, 1] - a[0, 1] * a[2, 2]) / det;
            r[0, 2] = (a[0, 1] * a[1, 2] - a[0, 2] * a[1, 1]) / det;
            r[1, 0] = (a[1, 2] * a[2, 0] - a[1, 0] * a[2, 2]) / det;
            r[1, 1] = (a[0, 0] * a[2, 2] - a[0, 2] * a[2, 0]) / det;
            r[1, 2] = (a[0, 2] * a[1, 0] - a[0, 0] * a[1, 2]) / det;
            r[2, 0] = (a[1, 0] * a[2, 1] - a[1, 1] * a[2, 0]) / det;
            r[2, 1] = (a[0, 1] * a[2, 0] - a[0, 0] * a[2, 1]) / det;
            r[2, 2] = (a[0, 0] * a[1, 1] - a[0, 1] * a[1, 0]) / det;
            return r;
        }
    }
}
