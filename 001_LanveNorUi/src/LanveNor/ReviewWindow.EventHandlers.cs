/*
 * Routes the review window's UI events to worker methods defined elsewhere in the class: window
 * idle and resize, picture-box mouse and paint events, aspect and section changes, toolbar
 * buttons, the picture context menu and shortcut keys. A picture-box resize is handed to
 * setApplicationIdleEvent, and Application_Idle then recomputes the layout. A left click in the
 * image either locks or unlocks the loupe or switches between fit-in and zoom. While the loupe is
 * locked, the form's size is frozen by setting its size limits to its current size. A section
 * change snapshots m_AdjustParam, reloads parameters and requests a new edited image only when
 * fields differ. Several context-menu handlers repeat their FuncMenuEnable check before acting.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using LanveNor.Main;
using LanveNor.Common;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.Forms;
using System.Drawing;

namespace LanveNor
{
    public partial class ReviewWindow : Form
    {
        #region Event handlers
        #region WindowEventHandler

        /// <summary>
        /// Application.Idle fires every time the message queue empties, so the handler detaches
        /// itself first. Without that, changePictBoxSize would run again on every idle pass rather
        /// than once per resize hand-off.
        /// </summary>
        private void Application_Idle(object sender, EventArgs e)
        {
            // Unsubscribe from the event
            Application.Idle -= Application_Idle;

            // Perform your actions here when the application is idle
            bSizeChanged = false;

            // Allow a control to execute this function after the resizing process has completed.
            changePictBoxSize();

        }

        private void ReviewWindow_ResizeBegin(object sender, System.EventArgs e)
        {
        }

        private void ReviewWindow_ResizeEnd(object sender, System.EventArgs e)
        {
        }

        #endregion

        #region ReviewWindowEventHandler

        private void ReviewWindow_Disposed(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Dispatches on the mode carried by the event; a mode value outside these three cases
        /// leaves the window unchanged.
        /// </summary>
        private void m_MultiCtrlMid_AdjustModeChanged(object sender, LanveNor.Ui.Control.ctmRvToolctrlMidS.AdjustModeEventArgs e)
        {
            switch (e.Mode)
            {
                case EmFilterMode.X3F_MODE:
                    buttonAdjustX3f();
                    break;
                case EmFilterMode.AUTO_MODE:
                    buttonAdjustAuto();
                    break;
                case EmFilterMode.CUSTOM_MODE:
                    buttonAdjustCustom();
                    break;
            }
        }

        /// <summary>
        /// Steps run in a fixed order: the picker request, then swallowing a click that ends a
        /// drag, then loupe lock and zoom handling. A picker request is therefore still issued for
        /// a click that ends a drag.
        /// </summary>
        private void pictBox_Click(object sender, System.EventArgs e)
        {
            // Needs an active self-adjust mode, a recorded mouse position and a point that
            // checkPictBoxArea accepts. A null m_mNewMouseArgs skips the picker request.
            if (m_eSelfAdjMode != E_SELF_ADJ.E_SELF_ADJ_NONE &&
                m_mNewMouseArgs != null &&
                checkPictBoxArea(m_mNewMouseArgs.X, m_mNewMouseArgs.Y) == true)
            {
                requestEditImagePicker();
            }

            // Each drag flag is cleared as it is consumed, so exactly one click after a drag is
            // ignored and the next click is processed normally.
            if (m_bDragged)
            {
                // Motion following when dragging the mouse. There is no need to monitor anything.
                m_bDragged = false;
                return;
            }
            else if (true == m_bRequestDragged)
            {
                // In this case, the loop mode has been moved with drag & drop.
                // There is nothing to monitor.
                m_bRequestDragged = false;
                return;
            }

            // In the case of setting the machining target selection mode
            if (m_mouseSts == MouseState.EnterImage &&
                m_mainProcess.checkFuncImage() == false &&
                timAdjustChangeSend.Enabled == false)
            {
                // Mode is unlocked
                if (m_GuideCtl.eLoupeLockStatus == E_LOUPELOCK_STATUS.E_LOUPELOCK_NORMAL)
                {
                    // Saves the user-facing size limits so the unlock branch can restore them
                    // exactly.
                    m_MaxSizeBackup = MaximumSize;
                    m_MinSizeBackup = MinimumSize;
                    // Setting both limits to the current Size stops the user from resizing the
                    // form while the loupe is locked.
                    this.MaximumSize = this.Size;
                    this.MinimumSize = this.Size;

                    m_GuideCtl.eLoupeLockStatus = E_LOUPELOCK_STATUS.E_LOUPELOCK_ACTIVE;

                    // The cropping area is computed from the base-image origin before the base
                    // point is copied into iNowX and iNowY, so those coordinates reflect the new
                    // crop.
                    setCroppingAreaFromBaseImage((float)OriginX, (float)OriginY);
                    iNowX = m_ptBasePoint.X;
                    iNowY = m_ptBasePoint.Y;

                    // Update loupe size
                    setLoupeRect2AdjustParam();

                    getEditImageRequest(E_RPEventID.E_RP_EVENT_PALETTE, false);

                    revfuncChangeLoupeLockMode(false);

                    // Update loupe size
                    setLoupeRect2AdjustParam();
                }
                // In case of lock mode
                else if (m_GuideCtl.eLoupeLockStatus == E_LOUPELOCK_STATUS.E_LOUPELOCK_ACTIVE)
                {
                    // Is it in Loupe?
                    if (m_rectPictLoupe.Left <= m_mNewMouseArgs.X &&
                        m_mNewMouseArgs.X <= m_rectPictLoupe.Right &&
                        m_rectPictLoupe.Top <= m_mNewMouseArgs.Y &&
                        m_mNewMouseArgs.Y <= m_rectPictLoupe.Bottom)
                    {
                        // unlocked
                        m_GuideCtl.eLoupeLockStatus = E_LOUPELOCK_STATUS.E_LOUPELOCK_NORMAL;
                        // Restores the limits saved when the lock was set. This allows resizing
                        // again.
                        this.MaximumSize = m_MaxSizeBackup;
                        this.MinimumSize = m_MinSizeBackup;

                        revfuncChangeLoupeLockMode(false);
                        return;
                    }
                }
                else if (checkPickerMode() == false)
                {
                    // Exit if the full resolution mode button is visible and full resolution is disabled
                    if (btnFullres.Visible && !m_bFullResMode && CommonPreference.bMerrillFullRes)
                    {
                        return;
                    }

                    // Fit-in restores the remembered zoom index and zooms at the base point. Any
                    // other mode saves the current index and fits in. Example: clicking at index 5
                    // stores 5 and fits; the next click selects index 5 again and zooms there.
                    if (m_mouseSts == MouseState.EnterImage &&
                        m_mode == EReviewMode.Fitin)
                    {
                        m_MultiCtrlRight.ctmCmbZoom.SelectedIndex = m_iZoomSelectedIndex;

                        // The previous ratio comes from the step table at the chosen index, so the
                        // table order must match the combo box items.
                        m_oldRatio = m_fDisplayMagnificationStepRw[m_MultiCtrlRight.ctmCmbZoom.SelectedIndex];
                        ctmZoomBtn_Click_Func(

                                        (int)(m_ptBasePoint.X),
                                        (int)(m_ptBasePoint.Y));
                    }
                    else
                    {
                        m_iZoomSelectedIndex = m_MultiCtrlRight.ctmCmbZoom.SelectedIndex;
                        btnFitin_Click_Func();
                    }
                }
            }
        }

        // PictureBoxのコントロール上でマウスのボタンが押されたとき発生するイベント
        private void pictBox_MouseDown(object sender, MouseEventArgs e)
        {
            pictBox_MouseDownFunc(sender, e);
        }

        // PictureBoxのコントロール上でマウスのポインタが移動したとき発生するイベント
        private void pictBox_MouseMove(object sender, MouseEventArgs e)
        {
            pictBox_MouseMoveFunc(sender, e);
        }

        // PictureBoxのコントロール上でマウスのボタンが離されたとき発生するイベント
        private void pictBox_MouseUp(object sender, MouseEventArgs e)
        {
            // mouse up
            pictBox_MouseUpFunc(sender, e);

            // Runs after the mouse-up work. contextMenuStripOpeningPictureBox acts only for the
            // right button, so left releases pass through it unchanged.
            contextMenuStripOpeningPictureBox(sender, e);
        }

        private void pictBox_MouseEnter(object sender, System.EventArgs e)
        {
            // Only EnterPictBox is recorded here. The EnterImage state that pictBox_Click requires
            // is not set in this handler.
            m_mouseSts = MouseState.EnterPictBox;
        }

        private void pictBox_MouseLeave(object sender, System.EventArgs e)
        {
            LanveNorUtility.Log("+Loupe+MouseLeave", false);
            // Resetting to Stay makes a later click fail the EnterImage test until the pointer
            // re-enters the image.
            m_mouseSts = MouseState.Stay;
            pictBox_MouseLeaveFunc();
        }

        private void pictBox_Paint(Graphics g)
        {
            pictBox_PaintFunc(g);
        }

        /// <summary>
        /// Event that occurs when the PictureBox size changes
        /// </summary>
        private void pictBox_SizeChanged(object sender, System.EventArgs e)
        {
            // Resizes that happen before initialization are ignored, for example while the
            // designer lays out controls.
            if (m_eRevWindowSts == E_RevWindowStatus.E_REVWINDOW_UNINITIALIZED)
            {
                return;
            }

            // Don't bother with processing when minimizing
            if (WindowState == FormWindowState.Minimized)
            {
                return;
            }

            // Defers the picture-box resize work to the idle handler instead of running it on
            // every SizeChanged.
            setApplicationIdleEvent();
        }

        // Aspect change event
        private void ctmCmbAspectSetting1_ChangeAspectRatio(
                            LanveNor.Ui.Control.CtmCmbAspectSetting sender)
        {
            // Compares the combo's crop rectangle against the stored editing size and trimming
            // edges. Only the editing size is replaced; m_AdjustParam's trimming fields are not
            // written here. Example: left 100, right 1100, top 0, bottom 750 gives Size(1000,
            // 750). Moving the crop without changing its width still passes the test but leaves
            // the same size.
            if (m_ImageBaseSizeOffRotateOnAspect.Width !=
                (sender.usCropRight - sender.usCropLeft) ||
                m_ImageBaseSizeOffRotateOnAspect.Height !=
                (sender.usCropBottom - sender.usCropTop) ||
                m_AdjustParam.usTrimmingLeft != sender.usCropLeft ||
                m_AdjustParam.usTrimmingTop != sender.usCropTop ||
                m_AdjustParam.usTrimmingRight != sender.usCropRight ||
                m_AdjustParam.usTrimmingBottom != sender.usCropBottom)
            {
                // Set image editing size
                m_ImageBaseSizeOffRotateOnAspect =
                    new Size(sender.usCropRight - sender.usCropLeft, sender.usCropBottom - sender.usCropTop);
            }
        }

        // Update the display range according to the environment
        // following the aspect ratio change event
        private void updateScroll_AfterChangeAspectRatio()
        {
            pictBox.setInitialScrollPoint();
        }

        // Editing section changed event
        public void m_MultiCtrlMid_ChangeSelectedSection(E_SPPA_SELECT_GROUP eSelectedSection)
        {
            // Returns early only for FOVb files whose version is below 0x40000. Once FileType is
            // FOVb, the DNG and NON comparisons are always true.
            if (m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVb &&
                m_item.imageFileInfoItem.imageFileInfo.version < 0x40000 &&
                m_item.imageFileInfoItem.imageFileInfo.FileType != EmFileType.DNG &&
                m_item.imageFileInfoItem.imageFileInfo.FileType != EmFileType.NON &&
                m_item.imageFileInfoItem.imageFileInfo.FileType != EmFileType.NON)
            {
                return;
            }
            // Hold information for comparison
            ClassAdjustmentParameters clsAdjTmp = new ClassAdjustmentParameters();
            // Takes a copy before getAdjustmentParameters overwrites m_AdjustParam, so the old and
            // reloaded values can be compared.
            m_AdjustParam.copy(ref clsAdjTmp);

            LanveNor.Main.MainProcess.AdjustmentParametersIF adjustIF =
                new LanveNor.Main.MainProcess.AdjustmentParametersIF(m_item.imageFileInfoItem.imageFileInfo);

            // The new section goes to the colour or mono slot that matches the snapshot's process
            // mode; the other slot keeps its stored section.
            if (clsAdjTmp.eProcessMode == EProcessMode.E_PROCESS_MODE_COLOR)
            {
                adjustIF.eColorSec = eSelectedSection;
                adjustIF.eMonoSec = this.m_eMonoSection;
            }
            else
            {
                adjustIF.eColorSec = this.m_eColorSection;
                adjustIF.eMonoSec = eSelectedSection;
            }

            // Adjustment Parameter Acquisition
            // Settings X3F compatible mode
            if (this.m_MultiCtrlMid.FilterMode == EmFilterMode.X3F_MODE)
            {
                // Get the "compatible mode" filter setting value
                m_mainProcess.getAdjustmentParameters(m_MultiCtrlMid.FilterMode,
                                                    m_reviewWindowNo,
                                                    m_MultiCtrlMid.cmbSetting.SelectedText,
                                                    adjustIF,
                                                    ref m_AdjustParam);
                // The UpdateFiledPresents helpers compare the snapshot with the reloaded
                // parameters and return whether any field changed.
                bool isChanged = false;
                if (m_AdjustParam.eProcessMode == EProcessMode.E_PROCESS_MODE_COLOR)
                {
                    // For color
                    isChanged = BusinessLogic.UpdateFiledPresentsColor(clsAdjTmp, false, ref m_AdjustParam, true);
                }
                else
                {
                    // For monochrome
                    isChanged = BusinessLogic.UpdateFiledPresentsMono(clsAdjTmp, false, ref m_AdjustParam, true);
                }
                // A running adjust-change timer suppresses the new edit request even when fields
                // changed.
                if (isChanged && !timAdjustChangeSend.Enabled)
                {
                    // If the “Aspect ratio (XY magnitude ratio)” or “Aspect ratio (AutoCrop)” have changed.
                    // Apply the changed aspect ratio, image editing size, and display range.
                    // And set the cursor area get request.
                    // However, lock the change in aspect ratio.
                    if (SetAdjustmentParameters.IsFieldPresents(
                                                        m_AdjustParam,
                                                        EAdjustmentParameters.E_FID_usTrimmingRight))
                    {
                        // Update aspect ratio (XY magnitude ratio) notification
                        changeAspectComboAndDisplayArea(true);
                    }

                    if (SetAdjustmentParameters.IsFieldPresents(
                                                        m_AdjustParam,
                                                        EAdjustmentParameters.E_FID_eColorMode))
                    {
                        ProcessForDuoTone(EAdjustmentParameters.E_FID_eColorMode, m_AdjustParam);
                    }

                    // Request processing image size setting
                    setRequestProcessImageSize(ref m_AdjustParam, E_RPEventID.E_RP_EVENT_PALETTE);

                    // Get edited image
                    m_mainProcess.getEditImage(
                                    E_RPEventID.E_RP_EVENT_PALETTE,
                                    m_AdjustParam,
                                    m_item.imageFileInfoItem.imageFileInfo,
                                    m_funcProgressBarCallBack,
                                    IntPtr.Zero,
                                    m_funcImageEditEndCallBack,
                                    m_mainProcess.reviewWindowInfoManagement.
                                                reviewWindowInfoItemArray[m_reviewWindowNo - 1].cpInputImage,
                                    m_mainProcess.reviewWindowInfoManagement.
                                                reviewWindowInfoItemArray[m_reviewWindowNo - 1].cpLensInfo,
                                    m_mainProcess.reviewWindowInfoManagement.
                                                reviewWindowInfoItemArray[m_reviewWindowNo - 1].rcInputImagePixel,
                                    this,
                                    FilterMode);
                }
                adjustIF.Dispose();
                clsAdjTmp.Dispose();
            }
            else
            {
                // Get adjustment parameters just in case
                m_mainProcess.getAdjustmentParameters(
                                        EmFilterMode.X3F_MODE,
                                        m_reviewWindowNo,
                                        m_MultiCtrlMid.cmbSetting.SelectedText,
                                        adjustIF,
                                        ref clsAdjTmp);

                // Check whether the X3F parameter (imported from the X3F parameter section by G-cut)
                // has been updated
                int iLoupeLock = 0;
                bool isLock = MainWindow.GetReviewLoupeLock(ref iLoupeLock);
                // The save button state is left untouched while the review loupe lock is held.
                if (!isLock)
                    {
                    bool bUpdate = false;

                    if (m_AdjustParam.eProcessMode == EProcessMode.E_PROCESS_MODE_COLOR)
                    {
                        bUpdate = BusinessLogic.UpdateFiledPresentsColor(m_AdjustParam, false, ref clsAdjTmp, true);
                    }
                    else
                    {
                        bUpdate = BusinessLogic.UpdateFiledPresentsMono(m_AdjustParam, false, ref clsAdjTmp, true);
                    }
                    if (bUpdate)
                    {
                        // When the settings differ, FuncMenuEnable decides whether saving is
                        // allowed, taking the duplicate flag into account. When they match, the
                        // button is disabled.
                        m_MultiCtrlMid.btnPltSave.Enabled = FuncMenuEnable.IsReviewAdjustX3fSave_SEPARATE(
                            Item, isLock, ((duplicateImage == DuplicateImage.Duplicate) ? true : false));
                    }
                    else
                    {
                        m_MultiCtrlMid.btnPltSave.Enabled = bUpdate;
                    }
                }
            }

            // Edit and section maintenance
            if (m_AdjustParam.eProcessMode == EProcessMode.E_PROCESS_MODE_COLOR)
            {
                // Uses m_AdjustParam's process mode after any reload, whereas the adjustIF slot
                // choice above used the snapshot's mode.
                m_eColorSection = eSelectedSection;
            }
            else
            {
                m_eMonoSection = eSelectedSection;
            }

            // Disable exposure setting changes during compatible mode
            if (m_MultiCtrlMid.FilterMode != EmFilterMode.CUSTOM_MODE)
            {
                // The setting combo is disabled in both X3F and auto mode; this handler does not
                // re-enable it.
                m_MultiCtrlMid.cmbSetting.Enabled = false;
            }

            m_MultiCtrlMid.eSelectedSection = eSelectedSection;

            if (pnlAdjustMode != null)
            {
                // Redraw the panel
                pnlAdjustMode.setControl(m_MultiCtrlMid);
            }

            // As long as the status is save completed, an adjustment parameter backup for fixing the aspect
            // ratio is required.
            if (m_eRevWindowSts == E_RevWindowStatus.E_REVWINDOW_INITIALIZED)
            {
                // Only the initialized state sets the backup flag; other window states leave it as
                // it was.
                m_bAdjustParamBackup = true;
            }
        }
        #endregion

        #region ctmRvToolctrlMidS event processing
        private void btnImgSave_Click(object sender, System.EventArgs e)
        {
            showSaveImageRev();
        }

        private void btnFullres_Click(object sender, System.EventArgs e)
        {
            btnFullres_Click_Func();
        }

        private void btnFitin_Click(object sender, System.EventArgs e)
        {
            btnFitin_Click_Func();
        }

        private void btnSame_Click(object sender, System.EventArgs e)
        {
            // Index 4 in ctmCmbZoom is the same-size entry, also used by mDispZoomSameSizeConText.
            // Indices 2, 3, 5 and 7 back the 25, 50, 200 and 400 menu items, so the combo's item
            // order must not change.
            m_MultiCtrlRight.ctmCmbZoom.SelectedIndex = 4;
            ctmZoomBtn_Click_Func(-1, -1);
        }

        /// <summary>
        /// ズーム倍率に対して1の比率で表示するイベント
        /// </summary>
        /// <param name="sender"></param>
        private void ctmBtnLR_Click(object sender)
        {
            // Passes -1, -1 instead of a picture point, unlike pictBox_Click, which passes the
            // base point.
            ctmZoomBtn_Click_Func(-1, -1);
        }

        /// <summary>
        /// SelectedIndexChangedイベント処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbBtmZoom_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Display the dialog only once
            if (SetAdjustmentParameters.IsFieldPresents(
                                                m_AdjustParam,
                                                EAdjustmentParameters.E_FID_eColorMode))
            {
                ProcessForDuoTone(EAdjustmentParameters.E_FID_eColorMode, m_AdjustParam);
            }

            // A WinForms combo reports -1 when no item is selected; that case leaves the zoom
            // unchanged.
            if (((CtmComboBox)sender).SelectedIndex == -1)
            {
                return;
            }
            // The remembered index is what pictBox_Click restores when leaving fit-in.
            m_iZoomSelectedIndex = ((CtmComboBox)sender).SelectedIndex;
            ctmZoomBtn_Click_Func(-1, -1);
        }


        /// <summary>
        /// ルーペサイズ設定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbBtmLoupe_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Display the dialog only once
            if (SetAdjustmentParameters.IsFieldPresents(
                                                m_AdjustParam,
                                                EAdjustmentParameters.E_FID_eColorMode))
            {
                ProcessForDuoTone(EAdjustmentParameters.E_FID_eColorMode, m_AdjustParam);
            }

            if (((CtmComboBox)sender).SelectedIndex == -1)
            {
                return;
            }

            // Reads the loupe combo on m_MultiCtrlRight rather than the sender and divides its
            // step by 100. For example, a step of 200 gives a scale of 2.
            RevWindowPreference.iLoupeScale = m_LoupeStepRw[m_MultiCtrlRight.ctmCmbLoupe.SelectedIndex] / 100;
        }

        /// <summary>
        /// 拡大モードを切り替える
        /// </summary>
        private void btnLoupe_Click(object sender, EventArgs e)
        {
            changeLoupeMode();
        }

        private void ctmTxtStepLoupeBtnLR_Click(object sender)
        {
        }

        /// <summary>
        /// Click palette button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AdjPaletteDialogShow(object sender, EventArgs e)
        {
            // Toggles the shared palette: a visible palette is hidden and the method returns,
            // while a hidden one is shown and attached to this window's controls.
            if (LanveNor.Ui.Forms.PaletteParam.Palette1.Visible)
            {
                PaletteParam.changeShowStatusPalette(false);
                return;
            }

            PaletteParam.changeShowStatusPalette(true);

            palette1 = LanveNor.Ui.Forms.PaletteParam.Palette1;

            // pnlAdjustMode is taken from the palette here, and later section and item changes
            // redraw through it.
            pnlAdjustMode = palette1.PnlAdjustMode;
            if (pnlAdjustMode != null)
            {
                // Display panel
                pnlAdjustMode.setControl(m_MultiCtrlMid);
            }
        }

        private void btnUpdateInfo_Click(object sender, EventArgs e)
        {
            MainWindow mainW = MainWindow.GetInstance(null);
            mainW.ShowUpdateInfoDialog(mainW.m_updateAndLens);
            
            // Clearing ActiveControl takes focus off the button after the dialog call returns.
            this.ActiveControl = null;
        }

        private void btnGuide_Click(object sender, EventArgs e)
        {
            ShowGuideDialog();
        }

        /// <summary>
        /// shortcut key process
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="keyData"></param>
        /// <returns> is these shortcut reaction ?</returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Only the Shift bit is tested, so Shift+Ctrl+Left also switches images. Returning
            // true consumes the key; every other key goes to the base class.
            Keys modifierKeys = keyData & Keys.Modifiers;

            // switch Previous/Next picture using shortcut Shift+Left, Shift+Right
            if ((modifierKeys & Keys.Shift) == Keys.Shift)
            {
                int iLoupeLock = 0;
                bool isLock = MainWindow.GetReviewLoupeLock(ref iLoupeLock);
                bool switchInfoPage = FuncMenuEnable.IsReviewViewPageChange_SEPARATE(
                    Item, isLock, ((duplicateImage == DuplicateImage.Duplicate) ? true : false));
                // locupe disable only
                if (m_GuideCtl.eLoupeLockStatus != E_LOUPELOCK_STATUS.E_LOUPELOCK_ACTIVE)
                {
                    if (switchInfoPage)
                    {
                        if ((keyData & Keys.KeyCode) == Keys.Left)
                        {
                            displyaPrevImage();
                            return true;
                        }
                        else if ((keyData & Keys.KeyCode) == Keys.Right)
                        {
                            displyaNextImage();
                            return true;
                        }
                    }
                }
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Items change event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void item_valueChanged(object sender, EventArgs e)
        {
            // Item change notifications are ignored once this form is disposed.
            if (this.IsDisposed)
            {
                return;
            }

            // Only the window that owns the shared palette syncs it. Both palettes' mono and
            // colour handlers are called with null arguments so their mode matches Item.Mono.
            if (PaletteParam.Owner == this)
            {
                if (m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVb ||
                    m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.DNG ||
                    m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.NON ||
                    m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.NON)
                {
                    if (m_AdjustParam.eProcessMode == EProcessMode.E_PROCESS_MODE_COLOR &&
                        Item.Mono)
                    {
                        PaletteParam.Palette1.btnMonoMode_Click(null, null);
                        PaletteParam.Palette2.btnMonoMode_Click(null, null);
                    }
                    else if (m_AdjustParam.eProcessMode == EProcessMode.E_PROCESS_MODE_MONO &&
                             !Item.Mono)
                    {
                        PaletteParam.Palette1.btnColorMode_Click(null, null);
                        PaletteParam.Palette2.btnColorMode_Click(null, null);
                    }
                }
            }

            // The rotate flag is cleared after each value change, so a rotation request is handled
            // only once.
            if (Item.Rotate)
            {
                // cancel rotate (event header and tale only)
                Item.Rotate = false;
            }
            // The toolbar, palette panel and icons are refreshed on every accepted change,
            // including ones that only clear the rotate flag.
            UpdateToolBarControl();
            if (PaletteParam.Owner == this &&
                    pnlAdjustMode != null)
            {
                pnlAdjustMode.setControl(m_MultiCtrlMid);
            }
            UpdateIcon();
        }

        /// <summary>
        /// Update palette window with item parameter
        /// </summary>
        private void UpdatePaletteParamFromItem()
        {
            // Performs the same palette mode sync as item_valueChanged but without the ownership
            // check, and it then always redraws the panel if one is attached.
            if (Item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVb ||
                Item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.DNG ||
                Item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.NON ||
                Item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.NON)
            {
                if (m_AdjustParam.eProcessMode == EProcessMode.E_PROCESS_MODE_COLOR &&
                    Item.Mono)
                {
                    PaletteParam.Palette1.btnMonoMode_Click(null, null);
                    PaletteParam.Palette2.btnMonoMode_Click(null, null);
                }
                else if (m_AdjustParam.eProcessMode == EProcessMode.E_PROCESS_MODE_MONO &&
                         !Item.Mono)
                {
                    PaletteParam.Palette1.btnColorMode_Click(null, null);
                    PaletteParam.Palette2.btnColorMode_Click(null, null);
                }
            }

            if (pnlAdjustMode != null)
            {
                pnlAdjustMode.setControl(m_MultiCtrlMid);
            }
        }

        /// <summary>
        /// Update icon on display
        /// </summary>
        private void UpdateIcon()
        {
            // Each of the three state icons is set to either its on or its off image, so no icon
            // keeps a stale image.
            if (m_item.Mono)
            {
                iconBW.BackgroundImage = m_imgBW;
            }
            else
            {
                iconBW.BackgroundImage = m_imgNonBW;
            }

            if (m_item.Mark)
            {
                iconMark.BackgroundImage = m_imgMark;
            }
            else
            {
                iconMark.BackgroundImage = m_imgNonMark;
            }

            if (m_item.Lock)
            {
                iconLock.BackgroundImage = m_imgLock;
            }
            else
            {
                iconLock.BackgroundImage = m_imgNonLock;
            }

            // All five stars are reset first, then each star up to RatingNo is lit. RatingNo 3
            // lights stars 1 to 3; 0 or a negative value leaves all five off; any value above 5
            // lights all five.
            iconR1.BackgroundImage = LanveNor.Properties.Resources.rate_off;
            iconR2.BackgroundImage = LanveNor.Properties.Resources.rate_off;
            iconR3.BackgroundImage = LanveNor.Properties.Resources.rate_off;
            iconR4.BackgroundImage = LanveNor.Properties.Resources.rate_off;
            iconR5.BackgroundImage = LanveNor.Properties.Resources.rate_off;
            if (m_item.RatingNo >= 1)
            {
                iconR1.BackgroundImage = LanveNor.Properties.Resources.rate_on;
            }

            if (m_item.RatingNo >= 2)
            {
                iconR2.BackgroundImage = LanveNor.Properties.Resources.rate_on;
            }

            if (m_item.RatingNo >= 3)
            {
                iconR3.BackgroundImage = LanveNor.Properties.Resources.rate_on;
            }

            if (m_item.RatingNo >= 4)
            {
                iconR4.BackgroundImage = LanveNor.Properties.Resources.rate_on;
            }

            if (m_item.RatingNo >= 5)
            {
                iconR5.BackgroundImage = LanveNor.Properties.Resources.rate_on;
            }

            // The label icon starts as off, and only values 1 to 5 replace it; any other number
            // leaves it off.
            iconCL.BackgroundImage = LanveNor.Properties.Resources.rabel_off;

            if (m_item.LabeleColorNo == 1)
            {
                iconCL.BackgroundImage = LanveNor.Properties.Resources.rabel_red;
            }

            if (m_item.LabeleColorNo == 2)
            {
                iconCL.BackgroundImage = LanveNor.Properties.Resources.rabel_yellow;
            }

            if (m_item.LabeleColorNo == 3)
            {
                iconCL.BackgroundImage = LanveNor.Properties.Resources.rabel_green;
            }

            if (m_item.LabeleColorNo == 4)
            {
                iconCL.BackgroundImage = LanveNor.Properties.Resources.rabel_blue;
            }

            if (m_item.LabeleColorNo == 5)
            {
                iconCL.BackgroundImage = LanveNor.Properties.Resources.rabel_purple;
            }
        }

        /// <summary>
        /// Show right splitContainer when size changed.
        /// </summary>
        private void pnlDockBaseRight_SizeChanged(object sender, EventArgs e)
        {
            // A dock panel wider than 1 pixel shows a 9-pixel disabled splitter. Otherwise the
            // splitter is hidden and collapsed to width 0.
            if (pnlDockBaseRight.Width > 1)
            {
                splitRight.Visible = true;
                splitRight.Width = 9;
                splitRight.Enabled = false;
            }
            else
            {
                splitRight.Visible = false;
                splitRight.Width = 0;
            }
        }

        /// <summary>
        /// Show left splitContainer when size changed.
        /// </summary>
        private void pnlDockBaseLeft_SizeChanged(object sender, EventArgs e)
        {
            // Mirrors the right-side rule for the left dock panel and its splitter.
            if (pnlDockBaseLeft.Width > 1)
            {
                splitLeft.Visible = true;
                splitLeft.Width = 9;
                splitLeft.Enabled = false;
            }
            else
            {
                splitLeft.Visible = false;
                splitLeft.Width = 0;
            }
        }

        /// <summary>
        /// Right mouse click on picture
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void contextMenuStripOpeningPictureBox(object sender, MouseEventArgs e)
        {
            // Only a right-button release updates menu states, and the lock state is read once and
            // shared by every FuncMenuEnable call.
            if (e.Button == MouseButtons.Right)
            {
                int iLoupeLock = 0;
                bool isLock = MainWindow.GetReviewLoupeLock(ref iLoupeLock);
                mNewReviewConText.Enabled = FuncMenuEnable.IsReviewFileOpenNew_SEPARATE(m_item, isLock, iLoupeLock);
                mSaveDataConText.Enabled = FuncMenuEnable.IsReviewFileSaveDocument_SEPARATE(m_item, isLock);

                mDispLoupeConText.Enabled = FuncMenuEnable.IsReviewBtnLoupeDisplay_SEPARATE(
                        m_item, isLock, m_Capability, m_bFullResMode, (m_eRevWindowSts == E_RevWindowStatus.E_REVWINDOW_REQUESTPROCESS_END));


                // One result enables or disables the parent loupe-size item and its three size
                // entries together.
                bool f = FuncMenuEnable.IsReviewContextLoupeSize_SEPARATE(
                        m_item, isLock, m_bFullResMode, m_loupe == LanveNor.Ui.Common.ELoupeMode.E_LOUPE_MODE_ON);
                mDispLoupeSizeConText.Enabled = f;
                mDispLoupeSmallConText.Enabled = f;
                mDispLoupeMiddleConText.Enabled = f;
                mDispLoupeLargeConText.Enabled = f;

                // One result drives the same-size item and the four zoom entries; the current zoom
                // index is part of the decision.
                bool b = FuncMenuEnable.IsReviewContextReviewSameSize_SEPARATE(
                        m_item, isLock, m_Capability, m_bFullResMode, m_MultiCtrlRight.ctmCmbZoom.SelectedIndex, (m_eRevWindowSts == E_RevWindowStatus.E_REVWINDOW_REQUESTPROCESS_END));
                mDispZoomSameSizeConText.Enabled = b;
                mPictBoxZoom25.Enabled = b;
                mPictBoxZoom50.Enabled = b;
                mPictBoxZoom200.Enabled = b;
                mPictBoxZoom400.Enabled = b;

                mDispZoomFitConText.Enabled = FuncMenuEnable.IsReviewContextReviewFitIn_SEPARATE(
                        m_item, isLock, m_Capability, m_bFullResMode, (m_eRevWindowSts == E_RevWindowStatus.E_REVWINDOW_REQUESTPROCESS_END));

                mPrintConText.Enabled = FuncMenuEnable.IsReviewFilePrint_SEPARATE(m_item, isLock);

                // Runs after every FuncMenuEnable assignment above.
                setEnableDispLoupeConText();
            }
        }

        /// <summary>
        /// Open the ReviewWindow for the selected image
        /// </summary>
        private void mNewReviewConText_Click(object sender, System.EventArgs e)
        {
            // Repeats the check made when the menu opened, so the action is refused if the lock or
            // item state changed in between.
            int iLoupeLock = 0;
            bool isLock = MainWindow.GetReviewLoupeLock(ref iLoupeLock);
            bool isEnable = FuncMenuEnable.IsReviewFileOpenNew_SEPARATE(m_item, isLock, iLoupeLock);
            if (!isEnable)
                return;

            // Both exception paths set m_reviewWindowErrorClose and pass this window and the file
            // name on with the error. A LanveNorException is filled in and rethrown, and any other
            // exception is wrapped by throwDortanexException.
            try
            {
                MainWindow mw = MainWindow.GetInstance(null);
                mw.runReviewWindow(true, Item);
                return;
            }
            catch (LanveNorException BRIRERELException) // Exception handling in case of input file problem
            {
                // Closing the originating ReviewWindow
                m_reviewWindowErrorClose = true;

                BRIRERELException.oWindow = this;
                BRIRERELException.strFileName = m_item.FileName;
                throw BRIRERELException;
            }
            catch (System.Exception ex)
            {
                // Closing the originating ReviewWindow
                m_reviewWindowErrorClose = true;

                LanveNorException.throwDortanexException(ex, m_item.FileName, this);
            }
        }

        /// <summary>
        /// Save the selected image
        /// </summary>
        private void mSaveDataConText_Click(object sender, System.EventArgs e)
        {
            int iLoupeLock = 0;
            bool isLock = MainWindow.GetReviewLoupeLock(ref iLoupeLock);
            bool isEnable = FuncMenuEnable.IsReviewFileSaveDocument_SEPARATE(m_item, isLock);
            if (!isEnable)
                return;

            showSaveImageRev();
        }


        /// <summary>
        /// Toggles the display of the loupe
        /// </summary>
        private void mDispLoupeConTextOnOff_Click(object sender, System.EventArgs e)
        {
            // Repeats the loupe-display check from menu opening before toggling, using the same
            // full-resolution and request-end state.
            int iLoupeLock = 0;
            bool isLock = MainWindow.GetReviewLoupeLock(ref iLoupeLock);
            bool isEnable = FuncMenuEnable.IsReviewBtnLoupeDisplay_SEPARATE(
                        m_item, isLock, m_Capability, m_bFullResMode,  (m_eRevWindowSts == E_RevWindowStatus.E_REVWINDOW_REQUESTPROCESS_END));
            if (!isEnable)
                return;

            dispLoupeOnOff();
        }

        private void mDispLoupeSmallConText_Click(object sender, System.EventArgs e)
        {
            // The size is applied first, then the check marks are refreshed, so the checked entry
            // matches the new loupe size.
            changeLoupeArea(ELoupeSize.E_LOUPE_SIZE_SMALL);
            updateDispLoupeConTextChecked();
        }

        private void mDispLoupeMiddleConText_Click(object sender, System.EventArgs e)
        {
            changeLoupeArea(ELoupeSize.E_LOUPE_SIZE_MID);
            updateDispLoupeConTextChecked();
        }
        private void mDispLoupeLargeConText_Click(object sender, System.EventArgs e)
        {
            changeLoupeArea(ELoupeSize.E_LOUPE_SIZE_LARGE);
            updateDispLoupeConTextChecked();
        }

        private void mDispZoomSameSizeConText_Click(object sender, System.EventArgs e)
        {
            // Selects the same-size entry (index 4), as btnSame does, and zooms without an anchor
            // point.
            m_MultiCtrlRight.ctmCmbZoom.SelectedIndex = 4;
            ctmZoomBtn_Click_Func(-1, -1);
        }

        private void mDispZoomFitConText_Click(object sender, System.EventArgs e)
        {
            btnFitin_Click_Func();
        }

        private void mPictBoxZoom25_Click(object sender, System.EventArgs e)
        {
            // Index 2 is the combo position used for the 25 entry.
            m_MultiCtrlRight.ctmCmbZoom.SelectedIndex = 2;
            ctmZoomBtn_Click_Func(-1, -1);
        }

        private void mPictBoxZoom50_Click(object sender, System.EventArgs e)
        {
            // Index 3 is the combo position used for the 50 entry.
            m_MultiCtrlRight.ctmCmbZoom.SelectedIndex = 3;
            ctmZoomBtn_Click_Func(-1, -1);
        }

        private void mPictBoxZoom200_Click(object sender, System.EventArgs e)
        {
            // Index 5 is the combo position used for the 200 entry.
            m_MultiCtrlRight.ctmCmbZoom.SelectedIndex = 5;
            ctmZoomBtn_Click_Func(-1, -1);
        }

        private void mPictBoxZoom400_Click(object sender, System.EventArgs e)
        {
            // Index 7 is the combo position used for the 400 entry; index 6 is not reached from
            // this menu.
            m_MultiCtrlRight.ctmCmbZoom.SelectedIndex = 7;
            ctmZoomBtn_Click_Func(-1, -1);
        }

        #endregion
        #endregion
    }
}
