/*
 * Handles the review window's adjustment events: filter-mode switches, picking a named custom
 * adjustment, saving, palette edits and the progress-bar reset. Edits go to m_AdjustParam while
 * the window status is WAIT_RESULT and to m_AdjustParamBackup otherwise.
 * getCustomFilterModeAdjustParam fills a working parameter set from a custom entry, a stored
 * backup or the main process, then recomputes trimming for the chosen aspect. Mode switches and
 * palette edits are deferred through NSTimer callbacks. After a mode or expansion-mode change, the
 * undo/redo buffer of slot ManageNumber - 1 is cleared and a clone of the current parameters
 * becomes that slot's old parameters.
 */
using System.Net.Mime;

using CoreGraphics;
using UIKit;
using Foundation;
using ObjCRuntime;
using Photos;

using LanveNor.Ui.Control;
using LanveNor.Ui.Common;
using LanveNor.Ui.Utilities;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.DownloadManager;
using LanveNor.Main.MainProcess;
using LanveNor.Manager.FileIOManager;
using LanveNor.Common;
using LanveNor.Ui.AdustPalette;
using LanveNor.Ui.View;

using SkiaSharp;
using LanveNor.Ui.Guide;


namespace LanveNor.Ui.Forms;

public partial class ReviewWindow : ContentPage, LanveNor.Ui.Control.IToolbarItemValidation, IWindowDelegate
{
/// <summary>
/// Each call drops any pending timer and starts a new 0.1 s repeating one, so a burst of changes is
/// applied once. The callback polls until the window is in WAIT_RESULT, no image-edit end callback
/// is running, and the render bar is absent or at zero progress.
/// </summary>
public void HandleFilterModeChanged(object sender, EventArgs e)
    {
        if(m_ModeChangeTimer!=null){
            m_ModeChangeTimer.Invalidate();
            m_ModeChangeTimer = null;
        }
        // FilterMode is read from the sender when the timer fires, not when the event was raised,
        // so the control's current mode at that moment is the one applied.
        m_ModeChangeTimer = NSTimer.CreateRepeatingScheduledTimer(0.1,(a)=>{

            if (m_eRevWindowSts != E_RevWindowStatus.WAIT_RESULT || isRinningImageEditEndCallback
                || (progRender != null && 0 < progRender.Progress))
                 return;

            // The timer is stopped only after the guard passes; each early return leaves it
            // repeating for another try 0.1 s later.
            m_ModeChangeTimer.Invalidate();
            
            // The undo/redo buffer is cleared before the switch, so undo cannot step back across
            // the mode change.
            m_MP.clearUndoRedoBuffer(ManageNumber - 1);
            //色モード(YCC/Gray)を保持
            EColorMode prevColorMode = AdjustParam.eColorMode;
            EmFilterMode eNewMode = (sender as CtmRvToolCtrl).FilterMode;
            String selectName = rvToolController.SelectedName;
            // An empty selection leaves m_PrevCustomName as it was, so it keeps the last non-empty
            // custom name.
            if(selectName != ""){
                m_PrevCustomName = selectName;
            }
            ChangeAdjustMode(eNewMode);
            if(m_bHistogramUpdate){
                //ヒストグラムが利かなくなるグレイスケールへの変更だったらパレットにデフォルトを設定する
                if(eNewMode == EmFilterMode.EMF_CUSTOM || eNewMode == EmFilterMode.EMF_SMART){
                    if(prevColorMode == EColorMode.EMC_MONOTONE){
                        // Both palettes are reloaded with the capability and parameters only when
                        // histogram updates are on, the new mode is custom or smart, and the
                        // previous color mode was monotone.
                        m_AdjustPalette1Controller.CapabilityData = m_capability;
                        m_AdjustPalette2Controller.CapabilityData = m_capability;
                        m_AdjustPalette1Controller.AdjustParams = AdjustParam;
                        m_AdjustPalette2Controller.AdjustParams = AdjustParam;
                    }
                }
            }
            // The parameters after the switch become the slot's baseline, matching the buffer
            // clear above.
            m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[ManageNumber - 1].clsOldAdjustmentParameters = m_AdjustParam.clone();
            

            return;
        });
    }
    
  

    /// <summary>
    /// The pressed button's state is reset first. X3F, X3I, and files for which
    /// isDNGProcess6(m_item, true) holds get the X3F write message instead of a save; every other
    /// file saves the document held in m_nsobj.
    /// </summary>
    public void HandleAdjustSaveClicked(object sender, EventArgs e)
    {
        var button = sender as LanveNor.Ui.Control.CtmButton;
        if(button != null){
            button.ResetButton();
        }

        if (BusinessLogic.isX3F(m_item) || BusinessLogic.isX3I(m_item) || BusinessLogic.isDNGProcess6(m_item,true))
        {
            x3fSettingFuncMsg("E_STR_MSGDLG_X3F_WRITE");
        }else{
            SaveDocument(m_nsobj);
        }
    }

    /// <summary>
    /// Builds a scratch parameter set from the backup when processing is done, otherwise from the
    /// live parameters, overlays the selected custom entry, and hands it to the palettes. An
    /// edit-mode-changed image request is issued only when setPaletteParam returns true. The
    /// scratch set is disposed right after, so it lives only for this call.
    /// </summary>
    public void HandleAdjustLstChanged(object sender, EventArgs e)
    {
        String selectName = (sender as CtmRvToolCtrl).SelectedName;
        ClassAdjustmentParameters clsAdjusParam = new ClassAdjustmentParameters();
        
        if (m_eRevWindowSts == E_RevWindowStatus.PROC_DONE)
            m_AdjustParamBackup.copy(ref clsAdjusParam);
        else
            m_AdjustParam.copy(ref clsAdjusParam);
        getCustomFilterModeAdjustParam(selectName, ref clsAdjusParam);
        
        if (setPaletteParam(clsAdjusParam, m_capability, AdjustPaletteParamChanged, true))
        {
            getEditImageRequest(LanveNor.Common.E_RPEventID.E_UI_EVENT_ID_EDIT_MODE_CHANGED);
        }

        clsAdjusParam.Dispose();
        
        // The rv tool is switched to custom mode, with the mono section for mono items and the
        // color section otherwise, and the chosen name.
        updateRvToolsValue(LanveNor.Common.EmFilterMode.EMF_CUSTOM,m_item.Mono ? m_eMonoSection : m_eColorSection,selectName);
    }

    /// <summary>
    /// Overwrites adjustParam for the custom entry named selectName. For P6A/P6V the name is not
    /// consulted: the color backup flag picks between the stored backup and main-process custom
    /// parameters. For DNG, RAW, small RAW and JPEG the name picks the original defaults, a stored
    /// mono or color entry, or, when it is not in the list, the backup or main-process parameters;
    /// trimming is then recomputed. Other file types leave adjustParam as passed in.
    /// </summary>
    private void getCustomFilterModeAdjustParam(string selectName,ref ClassAdjustmentParameters adjustParam){
        // iFileNow carries the current color and mono sections into getAdjustmentParameters and is
        // disposed at the end of the method.
        LanveNor.Main.MainProcess.AdjustmentParametersIF iFileNow = new LanveNor.Main.MainProcess.AdjustmentParametersIF(m_item.imageFileInfoItem.imageFileInfo);
        iFileNow.eColorSec = m_eColorSection;
        iFileNow.eMonoSec = m_eMonoSection;
        //変数宣言
        var fileType = m_item.imageFileInfoItem.imageFileInfo.FileType;
        switch (fileType)
        {
        case LanveNor.Manager.FileIOManager.EmFileType.E_FILE_TYPE_P6A:
        case LanveNor.Manager.FileIOManager.EmFileType.E_FILE_TYPE_P6V:
            if(m_bAdjustParamCustomBackupColor){
                getCustomAdjustParamFromBuckup(ref adjustParam);
            }else{
                m_MP.getAdjustmentParameters(LanveNor.Common.EmFilterMode.EMF_CUSTOM , ManageNumber , "" , iFileNow, ref adjustParam);
            }
            break;
        case LanveNor.Manager.FileIOManager.EmFileType.E_FILE_TYPE_DNG:
        case LanveNor.Manager.FileIOManager.EmFileType.E_FILE_TYPE_RAW:
        case LanveNor.Manager.FileIOManager.EmFileType.E_FILE_TYPE_RAW_SMALLSIZE:
        case LanveNor.Manager.FileIOManager.EmFileType.E_FILE_TYPE_JPEG:
            string noTitle = LanveNor.Common.StringTextUtility.GetStringText("E_STR_COMMON_SETTING_NOTITLE");
            var voidTxt = PreferenceManager.getStringTxtData(noTitle);
            if(voidTxt != null){
                string text = voidTxt.Text;
            }
            // dataOriginal ends as the preference text stored for the original-setting string, or
            // empty when no preference entry exists; selectName is compared against it below.
            string dataOriginal = LanveNor.Common.StringTextUtility.GetStringText("E_STR_COMMON_SETTING_ORIGINAL");
            var originalData = LanveNor.Manager.PreferenceManager.PreferenceManager.getStringTxtData(dataOriginal);
            if(originalData != null){
                dataOriginal = originalData.Text;
            }
            else{
                dataOriginal = "";
            }
            if(m_item.Mono){
                if(selectName == dataOriginal)
                { //オリジナル
                    LanveNor.Main.MainProcess.CustomAdjustBWEntry WkEntry = new LanveNor.Main.MainProcess.CustomAdjustBWEntry();
                    
                    // Original in mono: a default BW entry built from the file info and
                    // m_AdjustParamCaptReset is applied over adjustParam, and the process mode is
                    // forced to monochrome.
                    BusinessLogic.setCustomAdjustBWEntryDefault(m_item.imageFileInfoItem.imageFileInfo,m_AdjustParamCaptReset,WkEntry);
                    BusinessLogic.ChangeAdjustParamBw(adjustParam,WkEntry,m_capability);
                    adjustParam.eProcessMode = LanveNor.Common.EProcessMode.E_MONOCHROME;
                }else{
                    // A name absent from bwList falls back to the mono backup if
                    // m_bAdjustParamCustomBackupBw is set, else to main-process custom parameters;
                    // the process mode is then whatever that source holds.
                    if(!m_MP.customAdjust.bwList.ContainsKey(selectName)){
                            //フォルダ格納用
                            if(m_bAdjustParamCustomBackupBw){
                                getCustomAdjustParamFromBuckup(ref adjustParam);
                            }else{
                                m_MP.getAdjustmentParameters(LanveNor.Common.EmFilterMode.EMF_CUSTOM , ManageNumber , "" , iFileNow, ref adjustParam );
                            }
                    }else{
                        // The indexer is reached only after ContainsKey succeeded, so it does not
                        // throw here.
                        LanveNor.Main.MainProcess.CustomAdjustBWEntry WkEntry = m_MP.customAdjust.bwList[selectName];
                        BusinessLogic.ChangeAdjustParamBw(adjustParam,WkEntry,m_capability);
                        adjustParam.eProcessMode = LanveNor.Common.EProcessMode.E_MONOCHROME;
                    
                    }
                }
            }else{
                if(selectName == dataOriginal)
                //オリジナル
                {
                    LanveNor.Main.MainProcess.CustomAdjustColorEntry WkEntry = new LanveNor.Main.MainProcess.CustomAdjustColorEntry();
                    // Original in color: default color entry from the file info and
                    // m_AdjustParamCaptReset, applied over adjustParam, process mode forced to
                    // color.
                    BusinessLogic.setCustomAdjustColorEntryDefault(m_item.imageFileInfoItem.imageFileInfo, m_AdjustParamCaptReset, WkEntry);
                    BusinessLogic.ChangeAdjustParamColor(adjustParam,WkEntry,m_capability);
                    adjustParam.eProcessMode = EProcessMode.E_COLOR;
                }else{
                    // A color name absent from colorList uses the color backup flag to choose
                    // between the backup and main-process custom parameters.
                    if(!m_MP.customAdjust.colorList.ContainsKey(selectName)){
                        //フォルダ格納用
                        if(m_bAdjustParamCustomBackupColor){
                                getCustomAdjustParamFromBuckup(ref adjustParam);
                        }else{
                                m_MP.getAdjustmentParameters(LanveNor.Common.EmFilterMode.EMF_CUSTOM , ManageNumber , "", iFileNow, ref adjustParam );
                        }
                    }else{
                            LanveNor.Main.MainProcess.CustomAdjustColorEntry WkEntry = m_MP.customAdjust.colorList[selectName];
                            BusinessLogic.ChangeAdjustParamColor(adjustParam,WkEntry,m_capability);
                            adjustParam.eProcessMode = EProcessMode.E_COLOR;
                    }
                }
            }

            //DimSamでトリミングしたファイルのアスペクトを変更した際にスィッチ文にて処理が落ちている箇所を修正
            if (!(m_capability is null) && (0 < m_capability.usTrimmingMode)){
                ushort left = 0, top = 0, right = 0, bottom = 0;
                UInt32 dngType = m_item.imageFileInfoItem.imageFileInfo.DataFormat;
                if (dngType == 39 || dngType == 40){ //27DN or 28DN
                    // Only two aspect settings are remapped here, 15:9 to 3:2 and 1:5 to 1:1;
                    // every other aspect passes through unchanged.
                    adjustParam.eAspectRatio = (adjustParam.eAspectRatio == LanveNor.Common.E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_SETTING_15_9) ? LanveNor.Common.E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_SETTING_3_2 : adjustParam.eAspectRatio;
                    adjustParam.eAspectRatio = (adjustParam.eAspectRatio == LanveNor.Common.E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_SETTING_1_5) ? LanveNor.Common.E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_SETTING_1_1 : adjustParam.eAspectRatio;
                }else if(dngType == 41 || dngType == 42){ //29DN or 30DN
                    var switchCaseValue = adjustParam.eAspectRatio;
                    //switchCaseValueがとり得る範囲以外の場合-> 1:1へ設定
                    if(!(7 < (int)switchCaseValue && (int)switchCaseValue < 14 || switchCaseValue == LanveNor.Common.E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_SETTING_ORIGINAL)){
                        adjustParam.eAspectRatio = LanveNor.Common.E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_SETTING_1_1;
                    }
                }else{
                    //Jpeg
                    if(iFileNow.cFileInfo.FileType == LanveNor.Manager.FileIOManager.EmFileType.E_FILE_TYPE_JPEG){
                        // In this branch a JPEG is always set to 2:3, whatever aspect it had.
                        adjustParam.eAspectRatio = LanveNor.Common.E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_SETTING_2_3;
                    }
                    //1.2x-> 1.5xへ設定
                    else if(iFileNow.cFileInfo.FileType == LanveNor.Manager.FileIOManager.EmFileType.E_FILE_TYPE_RAW_SMALLSIZE)
                    {
                        LanveNor.Common.E_ASPECT_RATIO_SETTING usAspectRatio = adjustParam.eAspectRatio;
                        // aspectData is looked up from the aspect as it stands before either
                        // adjustment below, so both checks use the same isDcCrop even if the first
                        // one changes the aspect.
                        var aspectData = LanveNor.Common.Const.ASPECT_STRING_DATAS.Find(data => data.Aspect == usAspectRatio);
                        //1.2x調整
                        if(aspectData.isDcCrop == false)
                        {
                            var fileIR = iFileNow.cFileInfo.IfdInfo.list.ContainsKey((uint)LanveNor.Manager.FileIOManager.EmTagID.E_IFD_TAGID_ITEM_EXEEDTIONMODE)  ? iFileNow.cFileInfo.IfdInfo.list[(uint)LanveNor.Manager.FileIOManager.EmTagID.E_IFD_TAGID_ITEM_EXEEDTIONMODE] : null;
                            // Applies only when the tag is present and its third element, read as
                            // a byte, is above zero.
                            if (fileIR != null && (byte)((System.Collections.Generic.List<object>)fileIR.Value)[2] > 0)
                            {
                                adjustParam.eAspectRatio = LanveNor.Common.E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_SETTING_1_1;
                            }
                        }
                        //2.0x調整
                        ushort[] tag524569Value = new ushort[4];
                        iFileNow.cFileInfo.getTagValue(LanveNor.Manager.FileIOManager.EmTagID.E_IFD_TAGID_ITEM_RESIZE_TYPE, ref tag524569Value);
                        // Only the first element of the resize-type tag is compared; a ZOOM_DC
                        // resize with a DC-crop aspect becomes 3:2.
                        if (tag524569Value[0]==(int)LanveNor.Common.Const.DimSamResizeType.RESIZE_TYPE_ZOOM_DC && aspectData.isDcCrop == true)
                        {
                            adjustParam.eAspectRatio = LanveNor.Common.E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_SETTING_3_2;
                        }
                    }
                    else
                    {
                        //X3Iの16:9または1:1の場合-> 3:2へ設定
                        var switchParamAspect = adjustParam.eAspectRatio;
                        // Values strictly between 7 and 16 become 3:2; for example 8 and 15 are
                        // changed, while 16 stays.
                        if(7 < (int)switchParamAspect && (int)switchParamAspect < 16){
                            adjustParam.eAspectRatio = LanveNor.Common.E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_SETTING_3_2;
                        }
                    }
                }

                ushort[] pwtagawrBuff = new ushort[4];
                // The resize type picks the crop source: REDUCE uses the normal Bayer table,
                // ZOOM_DC the file type's zoom table, and any other type the aspect-rate
                // computation followed by checkDngVer; all receive rows first, then columns.
                m_item.imageFileInfoItem.imageFileInfo.getTagValue(EmTagID.E_IFD_TAGID_ITEM_RESIZE_TYPE, ref pwtagawrBuff);
                if(pwtagawrBuff[0] == (int)LanveNor.Common.Const.DimSamResizeType.RESIZE_TYPE_REDUCE)
                {
                    LanveNorUtility.getCropPosFromAspectRateTable(Const.BAYER_BF_IMAGE_NOMAL_DATAS,(int)m_item.imageFileInfoItem.imageFileInfo.FileHeader.imageRows, (int)m_item.imageFileInfoItem.imageFileInfo.FileHeader.imageColumns, adjustParam.eAspectRatio, ref left, ref top, ref right, ref bottom);
                }
                else if(pwtagawrBuff[0] == (int)LanveNor.Common.Const.DimSamResizeType.RESIZE_TYPE_ZOOM_DC)
                {
                    LanveNorUtility.getCropPosFromAspectRateTable(FileIOUtility.getCropZoomNomalSizeDataTables(m_item.imageFileInfoItem.imageFileInfo.FileType),(int)m_item.imageFileInfoItem.imageFileInfo.FileHeader.imageRows, (int)m_item.imageFileInfoItem.imageFileInfo.FileHeader.imageColumns, adjustParam.eAspectRatio, ref left, ref top, ref right, ref bottom);
                }
                else
                {
                    LanveNorUtility.getCropPosFromAspectRate( (int)m_item.imageFileInfoItem.imageFileInfo.FileHeader.imageRows, (int)m_item.imageFileInfoItem.imageFileInfo.FileHeader.imageColumns ,adjustParam.eAspectRatio, ref left, ref top, ref right, ref bottom, FileIOUtility.getCropNomalSizeDataTables(m_item.imageFileInfoItem.imageFileInfo.FileType));
                    FileIOUtility.checkDngVer(m_item.imageFileInfoItem.imageFileInfo, adjustParam.eAspectRatio, (int)m_item.imageFileInfoItem.imageFileInfo.FileHeader.imageRows, (int)m_item.imageFileInfoItem.imageFileInfo.FileHeader.imageColumns, ref left, ref top, ref right, ref bottom);
                }
                // Pixel size and trimming are updated only when the new rectangle differs from the
                // stored one; an identical rectangle leaves both untouched.
                if ((adjustParam.usTrimmingLeft != left) ||(adjustParam.usTrimmingTop != top) ||(adjustParam.usTrimmingRight != right) ||(adjustParam.usTrimmingBottom != bottom))
                {
                    uint dwRotateAngle = 0;
                    ushort orientation = 0;
                    
                    // Width is right - left and height bottom - top, before rotation; for example
                    // left 0, right 6000, top 0, bottom 4000 gives 6000x4000.
                    m_ImageBaseSizeOffRotateOnAspect = new Size(right - left, bottom - top);
                    // The rotation-angle tag wins; the orientation tag is read only when it is not
                    // found. An angle of 90 or 270 swaps the sides, so 6000x4000 becomes
                    // 4000x6000. When neither tag is found the pixel size is left as is, but
                    // trimming below is still updated.
                    if (m_item.imageFileInfoItem.imageFileInfo.getTagValue(EmTagID.E_RAW_TAG_ID_ITEM__EI_SILKYPIX_ROTATE_ANGLE, ref dwRotateAngle) == EmReturn.E_RETURN_ID_SUCCEEDED)
                    {
                        //PictureBox.Sizeは画面表示上のサイズ、PictureBox.zoomImage.PixelSizeは画像回転前のスケールの小さいイメージのサイズ
                        if ((dwRotateAngle == 90) || (dwRotateAngle == 270))
                        {
                            pictureBox.PixelSize = new Size(m_ImageBaseSizeOffRotateOnAspect.Height,m_ImageBaseSizeOffRotateOnAspect.Width);
                        }
                        else
                        {
                            pictureBox.PixelSize = m_ImageBaseSizeOffRotateOnAspect;
                        }
                    }
                    else if (m_item.imageFileInfoItem.imageFileInfo.getTagValue(EmTagID.E_RAW_TAG_ID_ORIENT, ref orientation) == EmReturn.E_RETURN_ID_SUCCEEDED)
                    { //上検索で見つからなかった場合の処理として追加 (DNGの場合Silkypixの回転機能はなく、Orientationに依存）
                        
                        // Orientation values 5 through 8 swap width and height; 1 through 4 and
                        // any other value keep them.
                        if (5 <= orientation && orientation <= 8)
                        {
                            pictureBox.PixelSize = new Size(m_ImageBaseSizeOffRotateOnAspect.Height,m_ImageBaseSizeOffRotateOnAspect.Width);
                        }
                        else
                        {
                            pictureBox.PixelSize = m_ImageBaseSizeOffRotateOnAspect;
                        }
                    }

                    adjustParam.usTrimmingLeft = left;
                    adjustParam.usTrimmingTop = top;
                    adjustParam.usTrimmingRight = right;
                    adjustParam.usTrimmingBottom = bottom;
                }
                
            }
            break;
        }

        // There is no return inside the switch, so every file type reaches this disposal.
        iFileNow.Dispose();
    }

    /// <summary>
    /// Reads the color backup when adjustParam is in color process mode and the mono backup
    /// otherwise, converts it to the float struct, then writes it back into adjustParam through the
    /// palette conversion with m_capability.
    /// </summary>
    private void getCustomAdjustParamFromBuckup(ref ClassAdjustmentParameters adjustParam){
        StructAdjustmentParametersFloat adjustParamFloat = new StructAdjustmentParametersFloat();
        LanveNor.Main.MainProcess.SetAdjustmentParametersUI.AdjustmentParametersStrucClassDataTotFloatData(
            adjustParam.eProcessMode == EProcessMode.E_COLOR ? m_AdjustParamCustomColor : m_AdjustParamCustomBw,
            ref adjustParamFloat
            );
        LanveNor.Main.MainProcess.SetAdjustmentParametersUI.AdjustmentParametersStructFloatDataToClassDataOfPalette(
            adjustParam ,adjustParamFloat ,
            m_capability
            );
    }

    private bool isParamsModified()
    {
        // Same comparison using the current sections, not an override.
        return isParamsModified(E_SPPA_SELECT_GROUP.E_SPPA_SELECT_GROUP_DEFAULT);
    }

    /// <summary>
    /// Returns true when main-process smart-mode parameters for the given sections differ from the
    /// live parameters, as reported by UpdateFiledPresentsColor or UpdateFiledPresentsMono. Outside
    /// WAIT_RESULT it returns false without comparing anything.
    /// </summary>
    private bool isParamsModified(E_SPPA_SELECT_GROUP eTarget)
    {
        if (m_eRevWindowSts != E_RevWindowStatus.WAIT_RESULT)
        {
            return false;
        }

        Boolean bModified = false;

        // WB以外の全てのパラメータを、変更前後で比較する
        ClassAdjustmentParameters AdjusLast = new ClassAdjustmentParameters();
        if (m_eRevWindowSts == E_RevWindowStatus.PROC_DONE)
        {
            m_AdjustParamBackup.copy(ref AdjusLast);
        }
        else
        {
            m_AdjustParam.copy(ref AdjusLast);
        }

        LanveNor.Main.MainProcess.AdjustmentParametersIF iFileNow = new LanveNor.Main.MainProcess.AdjustmentParametersIF(m_item.imageFileInfoItem.imageFileInfo);

        if (AdjusLast.eProcessMode == EProcessMode.E_COLOR)
        {
            // オリジナルの場合、モノWBは保持.
            iFileNow.eColorSec = (eTarget == E_SPPA_SELECT_GROUP.E_SPPA_SELECT_GROUP_DEFAULT) ? m_eColorSection : eTarget;
            iFileNow.eMonoSec = m_eMonoSection;
        }
        else
        {
            // オリジナルの場合、カラーWBは保持.
            iFileNow.eColorSec = m_eColorSection;
            iFileNow.eMonoSec = (eTarget == E_SPPA_SELECT_GROUP.E_SPPA_SELECT_GROUP_DEFAULT) ? m_eMonoSection : eTarget;
        }
        // AdjusLast is overwritten with the smart-mode parameters for these sections, which are
        // the reference side of the comparison.
        m_MP.getAdjustmentParameters(EmFilterMode.EMF_SMART, ManageNumber,
                                        "", // 仮に現行基本をセット。ロード前なので保持していない
                                        iFileNow,
                                        ref AdjusLast);


        // パレットの画質調整可能パラメータを、AdjusLastへ統合
        ClassAdjustmentParameters AdjusLastTwo = m_AdjustParam.clone();
        if (AdjusLast.eProcessMode == EProcessMode.E_COLOR)
        {
            // m_AdjustParam is cloned before being passed by ref, so whatever the compare does to
            // its argument never reaches the live parameters.
            bModified = BusinessLogic.UpdateFiledPresentsColor(AdjusLast, false, ref AdjusLastTwo, true);
        }
        else
        {
            bModified = BusinessLogic.UpdateFiledPresentsMono(AdjusLast, false, ref AdjusLastTwo, true);
        }

        // All three temporaries are disposed before the result is returned.
        iFileNow.Dispose();
        AdjusLast.Dispose();
        AdjusLastTwo.Dispose();
        return bModified;
    }
    
    private void updateRvToolsValue(EmFilterMode newMode , E_SPPA_SELECT_GROUP eSection , String newName)
    {
        // The first palette controller is always updated; rvToolController gets the mode, name and
        // section only when it exists.
        EPaletteProcessMode eProcessMode = m_item.Mono ? EPaletteProcessMode.E_PROCESS_MODE_MONO : EPaletteProcessMode.E_PROCESS_MODE_COLOR;
        m_AdjustPalette1Controller.UpdateRvToolsValue(eProcessMode,newMode,eSection,newName);
        
        if(rvToolController != null){
            rvToolController.FilterMode = newMode;
            rvToolController.SelectedName = newName;
            rvToolController.eSppaSection = eSection;
        }
    }

    [Action ("resetProgressBar:")]
    public void resetProgressBar (NSObject sender)
    {
        // Works only while m_ResetProgresBarTimer is set; it is disposed and cleared first, so a
        // second call does nothing until the timer is set again.
        if (m_ResetProgresBarTimer != null){
            m_ResetProgresBarTimer.Dispose();
            m_ResetProgresBarTimer = null;
            LanveNorUtility.Log("★★★★★★★★★resetProgressBar",false);
            UIImage bufferImage = null;
            // With the guide warning flag set, the shown image is rebuilt under the base-image
            // lock from the guide result, or from BaseImage when there is none; a null result
            // shows the file-open error on the main thread.
            if(m_GuideCtlParam.bWarning == true){
                if(m_GuideCtlParam.resImage != null){
                    lock(Utility.m_CritSecBaseImage){
                            LanveNorUtility.Log("!!!!! try NSUtility.ToNSImage m_GuideCtlParam.resImage !!!!!",false);

                        bufferImage = NSUtility.ToNSImage( m_GuideCtlParam.resImage, m_item.imageFileInfoItem.imageFileInfo );
                        LanveNorUtility.Log("!!!!! complete NSUtility.ToNSImage m_GuideCtlParam.resImage !!!!!",false);
                    }
                }else{
                    lock(Utility.m_CritSecBaseImage){
                     bufferImage = NSUtility.ToNSImage( BaseImage, m_item.imageFileInfoItem.imageFileInfo );
                    }
                }
                
                if(bufferImage == null){ //画像がなければエラー表示
                    LanveNor.Common.E_ErrMsgID eErrMsgID = Utility.chgErrMsgId((int)LanveNor.Common.E_ErrMsgID.E_ERR_MSGID_MAGCOM_FILEOPEN_FAIL);
                    UIApplication.SharedApplication.InvokeOnMainThread(() => {
                        ErrDialog.showErrDialog(eErrMsgID, null, this);
                    });
                }
            }
            
            if(bufferImage != null){
                // In fit-in mode the zoom image is disposed and cleared before the new image goes
                // in.
                if (m_mode == EReviewMode.Fitin)
                {
                    if (pictureBox.zoomImage != null) {
                        Console.WriteLine("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!! !!!!!!!!!!!!!!!!!!!!!! DELETE");
                        pictureBox.zoomImage.Dispose();
                        pictureBox.zoomImage = null;
                    }
                }
                // The old image reference is taken when the using block starts, so it is disposed
                // after the new image is assigned.
                using(var disposableImage = pictureBox.Image){
                    pictureBox.Image = bufferImage;
                }
                bufferImage = null;
            }
            // The progress value is reset to zero whenever the timer was set, even when no image
            // was replaced.
            setProgressValue(0 , null);
        }
    }

    /// <summary>
    /// Expansion-mode changes are refused with a read-only message for locked items and ignored
    /// while the loupe is locking. Outside WAIT_RESULT the edit goes into the backup and an
    /// image-size request is made at once. In WAIT_RESULT it goes into m_AdjustParam and a one-shot
    /// 0.3 s timer sends it; edits made while that timer is pending already sit in m_AdjustParam
    /// and go out with the same send.
    /// </summary>
    private void AdjustPaletteParamChanged(EAdjustmentParameters id, AdjustChangeParam param)
    {
        if(id == EAdjustmentParameters.E_ADJ_PARA_EXPANSION_MODE && m_item.Lock){
            MessageBoxDialogOK dialog = new MessageBoxDialogOK("E_STR_MSGDLG_WARNING", "E_STR_MSGDLG_ERR_READONLY", m_item.FileName, false);
            dialog.RunModal();
            dialog.Dispose();
            return;
        }
        if(id == EAdjustmentParameters.E_ADJ_PARA_EXPANSION_MODE && IsLoupeLocking){
            return;
        }

        ushort adjustValue = 0;
        
        // m_bKeyPressing is only set here, never cleared.
        if(m_bKeyDown) m_bKeyPressing = true;

        if(m_eRevWindowSts != E_RevWindowStatus.WAIT_RESULT){
            //オリジナルor無調整の画象かどうか
            checkProcessMode(id, param, m_AdjustParamBackup);
            m_ePrevColorMode = m_AdjustParamBackup.eColorMode;
            //パレット変更パラメータをセットする
            adjustValue = AdjustPaletteModifyControl.setPaletteParam(id , param , m_AdjustParamBackup , m_capability);
            m_bAdjustParamBackup = true;
            setRequestProcessImageSize(ref m_AdjustParamBackup, LanveNor.Common.E_RPEventID.E_UI_EVENT_ID_IDLE);
            ProcessForDuoTone(id,m_AdjustParamBackup);
        }else if(m_eRevWindowSts == E_RevWindowStatus.WAIT_RESULT){
            checkProcessMode(id, param, m_AdjustParam);
            m_ePrevColorMode = m_AdjustParam.eColorMode;
            //パレット変更パラメータをセットする
            adjustValue = AdjustPaletteModifyControl.setPaletteParam(id , param , m_AdjustParam , m_capability);
            if(0 < adjustValue){
                // A new timer starts only when none exists.
                if(m_AdjustChangeTimer == null){
                    LanveNorUtility.Log(".........Timer Start",false);
                    //RS検索はすぐにかかるので、ｖの表示が変わったらすぐ呼ぶ様にターゲットの500msを300msに変更した
                    m_AdjustChangeTimer = NSTimer.CreateScheduledTimer(0.3f, (a)=>{tickAdjustParamSend(null);} );
                }else if(m_AdjustChangeTimer.IsValid){
                    Console.WriteLine(" AdjustPaletteParamChanged(" + id.ToString() + ", ...) -> will include previous request.");
                }
                m_bNeedUpdate = false;
            }else{
                Console.WriteLine(" AdjustPaletteParamChanged(" + id.ToString() + ", ...) -> thrown by same parameter.");
                // An unchanged value while a key is held records that an update is still needed; a
                // real change above clears this flag.
                if(m_bKeyPressing) m_bNeedUpdate = true;
            }
            ProcessForDuoTone(id,m_AdjustParam);
        }
        
        if(0 < adjustValue){

            // For expansion mode the undo buffer is reset and the baseline recloned, as in a
            // filter-mode switch, and param.usValue is read as the process mode.
            if(id == EAdjustmentParameters.E_ADJ_PARA_EXPANSION_MODE){
                m_MP.clearUndoRedoBuffer(ManageNumber - 1);
                m_MP.reviewWindowInfoManagement.reviewWindowInfoItemArray[ManageNumber - 1].clsOldAdjustmentParameters = m_AdjustParam.clone();

                EProcessMode ePrevMode = (EProcessMode)param.usValue;
                //プロセスモード変更が完了したかを監視する
                bool bProcessModeChangingDone = false;
                // While the palette reports a process-mode change, the mode is saved to the file
                // and the UI follows only when that returns 0; otherwise the UI is updated without
                // saving.
                if(m_AdjustPalette1Controller.ProcessModeChanging){
                    bProcessModeChangingDone = (BusinessLogic.SaveProcessModeOfFile(ePrevMode , ref m_item) == 0 );
                }else{
                    bProcessModeChangingDone = true;
                }
                if( bProcessModeChangingDone)
                {
                    // m_item.Mono is set first, then the name list, display, both palettes,
                    // docking palette and review info are refreshed in that order.
                    m_item.Mono = (ePrevMode == EProcessMode.E_MONOCHROME) ? true : false;
                    updateRvToolNameList();
                    UpdateDisplayChanged();
                    m_AdjustPalette1Controller.UpdateProcessMode(ePrevMode);
                    m_AdjustPalette2Controller.UpdateProcessMode(ePrevMode);
                    updateDockingPalette(m_bShowHideAdjust || m_bShowHideGuide, false);	
                    UpdateAllReviewItemInfo();
                }
                // Palette control activity is reset whether or not the mode change went through.
                resetPalleteCtrlActive();
            }

            // Runs for every changed value, including expansion-mode changes.
            confirmRvToolsUntitled();
            //ローカルウィンドウのオートをオフにする(オリジナルを変更しているときはオートにならない)
            if(IsLoupeLocking && FilterMode != EmFilterMode.EMF_SAVE && m_AdjustParam.bAutoProcess == true ){
                m_AdjustParam.bAutoProcess = false;
            }

        }
        return;
    }
}
