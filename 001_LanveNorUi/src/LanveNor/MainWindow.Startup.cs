/*
 * Builds the main window at startup, handles the File and Help menu items, and checks online for
 * application and lens updates. The constructor runs initWindow only when createdNew is true.
 * initWindow calls initMainProcess first, which ends the process if the main process cannot start.
 * It then optionally shows the splash, builds the controls, initialises toolbars, the list view
 * and event handlers, and starts a low-priority thread that repaints the thumbnail list while
 * preliminary thumbnails are produced. appAndLensUpdate_1st records its results in m_update,
 * m_lens and m_updateAndLens and pushes the combined mode to revbtns and every open review window.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Collections.Specialized;

using LanveNor.Common;
using LanveNor.Ui.View;
using LanveNor.Ui.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.Utilities;
using LanveNor.Ui.Forms;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Main.MainProcess;
using LanveNor.Manager.DownloadManager;

using LanveNor.Manager.ImageProcessingManager;

namespace LanveNor
{
    public partial class MainWindow : Form
    {
        private uint uiX3FileVersion = 262144u;

        private string sCammodel = "F23_TBD";

        private ulong ulProcessVersion = ClassImageProcessingConst.ulProcessVersionF23M7;

        private string sFirmVersion = "1.01";
        #region Member Variable

        /// <summary>
        /// the number of file in DirInfoList
        /// </summary>
        private int m_iFileCountOld = -1;

        /// <summary>
        /// the list of magnification
        /// </summary>
        private float[] m_fDisplayMagnificationStepMw =
            new float[] { 0.06f, 0.125f, 0.25f, 0.50f, 1.00f, 2.00f, 3.00f, 4.00f, 8.00f, 16.00f };

        /// <summary>
        /// the status of display 
        /// </summary>
        private E_DISP_THUMB_STATUS m_DispStatus = E_DISP_THUMB_STATUS.E_DISP_Undefined;

        /// <summary>
        /// the position which should be updated
        /// </summary>
        private Point DraggingOldPos = Point.Empty;

        /// <summary>
        /// the state of mouse
        /// </summary>
        MouseState m_mouseSts = MouseState.Stay;

        /// <summary>
        /// the position to dragg
        /// </summary>
        private Point DraggingPos = Point.Empty;

        /// <summary>
        /// the flag indicate whether cursor is shown
        /// </summary>
        private bool isCursorShowSts = true;

        /// <summary>
        /// the index of base file
        /// </summary>
        private int m_ThumbBaseIndex = -1;

        /// <summary>
        /// the index of sub file
        /// </summary>
        private int m_ThumbSubIndex = -1;

        /// <summary>
        /// the flag indicate whether base is selected
        /// </summary>
        private bool isBaseSelected = true;

        /// <summary>
        /// the ratio to display
        /// </summary>
        private float m_fDispRatio = 1.0f;

        /// <summary>
        /// copy folder flag
        /// </summary>
        private bool m_bCopyFolderFunc = true;

        /// <summary>
        /// copy file flag
        /// </summary>
        private bool m_bCopyFileFunc = true;

        /// <summary>
        /// copy file list
        /// </summary>
        private System.Collections.Generic.List<string> m_CopyFileList
            = new System.Collections.Generic.List<string>();

        /// <summary>
        /// copy file list for explorer
        /// </summary>
        private StringCollection m_CopyFilesForExplorer = new StringCollection();

        /// <summary>
        /// medium of bottom left(minutes)
        /// </summary>
        private string m_str0_lblBottom_left_m = "";

        /// <summary>
        /// medium of bottom left(seconds)
        /// </summary>
        private string m_str0_lblBottom_left_s = "";

        /// <summary>
        /// small of bottom left
        /// </summary>
        private string m_str1_lblBottom_left = "";

        private System.Windows.Forms.Timer m_Watcher = new System.Windows.Forms.Timer();
        #endregion

        /// <summary>
        /// Results of the update checks in appAndLensUpdate_1st; all three start as CANCEL and go
        /// back to CANCEL when a check fails, and m_updateAndLens holds the single mode shown on
        /// the toolbar buttons.
        /// </summary>
        public DownloadManager.UPDATE_APP m_update = DownloadManager.UPDATE_APP.CANCEL;
        public DownloadManager.UPDATE_APP m_lens = DownloadManager.UPDATE_APP.CANCEL;
        public DownloadManager.UPDATE_APP m_updateAndLens = DownloadManager.UPDATE_APP.CANCEL;
        /// <summary>
        /// Filled by reference from startFileDownloadUpdInfoATxt during the application update
        /// check.
        /// </summary>
        public string HPVersion = "";


        /// <summary>
        /// プリファンレンス設定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mPreference_Click(object sender, EventArgs e)
        {
            // Errors from the preference dialog leave this handler as LanveNorException: one that
            // is already of that type is rethrown with its owner window cleared, and any other is
            // passed to throwDortanexException with null arguments.
            try
            {
                showPreferenceDialog();
            }
            catch (LanveNorException e1)
            {
                e1.oWindow = null;
                throw e1;
            }
            catch (Exception e1)
            {
                LanveNorException.throwDortanexException(e1, null, null);
            }
        }

        /// <summary>
        /// 終了
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mExit_Click(object sender, EventArgs e)
        {
            // The menu item and any other caller share one exit path, ApplicationExit, so closing
            // always goes through Close and the FormClosing handler wired in initMainWindow.
            ApplicationExit();
        }

        /// <summary>
        /// 終了
        /// </summary>
        public void ApplicationExit()
        {
            // Close raises FormClosing, which reaches MainWindow_FormClosing; unlike the
            // preference handler, exceptions here are tagged with this form as their window.
            try
            {
                Close();
            }
            catch (LanveNorException e1)
            {
                e1.oWindow = this;
                throw e1;
            }
            catch (Exception e1)
            {
                LanveNorException.throwDortanexException(e1, null, this);
            }
        }

        /// <summary>
        /// ヘルプを産出する時に発生する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mHelp_DropDownOpening(object sender, EventArgs e)
        {
            // リビュー起動しているかのしらべ。
            int iSelectReviewIndex = 0;
            // The review lock is read once each time the Help menu opens and the same value feeds
            // all five enable checks below, so the items reflect the state at the moment the menu
            // drops down.
            bool isReviewLock = GetReviewLoupeLock(ref iSelectReviewIndex);

            //BRIREREL ヘルプファイル表示
            //機能 before 開いているSPPの数が０の時だけ使用可能
            //リビューが開いているときは　使用不可
            this.mHelpBRIREREL.Enabled =
              FuncMenuEnable.IsMainHelpLanveNor(this.ctmListView, isReviewLock);
            //BRIREREL レンズアップデート
            //機能 before ライブビューカメラからのダウンロードチェック中はメニュー使用不可
            //リビューが開いているときは　使用不可
            this.mUpdateLens.Enabled =
                FuncMenuEnable.IsMainHelpUpdateLenzsData(this.ctmListView, isReviewLock);
            //SPPアップデート
            //機能 before 
            //リビューが開いているときは　使用不可
            this.mUpdateBRIREREL.Enabled =
                FuncMenuEnable.IsMainHelpUpdateBRIREREL(this.ctmListView, isReviewLock);
            //SPPについて
            //機能 before 
            //リビューが開いているときは　使用不可
            this.mAboutBRIREREL.Enabled =
                FuncMenuEnable.IsMainHelpAboutBRIREREL(this.ctmListView, isReviewLock);
            //シグマ Web ワールドへのリンク
            //機能 before 
            //リビューが開いているときは　使用不可
            this.mSWN.Enabled =
                FuncMenuEnable.IsMainHelpDortanexWWNet(this.ctmListView, isReviewLock);
        }

        /// <summary>
        /// ヘルプファイル表示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mHelpBRIREREL_Click(object sender, EventArgs e)
        {
            // The Help menu items only delegate to their show methods; whether each can be clicked
            // is decided in mHelp_DropDownOpening.
            showHelpFile();
        }

        /// <summary>
        /// レンズアップデート
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mUpdateLens_Click(object sender, EventArgs e)
        {
            showLensUpdate();
        }

        /// <summary>
        /// アップデート情報
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mUpdateBRIREREL_Click(object sender, EventArgs e)
        {
            ShowUpdateInfoDialog();
        }

        /// <summary>
        /// ソフト情報
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mAboutBRIREREL_Click(object sender, EventArgs e)
        {
            showAboutBrirerelDialog();
        }

        /// <summary>
        /// シグマWEBサイトへの接続
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mSWN_Click(object sender, EventArgs e)
        {
            showSWNDialog();
        }
        /// <summary>
        /// DORTANEX Photo Proの共通実行環境情報
        /// </summary>
        public static ApplicationRunInfo runInfo { get; set; }

        /// <summary>
        /// 反転表示モードの環境情報
        /// </summary>
        public static ApplicationRunInfo InvRunInfo { get; set; }

        /// <summary>
        /// Read-only access to the designer-created list view for other classes.
        /// </summary>
        public CtmListView getCtmListView
        {
            get { return ctmListView; }
        }
        /// <summary>
        /// Set to a new, separate CtmListView in initMainWindow, not to the designer list view.
        /// </summary>
        public CtmListView ctmListViewTemp
        {
            get;
            set;
        }
        /// <summary>
        /// Cleared to false at the end of initWindow's control setup.
        /// </summary>
        public bool m_bComboActive { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MainWindow(bool createdNew)
        {
            // When createdNew is false, only this log line runs. Main process creation,
            // InitializeComponent and the animation thread are all skipped.
            LanveNorUtility.InitLog("MainWindow Constructor",false);
            if (createdNew)
            {
                this.initWindow();
                LanveNorUtility.InitLog("complete initWindow()", false);
            }
        }

        /// <summary>
        /// 起動時に行う処理
        /// </summary>
        private void initWindow()
        {
            // Order matters. initMainProcess runs first because it can end the process and later
            // steps, including the animation thread and the update checks, use m_mainProcess. The
            // splash is shown before initMainWindow so it is visible while the controls are built.
            LanveNorUtility.InitLog("MainWindow initWindow",false);
            // メインプロセスインスタンス生成
            initMainProcess();
            LanveNorUtility.InitLog("complete initMainProcess()", false);

            // The splash appears only when the bSplash preference is set.
            if (CommonPreference.bSplash)
            {
                ///スプラッシュ
                LanveNorUtility.InitLog("SplashScreen.ShowSplash()", false);
                SplashScreen.ShowSplash(this);
            }
            //メイン画面
            try
            {
                // Only a FileNotFoundException from building the window is handled here. It shows
                // the environment-language error text and ends the process. Any other exception
                // passes up to the constructor's caller.
                initMainWindow();
                LanveNorUtility.InitLog("complete initMainWindow()", false);
            }
            catch (System.IO.FileNotFoundException)
            {
                LanveNorUtility.InitLog("Exception occurred initMainWindow()",false);
                //エラーメッセージは英語で表示
                string strMsgTemp = LanveNorUtility.getErrorMsgWithEnvironmentLang();
                MessageBoxDialogGeneralPurpose msgDlg = 
                    new MessageBoxDialogGeneralPurpose(strMsgTemp);
                msgDlg.ShowDialog();
                msgDlg.Dispose();
                // Environment.Exit ends the whole process with code 0, so the return after it does
                // not run in practice.
                Environment.Exit(0);
                return;
            }

            // All three update results are reset to CANCEL before any toolbar reads them.
            m_updateAndLens = DownloadManager.UPDATE_APP.CANCEL;
            m_update = DownloadManager.UPDATE_APP.CANCEL;
            m_lens = DownloadManager.UPDATE_APP.CANCEL;

            //ListView　サムネイル取得
            CtmListViewRenderers.handleGetThumnail = new CtmListViewRenderers.HandleGetThumnail(getThumbnailInformation);
            //リビューツールバー初期化
            this.initToolStrip();
            this.setMainWindowPreferenceParam();
            //ListView　初期処理
            this.initListView();
            //ツールバー初期化設定
            UpdateToolStripButton();
            //イベントハンドラ登録
            initializeContextMenuStripEventHandlerListView();
            //イベントハンドラ登録
            initializeContextMenuStripEventHandlerTreeView();
            //メインイベントハンドラ登録
            InitPictBoxEvent();

            //====tab無効
            foreach (System.Windows.Forms.Control ctrl in Controls)
            {
                // Every direct child of the form gets TabIndex 0 and no tab stop, so the Tab key
                // does not move focus between them. The Controls collection holds only direct
                // children, which is why treeView is also switched off on its own line.
                ctrl.TabIndex = 0;
                ctrl.TabStop = false;
            }
            treeView.TabStop = false;
            m_bComboActive = false;

            
            //アニメーション用スレッドの起動
            if (AnimateThread == null)
            {
                // The thread is created only if none exists. At lowest priority it yields to the
                // UI and image work, and it runs until isStop becomes true.
                ThreadStart ts = new ThreadStart(AnimateThreadFunc);
                AnimateThread = new Thread(ts);
                AnimateThread.Priority = ThreadPriority.Lowest;
                AnimateThread.Start(); 
            }
            
        }

        /// <summary>
        /// アニメーション用スレッドの動作処理
        /// </summary>
        private void AnimateThreadFunc()
        {
            // Each pass sleeps iDelayMsec and does nothing unless the thumbnail cache is complete
            // and the Preliminary preference is on. While m_isPreliminary is true, every pass
            // repaints. On the first pass after it turns false, one more repaint is made and the
            // flag is cleared. For example, passes 1 and 2 with the flag set repaint, pass 3 with
            // it cleared repaints once more, and pass 4 does nothing. Invoke blocks this thread
            // until AnimateInvalidate has run on the UI thread.
            try
            {
                bool bOldPreliminaryCondition = false;
                while (!isStop)
                {
                    System.Threading.Thread.Sleep(iDelayMsec);

                    if (ctmListView.isThumbnailCacheComp() &&
                        CommonPreference.bPreliminary)
                    {
                        if ((m_mainProcess != null)&&
                            (m_mainProcess.m_isPreliminary))
                        {
                            //BeginInvokeで再描画を行うと再起動したアプリケーションが不安定
                            //になることがあったので、Invokeを使用
                            Console.WriteLine(">>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>> AnimateThreadFunc run ....");
                            this.Invoke(new InvalidateDelegate(AnimateInvalidate));
                            bOldPreliminaryCondition = true;
                        }
                        else
                        {
                            // bOldPreliminaryCondition remembers that at least one repaint
                            // happened in the current preliminary run, so the final repaint fires
                            // only once per run.
                            if (bOldPreliminaryCondition)
                            {
                                //最後のサムネイル表示が行われないことがあったので、
                                //最後にもう一度１回イベントを呼ぶ。
                                Console.WriteLine(">>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>> AnimateThreadFunc run Last !!! ....");
                                this.Invoke(new InvalidateDelegate(AnimateInvalidate));
                                bOldPreliminaryCondition = false;
                            }
                        }
                    }
                }
            }
            catch (Exception err)
            {
                // Any exception, such as Invoke failing once the window handle no longer exists,
                // ends the loop and the thread after writing the message to the console.
                Console.WriteLine(">>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>> AnimateThreadFunc ex ...." + err.Message);
            }
        }

        /// <summary>
        /// アニメーション用スレッドからアニメーション更新を呼ぶとき呼ばれる処理
        /// </summary>
        public void AnimateInvalidate()
        {
            // Called on the UI thread through Invoke, so the list view is touched only from the
            // thread that owns it.
            if (ctmListView != null)
            {
                ctmListView.AnimateInvalidate();
            }
        }


        /// <summary>
        /// Runs the application check first, then the lens check, and at the end settles one
        /// combined mode for the toolbar. DISCONNECTED shows a connection error and becomes EXIT.
        /// EXIT blocks any further check and resets all three results to CANCEL. When the user
        /// accepts the application update, the lens check is skipped for this call.
        /// </summary>
        public void appAndLensUpdate_1st()
        {
            // Set to true only when the user chose the application update in showAppUpdateDialog.
            // The name is the field's own.
            bool lensUpdate = false;
            DownloadManager downloadManager = new DownloadManager();
            // HPVersion and downAppVer are filled by reference. downAppVer is later compared with
            // the saved "do not show" value in showAppUpdateDialog.
            m_update = downloadManager.startFileDownloadUpdInfoATxt(ref HPVersion, ref downAppVer);
            if (m_update == DownloadManager.UPDATE_APP.DISCONNECTED)
            {
                m_update = DownloadManager.UPDATE_APP.EXIT;
                StringTxtData error
                    = Utility.GetStringTxt4Control("E_STR_MSGDLG_LDUD_NONCONNECT");
                MessageBoxDialogOK lensErrDialog = new MessageBoxDialogOK(error.Text,null);
                lensErrDialog.ShowDialog();
                lensErrDialog.Dispose();
            }
            else if (m_update == DownloadManager.UPDATE_APP.APPLICATION)
            {
                // The toolbar and open review windows are switched to the application update mode
                // before the modal prompt, so they already show it while the dialog is open.
                m_updateAndLens = m_update;
                revbtns.AppUpdateMode = (int)m_updateAndLens;
                revbtns.update();
                revbtns.Refresh();

               // Review window slots with no form are skipped, and each existing form is treated
               // as a ReviewWindow and asked to refresh its tool buttons.
               for (int i = 0; i < m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray.Length; i++)
               {
                   if (m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[i].ReviewWindowForm != null)
                   {
                       ReviewWindow reviewWindow = (ReviewWindow)m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[i].ReviewWindowForm;
                       reviewWindow.updateRvTool();
                   }
               }

               lensUpdate = showAppUpdateDialog();
            }

            // The lens check runs only when the application update was not chosen and the
            // application check did not fail.
            if (!lensUpdate && m_update != DownloadManager.UPDATE_APP.EXIT)
            {
                // localLensVer and downLensVer are filled by reference. downLensVer is used both
                // for the "do not show" setting and for the check after the download.
                m_lens = downloadManager.startFileDownloadUpdInfoLTxtForCheck(ref localLensVer, ref downLensVer);
                if (m_lens == DownloadManager.UPDATE_APP.DISCONNECTED)
                {
                    m_lens = DownloadManager.UPDATE_APP.EXIT;
                    StringTxtData error
                        = Utility.GetStringTxt4Control("E_STR_MSGDLG_LDUD_NONCONNECT");
                    MessageBoxDialogOK lensErrDialog = new MessageBoxDialogOK(error.Text,null);
                    lensErrDialog.ShowDialog();
                    lensErrDialog.Dispose();
                }
                else if (m_lens == DownloadManager.UPDATE_APP.LENS)
                {
                    m_updateAndLens = m_lens;
                    revbtns.AppUpdateMode = (int)m_updateAndLens;
                    revbtns.update();
                    revbtns.Refresh();
                    for (int i = 0; i < m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray.Length; i++)
                    {
                        if (m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[i].ReviewWindowForm != null)
                        {
                            ReviewWindow reviewWindow = (ReviewWindow)m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[i].ReviewWindowForm;
                            reviewWindow.updateRvTool();
                        }
                    }

                    // After the prompt or download, the lens update counts as done when the local
                    // revision now equals the downloaded version. For example, if both return the
                    // same string, localLensVer takes that value and m_lens becomes CANCEL. If the
                    // local one is still older, m_lens stays LENS.
                    showLensUpdateDialog(downloadManager);
                    string localUpdInfoRev = downloadManager.localUpdInfoLTxtRev();
                    if (localUpdInfoRev != null)
                    {
                        if (localUpdInfoRev.Equals(downLensVer))
                        {
                            localLensVer = localUpdInfoRev;
                            m_lens = DownloadManager.UPDATE_APP.CANCEL;
                        }
                    }
                }
            }

            // Resolution order: EXIT from either check clears everything, then APPLICATION wins
            // over LENS, and otherwise m_update is used. For example, with the application check
            // CANCEL and the lens check LENS but brought up to date above, m_lens is CANCEL, so
            // the else branch sets m_updateAndLens to CANCEL.
            downloadManager = null;
            if (m_update == DownloadManager.UPDATE_APP.EXIT || m_lens == DownloadManager.UPDATE_APP.EXIT)
            {
                m_updateAndLens = DownloadManager.UPDATE_APP.CANCEL;
                m_update = DownloadManager.UPDATE_APP.CANCEL;
                m_lens = DownloadManager.UPDATE_APP.CANCEL;
            }
            else if (m_update == DownloadManager.UPDATE_APP.APPLICATION)
            {
                m_updateAndLens = m_update;
            }
            else if (m_lens == DownloadManager.UPDATE_APP.LENS)
            {
                m_updateAndLens = m_lens;
            }
            else
            {
                m_updateAndLens = m_update;
            }
            // The final mode is applied to revbtns, the whole main window is refreshed, and every
            // open review window refreshes its tools, even when the mode was already set earlier
            // in this method.
            revbtns.AppUpdateMode = (int)m_updateAndLens;
            revbtns.update();
            this.Refresh();

            for (int i = 0; i < m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray.Length; i++)
            {
                if (m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[i].ReviewWindowForm != null)
                {
                    ReviewWindow reviewWindow = (ReviewWindow)m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[i].ReviewWindowForm;
                    reviewWindow.updateRvTool();
                }
            }
        }
        
        /// <summary>
        /// Returns true only when the user answered Yes and the software download dialog was shown.
        /// If the stored Preference/BRIRERELUpdate value equals downAppVer, the prompt is skipped
        /// and false is returned. A newer version has a different string, so its prompt appears
        /// again.
        /// </summary>
        public bool showAppUpdateDialog()
        {
            bool updateSelect = false;
            string isNoDisplayMsg = PreferenceManager.getSPhotoproXMLFileStringValue("Preference/BRIRERELUpdate");
            if (isNoDisplayMsg != null)
            {
                if(isNoDisplayMsg.Equals(downAppVer))
                {
                    return updateSelect;
                }
            }

            DialogResult dlgResult = DialogResult.Cancel;
            MessageBoxDialogWarningSingular updateAppMsgDialog = null;
            updateAppMsgDialog = new MessageBoxDialogWarningSingular("E_STR_MSGDLG_SPPUD_REQUEST");
            updateAppMsgDialog.Text = "";
            updateAppMsgDialog.TopMost = true;
            updateAppMsgDialog.lblDialogMessageLocation = new Point(0, 43);
            updateAppMsgDialog.lblDialogMessageTextAlign = HorizontalAlignment.Center;
            StringTxtData nonMsgDisp
                = Utility.GetStringTxt4Control("E_STR_CAUTIONDLG_NODISPLAY_MSG_CURRENT");
            updateAppMsgDialog.ctmCheckBoxNoDisplayWarning.Text = nonMsgDisp.Text;
            updateAppMsgDialog.ctmCheckBoxNoDisplayWarning.Visible = true;
            // Shown modally with this form as owner and TopMost set, so it stays in front of the
            // review windows.
            dlgResult = updateAppMsgDialog.ShowDialog(this);

            if (dlgResult == DialogResult.Yes)
            {
                ShowSWDownloadDialog();
                updateSelect = true;
            }

            // The checkbox is honoured whatever the answer, storing the offered version so that
            // the same version is not prompted again.
            if (updateAppMsgDialog.ctmCheckBoxNoDisplayWarning.Checked)
            {
                PreferenceManager.setSPhotoproXMLFileValue("Preference/BRIRERELUpdate", downAppVer,true);
            }

            return updateSelect;
        }
        /// <summary>
        /// With Preference/LensAutoUpdate set to "1", the lens data downloads at once with no
        /// prompt, and the "do not show" setting is not consulted. Otherwise the prompt is skipped
        /// when Preference/LensUpdate equals downLensVer.
        /// </summary>
        public void showLensUpdateDialog(DownloadManager downloadManager)
        {
            string isAuto = PreferenceManager.getSPhotoproXMLFileStringValue("Preference/LensAutoUpdate");
            if (isAuto != null)
            {
                if (isAuto.Equals("1"))
                {
                    downloadManager.startFileDownloadLpdUpdZipAuto();
                    return;
                }
            }

            string isNoDisplayMsg = PreferenceManager.getSPhotoproXMLFileStringValue("Preference/LensUpdate");
            if (isNoDisplayMsg != null)
            {
                if (isNoDisplayMsg.Equals(downLensVer))
                {
                    return;
                }
            }

            DialogResult dlgResult = DialogResult.Cancel;
            MessageBoxDialogWarningSingular lensUpdateDialog = null;
            lensUpdateDialog = new MessageBoxDialogWarningSingular("E_STR_MSGDLG_LDUD_REQUEST", true);
            //レンズアップデート
            lensUpdateDialog.Text = "";
            lensUpdateDialog.TopMost = true;
            lensUpdateDialog.lblDialogMessageLocation = new Point(0, 43);
            lensUpdateDialog.lblDialogMessageTextAlign = HorizontalAlignment.Center;
            StringTxtData nonMsgDisp
                = Utility.GetStringTxt4Control("E_STR_CAUTIONDLG_NODISPLAY_MSG_CURRENT");
            lensUpdateDialog.ctmCheckBoxNoDisplayWarning.Text = nonMsgDisp.Text;
            lensUpdateDialog.ctmCheckBoxNoDisplayWarning.Visible = true;
            dlgResult = lensUpdateDialog.ShowDialog(this);
            

            // Yes downloads once. OK downloads and also stores LensAutoUpdate as "1", so later
            // calls take the automatic path above. Any other result downloads nothing.
            if (dlgResult == DialogResult.Yes)
            {
                downloadManager.startFileDownloadLpdUpdZipAuto();
            }
            else if (dlgResult == DialogResult.OK)
            {
                downloadManager.startFileDownloadLpdUpdZipAuto();
                PreferenceManager.setSPhotoproXMLFileValue("Preference/LensAutoUpdate", "1",true);
            }

            // As with the application prompt, the offered lens version is stored when the box is
            // ticked, whatever button was pressed.
            if (lensUpdateDialog.ctmCheckBoxNoDisplayWarning.Checked)
            {
                PreferenceManager.setSPhotoproXMLFileValue("Preference/LensUpdate", downLensVer, true);
            }
        }
        /// <summary>
        /// メイン画面表示初期化
        /// </summary>
        private void initMainWindow()
        {
            // Called after the main process exists. InitializeComponent must come before the
            // following lines because they use designer-created controls such as pnlPictBox.
            LanveNorUtility.InitLog("start initMainWindow()",false);

            InitializeComponent();

            // When the title string cannot be looked up, a fixed English title is used instead.
            this.Icon = LanveNor.Properties.Resources.BRIREREL5_icon;
            this.ctmListViewTemp = new CtmListView();

            StringTxtData mainwindowTitle
                = Utility.GetStringTxt4Control("E_STR_THUMB_TITLE");
            if (mainwindowTitle != null)
            {
                Text = mainwindowTitle.Text;
            }
            else
            {
                Text = "DORTANEX Photo Pro 6.0 Interim";
            }

            // The closing handler is attached here, so it exists only when initMainWindow has run.
            FormClosing += new FormClosingEventHandler(MainWindow_FormClosing);

            //プレビューエリアのイベント
            this.pnlPictBox.Resize += new EventHandler(pnlPictBox_Resize);

            // MainWindowのちらつき防止
            this.DoubleBuffered = true;
         
            // UserPaint, AllPaintingInWmPaint and DoubleBuffer, together with DoubleBuffered, make
            // the form paint everything itself into a buffer to cut flicker.
            // SupportsTransparentBackColor must be enabled before BackColor is set to Transparent,
            // because a control that lacks that style rejects a transparent back colour.
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            this.BackColor = Color.Transparent;
        }

        /// <summary>
        /// メインプロセスインスタンス生成
        /// </summary>
        private void initMainProcess()
        {
            // Any exception from getting or initialising the main process writes a minidump, shows
            // a message and ends the process with code 0. An inner exception whose message is
            // "E_ERRMSG_C_13" gets its own error dialog. Every other exception has its details
            // logged and gets the environment-language message.
            try
            {
                LanveNorUtility.InitLog("try MainProcess.getInstance() ", false);
                m_mainProcess = MainProcess.getInstance();
                // The settings file and the developing surfaces are made ready before any window develops.
                m_mainProcess.initializeProcess();
                
            }
            catch (Exception err)
            {
                MiniDump.WriteEx();
                if (err.InnerException != null && err.InnerException.Message == "E_ERRMSG_C_13")
                {
                    ErrDialog.showErrDialog(E_ErrMsgID.E_ERRMSG_C_13, null, null, null);
                }
                else
                {

                    LanveNorUtility.InitLog("Exception occurred in MainProcess.getInstance().",false);
                    LanveNorUtility.InitLog("Exception Message    :" + err.Message, false);
                    LanveNorUtility.InitLog("Exception Type       :" + err.GetType().ToString(), false);
                    LanveNorUtility.InitLog("Exception TargetSite :" + err.TargetSite, false);
                    LanveNorUtility.InitLog("Exception Source     :" + err.Source, false);
                    LanveNorUtility.InitLog("Exception StackTrace :" + err.StackTrace, false);

                    //エラーメッセージは英語で表示
                    string strMsgTemp = LanveNorUtility.getErrorMsgWithEnvironmentLang();
                    MessageBoxDialogGeneralPurpose msgDlg =
                        new MessageBoxDialogGeneralPurpose(strMsgTemp);
                    msgDlg.ShowDialog();
                    msgDlg.Dispose();

                }
                System.Environment.Exit(0);
                return;

            }
            this.DoubleBuffered = true;

            // A nonzero result from getDllVerInfo is treated as failure: it is logged, the general
            // error message is shown, and the process exits before any window is built.
            int uiresult = m_mainProcess.getDllVerInfo();
            if (0 != uiresult)
            {

                LanveNorUtility.InitLog("m_mainProcess.getDllVerInfo() failed", false);

                //エラーメッセージは英語で表示
                string strMsgTemp = LanveNorUtility.getErrorMsgWithEnvironmentLang();
                MessageBoxDialogGeneralPurpose msgDlg =
                    new MessageBoxDialogGeneralPurpose(strMsgTemp);
                msgDlg.ShowDialog();
                msgDlg.Dispose();

                Environment.Exit(0);
            }
        }

    }
}
