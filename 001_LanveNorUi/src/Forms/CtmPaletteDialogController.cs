/*
 * Controls a floating palette window that hosts adjustment panels inside a
 * CtmPaletteCtrlController view, which takes the place of the placeholder view from the nib.
 * AddPanel registers each panel both in m_panels and in the content controller. Setters such as
 * AdjustParams, CapabilityData and LoupeLockActive pass one value to every registered panel,
 * pausing scrolling around the update. Showing the window requires at least one enabled panel and
 * sets m_bShowWindowCalled, which docking status, drop notifications and ordering out all depend
 * on. PaletteDialogDelegate forwards window callbacks to this controller, and process-mode changes
 * from the content view are raised again as ProcessModeChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AppKit;
using Foundation;
using CoreGraphics;
using LanveNor.Common;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.Control;
using LanveNor.Ui.AdustPalette;

namespace LanveNor.Ui.Forms
{
    [Register ("CtmPaletteDialogController")]
    public class CtmPaletteDialogController : NSWindowController, IPaletteDialogWindowDelegate
    {
		public enum DOCKING_TYPES : uint
		{
			NONE = 0,
			LEFT,
			RIGHT,
		}

        #region protected variable
        /// <summary>
        /// Panels are kept in AddPanel order, and getPaletteState and setPaletteState number their
        /// bits in this order, counting only panels of the target mode.
        /// </summary>
        protected List<CtmPalettePanelController> m_panels;
        protected CtmPaletteCtrlController m_paletteContentController;

        private bool m_bProcessModeChanging;
        /// <summary>
        /// Copy of the previous AdjustParams value, used to detect a change in the field-present
        /// masks that needs a new layout.
        /// </summary>
        private ClassAdjustmentParameters m_prevAdjustParams;

        protected bool m_bShowWindowCalled; // true -> ShowWindow called. false -> not called
        private EProcessMode m_eProcessMode;
        #endregion

        [Outlet]
        NSView paletteContent { get; set; }

        /// <summary>
        /// Dispose calls this, but it only does work if AwakeFromNib did not already swap out and
        /// clear the placeholder.
        /// </summary>
        void ReleaseDesignerOutlets ()
        {
            if (paletteContent != null) {
                paletteContent.Dispose ();
                paletteContent = null;
            }
        }

        /// <summary>
        /// Is true only while HandleProcessModeChanged is invoking ProcessModeChanged, so listeners
        /// can tell a mode switch from an ordinary parameter change.
        /// </summary>
        public bool ProcessModeChanging 
        {
            get { return m_bProcessModeChanging; }
            protected set { m_bProcessModeChanging = value; }
        }
        #region Constructors
        // Called when created from unmanaged code
        public CtmPaletteDialogController (IntPtr handle) : base (handle)
        {
            Initialize ();
        }
        // Called when created directly from a XIB file
        [Export ("initWithCoder:")]
        public CtmPaletteDialogController (NSCoder coder) : base (coder)
        {
            Initialize ();
        }
        // Call to load from the XIB/NIB file
        public CtmPaletteDialogController () : base ("CtmPaletteDialog")
        {
            Initialize ();
        }
        // Shared initialization code
        void Initialize ()
        {
            m_paletteContentController = new CtmPaletteCtrlController ();
            m_panels = new List<CtmPalettePanelController>();
            m_bShowWindowCalled = false;
            // Starting in color mode means an early UpdateProcessMode call with color mode does
            // nothing.
            m_eProcessMode = EProcessMode.E_PROCESS_MODE_COLOR;
            m_bProcessModeChanging = false;
        }
        #endregion

        //strongly typed window accessor
        public new CtmPaletteDialog Window {
            get { return (CtmPaletteDialog)base.Window; }
        }

        public List<CtmPalettePanelController> PanelControllers
        {
            get { return m_panels; }
        }

        /// <summary>
        /// The getter reports false until the window has been shown, whatever the content
        /// controller holds, but the setter passes the value on without that check.
        /// </summary>
        public bool IsDocking
        {
            get { return m_bShowWindowCalled && m_paletteContentController.IsDocking; }
            set { m_paletteContentController.IsDocking = value; }
        }

        public bool IsDockRight { get; set; }

        public bool CanProcessModeChange
        {
            get { return m_paletteContentController.EnableModeChange; }
            set { m_paletteContentController.EnableModeChange = value; }
        }
        public bool LoupeLockActive
        {
            set
            {
                foreach (CtmPalettePanelController ctrl in m_panels)
                {
                    ctrl.LoupeLockActive = value;
                }
            }
        }
        /// <summary>
        /// ScrollStop is toggled only after the window has been shown, and before that the setter
        /// just writes the window to the console.
        /// </summary>
        public virtual ClassDllCapabilityData CapabilityData
        {
            set
            {
                if(m_bShowWindowCalled)
                    m_paletteContentController.ScrollStop = true;
                else
                {
                    Console.WriteLine("CtmPaletteDialogController.Window = " + Window);
                }

                foreach(CtmPalettePanelController ctrl in m_panels)
                    ctrl.CapabilityData = value;
                if(m_bShowWindowCalled)
                    m_paletteContentController.ScrollStop = false;
                
            }
        }
        /// <summary>
        /// Every panel receives the value before any relayout. The layout is recalculated only when
        /// one of the four ulFieldPresents*Org masks differs from the previous value, and the first
        /// call only stores the baseline.
        /// </summary>
        public ClassAdjustmentParameters AdjustParams
        {
            set {
                m_paletteContentController.ScrollStop = true;
                foreach (CtmPalettePanelController ctrl in m_panels)
                    ctrl.AdjustParams = value;
                m_paletteContentController.ScrollStop = false;
                if (m_prevAdjustParams != null) {
                    if (m_prevAdjustParams.ulFieldPresents0Org != value.ulFieldPresents0Org ||
                            m_prevAdjustParams.ulFieldPresents1Org != value.ulFieldPresents1Org ||
                            m_prevAdjustParams.ulFieldPresents2Org != value.ulFieldPresents2Org ||
                            m_prevAdjustParams.ulFieldPresents3Org != value.ulFieldPresents3Org)
                    {
                        m_paletteContentController.RecalcLayout();
                    }
                }
                // The baseline for the next comparison is taken from value.clone() rather than the
                // reference that was passed in.
                m_prevAdjustParams = value.clone ();
            }
        }

        /// <summary>
        /// Only panels already added receive func, so panels added later through AddPanel do not.
        /// The handler is also attached to ProcessModeChanged, and calling
        /// MinusEqualAdjustParamChanged with the same delegate undoes both.
        /// </summary>
        public void PlusEqualAdjustParamChanged(AdjustParamChangedEventHandler func)
        {
            foreach (CtmPalettePanelController ctrl in m_panels)
            {
                ctrl.PlusEqualAdjustParamChanged(func);
            }
            ProcessModeChanged += func;
        }
        public void MinusEqualAdjustParamChanged(AdjustParamChangedEventHandler func)
        {
            foreach (CtmPalettePanelController ctrl in m_panels)
            {
                ctrl.MinusEqualAdjustParamChanged(func);
            }
            ProcessModeChanged -= func;
        }

        /// <summary>
        /// The content view takes over the placeholder's frame, after which the placeholder is
        /// removed and disposed. The mode-change hook added here is removed in Dispose.
        /// </summary>
        public override void AwakeFromNib ()
        {
            base.AwakeFromNib ();
            Window.Delegate = new PaletteDialogDelegate(this);
            if (paletteContent != null) {
                CGRect f = paletteContent.Frame;
                m_paletteContentController.View.Frame = f;
                Window.ContentView.AddSubview (m_paletteContentController.View);
                m_paletteContentController.ProcessModeChanged += HandleProcessModeChanged;
                paletteContent.RemoveFromSuperview ();
                paletteContent.Dispose ();
                paletteContent = null;
            }
            NSUtility.SetupResourceTxt (Window.ContentView.Subviews);
        }

        /// <summary>
        /// The content controller is unhooked and disposed first, then the panel list is emptied
        /// without disposing the panels, and then the delegate and window are released.
        /// </summary>
        protected override void Dispose (bool disposing)
        {
            if (m_paletteContentController != null) {
                m_paletteContentController.ProcessModeChanged -= HandleProcessModeChanged;
                m_paletteContentController.View.RemoveFromSuperview ();
                m_paletteContentController.Dispose ();
                m_paletteContentController = null;
            }
            if(m_panels != null)
            {
                m_panels.Clear();
                m_panels = null;
            }
            Window.Delegate.Dispose ();
            Window.Delegate = null;
            Window.Dispose ();
            ReleaseDesignerOutlets ();
            base.Dispose (disposing);
        }
        public void AddPanel(CtmPalettePanelController controller)
        {
            m_panels.Add (controller);
            m_paletteContentController.AddPanel (controller);
        }

        /// <summary>
        /// Builds a mask with one bit per targetMode panel in list order, set when that panel is
        /// expanded, and returns the count of those panels in panelNum. For example, three mono
        /// panels with the second collapsed give 0b101, which is 5, with panelNum 3. C# masks int
        /// shift counts to five bits, so a 33rd panel would use bit 0 again.
        /// </summary>
        public uint getPaletteState(EPaletteProcessMode targetMode, ref int panelNum)
        {
            uint state = 0;
            int index = 0;
            panelNum = 0;
            for (; index < m_panels.Count; index++)
            {
                CtmPalettePanelController pPanel = m_panels[index];
                if (pPanel.eProcessMode == targetMode)
                {
                    if (!pPanel.Collapsed)
                    {
                        state |= (uint)(1 << panelNum);
                    }
                    panelNum++;
                }
            }
            return state;
        }

        /// <summary>
        /// The first matching panel reads bit startDigit and each later one reads the next bit. A
        /// clear bit collapses its panel, while a set bit leaves the panel as it is and never
        /// expands it. For example, state 5 with startDigit 0 on three mono panels collapses only
        /// the second.
        /// </summary>
        public void setPaletteState(EPaletteProcessMode targetMode, uint state, int startDigit = 0)
        {
            int index = 0;
            int cnt;
            for(cnt = 0;cnt < m_panels.Count;cnt++)
            {
                CtmPalettePanelController pPanel = m_panels[cnt];
                if(pPanel.eProcessMode == targetMode)
                {
                    if((state & (uint)(1 << index+startDigit)) == 0)
                    {
                        pPanel.Collapsed = true;
                    }
                    index++;
                }
            }
        }

        /// <summary>
        /// Hook for subclasses that runs every time ShowWindowCalled is assigned.
        /// </summary>
        protected virtual void openPreference() { }
		public virtual void closePreference() { }

		public bool ShowWindowCalled
		{ 
			get { return m_bShowWindowCalled; }
			// Any assigned value, including false, runs openPreference and sets the flag to true,
			// and nothing in this class resets the flag.
			private set
			{
				openPreference ();
				m_bShowWindowCalled = true;
			}
		}

		/// <summary>
		/// Returns true when at least one panel is enabled and false for an empty list.
		/// </summary>
		public bool IsValidPanels()
		{
			bool res = false;
			foreach (CtmPalettePanelController ctrl in m_panels)
				if (ctrl.Enable)
				{
					res = true;
					break;
				}
			return res;
		}

		/// <summary>
		/// base.ShowWindow is not called, so the window is not ordered front here. With an enabled
		/// panel, each call only sets the flag and runs openPreference again.
		/// </summary>
		public override void ShowWindow (NSObject sender)
		{
            if(IsValidPanels())
    			ShowWindowCalled = true;
		}

        /// <summary>
        /// Only hides the window, leaving ShowWindowCalled unchanged.
        /// </summary>
        public void ShowWindowEx(NSObject sender)
        {
            Window.IsVisible = false;
        }
        /// <summary>
        /// The window is shown only when some panel is enabled. On the first show it also runs
        /// openPreference and forces a Display right after ordering front.
        /// </summary>
        public void Window_OrderFront (NSObject sender)
		{
			if( IsValidPanels() ) {
				bool oldCalled = m_bShowWindowCalled;
				if( !m_bShowWindowCalled ) {
					ShowWindowCalled = true;
				}
				Window.OrderFront (null);
				if (!oldCalled) {
					Window.Display ();
				}

			}
		}
		/// <summary>
		/// Does nothing if the window has never been shown.
		/// </summary>
		public void Window_OrderOut (NSObject sender)
		{
			if( m_bShowWindowCalled ) {
				Window.OrderOut (sender);
			}
		}

        /// <summary>
        /// If a handler throws, ProcessModeChanging remains true afterwards.
        /// </summary>
        void HandleProcessModeChanged (EAdjustmentParameters id, AdjustChangeParam param)
        {
            if (ProcessModeChanged != null) {
                ProcessModeChanging = true;
                ProcessModeChanged (id, param);
                ProcessModeChanging = false;
            }
        }

        /// <summary>
        /// A repeated call with the current mode skips both the update and the relayout.
        /// </summary>
        public void UpdateProcessMode(EProcessMode eMode)
        {
            if (eMode != m_eProcessMode) {
                m_eProcessMode = eMode;
                m_paletteContentController.UpdateProcessMode(eMode);
                m_paletteContentController.RecalcLayout();
            }
        }

        /// <summary>
        /// Counts panels that are both enabled and in mono mode, judged by EPaletteProcessMode.
        /// </summary>
        public int GetNumOfEnableMonoPanels()
        {
            int num = 0;
            for (int i = 0; i < m_panels.Count; ++i)
            {
                if (m_panels[i].Enable && m_panels[i].eProcessMode == EPaletteProcessMode.E_PROCESS_MODE_MONO)
                    num++;
            }
            return num;
        }

        #region IWindowDelegate
        /// <summary>
        /// Holding Option during the move suppresses the drop notification. Otherwise PaletteDrop
        /// receives the mouse location in screen coordinates, but only after the window has been
        /// shown.
        /// </summary>
        public void DidMoved(NSNotification notification)
        {
            NSEventModifierMask mask = NSApplication.SharedApplication.CurrentEvent.ModifierFlags;
            if ((mask & NSEventModifierMask.AlternateKeyMask) == NSEventModifierMask.AlternateKeyMask)
                return;
            if (PaletteDrop != null)
            {
                if (m_bShowWindowCalled)
                    PaletteDrop(this, new PaletteDropEventArgs(NSEvent.CurrentMouseLocation));
            }
        }

        /// <summary>
        /// When CloseBoxClicked has a subscriber, the window stays open and the handler decides
        /// what happens, while with no subscriber it closes normally.
        /// </summary>
        public bool WindowShouldClose(NSObject sender)
        {
            if (CloseBoxClicked != null) 
            {
                CloseBoxClicked(sender, null);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Fixes the width to the current frame, so only the height can change.
        /// </summary>
        public CGSize WillResize(NSWindow sender, CGSize toFrameSize) 
        {
            toFrameSize.Width = sender.Frame.Size.Width;
            return toFrameSize;
        }

        /// <summary>
        /// Gives keyboard focus to the content controller's focus view within this palette's own
        /// window, while ResetActiveDocing does the same in the given ReviewWindow.
        /// </summary>
        public void ResetActiveNonDocing()
        {
            CtmFocusView view = m_paletteContentController.getFocusView();
            Window.MakeFirstResponder(view);
        }

        public void ResetActiveDocing(ReviewWindow revWindow)
        {
            CtmFocusView view = m_paletteContentController.getFocusView();
            revWindow.MakeFirstResponder(view);
        }

        /// <summary>
        /// Lets ReviewWindowController update palette order whenever this palette becomes key.
        /// </summary>
        public void DidBecomeKey(NSNotification notification)
        {
            ReviewWindowController.UpdatePalettesOrder(this);
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Also carries the handlers added through PlusEqualAdjustParamChanged.
        /// </summary>
        internal event AdjustParamChangedEventHandler ProcessModeChanged;
        internal event EventHandler CloseBoxClicked;
        internal event PaletteDropEventHandler PaletteDrop;
        #endregion
    }

    /// <summary>
    /// Forwards four AppKit window delegate callbacks to an IPaletteDialogWindowDelegate. It is
    /// created in the controller's AwakeFromNib and disposed in the controller's Dispose.
    /// </summary>
    class PaletteDialogDelegate : NSWindowDelegate
    {
        internal IPaletteDialogWindowDelegate m_delegate;
        public PaletteDialogDelegate(IPaletteDialogWindowDelegate target)
        {
            m_delegate = target;
        }
        public override void DidMove(NSNotification notification)
        {
            m_delegate.DidMoved(notification);
        }
        public override bool WindowShouldClose(NSObject sender)
        {
            return m_delegate.WindowShouldClose(sender);
        }
        public override CoreGraphics.CGSize WillResize(NSWindow sender, CoreGraphics.CGSize toFrameSize)
        {
            return m_delegate.WillResize(sender, toFrameSize);
        }
        public override void DidBecomeKey(NSNotification notification)
        {
            m_delegate.DidBecomeKey(notification);
        }
        protected override void Dispose(bool disposing)
        {
            // Clears the back-reference so the delegate no longer holds the controller.
            m_delegate = null;
            base.Dispose(disposing);
        }
    }
}
