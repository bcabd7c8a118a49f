/*
 * Moves image-adjustment settings between a float struct and the class that holds rationals,
 * fixed-point channels and field-presence bits, and loads the class from camera tags read out of
 * an image file. The two struct-to-class methods walk the items in a fixed order. For each item
 * they test a capability gate (nonzero step numerator, differing Max and Min, a true flag or a
 * nonzero value), convert the struct value to the class representation, and store it and call
 * SetFieldPresents only when it differs. AdjustmentParametersManagementBitFirstGeneration instead
 * clears the presence words, sets bits from capability data alone, then copies them into the Org
 * fields. AdjustmentParametersStrucClassDataTotFloatData copies class values back into the struct,
 * and getCameraAdjustInfo reads tags according to the file version and type.
 */
using System;

//本プロジェクト内
using IPManager = LanveNor.Manager.ImageProcessingManager;
using FPManager = LanveNor.Manager.FileIOManager;
using SCCommon = LanveNor.Common;

namespace LanveNor.Main.MainProcess
{
    /// <summary>
    /// 現像パラメータを設定するメソッド
    /// </summary>
    public class SetAdjustmentParametersUI
    {
        /// <summary>
        /// 画像パラメータ構造体(float)の値をクラスに代入し、変更された項目のビットをたてる
		///　clAdjustment	:[I/O]画像パラメータ クラス参照
        /// stAdjustment	:[I  ]画像パラメータ 構造体参照
        /// clsDllCapability:[I  ]DLL能力の設定値格納ｸﾗｽ参照
        /// </summary>
        public static void AdjustmentParametersStructFloatDataToClassData(IPManager.ClassAdjustmentParameters clAdjustment, IPManager.StructAdjustmentParametersFloat stAdjustment, IPManager.ClassDllCapabilityData clsDllCapability)
        {
            // Items follow one pattern: test the capability gate, convert the struct value,
            // compare it with the class, and store and mark only on a difference. An unchanged
            // value therefore leaves its presence bit as it was, so the bits record which items
            // this call actually changed. Rotation, sensor model, process version, ISO and flash
            // have no capability gate at all. Rotation is compared through ushort on both sides,
            // so the struct's number and the class enum meet at the same width.
            if ((ushort)clAdjustment.eRotate != (ushort)stAdjustment.eRotate)
            {
                //回転画像の場合は、回転値が必ず入っているので、
                //初期値(0)だった場合は上書きする
                if (clAdjustment.eRotate == SCCommon.ERotate.E_ROTATE_0)
                {
                    clAdjustment.eRotate = SCCommon.ERotate.E_ROTATE_90CW;
                }
                // The struct value passes through ushort before becoming the enum, so only its low
                // 16 bits reach the class.
                clAdjustment.eRotate = (SCCommon.ERotate)(ushort)(stAdjustment.eRotate);
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_eRotate);     // １ビットのセット
            }
            // Sensor model uses the same ushort comparison. For example, struct 5 against class 5
            // leaves the class and its bit alone, while struct 6 stores 6 and marks
            // E_FID_eSensorModel.
            if ((ushort)clAdjustment.eSensorModel != (ushort)stAdjustment.eSensorModel)
            {
                // No capability data limits which sensor model value is accepted; whatever the
                // struct holds is stored.
                clAdjustment.eSensorModel = (SCCommon.ESensorModel)(ushort)(stAdjustment.eSensorModel);
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_eSensorModel);     // １ビットのセット
            }
            // Process version is compared as a full 64-bit value, because the struct already holds
            // it as ulong. Casting the class enum to ulong keeps every bit, so versions that
            // differ only in their lower parts still count as changed.
            if ((ulong)clAdjustment.eProcessVersion != stAdjustment.eProcessVersion)
            {
                clAdjustment.eProcessVersion = (SCCommon.EProcessVersion)(ulong)(stAdjustment.eProcessVersion);
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_eProcessVersion);     // １ビットのセット
            }
            // The same (uint) cast is applied in the comparison and in the store, so both see the
            // same converted number. If the struct value carries a fraction, the cast drops it:
            // 400.7 compares and stores as 400.
            if (clAdjustment.ulIsoSpeed != (uint)stAdjustment.ulIsoSpeed)
            {
                clAdjustment.ulIsoSpeed = (uint)stAdjustment.ulIsoSpeed;
                // The noise items further down read ulIsoSpeed through CheckIsoSpeed, so they see
                // the ISO stored here.
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_ulIsoSpeed);     // １ビットのセット
            }
            // The struct encodes flash as 0 or 1, and the condition is true when the two sides
            // disagree. Any other struct value also counts as a difference, and the branch then
            // stores false. So a struct value of 2 clears the flag and marks it again on every
            // call: class true gives 2 != 1, and class false gives 2 != 0.
            if ((clAdjustment.bFlash == true && stAdjustment.usFlash != 1) ||
                (clAdjustment.bFlash == false && stAdjustment.usFlash != 0))
            {
                if (stAdjustment.usFlash == 1)
                {
                    clAdjustment.bFlash = true;
                }
                else
                {
                    clAdjustment.bFlash = false;
                }
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_bFlash);     // １ビットのセット
            }
            // Process mode is copied only when the capability data reports a nonzero process mode.
            // With 0, the class keeps its mode and no bit is set, even if the struct differs.
            if (clsDllCapability.usProcessMode != 0)
            {
                if ((ushort)clAdjustment.eProcessMode != (ushort)stAdjustment.eProcessMode)
                {
                    clAdjustment.eProcessMode = (SCCommon.EProcessMode)(ushort)(stAdjustment.eProcessMode);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_eProcessMode);     // １ビットのセット
                }
            }
            // calSRATIONAL holds the converted value of the current item only for the comparison.
            // Each block overwrites it, so nothing carries over between items.
            IPManager.ClassAdjustmentParameters.SRATIONAL calSRATIONAL;
            // クラスに入れる前に正しい値にする
            if (clsDllCapability.srExposureColorStep.slNum != 0)
            {
                calSRATIONAL = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srExposureColor, clsDllCapability.srExposureColorStep);
                if ((clAdjustment.srExposureColor.slDen != calSRATIONAL.slDen) ||
                        (clAdjustment.srExposureColor.slNum != calSRATIONAL.slNum))
                {
                    clAdjustment.srExposureColor = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srExposureColor, clsDllCapability.srExposureColorStep);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srExposureColor);     // １ビットのセット
                }
            }
            // Contrast is gated by its own step. With a zero step numerator the struct's contrast
            // is ignored and the class keeps its value, even when the two disagree.
            if (clsDllCapability.srContrastColorStep.slNum != 0)
            {
                calSRATIONAL = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srContrastColor, clsDllCapability.srContrastColorStep);
                if (clAdjustment.srContrastColor.slDen != calSRATIONAL.slDen ||
                    clAdjustment.srContrastColor.slNum != calSRATIONAL.slNum)
                {
                    clAdjustment.srContrastColor = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srContrastColor, clsDllCapability.srContrastColorStep);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srContrastColor);     // １ビットのセット
                }
            }
            // Shadow, highlight, saturation and sharpness repeat the exposure pattern, each
            // converted with the step of its own item. Passing another item's step would change
            // how this item's float becomes a rational.
            if (clsDllCapability.srShadowColorStep.slNum != 0)
            {
                calSRATIONAL = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srShadowColor, clsDllCapability.srShadowColorStep);
                if (clAdjustment.srShadowColor.slDen != calSRATIONAL.slDen ||
                    clAdjustment.srShadowColor.slNum != calSRATIONAL.slNum)
                {
                    clAdjustment.srShadowColor = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srShadowColor, clsDllCapability.srShadowColorStep);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srShadowColor);     // １ビットのセット
                }
            }
            if (clsDllCapability.srHighlightColorStep.slNum != 0)
            {
                calSRATIONAL = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srHighlightColor, clsDllCapability.srHighlightColorStep);
                if (clAdjustment.srHighlightColor.slDen != calSRATIONAL.slDen ||
                    clAdjustment.srHighlightColor.slNum != calSRATIONAL.slNum)
                {
                    clAdjustment.srHighlightColor = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srHighlightColor, clsDllCapability.srHighlightColorStep);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srHighlightColor);     // １ビットのセット
                }
            }
            if (clsDllCapability.srSaturationColorStep.slNum != 0)
            {
                calSRATIONAL = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srSaturationColor, clsDllCapability.srSaturationColorStep);
                if (clAdjustment.srSaturationColor.slDen != calSRATIONAL.slDen ||
                    clAdjustment.srSaturationColor.slNum != calSRATIONAL.slNum)
                {
                    clAdjustment.srSaturationColor = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srSaturationColor, clsDllCapability.srSaturationColorStep);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srSaturationColor);     // １ビットのセット
                }
            }
            if (clsDllCapability.srSharpnessColorStep.slNum != 0)
            {
                calSRATIONAL = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srSharpnessColor, clsDllCapability.srSharpnessColorStep);
                if (clAdjustment.srSharpnessColor.slDen != calSRATIONAL.slDen ||
                    clAdjustment.srSharpnessColor.slNum != calSRATIONAL.slNum)
                {
                    clAdjustment.srSharpnessColor = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srSharpnessColor, clsDllCapability.srSharpnessColorStep);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srSharpnessColor);     // １ビットのセット
                }
            }
            if (clsDllCapability.srX3FillLightColorStep.slNum != 0)
            {
                calSRATIONAL = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srX3FillLightColor, clsDllCapability.srX3FillLightColorStep);
                if (clAdjustment.srX3FillLightColor.slDen != calSRATIONAL.slDen ||
                    clAdjustment.srX3FillLightColor.slNum != calSRATIONAL.slNum)
                {
                    clAdjustment.srX3FillLightColor = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srX3FillLightColor, clsDllCapability.srX3FillLightColorStep);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srX3FillLightColor);     // １ビットのセット
                }
            }
            // The monochrome items repeat the color pattern with their own steps. Each item is
            // gated independently, so a capability set may allow a color item and not its
            // monochrome partner, or the reverse.
            if (clsDllCapability.srExposureMonochromeStep.slNum != 0)
            {
                calSRATIONAL = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srExposureMonochrome, clsDllCapability.srExposureMonochromeStep);
                if (clAdjustment.srExposureMonochrome.slDen != calSRATIONAL.slDen ||
                    clAdjustment.srExposureMonochrome.slNum != calSRATIONAL.slNum)
                {
                    clAdjustment.srExposureMonochrome = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srExposureMonochrome, clsDllCapability.srExposureMonochromeStep);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srExposureMonochrome);     // １ビットのセット
                }
            }
            if (clsDllCapability.srContrastMonochromeStep.slNum != 0)
            {
                calSRATIONAL = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srContrastMonochrome, clsDllCapability.srContrastMonochromeStep);
                if (clAdjustment.srContrastMonochrome.slDen != calSRATIONAL.slDen ||
                    clAdjustment.srContrastMonochrome.slNum != calSRATIONAL.slNum)
                {
                    clAdjustment.srContrastMonochrome = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srContrastMonochrome, clsDllCapability.srContrastMonochromeStep);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srContrastMonochrome);     // １ビットのセット
                }
            }
            if (clsDllCapability.srShadowMonochromeStep.slNum != 0)
            {
                calSRATIONAL = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srShadowMonochrome, clsDllCapability.srShadowMonochromeStep);
                if (clAdjustment.srShadowMonochrome.slDen != calSRATIONAL.slDen ||
                    clAdjustment.srShadowMonochrome.slNum != calSRATIONAL.slNum)
                {
                    clAdjustment.srShadowMonochrome = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srShadowMonochrome, clsDllCapability.srShadowMonochromeStep);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srShadowMonochrome);     // １ビットのセット
                }
            }
            if (clsDllCapability.srHighlightMonochromeStep.slNum != 0)
            {
                calSRATIONAL = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srHighlightMonochrome, clsDllCapability.srHighlightMonochromeStep);
                if (clAdjustment.srHighlightMonochrome.slDen != calSRATIONAL.slDen ||
                    clAdjustment.srHighlightMonochrome.slNum != calSRATIONAL.slNum)
                {
                    clAdjustment.srHighlightMonochrome = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srHighlightMonochrome, clsDllCapability.srHighlightMonochromeStep);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srHighlightMonochrome);     // １ビットのセット
                }
            }
            if (clsDllCapability.srSharpnessMonochromeStep.slNum != 0)
            {
                calSRATIONAL = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srSharpnessMonochrome, clsDllCapability.srSharpnessMonochromeStep);
                if (clAdjustment.srSharpnessMonochrome.slDen != calSRATIONAL.slDen ||
                    clAdjustment.srSharpnessMonochrome.slNum != calSRATIONAL.slNum)
                {
                    clAdjustment.srSharpnessMonochrome = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srSharpnessMonochrome, clsDllCapability.srSharpnessMonochromeStep);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srSharpnessMonochrome);     // １ビットのセット
                }
            }
            if (clsDllCapability.srX3FillLightMonochromeStep.slNum != 0)
            {
                calSRATIONAL = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srX3FillLightMonochrome, clsDllCapability.srX3FillLightMonochromeStep);
                if (clAdjustment.srX3FillLightMonochrome.slDen != calSRATIONAL.slDen ||
                    clAdjustment.srX3FillLightMonochrome.slNum != calSRATIONAL.slNum)
                {
                    clAdjustment.srX3FillLightMonochrome = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srX3FillLightMonochrome, clsDllCapability.srX3FillLightMonochromeStep);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srX3FillLightMonochrome);     // １ビットのセット
                }
            }
            // Highlight correction is a single item with no color and monochrome pair, gated by
            // its own step.
            if (clsDllCapability.srHighlightCorrectionStep.slNum != 0)
            {
                calSRATIONAL = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srHighlightCorrection, clsDllCapability.srHighlightCorrectionStep);
                if (clAdjustment.srHighlightCorrection.slDen != calSRATIONAL.slDen ||
                    clAdjustment.srHighlightCorrection.slNum != calSRATIONAL.slNum)
                {
                    clAdjustment.srHighlightCorrection = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srHighlightCorrection, clsDllCapability.srHighlightCorrectionStep);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srHighlightCorrection);     // １ビットのセット
                }
            }
            // Color adjustment channels are fixed point: the float is multiplied by 32768 and
            // truncated to ushort. For example, 1.0 gives 32768, 0.75 gives 24576, and 0.50002
            // gives 16384.65, which becomes 16384. A channel counts as supported only when its Max
            // and Min differ; equal bounds skip it.
            if (clsDllCapability.usColorAdjustRedMax != clsDllCapability.usColorAdjustRedMin)
            {
                // The comparison converts the same way as the store. Floats that truncate to the
                // same integer, such as 0.5 and 0.50002, are therefore treated as unchanged and
                // leave the bit alone.
                if (clAdjustment.usColorAdjustRed != (ushort)(stAdjustment.usColorAdjustRed * 32768))
                {
                    clAdjustment.usColorAdjustRed = (ushort)(stAdjustment.usColorAdjustRed * 32768);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_usColorAdjustRed);     // １ビットのセット
                }
            }
            // Green and blue repeat the red rule. Each channel is gated and compared on its own,
            // so one can be marked without the others.
            if (clsDllCapability.usColorAdjustGreenMax != clsDllCapability.usColorAdjustGreenMin)
            {
                if (clAdjustment.usColorAdjustGreen != (ushort)(stAdjustment.usColorAdjustGreen * 32768))
                {
                    clAdjustment.usColorAdjustGreen = (ushort)(stAdjustment.usColorAdjustGreen * 32768);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_usColorAdjustGreen);     // １ビットのセット
                }
            }
            if (clsDllCapability.usColorAdjustBlueMax != clsDllCapability.usColorAdjustBlueMin)
            {
                if (clAdjustment.usColorAdjustBlue != (ushort)(stAdjustment.usColorAdjustBlue * 32768))
                {
                    clAdjustment.usColorAdjustBlue = (ushort)(stAdjustment.usColorAdjustBlue * 32768);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_usColorAdjustBlue);     // １ビットのセット
                }
            }
            // The white balance preset is gated by a nonzero support mask from the capability
            // data.
            if (clsDllCapability.usWhiteBalancePreset != 0)
            {
                if ((ushort)clAdjustment.eWhiteBalancePreset != (ushort)stAdjustment.eWhiteBalancePreset)
                {
                    // The struct value is stored before the mask test, so the test below always
                    // checks the value just taken from the struct.
                    clAdjustment.eWhiteBalancePreset = (SCCommon.EWhiteBalancePreset)(ushort)(stAdjustment.eWhiteBalancePreset);
                    // Preset n maps to mask bit n-1. Preset 3 tests 1 << 2 = 4: with mask 0x0005
                    // the bit is set and the preset stays, and with mask 0x0003 it is clear and
                    // the preset becomes auto. Preset 0 gives a shift count of -1, which C# masks
                    // to 31; a ushort mask never has that bit, so it also becomes auto. The field
                    // is marked in both outcomes.
                    if ((clsDllCapability.usWhiteBalancePreset
                         & (1 << ((ushort)(clAdjustment.eWhiteBalancePreset) - 1))) <= 0)
                    {
                        // 非対応ならオートに
                        clAdjustment.eWhiteBalancePreset = SCCommon.EWhiteBalancePreset.E_WB_AUTO;
                    }
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_eWhiteBalancePreset);     // １ビットのセット
                }
            }
            // Color mode is considered only when its support mask is nonzero and the struct value
            // differs from the class.
            if (clsDllCapability.usColorMode != 0)
            {
                // カラーモードが乖離している場合のみ
                if ((ushort)clAdjustment.eColorMode != (ushort)stAdjustment.eColorMode)
                {
                    // Process Versionの判定結果により、使用可能な状態にあるかが変わるため、
                    // 使用可能状態にあるかを確認し、カラーモードを設定
                    if (!MainProcess.getInstance().checkColorModeProcessVersion(clAdjustment.eProcessVersion))
                    {
                        // 使用不可だった場合はメイン値を使用する
                        clAdjustment.eColorMode = SCCommon.EColorMode.E_COLOR_MODE_UNKNOWN;
                    }
                    else
                    {
                        // カラーモードを刷新して代入する
                        clAdjustment.eColorMode = (SCCommon.EColorMode)(ushort)(stAdjustment.eColorMode);
                        // A struct value of unknown is stored but not marked. Any other mode is
                        // tested against the mask the same way as the preset, mode n against bit
                        // n-1. An unsupported mode becomes standard before the field is marked.
                        if (clAdjustment.eColorMode != SCCommon.EColorMode.E_COLOR_MODE_UNKNOWN)
                        {
                            if ((clsDllCapability.usColorMode
                                 & (1 << ((ushort)(clAdjustment.eColorMode) - 1))) <= 0)
                            {
                                // はみ出してきた場合はNORMALに
                                clAdjustment.eColorMode = SCCommon.EColorMode.E_COLOR_MODE_STANDARD;
                            }
                            IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_eColorMode);     // １ビットのセット
                        }
                    }
                }
            }
            // クラスに入れる前に正しい値にする
            if (clsDllCapability.srChromaNoiseColorStep.slNum != 0)
            {
                // Chroma noise is converted and compared like the other rationals. The store also
                // needs CheckIsoSpeed to pass on the class as it is now, with ISO and process
                // version already copied above. If the check fails, the differing struct value is
                // dropped and no bit is set.
                calSRATIONAL = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srChromaNoiseColor, clsDllCapability.srChromaNoiseColorStep);
                if ((clAdjustment.srChromaNoiseColor.slDen != calSRATIONAL.slDen) ||
                        (clAdjustment.srChromaNoiseColor.slNum != calSRATIONAL.slNum))
                {
                    // CheckIsoSpeed is evaluated only after a difference is found, so an unchanged
                    // chroma value never calls it.
                    if (true == CheckIsoSpeed(clAdjustment))
                    {
                        clAdjustment.srChromaNoiseColor = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srChromaNoiseColor, clsDllCapability.srChromaNoiseColorStep);
                        IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srChromaNoiseColor);     // １ビットのセット
                    }
                }
            }
            // クラスに入れる前に正しい値にする
            if (clsDllCapability.srLumaNoiseColorStep.slNum != 0)
            {
                // Color luma noise uses the same ISO and process-version gate as chroma noise.
                calSRATIONAL = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srLumaNoiseColor, clsDllCapability.srLumaNoiseColorStep);
                if ((clAdjustment.srLumaNoiseColor.slDen != calSRATIONAL.slDen) ||
                        (clAdjustment.srLumaNoiseColor.slNum != calSRATIONAL.slNum))
                {
                    if (true == CheckIsoSpeed(clAdjustment))
                    {
                        clAdjustment.srLumaNoiseColor = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srLumaNoiseColor, clsDllCapability.srLumaNoiseColorStep);
                        IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srLumaNoiseColor);     // １ビットのセット
                    }
                }
            }
            // クラスに入れる前に正しい値にする
            if (clsDllCapability.srBandingNoiseColorStep.slNum != 0)
            {
                // Banding noise is stored whenever it differs, with no ISO gate.
                calSRATIONAL = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srBandingNoiseColor, clsDllCapability.srBandingNoiseColorStep);
                if ((clAdjustment.srBandingNoiseColor.slDen != calSRATIONAL.slDen) ||
                        (clAdjustment.srBandingNoiseColor.slNum != calSRATIONAL.slNum))
                {
                    clAdjustment.srBandingNoiseColor = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srBandingNoiseColor, clsDllCapability.srBandingNoiseColorStep);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srBandingNoiseColor);     // １ビットのセット
                }
            }
            // クラスに入れる前に正しい値にする
            if (clsDllCapability.srResidualColorStep.slNum != 0)
            {
                // Residual noise has its own capability step and, like banding, no ISO gate.
                calSRATIONAL = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srResidualColor, clsDllCapability.srResidualColorStep);
                if ((clAdjustment.srResidualColor.slDen != calSRATIONAL.slDen) ||
                        (clAdjustment.srResidualColor.slNum != calSRATIONAL.slNum))
                {
                    clAdjustment.srResidualColor = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srResidualColor, clsDllCapability.srResidualColorStep);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srResidualColor);     // １ビットのセット
                }
            }
            // クラスに入れる前に正しい値にする
            if (clsDllCapability.srLumaNoiseMonochromeStep.slNum != 0)
            {
                // On the monochrome side only luma noise goes through CheckIsoSpeed. There is no
                // monochrome chroma item.
                calSRATIONAL = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srLumaNoiseMonochrome, clsDllCapability.srLumaNoiseMonochromeStep);
                if ((clAdjustment.srLumaNoiseMonochrome.slDen != calSRATIONAL.slDen) ||
                        (clAdjustment.srLumaNoiseMonochrome.slNum != calSRATIONAL.slNum))
                {
                    if (true == CheckIsoSpeed(clAdjustment))
                    {
                        clAdjustment.srLumaNoiseMonochrome = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srLumaNoiseMonochrome, clsDllCapability.srLumaNoiseMonochromeStep);
                        IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srLumaNoiseMonochrome);     // １ビットのセット
                    }
                }
            }
            // クラスに入れる前に正しい値にする
            if (clsDllCapability.srBandingNoiseMonochromeStep.slNum != 0)
            {
                // Monochrome banding noise, like its color partner, is stored without the ISO
                // gate.
                calSRATIONAL = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srBandingNoiseMonochrome, clsDllCapability.srBandingNoiseMonochromeStep);
                if ((clAdjustment.srBandingNoiseMonochrome.slDen != calSRATIONAL.slDen) ||
                        (clAdjustment.srBandingNoiseMonochrome.slNum != calSRATIONAL.slNum))
                {
                    clAdjustment.srBandingNoiseMonochrome = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srBandingNoiseMonochrome, clsDllCapability.srBandingNoiseMonochromeStep);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srBandingNoiseMonochrome);     // １ビットのセット
                }
            }
            // クラスに入れる前に正しい値にする
            if (clsDllCapability.srResidualMonochromeStep.slNum != 0)
            {
                calSRATIONAL = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srResidualMonochrome, clsDllCapability.srResidualMonochromeStep);
                if ((clAdjustment.srResidualMonochrome.slDen != calSRATIONAL.slDen) ||
                        (clAdjustment.srResidualMonochrome.slNum != calSRATIONAL.slNum))
                {
                    clAdjustment.srResidualMonochrome = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srResidualMonochrome, clsDllCapability.srResidualMonochromeStep);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srResidualMonochrome);     // １ビットのセット
                }
            }
            // The aberration switch is gated by a nonzero capability value and uses the same
            // ushort enum comparison as the other switches.
            if (clsDllCapability.usColorAberrationSwitch != 0)
            {
                if ((ushort)clAdjustment.eColorAberrationSwitch != (ushort)stAdjustment.eColorAberrationSwitch)
                {
                    clAdjustment.eColorAberrationSwitch = (SCCommon.EColorAberrationSwitch)(ushort)(stAdjustment.eColorAberrationSwitch);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_eColorAberrationSwitch);     // １ビットのセット
                }
            }
            if (clsDllCapability.srColorAberrationProfileStep.slNum != 0)
            {
                // The aberration profile, red and blue amounts are independent rationals, each
                // gated by its own step. The aberration switch above does not gate them.
                calSRATIONAL = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srColorAberrationProfile, clsDllCapability.srColorAberrationProfileStep);
                if (clAdjustment.srColorAberrationProfile.slDen != calSRATIONAL.slDen ||
                    clAdjustment.srColorAberrationProfile.slNum != calSRATIONAL.slNum)
                {
                    clAdjustment.srColorAberrationProfile = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srColorAberrationProfile, clsDllCapability.srColorAberrationProfileStep);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srColorAberrationProfile);     // １ビットのセット
                }
            }
            if (clsDllCapability.srColorAberrationRedStep.slNum != 0)
            {
                calSRATIONAL = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srColorAberrationRed, clsDllCapability.srColorAberrationRedStep);
                if (clAdjustment.srColorAberrationRed.slDen != calSRATIONAL.slDen ||
                    clAdjustment.srColorAberrationRed.slNum != calSRATIONAL.slNum)
                {
                    clAdjustment.srColorAberrationRed = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srColorAberrationRed, clsDllCapability.srColorAberrationRedStep);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srColorAberrationRed);     // １ビットのセット
                }
            }
            if (clsDllCapability.srColorAberrationBlueStep.slNum != 0)
            {
                calSRATIONAL = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srColorAberrationBlue, clsDllCapability.srColorAberrationBlueStep);
                if (clAdjustment.srColorAberrationBlue.slDen != calSRATIONAL.slDen ||
                    clAdjustment.srColorAberrationBlue.slNum != calSRATIONAL.slNum)
                {
                    clAdjustment.srColorAberrationBlue = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srColorAberrationBlue, clsDllCapability.srColorAberrationBlueStep);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srColorAberrationBlue);     // １ビットのセット
                }
            }
            if (clsDllCapability.usDefringeSwitch != 0)
            {
                // The defringe switch is stored as EFringeCorrectionSwitch through ushort and is
                // gated by a nonzero capability value.
                if ((ushort)clAdjustment.eDefringeSwitch != (ushort)stAdjustment.eDefringeSwitch)
                {
                    clAdjustment.eDefringeSwitch = (SCCommon.EFringeCorrectionSwitch)(ushort)(stAdjustment.eDefringeSwitch);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_eDefringeSwitch);     // １ビットのセット
                }
            }
            // Hue values are plain signed integers, gated by a nonzero step value rather than a
            // rational. The struct value is cast to short in both the comparison and the store. If
            // it carries a fraction, 12.9 compares and stores as 12, and -12.9 as -12.
            if (clsDllCapability.ssDefringeGreenHueStep != 0)
            {
                if (clAdjustment.ssDefringeGreenHue != (short)(stAdjustment.ssDefringeGreenHue))
                {
                    clAdjustment.ssDefringeGreenHue = (short)(stAdjustment.ssDefringeGreenHue);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_ssDefringeGreenHue);     // １ビットのセット
                }
            }
            // Green range and fuzziness are rationals with their own steps, unlike the integer hue
            // before them.
            if (clsDllCapability.srDefringeGreenRangeStep.slNum != 0)
            {
                calSRATIONAL = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srDefringeGreenRange, clsDllCapability.srDefringeGreenRangeStep);
                if (clAdjustment.srDefringeGreenRange.slDen != calSRATIONAL.slDen ||
                    clAdjustment.srDefringeGreenRange.slNum != calSRATIONAL.slNum)
                {
                    clAdjustment.srDefringeGreenRange = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srDefringeGreenRange, clsDllCapability.srDefringeGreenRangeStep);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srDefringeGreenRange);     // １ビットのセット
                }
            }
            if (clsDllCapability.srDefringeGreenFuzzinessStep.slNum != 0)
            {
                calSRATIONAL = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srDefringeGreenFuzziness, clsDllCapability.srDefringeGreenFuzzinessStep);
                if (clAdjustment.srDefringeGreenFuzziness.slDen != calSRATIONAL.slDen ||
                    clAdjustment.srDefringeGreenFuzziness.slNum != calSRATIONAL.slNum)
                {
                    clAdjustment.srDefringeGreenFuzziness = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srDefringeGreenFuzziness, clsDllCapability.srDefringeGreenFuzzinessStep);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srDefringeGreenFuzziness);     // １ビットのセット
                }
            }
            // Magenta hue follows the green hue rule with its own step.
            if (clsDllCapability.ssDefringeMagentaHueStep != 0)
            {
                if (clAdjustment.ssDefringeMagentaHue != (short)(stAdjustment.ssDefringeMagentaHue))
                {
                    clAdjustment.ssDefringeMagentaHue = (short)(stAdjustment.ssDefringeMagentaHue);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_ssDefringeMagentaHue);     // １ビットのセット
                }
            }
            if (clsDllCapability.srDefringeMagentaRangeStep.slNum != 0)
            {
                calSRATIONAL = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srDefringeMagentaRange, clsDllCapability.srDefringeMagentaRangeStep);
                if (clAdjustment.srDefringeMagentaRange.slDen != calSRATIONAL.slDen ||
                    clAdjustment.srDefringeMagentaRange.slNum != calSRATIONAL.slNum)
                {
                    clAdjustment.srDefringeMagentaRange = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srDefringeMagentaRange, clsDllCapability.srDefringeMagentaRangeStep);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srDefringeMagentaRange);     // １ビットのセット
                }
            }
            if (clsDllCapability.srDefringeMagentaFuzzinessStep.slNum != 0)
            {
                calSRATIONAL = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srDefringeMagentaFuzziness, clsDllCapability.srDefringeMagentaFuzzinessStep);
                if (clAdjustment.srDefringeMagentaFuzziness.slDen != calSRATIONAL.slDen ||
                    clAdjustment.srDefringeMagentaFuzziness.slNum != calSRATIONAL.slNum)
                {
                    clAdjustment.srDefringeMagentaFuzziness = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srDefringeMagentaFuzziness, clsDllCapability.srDefringeMagentaFuzzinessStep);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srDefringeMagentaFuzziness);     // １ビットのセット
                }
            }
            // Mixing weights use the same ×32768 fixed point as color adjustment. Red and green
            // are copied from the struct before blue, because blue is derived from the class
            // values they leave behind.
            if (clsDllCapability.usColorMixingRedMax != clsDllCapability.usColorMixingRedMin)
            {
                if (clAdjustment.usColorMixingRed != (ushort)(stAdjustment.usColorMixingRed * 32768))
                {
                    clAdjustment.usColorMixingRed = (ushort)(stAdjustment.usColorMixingRed * 32768);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_usColorMixingRed);     // １ビットのセット
                }
            }
            if (clsDllCapability.usColorMixingGreenMax != clsDllCapability.usColorMixingGreenMin)
            {
                if (clAdjustment.usColorMixingGreen != (ushort)(stAdjustment.usColorMixingGreen * 32768))
                {
                    clAdjustment.usColorMixingGreen = (ushort)(stAdjustment.usColorMixingGreen * 32768);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_usColorMixingGreen);     // １ビットのセット
                }
            }

            // Blue is not taken from the struct; it is whatever remains of 32768 after red and
            // green. For red 16384 and green 8192, blue is 8192. The arithmetic is done in int, so
            // red 20000 and green 20000 give -7232, which the unchecked ushort cast turns into
            // 58304. The value is computed even when blue is unsupported, but stored only inside
            // the gate.
            ushort usColorMixingBlue = (ushort)(32768 - (clAdjustment.usColorMixingRed + clAdjustment.usColorMixingGreen));
            if (clsDllCapability.usColorMixingBlueMax != clsDllCapability.usColorMixingBlueMin)
            {
                // Because blue follows red and green, a change to red alone normally changes the
                // derived blue too, and both fields get marked.
                if (clAdjustment.usColorMixingBlue != usColorMixingBlue)
                {
                    clAdjustment.usColorMixingBlue = usColorMixingBlue;
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_usColorMixingBlue);     // １ビットのセット
                }
            }
            // The film grain switch is gated by a capability flag. It uses the same 0/1 mapping as
            // flash, where any struct value other than 1 stores false.
            if (clsDllCapability.bFilmGrainSwitch == true)
            {
                if ((clAdjustment.bFilmGrainSwitch == true && stAdjustment.usFilmGrainSwitch != 1) ||
                    (clAdjustment.bFilmGrainSwitch == false && stAdjustment.usFilmGrainSwitch != 0))
                {
                    if (stAdjustment.usFilmGrainSwitch == 1)
                    {
                        clAdjustment.bFilmGrainSwitch = true;
                    }
                    else
                    {
                        clAdjustment.bFilmGrainSwitch = false;
                    }
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_bFilmGrainSwitch);     // １ビットのセット
                }
            }
            if (clsDllCapability.srFilmGrainSizeStep.slNum != 0)
            {
                // Film grain size and roughness are gated by their own steps, not by the film
                // grain switch, so they can change while the switch is off.
                calSRATIONAL = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srFilmGrainSize, clsDllCapability.srFilmGrainSizeStep);
                if (clAdjustment.srFilmGrainSize.slDen != calSRATIONAL.slDen ||
                    clAdjustment.srFilmGrainSize.slNum != calSRATIONAL.slNum)
                {
                    clAdjustment.srFilmGrainSize = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srFilmGrainSize, clsDllCapability.srFilmGrainSizeStep);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srFilmGrainSize);     // １ビットのセット
                }
            }
            if (clsDllCapability.srFilmGrainRoughnessStep.slNum != 0)
            {
                calSRATIONAL = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srFilmGrainRoughness, clsDllCapability.srFilmGrainRoughnessStep);
                if (clAdjustment.srFilmGrainRoughness.slDen != calSRATIONAL.slDen ||
                    clAdjustment.srFilmGrainRoughness.slNum != calSRATIONAL.slNum)
                {
                    clAdjustment.srFilmGrainRoughness = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srFilmGrainRoughness, clsDllCapability.srFilmGrainRoughnessStep);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srFilmGrainRoughness);     // １ビットのセット
                }
            }
            // The vignetting switch follows the same flag gate and 0/1 mapping as film grain.
            if (clsDllCapability.bVignettingEffectSwitch == true)
            {
                if ((clAdjustment.bVignettingEffectSwitch == true && stAdjustment.usVignettingEffectSwitch != 1) ||
                    (clAdjustment.bVignettingEffectSwitch == false && stAdjustment.usVignettingEffectSwitch != 0))
                {
                    if (stAdjustment.usVignettingEffectSwitch == 1)
                    {
                        clAdjustment.bVignettingEffectSwitch = true;
                    }
                    else
                    {
                        clAdjustment.bVignettingEffectSwitch = false;
                    }
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_bVignettingEffectSwitch);     // １ビットのセット
                }
            }
            // Vignetting midpoint and amount likewise do not depend on the vignetting switch.
            if (clsDllCapability.srVignettingEffectMidpointStep.slNum != 0)
            {
                calSRATIONAL = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srVignettingEffectMidpoint, clsDllCapability.srVignettingEffectMidpointStep);
                if (clAdjustment.srVignettingEffectMidpoint.slDen != calSRATIONAL.slDen ||
                    clAdjustment.srVignettingEffectMidpoint.slNum != calSRATIONAL.slNum)
                {
                    clAdjustment.srVignettingEffectMidpoint = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srVignettingEffectMidpoint, clsDllCapability.srVignettingEffectMidpointStep);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srVignettingEffectMidpoint);     // １ビットのセット
                }
            }
            if (clsDllCapability.srVignettingEffectAmountStep.slNum != 0)
            {
                calSRATIONAL = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srVignettingEffectAmount, clsDllCapability.srVignettingEffectAmountStep);
                if (clAdjustment.srVignettingEffectAmount.slDen != calSRATIONAL.slDen ||
                    clAdjustment.srVignettingEffectAmount.slNum != calSRATIONAL.slNum)
                {
                    clAdjustment.srVignettingEffectAmount = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srVignettingEffectAmount, clsDllCapability.srVignettingEffectAmountStep);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srVignettingEffectAmount);     // １ビットのセット
                }
            }
            // Monochrome tone channels are three independent ×32768 values. Unlike color mixing,
            // blue is taken from the struct, and nothing ties the three together.
            if (clsDllCapability.usMonochromeToneRedMax != clsDllCapability.usMonochromeToneRedMin)
            {
                if (clAdjustment.usMonochromeToneRed != (ushort)(stAdjustment.usMonochromeToneRed * 32768))
                {
                    clAdjustment.usMonochromeToneRed = (ushort)(stAdjustment.usMonochromeToneRed * 32768);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_usMonochromeToneRed);     // １ビットのセット
                }
            }
            if (clsDllCapability.usMonochromeToneGreenMax != clsDllCapability.usMonochromeToneGreenMin)
            {
                if (clAdjustment.usMonochromeToneGreen != (ushort)(stAdjustment.usMonochromeToneGreen * 32768))
                {
                    clAdjustment.usMonochromeToneGreen = (ushort)(stAdjustment.usMonochromeToneGreen * 32768);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_usMonochromeToneGreen);     // １ビットのセット
                }
            }
            if (clsDllCapability.usMonochromeToneBlueMax != clsDllCapability.usMonochromeToneBlueMin)
            {
                if (clAdjustment.usMonochromeToneBlue != (ushort)(stAdjustment.usMonochromeToneBlue * 32768))
                {
                    clAdjustment.usMonochromeToneBlue = (ushort)(stAdjustment.usMonochromeToneBlue * 32768);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_usMonochromeToneBlue);     // １ビットのセット
                }
            }
            // The white balance temperature is a rational with its own step, compared the same way
            // as the other rationals.
            if (clsDllCapability.srWhiteBalanceTemperatureStep.slNum != 0)
            {
                // 数値変更が入った場合、入った値に変更
                calSRATIONAL = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srWhiteBalanceTemperature, clsDllCapability.srWhiteBalanceTemperatureStep);
                if (clAdjustment.srWhiteBalanceTemperature.slDen != calSRATIONAL.slDen ||
                    clAdjustment.srWhiteBalanceTemperature.slNum != calSRATIONAL.slNum)
                {
                    clAdjustment.srWhiteBalanceTemperature = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srWhiteBalanceTemperature, clsDllCapability.srWhiteBalanceTemperatureStep);
                    // ホワイトバランスの色温度の読み込み
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srExposureColor); // １ビットのセット
                }
            }
            // トリミングの変更
            if (clsDllCapability.usTrimmingMode > 0)
            {
                // Trimming is handled as one unit, only when the trimming mode capability is above
                // zero. Each float edge goes through Math.Round, which by default rounds halves to
                // even, so 10.5 becomes 10 and 11.5 becomes 12. If any of the four rounded edges
                // differs, all four are stored and all four bits are marked, including edges that
                // did not change.
                if ((ushort)Math.Round(stAdjustment.usTrimmingLeft) != clAdjustment.usTrimmingLeft ||
                    (ushort)Math.Round(stAdjustment.usTrimmingTop) != clAdjustment.usTrimmingTop ||
                    (ushort)Math.Round(stAdjustment.usTrimmingRight) != clAdjustment.usTrimmingRight ||
                    (ushort)Math.Round(stAdjustment.usTrimmingBottom) != clAdjustment.usTrimmingBottom)
                {
                    clAdjustment.usTrimmingLeft = (ushort)Math.Round(stAdjustment.usTrimmingLeft);
                    clAdjustment.usTrimmingTop = (ushort)Math.Round(stAdjustment.usTrimmingTop);
                    clAdjustment.usTrimmingRight = (ushort)Math.Round(stAdjustment.usTrimmingRight);
                    clAdjustment.usTrimmingBottom = (ushort)Math.Round(stAdjustment.usTrimmingBottom);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_usTrimmingLeft);// １ビットのセット
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_usTrimmingTop);// １ビットのセット
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_usTrimmingRight);// １ビットのセット
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_usTrimmingBottom);// １ビットのセット
                    // The aspect ratio is copied only when the trimming changed, and no presence
                    // bit is set for it here. A struct whose aspect ratio alone differs leaves the
                    // class ratio as it was.
                    clAdjustment.eAspectRatio = (SCCommon.E_ASPECT_RATIO_SETTING)(int)(stAdjustment.eAspectRatioEnum);
                }
            }
            // The struct carries the color HP correction switch as a number despite its b prefix.
            // The usual rule applies: 1 stores true, and any other number stores false.
            if (clsDllCapability.bColorHPCorrectionSwitch == true)
            {
                if ((clAdjustment.bColorHPCorrectionSwitch == true && stAdjustment.bColorHPCorrectionSwitch != 1) ||
                    (clAdjustment.bColorHPCorrectionSwitch == false && stAdjustment.bColorHPCorrectionSwitch != 0))
                {
                    if (stAdjustment.bColorHPCorrectionSwitch == 1)
                    {
                        clAdjustment.bColorHPCorrectionSwitch = true;
                    }
                    else
                    {
                        clAdjustment.bColorHPCorrectionSwitch = false;
                    }
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_bColorHPCorrectionSwitch);     // １ビットのセット
                }
            }
            if (clsDllCapability.bMonochromeHPCorrectionSwitch == true)
            {
                if ((clAdjustment.bMonochromeHPCorrectionSwitch == true && stAdjustment.bMonochromeHPCorrectionSwitch != 1) ||
                    (clAdjustment.bMonochromeHPCorrectionSwitch == false && stAdjustment.bMonochromeHPCorrectionSwitch != 0))
                {
                    if (stAdjustment.bMonochromeHPCorrectionSwitch == 1)
                    {
                        clAdjustment.bMonochromeHPCorrectionSwitch = true;
                    }
                    else
                    {
                        clAdjustment.bMonochromeHPCorrectionSwitch = false;
                    }
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_bMonochromeHPCorrectionSwitch);     // １ビットのセット
                }
            }
            // GC removal is gated by a nonzero maximum. The condition fires only when the class
            // holds exactly 0 or 1 and the struct differs from it. If the class holds any other
            // number, such as 2, the struct value is never copied. The struct value is cast to
            // ushort as is, so a struct value of 3 against class 0 stores 3.
            if (clsDllCapability.usGCRemovalColorMax != 0)
            {
                if ((clAdjustment.usGCRemovalColor == 1 && stAdjustment.usGCRemovalColor != 1) ||
                    (clAdjustment.usGCRemovalColor == 0 && stAdjustment.usGCRemovalColor != 0))
                {
                    clAdjustment.usGCRemovalColor = (ushort)stAdjustment.usGCRemovalColor;
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_usGCRemovalColor);     // １ビットのセット
                }
            }
        }

        /// <summary>
        /// パレットの画像パラメータ構造体(float)の値をクラスに代入し、変更された項目のビットをたてる
        /// ※WebAPでの使用を想定し、既存と一部の処理を無くしています（他の拡張方法への変更）
        ///　clAdjustment  :[I/O]画像パラメータ クラス参照
        ///　stAdjustment	:[I  ]画像パラメータ 構造体参照
        /// clsDllCapability:[I  ]DLL能力の設定値格納クラス参照
        /// </summary>
        public static void AdjustmentParametersStructFloatDataToClassDataOfPalette(
            IPManager.ClassAdjustmentParameters clAdjustment,
            IPManager.StructAdjustmentParametersFloat stAdjustment, IPManager.ClassDllCapabilityData clsDllCapability)
        {
            // Copies a reduced set of items. Rotation, sensor model, process version, ISO, flash
            // and process mode are not touched. White balance and color mode are stored without
            // the mask fallback or the process-version check, noise items skip CheckIsoSpeed, blue
            // mixing comes from the struct, and trimming has no trimming-mode gate. Callers that
            // rely on those checks get none of them here.
            IPManager.ClassAdjustmentParameters.SRATIONAL calSRATIONAL;
            // クラスに入れる前に正しい値にする
            if (clsDllCapability.srExposureColorStep.slNum != 0)
            {
                // Exposure through highlight correction follow the rational pattern of the method
                // above, each gated by its own step.
                calSRATIONAL = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srExposureColor, clsDllCapability.srExposureColorStep);
                if ((clAdjustment.srExposureColor.slDen != calSRATIONAL.slDen) ||
                        (clAdjustment.srExposureColor.slNum != calSRATIONAL.slNum))
                {
                    clAdjustment.srExposureColor = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srExposureColor, clsDllCapability.srExposureColorStep);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srExposureColor);     // １ビットのセット
                }
            }
            if (clsDllCapability.srContrastColorStep.slNum != 0)
            {
                calSRATIONAL = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srContrastColor, clsDllCapability.srContrastColorStep);
                if (clAdjustment.srContrastColor.slDen != calSRATIONAL.slDen ||
                    clAdjustment.srContrastColor.slNum != calSRATIONAL.slNum)
                {
                    clAdjustment.srContrastColor = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srContrastColor, clsDllCapability.srContrastColorStep);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srContrastColor);     // １ビットのセット
                }
            }
            if (clsDllCapability.srShadowColorStep.slNum != 0)
            {
                calSRATIONAL = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srShadowColor, clsDllCapability.srShadowColorStep);
                if (clAdjustment.srShadowColor.slDen != calSRATIONAL.slDen ||
                    clAdjustment.srShadowColor.slNum != calSRATIONAL.slNum)
                {
                    clAdjustment.srShadowColor = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srShadowColor, clsDllCapability.srShadowColorStep);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srShadowColor);     // １ビットのセット
                }
            }
            if (clsDllCapability.srHighlightColorStep.slNum != 0)
            {
                calSRATIONAL = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srHighlightColor, clsDllCapability.srHighlightColorStep);
                if (clAdjustment.srHighlightColor.slDen != calSRATIONAL.slDen ||
                    clAdjustment.srHighlightColor.slNum != calSRATIONAL.slNum)
                {
                    clAdjustment.srHighlightColor = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srHighlightColor, clsDllCapability.srHighlightColorStep);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srHighlightColor);     // １ビットのセット
                }
            }
            if (clsDllCapability.srSaturationColorStep.slNum != 0)
            {
                calSRATIONAL = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srSaturationColor, clsDllCapability.srSaturationColorStep);
                if (clAdjustment.srSaturationColor.slDen != calSRATIONAL.slDen ||
                    clAdjustment.srSaturationColor.slNum != calSRATIONAL.slNum)
                {
                    clAdjustment.srSaturationColor = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srSaturationColor, clsDllCapability.srSaturationColorStep);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srSaturationColor);     // １ビットのセット
                }
            }
            if (clsDllCapability.srSharpnessColorStep.slNum != 0)
            {
                calSRATIONAL = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srSharpnessColor, clsDllCapability.srSharpnessColorStep);
                if (clAdjustment.srSharpnessColor.slDen != calSRATIONAL.slDen ||
                    clAdjustment.srSharpnessColor.slNum != calSRATIONAL.slNum)
                {
                    clAdjustment.srSharpnessColor = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srSharpnessColor, clsDllCapability.srSharpnessColorStep);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srSharpnessColor);     // １ビットのセット
                }
            }
            if (clsDllCapability.srX3FillLightColorStep.slNum != 0)
            {
                calSRATIONAL = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srX3FillLightColor, clsDllCapability.srX3FillLightColorStep);
                if (clAdjustment.srX3FillLightColor.slDen != calSRATIONAL.slDen ||
                    clAdjustment.srX3FillLightColor.slNum != calSRATIONAL.slNum)
                {
                    clAdjustment.srX3FillLightColor = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srX3FillLightColor, clsDllCapability.srX3FillLightColorStep);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srX3FillLightColor);     // １ビットのセット
                }
            }
            if (clsDllCapability.srExposureMonochromeStep.slNum != 0)
            {
                calSRATIONAL = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srExposureMonochrome, clsDllCapability.srExposureMonochromeStep);
                if (clAdjustment.srExposureMonochrome.slDen != calSRATIONAL.slDen ||
                    clAdjustment.srExposureMonochrome.slNum != calSRATIONAL.slNum)
                {
                    clAdjustment.srExposureMonochrome = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srExposureMonochrome, clsDllCapability.srExposureMonochromeStep);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srExposureMonochrome);     // １ビットのセット
                }
            }
            if (clsDllCapability.srContrastMonochromeStep.slNum != 0)
            {
                calSRATIONAL = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srContrastMonochrome, clsDllCapability.srContrastMonochromeStep);
                if (clAdjustment.srContrastMonochrome.slDen != calSRATIONAL.slDen ||
                    clAdjustment.srContrastMonochrome.slNum != calSRATIONAL.slNum)
                {
                    clAdjustment.srContrastMonochrome = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srContrastMonochrome, clsDllCapability.srContrastMonochromeStep);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srContrastMonochrome);     // １ビットのセット
                }
            }
            if (clsDllCapability.srShadowMonochromeStep.slNum != 0)
            {
                calSRATIONAL = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srShadowMonochrome, clsDllCapability.srShadowMonochromeStep);
                if (clAdjustment.srShadowMonochrome.slDen != calSRATIONAL.slDen ||
                    clAdjustment.srShadowMonochrome.slNum != calSRATIONAL.slNum)
                {
                    clAdjustment.srShadowMonochrome = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srShadowMonochrome, clsDllCapability.srShadowMonochromeStep);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srShadowMonochrome);     // １ビットのセット
                }
            }
            if (clsDllCapability.srHighlightMonochromeStep.slNum != 0)
            {
                calSRATIONAL = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srHighlightMonochrome, clsDllCapability.srHighlightMonochromeStep);
                if (clAdjustment.srHighlightMonochrome.slDen != calSRATIONAL.slDen ||
                    clAdjustment.srHighlightMonochrome.slNum != calSRATIONAL.slNum)
                {
                    clAdjustment.srHighlightMonochrome = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srHighlightMonochrome, clsDllCapability.srHighlightMonochromeStep);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srHighlightMonochrome);     // １ビットのセット
                }
            }
            if (clsDllCapability.srSharpnessMonochromeStep.slNum != 0)
            {
                calSRATIONAL = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srSharpnessMonochrome, clsDllCapability.srSharpnessMonochromeStep);
                if (clAdjustment.srSharpnessMonochrome.slDen != calSRATIONAL.slDen ||
                    clAdjustment.srSharpnessMonochrome.slNum != calSRATIONAL.slNum)
                {
                    clAdjustment.srSharpnessMonochrome = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srSharpnessMonochrome, clsDllCapability.srSharpnessMonochromeStep);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srSharpnessMonochrome);     // １ビットのセット
                }
            }
            if (clsDllCapability.srX3FillLightMonochromeStep.slNum != 0)
            {
                calSRATIONAL = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srX3FillLightMonochrome, clsDllCapability.srX3FillLightMonochromeStep);
                if (clAdjustment.srX3FillLightMonochrome.slDen != calSRATIONAL.slDen ||
                    clAdjustment.srX3FillLightMonochrome.slNum != calSRATIONAL.slNum)
                {
                    clAdjustment.srX3FillLightMonochrome = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srX3FillLightMonochrome, clsDllCapability.srX3FillLightMonochromeStep);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srX3FillLightMonochrome);     // １ビットのセット
                }
            }
            if (clsDllCapability.srHighlightCorrectionStep.slNum != 0)
            {
                calSRATIONAL = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srHighlightCorrection, clsDllCapability.srHighlightCorrectionStep);
                if (clAdjustment.srHighlightCorrection.slDen != calSRATIONAL.slDen ||
                    clAdjustment.srHighlightCorrection.slNum != calSRATIONAL.slNum)
                {
                    clAdjustment.srHighlightCorrection = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srHighlightCorrection, clsDllCapability.srHighlightCorrectionStep);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srHighlightCorrection);     // １ビットのセット
                }
            }
            // Color adjustment channels use the same ×32768 truncation as above; 1.25, for
            // example, gives 40960.
            if (clsDllCapability.usColorAdjustRedMax != clsDllCapability.usColorAdjustRedMin)
            {
                if (clAdjustment.usColorAdjustRed != (ushort)(stAdjustment.usColorAdjustRed * 32768))
                {
                    clAdjustment.usColorAdjustRed = (ushort)(stAdjustment.usColorAdjustRed * 32768);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_usColorAdjustRed);     // １ビットのセット
                }
            }
            if (clsDllCapability.usColorAdjustGreenMax != clsDllCapability.usColorAdjustGreenMin)
            {
                if (clAdjustment.usColorAdjustGreen != (ushort)(stAdjustment.usColorAdjustGreen * 32768))
                {
                    clAdjustment.usColorAdjustGreen = (ushort)(stAdjustment.usColorAdjustGreen * 32768);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_usColorAdjustGreen);     // １ビットのセット

                }
            }
            if (clsDllCapability.usColorAdjustBlueMax != clsDllCapability.usColorAdjustBlueMin)
            {
                if (clAdjustment.usColorAdjustBlue != (ushort)(stAdjustment.usColorAdjustBlue * 32768))
                {
                    clAdjustment.usColorAdjustBlue = (ushort)(stAdjustment.usColorAdjustBlue * 32768);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_usColorAdjustBlue);     // １ビットのセット
                }
            }
            // Unlike the method above, the preset is stored exactly as the struct gives it, with
            // no check against the support mask, so an unsupported preset reaches the class
            // unchanged.
            if (clsDllCapability.usWhiteBalancePreset != 0)
            {
                if ((ushort)clAdjustment.eWhiteBalancePreset != (ushort)stAdjustment.eWhiteBalancePreset)
                {
                    clAdjustment.eWhiteBalancePreset = (SCCommon.EWhiteBalancePreset)(ushort)(stAdjustment.eWhiteBalancePreset);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_eWhiteBalancePreset);     // １ビットのセット
                }
            }
            // Color mode is copied directly and marked whenever it differs, the unknown value
            // included, without asking MainProcess about the process version.
            if (clsDllCapability.usColorMode != 0)
            {
                if ((ushort)clAdjustment.eColorMode != (ushort)stAdjustment.eColorMode)
                {
                    clAdjustment.eColorMode = (SCCommon.EColorMode)(ushort)(stAdjustment.eColorMode);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_eColorMode);     // １ビットのセット
                }
            }
            // クラスに入れる前に正しい値にする
            if (clsDllCapability.srChromaNoiseColorStep.slNum != 0)
            {
                // Chroma noise is stored whenever the converted rational differs. There is no ISO
                // or process-version gate, so low-ISO images take the new value too.
                calSRATIONAL = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srChromaNoiseColor, clsDllCapability.srChromaNoiseColorStep);
                if ((clAdjustment.srChromaNoiseColor.slDen != calSRATIONAL.slDen) ||
                        (clAdjustment.srChromaNoiseColor.slNum != calSRATIONAL.slNum))
                {
                    clAdjustment.srChromaNoiseColor =
                            AdjustmentParametersItemChange.FLOATtoSRATIONAL(
                            stAdjustment.srChromaNoiseColor, clsDllCapability.srChromaNoiseColorStep);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srChromaNoiseColor);     // １ビットのセット
                }
            }
            // クラスに入れる前に正しい値にする
            if (clsDllCapability.srLumaNoiseColorStep.slNum != 0)
            {
                calSRATIONAL = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srLumaNoiseColor, clsDllCapability.srLumaNoiseColorStep);
                if ((clAdjustment.srLumaNoiseColor.slDen != calSRATIONAL.slDen) ||
                        (clAdjustment.srLumaNoiseColor.slNum != calSRATIONAL.slNum))
                {
                    clAdjustment.srLumaNoiseColor = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srLumaNoiseColor, clsDllCapability.srLumaNoiseColorStep);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srLumaNoiseColor);     // １ビットのセット
                }
            }
            // クラスに入れる前に正しい値にする
            if (clsDllCapability.srBandingNoiseColorStep.slNum != 0)
            {
                calSRATIONAL = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srBandingNoiseColor, clsDllCapability.srBandingNoiseColorStep);
                if ((clAdjustment.srBandingNoiseColor.slDen != calSRATIONAL.slDen) ||
                        (clAdjustment.srBandingNoiseColor.slNum != calSRATIONAL.slNum))
                {
                    clAdjustment.srBandingNoiseColor = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srBandingNoiseColor, clsDllCapability.srBandingNoiseColorStep);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srBandingNoiseColor);     // １ビットのセット
                }
            }
            // クラスに入れる前に正しい値にする
            if (clsDllCapability.srResidualColorStep.slNum != 0)
            {
                calSRATIONAL = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srResidualColor, clsDllCapability.srResidualColorStep);
                if ((clAdjustment.srResidualColor.slDen != calSRATIONAL.slDen) ||
                        (clAdjustment.srResidualColor.slNum != calSRATIONAL.slNum))
                {
                    clAdjustment.srResidualColor = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srResidualColor, clsDllCapability.srResidualColorStep);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srResidualColor);     // １ビットのセット
                }
            }
            // クラスに入れる前に正しい値にする
            if (clsDllCapability.srLumaNoiseMonochromeStep.slNum != 0)
            {
                calSRATIONAL = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srLumaNoiseMonochrome, clsDllCapability.srLumaNoiseMonochromeStep);
                if ((clAdjustment.srLumaNoiseMonochrome.slDen != calSRATIONAL.slDen) ||
                        (clAdjustment.srLumaNoiseMonochrome.slNum != calSRATIONAL.slNum))
                {
                    clAdjustment.srLumaNoiseMonochrome = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srLumaNoiseMonochrome, clsDllCapability.srLumaNoiseMonochromeStep);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srLumaNoiseMonochrome);     // １ビットのセット
                }
            }
            // クラスに入れる前に正しい値にする
            if (clsDllCapability.srBandingNoiseMonochromeStep.slNum != 0)
            {
                calSRATIONAL = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srBandingNoiseMonochrome, clsDllCapability.srBandingNoiseMonochromeStep);
                if ((clAdjustment.srBandingNoiseMonochrome.slDen != calSRATIONAL.slDen) ||
                        (clAdjustment.srBandingNoiseMonochrome.slNum != calSRATIONAL.slNum))
                {
                    clAdjustment.srBandingNoiseMonochrome = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srBandingNoiseMonochrome, clsDllCapability.srBandingNoiseMonochromeStep);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srBandingNoiseMonochrome);     // １ビットのセット
                }
            }
            // クラスに入れる前に正しい値にする
            if (clsDllCapability.srResidualMonochromeStep.slNum != 0)
            {
                calSRATIONAL = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srResidualMonochrome, clsDllCapability.srResidualMonochromeStep);
                if ((clAdjustment.srResidualMonochrome.slDen != calSRATIONAL.slDen) ||
                        (clAdjustment.srResidualMonochrome.slNum != calSRATIONAL.slNum))
                {
                    clAdjustment.srResidualMonochrome = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srResidualMonochrome, clsDllCapability.srResidualMonochromeStep);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srResidualMonochrome);     // １ビットのセット
                }
            }
            if (clsDllCapability.usColorAberrationSwitch != 0)
            {
                if ((ushort)clAdjustment.eColorAberrationSwitch != (ushort)stAdjustment.eColorAberrationSwitch)
                {
                    clAdjustment.eColorAberrationSwitch = (SCCommon.EColorAberrationSwitch)(ushort)(stAdjustment.eColorAberrationSwitch);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_eColorAberrationSwitch);     // １ビットのセット
                }
            }
            if (clsDllCapability.srColorAberrationProfileStep.slNum != 0)
            {
                calSRATIONAL = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srColorAberrationProfile, clsDllCapability.srColorAberrationProfileStep);
                if (clAdjustment.srColorAberrationProfile.slDen != calSRATIONAL.slDen ||
                    clAdjustment.srColorAberrationProfile.slNum != calSRATIONAL.slNum)
                {
                    clAdjustment.srColorAberrationProfile = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srColorAberrationProfile, clsDllCapability.srColorAberrationProfileStep);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srColorAberrationProfile);     // １ビットのセット
                }
            }
            if (clsDllCapability.srColorAberrationRedStep.slNum != 0)
            {
                calSRATIONAL = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srColorAberrationRed, clsDllCapability.srColorAberrationRedStep);
                if (clAdjustment.srColorAberrationRed.slDen != calSRATIONAL.slDen ||
                    clAdjustment.srColorAberrationRed.slNum != calSRATIONAL.slNum)
                {
                    clAdjustment.srColorAberrationRed = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srColorAberrationRed, clsDllCapability.srColorAberrationRedStep);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srColorAberrationRed);     // １ビットのセット
                }
            }
            if (clsDllCapability.srColorAberrationBlueStep.slNum != 0)
            {
                calSRATIONAL = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srColorAberrationBlue, clsDllCapability.srColorAberrationBlueStep);
                if (clAdjustment.srColorAberrationBlue.slDen != calSRATIONAL.slDen ||
                    clAdjustment.srColorAberrationBlue.slNum != calSRATIONAL.slNum)
                {
                    clAdjustment.srColorAberrationBlue = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srColorAberrationBlue, clsDllCapability.srColorAberrationBlueStep);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srColorAberrationBlue);     // １ビットのセット
                }
            }
            if (clsDllCapability.usDefringeSwitch != 0)
            {
                if ((ushort)clAdjustment.eDefringeSwitch != (ushort)stAdjustment.eDefringeSwitch)
                {
                    clAdjustment.eDefringeSwitch = (SCCommon.EFringeCorrectionSwitch)(ushort)(stAdjustment.eDefringeSwitch);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_eDefringeSwitch);     // １ビットのセット
                }
            }
            if (clsDllCapability.ssDefringeGreenHueStep != 0)
            {
                if (clAdjustment.ssDefringeGreenHue != (short)(stAdjustment.ssDefringeGreenHue))
                {
                    clAdjustment.ssDefringeGreenHue = (short)(stAdjustment.ssDefringeGreenHue);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_ssDefringeGreenHue);     // １ビットのセット
                }
            }
            if (clsDllCapability.srDefringeGreenRangeStep.slNum != 0)
            {
                calSRATIONAL = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srDefringeGreenRange, clsDllCapability.srDefringeGreenRangeStep);
                if (clAdjustment.srDefringeGreenRange.slDen != calSRATIONAL.slDen ||
                    clAdjustment.srDefringeGreenRange.slNum != calSRATIONAL.slNum)
                {
                    clAdjustment.srDefringeGreenRange = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srDefringeGreenRange, clsDllCapability.srDefringeGreenRangeStep);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srDefringeGreenRange);     // １ビットのセット
                }
            }
            if (clsDllCapability.srDefringeGreenFuzzinessStep.slNum != 0)
            {
                calSRATIONAL = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srDefringeGreenFuzziness, clsDllCapability.srDefringeGreenFuzzinessStep);
                if (clAdjustment.srDefringeGreenFuzziness.slDen != calSRATIONAL.slDen ||
                    clAdjustment.srDefringeGreenFuzziness.slNum != calSRATIONAL.slNum)
                {
                    clAdjustment.srDefringeGreenFuzziness = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srDefringeGreenFuzziness, clsDllCapability.srDefringeGreenFuzzinessStep);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srDefringeGreenFuzziness);     // １ビットのセット
                }
            }
            if (clsDllCapability.ssDefringeMagentaHueStep != 0)
            {
                if (clAdjustment.ssDefringeMagentaHue != (short)(stAdjustment.ssDefringeMagentaHue))
                {
                    clAdjustment.ssDefringeMagentaHue = (short)(stAdjustment.ssDefringeMagentaHue);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_ssDefringeMagentaHue);     // １ビットのセット
                }
            }
            if (clsDllCapability.srDefringeMagentaRangeStep.slNum != 0)
            {
                calSRATIONAL = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srDefringeMagentaRange, clsDllCapability.srDefringeMagentaRangeStep);
                if (clAdjustment.srDefringeMagentaRange.slDen != calSRATIONAL.slDen ||
                    clAdjustment.srDefringeMagentaRange.slNum != calSRATIONAL.slNum)
                {
                    clAdjustment.srDefringeMagentaRange = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srDefringeMagentaRange, clsDllCapability.srDefringeMagentaRangeStep);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srDefringeMagentaRange);     // １ビットのセット
                }
            }
            if (clsDllCapability.srDefringeMagentaFuzzinessStep.slNum != 0)
            {
                calSRATIONAL = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srDefringeMagentaFuzziness, clsDllCapability.srDefringeMagentaFuzzinessStep);
                if (clAdjustment.srDefringeMagentaFuzziness.slDen != calSRATIONAL.slDen ||
                    clAdjustment.srDefringeMagentaFuzziness.slNum != calSRATIONAL.slNum)
                {
                    clAdjustment.srDefringeMagentaFuzziness = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srDefringeMagentaFuzziness, clsDllCapability.srDefringeMagentaFuzzinessStep);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srDefringeMagentaFuzziness);     // １ビットのセット
                }
            }
            // Color mixing here treats red, green and blue as three independent struct values;
            // nothing forces them to add up to 32768.
            if (clsDllCapability.usColorMixingRedMax != clsDllCapability.usColorMixingRedMin)
            {
                if (clAdjustment.usColorMixingRed != (ushort)(stAdjustment.usColorMixingRed * 32768))
                {
                    clAdjustment.usColorMixingRed = (ushort)(stAdjustment.usColorMixingRed * 32768);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_usColorMixingRed);
                    // １ビットのセット
                }
            }
            if (clsDllCapability.usColorMixingGreenMax != clsDllCapability.usColorMixingGreenMin)
            {
                if (clAdjustment.usColorMixingGreen != (ushort)(stAdjustment.usColorMixingGreen * 32768))
                {
                    clAdjustment.usColorMixingGreen = (ushort)(stAdjustment.usColorMixingGreen * 32768);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_usColorMixingGreen);
                    // １ビットのセット
                }
            }
            // Blue is read from the struct and scaled like red and green (0.25 gives 8192) instead
            // of being derived from the other two.
            if (clsDllCapability.usColorMixingBlueMax != clsDllCapability.usColorMixingBlueMin)
            {
                if (clAdjustment.usColorMixingBlue != (ushort)(stAdjustment.usColorMixingBlue * 32768))
                {
                    clAdjustment.usColorMixingBlue = (ushort)(stAdjustment.usColorMixingBlue * 32768);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_usColorMixingBlue);
                    // １ビットのセット
                }
            }
            // The switch keeps the 0/1 rule: a struct value other than 0 or 1 counts as a change
            // and stores false.
            if (clsDllCapability.bFilmGrainSwitch == true)
            {
                if ((clAdjustment.bFilmGrainSwitch == true && stAdjustment.usFilmGrainSwitch != 1) ||
                    (clAdjustment.bFilmGrainSwitch == false && stAdjustment.usFilmGrainSwitch != 0))
                {
                    if (stAdjustment.usFilmGrainSwitch == 1)
                    {
                        clAdjustment.bFilmGrainSwitch = true;
                    }
                    else
                    {
                        clAdjustment.bFilmGrainSwitch = false;
                    }
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_bFilmGrainSwitch);
                    // １ビットのセット
                }
            }
            if (clsDllCapability.srFilmGrainSizeStep.slNum != 0)
            {
                calSRATIONAL = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srFilmGrainSize, clsDllCapability.srFilmGrainSizeStep);
                if (clAdjustment.srFilmGrainSize.slDen != calSRATIONAL.slDen ||
                    clAdjustment.srFilmGrainSize.slNum != calSRATIONAL.slNum)
                {
                    clAdjustment.srFilmGrainSize = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srFilmGrainSize, clsDllCapability.srFilmGrainSizeStep);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srFilmGrainSize);     // １ビットのセット
                }
            }
            if (clsDllCapability.srFilmGrainRoughnessStep.slNum != 0)
            {
                calSRATIONAL = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srFilmGrainRoughness, clsDllCapability.srFilmGrainRoughnessStep);
                if (clAdjustment.srFilmGrainRoughness.slDen != calSRATIONAL.slDen ||
                    clAdjustment.srFilmGrainRoughness.slNum != calSRATIONAL.slNum)
                {
                    clAdjustment.srFilmGrainRoughness = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srFilmGrainRoughness, clsDllCapability.srFilmGrainRoughnessStep);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srFilmGrainRoughness);     // １ビットのセット
                }
            }
            if (clsDllCapability.bVignettingEffectSwitch == true)
            {
                if ((clAdjustment.bVignettingEffectSwitch == true && stAdjustment.usVignettingEffectSwitch != 1) ||
                    (clAdjustment.bVignettingEffectSwitch == false && stAdjustment.usVignettingEffectSwitch != 0))
                {
                    if (stAdjustment.usVignettingEffectSwitch == 1)
                    {
                        clAdjustment.bVignettingEffectSwitch = true;
                    }
                    else
                    {
                        clAdjustment.bVignettingEffectSwitch = false;
                    }
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_bVignettingEffectSwitch);     // １ビットのセット
                }
            }
            if (clsDllCapability.srVignettingEffectMidpointStep.slNum != 0)
            {
                calSRATIONAL = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srVignettingEffectMidpoint, clsDllCapability.srVignettingEffectMidpointStep);
                if (clAdjustment.srVignettingEffectMidpoint.slDen != calSRATIONAL.slDen ||
                    clAdjustment.srVignettingEffectMidpoint.slNum != calSRATIONAL.slNum)
                {
                    clAdjustment.srVignettingEffectMidpoint = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srVignettingEffectMidpoint, clsDllCapability.srVignettingEffectMidpointStep);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srVignettingEffectMidpoint);     // １ビットのセット
                }
            }
            if (clsDllCapability.srVignettingEffectAmountStep.slNum != 0)
            {
                calSRATIONAL = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srVignettingEffectAmount, clsDllCapability.srVignettingEffectAmountStep);
                if (clAdjustment.srVignettingEffectAmount.slDen != calSRATIONAL.slDen ||
                    clAdjustment.srVignettingEffectAmount.slNum != calSRATIONAL.slNum)
                {
                    clAdjustment.srVignettingEffectAmount = AdjustmentParametersItemChange.FLOATtoSRATIONAL(stAdjustment.srVignettingEffectAmount, clsDllCapability.srVignettingEffectAmountStep);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srVignettingEffectAmount);     // １ビットのセット
                }
            }
            if (clsDllCapability.usMonochromeToneRedMax != clsDllCapability.usMonochromeToneRedMin)
            {
                if (clAdjustment.usMonochromeToneRed != (ushort)(stAdjustment.usMonochromeToneRed * 32768))
                {
                    clAdjustment.usMonochromeToneRed = (ushort)(stAdjustment.usMonochromeToneRed * 32768);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_usMonochromeToneRed);     // １ビットのセット
                }
            }
            if (clsDllCapability.usMonochromeToneGreenMax != clsDllCapability.usMonochromeToneGreenMin)
            {
                if (clAdjustment.usMonochromeToneGreen != (ushort)(stAdjustment.usMonochromeToneGreen * 32768))
                {
                    clAdjustment.usMonochromeToneGreen = (ushort)(stAdjustment.usMonochromeToneGreen * 32768);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_usMonochromeToneGreen);     // １ビットのセット
                }
            }
            if (clsDllCapability.usMonochromeToneBlueMax != clsDllCapability.usMonochromeToneBlueMin)
            {
                if (clAdjustment.usMonochromeToneBlue != (ushort)(stAdjustment.usMonochromeToneBlue * 32768))
                {
                    clAdjustment.usMonochromeToneBlue = (ushort)(stAdjustment.usMonochromeToneBlue * 32768);
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_usMonochromeToneBlue);     // １ビットのセット
                }
            }
            if (clsDllCapability.srWhiteBalanceTemperatureStep.slNum != 0)
            {
                calSRATIONAL = AdjustmentParametersItemChange.FLOATtoSRATIONAL(
                        stAdjustment.srWhiteBalanceTemperature, clsDllCapability.srWhiteBalanceTemperatureStep);
                if (clAdjustment.srWhiteBalanceTemperature.slDen != calSRATIONAL.slDen ||
                    clAdjustment.srWhiteBalanceTemperature.slNum != calSRATIONAL.slNum)
                {
                    clAdjustment.srWhiteBalanceTemperature = AdjustmentParametersItemChange.FLOATtoSRATIONAL(
                            stAdjustment.srWhiteBalanceTemperature, clsDllCapability.srWhiteBalanceTemperatureStep);
                    // ホワイトバランスの色温度の読み込み
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srWhiteBalanceTemperature);
                    // １ビットのセット
                }
            }
            // トリミングの変更
            if ((ushort)Math.Round(stAdjustment.usTrimmingLeft) != clAdjustment.usTrimmingLeft ||
                (ushort)Math.Round(stAdjustment.usTrimmingTop) != clAdjustment.usTrimmingTop ||
                (ushort)Math.Round(stAdjustment.usTrimmingRight) != clAdjustment.usTrimmingRight ||
                (ushort)Math.Round(stAdjustment.usTrimmingBottom) != clAdjustment.usTrimmingBottom)
            {
                // Trimming runs without the trimming-mode gate. When any rounded edge differs, all
                // four edges are stored, and the aspect ratio is refreshed before the four edge
                // bits are marked, still without a bit of its own.
                clAdjustment.usTrimmingLeft = (ushort)Math.Round(stAdjustment.usTrimmingLeft);
                clAdjustment.usTrimmingTop = (ushort)Math.Round(stAdjustment.usTrimmingTop);
                clAdjustment.usTrimmingRight = (ushort)Math.Round(stAdjustment.usTrimmingRight);
                clAdjustment.usTrimmingBottom = (ushort)Math.Round(stAdjustment.usTrimmingBottom);
                // 変更時にアスペクト比を刷新する
                clAdjustment.eAspectRatio = (SCCommon.E_ASPECT_RATIO_SETTING)(int)stAdjustment.eAspectRatioEnum;

                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_usTrimmingLeft);// １ビットのセット
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_usTrimmingTop);// １ビットのセット
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_usTrimmingRight);// １ビットのセット
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_usTrimmingBottom);// １ビットのセット
            }

            if (clsDllCapability.bColorHPCorrectionSwitch == true)
            {
                if ((clAdjustment.bColorHPCorrectionSwitch == true && stAdjustment.bColorHPCorrectionSwitch != 1) ||
                    (clAdjustment.bColorHPCorrectionSwitch == false && stAdjustment.bColorHPCorrectionSwitch != 0))
                {
                    if (stAdjustment.bColorHPCorrectionSwitch == 1)
                    {
                        clAdjustment.bColorHPCorrectionSwitch = true;
                    }
                    else
                    {
                        clAdjustment.bColorHPCorrectionSwitch = false;
                    }
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_bColorHPCorrectionSwitch);
                    // １ビットのセット
                }
            }
            // The color HP correction level bit is set whenever its step is nonzero, whether or
            // not anything changed. No level value is copied from the struct, so the class keeps
            // its own level.
            if (clsDllCapability.srColorHPCorrectionLevelStep.slNum != 0)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srColorHPCorrectionLevel);
                // １ビットのセット
            }
            if (clsDllCapability.bMonochromeHPCorrectionSwitch == true)
            {
                if ((clAdjustment.bMonochromeHPCorrectionSwitch == true && stAdjustment.bMonochromeHPCorrectionSwitch != 1) ||
                    (clAdjustment.bMonochromeHPCorrectionSwitch == false && stAdjustment.bMonochromeHPCorrectionSwitch != 0))
                {
                    if (stAdjustment.bMonochromeHPCorrectionSwitch == 1)
                    {
                        clAdjustment.bMonochromeHPCorrectionSwitch = true;
                    }
                    else
                    {
                        clAdjustment.bMonochromeHPCorrectionSwitch = false;
                    }
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_bMonochromeHPCorrectionSwitch);
                    // １ビットのセット
                }
            }
            // The monochrome level bit is set the same way, from the step alone, with no value
            // copied.
            if (clsDllCapability.srMonochromeHPCorrectionLevelStep.slNum != 0)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srMonochromeHPCorrectionLevel);
                // １ビットのセット
            }
            // GC removal uses the same guard as the method above, so a class value other than 0 or
            // 1 blocks the copy.
            if (clsDllCapability.usGCRemovalColorMax != 0)
            {
                if ((clAdjustment.usGCRemovalColor == 1 && stAdjustment.usGCRemovalColor != 1) ||
                    (clAdjustment.usGCRemovalColor == 0 && stAdjustment.usGCRemovalColor != 0))
                {
                    clAdjustment.usGCRemovalColor = (ushort)stAdjustment.usGCRemovalColor;
                    IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_usGCRemovalColor);     // １ビットのセット
                }
            }
        }

        /// <summary>
        ///  ;画像パラメータ内の AdjustmentParameters_structFloat のフィールド群 の値を
        /// AdjustmentParameters_classFloat のフィールド群(クラス)　に代入する
        ///　param	:[I  ]AdjustmentParameters_classFloat フィールド群の値の戻し先 参照
        ///　stAdjustmentParameters	:[I  ]画像パラメータ AdjustmentParameters_structFloat の値格納 参照
        /// </summary>
        public static void AdjustmentParametersClassDataToStructFloatData(
            IPManager.StructAdjustmentParametersFloat stAdjustment,
            IPManager.ClassAdjustmentParameters clAdjustment,
            IPManager.ClassDllCapabilityData clsDllCapability)
        {
        }

        /// <summary>
        ///  AdjustmentParameters_structFloat のフィールド群 に値を入れるのと、usFieldPresentsにビットをたてるのを
        ///　同時に行う方法で、なるべくこのメソッドを使用します。
        ///　画像パラメータ内の AdjustmentParameters_classFloat のフィールド群の指定したビットを
        ///　usFieldPresents に　たてる
        ///　clsDllCapability:[I  ]DLL能力の設定値格納ｸﾗｽ参照
        ///　clAdjustment	:[I/O]画像パラメータ クラス参照
        /// </summary>
        public static void AdjustmentParametersManagementBitFirstGeneration(
            IPManager.ClassAdjustmentParameters clAdjustment,
            IPManager.ClassDllCapabilityData clsDllCapability)
        {
            // Builds the presence set from scratch. The counter and the four presence words are
            // zeroed first so bits from earlier edits do not survive. Bits are then set for fixed
            // fields and for each item the capability data supports, whatever that item's value
            // is.
            clAdjustment.usNumberOfFieldsInner = 0;
            clAdjustment.ulFieldPresents0 = 0;
            clAdjustment.ulFieldPresents1 = 0;
            clAdjustment.ulFieldPresents2 = 0;
            clAdjustment.ulFieldPresents3 = 0;

            // These fourteen fields are marked with no capability test, so they are present
            // whatever the capability data says.
            IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_usWidth);        // １ビットのセット
            IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_usHeight);        // １ビットのセット
            IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_eRotate);        // １ビットのセット
            IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_eSensorModel);        // １ビットのセット
            IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_eProcessVersion);        // １ビットのセット
            IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_pCamfileData);        // １ビットのセット
            IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_ulIsoSpeed);        // １ビットのセット
            IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_urFocalLength);        // １ビットのセット
            IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_urFNumber);        // １ビットのセット
            IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_urShutterSpeed);        // １ビットのセット
            IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_urObjectDistance);        // １ビットのセット
            IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srExposureCamera);        // １ビットのセット
            IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_bFlash);        // １ビットのセット
            IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_pLensProfileData);        // １ビットのセット
            // The items below mostly use the same gates as the struct-to-class methods, so an item
            // a DLL cannot adjust is normally absent from the presence set.
            if (clsDllCapability.usProcessMode != 0)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_eProcessMode);
                // １ビットのセット
            }
            if (clsDllCapability.srExposureColorStep.slNum != 0)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srExposureColor);
                // １ビットのセット
            }
            if (clsDllCapability.srContrastColorStep.slNum != 0)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srContrastColor);
                // １ビットのセット
            }
            if (clsDllCapability.srShadowColorStep.slNum != 0)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srShadowColor);
                // １ビットのセット
            }
            if (clsDllCapability.srHighlightColorStep.slNum != 0)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srHighlightColor);
                // １ビットのセット
            }
            if (clsDllCapability.srSaturationColorStep.slNum != 0)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srSaturationColor);
                // １ビットのセット
            }
            if (clsDllCapability.srSharpnessColorStep.slNum != 0)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srSharpnessColor);
                // １ビットのセット
            }
            if (clsDllCapability.srX3FillLightColorStep.slNum != 0)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srX3FillLightColor);
                // １ビットのセット
            }
            if (clsDllCapability.srExposureMonochromeStep.slNum != 0)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srExposureMonochrome);
                // １ビットのセット
            }
            if (clsDllCapability.srContrastMonochromeStep.slNum != 0)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srContrastMonochrome);
                // １ビットのセット
            }
            if (clsDllCapability.srShadowMonochromeStep.slNum != 0)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srShadowMonochrome);
                // １ビットのセット
            }
            if (clsDllCapability.srHighlightMonochromeStep.slNum != 0)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srHighlightMonochrome);
                // １ビットのセット
            }
            if (clsDllCapability.srSharpnessMonochromeStep.slNum != 0)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srSharpnessMonochrome);
                // １ビットのセット
            }
            if (clsDllCapability.srX3FillLightMonochromeStep.slNum != 0)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srX3FillLightMonochrome);
                // １ビットのセット
            }
            if (clsDllCapability.srHighlightCorrectionStep.slNum != 0)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srHighlightCorrection);
                // １ビットのセット
            }
            if (clsDllCapability.usColorAdjustRedMax != clsDllCapability.usColorAdjustRedMin)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_usColorAdjustRed);
                // １ビットのセット
            }
            if (clsDllCapability.usColorAdjustGreenMax != clsDllCapability.usColorAdjustGreenMin)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_usColorAdjustGreen);
                // １ビットのセット
            }
            if (clsDllCapability.usColorAdjustBlueMax != clsDllCapability.usColorAdjustBlueMin)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_usColorAdjustBlue);
                // １ビットのセット
            }
            if (clsDllCapability.usWhiteBalancePreset != 0)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_eWhiteBalancePreset);
                // １ビットのセット
            }
            if (clsDllCapability.usColorMode != 0)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_eColorMode);
                // １ビットのセット
            }
            if (clsDllCapability.srChromaNoiseColorStep.slNum != 0)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srChromaNoiseColor);
                // １ビットのセット
            }
            if (clsDllCapability.srLumaNoiseColorStep.slNum != 0)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srLumaNoiseColor);
                // １ビットのセット
            }
            if (clsDllCapability.srBandingNoiseColorStep.slNum != 0)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srBandingNoiseColor);
                // １ビットのセット
            }
            if (clsDllCapability.srLumaNoiseMonochromeStep.slNum != 0)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srLumaNoiseMonochrome);
                // １ビットのセット
            }
            if (clsDllCapability.srBandingNoiseMonochromeStep.slNum != 0)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srBandingNoiseMonochrome);
                // １ビットのセット
            }
            if (clsDllCapability.usColorAberrationSwitch != 0)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_eColorAberrationSwitch);
                // １ビットのセット
            }
            if (clsDllCapability.srColorAberrationProfileStep.slNum != 0)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srColorAberrationProfile);
                // １ビットのセット
            }
            if (clsDllCapability.srColorAberrationRedStep.slNum != 0)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srColorAberrationRed);
                // １ビットのセット
            }
            if (clsDllCapability.srColorAberrationBlueStep.slNum != 0)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srColorAberrationBlue);
                // １ビットのセット
            }
            if (clsDllCapability.usDefringeSwitch != 0)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_eDefringeSwitch);
                // １ビットのセット
            }
            if (clsDllCapability.ssDefringeGreenHueStep != 0)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_ssDefringeGreenHue);
                // １ビットのセット
            }
            if (clsDllCapability.srDefringeGreenRangeStep.slNum != 0)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srDefringeGreenRange);
                // １ビットのセット
            }
            if (clsDllCapability.srDefringeGreenFuzzinessStep.slNum != 0)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srDefringeGreenFuzziness);
                // １ビットのセット
            }
            if (clsDllCapability.ssDefringeMagentaHueStep != 0)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_ssDefringeMagentaHue);
                // １ビットのセット
            }
            if (clsDllCapability.srDefringeMagentaRangeStep.slNum != 0)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srDefringeMagentaRange);
                // １ビットのセット
            }
            if (clsDllCapability.srDefringeMagentaFuzzinessStep.slNum != 0)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srDefringeMagentaFuzziness);
                // １ビットのセット
            }
            if (clsDllCapability.usColorMixingRedMax != clsDllCapability.usColorMixingRedMin)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_usColorMixingRed);
                // １ビットのセット
            }
            if (clsDllCapability.usColorMixingGreenMax != clsDllCapability.usColorMixingGreenMin)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_usColorMixingGreen);
                // １ビットのセット
            }
            if (clsDllCapability.usColorMixingBlueMax != clsDllCapability.usColorMixingBlueMin)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_usColorMixingBlue);
                // １ビットのセット
            }
            if (clsDllCapability.bFilmGrainSwitch == true)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_bFilmGrainSwitch);
                // １ビットのセット
            }
            if (clsDllCapability.srFilmGrainSizeStep.slNum != 0)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srFilmGrainSize);
                // １ビットのセット
            }
            if (clsDllCapability.srFilmGrainRoughnessStep.slNum != 0)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srFilmGrainRoughness);
                // １ビットのセット
            }
            if (clsDllCapability.bVignettingEffectSwitch == true)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_bVignettingEffectSwitch);
                // １ビットのセット
            }
            if (clsDllCapability.srVignettingEffectMidpointStep.slNum != 0)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srVignettingEffectMidpoint);
                // １ビットのセット
            }
            if (clsDllCapability.srVignettingEffectAmountStep.slNum != 0)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srVignettingEffectAmount);
                // １ビットのセット
            }
            if (clsDllCapability.usMonochromeToneRedMax != clsDllCapability.usMonochromeToneRedMin)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_usMonochromeToneRed);
                // １ビットのセット
            }
            if (clsDllCapability.usMonochromeToneGreenMax != clsDllCapability.usMonochromeToneGreenMin)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_usMonochromeToneGreen);
                // １ビットのセット
            }
            if (clsDllCapability.usMonochromeToneBlueMax != clsDllCapability.usMonochromeToneBlueMin)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_usMonochromeToneBlue);
                // １ビットのセット
            }
            // Six more fields are marked unconditionally between the capability-gated items.
            IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_eImageSize);
            // １ビットのセット
            IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_eColorSpace);
            // １ビットのセット
            IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srFlashExposure);
            // １ビットのセット
            IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_pImageUniqueID);
            // １ビットのセット
            IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_eImageDataType);
            // １ビットのセット
            IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_usWindowID);
            // １ビットのセット
            if (clsDllCapability.srWhiteBalanceTemperatureStep.slNum != 0)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srWhiteBalanceTemperature);
                // １ビットのセット
            }
            // All four trimming edges are marked together, matching how the edges are copied as a
            // unit.
            if (0 < clsDllCapability.usTrimmingMode)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_usTrimmingLeft);
                // １ビットのセット
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_usTrimmingTop);
                // １ビットのセット
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_usTrimmingRight);
                // １ビットのセット
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_usTrimmingBottom);
                // １ビットのセット
            }
            if (clsDllCapability.bColorHPCorrectionSwitch == true)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_bColorHPCorrectionSwitch);
                // １ビットのセット
            }
            if (clsDllCapability.srColorHPCorrectionLevelStep.slNum != 0)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srColorHPCorrectionLevel);
                // １ビットのセット
            }
            if (clsDllCapability.bMonochromeHPCorrectionSwitch == true)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_bMonochromeHPCorrectionSwitch);
                // １ビットのセット
            }
            if (clsDllCapability.srMonochromeHPCorrectionLevelStep.slNum != 0)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srMonochromeHPCorrectionLevel);
                // １ビットのセット
            }
            // Seven more fields are marked unconditionally.
            IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_usBracket);
            // １ビットのセット
            IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_usBurst);
            // １ビットのセット
            IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_eWB_Desc);
            // １ビットのセット
            IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_eCM_Desc);
            // １ビットのセット
            IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srExpnet);
            // １ビットのセット
            IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srExptime);
            // １ビットのセット
            IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_eFocus);
            // １ビットのセット
            if (clsDllCapability.eBinningSetting != 0)
            {
                // Binning is gated by a nonzero capability setting rather than by a step or a
                // range.
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_eBinningSetting);
                // １ビットのセット
            }
            if (clsDllCapability.srResidualColorStep.slNum != 0)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srResidualColor);
                // １ビットのセット
            }
            if (clsDllCapability.srResidualMonochromeStep.slNum != 0)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srResidualMonochrome);
                // １ビットのセット
            }
            if (clsDllCapability.srDebug3Step.slNum != 0)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srDebug3);
                // １ビットのセット
            }
            if (clsDllCapability.srDebug4Step.slNum != 0)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srDebug4);
                // １ビットのセット
            }
            // Here GC removal is gated by differing Max and Min, while the struct-to-class methods
            // gate it by a nonzero Max. A capability with Max and Min both equal to 1 therefore
            // copies values there but sets no bit here.
            if (clsDllCapability.usGCRemovalColorMax != clsDllCapability.usGCRemovalColorMin)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_usGCRemovalColor);
                // １ビットのセット
            }
            if (clsDllCapability.usDCCroppingRawMax != clsDllCapability.usDCCroppingRawMin)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_usDCCroppingRaw);
                // １ビットのセット
            }
            if (clsDllCapability.usDebug7Max != clsDllCapability.usDebug7Min)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_usDebug7);
                // １ビットのセット
            }
            if (clsDllCapability.usDebug8Max != clsDllCapability.usDebug8Min)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_usDebug8);
                // １ビットのセット
            }
            // The numbered debug items use the same kinds of gate: a nonzero rational step,
            // differing Max and Min, a nonzero value, or a true flag.
            if (clsDllCapability.usDebug9 != 0)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_eDebug9);
                // １ビットのセット
            }
            if (clsDllCapability.usDebug10 != 0)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_eDebug10);
                // １ビットのセット
            }
            if (clsDllCapability.bGPUProcessing == true)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_bGPUProcessing);
                // １ビットのセット
            }
            if (clsDllCapability.bstSavedGPUCard == true)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_stSavedGPUCard);
                // １ビットのセット
            }
            if (clsDllCapability.bDebug13 == true)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_pDebug13);
                // １ビットのセット
            }
            if (clsDllCapability.bDebug14 == true)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_pDebug14);
                // １ビットのセット
            }
            if (clsDllCapability.srDebug15Step.slNum != 0)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srDebug15);
                // １ビットのセット
            }
            if (clsDllCapability.srDebug16Step.slNum != 0)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srDebug16);
                // １ビットのセット
            }
            if (clsDllCapability.srDebug17Step.slNum != 0)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srDebug17);
                // １ビットのセット
            }
            if (clsDllCapability.srDebug18Step.slNum != 0)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srDebug18);
                // １ビットのセット
            }
            if (clsDllCapability.srDebug19Step.slNum != 0)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srDebug19);
                // １ビットのセット
            }
            if (clsDllCapability.srDebug20Step.slNum != 0)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_srDebug20);
                // １ビットのセット
            }
            if (clsDllCapability.usDebug21Max != clsDllCapability.usDebug21Min)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_usDebug21);
                // １ビットのセット
            }
            if (clsDllCapability.usDebug22Max != clsDllCapability.usDebug22Min)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_usDebug22);
                // １ビットのセット
            }
            if (clsDllCapability.usDebug23Max != clsDllCapability.usDebug23Min)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_usDebug23);
                // １ビットのセット
            }
            if (clsDllCapability.usDebug24Max != clsDllCapability.usDebug24Min)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_usDebug24);
                // １ビットのセット
            }
            if (clsDllCapability.usDebug25Max != clsDllCapability.usDebug25Min)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_usDebug25);
                // １ビットのセット
            }
            if (clsDllCapability.bDebug26 == true)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_bDebug26);
                // １ビットのセット
            }
            if (clsDllCapability.bDebug27 == true)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_bDebug27);
                // １ビットのセット
            }
            if (clsDllCapability.bDebug28 == true)
            {
                IPManager.SetAdjustmentParameters.SetFieldPresents(clAdjustment, (uint)SCCommon.EAdjustmentParameters.E_FID_bDebug28);
                // １ビットのセット
            }
            // Org側に変更を反映
            clAdjustment.usNumberOfFieldsOrg = clAdjustment.usNumberOfFieldsInner;
            // After these copies the Org fields and the working fields hold the same counter and
            // bits, so the Org set records the initial state built by this method.
            clAdjustment.ulFieldPresents0Org = clAdjustment.ulFieldPresents0;
            clAdjustment.ulFieldPresents1Org = clAdjustment.ulFieldPresents1;
            clAdjustment.ulFieldPresents2Org = clAdjustment.ulFieldPresents2;
            clAdjustment.ulFieldPresents3Org = clAdjustment.ulFieldPresents3;
        }


        /// <summary>
        /// 画像パラメータ_clas(クラス)のフィールド群 を
        /// 画像パラメータ_struc(構造体)　のフィールド群に代入する    
        ///　stAdjustment	:[O  ]画像パラメータ ｽﾄﾗｸﾁｬ構造ｸﾗｽ参照
        ///  param   	:[I  ]画像パラメータ ｸﾗｽ参照
        /// </summary>
        public static void AdjustmentParametersStrucClassDataTotFloatData(IPManager.ClassAdjustmentParameters clAdjustment, ref IPManager.StructAdjustmentParametersFloat stAdjustment)
        {
            // クラスのフィールド群を構造体に代入
            stAdjustment.eProcessVersion = (ulong)(clAdjustment.eProcessVersion);
            // Fills the struct from the class in one pass, with no capability checks and no
            // presence bits. Rationals go through SRATIONALtoFLOAT, fixed-point channels are
            // divided by 32768f, and switches become 1 or 0. Fields not assigned here, such as
            // rotation, sensor model, ISO and flash, keep whatever the caller's struct already
            // held, since stAdjustment is passed by ref.
            stAdjustment.srExposureColor = AdjustmentParametersItemChange.SRATIONALtoFLOAT(clAdjustment.srExposureColor);
            stAdjustment.srContrastColor = AdjustmentParametersItemChange.SRATIONALtoFLOAT(clAdjustment.srContrastColor);
            stAdjustment.srShadowColor = AdjustmentParametersItemChange.SRATIONALtoFLOAT(clAdjustment.srShadowColor);
            stAdjustment.srHighlightColor = AdjustmentParametersItemChange.SRATIONALtoFLOAT(clAdjustment.srHighlightColor);
            stAdjustment.srSaturationColor = AdjustmentParametersItemChange.SRATIONALtoFLOAT(clAdjustment.srSaturationColor);
            stAdjustment.srSharpnessColor = AdjustmentParametersItemChange.SRATIONALtoFLOAT(clAdjustment.srSharpnessColor);
            stAdjustment.srX3FillLightColor = AdjustmentParametersItemChange.SRATIONALtoFLOAT(clAdjustment.srX3FillLightColor);
            stAdjustment.srExposureMonochrome = AdjustmentParametersItemChange.SRATIONALtoFLOAT(clAdjustment.srExposureMonochrome);
            stAdjustment.srContrastMonochrome = AdjustmentParametersItemChange.SRATIONALtoFLOAT(clAdjustment.srContrastMonochrome);
            stAdjustment.srShadowMonochrome = AdjustmentParametersItemChange.SRATIONALtoFLOAT(clAdjustment.srShadowMonochrome);
            stAdjustment.srHighlightMonochrome = AdjustmentParametersItemChange.SRATIONALtoFLOAT(clAdjustment.srHighlightMonochrome);
            stAdjustment.srSharpnessMonochrome = AdjustmentParametersItemChange.SRATIONALtoFLOAT(clAdjustment.srSharpnessMonochrome);
            stAdjustment.srX3FillLightMonochrome = AdjustmentParametersItemChange.SRATIONALtoFLOAT(clAdjustment.srX3FillLightMonochrome);
            stAdjustment.srHighlightCorrection = AdjustmentParametersItemChange.SRATIONALtoFLOAT(clAdjustment.srHighlightCorrection);
            // Dividing by 32768f reverses the ×32768 used when storing: 24576 gives 0.75 and 32768
            // gives 1.0. A class value that was stored by truncation comes back as the truncated
            // fraction, not the original float.
            stAdjustment.usColorAdjustRed = (float)(clAdjustment.usColorAdjustRed / 32768f);
            stAdjustment.usColorAdjustGreen = (float)(clAdjustment.usColorAdjustGreen / 32768f);
            stAdjustment.usColorAdjustBlue = (float)(clAdjustment.usColorAdjustBlue / 32768f);
            // Enums are widened to int for the struct; the struct-to-class methods narrow them
            // back through ushort.
            stAdjustment.eWhiteBalancePreset = (int)clAdjustment.eWhiteBalancePreset;
            stAdjustment.eColorMode = (int)clAdjustment.eColorMode;
            // Noise values are copied whatever the ISO; CheckIsoSpeed only matters in the
            // struct-to-class direction.
            stAdjustment.srChromaNoiseColor = AdjustmentParametersItemChange.SRATIONALtoFLOAT(clAdjustment.srChromaNoiseColor);
            stAdjustment.srLumaNoiseColor = AdjustmentParametersItemChange.SRATIONALtoFLOAT(clAdjustment.srLumaNoiseColor);
            stAdjustment.srBandingNoiseColor = AdjustmentParametersItemChange.SRATIONALtoFLOAT(clAdjustment.srBandingNoiseColor);
            stAdjustment.srLumaNoiseMonochrome = AdjustmentParametersItemChange.SRATIONALtoFLOAT(clAdjustment.srLumaNoiseMonochrome);
            stAdjustment.srBandingNoiseMonochrome = AdjustmentParametersItemChange.SRATIONALtoFLOAT(clAdjustment.srBandingNoiseMonochrome);
            stAdjustment.eColorAberrationSwitch = (int)clAdjustment.eColorAberrationSwitch;
            stAdjustment.srColorAberrationProfile = AdjustmentParametersItemChange.SRATIONALtoFLOAT(clAdjustment.srColorAberrationProfile);
            stAdjustment.srColorAberrationRed = AdjustmentParametersItemChange.SRATIONALtoFLOAT(clAdjustment.srColorAberrationRed);
            stAdjustment.srColorAberrationBlue = AdjustmentParametersItemChange.SRATIONALtoFLOAT(clAdjustment.srColorAberrationBlue);
            // Hue values are copied as integers, the same values the short cast produced on the
            // way in.
            stAdjustment.eDefringeSwitch = (int)clAdjustment.eDefringeSwitch;
            stAdjustment.ssDefringeGreenHue = clAdjustment.ssDefringeGreenHue;
            stAdjustment.srDefringeGreenRange = AdjustmentParametersItemChange.SRATIONALtoFLOAT(clAdjustment.srDefringeGreenRange);
            stAdjustment.srDefringeGreenFuzziness = AdjustmentParametersItemChange.SRATIONALtoFLOAT(clAdjustment.srDefringeGreenFuzziness);
            stAdjustment.ssDefringeMagentaHue = clAdjustment.ssDefringeMagentaHue;
            stAdjustment.srDefringeMagentaRange = AdjustmentParametersItemChange.SRATIONALtoFLOAT(clAdjustment.srDefringeMagentaRange);
            stAdjustment.srDefringeMagentaFuzziness = AdjustmentParametersItemChange.SRATIONALtoFLOAT(clAdjustment.srDefringeMagentaFuzziness);
            // All three mixing weights are copied, including blue. The first struct-to-class
            // method ignores blue on the way back and derives it from red and green.
            stAdjustment.usColorMixingRed = (float)(clAdjustment.usColorMixingRed / 32768f);
            stAdjustment.usColorMixingGreen = (float)(clAdjustment.usColorMixingGreen / 32768f);
            stAdjustment.usColorMixingBlue = (float)(clAdjustment.usColorMixingBlue / 32768f);
            // Switches become 1 or 0, the two values the struct-to-class methods test for.
            if (clAdjustment.bFilmGrainSwitch == true)
            {
                stAdjustment.usFilmGrainSwitch = 1;
            }
            else
            {
                stAdjustment.usFilmGrainSwitch = 0;
            }
            stAdjustment.srFilmGrainSize = AdjustmentParametersItemChange.SRATIONALtoFLOAT(clAdjustment.srFilmGrainSize);
            stAdjustment.srFilmGrainRoughness = AdjustmentParametersItemChange.SRATIONALtoFLOAT(clAdjustment.srFilmGrainRoughness);
            if (clAdjustment.bVignettingEffectSwitch == true)
            {
                stAdjustment.usVignettingEffectSwitch = 1;
            }
            else
            {
                stAdjustment.usVignettingEffectSwitch = 0;
            }
            stAdjustment.srVignettingEffectMidpoint = AdjustmentParametersItemChange.SRATIONALtoFLOAT(clAdjustment.srVignettingEffectMidpoint);
            stAdjustment.srVignettingEffectAmount = AdjustmentParametersItemChange.SRATIONALtoFLOAT(clAdjustment.srVignettingEffectAmount);
            stAdjustment.usMonochromeToneRed = (float)(clAdjustment.usMonochromeToneRed / 32768f);
            stAdjustment.usMonochromeToneGreen = (float)(clAdjustment.usMonochromeToneGreen / 32768f);
            stAdjustment.usMonochromeToneBlue = (float)(clAdjustment.usMonochromeToneBlue / 32768f);
            stAdjustment.srWhiteBalanceTemperature = AdjustmentParametersItemChange.SRATIONALtoFLOAT(clAdjustment.srWhiteBalanceTemperature);
            // Edges are copied unchanged, so the Math.Round applied on the way back returns the
            // same integers and does not mark them as changed.
            stAdjustment.usTrimmingLeft = clAdjustment.usTrimmingLeft;
            stAdjustment.usTrimmingTop = clAdjustment.usTrimmingTop;
            stAdjustment.usTrimmingRight = clAdjustment.usTrimmingRight;
            stAdjustment.usTrimmingBottom = clAdjustment.usTrimmingBottom;
            // 切り抜き位置からアスペクト比を求める
            stAdjustment.eAspectRatioEnum = (int)SCCommon.LanveNorUtility.getAspectRateFromCropPos(
                (ushort)Math.Abs(clAdjustment.usTrimmingRight - clAdjustment.usTrimmingLeft),
                (ushort)Math.Abs(clAdjustment.usTrimmingTop - clAdjustment.usTrimmingBottom),
                (uint)clAdjustment.usDCCroppingRaw, (uint)0);
            // 切り抜きがない場合はクラスから取得する値を使用
            if ((stAdjustment.usTrimmingRight == 0) || (stAdjustment.usTrimmingBottom == 0))
            {
                // The ratio computed just above uses the crop width |right − left| and height |top
                // − bottom|, the raw DC cropping value and a format of 0. The subtraction happens
                // in int, so left 100 and right 40 still give 60. That ratio is replaced by the
                // class's stored ratio when either the right or the bottom edge is 0, meaning the
                // class holds no usable crop.
                stAdjustment.eAspectRatioEnum = (int)clAdjustment.eAspectRatio;
            }
            if (clAdjustment.bColorHPCorrectionSwitch == true)
            {
                stAdjustment.bColorHPCorrectionSwitch = 1;
            }
            else
            {
                stAdjustment.bColorHPCorrectionSwitch = 0;
            }
            if (clAdjustment.bMonochromeHPCorrectionSwitch == true)
            {
                stAdjustment.bMonochromeHPCorrectionSwitch = 1;
            }
            else
            {
                stAdjustment.bMonochromeHPCorrectionSwitch = 0;
            }
            // Binning, residual noise and the numbered debug fields are copied one to one, with
            // rationals again passing through SRATIONALtoFLOAT.
            stAdjustment.eBinningSetting = (int)clAdjustment.eBinningSetting;
            stAdjustment.srResidualColor = AdjustmentParametersItemChange.SRATIONALtoFLOAT(clAdjustment.srResidualColor);
            stAdjustment.srResidualMonochrome = AdjustmentParametersItemChange.SRATIONALtoFLOAT(clAdjustment.srResidualMonochrome);
            stAdjustment.srDebug3 = AdjustmentParametersItemChange.SRATIONALtoFLOAT(clAdjustment.srDebug3);
            stAdjustment.srDebug4 = AdjustmentParametersItemChange.SRATIONALtoFLOAT(clAdjustment.srDebug4);
            // GC removal and the raw cropping value are copied as plain integers, with no scaling.
            stAdjustment.usGCRemovalColor = clAdjustment.usGCRemovalColor;
            stAdjustment.usDCCroppingRaw = clAdjustment.usDCCroppingRaw;
            stAdjustment.usDebug7 = clAdjustment.usDebug7;
            stAdjustment.usDebug8 = clAdjustment.usDebug8;
            stAdjustment.eDebug9 = (int)clAdjustment.eDebug9;
            stAdjustment.eDebug10 = (int)clAdjustment.eDebug10;
            if (clAdjustment.bGPUProcessing == true)
            {
                stAdjustment.bGPUProcessing = 1;
            }
            else
            {
                stAdjustment.bGPUProcessing = 0;
            }
            stAdjustment.srDebug15 = AdjustmentParametersItemChange.SRATIONALtoFLOAT(clAdjustment.srDebug15);
            stAdjustment.srDebug16 = AdjustmentParametersItemChange.SRATIONALtoFLOAT(clAdjustment.srDebug16);
            stAdjustment.srDebug17 = AdjustmentParametersItemChange.SRATIONALtoFLOAT(clAdjustment.srDebug17);
            stAdjustment.srDebug18 = AdjustmentParametersItemChange.SRATIONALtoFLOAT(clAdjustment.srDebug18);
            stAdjustment.srDebug19 = AdjustmentParametersItemChange.SRATIONALtoFLOAT(clAdjustment.srDebug19);
            stAdjustment.srDebug20 = AdjustmentParametersItemChange.SRATIONALtoFLOAT(clAdjustment.srDebug20);
            stAdjustment.usDebug21 = clAdjustment.usDebug21;
            stAdjustment.usDebug22 = clAdjustment.usDebug22;
            stAdjustment.usDebug23 = clAdjustment.usDebug23;
            stAdjustment.usDebug24 = clAdjustment.usDebug24;
            stAdjustment.usDebug25 = clAdjustment.usDebug25;
            if (clAdjustment.bDebug26 == true)
            {
                stAdjustment.bDebug26 = 1;
            }
            else
            {
                stAdjustment.bDebug26 = 0;
            }
            if (clAdjustment.bDebug27 == true)
            {
                stAdjustment.bDebug27 = 1;
            }
            else
            {
                stAdjustment.bDebug27 = 0;
            }
            if (clAdjustment.bDebug28 == true)
            {
                stAdjustment.bDebug28 = 1;
            }
            else
            {
                stAdjustment.bDebug28 = 0;
            }
        }

        /// <summary>
        /// ISO感度による処理のチェック
        /// </summary>
        /// <param name="param">[I  ]画像ﾊﾟﾗﾒｰﾀ格納　参照</param>
        /// <returns>[O  ]判定結果</returns>
        public static bool CheckIsoSpeed(IPManager.ClassAdjustmentParameters param)
        {
            // Returns true when either condition holds: the class's process version, read as a
            // 64-bit number, is above 0x0001000300020000, or the ISO speed is at least 400 (the
            // negated 400u > ulIsoSpeed). A version at or below the constant with ISO 200 gives
            // false, the same version with ISO 400 gives true, and any version above the constant
            // gives true whatever the ISO.
            return (0x0001000300020000UL < (ulong)param.eProcessVersion)     // Process Version判定フラグ
                    || !(400u > param.ulIsoSpeed);    // ISO感度判定

        }

        /// <summary>
        /// 画像ファイルのタグからカメラで設定された調整値を取得し、画像パラメータに設定する
        ///　info	:[I  ]画像ファイル情報 参照
        ///　param	:[I/O]画像パラメータ クラス参照
        /// </summary>
        public static void getCameraAdjustInfo(FPManager.ImageFileInfo info, ref IPManager.ClassAdjustmentParameters param)
        {
            // These locals are reused across many tag reads, which fill them through ref.
            // byteValue, strValue and usValue are reset at several points so each new group of
            // reads starts from known values.
            string strValue = "";
            byte byteValue = 0;
            // Index 0 holds the numerator and index 1 the denominator, matching the slNum and
            // slDen fields they are copied into.
            int[] rationalValue = new int[2];
            ushort usValue = 0;
            short ssValue = 0;

            // 調整値タグを持つ形式かどうか
            bool bHasAdjustTag = (0x00040000u <= info.version) || (info.FileType == FPManager.EmFileType.DNG);
            // Two format levels decide which tags are read. Adjustment tags need a version of at
            // least 0x00040000, and extended ones at least 0x00040001; DNG files qualify for both
            // regardless of version. A version of exactly 0x00040000 therefore loads the basic
            // adjustments but not defringe or residual noise.
            bool bHasExtendedAdjustTag = (0x00040001u <= info.version) || (info.FileType == FPManager.EmFileType.DNG);

            // Most reads in this block check for OK and leave the class field as it was when the
            // tag is missing. The highlight correction read at the end does not check its result.
            if (bHasAdjustTag)
            {
                // カラーの調整値
                if (info.IfdInfo.getTagValue(FPManager.EmTagID.TAG_EXPOSUREADJUSTMENT, ref rationalValue) == FPManager.EmReturn.OK)
                {
                    // The tag's numerator and denominator are copied as they are, with no step
                    // conversion; the capability steps only apply when values come from the
                    // struct.
                    param.srExposureColor.slNum = rationalValue[0];
                    param.srExposureColor.slDen = rationalValue[1];
                }
                if (info.IfdInfo.getTagValue(FPManager.EmTagID.TAG_MAKE_CONTRAST, ref rationalValue) == FPManager.EmReturn.OK)
                {
                    param.srContrastColor.slNum = rationalValue[0];
                    param.srContrastColor.slDen = rationalValue[1];
                }
                if (info.IfdInfo.getTagValue(FPManager.EmTagID.TAG_SHADOW, ref rationalValue) == FPManager.EmReturn.OK)
                {
                    param.srShadowColor.slNum = rationalValue[0];
                    param.srShadowColor.slDen = rationalValue[1];
                }
                if (info.IfdInfo.getTagValue(FPManager.EmTagID.TAG_HIGHLIGHT, ref rationalValue) == FPManager.EmReturn.OK)
                {
                    param.srHighlightColor.slNum = rationalValue[0];
                    param.srHighlightColor.slDen = rationalValue[1];
                }
                if (info.IfdInfo.getTagValue(FPManager.EmTagID.TAG_MAKE_SATURATION, ref rationalValue) == FPManager.EmReturn.OK)
                {
                    param.srSaturationColor.slNum = rationalValue[0];
                    param.srSaturationColor.slDen = rationalValue[1];
                }
                if (info.IfdInfo.getTagValue(FPManager.EmTagID.TAG_MAKE_SHARPNESS, ref rationalValue) == FPManager.EmReturn.OK)
                {
                    param.srSharpnessColor.slNum = rationalValue[0];
                    param.srSharpnessColor.slDen = rationalValue[1];
                }
                if (info.IfdInfo.getTagValue(FPManager.EmTagID.TAG_FILLLIGHT, ref rationalValue) == FPManager.EmReturn.OK)
                {
                    param.srX3FillLightColor.slNum = rationalValue[0];
                    param.srX3FillLightColor.slDen = rationalValue[1];
                }
                // The switch is a byte tag, and Convert.ToBoolean turns any nonzero byte into
                // true.
                if (info.IfdInfo.getTagValue(FPManager.EmTagID.TAG_HIGHLIGHTPIXCELSWITCH, ref byteValue) == FPManager.EmReturn.OK)
                {
                    param.bColorHPCorrectionSwitch = Convert.ToBoolean(byteValue);
                }
                // When the GC removal tag is missing, the class gets 1 instead of keeping its
                // previous value.
                if (info.IfdInfo.getTagValue(FPManager.EmTagID.TAG_GHOSTCOLORREMOV, ref usValue) == FPManager.EmReturn.OK)
                {
                    param.usGCRemovalColor = usValue;
                }
                else
                {
                    param.usGCRemovalColor = 1;
                }

                // モノクロの調整値
                if (info.IfdInfo.getTagValue(FPManager.EmTagID.TAG_CAMERAADJUST1, ref rationalValue) == FPManager.EmReturn.OK)
                {
                    // Monochrome adjustments come from a separate group of camera-adjust tags,
                    // each stored only when its read succeeds.
                    param.srExposureMonochrome.slNum = rationalValue[0];
                    param.srExposureMonochrome.slDen = rationalValue[1];
                }
                if (info.IfdInfo.getTagValue(FPManager.EmTagID.TAG_CAMERAADJUST2, ref rationalValue) == FPManager.EmReturn.OK)
                {
                    param.srContrastMonochrome.slNum = rationalValue[0];
                    param.srContrastMonochrome.slDen = rationalValue[1];
                }
                if (info.IfdInfo.getTagValue(FPManager.EmTagID.TAG_CAMERAADJUST3, ref rationalValue) == FPManager.EmReturn.OK)
                {
                    param.srShadowMonochrome.slNum = rationalValue[0];
                    param.srShadowMonochrome.slDen = rationalValue[1];
                }
                if (info.IfdInfo.getTagValue(FPManager.EmTagID.TAG_CAMERAADJUST4, ref rationalValue) == FPManager.EmReturn.OK)
                {
                    param.srHighlightMonochrome.slNum = rationalValue[0];
                    param.srHighlightMonochrome.slDen = rationalValue[1];
                }
                if (info.IfdInfo.getTagValue(FPManager.EmTagID.TAG_CAMERAADJUST5, ref rationalValue) == FPManager.EmReturn.OK)
                {
                    param.srSharpnessMonochrome.slNum = rationalValue[0];
                    param.srSharpnessMonochrome.slDen = rationalValue[1];
                }
                if (info.IfdInfo.getTagValue(FPManager.EmTagID.TAG_CAMERAADJUST6, ref rationalValue) == FPManager.EmReturn.OK)
                {
                    param.srX3FillLightMonochrome.slNum = rationalValue[0];
                    param.srX3FillLightMonochrome.slDen = rationalValue[1];
                }
                // The monochrome HP switch is a byte tag converted the same way as the color one.
                if (info.IfdInfo.getTagValue(FPManager.EmTagID.TAG_CAMERAADJUST7, ref byteValue) == FPManager.EmReturn.OK)
                {
                    param.bMonochromeHPCorrectionSwitch = Convert.ToBoolean(byteValue);
                }

                // ハイライト補正
                info.IfdInfo.getTagValue(FPManager.EmTagID.TAG_HIGHLIGHTBLENDLEVEL, ref rationalValue);
                // The return code of the read above is ignored, so the class takes whatever
                // rationalValue holds after that call.
                param.srHighlightCorrection.slNum = rationalValue[0];
                param.srHighlightCorrection.slDen = rationalValue[1];
            }

            // ホワイトバランス
            if (bHasAdjustTag)
            {
                // With adjustment tags, the preset comes from a numeric byte tag cast straight to
                // the enum, and this read's result is not checked.
                info.IfdInfo.getTagValue(FPManager.EmTagID.TAG_WHITEBALANCEMODE, ref byteValue);
                param.eWhiteBalancePreset = (SCCommon.EWhiteBalancePreset)byteValue;
                ushort usTemperature = 0;
                // The temperature tag is an integer, stored as a rational over 1: 5500 becomes
                // 5500/1.
                if (info.IfdInfo.getTagValue(FPManager.EmTagID.TAG_CAMERAADJUST8, ref usTemperature) == FPManager.EmReturn.OK)
                {
                    param.srWhiteBalanceTemperature.slNum = (int)usTemperature;
                    param.srWhiteBalanceTemperature.slDen = 1;
                }
            }
            else
            {
                // Without adjustment tags, the preset is parsed from a text tag by
                // LanveNorUtility's mapping.
                info.IfdInfo.getTagValue(FPManager.EmTagID.TAG_PROP_WB_DESC, ref strValue);
                param.eWhiteBalancePreset = SCCommon.LanveNorUtility.getEnumFromString_WhiteBalancePreset(strValue);
            }
            // Both locals are reset so the color-mode reads do not start from the white balance
            // values.
            strValue = "";
            byteValue = 0;

            // カラーモード
            if (bHasAdjustTag)
            {
                info.IfdInfo.getTagValue(FPManager.EmTagID.TAG_COLORMODE, ref byteValue);
                param.eColorMode = (SCCommon.EColorMode)byteValue;
            }
            else
            {
                // Without adjustment tags, color mode is likewise parsed from a text description.
                info.IfdInfo.getTagValue(FPManager.EmTagID.TAG_PROP_CM_DESC, ref strValue);
                param.eColorMode = SCCommon.LanveNorUtility.getEnumFromString_ColorMode(strValue);
            }

            // ノイズリダクション
            if (bHasAdjustTag)
            {
                // Noise reduction reads do not check the return code; each class field takes
                // whatever rationalValue holds after its call.
                info.IfdInfo.getTagValue(FPManager.EmTagID.TAG_NOISEREDUCTIONCHROMA, ref rationalValue);
                param.srChromaNoiseColor.slNum = rationalValue[0];
                param.srChromaNoiseColor.slDen = rationalValue[1];

                info.IfdInfo.getTagValue(FPManager.EmTagID.TAG_NOISEREDUCTIONLUMA, ref rationalValue);
                param.srLumaNoiseColor.slNum = rationalValue[0];
                param.srLumaNoiseColor.slDen = rationalValue[1];

                info.IfdInfo.getTagValue(FPManager.EmTagID.TAG_NOISEREDUCTIONBANDING, ref rationalValue);
                param.srBandingNoiseColor.slNum = rationalValue[0];
                param.srBandingNoiseColor.slDen = rationalValue[1];
            }
            // Residual noise exists only in the extended tag set, so a file at exactly the basic
            // level leaves srResidualColor as it was.
            if (bHasExtendedAdjustTag)
            {
                info.IfdInfo.getTagValue(FPManager.EmTagID.TAG_NOISEREDUCTIONRESIDUAL, ref rationalValue);
                param.srResidualColor.slNum = rationalValue[0];
                param.srResidualColor.slDen = rationalValue[1];
            }
            if (bHasAdjustTag)
            {
                // Monochrome luma and banding noise are read from camera-adjust tags, also without
                // checking the result.
                info.IfdInfo.getTagValue(FPManager.EmTagID.TAG_CAMERAADJUST9, ref rationalValue);
                param.srLumaNoiseMonochrome.slNum = rationalValue[0];
                param.srLumaNoiseMonochrome.slDen = rationalValue[1];

                info.IfdInfo.getTagValue(FPManager.EmTagID.TAG_CAMERAADJUST10, ref rationalValue);
                param.srBandingNoiseMonochrome.slNum = rationalValue[0];
                param.srBandingNoiseMonochrome.slDen = rationalValue[1];
            }
            if (bHasExtendedAdjustTag)
            {
                info.IfdInfo.getTagValue(FPManager.EmTagID.TAG_CAMERAADJUST3, ref rationalValue);
                param.srResidualMonochrome.slNum = rationalValue[0];
                param.srResidualMonochrome.slDen = rationalValue[1];
            }
            strValue = "";
            byteValue = 0;

            // カラー調整 (0の場合は既定値)
            if (bHasAdjustTag)
            {
                // A tag value of 0 is replaced by 32768, which the struct side reads back as 1.0.
                // Nonzero values are stored as they are, and a missing tag leaves the channel
                // unchanged.
                if (info.IfdInfo.getTagValue(FPManager.EmTagID.TAG_COLORADJUSTMENT, ref usValue) == FPManager.EmReturn.OK)
                {
                    if (usValue == 0)
                    {
                        usValue = 32768;
                    }
                    param.usColorAdjustRed = usValue;
                }
                if (info.IfdInfo.getTagValue(FPManager.EmTagID.TAG_CAMERAADJUST5, ref usValue) == FPManager.EmReturn.OK)
                {
                    if (usValue == 0)
                    {
                        usValue = 32768;
                    }
                    param.usColorAdjustGreen = usValue;
                }
                if (info.IfdInfo.getTagValue(FPManager.EmTagID.TAG_CAMERAADJUST6, ref usValue) == FPManager.EmReturn.OK)
                {
                    if (usValue == 0)
                    {
                        usValue = 32768;
                    }
                    param.usColorAdjustBlue = usValue;
                }
            }

            // フリンジ補正
            if (bHasExtendedAdjustTag)
            {
                // Defringe values are read only for the extended format, and each field changes
                // only on a successful read.
                if (info.IfdInfo.getTagValue(FPManager.EmTagID.TAG_DEFRINGECOLLECTIONSWITCH, ref byteValue) == FPManager.EmReturn.OK)
                {
                    param.eDefringeSwitch = (SCCommon.EFringeCorrectionSwitch)byteValue;
                }
                if (info.IfdInfo.getTagValue(FPManager.EmTagID.TAG_DEFRINGEGREENHUE, ref ssValue) == FPManager.EmReturn.OK)
                {
                    param.ssDefringeGreenHue = ssValue;
                }
                if (info.IfdInfo.getTagValue(FPManager.EmTagID.TAG_DEFRINGEGREENRANGE, ref rationalValue) == FPManager.EmReturn.OK)
                {
                    param.srDefringeGreenRange.slNum = rationalValue[0];
                    param.srDefringeGreenRange.slDen = rationalValue[1];
                }
                if (info.IfdInfo.getTagValue(FPManager.EmTagID.TAG_DEFRINGEGREENAMOUNT, ref rationalValue) == FPManager.EmReturn.OK)
                {
                    param.srDefringeGreenFuzziness.slNum = rationalValue[0];
                    param.srDefringeGreenFuzziness.slDen = rationalValue[1];
                }
                if (info.IfdInfo.getTagValue(FPManager.EmTagID.TAG_DEFRINGEMAGENTAHUE, ref ssValue) == FPManager.EmReturn.OK)
                {
                    param.ssDefringeMagentaHue = ssValue;
                }
                if (info.IfdInfo.getTagValue(FPManager.EmTagID.TAG_DEFRINGEMAGENTARANGE, ref rationalValue) == FPManager.EmReturn.OK)
                {
                    param.srDefringeMagentaRange.slNum = rationalValue[0];
                    param.srDefringeMagentaRange.slDen = rationalValue[1];
                }
                if (info.IfdInfo.getTagValue(FPManager.EmTagID.TAG_DEFRINGEMAGENTAAMOUNT, ref rationalValue) == FPManager.EmReturn.OK)
                {
                    param.srDefringeMagentaFuzziness.slNum = rationalValue[0];
                    param.srDefringeMagentaFuzziness.slDen = rationalValue[1];
                }
            }

            // The mixing weights are copied raw, with no default for 0 and no check that they add
            // up to 32768.
            if (bHasAdjustTag)
            {
                // カラーミキシング
                if (info.IfdInfo.getTagValue(FPManager.EmTagID.TAG_BWCOLORMIXING, ref usValue) == FPManager.EmReturn.OK)
                {
                    param.usColorMixingRed = usValue;
                }
                if (info.IfdInfo.getTagValue(FPManager.EmTagID.TAG_CAMERAADJUST1, ref usValue) == FPManager.EmReturn.OK)
                {
                    param.usColorMixingGreen = usValue;
                }
                if (info.IfdInfo.getTagValue(FPManager.EmTagID.TAG_CAMERAADJUST2, ref usValue) == FPManager.EmReturn.OK)
                {
                    param.usColorMixingBlue = usValue;
                }

                // モノクロトーン (0の場合は設定しない)
                if (info.IfdInfo.getTagValue(FPManager.EmTagID.TAG_BWTORNING, ref usValue) == FPManager.EmReturn.OK && usValue != 0)
                {
                    // A tone value is stored only when the read succeeds and is nonzero. usValue
                    // is cleared before each following read so that test starts from 0.
                    param.usMonochromeToneRed = usValue;
                }
                usValue = 0;
                if (info.IfdInfo.getTagValue(FPManager.EmTagID.TAG_CAMERAADJUST4, ref usValue) == FPManager.EmReturn.OK && usValue != 0)
                {
                    param.usMonochromeToneGreen = usValue;
                }
                usValue = 0;
                if (info.IfdInfo.getTagValue(FPManager.EmTagID.TAG_CAMERAADJUST7, ref usValue) == FPManager.EmReturn.OK && usValue != 0)
                {
                    param.usMonochromeToneBlue = usValue;
                }
                usValue = 0;
            }
            usValue = 0;

            // トリミング
            if (bHasAdjustTag)
            {
                // Each trimming edge comes from its own tag, and usValue is cleared between reads.
                if (info.IfdInfo.getTagValue(FPManager.EmTagID.TAG_ASPECTRATIO, ref usValue) == FPManager.EmReturn.OK)
                {
                    param.usTrimmingLeft = usValue;
                }
                usValue = 0;
                if (info.IfdInfo.getTagValue(FPManager.EmTagID.TAG_CAMERAADJUST8, ref usValue) == FPManager.EmReturn.OK)
                {
                    param.usTrimmingTop = usValue;
                }
                usValue = 0;
                if (info.IfdInfo.getTagValue(FPManager.EmTagID.TAG_CAMERAADJUST9, ref usValue) == FPManager.EmReturn.OK)
                {
                    param.usTrimmingRight = usValue;
                }
                usValue = 0;
                if (info.IfdInfo.getTagValue(FPManager.EmTagID.TAG_CAMERAADJUST10, ref usValue) == FPManager.EmReturn.OK)
                {
                    param.usTrimmingBottom = usValue;
                }
                usValue = 0;
                // 切り抜きがない場合は画像全体とする
                if (param.usTrimmingRight == 0 && param.usTrimmingBottom == 0)
                {
                    // When both the right and bottom edges are 0, the crop is reset: left and top
                    // become 0, and right and bottom take the file header's imageRows and
                    // imageColumns, cast to ushort.
                    param.usTrimmingLeft = 0;
                    param.usTrimmingRight = (ushort)info.FileHeader.imageRows;
                    param.usTrimmingTop = 0;
                    param.usTrimmingBottom = (ushort)info.FileHeader.imageColumns;
                }
                // The aspect ratio is derived from the crop width and height (differences taken in
                // int and made positive), the raw DC cropping value and the file's data format. It
                // is set on every call for a file with adjustment tags.
                param.eAspectRatio = SCCommon.LanveNorUtility.getAspectRateFromCropPos(
                    (ushort)Math.Abs(param.usTrimmingRight - param.usTrimmingLeft),
                    (ushort)Math.Abs(param.usTrimmingBottom - param.usTrimmingTop),
                    (uint)param.usDCCroppingRaw, info.DataFormat);
            }
        }

        #region デストラクタ定義
        ~SetAdjustmentParametersUI()
        {
        }
        #endregion
    }
}
