/*
 * Keeps the review window's custom adjustment combo box, loupe size menu checks, settings import
 * and export, and guide panel parameters in step with the current image. initComSettingItem must
 * run first: it sets the Untitled and formerSetting labels, fills the combo, and picks the saved
 * selection. The dropdown events then detect a change of name and pass it to chgSetting.
 * chgSetting loads the matching color or BW entry, fits its crop ratio to the file format, applies
 * it to m_AdjustParam and requests a new edited image. addSetting, removeCmbSetting and
 * importSetting edit the same combo list, and initGuideParam prepares m_GuideCtl before
 * setGuideParam refreshes it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using System.Drawing;
using System.Drawing.Imaging;

using LanveNor.Ui.Control;
using LanveNor.Ui.View;
using LanveNor.Common;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Main.MainProcess;

using LanveNor.Ui.Common;
using LanveNor.Ui.Guide;
using LanveNor.Ui.Forms;
using static System.Windows.Forms.VisualStyles.VisualStyleElement.Window;
using static LanveNor.Ui.View.CtmListViewItem;
using System.Windows.Interop;


namespace LanveNor
{
    public partial class ReviewWindow: Form
    {
        /// <summary>
        /// loupe表示切り替え処理
        /// </summary>
        void updateDispLoupeConTextChecked()
        {
            // All three items are cleared first, so at most one stays checked; an eLoupeArea value
            // other than the three sizes leaves none checked.
            mDispLoupeSmallConText.Checked = false;
            mDispLoupeMiddleConText.Checked = false;
            mDispLoupeLargeConText.Checked = false;

            switch (RevWindowPreference.eLoupeArea)
            {
                case ELoupeSize.E_LOUPE_SIZE_SMALL:
                    mDispLoupeSmallConText.Checked = true;
                    break;
                case ELoupeSize.E_LOUPE_SIZE_MID:
                    mDispLoupeMiddleConText.Checked = true;
                    break;
                case ELoupeSize.E_LOUPE_SIZE_LARGE:
                    mDispLoupeLargeConText.Checked = true;
                    break;
            }
            return;
        }

        /// <summary>
        /// 写真の撮影情報を編集する
        /// </summary>
        /// <param name="item">写真データ</param>
        /// <returns>値</returns>
        public string editPhotoInfo(CtmListViewItem item)
        {
            // The window adds no formatting of its own and passes the item to
            // FuncPhotoInfo.GetItemString with the flag set to true.
            return FuncPhotoInfo.GetItemString(item, true);
        }

        /// <summary>
        /// 項目を初期化
        /// </summary>
        void initComSettingItem()
        {
            List<String> list = null;
            String text = null;
            E_CUSTOM_SETTING custom_name= E_CUSTOM_SETTING.E_CUSTOM_SETTING_SELECT;
            string ItemID = null;
            string ItemID_Num = null;

            // These two localized labels are kept in fields that the other combo methods compare
            // against, so this method has to run before them.
            Untitled = BusinessLogic.GetStringInCurrentLanguage("E_STR_COMMON_SETTING_NOTITLE");
            formerSetting = BusinessLogic.GetStringInCurrentLanguage("E_STR_COMMON_SETTING_ORIGINAL");

            // The color/BW choice decides both the name list and the pair of preference keys, so
            // the displayed names and the saved selection always come from the same family.
            if (m_item.Mono == true)
            {
                list = m_mainProcess.customAdjust.getBWNameList();
                ItemID = "Filter/X3F_NameBW";
                ItemID_Num = "Filter/X3F_NameBW_Num";
            }
            else
            {
                list = m_mainProcess.customAdjust.getColorNameList();
                ItemID = "Filter/X3F_Name";
                ItemID_Num = "Filter/X3F_Name_Num";
            }
            // The stored number picks the label: CUSTOM0 gives Untitled, CUSTOM1 gives
            // formerSetting, and any other value uses the preset name stored under ItemID.
            custom_name = (E_CUSTOM_SETTING)PreferenceManager.getSPhotoproXMLFileIntValue(ItemID_Num);
            if (custom_name == E_CUSTOM_SETTING.E_CUSTOM_SETTING_CUSTOM0)
            {
                text = Untitled;
            }
            else if (custom_name == E_CUSTOM_SETTING.E_CUSTOM_SETTING_CUSTOM1)
            {
                text = formerSetting;
            }
            else {
                text = PreferenceManager.getSPhotoproXMLFileStringValue(ItemID);
            }

            // The list is rebuilt with formerSetting always at index 0 and the saved names after
            // it in list order, e.g. names ["A","B"] give [formerSetting, "A", "B"].
            m_MultiCtrlMid.cmbSetting.Items.Clear();
            //前の設定を追加
            m_MultiCtrlMid.cmbSetting.Items.Add( formerSetting);

            foreach (string item in list)
            {
                m_MultiCtrlMid.cmbSetting.Items.Add(item);
            }
            m_MultiCtrlMid.cmbSetting.SelectedText = text;

            EmFilterMode mode = 0;

            // FOVb, TIFF and DNG files read the X3F filter mode; every other file type reads the
            // JT filter mode.
            if (m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVb ||
                m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.TIFF ||
                m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.DNG ||
                m_item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.DNG)
            {
                mode = AdjustPreference.eX3F_FilterMode;
            }
            else {
                mode = AdjustPreference.eJT_FilterMode;
            }

            // The preset combo can be used only in custom filter mode; any other mode disables it.
            if (mode == EmFilterMode.CUSTOM_MODE)
            {
                m_MultiCtrlMid.cmbSetting.Enabled = true;
            }
            else {
                m_MultiCtrlMid.cmbSetting.Enabled = false;
            }
        }

        /// <summary>
        /// カスタムアジャスト設定保存リストの更新をコンビネーションボックスに反映
        /// </summary>
        private void updateComSettingItem()
        {
            //コンボボックスの登録データ（設定名）をすべて削除して作り直す。
            List<String> list = null;
            // Rebuilds the list the same way initComSettingItem does, but it leaves the combo's
            // text alone, so the current selection label survives the refresh.
            if (m_item.Mono == true)
            {
                list = m_mainProcess.customAdjust.getBWNameList();
            }
            else
            {
                list = m_mainProcess.customAdjust.getColorNameList();
            }
            m_MultiCtrlMid.cmbSetting.Items.Clear();
            //前の設定を追加
            m_MultiCtrlMid.cmbSetting.Items.Add(formerSetting);

            foreach (string item in list)
            {
                m_MultiCtrlMid.cmbSetting.Items.Add(item);
            }
            // The adjust mode panel is given the control again so it can pick up the rebuilt list;
            // this is skipped while the panel does not exist.
            if (pnlAdjustMode != null) { pnlAdjustMode.setControl(m_MultiCtrlMid); }
        }


        void cmbSetting_DropDown(Object sender, EventArgs e)
        {
            // The text is saved when the list opens, so that DropDownClosed can tell whether the
            // user actually picked a different name.
            prevCmbText = m_MultiCtrlMid.cmbSetting.SelectedText;
        }

        /// <summary>
        /// コンボボックスドロップダウンクローズ
        /// </summary>
        /// <param name="sender">送り元オブジェクト</param>
        /// <param name="e">EventArgs</param>
        void cmbSetting_DropDownClosed(Object sender, EventArgs e)
        {
            string selText = m_MultiCtrlMid.cmbSetting.SelectedText;
            // An empty selection is shown and handled as Untitled, so later comparisons never see
            // an empty name.
            if (selText == "")
            {
                selText = Untitled;
                m_MultiCtrlMid.cmbSetting.SelectedText = Untitled;
            }
            if (pnlAdjustMode != null) { pnlAdjustMode.CmbText = selText; }

            // chgSetting runs only when the name changed; reopening the list and closing it on the
            // same name applies nothing.
            if (prevCmbText != selText)
            {
                chgSetting(selText);
            }
        }

        /// <summary>
        /// コンボボックスで選択した設定名で設定ファイルを更新する
        /// </summary>
        /// <param name="selText">コンボボックスの設定名。</param>
        public void chgSetting(string selText)
        {
            MainProcess mainProc = MainProcess.getInstance();

            // The combo text is set here too, because callers other than the dropdown handler can
            // call chgSetting with a name.
            m_MultiCtrlMid.cmbSetting.SelectedText = selText;

            String ItemID = null;
            if (m_item.Mono == false)
            {
                ItemID = "Filter/X3F_Name";
            }
            else
            {
                ItemID = "Filter/X3F_NameBW";
            }
            // formerSetting is not a saved preset, so it is never written as the preset name;
            // choosing it leaves the previously stored name in place.
            if (selText != formerSetting)
            {
                PreferenceManager.setSPhotoproXMLFileValue(ItemID, selText, false);
            }

            if (m_item.Mono == false)
            {
                CustomAdjustColorEntry entry = null;

                // formerSetting builds a fresh entry from the image defaults and
                // AdjustParam_forCaptReset, while a saved name uses the entry object held in
                // colorList.
                if (selText == formerSetting) //前の設定
                {
                    entry = new CustomAdjustColorEntry();
                    BusinessLogic.setCustomAdjustColorEntryDefault(imageFileInfo, AdjustParam_forCaptReset, entry);//RawTherapeeによるカスタム設定内容を反映した際、全てのサムネイルがBW表示になるように修正 Modify
                }
                else if (mainProc.customAdjust.colorList.ContainsKey(selText))//保存された設定
                {
                    entry = mainProc.customAdjust.colorList[selText];
                }

                //アスペクト比を上書き
                int __aspectRatioEnum = entry.AspectRatioEnum; //切出し比率を退避しておく
                // The crop ratio is rewritten on the entry only for this application, and it is
                // restored after ChangeAdjustParamColor, so a saved preset in colorList keeps its
                // own ratio.
                if ((imageFileInfo.FileType == EmFileType.DNG) || (imageFileInfo.FileType == EmFileType.DNG))
                {
                    // DefaultCropSize is read from the IFD list and is null when the tag is
                    // missing; in that case only a log line is written and the preset ratio stays
                    // as it is.
                    IfdEntry dc_crop = imageFileInfo.IfdInfo.list.ContainsKey((uint)EmTagID.DefaultCropSize) ?
                                        imageFileInfo.IfdInfo.list[(uint)EmTagID.DefaultCropSize] : null;

                    if (dc_crop != null)
                    {
                        Const.AspectData aspectData = Const.ASPECT_STRING_DATAS.Find(data => (int)data.Aspect == entry.AspectRatioEnum);
                        // For DNGSIGMA the preset's ratio is ignored: a nonzero third
                        // DefaultCropSize element selects DORTANEX_SRGB, zero selects FULL.
                        if (imageFileInfo.FileType == EmFileType.DNG)
                        {
                            //DORTANEX DNGデータの現像に利用
                            entry.AspectRatioEnum = (byte)dc_crop.Value[2] > 0 ?
                                (int)E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_DC_3_2 :
                                (int)E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_ORIGINAL;
                        }
                        else if (imageFileInfo.FileType == EmFileType.DNG)
                        {
                            if ((byte)dc_crop.Value[2] > 0 && aspectData.isDcCrop == false)
                            {
                                entry.AspectRatioEnum = (int)E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_UNKNOWN;
                            }
                            ushort[] exifMainCompression = new ushort[4];
                            imageFileInfo.getTagValue(EmTagID.TAG_COMPRESSION, ref exifMainCompression);

                            //Adobe製、非DCRAW製のDNGの特別ルール
                            //切出し設定が『通常サイズ(DC)』の場合はフレームサイズを"3:2"にする
                            if (exifMainCompression[0] == (int)MainCompression.eEpsgCompress &&
                                aspectData.isDcCrop == true)
                            {
                                entry.AspectRatioEnum = (int)E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_3_2;
                            }
                        }
                    }
                    else
                    {
                        LanveNorUtility.Log($"could not get DC crop even though it is DNG.", false);
                    }
                }
                else if (imageFileInfo.DataFormat == (uint)FileProcDirection.FPD_ARW ||
                    imageFileInfo.DataFormat == (uint)FileProcDirection.FPD_ARW2)
                {
                    // ARW mapping for color: 21_9 becomes 3_2, 7_6 becomes UNKNOWN, and every
                    // other ratio passes through unchanged.
                    switch (entry.AspectRatioEnum)
                    {
                        //2.35はフレームサイズ3:2、2.39はカスタムとする
                        case (int)E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_21_9:
                            entry.AspectRatioEnum = (int)E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_3_2;
                            break;
                        case (int)E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_7_6:
                            entry.AspectRatioEnum = (int)E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_UNKNOWN;
                            break;
                        default:
                            break;
                    }
                }
                else if (imageFileInfo.DataFormat == (uint)FileProcDirection.FPD_NEF ||
                    imageFileInfo.DataFormat == (uint)FileProcDirection.FPD_NEF2)
                {
                    // NEF keeps only the seven listed ratios; any other value, such as 3_2 or
                    // 21_9, becomes UNKNOWN.
                    switch (entry.AspectRatioEnum)
                    {
                        case (int)E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_DC_4_3:
                        case (int)E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_DC_3_2:
                        case (int)E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_UNKNOWN:
                        case (int)E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_1_1:
                        case (int)E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_4_3:
                        case (int)E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_16_9:
                        case (int)E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_4_5:
                            break;
                        default:
                            entry.AspectRatioEnum = (int)E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_UNKNOWN;
                            break;
                    }
                }
                else
                {
                    // For other formats the eight listed ratios, including UNKNOWN and the two DC
                    // ratios, all become 3_2; values not listed, such as ORIGINAL or 4_5, are
                    // kept.
                    switch (entry.AspectRatioEnum)
                    {
                        case (int)E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_DC_4_3:
                        case (int)E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_DC_3_2:
                        case (int)E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_UNKNOWN:
                        case (int)E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_1_1:
                        case (int)E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_4_3:
                        case (int)E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_16_9:
                        case (int)E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_21_9:
                        case (int)E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_7_6:
                            entry.AspectRatioEnum = (int)E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_3_2;
                            break;
                        default:
                            break;
                    }
                }

                //赤マゼンタにじみ軽減処理 キャプチャRESET対応 Append Start
                if ((m_Capability != null) && (m_Capability.usTrimmingMode > 0))
                {
                    // The crop box is computed from the already rewritten ratio, so this block has
                    // to come after the format mapping above and before ChangeAdjustParamColor
                    // reads m_AdjustParam.
                    ushort usTrimmingLeft = 0;
                    ushort usTrimmingTop = 0;
                    ushort usTrimmingRight = 0;
                    ushort usTrimmingBottom = 0;

                    ushort[] exifMainCompression = new ushort[4];
                    imageFileInfo.getTagValue(EmTagID.TAG_COMPRESSION, ref exifMainCompression);
                    // The first compression tag value picks the crop source: CFA uses the Bayer
                    // table, EPSG uses the table for this file type, and anything else computes
                    // the box from rows and columns and then corrects it with checkDngVer.
                    if (exifMainCompression[0] == (int)(MainCompression.eCFACompress))
                    {
                        LanveNorUtility.getCropPosFromAspectRateTable(Const.BAYER_BF_IMAGE_NOMAL_DATAS, (int)imageFileInfo.FileHeader.imageRows, (int)imageFileInfo.FileHeader.imageColumns, (E_ASPECT_RATIO_SETTING)entry.AspectRatioEnum
                            , ref usTrimmingLeft, ref usTrimmingTop, ref usTrimmingRight, ref usTrimmingBottom);
                    }
                    else if (exifMainCompression[0] == (int)(MainCompression.eEpsgCompress))
                    {
                        LanveNorUtility.getCropPosFromAspectRateTable(FileIOUtility.getCropZoomNomalSizeDataTables(imageFileInfo.FileType), (int)imageFileInfo.FileHeader.imageRows, (int)imageFileInfo.FileHeader.imageColumns, (E_ASPECT_RATIO_SETTING)entry.AspectRatioEnum
                            , ref usTrimmingLeft, ref usTrimmingTop, ref usTrimmingRight, ref usTrimmingBottom);
                    }
                    else
                    {
                        LanveNorUtility.getCropPosFromAspectRate((int)imageFileInfo.FileHeader.imageRows, (int)imageFileInfo.FileHeader.imageColumns, (E_ASPECT_RATIO_SETTING)entry.AspectRatioEnum
                            , ref usTrimmingLeft, ref usTrimmingTop, ref usTrimmingRight, ref usTrimmingBottom);
                        //DNGバージョンによって切り出し位置を補正
                        //※原因個所が処理本体に近いため、関数内でログ出力を行っている.
                        FileIOUtility.checkDngVer(imageFileInfo, (E_ASPECT_RATIO_SETTING)entry.AspectRatioEnum, (int)imageFileInfo.FileHeader.imageRows, (int)imageFileInfo.FileHeader.imageColumns
                            , ref usTrimmingLeft, ref usTrimmingTop, ref usTrimmingRight, ref usTrimmingBottom);
                    }
                    //設定ファイルから取得したカスタム設定値が合致しない場合
                    if ((m_AdjustParam.usTrimmingLeft != usTrimmingLeft) ||
                        (m_AdjustParam.usTrimmingTop != usTrimmingTop) ||
                        (m_AdjustParam.usTrimmingRight != usTrimmingRight) ||
                        (m_AdjustParam.usTrimmingBottom != usTrimmingBottom))
                    {
                        //回転オン時に使用するため、正しいアスペクトサイズを保持
                        m_ImageBaseSizeOffRotateOnAspect = new System.Drawing.Size(usTrimmingRight - usTrimmingLeft, usTrimmingBottom - usTrimmingTop);

                        // Fields are written only when at least one side differs; a box of Left 0,
                        // Top 0, Right 6000, Bottom 4000 stores a base size of 6000x4000 for
                        // rotation.
                        m_AdjustParam.usTrimmingLeft = usTrimmingLeft;
                        m_AdjustParam.usTrimmingTop = usTrimmingTop;
                        m_AdjustParam.usTrimmingRight = usTrimmingRight;
                        m_AdjustParam.usTrimmingBottom = usTrimmingBottom;
                    }
                }
                //赤マゼンタにじみ軽減処理 キャプチャRESET対応 Append End

                BusinessLogic.ChangeAdjustParamColor(m_AdjustParam, entry, Capability);
                // Restoring the saved ratio keeps the preset stored in colorList unchanged; for
                // formerSetting the entry is a temporary object and is dropped anyway.
                entry.AspectRatioEnum = __aspectRatioEnum; //FIX退避した切出し比率を戻しておく
            }
            else
            {
                // The BW branch follows the color steps but uses bwList,
                // setCustomAdjustBWEntryDefault and ChangeAdjustParamBw.
                CustomAdjustBWEntry entry = null;

                if (selText == formerSetting) //前の設定
                {
                    entry = new CustomAdjustBWEntry();
                    BusinessLogic.setCustomAdjustBWEntryDefault(imageFileInfo, AdjustParam_forCaptReset, entry );//RawTherapeeによるカスタム設定内容を反映した際、全てのサムネイルがBW表示になるように修正 Modify
                }
                else if (mainProc.customAdjust.bwList.ContainsKey(selText)) //保存された設定
                {
                    entry = mainProc.customAdjust.bwList[selText];
                }

                //08_カスタムアジャスト(切り出し比率)：アスペクト比非表示のまま選択するとスライダーが表示されない 裏処理 Append Start
                //アスペクト比を上書き
                int __aspectRatioEnum = entry.AspectRatioEnum; //切出し比率を退避しておく
                // DNG files take their ratio from the third DefaultCropSize element in the same
                // way as the color branch.
                if ((imageFileInfo.FileType == EmFileType.DNG) || (imageFileInfo.FileType == EmFileType.DNG))
                {
                    IfdEntry dc_crop = imageFileInfo.IfdInfo.list.ContainsKey((uint)EmTagID.DefaultCropSize) ?
                                        imageFileInfo.IfdInfo.list[(uint)EmTagID.DefaultCropSize] : null;

                    if (dc_crop != null)
                    {
                        Const.AspectData aspectData = Const.ASPECT_STRING_DATAS.Find(data => (int)data.Aspect == entry.AspectRatioEnum);
                        if (imageFileInfo.FileType == EmFileType.DNG)
                        {
                            //DORTANEX DNGデータの現像に利用
                            entry.AspectRatioEnum = (byte)dc_crop.Value[2] > 0 ?
                                (int)E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_DC_3_2 :
                                (int)E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_ORIGINAL;
                        }
                        else if (imageFileInfo.FileType == EmFileType.DNG)
                        {
                            if ((byte)dc_crop.Value[2] > 0 && aspectData.isDcCrop == false)
                            {
                                entry.AspectRatioEnum = (int)E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_UNKNOWN;
                            }
                            ushort[] exifMainCompression = new ushort[4];
                            imageFileInfo.getTagValue(EmTagID.TAG_COMPRESSION, ref exifMainCompression);

                            //Adobe製、非DCRAW製のDNGの特別ルール
                            //切出し設定が『通常サイズ(DC)』の場合はフレームサイズを"3:2"にする
                            if (exifMainCompression[0] == (int)MainCompression.eEpsgCompress &&
                                aspectData.isDcCrop == true)
                            {
                                entry.AspectRatioEnum = (int)E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_3_2;
                            }
                        }
                    }
                    else
                    {
                        LanveNorUtility.Log($"could not get DC crop even though it is DNG.", false);
                    }
                }
                else if (imageFileInfo.DataFormat == (uint)FileProcDirection.FPD_ARW ||
                    imageFileInfo.DataFormat == (uint)FileProcDirection.FPD_ARW2)
                {
                    // For ARW in BW, both 21_9 and 7_6 become 3_2; all other ratios are left
                    // unchanged.
                    switch (entry.AspectRatioEnum)
                    {
                        //2.35および2.39はフレームサイズ3:2とする
                        case (int)E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_21_9:
                        case (int)E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_7_6:
                            entry.AspectRatioEnum = (int)E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_3_2;
                            break;
                        default:
                            break;
                    }
                }
                else if (imageFileInfo.DataFormat == (uint)FileProcDirection.FPD_NEF ||
                    imageFileInfo.DataFormat == (uint)FileProcDirection.FPD_NEF2)
                {
                    // NEF keeps the same seven ratios as the color branch and sets every other
                    // ratio to UNKNOWN.
                    switch (entry.AspectRatioEnum)
                    {
                        case (int)E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_DC_4_3:
                        case (int)E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_DC_3_2:
                        case (int)E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_UNKNOWN:
                        case (int)E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_1_1:
                        case (int)E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_4_3:
                        case (int)E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_16_9:
                        case (int)E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_4_5:
                            break;
                        default:
                            entry.AspectRatioEnum = (int)E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_UNKNOWN;
                            break;
                    }
                }
                else
                {
                    // Other formats turn the same eight ratios into 3_2 as in the color branch and
                    // keep the rest.
                    switch (entry.AspectRatioEnum)
                    {
                        case (int)E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_DC_4_3:
                        case (int)E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_DC_3_2:
                        case (int)E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_UNKNOWN:
                        case (int)E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_1_1:
                        case (int)E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_4_3:
                        case (int)E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_16_9:
                        case (int)E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_21_9:
                        case (int)E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_7_6:
                            entry.AspectRatioEnum = (int)E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_3_2;
                            break;
                        default:
                            break;
                    }
                }

                //赤マゼンタにじみ軽減処理 キャプチャRESET対応 Append Start
                if ((m_Capability != null) && (m_Capability.usTrimmingMode > 0))
                {
                    // The crop box is recomputed from the rewritten BW ratio with the same
                    // compression-based choice of table used for color.
                    ushort usTrimmingLeft = 0;
                    ushort usTrimmingTop = 0;
                    ushort usTrimmingRight = 0;
                    ushort usTrimmingBottom = 0;

                    ushort[] exifMainCompression = new ushort[4];
                    imageFileInfo.getTagValue(EmTagID.TAG_COMPRESSION, ref exifMainCompression);
                    if (exifMainCompression[0] == (int)(MainCompression.eCFACompress))
                    {
                        LanveNorUtility.getCropPosFromAspectRateTable(Const.BAYER_BF_IMAGE_NOMAL_DATAS, (int)imageFileInfo.FileHeader.imageRows, (int)imageFileInfo.FileHeader.imageColumns, (E_ASPECT_RATIO_SETTING)entry.AspectRatioEnum
                            , ref usTrimmingLeft, ref usTrimmingTop, ref usTrimmingRight, ref usTrimmingBottom);
                    }
                    else if (exifMainCompression[0] == (int)(MainCompression.eEpsgCompress))
                    {
                        LanveNorUtility.getCropPosFromAspectRateTable(FileIOUtility.getCropZoomNomalSizeDataTables(imageFileInfo.FileType), (int)imageFileInfo.FileHeader.imageRows, (int)imageFileInfo.FileHeader.imageColumns, (E_ASPECT_RATIO_SETTING)entry.AspectRatioEnum
                            , ref usTrimmingLeft, ref usTrimmingTop, ref usTrimmingRight, ref usTrimmingBottom);
                    }
                    else
                    {
                        LanveNorUtility.getCropPosFromAspectRate((int)imageFileInfo.FileHeader.imageRows, (int)imageFileInfo.FileHeader.imageColumns, (E_ASPECT_RATIO_SETTING)entry.AspectRatioEnum
                            , ref usTrimmingLeft, ref usTrimmingTop, ref usTrimmingRight, ref usTrimmingBottom);
                        //DNGバージョンによって切り出し位置を補正
                        //※原因個所が処理本体に近いため、関数内でログ出力を行っている.
                        FileIOUtility.checkDngVer(imageFileInfo, (E_ASPECT_RATIO_SETTING)entry.AspectRatioEnum, (int)imageFileInfo.FileHeader.imageRows, (int)imageFileInfo.FileHeader.imageColumns
                            , ref usTrimmingLeft, ref usTrimmingTop, ref usTrimmingRight, ref usTrimmingBottom);
                    }
                    //設定ファイルから取得したカスタム設定値が合致しない場合
                    if ((m_AdjustParam.usTrimmingLeft != usTrimmingLeft) ||
                        (m_AdjustParam.usTrimmingTop != usTrimmingTop) ||
                        (m_AdjustParam.usTrimmingRight != usTrimmingRight) ||
                        (m_AdjustParam.usTrimmingBottom != usTrimmingBottom))
                    {
                        //回転オン時に使用するため、正しいアスペクトサイズを保持
                        m_ImageBaseSizeOffRotateOnAspect = new System.Drawing.Size(usTrimmingRight - usTrimmingLeft, usTrimmingBottom - usTrimmingTop);

                        m_AdjustParam.usTrimmingLeft = usTrimmingLeft;
                        m_AdjustParam.usTrimmingTop = usTrimmingTop;
                        m_AdjustParam.usTrimmingRight = usTrimmingRight;
                        m_AdjustParam.usTrimmingBottom = usTrimmingBottom;
                    }
                }
                //赤マゼンタにじみ軽減処理 キャプチャRESET対応 Append End

                BusinessLogic.ChangeAdjustParamBw(m_AdjustParam, entry, Capability);
                // The saved ratio goes back onto the entry, so the preset held in bwList keeps its
                // stored ratio.
                entry.AspectRatioEnum = __aspectRatioEnum; //FIX退避した切出し比率を戻しておく
            }
            // m_AdjustParam now holds the chosen preset, and a new edited image is requested with
            // the palette event so the view follows the change.
            getEditImageRequest( E_RPEventID.E_RP_EVENT_PALETTE, false );
        }

        /// <summary>
        /// 設定を追加する
        /// </summary>
        /// <param name="addName">追加する名称</param>
        public void addSetting(string addName)
        {
            // i is declared outside the loop so its final value shows whether a match was found.
            int i = 0;

            for (i = 0; i < m_MultiCtrlMid.cmbSetting.Items.Count; i++)
            {
                if (m_MultiCtrlMid.cmbSetting.Items[i].ToString() == addName)
                {
                    m_MultiCtrlMid.cmbSetting.SelectedIndex = i;
                    break;
                }
            }

            // When no item matched, i ends equal to Count; e.g. items [formerSetting, "A"] and the
            // name "B" leave i at 2, so "B" is appended, while "A" stops at i 1 and selects it.
            if (i == m_MultiCtrlMid.cmbSetting.Items.Count)
            {
                m_MultiCtrlMid.cmbSetting.Items.Add(addName);
            }
            m_MultiCtrlMid.cmbSetting.SelectedText = addName;
        }

        /// <summary>
        /// 選択した設定を削除する
        /// </summary>
        /// <param name="deleteName">削除する名称</param>
        public void removeCmbSetting(string deleteName)
        {
            // The shown text is saved before removal so the code can check afterwards whether the
            // deleted name was the current one.
            string saveText = m_MultiCtrlMid.cmbSetting.SelectedText;

            // Only the first item with a matching name is removed.
            for (int i = 0; i < m_MultiCtrlMid.cmbSetting.Items.Count; i++)
            {
                if (m_MultiCtrlMid.cmbSetting.Items[i].ToString() == deleteName)
                {
                    m_MultiCtrlMid.cmbSetting.Items.RemoveAt(i);
                    break;
                }
            }

            // When the deleted preset was the one shown, both the panel and the combo fall back to
            // Untitled; otherwise the selection is left alone.
            if ( saveText == deleteName )
            {
                if (pnlAdjustMode != null) { pnlAdjustMode.CmbText = Untitled; }
                m_MultiCtrlMid.cmbSetting.SelectedText = Untitled;
            }
        }

        /// <summary>
        /// デフォルトプロパティで設定する
        /// </summary>
        /// <param name="imageFileInfo">画像情報</param>
        /// <param name="contDesc">コントラスト速度</param>
        /// <param name="sharpDesc">シャープさ速度</param>
        /// <param name="satuDesc">彩度速度</param>
        void setCustomDefaultProperty(ImageFileInfo imageFileInfo, ref float contDesc, ref float sharpDesc, ref float satuDesc)
        {
            // strVal is reused for all three tags; a tag that does not return OK leaves the
            // caller's value unchanged.
            string strVal = null;
            // コントラスト
            if (imageFileInfo.IfdInfo.getTagValue(EmTagID.TAG_MAKE_CONTRAST, ref strVal) == EmReturn.OK)
            {
                // The value is reset before parsing so the parsed maker-note text replaces
                // whatever the caller passed in.
                contDesc = 0;//初期化
                LanveNorUtility.floatParse(strVal, out contDesc);
            }
            // シャープ
            if (imageFileInfo.IfdInfo.getTagValue(EmTagID.TAG_MAKE_SHARPNESS, ref strVal) == EmReturn.OK)
            {
                sharpDesc = 0;//初期化
                LanveNorUtility.floatParse(strVal, out sharpDesc);
            }
            // 彩度
            if (imageFileInfo.IfdInfo.getTagValue(EmTagID.TAG_MAKE_SATURATION, ref strVal) == EmReturn.OK)
            {
                satuDesc = 0;//初期化
                LanveNorUtility.floatParse(strVal, out satuDesc);
            }
        }

        /// <summary>
        /// デフォルトexifで設定する
        /// </summary>
        /// <param name="imageFileInfo">画像情報</param>
        /// <param name="contDesc">コントラスト速度</param>
        /// <param name="sharpDesc">シャープさ速度</param>
        /// <param name="satuDesc">彩度速度</param>
        void setCustomDefaultExif(ImageFileInfo imageFileInfo, ref float contDesc, ref float sharpDesc, ref float satuDesc)
        {
            // Each tag is read as a numerator/denominator pair into the reused array, e.g. {3, 2}
            // gives 1.5; the float cast makes {1, 2} give 0.5 rather than integer 0.
            int[] sign = new int[2];
            // コントラスト
            if (imageFileInfo.IfdInfo.getTagValue(EmTagID.TAG_CONTRAST, ref sign) == EmReturn.OK)
            {
                contDesc = (float)sign[0] / sign[1];
            }
            // シャープ
            if (imageFileInfo.IfdInfo.getTagValue(EmTagID.TAG_SHARPNESS, ref sign) == EmReturn.OK)
            {
                sharpDesc = (float)sign[0] / sign[1];
            }
            // 彩度
            if (imageFileInfo.IfdInfo.getTagValue(EmTagID.TAG_SATURATION, ref sign) == EmReturn.OK)
            {
                satuDesc = (float)sign[0] / sign[1];
            }
        }

        /// <summary>
        /// Shows Untitled in both the panel and the combo and forces custom filter mode; the panel
        /// is enabled and refreshed only when the mode actually had to change.
        /// </summary>
        void cmbSettingSetCmbTextUntitleOnly()
        {
            if (pnlAdjustMode != null) { pnlAdjustMode.CmbText = Untitled; }
            m_MultiCtrlMid.cmbSetting.SelectedText = Untitled;
            if (m_MultiCtrlMid.FilterMode != EmFilterMode.CUSTOM_MODE)
            {
                m_MultiCtrlMid.FilterMode = EmFilterMode.CUSTOM_MODE;
                if (pnlAdjustMode != null)
                {
                    pnlAdjustMode.Enable = true;
                    pnlAdjustMode.setControl(m_MultiCtrlMid);
                }
            }
        }


        void importSetting()
        {
            // A cancelled dialog returns null and nothing is imported.
            string importPath = selectImportFile();
            if (importPath == null)
            {
                return;
            }

            MainProcess mainProc = MainProcess.getInstance();

            //xmlからimport
            CustomAdjust temp = new CustomAdjust();
            // The file is read into a separate CustomAdjust, whose color and BW entries are then
            // passed to addColorSetting and addBwSetting with the live customAdjust before the
            // combo is rebuilt.
            mainProc.import(importPath, ref temp);

            CustomAdjust custom = mainProc.customAdjust;
            BusinessLogic.addColorSetting(custom, temp);
            BusinessLogic.addBwSetting(custom, temp);

            //コンボボックスの登録データ（設定名）をすべて削除して作り直す。
            updateComSettingItem();
        }

        string selectImportFile()
        {
            // Any of these lookups can return null; string concatenation treats null as empty, so
            // the filter still contains its patterns.
            string dialogText = getImportText("E_STR_REVIEW_IMPORT_TITLE");
            string filterAll = getImportText("E_STR_REVIEW_IMPORT_ALL");
            string filterXml = getImportText("E_STR_REVIEW_IMPORT_XML");
            string ret = null;

            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.FileName = "";
                ofd.InitialDirectory = GetDefaultForlderImportExport();
                // The filter is label|pattern pairs, XML first and all files second; FilterIndex
                // is 1-based, so 1 selects the XML entry.
                ofd.Filter = filterXml + "(*.xml)|*.xml|" + filterAll + "(*.*)|*.*";
                ofd.FilterIndex = 1;
                ofd.Title = dialogText;
                // RestoreDirectory puts the process's current directory back after the dialog
                // closes.
                ofd.RestoreDirectory = true;

                // ret stays null unless the user confirms, and callers read null as cancel.
                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    ret = ofd.FileName;
                }
            }

            return ret;
        }

        /// <summary>
        /// Builds the Documents path under the user profile folder from Environment.UserName; both
        /// the import and export dialogs open there.
        /// </summary>
        private string GetDefaultForlderImportExport()
        {
            //ユーザー名を取得する
            string UserName = Environment.UserName;
            //「マイドキュメント」フォルダを取得する
            return "C:\\Users\\" + UserName + "\\Documents\\";
        }

        string getImportText(string stringId)
        {
            // Two-step lookup: the string id maps to a text key, and that key maps to the stored
            // text; the result is null when no data exists for the key.
            string key = StringTextUtility.GetStringText(stringId);
            StringTxtData data = PreferenceManager.getStringTxtData(key);
            if (data != null)
            {
                return data.Text;
            }

            return null;
        }

        void exportSetting()
        {
            MainProcess mainProc = MainProcess.getInstance();

            // A cancelled save dialog returns null and nothing is exported.
            string exportPath = selectExportFile();
            if (exportPath == null)
            {
                return;
            }

            //xmlにexport
            mainProc.export(exportPath);
        }

        string selectExportFile()
        {
            // Only the title uses an export id; the two filter labels reuse the import ids.
            string dialogText = getExportText("E_STR_REVIEW_EMPORT_TITLE");
            string filterAll = getExportText("E_STR_REVIEW_IMPORT_ALL");
            string filterXml = getExportText("E_STR_REVIEW_IMPORT_XML");
            string ret = null;

            // The dialog is set up the same way as the import dialog, and the chosen name is
            // returned only on OK.
            using (SaveFileDialog sfd = new SaveFileDialog())
            {
                sfd.FileName = "";
                sfd.InitialDirectory = GetDefaultForlderImportExport();
                sfd.Filter = filterXml + "(*.xml)|*.xml|" + filterAll + "(*.*)|*.*";
                sfd.FilterIndex = 1;
                sfd.Title = dialogText;
                sfd.RestoreDirectory = true;

                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    ret = sfd.FileName;
                }
            }

            return ret;
        }

        /// <summary>
        /// Same two-step lookup as getImportText, returning null when no text exists.
        /// </summary>
        string getExportText(string stringId)
        {
            string key = StringTextUtility.GetStringText(stringId);
            StringTxtData data = PreferenceManager.getStringTxtData(key);
            if (data != null)
            {
                return data.Text;
            }

            return null;
        }

        /// <summary>
        /// Resets the guide control for the current image: guide items from preferences, loupe off
        /// and unlocked, the color flag, adjust parameters, rebuilt navigation images, and
        /// per-window cache paths.
        /// </summary>
        void initGuideParam(bool isActive)
        {
            // ガイド表示項目の情報を設定ファイルから取得する
            m_GuideCtl.openGuideInfoFromPreference();

            // ルーペ表示フラグOFF
            m_GuideCtl.bLoupeMode = false;

            // ルーペフロート状態をフロート状態で初期化する。
            m_GuideCtl.eLoupeLockStatus = E_LOUPELOCK_STATUS.E_LOUPELOCK_NORMAL;
            // The backup lock status is reset together with the current one, so no earlier lock
            // state can be restored later.
            m_GuideCtl.eLoupeLockStatusBackUp = E_LOUPELOCK_STATUS.E_LOUPELOCK_NORMAL;

            // カラー・モノクロ判定
            m_GuideCtl.bColorPrev = true;
            // The preview is mono only when the item is mono and the file is DNG or an FOVb of
            // version 30 or later; a mono image of any other type keeps the color preview.
            m_GuideCtl.bColorPrev = (((imageFileInfo.FileType == EmFileType.FOVb && (uint)E_X3F_VERSION.E_X3F_VERSION30 <= imageFileInfo.version) ||
                                        imageFileInfo.FileType == EmFileType.DNG || imageFileInfo.FileType == EmFileType.DNG) &&
                                        (m_item.Mono == true)) ? false : true;

            // 調整データを更新
            m_GuideCtl.clsAdjustParam = m_AdjustParam;

            // imageInfo
            m_GuideCtl.FileInfo = imageFileInfo;

            //画像群を再生成
            m_GuideCtl.imageNaviColor = null;
            // Both navigation images are dropped before initNaviImage so it builds them again from
            // the current file.
            m_GuideCtl.imageNaviMono = null;

            m_GuideCtl.initNaviImage(imageFileInfo);

            // After sizing, cache file names are built from LocalApplicationData, the app folder
            // and tmp folder constants, and reviewWindowNo, so each review window has its own
            // warning and normal cache files.
            m_GuideCtl.setSizeBaseImage(rectGuideNaviCrop, pictBox.ImageSize);

            // tmpフォルダパスを取得
            // AppData取得
            string appData = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);
            // AppData\Local配下のs_photoproフォルダパスを取得
            string sphotoproPath = appData + System.IO.Path.Combine(Const.DORTANEX_DIRECTORY, LanveNorUtility.ExeProcessname.sExeProcessName);
            // s_photoprof配下のtmpフォルダ
            string tmpFolderPath = sphotoproPath + Const.TMP_DIRECTORY;

            // 警告・キャッシュファイルパス
            m_GuideCtl.strWarningCachePath = tmpFolderPath + Const.TMP_CACHE_WRN + reviewWindowNo + Const.TMP_CACHE_EXT;
            // 通常・キャッシュファイルパス
            m_GuideCtl.strNormalgCachePath = tmpFolderPath + Const.TMP_CACHE_BIN + reviewWindowNo + Const.TMP_CACHE_EXT;

            /* 警告情報を設定ファイルから取得 */
            m_GuideCtl.setGuideHistInfoUpdate();
        }

        void setGuideParam()
        {
            // The guide is refreshed only once the window status is REQUESTPROCESS_END; in any
            // other state the call does nothing.
            if (this.m_eRevWindowSts == E_RevWindowStatus.E_REVWINDOW_REQUESTPROCESS_END)
            {
                // 表示対象画像"m_ImageBase"から作成する。
                m_GuideCtl.orgImage = m_ImageBase; //ガイドの表示を更新

                // imageInfo
                m_GuideCtl.FileInfo = imageFileInfo;

                // The guide's base size is recomputed from rectGuideNaviCrop and the current
                // picture box size after the new image is set.
                m_GuideCtl.setSizeBaseImage(rectGuideNaviCrop, pictBox.ImageSize);
            }
        }
    }
}
