/*
 * Shows a small progress dialog while the images of one print page are developed one after another
 * through MainProcess, placing each result bitmap in an image list the caller owns and adding a
 * PhotoInfo per file to the caller's info list. The constructor filters a copy of the page's items
 * and works out the start index. Load then starts the work on a background task, or waits for
 * MainProcess's FuncPrintImage_Load event when the request is reported busy. createOriginImageList
 * re-reads file info and requests the first image through getEditImage; each completion arrives in
 * imageEditEndCallBack, which stores the bitmap, advances the counters and requests the next
 * image, so images are developed one at a time in page order. Progress and the "n of m" label are
 * updated on the UI thread through Invoke, and a full bar after the last image starts a 500 ms
 * timer that closes the dialog.
 */
using System;
using System.Collections.Generic;

using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using LanveNor.Common;
using LanveNor.Common.Print;
using LanveNor.Main.MainProcess;
using LanveNor.Ui.Common;
using LanveNor.Ui.Utilities;
using LanveNor.Ui.View;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.PreferenceManager;
using Bitmap=System.Drawing.Bitmap;

namespace LanveNor.Ui.Forms
{
    public class ProgressStatusDialogPrint : ProgressStatusDialogBase
    {
        /// <summary>
        /// Process-wide MainProcess instance; it takes every develop request, finalizes edit images
        /// and raises the event that starts a queued load.
        /// </summary>
        private LanveNor.Main.MainProcess.MainProcess m_mainProcess;
        /// <summary>
        /// The page's items after the constructor's filtering; createOriginImageList works on this
        /// list.
        /// </summary>
        private List<CtmListViewItem> m_clvList;
        /// <summary>
        /// The caller's image list, held by reference, so every Insert or replacement made in
        /// imageEditEndCallBack is seen by the caller.
        /// </summary>
        private List<Image> m_listOriginImage;
        /// <summary>
        /// The caller's PhotoInfo list; getEditImage appends one entry per file it requests.
        /// </summary>
        private List<PhotoInfo> m_listOriginImageInfo;
        /// <summary>
        /// Number of images to develop on this page; when m_imageIndex reaches it the page is
        /// complete.
        /// </summary>
        private int m_imageCount;
        /// <summary>
        /// Number of images of this page already stored; compared with m_imageCount to chain the
        /// next request and to detect the end in the Paint handler.
        /// </summary>
        private int m_imageIndex;
        /// <summary>
        /// Same list object as m_clvList once createOriginImageList runs; m_startOffset indexes
        /// into it.
        /// </summary>
        private List<CtmListViewItem> m_printItemList;
        private Size m_outputImageSize;
        private Size m_InputImageSize;
        /// <summary>
        /// Captured by a field initializer, which runs on the constructing thread before any
        /// constructor body; that thread must already have a synchronization context, or
        /// FromCurrentSynchronizationContext throws InvalidOperationException.
        /// </summary>
        private TaskScheduler uiSyncContext = TaskScheduler.FromCurrentSynchronizationContext();
        private int m_iPrintCountPerPage;
        /// <summary>
        /// Non-zero when the constructor receives an input image or when the first FOVb result
        /// supplies one; while it is non-zero the lens and camera buffers are not freed after each
        /// image and finalizeEditImage is not called.
        /// </summary>
        public IntPtr m_inputImage = IntPtr.Zero;
        /// <summary>
        /// Lens, camera and unique-ID pointers captured together with m_inputImage from a FOVb
        /// result; getEditImage passes the lens and camera ones to each later request.
        /// </summary>
        public IntPtr m_lensinfo = IntPtr.Zero;
        public IntPtr m_caminfo = IntPtr.Zero;
        public IntPtr m_uniqueID = IntPtr.Zero;
        /// <summary>
        /// Passed unchanged as objData to every MainProcess.getEditImage call.
        /// </summary>
        public IntPtr m_objData = IntPtr.Zero;
        /// <summary>
        /// Index in m_printItemList of the image being requested; imageEditEndCallBack raises it by
        /// one after each stored image.
        /// </summary>
        private int m_startOffset = 0;
        public EmFilterMode m_filterMode = EmFilterMode.AUTO_MODE;
        private string m_sCustomColorName = "";
        private string m_sCustomBwName= "";
        private bool m_bIsMainWindow;
        /// <summary>
        /// Parameters supplied by the caller, or null; when present they give the window ID,
        /// binning, GPU, tone-curve and trimming values copied into each request.
        /// </summary>
        private ClassAdjustmentParameters m_clsAdjustParam = null;

        /// <summary>
        /// File name of the image most recently requested, attached to exceptions so the error
        /// dialog can name the file.
        /// </summary>
        private string m_strFileName = "";
        private E_SPPA_SELECT_GROUP m_eSection = E_SPPA_SELECT_GROUP.E_SPPA_LAST_STG;
        /// <summary>
        /// Indices in the unfiltered list of the items kept up to the end of the page, filled by
        /// MakeImageLoadedFlg.
        /// </summary>
        private List<int> OrgPicNoList = null;
        /// <summary>
        /// Both callbacks are held in fields so the same delegate instances are passed to every
        /// MainProcess.getEditImage call of the page.
        /// </summary>
        private funcPtrPercentage m_funcProgressBarCallBack;
        /// <summary>
        /// Value handed back to the engine by progressBarCallBack; it keeps its last value between
        /// calls.
        /// </summary>
        private int m_cancelValue = 0;

        /// <summary>
        /// Locks getEditImage so that a request chained from a completion on another thread waits
        /// until the current call has finished adding its PhotoInfo.
        /// </summary>
        private Object m_syncObject = new Object();
        private funcImageEditEndPtr m_funcImageEditEndCallBack;

        /// <summary>
        /// Pixel size of the source of the image most recently requested, written in getEditImage
        /// before the scale is applied.
        /// </summary>
        public Size InputImageSize
        {
            get { return m_InputImageSize; }
            set { m_InputImageSize = value; }
        }
        /// <U>[R]</U> プリント時 true,リサイズ時通常時 false を格納
        public bool bDoPrint { get; set; }
        /// <summary>
        /// True: results are inserted at m_startOffset. False: only X3F, FOVb and X3I items are
        /// developed and each result replaces the entry at its index in the unfiltered list.
        /// </summary>
        bool bImageRequestFlg = true;

        /// <summary>
        /// The filtering runs first because it can lower printCountPerPage through ref, and that
        /// lowered count is what gets stored.
        /// </summary>
        public ProgressStatusDialogPrint(List<CtmListViewItem> clvList, List<Image> listOriginImage, List<PhotoInfo> listOriginImageInfo, 
                                            Size OutputImageSize, int printCountPerPage, EmFilterMode filterMode, 
                                            string sCustomColorName, string sCustomBwName, 
                                            int StartOffset, bool bImageRequestFlgArg, E_SPPA_SELECT_GROUP eSection, bool bIsMainWindow,ClassAdjustmentParameters clsAdjustParam, IntPtr cpInputImage)
        {

            // Filtering works on a copy, so the caller's clvList is left unchanged.
            List<CtmListViewItem> clvListExtract = new List<CtmListViewItem>(clvList);
            MakeImageLoadedFlg(clvListExtract, clvList, ref printCountPerPage, StartOffset, bImageRequestFlgArg);
            m_clvList = clvListExtract;


            m_listOriginImage = listOriginImage;
            m_listOriginImageInfo = listOriginImageInfo;
            m_outputImageSize = OutputImageSize;
            m_inputImage = cpInputImage;
            m_iPrintCountPerPage = printCountPerPage;
            m_filterMode = filterMode;
            m_sCustomColorName = sCustomColorName;
            m_sCustomBwName = sCustomBwName;
            bImageRequestFlg = bImageRequestFlgArg;
            // With bImageRequestFlg false the page starts in the extracted list after the kept
            // items that lie before it.
            m_startOffset = bImageRequestFlgArg ? StartOffset : OrgPicNoList.Count - printCountPerPage;
            m_clsAdjustParam = clsAdjustParam;
            // getInstance returns the shared MainProcess; the dialog does not own or release it.
            m_mainProcess = LanveNor.Main.MainProcess.MainProcess.getInstance();
            // Stays null until getEditImage names the first file, so an error before that carries
            // no file name.
            m_strFileName = null;
            m_eSection = eSection;
            m_bIsMainWindow = bIsMainWindow;

            // With no control box the user cannot close the dialog; it closes through the timer,
            // the re-read failure path or the error dialog.
            this.ControlBox = false;
            InitializeComponent();
            initialzeMinMaxControl();
            // Each direct child control gets TabIndex 0 and is removed from the tab order, so none
            // takes keyboard focus with Tab.
            foreach (System.Windows.Forms.Control ctrl in this.Controls)
            {
                ctrl.TabIndex = 0;
                ctrl.TabStop = false;
            }
        }

        /// <summary>
        /// イメージ読み込み開始のフラグ制御.
        /// </summary>
        /// <returns></returns>
        private void MakeImageLoadedFlg(List<CtmListViewItem> clvListExtract,List<CtmListViewItem> clvList, ref int printCountPerPage, int StartOffset, bool bImageRequestFlg)
        {
            // OrgPicNoList is rebuilt from empty on every call.
            if (OrgPicNoList != null)
            {
                OrgPicNoList.Clear();
                OrgPicNoList = null;
            }
            OrgPicNoList = new List<int>();

            // With bImageRequestFlg true nothing is removed. With it false, every item for which
            // bX3FSettingReload returns true, meaning all but X3F, FOVb and X3I, is taken out of
            // the copy; List.Remove drops the first equal entry.
            foreach (CtmListViewItem clvItem in clvList)
            {
                if (!bImageRequestFlg)
                {
                    if (bX3FSettingReload(clvItem.imageFileInfoItem.imageFileInfo))
                    {
                        clvListExtract.Remove(clvItem);
                    }
                }
            }
            // The loop starts at 0, not at StartOffset. clvList must hold at least StartOffset +
            // printCountPerPage items or the indexer throws. Each skipped item on the page lowers
            // printCountPerPage by one. Example: offset 0, count 4 and items [X3F, JPEG, X3I,
            // JPEG] give OrgPicNoList {0, 2} and a count of 2.
            int endCount = StartOffset + printCountPerPage;
            
            for (int offset = 0; endCount > offset; offset++)
            {
                if (!bImageRequestFlg)
                {
                    if (bX3FSettingReload(clvList[offset].imageFileInfoItem.imageFileInfo))
                    {
                        // Skipped items before the page only get no index; just those on the page
                        // reduce the count of images to develop.
                        if (offset >= StartOffset)
                        {
                            printCountPerPage = printCountPerPage - 1;
                        }
                        continue;
                    }
                }
                // Kept items from before the page are also recorded, which is what lets the
                // constructor count them when it computes m_startOffset.
                OrgPicNoList.Add(offset);
            }
        }

        /// <summary>
        /// X3F,X3I再読み込み判定
        /// </summary>
        /// <returns></returns>
        private bool bX3FSettingReload(ImageFileInfo imageFileInfo)
        {
            // Returns true by default and false for X3F, the FOVb file type and X3I, so a true
            // result marks an item that is filtered out when image requests are off.
            bool bRet = true;
            //X3Fが存在している場合は、強制的に読み込んで、書き込みを行う.
            //編集後X3Fはここで読み込まない.
            if (LanveNor.Ui.Common.BusinessLogic.isX3F(imageFileInfo))
            {
                bRet = false;
            }
            if (imageFileInfo.FileType == EmFileType.FOVb
            ||  imageFileInfo.FileType == EmFileType.FOVb)
            {
                bRet = false;

            }

            //X3IはProfile変換せずに、再度ぶん回す.(ここでも読む)
            if (LanveNor.Ui.Common.BusinessLogic.isX3I(imageFileInfo))
            {
                bRet = false;

            }
            return bRet;
        }

        /// <U>[機能説明]</U><BR>
        /// ProgressStatusDialogPrint_Load.<BR> 
        /// <BR>
        /// <BR>
        /// <U>[説明]</U><BR>
        /// 処理開始時のメソッド.<BR>
        /// <BR>
        /// </summary>
        /// <param name="sender">
        /// </param>
        /// <param name="e">
        /// </param>
        ///-------------------------------------------------------------
        private void ProgressStatusDialogPrint_Load(object sender, EventArgs e)
        {
            // The label reads "1 of N" before any work starts, replacing the designer text "0/0".
            setPageValue(1, m_iPrintCountPerPage);
            // Unless the request is queued behind running work (BUSY), loading starts at once on a
            // background task. Otherwise it waits for FuncPrintImage_Load, which OnClosed
            // unsubscribes; MainProcess raises it when the running work ends for the request it
            // takes as the print dialog's wait (E_RP_EVENT_PRINT_RUN; E_RP_EVENT_PRINT is a print's developing).
            if (EReturnStatus.E_RTS_BUSY_ERROR !=
                m_mainProcess.getRequestProcessExecute(E_RPEventID.E_RP_EVENT_PRINT_RUN, null))
            {
                // funcPrintImage_Load reaches the controls through Invoke, so it can run off the
                // UI thread.
                Task t = Task.Factory.StartNew(() =>
                {
                    this.funcPrintImage_Load();
                });
                // The continuation runs on the UI thread whether or not the task faulted;
                // showLoadError only acts when it did.
                t.ContinueWith(showLoadError, uiSyncContext);
            }
            else
            {
                // The handler stays subscribed until OnClosed removes it, so a raise of the event
                // after the close no longer starts loading.
                m_mainProcess.FuncPrintImage_Load += new EventHandler(HandleFuncPrintImage_Load);
            }
        }

        /// <summary>
        /// Starts the same background load as the not-busy path in Load, on whatever thread
        /// MainProcess raises the event from.
        /// </summary>
        private void HandleFuncPrintImage_Load(object sender, EventArgs e)
        {
            Task t = Task.Factory.StartNew(() =>
            {
                this.funcPrintImage_Load();
            });
            t.ContinueWith(showLoadError, uiSyncContext);
        }

        /// <summary>
        /// Shows the error that ended a loading task, with the file it names, on the UI thread;
        /// the error box closes this dialog when it is dismissed.
        /// </summary>
        private void showLoadError(Task t)
        {
            // Exception is an AggregateException; its InnerException is the exception the task
            // threw. The file name is taken only when that is a LanveNorException, otherwise null
            // is passed.
            if (t.Exception != null)
            {
                ErrDialog.showErrDialog(LanveNorException.getErrMsgId(t.Exception.InnerException), (t.Exception.InnerException as LanveNorException)?.strFileName, this, t.Exception.InnerException);
            }
        }

        /// <U>[機能説明]</U><BR>
        /// funcPrintImage_Load.<BR>
        /// <BR>
        /// <U>[説明]</U><BR>
        /// 処理開始時のメソッド.<BR>
        /// <BR>
        /// <U>[引数]</U><BR>
        /// なし
        /// <U>[戻り値]</U><BR>
        /// なし
        /// <BR>
        ///-------------------------------------------------------------
        private void funcPrintImage_Load()
        {
            try
            {
                //2012/11/08 ページ切替時のプログレスバーのおかしさを修正 [S]
                Invoke(new setProgressValueDelegate(setProgressValue), 0);
                // Requests only the first image; the rest of the page is requested from
                // imageEditEndCallBack.
                createOriginImageList(m_clvList);
                //2012/11/08 ページ切替時のプログレスバーのおかしさを修正 [E]

            }
            catch (LanveNorException se)
            {
                // The file name is attached here, where it names the file that was being requested
                // when the failure occurred.
                se.strFileName = m_strFileName;
                throw se;
            }
            catch (Exception ex)
            {
                // SPAC3 プレビュー時の既定のエラーメッセージ追加対応
                LanveNorException.throwDortanexException(ex, m_strFileName);
            }
        }

        private void createOriginImageList(List<CtmListViewItem> ctmListViewItemCollection)
        {
            try
            {
                // The count was already reduced by the constructor's filtering, so the label and
                // m_imageCount count only the images that will be developed.
                int printCountPerPage = m_iPrintCountPerPage;
                Invoke(new setPageValueDelegate(setPageValue), 1, printCountPerPage);

                // From here m_printItemList and m_clvList are the same list object, and the file
                // info replaced below is what getEditImage reads.
                m_printItemList = ctmListViewItemCollection;
                foreach (CtmListViewItem ctmListItem in m_printItemList)
                {
                    ImageFileInfo imgFileInfo = null;
                    // imgFileInfo starts null; a non-null value after the call is a newly read
                    // file info that replaces the item's own.
                    EmReturn reReadRet = m_mainProcess.reReadFileInfoIfSkip(ctmListItem.imageFileInfoItem.imageFileInfo, ref imgFileInfo, false);
                    // A failed re-read shows a message, closes this dialog and returns before
                    // getEditImage, so no image on this page is developed.
                    if (reReadRet != EmReturn.OK)
                    {

                        // The dialog is shown and disposed on the loading task's thread before the
                        // close is marshalled to the UI thread.
                        MessageBoxDialogOK f = new MessageBoxDialogOK(StringTextEnums.E_STR_PRINT_VERSION_UP_TEXT07.ToString());
                        f.ShowDialog();
                        f.Dispose();
                        // Close must run on the UI thread, so it goes through Invoke.
                        Invoke(new MethodInvoker(this.Close));
                        return;
                    }
                    if (imgFileInfo != null)
                    {
                        ctmListItem.imageFileInfoItem.imageFileInfo = imgFileInfo;
                    }
                }

                // m_imageCount and m_imageIndex are set before the first request because the
                // completion callback reads both.
                m_imageCount = printCountPerPage;

                m_imageIndex = 0;
                m_funcProgressBarCallBack = new funcPtrPercentage(progressBarCallBack);
                m_funcImageEditEndCallBack = new funcImageEditEndPtr(imageEditEndCallBack);
                // The first request passes m_inputImage; each chained request from the callback
                // passes IntPtr.Zero instead.
                getEditImage(m_imageIndex, m_startOffset, m_inputImage);

            }
            catch (LanveNorException se)
            {
                // 20120925 FAL-9616 [S]
                throw se;
                // 20120925 FAL-9616 [S]
            }
            catch (Exception ex)
            {
                // Any non-LanveNorException is wrapped as E_ERRMSG_C_10 with the cause kept as
                // inner exception, so showLoadError can map it to a message.
                LanveNorException se
                    = new LanveNorException(E_ErrMsgID.E_ERRMSG_C_10,
                                                E_ErrMsgID.E_ERRMSG_C_10.ToString(),
                                                ex);
                throw se;
            }
        }

        /// <U>[機能説明]</U><BR>
        /// プログレスバー表示用メソッド.<BR>
        /// <BR>
        ///-------------------------------------------------------------
        /// <U>[説明]</U><BR>
        /// getEditImageメソッドへ渡されるデリゲート型のメソッド.<BR>
        ///-------------------------------------------------------------
        /// <U>[引数]</U><BR>
        /// int iPercentage:プログレスバー表示用の0～100の値
        /// IntPtr objData:デリゲート型のオブジェクト
        /// <BR>
        /// <U>[戻り値]</U><BR>
        /// プログレスバー表示用の値
        /// <BR>
        ///-------------------------------------------------------------
        private int progressBarCallBack(int iPercentage, IntPtr objData)
        {
            try
            {
                // When the engine reports its cancel-done ID, the normal ID is returned; every
                // other value is shown on the bar as a percentage.
                if (m_mainProcess.iDll2AppCancelDoneID == iPercentage)
                {
                    m_cancelValue = m_mainProcess.iApp2DllNormalID;
                }
                else
                {
                    Invoke(new setProgressValueDelegate(setProgressValue), iPercentage);
                }
            }
            catch
            {
                // After a failed Invoke, -2 is returned on this and every later call until a
                // cancel-done report resets the value.
                m_cancelValue = -2;
            }
            return m_cancelValue;
        }

        /// <U>[機能説明]</U><BR>
        /// プログレスバーの値を設定するメソッド.<BR>
        /// <BR>
        ///-------------------------------------------------------------
        /// <U>[説明]</U><BR>
        /// プログレスバーの値を設定する.<BR>
        ///-------------------------------------------------------------
        /// <U>[引数]</U><BR>
        /// int value:セットするプログレスバーの値
        /// <BR>
        /// <U>[戻り値]</U><BR>
        /// なし
        /// <BR>
        ///-------------------------------------------------------------
        private void setProgressValue(int iPercentage)
        {
            // The value must lie within the bar's Minimum to Maximum range, or the ProgressBar
            // setter throws ArgumentOutOfRangeException.
            pgbProgressBar.Value = iPercentage; //2012/11/08 ページ切替時のプログレスバーのおかしさを修正 
            // Refresh repaints the form at once, so the Paint handler checks for the end of the
            // page right after each update.
            this.Refresh();
        }

        /// <summary>
        /// Example: setPageValue(2, 4) shows "2 of 4".
        /// </summary>
        private void setPageValue(int iPage, int iMax)
        {
            lblPage.Text = string.Format("{0} of {1}", iPage, iMax);
        }

        /// <summary>
        /// Runs on every repaint, including the immediate one forced by setProgressValue.
        /// </summary>
        private void ProgressStatusDialogPrint_Paint(object sender, PaintEventArgs e)
        {
            // Reaching 100 after the page's last image has been stored is the only way this dialog
            // closes itself, since ControlBox is off; the engine's own 100 for an image does not
            // close it. The timer shows the full bar for 500 ms before Close.
            if (this.pgbProgressBar.Value == 100 && m_imageIndex == m_imageCount) //2012/11/08 ページ切替時のプログレスバーのおかしさを修正 
            {
                Timer.Enabled = true;
            }
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            // Disabling the timer first makes it fire only once, so Close is called a single time.
            Timer.Enabled = false;
            this.Close();
        }

        /// <summary>
        /// Completion callback for each develop request, and for a plain bitmap called directly
        /// from a task; it stores the result, updates progress and requests the next image of the
        /// page.
        /// </summary>
        private void imageEditEndCallBack(
            IntPtr cpInputImage, 
            IntPtr cpLensInfo, 
            Bitmap bmOutputImage, 
            stRECT rcInputImagePixel, 
            IntPtr cpCamFile, 
            int returnStatus, 
            FuncImagePram param)
        {
            E_ErrMsgID eErrMsgID;
            switch (returnStatus)
            {
                // Status 0 and 12 both store the image; only status 0 goes on to request the next
                // one.
                case 0:
                case 12:
                    {
                        try
                        {

                            // A null bitmap means the result is taken from the temporary cache
                            // file named after the request's window ID.
                            if (bmOutputImage == null)
                            {
                                //キャッシュからの生成
                                string path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);   //ユーザのローカルアプリケーションディレクトリ
                                string strExePath = path + Path.Combine(Const.DORTANEX_DIRECTORY, LanveNorUtility.ExeProcessname.sExeProcessName);
                                string strTemplocal = strExePath + Const.TMP_DIRECTORY;
                                //一時ファイル作業用ディレクトリ(キャッシュの上書きに使用する)
                                string strTempPath = strTemplocal + Const.TMP_CACHE_BIN + param.m_clsAdjustmentParameters.usWindowID.ToString() + Const.TMP_CACHE_EXT;
                                // Without the cache file there is no image to store, so the error
                                // is raised with this dialog as its window.
                                if (File.Exists(strTempPath))
                                {
                                    // The bitmap is allocated at the requested developed size in
                                    // 24-bit RGB, and readCacheBmp fills it through ref.
                                    bmOutputImage = new Bitmap(param.m_clsAdjustmentParameters.usWidth, param.m_clsAdjustmentParameters.usHeight, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                                    FileIOUtility.readCacheBmp(strTempPath, ref bmOutputImage, true);
                                }
                                else
                                {
                                    LanveNorException spge = new LanveNorException(E_ErrMsgID.E_ERRMSG_C_10);
                                    spge.oWindow = this;
                                    throw spge;
                                }

                            }
                            // Example: with OrgPicNoList {0, 2} and m_startOffset 1, entry 2 of
                            // the caller's image list is replaced, so that entry must already
                            // exist.
                            if (!bImageRequestFlg)
                            {
                                m_listOriginImage.RemoveAt(OrgPicNoList[m_startOffset]);
                                m_listOriginImage.Insert(OrgPicNoList[m_startOffset], bmOutputImage);
                            }
                            else
                            {
                                // Insert shifts later entries up by one; m_startOffset must not
                                // exceed the list's count.
                                m_listOriginImage.Insert(m_startOffset, bmOutputImage);
                            }

                            // Only the first FOVb result with parameters is captured, since
                            // m_inputImage is no longer zero afterwards.
                            if (m_inputImage == IntPtr.Zero && param != null && param.fileInfo.FileType == EmFileType.FOVb)
                            {
                                m_inputImage = cpInputImage;
                                m_lensinfo = param.clsAdjustmentParameters.pLensProfileData;
                                m_caminfo = cpCamFile;
                                m_uniqueID = param.clsAdjustmentParameters.pImageUniqueID;
                            }
                            // The window array is read again here because review windows may have
                            // opened or closed while the image was developed.
                            ReviewWindowInfoItem[] windowItems = m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray;
                            // Finalizing happens only when none of the first three review windows
                            // is open, and not for a bitmap's preview, which comes without param.
                            // The array must hold at least three entries.
                            if (windowItems[0].ReviewWindowForm == null && windowItems[1].ReviewWindowForm == null && windowItems[2].ReviewWindowForm == null)
                            {
                                if (m_inputImage == IntPtr.Zero && param != null)
                                {
                                    m_mainProcess.finalizeEditImage(m_printItemList[m_startOffset].imageFileInfoItem.imageFileInfo, true, param.clsAdjustmentParameters.usWindowID, E_FREE_DLL.E_FREE_DLL_WINDOW);
                                }
                            }

                            // Both counters advance together: m_imageIndex counts stored images
                            // and m_startOffset points at the next item.
                            m_imageIndex++;
                            m_startOffset++;
                            // Example: with 4 images, the second completion sets the bar to 100 *
                            // 2 / 4 = 50; the last sets it to 100, which lets Paint close the
                            // dialog.
                            Invoke(new setProgressValueDelegate(setProgressValue), 100 * m_imageIndex / m_imageCount);
                            Invoke(new setPageValueDelegate(setPageValue), m_imageIndex, m_imageCount);
                            // The lens and camera buffers of this request are freed only while no
                            // input image is held; once one is captured, they stay allocated for
                            // reuse.
                            if (m_inputImage == IntPtr.Zero)
                            {
                                if (IntPtr.Zero != cpLensInfo)
                                {
                                    Marshal.FreeHGlobal(cpLensInfo);
                                    cpLensInfo = IntPtr.Zero;
                                }

                                if (IntPtr.Zero != cpCamFile)
                                {
                                    Marshal.FreeHGlobal(cpCamFile);
                                    cpCamFile = IntPtr.Zero;
                                }
                            }
                            // Requesting the next image from inside the completion is what walks
                            // the page; the label moves to the next image number and the bar
                            // restarts at 0.
                            if (returnStatus == 0 && m_imageIndex < m_imageCount)
                            {
                                Invoke(new setPageValueDelegate(setPageValue), m_imageIndex + 1, m_imageCount);
                                Invoke(new setProgressValueDelegate(setProgressValue), 0);
                                getEditImage(m_imageIndex, m_startOffset, IntPtr.Zero);
                            }
                        }
                        catch (LanveNorException se)
                        {
                            // Exceptions leave with the current file name so whoever catches them
                            // can name the file.
                            se.strFileName = m_strFileName;
                            throw se;
                        }
                        catch (Exception ex)
                        {
                            // SPAC3 プレビュー時の既定のエラーメッセージ追加対応
                            LanveNorException.throwDortanexException(ex, m_strFileName);
                        }

                    }
                    break;
                default:
                    // Any other status is mapped to a message ID and shown on the UI thread with
                    // "[-]" as sub-message; the counters do not advance and no further image is
                    // requested.
                    eErrMsgID = Utility.chgErrMsgId(returnStatus);
                    Invoke(new ErrDialog.showErrDialoDelegate(ErrDialog.showErrDialog), eErrMsgID, "[-]", this, null);
                    break;
            }
        }

        /// <U>[機能説明]</U><BR>
        /// 変換されたDeveloping Designationの値を取得する.<BR>
        /// <BR>
        /// <U>[説明]</U><BR>
        /// AjustBarクラスのgetDevelopingDesignationとは、変換後の値が異なるため新規に作成.<BR>
        /// 0:ファイルの情報に従う<BR>
        /// 4:事前処理（フィルターがOPTIONALの場合）<BR>
        /// 5:事前処理（フィルターがMANDATORYの場合）<BR>
        /// <BR>
        /// <U>[引数]</U><BR>
        /// Ifd ifd:iFDタグ<BR>
        /// <BR>
        /// <U>[戻り値]</U><BR>
        /// 変換後のDeveloping Designationの値<BR>
        /// </summary>
        private uint getDevelopingDesignation(Ifd ifd)
        {
            // Maps the BitsPerSample tag: 0 or 8 gives 4, 16 gives 5, any other value gives 0. The
            // tag value stays 0 if getTagValue does not set it.
            uint us = 0;
            ushort usBitsPerSample = 0;
            ifd.getTagValue(EmTagID.TAG_BITSPERSAMPLE, ref usBitsPerSample);
            if (usBitsPerSample == 0)
            {
                //事前処理（フィルターがOPTIONALの場合）
                us = 4;
            }
            else if (8 == usBitsPerSample)
            {
                //通常画像
                us = 4;
            }
            else if (16 == usBitsPerSample)
            {
                //事前処理（フィルターがMANDATORYの場合）
                us = 5;
            }

            return us;
        }

        /// <summary>
        /// Builds a fresh set of adjustment parameters for the item at offset and passes it to
        /// MainProcess.getEditImage with both callbacks; the result arrives later in
        /// imageEditEndCallBack, except for plain bitmaps, which are passed to it on a task.
        /// </summary>
        private void getEditImage(int index, int offset, IntPtr _cpInputImage)
        {
            IntPtr cpInputImage;
            IntPtr cpLensInfo;
            stRECT rcInputImagePixel;
            IntPtr cpCamFile;

            try
            {
                // Everything, including the PhotoInfo bookkeeping, happens under the lock, so a
                // chained call from another thread waits until this call has finished.
                lock (this.m_syncObject)
                {
                    // A new parameters object is built for each image, so settings from one image
                    // do not carry over to the next.
                    ClassAdjustmentParameters clsAdjustParam = new ClassAdjustmentParameters();
                    // The lens and camera pointers come from the fields, which are non-zero only
                    // after a FOVb result has been captured.
                    cpInputImage = _cpInputImage;
                    cpLensInfo = m_lensinfo;
                    IntPtr objData = m_objData;
                    rcInputImagePixel.left = 0;
                    rcInputImagePixel.top = 0;
                    rcInputImagePixel.right = 0;
                    rcInputImagePixel.bottom = 0;
                    cpCamFile = m_caminfo;
                    uint devDesignation = 0;
                    // The item's file info may have been replaced by the re-read in
                    // createOriginImageList.
                    ImageFileInfo imageFileInfo = m_printItemList[offset].imageFileInfoItem.imageFileInfo;
                    ClassDllCapabilityData capData = m_mainProcess.getCapabilityDataClass(imageFileInfo);
                    m_strFileName = m_printItemList[offset].FileName;
                    //ここでCustom Colorを取得する
                    String strCustomColorImageAdjustName = String.Empty;
                    if (m_filterMode == EmFilterMode.CUSTOM_MODE)
                    {
                        //12/06/27 モノクロ判定で投入した関数を使う
                        {
                            uint flg = 0;
                            // A file whose B/W tag reads true gets the custom monochrome setting
                            // name; all others get the custom colour name.
                            if (FileIOUtility.getFileTag_BwValue(imageFileInfo, ref flg))
                            {
                                strCustomColorImageAdjustName = m_sCustomBwName;
                            }
                            else
                            {
                                strCustomColorImageAdjustName = m_sCustomColorName;
                            }
                        }


                    }
                    // Only the FOVb type honours the item's Mono flag; every other type is
                    // developed in colour mode.
                    if (m_printItemList[offset].imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVb
                     || m_printItemList[offset].imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVb
                     || m_printItemList[offset].imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVb
                     || m_printItemList[offset].imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVb)
                    {
                        if (m_printItemList[offset].Mono)
                        {
                            clsAdjustParam.eProcessMode = EProcessMode.E_PROCESS_MODE_MONO;
                        }
                        else
                        {
                            clsAdjustParam.eProcessMode = EProcessMode.E_PROCESS_MODE_COLOR;
                        }
                    }
                    else
                    {
                        clsAdjustParam.eProcessMode = EProcessMode.E_PROCESS_MODE_COLOR;
                    }
                    EmFilterMode modeArg = m_filterMode;
                    // Without caller parameters the window ID stays at the value a new
                    // ClassAdjustmentParameters starts with.
                    if (m_clsAdjustParam != null)
                    {
                        clsAdjustParam.usWindowID = m_clsAdjustParam.usWindowID;
                    }
                    // With no window ID (no caller parameters, or ID 0), JPEG and TIFF files are
                    // developed with no filter mode, whatever filter mode was chosen.
                    if (clsAdjustParam.usWindowID == 0)
                    {
                        if (imageFileInfo.FileType == EmFileType.JPEG || imageFileInfo.FileType == EmFileType.TIFF)
                        {
                            modeArg = EmFilterMode.NON_MODE;
                        }
                    }
                    // The same review-window check as in the callback, made here before the
                    // request.
                    ReviewWindowInfoItem[] windowItems = m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray;
                    if (windowItems[0].ReviewWindowForm == null && windowItems[1].ReviewWindowForm == null && windowItems[2].ReviewWindowForm == null && m_inputImage == IntPtr.Zero)
                    {
                        m_mainProcess.finalizeEditImage(imageFileInfo, true, clsAdjustParam.usWindowID, E_FREE_DLL.E_FREE_DLL_WINDOW);
                    }
                    //ビットマップの場合、m_funcImageEditEndCallBackを呼ぶ
                    if (imageFileInfo.FileType == EmFileType.NON)
                    {
                        Image bmp = null;
                        m_mainProcess.getPreviewImage(imageFileInfo, ref bmp);
                        // The callback runs on a task while this method returns; any chained
                        // request from it waits for the lock until this call has released it.
                        Task t = Task.Factory.StartNew(() =>
                        {
                            this.imageEditEndCallBack(cpInputImage, cpLensInfo, (Bitmap)bmp, rcInputImagePixel, cpCamFile, 0, null);
                        });
                        t.ContinueWith(showLoadError, uiSyncContext);
                        /// <U>[R]</U> プリント情報の取得 
                        PhotoInfo pi = PrintManager.getPhotoInfo(m_printItemList[offset]);
                        // Bitmaps skip the name check used below, so a PhotoInfo is added for each
                        // one.
                        this.m_listOriginImageInfo.Add(pi);
                        return;
                    }
                    /// <U>[R]</U> rcInputImagePixel.right = 0場合の対応がない 

                    if (rcInputImagePixel.right == 0)
                    {
                        // right was just set to 0, so the source size always comes from the file.
                        Size fileSize = FileIOUtility.GetImageSize(imageFileInfo);
                        rcInputImagePixel.right = fileSize.Width;
                        rcInputImagePixel.bottom = fileSize.Height;
                    }
                    // The longer side decides the scale; a square image takes the width branch.
                    float scale = 0.0f;//最終出力の出力ピクセルのため
                    //Widthよりも高さのほうが大きい場合、高さで縮小する
                    if (rcInputImagePixel.bottom > rcInputImagePixel.right)
                    {
                        if (m_outputImageSize.Height != 0)
                        {
                            // Example: portrait 4000 x 6000 with output height 1500 gives 0.25,
                            // i.e. 1000 x 1500.
                            scale = (float)m_outputImageSize.Height / (float)rcInputImagePixel.bottom;
                        }
                        else
                        {
                            //[E_STR_PRINT_MAIN_QUALITY]によって処理を変更する
                            if (bDoPrint)
                            {
                                scale = 1f;//フルサイズでプリント
                            }
                            else
                            {
                                // Example: a 4000 x 6000 portrait preview gives 1200 / 6000 = 0.2,
                                // i.e. 800 x 1200.
                                scale = (float)1200 / rcInputImagePixel.bottom;
                            }
                        }
                    }
                    else
                    {
                        if (m_outputImageSize.Width != 0)
                        {
                            // Example: landscape 6000 x 4000 with output width 1500 gives 0.25,
                            // i.e. 1500 x 1000.
                            scale = (float)m_outputImageSize.Width / (float)rcInputImagePixel.right;
                        }
                        else
                        {
                            //[E_STR_PRINT_MAIN_QUALITY]によって処理を変更する
                            if (bDoPrint)
                            {
                                scale = 1f;//フルサイズでプリント
                            }
                            else
                            {
                                // This branch divides by the height: a 6000 x 4000 landscape
                                // preview gives 900 / 4000 = 0.225, i.e. 1350 x 900.
                                scale = (float)900 / rcInputImagePixel.bottom;
                            }
                        }
                    }
                    // Capping at 1 means images are never enlarged; a 1000-pixel-wide source with
                    // output width 1500 keeps its size.
                    if (scale > 1)
                    {
                        scale = 1;
                    }
                    // Both fields are ushort, so sizes above 65535 keep only their low 16 bits.
                    clsAdjustParam.usHeight = (ushort)Math.Round(rcInputImagePixel.bottom * scale);
                    clsAdjustParam.usWidth = (ushort)Math.Round((ushort)rcInputImagePixel.right * scale);
                    // The unscaled source size is what InputImageSize reports.
                    this.m_InputImageSize.Width = rcInputImagePixel.right;
                    this.m_InputImageSize.Height = rcInputImagePixel.bottom;

                    // Zero pointers are replaced by the caller's camera and lens data when caller
                    // parameters exist.
                    clsAdjustParam.pCamfileData = cpCamFile;
                    clsAdjustParam.pLensProfileData = cpLensInfo;
                    if (m_clsAdjustParam != null && cpCamFile == System.IntPtr.Zero)
                    {
                        clsAdjustParam.pCamfileData = m_clsAdjustParam.pCamfileData;
                    }

                    if (m_clsAdjustParam != null && cpLensInfo == System.IntPtr.Zero)
                    {
                        clsAdjustParam.pLensProfileData = m_clsAdjustParam.pLensProfileData;
                    }

                    // Without caller parameters, binning and GPU settings come from the
                    // preferences file.
                    if (m_clsAdjustParam == null)
                    {
                        // A missing entry or a non-zero value turns binning off; only an explicit
                        // 0 turns it on.
                        if (PreferenceManager.getSPhotoproXMLFileStringValue("Preference/Binning") == null)
                        {
                            clsAdjustParam.eBinningSetting = EBinningSettingParameters.E_BINNING_ALWAYS_OFF;
                        }
                        else
                        {
                            if (PreferenceManager.getSPhotoproXMLFileIntValue("Preference/Binning") != 0)
                            {
                                clsAdjustParam.eBinningSetting = EBinningSettingParameters.E_BINNING_ALWAYS_OFF;
                            }
                            else
                            {
                                clsAdjustParam.eBinningSetting = EBinningSettingParameters.E_BINNING_ALWAYS_ON;
                            }
                        }
                        // A missing entry or any non-zero value enables GPU processing; only an
                        // explicit 0 disables it.
                        if (PreferenceManager.getSPhotoproXMLFileStringValue("Preference/GPU") == null || PreferenceManager.getSPhotoproXMLFileIntValue("Preference/GPU") != 0)                    
                        {
                            clsAdjustParam.bGPUProcessing = true;
                            if (clsAdjustParam.stSavedGPUCard != System.IntPtr.Zero)
                            {
                                System.Runtime.InteropServices.Marshal.FreeHGlobal(clsAdjustParam.stSavedGPUCard);
                                clsAdjustParam.stSavedGPUCard = System.IntPtr.Zero;
                            }
                            // The GPU card structure comes from MainProcess whenever GPU
                            // processing is on.
                            clsAdjustParam.stSavedGPUCard = m_mainProcess.getGPUCardStructre();
                        }
                        else
                        {
                            clsAdjustParam.bGPUProcessing = false;
                            if (clsAdjustParam.stSavedGPUCard != System.IntPtr.Zero)
                            {
                                System.Runtime.InteropServices.Marshal.FreeHGlobal(clsAdjustParam.stSavedGPUCard);
                                clsAdjustParam.stSavedGPUCard = System.IntPtr.Zero;
                            }
                        }
                    }
                    else
                    {
                        // With caller parameters these values are copied field by field instead of
                        // read from preferences.
                        clsAdjustParam.eBinningSetting = m_clsAdjustParam.eBinningSetting;
                        clsAdjustParam.bGPUProcessing = m_clsAdjustParam.bGPUProcessing;
                        clsAdjustParam.stSavedGPUCard = m_clsAdjustParam.stSavedGPUCard;
                        clsAdjustParam.pToneCurveEditorPointsColor = m_clsAdjustParam.pToneCurveEditorPointsColor;
                        clsAdjustParam.pToneCurveEditorPointsMonochrome = m_clsAdjustParam.pToneCurveEditorPointsMonochrome;
                        clsAdjustParam.pToneCurveEditorHistogram = m_clsAdjustParam.pToneCurveEditorHistogram;
                        clsAdjustParam.pToneCurveEditorHistogramMonochrome = m_clsAdjustParam.pToneCurveEditorHistogramMonochrome;
                        clsAdjustParam.pRawIFDData = m_clsAdjustParam.pRawIFDData;
                        clsAdjustParam.pMakerNoteData = m_clsAdjustParam.pMakerNoteData;
                        clsAdjustParam.uiMakerNoteOffset = m_clsAdjustParam.uiMakerNoteOffset;
                        clsAdjustParam.uiRawIFDOffset = m_clsAdjustParam.uiRawIFDOffset;
                    }
                    // The using block disposes clsAPParam once the request has been made.
                    using (AdjustmentParametersIF clsAPParam = new AdjustmentParametersIF(imageFileInfo))
                    {
                        // Every mode except CUSTOM_MODE, including NON_MODE set for JPEG and TIFF
                        // above, takes this branch.
                        if (modeArg != EmFilterMode.CUSTOM_MODE)
                        {
                            clsAPParam.setBrirerelSection(m_eSection);
                            // Window 0 is passed for the first-generation parameters whatever
                            // clsAdjustParam.usWindowID holds.
                            m_mainProcess.getAdjustmentParametersFirstGeneration(modeArg, 0, strCustomColorImageAdjustName, clsAPParam, ref clsAdjustParam);  //usWindowの値は元々0
                            if (m_clsAdjustParam != null)
                            {
                                // The process mode chosen above decides whether the colour or mono
                                // field-present update is applied.
                                if(clsAdjustParam.eProcessMode == EProcessMode.E_PROCESS_MODE_COLOR)
                                    LanveNor.Ui.Common.BusinessLogic.UpdateFiledPresentsColor(m_clsAdjustParam, true, ref clsAdjustParam, true);
                                else
                                    LanveNor.Ui.Common.BusinessLogic.UpdateFiledPresentsMono(m_clsAdjustParam, true, ref clsAdjustParam, true);
                                // After the update the six field-present words are reset to the
                                // caller's Org values.
                                clsAdjustParam.ulFieldPresents0 = m_clsAdjustParam.ulFieldPresents0Org;
                                clsAdjustParam.ulFieldPresents1 = m_clsAdjustParam.ulFieldPresents1Org;
                                clsAdjustParam.ulFieldPresents2 = m_clsAdjustParam.ulFieldPresents2Org;
                                clsAdjustParam.ulFieldPresents3 = m_clsAdjustParam.ulFieldPresents3Org;
                                clsAdjustParam.ulFieldPresents4 = m_clsAdjustParam.ulFieldPresents4Org;
                                clsAdjustParam.ulFieldPresents5 = m_clsAdjustParam.ulFieldPresents5Org;
                            }
                            // Receives the scale computed above together with the mode and window
                            // flag.
                            LanveNor.Ui.Common.BusinessLogic.checkAspectRatio(m_printItemList[offset], capData, imageFileInfo, clsAdjustParam, modeArg, m_bIsMainWindow, scale);
                            if (imageFileInfo.FileType == EmFileType.FOVb 
                                || imageFileInfo.FileType == EmFileType.FOVb 
                                || imageFileInfo.FileType == EmFileType.FOVb 
                                || imageFileInfo.FileType == EmFileType.FOVb)
                            {
                                // Full-size development is chosen when printing, when the
                                // capability data is not special full-res, or for the FOVb type;
                                // otherwise the caller's designation, or 0 without one.
                                if (bDoPrint || capData.IsSpecialUiFullRes() == false || imageFileInfo.FileType == EmFileType.FOVb)
                                {
                                    //$$ DEFECT-FIX 2013.08.12 Print画面のサムネイル表示の戻り値 Start
                                    clsAdjustParam.uiDevelopingDesignation = 1U;//フルサイズ

                                    if (imageFileInfo.FileType == EmFileType.FOVb)
                                    {
                                        // FOVb requests use window ID 1 and carry the captured
                                        // unique ID once one exists.
                                        clsAdjustParam.usWindowID = 1;
                                        if (m_uniqueID != System.IntPtr.Zero)
                                        {
                                            clsAdjustParam.pImageUniqueID = m_uniqueID;
                                        }
                                    }
                                    //$$ DEFECT-FIX 2013.08.12 Print画面のサムネイル表示の戻り値 End
                                }
                                else if (m_clsAdjustParam != null)
                                {
                                    clsAdjustParam.uiDevelopingDesignation = m_clsAdjustParam.uiDevelopingDesignation;
                                }
                                else
                                {
                                    clsAdjustParam.uiDevelopingDesignation = 0;
                                }
                            }
                            else
                            {
                                clsAdjustParam.uiDevelopingDesignation = 0;
                            }
                            // All four sides set to -1 in both branches.
                            clsAdjustParam.rcLoupeLockImagePixel.top = -1;
                            clsAdjustParam.rcLoupeLockImagePixel.left = -1;
                            clsAdjustParam.rcLoupeLockImagePixel.right = -1;
                            clsAdjustParam.rcLoupeLockImagePixel.bottom = -1;
                            // When an input image was passed and caller parameters exist, the
                            // caller's own object is sent instead, with only its width and height
                            // overwritten by this computation; the caller sees those new sizes.
                            if (_cpInputImage != IntPtr.Zero && m_clsAdjustParam != null)
                            {
                                m_clsAdjustParam.usWidth = clsAdjustParam.usWidth;
                                m_clsAdjustParam.usHeight = clsAdjustParam.usHeight;
                                m_mainProcess.getEditImage(E_RPEventID.E_RP_EVENT_PRINT, m_clsAdjustParam, imageFileInfo, m_funcProgressBarCallBack, objData, m_funcImageEditEndCallBack, cpInputImage, cpLensInfo, rcInputImagePixel, this);
                            }
                            else
                            {
                                // isEditPrint is set only when an input image is passed without
                                // caller parameters.
                                if ( cpInputImage != System.IntPtr.Zero)
                                {
                                    m_mainProcess.isEditPrint = true;
                                }
                                m_mainProcess.getEditImage(E_RPEventID.E_RP_EVENT_PRINT, clsAdjustParam, imageFileInfo, m_funcProgressBarCallBack, objData, m_funcImageEditEndCallBack, cpInputImage, cpLensInfo, rcInputImagePixel, this);
                            }
                        }
                        else // Custom
                        {
                            // Passed by ref to the custom-mode overload of
                            // MainProcess.getEditImage in the last branch.
                            ClassAdjustmentParameters defaultClsAdjustParam = new ClassAdjustmentParameters();

                            // Firstで保持している値を上書き
                            int returnValue = m_mainProcess.getAdjustmentParametersFirstGeneration(EmFilterMode.CUSTOM_MODE, 0, strCustomColorImageAdjustName, clsAPParam, ref clsAdjustParam);  //usWindowの値は元々0
                            // The caller's aspect ratio and trimming override the values produced
                            // for the custom setting.
                            if (m_clsAdjustParam != null)
                            {
                                clsAdjustParam.eAspectRatio = m_clsAdjustParam.eAspectRatio;
                                clsAdjustParam.usTrimmingBottom = m_clsAdjustParam.usTrimmingBottom;
                                clsAdjustParam.usTrimmingTop = m_clsAdjustParam.usTrimmingTop;
                                clsAdjustParam.usTrimmingLeft = m_clsAdjustParam.usTrimmingLeft;
                                clsAdjustParam.usTrimmingRight = m_clsAdjustParam.usTrimmingRight;
                            }
                            LanveNor.Ui.Common.BusinessLogic.checkAspectRatio(m_printItemList[offset], capData, imageFileInfo, clsAdjustParam, modeArg, m_bIsMainWindow, scale);
                            if (imageFileInfo.FileType == EmFileType.FOVb 
                                || imageFileInfo.FileType == EmFileType.FOVb 
                                || imageFileInfo.FileType == EmFileType.FOVb 
                                || imageFileInfo.FileType == EmFileType.FOVb)
                            {
                                // Custom mode develops the FOVb type at full size whether or not
                                // bDoPrint is set.
                                clsAdjustParam.uiDevelopingDesignation = 1U;
                                if (imageFileInfo.FileType == EmFileType.FOVb)
                                {
                                    clsAdjustParam.usWindowID = 1;
                                    if (m_uniqueID != System.IntPtr.Zero)
                                    {
                                        clsAdjustParam.pImageUniqueID = m_uniqueID;
                                    }
                                }
                            }
                            else
                            {
                                clsAdjustParam.uiDevelopingDesignation = 0;
                            }
                            clsAdjustParam.rcLoupeLockImagePixel.top = -1;
                            clsAdjustParam.rcLoupeLockImagePixel.left = -1;
                            clsAdjustParam.rcLoupeLockImagePixel.right = -1;
                            clsAdjustParam.rcLoupeLockImagePixel.bottom = -1;
                            // The same choice between the caller's object and the fresh one as in
                            // the non-custom branch.
                            if (_cpInputImage != IntPtr.Zero && m_clsAdjustParam != null)
                            {
                                m_clsAdjustParam.usWidth = clsAdjustParam.usWidth;
                                m_clsAdjustParam.usHeight = clsAdjustParam.usHeight;
                                m_mainProcess.getEditImage(E_RPEventID.E_RP_EVENT_PRINT, m_clsAdjustParam, imageFileInfo, m_funcProgressBarCallBack, objData, m_funcImageEditEndCallBack, cpInputImage, cpLensInfo, rcInputImagePixel, this);
                            }
                            else
                            {
                                m_mainProcess.getEditImage(E_RPEventID.E_RP_EVENT_PRINT, clsAdjustParam, imageFileInfo, m_funcProgressBarCallBack, objData, m_funcImageEditEndCallBack, cpInputImage, cpLensInfo, rcInputImagePixel, modeArg, ref defaultClsAdjustParam, this);
                            }
                        }
                    }
                    // Compared by file name without folder, so two items with the same name in
                    // different folders get one PhotoInfo.
                    bool isDuplicate = false;
                    string fileName = Path.GetFileName(m_strFileName);
                    foreach (PhotoInfo pi in this.m_listOriginImageInfo)
                    {
                        if (pi.filename == fileName)
                        {
                            isDuplicate = true;
                            break;
                        }
                    }
                    // A re-request of a file already listed, as on a later page, adds no second
                    // entry.
                    if (!isDuplicate)
                    {
                        /// <U>[R]</U> プリント情報の取得 
                        PhotoInfo pi = PrintManager.getPhotoInfo(m_printItemList[offset]);
                        this.m_listOriginImageInfo.Add(pi);
                    }
                }
            }
            catch (LanveNorException se)
            {
                // 20120925 FAL-9616 [S]
                throw se;
                // 20120925 FAL-9616 [S]
            }
            catch (Exception ex)
            {
                // Wrapped as E_ERRMSG_C_10, keeping the cause as inner exception.
                LanveNorException se
                    = new LanveNorException(E_ErrMsgID.E_ERRMSG_C_10,
                                                E_ErrMsgID.E_ERRMSG_C_10.ToString(),
                                                ex);
                throw se;
            }
        }

        /// <U>[機能説明]</U><BR>
        /// ProgressStatusDialogPrint_Closed.<BR> 
        /// <BR>
        /// <BR>
        /// <U>[説明]</U><BR>
        /// クローズ時のメソッド.<BR>
        /// <BR>
        /// </summary>
        /// <param name="sender">
        /// </param>
        /// <param name="e">
        /// </param>
        ///-------------------------------------------------------------
        protected override void OnClosed(EventArgs e)
        {
            // Removing a new delegate works because delegates compare equal by target and method;
            // it does nothing if the handler was never added.
            m_mainProcess.FuncPrintImage_Load -= new EventHandler(HandleFuncPrintImage_Load);
            base.OnClosed(e);
        }

        /// <summary>
        /// dispose override
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // components holds the Timer, so disposing it also stops and releases the timer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Its 500 ms interval is how long the full bar stays visible before the dialog closes.
        /// </summary>
        private System.Windows.Forms.Timer Timer;
        private LanveNor.Ui.Control.CtmShadowLabel lblReadImg;
        /// <summary>
        /// Shows the "n of m" text written by setPageValue.
        /// </summary>
        private LanveNor.Ui.Control.CtmShadowLabel lblPage;

        /// <summary>
        /// The Load and Paint handlers wired here start the work and detect its end; the control
        /// box is turned off in the constructor before this runs.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.Timer = new System.Windows.Forms.Timer(this.components);
            this.lblReadImg = new LanveNor.Ui.Control.CtmShadowLabel();
            this.lblPage = new LanveNor.Ui.Control.CtmShadowLabel();
            this.SuspendLayout();
            // 
            // Timer
            // 
            this.Timer.Interval = 500;
            this.Timer.Tick += new System.EventHandler(this.Timer_Tick);
            // 
            // lblReadImg
            // 
            this.lblReadImg.BackColor = System.Drawing.Color.Transparent;
            this.lblReadImg.ForeColor = System.Drawing.Color.White;
            this.lblReadImg.Location = new System.Drawing.Point(23, 13);
            this.lblReadImg.Name = "lblReadImg";
            this.lblReadImg.Shadow = true;
            this.lblReadImg.Size = new System.Drawing.Size(180, 20);
            this.lblReadImg.TabIndex = 0;
            this.lblReadImg.Text = "E_STR_PROGDLG_READ_IMG";
            this.lblReadImg.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.lblReadImg.TextColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.lblReadImg.TextFont = new System.Drawing.Font("Verdana", 7F);
            // 
            // lblPage
            // 
            this.lblPage.BackColor = System.Drawing.Color.Transparent;
            this.lblPage.ForeColor = System.Drawing.Color.White;
            this.lblPage.Location = new System.Drawing.Point(203, 13);
            this.lblPage.Name = "lblPage";
            this.lblPage.Shadow = true;
            this.lblPage.Size = new System.Drawing.Size(80, 20);
            this.lblPage.TabIndex = 0;
            this.lblPage.Text = "0/0";
            this.lblPage.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lblPage.TextColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.lblPage.TextFont = new System.Drawing.Font("Verdana", 7F);
            // 
            // ProgressStatusDialogPrint
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(290, 71);
            this.Controls.Add(this.lblPage);
            this.Controls.Add(this.lblReadImg);
            this.Name = "ProgressStatusDialogPrint";
            this.Load += new System.EventHandler(this.ProgressStatusDialogPrint_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ProgressStatusDialogPrint_Paint);
            this.Controls.SetChildIndex(this.pgbProgressBar, 0);
            this.Controls.SetChildIndex(this.lblReadImg, 0);
            this.Controls.SetChildIndex(this.lblPage, 0);
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Used with Invoke so that the label and bar are changed only on the UI thread.
        /// </summary>
        private delegate void setPageValueDelegate(int iPage, int iMax);
        private delegate void setProgressValueDelegate(int iPercentage);
        private delegate void showErrDialogDelegate(E_ErrMsgID eErrMsgId, string strSubMes, object form);
    }
}
