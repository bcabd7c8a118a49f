/*
 * Finds the first image section in an X3F file's directory whose image type is not the preview
 * type. It either reports that section's data format, or loads the section for the developing
 * engine. Both public paths open the file themselves, go through findRawEntry, and close the file
 * in a finally block on every return. A full load copies the section header to the start of
 * rawImageInfo.rawImage and reads the compressed bytes into surfHuffman. The Huffman library then
 * expands them right after the header, and the load also picks up the first CAMF section and, if
 * the lens file exists, its contents.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using LanveNor.Manager.ImageProcessingManager;

namespace LanveNor.Manager.FileIOManager
{
    /// <summary>
    /// X3FのRAW画像入力クラス
    /// RAW画像は画像タイプ（セクション先頭から8バイト目）が2（プレビュー）以外の画像セクション。
    /// オフセットはフレームの先頭(HeadOffset)から。
    /// 現像エンジンへの入力は、セクションのヘッダ(28バイト: 識別子、版、タイプ、データ形式、幅、高さ、
    /// データ長)と、その後ろに展開した画素データ。エンジンの要求には入力画像の大きさが渡らないため、
    /// JPEG/TIFFのビットマップヘッダと同じく入力自身が大きさと形式を持つ。
    /// </summary>
    public class FileIOX3fRawImage
    {
        /// <summary>
        /// The only image type findRawEntry skips; an IMA2 or IMAG section with any other type
        /// value is taken as the RAW section.
        /// </summary>
        private const uint IMAGE_TYPE_PREVIEW = 2;

        /// <summary>
        /// RAW画像セクションのデータ形式をfileInfo.DataFormatに設定する
        /// </summary>
        public EmReturn readX3fRawImageDataformat(ImageFileInfo fileInfo)
        {
            FileIOReadWrite fileRead = new FileIOReadWrite();
            EmReturn ret = fileRead.openRead(fileInfo.FileName);
            if (ret != EmReturn.OK)
            {
                return ret;
            }
            try
            {
                DirectorySectionEntry entry = null;
                uint format = 0;
                uint type = 0;
                // Section offsets are based on fileInfo.HeadOffset here, while the loading
                // overload takes its base from the caller.
                ret = findRawEntry(fileRead, fileInfo, fileInfo.HeadOffset, ref entry, ref format, ref type);
                if (ret == EmReturn.OK)
                {
                    // fileInfo is changed only on success; on NOT_EXIST or a read error DataFormat
                    // keeps its previous value.
                    fileInfo.DataFormat = format;
                }
                return ret;
            }
            finally
            {
                fileRead.close();
            }
        }

        /// <summary>
        /// Passes a head offset of 0, so section offsets count from the start of the file, not from
        /// fileInfo.HeadOffset.
        /// </summary>
        public EmReturn readX3fRawImage(UnManagedDll hdlDortanexHuffmanDll, ImageFileInfo fileInfo, string lensFilePath, RawImageInfo rawImageInfo, IntPtr surfHuffman, ref Int32 iUnCompSize)
        {
            return readX3fRawImage(hdlDortanexHuffmanDll, fileInfo, lensFilePath, rawImageInfo, surfHuffman, ref iUnCompSize, 0);
        }

        /// <summary>
        /// RAW画像を読み込む。セクションのヘッダをrawImageInfo.rawImageの先頭に写し、圧縮データを
        /// surfHuffmanに読み、ハフマンライブラリでヘッダの後ろに展開する。rawImageInfo.typeImageDataは
        /// セクションの画像タイプ(E_IMAGE_DATA)。CAMFセクションとレンズ情報ファイルの内容も取り出す。
        /// </summary>
        public EmReturn readX3fRawImage(UnManagedDll hdlDortanexHuffmanDll, ImageFileInfo fileInfo, string lensFilePath, RawImageInfo rawImageInfo, IntPtr surfHuffman, ref Int32 iUnCompSize, uint headOffset)
        {
            FileIOReadWrite fileRead = new FileIOReadWrite();
            EmReturn ret = fileRead.openRead(fileInfo.FileName);
            if (ret != EmReturn.OK)
            {
                return ret;
            }
            try
            {
                DirectorySectionEntry entry = null;
                uint format = 0;
                uint type = 0;
                // Besides the entry, findRawEntry returns the section's type and data format and
                // leaves fileRead set to the file's byte order.
                ret = findRawEntry(fileRead, fileInfo, headOffset, ref entry, ref format, ref type);
                if (ret != EmReturn.OK)
                {
                    return ret;
                }
                byte[] sectionHeader = new byte[(int)EmX3fSize.IMAGE_HEADER];
                ret = fileRead.readBytes(headOffset + entry.Offset, ref sectionHeader);
                if (ret != EmReturn.OK)
                {
                    return ret;
                }
                // Width and height sit at byte offsets 16 and 20 of the section header and are
                // passed to the decoder as the expected image size.
                int width = BitConverter.ToInt32(sectionHeader, 16);
                int height = BitConverter.ToInt32(sectionHeader, 20);
                // rawImage must have room for the header plus the whole decoded image, because
                // decoding writes straight after these header bytes.
                Marshal.Copy(sectionHeader, 0, rawImageInfo.rawImage, sectionHeader.Length);

                // The compressed length is the section length minus the header, e.g. a 5000-byte
                // section with a 28-byte header leaves 4972 bytes for surfHuffman.
                int dataSize = (int)entry.Length - (int)EmX3fSize.IMAGE_HEADER;
                // Positions the reader just past the header, which is where the copy into
                // surfHuffman starts.
                ret = fileRead.seek(headOffset + entry.Offset + (uint)EmX3fSize.IMAGE_HEADER);
                if (ret == EmReturn.OK)
                {
                    ret = FileIOUtility.smallByteCopyFromFileToIntPtr(fileRead, surfHuffman, dataSize);
                }
                if (ret != EmReturn.OK)
                {
                    return ret;
                }

                int decodedSize = 0;
                int status = DynamicProgramLoadDecodeRawImage.dllExecuteDecodeRawImage(hdlDortanexHuffmanDll, surfHuffman, dataSize, rawImageInfo.rawImage + sectionHeader.Length, width, height, format, ref decodedSize);
                // Any nonzero decoder status becomes NG; iUnCompSize and typeImageData are then
                // left as they were.
                if (status != 0)
                {
                    return EmReturn.NG;
                }
                // Reported size covers header and pixels, e.g. 28 header bytes plus 12,000,000
                // decoded bytes give 12,000,028.
                iUnCompSize = sectionHeader.Length + decodedSize;
                rawImageInfo.typeImageData = type;

                // Only the first CAMF section is read; with none, camFile keeps whatever it held
                // and the load still succeeds.
                foreach (DirectorySectionEntry camf in fileInfo.Directory.entry)
                {
                    if (camf.Type == "CAMF")
                    {
                        byte[] camFile = new byte[camf.Length];
                        ret = fileRead.readBytes(headOffset + camf.Offset, ref camFile);
                        if (ret != EmReturn.OK)
                        {
                            return ret;
                        }
                        rawImageInfo.camFile = camFile;
                        break;
                    }
                }
                // The lens file is optional: an empty path or a missing file is not an error and
                // leaves lensInfo unchanged.
                if (!string.IsNullOrEmpty(lensFilePath) && File.Exists(lensFilePath))
                {
                    rawImageInfo.lensInfo = File.ReadAllBytes(lensFilePath);
                }
                return EmReturn.OK;
            }
            finally
            {
                fileRead.close();
            }
        }

        /// <summary>
        /// 最初のRAW画像セクションとそのデータ形式、画像タイプを探す
        /// </summary>
        private EmReturn findRawEntry(FileIOReadWrite fileRead, ImageFileInfo fileInfo, uint headOffset, ref DirectorySectionEntry rawEntry, ref uint format, ref uint type)
        {
            // Set before any read so type and format come out in the file's byte order; the
            // setting stays on fileRead for the caller's later reads.
            fileRead.byteOrder = fileInfo.x3fByteOrder;
            foreach (DirectorySectionEntry entry in fileInfo.Directory.entry)
            {
                if (entry.Type != "IMA2" && entry.Type != "IMAG")
                {
                    continue;
                }
                // The image type is at offset 8 of the section; the following readValue without a
                // position reads the next value, the data format.
                EmReturn ret = fileRead.readValue(headOffset + entry.Offset + 8, ref type);
                if (ret == EmReturn.OK)
                {
                    ret = fileRead.readValue(ref format);
                }
                if (ret != EmReturn.OK)
                {
                    return ret;
                }
                // The first non-preview section wins; skipped preview sections still overwrite
                // type and format, so after NOT_EXIST those hold the last preview's values.
                if (type != IMAGE_TYPE_PREVIEW)
                {
                    rawEntry = entry;
                    return EmReturn.OK;
                }
            }
            // Returned for an empty directory, one with no IMA2 or IMAG entry, or one with only
            // preview images.
            return EmReturn.NOT_EXIST;
        }
    }
}
