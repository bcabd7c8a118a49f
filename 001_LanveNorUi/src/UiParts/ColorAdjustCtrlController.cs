/*
 * Drives a macOS color-adjustment panel. A two-dimensional color rectangle holds red, green and
 * blue gains as fractions; labels show the rectangle's positions and a CMY filter string; a reset
 * button and a gray-balance dropper button sit beside it. CapabilityData stores each channel's
 * maximum, and both directions of conversion use it: AdjustParams divides incoming ushort values
 * by it to get gains for the rectangle, and notifyAdjustParam multiplies the rectangle's gains by
 * it when a drag ends. The maxima start at zero in Initialize, so CapabilityData needs to run
 * before any values are converted. The m_bInitialized flag keeps AdjustParamChanged silent from
 * AwakeFromNib until AdjustParams finishes, and again while AdjustParams runs.
 */
namespace LanveNor.Ui.UiParts
{
	using System;
	using System.Linq;
	using System.Text;
	using AppKit;
	using Common = LanveNor.Common;
	using Foundation;
	using LanveNor.Ui.AdustPalette;
	using LanveNor.Ui.Common;
	using LanveNor.Ui.Control;
	using LanveNor.Ui.Forms;

	[Register("ColorAdjustCtrlController")]
	public class ColorAdjustCtrlController : NSViewController
	{
		#region Variables
		/// <summary>
		/// Default label text. m_InitialValue2 is also what getFilterString returns when every CMY
		/// component is zero.
		/// </summary>
		private string m_InitialValue = "0.0";
		private string m_InitialValue2 = "0.00";
		/// <summary>
		/// Checked by notifyAdjustParam. It is false from AwakeFromNib onward, is cleared again at
		/// the start of each AdjustParams, and becomes true only when AdjustParams finishes without
		/// an exception.
		/// </summary>
		private bool m_bInitialized;
		private Common.EAdjustmentParameters m_id;
		/// <summary>
		/// Scale between a channel's ushort value and its gain. For example, with a maximum of
		/// 4096, a gain of 0.5 maps to 2048.
		/// </summary>
		private ushort m_usColorAdjustRedMax;
		private ushort m_usColorAdjustGreenMax;
		private ushort m_usColorAdjustBlueMax;
		/// <summary>
		/// Set from the capability data. Together with m_bLoupeLockActive it decides whether the
		/// dropper is enabled.
		/// </summary>
		private bool m_bPickerValid;
		private bool m_bLoupeLockActive;
		#endregion
		#region Outlets
		[Outlet]
		private CtmButton btnDropper
		{
			get; set;
		}

		[Outlet]
		private CtmButton btnReset
		{
			get; set;
		}

		[Outlet]
		private CtmColorPointImage colPointImage
		{
			get; set;
		}

		[Outlet]
		private CtmColorAdjustRect ctmColorRect
		{
			get; set;
		}

		[Outlet]
		private NSTextField lblA
		{
			get; set;
		}

		[Outlet]
		private NSTextField lblB
		{
			get; set;
		}

		[Outlet]
		private NSTextField lblCMY
		{
			get; set;
		}

		[Outlet]
		private NSTextField lblG
		{
			get; set;
		}

		[Outlet]
		private NSTextField lblM
		{
			get; set;
		}
		/// <summary>
		/// Disposes each outlet that is still set and then clears it, so a later call skips it.
		/// </summary>
		private void ReleaseDesignerOutlets()
		{
			if (this.btnDropper != null)
			{
				this.btnDropper.Dispose();
				this.btnDropper = null;
			}
			if (this.btnReset != null)
			{
				this.btnReset.Dispose();
				this.btnReset = null;
			}
			if (this.ctmColorRect != null)
			{
				this.ctmColorRect.Dispose();
				this.ctmColorRect = null;
			}
			if (this.lblA != null)
			{
				this.lblA.Dispose();
				this.lblA = null;
			}
			if (this.lblB != null)
			{
				this.lblB.Dispose();
				this.lblB = null;
			}
			if (this.lblCMY != null)
			{
				this.lblCMY.Dispose();
				this.lblCMY = null;
			}
			if (this.lblG != null)
			{
				this.lblG.Dispose();
				this.lblG = null;
			}
			if (this.lblM != null)
			{
				this.lblM.Dispose();
				this.lblM = null;
			}
			if (this.colPointImage != null)
			{
				this.colPointImage.Dispose();
				this.colPointImage = null;
			}
		}
		#endregion

		internal event AdjustParamChangedEventHandler AdjustParamChanged;

		#region Constructors

		// Called when created from unmanaged code
		public ColorAdjustCtrlController(IntPtr handle) : base(handle)
		{
			Initialize();
		}
		// Called when created directly from a XIB file
		[Export("initWithCoder:")]
		public ColorAdjustCtrlController(NSCoder coder) : base(coder)
		{
			Initialize();
		}
		// Call to load from the XIB/NIB file
		public ColorAdjustCtrlController() : base("ColorAdjustCtrl", NSBundle.MainBundle)
		{
			Initialize();
		}

		//shared initialization code
		void Initialize()
		{
			m_usColorAdjustRedMax = 0;
			m_usColorAdjustGreenMax = 0;
			m_usColorAdjustBlueMax = 0;
		}

		#endregion

		//strongly typed view accessor
		public new ColorAdjustCtrl View
		{
			get
			{
				return (ColorAdjustCtrl)base.View;
			}
		}

		public Common.EAdjustmentParameters Id
		{
			get
			{
				return m_id;
			}
			private set
			{
				m_id = value;
			}
		}

		public override void AwakeFromNib()
		{
			base.AwakeFromNib();

			AppDelegate ad = NSApplication.SharedApplication.Delegate as AppDelegate;
			ad.SetupButtonImage(btnDropper, "GrayBal_Off_Stay.png",
				"GrayBal_Off_rollover.png",
				"GrayBal_On_Stay.png",
				"GrayBal_Off_Unactive.png");
			ad.SetupButtonImageOn(btnDropper,
				"GrayBal_On_Stay.png",
				"GrayBal_On_rollover.png",
				"GrayBal_Off_Stay.png");
			ad.SetupButtonImage(btnReset, "Universal_Btn_stay108.png",
				"Universal_Btn_rollover108.png", "Universal_Btn_click108.png",
				"");

			//setup button
			ctmColorRect.HandleColorValueChange += HandleColorChanged;
			btnReset.Activated += HandleButtonReset;
			btnDropper.Activated += HandleButtonPicker;

			NSUtility.SetupResourceTxt(View.Subviews);
			resetValue();
			ctmColorRect.PointImageVeiw = colPointImage;
			// Puts the point marker at the rectangle's center: the frame origin plus half the
			// frame size on each axis.
			ctmColorRect.PointImageVeiw.SetPointImageLocation(ctmColorRect.Frame.Location.X + (ctmColorRect.Frame.Size.Width / 2), ctmColorRect.Frame.Location.Y + (ctmColorRect.Frame.Size.Height / 2));
			ctmColorRect.HandleMouseDownRect += View.HandleActiveColorAdjust;
			// Key events from the view move the rectangle's point.
			View.KeyPointChanged += new ColorAdjustCtrl.KeyPointChangeHandler(ctmColorRect.EventKeyDownPointChange);

			// Notifications stay off until AdjustParams has applied the first parameters.
			m_bInitialized = false;
		}

		/// <summary>
		/// Detaches the handlers AwakeFromNib attached, then disposes the view and the point image
		/// before releasing the outlets and calling the base.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			//unsubscribe event
			ctmColorRect.HandleColorValueChange -= HandleColorChanged;
			btnReset.Activated -= HandleButtonReset;
			btnDropper.Activated -= HandleButtonPicker;
			View.KeyPointChanged -= new ColorAdjustCtrl.KeyPointChangeHandler(ctmColorRect.EventKeyDownPointChange);
			ctmColorRect.HandleMouseDownRect -= View.HandleActiveColorAdjust;
			View.Dispose();

			if (colPointImage != null && colPointImage.Image != null)
			{
				colPointImage.Image.Dispose();
				colPointImage.Image = null;
			}
			ReleaseDesignerOutlets();
			base.Dispose(disposing);
		}

		/// <summary>
		/// This is simply the dropper's hidden state. When it is true, a reset always uses the
		/// zero-reset mode.
		/// </summary>
		public bool BatchDisplay
		{
			private get
			{
				return btnDropper.Hidden;
			}
			set
			{
				btnDropper.Hidden = value;
			}
		}

		public bool LoupeLockActive
		{
			private get
			{
				return m_bLoupeLockActive;
			}
			set
			{
				// The dropper's enabled state is recomputed only when the lock actually changes.
				if (m_bLoupeLockActive != value)
				{
					m_bLoupeLockActive = value;
					updatePickerBtn();
				}
			}
		}

		protected void updatePickerBtn()
		{
			btnDropper.Enabled = m_bPickerValid && !LoupeLockActive;
		}

		public void CapabilityData(Manager.ImageProcessingManager.ClassDllCapabilityData value)
		{
			m_usColorAdjustRedMax = value.usColorAdjustRedMax;
			m_usColorAdjustGreenMax = value.usColorAdjustGreenMax;
			m_usColorAdjustBlueMax = value.usColorAdjustBlueMax;
			m_bPickerValid = value.IsSpecialUiColorAdjust();

			updatePickerBtn();
		}

		/// <summary>
		/// Returns true only when all three color fields are present. If an exception occurs, it
		/// returns false right away and m_bInitialized stays false.
		/// </summary>
		public bool AdjustParams(Manager.ImageProcessingManager.ClassAdjustmentParameters value)
		{
			bool bRes = false;
			m_bInitialized = false;
			try
			{
				if (Manager.ImageProcessingManager.SetAdjustmentParameters.IsFieldPresentsOrg(value, Common.EAdjustmentParameters.E_COLOR_ALJUST_RED) &&
					Manager.ImageProcessingManager.SetAdjustmentParameters.IsFieldPresentsOrg(value, Common.EAdjustmentParameters.E_COLOR_ALJUST_GREEN) &&
					Manager.ImageProcessingManager.SetAdjustmentParameters.IsFieldPresentsOrg(value, Common.EAdjustmentParameters.E_COLOR_ALJUST_BLUE))
				{
					ctmColorRect.Enabled = true;
					// Scales the rectangle's current gains back to ushort, truncating, and pushes
					// new gains only when a channel differs. With a maximum of 100 and a gain of
					// 0.505, the cast gives 50, so an incoming 50 causes no update.
					if (value.usColorAdjustRed != (ushort)(ctmColorRect.RGB.R * m_usColorAdjustRedMax) ||
						value.usColorAdjustGreen != (ushort)(ctmColorRect.RGB.G * m_usColorAdjustGreenMax) ||
						value.usColorAdjustBlue != (ushort)(ctmColorRect.RGB.B * m_usColorAdjustBlueMax))
					{
						Common.FColorFloat fparaVal = new Common.FColorFloat();
						fparaVal.R = (float)(value.usColorAdjustRed / (float)m_usColorAdjustRedMax);
						fparaVal.G = (float)(value.usColorAdjustGreen / (float)m_usColorAdjustGreenMax);
						fparaVal.B = (float)(value.usColorAdjustBlue / (float)m_usColorAdjustBlueMax);
						ctmColorRect.UpdateFromGBAMgains(fparaVal);
					}
					// The Id is set to the blue parameter whenever the fields are present. It is
					// the id reported with every AdjustParamChanged.
					Id = Common.EAdjustmentParameters.E_COLOR_ALJUST_BLUE;
					bRes = true;
				}
				else
				{
					// The method still marks the controller initialized, even though it returns
					// false here.
					ctmColorRect.Enabled = false;
				}
			}
			catch (Exception) { return false; }

			m_bInitialized = true;
			return bRes;
		}

		public void UpdatedPickerMode(Common.E_SELF_ADJ newMode)
		{
			// The button shows On only for the gray white-balance mode, so it follows a picker
			// mode that is chosen elsewhere.
			btnDropper.State = (newMode == Common.E_SELF_ADJ.WHITE_BAL_GRAY ? NSCellStateValue.On : NSCellStateValue.Off);
		}
		#region Private Functions

		/// <summary>
		/// Converts each gain to ushort by multiplying by that channel's maximum and truncating. It
		/// does nothing if there is no subscriber or during initialization. The argument is
		/// disposed once the handlers return, so handlers must not keep it.
		/// </summary>
		private void notifyAdjustParam()
		{
			if (AdjustParamChanged != null && m_bInitialized)
			{
				AdjustChangeParam value = new AdjustChangeParam();
				value.usR = (ushort)(ctmColorRect.RGB.R * m_usColorAdjustRedMax);
				value.usG = (ushort)(ctmColorRect.RGB.G * m_usColorAdjustGreenMax);
				value.usB = (ushort)(ctmColorRect.RGB.B * m_usColorAdjustBlueMax);
				AdjustParamChanged(Id, value);
				value.Dispose();
			}
		}

		/// <summary>
		/// The labels update on every change, but the parameter is sent only when bMoveEnd is set,
		/// which keeps it to one notification per drag.
		/// </summary>
		private void HandleColorChanged(object sender, EventArgs e)
		{
			if (e == null)
			{
				return;
			}

			EventArgsColorPoint values = e as EventArgsColorPoint;
			setValue(values.CMY);

			if (values.bMoveEnd == true)
			{
				notifyAdjustParam();
			}
		}

		/// <summary>
		/// Recenters the marker, then picks gains according to the reset preference. Modes other
		/// than the two handled cases leave fColorFloat as newly constructed.
		/// </summary>
		private void HandleButtonReset(object sender, EventArgs e)
		{
			//move to center
			ctmColorRect.ResetColImage();

			Common.FColorFloat fColorFloat = new Common.FColorFloat();
			EPaletteReset eResetMode = CommonPreference.eResetMode;
			if (BatchDisplay)
			{
				eResetMode = EPaletteReset.E_PALETTE_RESET_0_RESET;
			}

			switch (eResetMode)
			{
				case EPaletteReset.E_PALETTE_RESET_CAMERA:
					ReviewWindowController rwCtrl = (NSApplication.SharedApplication.Delegate as AppDelegate).GetActiveReveiwWindow();
					// If the captured reset values are all zero, they are treated as no capture
					// and unity gains are used.
					if ((rwCtrl.AdjustParamCaptReset.usColorAdjustRed == 0) &&
						(rwCtrl.AdjustParamCaptReset.usColorAdjustGreen == 0) &&
						(rwCtrl.AdjustParamCaptReset.usColorAdjustBlue == 0))
					{
						fColorFloat.R = 1.0;
						fColorFloat.G = 1.0;
						fColorFloat.B = 1.0;
					}
					else
					{
						// Uses the same scaling as AdjustParams. For example, a captured red of
						// 2048 with a maximum of 4096 gives 0.5.
						fColorFloat.R = (float)(rwCtrl.AdjustParamCaptReset.usColorAdjustRed / (float)m_usColorAdjustRedMax);
						fColorFloat.G = (float)(rwCtrl.AdjustParamCaptReset.usColorAdjustGreen / (float)m_usColorAdjustGreenMax);
						fColorFloat.B = (float)(rwCtrl.AdjustParamCaptReset.usColorAdjustBlue / (float)m_usColorAdjustBlueMax);
					}
					break;
				case EPaletteReset.E_PALETTE_RESET_0_RESET:
					fColorFloat.R = 1.0;
					fColorFloat.G = 1.0;
					fColorFloat.B = 1.0;
					break;
			}
			ctmColorRect.UpdateFromGBAMgains(fColorFloat);
		}

		private void HandleButtonPicker(object sender, EventArgs e)
		{
			// Passes the dropper's new state to the active review window, which handles picker
			// mode.
			ReviewWindowController control = (NSApplication.SharedApplication.Delegate as AppDelegate).GetActiveReveiwWindow();
			NSButton button = (sender as NSButton);
			control.HandlePickerClicked(Common.E_SELF_ADJ.WHITE_BAL_GRAY, button.State);
		}
		/// <summary>
		/// Sets the labels back to their defaults: one decimal for the four positions, two decimals
		/// for the filter string.
		/// </summary>
		private void resetValue()
		{
			lblG.StringValue = m_InitialValue;
			lblB.StringValue = m_InitialValue;
			lblA.StringValue = m_InitialValue;
			lblM.StringValue = m_InitialValue;
			lblCMY.StringValue = m_InitialValue2;
		}

		/// <summary>
		/// The four positions come straight from the rectangle, formatted to one decimal. Only the
		/// filter string is built from CMY.
		/// </summary>
		public void setValue(Common.FColorFloat CMY)
		{
			lblG.StringValue = ctmColorRect.dGreenPosition.ToString("0.0");
			lblB.StringValue = ctmColorRect.dBluePosition.ToString("0.0");
			lblA.StringValue = ctmColorRect.dAmberPosition.ToString("0.0");
			lblM.StringValue = ctmColorRect.dMagentaPosition.ToString("0.0");
			lblCMY.StringValue = getFilterString(CMY);
		}

		/// <summary>
		/// Joins the nonzero components with "+" at two decimals, with suffixes C, M and Y. For
		/// example, C=0.25, M=0 and Y=0.1 give "0.25C+0.10Y".
		/// </summary>
		private string getFilterString(Common.FColorFloat CMY)
		{
			StringBuilder sb = new StringBuilder();
			// A component is skipped only when its default string is exactly "0". A tiny value
			// such as 0.001 is still appended, and prints as "0.00C".
			if (!CMY.R.ToString().Equals("0"))
			{
				sb.Append(CMY.R.ToString("F2"));
				sb.Append("C");
			}

			if (!CMY.G.ToString().Equals("0"))
			{
				if (sb.Length > 0)
				{
					sb.Append("+");
				}
				sb.Append(CMY.G.ToString("F2"));
				sb.Append("M");
			}

			if (!CMY.B.ToString().Equals("0"))
			{
				if (sb.Length > 0)
				{
					sb.Append("+");
				}
				sb.Append(CMY.B.ToString("F2"));
				sb.Append("Y");
			}

			if (sb.Length == 0)
			{
				sb.Append(m_InitialValue2);
			}
			return sb.ToString();
		}
		#endregion
	}
}
