/*
 * Turns palette edits into image-processing requests for one review window and keeps the window's
 * toolbar, palette panels, save controls and size values in step. cbPaletteParamChange writes each
 * change into m_AdjustParamBackup while the window is still initializing, or into the live
 * m_AdjustParam once processing has ended; in the second case it starts timAdjustChangeSend. When
 * the timer ticks, tickAdjustParamsend clones the live parameters, clears their field-present
 * words, picks a developing designation and output size, and passes the clone to
 * m_mainProcess.getEditImage. The six ulFieldPresents words are the shared record of which fields
 * changed. isHistogramUpdate compares them against the mask built by newAdjustParamForToneCurve,
 * so that mask must exist before any histogram check. UpdateReviewWindow and
 * UpdateReviewWindowInitial refresh the window's UI and reload the palette and crop from
 * m_AdjustParam.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Threading;
using System.Windows.Forms;
using LanveNor.Common;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.AdustPalette;
using LanveNor.Ui.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.Forms;
using LanveNor.Ui.View;

namespace LanveNor
{
    public partial class ReviewWindow : Form
    {
        /// <summary>
        /// Toggles the ruler, writing the same new value to the preference and to this window's
        /// field so the two never differ after a toggle; any value other than OFF is treated as on
        /// and becomes OFF.
        /// </summary>
        private void changeRulerMode()
        {
            if (RevWindowPreference.eRulerMode == ERulerMode.E_RULER_MODE_OFF)
            {
                ERulerMode eRulerMode = ERulerMode.E_RULER_MODE_ON;
                RevWindowPreference.eRulerMode = eRulerMode;
                this.eRulerMode = eRulerMode;
            }
            else
            {
                ERulerMode eRulerMode = ERulerMode.E_RULER_MODE_OFF;
                RevWindowPreference.eRulerMode = eRulerMode;
                this.eRulerMode = eRulerMode;
            }
        }

        /// <summary>
        /// Reads the preference, not this window's eRulerMode field, so the answer follows whatever
        /// was last written to RevWindowPreference.
        /// </summary>
        private bool isRulerOff()
        {
            bool result = false;
            if (RevWindowPreference.eRulerMode == ERulerMode.E_RULER_MODE_OFF)
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Frees the cached thumbnail and print preview only when the direction has changed.
        /// </summary>
        private void dirChangeItemDispose()
        {
            if (chgDir == ChgDir.Change)
            {
                if (m_item.imageFileInfoItem.imageThumb != null)
                {
                    m_item.imageFileInfoItem.imageThumb.Dispose();
                }
                if (m_item.imageFileInfoItem.imagePrintPreview != null)
                {
                    m_item.imageFileInfoItem.imagePrintPreview.Dispose();
                }
                // Resetting to Original makes later calls do nothing until chgDir is set to Change
                // again, so this method never disposes the same images twice.
                chgDir = ChgDir.Original;
            }
        }

        /// <summary>
        /// Refreshes background and toolbar, then applies the stored process mode and crop. The
        /// crop is applied only when all three palette objects exist and trimming is enabled.
        /// </summary>
        public void UpdateReviewWindowInitial(bool isActive)
        {
            try
            {
                UpdateReviewWindowFunc();
                // Returning here leaves the background and toolbar refreshed but applies neither
                // the process mode nor the crop.
                if (m_AdjustParam == null || m_Capability == null || m_CbPaletteParamChange == null)
                {
                    return;
                }
                m_AdjustParam.eProcessMode = (EProcessMode)m_ssEProcessMode;

                // Capability is the property below, fetched fresh from the main process for the
                // current file rather than the cached m_Capability. The control always receives
                // the trimming mode, even zero. Crop edges are pushed to it only when the mode is
                // positive.
                m_MultiCtrlLeft.setTrimmingMode(Capability.usTrimmingMode, m_item.imageFileInfoItem.imageFileInfo.FileType);
                if (0 < Capability.usTrimmingMode)
                {
                    Size size = m_MultiCtrlLeft.ctmCmbAspectSetting1.setInputImageCrop(m_AdjustParam.usTrimmingLeft,
                        m_AdjustParam.usTrimmingTop,
                        m_AdjustParam.usTrimmingRight,
                        m_AdjustParam.usTrimmingBottom,
                        m_item.imageFileInfoItem.imageFileInfo);

                    // Size.Empty means the aspect control produced no crop size, so the aspect
                    // base size and the trimming edges stay as they were. Otherwise the returned
                    // size becomes the aspect base size, and the control's crop edges are copied
                    // back because it may have adjusted them.
                    if (Size.Empty != size)
                    {
                        m_ImageBaseSizeOffRotateOnAspect = size;
                        m_AdjustParam.usTrimmingLeft = m_MultiCtrlLeft.ctmCmbAspectSetting1.usCropLeft;
                        m_AdjustParam.usTrimmingTop = m_MultiCtrlLeft.ctmCmbAspectSetting1.usCropTop;
                        m_AdjustParam.usTrimmingRight = m_MultiCtrlLeft.ctmCmbAspectSetting1.usCropRight;
                        m_AdjustParam.usTrimmingBottom = m_MultiCtrlLeft.ctmCmbAspectSetting1.usCropBottom;
                    }
                }

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Refreshes the window after a change. The palette panels are reloaded from m_AdjustParam
        /// only when this window owns the palette or the call comes from palette control.
        /// </summary>
        public void UpdateReviewWindow(bool isCalledPaletteCtrl)
        {
            try
            {
                UpdateReviewWindowFunc();

                // dispLoupeOnOff is reached only when four things hold together: the preference
                // says the loupe is on, this window's m_loupe is still off, the loupe button is
                // enabled and processing has ended.
                if (m_MultiCtrlRight.btnLoupe.Enabled
                    && m_eRevWindowSts == E_RevWindowStatus.E_REVWINDOW_REQUESTPROCESS_END
                    && ELoupeMode.E_LOUPE_MODE_ON == RevWindowPreference.eLoupeMode
                    && m_loupe == ELoupeMode.E_LOUPE_MODE_OFF)
                {
                    dispLoupeOnOff();
                }

                if (m_AdjustParam == null || m_Capability == null || m_CbPaletteParamChange == null)
                {
                    return;
                }
                // The palette is one object with a single Owner. Restricting the reload to the
                // owner, or to a palette-driven call, keeps another window's refresh from
                // overwriting the palette with its own parameters.
                if (this == PaletteParam.Owner || isCalledPaletteCtrl)
                {
                    if (PaletteParam.Palette1 != null &&
                    PaletteParam.Palette1.PnlColorMode != null)
                    {
                        // Each panel is tagged with this window's number so its edits are
                        // attributed to this window. Null panels are skipped one at a time and do
                        // not block the others.
                        PaletteParam.Palette1.PnlColorMode.usWindowID = m_reviewWindowNo;
                    }
                    if (PaletteParam.Palette1 != null &&
                    PaletteParam.Palette1.PnlTotalAdjust != null)
                    {
                        PaletteParam.Palette1.PnlTotalAdjust.usWindowID = m_reviewWindowNo;
                    }
                    if (PaletteParam.Palette1 != null &&
                    PaletteParam.Palette1.PnlWhiteBalance != null)
                    {
                        PaletteParam.Palette1.PnlWhiteBalance.usWindowID = m_reviewWindowNo;
                    }
                    if (PaletteParam.Palette1 != null &&
                    PaletteParam.Palette1.PnlColorAdjust != null)
                    {
                        PaletteParam.Palette1.PnlColorAdjust.usWindowID = m_reviewWindowNo;
                    }
                    if (PaletteParam.Palette1 != null &&
                    PaletteParam.Palette1.PnlToneCurve != null)
                    {
                        PaletteParam.Palette1.PnlToneCurve.usWindowID = m_reviewWindowNo;
                    }
                    // The filter mode is set on the panels before the palette and aspect controls
                    // are loaded from m_AdjustParam. Both loads pass false, while
                    // ProcessForDuoTone passes true.
                    setFilterModeToPanel();
                    PaletteParam.setPaletteParam(m_AdjustParam, m_Capability, m_CbPaletteParamChange, false);
                    setAspectParam(m_AdjustParam, m_Capability, m_CbPaletteParamChange, false);
                }

                // In custom mode the current parameters are kept as the custom copy,
                // flagged per color or monochrome mode.
                if (EmFilterMode.CUSTOM_MODE == m_MultiCtrlMid.FilterMode)
                {
                    // copy writes into m_AdjustParamCustom by ref. The flag that follows records
                    // which mode, color or monochrome, now has a custom copy.
                    m_AdjustParam.copy(ref m_AdjustParamCustom);
                    if (EProcessMode.E_PROCESS_MODE_COLOR == m_AdjustParam.eProcessMode)
                    {
                        m_bAdjustParamCustomBackupColor = true;
                    }
                    else
                    {
                        m_bAdjustParamCustomBackupBw = true;
                    }
                }

                if (isCalledPaletteCtrl)
                {
                    // Marking eProcessMode present makes the field-present words non-zero, so the
                    // next timer tick includes the process mode in what it sends.
                    SetAdjustmentParameters.SetFieldPresents(m_AdjustParam, EAdjustmentParameters.E_FID_eProcessMode);

                }

                // This line and the next run on every call that passed the null check, whether or
                // not the palette was reloaded.
                PaletteParam.customInvalidate();

                checkX3FSaveButton();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Sets the picture box to a gray shade by using the same table entry for red, green and
        /// blue; an entry of 64 gives (64, 64, 64). If any step throws, such as an index outside
        /// bBgColorTable, the steps after it are not run.
        /// </summary>
        private void UpdateReviewWindowFunc()
        {
            try
            {
                pictBox.BackColor = Color.FromArgb(Const.bBgColorTable[CommonPreference.iReviewBackground],
                Const.bBgColorTable[CommonPreference.iReviewBackground],
                Const.bBgColorTable[CommonPreference.iReviewBackground]);
                UpdateFullResStatus();
                UpdateToolBarControl();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Reacts only to color-mode changes that enter or leave sepia. For example, sepia to
        /// another mode, or another mode to sepia, reloads the palette with the true flag and
        /// recomputes m_bHistogramUpdate. A change between two non-sepia modes does nothing.
        /// m_ePrevColorMode holds the mode from before setPaletteParam applied the change.
        /// </summary>
        private void ProcessForDuoTone(EAdjustmentParameters id, ClassAdjustmentParameters AdjustParam)
        {
            if (id == EAdjustmentParameters.E_FID_eColorMode)
            {
                if (m_ePrevColorMode != AdjustParam.eColorMode)
                {
                    if (m_ePrevColorMode == EColorMode.E_COLOR_MODE_SEPIA || AdjustParam.eColorMode == EColorMode.E_COLOR_MODE_SEPIA)
                    {
                        resetLastFilterModeToPanel();
                        setFilterModeToPanel();
                        PaletteParam.setPaletteParam(AdjustParam, m_Capability, m_CbPaletteParamChange, true);
                        m_bHistogramUpdate = isHistogramUpdate(AdjustParam);
                    }
                }
            }
        }

        /// <summary>
        /// Receives each palette change. In the INITIALIZED state the change goes to the backup
        /// parameters and a size request is made, with no timer. After processing has ended, the
        /// change goes to the live parameters and the send timer is armed. In any other state only
        /// the process-mode check at the end runs.
        /// </summary>
        private void cbPaletteParamChange(EAdjustmentParameters id, AdjustChangeParam param)
        {
            LanveNorUtility.Log("Start");
            LanveNorUtility.Log("m_eRevWindowSts[" + m_eRevWindowSts + "]");

            if (m_eRevWindowSts == E_RevWindowStatus.E_REVWINDOW_INITIALIZED)
            {
                checkProcessMode(id, param, m_AdjustParamBackup);

                // Captured after checkProcessMode but before setPaletteParam applies the change,
                // so ProcessForDuoTone can compare the old color mode with the new one.
                m_ePrevColorMode = m_AdjustParamBackup.eColorMode;

                AdjustPaletteModifyControl.setPaletteParam(id, param, m_AdjustParamBackup, m_Capability);

                // Records that the backup now holds changes made before the window finished
                // initializing.
                m_bAdjustParamBackup = true;

                LanveNorUtility.Log("Buckup.FieldPresents0[0x" + m_AdjustParamBackup.ulFieldPresents0.ToString("X8") + "]");
                LanveNorUtility.Log("Buckup.FieldPresents1[0x" + m_AdjustParamBackup.ulFieldPresents1.ToString("X8") + "]");
                LanveNorUtility.Log("Buckup.FieldPresents2[0x" + m_AdjustParamBackup.ulFieldPresents2.ToString("X8") + "]");
                LanveNorUtility.Log("Buckup.FieldPresents3[0x" + m_AdjustParamBackup.ulFieldPresents3.ToString("X8") + "]");
                LanveNorUtility.Log("Buckup.FieldPresents4[0x" + m_AdjustParamBackup.ulFieldPresents4.ToString("X8") + "]");
                LanveNorUtility.Log("Buckup.FieldPresents5[0x" + m_AdjustParamBackup.ulFieldPresents5.ToString("X8") + "]");

                // The backup, with its field-present words as logged above, is passed by ref, so
                // setRequestProcessImageSize can change it.
                setRequestProcessImageSize(ref m_AdjustParamBackup, E_RPEventID.E_RP_EVENT_PALETTE);

                if (PaletteParam.bUserAct)
                {
                    cmbSettingSetCmbTextUntitleOnly();
                }
                ProcessForDuoTone(id, m_AdjustParamBackup);
            }
            else if (m_eRevWindowSts == E_RevWindowStatus.E_REVWINDOW_REQUESTPROCESS_END)
            {
                checkProcessMode(id, param, m_AdjustParam);

                m_ePrevColorMode = m_AdjustParam.eColorMode;

                // A positive return means setPaletteParam changed at least one field. Zero means
                // nothing is pending, so the timer and progress bar are left alone.
                if (0 < AdjustPaletteModifyControl.setPaletteParam(id, param, m_AdjustParam, m_Capability))
                {
                    // The timer is armed only if it is off, so a burst of changes does not restart
                    // it. One tick then sends all the field-present bits gathered since the first
                    // change.
                    if (!timAdjustChangeSend.Enabled)
                    {
                        timAdjustChangeSend.Enabled = true;
                        LanveNorUtility.Log("**AdjustChanged Timer Start**");
                    }

                    LanveNorUtility.Log("**AdjustChanged ID[" + id + "]**");
                    // The progress bar is set to 10 while the change waits for the timer.
                    prgBar.Value = 10;

                    if (PaletteParam.bUserAct)
                    {
                        cmbSettingSetCmbTextUntitleOnly();
                    }
                    ProcessForDuoTone(id, m_AdjustParam);
                }
            }
            // The ID at m_iRulerInLinePos is treated as the process-mode switch, and param.usValue
            // is cast to EProcessMode. This block runs in every window state. It clears the
            // undo/redo buffer for this window, snapshots the current parameters as the old ones
            // and saves the mode to the file. Window numbers start at 1, hence the minus one.
            if (id == (EAdjustmentParameters)m_iRulerInLinePos)
            {
                m_mainProcess.clearUndoRedoBuffer(this.m_reviewWindowNo - 1);
                m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[this.m_reviewWindowNo - 1].clsOldAdjustmentParameters = this.m_AdjustParam.clone();
                BusinessLogic.SaveProcessModeOfFile((EProcessMode)param.usValue, ref this.m_item);
            }
            LanveNorUtility.Log("End");
        }

        /// <summary>
        /// Builds the tone-curve mask: it clears all six field-present words, then sets the bits
        /// for the five range sliders and the four curves. isHistogramUpdate and
        /// disposeAdjustParamForToneCurve both need this object to exist.
        /// </summary>
        private void newAdjustParamForToneCurve()
        {
            m_AdjustParamForToneCurve = new ClassAdjustmentParameters();

            m_AdjustParamForToneCurve.ulFieldPresents0 = 0;
            m_AdjustParamForToneCurve.ulFieldPresents1 = 0;
            m_AdjustParamForToneCurve.ulFieldPresents2 = 0;
            m_AdjustParamForToneCurve.ulFieldPresents3 = 0;
            m_AdjustParamForToneCurve.ulFieldPresents4 = 0;
            m_AdjustParamForToneCurve.ulFieldPresents5 = 0;

            SetAdjustmentParameters.SetFieldPresents(m_AdjustParamForToneCurve, EAdjustmentParameters.E_FID_usToneCurveEditorRangeSlider1st);
            SetAdjustmentParameters.SetFieldPresents(m_AdjustParamForToneCurve, EAdjustmentParameters.E_FID_usToneCurveEditorRangeSlider2nd);
            SetAdjustmentParameters.SetFieldPresents(m_AdjustParamForToneCurve, EAdjustmentParameters.E_FID_usToneCurveEditorRangeSlider3rd);
            SetAdjustmentParameters.SetFieldPresents(m_AdjustParamForToneCurve, EAdjustmentParameters.E_FID_usToneCurveEditorRangeSlider4th);
            SetAdjustmentParameters.SetFieldPresents(m_AdjustParamForToneCurve, EAdjustmentParameters.E_FID_usToneCurveEditorRangeSlider5th);
            SetAdjustmentParameters.SetFieldPresents(m_AdjustParamForToneCurve, EAdjustmentParameters.E_FID_srHighlightCurve);
            SetAdjustmentParameters.SetFieldPresents(m_AdjustParamForToneCurve, EAdjustmentParameters.E_FID_srShadowCurve);
            SetAdjustmentParameters.SetFieldPresents(m_AdjustParamForToneCurve, EAdjustmentParameters.E_FID_srLightCurve);
            SetAdjustmentParameters.SetFieldPresents(m_AdjustParamForToneCurve, EAdjustmentParameters.E_FID_srDarkCurve);
        }

        private void disposeAdjustParamForToneCurve()
        {
            m_AdjustParamForToneCurve.Dispose();
        }

        /// <summary>
        /// Returns true when any changed field lies outside the tone-curve mask, tested word by
        /// word with AND NOT. For example, a word holding 0x3 against a mask word of 0x1 gives 0x3
        /// &amp; ~0x1 = 0x2, which is non-zero, so the result is true. If only tone-curve fields
        /// changed, every word gives zero and the result is false.
        /// </summary>
        private bool isHistogramUpdate(ClassAdjustmentParameters adjustParam)
        {
            if ((adjustParam.ulFieldPresents0 & ~m_AdjustParamForToneCurve.ulFieldPresents0) != 0)
            {
                return true;
            }
            if ((adjustParam.ulFieldPresents1 & ~m_AdjustParamForToneCurve.ulFieldPresents1) != 0)
            {
                return true;
            }
            if ((adjustParam.ulFieldPresents2 & ~m_AdjustParamForToneCurve.ulFieldPresents2) != 0)
            {
                return true;
            }
            if ((adjustParam.ulFieldPresents3 & ~m_AdjustParamForToneCurve.ulFieldPresents3) != 0)
            {
                return true;
            }
            if ((adjustParam.ulFieldPresents4 & ~m_AdjustParamForToneCurve.ulFieldPresents4) != 0)
            {
                return true;
            }
            if ((adjustParam.ulFieldPresents5 & ~m_AdjustParamForToneCurve.ulFieldPresents5) != 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sends the pending changes. While m_mainProcess.isQuick is set, it returns before
        /// disabling the timer, so the tick keeps repeating until quick processing ends.
        /// </summary>
        private void tickAdjustParamsend(object sender, EventArgs e)
        {
            Console.WriteLine("パラメータ調整スタート: " + DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss.fff"));
            LanveNorUtility.Log("**AdjustChanged Timer End**");

            if (m_mainProcess.isQuick)
            {
                Console.WriteLine("簡易結果処理中のアクセスを防ぐ: " + DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss.fff"));
                return;
            }

            timAdjustChangeSend.Enabled = false;

            // The clone is taken before the live flags are cleared. It carries the accumulated
            // change set, while m_AdjustParam starts collecting new changes from zero.
            ClassAdjustmentParameters adjustParam = m_AdjustParam.clone();
            if (0 != adjustParam.usNumberOfFieldsInner)
            {
                if (0 != adjustParam.ulFieldPresents0 ||
                    0 != adjustParam.ulFieldPresents1 ||
                    0 != adjustParam.ulFieldPresents2 ||
                    0 != adjustParam.ulFieldPresents3 ||
                    0 != adjustParam.ulFieldPresents4 ||
                    0 != adjustParam.ulFieldPresents5)
                {
                    m_mainProcess.setAjustmentValue(m_reviewWindowNo - 1);

                    m_AdjustParam.ulFieldPresents0 = 0;
                    m_AdjustParam.ulFieldPresents1 = 0;
                    m_AdjustParam.ulFieldPresents2 = 0;
                    m_AdjustParam.ulFieldPresents3 = 0;
                    m_AdjustParam.ulFieldPresents4 = 0;
                    m_AdjustParam.ulFieldPresents5 = 0;

                    // Uses the clone, because the live flags were just cleared.
                    m_bHistogramUpdate = isHistogramUpdate(adjustParam);

                    if (E_LOUPELOCK_STATUS.E_LOUPELOCK_ACTIVE == m_GuideCtl.eLoupeLockStatus)
                    {
                        // Under loupe lock, the designation is fixed and both width and height are
                        // set to DNG_FRAME_FIX_PREVIEW_WIDTH. The same two word-0 bits that the
                        // else branch sets for a changed width or height are forced on here.
                        adjustParam.uiDevelopingDesignation = 3;

                        adjustParam.ulFieldPresents0 |= 0x00000001;
                        adjustParam.ulFieldPresents0 |= 0x00000002;
                        adjustParam.usWidth = (ushort)DNG_FRAME_FIX_PREVIEW_WIDTH;
                        adjustParam.usHeight = (ushort)DNG_FRAME_FIX_PREVIEW_WIDTH;

                        // Auto processing is turned off in both the live and the sent parameters
                        // unless the filter mode is custom.
                        if ((EmFilterMode.CUSTOM_MODE != FilterMode) && (m_AdjustParam.bAutoProcess || adjustParam.bAutoProcess))
                        {
                            m_AdjustParam.bAutoProcess = false;
                            adjustParam.bAutoProcess = false;
                        }
                    }
                    else if (10 == adjustParam.uiDevelopingDesignation)
                    {
                        // With designation 10, the request is abandoned if the decision reports
                        // sync editing; the live flags are already cleared at that point.
                        // m_QuickAdjustParam keeps the clone as it was before the extra word-3
                        // bits are added for the send.
                        m_isMove = false;
                        if (SetAdjustmentParameters.IsFieldPresents(adjustParam, EAdjustmentParameters.E_FID_usWidth))
                        {
                            if ((ushort)E_RET_CODE.RET_PROC_SYNC_EDITING == callMainProcessDecision(ref adjustParam, true))return;
                        }
                        m_QuickAdjustParam = adjustParam.clone();
                        adjustParam.ulFieldPresents3 |= 0x00000200;
                        adjustParam.ulFieldPresents3 |= 0x00000400;
                        adjustParam.ulFieldPresents3 |= 0x00000800;
                        adjustParam.ulFieldPresents3 |= 0x00001000;
                        adjustParam.ulFieldPresents3 |= 0x04000000;
                        adjustParam.ulFieldPresents3 |= 0x08000000;
                        adjustParam.ulFieldPresents3 |= 0x10000000;
                        adjustParam.ulFieldPresents3 |= 0x20000000;
                        adjustParam.ulFieldPresents3 |= 0x00000020;
                    }
                    else
                    {
                        // Outside loupe lock and designation 10, the loupe rectangle is reset to
                        // -1 on every side before the output size is recomputed.
                        adjustParam.rcLoupeLockImagePixel.top = -1;
                        adjustParam.rcLoupeLockImagePixel.left = -1;
                        adjustParam.rcLoupeLockImagePixel.right = -1;
                        adjustParam.rcLoupeLockImagePixel.bottom = -1;

                        Size size = Size.Empty;
                        // The size comes from the rotated, aspect-adjusted base size. A width or
                        // height bit is set only for the dimension that differs. For example,
                        // going from 1024x768 to 1024x683 marks only the height.
                        size = CalcuImageSize(ImageBaseSizeRotate.Width, ImageBaseSizeRotate.Height);

                        if (adjustParam.usWidth != (ushort)size.Width)
                        {
                            adjustParam.ulFieldPresents0 |= 0x00000001;
                        }
                        if (adjustParam.usHeight != (ushort)size.Height)
                        {
                            adjustParam.ulFieldPresents0 |= 0x00000002;
                        }

                        adjustParam.usWidth = (ushort)size.Width;
                        adjustParam.usHeight = (ushort)size.Height;
                        bool isCheckCallMainProcessDecision = false;

                        // TIFF, DNG and data formats 35 to 42 go through callMainProcessDecision.
                        // Any other format gets designation 1 in full-resolution mode and 0
                        // otherwise.
                        if (EmFileType.TIFF == m_item.imageFileInfoItem.imageFileInfo.FileType
                        || EmFileType.DNG == m_item.imageFileInfoItem.imageFileInfo.FileType)
                        {
                            isCheckCallMainProcessDecision = true;
                        }
                        else
                        {
                            uint dataFormat = m_item.imageFileInfoItem.imageFileInfo.DataFormat;
                            if ((35 <= dataFormat) && (dataFormat <= 42))
                            {
                                isCheckCallMainProcessDecision = true;
                            }
                            else if (m_bFullResMode)
                            {
                                adjustParam.uiDevelopingDesignation = 1;
                            }
                            else
                            {
                                adjustParam.uiDevelopingDesignation = 0;
                            }
                        }
                        if (isCheckCallMainProcessDecision)
                        {
                            // A sync-editing result cancels the send. If the decision changes the
                            // designation to 10, the live parameters, not the clone, are kept in
                            // m_QuickAdjustParam.
                            if ((ushort)E_RET_CODE.RET_PROC_SYNC_EDITING == callMainProcessDecision(ref adjustParam, true)) return;
                            if (10 == adjustParam.uiDevelopingDesignation)
                            {
                                m_QuickAdjustParam = m_AdjustParam.clone();
                            }
                        }
                    }

                    m_mainProcess.setAjustmentValue(m_reviewWindowNo - 1);

                    // Passes the clone along with the progress and end callbacks and the current
                    // FilterMode. It also passes the input image, lens info and pixel rectangle
                    // stored for this window at index window number minus one.
                    m_mainProcess.getEditImage(E_RPEventID.E_RP_EVENT_PALETTE,
                                                        adjustParam,
                                                        m_item.imageFileInfoItem.imageFileInfo,
                                                        m_funcProgressBarCallBack,
                                                        (IntPtr)0,
                                                        m_funcImageEditEndCallBack,
                                                        m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[m_reviewWindowNo - 1].cpInputImage,
                                                        m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[m_reviewWindowNo - 1].cpLensInfo,
                                                        m_mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray[m_reviewWindowNo - 1].rcInputImagePixel,
                                                        this,
                                                        FilterMode
                                                        );
                }
            }
            else
            {
                // With a zero inner field count nothing is sent, but the pending flags are still
                // cleared so they do not build up into the next send.
                m_AdjustParam.ulFieldPresents0 = 0;
                m_AdjustParam.ulFieldPresents1 = 0;
                m_AdjustParam.ulFieldPresents2 = 0;
                m_AdjustParam.ulFieldPresents3 = 0;
                m_AdjustParam.ulFieldPresents4 = 0;
                m_AdjustParam.ulFieldPresents5 = 0;
            }
        }

        /// <summary>
        /// Acts only on the process-mode ID. When the mode switches, it saves the section selected
        /// for the mode being left and restores the one saved for the other mode, so each mode
        /// keeps its own selection. An usValue of 0 leaves the item non-mono with the color picker;
        /// any other value makes it mono with the mono picker.
        /// </summary>
        private void checkProcessMode(EAdjustmentParameters id, AdjustChangeParam param, ClassAdjustmentParameters AdjustParam)
        {
            if (id == (EAdjustmentParameters)m_iRulerInLinePos)
            {
                this.revParam.setPickerStatus((param.usValue == 0) ? EProcessMode.E_PROCESS_MODE_MONO : EProcessMode.E_PROCESS_MODE_COLOR, this.m_eSelfAdjMode);
                if (param.usValue == 0)
                {
                    this.m_eMonoSection = this.m_MultiCtrlMid.eSelectedSection;
                    this.m_MultiCtrlMid.eSelectedSection = this.m_eColorSection;
                    // The handler is detached while Mono is set, so this change made by code does
                    // not raise item_valueChanged, and is attached again afterwards.
                    this.m_item.valueChanged -= new CtmListViewItem.ValueChangedHandler(this.item_valueChanged);
                    this.m_item.Mono = false;
                    this.m_item.valueChanged += new CtmListViewItem.ValueChangedHandler(this.item_valueChanged);
                    this.m_eSelfAdjMode = this.revParam.getPickerStatus(EProcessMode.E_PROCESS_MODE_COLOR, this.m_Capability);
                    PaletteParam.setPicker(this.m_eSelfAdjMode);
                }
                else
                {
                    this.m_eColorSection = this.m_MultiCtrlMid.eSelectedSection;
                    this.m_MultiCtrlMid.eSelectedSection = this.m_eMonoSection;
                    this.m_item.valueChanged -= new CtmListViewItem.ValueChangedHandler(this.item_valueChanged);
                    this.m_item.Mono = true;
                    this.m_item.valueChanged += new CtmListViewItem.ValueChangedHandler(this.item_valueChanged);
                    this.m_eSelfAdjMode = this.revParam.getPickerStatus(EProcessMode.E_PROCESS_MODE_MONO, this.m_Capability);
                    PaletteParam.setPicker(this.m_eSelfAdjMode);
                }
                this.updateComSettingItem();
                this.UpdateIcon();
                this.UpdateAllItemInfo();
            }
        }

        /// <summary>
        /// When GetReviewLoupeLock returns false, it recomputes the field-present bits for the
        /// selected section on a clone, so m_AdjustParam itself is not changed. A false result
        /// disables the save button; a true result lets FuncMenuEnable decide. When
        /// GetReviewLoupeLock returns true, the save button and menu keep their state.
        /// </summary>
        private void checkX3FSaveButton()
        {
            int value = 0;
            bool deletedGroupID = MainWindow.GetReviewLoupeLock(ref value);
            if (!deletedGroupID)
            {
                ClassAdjustmentParameters adjustParam = m_AdjustParam.clone();
                bool apply = BusinessLogic.UpdateFiledPresentsWithGroupID(m_MultiCtrlMid.eSelectedSection, m_item.imageFileInfoItem.imageFileInfo, ref adjustParam);
                if (apply)
                {

                    m_MultiCtrlMid.btnPltSave.Enabled = FuncMenuEnable.IsReviewAdjustX3fSave_SEPARATE(Item, deletedGroupID, duplicateImage == DuplicateImage.Duplicate);
                    if (m_MultiCtrlMid.btnPltSave.Enabled)
                    {
                        if (m_MultiCtrlMid.btnPltSave.Enabled)
                        {
                            // mX3fSetting is enabled for FOVb, TIFF and DNG files only. If
                            // FuncMenuEnable leaves the save button disabled, the menu keeps its
                            // previous state.
                            if (EmFileType.FOVb == m_item.imageFileInfoItem.imageFileInfo.FileType ||
                                EmFileType.FOVb == m_item.imageFileInfoItem.imageFileInfo.FileType ||
                                EmFileType.TIFF == m_item.imageFileInfoItem.imageFileInfo.FileType ||
                                EmFileType.DNG == m_item.imageFileInfoItem.imageFileInfo.FileType)// sdd x3f
                            {
                                mX3fSetting.Enabled = true;
                            }
                            else
                            {
                                mX3fSetting.Enabled = false;
                            }
                        }
                        else
                        {
                            mX3fSetting.Enabled = false;
                        }
                    }
                }
                else
                {
                    m_MultiCtrlMid.btnPltSave.Enabled = apply;
                }
            }

            // Runs whatever the loupe-lock result was. It caches the palette and its adjust-mode
            // panel in fields and binds that panel to m_MultiCtrlMid.
            if (PaletteParam.Palette1 != null)
            {
                palette1 = PaletteParam.Palette1;
                pnlAdjustMode = palette1.PnlAdjustMode;
                if (pnlAdjustMode != null)
                {
                    pnlAdjustMode.setControl(m_MultiCtrlMid);
                }
            }
        }

        /// <summary>
        /// Clamps the aspect base size to the binning size, scaling each axis by how much the
        /// aspect crop shrank it. Example: off-aspect 6000x4000, aspect 6000x3000 and binning
        /// 3000x2000 give rw = 1 and rh = 0.75, so w = 3000 and h = 1500. Since 6000 &gt; 3000,
        /// 3000x1500 is returned. If either stored size is empty, the stored value is returned
        /// unchanged. The setter stores the raw value.
        /// </summary>
        private Size m_ImageBaseSizeOffRotateOnAspect
        {
            get
            {
                if (m_ImageBaseSizeOffRotateOnAspect_base != Size.Empty &&
                    m_ImageBaseSizeBinning != Size.Empty)
                {
                    int w = m_ImageBaseSizeBinning.Width;
                    int h = m_ImageBaseSizeBinning.Height;
                    double rw = (double)m_ImageBaseSizeOffRotateOnAspect_base.Width / (double)m_ImageBaseSizeOffRotateOffAspect.Width;
                    double rh = (double)m_ImageBaseSizeOffRotateOnAspect_base.Height / (double)m_ImageBaseSizeOffRotateOffAspect.Height;
                    if (rw < 1)
                    {
                        w = (int)(w * rw);
                    }
                    if (rh < 1)
                    {
                        h = (int)(h * rh);
                    }

                    if (m_ImageBaseSizeOffRotateOnAspect_base.Width > w ||
                        m_ImageBaseSizeOffRotateOnAspect_base.Height > h)
                    {
                        return new Size(w, h);
                    }

                    return m_ImageBaseSizeOffRotateOnAspect_base;
                }
                return m_ImageBaseSizeOffRotateOnAspect_base;
            }
            set
            {
                m_ImageBaseSizeOffRotateOnAspect_base = value;
            }
        }

        /// <summary>
        /// Fills the whole histogram array from native memory, so the pointer must address at least
        /// as many elements as the array holds. A zero pointer clears the array instead.
        /// </summary>
        private void setToneCurveHistogramData(IntPtr data)
        {
            if (IntPtr.Zero != data)
            {
                Marshal.Copy(data, m_pToneCurveHistogramData, 0, m_pToneCurveHistogramData.Length);
            }
            else
            {
                for (int i = 0; i < m_pToneCurveHistogramData.Length; i++)
                {
                    m_pToneCurveHistogramData[i] = 0;
                }
            }
        }
        /// <summary>
        /// Applies the file's rotation to the aspect-adjusted base size. tickAdjustParamsend uses
        /// this value to size its requests.
        /// </summary>
        private Size ImageBaseSizeRotate
        {
            get
            {
                return BusinessLogic.getImageBaseSizeRotaition(m_ImageBaseSizeOffRotateOnAspect, imageFileInfo);
            }
        }
        /// <summary>
        /// Applies the same rotation to the base size before the aspect crop.
        /// </summary>
        private Size m_ImageBaseSizeOnRotateOffAspect
        {
            get
            {
                return BusinessLogic.getImageBaseSizeRotaition(m_ImageBaseSizeOffRotateOffAspect, imageFileInfo);
            }
        }




        /// <summary>
        /// Not cached: each read asks m_mainProcess again, unlike the m_Capability field used
        /// elsewhere here.
        /// </summary>
        public ClassDllCapabilityData Capability
        {
            get
            {
                // X3I files take capability data from their first x3f entry.
                if (EmFileType.FOVi == m_item.imageFileInfoItem.imageFileInfo.FileType)
                {
                    return m_mainProcess.getClassDllCapabilityData(m_item.imageFileInfoItem.imageFileInfo.x3fDataList[0]);
                }
                else
                {
                    return m_mainProcess.getClassDllCapabilityData(m_item.imageFileInfoItem.imageFileInfo);
                }

            }
        }

        /// <summary>
        /// The setter stores the item first, then asks the main process to re-read its file info.
        /// The info is replaced only when the call returns OK with a non-null result; otherwise the
        /// existing info stays.
        /// </summary>
        public CtmListViewItem Item
        {
            get
            {
                return m_item;
            }
            set
            {
                m_item = value;
                ImageFileInfo refImageFileInfo = null;
                EmReturn emRet = m_mainProcess.reReadFileInfoIfSkip(m_item.imageFileInfoItem.imageFileInfo, ref refImageFileInfo, false);
                if (emRet == EmReturn.OK)
                {
                    if (refImageFileInfo != null)
                    {
                        m_item.imageFileInfoItem.imageFileInfo = refImageFileInfo;
                    }
                }
            }
        }


        /// <summary>
        /// ガイドナビのクロップをするためにReviewWindow上に描画されているイメージのトップレフトの座標(相対値)を取得する
        /// </summary>
        /// <returns>ReviewWindow上に描画されているイメージのトップレフトの座標(相対値)</returns>
        public Rectangle rectGuideNaviCrop
        {
            // A negative image origin means the image starts beyond the picture box edge, and
            // negating it gives the hidden offset; an origin at zero or above gives 0. Example:
            // ImageRectangle (-120, 40, 2000, 1500) becomes (120, 0, 2000, 1500). The size is
            // kept, and any exception gives Rectangle.Empty.
            get
            {
                Rectangle ret;

                try
                {

                    ret = pictBox.ImageRectangle;

                    int x;
                    if (0 <= ret.X)
                    {
                        x = 0;
                    }
                    else
                    {
                        x = -pictBox.ImageRectangle.X;
                    }

                    int y;
                    if (0 <= ret.Y)
                    {
                        y = 0;
                    }
                    else
                    {
                        y = -pictBox.ImageRectangle.Y;
                    }

                    ret = new Rectangle(x, y, pictBox.ImageRectangle.Width, pictBox.ImageRectangle.Height);
                }
                catch (Exception ex)
                {
                    ret = Rectangle.Empty;
                }

                return ret;
            }
        }
    }
}
