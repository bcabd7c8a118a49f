/*
 * Builds image-processing requests for one review window and handles its rotate, mark, lock and
 * X3F-section actions. The three request methods fill the shared m_AdjustParam with output size,
 * loupe rectangle, developing designation and ulFieldPresents change bits, along with window ID,
 * cancel callback, binning and GPU settings. They then pass a clone to m_MP.getEditImage with the
 * progress and edit-end callbacks, and clear the change bits afterwards. Rotation goes through
 * lotateFileFunc, which rewrites an orientation tag in the file header, updates eRotate and the
 * shown images through updateRotate, and then calls getEditImageRequest; if that is not possible,
 * it falls back to a save dialog. Per-window data is read from
 * reviewWindowInfoItemArray[ManageNumber - 1], so ManageNumber is 1-based.
 */
using System;
using System.Threading;
using System.Drawing;
using System.Drawing.Imaging;
using AppKit;
using CoreGraphics;
using CoreText;
using Foundation;
using ObjCRuntime;
using LanveNor.Manager.FileIOManager;
using LanveNor.Ui.Control;
using LanveNor.Ui.Common;
using LanveNor.Main.MainProcess;
using LanveNor.Common;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.View;
using LanveNor.Ui.PrefAdjustParam;

namespace LanveNor.Ui.Forms
{
    public partial class ReviewWindowController : NSWindowController, IWindowDelegate, IToolbarItemValidation, IErrDialogObserver
    {



        #region Properties



        #region Controller

        /// <summary>
        /// Get other window adjust param getter.
        /// </summary>
        /// <value>The get adjust paqram.</value>
        public ClassAdjustmentParameters AdjustParam { get { return m_AdjustParam; } }


        #endregion Controller



		#endregion Properties

		 
		#region Functions


		#region Image Amended

		/// <summary>
		/// Sends an edit request for the event eID. It returns early when another window is the
		/// last active one. It also defers when the window is not in E_WAITING: in that case it
		/// records the request size in the backup parameters, sets m_bAdjustParamBackup and updates
		/// m_AdjustParam's size, but does not call getEditImage.
		/// </summary>
		private void getEditImageRequest(E_RPEventID eID)
		{
            // A lastActiveWindowNo of 0 lets every window through; any other value lets only the
            // matching window through, e.g. a value of 2 blocks the window whose ManageNumber is
            // 1.
            if ((m_MP.reviewWindowInfoManagement.lastActiveWindowNo != 0) && (m_MP.reviewWindowInfoManagement.lastActiveWindowNo != ManageNumber))
            {
                return;
            }
			if (m_eRevWindowSts != E_RevWindowStatus.E_WAITING)
			{
				// Only WB and color events change m_AdjustParamBackup; other events only set the
				// flag below.
				setRequestProcessEventBuckUpOnRequesting(eID);
				m_bAdjustParamBackup = true;
				setRequestProcessImageSize(ref m_AdjustParam, eID);
				return;
			}
			setRequestProcessImageSize(ref m_AdjustParam, eID);
			// These fields are stamped on every request because getEditImage receives a clone
			// taken after this point.
			m_AdjustParam.usWindowID = (ushort)this.ManageNumber;
            MainProcess.CancelManager.funcCancelCallBack = m_funcCancelCallBack;
			m_AdjustParam.eBinningSetting = m_eBinningSetting;
			m_AdjustParam.bGPUProcessing = m_bGPUProcessing;
			m_AdjustParam.stSavedGPUCard = m_stGPU;
			// RAW and RAW3 files pass rvToolController.FilterMode as an extra argument; every
			// other file type uses the overload without it.
			if ((m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FILE_TYPE_RAW3) ||
				(m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FILE_TYPE_RAW))
			{
				// A clone of m_AdjustParam is handed over, and the change bits are cleared on
				// m_AdjustParam only after the call returns.
				m_MP.getEditImage(eID, m_AdjustParam.clone(), m_item.imageFileInfoItem.imageFileInfo,
								  new MainProcess.funcProgressBarPtr(ProgressBarCallBack),
								  new MainProcess.funcImageEditEndPtr(ImageEditEndCallBack),
									m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[ManageNumber - 1].cpInputImage, m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[ManageNumber - 1].cpLensInfo,
									m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[ManageNumber - 1].rcInputImagePixel, this, rvToolController.FilterMode);
			}
			else
			{
				m_MP.getEditImage(eID, m_AdjustParam.clone(), m_item.imageFileInfoItem.imageFileInfo,
								  new MainProcess.funcProgressBarPtr(ProgressBarCallBack),
								  new MainProcess.funcImageEditEndPtr(ImageEditEndCallBack),
								  m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[ManageNumber - 1].cpInputImage,
								  m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[ManageNumber - 1].cpLensInfo,
								  m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[ManageNumber - 1].rcInputImagePixel, this);
			}
			// For a gamma request only bits 0 and 1 of ulFieldPresents0 are cleared, the bits the
			// size code sets for width and height changes. For example, 0x7 becomes 0x4, so the
			// rotate bit 4u set by updateRotate survives. Every other event clears all four words.
			if (eID == E_RPEventID.E_RP_ID_GAMMA_ADJ)
			{
				m_AdjustParam.ulFieldPresents0 &= 0xFFFFFFFE;
                m_AdjustParam.ulFieldPresents0 &= 0xFFFFFFFD;
			}
			else
			{
				m_AdjustParam.ulFieldPresents0 = 0;
				m_AdjustParam.ulFieldPresents1 = 0;
				m_AdjustParam.ulFieldPresents2 = 0;
				m_AdjustParam.ulFieldPresents3 = 0;
			}
		}


		/// <summary>
		/// Sends a picker-style edit request carrying eType and a pixel position. It uses the same
		/// active-window gate as getEditImageRequest but has no waiting-state check. It sets the
		/// size here instead of calling setRequestProcessImageSize.
		/// </summary>
		private void getEditImageRequestWithPicker(E_SELF_ADJ eType, ushort usPositionX, ushort usPositionY)
		{
            if ((m_MP.reviewWindowInfoManagement.lastActiveWindowNo != 0) && (m_MP.reviewWindowInfoManagement.lastActiveWindowNo != ManageNumber))
            {
                return;
            }
            // The untitled tool state is confirmed before the parameters are read and sent.
            confirmRvToolsUntitled();
			// The inner non-locked branch is identical to the outer else branch, so a change to
			// one of them needs the same change in the other.
			if (eLoupeLockMode == ELoupeLockMode.E_LOUPE_MODE_LOCK_ON || ((m_mouseSts == MouseState.NONE) && (ELoupeMode.E_LOUPE_MODE_ON == pictureBoxController.LoupeMode)))
			{
				if (eLoupeLockMode != ELoupeLockMode.E_LOUPE_MODE_LOCK_ON)
				{
                    if (m_bFullResMode)
                    {
                        // Full-resolution mode gives designation 1 and normal view gives 0; a
                        // locked loupe gives 3 below.
                        m_AdjustParam.uiDevelopingDesignation = 1;
                    }
                    else
                    {
                        m_AdjustParam.uiDevelopingDesignation = 0;
                    }
					// With no locked loupe, all four edges of rcLoupeLockImagePixel are set to -1.
					m_AdjustParam.rcLoupeLockImagePixel.top = -1;
					m_AdjustParam.rcLoupeLockImagePixel.left = -1;
					m_AdjustParam.rcLoupeLockImagePixel.right = -1;
					m_AdjustParam.rcLoupeLockImagePixel.bottom = -1;
					var size = pictureBoxController.PixelSize;
					// The picture box pixel size is converted by CalcuImageSize and then truncated
					// to ushort for both the compare and the store.
					size = CalcuImageSize(size.Width, size.Height);
					// Bit 0 (width) and bit 1 (height) of ulFieldPresents0 are set only when the
					// value changes. For example, a stored width of 1200 against a new 1200.0 sets
					// nothing.
					if (m_AdjustParam.usWidth != (ushort)size.Width)
					{
						m_AdjustParam.ulFieldPresents0 |= 1u;
					}
					if (m_AdjustParam.usHeight != (ushort)size.Height)
					{
						m_AdjustParam.ulFieldPresents0 |= 2u;
					}
					m_AdjustParam.usWidth = (ushort)size.Width;
					m_AdjustParam.usHeight = (ushort)size.Height;
				}
				else
				{
					// In locked mode the request covers only the loupe rectangle, and both size
					// bits are forced on.
					m_AdjustParam.uiDevelopingDesignation = 3;
					// Worked example with X=10.4, Y=20.6, W=100.5, H=50: top becomes 21, left 10,
					// right Round(110.9)=111 and bottom 71. Math.Round rounds a midpoint to even,
					// so the width of 100.5 becomes 100.
					m_AdjustParam.rcLoupeLockImagePixel.top = (int)Math.Round(m_LoupeRect.Y);
					m_AdjustParam.rcLoupeLockImagePixel.left = (int)Math.Round(m_LoupeRect.X);
					m_AdjustParam.rcLoupeLockImagePixel.right = (int)Math.Round(m_LoupeRect.X + m_LoupeRect.Width);
					m_AdjustParam.rcLoupeLockImagePixel.bottom = (int)Math.Round(m_LoupeRect.Y + m_LoupeRect.Height);
					m_AdjustParam.ulFieldPresents0 |= 1u;
                    m_AdjustParam.ulFieldPresents0 |= 2u;
					m_AdjustParam.usWidth = (ushort)Math.Round(m_LoupeRect.Width);
					m_AdjustParam.usHeight = (ushort)Math.Round(m_LoupeRect.Height);
				}
			}
			else
			{
                if (m_bFullResMode)
                {
                    m_AdjustParam.uiDevelopingDesignation = 1;
                }
                else
                {
                    m_AdjustParam.uiDevelopingDesignation = 0;
                }
				m_AdjustParam.rcLoupeLockImagePixel.top = -1;
				m_AdjustParam.rcLoupeLockImagePixel.left = -1;
				m_AdjustParam.rcLoupeLockImagePixel.right = -1;
				m_AdjustParam.rcLoupeLockImagePixel.bottom = -1;
				var size = pictureBoxController.PixelSize;
				size = CalcuImageSize(size.Width, size.Height);
				if (m_AdjustParam.usWidth != (ushort)size.Width)
				{
					m_AdjustParam.ulFieldPresents0 |= 1u;
				}
				if (m_AdjustParam.usHeight != (ushort)size.Height)
				{
					m_AdjustParam.ulFieldPresents0 |= 2u;
				}
				m_AdjustParam.usWidth = (ushort)size.Width;
				m_AdjustParam.usHeight = (ushort)size.Height;
			}
			m_AdjustParam.usWindowID = (ushort)this.ManageNumber;
			MainProcess.CancelManager.funcCancelCallBack = m_funcCancelCallBack;
			m_AdjustParam.eBinningSetting = m_eBinningSetting;
			m_AdjustParam.bGPUProcessing = m_bGPUProcessing;
			m_AdjustParam.stSavedGPUCard = m_stGPU;
			// This overload takes no event ID; it takes the picker type and position instead.
			m_MP.getEditImage(m_AdjustParam.clone(), m_item.imageFileInfoItem.imageFileInfo,
							  new MainProcess.funcProgressBarPtr(ProgressBarCallBack),
							  new MainProcess.funcImageEditEndPtr(ImageEditEndCallBack),
							  m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[ManageNumber - 1].cpInputImage,
							  m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[ManageNumber - 1].cpLensInfo,
							  m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[ManageNumber - 1].rcInputImagePixel,
							  eType, usPositionX, usPositionY);
			// All change bits are cleared once the request is handed over, so the next request
			// flags only new changes.
			m_AdjustParam.ulFieldPresents0 = 0;
            m_AdjustParam.ulFieldPresents1 = 0;
            m_AdjustParam.ulFieldPresents2 = 0;
            m_AdjustParam.ulFieldPresents3 = 0;
		}

        /// <summary>
        /// Sends the first request for a newly shown image with E_RP_ID_INIT. Unlike the other
        /// request methods, it has no active-window gate and no waiting-state check. It clears this
        /// window's undo/redo buffer and snapshots the current parameters as the old parameters
        /// before sending.
        /// </summary>
        private void getEditImageRequestFirst(EmFilterMode filterMode)
        {
            // The auto-adjust parameters are copied into a local and passed to getEditImage by
            // ref.
            var AutoAdjParam = m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[ManageNumber - 1].clsAutoAdjustmentParameters;
            // INIT is not the gamma event, so this takes the view-size path unless the loupe is
            // locked.
            setRequestProcessImageSize(ref m_AdjustParam, E_RPEventID.E_RP_ID_INIT);
            // Upon first display of the target image, it is unnecessary to execute the [Undo] of the previous image.
            m_MP.clearUndoRedoBuffer(ManageNumber - 1);
            // [Undo] adjustment parameter setting
            m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[ManageNumber - 1].clsOldAdjustmentParameters = 
                m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[ManageNumber - 1].clsAdjustmentParameters.clone();
            // The slot index ManageNumber - 1 is used above, while usWindowID carries ManageNumber
            // itself.
            m_AdjustParam.usWindowID = (ushort)this.ManageNumber;
            // m_FirstRequestDone is set before getEditImage is called.
            m_FirstRequestDone = true;
            MainProcess.CancelManager.funcCancelCallBack = m_funcCancelCallBack;
            m_AdjustParam.eBinningSetting = m_eBinningSetting;
            m_AdjustParam.bGPUProcessing = m_bGPUProcessing;
            m_AdjustParam.stSavedGPUCard = m_stGPU;
            // IntPtr.Zero is passed where the other requests pass the window's cpInputImage.
            m_MP.getEditImage(E_RPEventID.E_RP_ID_INIT, m_AdjustParam.clone(), m_item.imageFileInfoItem.imageFileInfo,
                              new MainProcess.funcProgressBarPtr(ProgressBarCallBack),
                              new MainProcess.funcImageEditEndPtr(ImageEditEndCallBack),
                              IntPtr.Zero,
                              m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[ManageNumber - 1].cpLensInfo,
                              m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[ManageNumber - 1].rcInputImagePixel,
                              filterMode, ref AutoAdjParam, this);
            m_AdjustParam.ulFieldPresents0 = 0;
            m_AdjustParam.ulFieldPresents1 = 0;
            m_AdjustParam.ulFieldPresents2 = 0;
            m_AdjustParam.ulFieldPresents3 = 0;
        }

        /// <summary>
        /// Set the image size according to the parameter at the time of the image request.
        /// </summary>
        /// <param name="param">Parameters.</param>
        /// <param name="eId">Image request Event ID.</param>
        private void setRequestProcessImageSize(ref ClassAdjustmentParameters param, E_RPEventID eId)
        {
			// Gamma requests and locked-loupe requests size from the loupe rectangle. They do so
			// only when the mouse is idle with the loupe on, or when IsLoupeLocking is true; if
			// neither holds, param is left unchanged. All other requests size from the picture box
			// view.
			if (eId == E_RPEventID.E_RP_ID_GAMMA_ADJ || eLoupeLockMode == ELoupeLockMode.E_LOUPE_MODE_LOCK_ON)
			{
                if ((m_mouseSts == MouseState.NONE && (ELoupeMode.E_LOUPE_MODE_ON == pictureBoxController.LoupeMode)) || IsLoupeLocking)
				{
					if (eLoupeLockMode == ELoupeLockMode.E_LOUPE_MODE_LOCK_ON)
					{
						// The locked loupe gets designation 3 and a loupe that is on but not
						// locked gets 2. In this path rcLoupeLockImagePixel is not touched.
						param.uiDevelopingDesignation = 3;
                    }
					else
					{
						param.uiDevelopingDesignation = 2;
                    }
					param.ulFieldPresents0 |= 1u;
					param.ulFieldPresents0 |= 2u;
					param.usWidth = (ushort)Math.Round(m_LoupeRect.Width);
					param.usHeight = (ushort)Math.Round(m_LoupeRect.Height);
					// Returning here skips the view-size path below.
					return;
				}
			}
			else
			{
				if (m_bFullResMode)
				{
					param.uiDevelopingDesignation = 1;
				}
				else
				{
					param.uiDevelopingDesignation = 0;
				}
				param.rcLoupeLockImagePixel.top = -1;
				param.rcLoupeLockImagePixel.left = -1;
				param.rcLoupeLockImagePixel.right = -1;
				param.rcLoupeLockImagePixel.bottom = -1;
				var size = pictureBoxController.PixelSize;
				size = CalcuImageSize(size.Width, size.Height);
				// Width and height are assigned only when they differ, which ends with the same
				// values as assigning them unconditionally.
				if (param.usWidth != (ushort)size.Width)
				{
					param.ulFieldPresents0 |= 1u;
					param.usWidth = (ushort)size.Width;
				}
				if (param.usHeight != (ushort)size.Height)
				{
	                param.ulFieldPresents0 |= 2u;
					param.usHeight = (ushort)size.Height;
				}
			}
		}

		/// <summary>
		/// Set View Trigger at Waiting State.
		/// </summary>
		/// <param name="eId">Image request Event ID.</param>
		private void setRequestProcessEventBuckUpOnRequesting(E_RPEventID eId)
		{
			// Only WB and color events update m_AdjustParamBackup; all other events leave it
			// unchanged.
			switch (eId)
			{
				case E_RPEventID.E_RP_ID_WB_ADJ:
				case E_RPEventID.E_RP_ID_COLOR_ADJ:
                    setRequestProcessImageSize(ref m_AdjustParamBackup, eId);
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Get the pixel size of the reviewed image.
		/// </summary>
		/// <returns>Image size, or empty when the file type is not supported.</returns>
		private CGSize getRevImageSize()
		{
			// File types other than RAW, RAW3, JPEG and TIFF return CGSize.Empty, with width and
			// height both 0.
			CGSize imageSize = CGSize.Empty;
			ImageFileInfo imageFileInfo = m_item.imageFileInfoItem.imageFileInfo;
			if (imageFileInfo.FileType == EmFileType.FILE_TYPE_RAW || imageFileInfo.FileType == EmFileType.FILE_TYPE_RAW3)
			{
				// RAW sizes come from the header's imageRows and imageColumns, in the order
				// written here.
				imageSize = new CGSize((float)imageFileInfo.FileHeader.imageRows, (float)imageFileInfo.FileHeader.imageColumns);
			}
			else if (imageFileInfo.FileType == EmFileType.FILE_TYPE_JPEG)
			{
				// The JPEG size is read from the file at m_item.FileName rather than from the
				// header.
				System.Drawing.Size jpegSize = new FileIOJpgInfo().getJpegImageSize(m_item.FileName);
				imageSize = new CGSize((float)jpegSize.Width, (float)jpegSize.Height);
			}
			else if (imageFileInfo.FileType == EmFileType.FILE_TYPE_TIFF)
			{
				ushort tagWidth = 0;
				ushort tagHeight = 0;
				// The TIFF tags are read into ushort values and the return codes are ignored, so a
				// failed read leaves that dimension at 0.
				imageFileInfo.getTagValue(EmTagID.IMAGE_WIDTH, ref tagWidth);
				imageFileInfo.getTagValue(EmTagID.IMAGE_LENGTH, ref tagHeight);
				imageSize.Width = tagWidth;
				imageSize.Height = tagHeight;
			}
			return imageSize;
		}

		#endregion Image Amended



		#region Rotation

		/// <summary>
		/// For right button.
		/// </summary>
		/// <param name="activeFlg">In pre-rotation image display window group, when there is a focused state, only the focused thumbnail image is rotated.</param>
		public void RightRotateFunc(bool activeFlg)
		{
            // The rotate request is ignored while the loupe lock is on. Otherwise the right button
            // passes RevWin_Right with Rotate270FlipNone and isFromMain false.
            if (m_eLoupeLockMode != ELoupeLockMode.E_LOUPE_MODE_LOCK_ON)
            {
                lotateFileFunc(enumRotateActionType.RevWin_Right, System.Drawing.RotateFlipType.Rotate270FlipNone, activeFlg, false);
            }
            
		}

		/// <summary>
		/// For left button.
		/// </summary>
		/// <param name="activeFlg">In pre-rotation image display window group, when there is a focused state, only the focused thumbnail image is rotated.</param>
		public void LeftRotateFunc(bool activeFlg)
		{
            // Same guard as RightRotateFunc; the left button passes RevWin_Left with
            // Rotate90FlipNone.
            if (m_eLoupeLockMode != ELoupeLockMode.E_LOUPE_MODE_LOCK_ON)
            {
                lotateFileFunc(enumRotateActionType.RevWin_Left, System.Drawing.RotateFlipType.Rotate90FlipNone, activeFlg, false);
            }

		}

        /// <summary>
        /// Only the main window rotates (right).
        /// </summary>
        /// <param name="activeFlg">In pre-rotation image display window group, when there is a focused state, only the focused thumbnail image is rotated.</param>
        public void FromMainRotateR(bool activeFlg)
        {
            // There is no loupe-lock guard here. MainWin_Chg makes this window match the rotation
            // already stored in the file, and the flip type is used only for the displayed images.
            lotateFileFunc(enumRotateActionType.MainWin_Chg, System.Drawing.RotateFlipType.Rotate270FlipNone, activeFlg, true);
        }

        /// <summary>
        /// Only the main window rotates (left).
        /// </summary>
        /// <param name="activeFlg">In pre-rotation image display window group, when there is a focused state, only the focused thumbnail image is rotated.</param>
        public void FromMainRotateL(bool activeFlg)
        {
            lotateFileFunc(enumRotateActionType.MainWin_Chg, System.Drawing.RotateFlipType.Rotate90FlipNone, activeFlg, true);
        }

        /// <summary>
        /// Rotate image.
        /// </summary>
        /// <param name="eRotateActionType">Rotation operation type.</param>
        /// <param name="defaultRotateFlipType">Default rotation destination type.</param>
        /// <param name="activeFlg">In pre-rotation image display window group, when there is a focused state, only the focused thumbnail image is rotated.</param>
        /// <param name="isFromMain">Whether this call came from main window.</param>
        private void lotateFileFunc(enumRotateActionType eRotateActionType, System.Drawing.RotateFlipType defaultRotateFlipType, bool activeFlg, bool isFromMain)
        {
            // Logs the processing state before the guard below evaluates it.
            LanveNorUtility.Log("★★★ start lotateFileFunc and requestProcess is " + m_MP.checkFuncImage().ToString(), false);
            // A rotation started from this window is dropped while m_MP.checkFuncImage() is true
            // and the current request parameters already flag a rotation. Calls from the main
            // window pass through either way.
            if(m_MP.checkFuncImage() &&
                SetAdjustmentParameters.IsFieldPresents(m_MP.CurrentAdjustParam, EAdjustmentParameters.E_ADJ_PR_PARAM_IDROTATE) &&
                !isFromMain)
            {
                LanveNorUtility.Log("■■■ return without rotate!!!", false);
                return;
            }
            ImageFileInfo imageFileInfo = m_item.imageFileInfoItem.imageFileInfo;
            ushort tagRotateJPEG = 0;
            // The orientation tag is read for every file type, and the return code is ignored. A
            // failed read leaves the value at 0, which sends the call to the save-dialog branch.
            imageFileInfo.getTagValue(EmTagID.ORIENTATION,ref tagRotateJPEG);
            // The tag path needs RAW, RAW3, JPEG, PSD or TIFF and a nonzero orientation; any other
            // case goes to the else branch.
            if ((EmFileType.FILE_TYPE_RAW == imageFileInfo.FileType || EmFileType.FILE_TYPE_RAW3 == imageFileInfo.FileType
                    || (EmFileType.FILE_TYPE_JPEG == imageFileInfo.FileType || EmFileType.FILE_TYPE_PSD == imageFileInfo.FileType
							|| EmFileType.FILE_TYPE_TIFF == imageFileInfo.FileType))
					&& (tagRotateJPEG != 0) )
            {
                // For RAW files the orientation only gates the path; the rotation itself is stored
                // in the USER_MODIFICATION tag as a uint.
                if (EmFileType.FILE_TYPE_RAW == imageFileInfo.FileType || EmFileType.FILE_TYPE_RAW3 == imageFileInfo.FileType)
                {
                    uint tagRotateConstFOVb = 0;
                    // If this tag cannot be read, nothing is written, but the edit request at the
                    // end of the tag path still runs.
                    if (imageFileInfo.getTagValue(EmTagID.USER_MODIFICATION, ref tagRotateConstFOVb) == EmReturn.FUNC_SUCCESS)
                    {
                        switch (eRotateActionType)
                        {
                            case enumRotateActionType.RevWin_Right:
                            case enumRotateActionType.RevWin_Left:
                                bool getRevIndexRotateTypeIsRight = eRotateActionType == enumRotateActionType.RevWin_Right;
                                tagRotateConstFOVb = BusinessLogic.GetRotateNextValueFOVb(tagRotateConstFOVb, getRevIndexRotateTypeIsRight);
                                break;
                            // MainWin_Chg does not change the tag. It returns early, skipping both
                            // the edit request and ResetImageSize, when eRotate already matches
                            // the stored value. Otherwise the unchanged value is written back and
                            // this window takes on that rotation.
                            case enumRotateActionType.MainWin_Chg:
                                ERotate applyMainWindowRotate = BusinessLogic.GetERotateFromConstFOVb(tagRotateConstFOVb);

                                if (m_AdjustParam.eRotate == applyMainWindowRotate)
                                {
                                    return;
                                }
                                break;
                            default:
                                break;
                        }

                        // Only a successful tag write updates the header via setImageHeaderInfo,
                        // sets eRotate and refreshes the shown images.
                        if (imageFileInfo.setTagValue(EmTagID.USER_MODIFICATION, tagRotateConstFOVb) == EmReturn.FUNC_SUCCESS)
                        {
                            Ifd ifd = BusinessLogic.SetIfdTagHead((uint)EmTagID.USER_MODIFICATION, tagRotateConstFOVb);
                            m_MP.setImageHeaderInfo(imageFileInfo, ifd);
                            m_AdjustParam.eRotate = BusinessLogic.GetERotateFromConstFOVb(tagRotateConstFOVb);
                            updateRotate(m_item, eRotateActionType, defaultRotateFlipType);
                        }
                    }
                }
                else
                {
                    // JPEG, PSD and TIFF follow the same steps, using the ushort ORIENTATION tag
                    // and its JPEG-specific conversions.
                    switch (eRotateActionType)
                    {
                        case enumRotateActionType.RevWin_Right:
                        case enumRotateActionType.RevWin_Left:
                            bool getRevIndexRotateTypeIsRight = eRotateActionType == enumRotateActionType.RevWin_Right;
                            tagRotateJPEG = BusinessLogic.GetRotateNextValueJPEG(tagRotateJPEG, getRevIndexRotateTypeIsRight);
                            break;
                        case enumRotateActionType.MainWin_Chg:
                            ERotate applyMainWindowRotate = BusinessLogic.GetERotateFromConstJPEG(tagRotateJPEG);

                            if (m_AdjustParam.eRotate == applyMainWindowRotate)
                            {
                                return;
                            }
                            break;
                        default:
                            break;
                    }

                    if (imageFileInfo.setTagValue(EmTagID.ORIENTATION, tagRotateJPEG) == EmReturn.FUNC_SUCCESS)
                    {
                        Ifd ifd = BusinessLogic.SetIfdTagHead((uint)EmTagID.ORIENTATION, tagRotateJPEG);
                        m_MP.setImageHeaderInfo(imageFileInfo, ifd);
                        m_AdjustParam.eRotate = BusinessLogic.GetERotateFromConstJPEG(tagRotateJPEG);
                        updateRotate(m_item, eRotateActionType, defaultRotateFlipType);
                    }
                }

                // Because the event is not gamma, this request sends the rotate bit set by
                // updateRotate and then clears all change bits.
                getEditImageRequest(E_RPEventID.E_RP_ID_ALL);
            }
            else
            {
				// Loads a preview image and passes it to the app delegate's save dialog together
				// with the flip type, then disposes it.
				Image loadedImage = null;
				m_MP.getPreviewImage(m_item.imageFileInfoItem.imageFileInfo, ref loadedImage);
                showFileSaveDialogByRotate(m_item, loadedImage, defaultRotateFlipType);
				loadedImage.Dispose();
				loadedImage = null;
            }

            // Runs after both the tag path and the save-dialog path, but not after the early
            // returns above.
            m_item.ResetImageSize();
        }

        /// <summary>
        /// Marks the rotation as changed and tells the picture box about it. It then rotates the
        /// shown images only when this file is among the app delegate's safe items, and finally
        /// refreshes all review windows.
        /// </summary>
        private void updateRotate(CtmListViewItem item, enumRotateActionType eRotateActionType, System.Drawing.RotateFlipType defaultRotateFlipType)
        {
            // Bit 2 of ulFieldPresents0 stays set until the next request clears the change bits.
            m_AdjustParam.ulFieldPresents0 |= 4u;

            pictureBoxController.UpdateRotateInfo(defaultRotateFlipType);
            
            var safeItems = (NSApplication.SharedApplication.Delegate as AppDelegate).GetSafeItems();

            // Uses an exact string match on FileName and stops at the first hit.
            var found = false;
            if (safeItems != null)
            foreach (var it in safeItems)
            {
                if (it.FileName.Equals(m_item.FileName))
                {
                    found = true;
                    break;
                }
            }

            if (safeItems != null && 0 < safeItems.Count && found)
            {
                // The two branches differ only in that a window-started rotation also rotates the
                // thumbnail, if one exists.
                if (eRotateActionType == enumRotateActionType.RevWin_Right ||
                eRotateActionType == enumRotateActionType.RevWin_Left)
                {
                    if (m_item.imageFileInfoItem != null && m_item.imageFileInfoItem.imageThumb != null)
                        m_item.imageFileInfoItem.imageThumb.RotateFlip(defaultRotateFlipType);
                    BaseImage.RotateFlip(defaultRotateFlipType);
                    setImageToController(BaseImage, ref pictureBoxController);
                }
                else
                {
                    BaseImage.RotateFlip(defaultRotateFlipType);
                    setImageToController(BaseImage, ref pictureBoxController);
                }
            }

            // Both refresh calls run even when the file was not found among the safe items.
            UpdateAllReviewItemInfo();

            // Update Review Windows
            UpdateReviewWindowRotate();
        }

        /// <summary>
        /// Show save file dialog when image is modified by rotation.
        /// </summary>
        /// <param name="curretViewItem">Selected file info.</param>
        /// <param name="rotatedImage">Image to save.</param>
        /// <param name="rotateFlipType">Target rotate flip type.</param>
        private void showFileSaveDialogByRotate(CtmListViewItem curretViewItem, Image rotatedImage, RotateFlipType rotateFlipType)
        {
            var appDele = (NSApplication.SharedApplication.Delegate as AppDelegate);

            // The last argument is passed as true; afterwards all review item info is refreshed.
            appDele.SaveDocumentByRotate(curretViewItem, rotatedImage, rotateFlipType, true);
            UpdateAllReviewItemInfo();
        }

        /// <summary>
        /// Set image to contoller.
        /// </summary>
        /// <param name="image">System.Image.Image target image.</param>
        /// <param name="ctmController"></param>
        private void setImageToController(Image image, ref CtmPictureBoxController ctmController)
        {
            // A null image or a failed conversion leaves the controller's current image in place.
            NSImage nsImage = null;
            if (image != null)
            {
                nsImage = image.ToNSImage(m_item.imageFileInfoItem.imageFileInfo);
            }
            if (nsImage != null)
            {
                ctmController.Image = nsImage;
            }
        }

        #endregion Rotation



        #region File

        /// <summary>
        /// Add mark.
        /// </summary>
        public void markFileFunc()
        {
            // Toggles bit 0 of the file's mark value and mirrors the result in m_item.Mark. For
            // example, 0x03 becomes 0x02 with Mark false, and 0x02 becomes 0x03 with Mark true. If
            // the value cannot be read, nothing changes.
            uint markValue = 0;
            ImageFileInfo imageFileInfo = m_item.imageFileInfoItem.imageFileInfo;
            // Get marking status from an image file.
            if (FileIOUtility.getFileTagMarkValue(imageFileInfo, ref markValue) == true)
            {
                // When filled with specified color
                if ((markValue & 0x01) != 0x00)
                {
                    markValue &= 0xFFFE;
                    m_item.Mark = false;
                }
                else
                {
                    markValue |= 0x01;
                    m_item.Mark = true;
                }

                // Setting the mark to an image file.
                EmTagID tagID = FileIOUtility.setFileTagMarkValue(imageFileInfo, markValue);
                // An Unknown tag ID skips the header update, although m_item.Mark has already been
                // toggled.
                if (tagID != EmTagID.Unknown)
                {
                    Ifd ifdTag = BusinessLogic.SetIfdTagHead((uint)tagID, markValue);
                    m_MP.setImageHeaderInfo(imageFileInfo, ifdTag);
                }
            }
        }

        /// <summary>
        /// Add lock.
        /// </summary>
        public void lockFileFunc()
        {
            // Toggles the lock on m_item's file and refreshes the toolbar's enabled state. Any
            // exception is shown in a modal OK error dialog with its message, and the toolbar
            // refresh is then skipped.
            try
            {
                // Lock status toggle
                NSUtility.ToggleLockFileDir(m_item.FileName, m_item);
                frmToolStripTop.UpdateEnabled(this);
            }
            catch (Exception e)
            {
                var dlg = new MessageBoxDialogOK("E_STR_MSGDLG_ERROR", e.Message, null, true);
                dlg.RunModal();
                dlg.Dispose();
            }
        }

        /// <summary>
        /// Update X3F Section.
        /// </summary>
        /// <param name="sender"></param>
        public void x3fSettingFunc(NSObject sender)
        {
            // The menu item's Tag plus 1 gives the section, e.g. Tag 0 maps to value 1. The
            // section is changed only when the file allows SPPA selection and the new section
            // differs from the current one.
            var menuItem = sender as NSMenuItem;
            if (menuItem != null)
            {
                var selectSection = (E_SPPA_SELECT_GROUP)((int)menuItem.Tag + 1);
                var targetImage = m_item.imageFileInfoItem.imageFileInfo;

                // check it doesn't have x3f color tag.
                if (BusinessLogic.CanSppaSelect(targetImage) && rvToolController.eSppaSection != selectSection)
                {
                    rvToolController.eSppaSection = selectSection;
                    HandleAdjustSectionChanged(rvToolController, null);
                }
            }

            // The write message is shown on every call, even when the sender is not a menu item or
            // the section did not change.
            x3fSettingFuncMsg("E_STR_MSGDLG_X3F_WRITE");
        }

        public void ConfirmNotSaveFunc()
        {           
            // X3F and X3I files get the same not-saved message; other files get nothing.
            if (BusinessLogic.isX3F(m_item))
            {
                x3fSettingFuncMsg("E_STR_MSGDLG_NOT_SAVE_SETTING");
            }
            else if (BusinessLogic.isX3I(m_item))
            {
                x3fSettingFuncMsg("E_STR_MSGDLG_NOT_SAVE_SETTING");
            }
            
           
        }
        public void ConfirmNotSaveFuncEx()
        {
            // Shows the message only for modified settings, and only when the window is neither
            // closing on an error nor deleted.
            if (rvToolController.IsModified == true && !m_reviewWindowErrorClose && m_eDeleted == DeleteState.NOT)
            {
                if (BusinessLogic.isX3F(m_item))
                {
                    x3fSettingFuncMsg("E_STR_MSGDLG_NOT_SAVE_SETTING");
                }
                else if (BusinessLogic.isX3I(m_item))
                {
                    x3fSettingFuncMsg("E_STR_MSGDLG_NOT_SAVE_SETTING");
                }
                
            }
           
        }
        #endregion File



        #endregion Functions

         
    }
}
