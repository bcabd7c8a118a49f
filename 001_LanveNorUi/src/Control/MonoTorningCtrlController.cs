/*
 * Monochrome toning palette: a color-adjust control, a preset drop-down and a reset button that
 * together set a red/green/blue tone and report it as an adjustment change. CapabilityData must
 * run first, because it supplies the per-channel maxima that AdjustParams and the camera reset use
 * to turn stored ushort values into fractions of the maximum. AdjustParams loads stored values
 * into the control with notification suppressed. Edits on the color control reach
 * HandleColorChanged, which syncs the list and the CMY label and raises AdjustParamChanged except
 * during key-down moves. Two flags keep these paths from feeding back into each other.
 */
using System;
using System.Linq;
using AppKit;
using Foundation;

using LanveNor.Main.MainProcess;
using LanveNor.Common;
using LanveNor.Ui.UiParts;
using LanveNor.Ui.AdustPalette;
using LanveNor.Ui.Forms;
using LanveNor.Ui.Common;
using LanveNor.Preferences;
using LanveNor.Manager.DownloadManager;
using LanveNor.Manager.mainpro;
using LanveNor.Layout;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;

namespace LanveNor.Ui.Control
{
	[Register ("MonoTorningCtrlController")]
	public class MonoTorningCtrlController : NSViewController
	{
        /// <summary>
        /// Raised by notify with m_colorId and the current RGB converted to floats.
        /// </summary>
        internal event AdjustParamChangedEventHandler AdjustParamChanged;

		/// <summary>
		/// False while AdjustParams pushes stored values into the control, so the changes that
		/// result are not echoed back through notify.
		/// </summary>
		private bool m_bInitialized;
		/// <summary>
		/// Only AdjustParams sets this, to the blue tone item, and only when all three tone fields
		/// are present; until then it holds the enum's default value.
		/// </summary>
		private EAdjustmentParameters m_colorId;

        /// <summary>
        /// Per-channel maxima from CapabilityData: stored values are divided by them and control
        /// fractions are multiplied by them. They stay zero until CapabilityData runs.
        /// </summary>
        private ushort m_usMonochromeToneRedMax;
        private ushort m_usMonochromeToneRedMin;
        private ushort m_usMonochromeToneGreenMax;
        private ushort m_usMonochromeToneGreenMin;
        private ushort m_usMonochromeToneBlueMax;
        private ushort m_usMonochromeToneBlueMin;

        private MonoTornDataSource m_dataSource;
		/// <summary>
		/// True while a list pick applies its preset, so HandleColorChanged neither writes the
		/// preset back as the custom value nor reselects the list.
		/// </summary>
		private bool m_bCmbBoxChanged;

		#region Constructors

		// Called when created from unmanaged code
        public MonoTorningCtrlController(IntPtr handle)
			: base(handle)
		{
			Initialize();
		}

		[Export("initWithCoder:")]
		public MonoTorningCtrlController(NSCoder coder)
			: base(coder)
		{
			Initialize();
		}

		// Call to load from the XIB/NIB file
        public MonoTorningCtrlController()
			: base("MonoTorningCtrl", NSBundle.MainBundle)
		{
			Initialize();
		}

		// Shared initialization code
		void Initialize()
		{
		}

		#endregion

		// Strongly typed view accessor
		public new MonoTorningCtrl View
		{
			get
			{
				return (MonoTorningCtrl)base.View;
			}
		}

		public override void AwakeFromNib()
		{
			base.AwakeFromNib();

			m_dataSource = new MonoTornDataSource();
			lst.UsesDataSource = true;
			lst.DataSource = m_dataSource;
			
			(NSApplication.SharedApplication.Delegate as AppDelegate).SetupButtonImage(btnReset, "Universal_Btn_stay108.png", "Universal_Btn_rollover108.png", "Universal_Btn_click108.png", "");

			color.EnableColorMixing = false;
			color.ColorValueChange += HandleColorChanged;
			btnReset.Activated += HandleButtonReset;
			lst.SelectionChanged += HandleSelectionChanged;

            
            NSUtility.SetupResourceTxt(this.View.Subviews);

            m_bCmbBoxChanged = false;

            // Arrow-key moves from the view reach the color control through
            // EventKeyDownPointChange.
            View.KeyPointChanged += EventKeyDownPointChange;
		}

		protected override void Dispose(bool disposing)
		{
			// Handlers are detached before the view and the outlets are disposed; the wheel image
			// is disposed separately from its image view.
			color.ColorValueChange -= HandleColorChanged;
			btnReset.Activated -= HandleButtonReset;
			lst.SelectionChanged -= HandleSelectionChanged;
            View.KeyPointChanged -= EventKeyDownPointChange;

            View.Dispose();
            if (ColorWheelRing != null && ColorWheelRing.Image != null)
            {
                ColorWheelRing.Image.Dispose();
                ColorWheelRing.Image = null;
            }
            ReleaseDesignerOutlets();
            base.Dispose(disposing);
		}

		#region Outlets

		[Outlet]
		CtmButton btnReset { get; set; }
		[Outlet]
		CtmColorAdjust color { get; set; }
		[Outlet]
		NSImageView ColorWheelRing { get; set; }
		[Outlet]
		NSTextField lblCMY { get; set; }
		[Outlet]
		CtmDropDownlist lst { get; set; }

		#endregion

		private void ReleaseDesignerOutlets()
		{
			if (btnReset != null) { btnReset.Dispose(); btnReset = null; }
			if (color != null) { color.Dispose(); color = null; }
			if (lblCMY != null) { lblCMY.Dispose(); lblCMY = null; }
			if (lst != null) { lst.Dispose(); lst = null; }
			if (ColorWheelRing != null) { ColorWheelRing.Dispose(); ColorWheelRing = null; }
		}

        #region Public Variables
        /// <summary>
        /// When this is set, reset always uses the zero-reset mode, whatever the preference says.
        /// </summary>
        public bool BatchDisplay { private get; set; }
        #endregion

        #region Public Methods
        public void CapabilityData(ClassDllCapabilityData value)
        {
            m_usMonochromeToneRedMax = value.usMonochromeToneRedMax;
            m_usMonochromeToneRedMin = value.usMonochromeToneRedMin;
            m_usMonochromeToneGreenMax = value.usMonochromeToneGreenMax;
            m_usMonochromeToneGreenMin = value.usMonochromeToneGreenMin;
            m_usMonochromeToneBlueMax = value.usMonochromeToneBlueMax;
            m_usMonochromeToneBlueMin = value.usMonochromeToneBlueMin;
        }

        public bool AdjustParams(ClassAdjustmentParameters value)
		{
			m_bInitialized = false;
			bool bRV = false;

			FColorFloat val = color.RGB;
            // The control is enabled only when the red, green and blue tone fields are all
            // present. Otherwise it is disabled and false is returned, and val keeps the control's
            // current RGB for the list lookup below.
            if (SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.E_ADJUST_ITEM_MONOCHROME_TONE_RED)
                && SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.E_ADJUST_ITEM_MONOCHROME_TONE_GREEN)
                && SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.E_ADJUST_ITEM_MONOCHROME_TONE_BLUE))
			{
				color.Enabled = true;
                // The control is updated only when a stored value differs from the control's value
                // scaled back to ushort. Example: Max 200 and a control red of 0.5 give
                // (ushort)100, so a stored 100 counts as unchanged. The cast truncates any
                // fraction.
                if (0 != value.usMonochromeToneRed.CompareTo((ushort)(color.RGB.R * m_usMonochromeToneRedMax)) ||
                    0 != value.usMonochromeToneGreen.CompareTo((ushort)(color.RGB.G * m_usMonochromeToneGreenMax)) ||
                    0 != value.usMonochromeToneBlue.CompareTo((ushort)(color.RGB.B * m_usMonochromeToneBlueMax)))
				{
                    // Each value is scaled by the channel's Max, as in the comparison above and
                    // the camera reset. Example: Max 255, value 51 gives 0.2.
                    val.R = (double)value.usMonochromeToneRed / (double)m_usMonochromeToneRedMax;
                    val.G = (double)value.usMonochromeToneGreen / (double)m_usMonochromeToneGreenMax;
                    val.B = (double)value.usMonochromeToneBlue / (double)m_usMonochromeToneBlueMax;
					color.UpdateFromRGBgains(val);
					lblCMY.StringValue = color.GetFilterString();
				}
				m_colorId = EAdjustmentParameters.E_ADJUST_ITEM_MONOCHROME_TONE_BLUE;
				bRV = true;
			}
			else
			{
				color.Enabled = false;
				bRV = false;
			}

			// Selects the list entry that matches the resulting color if the data source finds
			// one; otherwise the selection is left as it is.
			int nIndex = m_dataSource.IndexOfColor(val);
            if (0 <= nIndex && nIndex < lst.Count)
            {
                lst.SelectItem(nIndex);
            }

			m_bInitialized = true;

			return bRV;
		}

		private void notify()
		{
			// Nothing is sent without a listener or while AdjustParams is loading values.
			if (AdjustParamChanged != null && m_bInitialized)
			{
                AdjustChangeParam param = new AdjustChangeParam();
				param.floatR = (float)color.RGB.R;
				param.floatG = (float)color.RGB.G;
				param.floatB = (float)color.RGB.B;
				AdjustParamChanged(m_colorId, param);
			}
		}
		#endregion

		#region Response
		void HandleColorChanged(object sender, EventArgs e)
		{
			// look up dropdown list
			if (!m_bCmbBoxChanged)
			{
				// A change made on the control becomes the custom entry, and the list then selects
				// whichever entry matches it.
				m_dataSource.UpdateCustomValue(color.RGB);
				int nIndex = m_dataSource.IndexOfColor(color.RGB);
                if (0 <= nIndex && nIndex < lst.Count)
                {
                    lst.SelectItem(nIndex);
                }
			}
            // The label always follows the color. notify runs for a null e or for a state other
            // than key-down, so repeated key-down moves update the display without raising
            // AdjustParamChanged.
            lblCMY.StringValue = color.GetFilterString();
            if (e == null || ((CtmColorAdjust.KeyEventArgs)e).ownKeyState != CtmColorAdjust.OwnKeyState.KEYDOWN)
            {
                notify();
            }
		}

		void HandleButtonReset(object sender, EventArgs e)
		{
            // The reset target starts as (1, 1, 1), which the zero-reset mode and any mode not
            // listed below keep.
            FColorFloat gray = new FColorFloat(1, 1, 1);

            EPaletteReset resetBtn = CommonPreference.eResetMode;
            if (BatchDisplay)
            {
                resetBtn = EPaletteReset.E_PALETTE_RESET_0_RESET;
            }
            switch (resetBtn)
			{
				// Camera reset uses the review window's captured tone values when any channel is
				// nonzero, scaled by the channel maxima: a captured red of 100 with Max 200 gives
				// 0.5. If all three are zero, the (1, 1, 1) default stays.
				case EPaletteReset.E_PALETTE_RESET_CAMERA:
                    ReviewWindowController rWindow = (NSApplication.SharedApplication.Delegate as AppDelegate).GetActiveReveiwWindow();
                    if (rWindow.AdjustParamCaptReset.usMonochromeToneRed != 0 ||
                            rWindow.AdjustParamCaptReset.usMonochromeToneGreen != 0 ||
                            rWindow.AdjustParamCaptReset.usMonochromeToneBlue != 0)
					{
                        gray = new FColorFloat(
                            (float)rWindow.AdjustParamCaptReset.usMonochromeToneRed / m_usMonochromeToneRedMax,
                            (float)rWindow.AdjustParamCaptReset.usMonochromeToneGreen / m_usMonochromeToneGreenMax,
                            (float)rWindow.AdjustParamCaptReset.usMonochromeToneBlue / m_usMonochromeToneBlueMax);
					}
					break;

				case EPaletteReset.E_PALETTE_RESET_0_RESET:
					break;
			}
			color.SetGrayBalance(gray);
			lblCMY.StringValue = color.GetFilterString();
            // A filter string of "0" selects the gray preset in the list.
            if (lblCMY.StringValue == "0")
            {
				int nIndex = m_dataSource.IndexOfValue((int)EMonoToneLightingColor.E_ADJUST_ITEM_MONOCHROME_TONE_GRAY);
                if (0 <= nIndex && nIndex < lst.Count)
                {
                    lst.SelectItem(nIndex);
                }
            }
		}

		private void HandleSelectionChanged(object sender, EventArgs e)
		{
			m_bCmbBoxChanged = true;
            // The sender is cast to NSComboBox, and its selected index is mapped to a preset value
            // and then to that preset's color. A value with no color (null) leaves the control and
            // the label unchanged.
            NSComboBox cmbObject = sender as NSComboBox;
            int val = m_dataSource.ValueAt((int)cmbObject.SelectedIndex);
            FColorFloat c = m_dataSource.ColorOfValue(val);
			if (c != null)
			{
				color.SetGrayBalance(c);
				lblCMY.StringValue = color.GetFilterString();
			}
			m_bCmbBoxChanged = false;
		}

        /// <summary>
        /// Maps arrow keys to one-step moves on the control, all in the key-down state: up is (0,
        /// -1), down (0, 1), left (-1, 0) and right (1, 0). NON_KEYUP sends a zero move in the
        /// key-up state, so a change reported with it passes the notify check in
        /// HandleColorChanged. bKeyUp is not read.
        /// </summary>
        public void EventKeyDownPointChange(NSUtility.enumKeyDirection keyDirection, bool bKeyUp)
        {
            switch (keyDirection)
            {
                case NSUtility.enumKeyDirection.UP:
                    color.UpdateFromKey(0, -1, CtmColorAdjust.OwnKeyState.KEYDOWN);
                    break;
                case NSUtility.enumKeyDirection.DOWN:
                    color.UpdateFromKey(0, 1, CtmColorAdjust.OwnKeyState.KEYDOWN);
                    break;
                case NSUtility.enumKeyDirection.LEFT:
                    color.UpdateFromKey(-1, 0, CtmColorAdjust.OwnKeyState.KEYDOWN);
                    break;
                case NSUtility.enumKeyDirection.RIGHT:
                    color.UpdateFromKey(1, 0, CtmColorAdjust.OwnKeyState.KEYDOWN);
                    break;
                case NSUtility.enumKeyDirection.NON_KEYUP:
                    color.UpdateFromKey(0, 0, CtmColorAdjust.OwnKeyState.KEYUP);
                    break;
            }
        }
		#endregion
	}
}
