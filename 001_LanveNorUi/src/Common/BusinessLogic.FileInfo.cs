/*
 * Builds the size, name and count strings that the UI shows for selected images and their save
 * targets, and prepares a set of image-adjustment parameters. Size text flows from GetImageSizeMP
 * into getSourceSizeText, which picks a layout by file type and, for the F23 and Tiger checks, by
 * resolution through IsX3fF23Hi and IsX3fTigerHigh. CutSourceSizeTextLF later splits that text at
 * its newline into two rows. Save paths come from ChangeMakeFileName and MakeSaveFileName, and
 * CheckDuplicationSaveFile probes the disk for them. Count-and-size summaries read language
 * resources, and the isX3F-style predicates classify list items by FileType. No method here writes
 * a field of the class, and only IsX3fTigerHigh reaches into the MainProcess singleton.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.IO;
using System.Drawing;
using LanveNor.Manager.FileIOManager;
using LanveNor.Ui.Utilities;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Ui.View;
using LanveNor.Common;
using System.Drawing.Drawing2D;
using LanveNor.Main.MainProcess;

namespace LanveNor.Ui.Common
{
    /// <summary>
    /// ビジネスロジッククラスです。
    /// </summary>
    /// <remarks>ビジネスロジック全般のメソッドを実装します。</remarks>
    public partial class BusinessLogic
    {
        /// <summary>
        /// イメージサイズ文字列を取得する
        /// <param name="imageFileInfo">イメージファイル情報</param>
        /// </summary>
        /// <returns>イメージサイズ文字列</returns>
        public static string GetImageSizeMP(ImageFileInfo imageFileInfo)
        {
            string sRetText = "";
            Size imageSize = Size.Empty;

            // FileIOUtility supplies the pixel size, and the same info object is passed on so that
            // getSourceSizeText can choose its layout by file type.
            imageSize = FileIOUtility.GetImageSize(imageFileInfo);
            sRetText = getSourceSizeText(imageSize, imageFileInfo);

            return sRetText;
        }

        /// <summary>
        /// イメージサイズ文字列を取得する
        /// <param name="imageFileInfoItemList">CtmListViewItemイメージファイル情報リスト</param>
        /// </summary>
        /// <returns>イメージサイズ文字列</returns>
        public static string GetImageSizeMP(List<CtmListViewItem> imageFileInfoItemList)
        {
            string sRetText = "";
            int     i       = 0;

            // 0枚の場合は処理を中断する。
            if ( imageFileInfoItemList.Count == 0 )
            {
                return sRetText;
            }

            // Only the first item's file info is used to choose the text layout. The other items
            // contribute only their ImageSize to the comparison below.
            ImageFileInfo imageFileInfo = imageFileInfoItemList[0].imageFileInfoItem.imageFileInfo;

            // Compares each item with the next one and breaks at the first width or height
            // mismatch, which leaves i below Count. If all sizes agree, the loop runs out and i
            // equals Count. Example: sizes A, A, B break at i = 1, so the multi-select text is
            // shown. A single item is never compared and ends with i = 1 = Count.
            for (i = 0; i < imageFileInfoItemList.Count; i++)
            {
                // The last item has no successor, so it is only checked as the right-hand side of
                // the previous comparison.
                if ( (i + 1 ) < imageFileInfoItemList.Count )
                {
                    if ( imageFileInfoItemList[i].ImageSize.Width != imageFileInfoItemList[i + 1].ImageSize.Width )
                    {
                        break;
                    }
                    else if ( imageFileInfoItemList[i].ImageSize.Height != imageFileInfoItemList[i + 1].ImageSize.Height )
                    {
                        break;
                    }
                }
            }

            // i below Count can only come from a break, which means the selection holds at least
            // two different sizes.
            if (i < imageFileInfoItemList.Count)
            {
                // When the resource lookup returns null, the name of the enum member itself is
                // displayed as the fallback text.
                StringTxtData multiTxtData = Utility.GetStringTxt4Control(StringTextEnums._SW_COMMON_IMAGESIZE_MULTISELECT.ToString());
                sRetText = (multiTxtData is null) ? StringTextEnums._SW_COMMON_IMAGESIZE_MULTISELECT.ToString() : multiTxtData.Text;
            }
            else
            {
                // All items share one size, so the first item's size stands for the whole
                // selection.
                sRetText = getSourceSizeText(imageFileInfoItemList[0].ImageSize, imageFileInfo);
            }

            return sRetText;
        }


        /// <summary>
        /// Quatoro形式かどうか
        /// </summary>
        public static bool IsX3fF23(ImageFileInfo imageFileInfo)
        {
            // This is a thin wrapper. getSourceSizeText calls it to choose the F23 layout before
            // any Tiger check.
            return FileIOUtility.IsX3fF23Quatoro(imageFileInfo);
        }

        /// <summary>
        /// Tiger形式かどうか
        /// </summary>
        public static bool IsX3fTiger(ImageFileInfo imageFileInfo)
        {
            // Wraps FileIOUtility.IsX3fF23Tiger. getSourceSizeText reaches it only after IsX3fF23
            // returns false.
            return FileIOUtility.IsX3fF23Tiger(imageFileInfo);
        }

        /// <summary>
        /// F23 高解像かどうか
        /// </summary>
        public static bool IsX3fF23Hi(ImageFileInfo imageFileInfo, uint imageHiWidth)
        {
            // The header's imageRows is compared with whatever value the caller passes.
            // getSourceSizeText passes the usRight of the first F23_HI_IMAGE_SIZE_NORMAL entry, so
            // any other row count is treated as low resolution.
            if (imageFileInfo.FileHeader.imageRows == imageHiWidth)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Tiger 高解像かどうか
        /// </summary>
        public static bool IsX3fTigerHigh(ImageFileInfo imageFileInfo, ref uint imgWidth, ref uint imgHeight)
        {
            bool retVal = false;

            // A DataFormat of 0 is treated as unknown. The MainProcess singleton is called with
            // this file before the switch reads DataFormat.
            if (imageFileInfo.DataFormat == 0)
            {
                LanveNor.Main.MainProcess.MainProcess.getInstance().getInputImageDataformat(imageFileInfo);
            }

            // Formats 39 and 40 are checked against the CROP_OFF size tables, and 41 and 42
            // against the CROP_ON tables. In each group, imageRows equal to the high table's
            // usRight selects the high size and returns true; anything else fills in the low size
            // and returns false. Any other format leaves imgWidth and imgHeight as the caller
            // passed them and returns false.
            switch (imageFileInfo.DataFormat)
            {
                case 39:        // present.drawPieceData.usDataFormatは、4の精細度切り替えがされた状態でも固定のため、ファイル形式識別子と共に確定基準にする
                case 40:        // Bayer
                    // Only imageRows is compared with the table's usRight. On a match, both width
                    // and height are taken from the high table's first entry.
                    if (imageFileInfo.FileHeader.imageRows == Const.TIGER_HI_CROP_OFF_IMAGE_SIZE_NORMAL[0].usRight)
                    {
                        imgWidth  = Const.TIGER_HI_CROP_OFF_IMAGE_SIZE_NORMAL[0].usRight;
                        imgHeight = Const.TIGER_HI_CROP_OFF_IMAGE_SIZE_NORMAL[0].usBottom;
                        retVal = true;
                    }
                    else
                    {
                        imgWidth  = Const.TIGER_LO_CROP_OFF_IMAGE_SIZE_NORMAL[0].usRight;
                        imgHeight = Const.TIGER_LO_CROP_OFF_IMAGE_SIZE_NORMAL[0].usBottom;
                        retVal = false;
                    }

                    break;
                case 41:             // present.drawPieceData.usDataFormatは、4の精細度切り替えがされた状態でも固定のため、ファイル形式識別子と共に確定基準にする
                case 42:             // Bayer
                    // This is the same test as above, made against the CROP_ON tables.
                    if (imageFileInfo.FileHeader.imageRows == Const.TIGER_HI_CROP_ON_IMAGE_SIZE_NORMAL[0].usRight)
                    {
                        imgWidth  = Const.TIGER_HI_CROP_ON_IMAGE_SIZE_NORMAL[0].usRight;
                        imgHeight = Const.TIGER_HI_CROP_ON_IMAGE_SIZE_NORMAL[0].usBottom;
                        retVal = true;
                    }
                    else
                    {
                        imgWidth  = Const.TIGER_LO_CROP_ON_IMAGE_SIZE_NORMAL[0].usRight;
                        imgHeight = Const.TIGER_LO_CROP_ON_IMAGE_SIZE_NORMAL[0].usBottom;
                        retVal = false;
                    }
                    
                    break;
                default:
                    break;
            }

            return retVal;
        }



        /// <summary>
        /// ソースの大きさの文字列を分割する
        /// </summary>
        /// <param name="inpiutString">取込み元文字列</param>
        /// <param name="upperMP">上段</param>
        /// <param name="LowerMP">下段</param>
        public static void CutSourceSizeTextLF(string inpiutString, ref string upperMP, ref string LowerMP)
        {
            // Splits on '\n', which getSourceSizeText appends after the megapixel part. Its output
            // therefore yields the megapixel text as the first word and the pixel dimensions as
            // the second.
            string[] words = inpiutString.Split('\n');
            // Preset to the whole input so that text without a newline lands entirely in the upper
            // row. In that case LowerMP keeps whatever the caller passed in. Segments after the
            // second are dropped.
            upperMP = inpiutString;

            if ( 2 <= words.Length )
            {
                upperMP = words[0];
                LowerMP = words[1];
            }
        }

        #region Private Method

        /// <summary>
        /// イメージの大きさの文字列を取得する
        /// <param name="imageSize">イメージの大きさ</param>
        /// <param name="imageFileInfo">イメージファイル情報</param>
        /// </summary>
        /// <returns>イメージの大きさの文字列</returns>
        private static string getSourceSizeText(Size imageSize, ImageFileInfo imageFileInfo)
        {
            string retStr = "";
            string mpStr = "";
            double mp = 0;

            // リソース文字列を取得する
            StringTxtData txtData = Utility.GetStringTxt4Control(StringTextEnums._SW_COMMON_IMAGESIZE_MP.ToString());
            // If the resource is missing, the default format "{0:0.0} MP" shows one decimal. The
            // newline added next is what CutSourceSizeTextLF later splits on.
            string formatText = (txtData is null) ? "{0:0.0} MP" : txtData.Text;
            formatText += "\n";

            // FOVb and FOVi files multiply the pixel count by 3.0. Example: 2000 x 1000 gives 3.0
            // / 1,000,000 x 2,000,000 = 6.0, shown as "6.0 MP" with the default format.
            if (EmFileType.FOVb == imageFileInfo.FileType ||
                EmFileType.FOVi == imageFileInfo.FileType)
            {
                mp = 3.0/1000000.0 * imageSize.Width * imageSize.Height;
                mpStr = string.Format(formatText, mp);
                retStr = mpStr;

                string temp = null;
                // F23 is tested before Tiger, so a file for which both checks hold gets the F23
                // layout. Both branches fill the same six-argument format: the full width and
                // height first, then two width/height pairs.
                if (IsX3fF23(imageFileInfo))
                {
                    // F23
                    uint highImgWidth  = Const.F23_HI_IMAGE_SIZE_NORMAL[0].usRight;
                    uint highImgHeight = Const.F23_HI_IMAGE_SIZE_NORMAL[0].usBottom;

                    bool bf23Hi = IsX3fF23Hi(imageFileInfo, highImgWidth);
                    // At high resolution the two trailing pairs are half the full size. uint
                    // division truncates, so an odd width such as 5 gives 2.
                    if (bf23Hi)
                    {
                        // 高解像
                        uint half = highImgWidth/2;
                        uint halfHeight = highImgHeight/2;

                        temp = string.Format(STR_IMAGESIZE_F23_FORMAT, highImgWidth, highImgHeight, half, halfHeight, half, halfHeight);
                    }
                    else
                    {
                        // 低解像
                        uint lowWidth  = Const.F23_LO_IMAGE_SIZE_NORMAL[0].usRight;
                        uint lowHeight = Const.F23_LO_IMAGE_SIZE_NORMAL[0].usBottom;

                        // At low resolution the same low size is repeated for all three pairs.
                        temp = string.Format(STR_IMAGESIZE_F23_FORMAT, lowWidth, lowHeight, lowWidth, lowHeight, lowWidth, lowHeight);
                    }
                }
                else if (IsX3fTiger(imageFileInfo))
                {
                    // Tiger
                    uint imgWidth  = 0;
                    uint imgHeight = 0;

                    // imgWidth and imgHeight start at 0 and are filled by IsX3fTigerHigh from the
                    // Tiger size tables when the data format is 39 to 42.
                    bool btigerHi = IsX3fTigerHigh(imageFileInfo, ref imgWidth, ref imgHeight);
                    if (btigerHi)
                    {
                        // 高解像
                        temp = string.Format(STR_IMAGESIZE_F23_FORMAT, imgWidth, imgHeight, imgWidth/2, imgHeight/2, imgWidth/2, imgHeight/2);
                    }
                    else
                    {
                        // 低解像
                        temp = string.Format(STR_IMAGESIZE_F23_FORMAT, imgWidth, imgHeight, imgWidth, imgHeight, imgWidth, imgHeight);
                    }
                }
                else
                {
                    // Default
                    temp = STR_LEFT_PARENTHESIS + imageSize.Width.ToString() + STR_CROSS + imageSize.Height.ToString() + STR_CROSS_THREE_RIGHT_PARENTHESIS;
                }

                // The per-type size text is appended after the megapixel text and its newline, so
                // both rows are always present.
                retStr += temp;
            }
            else
            {
                // Other file types use one value per pixel. Example: 6000 x 4000 gives 24.0 with
                // the default format, followed by the newline and the dimensions in parentheses.
                mp = 1.0 / 1000000.0 * imageSize.Width * imageSize.Height;
                mpStr = string.Format(formatText, mp);
                retStr  = mpStr + STR_LEFT_PARENTHESIS + imageSize.Width.ToString() + STR_CROSS + imageSize.Height.ToString() + ")";
            }
            return retStr;
        }

        #endregion

        /// <summary>
        /// 新しいxxxファイル名とxxxファイル名のファイル名文字列変換
        /// <param name="txbFileName">変更先ファイル名</param>
        /// </summary>
        /// <returns>filename string</returns>
        public static String ChangeMakeFileName(string txbFileName)
        {
            // An empty string is returned unchanged, and none of the checks below run.
            string filename = txbFileName;

            if (filename != "")
            {
                // A backslash anywhere makes the name invalid and null is returned. Callers must
                // therefore handle null as well as a name.
                if (filename.IndexOfAny(new char[] { '\\' }) != -1)
                {
                    // パス区切り文字を含んでいる。
                    return null;
                }

                // Each reserved character is replaced with a '%' code instead of being removed, so
                // "a/b:c" becomes "a%002Fb%003Ac". Replacing '/' also stops the next call from
                // treating part of the name as a folder.
                if (filename.IndexOfAny(new char[] { '\\', '/', ':', '*', '?', '\"', '<', '>', '|' }) != -1)
                {
                    // 特殊文字が含まれている場合、エスケープして使用する
                    filename = filename.Replace("\\", "");
                    filename = filename.Replace("/", "%002F");
                    filename = filename.Replace(":", "%003A");
                    filename = filename.Replace("*", "%002A");
                    filename = filename.Replace("?", "%003F");
                    filename = filename.Replace("\"", "%0022");
                    filename = filename.Replace("<", "%003C");
                    filename = filename.Replace(">", "%003E");
                    filename = filename.Replace("|", "%007C");
                }

                // Drops only the last extension, so "shot.v1.jpg" becomes "shot.v1", and "a%002Fb"
                // is kept whole.
                filename = Path.GetFileNameWithoutExtension(filename);
            }

            return filename;
        }

        /// <summary>
        /// ファイル名とフルパスを結合したファイル名を作成する
        /// <param name="sSaveFileNamePath">出力先のファイル名</param>
        /// <param name="sX3FfileName">X3F画像ファイル名</param>
        /// <param name="sExtension">拡張子</param>
        /// </summary>
        /// <returns>フルパスファイルパス</returns>
        public static String MakeSaveFileName(string sSaveFileNamePath, string sX3FfileName, string sExtension)
        {
            // Plain concatenation with no separator inserted, so sSaveFileNamePath must already
            // end with one. Example: "out\" plus "IMG_01.X3F" without its extension plus ".tif"
            // gives "out\IMG_01.tif".
            string FileFullPathName = sSaveFileNamePath;
            FileFullPathName += Path.GetFileNameWithoutExtension(sX3FfileName);
            FileFullPathName += sExtension;

            return FileFullPathName;
        }

        /// <summary>
        /// 出力先フォルダにすでに同名ファイルがあるか、確認する。 
        /// <param name="saveItemList">画像ファイルリスト</param>
        /// <param name="sOutPath">出力先</param>
        /// <param name="sExtension">拡張子</param>
        /// <param name="txbFileName">保存リネームテキストボックスのテキスト</param>
        /// </summary>
        /// <returns>既存ファイル名リスト</returns>
        public static List<string> CheckDuplicationSaveFile(List<CtmListViewItem> saveItemList, string sOutPath, string sExtension, string txbFileName = null)
        {
            // 既にあるファイルの一覧
            List<string> existsFileList = null;

            // 出力先に同名file名があるかチェックする同名ファイルが有れば、ファイル一覧を作る。
            string sFileFullPathName = null;
            // Each item's path is built from item.ToString() unless rename text is given. With
            // rename text, every item maps to the same path sOutPath + txbFileName + sExtension,
            // again with no separator added.
            foreach (var item in saveItemList)
            {
                if (txbFileName == null)
                {
                    sFileFullPathName = MakeSaveFileName(sOutPath, item.ToString(), sExtension);
                }
                else
                {
                    sFileFullPathName = sOutPath + txbFileName + sExtension;
                }

                // The list is created only on the first hit, so the method returns null, not an
                // empty list, when no target exists. The break ends the scan at that first hit, so
                // a non-null result holds exactly one path.
                if (File.Exists(sFileFullPathName))
                {
                    if (existsFileList == null)
                    {
                        existsFileList = new List<string>();
                    }
                    existsFileList.Add(sFileFullPathName);
                    // フルパスファイル名の一覧を保存する。

                    break;
                }
            }

            return existsFileList;
        }

        /// <summary>
        /// 現像設計値を取得する
        /// <param name="filter">フィルターモード</param>
        /// <param name="ifd">入力画像ファイルのIfd</param>
        /// </summary>
        /// <returns>現像設計値</returns>
        public static uint GetDevelopingDesignation(EmFilterMode filter,  Ifd ifd)
        {
            uint ret = 0;
            ushort usTiffBit = 0;
            // The input file's TIFF bit-depth tag decides between the 16-bit and 8-bit
            // designations below.
            ifd.getTagValue(EmTagID.TAG_PRM_TIFF_BIT, ref usTiffBit);

            // 自動調整の保存は Auto の現像指定、16bit TIFF は 16BIT の現像指定にする
            if (filter == EmFilterMode.AUTO_MODE)
            {
                // Only a 16-bit TIFF selects the 16-bit designation. Every other value,
                // including 0, selects the 8-bit one.
                if ((ushort)EmTifBitSize.TIFF_16 == usTiffBit)
                {
                    ret = (uint)EDevelopingDesignation.E_16BIT_AUTO_IMAGE_SAVE;
                }
                else
                {
                    ret = (uint)EDevelopingDesignation.E_8BIT_AUTO_IMAGE_SAVE;
                }
            }
            else
            {
                // Filters other than AUTO_MODE use the same bit-depth rule but pick the plain save
                // designations instead of the auto ones.
                if ((ushort)EmTifBitSize.TIFF_16 == usTiffBit)
                {
                    ret = (uint)EDevelopingDesignation.E_16BIT_IMAGE_SAVE;
                }
                else
                {
                    ret = (uint)EDevelopingDesignation.E_8BIT_IMAGE_SAVE;
                }
            }

            return ret;
        }

        /// <summary>
        /// 色空間情報文字列を取得する
        /// <param name="ifd">入力画像ファイルのIfd</param>
        /// </summary>
        /// <returns>色空間情報</returns>
        public static E_COLOR_SPACE GetColorSpace(Ifd ifd)
        {
            // sRGB is the starting value. Every path that does not match a known name keeps it.
            E_COLOR_SPACE ret = E_COLOR_SPACE.E_COLOR_SPACE_SRGB;
            string value = string.Empty;
            // The maker color space tag is read as text. An empty value falls through to sRGB
            // below.
            ifd.getTagValue(EmTagID.TAG_MAKERCOLORSPACE, ref value);

            if (value != "")
            {
                // Matching is exact and case-sensitive, so "srgb" or "Adobe RGB" fall to the
                // default. "ROMM RGB" maps to the ProPhoto member, and any unrecognised name gives
                // sRGB, the same as a missing tag.
                switch (value)
                {
                    case "sRGB":
                        ret = E_COLOR_SPACE.E_COLOR_SPACE_SRGB;
                        break;
                    case "AppleRGB":
                        ret = E_COLOR_SPACE.E_COLOR_SPACE_APPLERGB;
                        break;
                    case "AdobeRGB(1998)":
                        ret = E_COLOR_SPACE.E_COLOR_SPACE_ADOBERGB;
                        break;
                    case "Colormatch RGB":
                        ret = E_COLOR_SPACE.E_COLOR_SPACE_COLORMATCH;
                        break;
                    case "ROMM RGB":
                        ret = E_COLOR_SPACE.E_COLOR_SPACE_PROPHOTO;
                        break;
                    default:
                        ret = E_COLOR_SPACE.E_COLOR_SPACE_SRGB;
                        break;
                }
            }
            else
            {
                ret = E_COLOR_SPACE.E_COLOR_SPACE_SRGB;
            }

            return ret;
        }

        /// <summary>
        /// 画像ファイルの枚数、総サイズ文字列を取得する
        /// <param name="lst">リストビューの項目</param>
        /// <param name="bRound">丸めの有無</param>
        /// </summary>
        /// <returns>項目件数、合計サイズ文字列</returns>
        public static string GetImagesCountAndTotalSizeString(List<CtmListViewItem> lst, bool bRound = true)
        {
            // ファイル枚数、画像の総サイズ
            String imagesTotalInfomation = "";
            // Sizes are summed into a float. The total is in bytes and is converted to MB below by
            // dividing by 1024 x 1024.
            float total = 0;

            foreach (var item in lst)
            {
                total += item.FileSize;
            }

            // An empty list returns the empty string without looking up any resource.
            if (lst.Count > 0)
            {
                // 言語別の表記を取得
                StringTxtData targetStringTxt = null;
                // One item uses the singular resource text; two or more use the plural one.
                if (lst.Count == 1)
                {
                    targetStringTxt = Utility.GetStringTxt4Control(StringTextEnums._SW_COMMON_FILELIST_SELECT_S.ToString());
                }
                else
                {
                    targetStringTxt = Utility.GetStringTxt4Control(StringTextEnums._SW_COMMON_FILELIST_SELECT_M.ToString());
                }

                if (bRound)
                {
                    // The resource text becomes part of the format string, so any {0} in it
                    // receives the item count, while {1} receives the size. Example: 1,572,864
                    // bytes / 1,048,576 = 1.5, shown as ",1.5MB)". With rounding, a midpoint such
                    // as 2.25 goes away from zero to 2.3.
                    imagesTotalInfomation = string.Format("(" + targetStringTxt.Text + ",{1:F1}MB)", lst.Count, Math.Round(total / (1024 * 1024), 1, MidpointRounding.AwayFromZero));
                }
                else
                {
                    // Without rounding, F2 formats to two decimals, so the same 1,572,864 bytes
                    // shows as 1.50MB.
                    imagesTotalInfomation = string.Format("(" + targetStringTxt.Text + ",{1:F2}MB)", lst.Count, total / (1024 * 1024));
                }
            }

            return imagesTotalInfomation;
        }

        /// <summary>
        /// 画質調整パラメータの初期化を行う
        /// <param name="capability">DLL ケイパビリティ情報</param>
        /// <param name="clAdjustParam">画質調整パラメータ</param>
        /// </summary>
        public static void InitAdjustParam(ClassDllCapabilityData capability, ClassAdjustmentParameters clAdjustParam)
        {
            // １世代前調整パラメータ から　次世代調整パラメータ への変換
            SetAdjustmentParametersUI.AdjustmentParametersManagementBitFirstGeneration(
                clAdjustParam, capability);

            // The generation conversion above runs first, before any parameter below is marked
            // with SetFieldPresents or set directly.
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_ALLOWED_ENABLECONTROL);
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_HIGHLIGHT_TONE);
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_INPUT_RGB_TONE);
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_OUTPUT_RGB_TONE);
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_INPUT_MONOCHROME_TONE);
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_OUTPUT_MONOCHROME_TONE);
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_GAMMA_VALUE);

            #region Detail

            // Sharp
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_LOCALGAIN_BALANCE);
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_LOCALGAIN_INFLUENCE_WEIGHT);
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_LOCALGAIN_BALANCE_PRESENCE);

            // Sharpパラメータ
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_SHARPENING_AMOUNT);
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_SHARPENING_AMOUNT_PRESENCE);
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_SHARPENING_RADIUS);
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_SHARPENING_THRESHOLD);
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_LOCALSHARPENING_INFLUENCE_WEIGHT);
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_LOCALSHARPENING_INFLUENCE_WEIGHT_PRESENCE);
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_LOCALSHARPENING_THRESHOLD);
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_LOCALSHARPENING_THRESHOLD_PRESENCE);
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_SHARPENING_TYPE);


            // ColorAberration
            clAdjustParam.bCACorrectionEffect = true;
            clAdjustParam.bColorAberrationAllowedOFF = true;
            clAdjustParam.eColorAberrationSwitch = EColorAberrationSwitch.E_ABERRATION_PROFILE;
            // These three calls follow the direct assignments that turn aberration correction on
            // and choose the profile switch.
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_COLORABERRATION_COMPENSATION_TYPE);
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_COLORABERRATION_REDUCTION_INDEX);
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_COLORABERRATION_THRESHOLD);
            #endregion

            #region Noise
            // Noise
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_POINTDEFECT_REMOVAL_THRESHOLD);
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_POINTDEFECT_REMOVAL_THRESHOLD_PRESENCE);
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_LOCALCONTRAST_INFLUENCE_SMOOTH);
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_LOCALCONTRAST_SMOOTH_INFLUENCE_PRESENCE);
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_NOISEREDUCTION_LUMINANCE);
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_NOISEREDUCTION_LUMINANCE_PRESENCE);
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_NOISEREDUCTION_CHROMA);
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_NOISEREDUCTION_CHROMA_PRESENCE);
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_NOISEREDUCTION_DETAIL);
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_NOISEREDUCTION_DETAIL_PRESENCE);
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_CHROMA_THRESHOLD);
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_IMPULSE_NOISEREMOVAL_FILTER);
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_PRESCAN_MODE);
            // The film-grain switch is set to true directly, and then its contrast tables and
            // amounts are marked.
            clAdjustParam.bFilmGrainSwitch = true;
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_FILMGRAIN_CONTRAST_TABLE1);
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_FILMGRAIN_CONTRAST_TABLE2);
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_FILMGRAIN_CONTRAST_TABLE3);
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_FILMGRAIN_MAX_AMOUNT);
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_FILMGRAIN_MIN_AMOUNT);

            // Shading
            clAdjustParam.bVignettingEffectSwitch = true;
            // Shading begins with bVignettingEffectSwitch already set to true.
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_VIGNETTING_AMOUNT);
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_VIGNETTING_PRESENCE);
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_VIGNETTING_MIDPOINT);
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_VIGNETTING_ROUNDNESS);
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_VIGNETTING_FEATHER);
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_VIGNETTING_COLORBALANCE);
            #endregion

            #region ColorPlus

            // ColorMode
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_MONOCHROMATIC_COLORSTYLE_SECOND);
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_COLORMANAGEMENT_SWITCH);
            // usGCRemovalColor gets the fixed value 1 directly instead of through
            // SetFieldPresents.
            clAdjustParam.usGCRemovalColor = 1;
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_INPUTCOLORPROFILE_NAME);

            // ToneCurve
            // ToneCurveEditor
            // RGB / C / M / Y / K
            clAdjustParam.usToneCurveEditorRangeSlider1st = 0;
            // The five colour tone-curve range sliders sit at 0, 64, 128, 192 and 255 over the 0
            // to 255 range. Each step is 64 except the last, which is 63.
            clAdjustParam.usToneCurveEditorRangeSlider2nd = 64;
            clAdjustParam.usToneCurveEditorRangeSlider3rd = 128;
            clAdjustParam.usToneCurveEditorRangeSlider4th = 192;
            clAdjustParam.usToneCurveEditorRangeSlider5th = 255;

            // Monochrome
            // BW
            // U / V / Y / Hue / Saturation
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_TONECURVEEDITOR_SWITCH_VELT);
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_TONECURVEEDITOR_SWITCH_VELM);
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_TONECURVEEDITOR_SWITCH_VELS);
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_TONECURVEEDITOR_SWITCH_VELT_PRESENCE);
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_TONECURVEEDITOR_SWITCH_VELM_PRESENCE);

            // ENRICH
            clAdjustParam.usToneCurveEditorRangeSlider1stMonochrome = 0;
            // The monochrome sliders get the same five positions as the colour ones.
            clAdjustParam.usToneCurveEditorRangeSlider2ndMonochrome = 64;
            clAdjustParam.usToneCurveEditorRangeSlider3rdMonochrome = 128;
            clAdjustParam.usToneCurveEditorRangeSlider4thMonochrome = 192;
            clAdjustParam.usToneCurveEditorRangeSlider5thMonochrome = 255;

            // FOLIAGE FOLIAGE
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_TONECURVEEDITOR_SWITCH_VELS_PRESENCE);
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_TONECURVEEDITOR_SWITCH_FOLIAGE);
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_TONECURVEEDITOR_SWITCH_RUSH);
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_TONECURVEEDITOR_SWITCH_FOLIAGE_PRESENCE);
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_TONECURVEEDITOR_SWITCH_RUSH_PRESENCE);

            // Both tone-curve presets, colour and monochrome, start at enNormal.
            clAdjustParam.eToneCurveEditorStringColor = enTornCurveEditorPreset.enNormal;
            clAdjustParam.eToneurveEditorStringMonochrome = enTornCurveEditorPreset.enNormal;

            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_TONECURVEEDITOR_ENRICH_COLOR_SWITCH);
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_TONECURVEEDITOR_ENRICH_COLOR_SWITCH_PRESENCE);

            // ShadingCorrection
            clAdjustParam.bShadingCorrectionSwitchColor = true;
            // Shading, vignetting, distortion and diffraction corrections each have their colour
            // and monochrome switches set to true before their parameters are marked.
            clAdjustParam.bShadingCorrectionSwitchMonochrome = true;
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_SHADINGCORRECTION_SWITCH);
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_SHADINGCORRECTION_PROFILE_NAME);
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_SHADINGCORRECTION_SWITCH_MONOCHROME);
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_SHADINGCORRECTION_PROFILE_NAME_MONOCHROME);
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_SHADINGCORRECTION_SWITCH_SET);
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_SHADINGCORRECTION_SWITCH_SET_MONOCHROME);

            // VignettingCorrection
            clAdjustParam.bVignettingCorrectionEffect = true;
            clAdjustParam.bVignettingProfileSwitchColor = true;
            clAdjustParam.bVignettingProfileSwitchMonochrome = true;
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_VIGNETTINGCORRECTION_SWITCH);
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_VIGNETTINGCORRECTION_SELECTED_PAIRS);
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_VIGNETTINGCORRECTION_PROFILE_STRENGTH);
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_VIGNETTINGCORRECTION_PROFILE_STRENGTH_MONOCHROME);
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_VIGNETTINGCORRECTION_SWITCH_MONOCHROME);
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_VIGNETTINGCORRECTION_PROFILE_NAME);
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_VIGNETTINGCORRECTION_PROFILE_NAME_MONOCHROME);

            // DistCorrection
            clAdjustParam.bDistCorrectionEffect = true;
            clAdjustParam.bDistortionAllowedOFF = true;
            clAdjustParam.bDistortionProfileSwitchColor = true;
            clAdjustParam.bDistortionProfileSwitchMonochrome = true;
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_DISTORTION_SWITCH);
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_DISTORTION_SWITCH_PRESENCE);
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_DISTORTION_PROFILE_NAME);
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_DISTORTION_PROFILE_NAME_MONOCHROME);
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_DISTORTION_PROFILE_STRENGTH);
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_DISTORTION_PROFILE_STRENGTH_MONOCHROME);

            // DiffractionCorrection
            clAdjustParam.bDiffractionSwitchColor = true;
            clAdjustParam.bDiffractionSwitchMonochrome = true;
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_DIFFRACTION_SWITCH);
            SetAdjustmentParameters.SetFieldPresents(clAdjustParam, (int)EmParam.EM_PARAM_DIFFRACTION_SWITCH_PRESENCE);

            #endregion
        }

        #region JPEG変換用

        /// <summary>
        /// 画像ファイルの総サイズ情報
        /// <param name="path">対象パス</param>
        /// <param name="res4Count">リソース文字列ファイル－アイテム数</param>
        /// <param name="res4Size">リソース文字列ファイル－画像総サイズ</param>
        /// </summary>
        /// <returns>画像ファイルの総サイズ情報</returns>
        public static string GetTotalSizeString(string path, string res4Count, string res4Size, LanveNor.Main.MainProcess.MainProcess mainProcess)
        {
            // リストアップされた画像ファイルリスト
            List<String> imageFileList = GetPictureFileList(path, true, 127u);

            // A null list gives null. An empty list goes on and gives the empty string.
            if (imageFileList == null )
            {
                return null;
            }

            List<long> items = new List<long>();
            foreach ( string item in imageFileList)
            {
                ImageFileInfoItem imageFileInfoItem = new ImageFileInfoItem();

                // getFileInfo fills imageFileInfoItem for the path. Only the NOT_SUPPORTED result
                // excludes a file, so any other return value still adds its fileSize.
                int iRet = mainProcess.getFileInfo(item, imageFileInfoItem);

                if (iRet != (int)(EmFileState.EM_FILESTATE_NOT_SUPPORTED))
                {
                    // The size is read from the info object that getFileInfo filled in, not from
                    // the file system.
                    items.Add(imageFileInfoItem.imageFileInfo.fileSize);
                }
            }

            // The count and total cover only the files that passed the filter, not every listed
            // path.
            return GetSelectedCountAndTotalSizeString(items, res4Count, res4Size);
        }

        /// <summary>
        /// 選択項目数とファイルサイズの情報を取得する
        /// <param name="itemSizes">アイテムリスト</param>
        /// <param name="res4Count">リソース文字列ファイル－アイテム数</param>
        /// <param name="res4Size">リソース文字列ファイル－画像総サイズ</param>
        /// </summary>
        /// <returns>選択項目数、ファイルサイズの情報</returns>
        public static string GetSelectedCountAndTotalSizeString(IList<long> itemSizes, string res4Count, string res4Size)
        {
            float total = 0;

            foreach (var item in itemSizes)
            {
                total += item;
            }

            string retVal = string.Empty;

            // No items gives string.Empty without any resource lookup. Otherwise the count and
            // byte total go to makeSizeString.
            if (itemSizes.Count > 0)
            {
                retVal = makeSizeString(total, itemSizes.Count, res4Count, res4Size);
            }

            return retVal;
        }

        /// <summary>
        /// ファイル数、合計ファイルサイズの文字列を生成する
        /// <param name="fileSize">ファイルサイズ</param>
        /// <param name="itemCount">アイテム数</param>
        /// <param name="res4Count">リソース文字列ファイル－アイテム数</param>
        /// <param name="res4Size">リソース文字列ファイル－画像総サイズ</param>
        /// </summary>
        /// <returns>ファイル数、合計ファイルサイズの文字列</returns>
        static private string makeSizeString(float fileSize, int itemCount, string res4Count, string res4Size)
        {
            String imagesTotalInfomation = "";
            String fileCountSpan = "";
            String totalSizeSpan = "";

            // 言語別の表記を取得
            StringTxtData targetStringTxt = null;

            // Each part is looked up on its own. A missing resource leaves that part empty instead
            // of failing, so the result may hold only the count or only the size.
            targetStringTxt = Utility.GetStringTxt4Control(res4Count);
            if (targetStringTxt != null)
            {
                fileCountSpan = string.Format(targetStringTxt.Text, itemCount);
            }

            targetStringTxt = Utility.GetStringTxt4Control(res4Size);
            if (targetStringTxt != null)
            {
                // The byte total is converted to MB by dividing by 1,048,576. The resource text
                // decides the formatting, and its {0} receives the MB value.
                totalSizeSpan = string.Format(targetStringTxt.Text, fileSize / (1024.0f * 1024.0f));
            }

            // The two parts are joined with no separator, so any spacing must come from the
            // resource texts.
            imagesTotalInfomation = fileCountSpan + totalSizeSpan;

            return imagesTotalInfomation;
        }

        #endregion

        /// <summary>
        /// item の CtmListViewItem　が　x3f ファイルか
        ///  ※ item.imageFileInfoItem.imageFileInfo.FileTypeはdiposeしている時は例外になるのでイベントの際に
        ///    チェックするならこの関数で取得しておくと良い
        /// <param name="item">lvItem</param>
        /// </summary>
        /// <returns>true: x3f false: その他</returns>
        public static bool isX3F(CtmListViewItem item)
        {
            // The file must both be of type X3F and be flagged as a Dortanex image. isX3FInX3I
            // checks the file type only.
            if (item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVb &&
                item.imageFileInfoItem.imageFileInfo.IsDortanexImage)

            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// item の保存対象ファイルがX3Iファイルか
        ///  ※ item.imageFileInfoItem.imageFileInfo.FileTypeはdiposeしている時は例外になるのでイベントの際に
        ///    チェックするならこの関数で取得しておくと良い
        /// <param name="item">lvItem</param>
        /// </summary>
        /// <returns>true: X3Iファイル false: その他</returns>
        public static bool isX3I(CtmListViewItem item)
        {
            // FOVi is the only file type that isX3I accepts.
            if (item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVi)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// item の保存対象ファイルがDNGProcess 6か
        ///  ※ item.imageFileInfoItem.imageFileInfo.FileTypeはdiposeしている時は例外になるのでイベントの際に
        ///    チェックするならこの関数で取得しておくと良い
        /// <param name="item">lvItem</param>
        /// <param name="bAcceptableDngProcess6Frame">DNG Process 6 Frameも受け入れるか</param>
        /// </summary>
        /// <returns>true: DNG Process 6 false: その他</returns>
        public static bool isDNGProcess6(CtmListViewItem item, bool bAcceptableDngProcess6Frame)
        {
            if (item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.DNG)
            {
                return true;
            }
            else if (bAcceptableDngProcess6Frame &&
                    item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.DNG)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// item の保存対象ファイルか
        ///  ※ item.imageFileInfoItem.imageFileInfo.FileTypeはdiposeしている時は例外になるのでイベントの際に
        ///    チェックするならこの関数で取得しておくと良い
        /// <param name="item">lvItem</param>
        /// </summary>
        /// <returns>true: 保存対象ファイル false: 保存対象ではないファイル</returns>
        public static bool isSaveTargetFile(CtmListViewItem item)
        {
            // An item is a save target when it is a FOVb file flagged IsDortanexImage, a FOVi
            // file, or a DNG file. The checks short-circuit from left to right.
            return isX3F(item) || isX3I(item) || isDNGProcess6(item, true);
        }

        /// <summary>
        /// item の保存対象ファイルがDNGProcessAll&DNGProcess6_Frameか
        ///  ※ item.imageFileInfoItem.imageFileInfo.FileTypeはdiposeしている時は例外になるのでイベントの際に
        ///    チェックするならこの関数で取得しておくと良い
        /// <param name="item">lvItem</param>
        /// </summary>
        /// <returns>true: DNGProcessAll&DNGProcess6_Frame false: それ以外</returns>
        public static bool isAllOfDNGP(CtmListViewItem item)
        {
            if (item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.DNG ||
                item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.DNG ||
                item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.DNG ||
                item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.DNG)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// item の保存対象ファイルがX3Fされたx3iファイルか
        ///  ※ item.imageFileInfoItem.imageFileInfo.FileTypeはdiposeしている時は例外になるのでイベントの際に
        ///    チェックするならこの関数で取得しておくと良い
        /// <param name="item">lvItem</param>
        /// </summary>
        /// <returns>true: X3Fファイル false: それ以外</returns>
        public static bool isX3FInX3I(CtmListViewItem item)
        {
            // Unlike isX3F, this check does not look at IsDortanexImage.
            if (item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVb)
            {
                return true;
            }
            return false;
        }
    }
}
