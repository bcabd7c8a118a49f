/*
 * Sets up the save dialog opened while reviewing a single image and, on OK, saves that image
 * through ProgressStatusDialogSaveImage. The constructor records the file's output folder, base
 * name and custom colour name and asks the main view to buffer item 0. AwakeFromNib fills in the
 * name, mode label and output folder. dialogOk wraps the reviewed file in one list item, reads the
 * settings with GetIfdSetting, picks DevelopAndSave or Resave from the file type and shows the
 * progress dialog.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using LanveNor.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.View;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Main.MainProcess;
using LanveNor.Resources;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

using FileIomanagerCommon = Common_MAUI.LanveNor.Common;

namespace LanveNor.Ui.Forms;

[XamlFilePath("OtherDialog/SaveImageDialog/SaveImageDialogReview.xaml")]
public partial class SaveImageDialogReview : SaveImageDialogBaseController
{
    public SaveImageDialogReview() : base()
    {
        InitializeComponent();
    }

    /// <summary>
    /// customName is copied into a new string, and null stays null. lastFileName starts as the file
    /// name without extension and is replaced in dialogOk when the name box is not empty.
    /// </summary>
    public SaveImageDialogReview(ImageFileInfo fileInfo, EmFilterMode filterMode, string customName) : base()
    {
        InitializeComponent();

        g_NumApply = 0;

        Initialize();

        outPut = fileInfo.OutPutFolder;
        lastFileName = Path.GetFileNameWithoutExtension(fileInfo.FileName);

        this.customColorName = (customName == null) ? null : new String(customName);

        imageFileInfo = fileInfo;

        MAINVIEW.RequestBuffer(0, false);

        InitializePanelOP(lstOutputImageSize, lstColorSpace, lstOutputFileType, sliderJpegQuality, lblJpegQuality, x3fChecked);
        InitializePanelSP(btnSelectFolder, txtFolder, txtFileName);
        InitializePanelAdj();
    }

    private void Initialize()
    {
        sliderJpegQuality.Minimum = MultiSliderConstant.JPEG_QUALITY_MIN;
        sliderJpegQuality.Maximum = MultiSliderConstant.JPEG_QUALITY_MAX;
    }

    #region Overrides
    public void OnHandlerChangedReview(object sender, EventArgs evt)
    {
        lstOutputImageSize.Focus();
        btnOk.IsEnabled = false;
    }
    public void OnHandlerChangedPanel(object sender, EventArgs evt)
    {
        paneSp.IsVisible = false;
    }
    public void OnHandlerChangedPanelOp(object sender, EventArgs evt)
    {
        panelOp.IsVisible = false;
    }
    /// <summary>
    /// x3fChecked is forced to true here. The output folder prefers the file's own folder, then the
    /// preference working directory; if neither exists, lastOutPutFolder keeps its earlier value.
    /// Exceptions from these checks are swallowed.
    /// </summary>
    public void AwakeFromNib()
    {
        base.AwakeFromNib();

        chkSaveX3f.IsChecked  = x3fSaveChecked;
        x3fChecked                = true;
        btnSelectFolder.IsEnabled = true;

        //Save Type
        txtFileName.Text = ifd.AvOutFName;

        //x3f
        updateEnableFileType();   //x3f
        updateEnablePanelOp();   //x3f

        sppaSelector.SelectionChanged += HandleSppaSelectableChanged;


        // The mode label follows the filter mode of the file currently held by the FileIOManager,
        // not imageFileInfo.
        if (AppCenter.FileIOManager
                     .GetImageFileInfo().FilterMode == EmFilterMode.EM_FILTER_MODE_LN)
        {
            lblAdjustmentModeSetting.Text = EMZ.System.GetString(S_STRING_TYPE.S_STRING_520);
        }
        else
        {
            lblAdjustmentModeSetting.Text = EMZ.System.GetString(S_STRING_TYPE.S_STRING_1598);
        }

        try
        {
            if (Directory.Exists(imageFileInfo.OutPutFolder))
                lastOutPutFolder = imageFileInfo.OutPutFolder;
            else if (Directory.Exists(AppCenter.FileIOManager.PreferenceCwd))
                lastOutPutFolder = AppCenter.FileIOManager.PreferenceCwd;

            txtFolder.Text  = lastOutPutFolder;
        }
        catch
        { }
    }
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            releaseSliderJpegQuality();
        }
        base.Dispose(disposing);
        if (disposing)
        {
            btnSelectFolder = null;
            txtFileName = null;
            txtFolder = null;
            paneSp = null;
            sliderJpegQuality = null;
            lblJpegQuality = null;
            panelOp = null;
            btnCancel = null;
            chkSaveX3f = null;
            sppaSelector = null;
            AbsLayout = null;
            panelFi = null;
            lblFileNameText = null;
            panelAdj = null;
            lblAdjustmentModeSetting = null;
            lblIfSourcesizeText = null;
            btnOk = null;
        }
    }
    private void HandleBtnOkEnabledTrue(object sender, EventArgs e)
    {
        btnOk.IsEnabled = true;
    }

    /// <summary>
    /// If the error status reads EM_ERR_ID_GUI_035, the id the main save dialog raises for too many
    /// files, both waits are released. The error form is then shown modally and the dialog closes
    /// without saving.
    /// </summary>
    public override void dialogOk(object sender, EventArgs e)
    {
        try
        {
            var pszStatus = AppCenter.ErrorManager.GetMessage() + AppCenter.ErrorManager.GetId();
            if (pszStatus == "EM_ERR_ID_GUI_035")
            {
                base.dialogOk(sender, e);            //Stop waiting with the child progress dialog
                base.dialogCancel(sender, e);        //Stop waiting with the child dialog (Review image editing)

                (AppCenter.ErrorManager.GetActiveForm() as BasicController).DoModal();

                //Close a dialog
                EmPlugInManager?.DialogControl?.CloseSaveImageDialog();
            }
            else
            {
                var itemList = new List<CtmListViewItem>();

                EmFilterMode emMode = EmFilterMode.EM_FILTER_MODE_SP_PA;

                // The reviewed file becomes one synthetic list item with new, unrotated
                // thumbnails; its path comes from the FileIOManager's current file rather than
                // from imageFileInfo.
                mainWindowItemsReview = new CtmListViewItem();

                mainWindowItemsReview.imageFileInfo = imageFileInfo;
                mainWindowItemsReview.imageThumbnail.smallThumb = new S_SMALL_THUMBNAIL_();
                mainWindowItemsReview.imageThumbnail.largeThumb = new S_LARGE_THUMBNAIL_();
                mainWindowItemsReview.imageThumbnail.largeThumb.rotate = 0;
                mainWindowItemsReview.imageThumbnail.smallThumb.rotate = 0;
                mainWindowItemsReview.fileFullPathName          = AppCenter.FileIOManager
                                                                           .GetImageFileInfo()
                                                                           .FilePath
                                                                           .GetStremPath();
                mainWindowItemsReview.SetExtractSize(VAL.THUMBNAIL_IMAGE_SIZE_L, VAL.THUMBNAIL_IMAGE_SIZE_S);
                itemList.Add(mainWindowItemsReview);

                Ifd ifd = new();
                // The group stays CUSTOM unless isSelectedCustom is set; then RETRY_SPPA_SETTINGS
                // maps the selector index to the second entry of its value, and First throws if no
                // key matches.
                E_SPPA_SELECT_GROUP selectedGroup = E_SPPA_SELECT_GROUP.SPPA_SELECT_CUSTOM;

                GetIfdSetting(ref ifd);
                if (!(txtFileName.Text == null || txtFileName.Text.Length <= 0))
                    lastFileName = txtFileName.Text;

                // If selected other option then "Custom", GAMC renaming is not needed.
                // Since it is already renamed when reviewing.
                if (isSelectedCustom)
                    selectedGroup = (E_SPPA_SELECT_GROUP)RETRY_SPPA_SETTINGS.First(x => (int)x.Key == sppaSelector.SelectedIndex).Value[1];    //Hide 'InValid'

                // Files flagged as needing an X3F version-up are resaved, and all others use
                // DevelopAndSave; neither is review mode, so the progress dialog saves through
                // imageSaveMainStart.
                emMode = EmFilterMode.EM_FILTER_MODE_SP_DevelopAndSave;
                if (imageFileInfo.FilterMode == FileIomanagerCommon.EM_FILE_TYPE.EM_FILE_TYPE_X3f_VersionUpNeeded ||
                     imageFileInfo.FilterMode == FileIomanagerCommon.EM_FILE_TYPE.EM_FILE_TYPE_X3f_VersionUpNeeded_LensCalibration)
                {
                    emMode = EmFilterMode.EM_FILTER_MODE_SP_Resave;
                }

                // The typed name is also written to the processing manager's default Ifd.
                AppCenter.ImageProcessingManager.GetDefaultIfd().AvOutFName = txtFileName.Text;

                base.dialogOk(sender, e);            //Stop waiting with the child progress dialog
                base.dialogCancel(sender, e);        //Stop waiting with the child dialog (Review image editing)

                // The file name is lastFileName plus lblExtension, e.g. "shot" and "tiff" give
                // "shot.tiff". The extension argument is the representative file's suffix without
                // its dot. x3fChecked is true when the selected output type text equals
                // S_STRING_376.
                PsProgressDialog = new ProgressStatusDialogSaveImage(
                    itemList,
                    txtFolder.Text, lastFileName + "." + lblExtension.Text,
                    Path.GetExtension(imageFileInfo.FilePath.RepresentativeFileName).TrimStart('.'),
                    ifd,
                    emMode,
                    lstOutputFileType.SelectedItemText == EMZ.System.GetString(S_STRING_TYPE.S_STRING_376),    //"dng"
                    customColorName,
                    customMonoName,
                    selectedGroup,
                    imageGUIAdjust);
                EmPlugInManager?.DialogControl?.ShowProgressSaveImageDialog(PsProgressDialog);
            }
        }
        catch (Exception x)
        {
            // Any exception from building or showing the progress dialog is only printed.
            x.PrintStackTrace();
        }
    }
    public override void dialogCancel(object sender, EventArgs e)
    {
        PsProgressDialog = null;
        base.dialogCancel(sender, e);        //Stop waiting with the child dialog (Review image editing)

        ((StubFunc)panelCancelButtonFunction).removeItemList = null;

    }
    public E_SPPA_SELECT_GROUP eSppaSection
    {
        set { sppaSelector.SelectedIndex = (int)value; }
    }

    /// <summary>
    /// Fills the same fields as the main dialog's version, plus AvOutFName, but takes the colour
    /// and presets from this dialog's customColorName and customMonoName. A non-numeric quality
    /// label sets jpegQuality to 0 through TryParse.
    /// </summary>
    public override void GetIfdSetting(ref Ifd ifd)
    {
        ifd.AvOutFName  = txtFileName.Text;

        ifd.MulInSize   = (int)lstOutputImageSize.SelectedValue;
        ifd.BitInSize   = 0;
        ifd.outTypeOption = (int)lstOutputFileType.SelectedValue;
        ifd.colorOption   = (int)lstColorSpace.SelectedValue;
        ifd.AvOutColor = ifd.sourceNameToIfdColor(customColorName);
        if (ifd.AvOutColor == Ifd.COLOR_MONO)
        { try { AppCenter.ImageProcessingManager.Load(customMonoName);} catch { } }
        else
        { try { AppCenter.ImageProcessingManager.Load(customColorName); } catch { } }

        ifd.AvOutLUT    = 0xFFFF;
        ifd.UseIfd      = true;
        var widthBuffer = ifd.jpegQuality;
        Int32.TryParse(lblJpegQuality.Text, out widthBuffer);
        ifd.jpegQuality = widthBuffer;
    }
    #endregion

    #region Event Handlers
    private void InitializePanelAdj()
    {
        updateEnalbeSppaSelector();
    }

    /// <summary>
    /// Index 0 resets saturation and sharpness to 64 and 96, hides the adjustment panel and keeps
    /// the source extension, e.g. a representative file "A.x3f" gives "x3f". Any other index shows
    /// the panel and saves as "tiff". dialogOk builds the output name from this label, and
    /// AdjustmentValueReset runs after the slider values are set.
    /// </summary>
    private void updateEnalbeSppaSelector()
    {
        if (sppaSelector.SelectedIndex == 0)
        {
            sliderSaturate.Value = 64;
            sliderSharpness.Value = 96;

            panelAdj.IsVisible = false;
            lblExtension.Text = Path.GetExtension(imageFileInfo.FilePath.RepresentativeFileName).TrimStart('.');//Save with MSync adjusting header.
        }
        else
        {
            panelAdj.IsVisible = true;
            lblExtension.Text = "tiff";     //Original value
        }
        AdjustmentValueReset();
    }
    
    /// <summary>
    /// Checking X3F saving disables the folder button and shows the adjustment panel; unchecking
    /// reverses both.
    /// </summary>
    private void HandleChkChanged(object sender, EventArgs e)
    {
        if (chkSaveX3f.IsChecked == true)
        {
            btnSelectFolder.IsEnabled = false;
            panelAdj.IsVisible = true;
        }
        else
        {
            btnSelectFolder.IsEnabled = true;
            panelAdj.IsVisible = false;
        }
    }
    #endregion
}
