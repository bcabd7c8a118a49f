/*
 * Implements the shared part of a save-image dialog: it relabels fields for the file type being
 * saved, fills the size, color and output-type drop-downs from the default Ifd, and wires the
 * folder button and file-name field. On OK it checks the folder and name, stores them in both the
 * dialog and the file IO manager's image file info, then applies save correction parameters;
 * Cancel applies the parameters without any GUI adjustment. The file type must be set before
 * InitializePanelOP, which reads it, and InitializePanelSP must run before dialogOk, which reads
 * the text fields it assigns.
 */
using Common_MAUI.LanveNor.Common;
using Microsoft.Maui.Controls;
using LanveNor.Common;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.Control;
using LanveNor.Ui.Dialog;
using System;
using System.IO;
using UIKit;

namespace LanveNor.Ui.Forms;

/// <summary>
/// Based upon C_SAVEIMAGE_DIALOG.cpp
/// </summary>
public partial class SaveImageDialogBaseController : CtmPage4Modal
{
    /// <summary>
    /// Backing value for the write-only saveFileType property, kept so InitializePanelOP can test
    /// the file type later.
    /// </summary>
    private EmFileType currentSaveFileType;

    /// <summary>
    /// MFC version 2024-03-18
    /// </summary>
    public EmFileType saveFileType { set
        {
            // The value is stored before the switch, so it is kept even when the default branch
            // throws.
            currentSaveFileType = value;
            switch (value)
            {
                // Raw and other non-YUV, non-JPEG types share the plain "FileName" and "If Source
                // Size" labels.
                case EmFileType.EM_FILE_TYPE_NORMAL:
                case EmFileType.EM_FILE_TYPE_X3f_VersionUpNeeded:
                case EmFileType.EM_FILE_TYPE_X3f_LensCalibration:
                case EmFileType.EM_FILE_TYPE_X3f_VersionUpNeeded_LensCalibration:
                case EmFileType.EM_FILE_TYPE_FFF:
                case EmFileType.EM_FILE_TYPE_TRM:
                    lblFileNameText.Text      = EMZ.System.GetString(S_STRING_TYPE.S_STRING_409);// FileName
                    lblIfSourcesizeText.Text  = EMZ.System.GetString(S_STRING_TYPE.S_STRING_423);// If Source Size
                    break;
                case EmFileType.EM_FILE_TYPE_YUV:
                    lblFileNameText.Text      = EMZ.System.GetString(S_STRING_TYPE.S_STRING_409) + "(*)";// FileName(*)
                    lblIfSourcesizeText.Text  = EMZ.System.GetString(S_STRING_TYPE.S_STRING_424);// Partial block
                    break;
                case EmFileType.EM_FILE_TYPE_JPEG:
                    lblFileNameText.Text      = EMZ.System.GetString(S_STRING_TYPE.S_STRING_409);// FileName
                    // JPEG has no source-size choice, so its label text is cleared instead of set.
                    lblIfSourcesizeText.Text  = null;
                    break;
                default:
                    // Any file type not listed here, including new enum members, makes the setter
                    // throw.
                    throw new Exception("Invalid match.");
            }
        }
    }

    /// <summary>
    /// The new dialog registers itself as the global save dialog, replacing any earlier one.
    /// </summary>
    public SaveImageDialogBaseController() : base()
    {
        InterfaceManager.g_savedialog = this;

        Initialize();
    }

    private void Initialize()
    {
        // A placeholder 0 to 1 range; InitializePanelOP replaces the slider and sets the JPEG
        // quality range.
        sliderJpegQuality.Minimum = 0;
        sliderJpegQuality.Maximum = 1;
    }

    protected void releaseSliderJpegQuality()
    {
        // Disposes whichever slider is held at the time, so after InitializePanelOP it is the one
        // passed in.
        sliderJpegQuality.Dispose();
        // This suppresses finalization of the dialog itself, not only the slider.
        GC.SuppressFinalize(this);
    }

    #region DispseAble
    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            // Undoes the Click subscription made in InitializePanelSP.
            btnSelectFolder.Click -= HandleShFolderClick;
        }
    }

    #endregion

    #region shared functions

    /// <summary>
    /// Each drop-down selects the entry whose inner value equals the default Ifd's stored option,
    /// so the dialog opens with the last used settings.
    /// </summary>
    protected void InitializePanelOP(CtmDropDownlist lstOutputImageSize, CtmDropDownlist lstColorSpace, CtmDropDownlist lstOutputFileType, CtmMultiSlider sliderJpegQuality, UILabel lblJpegQuality, bool bX3F)
    {
        Ifd ifd = AppCenter.ImageProcessingManager.GetDefaultIfd();

        lstOutputImageSize.SetItemsSource(new SaveSizeDataSource());
        var sizeOption = ifd.GetSizeOption();
        // X3F sources cannot use "as source size", so they fall back to the 100% multiple.
        if (bX3F && sizeOption == Ifd.IF_SOURCE_SIZE)
            sizeOption = Ifd.IF_MULTIPLE_100;
        // GetIndexByValue looks up the inner value in the data source's value array to find the
        // index.
        lstOutputImageSize.SelectedIndex = lstOutputImageSize.GetIndexByValue((int)sizeOption);

        lstColorSpace.SetItemsSource(new SaveColorDataSource());
        lstColorSpace.SelectedIndex = lstColorSpace.GetIndexByValue((int)ifd.colorOption);

        // bX3F picks the two-entry list (DNG, JPEG) or the three-entry list with TIFF first.
        lstOutputFileType.SetItemsSource(new SaveTypeDataSource(bX3F));
        var oldOutTyp = ifd.outTypeOption;
        // X3F types in this enum range cannot save TIFF, so a stored TIFF choice is shown as DNG.
        if (EmFileType.EM_FILE_TYPE_X3f_VersionUpNeeded <= currentSaveFileType 
            && currentSaveFileType <= EmFileType.EM_FILE_TYPE_X3f_VersionUpNeeded_LensCalibration && oldOutTyp == Ifd.OUT_TIFF)
        {
            oldOutTyp = Ifd.OUT_DNG;
        }
        lstOutputFileType.SelectedIndex = lstOutputFileType.GetIndexByValue(oldOutTyp);

        // The parameter hides the field of the same name, so this stores the caller's slider for
        // later reads and disposal.
        this.sliderJpegQuality = sliderJpegQuality;
        sliderJpegQuality.Minimum = MultiSliderConstant.JPEG_QUALITY_MIN;
        sliderJpegQuality.Maximum = MultiSliderConstant.JPEG_QUALITY_MAX;

        this.lblJpegQuality = lblJpegQuality;
        // The label, not the slider, holds the quality text that GetIdfSetting parses back.
        lblJpegQuality.Text = ifd.jpegQuality.ToString();
    }

    /// <summary>
    /// txtFileName is optional; without it no name field is wired and the txtFileName field is left
    /// unchanged.
    /// </summary>
    protected void InitializePanelSP(CtmButton btnFolder, UITextField txtFolder, UITextField txtFileName = null)
    {
        btnSelectFolder = btnFolder;
        // Calling this twice adds the handler twice, and Dispose removes only one subscription.
        btnSelectFolder.Click += HandleShFolderClick;

        this.txtFolder = txtFolder;

        if (txtFileName != null)
        {
            // Names longer than 64 characters make the file name field read-only.
            if (GetMaxSaveFileNameLength() > 64)
            {
                this.txtFileName = txtFileName;
                this.txtFileName.Enabled = false;
            }
            else
            {
                this.txtFileName = txtFileName;
                // Only an editable name field is hooked to OnFileNameChanged.
                this.txtFileName.EditingChanged += OnFileNameChanged;
            }

            // Both branches show the last saved name, editable or not.
            this.txtFileName.Text = lastFileName;
        }

        // The folder is reloaded from the file IO manager each time, which dialogOk updates on
        // success.
        lastOutPutFolder        = AppCenter.FileIOManager
                                                 .GetImageFileInfo()
                                                 .OutPutFolder;

        this.txtFolder.Text     = lastOutPutFolder;
    }

    protected virtual void openPreference()
    {
    }

    protected virtual void closePreference()
    {
    }

    #endregion

    /// <summary>
    /// A folder select button
    /// </summary>
    public void HandleShFolderClick(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Reacts to a change of output type by calling TypeOptionSuggestExtansion.
    /// </summary>
    protected void HandleTypeSelectionChanged(object sender, EventArgs e)
    {
        TypeOptionSuggestExtansion();
    }

    /// <summary>
    /// Writes fixed output settings into the caller's Ifd, then copies the JPEG quality shown in
    /// the label. Overrides can add their own settings.
    /// </summary>
    public virtual void GetIfdSetting(ref Ifd ifd)
    {
        ifd.openEXROption   = EXR_DISPLAY;
        ifd.AvOutColor      = Ifd.COLOR_NONE;
        ifd.AvOutLUT        = 0xFFFF;
        ifd.UseIfd          = true;

        var widthBuffer = ifd.jpegQuality;
        // If the label does not parse, TryParse sets widthBuffer to 0, so jpegQuality becomes 0
        // rather than keeping its old value.
        Int32.TryParse(lblJpegQuality.Text, out widthBuffer);
        ifd.jpegQuality = widthBuffer;
    }

    /// <summary>
    /// Child override then invoke to below process
    /// </summary>
    public virtual void dialogOk(object sender, EventArgs e)
    {
        // Only IOException is caught and printed; any other exception leaves the handler.
        try
        {
            // Returns without saving when the folder and name cannot be used. Empty fields keep
            // the stored values.
            if (!IsSaveFileCreationPossible(txtFolder.Text, txtFileName.Text, true, true))
                return;

            //--------------------------------------------------------------------------------
            // Update them
            if (txtFolder.Text != "")
            {
                // The field and the shared image file info are both updated, so InitializePanelSP
                // and later saves see the same folder.
                lastOutPutFolder = txtFolder.Text;
                AppCenter.FileIOManager.GetImageFileInfo().OutPutFolder = txtFolder.Text;
            }

            if (txtFileName.Text != "")
            {
                lastFileName = txtFileName.Text;
                AppCenter.FileIOManager.GetImageFileInfo().FileName = txtFileName.Text;
            }
            // This writes to the same default Ifd that InitializePanelOP reads its options from.
            AppCenter.ImageProcessingManager.GetDefaultIfd().openEXROption = EXR_DISPLAY;

            // Null when there is no view controller; the lens-mode comparison below is then false.
            ClassAdjustmentParameters imageGUIAdjust = AppCenter.ViewController?.GetImageGuiAdjusts();

            // A lens-mode adjustment is discarded and replaced with defaults before the correction
            // parameters are applied.
            if ((PPDefine.ADJUST_TYPE[(int)PPDefine.EmReviewImageAdjustMode.EmReviewImageAdjustMode_Lens]) == (imageGUIAdjust?.adjMode))
            {
                imageGUIAdjust = new ClassAdjustmentParameters();
                // The stored GUI adjustments are deleted as well, so the discarded lens adjustment
                // is not used again.
                AppCenter.ViewController?.DeleteImageGuiAdjusts();
            }

            // Correction parameters for the saved image and thumbnail are applied first, then
            // those that use the user setting and the GUI adjustment.
            AppCenter.MainProcess
                     .CorrectionParameterForSaveImageAndThumbnail(AppCenter.ImageProcessingManager.GetDevParam());
            AppCenter.MainProcess
                     .CorrectionParameterForSaveImage(AppCenter.MainProcess.SystemManager?.S_USER_SETTING__pUSER, imageGUIAdjust, AppCenter.Localization);
        }
        catch (IOException ex)
        { ex.PrintStackTrace(); }
    }

    /// <summary>
    /// Unlike dialogOk, this does nothing when MainProcess is null and passes null in place of the
    /// GUI adjustments.
    /// </summary>
    public virtual void dialogCancel(object sender, EventArgs e)
    {
        if (AppCenter.MainProcess != null)
        {
            AppCenter.MainProcess
                 .CorrectionParameterForSaveImageAndThumbnail(AppCenter.ImageProcessingManager?.GetDevParam());

            AppCenter.MainProcess
                 .CorrectionParameterForSaveImage(AppCenter.MainProcess.SystemManager?.S_USER_SETTING__pUSER, null, AppCenter.Localization);
        }
    }

    #region SemanticConnectLogic methods
    /// <summary>
    /// Display strings and inner values are parallel arrays, so the index of one must line up with
    /// the other.
    /// </summary>
    protected class SaveSizeDataSource : DropDownDataSource
    {
        public SaveSizeDataSource()
        {
            // The order here sets the on-screen order; index 0 is "As source size".
            valueList = new string[]
            {
                EMZ.System.GetString(S_STRING_TYPE.S_STRING_1580),  //"As source size"
                EMZ.System.GetString(S_STRING_TYPE.S_STRING_1581),  //"x1.25"
                EMZ.System.GetString(S_STRING_TYPE.S_STRING_1582),  //"x1.5"
                EMZ.System.GetString(S_STRING_TYPE.S_STRING_1583),  //"x2"
                EMZ.System.GetString(S_STRING_TYPE.S_STRING_1584),  //"x2.5"
                EMZ.System.GetString(S_STRING_TYPE.S_STRING_1585),  //"x3"
                EMZ.System.GetString(S_STRING_TYPE.S_STRING_1586),  //"x3.5"
                EMZ.System.GetString(S_STRING_TYPE.S_STRING_1587),  //"x4"
            };
            // Entry i holds the Ifd size constant for display string i.
            innerValueList = new int[]
            {
                Ifd.IF_SOURCE_SIZE,
                Ifd.IF_MULTIPLE_125,
                Ifd.IF_MULTIPLE_150,
                Ifd.IF_MULTIPLE_200,
                Ifd.IF_MULTIPLE_250,
                Ifd.IF_MULTIPLE_300,
                Ifd.IF_MULTIPLE_350,
                Ifd.IF_MULTIPLE_400,
            };
        }

        /// <summary>
        /// The SHI option is appended last, so the existing indexes keep their meaning.
        /// </summary>
        public SaveSizeDataSource(bool isNeedSHI) : this()
        {
            // When false, the eight-entry lists from the default constructor stay as they are.
            if (isNeedSHI)
            {
                valueList = new string[]
                {
                    EMZ.System.GetString(S_STRING_TYPE.S_STRING_1580),  //"As source size"
                    EMZ.System.GetString(S_STRING_TYPE.S_STRING_1581),  //"x1.25"
                    EMZ.System.GetString(S_STRING_TYPE.S_STRING_1582),  //"x1.5"
                    EMZ.System.GetString(S_STRING_TYPE.S_STRING_1583),  //"x2"
                    EMZ.System.GetString(S_STRING_TYPE.S_STRING_1584),  //"x2.5"
                    EMZ.System.GetString(S_STRING_TYPE.S_STRING_1585),  //"x3"
                    EMZ.System.GetString(S_STRING_TYPE.S_STRING_1586),  //"x3.5"
                    EMZ.System.GetString(S_STRING_TYPE.S_STRING_1587),  //"x4",
                    EMZ.System.GetString(S_STRING_TYPE.S_STRING_1588),  //"SHI"
                };
                // IF_SHI sits at index 8, matching the ninth display string.
                innerValueList = new int[]
                {
                    Ifd.IF_SOURCE_SIZE,
                    Ifd.IF_MULTIPLE_125,
                    Ifd.IF_MULTIPLE_150,
                    Ifd.IF_MULTIPLE_200,
                    Ifd.IF_MULTIPLE_250,
                    Ifd.IF_MULTIPLE_300,
                    Ifd.IF_MULTIPLE_350,
                    Ifd.IF_MULTIPLE_400,
                    Ifd.IF_SHI
                };
            }
        }
    }

    /// <summary>
    /// Maps the four color choices to Ifd color constants, with "As source color" mapped to
    /// COLOR_NONE.
    /// </summary>
    protected class SaveColorDataSource : DropDownDataSource
    {
        public SaveColorDataSource()
        {
            valueList = new string[]
            {
                EMZ.System.GetString(S_STRING_TYPE.S_STRING_919),   //"As source color"
                EMZ.System.GetString(S_STRING_TYPE.S_STRING_370),   //"mono"
                EMZ.System.GetString(S_STRING_TYPE.S_STRING_604),   //"rgb"
                EMZ.System.GetString(S_STRING_TYPE.S_STRING_1589),  //"cmy"
            };
            innerValueList = new int[]
            {
                Ifd.COLOR_NONE,
                Ifd.COLOR_MONO,
                Ifd.COLOR_RGB,
                Ifd.COLOR_CMY,
            };
        }
    }

    /// <summary>
    /// Builds the output type list, TIFF, DNG and JPEG, or only DNG and JPEG for X3F sources.
    /// </summary>
    protected class SaveTypeDataSource : DropDownDataSource
    {
        /// <summary>
        /// X3F sources get no TIFF entry, which matches the DNG fallback in InitializePanelOP.
        /// </summary>
        public SaveTypeDataSource(bool bX3f)
        {
            // The same enum value has different indexes in the two lists; for example, OUT_DNG is
            // index 0 here and index 1 in the other list.
            if (bX3f)
            {
                valueList = new string[]
                {
                EMZ.System.GetString(S_STRING_TYPE.S_STRING_376),    //"dng"
                EMZ.System.GetString(S_STRING_TYPE.S_STRING_385),    //"jpeg"
                };
                innerValueList = new int[]
                {
                Ifd.OUT_DNG,
                Ifd.OUT_JPEG,
                };
            }
            else
            {
                valueList = new string[]
                {
                EMZ.System.GetString(S_STRING_TYPE.S_STRING_375),    //"tiff"
                EMZ.System.GetString(S_STRING_TYPE.S_STRING_376),    //"dng"
                EMZ.System.GetString(S_STRING_TYPE.S_STRING_385),    //"jpeg"
                };
                innerValueList = new int[]
                {
                Ifd.OUT_TIFF,
                Ifd.OUT_DNG,
                Ifd.OUT_JPEG,
                };
            }
        }
    }
    #endregion
}
