/*
 * Drives the shading-correction part of a palette panel: a switch check box plus red and blue
 * sliders, each kept separately for colour and monochrome processing. The owning view wires its
 * controls in through the public delegates. CapabilityData fills slider ranges and switch support
 * per mode, and AdjustParam then pushes check state, ranges, parameter ids, values and enable
 * states out to the view. A slider is only enabled when its range data is non-zero and the switch
 * is checked. ColorShading_CheckedChanged reapplies that rule on a user toggle and sends the new
 * switch value for the current mode through sendAdjustParamChangeMessage.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using LanveNor.Common;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.AdustPalette;
using static LanveNor.Manager.ImageProcessingManager.ClassAdjustmentParameters;

namespace LanveNor.PaletteDialog.Logic
{
	internal class ColorShadingPanelLogic
	{
		private enum SliderType
		{
			RED,
			BLUE
		}

		/// <summary>
		/// Range data and parameter id for one slider in one process mode; the three range values
		/// stay zero until CapabilityData supplies them.
		/// </summary>
		private class SliderValues
		{
			public int MaxValue;

			public int MinValue;

			public int StepValue;

			public EAdjustmentParameters AdjustmentParametersId;

			/// <summary>
			/// Returns true when any of MaxValue, MinValue or StepValue is non-zero, so a slider
			/// whose capability data is all zero, as before CapabilityData is set, reads false and
			/// stays disabled.
			/// </summary>
			public bool isInvalidSlider()
			{
				return MaxValue != 0 || MinValue != 0 || StepValue != 0;
			}
		}

		/// <summary>
		/// Whether the switch is supported in monochrome and in colour mode, copied from the
		/// capability data and used to enable the check box.
		/// </summary>
		private bool capabilitycolorShadingSwitchMono;

		private bool capabilitycolorShadingSwitchColor;

		/// <summary>
		/// Fixed table keyed by slider colour, then by process mode, with four entries; the
		/// parameter ids are set here, while the ranges are filled in later by CapabilityData.
		/// </summary>
		private Dictionary<SliderType, Dictionary<EProcessMode, SliderValues>> capabilitySlider = new Dictionary<SliderType, Dictionary<EProcessMode, SliderValues>>
		{
			{
				SliderType.RED,
				new Dictionary<EProcessMode, SliderValues>
				{
					{
						EProcessMode.E_PROCESS_MODE_COLOR,
						new SliderValues
						{
							AdjustmentParametersId = EAdjustmentParameters.E_FID_srShadingCorrectionRedColor
						}
					},
					{
						EProcessMode.E_PROCESS_MODE_MONO,
						new SliderValues
						{
							AdjustmentParametersId = EAdjustmentParameters.E_FID_srShadingCorrectionRedMonochrome
						}
					}
				}
			},
			{
				SliderType.BLUE,
				new Dictionary<EProcessMode, SliderValues>
				{
					{
						EProcessMode.E_PROCESS_MODE_COLOR,
						new SliderValues
						{
							AdjustmentParametersId = EAdjustmentParameters.E_FID_srShadingCorrectionBlueColor
						}
					},
					{
						EProcessMode.E_PROCESS_MODE_MONO,
						new SliderValues
						{
							AdjustmentParametersId = EAdjustmentParameters.E_FID_srShadingCorrectionBlueMonochrome
						}
					}
				}
			}
		};

		private EProcessMode processModeAdjust;

		/// <summary>
		/// Effective mode for table lookups. When ProcessModeLogic is Both, it is the mode last
		/// taken from AdjustParam; otherwise it is fixed, COLOR when ProcessModeLogic equals its
		/// enum's default value and MONO for any other value. The setter only stores
		/// processModeAdjust, so it has no effect unless ProcessModeLogic is Both.
		/// </summary>
		private EProcessMode ProcessMode
		{
			get
			{
				if (ProcessModeLogic == EPaletteProcessMode.E_PROCESS_MODE_Both)
				{
					return processModeAdjust;
				}
				return ProcessModeLogic == default(EPaletteProcessMode) ? EProcessMode.E_PROCESS_MODE_COLOR : EProcessMode.E_PROCESS_MODE_MONO;
			}
			set
			{
				processModeAdjust = value;
			}
		}

		public EPaletteProcessMode ProcessModeLogic = EPaletteProcessMode.E_PROCESS_MODE_Both;

		/// <summary>
		/// Copies both switch support flags and the slNum of each max, min and step into the table.
		/// It must be set before AdjustParam, or the sliders receive zero ranges and stay disabled.
		/// </summary>
		public ClassDllCapabilityData CapabilityData
		{
			set
			{
				capabilitycolorShadingSwitchMono = value.bShadingCorrectionSwitchMonochrome;
				capabilitycolorShadingSwitchColor = value.bShadingCorrectionSwitchColor;
				
				capabilitySlider[SliderType.RED][EProcessMode.E_PROCESS_MODE_COLOR].MaxValue = value.srShadingCorrectionRedColorMax.slNum;
				capabilitySlider[SliderType.RED][EProcessMode.E_PROCESS_MODE_COLOR].MinValue = value.srShadingCorrectionRedColorMin.slNum;
				capabilitySlider[SliderType.RED][EProcessMode.E_PROCESS_MODE_COLOR].StepValue = value.srShadingCorrectionRedColorStep.slNum;
				
				capabilitySlider[SliderType.RED][EProcessMode.E_PROCESS_MODE_MONO].MaxValue = value.srShadingCorrectionRedMonochromeMax.slNum;
				capabilitySlider[SliderType.RED][EProcessMode.E_PROCESS_MODE_MONO].MinValue = value.srShadingCorrectionRedMonochromeMin.slNum;
				capabilitySlider[SliderType.RED][EProcessMode.E_PROCESS_MODE_MONO].StepValue = value.srShadingCorrectionRedMonochromeStep.slNum;
				
				capabilitySlider[SliderType.BLUE][EProcessMode.E_PROCESS_MODE_COLOR].MaxValue = value.srShadingCorrectionBlueColorMax.slNum;
				capabilitySlider[SliderType.BLUE][EProcessMode.E_PROCESS_MODE_COLOR].MinValue = value.srShadingCorrectionBlueColorMin.slNum;
				capabilitySlider[SliderType.BLUE][EProcessMode.E_PROCESS_MODE_COLOR].StepValue = value.srShadingCorrectionBlueColorStep.slNum;
				
				capabilitySlider[SliderType.BLUE][EProcessMode.E_PROCESS_MODE_MONO].MaxValue = value.srShadingCorrectionBlueMonochromeMax.slNum;
				capabilitySlider[SliderType.BLUE][EProcessMode.E_PROCESS_MODE_MONO].MinValue = value.srShadingCorrectionBlueMonochromeMin.slNum;
				capabilitySlider[SliderType.BLUE][EProcessMode.E_PROCESS_MODE_MONO].StepValue = value.srShadingCorrectionBlueMonochromeStep.slNum;
				paletteViewChange?.Invoke();
			}
		}

		public ClassAdjustmentParameters AdjustParam
		{
			set
			{
				// The mode is stored first because updateSlider indexes the capability table by
				// ProcessMode.
				ProcessMode = value.eProcessMode;
				bool anyEnabled = false;
				// The check box is updated before the sliders because updateSlider reads its
				// checked state to decide enabling. The panel is enabled when the switch or either
				// slider is enabled.
				anyEnabled |= updateColorShadingCheckBox(value);
				anyEnabled |= updateSlider(SliderType.RED, value, setCapablityRedSlider, setEnableRedSlider, setAdjustparamRedSlider, setAdjustparamIdRedSlider);
				anyEnabled |= updateSlider(SliderType.BLUE, value, setCapablityBlueSlider, setEnableBlueSlider, setAdjustparamBlueSlider, setAdjustparamIdBlueSlider);
				setEnablePanel?.Invoke(anyEnabled);
				paletteViewChange?.Invoke();
				invalidate?.Invoke();
			}
		}

		/// <summary>
		/// View callbacks wired by the owning control; the capability setters take max, min and
		/// step in that order.
		/// </summary>
		public Action<int, int, int> setCapablityRedSlider;

		public Action<bool> setEnableRedSlider;

		public Action<SRATIONAL> setAdjustparamRedSlider;

		public Action<EAdjustmentParameters> setAdjustparamIdRedSlider;

		public Action<int, int, int> setCapablityBlueSlider;

		public Action<bool> setEnableBlueSlider;

		public Action<SRATIONAL> setAdjustparamBlueSlider;

		public Action<EAdjustmentParameters> setAdjustparamIdBlueSlider;

		public Action<bool> setCheckColorShadingCheckBox;

		public Action<bool> setEnableColorShadingCheckBox;

		public Action<bool> setEnablePanel;

		public Action paletteViewChange;

		public Action invalidate;

		/// <summary>
		/// Must be assigned before AdjustParam or a toggle: a null delegate gives a null bool?, and
		/// .Value then throws InvalidOperationException.
		/// </summary>
		public Func<bool> getCheckColorShadingCheckBox;

		/// <summary>
		/// Receives the parameter id and the new value when the user toggles the switch; the value
		/// object is disposed as soon as this call returns.
		/// </summary>
		public Action<EAdjustmentParameters, AdjustChangeParam> sendAdjustParamChangeMessage;

		/// <summary>
		/// Pushes one slider's range, id, enable state and value to the view, and returns whether
		/// the slider ended up enabled. For example, in COLOR mode with red ranges of 100, -100 and
		/// 1 and the box checked, the red slider gets (100, -100, 1) and is enabled; with all-zero
		/// ranges it is disabled even when the box is checked.
		/// </summary>
		private bool updateSlider(SliderType sliderType, ClassAdjustmentParameters adjustParam, Action<int, int, int> setCapablitySlider, Action<bool> setEnableSlider, Action<SRATIONAL> setAdjustparamSlider, Action<EAdjustmentParameters> setAdjustparamIdSlider)
		{
			setCapablitySlider?.Invoke(capabilitySlider[sliderType][ProcessMode].MaxValue, capabilitySlider[sliderType][ProcessMode].MinValue, capabilitySlider[sliderType][ProcessMode].StepValue);
			setAdjustparamIdSlider(capabilitySlider[sliderType][ProcessMode].AdjustmentParametersId);
			bool isChecked = (getCheckColorShadingCheckBox?.Invoke()).Value;
			bool isEnabled = capabilitySlider[sliderType][ProcessMode].isInvalidSlider() && isChecked;
			setEnableSlider(isEnabled);
			if (setAdjustparamSlider != null)
			{
				setAdjustparamSlider(getSliderAdjustParam(sliderType, adjustParam));
			}
			return isEnabled;
		}

		/// <summary>
		/// Selects the stored value by the mode carried in adjustParam rather than by ProcessMode;
		/// any mode other than COLOR or MONO yields default(SRATIONAL).
		/// </summary>
		private SRATIONAL getSliderAdjustParam(SliderType sliderType, ClassAdjustmentParameters adjustParam)
		{
			EProcessMode eProcessMode = adjustParam.eProcessMode;
			SRATIONAL result = default(SRATIONAL);
			if (sliderType == SliderType.BLUE && eProcessMode == EProcessMode.E_PROCESS_MODE_COLOR)
			{
				result = adjustParam.srShadingCorrectionBlueColor;
			}
			else if (sliderType == SliderType.BLUE && eProcessMode == EProcessMode.E_PROCESS_MODE_MONO)
			{
				result = adjustParam.srShadingCorrectionBlueMonochrome;
			}
			else if (sliderType == SliderType.RED && eProcessMode == EProcessMode.E_PROCESS_MODE_COLOR)
			{
				result = adjustParam.srShadingCorrectionRedColor;
			}
			else if (sliderType == SliderType.RED && eProcessMode == EProcessMode.E_PROCESS_MODE_MONO)
			{
				result = adjustParam.srShadingCorrectionRedMonochrome;
			}
			return result;
		}

		/// <summary>
		/// Chooses the colour or the monochrome switch by the mode in value, and every non-COLOR
		/// mode takes the monochrome branch. The check state is only pushed when the switch is
		/// supported and IsFieldPresentsOrg reports the field, so otherwise the box keeps its
		/// previous check. The box is enabled exactly when the switch is supported, which is also
		/// the return value.
		/// </summary>
		private bool updateColorShadingCheckBox(ClassAdjustmentParameters value)
		{
			bool isSupported = value.eProcessMode == EProcessMode.E_PROCESS_MODE_COLOR ? capabilitycolorShadingSwitchColor : capabilitycolorShadingSwitchMono;
			bool isChecked = false;
			EAdjustmentParameters id;
			if (value.eProcessMode == EProcessMode.E_PROCESS_MODE_COLOR)
			{
				isSupported = capabilitycolorShadingSwitchColor;
				id = EAdjustmentParameters.E_FID_bShadingCorrectionSwitchColor;
				isChecked = value.bShadingCorrectionSwitchColor;
			}
			else
			{
				isSupported = capabilitycolorShadingSwitchMono;
				id = EAdjustmentParameters.E_FID_bShadingCorrectionSwitchMonochrome;
				isChecked = value.bShadingCorrectionSwitchMonochrome;
			}
			if (isSupported && LanveNor.Manager.ImageProcessingManager.SetAdjustmentParameters.IsFieldPresentsOrg(value, id))
			{
				setCheckColorShadingCheckBox?.Invoke(isChecked);
			}
			setEnableColorShadingCheckBox?.Invoke(isSupported);
			return isSupported;
		}

		/// <summary>
		/// Handles a user toggle: it re-enables each slider by the same rule as updateSlider, then
		/// sends the switch value under the id for the current ProcessMode and disposes the message
		/// object.
		/// </summary>
		public void ColorShading_CheckedChanged(object sender, EventArgs e)
		{
			bool value = (getCheckColorShadingCheckBox?.Invoke()).Value;
			bool enabled = capabilitySlider[SliderType.BLUE][ProcessMode].isInvalidSlider() && value;
			bool enabled2 = capabilitySlider[SliderType.RED][ProcessMode].isInvalidSlider() && value;
			setEnableRedSlider?.Invoke(enabled2);
			setEnableBlueSlider?.Invoke(enabled);
			AdjustChangeParam adjustChangeParam = new AdjustChangeParam
			{
				bValue = value
			};
			EAdjustmentParameters arg = ((ProcessMode == EProcessMode.E_PROCESS_MODE_COLOR) ? EAdjustmentParameters.E_FID_bShadingCorrectionSwitchColor : EAdjustmentParameters.E_FID_bShadingCorrectionSwitchMonochrome);
			sendAdjustParamChangeMessage?.Invoke(arg, adjustChangeParam);
			adjustChangeParam.Dispose();
		}
	}
}
