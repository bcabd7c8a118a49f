/*
 * A modal print-settings page that loads saved print parameters, fills the paper-size, color and
 * monochrome lists, and builds a preview of each target image laid out on the chosen paper. The
 * constructor stores the caller's item lists, then Initialize creates the print-setting helpers,
 * fills the lists and info labels, loads per-item filter settings and runs a first preview pass
 * while Cancel and Print stay disabled. Checkbox, list and button handlers route back into
 * initalizePreviewViewAll, which cancels pending preview work and then, depending on the margin
 * setting, calls initPreviewPicInfo. As image jobs finish, HandleFinishGetImage counts them down.
 * On the last one it reloads the stored settings on the main thread and re-enables the buttons
 * once no further preview work remains. OK saves the dialog info and print parameters, Cancel
 * closes the preview, and Dispose releases the helpers and marks the state as released.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Maui.Controls;
using CoreGraphics;
using Foundation;

using Common_MAUI;
using LanveNor.Ui.Control;
using LanveNor.Ui.View;
using LanveNor.Ui.Print;
using LanveNor.Ui.Forms;
using LanveNor.Ui.BasicOpe;
using LanveNor.Manager.ImageProcessingManager;
using SkiaSharp;
using SkiaSharp.Views.iOS;
using static LanveNor.Ui.ResolutionConverter<LanveNor.Ui.Forms.PrintDialog>;

namespace LanveNor.Ui.Forms;

public partial class PrintDialog : CtmPage4Modal
{
    #region Properties
    /// <summary>
    /// Read by updateIfEnabled: the color list stays usable only while this equals
    /// MainWindowDefine.IF.None. The getter is private, so the owner can set the value but not read
    /// it back.
    /// </summary>
    public int If { set; private get; }

    /// <summary>
    /// Compared with MainWindowDefine.E_X3fADJ.None in updateX3fAdjEnabled to decide whether
    /// sppaSelector can be used.
    /// </summary>
    public int X3fAdj { set; private get; }

    /// <summary>
    /// Native handle supplied by the owner. This and the three pointer properties below it have
    /// public setters and private getters, so values flow into the page only.
    /// </summary>
    public System.IntPtr inputimage
    {
        set;
        private get;
    }
    public System.IntPtr lensinfo
    {
        set;
        private get;
    }
    public System.IntPtr caminfo
    {
        set;
        private get;
    }
    public System.IntPtr uniqueID
    {
        set;
        private get;
    }
    /// <summary>
    /// When true, HandleSelectionChangedSppa always asks for the after-preview filtering method and
    /// does not check the RGB/CMYK and IF conditions.
    /// </summary>
    public bool IsXEWindow
    {
        set;
        private get;
    }
    #endregion

    /// <summary>
    /// Each list argument replaces its field only when it is non-null, so passing null keeps
    /// whatever the field already holds. All setup, including the first preview pass, runs inside
    /// the constructor through Initialize.
    /// </summary>
    public PrintDialog(List<CtmListViewItem> mainWindowItems = null,
                       List<CtmListViewItem> mainWindowSelectedItems = null,
                       ClassAdjustmentParameters clAdjustParamReview = null)
    {
        // Create List of Output Results
        if (mainWindowItems != null)
            _mainWindowItems = mainWindowItems;
        if (mainWindowSelectedItems != null)
            _mainWindowSelectedItems = mainWindowSelectedItems;
        if (clAdjustParamReview != null)
            _clAdjustParamReview = clAdjustParamReview;
        
        // A zero handle gives InitialParam an object before InitalizeSettingInfo replaces it with
        // the first item's camera settings.
        InitialParam = new GetCameraShootingSettingValue(IntPtr.Zero);

        // Initialize Dialog
        Initialize();
    }

    #region Constructor
    /// <summary>
    /// Order matters here. mCtmPrint and the two information dialogs must exist before
    /// InitializeTargetItems reads from them and before AwakeFromNib uses mCtmPrint. _isFinishInit
    /// is set only after the lists are filled, so selection-change events raised during setup
    /// update the pattern lists without rebuilding the preview.
    /// </summary>
    private void Initialize()
    {
        // Display and Control init process
        InitializeComponent();

        // Used to output Exceptions for debugging
        ExConst = new ClassExceptionConstants();

        // Gets the application version.
        _classPreferenceDatCommon = new ClassPreferenceDatCommon();
        // The version string comes from the preference data object created just above.
        appVersion = _classPreferenceDatCommon.GetAppVersion();

        // Initialize to USB transfer disabled state
        _downloadFiles = false;

        // Initialization to show dialog
        _isShowPrintSetting = true;

        // Create instance
        mCtmPrint = new CtmPrintSetting();
        // Both information dialogs are created here because InitializeTargetItems reads its label
        // text from them.
        ctmColorInformation = new CtmColorInformationDialog();
        ctmBalckWhiteInformation = new CtmBlackWhiteInformationDialog();

        // A second CtmPrintSetting, separate from mCtmPrint, which all the other calls in this
        // class go through.
        _CtmPrintSettingForm = new CtmPrintSetting();

        _isMainViewImageSizeChanged = false;
        // Both rectangles start empty. _printRectvisible is later read by changeWidthHeight for
        // its paper index and JIS/TIFF flag.
        _resizeRect = new SKRect();
        _printRectvisible = new SKRect();

        // Allows click processing. HandleFinishGetImage sets this to true again when image jobs
        // end.
        _enablePrintProcess = true;

        InitializeTargetItems();
        InitializeCustomLists();
        // Receives the list that InitializeTargetItems built from the main window's selection.
        InitalizeSettingInfo(_ctmListViewItemList);
        // Stores per-view preview images and sizes before AwakeFromNib starts the full rebuild.
        resizeViewFromPrinterInfo();
        
        _isFinishInit = true;

        // Runs last so the paper-size text and the disabled buttons reflect the lists and settings
        // loaded above.
        AwakeFromNib();   
    }

    /// <summary>
    /// Fills the inch text for the current paper size and disables Cancel and Print, which
    /// HandleFinishGetImage turns back on once preview work ends. It then starts a full preview
    /// rebuild with loadFlg set to true.
    /// </summary>
    public void AwakeFromNib()
    {
        TextPaperSizeInch.Text = mCtmPrint.GetPaperSizeInformation(TextPaperSize.Text);
        
        // Disable Control
        mCtmPrint.ControlPrintButton(BtnCancel, false);
        mCtmPrint.ControlPrintButton(BtnPrint, false);

        initalizePreviewViewAll(true);
    }
    #endregion

    #region Initialization
    /// <summary>
    /// When the main window passed a selection, the stored item list is rebuilt from it and the
    /// matrix flags are cleared. Without one, the matrix gets MainWindowDefine.ConstMatrixNum false
    /// flags, plus one combo-box entry per row taken from ctmColorInformation.items. In both cases
    /// the info labels are refreshed afterwards, and any exception is only written to the console.
    /// </summary>
    private void InitializeTargetItems()
    {
        try
        {
            if (_mainWindowSelectedItems != null)
            {
                // Clear all Lists
                _ctmListViewItemList.Clear();
                _ctmPrintSelectedMatrix.Clear();

                foreach (var item in _mainWindowSelectedItems)
                {
                    // Add to stored list
                    _ctmListViewItemList.Add(item);
                }
            }
            else
            {
                // Keeps _ctmPrintSelectedMatrix and _ctmPrintMatrixComboBoxTextList in step: row n
                // of each refers to item n of ctmColorInformation.items.
                for (int row = 0; row < MainWindowDefine.ConstMatrixNum; row++)
                {
                    _ctmPrintSelectedMatrix.Add(false);
                    _ctmPrintMatrixComboBoxTextList.Add(ctmColorInformation.GetItemForName(ctmColorInformation.items[row].Item2));
                }
            }

            // Update information acquired by CtmColorInformationDialog
            TextCondAdvancedLarge.Text = ctmColorInformation.GetCondAdvancedLargeInformation();
            TextInfoEisoPmodePriority.Text = ctmColorInformation.GetInfoEisoPmodePriority();
            TextCondInfoMovNotRst.Text = ctmColorInformation.GetCondInfomasionMovNotResult();

            // Update information acquired by CtmBlackWhiteInformationDialog
            TextMainIso.Text = ctmBalckWhiteInformation.GetMainIso();
            // This replaces the value set from ctmColorInformation a few lines above, so the label
            // shows the black-and-white dialog's text.
            TextCondAdvancedLarge.Text = ctmBalckWhiteInformation.GetCondAdvanced();
            TextCondSettingBlendIsoPriority.Text = ctmBalckWhiteInformation.GetCondSettingBlendIso_Priority();
        }
        catch (Exception ex)
        {
            Console.WriteLine($"InitializeTargetItems 에러: {ex.Message}");
        }
    }

    /// <summary>
    /// Copies the color pattern items into a new list and lets _handler adjust it for
    /// _nCurrentPrinterModelType. The pattern list is then reloaded from the adjusted copy, and
    /// lstColor selects the handler's index. Errors are only logged.
    /// </summary>
    private void InitializeCustomLists()
    {
        try
        {
            // List of items to initialize
            List<SwitchableDictionaryItem> newColorCooked = new List<SwitchableDictionaryItem>();

            // Copy the contents of one list to another
            _dortanexIFormColorCookedPtnList.GetListForNoProcessUpdate().ForEach(
                            new Action<SwitchableDictionaryItem>(s => { newColorCooked.Add(s); }));

            // Apply device-specific item settings
            _handler.SetItems(_nCurrentPrinterModelType, newColorCooked);

            // Reload list items
            _dortanexIFormColorCookedPtnList.ReloadItems(newColorCooked);

            // Select item
            this.lstColor.SelectedIndex = _dortanexIFormColorCookedPtnList_handler.IndexNo;
        }
        catch (Exception ex)
        {
            Console.WriteLine($"InitializeCustomLists 에러: {ex.Message}");
        }
    }

    /// <summary>
    /// Any If value other than IF.None locks lstColor. The X3F adjustment check below follows the
    /// same pattern for sppaSelector.
    /// </summary>
    private void updateIfEnabled()
    {
        lstColor.IsEnabled = If == (int)MainWindowDefine.IF.None;
    }

    private void updateX3fAdjEnabled()
    {
        sppaSelector.IsEnabled = X3fAdj == (int)MainWindowDefine.E_X3fADJ.None;
    }

    /// <summary>
    /// If the list has no items, an error is shown and the page closes. Otherwise a filtering
    /// dialog is built for print-image previews, using _handler.NowDir when the first item passes
    /// the status table's media check and null otherwise. The first item's camera settings then go
    /// into InitialParam, the X3F settings are reloaded, and both enabled states are brought up to
    /// date.
    /// </summary>
    private void InitalizeSettingInfo(IList<CtmListViewItem> _inCtmListViewItemList)
    {
        if (_inCtmListViewItemList != null && _inCtmListViewItemList.Count.Equals(0))
        {
            // show error dialog
            PrPro.ShowErrorDialog(new InvalidOperationException("There is no image data, so please enable the print settings screen after importing the image."));
            this.Close();
            return;
        }

        // initPreviewPicInfo sets this to true when there are no view rectangles, and
        // HandleFinishGetImage reads it to finish straight away.
        _calledNoSizePrint = false;

        // Both branches pass the same preview type and arguments; only the directory given to the
        // filtering dialog differs.
        if (CtmRegistry.GetInstance().GetController().ContentsController.ctmStatusTable.GetMediaChecker(_inCtmListViewItemList[0]))
        {
            mDortanexFilteringDialog = new CtmDortanexFilteringDialog(_handler.NowDir);
            mCtmPrint.setFilteringInformation(mDortanexFilteringDialog, CtmDortanexFiltering.DortanexFilteringPreviewType.DORTANEX_PRINT_IMAGE,null, -1, -1);
        }
        else
        {
            mDortanexFilteringDialog = new CtmDortanexFilteringDialog(null);
            mCtmPrint.setFilteringInformation(mDortanexFilteringDialog, CtmDortanexFiltering.DortanexFilteringPreviewType.DORTANEX_PRINT_IMAGE,null, -1, -1);
        }

        // Only the first item's settings are used, so with several items the dialog starts from
        // the first one's camera values.
        InitialParam = CtmSettingValue.GetCameraSettingValueProParam(_inCtmListViewItemList[0]);

        setX3FSettingReload();
        LabelTextTop.Text = null;
        // Runs after setX3FSettingReload, so the enabled states reflect the reloaded settings.
        updateIfEnabled();
        updateX3fAdjEnabled();
    }
    #endregion

    #region Event Handlers
    /// <summary>Dispose Event</summary>
    protected void Dispose(bool disposing)
    {
        // Managed cleanup runs only when disposing is true and the state is not already
        // ReleaseResource, so a second call only clears _isFinishOpen again. That cleanup releases
        // mCtmPrint, disposes the update worker, raises the cancel flag on the thread-cancel
        // object and disposes PrintParam. Exceptions are only logged.
        try
        {
            if (disposing && State != DisposableState.ReleaseResource)
            {
                // Global release()
                if (mCtmPrint != null)
                    mCtmPrint.Release();
                if (_updateWorker != null)
                {
                    _updateWorker.Dispose();
                    _updateWorker = null;
                }
                if (_threadCancel != null)
                {
                    // Raising Staus signals cancellation to any work still holding this object.
                    // The field is then cleared so the same object is not signalled twice.
                    _threadCancel.Staus = true;
                    _threadCancel = null;
                }
                if (PrintParam != null)
                {
                    PrintParam.Dispose();
                }
            }
            // Cleared in every case, whether or not disposing was requested.
            _isFinishOpen = false;

            if (State != DisposableState.ReleaseResource)
            {
                // Set last so the guard above skips the release steps on any later call.
                State = DisposableState.ReleaseResource;
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine($"Dispose 에러: {ex.Message}");
        }
    }

    /// <summary>
    /// The Export attribute registers this method with the Objective-C runtime under the selector
    /// previewErrorClose:, so native code can call it by that name.
    /// </summary>
    [Export("previewErrorClose:")]
    private void previewErrorClose(object sender)
    {
        try
        {
            global::System.Console.WriteLine("Message Close start");
            // Both static flags are raised before BtnImageProcessingDialog_Activated runs, so that
            // call already sees the error-close state.
            CtmPrintSetting._bMessageErrorClose = true;
            CtmPrintSetting._bMessageClose = true;
            // Perform image processing work
            BtnImageProcessingDialog_Activated(sender);
            global::System.Console.WriteLine("Message Close end");
        }
        catch (Exception ex)
        {
            Console.WriteLine($"previewErrorClose 에러: {ex.Message}");
        }
    }
    
    /// <summary>
    /// Makes CtmPrintSetting._selectedMatrix one-hot: every flag is cleared, then only the entry at
    /// the sender's SelectedIndex is set. Example: with four flags and index 2 selected, the list
    /// becomes false, false, true, false.
    /// </summary>
    private void SelectionChanged(object sender, CheckedChangedEventArgs e)
    {
        // Retrieve the currently selected toggle information
        int currentSelectIndex = sender is DropDownList dropDownList ? dropDownList.SelectedIndex : -1;

        for (int index = 0; index < CtmPrintSetting._selectedMatrix.Count; index++)
        {
            CtmPrintSetting._selectedMatrix[index] = false;
        }

        CtmPrintSetting._selectedMatrix[currentSelectIndex] = true;
    }

    /// <summary>
    /// Saving happens only when the confirm dialog returns true. Dialog info is saved from
    /// _printDialogMemory, PrintParam is replaced with a newly saved parameter set, and the page
    /// closes. Errors are only logged and leave the page open.
    /// </summary>
    public async void dialogOk(object sender, EventArgs e)
    {
        try
        {
            bool cancel = await PrPro.ShowConfirmDialog("Do you want to save the changes to the print settings?");
            if (cancel)
            {
                PrintDialogInfo printDialogInfo = mCtmPrint.savePrintDialogInfo(_printDialogMemory);
                // The old instance is disposed here because it loses its last reference when
                // PrintParam is overwritten on the next line.
                if (PrintParam != null)
                {
                    PrintParam.Dispose();
                }
                // The as cast leaves PrintParam null if savePrintParameter returns anything other
                // than a ClassPrintParameter.
                PrintParam = mCtmPrint.savePrintParameter() as ClassPrintParameter;

                Close();
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine($"dialogOk 에러: {ex.Message}");
        }
    }

    /// <summary>
    /// On confirmation, marks the dialog as canceled, closes the preview through releaseResources,
    /// raises MainWindowDefine.bPulse when worker threads are still counted, and then closes the
    /// page.
    /// </summary>
    public async void dialogCancel(object sender, EventArgs e)
    {
        try
        {
            bool cancel = await PrPro.ShowConfirmDialog("Cancel is selected. Do we need to discard the current changes?");
            if (cancel)
            {
                _isCanceled = true;
                releaseResources();

                if (ThreadPoolCount > 0)
                {
                    MainWindowDefine.bPulse = true;
                }
                Close();
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine($"dialogCancel 에러: {ex.Message}");
        }
    }
    #endregion

    #region UI Update Method
    /// <summary>
    /// Closes the preview held by mCtmPrint. Failures are logged instead of thrown, so the cancel
    /// path still reaches Close.
    /// </summary>
    private void releaseResources()
    {
        try
        {
            if (mCtmPrint != null)
            {
                mCtmPrint.previewDialogClose();
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine($"ReleaseResources 에러: {ex.Message}");
        }
    }

    /// <summary>
    /// The auto-rotate and auto-crop checkboxes only rebuild the preview. Their new state is read
    /// during the rebuild, not here.
    /// </summary>
    private void CheckBoxAutoRotate_Activated(object sender, EventArgs e)
    {
        initalizePreviewViewAll(false);
    }

    private void CheckBoxAutoCrop_Activated(object sender, EventArgs e)
    {
        initalizePreviewViewAll(false);
    }

    /// <summary>
    /// The inch text is recalculated only when same-size printing is switched on. The preview is
    /// rebuilt in both cases.
    /// </summary>
    private void CheckBoxSamePrint_Activated(object sender, EventArgs e)
    {
        if (CheckBoxSamePrint.IsChecked)
        {
            TextPaperSizeInch.Text = mCtmPrint.GetPaperSizeInformation(TextPaperSize.Text);
        }
        initalizePreviewViewAll(false);
    }

    /// <summary>
    /// Checking the box opens the info-print dialog on a PrintDialogInfo built from
    /// _printDialogMemory. Unchecking it clears that display. Either way the preview is rebuilt so
    /// the change shows.
    /// </summary>
    private void CheckBoxInfoPrint_Activated(object sender, EventArgs e)
    {
        if (CheckBoxInfoPrint.IsChecked)
        {
            // Use data stored in memory.
            PrintDialogInfo printDialogInfo = new PrintDialogInfo(_printDialogMemory);
            mCtmPrint.showInfoPrintDialog(this, ref printDialogInfo);
        }
        else
        {
            // Erase display when checkbox is off
            mCtmPrint.showNoInfoPrintDialog();
        }
        initalizePreviewViewAll(false);
    }

    /// <summary>
    /// Unlike the info checkbox, the header/footer dialog is opened in both states, and the
    /// checkbox state is passed along to it.
    /// </summary>
    private void CheckBoxHeadFootPrint_Activated(object sender, EventArgs e)
    {
        bool isChecked = CheckBoxHeadFootPrint.IsChecked;
        // Use data stored in memory.
        PrintDialogHeadFoot printDialogHeadFoot = new PrintDialogHeadFoot(_printDialogMemory); 
        mCtmPrint.showHeadFootPrintDialog(this, ref printDialogHeadFoot, isChecked);
        initalizePreviewViewAll(false);
    }

    /// <summary>
    /// Opens the same info-print dialog as the checkbox does, but without looking at the checkbox,
    /// so settings can be edited while info printing is off.
    /// </summary>
    private void BtnInfoPrintDlg_Activated(object sender, EventArgs e)
    {
        // Use data stored in memory.
        PrintDialogInfo printDialogInfo = new PrintDialogInfo(_printDialogMemory);
        mCtmPrint.showInfoPrintDialog(this, ref printDialogInfo);
        initalizePreviewViewAll(false);
    }

    /// <summary>
    /// The button opens the header/footer dialog using the checkbox's current state, just as the
    /// checkbox handler does.
    /// </summary>
    private void BtnHeadFootPrint_Activated(object sender, EventArgs e)
    {
        bool isChecked = CheckBoxHeadFootPrint.IsChecked;

        // Use data stored in memory.
        PrintDialogHeadFoot printDialogHeadFoot = new PrintDialogHeadFoot(_printDialogMemory);
        mCtmPrint.showHeadFootPrintDialog(this, ref printDialogHeadFoot, isChecked);
        initalizePreviewViewAll(false);
    }

    /// <summary>
    /// Dims the page to 0.3 opacity, builds an info dialog for the first target item and places it
    /// modally. Nothing in the try is awaited, so the finally restores full opacity as soon as
    /// PlaceModal returns, including when building the dialog throws.
    /// </summary>
    private async void BtnPrintInfo_Activated(object sender, EventArgs e)
    {
        try
        {
            this.Opacity = 0.3;
            // Requires at least one stored item; the first one is always the target.
            _targetContents = _ctmListViewItemList[0];

            PrintDialogInfo printDialogInfo = new PrintDialogInfo(_printDialogMemory);
            CtmPrintInfoDialog printerInfo = new CtmPrintInfoDialog(mCtmPrint, _targetContents, printDialogInfo);

            PlaceModal(printerInfo);
        }
        catch (Exception ex)
        {
            Console.WriteLine($"BtnPrintInfo_Activated 에러: {ex.Message}");
        }
        finally
        {
            this.Opacity = 1;
        }
    }

    /// <summary>
    /// The null check on lstSize gates the update. The inch text is refreshed before the preview
    /// rebuild so the rebuilt views match the new size.
    /// </summary>
    private void HandleSizeSelectionChanged(object sender, EventArgs e)
    {
        if (lstSize != null)
        {
            TextPaperSizeInch.Text = mCtmPrint.GetPaperSizeInformation(TextPaperSize.Text);

            // Update icons and sizes in preview screen
            initalizePreviewViewAll(false);
        }
    }

    private void HandleSamePrintSelectionChanged(object sender, EventArgs e)
    {
        // Update icons and sizes in preview screen
        initalizePreviewViewAll(false);
    }

    /// <summary>
    /// A page value of zero or less, or a missing stepper, leaves the current views as they are.
    /// </summary>
    private void HandlePageValueChanged(object sender, EventArgs e)
    {
        if (TextStepperPage != null && TextStepperPage.Value > 0)
        {
            // Change the image data display.
            resizeViewFromPrinterInfo();
        }
    }

    /// <summary>
    /// Chooses a filtering preview method, runs a filtering worker on the item at _viewIndex and
    /// adds the result behind absLayout's other children. Outside an XE window, IndividualPreview
    /// is used when RGB/CMYK is not disabled and either the filter's IF value or the sppa selection
    /// differs from None. Example: IF None and selector at None gives AfterPreview, while moving
    /// the selector off None with RGB/CMYK enabled gives IndividualPreview.
    /// </summary>
    private async void HandleSelectionChangedSppa(object sender, EventArgs e)
    {
        CtmDortanexFiltering.DortanexFilteringPreviewMethod previewType;

        // Get the imageId for image processing.
        CtmListViewItem ctmListViewItem = _mainWindowItems[_viewIndex];
        nuint imageId = ctmListViewItem.ImageId;
        bool skip;
        if (IsXEWindow)
        {
            previewType = CtmDortanexFiltering.DortanexFilteringPreviewMethod.AfterPreview;
        }
        else
        {
            CtmDortanexFiltering filteringInfo = mCtmPrint.getCurDortanexFiltering();
            skip = !filteringInfo.IsIfRgbCmykDisable() &&
                  (filteringInfo.GetIf() != MainWindowDefine.IF.None ||
                  sppaSelector.SelectedIndex != (int)MainWindowDefine.E_X3fADJ.None);
            if (skip)
            {
                previewType = CtmDortanexFiltering.DortanexFilteringPreviewMethod.IndividualPreview;
            }
            else
            {
                previewType = CtmDortanexFiltering.DortanexFilteringPreviewMethod.AfterPreview;
            }
        }

        // Specify the paths of the input, lens, and unique files.
        string inputImagePath = ctmListViewItem.InputFilePath.getFilePath();
        string lensInforPath = ctmListViewItem.LensFilePath.getFilePath();
        string uniqueId = imageId.ToString();
        string caminfoPath = ctmListViewItem.CamFilePath.getFilePath();

        // Start a task to perform image processing.
        var completionSource = new TaskCompletionSource<BitmapSource>();
        // The page registers itself as an observer of the worker before any settings are passed to
        // it.
        CtmDortanexFilteringWorker workerDortanexFiltering = new CtmDortanexFilteringWorker(null);
        workerDortanexFiltering.AddObserver(this);

        workerDortanexFiltering.setCtmDortanexFiltering(mDortanexFilteringDialog);
        workerDortanexFiltering.setImageForFilteringPreview(
                previewType,
                inputImagePath,
                lensInforPath,
                caminfoPath,
                uniqueId,
                cancellationTokenSource.Setting);
        
        // Exec returns its result directly, so the completion source is already finished when it
        // is awaited below. The as cast turns any non-BitmapSource result into null.
        completionSource.TrySetResult(workerDortanexFiltering.Exec() as BitmapSource);
        
        try
        {
            BitmapSource result = await completionSource.Task;
            _outDortanexFilteringImage = result;
            // A null result adds no view, and the previous preview stays on screen.
            if (_outDortanexFilteringImage != null)
            {
                EnduringPicBox imageView = new EnduringPicBox();
                imageView.Source = _outDortanexFilteringImage;
                absLayout.Children.Add(imageView);
                // SendToBack puts the filtered image under the existing children, so the click
                // targets and overlays stay on top.
                absLayout.SendToBack(imageView);
            }
        }
        catch (Exception ex)
        {
            PrPro.ShowErrorDialog(ex);
        }
    }

    /// <summary>
    /// Returns at once while _isUpdating is set, which HandleFinishGetImage does while it changes
    /// the selections itself. Otherwise the chosen item is recorded in the color pattern list, the
    /// preview is rebuilt only after initialization has finished, the IF-enabled state is refreshed
    /// and all settings are reloaded.
    /// </summary>
    private void lstColor_SelectionChanged(object sender, EventArgs e)
    {
        if (_isUpdating)
            return;

        if (lstColor != null)
        {
            ListViewItem? item = lstColor.GetSelectedItem() as ListViewItem;
            if (item != null)
            {
                _dortanexIFormColorCookedPtnList.Selected = item;
                if (_isFinishInit)
                {
                    initalizePreviewViewAll(false);
                }

                updateIfEnabled();
                setAllReload();
            }
        }
    }

    private void lstBw_SelectionChanged(object sender, EventArgs e)
    {
        if (_isUpdating)
            return;

        if (lstBw != null)
        {
            ListViewItem item = lstBw.GetSelectedItem();
            if (item != null)
            {
                // The item's DataContext is cast to int, so each monochrome list entry must carry
                // its pattern index there.
                _dortanexBwCookedPtnList.Selected = (int)item.DataContext;
                if (_isFinishInit)
                {
                    initalizePreviewViewAll(false);
                }

                updateIfEnabled();
                setAllReload();
            }
        }
    }
    #endregion

    #region Print Preview Logic
    /// <summary>
    /// For each view rectangle whose main-window item exists, this prepares header/footer print
    /// info, picks a zoom, computes a paper-based size, cancels earlier preview jobs, optionally
    /// swaps in the header or footer image, and adds a clickable picture box behind the other
    /// children. An empty list only sets _calledNoSizePrint and returns.
    /// </summary>
    private void initPreviewPicInfo(PrintDefine.PREVIEW_TYPE _previewType, int nextPageNo)
    {
        // Update variables for layout and screen display
        if (_viewRectangleListView.Count == 0)
        {
            _calledNoSizePrint = true;
            return;
        }

        _outPrintData = new CtmPrintOutPut();

        int nViewPos = 0;
        while (nViewPos != _viewRectangleListView.Count)
        {
            // Get the imageId for image processing.
            CtmListViewItem ctmListViewItem = _mainWindowItems[_viewRectangleListView[nViewPos].ViewIndex];

            // A missing item is skipped. The index still moves forward, so the loop ends when it
            // reaches the list's count.
            if (ctmListViewItem == null)
            {
                nViewPos++;
                continue;
            }

            nuint imageId = ctmListViewItem.ImageId;

            // Specify the paths of the input, lens, and unique files.
            string inputImagePath = ctmListViewItem.InputFilePath.getFilePath(); 
            string lensInforPath = ctmListViewItem.LensFilePath.getFilePath(); 
            string uniqueID = imageId.ToString();
            string caminfoPath = ctmListViewItem.CamFilePath.getFilePath();

            ClassPrintRectFHFo printInfo = new ClassPrintRectFHFo();
            // Each row overwrites the values set by the previous one, so printInfo ends up holding
            // the last row's rectangle, header name and footer name.
            for (int row = 0; row < dortanexHeaderFileMappings.Item1.Count; row++)
            {
                printInfo.SetPrintRectLeftRight(dortanexFooterFileMappings[row]);
                printInfo.SetHeaderFileName(dortanexHeaderFileMappings[row]);
                printInfo.SetFooterFileName(dortanexFooterFileMappings[row]);
            }
            BitmapSource headerImage = _printDialogMemory.LoadBitmapSourceHeaderImage;
            BitmapSource footerImage = _printDialogMemory.LoadBitmapSourceFooterImage;
            // The header and footer bitmaps from memory are applied with this view's paper width.
            printInfo.SetBitmapHeader(headerImage, MainWindowDefine.ConstPrintHeaderPart, _viewRectangleListView[nViewPos].PaperWidth);
            printInfo.SetBitmapFooter(footerImage, MainWindowDefine.ConstPrintFooterPart, _viewRectangleListView[nViewPos].PaperWidth);

            bool sameImageSizePrint = CheckBoxSamePrint.IsChecked;
            bool XYMatch = false;
            bool imageRotate = false;

            if (sameImageSizePrint)
            {
                PrintPaperSize printPaperSize = PrintPaperSize.None;
                switch (printPaperSize)
                {
                    case PrintPaperSize.CustomSize:
                        XYMatch = true;
                        break;
                    default:
                        if (printPaperSize == CtmPrintUtil.ConvertPaperSize(_viewRectangleListView[nViewPos].PaperSize) &&
                            checkX3FAdjustIsNone())
                        {
                            XYMatch = true;
                        }

                        // When the IF setting is None, XYMatch is replaced by isImageRotate's
                        // result for this view's width and height, overriding any paper-size match
                        // found above.
                        if (checkIFSettingIsNone())
                        {
                            ClassAdjustmentParameters adjustmentParameters = new ClassAdjustmentParameters();
                            adjustmentParameters.LoadPrintParameter();
                            var isImageRotate = adjustmentParameters.IsImageRotate && sameImageSizePrint;
                            XYMatch = this.isImageRotate(_viewRectangleListView[nViewPos].Width, _viewRectangleListView[nViewPos].Height);
                        }
                        break;
                }
            }

            // Only page 2 changes the zoom: 1.0 when XYMatch holds and 0.7 otherwise. Every other
            // page number keeps 1.0.
            var zoomRate = 1.0f;
            if (nextPageNo == 2)
            {
                if (XYMatch == true)
                    zoomRate = 1.0f;
                else
                    zoomRate = 0.7f;
            }
            bool outSidePrint = false;
            CGSize newSize = new CGSize();
            // newSize is filled in through the ref parameter by changeWidthHeight, using the paper
            // size and scale rules described there.
            changeWidthHeight(imageRotate, outSidePrint, ref newSize);

            // Start a task to perform image processing.
            var mgr = CtmImageProcessingWorkerPreview_handler.GetInstance();
            // Earlier jobs on the shared preview worker manager are cancelled and waited for
            // before this view is set up, so old results cannot land on the new layout.
            mgr.CancelAndWait();
            // Take snapshots of the rotation data lists.
            List<ClassRotTBDataOneImage> tmpListViewDataOutputResultCountNum = _listViewDataOutputResultCountNum?.ToList();
            List<ClassRotTBDataOneImage> tmpListViewDataReflectRepresent = _listViewDataReflectRepresent?.ToList();
            // Header and footer preview types replace the view's image with the stored header or
            // footer bitmap. The as cast yields null when that bitmap is not a CGImage.
            switch (_previewType)
            {
                case PrintDefine.PREVIEW_TYPE.PREVIEW_SINGLE:
                    break;
                case PrintDefine.PREVIEW_TYPE.PREVIEW_HEADER:
                    if (printInfo != null)
                    {
                        CGImage image = _printDialogMemory.LoadBitmapSourceHeaderImage as CGImage;
                        _viewRectangleListView[nViewPos].Image = image;
                    }
                    break;
                case PrintDefine.PREVIEW_TYPE.PREVIEW_FOOTER:
                    if (printInfo != null)
                    {
                        CGImage image = _printDialogMemory.LoadBitmapSourceFooterImage as CGImage;
                        _viewRectangleListView[nViewPos].Image = image;
                    }
                    break;
                default:
                    break;
            }

            // Each view gets its own click target, placed at the view's rectangle and stored on
            // the view so later passes can reach it.
            EnduringPicBox imgViewClickTarget = new EnduringPicBox();
            imgViewClickTarget.MouseDown += ImgViewClickTarget_MouseDown;
            var imgViewClickTargetBoxRect = _viewRectangleListView[nViewPos].Rect;

            imgViewClickTarget.Setup(imgViewClickTargetBoxRect, background, _viewRectangleListView[nViewPos].Rect.Location);
            _viewRectangleListView[nViewPos].View = imgViewClickTarget;
            absLayout.Children.Add(imgViewClickTarget);
            absLayout.SendToBack(imgViewClickTarget);

            // The border marks selection: orange for a clicked view and white otherwise.
            SKColor clickedClr = _viewRectangleListView[nViewPos].IsClicked ? SKColors.Orange : SKColors.White;
            _viewRectangleListView[nViewPos].Border = clickedClr;

            // The counter is incremented before the comparison, so entries 0 through
            // ConstUppderBouble are processed. If that constant were 3, at most four views would
            // be built.
            if (ConstUppderBouble < ++nViewPos)
                break;
        }
    }

    /// <summary>
    /// Fills newSize with the paper size scaled for the preview. With same-size printing on and no
    /// rotation in the stored adjustment parameters, it returns at once and leaves newSize
    /// untouched. Otherwise rotation, an invalid size, or a checked info or head/foot box leaves
    /// paperSize at 0×0. With rotation, the width and height are swapped.
    /// </summary>
    private void changeWidthHeight(bool bImageRotate, bool bOwnAutoReturn, ref CGSize newSize)
    {
        ClassAdjustmentParameters classAdjParam = new ClassAdjustmentParameters();
        bool IsSamePrintEnable = CheckBoxSamePrint.IsChecked;

        if (IsSamePrintEnable)
        {
            if (!classAdjParam.IsImageRotate)
            {
                return;
            }
        }

        var imageRotate = classAdjParam.IsImageRotate && IsSamePrintEnable;
        PaperSize currentPrintPaperSize = GetCurrentPrintPaperSize();
        CGSize paperSize = new CGSize();
        IntPtr printConfiguration = _mainWindowItems[_viewIndex].PrintConfigurationPtr;

        // Every condition must hold for a real paper size to be loaded. Rotation or either print
        // overlay keeps the zero size.
        if (!CtmPrintUtil.IsInvalidPaperSize(currentPrintPaperSize) && imageRotate == false && GetCheckBoxInfoPrint() == false && GetCheckBoxHeadFootPrint() == false)
        {
            // Non-default sizes take the printer's printable area, but only when the item has a
            // print configuration.
            if (!CtmPrintUtil.IsDefaultPaperSize(currentPrintPaperSize))
            {
                if (printConfiguration != IntPtr.Zero)
                {
                    paperSize = CtmPrintUtil.GetPrintablePaperSize(printConfiguration);
                }
            }

            // With the IF setting at None and a size that isPrintingSize accepts, the printable
            // size is converted through IntochFromLength at the printer resolution.
            if (checkIFSettingIsNone() && this.isPrintingSize(paperSize))
            {
                CGSize printablePaperSize = CtmPrintUtil.GetPrintablePaperSize(printConfiguration);

                paperSize = new CGSize(CtmPrintUtil.IntochFromLength(printablePaperSize.Width, GetPrinterResolution()),
                                       CtmPrintUtil.IntochFromLength(printablePaperSize.Height, GetPrinterResolution()));
            }
            else
            {
                // A custom paper with an IF setting resets the paper index to 0 before the
                // index-table lookup below.
                if (currentPrintPaperSize == PaperSize.PT_CUSTOM && !checkIFSettingIsNone())
                {
                    _printRectvisible.CurrentPaperIndex = 0;
                }
                paperSize = new CGSize(
                                    CtmPrintUtil.GetPaperSizeWidthFromIndex(_printRectvisible.CurrentPaperIndex,
                                                                            _printRectvisible.IsJisortiff,
                                                                            ConstPaperSizeA4Index),
                                    CtmPrintUtil.GetPaperSizeHeightFromIndex(_printRectvisible.CurrentPaperIndex,
                                                                            _printRectvisible.IsJisortiff,
                                                                            ConstPaperSizeA4Index));
            }
        }

        // A landscape layout always uses the special rate. A portrait layout uses the medium rate
        // while the paper width is under 80% of the layout width. Example: in a 1000-wide portrait
        // layout, a 700-wide paper is below 800 and gets the medium rate.
        if (absLayout.Width > absLayout.Height)
        {
            newSize.Width = (imageRotate ? paperSize.Height : paperSize.Width) * CtmPrintUtil.ConstSpecialScaleRate;
            newSize.Height = (imageRotate ? paperSize.Width : paperSize.Height) * CtmPrintUtil.ConstSpecialScaleRate;
        }
        else
        {
            if (paperSize.Width < absLayout.Width * 0.8f)
            {
                newSize.Width = (imageRotate ? paperSize.Height : paperSize.Width) * CtmPrintUtil.ConstMediumScaleRate;
                newSize.Height = (imageRotate ? paperSize.Width : paperSize.Height) * CtmPrintUtil.ConstMediumScaleRate;
            }
            else
            {
                newSize.Width = (imageRotate ? paperSize.Height : paperSize.Width) * CtmPrintUtil.ConstSpecialScaleRate;
                newSize.Height = (imageRotate ? paperSize.Width : paperSize.Height) * CtmPrintUtil.ConstSpecialScaleRate;
            }
        }
    }
    #endregion
    #region Print Previews & Configuration
    /// <summary>
    /// Each finished image job lowers _imageProcessingCounter by one. The rest runs only when the
    /// counter reaches zero or below, so with three pending images only the third call continues.
    /// </summary>
    private void HandleFinishGetImage(object sender, EventArgs e)
    {
        _imageProcessingCounter = _imageProcessingCounter - 1;
        if (_imageProcessingCounter <= 0)
        {
            // Posted to the main thread so that it runs after the current call has returned.
            // Screen updates require the main thread to progress at this point.
            // Therefore, do not override the main thread until the screen update process is fully completed.
            Dispatcher.Dispatch(() =>
            {
                try 
                {
                    // Display loading icon on screen
                    ShowLoadingCursor();

                    // Click on control enabled processing
                    _enablePrintProcess = true;

                    // Suspend auto update to prevent events from being called.
                    _isUpdating = true;

                    // When the print state check passes for the current IF setting, the list
                    // indexes come from a new ClassAdjustmentParameters instead of the values kept
                    // in the fields.
                    bool printStateIsNone = mCtmPrint.CheckPrintState(checkIFSettingIsNone());
                    if (printStateIsNone)
                    {
                        ClassAdjustmentParameters uniquePrintParameter = new ClassAdjustmentParameters();
                        lstColorSelectionIndex = uniquePrintParameter.ColorCookedPtr;
                        lstBWSelectionIndex = uniquePrintParameter.MonoCookedPtr;
                    }

                    // Move the selected items to the temporary list
                    if (_mainWindowSelectedItems.Count > 0)
                    {
                        // Null entries are skipped. The selected list is cleared afterwards, so a
                        // later call finds it empty and copies nothing again.
                        foreach (var tmpImageProcess in _mainWindowSelectedItems)
                        {
                            if (tmpImageProcess != null)
                            {
                                _listViewTmp.Add(tmpImageProcess);
                            }
                        }
                        _mainWindowSelectedItems.Clear();
                    }

                    // item set
                    #region item set

                    // create function
                    InitializeCustomLists();
                    // These indexes are applied after the lists are rebuilt. With _isUpdating set,
                    // the selection handlers return without rebuilding the preview.
                    lstColor.SelectedIndex = lstColorSelectionIndex;
                    lstBw.SelectedIndex = lstBWSelectionIndex;

                    // Prepare additional image processing
                    var newPrintParam = new ClassPrintParameter();

                    newPrintParam.LoadPrintParameter();

                    if (checkIFSettingIsNone())
                    {
                        // A PrintDirectionFlag of 1 is passed as true and any other value as
                        // false.
                        ScreenArea tmpMainViewAppropriateSize = _mainViewAppropriateSize;
                        tmpMainViewAppropriateSize.ChangeScreenSize(newPrintParam.MediaSize, newPrintParam.PrintDirectionFlag == 1 ? true : false);
                    }

                    // Retrieve stored information
                    PrintDialogInfo pdInfo = new PrintDialogInfo();
                    // The stored info and header/footer settings are loaded into
                    // _printDialogMemory, which the checkbox and button handlers later copy from.
                    pdInfo.LoadPrintdialogInfo();
                    _printDialogMemory.PrintDialogInfo(pdInfo);

                    PrintDialogHeadFoot pdHeadFoot = new PrintDialogHeadFoot();
                    pdHeadFoot.LoadHeadFootPrintDialog();
                    _printDialogMemory.PrintDialogHeadFoot(pdHeadFoot);

                    // Convert saved information for dialog use
                    PrintDialogParam pdParam = new PrintDialogParam();
                    pdParam.LoadPrintDialogParam();

                    // Update temporary stored values
                    _printDialogMemory.NewPrintDialogParam = pdParam;

                    // Changed Contents
                    TextStepperPage.Value = pdParam.PrintPageNo;

                    TextPaperSize.Text = pdParam.PrintPaperSizeStr;

                    updatePageInfo(PrintDialogDatas.GetInstance().GetPrintDialogToolbar().PrintTotalCount, pdParam.MaxPage);

                    // loadPrintParameter returns the saved size name through the ref argument,
                    // with any inch suffix already removed for pixel searches.
                    string lstSizeSelectName = string.Empty;
                    loadPrintParameter(ref lstSizeSelectName);

                    // Initialize sizeList
                    initDropDownListSizeList(pdParam);

                    // load information
                    loadDropDownIndex(lstSize, lstSizeSelectName);

                    // Update change information
                    updateCtlPrintDialogParam();
                    #endregion

                    // Get preview information
                    initPreviewPicInfo(PrintDefine.PREVIEW_TYPE.PREVIEW_SINGLE, pdParam.PrintPageNo);

                    // With no views there is nothing to wait for, so the page finishes now:
                    // updates are allowed again, the loading cursor is hidden and both buttons are
                    // enabled.
                    if (_calledNoSizePrint == true)
                    {
                        // Suspend auto update to prevent events from being called.
                        _isUpdating = false;

                        HideLoadingCursor();

                        // process enable button
                        mCtmPrint.ControlPrintButton(BtnCancel, true);
                        mCtmPrint.ControlPrintButton(BtnPrint, true);
                    }
                    else
                    {
                        // Resize the icons displayed on the screen.
                        _imageProcessingCounter = _viewRectangleListView.Count;

                        // The counter has been reset to the number of views, so that many job
                        // completions must arrive before this block runs again. With zero views,
                        // the page finishes here in the same way as the branch above.
                        if (_imageProcessingCounter > 0)
                        {
                            resizeViewFromPrinterInfo();
                        }
                        else
                        {
                            // Press control(false)
                            mCtmPrint.ControlPrintButton(BtnCancel, true);
                            mCtmPrint.ControlPrintButton(BtnPrint, true);

                            // Suspend auto update to prevent events from being called.
                            _isUpdating = false;

                            HideLoadingCursor();
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Errors in the dispatched work are shown in an error dialog, because nothing
                    // on the posting side can catch them.
                    PrPro.ShowErrorDialog(ex);
                }
            });
        }
    }
    #endregion

    #region Print Preview & Configuration Updates
    // loadPrintParameter
    private void loadPrintParameter(ref string lstSizeSelectName)
    {
        // Reads the saved dialog parameters and filtering indexes and passes the saved paper-size
        // name back through lstSizeSelectName. For PIXEL_XY searches, a trailing "inch" is removed
        // and _nCheckedFlag is set to 1; it is 0 otherwise. Example: "4x6inch" becomes "4x6" with
        // the flag set to 1.
        PrintDialogParam pdParam = new PrintDialogParam();
        pdParam.LoadPrintDialogParam();

        // load information
        CtmDortanexFilteringDialog filterDialog = new CtmDortanexFilteringDialog(_machineData);
        filterDialog.Load();
        lstColor.SelectedIndex = filterDialog.IndexPtrColorCooked;
        lstBw.SelectedIndex = filterDialog.IndexPtrMonoCooked;

        // load of print size setting
        lstSizeSelectName = pdParam.PrintPaperSizeStr;

        if (pdParam.PrintSearchFlag == PrintDefine.PRINT_SEARCH_FLAG.PIXEL_XY)
        {
            _nCheckedFlag = 0;

            if (!string.IsNullOrEmpty(lstSizeSelectName))
            {
                string tmpString = lstSizeSelectName;
                // Check if the character ends with "inch"
                if (tmpString.EndsWith("inch"))
                {
                    _nCheckedFlag = 1;

                    // Remove the selection item suffix.
                    tmpString = tmpString.Substring(0, tmpString.Length - "inch".Length);
                }

                lstSizeSelectName = tmpString;
            }
        }

        // JIS searches select the saved list index directly. TIFF-pixel and pixel searches set the
        // fixed index -2. Any other flag leaves the selection unchanged.
        switch (pdParam.PrintSearchFlag)
        {
            case PrintDefine.PRINT_SEARCH_FLAG.JIS_INDEX:
                lstSize.SelectedIndex = pdParam.PageSizeListJisIndex;
                break;

            case PrintDefine.PRINT_SEARCH_FLAG.TIFF_PIXEL_INDEX:
            case PrintDefine.PRINT_SEARCH_FLAG.PIXEL_XY:
                lstSize.SelectedIndex = -2;
                break;
        }

        if (lstSize != null)
        {
            TextPaperSize.Text = pdParam.PrintPaperSizeStr;
        }

        TextStepperPage.Value = pdParam.PrintPageNo;
        updatePageInfo(PrintDialogDatas.GetInstance().GetPrintDialogToolbar().PrintTotalCount, pdParam.MaxPage);

        string printPaperSizeInfo = CtmPrintUtil.ConvertPaperSizeInfo(pdParam.PrintPaperSizeInfo);
        TextPaperSizeInch.Text = mCtmPrint.GetPaperSizeInformation(printPaperSizeInfo);

        // All four values stay at 0 when mCtmPrint has no print configuration, and
        // SetPrintRectInfo receives those zeros.
        float printerPrintablePaperWidth = 0;
        float printerPrintablePaperHeight = 0;
        float printerResolutionX = 0;
        float printerResolutionY = 0;
        IntPtr printerPrintConfiguration = mCtmPrint.GetClPrintConfiguration();
        if (printerPrintConfiguration != IntPtr.Zero)
        {
            CGSize printerPaperSize = CtmPrintUtil.GetPrintablePaperSize(printerPrintConfiguration);
            printerPrintablePaperWidth = (float)printerPaperSize.Width;
            printerPrintablePaperHeight = (float)printerPaperSize.Height;
            CGSize printableResolution = CtmPrintUtil.GetPrinterResolution(printerPrintConfiguration);
            printerResolutionX = (float)printableResolution.Width;
            printerResolutionY = (float)printableResolution.Height;
        }

        mCtmPrint.SetPrintRectInfo(pdParam.PrintPaperSizeInfo, printerPrintablePaperWidth, printerPrintablePaperHeight,
                                    printerResolutionX, printerResolutionY);
    }

    private void loadInfoPrintParameter(ref PrintDialogInfo paramPrintDialogInfo)
    {
        paramPrintDialogInfo.LoadPrintdialogInfo();

        // The checkbox follows VisibleOK from the settings just loaded, and only an explicit true
        // checks it.
        CheckBoxInfoPrint.IsChecked = paramPrintDialogInfo.VisibleOK == true;
    }

    private void loadHeadFoodPrintParameter(ref PrintDialogHeadFoot paramPrintDialogHeadFoot)
    {
        paramPrintDialogHeadFoot.LoadHeadFootPrintDialog();

        CheckBoxHeadFootPrint.IsChecked = paramPrintDialogHeadFoot.VisibleOK;
    }

    // loadDropDownIndex
    private void loadDropDownIndex(CtmDropDownlist ctmDropDownlist, string selectStr)
    {
        // Does nothing when the list is null. An empty name selects the first entry. Otherwise
        // whatever IndexForItem returns is applied as it is.
        if (ctmDropDownlist != null)
        {
            if (!string.IsNullOrEmpty(selectStr))
            {
                int index = ctmDropDownlist.IndexForItem(selectStr);
                ctmDropDownlist.SelectedIndex = index;
            }
            else
            {
                ctmDropDownlist.SelectedIndex = 0;
            }
        }
    }

    // savePrintParameter
    private void savePrintParameter()
    {
        // Each index is read back from the list and written again after the filtering dialog's
        // values are applied. This records the current selection in lstColorSelectionIndex and
        // lstBWSelectionIndex, which HandleFinishGetImage later restores.
        mCtmPrint.savePrintParameter();

        // Dortanex filtering
        lstColor.SelectedIndex = mDortanexFilteringDialog.IndexPtrColorCookedPattern;
        lstBw.SelectedIndex = mDortanexFilteringDialog.IndexPtrMonoCookedPattern;

        int index = lstColor.SelectedIndex;
        lstColorSelectionIndex = index;

        lstColor.SelectedIndex = index;

        int index2 = lstBw.SelectedIndex;
        lstBWSelectionIndex = index2;

        lstBw.SelectedIndex = index2; 
    }

    private void saveInfoPrintParameter(PrintDialogInfo paramPrintDialogInfo)
    {
        paramPrintDialogInfo.SavePrintDialogInfo();
    }

    private void saveHeadFootParameter(PrintDialogHeadFoot paramPrintDialogHeadFoot)
    {
        paramPrintDialogHeadFoot.SaveHeadFootPrintDialog();
    }

    // initSizeListForPrintDialog
    private void initDropDownListSizeList(PrintDialogParam newPrintDialogParam)
    {
        // The size list must be prepared before the dropdown is filled from it. The label and page
        // values are then taken from the passed parameters.
        mCtmPrint.SetSizeListForPrintDialog();
        mCtmPrint.InitDropDownListSizeList(ref lstSize);

        // Text information update
        TextPaperSize.Text = newPrintDialogParam.PrintPaperSizeStr; 

        // The inch text is replaced only when size info is present; otherwise the previous text
        // stays.
        if (!string.IsNullOrEmpty(newPrintDialogParam.PrintPaperSizeInfo))
        {
            string printPaperSizeInfo = CtmPrintUtil.ConvertPaperSizeInfo(newPrintDialogParam.PrintPaperSizeInfo);
            TextPaperSizeInch.Text = mCtmPrint.GetPaperSizeInformation(printPaperSizeInfo);
        }

        TextStepperPage.Value = newPrintDialogParam.PrintPageNo;
    }

    private void updateCtlPrintDialogParam()
    {
        // Any positive IF value in memory enables the after-preview filtering method, while zero
        // or less disables filtering previews.
        mCtmPrint.SetCanFilteringPreview(_printDialogMemory.IF > 0 ? CtmDortanexFiltering.DortanexFilteringPreviewMethod.AfterPreview : CtmDortanexFiltering.DortanexFilteringPreviewMethod.Disable);

        // Set the number of columns in the print window.
        _nLineNum = mCtmPrint.GetPrintDialogLineNum();
    }

    /// <summary>
    /// Stores a preview image for each view, preferring the converted image over the small
    /// thumbnail and leaving the view unchanged when both are missing. It then rebuilds the preview
    /// and limits the page stepper to the smallest and largest positive PageNum. Example: page
    /// numbers 0, 1 and 3 give a range of 1 to 3.
    /// </summary>
    private void resizeViewFromPrinterInfo()
    {
        // Display loading icon on screen
        ShowLoadingCursor();

        // Save image used in the preview screen.
        for (int i = 0; i < _viewRectangleListView.Count; i++)
        {
            // _viewItemMatrix is indexed in parallel with _viewRectangleListView, so it needs at
            // least as many entries.
            if (_viewItemMatrix[i].ConvertImage.Image != null)
            {
                _viewRectangleListView[i].PreviewImage = _viewItemMatrix[i].ConvertImage.Image;
            }
            else if (_viewItemMatrix[i].SmallThumbnail.Image != null)
            {
                _viewRectangleListView[i].PreviewImage = _viewItemMatrix[i].SmallThumbnail.Image;
            }
        }

        // Load the current print settings so that the preview sizes follow the paper size and print direction.
        var newPrintParam = new ClassPrintParameter();
        newPrintParam.LoadPrintParameter();
        if (checkIFSettingIsNone())
        {
            ScreenArea tmpMainViewAppropriateSize = _mainViewAppropriateSize;
            tmpMainViewAppropriateSize.ChangeScreenSize(newPrintParam.MediaSize, newPrintParam.PrintDirectionFlag == 1 ? true : false);
        }
        _isMainViewImageSizeChanged = true;

        initalizePreviewViewAll(false);

        // With no views, the job counter is zeroed and the stepper range is not touched.
        if (_viewRectangleListView.Count < 1)
        {
            _imageProcessingCounter = 0;
            return;
        }

        TextStepperPage.Minimum = _viewRectangleListView.Where(view => view.PageNum > 0).Min(view => view.PageNum);
        TextStepperPage.Maximum = _viewRectangleListView.Where(view => view.PageNum > 0).Max(view => view.PageNum);
    }

    /// <summary>
    /// Cancels earlier preview work first, then starts a new resized-image cache and picks a
    /// builder from CtmPrintParameter.PrintMergin: Color, Monochrome or Input. Any other value
    /// builds nothing.
    /// </summary>
    private void initalizePreviewViewAll(bool loadFlg)
    {
        if (ThreadPoolCount >= 0)
        {
            MainWindowDefine.bPulse = true;

            if (_threadCancel != null)
            {
                // Raising Staus tells the running preview thread to stop. The field is then
                // cleared so a later rebuild starts with no pending signal.
                _threadCancel.Staus = true;
                _threadCancel = null;
            }

            CtmImageProcessingWorkerPreview_handler.GetInstance().CancelAndWait();
        }

        // A new dictionary on every rebuild drops the resized images cached by the previous pass.
        _resizedImageList = new Dictionary<int, ICGImage>();

        switch (CtmPrintParameter.PrintMergin)
        {
            case PrintDialogDatas.PrintSettingMethod.Color:
                initalizePreviewViewPtn1SamePrint();
                break;
            case PrintDialogDatas.PrintSettingMethod.Monochrome:
                initalizePreviewViewPtn2SizeList();
                break;
            case PrintDialogDatas.PrintSettingMethod.Input:
                initalizePreviewViewPtn3NoSize();
                break;
        }
    }

    /// <summary>
    /// The Color and Monochrome paths both build a single-image preview for the page number stored
    /// in _printDialogMemory.
    /// </summary>
    private void initalizePreviewViewPtn1SamePrint()
    {
        initPreviewPicInfo(PrintDefine.PREVIEW_TYPE.PREVIEW_SINGLE, _printDialogMemory.NewPrintDialogParam.PrintPageNo);
    }

    private void initalizePreviewViewPtn2SizeList()
    {
        initPreviewPicInfo(PrintDefine.PREVIEW_TYPE.PREVIEW_SINGLE, _printDialogMemory.NewPrintDialogParam.PrintPageNo);
    }
    #endregion

    /// <summary>
    /// Holds a single-slot SemaphoreSlim, so at most one holder at a time, and one reusable
    /// Releaser whose Dispose frees that slot.
    /// </summary>
    public sealed class AsyncLock
    {
        /// <summary>
        /// The initial and maximum counts are both 1. Releasing while the slot is already free
        /// throws SemaphoreFullException, so each Dispose must match exactly one acquisition.
        /// </summary>
        private readonly SemaphoreSlim _semaphore = new SemaphoreSlim(1, 1);
        private readonly Releaser _releaser;

        public AsyncLock()
        {
            // Only one Releaser is created per lock and handed out again on every use, so
            // releasing allocates nothing.
            _releaser = new Releaser(this);
        }

        private sealed class Releaser : IDisposable
        {
            private readonly AsyncLock _toRelease;

            internal Releaser(AsyncLock toRelease)
            {
                _toRelease = toRelease;
            }

            /// <summary>
            /// Frees the lock's single slot on the owning AsyncLock, allowing the next waiter to
            /// enter.
            /// </summary>
            public void Dispose()
            {
                _toRelease._semaphore.Release();
            }
        }
    }
}
