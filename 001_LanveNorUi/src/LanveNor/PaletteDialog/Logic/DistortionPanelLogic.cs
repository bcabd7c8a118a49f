/*
 * Drives the lens-distortion section of a palette. For both the color and the monochrome mode it
 * keeps a lens-profile switch and a profile slider, and it pushes UI state out through delegate
 * fields that the view assigns. CapabilityData stores each mode's switch availability and slider
 * range. AdjustParam then stores both modes' current values, picks the active mode, and works out
 * the checkbox, slider and panel state before asking for a redraw. AdjustParam reads the stored
 * capabilities, so set CapabilityData first; until then the switch reads as unavailable and the
 * range as all zero, which leaves the panel disabled. LensProfile_CheckedChanged reports user
 * toggles back as an adjustment change for the active mode's switch.
 */
using LanveNor.Common;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.AdustPalette;
using System;
using System.Collections.Generic;


namespace LanveNor.PaletteDialog.Logic
{
    class DistortionPanelLogic
    {
        /// <summary>
        /// Mode taken from the last AdjustParam; ProcessMode uses it only when the palette allows
        /// both modes.
        /// </summary>
        EProcessMode processModeAdjust;

        DataManage datas;

        /// <summary>
        /// Receives max, min and step, in that order, for the slider of the active mode.
        /// </summary>
        public Action<int, int, int> setDistortionSliderCapability;

        public Action<ClassAdjustmentParameters.SRATIONAL> setDistortionSliderAdjust;

        public Action<EAdjustmentParameters> setDistortionSliderId;

        public Action<bool> setDistortionSliderEnabled;

        public Action<bool> setLensProfileChecked;

        public Func<bool> getLensProfileChecked;

        public Action<bool> setLensProfileEnabled;

        public Action<EAdjustmentParameters, AdjustChangeParam> sendAdjustParamChangeMessage;

        public Action<bool> setPanelEnabled;

        public Action paletteViewChange;

        public Action invalidate;

        EProcessMode ProcessMode
        {
            get
            {
                // With both modes allowed, the mode from the last adjustments wins; otherwise the
                // palette's fixed mode overrides it, colour mapping to color and anything else
                // to mono.
                return ProcessModeLogic == EPaletteProcessMode.E_PROCESS_MODE_Both ? processModeAdjust : (ProcessModeLogic == EPaletteProcessMode.E_PROCESS_MODE_COLOR ? EProcessMode.E_PROCESS_MODE_COLOR : EProcessMode.E_PROCESS_MODE_MONO);
            }
            set
            {
                processModeAdjust = value;
            }
        }
        public EPaletteProcessMode ProcessModeLogic = EPaletteProcessMode.E_PROCESS_MODE_Both;

        public DistortionPanelLogic()
        {
            // Only the color and mono keys exist, so every DataManage accessor throws
            // KeyNotFoundException if mode is anything else.
            datas = new DataManage
            {
                distortionDatas = new Dictionary<EProcessMode, DataManage.DistortionData>
                {
                    { EProcessMode.E_PROCESS_MODE_COLOR, new DataManage.DistortionData
                    {
                        switchColor = new DataManage.DistortionData.SwitchColor
                        {
                            Id = EAdjustmentParameters.E_FID_bDistortionProfileSwitchColor
                        },
                        profileControl = new DataManage.DistortionData.ProfileControl
                        {
                            Id = EAdjustmentParameters.E_FID_srDistortionProfileControlColor
                        }
                    } },
                    { EProcessMode.E_PROCESS_MODE_MONO, new DataManage.DistortionData
                    {
                        switchColor = new DataManage.DistortionData.SwitchColor
                        {
                            Id = EAdjustmentParameters.E_FID_bDistortionProfileSwitchMonochrome
                        },
                        profileControl = new DataManage.DistortionData.ProfileControl
                        {
                            Id = EAdjustmentParameters.E_FID_srDistortionProfileControlMonochrome
                        }
                    }  }
                }
            };
        }

        public ClassAdjustmentParameters AdjustParam
        {
            set
            {
                // The next line reads back through the ProcessMode getter, so a fixed palette mode
                // wins: with ProcessModeLogic set to color and eProcessMode mono, datas.mode
                // becomes color.
                ProcessMode = value.eProcessMode;

                datas.mode = ProcessMode;

                // Both modes are stored every time; the DataManage accessors used below read only
                // the entry for datas.mode.
                datas.distortionDatas[EProcessMode.E_PROCESS_MODE_COLOR].profileControl.Adjust = value.srDistortionProfileControlColor;
                datas.distortionDatas[EProcessMode.E_PROCESS_MODE_COLOR].switchColor.adjust = value.bDistortionProfileSwitchColor;
                datas.distortionDatas[EProcessMode.E_PROCESS_MODE_MONO].profileControl.Adjust = value.srDistortionProfileControlMonochrome;
                datas.distortionDatas[EProcessMode.E_PROCESS_MODE_MONO].switchColor.adjust = value.bDistortionProfileSwitchMonochrome;

                // スイッチ
                bool bSwitchCheck = false;
                bool bSliderEnable = false;
                bool bSwitchAdjust = false;
                // With no switch capability, or with the correction effect off, the checkbox ends
                // up unchecked and disabled.
                if (datas.switchCapability && value.bDistCorrectionEffect)
                {
                    // When turning the correction off is allowed, the user may toggle the
                    // checkbox. It shows the stored switch value only if IsFieldPresentsOrg
                    // accepts the switch id for this parameter set; otherwise it shows unchecked.
                    if (value.bDistortionAllowedOFF)
                    {
                        bSliderEnable = true;
                        if (SetAdjustmentParameters.IsFieldPresentsOrg(value, datas.switchId))
                        {
                            bSwitchAdjust = datas.switchAdjust;
                        }
                    }
                    else
                    {
                        // Turning off is not allowed, so the checkbox is shown checked but stays
                        // disabled and the user cannot clear it.
                        bSwitchAdjust = true;
                    }
                }
                setLensProfileChecked?.Invoke(bSwitchAdjust);
                setLensProfileEnabled?.Invoke(bSliderEnable);

                // スライダー
                bool bSliderViewEnable = false;
                if (datas.isValidSliderCapability() && value.bDistCorrectionEffect)
                {
                    // Called without a null check, so this delegate must be assigned whenever a
                    // valid range exists and the correction effect is on.
                    setDistortionSliderCapability(datas.profileMax, datas.profileMin, datas.profileStep);

                    if (SetAdjustmentParameters.IsFieldPresentsOrg(value, datas.profileId))
                    {
                        setDistortionSliderAdjust?.Invoke(datas.profileAdjust);
                        setDistortionSliderId?.Invoke(datas.profileId);
                        // The slider is usable only if turning off is allowed and the switch is
                        // on. For example, allowed-off true with the switch stored false shows the
                        // value but disables the slider, and allowed-off false always disables it.
                        bSliderViewEnable = value.bDistortionAllowedOFF && bSwitchAdjust;
                    }
                }

                // パレット有効状態
                bool bPanelEnableEnabled = datas.isValidSliderCapability() || datas.switchCapability;

                setDistortionSliderEnabled?.Invoke(bSliderViewEnable);
                // The panel stays enabled when either capability exists, even if the correction
                // effect is off and both controls are disabled.
                setPanelEnabled?.Invoke(bPanelEnableEnabled);

                // パレット再描画
                paletteViewChange?.Invoke();
                invalidate?.Invoke();
            }
        }

        public ClassDllCapabilityData CapabilityData
        {
            set
            {
                // Only the slNum part of each rational limit is kept as the slider range.
                datas.distortionDatas[EProcessMode.E_PROCESS_MODE_COLOR].switchColor.capability = value.bDistortionProfileSwitchColor;
                datas.distortionDatas[EProcessMode.E_PROCESS_MODE_COLOR].profileControl.Max = value.srDistortionProfileControlColorMax.slNum;
                datas.distortionDatas[EProcessMode.E_PROCESS_MODE_COLOR].profileControl.Min = value.srDistortionProfileControlColorMin.slNum;
                datas.distortionDatas[EProcessMode.E_PROCESS_MODE_COLOR].profileControl.Step = value.srDistortionProfileControlColorStep.slNum;
                datas.distortionDatas[EProcessMode.E_PROCESS_MODE_MONO].switchColor.capability = value.bDistortionProfileSwitchMonochrome;
                datas.distortionDatas[EProcessMode.E_PROCESS_MODE_MONO].profileControl.Max = value.srDistortionProfileControlMonochromeMax.slNum;
                datas.distortionDatas[EProcessMode.E_PROCESS_MODE_MONO].profileControl.Min = value.srDistortionProfileControlMonochromeMin.slNum;
                datas.distortionDatas[EProcessMode.E_PROCESS_MODE_MONO].profileControl.Step = value.srDistortionProfileControlMonochromeStep.slNum;
            }
        }

        public void LensProfile_CheckedChanged(object sender, EventArgs e)
        {
            var lensProfileChecked = getLensProfileChecked?.Invoke();
            // .Value throws if getLensProfileChecked is unassigned, so the view must set it before
            // wiring up this handler.
            var isChecked = lensProfileChecked.Value;

            // Slider enablement follows the checkbox directly here, without the allowed-off and
            // field checks that AdjustParam makes.
            setDistortionSliderEnabled?.Invoke(isChecked);

            var param = new AdjustChangeParam
            {
                bValue = isChecked
            };
            // Sent with the switch id of the mode chosen by the last AdjustParam; the stored
            // switch value itself is not updated until the next AdjustParam.
            sendAdjustParamChangeMessage?.Invoke(datas.switchId, param);
            // The parameter is disposed as soon as the callback returns, so the receiver must
            // finish with it during the call.
            param.Dispose();
        }

        /// <summary>
        /// Per-mode store whose properties each read the entry for mode, so callers see the active
        /// mode's values without indexing the dictionary themselves.
        /// </summary>
        public class DataManage
        {
            public EProcessMode mode;

            public Dictionary<EProcessMode, DistortionData> distortionDatas;

            public bool switchCapability
            {
                get
                {
                    return distortionDatas[mode].switchColor.capability;
                }
            }

            public bool switchAdjust
            {
                get
                {
                    return distortionDatas[mode].switchColor.adjust;
                }
            }

            public EAdjustmentParameters switchId
            {
                get
                {
                    return distortionDatas[mode].switchColor.Id;
                }
            }

            public EAdjustmentParameters profileId
            {
                get
                {
                    return distortionDatas[mode].profileControl.Id;
                }
            }

            public int profileMax
            {
                get
                {
                    return distortionDatas[mode].profileControl.Max;
                }
            }

            public int profileMin
            {
                get
                {
                    return distortionDatas[mode].profileControl.Min;
                }
            }

            public int profileStep
            {
                get
                {
                    return distortionDatas[mode].profileControl.Step;
                }
            }

            public ClassAdjustmentParameters.SRATIONAL profileAdjust
            {
                get
                {
                    return distortionDatas[mode].profileControl.Adjust;
                }
            }

            public bool isValidSliderCapability()
            {
                bool isValid = true;

                // A range counts as absent only when max, min and step are all zero; for example,
                // max 0, min -10, step 1 is still valid.
                if (profileMax == 0 && profileMin == 0 && profileStep == 0)
                {
                    isValid = false;
                }

                return isValid;
            }

            /// <summary>
            /// One mode's pair of controls, the lens-profile switch and the profile slider, each
            /// tagged with the parameter id it reports under.
            /// </summary>
            public class DistortionData
            {
                public SwitchColor switchColor = new SwitchColor();
                public ProfileControl profileControl = new ProfileControl();

                public class SwitchColor
                {
                    public EAdjustmentParameters Id;
                    public bool adjust;
                    public bool capability;
                }

                public class ProfileControl
                {
                    public EAdjustmentParameters Id;
                    public int Max;
                    public int Min;
                    public int Step;

                    /// <summary>
                    /// Current slider value, passed on unchanged to setDistortionSliderAdjust.
                    /// </summary>
                    public ClassAdjustmentParameters.SRATIONAL Adjust;
                }
            }
        }
    }
}
