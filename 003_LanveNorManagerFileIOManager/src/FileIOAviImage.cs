/*
 * Finds chunks in a RIFF AVI file in two levels: findInList checks the 12-byte RIFF header and
 * finds the top-level LIST of the wanted type, then findChunk scans that list's children for the
 * first chunk that matches. readAviThumbnail uses this to take the first compressed frame from
 * "movi" and decode it with System.Drawing, and getPhotoInfoDialogAviSize reads the frame size
 * from "avih" in "hdrl". readAviImage opens and closes its own reader. The other public methods
 * use a reader that is already open and leave it open. findInList switches the reader to
 * little-endian, and the later readValue calls rely on that.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;

namespace LanveNor.Manager.FileIOManager
{
    /// <summary>
    /// AVI（Motion JPEG）入力クラス
    /// RIFFの"hdrl"リストの"avih"から画像サイズを、"movi"リストの最初の圧縮フレーム("##dc")から
    /// 画像を取り出す。
    /// </summary>
    public class FileIOAviImage
    {
        /// <summary>
        /// 最初のフレームをサムネイルとして読み込む
        /// </summary>
        public EmReturn readAviThumbnail(FileIOReadWrite fileRead, ref Image image)
        {
            long pos = 0;
            uint size = 0;
            // isFrame accepts the first chunk whose id ends in "dc", such as "00dc", and that
            // chunk's size becomes the byte count read below.
            EmReturn ret = findInList(fileRead, "movi", isFrame, ref pos, ref size);
            if (ret != EmReturn.OK)
            {
                return ret;
            }
            byte[] frame = new byte[size];
            ret = fileRead.readBytes(pos, ref frame);
            if (ret != EmReturn.OK)
            {
                return ret;
            }
            try
            {
                // Image.FromStream needs its stream for as long as the image lives, so the frame
                // is copied into a new Bitmap before both are disposed; the caller owns that
                // Bitmap.
                using (MemoryStream ms = new MemoryStream(frame))
                using (Image decoded = Image.FromStream(ms))
                {
                    image = new Bitmap(decoded);
                }
            }
            catch (ArgumentException)
            {
                // Image.FromStream throws ArgumentException when the bytes are not a format GDI+
                // can decode.
                return EmReturn.NOT_IMAGE;
            }
            return EmReturn.OK;
        }

        /// <summary>
        /// 最初のフレームを画像として読み込む
        /// </summary>
        public EmReturn readAviImage(ImageFileInfo fileInfo, ref Image image)
        {
            FileIOReadWrite fileRead = new FileIOReadWrite();
            EmReturn ret = fileRead.openRead(fileInfo.FileName);
            if (ret != EmReturn.OK)
            {
                return ret;
            }
            ret = readAviThumbnail(fileRead, ref image);
            // The reader is closed whether decoding succeeded or not; only a failed open returns
            // early, and then no stream is held.
            fileRead.close();
            return ret;
        }

        /// <summary>
        /// メインヘッダ(avih)の幅と高さを取得する
        /// </summary>
        public EmReturn getPhotoInfoDialogAviSize(FileIOReadWrite fileRead, ref uint width, ref uint height)
        {
            long pos = 0;
            uint size = 0;
            EmReturn ret = findInList(fileRead, "hdrl", id => id == "avih", ref pos, ref size);
            if (ret != EmReturn.OK)
            {
                return ret;
            }
            // avih: 8番目と9番目のDWORDが幅と高さ
            ret = fileRead.readValue(pos + 32, ref width);
            if (ret != EmReturn.OK)
            {
                return ret;
            }
            return fileRead.readValue(ref height);
        }

        private static bool isFrame(string id)
        {
            return id.EndsWith("dc");
        }

        /// <summary>
        /// RIFF直下のlistTypeのLISTの中から条件に合う最初のチャンクを探す
        /// </summary>
        private EmReturn findInList(FileIOReadWrite fileRead, string listType, Func<string, bool> match, ref long pos, ref uint size)
        {
            fileRead.byteOrder = EmByteOrder.LITTLE_ENDIAN;
            byte[] riff = new byte[12];
            EmReturn ret = fileRead.readBytes(0, ref riff);
            if (ret != EmReturn.OK)
            {
                return ret;
            }
            if (Encoding.ASCII.GetString(riff, 0, 4) != "RIFF" || Encoding.ASCII.GetString(riff, 8, 4) != "AVI ")
            {
                return EmReturn.NOT_IMAGE;
            }
            // The RIFF size counts from byte 8, so the end is 8 plus that size, limited to the
            // real file length; e.g. a stated size of 1000 in a 600-byte file gives an end of 600.
            long end = Math.Min(8L + BitConverter.ToUInt32(riff, 4), fileRead.getFileSize());

            long listPos = 0;
            uint listSize = 0;
            ret = findChunk(fileRead, 12, end, id => id == "LIST " + listType, ref listPos, ref listSize);
            if (ret != EmReturn.OK)
            {
                return ret;
            }
            // listPos is where the LIST data starts, and its first 4 bytes are the list type, so
            // the children run from listPos + 4 to listPos + listSize.
            return findChunk(fileRead, listPos + 4, listPos + listSize, match, ref pos, ref size);
        }

        /// <summary>
        /// [start, end)のチャンク列から条件に合う最初のチャンクのデータ位置とサイズを探す。
        /// LISTチャンクは"LIST 種類"という名前で判定する。
        /// </summary>
        private EmReturn findChunk(FileIOReadWrite fileRead, long start, long end, Func<string, bool> match, ref long pos, ref uint size)
        {
            long current = start;
            byte[] header = new byte[8];
            byte[] type = new byte[4];
            while (current + 8 <= end)
            {
                EmReturn ret = fileRead.readBytes(current, ref header);
                if (ret != EmReturn.OK)
                {
                    return ret;
                }
                string id = Encoding.ASCII.GetString(header, 0, 4);
                uint chunkSize = BitConverter.ToUInt32(header, 4);
                // The 4-byte list type follows the header at the current position, so no seek is
                // needed; if that read fails, the id stays plain "LIST".
                if (id == "LIST" && fileRead.readBytes(ref type) == EmReturn.OK)
                {
                    id = "LIST " + Encoding.ASCII.GetString(type);
                }
                // Zero-size chunks are skipped even when their id matches, so a found chunk always
                // has data.
                if (match(id) && chunkSize > 0)
                {
                    pos = current + 8;
                    size = chunkSize;
                    return EmReturn.OK;
                }
                // RIFF pads odd-sized data to an even length; e.g. a chunk at 12 with size 5 puts
                // the next header at 12 + 8 + 5 + 1 = 26.
                current += 8 + chunkSize + (chunkSize & 1);
            }
            return EmReturn.NOT_EXIST;
        }
    }
}
