using System;
using System.Linq;
using LanveNor.Common;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;

namespace LanveNor.Main.MainProcess
{
	/// <summary>
	/// パラメータ取得クラス（Manager層のFileIOから受け取ったパラメータをManager層のStructureに格納する処理）
	/// </summary>
	public partial class SetAdjustmentParametersFileIO
    {
        /// <summary>
        /// カメラパラメータ（Jpeg/Tiff専用）
        /// </summary>
        /// <param name="imageFileInfo">ファイル情報クラス</param>
        /// <param name="stAdjustment">Floatボタン用 調整値パラメータ</param>
        public static void AdjustmentParametersFileIOToStructFloatDataJpegTiff(ImageFileInfo imageFileInfo, ref StructAdjustmentParametersFloat stAdjustment)
        {
            //調整値設定
            {
                //color Exposure
                stAdjustment.srExposureColor = float.NaN;
                // The NaN preset is what the field keeps if the read does not assign it. Every
                // adjustment below follows the same pattern.
                imageFileInfo.getTagValueCustomFloat(imageFileInfo, (EmTagID)DortanexTagId.DORTANEX_CM_EXPOSURE, ref stAdjustment.srExposureColor);

                //color Contrast
                stAdjustment.srContrastColor = float.NaN;
                imageFileInfo.getTagValueCustomFloat(imageFileInfo, (EmTagID)DortanexTagId.DORTANEX_CM_CONTRAST, ref stAdjustment.srContrastColor);

                //color Shadow
                stAdjustment.srShadowColor = float.NaN;
                imageFileInfo.getTagValueCustomFloat(imageFileInfo, (EmTagID)DortanexTagId.DORTANEX_CM_SHADOW, ref stAdjustment.srShadowColor);

                //color Highlight
                stAdjustment.srHighlightColor = float.NaN;
                imageFileInfo.getTagValueCustomFloat(imageFileInfo, (EmTagID)DortanexTagId.DORTANEX_CM_HIGHLIGHT, ref stAdjustment.srHighlightColor);

                //color Saturation
                stAdjustment.srSaturationColor = float.NaN;
                imageFileInfo.getTagValueCustomFloat(imageFileInfo, (EmTagID)DortanexTagId.DORTANEX_CM_SATURATION, ref stAdjustment.srSaturationColor);

                //color Sharpness
                stAdjustment.srSharpnessColor = float.NaN;
                imageFileInfo.getTagValueCustomFloat(imageFileInfo, (EmTagID)DortanexTagId.DORTANEX_CM_SHARPNESS, ref stAdjustment.srSharpnessColor);

                //color X3Fill
                stAdjustment.srX3FillLightColor = float.NaN;
                imageFileInfo.getTagValueCustomFloat(imageFileInfo, (EmTagID)DortanexTagId.DORTANEX_CM_X3FILL, ref stAdjustment.srX3FillLightColor);

                //HighlightCorrection
                stAdjustment.srHighlightCorrection = float.NaN;
                imageFileInfo.getTagValueCustomFloat(imageFileInfo, (EmTagID)DortanexTagId.DORTANEX_HIGHLIGHT_CORRECTION, ref stAdjustment.srHighlightCorrection);

                //mono Exposure
                stAdjustment.srExposureMonochrome = float.NaN;
                // The monochrome fields read the same tags as the colour fields above, so each one
                // ends up equal to its colour counterpart.
                imageFileInfo.getTagValueCustomFloat(imageFileInfo, (EmTagID)DortanexTagId.DORTANEX_CM_EXPOSURE, ref stAdjustment.srExposureMonochrome);

                //mono Contrast
                stAdjustment.srContrastMonochrome = float.NaN;
                imageFileInfo.getTagValueCustomFloat(imageFileInfo, (EmTagID)DortanexTagId.DORTANEX_CM_CONTRAST, ref stAdjustment.srContrastMonochrome);

                //mono Shadow
                stAdjustment.srShadowMonochrome = float.NaN;
                imageFileInfo.getTagValueCustomFloat(imageFileInfo, (EmTagID)DortanexTagId.DORTANEX_CM_SHADOW, ref stAdjustment.srShadowMonochrome);

                //mono Highlight
                stAdjustment.srHighlightMonochrome = float.NaN;
                imageFileInfo.getTagValueCustomFloat(imageFileInfo, (EmTagID)DortanexTagId.DORTANEX_CM_HIGHLIGHT, ref stAdjustment.srHighlightMonochrome);

                //mono Sharpness
                stAdjustment.srSharpnessMonochrome = float.NaN;
                imageFileInfo.getTagValueCustomFloat(imageFileInfo, (EmTagID)DortanexTagId.DORTANEX_CM_SHARPNESS, ref stAdjustment.srSharpnessMonochrome);

                //mono X3Fill
                stAdjustment.srX3FillLightMonochrome = float.NaN;
                imageFileInfo.getTagValueCustomFloat(imageFileInfo, (EmTagID)DortanexTagId.DORTANEX_CM_X3FILL, ref stAdjustment.srX3FillLightMonochrome);

                // ホワイトバランス設定 ※Jpeg/Tiffは常にカスタムWB
                {
                    // The NaN presets survive when the tag is neither ASCII nor SRATIONAL, or when
                    // the CC string does not parse. NaN is not equal to 0, so the fallbacks below
                    // leave it unchanged and it reaches the structure.
                    float fRed = float.NaN;
                    float fGreen = float.NaN;
                    float fBlue = float.NaN;

                    // カスタムWB XYZ設定値
                    EmFieldType fieldType = imageFileInfo.getTagType((EmTagID)DortanexTagId.DORTANEX_CCCC);
                    if (fieldType == EmFieldType.ASCII)
                    {
                        // CC文字列で取得
                        String ccString = "";
                        imageFileInfo.getTagValue((EmTagID)DortanexTagId.DORTANEX_CCCC, ref ccString);

                        FColorFloat fCMY = new FColorFloat();

                        // The gains are computed only when the CC string parses into CMY. On
                        // failure the NaN presets remain.
                        if (CalcurateAutoAdjustSetting.CCStringToCMY(ccString, ref fCMY))
                        {
                            // RGBゲインに変換
                            FColorFloat rgbGain = CalcurateAutoAdjustSetting.CMYFilterToRGBGains(fCMY);

                            // 計算した値を保存
                            fRed = (float)rgbGain.R;
                            fGreen = (float)rgbGain.G;
                            fBlue = (float)rgbGain.B;
                        }
                    }
                    else if (fieldType == EmFieldType.SRATIONAL)
                    {
                        //Ｒの分子／分母
                        //Ｇの分子／分母
                        //Ｂの分子／分母
                        Int32[] value = new Int32[6];
                        imageFileInfo.getTagValue((EmTagID)DortanexTagId.DORTANEX_CCCC, ref value);
                        // The gains are set only when six values come back. Otherwise they keep
                        // the NaN preset.
                        if (value.Count() == 6)
                        {
                            // Each gain is numerator over denominator scaled by 0x8000, so a ratio
                            // of 1 gives 32768. For example, 3/2 gives 49152. A zero denominator
                            // yields Infinity or NaN rather than an exception.
                            fRed = ((float)value[0] / (float)value[1]) * 0x8000;
                            fGreen = ((float)value[2] / (float)value[3]) * 0x8000;
                            fBlue = ((float)value[4] / (float)value[5]) * 0x8000;
                        }
                    }

                    //エラー判定（WB情報が無い時に0が入ってくる）
                    if (0 == fRed)
                    {
                        // A zero gain becomes 1 so that a file without white balance data does not
                        // zero a channel. Only exact 0 is replaced.
                        fRed = 1f;
                    }

                    if (0 == fGreen)
                    {
                        fGreen = 1f;
                    }

                    if (0 == fBlue)
                    {
                        fBlue = 1f;
                    }

                    // These may still hold NaN, as described where the gains are declared.
                    stAdjustment.usColorAdjustRed = fRed;
                    stAdjustment.usColorAdjustGreen = fGreen;
                    stAdjustment.usColorAdjustBlue = fBlue;
                }

                // ColorChroma Noise Reduction
                {
                    // The value is read only when the entry exists. Otherwise the field is left as
                    // NaN.
                    IfdEntry ifdEntry = imageFileInfo.fineIfdEntry((EmTagID)DortanexTagId.DORTANEX_COLOREVO_ChromaNoiseColor);
                    stAdjustment.srChromaNoiseColor = float.NaN;
                    if (ifdEntry != null)
                    {
                        imageFileInfo.getTagValueCustomFloat(imageFileInfo, (EmTagID)DortanexTagId.DORTANEX_COLOREVO_ChromaNoiseColor, ref stAdjustment.srChromaNoiseColor);
                    }
                    else
                    {
                        stAdjustment.srChromaNoiseColor = float.NaN;
                    }
                }

                // ColorLuma Noise Reduction
                {
                    IfdEntry ifdEntry = imageFileInfo.fineIfdEntry((EmTagID)DortanexTagId.DORTANEX_COLOREVO_LumaNoiseColor);
                    stAdjustment.srLumaNoiseColor = float.NaN;
                    if (ifdEntry != null)
                    {
                        imageFileInfo.getTagValueCustomFloat(imageFileInfo, (EmTagID)DortanexTagId.DORTANEX_COLOREVO_LumaNoiseColor, ref stAdjustment.srLumaNoiseColor);
                    }
                    else
                    {
                        stAdjustment.srLumaNoiseColor = float.NaN;
                    }
                }

                // ColorBanding Noise Reduction
                {
                    IfdEntry ifdEntry = imageFileInfo.fineIfdEntry((EmTagID)DortanexTagId.DORTANEX_BandingReduction_Color);
                    stAdjustment.srBandingNoiseColor = float.NaN;
                    if (ifdEntry != null)
                    {
                        imageFileInfo.getTagValueCustomFloat(imageFileInfo, (EmTagID)DortanexTagId.DORTANEX_BandingReduction_Color, ref stAdjustment.srBandingNoiseColor);
                    }
                    else
                    {
                        stAdjustment.srBandingNoiseColor = float.NaN;
                    }
                }

                // ColorResidual Noise Reduction
                {
                    IfdEntry ifdEntry = imageFileInfo.fineIfdEntry((EmTagID)DortanexTagId.DORTANEX_ResidualNoiseReduction_Color);
                    stAdjustment.srResidualColor = float.NaN;
                    if (ifdEntry != null)
                    {
                        imageFileInfo.getTagValueCustomFloat(imageFileInfo, (EmTagID)DortanexTagId.DORTANEX_ResidualNoiseReduction_Color, ref stAdjustment.srResidualColor);
                    }
                    else
                    {
                        stAdjustment.srResidualColor = float.NaN;
                    }
                }

                // MonoNR はJpeg/Tiffファイルには存在しないので、すべてColor調整値で初期化
                stAdjustment.srLumaNoiseMonochrome = stAdjustment.srLumaNoiseColor;
                stAdjustment.srBandingNoiseMonochrome = stAdjustment.srBandingNoiseColor;
                stAdjustment.srResidualMonochrome = stAdjustment.srResidualColor;

                // LensSettings
                {
                    stAdjustment.eColorAberrationSwitch = float.NaN;
                    imageFileInfo.getTagValueCustomFloat(imageFileInfo, (EmTagID)DortanexTagId.DORTANEX_ENABLE_LENS_PERIPHERALILLUMINATIONCOLORSHADING, ref stAdjustment.eColorAberrationSwitch);

                    stAdjustment.srColorAberrationProfile = float.NaN;
                    imageFileInfo.getTagValueCustomFloat(imageFileInfo, (EmTagID)DortanexTagId.DORTANEX_LENS_PERIPHERALILLUMINATIONCOLORSHADING_PROFILLENSCORRECTION, ref stAdjustment.srColorAberrationProfile);

                    stAdjustment.srColorAberrationRed = float.NaN;
                    imageFileInfo.getTagValueCustomFloat(imageFileInfo, (EmTagID)DortanexTagId.DORTANEX_LENS_PERIPHERALILLUMINATIONCOLORSHADING_RED, ref stAdjustment.srColorAberrationRed);

                    stAdjustment.srColorAberrationBlue = float.NaN;
                    imageFileInfo.getTagValueCustomFloat(imageFileInfo, (EmTagID)DortanexTagId.DORTANEX_LENS_PERIPHERALILLUMINATIONCOLORSHADING_BLUE, ref stAdjustment.srColorAberrationBlue);

                    stAdjustment.eDefringeSwitch = float.NaN;
                    imageFileInfo.getTagValueCustomFloat(imageFileInfo, (EmTagID)DortanexTagId.DORTANEX_ENABLE_LENS_DEFRINGE, ref stAdjustment.eDefringeSwitch);

                    stAdjustment.ssDefringeGreenHue = float.NaN;
                    imageFileInfo.getTagValueCustomFloat(imageFileInfo, (EmTagID)DortanexTagId.DORTANEX_LENS_DEFRINGE_GREEN_HUE, ref stAdjustment.ssDefringeGreenHue);

                    stAdjustment.srDefringeGreenRange = float.NaN;
                    imageFileInfo.getTagValueCustomFloat(imageFileInfo, (EmTagID)DortanexTagId.DORTANEX_LENS_DEFRINGE_GREEN_RANGE, ref stAdjustment.srDefringeGreenRange);

                    stAdjustment.srDefringeGreenFuzziness = float.NaN;
                    imageFileInfo.getTagValueCustomFloat(imageFileInfo, (EmTagID)DortanexTagId.DORTANEX_LENS_DEFRINGE_GREEN_FUZZINESS, ref stAdjustment.srDefringeGreenFuzziness);

                    stAdjustment.ssDefringeMagentaHue = float.NaN;
                    imageFileInfo.getTagValueCustomFloat(imageFileInfo, (EmTagID)DortanexTagId.DORTANEX_LENS_DEFRINGE_MAGENTA_HUE, ref stAdjustment.ssDefringeMagentaHue);

                    stAdjustment.srDefringeMagentaRange = float.NaN;
                    imageFileInfo.getTagValueCustomFloat(imageFileInfo, (EmTagID)DortanexTagId.DORTANEX_LENS_DEFRINGE_MAGENTA_RANGE, ref stAdjustment.srDefringeMagentaRange);

                    stAdjustment.srDefringeMagentaFuzziness = float.NaN;
                    imageFileInfo.getTagValueCustomFloat(imageFileInfo, (EmTagID)DortanexTagId.DORTANEX_LENS_DEFRINGE_MAGENTA_FUZZINESS, ref stAdjustment.srDefringeMagentaFuzziness);
                }

                // Color Mixing
                {
                    ushort[] colorMixing = new ushort[3];
                    imageFileInfo.getTagValue((EmTagID)DortanexTagId.DORTANEX_APPLY_COLORMIX_MATRIX, ref colorMixing);

                    // Each value is scaled so that 0x8000 maps to 1.0. For example, 16384 gives
                    // 0.5. Elements the read leaves unset stay at 0 and give 0.0.
                    stAdjustment.usColorMixingRed = colorMixing[0] / (float)0x8000;
                    stAdjustment.usColorMixingGreen = colorMixing[1] / (float)0x8000;
                    stAdjustment.usColorMixingBlue = colorMixing[2] / (float)0x8000;
                }

                // Film Grain
                {
                    stAdjustment.usFilmGrainSwitch = float.NaN;
                    imageFileInfo.getTagValueCustomFloat(imageFileInfo, (EmTagID)DortanexTagId.DORTANEX_FILMGRAIN_CONTROL, ref stAdjustment.usFilmGrainSwitch);

                    stAdjustment.srFilmGrainSize = float.NaN;
                    imageFileInfo.getTagValueCustomFloat(imageFileInfo, (EmTagID)DortanexTagId.DORTANEX_FILMGRAIN_SIZE, ref stAdjustment.srFilmGrainSize);

                    stAdjustment.srFilmGrainRoughness = float.NaN;
                    imageFileInfo.getTagValueCustomFloat(imageFileInfo, (EmTagID)DortanexTagId.DORTANEX_FILMGRAIN_ROUGHNESS, ref stAdjustment.srFilmGrainRoughness);
                }

                // Vignetting Effect
                {
                    stAdjustment.usVignettingEffectSwitch = float.NaN;
                    imageFileInfo.getTagValueCustomFloat(imageFileInfo, (EmTagID)DortanexTagId.DORTANEX_ENABLE_LUT_VIGNETTING_DIFFUSION_EFFECT, ref stAdjustment.usVignettingEffectSwitch);

                    stAdjustment.srVignettingEffectMidpoint = float.NaN;
                    imageFileInfo.getTagValueCustomFloat(imageFileInfo, (EmTagID)DortanexTagId.DORTANEX_LUT_VIGNETTING_DIFFUSION_MIDPOINT, ref stAdjustment.srVignettingEffectMidpoint);

                    stAdjustment.srVignettingEffectAmount = float.NaN;
                    imageFileInfo.getTagValueCustomFloat(imageFileInfo, (EmTagID)DortanexTagId.DORTANEX_LUT_VIGNETTING_DIFFUSION_AMOUNT, ref stAdjustment.srVignettingEffectAmount);
                }

                // Monochrome Tone
                {
                    ushort[] monoTone = new ushort[3];
                    imageFileInfo.getTagValue((EmTagID)DortanexTagId.DORTANEX_MONO_RGB, ref monoTone);

                    // Same scaling as the colour mixing: 0x8000 gives 1.0 and 49152 gives 1.5.
                    stAdjustment.usMonochromeToneRed = monoTone[0] / (float)0x8000;
                    stAdjustment.usMonochromeToneGreen = monoTone[1] / (float)0x8000;
                    stAdjustment.usMonochromeToneBlue = monoTone[2] / (float)0x8000;
                }
            }
        }

        /// <summary>
        /// カメラパラメータ（DORTANEX Proパラメータ出力, DORTANEX 1.XFパラメータ入力）
        /// </summary>
        /// <param name="imageFileInfo">ファイル情報クラス</param>
        /// <param name="stAdjustment">Floatボタン用 調整値パラメータ</param>
        public static void AdjustmentParametersFileIOToStructFloatDataV4Common(ImageFileInfo imageFileInfo, ref StructAdjustmentParametersFloat stAdjustment)
        {
            // uiValue is shared by the rotation read and the tag mark read, and it is reset to 0
            // before the second use.
            UInt32 uiValue = 0;
            //ファイルバージョン確認
            stAdjustment.uiX3FileVersion = imageFileInfo.version;

            //Source File Info
            {
                //File Resolution
                stAdjustment.usWidth = 0;
                // The resolution is not read from the file here and is always left at 0.
                stAdjustment.usHeight = 0;

                // ファイル回転量
                imageFileInfo.getTagValue((EmTagID)0x1000002, ref uiValue);
                // uiValue starts at 0, so eRotate is 0 when the read does not assign it.
                stAdjustment.eRotate = uiValue;
            }

            // Camera Settings
            {
                // カメラプロファイル情報
                stAdjustment.pCamfileData = "";

                stAdjustment.eProcessVersion = 0;
                {
                    // eProcessVersion 63...48 th　Major Ver
                    // eProcessVersion 47...32 th　Minor Ver
                    // eProcessVersion 31...16 th　Revision
                    // eProcessVersion 15...00 th　BuildVer
                    stAdjustment.eProcessVersion += imageFileInfo.FileHeader.processMajorVersion * 0x1000000000000ul;
                    stAdjustment.eProcessVersion += imageFileInfo.FileHeader.processMinorVersion * 0x100000000ul;
                    stAdjustment.eProcessVersion += imageFileInfo.FileHeader.processRevision * 0x10000ul;
                    stAdjustment.eProcessVersion += imageFileInfo.FileHeader.processBuildVersion;

                    if (stAdjustment.eProcessVersion == 0x3000000000000ul)
                    {
                        stAdjustment.eSensorModel = 23f;
                    }
                    else
                    {
                        stAdjustment.eSensorModel = 0f;
                    }
                }
                //ISO感度
                stAdjustment.ulIsoSpeed = FileIOToStructFloatData(imageFileInfo, (EmTagID)EXIF_TAG_ID.EXIFT_ISOSPEED, stAdjustment.ulIsoSpeed);

                //焦点距離取得
                stAdjustment.urFocalLength = FileIOToStructFloatData(imageFileInfo, (EmTagID)EXIF_TAG_ID.EXIFT_FOCALLENGTH, stAdjustment.urFocalLength);

                //F値取得
                stAdjustment.urFNumber = FileIOToStructFloatData(imageFileInfo, (EmTagID)EXIF_TAG_ID.EXIFT_FNUMBER, stAdjustment.urFNumber);

                //シャッタースピード取得
                stAdjustment.urShutterSpeed = getShutterValueFloat(imageFileInfo);

                //被写体距離取得
                stAdjustment.urObjectDistance = FileIOToStructFloatData(imageFileInfo, (EmTagID)EXIF_TAG_ID.EXIFT_SUBJECTDISTANCE, stAdjustment.urObjectDistance);

                //撮影時露出補正値取得
                stAdjustment.srExposureCamera = FileIOToStructFloatData(imageFileInfo, (EmTagID)EXIF_TAG_ID.EXIFT_EXPOSUREBIAS, stAdjustment.srExposureCamera);

                //赤目（light）
                UInt16 light = 0;
                imageFileInfo.getTagValue((EmTagID)EXIF_TAG_ID.EXIFT_FLASH, ref light);
                // Any nonzero Flash value maps to 1, so the EXIF mode bits count as well as the
                // fired bit. If the tag is not read, light stays 0 and so does usFlash.
                if (light == 0)
                {
                    stAdjustment.usFlash = 0;
                }
                else
                {
                    stAdjustment.usFlash = 1;
                }
                // デフォルトNoProcessing
                uiValue = 0;
                // The default of 0 holds unless the tag mark value has bit 0x02 set and the file
                // is RAW or SDR. Only then does the mode become 1.
                stAdjustment.eProcessMode = 0;
                if (FileIOUtility.getFileTagMarkValue(imageFileInfo, ref uiValue))
                {
                    // PhotoProTwo用プロセスモード判定
                    if ((uiValue & 0x02) != 0)
                    {
                        // Other file types with the bit set are kept at 0.
                        if (imageFileInfo.FileType == EmFileType.FOVb || imageFileInfo.FileType == EmFileType.FOVb)
                        {
                            stAdjustment.eProcessMode = 1;
                        }
                        else
                        {
                            // raw以外の場合はProcessMode Jpegは排除しておく
                            stAdjustment.eProcessMode = 0;
                        }
                    }
                }
            }
        }
    }
}
