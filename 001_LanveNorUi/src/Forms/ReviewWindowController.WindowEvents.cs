/*
 * Handles the review window's toolbar stepper changes, its zoom, fit and full-resolution actions,
 * palette drag-and-drop docking, window resize and close notifications, and the cancel and
 * progress callbacks called from the image-processing layer (m_MP). Zoom changes end by calling
 * getEditImageRequest with a resize event. actionFullRes toggles m_bFullResMode, backs up the
 * current view, and runs a modal progress dialog. That dialog is finished either by
 * setProgressValue at 100% or by cancelFunc's APPCTRLID_INIT branch, which reverses the toggle.
 * ProgressBarCallBack reports a cancel by returning m_cancelValue, which cancelCallBack sets, and
 * UI updates from these callbacks go through InvokeOnMainThread.
 */
using System;
using LanveNor.Ui.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.Guide;
using LanveNor.Ui.Utilities;
using LanveNor.Ui.View;
using LanveNor.Ui.UiParts;
using Foundation;
using AppKit;
using LanveNor.Manager.FileIOManager;
using System.Drawing;
using LanveNor.Manager.PreferenceManager;
using CoreGraphics;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.Forms;
using LanveNor.View;
using LanveNor.Common;
using LanveNor.Ui.Forms.Dialog;
using System.Threading;
using LanveNor.Manager.DownloadManager;
using Common;
using LanveNor.Main.MainProcess;


namespace LanveNor.Ui.Forms
{

	public partial class ReviewWindowController : NSWindowController
		, IWindowDelegate, IToolbarItemValidation, IErrDialogObserver
	{

        /// <summary>
        /// 表示モードに変化があった時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void HandleStepValueChanged(object sender, EventArgs e)
		{
			// The sender is cast to the stepper, and its View.Tag holds the ECommands value that
			// tells which stepper changed.
			var wt = sender as CtmTextStepperController;
			CtmToolStrip.ECommands cmd = (CtmToolStrip.ECommands)(wt.View.Tag);

			switch (cmd) {
			case CtmToolStrip.ECommands.TEXTSTEPID_FILE_IDX:
				{
					// When the main process does not return OK for a user image change, the
					// pending request info is dropped and the list view moves to the stepper's
					// 1-based value as a 0-based index (value 3 selects item 2); otherwise only
					// the display is refreshed.
					if (EReturnStatus.OK != m_MP.getRequestProcessExecute(E_RPEventID.RPEvent_UserChangeImage, null))
					{
						m_MP.delRequestProcessExecuteInfo();

						var dele = AppKit.NSApplication.SharedApplication.Delegate as AppDelegate;
						dele.RequestMoveListViewItem(wt.IntValue - 1);
						closePreference();
					}
                    else
					{
						UpdateDisplayChanged();
					}
				}
				break;
			case CtmToolStrip.ECommands.TEXTSTEPID_FITIN:
				m_mode = EReviewMode.Zoom;
				pictureBoxController.FitIn = false;
				// Positive stepper values are used directly as the magnification, so 2 gives 2x.
				// Zero and negative values become 1/(1 - v + 1): 0 gives 1/2, -1 gives 1/3 and -2
				// gives 1/4.
				int iSliderValue = wt.IntValue;
				float fSliderValue =
					iSliderValue > 0 ? iSliderValue : 1.0f / (1.0f - iSliderValue + 1);
				pictureBoxController.Magnification = (fSliderValue);
				wt.DisplayType = CtmTextStepperController.TYPES.SCALE;
                // A resize edit request is made only at 1x or below; larger magnifications do not
                // request one here.
                if (pictureBoxController.Magnification <= 1.0f)
                {
                    getEditImageRequest(E_RPEventID.RPEvent_ScreenResize);
                }                break;
			case CtmToolStrip.ECommands.TEXTSTEPID_LOUPE:
				break;
			default:
				break;
			}
		}

        public void actionFitIn()
        {
            // Resets the mouse state, sets the origin to -1, drops the loupe image, switches to
            // fit mode and requests a resize render.
            m_mouseSts = MouseState.Stay;
            OriginXY.X = -1;
            OriginXY.Y = -1;
            DisposeLoupeImage(false);
            m_mode = EReviewMode.Fitin;
            pictureBoxController.FitIn = true;
            getEditImageRequest(E_RPEventID.RPEvent_ScreenResize);
        }

		public void actionFullRes ()
		{
			// When leaving full-res mode, a locked loupe is unlocked and
			// HandleLoupeLockModeChanged is notified before the loupe is hidden.
			if (m_bFullResMode)
			{
				if (IsDisplayLoupe) {
					if (m_GuideCtlParam.bLoupeLockMode)
					{
						m_GuideCtlParam.bLoupeLockMode = false;
						HandleLoupeLockModeChanged(this, null);
					}

					ToggleDisplayLoupe (this);
				}
				m_bFullResMode = false;
                frmToolStripTop.Button(CtmToolStrip.ECommands.BUTTONID_FULLRES).Enabled = true;

                //2012.4.13 add default view setting backup
                m_fZoomRatioBackup = pictureBoxController.Magnification;
                m_bFitinBackup = m_mode;

                NSScrollView scroll = pictureBoxController.View.EnclosingScrollView;

                m_BoundsBackup = scroll.ContentView.Bounds;
                
                m_mode = EReviewMode.Fitin;
                pictureBoxController.FitIn = true;
			}
			else
			{
				m_bFullResMode = true;
                frmToolStripTop.Button(CtmToolStrip.ECommands.BUTTONID_FULLRES).Enabled = false;

				Window.DisplayIfNeeded();
			}         

			// A new dialog is created on every call; ProgressBarCallBack feeds it progress and
			// CancelManager supplies the cancel callback.
			m_dialogFullResCtrl = new ProgressStatusDialogRevWindowFullResController (
                ProgressBarCallBack, CancelManager.funcCancelCallBack);

			// If checkFuncImage is true, the dialog is flagged isInterruptStart, and
			// setProgressValue and cancelFunc then leave it alone and use progRender instead;
			// otherwise a full-res edit request is started.
			if (m_MP.checkFuncImage())
			{
				m_dialogFullResCtrl.isInterruptStart = true;
			}
			else
			{
				getEditImageRequest(E_RPEventID.RPEvent_FullResTW);
			}
			
			var window = m_dialogFullResCtrl.Window;
			// RunModalForWindow blocks until the modal session ends; only after that is the dialog
			// disposed and the field cleared, which stops the callbacks from touching it.
			NSApplication.SharedApplication.RunModalForWindow (window);
			m_dialogFullResCtrl.Dispose ();
			m_dialogFullResCtrl = null;
		}

		public void actionSameSize ()
		{
			// Sets the zoom stepper to 1 and reuses HandleStepValueChanged, so magnification
			// becomes 1.0, and a resize request follows because 1.0 <= 1.0.
			m_mouseSts = MouseState.Stay;
			OriginXY.X = -1;
			OriginXY.Y = -1;
			DisposeLoupeImage (false);
			var wt = frmToolStripTop.TextStepController(CtmToolStrip.ECommands.TEXTSTEPID_FITIN);
			wt.IntValue = 1;
			HandleStepValueChanged(wt, null);
		}

        /// <summary>
        /// Gets the default forder import export.
        /// </summary>
        /// <returns>
        /// The default forder import export.
        /// </returns>
        string GetDefaultForderImportExport()
        {
            // The file URL of the current user's Documents folder is built from the environment
            // user name.
            string retStr = System.Environment.UserName;

            //ファイル取込と書き出し先の初期値の設定
            return "file://localhost/Users/" + retStr + "/Documents/";
        }

		/// <summary>
		/// Return current forder text.
		/// If no text is stored, returns an empty string.
		/// </summary>
		/// <param name="stringId">String identifier.</param>
		string getImportExportText (string stringId)
		{
			// The id is first mapped through StringTextUtility to the key that PreferenceManager
			// uses; a missing entry yields an empty string.
			StringTxtData sData = PreferenceManager.getStringTxtData(StringTextUtility.GetStringText(stringId));
			if (sData == null)
			{
				return "";
			}
			else {
				return sData.Text;
			}
		}

		public override void Close ()
		{
			// Closes preferences, stops and releases the loupe request timer, and turns an active
			// loupe lock off before the base close.
			closePreference ();
			if (null != m_TimerLoupeRequest) {
				m_TimerLoupeRequest.Invalidate ();
				m_TimerLoupeRequest.Dispose ();
				m_TimerLoupeRequest = null;
			}

			if (IsLoupeLocking) {
				eLoupeLockMode = ELoupeLockMode.E_LOUPE_MODE_LOCK_OFF;
				changeLoupeLockMode ();
			}
			base.Close ();
		}

		private void HandlePaletteDrop (object sender, PaletteDropEventArgs e)
		{
			var pt = e.Location;

			// Drops are ignored while any modal window is open.
			if (NSApplication.SharedApplication.ModalWindow != null)     return;
			// The hit area is the window frame with its height cut to the picture view's height; a
			// drop outside it only brings the window to the front.
			var splitRect = Window.Frame;
			splitRect.Height = this.pictureBoxController.View.Frame.Height;
			if(!splitRect.Contains(pt)) {
				Window.MakeKeyAndOrderFront(this);
				return;
			}
			// A drop on the right half of the area goes to splitR, and a drop on the left half
			// goes to splitL.
			var split = (splitRect.X +  splitRect.Width / 2) < pt.X ? splitR : splitL;

			if (Window.Frame.Contains (e.Location)) {
				var palette = sender as CtmPaletteDialogController;
				PaletteAdd (split, palette);
				// For a docking palette, the layout is refreshed and its floating window is then
				// ordered out.
				if (palette.IsDocking) {
					this.updateDockingPalette (true, true);
					palette.Window_OrderOut (this);
				}
			} 
            Window.MakeKeyAndOrderFront(this);
		}

		private void HandlePaletteRemove (object sender, PaletteRemoveEventArgs e)
		{
			var split = sender as NSSplitView;
            var pt = split.ConvertPointFromView(e.Location, null);

            // It acts only when the mouse moved between the press and the current location, so a
            // click without a drag leaves the palette docked.
            if (e.MouseDownLocation != e.Location)
            {
				CtmPaletteDialogController pdt = null;
				m_bPaletteRemoving = true;
				// On success, the released palette window is placed so that the middle of its top
				// edge sits at the pointer, in screen coordinates.
				if (PaletteRemove (split, e.Target, ref pdt)) {
					pt = Window.ConvertBaseToScreen (e.Location);
					pt.X = pt.X - pdt.Window.Frame.Size.Width / 2;
					pdt.Window.SetFrameTopLeftPoint (pt);
				}
				m_bPaletteRemoving = false;
				this.updateDockingPalette (true, true);
			}
		}

		public void DidResize (NSNotification notification)
		{
			// Passes whether this controller is LastActive.
			updateDockingPalette (this == LastActive, false);
		}
		
		private void HandlePictureFrameChanged (object sender, EventArgs e)
		{
			// Only fit mode re-renders when the frame changes. During a live resize it waits for
			// DidEndLiveResize, which clears m_bManualResizing and calls this again, so one drag
			// makes at most one request. A request is made only if the display size differs from
			// the base image, the window is past Init, and this window is LastActive.
			if (m_mode != EReviewMode.Fitin) {
				return;
			}
			if (m_bManualResizing) {
				return;
			}
			if (isEqualBaseImageDisplaySize() == false && m_eRevWindowSts != E_RevWindowStatus.RevWindowSts_Init) {
				if (LastActive == this) {
					getEditImageRequest(E_RPEventID.RPEvent_DispSizeChg);
				}
			}
		}

		public void DidEndLiveResize(NSNotification notification)
		{
			if (notification.Object == Window) {
				m_bManualResizing = false;
				HandlePictureFrameChanged (this, null);
			}
		}

		public void WillStartLiveResize(NSNotification notification)
		{
			if (notification.Object == Window) {
				m_bManualResizing = true;
			}
		}

		public void WillClose (NSNotification notification)
		{
			if (notification.Object == Window) {
				// When its own window closes, the edit image is finalized in the main process, and
				// a duplicated temporary image is deleted.
				m_MP.finalizeEditImage(m_item.imageFileInfoItem.imageFileInfo, true, ManageNumber, E_FREE_DLL.E_EXEC);
					if (duplicateImage == DuplicateImage.Duplicate) {
					BusinessLogic.deleteTempImage (m_item);
				}
			}
		}



		/// <summary>
		/// Always returns 0. A loupe cancel stores iApp2DllCancelID in m_cancelValue, and
		/// ProgressBarCallBack then returns that value. Preview, close, print and save cancels are
		/// passed to cancelFunc on the main thread; other ids are only logged.
		/// </summary>
		private int cancelCallBack(E_AppCtrlID iCtrlID)
		{
			//画像処理中のCancel要求。
			int ret = 0;

			switch( iCtrlID ){
				case E_AppCtrlID.APPCTRLID_LOUPE:
				{
					m_cancelValue = m_MP.iApp2DllCancelID;
					Console.WriteLine("cancelCallBack m_cancelValue:" + m_cancelValue.ToString());
					break;
				}
			}


			if ((E_AppCtrlID.APPCTRLID_PREVIEW == iCtrlID ) ||
				(E_AppCtrlID.APPCTRLID_CLOSE == iCtrlID ) ||
				(E_AppCtrlID.APPCTRLID_PRINT == iCtrlID ) ||
				(E_AppCtrlID.APPCTRLID_SAVE == iCtrlID )) {
				InvokeOnMainThread (() => {
					cancelFunc(iCtrlID);
				});
			}

			LanveNorUtility.Log("cancelCallBack()：iCtrlID[" + iCtrlID.ToString() 
				+ "] m_cancelValue[" + m_cancelValue.ToString() + "]");
			return ret;
		}

		private void cancelFunc(E_AppCtrlID iCtrlID)
		{
			LanveNorUtility.Log("iCtrlID[" + iCtrlID.ToString() 
			                         + "] m_cancelValue[" + m_cancelValue.ToString() + "]");
			try
			{
				var dele = AppKit.NSApplication.SharedApplication.Delegate as AppDelegate;
				switch (iCtrlID)
				{
					case E_AppCtrlID.APPCTRLID_CLOSE:
						{
							// If the application is closing, the whole application exits;
							// otherwise the delegate is asked to close this window through the
							// closeReviewWindow: selector.
							if (dele.bAppClosing)
							{
								dele.ApplicationExit();
							}
							else
							{
								dele.PerformSelector(new ObjCRuntime.Selector("closeReviewWindow:"), Window, 0);
							}
						}
						break;

					case E_AppCtrlID.APPCTRLID_PREVIEW:
						CtmTextStepperController wf = frmToolStripTop.TextStepController(CtmToolStrip.ECommands.TEXTSTEPID_FILE_IDX);
						// With a reserved item, the file is opened if it is readable; otherwise
						// there is one retry after a 2-second Thread.Sleep that blocks the calling
						// thread. ReservedItem is cleared in either case. Without a reserved item,
						// the list moves only when there is more than one file.
						if (this.ReservedItem != null)
						{// redo
							LanveNorUtility.Log("***** reload by cancelFunc start");

							if (BusinessLogic.canReadFile(this.ReservedItem))
							{
								dele.OpenDocumentItem(this.ReservedItem, BusinessLogic.emumFileLoadFilterMode.PRE_REVIEW);
								this.ReservedItem = null;
							}
							else
							{
								LanveNorUtility.Log("***** reload by cancelFunc still failed. So wait 2sec and retry");
								Thread.Sleep(2000);
								if (BusinessLogic.canReadFile(this.ReservedItem))
								{
									LanveNorUtility.Log("***** After 2sec waiting, we can Open this file!!");
									dele.OpenDocumentItem(this.ReservedItem, BusinessLogic.emumFileLoadFilterMode.PRE_REVIEW);
								}
								this.ReservedItem = null;
							}
						}
						else if (wf.MaxValue > 1)
						{
							closePreference();
							dele.RequestMoveListViewItem(wf.IntValue - 1);
						}
						break;

					case E_AppCtrlID.APPCTRLID_PRINT:
						m_MP.PrintImage_Load();
						break;

					case E_AppCtrlID.APPCTRLID_SAVE:
						m_MP.SaveBtnOkEnabledTrue();
						break;

					case E_AppCtrlID.APPCTRLID_INIT:
						// With an active dialog that was not interrupt-started, the dialog is
						// finished and actionFullRes's toggle is reversed. When m_bFullResMode was
						// false, the saved view is restored and the stepper shows RATE in fit mode
						// or SCALE in zoom mode.
						if (m_dialogFullResCtrl != null && !m_dialogFullResCtrl.isInterruptStart)
						{
							m_dialogFullResCtrl.iStep = 0;
							m_dialogFullResCtrl.FinishCtl();
							if (m_bFullResMode)
							{
                                frmToolStripTop.Button(CtmToolStrip.ECommands.BUTTONID_FULLRES).Enabled = true;
								m_bFullResMode = false;
							}
							else
							{
                                frmToolStripTop.Button(CtmToolStrip.ECommands.BUTTONID_FULLRES).Enabled = true;
								m_bFullResMode = true;
								//2012.04.13 add restore click before view
								pictureBoxController.Magnification = m_fZoomRatioBackup;
                                m_mode = m_bFitinBackup;
                                pictureBoxController.View.EnclosingScrollView.ContentView.Bounds = m_BoundsBackup;
                                if (m_mode == EReviewMode.Fitin)
                                {
                                    pictureBoxController.FitIn = true;
                                    frmToolStripTop.TextStepController(CtmToolStrip.ECommands.TEXTSTEPID_FITIN).DisplayType = CtmTextStepperController.TYPES.RATE;
                                }
                                else
                                {
                                    pictureBoxController.FitIn = false;
                                    frmToolStripTop.TextStepController(CtmToolStrip.ECommands.TEXTSTEPID_FITIN).DisplayType = CtmTextStepperController.TYPES.SCALE;
                                }
                                frmToolStripTop.TextStepController(CtmToolStrip.ECommands.TEXTSTEPID_FITIN).FloatValue
                                    = pictureBoxController.Magnification;
                            }
						}
						// Unless the window is ending, an undeveloped image always ends with the
						// full-res button enabled and full-res mode off.
						if (this.m_eRevWindowSts != E_RevWindowStatus.RevWindowSts_End)
						{
							if (m_AdjustParam.uiDevelopingDesignation == (uint)E_DEVELOP.UNDEVELOP)
							{
								frmToolStripTop.Button(CtmToolStrip.ECommands.BUTTONID_FULLRES).Enabled = true;
								m_bFullResMode = false;
							}
						}
						break;
				}
			} catch (LanveNorException pex) {
				throw pex;
			} catch (Exception ex) {
				throw new LanveNorException (E_ErrMsgID.CS_ERR, E_ErrMsgID.CS_ERR_EXCEPTION.ToString(), ex);
			}
		}

		public int ProgressBarCallBack(int iPercentage)
		{
			try
			{
				LanveNorUtility.Log("ReviewWindowController.ProgressBarCallBack(,,"+iPercentage +",) in m_cancelValue:" + m_cancelValue.ToString());
				// Progress is shown only while no cancel is pending. If that update throws,
				// m_cancelValue becomes -2. The return value equal to iApp2DllCancelID tells the
				// caller to cancel.
				if (m_cancelValue != m_MP.iApp2DllCancelID)
				{		// キャンセル以外
					setProgressValue (iPercentage, null);
				}
			}
			catch
			{
				LanveNorUtility.Log("ProgressBarCallBack m_cancelValue:" + m_cancelValue.ToString());
				m_cancelValue = -2;
			}

			if (m_cancelValue == m_MP.iApp2DllCancelID)
			{
				LanveNorUtility.Log("ProgressBarCallBack return cancel value:" + m_cancelValue.ToString());
			}
			return m_cancelValue;
		}

		private void setProgressValue(int iPercentage, FuncImagePram param)
		{
			InvokeOnMainThread (() => {
				// Progress goes to the dialog when it is active and not interrupt-started, and
				// otherwise to progRender. A percentage equal to iDll2AppCancelDoneID marks a
				// completed cancel: the dialog step is left unchanged and the progress bar is
				// reset to 0.
				if (m_dialogFullResCtrl != null && !m_dialogFullResCtrl.isInterruptStart)
				{
					if (m_MP.iDll2AppCancelDoneID != iPercentage)
					{
						m_dialogFullResCtrl.iStep = iPercentage;
					}
				}
				else {
					if (progRender == null) {
						return;
					}
					if (m_MP.iDll2AppCancelDoneID != iPercentage)
					{		// キャンセル以外
						// 進捗状況の設定
						progRender.DoubleValue = iPercentage;
					}
					else
					{		// キャンセルのとき
						progRender.DoubleValue = 0;
						LanveNorUtility.Log("iPercentage[" + iPercentage.ToString() + "] m_cancelValue[" + m_cancelValue.ToString() + "]");
					}
				}

				// At 100% or more with parameters, any negative coordinate in the loupe-lock
				// rectangle causes the guide navigation image to be rebuilt.
				if (100 <= iPercentage && param != null)
				{
					//逆光時
					if ((0 > param.clsAdjustmentParameters.rcLoupeLockImagePixel.top) ||
						(0 > param.clsAdjustmentParameters.rcLoupeLockImagePixel.left) ||
						(0 > param.clsAdjustmentParameters.rcLoupeLockImagePixel.right) ||
						(0 > param.clsAdjustmentParameters.rcLoupeLockImagePixel.bottom))
					{
						// m_bAdjustParamBackupがfalse、かつBaseImageがnullでない場合
						if (!m_bAdjustParamBackup && BaseImage != null)
						{
							float fReductionRatio = 1.0f;
							float fMax = 0;

							// The ratio is the base image's longer side divided by the longer side
							// of m_ImageBaseSizeOffRotateOnAspect. For example, 1000x600 against
							// 4000x3000 gives 0.25; the ratio stays 1 when that size is zero.
							fMax = (float)Math.Max(m_ImageBaseSizeOffRotateOnAspect.Width, m_ImageBaseSizeOffRotateOnAspect.Height);

							if (BaseImage.Width > BaseImage.Height)
							{
								if (fMax != 0)
								{
									fReductionRatio = BaseImage.Width / fMax;
								}
							}
							else
							{
								if (fMax != 0)
								{
									fReductionRatio = BaseImage.Height / fMax;
								}
							}

							//ガイド用にロック枠を拡張
							m_GuideCtlParam.createNaviImage(fReductionRatio,BaseImage,param.clsAdjustmentParameters,m_ImageBaseSizeOffRotateOnAspect);

							// The base image is assigned to the guide while holding
							// Utility.m_CritSecBaseImage, and the finally block releases the lock
							// even if the assignment throws.
							Monitor.Enter (Utility.m_CritSecBaseImage);
							try
							{
								m_Guide.orgDlgImage = BaseImage;
							}
							finally
							{
								Monitor.Exit (Utility.m_CritSecBaseImage);
							}
							m_GuideCtlParam.setSizeBaseImage(CGRect.Empty,new CGSize(BaseImage.Width,BaseImage.Height));
							m_Guide.setGuideNaviUpdate(m_GuideCtlParam);
							pictureBoxController.DispatchDispRectUpdated();
						}
					}
				}
				// 進捗状況が100％になったら処理を終了する
				if (100 == iPercentage)
				{
					// Only at exactly 100 is the dialog's step reset and FinishCtl called.
					if (m_dialogFullResCtrl != null && !m_dialogFullResCtrl.isInterruptStart)
					{
						m_dialogFullResCtrl.iStep = 0;
						m_dialogFullResCtrl.FinishCtl();
					}
				}
			});
		}
    }
}
