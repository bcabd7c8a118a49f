/*
 * Loads the review window's preview image and its adjustment parameters, sets which palette
 * controls are enabled for the file's data format, and moves palette views between floating
 * windows and the left and right split views beside the picture area. initImage loads the image
 * and sizes the picture area, and it calls PalettesRestoreInit to set up the side columns before
 * the image is shown. Docked palettes live as subviews of splitL or splitR. PaletteSave and
 * PalettesSave move them into m_tmpSplitContents, and PaletteRestore and PalettesRestore put them
 * back. Each side column is 258 points wide when used and 0 when not, and the scroll view fills
 * the width that is left.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;

using AppKit;
using CoreGraphics;
using Foundation;

using LanveNor.Manager.PreferenceManager;
using LanveNor.Common;
using LanveNor.Ui.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.Utilities;
using LanveNor.Ui.Forms;
using CustomCtrl;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.FileIOManager;
using LanveNor.Ui.Properties;
using LanveNor.Ui.Forms.AlertDialog;
using System.Resources;

namespace LanveNor.Ui.Forms {
    public partial class ReviewWindowController : NSWindowController, IWindowDelegate, IToolbarItemValidation, IErrDialogObserver {

		/// <summary>
		/// Prepares the window for m_item in a fixed order: preferences, then the preview image,
		/// then pixel size, then the parameter slot, then first-generation adjustment parameters,
		/// then the crop. The parameter slot is indexed by ManageNumber-1, so ManageNumber must be
		/// 1 or more.
		/// </summary>
		private void initImage(EmFilterMode filterMode, string customName)
		{
			//Init BinningSetting
			if (PreferenceManager.getSPhotoproXMLFileStringValue("Preference/Binning") == null)
			{
				// A missing Binning key and a stored 0 both choose the default binning. Any other
				// stored value, for example 1, turns preview binning off.
				m_eBinningSetting = EBinningSettingParameters.DEFAULT_SET_BINNING_PREVIEW_IMAGE_PARAM;
			}
			else
			{
				if (PreferenceManager.getSPhotoproXMLFileIntValue("Preference/Binning") == 0)
				{
					m_eBinningSetting = EBinningSettingParameters.DEFAULT_SET_BINNING_PREVIEW_IMAGE_PARAM;
				}
				else
				{
					m_eBinningSetting = EBinningSettingParameters.NOT_SET_BINNING_PREVIEW_IMAGE_PARAM;
				}
			}

			// GPU processing stays on unless the key exists and holds exactly 0.
			if (PreferenceManager.getSPhotoproXMLFileStringValue("Preference/GPU") == null ||
				PreferenceManager.getSPhotoproXMLFileIntValue("Preference/GPU") != 0)
			{
				m_bGPUProcessing = true;
				// Any earlier GPU structure is released before a new one is fetched, so repeated
				// calls hold at most one pointer in m_stGPU.
				if (m_stGPU != IntPtr.Zero)
				{
					Marshal.FreeHGlobal(m_stGPU);
					m_stGPU = IntPtr.Zero;
				}
				m_stGPU = m_MP.getGPUCardStructre();

			}
			else
			{
				m_bGPUProcessing = false;
				// Turning GPU off also releases the pointer and sets it to IntPtr.Zero, so a later
				// call will not free it twice.
				if (m_stGPU != IntPtr.Zero)
				{
					Marshal.FreeHGlobal(m_stGPU);
					m_stGPU = IntPtr.Zero;
				}
			}

			m_mode = EReviewMode.Fitin;
			// PixelSize is cleared here and set again below from the trimming crop or from the
			// item size.
			pictureBoxController.FitIn = true;
			pictureBoxController.PixelSize = CGSize.Empty;

			m_ImageBaseSizeBinning = CGSize.Empty;			// for Binning

			if (BusinessLogic.isX3F(m_item) || BusinessLogic.isX3I(m_item))
			{
				//overflow対策で、事前にロックを実施
				Monitor.Enter(Utility.m_CritSecBaseImage);
				try
				{
					// The old buffer is kept so it can be disposed once getPreviewImage has put a
					// new image into m_baseImage by ref.
					Image oldImageBuf = m_baseImage;
					if (BusinessLogic.isX3F(m_item))
					{
						m_MP.getPreviewImage(m_item.imageFileInfoItem.imageFileInfo, ref m_baseImage);
						if (oldImageBuf != null)
							oldImageBuf.Dispose();
					}
					else
					{
						// For X3I the third argument is half the x3fDataList count, using integer
						// division: 6 entries give 3, and 5 give 2.
						m_MP.getPreviewImage(m_item.imageFileInfoItem.imageFileInfo, ref m_baseImage,
							m_item.imageFileInfoItem.imageFileInfo.x3fDataList.Count / 2);
						if (oldImageBuf != null)
							oldImageBuf.Dispose();
					}
					// x3fで優先処理のため呼び出し。不要だが、削除できない
					m_MP.getInputImageDataformat(m_item.imageFileInfoItem.imageFileInfo);
				}
				finally
				{
					Monitor.Exit(Utility.m_CritSecBaseImage);
				}
			}
			else 
			{
				//overflow対策で、事前にロックを実施
				Monitor.Enter(Utility.m_CritSecBaseImage);
				try
				{
					m_MP.getPreviewImage(m_item.imageFileInfoItem.imageFileInfo, ref m_baseImage);
				}
				finally
				{
					Monitor.Exit(Utility.m_CritSecBaseImage);
				}
			}

			// Rotation is applied before BaseImage.Size is read below, so the width and height
			// match the rotated preview.
			BusinessLogic.ImageRotate(BaseImage, m_item.imageFileInfoItem.imageFileInfo);

			bool rotate90 = false;
			// When trimming is supported, the preview's aspect ratio becomes a crop box on the
			// full item size. For a 90-degree image, both sizes are swapped first so the crop is
			// worked out unrotated. PixelSize is then swapped back: a crop of 0..6000 by 0..4000
			// gives 6000x4000, or 4000x6000 when rotated.
			if (m_capability != null && m_capability.usTrimmingMode > 0)
			{
				ushort left = 0;
				ushort top = 0;
				ushort right = 0;
				ushort bottom = 0;
				nint itemW = (int)m_item.ImageSize.Width;
				nint itemH = (int)m_item.ImageSize.Height;
				nint width = (nint)BaseImage.Size.Width;
				nint height = (nint)BaseImage.Size.Height;

				rotate90 = BusinessLogic.IsSizeRotate(m_item.imageFileInfoItem.imageFileInfo);
				if(rotate90)
				{
					BusinessLogic.ChangeSizeWH(ref itemW, ref itemH);
					BusinessLogic.ChangeSizeWH(ref width, ref height);
				}
				// Width and height are passed as ushort, so this path expects preview sizes no
				// larger than 65535.
				float aspectRate = LanveNorUtility.getAspectRateFromCropPos((ushort)width, (ushort)height,0,0);
				LanveNorUtility.getCropPosFromAspectRate((int)itemW,(int)itemH, aspectRate,
					ref left, ref top, ref right, ref bottom);
				if (rotate90==false)
				{
					pictureBoxController.PixelSize = new CGSize(right - left, bottom - top);
				}
				else
				{
					pictureBoxController.PixelSize = new CGSize(bottom - top, right - left);
				}
			}
			else
			{
				pictureBoxController.PixelSize = m_item.ImageSize;
			}

			// Nothing is laid out or shown when no preview image could be loaded.
			if (BaseImage != null) {
				PalettesRestoreInit();
				LanveNorUtility.Log("+++ before call ToNSImage in RevWndCtrler initImage()", false); //for test
				var nsImage = NSUtility.ToNSImage(BaseImage, m_item.imageFileInfoItem.imageFileInfo);
                LanveNorUtility.Log("--- after call ToNSImage in RevWndCtrler initImage()", false); //for test
                pictureBoxController.Image = nsImage;
				nsImage.Dispose();
			}

			m_cancelValue = 0;

			// Init Parameter
			m_AdjustParam = m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[ManageNumber-1].clsAdjustmentParameters;

			// Copy Parameter
			var work = new ClassAdjustmentParameters();
			work.copy(ref m_AdjustParam);
			work.Dispose();
			// A clone of the starting parameters becomes the "old" snapshot. The undo history is
			// cleared and the slot's file name and file info are set, so the slot now describes
			// only the newly loaded item.
			m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[ManageNumber-1].clsOldAdjustmentParameters = m_MP
                .reviewWindowInfoManagement.reviewWindowInfoItemArray[ManageNumber-1].clsAdjustmentParameters.clone();
			m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[ManageNumber-1].undoRedo.ClearHistoy();
			m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[ManageNumber-1].strFileName = 
				m_item.FileName;
			m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[ManageNumber-1].imageFileInfo = 
				m_item.imageFileInfoItem.imageFileInfo;

			// Only DNG and Foveon files follow the item's Mono flag; every other file type is
			// processed as Color.
			if (m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.Dng || m_item.imageFileInfoItem.imageFileInfo.FileType == Manager.FileIOManager.EmFileType.Foveon) {
				m_AdjustParam.eProcessMode = m_item.Mono ? EProcessMode.Mono : EProcessMode.Color;
			} else {
				m_AdjustParam.eProcessMode = EProcessMode.Color;
			}

			// ※eProcessModeが設定された後で実施。処理モードの変更がピクチャーエリアに反映されない為。
			pictureBoxController.PickerMode = revParam.getPickerStatus(m_AdjustParam.eProcessMode, m_capability);

			// The X3F color or mono section is chosen from the process mode and copied into the
			// request on the next lines.
			setX3FSection(m_AdjustParam.eProcessMode);	// X3Fでも追加

			// Get AdjustParam
			Main.MainProcess.AdjustmentParametersIF stAjustImageParams = new Main.MainProcess.AdjustmentParametersIF(m_item.imageFileInfoItem.imageFileInfo);
			stAjustImageParams.eColorSec = m_eColorSection;
			stAjustImageParams.eMonoSec = m_eMonoSection;

			// Fills m_AdjustParam by ref for the chosen filter mode and custom name. The request
			// object is disposed right after the call.
			m_MP.getAdjustmentParametersFirstGeneration(filterMode, ManageNumber, customName, stAjustImageParams, ref m_AdjustParam);
            stAjustImageParams.Dispose();

			if (m_capability != null && m_capability.usTrimmingMode > 0)
			{
				dropDnListAspect.DataFormat = m_item.imageFileInfoItem.imageFileInfo.DataFormat;
				dropDnListAspect.usTrimmingMode = m_capability.usTrimmingMode;
				// An empty size means the stored crop was not accepted, and the trimming values
				// and PixelSize stay as computed above.
				CGSize imgBaseSizeOffRotOnAsp = dropDnListAspect.setInputImageCrop(
					m_AdjustParam.usTrimmingLeft, m_AdjustParam.usTrimmingTop, 
					m_AdjustParam.usTrimmingRight, m_AdjustParam.usTrimmingBottom);

				if (CGSize.Empty != imgBaseSizeOffRotOnAsp) //valid
				{
					m_ImageBaseSizeOffRotateOnAspect = imgBaseSizeOffRotOnAsp;

					//get setting value
					m_AdjustParam.usTrimmingLeft = dropDnListAspect.usCropLeft;
					m_AdjustParam.usTrimmingTop = dropDnListAspect.usCropTop;
					m_AdjustParam.usTrimmingRight = dropDnListAspect.usCropRight;
					m_AdjustParam.usTrimmingBottom = dropDnListAspect.usCropBottom;

					if (rotate90 == false)
					{
						// The crop from the parameters replaces the earlier aspect-derived size;
						// for example, left 100 right 5100 top 0 bottom 3000 gives 5000x3000, or
						// 3000x5000 when rotated.
						pictureBoxController.PixelSize = new CGSize(
							m_AdjustParam.usTrimmingRight - m_AdjustParam.usTrimmingLeft,
							m_AdjustParam.usTrimmingBottom - m_AdjustParam.usTrimmingTop);
					}
					else
					{
						pictureBoxController.PixelSize = new CGSize(
							m_AdjustParam.usTrimmingBottom - m_AdjustParam.usTrimmingTop,
							m_AdjustParam.usTrimmingRight - m_AdjustParam.usTrimmingLeft);
					}
				}
			}
			else
			{
				// Without a capability or with trimming mode 0, the aspect list is told trimming
				// is off.
				dropDnListAspect.usTrimmingMode = 0;
			}
			// update palette slide bar status
			if (m_capability != null)
			{
				// The camera's capture-time values must be loaded into m_AdjustParamCaptReset
				// before they are handed to palette 1 as its original values.
				saveOriginalValuePalettePanelItem();
                m_AdjustPalette1Controller.SetOriginalValues(m_AdjustParamCaptReset.eColorMode,
                    m_AdjustParamCaptReset.eWhiteBalancePreset);
            }
        }

		// パレットへ調整値を反映
		public void ApplyAdjustParametersToAdjPalette()
		{
			// Pushes the current parameters and capability into both adjust palettes, and sets
			// which controls each may use. The tool name list is rebuilt only when its mono mode
			// differs from the item.
			if (rvToolController.MonoMode != m_item.Mono)
				updateRvToolNameList();
            m_AdjustPalette1Controller.SetOriginalValues(m_AdjustParamCaptReset.eColorMode,
                m_AdjustParamCaptReset.eWhiteBalancePreset);

            // For Foveon files, highlight correction and total adjust are always off, and only the
            // ghost control depends on the data format.
            if (m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.Foveon)
			{
				m_AdjustPalette2Controller.setEnableHighlightCorrect(false);
				m_AdjustPalette1Controller.setEnableTotalAdjust(false);
				// A DataFormat of 0 is filled in from the file before the switch, so the format
				// cases can match.
				if(m_item.imageFileInfoItem.imageFileInfo.DataFormat == 0) {
					Main.MainProcess.MainProcess.getInstance().
						getInputImageDataformat(m_item.imageFileInfoItem.imageFileInfo);
				}
				
				switch (m_item.imageFileInfoItem.imageFileInfo.DataFormat)
				{
					// The two SD1 RAW formats enable ghost, and the SD1M family disables it. Any
					// other format leaves the ghost setting as it was.
					case (uint)x3f_ns.Data_Format.SD1_12_12_12_RAW:
						m_AdjustPalette2Controller.setEnableGhost(true);
						break;
					case (uint)x3f_ns.Data_Format.SD1_14_12_10:
						m_AdjustPalette2Controller.setEnableGhost(true);
						break;
					case (uint)x3f_ns.Data_Format.SD1M:
						m_AdjustPalette2Controller.setEnableGhost(false);
						break;
					case (uint)x3f_ns.Data_Format.SD1M_HS:
						m_AdjustPalette2Controller.setEnableGhost(false);
						break;
					case (uint)x3f_ns.Data_Format.SD1MB:
					case (uint)x3f_ns.Data_Format.SD1MC:
					case (uint)x3f_ns.Data_Format.SD1MD:
					case (uint)x3f_ns.Data_Format.SD1ME:
						m_AdjustPalette2Controller.setEnableGhost(false);
						break;
					default:
						break;
				}
			}
			else
			{
				if(m_item.imageFileInfoItem.imageFileInfo.DataFormat == 0) {
					Main.MainProcess.MainProcess.getInstance().
						getInputImageDataformat(m_item.imageFileInfoItem.imageFileInfo);
				}

				// For other file types, highlight correction is on for every listed format. Total
				// adjust and ghost are on only for the two SD1 RAW formats. A format that is not
				// listed changes none of the three.
				switch (m_item.imageFileInfoItem.imageFileInfo.DataFormat)
				{
					case (uint)x3f_ns.Data_Format.SD1_12_12_12_RAW:
						m_AdjustPalette2Controller.setEnableHighlightCorrect(true);
						m_AdjustPalette1Controller.setEnableTotalAdjust(true);
						m_AdjustPalette2Controller.setEnableGhost(true);
						break;
					case (uint)x3f_ns.Data_Format.SD1_14_12_10:
						m_AdjustPalette2Controller.setEnableHighlightCorrect(true);
						m_AdjustPalette1Controller.setEnableTotalAdjust(true);
						m_AdjustPalette2Controller.setEnableGhost(true);
						break;
					case (uint)x3f_ns.Data_Format.SD1M:
						m_AdjustPalette2Controller.setEnableHighlightCorrect(true);
						m_AdjustPalette1Controller.setEnableTotalAdjust(false);
						m_AdjustPalette2Controller.setEnableGhost(false);
						break;
					case (uint)x3f_ns.Data_Format.SD1M_HS:
						m_AdjustPalette2Controller.setEnableHighlightCorrect(true);
						m_AdjustPalette1Controller.setEnableTotalAdjust(false);
						m_AdjustPalette2Controller.setEnableGhost(false);
						break;
					case (uint)x3f_ns.Data_Format.SD1MB:
					case (uint)x3f_ns.Data_Format.SD1MC:
					case (uint)x3f_ns.Data_Format.SD1MD:
					case (uint)x3f_ns.Data_Format.SD1ME:
						m_AdjustPalette2Controller.setEnableHighlightCorrect(true);
						m_AdjustPalette1Controller.setEnableTotalAdjust(false);
						m_AdjustPalette2Controller.setEnableGhost(false);
						break;
				}
			}
			// Capability and parameters are assigned after the enable flags, on both palettes, so
			// they share the same m_AdjustParam instance.
			m_AdjustPalette1Controller.CapabilityData = m_capability;
			m_AdjustPalette2Controller.CapabilityData = m_capability;
			m_AdjustPalette1Controller.AdjustParams = m_AdjustParam;
			m_AdjustPalette2Controller.AdjustParams = m_AdjustParam;

            m_AdjustPalette2Controller.ConfirmShowHide(m_bShowHideAdjust);

			dropDnListAspect.AspectRatioOrgValue = m_AdjustParamCaptReset.eAspectRatio;

			// Uses the same rule as initImage: only DNG and Foveon files take Mono from the item.
			EProcessMode processMode = EProcessMode.Color;
			// Mono機能はCOLOR/MONOカメラでも適用
			if (m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.Dng || m_item.imageFileInfoItem.imageFileInfo.FileType == Manager.FileIOManager.EmFileType.Foveon) {
				processMode = m_item.Mono ? EProcessMode.Mono : EProcessMode.Color;
			}
            m_AdjustPalette1Controller.UpdateProcessMode(processMode);
			m_AdjustPalette2Controller.UpdateProcessMode(processMode);
			// The tools are enabled according to whether the window is in slideshow state.
			updateRvToolsEnable(m_eRevWindowSts == E_RevWindowStatus.Slideshow);
		}

        /// <summary>
        /// Assigns the given parameters and capability to both palettes, then merges the parameters
        /// according to window state. In Setting state they go into m_AdjustParamBackup and the
        /// result is always false. In Slideshow state they go into m_AdjustParam, and the merge's
        /// result is returned. In any other state nothing is merged and false is returned.
        /// </summary>
        private bool setPaletteParam(ClassAdjustmentParameters AdjustParam, ClassDllCapabilityData Capability,
            AdjustParamChangedEventHandler callback, bool isNeedBeforeCallback)
        {
            m_AdjustPalette1Controller.CapabilityData = Capability;
            m_AdjustPalette2Controller.CapabilityData = Capability;
            m_AdjustPalette1Controller.AdjustParams = AdjustParam;
            m_AdjustPalette2Controller.AdjustParams = AdjustParam;

            bool updated = false;
            if (m_eRevWindowSts == E_RevWindowStatus.Setting)
            {
                if (AdjustParam.eProcessMode == EProcessMode.Color)
                    BusinessLogic.UpdateFiledPresentsColor(AdjustParam, true, ref m_AdjustParamBackup);
                else
                    BusinessLogic.UpdateFiledPresentsMono(AdjustParam, true, ref m_AdjustParamBackup);
            }
            else if (m_eRevWindowSts == E_RevWindowStatus.Slideshow)
            {
                if (AdjustParam.eProcessMode == EProcessMode.Color)
                    updated = BusinessLogic.UpdateFiledPresentsColor(AdjustParam, true, ref m_AdjustParam);
                else
                    updated = BusinessLogic.UpdateFiledPresentsMono(AdjustParam, true, ref m_AdjustParam);
            }
            return updated;
        }

        private void saveOriginalValuePalettePanelItem()
        {
            // Loads the camera's capture-time adjustment values into m_AdjustParamCaptReset. They
            // later serve as each palette's original and reset values.
            Main.MainProcess.SetAdjustmentParametersUI
                .getCameraAdjustInfo(m_item.imageFileInfoItem.imageFileInfo, ref m_AdjustParamCaptReset);
        }

		private void ResetAdjustParameters()
		{
			// Only the four ulFieldPresents words are zeroed; the other fields of m_AdjustParam
			// keep their values.
			m_AdjustParam.ulFieldPresents0 = 0;
			m_AdjustParam.ulFieldPresents1 = 0;
			m_AdjustParam.ulFieldPresents2 = 0;
			m_AdjustParam.ulFieldPresents3 = 0;
		}

		/// <summary>
		/// Recomputes the two side-column widths from the current docking state. It runs only in
		/// slideshow state, or when the user starts the docking. With bResign false, both margins
		/// stay off, so both columns collapse to width 0 and the picture area fills the window.
		/// </summary>
		private void updateDockingPalette(bool bResign, bool bUserExecDockingOperation = false)
		{
			// ★SlideShowのみドッキング操作実施
			if (m_eRevWindowSts != E_RevWindowStatus.Slideshow && !bUserExecDockingOperation)
				return;

			var scrollView = (NSView)pictureBoxController.View.EnclosingScrollView;
			var scrollFrame = scrollView.Frame;
			// Only X and Width are replaced, so the columns and the scroll view keep the scroll
			// view's current Y and height.
			scrollFrame.X = 0;
			scrollFrame.Width = Window.Frame.Width;

			bool bMarginLeft = false;
			bool bMarginRight = false;

			//中期では、左右カラムが同じ方に張る可能性ある為、フラグで左右を判断する。
			if (bResign)
			{
				// A side gets a margin when any docked palette on it is shown. The |= makes a
				// second palette on the same side keep the margin that the first one set.
				if (m_AdjustPalette1Controller.IsDocking)
				{
					if (!m_AdjustPalette1Controller.IsDockRight)
						bMarginLeft = m_bShowHideAdjust;
					else
						bMarginRight = m_bShowHideAdjust;
				}
				// X3F以外はShowWindowしない
				if (m_AdjustPalette2Controller.IsDocking && m_AdjustPalette2Controller.IsValidPanels())
				{
					if (!m_AdjustPalette2Controller.IsDockRight)
						bMarginLeft |= m_bShowHideAdjust;
					else
						bMarginRight |= m_bShowHideAdjust;
				}
				if (m_Guide.IsDocking)
				{
					if (!m_Guide.IsDockRight)
						bMarginLeft |= m_bShowHideGuide;
					else
						bMarginRight |= m_bShowHideGuide;
				}
			}

			var targetFrame = scrollFrame;
			// With a 1200-point window and both margins on, the left column spans 0..258, the
			// right column spans 942..1200, and the scroll view starts at 258 with width 684.
			targetFrame.Width = bMarginLeft ? 258f : 0f;
			splitL.Superview.Frame = targetFrame;
			targetFrame.Width = bMarginRight ? 258f : 0f;
			targetFrame.X = scrollFrame.Width - targetFrame.Width;
			splitR.Superview.Frame = targetFrame;

			targetFrame.X = bMarginLeft ? 258f : 0f;
			targetFrame.Width = scrollFrame.Width;
			if (bMarginLeft)
				targetFrame.Width -= 258f;
			if (bMarginRight)
				targetFrame.Width -= 258f;
			scrollView.Frame = targetFrame;
		}

		/// <summary>
		/// Docks a floating palette window into a split view. It does nothing when the window is
		/// hidden, while loupe locking is active, or while a palette is being removed.
		/// </summary>
		private void PaletteAdd(NSSplitView to, CtmPaletteDialogController from)
		{
			if (!from.Window.IsVisible || IsLoupeLocking || m_bPaletteRemoving)
			{
				return;
			}
			// A controller that is none of the three known ones falls back to PALETTE1.
			var ptype = CtmSectionBar.PALETTE_TYPE.PALETTE1;
			if (from == m_AdjustPalette1Controller)
			{
				ptype = CtmSectionBar.PALETTE_TYPE.PALETTE1;
			}
			else if (from == m_AdjustPalette2Controller)
			{
				ptype = CtmSectionBar.PALETTE_TYPE.PALETTE2;
			}
			else if (from == m_Guide)
			{
				ptype = CtmSectionBar.PALETTE_TYPE.GUIDE;
			}
			// Only the first subview of the window's content is moved. A window with empty content
			// is left as it is and is not marked as docked.
			if (from.Window.ContentView.Subviews.Length > 0)
			{
				var palette = from.Window.ContentView.Subviews[0] as CtmPaletteCtrl;
				from.Window_OrderOut(this);
				palette.RemoveFromSuperview();
				palette.PaletteType = ptype;
				AddPaletteCtrl2SplitView(to, palette);
				from.IsDocking = true;
				// Remembers the side, so PalettesRestore and PalettesRestoreInit can later put the
				// palette back into the same split.
				from.IsDockRight = to == splitR;

				palette.PaletteRemove += new PaletteRemoveEventHandler(HandlePaletteRemove);
			}
		}

		/// <summary>
		/// Undocks the first palette of the given type from the split view back into its own
		/// window. It returns true only when one was found. An unknown type leaves wndController as
		/// passed in, and loupe locking blocks the whole operation.
		/// </summary>
		private bool PaletteRemove(NSSplitView fromSplitView, CtmSectionBar.PALETTE_TYPE removeType, ref CtmPaletteDialogController wndController)
		{
			if (IsLoupeLocking)
			{
				return false;
			}
			bool retVal = false;
			switch (removeType)
			{
				case CtmSectionBar.PALETTE_TYPE.PALETTE1:
					wndController = m_AdjustPalette1Controller;
					break;
				case CtmSectionBar.PALETTE_TYPE.PALETTE2:
					wndController = m_AdjustPalette2Controller;
					break;
				case CtmSectionBar.PALETTE_TYPE.GUIDE:
					wndController = m_Guide;
					break;
				default:
					break;
			}
			for (int i = 0; i < fromSplitView.Subviews.Length; i++)
			{
				var palette = fromSplitView.Subviews[i] as CtmPaletteCtrl;
				if (palette.PaletteType == removeType)
				{
					// Unsubscribes before detaching, so the palette's remove event no longer
					// reaches this window while it floats.
					palette.PaletteRemove -= new PaletteRemoveEventHandler(HandlePaletteRemove);
					palette.RemoveFromSuperview();
					palette.Frame = wndController.Window.ContentView.Frame;
					wndController.Window.ContentView.AddSubview(palette);
					wndController.Window_OrderFront(this);
					// IsDockRight is left unchanged, so the last docked side is still known for a
					// later re-dock.
					wndController.IsDocking = false;

					// フォーカスを外す。外さないと、編集ボックスの色が異なり見にくい。
					wndController.Window.MakeFirstResponder(null);

					retVal = true;
					break;
				}
			}
			return retVal;
		}

		/// <summary>
		/// Detaches every docked palette on both sides into m_tmpSplitContents without hiding it,
		/// so PalettesRestore can put each one back. The scan runs from the last subview down, so
		/// removing a view does not shift the indexes still to be visited.
		/// </summary>
		private void PalettesSave()
		{
			CtmPaletteCtrl palette;
			//最後のelementから確認
			for (int i = splitL.Subviews.Length - 1; i >= 0; i--)
			{
				palette = splitL.Subviews[i] as CtmPaletteCtrl;
				PaletteSave(palette.PaletteType, false, false);
			}
			for (int i = splitR.Subviews.Length - 1; i >= 0; i--)
			{
				palette = splitR.Subviews[i] as CtmPaletteCtrl;
				PaletteSave(palette.PaletteType, true, false);
			}
		}

		/// <summary>
		/// Detaches every palette of the given type from one side and stashes it in
		/// m_tmpSplitContents. It is hidden by default, and PalettesRestore skips hidden palettes.
		/// The result is null when the split view is empty.
		/// </summary>
		private CtmPaletteCtrl PaletteSave(CtmSectionBar.PALETTE_TYPE removeType, bool bfromRight, bool bSetHidden = true)
		{
			CtmPaletteCtrl retVal = null;
			var splitView = bfromRight ? splitR : splitL;

			//最後のelementから確認
			for (int i = splitView.Subviews.Length - 1; i >= 0; i--)
			{
				retVal = splitView.Subviews[i] as CtmPaletteCtrl;
				if (retVal.PaletteType == removeType)
				{
					if(bSetHidden)
						retVal.Hidden = true;
					m_tmpSplitContents.Add(retVal);
					retVal.PaletteRemove -= new PaletteRemoveEventHandler(HandlePaletteRemove);
					retVal.RemoveFromSuperview();
				}
			}
			return retVal;
		}

		/// <summary>
		/// Re-docks stashed palettes in reverse order, so RemoveAt(i) leaves the lower indexes
		/// valid. Hidden palettes, and palette 2 without valid panels, stay in the stash. Each of
		/// the others returns to the side its controller records.
		/// </summary>
		private void PalettesRestore()
		{
			//最後のelementから確認
			for (int i = m_tmpSplitContents.Count - 1; i >= 0; i--)
			{
				var pal = m_tmpSplitContents[i];
				if (pal.Hidden) //非表示
					continue;
				NSSplitView fromSplitView = null;
				switch (pal.PaletteType)
				{
					case CtmSectionBar.PALETTE_TYPE.PALETTE1:
						fromSplitView = m_AdjustPalette1Controller.IsDockRight ? splitR : splitL;
						break;
					case CtmSectionBar.PALETTE_TYPE.PALETTE2:
						fromSplitView = m_AdjustPalette2Controller.IsDockRight ? splitR : splitL;
						break;
					case CtmSectionBar.PALETTE_TYPE.GUIDE:
						fromSplitView = m_Guide.IsDockRight ? splitR : splitL;
						break;
				}
				// margin作成の為、一旦処理せずに実施
				if ((pal.PaletteType == CtmSectionBar.PALETTE_TYPE.PALETTE2) && !m_AdjustPalette2Controller.IsValidPanels())
					continue;
				m_tmpSplitContents.RemoveAt(i);
				// XMLファイルにサイズがminのサイズより小さい値が入っていた場合は修正する
				float minWidthPalette = 250f;
				if ((nfloat)minWidthPalette > pal.Frame.Width)
				{
					var frame = pal.Frame;
					frame.Width = minWidthPalette;
					pal.SetFrameSize(frame.Size);
				}
				AddPaletteCtrl2SplitView(fromSplitView, pal);
				pal.PaletteRemove += new PaletteRemoveEventHandler(HandlePaletteRemove);
			}
		}

		/// <summary>
		/// Inserts a palette so the split keeps the order palette 1, palette 2, guide, and returns
		/// the palette's index. If the palette is not found, Subviews.Length is returned. An empty
		/// split simply appends the palette.
		/// </summary>
		private int AddPaletteCtrl2SplitView(NSSplitView splitView, CtmPaletteCtrl paletteCtrl)
		{
			// for add
			NSWindowOrderingMode subviewOrder = NSWindowOrderingMode.Above;
			NSView subviewTarget = null;

			// define add position
			switch (paletteCtrl.PaletteType)
			{
				case CtmSectionBar.PALETTE_TYPE.PALETTE1:
					if (splitView.Subviews.Length > 0)
					{
						// Placing palette 1 below the current first subview makes it the new first
						// entry.
						subviewOrder = NSWindowOrderingMode.Below;
						subviewTarget = splitView.Subviews[0] as CtmPaletteCtrl;
					}
					break;
				case CtmSectionBar.PALETTE_TYPE.PALETTE2:
					if (splitView.Subviews.Length > 0)
					{
						var palPosItem = splitView.Subviews[0] as CtmPaletteCtrl;
						// Palette 2 goes after palette 1 when palette 1 is first, and otherwise
						// before the first entry. For example, adding it to [GUIDE] gives
						// [PALETTE2, GUIDE] and returns 0.
						if (palPosItem.PaletteType == CtmSectionBar.PALETTE_TYPE.PALETTE1)
						{
							subviewOrder = NSWindowOrderingMode.Above;
						}
						else
						{
							subviewOrder = NSWindowOrderingMode.Below;
						}
						subviewTarget = palPosItem;
					}
					break;
				case CtmSectionBar.PALETTE_TYPE.GUIDE:
					if (splitView.Subviews.Length > 0)
					{
						// The guide is placed above the last subview, making it the last entry.
						subviewTarget = splitView.Subviews[splitView.Subviews.Length - 1];
					}
					break;
				default:
					break;
			}

			splitView.AddSubview(paletteCtrl, subviewOrder, subviewTarget);

			int indexRet = 0;
			for (; indexRet < splitView.Subviews.Length; indexRet++)
			{
				if (splitView.Subviews[indexRet] == paletteCtrl)
				{
					break;
				}
			}
			return indexRet;
		}

		/// <summary>
		/// Re-docks the first stashed palette of the given type to the chosen side and makes it
		/// visible again. It does nothing when no palette of that type is stashed.
		/// </summary>
		private void PaletteRestore(CtmSectionBar.PALETTE_TYPE restoreType, bool btoRight)
		{
			CtmPaletteCtrl targetPalette = null;
			for (int i = 0; i < m_tmpSplitContents.Count; i++)
			{
				if (m_tmpSplitContents[i].PaletteType == restoreType)
				{
					targetPalette = m_tmpSplitContents[i];
					m_tmpSplitContents.RemoveAt(i);
					break;
				}
			}
			if (targetPalette == null)
			{
				return;
			}
			targetPalette.Hidden = false;
			AddPaletteCtrl2SplitView(btoRight?splitR:splitL,targetPalette);
			targetPalette.PaletteRemove += new PaletteRemoveEventHandler(HandlePaletteRemove);
		}

		public void PaletteRestore(CtmPaletteDialogController from, bool bDocking, bool bRight)
		{
			System.Console.WriteLine("★★ PaletteRestore() in --- target=" + from);
			// Only a docking request is acted on. The split and the controller are bundled into
			// one object, and the exported selector is performed with zero delay, so the docking
			// runs on a later run-loop pass and not inside this call.
			if (bDocking) {
				var sel = new ObjCRuntime.Selector("palletteRestore:withObject:");
				if (RespondsToSelector(sel)) {
					PerformSelector(sel, new PaletteRestoreTarget(bRight ? splitR : splitL, from), 0.0);
                }
			}
		}

		/// <summary>
		/// Carries the target split view and palette controller as the single object argument of
		/// the delayed selector. The handle and flag constructors are the usual NSObject binding
		/// constructors.
		/// </summary>
		private class PaletteRestoreTarget : NSObject
		{
			public NSSplitView splitView { set; get; }
			public CtmPaletteDialogController restoreTarget { set; get; }
			public PaletteRestoreTarget(NSObjectFlag t)
			: base(t) { }
			public PaletteRestoreTarget(IntPtr handle)
			: base(handle) { }
			public PaletteRestoreTarget(NSSplitView view, CtmPaletteDialogController target)
			{
				splitView = view;
				restoreTarget = target;
			}
		}

		[Export("palletteRestore:withObject:")]
		private void HandlePaletteRestore(PaletteRestoreTarget target, NSObject sender) {

			// PaletteAdd's own checks still apply here. Margins are recalculated with bResign
			// true, so the newly docked palette gets its column.
			PaletteAdd(target.splitView, target.restoreTarget);
			updateDockingPalette(true);
		}

		public bool bLoadedPreference { get { return m_bLoadedPreference; } }

        private void PalettesRestoreInit()
        {
            // Preferences give the starting values. Once preferences have been loaded, the current
            // show flags take over, and once a controller's window has been shown, its live
            // docking state takes over.
            bool bPalette1 = RevWindowPreference.bOpenAdjustPalette1;
            bool bGuide = RevWindowPreference.bOpenDispGuidePalette;
            bool bDocking1 = RevWindowPreference.bDockingAdjustPalette1;
            bool bRight1 = RevWindowPreference.bDockingAdjustPalette1Pos;
            bool bDocking2 = RevWindowPreference.bDockingAdjustPalette2;
            bool bRight2 = RevWindowPreference.bDockingAdjustPalette2Pos;
            bool bDockingGuide = RevWindowPreference.bDockingGuide;
            bool bRightGuide = RevWindowPreference.bDockingGuidePos;

            if(bLoadedPreference) {
                bPalette1 = m_bShowHideAdjust;
                bGuide = m_bShowHideGuide;
            }

            if(m_AdjustPalette1Controller.ShowWindowCalled){
                bDocking1 = m_AdjustPalette1Controller.IsDocking;
                bRight1 = m_AdjustPalette1Controller.IsDockRight;
            }
            if (m_AdjustPalette2Controller.ShowWindowCalled) {
                bDocking2 = m_AdjustPalette2Controller.IsDocking;
                bRight2 = m_AdjustPalette2Controller.IsDockRight;
            }
            if (m_Guide.ShowWindowCalled) {
                bDockingGuide = m_Guide.IsDocking;
                bRightGuide = m_Guide.IsDockRight;
            }

            bool bleftMargin = false;
            bool brightMargin = false;
            
            if (bPalette1 && bDocking1)
            {
                if (bRight1)
                    brightMargin = true;
                else
                    bleftMargin = true;
            }
            // Palette 2's column depends on palette 1 being shown, and it is reserved only for X3F
            // and X3I items.
            if (bPalette1 && bDocking2)
            {
                if (BusinessLogic.isX3F(m_item) || BusinessLogic.isX3I(m_item)) {
                    if (bRight2)
                        brightMargin = true;
                    else
                        bleftMargin = true;
                }
            }
            if (bGuide && bDockingGuide)
            {
                if (bRightGuide)
                    brightMargin = true;
                else
                    bleftMargin = true;
            }

			var scrollView = (NSView)pictureBoxController.View.EnclosingScrollView;
			var scrollFrame = scrollView.Frame;
			scrollFrame.X = 0;
			scrollFrame.Width = Window.Frame.Width;

			// The layout matches updateDockingPalette: each used side is 258 points wide and the
			// scroll view gets the rest. With a 1000-point window and only the left margin, the
			// scroll view starts at 258 with width 742.
			float fPanelWidth = 258f;
			var targetFrame = scrollFrame;
			targetFrame.Width = (bleftMargin? fPanelWidth : 0f);
			splitL.Superview.Frame = targetFrame;
			targetFrame.Width = (brightMargin ? fPanelWidth : 0f);
			targetFrame.X = scrollFrame.Width - targetFrame.Width;
			splitR.Superview.Frame = targetFrame;

			targetFrame.X = (bleftMargin ? fPanelWidth : 0f);
			targetFrame.Width = scrollFrame.Width;
			if (bleftMargin)
				targetFrame.Width -= fPanelWidth;
			if (brightMargin)
				targetFrame.Width -= fPanelWidth;
            scrollView.Frame = targetFrame;
        }
    }
}
