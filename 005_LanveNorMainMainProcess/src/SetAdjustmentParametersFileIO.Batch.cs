/*
 * Copies a chosen subset of image-adjustment values from a batch result struct into an image's tag
 * data, one tag at a time, through the class's setAdjustmentParameterToImageFileInfo helper. The
 * caller's list of parameter identifiers drives a single loop. Each identifier is matched in a
 * switch and checked against the camera capability record. If the camera supports it, the value is
 * converted to the tag's form and written. Most values pass through unchanged, while white balance
 * and color mode become text labels and the two defringe settings are packed into bit fields. The
 * same Ifd is passed by reference into every write, so each write sees the state left by the one
 * before, and the final state returns to the caller.
 */
using System;
using System.Collections.Generic;
using System.Text;

using LanveNor.Main.MainProcess;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Common;

namespace LanveNor.Main.MainProcess
{
    /// <summary>
    /// パパラメータファイルI/Oクラス
    /// </summary>
    public partial class SetAdjustmentParametersFileIO
    {
        /// <summary>
        /// 設定したいIfdポインタをバッチモードに移す
        /// </summary>
        /// <param name="imageFileInfo">格納するデータクラス(メモリ)</param>
        /// <param name="stAdjustment">結果構造体(バッチデータ)</param>
        /// <param name="updataAdjust">格納したいフラグ</param>
        /// <param name="capability">Camera Capability</param>
        /// <param name="ifd">格納する先のIfd</param>
        public static void AdjustmentParametersStructDataToClassDataBatch(ImageFileInfo imageFileInfo, 
                                                                          StructAdjustmentParametersFloat stAdjustment, 
                                                                          List<EAdjustmentParameters> updataAdjust, 
                                                                          ClassDllCapabilityData capability, 
                                                                          ref Ifd ifd)
        {
            // Shared by the white balance and color mode branches. Each path that writes it
            // assigns it first, so a label from an earlier pass of the loop is never written by
            // mistake.
            string dtParam = null;

            // Writes happen in list order, one or more tags per identifier. An empty list writes
            // nothing, a null list makes foreach throw NullReferenceException, and a repeated
            // identifier writes its tags again with the same values.
            foreach (EAdjustmentParameters t in updataAdjust)
            {
                switch (t)
                {
                    /// データクラスにExposure設定
                    case EAdjustmentParameters.E_FID_srExposureColor:
                        {
                            // Slider-type parameters follow this pattern: a zero step count
                            // (slNum) in the capability record skips the write, so the tag keeps
                            // whatever it held before.
                            if (0 != capability.srExposureColorStep.slNum)
                                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_EXPOSURE_ADJUST, stAdjustment.srExposureColor, ref ifd);
                            break;
                        }
                    case EAdjustmentParameters.E_FID_srContrastColor:
                        {
                            if (0 != capability.srContrastColorStep.slNum)
                                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_CONTRAST_ADJUST, stAdjustment.srContrastColor, ref ifd);
                            break;
                        }

                    case EAdjustmentParameters.E_FID_srShadowColor:
                        {
                            if (0 != capability.srShadowColorStep.slNum)
                                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_SHADOW_ADJUST, stAdjustment.srShadowColor, ref ifd);
                            break;
                        }

                    case EAdjustmentParameters.E_FID_srSaturationColor:
                        {
                            if (0 != capability.srSaturationColorStep.slNum)
                                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_SATURATION_ADJUST, stAdjustment.srSaturationColor, ref ifd);
                            break;
                        }

                    case EAdjustmentParameters.E_FID_srSharpnessColor:
                        {
                            if (0 != capability.srSharpnessColorStep.slNum)
                                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_SHARPNESS_ADJUST, stAdjustment.srSharpnessColor, ref ifd);
                            break;
                        }

                    case EAdjustmentParameters.E_FID_srHighlightColor:
                        {
                            if (0 != capability.srHighlightColorStep.slNum)
                                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_HIGHLIGHT_ADJUST, stAdjustment.srHighlightColor, ref ifd);
                            break;
                        }

                    case EAdjustmentParameters.E_FID_srX3FillLightColor:
                        {
                            if (0 != capability.srX3FillLightColorStep.slNum)
                                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_X3_FILL_LIGHT_ADJUST, stAdjustment.srX3FillLightColor, ref ifd);
                            break;
                        }

                    // The highlight correction value goes to the blend level tag, whose name
                    // differs from the parameter's, but the gate is still this parameter's own
                    // step count.
                    case EAdjustmentParameters.E_FID_srHighlightCorrection:
                        {
                            if (0 != capability.srHighlightCorrectionStep.slNum)
                                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_HIGHLIGHT_BLEND_LVL, stAdjustment.srHighlightCorrection, ref ifd);
                            break;
                        }

                    /// AWB
                    case EAdjustmentParameters.E_FID_eWhiteBalancePreset:
                        {
                            // A zero white balance capability skips the whole branch, including
                            // the label lookup.
                            if (0 != capability.usWhiteBalancePreset)
                            {
                                // Stays true unless the chosen preset turns out to be unsupported;
                                // only then is the tag write skipped.
                                bool bsetParm = true;
                                // The stored value is narrowed to ushort before it is matched as a
                                // preset, so the label depends only on that narrowed value.
                                switch ((EWhiteBalancePreset)(ushort)stAdjustment.eWhiteBalancePreset)
                                {
                                    case EWhiteBalancePreset.E_WB_DAYLIGHT:
                                        dtParam = "Sunlight";
                                        break;
                                    case EWhiteBalancePreset.E_WB_SHADE:
                                        dtParam = "Shade";
                                        break;
                                    case EWhiteBalancePreset.E_WB_OVERCAST:
                                        dtParam = "Overcast";
                                        break;
                                    case EWhiteBalancePreset.E_WB_INCANDESCENT:
                                        dtParam = "Incandescent";
                                        break;
                                    case EWhiteBalancePreset.E_WB_FLUORESCENT:
                                        dtParam = "Fluorescent";
                                        break;
                                    case EWhiteBalancePreset.E_WB_FLASH:
                                        dtParam = "Flash";
                                        break;
                                    case EWhiteBalancePreset.E_WB_AUTO:
                                        dtParam = "Auto";
                                        break;
                                    case EWhiteBalancePreset.E_WB_MONOCHROME:
                                        dtParam = "Monochrome";
                                        break;
                                    case EWhiteBalancePreset.E_WB_CUSTOM:
                                        dtParam = "Custom";
                                        break;
                                    case EWhiteBalancePreset.E_WB_AUTO_LIGHT:
                                        dtParam = "Auto(Natural)";
                                        break;
                                    case EWhiteBalancePreset.E_WB_COLOR_TEMP:
                                        // Color temperature is written only when the camera also
                                        // reports a non-zero temperature step count. Otherwise
                                        // bsetParm turns false and no white balance tag is written
                                        // at all, so the previous label stays in place.
                                        if (0 != capability.srWhiteBalanceTemperatureStep.slNum)
                                            dtParam = "ColorTemp";
                                        else
                                            bsetParm = false;
                                        break;
                                    default:
                                        // An unrecognized preset still writes the tag, with an
                                        // empty label, because bsetParm stays true here. The color
                                        // mode default below instead writes nothing.
                                        dtParam = "";
                                        break;
                                }
                                if (true == bsetParm)
                                    setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_WHITEBALANCE, dtParam, ref ifd);
                            }
                            break;
                        }
                    //Color Mode
                    case EAdjustmentParameters.E_FID_eColorMode:
                        {
                            // usColorMode serves both as an on/off gate (any non-zero value) and
                            // as a bit mask, which is tested below for FCBlue.
                            if (0 != capability.usColorMode)
                            {
                                bool bsetParm = true;
                                // Narrowed to ushort before the match, as with the white balance
                                // preset.
                                switch ((EColorMode)(ushort)stAdjustment.eColorMode)
                                {
                                    case EColorMode.E_COLOR_MODE_STANDARD:
                                        dtParam = "Standard";
                                        break;
                                    case EColorMode.E_COLOR_MODE_VIVID:
                                        dtParam = "Vivid";
                                        break;
                                    case EColorMode.E_COLOR_MODE_NEUTRAL:
                                        dtParam = "Neutral";
                                        break;
                                    case EColorMode.E_COLOR_MODE_PORTRAIT:
                                        dtParam = "Portrait";
                                        break;
                                    case EColorMode.E_COLOR_MODE_LANDSCAPE:
                                        dtParam = "Landscape";
                                        break;
                                    case EColorMode.E_COLOR_MODE_CINEMA:
                                        dtParam = "Cinematic";
                                        break;
                                    case EColorMode.E_COLOR_MODE_SUNSETRED:
                                        dtParam = "SunsetRed";
                                        break;
                                    case EColorMode.E_COLOR_MODE_FCGREEN:
                                        dtParam = "FCGreen";
                                        break;
                                    case EColorMode.E_COLOR_MODE_FCYELLOW:
                                        dtParam = "FCYellow";
                                        break;
                                    case EColorMode.E_COLOR_MODE_FCBLUE:
                                        // Bit 7 (1 << 7 = 128) of the capability mask enables
                                        // FCBlue. For example, a mask of 0x7F has that bit clear,
                                        // so FCBlue is skipped, while 0xFF writes it. The other
                                        // modes need only a non-zero mask.
                                        if ((capability.usColorMode & (1 << 7)) > 0)
                                        {
                                            dtParam = "FCBlue";
                                        }
                                        else
                                        {
                                            bsetParm = false;
                                        }
                                        break;
                                    // Unknown modes are skipped entirely, so the color mode tag
                                    // keeps whatever it held.
                                    default:
                                        bsetParm = false;
                                        dtParam = "";
                                        break;
                                }
                                if (true == bsetParm)
                                    setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_COLOR_MODE, dtParam, ref ifd);
                            }
                            break;
                        }

                    // The red identifier carries all three channels. Red, green and blue are each
                    // written when their own maximum in the capability record is non-zero,
                    // independently of the others.
                    case EAdjustmentParameters.E_FID_usColorAdjustRed:
                        {
                            if (0 != capability.usColorAdjustRedMax)
                                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_COLOR_ADJUST_RED, stAdjustment.usColorAdjustRed, ref ifd);
                            if (0 != capability.usColorAdjustGreenMax)
                                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_COLOR_ADJUST_GREEN, stAdjustment.usColorAdjustGreen, ref ifd);
                            if (0 != capability.usColorAdjustBlueMax)
                                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_COLOR_ADJUST_BLUE, stAdjustment.usColorAdjustBlue, ref ifd);
                            break;
                        }

                    case EAdjustmentParameters.E_FID_srChromaNoiseColor:
                        {
                            // Chroma noise needs a non-zero step count first; the process version
                            // then decides whether the ISO speed matters.
                            if (0 != capability.srChromaNoiseColorStep.slNum)
                            {
                                //旧プロセスバージョンではISO400以上の場合だけ更新する
                                if (281487861743616UL >= stAdjustment.eProcessVersion)
                                {
                                    // Reached only for process versions at or below the constant.
                                    // Here the level is written only when the ISO speed is 400 or
                                    // more: ISO 200 leaves the tag as it was, and ISO 400 writes
                                    // it.
                                    if (400f <= stAdjustment.ulIsoSpeed)
                                        setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_CHROMA_NOISE_REDUC_LVL, stAdjustment.srChromaNoiseColor, ref ifd);
                                }
                                else
                                {
                                    // Later process versions write the level at any ISO speed.
                                    setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_CHROMA_NOISE_REDUC_LVL, stAdjustment.srChromaNoiseColor, ref ifd);
                                }
                            }
                            break;
                        }

                    // Luma noise follows the same version and ISO rule as chroma noise above,
                    // gated on its own step count.
                    case EAdjustmentParameters.E_FID_srLumaNoiseColor:
                        {
                            if (0 != capability.srLumaNoiseColorStep.slNum)
                            {
                                //旧プロセスバージョンではISO400以上の場合だけ更新する
                                if (281487861743616UL >= stAdjustment.eProcessVersion)
                                {
                                    if (400f <= stAdjustment.ulIsoSpeed)
                                        setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_LUMA_NOISE_REDUCTION_LVL, stAdjustment.srLumaNoiseColor, ref ifd);
                                }
                                else
                                {
                                    setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_LUMA_NOISE_REDUCTION_LVL, stAdjustment.srLumaNoiseColor, ref ifd);
                                }
                            }
                            break;
                        }

                    // Banding noise, like residual noise below, is gated on its step count only,
                    // with no ISO or version test.
                    case EAdjustmentParameters.E_FID_srBandingNoiseColor:
                        {
                            if (0 != capability.srBandingNoiseColorStep.slNum)
                                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_BANDING_NOISE_REDUC_LVL, stAdjustment.srBandingNoiseColor, ref ifd);
                            break;
                        }

                    case EAdjustmentParameters.E_FID_srResidualColor:
                        {
                            if (0 != capability.srResidualColorStep.slNum)
                                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_RESIDUAL_NOISE_REDUC_LVL, stAdjustment.srResidualColor, ref ifd);
                            break;
                        }


                    /// Color収差用の画像クラスにデータ設定
                    case EAdjustmentParameters.E_FID_eColorAberrationSwitch:
                        {
                            // usColorAberrationSwitch is also a bit mask: any non-zero value
                            // enables this branch, and bit 1 (value 2) is tested again in the 2.0
                            // branch below.
                            if (0 != capability.usColorAberrationSwitch)
                            {
                                // The switch value selects one of three outcomes. 1.0 writes the
                                // switch and the manual red and blue strengths, 2.0 writes the
                                // switch and possibly the lens profile settings, and anything else
                                // writes 0.0 to the switch. The comparisons are exact, so a value
                                // such as 1.5 falls into the last case.
                                if (1.0f == stAdjustment.eColorAberrationSwitch)
                                {
                                    setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_COLOR_ABER_CORREC_ONOFF_SW, 1.0f, ref ifd);

                                    // データクラスに補正強度設定
                                    if (0 != capability.srColorAberrationRedStep.slNum)
                                        setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_COLOR_ABER_CORREC_RED, stAdjustment.srColorAberrationRed, ref ifd);
                                    if (0 != capability.srColorAberrationBlueStep.slNum)
                                        setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_COLOR_ABER_CORREC_BLUE, stAdjustment.srColorAberrationBlue, ref ifd);
                                }
                                else if (2.0f == stAdjustment.eColorAberrationSwitch)
                                {
                                    setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_COLOR_ABER_CORREC_ONOFF_SW, 2.0f, ref ifd);

                                    // The lens switch tag is set to 1.0 only when the mask has bit
                                    // 1. For example, a mask of 1 writes switch 2.0 but no lens or
                                    // profile tags, while a mask of 3 also writes the lens switch,
                                    // and the profile level too when its step count is non-zero.
                                    if ((capability.usColorAberrationSwitch & 2) > 0)
                                    {
                                        setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_COLOR_ABER_CORREC_LENS_SW, 1.0f, ref ifd);

                                        // データクラスにプロファイル補正経由を設定
                                        if (0 != capability.srColorAberrationProfileStep.slNum)
                                            setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_COLOR_ABER_CORREC_LVL, stAdjustment.srColorAberrationProfile, ref ifd);
                                    }
                                }
                                else
                                {
                                    // Any value other than exactly 1.0 or 2.0, including 0.0,
                                    // writes an explicit 0.0 here instead of leaving the tag
                                    // alone.
                                    setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_COLOR_ABER_CORREC_ONOFF_SW, 0.0f, ref ifd);
                                }
                            }
                            break;
                        }

                    case EAdjustmentParameters.E_FID_eDefringeSwitch:     /// イメージファイルクラスにデータ設定
                        {
                            // Defringe shares the color aberration capability gate; when that gate
                            // is zero, neither defringe tag is written.
                            if (0 != capability.usColorAberrationSwitch)
                            {
                                // gimage and mimage start as the on/off flags for green and
                                // magenta, then are reused as scratch for each field packed into
                                // their tag.
                                UInt32 defringedata = 0;
                                UInt32 gimage = 0;
                                UInt32 mimage = 0;

                                // The defringe switch selects which colors are on: 1.0 is green
                                // only, 2.0 magenta only and 3.0 both. Any other value leaves both
                                // flags at 0, yet both tags are still written, carrying the off
                                // flag.
                                if (1.0f == stAdjustment.eDefringeSwitch)
                                {
                                    gimage = 1;
                                }
                                else if (2.0f == stAdjustment.eDefringeSwitch)
                                {
                                    mimage = 1;
                                }
                                else if (3.0f == stAdjustment.eDefringeSwitch)
                                {
                                    gimage = 1;
                                    mimage = 1;
                                }

                                // Greenパラメータセット
                                defringedata = 0;
                                // Green layout: the on flag is shifted to bit 24, the hue to bit
                                // 16, the range times 10 to bit 8, and the fuzziness times 10 to
                                // bit 1. The fields are combined with OR, so bits of wide values
                                // merge, and bit 0 is always left 0.
                                defringedata = defringedata | (gimage << 24);
                                gimage = (UInt32)stAdjustment.ssDefringeGreenHue;
                                defringedata = defringedata | (gimage << 16);
                                // Range and fuzziness are scaled by 10 and rounded by
                                // Convert.ToUInt32, which rounds to the nearest whole number with
                                // ties to even and throws OverflowException for values that round
                                // below zero.
                                gimage = Convert.ToUInt32(stAdjustment.srDefringeGreenRange * 10);
                                defringedata = defringedata | (gimage << 8);
                                gimage = Convert.ToUInt32(stAdjustment.srDefringeGreenFuzziness * 10);
                                // Example: green on, hue 5, range 1.5 and fuzziness 2.0 give (1 <<
                                // 24) | (5 << 16) | (15 << 8) | (20 << 1) = 16777216 + 327680 +
                                // 3840 + 40 = 17108776.
                                defringedata = defringedata | (gimage << 1);
                                // float型にUInt32のBitをそのまま入れ込む
                                defringedata = BitConverter.ToUInt32(BitConverter.GetBytes((float)defringedata), 0);
                                // Before this write, the packed integer was converted to a float
                                // by value, and that float's IEEE single-precision bits were
                                // reread as UInt32. The tag therefore receives those bits, not the
                                // packed number itself. 17108776 is even and below 2^25, so it
                                // survives the float conversion exactly.
                                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_DEFRINGE_GREEN, defringedata, ref ifd);

                                // Magentaパラメータセット
                                defringedata = 0;
                                // Magenta is packed in the same layout from its own flag, hue,
                                // range and fuzziness, and converted to float bits the same way
                                // before writing.
                                defringedata = defringedata | (mimage << 24);
                                mimage = (UInt32)stAdjustment.ssDefringeMagentaHue;
                                defringedata = defringedata | (mimage << 16);
                                mimage = Convert.ToUInt32(stAdjustment.srDefringeMagentaRange * 10);
                                defringedata = defringedata | (mimage << 8);
                                mimage = Convert.ToUInt32(stAdjustment.srDefringeMagentaFuzziness * 10);
                                defringedata = defringedata | (mimage << 1);
                                // float型にUInt32のBitをそのまま入れ込む
                                defringedata = BitConverter.ToUInt32(BitConverter.GetBytes((float)defringedata), 0);
                                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_DEFRINGE_MAGENTA, defringedata, ref ifd);

                            }
                            break;
                        }

                    /// Monochrome
                    case EAdjustmentParameters.E_FID_srExposureMonochrome:
                        {
                            // Monochrome parameters use the same step-count gate as the color
                            // ones, each writing its own BW tag.
                            if (0 != capability.srExposureMonochromeStep.slNum)
                                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_BW_EXPOSURE_ADJUST, stAdjustment.srExposureMonochrome, ref ifd);
                            break;
                        }

                    case EAdjustmentParameters.E_FID_srContrastMonochrome:
                        {
                            if (0 != capability.srContrastMonochromeStep.slNum)
                                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_BW_CONTRAST_ADJUST, stAdjustment.srContrastMonochrome, ref ifd);
                            break;
                        }

                    case EAdjustmentParameters.E_FID_srShadowMonochrome:
                        {
                            if (0 != capability.srShadowMonochromeStep.slNum)
                                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_BW_SHADOW_ADJUST, stAdjustment.srShadowMonochrome, ref ifd);
                            break;
                        }

                    case EAdjustmentParameters.E_FID_srSharpnessMonochrome:
                        {
                            if (0 != capability.srSharpnessMonochromeStep.slNum)
                                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_BW_SHARPNESS_ADJUST, stAdjustment.srSharpnessMonochrome, ref ifd);
                            break;
                        }

                    case EAdjustmentParameters.E_FID_srHighlightMonochrome:
                        {
                            if (0 != capability.srHighlightMonochromeStep.slNum)
                                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_BW_HIGHLIGHT_ADJUST, stAdjustment.srHighlightMonochrome, ref ifd);
                            break;
                        }

                    case EAdjustmentParameters.E_FID_srX3FillLightMonochrome:
                        {
                            if (0 != capability.srX3FillLightMonochromeStep.slNum)
                                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_BW_X3_FILL_LIGHT_ADJUST, stAdjustment.srX3FillLightMonochrome, ref ifd);
                            break;
                        }

                    // Like the color adjust case, this one identifier writes up to three mixing
                    // channels, each gated on its own maximum.
                    case EAdjustmentParameters.E_FID_usColorMixingRed:
                        {
                            if (0 != capability.usColorMixingRedMax)
                                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_BW_COLOR_MIXING_RED, stAdjustment.usColorMixingRed, ref ifd);
                            if (0 != capability.usColorMixingGreenMax)
                                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_BW_COLOR_MIXING_GREEN, stAdjustment.usColorMixingGreen, ref ifd);
                            if (0 != capability.usColorMixingBlueMax)
                                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_BW_COLOR_MIXING_BLUE, stAdjustment.usColorMixingBlue, ref ifd);
                            break;
                        }

                    // Film grain and vignetting on/off use boolean capability flags instead of
                    // step counts, and the switch value is written as given.
                    case EAdjustmentParameters.E_FID_bFilmGrainSwitch:
                        {
                            if (capability.bFilmGrainSwitch)
                                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_BW_FILM_GRAIN_ONOFF_SW, stAdjustment.usFilmGrainSwitch, ref ifd);
                            break;
                        }

                    case EAdjustmentParameters.E_FID_srFilmGrainSize:
                        {
                            if (0 != capability.srFilmGrainSizeStep.slNum)
                                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_BW_FILM_GRAIN_SIZE, stAdjustment.srFilmGrainSize, ref ifd);
                            break;
                        }

                    case EAdjustmentParameters.E_FID_srFilmGrainRoughness:
                        {
                            if (0 != capability.srFilmGrainRoughnessStep.slNum)
                                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_BW_FILM_GRAIN_ROUGHNESS, stAdjustment.srFilmGrainRoughness, ref ifd);
                            break;
                        }

                    case EAdjustmentParameters.E_FID_srLumaNoiseMonochrome:
                        {
                            if (0 != capability.srLumaNoiseMonochromeStep.slNum)
                                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_BW_LUMA_NOISE_REDUC_LVL, stAdjustment.srLumaNoiseMonochrome, ref ifd);
                            break;
                        }

                    case EAdjustmentParameters.E_FID_srBandingNoiseMonochrome:
                        {
                            if (0 != capability.srBandingNoiseMonochromeStep.slNum)
                                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_BW_BANDING_NOISE_REDUC_LVL, stAdjustment.srBandingNoiseMonochrome, ref ifd);
                            break;
                        }

                    case EAdjustmentParameters.E_FID_srResidualMonochrome:
                        {
                            if (0 != capability.srResidualMonochromeStep.slNum)
                                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_RESIDUAL_NOISE_REDUC_LVL, stAdjustment.srResidualMonochrome, ref ifd);
                            break;
                        }

                    case EAdjustmentParameters.E_FID_bVignettingEffectSwitch:
                        {
                            if (capability.bVignettingEffectSwitch)
                                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_BW_VIGNETTING_SW, stAdjustment.usVignettingEffectSwitch, ref ifd);
                            break;
                        }

                    case EAdjustmentParameters.E_FID_srVignettingEffectAmount:
                        {
                            if (0 != capability.srVignettingEffectMidpointStep.slNum)
                                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_BW_VIGNETTING_POSITION, stAdjustment.srVignettingEffectAmount, ref ifd);
                            break;
                        }

                    case EAdjustmentParameters.E_FID_srVignettingEffectMidpoint:
                        {
                            if (0 != capability.srVignettingEffectAmountStep.slNum)
                                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_BW_VIGNETTING_ADJUST, stAdjustment.srVignettingEffectMidpoint, ref ifd);
                            break;
                        }

                    // Toning writes red, green and blue together under the red identifier, each
                    // gated on its own maximum.
                    case EAdjustmentParameters.E_FID_usMonochromeToneRed:
                        {
                            if (0 != capability.usMonochromeToneRedMax)
                                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_BW_TONING_COLORS_RED, stAdjustment.usMonochromeToneRed, ref ifd);
                            if (0 != capability.usMonochromeToneGreenMax)
                                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_BW_TONING_COLORS_GREEN, stAdjustment.usMonochromeToneGreen, ref ifd);
                            if (0 != capability.usMonochromeToneBlueMax)
                                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_BW_TONING_COLORS_BLUE, stAdjustment.usMonochromeToneBlue, ref ifd);
                            break;
                        }

                    default:
                        {
                            // Identifiers with no case here write nothing. Only their name is
                            // logged, and the loop moves on to the next identifier.
                            LanveNorUtility.Log("default:" + t.ToString() , false);
                            break;
                        }
                }
            }
        }
    }
}
