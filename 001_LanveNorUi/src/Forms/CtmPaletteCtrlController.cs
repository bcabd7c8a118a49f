/*
 * Hosts a vertical stack of palette panels inside a scroll view and switches between color and
 * mono processing modes. Panels come in through AddPanel. Each panel's open/close event calls
 * RecalcLayout, which resizes the container to fit the visible panels, raises LayoutChanged when
 * the height changes, and sets each panel's frame. Panels tied to the other mode get a zero-height
 * frame. The color and mono tab buttons only raise ProcessModeChanged. The stored mode changes
 * only through UpdateProcessMode, and the layout and tab states follow only on the next
 * RecalcLayout. The EnableModeChange and IsDocking setters show or hide the tab strip and section
 * bar and grow or shrink the scroll view by the same height.
 */
using System;
using System.Collections.Generic;

using Foundation;
using AppKit;
using CoreGraphics;
using LanveNor.Ui.Control;
using LanveNor.Common;
using LanveNor.Ui.View;
using LanveNor.Manager.Process;
using LanveNor.Manager;

using LanveNor.Ui.AdustPalette;

namespace LanveNor.Ui.Forms
{
	/// <summary>
	/// Palette controller class.
	/// </summary>
	[Register("CtmPaletteCtrlController")]
	public class CtmPaletteCtrlController : NSViewController
	{
		#region Fields
		/// <summary>
		/// Panels in the order they were added; this order is the top-to-bottom stacking order in
		/// RecalcLayout.
		/// </summary>
		List<CtmPalettePanelController> m_panels;
		/// <summary>
		/// Current mode, color at start; it decides which mode-specific panels take space and which
		/// tab is disabled.
		/// </summary>
		EProcessMode m_eProcessMode;
		#endregion

		#region Constructors
		public CtmPaletteCtrlController (IntPtr handle) : base (handle)
		{
			Initialize ();
		}

		[Export ("initWithCoder:")]
		public CtmPaletteCtrlController (NSCoder coder) : base (coder)
		{
			Initialize ();
		}

		public CtmPaletteCtrlController() : base("CtmPaletteCtrl", NSBundle.MainBundle)
		{
			Initialize ();
		}
		/// <summary>
		/// Every constructor runs this, so the panel list exists before AddPanel or Dispose walks
		/// it.
		/// </summary>
		void Initialize ()
		{
			m_panels = new List<CtmPalettePanelController>();
			m_eProcessMode = EProcessMode.E_PROCESS_MODE_COLOR;
		}
		#endregion

		#region Properties
		public new CtmPaletteCtrl View {
			get {return (CtmPaletteCtrl) base.View;}
		}

		/// <summary>
		/// The setter only swaps the list; it neither subscribes to OpenCloseChanged nor adds the
		/// panels' views to the container.
		/// </summary>
		public List<CtmPalettePanelController> PanelControllers
		{
			get { return m_panels; }
			set { m_panels = value;}
		}

		/// <summary>
		/// Needs the panelsView outlet loaded. No layout is done here, so the new panel's frame
		/// stays as loaded until RecalcLayout runs.
		/// </summary>
		public void AddPanel(CtmPalettePanelController panel)
		{
			m_panels.Add(panel);
			panel.OpenCloseChanged += new EventHandler(HandleOpenCloseChanged);
			panelsView.AddSubview(panel.View);
		}

		/// <summary>
		/// Works only after AwakeFromNib has installed a CtmPaletteCtrlClipView; before that the
		/// "as" cast yields null and the assignment throws.
		/// </summary>
		public bool ScrollStop
		{
			set
			{	(panelsView.EnclosingScrollView.ContentView as CtmPaletteCtrlClipView).ScrollStop = value;}
		}

		public override void AwakeFromNib ()
		{
			base.AwakeFromNib ();

			// The controller view is needed to be easy to move.
			var scrollView = panelsView.EnclosingScrollView;
			panelsView.RemoveFromSuperview();
			var clipView = new CtmPaletteCtrlClipView();
			scrollView.ContentView = clipView;
			clipView.AddSubview(panelsView);
			scrollView.DocumentView = panelsView;

			btnColor.Activated += new EventHandler (HandleProcessModeChange);
			btnMono.Activated += new EventHandler (HandleProcessModeChange);

			// The cast assumes the application delegate is an AppDelegate; otherwise the next
			// calls throw.
			var appDelegate = NSApplication.SharedApplication.Delegate as AppDelegate;
			appDelegate.SetupButtonImage(btnColor, "Palette_tab_noactive.png", "Palette_tab_rollover.png", "Palette_tab_click.png","Palette_tab_stay.png");
			appDelegate.SetupButtonImage(btnMono, "Palette_tab_noactive.png", "Palette_tab_rollover.png", "Palette_tab_click.png","Palette_tab_stay.png");
			

			NSUtility.SetupResourceTxt(View.Subviews);
		}

		/// <summary>
		/// Unsubscribing with a new delegate instance works because delegates with the same target
		/// and method compare equal. Panels are disposed before this view and its outlets.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			btnColor.Activated -= new EventHandler (HandleProcessModeChange);
			btnMono.Activated -= new EventHandler (HandleProcessModeChange);

			foreach(var panel in m_panels)
			{
				panel.OpenCloseChanged -= new EventHandler(HandleOpenCloseChanged);
				panel.View.RemoveFromSuperview();
				panel.Dispose();
			}
			
			View.Dispose();
			ReleaseDesignerOutlets();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Gets the heights sum of panels.
		/// </summary>
		public float GetHeightsPanelsDisplay(bool bOnlyCurrentMode = false)
		{
			// Panels marked Both count unless bOnlyCurrentMode is set, and panels of the other
			// mode never count. Example: Both 20, Color 100, Mono 80 in color mode gives 120, or
			// 100 with bOnlyCurrentMode.
			EPaletteProcessMode eCurrentMode = 
				(m_eProcessMode == EProcessMode.E_PROCESS_MODE_COLOR) ? EPaletteProcessMode.E_PROCESS_MODE_COLOR
				 :EPaletteProcessMode.E_PROCESS_MODE_MONO;
			float numHeight = 0.0f;
			for (int i = 0; i < m_panels.Count; i++) 
			{
				if(m_panels[i].eProcessMode == EPaletteProcessMode.E_PROCESS_MODE_Both)
				{
					if(bOnlyCurrentMode)
						continue;
				}
				else if(m_panels[i].eProcessMode != eCurrentMode) {
					continue;
				}
				numHeight += m_panels[i].Height;
			}
			return numHeight;
		}

		/// <summary>
		/// Sets bounds and locates each control.
		/// </summary>
		public void RecalcLayout()
		{
			var size = panelsView.Frame;
			EPaletteProcessMode eCurrentMode = 
				(m_eProcessMode == EProcessMode.E_PROCESS_MODE_COLOR) ? EPaletteProcessMode.E_PROCESS_MODE_COLOR 
					: EPaletteProcessMode.E_PROCESS_MODE_MONO;
			
			// Disabled panels report a height of 0, so they add nothing here.
			float height = GetHeightsPanelsDisplay(false);
			// LayoutChanged fires only when the container height actually changes, so reopening to
			// the same total height raises no event.
			if (size.Height - height != 0) {
				size.Height = height;
				panelsView.Frame = size;
				
				if (LayoutChanged != null)
				{
					LayoutChanged(this, new LayoutChangedEventArgs((float)size.Height));
				}
			}
			
			// Each palette panel position.
			var positon = size;
			positon.Y = 0;
			for (int i = 0; i < m_panels.Count; i++) 
			{
				if((m_panels[i].eProcessMode != EPaletteProcessMode.E_PROCESS_MODE_Both) && (m_panels[i].eProcessMode != eCurrentMode))
				{
					positon.Height = 0;
					m_panels[i].View.Frame = positon;
					continue;
				}
				positon.Height = m_panels[i].Height;
				
				m_panels[i].View.Frame = positon;
				positon.Y += positon.Height;
			}

			// Tab enabled states are refreshed on every layout pass, so a mode set through
			// UpdateProcessMode shows up here.
			updateButtons();
		}

		/// <summary>
		/// Linear search that returns the first panel of the given type, or -1 when no panel
		/// matches.
		/// </summary>
		private int ContentIndex(PALETTE_PANEL_TYPE type)
		{
			for(int i = 0; i < m_panels.Count; i++)
			{
				if(m_panels[i].Type == type)
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// PALETTE1 maps to 0, or to -1 with no panels. PALETTE2 maps to the index of the GUIDE
		/// panel, which may be -1. GUIDE maps to -1, and any other type falls through to 0.
		/// </summary>
		private int GetGroupIndex(PALETTE_PANEL_TYPE type)
		{
			int ret = 0;

			switch (type) {
			case PALETTE_PANEL_TYPE.PALETTE1:
				ret = m_panels.Count > 0 ? 0 : -1;
				break;
			case PALETTE_PANEL_TYPE.PALETTE2:
				ret = ContentIndex(PALETTE_PANEL_TYPE.GUIDE);
				break;
			case PALETTE_PANEL_TYPE.GUIDE:
				ret = -1;
				break;
			default:
				break;
			}

			return ret;
		}

		#endregion

		#region OUTLET
		[Outlet]
		CtmButton btnColor { get; set; }

		[Outlet]
		CtmButton btnMono { get; set; }

		[Outlet]
		CtmFocusView dummyFocusView { get; set; }

		[Outlet]
		NSImageView imgBtnBk { get; set; }

		[Outlet]
		CtmPaletteBaseView panelsView { get; set; }

		[Outlet]
		CtmSectionBar sectionBar { get; set; }

		/// <summary>
		/// Each outlet is disposed and nulled, so a second call finds nulls and does nothing.
		/// </summary>
		void ReleaseDesignerOutlets()
		{
			if (btnColor != null) {
				btnColor.Dispose ();
				btnColor = null;
			}

			if (btnMono != null) {
				btnMono.Dispose ();
				btnMono = null;
			}

			if (imgBtnBk != null) {
				imgBtnBk.Dispose ();
				imgBtnBk = null;
			}

			if (panelsView != null) {
				panelsView.Dispose ();
				panelsView = null;
			}

			if (sectionBar != null) {
				sectionBar.Dispose ();
				sectionBar = null;
			}

			if (dummyFocusView != null) {
				dummyFocusView.Dispose ();
				dummyFocusView = null;
			}
		}

		#endregion
		#region EVENT
		//**************************************
		// イベント
		//**************************************
		internal event AdjustParamChangedEventHandler ProcessModeChanged;

		/// <summary>
		/// Any panel's open or close changes its Height, so the whole stack is laid out again.
		/// </summary>
		void HandleOpenCloseChanged(object sender, EventArgs e)
		{
			RecalcLayout();
		}

		/// <summary>
		/// The clicked tab maps to its mode value, and m_notifyId is passed as the sender.
		/// m_eProcessMode is not changed here.
		/// </summary>
		void HandleProcessModeChange(object sender, EventArgs e)
		{
			CtmButton button = (sender as CtmButton);
			button.ResetButton();
			if(ProcessModeChanged != null)
			{
				var param = new AdjustChangeParam();
				param.usValue = (button == btnColor) ? (ushort)EProcessMode.E_PROCESS_MODE_COLOR : (ushort)EProcessMode.E_PROCESS_MODE_MONO;
				ProcessModeChanged(m_notifyId, param);
			}
		}

		#endregion

		/// <summary>
		/// The tab for the current mode is disabled so it cannot be chosen again; the other tab
		/// stays clickable.
		/// </summary>
		private void updateButtons()
		{
			switch(m_eProcessMode)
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
		/// Only stores the mode; RecalcLayout must run afterwards for the panel frames and tab
		/// states to follow it.
		/// </summary>
		public void UpdateProcessMode(EProcessMode eMode)
		{
			if(eMode != m_eProcessMode)
			{
				m_eProcessMode = eMode;
			}
		}

		/// <summary>
		/// Sent as the sender of ProcessModeChanged to identify which adjustment parameter changed.
		/// </summary>
		private LanveNor.Common.EAdjustmentParameters m_notifyId = EAdjustmentParameters.E_PROCESS_MODE;

		/// <summary>
		/// Counts enabled panels that are mono-only; panels marked Both are not included.
		/// </summary>
		private int GetNumOfEnableMonoPanels()
		{
			int numRet = 0;
			for (int i = 0; i < m_panels.Count; i++)
			{
				if(m_panels[i].Enable && (m_panels[i].eProcessMode == EPaletteProcessMode.E_PROCESS_MODE_MONO))
				{
					numRet++;
				}
			}
			return numRet;
		}

		#region PROPERTY
		public bool EnableModeChange
		{
			get { return !btnColor.Hidden;}
			set
			{
				// btnColor.Hidden equal to value means the requested state differs from the
				// current one; otherwise nothing changes.
				if(btnColor.Hidden == value)
				{
					btnColor.Hidden = !value;
					btnMono.Hidden = !value;
					imgBtnBk.Hidden = !value;

					var scr = panelsView.EnclosingScrollView;
					var r = scr.Frame;
					// The scroll view takes over the tab background's height when the tabs hide.
					// Example: a 400 high view with a 24 high background becomes 424, and 400
					// again when the tabs are shown.
					if(btnColor.Hidden)
					{
						r.Height += imgBtnBk.Frame.Height;
						scr.Frame = r;
					}
					else
					{
						r.Height -= imgBtnBk.Frame.Height;
						scr.Frame = r;
					}
				}
			}
		}

		public bool IsDocking
		{
			get 
			{
				return !sectionBar.Hidden;
			}
			set 
			{
				// The visibility check works as in EnableModeChange, so repeated sets of the same
				// value do not shift the frames again.
				if(sectionBar.Hidden == value)
				{
					sectionBar.Hidden = !value;

					CGPoint p;
					var scr = panelsView.EnclosingScrollView;
					var r = scr.Frame;
					// When the bar hides, the tabs and their background move by the bar's height
					// in Y and the scroll view grows by the same amount. Showing the bar reverses
					// both steps.
					if(sectionBar.Hidden)
					{
						p = btnColor.Frame.Location;
						p.Y += sectionBar.Frame.Height;
						btnColor.SetFrameOrigin(p);

						p = btnMono.Frame.Location;
						p.Y += sectionBar.Frame.Height;
						btnMono.SetFrameOrigin(p);

						p = imgBtnBk.Frame.Location;
						p.Y += sectionBar.Frame.Height;
						imgBtnBk.SetFrameOrigin(p);

						r.Height += sectionBar.Frame.Height;
						scr.Frame = r;
					}
					else
					{
						p = btnColor.Frame.Location;
						p.Y -= sectionBar.Frame.Height;
						btnColor.SetFrameOrigin(p);

						p = btnMono.Frame.Location;
						p.Y -= sectionBar.Frame.Height;
						btnMono.SetFrameOrigin(p);

						p = imgBtnBk.Frame.Location;
						p.Y -= sectionBar.Frame.Height;
						imgBtnBk.SetFrameOrigin(p);

						r.Height -= sectionBar.Frame.Height;
						scr.Frame = r;
					}
				}
			}
		}
		#endregion

		/// <summary>
		/// Returns the designer's placeholder focus view, which is null after Dispose.
		/// </summary>
		public CtmFocusView getFocusView()
		{
			return dummyFocusView;
		}

		#region EVENT
		/// <summary>
		/// Raised by RecalcLayout with the new container height whenever that height changes.
		/// </summary>
		internal event LayoutChangedEventHandler LayoutChanged;
		#endregion
	}
}

/* end of file */
