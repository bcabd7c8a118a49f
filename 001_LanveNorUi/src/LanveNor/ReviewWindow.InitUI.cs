/*
 * Builds the review window's controls at setup and provides the helpers used after it opens.
 * initReviwWindowUI picks one of three toolbar control sets by the character/icon size preference,
 * docks them into the upper tool strip, copies their buttons into this form's fields, wires their
 * events, and restores window size and position from preferences. The dock helpers turn a dropped
 * dialog's screen point into a client X through dockingAreaCheck, dock to whichever half of the
 * client area that X falls in, and do nothing while the loupe lock is active. The remaining
 * methods keep the file-number stepper in step with the list view and build a plain background
 * image to show when a DNG fails to load.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using LanveNor.Properties;
using LanveNor.Common;
using LanveNor.Manager;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Ui.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.Forms;
using LanveNor.Ui.Guide;
using LanveNor.Ui.Utilities;
using LanveNor.Ui.View;
using LanveNor.Ui.ImagePreview;

namespace LanveNor
{
	public partial class ReviewWindow : Form
	{
		/// <summary>
		/// Used as the upper label's height in the normal size set.
		/// </summary>
		private const int m_iRulerOutLinePos = 19;

		private cbClassPaletteParamChange m_CbPaletteParamChange;
		/// <summary>
		/// Pixel size of the placeholder bitmap that makeDngFrameFixPreview draws.
		/// </summary>
		private const int DNG_FRAME_FIX_PREVIEW_WIDTH = 600;
		private const int DNG_FRAME_FIX_PREVIEW_HEIGHT = 400;

		private CtmListView m_clv;
		private ELoupeMode m_loupe;
		private ctmRvToolctrlLeftS m_MultiCtrlLeft;
		private ClassAdjustmentParameters m_AdjustParamCustom;
		private DuplicateImage duplicateImage;
		/// <summary>
		/// Stopped by resetProgressBar; while it is null, that reset does nothing.
		/// </summary>
		private Timer m_progBarResetTimer;
		private CtmButtonRepair btnSame;
		private CtmButtonRepair btnImgSave;
		private CtmButtonRepair btnGuide;
		private CtmButtonRepair btnAdjutPalette;
		private CtmCmnButton btnUpdateInfo;

		public ERulerMode eRulerMode { get; set; }

		/// <summary>
		/// Allocated as 128 bytes at the end of initReviwWindowUI, just before
		/// setToneCurveHistogramData is called with IntPtr.Zero.
		/// </summary>
		private byte[] m_pToneCurveHistogramData;

		/// <summary>
		/// Guard for setApplicationIdleEvent: once true, Application_Idle is not subscribed again
		/// until something sets this back to false.
		/// </summary>
		private bool bSizeChanged = false;
		private CtmLabel lblReviewUpper;
		private GeneralPurposeControl frmToolStripUpper;
		private ProgressBar prgBar;
		private System.Windows.Forms.Timer timAdjustChangeSend;
		public CtmSpritControl pnlDockBaseLeft;
		public Splitter splitLeft;
		public CtmSpritControl pnlDockBaseRight;
		public Splitter splitRight;
		private Timer timLoupeRequestProcess;




		/// <summary>
		/// Order matters: the size switch must create the toolbar sets before they are docked,
		/// their buttons copied and their events wired. m_item, m_reviewWindowNo and the size
		/// fields must already be set.
		/// </summary>
		private void initReviwWindowUI()
		{
			// PictueBox color
			this.pictBox.BackColor = Color.FromArgb((int)Const.bBgColorTable[CommonPreference.iReviewBackground], (int)Const.bBgColorTable[CommonPreference.iReviewBackground], (int)Const.bBgColorTable[CommonPreference.iReviewBackground]);   // Review画面の背景色

			var charIconSize = CommonPreference.eCharIconSize;

			Icon = Resources.BRIREREL5_icon;

			this.Disposed += ReviewWindow_Disposed;

			// Loupe requests are handled on a 300 ms tick.
			this.timLoupeRequestProcess.Interval = 300;
			this.timLoupeRequestProcess.Tick += timLoupeRequestProcess_Tick;

			//接続
			pictBox.VScroll.ChangeValue += VScroll_ChangeValue;
			pictBox.HScroll.ChangeValue += HScroll_ChangeValue;

			pictBox.HScroll.up += pictBox_MouseUpFuncSC;
			pictBox.VScroll.up += pictBox_MouseUpFuncSC;

			//接続
			pictBox.HScroll.SCup += pictBox_MouseUpFuncSCClick;
			pictBox.VScroll.SCup += pictBox_MouseUpFuncSCClick;

			m_AdjustParamCustom = new ClassAdjustmentParameters();

			pictBox.Invalidated += pictBox_Invalidated;

			this.eRulerMode = RevWindowPreference.eRulerMode;
			pictBox.SizeChanged += pictBox_SizeChanged;

			// 500,000 ticks of 100 ns: a 50 ms delay before adjustment changes are sent.
			this.timAdjustChangeSend.Interval = 50;
			this.timAdjustChangeSend.Tick += tickAdjustParamsend;

			this.lblReviewUpper.AutoSize = false;
			this.lblReviewUpper.AutoEllipsis = true;
			this.lblReviewUpper.eCharIconSize = charIconSize;

			// ToolStripManager.Renderer is static, so this renderer becomes the default for every
			// tool strip in the process that uses manager render mode, not just this window's.
			CtmToolStripProfessionalRenderer renderer = new CtmToolStripProfessionalRenderer();
			renderer.RoundedEdges = false;
			ToolStripManager.Renderer = renderer;


			string stringCode = null;

			// Each review window opens with the loupe off and writes that back to the preference,
			// replacing any saved loupe mode.
			this.m_loupe = ELoupeMode.E_LOUPE_MODE_OFF;
			RevWindowPreference.eLoupeMode = this.m_loupe;

			int iFontSize = 0;

			// Each case sets the window minimum size, the toolbar classes and the label metrics.
			// For example, E_CHARICON_SIZE_MID gives an 8 pt label font, a 73 px strip and a 23 px
			// label. Any unlisted value falls to the normal set: 7 pt, 63 px and 19 px.
			switch (charIconSize)
			{
				case ECharIconSize.E_CHARICON_SIZE_LARGE:

					this.MinimumSize = this.m_sizeRevWindow_L;
					m_MultiCtrlLeft = new ctmRvToolctrlLeftL();
					m_MultiCtrlMid = new ctmRvToolctrlMidL();
					m_MultiCtrlRight = new ctmRvToolctrlRightL();
					toolBtns = new CtmRvToolGuideBtnsL();
					toolBtns.AppUpdateMode = (int)MainWindow.GetInstance(null).m_updateAndLens;
					this.lblReviewUpper.Font = new Font(this.lblReviewUpper.Font.Name, 9); //LabelフォントサイズL
					this.frmToolStripUpper.Height = 85;
					this.lblReviewUpper.Height = 27;
					iFontSize = 9;
					break;

				case ECharIconSize.E_CHARICON_SIZE_MID:

					this.MinimumSize = this.m_sizeRevWindow_M;
					m_MultiCtrlLeft = new ctmRvToolctrlLeftM();
					m_MultiCtrlMid = new ctmRvToolctrlMidM();
					m_MultiCtrlRight = new ctmRvToolctrlRightM();
					toolBtns = new CtmRvToolGuideBtnsM();
					toolBtns.AppUpdateMode = (int)MainWindow.GetInstance(null).m_updateAndLens;
					this.lblReviewUpper.Font = new Font(this.lblReviewUpper.Font.Name, 8);
					this.frmToolStripUpper.Height = 73;
					this.lblReviewUpper.Height = 23;
					// Only the mid set moves the progress bar down, by 2 px.
					this.prgBar.Top += 2;
					iFontSize = 8;
					break;

				case ECharIconSize.E_CHARICON_SIZE_NORMAL:
				default:

					this.MinimumSize = this.m_sizeRevWindow_S;
					m_MultiCtrlLeft = new ctmRvToolctrlLeftS();
					m_MultiCtrlMid = new ctmRvToolctrlMidS();
					m_MultiCtrlRight = new ctmRvToolctrlRightS();
					toolBtns = new CtmRvToolGuideBtnsS();
					toolBtns.AppUpdateMode = (int)MainWindow.GetInstance(null).m_updateAndLens;
					this.lblReviewUpper.Font = new Font(this.lblReviewUpper.Font.Name, 7);  //LabelフォントサイズS
					this.frmToolStripUpper.Height = 63;
					this.lblReviewUpper.Height = ReviewWindow.m_iRulerOutLinePos;//labelエリアの高さ
					iFontSize = 7;
					break;
			}

			// Parents are set from right to left because Windows Forms docks the last added
			// control first. The toolbar therefore reads Left, Mid, Right, with the guide buttons
			// at the far right, and reordering these lines reorders the toolbar.
			this.m_MultiCtrlRight.Parent = frmToolStripUpper;
			this.m_MultiCtrlRight.Dock = DockStyle.Left;
			this.m_MultiCtrlMid.Parent = frmToolStripUpper;
			this.m_MultiCtrlMid.Dock = DockStyle.Left;
			this.m_MultiCtrlLeft.Parent = frmToolStripUpper;
			this.m_MultiCtrlLeft.Dock = DockStyle.Left;
			this.toolBtns.Parent = frmToolStripUpper;
			this.toolBtns.Dock = DockStyle.Right;

			// These fields let the other handlers reach the buttons without knowing which size set
			// was built, so this must run after the switch.
			this.btnImgSave = m_MultiCtrlLeft.btnImgSave;
			this.btnFullres = m_MultiCtrlRight.btnFullres;
			this.btnSame = m_MultiCtrlRight.btnSame;
			this.btnGuide = toolBtns.btnGuide;
			this.btnAdjutPalette = toolBtns.btnAdjutPalette;
			this.btnUpdateInfo = toolBtns.btnUpdateInfo;

			//接続
			this.btnImgSave.Click += new EventHandler(btnImgSave_Click);

			this.m_MultiCtrlLeft.btnInfo.Click += new EventHandler(mInfo_Click);
			this.m_MultiCtrlLeft.btnPrt.Click += new EventHandler(mPrint_Click);
			//接続
			this.m_MultiCtrlLeft.btnRotate_L.Click += new EventHandler(btnRotate_L_Click);
			this.m_MultiCtrlLeft.btnRotate_R.Click += new EventHandler(btnRotate_R_Click);
			this.m_MultiCtrlLeft.btnMark.Click += new EventHandler(mMark_Click);
			this.m_MultiCtrlLeft.btnLock.Click += new EventHandler(mLock_Click);
			this.m_MultiCtrlLeft.btnDelete.Click += new EventHandler(mDelete_Click);


			this.m_MultiCtrlMid.AdjustModeChanged += m_MultiCtrlMid_AdjustModeChanged;
			this.m_MultiCtrlMid.btnPltSave.Click += new EventHandler(mX3fSetting_Click);
			this.m_MultiCtrlMid.cmbSetting.DropDown += cmbSetting_DropDown;
			this.m_MultiCtrlMid.cmbSetting.DropDownClosed += cmbSetting_DropDownClosed;

			//接続
			this.btnFullres.Click += new EventHandler(btnFullres_Click);
			this.m_MultiCtrlRight.btnFitin.Click += new EventHandler(btnFitin_Click);
			this.m_MultiCtrlRight.btnLoupe.Click += new EventHandler(btnLoupe_Click);
			this.m_MultiCtrlRight.btnSame.Click += new EventHandler(btnSame_Click);

			this.btnGuide.Click += new EventHandler(btnGuide_Click);
			this.btnAdjutPalette.Click += new EventHandler(AdjPaletteDialogShow);
			this.btnUpdateInfo.Click += new EventHandler(btnUpdateInfo_Click);

			//      Set Color and Font
			stringCode = StringTextUtility.GetStringText(StringTextEnums.eRevfstep.ToString());
			// When the lookup returns null, the stepper keeps its default colour and font, and the
			// iFontSize chosen above is not applied either.
			if (stringCode != null)
			{
				StringTxtData stringTxtData = PreferenceManager.getStringTxtData(stringCode);
				this.m_MultiCtrlLeft.ctmtxtstepFileNo.ForeColorBase = stringTxtData.StringColor;
				this.m_MultiCtrlLeft.ctmtxtstepFileNo.TextName = stringTxtData.StringFont;
				this.m_MultiCtrlLeft.ctmtxtstepFileNo.TextSize = iFontSize;
			}
			// The stepper starts as "1 of 1" until singleStepFileNo or multipleStepFileNo sets the
			// real range.
			this.m_MultiCtrlLeft.ctmtxtstepFileNo.DisplayType = CtmTextStepper.TYPES.INDEX;
			this.m_MultiCtrlLeft.ctmtxtstepFileNo.IndexStr = "%d of %d";
			this.m_MultiCtrlLeft.ctmtxtstepFileNo.MinValue = 1;
			this.m_MultiCtrlLeft.ctmtxtstepFileNo.MaxValue = 1;
			this.m_MultiCtrlLeft.ctmtxtstepFileNo.TickMarksCount = 1;
			this.m_MultiCtrlLeft.ctmtxtstepFileNo.IntValue = 1;

			stringCode = StringTextUtility.GetStringText(StringTextEnums.eRevoptbL.ToString());
			if (stringCode != null)
			{
				StringTxtData stringTxtData = PreferenceManager.getStringTxtData(stringCode);
			}
			stringCode = StringTextUtility.GetStringText(StringTextEnums.eRevoptbR.ToString());
			if (stringCode != null)
			{
				StringTxtData stringTxtData = PreferenceManager.getStringTxtData(stringCode);
			}

			// Initialize Loupe View Size
			this.changeLoupeArea(RevWindowPreference.eLoupeArea);

			//接続
			this.m_MultiCtrlRight.ctmCmbZoom.SelectedIndex = 0;
			// The index is set before subscribing, so the initial selection does not run the
			// handler.
			this.m_MultiCtrlRight.ctmCmbZoom.SelectedIndexChanged += this.cmbBtmZoom_SelectedIndexChanged;
			this.m_MultiCtrlRight.ctmCmbLoupe.SelectedIndex = 0;
			this.m_MultiCtrlRight.ctmCmbLoupe.SelectedIndexChanged += this.cmbBtmLoupe_SelectedIndexChanged;

			//接続
			this.m_MultiCtrlLeft.ctmtxtstepFileNo.ClickBtnEvt += new CtmTextStepper.ClickBtnHandler(ctmtxtstepFileNo_ClickBtnEvt);

			this.m_MultiCtrlLeft.ctmCmbAspectSetting1.ChangeAspectRatio += ctmCmbAspectSetting1_ChangeAspectRatio;

			// Custom Add Start
			this.m_MultiCtrlLeft.ctmCmbAspectSetting1.Id = EAdjustmentParameters.E_FID_eAspectRatio;
			this.m_MultiCtrlLeft.ctmCmbAspectSetting1.CbPaletteParam = this.m_CbPaletteParamChange;
			this.m_MultiCtrlMid.ChangeSelectedSection += m_MultiCtrlMid_ChangeSelectedSection;
			// Reads through m_item, so m_item must be non-null before this method runs.
			this.m_MultiCtrlMid.Extension = this.m_item.imageFileInfoItem.imageFileInfo.FileType;
			// Custom Add End

			// MaxSize
			if (RevWindowPreference.bMaxSize == true)
			{ WindowState = FormWindowState.Maximized; }

			// Initilize Window Location
			if (Utility.ContainsScreen(RevWindowPreference.iWindowLeft + (this.m_reviewWindowNo - 1) * 30, RevWindowPreference.iWindowTop + (this.m_reviewWindowNo - 1) * 30, this.MinimumSize.Width - 12, 12, 12, 12))
			{
				// Cascades each window by 30 px per window number. For example, window 3 with a
				// saved left of 100 opens at 100 + 2 × 30 = 160. The saved right and bottom values
				// are passed as the width and height.
				Bounds = new Rectangle(RevWindowPreference.iWindowLeft + (this.m_reviewWindowNo - 1) * 30, RevWindowPreference.iWindowTop + (this.m_reviewWindowNo - 1) * 30, RevWindowPreference.iWindowRight, RevWindowPreference.iWindowBottom);
			}
			else
			{
				// When Utility.ContainsScreen rejects the saved position, the same cascade starts
				// from the working area of the window's current screen.
				Bounds = new Rectangle(Screen.GetWorkingArea(this).Left + (this.m_reviewWindowNo - 1) * 30, Screen.GetWorkingArea(this).Top + (this.m_reviewWindowNo - 1) * 30, RevWindowPreference.iWindowRight, RevWindowPreference.iWindowBottom);
			}

			this.m_pToneCurveHistogramData = new byte[128];
			this.setToneCurveHistogramData(IntPtr.Zero);
		}

		/// <summary>
		/// Hides the splitter paired with whichever dock panel raised the event; any other sender
		/// is ignored.
		/// </summary>
		private void pnlDockBase_ChangeStatusDockingCtrl(object sender)
		{
			if (this.pnlDockBaseLeft == sender)
			{
				splitLeft.Hide();
			}
			else if (this.pnlDockBaseRight == sender)
			{
				splitRight.Hide();
			}
		}

		//progressbar launch watch
		public void resetProgressBar(object sender, System.EventArgs e)
		{
			// BeginInvoke queues setProgressValue(0, null) on the window's own thread without
			// waiting. The reset is skipped while the window is hidden.
			if (m_progBarResetTimer != null)
			{
				// Stop Timer
				this.m_progBarResetTimer.Stop();

				// Reset ProgressBar Value
				if (this.Visible == true)
				{
					this.BeginInvoke(new setProgressValueDelegate(setProgressValue), new object[] { 0, null });
				}
			}
		}

		//
		// make DNG Frame Fix Preview Image
		//
		/// <summary>
		/// DNGファイル読み込みエラー発生時に表示する画像を作成する。
		/// </summary>
		/// <param name="image">
		/// <see cref="System.Drawing.Image"/>メソッド引数。DNGファイルが取得できなかった際に
		/// 代わりに表示するための画像が格納される。
		/// </param>
		/// <returns>
		/// 0:正常終了。
		/// </returns>
		public EmReturn makeDngFrameFixPreview(ref Image image)
		{
			// Returns OK on success. On failure the bitmap is disposed and the exception rethrown,
			// so the caller never gets a partly built image. The Graphics object is released in
			// finally on both paths, and the caller owns the bitmap it receives.
			EmReturn returnValue = EmReturn.OK;

			System.Drawing.Bitmap srcIplImage = null;
			System.Drawing.Graphics graphics = null;
			try
			{
				// 背景画像作成
				srcIplImage = new System.Drawing.Bitmap(DNG_FRAME_FIX_PREVIEW_WIDTH, DNG_FRAME_FIX_PREVIEW_HEIGHT);
				// 配色適用
				System.Drawing.Color color = System.Drawing.Color.FromArgb((int)Const.bBgColorTable[CommonPreference.iReviewBackground],
																		(int)Const.bBgColorTable[CommonPreference.iReviewBackground],
																		(int)Const.bBgColorTable[CommonPreference.iReviewBackground]);
				System.Drawing.Brush brush = new System.Drawing.SolidBrush(color);
				graphics = System.Drawing.Graphics.FromImage(srcIplImage);
				// On a freshly created Graphics, VisibleClipBounds covers the whole 600×400
				// bitmap, so the entire image takes the review background colour.
				graphics.FillRectangle(brush, graphics.VisibleClipBounds);

				image = srcIplImage;
			}
			catch (System.Exception exc)
			{
				if (srcIplImage != null)
				{
					srcIplImage.Dispose();
					srcIplImage = null;
				}
				throw exc;
			}
			finally
			{
				if (graphics != null)
				{
					graphics.Dispose();
					graphics = null;
				}
			}

			return returnValue;
		}

		//----------------------------------------------------------------------------

		//
		// Dock or Undock Guide Dialog
		//
		public bool completeGuideDrag(System.Drawing.Point dlgLocation)
		{
			// Example: with a client width of 1000, a drop at client X 300 is below 500 and docks
			// left, while X 700 docks right. Only the second toggle argument differs between the
			// sides. Returns false, leaving the dialog floating, when the drop is outside the area
			// or the loupe lock is active.
			int dockingAreaCheckX = this.dockingAreaCheck(dlgLocation);
			if (0 <= dockingAreaCheckX)
			{
				if (dockingAreaCheckX < this.ClientSize.Width * 0.5)
				{
					PaletteParam.toggleGuideDock(true, false, true, false);
				}
				else
				{
					PaletteParam.toggleGuideDock(true, true, true, false);
				}
				return true;
			}
			return false;
		}
		public void removeGuideDialog()
		{
			// Undocking is refused while the loupe lock is active, the same condition that blocks
			// docking.
			if (m_GuideCtl.eLoupeLockStatus == E_LOUPELOCK_STATUS.E_LOUPELOCK_ACTIVE)
			{
				return;
			}
			PaletteParam.toggleGuideDock(false, false, false, true);
		}
		//----------------------------------------------------------------------------

		//
		// Dock or Undock Adjust Palette1 Dialog
		//
		public bool completeAdjustPalette1Drag(System.Drawing.Point dlgLocation)
		{
			// Same half-width rule as completeGuideDrag, applied to adjust palette 1.
			int dockingAreaCheckX = this.dockingAreaCheck(dlgLocation);
			if (0 <= dockingAreaCheckX)
			{
				if (dockingAreaCheckX < this.ClientSize.Width * 0.5)
				{
					PaletteParam.toggleAdjustPalette1Dock(true, false, true, false);
				}
				else
				{
					PaletteParam.toggleAdjustPalette1Dock(true, true, true, false);
				}
				return true;
			}
			return false;
		}

		public void removeAdjustPalette1Dialog()
		{
			if (m_GuideCtl.eLoupeLockStatus == E_LOUPELOCK_STATUS.E_LOUPELOCK_ACTIVE)
			{
				return;
			}
			PaletteParam.toggleAdjustPalette1Dock(false, false, false, true);
		}
		//----------------------------------------------------------------------------

		//
		// Dock or Undock Adjust Palette2 Dialog
		//
		public bool completeAdjustPalette2Drag(System.Drawing.Point dlgLocation)
		{
			// Same half-width rule as completeGuideDrag, applied to adjust palette 2.
			int dockingAreaCheckX = this.dockingAreaCheck(dlgLocation);
			if (0 <= dockingAreaCheckX)
			{
				if (dockingAreaCheckX < this.ClientSize.Width * 0.5)
				{
					PaletteParam.toggleAdjustPalette2Dock(true, false, true, false);
				}
				else
				{
					PaletteParam.toggleAdjustPalette2Dock(true, true, true, false);
				}
				return true;
			}
			return false;
		}

		public void removeAdjustPalette2Dialog()
		{
			if (m_GuideCtl.eLoupeLockStatus == E_LOUPELOCK_STATUS.E_LOUPELOCK_ACTIVE)
			{
				return;
			}
			PaletteParam.toggleAdjustPalette2Dock(false, false, false, true);
		}
		//----------------------------------------------------------------------------

		//
		// Check Docking Area
		//
		private int dockingAreaCheck(System.Drawing.Point dlgLocation)
		{

			// The area runs from the picture box's top edge to the bottom of the client, across
			// the full width, so drops over the toolbar are not counted. Any hit gives an X of at
			// least 0, which leaves -1 free to mean "no dock".
			System.Drawing.Point dlgLocationConvert = this.PointToClient(dlgLocation);
			System.Drawing.Rectangle reviewClientBounds = new System.Drawing.Rectangle(0, this.pictBox.Location.Y,
															this.ClientSize.Width, (this.ClientSize.Height - this.pictBox.Location.Y));

			if (m_GuideCtl.eLoupeLockStatus != E_LOUPELOCK_STATUS.E_LOUPELOCK_ACTIVE && reviewClientBounds.Contains(dlgLocationConvert))
			{
				return dlgLocationConvert.X;
			}
			return -1;
		}

		private void setAdjustParamRectInvalid()
		{
			// All four edges set to -1 mark the loupe-lock rectangle as unset.
			m_AdjustParam.rcLoupeLockImagePixel.top = -1;
			m_AdjustParam.rcLoupeLockImagePixel.left = -1;
			m_AdjustParam.rcLoupeLockImagePixel.right = -1;
			m_AdjustParam.rcLoupeLockImagePixel.bottom = -1;

		}

		//
		// picture set value changed value.
		//
		public void setValueChanged()
		{
			// Every call adds another subscription, so calling this twice runs item_valueChanged
			// twice per change.
			this.m_item.valueChanged += new CtmListViewItem.ValueChangedHandler(item_valueChanged);
		}

		//
		// single count
		//
		public void singleStepFileNo()
		{
			// With one file the stepper shows "1 of 1" and is disabled, so the file cannot be
			// stepped.
			m_MultiCtrlLeft.ctmtxtstepFileNo.IndexStr = "%d of %d";
			m_MultiCtrlLeft.ctmtxtstepFileNo.IntValue = 1;
			m_MultiCtrlLeft.ctmtxtstepFileNo.MinValue = 1;
			m_MultiCtrlLeft.ctmtxtstepFileNo.MaxValue = 1;
			m_MultiCtrlLeft.ctmtxtstepFileNo.Enabled = false;
		}

		//
		// multiple count
		//
		public void multipleStepFileNo()
		{
			// A duplicate image shows no index and an unusable stepper; the list lookup below is
			// skipped.
			if (duplicateImage == DuplicateImage.Duplicate)
			{
				m_MultiCtrlLeft.ctmtxtstepFileNo.IndexStr = "";
				m_MultiCtrlLeft.ctmtxtstepFileNo.IntValue = 0;
				m_MultiCtrlLeft.ctmtxtstepFileNo.Enabled = false;
				return;
			}

			// Finds m_item by reference in the list. For example, at index 4 of 10 the stepper
			// shows "5 of 10". If m_item is not found, the stepper keeps its previous values.
			for (int i = 0; i < m_clv.SafeItems.Count; i++)
			{
				if (m_clv.SafeItems[i] == m_item)
				{
					m_MultiCtrlLeft.ctmtxtstepFileNo.IndexStr = "%d of %d";
					m_MultiCtrlLeft.ctmtxtstepFileNo.IntValue = i + 1;
					m_MultiCtrlLeft.ctmtxtstepFileNo.MinValue = 1;
					m_MultiCtrlLeft.ctmtxtstepFileNo.MaxValue = m_clv.SafeItems.Count;
					m_MultiCtrlLeft.ctmtxtstepFileNo.Enabled = true;
					break;
				}
			}
		}

		private void setApplicationIdleEvent()
		{
			//basic setting review window
			if (this.bSizeChanged == true || this.IsChangingOwner == true)
			{
				return;
			}

			this.bSizeChanged = true;
			Application.Idle += Application_Idle;
		}

		private void startFileSystemWatcher()
		{
		}

		//----------------------------------------------------------------------------

		//
		// Finish watching file's changes
		//
		private void endFileSystemWatcher()
		{
		}

		//
		// File Change Event
		//
		public void watcher_Changed()
		{
			// Confirmation of File Existance
			if (!File.Exists(this.m_item.FileName))
			{
				// Set before Close, so it is already true while the close events run.
				this.m_reviewWindowErrorClose = true;
				this.Close();
			}
		}
	}
}
