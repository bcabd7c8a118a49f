/*
 * Handles the review window's redo, loupe and ruler toggles, DNG thumbnail generation, guide-panel
 * parameters, histogram-warning display and top-toolbar commands. Toolbar clicks enter
 * HandleToolbarItemClicked. It drops clicks meant for inactive windows, forwards steppers, and
 * dispatches each button's Tag either to a local action or to an AppDelegate selector through
 * CallAppDelegate. ValidateToolbarItem decides enablement through FuncMenuEnable. For the guide
 * panel, initGuideParam fills m_GuideCtlParam from preferences and the file, and setGuideParam,
 * reached through SetupGuideParam, binds it to m_Guide. The shared images BaseImage, ImageZoom,
 * ImageZoomW and resImage are read or swapped under Utility.m_CritSecBaseImage in most places.
 */
using UIKit;
using ImageIO;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using System;

using System.IO;
using LanveNor.Main.MainProcess;
using LanveNor.Ui.Common;
using CoreGraphics;
using System.Security;
using MapKit;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.FileIOManager;
using static LanveNor.Ui.Control.CtmToolStrip;
using static LanveNor.Ui.Forms.ReviewWindow;
using LanveNor.Ui.Control;
using Foundation;
using LanveNor.Manager.ImageProcessingManager.Lut;
using static LanveNor.Ui.Control.CtmPictureBox;
using static LanveNor.Ui.Guide.GuideCtlParam;
using LanveNor.Ui.Guide;
using CoreAnimation;
using AVFoundation;
using static LanveNor.Ui.Common.MacClipboard;
using UniformTypeIdentifiers;
using SkiaSharp;
using Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific;
using System.Linq;
using LanveNor.Common;
using LanveNor.Ui.View;
using LanveNor.Ui.Utilities;
using static LanveNor.Main.MainProcess.MainProcess;

using Microsoft.Maui.Controls.Shapes;
using LanveNor.Manager.CommonManager;
using System.Runtime.CompilerServices;
using static Common_MAUI.Action.Event;
using static Common_MAUI.Action.Action;
using static Common_MAUI.ListView.ListViewData;
using static Common_MAUI.Event;
using static LanveNor.Ui.Control.CtmButton;
using LanveNor.Ui.UiParts;
using Microsoft.Maui.Devices;

namespace LanveNor.Ui.Forms
{
	public partial class ReviewWindow : ContentPage, IWindowDelegate, IToolbarItemValidation
	{
		/// <summary>
		/// Re-applies the next adjustment step from MainProcess while keeping the current view. The
		/// developing designation, display ratio and both zoom rectangles are copied back from a
		/// snapshot, so a redo changes only the image settings. A new edit image is then requested.
		/// </summary>
		public void redoAdjust()
        {
            //スレッドの状態によってRedoボタン制御
            if (!this.isRedo()) return;
            // A clone is needed because redoAdjustment overwrites m_AdjustParam by ref. Without
            // it, the preset update and the view restore below would see the redone values instead
            // of the previous ones.
            ClassAdjustmentParameters clsPrevAdjPara = m_AdjustParam.clone();
			// MainProcessからもう一回アジャストメント設定を取得する
			m_MP.redoAdjustment(ManageNumber-1, ref m_AdjustParam);
			setPaletteParam(m_AdjustParam, m_capability, AdjustPaletteParamChanged);
			// The branch uses the process mode after the redo, so a redo that switches color and
			// mono updates the presets for the new mode.
			if (m_AdjustParam.eProcessMode == EProcessMode.E_PROCESSMODE_COLOR)
            {
				BusinessLogic.UpdateFiledPresentsColor(clsPrevAdjPara, false, ref m_AdjustParam, true);
            }
			else
            {
				BusinessLogic.UpdateFiledPresentsMono(clsPrevAdjPara, false, ref m_AdjustParam, true);
            }
			// These view fields are restored after the preset update, so neither redoAdjustment
			// nor the preset update can move the zoom or display area.
			m_AdjustParam.uiDevelopingDesignation = clsPrevAdjPara.uiDevelopingDesignation;
			m_AdjustParam.srDisplayRatio = clsPrevAdjPara.srDisplayRatio;
			m_AdjustParam.usZoomLeft = clsPrevAdjPara.usZoomLeft;
			m_AdjustParam.usZoomTop = clsPrevAdjPara.usZoomTop;
			m_AdjustParam.usZoomRight = clsPrevAdjPara.usZoomRight;
			m_AdjustParam.usZoomBottom = clsPrevAdjPara.usZoomBottom;
			m_AdjustParam.usZoomDisplayLeft = clsPrevAdjPara.usZoomDisplayLeft;
			m_AdjustParam.usZoomDisplayTop = clsPrevAdjPara.usZoomDisplayTop;
			m_AdjustParam.usZoomDisplayRight = clsPrevAdjPara.usZoomDisplayRight;
			m_AdjustParam.usZoomDisplayBottom = clsPrevAdjPara.usZoomDisplayBottom;
			// The histogram-update flag is recomputed from the redone parameters before the
			// edit-image request that will use it.
			m_bHistogramUpdate = this.isHistogramUpdate(m_AdjustParam);
			this.getEditImageRequest(E_RPEventID.E_RPEVENT_REVIEW_ADJUST);
        }

        public string GetReviewMenuTitleLock()
        {
			// The title depends on whether this window shows a duplicate image and on the item's
			// current lock state.
			return BusinessLogicMenu.GetReviewMenuTitleLock(duplicateImage == DuplicateImage.Duplicate, m_item.Lock);
        }

		public string GetReviewMenuTitleMark()
		{
			return BusinessLogicMenu.GetReviewMenuTitleMark(duplicateImage == DuplicateImage.Duplicate, m_item.Mark);
		}

		/// <summary>
		/// Flips the loupe on or off and saves the new mode to RevWindowPreference. It then syncs
		/// the loupe button, the loupe text stepper, the loupe image control and the guide
		/// navigation to the new mode. It returns without any change when FuncMenuEnable rejects
		/// the loupe for the current item, lock, capability, full-res mode or filter-warning
		/// status.
		/// </summary>
		public void ToggleDisplayLoupe(Object sender)
		{
			bool bLoupeLockActive = pictureBox.LoupeLockActive;
            if (!FuncMenuEnable.IsReviewBtnLoupeDisplay_SEPARATE(m_item, bLoupeLockActive, m_capability, m_bFullResMode, m_eRevWindowSts == E_RevWindowStatus.E_REVWINDOWSTATUS_FILTTERWARN)) return;
			ELoupeMode eLoupeMode = pictureBox.LoupeMode == ELoupeMode.E_LOUPE_MODE_ON ? ELoupeMode.E_LOUPE_MODE_OFF : ELoupeMode.E_LOUPE_MODE_ON;
			pictureBox.LoupeMode = eLoupeMode;
			RevWindowPreference.eLoupeMode = eLoupeMode;
			CtmButton button = frmToolStripTop.Button(ECommands.BUTTONID_LOUPE);
			button.State = eLoupeMode == ELoupeMode.E_LOUPE_MODE_ON;
			frmToolStripTop.TextStepController(ECommands.TEXTSTEPID_LOUPE).Enabled = button.State;
			frmToolStripTop.ImageLoupeController().Enabled(button.State);
			m_GuideCtlParam.bLoupeMode = eLoupeMode == ELoupeMode.E_LOUPE_MODE_ON;
			// Turning the loupe off also clears any loupe lock in the guide parameters, so the
			// guide never shows a lock without a loupe.
			if (!m_GuideCtlParam.bLoupeMode)
			{
				m_GuideCtlParam.bLoupeLockMode = false;
				m_GuideCtlParam.eLoupeLockStatus = E_LOUPELOCK_STATUS.E_LOUPELOCK_STATUS_NOMAL;
			}
			m_Guide.setGuideNaviUpdate(m_GuideCtlParam);
			frmToolStripTop.UpdateEnabled(this);
			// pt1 stays in screen coordinates for the frame test below, while pt is converted to
			// window coordinates for the cursor update.
			CGPoint screenPoint = MacOSUtilsMgr.GetMouseLocation();
			Microsoft.Maui.Graphics.Point pt1 = new Microsoft.Maui.Graphics.Point(screenPoint.X, screenPoint.Y);
			CGPoint windowPoint = MacOSUtilsMgr.ConvertPointFromScreen(_uiw, screenPoint);
			var pt = new Microsoft.Maui.Graphics.Point(windowPoint.X, windowPoint.Y);
			if (eLoupeMode == ELoupeMode.E_LOUPE_MODE_ON)
            {
				Microsoft.Maui.Graphics.Rect rect = this.Frame;
				rect.Height = this.pictureBox.Frame.Height;
				if (rect.Contains(pt1))
                {
                }
			}
			else
			{
				// Setting OriginXY to -1 marks that there is no loupe position.
				// HandleChangeHistWarningImage only rebuilds the loupe when both coordinates are
				// zero or more.
				m_mouseSts = MouseState.Stay;
				this.OriginXY.X = -1;
				this.OriginXY.Y = -1;
				this.DisposeLoupeImage();
			}
			pictureBox.UpdateShowHideCursor(pt);
		}

		public void LoupeSize(Foundation.NSObject sender)
		{
			// The sender must be a UICommand whose PropertyList is an NSNumber holding the integer
			// of an ELoupeSize. updateDispLoupeConTextChecked reads the same convention.
			ELoupeSize eLoupeSize = (ELoupeSize)(int)((sender as UICommand).PropertyList as NSNumber);
			pictureBox.LoupeSize = eLoupeSize;
		}

        public void ToggleDisplayRuler(NSObject sender)
        {
			pictureBox.RulersVisible = !pictureBox.RulersVisible;
			// eRulerMode mirrors the picture box's new visibility. HandlePictureFrameChanged is
			// then run as if the frame had changed.
			eRulerMode = pictureBox.RulersVisible == true ? ERulerMode.E_RULER_MODE_ON : ERulerMode.E_RULER_MODE_OFF;
			this.HandlePictureFrameChanged(this, null);
		}

		// DNG Privateデータがなければ作成
		private void SaveDNGFrameImageWhenNotExist(ImageFileInfo imageFileInfo, ClassAdjustmentParameters adjustParam, SKImage baseImage, E_RevWindowStatus revWindowStatus)
		{
			// DNG以外は抜ける
			if (imageFileInfo.FileType != EmFileType.EM_FILE_TYPE_DNG) return;
			// レビューウィンドウのステータスがOPENE以外
			if (revWindowStatus != E_RevWindowStatus.E_REVWINDOWSTATUS_OPENED) return;
			// colormode に応じたDNG Private情報があれば抜ける
			if (m_MP.isExistDNGPrivateDataImageByColorMode(imageFileInfo, adjustParam.eProcessMode)) return;
			// 表示用画像を生成してDNG Privateに反映
			this.SetThumbnailImage(imageFileInfo, adjustParam, baseImage);
		}

		/// <summary>
		/// Builds a reduced, rotated copy of the displayed image and hands it to MainProcess as the
		/// thumbnail, tagged color, mono or none. The color type stays EM_COLOR_TYPE_NONE when the
		/// file's tag mark value cannot be read. When it can be read, bit 0x02 set means color and
		/// clear means mono.
		/// </summary>
		private void SetThumbnailImage(ImageFileInfo imageFileInfo, ClassAdjustmentParameters adjustParam, SKImage baseImage)
		{
			uint uivalue = 0;
			EmColor eColorType = EmColor.EM_COLOR_TYPE_NONE;
			if (FileIOUtility.getFileTagMarkValue(imageFileInfo, ref uivalue))
			{
				if ((uivalue & 0x02u) != 0)
				{ // color
					eColorType = EmColor.EM_COLOR_TYPE_COLOR;
				}
				else
				{ // mono
					eColorType = EmColor.EM_COLOR_TYPE_MONO;
				}
			}

			// 1. リサイズ
			const int THUMBWIDTH = 1440;
			// The longer side is scaled to its bound and the other side keeps the aspect ratio.
			// For example, 6000x4000 gives a rate of 0.24 and 1440x960, and 4000x6000 gives a rate
			// of 0.16 and 640x960. A square image takes the height branch, so 3000x3000 becomes
			// 960x960.
			const int THUMBHEIGHT = 960;
			int nSaveWidth = THUMBWIDTH;
			int nSaveHeight = THUMBHEIGHT;
			float nDivRate = 1.0f;
			if (baseImage.Width > baseImage.Height)
			{
				nDivRate = (float)THUMBWIDTH / baseImage.Width;
				nSaveHeight = (int)Math.Round(baseImage.Height * nDivRate);
			}
			else
			{
				nDivRate = (float)THUMBHEIGHT / baseImage.Height;
				nSaveWidth = (int)Math.Round(baseImage.Width * nDivRate);
			}

			SKBitmap nsTempImage = SKBitmap.FromImage(baseImage);
			// If Resize returns null, the unresized bitmap is kept, so the thumbnail is still
			// produced at full size.
			nsTempImage = nsTempImage.Resize(new SKImageInfo(nSaveWidth, nSaveHeight), SKFilterQuality.Medium) ?? nsTempImage;
			var resizeImage = SKImage.FromBitmap(nsTempImage);

			// 2. 回転・反転盤
			switch (adjustParam.eRotate)
			{
				// Each mirrored rotation value falls into the same case as its plain rotation, and
				// only a RotateFlip with FlipNone is applied. A zero or unknown rotation leaves
				// the image as resized.
				case ERotate.ROTATE_DEGLEFT_90:			// (反時計回りに)90 度回転。
				case ERotate.ROTATE_DEGLEFT_90mirror:   // (反時計回りに)90 度回転。
					FileIOUtility.RotateFlip(ref resizeImage, FileIOUtility.RotateFlipType.Rotate90FlipNone);
					SKBitmap sk = SKBitmap.FromImage(resizeImage);
					break;
				case ERotate.ROTATE_DEGLEFT_180:		// (反時計回りに)180 度回転。
				case ERotate.ROTATE_DEGLEFT_180mirror:	// (反時計回りに)180 度回転。
					FileIOUtility.RotateFlip(ref resizeImage, FileIOUtility.RotateFlipType.Rotate180FlipNone);
					sk = SKBitmap.FromImage(resizeImage);
					break;
				case ERotate.ROTATE_DEGLEFT_270:		// (反時計回りに)270 度回転。
				case ERotate.ROTATE_DEGLEFT_270mirror:	// (反時計回りに)270 度回転。
					FileIOUtility.RotateFlip(ref resizeImage, FileIOUtility.RotateFlipType.Rotate270FlipNone);
					sk = SKBitmap.FromImage(resizeImage);
					break;
				case ERotate.ROTATE_DEGLEFT_NONE:		// なし
				case ERotate.ROTATE_DEGLEFT_zerommirror:// なし
				default:
					break;
			}

			// SaveJpgTiff is cleared on the caller's ImageFileInfo itself before it is passed on.
			// The change stays on that object after this call.
			imageFileInfo.SaveJpgTiff = false;
			m_MP.setThumbnailImage(imageFileInfo, eColorType, resizeImage);
		}

		/// <summary>
		/// Checks the loupe-size menu item when its NSNumber value equals the picture box's current
		/// LoupeSize and unchecks it otherwise. For example, current MID with item LARGE gives Off.
		/// Values outside the three sizes leave the state unchanged. Any exception, such as a
		/// PropertyList that is not an NSNumber, is logged and swallowed.
		/// </summary>
		public void updateDispLoupeConTextChecked(ref UICommand menuItem)
		{
			try
			{
				NSNumber sizeNo = (menuItem.PropertyList as NSNumber);
				ELoupeSize eLoupeSize = this.pictureBox.LoupeSize;
				ELoupeSize value = (ELoupeSize)(int)sizeNo;
				switch (eLoupeSize)
				{
					// ルーペ画像サイズ：小
					case ELoupeSize.E_LOUPE_SIZE_SMALL:
						switch (value)
						{
							case ELoupeSize.E_LOUPE_SIZE_SMALL:
								menuItem.State = UIMenuElementState.On;
								break;
							case ELoupeSize.E_LOUPE_SIZE_MID:
							case ELoupeSize.E_LOUPE_SIZE_LARGE:
								menuItem.State = UIMenuElementState.Off;
								break;
						}
						break;
					// ルーペ画像サイズ：中
					case ELoupeSize.E_LOUPE_SIZE_MID:
						switch (value)
						{
							case ELoupeSize.E_LOUPE_SIZE_MID:
								menuItem.State = UIMenuElementState.On;
								break;
							case ELoupeSize.E_LOUPE_SIZE_SMALL:
							case ELoupeSize.E_LOUPE_SIZE_LARGE:
								menuItem.State = UIMenuElementState.Off;
								break;
						}
						break;
					// ルーペ画像サイズ：大
					case ELoupeSize.E_LOUPE_SIZE_LARGE:
						switch (value)
						{
							case ELoupeSize.E_LOUPE_SIZE_SMALL:
							case ELoupeSize.E_LOUPE_SIZE_MID:
								menuItem.State = UIMenuElementState.Off;
								break;
							case ELoupeSize.E_LOUPE_SIZE_LARGE:
								menuItem.State = UIMenuElementState.On;
								break;
						}
						break;
				}
			}
			catch (Exception e)
			{
				LanveNorUtility.InitLog("# menuItem = " + menuItem, true);
				LanveNorUtility.InitLog("# ex.Message = " + e.Message, true);
			}
		}

		// GuideDialogの設定
		private void initGuideParam()
		{
			// Loads the saved guide settings first; the file-specific fields below then override
			// them.
			m_GuideCtlParam.openGuideInfoFromPreference();
			// && binds tighter than ?:, so color preview is off only for a mono item whose file is
			// DNG, ARW, private DNG, or MRW with version at least 0x30000. For example, a mono DNG
			// gives false, while a mono MRW with version 0x20000 or a color DNG gives true.
			m_GuideCtlParam.bColorPrev = (m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.EM_FILE_TYPE_MRW && 0x30000u <= m_item.imageFileInfoItem.imageFileInfo.version
										|| m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.EM_FILE_TYPE_DNG
										|| m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.EM_FILE_TYPE_ARW
										|| m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.EM_FILE_TYPE_PRIVATE_DNG
										)
										&& m_item.Mono ? false : true;
			m_GuideCtlParam.FileInfo = m_item.imageFileInfoItem.imageFileInfo;
			m_GuideCtlParam.clsAdjustParam = this.m_AdjustParam;
			// Both navigation images are cleared before initNaviImage rebuilds them for the
			// current file.
			m_GuideCtlParam.imageNaviColor = null;
			m_GuideCtlParam.imageNaviMono = null;
			m_GuideCtlParam.initNaviImage(this.Item.imageFileInfoItem.imageFileInfo);
			// Arms a one-shot flag: the next setGuideParam passes it to m_Guide so the guide frame
			// is first drawn from stored values.
			bRevInitRcDisp = true;
		}

		// GuideDialogの設定
		private void setGuideParam()
		{
			// Binds the guide to this window's picture box and pushes the current display
			// rectangle to it before the parameters are handed over.
			m_Guide.PictureBoxController = pictureBox;
			pictureBox.DispatchDispRectUpdated(true);
			// The original image is given to the guide only in the filter-warning state; otherwise
			// it is cleared. Both writes happen under the base-image lock.
			if (m_eRevWindowSts == E_RevWindowStatus.E_REVWINDOWSTATUS_FILTTERWARN)
            {
				lock(Utility.m_CritSecBaseImage)
				{
					m_GuideCtlParam.orgImage = BaseImage;
				}
            }
            else
            {
				lock(Utility.m_CritSecBaseImage)
				{
					m_GuideCtlParam.orgImage = null;
				}
            }
			m_GuideCtlParam.FileInfo = m_item.imageFileInfoItem.imageFileInfo;
			if (BaseImage != null)
			{
				// 初回時のみガイド枠をDNGプライベートデータから取得した値で表示する
				if (bRevInitRcDisp)
				{
					// The flag is passed on and cleared at once, so only the first setup after
					// initGuideParam asks for the initial frame.
					m_Guide.bInitRcDisp = bRevInitRcDisp;
					bRevInitRcDisp = false;
				}
				// The base-image size is set only when an image exists; with no image the guide
				// keeps its earlier size.
				m_GuideCtlParam.setSizeBaseImage(Rect.Zero, new Size(this.BaseImage.Width, this.BaseImage.Height));
			}

			// Assigned after all fields are set, so m_Guide receives the completed parameters.
			m_Guide.GuideParam = m_GuideCtlParam;
		}

		private void resetGuideParam()
		{
			// Detaches the picture box from the guide; setGuideParam binds it again.
			m_Guide.PictureBoxController = null;
		}

		/// <summary>
		/// Chooses which images the picture box shows according to the histogram-warning setting
		/// and whether a zoom image exists. In warning mode, FuncHistogram builds ImageZoomW from
		/// ImageZoom using the blue and red levels and histogram mode. Outside warning mode, a
		/// stale ImageZoomW is disposed. Without a zoom image, the warning result resImage or else
		/// BaseImage is shown. The loupe is rebuilt afterwards if it is active.
		/// </summary>
		public void HandleChangeHistWarningImage(Object sender, EventArgs e)
		{
			if (this.pictureBox != null)
            {
				UIImage resizeImage = null;
				if (ImageZoom != null)
				{
					// The repeated null check of ImageZoom always holds here, so only bWarning
					// decides this branch.
					if (m_GuideCtlParam.bWarning && ImageZoom != null)
					{
						FuncHistogram filterHistogram = new FuncHistogram();
						lock (Utility.m_CritSecBaseImage)
						{
							filterHistogram.viewWarningFormFile(ImageZoom, m_GuideCtlParam.iBlueLevel, m_GuideCtlParam.iRedLevel, (int)m_GuideCtlParam.eHistgramMode, ref ImageZoomW);
							if (ImageZoomW != null)
							{
								// The zoom view is updated only when the warning image was
								// produced; otherwise it keeps its earlier image.
								pictureBox.zoomImage = ImageZoomW.ToNSImage(m_item.imageFileInfoItem.imageFileInfo);
							}
							resizeImage = BaseImage.ToNSImage(m_item.imageFileInfoItem.imageFileInfo);
						}
					}
					else
					{
						if (ImageZoomW != null)
						{
							ImageZoomW.Dispose();
							ImageZoomW = null;
						}
						pictureBox.zoomImage = ImageZoom.ToNSImage(m_item.imageFileInfoItem.imageFileInfo);
						resizeImage = BaseImage.ToNSImage(m_item.imageFileInfoItem.imageFileInfo);
					}
				}
                else
				{
					if (m_GuideCtlParam.bWarning && m_GuideCtlParam.resImage != null)
					{
						lock (Utility.m_CritSecBaseImage)
						{
							resizeImage = m_GuideCtlParam.resImage.ToNSImage(m_item.imageFileInfoItem.imageFileInfo);
						}
					}
					else
					{
						lock (Utility.m_CritSecBaseImage)
						{
							resizeImage = BaseImage.ToNSImage(m_item.imageFileInfoItem.imageFileInfo);
						}
					}
				}
				// 表示Viewに反映する
				if (resizeImage != null)
				{
					// The picture box is updated only when a conversion produced an image, so a
					// null result leaves the previous image on screen.
					pictureBox.Image = resizeImage;
					resizeImage = null;
				}
				// The loupe is redrawn only while loupe mode is on, the mouse is resting, and a
				// loupe origin is recorded (not the -1 marker).
				if (m_GuideCtlParam.bLoupeMode && this.OriginXY.X >= 0 && this.OriginXY.Y >= 0 && m_mouseSts == MouseState.Stay)
				{
					createLoupeImage(false);
				}
				LanveNorUtility.garbageCollect();
			}
		}

		public void SetupGuideParam()
		{
			// pictureBoxを再生時に、initPicer -> setupGuide の流れで、初期起動時はガイド枠を表示して欲しい
			this.setGuideParam();
		}

		/// <summary>
		/// Dispatches a toolbar click. Clicks are ignored unless this window's ManageNumber matches
		/// the active review window, and text steppers are forwarded to HandleStepValueChanged. A
		/// sender that is not a CtmButton keeps ID_NONE and does nothing.
		/// </summary>
		public void HandleToolbarItemClicked(Object sender, EventArgs e)
		{
			if (ManageNumber != (UIApplication.SharedApplication.Delegate as AppDelegate).GetActiveReveiwWindow().ManageNumber)
			{
				return;
			}
			if (sender is CtmTextStepper)
            {
				this.HandleStepValueChanged(sender, e);
				return;
            }

			CtmButton button = sender as CtmButton;
			ECommands id = ECommands.ID_NONE;
            if (button != null)
            {
				id = (ECommands)button.Tag;
            }

			switch (id)
			{
				case ECommands.BUTTONID_SAVE: // Save(Overwrite)
					var selectorSaveDocumentName = "reviewSaveDocument:";
					var selectorSaveDocument = new ObjCRuntime.Selector(selectorSaveDocumentName);
					// The save selector is performed on m_nsobj only if it responds to it, with
					// this page's platform view as the argument. Otherwise the click is silently
					// ignored.
					if (m_nsobj.RespondsToSelector(selectorSaveDocument))
					{
						//-----------------------------------------------
						// Call the reviewSaveDocument method.
						//-----------------------------------------------
						var obj = this.Handler?.PlatformView as NSObject;
						m_nsobj.PerformSelector(selectorSaveDocument, obj, 0);
					}
					break;
				case ECommands.BUTTONID_PRINT: // Print
					this.CallAppDelegate("ShowPrintDialogFromReview:");
					break;
				case ECommands.BUTTONID_FITIN: // FitIn
					this.actionFitIn();
					break;
				case ECommands.BUTTONID_1_1: // 1:1
					this.actionSameSize();
					break;
				case ECommands.BUTTONID_LOUPE: // Loupe
					this.ToggleDisplayLoupe(button);
					break;
				case ECommands.BUTTONID_ROTATE_R: // Rotate R
					this.CallAppDelegate("reviewRotateR:");
					break;
				case ECommands.BUTTONID_ROTATE_L: // Rotate L
					this.CallAppDelegate("reviewRotateL:");
					break;
				case ECommands.BUTTONID_MARK: // Mark
					this.CallAppDelegate("reviewMark:");
					break;
				case ECommands.BUTTONID_LOCK: // Lock
					this.CallAppDelegate("reviewLockFiles:");
					break;
				case ECommands.BUTTONID_DELETE: // Delete
					this.CallAppDelegate("reviewDelete:");
					break;
				case ECommands.BUTTONID_INFO: // Info
					this.CallAppDelegate("reviewShowInfoPanel:");
					break;
				case ECommands.BUTTONID_FULLRES: // FullRes
					this.actionFullRes();
					break;
				case ECommands.BUTTONID_GUIDE: // Guide
					this.ToggleShowHideGuidePanel(button);
					break;
				case ECommands.BUTTONID_ADJPAL: // Adjust
					this.ToggleShowHideAdjustPanel(button);
					break;
				case ECommands.BUTTONID_UPDATE: // Update
					this.CallAppDelegate("showUpdate:");
					break;
				// Slideshow and Mono buttons have no action here, and neither do unknown ids.
				case ECommands.BUTTONID_SLIDESHOW: // Slide
				case ECommands.BUTTONID_MONOCHROME: // Mono
				default: break;
			}
		}

        /// <summary>
        /// Returns whether a toolbar item is enabled. Every item is disabled while the loupe lock
        /// is active. Otherwise each listed id asks FuncMenuEnable, and any id not listed,
        /// including Slideshow and Mono, stays enabled.
        /// </summary>
        public bool ValidateToolbarItem(ECommands identifier)
        {
			if (pictureBox.LoupeLockActive) return false;

			bool bRes = true;
			switch (identifier)
			{
				case ECommands.BUTTONID_SAVE: // Save(Overwrite)
					bRes = FuncMenuEnable.IsReviewFileSaveDocument_SEPARATE(m_item, false);
					break;
				case ECommands.BUTTONID_ROTATE_L: // Rotate L
				case ECommands.BUTTONID_ROTATE_R: // Rotate R
					bRes = FuncMenuEnable.IsReviewEditRotateRorL_SEPARATE(m_item, false, duplicateImage == DuplicateImage.Duplicate);
					break;
				case ECommands.BUTTONID_DELETE: // Delete
					bRes = FuncMenuEnable.IsReviewEditDelete_SEPARATE(m_item, false, duplicateImage == DuplicateImage.Duplicate);
					break;
				case ECommands.BUTTONID_LOCK: // Lock
					bRes = FuncMenuEnable.IsReviewEditLock_SEPARATE(m_item, false, duplicateImage == DuplicateImage.Duplicate);
					break;
				case ECommands.BUTTONID_MARK: // Mark
					bRes = FuncMenuEnable.IsReviewEditMark_SEPARATE(m_item, false, duplicateImage == DuplicateImage.Duplicate);
					break;
				case ECommands.BUTTONID_INFO: // Info
					bRes = FuncMenuEnable.IsReviewFilePhotoInfo_SEPARATE(m_item, false, duplicateImage == DuplicateImage.Duplicate);
					break;
				case ECommands.BUTTONID_PRINT: // Print
					bRes = FuncMenuEnable.IsReviewFilePrint_SEPARATE(m_item, false);
					break;
				case ECommands.TEXTSTEPID_FILE_IDX: // PageChange
					bRes = FuncMenuEnable.IsReviewViewPageChange_SEPARATE(m_item, false, duplicateImage == DuplicateImage.Duplicate);
					break;
				case ECommands.BUTTONID_1_1: // 1:1
				case ECommands.BUTTONID_FITIN: // FitIn
				case ECommands.TEXTSTEPID_FITIN: // FitIn
					bRes = FuncMenuEnable.IsReviewContextReviewFitIn_SEPARATE(m_item, false, m_capability, m_bFullResMode, m_eRevWindowSts == E_RevWindowStatus.E_REVWINDOWSTATUS_FILTTERWARN);
					break;
				case ECommands.BUTTONID_ADJPAL: // Adjust palette
					bRes = FuncMenuEnable.IsReviewAdjustPalette_SEPARATE(m_item, false);
					break;
				case ECommands.BUTTONID_GUIDE: // Guide
					bRes = FuncMenuEnable.IsReviewAdjustGuide_SEPARATE(m_item, false);
					break;
				case ECommands.BUTTONID_LOUPE: // Loupe
					// The lock argument is false here, which matches the early return above: past
					// that point the loupe lock is known to be inactive.
					bRes = FuncMenuEnable.IsReviewBtnLoupeDisplay_SEPARATE(m_item, false, m_capability, m_bFullResMode, m_eRevWindowSts == E_RevWindowStatus.E_REVWINDOWSTATUS_FILTTERWARN);
					break;
				case ECommands.TEXTSTEPID_LOUPE: // Loupe
					bRes = FuncMenuEnable.IsReviewBtnTextStepLoupe_SEPARATE(m_item, false, IsDisplayLoupe, m_eRevWindowSts == E_RevWindowStatus.E_REVWINDOWSTATUS_FILTTERWARN);
					break;
				case ECommands.BUTTONID_FULLRES: // FullRes
					bRes = FuncMenuEnable.IsReviewBtnFullRes_SEPARATE(m_item, false, m_capability, m_eRevWindowSts == E_RevWindowStatus.E_REVWINDOWSTATUS_FILTTERWARN);
					break;
				case ECommands.BUTTONID_SLIDESHOW: // Slide
				case ECommands.BUTTONID_MONOCHROME: // Mono
					break;
			}
			return bRes;
        }

		public CtmRvToolCtrl rvToolController
        {
			get
            {
				// Exposes the RvToolController of the top toolbar.
				return this.frmToolStripTop.RvToolController();
            }
        }

		// Call the AppDelegate's named method.
		private void CallAppDelegate(string selector)
        {
			// Call main menu item handler
			var app = UIApplication.SharedApplication.Delegate as AppDelegate;
			// Builds an Objective-C selector from the given name and performs it on the
			// AppDelegate only if the delegate responds to it, passing the page's platform view as
			// the argument. An unknown selector does nothing.
			var selectorReviewDeleteName = selector;
			var selectorReviewDelete = new ObjCRuntime.Selector(selectorReviewDeleteName);
			if (app.RespondsToSelector(selectorReviewDelete))
			{
				//-----------------------------------------------
				// Call the named method.
				//-----------------------------------------------
				var obj = this.Handler?.PlatformView as NSObject;
				app.PerformSelector(selectorReviewDelete, obj, 0);
			}
		}
    }
}
