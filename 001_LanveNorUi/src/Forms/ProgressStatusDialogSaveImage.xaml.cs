/*
 * Runs a save progress dialog that loads the current list item on a worker thread and starts an
 * image edit on it. When the edit completes, the callback moves to the main thread, turns the
 * native input buffer into bitmaps, runs the adjustment callback and passes both bitmaps to
 * nativeSaveDevelopImage. Cancellation is split between the UI thread and the worker: both take
 * cancelLock around bInitializeOK and bCancelRequested, so whichever side runs second calls
 * cancelImageEdit and quit. request_Image and getEditImage switch the shown item, reopening the
 * file only when its path differs.
 */
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Threading;
using LanveNor.Common;
using LanveNor.Core;
using LanveNor.Manager.FileIOManager;

using LanveNor.Main;
using LanveNor.Ui.View;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.Control;
using LanveNor.OtherWindow;
using CoreGraphics;

namespace LanveNor.Ui.Forms
{
    public partial class ProgressStatusDialogSaveImage : ProgressStatusDialogBaseController
    {
        public event EventHandler Finish;

        /// <summary>
        /// Items to process; m_nItemListIdx selects the current one, and every access below checks
        /// the index against Count first.
        /// </summary>
        private List<CtmListViewItem> itemList;
        private string outPath;
        private string filename;
        private string extension;
        private Ifd ifd;
        private EmFilterMode filterMode;
        private bool x3fChecked;
        private string customColorName;
        private string customMonoName;
        /// <summary>
        /// Section passed to doImageCreateForSave when the save image is built.
        /// </summary>
        private E_SPPA_SELECT_GROUP eSection;

        /// <summary>
        /// Becomes true, under cancelLock, only after Initialize's doImageEdit call has returned;
        /// dialogCancelOnMain reads it to decide whether it may cancel directly.
        /// </summary>
        private bool bInitializeOK;
        /// <summary>
        /// Set by dialogCancelOnMain and read by Initialize, so a cancel pressed while the worker
        /// is still loading is not lost.
        /// </summary>
        private bool bCancelRequested;
        /// <summary>
        /// Guards the flag pair so each thread's set-then-read is atomic; without it both threads
        /// could read the other's flag as unset and nobody would cancel.
        /// </summary>
        private readonly object cancelLock = new object();

        public ProgressStatusDialogSaveImage() //コンパイルのため
        {

        }

        /// <summary>
        /// Stores the save settings for later save calls; the worker thread is not started here but
        /// from OnHandlerChangedLayout once the handler exists.
        /// </summary>
        public ProgressStatusDialogSaveImage(List<CtmListViewItem> itemList, string outPath, string filename, string extension, Ifd ifd,
            EmFilterMode filterMode, bool x3fChecked, string customColorName, string customMonoName, E_SPPA_SELECT_GROUP eSection, ClassAdjustmentParameters clAdjustParamReview = null)
        {
            this.AbsLayout = new CtmAbsoluteLayout();
			this.Content = AbsLayout;

            //-------------------------------------------
            //  自作パーツダイアログの見た目の設定
            //-------------------------------------------
            this.itemList = itemList;
            this.outPath = outPath;
            this.filename = filename;
            this.extension = extension;
            this.ifd = ifd;
            this.filterMode = filterMode;
            this.x3fChecked = x3fChecked;
            this.customColorName = customColorName;
            this.customMonoName = customMonoName;
            this.eSection = eSection;

            this.bInitializeOK = false;

            //  プログレス ステータスダイアログの初期化
            InitializeComponent();

            // サムネイルの初期化
            this.imgThumb.Scale = LanveNor.Ui.Forms.ProgressStatusDialogBaseController.SCALE_FIXED;
            this.imgThumb.ReferenceImageHeightMAX = LanveNor.Ui.Forms.ProgressStatusDialogBaseController.SCALE_FIXED;
            // Each property change on the thumbnail view re-runs setThumbnailEvt.
            this.imgThumb.Actions.PropertyChanged += delegate { this.setThumbnailEvt(); };

            HandlerChanged += OnHandlerChangedLayout;
        }

		private void OnHandlerChangedLayout(object sender, EventArgs evt)
		{
            this.setStandardControlColors(this.AbsLayout);
            this.AbsLayout.BackgroundColor = Conf.BACKGROUND_COLOR_APP();
            this.DialogTitleLabel.TextColor = Conf.FONT_COLOR_ENABLED();


            // マルチスレッド処理を開始して、修正済RAWデータの取得とメインウィンドウの編集データの取得を試みる
            Thread thread = new Thread(new ThreadStart(this.Initialize));
            // Initialize runs off the UI thread, so any control access there has to go through the
            // dispatcher, as its label update does.
            thread.Start();
        }

        private void Initialize()
        {
            Microsoft.Maui.Controls.Application.Current.Dispatcher.Dispatch(() =>
            {
                this.SetPanelSize();
                this.SetPanelSize();
                // The page label is 1-based: index 0 of 5 items shows "1 / 5".
                this.lblPage.Text = (this.m_nItemListIdx + 1) + " / " + this.itemList.Count;
            });
            // Loading and starting the edit both block this worker thread; ImageEditEndCallBack is
            // handed over as the completion callback.
            this.mainProc.loadFile(this.itemList[this.m_nItemListIdx].FilePath, new Manager.FileIOManager.ImageFileInfo());
            this.mainProc.doImageEdit(null, null, this.ImageEditEndCallBack, null, EmPostProcessControl.YES);
            // This flag is set only after doImageEdit returns. A cancel before that point is
            // carried out here instead of in dialogCancelOnMain.
            bool bCancelNow;
            lock (this.cancelLock)
            {
                this.bInitializeOK = true;
                bCancelNow = this.bCancelRequested;
            }
            // A cancel that arrived earlier was only recorded by dialogCancelOnMain, so it is
            // carried out here once the edit exists.
            if (bCancelNow)
            {
                this.mainProc.cancelImageEdit();
                this.mainProc.quit();
            }
        }

        public void AwakeFromNib()
        {
            CoreGraphics.CGColor color = Conf.BACKGROUND_COLOR_APP(); ;
            this.AbsLayout.Layer.BackgroundColor = color;
            this.DialogTitleLabel.TextColor = Conf.FONT_COLOR_ENABLED();
        }

        // ---
        // --- イベントのバインド  -----------------------------
        // ---
        public void dialogOk(Object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Cancels or records the cancel first, then closes the dialog regardless of which thread
        /// will perform the cancel.
        /// </summary>
        public void dialogCancel(Object sender, EventArgs e)
        {
            this.dialogCancelOnMain();
            this.Close();
        }
        private void dialogCancelOnMain()
        {
            // Until Initialize finishes, mainProc may not have loaded a file or started an edit,
            // so the cancel is left to Initialize.
            lock (this.cancelLock)
            {
                this.bCancelRequested = true;
                if (this.bInitializeOK == false)
                {
                    // Initialize has not finished; it will see bCancelRequested after doImageEdit
                    // and cancel there.
                    return;
                }
            }
            // Runs outside the lock, after this thread has seen that Initialize already finished
            // starting the edit.
            this.mainProc.cancelImageEdit();

            this.mainProc.quit();
        }

        protected void DisplayThumbnail(int nIdx)
        {
            // Indices outside 0..Count-1, such as -1 or Count, leave the thumbnail unchanged.
            if (nIdx >= 0 && nIdx < this.itemList.Count)
            {
                // サムネイルの表示設定をする
                this.imgThumb.Actions.clearImageCache();
                this.imgThumb.Actions.ImagePath = this.itemList[nIdx].FilePath;
            }
        }

        // ---
        // --- メソッド  ----------------------------
        // ---
        private void funcSaveImageLoadThread()
        {
            imageSaveMainStart();
        }

        /// <summary>
        /// Loads the current item, copies its adjustment parameters into the shared clipboard,
        /// builds the save image for eSection, then writes it with the stored path, name,
        /// extension, Ifd and filter settings.
        /// </summary>
        private void imageSaveMainStart()
        {
            MainProcess mainProc = new MainProcess("LanveNor.OtherWindow.ProgressStatusDialogSaveImage.funcSaveImageLoadThread");

            mainProc.ifd_for_save = this.ifd;

            this.mainProc.loadFile(this.itemList[this.m_nItemListIdx].FilePath);

            if (this.itemList[this.m_nItemListIdx] != null)
            {
                // classAdjustParamClipboard is global state, so this replaces whatever it held
                // before the save.
                Core.MainVariable.classAdjustParamClipboard.setValue(this.itemList[this.m_nItemListIdx].AdjustmentParameters);
            }


            nint p = this.mainProc.doImageCreateForSave(this.eSection);
            this.mainProc.doSaveImageFile(this.outPath, this.filename, this.extension, this.ifd, this.filterMode, this.x3fChecked, this.customColorName, this.customMonoName);

            }

        /// <summary>
        /// Follows the same load, clipboard, create and save sequence as imageSaveMainStart.
        /// </summary>
        private void imageSaveReviewStart()
        {
            MainProcess mainProc = new MainProcess("LanveNor.OtherWindow.ProgressStatusDialogSaveImage.imageSaveReviewStart");

            mainProc.ifd_for_save = this.ifd;

            this.mainProc.loadFile(this.itemList[this.m_nItemListIdx].FilePath);

            if (this.itemList[this.m_nItemListIdx] != null)
            {
                Core.MainVariable.classAdjustParamClipboard.setValue(this.itemList[this.m_nItemListIdx].AdjustmentParameters);
            }


            nint p = this.mainProc.doImageCreateForSave(this.eSection);
            this.mainProc.doSaveImageFile(this.outPath, this.filename, this.extension, this.ifd, this.filterMode, this.x3fChecked, this.customColorName, this.customMonoName);

        }

        /// <summary>
        /// Called when doImageEdit finishes; the whole body is dispatched to the main thread, so
        /// the guards below see the list and index as they are when it runs. An empty list, an
        /// index at or past Count, or a null item drops the result.
        /// </summary>
        public void ImageEditEndCallBack(nint cpInputImage, nint cpLensInfo, SKBitmap bmOutputImage,
            stRECT rcInputImagePixel, nint cpCamFile, int returnStatus, MainProcess.FuncImagePram param)
        {

            // 非同期処理. 必ずメインスレッドで行うこと
            Microsoft.Maui.Controls.Application.Current.Dispatcher.Dispatch(() =>
           {
               if (this.itemList==null)
               {
                   return;
               }
               if ( this.m_nItemListIdx>=this.itemList.Count)
               {
                   return;
               }
               if (this.itemList[this.m_nItemListIdx] == null)
               {
                   return;
               }
               // The input bitmap is built over the native pointer with the width and height from
               // rcInputImagePixel; both bitmaps are disposed when their using blocks end, right
               // after nativeSaveDevelopImage returns.
               using (SKBitmap inputBitmap = ImageUtils.GetBitmapFromPointer(cpInputImage, (int)rcInputImagePixel.nWidth, (int)rcInputImagePixel.nHeight, Conf.DISPLAY_DEPTH))
               {

                   // Output matches the input's width, height and color type so AdjustCallback can
                   // write it pixel for pixel.
                   using (SKBitmap outBitmap = new SKBitmap((int)rcInputImagePixel.nWidth, (int)rcInputImagePixel.nHeight, Conf.DISPLAY_DEPTH, SKAlphaType.Unpremul))
                   {

                       stAdjustParams adjParam = ImageUtils.GetInitialAdjParams();

                       // The return code is not checked here; it is passed on to
                       // nativeSaveDevelopImage together with both bitmaps.
                       int returnCode = DortanexColorLab.AdjustCallback(inputBitmap.GetPixels(), our_cbparam,
                           (byte)GetCombinePhotoMode(), ref adjParam, outBitmap.GetPixels());

                       this.mainProc.nativeSaveDevelopImage(returnCode, inputBitmap, outBitmap, cpLensInfo, cpCamFile);
                   }
               }
           });
        }

        /// <summary>
        /// Opens or refreshes the current item in the image viewer, updates the page label if
        /// asked, lets the viewer check the previously shown file, starts development and refreshes
        /// the thumbnail if asked.
        /// </summary>
        private void request_Image(bool bUpdateThumbnail, bool bUpdateLabel = false)
        {

            if (this.itemList == null)
            {
                return;
            }
            if (this.m_nItemListIdx >= this.itemList.Count)
            {
                return;
            }
            if (this.itemList[this.m_nItemListIdx] == null)
            {
                return;
            }

            // 同じ画像だったら再読み込みしない
            int nLastIdxOf = this.m_nLastImageIdx;
            // No reopen when the last index is the same or -1 and the paths match ignoring case;
            // e.g. last -1 with "A.X3F" open and item path "a.x3f" skips both the open and
            // updateImageInfo, and m_nLastImageIdx stays -1.
            if ((this.m_nLastImageIdx == this.m_nItemListIdx || this.m_nLastImageIdx == -1)
                 && string.Equals(this.m_ImageViewerProc.m_strLastFilePathOpen, this.itemList[this.m_nItemListIdx].FilePath, StringComparison.OrdinalIgnoreCase))
            {
                // 編集情報を更新
                if (this.m_nLastImageIdx == this.m_nItemListIdx)
                {
                    this.m_ImageViewerProc.updateImageInfo();
                }
            }
            else
            {
                this.m_ImageViewerProc.request_OpenFile(this.itemList[this.m_nItemListIdx].FilePath);
                this.m_nLastImageIdx = this.m_nItemListIdx;
            }

            if (bUpdateLabel)
            {
                // This label has no spaces around the slash, unlike the one set in Initialize.
                this.lblPage.Text = (this.m_nItemListIdx + 1) + "/" + this.itemList.Count;
            }
            // Uses the index saved before the reopen branch overwrote m_nLastImageIdx: moving from
            // 2 to 3 checks item 2, while -1 or an unchanged index checks nothing.
            if (!(nLastIdxOf == -1 || nLastIdxOf == this.m_nItemListIdx))
            {
                this.m_ImageViewerProc.checkDelete(this.itemList[nLastIdxOf].FilePath);
            }
            // 現像 ------------------------------
            this.m_ImageViewerProc.request_DevelopImage(false);

            if (bUpdateThumbnail)
            {
                // サムネイル更新
                this.DisplayThumbnail(this.m_nItemListIdx);
            }
        }
        /// <summary>
        /// Makes index the current item and refreshes the image, label and thumbnail.
        /// </summary>
        private void getEditImage(int index)
        {
            this.m_nItemListIdx = index;

            // 更新状態
            this.request_Image(true, true);
        }
    }
}
