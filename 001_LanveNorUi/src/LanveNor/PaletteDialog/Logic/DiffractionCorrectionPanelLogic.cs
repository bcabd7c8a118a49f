/*
 * Drives the diffraction-correction check box of a palette panel for colour and monochrome
 * processing. DataManage keeps, for each mode, the parameter id, whether the switch is supported
 * and the stored switch value, and it exposes the entry for its current mode. CapabilityData fills
 * in support for each mode. AdjustParam then selects the mode, stores the incoming value, updates
 * the check box and enables the panel from it. DiffractionCorrection_CheckedChanged sends the
 * user's new value under the current mode's id.
 */
using System;
using System.Collections.Generic;
using LanveNor.Common;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.AdustPalette;

namespace LanveNor.PaletteDialog.Logic
{
	internal class DiffractionCorrectionPanelLogic
	{
		/// <summary>
		/// Its properties all read datas[mode], so mode must be one of the two keys added in the
		/// constructor, or a KeyNotFoundException follows; the private setters discard any value.
		/// </summary>
		private class DataManage
		{
			public class DiffractionDatamanage
			{
				public EAdjustmentParameters id;

				public bool capability;

				public bool adjustParam;
			}

			public EProcessMode mode;

			public Dictionary<EProcessMode, DiffractionDatamanage> datas;

			public EAdjustmentParameters ID
			{
				get
				{
					return datas[mode].id;
				}
				private set
				{
				}
			}

			public bool Capability
			{
				get
				{
					return datas[mode].capability;
				}
				private set
				{
				}
			}

			public bool AdjustParam
			{
				get
				{
					return datas[mode].adjustParam;
				}
				private set
				{
				}
			}
		}

		private EProcessMode processModeAdjust;

		private DataManage dataManage;

		/// <summary>
		/// Effective mode: the value from the last AdjustParam when ProcessModeLogic is Both;
		/// otherwise COLOR when ProcessModeLogic equals its enum's default value and MONO for any
		/// other value.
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

		public Action paletteViewChange;

		public Action<bool> setPaletteEnable;

		public Action invalidate;

		public Func<bool> getDiffractionCorrectionCheckBoxEnable;

		public Func<bool> getDiffractionCorrectionCheckBoxCheckd;

		public Action<bool> setDiffractionCorrectionCheckBoxEnable;

		public Action<bool> setDiffractionCorrectionCheckBoxChecked;

		public EPaletteProcessMode ProcessModeLogic = EPaletteProcessMode.E_PROCESS_MODE_Both;

		/// <summary>
		/// Only fills the capability flags and does not refresh the view, so they take effect at
		/// the next AdjustParam.
		/// </summary>
		public ClassDllCapabilityData CapabilityData
		{
			set
			{
				dataManage.datas[EProcessMode.E_PROCESS_MODE_COLOR].capability = value.bDiffractionSwitchColor;
				dataManage.datas[EProcessMode.E_PROCESS_MODE_MONO].capability = value.bDiffractionSwitchMonochrome;
			}
		}

		public ClassAdjustmentParameters AdjustParam
		{
			set
			{
				bool paletteEnable = false;
				ProcessMode = value.eProcessMode;
				// dataManage.mode must follow ProcessMode so that the ID, Capability and
				// AdjustParam reads below use this mode's entry.
				dataManage.mode = ProcessMode;
				dataManage.datas[ProcessMode].adjustParam = ((ProcessMode == EProcessMode.E_PROCESS_MODE_COLOR) ? value.bDiffractionSwitchColor : value.bDiffractionSwitchMonochrome);
				if (dataManage.datas[ProcessMode].capability)
				{
					setPaletteEnable(true);
				}
				UpdateDiffractionCorrectionCheck(value);
				// Reads back the enable state just set on the check box, so
				// getDiffractionCorrectionCheckBoxEnable must be assigned, or .Value throws.
				paletteEnable |= (getDiffractionCorrectionCheckBoxEnable?.Invoke()).Value;
				setPaletteEnable?.Invoke(paletteEnable);
				paletteViewChange?.Invoke();
				invalidate?.Invoke();
			}
		}

		/// <summary>
		/// Builds the two per-mode entries with their parameter ids; capability and the stored
		/// value start as false.
		/// </summary>
		public DiffractionCorrectionPanelLogic()
		{
			dataManage = new DataManage
			{
				datas = new Dictionary<EProcessMode, DataManage.DiffractionDatamanage>
				{
					{
						EProcessMode.E_PROCESS_MODE_COLOR,
						new DataManage.DiffractionDatamanage
						{
							id = EAdjustmentParameters.E_FID_bDiffractionSwitchColor
						}
					},
					{
						EProcessMode.E_PROCESS_MODE_MONO,
						new DataManage.DiffractionDatamanage
						{
							id = EAdjustmentParameters.E_FID_bDiffractionSwitchMonochrome
						}
					}
				}
			};
		}

		/// <summary>
		/// Pushes the stored value only when IsFieldPresentsOrg reports the field and the switch is
		/// supported, and otherwise leaves the check untouched; the enabled state always follows
		/// capability.
		/// </summary>
		private void UpdateDiffractionCorrectionCheck(ClassAdjustmentParameters adjustmentParameters)
		{
			if (LanveNor.Manager.ImageProcessingManager.SetAdjustmentParameters.IsFieldPresentsOrg(adjustmentParameters, dataManage.ID) && dataManage.Capability)
			{
				setDiffractionCorrectionCheckBoxChecked?.Invoke(dataManage.AdjustParam);
			}
			setDiffractionCorrectionCheckBoxEnable?.Invoke(dataManage.Capability);
		}

		/// <summary>
		/// Sends the value under the id of the mode set by the last AdjustParam;
		/// getDiffractionCorrectionCheckBoxCheckd must be assigned, or .Value throws.
		/// </summary>
		public void DiffractionCorrection_CheckedChanged(object sender, EventArgs e)
		{
			AdjustChangeParam adjustChangeParam = new AdjustChangeParam
			{
				bValue = (getDiffractionCorrectionCheckBoxCheckd?.Invoke()).Value
			};
			sendAdjustParamChangeMessage?.Invoke(dataManage.ID, adjustChangeParam);
			adjustChangeParam.Dispose();
		}

		public Action<EAdjustmentParameters, AdjustChangeParam> sendAdjustParamChangeMessage;
	}
}
