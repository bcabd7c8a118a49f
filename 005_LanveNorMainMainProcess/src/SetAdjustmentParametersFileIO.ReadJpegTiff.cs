/*
 * Copies image-file tag values from an ImageFileInfo into a caller-owned
 * StructAdjustmentParametersFloat, which is passed by ref so every assignment lands in the
 * caller's struct. The Jpeg/Tiff method fills the editable adjustments: tone sliders for colour
 * and monochrome, white-balance gains, noise reduction, lens corrections and the black-and-white
 * effects. The V4Common method fills file and camera facts: file version, rotation, a packed
 * process version, exposure metadata, flash and process mode. Neither method calls the other and
 * they share no state beyond the struct, so they can run in either order. Inside the Jpeg/Tiff
 * method, order matters once: monochrome noise values are copied from the colour ones, so the
 * colour blocks must run first.
 */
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
                // Each slider follows the same two-step pattern: the field is first set to NaN,
                // and then that NaN is what FileIOToStructFloatData receives as its third
                // argument. Whatever the helper does with that argument, it sees NaN rather than a
                // value left over from an earlier file.
                stAdjustment.srExposureColor = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_EXPOSUREADJUSTMENT, stAdjustment.srExposureColor);

                //color Contrast
                stAdjustment.srContrastColor = float.NaN;
                stAdjustment.srContrastColor = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_MAKE_CONTRAST, stAdjustment.srContrastColor);

                //color Shadow
                stAdjustment.srShadowColor = float.NaN;
                stAdjustment.srShadowColor = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_SHADOW, stAdjustment.srShadowColor);

                //color Highlight
                stAdjustment.srHighlightColor = float.NaN;
                stAdjustment.srHighlightColor = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_HIGHLIGHT, stAdjustment.srHighlightColor);

                //color Saturation
                stAdjustment.srSaturationColor = float.NaN;
                stAdjustment.srSaturationColor = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_MAKE_SATURATION, stAdjustment.srSaturationColor);

                //color Sharpness
                stAdjustment.srSharpnessColor = float.NaN;
                stAdjustment.srSharpnessColor = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_MAKE_SHARPNESS, stAdjustment.srSharpnessColor);

                //color X3Fill
                stAdjustment.srX3FillLightColor = float.NaN;
                // Saturation and highlight correction are read only for colour. The monochrome
                // group below has no counterpart for either.
                stAdjustment.srX3FillLightColor = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_FILLLIGHT, stAdjustment.srX3FillLightColor);

                //HighlightCorrection
                stAdjustment.srHighlightCorrection = float.NaN;
                stAdjustment.srHighlightCorrection = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_HIGHLIGHTBLENDLEVEL, stAdjustment.srHighlightCorrection);

                //mono Exposure
                stAdjustment.srExposureMonochrome = float.NaN;
                // The monochrome sliders read exactly the same tags as their colour counterparts.
                // In a Jpeg/Tiff both sets therefore start out equal and can only diverge after
                // later edits.
                stAdjustment.srExposureMonochrome = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_EXPOSUREADJUSTMENT, stAdjustment.srExposureMonochrome);

                //mono Contrast
                stAdjustment.srContrastMonochrome = float.NaN;
                stAdjustment.srContrastMonochrome = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_MAKE_CONTRAST, stAdjustment.srContrastMonochrome);

                //mono Shadow
                stAdjustment.srShadowMonochrome = float.NaN;
                stAdjustment.srShadowMonochrome = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_SHADOW, stAdjustment.srShadowMonochrome);

                //mono Highlight
                stAdjustment.srHighlightMonochrome = float.NaN;
                stAdjustment.srHighlightMonochrome = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_HIGHLIGHT, stAdjustment.srHighlightMonochrome);

                //mono Sharpness
                stAdjustment.srSharpnessMonochrome = float.NaN;
                stAdjustment.srSharpnessMonochrome = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_MAKE_SHARPNESS, stAdjustment.srSharpnessMonochrome);

                //mono X3Fill
                stAdjustment.srX3FillLightMonochrome = float.NaN;
                stAdjustment.srX3FillLightMonochrome = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_FILLLIGHT, stAdjustment.srX3FillLightMonochrome);

                // ホワイトバランス設定 ※Jpeg/Tiffは常にカスタムWB
                {
                    // All three gains start as NaN and stay NaN unless one of the two branches
                    // below computes them. A tag of another field type, or a CC string that
                    // CCStringToCMY rejects, leaves them NaN.
                    float fRed = float.NaN;
                    float fGreen = float.NaN;
                    float fBlue = float.NaN;

                    // カスタムWB XYZ設定値
                    EmFieldType fieldType = imageFileInfo.getTagType(EmTagID.TAG_COLORADJUSTMENT);
                    // The colour-adjustment tag is decoded according to its stored type. An ASCII
                    // value is treated as a CC filter string; an SRATIONAL value is treated as
                    // three numerator/denominator pairs.
                    if (fieldType == EmFieldType.ASCII)
                    {
                        // CC文字列で取得
                        String ccString = "";
                        imageFileInfo.getTagValue(EmTagID.TAG_COLORADJUSTMENT, ref ccString);

                        FColorFloat fCMY = new FColorFloat();

                        // Only when the CC string parses is the resulting CMY filter converted to
                        // RGB gains. On failure the gains keep their NaN start values.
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
                        // getTagValue takes the array by ref and may hand back a different array.
                        // The Count check on the next line therefore guards the six index reads,
                        // and any other length leaves the gains NaN.
                        imageFileInfo.getTagValue(EmTagID.TAG_COLORADJUSTMENT, ref value);
                        if (value.Count() == 6)
                        {
                            // Each ratio is scaled by 0x8000 (32768). For example, pairs {1,2},
                            // {1,1} and {3,4} give R = 0.5 × 32768 = 16384, G = 32768 and B =
                            // 24576.
                            fRed = ((float)value[0] / (float)value[1]) * 0x8000;
                            fGreen = ((float)value[2] / (float)value[3]) * 0x8000;
                            fBlue = ((float)value[4] / (float)value[5]) * 0x8000;
                        }
                    }

                    //エラー判定（WB情報が無い時に0が入ってくる）
                    if (0 == fRed)
                    {
                        // A gain of exactly 0 means the file carries no white-balance information
                        // and is replaced with 1. A NaN gain is not caught here because NaN == 0
                        // is false, so it reaches the struct unchanged.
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

                    stAdjustment.usColorAdjustRed = fRed;
                    stAdjustment.usColorAdjustGreen = fGreen;
                    stAdjustment.usColorAdjustBlue = fBlue;
                }

                // ColorChroma Noise Reduction
                {
                    // fineIfdEntry is used only as a presence test. The helper is called just when
                    // the entry exists; otherwise the field ends as NaN.
                    IfdEntry ifdEntry = imageFileInfo.fineIfdEntry(EmTagID.TAG_NOISEREDUCTIONCHROMA);
                    stAdjustment.srChromaNoiseColor = float.NaN;
                    if (ifdEntry != null)
                    {
                        stAdjustment.srChromaNoiseColor = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_NOISEREDUCTIONCHROMA, stAdjustment.srChromaNoiseColor);
                    }
                    else
                    {
                        stAdjustment.srChromaNoiseColor = float.NaN;
                    }
                }

                // ColorLuma Noise Reduction
                {
                    // The luma block follows the same presence-test-then-read pattern as chroma: a
                    // missing entry yields NaN.
                    IfdEntry ifdEntry = imageFileInfo.fineIfdEntry(EmTagID.TAG_NOISEREDUCTIONLUMA);
                    stAdjustment.srLumaNoiseColor = float.NaN;
                    if (ifdEntry != null)
                    {
                        stAdjustment.srLumaNoiseColor = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_NOISEREDUCTIONLUMA, stAdjustment.srLumaNoiseColor);
                    }
                    else
                    {
                        stAdjustment.srLumaNoiseColor = float.NaN;
                    }
                }

                // ColorBanding Noise Reduction
                {
                    // Banding noise reduction follows the same pattern: the tag is read only if
                    // its entry exists, otherwise NaN.
                    IfdEntry ifdEntry = imageFileInfo.fineIfdEntry(EmTagID.TAG_NOISEREDUCTIONBANDING);
                    stAdjustment.srBandingNoiseColor = float.NaN;
                    if (ifdEntry != null)
                    {
                        stAdjustment.srBandingNoiseColor = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_NOISEREDUCTIONBANDING, stAdjustment.srBandingNoiseColor);
                    }
                    else
                    {
                        stAdjustment.srBandingNoiseColor = float.NaN;
                    }
                }

                // ColorResidual Noise Reduction
                {
                    // Residual noise reduction likewise ends as NaN when the file has no entry for
                    // it.
                    IfdEntry ifdEntry = imageFileInfo.fineIfdEntry(EmTagID.TAG_NOISEREDUCTIONRESIDUAL);
                    stAdjustment.srResidualColor = float.NaN;
                    if (ifdEntry != null)
                    {
                        stAdjustment.srResidualColor = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_NOISEREDUCTIONRESIDUAL, stAdjustment.srResidualColor);
                    }
                    else
                    {
                        stAdjustment.srResidualColor = float.NaN;
                    }
                }

                // MonoNR はJpeg/Tiffファイルには存在しないので、すべてColor調整値で初期化
                stAdjustment.srLumaNoiseMonochrome = stAdjustment.srLumaNoiseColor;
                // These copies depend on the three colour blocks above having already run. Moving
                // them earlier would copy stale or NaN values. Chroma noise has no monochrome
                // field set here.
                stAdjustment.srBandingNoiseMonochrome = stAdjustment.srBandingNoiseColor;
                stAdjustment.srResidualMonochrome = stAdjustment.srResidualColor;

                // LensSettings
                {
                    stAdjustment.eColorAberrationSwitch = float.NaN;
                    // The switch fields (the e-prefixed ones) are carried as floats like the
                    // sliders. Each goes through the same NaN-then-read pattern, so an absent tag
                    // is represented the same way as for numeric values.
                    stAdjustment.eColorAberrationSwitch = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_COLORABERRATIONSWITCH, stAdjustment.eColorAberrationSwitch);

                    stAdjustment.srColorAberrationProfile = float.NaN;
                    stAdjustment.srColorAberrationProfile = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_COLORABERRATIONPROFILE, stAdjustment.srColorAberrationProfile);

                    stAdjustment.srColorAberrationRed = float.NaN;
                    stAdjustment.srColorAberrationRed = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_COLORABERRATIONMANUALRED, stAdjustment.srColorAberrationRed);

                    stAdjustment.srColorAberrationBlue = float.NaN;
                    stAdjustment.srColorAberrationBlue = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_COLORABERRATIONMANUALBLUE, stAdjustment.srColorAberrationBlue);

                    stAdjustment.eDefringeSwitch = float.NaN;
                    // The defringe settings come in two parallel sets, green and magenta, each
                    // with hue, range and an amount tag. The amount tag is stored in the Fuzziness
                    // field.
                    stAdjustment.eDefringeSwitch = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_DEFRINGECOLLECTIONSWITCH, stAdjustment.eDefringeSwitch);

                    stAdjustment.ssDefringeGreenHue = float.NaN;
                    stAdjustment.ssDefringeGreenHue = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_DEFRINGEGREENHUE, stAdjustment.ssDefringeGreenHue);

                    stAdjustment.srDefringeGreenRange = float.NaN;
                    stAdjustment.srDefringeGreenRange = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_DEFRINGEGREENRANGE, stAdjustment.srDefringeGreenRange);

                    stAdjustment.srDefringeGreenFuzziness = float.NaN;
                    stAdjustment.srDefringeGreenFuzziness = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_DEFRINGEGREENAMOUNT, stAdjustment.srDefringeGreenFuzziness);

                    stAdjustment.ssDefringeMagentaHue = float.NaN;
                    stAdjustment.ssDefringeMagentaHue = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_DEFRINGEMAGENTAHUE, stAdjustment.ssDefringeMagentaHue);

                    stAdjustment.srDefringeMagentaRange = float.NaN;
                    stAdjustment.srDefringeMagentaRange = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_DEFRINGEMAGENTARANGE, stAdjustment.srDefringeMagentaRange);

                    stAdjustment.srDefringeMagentaFuzziness = float.NaN;
                    stAdjustment.srDefringeMagentaFuzziness = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_DEFRINGEMAGENTAAMOUNT, stAdjustment.srDefringeMagentaFuzziness);
                }

                // Color Mixing
                {
                    ushort[] colorMixing = new ushort[3];
                    // Unlike the white-balance branch, there is no length check before indices 0
                    // to 2 are read. This relies on the array returned through ref still holding
                    // at least three entries.
                    imageFileInfo.getTagValue(EmTagID.TAG_BWCOLORMIXING, ref colorMixing);

                    // Each raw ushort is divided by 0x8000, so 32768 maps to 1.0, 16384 to 0.5,
                    // and the ushort maximum 65535 to just under 2.0.
                    stAdjustment.usColorMixingRed = colorMixing[0] / (float)0x8000;
                    stAdjustment.usColorMixingGreen = colorMixing[1] / (float)0x8000;
                    stAdjustment.usColorMixingBlue = colorMixing[2] / (float)0x8000;
                }

                // Film Grain
                {
                    stAdjustment.usFilmGrainSwitch = float.NaN;
                    // The film grain switch, size and roughness each use the NaN-then-read
                    // pattern, matching the other scalar settings.
                    stAdjustment.usFilmGrainSwitch = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_BWFILMGRAINSWITCH, stAdjustment.usFilmGrainSwitch);

                    stAdjustment.srFilmGrainSize = float.NaN;
                    stAdjustment.srFilmGrainSize = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_BWFILMGRAINSIZE, stAdjustment.srFilmGrainSize);

                    stAdjustment.srFilmGrainRoughness = float.NaN;
                    stAdjustment.srFilmGrainRoughness = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_BWFILMGRAINROUGHNESS, stAdjustment.srFilmGrainRoughness);
                }

                // Vignetting Effect
                {
                    stAdjustment.usVignettingEffectSwitch = float.NaN;
                    // The vignetting switch, midpoint and amount come from the black-and-white
                    // vignetting tags. The midpoint reads the position tag and the amount reads
                    // the adjust tag.
                    stAdjustment.usVignettingEffectSwitch = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_BWVIGNETTINGSWITCH, stAdjustment.usVignettingEffectSwitch);

                    stAdjustment.srVignettingEffectMidpoint = float.NaN;
                    stAdjustment.srVignettingEffectMidpoint = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_BWVIGNETTINGPOSITION, stAdjustment.srVignettingEffectMidpoint);

                    stAdjustment.srVignettingEffectAmount = float.NaN;
                    stAdjustment.srVignettingEffectAmount = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_BWVIGNETTINGADJUST, stAdjustment.srVignettingEffectAmount);
                }

                // Monochrome Tone
                {
                    ushort[] monoTone = new ushort[3];
                    // The monochrome tone is decoded like colour mixing: three ushorts, no length
                    // check, each divided by 32768.
                    imageFileInfo.getTagValue(EmTagID.TAG_BWTORNING, ref monoTone);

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
            // uiValue is reused twice: first for the rotation tag and later for the file tag mark.
            // That reuse is why it is reset to 0 before the process-mode lookup.
            UInt32 uiValue = 0;
            //ファイルバージョン確認
            stAdjustment.uiX3FileVersion = imageFileInfo.version;

            //Source File Info
            {
                //File Resolution
                stAdjustment.usWidth = 0;
                // The resolution is always zeroed here rather than read from the file.
                stAdjustment.usHeight = 0;

                // ファイル回転量
                imageFileInfo.getTagValue(EmTagID.TAG_HEAD_ROTATION, ref uiValue);
                // The rotation value is stored exactly as returned by the tag lookup. uiValue
                // stays 0 if the call leaves it untouched.
                stAdjustment.eRotate = uiValue;
            }

            // Camera Settings
            {
                // カメラプロファイル情報
                stAdjustment.pCamfileData = "";

                // The field must be cleared first because the following lines build it up with +=.
                // Skipping the reset would add the new version on top of whatever the struct
                // already held.
                stAdjustment.eProcessVersion = 0;
                {
                    // eProcessVersion 63...48 th　Major Ver
                    // eProcessVersion 47...32 th　Minor Ver
                    // eProcessVersion 31...16 th　Revision
                    // eProcessVersion 15...00 th　BuildVer
                    stAdjustment.eProcessVersion += imageFileInfo.FileHeader.processMajorVersion * 0x1000000000000ul;
                    // Each part is shifted by multiplying with a power of two: the major version
                    // lands at bit 48, minor at bit 32, revision at bit 16, and the build at bit
                    // 0.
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
                stAdjustment.ulIsoSpeed = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_PHOTOGRAPICSENSITIVITY, stAdjustment.ulIsoSpeed);

                //焦点距離取得
                stAdjustment.urFocalLength = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_FOCALLENGTH, stAdjustment.urFocalLength);

                //F値取得
                stAdjustment.urFNumber = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_FNUMBER, stAdjustment.urFNumber);

                //シャッタースピード取得
                stAdjustment.urShutterSpeed = getShutterValueFloat(imageFileInfo);

                //被写体距離取得
                stAdjustment.urObjectDistance = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_SUBJECTDISTANCE, stAdjustment.urObjectDistance);

                //撮影時露出補正値取得
                stAdjustment.srExposureCamera = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_EXPOSUREBIASVALUE, stAdjustment.srExposureCamera);

                //赤目（light）
                UInt16 light = 0;
                // The raw flash value is collapsed to a flag: 0 stays 0 and any other value
                // becomes 1.
                imageFileInfo.getTagValue(EmTagID.TAG_FLASH, ref light);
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
                stAdjustment.eProcessMode = 0;
                // The process mode defaults to 0 and becomes 1 only when all three conditions
                // hold. getFileTagMarkValue must succeed, bit 0x02 of the mark must be set, and
                // the file type must be FOVb.
                if (FileIOUtility.getFileTagMarkValue(imageFileInfo, ref uiValue))
                {
                    // PhotoProTwo用プロセスモード判定
                    if ((uiValue & 0x02) != 0)
                    {
                        // For example, a mark of 0x03 on an FOVb file gives mode 1. The same mark
                        // on any other file type, or a mark of 0x01 on an FOVb file, gives mode 0.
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
