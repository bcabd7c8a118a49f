using System;
using System.IO;
using LanveNor.Manager.ImageProcessingManager;

namespace LanveNor.Manager.FileIOManager
{
    /// <summary>
    /// X3FのRAW画像入力クラス
    /// RAW画像は画像タイプ（セクション先頭から8バイト目）が2（プレビュー）以外の画像セクション。
    /// オフセットはフレームの先頭(HeadOffset)から。
    /// </summary>
    public class FileIOX3fRawImage
    {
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
                ret = findRawEntry(fileRead, fileInfo, fileInfo.HeadOffset, ref entry, ref format);
                if (ret == EmReturn.OK)
                {
                    fileInfo.DataFormat = format;
                }
                return ret;
            }
            finally
            {
                fileRead.close();
            }
        }

        public EmReturn readX3fRawImage(UnManagedDll hdlDortanexHuffmanDll, ImageFileInfo fileInfo, string lensFilePath, RawImageInfo rawImageInfo, IntPtr surfHuffman, ref Int32 iUnCompSize)
        {
            return readX3fRawImage(hdlDortanexHuffmanDll, fileInfo, lensFilePath, rawImageInfo, surfHuffman, ref iUnCompSize, 0);
        }

        /// <summary>
        /// RAW画像を読み込む。圧縮データをsurfHuffmanに読み、ハフマンライブラリで
        /// rawImageInfo.rawImageに展開する。CAMFセクションとレンズ情報ファイルの内容も取り出す。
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
                ret = findRawEntry(fileRead, fileInfo, headOffset, ref entry, ref format);
                if (ret != EmReturn.OK)
                {
                    return ret;
                }
                int width = 0;
                int height = 0;
                fileRead.readValue(headOffset + entry.Offset + 16, ref width);
                ret = fileRead.readValue(ref height);
                if (ret != EmReturn.OK)
                {
                    return ret;
                }

                int dataSize = (int)entry.Length - (int)EmX3fSize.IMAGE_HEADER;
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
                int status = DynamicProgramLoadDecodeRawImage.dllExecuteDecodeRawImage(hdlDortanexHuffmanDll, surfHuffman, dataSize, rawImageInfo.rawImage, width, height, format, ref decodedSize);
                if (status != 0)
                {
                    return EmReturn.NG;
                }
                iUnCompSize = decodedSize;
                rawImageInfo.typeImageData = format;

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
        /// 最初のRAW画像セクションとそのデータ形式を探す
        /// </summary>
        private EmReturn findRawEntry(FileIOReadWrite fileRead, ImageFileInfo fileInfo, uint headOffset, ref DirectorySectionEntry rawEntry, ref uint format)
        {
            fileRead.byteOrder = fileInfo.x3fByteOrder;
            foreach (DirectorySectionEntry entry in fileInfo.Directory.entry)
            {
                if (entry.Type != "IMA2" && entry.Type != "IMAG")
                {
                    continue;
                }
                uint type = 0;
                EmReturn ret = fileRead.readValue(headOffset + entry.Offset + 8, ref type);
                if (ret == EmReturn.OK)
                {
                    ret = fileRead.readValue(ref format);
                }
                if (ret != EmReturn.OK)
                {
                    return ret;
                }
                if (type != IMAGE_TYPE_PREVIEW)
                {
                    rawEntry = entry;
                    return EmReturn.OK;
                }
            }
            return EmReturn.NOT_EXIST;
        }
    }
}
