/*
 * A MAUI ContentView with native UIKit parts that groups a three-position filter-mode matrix
 * (horizon3), a selector (sppaSelector), a save button (btn) and a drop-down name list (lst), and
 * re-raises their events as the internal FilterModeChanged, BtnClicked, LstChanged and
 * SectionChanged events. The left and right arrow keys move horizon3 down or up one position
 * through the Plus and Minus events, which the control subscribes to itself. The list shows
 * kCustomNameOriginal at index 0 ahead of the caller's names, so list index i maps to m_NameList[i
 * - 1]. bInitialized is cleared while the list is refilled or its text is set in code, so those
 * changes do not raise LstChanged. Setting displaySize or DisplayType places the children at fixed
 * coordinates for each icon size.
 */
using System.CodeDom.Compiler;

using CoreGraphics;

using ImageProcessingManager_MAUI;

using Microsoft.Maui.Controls.Shapes;

using SkiaSharp;

using UIKit;

using LanveNor.Common;
using LanveNor.Ui.Common;
using X3ImageProcessorWrapper;
using LanveNor.Ui.View;
using LanveNor.Ui.Forms;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Ui.UiParts;
using LanveNor.Ui.AdustPalette;
using PreferenceManager = LanveNor.Manager.PreferenceManager;
using FileIOManager = LanveNor.Manager.FileIOManager;

namespace LanveNor.Ui.Control;

public partial class CtmRvToolCtrl : ContentView
{
    #region Variables

    public const string kKeyCustomNameBWNum = "Filter/X3F_NameBW_Num";
    public const string kKeyCustomNameNum = "Filter/X3F_Name_Num";
    public const string kKeyCustomNameBW = "Filter/X3F_NameBW";
    public const string kKeyCustomName = "Filter/X3F_Name";
    /// <summary>
    /// Static, so it is shared by every instance and resolved only once by Initialize. It holds the
    /// localized text, or the lookup key itself when the lookup returns null.
    /// </summary>
    public static string kCustomNameNoTitle;
    /// <summary>
    /// Label placed at index 0 of the drop-down list and returned by SelectedName when that row is
    /// selected.
    /// </summary>
    public static string kCustomNameOriginal;
    /// <summary>
    /// Data source built by the NameList setter. It stays null until NameList is set, and the
    /// SelectedName setter dereferences it.
    /// </summary>
    private NameListDataSource m_DataSource;
    /// <summary>
    /// Stored so that updateButton, which the DisplayType setter also calls, uses the last size
    /// that was set.
    /// </summary>
    private ECharIconSize m_displaySize;
    /// <summary>
    /// Caller's names without the leading Original entry.
    /// </summary>
    private List<string> m_NameList;

    #endregion

    #region Constructors


    /// <summary>
    /// The constructor subscribes this control's own Handle3Button* methods to these three events,
    /// so KeyDown finds a handler until Dispose removes it.
    /// </summary>
    public event EventHandler HandleButtonActivatedPlus;//notification for KeyDown event : selection up
    public event EventHandler HandleButtonActivatedMinus;//notification for KeyDown event : selection down
    public event EventHandler HandleButtonMouseDown;//notification for HandleBtnMouseDownEvent

    public CtmRvToolCtrl()
    {
        // InitializeComponent must run before Initialize, because Initialize sets properties on
        // the XAML-created sppaSelector and horizon3.
        InitializeComponent();
        Initialize();

        // The outer box and all three matrix boxes share KeyDown, so the arrow keys work whichever
        // of them has focus.
        handlerBox.KeyPressed += KeyDown;
        horizon3.handlerBox0.KeyPressed += KeyDown;
        horizon3.handlerBox1.KeyPressed += KeyDown;
        horizon3.handlerBox2.KeyPressed += KeyDown;
        horizon3.MatrixSelectionChanged += HandleRadioSelectionChanged;
        btn.Activated += HandleBtnActivated;
        lst.SelectionChanged += HandleSelectionChanged;
        sppaSelector.ValueChanged += HandleSelectorChanged;

        HandleButtonActivatedPlus += Handle3ButtonActivatedPlus;
        HandleButtonActivatedMinus += Handle3ButtonActivatedMinus;
        HandleButtonMouseDown += Handle3ButtonMouseDown;
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Builds an empty name list and fills the two shared static labels only while they are still
    /// null. Both use the same key-text fallback.
    /// </summary>
    private void Initialize()
    {
        m_NameList = new List<string>(); 
        LanveNor.Manager.PreferenceManager.StringTxtData txt;
        if (kCustomNameNoTitle == null)
        {
            txt = Utilities.Utility.GetStringTxt4Control("E_STR_COMMON_SETTING_NOTITLE");
            kCustomNameNoTitle = (txt != null ? txt.Text : "E_STR_COMMON_SETTING_NOTITLE");
        }
        if (kCustomNameOriginal == null)
        {
            txt = Utilities.Utility.GetStringTxt4Control("E_STR_COMMON_SETTING_ORIGINAL");
            kCustomNameOriginal = (txt != null ? txt.Text : "E_STR_COMMON_SETTING_ORIGINAL");
        }
        // Default radio group names. The ProcessMode setter replaces them with Mono or Color
        // variants.
        sppaSelector.RadioGrougName = "CtmRvToolSppa";
        horizon3.RadioGrougName = "CtmRvToolHorizon3";
    }


    #endregion

    #region Public Properties

    public bool X3fSaveButtonEnabled
    {
        set
        {
            btn.Enabled = value;
        }
    }

    /// <summary>
    /// Runs once the AbsoluteLayout has a native UIView. lst is created in code rather than XAML,
    /// so it is added here as a native subview. Then resource text is applied to the subviews and
    /// AwakeFromNib disables btn. A sender that is not an AbsoluteLayout is ignored.
    /// </summary>
    public void OnHandlerChanged(object sender, EventArgs evt)
    {
        AbsoluteLayout view;
        if (null != (view = sender as AbsoluteLayout))
        {
            var uiView = ((view.Handler as IElementHandler)?.PlatformView) as UIView;
            uiView?.AddSubview(lst);
            NSUtility.SetupResourceTxt(uiView?.Subviews);
            AwakeFromNib();
        }

    }

    /// <summary>
    /// Fires when [awake from nib].
    /// </summary>
    public void AwakeFromNib()
    {
        // IsModified reads btn.Enabled, so this also clears the modified state.
        btn.Enabled = false;
    }
    /// <summary>
    /// Returns early unless NSUtility.IsNonKeyModifier accepts the modifier flags. Right arrow
    /// raises the Plus event and left arrow the Minus event. ret becomes true only when a handler
    /// was attached; any other key leaves ret unchanged.
    /// </summary>
    public void KeyDown(object sender, KeyEventArgs evt, ref bool ret)
    {
        if (!NSUtility.IsNonKeyModifier(evt.ModifierFlags))
            return;
        switch ((UIKeyboardHidUsage)evt.KeyCode)
        {
            case UIKeyboardHidUsage.KeyboardRightArrow:
                if (HandleButtonActivatedPlus != null)
                {
                    HandleButtonActivatedPlus(null, null);
                    ret = true;
                }
                break;
            case UIKeyboardHidUsage.KeyboardLeftArrow:
                if (HandleButtonActivatedMinus != null)
                {
                    HandleButtonActivatedMinus(null, null);
                    ret = true;
                }
                break;
        }
    }

    /// <summary>
    /// Records handlerBox's native view as the app delegate's LastTouchedView after a matrix
    /// change.
    /// </summary>
    public void ActiveMatrixChanged4RvToolCtrl()
    {
        (UIApplication.SharedApplication.Delegate as AppDelegate).LastTouchedView =
            ((handlerBox.Handler) as IElementHandler)?.PlatformView as UIView;
    }

    #endregion

    #region Public Events
    /// <summary>
    /// Removes the subscriptions made in the constructor for the button, list, selector, matrix and
    /// the three self-subscribed events.
    /// </summary>
    protected void Dispose(bool disposing)
    {
        HandleButtonActivatedPlus -= Handle3ButtonActivatedPlus;
        HandleButtonActivatedMinus -= Handle3ButtonActivatedMinus;
        HandleButtonMouseDown -= Handle3ButtonMouseDown;
        if (sppaSelector != null)
        {
            sppaSelector.ValueChanged -= HandleSelectorChanged;
        }
        if (horizon3 != null)
        {
            horizon3.MatrixSelectionChanged -= HandleRadioSelectionChanged;
        }
        btn.Activated -= HandleBtnActivated;
        lst.SelectionChanged -= HandleSelectionChanged;
    }

    /// <summary>
    /// horizon3.displayType must be assigned before updateButton, which reads it to choose images
    /// and the tooltip. The list is visible only in X3F, X3I and DNGProcess6 modes.
    /// </summary>
    public CtmHorizon3RadioButtonCell.Type DisplayType
    {
        set
        {
            horizon3.displayType = value;
            this.updateButton();
            lst.Hidden = (((value != CtmHorizon3RadioButtonCell.Type.X3FMode) && (value != CtmHorizon3RadioButtonCell.Type.X3IMode))
                  && (value != CtmHorizon3RadioButtonCell.Type.DNGProcess6Mode));
        }
    }

    /// <summary>
    /// Stores the size and then relays out every child through updateSize.
    /// </summary>
    public ECharIconSize displaySize
    {
        set
        {
            m_displaySize = value;
            updateSize(m_displaySize);
        }
    }

    /// <summary>
    /// While false, list selection changes do not raise LstChanged.
    /// </summary>
    public bool bInitialized { private get; set; }
    /// <summary>
    /// Maps horizon3.Value 0, 1 and 2 to Normal, Monochrome and Custom. Any other value yields
    /// default(EmFilterMode).
    /// </summary>
    public EmFilterMode FilterMode
    {
        get
        {
            EmFilterMode filterMode = default(EmFilterMode);
            switch (horizon3.Value)
            {
                case 0:
                    filterMode = EmFilterMode.Normal;
                    break;
                case 1:
                    filterMode = EmFilterMode.Monochrome;
                    break;
                case 2:
                    filterMode = EmFilterMode.Custom;
                    break;
            }
            return filterMode;
        }
        // Moves the matrix and sets list availability. The list is enabled only for Custom, and
        // only when the active review window is not loupe locking. A value outside the three cases
        // changes nothing.
        set
        {
            switch (value)
            {
                case EmFilterMode.Normal:
                    horizon3.Value = 0;
                    lst.Enabled = false;
                    break;
                case EmFilterMode.Monochrome:
                    horizon3.Value = 1;
                    lst.Enabled = false;
                    break;
                case EmFilterMode.Custom:
                    horizon3.Value = 2;
                    var rvWindow = (UIApplication.SharedApplication.Delegate as AppDelegate).GetActiveReveiwWindow();
                    if (rvWindow != null && rvWindow.IsLoupeLocking)
                    {
                        lst.Enabled = false;
                    }
                    else
                    {
                        lst.Enabled = true;
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Created in code and attached to the native view in OnHandlerChanged.
    /// </summary>
    private CtmDropDownlist lst = new CtmDropDownlist();
    /// <summary>
    /// Copies the names and puts the Original label first, so ["A","B"] is shown as [Original, A,
    /// B]. m_NameList keeps the caller's list itself. bInitialized is cleared around the data
    /// source swap so that no LstChanged is raised.
    /// </summary>
    public List<string> NameList
    {
        set
        {
            m_NameList = value;
            List<string> list = new List<string>(m_NameList);
            list.Insert(0, kCustomNameOriginal);
            bInitialized = false;
            m_DataSource = new NameListDataSource(list);
            lst.DataSource = m_DataSource;
            bInitialized = true;
        }
    }

    /// <summary>
    /// Maps the list index back to a name. Index 2 gives m_NameList[1] and index 0 gives the
    /// Original label. With no selection (a negative index), or when the mapped name is empty, it
    /// returns the list's displayed text, such as the no-title label.
    /// </summary>
    public string SelectedName
    {
        get
        {
            string str = "";
            int selectedIndex = lst.SelectedIndex;
            if (selectedIndex > 0)
            {
                str = m_NameList[selectedIndex - 1];
            }
            else if (selectedIndex == 0)
            {
                str = kCustomNameOriginal;
            }

            if (str != "")
            {
                return str;
            }
            return lst.StringValue;
        }
        // Selects the row when the data source contains value. Otherwise it clears any selection
        // but still shows value as the list text. LstChanged is suppressed throughout, and
        // NameList must have been set first.
        set
        {
            this.bInitialized = false;
            int index = m_DataSource.IndexOfItem(value);
            if ((0 <= index) && (index < m_DataSource.Count))
            {
                lst.SelectItem(index);
                lst.StringValue = value;
            }
            else
            {
                if (lst.SelectedIndex >= 0)
                {
                    lst.DeselectItem(lst.SelectedIndex);
                }
                lst.StringValue = value;
            }
            this.bInitialized = true;
        }
    }


    /// <summary>
    /// Casts between the enum and the selector's index. The setter writes only when the index
    /// actually differs.
    /// </summary>
    public E_SPPA_SELECT_GROUP eSppaSection
    {
        get
        {
            return (E_SPPA_SELECT_GROUP)sppaSelector.SelectedIndex;
        }
        set
        {
            if (sppaSelector.SelectedIndex != (int)value)
            {
                sppaSelector.SelectedIndex = (int)value;
            }
        }
    }
    /// <summary>
    /// Backing field for MonoMode, which only stores the value.
    /// </summary>
    bool m_MonoMode = false;
    public bool MonoMode
    {
        get { return m_MonoMode; }
        set
        {

            m_MonoMode = value;


        }
    }
    /// <summary>
    /// Swaps both radio group names between the Mono set and the Color set. Any mode other than
    /// E_PROCESS_MODE_MONO counts as Color.
    /// </summary>
    public EPaletteProcessMode ProcessMode
    {
        set
        {
            if (value == EPaletteProcessMode.E_PROCESS_MODE_MONO)
            {
                this.sppaSelector.RadioGrougName = "CtmRvToolSppaMono";
                this.horizon3.RadioGrougName = "CtmRvToolHorizon3Mono";
            }
            else
            {
                this.sppaSelector.RadioGrougName = "CtmRvToolSppaColor";
                this.horizon3.RadioGrougName = "CtmRvToolHorizon3Color";
            }
        }
    }

    /// <summary>
    /// Affects only the save button, not the matrix, selector or list.
    /// </summary>
    public bool Enabled
    {
        set => btn.Enabled = value;
    }

    /// <summary>
    /// Determines whether this instance is modified.
    /// </summary>
    /// <returns><c>true</c> if this instance is modified; otherwise, <c>false</c>.</returns>
    public bool IsModified
    {
        // Anything that enables the save button makes this true, including UpdateCtrlsEnabled and
        // the Enabled and X3fSaveButtonEnabled setters.
        get
        {
            return btn.Enabled;
        }
    }

    /// <summary>
    /// Starts with btn disabled. If the active review window is loupe locking, it disables all four
    /// controls and stops. Otherwise it enables the selector, and enables the list in Custom mode
    /// without disabling it in other modes. With an item, the selector is hidden when SPPA
    /// selection is not allowed, and horizon3 is enabled only when the image limit status is true
    /// and the file is not a 16-bit TIFF. Without an item, flag stays true, so the selector is
    /// hidden and horizon3 is left as it was.
    /// </summary>
    public void UpdateCtrlsEnabled(CtmListViewItem item, bool btnEnable, ReviewWindow.DuplicateImage duplicateImage)
    {
        bool flag = true;
        btn.Enabled = false;

        var rvWindow = (UIApplication.SharedApplication.Delegate as AppDelegate).GetActiveReveiwWindow();
        if (rvWindow != null && rvWindow.IsLoupeLocking)
        {
            btn.Enabled = false;
            horizon3.Enabled = false;
            sppaSelector.Enabled = false;
            lst.Enabled = false;
            return;
        }
        else
        {
            sppaSelector.Enabled = true;
        }
        if (EmFilterMode.Custom == this.FilterMode)
        {
            lst.Enabled = true;
        }

        if (item != null)
        {
            flag = !BusinessLogic.CanSppaSelect(item.imageFileInfoItem.imageFileInfo);
            TmImageFileInfo imageFileInfo = item.imageFileInfoItem.imageFileInfo;
            if (imageFileInfo.getImageLimitStatus())
            {
                //disable filterX3F when one of the files is tiff or exceed limit
                if (BusinessLogic.IsTiff16bit(imageFileInfo))
                {
                    horizon3.Enabled = false;
                }
                else
                {
                    horizon3.Enabled = true;
                }
            }
            else
            {
                horizon3.Enabled = false;
            }

        }
        this.sppaSelector.Hidden = flag;
        // btn is re-enabled only when the caller allows it, the mode is not Normal and the image
        // is not a duplicate.
        if (btnEnable && (EmFilterMode.Normal != this.FilterMode) && (duplicateImage != ReviewWindow.DuplicateImage.Duplicate))
        {
            btn.Enabled = btnEnable;
        }


        // dng guard, x3i
        if (item != null)
        {
            // Dng6 and X3i files always end with btn disabled and hidden, overriding the step
            // above. Other file types make it visible again.
            if (item.imageFileInfoItem.imageFileInfo.FileType == FileIOManager.EmFileType.Dng6 || item.imageFileInfoItem.imageFileInfo.FileType == FileIOManager.EmFileType.X3i)
            {
                btn.Enabled = false;
                btn.IsVisible = false;
            }
            else
            {
                btn.IsVisible = true;
            }
        }

    }

    /// <summary>
    /// Clears the selection and shows the no-title label as free text, with LstChanged suppressed.
    /// SelectedName then returns that label through lst.StringValue.
    /// </summary>
    public void DisplayNameNoTitle()
    {
        bInitialized = false;
        if (lst.SelectedIndex >= 0)
        {
            lst.DeselectItem(lst.SelectedIndex);
        }
        lst.StringValue = kCustomNameNoTitle;
        bInitialized = true;
    }
    #endregion

    /// <summary>
    /// Raises FilterModeChanged and then records the last touched view. Both are skipped when
    /// nobody subscribes.
    /// </summary>
    public void HandleRadioSelectionChanged(object sender, EventArgs e)
    {
        if (FilterModeChanged != null)
        {
            FilterModeChanged(this, null);
            ActiveMatrixChanged4RvToolCtrl();
        }
    }

    internal event EventHandler FilterModeChanged;

    /// <summary>
    /// Relays the save button activation as BtnClicked, with this control as the sender.
    /// </summary>
    private void HandleBtnActivated(object sender, EventArgs e)
    {
        if (BtnClicked != null)
        {
            BtnClicked(this, null);
        }
    }

    internal event EventHandler BtnClicked;

    /// <summary>
    /// Relays list changes only when someone subscribes and bInitialized is true, so changes made
    /// in code stay silent.
    /// </summary>
    private void HandleSelectionChanged(object sender, EventArgs e)
    {
        if ((LstChanged != null) && bInitialized)
        {
            LstChanged(this, null);
        }
    }

    internal event EventHandler LstChanged;

    /// <summary>
    /// Relays selector changes as SectionChanged whenever there is a subscriber.
    /// </summary>
    public void HandleSelectorChanged(object sender, EventArgs e)
    {
        if (SectionChanged != null)
        {
            SectionChanged(this, null);
        }
    }

    internal event EventHandler SectionChanged;

    /// <summary>
    /// Updates the button.
    /// ButtonStateイメージ切り替え
    /// </summary>
    private void updateButton()
    {
        // For each icon size, horizon3 is placed at x 86, 106 or 124. In X3F, DNGProcess6 and X3I
        // modes btn gets the raw-save images, with an x125 or x150 prefix for the mid and large
        // sizes. In any other mode btn is hidden. This method never shows btn again;
        // UpdateCtrlsEnabled does that.
        AppDelegate appDelegate = (UIApplication.SharedApplication.Delegate as AppDelegate);
        switch (m_displaySize)
        {
            case ECharIconSize.E_CHARICON_SIZE_NORMAL:
                AbsLayout.SetLayoutBounds(horizon3, new Rect(new Point(86, 2),
                    horizon3.Frame.Size));
                if ((this.horizon3.displayType == CtmHorizon3RadioButtonCell.Type.X3FMode) ||
                    (this.horizon3.displayType == CtmHorizon3RadioButtonCell.Type.DNGProcess6Mode) ||
                    (this.horizon3.displayType == CtmHorizon3RadioButtonCell.Type.X3IMode))
                {
                    appDelegate.SetupButtonImage(btn, "rawsave_btn_stay.png", "rawsave_btn_rollover.png", "rawsave_btn_click.png", "rawsave_btn_nonactive.png");
                }
                else
                {
                    btn.IsVisible = false;
                    // In normal size, a control 218 units wide moves horizon3 left to x 46 when
                    // the button is hidden.
                    if (WidthRequest == 218)
                        AbsLayout.SetLayoutBounds(horizon3, new Rect(new Point(46, 2),
                            horizon3.Frame.Size));
                }
                break;

            case ECharIconSize.E_CHARICON_SIZE_MID:
                AbsLayout.SetLayoutBounds(horizon3, new Rect(new Point(106, 2),
                    horizon3.Frame.Size));
                if ((this.horizon3.displayType == CtmHorizon3RadioButtonCell.Type.X3FMode) ||
                    (this.horizon3.displayType == CtmHorizon3RadioButtonCell.Type.DNGProcess6Mode) ||
                    (this.horizon3.displayType == CtmHorizon3RadioButtonCell.Type.X3IMode))
                {
                    appDelegate.SetupButtonImage(btn, "x125_rawsave_btn_stay.png", "x125_rawsave_btn_rollover.png", "x125_rawsave_btn_click.png", "x125_rawsave_btn_nonactive.png");
                }
                else
                {
                    btn.IsVisible = false;
                }
                break;

            case ECharIconSize.E_CHARICON_SIZE_LARGE:
                AbsLayout.SetLayoutBounds(horizon3, new Rect(new Point(124, 2),
                    horizon3.Frame.Size));
                if ((this.horizon3.displayType == CtmHorizon3RadioButtonCell.Type.X3FMode) ||
                    (this.horizon3.displayType == CtmHorizon3RadioButtonCell.Type.DNGProcess6Mode) ||
                    (this.horizon3.displayType == CtmHorizon3RadioButtonCell.Type.X3IMode))
                {
                    appDelegate.SetupButtonImage(btn, "x150_rawsave_btn_stay.png", "x150_rawsave_btn_rollover.png", "x150_rawsave_btn_click.png", "x150_rawsave_btn_nonactive.png");
                }
                else
                {
                    btn.IsVisible = false;
                }
                break;
        }
        // The tooltip follows the same mode test, and falls back to an empty string when the text
        // lookup returns null.
        LanveNor.Manager.PreferenceManager.StringTxtData txt = null;
        if ((this.horizon3.displayType == CtmHorizon3RadioButtonCell.Type.X3FMode) ||
            (this.horizon3.displayType == CtmHorizon3RadioButtonCell.Type.DNGProcess6Mode) ||
            (this.horizon3.displayType == CtmHorizon3RadioButtonCell.Type.X3IMode))
        {
            txt = Utilities.Utility.GetStringTxt4Control("E_STR_TOOLCHIP_EXPLANATION_X3F_SETTING");
        }
        else
        {
            txt = Utilities.Utility.GetStringTxt4Control("E_STR_TOOLCHIP_SAVEIMAGEAS");
        }
        btn.ToolTip = (txt != null ? txt.Text : "");
    }

    /// <summary>
    /// Calls updateButton first, which positions horizon3 and sets btn. It then passes the size to
    /// the children and places them.
    /// </summary>
    private void updateSize(ECharIconSize displaySize)
    {
        updateButton();

        sppaSelector.IconSize = displaySize;
        horizon3.displaySize = displaySize;
        lst.displaySize = displaySize;

        UIFont font = null;
        switch (displaySize)
        {
            case ECharIconSize.E_CHARICON_SIZE_NORMAL:
                AbsLayout.SetLayoutBounds(sppaSelector, new Rect(new Point(45, 6),
                    sppaSelector.Frame.Size));
                AbsLayout.SetLayoutBounds(horizon3, new Rect(new Point(86, 2),
                    horizon3.Frame.Size));
                // The list sits on the bottom edge. For example, with HeightRequest 48 the
                // normal-size list is 124 by 24 at y 24.
                lst.Frame = new CGRect(86, (this.HeightRequest - 24), 124, 24);
                lst.UpdateSize();
                break;

            case ECharIconSize.E_CHARICON_SIZE_MID:
                AbsLayout.SetLayoutBounds(sppaSelector, new Rect(new Point(54, 6),
                    sppaSelector.Frame.Size));
                AbsLayout.SetLayoutBounds(horizon3, new Rect(new Point(106, 2),
                    horizon3.Frame.Size));
                // The font is replaced only for the mid and large sizes, and only when
                // UIFont.FromName finds it. The normal size keeps the current font.
                font = UIFont.FromName(CtmToolStrip.kToolStripFontName, CtmToolStrip.kToolStripFontMidSize);
                if (font != null)
                {
                    lst.Font = font;
                }
                lst.Frame = new CGRect(106, (this.HeightRequest - 22), 152, 22);
                lst.UpdateSize();
                break;

            case ECharIconSize.E_CHARICON_SIZE_LARGE:
                AbsLayout.SetLayoutBounds(sppaSelector, new Rect(new Point(64, 6),
                    sppaSelector.Frame.Size));
                AbsLayout.SetLayoutBounds(horizon3, new Rect(new Point(124, 2),
                    horizon3.Frame.Size));
                font = UIFont.FromName(CtmToolStrip.kToolStripFontName, CtmToolStrip.kToolStripFontLargeSize);
                if (font != null)
                {
                    lst.Font = font;
                }
                lst.Frame = new CGRect(124, (this.HeightRequest - 25), 181, 25);
                lst.UpdateSize();
                break;
        }

        // The button is always put back at the origin, at its current size.
        AbsLayout.SetLayoutBounds(btn, new Rect(Point.Zero,
            btn.Frame.Size));
    }

    /// <summary>
    /// Alternative layout for palette hosting. horizon3 is forced to normal size, the children are
    /// moved to fixed points, and the list spans the full WidthRequest along the bottom edge.
    /// </summary>
    public void relocate4Palette()
    {
        horizon3.displaySize = ECharIconSize.E_CHARICON_SIZE_NORMAL;
        AbsLayout.SetLayoutBounds(btn, new Rect(new Point(2, 0),
            btn.Frame.Size));
        AbsLayout.SetLayoutBounds(sppaSelector, new Rect(new Point(47, 1),
            sppaSelector.Frame.Size));
        AbsLayout.SetLayoutBounds(horizon3, new Rect(new Point(91, 8),
            horizon3.Frame.Size));
        lst.Frame = new CGRect(0, (this.HeightRequest - 24), base.WidthRequest, 24);
        lst.UpdateSize();
    }

    /// <summary>
    /// Steps the matrix up and stops at 2 (Custom). For example, Value 1 becomes 2 and
    /// FilterModeChanged is raised. Unlike the FilterMode setter, this does not change lst.Enabled.
    /// </summary>
    public void Handle3ButtonActivatedPlus(object sender, EventArgs e)
    {
        if (horizon3.Value >= 2)
        {
            updateOwnActive();
            return;
        }
        horizon3.Value = horizon3.Value + 1;
        HandleRadioSelectionChanged(this, null);
        updateOwnActive();
    }

    /// <summary>
    /// Steps the matrix down and stops at 0 (Normal). A step from 0 raises nothing.
    /// </summary>
    public void Handle3ButtonActivatedMinus(object sender, EventArgs e)
    {
        if (horizon3.Value <= 0)
        {
            updateOwnActive();
            return;
        }
        horizon3.Value = horizon3.Value - 1;
        HandleRadioSelectionChanged(this, null);
        updateOwnActive();
    }

    /// <summary>
    /// Handler for the HandleButtonMouseDown event, which the constructor subscribes. It only calls
    /// updateOwnActive.
    /// </summary>
    public void Handle3ButtonMouseDown(object sender, EventArgs e)
    {
        updateOwnActive();
    }

    private void updateOwnActive()
    {
    }
}
