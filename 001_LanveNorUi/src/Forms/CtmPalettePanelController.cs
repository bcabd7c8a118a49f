/*
 * Controls one collapsible palette panel: a title row with an open/close button or a batch-select
 * check box, plus an optional content view. AddContent grows the panel frame by the content's
 * height and records it. Height then reports the title height alone when the panel is collapsed,
 * and title plus content when it is open. Clicks on the open/close button go out through
 * OpenCloseChanged; the palette controller listens to it and relays out its stack. eProcessMode
 * decides which mode's stack shows the panel. The remaining virtual members are empty or logging
 * hooks.
 */
using System;

using Foundation;
using AppKit;
using CoreGraphics;
using LanveNor.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.View;
using LanveNor.Ui.Utilities;
using LanveNor.Manager;
using LanveNor.Manager.Process;
using LanveNor.Ui.AdustPalette;


namespace LanveNor.Ui.Forms
{
	/// <summary>
	/// Controller class for a palette panel.
	/// </summary>
	[Register("CtmPalettePanelController")]
	public class CtmPalettePanelController : NSViewController
	{
		#region Fields
		/// <summary>
		/// Zero until AddContent runs, so a panel without content reports only its title height.
		/// </summary>
		float m_contentHight;
		/// <summary>
		/// NONE by default; any other type hides the open/close button.
		/// </summary>
		PALETTE_PANEL_TYPE m_type;
		#endregion

		#region Constructors
		public CtmPalettePanelController (IntPtr handle) : base (handle)
		{
			Initialize ();
		}

		[Export ("initWithCoder:")]
		public CtmPalettePanelController (NSCoder coder) : base (coder)
		{
			Initialize ();
		}

		public CtmPalettePanelController() : base("CtmPalettePanel", NSBundle.MainBundle)
		{
			Initialize ();
		}

		void Initialize ()
		{
			m_contentHight = 0.0f;
			m_type = PALETTE_PANEL_TYPE.NONE;
			// Both by default, so a panel shows in either processing mode unless a subclass
			// changes it.
			eProcessMode = EPaletteProcessMode.E_PROCESS_MODE_Both;
			m_bBatchDisplay = false;
		}
		#endregion

		#region Properties
		public new CtmPalettePanel View {
			get {return (CtmPalettePanel) base.View;}
		}

		public override void AwakeFromNib ()
		{
			base.AwakeFromNib ();

			var appDelegate = NSApplication.SharedApplication.Delegate as AppDelegate;
			
			appDelegate.SetupButtonImage(btnOpenClose, "PalBar_Open_stay.png", "PalBar_Open_rollover.png", "PalBar_Open_click.png","");
			// The On-state images show a collapsed panel, since Collapsed treats On as collapsed.
			appDelegate.SetupButtonImageOn(btnOpenClose, "PalBar_Close_stay.png", "PalBar_Close_rollover.png", "PalBar_Close_click.png");

			// Applies a BatchDisplay value that may have been stored before the nib outlets
			// existed.
			btnOpenClose.Hidden = m_bBatchDisplay;
			chkSelect.Hidden = !m_bBatchDisplay;

			btnOpenClose.Activated += new EventHandler (HandleOpenCloseActivated);
		}

		protected override void Dispose(bool disposing)
		{
			// ReleaseDesignerOutlets nulls btnOpenClose, so this check keeps a repeat Dispose from
			// touching the view again.
			if (btnOpenClose != null) {
				btnOpenClose.Activated -= new EventHandler (HandleOpenCloseActivated);
				View.Dispose();
			}
			ReleaseDesignerOutlets();
			base.Dispose(disposing);
		}

		void HandleOpenCloseActivated(object sender, EventArgs e)
		{
			// Forwards the clicked button as the sender, with null event arguments.
			if(OpenCloseChanged != null)
				OpenCloseChanged(sender, null);
		}

		/// <summary>
		/// Hides the select check box, the open/close button and the title image, and moves the title label to the check box position.
		/// </summary>
		protected void HideButtons()
		{
			chkSelect.Hidden = true;
			btnOpenClose.Hidden = true;
			titleImage.Hidden = true;

			// The title label moves to the check box's origin so the label takes the place of the
			// hidden controls.
			lblTitle.SetFrameOrigin(chkSelect.Frame.Location);
		}

		protected bool m_isEnable = true;
		/// <summary>
		/// Gets a control enable state.
		/// </summary>
		public bool Enable
		{
			get
			{
				return m_isEnable;
			}
		}

		public override string Title {
			set {
				// When a text entry is found, its text, color and any font are applied to the
				// label; otherwise the raw value is shown.
				LanveNor.Manager.PreferenceManager.StringTxtData sTxt = Utility.GetStringTxt4Control(value);
				if(sTxt != null)
				{
					lblTitle.StringValue = base.Title = sTxt.Text;
					if(sTxt.StringFont != null)
					{
						lblTitle.Font = sTxt.StringFont;
					}
					lblTitle.TextColor = sTxt.StringColor;
				}
				else
				{
					// leave it as is
					lblTitle.StringValue = base.Title = value;
				}
			}
		}

		/// <summary>
		/// Gets total height of this control.
		/// </summary>
		public float Height
		{
			// Example with a 22 high title and 150 of content: 172 when open, 22 when collapsed, 0
			// when disabled.
			get
			{
				if (!Enable)
				{
					return 0f;
				}
				// Sum of title height and content height.
				var height = (float)titleImage.Frame.Height;

				if((btnOpenClose != null) && (btnOpenClose.State != NSCellStateValue.On))
				    height += m_contentHight;				
				return height;
			}
		}

		/// <summary>
		/// Gets or sets a control type.
		/// </summary>
		public PALETTE_PANEL_TYPE Type
		{
			get {return m_type;}
			set 
			{
				m_type = value;
				if(m_type != PALETTE_PANEL_TYPE.NONE)
				{
					btnOpenClose.Hidden = true;
				}
			}
		}

		protected bool m_bBatchDisplay;
		/// <summary>
		/// The null checks allow this to be set before the nib loads; the value is stored and
		/// applied in AwakeFromNib.
		/// </summary>
		public virtual bool BatchDisplay
		{
			set 
			{
				m_bBatchDisplay = value;
				if (btnOpenClose != null) {
					btnOpenClose.Hidden = m_bBatchDisplay;
					titleImage.Hidden = m_bBatchDisplay;
				}
				if (chkSelect != null) {
					chkSelect.Hidden = !m_bBatchDisplay;
				}
			}
		}

		/// <summary>
		/// Sets LoupeLock Active status
		/// </summary>
		public virtual bool LoupeLockActive
		{
			set {}
		}
		/// <summary>
		/// Gets batch selection state.
		/// </summary>
		public bool Checked
		{
			get {return chkSelect.State == NSCellStateValue.On;}
		}
		/// <summary>
		/// Gets or sets a collapsed state.
		/// </summary>
		public bool Collapsed
		{
			// The On state means collapsed, which is why Height drops the content height when the
			// button is On.
			get {return btnOpenClose.State == NSCellStateValue.On;}
			set {btnOpenClose.State = value ? NSCellStateValue.On : NSCellStateValue.Off;}
		}

		/// <summary>
		/// Sets a model parameters.
		/// </summary>
		public virtual ImageProcessingManager.ClassDllCapabilityData CapabilityData
		{
			set {}
		}

		/// <summary>
		/// Sets a content of this control to a model.
		/// </summary>
		public virtual ImageProcessingManager.ClassAdjustmentParameters AdjustParams
		{
			set {}
		}

		public virtual void UpdatedPickerMode(E_SELF_ADJ newMode)
		{
			
		}

		/// <summary>
		/// By default the new parameters go through the AdjustParams setter, which the base class
		/// leaves empty.
		/// </summary>
		public virtual void UpdatedPickerValue(E_SELF_ADJ currentMode, ImageProcessingManager.ClassAdjustmentParameters param)
		{
			AdjustParams = param;
		}

		public virtual void PlusEqualAdjustParamChanged(AdjustParamChangedEventHandler func)
		{
			// The base version only writes a trace line and does not subscribe func.
			Console.WriteLine("CtmPalettePanelController.PlusEqualAdjustParamChanged in");
		}

		public virtual void MinusEqualAdjustParamChanged(AdjustParamChangedEventHandler func)
		{
			Console.WriteLine("CtmPalettePanelController.MinusEqualAdjustParamChanged in");
		}

		/// <summary>
		/// Add content view to this control.
		/// </summary>
		/// <param name='content'>
		/// The panel of attached controls.
		/// </param>
		protected virtual void AddContent(NSView content)
		{
			// Example: a 22 high frame with 150 of content becomes 172. m_contentHight keeps only
			// the latest content's height.
			var frame = View.Frame;
			m_contentHight = (float)content.Frame.Size.Height;
			frame.Height += m_contentHight;
			View.Frame = frame;
			View.AddSubview(content);
		}

		#endregion

		#region OUTLET
		[Outlet]
		NSImageView boxTitle { get; set; }

		[Outlet]
		LanveNor.Ui.Control.CtmButton btnOpenClose { get; set; }

		[Outlet]
		NSButton chkSelect { get; set; }

		[Outlet]
		NSTextField lblTitle { get; set; }

		[Outlet]
		NSImageView titleImage { get; set; }

		/// <summary>
		/// Each outlet is disposed and nulled, so a repeat call does nothing.
		/// </summary>
		void ReleaseDesignerOutlets()
		{
			if (boxTitle != null) {
				boxTitle.Dispose ();
				boxTitle = null;
			}

			if (btnOpenClose != null) {
				btnOpenClose.Dispose ();
				btnOpenClose = null;
			}

			if (chkSelect != null) {
				chkSelect.Dispose ();
				chkSelect = null;
			}

			if (lblTitle != null) {
				lblTitle.Dispose ();
				lblTitle = null;
			}

			if (titleImage != null) {
				titleImage.Dispose ();
				titleImage = null;
			}
		}
		#endregion
		#region EVENT
		internal event EventHandler OpenCloseChanged;

		/// <summary>
		/// The setter is protected, so only this class and its subclasses can choose the mode. The
		/// palette controller reads it to filter and place panels.
		/// </summary>
		public EPaletteProcessMode eProcessMode 
		{
			get;
			protected set;
		}
		#endregion
	}
}

/* end of file */
