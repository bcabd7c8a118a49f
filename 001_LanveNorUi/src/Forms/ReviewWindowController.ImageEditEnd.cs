/*
 * Finishes an image-processing pass for a review window and applies adjust-palette edits that
 * start new passes. ImageEditEndCallBack takes the output bitmap and native buffers and stores the
 * bitmap as the base or loupe image. It records the buffers in the window's slot of
 * reviewWindowInfoItemArray and refreshes the UI through synchronous InvokeOnMainThread calls. If
 * palette edits arrived mid-pass, it merges them and requests a retry that calls back into itself.
 * m_eRevWindowSts is shared state, moving eRequest → eProcessing → eComplete;
 * AdjustPaletteParamChanged reads it to choose between m_AdjustParamBackup and the live
 * m_AdjustParam. The remaining handlers react to filter-mode changes and the save button.
 */
using LanveNor.Main.MainProcess;
using LanveNor.Ui.Control;
using System;
using Foundation;
using AppKit;
using System.Threading;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Common;
using LanveNor.Ui.Common;
using LanveNor.Ui.AdustPalette;
using LanveNor.Mac;
using LanveNor.Manager.FileIOManager;
using LanveNor.Ui.Utilities;
using System.Runtime.InteropServices;
using LanveNor.Ui.Guide;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Mac.Plugin.IccProfile;
using LanveNor.Ui.Gpu;
using LanveNor.Ui.Category;
using LanveNor.Ui.Equipment;
using LanveNor.Ui.Common.Exif;
using LanveNor.Ui.Common.RawFilter;
using LanveNor.Manager.DownloadManager;
using CoreGraphics;
using LanveNor.Ui.Handle;
using LanveNor.Manager.ImageProcessingManager.Brush;
using CoreFoundation;
using System.Runtime.CompilerServices;
using LanveNor.Ui.View;
using System.Drawing;

namespace LanveNor.Ui.Forms
{
	public partial class ReviewWindowController : NSWindowController, IWindowDelegate, IToolbarItemValidation, IErrDialogObserver
	{
		// 画像処理完了時のコールバック
		public void ImageEditEndCallBack(IntPtr cpInputImage, IntPtr cpLensInfo, Bitmap bmOutputImage, stRECT rcInputImagePixel, IntPtr cpCamFile, int returnStatus, FuncImagePram param)
		{
			// The window may have dropped its delegate before this callback arrives; then nothing
			// else will own the bitmap, so it is disposed and nothing else is touched. The same
			// check repeats later because the window can close while this method runs.
			if (m_delegate == null)
			{
				if (bmOutputImage != null)
				{
					bmOutputImage.Dispose();
					bmOutputImage = null;
				}
				LanveNorUtility.Log("!!! Already RreviewWindow disposed", false);
				return;
			}

			// Only statuses 0 and 12 continue; any other is mapped to an error message ID and
			// shown with the file name on the main thread, and the method returns before any state
			// changes.
			if (returnStatus != 0 && returnStatus != 12)
			{
				E_ErrMsgID errID = Utility.chgErrMsgId(returnStatus);
				InvokeOnMainThread(() =>
				{
					ErrDialog.showErrDialog(errID, "[" + m_item.FileName + "]", this, null);
				});
				return;
			}

			try
			{
				bool bUpdateLoupe = false;
				LanveNorUtility.Log("Start", false);

				// Only a requested pass moves to eProcessing; other states are kept as they are.
				if (m_eRevWindowSts == E_RevWindowStatus.eRequest)
				{
					m_eRevWindowSts = E_RevWindowStatus.eProcessing;
				}
				LanveNorUtility.Log(m_eRevWindowSts.ToString(), false);

				Console.WriteLine("editEndCallBack m_cancelValue:" + m_cancelValue.ToString());
				// Holds the normal ID while the result is applied; the successful path resets it
				// to 0 near the end.
				m_cancelValue = m_MP.iApp2DllNormalID;

				// 出力画像が無い場合はキャンセル扱い
				if (bmOutputImage == null || bmOutputImage.Size.Width <= 0 || bmOutputImage.Size.Height <= 0)
				{
					if (m_delegate == null)
					{
						if (bmOutputImage != null)
						{
							bmOutputImage.Dispose();
							bmOutputImage = null;
						}
						LanveNorUtility.Log("!!! Already RreviewWindow disposed", false);
						return;
					}

					// An empty or zero-sized output counts as a cancel: the progress bar is zeroed
					// and cancelFunc runs, each in its own main-thread call. Status becomes
					// eComplete, so later palette edits go straight to m_AdjustParam.
					InvokeOnMainThread(() =>
					{
						LanveNorUtility.Log("!!! try setProgressValue(0)", false);
						setProgressValue(0, null);
						LanveNorUtility.Log("!!! complete setProgressValue(0)", false);
					});
					InvokeOnMainThread(() =>
					{
						cancelFunc(E_AppCtrlID.eRevWindow);
					});

					m_eRevWindowSts = E_RevWindowStatus.eComplete;
					return;
				}

				// Pointers from this pass are kept in m_AdjustParam so a following retry carries
				// them.
				m_AdjustParam.pLensProfileData = cpLensInfo;
				m_AdjustParam.pImageUniqueID = param.clsAdjustmentParameters.pImageUniqueID;
				m_AdjustParam.pCamfileData = param.clsAdjustmentParameters.pCamfileData;

				// Binning無効時の基準サイズを保持
				if (param.clsAutoAdjustmentParameters != null
					&& param.clsAutoAdjustmentParameters.eBinningSetting == EBinningSettingParameters.eBinningDisable
					&& m_ImageBaseSizeBinning == CoreGraphics.CGSize.Empty
					&& param.fileInfo.version >= 0x00040000u)
				{
					// Runs only while m_ImageBaseSizeBinning is still empty, so it happens at most
					// once per window. The trimmed size is right−left by bottom−top; e.g. left
					// 100, right 4100, top 50, bottom 3050 gives 4000×3000.
					m_ImageBaseSizeBinning = new CoreGraphics.CGSize((float)param.clsAutoAdjustmentParameters.usWidth, (float)param.clsAutoAdjustmentParameters.usHeight);

					float fTrimWidth = (float)(param.clsAutoAdjustmentParameters.usTrimmingRight - param.clsAutoAdjustmentParameters.usTrimmingLeft);
					float fTrimHeight = (float)(param.clsAutoAdjustmentParameters.usTrimmingBottom - param.clsAutoAdjustmentParameters.usTrimmingTop);
					m_ImageBaseSizeOffRotateOnAspect = new CoreGraphics.CGSize(fTrimWidth, fTrimHeight);

					if (m_AdjustParam.eRotate == ERotate.eRotate270 || m_AdjustParam.eRotate == ERotate.eRotate90)
					{
						// A 90 or 270 degree rotation swaps the axes, so 4000×3000 becomes a
						// PixelSize of 3000×4000.
						pictureBoxController.PixelSize = new CoreGraphics.CGSize(m_ImageBaseSizeOffRotateOnAspect.Height, m_ImageBaseSizeOffRotateOnAspect.Width);
					}
					else
					{
						pictureBoxController.PixelSize = m_ImageBaseSizeOffRotateOnAspect;
					}
				}

				// The previous loupe image is released before deciding where the new bitmap goes.
				DisposeLoupeImage(true);

				// The bitmap has three possible destinations. A non-negative loupe-lock rectangle
				// makes it the loupe image, but only when OriginXY is non-negative. A pending
				// backup means a retry will follow, so the bitmap is discarded. Otherwise it
				// replaces the base image.
				if (0 <= param.clsAdjustmentParameters.rcLoupeLockImagePixel.top
					&& 0 <= param.clsAdjustmentParameters.rcLoupeLockImagePixel.left
					&& 0 <= param.clsAdjustmentParameters.rcLoupeLockImagePixel.right
					&& 0 <= param.clsAdjustmentParameters.rcLoupeLockImagePixel.bottom)
				{
					// ルーペ用の画像
					if (OriginXY.X >= 0 && OriginXY.Y >= 0)
					{
						// The field now owns the bitmap; bUpdateLoupe makes the main-thread block
						// rebuild the loupe instead of the main picture.
						m_LoupeImage = bmOutputImage;
						bUpdateLoupe = true;
					}
				}
				else if (m_bAdjustParamBackup)
				{
					// 再処理するので破棄
					if (bmOutputImage != null)
					{
						bmOutputImage.Dispose();
						bmOutputImage = null;
					}
				}
				else
				{
					// The old image is disposed only after the field has been switched, inside the
					// shared lock, so code holding that lock never reads an image being disposed.
					lock (Utility.m_CritSecBaseImage)
					{
						Image oldImage = m_baseImage;
						m_baseImage = bmOutputImage;
						if (oldImage != null)
						{
							oldImage.Dispose();
							oldImage = null;
						}
					}
				}

				// ManageNumber is 1-based. The old input buffer is freed only when it is non-zero
				// and differs from the new one, so a buffer handed back again is not freed while
				// it is stored.
				int index = ManageNumber - 1;
				IntPtr cpOldInputImage = m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[index].cpInputImage;
				if (IntPtr.Zero != cpOldInputImage && cpOldInputImage != cpInputImage)
				{
					Marshal.FreeHGlobal(cpOldInputImage);
				}
				m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[index].cpInputImage = cpInputImage;
				// Lens info, cam file and unique ID are overwritten only when non-zero, so a pass
				// that omits them keeps the earlier values.
				if (cpLensInfo != IntPtr.Zero)
				{
					m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[index].cpLensInfo = cpLensInfo;
				}
				m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[index].rcInputImagePixel = rcInputImagePixel;
				if (cpCamFile != IntPtr.Zero)
				{
					m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[index].cpCamFile = cpCamFile;
				}
				if (param.clsAdjustmentParameters.pImageUniqueID != IntPtr.Zero)
				{
					m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[index].cpImageUniqueID = param.clsAdjustmentParameters.pImageUniqueID;
				}

				if (m_delegate == null)
				{
					if (bmOutputImage != null)
					{
						bmOutputImage.Dispose();
						bmOutputImage = null;
					}
					LanveNorUtility.Log("!!! Already RreviewWindow disposed", false);
					return;
				}

				// eTempFilter is set inside the main-thread block; because InvokeOnMainThread
				// waits for the block, the retry branch below reads the updated value.
				EmFilterMode eTempFilter = EmFilterMode.eNone;
				LanveNorUtility.Log("ReviewWindowController.ImageEditEndCallBack() [MainThread]in", false);
				InvokeOnMainThread(() =>
				{
					// Stays true unless a retry is pending, so the bar is not shown at 100 before
					// the retried result exists.
					bool bProgressComplete = true;
					if (bUpdateLoupe)
					{
						createLoupeImage(false);
					}
					else if (!m_bAdjustParamBackup)
					{
						NSImage nsImage = null;
						// The converted image is shown only when the guide warning flag is off;
						// after being assigned to the picture box it is disposed and a collection
						// is requested.
						if (BaseImage != null)
						{
							LanveNorUtility.Log("●●●try m_baseImage to NSImage", false);
							nsImage = NSUtility.ToNSImage(BaseImage, null);
						}
						if (nsImage != null)
						{
							LanveNorUtility.Log("complete m_baseImage to NSImage", false);
							if (!m_GuideCtlParam.bWarning)
							{
								pictureBoxController.Image = nsImage;
								nsImage.Dispose();
								LanveNorUtility.garbageCollect();
							}
						}

						// 画素値の更新
						m_colorCurrentPoint = getColorCurrentPoint((double)m_GuideCtlParam.Position.X, (int)(pictureBoxController.PixelSize.Height - m_GuideCtlParam.Position.Y));
						// Samples the color at the guide position from the refreshed image; Y is
						// flipped against the pixel height, e.g. height 3000 and Y 100 samples row
						// 2900.
						m_GuideCtlParam.PositionColor = m_colorCurrentPoint;

						// A rotate change rebuilds a visible loupe with the rotation flag. If the
						// loupe is hidden, the old loupe point is cleared and a mouse move is
						// replayed at the saved origin.
						bool bRotateChanged = SetAdjustmentParameters.IsFieldPresents(param.clsAdjustmentParameters, EAdjustmentParameters.eRotate);
						if (!m_loupeView.Frame.IsEmpty)
						{
							DisposeLoupeImage(false);
							createLoupeImage(bRotateChanged);
						}
						else if (bRotateChanged)
						{
							m_ptLoupePointOld = CoreGraphics.CGPoint.Empty;
							PictMouseMovedEventArgs mouseArgs = new PictMouseMovedEventArgs(OriginXY_bak);
							HandlePictureMouseMoved(null, mouseArgs);
						}

						// All four trimming edges are tested; a change to any of them means the
						// aspect changed, so scrolling is recomputed.
						bool bTrimmingChanged = SetAdjustmentParameters.IsFieldPresents(param.clsAdjustmentParameters, EAdjustmentParameters.eTrimmingLeft)
							| SetAdjustmentParameters.IsFieldPresents(param.clsAdjustmentParameters, EAdjustmentParameters.eTrimmingTop)
							| SetAdjustmentParameters.IsFieldPresents(param.clsAdjustmentParameters, EAdjustmentParameters.eTrimmingRight)
							| SetAdjustmentParameters.IsFieldPresents(param.clsAdjustmentParameters, EAdjustmentParameters.eTrimmingBottom);
						if (bTrimmingChanged)
						{
							updateScroll_AfterChangeAspectRatio();
						}
					}
					else
					{
						bProgressComplete = false;
					}

					if (bProgressComplete)
					{
						LanveNorUtility.Log("!!! try setProgressValue(100)", false);
						setProgressValue(100, param);
						LanveNorUtility.Log("!!! complete setProgressValue(100)", false);

						// プログレスバーを戻すタイマー
						if (m_ResetProgresBarTimer == null)
						{
							// A one-shot 0.5 s timer calls resetProgressBar: and is created only
							// if none exists. When the save dialog is displayed, the bar is reset
							// at once.
							m_ResetProgresBarTimer = NSTimer.CreateScheduledTimer(0.5, this, new ObjCRuntime.Selector("resetProgressBar:"), null, false);
						}
						if (m_MP.isImageSaveDialogDisplayed())
						{
							resetProgressBar(this);
						}
					}

					eTempFilter = rvToolController.FilterMode;
				});

				// Completion is marked only after the main-thread refresh has finished.
				if (m_eRevWindowSts == E_RevWindowStatus.eProcessing)
				{
					m_eRevWindowSts = E_RevWindowStatus.eComplete;
				}

				// Palette edits made during the pass were written to m_AdjustParamBackup; they are
				// merged and sent as a retry here.
				if (m_bAdjustParamBackup)
				{
					// 処理中に変更されたパラメータで再処理する
					LanveNorUtility.Log("First retry Start.", false);
					LanveNorUtility.Log("Buckup.FieldPresents0 : 0x" + m_AdjustParamBackup.ulFieldPresents0.ToString("X8"), false);
					LanveNorUtility.Log("Buckup.FieldPresents1 : 0x" + m_AdjustParamBackup.ulFieldPresents1.ToString("X8"), false);
					LanveNorUtility.Log("Buckup.FieldPresents2 : 0x" + m_AdjustParamBackup.ulFieldPresents2.ToString("X8"), false);
					LanveNorUtility.Log("Buckup.FieldPresents3 : 0x" + m_AdjustParamBackup.ulFieldPresents3.ToString("X8"), false);

					// For X3f or Auto filters, the backup is refilled by the main process from the
					// current filter mode and selection, read on the main thread. If both width
					// and height come back 0, the sizes from this pass are used.
					if (eTempFilter == EmFilterMode.eX3f || eTempFilter == EmFilterMode.eAuto)
					{
						AdjustmentParametersIF paramIF = new AdjustmentParametersIF(m_item.imageFileInfoItem.imageFileInfo);
						paramIF.eColorSec = m_eColorSection;
						paramIF.eMonoSec = m_eMonoSection;

						EmFilterMode tmpFilterMode = EmFilterMode.eX3f;
						string tmpSelectName = null;
						InvokeOnMainThread(() =>
						{
							tmpFilterMode = rvToolController.FilterMode;
							tmpSelectName = rvToolController.SelectedName;
						});

						m_MP.getAdjustmentParameters(tmpFilterMode, ManageNumber, tmpSelectName, paramIF, ref m_AdjustParamBackup);
						paramIF.Dispose();

						if (m_AdjustParamBackup.usHeight == 0 && m_AdjustParamBackup.usWidth == 0)
						{
							m_AdjustParamBackup.usWidth = param.clsAdjustmentParameters.usWidth;
							m_AdjustParamBackup.usHeight = param.clsAdjustmentParameters.usHeight;
						}
					}

					// Synthesize merges the backup into the live parameters. Trimming, binning and
					// GPU settings are then copied explicitly.
					m_AdjustParam.Synthesize(m_AdjustParamBackup);
					m_AdjustParam.usTrimmingBottom = m_AdjustParamBackup.usTrimmingBottom;
					m_AdjustParam.usTrimmingLeft = m_AdjustParamBackup.usTrimmingLeft;
					m_AdjustParam.usTrimmingTop = m_AdjustParamBackup.usTrimmingTop;
					m_AdjustParam.usTrimmingRight = m_AdjustParamBackup.usTrimmingRight;
					m_AdjustParam.eBinningSetting = m_eBinningSetting;
					m_AdjustParam.bGPUProcessing = m_bGPUProcessing;
					m_AdjustParam.stSavedGPUCard = m_stGPU;

					ClassAdjustmentParameters clsAutoParam = null;
					// The retry gets a clone plus the buffers just stored in the slot. It also
					// gets ImageEditEndCallBack, so this method runs again when the retry ends;
					// clearing the flag afterwards sends that run down the normal branch.
					m_MP.setOrDerParamFirstRetry(
						m_AdjustParam.clone(),
						m_item.imageFileInfoItem.imageFileInfo,
						new funcProgressBarPtr(ProgressBarCallBack),
						new funcImageEditEndPtr(ImageEditEndCallBack),
						m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[index].cpInputImage,
						m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[index].cpLensInfo,
						m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[index].rcInputImagePixel,
						EmFilterMode.eNone,
						clsAutoParam,
						this);
					m_MP.setAjustmentValue(index);

					LanveNorUtility.Log("AdjustParam.FieldPresents0 : 0x" + m_AdjustParam.ulFieldPresents0.ToString("X8"), false);
					LanveNorUtility.Log("AdjustParam.FieldPresents1 : 0x" + m_AdjustParam.ulFieldPresents1.ToString("X8"), false);
					LanveNorUtility.Log("AdjustParam.FieldPresents2 : 0x" + m_AdjustParam.ulFieldPresents2.ToString("X8"), false);
					LanveNorUtility.Log("AdjustParam.FieldPresents3 : 0x" + m_AdjustParam.ulFieldPresents3.ToString("X8"), false);

					m_bAdjustParamBackup = false;
				}
				else
				{
					if (m_delegate == null)
					{
						if (bmOutputImage != null)
						{
							bmOutputImage.Dispose();
							bmOutputImage = null;
						}
						LanveNorUtility.Log("!!! Already RreviewWindow disposed", false);
						return;
					}

					InvokeOnMainThread(() =>
					{
						// On status 0 with a picker or Auto mode, this pass's values are copied
						// into m_AdjustParam. The picker path copies everything and then restores
						// the four presence masks, so which fields are marked is unchanged.
						if (returnStatus == 0
							&& (param.pickerMode != EPickerMode.eNon || rvToolController.FilterMode == EmFilterMode.eAuto))
						{
							if (param.pickerMode != EPickerMode.eNon)
							{
								// FieldPresentsは維持したまま値だけ反映
								uint ulPresents0 = m_AdjustParam.ulFieldPresents0;
								uint ulPresents1 = m_AdjustParam.ulFieldPresents1;
								uint ulPresents2 = m_AdjustParam.ulFieldPresents2;
								uint ulPresents3 = m_AdjustParam.ulFieldPresents3;
								param.clsAdjustmentParameters.copy(ref m_AdjustParam);
								m_MP.setAjustmentValue(index);
								m_AdjustParam.ulFieldPresents0 = ulPresents0;
								m_AdjustParam.ulFieldPresents1 = ulPresents1;
								m_AdjustParam.ulFieldPresents2 = ulPresents2;
								m_AdjustParam.ulFieldPresents3 = ulPresents3;
							}
							else if (param.clsAutoAdjustmentParameters != null)
							{
								param.clsAutoAdjustmentParameters.copy_WithoutFieldPresent(ref m_AdjustParam);
							}
							else
							{
								param.clsAdjustmentParameters.copy_WithoutFieldPresent(ref m_AdjustParam);
							}
						}

						// The palettes are refreshed only when this window is the last active one.
						if (LastActive == this)
						{
							m_AdjustPalette1Controller.CapabilityData = m_capability;
							m_AdjustPalette2Controller.CapabilityData = m_capability;
							m_AdjustPalette1Controller.AdjustParams = m_AdjustParam;
							m_AdjustPalette2Controller.AdjustParams = m_AdjustParam;
							m_AdjustPalette2Controller.ConfirmShowHide(m_bShowHideAdjust);
						}

						// In Custom mode, the parameters are snapshotted into m_AdjustParamCustom,
						// flagged as a color or a monochrome backup.
						if (rvToolController.FilterMode == EmFilterMode.eCustom)
						{
							m_AdjustParam.copy(ref m_AdjustParamCustom);
							if (m_AdjustParam.eProcessMode == EProcessMode.eColor)
							{
								m_bAdjustParamCustomBackupColor = true;
								m_bAdjustParamCustomBackupBw = false;
							}
							else
							{
								m_bAdjustParamCustomBackupBw = true;
								m_bAdjustParamCustomBackupColor = false;
							}
						}

						m_Guide.setGuideInfoUpdate(m_GuideCtlParam);

						// Full-resolution status is updated unless an interrupted start is
						// pending; the finally block handles that case.
						if (m_dialogFullResCtrl == null || !m_dialogFullResCtrl.isInterruptStart)
						{
							UpdateFullResStatus();
						}
						if (!IsLoupeLocking)
						{
							updateRvToolsEnable(true);
						}
						dropDnListAspect.UpdateItem(m_AdjustParam.eAspectRatio);
					});

					// A dialog order queued for the first retry is executed only after the UI has
					// been updated.
					if (m_MP.eRpFirstRetryDlgOrder != E_RPEventID.eRpNon)
					{
						m_MP.getRequestProcessExecuteDlgFirstRetry(m_MP.eRpFirstRetryDlgOrder, null);
					}
				}

				// The backup is released on both branches once it has been used or is no longer
				// needed.
				if (m_AdjustParamBackup != null)
				{
					m_AdjustParamBackup.Dispose();
					m_AdjustParamBackup = null;
				}

				Console.WriteLine("editEndCallBack m_cancelValue:" + m_cancelValue.ToString());
				m_cancelValue = 0;
				LanveNorUtility.Log("End", false);
			}
			catch (LanveNorException ex)
			{
				// LanveNorException is tagged with this window and the file name and rethrown; any
				// other exception is wrapped by throwDortanexException.
				ex.oWindow = this;
				ex.strFileName = m_item.FileName;
				throw ex;
			}
			catch (Exception ex)
			{
				LanveNorException.throwDortanexException(ex, m_item.FileName, this);
			}
			finally
			{
				// Runs on every exit, including the early returns inside the try. An interrupted
				// full-resolution start triggers a new edit request and its flag is cleared.
				InvokeOnMainThread(() =>
				{
					if (m_dialogFullResCtrl != null)
					{
						if (m_dialogFullResCtrl.isInterruptStart)
						{
							getEditImageRequest(E_RPEventID.eRpImageEdit);
						}
						m_dialogFullResCtrl.isInterruptStart = false;
					}
				});
				InvokeOnMainThread(() =>
				{
					// A developing designation of 9 requests another edit pass after this one.
					if (param.clsAdjustmentParameters.uiDevelopingDesignation == 9u)
					{
						getEditImageRequest(E_RPEventID.eRpImageEdit);
					}
				});
			}
		}

		// 調整パレットのパラメータ変更
		private void AdjustPaletteParamChanged(EAdjustmentParameters id, AdjustChangeParam param)
		{
			// Changing the process mode is refused for a locked item with a modal warning, and
			// ignored while the loupe is locking.
			if (id == EAdjustmentParameters.eProcessMode && m_item.Lock)
			{
				MessageBoxDialogOK dlg = new MessageBoxDialogOK("E_STR_MSGDLG_WARNING", "E_STR_MSGDLG_ERR_READONLY", m_item.FileName, false);
				dlg.RunModal();
				dlg.Dispose();
				return;
			}
			if (id == EAdjustmentParameters.eProcessMode && IsLoupeLocking)
			{
				return;
			}

			ushort usChanged = 0;
			// Until the current pass is complete, the change goes into the backup and the flag is
			// set, so ImageEditEndCallBack merges it and reprocesses.
			if (m_eRevWindowSts != E_RevWindowStatus.eComplete)
			{
				// 処理中はバックアップへ反映し、完了後に再処理する
				checkProcessMode(id, param, m_AdjustParamBackup);
				usChanged = AdjustPaletteModifyControl.setPaletteParam(id, param, m_AdjustParamBackup, m_capability);
				m_bAdjustParamBackup = true;
				setRequestProcessImageSize(ref m_AdjustParamBackup, E_RPEventID.eRpImageEdit);
			}
			else
			{
				checkProcessMode(id, param, m_AdjustParam);
				usChanged = AdjustPaletteModifyControl.setPaletteParam(id, param, m_AdjustParam, m_capability);
				// A changed value starts a 0.3 s timer for tickAdjustParamSend:. Changes made
				// while that timer is valid are sent with the same request; a usChanged of 0 means
				// the value was the same and nothing is sent.
				if (0 < usChanged)
				{
					if (m_AdjustChangeTimer == null)
					{
						LanveNorUtility.Log(".........Timer Start", false);
						m_AdjustChangeTimer = NSTimer.CreateScheduledTimer(0.3f, this, new ObjCRuntime.Selector("tickAdjustParamSend:"), null, false);
					}
					else if (m_AdjustChangeTimer.IsValid)
					{
						Console.WriteLine(" AdjustPaletteParamChanged(" + id + ", ...) -> will include previous request.");
					}
				}
				else
				{
					Console.WriteLine(" AdjustPaletteParamChanged(" + id + ", ...) -> thrown by same parameter.");
				}
			}

			if (0 < usChanged)
			{
				// A process-mode change clears undo/redo and snapshots the old parameters. The
				// mode is written to the file only while the palette reports ProcessModeChanging,
				// and a return of 0 counts as saved.
				if (id == EAdjustmentParameters.eProcessMode)
				{
					m_MP.clearUndoRedoBuffer(ManageNumber - 1);
					m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[ManageNumber - 1].clsOldAdjustmentParameters = m_AdjustParam.clone();

					EProcessMode eMode = (EProcessMode)param.usValue;
					bool bSaved = false;
					if (m_AdjustPalette1Controller.ProcessModeChanging)
					{
						bSaved = BusinessLogic.SaveProcessModeOfFile(eMode, ref m_item) == 0;
					}
					else
					{
						bSaved = true;
					}

					if (bSaved)
					{
						m_item.Mono = eMode == EProcessMode.eMonochrome;
						updateRvToolNameList();
						UpdateDisplayChanged();
						m_AdjustPalette1Controller.UpdateProcessMode(eMode);
						m_AdjustPalette2Controller.UpdateProcessMode(eMode);
						updateDockingPalette(m_bShowHideAdjust || m_bShowHideGuide, false);
						UpdateAllReviewItemInfo();
					}
					// Palette activation is reset even when saving the mode failed.
					resetPalleteCtrlActive();
				}
				confirmRvToolsUntitled();
			}
		}

		private void resetPalleteCtrlActive()
		{
			// When docked, the review window becomes key and the palette is reset as docked;
			// otherwise the palette's own window becomes key.
			if (m_bShowHideAdjust)
			{
				if (m_AdjustPalette1Controller.IsDocking)
				{
					Window.MakeKeyAndOrderFront(this);
					m_AdjustPalette1Controller.ResetActiveDocing(Window);
					return;
				}
				m_AdjustPalette1Controller.Window.MakeKeyAndOrderFront(null);
				m_AdjustPalette1Controller.ResetActiveNonDocing();
			}
		}

		public void HandleFilterModeChanged(object sender, EventArgs e)
		{
			// A non-empty selected name is remembered as m_PrevCustomName before the mode switch,
			// and the old-parameter snapshot is taken after ChangeAdjustMode.
			m_MP.clearUndoRedoBuffer(ManageNumber - 1);

			EmFilterMode eMode = (sender as CtmRvToolCtrlController).FilterMode;
			string selectedName = rvToolController.SelectedName;
			if (selectedName != "")
			{
				m_PrevCustomName = selectedName;
			}
			ChangeAdjustMode(eMode);

			m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[ManageNumber - 1].clsOldAdjustmentParameters = m_AdjustParam.clone();
			Window.MakeKeyAndOrderFront(this);
		}

		public void setFilterModeToX3f()
		{
			rvToolController.FilterMode = EmFilterMode.eX3f;
		}

		public void HandleAdjustSaveClicked(object sender, EventArgs e)
		{
			// The sender is reset only if it is a CtmButton; other senders still save.
			CtmButton button = sender as CtmButton;
			if (button != null)
			{
				button.ResetButton();
			}

			// X3F and X3I files go through the message flow for writing instead of SaveDocument.
			if (BusinessLogic.isX3F(m_item) || BusinessLogic.isX3I(m_item))
			{
				x3fSettingFuncMsg("E_STR_MSGDLG_X3F_WRITE");
			}
			else
			{
				SaveDocument(this);
			}
			Window.MakeKeyAndOrderFront(this);
		}
	}
}
