/*
 * Defines the fields, properties, constructor, finalizer and a preference-saving helper of the
 * review window form. The constructor creates the palette dialog and stores the duplicate and
 * caller flags, then hands off to initReviewWindow1st. That method first re-reads the list item's
 * file info and throws if that fails. It then builds the UI between SuspendLayout and
 * PerformLayout, collapses the side dock panels and derives per-window cache file paths from the
 * window number. The finalizer disposes the six icon images, and setLocationAndClientSize copies
 * the positions and sizes of undocked palettes and the guide into the preferences.
 */
using LanveNor.Common;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.Forms;
using LanveNor.Ui.Guide;
using LanveNor.Ui.View;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LanveNor;

public partial class ReviewWindow : Form
{
	private string Untitled = "";

	private string formerSetting = "";

	private string prevCmbText = "";

	private E_SELF_ADJ m_eSelfAdjMode = E_SELF_ADJ.E_SELF_ADJ_NONE;

	private Font m_RulerFont = new Font("Verdana", 7f);

	private Point m_RulerPoint = Point.Empty;

	private int m_posX = -1;

	private int m_posY = -1;

	private bool m_isMove = true;

	/// <summary>
	/// Ten display steps; index 4 holds 1f, the same index that m_iZoomSelectedIndex starts at.
	/// </summary>
	private float[] m_fDisplayMagnificationStepRw = new float[10] { 0.06f, 0.125f, 0.25f, 0.5f, 1f, 2f, 3f, 4f, 8f, 16f };

	/// <summary>
	/// Eight loupe steps, from 100 to 800 in steps of 100.
	/// </summary>
	private int[] m_LoupeStepRw = new int[8] { 100, 200, 300, 400, 500, 600, 700, 800 };

	private Color m_colorCurrentPoint = Color.Black;

	private Font m_fontRgb = new Font("Verdana", 9f);

	private Point m_pLoupePointOld = Point.Empty;

	private bool isCursorShowSts = true;

	private Rectangle m_rectRequest = Rectangle.Empty;

	private Rectangle m_rectPictLoupe = Rectangle.Empty;

	private int iLoupeX = -1;

	private int iLoupeY = -1;

	private LanveNor.Ui.Common.EReviewMode m_mode = LanveNor.Ui.Common.EReviewMode.Fitin;

	private int m_iZoomSelectedIndex = 4;

	private LanveNor.Ui.Common.EReviewMode m_fModeBackup = LanveNor.Ui.Common.EReviewMode.Fitin;

	private Point DraggingOldPos = Point.Empty;

	private MouseState m_mouseSts = MouseState.Stay;

	private Size m_ImageBaseSizeBinning = Size.Empty;

	private EBinningSettingParameters m_eBinningSetting = EBinningSettingParameters.E_BINNING_FILE_SETTING;

	private bool m_bGPUProcessing = true;

	private IntPtr m_stbGPU = IntPtr.Zero;

	private Size m_ImageBaseSizeOffRotateOnAspect_base = Size.Empty;

	private Size m_ImageBaseSizeOffRotateOffAspect = Size.Empty;

	private ChgDir m_chgDir = ChgDir.Original;

	/// <summary>
	/// These initializers read the preferences once, when the window object is created.
	/// </summary>
	private bool m_bFullResMode = LanveNor.Ui.Common.CommonPreference.bFullResolutionMode;

	private bool m_bFullResMode2 = LanveNor.Ui.Common.CommonPreference.bMerrillFullRes;

	private ELoupeSize m_iLoupeSize = RevWindowPreference.eLoupeArea;

	private Rectangle m_rectBeforeForm = Rectangle.Empty;

	private Rectangle m_rectPictBoxImage = Rectangle.Empty;

	private RectangleF m_LoupeRect = RectangleF.Empty;

	private PointF m_ptBasePoint = PointF.Empty;

	private ClassAdjustmentParameters m_clsAdjustParam_forZeroReset = new ClassAdjustmentParameters();

	/// <summary>
	/// Fixed client sizes for the small, medium and large window layouts.
	/// </summary>
	private Size m_sizeRevWindow_S = new Size(1022, 600);

	private Size m_sizeRevWindow_M = new Size(1052, 610);

	private Size m_sizeRevWindow_L = new Size(1190, 620);

	private E_SPPA_SELECT_GROUP m_eColorSection = E_SPPA_SELECT_GROUP.E_SPPA_LAST_STG;

	private E_SPPA_SELECT_GROUP m_eMonoSection = E_SPPA_SELECT_GROUP.E_SPPA_LAST_STG;

	private IntPtr m_pOutputImatePtr = IntPtr.Zero;

	private Size m_MaxSizeBackup = Size.Empty;

	private Size m_MinSizeBackup = Size.Empty;

	/// <summary>
	/// Ratio of the displayed width to the rotated base image width. Zoom indexes above 4 use the
	/// picture box control's width, and the others use the width of its Image, so pictBox.Image
	/// must be non-null then. For example, an Image 1000 wide over a base width of 4000 gives 0.25.
	/// A base width of 0 gives Infinity or NaN rather than an exception.
	/// </summary>
	public float fMagnification
	{
		get
		{
			if (m_MultiCtrlRight.ctmCmbZoom.SelectedIndex > 4)
			{
				return (float)pictBox.Width / (float)ImageBaseSizeRotate.Width;
			}
			return (float)pictBox.Image.Width / (float)ImageBaseSizeRotate.Width;
		}
	}

	/// <summary>
	/// Same ratio, but measured from pictBox.ImageSize whatever the zoom selection.
	/// </summary>
	public float fMagnification2 => (float)pictBox.ImageSize.Width / (float)ImageBaseSizeRotate.Width;

	public int reviewWindowNo => m_reviewWindowNo;

	public LanveNor.Ui.Common.ReviewWindowParam revParam { get; set; }

	public ChgDir chgDir
	{
		get
		{
			return m_chgDir;
		}
		set
		{
			m_chgDir = value;
		}
	}

	public ClassAdjustmentParameters AdjustParam_forZeroReset => m_clsAdjustParam_forZeroReset;

	public ClassAdjustmentParameters AdjustParam_forCaptReset => m_clsAdjustParam_forCaptReset;

	public E_RevWindowStatus eRevWindowSts => m_eRevWindowSts;

	public bool IsChangingOwner
	{
		get
		{
			return m_isChangingOwner;
		}
		set
		{
			m_isChangingOwner = value;
		}
	}

	public GuideParamIF GuideCtl
	{
		get
		{
			return m_GuideCtl;
		}
		set
		{
			m_GuideCtl = value;
		}
	}

	/// <summary>
	/// The palette dialog, duplicateImage and m_isCalledFromXE are all set before initialization
	/// runs, and initialization later calls PaletteParam.initParam(this).
	/// </summary>
	public ReviewWindow(CtmListView clv, CtmListViewItem item, int reviewWindowNo, short ssEProcessMode, DuplicateImage eDuplicate, bool isCalledFromXE = false)
	{
		PaletteParam.createPaletteDialog();
		duplicateImage = eDuplicate;
		m_isCalledFromXE = isCalledFromXE;
		initReviewWindow1st(clv, item, reviewWindowNo, ssEProcessMode);
	}

	private void initReviewWindow1st(CtmListView clv, CtmListViewItem item, int reviewWindowNo, short ssEProcessMode)
	{
		Console.WriteLine(DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss.fff") + "★★★★★★★★★★★ start initReviewWindow1st");
		m_mainProcess = LanveNor.Main.MainProcess.MainProcess.getInstance();
		LanveNor.Manager.FileIOManager.ImageFileInfo NewImageFileInfo = null;
		// If the re-read returns NG, the window is flagged for error close and the constructor
		// throws, carrying this window and the bracketed file name, so no UI is built.
		if (m_mainProcess.reReadFileInfoIfSkip(item.imageFileInfoItem.imageFileInfo, ref NewImageFileInfo) == LanveNor.Manager.FileIOManager.EmReturn.NG)
		{
			m_reviewWindowErrorClose = true;
			LanveNor.Common.LanveNorException ex = new LanveNor.Common.LanveNorException(E_ErrMsgID.E_ERRMSG_C_07);
			ex.oWindow = this;
			ex.strFileName = "[" + item.FileName + "]";
			throw ex;
		}
		// When re-reading yields a new info object, its DuplicateImage and FileNameBase are taken
		// from the old one before it replaces the item's info, so those two values survive the
		// re-read.
		if (NewImageFileInfo != null)
		{
			NewImageFileInfo.DuplicateImage = item.imageFileInfoItem.imageFileInfo.DuplicateImage;
			NewImageFileInfo.FileNameBase = item.imageFileInfoItem.imageFileInfo.FileNameBase;
			item.imageFileInfoItem.imageFileInfo = NewImageFileInfo;
		}
		DoubleBuffered = true;
		Console.WriteLine(DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss.fff") + "★★★★★★★★★★★ start デフォルトのUI初期化");
		InitializeComponent();
		Console.WriteLine(DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss.fff") + "★★★★★★★★★★★   end デフォルトのUI初期化");
		// Set again after InitializeComponent, so this value wins over anything the designer code
		// assigns.
		DoubleBuffered = true;
		// Layout is suspended during setup and resumed at the end with ResumeLayout(false)
		// followed by PerformLayout.
		SuspendLayout();
		// The six icon images loaded here are disposed in the finalizer.
		m_imgBW = LanveNor.Properties.Resources.ico_rv_mono1;
		m_imgMark = LanveNor.Properties.Resources.ico_rv_mark1;
		m_imgLock = LanveNor.Properties.Resources.ico_rv_lock_1;
		m_imgNonBW = LanveNor.Properties.Resources.ico_rv_nonmono1;
		m_imgNonMark = LanveNor.Properties.Resources.ico_rv_nonmark1;
		m_imgNonLock = LanveNor.Properties.Resources.ico_rv_nonlock1;
		m_ssEProcessMode = ssEProcessMode;
		// The short process mode is also kept as an EProcessMode value.
		m_PrevProcessMode = (EProcessMode)m_ssEProcessMode;
		m_clv = clv;
		m_item = item;
		UpdateIcon();
		m_reviewWindowNo = reviewWindowNo;
		PaletteParam.initParam(this);
		m_CbPaletteParamChange = cbPaletteParamChange;
		Console.WriteLine(DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss.fff") + "★★★★★★★★★★★ start 表示系初期化");
		initReviwWindowUI();
		Console.WriteLine(DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss.fff") + "★★★★★★★★★★★   end 表示系初期化");
		revParam = new LanveNor.Ui.Common.ReviewWindowParam();
		m_GuideCtl = new GuideParamIF();
		m_GuideCtl.clForm = this;
		// The side dock panels start hidden and collapsed to zero width.
		splitRight.Hide();
		splitLeft.Hide();
		pnlDockBaseRight.Width = 0;
		pnlDockBaseLeft.Width = 0;
		pnlDockBaseRight.BackColor = Color.FromArgb(44, 44, 44);
		pnlDockBaseLeft.BackColor = Color.FromArgb(44, 44, 44);
		// Only the direct child controls are visited, and each is taken out of keyboard tab
		// navigation.
		foreach (System.Windows.Forms.Control control in Controls)
		{
			control.TabIndex = 0;
			control.TabStop = false;
		}
		string folderPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
		// The cache directory is built by plain concatenation: local application data, then the
		// combined directory and process name, then the temporary directory.
		string tmpDirectory = string.Concat(folderPath, System.IO.Path.Combine(LanveNor.Common.Const.DORTANEX_DIRECTORY, LanveNor.Common.LanveNorUtility.ExeProcessname.sExeProcessName));
		tmpDirectory = string.Concat(tmpDirectory, LanveNor.Common.Const.TMP_DIRECTORY);
		// Embedding the window number gives each review window its own bin and picture cache
		// files. For window 3, the bin path ends in TMP_CACHE_BIN, then "3", then TMP_CACHE_EXT.
		m_strCachePath = string.Concat(tmpDirectory, LanveNor.Common.Const.TMP_CACHE_BIN, reviewWindowNo, LanveNor.Common.Const.TMP_CACHE_EXT);
		m_tmpPath = string.Concat(tmpDirectory, LanveNor.Common.Const.TMP_CACHE_PICT, m_reviewWindowNo, LanveNor.Common.Const.TMP_CACHE_EXT);
		ResumeLayout(false);
		PerformLayout();
		Console.WriteLine(DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss.fff") + "★★★★★★★★★★★   end initReviewWindow1st");
	}

	/// <summary>
	/// Runs on the finalizer thread: each non-null icon image is disposed and nulled, then the
	/// tone-curve adjustment data is released.
	/// </summary>
	~ReviewWindow()
	{
		if (m_imgBW != null)
		{
			m_imgBW.Dispose();
			m_imgBW = null;
		}
		if (m_imgMark != null)
		{
			m_imgMark.Dispose();
			m_imgMark = null;
		}
		if (m_imgLock != null)
		{
			m_imgLock.Dispose();
			m_imgLock = null;
		}
		if (m_imgNonBW != null)
		{
			m_imgNonBW.Dispose();
			m_imgNonBW = null;
		}
		if (m_imgNonMark != null)
		{
			m_imgNonMark.Dispose();
			m_imgNonMark = null;
		}
		if (m_imgNonLock != null)
		{
			m_imgNonLock.Dispose();
			m_imgNonLock = null;
		}
		disposeAdjustParamForToneCurve();
	}

	/// <summary>
	/// For each of the two palettes and the guide, values are stored only when it is not docked.
	/// The Right and Bottom fields receive the client width and height, not edge coordinates.
	/// </summary>
	private void setLocationAndClientSize()
	{
		if (!LanveNor.Ui.Common.RevWindowPreference.bDockingAdjustPalette1)
		{
			LanveNor.Ui.Common.AdjustPreference.iPalette1Left = PaletteParam.Palette1.Location.X;
			LanveNor.Ui.Common.AdjustPreference.iPalette1Top = PaletteParam.Palette1.Location.Y;
			LanveNor.Ui.Common.AdjustPreference.iPalette1Right = PaletteParam.Palette1.ClientSize.Width;
			LanveNor.Ui.Common.AdjustPreference.iPalette1Bottom = PaletteParam.Palette1.ClientSize.Height;
		}
		if (!LanveNor.Ui.Common.RevWindowPreference.bDockingAdjustPalette2)
		{
			LanveNor.Ui.Common.AdjustPreference.iPalette2Left = PaletteParam.Palette2.Location.X;
			LanveNor.Ui.Common.AdjustPreference.iPalette2Top = PaletteParam.Palette2.Location.Y;
			LanveNor.Ui.Common.AdjustPreference.iPalette2Right = PaletteParam.Palette2.ClientSize.Width;
			LanveNor.Ui.Common.AdjustPreference.iPalette2Bottom = PaletteParam.Palette2.ClientSize.Height;
		}
		if (!LanveNor.Ui.Common.RevWindowPreference.bDockingGuide)
		{
			GuidePreference.iWindowLeft = PaletteParam.Guide.Location.X;
			GuidePreference.iWindowTop = PaletteParam.Guide.Location.Y;
			GuidePreference.iWindowRight = PaletteParam.Guide.ClientSize.Width;
			GuidePreference.iWindowBottom = PaletteParam.Guide.ClientSize.Height;
		}
	}
}
