/*
 * Shows a color-balance chart with red, green and blue channels, a reset button and a picker
 * button, for the review window chosen by usWindowID. CapabilityData copies each channel's min and
 * max limits into the chart. AdjustParam loads the current adjustment values and enables the panel
 * only when all three channel fields are present. Arrays with one slot per review window hold the
 * chart color saved when a window turns monochrome in custom mode, so it can be restored when
 * color returns. Until usWindowID is set, the index stays at -1, so the filter-mode properties and
 * the saved colors are ignored.
 */
using LanveNor.Common;
using LanveNor.Main.MainProcess;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LanveNor.Ui.Forms
{
	public class ColorAdjustPanel : CtmPalettePanel
	{
		/// <summary>
		/// Zero-based index into nPrevColor and nPrevColorValid; -1 means no window, and checkIdx
		/// rejects it.
		/// </summary>
		private int m_iWindowIdx = -1;

		public bool m_batchSetting;

		private bool m_bEnable = true;

		/// <summary>
		/// Saved chart color for each window, each channel divided by its max; an entry counts only
		/// while the matching nPrevColorValid flag is true.
		/// </summary>
		private FColorFloat[] nPrevColor;

		private bool[] nPrevColorValid;

		private EmFilterMode m_eFilterMode;

		private EmFilterMode m_eLastFilterMode;

		private IContainer components;

		private LanveNor.Ui.Control.CtmCmnButton btnReset;

		private LanveNor.Ui.Control.CtmButtonRepair btnDropper;

		private LanveNor.Ui.Control.CtmColorChartRGBA ctmColorChartRGBA;

		/// <summary>
		/// Removing the picker in reFormat means batch mode shows no picker button.
		/// </summary>
		public bool batchSetting
		{
			set
			{
				m_batchSetting = value;
				setting = value;
				reFormat();
			}
		}

		public int usWindowID
		{
			set
			{
				// Window IDs are one-based: ID 1 gives index 0, and ID 0 gives -1, which checkIdx
				// rejects.
				m_iWindowIdx = value - 1;
			}
		}

		/// <summary>
		/// With no valid window index, reads return NON_MODE and writes are ignored; the same holds
		/// for eLastFilterMode.
		/// </summary>
		public EmFilterMode eFilterMode
		{
			get
			{
				if (!checkIdx())
				{
					return EmFilterMode.NON_MODE;
				}
				return m_eFilterMode;
			}
			set
			{
				if (checkIdx())
				{
					m_eFilterMode = value;
				}
			}
		}

		public EmFilterMode eLastFilterMode
		{
			get
			{
				if (!checkIdx())
				{
					return EmFilterMode.NON_MODE;
				}
				return m_eLastFilterMode;
			}
			set
			{
				if (checkIdx())
				{
					m_eLastFilterMode = value;
				}
			}
		}

		public override LanveNor.Manager.ImageProcessingManager.ClassDllCapabilityData CapabilityData
		{
			set
			{
				try
				{
					ctmColorChartRGBA.usColorAdjustRedMax = value.usColorAdjustRedMax;
					ctmColorChartRGBA.usColorAdjustRedMin = value.usColorAdjustRedMin;
					ctmColorChartRGBA.usColorAdjustGreenMax = value.usColorAdjustGreenMax;
					ctmColorChartRGBA.usColorAdjustGreenMin = value.usColorAdjustGreenMin;
					ctmColorChartRGBA.usColorAdjustBlueMax = value.usColorAdjustBlueMax;
					ctmColorChartRGBA.usColorAdjustBlueMin = value.usColorAdjustBlueMin;
					// When IsIsSpecialUiEnableEx is set, the picker's Enabled state is left
					// untouched.
					if (!btnDropper.IsIsSpecialUiEnableEx)
					{
						btnDropper.Enabled = value.IsSpecialUiColorAdjust() && m_bEnable;
					}
					btnDropper.IsIsSpecialUiEnable = value.IsSpecialUiColorAdjust();
					paletteViewChange();
				}
				catch (Exception)
				{
				}
			}
		}

		public override LanveNor.Manager.ImageProcessingManager.ClassAdjustmentParameters AdjustParam
		{
			set
			{
				try
				{
					bool bChannelsPresent = false;
					// The chart is driven only when the red, green and blue fields are all
					// present; otherwise the chart and the panel are disabled.
					if (LanveNor.Manager.ImageProcessingManager.SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.E_FID_usColorAdjustRed) && LanveNor.Manager.ImageProcessingManager.SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.E_FID_usColorAdjustGreen) && LanveNor.Manager.ImageProcessingManager.SetAdjustmentParameters.IsFieldPresentsOrg(value, EAdjustmentParameters.E_FID_usColorAdjustBlue))
					{
						ctmColorChartRGBA.Enabled = m_bEnable;
						bool bSyncChart = true;
						if (value.eColorMode == EColorMode.E_COLOR_MODE_MONOCHROME)
						{
							// The color is saved only while no saved color exists, so later
							// monochrome updates cannot overwrite it with the values of the
							// already reset chart.
							if (checkIdx() && !nPrevColorValid[m_iWindowIdx] && IsCustomMode())
							{
								nPrevColor[m_iWindowIdx] = new FColorFloat
								{
									R = (float)ctmColorChartRGBA.RGB.R / (float)ctmColorChartRGBA.usColorAdjustRedMax,
									G = (float)ctmColorChartRGBA.RGB.G / (float)ctmColorChartRGBA.usColorAdjustGreenMax,
									B = (float)ctmColorChartRGBA.RGB.B / (float)ctmColorChartRGBA.usColorAdjustBlueMax
								};
								nPrevColorValid[m_iWindowIdx] = true;
							}
							// Monochrome resets and disables the chart, and bSyncChart stays false
							// so the incoming values are not applied.
							ctmColorChartRGBA.Reset(isInit: true);
							Enable(bEnable: false);
							bSyncChart = false;
						}
						else if (checkIdx() && nPrevColorValid[m_iWindowIdx])
						{
							// The saved color is applied without an update flag and then cleared,
							// so the restore runs once and replaces syncing the incoming values
							// for this call.
							if (IsCustomMode())
							{
								ctmColorChartRGBA.UpdateFromGBAMgains(nPrevColor[m_iWindowIdx], bUpdate: false);
								clearPrevColor();
								bSyncChart = false;
							}
							Enable(bEnable: true);
						}
						else
						{
							Enable(bEnable: true);
						}
						if (bSyncChart)
						{
							// Each incoming value is compared with the chart channel scaled by its
							// max and truncated to ushort; a mismatch in any channel triggers a
							// reload.
							bool bValuesDiffer = value.usColorAdjustRed.CompareTo((ushort)((float)ctmColorChartRGBA.RGB.R * (float)ctmColorChartRGBA.usColorAdjustRedMax)) != 0
								|| value.usColorAdjustGreen.CompareTo((ushort)((float)ctmColorChartRGBA.RGB.G * (float)ctmColorChartRGBA.usColorAdjustGreenMax)) != 0
								|| value.usColorAdjustBlue.CompareTo((ushort)((float)ctmColorChartRGBA.RGB.B * (float)ctmColorChartRGBA.usColorAdjustBlueMax)) != 0;
							if (bValuesDiffer)
							{
								// Each value becomes a fraction of its max: for example 512 with a
								// max of 1024 gives 0.5.
								FColorFloat color = new FColorFloat
								{
									R = (float)value.usColorAdjustRed / (float)ctmColorChartRGBA.usColorAdjustRedMax,
									G = (float)value.usColorAdjustGreen / (float)ctmColorChartRGBA.usColorAdjustGreenMax,
									B = (float)value.usColorAdjustBlue / (float)ctmColorChartRGBA.usColorAdjustBlueMax
								};
								// Equal nonzero fractions, such as 0.5, 0.5 and 0.5, reset the
								// chart before the color is applied; all-zero values skip the
								// reset.
								if (color.R == color.G && color.G == color.B && (double)color.B != 0.0)
								{
									ctmColorChartRGBA.Reset(isInit: true);
								}
								ctmColorChartRGBA.UpdateFromGBAMgains(color, bUpdate: true);
							}
						}
						ctmColorChartRGBA.Id = EAdjustmentParameters.E_FID_usColorAdjustBlue;
						bChannelsPresent = true;
					}
					else
					{
						ctmColorChartRGBA.Enabled = false;
					}
					if (!bChannelsPresent)
					{
						Enabled = false;
					}
					else
					{
						Enabled = true;
					}
					paletteViewChange();
					Invalidate();
					// Storing the current mode here lets the next IsCustomMode call compare
					// against it.
					eLastFilterMode = eFilterMode;
				}
				catch (Exception)
				{
				}
			}
		}

		/// <summary>
		/// When the palette view is open, the tail is the head control; otherwise it is the reset
		/// button.
		/// </summary>
		public override System.Windows.Forms.Control TailControl
		{
			get
			{
				if (PanelViewStatus)
				{
					return HeadControl;
				}
				return btnReset;
			}
		}

		/// <summary>
		/// Depends on the MainProcess singleton: the per-window arrays are sized from its review
		/// window list, with every slot starting invalid.
		/// </summary>
		public ColorAdjustPanel()
		{
			InitializeComponent();
			BtnPaletteOpen.TabKeyDownEvent += TabKeyEvent;
			btnReset.TabKeyDownEvent += TabKeyEvent;
			MainProcess mainProcess = MainProcess.getInstance();
			ReviewWindowInfoItem[] reviewWindowInfoItemArray = mainProcess.reviewWindowInfoManagement.reviewWindowInfoItemArray;
			nPrevColor = new FColorFloat[reviewWindowInfoItemArray.Length];
			nPrevColorValid = new bool[reviewWindowInfoItemArray.Length];
			for (int i = 0; i < reviewWindowInfoItemArray.Length; i++)
			{
				nPrevColor[i] = new FColorFloat();
				nPrevColorValid[i] = false;
			}
		}

		private bool checkIdx()
		{
			if (0 <= m_iWindowIdx)
			{
				return m_iWindowIdx < nPrevColor.Length;
			}
			return false;
		}

		public void clearPrevColor()
		{
			if (checkIdx())
			{
				nPrevColorValid[m_iWindowIdx] = false;
			}
		}

		/// <summary>
		/// True only when the current mode is CUSTOM_MODE and the previous mode was either the
		/// enum's zero value or CUSTOM_MODE.
		/// </summary>
		private bool IsCustomMode()
		{
			if (eLastFilterMode != 0 && eLastFilterMode != EmFilterMode.CUSTOM_MODE)
			{
				return false;
			}
			return eFilterMode == EmFilterMode.CUSTOM_MODE;
		}

		public void reFormat()
		{
			Controls.Remove(btnDropper);
		}

		/// <summary>
		/// Tab without Shift moves focus to the next palette. The tone curve head is used when that
		/// panel is enabled; otherwise focus goes to the palette head and TabKeyFlag is set.
		/// TabKeyFlag is cleared first, so it stays set only when that jump happens.
		/// </summary>
		private void TabKeyEvent(object sender, EventArgs e)
		{
			BtnPaletteOpen.TabKeyFlag = false;
			if (System.Windows.Forms.Control.ModifierKeys != Keys.Shift)
			{
				if (!PanelViewStatus)
				{
					if (sender != BtnPaletteOpen)
					{
						if (!PaletteParam.Palette1.PnlToneCurve.Enabled)
						{
							PaletteParam.Palette1.HeadControl.Focus();
							BtnPaletteOpen.TabKeyFlag = true;
						}
						else
						{
							PaletteParam.Palette1.PnlToneCurve.HeadControl.Focus();
						}
						return;
					}
				}
				else if (sender == BtnPaletteOpen && !PaletteParam.Palette1.PnlToneCurve.Enabled)
				{
					PaletteParam.Palette1.HeadControl.Focus();
					BtnPaletteOpen.TabKeyFlag = true;
				}
			}
		}

		/// <summary>
		/// Copies the capture-reset values from the review window, if one exists, before resetting.
		/// Batch mode resets with isInit true; otherwise isInit is false.
		/// </summary>
		private void btnReset_Click(object sender, EventArgs e)
		{
			if (reviewWindow != null)
			{
				ctmColorChartRGBA.usColorAdjustCaptResetRed = reviewWindow.AdjustParam_forCaptReset.usColorAdjustRed;
				ctmColorChartRGBA.usColorAdjustCaptResetGreen = reviewWindow.AdjustParam_forCaptReset.usColorAdjustGreen;
				ctmColorChartRGBA.usColorAdjustCaptResetBlue = reviewWindow.AdjustParam_forCaptReset.usColorAdjustBlue;
			}
			if (m_batchSetting)
			{
				ctmColorChartRGBA.Reset(isInit: true);
			}
			else
			{
				ctmColorChartRGBA.Reset(isInit: false);
			}
		}

		private void HandleValueChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Does nothing unless the state changes. Disabling also clears this panel's picker mode in
		/// PaletteParam, so an active picker does not outlive the disabled chart.
		/// </summary>
		private void Enable(bool bEnable)
		{
			if (m_bEnable != bEnable)
			{
				if (!btnDropper.IsIsSpecialUiEnableEx)
				{
					btnDropper.Enabled = (btnDropper.IsIsSpecialUiEnable && bEnable);
				}
				btnReset.Enabled = bEnable;
				ctmColorChartRGBA.Enabled = bEnable;
				m_bEnable = bEnable;
				if (!bEnable)
				{
					PaletteParam.unsetPicker(btnDropper.ePicerMode);
				}
			}
		}

		/// <summary>
		/// Unhooks the reset click handler and disposes the image held by each button property
		/// before disposing the buttons themselves.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			btnReset.Click -= btnReset_Click;
			if (BtnPaletteOpen != null)
			{
				if (BtnPaletteOpen.Image != null)
				{
					BtnPaletteOpen.Image.Dispose();
				}
				if (btnReset.onStayImage != null)
				{
					btnReset.onStayImage.Dispose();
				}
				BtnPaletteOpen.Dispose();
			}
			if (btnReset != null)
			{
				if (btnReset.clickImage != null)
				{
					btnReset.clickImage.Dispose();
				}
				if (btnReset.stayImage != null)
				{
					btnReset.stayImage.Dispose();
				}
				if (btnReset.nonactive != null)
				{
					btnReset.nonactive.Dispose();
				}
				if (btnReset.onrolloverImage != null)
				{
					btnReset.onrolloverImage.Dispose();
				}
				if (btnReset.rolloverImage != null)
				{
					btnReset.rolloverImage.Dispose();
				}
				btnReset.Dispose();
			}
			if (btnDropper != null)
			{
				if (btnDropper.ImageClick != null)
				{
					btnDropper.ImageClick.Dispose();
				}
				if (btnDropper.ImageStay != null)
				{
					btnDropper.ImageStay.Dispose();
				}
				if (btnDropper.ImageNonActive != null)
				{
					btnDropper.ImageNonActive.Dispose();
				}
				if (btnDropper.ImageRollover != null)
				{
					btnDropper.ImageRollover.Dispose();
				}
				if (btnDropper.ImageRolloverOn != null)
				{
					btnDropper.ImageRolloverOn.Dispose();
				}
				if (btnDropper.ImageStayOn != null)
				{
					btnDropper.ImageStayOn.Dispose();
				}
				btnDropper.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the child controls and their images. Each SetChildIndex call to 0 brings a
		/// control to the front, so btnDropper, set last, ends up frontmost.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(ColorAdjustPanel));
			btnReset = new LanveNor.Ui.Control.CtmCmnButton();
			btnDropper = new LanveNor.Ui.Control.CtmButtonRepair();
			ctmColorChartRGBA = new LanveNor.Ui.Control.CtmColorChartRGBA();
			SuspendLayout();
			BtnPaletteOpen.TabIndex = 0;
			BtnPaletteOpen.FlatAppearance.BorderSize = 0;
			BtnPaletteOpen.FlatAppearance.CheckedBackColor = Color.Transparent;
			BtnPaletteOpen.FlatAppearance.MouseDownBackColor = Color.Transparent;
			BtnPaletteOpen.FlatAppearance.MouseOverBackColor = Color.Transparent;
			BtnPaletteOpen.Image = (Image)resources.GetObject("BtnPaletteOpen.Image");
			LblPaletteTilete.ForeColor = Color.White;
			LblPaletteTilete.Text = "E_STR_ADJ_CB_TITLE";
			LblPaletteTilete.TabStop = false;
			btnReset.BackColor = Color.Transparent;
			btnReset.bSeton = false;
			btnReset.clickImage = (Image)resources.GetObject("btnReset.clickImage");
			btnReset.ePicerMode = E_SELF_ADJ.E_SELF_ADJ_NONE;
			btnReset.FlatStyle = FlatStyle.Flat;
			btnReset.Font = new Font("MS UI Gothic", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 128);
			btnReset.ForeColor = Color.White;
			btnReset.Location = new Point(10, 197);
			btnReset.Name = "btnReset";
			btnReset.nonactive = (Image)resources.GetObject("btnReset.stayImage");
			btnReset.onrolloverImage = (Image)resources.GetObject("btnReset.onrolloverImage");
			btnReset.onStayImage = (Image)resources.GetObject("btnReset.onStayImage");
			btnReset.rolloverImage = (Image)resources.GetObject("btnReset.rolloverImage");
			btnReset.Size = new Size(108, 24);
			btnReset.stayImage = (Image)resources.GetObject("btnReset.stayImage");
			btnReset.Tab = false;
			btnReset.TabIndex = 2;
			btnReset.Text = "E_STR_ADJ_ADJUST_RESET";
			btnReset.ticked = false;
			btnReset.ToneDown = false;
			btnReset.Universal = true;
			btnReset.UseVisualStyleBackColor = false;
			btnReset.Click += btnReset_Click;
			btnDropper.BackColor = Color.Transparent;
			btnDropper.BackgroundImage = LanveNor.Properties.Resources.GrayBal_Off_Stay;
			btnDropper.ImageClick = LanveNor.Properties.Resources.GrayBal_Off_rollover;
			btnDropper.ePicerMode = E_SELF_ADJ.E_SELF_ADJ_COLOR_BALANCE;
			btnDropper.ForeColor = Color.White;
			btnDropper.Location = new Point(8, 144);
			btnDropper.Name = "btnDropper";
			btnDropper.ImageNonActive = LanveNor.Properties.Resources.GrayBal_Off_Unactive;
			btnDropper.ImageRolloverOn = LanveNor.Properties.Resources.GrayBal_On_rollover;
			btnDropper.ImageStayOn = LanveNor.Properties.Resources.GrayBal_On_Stay;
			btnDropper.ImageRollover = LanveNor.Properties.Resources.GrayBal_Off_rollover;
			btnDropper.Size = new Size(40, 40);
			btnDropper.ImageStay = LanveNor.Properties.Resources.GrayBal_Off_Stay;
			btnDropper.TabStop = false;
			btnDropper.bSwitch = true;
			ctmColorChartRGBA.AutoSize = true;
			ctmColorChartRGBA.CbPaletteParam = null;
			ctmColorChartRGBA.CbPaletteParamBatch = null;
			ctmColorChartRGBA.Id = default(EAdjustmentParameters);
			ctmColorChartRGBA.Location = new Point(0, 27);
			ctmColorChartRGBA.Name = "ctmColorChartRGBA";
			ctmColorChartRGBA.Size = new Size(236, 199);
			ctmColorChartRGBA.TabIndex = 1;
			ctmColorChartRGBA.usColorAdjustBlueMax = 0;
			ctmColorChartRGBA.usColorAdjustBlueMin = 0;
			ctmColorChartRGBA.usColorAdjustCaptResetBlue = 0;
			ctmColorChartRGBA.usColorAdjustCaptResetGreen = 0;
			ctmColorChartRGBA.usColorAdjustCaptResetRed = 0;
			ctmColorChartRGBA.usColorAdjustGreenMax = 0;
			ctmColorChartRGBA.usColorAdjustGreenMin = 0;
			ctmColorChartRGBA.usColorAdjustRedMax = 0;
			ctmColorChartRGBA.usColorAdjustRedMin = 0;
			AutoScaleMode = AutoScaleMode.None;
			BackgroundImage = (Image)resources.GetObject("$this.BackgroundImage");
			Controls.Add(btnDropper);
			Controls.Add(btnReset);
			Controls.Add(ctmColorChartRGBA);
			eProcessMode = LanveNor.Ui.AdustPalette.EPaletteProcessMode.E_PROCESS_MODE_COLOR;
			Name = "ColorAdjustPanel";
			Size = new Size(236, 229);
			Controls.SetChildIndex(ctmColorChartRGBA, 0);
			Controls.SetChildIndex(btnReset, 0);
			Controls.SetChildIndex(LblPaletteTilete, 0);
			Controls.SetChildIndex(BtnPaletteOpen, 0);
			Controls.SetChildIndex(btnDropper, 0);
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
