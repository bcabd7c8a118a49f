/*
 * Handles two review-window events and the image request path they share.
 * HandleAdjustSectionChanged switches the color or mono section of the adjustment tools. In the
 * flower-palette filter mode it also reloads a temporary parameter set, keeps the picture box
 * pixel size in step with the trimming rectangle, merges field-present flags into m_AdjustParam
 * and may call getEditImageRequest. HandleCustomNameEdited adds, updates or removes a named custom
 * entry and pushes the refreshed name list to both the sending control and rvToolController.
 * getEditImageRequest works out the visible rectangle, runs m_MP.decision and then
 * m_MP.getEditImage, with progress reported through the static ProgressBarCallBack, which finds
 * the window again through a GCHandle.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Layouts;
using Foundation;
using ObjCRuntime;
using PreferenceManager;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UIKit;

using LanveNor.Common;
using LanveNor.Main.MainProcess;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.Common;
using LanveNor.Ui.Control;

using LanveNor.Ui.Guide;
using LanveNor.Ui.Utilities;
using LanveNor.Ui.View;

namespace LanveNor.Ui.Forms
{
    public partial class ReviewWindow : ContentPage, IWindowDelegate, IToolbarItemValidation
    {

        #region 公開メンバー関数

        /// <summary>
        /// Reads the new section from the sending CtmRvToolCtrl, so sender must be that control.
        /// After any palette work, the section is stored in m_eColorSection or m_eMonoSection
        /// according to m_AdjustParam.eProcessMode, and the tool values and their enabled state are
        /// refreshed.
        /// </summary>
        public void HandleAdjustSectionChanged(object sender, EventArgs e)
        {
            CtmRvToolCtrl sppa = sender as CtmRvToolCtrl;
            // 色 or　モノ(従来フィルタ) or SPPA、のセクション変更(COMBO)
            var _sppaSel = sppa.eSppaSection;
            // Only set inside the flower-palette branch; further down it decides whether the tools
            // are disabled in that mode.
            var _RedrawPalate = false;

            if (sppa.FilterMode == EmFilterMode.FlowerPaletteFilter)
            {
                //Decision前に取っていたAdjustNewと切り替え予定のデータを
                //Control値を更新して、Camera値はデータ取得時の物を使用するためにDecisionを行う。
                //色とモノのデータでカメラ値が違うため、必ずDecisionが必要になる。
                ClassAdjustmentParameters tempAdjustParam_fromedit = new ClassAdjustmentParameters();
                // While a result is shown (ImageResultFlg), the temporary set is copied from
                // m_AdjustParamBackup instead of the live m_AdjustParam.
                if (m_eRevWindowSts == E_RevWindowStatus.ImageResultFlg)
                { m_AdjustParamBackup.copy(ref tempAdjustParam_fromedit); } else
                {m_AdjustParam.copy(ref tempAdjustParam_fromedit);}

                // MP:色モノ部でセクション保持対応
                AdjustmentParametersIF param = new AdjustmentParametersIF(m_item.imageFileInfoItem.imageFileInfo);
                // The new selection replaces only the section of the current process mode, and the
                // other mode keeps its remembered section. For example, in color mode eColorSec
                // becomes the selection and eMonoSec stays m_eMonoSection.
                if (tempAdjustParam_fromedit.eProcessMode == EProcessMode.ColorMode)
                {
                    param.eColorSec = _sppaSel;
                    param.eMonoSec = m_eMonoSection;
                }
                else
                {
                    param.eColorSec = m_eColorSection;
                    param.eMonoSec = _sppaSel;
                }
                // Fills tempAdjustParam_fromedit with the parameters for this filter mode, window
                // number and selected name, under the section pair just set.
                m_MP.getAdjustmentParameters(sppa.FilterMode, ManageNumber, sppa.SelectedName, param, ref tempAdjustParam_fromedit);
                // カメラ値 適用
                // カメラ値が変わっていたら、画像サイズを変更する。
                if (m_capability != null && m_capability.usTrimmingMode > 0)
                {
                    // 回転が適用されているとき、カメラ値をバックアップしているので、
                    // このままだと回転が解除されてしまい表示がおかしくなるため、画像サイズを前回バックアップしているものにする。
                    E_ASPECT_RATIO_SETTING back = E_ASPECT_RATIO_SETTING.RATIO_1_AND_ROTATION;
                    // Only trimming-capable files reach this block. It resizes the picture box
                    // only when the aspect class of its current size differs from that of the
                    // trimming rectangle.
                    uint rotate = 0;
                    bool rotated = false;

                    // A stored original rotation of 90 or 270 marks the image as rotated. Any
                    // other value, or a tag read that does not return COMPLETE, leaves rotated
                    // false.
                    if (m_item.imageFileInfoItem.imageFileInfo.getTagValue(EmTagID.ORIG_ROTATE_ADDRESS, ref rotate) == EmReturn.COMPLETE)
                    {
                        switch (rotate)
                        {
                            case 90:
                            case 270:
                                {
                                    rotated = true;
                                    break;
                                }
                        }
                    }
                    
                    // For rotated or portrait-shaped boxes, the current size is measured with
                    // height and width swapped before the comparison. For example, a 3000x4000 box
                    // is measured as 4000x3000, which matches a 4000x3000 trimming rectangle, so
                    // no resize happens.
                    if (rotated || pictureBox.PixelSize.Width < pictureBox.PixelSize.Height)
                    {
                        E_ASPECT_RATIO_SETTING tempBack = LanveNorUtility.getAspectRateFromCropPos(( UInt16 )(pictureBox.PixelSize.Height), ( UInt16 )(pictureBox.PixelSize.Width), 0, 0);
                        back = LanveNorUtility.getAspectRateFromCropPos(( UInt16 )(tempAdjustParam_fromedit.usTrimmingRight - tempAdjustParam_fromedit.usTrimmingLeft), ( UInt16 )(tempAdjustParam_fromedit.usTrimmingBottom - tempAdjustParam_fromedit.usTrimmingTop), 0, 0);
                        // A differing aspect class sets the raw trimming width by height as the
                        // new size. The size is also kept in m_ImageBaseSizeOffRotateOnAspect,
                        // which the zoom math below reads.
                        if(tempBack != back)
                        {
                            m_ImageBaseSizeOffRotateOnAspect = new Size((tempAdjustParam_fromedit.usTrimmingRight - tempAdjustParam_fromedit.usTrimmingLeft), (tempAdjustParam_fromedit.usTrimmingBottom - tempAdjustParam_fromedit.usTrimmingTop));
                            pictureBox.PixelSize = m_ImageBaseSizeOffRotateOnAspect;
                        }
                    }
                    else
                    {
                        // Landscape, unrotated case: the box's width and height are compared
                        // directly with the trimming rectangle.
                        E_ASPECT_RATIO_SETTING tempBack = LanveNorUtility.getAspectRateFromCropPos(( UInt16 )(pictureBox.PixelSize.Width), ( UInt16 )(pictureBox.PixelSize.Height), 0, 0);
                        back = LanveNorUtility.getAspectRateFromCropPos(( UInt16 )(tempAdjustParam_fromedit.usTrimmingRight - tempAdjustParam_fromedit.usTrimmingLeft), ( UInt16 )(tempAdjustParam_fromedit.usTrimmingBottom - tempAdjustParam_fromedit.usTrimmingTop), 0, 0);
                        
                        if (tempBack != back)
                        {
                            m_ImageBaseSizeOffRotateOnAspect = new Size((tempAdjustParam_fromedit.usTrimmingRight - tempAdjustParam_fromedit.usTrimmingLeft), (tempAdjustParam_fromedit.usTrimmingBottom - tempAdjustParam_fromedit.usTrimmingTop));
                            pictureBox.PixelSize = m_ImageBaseSizeOffRotateOnAspect;

                        }
                    }
                }

                _RedrawPalate = false;
                var adp = tempAdjustParam_fromedit;
                // The update routine is chosen by the process mode of the freshly loaded
                // parameters, not by the mode of m_AdjustParam.
                if (adp.eProcessMode == EProcessMode.ColorMode)
                {
                    _RedrawPalate = BusinessLogic.UpdateFiledPresentsColor(adp, false, ref m_AdjustParam, true);
                }
                else
                {
                    _RedrawPalate = BusinessLogic.UpdateFiledPresentsMono(adp, false, ref m_AdjustParam, true);
                }
                // フィールド存在量をマージしているのでここでコピる
                m_AdjustParam.ulFieldPresents0 = adp.ulFieldPresents0;
                // The field-present words are taken whole from adp and overwrite whatever
                // m_AdjustParam held.
                m_AdjustParam.ulFieldPresents1 = adp.ulFieldPresents1;
                m_AdjustParam.ulFieldPresents2 = adp.ulFieldPresents2;
                m_AdjustParam.ulFieldPresents3 = adp.ulFieldPresents3;
                m_AdjustParam.ulFieldPresents4 = adp.ulFieldPresents4;
                m_AdjustParam.ulFieldPresents5 = adp.ulFieldPresents5;

                // クイックレビューウィンドウの再表示処理
                if (m_AdjustParam.uiDevelopingDesignation == 10)
                {
                    // With uiDevelopingDesignation 10, m_QuickAdjustParam gets a snapshot taken
                    // before the size and zoom fields are rewritten below.
                    m_QuickAdjustParam = m_AdjustParam.clone();

                    // フィールドがある場合だけ
                    if (SetAdjustmentParameters.IsFieldPresents(m_AdjustParam, EAdjustmentParameters.ADJUSTMENT_PARAMETERS_4_0))
                    {
                        // 枠がある場合、枠表示　→　DLLを叩く

                        // 拡大率は最大１に固定
                        float orgMag = pictureBox.Magnification;

                        if (orgMag > 1.0f) orgMag = 1.0f;

                        // The half-sizes of the base image at the capped magnification locate the
                        // image centre. For example, a 6000x4000 base at magnification 2 is capped
                        // to 1.0, which gives a centre of 3000,2000 and a usWidth/usHeight of
                        // 6000x4000.
                        double destImageWidthHalf = (m_ImageBaseSizeOffRotateOnAspect.Width / 2.0) * orgMag;
                        double destImageHeightHalf = (m_ImageBaseSizeOffRotateOnAspect.Height / 2.0) * orgMag;
                        m_AdjustParam.usWidth = (UInt16)(m_ImageBaseSizeOffRotateOnAspect.Width * orgMag);
                        m_AdjustParam.usHeight = (UInt16)(m_ImageBaseSizeOffRotateOnAspect.Height * orgMag);
                        // When the original image is taller than wide, base width and height trade
                        // places, for both the centre and the output size.
                        if( pictureBox.OrgImageSize.Height > pictureBox.OrgImageSize.Width)
                        {
                            destImageHeightHalf = (m_ImageBaseSizeOffRotateOnAspect.Width / 2.0) * orgMag;
                            destImageWidthHalf = (m_ImageBaseSizeOffRotateOnAspect.Height / 2.0) * orgMag;
                            m_AdjustParam.usHeight = (UInt16)(m_ImageBaseSizeOffRotateOnAspect.Width * orgMag);
                            m_AdjustParam.usWidth = (UInt16)(m_ImageBaseSizeOffRotateOnAspect.Height * orgMag);
                        }
                        // The scroll view frame is shrunk by the magnification when it is below 1,
                        // and its origin is then moved so the rectangle is centred on the image
                        // centre.
                        Rect scrollViewRectTemp = pictureBox.EnclosingScrollView.Frame;
                        System.Drawing.Rectangle scrollViewRect = new System.Drawing.Rectangle((int)scrollViewRectTemp.X, (int)scrollViewRectTemp.Y, (int)scrollViewRectTemp.Width, (int)scrollViewRectTemp.Height);
                        float fRatio = pictureBox.Magnification;
                        float fitin_ratio = pictureBox.getRatioMagnification();
                        if ( fRatio < 1.0f)
                        {
                            scrollViewRect.X = (int)(scrollViewRect.X * fRatio);
                            scrollViewRect.Y = (int)(scrollViewRect.Y * fRatio);
                            scrollViewRect.Width = (int)(scrollViewRect.Width * fRatio);
                            scrollViewRect.Height = (int)(scrollViewRect.Height * fRatio);
                        }
                        m_MP.m_pre_fitin_ratio = fitin_ratio; // Fitin拡大率の退避
                        // At magnification 1 or more, the frame size is divided by the ratio
                        // before centring. For example, frame width 800 at ratio 2 with half-width
                        // 3000 gives X = 3000 - 200 = 2800. Below 1, the already scaled width is
                        // used directly.
                        if (fRatio >= 1.0f)
                        {
                            scrollViewRect.X = (int)(destImageWidthHalf - (scrollViewRect.Width  / fRatio) / 2.0);
                            scrollViewRect.Y = (int)(destImageHeightHalf - (scrollViewRect.Height  / fRatio) / 2.0);
                        }
                        else
                        {
                            scrollViewRect.X = (int)(destImageWidthHalf - scrollViewRect.Width / 2);
                            scrollViewRect.Y = (int)(destImageHeightHalf - scrollViewRect.Height / 2);
                        }

                        // Decisionを介さないと枠表示OFFに切り替わって戻せない。
                        m_MP.decision( E_RPEventID.ZOOM_INOUT_EVENT, fRatio, scrollViewRect, m_item.imageFileInfoItem.imageFileInfo, 
                            ref m_AdjustParam, false, isZoomReviewMode(), false, m_bFullResMode, frmToolStripTop.Button( CtmToolStrip.ECommands.BUTTONID_FULLRES ).IsVisible, 
                            ( m_mode == EReviewMode.Fitin ), m_GuideCtlParam.eLoupeLockStatus );
                        // 各自でフルレスの初回起動設定に関わる処理
                        m_bFullResMode 
                            = m_bFullResMode ? m_bFullResMode 
                                : frmToolStripTop.Button( CtmToolStrip.ECommands.BUTTONID_FULLRES ).IsVisible 
                                    && m_AdjustParam.uiDevelopingDesignation == 1 ? true : false;
                    }

                    // The same nine ulFieldPresents3 bits are set in the initial-view branch of
                    // getEditImageRequest.
                    m_AdjustParam.ulFieldPresents3 |= 0x00000200;
                    m_AdjustParam.ulFieldPresents3 |= 0x00000400;
                    m_AdjustParam.ulFieldPresents3 |= 0x00000800;
                    m_AdjustParam.ulFieldPresents3 |= 0x00001000;

                    m_AdjustParam.ulFieldPresents3 |= 0x04000000;
                    m_AdjustParam.ulFieldPresents3 |= 0x08000000;
                    m_AdjustParam.ulFieldPresents3 |= 0x10000000;
                    m_AdjustParam.ulFieldPresents3 |= 0x20000000;

                    m_AdjustParam.ulFieldPresents3 |= 0x00000020;

                    // The preview request still passes through the active-window, standby and
                    // decision checks inside getEditImageRequest.
                    getEditImageRequest(E_RPEventID.PRE_VIEW_EVENT);
                }

                // The result of setPaletteParam alone decides whether the pixel size is reset and
                // a second preview is requested.
                _RedrawPalate = setPaletteParam(tempAdjustParam_fromedit, m_capability, this.AdjustPaletteParamChanged, true);

                // PixelSize comes from the trimming rectangle, with the sides swapped when
                // BusinessLogic.IsSizeRotate reports a rotated size. For example, left 0, right
                // 6000, top 0 and bottom 4000 give 6000x4000, or 4000x6000 when rotated.
                if (_RedrawPalate == true)
                {
                    // PixelSizeのルール変更に合わせて
                    if (!BusinessLogic.IsSizeRotate(m_item.imageFileInfoItem.imageFileInfo))
                    {
                        pictureBox.PixelSize = new Size(
                                (int)(tempAdjustParam_fromedit.usTrimmingRight - tempAdjustParam_fromedit.usTrimmingLeft),
                                (int)(tempAdjustParam_fromedit.usTrimmingBottom - tempAdjustParam_fromedit.usTrimmingTop)
                                );
                    }
                    else
                    {
                        pictureBox.PixelSize = new Size(
                                (int)(tempAdjustParam_fromedit.usTrimmingBottom - tempAdjustParam_fromedit.usTrimmingTop),
                                (int)(tempAdjustParam_fromedit.usTrimmingRight - tempAdjustParam_fromedit.usTrimmingLeft)
                                );
                    }

                    getEditImageRequest(E_RPEventID.PRE_VIEW_EVENT);
                }
                // Both temporaries are disposed once the palette work in this branch is finished.
                param.Dispose();
                tempAdjustParam_fromedit.Dispose();
            }

            // MP:色モノ部でセクション保持対応
            if (m_AdjustParam.eProcessMode == EProcessMode.ColorMode)
            {
                // This choice reads m_AdjustParam's mode after any palette update above, not the
                // mode of the temporary set.
                m_eColorSection = _sppaSel;
            }
            else
            {
                m_eMonoSection = _sppaSel;
            }
            // セクションを反映したリストの値を
            updateRvToolsValue(sppa.FilterMode, _sppaSel, sppa.SelectedName);

            // In palette mode the tools are disabled unless a redraw was requested. In other modes
            // they are re-enabled unless the loupe is locked.
            if (sppa.FilterMode == EmFilterMode.FlowerPaletteFilter)
            {
                if (_RedrawPalate == false)
                    updateRvToolsEnable(false);
            }
            else
            {
                if (!IsLoupeLocking)
                    updateRvToolsEnable(true);

            }

            // Raises m_bAdjustParamBackup, as getEditImageRequest also does when a request arrives
            // outside standby.
            if (m_eRevWindowSts == E_RevWindowStatus.ImageResultFlg)
            {
                m_bAdjustParamBackup = true;
            }
        }

        /// <summary>
        /// カスタムが編集されました時
        /// </summary>
        public void HandleCustomNameEdited(object sender, CustomNameEditEventArgs e)
        {
            // delFlg selects removal. Otherwise the named entry is created if absent and then
            // filled from m_AdjustParam, and m_item.Mono picks the color list or the BW list.
            CtmRvToolCtrl custom = sender as CtmRvToolCtrl;

            bool delFlg = e.DeleleFlg;
            String nameStr = e.Name;
            List<String> nameList = new List<String>();

            // エントリーがなかったら追加する
            if (delFlg == false)
            {
                if (m_item.Mono == false)
                {
                    CustomAdjustColorEntry entry = null;
                    // A missing name first gets a fresh entry added, so setCustomAdjustColorEntry
                    // fills an entry that is already registered.
                    if (m_MP.customAdjust.colorList.ContainsKey(nameStr))
                    {
                        entry = m_MP.customAdjust.colorList[nameStr];
                    }
                    else
                    {
                        // スタンドアローンモードだとエントリーがない場合があるので追加する
                        entry = new CustomAdjustColorEntry();
                        m_MP.customAdjust.addColor(nameStr, entry);
                    }

                    m_MP.setCustomAdjustColorEntry(nameStr, m_AdjustParam, ref entry);
                    nameList = m_MP.customAdjust.getColorNameList();

                }
                else
                {
                    CustomAdjustBWEntry entry = null;
                    // Same create-if-missing rule for the BW list, filled through
                    // setCustomAdjustBwEntry.
                    if (m_MP.customAdjust.bwList.ContainsKey(nameStr))
                    {
                        entry = m_MP.customAdjust.bwList[nameStr];
                    }
                    else
                    {
                        // スタンドアローンモードだとエントリーがない場合があるので追加する
                        entry = new CustomAdjustBWEntry();
                        m_MP.customAdjust.addBW(nameStr, entry);
                    }

                    m_MP.setCustomAdjustBwEntry(nameStr, m_AdjustParam, ref entry);
                    nameList = m_MP.customAdjust.getBWNameList();
                }

                // The sending control and rvToolController both receive the new list and select
                // the saved name.
                custom.NameList = nameList;
                custom.SelectedName = nameStr;      // フィルタ一時ファイルのリスト反映を有効にする

                // UpdateUiValue前に更新しないとUpdateUiValueが呼ばれる前にindexChangedが呼ばれ
                // アウト
                this.rvToolController.NameList = nameList;
                this.rvToolController.SelectedName = nameStr;       // フィルタ一時ファイルのリスト反映を有効にする
            }
            // エントリーがあったら削除する
            else
            {
                if (m_item.Mono == false)
                {
                    m_MP.customAdjust.removeColor(nameStr);
                    nameList = m_MP.customAdjust.getColorNameList();
                }
                else
                {
                    m_MP.customAdjust.removeBW(nameStr);
                    nameList = m_MP.customAdjust.getBWNameList();
                }

                // Compared with rvToolController's selection before its list is replaced. If the
                // deleted name was selected, both controls fall back to DisplayNameNoTitle;
                // otherwise their selection is left as it is.
                bool nameChanged = (this.rvToolController.SelectedName == nameStr) ? true : false;

                custom.NameList = nameList;
                if (nameChanged) { custom.DisplayNameNoTitle(); }

                // UpdateUiValue前に更新しないとUpdateUiValueが呼ばれる前にindexChangedが呼ばれ
                // アウトになってしまう
                this.rvToolController.NameList = nameList;
                if (nameChanged) { this.rvToolController.DisplayNameNoTitle(); }
            }
        }

        #endregion

        #region メンバー関数

        /// <summary>
        /// 編集画像の要求
        /// </summary>
        /// <param name="eID"></param>
        private void getEditImageRequest(E_RPEventID eID)
        {
            // Delegates with -1 for both coordinates.
            getEditImageRequest(eID, -1, -1);
        }

        /// <summary>
        /// 編集画像の要求（位置指定）
        /// </summary>
        /// <param name="eID"></param>
        /// <param name="posX"></param>
        /// <param name="posY"></param>
        private void getEditImageRequest(E_RPEventID eID, int posX, int posY)
        {
            // An event ID equal to m_iRulerInLinePos resets the decision state and is handled as a
            // zoom event. Later, rulerInLine turns it into a preview event and lets the request
            // continue even when decision returns 65535.
            bool rulerInLine = false;
            if ((int)eID == m_iRulerInLinePos)
            {
                rulerInLine = true;
                m_MP.init_decision();
                eID = E_RPEventID.ZOOM_INOUT_EVENT;
            }

            // 最後にアクティブになったウインドウ以外からの要求は処理しない
            if (m_MP.reviewWindowInfoManagement.lastActiveWindowNo != 0 && m_MP.reviewWindowInfoManagement.lastActiveWindowNo != ManageNumber)
            {
                // Requests from a window other than the last active one are dropped. A
                // lastActiveWindowNo of 0 lets every window through.
                return;
            }

            // 待機中でなければ要求を退避しておく
            if (m_eRevWindowSts != E_RevWindowStatus.StandbyFlg)
            {
                // Outside standby, the event is saved and the image size is still set, but neither
                // decision nor getEditImage runs. The backup flag is raised unless the last-active
                // change happens while the window is loading.
                setRequestProcessEventBuckUpOnRequesting(eID);
                if (!LastActiveChangeingWhenWindowLoading)
                {
                    m_bAdjustParamBackup = true;
                }
                setRequestProcessImageSize(ref m_AdjustParam, eID);
                return;
            }

            // From here the request goes ahead: the window ID, cancel callback, binning and GPU
            // settings are written into m_AdjustParam before decision and getEditImage use it.
            setRequestProcessImageSize(ref m_AdjustParam, eID);
            m_AdjustParam.usWindowID = (ushort)ManageNumber;
            CancelManager.funcCancelCallBack = m_funcCancelCallBack;
            m_AdjustParam.eBinningSetting = m_eBinningSetting;
            m_AdjustParam.bGPUProcessing = m_bGPUProcessing;
            m_AdjustParam.stSavedGPUCard = m_stGPU;

            // 表示領域の算出
            ScrollView scrollView = pictureBox.EnclosingScrollView;
            // The visible rectangle is scaled by 1/magnification only when zoomed past fit-in. For
            // example, ScrollX 400 at magnification 2 with fit-in 0.5 gives X 200.
            Rect visibleRect = new Rect(scrollView.ScrollX, scrollView.ScrollY, scrollView.Width, scrollView.Height);
            float fRatio = pictureBox.Magnification;
            float fitin_ratio = pictureBox.getRatioMagnification();
            float scale = 1.0f;
            if (fRatio > fitin_ratio)
            {
                scale = 1.0f / fRatio;
            }
            System.Drawing.Rectangle scrollViewRect = new System.Drawing.Rectangle((int)(visibleRect.X * scale), (int)(visibleRect.Y * scale), (int)(visibleRect.Width * scale), (int)(visibleRect.Height * scale));

            // アスペクト比変更後のスクロール位置があればそちらを使う
            if (pictureBox.ScrollPointAfterAspectRatioChanged != Point.Zero)
            {
                // A scroll point saved after an aspect ratio change replaces the origin, divided
                // by the magnification. It is used once, because it is reset to Point.Zero right
                // after.
                scrollViewRect.X = (int)(pictureBox.ScrollPointAfterAspectRatioChanged.X / fRatio);
                scrollViewRect.Y = (int)(pictureBox.ScrollPointAfterAspectRatioChanged.Y / fRatio);
            }
            pictureBox.ScrollPointAfterAspectRatioChanged = Point.Zero;

            // Fit-in mode sends the fit-in ratio as the magnification. Below 1, the rectangle is
            // then scaled down by it; for example, width 800 at 0.5 becomes 400.
            if (m_mode == EReviewMode.Fitin)
            {
                fRatio = fitin_ratio;
            }
            if (fRatio < 1.0f)
            {
                scrollViewRect.X = (int)(scrollViewRect.X * fRatio);
                scrollViewRect.Y = (int)(scrollViewRect.Y * fRatio);
                scrollViewRect.Width = (int)(scrollViewRect.Width * fRatio);
                scrollViewRect.Height = (int)(scrollViewRect.Height * fRatio);
            }
            m_MP.m_pre_fitin_ratio = fitin_ratio; // Fitin拡大率の退避

            // The initial view with m_mode 0 replaces the rectangle with the one from
            // getParamCallDecision and sets the same nine ulFieldPresents3 bits as
            // HandleAdjustSectionChanged.
            if (eID == E_RPEventID.INITIAL_VIEW_EVENT && m_mode == 0)
            {
                float heightRatio = 1.0f;
                float widthRatio = 1.0f;
                scrollViewRect = getParamCallDecision(ref m_AdjustParam, ref widthRatio, ref heightRatio);

                m_AdjustParam.ulFieldPresents3 |= 0x00000200;
                m_AdjustParam.ulFieldPresents3 |= 0x00000400;
                m_AdjustParam.ulFieldPresents3 |= 0x00000800;
                m_AdjustParam.ulFieldPresents3 |= 0x00001000;

                m_AdjustParam.ulFieldPresents3 |= 0x04000000;
                m_AdjustParam.ulFieldPresents3 |= 0x08000000;
                m_AdjustParam.ulFieldPresents3 |= 0x10000000;
                m_AdjustParam.ulFieldPresents3 |= 0x20000000;

                m_AdjustParam.ulFieldPresents3 |= 0x00000020;
            }

            // フィールドがある場合はクイックモード用に調整値を保持する
            if (m_AdjustParam.usNumberOfFieldsInner != 0)
            {
                // A quick-mode snapshot is kept only when there are fields and at least one of the
                // six field-present words is nonzero.
                if (m_AdjustParam.ulFieldPresents0 != 0 || m_AdjustParam.ulFieldPresents1 != 0 || m_AdjustParam.ulFieldPresents2 != 0
                    || m_AdjustParam.ulFieldPresents3 != 0 || m_AdjustParam.ulFieldPresents4 != 0 || m_AdjustParam.ulFieldPresents5 != 0)
                {
                    m_QuickAdjustParam = m_AdjustParam.clone();
                }
            }

            // A decision result of 65535 ends the request before getEditImage, unless it is a
            // ruler request. On that return the field-present words are not cleared.
            if ((int)m_MP.decision(eID, fRatio, scrollViewRect, m_item.imageFileInfoItem.imageFileInfo,
                    ref m_AdjustParam, false, isZoomReviewMode(), true, m_bFullResMode, frmToolStripTop.Button(CtmToolStrip.ECommands.BUTTONID_FULLRES).IsVisible,
                    (m_mode == EReviewMode.Fitin), m_GuideCtlParam.eLoupeLockStatus) == 65535
                && !rulerInLine)
            {
                return;
            }

            // 各自でフルレスの初回起動設定に関わる処理
            m_bFullResMode
                = m_bFullResMode ? m_bFullResMode
                    : frmToolStripTop.Button(CtmToolStrip.ECommands.BUTTONID_FULLRES).IsVisible
                        && m_AdjustParam.uiDevelopingDesignation == 1;

            // A zoom-move event sets isZoomMove and is sent as a preview event. Otherwise, a view
            // zoomed past fit-in with designation 10 refreshes the quick snapshot after decision
            // has run.
            if (eID == E_RPEventID.ZOOM_MOVE_EVENT)
            {
                isZoomMove = true;
                eID = E_RPEventID.PRE_VIEW_EVENT;
            }
            else if (fRatio > fitin_ratio && m_AdjustParam.uiDevelopingDesignation == 10)
            {
                m_QuickAdjustParam = m_AdjustParam.clone();
            }

            if (rulerInLine)
            {
                eID = E_RPEventID.PRE_VIEW_EVENT;
            }

            // ズーム画像の破棄
            if (m_AdjustParam.uiDevelopingDesignation != 10 && m_AdjustParam.uiDevelopingDesignation != 2 && m_AdjustParam.uiDevelopingDesignation != 3
                && pictureBox.zoomImage != null)
            {
                // Unless designation is 10, 2 or 3, the zoom images are disposed and set to null
                // together while Utility.m_CritSecBaseImage is held.
                lock (Utility.m_CritSecBaseImage)
                {
                    pictureBox.zoomImage.Dispose();
                    pictureBox.zoomImage = null;
                    ImageZoom.Dispose();
                    ImageZoom = null;
                }
            }

            // ManageNumber is one-based: window 1 reads element 0 of the info array.
            var windowInfo = m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[ManageNumber - 1];
            EmFileType fileType = m_item.imageFileInfoItem.imageFileInfo.FileType;
            // DNG, X3F, X3I and DNG_MONO files also pass the tool controller's filter mode. Both
            // calls pass m_AdjustParam.clone() and hand over _gchSelf as an IntPtr, which the
            // static ProgressBarCallBack turns back into this window.
            if (fileType == EmFileType.DNG || fileType == EmFileType.X3F || fileType == EmFileType.X3I || fileType == EmFileType.DNG_MONO)
            {
                m_MP.getEditImage(eID, m_AdjustParam.clone(), m_item.imageFileInfoItem.imageFileInfo, new funcPtrPercentage(ProgressBarCallBack), GCHandle.ToIntPtr(_gchSelf),
                    new funcImageEditEndPtr(ImageEditEndCallBack), windowInfo.cpInputImage, windowInfo.cpLensInfo, windowInfo.rcInputImagePixel, this, rvToolController.FilterMode);
            }
            else
            {
                m_MP.getEditImage(eID, m_AdjustParam.clone(), m_item.imageFileInfoItem.imageFileInfo, new funcPtrPercentage(ProgressBarCallBack), GCHandle.ToIntPtr(_gchSelf),
                    new funcImageEditEndPtr(ImageEditEndCallBack), windowInfo.cpInputImage, windowInfo.cpLensInfo, windowInfo.rcInputImagePixel, this);
            }

            // A partial-correction request clears only the two lowest bits of ulFieldPresents0 and
            // keeps everything else. Every other request that reaches here clears all six words.
            if (eID == E_RPEventID.PARTIAL_CORRECTION_EVENT)
            {
                m_AdjustParam.ulFieldPresents0 &= 0xFFFFFFFE;
                m_AdjustParam.ulFieldPresents0 &= 0xFFFFFFFD;
                return;
            }

            m_AdjustParam.ulFieldPresents0 = 0;
            m_AdjustParam.ulFieldPresents1 = 0;
            m_AdjustParam.ulFieldPresents2 = 0;
            m_AdjustParam.ulFieldPresents3 = 0;
            m_AdjustParam.ulFieldPresents4 = 0;
            m_AdjustParam.ulFieldPresents5 = 0;
        }

        /// <summary>
        /// 編集画像開放時の静的コールバック
        /// </summary>
        /// <param name="iPercentage"></param>
        /// <param name="objData"></param>
        /// <returns></returns>
        [MonoPInvokeCallback(typeof(funcPtrPercentage))]
        public static int ProgressBarCallBack(int iPercentage, IntPtr objData)
        {
            // Static entry point for the progress callback. objData is the GCHandle pointer passed
            // to getEditImage, and a zero pointer, an unallocated handle or a target that is not a
            // ReviewWindow returns 0.
            if (!objData.Equals(IntPtr.Zero))
            {
                GCHandle _gch = GCHandle.FromIntPtr(objData);
                if (_gch.IsAllocated)
                {
                    ReviewWindow _this = _gch.Target as ReviewWindow;

                    if (_this != null)
                    {
                        return _this.ProgressBarCallBack(iPercentage);
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// 編集画像開放時のtargetへの遅延コールバック
        /// </summary>
        /// <param name="iPercentage"></param>
        /// <returns></returns>
        int ProgressBarCallBack(int iPercentage)
        {
            // Returns m_cancelValue to the caller. The value 61166 sets it to
            // m_MP.iApp2DllNormalID; any other value updates the progress display unless a cancel
            // is already recorded.
            try
            {
                // キャンセルされたらすぐに終了処理にかかる
                if (61166 == iPercentage) // Core::正常
                {
                    m_cancelValue = m_MP.iApp2DllNormalID;  // アプリDLL間の正常値
                }
                else if (m_cancelValue != m_MP.iApp2DllCancelID)
                {
                    setProgressValue(iPercentage, null);
                }
            }
            catch
            {
                // An exception during the update is logged with the old value, and m_cancelValue
                // is then set to -2.
                LanveNorUtility.Log("ProgressBarCallBack m_cancelValue:" + m_cancelValue, false);

                m_cancelValue = -2;
            }

            // A cancel value sets IsCancelling. A percentage of 65535 clears it afterwards, so
            // 65535 wins when both apply.
            if (m_cancelValue == m_MP.iApp2DllCancelID)
            {
                LanveNorUtility.Log("ProgressBarCallBack return cancel value:" + m_cancelValue, false);
                IsCancelling = true;
            }

            if (65535 == iPercentage)
            {
                IsCancelling = false;
            }

            return m_cancelValue;
        }


        #endregion

    }
}
