/*
 * Converts the adjustment settings stored in a loaded image file into a
 * StructAdjustmentParametersFloat for the image-processing side. The entry point first fills the
 * fields every file has: version, zeroed size, rotation and process mode. It then picks a reader
 * by format. Files at version 0x00040000 or above, and every DNG, take the V4 routines, which
 * prefer an SPPA directory section over header tags. Older files go through the V3 reader here,
 * which looks up one tag after another, turns text tags into numeric codes and applies defaults
 * where a tag is absent or zero. The struct is passed by ref, so any field a reader does not write
 * keeps whatever the caller put there.
 */
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;
using System;

namespace LanveNor.Main.MainProcess
{
    /// <summary>ファイルIOで取得したパラメータをAdjustmentパラメータにセット</summary>
    public partial class SetAdjustmentParametersFileIO
    {
        /// <summary>
        /// ファイルIOで取得したパラメータをStructAdjustmentParametersFloatにセット
        /// </summary>
        /// <param name="IfParam">AdjustmentパラメータIF</param>
        /// <param name="stAdjustment">拡張AdjustmentParameters構造体</param>
        public static void AdjustmentParametersFileIOToStructFloatData(AdjustmentParametersIF IfParam, ref StructAdjustmentParametersFloat stAdjustment)
        {
            // wk is reused as the output buffer for both the rotation tag and the mark value, so
            // it is reset to 0 before its second use below.
            uint wk = 0;

            // The version stored here is what the format test further down compares against, so it
            // must be set before that test runs.
            stAdjustment.uiX3FileVersion = IfParam.cFileInfo.version;
            // Width and height are always zeroed; none of the readers in this file write them
            // afterwards.
            stAdjustment.usWidth = 0;
            stAdjustment.usHeight = 0;
            // 回転
            IfParam.cFileInfo.getTagValue(EmTagID.TAG_HEAD_ROTATION, ref wk);
            stAdjustment.eRotate = wk;

            // Processモードのセット
            wk = 0;
            // The process mode defaults to 0 and stays 0 when the mark value cannot be read at
            // all.
            stAdjustment.eProcessMode = 0;
            if (FileIOUtility.getFileTagMarkValue(IfParam.cFileInfo, ref wk))
            {
                // Mode 1 needs both bit 0x02 of the mark value and a FOVb or DNG file. A mark of
                // 0x03 on a DNG gives 1, the same mark on any other file type gives 0, and a mark
                // of 0x01 gives 0 whatever the type.
                if (0 != (wk & 0x02))
                {
                    if ((EmFileType.FOVb == IfParam.cFileInfo.FileType) || (EmFileType.DNG == IfParam.cFileInfo.FileType))
                    {
                        stAdjustment.eProcessMode = 1;
                    }
                    else
                    {
                        stAdjustment.eProcessMode = 0;
                    }
                }
                else
                {
                    stAdjustment.eProcessMode = 0;
                }
            }
            // A DNG takes this path even when its version is below 0x00040000. The V4 common step
            // runs first, and then exactly one of the SPPA or header readers adds to what it set.
            if ((0x00040000u <= stAdjustment.uiX3FileVersion) || (IfParam.cFileInfo.FileType == EmFileType.DNG))
            {
                // Ver11以降
                AdjustmentParametersFileIOToStructFloatDataV4Common(IfParam.cFileInfo, ref stAdjustment);
                // The first directory entry whose type compares equal to "SPPA" hands the
                // conversion to the SPPA reader and ends the method.
                foreach (DirectorySectionEntry sectionEntry in IfParam.cFileInfo.Directory.entry)
                {
                    if (0 == sectionEntry.Type.CompareTo("SPPA"))
                    {
                        AdjustmentParametersFileIOToStructFloatDataV4FromSppa(IfParam, ref stAdjustment);
                        return;
                    }
                }
                // Reached only when the loop found no SPPA entry; the return that follows keeps
                // the V3 branch from running as well.
                AdjustmentParametersFileIOToStructFloatDataV4FromHeader(IfParam.cFileInfo, ref stAdjustment);
                return;
            }
            else
            {
                // Ver10以前
                AdjustmentParametersFileIOToStructFloatDataV3(IfParam.cFileInfo, ref stAdjustment);
            }
        }

        /// <summary>
        /// ファイルIOで取得したパラメータをStructAdjustmentParametersFloatにセット
        /// </summary>
        /// <param name="imageFileInfo">画像ファイル情報</param>
        /// <param name="stAdjustment">拡張AdjustmentParameters構造体</param>
        public static void AdjustmentParametersFileIOToStructFloatDataV3(ImageFileInfo imageFileInfo, ref StructAdjustmentParametersFloat stAdjustment)
        {
            uint wk = 0;
            string wks = null;

            // Version, size and rotation are set again here, so this reader gives the same
            // starting fields when it is called directly with only an ImageFileInfo.
            stAdjustment.uiX3FileVersion = imageFileInfo.version;
            stAdjustment.usWidth = 0;
            stAdjustment.usHeight = 0;
            // 回転
            imageFileInfo.getTagValue(EmTagID.TAG_HEAD_ROTATION, ref wk);
            stAdjustment.eRotate = wk;

            /** カメラファイル名のセット　*/
            imageFileInfo.getTagValue(EmTagID.TAG_PROP_CAMNAME, ref stAdjustment.pCamfileData);

            /** センサーモデルの取得 */
            wks = null;
            imageFileInfo.getTagValue(EmTagID.TAG_PROP_SENSORID, ref wks);
            // The sensor ID text maps to its number, for example "F13" to 13. Any other text, and
            // a null left by a missing tag, falls to default and gives 0.
            switch (wks)
            {
                case "F23":
                    stAdjustment.eSensorModel = 23;
                    break;
                case "F20":
                    stAdjustment.eSensorModel = 20;
                    break;
                case "F13":
                    stAdjustment.eSensorModel = 13;
                    break;
                case "F7":
                    stAdjustment.eSensorModel = 7;
                    break;
                default:
                    stAdjustment.eSensorModel = 0;
                    break;
            }
            // Each of these calls passes the field's current value as the last argument along with
            // the tag, and the result is stored back in the same field. The shutter speed alone
            // comes from its own helper.
            stAdjustment.ulIsoSpeed = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_PROP_ISO, stAdjustment.ulIsoSpeed);
            stAdjustment.urFocalLength = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_PROP_FLENGTH, stAdjustment.urFocalLength);
            stAdjustment.urFNumber = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_PROP_APERTURE, stAdjustment.urFNumber);
            stAdjustment.urShutterSpeed = getShutterValueFloat(imageFileInfo);
            stAdjustment.urObjectDistance = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_SUBJECTDISTANCE, stAdjustment.urObjectDistance);
            stAdjustment.srExposureCamera = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_PROP_EXPCOMP, stAdjustment.srExposureCamera);
            // wks is reset to null before each text lookup, so a value from the previous tag
            // cannot carry over into this one.
            wks = null;
            imageFileInfo.getTagValue(EmTagID.TAG_PROP_FLASH, ref wks);
            // Only the exact text "OFF" turns flash off. A missing tag (null) or any other text,
            // such as "ON", gives 1.
            if ("OFF" == wks)
            {
                stAdjustment.usFlash = 0;
            }
            else
            {
                stAdjustment.usFlash = 1;
            }

            /** 通常 */
            stAdjustment.srExposureColor = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_HEAD_EXPOSURE_ADJUST, stAdjustment.srExposureColor);
            stAdjustment.srContrastColor = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_HEAD_CONTRAST_ADJUST, stAdjustment.srContrastColor);
            stAdjustment.srShadowColor = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_HEAD_SHADOW_ADJUST, stAdjustment.srShadowColor);
            stAdjustment.srHighlightColor = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_HEAD_HIGHLIGHT_ADJUST, stAdjustment.srHighlightColor);
            stAdjustment.srSaturationColor = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_HEAD_SATURATION_ADJUST, stAdjustment.srSaturationColor);
            stAdjustment.srSharpnessColor = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_HEAD_SHARPNESS_ADJUST, stAdjustment.srSharpnessColor);
            stAdjustment.srX3FillLightColor = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_HEAD_X3_FILL_LIGHT_ADJUST, stAdjustment.srX3FillLightColor);
            // Highlight correction is read only when its tag entry exists, so files without it
            // leave the field at its incoming value.
            IfdEntry ifdWk1 = imageFileInfo.fineIfdEntry(EmTagID.TAG_HEAD_HIGHLIGHT_BLEND_LVL);
            if (null != ifdWk1)
            {
                stAdjustment.srHighlightCorrection = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_HEAD_HIGHLIGHT_BLEND_LVL, stAdjustment.srHighlightCorrection);
            }
            /** モノクローム */
            stAdjustment.srExposureMonochrome = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_HEAD_BW_EXPOSURE_ADJUST, stAdjustment.srExposureMonochrome);
            stAdjustment.srContrastMonochrome = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_HEAD_BW_CONTRAST_ADJUST, stAdjustment.srContrastMonochrome);
            stAdjustment.srShadowMonochrome = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_HEAD_BW_SHADOW_ADJUST, stAdjustment.srShadowMonochrome);
            stAdjustment.srHighlightMonochrome = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_HEAD_BW_HIGHLIGHT_ADJUST, stAdjustment.srHighlightMonochrome);
            stAdjustment.srSharpnessMonochrome = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_HEAD_BW_SHARPNESS_ADJUST, stAdjustment.srSharpnessMonochrome);
            stAdjustment.srX3FillLightMonochrome = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_HEAD_BW_X3_FILL_LIGHT_ADJUST, stAdjustment.srX3FillLightMonochrome);

            /** カラー調整 */
            stAdjustment.usColorAdjustRed = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_HEAD_COLOR_ADJUST_RED, stAdjustment.usColorAdjustRed);
            // 初期値が0だったら1にする
            if (0 == stAdjustment.usColorAdjustRed)
            {
                stAdjustment.usColorAdjustRed = 1;
            }

            // Green follows the same zero-to-one rule as red: a read of 0 ends as 1, while a value
            // such as 0.8 is kept unchanged.
            stAdjustment.usColorAdjustGreen = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_HEAD_COLOR_ADJUST_GREEN, stAdjustment.usColorAdjustGreen);
            // 初期値が0だったら1にする
            if (0 == stAdjustment.usColorAdjustGreen)
            {
                stAdjustment.usColorAdjustGreen = 1;
            }

            stAdjustment.usColorAdjustBlue = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_HEAD_COLOR_ADJUST_BLUE, stAdjustment.usColorAdjustBlue);
            // 初期値が0だったら1にする
            if (0 == stAdjustment.usColorAdjustBlue)
            {
                stAdjustment.usColorAdjustBlue = 1;
            }

            /** ホワイトバランスプリセット*/
            wks = null;
            imageFileInfo.getTagValue(EmTagID.TAG_HEAD_WHITEBALANCE, ref wks);
            // Text names map to preset codes that do not follow the order of the cases. "Daylight"
            // and "Sunlight" both give 2, and unknown or missing text gives 0.
            switch (wks)
            {
                case "Daylight":
                case "Sunlight":
                    stAdjustment.eWhiteBalancePreset = 2;
                    break;
                case "Shade":
                    stAdjustment.eWhiteBalancePreset = 3;
                    break;
                case "Overcast":
                    stAdjustment.eWhiteBalancePreset = 4;
                    break;
                case "Incandescent":
                    stAdjustment.eWhiteBalancePreset = 5;
                    break;
                case "Fluorescent":
                    stAdjustment.eWhiteBalancePreset = 6;
                    break;
                case "Flash":
                    stAdjustment.eWhiteBalancePreset = 7;
                    break;
                case "Auto":
                    stAdjustment.eWhiteBalancePreset = 1;
                    break;
                case "Monochrome":
                    stAdjustment.eWhiteBalancePreset = 9;
                    break;
                case "Custom":
                    stAdjustment.eWhiteBalancePreset = 8;
                    break;
                case "ColorTemp":
                    stAdjustment.eWhiteBalancePreset = 11;
                    break;
                case "Auto(Natural)":
                    stAdjustment.eWhiteBalancePreset = 10;
                    break;
                default:
                    stAdjustment.eWhiteBalancePreset = 0;
                    break;
            }


            /** カラーモード*/
            wks = null;
            imageFileInfo.getTagValue(EmTagID.TAG_HEAD_COLOR_MODE, ref wks);
            // Color mode names become codes 3 to 12, with "FCGreen" and "ForestGreen" sharing 10
            // and "Cinematic" placed at 12 out of order. Any other text, or null, gives 0.
            switch (wks)
            {
                case "Standard":
                    stAdjustment.eColorMode = 3;
                    break;
                case "Vivid":
                    stAdjustment.eColorMode = 4;
                    break;
                case "Neutral":
                    stAdjustment.eColorMode = 5;
                    break;
                case "Portrait":
                    stAdjustment.eColorMode = 6;
                    break;
                case "Landscape":
                    stAdjustment.eColorMode = 7;
                    break;
                case "FCBlue":
                    stAdjustment.eColorMode = 8;
                    break;
                case "Cinematic":
                    stAdjustment.eColorMode = 12;
                    break;
                case "SunsetRed":
                    stAdjustment.eColorMode = 9;
                    break;
                case "FCGreen":
                case "ForestGreen":
                    stAdjustment.eColorMode = 10;
                    break;
                case "FCYellow":
                    stAdjustment.eColorMode = 11;
                    break;
                default:
                    stAdjustment.eColorMode = 0;
                    break;
            }

            //null値の場合は、NR係数を0.5にする
            IfdEntry ifdWk2 = imageFileInfo.fineIfdEntry(EmTagID.TAG_HEAD_CHROMA_NOISE_REDUC_LVL);
            //ファイル側のUI値を取得
            if (null != ifdWk2)
            {
                stAdjustment.srChromaNoiseColor = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_HEAD_CHROMA_NOISE_REDUC_LVL, stAdjustment.srChromaNoiseColor);
            }
            else
            {
                stAdjustment.srChromaNoiseColor = 0.5f;
            }
            // Each noise level below follows the same pattern. The tag's presence, not its value,
            // decides between reading it and the 0.5 default, so a present tag holding 0 stays 0.
            ifdWk2 = imageFileInfo.fineIfdEntry(EmTagID.TAG_HEAD_LUMA_NOISE_REDUCTION_LVL);
            //ファイル側のUI値を取得
            if (null != ifdWk2)
            {
                stAdjustment.srLumaNoiseColor = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_HEAD_LUMA_NOISE_REDUCTION_LVL, stAdjustment.srLumaNoiseColor);
            }
            else
            {
                stAdjustment.srLumaNoiseColor = 0.5f;
            }
            ifdWk2 = imageFileInfo.fineIfdEntry(EmTagID.TAG_HEAD_BANDING_NOISE_REDUC_LVL);
            //ファイル側のUI値を取得
            if (null != ifdWk2)
            {
                stAdjustment.srBandingNoiseColor = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_HEAD_BANDING_NOISE_REDUC_LVL, stAdjustment.srBandingNoiseColor);
            }
            else
            {
                stAdjustment.srBandingNoiseColor = 0.5f;
            }
            ifdWk2 = imageFileInfo.fineIfdEntry(EmTagID.TAG_HEAD_RESIDUAL_NOISE_REDUC_LVL);
            //ファイル側のUI値を取得
            if (null != ifdWk2)
            {
                stAdjustment.srResidualColor = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_HEAD_RESIDUAL_NOISE_REDUC_LVL, stAdjustment.srResidualColor);
            }
            else
            {
                stAdjustment.srResidualColor = 0.5f;
            }
            ifdWk2 = imageFileInfo.fineIfdEntry(EmTagID.TAG_HEAD_BW_LUMA_NOISE_REDUC_LVL);
            //ファイル側のUI値を取得
            if (null != ifdWk2)
            {
                stAdjustment.srLumaNoiseMonochrome = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_HEAD_BW_LUMA_NOISE_REDUC_LVL, stAdjustment.srLumaNoiseMonochrome);
            }
            else
            {
                stAdjustment.srLumaNoiseMonochrome = 0.5f;
            }
            ifdWk2 = imageFileInfo.fineIfdEntry(EmTagID.TAG_HEAD_BW_BANDING_NOISE_REDUC_LVL);
            //ファイル側のUI値を取得
            if (null != ifdWk2)
            {
                stAdjustment.srBandingNoiseMonochrome = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_HEAD_BW_BANDING_NOISE_REDUC_LVL, stAdjustment.srBandingNoiseMonochrome);
            }
            else
            {
                stAdjustment.srBandingNoiseMonochrome = 0.5f;
            }
            ifdWk2 = imageFileInfo.fineIfdEntry(EmTagID.TAG_HEAD_RESIDUAL_NOISE_REDUC_LVL);
            //ファイル側のUI値を取得
            if (null != ifdWk2)
            {
                stAdjustment.srResidualMonochrome = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_HEAD_RESIDUAL_NOISE_REDUC_LVL, stAdjustment.srResidualMonochrome);
            }
            else
            {
                stAdjustment.srResidualMonochrome = 0.5f;
            }

            /** 色収差*/
            // スイッチが0だったらOFF
            float wkf = 0f;
            // The result has three outcomes. Switch 0 gives 0 whatever the lens setting is. A
            // nonzero switch with lens mode 0 gives 1. A nonzero switch with a nonzero lens mode,
            // for example 1, gives 2.
            imageFileInfo.getTagValue(EmTagID.TAG_HEAD_COLOR_ABER_CORREC_ONOFF_SW, ref wkf);
            if (0 == wkf)
            {
                stAdjustment.eColorAberrationSwitch = 0;
            }
            else
            {
                // プロファイルの種類が0だったらユーザー設定値
                float mode = 0;
                imageFileInfo.getTagValue(EmTagID.TAG_HEAD_COLOR_ABER_CORREC_LENS_SW, ref mode);
                // ユーザー設定値
                if (0 == mode)
                {
                    stAdjustment.eColorAberrationSwitch = 1;
                }
                else
                {
                    stAdjustment.eColorAberrationSwitch = 2;
                }
            }
            // The level and the red and blue amounts are read whatever the switch decided, so they
            // are filled in even when correction is off.
            stAdjustment.srColorAberrationProfile = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_HEAD_COLOR_ABER_CORREC_LVL, stAdjustment.srColorAberrationProfile);
            stAdjustment.srColorAberrationRed = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_HEAD_COLOR_ABER_CORREC_RED, stAdjustment.srColorAberrationRed);
            stAdjustment.srColorAberrationBlue = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_HEAD_COLOR_ABER_CORREC_BLUE, stAdjustment.srColorAberrationBlue);

            /** 偽色低減*/
            uint wkSwD = 0;
            // The defringe fields are written only when the green tag reads nonzero. Otherwise the
            // switch, hue, range and fuzziness fields all keep their incoming values, and the
            // magenta tag is never read.
            imageFileInfo.getTagValue(EmTagID.TAG_HEAD_DEFRINGE_GREEN, ref wkSwD);
            if (0 != wkSwD)
            {
                //float形式の値をuintに変換
                wkSwD = (uint)BitConverter.ToSingle(BitConverter.GetBytes(wkSwD), 0);
                // Layout, traced on an integer of 0x01A00504: bits 24–27 give 1 (on), bits 16–23
                // give hue 160, bits 8–11 give range step 5, and bits 1–4 give (0x04 >> 1) & 0x0F
                // = 2 as the fuzziness step.
                uint backGreenGo = (wkSwD >> 24) & 0x0F;

                //Magenta
                uint wkwMg = 0;
                imageFileInfo.getTagValue(EmTagID.TAG_HEAD_DEFRINGE_MAGENTA, ref wkwMg);
                //float形式の値をuintに変換
                wkwMg = (uint)BitConverter.ToSingle(BitConverter.GetBytes(wkwMg), 0);
                // Magenta is packed in the same layout as green, so the same shifts and masks
                // apply.
                uint backMegentaGo = (wkwMg >> 24) & 0x0F;

                //Switch
                stAdjustment.eDefringeSwitch = 0;
                //Green  
                if (backGreenGo != 0)
                {
                    // The two flags add up to form the switch: 0 means neither, 1 green only, 2
                    // magenta only, and 3 both.
                    stAdjustment.eDefringeSwitch += 1;
                }
                // Magenta
                if (backMegentaGo != 0)
                {
                    stAdjustment.eDefringeSwitch += 2;
                }

                //Hue
                stAdjustment.ssDefringeGreenHue = (int)((wkSwD >> 16) & 0xFF);
                // Range and fuzziness are 4-bit indexes, 0 to 15, turned into values by
                // getFringeStep. The hue above is stored as the raw 8-bit number.
                stAdjustment.srDefringeGreenRange = getFringeStep((int)((wkSwD >> 8) & 0x0F));
                stAdjustment.srDefringeGreenFuzziness = getFringeStep((int)((wkSwD >> 1) & 0x0F));

                //Hue
                stAdjustment.ssDefringeMagentaHue = (int)((wkwMg >> 16) & 0xFF);
                // The magenta hue, range and fuzziness are unpacked exactly as for green, from the
                // magenta integer.
                stAdjustment.srDefringeMagentaRange = getFringeStep((int)((wkwMg >> 8) & 0x0F));
                stAdjustment.srDefringeMagentaFuzziness = getFringeStep((int)((wkwMg >> 1) & 0x0F));
            }

            /** カラーミキシングパラメータ */
            if (imageFileInfo.fineIfdEntry(EmTagID.TAG_HEAD_BW_COLOR_MIXING_RED) != null)
            {
                // Each mixing channel is read only if its entry exists, so a file missing a
                // channel leaves that field at its incoming value.
                stAdjustment.usColorMixingRed = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_HEAD_BW_COLOR_MIXING_RED, stAdjustment.usColorMixingRed);
            }
            if (imageFileInfo.fineIfdEntry(EmTagID.TAG_HEAD_BW_COLOR_MIXING_GREEN) != null)
            {
                stAdjustment.usColorMixingGreen = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_HEAD_BW_COLOR_MIXING_GREEN, stAdjustment.usColorMixingGreen);
            }
            if (imageFileInfo.fineIfdEntry(EmTagID.TAG_HEAD_BW_COLOR_MIXING_BLUE) != null)
            {
                stAdjustment.usColorMixingBlue = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_HEAD_BW_COLOR_MIXING_BLUE, stAdjustment.usColorMixingBlue);
            }

            /** フィルムフレイン */
            stAdjustment.usFilmGrainSwitch = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_HEAD_BW_FILM_GRAIN_ONOFF_SW, stAdjustment.usFilmGrainSwitch);

            // Grain size and roughness are read with 0 passed in, and they replace the field only
            // when the result is positive. A missing tag, 0 or a negative value leaves the
            // caller's value in place; a size of 1.5, for example, is stored.
            if (imageFileInfo.fineIfdEntry(EmTagID.TAG_HEAD_BW_FILM_GRAIN_SIZE) != null)
            {
                float rGrainSize = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_HEAD_BW_FILM_GRAIN_SIZE, 0);
                if (rGrainSize > 0.0)
                {
                    stAdjustment.srFilmGrainSize = rGrainSize;
                }
            }
            if (imageFileInfo.fineIfdEntry(EmTagID.TAG_HEAD_BW_FILM_GRAIN_ROUGHNESS) != null)
            {
                float rGrainRoughness = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_HEAD_BW_FILM_GRAIN_ROUGHNESS, 0);
                if (rGrainRoughness > 0.0)
                {
                    stAdjustment.srFilmGrainRoughness = rGrainRoughness;
                }
            }

            /** 口径食低減 */
            stAdjustment.usVignettingEffectSwitch = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_HEAD_BW_VIGNETTING_SW, stAdjustment.usVignettingEffectSwitch);
            stAdjustment.srVignettingEffectMidpoint = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_HEAD_BW_VIGNETTING_POSITION, stAdjustment.srVignettingEffectMidpoint);
            stAdjustment.srVignettingEffectAmount = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_HEAD_BW_VIGNETTING_ADJUST, stAdjustment.srVignettingEffectAmount);

            /** モノクロフィルター */
            stAdjustment.usMonochromeToneRed = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_HEAD_BW_TONING_COLORS_RED, stAdjustment.usMonochromeToneRed);
            // A toning factor of 0 is replaced by 1.0, the same rule as the color adjustment
            // factors. A red of 0 becomes 1.0, while 0.6 is kept.
            if (0 == stAdjustment.usMonochromeToneRed)
            {
                stAdjustment.usMonochromeToneRed = 1.0f;
            }
            stAdjustment.usMonochromeToneGreen = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_HEAD_BW_TONING_COLORS_GREEN, stAdjustment.usMonochromeToneGreen);
            if (0 == stAdjustment.usMonochromeToneGreen)
            {
                stAdjustment.usMonochromeToneGreen = 1.0f;
            }
            stAdjustment.usMonochromeToneBlue = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_HEAD_BW_TONING_COLORS_BLUE, stAdjustment.usMonochromeToneBlue);
            if (0 == stAdjustment.usMonochromeToneBlue)
            {
                stAdjustment.usMonochromeToneBlue = 1.0f;
            }
        }
    }
}
