/*
 * Photo information page that takes the items selected in a list view, picks one to describe, and
 * fills the size, format, file-size and location labels and a preview from its file header.
 * SetPhotoInfoFile chooses the item and filters per-item header data, stores the list in
 * UiTalkerAppearInfo, then calls initTableView (which runs setImage) and getPhotoInfo, which
 * rebuilds Values from the header. Values, SelectedItem and selectVal are shared across these
 * steps, so setImage must run after they are set. Closing the native window, OK and Cancel all
 * raise Finish.
 */
using LanveNor.Common;
using LanveNor.Manager.ImageProcessingManager;
using Microsoft.Maui.Controls.Xaml;
using LanveNor.Manager.FileIOManager;
using LanveNor.Ui.Control;
using LanveNor.Ui.View;

namespace LanveNor.Ui.Forms;


public partial class PhotoInfoDialog : ContentPage, IWindowDelegate
{
    /// <summary>
    /// Raised with a null sender by the native close button, OK and Cancel alike, so a listener
    /// cannot tell them apart.
    /// </summary>
    internal event EventHandler Finish;


    /// <summary>
    /// Registers the hooks that style both collection views and wire the close button, plus a size
    /// handler; no items are loaded here.
    /// </summary>
    public PhotoInfoDialog()
	{
		InitializeComponent();
        HandlerChanged += OnHandlerChanged;
        HandlerChanged += OnHandlerChangedScrollAllView;
        HandlerChanged += OnHandlerChangedScrollInView;
        SizeChanged += OnSizeChanged;
    }

    /// <summary>
    /// Unlike the parameterless constructor, this one neither restyles the collection views nor
    /// watches size changes; it saves preferences whenever the page disappears, and
    /// SetPhotoInfoFile runs setImage again once SelectedItem and Values are set.
    /// </summary>
    public PhotoInfoDialog(List<CtmListViewItem> selectedItems)
    {
        InitializeComponent();
        HandlerChanged += OnHandlerChanged;
        Disappearing += (sender, e) => savePreference();
        setImage();
        SetPhotoInfoFile(selectedItems);
    }

    /// <summary>
    /// The window-delegate callbacks from here to WindowHandlerChanged only write a line to the
    /// console and change no state.
    /// </summary>
    public void WindowDidBecomeKey()
    {
        Console.WriteLine("Main Window gain focus");
    }

    public void WindowDidResignKey()
    {
        Console.WriteLine("Main Window loses focus");
    }

    public void WindowDidMove()
    {
        Console.WriteLine("Main Window was moved");
    }

    public void WindowDidEndLiveResize()
    {
        Console.WriteLine("Did finish the resizing process");
    }

    public void WindowDidChangeScreen()
    {
        Console.WriteLine("The window was moved to another screen");
    }

    public void WindowDidMiniaturize()
    {
        Console.WriteLine("Main Window minimized");
    }

    public void WindowWillClose(NSObject sender)
    {
        Console.WriteLine($"MAIN WINDOW CLOSED event");
    }

    public void ValidateTitle()
    {
        Console.WriteLine(WindowTitle);
    }

    public void WindowHandlerChanged(object sender, EventArgs e)
    {
        Console.WriteLine("AA");
    }

    private void OnHandlerChanged(object sender, EventArgs evt)
    {
        // Looks up the application's first window, which need not be the one hosting this page,
        // and acts only when its native view is an NSWindow with a close button.
        if (Application.Current?.Windows[0].Handler?.PlatformView is NSWindow w) {
            if (w?.StandardWindowButton(NSWindowButton.CloseButton) is NSButton b) {
                b.Activated += (reder, args) => Finish(null, EventArgs.Empty);
            }
        }
    }
    private void OnHandlerChangedScrollAllView(object sender, EventArgs evt)
    {
        if (scrollAllView.Handler?.PlatformView is NSCollectionView nSCollectionView)
        {
            NSCollectionViewFlowLayout flowLayout = nSCollectionView.CollectionViewLayout as NSCollectionViewFlowLayout;
            // NSEdgeInsets takes top, left, bottom, right, so each section gets 30 points below
            // and to the right; items here sit with no gaps between them.
            flowLayout.SectionInset = new NSEdgeInsets(0, 0, 30, 30);
            flowLayout.MinimumInteritemSpacing = 0;
            flowLayout.MinimumLineSpacing = 0;
        }
    }
    private void OnHandlerChangedScrollInView(object sender, EventArgs evt)
    {
        if (scrollInView.Handler?.PlatformView is NSCollectionView nSCollectionView)
        {
            NSCollectionViewFlowLayout flowLayout = nSCollectionView.CollectionViewLayout as NSCollectionViewFlowLayout;
            flowLayout.SectionInset = new NSEdgeInsets(0, 0, 30, 30);
            // Same insets as the all-items view, but 2 points between items on a row.
            flowLayout.MinimumInteritemSpacing = 2;
            flowLayout.MinimumLineSpacing = 0;
        }
    }

    private void OnSizeChanged(object sender, EventArgs evt)
    {
        if (Application.Current?.Windows[0].Handler?.PlatformView is NSWindow w)
        {
            // appearTime runs only when the first window is native and the OS version check
            // passes; otherwise a size change does nothing.
            if (OperatingSystem.IsWindowsVersionAtLeast(15) || OperatingSystem.IsMacCatalystVersionAtLeast(15))
            {
                appearTime();
            }
        }
    }

    /// <summary>
    /// Registers this dialog with the shared talker; Dispose clears that reference, so the two
    /// calls bracket the time other code can reach the dialog through it.
    /// </summary>
    public void AwakeFromNib()
    {
        MVKPreferenceDialogTalker.PhotoInfoDialog = this;
        this.WindowOwner = MainWindow.Window;
    }

    protected void Dispose(bool disposing)
    {
        Common.MVKPreferenceDialogTalker.PhotoInfoDialog = null;
    }


    /// <summary>
    /// These value texts are placeholders: initTableView runs setImage, whose finally block
    /// overwrites all four value labels from Values and SelectedItem.
    /// </summary>
    public void initPhotoListInfo()
    {
        lblInfoTitle.Text = "Photo Information";
        lblInfoPictSizeTitle.Text = "Picture Size :";
        lblInfoFormatTitle.Text = "Format :";
        lblInfoFileSizeTitle.Text = "File Size :";
        lblInfoFileLocTitle.Text = "File Location :";
        lblInfoPictSizeValue.Text = "Width: Heght:";
        lblInfoFormatValue.Text ="Foveon ";
        lblInfoFileSizeValue.Text = "7.55MB";
        lblInfoFileLocValue.Text = "1155545(Image Count)";
        initTableView();
    }



    private void initalizeScrollView()
    {
        scrollInView.EmptyView = label;
    }

    public void dialogOk(object sender, EventArgs e)
    {
        Console.WriteLine("Ok is pressed");
        Finish(null, EventArgs.Empty);
    }

    public void dialogCancel(object sender, EventArgs e)
    {
        Console.WriteLine("Cancel is pressed");
        Finish(null, EventArgs.Empty);
    }




    #region ŹłäVŹ÷Channelā¦Źaä÷ÉKē÷Üų
    public void SetPhotoInfoFile(List<CtmListViewItem> itemList)
    {
        // Single mode needs exactly one item whose ASpecificArray exists and holds 140 entries;
        // any other list goes through the per-item filtering below.
        bool isSingleSelect = false;
        SelectedItem = new CtmListViewItem();
        selectVal = new List<CtmListViewItem>();
        if (itemList.Count == 1)
        {
            if (itemList[0].imgFileInfo.ASpecificArray != null && (itemList[0].imgFileInfo.ASpecificArray.Length == 140))
            {
                isSingleSelect = true;
            }
        }
        try
        {
            if (isSingleSelect == true)
            {
                foreach (CtmListViewItem item in itemList)
                {
                    SelectedItem = item;
                    selectVal.Add(item);
                }
            }
            else
            {
                foreach (CtmListViewItem item in itemList)
                {
                    // Reset before each item, so after the loop it holds only the last item's
                    // value, or 0 when that item's layout is neither 0x0A nor 0x0D or its spec
                    // number is 0 or 0xFFFF.
                    Specification.YStandardOpacity = 0;
                    CtmListViewItem temp = item;
                    switch (item.imgFileInfo.fileProformaInfo.imageInfo.arrayLayout)
                    {
                        case 0x0A:
                        case 0x0D:
                            Common.MVKError.putLog("FileIOTalkerFileInfo.ax3FctFileVectorRoot = " + item.imgFileInfo.fileProformaInfo.headerProperty.FileOffsetToFileDirectory);
                            int specNumber = item.imgFileInfo.fileProformaInfo.imageInfo.specNumber;
                            // The body runs at most once: a nonzero spec number breaks out after
                            // one pass, 0 sets the sentinel 0xFFFF, and a starting 0xFFFF skips
                            // it.
                            while (specNumber != 0xFFFF)
                            {
                                int key = specNumber;
                                // Keeps only entries whose key equals the low or high byte of the
                                // spec number: for 0x0203 that is keys 0x03 and 0x02, for 0 only
                                // key 0x00.
                                temp.imgFileInfo.QuattroData = temp.imgFileInfo.QuattroData.Where(kvp => kvp.Key == (byte)(key & 0xFF) || kvp.Key == (byte)((key & 0xFF00) >> 8))
                                              .ToDictionary(kvp => Convert.ToByte(kvp.Key), kvp => kvp.Value);

                                if (temp.imgFileInfo.QuattroData.Count > 0)
                                {
                                    // Added only when some entry survived the filter, and indexed
                                    // by the full spec number, so yBlockDataList needs an entry at
                                    // that index.
                                    temp.imgFileInfo.QuattroData[0x11] = temp.imgFileInfo.yBlockDataList[specNumber];
                                }

                                if (specNumber != (byte)0)
                                {
                                    Specification.YStandardOpacity = specNumber;
                                    break;
                                }

                                specNumber = 0xFFFF;

                            }

                            Console.WriteLine(item.imgFileInfo.ASpecific);
                            break;
                        default:
                            break;
                    }
                    selectVal.Add(item);
                }
                // Multi-select describes the last item; an empty list leaves SelectedItem null, so
                // the later reads of it throw into the catch below, which only logs.
                SelectedItem = selectVal.LastOrDefault();
            }
            UiTalkerAppearInfo.PhotoDialogItem = selectVal;
            initTableView();

            // bMonoFlg is true only when exactly two items were collected.
            getPhotoInfo(SelectedItem.imgFileInfo, selectVal.Count == 2);
            // With at least one supplemental curve line, the entry at the current curveType index
            // is loaded into the curve editor, so curveType must be a valid index into that list.
            if (1 <= CreumGammmaCurveSetting.supplementalCurveLines.Count)
            {
                View.CreumGammmaCurveSetting.tbxCurveLines = CreumGammmaCurveSetting.supplementalCurveLines[View.CreumGammmaCurveSetting.curveType];

                View.CreumGammmaCurveSetting.toncurveInputLines(View.CreumGammmaCurveSetting.tbxCurveLines);
            }
        }
        catch (Exception ex)
        {
            Common.MVKError.putLog("¦ŚŁāfü[ā^ÄµōŠÄĖö┌̼░▓Ä┐");
        }
    }

    private void getPhotoInfo(ImageFileInfo imageFileInfo, bool bMonoFlg)
    {
        // A null file info leaves labels and image as they are; getPhotoInfoNoData is the path
        // that clears Values and passes null to the photo view.
        if (imageFileInfo != null)
        {
            setHeaderValue(imageFileInfo);
            Photo.SetImageIfLineAdjustmentInformation(imageFileInfo, bMonoFlg, 0);
        }
    }

    private void getPhotoInfoNoData()
    {
        clearVal();
        Photo.SetImageIfLineAdjustmentInformation(null, false, 1);
    }

    private void clearVal()
    {
        Values = null;
    }
    private void setHeaderValue(ImageFileInfo imageFileInfo)
    {
        // Only decode types 0 and 1 rebuild Values; for any other type Values keeps what the
        // previous item left, or null.
        if (CreumColorSetting.currentImageDecodeType == 0 || CreumColorSetting.currentImageDecodeType == 1)
        {
            setHeaderValueForX3FinX3I(imageFileInfo);
        }
    }
    private void setHeaderValueForX3FinX3I(ImageFileInfo imageFileInfo)
    {
        ImageFileNode imageFileNode = imageFileInfo.FileProformaInfo;
        HeaderProperty headerProperty = imageFileNode.HeaderProperty;
        Specification specification = new Specification();
        specification.FalseColor = headerProperty.FalseColour;
        specification.DataSize = (int)headerProperty.CAMFDataOffset;
        // specification is passed by ref, so the call fills this local before Values reads its
        // fields.
        Specification.specMapconvertSpecification(imageFileNode.ImageInfo, ref specification);

        Values = new Values();
        Values.Width = headerProperty.Width;
        Values.Height = headerProperty.Height;
        // Maps raw exposure linearly: raw 0 gives -8, raw 695 gives 695*16/695 - 8 = 8.
        Values.Exposure = specification.Exposure * 16 / 695f - 8;
        Values.LowTemp = specification.LowTemp;
        Values.HighTemp = specification.HighTemp;
        // Centres tone on 35 and scales by 10: raw 35 gives 0, 40 gives 50, 30 gives -50.
        Values.Tone = (specification.Tone - 35) * 10;
        Values.TrueWhiteBalanceFlg = specification.TrueWhiteBalanceFlg;
        Values.SaturationFlg = specification.SaturationFlg;

        // Overwrites the static value left by SetPhotoInfoFile's filtering with the one decoded
        // from this header.
        Specification.YStandardOpacity = specification.YStandardOpacity;

    }
    private void setTableInfo()
    {
    }
    private void initTableView()
    {
        setImage();
    }
    private void setShadowLabel(Label txtField, string stringEnum)
    {
        // Parsing and converting back to a name turns a numeric string of a defined value into the
        // member name; input that is neither a name nor a number throws ArgumentException even
        // when txtField is null.
        stringEnum = MVKValue.GetAbbreviatedCaptureColor(Enum.Parse(typeof(CaptureColorTemperature), stringEnum).ToString());
        if (txtField != null)
        {
            txtField.Text = stringEnum;
        }
    }

    private void setShadowFontColor(Label txtField, string stringEnum, string stringValue)
    {
        if (txtField != null)
        {
            // Only ever turns the label red; nothing here sets another colour, so it stays red
            // after a later OK value.
            if (!stringValue.Equals("OK"))
            {
                txtField.TextColor = Colors.Red;
            }
        }
    }

    private void setTextFieldOKNG(Label txtField, string strVal, string stringEnumOK, string stringValueNG)
    {
        // Shows OK when strVal matches stringEnumOK, else the NG text: ("ON", "ON", "NG") shows
        // OK, ("OFF", "ON", "NG") shows NG.
        strVal = strVal.Equals(stringEnumOK) ? "OK" : stringValueNG;
        if (txtField != null)
        {
            txtField.Text = strVal;
        }
    }

    private void setImage()
    {
        try
        {
            // supplementalLeveling chooses between the image view with its source and the empty
            // placeholder view.
            if (CreumColorSetting.supplementalLeveling)
            {
                imageView.Source = PhotoImageSource;
                imageView.Aspect = Aspect.AspectFit;
                viewSelect.IsVisible = true;
                viewNoSelect.IsVisible = false;
            }
            else
            {
                imageView.Source = null;
                imageView.Aspect = Aspect.AspectFit;
                viewSelect.IsVisible = false;
                viewNoSelect.IsVisible = true;
            }


        }
        catch
        {
        }
        finally
        {
            // Runs even when the try part fails and needs non-null Values and SelectedItem; an
            // exception here leaves setImage, because the empty catch covers only the try block.
            lblInfoPictSizeValue.Text = $"{Values.Width} x {Values.Height}";
            lblInfoFormatValue.Text = SelectedItem.imgFileInfo.FileProformaInfo.ImageInfo.sImageType;
            lblInfoFileSizeValue.Text = SelectedItem.imgFileInfo.SfileSize;
            lblInfoFileLocValue.Text = SelectedItem.imgFileInfo.sfileDirPath;
        }
    }

    private void loadPreference()
    {
        lblImageRect.Text = AbsLayoutViewSelect.PhotoOriginRect().SizeConvertMin;
    }

    private void savePreference()
    {
        // Replaces the whole saved position map with one entry keyed by the label name, holding
        // its current X and Y.
        UiTalkerAppearInfo.PhotoDialogCheckedPosition = new Dictionary<string, (double, double)>
    {
            { "lblImageRect", (lblImageRect.Position.X, lblImageRect.Position.Y) },
    };
        UiTalkerAppearInfo.PhotoConversionAppearValue = CreumColorSetting.supplementalLeveling;

    }
    #endregion
}
