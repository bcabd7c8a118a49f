/*
 * Handles the review window's toolbar and menu commands and its switch from one list item to
 * another. The update methods recompute which left and middle toolbar controls and Prev/Next menu
 * items are enabled, using FuncMenuEnable rules, the loupe-lock flag and whether the shown item is
 * a duplicate. The display commands switch between fit, zoom and full resolution by setting m_mode
 * and the picture box, then asking for a redrawn image through getEditImageRequest. Stepping uses
 * the 1-based position in ctmtxtstepFileNo: setNextPrevItem asks BusinessLogic how to open the
 * item, and runReloadForm then reloadForm save the outgoing item's settings, finish its processing
 * and call initReviewWindow for the new one. The loupe and ruler helpers toggle state, refresh
 * menu captions and store the choices in RevWindowPreference.
 */
using LanveNor.Common;
using LanveNor.Main;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Ui.Common;
using LanveNor.Ui.Forms;
using LanveNor.Ui.View;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.Versioning;
using System.Threading;
using System.Windows.Forms;
using FileIOManager = LanveNor.Manager.FileIOManager;

namespace LanveNor
{
    public partial class ReviewWindow : global::System.Windows.Forms.Form
    {

        // When item properties are updated
        #region -    UpdateToolBarControlMultiCtrlLeft
        /// <summary>
        /// Update MultiCtrlLeft button state
        /// </summary>
        /// <param name="bLoupeLock">whether in record mode</param>
        public void UpdateToolBarControlMultiCtrlLeft(bool bLoupeLock)
        {
            //  Detail Information
            this.m_MultiCtrlLeft.btnInfo.Enabled = FuncMenuEnable.IsReviewFilePhotoInfo_SEPARATE(this.Item, bLoupeLock, this.duplicateImage == DuplicateImage.Duplicate);
            //  Print
            this.m_MultiCtrlLeft.btnPrt.Enabled = FuncMenuEnable.IsReviewFilePrint_SEPARATE(this.Item, bLoupeLock);
            //  Rotate Left
            this.m_MultiCtrlLeft.btnRotate_L.Enabled = FuncMenuEnable.IsReviewEditRotateRorL_SEPARATE(this.Item, bLoupeLock, this.duplicateImage == DuplicateImage.Duplicate);
            //  Rotate right
            this.m_MultiCtrlLeft.btnRotate_R.Enabled = FuncMenuEnable.IsReviewEditRotateRorL_SEPARATE(this.Item, bLoupeLock, this.duplicateImage == DuplicateImage.Duplicate);
            //  Mark Erasing
            this.m_MultiCtrlLeft.btnMark.Enabled = FuncMenuEnable.IsReviewEditMark_SEPARATE(this.Item, bLoupeLock, this.duplicateImage == DuplicateImage.Duplicate);
            //  Protect/Unprotect
            this.m_MultiCtrlLeft.btnLock.Enabled = FuncMenuEnable.IsReviewEditLock_SEPARATE(this.Item, bLoupeLock, this.duplicateImage == DuplicateImage.Duplicate);
            //  Delete
            this.m_MultiCtrlLeft.btnDelete.Enabled = FuncMenuEnable.IsReviewEditDelete_SEPARATE(this.Item, bLoupeLock, this.duplicateImage == DuplicateImage.Duplicate);
            //  Next/Previous Button
            this.m_MultiCtrlLeft.ctmtxtstepFileNo.Enabled =
                 FuncMenuEnable.IsReviewViewPageChange_SEPARATE(this.Item, bLoupeLock, this.duplicateImage == DuplicateImage.Duplicate);

            // The aspect combo's selection is synced from the adjustment parameters only when they
            // exist and trimming is supported (usTrimmingMode above 0); otherwise the selection is
            // left as it was, though its Enabled state is still recomputed at the end of the
            // method.
            if (this.m_AdjustParam != null)
            {
                if (Capability.usTrimmingMode > 0)
                {
                    // CtmGetSelectItem maps the stored aspect-ratio enum value to a combo index; a
                    // negative result means no matching entry, and the current selection is then
                    // kept rather than cleared.
                    int iNewIndex = this.m_MultiCtrlLeft.ctmCmbAspectSetting1.CtmGetSelectItem<E_ASPECT_RATIO_SETTING>(this.m_AdjustParam.eAspectRatio);
                    if (iNewIndex >= 0)
                    {
                        this.m_MultiCtrlLeft.ctmCmbAspectSetting1.SelectedIndex = iNewIndex;
                    }
                }
            }
            // Runs whether or not the selection was synced, so the enabled state always follows
            // the current item and lock mode.
            this.m_MultiCtrlLeft.ctmCmbAspectSetting1.Enabled = FuncMenuEnable.IsReviewAdjustAspectRatio_SEPARATE(this.Item, bLoupeLock);
        }
        #endregion

        #region -    UpdateToolBarControlMultiCtrlMid
        /// <summary>
        /// Update MultiCtrlMid button state
        /// </summary>
        /// <param name="bLoupeLock">whether in record mode</param>
        public void UpdateToolBarControlMultiCtrlMid(bool bLoupeLock)
        {
            // In loupe-lock mode every middle-panel input is disabled and none of the per-item
            // rules in the else branch are evaluated.
            if (bLoupeLock)
            {
                this.m_MultiCtrlMid.cmbSetting.Enabled = false;
                this.m_MultiCtrlMid.btnPltSave.Enabled = false;
                this.m_MultiCtrlMid.ctmGroupBox1.Enabled = false;
                this.m_MultiCtrlMid.ctmSppaSelector.Enabled = false;
            }
            else
            {
                //  Save
                if (this.m_MultiCtrlMid.FilterMode != EmFilterMode.NON_MODE)
                {
                    // This path only ever turns the save button off, never on: if it is already
                    // disabled it stays disabled, and if it is enabled it is re-checked against
                    // the current item and duplicate state.
                    if (this.m_MultiCtrlMid.btnPltSave.Enabled == true)
                    {
                        this.m_MultiCtrlMid.btnPltSave.Enabled =
                             FuncMenuEnable.IsReviewAdjustX3fSave_SEPARATE(this.Item, bLoupeLock, this.duplicateImage == DuplicateImage.Duplicate);
                    }
                }
                else
                {
                    // With no filter mode there is nothing to save, so the button is forced off.
                    this.m_MultiCtrlMid.btnPltSave.Enabled = false;
                }

                //  ArtPlate dropdown box
                if (this.ReviewIsRawExist() == true)
                {
                    // When a RAW exists, the setting dropdown is enabled only in custom filter mode.
                    // Without a RAW it is always enabled, but it is hidden below.
                    if (this.m_MultiCtrlMid.FilterMode == EmFilterMode.CUSTOM_MODE)
                    {
                        // In custom mode the user may pick a stored setting; in every other filter
                        // mode the dropdown is greyed out.
                        this.m_MultiCtrlMid.cmbSetting.Enabled = true;
                    }
                    else
                    {
                        this.m_MultiCtrlMid.cmbSetting.Enabled = false;
                    }
                }
                else
                {
                    this.m_MultiCtrlMid.cmbSetting.Enabled = true;
                }
                this.m_MultiCtrlMid.ctmGroupBox1.Enabled = true;
                this.m_MultiCtrlMid.ctmSppaSelector.Enabled = true;
            }
            //  Artplate dropdown box
            if (this.ReviewIsRawExist() == true)
            {
                // Visibility depends only on whether a RAW exists and is applied even in
                // loupe-lock mode, so without a RAW the dropdown is hidden however Enabled was set
                // above.
                this.m_MultiCtrlMid.cmbSetting.Visible = true;
            }
            else
            {
                this.m_MultiCtrlMid.cmbSetting.Visible = false;
            }

            // The adjust-mode panel may not exist yet; when it does, it is handed the refreshed
            // middle control.
            if (null != this.pnlAdjustMode)
            {
                this.pnlAdjustMode.setControl(this.m_MultiCtrlMid);
            }
            // The extension comes from the current item's file type, so m_item must already refer
            // to the shown item when this runs.
            this.m_MultiCtrlMid.Extension = this.m_item.imageFileInfoItem.imageFileInfo.FileType;

            // btnX3fSaveDisable is a one-shot flag: it forces the save button off on this update
            // and is then cleared, so the next update falls back to the normal rules.
            if (btnX3fSaveDisable)
            {
                this.m_MultiCtrlMid.btnPltSave.Enabled = false;
                btnX3fSaveDisable = false;
            }
        }
        #endregion

        #region -    ShowGuideDialog

        /// <summary>
        /// The Guide dialog is displayed
        /// </summary>
        private void ShowGuideDialog()
        {
            // Acts as a toggle: a visible guide palette is hidden, and a hidden one is shown.
            if (PaletteParam.Guide.Visible == true)
            {
                PaletteParam.changeShowStatusGuide(false);
            }
            else
            {
                PaletteParam.changeShowStatusGuide(true);
            }
        }
        #endregion

        #region -    btnFullres_Click_Func
        /// <summary>
        /// Full-size button processing
        /// </summary>
        private void btnFullres_Click_Func()
        {
            // m_bFullResMode true means full resolution is currently shown, so this branch leaves
            // it and returns to fit display.
            if (this.m_bFullResMode == true)
            {
                // An active loupe is first reset to normal lock status and switched off, so it is
                // not left running when the display returns to fit.
                if (ELoupeMode.E_LOUPE_MODE_ON == this.m_loupe)
                {
                    this.m_GuideCtl.eLoupeLockStatus = E_LOUPELOCK_STATUS.E_LOUPELOCK_NORMAL;
                    this.revfuncChangeLoupeLockMode(false);
                    this.dispLoupeOnOff();
                }

                // The button was disabled while full resolution was on; it is enabled again on the
                // way out.
                this.m_bFullResMode = false;
                this.btnFullres.Enabled = true;

                //  Retains the previous display scale
                if (this.m_MultiCtrlRight.ctmCmbZoom.SelectedIndex < 0)
                {
                    // With no zoom entry selected, index 4 is stored as the zoom index to come
                    // back to; otherwise the current index is kept for later.
                    this.m_iZoomSelectedIndex = 4;
                }
                else
                {
                    this.m_iZoomSelectedIndex = this.m_MultiCtrlRight.ctmCmbZoom.SelectedIndex;
                }

                //  Backs up the previous display mode
                this.m_fModeBackup = this.m_mode;

                // Leaving full resolution always lands in Fitin mode with both drag flags cleared.
                // The mode that was active is saved in m_fModeBackup just before.
                this.m_mode = EReviewMode.Fitin;
                this.m_bDragged = false;
                this.m_bRequestDragged = false;
            }
            else
            {
                this.m_bFullResMode = true;
                // Entering full resolution disables the button; the branch above re-enables it
                // when the mode is left.
                this.btnFullres.Enabled = false;
            }

            // Both branches then show a modal progress dialog whose progress is reported through
            // progressBarCallBack.
            this.m_dialogFullRes = new ProgressStatusDialogRevWindowFullRes(
                                 new ProgressStatusDialogRevWindowFullRes.funcPtrPercentage(this.progressBarCallBack));

            // When checkFuncImage reports true, the dialog is flagged to start with an interrupt
            // and no request is issued here. Otherwise a resize edit request is queued before the
            // dialog opens.
            if (m_mainProcess.checkFuncImage() == true)
            {
                this.m_dialogFullRes.isInterruptStart = true;
            }
            else
            {
                getEditImageRequest(E_RPEventID.E_RP_EVENT_RESIZE, false);
            }
            // ShowDialog blocks until the dialog closes. The dialog is then disposed and the field
            // set to null, so later code sees no open full-resolution dialog.
            this.m_dialogFullRes.ShowDialog();
            this.m_dialogFullRes.Dispose();
            this.m_dialogFullRes = null;
        }
        #endregion

        #region -    btnFitin_Click_Func

        /// <summary>
        /// Fit button process
        /// </summary>
        private void btnFitin_Click_Func()
        {
            // Display mode Fit
            this.m_mode = EReviewMode.Fitin;
            // Fit mode drops any dragged pan position, so the next request is not offset by an
            // earlier drag.
            this.m_bDragged = false;
            this.m_bRequestDragged = false;

            // Display mode Fit
            this.pictBox.SuspendPaint();
            // IntPtr.Size is 8 in a 64-bit process and 4 in a 32-bit one; only in the 64-bit case
            // is the picture box switched to Zoom size mode.
            if (IntPtr.Size != 4)
            {
                // Since the default display image is small, we will increase the resolution
                this.pictBox.ePictureBoxSizeMode = PictureBoxSizeMode.Zoom;
            }
            this.pictBox.ResumePaint();

            // Align the item displayed in the drop-down list with the display scale
            float newZoomScale = (float)this.pictBox.ImageRectangle.Width / (float)this.ImageBaseSizeRotate.Width;
            // Index 0 is selected and its text replaced with the real fit scale, which is the
            // displayed width divided by the rotated base width. For example, a 1200-pixel
            // displayed rectangle over a 4800-pixel base gives 0.25, shown with one decimal as a
            // percent (25.0% in an English culture) followed by a space.
            this.m_MultiCtrlRight.ctmCmbZoom.SelectedIndex = 0;
            this.m_MultiCtrlRight.ctmCmbZoom.SelectedText = newZoomScale.ToString("P1") + " ";

            // Redisplay the image
            getEditImageRequest(E_RPEventID.E_RP_EVENT_ZOOM, false);

            // The custom paint runs after the zoom request has been issued, so the box redraws
            // with the new fit settings.
            this.pictBox.customPaint();

            //  Update the NAVI crop boundaries
            this.m_GuideCtl.setSizeBaseImage(this.rectGuideNaviCrop, pictBox.ImageSize);
        }
        #endregion

        #region -    ctmZoomBtn_Click_Func
        /// <summary>
        /// Zoom button processing
        /// </summary>
        private void ctmZoomBtn_Click_Func(int posX, int posY)
        {
            // display mode
            this.m_mode = EReviewMode.Zoom;
            this.is_cmbZoom = true;
            LanveNorUtility.Log("■\u3000checkViewScroll", false);
            // The picture box is given the rotated base size and switched to manual resize before
            // any zoom request is made.
            this.pictBox.OrginalImageSize = this.ImageBaseSizeRotate;
            this.pictBox.bManualResize = true;

            // Two routes exist. FOVb files and files with DataFormat from 35 to 42 first fill in a
            // centre position and then go through callEditImageRequest. Every other file requests
            // directly with the position it was given, which may still be -1,-1.
            if ((this.m_item.imageFileInfoItem.imageFileInfo.FileType == FileIOManager.EmFileType.FOVb)||
                (this.m_item.imageFileInfoItem.imageFileInfo.FileType == FileIOManager.EmFileType.FOVb)
                )
            {
                // calculates the center position
                this.calcPositionWhenNotSetting(ref posX, ref posY);
                // work screen Revise
                this.callEditImageRequest(posX, posY);
            }
            else if ((this.m_item.imageFileInfoItem.imageFileInfo.DataFormat >= 35) &&
                    (this.m_item.imageFileInfoItem.imageFileInfo.DataFormat <= 42))
            {
                // calculates the center position
                this.calcPositionWhenNotSetting(ref posX, ref posY);
                // work screen Revise
                this.callEditImageRequest(posX, posY);
            }
            else {
                // Zoom indexes above 4 set an integer view rate from the magnification table,
                // truncated by the cast, so a table value of 2.0 gives 2. Indexes 4 and below use
                // a view rate of 1. In both cases the float magnification is stored unchanged.
                if (this.m_MultiCtrlRight.ctmCmbZoom.SelectedIndex > 4)
                {
                    //  The display view rate is larger than 100%. if it is JPEG, the size required to read is expanded by 1 way.
                    this.pictBox.iViewRate = (int)m_fDisplayMagnificationStepRw[this.m_MultiCtrlRight.ctmCmbZoom.SelectedIndex];
                    this.pictBox.m_fMagnificationOfMw = m_fDisplayMagnificationStepRw[this.m_MultiCtrlRight.ctmCmbZoom.SelectedIndex];
                    // work screen Revise
                    this.getEditImageRequest(E_RPEventID.E_RP_EVENT_ZOOM, posX, posY, false);
                }
                else
                {
                    //  The displayed magnification is 100% or less. Depending on the raw image. The size required for reading is divided by 1 way.
                    this.pictBox.iViewRate = 1;
                    this.pictBox.m_fMagnificationOfMw = m_fDisplayMagnificationStepRw[this.m_MultiCtrlRight.ctmCmbZoom.SelectedIndex];
                    // work screen Revise
                    this.getEditImageRequest(E_RPEventID.E_RP_EVENT_ZOOM, posX, posY, false);
                }
            }
            // The invalidated handler is called directly with null arguments to refresh the box
            // after the request.
            this.pictBox_Invalidated(null, null);

            //  Update the NAVI crop boundaries
            this.m_GuideCtl.setSizeBaseImage(this.rectGuideNaviCrop, pictBox.ImageSize);
        }
        

        /// <summary>
        /// If the zoom button is pressed, calculate the height, width, base value.
        /// </summary>
        /// <param name="posX">X</param>
        /// <param name="posY">Y</param>
        private void calcPositionWhenNotSetting(ref int posX, ref int posY)
        {
            // The pair -1,-1 marks "no position given"; any other pair is returned exactly as the
            // caller passed it.
            if ((posX == -1) && (posY == -1))
            {
                //  Just after switching to zoom, the top-left position of the cropped area is specified, and the address is obtained.
                System.Drawing.Rectangle rectCroppingAreaFromBaseImage = this.getCroppingAreaFromBaseImage();

                //  Convert to the cropping area of Base_Image coordinates
                float zoomRate = (float)this.ImageBaseSizeRotate.Width / (float)this.pictBox.ImageSize.Width;
                // The centre of the cropping area is taken in picture-box image coordinates, then
                // scaled by base width divided by box width. For example, crop X 100 and width 200
                // give 200; with a base width of 6000 and a box image width of 1500 the rate is 4,
                // so posX becomes 800.
                posX = rectCroppingAreaFromBaseImage.X + (rectCroppingAreaFromBaseImage.Width / 2);
                posY = rectCroppingAreaFromBaseImage.Y + (rectCroppingAreaFromBaseImage.Height / 2);
                // Y is scaled by the same width-based rate, so the conversion relies on the box
                // image keeping the base image's aspect ratio.
                posX = (int)(posX * zoomRate);
                posY = (int)(posY * zoomRate);
            }
        }

        /// <summary>
        /// Uses the same zoom-step split as the generic path. Above index 4 it sets iViewRate2 from
        /// the table; at index 4 and below it sets iViewRate to 1. The magnification is stored and
        /// the zoom request issued with the given position in both cases.
        /// </summary>
        private void callEditImageRequest(int posX, int posY)
        {
            if (this.m_MultiCtrlRight.ctmCmbZoom.SelectedIndex > 4)
            {
                //  The display view rate is larger than 100%. if it is JPEG, the size required to read is expanded by 1 way.
                this.pictBox.iViewRate2 = (int)m_fDisplayMagnificationStepRw[this.m_MultiCtrlRight.ctmCmbZoom.SelectedIndex];
                this.pictBox.m_fMagnificationOfMw = m_fDisplayMagnificationStepRw[this.m_MultiCtrlRight.ctmCmbZoom.SelectedIndex];
                // work screen Revise
                this.getEditImageRequest(E_RPEventID.E_RP_EVENT_ZOOM, posX, posY, false);
            }
            else
            {
                //  The displayed magnification is 100% or less. Depending on the raw image. The size required for reading is divided by 1 way.
                this.pictBox.iViewRate = 1;
                this.pictBox.m_fMagnificationOfMw = m_fDisplayMagnificationStepRw[this.m_MultiCtrlRight.ctmCmbZoom.SelectedIndex];
                // work screen Revise
                this.getEditImageRequest(E_RPEventID.E_RP_EVENT_ZOOM, posX, posY, false);
            }
        }
        #endregion

        #region -    setEnablePrevNextImage

        /// <summary>
        /// Update menu state
        /// </summary>
        /// <param name="bLockMode">recorder mode</param>
        private void setEnablePrevNextImage(bool bLockMode) 
        {
            // Both items start disabled, so any early return leaves them off.
            this.mPrevImage.Enabled = false;
            this.mNextImage.Enabled = false;

            // If there are no images to display next/prev
            if (this.m_chgDir == ChgDir.Change)
            {
                // While m_chgDir is Change there is no next or previous image, so both stay
                // disabled.
                return;
            }

            this.mPrevImage.Enabled = FuncMenuEnable.IsReviewViewPageChange_SEPARATE(this.Item, bLockMode, this.duplicateImage == DuplicateImage.Duplicate);
            if (this.mPrevImage.Enabled == true)
            {
                // Prev is disabled at the first position. For example, with MinValue 1 and
                // MaxValue 10, position 1 enables only Next.
                if (this.m_MultiCtrlLeft.ctmtxtstepFileNo.IntValue == this.m_MultiCtrlLeft.ctmtxtstepFileNo.MinValue)
                {
                    this.mPrevImage.Enabled = false;
                }
            }
            this.mNextImage.Enabled = FuncMenuEnable.IsReviewViewPageChange_SEPARATE(this.Item, bLockMode, this.duplicateImage == DuplicateImage.Duplicate);
            if (this.mNextImage.Enabled == true)
            {
                // Next is disabled at the last position. With MaxValue 10, position 10 enables
                // only Prev, and any position in between enables both.
                if (this.m_MultiCtrlLeft.ctmtxtstepFileNo.IntValue == this.m_MultiCtrlLeft.ctmtxtstepFileNo.MaxValue)
                {
                    this.mNextImage.Enabled = false;
                }
            }
        }
        #endregion

        #region -    setEnableDispLoupe

        /// <summary>
        /// Menu "Set Loupe Display"
        /// </summary>
        private void setEnableDispLoupe()
        {
            // The resource ID is chosen from the loupe state: when the loupe is off the menu
            // offers the "on" text, and when it is on the menu offers the "off" text. A null ID
            // leaves the caption unchanged.
            string sttringID = null;
            if (this.m_loupe == ELoupeMode.E_LOUPE_MODE_OFF)
            {
                sttringID = StringTextUtility.GetStringText("E_STR_REVMENU_DISP_LOUPE_ON");
            }
            else
            {
                sttringID = StringTextUtility.GetStringText("E_STR_REVMENU_DISP_LOUPE_OFF");
            }
            if (sttringID != null)
            {
                // The ID is resolved through PreferenceManager to the caption text shown on the
                // menu item.
                StringTxtData stringTxtData = PreferenceManager.getStringTxtData(sttringID);
                this.mDispLoupe.Text = stringTxtData.Text;
            }
        }
        #endregion

        #region -    setEnableDispRuler

        /// <summary>
        /// Menu "Set ruler display"
        /// </summary>
        private void setEnableDispRuler()
        {
            // Same pattern as the loupe caption: when the ruler is off the "on" text is shown,
            // otherwise the "off" text, and a null ID leaves the caption as it was.
            if (isRulerOff() == true)
            {
                string stringID = StringTextUtility.GetStringText("E_STR_REVMENU_DISP_RULER_ON");
                if (stringID != null)
                {
                    StringTxtData stringTxtData = PreferenceManager.getStringTxtData(stringID);
                    this.mDispRuler.Text = stringTxtData.Text;
                }
            }
            else
            {
                string stringID = StringTextUtility.GetStringText("E_STR_REVMENU_DISP_RULER_OFF");
                if (stringID != null)
                {
                    StringTxtData stringTxtData = PreferenceManager.getStringTxtData(stringID);
                    this.mDispRuler.Text = stringTxtData.Text;
                }
            }
        }
        #endregion

        #region -    displyaPrevImage

        /// <summary>
        /// Prev
        /// </summary>
        private void displyaPrevImage()
        {
            // Does nothing at or below the first position. Otherwise the position drops by one and
            // the Prev/Next button handler loads it, so position 3 becomes 2 and loads list item
            // index 1.
            if (this.m_MultiCtrlLeft.ctmtxtstepFileNo.IntValue <= this.m_MultiCtrlLeft.ctmtxtstepFileNo.MinValue)
            {
                return;
            }

            int iIndex = this.m_MultiCtrlLeft.ctmtxtstepFileNo.IntValue;
            this.m_MultiCtrlLeft.ctmtxtstepFileNo.IntValue = iIndex - 1;
            this.ctmtxtstepFileNo_ClickBtnEvt(null);
        }
        #endregion

        #region -    displyaNextImage

        /// <summary>
        /// Next
        /// </summary>
        private void displyaNextImage()
        {
            // Does nothing at or above the last position. Otherwise the position rises by one and
            // the same handler loads it.
            if (this.m_MultiCtrlLeft.ctmtxtstepFileNo.IntValue >= this.m_MultiCtrlLeft.ctmtxtstepFileNo.MaxValue)
            {
                return;
            }

            int iIndex = this.m_MultiCtrlLeft.ctmtxtstepFileNo.IntValue;
            this.m_MultiCtrlLeft.ctmtxtstepFileNo.IntValue = iIndex + 1;
            this.ctmtxtstepFileNo_ClickBtnEvt(null);
        }
        #endregion

        #region -    ctmtxtstepFileNo_ClickBtnEvt
        /// <summary>
        /// Prev/NextButton Process
        /// </summary>
        /// <param name="sender">Sender</param>
        private void ctmtxtstepFileNo_ClickBtnEvt(object sender)
        {
            try
            {
                // Retrieve an item
                if (this.m_MultiCtrlLeft.ctmtxtstepFileNo.MaxValue > 1)
                {
                    this.setNextPrevItem(this.m_MultiCtrlLeft.ctmtxtstepFileNo.IntValue);
                }
            }
            catch (LanveNorException e)
            {
                // The window is flagged to close on error, and the exception is given this window
                // and the current file name before being rethrown. Any other exception is passed
                // to throwDortanexException with the same file name and window.
                this.m_reviewWindowErrorClose = true;
                e.oWindow = this;
                e.strFileName = this.m_item.FileName;
                throw e;
            }
            catch (System.Exception e)
            {
                this.m_reviewWindowErrorClose = true;
                LanveNorException.throwDortanexException(e,
                                            this.m_item.FileName, this);
            }
        }
        #endregion

        #region -    setNextPrevItem
        /// <summary>
        /// Set the photo in review window
        /// </summary>
        /// <param name="iIndex">index</param>
        private void setNextPrevItem(int iIndex)
        {
            // The stepper position is 1-based, so position n reads SafeItems[n - 1]; position 1 is
            // the first item.
            CtmListViewItem reviewItem = this.m_clv.SafeItems[iIndex - 1];

            E_REVWINDOW_RUN_KIND eReviewKind = E_REVWINDOW_RUN_KIND.E_UNNECESSARY;
            // Check the review
            MainWindow mainWindow = MainWindow.GetInstance();

            // getRevWindowRunInfo takes the item and window number by ref and sets eReviewKind.
            // Only the two existing-window kinds reload this window; any other kind leaves the
            // current image shown.
            BusinessLogic.getRevWindowRunInfo(
                           ref reviewItem, ref this.m_reviewWindowNo,
                            ref eReviewKind, mainWindow.ctmListViewTemp, false);

            switch (eReviewKind)
            {

                // Jpeg Tiff load
                case E_REVWINDOW_RUN_KIND.E_EXISTING_WINDOW:
                    // A plain existing-window result is reloaded as a Unique image.
                    this.runReloadForm(reviewItem, DuplicateImage.Unique);
                    break;

                // Raw of load
                case E_REVWINDOW_RUN_KIND.E_EXISTING_WINDOW_TEMP:
                    // The TEMP variant is reloaded as a Duplicate, and reloadForm deletes the
                    // temporary image of a Duplicate item when the window moves off it.
                    this.runReloadForm(reviewItem, DuplicateImage.Duplicate);
                    break;
                default:
                    break;
            }
        }
        #endregion

        #region -    runReloadForm
        /// <summary>
        /// Image reset
        /// </summary>
        /// <param name="item">Item</param>
        /// <param name="eDuplicate">Compared to the previous image</param>
        public void runReloadForm(CtmListViewItem item, DuplicateImage eDuplicate)
        {
            DuplicateImage eDuplicateBk = this.duplicateImage;
            CtmListViewItem reviewitemBk = this.m_item;

            //  If you can read all files, except for the image
            if (BusinessLogic.canReadFile(item) == true)
            {
                // Display the image
                if (item.imageFileInfoItem.imageFileInfo.FileType == FileIOManager.EmFileType.NON)
                {
                    // For a NON file type the main window is told runReviewWindowDisposed(2), and
                    // the reload still goes ahead afterwards.
                    MainWindow mainWindow = MainWindow.GetInstance();
                    mainWindow.runReviewWindowDisposed(2);
                }

                this.reloadForm(item, BusinessLogic.emumFileLoadFilterMode.PRE_REVIEW);
                return;
            }
            else
            {
                LanveNorUtility.Log("***** reload by UpdateIndex() still failed. So wait 1sec and retry", false);
                Thread.Sleep(1000); //  The file may still be being updated. so wait 1sec and retry.
                if (BusinessLogic.canReadFile(item) == true)
                {
                    this.reloadForm(item, BusinessLogic.emumFileLoadFilterMode.PRE_REVIEW);
                    return;
                }
            }
        }

        #endregion

        #region -    reloadForm
        /// <summary>
        /// Image reset
        /// </summary>
        /// <param name="item">Item</param>
        public void reloadForm(CtmListViewItem item, BusinessLogic.emumFileLoadFilterMode eFileLoadFilterMode)
        {
            try
            {
                // If the DNG condition is met, configure the thumbnail image
                this.saveDNGFrameImageWhenNotExist(this.m_item.imageFileInfoItem.imageFileInfo, this.m_AdjustParam, this.m_ImageBase, this.m_eRevWindowSts);
                this.m_GuideCtl.closeGuideInfoToPreference();

                // Image save the adjustment function
                if (this.m_item.imageFileInfoItem.imageFileInfo.FileType == FileIOManager.EmFileType.NON ||
                    this.m_item.imageFileInfoItem.imageFileInfo.FileType == FileIOManager.EmFileType.NON ||
                    this.m_item.imageFileInfoItem.imageFileInfo.FileType == FileIOManager.EmFileType.FOVb ||
                    this.m_item.imageFileInfoItem.imageFileInfo.FileType == FileIOManager.EmFileType.FOVb)
                {
                    // The filter mode is stored in the X3F or the JT preference slot, depending on
                    // the outgoing file's type.
                    AdjustPreference.eX3F_FilterMode = this.m_MultiCtrlMid.FilterMode;
                }
                else
                {
                    AdjustPreference.eJT_FilterMode = this.m_MultiCtrlMid.FilterMode;
                }

                // Preservation information, palette display status
                RevWindowPreference.bOpenAdjustPalette1 = PaletteParam.Palette1.Visible;
                RevWindowPreference.bOpenDispGuidePalette = PaletteParam.Guide.Visible;

                // Save the initial item.
                this.m_clsItemBackup = item;

                // Restore a minimized window
                if (this.WindowState == FormWindowState.Minimized)
                {
                    this.WindowState = FormWindowState.Normal;
                    // A minimized window is restored to bounds built from the stored preference
                    // values, and the idle event is registered again.
                    this.Bounds = new Rectangle(RevWindowPreference.iWindowLeft, RevWindowPreference.iWindowTop, RevWindowPreference.iWindowRight, RevWindowPreference.iWindowBottom);
                    this.setApplicationIdleEvent();
                }
                LanveNorUtility.Log("Start", false);
                // End decoding processing
                EReturnStatus eRetSts = m_mainProcess.getRequestProcessExecute(E_RPEventID.E_RP_EVENT_FINISH_REV_WINDOW, null);
                if (eRetSts == EReturnStatus.E_RTS_BUSY_ERROR)
                {
                    LanveNorUtility.Log("Cancel", false);
                    this.UpdateToolBarControl();
                }
                else
                {
                    // File.Delete does not throw when a file is absent. Other failures, such as a
                    // missing directory, are wrapped by the System.Exception catch below.
                    m_mainProcess.delRequestProcessExecuteInfo();

                    //--- The saved Lenz uses the compatibility data, because it is no longer in use, so it is deleted.
                    System.IO.File.Delete(this.m_GuideCtl.strNormalgCachePath);
                    System.IO.File.Delete(this.m_GuideCtl.strWarningCachePath);
                    System.IO.File.Delete(this.m_strCachePath);

                    // Release the compatibility data.
                    this.m_GuideCtl.orgImage = null;
                    this.m_GuideCtl.resImage = null;

                    this.Activate();
                    // The x3fSettingNotSaveFunc step runs only when the save button is enabled and
                    // the load mode is not one of the three same-file save or rotate modes.
                    if (eFileLoadFilterMode != BusinessLogic.emumFileLoadFilterMode.PIC_SAVE_SAME_JPEG_TIFF &&
                        eFileLoadFilterMode != BusinessLogic.emumFileLoadFilterMode.PRE_REVIEW_MAIN_ROTATE_SAME &&
                        eFileLoadFilterMode != BusinessLogic.emumFileLoadFilterMode.PRE_REVIEW_ROTATE_SAME_JPEGTIFF &&
                        this.m_MultiCtrlMid.btnPltSave.Enabled == true)
                    {
                        this.x3fSettingNotSaveFunc();
                    }

                    // Initialize the graph
                    PaletteParam.Guide.initGuideHistInfo();
                    PaletteParam.Palette1.initCurveImage();

                    // Save the setting value
                    BusinessLogic.saveAdjustParameters(this.m_AdjustParamCustom, this.m_item,
                                                       this.m_MultiCtrlMid.cmbSetting.SelectedText);
                    this.revParam.setPickerStatus(this.m_AdjustParam.eProcessMode, this.m_eSelfAdjMode);

                    //  Execute the end processing at the image switchover.
                    LanveNorUtility.Log("Start", false);
                    // Ends editing of the outgoing image for this window number before
                    // initReviewWindow starts the new one.
                    m_mainProcess.finalizeEditImageMain(this.m_Capability, true, this.m_reviewWindowNo, E_FREE_DLL.E_FREE_DLL_WINDOW);

                    // Refresh the "Edit" column.
                    m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[this.m_reviewWindowNo - 1].refreshReviewWindowInfoItem();

                    if (PaletteParam.Initialized == true)
                    {
                        PaletteParam.initParam(this);
                    }

                    // Release the event and components of the old item
                    if (this.m_item != item)
                    {
                        this.m_item.valueChanged -= new CtmListViewItem.ValueChangedHandler(this.item_valueChanged);
                        this.dirChangeItemDispose();
                    }

                    // Delete the temporary image when the review ends
                    if (this.duplicateImage == DuplicateImage.Duplicate)
                    {
                        BusinessLogic.deleteTempImage(this.m_item);
                    }

                    // Lnitialize the initialization status flag for the new item
                    this.m_item = item;

                    // Reload the image
                    short iLoadFilter;
                    // iLoadFilter is 1 only for a Mono item of NON or FOVb type; every other item
                    // loads with 0.
                    if (this.m_item.Mono == true)
                    {
                        if (this.m_item.imageFileInfoItem.imageFileInfo.FileType == FileIOManager.EmFileType.NON ||
                                  this.m_item.imageFileInfoItem.imageFileInfo.FileType == FileIOManager.EmFileType.NON ||
                                  this.m_item.imageFileInfoItem.imageFileInfo.FileType == FileIOManager.EmFileType.FOVb ||
                                  this.m_item.imageFileInfoItem.imageFileInfo.FileType == FileIOManager.EmFileType.FOVb)
                        {
                            iLoadFilter = 1;
                        }
                        else
                        {
                            iLoadFilter = 0;
                        }
                    }
                    else
                    {
                        iLoadFilter = 0; ;
                    }

                    // initReviewWindow is called only after m_item refers to the new item, so it
                    // builds the window for that item.
                    this.initReviewWindow(iLoadFilter, eFileLoadFilterMode);
                    this.Activate();
                }
            }
            catch (LanveNorException e)
            {
                // Application exceptions are passed on unchanged, without being wrapped.
                throw e;
            }
            catch (System.Exception e)
            {
                // Any non-application exception is wrapped as an internal error, so callers only
                // ever see LanveNorException from this method.
                LanveNorException exception = new LanveNorException(E_ErrMsgID.E_ERRMSG_C_01, E_ErrMsgID.E_ERRMSG_C_02.ToString(), e);
                throw exception;
            }
            // Reached on both the busy-cancel path and the reload path, but not when an exception
            // is thrown.
            LanveNorUtility.Log("End", false);
        }
        #endregion

        #region -    saveDNGFrameImageWhenNotExist
        /// <summary>
        /// If necessary, configure the DNG thumbnail image
        /// </summary>
        /// <param name="imageFileInfo">file information</param>
        /// <param name="adjustParam">adjustment value</param>
        /// <param name="baseImage">Scaled image</param>
        /// <param name="revWindowStatus">Revst</param>
        private void saveDNGFrameImageWhenNotExist(ImageFileInfo imageFileInfo, ClassAdjustmentParameters adjustParam, Image baseImage, E_RevWindowStatus revWindowStatus)
        {
            // If not DNG, will not initiate
            if (imageFileInfo.FileType != FileIOManager.EmFileType.FOVb)
            {
                return;
            }

            //  Skip if DNG-S
            if (imageFileInfo.FileMode == "DNG-S")
            {
                return;
            }

            // If not an image shown, will not initiate
            if (revWindowStatus != E_RevWindowStatus.E_REVWINDOW_REQUESTPROCESS_END)
            {
                return;
            }

            // Proceed if the image doesn't exists
            if (m_mainProcess.isExistDNGPrivateDataImageByColorMode(imageFileInfo, adjustParam.eProcessMode) == true)
            {
                return;
            }

            // Reached only when all four checks pass: the FOVb file type, a FileMode other than
            // "DNG-S", a finished request process, and no existing private-data image for the
            // current process mode.
            setThumbnailImage(imageFileInfo, adjustParam, baseImage);
        }

        private void setThumbnailImage(ImageFileInfo imageFileInfo, ClassAdjustmentParameters adjustParam, Image baseImage)
        {
            // Watcher events are switched off for the duration of the thumbnail write and on again
            // afterwards, so changes made by the write raise no item events.
            if (this.m_RevItemWatcher != null)
            {
                this.m_RevItemWatcher.EnableRaisingEvents = false;
            }

            // Crop/rotate
            uint iTagMarkValue = 0;
            // If the tag mark cannot be read, the mode stays NON. Otherwise the monochrome flag
            // (bit 1 of the mark) alone decides between Color and Mono.
            EmColor enumProcessMode = EmColor.NON;
            if (FileIOUtility.getFileTagMarkValue(imageFileInfo, ref iTagMarkValue))
            {
                // Only bit 1 of the tag mark is tested. For example, mark 6 (binary 110) has it
                // set and gives MONOCHROME, while mark 4 (binary 100) gives COLOR.
                if ((iTagMarkValue & 2u) == 0)
                {
                    enumProcessMode = EmColor.COLOR;
                }
                else
                {
                    enumProcessMode = EmColor.MONOCHROME;
                }
            }

            // The image is scaled to fit within 1440 by 960. A 6000x4000 image gets a ratio of
            // 0.24 and becomes 1440x960. A 4000x6000 image gets 0.16 and becomes 640x960. A square
            // image takes the height branch, so 3000x3000 becomes 960x960.
            int dispWidth = 1440;
            int dispHeight = 960;

            float resizeRatio = 1;
            if (baseImage.Width > baseImage.Height)
            {
                resizeRatio = (float)dispWidth / baseImage.Width;
                dispHeight = (int)Math.Round(baseImage.Height * resizeRatio);
            }
            else
            {
                resizeRatio = (float)dispHeight / baseImage.Height;
                dispWidth = (int)Math.Round(baseImage.Width * resizeRatio);
            }
            // The Bitmap constructor makes a scaled copy, which the using block disposes when
            // setThumbnailImage returns, so that call must be finished with it by then.
            using (Bitmap bitmap = new Bitmap(baseImage, new global::System.Drawing.Size(dispWidth, dispHeight)))
            {
                // Mirror variants get the same rotation as the plain ones, with no flip.
                // E_ROTATE_90CCW maps to Rotate270 because GDI+ rotates clockwise. Any other value
                // leaves the bitmap unrotated.
                switch (adjustParam.eRotate)
                {
                    case ERotate.E_ROTATE_90CCW:
                    case ERotate.E_ROTATE_90CCW_MIRROR:
                        bitmap.RotateFlip(RotateFlipType.Rotate270FlipNone);
                        break;
                    case ERotate.E_ROTATE_180:
                    case ERotate.E_ROTATE_180_MIRROR:
                        bitmap.RotateFlip(RotateFlipType.Rotate180FlipNone);
                        break;
                    case ERotate.E_ROTATE_90CW:
                    case ERotate.E_ROTATE_90CW_MIRROR:
                        bitmap.RotateFlip(RotateFlipType.Rotate90FlipNone);
                        break;
                }

                // SaveJpgTiff is cleared on the file info before it is passed to the main process.
                imageFileInfo.SaveJpgTiff = false;
                m_mainProcess.setThumbnailImage(
                                    imageFileInfo, enumProcessMode, bitmap);
            }


            if (this.m_RevItemWatcher != null)
            {
                this.m_RevItemWatcher.EnableRaisingEvents = true;
            }
        }
        #endregion

        #region -    dispLoupeOnOff
        /// <summary>
        /// Enlarge mouse pointer change
        /// </summary>
        private void dispLoupeOnOff()
        {
            int imgNo = 0;
            bool loupeLock = MainWindow.GetReviewLoupeLock(ref imgNo);
            // The toggle runs only when FuncMenuEnable allows it, given the loupe lock, the
            // capability, full-resolution mode and whether request processing has ended; otherwise
            // nothing changes.
            bool enable = FuncMenuEnable.IsReviewBtnLoupeDisplay_SEPARATE(m_item, loupeLock, m_Capability, this.m_bFullResMode, (this.m_eRevWindowSts == E_RevWindowStatus.E_REVWINDOW_REQUESTPROCESS_END)? true:false );
            if (enable == false)
            {
                return;
            }

            //  Change the toggle button state first
            if (this.m_MultiCtrlRight.btnLoupe.bSwitchStatus == true)
            {
                this.m_MultiCtrlRight.btnLoupe.bSwitchStatus = false;
            }
            else
            {
                this.m_MultiCtrlRight.btnLoupe.bSwitchStatus = true;
            }

            // Changes the mouse pointer and the appearance of the listing box.
            changeLoupeMode();

            // Redraw LOUPE switches
            this.m_MultiCtrlRight.btnLoupe.Invalidate();
        }

        /// <summary>
        /// Zoom ON/OFF. (Since this does not permit ON/OFF by pressing this button, it does not reflect whether this is "Lock (Lock)".)
        /// </summary>
        private void changeLoupeMode()
        {
            // "ToolTip" also changed
            if (ELoupeMode.E_LOUPE_MODE_ON == this.m_loupe)
            {
                // Both directions reset lock status to normal and call
                // revfuncChangeLoupeLockMode(false). They differ only in m_loupe, the loupe
                // combo's Enabled state and the guide's bLoupeMode.
                this.m_loupe = ELoupeMode.E_LOUPE_MODE_OFF;
                this.m_MultiCtrlRight.ctmCmbLoupe.Enabled = false; ;

                this.m_GuideCtl.bLoupeMode = false;
                this.m_GuideCtl.eLoupeLockStatus = E_LOUPELOCK_STATUS.E_LOUPELOCK_NORMAL;

                this.revfuncChangeLoupeLockMode(false);
            }
            else
            {
                this.m_loupe = ELoupeMode.E_LOUPE_MODE_ON;
                this.m_MultiCtrlRight.ctmCmbLoupe.Enabled = true;

                this.m_GuideCtl.bLoupeMode = true;
                this.m_GuideCtl.eLoupeLockStatus = E_LOUPELOCK_STATUS.E_LOUPELOCK_NORMAL;

                this.revfuncChangeLoupeLockMode(false);
            }

            // Writing the mode to RevWindowPreference keeps the loupe state stored, and the cursor
            // and paint updates then follow the new mode.
            RevWindowPreference.eLoupeMode = this.m_loupe;
            // Update the Enlarge mouse pointer
            this.getCursorEachstate();
            this.pictBox.customPaint();
            this.m_MultiCtrlRight.ctmCmbLoupe.Refresh();
        }
        #endregion

        #region -    changeLoupeArea

        /// <summary>
        /// Zoom pointer size changed
        /// </summary>
        /// <param name="size">Scale</param>
        private void changeLoupeArea(ELoupeSize size)
        {
            // All three items are cleared first, so exactly one ends checked for a known size. An
            // unknown size leaves none checked and m_iLoupeSize unchanged, and that unchanged
            // value is still written back to preferences.
            this.mDispLoupeSmall.Checked = false;
            this.mDispLoupeMiddle.Checked = false;
            this.mDispLoupeLarge.Checked = false;

            switch (size)
            {
                case ELoupeSize.E_LOUPE_SIZE_SMALL:
                    this.mDispLoupeSmall.Checked = true;
                    this.m_iLoupeSize = ELoupeSize.E_LOUPE_SIZE_SMALL;
                    break;
                case ELoupeSize.E_LOUPE_SIZE_MID:
                    this.mDispLoupeMiddle.Checked = true;
                    this.m_iLoupeSize = ELoupeSize.E_LOUPE_SIZE_MID;
                    break;
                case ELoupeSize.E_LOUPE_SIZE_LARGE:
                    this.mDispLoupeLarge.Checked = true;
                    this.m_iLoupeSize = ELoupeSize.E_LOUPE_SIZE_LARGE;
                    break;
            }

            // Backup the Review Window pointer movement zoom setting
            RevWindowPreference.eLoupeArea = this.m_iLoupeSize;
        }
        #endregion
    }
}
