/*
 * Holds the state behind a guide or review preview and builds the small navigation images shown
 * beside it. It keeps the warning flag, shadow and highlight levels, histogram mode, loupe
 * rectangles, picker position and colour, and the original and preview images.
 * openGuideInfoFromPreference loads four of these values from the static preference stores, and
 * closeGuideInfoToPreference writes the same four back. Navigation images come from one of two
 * paths: initNaviImage reads the file's embedded thumbnail, or createNaviImage scales an image it
 * is given. Both paths fill the same colour and monochrome slots. Dispose, which the finalizer
 * also reaches, releases every image the object holds.
 */
using System;
using LanveNor.Ui.Common;
using System.Drawing;
using LanveNor.Common;
using LanveNor.Manager.FileIOManager;
using System.Windows.Forms;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor;



namespace LanveNor.Ui.Guide
{
    /// <summary>
    /// Images assigned to this object belong to it from then on, because Dispose releases the
    /// navigation, original and preview images it still references.
    /// </summary>
    public class GuideParamBase
    {

        #region メンバ変数
        /// <summary>
        /// The warning flag and the two levels keep these defaults (off, 0 and 255) until
        /// openGuideInfoFromPreference replaces them with stored settings.
        /// </summary>
        private bool m_bWarning = false;

        private int m_iBlueLevel = 0;

        private int m_iRedLevel = 255;

        private int m_iViewColor = 0;

        /// <summary>
        /// Picker sample point and the colour read at it; both stay empty until a caller sets them
        /// through Position and PositionColor.
        /// </summary>
        private Point m_Position = Point.Empty;
        private Color m_PositionColor = Color.Empty;

        /// <summary>
        /// Starts at the enum's zero value and is kept in step with GuidePreference.eHistCmbIdx by
        /// the open/close preference methods.
        /// </summary>
        private HistCmbIdxEnum m_eHistCmbIdx;

        /// <summary>
        /// Both image fields are disposed in Dispose, so a caller that still needs an image after
        /// disposal must keep its own copy.
        /// </summary>
        private Image m_resImage = null;
        private Image m_orgImage = null;

        // プレビュー画面ハンドル
        private ReviewWindow m_Form = null;

        //ローカル拡大モード
        private bool m_bLoupeLockMode = false;

        //拡大ルーペ枠表示状態
        private bool m_bLoupeMode = false;

        //拡大ルーペ位置縦横サイズ
        private System.Drawing.Rectangle m_rectCrop = Rectangle.Empty;

        /// <summary>
        /// The view size and the crop rectangle change only together, in setSizeBaseImage; RectCrop
        /// and SizeBaseImage just read them back.
        /// </summary>
        private System.Drawing.Size m_sizeBaseImage = Size.Empty;


        //拡大ルーペのロック枠位置
        private Rectangle m_rectLoupeLock = Rectangle.Empty;


        //ナビゲーション画像の長辺サイズ
        private const int iNaviLongSide = 216;

        //撮影画像ファイル情報
        private ImageFileInfo m_FileInfo = null;

        //スポイトモード
        private E_SELF_ADJ m_ePickerMode = E_SELF_ADJ.E_SELF_ADJ_NONE;
        #endregion

        /// <summary>
        /// Sets the colour preview on and both loupe-lock statuses to normal, so the current status
        /// and its backup start out equal; the other auto-properties keep their type defaults.
        /// </summary>
        public GuideParamBase()
        {
            disposed = false;
            bColorPrev = true;
            eLoupeLockStatusBackUp = E_LOUPELOCK_STATUS.E_LOUPELOCK_NORMAL;
            eLoupeLockStatus = E_LOUPELOCK_STATUS.E_LOUPELOCK_NORMAL;
        }

        #region プロパティ

        /// <summary>
        /// オリジナル画像(Guideのイメージのため、Resizeは掛けない)
        /// </summary>
        public virtual Image orgImage
        {
            get { return m_orgImage; }
            set
            {
                // The setter goes through createHistImage, which stores the new reference even
                // when it is null or has a zero size. The previous image is dropped without being
                // disposed.
                createHistImage(value);
            }
        }

        /// <summary>
        /// プレビュー表示画像
        /// </summary>
        public Image resImage
        {
            get { return m_resImage; }
            set { m_resImage = value; }
        }

        /// <summary>
        /// 影部(青)ヒストグラムの青レベル
        /// </summary>
        public int iBlueLevel
        {
            get { return m_iBlueLevel; }
            set { m_iBlueLevel = value; }
        }

        /// <summary>
        /// 飛び部(赤)ヒストグラムのレベル
        /// </summary>
        public int iRedLevel
        {
            get { return m_iRedLevel; }
            set { m_iRedLevel = value; }
        }

        /// <summary>
        /// ビューの色(黒、白、G、B)
        /// </summary>
        public int iViewColor
        {
            get { return m_iViewColor; }
            set { m_iViewColor = value; }
        }

        /// <summary>
        /// 警告表示フラグ
        /// </summary>
        public virtual bool bWarning
        {
            get { return m_bWarning; }
            set { m_bWarning = value; }
        }

        /// <summary>
        /// ヒストグラムMODE
        /// </summary>
        public HistCmbIdxEnum eHistgramMode
        {
            // Stored in m_eHistCmbIdx, the same field the preference load and save methods copy to
            // and from GuidePreference.
            get { return m_eHistCmbIdx; }
            set { m_eHistCmbIdx = value; }
        }

        /// <summary>
        /// 親Form
        /// </summary>
        public ReviewWindow clForm
        {
            get { return m_Form; }
            set { m_Form = value; }
        }

        /// <summary>
        /// This is the only place the private crop and base-size fields are written, and the two
        /// are always stored as a pair.
        /// </summary>
        public virtual void setSizeBaseImage(Rectangle rect, Size viewSize)
        {
            m_sizeBaseImage = viewSize;

            m_rectCrop = rect;
        }
        /// <summary>
        ///  RectCrop
        /// </summary>
        public System.Drawing.Rectangle RectCrop
        {
            get { return m_rectCrop; }
        }
        public System.Drawing.Size SizeBaseImage
        {
            get { return m_sizeBaseImage; }
        }

        public virtual ImageFileInfo FileInfo
        {
            get { return m_FileInfo; }
            set { m_FileInfo = value; }
        }

        /// <summary>
        /// プレビュー画面：LocalLoupeボタンが押されたか
        /// </summary>
        public virtual bool bLoupeLockMode
        {
            get { return m_bLoupeLockMode; }
            set { m_bLoupeLockMode = value; }
        }

        /// <summary>
        /// 拡大ルーペ枠表示状態取得／設定（枠の中央に表示）
        /// True :表示
        /// False:消去
        /// </summary>
        public virtual bool bLoupeMode
        {
            get { return m_bLoupeMode; }
            set { m_bLoupeMode = value; }
        }

        /// <summary>
        /// スポイトモード
        /// </summary>
        public virtual E_SELF_ADJ ePickerMode
        {
            get { return m_ePickerMode; }
            set { m_ePickerMode = value; }
        }

        /// <summary>
        /// プレビュー画像のLoupeLockのRectangle
        /// </summary>
        public virtual System.Drawing.Rectangle rcLoupeLock
        {
            // rcLoupeLock uses the m_rectLoupeLock field, while rectLoupeLock below is a separate
            // auto-property. Setting one leaves the other unchanged.
            get { return m_rectLoupeLock; }
            set { m_rectLoupeLock = value; }
        }

        /// <summary>
        /// 取得スポイト位置色(Pixcel)
        /// </summary>
        public virtual Color PositionColor
        {
            get { return m_PositionColor; }
            set { m_PositionColor = value; }
        }

        /// <summary>
        /// 取得スポイト位置(Pixcel)
        /// </summary>
        public virtual Point Position
        {
            get { return m_Position; }
            set { m_Position = value; }
        }

        /// <summary>
        /// Loupe枠位置状態
        /// </summary>
        public System.Drawing.Rectangle rectLoupeLock { get; set; }

        /// <summary>
        /// プレビュー時、色を使用するか
        /// true: use color
        /// false: use monochrome
        /// </summary>
        public bool bColorPrev { get; set; }

        /// <summary>
        /// LocalLoupeボタンが押されたか
        /// </summary>
        public E_LOUPELOCK_STATUS eLoupeLockStatus { get; set; }

        /// <summary>
        /// LocalLoupeボタンが押されたか
        /// </summary>
        public E_LOUPELOCK_STATUS eLoupeLockStatusBackUp { get; set; }

        /// <summary>
        /// 撮影サイズ
        /// </summary>
        public System.Drawing.Size sizeImageShoot { get; set; }

        /// <summary>
        /// Backed by m_pOutputImage, declared at the end of the class with IntPtr.Zero as its
        /// default; Dispose leaves this pointer untouched.
        /// </summary>
        public IntPtr pOutputImagePtr
        {
            get { return m_pOutputImage; }
            set { m_pOutputImage = value; }
        }

        /// <summary>
        /// on_c修正の画像をさすキャッシュのパス
        /// </summary>
        public string strWarningCachePath { get; set; }

        /// <summary>
        /// off_cモードの時の画像をさすキャッシュのパス
        /// </summary>
        public string strNormalgCachePath { get; set; }



        #endregion

        #region メソッド

        /// <summary>
        /// レビュー画面用パラメータを設定画面の設定データから取得する
        /// </summary>
        public void openGuideInfoFromPreference()
        {

            //警告表示状態
            m_bWarning = RevWindowPreference.bDispWarn;
            //影部設定値
            m_iBlueLevel = RevWindowPreference.iShadow;
            //飛び部設定値
            m_iRedLevel = RevWindowPreference.iHighLight;
            //Guide状態
            m_eHistCmbIdx = GuidePreference.eHistCmbIdx;
        }

        /// <summary>
        /// レビュー画面用パラメータを設定画面の設定データに格納する
        /// </summary>
        public void closeGuideInfoToPreference()
        {
            //警告表示状態
            RevWindowPreference.bDispWarn = m_bWarning;
            //影部設定値
            RevWindowPreference.iShadow = m_iBlueLevel;
            //飛び部設定値
            RevWindowPreference.iHighLight = m_iRedLevel;
            //Guide状態
            GuidePreference.eHistCmbIdx = m_eHistCmbIdx;
        }



        /// <summary>
        /// ヒストグラム  
        /// </summary>
        /// <param name="img">画像</param>
        public void createHistImage(Image img)
        {
            // Any exception is logged and swallowed, and m_orgImage may already hold the new
            // reference by then.
            try
            {

                if (m_orgImage != null)
                {
                    m_orgImage = null;
                }
                // The new image is stored before it is validated, so a null or empty image still
                // replaces the previous one.
                m_orgImage = img;

                if (img == null)
                {
                    return;
                }
                // Images with no width or height stop here, after being stored but before the size
                // check below.
                if (img.Size.Width <= 0 || img.Size.Height <= 0)
                {
                    return;
                }

                {
                    // Assumes three bytes per pixel; for example, a 1000×800 image gives
                    // 2,400,000, and that figure is compared against the surface threshold.
                    ushort usDepth = 3;
                    if (img.Width * img.Height * usDepth < ClassImageProcessingConst.NEED_TO_USE_SURFACE_SIZE)
                    {
                        // Both branches only write a log line, and neither assigns m_resImage.
                        LanveNorUtility.Log("m_resImage = (Bitmap)img.Clone()", false);
                    }
                    else
                    {
                        LanveNorUtility.Log("m_resImage NULLLLLLL", false);
                    }
                }


            }
            catch (Exception e2)
            {
                LanveNorUtility.Log("[GuideParam]: exception  error" + e2.Message, false);
            }
        }

        /// <summary>
        /// ナビー用7パット調整パラメータ
        /// </summary>
        public ClassAdjustmentParameters clsAdjustParam { get; set; }

        /// <summary>
        /// ナビー用ColorModeサイズ画像
        /// </summary>
        public Image imageNaviColor { get; set; }

        /// <summary>
        /// ナビー用モノクロサイズ画像
        /// </summary>
        public Image imageNaviMono { get; set; }

        /// <summary>
        /// ナビー用画像を作成する
        /// ・ナビー用画像の長辺が216pixelとなるような生成倍率を求める
        /// ・上記の生成倍率*ローカル拡大倍率を求め、表示サイズを決定する
        /// </summary>
        /// <param name="fRate2"></param>
        /// <param name="imageBase"></param>
        public void createNaviImage(float fRate2, Image imageBase, ClassAdjustmentParameters param, System.Drawing.Size sizeBase)
        {
            //拡大基礎画像の長辺
            int iLongSide = System.Math.Max(sizeBase.Height, sizeBase.Width);
            //長辺が216pixelとなるようする生成倍率
            float fAdjust = (float)iNaviLongSide / (float)iLongSide;
            //生成倍率
            float fProductionRatio = fAdjust / fRate2; //拡大倍率から生成倍率を求める

            //生成画像の出力サイズ
            System.Drawing.Size outSize = new Size(
                                            (int)System.Math.Round(imageBase.Width * fProductionRatio)
                                            , (int)System.Math.Round(imageBase.Height * fProductionRatio));
            // Keeps the image currently in the target slot so it can be disposed after the new one
            // replaces it.
            Image imageNavi = null;

            //カラー／モノクロで処理を分ける
            if (param.eProcessMode == EProcessMode.E_PROCESS_MODE_COLOR)
            {
                if (imageNaviColor != null) { imageNavi = imageNaviColor; }
                imageNaviColor = copyImageToNaviImage(outSize, imageBase);
            }
            else
            {
                if (imageNaviMono != null) { imageNavi = imageNaviMono; }
                imageNaviMono = copyImageToNaviImage(outSize, imageBase);

            }

            // The old image is disposed only after the slot holds its replacement, so the slot
            // never points at a disposed image. Example of the scaling above: sizeBase 4000×3000
            // with fRate2 = 2 gives fAdjust 216/4000 = 0.054 and a production ratio of 0.027, so a
            // 2000×1000 imageBase becomes 54×27. fRate2 and both sizeBase sides must be nonzero,
            // or the ratio is not finite.
            if (imageNavi != null) { imageNavi.Dispose(); imageNavi = null; }


        }

        private Image copyImageToNaviImage(Size outSize, Image imageInput)
        {
            // The abort callback always returns false, so thumbnail creation is never cancelled.
            // The result is a new image that the caller owns.
            return imageInput.GetThumbnailImage(outSize.Width, outSize.Height, new Image.GetThumbnailImageAbort(delegate() { return false; }), IntPtr.Zero);
        }

        #endregion

        #region ナビー用画像作成
        /// <summary>
        /// ファイル情報からナビー用の画像を作成する
        /// </summary>
        /// <param name="clFileInfo"></param>
        public void initNaviImage(ImageFileInfo clFileInfo)
        {
            //Jpeg:サムネイルから画像を作る
            setNaviImage(EProcessMode.E_PROCESS_MODE_COLOR, clFileInfo);
            // setNaviImage fills only empty slots, so calling this again keeps existing images. A
            // slot left null by a failed read is retried on the next call.
            setNaviImage(EProcessMode.E_PROCESS_MODE_MONO, clFileInfo);
        }



        /// <summary>
        /// ナビー用の画像を作成する
        /// </summary>
        /// <param name="eProcMode">作成画像</param>
        /// <param name="clFileInfo">作成に必要な情報</param>
        private void setNaviImage(EProcessMode eProcMode, ImageFileInfo clFileInfo)
        {
            if (eProcMode == EProcessMode.E_PROCESS_MODE_COLOR)
            {
                if (imageNaviColor == null)
                {
                    imageNaviColor = createNaviImageFromFile(clFileInfo, eProcMode);
                }
            }
            else
            {
                if (imageNaviMono == null)
                {
                    imageNaviMono = createNaviImageFromFile(clFileInfo, eProcMode);
                }
            }

        }

        /// <summary>
        /// ファイルから指定色のナビー用画像を生成する
        /// </summary>
        /// <param name="clFileInfo"></param>
        /// <param name="eProcMode"></param>
        /// <returns></returns>
        private Image createNaviImageFromFile(ImageFileInfo clFileInfo, EProcessMode eProcMode)
        {
            // Stays null when the file type does not qualify or no thumbnail is read, and the
            // caller then leaves the slot empty.
            Image img = null;

            //JPEG、NORMALJPEG以外はナビ用画像を作らない
            if (EmFileType.JPEG == clFileInfo.FileType ||
                EmFileType.JPEG == clFileInfo.FileType ||
                EmFileType.JPEG == clFileInfo.FileType ||
                EmFileType.JPEG == clFileInfo.FileType)
            {


                FileIOManager clFileIOManager = new FileIOManager();
                // Stays NON unless the version or type condition below holds, in which case the
                // colour follows the requested mode.
                EmColor eColor = EmColor.NON;
                // Files at version 196608 or above, and the listed JPEG types, read a colour or
                // monochrome thumbnail by mode. A plain FTYPE_DORTANEX_JPG below that version reads
                // the default thumbnail for both modes.
                if (196608u <= clFileInfo.version ||
                    EmFileType.JPEG == clFileInfo.FileType ||
                    EmFileType.JPEG == clFileInfo.FileType ||
                    EmFileType.JPEG == clFileInfo.FileType)
                {
                    if (eProcMode == EProcessMode.E_PROCESS_MODE_COLOR)
                    {
                        eColor = EmColor.COLOR;
                    }
                    else
                    {
                        eColor = EmColor.MONOCHROME;
                    }
                }

                //サムネイルの取得
                clFileIOManager.readThumbnail(clFileInfo.FileName, eColor, ref img, clFileInfo);
                //サムネイルが取得できたか？
                if (img != null)
                {
                    //ナビー用のサイズに変換する
                    img = resizeThumb2NaviImage(clFileInfo, img);//ナビー用の画像が取得できた


                }
            }

            return img;
        }


        /// <summary>
        /// ナビー用の大きさ(216)にサムネイルをリサイズして、Exifで回転させる
        /// </summary>
        /// <param name="info"></param>
        /// <param name="img"></param>
        /// <returns></returns>
        private Image resizeThumb2NaviImage(ImageFileInfo info, Image img)
        {
            // The orientation tag is read twice, once into this uint (used by the JPEG branch) and
            // once into the ushort below (used by the DNG branch). Each keeps 0 if its read fails,
            // and 0 means no rotation.
            uint iRotate = 0;
            //PX引き上げ回転
            ushort iOrientation = 0;
            //ナビー用のサイズに画像を拡大縮小する
            Image newImg = null;
            int iLongSide = Math.Max(img.Width, img.Height);
            // Example: a 160×120 thumbnail has long side 160, so fAdjust is 1.35 and the new
            // bitmap is 216×162. A thumbnail whose long side is already 216 is returned as the
            // same object.
            if (iLongSide != iNaviLongSide)
            {
                float fAdjust = (float)iNaviLongSide / iLongSide;

                newImg = new Bitmap((int)Math.Round(img.Width * fAdjust), (int)Math.Round(img.Height * fAdjust), System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                //元画像をナビー用のサイズに変更する
                Graphics g = Graphics.FromImage(newImg);
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                g.DrawImage(img, 0, 0, newImg.Width, newImg.Height);
                g.Dispose();
                // The input thumbnail is disposed here, so after resizing only the returned image
                // is valid.
                img.Dispose();
                img = null;
            }
            else
            {
                newImg = img;
            }

            //PX引き上げ回転
            info.getTagValue(EmTagID.TAG_ORIENTATION, ref iOrientation);

            //回転補正を行う
            if (info.FileType == EmFileType.JPEG || info.FileType == EmFileType.JPEG)
            {
                // For JPEG the tag value is treated as degrees; only 90, 180 and 270 rotate, and
                // any other value leaves the image as it is. Rotating by 90 or 270 swaps the
                // sides, for example 216×162 becomes 162×216.
                if (info.getTagValue(EmTagID.TAG_ORIENTATION, ref iRotate) == EmReturn.OK)
                {
                    switch (iRotate)
                    {
                        case 90:
                            newImg.RotateFlip(RotateFlipType.Rotate90FlipNone);
                            break;
                        case 180:
                            newImg.RotateFlip(RotateFlipType.Rotate180FlipNone);
                            break;
                        case 270:
                            newImg.RotateFlip(RotateFlipType.Rotate270FlipNone);
                            break;
                        default:
                            break;
                    }
                }
            }
            else if (info.FileType == EmFileType.DNG ||
                     info.FileType == EmFileType.JPEG || info.FileType == EmFileType.JPEG)
            {
                //PX引き上げ回転(なしの場合は、回転しない)
                switch (iOrientation)
                {
                    case 1:
                        break;
                    case 6:
                        newImg.RotateFlip(RotateFlipType.Rotate90FlipNone);
                        break;
                    case 3:
                        newImg.RotateFlip(RotateFlipType.Rotate180FlipNone);
                        break;
                    case 8:
                        newImg.RotateFlip(RotateFlipType.Rotate270FlipNone);
                        break;
                    case 2:
                        newImg.RotateFlip(RotateFlipType.RotateNoneFlipX);
                        break;
                    case 7:
                        newImg.RotateFlip(RotateFlipType.Rotate90FlipX);
                        break;
                    case 4:
                        newImg.RotateFlip(RotateFlipType.Rotate180FlipX);
                        break;
                    case 5:
                        newImg.RotateFlip(RotateFlipType.Rotate270FlipX);
                        break;
                    default:
                        break;
                }
            }

            return newImg;
        }

        #endregion

        /// <summary>
        /// ワーニング機能用処理
        /// Guide画面で、切り抜きをした場合に再度使用される
        /// このメソッドでは、ワーニング処理が走らないように、orgImagePrchを事前に取得
        /// </summary>
        /// <param name="newOrgImage">新しいオリジナル画像</param>
        public void setOrgImageWithOutChangeHisto(Image newOrgImage)
        {
            // Bypasses createHistImage, so none of its checks or logging run. The previous
            // original image is dropped without being disposed.
            m_orgImage = newOrgImage;
        }



        #region "IDisposable"
        public void Dispose()
        {
            // Passing true and then suppressing finalization means the finalizer will not run
            // again after an explicit Dispose.
            Dispose(true);
            GC.SuppressFinalize(this);
        } //public void Dispose()
        //このクラスのリソースの解放を行います.
        private bool disposed;
        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                // The flag is set before any release, so repeated calls, or a later finalizer,
                // release nothing twice.
                disposed = true;

                if (imageNaviColor != null) { imageNaviColor.Dispose(); imageNaviColor = null; }
                if (imageNaviMono != null) { imageNaviMono.Dispose(); imageNaviMono = null; }

                if (m_orgImage != null)
                {
                    m_orgImage.Dispose();
                    m_orgImage = null;
                }
                if (m_resImage != null)
                {
                    m_resImage.Dispose();
                    m_resImage = null;
                }
            }
        } // private void Dispose(bool disposing)
        /// <summary>
        /// Runs only when Dispose was never called, because Dispose suppresses finalization; it
        /// goes through the same guarded release.
        /// </summary>
        ~GuideParamBase()
        {
            Dispose(false);
        } // ~GuideParamBase()
        #endregion


        //メンバ変数 ---> 
        //出力画像のポインタ
        private IntPtr m_pOutputImage = IntPtr.Zero;
    } //public class GuideParamBase

} // namespace LanveNor.Ui.Guide
