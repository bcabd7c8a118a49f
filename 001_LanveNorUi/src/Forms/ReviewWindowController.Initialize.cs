/*
 * Sets up and tears down the review window controller. Every constructor runs Initialize, which
 * resets per-image state, builds the adjustment and guide palette panels and reads the binning and
 * GPU choices from the preference XML. AwakeFromNib then swaps the nib's placeholder picture box
 * for a CtmPictureBoxController view, loads icons, adds the loupe, applies saved window and viewer
 * settings through openPreference and wires event handlers. closePreference writes the same
 * settings back. Dispose unhooks the handlers and releases the loupe, the picture controller, the
 * images and the window in a fixed order. LoadShowHidePalettes and ForceShowHidePalettes open,
 * show or hide the palettes according to the saved and current show flags.
 */
#define DEBUG_LOG

using System;

using Foundation;
using AppKit;
using System.Drawing;
using System.Runtime.InteropServices;
using CoreGraphics;

using LanveNor.Ui.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.FrameWork;
using LanveNor.Ui.Forms;
using LanveNor.Ui.ViewController;
using LanveNor.Ui.View;
using LanveNor.Ui.Utilities;
using LanveNor.Ui.Guide;
using LanveNor.Main.MainProcess;
using LanveNor.Main.MainProcess.ErrorManager;
using LanveNor.Common;
using LanveNor.Manager.DownloadManager;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.PreferenceManager;

namespace LanveNor.Ui.Forms
{
	public partial class ReviewWindowController : NSWindowController, IWindowDelegate, IToolbarItemValidation, IErrDialogObserver
	{
		#region 変数
		/// <summary>
		/// Read-only view of m_item; Initialize sets the backing field to null, so this returns
		/// null right after construction.
		/// </summary>
		public LanveNor.Ui.View.CtmListViewItem Item { get { return m_item; } }
        ClassAdjustmentParameters m_AdjustParamCaptReset = new ClassAdjustmentParameters();
        /// <summary>
        /// Toolbar update mode; starts OFF, is overwritten by the manageNumber constructor and by
        /// updateBtnStatus, and is pushed to frmToolStripTop in openPreference.
        /// </summary>
        DownloadManager.UPDATE_APP m_update = DownloadManager.UPDATE_APP.OFF;

		ReviewWindowController.EReviewMode m_bFitinBackup = ReviewWindowController.EReviewMode.Fitin;
		GuideParamBase m_GuideCtlParam = new GuideParamBase();

		/// <summary>
		/// Copied from CommonPreference once, when the controller is created, so a later change to
		/// that preference does not reach an existing window through this field.
		/// </summary>
		public bool m_bFullResMode = LanveNor.Ui.Common.CommonPreference.bFullResolutionMode;

        E_SPPA_SELECT_GROUP m_eColorSection = E_SPPA_SELECT_GROUP.TWO_LAYER;
		E_SPPA_SELECT_GROUP m_eMonoSection = E_SPPA_SELECT_GROUP.TWO_LAYER;

		#region フィールド変数

		private string m_PrevCustomName = "";

		MouseState m_mouseSts = MouseState.Stay;

		CGRect m_LoupeRect = CGRect.Empty;

		Color m_colorCurrentPoint = Color.Black;		//RGB値表示
		Font m_fontRgb = new Font("Verdana", 9);
		
		/// 現在のビニングの設定を保持する(画質保持の為に全ファイルのビニング値を現在の設定に変更するのを防ぐ)
		EBinningSettingParameters m_eBinningSetting = EBinningSettingParameters.ON;

		//========================================================
		// GPU利用
		//========================================================
        private bool m_bGPUProcessing = true;
        /// <summary>
        /// Unmanaged GPU card structure obtained from MainProcess; Zero means none is held, and
        /// Initialize frees any previous block with Marshal.FreeHGlobal before replacing or
        /// clearing it.
        /// </summary>
        private System.IntPtr m_stGPU = System.IntPtr.Zero;
		//========================================================

        private CGSize m_ImageBaseSizeBinning = CGSize.Empty;            //WB::AWBG::Estimate用 CGSize.Empty
        private CGSize m_ImageBaseSizeOffRotateOnAspect_base = CGSize.Empty; //等倍率からアスペクト適用での出力画像サイズ CGSize.Empty
        private CGSize m_ImageBaseSizeOffRotateOffAspect = CGSize.Empty; //等倍率からアスペクト不適用での出力画像サイズ CGSize.Empty
        private CGRect m_rectRequest = CGRect.Empty;                    //CutoutRect用 CGRect.Empty
        #endregion
		#endregion

		/// <summary>
		/// Each constructor calls Initialize, so the same field resets and preference reads happen
		/// whichever path creates the controller.
		/// </summary>
		public ReviewWindowController(IntPtr handle) : base(handle)
		{
			Initialize();
		}

		/// <summary>
		/// Used when the controller is created from an archived nib; Export binds it to the
		/// Objective-C initWithCoder: selector.
		/// </summary>
		[Export("initWithCoder:")]
		public ReviewWindowController(NSCoder coder) : base(coder)
		{
			Initialize();
		}

		public ReviewWindowController() : base("ReviewWindow")
		{
			Initialize();
		}

		/// <summary>
		/// Runs from every constructor, before the nib is awakened; it only sets fields, builds
		/// palette panels and reads preferences, and does not touch Window.
		/// </summary>
		void Initialize()
		{
			m_delegate = new ReviewWindowDelegate(this);

			// The title prefix is looked up only while it is still empty, and stays empty if the
			// string resource is not found.
			if (m_strTitlePrefix == "")
			{
				StringTxtData s = Utility.GetStringTxt4Control("E_STR_REVIEW_TITLE");
				if (s != null)
				{
					m_strTitlePrefix = s.Text;
				}
			}

			m_item = null;
			m_capability = null;
			m_AdjustParam = null;
			m_AdjustChangeTimer = null;
			m_ResetProgresBarTimer = null;
			m_mode = ReviewWindowController.EReviewMode.Fitin;
			m_AdjustParamCustom = new ClassAdjustmentParameters();
			m_MP = MainProcess.getInstance();

			// The IsAddPanels checks keep panels from being added twice when a palette controller
			// already has them; the guide's AddPanels is called without such a check.
			if (!m_AdjustPalette1Controller.IsAddPanels)    m_AdjustPalette1Controller.AddPanels();
			if (!m_AdjustPalette2Controller.IsAddPanels)    m_AdjustPalette2Controller.AddPanels();
			m_Guide.AddPanels();

			revParam = new ReviewWindowParam();

			#region ビニング設定
			// Binning: a missing Preference/Binning key or any nonzero stored value selects OFF,
			// and only a stored 0 selects ON; for example a stored 1 gives OFF and a stored 0
			// gives ON.
			if (Manager.PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue("Preference" + "/" + "Binning") == null)
			{
				m_eBinningSetting = EBinningSettingParameters.OFF;
			}
			else
			{
				if (Manager.PreferenceManager.PreferenceManager.getSPhotoproXMLFileIntValue("Preference" + "/" + "Binning") != 0)
				{
					m_eBinningSetting = EBinningSettingParameters.OFF;
				}
				else
				{
					m_eBinningSetting = EBinningSettingParameters.ON;
				}
			}
			#endregion

			#region GPU利用設定
			// GPU: a missing Preference/GPU key or any nonzero stored value enables GPU
			// processing, so GPU use is the default; only a stored 0 disables it.
			if (Manager.PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue("Preference" + "/" + "GPU") == null || Manager.PreferenceManager.PreferenceManager.getSPhotoproXMLFileIntValue("Preference" + "/" + "GPU") != 0)
			{
				m_bGPUProcessing = true;

				// Any block already held is freed before a new structure is fetched, so running
				// this again does not leave the old unmanaged memory allocated.
				if (m_stGPU != System.IntPtr.Zero)
				{
					Marshal.FreeHGlobal(m_stGPU);
					m_stGPU = System.IntPtr.Zero;
                }

                m_stGPU = m_MP.getGPUCardStructre();
			}
			else
			{
				m_bGPUProcessing = false;

                // With GPU processing off, the pointer is released and left at Zero, so no
                // structure is held.
                if (m_stGPU != System.IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(m_stGPU);
                    m_stGPU = System.IntPtr.Zero;
                }
			}	
			#endregion
		}

		/// <summary>
		/// Hides the base Window property behind a cast to ReviewWindow; the cast throws
		/// InvalidCastException if the window is of another type.
		/// </summary>
		public new ReviewWindow Window { get { return (ReviewWindow)base.Window; } }

        /// <summary>
        /// Initialize runs first, so these assignments override its defaults; bNeedCuscade later
        /// decides whether openPreference cascades the restored frame.
        /// </summary>
        public ReviewWindowController(int manageNumber, bool bNeedCuscade, DownloadManager.UPDATE_APP _mode)
            : base("ReviewWindow")
        {
            Initialize();

            ManageNumber = manageNumber;
			m_bNeedsCascade = bNeedCuscade;
			m_update = _mode;
        }
#region ProcessArguments
		public int ManageNumber { get; private set; }
#endregion

		/// <summary>
		/// Applies the saved review preferences to the window frame, toolbar, scroll background,
		/// loupe, ruler and guide parameters; AwakeFromNib calls it only after pictureBoxController
		/// exists, because the background and loupe steps read it.
		/// </summary>
		void openPreference()
		{
			// With large character icons the window must be at least 1028 points wide, and the
			// saved width (kept in iWindowRight) is raised to match so the restored frame is not
			// narrower than the minimum.
			if (CommonPreference.eCharIconSize == ECharIconSize.E_CHARICON_SIZE_LARGE) {
				CGSize minSize = Window.ContentMinSize;
				minSize.Width = (nfloat)1028f;
				Window.ContentMinSize = minSize;

				if (RevWindowPreference.iWindowRight < (int)minSize.Width)
				{
					RevWindowPreference.iWindowRight = (int)minSize.Width;
				}
			}
			// iWindowRight and iWindowBottom hold width and height, as closePreference stores
			// them, so this rectangle is origin plus size; an all-zero saved rectangle is treated
			// as no saved frame and not applied.
			CGRect frameRect = new CGRect(RevWindowPreference.iWindowLeft, RevWindowPreference.iWindowTop, RevWindowPreference.iWindowRight, RevWindowPreference.iWindowBottom);

			if (frameRect != CGRect.Empty)
			{
				Window.SetFrame(frameRect, true);
			}
			// A maximized window is zoomed instead of cascaded; otherwise cascading runs only when
			// a frame was restored and the caller asked for it, offsetting the window from the
			// saved origin.
			if (RevWindowPreference.bMaxSize)
			{
				Window.Zoom(this);
			}
			else
			{
				if (frameRect != CGRect.Empty && m_bNeedsCascade)
				{
					CGPoint p = Window.CascadeTopLeftFromPoint(frameRect.Location);
					Window.SetFrameOrigin(p);
				}
			}

			// ツールバーの幅をセットしてファイル、回転の表示位置を変更する(1size→15 2size→12)
			frmToolStripTop.UpdateMode = m_update;
			frmToolStripTop.IconSize = CommonPreference.eCharIconSize;

			frmToolStripTop.Type = CtmToolStrip.TYPES.REVIEWTOP;
			UpdateCharIconFrames(CommonPreference.eCharIconSize);

			Console.WriteLine("★★★ ReviewWindowController.openPreference() ");
			NSScrollView scroll = pictureBoxController.View.EnclosingScrollView;
			if (scroll != null)
			{
				// Background gray level: the saved index picks a table entry, which is divided by
				// the table's last entry and used for red, green and blue alike, so the last index
				// gives exactly 1.
				int iVal = Manager.PreferenceManager.PreferenceManager.getSPhotoproXMLFileIntValue("Preference" + "/" + "ReviewBackground");
				byte b = PhotoPro.Common.Const.bBgColorTable[iVal];
				int lastIdx = PhotoPro.Common.Const.bBgColorTable.Length - 1;
				byte colorVal = PhotoPro.Common.Const.bBgColorTable[lastIdx];
				float val = ((float)b / (float)colorVal);
				NSColor bg = NSColor.FromDeviceRgba(val, val, val, 1.0f);
				scroll.BackgroundColor = bg;
			}

			// The loupe scale is stored as a whole factor and shown times 100; closePreference
			// divides by 100 with integer division, so a saved 2 shows 200 and returns as 2, while
			// a shown 150 would be saved as 1.
			frmToolStripTop.TextStepController(CtmToolStrip.ECommands.TEXTSTEPID_LOUPE).IntValue = RevWindowPreference.iLoupeScale * 100;
			pictureBoxController.LoupeSize = RevWindowPreference.eLoupeArea;

			// The ruler is toggled only when the saved mode is ON; an OFF mode leaves it as it is.
			if (RevWindowPreference.eRulerMode == ERulerMode.E_RULER_MODE_ON) ToggleDisplayRuler(this);

			#region ガイド機能
			// Guide settings are only copied into m_GuideCtlParam here; closePreference copies
			// them back from the same object.
			m_GuideCtlParam.bWarning = RevWindowPreference.bDispWarn;
			m_GuideCtlParam.iBlueLevel = RevWindowPreference.iShadow;
			m_GuideCtlParam.iRedLevel = RevWindowPreference.iHighLight;
			m_GuideCtlParam.eHistgramMode = RevWindowPreference.eHistCmbIdx;
			#endregion
		}
		/// <summary>
		/// Stores the new mode and pushes it to the toolbar before updateBtnRv refreshes the
		/// buttons, so the refresh sees the new mode.
		/// </summary>
		public void updateBtnStatus(DownloadManager.UPDATE_APP _mode)
		{
			m_update = _mode;
			frmToolStripTop.UpdateMode = m_update;
			frmToolStripTop.updateBtnRv();
		}

		/// <summary>
		/// Opens palettes by performing clicks on their toolbar buttons, so they go through the
		/// same handlers as a user click; m_bLoadedPreference is set afterwards whether or not any
		/// palette was opened.
		/// </summary>
		public void LoadShowHidePalettes()
		{
			// Palette表示する
			if (RevWindowPreference.bOpenAdjustPalette1)
			{
				//本体と同時にActiveにならないため、キーを先に渡す
				((NSControl)frmToolStripTop.Button(CtmToolStrip.ECommands.BUTTONID_ADJPAL)).PerformClick(this);
			}

			if (RevWindowPreference.bOpenDispGuidePalette)
			{
				((NSControl)frmToolStripTop.Button(CtmToolStrip.ECommands.BUTTONID_GUIDE)).PerformClick(this);
			}
			m_bLoadedPreference = true;
		}

		/// <summary>
		/// Writes the window, palette, loupe, ruler and guide state back to the preferences,
		/// mirroring openPreference, and saves the adjustment parameters for m_item, which is
		/// dereferenced here and so must be set.
		/// </summary>
		void closePreference()
		{
			CGRect rect = this.Window.Frame;
			// The frame is recorded only in the normal state, so a minimized or zoomed size never
			// replaces the restorable frame; the zoom state itself is saved separately in
			// bMaxSize.
			if (!Window.IsMiniaturized && !Window.IsZoomed)
			{
				RevWindowPreference.iWindowLeft = (int)rect.X;
				RevWindowPreference.iWindowTop = (int)rect.Y;
				RevWindowPreference.iWindowRight = (int)rect.Width;
				RevWindowPreference.iWindowBottom = (int)rect.Height;
			}
			RevWindowPreference.bMaxSize = Window.IsZoomed;

			// CAP and X3F files keep their filter mode in a separate preference slot from every
			// other file type.
			if (m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.E_CAP || m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.E_X3F)
			{
				AdjustPreference.eX3F_FilterMode = rvToolController.FilterMode;
			}
			else
			{
				AdjustPreference.eJT_FilterMode = rvToolController.FilterMode;
			}

			/* 自動暗部補正、露出補正、WB設定、ビット合成、フレア補正、ローパスフィルタのみ */
			BusinessLogic.saveAdjustParameters(m_AdjustParam, m_item, rvToolController.SelectedName);

			RevWindowPreference.bOpenAdjustPalette1 = m_bShowHideAdjust;
			RevWindowPreference.bOpenDispGuidePalette = m_bShowHideGuide;
			RevWindowPreference.bDockingAdjustPalette1 = m_AdjustPalette1Controller.IsDocking;
			// Dock sides are written only while a palette is docked, so an undocked palette keeps
			// the side it was last docked to.
			if (RevWindowPreference.bDockingAdjustPalette1)
			{
				RevWindowPreference.bDockingAdjustPalette1Pos = m_AdjustPalette1Controller.IsDockRight;
			}
			// Palette 2 docking is saved only when its panels are valid; otherwise the earlier
			// stored values stay unchanged.
			if (m_AdjustPalette2Controller.IsValidPanels())
			{
				RevWindowPreference.bDockingAdjustPalette2 = m_AdjustPalette2Controller.IsDocking;
				if (RevWindowPreference.bDockingAdjustPalette2)
				{
					RevWindowPreference.bDockingAdjustPalette2Pos = m_AdjustPalette2Controller.IsDockRight;
				}
			}
			RevWindowPreference.bDockingGuide = m_Guide.IsDocking;
			if (RevWindowPreference.bDockingGuide)
			{
				RevWindowPreference.bDockingGuidePos = m_Guide.IsDockRight;
			}

			RevWindowPreference.iLoupeScale = frmToolStripTop.TextStepController(CtmToolStrip.ECommands.TEXTSTEPID_LOUPE).IntValue / 100;
			RevWindowPreference.eLoupeArea = pictureBoxController.LoupeSize;
			RevWindowPreference.eRulerMode = IsDisplayRuler ? ERulerMode.E_RULER_MODE_ON : ERulerMode.E_RULER_MODE_OFF;
			RevWindowPreference.bDispWarn = IsDisplayWarning;
			RevWindowPreference.iShadow = m_GuideCtlParam.iBlueLevel;
			RevWindowPreference.iHighLight = m_GuideCtlParam.iRedLevel;
			RevWindowPreference.eHistCmbIdx = m_GuideCtlParam.eHistgramMode;

			//全RevWindowでのチェッカーの表示状態を記録する
			revParam.savePickerStatus(m_capability, pictureBoxController.PickerMode);

			// The guide's original and result images are disposed last, after every setting has
			// been read from m_GuideCtlParam.
			if (m_GuideCtlParam.resImage != null)
			{
				m_GuideCtlParam.resImage.Dispose();
				m_GuideCtlParam.resImage = null;
			}
			if (m_GuideCtlParam.orgImage != null)
			{
				m_GuideCtlParam.orgImage.Dispose();
				m_GuideCtlParam.orgImage = null;
			}
		}

		/// <summary>
		/// Acts only on palette groups whose show flag is on; docked palettes are left as they are,
		/// showing skips windows that are already visible, and hiding orders out every undocked
		/// one.
		/// </summary>
		public void ForceShowHidePalettes(bool bShow)
		{
			if (m_bShowHideAdjust)
			{
				if (bShow)
				{
					if (!m_AdjustPalette1Controller.IsDocking && !((NSWindow)m_AdjustPalette1Controller.Window).IsVisible)
					{
						m_AdjustPalette1Controller.Window_OrderFront(this);
					}
					if (!m_AdjustPalette2Controller.IsDocking && !((NSWindow)m_AdjustPalette2Controller.Window).IsVisible)
					{
						m_AdjustPalette2Controller.Window_OrderFront(this);
					}
				}
				else
				{
					if (!m_AdjustPalette1Controller.IsDocking)
					{
						m_AdjustPalette1Controller.Window_OrderOut(this);
					}
					if (!m_AdjustPalette2Controller.IsDocking)
					{
						m_AdjustPalette2Controller.Window_OrderOut(this);
					}
				}
			}

			if (m_bShowHideGuide)
			{
				if (bShow)
				{
					if (!m_Guide.IsDocking && !((NSWindow)m_Guide.Window).IsVisible)
					{
						m_Guide.Window_OrderFront(this);
					}
				}
				else
				{
					if (!m_Guide.IsDocking)
					{
						m_Guide.Window_OrderOut(this);
					}
				}
			}
		}

		#region Window
		/// <summary>
		/// Order matters: the picture controller and loupe must exist before openPreference, which
		/// reads the scroll view and loupe size, and the remaining handlers are attached after
		/// preferences are applied.
		/// </summary>
		public override void AwakeFromNib()
		{
			this.Window.Delegate = m_delegate;

			((CtmSplitEnclosingView)((NSView)splitR).Superview).IsDockRight = true;

			// The nib's pictureBox is a placeholder: a CtmPictureBoxController view takes its
			// frame with width 100 and becomes the scroll view's document view, and the
			// placeholder is then removed and disposed; when pictureBox is null none of this runs.
			if (this.pictureBox != null)
			{
				CGRect frame = this.pictureBox.Frame;
				frame.Width = 100;
				this.pictureBoxController = new CtmPictureBoxController();
				this.pictureBoxController.View.Frame = frame;

				this.pictureBox.Superview.AddSubview(pictureBoxController.View);
				this.pictureBox.EnclosingScrollView.DocumentView = pictureBoxController.View;
				pictureBoxController.InitScrollView();

				pictureBoxController.MagnificationChanged += new EventHandler(this.HandleMagnificationChanged);
				pictureBoxController.FrameChanged += new EventHandler(this.HandlePictureFrameChanged);
				pictureBoxController.View.PictClick += new PictClickEventHandler(this.HandlePictureClicked);
				pictureBoxController.View.PictDragged += new PictDragEventHandler(this.HandlePictureDragged);
				pictureBoxController.ViewMouseMoved += new PictMousedMovedEventHandler(this.HandlePictureMouseMoved);
				pictureBoxController.ViewMouseExited += new EventHandler(this.HandlePictureMouseExited);

				pictureBoxController.RulersVisible = false;

				this.pictureBox.RemoveFromSuperview();
				this.pictureBox.Dispose();
				this.pictureBox = null;
			}

			// For resource image
			AppDelegate ad = NSApplication.SharedApplication.Delegate as AppDelegate;
			m_imgBW = ad.GetResourceImage("ico_mono.png");
			m_imgMark = ad.GetResourceImage("ico_mark.png");
			m_imgLock = ad.GetResourceImage("ico_lock..png");
			m_imgNonBW = ad.GetResourceImage("ico_nonmono.png");
			m_imgNonMark = ad.GetResourceImage("ico_nonmark.png");
			m_imgNonLock = ad.GetResourceImage("ico_nonlock.png");

			// The loupe is a subview of the picture view and reuses its context menu, so
			// right-clicking the loupe offers the same commands.
			m_loupeView = new CtmLoupeImageView(pictureBoxController);
			this.pictureBoxController.View.AddSubview(m_loupeView);
			m_loupeView.Menu = pictureBoxController.View.HandleContextMenu();
            
			openPreference();

			// Initialize event handlers
			frmToolStripTop.ItemClicked += HandleToolbarItemClicked;
			rvToolController.FilterModeChanged += HandleFilterModeChanged;
			rvToolController.BtnClicked += HandleAdjustSaveClicked;
			rvToolController.LstChanged += HandleAdjustLstChanged;
			rvToolController.SectionChanged += HandleAdjustSectionChanged;
			dropDnListAspect.ChangeAspectRatio += ctmCmbAspectSetting1_ChangeAspectRatio;
			dropDnListAspect.PlusEqualAdjustParamChanged(AdjustPaletteParamChanged);
			dropDnListAspect.Id = EAdjustmentParameters.E_PLUS_EQUAL_ASPECT_CONTROL;

			m_funcCancelCallBack = this.cancelCallBack;   //20140521 CancelCallBack Bug Fix
			Window.HandleMoveForward += this.MoveForward;
			Window.HandleMoveBackward += this.MoveBackward;

			// Only resign-key notifications from this window reach OnWidowActiveLost, because the
			// window is passed as the sender object.
			NSNotificationCenter.DefaultCenter.AddObserver(this, new ObjCRuntime.Selector("OnWidowActiveLost:"), NSWindow.DidResignKeyNotification, this.Window);
		}

		/// <summary>
		/// When the window stops being key, the cursor is shown again and the mouse-exit handler
		/// runs with null arguments, so the same path as the pointer leaving the picture clears
		/// pointer-related state.
		/// </summary>
		[Action("OnWidowActiveLost:")]
		private void OnWidowActiveLost(NSNotification notification)
		{
			pictureBoxController.ShowHideCursor(true);

			HandlePictureMouseExited(null, null);
		}

		/// <summary>
		/// Releases the unmanged resources used by the ReviewWindowController and optionally releases the managed resources.
		/// ReviewWindowController内で使用しているアンマネージ リソースの解放及び、オプションでマネージ リソースを解放します。
		/// </summary>
		/// <param name="disposing">
		/// true to release both managed and unmanaged resources; false to release only unmanaged resources.
		/// マネージ リソースとアンマネージ リソースの両方を解放する場合は true。アンマネージ リソースのみを解放する場合は false。
		/// </param>
		/// <filterpriority>2</filterpriority>
		protected override void Dispose(bool disposing)
		{
			// Releases in a fixed order: the timer and loupe first, then the picture controller
			// after its handlers are removed, then images, then the guide state is saved before
			// m_GuideCtlParam is disposed, and the window only after its delegate is cleared.
			Console.WriteLine("ReviewWindowController.Dispose("+disposing+") "+ this.ToString());

			if (m_ResetProgresBarTimer != null)
			{
				m_ResetProgresBarTimer.Dispose();
				m_ResetProgresBarTimer = null;
			}
			if (m_loupeView !=null)
			{
				m_loupeView.RemoveFromSuperview();
				if(m_loupeView.Image !=null)
				{
					m_loupeView.Image.Dispose();
					m_loupeView.Image =null;
				}
				m_loupeView.Dispose();
				m_loupeView =null;
			}
			if (pictureBoxController != null)
			{
				pictureBoxController.MagnificationChanged     -= new EventHandler(this.HandleMagnificationChanged);

				pictureBoxController.FrameChanged             -= new EventHandler(this.HandlePictureFrameChanged);
				pictureBoxController.View.PictClick           -= new PictClickEventHandler(this.HandlePictureClicked);
				pictureBoxController.View.PictDragged         -= new PictDragEventHandler(this.HandlePictureDragged);
				pictureBoxController.ViewMouseMoved           -= new PictMousedMovedEventHandler(this.HandlePictureMouseMoved);
				pictureBoxController.ViewMouseExited          -= new EventHandler(this.HandlePictureMouseExited);

				pictureBoxController.View.RemoveFromSuperview();
				pictureBoxController.Dispose();
				pictureBoxController = null;
			}

			frmToolStripTop.ItemClicked -= HandleToolbarItemClicked;
			if (rvToolController != null)
			{
				rvToolController.FilterModeChanged -= HandleFilterModeChanged;
				rvToolController.BtnClicked -= HandleAdjustSaveClicked;
				rvToolController.LstChanged -= HandleAdjustLstChanged;
				rvToolController.SectionChanged -= HandleAdjustSectionChanged;
			}
			// The base image is released under Utility.m_CritSecBaseImage, so the release does not
			// overlap any other block holding the same lock.
			lock (Utility.m_CritSecBaseImage)
			{
				if (this.m_baseImage != null)
				{
					m_baseImage.Dispose();
					m_baseImage = null;
				}
			}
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

			// イベント解除。
			m_item.valueChanged -= item_valueChanged;
			Window.HandleMoveForward -= this.MoveForward;
			Window.HandleMoveBackward -= this.MoveBackward;

			// ガイドの状態を保存する
			m_GuideCtlParam.closeGuideInfoToPreference();
			m_GuideCtlParam.Dispose();
			m_GuideCtlParam = null;

			dropDnListAspect.ChangeAspectRatio -= ctmCmbAspectSetting1_ChangeAspectRatio;

			// The delegate is disposed and unset before the window is disposed, so the window no
			// longer refers to a disposed delegate.
			m_delegate.Dispose();
			this.m_delegate = null;
			this.Window.Delegate = null;
			this.Window.Dispose();

			// Designer outlets are released before base.Dispose, and a garbage collection is
			// requested only after everything else has been released.
			ReleaseDesignerOutlets();

			base.Dispose(disposing);

			LanveNorUtility.garbageCollect();
		}
		#endregion
	}
}
