/*
 * Hosts a native UIKit drop-down list inside a MAUI view and picks its data source, frame and
 * requested size from the TYPES value given to the constructor. For white balance and color mode,
 * AdjustParams loads the current setting into the list, and later user choices are reported
 * through AdjustParamChanged. Picking the "as shot" or "off" entry is swapped for the stored
 * original value. For compare, zoom and loupe types, selections go straight to the app delegate
 * instead. The m_bInitialized flag keeps selections made by the control itself from being
 * reported, and Zoom selects an entry by matching a fixed ratio table.
 */
using CoreGraphics;
using Microsoft.Maui.Handlers;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using UIKit;
using LanveNor.Common;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Main.MainProcess;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Ui.AdustPalette;
using LanveNor.Ui.Utilities;
using LanveNor.Ui.Common;

namespace LanveNor.Ui.Control
{
    public partial class DropDownlistCtrl : ContentView
    {
        /// <summary>
        /// Native list created in Initialize; it only appears on screen once OnHandlerChanged adds
        /// it to the platform view.
        /// </summary>
        private CtmDropDownlist lst { get; set; }
        /// <summary>
        /// Raised from HandleSelectionChanged, and only when m_bInitialized is true, so nothing is
        /// reported before AdjustParams has run at least once.
        /// </summary>
        internal event AdjustParamChangedEventHandler AdjustParamChanged = null;

        /// <summary>
        /// The parameterless constructor leaves m_type at its default, the first member. COLORMODE
        /// has no branch of its own in AwakeFromNib and takes the final else path.
        /// </summary>
        public enum TYPES : uint
        {
            WHITEBALANCE,
            COLORMODE,
            IMAGECOMPARE,
            ZOOM,
            ZOOM_R,
            ZOOM_X,
            LOUPE
        };
        private TYPES m_type;
        /// <summary>
        /// Cleared while the control changes the selection itself, so HandleSelectionChanged treats
        /// those changes as internal and does not raise AdjustParamChanged.
        /// </summary>
        private bool m_bInitialized = false;
        private EAdjustmentParameters m_id;
        private DropDownDataSource m_dataSource = null;
        /// <summary>
        /// Substituted when the user picks color mode OFF. When it is not OFF, it also triggers the
        /// delayed reselection in HandleSelectionChanged.
        /// </summary>
        private EColorMode m_eColorModeOriginalValue = EColorMode.DORTANEX_COLOR_MODE_OFF;
        /// <summary>
        /// Substituted when the user picks the as-shot white balance preset.
        /// </summary>
        private EWhiteBalancePreset m_eWhiteBalanceOriginalValue = EWhiteBalancePreset.WHITEBALANCE_PRESET_AUTO;
        /// <summary>
        /// Set only by the three-argument constructor; otherwise it keeps the enum default, and the
        /// size switches in AwakeFromNib apply no frame unless that default matches one of their
        /// cases.
        /// </summary>
        private ECharIconSize m_size;
        private ClassDllCapabilityData m_capability;
        /// <summary>
        /// Zoom assumes item i of the zoom list corresponds to entry i here; for example, a ratio
        /// of 0.5f selects index 3.
        /// </summary>
        private static readonly float[] m_fDisplayRatio = new float[]{  0.06f,    0.125f,     0.25f,    0.5f,    1f,    2f,    3f,    4f,    8f,   16f};
        /// <summary>
        /// Holds the single pending delayed reselection; any earlier timer is disposed before a new
        /// one is created.
        /// </summary>
        private System.Threading.Timer m_Timer;

        public DropDownlistCtrl() : base()
        {
            Initialize();
        }

        public DropDownlistCtrl(TYPES type) : base()
        {
            m_type = type;
            Initialize();
        }

        public DropDownlistCtrl(TYPES type, ECharIconSize size) : base()
        {
            m_type = type;
            m_size = size;
            Initialize();
        }

        private void Initialize()
        {
            // Must run before the list is built so the view's XAML content exists first.
            this.InitializeComponent();

            m_dataSource = null;
            m_bInitialized = false;
            m_eColorModeOriginalValue = EColorMode.DORTANEX_COLOR_MODE_OFF;
            m_eWhiteBalanceOriginalValue = EWhiteBalancePreset.WHITEBALANCE_PRESET_AUTO;

            // Type and size must already be assigned here, which is why the constructors set
            // m_type and m_size before calling Initialize.
            lst = new CtmDropDownlist();
            HandlerChanged += OnHandlerChanged;
            AwakeFromNib();
        }

        public void OnHandlerChanged(object sender, EventArgs e)
        {
            // When the handler is removed, PlatformView is null and nothing is added.
            UIView uiView = this.Handler?.PlatformView as UIView;
            if (uiView != null)
            {
                uiView.AddSubview(lst);
            }
        }

        public void AwakeFromNib()
        {
            // Each branch installs a data source and, for sized types, sets the native frame and
            // the matching WidthRequest and HeightRequest so MAUI layout reserves the same space.
            if (m_type == TYPES.WHITEBALANCE)   // white balance
            {
                m_dataSource = new WhiteBalanaceDataSource();
                lst.DataSource = m_dataSource;
            }
            else if(m_type == TYPES.IMAGECOMPARE)       // 比較
            {
                m_dataSource = new ImageCompareDataSource();
                lst.DataSource = m_dataSource;
                switch (m_size)
                {
                    case ECharIconSize.E_CHARICON_SIZE_NORMAL:
                        // The NORMAL size places the list at offset (9, 14); the other sizes keep
                        // the current location and change only the size.
                        lst.Frame = new CGRect(9f, 14f, 120f, 40f);
                        lst.UpdateSize();
                        this.WidthRequest = 120f;
                        this.HeightRequest = 40f;
                        break;
                    case ECharIconSize.E_CHARICON_SIZE_MID:
                        lst.Frame = new CGRect(lst.Frame.Location, new CGSize(148f, 43f));
                        lst.UpdateSize();
                        this.WidthRequest = 148f;
                        this.HeightRequest = 43f;
                        break;
                    case ECharIconSize.E_CHARICON_SIZE_LARGE:
                        lst.Frame = new CGRect(lst.Frame.Location, new CGSize(163f, 45f));
                        lst.UpdateSize();
                        this.WidthRequest = 163f;
                        this.HeightRequest = 45f;
                        break;
                }
            }
            else if(m_type == TYPES.ZOOM)       // 表示倍率[通常]
            {
                m_dataSource = new ImageZoomDataSource();
                lst.DataSource = m_dataSource;
                switch (m_size)
                {
                    case ECharIconSize.E_CHARICON_SIZE_NORMAL:
                        lst.Frame = new CGRect(9f, 14f, 80f, 40f);
                        lst.UpdateSize();
                        this.WidthRequest = 80f;
                        this.HeightRequest = 40f;
                        break;
                    case ECharIconSize.E_CHARICON_SIZE_MID:
                        lst.Frame = new CGRect(lst.Frame.Location, new CGSize(98f, 43f));
                        lst.UpdateSize();
                        this.WidthRequest = 98f;
                        this.HeightRequest = 43f;
                        break;
                    case ECharIconSize.E_CHARICON_SIZE_LARGE:
                        lst.Frame = new CGRect(lst.Frame.Location, new CGSize(120f, 45f));
                        lst.UpdateSize();
                        this.WidthRequest = 120f;
                        this.HeightRequest = 45f;
                        break;
                }
            }
            else if (m_type == TYPES.ZOOM_R)       // 表示倍率(右)
            {
                m_dataSource = new ImageZoomDataSource();
                lst.DataSource = m_dataSource;
                switch (m_size)
                {
                    case ECharIconSize.E_CHARICON_SIZE_NORMAL:
                        lst.Frame = new CGRect(lst.Frame.Location, new CGSize(80f, 40f));
                        lst.UpdateSize();
                        this.WidthRequest = 80f;
                        this.HeightRequest = 40f;
                        break;
                    case ECharIconSize.E_CHARICON_SIZE_MID:
                        lst.Frame = new CGRect(lst.Frame.Location, new CGSize(98f, 43f));
                        lst.UpdateSize();
                        this.WidthRequest = 98f;
                        this.HeightRequest = 43f;
                        break;
                    case ECharIconSize.E_CHARICON_SIZE_LARGE:
                        // For LARGE, ZOOM_R, ZOOM_X and LOUPE use a height of 52, while
                        // IMAGECOMPARE and ZOOM use 45.
                        lst.Frame = new CGRect(lst.Frame.Location, new CGSize(120f, 52f));
                        lst.UpdateSize();
                        this.WidthRequest = 120f;
                        this.HeightRequest = 52f;
                        break;
                }
            }
            else if (m_type == TYPES.ZOOM_X)       // 表示倍率[CLEAR]
            {
                m_dataSource = new ImageZoomDataSource();
                lst.DataSource = m_dataSource;
                switch (m_size)
                {
                    case ECharIconSize.E_CHARICON_SIZE_NORMAL:
                        lst.Frame = new CGRect(9f, 14f, 80f, 40f);
                        lst.UpdateSize();
                        this.WidthRequest = 80f;
                        this.HeightRequest = 40f;
                        break;
                    case ECharIconSize.E_CHARICON_SIZE_MID:
                        lst.Frame = new CGRect(lst.Frame.Location, new CGSize(98f, 43f));
                        lst.UpdateSize();
                        this.WidthRequest = 98f;
                        this.HeightRequest = 43f;
                        break;
                    case ECharIconSize.E_CHARICON_SIZE_LARGE:
                        lst.Frame = new CGRect(lst.Frame.Location, new CGSize(120f, 52f));
                        lst.UpdateSize();
                        this.WidthRequest = 120f;
                        this.HeightRequest = 52f;
                        break;
                }
            }
            else if (m_type == TYPES.LOUPE)       // 拡大表示倍率
            {
                m_dataSource = new ImageLoupeDataSource();
                lst.DataSource = m_dataSource;
                switch (m_size)
                {
                    case ECharIconSize.E_CHARICON_SIZE_NORMAL:
                        lst.Frame = new CGRect(lst.Frame.Location, new CGSize(80f, 40f));
                        lst.UpdateSize();
                        this.WidthRequest = 80f;
                        this.HeightRequest = 40f;
                        break;
                    case ECharIconSize.E_CHARICON_SIZE_MID:
                        lst.Frame = new CGRect(lst.Frame.Location, new CGSize(98f, 43f));
                        lst.UpdateSize();
                        this.WidthRequest = 98f;
                        this.HeightRequest = 43f;
                        break;
                    case ECharIconSize.E_CHARICON_SIZE_LARGE:
                        lst.Frame = new CGRect(lst.Frame.Location, new CGSize(120f, 52f));
                        lst.UpdateSize();
                        this.WidthRequest = 120f;
                        this.HeightRequest = 52f;
                        break;
                }
            }
            else
            {
                // No frame is set for color mode, and Capability may later replace this data
                // source with one filtered by device capability.
                m_dataSource = new ColorModeDataSource();
                lst.DataSource = m_dataSource;
            }

            // Subscribed once per AwakeFromNib call; calling it again would attach the handler
            // twice.
            lst.SelectionChanged += HandleSelectionChanged;
        }
    
        protected void Dispose(bool disposing)
        {
            // Detaches the handler attached in AwakeFromNib.
            lst.SelectionChanged -= HandleSelectionChanged;
        }

        public nint IntValue
        {
            get 
            {
                return lst.SelectedIndex;
            }
            set
            {
                // The nint value is narrowed to int before selecting.
                lst.SelectItem((int)value);
            }
        }

        public EAdjustmentParameters EId
        {
            get => m_id;
            private set => m_id = value;
        }

        public EColorMode ColorModeOriginalValue
        {
            set => m_eColorModeOriginalValue = value;
        }

        public EWhiteBalancePreset WhiteBalanceOriginalValue
        {
            set => m_eWhiteBalanceOriginalValue = value;
        }

        /// <summary>
        /// 値の更新
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool AdjustParams(ClassAdjustmentParameters value)
        {
            // Decides whether the list is enabled from the parameter set, then selects the entry
            // matching the current value with reporting suppressed. The return value tells whether
            // the relevant field is present.
            bool result = false;
            EAdjustmentParameters param;
            if (m_type == TYPES.WHITEBALANCE)   // white balance
            {
                param = EAdjustmentParameters.EAP_WHITEBALANCE;
                result = SetAdjustmentParameters.IsFieldPresentsOrg(value, param);
                // White balance is enabled exactly when its field is present and disabled
                // otherwise.
                lst.Enabled = result;
            }
            else
            {
                param = EAdjustmentParameters.EAP_COLORMODE;
                result = SetAdjustmentParameters.IsFieldPresentsOrg(value, param);
                // If the color mode field is absent, Enabled is left as it was; the method still
                // returns false.
                if (result)
                {
                    // Even when the field is present, the list is enabled only if the process
                    // version is accepted for color mode.
                    lst.Enabled = MainProcess.getInstance().checkColorModeProcessVersion(value.eProcessVersion);
                }
            }

            // Cleared so that the SelectItem calls below are not reported as user changes.
            m_bInitialized = false;
            if (lst.Enabled)
            {
                if (m_type == TYPES.WHITEBALANCE)   // white balance
                {
                    int whiteBalanceValue = (int)value.eWhiteBalancePreset;
                    int iIndex = m_dataSource.IndexOfValue(whiteBalanceValue);
                    // An index that is negative or past the end of the list leaves the current
                    // selection unchanged.
                    if (iIndex >= 0 && iIndex < lst.Count)
                    {
                        lst.SelectItem(iIndex);
                    }
                }
                else
                {
                    int colorModeValue = (int)value.eColorMode;
                    int iIndex = m_dataSource.IndexOfValue(colorModeValue);
                    if (iIndex >= 0 && iIndex < lst.Count)
                    {
                        lst.SelectItem(iIndex);
                    }
                }

                // EId becomes the identifier later passed to AdjustParamChanged; it is updated
                // only while the list is enabled.
                EId = param;
            }

            // Restored even when the list is disabled, so later selections are reported.
            m_bInitialized = true;
            return result;
        }

        private void HandleSelectionChanged(object sender, EventArgs e)
        {
            // Without a subscriber, or before AdjustParams has run, selections fall to the else
            // branch, which acts only for the compare, zoom and loupe types.
            if (AdjustParamChanged != null && m_bInitialized == true)
            {
                CtmDropDownlist dropDown = (sender as CtmDropDownlist);
                int iIndex;
                AdjustChangeParam state = new AdjustChangeParam();
                // The selected row index is mapped through the data source to the underlying enum
                // value.
                state.iValue = m_dataSource.ValueAt(dropDown.SelectedIndex);

                if (m_type == TYPES.WHITEBALANCE)   // white balance
                {
                    // 通常のWhiteBalance
                    if ((ushort)state.iValue == (ushort)EWhiteBalancePreset.WHITEBALANCE_PRESET_ASSHOT)
                    {
                        // An as-shot choice is replaced by the original preset. The list moves to
                        // that entry, and the reported value becomes the original preset's value.
                        iIndex = m_dataSource.IndexOfValue((int)m_eWhiteBalanceOriginalValue);
                        if (iIndex >= 0 && iIndex < lst.Count)
                        {
                            // The flag is dropped around SelectItem so a selection change raised
                            // by this call is not reported a second time.
                            m_bInitialized = false;
                            dropDown.SelectItem(iIndex);
                            state.iValue = m_dataSource.ValueAt(iIndex);
                            m_bInitialized = true;
                        }
                    }
                }
                else
                {
                    if ((ushort)state.iValue == (ushort)EColorMode.DORTANEX_COLOR_MODE_OFF)
                    {
                        // Same substitution for color mode: choosing OFF reports and shows the
                        // original color mode instead.
                        iIndex = m_dataSource.IndexOfValue((int)m_eColorModeOriginalValue);
                        if (iIndex >= 0 && iIndex < lst.Count)
                        {
                            m_bInitialized = false;
                            dropDown.SelectItem(iIndex);
                            state.iValue = m_dataSource.ValueAt(iIndex);
                            m_bInitialized = true;
                        }
                    }
                }

                // Reported with m_id, the parameter identifier last set by AdjustParams.
                AdjustParamChanged(m_id, state);

                // When the original color mode is not OFF and the row now selected is the normal
                // color mode entry, a timer reselects the original mode 500 ms later.
                if (m_eColorModeOriginalValue != EColorMode.DORTANEX_COLOR_MODE_OFF)
                {
                    StringTxtData stringTxtSelectedValue = Utility.GetStringTxt4Control(StringTextEnums.ID_STRNO_COLORMODE_NORMAL.ToString());
                    if (stringTxtSelectedValue != null && m_dataSource.IndexOfItem(stringTxtSelectedValue.Text) == dropDown.SelectedIndex)
                    {
                        // Only one delayed reselection is kept; a pending one is discarded before
                        // scheduling again.
                        m_Timer?.Dispose();
                        // The period is 500 ms, but the tick handler stops and disposes the timer,
                        // so it acts once.
                        m_Timer = new System.Threading.Timer(_ => timerDelayDisplayChange_Tick(sender), null, 500, 500);
                    }
                }
            }
            else
            {
                // The compare, zoom and loupe types send the chosen value to the app delegate
                // rather than through AdjustParamChanged.
                if(m_type == TYPES.IMAGECOMPARE)    // 比較
                {
                    CtmDropDownlist dropDown = sender as CtmDropDownlist;
                    AppDelegate appDelegate = UIApplication.SharedApplication.Delegate as AppDelegate;
                    appDelegate.ChangedCompareMode((E_IMAGECOMPARE_MODE)m_dataSource.ValueAt(dropDown.SelectedIndex));
                }
                else if(m_type == TYPES.ZOOM)       // 表示倍率[通常]
                {
                    CtmDropDownlist dropDown = sender as CtmDropDownlist;
                    // An index of -1 means nothing is selected; the ZOOM, ZOOM_R and ZOOM_X types
                    // return early, while IMAGECOMPARE and LOUPE do not check for it.
                    if (dropDown.SelectedIndex == -1)
                    {
                        return;
                    }
                    AppDelegate appDelegate = UIApplication.SharedApplication.Delegate as AppDelegate;
                    appDelegate.ChangedZoom((E_ZOOM_SIZE)m_dataSource.ValueAt(dropDown.SelectedIndex));

                }
                else if (m_type == TYPES.ZOOM_R)       // 表示倍率(右)
                {
                    CtmDropDownlist dropDown = sender as CtmDropDownlist;
                    AppDelegate appDelegate = UIApplication.SharedApplication.Delegate as AppDelegate;
                    if (dropDown.SelectedIndex == -1)
                    {
                        return;
                    }
                    appDelegate.ChangedZoomRw((E_ZOOM_SIZE)m_dataSource.ValueAt(dropDown.SelectedIndex));
                }
                else if (m_type == TYPES.ZOOM_X)       // 表示倍率[CLEAR]
                {
                    CtmDropDownlist dropDown = sender as CtmDropDownlist;
                    AppDelegate appDelegate = UIApplication.SharedApplication.Delegate as AppDelegate;
                    if (dropDown.SelectedIndex == -1)
                    {
                        return;
                    }
                    appDelegate.ChangedZoomXw((E_ZOOM_SIZE)m_dataSource.ValueAt(dropDown.SelectedIndex));
                }
                else if (m_type == TYPES.LOUPE)       // 拡大表示倍率
                {
                    CtmDropDownlist dropDown = sender as CtmDropDownlist;
                    AppDelegate appDelegate = UIApplication.SharedApplication.Delegate as AppDelegate;
                    appDelegate.ChangedLoupeRw((E_LOUPE_SIZE)m_dataSource.ValueAt(dropDown.SelectedIndex));
                }
            }
        }

        private void timerDelayDisplayChange_Tick(Object sender)
        {
            // Stops and releases the timer first so the periodic callback does not fire again.
            if(m_Timer != null)
            {
                m_Timer.Change(-1, -1);
                m_Timer.Dispose();
                m_Timer = null;
            }

            LanveNorUtility.Log("@@@ timer fired ", false);

            CtmDropDownlist dropDown = sender as CtmDropDownlist;

            // The timer callback runs off the UI thread, so the selection change is posted to the
            // main thread.
            dropDown.BeginInvokeOnMainThread(() =>
            {
                // Selects the original color mode entry; unlike the other lookups, the index is
                // not range-checked.
                int iIndex = m_dataSource.IndexOfValue((int)m_eColorModeOriginalValue);
                dropDown.SelectItem(iIndex);
            });
        }

        /// <summary>
        /// Rebuilds the color mode list from the capability's color mode field and the original
        /// color mode. Set ColorModeOriginalValue before calling this so the list reflects it. The
        /// white balance type only stores the capability, and the method returns true in every
        /// case.
        /// </summary>
        public bool Capability(ClassDllCapabilityData capbility)
        {
            // ドロップダウンの内容を更新
            m_capability = capbility;
            if (m_type != TYPES.WHITEBALANCE)
            {
                m_dataSource = new ColorModeDataSource(m_capability.usColorMode, m_eColorModeOriginalValue);
                lst.DataSource = m_dataSource;
            }
            return true;
        }

        public void Enabled(bool bEnabled)
        {
            // Enables or disables only the native list.
            lst.Enabled = bEnabled;
        }

        /// <summary>
        /// Matches the ratio against the table by exact float equality. A match selects the entry
        /// at the same index. Otherwise, for example with 0.3, the selection is cleared and the
        /// text shows the ratio as a percentage with one decimal place.
        /// </summary>
        public void Zoom(float fDispRatio)
        {
            bool bIsFind = false;

            for (int i = 0; i < m_fDisplayRatio.Length; i++)
            {
                if (fDispRatio == m_fDisplayRatio[i])
                {
                    // The list's flag is held true only around this SelectItem call and cleared
                    // right after.
                    lst.isNotUseSelectionChengedEvent = true;
                    lst.SelectItem(i);
                    lst.isNotUseSelectionChengedEvent = false;

                    bIsFind = true;
                    break;
                }
            }
            if (bIsFind == false)
            {
                // Clears whatever row was selected so the free-form percentage text stands alone.
                lst.DeselectItem(lst.SelectedIndex);
                lst.StringValue = fDispRatio.ToString("P1");
            }
        }
    }
}
