/*
 * Sets up the save dialog for images selected in the main window and, on OK, hands them to
 * ProgressStatusDialogSaveImage. The constructor removes selected items that share a headItem and
 * prepares the output, folder and adjustment panels. AwakeFromNib fills the labels from the
 * targets and closes the dialog when there are too many. dialogOk writes the chosen folder into
 * each target, picks the save mode from the selection count, fills an Ifd with GetIfdSetting and
 * shows the progress dialog.
 */
using LanveNor.Common;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.Control;
using LanveNor.Ui.View;
using System;
using System.IO;
using System.Collections.Generic;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Common_MAUI.LanveNor.Common;

namespace LanveNor.Ui.Forms;

[XamlFilePath("OtherDialog/SaveImageDialog/SaveImageDialogMain.xaml")]
public partial class SaveImageDialogMain : SaveImageDialogBaseController
{
    public SaveImageDialogMain() : base()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Both lists are kept by reference, so the outputPath values dialogOk writes land on the main
    /// window's own item objects.
    /// </summary>
    public SaveImageDialogMain(List<CtmListViewItem> mainWindowItems, List<CtmListViewItem> mainWindowSelectedItems) : base()
    {
        InitializeComponent();
        isContLabel = false;
        Initialize();
        this.mainWindowItems = mainWindowItems;
        this.mainWindowSelectedItems = mainWindowSelectedItems;

        InitializeTargetItems();

        InitializePanelOP(lstOutputImageSize, lstColorSpace, lstOutputFileType, sliderJpegQuality, lblJpegQuality, x3fChecked);
        InitializePanelSP(btnSelectFolder, txtFolder);
        InitializePanelAdj();
    }
    /// <summary>
    /// Write-only: selects the output size entry whose value matches, looked up through
    /// GetIndexByValue.
    /// </summary>
    public int If
    {
        set {
            lstOutputImageSize.SelectedIndex = lstOutputImageSize.GetIndexByValue(value); NotifyPropertyChanged();
        }
    }

    public int X3fAdj
    {
        set {
            X3fAdjust = value; NotifyPropertyChanged();
        }
    }

    private void Initialize()
    {
        sliderJpegQuality.Minimum = MultiSliderConstant.JPEG_QUALITY_MIN;
        sliderJpegQuality.Maximum = MultiSliderConstant.JPEG_QUALITY_MAX;
    }

    #region Overrides
    /// <summary>
    /// Only true has an effect: it selects the XE develop group, then re-checks whether the group
    /// selector stays enabled.
    /// </summary>
    public bool IsXEWindow
    {
        set
        {
            if (value)
            {
                sppaSelector.SelectedIndex = (int)E_SPPA_SELECT_GROUP.SPPA_SELECT_XE_CARDWBTEMP_DEVELOP;
                updateEnalbeSppaSelector();
            }
        }
    }

    public void OnHandlerChangedMain(object sender, EventArgs evt)
    {
        lstOutputImageSize.Focus();
    }
    public void OnHandlerChangedPane(object sender, EventArgs evt)
    {
        pane1.IsVisible = false;
    }
    public void OnHandlerChangedPane2(object sender, EventArgs evt)
    {
        pane2.IsVisible = false;
        pane3.IsVisible = false;
    }
    public void OnHandlerChangedPane3(object sender, EventArgs evt)
    {
        pane2.IsVisible = false;
        pane3.IsVisible = false;
    }

    /// <summary>
    /// OK starts disabled until HandleChkChanged enables it. saveFileType comes from the last
    /// target's path, because the loop keeps only the final assignment.
    /// </summary>
    public void AwakeFromNib()
    {
        base.AwakeFromNib();

        btnOk.IsEnabled     = false;
        chkSaveX3f.IsChecked   = x3fSaveChecked;

        if (targetItems.Count > 0)
        {
            string path = "";

            for (int i = 0; i < targetItems.Count; i++)
            {
                path = targetItems[i].fileFullPathName;
            }
            saveFileType       = (EmFileType)FileUtility.GetImageType(path);
        }

        int index = 0;

        // The name label, folder text and X3F checkbox end up describing the last target, and a
        // blank outputPath shows the S_STRING_1590 text. The count check sits inside the loop, so
        // it runs on the first pass. When the count is above ID_MAX_SAVE_FILE it raises
        // EM_ERR_ID_GUI_035 and closes the dialog; with no targets it is never reached.
        for (int i = 0; i < targetItems.Count; i++)
        {
            string strImagePath     = targetItems[i].fileFullPathName;
            string outputImagePath  = targetItems[i].outputPath;
            lblIfSourcesizeText.Text     = Path.GetFileName(strImagePath);
            txtFolder.Text          = (string.IsNullOrWhiteSpace(outputImagePath)) ? EMZ.System.GetString(S_STRING_TYPE.S_STRING_1590) : outputImagePath;//Not used
            chkSaveX3f.IsEnabled      = Path.GetExtension(strImagePath).ToLower() == "." + Uniques.File.EM_FILE_TYPE_X3f;

            if (targetItems.Count > PPDefine.ID_MAX_SAVE_FILE) {
                AppCenter.ErrorManager.SetError("EM_ERR_ID_GUI_035", PPDefine.ID_MAX_SAVE_FILE);
                EmPlugInManager?.DialogControl?.CloseSaveImageDialog();
                break;
            }
            index++;
        }
    }
    /// <summary>
    /// The slider is released before base disposal, and the control references are cleared only
    /// afterwards.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            releaseSliderJpegQuality();
        }
        base.Dispose(disposing);
        if (disposing)
        {
            sppaSelector = null;
            pane1 = null;
            pane2 = null;
            pane3 = null;
            lblIfSourcesizeText = null;
            matrixIf = null;
            matrixIf0 = null;
            matrixIf1 = null;
            matrixIf2 = null;
            pane4 = null;
            sliderJpegQuality = null;
            lblJpegQuality = null;
            btnCancel = null;
            AbsLayout = null;
            matrixX3FAdj = null;
            matrixX3fAdj0 = null;
            matrixX3fAdj1 = null;
            matrixX3fAdj2 = null;
            txtFolder = null;
            btnSelectFolder = null;
            chkSaveX3f = null;
            btnOk = null;
        }
    }

    /// <summary>
    /// Each target must be in mainWindowItems, since IndexOf returns -1 otherwise and the indexer
    /// throws. Mode comes from the raw selection count before duplicates were removed: exactly one
    /// gives SP_PA, and zero or several give SP_Resave. The IOP group becomes SPPA_SELECT_INVALID,
    /// which makes request_Image skip the group settings. Custom colour names are passed only with
    /// the colour selector at index 1, and file name and extension go as null.
    /// </summary>
    public override void dialogOk(object sender, EventArgs e)
    {
        // The analysis: The setting information required for saving is set here.
        var itemList = new List<CtmListViewItem>();

        EmDefaultApp.Log(this.GetType().Name, "dialogOk", "start");

        foreach (var selectItems in targetItems)
        {
            var index = mainWindowItems.IndexOf(selectItems);

            mainWindowItems[index].outputPath = txtFolder.Text;
            itemList.Add(mainWindowItems[index]);
        }

        base.dialogOk(sender, e);            //Stop waiting with the child progress dialog

        // first decide what kind of window will be shown as a response manner
        // depend on the number of item
        EmFilterMode emMode;
        int selectNum = mainWindowSelectedItems.Count;
        if (selectNum == 1)
        {
            emMode = EmFilterMode.EM_FILTER_MODE_SP_PA;
        }
        else if (selectNum > 1)
        {
            emMode = EmFilterMode.EM_FILTER_MODE_SP_Resave;
        }
        else
        {
            emMode = EmFilterMode.EM_FILTER_MODE_SP_Resave;
        }
        Ifd ifd = new();
        GetIfdSetting(ref ifd);
        var selectedGroup = sppaSelector.SelectedIndex;
        if (selectedGroup == (int)E_SPPA_SELECT_GROUP.SPPA_SELECT_IOP)
            selectedGroup = (int)E_SPPA_SELECT_GROUP.SPPA_SELECT_INVALID;
        // start = then left a dialog to make up for response.
        base.dialogCancel(sender, e);     //Stop waiting with the child dialog (Review image editing)

        PsProgressDialog = new ProgressStatusDialogSaveImage(
            itemList, txtFolder.Text, null, null, ifd,
            emMode,
            (bool)chkSaveX3f.IsChecked,
            SaveDialogColorSelector.SelectedIndex == 1?EnhancedColorsDialog.GMIC_CUSTOM_COLOR_NAME:null,
            SaveDialogColorSelector.SelectedIndex == 1 ?EnhancedColorsDialog.GMIC_CUSTOM_MONO_NAME : null,
            (E_SPPA_SELECT_GROUP)selectedGroup,
            null);
        EmPlugInManager?.DialogControl?.ShowProgressSaveImageDialog(PsProgressDialog);

        EmDefaultApp.Log(this.GetType().Name, "dialogOk", "end");
    }
    public override void dialogCancel(object sender, EventArgs e)
    {
        //Stop waiting with the child dialog (Review image editing)
        base.dialogCancel(sender, e);
    }

    protected override void openPreference()
    {
        base.openPreference();
    }
    protected override void closePreference()
    {
        base.closePreference();
    }
    #endregion

    #region Event Handlers
    /// <summary>
    /// Keeps the first selected item for each headItem, in selection order, comparing with ==. For
    /// example, selections A, B and C, where B and C share a headItem, give targets A and B.
    /// </summary>
    private void InitializeTargetItems()
    {
        targetItems = new List<CtmListViewItem>();
        for (int i = 0; i < mainWindowSelectedItems.Count; i++)
        {
            var item      = mainWindowSelectedItems[i];
            bool duplicated = false;
            for (int j = 0; j < targetItems.Count; j++)
            {
                if (targetItems[j].headItem == item.headItem)
                {
                    duplicated = true;
                    break;
                }
            }
            if (!duplicated)
            {
                targetItems.Add((CtmListViewItem)item);
            }
        }
    }

    /// <summary>
    /// X3fAdjustParams must be 0x00, 0x11, 0x33 or 0x30; any other value throws. The group is
    /// chosen by bit tests in a fixed order: CARDWBTEMP, then XE_CARDWBTEMP, then RELOAD, else
    /// CUSTOM. SelectionChanged is attached last, so these initial selections do not call SwapPane.
    /// </summary>
    private void InitializePanelAdj()
    {
        lstX3FAdj.SetItemsSource(new X3fAdjSource());

        switch (X3fAdjustParams)
        {
            case 0x00:
                lstX3FAdj.SelectedIndex = (int)E_EDIT_SETTING_NUM.EM_EDIT_SETTING_CURRENT_SETTING;
                break;
            case 0x11:
                lstX3FAdj.SelectedIndex = (int)E_EDIT_SETTING_NUM.EM_EDIT_SETTING_AWB;
                break;
            case 0x33:
                lstX3FAdj.SelectedIndex = (int)E_EDIT_SETTING_NUM.EM_EDIT_SETTING_AWB_IOP;
                break;
            case 0x30:
                lstX3FAdj.SelectedIndex = (int)E_EDIT_SETTING_NUM.EM_EDIT_SETTING_IOP;
                break;
            default:
                throw new Exception("Modified C system treat as error too.");
        }

        sppaSelector.SetItemsSource(new SppaSelectDataSource());

        if ((X3fAdjustParams & (int)E_SPPA_SELECT_GROUP.SPPA_SELECT_CARDWBTEMP) > 0)
            sppaSelector.SelectedIndex = (int)E_SPPA_SELECT_GROUP.SPPA_SELECT_CARDWBTEMP;
        else if ((X3fAdjustParams & (int)E_SPPA_SELECT_GROUP.SPPA_SELECT_XE_CARDWBTEMP) > 0)
            sppaSelector.SelectedIndex = (int)E_SPPA_SELECT_GROUP.SPPA_SELECT_XE_CARDWBTEMP;
        else if ((X3fAdjustParams & (int)E_SPPA_SELECT_GROUP.SPPA_SELECT_RELOAD) > 0)
            sppaSelector.SelectedIndex = (int)E_SPPA_SELECT_GROUP.SPPA_SELECT_RELOAD;
        else
            sppaSelector.SelectedIndex = (int)E_SPPA_SELECT_GROUP.SPPA_SELECT_CUSTOM;

        updateEnalbeSppaSelector();

        chkSaveX3f.IsChecked = x3fSaveChecked;

        //  handler of sppaSelector.SelectionChanged is defined in 'SPPA_SELECTOR_SELECT_CHANGE' of MFC
        sppaSelector.SelectionChanged += SelectionChanged;
    }

    /// <summary>
    /// The group selector is enabled only while the X3F list shows the localized S_STRING_1591
    /// text; the match is on display text, not on index.
    /// </summary>
    private void updateEnalbeSppaSelector()
    {
        if (lstX3FAdj.SelectedItemText == EMZ.System.GetString(S_STRING_TYPE.S_STRING_1591))     //"Adjust the current setting"
        {
            sppaSelector.IsEnabled     = true;
        }
        else
        {
            sppaSelector.IsEnabled         = false;
        }
    }

    private void HandleChkChanged(object sender, EventArgs e)
    {
        btnOk.IsEnabled = true; ;
    }

    private void SelectionChanged(object sender, EventArgs e)
    {
        SwapPane(sender, pane4);
    }

    #endregion

    /// <summary>
    /// The colour always comes from GMIC_CUSTOM_COLOR_NAME. The mono preset is loaded for mono
    /// output and the colour preset otherwise, with load errors ignored. AvOutLUT 0xFFFF keeps
    /// request_Image from replacing the LUT. Int32.TryParse writes 0 when the label is not an
    /// integer, so a non-numeric label sets jpegQuality to 0.
    /// </summary>
    public override void GetIfdSetting(ref Ifd ifd)
    {
        ifd.AvOutColor = ifd.sourceNameToIfdColor(EnhancedColorsDialog.GMIC_CUSTOM_COLOR_NAME);
        if (ifd.AvOutColor == Ifd.COLOR_MONO)
        { try { AppCenter.ImageProcessingManager.Load(EnhancedColorsDialog.GMIC_CUSTOM_MONO_NAME); } catch { } }
        else
        { try { AppCenter.ImageProcessingManager.Load(EnhancedColorsDialog.GMIC_CUSTOM_COLOR_NAME); } catch { } }

        ifd.AvOutLUT = 0xFFFF;
        ifd.UseIfd = true;

        ifd.MulInSize         = (int)lstOutputImageSize.SelectedValue;
        ifd.BitInSize         = 0;
        ifd.outTypeOption     = (int)lstOutputFileType.SelectedValue;
        ifd.colorOption       = (int)lstColorSpace.SelectedValue;

        var widthBuffer = ifd.jpegQuality;
        Int32.TryParse(lblJpegQuality.Text, out widthBuffer);
        ifd.jpegQuality = widthBuffer;
    }
}
