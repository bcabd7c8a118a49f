/*
 * Computes, for an image shown at a fixed aspect ratio, the crop rectangle and output size stored
 * in the adjustment parameters. checkAspectRatio acts only on X3F or X3I items, or on DNG items
 * that pass isDNGProcess6, and only when the camera capability reports a trimming mode; otherwise
 * AdjustParam is left untouched. It takes a base width and height from the DNG default crop size
 * or the file header, settles the aspect ratio setting, and looks up crop edges from a table
 * chosen by the BFCIS_INFO tag. It then writes the edges and size back, swapping width and height
 * for quarter-turn rotations and scaling by fRatio. The file also declares a load-filter enum and
 * two holder classes that pair a file name with a window id.
 */
using System;
using System.Drawing.Imaging;
using System.Xml.Serialization;

using PreferenceManager = LanveNor.Manager.PreferenceManager;
using ImageProcessingManager = LanveNor.Manager.ImageProcessingManager;
using FileIOManager = LanveNor.Manager.FileIOManager;
using LanveNor.Common;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Manager.DownloadManager;
using LanveNor.Ui.Forms;
using LanveNor.Ui.View;
using LanveNor.Ui.Utilities;
using LanveNor.Main.MainProcess;

namespace LanveNor.Ui.Common
{
    public partial class BusinessLogic
    {
        /// <summary>
        /// PRE_REVIEW has no explicit value, so it takes 4, one past PRE_REVIEW_MAIN_ROTATE_SAME;
        /// NEW jumps to 9.
        /// </summary>
        public enum emumFileLoadFilterMode
        {
        PIC_SAVE_SAME_JPEG_TIFF = 1, //CTGPrm.bPicSave == 1
        PRE_REVIEW_ROTATE_SAME_JPEGTIFF = 2, //CTGPrm.bPreRevView == 1 wIsRotate == 1   (プレビュー値を踏襲、拡張子が同じ)
        PRE_REVIEW_MAIN_ROTATE_SAME = 3, //CTGPrm.wPreRevID != m_wPreContinueRotate
        PRE_REVIEW, //CTGPrm.bPreRevView == 1
        NEW = 9 //リストビュー情報を使用しない更新
        }
        #region 20120224 サムネイル情報ウィンドウ拡大表示
        /// <summary>
        /// Plain pair of a file name and a window id, with no behaviour of its own.
        /// </summary>
        public class ClassRevWindowsInfo
        {
            /// <summary>ファイル名を取得または設定します。</summary>
            public string strFileName { get; set; }
            /// <summary>ウィンドウIDを取得または設定します。</summary>
            public int iWindowId { get; set; }
        }
        #endregion

        #region 20120308 輪郭抽出確認ダイアログ
        /// <summary>
        /// Same shape as ClassRevWindowsInfo but kept as a separate type.
        /// </summary>
        public class ClassFrmChkWindowsInfo
        {
            /// <summary>ファイル名を取得または設定します。</summary>
            public string strFileName { get; set; }
            /// <summary>ウィンドウIDを取得または設定します。</summary>
            public int iWindowId { get; set; }
        }
        #endregion

        /// <summary>
        /// アスペクト比固定: トリミング位置と出力サイズを算出する
        /// </summary>
        public static void checkAspectRatio(CtmListViewItem item,ClassDllCapabilityData capabilityData,ImageFileInfo imageFileInfo,ClassAdjustmentParameters AdjustParam,
                                            EmFilterMode filterMode, bool bIsMainWindow, float fRatio)
        {
            //20130308 raccoon v1.10対応 アスペクト比固定ここから
            if ( isX3F(item) || isX3I(item) || isDNGProcess6(item,true))
            {
                // A zero trimming mode means nothing is computed, and AdjustParam keeps its
                // incoming crop and size.
                if (0 < capabilityData.usTrimmingMode) //このカメラはトリミングモードがある?
                {
                    #region BF-CIS

                    // BffccisW/Hを取得
                    int nBffccisW = 0; int nBffccisH = 0;
                    // getTagValue fills this array, and only its first two values are read, each
                    // narrowed to int.
                    long[] DefaultCropSize = new long[2];
                    uint nTagKindDNG = 0;
                    
                    if (isDNGProcess6(item, true))
                    {
                        nTagKindDNG = AdjustParam.eProcessMode == EProcessMode.E_PROCESS_MODE_COLOR ? SetAdjustmentParametersFileIO.getTagKindDNG(imageFileInfo, EProcessMode.E_PROCESS_MODE_COLOR) : SetAdjustmentParametersFileIO.getTagKindDNG(imageFileInfo, EProcessMode.E_PROCESS_MODE_MONO);

                        // このdngがまん中トリミングか?
                        imageFileInfo.getTagValue(MainProcess.getInstance().getTagIDDefaultCropSize(imageFileInfo), ref DefaultCropSize);
                        // For DNG the base size is the default crop size tag rather than the
                        // header dimensions.
                        nBffccisW = (int)DefaultCropSize[0];
                        nBffccisH = (int)DefaultCropSize[1];
                    }
                    else
                    {
                        nBffccisW = ( int )( imageFileInfo.FileHeader.imageRows );
                        nBffccisH = ( int )( imageFileInfo.FileHeader.imageColumns );
                    }

                    // BF-CISの情報取得
                    ushort nTrimmingLeft = 0;
                    ushort nTrimmingTop  = 0;
                    ushort nTrimmingRight = 0;
                    ushort nTrimmingBottom = 0;
                    // Crop edges and the aspect ratio are read back from the file only for the
                    // main window in X3F mode; in every other case the incoming eAspectRatio is
                    // used as is.
                    if (bIsMainWindow && filterMode == EmFilterMode.X3F_MODE)
                    {
                        imageFileInfo.getTagValue(FileIOManager.EmTagID.TAG_V4HEAD_START_POSITION_X, ref nTrimmingLeft);
                        imageFileInfo.getTagValue(FileIOManager.EmTagID.TAG_V4HEAD_START_POSITION_Y, ref nTrimmingTop);
                        imageFileInfo.getTagValue(FileIOManager.EmTagID.TAG_V4HEAD_END_POSITION_X, ref nTrimmingRight);
                        imageFileInfo.getTagValue(FileIOManager.EmTagID.TAG_V4HEAD_END_POSITION_Y, ref nTrimmingBottom);

                        AdjustParam.usTrimmingTop = nTrimmingTop;
                        AdjustParam.usTrimmingLeft = nTrimmingLeft;
                        AdjustParam.usTrimmingRight = nTrimmingRight;
                        AdjustParam.usTrimmingBottom = nTrimmingBottom;

                        // FOVi and DNG take the ratio straight from the TAG_ASPECTRATIO value cast
                        // to the enum; other types derive it from the four edges and the data
                        // format.
                        if (imageFileInfo.FileType == EmFileType.FOVi || imageFileInfo.FileType == EmFileType.DNG)
                        {
                            // ファイル内にアスペクト比情報が入っているため、必ずこれを使用する！！
                            ushort AspectRatio = 0;
                            imageFileInfo.getTagValue(EmTagID.TAG_ASPECTRATIO, ref AspectRatio);
                            AdjustParam.eAspectRatio = (E_ASPECT_RATIO_SETTING)AspectRatio;
                         }
                        else
                        {
                            // ファイルにアスペクト比情報がない場合のみトリミング情報から算出
                            AdjustParam.eAspectRatio = LanveNorUtility.GetAspectRatioSetting(AdjustParam.usTrimmingLeft, AdjustParam.usTrimmingTop, AdjustParam.usTrimmingRight, AdjustParam.usTrimmingBottom, imageFileInfo.DataFormat);
                        }
                    }

                        // This check sits outside the main-window block, so any FOVi file ends
                        // with 16:9 whatever the tag or the incoming setting held.
                        if ( imageFileInfo.FileType == EmFileType.FOVi )
                        {
                        AdjustParam.eAspectRatio = E_ASPECT_RATIO_SETTING . E_ASPECT_RATIO_16_9 ;
                        }
                    //BF-CISを取得
                    nTrimmingLeft  = 0;
                    nTrimmingTop   = 0;
                    nTrimmingRight = 0;
                    nTrimmingBottom = 0;
                    ushort[] BfCisInfo = new ushort[4];
                    // The first element of the BFCIS_INFO tag selects which crop table is used
                    // below.
                    imageFileInfo.getTagValue(EmTagID.BFCIS_INFO, ref BfCisInfo);
                    // BF-CISであれば固定テーブルからBF-CISのトリミング位置を取得
                    if ( BfCisInfo[0] == 8 )
                    {
                        LanveNorUtility.getCropPosFromAspectRateTable(Const.BAYER_BF_IMAGE_NOMAL_DATAS, nBffccisW , nBffccisH , AdjustParam.eAspectRatio, ref nTrimmingLeft, ref nTrimmingTop, ref nTrimmingRight, ref nTrimmingBottom);
                    }
                    // クロップズームであればファイル種別のクロップズーム用テーブルからトリミング位置を取得
                    else if ( BfCisInfo[0] == 7 )
                    {
                        LanveNorUtility.getCropPosFromAspectRateTable(FileIOUtility.getCropZoomNomalSizeDataTables(imageFileInfo.FileType), nBffccisW , nBffccisH , AdjustParam.eAspectRatio, ref nTrimmingLeft, ref nTrimmingTop, ref nTrimmingRight, ref nTrimmingBottom);
                    }
                    // それ以外はファイル種別のテーブルからトリミング位置を取得
                    else
                    {
                        // The generic path computes the edges from the base size and ratio. It
                        // then passes them by ref to checkDngVer, which can change them.
                        LanveNorUtility.getCropPosFromAspectRate(nBffccisW , nBffccisH , AdjustParam.eAspectRatio, ref nTrimmingLeft, ref nTrimmingTop, ref nTrimmingRight, ref nTrimmingBottom);
                        FileIOUtility.checkDngVer(imageFileInfo, AdjustParam.eAspectRatio, nBffccisW , nBffccisH , ref nTrimmingLeft, ref nTrimmingTop, ref nTrimmingRight, ref nTrimmingBottom);
                    }
                    // The size is right minus left and bottom minus top; for example, left 100 and
                    // right 4100 give a width of 4000. The subtraction is done in int and then
                    // cast back to ushort.
                    AdjustParam.usWidth       = ( ushort )( nTrimmingRight - nTrimmingLeft );
                    AdjustParam.usHeight      = ( ushort )( nTrimmingBottom - nTrimmingTop );
                    AdjustParam.usTrimmingTop     = nTrimmingTop;
                    AdjustParam.usTrimmingLeft    = nTrimmingLeft;
                    AdjustParam.usTrimmingRight   = nTrimmingRight;
                    AdjustParam.usTrimmingBottom  = nTrimmingBottom;

                    // 90,270度回転の場合は縦横を逆
                    ushort usTemp = 0;
                    // The range test relies on the declared order of ERotate: any value between
                    // E_ROTATE_90CW and E_ROTATE_90CCW swaps width and height.
                    if (ERotate.E_ROTATE_90CCW >= AdjustParam.eRotate && ERotate.E_ROTATE_90CW <= AdjustParam.eRotate)
                    {
                        usTemp = AdjustParam.usWidth;
                        AdjustParam.usWidth  = AdjustParam.usHeight;
                        AdjustParam.usHeight = usTemp;
                    }

                    // DNG分割比率を反映
                    AdjustParam.usWidth = (ushort)Math.Round(AdjustParam.usWidth * fRatio);
                    // fRatio scales the final, already rotated size; for example, 4000 at 0.5
                    // gives 2000. Math.Round uses its default rounding, so exact halves go to the
                    // even integer.
                    AdjustParam.usHeight = (ushort)Math.Round(AdjustParam.usHeight * fRatio);
                }
            #endregion
            }
            //20130308 raccoon v1.10対応 アスペクト比固定ここまで
        }
    }
}
