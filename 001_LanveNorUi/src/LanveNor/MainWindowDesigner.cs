using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LanveNor.Ui.Control;
using LanveNor.Ui.View;

namespace LanveNor;

public partial class MainWindow : Form
{
    #region Windows Form Designer generated code

    /// <summary>
    /// Creates and lays out the controls of the window.
    /// </summary>
    private void InitializeComponent()
    {
        components = new Container();
        ComponentResourceManager resources = new ComponentResourceManager(typeof(MainWindow));
        this.pnlTree               = new Panel();
        this.pnlTreeMain           = new Panel();
        this.treeView              = new CtmTreeView();
        this.contextMenuStripTreeView = new ContextMenuStrip(this.components);
        this.mThumbDirContextNewDir = new CtmToolStripMenuItem();
        this.toolStripSeparatorConText6 = new ToolStripSeparator();
        this.mThumbDirContextCut    = new CtmToolStripMenuItem();
        this.mThumbDirContextCopy   = new CtmToolStripMenuItem();
        this.mThumbDirContextPast   = new CtmToolStripMenuItem();
        this.toolStripSeparatorConText7 = new ToolStripSeparator();
        this.mThumbDirContextDelete = new CtmToolStripMenuItem();
        this.lblTreeBottom         = new CtmLabel();
        this.cmbTreeUpper          = new CtmCmbDropDown();
        this.pnlThumb              = new Panel();
        this.pnlThumbMain          = new Panel();
        this.pnlPictBox            = new Panel();
        this.splChangeDisp         = new CtmSplitterMainWindow();
        this.ctmListView           = new CtmListView();
        this.contextMenuStripListView = new ContextMenuStrip(this.components);
        this.mThumbContextDispColor = new CtmToolStripMenuItem();
        this.mThumbContextDispBW   = new CtmToolStripMenuItem();
        this.mThumbContextDispNew  = new CtmToolStripMenuItem();
        this.mThumbContextDispFrameCheck = new CtmToolStripMenuItem();
        this.toolStripSeparatorConText1 = new ToolStripSeparator();
        this.mThumbContextRename   = new CtmToolStripMenuItem();
        this.toolStripSeparatorConText2 = new ToolStripSeparator();
        this.mThumbContextExtractJpeg = new CtmToolStripMenuItem();
        this.mThumbContextRotateCw = new CtmToolStripMenuItem();
        this.mThumbContextRotateCcw = new CtmToolStripMenuItem();
        this.mThumbContextMark     = new CtmToolStripMenuItem();
        this.mThumbContextBW       = new CtmToolStripMenuItem();
        this.mThumbContextLock     = new CtmToolStripMenuItem();
        this.mThumbContextRate     = new CtmToolStripMenuItem();
        this.mThumbContextRateOne  = new CtmToolStripMenuItem();
        this.mThumbContextRateTwo  = new CtmToolStripMenuItem();
        this.mThumbContextRateThree = new CtmToolStripMenuItem();
        this.mThumbContextRateFour = new CtmToolStripMenuItem();
        this.mThumbContextRateFive = new CtmToolStripMenuItem();
        this.mThumbContextRateNone = new CtmToolStripMenuItem();
        this.mThumbContextLabel    = new CtmToolStripMenuItem();
        this.mThumbContextLabelRed = new CtmToolStripMenuItem();
        this.mThumbContextLabelYellow = new CtmToolStripMenuItem();
        this.mThumbContextLabelGreen = new CtmToolStripMenuItem();
        this.mThumbContextLabelBlue = new CtmToolStripMenuItem();
        this.mThumbContextLabelPurple = new CtmToolStripMenuItem();
        this.mThumbContextLabelNone = new CtmToolStripMenuItem();
        this.mThumbContextDelete   = new CtmToolStripMenuItem();
        this.toolStripSeparatorConText3 = new ToolStripSeparator();
        this.mThumbContextSlideshow = new CtmToolStripMenuItem();
        this.toolStripSeparatorConText4 = new ToolStripSeparator();
        this.mThumbContextCut      = new CtmToolStripMenuItem();
        this.mThumbContextCopy     = new CtmToolStripMenuItem();
        this.mThumbContextPast     = new CtmToolStripMenuItem();
        this.toolStripSeparatorConText5 = new ToolStripSeparator();
        this.mThumbContextInfo     = new CtmToolStripMenuItem();
        this.lblThumbUpper         = new CtmLabel();
        this.lblThumbBottom        = new CtmLabel();
        this.menuStrip             = new MenuStrip();
        this.mFile                 = new CtmToolStripMenuItem();
        this.mNewReviewColor       = new CtmToolStripMenuItem();
        this.mNewReviewMono        = new CtmToolStripMenuItem();
        this.mNewReview            = new CtmToolStripMenuItem();
        this.mNewFrameCheck        = new CtmToolStripMenuItem();
        this.toolStripSeparator101 = new ToolStripSeparator();
        this.mAllRename            = new CtmToolStripMenuItem();
        this.mSaveData             = new CtmToolStripMenuItem();
        this.mJpeg                 = new CtmToolStripMenuItem();
        this.toolStripSeparator102 = new ToolStripSeparator();
        this.mInfo                 = new CtmToolStripMenuItem();
        this.toolStripSeparator103 = new ToolStripSeparator();
        this.mPrinterSetting       = new CtmToolStripMenuItem();
        this.mPrint                = new CtmToolStripMenuItem();
        this.toolStripMenuItem104  = new ToolStripSeparator();
        this.mSlide                = new CtmToolStripMenuItem();
        this.mPreference           = new CtmToolStripMenuItem();
        this.mExit                 = new CtmToolStripMenuItem();
        this.mEdit                 = new CtmToolStripMenuItem();
        this.mAllSelect            = new CtmToolStripMenuItem();
        this.mMarkDisplay          = new CtmToolStripMenuItem();
        this.mMonoDisplay          = new CtmToolStripMenuItem();
        this.mLockDisplay          = new CtmToolStripMenuItem();
        this.mUnSelect             = new CtmToolStripMenuItem();
        this.mRvsSelect            = new CtmToolStripMenuItem();
        this.toolStripSeparator201 = new ToolStripSeparator();
        this.mRotateExec_R         = new CtmToolStripMenuItem();
        this.mRotateExec_L         = new CtmToolStripMenuItem();
        this.mMark                 = new CtmToolStripMenuItem();
        this.mMono                 = new CtmToolStripMenuItem();
        this.mLock                 = new CtmToolStripMenuItem();
        this.mRate                 = new CtmToolStripMenuItem();
        this.mRateOne              = new CtmToolStripMenuItem();
        this.mRateTwo              = new CtmToolStripMenuItem();
        this.mRateThree            = new CtmToolStripMenuItem();
        this.mRateFour             = new CtmToolStripMenuItem();
        this.mRateFive             = new CtmToolStripMenuItem();
        this.mRateNone             = new CtmToolStripMenuItem();
        this.mLabel                = new CtmToolStripMenuItem();
        this.mLabelRed             = new CtmToolStripMenuItem();
        this.mLabelYellow          = new CtmToolStripMenuItem();
        this.mLabelGreen           = new CtmToolStripMenuItem();
        this.mLabelBlue            = new CtmToolStripMenuItem();
        this.mLabelPurple          = new CtmToolStripMenuItem();
        this.mLabelNone            = new CtmToolStripMenuItem();
        this.mDelete               = new CtmToolStripMenuItem();
        this.toolStripSeparator202 = new ToolStripSeparator();
        this.mCut                  = new CtmToolStripMenuItem();
        this.mCopy                 = new CtmToolStripMenuItem();
        this.mPast                 = new CtmToolStripMenuItem();
        this.toolStripSeparatorConText8 = new ToolStripSeparator();
        this.mBatchToolStripMenuItem = new CtmToolStripMenuItem();
        this.mDisplay              = new CtmToolStripMenuItem();
        this.mDispThumb            = new CtmToolStripMenuItem();
        this.mDispThumbHorizontal  = new CtmToolStripMenuItem();
        this.mDispThumbVertical    = new CtmToolStripMenuItem();
        this.toolStripSeparator306 = new ToolStripSeparator();
        this.mThumbMinimum         = new CtmToolStripMenuItem();
        this.mThumbSmall           = new CtmToolStripMenuItem();
        this.mThumbMiddle          = new CtmToolStripMenuItem();
        this.mThumbLarge           = new CtmToolStripMenuItem();
        this.mList                 = new CtmToolStripMenuItem();
        this.toolStripSeparator301 = new ToolStripSeparator();
        this.toolStripSeparator302 = new ToolStripSeparator();
        this.mFilter               = new CtmToolStripMenuItem();
        this.toolStripSeparator303 = new ToolStripSeparator();
        this.mSortOfName           = new CtmToolStripMenuItem();
        this.mSortOfRate           = new CtmToolStripMenuItem();
        this.mSortOfLabel          = new CtmToolStripMenuItem();
        this.mSortOfCategory       = new CtmToolStripMenuItem();
        this.mSortofSize           = new CtmToolStripMenuItem();
        this.mSortOfDate           = new CtmToolStripMenuItem();
        this.toolStripSeparator304 = new ToolStripSeparator();
        this.toolStripmChangeSortMode = new CtmToolStripMenuItem();
        this.toolStripSeparator305 = new ToolStripSeparator();
        this.mRefresh              = new CtmToolStripMenuItem();
        this.mHelp                 = new CtmToolStripMenuItem();
        this.mHelpBRIREREL              = new CtmToolStripMenuItem();
        this.mUpdateLens           = new CtmToolStripMenuItem();
        this.mUpdateBRIREREL            = new CtmToolStripMenuItem();
        this.mAboutBRIREREL             = new CtmToolStripMenuItem();
        this.mSWN                  = new CtmToolStripMenuItem();
        this.imgListTreeIcon       = new ImageList(components);
        this.splMain               = new CtmSplitterMainWindow();
        this.frmToolStripUpper     = new GeneralPurposeControl();
        this.frmToolStripBottom    = new GeneralPurposeControl();
        this.contextMenuStripPictBox = new ContextMenuStrip(this.components);
        this.mPictBoxZoomSameSize  = new CtmToolStripMenuItem();
        this.mPictBoxZoom50        = new CtmToolStripMenuItem();
        this.mPictBoxZoom25        = new CtmToolStripMenuItem();
        this.mPictBoxZoom200       = new CtmToolStripMenuItem();
        this.mPictBoxZoom400       = new CtmToolStripMenuItem();
        this.mPictBoxZoomFit       = new CtmToolStripMenuItem();
        this.pictBox               = new CtmPictureBox();
        this.pictBoxSub            = new CtmPictureBox();
        this.pnlTree.SuspendLayout();
        this.pnlTreeMain.SuspendLayout();
        this.contextMenuStripTreeView.SuspendLayout();
        this.pnlThumb.SuspendLayout();
        this.pnlThumbMain.SuspendLayout();
        this.pnlPictBox.SuspendLayout();
        this.contextMenuStripListView.SuspendLayout();
        this.menuStrip.SuspendLayout();
        this.contextMenuStripPictBox.SuspendLayout();
        this.SuspendLayout();
        // 
        // pnlTree
        // 
        this.pnlTree.Controls.Add(this.pnlTreeMain);
        this.pnlTree.Controls.Add(this.lblTreeBottom);
        this.pnlTree.Controls.Add(this.cmbTreeUpper);
        this.pnlTree.Dock = DockStyle.Left;
        this.pnlTree.Location = new Point(0, 76);
        this.pnlTree.Name = "pnlTree";
        this.pnlTree.Size = new Size(235, 445);
        this.pnlTree.TabIndex = 2;
        // 
        // pnlTreeMain
        // 
        this.pnlTreeMain.Controls.Add(this.treeView);
        this.pnlTreeMain.Dock = DockStyle.Fill;
        this.pnlTreeMain.Location = new Point(0, 20);
        this.pnlTreeMain.Name = "pnlTreeMain";
        this.pnlTreeMain.Size = new Size(235, 405);
        this.pnlTreeMain.TabIndex = 2;
        // 
        // treeView
        // 
        this.treeView.AutoSize = true;
        this.treeView.ContextMenuStrip = this.contextMenuStripTreeView;
        this.treeView.Dock = DockStyle.Fill;
        this.treeView.Location = new Point(0, 0);
        this.treeView.Name = "treeView";
        this.treeView.Size = new Size(235, 405);
        this.treeView.TabIndex = 0;
        // 
        // contextMenuStripTreeView
        // 
        this.contextMenuStripTreeView.Items.AddRange(new ToolStripItem[]
            {
                this.mThumbDirContextNewDir,
                this.toolStripSeparatorConText6,
                this.mThumbDirContextCut,
                this.mThumbDirContextCopy,
                this.mThumbDirContextPast,
                this.toolStripSeparatorConText7,
                this.mThumbDirContextDelete
            });
        this.contextMenuStripTreeView.Name = "contextMenuStripTreeView";
        this.contextMenuStripTreeView.Size = new Size(314, 126);
        // 
        // mThumbDirContextNewDir
        // 
        this.mThumbDirContextNewDir.Name = "mThumbDirContextNewDir";
        this.mThumbDirContextNewDir.Size = new Size(313, 22);
        this.mThumbDirContextNewDir.Text = "E_STR_THUMB_DIR_CONTEXT_NEWDIR";
        this.mThumbDirContextNewDir.TextAlign = ContentAlignment.MiddleLeft;
        // 
        // toolStripSeparatorConText6
        // 
        this.toolStripSeparatorConText6.Name = "toolStripSeparatorConText6";
        this.toolStripSeparatorConText6.Size = new Size(310, 6);
        // 
        // mThumbDirContextCut
        // 
        this.mThumbDirContextCut.Name = "mThumbDirContextCut";
        this.mThumbDirContextCut.Size = new Size(313, 22);
        this.mThumbDirContextCut.Text = "E_STR_THUMB_DIR_CONTEXT_CUT";
        this.mThumbDirContextCut.TextAlign = ContentAlignment.MiddleLeft;
        // 
        // mThumbDirContextCopy
        // 
        this.mThumbDirContextCopy.Name = "mThumbDirContextCopy";
        this.mThumbDirContextCopy.Size = new Size(313, 22);
        this.mThumbDirContextCopy.Text = "E_STR_THUMB_DIR_CONTEXT_COPY";
        this.mThumbDirContextCopy.TextAlign = ContentAlignment.MiddleLeft;
        // 
        // mThumbDirContextPast
        // 
        this.mThumbDirContextPast.Name = "mThumbDirContextPast";
        this.mThumbDirContextPast.Size = new Size(313, 22);
        this.mThumbDirContextPast.Text = "E_STR_THUMB_DIR_CONTEXT_PAST";
        this.mThumbDirContextPast.TextAlign = ContentAlignment.MiddleLeft;
        // 
        // toolStripSeparatorConText7
        // 
        this.toolStripSeparatorConText7.Name = "toolStripSeparatorConText7";
        this.toolStripSeparatorConText7.Size = new Size(310, 6);
        // 
        // mThumbDirContextDelete
        // 
        this.mThumbDirContextDelete.Name = "mThumbDirContextDelete";
        this.mThumbDirContextDelete.Size = new Size(313, 22);
        this.mThumbDirContextDelete.Text = "E_STR_THUMB_DIR_CONTEXT_DELETE";
        this.mThumbDirContextDelete.TextAlign = ContentAlignment.MiddleLeft;
        // 
        // lblTreeBottom
        // 
        this.lblTreeBottom.AutoEllipsis = false;
        this.lblTreeBottom.BackColor = Color.FromArgb(62, 60, 59);
        this.lblTreeBottom.BackgroundImageLayout = ImageLayout.None;
        this.lblTreeBottom.Dock = DockStyle.Bottom;
        this.lblTreeBottom.Location = new Point(0, 425);
        this.lblTreeBottom.Name = "lblTreeBottom";
        this.lblTreeBottom.Size = new Size(235, 20);
        this.lblTreeBottom.TabIndex = 1;
        this.lblTreeBottom.TextAlign = ContentAlignment.MiddleLeft;
        this.lblTreeBottom.TextColor = Color.White;
        this.lblTreeBottom.TextFont = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
        // 
        // cmbTreeUpper
        // 
        this.cmbTreeUpper.Anchor = AnchorStyles.Left | AnchorStyles.Right;
        this.cmbTreeUpper.AllLineDisp = false;
        this.cmbTreeUpper.CbPaletteParam = null;
        this.cmbTreeUpper.CbPaletteParamBatch = null;
        this.cmbTreeUpper.Dock = DockStyle.Top;
        this.cmbTreeUpper.DropDownLines = 1;
        this.cmbTreeUpper.eIconSize = LanveNor.Ui.Common.ECharIconSize.E_CHARICON_SIZE_NORMAL;
        this.cmbTreeUpper.IconSizeFix = true;
        this.cmbTreeUpper.Location = new Point(0, 0);
        this.cmbTreeUpper.Name = "cmbTreeUpper";
        this.cmbTreeUpper.SelectedIndex = -1;
        this.cmbTreeUpper.SelectedItem = null;
        this.cmbTreeUpper.SelectedText = "";
        this.cmbTreeUpper.Size = new Size(235, 20);
        this.cmbTreeUpper.TabIndex = 1;
        // 
        // pnlThumb
        // 
        this.pnlThumb.Controls.Add(this.pnlThumbMain);
        this.pnlThumb.Controls.Add(this.lblThumbUpper);
        this.pnlThumb.Controls.Add(this.lblThumbBottom);
        this.pnlThumb.Dock = DockStyle.Fill;
        this.pnlThumb.Location = new Point(244, 76);
        this.pnlThumb.Name = "pnlThumb";
        this.pnlThumb.Size = new Size(1040, 445);
        this.pnlThumb.TabIndex = 4;
        // 
        // pnlThumbMain
        // 
        this.pnlThumbMain.BackColor = Color.FromArgb(62, 60, 59);
        this.pnlThumbMain.Controls.Add(this.pnlPictBox);
        this.pnlThumbMain.Controls.Add(this.splChangeDisp);
        this.pnlThumbMain.Controls.Add(this.ctmListView);
        this.pnlThumbMain.Dock = DockStyle.Fill;
        this.pnlThumbMain.Location = new Point(0, 20);
        this.pnlThumbMain.Name = "pnlThumbMain";
        this.pnlThumbMain.Size = new Size(1040, 425);
        this.pnlThumbMain.TabIndex = 2;
        // 
        // pnlPictBox
        // 
        this.pnlPictBox.BackColor = Color.FromArgb(62, 60, 59);
        this.pnlPictBox.Controls.Add(this.pictBox);
        this.pnlPictBox.Controls.Add(this.pictBoxSub);
        this.pnlPictBox.Dock = DockStyle.Fill;
        this.pnlPictBox.Location = new Point(0, 0);
        this.pnlPictBox.Name = "pnlPictBox";
        this.pnlPictBox.Size = new Size(1040, 425);
        this.pnlPictBox.TabIndex = 2;
        // 
        // pictBox
        // 
        this.pictBox.BackColor = Color.FromArgb(44, 44, 44);
        this.pictBox.ContextMenuStrip = this.contextMenuStripPictBox;
        this.pictBox.Dock = DockStyle.Fill;
        this.pictBox.eInterpolationMode = System.Drawing.Drawing2D.InterpolationMode.Default;
        this.pictBox.ePictureBoxSizeMode = PictureBoxSizeMode.AutoSize;
        this.pictBox.Image = null;
        this.pictBox.ImageRectangle = new Rectangle(0, 0, 0, 0);
        this.pictBox.iViewRate = 1;
        this.pictBox.Location = new Point(0, 0);
        this.pictBox.MinimumSize = new Size(10, 10);
        this.pictBox.Name = "pictBox";
        this.pictBox.Size = new Size(1040, 200);
        this.pictBox.TabIndex = 3;
        this.pictBox.TabStop = false;
        this.pictBox.ViewRectangle = new Rectangle(0, 0, 0, 0);
        this.pictBox.bIsMainWindow = true;
        // 
        // pictBoxSub
        // 
        this.pictBoxSub.BackColor = Color.FromArgb(44, 44, 44);
        this.pictBoxSub.bIsMainWindow = true;
        this.pictBoxSub.bManualResize = false;
        this.pictBoxSub.ContextMenuStrip = this.contextMenuStripPictBox;
        this.pictBoxSub.Dock = DockStyle.None;
        this.pictBoxSub.eInterpolationMode = System.Drawing.Drawing2D.InterpolationMode.Default;
        this.pictBoxSub.ePictureBoxSizeMode = PictureBoxSizeMode.AutoSize;
        this.pictBoxSub.Image = null;
        this.pictBoxSub.ImageBaseSize = new Size(0, 0);
        this.pictBoxSub.ImageRectangle = new Rectangle(0, 0, 0, 0);
        this.pictBoxSub.iViewRate = 1;
        this.pictBoxSub.Location = new Point(595, 0);
        this.pictBoxSub.m_bScMaxMin = false;
        this.pictBoxSub.m_fMagnificationOfMw = 1F;
        this.pictBoxSub.MinimumSize = new Size(10, 10);
        this.pictBoxSub.Name = "pictBoxSub";
        this.pictBoxSub.Size = new Size(520, 200);
        this.pictBoxSub.strColorProfilePath = null;
        this.pictBoxSub.TabIndex = 4;
        this.pictBoxSub.TabStop = false;
        this.pictBoxSub.ViewRectangle = new Rectangle(0, 0, 0, 0);
        // 
        // contextMenuStripPictBox
        // 
        this.contextMenuStripPictBox.Items.AddRange(new ToolStripItem[]
            {
                this.mPictBoxZoom25,
                this.mPictBoxZoom50,
                this.mPictBoxZoomSameSize,
                this.mPictBoxZoom200,
                this.mPictBoxZoom400,
                this.mPictBoxZoomFit
            });
        this.contextMenuStripPictBox.Name = "contextMenuStripPictBox";
        this.contextMenuStripPictBox.Size = new Size(314, 126);
        // 
        // mPictBoxZoomSameSize
        // 
        this.mPictBoxZoomSameSize.Name = "mPictBoxZoomSameSize";
        this.mPictBoxZoomSameSize.Size = new Size(324, 22);
        this.mPictBoxZoomSameSize.Text = "E_STR_THUMB_QUICK_CONTEXT_ZOOM_100";
        this.mPictBoxZoomSameSize.TextAlign = ContentAlignment.MiddleLeft;
        // 
        // mPictBoxZoom50
        // 
        this.mPictBoxZoom50.Name = "mPictBoxZoom50";
        this.mPictBoxZoom50.Size = new Size(324, 22);
        this.mPictBoxZoom50.Text = "E_STR_THUMB_QUICK_CONTEXT_ZOOM_50";
        this.mPictBoxZoom50.TextAlign = ContentAlignment.MiddleLeft;
        // 
        // mPictBoxZoom25
        // 
        this.mPictBoxZoom25.Name = "mPictBoxZoom25";
        this.mPictBoxZoom25.Size = new Size(324, 22);
        this.mPictBoxZoom25.Text = "E_STR_THUMB_QUICK_CONTEXT_ZOOM_25";
        this.mPictBoxZoom25.TextAlign = ContentAlignment.MiddleLeft;
        // 
        // mPictBoxZoom200
        // 
        this.mPictBoxZoom200.Name = "mPictBoxZoom200";
        this.mPictBoxZoom200.Size = new Size(324, 22);
        this.mPictBoxZoom200.Text = "E_STR_THUMB_QUICK_CONTEXT_ZOOM_200";
        this.mPictBoxZoom200.TextAlign = ContentAlignment.MiddleLeft;
        // 
        // mPictBoxZoom400
        // 
        this.mPictBoxZoom400.Name = "mPictBoxZoom400";
        this.mPictBoxZoom400.Size = new Size(324, 22);
        this.mPictBoxZoom400.Text = "E_STR_THUMB_QUICK_CONTEXT_ZOOM_400";
        this.mPictBoxZoom400.TextAlign = ContentAlignment.MiddleLeft;
        // 
        // mPictBoxZoomFit
        // 
        this.mPictBoxZoomFit.Name = "mPictBoxZoomFit";
        this.mPictBoxZoomFit.Size = new Size(324, 22);
        this.mPictBoxZoomFit.Text = "E_STR_THUMB_QUICK_CONTEXT_ZOOM_FIT";
        this.mPictBoxZoomFit.TextAlign = ContentAlignment.MiddleLeft;
        // 
        // splChangeDisp
        // 
        this.splChangeDisp.BackColor = SystemColors.ControlText;
        this.splChangeDisp.Dock = DockStyle.Bottom;
        this.splChangeDisp.Location = new Point(0, 200);
        this.splChangeDisp.Name = "splChangeDisp";
        this.splChangeDisp.Size = new Size(1040, 8);
        this.splChangeDisp.TabIndex = 2;
        this.splChangeDisp.TabStop = false;
        this.splChangeDisp.m_bIsSplitter = false;
        this.splChangeDisp.m_bIsSplitterH = true;
        // 
        // ctmListView
        // 
        this.ctmListView.BackColor = Color.FromArgb(0, 0, 0, 0);
        this.ctmListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.ctmListView.ColumnHeaderFont = new Font("Microsoft Sans Serif", 8.25F);
        this.ctmListView.ContextMenuStrip = this.contextMenuStripListView;
        this.ctmListView.Dock = DockStyle.Bottom;
        this.ctmListView.GroupHeaderFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold);
        this.ctmListView.Location = new Point(0, 208);
        this.ctmListView.Name = "ctmListView";
        this.ctmListView.PersistentCacheFile = "";
        this.ctmListView.PersistentCacheSize = 100L;
        this.ctmListView.Size = new Size(1040, 195);
        this.ctmListView.TabIndex = 1;
        this.ctmListView.TotalItemSize = 0L;
        // 
        // contextMenuStripListView
        // 
        this.contextMenuStripListView.Items.AddRange(new ToolStripItem[]
            {
                this.mThumbContextDispColor,
                this.mThumbContextDispBW,
                this.mThumbContextDispNew,
                this.mThumbContextDispFrameCheck,
                this.toolStripSeparatorConText1,
                this.mThumbContextRename,
                this.toolStripSeparatorConText2,
                this.mThumbContextMark,
                this.mThumbContextBW,
                this.mThumbContextLock,
                this.mThumbContextRate,
                this.mThumbContextLabel,
                this.mThumbContextExtractJpeg,
                this.mThumbContextRotateCw,
                this.mThumbContextRotateCcw,
                this.mThumbContextDelete,
                this.toolStripSeparatorConText3,
                this.mThumbContextSlideshow,
                this.toolStripSeparatorConText4,
                this.mThumbContextCut,
                this.mThumbContextCopy,
                this.mThumbContextPast,
                this.toolStripSeparatorConText5,
                this.mThumbContextInfo
            });
        this.contextMenuStripListView.Name = "contextMenuStrip";
        this.contextMenuStripListView.Size = new Size(325, 386);
        // 
        // mThumbContextDispColor
        // 
        this.mThumbContextDispColor.Name = "mThumbContextDispColor";
        this.mThumbContextDispColor.Size = new Size(324, 22);
        this.mThumbContextDispColor.Text = "E_STR_THUMB_CONTEXT_DISP_COLOR";
        this.mThumbContextDispColor.TextAlign = ContentAlignment.MiddleLeft;
        // 
        // mThumbContextDispBW
        // 
        this.mThumbContextDispBW.Name = "mThumbContextDispBW";
        this.mThumbContextDispBW.Size = new Size(324, 22);
        this.mThumbContextDispBW.Text = "E_STR_THUMB_CONTEXT_DISP_BW";
        this.mThumbContextDispBW.TextAlign = ContentAlignment.MiddleLeft;
        // 
        // mThumbContextDispNew
        // 
        this.mThumbContextDispNew.Name = "mThumbContextDispNew";
        this.mThumbContextDispNew.Size = new Size(324, 22);
        this.mThumbContextDispNew.Text = "E_STR_THUMB_CONTEXT_DISP_NEW";
        this.mThumbContextDispNew.TextAlign = ContentAlignment.MiddleLeft;
        // 
        // mThumbContextDispFrameCheck
        // 
        this.mThumbContextDispFrameCheck.Name = "mThumbContextDispFrameCheck";
        this.mThumbContextDispFrameCheck.Size = new Size(324, 22);
        this.mThumbContextDispFrameCheck.Text = "E_STR_THUMB_CONTEXT_X3I_EDIT";
        this.mThumbContextDispFrameCheck.TextAlign = ContentAlignment.MiddleLeft;
        // 
        // toolStripSeparatorConText1
        // 
        this.toolStripSeparatorConText1.Name = "toolStripSeparatorConText1";
        this.toolStripSeparatorConText1.Size = new Size(321, 6);
        // 
        // mThumbContextRename
        // 
        this.mThumbContextRename.Name = "mThumbContextRename";
        this.mThumbContextRename.Size = new Size(324, 22);
        this.mThumbContextRename.Text = "E_STR_THUMB_CONTEXT_RENAME";
        this.mThumbContextRename.TextAlign = ContentAlignment.MiddleLeft;
        this.mThumbContextRename.Click += new EventHandler(this.mThumbContextRename_Click);
        // 
        // toolStripSeparatorConText2
        // 
        this.toolStripSeparatorConText2.Name = "toolStripSeparatorConText2";
        this.toolStripSeparatorConText2.Size = new Size(321, 6);
        // 
        // mThumbContextExtractJpeg
        // 
        this.mThumbContextExtractJpeg.Name = "mThumbContextExtractJpeg";
        this.mThumbContextExtractJpeg.Size = new Size(324, 22);
        this.mThumbContextExtractJpeg.Text = "E_STR_THUMB_CONTEXT_EXTRACT_JPEG";
        this.mThumbContextExtractJpeg.TextAlign = ContentAlignment.MiddleLeft;
        // 
        // mThumbContextRotateCw
        // 
        this.mThumbContextRotateCw.Name = "mThumbContextRotateCw";
        this.mThumbContextRotateCw.Size = new Size(324, 22);
        this.mThumbContextRotateCw.Text = "E_STR_THUMB_CONTEXT_ROTATE_CW";
        this.mThumbContextRotateCw.TextAlign = ContentAlignment.MiddleLeft;
        // 
        // mThumbContextRotateCcw
        // 
        this.mThumbContextRotateCcw.Name = "mThumbContextRotateCcw";
        this.mThumbContextRotateCcw.Size = new Size(324, 22);
        this.mThumbContextRotateCcw.Text = "E_STR_THUMB_CONTEXT_ROTATE_CCW";
        this.mThumbContextRotateCcw.TextAlign = ContentAlignment.MiddleLeft;
        // 
        // mThumbContextMark
        // 
        this.mThumbContextMark.Name = "mThumbContextMark";
        this.mThumbContextMark.Size = new Size(324, 22);
        this.mThumbContextMark.Text = "E_STR_THUMB_CONTEXT_MARK";
        this.mThumbContextMark.TextAlign = ContentAlignment.MiddleLeft;
        // 
        // mThumbContextBW
        // 
        this.mThumbContextBW.Name = "mThumbContextBW";
        this.mThumbContextBW.Size = new Size(324, 22);
        this.mThumbContextBW.Text = "E_STR_THUMB_CONTEXT_BW";
        this.mThumbContextBW.TextAlign = ContentAlignment.MiddleLeft;
        // 
        // mThumbContextLock
        // 
        this.mThumbContextLock.Name = "mThumbContextLock";
        this.mThumbContextLock.Size = new Size(324, 22);
        this.mThumbContextLock.Text = "E_STR_THUMB_CONTEXT_LOCK";
        this.mThumbContextLock.TextAlign = ContentAlignment.MiddleLeft;
        // 
        // mThumbContextRate
        // 
        this.mThumbContextRate.DropDownItems.AddRange(new ToolStripItem[]
            {
                this.mThumbContextRateNone,
                this.mThumbContextRateOne,
                this.mThumbContextRateTwo,
                this.mThumbContextRateThree,
                this.mThumbContextRateFour,
                this.mThumbContextRateFive
            });
        this.mThumbContextRate.Name = "mThumbContextRate";
        this.mThumbContextRate.Size = new Size(322, 22);
        this.mThumbContextRate.Text = "E_STR_THUMB_CONTEXT_RATING";
        this.mThumbContextRate.TextAlign = ContentAlignment.MiddleLeft;
        // 
        // mThumbContextRateOne
        // 
        this.mThumbContextRateOne.Name = "mThumbContextRateOne";
        this.mThumbContextRateOne.Size = new Size(324, 22);
        this.mThumbContextRateOne.Text = "E_STR_THUMB_CONTEXT_RATING_ONE";
        this.mThumbContextRateOne.TextAlign = ContentAlignment.MiddleLeft;
        // 
        // mThumbContextRateTwo
        // 
        this.mThumbContextRateTwo.Name = "mThumbContextRateTwo";
        this.mThumbContextRateTwo.Size = new Size(324, 22);
        this.mThumbContextRateTwo.Text = "E_STR_THUMB_CONTEXT_RATING_TWO";
        this.mThumbContextRateTwo.TextAlign = ContentAlignment.MiddleLeft;
        // 
        // mThumbContextRateThree
        // 
        this.mThumbContextRateThree.Name = "mThumbContextRateThree";
        this.mThumbContextRateThree.Size = new Size(324, 22);
        this.mThumbContextRateThree.Text = "E_STR_THUMB_CONTEXT_RATING_THREE";
        this.mThumbContextRateThree.TextAlign = ContentAlignment.MiddleLeft;
        // 
        // mThumbContextRateFour
        // 
        this.mThumbContextRateFour.Name = "mThumbContextRateFour";
        this.mThumbContextRateFour.Size = new Size(324, 22);
        this.mThumbContextRateFour.Text = "E_STR_THUMB_CONTEXT_RATING_FOUR";
        this.mThumbContextRateFour.TextAlign = ContentAlignment.MiddleLeft;
        // 
        // mThumbContextRateFive
        // 
        this.mThumbContextRateFive.Name = "mThumbContextRateFive";
        this.mThumbContextRateFive.Size = new Size(324, 22);
        this.mThumbContextRateFive.Text = "E_STR_THUMB_CONTEXT_RATING_FIVE";
        this.mThumbContextRateFive.TextAlign = ContentAlignment.MiddleLeft;
        // 
        // mThumbContextRateNone
        // 
        this.mThumbContextRateNone.Name = "mThumbContextRateNone";
        this.mThumbContextRateNone.Size = new Size(324, 22);
        this.mThumbContextRateNone.Text = "E_STR_THUMB_CONTEXT_RATING_NONE";
        this.mThumbContextRateNone.TextAlign = ContentAlignment.MiddleLeft;
        // 
        // mThumbContextLabel
        // 
        this.mThumbContextLabel.DropDownItems.AddRange(new ToolStripItem[]
            {
                this.mThumbContextLabelRed,
                this.mThumbContextLabelYellow,
                this.mThumbContextLabelGreen,
                this.mThumbContextLabelBlue,
                this.mThumbContextLabelPurple,
                this.mThumbContextLabelNone
            });
        this.mThumbContextLabel.Name = "mThumbContextLabel";
        this.mThumbContextLabel.Size = new Size(322, 22);
        this.mThumbContextLabel.Text = "E_STR_THUMB_CONTEXT_LABEL";
        this.mThumbContextLabel.TextAlign = ContentAlignment.MiddleLeft;
        // 
        // mThumbContextLabelRed
        // 
        this.mThumbContextLabelRed.Name = "mThumbContextLabelRed";
        this.mThumbContextLabelRed.Size = new Size(324, 22);
        this.mThumbContextLabelRed.Text = "E_STR_THUMB_CONTEXT_LABEL_RED";
        this.mThumbContextLabelRed.TextAlign = ContentAlignment.MiddleLeft;
        // 
        // mThumbContextLabelYellow
        // 
        this.mThumbContextLabelYellow.Name = "mThumbContextLabelYellow";
        this.mThumbContextLabelYellow.Size = new Size(324, 22);
        this.mThumbContextLabelYellow.Text = "E_STR_THUMB_CONTEXT_LABEL_YELLOW";
        this.mThumbContextLabelYellow.TextAlign = ContentAlignment.MiddleLeft;
        // 
        // mThumbContextLabelGreen
        // 
        this.mThumbContextLabelGreen.Name = "mThumbContextLabelGreen";
        this.mThumbContextLabelGreen.Size = new Size(324, 22);
        this.mThumbContextLabelGreen.Text = "E_STR_THUMB_CONTEXT_LABEL_GREEN";
        this.mThumbContextLabelGreen.TextAlign = ContentAlignment.MiddleLeft;
        // 
        // mThumbContextLabelBlue
        // 
        this.mThumbContextLabelBlue.Name = "mThumbContextLabelBlue";
        this.mThumbContextLabelBlue.Size = new Size(324, 22);
        this.mThumbContextLabelBlue.Text = "E_STR_THUMB_CONTEXT_LABEL_BLUE";
        this.mThumbContextLabelBlue.TextAlign = ContentAlignment.MiddleLeft;
        // 
        // mThumbContextLabelPurple
        // 
        this.mThumbContextLabelPurple.Name = "mThumbContextLabelPurple";
        this.mThumbContextLabelPurple.Size = new Size(324, 22);
        this.mThumbContextLabelPurple.Text = "E_STR_THUMB_CONTEXT_LABEL_PURPLE";
        this.mThumbContextLabelPurple.TextAlign = ContentAlignment.MiddleLeft;
        // 
        // mThumbContextLabelNone
        // 
        this.mThumbContextLabelNone.Name = "mThumbContextLabelNone";
        this.mThumbContextLabelNone.Size = new Size(324, 22);
        this.mThumbContextLabelNone.Text = "E_STR_THUMB_CONTEXT_LABEL_NONE";
        this.mThumbContextLabelNone.TextAlign = ContentAlignment.MiddleLeft;
        // 
        // mThumbContextDelete
        // 
        this.mThumbContextDelete.Name = "mThumbContextDelete";
        this.mThumbContextDelete.Size = new Size(324, 22);
        this.mThumbContextDelete.Text = "E_STR_THUMB_CONTEXT_DELETE";
        this.mThumbContextDelete.TextAlign = ContentAlignment.MiddleLeft;
        // 
        // toolStripSeparatorConText3
        // 
        this.toolStripSeparatorConText3.Name = "toolStripSeparatorConText3";
        this.toolStripSeparatorConText3.Size = new Size(321, 6);
        // 
        // mThumbContextSlideshow
        // 
        this.mThumbContextSlideshow.Name = "mThumbContextSlideshow";
        this.mThumbContextSlideshow.Size = new Size(324, 22);
        this.mThumbContextSlideshow.Text = "E_STR_THUMB_CONTEXT_SLIDESHOW";
        this.mThumbContextSlideshow.TextAlign = ContentAlignment.MiddleLeft;
        // 
        // toolStripSeparatorConText4
        // 
        this.toolStripSeparatorConText4.Name = "toolStripSeparatorConText4";
        this.toolStripSeparatorConText4.Size = new Size(321, 6);
        // 
        // mThumbContextCut
        // 
        this.mThumbContextCut.Name = "mThumbContextCut";
        this.mThumbContextCut.Size = new Size(324, 22);
        this.mThumbContextCut.Text = "E_STR_THUMB_CONTEXT_CUT";
        this.mThumbContextCut.TextAlign = ContentAlignment.MiddleLeft;
        // 
        // mThumbContextCopy
        // 
        this.mThumbContextCopy.Name = "mThumbContextCopy";
        this.mThumbContextCopy.Size = new Size(324, 22);
        this.mThumbContextCopy.Text = "E_STR_THUMB_CONTEXT_COPY";
        this.mThumbContextCopy.TextAlign = ContentAlignment.MiddleLeft;
        // 
        // mThumbContextPast
        // 
        this.mThumbContextPast.Name = "mThumbContextPast";
        this.mThumbContextPast.Size = new Size(324, 22);
        this.mThumbContextPast.Text = "E_STR_THUMB_CONTEXT_PAST";
        this.mThumbContextPast.TextAlign = ContentAlignment.MiddleLeft;
        // 
        // toolStripSeparatorConText5
        // 
        this.toolStripSeparatorConText5.Name = "toolStripSeparatorConText5";
        this.toolStripSeparatorConText5.Size = new Size(321, 6);
        // 
        // mThumbContextInfo
        // 
        this.mThumbContextInfo.Name = "mThumbContextInfo";
        this.mThumbContextInfo.Size = new Size(324, 22);
        this.mThumbContextInfo.Text = "E_STR_THUMB_CONTEXT_INFO";
        this.mThumbContextInfo.TextAlign = ContentAlignment.MiddleLeft;
        // 
        // lblThumbUpper
        // 
        this.lblThumbUpper.AutoEllipsis = false;
        this.lblThumbUpper.BackColor = Color.FromArgb(62, 60, 59);
        this.lblThumbUpper.BackgroundImageLayout = ImageLayout.None;
        this.lblThumbUpper.Dock = DockStyle.Top;
        this.lblThumbUpper.Font = new Font("Verdana", 6.75F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
        this.lblThumbUpper.Location = new Point(0, 0);
        this.lblThumbUpper.Name = "lblThumbUpper";
        this.lblThumbUpper.Size = new Size(1040, 20);
        this.lblThumbUpper.TabIndex = 0;
        this.lblThumbUpper.TextAlign = ContentAlignment.MiddleLeft;
        this.lblThumbUpper.TextColor = Color.White;
        this.lblThumbUpper.TextFont = new Font("Verdana", 6.75F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
        // 
        // lblThumbBottom
        // 
        this.lblThumbBottom.AutoEllipsis = false;
        this.lblThumbBottom.BackColor = Color.FromArgb(62, 60, 59);
        this.lblThumbBottom.BackgroundImageLayout = ImageLayout.None;
        this.lblThumbBottom.Dock = DockStyle.Bottom;
        this.lblThumbBottom.Font = new Font("Verdana", 6.75F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
        this.lblThumbBottom.Location = new Point(0, 425);
        this.lblThumbBottom.Name = "lblThumbBottom";
        this.lblThumbBottom.Size = new Size(1040, 20);
        this.lblThumbBottom.TabIndex = 0;
        this.lblThumbBottom.TextAlign = ContentAlignment.MiddleLeft;
        this.lblThumbBottom.TextColor = Color.White;
        this.lblThumbBottom.TextFont = new Font("Verdana", 6.75F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
        this.lblThumbBottom.iStringWidthLimit = 450;
        // 
        // menuStrip
        // 
        this.menuStrip.Items.AddRange(new ToolStripItem[]
            {
                this.mFile,
                this.mEdit,
                this.mDisplay,
                this.mHelp
            });
        this.menuStrip.Location = new Point(0, 0);
        this.menuStrip.Name = "menuStrip";
        this.menuStrip.Size = new Size(1284, 24);
        this.menuStrip.TabIndex = 5;
        this.menuStrip.Text = "menuStrip";
        // 
        // mFile
        // 
        this.mFile.DisplayStyle = ToolStripItemDisplayStyle.Text;
        this.mFile.DropDownItems.AddRange(new ToolStripItem[]
            {
                this.mNewReviewColor,
                this.mNewReviewMono,
                this.mNewReview,
                this.mNewFrameCheck,
                this.toolStripSeparator101,
                this.mAllRename,
                this.mSaveData,
                this.mJpeg,
                this.toolStripSeparator102,
                this.mInfo,
                this.toolStripSeparator103,
                this.mPrinterSetting,
                this.mPrint,
                this.toolStripMenuItem104,
                this.mSlide,
                this.mPreference,
                this.mExit
            });
        this.mFile.Name = "mFile";
        this.mFile.Size = new Size(176, 20);
        this.mFile.Text = "E_STR_THUMBMENU_FILE";
        this.mFile.DropDownOpening += new EventHandler(this.mFile_DropDownOpening);
        // 
        // mNewReviewColor
        // 
        this.mNewReviewColor.Name = "mNewReviewColor";
        this.mNewReviewColor.Size = new Size(351, 22);
        this.mNewReviewColor.Text = "E_STR_THUMBMENU_FILE_OPEN_COLOR";
        this.mNewReviewColor.Click += new EventHandler(this.mNewReviewColor_Click);
        // 
        // mNewReviewMono
        // 
        this.mNewReviewMono.Name = "mNewReviewMono";
        this.mNewReviewMono.Size = new Size(351, 22);
        this.mNewReviewMono.Text = "E_STR_THUMBMENU_FILE_OPEN_BW";
        this.mNewReviewMono.Click += new EventHandler(this.mNewReviewMono_Click);
        // 
        // mNewReview
        // 
        this.mNewReview.Name = "mNewReview";
        this.mNewReview.Size = new Size(351, 22);
        this.mNewReview.Text = "E_STR_THUMBMENU_FILE_OPEN_NEW";
        this.mNewReview.Click += new EventHandler(this.mNewReview_Click);
        // 
        // mNewFrameCheck
        // 
        this.mNewFrameCheck.Name = "mNewFrameCheck";
        this.mNewFrameCheck.Size = new Size(351, 22);
        this.mNewFrameCheck.Text = "E_STR_THUMBMENU_FILE_OPEN_X3I_EDIT";
        this.mNewFrameCheck.Click += new EventHandler(this.mNewFrameCheck_Click);
        // 
        // toolStripSeparator101
        // 
        this.toolStripSeparator101.Name = "toolStripSeparator101";
        this.toolStripSeparator101.Size = new Size(348, 6);
        // 
        // mAllRename
        // 
        this.mAllRename.Name = "mAllRename";
        this.mAllRename.Size = new Size(351, 22);
        this.mAllRename.Text = "E_STR_THUMBMENU_FILE_RENAME";
        this.mAllRename.Click += new EventHandler(this.mAllRename_Click);
        // 
        // mSaveData
        // 
        this.mSaveData.Name = "mSaveData";
        this.mSaveData.Size = new Size(351, 22);
        this.mSaveData.Text = "E_STR_THUMBMENU_FILE_SAVE";
        this.mSaveData.Click += new EventHandler(this.mSaveData_Click);
        // 
        // mJpeg
        // 
        this.mJpeg.Name = "mJpeg";
        this.mJpeg.Size = new Size(351, 22);
        this.mJpeg.Text = "E_STR_THUMBMENU_FILE_EXTRACT_JPEG";
        this.mJpeg.Click += new EventHandler(this.mJpeg_Click);
        // 
        // toolStripSeparator102
        // 
        this.toolStripSeparator102.Name = "toolStripSeparator102";
        this.toolStripSeparator102.Size = new Size(348, 6);
        // 
        // mInfo
        // 
        this.mInfo.Name = "mInfo";
        this.mInfo.Size = new Size(351, 22);
        this.mInfo.Text = "E_STR_THUMBMENU_FILE_INFO";
        this.mInfo.Click += new EventHandler(this.mInfo_Click);
        // 
        // toolStripSeparator103
        // 
        this.toolStripSeparator103.Name = "toolStripSeparator103";
        this.toolStripSeparator103.Size = new Size(348, 6);
        // 
        // mPrinterSetting
        // 
        this.mPrinterSetting.Name = "mPrinterSetting";
        this.mPrinterSetting.Size = new Size(351, 22);
        this.mPrinterSetting.Text = "E_STR_THUMBMENU_FILE_PRINTER_SETTING";
        this.mPrinterSetting.Click += new EventHandler(this.mPrinterSetting_Click);
        // 
        // mPrint
        // 
        this.mPrint.Name = "mPrint";
        this.mPrint.Size = new Size(351, 22);
        this.mPrint.Text = "E_STR_THUMBMENU_FILE_PRINT";
        this.mPrint.Click += new EventHandler(this.mPrint_Click);
        // 
        // toolStripMenuItem104
        // 
        this.toolStripMenuItem104.Name = "toolStripMenuItem104";
        this.toolStripMenuItem104.Size = new Size(348, 6);
        // 
        // mSlide
        // 
        this.mSlide.Name = "mSlide";
        this.mSlide.Size = new Size(351, 22);
        this.mSlide.Text = "E_STR_THUMBMENU_FILE_SLIDESHOW";
        this.mSlide.Click += new EventHandler(this.mSlide_Click);
        // 
        // mPreference
        // 
        this.mPreference.Name = "mPreference";
        this.mPreference.Size = new Size(351, 22);
        this.mPreference.Text = "E_STR_THUMBMENU_FILE_PREFERENCE";
        this.mPreference.Click += new EventHandler(this.mPreference_Click);
        // 
        // mExit
        // 
        this.mExit.Name = "mExit";
        this.mExit.Size = new Size(351, 22);
        this.mExit.Text = "E_STR_THUMBMENU_FILE_APP_EXIT";
        this.mExit.Click += new EventHandler(this.mExit_Click);
        // 
        // mEdit
        // 
        this.mEdit.DropDownItems.AddRange(new ToolStripItem[]
            {
                this.mAllSelect,
                this.mMarkDisplay,
                this.mMonoDisplay,
                this.mLockDisplay,
                this.mUnSelect,
                this.mRvsSelect,
                this.toolStripSeparator201,
                this.mMark,
                this.mMono,
                this.mLock,
                this.mRate,
                this.mLabel,
                this.mRotateExec_R,
                this.mRotateExec_L,
                this.mDelete,
                this.toolStripSeparator202,
                this.mCut,
                this.mCopy,
                this.mPast,
                this.toolStripSeparatorConText8,
                this.mBatchToolStripMenuItem
            });
        this.mEdit.Name = "mEdit";
        this.mEdit.Size = new Size(179, 20);
        this.mEdit.Text = "E_STR_THUMBMENU_EDIT";
        this.mEdit.DropDownOpening += new EventHandler(this.mEdit_DropDownOpening);
        // 
        // mAllSelect
        // 
        this.mAllSelect.Name = "mAllSelect";
        this.mAllSelect.Size = new Size(322, 22);
        this.mAllSelect.Text = "E_STR_THUMBMENU_EDIT_SEL_ALL";
        this.mAllSelect.Click += new EventHandler(this.mAllSelect_Click);
        // 
        // mMarkDisplay
        // 
        this.mMarkDisplay.Name = "mMarkDisplay";
        this.mMarkDisplay.Size = new Size(322, 22);
        this.mMarkDisplay.Text = "E_STR_THUMBMENU_EDIT_SEL_MARK";
        this.mMarkDisplay.Click += new EventHandler(this.mMarkDisplay_Click);
        // 
        // mMonoDisplay
        // 
        this.mMonoDisplay.Name = "mMonoDisplay";
        this.mMonoDisplay.Size = new Size(322, 22);
        this.mMonoDisplay.Text = "E_STR_THUMBMENU_EDIT_SEL_BW";
        this.mMonoDisplay.Click += new EventHandler(this.mMonoDisplay_Click);
        // 
        // mLockDisplay
        // 
        this.mLockDisplay.Name = "mLockDisplay";
        this.mLockDisplay.Size = new Size(322, 22);
        this.mLockDisplay.Text = "E_STR_THUMBMENU_EDIT_SEL_LOCK";
        this.mLockDisplay.Click += new EventHandler(this.mLockDisplay_Click);
        // 
        // mUnSelect
        // 
        this.mUnSelect.Name = "mUnSelect";
        this.mUnSelect.Size = new Size(322, 22);
        this.mUnSelect.Text = "E_STR_THUMBMENU_EDIT_SEL_FREE";
        this.mUnSelect.Click += new EventHandler(this.mUnSelect_Click);
        // 
        // mRvsSelect
        // 
        this.mRvsSelect.Name = "mRvsSelect";
        this.mRvsSelect.Size = new Size(322, 22);
        this.mRvsSelect.Text = "E_STR_THUMBMENU_EDIT_SEL_INVERT";
        this.mRvsSelect.Click += new EventHandler(this.mRvsSelect_Click);
        // 
        // toolStripSeparator201
        // 
        this.toolStripSeparator201.Name = "toolStripSeparator201";
        this.toolStripSeparator201.Size = new Size(319, 6);
        // 
        // mRotateExec_R
        // 
        this.mRotateExec_R.Name = "mRotateExec_R";
        this.mRotateExec_R.Size = new Size(322, 22);
        this.mRotateExec_R.Text = "E_STR_THUMBMENU_EDIT_ROTATE_CW";
        this.mRotateExec_R.Click += new EventHandler(this.mRotateExec_R_Click);
        // 
        // mRotateExec_L
        // 
        this.mRotateExec_L.Name = "mRotateExec_L";
        this.mRotateExec_L.Size = new Size(322, 22);
        this.mRotateExec_L.Text = "E_STR_THUMBMENU_EDIT_ROTATE_CCW";
        this.mRotateExec_L.Click += new EventHandler(this.mRotateExec_L_Click);
        // 
        // mMark
        // 
        this.mMark.Name = "mMark";
        this.mMark.Size = new Size(322, 22);
        this.mMark.Text = "E_STR_THUMBMENU_EDIT_MARK";
        this.mMark.Click += new EventHandler(this.mMark_Click);
        // 
        // mMono
        // 
        this.mMono.Name = "mMono";
        this.mMono.Size = new Size(322, 22);
        this.mMono.Text = "E_STR_THUMBMENU_EDIT_BW";
        this.mMono.Click += new EventHandler(this.mMono_Click);
        // 
        // mLock
        // 
        this.mLock.Name = "mLock";
        this.mLock.Size = new Size(322, 22);
        this.mLock.Text = "E_STR_THUMBMENU_EDIT_LOCK";
        this.mLock.Click += new EventHandler(this.mLock_Click);
        // 
        // mRate
        // 
        this.mRate.DropDownItems.AddRange(new ToolStripItem[]
            {
                this.mRateNone,
                this.mRateOne,
                this.mRateTwo,
                this.mRateThree,
                this.mRateFour,
                this.mRateFive
            });
        this.mRate.Name = "mRate";
        this.mRate.Size = new Size(322, 22);
        this.mRate.Text = "E_STR_THUMBMENU_EDIT_RATING";
        // 
        // mRateOne
        // 
        this.mRateOne.Name = "mRateOne";
        this.mRateOne.Size = new Size(324, 22);
        this.mRateOne.Text = "E_STR_THUMBMENU_EDIT_RATING_ONE";
        this.mRateOne.Click += new EventHandler(this.mRateOne_Click);
        // 
        // mRateTwo
        // 
        this.mRateTwo.Name = "mRateTwo";
        this.mRateTwo.Size = new Size(324, 22);
        this.mRateTwo.Text = "E_STR_THUMBMENU_EDIT_RATING_TWO";
        this.mRateTwo.Click += new EventHandler(this.mRateTwo_Click);
        // 
        // mRateThree
        // 
        this.mRateThree.Name = "mRateThree";
        this.mRateThree.Size = new Size(324, 22);
        this.mRateThree.Text = "E_STR_THUMBMENU_EDIT_RATING_THREE";
        this.mRateThree.Click += new EventHandler(this.mRateThree_Click);
        // 
        // mRateFour
        // 
        this.mRateFour.Name = "mRateFour";
        this.mRateFour.Size = new Size(324, 22);
        this.mRateFour.Text = "E_STR_THUMBMENU_EDIT_RATING_FOUR";
        this.mRateFour.Click += new EventHandler(this.mRateFour_Click);
        // 
        // mRateFive
        // 
        this.mRateFive.Name = "mRateFive";
        this.mRateFive.Size = new Size(324, 22);
        this.mRateFive.Text = "E_STR_THUMBMENU_EDIT_RATING_FIVE";
        this.mRateFive.Click += new EventHandler(this.mRateFive_Click);
        // 
        // mRateNone
        // 
        this.mRateNone.Name = "mRateNone";
        this.mRateNone.Size = new Size(324, 22);
        this.mRateNone.Text = "E_STR_THUMBMENU_EDIT_RATING_NONE";
        this.mRateNone.Click += new EventHandler(this.mRateNone_Click);
        // 
        // mLabel
        // 
        this.mLabel.DropDownItems.AddRange(new ToolStripItem[]
            {
                this.mLabelRed,
                this.mLabelYellow,
                this.mLabelGreen,
                this.mLabelBlue,
                this.mLabelPurple,
                this.mLabelNone
            });
        this.mLabel.Name = "mLabel";
        this.mLabel.Size = new Size(322, 22);
        this.mLabel.Text = "E_STR_THUMBMENU_EDIT_LABEL";
        // 
        // mLabelRed
        // 
        this.mLabelRed.Name = "mLabelRed";
        this.mLabelRed.Size = new Size(324, 22);
        this.mLabelRed.Text = "E_STR_THUMBMENU_EDIT_LABEL_RED";
        this.mLabelRed.Click += new EventHandler(this.mLabelRed_Click);
        // 
        // mLabelYellow
        // 
        this.mLabelYellow.Name = "mLabelYellow";
        this.mLabelYellow.Size = new Size(324, 22);
        this.mLabelYellow.Text = "E_STR_THUMBMENU_EDIT_LABEL_YELLOW";
        this.mLabelYellow.Click += new EventHandler(this.mLabelYellow_Click);
        // 
        // mLabelGreen
        // 
        this.mLabelGreen.Name = "mLabelGreen";
        this.mLabelGreen.Size = new Size(324, 22);
        this.mLabelGreen.Text = "E_STR_THUMBMENU_EDIT_LABEL_GREEN";
        this.mLabelGreen.Click += new EventHandler(this.mLabelGreen_Click);
        // 
        // mLabelBlue
        // 
        this.mLabelBlue.Name = "mLabelBlue";
        this.mLabelBlue.Size = new Size(324, 22);
        this.mLabelBlue.Text = "E_STR_THUMBMENU_EDIT_LABEL_BLUE";
        this.mLabelBlue.Click += new EventHandler(this.mLabelBlue_Click);
        // 
        // mLabelPurple
        // 
        this.mLabelPurple.Name = "mLabelPurple";
        this.mLabelPurple.Size = new Size(324, 22);
        this.mLabelPurple.Text = "E_STR_THUMBMENU_EDIT_LABEL_PURPLE";
        this.mLabelPurple.Click += new EventHandler(this.mLabelPurple_Click);
        // 
        // mLabelNone
        // 
        this.mLabelNone.Name = "mLabelNone";
        this.mLabelNone.Size = new Size(324, 22);
        this.mLabelNone.Text = "E_STR_THUMBMENU_EDIT_LABEL_NONE";
        this.mLabelNone.Click += new EventHandler(this.mLabelNone_Click);
        // 
        // mDelete
        // 
        this.mDelete.Name = "mDelete";
        this.mDelete.Size = new Size(322, 22);
        this.mDelete.Text = "E_STR_THUMBMENU_EDIT_DELETE";
        this.mDelete.Click += new EventHandler(this.mDelete_Click);
        // 
        // toolStripSeparator202
        // 
        this.toolStripSeparator202.Name = "toolStripSeparator202";
        this.toolStripSeparator202.Size = new Size(319, 6);
        // 
        // mCut
        // 
        this.mCut.Name = "mCut";
        this.mCut.Size = new Size(322, 22);
        this.mCut.Text = "E_STR_THUMBMENU_EDIT_CUT";
        this.mCut.Click += new EventHandler(this.mCut_Click);
        // 
        // mCopy
        // 
        this.mCopy.Name = "mCopy";
        this.mCopy.Size = new Size(322, 22);
        this.mCopy.Text = "E_STR_THUMBMENU_EDIT_COPY";
        this.mCopy.Click += new EventHandler(this.mCopy_Click);
        // 
        // mPast
        // 
        this.mPast.Name = "mPast";
        this.mPast.Size = new Size(322, 22);
        this.mPast.Text = "E_STR_THUMBMENU_EDIT_PASTE";
        this.mPast.Click += new EventHandler(this.mPast_Click);
        // 
        // toolStripSeparatorConText8
        // 
        this.toolStripSeparatorConText8.Name = "toolStripSeparatorConText8";
        this.toolStripSeparatorConText8.Size = new Size(319, 6);
        // 
        // mBatchToolStripMenuItem
        // 
        this.mBatchToolStripMenuItem.Name = "mBatchToolStripMenuItem";
        this.mBatchToolStripMenuItem.Size = new Size(322, 22);
        this.mBatchToolStripMenuItem.Text = "E_STR_THUMBMENU_EDIT_BATCH";
        this.mBatchToolStripMenuItem.Click += new EventHandler(this.BatchToolStripMenuItem_Click);
        // 
        // mDisplay
        // 
        this.mDisplay.DropDownItems.AddRange(new ToolStripItem[]
            {
                this.mDispThumb,
                this.mDispThumbHorizontal,
                this.mDispThumbVertical,
                this.toolStripSeparator306,
                this.mThumbMinimum,
                this.mThumbSmall,
                this.mThumbMiddle,
                this.mThumbLarge,
                this.toolStripSeparator301,
                this.mList,
                this.toolStripSeparator302,
                this.mFilter,
                this.toolStripSeparator303,
                this.mSortOfName,
                this.mSortOfRate,
                this.mSortOfLabel,
                this.mSortOfCategory,
                this.mSortofSize,
                this.mSortOfDate,
                this.toolStripSeparator304,
                this.toolStripmChangeSortMode,
                this.toolStripSeparator305,
                this.mRefresh
            });
        this.mDisplay.Name = "mDisplay";
        this.mDisplay.Size = new Size(179, 20);
        this.mDisplay.Text = "E_STR_THUMBMENU_DISP";
        this.mDisplay.DropDownOpening += new EventHandler(this.mDisplay_DropDownOpening);
        // 
        // mDispThumb
        // 
        this.mDispThumb.Name = "mDispThumb";
        this.mDispThumb.Size = new Size(324, 22);
        this.mDispThumb.Text = "E_STR_THUMBMENU_DISP_MODE_THUMB";
        this.mDispThumb.Click += new EventHandler(this.mDispThumb_Click);
        // 
        // mDispThumbHorizontal
        // 
        this.mDispThumbHorizontal.Name = "mDispThumbHorizontal";
        this.mDispThumbHorizontal.Size = new Size(324, 22);
        this.mDispThumbHorizontal.Text = "E_STR_THUMBMENU_DISP_MODE_QUICK_HOLIZONTAL";
        this.mDispThumbHorizontal.Click += new EventHandler(this.mDispThumbHorizontal_Click);
        // 
        // mDispThumbVertical
        // 
        this.mDispThumbVertical.Name = "mDispThumbVertical";
        this.mDispThumbVertical.Size = new Size(324, 22);
        this.mDispThumbVertical.Text = "E_STR_THUMBMENU_DISP_MODE_QUICK_VERTICAL";
        this.mDispThumbVertical.Click += new EventHandler(this.mDispThumbVertical_Click);
        // 
        // toolStripSeparator306
        // 
        this.toolStripSeparator306.Name = "toolStripSeparator306";
        this.toolStripSeparator306.Size = new Size(321, 6);
        // 
        // mThumbMinimum
        // 
        this.mThumbMinimum.Name = "mThumbMinimum";
        this.mThumbMinimum.Size = new Size(324, 22);
        this.mThumbMinimum.Text = "E_STR_THUMBMENU_DISP_SIZE_MIN";
        this.mThumbMinimum.Click += new EventHandler(this.mThumbMinimum_Click);
        // 
        // mThumbSmall
        // 
        this.mThumbSmall.Name = "mThumbSmall";
        this.mThumbSmall.Size = new Size(324, 22);
        this.mThumbSmall.Text = "E_STR_THUMBMENU_DISP_SIZE_SMALL";
        this.mThumbSmall.Click += new EventHandler(this.mThumbSmall_Click);
        // 
        // mThumbMiddle
        // 
        this.mThumbMiddle.Name = "mThumbMiddle";
        this.mThumbMiddle.Size = new Size(324, 22);
        this.mThumbMiddle.Text = "E_STR_THUMBMENU_DISP_SIZE_MID";
        this.mThumbMiddle.Click += new EventHandler(this.mThumbMiddle_Click);
        // 
        // mThumbLarge
        // 
        this.mThumbLarge.Name = "mThumbLarge";
        this.mThumbLarge.Size = new Size(324, 22);
        this.mThumbLarge.Text = "E_STR_THUMBMENU_DISP_SIZE_BIG";
        this.mThumbLarge.Click += new EventHandler(this.mThumbLarge_Click);
        // 
        // mList
        // 
        this.mList.Name = "mList";
        this.mList.Size = new Size(324, 22);
        this.mList.Text = "E_STR_THUMBMENU_DISP_SIZE_INFO";
        this.mList.Click += new EventHandler(this.mList_Click);
        // 
        // toolStripSeparator301
        // 
        this.toolStripSeparator301.Name = "toolStripSeparator301";
        this.toolStripSeparator301.Size = new Size(321, 6);
        // 
        // toolStripSeparator302
        // 
        this.toolStripSeparator302.Name = "toolStripSeparator302";
        this.toolStripSeparator302.Size = new Size(321, 6);
        // 
        // mFilter
        // 
        this.mFilter.Name = "mFilter";
        this.mFilter.Size = new Size(324, 22);
        this.mFilter.Text = "E_STR_THUMBMENU_DISP_FILTER";
        this.mFilter.Click += new EventHandler(this.mFilter_Click);
        // 
        // toolStripSeparator303
        // 
        this.toolStripSeparator303.Name = "toolStripSeparator303";
        this.toolStripSeparator303.Size = new Size(321, 6);
        // 
        // mSortOfName
        // 
        this.mSortOfName.CheckOnClick = true;
        this.mSortOfName.Name = "mSortOfName";
        this.mSortOfName.Size = new Size(324, 22);
        this.mSortOfName.Text = "E_STR_THUMBMENU_DISP_SORT_NAME";
        this.mSortOfName.Click += new EventHandler(this.mSortOfName_Click);
        // 
        // mSortOfRate
        // 
        this.mSortOfRate.CheckOnClick = true;
        this.mSortOfRate.Name = "mSortOfRate";
        this.mSortOfRate.Size = new Size(324, 22);
        this.mSortOfRate.Text = "E_STR_THUMBMENU_DISP_SORT_RATING";
        this.mSortOfRate.Click += new EventHandler(this.mSortOfRate_Click);
        // 
        // mSortOfLabel
        // 
        this.mSortOfLabel.CheckOnClick = true;
        this.mSortOfLabel.Name = "mSortOfLabel";
        this.mSortOfLabel.Size = new Size(324, 22);
        this.mSortOfLabel.Text = "E_STR_THUMBMENU_DISP_SORT_LABEL";
        this.mSortOfLabel.Click += new EventHandler(this.mSortOfLabel_Click);
        // 
        // mSortOfCategory
        // 
        this.mSortOfCategory.CheckOnClick = true;
        this.mSortOfCategory.Name = "mSortOfCategory";
        this.mSortOfCategory.Size = new Size(324, 22);
        this.mSortOfCategory.Text = "E_STR_THUMBMENU_DISP_SORT_TYPE";
        this.mSortOfCategory.Click += new EventHandler(this.mSortOfCategory_Click);
        // 
        // mSortofSize
        // 
        this.mSortofSize.CheckOnClick = true;
        this.mSortofSize.Name = "mSortofSize";
        this.mSortofSize.Size = new Size(324, 22);
        this.mSortofSize.Text = "E_STR_THUMBMENU_DISP_SORT_SIZE";
        this.mSortofSize.Click += new EventHandler(this.mSortofSize_Click);
        // 
        // mSortOfDate
        // 
        this.mSortOfDate.CheckOnClick = true;
        this.mSortOfDate.Name = "mSortOfDate";
        this.mSortOfDate.Size = new Size(324, 22);
        this.mSortOfDate.Text = "E_STR_THUMBMENU_DISP_SORT_DATE";
        this.mSortOfDate.Click += new EventHandler(this.mSortOfDate_Click);
        // 
        // toolStripSeparator304
        // 
        this.toolStripSeparator304.Name = "toolStripSeparator304";
        this.toolStripSeparator304.Size = new Size(321, 6);
        // 
        // toolStripmChangeSortMode
        // 
        this.toolStripmChangeSortMode.CheckOnClick = true;
        this.toolStripmChangeSortMode.Name = "toolStripmChangeSortMode";
        this.toolStripmChangeSortMode.Size = new Size(324, 22);
        this.toolStripmChangeSortMode.Text = "E_STR_THUMBMENU_DISP_INV_SORT";
        this.toolStripmChangeSortMode.Click += new EventHandler(this.toolStripmChangeSortMode_Click);
        // 
        // toolStripSeparator305
        // 
        this.toolStripSeparator305.Name = "toolStripSeparator305";
        this.toolStripSeparator305.Size = new Size(321, 6);
        // 
        // mRefresh
        // 
        this.mRefresh.Name = "mRefresh";
        this.mRefresh.Size = new Size(324, 22);
        this.mRefresh.Text = "E_STR_THUMBMENU_DISP_REFRESH";
        this.mRefresh.Click += new EventHandler(this.mRefresh_Click);
        // 
        // mHelp
        // 
        this.mHelp.DropDownItems.AddRange(new ToolStripItem[]
            {
                this.mHelpBRIREREL,
                this.mUpdateLens,
                this.mUpdateBRIREREL,
                this.mAboutBRIREREL,
                this.mSWN
            });
        this.mHelp.Name = "mHelp";
        this.mHelp.Size = new Size(180, 20);
        this.mHelp.Text = "E_STR_THUMBMENU_HELP";
        this.mHelp.DropDownOpening += new EventHandler(this.mHelp_DropDownOpening);
        // 
        // mHelpBRIREREL
        // 
        this.mHelpBRIREREL.Name = "mHelpBRIREREL";
        this.mHelpBRIREREL.Size = new Size(327, 22);
        this.mHelpBRIREREL.Text = "E_STR_THUMBMENU_HELP_HELP";
        this.mHelpBRIREREL.Click += new EventHandler(this.mHelpBRIREREL_Click);
        // 
        // mUpdateLens
        // 
        this.mUpdateLens.Name = "mUpdateLens";
        this.mUpdateLens.Size = new Size(327, 22);
        this.mUpdateLens.Text = "E_STR_THUMBMENU_HELP_LDUPDATE";
        this.mUpdateLens.Click += new EventHandler(this.mUpdateLens_Click);
        // 
        // mUpdateBRIREREL
        // 
        this.mUpdateBRIREREL.Name = "mUpdateBRIREREL";
        this.mUpdateBRIREREL.Size = new Size(327, 22);
        this.mUpdateBRIREREL.Text = "E_STR_THUMBMENU_HELP_SPPUPDATE";
        this.mUpdateBRIREREL.Click += new EventHandler(this.mUpdateBRIREREL_Click);
        // 
        // mAboutBRIREREL
        // 
        this.mAboutBRIREREL.Name = "mAboutBRIREREL";
        this.mAboutBRIREREL.Size = new Size(327, 22);
        this.mAboutBRIREREL.Text = "E_STR_THUMBMENU_HELP_ABOUT";
        this.mAboutBRIREREL.Click += new EventHandler(this.mAboutBRIREREL_Click);
        // 
        // mSWN
        // 
        this.mSWN.Name = "mSWN";
        this.mSWN.Size = new Size(327, 22);
        this.mSWN.Text = "E_STR_THUMBMENU_HELP_WWNETWORK";
        this.mSWN.Click += new EventHandler(this.mSWN_Click);
        // 
        // imgListTreeIcon
        // 
        this.imgListTreeIcon.ColorDepth = ColorDepth.Depth8Bit;
        this.imgListTreeIcon.ImageSize = new Size(16, 16);
        this.imgListTreeIcon.TransparentColor = Color.Transparent;
        // 
        // splMain
        // 
        this.splMain.BackColor = SystemColors.ControlText;
        this.splMain.Location = new Point(235, 76);
        this.splMain.MinExtra = 100;
        this.splMain.MinSize = 235;
        this.splMain.Name = "splMain";
        this.splMain.Size = new Size(9, 445);
        this.splMain.TabIndex = 3;
        this.splMain.TabStop = false;
        this.splMain.m_bIsSplitter = true;
        // 
        // frmToolStripUpper
        // 
        this.frmToolStripUpper.BackColor = SystemColors.Control;
        this.frmToolStripUpper.BackgroundImage = LanveNor.Properties.Resources.ToolBar_Backgroud1;
        this.frmToolStripUpper.BackgroundImageLayout = ImageLayout.Stretch;
        this.frmToolStripUpper.Dock = DockStyle.Top;
        this.frmToolStripUpper.Location = new Point(0, 24);
        this.frmToolStripUpper.MinimumSize = new Size(0, 52);
        this.frmToolStripUpper.Name = "frmToolStripUpper";
        this.frmToolStripUpper.Size = new Size(1284, 52);
        this.frmToolStripUpper.TabIndex = 1;
        // 
        // frmToolStripBottom
        // 
        this.frmToolStripBottom.BackgroundImage = LanveNor.Properties.Resources.ToolBar_Backgroud1;
        this.frmToolStripBottom.BackgroundImageLayout = ImageLayout.Stretch;
        this.frmToolStripBottom.Dock = DockStyle.Bottom;
        this.frmToolStripBottom.Location = new Point(0, 521);
        this.frmToolStripBottom.MinimumSize = new Size(0, 52);
        this.frmToolStripBottom.Name = "frmToolStripBottom";
        this.frmToolStripBottom.Size = new Size(1284, 52);
        this.frmToolStripBottom.TabIndex = 0;
        // 
        // initializeTimer
        // 
        // A Windows Forms timer: the window's message loop drives it (a WPF DispatcherTimer
        // needs a WPF dispatcher loop, which Mono's Windows Forms does not run).
        this.initializeTimer = new System.Windows.Forms.Timer(this.components);
        this.initializeTimer.Enabled = false;
        this.initializeTimer.Interval = 10;
        this.initializeTimer.Tick += new EventHandler(this.tickInitializeTimer);
        // 
        // MainWindow
        // 
        this.AutoScaleMode = AutoScaleMode.None;
        this.ClientSize = new Size(1284, 573);
        this.Controls.Add(this.pnlThumb);
        this.Controls.Add(this.splMain);
        this.Controls.Add(this.pnlTree);
        this.Controls.Add(this.frmToolStripUpper);
        this.Controls.Add(this.frmToolStripBottom);
        this.Controls.Add(this.menuStrip);
        this.DoubleBuffered = true;
        this.MainMenuStrip = this.menuStrip;
        this.MinimumSize = new Size(920, 600);
        this.Name = "MainWindow";
        this.StartPosition = FormStartPosition.Manual;
        this.Text = "Form1";
        this.pnlTree.ResumeLayout(false);
        this.pnlTreeMain.ResumeLayout(false);
        this.pnlTreeMain.PerformLayout();
        this.contextMenuStripTreeView.ResumeLayout(false);
        this.pnlThumb.ResumeLayout(false);
        this.pnlThumbMain.ResumeLayout(false);
        this.pnlPictBox.ResumeLayout(false);
        this.pnlPictBox.PerformLayout();
        this.contextMenuStripListView.ResumeLayout(false);
        this.menuStrip.ResumeLayout(false);
        this.menuStrip.PerformLayout();
        this.contextMenuStripPictBox.ResumeLayout(false);
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    #endregion

    private IContainer components = null;
    private Panel pnlTree;
    private Panel pnlTreeMain;
    private CtmToolStripMenuItem mThumbDirContextNewDir;
    private ToolStripSeparator toolStripSeparatorConText6;
    private CtmToolStripMenuItem mThumbDirContextCut;
    private CtmToolStripMenuItem mThumbDirContextCopy;
    private CtmToolStripMenuItem mThumbDirContextPast;
    private ToolStripSeparator toolStripSeparatorConText7;
    private CtmToolStripMenuItem mThumbDirContextDelete;
    private CtmLabel lblTreeBottom;
    private Panel pnlPictBox;
    private CtmSplitterMainWindow splChangeDisp;
    private ContextMenuStrip contextMenuStripListView;
    private CtmToolStripMenuItem mThumbContextDispColor;
    private CtmToolStripMenuItem mThumbContextDispBW;
    private CtmToolStripMenuItem mThumbContextDispNew;
    private CtmToolStripMenuItem mThumbContextDispFrameCheck;
    private ToolStripSeparator toolStripSeparatorConText1;
    private CtmToolStripMenuItem mThumbContextRename;
    private ToolStripSeparator toolStripSeparatorConText2;
    private CtmToolStripMenuItem mThumbContextExtractJpeg;
    private CtmToolStripMenuItem mThumbContextRotateCw;
    private CtmToolStripMenuItem mThumbContextRotateCcw;
    private CtmToolStripMenuItem mThumbContextMark;
    private CtmToolStripMenuItem mThumbContextBW;
    private CtmToolStripMenuItem mThumbContextLock;
    private CtmToolStripMenuItem mThumbContextRate;
    private CtmToolStripMenuItem mThumbContextRateOne;
    private CtmToolStripMenuItem mThumbContextRateTwo;
    private CtmToolStripMenuItem mThumbContextRateThree;
    private CtmToolStripMenuItem mThumbContextRateFour;
    private CtmToolStripMenuItem mThumbContextRateFive;
    private CtmToolStripMenuItem mThumbContextRateNone;
    private CtmToolStripMenuItem mThumbContextLabel;
    private CtmToolStripMenuItem mThumbContextLabelRed;
    private CtmToolStripMenuItem mThumbContextLabelYellow;
    private CtmToolStripMenuItem mThumbContextLabelGreen;
    private CtmToolStripMenuItem mThumbContextLabelBlue;
    private CtmToolStripMenuItem mThumbContextLabelPurple;
    private CtmToolStripMenuItem mThumbContextLabelNone;
    private CtmToolStripMenuItem mThumbContextDelete;
    private ToolStripSeparator toolStripSeparatorConText3;
    private CtmToolStripMenuItem mThumbContextSlideshow;
    private ToolStripSeparator toolStripSeparatorConText4;
    private CtmToolStripMenuItem mThumbContextCut;
    private CtmToolStripMenuItem mThumbContextCopy;
    private CtmToolStripMenuItem mThumbContextPast;
    private ToolStripSeparator toolStripSeparatorConText5;
    private CtmToolStripMenuItem mThumbContextInfo;
    private CtmLabel lblThumbUpper;
    private CtmLabel lblThumbBottom;
    private MenuStrip menuStrip;
    private CtmToolStripMenuItem mFile;
    private CtmToolStripMenuItem mNewReviewColor;
    private CtmToolStripMenuItem mNewReviewMono;
    private CtmToolStripMenuItem mNewReview;
    private CtmToolStripMenuItem mNewFrameCheck;
    private ToolStripSeparator toolStripSeparator101;
    private CtmToolStripMenuItem mAllRename;
    private CtmToolStripMenuItem mSaveData;
    private CtmToolStripMenuItem mJpeg;
    private ToolStripSeparator toolStripSeparator102;
    private CtmToolStripMenuItem mInfo;
    private ToolStripSeparator toolStripSeparator103;
    private CtmToolStripMenuItem mPrinterSetting;
    private CtmToolStripMenuItem mPrint;
    private ToolStripSeparator toolStripMenuItem104;
    private CtmToolStripMenuItem mSlide;
    private CtmToolStripMenuItem mPreference;
    private CtmToolStripMenuItem mExit;
    private CtmToolStripMenuItem mEdit;
    private CtmToolStripMenuItem mAllSelect;
    private CtmToolStripMenuItem mMarkDisplay;
    private CtmToolStripMenuItem mMonoDisplay;
    private CtmToolStripMenuItem mLockDisplay;
    private CtmToolStripMenuItem mUnSelect;
    private CtmToolStripMenuItem mRvsSelect;
    private ToolStripSeparator toolStripSeparator201;
    private CtmToolStripMenuItem mRotateExec_R;
    private CtmToolStripMenuItem mRotateExec_L;
    private CtmToolStripMenuItem mMark;
    private CtmToolStripMenuItem mMono;
    private CtmToolStripMenuItem mLock;
    private CtmToolStripMenuItem mRate;
    private CtmToolStripMenuItem mRateOne;
    private CtmToolStripMenuItem mRateTwo;
    private CtmToolStripMenuItem mRateThree;
    private CtmToolStripMenuItem mRateFour;
    private CtmToolStripMenuItem mRateFive;
    private CtmToolStripMenuItem mRateNone;
    private CtmToolStripMenuItem mLabel;
    private CtmToolStripMenuItem mLabelRed;
    private CtmToolStripMenuItem mLabelYellow;
    private CtmToolStripMenuItem mLabelGreen;
    private CtmToolStripMenuItem mLabelBlue;
    private CtmToolStripMenuItem mLabelPurple;
    private CtmToolStripMenuItem mLabelNone;
    private CtmToolStripMenuItem mDelete;
    private ToolStripSeparator toolStripSeparator202;
    private CtmToolStripMenuItem mCut;
    private CtmToolStripMenuItem mCopy;
    private CtmToolStripMenuItem mPast;
    private ToolStripSeparator toolStripSeparatorConText8;
    private CtmToolStripMenuItem mBatchToolStripMenuItem;
    private CtmToolStripMenuItem mDisplay;
    private CtmToolStripMenuItem mDispThumb;
    private CtmToolStripMenuItem mDispThumbHorizontal;
    private CtmToolStripMenuItem mDispThumbVertical;
    private ToolStripSeparator toolStripSeparator306;
    private CtmToolStripMenuItem mThumbMinimum;
    private CtmToolStripMenuItem mThumbSmall;
    private CtmToolStripMenuItem mThumbMiddle;
    private CtmToolStripMenuItem mThumbLarge;
    private CtmToolStripMenuItem mList;
    private ToolStripSeparator toolStripSeparator301;
    private ToolStripSeparator toolStripSeparator302;
    private CtmToolStripMenuItem mFilter;
    private ToolStripSeparator toolStripSeparator303;
    private CtmToolStripMenuItem mSortOfName;
    private CtmToolStripMenuItem mSortOfRate;
    private CtmToolStripMenuItem mSortOfLabel;
    private CtmToolStripMenuItem mSortOfCategory;
    private CtmToolStripMenuItem mSortofSize;
    private CtmToolStripMenuItem mSortOfDate;
    private ToolStripSeparator toolStripSeparator304;
    private CtmToolStripMenuItem toolStripmChangeSortMode;
    private ToolStripSeparator toolStripSeparator305;
    private CtmToolStripMenuItem mRefresh;
    private CtmToolStripMenuItem mHelp;
    private CtmToolStripMenuItem mHelpBRIREREL;
    private CtmToolStripMenuItem mUpdateLens;
    private CtmToolStripMenuItem mUpdateBRIREREL;
    private CtmToolStripMenuItem mAboutBRIREREL;
    private CtmToolStripMenuItem mSWN;
    private ImageList imgListTreeIcon;
    private CtmSplitterMainWindow splMain;
    private GeneralPurposeControl frmToolStripUpper;
    private GeneralPurposeControl frmToolStripBottom;
    private ContextMenuStrip contextMenuStripPictBox;
    private CtmToolStripMenuItem mPictBoxZoomSameSize;
    private CtmToolStripMenuItem mPictBoxZoom50;
    private CtmToolStripMenuItem mPictBoxZoom25;
    private CtmToolStripMenuItem mPictBoxZoom200;
    private CtmToolStripMenuItem mPictBoxZoom400;
    private CtmToolStripMenuItem mPictBoxZoomFit;
    private CtmPictureBox pictBoxSub;
}
