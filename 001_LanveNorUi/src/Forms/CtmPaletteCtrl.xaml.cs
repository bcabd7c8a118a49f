/*
 * Hosts a vertical stack of collapsible palette panels in a scroll view, below a pair of
 * color/mono mode tabs and an optional section bar that is shown while docked. AddPanel subscribes
 * to each panel's open/close event so that any toggle reruns RecalcLayout. RecalcLayout sums the
 * heights of the panels that fit the current mode, resizes panelsView, stacks those panels top to
 * bottom, then refreshes the tab buttons and the scroll view bounds. The first layout pass saves
 * every panel's collapsed flag and forces it open; ResotreOpenCloseState later restores the flags
 * and lays out again. Tab clicks only raise ProcessModeChanged, and the displayed mode changes
 * only when UpdateProcessMode is called and a layout follows.
 */
using Drawing = System.Drawing;

using LanveNor.Common;
using LanveNor.Manager;
using LanveNor.Ui.AdustPalette;
using LanveNor.Ui.Control;
using LanveNor.Ui.Control.FireSkia;

using Foundation;
using UIKit;
using CoreGraphics;
using ObjCRuntime;

namespace LanveNor.Ui.Forms
{
    public partial class CtmPaletteCtrl : ContentView
    {
        /// <summary>
        /// Native UIKit view placed straight into the layout's platform view by OnHandlerChanged;
        /// its Hidden flag is the docking state that IsDocking reports.
        /// </summary>
        private CtmSectionBar sectionBar = new CtmSectionBar();
        private List<CtmPalettePanel> m_panels;
        /// <summary>
        /// Collapsed flags saved in panel order during the first layout pass, for
        /// ResotreOpenCloseState to put back.
        /// </summary>
        private List<Boolean> m_Collapseds = new List<Boolean>();
        /// <summary>
        /// Decides which mode-specific panels get laid out and which tab button is disabled.
        /// </summary>
        private EProcessMode m_eProcessMode;
        /// <summary>
        /// Stays true until ResotreOpenCloseState runs; while it is true, every panel is counted
        /// and shown whatever its mode.
        /// </summary>
        private Boolean m_bFirstRecalcLayout = true;
        /// <summary>
        /// Passed as the sender argument of ProcessModeChanged.
        /// </summary>
        private EAdjustmentParameters m_notifyId = EAdjustmentParameters.E_PARAM_EFFECT_FILTER_COLORMIX;

        internal event PaletteRemoveEventHandler PaletteRemove;
        internal event AdjustParamChangedEventHandler ProcessModeChanged;
        internal event LayoutChangedEventHandler MyLayoutChanged;

        /// <summary>
        /// Write-only; the value is forwarded to the section bar's idx.
        /// </summary>
        public int Index
        {
            set
            {
                sectionBar.idx = value;
            }
        }

        /// <summary>
        /// Initialize must run before the two setup steps because it creates the panel list;
        /// AwakeFromNib2 uses btnColor and btnMono, so it needs InitializeComponent to have run
        /// first.
        /// </summary>
        public CtmPaletteCtrl()
        {
            InitializeComponent();

            Initialize();
            AwakeFromNib();
            AwakeFromNib2();
        }

        ~CtmPaletteCtrl()
        {
            Dispose();
        }
        public CtmSectionBar.PALETTE_TYPE PaletteType
        {
            get
            {
                return sectionBar.PaletteType;
            }
            set
            {
                sectionBar.PaletteType = value;
            }
        }

        private void Initialize()
        {
            m_panels = new List<CtmPalettePanel>();
            m_eProcessMode = EProcessMode.E_PROCESS_MODE_COLOR;
        }
        /// <summary>
        /// Runs once the layout has a native handler, and attaches the section bar as a UIKit
        /// subview there; with no handler, NativeView is null and nothing is added.
        /// </summary>
        public void OnHandlerChanged(object sender, EventArgs evt)
        {
            AbsoluteLayout AbsLayout = sender as AbsoluteLayout;
            if (AbsLayout != null)
            {
                UIView NativeView = AbsLayout.Handler?.PlatformView as UIView;
                NativeView?.AddSubview(sectionBar);

                NSUtility.SetupResourceTxt(NativeView?.Subviews);
            }
        }

        /// <summary>
        /// The top offset is the tab strip height (only when the tabs are visible) plus the bar
        /// height (only when docked). For example, a tab strip of 24 with a docked bar of 13 puts
        /// the scroll view at Y 37 with a height of HeightRequest minus 37. RecalcLayout calls this
        /// with null arguments, which are not read.
        /// </summary>
        public void OnSizeChanged(object sender, EventArgs evt)
        {
            double HeightAll = btnColor.IsVisible ? imgBtnBk.HeightRequest : 0;
            if (sectionBar.Hidden == false)
            {
                HeightAll += (double)sectionBar.Frame.Height;
            }

            AbsLayout.SetLayoutBounds(scrollView, new Microsoft.Maui.Graphics.Rect(0, HeightAll, this.WidthRequest, this.HeightRequest - HeightAll));

            // Queued on the dispatcher, so the flash happens after this call returns rather than
            // inside it.
            this.Dispatcher.Dispatch(() => { NSUtility.FlashScrollIndicators(scrollView); return; });
        }

        #region - Dispose -

        public void AwakeFromNib()
        {
            sectionBar.SectionBarMouseUp += new SectionBarMouseUpEventHandler(HandleSectionBarMouseUp);
            // The 13-point height set here is the amount by which IsDocking and OnSizeChanged
            // shift content.
            sectionBar.Frame = new CGRect(0, 0, 250, 13);

            // The bar starts hidden, so the control begins undocked.
            sectionBar.Hidden = true;
        }

        protected void Dispose()
        {
            sectionBar.SectionBarMouseUp -= new SectionBarMouseUpEventHandler(HandleSectionBarMouseUp);
        }
        /// <summary>
        /// Passes the press and release points and the bar's palette type to PaletteRemove, with
        /// the control's grandparent as the sender, so the control must sit at least two levels
        /// deep when the bar is clicked.
        /// </summary>
        private void HandleSectionBarMouseUp(object sender, SectionBarMouseUpEventArgs e)
        {
            CtmSectionBar.PALETTE_TYPE type = (sender as CtmSectionBar).PaletteType;

            if (PaletteRemove != null)
            {
                PaletteRemove(this.Parent.Parent, new PaletteRemoveEventArgs(e.MouseDownLocation, e.Location, type));
            }
        }
        #endregion
        #region - Panels -
        public List<CtmPalettePanel> PanelControllers
        {
            get
            {
                return m_panels;
            }
            set
            {
                m_panels = value;
            }
        }

        /// <summary>
        /// Add order is stacking order, because RecalcLayout walks m_panels from index 0 downward;
        /// Start alignment lets each panel keep its own width.
        /// </summary>
        public void AddPanel(CtmPalettePanel panel)
        {
            m_panels.Add(panel);
            panel.OpenCloseChanged += new EventHandler(HandleOpenCloseChanged);

            panel.HorizontalOptions = new LayoutOptions(LayoutAlignment.Start, true);
            panelsView.Add(panel);
        }

        public bool ScrollStop
        {
            set
            {
            }
        }
        #endregion
        /// <summary>
        /// Both tabs share one handler, which tells them apart by comparing the sender with
        /// btnColor. This step assumes the application delegate is an AppDelegate, which supplies
        /// four state images for each button.
        /// </summary>
        public void AwakeFromNib2()
        {
            btnColor.Activated += HandleProcessModeChange;
            btnMono.Activated += HandleProcessModeChange;

            var appDelegate = UIApplication.SharedApplication.Delegate as AppDelegate;
            appDelegate.SetupButtonImage(btnColor, "palette_tab_noactive.png", "palette_tab_rollover.png", "palette_tab_click.png", "palette_tab_stay.png");
            appDelegate.SetupButtonImage(btnMono, "palette_tab_noactive.png", "palette_tab_rollover.png", "palette_tab_click.png", "palette_tab_stay.png");
        }

        /// <summary>
        /// Undoes the tab subscriptions and every panel's open/close subscription.
        /// </summary>
        protected void Dispose2()
        {
            btnColor.Activated -= HandleProcessModeChange;
            btnMono.Activated -= HandleProcessModeChange;
            foreach (CtmPalettePanel f in m_panels)
            {
                f.OpenCloseChanged -= new EventHandler(HandleOpenCloseChanged);
            }
        }

        /// <summary>
        /// On the first pass, every panel's height is counted while its collapsed flag is saved and
        /// cleared. Afterwards, a panel for one mode counts only when it matches the current mode,
        /// and a panel for both modes counts unless bOnlyCurrentMode is set. For example, in mono
        /// mode with color 100, mono 80 and both 50, the total is 130, or 80 with bOnlyCurrentMode.
        /// </summary>
        public float GetHeightsPanelsDisplay(bool bOnlyCurrentMode = false)
        {
            // Any process mode other than color is treated as mono.
            EPaletteProcessMode eMode = (m_eProcessMode == EProcessMode.E_PROCESS_MODE_COLOR ? EPaletteProcessMode.E_PROCESS_MODE_COLOR : EPaletteProcessMode.E_PROCESS_MODE_MONO);
            int i;
            float Height = 0;
            for (i = 0; i < m_panels.Count; i++)
            {
                if (m_bFirstRecalcLayout == true)
                {
                    m_Collapseds.Add(m_panels[i].Collapsed);
                    m_panels[i].Collapsed = false; // force
                }
                else
                {
                    if (m_panels[i].eProcessMode == EPaletteProcessMode.E_PROCESS_MODE_Both)
                    {
                        if (bOnlyCurrentMode == true)
                        {
                            continue;
                        }
                    }
                    else if (m_panels[i].eProcessMode != eMode)
                    {
                        continue;
                    }
                }

                Height += m_panels[i].Height;
            }

            return Height;
        }

        /// <summary>
        /// MyLayoutChanged is raised only when the new total height differs from panelsView's
        /// current height.
        /// </summary>
        public void RecalcLayout()
        {
            Microsoft.Maui.Graphics.Rect panelsViewRect = panelsView.Frame;
            EPaletteProcessMode eMode = (m_eProcessMode == EProcessMode.E_PROCESS_MODE_COLOR ? EPaletteProcessMode.E_PROCESS_MODE_COLOR : EPaletteProcessMode.E_PROCESS_MODE_MONO);
            int i;

            float Height = GetHeightsPanelsDisplay(false);

            if ((float)(panelsViewRect.Height - Height) != 0)
            {
                panelsViewRect.Height = Height;
                panelsView.Frame = panelsViewRect;
                panelsView.HeightRequest = panelsViewRect.Height;
                if(MyLayoutChanged != null)
                {
                    MyLayoutChanged(this, new LayoutChangedEventArgs((float)panelsViewRect.Height));
                }
            }

            // Y is reset to 0 so the panels are placed relative to panelsView itself.
            Microsoft.Maui.Graphics.Rect cellRect = panelsViewRect;
            cellRect.Y = 0;
            for (i = 0; i < m_panels.Count; i++)
            {
                // After the first pass, a panel that belongs only to the other mode is collapsed
                // to zero height and hidden. It does not advance Y, and its layout bounds are not
                // updated.
                if ((
                    m_panels[i].eProcessMode != EPaletteProcessMode.E_PROCESS_MODE_Both
                    && m_panels[i].eProcessMode != eMode
                    && m_bFirstRecalcLayout == false
                    ))
                {
                    cellRect.Height = 0;
                    m_panels[i].Frame = cellRect;
                    m_panels[i].HeightRequest = cellRect.Height;
                    m_panels[i].IsVisible = false;
                }
                else
                {
                    cellRect.Width = m_panels[i].Width;

                    double HeightPanel = m_panels[i].Height;
                    cellRect.Height = HeightPanel;

                    m_panels[i].Frame = cellRect;
                    m_panels[i].HeightRequest = cellRect.Height;
                    // A panel whose height is 0 still gets layout bounds but is made invisible.
                    m_panels[i].IsVisible = HeightPanel > 0;

                    panelsView.SetLayoutBounds(m_panels[i], cellRect);

                    // Each shown panel starts where the previous one ends: heights 100, 0 and 50
                    // give Y positions 0, 100 and 100.
                    cellRect.Y += HeightPanel;
                }
            }

            updateButtons();
            OnSizeChanged(null, null);
        }

        /// <summary>
        /// Runs only once. The first-pass flag is cleared even when the saved list and the panel
        /// list differ in length; in that case the flags are not restored and no relayout happens,
        /// which occurs if the first layout ran more than once and saved duplicates.
        /// </summary>
        public void ResotreOpenCloseState()
        {
            if (m_bFirstRecalcLayout == true)
            {
                m_bFirstRecalcLayout = false;
                if (m_panels.Count == m_Collapseds.Count)
                {
                    for (var i = 0; i < m_panels.Count; i++)
                    {
                        m_panels[i].Collapsed = m_Collapseds[i];
                    }
                    RecalcLayout();
                }
            }
        }

        /// <summary>
        /// Returns the index of the first panel with the given type, or -1 if there is none.
        /// </summary>
        private int ContentIndex(PALETTE_PANEL_TYPE type)
        {
            for (int i = 0; i < m_panels.Count; i++)
            {
                if (m_panels[i].Type == type)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// PALETTE1 maps to 0 when any panel exists and to -1 otherwise, PALETTE2 maps to the GUIDE
        /// panel's index, GUIDE maps to -1, and any other type maps to 0.
        /// </summary>
        private int GetGroupIndex(PALETTE_PANEL_TYPE type)
        {
            int Index = 0;
            switch (type)
            {
                case PALETTE_PANEL_TYPE.PALETTE1:
                    Index = m_panels.Count > 0 ? 0 : -1;
                    break;
                case PALETTE_PANEL_TYPE.PALETTE2:
                    Index = ContentIndex(PALETTE_PANEL_TYPE.GUIDE);
                    break;
                case PALETTE_PANEL_TYPE.GUIDE:
                    Index = -1;
                    break;
            }
            return Index;
        }
        #region - Event Listener -

        private void HandleOpenCloseChanged(object sender, EventArgs e)
        {
            RecalcLayout();
        }

        /// <summary>
        /// Sends 0 for the color tab and 1 for the mono tab. m_eProcessMode is left unchanged here
        /// and is updated only through UpdateProcessMode.
        /// </summary>
        private void HandleProcessModeChange(object sender, EventArgs e)
        {
            CtmButton btn = sender as CtmButton;
            btn.ResetButton();

            if (ProcessModeChanged != null)
            {
                AdjustChangeParam param = new AdjustChangeParam();
                param.usValue = ((btn == btnColor) ? (ushort)0 : (ushort)1);
                ProcessModeChanged(m_notifyId, param);
            }
        }

        /// <summary>
        /// The tab for the current mode is disabled so that only the other tab can be clicked; any
        /// other mode value leaves both buttons as they are.
        /// </summary>
        private void updateButtons()
        {
            switch (m_eProcessMode)
            {
                case EProcessMode.E_PROCESS_MODE_COLOR:
                    btnColor.Enabled = false;
                    btnMono.Enabled = true;
                    break;

                case EProcessMode.E_PROCESS_MODE_MONO:
                    btnColor.Enabled = true;
                    btnMono.Enabled = false;
                    break;
            }
        }

        /// <summary>
        /// Only stores the mode; nothing moves until RecalcLayout runs.
        /// </summary>
        public void UpdateProcessMode(EProcessMode eMode)
        {
            if (eMode != m_eProcessMode)
            {
                m_eProcessMode = eMode;
            }
        }
        #endregion

        /// <summary>
        /// Counts panels that are enabled and mono-only; panels for both modes are not counted.
        /// </summary>
        private int GetNumOfEnableMonoPanels()
        {
            int NumOfPanels = 0;
            for (int i = 0; i < m_panels.Count; i++)
            {
                if ((m_panels[i].Enable == true) && (m_panels[i].eProcessMode == EPaletteProcessMode.E_PROCESS_MODE_MONO))
                {
                    NumOfPanels += 1;
                }
            }
            return NumOfPanels;
        }

        /// <summary>
        /// Shows or hides both tabs and their background together. When hiding, the scroll view
        /// takes the full HeightRequest, starting below the bar if docked. When showing, its height
        /// shrinks by the tab strip height only.
        /// </summary>
        public Boolean EnableModeChange
        {
            get
            {
                return btnColor.IsVisible;
            }
            set
            {
                if (btnColor.IsVisible != value)
                {
                    btnColor.IsVisible = value;
                    btnMono.IsVisible = value;
                    imgBtnBk.IsVisible = value;
                    
                    if (btnColor.IsVisible == false)
                    {
                        if (IsDocking == true)
                        {
                            AbsLayout.SetLayoutBounds(scrollView, new Microsoft.Maui.Graphics.Rect(0, sectionBar.Frame.Height, this.WidthRequest, this.HeightRequest));
                        }
                        else
                        {
                            AbsLayout.SetLayoutBounds(scrollView, new Microsoft.Maui.Graphics.Rect(0, 0, this.WidthRequest, this.HeightRequest));
                        }
                    }
                    else
                    {
                        if (IsDocking == true)
                        {
                            AbsLayout.SetLayoutBounds(scrollView, new Microsoft.Maui.Graphics.Rect(0, sectionBar.Frame.Height + imgBtnBk.HeightRequest, this.WidthRequest, this.HeightRequest - imgBtnBk.HeightRequest));
                        }
                        else
                        {
                            AbsLayout.SetLayoutBounds(scrollView, new Microsoft.Maui.Graphics.Rect(0, imgBtnBk.HeightRequest, this.WidthRequest, this.HeightRequest - imgBtnBk.HeightRequest));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The setter does nothing unless the docking state actually changes. It moves the tabs,
        /// their background and the scroll view by the bar height, up when undocking and down when
        /// docking, and adjusts the scroll view height by the same amount so its bottom edge stays
        /// put: with a bar of 13, Y 24 and height 300 become 37 and 287.
        /// </summary>
        public Boolean IsDocking
        {
            get
            {
                return sectionBar.Hidden == false;
            }
            set
            {
                if (sectionBar.Hidden == value)
                {
                    sectionBar.Hidden = !value;

                    Microsoft.Maui.Graphics.Point point;
                    Microsoft.Maui.Graphics.Rect scrollViewRect = AbsLayout.GetLayoutBounds(scrollView);

                    if (sectionBar.Hidden == true)
                    {
                        point = AbsLayout.GetLayoutBounds(btnColor).Location;
                        point.Y -= sectionBar.Frame.Height;
                        AbsLayout.SetLayoutBounds(btnColor, new Microsoft.Maui.Graphics.Rect(point, AbsLayout.GetLayoutBounds(btnColor).Size));

                        point = AbsLayout.GetLayoutBounds(btnMono).Location;
                        point.Y -= sectionBar.Frame.Height;
                        AbsLayout.SetLayoutBounds(btnMono, new Microsoft.Maui.Graphics.Rect(point, AbsLayout.GetLayoutBounds(btnMono).Size));

                        point = AbsLayout.GetLayoutBounds(imgBtnBk).Location;
                        point.Y -= sectionBar.Frame.Height;
                        AbsLayout.SetLayoutBounds(imgBtnBk, new Microsoft.Maui.Graphics.Rect(point, AbsLayout.GetLayoutBounds(imgBtnBk).Size));

                        AbsLayout.SetLayoutBounds(scrollView, new Microsoft.Maui.Graphics.Rect(0, scrollViewRect.Y - sectionBar.Frame.Height, scrollViewRect.Width, scrollViewRect.Height + sectionBar.Frame.Height));
                    }
                    else
                    {
                        point = AbsLayout.GetLayoutBounds(btnColor).Location;
                        point.Y += sectionBar.Frame.Height;
                        AbsLayout.SetLayoutBounds(btnColor, new Microsoft.Maui.Graphics.Rect(point, AbsLayout.GetLayoutBounds(btnColor).Size));

                        point = AbsLayout.GetLayoutBounds(btnMono).Location;
                        point.Y += sectionBar.Frame.Height;
                        AbsLayout.SetLayoutBounds(btnMono, new Microsoft.Maui.Graphics.Rect(point, AbsLayout.GetLayoutBounds(btnMono).Size));

                        point = AbsLayout.GetLayoutBounds(imgBtnBk).Location;
                        point.Y += sectionBar.Frame.Height;
                        AbsLayout.SetLayoutBounds(imgBtnBk, new Microsoft.Maui.Graphics.Rect(point, AbsLayout.GetLayoutBounds(imgBtnBk).Size));

                        AbsLayout.SetLayoutBounds(scrollView, new Microsoft.Maui.Graphics.Rect(0, scrollViewRect.Y + sectionBar.Frame.Height, scrollViewRect.Width, scrollViewRect.Height - sectionBar.Frame.Height));
                    }
                }
            }
        }

        public View getFocusView()
        {
            return dummyFocusView;
        }

        /// <summary>
        /// Keeps the current origin and changes only the size.
        /// </summary>
        public void SetFrameSize(Microsoft.Maui.Graphics.Size size)
        {
            Microsoft.Maui.Graphics.Rect rcWnd = new Microsoft.Maui.Graphics.Rect(base.Frame.Location, size);
            base.Frame = rcWnd;
        }
    }
}
