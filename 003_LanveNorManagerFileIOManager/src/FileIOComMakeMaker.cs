/*
 * Builds the Exif and MakerNote IFDs of a saved file from the source image's parsed tags and a
 * param IFD. Tags are chosen by kind, meaning the bits of tagId under TAG_KIND_MASK. Source tags
 * are added first and param tags after them, and defaults and computed values are added only after
 * both. Nothing here writes to a file; the methods only fill the Ifd objects passed in.
 */
using System;
using System.Collections.Generic;

namespace LanveNor.Manager.FileIOManager
{
    /// <summary>
    /// 保存ファイル（JPEG/TIFF）のExif IFDとMakerNote IFDを作成するクラス
    /// 元画像のExif/MakerNoteのタグを引き継ぎ、保存画像に合わせた値を設定する。
    /// </summary>
    public class FileIOComMakeMaker
    {
        /// <summary>
        /// Exif IFDを作成する。
        /// 元画像のExifタグ（ポインタとMakerNoteを除く）と、paramにあるExifタグ（ホワイトバランス等、
        /// 元画像の値より優先）を写し、撮影日時がなければstrTimeを入れ、
        /// 色空間、画像サイズ、MakerNote（位置とサイズは呼び出し側が後で設定）を設定する。
        /// </summary>
        public void makeIfdExif(ImageFileInfo fileInfo, string strTime, string colorSpace, uint width, uint height, Ifd ifd, Ifd param)
        {
            foreach (IfdEntry src in fileInfo.IfdInfo.list.Values)
            {
                // Skips tags of other kinds, the Interoperability IFD pointer, which is not
                // carried over, the MakerNote, which is added again at the end, and entries with
                // no values.
                if ((src.tagId & (uint)EmTagKind.TAG_KIND_MASK) != (uint)EmTagKind.TAG_KIND_EXIF ||
                    src.tagId == (uint)EmTagID.TAG_INTEROPERABILITY_IFD_POINTER ||
                    src.tagId == (uint)EmTagID.TAG_MAKERNOTE ||
                    src.Value.Count == 0)
                {
                    continue;
                }
                ifd.addEntry(new IfdEntry(src));
            }
            // Runs after the source copy so that param entries for the same tag are added later.
            copyEntries(param, EmTagKind.TAG_KIND_EXIF, ifd);

            // A default is added only when neither the source nor param supplied the tag, which is
            // why these checks come after both copies.
            if (ifd.findIfdEntry(EmTagID.TAG_EXIFVERSION) == null)
            {
                // UNDEFINED with count 4 holds the four ASCII bytes of "0230", with no NUL
                // terminator.
                IfdEntry version = makeEntry(EmTagID.TAG_EXIFVERSION, EmFieldType.UNDEFINED, 4);
                foreach (byte b in System.Text.Encoding.ASCII.GetBytes("0230"))
                {
                    version.Value.Add(b);
                }
                ifd.addEntry(version);
            }
            if (ifd.findIfdEntry(EmTagID.TAG_DATETIMEORIGINAL) == null)
            {
                ifd.addEntry(makeAscii(EmTagID.TAG_DATETIMEORIGINAL, strTime));
            }
            if (ifd.findIfdEntry(EmTagID.TAG_DATETIMEDIGITIZED) == null)
            {
                ifd.addEntry(makeAscii(EmTagID.TAG_DATETIMEDIGITIZED, strTime));
            }

            // sRGB以外は未校正(0xFFFF)
            IfdEntry space = makeEntry(EmTagID.TAG_COLORSPACE, EmFieldType.SHORT, 1);
            space.Value.Add((ushort)(colorSpace == "sRGB" ? 1 : 0xFFFF));
            ifd.addEntry(space);

            // The pixel dimensions are written as LONG from the width and height passed in, not
            // from the values in the source.
            IfdEntry entry = makeEntry(EmTagID.TAG_PIXELXDIMENSION, EmFieldType.LONG, 1);
            entry.Value.Add(width);
            ifd.addEntry(entry);
            entry = makeEntry(EmTagID.TAG_PIXELYDIMENSION, EmFieldType.LONG, 1);
            entry.Value.Add(height);
            ifd.addEntry(entry);

            // Count 0 and no value: an empty MakerNote entry.
            ifd.addEntry(makeEntry(EmTagID.TAG_MAKERNOTE, EmFieldType.UNDEFINED, 0));
        }

        /// <summary>
        /// MakerNote IFDを作成する。
        /// 元画像のMakerNoteタグと、paramにあるMakerNoteタグ（現像に使った調整値、元画像の値より優先）を
        /// 写し、現像したアプリケーションのバージョンと色空間を設定する。
        /// </summary>
        public void makeIfdNote(ImageFileInfo fileInfo, string photoProVersion, string colorSpace, Ifd ifd, Ifd param, ImageFileInfo inFileInfo)
        {
            // Source note tags come first and param's after them, then the two ASCII tags are
            // added last.
            copyEntries(fileInfo.IfdInfo, EmTagKind.TAG_KIND_NOTE, ifd);
            copyEntries(param, EmTagKind.TAG_KIND_NOTE, ifd);
            ifd.addEntry(makeAscii(EmTagID.TAG_PHOTOPROVERSION, photoProVersion));
            ifd.addEntry(makeAscii(EmTagID.TAG_MAKERCOLORSPACE, colorSpace));
        }

        /// <summary>
        /// srcにある指定種別の値のあるタグをdstに写す
        /// </summary>
        private void copyEntries(Ifd src, EmTagKind kind, Ifd dst)
        {
            foreach (IfdEntry entry in src.list.Values)
            {
                // Kinds are compared on the masked tagId, and entries whose Value list is empty
                // are dropped.
                if ((entry.tagId & (uint)EmTagKind.TAG_KIND_MASK) == (uint)kind && entry.Value.Count != 0)
                {
                    dst.addEntry(new IfdEntry(entry));
                }
            }
        }

        private IfdEntry makeEntry(EmTagID tagId, EmFieldType type, int count)
        {
            IfdEntry entry = new IfdEntry();
            entry.tagId = (uint)tagId;
            entry.fieldType = type;
            // count is a number of values of the field type, not of bytes; Value is left empty
            // here.
            entry.count = count;
            return entry;
        }

        /// <summary>
        /// ASCIIエントリ（4文字を超える値は別領域に置く）
        /// </summary>
        private IfdEntry makeAscii(EmTagID tagId, string value)
        {
            IfdEntry entry = makeEntry(tagId, EmFieldType.ASCII, value.Length + 1);
            // A value of up to 4 bytes fits in the entry itself, so valueSize stays 0; e.g. "sRGB"
            // has count 5 and gets valueSize 5, while "RGB" has count 4 and gets 0.
            entry.valueSize = (entry.count > 4) ? entry.count : 0;
            entry.Value.Add(value);
            return entry;
        }
    }
}
