using LanveNor.Ui.Control;
using System.Windows.Forms;
using LanveNor.Properties;
using System.Drawing;
using LanveNor.Ui.Common;

namespace LanveNor
{
    public partial class ReviewWindow : Form
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReviewWindow));
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.menuFile = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mNewReview = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mSaveData = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mInfo = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.mImport = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mExport = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.mPrinterSetting = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mPrint = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.mClose = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mExit = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.menuEdit = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mUndo = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mRedo = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.mRotateR = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mRotateL = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mMark = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mLock = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mDelete = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.mX3fSetting = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mX3fSettingG1 = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mX3fSettingG2 = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mX3fSettingG3 = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.menuDisp = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mPrevImage = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mNextImage = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.mDispLoupe = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mDispLoupeSmall = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mDispLoupeMiddle = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mDispLoupeLarge = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.mDispRuler = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.menuAdjut = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mAdjustX3fG1 = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mAdjustX3fG2 = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mAdjustX3fG3 = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mAdjustX3f = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mAdjustAuto = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mAdjustCustom = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mAdjuctDispWarning = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mAdjustDispPalete = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mAdjustDispGuide = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.menuHelp = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mHelpBRIREREL = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mAboutBRIREREL = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mUpdateBRIREREL = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mSWN = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            // A Windows Forms timer: the window's message loop drives it (a WPF DispatcherTimer
            // needs a WPF dispatcher loop, which Mono's Windows Forms does not run).
            this.timAdjustChangeSend = new System.Windows.Forms.Timer(this.components);
            this.splitLeft = new System.Windows.Forms.Splitter();
            this.splitRight = new System.Windows.Forms.Splitter();
            this.contextMenuStripPictureBox = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mNewReviewConText = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mSaveDataConText = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.mDispLoupeConText = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mDispLoupeSizeConText = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mDispLoupeSmallConText = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mDispLoupeMiddleConText = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mDispLoupeLargeConText = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.mDispZoomSameSizeConText = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mDispZoomFitConText = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mPictBoxZoom25 = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mPictBoxZoom50 = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mPictBoxZoom200 = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mPictBoxZoom400 = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.mPrintConText = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.timLoupeRequestProcess = new Timer(this.components);
            this.pictBox = new LanveNor.Ui.Control.CtmPictureBox();
            this.pnlRulerLeft = new LanveNor.Ui.Control.CtmRulerPanel();
            this.pnlRulerUpper = new LanveNor.Ui.Control.CtmRulerPanel();
            this.pnlDockBaseRight = new LanveNor.Ui.Control.CtmSpritControl();
            this.pnlDockBaseLeft = new LanveNor.Ui.Control.CtmSpritControl();
            this.lblReviewUpper = new LanveNor.Ui.Control.CtmLabel();
            this.iconMark = new LanveNor.Ui.Control.GeneralPurposeControl();
            this.iconLock = new LanveNor.Ui.Control.GeneralPurposeControl();
            this.prgBar = new System.Windows.Forms.ProgressBar();
            this.iconBW = new LanveNor.Ui.Control.GeneralPurposeControl();
            this.iconR1 = new LanveNor.Ui.Control.GeneralPurposeControl();
            this.iconR2 = new LanveNor.Ui.Control.GeneralPurposeControl();
            this.iconR3 = new LanveNor.Ui.Control.GeneralPurposeControl();
            this.iconR4 = new LanveNor.Ui.Control.GeneralPurposeControl();
            this.iconR5 = new LanveNor.Ui.Control.GeneralPurposeControl();
            this.iconCL = new LanveNor.Ui.Control.GeneralPurposeControl();
            this.frmToolStripUpper = new LanveNor.Ui.Control.GeneralPurposeControl();
            this.mRate = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mRateOne = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mRateTwo = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mRateThree = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mRateFour = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mRateFive = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mRateNone = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mLabel = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mLabelRed = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mLabelYellow = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mLabelGreen = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mLabelBlue = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mLabelPurple = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.mLabelNone = new LanveNor.Ui.Control.CtmToolStripMenuItem();
            this.menuStrip.SuspendLayout();
            this.contextMenuStripPictureBox.SuspendLayout();
            this.lblReviewUpper.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuFile,
            this.menuEdit,
            this.menuDisp,
            this.menuAdjut,
            this.menuHelp});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new System.Drawing.Size(952, 24);
            this.menuStrip.TabIndex = 5;
            this.menuStrip.Text = "menuStrip1";
            // 
            // menuFile
            // 
            this.menuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mNewReview,
            this.mSaveData,
            this.mInfo,
            this.toolStripSeparator5,
            this.mImport,
            this.mExport,
            this.toolStripSeparator6,
            this.mPrinterSetting,
            this.mPrint,
            this.toolStripSeparator7,
            this.mClose,
            this.mExit});
            this.menuFile.Name = "menuFile";
            this.menuFile.Size = new System.Drawing.Size(155, 20);
            this.menuFile.Text = "E_STR_REVMENU_FILE";
            this.menuFile.DropDownOpening += new System.EventHandler(this.menuFile_DropDownOpening);
            // 
            // mNewReview
            // 
            this.mNewReview.Name = "mNewReview";
            this.mNewReview.Size = new System.Drawing.Size(330, 22);
            this.mNewReview.Text = "E_STR_REVMENU_FILE_OPEN_NEW";
            this.mNewReview.Click += new System.EventHandler(this.mNewReview_Click);
            // 
            // mSaveData
            // 
            this.mSaveData.Name = "mSaveData";
            this.mSaveData.Size = new System.Drawing.Size(330, 22);
            this.mSaveData.Text = "E_STR_REVMENU_FILE_SAVE";
            this.mSaveData.Click += new System.EventHandler(this.mSaveData_Click);
            // 
            // mInfo
            // 
            this.mInfo.Name = "mInfo";
            this.mInfo.Size = new System.Drawing.Size(330, 22);
            this.mInfo.Text = "E_STR_REVMENU_FILE_INFO";
            this.mInfo.Click += new System.EventHandler(this.mInfo_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(327, 6);
            // 
            // mImport
            // 
            this.mImport.Name = "mImport";
            this.mImport.Size = new System.Drawing.Size(330, 22);
            this.mImport.Text = "E_STR_REVMENU_FILE_IMPORT";
            this.mImport.Click += new System.EventHandler(this.mImport_Click);
            // 
            // mExport
            // 
            this.mExport.Name = "mExport";
            this.mExport.Size = new System.Drawing.Size(330, 22);
            this.mExport.Text = "E_STR_REVMENU_FILE_EXPORT";
            this.mExport.Click += new System.EventHandler(this.mExport_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(327, 6);
            // 
            // mPrinterSetting
            // 
            this.mPrinterSetting.Name = "mPrinterSetting";
            this.mPrinterSetting.Size = new System.Drawing.Size(330, 22);
            this.mPrinterSetting.Text = "E_STR_REVMENU_FILE_PRINTER_SETTING";
            this.mPrinterSetting.Click += new System.EventHandler(this.mPrinterSetting_Click);
            // 
            // mPrint
            // 
            this.mPrint.Name = "mPrint";
            this.mPrint.Size = new System.Drawing.Size(330, 22);
            this.mPrint.Text = "E_STR_REVMENU_FILE_PRINT";
            this.mPrint.Click += new System.EventHandler(this.mPrint_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(327, 6);
            // 
            // mClose
            // 
            this.mClose.Name = "mClose";
            this.mClose.Size = new System.Drawing.Size(330, 22);
            this.mClose.Text = "E_STR_REVMENU_FILE_CLOSE";
            this.mClose.Click += new System.EventHandler(this.mClose_Click);
            // 
            // mExit
            // 
            this.mExit.Name = "mExit";
            this.mExit.Size = new System.Drawing.Size(330, 22);
            this.mExit.Text = "E_STR_REVMENU_FILE_APP_EXIT";
            this.mExit.Click += new System.EventHandler(this.mExit_Click);
            // 
            // menuEdit
            // 
            this.menuEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mUndo,
            this.mRedo,
            this.toolStripSeparator8,
            this.mRotateR,
            this.mRotateL,
            this.mMark,
            this.mRate,
            this.mLabel,
            this.mLock,
            this.mDelete,
            this.toolStripSeparator4,
            this.mX3fSetting,
            this.mX3fSettingG1,
            this.mX3fSettingG2,
            this.mX3fSettingG3});
            this.menuEdit.Name = "menuEdit";
            this.menuEdit.Size = new System.Drawing.Size(158, 20);
            this.menuEdit.Text = "E_STR_REVMENU_EDIT";
            this.menuEdit.DropDownOpening += new System.EventHandler(this.menuEdit_DropDownOpening);
            // 
            // mUndo
            // 
            this.mUndo.Name = "mUndo";
            this.mUndo.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z;
            this.mUndo.Size = new System.Drawing.Size(302, 22);
            this.mUndo.Text = "E_STR_REVMENU_EDIT_UNDO";
            this.mUndo.Click += new System.EventHandler(this.mUndo_Click);
            // 
            // mRedo
            // 
            this.mRedo.Name = "mRedo";
            this.mRedo.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Y;
            this.mRedo.Size = new System.Drawing.Size(302, 22);
            this.mRedo.Text = "E_STR_REVMENU_EDIT_REDO";
            this.mRedo.Click += new System.EventHandler(this.mRedo_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(299, 6);
            // 
            // mRotateR
            // 
            this.mRotateR.Name = "mRotateR";
            this.mRotateR.Size = new System.Drawing.Size(302, 22);
            this.mRotateR.Text = "E_STR_REVMENU_EDIT_ROTATE_CW";
            this.mRotateR.Click += new System.EventHandler(this.btnRotate_R_Click);
            // 
            // mRotateL
            // 
            this.mRotateL.Name = "mRotateL";
            this.mRotateL.Size = new System.Drawing.Size(302, 22);
            this.mRotateL.Text = "E_STR_REVMENU_EDIT_ROTATE_CCW";
            this.mRotateL.Click += new System.EventHandler(this.btnRotate_L_Click);
            // 
            // mRate
            // 
            this.mRate.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mRateNone,
            this.mRateOne,
            this.mRateTwo,
            this.mRateThree,
            this.mRateFour,
            this.mRateFive});
            this.mRate.Name = "mRate";
            this.mRate.Size = new System.Drawing.Size(322, 22);
            this.mRate.Text = "E_STR_THUMBMENU_EDIT_RATING";
            // 
            // mRateOne
            // 
            this.mRateOne.Name = "mRateOne";
            this.mRateOne.Size = new System.Drawing.Size(324, 22);
            this.mRateOne.Text = "E_STR_THUMBMENU_EDIT_RATING_ONE";
            this.mRateOne.Click += new System.EventHandler(this.mRateOne_Click);
            // 
            // mRateTwo
            // 
            this.mRateTwo.Name = "mRateTwo";
            this.mRateTwo.Size = new System.Drawing.Size(324, 22);
            this.mRateTwo.Text = "E_STR_THUMBMENU_EDIT_RATING_TWO";
            this.mRateTwo.Click += new System.EventHandler(this.mRateTwo_Click);
            // 
            // mRateThree
            // 
            this.mRateThree.Name = "mRateThree";
            this.mRateThree.Size = new System.Drawing.Size(324, 22);
            this.mRateThree.Text = "E_STR_THUMBMENU_EDIT_RATING_THREE";
            this.mRateThree.Click += new System.EventHandler(this.mRateThree_Click);
            // 
            // mRateFour
            // 
            this.mRateFour.Name = "mRateFour";
            this.mRateFour.Size = new System.Drawing.Size(324, 22);
            this.mRateFour.Text = "E_STR_THUMBMENU_EDIT_RATING_FOUR";
            this.mRateFour.Click += new System.EventHandler(this.mRateFour_Click);
            // 
            // mRateFive
            // 
            this.mRateFive.Name = "mRateFive";
            this.mRateFive.Size = new System.Drawing.Size(324, 22);
            this.mRateFive.Text = "E_STR_THUMBMENU_EDIT_RATING_FIVE";
            this.mRateFive.Click += new System.EventHandler(this.mRateFive_Click);
            // 
            // mRateNone
            // 
            this.mRateNone.Name = "mRateNone";
            this.mRateNone.Size = new System.Drawing.Size(324, 22);
            this.mRateNone.Text = "E_STR_THUMBMENU_EDIT_RATING_NONE";
            this.mRateNone.Click += new System.EventHandler(this.mRateNone_Click);

            // mLabel
            // 
            this.mLabel.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mLabelRed,
            this.mLabelYellow,
            this.mLabelGreen,
            this.mLabelBlue,
            this.mLabelPurple,
            this.mLabelNone});
            this.mLabel.Name = "mLabel";
            this.mLabel.Size = new System.Drawing.Size(322, 22);
            this.mLabel.Text = "E_STR_THUMBMENU_EDIT_LABEL";
            // 
            // mLabelRed
            // 
            this.mLabelRed.Name = "mLabelRed";
            this.mLabelRed.Size = new System.Drawing.Size(324, 22);
            this.mLabelRed.Text = "E_STR_THUMBMENU_EDIT_LABEL_RED";
            this.mLabelRed.Click += new System.EventHandler(this.mLabelRed_Click);
            // 
            // mLabelYellow
            // 
            this.mLabelYellow.Name = "mLabelYellow";
            this.mLabelYellow.Size = new System.Drawing.Size(324, 22);
            this.mLabelYellow.Text = "E_STR_THUMBMENU_EDIT_LABEL_YELLOW";
            this.mLabelYellow.Click += new System.EventHandler(this.mLabelYellow_Click);
            // 
            // mLabelGreen
            // 
            this.mLabelGreen.Name = "mLabelGreen";
            this.mLabelGreen.Size = new System.Drawing.Size(324, 22);
            this.mLabelGreen.Text = "E_STR_THUMBMENU_EDIT_LABEL_GREEN";
            this.mLabelGreen.Click += new System.EventHandler(this.mLabelGreen_Click);
            // 
            // mLabelBlue
            // 
            this.mLabelBlue.Name = "mLabelBlue";
            this.mLabelBlue.Size = new System.Drawing.Size(324, 22);
            this.mLabelBlue.Text = "E_STR_THUMBMENU_EDIT_LABEL_BLUE";
            this.mLabelBlue.Click += new System.EventHandler(this.mLabelBlue_Click);
            // 
            // mLabelPurple
            // 
            this.mLabelPurple.Name = "mLabelPurple";
            this.mLabelPurple.Size = new System.Drawing.Size(324, 22);
            this.mLabelPurple.Text = "E_STR_THUMBMENU_EDIT_LABEL_PURPLE";
            this.mLabelPurple.Click += new System.EventHandler(this.mLabelPurple_Click);
            // 
            // mLabelNone
            // 
            this.mLabelNone.Name = "mLabelNone";
            this.mLabelNone.Size = new System.Drawing.Size(324, 22);
            this.mLabelNone.Text = "E_STR_THUMBMENU_EDIT_LABEL_NONE";
            this.mLabelNone.Click += new System.EventHandler(this.mLabelNone_Click);

            // 
            // mMark
            // 
            this.mMark.Name = "mMark";
            this.mMark.Size = new System.Drawing.Size(302, 22);
            this.mMark.Text = "E_STR_REVMENU_EDIT_MARK";
            this.mMark.Click += new System.EventHandler(this.mMark_Click);
            // 
            // mLock
            // 
            this.mLock.Name = "mLock";
            this.mLock.Size = new System.Drawing.Size(302, 22);
            this.mLock.Text = "E_STR_REVMENU_EDIT_LOCK";
            this.mLock.Click += new System.EventHandler(this.mLock_Click);
            // 
            // mDelete
            // 
            this.mDelete.Name = "mDelete";
            this.mDelete.Size = new System.Drawing.Size(302, 22);
            this.mDelete.Text = "E_STR_REVMENU_EDIT_DELETE";
            this.mDelete.Click += new System.EventHandler(this.mDelete_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(299, 6);
            // 
            // mX3fSetting
            // 
            this.mX3fSetting.Name = "mX3fSetting";
            this.mX3fSetting.Size = new System.Drawing.Size(302, 22);
            this.mX3fSetting.Text = "E_STR_REVMENU_EDIT_X3F";
            this.mX3fSetting.Click += new System.EventHandler(this.mX3fSetting_Click);
            // 
            // mX3fSettingG1
            // 
            this.mX3fSettingG1.Name = "mX3fSettingG1";
            this.mX3fSettingG1.Size = new System.Drawing.Size(302, 22);
            this.mX3fSettingG1.Text = "E_STR_REVMENU_EDIT_X3F_TO_G1";
            this.mX3fSettingG1.Click += new System.EventHandler(this.mX3fSettingG_Click);
            // 
            // mX3fSettingG2
            // 
            this.mX3fSettingG2.Name = "mX3fSettingG2";
            this.mX3fSettingG2.Size = new System.Drawing.Size(302, 22);
            this.mX3fSettingG2.Text = "E_STR_REVMENU_EDIT_X3F_TO_G2";
            this.mX3fSettingG2.Click += new System.EventHandler(this.mX3fSettingG_Click);
            // 
            // mX3fSettingG3
            // 
            this.mX3fSettingG3.Name = "mX3fSettingG3";
            this.mX3fSettingG3.Size = new System.Drawing.Size(302, 22);
            this.mX3fSettingG3.Text = "E_STR_REVMENU_EDIT_X3F_TO_G3";
            this.mX3fSettingG3.Click += new System.EventHandler(this.mX3fSettingG_Click);
            // 
            // menuDisp
            // 
            this.menuDisp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mPrevImage,
            this.mNextImage,
            this.toolStripSeparator2,
            this.mDispLoupe,
            this.mDispLoupeSmall,
            this.mDispLoupeMiddle,
            this.mDispLoupeLarge,
            this.toolStripSeparator3,
            this.mDispRuler});
            this.menuDisp.Name = "menuDisp";
            this.menuDisp.Size = new System.Drawing.Size(158, 20);
            this.menuDisp.Text = "E_STR_REVMENU_DISP";
            this.menuDisp.DropDownOpening += new System.EventHandler(this.menuDisp_DropDownOpening);
            // 
            // mPrevImage
            // 
            this.mPrevImage.Name = "mPrevImage";
            this.mPrevImage.Size = new System.Drawing.Size(306, 22);
            this.mPrevImage.Text = "E_STR_REVMENU_DISP_PREV_IMG";
            this.mPrevImage.Click += new System.EventHandler(this.mPrevImage_Click);
            // 
            // mNextImage
            // 
            this.mNextImage.Name = "mNextImage";
            this.mNextImage.Size = new System.Drawing.Size(306, 22);
            this.mNextImage.Text = "E_STR_REVMENU_DISP_NEXT_IMG";
            this.mNextImage.Click += new System.EventHandler(this.mNextImage_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(303, 6);
            // 
            // mDispLoupe
            // 
            this.mDispLoupe.Name = "mDispLoupe";
            this.mDispLoupe.Size = new System.Drawing.Size(306, 22);
            this.mDispLoupe.Text = "E_STR_REVMENU_DISP_LOUPE_ON";
            this.mDispLoupe.Click += new System.EventHandler(this.mDispLoupeOnOff_Click);
            // 
            // mDispLoupeSmall
            // 
            this.mDispLoupeSmall.Name = "mDispLoupeSmall";
            this.mDispLoupeSmall.Size = new System.Drawing.Size(306, 22);
            this.mDispLoupeSmall.Text = "E_STR_REVMENU_DISP_LOUPE_SMALL";
            this.mDispLoupeSmall.Click += new System.EventHandler(this.mDispLoupeSmall_Click);
            // 
            // mDispLoupeMiddle
            // 
            this.mDispLoupeMiddle.Name = "mDispLoupeMiddle";
            this.mDispLoupeMiddle.Size = new System.Drawing.Size(306, 22);
            this.mDispLoupeMiddle.Text = "E_STR_REVMENU_DISP_LOUPE_MID";
            this.mDispLoupeMiddle.Click += new System.EventHandler(this.mDispLoupeMiddle_Click);
            // 
            // mDispLoupeLarge
            // 
            this.mDispLoupeLarge.Name = "mDispLoupeLarge";
            this.mDispLoupeLarge.Size = new System.Drawing.Size(306, 22);
            this.mDispLoupeLarge.Text = "E_STR_REVMENU_DISP_LOUPE_LARGE";
            this.mDispLoupeLarge.Click += new System.EventHandler(this.mDispLoupeLarge_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(303, 6);
            // 
            // mDispRuler
            // 
            this.mDispRuler.Name = "mDispRuler";
            this.mDispRuler.Size = new System.Drawing.Size(306, 22);
            this.mDispRuler.Text = "E_STR_REVMENU_DISP_RULER_ON";
            this.mDispRuler.Click += new System.EventHandler(this.mDispRulerOff_Click);
            // 
            // menuAdjut
            // 
            this.menuAdjut.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mAdjustX3fG1,
            this.mAdjustX3fG2,
            this.mAdjustX3fG3,
            this.mAdjustX3f,
            this.mAdjustAuto,
            this.mAdjustCustom,
            this.toolStripSeparator1,
            this.mAdjuctDispWarning,
            this.mAdjustDispPalete,
            this.mAdjustDispGuide});
            this.menuAdjut.Name = "menuAdjut";
            this.menuAdjut.Size = new System.Drawing.Size(176, 20);
            this.menuAdjut.Text = "E_STR_REVMENU_ADJUST";
            this.menuAdjut.DropDownOpening += new System.EventHandler(this.menuAdjut_DropDownOpening);
            // 
            // mAdjustX3fG1
            // 
            this.mAdjustX3fG1.Name = "mAdjustX3fG1";
            this.mAdjustX3fG1.Size = new System.Drawing.Size(311, 22);
            this.mAdjustX3fG1.Text = "E_STR_REVMENU_ADJUST_X3F_G1";
            this.mAdjustX3fG1.Click += new System.EventHandler(this.mAdjustX3fG_Click);
            // 
            // mAdjustX3fG2
            // 
            this.mAdjustX3fG2.Name = "mAdjustX3fG2";
            this.mAdjustX3fG2.Size = new System.Drawing.Size(311, 22);
            this.mAdjustX3fG2.Text = "E_STR_REVMENU_ADJUST_X3F_G2";
            this.mAdjustX3fG2.Click += new System.EventHandler(this.mAdjustX3fG_Click);
            // 
            // mAdjustX3fG3
            // 
            this.mAdjustX3fG3.Name = "mAdjustX3fG3";
            this.mAdjustX3fG3.Size = new System.Drawing.Size(311, 22);
            this.mAdjustX3fG3.Text = "E_STR_REVMENU_ADJUST_X3F_G3";
            this.mAdjustX3fG3.Click += new System.EventHandler(this.mAdjustX3fG_Click);
            // 
            // mAdjustX3f
            // 
            this.mAdjustX3f.Name = "mAdjustX3f";
            this.mAdjustX3f.Size = new System.Drawing.Size(311, 22);
            this.mAdjustX3f.Text = "E_STR_REVMENU_ADJUST_X3F";
            this.mAdjustX3f.Click += new System.EventHandler(this.mAdjustX3f_Click);
            // 
            // mAdjustAuto
            // 
            this.mAdjustAuto.Name = "mAdjustAuto";
            this.mAdjustAuto.Size = new System.Drawing.Size(311, 22);
            this.mAdjustAuto.Text = "E_STR_REVMENU_ADJUST_AUTO";
            this.mAdjustAuto.Click += new System.EventHandler(this.mAdjustAuto_Click);
            // 
            // mAdjustCustom
            // 
            this.mAdjustCustom.Name = "mAdjustCustom";
            this.mAdjustCustom.Size = new System.Drawing.Size(311, 22);
            this.mAdjustCustom.Text = "E_STR_REVMENU_ADJUST_CUSTOM";
            this.mAdjustCustom.Click += new System.EventHandler(this.mAdjustCustom_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(308, 6);
            // 
            // mAdjuctDispWarning
            // 
            this.mAdjuctDispWarning.Name = "mAdjuctDispWarning";
            this.mAdjuctDispWarning.Size = new System.Drawing.Size(311, 22);
            this.mAdjuctDispWarning.Text = "E_STR_REVMENU_ADJUST_WARN_ON";
            this.mAdjuctDispWarning.Click += new System.EventHandler(this.mAdjuctDispWarn_Click);
            // 
            // mAdjustDispPalete
            // 
            this.mAdjustDispPalete.Name = "mAdjustDispPalete";
            this.mAdjustDispPalete.Size = new System.Drawing.Size(311, 22);
            this.mAdjustDispPalete.Text = "E_STR_REVMENU_ADJUST_ADJPAL_ON";
            this.mAdjustDispPalete.Click += new System.EventHandler(this.mAdjustDispPalete_Click);
            // 
            // mAdjustDispGuide
            // 
            this.mAdjustDispGuide.Name = "mAdjustDispGuide";
            this.mAdjustDispGuide.Size = new System.Drawing.Size(311, 22);
            this.mAdjustDispGuide.Text = "E_STR_REVMENU_ADJUST_DGUIDE_ON";
            this.mAdjustDispGuide.Click += new System.EventHandler(this.mAdjustDispGuide_Click);
            // 
            // menuHelp
            // 
            this.menuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mHelpBRIREREL,
            this.mUpdateBRIREREL,
            this.mAboutBRIREREL,
            this.mSWN});
            this.menuHelp.Name = "menuHelp";
            this.menuHelp.Size = new System.Drawing.Size(159, 20);
            this.menuHelp.Text = "E_STR_REVMENU_HELP";
            this.menuHelp.DropDownOpening += new System.EventHandler(this.menuHelp_DropDownOpening);
            // 
            // mHelpBRIREREL
            // 
            this.mHelpBRIREREL.Name = "mHelpBRIREREL";
            this.mHelpBRIREREL.Size = new System.Drawing.Size(306, 22);
            this.mHelpBRIREREL.Text = "E_STR_REVMENU_HELP_HELP";
            this.mHelpBRIREREL.Click += new System.EventHandler(this.mHelpBRIREREL_Click);
            // 
            // mUpdateBRIREREL
            // 
            this.mUpdateBRIREREL.Name = "mUpdateBRIREREL";
            this.mUpdateBRIREREL.Size = new System.Drawing.Size(306, 22);
            this.mUpdateBRIREREL.Text = "E_STR_REVMENU_HELP_SPPUPDATE";
            this.mUpdateBRIREREL.Click += new System.EventHandler(this.mUpdateBRIREREL_Click);
            // 
            // mAboutBRIREREL
            // 
            this.mAboutBRIREREL.Name = "mAboutBRIREREL";
            this.mAboutBRIREREL.Size = new System.Drawing.Size(306, 22);
            this.mAboutBRIREREL.Text = "E_STR_REVMENU_HELP_ABOUT";
            this.mAboutBRIREREL.Click += new System.EventHandler(this.mAboutBRIREREL_Click);
            // 
            // mSWN
            // 
            this.mSWN.Name = "mSWN";
            this.mSWN.Size = new System.Drawing.Size(306, 22);
            this.mSWN.Text = "E_STR_REVMENU_HELP_WWNETWORK";
            this.mSWN.Click += new System.EventHandler(this.mSWN_Click);
            // 
            // splitLeft
            // 
            this.splitLeft.BackColor = System.Drawing.Color.FromArgb(62, 60, 59);
            this.splitLeft.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.splitLeft.Location = new System.Drawing.Point(10, 107);
            this.splitLeft.Name = "splitLeft";
            this.splitLeft.Size = new System.Drawing.Size(3, 466);
            this.splitLeft.TabIndex = 9;
            this.splitLeft.TabStop = false;
            // 
            // splitRight
            // 
            this.splitRight.BackColor = System.Drawing.Color.FromArgb(62, 60, 59);
            this.splitRight.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.splitRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.splitRight.Location = new System.Drawing.Point(939, 107);
            this.splitRight.Name = "splitRight";
            this.splitRight.Size = new System.Drawing.Size(3, 466);
            this.splitRight.TabIndex = 11;
            this.splitRight.TabStop = false;
            this.splitRight.Visible = false;
            // 
            // contextMenuStripPictureBox
            // 
            this.contextMenuStripPictureBox.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mNewReviewConText,
            this.mSaveDataConText,
            this.toolStripSeparator9,
            this.mDispLoupeConText,
            this.mDispLoupeSizeConText,
            this.toolStripSeparator10,
            this.mPictBoxZoom25,
            this.mPictBoxZoom50,
            this.mDispZoomSameSizeConText,
            this.mPictBoxZoom200,
            this.mPictBoxZoom400,
            this.mDispZoomFitConText,
            this.toolStripSeparator11,
            this.mPrintConText});
            this.contextMenuStripPictureBox.Name = "contextMenuStripPictureBox";
            this.contextMenuStripPictureBox.Size = new System.Drawing.Size(342, 176);
            // 
            // mNewReviewConText
            // 
            this.mNewReviewConText.Name = "mNewReviewConText";
            this.mNewReviewConText.Size = new System.Drawing.Size(341, 22);
            this.mNewReviewConText.Text = "E_STR_REVIEW_CONTEXT_OPEN_NEW";
            this.mNewReviewConText.Click += new System.EventHandler(this.mNewReviewConText_Click);
            // 
            // mSaveDataConText
            // 
            this.mSaveDataConText.Name = "mSaveDataConText";
            this.mSaveDataConText.Size = new System.Drawing.Size(341, 22);
            this.mSaveDataConText.Text = "E_STR_REVIEW_CONTEXT_SAVE";
            this.mSaveDataConText.Click += new System.EventHandler(this.mSaveDataConText_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(338, 6);
            // 
            // mDispLoupeConText
            // 
            this.mDispLoupeConText.Name = "mDispLoupeConText";
            this.mDispLoupeConText.Size = new System.Drawing.Size(341, 22);
            this.mDispLoupeConText.Text = "E_STR_REVIEW_CONTEXT_LOUPE_ON";
            this.mDispLoupeConText.Click += new System.EventHandler(this.mDispLoupeConTextOnOff_Click);
            // 
            // mDispLoupeSizeConText
            // 
            this.mDispLoupeSizeConText.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mDispLoupeSmallConText,
            this.mDispLoupeMiddleConText,
            this.mDispLoupeLargeConText});
            this.mDispLoupeSizeConText.Name = "mDispLoupeSizeConText";
            this.mDispLoupeSizeConText.Size = new System.Drawing.Size(341, 22);
            this.mDispLoupeSizeConText.Text = "E_STR_REVIEW_CONTEXT_LOUPE_SIZE";
            // 
            // mDispLoupeSmallConText
            // 
            this.mDispLoupeSmallConText.Name = "mDispLoupeSmallConText";
            this.mDispLoupeSmallConText.Size = new System.Drawing.Size(323, 22);
            this.mDispLoupeSmallConText.Text = "E_STR_REVIEW_CONTEXT_LOUPE_SMALL";
            this.mDispLoupeSmallConText.Click += new System.EventHandler(this.mDispLoupeSmallConText_Click);
            // 
            // mDispLoupeMiddleConText
            // 
            this.mDispLoupeMiddleConText.Name = "mDispLoupeMiddleConText";
            this.mDispLoupeMiddleConText.Size = new System.Drawing.Size(323, 22);
            this.mDispLoupeMiddleConText.Text = "E_STR_REVIEW_CONTEXT_LOUPE_MID";
            this.mDispLoupeMiddleConText.Click += new System.EventHandler(this.mDispLoupeMiddleConText_Click);
            // 
            // mDispLoupeLargeConText
            // 
            this.mDispLoupeLargeConText.Name = "mDispLoupeLargeConText";
            this.mDispLoupeLargeConText.Size = new System.Drawing.Size(323, 22);
            this.mDispLoupeLargeConText.Text = "E_STR_REVIEW_CONTEXT_LOUPE_LARGE";
            this.mDispLoupeLargeConText.Click += new System.EventHandler(this.mDispLoupeLargeConText_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(338, 6);
            // 
            // mDispZoomSameSizeConText
            // 
            this.mDispZoomSameSizeConText.Name = "mDispZoomSameSizeConText";
            this.mDispZoomSameSizeConText.Size = new System.Drawing.Size(341, 22);
            this.mDispZoomSameSizeConText.Text = "E_STR_REVIEW_CONTEXT_ZOOM_100";
            this.mDispZoomSameSizeConText.Click += new System.EventHandler(this.mDispZoomSameSizeConText_Click);
            // 
            // mDispZoomFitConText
            // 
            this.mDispZoomFitConText.Name = "mDispZoomFitConText";
            this.mDispZoomFitConText.Size = new System.Drawing.Size(341, 22);
            this.mDispZoomFitConText.Text = "E_STR_REVIEW_CONTEXT_ZOOM_FIT";
            this.mDispZoomFitConText.Click += new System.EventHandler(this.mDispZoomFitConText_Click);
            // 
            // mPictBoxZoom25
            // 
            this.mPictBoxZoom25.Name = "mPictBoxZoom25";
            this.mPictBoxZoom25.Size = new System.Drawing.Size(324, 22);
            this.mPictBoxZoom25.Text = "E_STR_REVIEW_CONTEXT_ZOOM_25";
            this.mPictBoxZoom25.Click += new System.EventHandler(this.mPictBoxZoom25_Click);
            // 
            // mPictBoxZoom50
            // 
            this.mPictBoxZoom50.Name = "mPictBoxZoom50";
            this.mPictBoxZoom50.Size = new System.Drawing.Size(324, 22);
            this.mPictBoxZoom50.Text = "E_STR_REVIEW_CONTEXT_ZOOM_50";
            this.mPictBoxZoom50.Click += new System.EventHandler(this.mPictBoxZoom50_Click);
            // 
            // mPictBoxZoom200
            // 
            this.mPictBoxZoom200.Name = "mPictBoxZoom200";
            this.mPictBoxZoom200.Size = new System.Drawing.Size(324, 22);
            this.mPictBoxZoom200.Text = "E_STR_REVIEW_CONTEXT_ZOOM_200";
            this.mPictBoxZoom200.Click += new System.EventHandler(this.mPictBoxZoom200_Click);
            // 
            // mPictBoxZoom400
            // 
            this.mPictBoxZoom400.Name = "mPictBoxZoom400";
            this.mPictBoxZoom400.Size = new System.Drawing.Size(324, 22);
            this.mPictBoxZoom400.Text = "E_STR_REVIEW_CONTEXT_ZOOM_400";
            this.mPictBoxZoom400.Click += new System.EventHandler(this.mPictBoxZoom400_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(338, 6);
            // 
            // mPrintConText
            // 
            this.mPrintConText.Name = "mPrintConText";
            this.mPrintConText.Size = new System.Drawing.Size(341, 22);
            this.mPrintConText.Text = "E_STR_REVIEW_CONTEXT_PRINT";
            this.mPrintConText.Click += new System.EventHandler(this.mPrintConText_Click);
            // 
            // pictBox
            // 
            this.pictBox.BackColor = System.Drawing.Color.Transparent;
            this.pictBox.ContextMenuStrip = this.contextMenuStripPictureBox;
            this.pictBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictBox.eInterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
            this.pictBox.ePictureBoxSizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictBox.Image = null;
            this.pictBox.ImageRectangle = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.pictBox.iViewRate = 1;
            this.pictBox.Location = new System.Drawing.Point(10, 107);
            this.pictBox.MinimumSize = new System.Drawing.Size(200, 200);
            this.pictBox.Name = "pictBox";
            this.pictBox.Size = new System.Drawing.Size(929, 466);
            this.pictBox.TabIndex = 0;
            this.pictBox.TabStop = false;
            this.pictBox.ViewRectangle = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.pictBox.bIsMainWindow = false;
            this.pictBox.Click += new System.EventHandler(this.pictBox_Click);
            this.pictBox.paintEvent += new LanveNor.Ui.Control.CtmPictureBox.CustomPaintHandler(this.pictBox_Paint);
            this.pictBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictBox_MouseDown);
            this.pictBox.MouseEnter += new System.EventHandler(this.pictBox_MouseEnter);
            this.pictBox.MouseLeave += new System.EventHandler(this.pictBox_MouseLeave);
            this.pictBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictBox_MouseMove);
            this.pictBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictBox_MouseUp);
            // 
            // pnlRulerLeft
            // 
            this.pnlRulerLeft.BackColor = System.Drawing.Color.Black;
            this.pnlRulerLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlRulerLeft.Location = new System.Drawing.Point(13, 127);
            this.pnlRulerLeft.Margin = new System.Windows.Forms.Padding(0);
            this.pnlRulerLeft.MaximumSize = new System.Drawing.Size(20, 0);
            this.pnlRulerLeft.Name = "pnlRulerLeft";
            this.pnlRulerLeft.Size = new System.Drawing.Size(20, 446);
            this.pnlRulerLeft.TabIndex = m_iRulerInLinePos;
            this.pnlRulerLeft.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlRulerLeft_Paint);
            // 
            // pnlRulerUpper
            // 
            this.pnlRulerUpper.BackColor = System.Drawing.Color.Black;
            this.pnlRulerUpper.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlRulerUpper.Location = new System.Drawing.Point(13, 107);
            this.pnlRulerUpper.Margin = new System.Windows.Forms.Padding(0);
            this.pnlRulerUpper.MaximumSize = new System.Drawing.Size(0, 20);
            this.pnlRulerUpper.Name = "pnlRulerUpper";
            this.pnlRulerUpper.Size = new System.Drawing.Size(926, 20);
            this.pnlRulerUpper.TabIndex = 13;
            this.pnlRulerUpper.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlRulerUpper_Paint);
            // 
            // pnlDockBaseRight
            // 
            this.pnlDockBaseRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlDockBaseRight.Location = new System.Drawing.Point(942, 107);
            this.pnlDockBaseRight.Name = "pnlDockBaseRight";
            this.pnlDockBaseRight.Size = new System.Drawing.Size(10, 466);
            this.pnlDockBaseRight.TabIndex = 10;
            this.pnlDockBaseRight.SizeChanged += new System.EventHandler(this.pnlDockBaseRight_SizeChanged);
            // 
            // pnlDockBaseLeft
            // 
            this.pnlDockBaseLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlDockBaseLeft.Location = new System.Drawing.Point(0, 107);
            this.pnlDockBaseLeft.Name = "pnlDockBaseLeft";
            this.pnlDockBaseLeft.Size = new System.Drawing.Size(10, 466);
            this.pnlDockBaseLeft.TabIndex = 8;
            this.pnlDockBaseLeft.SizeChanged += new System.EventHandler(this.pnlDockBaseLeft_SizeChanged);
            // 
            // lblReviewUpper
            // 
            this.lblReviewUpper.AutoEllipsis = false;
            this.lblReviewUpper.BackColor = System.Drawing.Color.FromArgb(54, 54, 54);
            this.lblReviewUpper.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("lblReviewUpper.BackgroundImage")));
            this.lblReviewUpper.BackgroundImageLayout = ImageLayout.None;
            this.lblReviewUpper.bInitialized = false;
            this.lblReviewUpper.Controls.Add(this.iconMark);
            this.lblReviewUpper.Controls.Add(this.iconLock);
            this.lblReviewUpper.Controls.Add(this.prgBar);
            this.lblReviewUpper.Controls.Add(this.iconBW);
            this.lblReviewUpper.Controls.Add(this.iconR1);
            this.lblReviewUpper.Controls.Add(this.iconR2);
            this.lblReviewUpper.Controls.Add(this.iconR3);
            this.lblReviewUpper.Controls.Add(this.iconR4);
            this.lblReviewUpper.Controls.Add(this.iconR5);
            this.lblReviewUpper.Controls.Add(this.iconCL);
            this.lblReviewUpper.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblReviewUpper.eBorderStyle = CtmLabel.E_BODER_STYLE.E_STYLE_REV;
            this.lblReviewUpper.iStringWidthLimit = 300;
            this.lblReviewUpper.Location = new System.Drawing.Point(0, 87);
            this.lblReviewUpper.Name = "lblReviewUpper";
            this.lblReviewUpper.Size = new System.Drawing.Size(952, 20);
            this.lblReviewUpper.TabIndex = 4;
            this.lblReviewUpper.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblReviewUpper.TextColor = System.Drawing.Color.White;
            this.lblReviewUpper.TextFont = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // iconMark

            this.iconMark.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.iconMark.BackColor = Color.Transparent;
            this.iconMark.BackgroundImage = Properties.Resources.ico_rv_nonmark1;
            this.iconMark.BackgroundImageLayout = ImageLayout.Center;
            this.iconMark.Location = new System.Drawing.Point(694, 4);
            this.iconMark.Margin = new Padding(2, 4, 2, 3);
            this.iconMark.Name = "iconMark";
            this.iconMark.Size = new System.Drawing.Size(12, 12);
            this.iconMark.TabIndex = 8;
            // 
            // iconLock
            // 
            this.iconLock.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.iconLock.BackColor = Color.Transparent;
            this.iconLock.BackgroundImage = Resources.ico_rv_nonlock1;
            this.iconLock.BackgroundImageLayout = ImageLayout.Center;
            this.iconLock.Location = new System.Drawing.Point(682, 4);
            this.iconLock.Margin = new Padding(2, 4, 2, 3);
            this.iconLock.Name = "iconLock";
            this.iconLock.Size = new System.Drawing.Size(12, 12);
            this.iconLock.TabIndex = 8;

            // 
            // prgBar
            // 
            this.prgBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
            if (CommonPreference.eCharIconSize == ECharIconSize.E_CHARICON_SIZE_LARGE)
            {
                this.prgBar.Location = new Point(791, 8);
            }
            else
            {
                this.prgBar.Location = new Point(791, 4);
            }
            this.prgBar.MaximumSize = new System.Drawing.Size(150, 12);
            this.prgBar.MinimumSize = new System.Drawing.Size(150, 12);
            this.prgBar.Name = "prgBar";
            this.prgBar.Size = new System.Drawing.Size(150, 12);
            this.prgBar.TabIndex = 7;

            // 
            // iconBW
            // 
            this.iconBW.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.iconBW.BackColor = Color.Transparent;
            this.iconBW.BackgroundImage = ((System.Drawing.Image)(LanveNor.Properties.Resources.ico_rv_nonmono1));
            this.iconBW.BackgroundImageLayout = ImageLayout.Center;
            this.iconBW.ForeColor = Color.Transparent;
            this.iconBW.Location = new System.Drawing.Point(706, 5);
            this.iconBW.Margin = new Padding(2, 4, 2, 3);
            this.iconBW.Name = "iconBW";
            this.iconBW.Size = new System.Drawing.Size(20, 10);
            this.iconBW.TabIndex = 16;
            // 
            // iconR1
            // 
            this.iconR1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.iconR1.BackColor = Color.Transparent;
            this.iconR1.BackgroundImage = Properties.Resources.rate_off;
            this.iconR1.BackgroundImageLayout = ImageLayout.Center;
            this.iconR1.Location = new System.Drawing.Point(725, 5);
            this.iconR1.Margin = new Padding(2, 4, 2, 3);
            this.iconR1.Name = "iconLock";
            this.iconR1.Size = new System.Drawing.Size(12, 12);
            this.iconR1.TabIndex = 8;
            // 
            // iconR2
            // 
            this.iconR2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.iconR2.BackColor = Color.Transparent;
            this.iconR2.BackgroundImage = Properties.Resources.rate_off;
            this.iconR2.BackgroundImageLayout = ImageLayout.Center;
            this.iconR2.ForeColor = Color.Transparent;
            this.iconR2.Location = new System.Drawing.Point(734, 5);
            this.iconR2.Margin = new Padding(2, 4, 2, 3);
            this.iconR2.Name = "iconR2";
            this.iconR2.Size = new System.Drawing.Size(12, 12);
            this.iconR2.TabIndex = 16;
            // 
            // iconR3
            // 
            this.iconR3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.iconR3.BackColor = Color.Transparent;
            this.iconR3.BackgroundImage = Properties.Resources.rate_off;
            this.iconR3.BackgroundImageLayout = ImageLayout.Center;
            this.iconR3.ForeColor = Color.Transparent;
            this.iconR3.Location = new System.Drawing.Point(743, 5);
            this.iconR3.Margin = new Padding(2, 4, 2, 3);
            this.iconR3.Name = "iconR3";
            this.iconR3.Size = new System.Drawing.Size(12, 12);
            this.iconR3.TabIndex = 16;
            // 
            // iconR4
            // 
            this.iconR4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.iconR4.BackColor = Color.Transparent;
            this.iconR4.BackgroundImage = Properties.Resources.rate_off;
            this.iconR4.BackgroundImageLayout = ImageLayout.Center;
            this.iconR4.ForeColor = Color.Transparent;
            this.iconR4.Location = new System.Drawing.Point(752, 5);
            this.iconR4.Margin = new Padding(2, 4, 2, 3);
            this.iconR4.Name = "iconR4";
            this.iconR4.Size = new System.Drawing.Size(12, 12);
            this.iconR4.TabIndex = 16;
            // 
            // iconR5
            // 
            this.iconR5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.iconR5.BackColor = Color.Transparent;
            this.iconR5.BackgroundImage = (Properties.Resources.rate_off);
            this.iconR5.BackgroundImageLayout = ImageLayout.Center;
            this.iconR5.ForeColor = Color.Transparent;
            this.iconR5.Location = new System.Drawing.Point(761, 5);
            this.iconR5.Margin = new Padding(2, 4, 2, 3);
            this.iconR5.Name = "iconR5";
            this.iconR5.Size = new System.Drawing.Size(12, 12);
            this.iconR5.TabIndex = 16;
            // 
            // iconCL
            // 
            this.iconCL.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.iconCL.BackColor = Color.Transparent;
            this.iconCL.BackgroundImage = Properties.Resources.rabel_off;
            this.iconCL.BackgroundImageLayout = ImageLayout.Center;
            this.iconCL.ForeColor = Color.Transparent;
            this.iconCL.Location = new System.Drawing.Point(773, 5);
            this.iconCL.Margin = new Padding(2, 4, 2, 3);
            this.iconCL.Name = "iconCL";
            this.iconCL.Size = new System.Drawing.Size(12, 12);
            this.iconCL.TabIndex = 16;

            // 
            // frmToolStripUpper
            // 
            this.frmToolStripUpper.BackColor = System.Drawing.SystemColors.Control;
            this.frmToolStripUpper.BackgroundImage = global::LanveNor.Properties.Resources.ToolBar_Backgroud1;
            this.frmToolStripUpper.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.frmToolStripUpper.Dock = System.Windows.Forms.DockStyle.Top;
            this.frmToolStripUpper.Location = new System.Drawing.Point(0, 24);
            this.frmToolStripUpper.Name = "frmToolStripUpper";
            this.frmToolStripUpper.Size = new System.Drawing.Size(952, 63);
            this.frmToolStripUpper.TabIndex = 2;
            
            // 
            // ReviewWindow
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(1014, 573);
            this.Controls.Add(this.pictBox);
            this.Controls.Add(this.pnlRulerLeft);
            this.Controls.Add(this.pnlRulerUpper);
            this.Controls.Add(this.splitLeft);
            this.Controls.Add(this.splitRight);
            this.Controls.Add(this.pnlDockBaseRight);
            this.Controls.Add(this.pnlDockBaseLeft);
            this.Controls.Add(this.lblReviewUpper);
            this.Controls.Add(this.frmToolStripUpper);
            this.Controls.Add(this.menuStrip);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MainMenuStrip = this.menuStrip;
            this.MinimumSize = new System.Drawing.Size(1022, DNG_FRAME_FIX_PREVIEW_WIDTH);
            this.Name = "ReviewWindow";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "ReviewWindow";
            this.ResizeBegin += new System.EventHandler(this.ReviewWindow_ResizeBegin);
            this.ResizeEnd += new System.EventHandler(this.ReviewWindow_ResizeEnd);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.contextMenuStripPictureBox.ResumeLayout(false);
            this.lblReviewUpper.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

    }
}
