/*
 * Preference dialog in which each option group appears in several matrix controls that must show
 * the same choice. The write-only int properties push one index into several copies, while
 * MatrixSelectionChanged reads one copy's index per group, turns it into a string through the
 * PreferenceString tables and reselects every copy by that string. When the handler attaches,
 * checkbox states load from displayPreference and the animation-app text, PRI label and device
 * info refresh. Checkbox and slider changes are forwarded at once, to MVKPreferenceDialogTalker or
 * straight into MPreferenceManager's display preferences.
 */
using MvkServer.Device;
using MvkServer.Glb;
using FileIOManager_MAUI;
using ImageProcessingManager_MAUI;
using PreferenceManager_MAUI;
using PreferenceManager_MAUI.PreferenceStruct;
using Microsoft.Maui.Controls.Xaml;
using LanveNor.Common;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.Control;
using static MvkServer.Glb.MvkCreateImage;
using Microsoft.Maui.Controls.Shapes;
using MvkusOps.MacOS.XCode.AdhocBind;
using static Microsoft.Maui.ApplicationModel.Permissions;
using static LanveNor.Ui.Control.CtmComboBox;
using static PreferenceManager_MAUI.PreferenceString;



namespace LanveNor.Ui.Forms;

public partial class PreferenceDialog : CtmPage4Modal
{
    public int App
    {
        // Chained assignment gives each listed matrix the same index; matrixAnimationApp1 is set
        // only through setMatrixAnimationApp.
        set { this.matrixAnimationApp.SelectedCellIndex = matrixAnimationApp0.SelectedCellIndex = value; }
    }
    public int X3FXS
    {
        set { matrixX3FXS.SelectedCellIndex = matrixX3FXS0.SelectedCellIndex = matrixX3FXS1.SelectedCellIndex = value; }
    }
    public int DefSave
    {
        set { matrixDefaultSavePlace.SelectedCellIndex = matrixDefaultSavePlace1.SelectedCellIndex = matrixDefaultSavePlace0.SelectedCellIndex = value; }
    }
    public int Open
    {
        set { matrixOpeningSetting2.SelectedCellIndex = matrixOpeningSetting1.SelectedCellIndex = matrixOpeningSetting0.SelectedCellIndex = matrixOpeningSetting.SelectedCellIndex = value; }
    }
    public int OpenX3I
    {
        set { this.matrixOpeningSettingX3I0.SelectedCellIndex = value; }
    }
    public int IconSize
    {
        set { this.matrixIconSize.SelectedCellIndex = value; }
    }
    public int ResetMode
    {
        set { this.matrixResetMode.SelectedCellIndex = value; }
    }
    public PreferenceDialog()
    {
        
        // MatrixSelectionChanged and setPRILabel run right after this call, so the matrices,
        // Cmb_PRI and the labels must already exist; setPRILabel runs again once the handler
        // attaches.
        InitializeComponent();

        HandlerChanged += OnHandlerChangedLayout;
        
       
        MatrixSelectionChanged();
        setPRILabel();
        // Binding DataMap CheckBox
        CheckBoxDisplaySplash.BindingContext = PreferenceDialogSettings();
        

        
    }

    /// <summary>
    /// Runs on every handler change and reloads the checkbox states from displayPreference each
    /// time.
    /// </summary>
    private void OnHandlerChangedLayout(object sender, EventArgs evt)
    {
        LoadPreferenceDialogInformation();
        UpdateAnimationAppText();
        LoadPreferenceDialogPanelBaseDisplaySettings();
        setPRILabel();
        setTextDeviceInfo();            
    }

    public void AwakeFromNib()
    {
        MVKPreferenceDialogTalker.PreferenceDialog = this;
        this.WindowOwner = MainWindow.Window;
    }

    protected void Dispose(bool disposing)
    {
        Common.MVKPreferenceDialogTalker.PreferenceDialog = null;
    }


    protected void setupSlider(CtmMultiSlider target, string title)
    {
        // A null target is ignored; otherwise the title goes to the label reached through the
        // slider's INSViewePosition view.
        if (target != null)
        {
            ((INSViewePosition)target).CtmMultiSliderLabel.Text = title; 
        }
    }

    private void HandleSliderValueChangedHDD(object sender, EventArgs e)
    {
        // The cast to byte drops any fraction: 12.7 is stored as 12.
        MPreferenceManager.PreferenceInfo.displayPreference.multiSliderPreHDD = (byte)multiSliderPreHDD.CtmSlider.Value;
    }
    private void HandleSliderValueChanged(object sender, EventArgs e)
    {
        MPreferenceManager.PreferenceInfo.displayPreference.multiSliderRevbgCol = (byte)multiSliderRevbgCol.CtmSlider.Value;
    }

    private void HandleBtnAnimeAppActivated(object? sender, EventArgs e)
    {
        ShowAnimeAppSelectDialog();
    }

    /// <summary>
    /// Both the button and the matrix open the same selection dialog.
    /// </summary>
    private void HandleMatrixAnimeAppActivated(object sender, CheckedChangedEventArgs e)
    {
        ShowAnimeAppSelectDialog();
    }

    public void MatrixSelectionChanged()
    {
        // Each line uses one copy's selected index as an index into the matching PreferenceString
        // table, so an index outside that table throws.
        setMatrixAnimationApp(MatrixSelectionChangedPostProcessBulkAppx(PreferenceString.imageAnimationAppInstalled[matrixAnimationApp0.SelectedCellIndex]));
        setMatrixX3FColorSetting(PreferenceString.imageX3FColorSetting[matrixX3FXS0.SelectedCellIndex]);
        setMatrixDefaultSaveSetting(PreferenceString.imageSaveSetting[matrixDefaultSavePlace0.SelectedCellIndex]);
        setMatrixOpeningSetting(PreferenceString.imageOpeningSetting[matrixOpeningSetting.SelectedCellIndex]);
        setMatrixOpeningSettingX3I(PreferenceString.imageOpeningSettingForX3I[matrixOpeningSettingX3I0.SelectedCellIndex]);
        setMatrixIconSizeSetting(PreferenceString.imageIconSize[matrixIconSize0.SelectedCellIndex]);
        setMatrixRevBGColSetting(PreferenceString.imagerevBGColor[matrixIconSize0.SelectedCellIndex]);
        setMatrixResetModeSetting(PreferenceString.imageResetMode[matrixResetMode0.SelectedCellIndex]);
    }

    private void HandleCheckBoxRichMemory(object sender, EventArgs e)
    {
        // Forwards the control name and new state at once rather than waiting for OK.
        MVKPreferenceDialogTalker.TalkToAfter("CheckBoxRichMemory", isChecked: CheckBoxRichMemory.IsChecked);

    }
    private void HandleCheckBoxPre(object? sender, EventArgs e)
    {
        MVKPreferenceDialogTalker.TalkToAfter("CheckBoxPre", isChecked: CheckBoxPre.IsChecked);
    }
    private void HandleCheckBoxGPU(object? sender, EventArgs e)
    {

            MVKPreferenceDialogTalker.TalkToAfter("CheckBoxGPU", isChecked: CheckBoxGPU.IsChecked);
    }

    public void HandleCmbPRIChanged(object sender, EventArgs e)
    {
        // Only a CtmComboBox sender updates the label; any other sender is ignored.
        if(sender is CtmComboBox cmb)
        {
            setPRILabel(cmb.SelectedIndexFromSuffix());
        }
        
    }

    private void setPRILabel(int _index = -1)
    {
        int index = 0;
        // A negative argument, including the default -1, means use the combo box's current
        // selection.
        if (_index < 0)
            index = Cmb_PRI.SelectedIndexFromSuffix();
        else index = _index;

        string desc = Cmb_PRI_Config[index].desc;

        textBrunk.Text = desc;

        // Scales total bytes by the option's util factor and converts to GiB: 8,589,934,592 bytes
        // with util 0.5 gives 4.00.
        double usedPRICapacity = (((double)GlobalInfo.insTotalBytesOfPRI) * Cmb_PRI_Config[index].util) / (1024.0 * 1024 * 1024);
        // Both branches write the same text; only the colour differs, dark orange when the RAM
        // limit is exceeded.
        if (!GlobalInfo.insExceedRamLimits)
        {
            // maxGB.Text is a string, so the F2 specifier does not apply to it and it is inserted
            // as it stands.
            lblPRE.Text = string.Format("{0:F2}GB/{1:F2}GB", usedPRICapacity, maxGB.Text);
            lblPRE.TextColor = Colors.White;
        }
        else
        {
            lblPRE.Text = string.Format("{0:F2}GB/{1:F2}GB", usedPRICapacity, maxGB.Text);
            lblPRE.TextColor = Colors.DarkOrange;
        }
    }

    public void HandleCmbGPUChanged(object? sender, EventArgs e)
    {
        {
            setGPULabel(Cmb_GPU.SelectedIndexFromSuffix());
        }
    }

    private void setGPULabel(int index)
    {
        // Three cases by graphics flags: both present, neither present (shown in dark orange), or
        // exactly one, which shows the device name and its memory.
        if (GlobalInfo.MachineHasNVIDIAGraphicsCard == true  && GlobalInfo.MachineHasAMDGraphicsCard == true )
        {
            lblGPUName.Text = "AMDFƓŚâXˇżAMD";
            lblGPUName.TextColor = Colors.White;
        }
        else
        {
            if (GlobalInfo.MachineHasNVIDIAGraphicsCard == false  && GlobalInfo.MachineHasAMDGraphicsCard == false )
            {
                lblGPUName.Text = "ĘjĆÉrDAMDĚXŃýNóĎ";
                lblGPUName.TextColor = Colors.DarkOrange;
            }
            else
            {
                string _miMMKGLBVDEVICE = miMMKGLBVDEVICE._MMKGLBVDEVICE;
                // Bytes to GB with two decimals: 4,294,967,296 gives "4.00 GB".
                double total = miMMKGLBVIDIA.SYSTEMMAXMEMORY / (1024.0 * 1024 * 1024);
                lblGPUName.Text = _miMMKGLBVDEVICE + " (" + string.Format("{0:F2}", total) + " GB)";
                lblGPUName.TextColor = Colors.White;
            }
        }
    }

    private void InitializePreferenceDialogPopupHelp()
    {
    }

    public void dialogOk(object sender, EventArgs e)
    {
        // The talker is notified before the close check; the page closes only when
        // CloseWhenBackgroundIsTapped is set and otherwise stays open after OK.
        MVKPreferenceDialogTalker.TalkToBefore("PreferenceDialogClose", other: true);
        Console.WriteLine("Ok is pressed");
        if (this.CloseWhenBackgroundIsTapped)
            Close();

    }

    public void dialogCancel(object sender, EventArgs e)
    {
        // Cancel notifies no one and, like OK, closes only when CloseWhenBackgroundIsTapped is
        // set.
        Console.WriteLine("Cancel is pressed");
        if (this.CloseWhenBackgroundIsTapped)
            Close();
    }

    private void ShowAnimeAppSelectDialog()
    {
    }

    void ctmMultiSliderBackgroundValueChange()
    {
    }


    #region ŹłäVŹ÷Channelā¦Źaä÷ÉKē÷Üų

    private void LoadPreferenceDialogInformation()
    {
    
    }

    private void LoadPreferenceDialogPanelBaseDisplaySettings()
    {
    // Copies each stored flag into its checkbox; this runs on handler attach, after the
    // constructor has built the controls.
    CheckBoxDisplaySplash.IsChecked = displayPreference.checkBoxDisplaySplash;
    CheckBoxCopyrightSave.IsChecked = displayPreference.checkBoxCopyrightSave;
    CheckBoxXLens.IsChecked = displayPreference.checkBoxXLens;
    CheckBoxRichMemory.IsChecked = displayPreference.checkBoxRichMemory;
    CheckBoxPre.IsChecked = displayPreference.checkBoxPre;
    CheckBoxSEL.IsChecked = displayPreference.checkBoxSEL;
    CheckBoxGPU.IsChecked = displayPreference.checkBoxGPU;
    CheckBoxBinning.IsChecked = displayPreference.checkBoxBinning;

    CheckBoxX3IEdit.IsChecked = displayPreference.checkBoxX3IEdit;

    }

    private void setMatrixAnimationApp(string fileValue)
    {
        // Passes the same string to every copy so the three controls stay in step.
        this.matrixAnimationApp.SelectCellByString(fileValue);
        this.matrixAnimationApp0.SelectCellByString(fileValue);
        this.matrixAnimationApp1.SelectCellByString(fileValue);
    }

    private void setMatrixX3FColorSetting(string fileValue)
    {
        this.matrixX3FXS.SelectCellByString(fileValue);
        this.matrixX3FXS0.SelectCellByString(fileValue);
        this.matrixX3FXS1.SelectCellByString(fileValue);
        this.matrixX3FXS2.SelectCellByString(fileValue);
        this.matrixX3FXS3.SelectCellByString(fileValue);
        this.matrixX3FXS4.SelectCellByString(fileValue);
    }
    private void setMatrixDefaultSaveSetting(string fileValue)
    {
        this.matrixDefaultSavePlace.SelectCellByString(fileValue);
        this.matrixDefaultSavePlace0.SelectCellByString(fileValue);
        this.matrixDefaultSavePlace1.SelectCellByString(fileValue);
    }
    private void setMatrixOpeningSetting(string fileValue)
    {
        this.matrixOpeningSetting.SelectCellByString(fileValue);
        this.matrixOpeningSetting0.SelectCellByString(fileValue);
        this.matrixOpeningSetting1.SelectCellByString(fileValue);
        this.matrixOpeningSetting2.SelectCellByString(fileValue);

    }
    private void setMatrixOpeningSettingX3I(string fileValue)
    {
        this.matrixOpeningSettingX3I.SelectCellByString(fileValue);
        this.matrixOpeningSettingX3I0.SelectCellByString(fileValue);
        this.matrixOpeningSettingX3I1.SelectCellByString(fileValue);
    }
    private void setMatrixIconSizeSetting(string fileValue)
    {
        this.matrixIconSize.SelectCellByString(fileValue);
        this.matrixIconSize0.SelectCellByString(fileValue);
        this.matrixIconSize1.SelectCellByString(fileValue);
        this.matrixIconSize2.SelectCellByString(fileValue);
    }
    private void setMatrixRevBGColSetting(string fileValue)
    {
    }

    private void setMatrixResetModeSetting(string fileValue)
    {
        this.matrixResetMode.SelectCellByString(fileValue);
        this.matrixResetMode0.SelectCellByString(fileValue);
    }

    private void UpdateAnimationAppText()
    {
        // An empty selection set gives an empty text.
        textAnimeApp.Text = string.Join(", ", animImageAppSelectSet1);
    }

    private void SetPreferenceDialogInformation()
    {
       
    }
    #endregion
}
