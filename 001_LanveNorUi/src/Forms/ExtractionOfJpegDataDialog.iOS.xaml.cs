/*
 * Collects JPEG-extraction settings in a modal page and writes them into the shared PreferenceData
 * when OK is pressed. The destination folder entry and its select button are usable only while
 * CtmCheckBox0 is checked. CtmDialog_Opened grays them out on opening, and SelectionChanged leaves
 * only the clicked box checked and enables or grays the folder controls to match.
 * HandleShFolderClick fills the folder entry from a folder picker. dialogOk refuses to save while
 * the folder option is on but the entry is empty.
 */
using FILEIO.Manager;
using Foundation;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using LanveNor.Ui.Handler;
using LanveNor.Ui.View;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using X3F_ENGINE;
using Manager = LanveNor.Ui.Manager.PreferenceDataManager;

namespace LanveNor.Ui.Forms;

public partial class ExtractionOfJpegDataDialog : CtmPage4Modal
{
    /// <summary>
    /// create ExtractionOfJpegDataDialog on OtherDialog/ExtractionOfJpegDataDialog
    /// </summary>
    /// <param name="mainWindowX3fItems">Main Current Window X3fItems</param>
    public ExtractionOfJpegDataDialog(List<CtmListViewItem> mainWindowX3fItems, List<CtmListViewItem> mainWindowSelectedX3fItems)
    {
        InitializeComponent();
    }
    static ExtractionOfJpegDataDialog()
    {
    }

    public int FileSelectJExt
    {
        set
        {
        }
    }


    /// <summary>
    /// Wires the cancel and folder buttons to their handlers and routes CheckedChanged of both the
    /// X3F and DNG radio buttons to SelectionChanged.
    /// </summary>
    private void Initialize()
    {
        ButtonCancel.Click += dialogCancel;
        ButtonFolder.Click += HandleShFolderClick;
        RadioButtonX3F.CheckedChanged += SelectionChanged;
        RadioButtonDNG.CheckedChanged += SelectionChanged;
    }
    public void AwakeFromNib()
    {
        dialogOkButton = btnOKJExt;
        dialogCancelButton = btnCancelJExt;
    }

    private void absLayout_HandlerChanged(object sender, System.EventArgs e)
    {
    }

    private void CtmDialog_Opened(System.Object sender, System.EventArgs e)
    {

        // Applies the same grayed, disabled state that SelectionChanged sets when another box is
        // chosen, so the folder controls start consistent with an unchecked CtmCheckBox0.
        if (CtmCheckBox0.IsChecked == false)
        {
            LabelDestination.TextColor = Colors.DarkGray;
            txtFolderJExt.IsEnabled = false;
            btnSelectFolderJExt.IsEnabled = false;
        }
    }

    public async void dialogOk(System.Object sender, System.EventArgs e)
    {
        if (CtmCheckBox0.IsChecked == true)
        {
            // With the folder option on, a null or empty folder entry shows an alert and returns
            // before any preference is written, so nothing from this dialog is saved.
            if (string.IsNullOrEmpty(txtFolderJExt.Text))
            {
                await Application.Current.MainPage.DisplayAlert(Translation.GetText("AlertMessage"), 
                    Translation.GetText("NoCheckedJpegFolder"),
                    Translation.GetText("OK"));
                return;
            }
            // The folder selector index and directory are stored only when the folder option is
            // on; otherwise the previously saved values stay. A negative index would wrap to a
            // large value in the uint cast.
            Manager.PreferenceData.ulExtractJpgFolderSelect = (uint)ColumsSelector.SelectedIndex;
            Manager.PreferenceData.StrExtractJpgDirectory = txtFolderJExt.Text;
        }

        // These check box states, the enlargement rate index and the range choice are saved
        // whether or not the folder option is on.
        Manager.PreferenceData.IsExtractJpgSizeSmall = CtmCheckBox1.IsChecked;
        Manager.PreferenceData.IsExtractJpgReSize = CtmCheckBox2.IsChecked;
        Manager.PreferenceData.IsExtractJpgReName = CtmCheckBox3.IsChecked;

        Manager.PreferenceData.ulJpgEnlargementRate = (uint)CmbSelectValue.SelectedIndex;

        // The order X3F, DNG, TIFF passed to WhichIsToggled decides which number is stored for
        // each radio button.
        Manager.PreferenceData.mDwRangeSelect = (uint)Switch.WhichIsToggled(RadioButtonX3F, RadioButtonDNG, RadioButtonTIFF);
    }

    /// <summary>
    /// Closes the page first, then disposes the dialog.
    /// </summary>
    public void dialogCancel(System.Object sender, System.EventArgs e)
    {
        ((IPage)Page).Close();
        Dispose(true);
    }

    protected void openPreference()
    {
        // The IsOpeningPreference flag stops a second PreferenceDialog from opening while one is
        // shown; closePreference clears it so a later call can open one again.
        if (IsOpeningPreference == false)
        {
            PreferenceDialog = new PreferenceDialog();
            ((IPage)PreferenceDialog).ParentForm = MainWindow;
            ((IPage)PreferenceDialog).Parent = this;
            PreferenceDialog.dialog = this;
            ((IPage)PreferenceDialog).ShowModalPage();
            IsOpeningPreference = true;
        }
    }
    protected void closePreference()
    {
        if (IsOpeningPreference == true)
        {
            IsOpeningPreference = false;
        }
    }

    protected void InitializePanelSP(Entry txtFolder)
    {
        string path = Manager.PreferenceData.StrExtractJpgDirectory;
        // Falls back to the desktop path when no directory is saved or the saved one no longer
        // exists.
        if (string.IsNullOrEmpty(path) || !FileIOManager_MAUI.IsExistDirectory(path))
        {
            path = FileIOManager_MAUI.DesktopPath;
        }

        txtFolder.Text = path;
    }

    public async void HandleShFolderClick(object sender, System.EventArgs e)
    {
        // フォルダを選択するダイアログを表示する
        var folderPicker = new FolderSelectHandler(textBox: txtFolderJExt);
        string selectedFolder = await folderPicker.Execute("");

        // フォルダが選択された場合の処理
        if (!string.IsNullOrEmpty(selectedFolder))
        {
            // A null or empty result from the picker leaves both the entry text and
            // isFolderSelected unchanged.
            txtFolderJExt.Text = selectedFolder;
            isFolderSelected = true; // フォルダが選択されたことを記録
        }
    }


    private void InitializeTargetItems()
    {

    }

    /// <summary>
    /// Export exposes this handler to the Objective-C runtime under the selector SelectionChanged:.
    /// </summary>
    [Export("SelectionChanged:")]
    public void SelectionChanged(object sender, CheckedChangedEventArgs e)
    {
        // Only the box that raised the event stays checked and the other three are cleared, so at
        // most one of the four remains checked.
        Collection<CtmCheckBox> checkBoxList =
            new Collection<CtmCheckBox>() { CtmCheckBox0, CtmCheckBox1, CtmCheckBox2, CtmCheckBox3 };

        // CheckBoxの有効・無効を切り替える
        foreach (var item  in checkBoxList)
        {
            if (item == sender)
            {
                item.IsChecked = true;
            }
            else
            {
                item.IsChecked = false;
            }
        }

        // CheckBox0は状態によって文字色を変える
        if ((sender as CtmCheckBox)?.Name == "CtmCheckBox0")
        {
                LabelDestination.TextColor = Colors.Black;
                txtFolderJExt.IsEnabled = true;
                btnSelectFolderJExt.IsEnabled = true;
        }
        else
        {
                // Any other sender, including one that is not a CtmCheckBox and so yields a null
                // Name above, grays the destination label and disables the folder entry and
                // button.
                LabelDestination.TextColor = Colors.DarkGray;
                txtFolderJExt.IsEnabled = false;
                btnSelectFolderJExt.IsEnabled = false;
        }
    }

}
