namespace LanveNor
{
    public partial class X3IEditWindow : System.Windows.Forms.Form
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on the managed-dispose path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LanveNor.X3IEditWindow));
            this.toolStripSeparatorConText6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparatorConText7 = new System.Windows.Forms.ToolStripSeparator();
            this.pnlThumb = new System.Windows.Forms.Panel();
            this.pnlThumbMain = new System.Windows.Forms.Panel();
            this.pictBox = new LanveNor.Ui.Control.CtmPictureBox();
            this.contextMenuStripPictBox = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mPictBoxZoomSameSize = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mPictBoxZoom400 = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mPictBoxZoom200 = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mPictBoxZoom50 = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mPictBoxZoom25 = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mPictBoxZoomFit = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.splChangeDisp = new LanveNor.Ui.Control.CtmSplitterMainWindow();
            this.ctmListView = new LanveNor.Ui.View.CtmListView();
            this.contextMenuStripListView = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripSeparatorConText1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparatorConText2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparatorConText3 = new System.Windows.Forms.ToolStripSeparator();
            this.mThumbContextDispNew = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mThumbContextSaveImage = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mThumbContextSaveComposeFlag = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mThumbContextInfo = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mThumbContextCheckAll = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mThumbContextRotateCw = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mThumbContextRotateCcw = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mThumbContextCopy = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.lblThumbUpper = new LanveNor.Ui.Control.CtmLabel();
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.mFile = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mReviewWindow = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mSaveData = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.toolStripSeparator101 = new System.Windows.Forms.ToolStripSeparator();
            this.mSaveComposeFlag = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mInfo = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.toolStripSeparator102 = new System.Windows.Forms.ToolStripSeparator();
            this.mPrinterSetting = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mPrint = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.toolStripSeparator103 = new System.Windows.Forms.ToolStripSeparator();
            this.mClose = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mExit = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mEdit = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mCheckAll = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.toolStripSeparator201 = new System.Windows.Forms.ToolStripSeparator();
            this.mRotateExec_R = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mRotateExec_L = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.toolStripSeparator202 = new System.Windows.Forms.ToolStripSeparator();
            this.mCopy = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mDisplay = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mBrightness = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.toolStripSeparator301 = new System.Windows.Forms.ToolStripSeparator();
            this.mThumbMinimum = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mThumbSmall = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mThumbMiddle = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mThumbLarge = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mList = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mHelp = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mHelpBRIREREL = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mAboutBRIREREL = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mSWN = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.frmToolStripUpper = new LanveNor.Ui.Control.GeneralPurposeControl();
            this.frmToolStripBottom = new LanveNor.Ui.Control.GeneralPurposeControl();
            this.pnlThumb.SuspendLayout();
            this.pnlThumbMain.SuspendLayout();
            this.contextMenuStripPictBox.SuspendLayout();
            this.contextMenuStripListView.SuspendLayout();
            this.menuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlThumb
            // 
            this.pnlThumb.Controls.Add(this.pnlThumbMain);
            this.pnlThumb.Controls.Add(this.lblThumbUpper);
            this.pnlThumb.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlThumb.Location = new System.Drawing.Point(0, 78);
            this.pnlThumb.Name = "pnlThumb";
            this.pnlThumb.Size = new System.Drawing.Size(1284, 443);
            this.pnlThumb.TabIndex = 4;
            // 
            // pnlThumbMain
            // 
            this.pnlThumbMain.BackColor = System.Drawing.Color.FromArgb(62, 60, 59);
            this.pnlThumbMain.Controls.Add(this.pictBox);
            this.pnlThumbMain.Controls.Add(this.splChangeDisp);
            this.pnlThumbMain.Controls.Add(this.ctmListView);
            this.pnlThumbMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlThumbMain.Location = new System.Drawing.Point(0, 20);
            this.pnlThumbMain.Name = "pnlThumbMain";
            this.pnlThumbMain.Size = new System.Drawing.Size(1284, 423);
            this.pnlThumbMain.TabIndex = 2;
            // 
            // pictBox
            // 
            this.pictBox.BackColor = System.Drawing.Color.FromArgb(44, 44, 44);
            this.pictBox.bIsMainWindow = true;
            this.pictBox.bManualResize = false;
            this.pictBox.ContextMenuStrip = this.contextMenuStripPictBox;
            this.pictBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictBox.eInterpolationMode = System.Drawing.Drawing2D.InterpolationMode.Default;
            this.pictBox.ePictureBoxSizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictBox.Image = null;
            this.pictBox.ImageBaseSize = new System.Drawing.Size(0, 0);
            this.pictBox.ImageRectangle = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.pictBox.iViewRate = 1;
            this.pictBox.Location = new System.Drawing.Point(0, 0);
            this.pictBox.m_bScMaxMin = false;
            this.pictBox.m_fMagnificationOfMw = 1F;
            this.pictBox.MinimumSize = new System.Drawing.Size(10, 10);
            this.pictBox.Name = "pictBox";
            this.pictBox.Size = new System.Drawing.Size(1284, 220);
            this.pictBox.strColorProfilePath = null;
            this.pictBox.TabIndex = 3;
            this.pictBox.TabStop = false;
            this.pictBox.ViewRectangle = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // contextMenuStripPictBox
            // 
            this.contextMenuStripPictBox.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mPictBoxZoom25,
            this.mPictBoxZoom50,
            this.mPictBoxZoomSameSize,
            this.mPictBoxZoom200,
            this.mPictBoxZoom400,
            this.mPictBoxZoomFit});
            this.contextMenuStripPictBox.Name = "contextMenuStripPictBox";
            this.contextMenuStripPictBox.Size = new System.Drawing.Size(387, 114);
            // 
            // mPictBoxZoomSameSize
            // 
            this.mPictBoxZoomSameSize.Name = "mPictBoxZoomSameSize";
            this.mPictBoxZoomSameSize.Size = new System.Drawing.Size(386, 22);
            this.mPictBoxZoomSameSize.Text = "E_STR_X3I_CONTEXT_ZOOM_100";
            this.mPictBoxZoomSameSize.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // mPictBoxZoom400
            // 
            this.mPictBoxZoom400.Name = "mPictBoxZoom400";
            this.mPictBoxZoom400.Size = new System.Drawing.Size(386, 22);
            this.mPictBoxZoom400.Text = "E_STR_X3I_CONTEXT_ZOOM_400";
            this.mPictBoxZoom400.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // mPictBoxZoom200
            // 
            this.mPictBoxZoom200.Name = "mPictBoxZoom200";
            this.mPictBoxZoom200.Size = new System.Drawing.Size(386, 22);
            this.mPictBoxZoom200.Text = "E_STR_X3I_CONTEXT_ZOOM_200";
            this.mPictBoxZoom200.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // mPictBoxZoom50
            // 
            this.mPictBoxZoom50.Name = "mPictBoxZoom50";
            this.mPictBoxZoom50.Size = new System.Drawing.Size(386, 22);
            this.mPictBoxZoom50.Text = "E_STR_X3I_CONTEXT_ZOOM_50";
            this.mPictBoxZoom50.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // mPictBoxZoom25
            // 
            this.mPictBoxZoom25.Name = "mPictBoxZoom25";
            this.mPictBoxZoom25.Size = new System.Drawing.Size(386, 22);
            this.mPictBoxZoom25.Text = "E_STR_X3I_CONTEXT_ZOOM_25";
            this.mPictBoxZoom25.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // mPictBoxZoomFit
            // 
            this.mPictBoxZoomFit.Name = "mPictBoxZoomFit";
            this.mPictBoxZoomFit.Size = new System.Drawing.Size(386, 22);
            this.mPictBoxZoomFit.Text = "E_STR_X3I_CONTEXT_ZOOM_FIT";
            this.mPictBoxZoomFit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // splChangeDisp
            // 
            this.splChangeDisp.BackColor = System.Drawing.SystemColors.ControlText;
            this.splChangeDisp.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splChangeDisp.Location = new System.Drawing.Point(0, 220);
            this.splChangeDisp.m_bEnableSplitterMove = true;
            this.splChangeDisp.m_bIsSplitter = false;
            this.splChangeDisp.m_bIsSplitterH = true;
            this.splChangeDisp.Name = "splChangeDisp";
            this.splChangeDisp.Size = new System.Drawing.Size(1284, 8);
            this.splChangeDisp.TabIndex = 2;
            this.splChangeDisp.TabStop = false;
            // 
            // ctmListView
            // 
            this.ctmListView.BackColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
            this.ctmListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ctmListView.CheckBoxAlignment = System.Drawing.ContentAlignment.BottomLeft;
            this.ctmListView.ColumnHeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.ctmListView.ContextMenuStrip = this.contextMenuStripListView;
            this.ctmListView.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ctmListView.FolderPath = null;
            this.ctmListView.GroupHeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.ctmListView.iScrollValue = 0;
            this.ctmListView.Location = new System.Drawing.Point(0, 228);
            this.ctmListView.Name = "ctmListView";
            this.ctmListView.PersistentCacheFile = "";
            this.ctmListView.PersistentCacheSize = ((long)(100));
            this.ctmListView.ShowCheckBoxes = true;
            this.ctmListView.Size = new System.Drawing.Size(1284, 195);
            this.ctmListView.TabIndex = 1;
            this.ctmListView.TotalItemSize = ((long)(0));
            this.ctmListView.WindowMode = 2;
            // 
            // contextMenuStripListView
            // 
            this.contextMenuStripListView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mThumbContextDispNew,
            this.mThumbContextSaveImage,
            this.mThumbContextSaveComposeFlag,
            this.mThumbContextInfo,
            this.toolStripSeparatorConText1,
            this.mThumbContextCheckAll,
            this.toolStripSeparatorConText2,
            this.mThumbContextRotateCw,
            this.mThumbContextRotateCcw,
            this.toolStripSeparatorConText3,
            this.mThumbContextCopy});
            this.contextMenuStripListView.Name = "contextMenuStrip";
            this.contextMenuStripListView.Size = new System.Drawing.Size(360, 408);
            // 
            // mThumbContextDispNew
            // 
            this.mThumbContextDispNew.Name = "mThumbContextDispNew";
            this.mThumbContextDispNew.Size = new System.Drawing.Size(359, 22);
            this.mThumbContextDispNew.Text = "E_STR_X3I_MENU_FILE_OPEN_REVIEW";
            this.mThumbContextDispNew.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // mThumbContextSaveImage
            // 
            this.mThumbContextSaveImage.Name = "mThumbContextSaveImage";
            this.mThumbContextSaveImage.Size = new System.Drawing.Size(359, 22);
            this.mThumbContextSaveImage.Text = "E_STR_X3I_MENU_FILE_SAVE_IMAGE";
            this.mThumbContextSaveImage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // mThumbContextSaveComposeFlag
            // 
            this.mThumbContextSaveComposeFlag.Name = "mThumbContextSaveComposeFlag";
            this.mThumbContextSaveComposeFlag.Size = new System.Drawing.Size(359, 22);
            this.mThumbContextSaveComposeFlag.Text = "E_STR_X3I_MENU_FILE_SAVE_FLAG";
            this.mThumbContextSaveComposeFlag.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // mThumbContextInfo
            // 
            this.mThumbContextInfo.Name = "mThumbContextInfo";
            this.mThumbContextInfo.Size = new System.Drawing.Size(359, 22);
            this.mThumbContextInfo.Text = "E_STR_X3I_MENU_FILE_INFO";
            this.mThumbContextInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripSeparatorConText1
            // 
            this.toolStripSeparatorConText1.Name = "toolStripSeparatorConText1";
            this.toolStripSeparatorConText1.Size = new System.Drawing.Size(356, 6);
            // 
            // mThumbContextCheckAll
            // 
            this.mThumbContextCheckAll.Name = "mThumbContextCheckAll";
            this.mThumbContextCheckAll.Size = new System.Drawing.Size(359, 22);
            this.mThumbContextCheckAll.Text = "E_STR_X3I_MENU_EDIT_FULL_FLAG";
            this.mThumbContextCheckAll.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripSeparatorConText2
            // 
            this.toolStripSeparatorConText2.Name = "toolStripSeparatorConText2";
            this.toolStripSeparatorConText2.Size = new System.Drawing.Size(356, 6);
            // 
            // mThumbContextRotateCw
            // 
            this.mThumbContextRotateCw.Name = "mThumbContextRotateCw";
            this.mThumbContextRotateCw.Size = new System.Drawing.Size(359, 22);
            this.mThumbContextRotateCw.Text = "E_STR_X3I_MENU_EDIT_ROTATE_CW";
            this.mThumbContextRotateCw.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // mThumbContextRotateCcw
            // 
            this.mThumbContextRotateCcw.Name = "mThumbContextRotateCcw";
            this.mThumbContextRotateCcw.Size = new System.Drawing.Size(359, 22);
            this.mThumbContextRotateCcw.Text = "E_STR_X3I_MENU_EDIT_ROTATE_CCW";
            this.mThumbContextRotateCcw.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripSeparatorConText3
            // 
            this.toolStripSeparatorConText3.Name = "toolStripSeparatorConText3";
            this.toolStripSeparatorConText3.Size = new System.Drawing.Size(356, 6);
            // 
            // mThumbContextCopy
            // 
            this.mThumbContextCopy.Name = "mThumbContextCopy";
            this.mThumbContextCopy.Size = new System.Drawing.Size(359, 22);
            this.mThumbContextCopy.Text = "E_STR_X3I_MENU_EDIT_COPY_X3F_FILE";
            this.mThumbContextCopy.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblThumbUpper
            // 
            this.lblThumbUpper.AutoEllipsis = false;
            this.lblThumbUpper.BackColor = System.Drawing.Color.FromArgb(62, 60, 59);
            this.lblThumbUpper.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("lblThumbUpper.BackgroundImage")));
            this.lblThumbUpper.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.lblThumbUpper.bInitialized = false;
            this.lblThumbUpper.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblThumbUpper.eBorderStyle = LanveNor.Ui.Control.CtmLabel.E_BODER_STYLE.E_STYLE_MAIN;
            this.lblThumbUpper.eCharIconSize = LanveNor.Ui.Common.ECharIconSize.E_CHARICON_SIZE_NORMAL;
            this.lblThumbUpper.iStringWidthLimit = 0;
            this.lblThumbUpper.Location = new System.Drawing.Point(0, 0);
            this.lblThumbUpper.Name = "lblThumbUpper";
            this.lblThumbUpper.Size = new System.Drawing.Size(1284, 20);
            this.lblThumbUpper.TabIndex = 0;
            this.lblThumbUpper.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblThumbUpper.TextColor = System.Drawing.Color.White;
            this.lblThumbUpper.TextFont = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mFile,
            this.mEdit,
            this.mDisplay,
            this.mHelp});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new System.Drawing.Size(1284, 26);
            this.menuStrip.TabIndex = 5;
            this.menuStrip.Text = "menuStrip";
            // 
            // mFile
            // 
            this.mFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.mFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mReviewWindow,
            this.mSaveData,
            this.toolStripSeparator101,
            this.mSaveComposeFlag,
            this.mInfo,
            this.toolStripSeparator102,
            this.mPrinterSetting,
            this.mPrint,
            this.toolStripSeparator103,
            this.mClose,
            this.mExit});
            this.mFile.Name = "mFile";
            this.mFile.Size = new System.Drawing.Size(177, 22);
            this.mFile.Text = "E_STR_X3I_MENU_FILE";
            this.mFile.DropDownOpening += new System.EventHandler(this.mFile_DropDownOpening);
            // 
            // mReviewWindow
            // 
            this.mReviewWindow.Name = "mReviewWindow";
            this.mReviewWindow.Size = new System.Drawing.Size(366, 22);
            this.mReviewWindow.Text = "E_STR_X3I_MENU_FILE_OPEN_REVIEW";
            this.mReviewWindow.Click += new System.EventHandler(this.mReviewWindow_Click);
            // 
            // mSaveData
            // 
            this.mSaveData.Name = "mSaveData";
            this.mSaveData.Size = new System.Drawing.Size(366, 22);
            this.mSaveData.Text = "E_STR_X3I_MENU_FILE_SAVE_IMAGE";
            this.mSaveData.Click += new System.EventHandler(this.mSaveData_Click);
            // 
            // toolStripSeparator101
            // 
            this.toolStripSeparator101.Name = "toolStripSeparator101";
            this.toolStripSeparator101.Size = new System.Drawing.Size(363, 6);
            // 
            // mSaveComposeFlag
            // 
            this.mSaveComposeFlag.Name = "mSaveComposeFlag";
            this.mSaveComposeFlag.Size = new System.Drawing.Size(366, 22);
            this.mSaveComposeFlag.Text = "E_STR_X3I_MENU_FILE_SAVE_FLAG";
            this.mSaveComposeFlag.Click += new System.EventHandler(this.mSaveComposeFlag_Click);
            // 
            // mInfo
            // 
            this.mInfo.Name = "mInfo";
            this.mInfo.Size = new System.Drawing.Size(366, 22);
            this.mInfo.Text = "E_STR_X3I_MENU_FILE_INFO";
            this.mInfo.Click += new System.EventHandler(this.mInfo_Click);
            // 
            // toolStripSeparator102
            // 
            this.toolStripSeparator102.Name = "toolStripSeparator102";
            this.toolStripSeparator102.Size = new System.Drawing.Size(363, 6);
            // 
            // mPrinterSetting
            // 
            this.mPrinterSetting.Name = "mPrinterSetting";
            this.mPrinterSetting.Size = new System.Drawing.Size(366, 22);
            this.mPrinterSetting.Text = "E_STR_X3I_MENU_FILE_PRINT_SETTING";
            this.mPrinterSetting.Click += new System.EventHandler(this.mPrinterSetting_Click);
            // 
            // mPrint
            // 
            this.mPrint.Name = "mPrint";
            this.mPrint.Size = new System.Drawing.Size(366, 22);
            this.mPrint.Text = "E_STR_X3I_MENU_FILE_PRINT";
            this.mPrint.Click += new System.EventHandler(this.mPrint_Click);
            // 
            // toolStripSeparator103
            // 
            this.toolStripSeparator103.Name = "toolStripSeparator103";
            this.toolStripSeparator103.Size = new System.Drawing.Size(363, 6);
            // 
            // mClose
            // 
            this.mClose.Name = "mClose";
            this.mClose.Size = new System.Drawing.Size(366, 22);
            this.mClose.Text = "E_STR_X3I_MENU_FILE_CLOSE";
            this.mClose.Click += new System.EventHandler(this.mClose_Click);
            // 
            // mExit
            // 
            this.mExit.Name = "mExit";
            this.mExit.Size = new System.Drawing.Size(366, 22);
            this.mExit.Text = "E_STR_X3I_MENU_FILE_EXIT";
            this.mExit.Click += new System.EventHandler(this.mExit_Click);
            // 
            // mEdit
            // 
            this.mEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mCheckAll,
            this.toolStripSeparator201,
            this.mRotateExec_R,
            this.mRotateExec_L,
            this.toolStripSeparator202,
            this.mCopy});
            this.mEdit.Name = "mEdit";
            this.mEdit.Size = new System.Drawing.Size(180, 22);
            this.mEdit.Text = "E_STR_X3I_MENU_EDIT";
            this.mEdit.DropDownOpening += new System.EventHandler(this.mEdit_DropDownOpening);
            // 
            // mCheckAll
            // 
            this.mCheckAll.Name = "mCheckAll";
            this.mCheckAll.Size = new System.Drawing.Size(324, 22);
            this.mCheckAll.Text = "E_STR_X3I_MENU_EDIT_FULL_FLAG";
            this.mCheckAll.Click += new System.EventHandler(this.mCheckAll_Click);
            // 
            // toolStripSeparator201
            // 
            this.toolStripSeparator201.Name = "toolStripSeparator201";
            this.toolStripSeparator201.Size = new System.Drawing.Size(321, 6);
            // 
            // mRotateExec_R
            // 
            this.mRotateExec_R.Name = "mRotateExec_R";
            this.mRotateExec_R.Size = new System.Drawing.Size(324, 22);
            this.mRotateExec_R.Text = "E_STR_X3I_MENU_EDIT_ROTATE_CW";
            this.mRotateExec_R.Click += new System.EventHandler(this.mRotateExec_R_Click);
            // 
            // mRotateExec_L
            // 
            this.mRotateExec_L.Name = "mRotateExec_L";
            this.mRotateExec_L.Size = new System.Drawing.Size(324, 22);
            this.mRotateExec_L.Text = "E_STR_X3I_MENU_EDIT_ROTATE_CCW";
            this.mRotateExec_L.Click += new System.EventHandler(this.mRotateExec_L_Click);
            // 
            // toolStripSeparator202
            // 
            this.toolStripSeparator202.Name = "toolStripSeparator202";
            this.toolStripSeparator202.Size = new System.Drawing.Size(321, 6);
            // 
            // mCopy
            // 
            this.mCopy.Name = "mCopy";
            this.mCopy.Size = new System.Drawing.Size(324, 22);
            this.mCopy.Text = "E_STR_X3I_MENU_EDIT_COPY_X3F_FILE";
            this.mCopy.Click += new System.EventHandler(this.mCopy_Click);
            // 
            // mDisplay
            // 
            this.mDisplay.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mBrightness,
            this.toolStripSeparator301,
            this.mThumbMinimum,
            this.mThumbSmall,
            this.mThumbMiddle,
            this.mThumbLarge,
            this.mList});
            this.mDisplay.Name = "mDisplay";
            this.mDisplay.Size = new System.Drawing.Size(180, 22);
            this.mDisplay.Text = "E_STR_X3I_MENU_DISP";
            this.mDisplay.DropDownOpening += new System.EventHandler(this.mDisplay_DropDownOpening);
            // 
            // mBrightness
            // 
            this.mBrightness.Name = "mBrightness";
            this.mBrightness.Size = new System.Drawing.Size(329, 22);
            this.mBrightness.Text = "E_STR_X3I_MENU_DISP_EXPOSURE_ADJ";
            this.mBrightness.Click += new System.EventHandler(this.mBrightness_Click);
            // 
            // toolStripSeparator301
            // 
            this.toolStripSeparator301.Name = "toolStripSeparator301";
            this.toolStripSeparator301.Size = new System.Drawing.Size(326, 6);
            // 
            // mThumbMinimum
            // 
            this.mThumbMinimum.Name = "mThumbMinimum";
            this.mThumbMinimum.Size = new System.Drawing.Size(329, 22);
            this.mThumbMinimum.Text = "E_STR_X3I_MENU_DISP_SIZE_MIN";
            this.mThumbMinimum.Click += new System.EventHandler(this.mThumbMinimum_Click);
            // 
            // mThumbSmall
            // 
            this.mThumbSmall.Name = "mThumbSmall";
            this.mThumbSmall.Size = new System.Drawing.Size(329, 22);
            this.mThumbSmall.Text = "E_STR_X3I_MENU_DISP_SIZE_SMALL";
            this.mThumbSmall.Click += new System.EventHandler(this.mThumbSmall_Click);
            // 
            // mThumbMiddle
            // 
            this.mThumbMiddle.Name = "mThumbMiddle";
            this.mThumbMiddle.Size = new System.Drawing.Size(329, 22);
            this.mThumbMiddle.Text = "E_STR_X3I_MENU_DISP_SIZE_MID";
            this.mThumbMiddle.Click += new System.EventHandler(this.mThumbMiddle_Click);
            // 
            // mThumbLarge
            // 
            this.mThumbLarge.Name = "mThumbLarge";
            this.mThumbLarge.Size = new System.Drawing.Size(329, 22);
            this.mThumbLarge.Text = "E_STR_X3I_MENU_DISP_SIZE_BIG";
            this.mThumbLarge.Click += new System.EventHandler(this.mThumbLarge_Click);
            // 
            // mList
            // 
            this.mList.Name = "mList";
            this.mList.Size = new System.Drawing.Size(329, 22);
            this.mList.Text = "E_STR_X3I_MENU_DISP_SIZE_INFO";
            this.mList.Click += new System.EventHandler(this.mList_Click);
            // 
            // mHelp
            // 
            this.mHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mHelpBRIREREL,
            this.mAboutBRIREREL,
            this.mSWN});
            this.mHelp.Name = "mHelp";
            this.mHelp.Size = new System.Drawing.Size(181, 22);
            this.mHelp.Text = "E_STR_X3I_MENU_HELP";
            this.mHelp.DropDownOpening += new System.EventHandler(this.mHelp_DropDownOpening);
            // 
            // mHelpBRIREREL
            // 
            this.mHelpBRIREREL.Name = "mHelpBRIREREL";
            this.mHelpBRIREREL.Size = new System.Drawing.Size(329, 22);
            this.mHelpBRIREREL.Text = "E_STR_THUMBMENU_HELP_HELP";
            this.mHelpBRIREREL.Click += new System.EventHandler(this.mHelpBRIREREL_Click);
            // 
            // mAboutBRIREREL
            // 
            this.mAboutBRIREREL.Name = "mAboutBRIREREL";
            this.mAboutBRIREREL.Size = new System.Drawing.Size(329, 22);
            this.mAboutBRIREREL.Text = "E_STR_THUMBMENU_HELP_ABOUT";
            this.mAboutBRIREREL.Click += new System.EventHandler(this.mAboutBRIREREL_Click);
            // 
            // mSWN
            // 
            this.mSWN.Name = "mSWN";
            this.mSWN.Size = new System.Drawing.Size(329, 22);
            this.mSWN.Text = "E_STR_THUMBMENU_HELP_WWNETWORK";
            this.mSWN.Click += new System.EventHandler(this.mSWN_Click);
            // 
            // frmToolStripUpper
            // 
            this.frmToolStripUpper.BackColor = System.Drawing.SystemColors.Control;
            this.frmToolStripUpper.BackgroundImage = global::LanveNor.Properties.Resources.ToolBar_Backgroud1;
            this.frmToolStripUpper.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.frmToolStripUpper.Dock = System.Windows.Forms.DockStyle.Top;
            this.frmToolStripUpper.Location = new System.Drawing.Point(0, 26);
            this.frmToolStripUpper.MinimumSize = new System.Drawing.Size(0, 52);
            this.frmToolStripUpper.Name = "frmToolStripUpper";
            this.frmToolStripUpper.Size = new System.Drawing.Size(1284, 52);
            this.frmToolStripUpper.TabIndex = 1;
            // 
            // frmToolStripBottom
            // 
            this.frmToolStripBottom.BackgroundImage = global::LanveNor.Properties.Resources.ToolBar_Backgroud1;
            this.frmToolStripBottom.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.frmToolStripBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.frmToolStripBottom.Location = new System.Drawing.Point(0, 521);
            this.frmToolStripBottom.MinimumSize = new System.Drawing.Size(0, 52);
            this.frmToolStripBottom.Name = "frmToolStripBottom";
            this.frmToolStripBottom.Size = new System.Drawing.Size(1284, 52);
            this.frmToolStripBottom.TabIndex = 0;
            // 
            // X3IEditWindow
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1284, 573);
            this.Controls.Add(this.pnlThumb);
            this.Controls.Add(this.frmToolStripUpper);
            this.Controls.Add(this.frmToolStripBottom);
            this.Controls.Add(this.menuStrip);
            this.DoubleBuffered = true;
            this.MainMenuStrip = this.menuStrip;
            this.MinimumSize = new System.Drawing.Size(920, 600);
            this.Name = "X3IEditWindow";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Form1";
            this.pnlThumb.ResumeLayout(false);
            this.pnlThumbMain.ResumeLayout(false);
            this.contextMenuStripPictBox.ResumeLayout(false);
            this.contextMenuStripListView.ResumeLayout(false);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.X3IEditWindow_KeyDown);
            this.KeyPreview = true;
        }

        /// <summary>
        /// フォームが表示された時に呼び出される
        /// </summary>
        /// <param name="e">イベント引数</param>
        protected override void OnShown(System.EventArgs e)
        {
            base.OnShown(e);

            //Form表示完了後のウインドウ最大化指示
            if (LanveNor.Ui.Common.XEWindowPreference.bMaxSize == true)
            {
                // Maximizing is applied after the form is shown, not in the designer, so the
                // window is laid out at its normal size first.
                this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            }
        }

        #endregion
        private System.Windows.Forms.ToolStripSeparator toolStripSeparatorConText6;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparatorConText7;
        private System.Windows.Forms.Panel pnlThumb;
        private System.Windows.Forms.Panel pnlThumbMain;
        private LanveNor.Ui.Control.CtmPictureBox pictBox;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripPictBox;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mPictBoxZoomSameSize;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mPictBoxZoom400;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mPictBoxZoom200;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mPictBoxZoom50;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mPictBoxZoom25;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mPictBoxZoomFit;
        private LanveNor.Ui.Control.CtmSplitterMainWindow splChangeDisp;
        private LanveNor.Ui.View.CtmListView ctmListView;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripListView;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparatorConText1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparatorConText2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparatorConText3;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mThumbContextDispNew;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mThumbContextSaveImage;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mThumbContextSaveComposeFlag;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mThumbContextInfo;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mThumbContextCheckAll;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mThumbContextRotateCw;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mThumbContextRotateCcw;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mThumbContextCopy;
        private LanveNor.Ui.Control.CtmLabel lblThumbUpper;
        private System.Windows.Forms.MenuStrip menuStrip;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mFile;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mReviewWindow;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mSaveData;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator101;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mSaveComposeFlag;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mInfo;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator102;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mPrinterSetting;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mPrint;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator103;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mClose;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mExit;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mEdit;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mCheckAll;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator201;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mRotateExec_R;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mRotateExec_L;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator202;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mCopy;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mDisplay;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mBrightness;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator301;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mThumbMinimum;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mThumbSmall;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mThumbMiddle;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mThumbLarge;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mList;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mHelp;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mHelpBRIREREL;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mAboutBRIREREL;
        private LanveNor.Ui.Control.CtmToolStripMenuItem mSWN;
        private LanveNor.Ui.Control.GeneralPurposeControl frmToolStripUpper;
        private LanveNor.Ui.Control.GeneralPurposeControl frmToolStripBottom;

        private void btnImgSave_Click(object sender, System.EventArgs e)
        {
            // Saving a merged image needs at least three checked thumbnails; with fewer, a caution
            // dialog is shown and nothing is saved.
            if (getCheckedCount() < 3)
            {
                new LanveNor.Ui.Forms.MessageBoxDialogOK("E_STR_MSGDLG_CAUTION_X3I_NUMBER", null).ShowDialog();
                return;
            }

            // すべての Review Window を閉じるかどうか
            if (showCloseReviewWindowMsgDialog() == false) { return; }

            // The watcher is disabled before the save dialog opens.
            LanveNor.Common.LanveNorUtility.DisableWatcher();

            // 保存ボタンの場合
            if (showSaveImageDialog() == true)
            {
                // The main window's list view is refreshed only when the save dialog returns true.
                m_MainWindow.updateListView();
            }
        }
    }
}
