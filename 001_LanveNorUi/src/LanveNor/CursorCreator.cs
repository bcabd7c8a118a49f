using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace LanveNor
{
    /// <summary>
    /// Makes mouse cursors (hand, loupe) from the window images: the bitmap is written as a .cur
    /// file with its hot spot, which Cursor reads.
    /// </summary>
    public static class CursorCreator
    {
        public static Cursor CreateCursorFromPng(Bitmap bitmap, int xHotSpot, int yHotSpot)
        {
            int w = bitmap.Width, h = bitmap.Height;
            int maskStride = ((w + 31) / 32) * 4;
            using (MemoryStream ms = new MemoryStream())
            using (BinaryWriter bw = new BinaryWriter(ms))
            {
                int imageSize = 40 + w * h * 4 + maskStride * h;
                // ICONDIR and one ICONDIRENTRY (type 2: cursor, planes/bitcount hold the hot spot)
                bw.Write((ushort)0); bw.Write((ushort)2); bw.Write((ushort)1);
                bw.Write((byte)(w >= 256 ? 0 : w)); bw.Write((byte)(h >= 256 ? 0 : h));
                bw.Write((byte)0); bw.Write((byte)0);
                bw.Write((ushort)xHotSpot); bw.Write((ushort)yHotSpot);
                bw.Write(imageSize); bw.Write(22);
                // BITMAPINFOHEADER: 32 bits a pixel, height doubled for the AND mask
                bw.Write(40); bw.Write(w); bw.Write(h * 2); bw.Write((ushort)1); bw.Write((ushort)32);
                bw.Write(0); bw.Write(0); bw.Write(0); bw.Write(0); bw.Write(0); bw.Write(0);
                // pixels bottom-up, BGRA
                for (int y = h - 1; y >= 0; y--)
                {
                    for (int x = 0; x < w; x++)
                    {
                        Color c = bitmap.GetPixel(x, y);
                        bw.Write(c.B); bw.Write(c.G); bw.Write(c.R); bw.Write(c.A);
                    }
                }
                // AND mask: opaque pixels 0, transparent ones 1
                for (int y = h - 1; y >= 0; y--)
                {
                    byte[] row = new byte[maskStride];
                    for (int x = 0; x < w; x++)
                    {
                        if (bitmap.GetPixel(x, y).A < 128) row[x / 8] |= (byte)(0x80 >> (x % 8));
                    }
                    bw.Write(row);
                }
                bw.Flush();
                ms.Position = 0;
                return new Cursor(ms);
            }
        }
    }
}
