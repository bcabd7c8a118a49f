/*
 * Works out the adjustment parameters for a chosen filter mode, custom filter name or adjustment
 * section in the review window. It pushes them to the adjustment palette and asks for the shown
 * image to be edited again. Custom entries are looked up by name in separate colour and monochrome
 * lists. When a name is not listed, the code falls back to a backed-up custom set or to
 * m_MP.getAdjustmentParameters; X3F and X3I files never use the lists. The handlers share several
 * fields: m_AdjustParam, m_AdjustParamBackup (read while the palette is open), the colour and mono
 * section fields, and the picture box pixel size derived from trimming. After a change,
 * updateRvToolsValue and updateRvToolsEnable refresh the tool controls, and updateRvToolsEnable
 * compares against base-mode values through isParamsModified.
 */
using System;
using System.Collections.Generic;
using AppKit;
using LanveNor.Common;
using LanveNor.Main.MainProcess;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.AdustPalette;
using LanveNor.Ui.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.UiParts;
using PreferenceManager = LanveNor.Manager.PreferenceManager;
using StringTxtData = LanveNor.Manager.PreferenceManager.StringTxtData;

namespace LanveNor.Ui.Forms
{
    public partial class ReviewWindowController : NSWindowController, IWindowDelegate, IToolbarItemValidation, IErrDialogObserver
    {
        /// <summary>
        /// Fills adjustParam for the custom filter named selectName, choosing a path by file type.
        /// X3F/X3I ignore the name; JPG/PNG match it against the mono or colour list. For any other
        /// file type adjustParam is not touched. The caller owns adjustParam and must dispose it;
        /// this method disposes only its own interfaceParam.
        /// </summary>
        private void getCustomFilterModeAdjustParam(string selectName, ref ClassAdjustmentParameters adjustParam)
        {
            // The lookup object is given the currently stored colour and mono sections, so that
            // every fallback lookup below uses the sections the user last selected.
            AdjustmentParametersIF interfaceParam = new AdjustmentParametersIF(this.m_item.imageFileInfoItem.imageFileInfo);
            interfaceParam.eColorSec = this.m_eColorSection;
            interfaceParam.eMonoSec = this.m_eMonoSection;

            // On this path only m_bAdjustParamCustomBackupColor is checked, whatever the value of
            // m_item.Mono, and selectName is not used at all.
            if (this.m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.EMFILETYPE_X3F
                || this.m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.EMFILETYPE_X3I
                ) {
                // x3f/x3iは保存したデータを有効にする
                if (this.m_bAdjustParamCustomBackupColor) {
                    // 調整値パレットCustom時の値を使用する
                    getCustomAdjustParamFromBuckup(ref adjustParam);
                } else {
                    // The custom mode is asked for with an empty name; the result arrives through
                    // the ref argument.
                    this.m_MP.getAdjustmentParameters(EmFilterMode.EFM_CUSTOM, ManageNumber, "", interfaceParam, ref adjustParam);
                }

            } else if (this.m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.EMFILETYPE_JPG
             || this.m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.EMFILETYPE_PNG
             ) {
                // ファイルコメントタグの内容を使用する
                StringTxtData info_notitle = PreferenceManager.PreferenceManager.getStringTxtData(StringTextUtility.GetStringText("E_STR_COMMON_SETTING_NOTITLE"));
                string info_notitleText;
                if (info_notitle != null) {
                    info_notitleText = info_notitle.Text;
                }
                // The 'original' entry name is read from the string-text preferences. When no
                // preference entry exists, initName is set to empty, and the comparisons below are
                // then made against that value.
                string initName = StringTextUtility.GetStringText("E_STR_COMMON_SETTING_ORIGINAL");
                StringTxtData stringTxtData = PreferenceManager.PreferenceManager.getStringTxtData(initName);
                if (stringTxtData != null) {
                    initName = stringTxtData.Text;
                } else {
                    initName = "";
                }

                //BW/COLOR COMMON---

                if (this.m_item.Mono) {
                    // BW 
                    // ファイル名選択が「BASEデフォルト」の場合
                    if (selectName == initName) {
                        // エントリ
                        CustomAdjustBWEntry customEntry = new CustomAdjustBWEntry();

                        // Default entry: a fresh entry is built from the image info and
                        // m_AdjustParamCaptReset and then applied to adjustParam within the
                        // capability limits. The process mode is set to mono afterwards, so the
                        // entry's own setting cannot leave it as colour.
                        BusinessLogic.setCustomAdjustBWEntryDefault(m_item.imageFileInfoItem.imageFileInfo, m_AdjustParamCaptReset, customEntry);
                        BusinessLogic.ChangeAdjustParamBw(adjustParam, customEntry, m_capability);
                        // Monoフラグ
                        adjustParam.eProcessMode = EProcessMode.E_PROCESS_MODE_MONO;
                        // リストにない場合
                    } else if (!m_MP.customAdjust.bwList.ContainsKey(selectName)) {
                        // The name is not in bwList, so the mono backup flag decides between the
                        // saved custom values and the custom-mode lookup with an empty name.
                        if (this.m_bAdjustParamCustomBackupBw) {
                            getCustomAdjustParamFromBuckup(ref adjustParam);
                        } else {
                            this.m_MP.getAdjustmentParameters(EmFilterMode.EFM_CUSTOM, ManageNumber, "", interfaceParam, ref adjustParam);
                        }
                    } else {
                        //処理のため、フィルタ名に対応したコメントエントリを取得
                        CustomAdjustBWEntry entry = m_MP.customAdjust.bwList[selectName];
                        // A stored entry with this name overrides the matching fields of
                        // adjustParam; fields it does not set keep the values copied in by the
                        // caller.
                        BusinessLogic.ChangeAdjustParamBw(adjustParam, entry, m_capability);
                        // Monoフラグ
                        adjustParam.eProcessMode = EProcessMode.E_PROCESS_MODE_MONO;
                    }

                } else {
                    // COLOR 
                    // ファイル名選択が「BASEデフォルト」の場合
                    if (selectName == initName) {
                        // エントリ
                        CustomAdjustColorEntry customEntry = new CustomAdjustColorEntry();

                        // The colour counterpart of the default branch above; the process mode is
                        // then forced to colour.
                        BusinessLogic.setCustomAdjustColorEntryDefault(m_item.imageFileInfoItem.imageFileInfo, m_AdjustParamCaptReset, customEntry);
                        BusinessLogic.ChangeAdjustParamColor(adjustParam, customEntry, m_capability);
                        // ColorMono
                        adjustParam.eProcessMode = EProcessMode.E_PROCESS_MODE_COLOR;
                        // リストにない場合
                    } else if (!m_MP.customAdjust.colorList.ContainsKey(selectName)) {
                        // An unlisted colour name falls back in the same way as the mono branch,
                        // but checks the colour backup flag instead.
                        if (this.m_bAdjustParamCustomBackupColor) {
                            getCustomAdjustParamFromBuckup(ref adjustParam);
                        } else {
                            this.m_MP.getAdjustmentParameters(EmFilterMode.EFM_CUSTOM, ManageNumber, "", interfaceParam, ref adjustParam);
                        }
                    } else {
                        //処理のため、フィルタ名に対応したコメントエントリを取得
                        CustomAdjustColorEntry entry = m_MP.customAdjust.colorList[selectName];
                        BusinessLogic.ChangeAdjustParamColor(adjustParam, entry, m_capability);
                        // ColorMono
                        adjustParam.eProcessMode = EProcessMode.E_PROCESS_MODE_COLOR;
                    }

                }
                //BW/COLOR COMMON---

                // トリミング補正
                if (m_capability != null && m_capability.usTrimmingMode > 0) {
                    // The crop is recomputed only when the capability reports a non-zero trimming
                    // mode. The image rows are passed before the columns, and the aspect ratio is
                    // taken from the parameters just chosen, so a filter with another aspect ratio
                    // gives another crop.
                    ushort left = 0, top = 0, right = 0, bottom = 0;
                    LanveNorUtility.getCropPosFromAspectRate((int)m_item.imageFileInfoItem.imageFileInfo.FileHeader.imageRows,
                                                      (int)m_item.imageFileInfoItem.imageFileInfo.FileHeader.imageColumns,
                                                      adjustParam.eAspectRatio,
                                                      ref left, ref top, ref right, ref bottom);
                    // The picture box and trimming fields change only when the recomputed crop
                    // differs, so an unchanged crop leaves the displayed size alone. Example: a
                    // crop of left 0, top 0, right 6000, bottom 4000 stores a base size of
                    // 6000x4000.
                    if (adjustParam.usTrimmingLeft != left
                        || adjustParam.usTrimmingTop != top
                        || adjustParam.usTrimmingRight != right
                        || adjustParam.usTrimmingBottom != bottom
                        ) {
                        // トリミング変更
                        m_ImageBaseSizeOffRotateOnAspect = new CoreGraphics.CGSize(right - left, bottom - top);
                        // For a header rotation of 90 or 270 the picture box gets the swapped size
                        // (4000x6000 in the example above), while m_ImageBaseSizeOffRotateOnAspect
                        // keeps the unrotated size.
                        if (m_item.imageFileInfoItem.imageFileInfo.FileHeader.imageRotation == 90
                            || m_item.imageFileInfoItem.imageFileInfo.FileHeader.imageRotation == 270
                            ) {
                            pictureBoxController.PixelSize = new CoreGraphics.CGSize(m_ImageBaseSizeOffRotateOnAspect.Height, m_ImageBaseSizeOffRotateOnAspect.Width);
                        } else {
                            pictureBoxController.PixelSize = m_ImageBaseSizeOffRotateOnAspect;
                        }
                        adjustParam.usTrimmingLeft = left;
                        adjustParam.usTrimmingTop = top;
                        adjustParam.usTrimmingRight = right;
                        adjustParam.usTrimmingBottom = bottom;
                    }
                }
            }

            // Only the lookup object is released here; adjustParam stays alive for the caller.
            interfaceParam.Dispose();
        }

        /// <summary>
        /// Rebuilds adjustParam from m_AdjustParamCustom by converting it to the float struct and
        /// back through the palette conversion with the capability. The result therefore reflects
        /// the saved custom set, not any list or mode lookup.
        /// </summary>
        private void getCustomAdjustParamFromBuckup(ref ClassAdjustmentParameters adjustParam)
        {
            StructAdjustmentParametersFloat retParamData = new StructAdjustmentParametersFloat();
            SetAdjustmentParametersUI.AdjustmentParametersStrucClassDataTotFloatData(this.m_AdjustParamCustom, ref retParamData);
            SetAdjustmentParametersUI.AdjustmentParametersStructFloatDataToClassDataOfPalette(adjustParam, retParamData, m_capability);
        }

        /// <summary>
        /// [RvToolsLeft] handler adjust lst changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        public void HandleAdjustLstChanged(object sender, EventArgs e)
        {
            // AdjustLstに登録されているメソッドの
            // sender(調整値名称一覧変更要求元)に指定され、
            // eArgs(調整値名称一覧変更要求引数)を引き数とする処理が実行される。
            var ctrlTools = sender as CtmRvToolCtrlController;
            // The working copy comes from the backup while the palette is open, and from the
            // current parameters otherwise. Neither stored set is changed by the lookup that
            // follows.
            string newName = ctrlTools.SelectedName;

            var adjustParam = new ClassAdjustmentParameters();
            if (this.m_eRevWindowSts == E_RevWindowStatus.E_REV_WINDOW_PALLET_OPEN) {
                m_AdjustParamBackup.copy(ref adjustParam);
            } else {
                m_AdjustParam.copy(ref adjustParam);
            }

            getCustomFilterModeAdjustParam(newName, ref adjustParam);

            // A re-edit is requested only when setPaletteParam returns true; the tool values below
            // are updated in either case.
            if (setPaletteParam(adjustParam, m_capability, AdjustPaletteParamChanged, true)) {
                getEditImageRequest(E_RPEventID.E_RPEVENTID_EDITCHANGED);
            }
            // The local copy is disposed once setPaletteParam has been called with it.
            adjustParam.Dispose();
            // The section passed on is the mono or colour one, matching the item, together with
            // the newly selected name.
            updateRvToolsValue(EmFilterMode.EFM_CUSTOM, m_item.Mono ? m_eMonoSection : m_eColorSection, newName);
        }

        /// <summary>
        /// [RvToolsLeft] handler adjust section changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        public void HandleAdjustSectionChanged(object sender, EventArgs e)
        {
            // SectionAdjustControllerに登録されているメソッドの
            // sender(調整アイテムセクション変更要求元)に指定され、
            // eArgs(調整アイテムセクション変更要求引数)を引き数とする処理が実行される。

            var ctrlTools = sender as CtmRvToolCtrlController;
            // The newly selected section, read from the sender before any stored section is
            // changed.
            var secNew = ctrlTools.eSppaSection;
            // ret stays false unless the mode is base and setPaletteParam succeeds; it later
            // decides whether the tools are disabled.
            var ret = false;

            // Only base mode recomputes parameters for the new section. Other modes just store the
            // section and refresh the tools.
            if (ctrlTools.FilterMode == EmFilterMode.EFM_BASE) {
                var adjustParam = new ClassAdjustmentParameters();
                if (this.m_eRevWindowSts == E_RevWindowStatus.E_REV_WINDOW_PALLET_OPEN) {
                    m_AdjustParamBackup.copy(ref adjustParam);
                } else {
                    m_AdjustParam.copy(ref adjustParam);
                }

                var secParam = new AdjustmentParametersIF(this.m_item.imageFileInfoItem.imageFileInfo);
                // 現在のセクションで使用したセクション
                if (adjustParam.eProcessMode == EProcessMode.E_PROCESS_MODE_COLOR) {
                    secParam.eColorSec = secNew;
                    secParam.eMonoSec = this.m_eMonoSection;
                } else {
                    secParam.eColorSec = this.m_eColorSection;
                    secParam.eMonoSec = secNew;
                }

                // The lookup uses the tool's own filter mode and selected name, with the section
                // set chosen above.
                this.m_MP.getAdjustmentParameters(ctrlTools.FilterMode, ManageNumber, ctrlTools.SelectedName, secParam, ref adjustParam);

                ret = setPaletteParam(adjustParam, m_capability, AdjustPaletteParamChanged, true);
                if (ret) {
                    // The picture box size is taken from the trimming rectangle, swapped when
                    // IsSizeRotate reports true. Example: trimming 0..6000 by 0..4000 gives
                    // 6000x4000, or 4000x6000 when rotated.
                    if (!BusinessLogic.IsSizeRotate(this.m_item.imageFileInfoItem.imageFileInfo)) {
                        pictureBoxController.PixelSize = new CoreGraphics.CGSize(adjustParam.usTrimmingRight - adjustParam.usTrimmingLeft,
                            adjustParam.usTrimmingBottom - adjustParam.usTrimmingTop);
                    } else {
                        pictureBoxController.PixelSize = new CoreGraphics.CGSize(adjustParam.usTrimmingBottom - adjustParam.usTrimmingTop,
                            adjustParam.usTrimmingRight - adjustParam.usTrimmingLeft);
                    }
                    getEditImageRequest(E_RPEventID.E_RPEVENTID_EDITCHANGED);
                }
                secParam.Dispose();
                adjustParam.Dispose();
            }

            // The new section is stored under m_AdjustParam's process mode, not the working
            // copy's, and this happens in every filter mode.
            if (m_AdjustParam.eProcessMode == EProcessMode.E_PROCESS_MODE_COLOR) {
                m_eColorSection = secNew;
            } else {
                m_eMonoSection = secNew;
            }

            updateRvToolsValue(ctrlTools.FilterMode, secNew, ctrlTools.SelectedName);

            // パラメータ変更ありの場合
            if (ctrlTools.FilterMode == EmFilterMode.EFM_BASE) {
                // In base mode a failed setPaletteParam calls updateRvToolsEnable with false,
                // which skips the modification check and treats the parameters as unchanged. Other
                // modes re-check modification unless the loupe is locked.
                if (!ret) {
                    updateRvToolsEnable(false);
                }

            } else {
                if (!IsLoupeLocking) {
                    updateRvToolsEnable();
                }
            }

            // This flag records that changes were made while the palette was open, so the backup
            // set now differs.
            if (this.m_eRevWindowSts == E_RevWindowStatus.E_REV_WINDOW_PALLET_OPEN) {    // レビューウィンドウ調整値パレット表示中に変更あり
                this.m_bAdjustParamBackup = true;
            }

            // Brings the review window back to the front after the tool control has taken focus.
            this.Window.MakeKeyAndOrderFront(this);
        }

        /// <summary>
        /// [RvToolsLeft] handler custom name edited.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">custom name edit event args.</param>
        public void HandleCustomNameEdited(object sender, CustomNameEditEventArgs e)
        {


            // AdjustLstに登録されているメソッドの
            // sender(調整値名称一覧変更要求元)に指定され、
            // eArgs(調整値名称一覧変更要求引数)を引き数とする処理が実行される。

            var ctrlTools = sender as CtmRvToolCtrlController;
            // A false flag means save the current parameters under e.Name; a true flag means
            // delete that name from the list matching the item's mode.
            bool delFlg = e.DeleleFlg;
            string customEntryName = e.Name;
            List<string> nameList = new List<string>();

            // When saving, an existing entry of the same name is reused and refilled from
            // m_AdjustParam. A new name creates an empty entry and adds it to the list before
            // filling it, so the entry is already in the list when it is set.
            if (delFlg == false) {
                //登録 カスタムフィルタ名称の編集宛先
                if (!m_item.Mono) {
                    CustomAdjustColorEntry entry = null;
                    if (m_MP.customAdjust.colorList.ContainsKey(customEntryName)) {
                        entry = m_MP.customAdjust.colorList[customEntryName];
                    } else {
                        // 見つからない場合、追加
                        entry = new CustomAdjustColorEntry();
                        m_MP.customAdjust.addColor(customEntryName, entry);
                    }
                    // The entry passed here is the object held in colorList, so filling it updates
                    // the stored entry.
                    m_MP.setCustomAdjustColorEntry(customEntryName, this.m_AdjustParam, ref entry);
                    //Color
                    //名称リストを設定
                    nameList = m_MP.customAdjust.getColorNameList();

                } else {
                    //BW
                    CustomAdjustBWEntry entry = null;
                    // リストに
                    if (m_MP.customAdjust.bwList.ContainsKey(customEntryName)) {
                        entry = m_MP.customAdjust.bwList[customEntryName];
                    } else {
                        entry = new CustomAdjustBWEntry();
                        m_MP.customAdjust.addBW(customEntryName, entry);
                    }
                    m_MP.setCustomAdjustBwEntry(customEntryName, this.m_AdjustParam, ref entry);
                    //名称リストを設定
                    nameList = m_MP.customAdjust.getBWNameList();
                }

                //名称一覧を書き換えたので反映させる
                ctrlTools.NameList = nameList;
                // The sender and rvToolController each get the new list and then the saved name as
                // their selection; the list is set first so that the name is present when it is
                // selected.
                ctrlTools.SelectedName = customEntryName;
                this.rvToolController.NameList = nameList;
                this.rvToolController.SelectedName = customEntryName;

            } else {
                //フィルタ名削除
                int updateStateIsOut = 0;

                // Whether the deleted name is the current selection must be read before removal;
                // when it is, both controls show the untitled name after their lists are replaced.
                if (this.rvToolController.SelectedName == customEntryName) {
                    updateStateIsOut = 1;
                }

                if (!m_item.Mono) {
                    m_MP.customAdjust.removeColor(customEntryName);
                    //Color
                    nameList = m_MP.customAdjust.getColorNameList();
                } else {
                    m_MP.customAdjust.removeBW(customEntryName);
                    // BW
                    nameList = m_MP.customAdjust.getBWNameList();
                }
                ctrlTools.NameList = nameList;
                if (updateStateIsOut == 1) {
                    ctrlTools.DisplayNameNoTitle();
                }

                this.rvToolController.NameList = nameList;
                if (updateStateIsOut == 1) {
                    this.rvToolController.DisplayNameNoTitle();
                }


            }

        }

        /// <summary>
        /// 調整パレット切替
        /// </summary>
        /// <returns>成否</returns>
        /// <param name="mode">フィルタ</param>
        private int ChangeAdjustMode(EmFilterMode mode)
        {


            int functionResult = 0;
            string custom_name;


            ClassAdjustmentParameters beforeParam;

            beforeParam = new ClassAdjustmentParameters();
            // This snapshot of the parameters before the switch is the baseline for the change
            // check further down; it is disposed near the end of the method.
            m_AdjustParam.copy(ref beforeParam);

            bool flgModifiedParam = false;

            // フィルタモードがカスタムの場合はカスタム名称を取得する
            if (mode == EmFilterMode.EFM_CUSTOM) {
                // Only custom mode reuses m_PrevCustomName. Every other mode uses an empty name
                // and so takes the plain lookup branch.
                custom_name = m_PrevCustomName;
            } else {
                custom_name = "";
            }

            // カスタムフィルタ名称指定が空の場合
            if (custom_name == "") {
                AdjustmentParametersIF secParam = new AdjustmentParametersIF(this.m_item.imageFileInfoItem.imageFileInfo);
                secParam.eColorSec = this.m_eColorSection;
                secParam.eMonoSec = this.m_eMonoSection;
                // The lookup writes straight into m_AdjustParam through the ref argument; the
                // earlier values survive only in beforeParam.
                this.m_MP.getAdjustmentParameters(mode, ManageNumber, custom_name, secParam, ref m_AdjustParam);
                secParam.Dispose();
            } else {
                // カスタムフィルタ名称指定が空をでない場合
                //BW/COLOR COMMON---
                getCustomFilterModeAdjustParam(custom_name, ref m_AdjustParam);
            }

            // sppaBuf is a clone with all four field-present masks cleared, so that the
            // UpdateFiledPresents comparison can set them from scratch; only those masks are
            // copied back afterwards.
            ClassAdjustmentParameters sppaBuf = m_AdjustParam.clone();
            sppaBuf.ulFieldPresents0 = 0;
            sppaBuf.ulFieldPresents1 = 0;
            sppaBuf.ulFieldPresents2 = 0;
            sppaBuf.ulFieldPresents3 = 0;

            // トリミング補正
            if (m_capability != null && m_capability.usTrimmingMode > 0) {
                E_ASPECT_RATIO_SETTING eImgAspect = E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_ERROR;
                E_ASPECT_RATIO_SETTING eViewAspect;

                uint r = 0u;

                // The view counts as portrait when the EXIF orientation tag reads 90 or 270, or
                // when the picture box is narrower than it is tall. In that case the view aspect
                // is computed with height and width swapped.
                if ((this.m_item.imageFileInfoItem.imageFileInfo.getTagValue(EmTagID.EXIF_EXIF_ORIENTATION, ref r) == EmReturn.RETURN_NORMAL
                    && (r == 90 || r == 270))
                    || this.pictureBoxController.PixelSize.Width < this.pictureBoxController.PixelSize.Height
                    ) {
                    // 回転90/270 or W<Hは、Hで指定
                    eViewAspect = LanveNorUtility.getAspectRateFromCropPos((ushort)(this.pictureBoxController.PixelSize.Height), (ushort)(this.pictureBoxController.PixelSize.Width), 0u, 0u);

                    // アスペクト計算
                    eImgAspect = LanveNorUtility.getAspectRateFromCropPos((ushort)(sppaBuf.usTrimmingRight - sppaBuf.usTrimmingLeft),
                                                                   (ushort)(sppaBuf.usTrimmingBottom - sppaBuf.usTrimmingTop),
                                                                   0, 0);
                    // When the trimmed aspect differs from the view aspect and the mode is not
                    // auto, the picture box is resized to the trimmed rectangle with its sides
                    // swapped. Example: trimming 0..4000 by 0..6000 stores 4000x6000 and sets the
                    // box to 6000x4000.
                    if (eImgAspect != eViewAspect && mode != EmFilterMode.EFM_AUTO) {
                        m_ImageBaseSizeOffRotateOnAspect = new CoreGraphics.CGSize(sppaBuf.usTrimmingRight - sppaBuf.usTrimmingLeft,
                            sppaBuf.usTrimmingBottom - sppaBuf.usTrimmingTop);
                        pictureBoxController.PixelSize = new CoreGraphics.CGSize(m_ImageBaseSizeOffRotateOnAspect.Height, m_ImageBaseSizeOffRotateOnAspect.Width);
                    }
                } else {

                    // アスペクト計算
                    eViewAspect = LanveNorUtility.getAspectRateFromCropPos((ushort)(pictureBoxController.PixelSize.Width), (ushort)(pictureBoxController.PixelSize.Height), 0, 0);
                    // In landscape the trimmed rectangle is compared without swapping, and on a
                    // mismatch the box takes its size unchanged.
                    eImgAspect = LanveNorUtility.getAspectRateFromCropPos((ushort)(sppaBuf.usTrimmingRight - sppaBuf.usTrimmingLeft),
                                                                   (ushort)(sppaBuf.usTrimmingBottom - sppaBuf.usTrimmingTop),
                                                                   0, 0);
                    if (eImgAspect != eViewAspect && mode != EmFilterMode.EFM_AUTO) {
                        m_ImageBaseSizeOffRotateOnAspect = new CoreGraphics.CGSize(sppaBuf.usTrimmingRight - sppaBuf.usTrimmingLeft,
                            sppaBuf.usTrimmingBottom - sppaBuf.usTrimmingTop);
                        pictureBoxController.PixelSize = m_ImageBaseSizeOffRotateOnAspect;
                    }
                }

            }

            // 変更があったかどうかを確認し、パラメータ表示画素には変更があったかどうか見る
            flgModifiedParam = false;
            // The comparison routine is chosen by the process mode before the switch, not the one
            // the new parameters carry.
            if (beforeParam.eProcessMode == EProcessMode.E_PROCESS_MODE_COLOR) {
                // カラー時のフィルタパラメータ詳細変更部分確認
                flgModifiedParam = BusinessLogic.UpdateFiledPresentsColor(beforeParam, false, ref sppaBuf);
            } else {
                // モノクロ時のフィルタパラメータ詳細変更確認
                flgModifiedParam = BusinessLogic.UpdateFiledPresentsMono(beforeParam, false, ref sppaBuf);
            }
            // Only the masks are copied back; every other value in m_AdjustParam already came from
            // the lookup.
            m_AdjustParam.ulFieldPresents0 = sppaBuf.ulFieldPresents0;
            m_AdjustParam.ulFieldPresents1 = sppaBuf.ulFieldPresents1;
            m_AdjustParam.ulFieldPresents2 = sppaBuf.ulFieldPresents2;
            m_AdjustParam.ulFieldPresents3 = sppaBuf.ulFieldPresents3;

            // Auto mode always requests a fresh image. Other modes request one only when the masks
            // show a change; otherwise just the tool enable state is refreshed, and base mode
            // skips the modification check.
            if (mode == EmFilterMode.EFM_AUTO || flgModifiedParam) {
                // 調整値パレット表示更新>
                rvToolController.FilterMode = mode;

                // 再調整要求
                getEditImageRequest(E_RPEventID.E_RPEVENTID_NEWRECEIVE);  // ピクチャボックスに表示
            } else {
                //ピクチャ表示変更なしの場合、SWは非活性
                updateRvToolsEnable(mode == EmFilterMode.EFM_BASE ? false : true);
            }
            beforeParam.Dispose();

            // The tool values are updated on every path, with the custom name left empty for
            // non-custom modes.
            updateRvToolsValue(mode, m_item.Mono ? m_eMonoSection : m_eColorSection, custom_name);

            return functionResult;
        }

        /// <summary>
        /// Loads the custom name list for the item's mode and the last-selected name from the XML
        /// preferences, using separate keys for mono and colour.
        /// </summary>
        private void updateRvToolNameList()
        {
            List<string> customLst = new List<string>();
            string selectedName = "";

            // モノ/カラーを判定して、プリファレンスから読み込む
            if (this.m_item.Mono) {
                customLst = m_MP.customAdjust.getBWNameList();
                selectedName = PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue("Filter/X3F_NameBW");
            } else {
                customLst = m_MP.customAdjust.getColorNameList();
                selectedName = PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue("Filter/X3F_Name");
            }

            // The list is set before MonoMode and the selected name, so the name is chosen from
            // the new list.
            rvToolController.NameList = customLst;
            rvToolController.MonoMode = this.m_item.Mono;
            rvToolController.SelectedName = selectedName;
        }

        /// <summary>
        /// Sends the same mode, section and name first to the first adjust palette and then to the
        /// left tool controller, keeping the two consistent.
        /// </summary>
        private void updateRvToolsValue(EmFilterMode newMode, E_SPPA_SELECT_GROUP eSection, string newName)
        {
            EPaletteProcessMode ePaletteProcessMode = this.m_item.Mono ? EPaletteProcessMode.E_PROCESS_MODE_MONO : EPaletteProcessMode.E_PROCESS_MODE_COLOR;

            m_AdjustPalette1Controller.UpdateRvToolsValue(ePaletteProcessMode, newMode, eSection, newName);

            rvToolController.FilterMode = newMode;
            rvToolController.SelectedName = newName;
            rvToolController.eSppaSection = eSection;
        }

        /// <summary>
        /// Passing false forces changed to false without calling isParamsModified, so the controls
        /// are refreshed in their unmodified state.
        /// </summary>
        private void updateRvToolsEnable(bool bCheckBtnEnable = true)
        {
            bool changed = false;
            if (bCheckBtnEnable) {
                changed = this.isParamsModified();
            }

            EPaletteProcessMode ePaletteProcessMode = this.m_item.Mono ? EPaletteProcessMode.E_PROCESS_MODE_MONO : EPaletteProcessMode.E_PROCESS_MODE_COLOR;
            // X3F/X3I files target the colour panels even for a mono item.
            if (this.m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.EMFILETYPE_X3F
             || this.m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.EMFILETYPE_X3I
             ) {   //X3F関連
                ePaletteProcessMode = EPaletteProcessMode.E_PROCESS_MODE_COLOR;
            }

            // AdjustPalette
            foreach (var panelCtrl in m_AdjustPalette1Controller.PanelControllers) {
                var modePanel = panelCtrl as AdjustModePanel;
                // Only mode panels whose process mode matches are updated; panels of any other
                // type are skipped.
                if (modePanel != null && modePanel.ProcessMode == ePaletteProcessMode) {
                    modePanel.UpdateRvToolEnable(changed, this.duplicateImage);
                }
            }

            // AdjustToolArea
            this.rvToolController.UpdateCtrlsEnabled(m_item, changed, this.duplicateImage);

            // TopToolArea
            if (changed) {
                // The save button is only switched on here; a false result leaves its current
                // state as it is.
                this.frmToolStripTop.Button(CtmToolStrip.ECommands.BUTTONID_SAVE).Enabled = changed;
            }

        }

        /// <summary>
        /// Compares m_AdjustParam with the base-mode parameters for the current sections. A
        /// non-initial eTarget replaces the section of the active process mode, so a candidate
        /// section can be tested without storing it.
        /// </summary>
        private bool isParamsModified(E_SPPA_SELECT_GROUP eTarget = E_SPPA_SELECT_GROUP.E_SPPA_SELECT_GROUP_INITIAL)
        {
            // Only the open and palette-open states are compared against base settings; any other
            // window state reports no modification, so palettes and the save button stay in their
            // unmodified state.
            if (this.m_eRevWindowSts != E_RevWindowStatus.E_REV_WINDOW_OPEN
                && this.m_eRevWindowSts != E_RevWindowStatus.E_REV_WINDOW_PALLET_OPEN) {
                return false;
            }

            bool retFlg = false;

            // The copy decides the process mode and then receives the base-mode values that serve
            // as the reference.
            ClassAdjustmentParameters RevPalletParam = new ClassAdjustmentParameters();

            if (this.m_eRevWindowSts == E_RevWindowStatus.E_REV_WINDOW_PALLET_OPEN) {
                m_AdjustParamBackup.copy(ref RevPalletParam);
            } else {
                m_AdjustParam.copy(ref RevPalletParam);
            }

            AdjustmentParametersIF secParam = new AdjustmentParametersIF(this.m_item.imageFileInfoItem.imageFileInfo);
            if (RevPalletParam.eProcessMode == EProcessMode.E_PROCESS_MODE_COLOR) {
                // 現在のカラーセクションで使用すべきセクション							
                secParam.eColorSec = (eTarget == E_SPPA_SELECT_GROUP.E_SPPA_SELECT_GROUP_INITIAL) ? this.m_eColorSection : eTarget;
                secParam.eMonoSec = this.m_eMonoSection;
            } else {
                secParam.eColorSec = this.m_eColorSection;
                secParam.eMonoSec = (eTarget == E_SPPA_SELECT_GROUP.E_SPPA_SELECT_GROUP_INITIAL) ? this.m_eMonoSection : eTarget;
            }
            this.m_MP.getAdjustmentParameters(EmFilterMode.EFM_BASE, ManageNumber, "", secParam, ref RevPalletParam);

            // The comparison runs on a clone, so mask updates never reach m_AdjustParam; all three
            // temporaries are disposed before returning.
            ClassAdjustmentParameters sppaBuf = m_AdjustParam.clone();
            // 変更があったかどうかを確認し、パラメータ変更部分確認
            if (RevPalletParam.eProcessMode == EProcessMode.E_PROCESS_MODE_COLOR) {
                // カラー時のフィルタパラメータ詳細変更確認
                retFlg = BusinessLogic.UpdateFiledPresentsColor(RevPalletParam, false, ref sppaBuf);
            } else {
                // モノクロ時のフィルタパラメータ詳細変更確認
                retFlg = BusinessLogic.UpdateFiledPresentsMono(RevPalletParam, false, ref sppaBuf);
            }

            secParam.Dispose();
            RevPalletParam.Dispose();
            sppaBuf.Dispose();

            return retFlg;
        }

        /// <summary>
        /// Puts the tool into custom mode with the untitled name. The palette is updated only when
        /// the mode or the name actually had to change, and it keeps the current section.
        /// </summary>
        void confirmRvToolsUntitled()
        {
            bool changed = false;

            EmFilterMode curFilterMode = this.rvToolController.FilterMode;
            string curSelectName = this.rvToolController.SelectedName;
            if (curFilterMode != EmFilterMode.EFM_CUSTOM) {
                rvToolController.FilterMode = EmFilterMode.EFM_CUSTOM;
                changed = true;
            }
            if (curSelectName != CtmRvToolCtrlController.kCustomNameNoTitle) {
                rvToolController.DisplayNameNoTitle();
                changed = true;
            }

            if (!changed) {
                return;
            }

            EPaletteProcessMode ePaletteProcessMode = m_item.Mono ? EPaletteProcessMode.E_PROCESS_MODE_MONO : EPaletteProcessMode.E_PROCESS_MODE_COLOR;
            m_AdjustPalette1Controller.UpdateRvToolsValue(ePaletteProcessMode, EmFilterMode.EFM_CUSTOM, this.rvToolController.eSppaSection, CtmRvToolCtrlController.kCustomNameNoTitle);
        }

        #region - Picker
        /// <summary>
        /// [RvToolsLeft] handler picker clicked.
        /// </summary>
        /// <param name="mode">Mode.</param>
        /// <param name="state">State.</param>
        public void HandlePickerClicked(E_SELF_ADJ mode, NSCellStateValue state)
        {
            // Turning the picker off clears the picker mode. Turning it on first leaves a locked
            // loupe, because the picker and loupe lock are not kept active together.
            if (state == NSCellStateValue.Off) {  //click off
                pictureBoxController.PickerMode = E_SELF_ADJ.E_SELF_ADJ_MODE_NONE;
            } else {
                //ピッカー状態値を引数にModeに設定
                if (m_GuideCtlParam.bLoupeLockMode == true) { // Picker LoopeLock ChangeMode
                    if (this.eLoupeLockMode == ELoupeLockMode.E_LOUPE_MODE_LOCKED) {
                        eLoupeLockMode = ELoupeLockMode.E_LOUPE_MODE_LOCK_OFF;
                        changeLoupeLockMode();
                        m_GuideCtlParam.bLoupeLockMode = false;
                        m_Guide.GuideParam = m_GuideCtlParam;
                        pictureBoxController.LoupeLockMode = m_GuideCtlParam.bLoupeLockMode;
                        // 拡大なし時のルーペの再取得
                        DisposeLoupeImage(false);

                    }
                }

                //ピッカー状態を「モード」に設定
                pictureBoxController.PickerMode = mode;
            }

            // Passing true also pushes the updated guide parameters to the guide navigation.
            UpdatedPickerMode(true);

            this.Window.MakeKeyAndOrderFront(this);
        }

        /// <summary>
        /// Updateds the picker mode.
        /// </summary>
        /// <param name="bGuideUpdate">If set to <c>true</c> b guide update.</param>
        private void UpdatedPickerMode(bool bGuideUpdate = false)
        {
            // The guide parameters take the picture box's picker mode. An active picker clears the
            // loupe-lock flag and notifies HandleLoupeLockModeChanged with null arguments.
            m_GuideCtlParam.ePickerMode = pictureBoxController.PickerMode;
            if (m_GuideCtlParam.ePickerMode != E_SELF_ADJ.E_SELF_ADJ_MODE_NONE && m_GuideCtlParam.bLoupeLockMode) {
                m_GuideCtlParam.bLoupeLockMode = false;
                HandleLoupeLockModeChanged(this, null);
            }

            // Adjust Palette
            foreach (var panelCtrl in m_AdjustPalette1Controller.PanelControllers) {
                // Both adjust palettes receive the same picker mode, so their picker buttons match
                // the picture box.
                panelCtrl.UpdatedPickerMode(pictureBoxController.PickerMode);
            }
            foreach (var panelCtrl in m_AdjustPalette2Controller.PanelControllers) {
                panelCtrl.UpdatedPickerMode(pictureBoxController.PickerMode);
            }

            // ガイドNavi
            if (bGuideUpdate) {
                m_Guide.setGuideNaviUpdate(m_GuideCtlParam);
            }
        }
        #endregion

        // This is to update the field display even at the time of expansion operation of the picture box.Start 2 2015.01.04
        private void HandleMagnificationChanged(object sender, EventArgs e)
        {

            // The fit-in stepper is switched to show a rate and is given the picture box's current
            // magnification, so the displayed zoom follows zooming done on the picture box itself.
            this.frmToolStripTop.TextStepController(CtmToolStrip.ECommands.TEXTSTEPID_FITIN).DisplayType = CtmTextStepperController.TYPES.RATE;
            this.frmToolStripTop.TextStepController(CtmToolStrip.ECommands.TEXTSTEPID_FITIN).FloatValue = pictureBoxController.Magnification;

        }
        // This is to update the field display even at the time of expansion operation of the picture box.End 2 2015.01.04
    }
}
