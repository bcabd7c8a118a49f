/*
 * Builds and wires the main window's controls at startup, restores its saved layout, and keeps the
 * selection status text current. initToolStrip picks the small, mid or large toolbar,
 * review-button and slider controls from CommonPreference.eCharIconSize, docks them into the upper
 * and lower tool strips, and copies their buttons into form fields bound to this window's
 * handlers. It must run before initListView, which uses pnlThumbBottom2 and ToolTipFilter, and
 * before setMainWindowMenuViewMenu, which uses m_ThumbSlider. A launch from another application
 * leaves an ApplicationRunInfo in the static runInfo; setExternalAppRun points the tree at its
 * folder and queues Application_Idle, which selects the file in the list view or re-queues itself
 * for up to three retries. Every idle pass that stops retrying clears InvRunInfo and creates the
 * file-conversion client channel. MainWindowUpdate rewrites the bottom label with the selection
 * count and total size in megabytes.
 */
using LanveNor.Common;
using LanveNor.Main.MainProcess;
using LanveNor.Manager.FileIOManager;
using LanveNor.Ui.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.Forms;
using LanveNor.Ui.UiParts;
using LanveNor.Ui.Utilities;
using LanveNor.Ui.View;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Windows.Forms;
using LanveNor.Manager.PreferenceManager;

namespace LanveNor
{
	public partial class MainWindow : Form
	{
        private void initToolStrip()
		{
            // Writes a startup log entry marking the start of toolbar setup.
            LanveNorUtility.InitLog("start initToolStrip()");
            // アイコンの読み込み
            CtmMwToolBtnsS ToolBtnsCurrent = null;
            CtmMwToolThumbS ToolThumbSliderCurrent = null;
            int errCode = 0; 
            
            // Loads the saved folder-directory list from preferences before any control is built.
            MainWindowPreference.readXmlArrayFolderDir();

            //上フレームの初期化
            StringTxtData stTmp;
            // The upper tree combo keeps the colour and font family of its text resource but
            // always uses a 7-point font, whatever the icon size.
            stTmp = Utility.getStringTxt(StringTextEnums.TREEUPPER.ToString());
            cmbTreeUpper.Font = new Font(stTmp.StringFont.Name, 7);
            cmbTreeUpper.ForeColor = stTmp.StringColor;
            cmbTreeUpper.changeIconSize();

            // These handlers go on the combo's inner edit box, not on the combo, so typing and
            // focus changes in the editable part reach this window.
            cmbTreeUpper.editSelectedItem.KeyDown += editSelectedItem_KeyDown;
            cmbTreeUpper.editSelectedItem.TextChanged += editSelectedItem_TextChanged;
            cmbTreeUpper.editSelectedItem.Enter += editSelectedItem_Enter;
            cmbTreeUpper.editSelectedItem.Leave += editSelectedItem_Leave;

            // This panel sits inside the bottom thumbnail label, docked right at 420 pixels;
            // initListView may later swap in the filter-state image and resize it to fit.
            pnlThumbBottom2 = new System.Windows.Forms.Panel();
            pnlThumbBottom2.Parent = lblThumbBottom;
            pnlThumbBottom2.BackColor = Color.Transparent;
            pnlThumbBottom2.BackgroundImageLayout = ImageLayout.None;
            pnlThumbBottom2.Dock = DockStyle.Right;
            pnlThumbBottom2.Width = 420;

            // Shared by the filter panel in initListView: hovering waits 1000 ms before the tip
            // appears and the tip stays for 10 seconds.
            ToolTipFilter = new System.Windows.Forms.ToolTip();
            ToolTipFilter.InitialDelay = 1000;
            ToolTipFilter.ReshowDelay = 1000;
            ToolTipFilter.AutoPopDelay = 10000;
            ToolTipFilter.ShowAlways = false;

            StringTxtData stTmp1;
            // The bInitialized flag loads the label font and format strings only once, so running
            // this method again keeps the stored strings.
            if (lblThumbBottom.bInitialized == false)
            {
                stTmp = Utility.getStringTxt(StringTextEnums.MWSTARTUP_LIST_COUNT.ToString());
                stTmp1 = Utility.getStringTxt(StringTextEnums.MWSTARTUP_LIST_SIZE.ToString());
                lblThumbBottom.Font = stTmp.StringFont;
                lblThumbBottom.ForeColor = stTmp.StringColor;
                // The plural and singular count formats and the size format are kept in fields and
                // later filled in by MainWindowUpdate through String.Format.
                m_str0_lblBottom_left_m = stTmp.Text;
                m_str1_lblBottom_left = stTmp1.Text;

                stTmp = Utility.getStringTxt(StringTextEnums.MWSTARTUP_LIST_COUNT_S.ToString());
                m_str0_lblBottom_left_s = stTmp.Text;

                lblThumbBottom.bInitialized = true;
            }

            // One chained assignment gives all four labels and the combo the same icon-size
            // setting from CommonPreference.
            lblTreeBottom.eCharIconSize = lblThumbBottom.eCharIconSize = cmbTreeUpper.eIconSize = lblThumbUpper.eCharIconSize = CommonPreference.eCharIconSize;

            // Each size branch sets matching values: mid uses 60-pixel strips, 26-pixel labels,
            // 8-point fonts and a 940×600 minimum window size.
            if (CommonPreference.eCharIconSize == ECharIconSize.E_CHARICON_SIZE_MID)
            {
                // The chained assignment gives the bottom and upper strips the same height.
                frmToolStripBottom.Height =
                frmToolStripUpper.Height = 60;

                ToolBtnsCurrent = new CtmMwToolBtnsM();
                revbtns = new CtmMwToolOpenRvBtnsM();
                // The review-button control receives the current update-and-lens mode as an int.
                revbtns.AppUpdateMode = (int)m_updateAndLens;
                ToolThumbSliderCurrent = new CtmMwToolThumbM();
                ToolThumbSliderCurrent.Location = new System.Drawing.Point(0, 8);
                
                
                lblThumbUpper.Height = 26;
                cmbTreeUpper.Height = 26;
                lblThumbBottom.Height = 26;
                lblTreeBottom.Height = 26;
                lblThumbUpper.Font = new System.Drawing.Font(lblThumbUpper.Font.Name, 8);
                lblThumbBottom.Font = new System.Drawing.Font(lblThumbBottom.Font.Name, 8);
                lblTreeBottom.Font = new System.Drawing.Font(lblTreeBottom.Font.Name, 8);
                // errCode follows the chosen size: 8 here, 9 for large, 7 otherwise.
                errCode = 8;

                // The minimum size set here is also what setMainWindowViewPosition falls back to
                // when the saved position is rejected.
                this.MinimumSize = new System.Drawing.Size(940, 600);
            }
            else if (CommonPreference.eCharIconSize == ECharIconSize.E_CHARICON_SIZE_LARGE)
            {
                // Large: 66-pixel strips, 30-pixel labels, 9-point fonts and a wider 1049×600
                // minimum.
                frmToolStripBottom.Height =
                frmToolStripUpper.Height = 66;

                ToolBtnsCurrent = new CtmMwToolBtnsL();
                revbtns = new CtmMwToolOpenRvBtnsL();
                revbtns.AppUpdateMode = (int)m_updateAndLens;
                ToolThumbSliderCurrent = new CtmMwToolThumbL();
                ToolThumbSliderCurrent.Location = new System.Drawing.Point(0, 8);

                lblThumbUpper.Height = 30;
                cmbTreeUpper.Height = 30;
                lblThumbBottom.Height = 30;
                lblTreeBottom.Height = 30;
                lblThumbUpper.Font = new System.Drawing.Font(lblThumbUpper.Font.Name, 9);
                lblThumbBottom.Font = new System.Drawing.Font(lblThumbBottom.Font.Name, 9);
                lblTreeBottom.Font = new System.Drawing.Font(lblThumbBottom.Font.Name, 9);
                errCode = 9;

                this.MinimumSize = new System.Drawing.Size(1049, 600);
            }
            else
            {
                // Any other icon-size value, small included, uses 52-pixel strips, 20-pixel
                // labels, 7-point fonts and a 940×600 minimum.
                frmToolStripBottom.Height =
                frmToolStripUpper.Height = 52;

                ToolBtnsCurrent = new CtmMwToolBtnsS();
                revbtns = new CtmMwToolOpenRvBtnsS();
                revbtns.AppUpdateMode = (int)m_updateAndLens;
                ToolThumbSliderCurrent = new CtmMwToolThumbS();
                ToolThumbSliderCurrent.Location = new System.Drawing.Point(0, 8);

                lblThumbUpper.Height = 20;
                cmbTreeUpper.Height = 20;
                lblThumbBottom.Height = 20;
                lblTreeBottom.Height = 20;
                lblThumbUpper.Font = new System.Drawing.Font(lblThumbUpper.Font.Name, 7);
                lblThumbBottom.Font = new System.Drawing.Font(lblThumbBottom.Font.Name, 7);
                lblTreeBottom.Font = new System.Drawing.Font(lblTreeBottom.Font.Name, 7);
                errCode = 7;

                this.MinimumSize = new System.Drawing.Size(940, 600);
            }

            // The slider control is first parented to the upper strip, but adding it to
            // frmToolStripBottom.Controls below reparents it, because a WinForms control has only
            // one parent. It therefore ends up in the bottom strip.
            m_MultiCtrlRight = ToolThumbSliderCurrent;
            m_MultiCtrlRight.Parent = frmToolStripUpper;

            // The button group is docked left and the review buttons right, so both stay at the
            // ends of the upper strip when it is resized.
            frmToolStripUpper.Controls.Add(ToolBtnsCurrent);
            frmToolStripUpper.Controls.Add(revbtns);
            ToolBtnsCurrent.Dock = DockStyle.Left;
            revbtns.Dock = DockStyle.Right;
            // Each button field points at the button inside the chosen size variant, so every
            // variant routes to the same handlers and later code can use the fields without
            // knowing the size.
            btnImgSave = ToolBtnsCurrent.btnImgSave;
            btnImgSave.Click += new EventHandler(this.btnImgSave_Click);

            btnInfo = ToolBtnsCurrent.btnInfo;
            btnInfo.Click += new EventHandler(this.btnInfo_Click);

            btnPrt = ToolBtnsCurrent.btnPrt;
            btnPrt.Click += new EventHandler(this.btnPrt_Click);

            btnSlideShow = ToolBtnsCurrent.btnSlideShow;
            btnSlideShow.Click += new EventHandler(this.btnSlideShow_Click);

            btnRotate_L = ToolBtnsCurrent.btnRotate_L;
            btnRotate_L.Click += new EventHandler(this.btnRotate_L_Click);

            btnDelete = ToolBtnsCurrent.btnDelete;
            btnDelete.Click += new EventHandler(this.btnDelete_Click);

            btnLock = ToolBtnsCurrent.btnLock;
            btnLock.Click += new EventHandler(this.btnLock_Click);

            btnMono = ToolBtnsCurrent.btnMono;
            btnMono.Click += new EventHandler(this.btnMono_Click);

            btnRotate_R = ToolBtnsCurrent.btnRotate_R;
            btnRotate_R.Click += new EventHandler(this.btnRotate_R_Click);

            btnMark = ToolBtnsCurrent.btnMark;
            btnMark.Click += new EventHandler(this.btnMark_Click);

            // The review, non-review and update-info buttons come from the review-button control,
            // not from the main button group.
            btnReview = revbtns.btnReview;
            btnReview.Click += new EventHandler(this.btnReview_Click);

            btnNReview = revbtns.btnNReview;
            btnNReview.Click += new System.EventHandler(this.btnNReview_Click);

            btnUpdateInfo = revbtns.btnUpdateInfo;
            btnUpdateInfo.Click += new System.EventHandler(this.btnUpdateInfo_Click);


            //下フレームの初期化
            frmToolStripBottom.Controls.Add(ToolThumbSliderCurrent);

            //スライダー
            toolStripMultiSlider = ToolThumbSliderCurrent.toolStripMultiSlider;

            // The bottom-strip list and thumbnail-layout buttons handle both Click and MouseUp.
            btnBtmList = ToolThumbSliderCurrent.btnBtmList;
            btnBtmList.Click += new System.EventHandler(this.btnBtmList_Click);

            btnBtmDispThumb = ToolThumbSliderCurrent.ctmBtnDispThumb;
            btnBtmDispThumb.Click += new EventHandler(ctmBtnDispThumb_Clic);
            btnBtmDispThumb.MouseUp += new MouseEventHandler(ctmBtmDispThumb_MouseUp);

            btnBtmThumbHorizontal = ToolThumbSliderCurrent.ctmBtnThumbHorizontal;
            btnBtmThumbHorizontal.Click += new EventHandler(ctmBtnThumbHorizontal_Clic);
            btnBtmThumbHorizontal.MouseUp += new MouseEventHandler(ctmBtnThumbHorizontal_MouseUp);

            btnBtmThumbVertical = ToolThumbSliderCurrent.ctmBtnThumbVertical;
            btnBtmThumbVertical.Click += new EventHandler(ctmBtnThumbVertical_Clic);
            btnBtmThumbVertical.MouseUp += new MouseEventHandler(ctmBtnThumbVertical_MouseUp);			   

            // The fit-in and same-size buttons are reached through m_MultiCtrlRight, which is the
            // same slider control object; btnSame is routed to btnFull_Click.
            m_MultiCtrlRight.btnFitin.Click += new EventHandler(this.btnFitin_Click);
            m_MultiCtrlRight.btnSame.Click += new EventHandler(this.btnFull_Click);

            btnBtmDispSync = ToolThumbSliderCurrent.ctmBtnDispSync;
            btnBtmDispSync.Click += new EventHandler(ctmBtnDispSync_Click);

            btnBtmImgComp = ToolThumbSliderCurrent.ctmBtnImgComp;
            btnBtmImgComp.Click += new EventHandler(ctmBtnImgComp_Click);

            cmbBtmViewMode = ToolThumbSliderCurrent.ctmCmbViewMode;
            cmbBtmViewMode.SelectedIndexChanged += new EventHandler(cmbBtmViewMode_SelectedIndexChanged);

            cmbBtmZoom = ToolThumbSliderCurrent.ctmCmbZoom;
            cmbBtmZoom.SelectedIndexChanged += new EventHandler(cmbBtmZoom_SelectedIndexChanged);
            
            
            // ベストモードツールバーボタンの初期化
            btnBtmDispSync.Enabled = false;
            // Display sync and view-mode selection start disabled.
            cmbBtmViewMode.Enabled = false;

            // With AutoSize off and AutoEllipsis on, a long file description in the upper label is
            // cut off with an ellipsis instead of widening the label.
            lblThumbUpper.AutoSize = false;
            lblThumbUpper.AutoEllipsis = true;
            lblTreeBottom.Text = "";
            lblThumbUpper.Text = ""; // 起動直後に項目が0個だからクリアにしておく
            lblThumbBottom.Text = "";

            // ToolStripManager.Renderer is the renderer for every ToolStrip in ManagerRenderMode,
            // so square edges apply application-wide, not just to this window.
            CtmToolStripProfessionalRenderer ctmRenderer = new CtmToolStripProfessionalRenderer();
            //角を丸くするかどうか 
            ctmRenderer.RoundedEdges = false;
            //設定を反映させる
            ToolStripManager.Renderer = ctmRenderer;

            // m_ThumbSlider is the same slider as toolStripMultiSlider: range 0 to
            // imThumbLarge_ClickValue in steps of 1, starting at 10.
            m_ThumbSlider = ToolThumbSliderCurrent.toolStripMultiSlider;
            m_ThumbSlider.SliderMax = imThumbLarge_ClickValue;
            m_ThumbSlider.SliderMin = 0;
            m_ThumbSlider.SliderStep = 1;
            // ctmSlider_ValueChanged is attached only after these values are set, so this starting
            // value does not reach the handler; the saved size is applied later by
            // setMainWindowMenuViewMenu.
            m_ThumbSlider.SliderValue = 10;
            //ハンドラ登録  
            m_ThumbSlider.ctmSlider.ValueChanged += new EventHandler(ctmSlider_ValueChanged);

            // コンパレートボタンの初期化
            string sKey = StringTextEnums.TOOLTIP_TOOLCOMPARE.ToString();
            // Looks up the compare-button tooltip text by key, then its text data when the text is
            // found.
            string sCompChar = StringTextUtility.GetStringText(sKey);
            if (sCompChar != null)
            {
                StringTxtData CompCharData = PreferenceManager.getStringTxtData(sCompChar);
            }
        
		}

		/// <summary>
		/// Initializes the folder tree, attaches its handlers, then chooses the starting folder.
		/// </summary>
		private void initTreeView()
		{
            //ツリーの初期化
            treeView.initCtmTreeView();

		    // Clears the current path before the tree selects a starting node.
		    m_path = null;

            // Handlers are attached before the starting path is set, so any selection made while
            // setting it reaches treeWnd_AfterSelect.
            treeView.treeWnd.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(treeWnd_AfterSelect);
            treeView.treeWnd.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(treeWnd_AfterLabelEdit);
            treeView.treeWnd.BeforeLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(treeWnd_BeforeLabelEdit);
            treeView.treeWnd.MouseDown += new System.Windows.Forms.MouseEventHandler(treeWnd_MouseDown);
            treeView.treeWnd.RenameNode += new LanveNor.Ui.Control.CtmTreeViewWnd.ChangeRenameHandler(treeWnd_Rename);
            // An external launch navigates to the launch folder through setExternalAppRun, which
            // also queues Application_Idle; otherwise the last saved folder is restored.
            if (runInfo != null)
            {
                setExternalAppRun(runInfo);
            }
            else
            {
                treeView.setTreeViewTargetNodePath(MainWindowPreference.sLastDir);
            }

            // MouseUp is attached only after the starting node has been chosen.
            treeView.treeWnd.MouseUp += new System.Windows.Forms.MouseEventHandler(treeWnd_MouseUp);
		}

        //listview初期化：アイドル時
        private void Application_Idle(object sender, System.EventArgs e)
        {
            // The handler removes itself first, so it runs once per registration; each retry below
            // adds it again for the next idle pass.
            Application.Idle -= new EventHandler(Application_Idle);

            // 起動時にDropボックスにファイルパスが入っていた場合はrunInfoがnullで返ってくるので、ここで移し替える。 
            if (runInfo == null && InvRunInfo !=null)
            {
                // The logged marker shows when the run info from setExternalAppRunInvoke replaced
                // a null runInfo.
                System.Console.WriteLine("!! null !!!");
                runInfo = InvRunInfo;
            }

            // The converter process is checked and started only on the first pass, not on retries.
            if (m_iExternalRetryCount == 0)
            {
                runFileConvertor();
            }

            // Runs on every pass, retries included.
            PaletteParam.createPaletteDialog();

            MainProcess MainProc = MainProcess.getInstance();
            // A launch that points into a CinemaDNG folder is dropped, so no file is selected and
            // the pass goes straight to creating the channel.
            if (runInfo != null && MainProc.isCinemaDNGFolder(runInfo.strPathDirectory))
            {
                runInfo = null;
            }
            MainProc = null;

            //外部アプリケーションから起動。
            if (runInfo != null)
            {
                // Reloads the list view so the launched file can be found by name.
                updateListView();

                LanveNorUtility.Log("runInfo.strPathFile:" + runInfo.strPathFile);

                if (ctmListView.SelectFileName(runInfo.strPathFile))
                {
                    // The review window opens only when the SCPLinkage preference is 0.
                    if (PreferenceManager.getSPhotoproXMLFileIntValue("Preference/SCPLinkage") == 0)
                    {
                        runReviewWindow(false);
                    }
                }
                else
                {
                    LanveNorUtility.Log("CtmListView does not have:" + runInfo.strPathFile + " So try updateListView()");
                    // Retries are allowed while the count is 0, 1 or 2, which gives three retries
                    // after the first pass. At 3 the pass logs a timeout and falls through to the
                    // final steps.
                    if (m_iExternalRetryCount < 3)
                    {
                        EmReturn status = 0;
                        FileIOReadWrite obj = new FileIOReadWrite();
                        // A zero status from openRead is the only result that adds the file to the
                        // list; any other status waits for the next idle pass.
                        status = obj.openRead(runInfo.strPathFile);
                        if (status == 0)
                        {
                            // If the file is already in the list but could not be selected yet,
                            // the pass waits for the next idle pass.
                            foreach (CtmListViewItem item in this.ctmListView.Items)
                            {
                                if (item.FileName.Equals(runInfo.strPathFile))
                                {
                                    Application.Idle += new EventHandler(Application_Idle);
                                    m_iExternalRetryCount++;
                                    return;
                                }
                            }
                            // The path is added for a trial, with layout suspended, so the state
                            // and format filters can be checked against it.
                            ctmListView.SuspendLayout();
                            ctmListView.Items.Add(runInfo.strPathFile);

                            // If either filter would hide the file, the added item, which is the
                            // last one, is removed and retrying stops with the same final steps as
                            // below.
                            if (isRemoveStateFilter())
                            {
                                ctmListView.Items.Remove(ctmListView.Items[ctmListView.Items.Count - 1]);
                                ctmListView.ResumeLayout();
                                InvRunInfo = null;
                                BusinessLogic.createFileConvClientChannel();
                                return;
                            }
                            else if (isRemoveFormatFilter())
                            {
                                ctmListView.Items.Remove(ctmListView.Items[ctmListView.Items.Count - 1]);
                                ctmListView.ResumeLayout();
                                InvRunInfo = null;
                                BusinessLogic.createFileConvClientChannel();
                                return;
                            }
                            else
                            {
                                // The file passes both filters, so it stays in the list and the
                                // next pass can select it.
                                ctmListView.ResumeLayout();
                                Application.Idle += new EventHandler(Application_Idle);
                                m_iExternalRetryCount++;
                                return;
                            }
                        }
                        Application.Idle += new EventHandler(Application_Idle);
                        m_iExternalRetryCount++;
                        return;
                    }
                    else
                    {
                        LanveNorUtility.Log("retry timeout");
                    }
                }
            }
            // Every pass that does not re-queue itself ends here: the launch info is cleared and
            // the file-conversion client channel is created.
            InvRunInfo = null;
            BusinessLogic.createFileConvClientChannel();
        }

        protected override void OnLoad(EventArgs e)
        {
            // Positioning runs after base.OnLoad, once the Load handlers have run and MinimumSize
            // has been set by initToolStrip.
            base.OnLoad(e);
            
            setMainWindowViewPosition();
        }
		
		
		/// <summary>
		/// Applies the saved thumbnail, sort and view-menu preferences; m_ThumbSlider must already
		/// exist.
		/// </summary>
		private void setMainWindowPreferenceParam()
		{
            LanveNorUtility.InitLog("start setMainWindowPreferenceParam()");
			setMainWindowMenuViewMenu();	
		}

        //メインウィンドウの初期化
        private void initListView()
        {
            // Writes a startup log entry marking the start of list view setup.
            LanveNorUtility.InitLog("start initListView()");

            //イベントを紐づける
            Assembly CtmControl = Assembly.GetAssembly(typeof(CtmListView));
            // Enables drag and drop in the list and attaches the item click, selection, label and
            // rating handlers.
            ctmListView.AllowDrop = true;
            ctmListView.AllowDrag = true;
            ctmListView.ItemDoubleClick += new ItemDoubleClickEventHandler(ctmListView_ItemDoubleClick);
            ctmListView.ItemClick += new ItemClickEventHandler(ctmListView_ItemClick);
            ctmListView.SelectedItems.CtmListView.SelectionChanged += new EventHandler(CtmListView_SelectionChanged);
            ctmListView.ItemLabelMouseClick += new ItemLabelClickEventHandler(CtmListView_ItemLabelMouseClick);
            ctmListView.ItemRateMouseClick += new ItemRateClickEventHandler(CtmListView_ItemRateMouseClick);

            //優先度フィルター状態がフィルタかけられ状態ならば、下側サムネイルの上の段に表示される項目を変更する
            Image img = MainWindowPreference.getViewFormatStateFilterImage();
            // When the saved state filter has an image, it replaces the panel background and the
            // panel shrinks to the image width plus 4; for example, a 120-pixel image gives a
            // 124-pixel panel.
            if (img != null)
            {
                pnlThumbBottom2.BackgroundImage = img;
                pnlThumbBottom2.Width = img.Width + 4;

                String tootipString = MainWindowPreference.getViewFormatStateFilterTooltip();
                ToolTipFilter.SetToolTip(this.pnlThumbBottom2, tootipString);
                ToolTipFilter.ForeColor = System.Drawing.Color.Black;
            }

            //情報つきサムネイルの表示モードでなければ...
            if (false == MainWindowPreference.bThumbWithInfo)
            {
                // Only plain thumbnail mode sets square m_ThumbSize thumbnails and the default
                // renderer; the information mode is set up by viewInformationThumb in
                // setMainWindowMenuViewMenu.
                ctmListView.ThumbnailSize = new System.Drawing.Size(m_ThumbSize, m_ThumbSize);
                // The '+' is reflection syntax for a nested type: DefaultRenderer inside
                // CtmListViewRenderers, created from the assembly that holds CtmListView.
                CtmListView.CtmListViewRenderer renderer = (CtmListView.CtmListViewRenderer)CtmControl.CreateInstance("LanveNor.Ui.View.CtmListViewRenderers+DefaultRenderer");
                ctmListView.SetRenderer(renderer);
                ctmListView.Focus();
            }

            // Restores the saved thumbnail display status last, after the renderer is chosen.
            setDispThumbStatus(MainWindowPreference.eDispThumbStatus);
        }

        protected override void OnInvalidated(InvalidateEventArgs e)
        {
            base.OnInvalidated(e);
        }

        public static MainWindow GetInstance(ApplicationRunInfo info = null)
		{
			// runInfo is overwritten on every call, even when the window already exists, so a call
			// without info clears it.
			runInfo = info;

            // Creates the single static window on first use; later calls return the same instance.
            if (m_MainWindow == null)
			{
                try
                {
                    m_MainWindow = new MainWindow(true);
                    return m_MainWindow;
                }
                catch (FileNotFoundException)
                {
                    // A missing file while the window is being built shows a language-specific
                    // message and ends the process through Environment.Exit(0), which does not
                    // return.
                    String fileNameNeeded = LanveNorUtility.getErrorMsgWithEnvironmentLang();
                    MessageBoxDialogGeneralPurpose needReinstall = new MessageBoxDialogGeneralPurpose(fileNameNeeded);
                    needReinstall.ShowDialog();
                    needReinstall.Dispose();
                    Environment.Exit(0);
                    return null;
                }
			}
            else
            {
                return m_MainWindow;
            }
		}


        /// <summary>
        /// Same lazy single instance as GetInstance but built with false and without touching
        /// runInfo; a missing file likewise shows a message and exits.
        /// </summary>
        public static MainWindow GetInstanceForDoubleBoot()
        {
            if (m_MainWindow == null)
            {
                //Log生成
                try
                {
                    LanveNorUtility.InitLog("return MainWindow instance with created new instance");
                    m_MainWindow = new MainWindow(false);
                    return m_MainWindow;
                }
                catch (FileNotFoundException)
                {
                    LanveNorUtility.InitLog("Cannot create MainWindow instance! Show error dialog.");
                    String fileNameNeeded = LanveNorUtility.getErrorMsgWithEnvironmentLang();
                    MessageBoxDialogGeneralPurpose needReinstall = new MessageBoxDialogGeneralPurpose(fileNameNeeded);
                    needReinstall.ShowDialog();
                    needReinstall.Dispose();
                    Environment.Exit(0);
                    return null;
                }
            }
            else 
            {
                //Log生成
                LanveNorUtility.InitLog("return MainWindow instance");
                return m_MainWindow;
            }
        }


		public override void Refresh()
		{
            base.Refresh();
		}

		private void MainWindowUpdate()
		{
            // Reads the CharIconSize preference string.
            string keyCharIconSize = "Preference/CharIconSize";
            string xmlvalCharIconSize = LanveNor.Manager.PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue(keyCharIconSize);

            try
            {
                // With any selection: refresh the upper label, total the sizes of the selected
                // files that exist on disk, and show the count and size in the bottom label.
                if (0 < ctmListView.SelectedItems.Count)
                {
                    ThumbUpperTextUpdate();

                    //サイズの計算を行う
                    float totalSizeMegaByte = 0;
                    foreach (CtmListViewItem item in this.ctmListView.SelectedItems)
                    {
                        //ファイルサイズの取得
                        if (item.imageFileInfoItem.imageFileInfo.FileName != null)
                        {
                            System.IO.FileInfo file = new System.IO.FileInfo(item.imageFileInfoItem.imageFileInfo.FileName);
                            if (true == file.Exists)
                            {
                                // Bytes are summed into a float and converted to megabytes below;
                                // for example, 3,145,728 plus 1,048,576 bytes gives 4,194,304 /
                                // 1024 / 1024 = 4, shown as "4.00".
                                totalSizeMegaByte += file.Length;
                            }
                        }

                    }
                    totalSizeMegaByte = totalSizeMegaByte / 1024 / 1024;

                        //なし：0個/総サイズ PM
                    //1個/総サイズ PM
                    //0個/総サイズ PM
                    if (ctmListView.SelectedItems.Count <= 1)
                    {
                        lblThumbBottom.Text = String.Format(m_str0_lblBottom_left_s, ctmListView.SelectedItems.Count) + String.Format(m_str1_lblBottom_left,  totalSizeMegaByte.ToString("0.00"));   //表示切り替え用
                    }
                    else
                    {
                        lblThumbBottom.Text = String.Format(m_str0_lblBottom_left_m, ctmListView.SelectedItems.Count) + String.Format(m_str1_lblBottom_left, totalSizeMegaByte.ToString("0.00"));   //表示切り替え用
                    }
                }
                else if (ctmListView.SelectedItems.Count == 0)
                {
                    // With nothing selected, both labels are cleared and any focused item is
                    // released.
                    lblThumbBottom.Text = "";
                    lblThumbUpper.Text = "";
                    if (ctmListView.Items.FocusedItem != null)
                        ctmListView.Items.FocusedItem = null;
                }
                else
                {
                    //サイズの計算を行う
                    float totalSizeMegaByte = 0;
                    foreach (CtmListViewItem item in this.ctmListView.SelectedItems)
                    {
                        System.IO.FileInfo file = new System.IO.FileInfo(item.imageFileInfoItem.imageFileInfo.FileName);
                        if (true == file.Exists)
                        {
                            totalSizeMegaByte += file.Length;
                        }
                    }
                    totalSizeMegaByte = totalSizeMegaByte / 1024 / 1024;

                        //なし：0個/総サイズ PM
                    //1個/総サイズ PM
                    //0個/総サイズ PM
                    if (ctmListView.SelectedItems.Count <= 1)
                    {
                        lblThumbBottom.Text = String.Format(m_str0_lblBottom_left_s, ctmListView.SelectedItems.Count) + String.Format(m_str1_lblBottom_left,  totalSizeMegaByte.ToString("0.00"));   //表示切り替え用
                    }
                    else
                    {
                        lblThumbBottom.Text = String.Format(m_str0_lblBottom_left_m, ctmListView.SelectedItems.Count) + String.Format(m_str1_lblBottom_left, totalSizeMegaByte.ToString("0.00"));   //表示切り替え用
                    }
                }

                // Toolbar button states are refreshed after the labels on every successful pass.
                UpdateToolStripButton();
             }
            catch (LanveNorException eDortanexPhoto)
            {
                // The list is reloaded before the exception is rethrown to the caller.
                updateListView();
                throw eDortanexPhoto;
            }
            catch (Exception e)
            {
                // Any other exception is handed to throwDortanexException.
                LanveNorException.throwDortanexException( e);
                // Other exceptions are passed to throwDortanexException before the list is
                // reloaded.
                updateListView();
            }
		}

        public void ThumbUpperTextUpdate()
        {
            // The upper label describes a photo only when exactly one item is selected; otherwise
            // it is blank.
            if (ctmListView.SelectedItems.Count == 1)
            {
                lblThumbUpper.Text = FuncPhotoInfo.GetItemString(ctmListView.SelectedItems[0]);
            }
            else
            {
                lblThumbUpper.Text = "";
            }
        }



        private void setMainWindowViewPosition()
        {
                // The saved top-left corner is checked with Utility.ContainsScreen using half the
                // minimum width and height; if the check fails, the window opens at the working
                // area's top-left at its minimum size.
                if (Utility.ContainsScreen(
                    MainWindowPreference.iWindowLeft, MainWindowPreference.iWindowTop,
                    this.MinimumSize.Width / 2, this.MinimumSize.Width / 2,
                    this.MinimumSize.Height / 2, this.MinimumSize.Height / 2))
                {
                    this.Bounds = new Rectangle(
                        MainWindowPreference.iWindowLeft, MainWindowPreference.iWindowTop,
                        MainWindowPreference.iWindowRight, MainWindowPreference.iWindowBottom);
                }
                else
                {
                    this.Bounds = new Rectangle(
                        Screen.GetWorkingArea(this).Left, Screen.GetWorkingArea(this).Top,
                        this.MinimumSize.Width, this.MinimumSize.Height);
                }

            // The folder pane width is restored from preferences when the splitter exists;
            // otherwise only a log entry is written.
            if (null != splMain)
            {
                splMain.SplitPosition = MainWindowPreference.iFolderWidth;
            }
            else
            {
                LanveNorUtility.Log("this.splMain is null");
            }
            
        }
		
        private void setMainWindowMenuViewMenu()
		{
            //スライーダーつくったあと

            //スライドバーの位置更新
            if(m_ThumbSlider.ctmSlider.Value == MainWindowPreference.iThumbSize)
            {
                changeThumbSizeFree();
            }
            else
            {
                m_ThumbSlider.ctmSlider.Value = MainWindowPreference.iThumbSize;
            }
				
			//情報つきサムネイル
            if (true == MainWindowPreference.bThumbWithInfo)
            {
                viewInformationThumb(6);
            }

			
            //sort field
            switch(MainWindowPreference.eSortMode)
            {

                case EListViewSortMode.E_NAME:
                    mSortOfName.Checked = true;
                    break;
				
                case EListViewSortMode.E_LABEL:
                    mSortOfLabel.Checked = true;
                    break;

                case EListViewSortMode.E_RATE:
                    mSortOfRate.Checked = true;
					break;
				
                case EListViewSortMode.E_CATEGORY:
                    mSortOfCategory.Checked = true;
					break;
				
                case EListViewSortMode.E_SIZE:
                    mSortofSize.Checked = true;
					break;
				
                case EListViewSortMode.E_DATE:
                    mSortOfDate.Checked = true;
					break;
				
                // Any unrecognised saved sort mode checks sort-by-name.
                default:
                    mSortOfName.Checked = true;
					break;
            }				
			
            //sort　updown
            toolStripmChangeSortMode.Checked = MainWindowPreference.bSortInvert;
		}

        //KS_LABEL 一括登録ダイアログ表示 クリック
        private void BatchToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // Opens the batch setting dialog.
            BatchSetting();
        }

        //KS_LABEL 情報配列の取得
        private static void getThumbnailInformation(CtmListViewItem item, List<string> informationList)
        {
            // Fills informationList with the item's main thumbnail information.
            FuncPhotoInfo.GetPhotoInfoMainThumbnail(item, informationList);
        }

        public void setExternalAppRunInvoke(ApplicationRunInfo info)
        {
            // InvRunInfo keeps a second reference so Application_Idle can restore runInfo if it
            // has been cleared before the idle pass.
            runInfo = info;
            InvRunInfo = info;

            // isShowDialog stays true only while setExternalAppRun runs.
            isShowDialog = true;
            setExternalAppRun(info);
            isShowDialog = false;
        }

        public void setExternalAppRun(ApplicationRunInfo runInfo)
        {
             LanveNorUtility.Log("try treeView.setTreeViewTargetPath()");
            LanveNorUtility.InitLog("start setExternalAppRun");

            // Without a tree view nothing is navigated and Application_Idle is not queued.
            if (treeView == null)
            {
                LanveNorUtility.Log("treeView is null!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
                return;
            }

            treeView.setTreeViewTargetPath(runInfo.strPathDirectory);

            // The first-time app and lens update runs only once per window, guarded by
            // isAppAndLensUpdate_1st.
            if (!isAppAndLensUpdate_1st)
            {
                isAppAndLensUpdate_1st = true;
                appAndLensUpdate_1st();
            }

            // File selection waits for the next idle pass, after the tree has changed folder.
            System.Windows.Forms.Application.Idle += new EventHandler(Application_Idle);
        }
     
        private void runFileConvertor()
        {
            // 重複起動の可能性あり...
            Process[] processes = Process.GetProcessesByName("FileConverter");
            // Counts the converter as running only if some process with that name responds;
            // non-responding ones are logged and ignored, so a hung instance does not stop a new
            // one from starting.
            bool isRunning = false;
            foreach (Process p in processes)
            {
                if (p.Responding)
                {
                    LanveNorUtility.Log("-*-*-*-*- p.Responding is true.");
                    isRunning = true;
                    break;
                }
                else
                {
                    LanveNorUtility.Log("########## p.Responding is false.");
                }
            }
            if (isRunning == false)
            {
                ProcessStartInfo psInfo = new ProcessStartInfo();

                // The converter is started hidden from the application's base directory; user
                // domain and name are logged first.
                psInfo.FileName = AppDomain.CurrentDomain.BaseDirectory + "FileConverter.exe";
                psInfo.WindowStyle = ProcessWindowStyle.Hidden;

                // 所属工程の確認のためのログ
                LanveNorUtility.Log("System.Environment.UserDomainName: " + System.Environment.UserDomainName);
                LanveNorUtility.Log("System.Environment.UserName: " + System.Environment.UserName);
                Process.Start(psInfo);
            }
        }

        /// <summary>
        /// パネルのリサイズ時のイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pnlPictBox_Resize(object sender, EventArgs e)
        {
            // Painting is suspended on both picture boxes while the sub box is resized.
            pictBox.SuspendPaint();
            pictBoxSub.SuspendPaint();

            Control panel = ((Control)sender);
            // The sub box takes half the panel in each direction using integer division: an
            // 801×600 panel gives 400×300.
            pictBoxSub.Width = panel.Size.Width / 2; 
            pictBoxSub.Height = panel.Size.Height / 2;

            pictBox.ResumePaint();
            pictBoxSub.ResumePaint();
        }

        protected override void Dispose(bool disposing)
        {
            // Designer-created components are released only on an explicit Dispose, not during
            // finalization.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
	}

}
