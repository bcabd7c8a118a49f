/*
 * Partial ReviewWindow code for the iOS build that lays out docked palettes around the picture
 * box, handles window close events, rotates the shown image, toggles mark and lock flags in the
 * file header, prompts about save settings, and undoes adjustments. Palette drops and removals go
 * through PaletteAdd or PaletteRemove and then updateDockingPalette, while PalettesRestoreInit
 * sizes the left and right split views from preferences or live palette state. The rotate entry
 * points call lotateFileFunc, which rewrites an orientation tag, stores it through
 * m_MP.setImageHeaderInfo, refreshes images in updateRotate and asks for a new edit image. State
 * is shared through m_item, m_AdjustParam and m_MP, and ManageNumber minus one selects this
 * window's record in m_MP.reviewWindowInfoManagement.
 */
using System;
using System.Collections.Generic;
using LanveNor.Common;
using LanveNor.Main;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.View;
using Color = Microsoft.Maui.Graphics.Color;
using Colors = Microsoft.Maui.Graphics.Colors;
using RectangleF = System.Drawing.RectangleF;
using SKColor = SkiaSharp.SKColor;
using SKColors = SkiaSharp.SKColors;
using SKMatrix = SkiaSharp.SKMatrix;
using SKPath = SkiaSharp.SKPath;
using SKPaint = SkiaSharp.SKPaint;
using SKPoint = SkiaSharp.SKPoint;
using SKRect = SkiaSharp.SKRect;
using SKRectI = SkiaSharp.SKRectI;
using SKSize = SkiaSharp.SKSize;
using SKSizeI = SkiaSharp.SKSizeI;
using SKBlendMode = SkiaSharp.SKBlendMode;
using SKCanvas = SkiaSharp.SKCanvas;
using SKFont = SkiaSharp.SKFont;
using SKFontManager = SkiaSharp.SKFontManager;
using SKImage = SkiaSharp.SKImage;
using SKStrokeCap = SkiaSharp.SKStrokeCap;
using SKStrokeJoin = SkiaSharp.SKStrokeJoin;
using SKMaskFilter = SkiaSharp.SKMaskFilter;
using SKPaintStyle = SkiaSharp.SKPaintStyle;
using SKPathDirection = SkiaSharp.SKPathDirection;

using UIKit;

namespace LanveNor.Ui.Forms {
	public partial class ReviewWindow : ContentPage, IWindowDelegate, IToolbarItemValidation {	/*NSWindowDelegate*/
		/// <summary>
		/// Docks a palette that is being restored; when bDocking is false nothing happens, so a
		/// floating palette keeps its own window. bRight picks splitR, otherwise splitL.
		/// </summary>
		public void PaletteRestore(CtmPaletteDialog from, bool bDocking, bool bRight) {
			Console.WriteLine("★★ PaletteRestore() in --- target=" + from);
				if (bDocking) {
					HandlePaletteRestore(new PaletteRestoreTarget(bRight ? splitR : splitL, from), null);
				}
		}

		/// <summary>
		/// The sender argument is not read; the palette is added to the target split view first so
		/// that updateDockingPalette lays out a view that already contains it.
		/// </summary>
		private void HandlePaletteRestore(PaletteRestoreTarget target, Foundation.NSObject sender) {
			PaletteAdd(target.splitView, target.restoreTarget);
			updateDockingPalette(true, false);
		}

		/// <summary>
		/// Works out which sides have a docked palette and sets the layout bounds of both split
		/// containers and the picture box. Saved preferences are the defaults, and live state
		/// overrides them once it exists.
		/// </summary>
		private void PalettesRestoreInit() {
			bool bOpenAdjustPalette1 = RevWindowPreference.bOpenAdjustPalette1;
			bool bOpenDispGuidePalette = RevWindowPreference.bOpenDispGuidePalette;
			bool bDockingAdjustPalette1 = RevWindowPreference.bDockingAdjustPalette1;
			bool bDockingAdjustPalette1Pos = RevWindowPreference.bDockingAdjustPalette1Pos;
			bool bDockingAdjustPalette2 = RevWindowPreference.bDockingAdjustPalette2;
			bool bDockingAdjustPalette2Pos = RevWindowPreference.bDockingAdjustPalette2Pos;
			bool bDockingGuide = RevWindowPreference.bDockingGuide;
			bool bDockingGuidePos = RevWindowPreference.bDockingGuidePos;

			// After preferences are loaded, the current show/hide flags win over the stored open
			// flags for the first adjust palette and the guide palette.
			if (bLoadedPreference) {
				bOpenAdjustPalette1 = m_bShowHideAdjust;
				bOpenDispGuidePalette = m_bShowHideGuide;
			}
			// ShowWindowCalled means the controller has been shown, so its current docking side is
			// used instead of the stored one; the same rule follows for the second adjust palette
			// and the guide.
			if (m_AdjustPalette1Controller.ShowWindowCalled) {
				bDockingAdjustPalette1 = m_AdjustPalette1Controller.IsDocking;
				bDockingAdjustPalette1Pos = m_AdjustPalette1Controller.IsDockRight;
			}
			if (m_AdjustPalette2Controller.ShowWindowCalled) {
				bDockingAdjustPalette2 = m_AdjustPalette2Controller.IsDocking;
				bDockingAdjustPalette2Pos = m_AdjustPalette2Controller.IsDockRight;
			}
			if (m_Guide.ShowWindowCalled) {
				bDockingGuide = m_Guide.IsDocking;
				bDockingGuidePos = m_Guide.IsDockRight;
			}

			bool bDockingLeft = false;
			bool bDockingRight = false;
			if (bOpenAdjustPalette1 && bDockingAdjustPalette1) {
				if (bDockingAdjustPalette1Pos) {
					bDockingRight = true;
				} else {
					bDockingLeft = true;
				}
			}
			
			// The second adjust palette counts only while the first one is open and only for X3F,
			// X3I or DNG process 6 items; for other items its docking setting is ignored.
			if (bOpenAdjustPalette1 && bDockingAdjustPalette2) {
				if (BusinessLogic.isX3F(m_item) || BusinessLogic.isX3I(m_item) || BusinessLogic.isDNGProcess6(m_item, true)) {
					if (bDockingAdjustPalette2Pos) {
						bDockingRight = true;
					} else {
						bDockingLeft = true;
					}
				}
			}
			
			if (bOpenDispGuidePalette && bDockingGuide) {
				if (bDockingGuidePos) {
					bDockingRight = true;
				} else {
					bDockingLeft = true;
				}
			}

			// Keeps the picture box's vertical bounds but spans the full page width; if Width is
			// not yet positive, the picture box's own width is kept.
			Rect arrayFrame = AbsLayout.GetLayoutBounds(pictureBox);
			arrayFrame.X = 0;
			if (Width > 0) {
				arrayFrame.Width = Width;
			}

			// Each docked side gets a fixed 258-wide column and an undocked side gets zero width,
			// so both split containers always receive bounds.
			float fPaletteWidth = (float)258;

			Rect rectL = arrayFrame;
			rectL.Width = bDockingLeft ? fPaletteWidth : 0;
			((splitL.Parent as CtmSplitEnclosingView).rFrame) = (rectL);
			AbsLayout.SetLayoutBounds(splitL.Parent as CtmSplitEnclosingView, rectL);
			
			Rect rectR = arrayFrame;
			rectR.Width = bDockingRight ? fPaletteWidth : 0;
			// The right column is placed flush with the right edge: with a width of 1000 and a
			// right dock, rectR.X is 742; with no right dock its X is 1000 and width 0.
			rectR.X = arrayFrame.Width - rectR.Width;
			((splitR.Parent as CtmSplitEnclosingView).rFrame) = (rectR);
			AbsLayout.SetLayoutBounds(splitR.Parent as CtmSplitEnclosingView, rectR);
			
			// The picture box fills what the columns leave: width 1000 with both sides docked
			// gives X 258 and width 484; with only the left docked, X 258 and width 742.
			Rect rPictureBox = arrayFrame;
			rPictureBox.X = bDockingLeft ? fPaletteWidth : 0;
			rPictureBox.Width = arrayFrame.Width;
			if (bDockingLeft) {
				rPictureBox.Width -= fPaletteWidth;
			}
			if (bDockingRight) {
				rPictureBox.Width -= fPaletteWidth;
			}
			AbsLayout.SetLayoutBounds(pictureBox, rPictureBox);
		}

		/// <summary>
		/// Runs only in the NORMAL status (CANCEL and every other status return early), records
		/// this window as the last active one, and sends the first edit request only if it has not
		/// been sent yet.
		/// </summary>
		public void RetryRequestProcess() {
			if (m_eRevWindowSts == E_RevWindowStatus.E_REVWIN_STATUS_CANCEL) {
				return;
			}
			if (m_eRevWindowSts != E_RevWindowStatus.E_REVWIN_STATUS_NORMAL) {
				return;
			}
			
			m_MP.reviewWindowInfoManagement.lastActiveWindowNo = ManageNumber;
			if (!m_FirstRequestDone) {
				getEditImageRequestFirst(rvToolController.FilterMode);
			}
		}

		/// <summary>
		/// Sets eLastFilterMode to ALL on each ColorModePanel, TotalAdjustPanel, WhiteBalancePanel,
		/// ColorAdjustPanel and ToneCurvePanel in the first adjust palette; panels of any other
		/// type are left unchanged.
		/// </summary>
		private void resetLastFilterModeToPanel() {
			EmFilterMode eFilterMode = EmFilterMode.EmFilterMode_ALL;
			foreach (var p in m_AdjustPalette1Controller.PanelControllers) {
				if (p is ColorModePanel) {
					(p as ColorModePanel).eLastFilterMode = eFilterMode;
				}

				if (p is TotalAdjustPanel ) {
					(p as TotalAdjustPanel).eLastFilterMode = eFilterMode;
				}

				if (p is WhiteBalancePanel ) {
					(p as WhiteBalancePanel).eLastFilterMode = eFilterMode;
				}

				if (p is ColorAdjustPanel) {
					(p as ColorAdjustPanel).eLastFilterMode = eFilterMode;
				}

				if (p is ToneCurvePanel) {
					(p as ToneCurvePanel).eLastFilterMode = eFilterMode;
				}
			}
		}

		/// <summary>
		/// Copies the tool controller's current filter mode into eFilterMode of the same five panel
		/// types, leaving eLastFilterMode as it was.
		/// </summary>
		private void setFilterModeToPanel() {
			EmFilterMode eFilterMode = rvToolController.FilterMode;
			foreach (var p in m_AdjustPalette1Controller.PanelControllers) {
				if (p is ColorModePanel) {
					(p as ColorModePanel).eFilterMode = eFilterMode;
				}

				if (p is TotalAdjustPanel) {
					(p as TotalAdjustPanel).eFilterMode = eFilterMode;
				}

				if (p is WhiteBalancePanel) {
					(p as WhiteBalancePanel).eFilterMode = eFilterMode;
				}

				if (p is ColorAdjustPanel) {
					(p as ColorAdjustPanel).eFilterMode = eFilterMode;
				}

				if (p is ToneCurvePanel) {
					(p as ToneCurvePanel).eFilterMode = eFilterMode;
				}
			}
		}

		public void WindowDidResignKey() {
		}

		/// <summary>
		/// Reads m_bClosingWindow, which WindowShouldClose sets and nothing here clears.
		/// </summary>
		public bool IsClosing { get { return m_bClosingWindow; } }
		/// <summary>
		/// Decides whether the window may close. It refuses only in the one case checked below;
		/// otherwise it marks the window as closing, saves pending data, may ask about save
		/// settings, and hands the close to the app delegate.
		/// </summary>
		public bool WindowShouldClose(Foundation.NSObject sender) {
			UIWindow senderWindow = sender as UIWindow;
			LanveNorUtility.Log("Start");
			bool foundWindow = senderWindow == Window?.Handler?.PlatformView;
			// The close is refused only when the sender is this page's own platform window,
			// m_MP.checkFuncImage() is true, this window is the last active one, and the request
			// process call returns RTN_NORMAL; all four must hold.
			if (foundWindow && m_MP.checkFuncImage() && m_MP.reviewWindowInfoManagement.lastActiveWindowNo == ManageNumber && EReturnStatus.RTN_NORMAL == m_MP.getRequestProcessExecute((E_RPEventID)(11), null)) {
				LanveNorUtility.Log("Cancel Return");
				return false;
			}

			LanveNorUtility.Log("Closing run");
			// The flag is set once and kept, so IsClosing reports true for the rest of the
			// window's life even if this method runs again.
			if (!m_bClosingWindow) {
				m_bClosingWindow = true;
			}

			// Runs before the save prompt, using the current adjustment parameters, base image and
			// window status.
			SaveDNGFrameImageWhenNotExist(m_item.imageFileInfoItem.imageFileInfo, m_AdjustParam, m_baseImage, m_eRevWindowSts);
			// The prompt appears only for modified, non-error, non-deleted windows, and
			// m_bSavingInCloseOperation makes sure a repeated close request does not open it a
			// second time.
			if (rvToolController.IsModified && !m_reviewWindowErrorClose && m_eDeleted == 0 && !m_bSavingInCloseOperation) {
				m_bSavingInCloseOperation = true;
				ConfirmNotSaveFunc();
			}

			var appDelegate = UIKit.UIApplication.SharedApplication.Delegate as AppDelegate;
			var handler = Handler;
			var handlerView = handler?.PlatformView;
			var platformView = handlerView as Foundation.NSObject;
			// The actual close happens in the app delegate through the Objective-C selector
			// closeReviewWindow:, scheduled with zero delay and given this page's platform view;
			// this method then reports true.
			appDelegate.PerformSelector(new ObjCRuntime.Selector("closeReviewWindow:"), platformView, 0);

			return true;
		}

		public void WindowDidMove() {
		}

		public void WindowDidEndLiveResize() {
		}

		public void WindowDidChangeScreen() {
		}

		public void WindowDidMiniaturize() {
		}

		// Sends immediately before the window closes
		public void WindowWillClose(Foundation.NSObject sender) {
			// Runs only for this page's own window: it finalizes the edit image for this
			// ManageNumber, then deletes the temporary copy when the window showed a duplicate
			// image.
			if (sender as UIWindow == Window.Handler.PlatformView) {
				m_MP.finalizeEditImage(m_item.imageFileInfoItem.imageFileInfo, true, ManageNumber);

				if (duplicateImage == DuplicateImage.Duplicate) {
					BusinessLogic.deleteTempImage(m_item);
				}
			}
		}

		/// <summary>
		/// Docks a dragged palette when it is dropped over the picture box area. The screen point
		/// is converted into window coordinates before testing.
		/// </summary>
		private void HandlePaletteDrop(object sender, PaletteDropEventArgs paletteDropEventArgs) {
		    var p = MacOSUtilsMgr.ConvertPointFromScreen(Window.Handler.PlatformView as UIWindow, paletteDropEventArgs.Location);
			// The Y value is mirrored against the page height so the converted point and the MAUI
			// frame rectangles are compared in the same vertical direction.
			var dropLocation = new Microsoft.Maui.Graphics.Point(p.X, Height - p.Y);
		    var rect = pictureBox.Frame;
		    rect.X = 0;
		    rect.Width = Width;
		    if (!rect.Contains(dropLocation)) return;
		    // The drop side comes from the horizontal midpoint: with a width of 1000, a drop at X
		    // 600 goes to splitR and one at X 400 goes to splitL.
		    CtmSplitView splitView = rect.X + rect.Width / 2d < dropLocation.X ? splitR : splitL;

		    // Adding can leave the dialog undocked, so the layout update and the hiding of the
		    // floating dialog happen only when IsDocking is true afterwards.
		    if (Frame.Contains(dropLocation)) {
				var ctmDialog = sender as CtmPaletteDialog;
				PaletteAdd(splitView, ctmDialog);
				if (ctmDialog.IsDocking) {
					updateDockingPalette(true, true);
					ctmDialog.Window_OrderOut(this);
				}
		    }
		}

		/// <summary>
		/// Undocks a palette dragged out of a split view. A click with no movement (mouse-down
		/// point equal to the release point) changes nothing.
		/// </summary>
		private void HandlePaletteRemove(object sender, PaletteRemoveEventArgs paletteRemoveEventArgs) {
			var splitView = sender as CtmSplitView;
			CoreGraphics.CGPoint p = paletteRemoveEventArgs.Location;
			if (paletteRemoveEventArgs.MouseDownLocation != paletteRemoveEventArgs.Location) { // Palette was moved
				CtmPaletteDialog restoreTarget = null;
				// m_bPaletteRemoving stays true only while PaletteRemove runs, and is cleared
				// before updateDockingPalette.
				m_bPaletteRemoving = true;
				bool isDocking = PaletteRemove(splitView, paletteRemoveEventArgs.Target, ref restoreTarget);
				if (isDocking) {
					// The release point is mirrored against the page height before conversion to
					// screen coordinates, as for drops.
					p.Y = (float)(Height - p.Y);
					CoreGraphics.CGPoint screenP = MacOSUtilsMgr.ConvertPointToScreen(_uiw, p);
					screenP.X = screenP.X - restoreTarget.GetUIWindow().Frame.Width / 2; // Because of manual setting and explicit initial size setting, this class's SetWindowSize(), which will be called before OrderFront from the OS, will output an erroneous rect, resulting in a displacement here.
					// Places the restored floating window so its top edge is at the pointer and it
					// is centred on it horizontally: pointer X 500 and window width 258 give a
					// left edge of 371.
					MacOSUtilsMgr.SetWindowFrameTopLeftPoint(restoreTarget.GetUIWindow(), screenP.X, screenP.Y);
				}
				m_bPaletteRemoving = false;
				updateDockingPalette(true, true);
			}
		}

		/// <summary>
		/// Returns the image size for the shown file, read from a different source for each file
		/// type; for any type not listed it returns Size.Zero.
		/// </summary>
		private Microsoft.Maui.Graphics.Size getRevImageSize() {
			Microsoft.Maui.Graphics.Size imageSize = Microsoft.Maui.Graphics.Size.Zero;
			if (m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.EmFileType_TIFF || m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.EmFileType_DNG6) {
				imageSize = new Microsoft.Maui.Graphics.Size(m_item.imageFileInfoItem.imageFileInfo.FileHeader.imageRows, m_item.imageFileInfoItem.imageFileInfo.FileHeader.imageColumns);
			} else if (m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.EmFileType_JPEG) {
				// モードスタック後のイメージサイズが取得できない不具合対応
				FileIOJpgInfo fileIOJpgInfo = new FileIOJpgInfo();
				// For JPEG the size is read again from the file itself rather than from the header
				// info.
				SKSizeI size = fileIOJpgInfo.getJpegImageSize(m_item.FileName);
				imageSize = new Microsoft.Maui.Graphics.Size(size.Width, size.Height);
			} else if (m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.EmFileType_TIFF16) {
				ushort imageRows = 0;
				ushort imageColumns = 0;
				// TIFF16 takes width and length from IFD tags; a tag that cannot be read leaves
				// its value at 0.
				m_item.imageFileInfoItem.imageFileInfo.getTagValue((EmTagID)IfdTagHeadEntry.e_ifd_ImageWidth, ref imageRows);
				m_item.imageFileInfoItem.imageFileInfo.getTagValue((EmTagID)IfdTagHeadEntry.e_ifd_ImageLength, ref imageColumns);
				imageSize.Width = imageRows;
				imageSize.Height = imageColumns;
			} else if (m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.EmFileType_DNG || m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.EmFileType_DNG16) {
				long[] value = new long[2];
				m_item.imageFileInfoItem.imageFileInfo.getTagValue(m_MP.getTagIDDefaultCropSize(m_item.imageFileInfoItem.imageFileInfo), ref value);
				// The DNG crop size values are cast to ushort, so only the low 16 bits of each are
				// kept.
				imageSize.Width = (ushort)value[0];
				imageSize.Height = (ushort)value[1];
			}
			return imageSize;
		}

		/**
		 * <Summary>
		 *	回転処理.<br></br>
		 *  (現在表示中ファイルの向きを右方向に90度回転する.メイン側でのリアルタイムプレビュー更新なし)<br></br>
		 * </Summary>
		 */
		public void RightRotateFunc(bool activeFlg) {
			LanveNorUtility.Log("<start>");
			// Rotation from this window is ignored while the loupe lock status is PAIR.
			if (m_GuideCtlParam.eLoupeLockStatus != E_LOUPELOCK_STATUS.E_LOUPELOCK_STATUS_PAIR)
				lotateFileFunc(enumRotateActionType.RevWin_Right, FileIOUtility.RotateFlipType.Rotate90FlipNone, activeFlg);
			LanveNorUtility.Log("<end>");
		}

		/**
		 * <Summary>
		 *	回転処理.<br></br>
		 *  (現在表示中ファイルの向きを左方向に90度回転する.メイン側でのリアルタイムプレビュー更新なし)<br></br>
		 * </Summary>
		 */
		public void LeftRotateFunc(bool activeFlg) {
			LanveNorUtility.Log("<start>");
			// Same loupe lock rule as for the right rotation; the left turn uses
			// Rotate270FlipNone.
			if (m_GuideCtlParam.eLoupeLockStatus != E_LOUPELOCK_STATUS.E_LOUPELOCK_STATUS_PAIR)
				lotateFileFunc(enumRotateActionType.RevWin_Left, FileIOUtility.RotateFlipType.Rotate270FlipNone, activeFlg);
			LanveNorUtility.Log("<end>");
		}

		/**
		 * <Summary>
		 *	回転処理.<br></br>
		 *  (メイン側から回転を変更（+90度）)<br></br>
		 * </Summary>
		 */
		public void FromMainRotateR(bool activeFlg) {
			// Rotations requested by the main side skip the loupe lock check and pass isFromMain,
			// which also lets them past the copy-review check in lotateFileFunc.
			lotateFileFunc(enumRotateActionType.MainWin_Chg, FileIOUtility.RotateFlipType.Rotate90FlipNone, activeFlg, true);
		}

		/**
		 * <Summary>
		 *	回転処理.<br></br>
		 *  (メイン側から回転を変更（-90度）)<br></br>
		 * </Summary>
		 */
		public void FromMainRotateL(bool activeFlg)  {
			lotateFileFunc(enumRotateActionType.MainWin_Chg, FileIOUtility.RotateFlipType.Rotate270FlipNone, activeFlg, true);
		}

		/**
		 * <Summary>
		 *	回転処理.<br></br>
		 * </Summary>
		 */
		private void lotateFileFunc(enumRotateActionType eRotateActionType, FileIOUtility.RotateFlipType defaultRotateFlipType, bool activeFlg, bool isFromMain = false) {
			// 回転の直前までで作られたズーム画像を破棄。
			if (pictureBox.zoomImage != null) {
				pictureBox.zoomImage.Dispose();
				pictureBox.zoomImage = null;
				// ImageZoom is cleared with the picture box's zoom image, so no zoom image made
				// for the old orientation is used after the rotation.
				ImageZoom = null;
			}

			LanveNorUtility.Log($"★★★ start lotateFileFunc and requestProcess is {m_MP.checkFuncImage()}");
			// When m_MP.checkFuncImage() is true and the current parameters carry
			// FIELD_PRESENTS_COPY_REVIEW, rotation from this window is refused; main-side requests
			// still go through.
			if (m_MP.checkFuncImage() && SetAdjustmentParameters.IsFieldPresents(m_MP.CurrentAdjustParam, EAdjustmentParameters.FIELD_PRESENTS_COPY_REVIEW) && !isFromMain) {
				LanveNorUtility.Log("■■■ return without rotate!!!");
				return;
			}

			ImageFileInfo currentFileInfo = m_item.imageFileInfoItem.imageFileInfo;
			ushort orientationValue = 0;
			// If the file has no orientation tag, orientationValue stays 0, and the file then
			// takes the preview-image branch below instead of the tag rewrite.
			currentFileInfo.getTagValue(IfdTagHeadEntry.e_ifd_Orientation, ref orientationValue);
			if (/* エラー表示の画像でない（有効ファイル）*/
				(currentFileInfo.FileType == EmFileType.EmFileType_TIFF 
				 || currentFileInfo.FileType == EmFileType.EmFileType_DNG6
				 || currentFileInfo.FileType == EmFileType.EmFileType_JPEG
				 || currentFileInfo.FileType == EmFileType.EmFileType_TIFF16
				 || currentFileInfo.FileType == EmFileType.EmFileType_DNG
				 || currentFileInfo.FileType == EmFileType.EmFileType_DNG16
				 || currentFileInfo.FileType == EmFileType.EmFileType_GENERIC
				 || currentFileInfo.FileType == EmFileType.EmFileType_TIF7_PACKED)
				 && /* 回転の情報がある*/
				 orientationValue != 0) {
				// タグの回転情報を変更する.
				if (currentFileInfo.FileType == EmFileType.EmFileType_TIFF || currentFileInfo.FileType == EmFileType.EmFileType_DNG6) {
					// TIFF and DNG6 files keep their rotation in the RelatedImageFileFormat tag,
					// handled by the FOVb helpers; if that tag cannot be read, nothing is rotated
					// but an edit image is still requested.
					uint tagValue_Uint32 = 0;
					if (currentFileInfo.getTagValue(IfdTagHeadEntry.e_ifd_RelatedImageFileFormat, ref tagValue_Uint32) == EmReturn.RETURN_OK) {
						switch (eRotateActionType) {
						case enumRotateActionType.RevWin_Left:
						case enumRotateActionType.RevWin_Right:
							bool isRight = eRotateActionType == enumRotateActionType.RevWin_Right ? true : false;
							// A rotation from this window moves the tag to the next value in the
							// chosen direction.
							tagValue_Uint32 = BusinessLogic.GetRotateNextValueFOVb(tagValue_Uint32, isRight);
							break;
						case enumRotateActionType.MainWin_Chg:
							// A main-side change leaves the tag value as it is; when the rotation
							// it stands for already equals m_AdjustParam.eRotate, the method
							// returns early, so ResetImageSize is not called.
							ERotate fromMainRotate = BusinessLogic.GetERotateFromConstFOVb(tagValue_Uint32);
							if (m_AdjustParam.eRotate == fromMainRotate) {
								return;
							}
							break;
						}

						// Only after the tag write succeeds are the header info, eRotate and the
						// displayed images updated, so a failed write leaves the window state
						// untouched.
						if (currentFileInfo.setTagValue(IfdTagHeadEntry.e_ifd_RelatedImageFileFormat, tagValue_Uint32) == EmReturn.RETURN_OK) {
							Ifd ifd = BusinessLogic.SetIfdTagHead((uint)IfdTagHeadEntry.e_ifd_RelatedImageFileFormat, tagValue_Uint32);
							m_MP.setImageHeaderInfo(currentFileInfo, ifd);
							m_AdjustParam.eRotate = BusinessLogic.GetERotateFromConstFOVb(tagValue_Uint32);
							updateRotate(m_item, eRotateActionType, defaultRotateFlipType);
						}
					}
				} else {
					// All other listed types use the Orientation tag with the JPEG helpers,
					// following the same steps as the branch above.
					switch (eRotateActionType) {
					case enumRotateActionType.RevWin_Left:
					case enumRotateActionType.RevWin_Right:
						bool isRight = eRotateActionType == enumRotateActionType.RevWin_Right ? true : false;
						orientationValue = BusinessLogic.GetRotateNextValueJPEG(orientationValue, isRight);
						break;
					case enumRotateActionType.MainWin_Chg:
						ERotate fromMainRotate = BusinessLogic.GetERotateFromConstJPEG(orientationValue);
						if (m_AdjustParam.eRotate == fromMainRotate) {
							return;
						}
						break;
					}
					if (currentFileInfo.setTagValue(IfdTagHeadEntry.e_ifd_Orientation, orientationValue) == EmReturn.RETURN_OK) {
						Ifd ifd = BusinessLogic.SetIfdTagHead((uint)IfdTagHeadEntry.e_ifd_Orientation, orientationValue);
						m_MP.setImageHeaderInfo(currentFileInfo, ifd);
						m_AdjustParam.eRotate = BusinessLogic.GetERotateFromConstJPEG(orientationValue);
						updateRotate(m_item, eRotateActionType, defaultRotateFlipType);
					}
				}

				// 現像進行状態を更新通知する.
				if (m_AdjustParam.uiDevelopingDesignation == (uint)EDevelopingProgress.PREVIEW_80DEVELOPED) {
					// Both branches send the same request; the 80-developed case first disposes
					// any zoom image so it is not shown with the new orientation.
					if (pictureBox.zoomImage != null) {
						pictureBox.zoomImage.Dispose();
						pictureBox.zoomImage = null;
					}

					getEditImageRequest((E_RPEventID)m_iRulerInLinePos);
				} else {
					getEditImageRequest((E_RPEventID)m_iRulerInLinePos);
				}
			} else {
				// For any type not listed, or with no orientation value, the preview image is
				// fetched and passed to showFileSaveDialogByRotate, and then disposed here.
				SKImage image = null;
				m_MP.getPreviewImage(m_item.imageFileInfoItem.imageFileInfo, ref image);
				showFileSaveDialogByRotate(m_item, image, defaultRotateFlipType);
				image.Dispose();
				image = null;
			}
			// Reached after either branch but skipped by the early returns above.
			m_item.ResetImageSize();
		}

		/**
		 * <Summary>
		 *	プレビュー側の表示情報の更新.<br></br> 
		 * </Summary>
		 */
		private void updateRotate(CtmListViewItem item, enumRotateActionType eRotateActionType, FileIOUtility.RotateFlipType defaultRotateFlipType) {
			// チェックフィールドに情報を追加する
			m_AdjustParam.ulFieldPresents0 |= 4u;

			// Sets a flag bit in ulFieldPresents0 and tells the picture box the new rotate/flip
			// type before any image is rotated.
			pictureBox.UpdateRotateInfo(defaultRotateFlipType);

			// Thumbnail
			var appDelegate = UIKit.UIApplication.SharedApplication.Delegate as AppDelegate;
			// The images are rotated only when the app delegate's safe item list is non-empty and
			// contains this item's file name; otherwise only the rotate info and the review item
			// updates below take effect.
			var safeItems = appDelegate.GetSafeItems();
			var foundItem = false;
			if (safeItems != null) {
				foreach (var safeItem in safeItems) {
					if (safeItem.FileName.Equals(m_item.FileName)) {
						foundItem = true;
						break;
					}
				}
			}
			if (safeItems != null && 0 < safeItems.Count) {
				if (foundItem) {
					if (eRotateActionType == enumRotateActionType.RevWin_Right || eRotateActionType == enumRotateActionType.RevWin_Left) {
						// Only rotations from this window also turn the cached thumbnail, and the
						// list item is refreshed on the main thread because it is UI state.
						if (m_item.imageFileInfoItem != null && m_item.imageFileInfoItem.imageThumb != null) {
							var baseImage = m_item.imageFileInfoItem.imageThumb;
							FileIOUtility.RotateFlip(ref baseImage, defaultRotateFlipType);
							m_item.imageFileInfoItem.imageThumb = baseImage;
							UIKit.UIApplication.SharedApplication.InvokeOnMainThread(() => {
								m_item.Update(true);
							});
						}

						// BaseImage is rotated through a local because RotateFlip takes a ref
						// argument, then written back and pushed to the picture box.
						var image = BaseImage;
						FileIOUtility.RotateFlip(ref image, defaultRotateFlipType);
						BaseImage = image;
						setImageToController(BaseImage, ref pictureBox);
					} else {
						var image = BaseImage;
						FileIOUtility.RotateFlip(ref image, defaultRotateFlipType);
						BaseImage = image;
						setImageToController(BaseImage, ref pictureBox);
					}
				}
			}
			// These two updates run even when the item was not found in the safe item list.
			UpdateAllReviewItemInfo();
			UpdateReviewWindowRotate(item, eRotateActionType);
		}

		/**
		 * <Summary>
		 *	回転して保存.<br></br>
		 *  (回転処理ダイアログによる回転保存.プレビュー側は回転トラック部分で通知しない)<br></br>
		 * </Summary>
		 */
		private void showFileSaveDialogByRotate(CtmListViewItem curretViewItem, SKImage rotatedImage, FileIOUtility.RotateFlipType rotateFlipType) {
			var appDelegate = UIKit.UIApplication.SharedApplication.Delegate;
		}

		/// <summary>
		/// Converts the SkiaSharp image to a UIImage with the file info; a null image or a failed
		/// conversion keeps the picture already shown.
		/// </summary>
		private void setImageToController(SKImage image, ref CtmPictureBox ctmController) {
			UIKit.UIImage uiImage = null;
			if (image != null) {
				uiImage = image.ToNSImage(m_item.imageFileInfoItem.imageFileInfo);
			}
			if (uiImage != null) {
				ctmController.Image = uiImage;
			}
		}

		/// <summary>
		/// Toggles bit 0 of the file's mark value and mirrors the result in m_item.Mark; if the
		/// value cannot be read, nothing changes.
		/// </summary>
		public void markFileFunc() {
			uint tagValue_uint32 = 0;
			ImageFileInfo currentFileInfo = m_item.imageFileInfoItem.imageFileInfo;
			if (FileIOUtility.getFileTagMarkValue(currentFileInfo, ref tagValue_uint32)) {
				// With a value of 5 the bit is set, so it becomes 4 and Mark becomes false; a
				// value of 4 becomes 5 and Mark becomes true.
				if ((tagValue_uint32 & 1) != 0) {
					tagValue_uint32 &= 0xfffffffe;
					m_item.Mark = false;
				} else {
					tagValue_uint32 |= 1;
					m_item.Mark = true;
				}

				// The header info is updated only when setFileTagMarkValue names the tag it wrote;
				// NOTAG skips the update.
				EmTagID emTagID = FileIOUtility.setFileTagMarkValue(currentFileInfo, tagValue_uint32);
				if (emTagID != EmTagID.NOTAG) {
					Ifd ifd = BusinessLogic.SetIfdTagHead((uint)emTagID, tagValue_uint32);
					m_MP.setImageHeaderInfo(currentFileInfo, ifd);
				}
			}
		}

		/// <summary>
		/// Toggles the CONTIDION_LOCK attribute bit after canLockFile has been awaited; a false
		/// answer leaves the file untouched. Being async void, its caller does not wait for it.
		/// </summary>
		public async void lockFileFunc() {
			bool isLock = await MacOSUtilsMgr.canLockFile(m_item.imageFileInfoItem);
			if (!isLock) {
				return;
			}

			ImageFileInfo currentFileInfo = m_item.imageFileInfoItem.imageFileInfo;
			uint tagValue_uint32 = 0;
			if (FileIOUtility.getFileAttributeValue(currentFileInfo, ref tagValue_uint32)) {
 				// Only the CONTIDION_LOCK bit is flipped; every other attribute bit is kept, and
 				// m_item.Lock follows the new state.
 				if ((tagValue_uint32 & (uint)FILE_ATTRIBUTE.CONTIDION_LOCK) != 0) {
					tagValue_uint32 = tagValue_uint32 & ~(uint)FILE_ATTRIBUTE.CONTIDION_LOCK;
					m_item.Lock = false;
				} else {
					tagValue_uint32 = tagValue_uint32 | (uint)FILE_ATTRIBUTE.CONTIDION_LOCK;
					m_item.Lock = true;
				}
				// As with marks, the header info is updated only when a real tag ID comes back.
				EmTagID emTagID = FileIOUtility.setFileAttributeValue(currentFileInfo, tagValue_uint32);
				if (emTagID != EmTagID.NOTAG) {
					Ifd ifd = BusinessLogic.SetIfdTagHead((uint)emTagID, tagValue_uint32);
					m_MP.setImageHeaderInfo(currentFileInfo, ifd);
				}
			}
		}


		/// <summary>
		/// Applies a section choice from a menu command and then always shows the write message,
		/// even when the sender is not a UICommand.
		/// </summary>
		public void x3fSettingFunc(Foundation.NSObject sender) {
			var menuItem = sender as UICommand;
			if (menuItem != null) {
				// The menu's number property is shifted by one to get the group, so a property of
				// 0 selects group value 1; the section changes only when it differs and the file
				// allows the choice.
				var selectedGroup = (E_SPPA_SELECT_GROUP)((int)(menuItem.PropertyList as Foundation.NSNumber) + 1);
				if (BusinessLogic.CanSppaSelect(m_item.imageFileInfoItem.imageFileInfo) && rvToolController.eSppaSection != selectedGroup) {
					rvToolController.eSppaSection = selectedGroup;
					HandleAdjustSectionChanged(rvToolController, null);
				}
			}
			x3fSettingFuncMsg("E_STR_MSGDLG_X3F_WRITE");
		}

		/**
		 * <summary>
		 * 保存しない設定の呼び出しが(createReviewWindowの stRevItem.bIsSaved への代入に依存しているので、計算開始前にしか呼び出せない。
		 * メイン保存ダイアログからの呼び出しケース対応。
		 * </summary>
		 */
		public void ConfirmNotSaveFunc() {
			if (BusinessLogic.isSaveTargetFile(m_item)) {	/* X3F以外も含むことになった */
				x3fSettingFuncMsg("E_STR_MSGDLG_NOT_SAVE_SETTING");
			}
		}

		/**
		 * <summary>
		 * コールバック内で呼ぶとモーダル表示でウィンドウが閉じれないため外部よりコールする。
		 * CreteObject直後の呼び出し確認
		 * setDialogItemを呼んでいないのでStateMachined非同期対象に。
		 * </summary>
		 */
		public void ConfirmNotSaveFuncEx() {
			// Same prompt as ConfirmNotSaveFunc, but only for a modified window that is not
			// closing on an error and not deleted.
			if (rvToolController.IsModified && !m_reviewWindowErrorClose && m_eDeleted == 0) {
				if (BusinessLogic.isSaveTargetFile(m_item)) {	/* X3F以外も含むことになった */
					x3fSettingFuncMsg("E_STR_MSGDLG_NOT_SAVE_SETTING");
				}
			}
		}

        /// <summary>
        /// Shows the alert with the given message ID and handles the chosen button after it closes.
        /// The callback turns the user's selection into an index for the alert.
        /// </summary>
        public async void x3fSettingFuncMsg(string strMsg) {
			EResult eResult = await showAlertByID(m_GID, strMsg, "AlretTitle_Check", AlertStyle.Alert, 0, (List<string> saveSelectItemList) => {
				uint returnIndex = 0;
				// A null selection list yields index 0; otherwise only the first entry decides the
				// index.
				if (saveSelectItemList != null) {
					foreach (string item in saveSelectItemList) {
						Console.WriteLine($"The selected item is {item}");
					}

					var eFileType = m_item.imageFileInfoItem.imageFileInfo.FileType;
					// DNG files accept both save choices (update gives 1, separate gives 2); other
					// types accept only update, which gives 1; anything else gives 0.
					if (eFileType == EmFileType.EmFileType_DNG) {
						if (saveSelectItemList[0] == LanveNorMessage.E_STR_MSGDLG_X3F_SAVE_UPDATE) {
							returnIndex = 1;
						} else if (saveSelectItemList[0] == LanveNorMessage.E_STR_MSGDLG_X3F_SAVE_SEPARATE) {
							returnIndex = 2;
						}
					} else {
						if (saveSelectItemList[0] == LanveNorMessage.E_STR_MSGDLG_X3F_SAVE_UPDATE) {
							returnIndex = 1;
						}
					}
				}
				return returnIndex;
			});

			// Restart is logged here, since no caller of an async void method could catch an exception from it.
			if (eResult == EResult.EResult_Restart) {
				LanveNorUtility.Log("eResult == 1");
  			} else if (eResult == EResult.EResult_NotSave) {	// The 1 indexed button.
				// Choosing not to save calls ConfirmNotSaveFunc, which shows the not-save settings
				// message again when the file is a save target.
				ConfirmNotSaveFunc();
            } else if (eResult == EResult.EResult_Save) {	// The 3 indexed button
				// Save and Save As are run as menu commands through MacOSUtilsMgr.DoCommand, so
				// they take the same path as the menu items.
				MacOSUtilsMgr.DoCommand(this, (int)MenuCommandHandler.COMMAND_SAVE);
			} else if (eResult == EResult.EResult_SaveAs) {	// The 2 indexed button
				MacOSUtilsMgr.DoCommand(this, (int)MenuCommandHandler.COMMAND_SAVEAS);
			}
		}

		///
		/// <Summary>
		/// アンドゥボタン有効状態取得.<br></br>
		/// </Summary>
		/// 
		public bool isUndo() {
			bool bRtn = false;
			// ManageNumber minus one picks this window's record, so window 1 reads element 0; true
			// means at least one undo entry exists.
			if (m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[ManageNumber - 1].undoRedo.getUndoStackListCount() > 0) {
				bRtn = true;
			}
			return bRtn;
		}

		///
		/// <Summary>
		/// リドゥボタン有効状態取得.<br></br>
		/// </Summary>
		/// 
		public bool isRedo() {
			bool bRtn = false;
			// Same lookup as isUndo, checking the redo stack instead.
			if (m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[ManageNumber - 1].undoRedo.getRedoStackListCount() > 0) {
				bRtn = true;
			}
			return bRtn;
		}

		/// <summary>
		/// Steps back one adjustment and asks for a new edit image, keeping the current view and
		/// zoom settings.
		/// </summary>
		public void undoAdjust() {
			if (!isUndo()) {
				return;
			}
			ClassAdjustmentParameters oldParam = m_AdjustParam.clone();	// deep copy, shallow copy returned no change

			// m_MP.undoAdjustment replaces m_AdjustParam through the ref argument, so the clone
			// taken just before is the only copy of the pre-undo values.
			m_MP.undoAdjustment(ManageNumber - 1, ref m_AdjustParam);
			// The palettes are updated from the restored parameters before the field-present flags
			// are recomputed.
			setPaletteParam(m_AdjustParam, m_capability, AdjustPaletteParamChanged, false);

			// The field-present flags are rebuilt by comparing old and restored parameters, using
			// the colour or mono rules according to the restored process mode.
			if (m_AdjustParam.eProcessMode == EProcessMode.EProcessMode_Color) {
				BusinessLogic.UpdateFiledPresentsColor(oldParam, false, ref m_AdjustParam, true);
			} else {
				BusinessLogic.UpdateFiledPresentsMono(oldParam, false, ref m_AdjustParam, true);
			}
			// Developing state, display ratio and both zoom rectangles are copied back from before
			// the undo, so an undo changes adjustments but not what part of the image is shown.
			m_AdjustParam.uiDevelopingDesignation = oldParam.uiDevelopingDesignation;
			m_AdjustParam.srDisplayRatio = oldParam.srDisplayRatio;
			m_AdjustParam.usZoomLeft = oldParam.usZoomLeft;
			m_AdjustParam.usZoomTop = oldParam.usZoomTop;
			m_AdjustParam.usZoomRight = oldParam.usZoomRight;
			m_AdjustParam.usZoomBottom = oldParam.usZoomBottom;
			m_AdjustParam.usZoomDisplayLeft = oldParam.usZoomDisplayLeft;
			m_AdjustParam.usZoomDisplayTop = oldParam.usZoomDisplayTop;
			m_AdjustParam.usZoomDisplayRight = oldParam.usZoomDisplayRight;
			m_AdjustParam.usZoomDisplayBottom = oldParam.usZoomDisplayBottom;
			// The histogram flag is worked out again from the restored parameters before the
			// request is sent.
			m_bHistogramUpdate = isHistogramUpdate(m_AdjustParam);
			getEditImageRequest(E_RPEventID.PIC_SetAdjustmentParameters);	// 元コードが E_RPEventID.PIC_SetAdjustmentParameters 
		}
	}
}
