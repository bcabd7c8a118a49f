using System;
using System.IO;
using System.Diagnostics;
using System.Threading;

using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;

using LanveNor.Common;
using LanveNor.Manager.ImageProcessingManager;

namespace LanveNor.Manager.FileIOManager
{
    /// <summary>
    /// Has only static members plus one constant, so calls can be made in any order and need no
    /// instance.
    /// </summary>
    public class FileIOUtility
    {
        #region private field
        private const string m_stExeProcessName = "LanveNor6";
        #endregion

        #region -- public property --
        /// <summary>
        /// Read-only access to the constant above. There is no setter, so the value is fixed at
        /// compile time.
        /// </summary>
        public static string ExeProcessName { get { return m_stExeProcessName; } }

        #endregion

        #region -- static method --
        /// <summary>
        /// get exif value
        /// </summary>
        /// <param name="imagefileinfo"></param>
        /// <param name="tagId"></param>
        /// <returns></returns>
        public static String[] getStringExifData(ImageFileInfo imagefileinfo, EmTagID tagId)
        {
            // Stays null unless one of the cases below reads successfully. Callers therefore get
            // null for a missing tag, a failed read or a field type the switch does not list.
            String[] strval = null;

            // The entry is looked up only to learn its stored field type. The values themselves
            // come from getTagValue, called with a buffer of the matching C# type.
            IfdEntry entry = imagefileinfo.fineIfdEntry(tagId);

            if (entry == null)
            {
                return strval;
            }

            EmFieldType type = entry.fieldType;

            // Scalar getters produce a one-element array, and array getters produce one string per
            // element. For example, a SHORT tag holding 2 and 3 yields {"2","3"}.
            switch (type)
            {
                case EmFieldType.BYTE:
                    byte byteval = 0;

                    if (imagefileinfo.getTagValue(tagId, ref byteval) == EmReturn.OK)
                    {
                        strval = new string[1];
                        strval[0] = byteval.ToString();
                    }

                    break;
                case EmFieldType.ASCII:
                case EmFieldType.UNICODE:
                    String strVal = null;

                    if (imagefileinfo.getTagValue(tagId, ref strVal) == EmReturn.OK)
                    {
                        strval = new string[1];
                        strval[0] = strVal;
                    }

                    break;
                case EmFieldType.SHORT:
                    UInt16[] ushortval = null;

                    // SHORT is read as an array because the tag may hold several values. An empty
                    // array gives an empty result rather than null.
                    if (imagefileinfo.getTagValue(tagId, ref ushortval) == EmReturn.OK)
                    {
                        strval = new string[ushortval.Length];

                        for (int i = 0; i < ushortval.Length; i++)
                        {
                            strval[i] = ushortval[i].ToString();
                        }
                    }

                    break;
                case EmFieldType.LONG:
                    UInt32 uintval = 0;

                    if (imagefileinfo.getTagValue(tagId, ref uintval) == EmReturn.OK)
                    {
                        strval = new string[1];
                        strval[0] = uintval.ToString();
                    }

                    break;
                case EmFieldType.RATIONAL:
                    UInt32[] urationalval = null;

                    // Each UInt32 of the rational data is formatted on its own, and the words are
                    // never divided. Values read as 1 and 250 yield {"1","250"}, not 0.004.
                    if (imagefileinfo.getTagValue(tagId, ref urationalval) == EmReturn.OK)
                    {
                        strval = new string[urationalval.Length];

                        for (int i = 0; i < urationalval.Length; i++)
                        {
                            strval[i] = urationalval[i].ToString();
                        }
                    }

                    break;
                case EmFieldType.SBYTE:
                    sbyte sbyteval = 0;

                    if (imagefileinfo.getTagValue(tagId, ref sbyteval) == EmReturn.OK)
                    {
                        strval = new string[1];
                        strval[0] = sbyteval.ToString();
                    }

                    break;
                case EmFieldType.UNDEFINED:
                    byte[] udefinedval = null;

                    // UNDEFINED data comes back as raw bytes, and each byte becomes its decimal
                    // text. Bytes 0x30 0x32 therefore give {"48","50"}, not a joined string.
                    if (imagefileinfo.getTagValue(tagId, ref udefinedval) == EmReturn.OK)
                    {
                        strval = new string[udefinedval.Length];

                        for (int i = 0; i < udefinedval.Length; i++)
                        {
                            strval[i] = udefinedval[i].ToString();
                        }
                    }

                    break;
                case EmFieldType.SSHORT:
                    Int16[] shortval = null;

                    if (imagefileinfo.getTagValue(tagId, ref shortval) == EmReturn.OK)
                    {
                        strval = new string[shortval.Length];

                        for (int i = 0; i < shortval.Length; i++)
                        {
                            strval[i] = shortval[i].ToString();
                        }
                    }

                    break;
                case EmFieldType.SLONG:
                    Int32 intval = 0;

                    if (imagefileinfo.getTagValue(tagId, ref intval) == EmReturn.OK)
                    {
                        strval = new string[1];
                        strval[0] = intval.ToString();
                    }

                    break;
                case EmFieldType.SRATIONAL:
                    Int32[] irationalval = null;

                    if (imagefileinfo.getTagValue(tagId, ref irationalval) == EmReturn.OK)
                    {
                        strval = new string[irationalval.Length];

                        for (int i = 0; i < irationalval.Length; i++)
                        {
                            strval[i] = irationalval[i].ToString();
                        }
                    }

                    break;
                case EmFieldType.FLOAT:
                    float floatval = 0;

                    // float and double use ToString with the current culture, so the decimal
                    // separator depends on the system's regional settings.
                    if (imagefileinfo.getTagValue(tagId, ref floatval) == EmReturn.OK)
                    {
                        strval = new string[1];
                        strval[0] = floatval.ToString();
                    }

                    break;
                case EmFieldType.DFLOAT:
                    double doubleval = 0;

                    if (imagefileinfo.getTagValue(tagId, ref doubleval) == EmReturn.OK)
                    {
                        strval = new string[1];
                        strval[0] = doubleval.ToString();
                    }

                    break;

                // Field types not listed here leave the result null.
                default:
                    break;
            }

            return strval;
        }
        /// <summary>
        /// 白黒フラグを取得する
        /// </summary>
        /// <param name="imageFileInfo">ファイル情報</param>
        /// <param name="value">フラグ(out)</param>
        /// <returns>白黒判定</returns>
        public static bool getFileTag_BwValue(ImageFileInfo imageFileInfo, ref UInt32 value)
        {
            // Mark bits are read only for images where IsDortanexImage is true or the type is FOVi.
            // Any other file returns false without reading anything.
            if (false == imageFileInfo.IsDortanexImage)
            {
                if (imageFileInfo.FileType != EmFileType.FOVi)
                {
                    return false;   //JPEG,TIFFに対するマークの取得はおこなわない。
                }
            }
            
            {
                // The read is passed to getFileTagMarkValue, which repeats the type check and
                // tries both mark tags in turn.
                if (false == FileIOUtility.getFileTagMarkValue(imageFileInfo, ref value))
                {
                    return false;
                }
            }

            // Bit 1 (mask 2) decides the result: value 3 gives true, and value 5 (binary 101)
            // gives false. value keeps the bits that were read even when false is returned, so
            // callers can still inspect the other marks.
            if (0 != (value & 2u))
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// ファイルに設定されているフラグを取得する
        /// </summary>
        /// <param name="imageFileInfo">ファイル情報</param>
        /// <param name="value">フラグ(out)</param>
        /// <returns>取得結果</returns>
        public static bool getFileTagMarkValue(ImageFileInfo imageFileInfo, ref UInt32 value)
        {
            bool bRet = false;
            // The header mark tag is tried first. TAG_MARKBITS is tried only if that read fails,
            // so a file holding both reports the header value.
            EmTagID tag = EmTagID.TAG_HEAD_MARK_BITS;

            if (false == imageFileInfo.IsDortanexImage)
            {
                if (imageFileInfo.FileType != EmFileType.FOVi)
                {
                    //JPEG,TIFFに対するマークの取得はおこなわない。
                    return bRet;
                }
            }

            {
                if (EmReturn.OK == imageFileInfo.getTagValue(tag, ref value))
                {
                    bRet = true;
                }
                else
                {
                    tag = EmTagID.TAG_MARKBITS;
                    if (EmReturn.OK == imageFileInfo.getTagValue(tag, ref value))
                    {
                        bRet = true;
                    }
                }
            }

            return bRet;
        }
        /// <summary>
        /// ファイルにフラグを設定する
        /// </summary>
        /// <param name="imageFileInfo">ファイル情報</param>
        /// <param name="value">設定するフラグ</param>
        /// <returns>設定したTAG</returns>
        public static EmTagID setFileTagMarkValue(ImageFileInfo imageFileInfo, UInt32 value)
        {
            // NON is returned when the file type is skipped or both writes fail. Callers can thus
            // tell which tag, if any, received the value.
            EmTagID tag = EmTagID.NON;

            if (false == imageFileInfo.IsDortanexImage)
            {
                if (imageFileInfo.FileType != EmFileType.FOVi)
                {
                    //JPEG,TIFFに対するマークの設定はおこなわない。
                    return tag;
                }
            }

            {
                // Writes use the same order as the read in getFileTagMarkValue, so a value stored
                // here under the header tag is the one that read finds first.
                tag = EmTagID.TAG_HEAD_MARK_BITS;
                if (EmReturn.OK != imageFileInfo.setTagValue(tag, value))
                {
                    tag = EmTagID.TAG_MARKBITS;
                    if (EmReturn.OK != imageFileInfo.setTagValue(tag, value))
                    {
                        tag = EmTagID.NON;
                    }
                }
            }

            return tag;
        }
        /// <summary>
        /// 指定サイズ内に収める様に計算する
        /// </summary>
        /// <param name="dResizeCalcuBase">指定サイズ</param>
        /// <param name="iWidth">幅</param>
        /// <param name="iHeight">高さ</param>
        /// <param name="iResizeWidthOut">変換後幅</param>
        /// <param name="iResizeHeightOut">変換後高さ</param>
        /// <param name="bX3FThumb">X3Fフラグ</param>
        public static void calculationThumbnailImageRatio(double dResizeCalcuBase, int iWidth, int iHeight, ref int iResizeWidthOut, ref int iResizeHeightOut, bool bX3FThumb)
        {
            //リサイズ後の幅、高さを計算する　
            //(画像の幅をリサイズ用規定値にあわせて変換する)
            //(算出用数値設定）
            double dWidth = iWidth;
            // Only the longer side is clamped to dResizeCalcuBase. The shorter side is then
            // rebuilt from the aspect ratio chosen below, not from the source's own ratio.
            double dHeight = iHeight;
            bool vertical = false;

            //幅判定
            if (iWidth < iHeight)
            {
                vertical = true;//縦判定
                // When the long side is already within the base, it keeps its value, so small
                // images are not enlarged.
                if (dHeight > dResizeCalcuBase)
                {
                    dHeight = dResizeCalcuBase;
                }
            }
            else//同じ値のときも)
            {
                if (dWidth > dResizeCalcuBase)
                {
                    dWidth = dResizeCalcuBase;
                }
            }

            E_ASPECT_RATIO_SETTING eAspect = E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_3_2;
            if (vertical)
            {
                // In both branches the long side is passed first, so the aspect lookup always sees
                // a landscape pair. The UInt16 casts keep only the low 16 bits of sizes above
                // 65535.
                eAspect = LanveNorUtility.getAspectRateFromCropPos((UInt16)iHeight, (UInt16)iWidth, 0, 0);
            }
            else
            {
                eAspect = LanveNorUtility.getAspectRateFromCropPos((UInt16)iWidth, (UInt16)iHeight, 0, 0);
            }

            if (vertical)
            {
                // Portrait: the width is the clamped height times the short-to-long ratio of the
                // aspect. For 3:2 with dHeight 640, the width is 640 / 3 * 2 = 426.67.
                switch (eAspect)
                {
                    case E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_21_9:
                        dWidth = dHeight / 21.0 * 9.0;
                        break;
                    case E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_16_9:
                        dWidth = dHeight / 16.0 * 9.0;
                        break;
                    case E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_3_2:
                        dWidth = dHeight / 3.0 * 2.0;
                        break;
                    case E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_4_3:
                        dWidth = dHeight / 4.0 * 3.0;
                        break;
                    case E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_7_6:
                        dWidth = dHeight / 7.0 * 6.0;
                        break;
                    case E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_1_1:
                        dWidth = dHeight;
                        break;
                    // Aspects not listed fall back to 3:2, which is also the initial value of
                    // eAspect.
                    default:
                        dWidth = dHeight / 3.0 * 2.0;
                        break;
                }
            }
            else
            {
                // Landscape applies the same ratios to the width. If the lookup returns 3:2 for a
                // 6000x4000 image with base 640, the width clamps to 640, the height becomes
                // 426.67, and the outputs end as 640x426.
                switch (eAspect)
                {
                    case E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_21_9:
                        dHeight = dWidth / 21.0 * 9.0;
                        break;
                    case E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_16_9:
                        dHeight = dWidth / 16.0 * 9.0;
                        break;
                    case E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_3_2:
                        dHeight = dWidth / 3.0 * 2.0;
                        break;
                    case E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_4_3:
                        dHeight = dWidth / 4.0 * 3.0;
                        break;
                    case E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_7_6:
                        dHeight = dWidth / 7.0 * 6.0;
                        break;
                    case E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_1_1:
                        dHeight = dWidth;
                        break;
                    default:
                        dHeight = dWidth / 3.0 * 2.0;
                        break;
                }
            }

            // The casts truncate toward zero, so 426.67 becomes 426, not 427.
            iResizeWidthOut = (int)dWidth;
            iResizeHeightOut = (int)dHeight;
        }
        /// <summary>
        /// サムネ領域取得
        /// </summary>
        /// <param name="fileName">画像path</param>
        /// <param name="startOffset">サムネ開始オフセット</param>
        /// <param name="length">サムネデータ長</param>
        public static void getThumbnailImageAdr(string fileName, ref UInt32 startOffset, ref UInt32 length, EmFileType type)
        {
            // A fresh ImageFileInfo is filled for this call only, and the type passed in decides
            // both which reader runs and which tag pair is read below.
            ImageFileInfo fileInfo = new ImageFileInfo();

            FileIOUtility.readFileInfoStatic(fileName, fileInfo, type);

            UInt32 offset = 0;
            UInt32 size = 0;
            //Offset情報
            if ( type == EmFileType.JPEG )
            {
                fileInfo.IfdInfo.getTagValue( EmTagID.TAG_JPEGINTERCHANGEFORMAT, ref offset );
                fileInfo.IfdInfo.getTagValue( EmTagID.TAG_JPEGINTERCHANGEFORMATLENGTH, ref size );
            }
            else
            {
                fileInfo.IfdInfo.getTagValue( EmTagID.TAG_1TH_STRIPOFFSETS, ref offset );
                fileInfo.IfdInfo.getTagValue( EmTagID.TAG_1TH_STRIPBYTECOUNTS, ref size );
            }

            // startOffset and length change only when a nonzero size was read. Otherwise they keep
            // whatever the caller passed in, so callers should preset them.
            if (size != 0)
            {
                if ( type == EmFileType.JPEG )
                {
                    // IFD offsets count from the TIFF header, so byteOrderOffset turns them into
                    // file positions, and the JPEG case subtracts another 4. Offset 0x200 with
                    // byteOrderOffset 12 gives 0x208 for JPEG and 0x20C otherwise.
                    startOffset = offset + fileInfo.byteOrderOffset - 4; 
                }
                else
                {
                    startOffset = offset + fileInfo.byteOrderOffset;
                }
                length = size;
            }
        }
        /// <summary>
        /// サムネ画像の情報を取得する
        /// </summary>
        /// <param name="fileName">ファイル名</param>
        /// <param name="fileType">ファイルタイプ</param>
        /// <param name="iWidth">幅(out)</param>
        /// <param name="iHeight">高さ(out)</param>
        /// <returns></returns>
        public static void getThumbnailImageRatioInformation(string fileName, EmFileType fileType, ref int iWidth, ref int iHeight)
        {
            // The info object is cleared in finally, so nothing read here outlives the call. Only
            // the two sizes leave the method.
            ImageFileInfo imagefileInfo = new ImageFileInfo();

            UInt32 iimageHeight = 0;
            UInt32 iimageWidth = 0;

            try
            {
                // AVI画像は取得できないため 0 を返す
                if (fileType != EmFileType.AVI)
                {
                    // A failed read skips the tag reads, and both outputs become 0. The same
                    // happens for AVI and for types with no branch below, such as DNG or FOVb.
                    EmReturn result = FileIOUtility.readFileInfoStatic(fileName, imagefileInfo, fileType);
                    if (result == EmReturn.OK)
                    {
                        // For JPEG, only the Exif pixel dimension tags are consulted; ImageWidth
                        // and ImageLength are not read on this path.
                        if (imagefileInfo.FileType == EmFileType.JPEG)
                        {
                            imagefileInfo.IfdInfo.getTagValue(EmTagID.TAG_PIXELYDIMENSION, ref iimageHeight);
                            imagefileInfo.IfdInfo.getTagValue(EmTagID.TAG_PIXELXDIMENSION, ref iimageWidth);
                        }
                        else if (imagefileInfo.FileType == EmFileType.TIFF)
                        {
                            imagefileInfo.IfdInfo.getTagValue(EmTagID.TAG_IMAGEHEIGHT, ref iimageHeight);
                            imagefileInfo.IfdInfo.getTagValue(EmTagID.TAG_IMAGEWIDTH, ref iimageWidth);

                            // If either TIFF size reads as zero, both are read again from the Exif
                            // pixel dimension tags, overwriting any nonzero one that was found.
                            if (iimageHeight == 0 || iimageWidth == 0)
                            {
                                imagefileInfo.IfdInfo.getTagValue(EmTagID.TAG_PIXELYDIMENSION, ref iimageHeight);
                                imagefileInfo.IfdInfo.getTagValue(EmTagID.TAG_PIXELXDIMENSION, ref iimageWidth);
                            }
                        }
                    }
                }

                // Unchecked uint-to-int casts turn values above int.MaxValue into negative
                // numbers.
                iWidth = (int)iimageWidth;
                iHeight = (int)iimageHeight;

                return;
            }
            catch(System.Exception ex)
            {
                throw ex;
            }
            finally
            {
                imagefileInfo.Clear();
            }
        }
        /// <summary>
        /// サムネイル情報を取得
        /// </summary>
        /// <param name="fileName">ファイルpath</param>
        /// <param name="fileInfo">ファイル情報(out)</param>
        /// <param name="fileType">ファイルタイプ</param>
        /// <returns></returns>
        public static EmReturn readFileInfoStatic(string fileName, ImageFileInfo fileInfo, EmFileType fileType)
        {
            // The caller owns fileInfo and passes it in to be filled. If the open fails, the open
            // error is returned and fileInfo is left as it was.
            EmReturn res = EmReturn.OK;
            FileIOReadWrite readFile = new FileIOReadWrite();

            res = readFile.openRead(fileName);
            if (res != EmReturn.OK)
            {
                return res;
            }

            // Name, size and type are set before dispatch, so the per-format reader sees them in
            // the object it receives together with the open reader.
            fileInfo.FileName = fileName;
            fileInfo.fileSize = readFile.getFileSize();
            fileInfo.FileHeader.fileType = fileType;

            // Only FOVb, JPEG, TIFF and DNG have a reader here. Every other type, FOVi and AVI
            // included, returns UNDEINED_TAG even though the file was opened.
            switch (fileInfo.FileHeader.fileType)
            {
                case EmFileType.FOVb:
                    FileIOX3ffileInfo x3fInfo = new FileIOX3ffileInfo();
                    res = x3fInfo.readX3fInfo(readFile, fileInfo);
                    break;
                case EmFileType.JPEG:
                    FileIOJpgInfo jpgInfo = new FileIOJpgInfo();
                    res = jpgInfo.readJpgInfo(readFile, fileInfo);
                    break;
                case EmFileType.TIFF:
                    FileIOTIfInfo tifInfo = new FileIOTIfInfo();
                    res = tifInfo.readTifInfo(readFile, fileInfo);
                    break;
                case EmFileType.DNG:
                    FileIODngInfo dngInfo = new FileIODngInfo();
                    res = dngInfo.readDngInfo(readFile, fileInfo);
                    break;
                default:
                    res = EmReturn.UNDEINED_TAG;
                    break;
            }

            // The reader is closed after the dispatch, whatever result code the format reader
            // returned.
            readFile.close();

            return res;
        }
        /// <summary>
        /// ImageFileInfoのイメージサイズを取得します
        /// </summary>
        /// <param name="imageFileInfo"></param>
        /// <returns></returns>
        public static System.Drawing.Size GetImageSize( ImageFileInfo imageFileInfo )
        {
            // Each branch fills the two UInt32 values. A type no branch lists keeps both at 0 and
            // returns a 0x0 size.
            Size size = Size.Empty;
            UInt32 iimageHeight = 0;
            UInt32 iimageWidth = 0;

            if (imageFileInfo.FileType == EmFileType.FOVb ||
                imageFileInfo.FileType == EmFileType.FOVi)
            {
                // For FOVb and FOVi, the header's rows value becomes the width unless the rotation
                // tag reads 90 or 270, in which case columns become the width. Rows 4000 and
                // columns 6000 give 6000x4000 at rotation 90, and 4000x6000 at rotation 0 or with
                // no rotation tag.
                UInt32 iRotationVal = 0;
                if (imageFileInfo.getTagValue(EmTagID.TAG_HEAD_ROTATION, ref iRotationVal) == EmReturn.OK)
                {
                    if (90 == iRotationVal || 270 == iRotationVal)
                    {
                        iimageWidth = imageFileInfo.FileHeader.imageColumns;
                        iimageHeight = imageFileInfo.FileHeader.imageRows;
                    }
                    else
                    {
                        iimageWidth = imageFileInfo.FileHeader.imageRows;
                        iimageHeight = imageFileInfo.FileHeader.imageColumns;
                    }
                }
                else
                {
                    //Rotation情報が取れない場合は、FileHeaderの情報をそのまま使用する。
                    iimageWidth = imageFileInfo.FileHeader.imageRows;
                    iimageHeight = imageFileInfo.FileHeader.imageColumns;
                }
            }
            else if (imageFileInfo.FileType == EmFileType.AVI)
            {
                // The AVI size needs the file itself, so the file is opened here and closed
                // afterward whether or not the open succeeded. A failed open leaves the size at
                // 0x0.
                FileIOAviImage aviImage = new FileIOAviImage();

                FileIOReadWrite fileioReadWriteAvi = new FileIOReadWrite();
                if (fileioReadWriteAvi.openRead(imageFileInfo.FileName) == EmReturn.OK)
                {
                    aviImage.getPhotoInfoDialogAviSize(fileioReadWriteAvi, ref iimageWidth, ref iimageHeight);
                }
                fileioReadWriteAvi.close();
            }
            else if (imageFileInfo.FileType == EmFileType.JPEG)
            {
                FileIOJpgInfo jpegImage = new FileIOJpgInfo();

                // The JPEG size is measured from the file on disk by getJpegImageSize, not taken
                // from tags, so FileName must point at a readable file.
                size = jpegImage.getJpegImageSize(imageFileInfo.FileName);

                UInt16 exifOritation = 0;
                if (imageFileInfo.getTagValue(EmTagID.TAG_ORIENTATION, ref exifOritation) == EmReturn.OK)
                {
                    // In Exif, LEFTTOP, RIGHTTOP, RIGHTBOTTOM and LEFTBOTTOM are orientations 5 to
                    // 8, which transpose the image, so width and height swap. Orientations 1 to 4,
                    // or a missing tag, keep the stored order.
                    if (((int)EmExifOrientation.RIGHTTOP == exifOritation) || ((int)EmExifOrientation.LEFTBOTTOM == exifOritation)
                       || ((int)EmExifOrientation.RIGHTBOTTOM == exifOritation) || ((int)EmExifOrientation.LEFTTOP == exifOritation))
                    {
                        iimageWidth = (UInt32)size.Height;
                        iimageHeight = (UInt32)size.Width;
                    }
                    else
                    {
                        iimageWidth = (UInt32)size.Width;
                        iimageHeight = (UInt32)size.Height;
                    }
                }
                else
                {
                    iimageWidth = (UInt32)size.Width;
                    iimageHeight = (UInt32)size.Height;

                }
            }
            else if (imageFileInfo.FileType == EmFileType.TIFF)
            {
                UInt16 width = 0;
                UInt16 height = 0;                
                // Both sizes are read into UInt16 buffers, so this path reports at most 65535 on
                // either side.
                imageFileInfo.getTagValue(EmTagID.TAG_IMAGEWIDTH, ref width);
                imageFileInfo.getTagValue(EmTagID.TAG_IMAGEHEIGHT, ref height);

                UInt16 exifOritation = 0;
                if (imageFileInfo.getTagValue(EmTagID.TAG_ORIENTATION, ref exifOritation) == EmReturn.OK)
                {
                    if (((int)EmExifOrientation.RIGHTTOP == exifOritation) || ((int)EmExifOrientation.LEFTBOTTOM == exifOritation)
                       || ((int)EmExifOrientation.RIGHTBOTTOM == exifOritation) || ((int)EmExifOrientation.LEFTTOP == exifOritation))
                    {
                        iimageWidth = height;
                        iimageHeight = width;
                    }
                    else
                    {
                        iimageWidth = width;
                        iimageHeight = height;
                    }
                }
                else
                {
                    iimageWidth = width;
                    iimageHeight = height;
                }

            }
            else if (imageFileInfo.FileType == EmFileType.DNG)
            {
                UInt16 width = 0;
                UInt16 height = 0;
                // DNG reads the SUB_ image width and height tags, then applies the same
                // orientation swap used for JPEG and TIFF.
                imageFileInfo.getTagValue(EmTagID.TAG_SUB_IMAGEWIDTH, ref width);
                imageFileInfo.getTagValue(EmTagID.TAG_SUB_IMAGEHEIGHT, ref height);

                UInt16 exifOritation = 0;
                if (imageFileInfo.getTagValue(EmTagID.TAG_ORIENTATION, ref exifOritation) == EmReturn.OK)
                {
                    if (((int)EmExifOrientation.RIGHTTOP == exifOritation) || ((int)EmExifOrientation.LEFTBOTTOM == exifOritation)
                       || ((int)EmExifOrientation.RIGHTBOTTOM == exifOritation) || ((int)EmExifOrientation.LEFTTOP == exifOritation))
                    {
                        iimageWidth = height;
                        iimageHeight = width;
                    }
                    else
                    {
                        iimageWidth = width;
                        iimageHeight = height;
                    }
                }
                else
                {
                    iimageWidth = width;
                    iimageHeight = height;
                }
            }

            // Both fields are assigned, replacing the initial Size.Empty. The uint-to-int casts
            // wrap above int.MaxValue.
            size.Width = (int)iimageWidth;
            size.Height = (int)iimageHeight;

            return size;
        }
        /// <summary>
        /// イメージを指定サイズ以下でコピー
        /// </summary>
        /// <param name="image"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="newImage"></param>
        public static void resizeImage(System.Drawing.Image image, int width, int height, ref System.Drawing.Image newImage)
        {
            // Nothing is scaled when both sides already fit. Otherwise one side is set to its
            // limit and the other is scaled by the same factor, computed in double and truncated
            // once.
            if (image.Width > width || image.Height > height)
            {
                if (image.Width > image.Height)
                {
                    int newWidth = width;
                    // Landscape: width sets the factor. For 4000x3000 into 800x600, the factor is
                    // 800 / 4000 = 0.2, and the height becomes 3000 * 0.2 = 600, giving 800x600.
                    int newHeight = (int)(image.Height * (((double)newWidth / (double)image.Width)));
                    newImage = new System.Drawing.Bitmap(image, newWidth, newHeight);
                }
                else if (image.Width == image.Height)
                {
                    // A square image is bounded by the width, exactly as a landscape image is.
                    int newWidth = width;
                    int newHeight = (int)(image.Height * (((double)newWidth / (double)image.Width)));
                    newImage = new System.Drawing.Bitmap(image, newWidth, newHeight);
                }
                else
                {
                    // Portrait: height sets the factor. For 3000x4000 into 800x600, the factor is
                    // 600 / 4000 = 0.15, giving 450x600.
                    int newHeight = height;
                    int newWidth = (int)(image.Width * (((double)newHeight / (double)image.Height)));
                    newImage = new System.Drawing.Bitmap(image, newWidth, newHeight);
                }
            }
            else
            {
                // When the image already fits, the copy keeps its own size.
                int newHeight = image.Height;
                int newWidth = image.Width;
                // A new Bitmap is created here too, so each branch gives the caller a separate
                // image to own and dispose, while the source stays untouched.
                newImage = new System.Drawing.Bitmap(image, newWidth, newHeight);
            }
        }
        /// <summary>
        /// ファイルからバッファにコピー
        /// </summary>
        /// <param name="fileRead"></param>
        /// <param name="ptr"></param>
        /// <param name="totalSize"></param>
        /// <returns></returns>
        public static EmReturn smallByteCopyFromFileToIntPtr(FileIOReadWrite fileRead, IntPtr ptr, int totalSize)
        {
            EmReturn err = EmReturn.NG;
            // Data moves through one reused 84000-byte buffer. The final piece gets an array of
            // exactly the remaining length, so the source reader advances by totalSize bytes on
            // success.
            int readSize = 84000;
            byte[] s_readByte = new byte[84000];//読み込みバイト数
            byte[] s_lastReadByte = null;
            // nLeSize counts the bytes still to copy. A totalSize of 0 or less skips the loop and
            // returns OK without reading.
            int nLeSize = totalSize;
            
            try
            {
                Stopwatch read_stopwatch = new Stopwatch();
                read_stopwatch.Start();
                int i = 0;
                // Each pass copies one full chunk if more than a chunk remains, then the exact
                // remainder once at most a chunk is left. For totalSize 200000, this copies 84000
                // bytes at 0, 84000 at 84000, and then 32000 at 168000.
                while (nLeSize > 0)
                {
                    if (nLeSize > readSize)
                    {
                        err = fileRead.readBytes(ref s_readByte);
                        if (err != EmReturn.OK)
                        {
                            return err;
                        }
                        // ptr must address at least totalSize writable bytes. Full chunk i lands
                        // at offset i * 84000 from ptr.
                        Marshal.Copy(s_readByte, 0, ptr + i * readSize, readSize);
                        nLeSize -= readSize;
                    }

                    if (nLeSize <= readSize)
                    {
                        s_lastReadByte = new byte[nLeSize];
                        err = fileRead.readBytes(ref s_lastReadByte);
                        if (err != EmReturn.OK)
                        {
                            return err;
                        }
                        // The last piece is placed at totalSize - nLeSize, directly after the full
                        // chunks already copied.
                        Marshal.Copy(s_lastReadByte, 0, ptr + (totalSize - nLeSize), nLeSize);
                        nLeSize -= nLeSize;
                    }

                    i++;
                }

                read_stopwatch.Stop();
                // Logs the elapsed time. The size in the message is the chunk buffer's length, not
                // totalSize.
                LanveNorUtility.Log("+*+*+*+* CamF sw_READ_RAW_SIZE(" + s_readByte.Length.ToString() + ").ElapsedMilliseconds" + read_stopwatch.ElapsedMilliseconds, false);
            }
            finally
            {
                s_readByte = null;
                s_lastReadByte = null;
            }

            return EmReturn.OK;
        }
        /// <summary>
        /// Bmpを作成する
        /// </summary>
        /// <param name="inputPath">パス</param>
        /// <param name="outputImage">Bmp(out)</param>
        /// <param name="bWait"></param>
        public static void readCacheBmp(string inputPath, ref Bitmap outputImage, bool bWait)
        {
            int readSize = 84000;
            BitmapData bitmapData = null;
            byte[] readBytes;
            int SizeToRead;
            int leSize;

            // With bWait, the lock is tried up to 100 times, 4 ms apart, and each failure is
            // logged. Without it, a throwing LockBits goes straight to the caller.
            if (bWait) // （bWait=true は、Before/After画像の比較で使う。）
            {
                // Before/After画像の比較
                for (int i = 0; i < 100; i++)
                {
                    try
                    {
                        bitmapData = outputImage.LockBits(new Rectangle(0, 0, outputImage.Width, outputImage.Height),
                                                                    ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
                        break;
                    }
                    catch
                    {
                        Thread.Sleep(4);
                        bitmapData = null;
                        LanveNorUtility.Log("get lock failed...", false);
                        continue;
                    }
                }
            }
            else
            {
                //Main画面・イメージサイズ変更。
                bitmapData = outputImage.LockBits(new Rectangle(0, 0, outputImage.Width, outputImage.Height),
                                                                    ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
            }

            // Every attempt failed, so nothing is locked and no unlock is needed. The error is
            // thrown before the file is touched.
            if (bitmapData == null)
            {
                throw new LanveNorException(E_ErrMsgID.E_ERRMSG_C_13);
            }

            readBytes = new byte[readSize];
            // outputImage alone decides how much is read: stride times height bytes. The file is
            // expected to hold rows of the same width, height and 24-bit layout.
            SizeToRead = bitmapData.Stride * bitmapData.Height;
            leSize = SizeToRead;

            try
            {
                // A missing file leaves the bitmap as it was, and the method returns normally
                // after the unlock in finally.
                if (File.Exists(inputPath))
                {
                    FileStream fileReader = new FileStream(inputPath, FileMode.Open, FileAccess.Read);
                    // The first 54 bytes are the standard BMP file header plus its 40-byte info
                    // header. Pixel rows are read from byte 54 onward in both branches.
                    byte[] bmpHeader = new byte[54];
                    fileReader.Seek(0, SeekOrigin.Begin);
                    fileReader.Read(bmpHeader, 0, bmpHeader.Length);

                    // In the BMP format, byte 22 of this header is the signed height field. A
                    // positive value means the rows are stored bottom-up; zero or negative sends
                    // the read to the straight copy below.
                    int iOffset = BitConverter.ToInt32(bmpHeader, 22);
                    bmpHeader = null;
                    if (iOffset > 0)
                    {
                        fileReader.Seek(0, SeekOrigin.End);
                        // Bottom-up file: file row i goes to memory row Height-1-i. A 3-row bitmap
                        // takes file rows 2, 1 and 0 into memory rows 0, 1 and 2.
                        for (int i = bitmapData.Height - 1; i >= 0; i--)
                        {
                            fileReader.Seek(i * bitmapData.Stride + 54, SeekOrigin.Begin);
                            fileReader.Read(readBytes, 0, bitmapData.Stride);
                            Marshal.Copy(readBytes, 0, bitmapData.Scan0 + SizeToRead - (i + 1) * bitmapData.Stride, bitmapData.Stride);
                        }
                    }
                    else
                    {
                        // Top-down file: the stream already sits at byte 54 after the header read.
                        // Rows are copied in order, in 84000-byte chunks, with the same
                        // full-then-remainder loop as smallByteCopyFromFileToIntPtr.
                        int i = 0;
                        while (SizeToRead > 0)
                        {
                            if (SizeToRead > readSize)
                            {
                                fileReader.Read(readBytes, 0, readBytes.Length);
                                Marshal.Copy(readBytes, 0, bitmapData.Scan0 + i * readSize, readSize);
                                SizeToRead -= readSize;
                            }

                            if (SizeToRead <= readSize)
                            {
                                byte[] lastreadBytes = new byte[SizeToRead];
                                fileReader.Read(lastreadBytes, 0, lastreadBytes.Length);
                                Marshal.Copy(lastreadBytes, 0, bitmapData.Scan0 + (leSize - SizeToRead), SizeToRead);
                                SizeToRead -= SizeToRead;
                                lastreadBytes = null;
                            }

                            i++;
                        }
                    }

                    readBytes = null;
                    fileReader.Close();

                    if (fileReader != null)
                    {
                        fileReader.Dispose();
                        fileReader = null;
                    }
                }
            }
            catch (IOException ex)
            {
                // An I/O failure ends the read without an error to the caller. The bitmap may be
                // partly filled, and finally still unlocks it.
                LanveNorUtility.Log("IOException occurred but ignore. IOEX.Message:" + ex.Message, false);
                //ここに入ったときはエラーを返さずに何もしないで終了する。
                return;
            }
            catch (System.Exception ex)
            {
                // Any other exception is logged and rethrown after the unlock in finally.
                LanveNorUtility.Log("Exception occurred ex.Message:" + ex.Message, false);
                throw ex;
            }
            finally
            {
                // The unlock runs on every exit after a successful lock, so outputImage can be
                // locked again by the next caller.
                if (bitmapData != null)
                {
                    outputImage.UnlockBits(bitmapData);
                    bitmapData = null;
                }

                // garbageCollect is called on every exit from the try, whether it succeeded or
                // failed.
                LanveNorUtility.garbageCollect();
            }
        }
        /// <summary>
        /// ファイルからファイルへコピー
        /// </summary>
        /// <param name="fileRead">コピー元ファイルアクセサ</param>
        /// <param name="fileWrite">コピー先ファイルアクセサ</param>
        /// <param name="totalSize">size</param>
        /// <returns></returns>
        public static EmReturn smallByteCopyFromFileToFile(FileIOReadWrite fileRead, FileIOReadWrite fileWrite, int totalSize)
        {            
            // Uses the same chunking as smallByteCopyFromFileToIntPtr, but passes each chunk to
            // writeBytes right after reading it, so the destination's position advances chunk by
            // chunk with the source.
            EmReturn err = EmReturn.NG;
            int readSize = 84000;

            byte[] s_readByte = new byte[84000];//読み込みバイト数
            byte[] s_lastReadByte = null;
            int nLeSize = totalSize;

            try
            {
                Stopwatch read_stopwatch = new Stopwatch();
                read_stopwatch.Start();
                int i = 0;
                // The first read or write error is returned at once. Bytes already written stay in
                // fileWrite, and the error code is all the caller learns.
                while (nLeSize > 0)
                {
                    if (nLeSize > readSize)
                    {
                        err = fileRead.readBytes(ref s_readByte);
                        if (err != EmReturn.OK)
                        {
                            return err;
                        }
                        // A failed write returns its error to the caller.
                        err = fileWrite.writeBytes(s_readByte);
                        if (err != EmReturn.OK)
                        {
                            return err;
                        }
                        nLeSize -= readSize;
                    }

                    if (nLeSize <= readSize)
                    {
                        s_lastReadByte = new byte[nLeSize];
                        err = fileRead.readBytes(ref s_lastReadByte);
                        if (err != EmReturn.OK)
                        {
                            return err;
                        }

                        err = fileWrite.writeBytes(s_lastReadByte);
                        if (err != EmReturn.OK)
                        {
                            return err;
                        }
                        nLeSize -= nLeSize;
                    }

                    i++;
                }

                read_stopwatch.Stop();
                LanveNorUtility.Log("+*+*+*+* CamF sw_READ_RAW_SIZE(" + s_readByte.Length.ToString() + ").ElapsedMilliseconds" + read_stopwatch.ElapsedMilliseconds, false);
            }
            finally
            {
                s_readByte = null;
                s_lastReadByte = null;
            }

            return EmReturn.OK;
        }
        /// <summary>
        /// タグを追加するかの設定
        /// </summary>
        /// <param name="fileInfo">データ</param>
        /// <param name="usCopyrightSave">設定</param>
        /// <param name="entry">データID</param>
        /// <returns>判定結果</returns>
        public static bool IsCopyrightSave(ImageFileInfo fileInfo, UInt16 usCopyrightSave, ref IfdEntry entry)
        {
            if (fileInfo.IfdInfo.list.ContainsKey(0x8298))
            {
                if (1 == usCopyrightSave)
                {
                    IfdEntry saveEntry = fileInfo.IfdInfo.list[0x8298];

                    entry = new IfdEntry(saveEntry);
                }
                else
                {
                    // Any other setting fills the caller's entry in place with a single "\0"
                    // string, sets count and valueSize to 0x38, and marks it ASCII. Entry must
                    // therefore already exist here.
                    string saveEntryValue = "\0";
                    entry.Value.Add(saveEntryValue);
                    entry.valueSize = entry.count = 0x38;
                    entry.fieldType = EmFieldType.ASCII;
                }

                // Both branches end by setting tagId, so the returned entry always carries tag
                // 0x8298.
                entry.tagId = 0x8298;

                return true;
            }

            return false;
        }
        /// <summary>
        /// タグを追加するかの設定
        /// </summary>
        /// <param name="fileInfo"></param>
        /// <param name="usCopyrightSave"></param>
        /// <param name="entry"></param>
        /// <returns></returns>
        public static bool IsArtistSave(ImageFileInfo fileInfo, UInt16 usCopyrightSave, ref IfdEntry entry)
        {
            // Works like IsCopyrightSave, but for the TIFF Artist tag 0x013B, and it is driven by
            // the same setting parameter.
            if (fileInfo.IfdInfo.list.ContainsKey(0x013B))
            {
                if (1 == usCopyrightSave)
                {
                    IfdEntry saveEntry = fileInfo.IfdInfo.list[0x013B];

                    entry = new IfdEntry(saveEntry);
                }
                else
                {
                    string saveEntryValue = "\0";
                    entry.Value.Add(saveEntryValue);
                    entry.valueSize = entry.count = 0x38;
                    entry.fieldType = EmFieldType.ASCII;
                }

                entry.tagId = 0x013B;

                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns true only when the maker is exactly "DORTANEX".
        /// </summary>
        public static bool checkMaker( ImageFileInfo fileinfo )
        {
            string strMaker = "";
            // The Make tag is checked first. The property entries are searched only when that tag
            // cannot be read.
            if ( fileinfo.getTagValue(EmTagID.TAG_MAKE, ref strMaker) != EmReturn.OK)
            {
                PropertySectionEntry[] propEntry = fileinfo.Property.entry;
                // The first entry named CAMMANUF decides the result, and later entries are never
                // examined. If no entry has that name, the result is false.
                foreach (PropertySectionEntry Item in propEntry)
                {
                    if (Item.propName.Equals("CAMMANUF"))
                    {
                        if (Item.propValue.Equals("DORTANEX"))
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }

                return false;
            }
            else
            {
                // The comparison is case-sensitive and culture-aware, so "Dortanex" does not match.
                if (strMaker.CompareTo("DORTANEX") != 0)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Quattro 形式の X3F か (データ形式 0x23)
        /// </summary>
        public static bool IsX3fF23Quatoro(ImageFileInfo imageFileInfo)
        {
            // 0x23 is 35, outside the 39 to 42 range of IsX3fF23Tiger, so a file matches at most
            // one of the two checks. Types other than FOVb give false whatever DataFormat holds.
            return imageFileInfo.FileType == EmFileType.FOVb && imageFileInfo.DataFormat == 0x23;
        }

        /// <summary>
        /// Tiger 形式の X3F か (データ形式 39～42: クロップなし 39, 40、クロップあり 41, 42)
        /// </summary>
        public static bool IsX3fF23Tiger(ImageFileInfo imageFileInfo)
        {
            return imageFileInfo.FileType == EmFileType.FOVb && 39 <= imageFileInfo.DataFormat && imageFileInfo.DataFormat <= 42;
        }

        /// <summary>
        /// Writes each RATIONAL entry's values of a thumbnail IFD at its value offset; the offsets
        /// count from baseOffset bytes before the array (the X3F and X3I thumbnail writers).
        /// </summary>
        internal static void writeRationalValues(Ifd ifd, byte[] byteArray, uint baseOffset)
        {
            // Entries of other field types are skipped. Each RATIONAL value is written as 4 bytes
            // in the machine byte order that BitConverter uses.
            foreach (IfdEntry entry in ifd.list.Values)
            {
                if (entry.fieldType != EmFieldType.RATIONAL)
                {
                    continue;
                }
                // valueOffset 0x120 with baseOffset 0x100 starts writing at index 0x20, and two
                // values fill indices 0x20 to 0x27.
                int pos = (int)(entry.valueOffset - baseOffset);
                foreach (object value in entry.Value)
                {
                    // Each value must be a boxed uint, because any other boxed type makes the
                    // unboxing cast throw InvalidCastException. A position beyond the array's end
                    // throws from CopyTo.
                    BitConverter.GetBytes((uint)value).CopyTo(byteArray, pos);
                    pos += 4;
                }
            }
        }

        #endregion

        /// <summary>The process version bits that tell the DNG 3.0 kinds apart.</summary>
        private const UInt64 DNG_PROCESS_VER_MASK = 0xFFFF000000000000UL;
        /// <summary>DNG 3.0 of the crop zoom image and of the sensor without blur filter: they have tables of their own.</summary>
        private const UInt64 DNG30_CROP_ZOOM_VER = 0x0007000000000000UL;
        /// <summary>
        /// The second masked value for which checkDngVer keeps the crop as given.
        /// </summary>
        private const UInt64 DNG30_BF_VER = 0x0008000000000000UL;

        /// <summary>
        /// DNGバージョンによって切り出し位置を補正: a DNG of an earlier version holds the raw frame (the
        /// image with its margin); its crop is the developed image's crop of the setting, moved by half
        /// the margin, so that it cuts the same place. Other files, the DNG 3.0 kinds and sizes that are
        /// no raw frame keep their crop.
        /// </summary>
        public static void checkDngVer(EmFileType fileType, UInt64 processVer, E_ASPECT_RATIO_SETTING setting, int width, int height,
            ref ushort left, ref ushort top, ref ushort right, ref ushort bottom)
        {
            // Only DNG crops are adjusted. Other types return with left, top, right and bottom
            // unchanged.
            if (fileType != EmFileType.DNG)
            {
                return;
            }
            UInt64 masked = LanveNorUtility.GetMaskedProcessVarsion(processVer, DNG_PROCESS_VER_MASK);
            // The two DNG 3.0 kinds are recognised by their masked version. Their crop stays as
            // given because their sizes come from tables of their own.
            if (masked == DNG30_CROP_ZOOM_VER || masked == DNG30_BF_VER)
            {
                return;
            }
            // The search looks for a frame whose first entry's right and bottom equal width and
            // height exactly. With no match, the loop ends and the crop stays unchanged.
            foreach (var frame in Const.BAYER_FRAME_NOMAL_DATAS)
            {
                if (frame.Value[0].usRight != width || frame.Value[0].usBottom != height)
                {
                    continue;
                }
                // The image table under the same key supplies the crop for the setting. A setting
                // outside its range falls back to entry 0.
                var image = Const.BAYER_IMAGE_NOMAL_DATAS[frame.Key];
                int iSet = (int)setting;
                Const.ASPECT_CROP_VALUE crop = (0 <= iSet && iSet < image.Count) ? image[iSet] : image[0];
                // Each margin is half the difference between the frame and the full image. A
                // 6000x4000 frame with a 5952x3968 image gives margins 24 and 16, so a crop left
                // of 0 becomes 24 and a top of 0 becomes 16.
                ushort marginX = (ushort)((width - image[0].usRight) / 2);
                ushort marginY = (ushort)((height - image[0].usBottom) / 2);
                left = (ushort)(crop.usLeft + marginX);
                top = (ushort)(crop.usTop + marginY);
                right = (ushort)(crop.usRight + marginX);
                bottom = (ushort)(crop.usBottom + marginY);
                // ※原因個所が処理本体に近いため、関数内でログ出力を行っている.
                LanveNorUtility.Log("checkDngVer: DNG frame " + width + "x" + height + " ver " + processVer.ToString("X16") + " crop " + left + "," + top + "," + right + "," + bottom, false);
                // Returns at the first matching frame, so at most one correction is applied per
                // call.
                return;
            }
        }

        /// <summary>
        /// Crop zoom size tables of a file type: a DNG or JPEG holds the developed image, other files
        /// the raw frame.
        /// </summary>
        public static System.Collections.Generic.Dictionary<Const.CropType, System.Collections.ObjectModel.ReadOnlyCollection<Const.ASPECT_CROP_VALUE>> getCropZoomNomalSizeDataTables(EmFileType fileType)
        {
            // DNG and JPEG get the image tables, and every other type gets the frame tables. This
            // matches which of the two sizes such a file holds.
            return (fileType == EmFileType.DNG || fileType == EmFileType.JPEG) ? Const.BAYER_CROP_ZOOM_IMAGE_NOMAL_DATAS : Const.BAYER_CROP_ZOOM_FRAME_NOMAL_DATAS;
        }

        /// <summary>checkDngVer of a file's type and process version (major, minor, revision, build: 16 bits each).</summary>
        public static void checkDngVer(ImageFileInfo imageFileInfo, E_ASPECT_RATIO_SETTING setting, int width, int height,
            ref ushort left, ref ushort top, ref ushort right, ref ushort bottom)
        {
            Header header = imageFileInfo.FileHeader;
            // Each field is masked to 16 bits and placed from high to low. Versions 1, 2, 3 and 4
            // become 0x0001000200030004, which the other overload then masks and compares.
            UInt64 processVer = ((UInt64)(header.processMajorVersion & 0xFFFF) << 48) | ((UInt64)(header.processMinorVersion & 0xFFFF) << 32)
                | ((UInt64)(header.processRevision & 0xFFFF) << 16) | (header.processBuildVersion & 0xFFFF);
            checkDngVer(imageFileInfo.FileType, processVer, setting, width, height, ref left, ref top, ref right, ref bottom);
        }
    }
}
