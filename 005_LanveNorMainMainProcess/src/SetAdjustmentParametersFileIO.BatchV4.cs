/*
 * Writes a chosen set of image adjustment parameters into a V4 IFD through ImageFileInfo, one tag
 * per parameter, and reads single tag values back as a float or a rectangle. The batch method
 * walks the caller's list of parameter IDs. For each ID it checks the device capability data and
 * only then calls a V4 setter overload, using a tag number built by OR-ing tagKind with an offset
 * fixed for that parameter. Some cases write extra tags only when a mode value selects them. The
 * cropping case works out a rectangle from the image size and the aspect ratio, and for the
 * original ratio it stores a recomputed ratio back into clsAdjustParam. The private readers look
 * up an IFD entry and convert its stored value by field type, and fall back to a default when the
 * entry is absent.
 */
using System.Collections.Generic;

using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.ParameterManager;
using LanveNor.Common;

namespace LanveNor.Main.MainProcess {
    /// <summary>
    /// 画像調整パラメータFileIO設定クラス
    /// </summary>
    public partial class SetAdjustmentParametersFileIO {

        /// <summary>
        /// 画像調整パラメータをセットする(構造体からFileIOのデータにセットする。)
        /// </summary>
        public static void AdjustmentParametersStructDataToClassDataBatchV4(ImageFileInfo imageFileInfo, ClassAdjustmentParameters clsAdjustParam, List<EAdjustmentParameters> updataAdjust, ClassDllCapabilityData capability, EmTagKind tagKind, ref Ifd ifd) {
            
            // Entries are handled in list order, one switch case each. An empty list writes
            // nothing, and a repeated ID writes the same tags again with the same values. Every
            // tag number below is (uint)tagKind OR-ed with a small offset, so the same parameter
            // lands in a separate tag range for each tagKind. For example, a tagKind value of
            // 0x0100 with offset 0x03 gives 0x0103, which equals their sum only while the offset
            // bits are clear in tagKind.
            foreach (EAdjustmentParameters eTagStatusLane in updataAdjust) {
                switch (eTagStatusLane) {
					case EAdjustmentParameters.E_FID_srExposureColor: {
						// A zero numerator in the capability's step value skips the write, so
						// clsAdjustParam's value for an unsupported parameter never reaches the
						// IFD; the same slNum test gates each SRATIONAL case below.
						if (capability.srExposureColorStep.slNum != 0) {
							setAdjustmentParameterToImageFileInfoV4_SRATIONAL(ref imageFileInfo, (uint)tagKind | 0x03,
								clsAdjustParam.srExposureColor, ref ifd);
						}
						break;
					}
                    case EAdjustmentParameters.E_FID_srContrastColor: {
						if (capability.srContrastColorStep.slNum != 0) {
							setAdjustmentParameterToImageFileInfoV4_SRATIONAL(ref imageFileInfo, (uint)tagKind | 0x4, 
								clsAdjustParam.srContrastColor, ref ifd);
						}
						break;
					}
                    case EAdjustmentParameters.E_FID_srShadowColor: {
						if (capability.srShadowColorStep.slNum != 0) {
							setAdjustmentParameterToImageFileInfoV4_SRATIONAL(ref imageFileInfo, (uint)tagKind | 0x5, 
								clsAdjustParam.srShadowColor, ref ifd);
						}
						break;
					}
                    case EAdjustmentParameters.E_FID_srSaturationColor: {
						if (capability.srSaturationColorStep.slNum != 0) {
							setAdjustmentParameterToImageFileInfoV4_SRATIONAL(ref imageFileInfo, (uint)tagKind | 0x7, 
								clsAdjustParam.srSaturationColor, ref ifd);
						}
						break;
					}
                    case EAdjustmentParameters.E_FID_srSharpnessColor: {
						if (capability.srSharpnessColorStep.slNum != 0) {
							setAdjustmentParameterToImageFileInfoV4_SRATIONAL(ref imageFileInfo, (uint)tagKind | 0x8, 
								clsAdjustParam.srSharpnessColor, ref ifd);
						}
						break;
					}   
                    case EAdjustmentParameters.E_FID_srHighlightColor: {
						if (capability.srHighlightColorStep.slNum != 0) {
							// Offsets are fixed per parameter, not by case order: highlight uses
							// 0x6, between shadow 0x5 and saturation 0x7, even though its case
							// comes after sharpness 0x8.
							setAdjustmentParameterToImageFileInfoV4_SRATIONAL(ref imageFileInfo, (uint)tagKind | 0x6,
								clsAdjustParam.srHighlightColor, ref ifd);
						}
						break;
					}
                    case EAdjustmentParameters.E_FID_srX3FillLightColor: {
						if (capability.srX3FillLightColorStep.slNum != 0) {
							setAdjustmentParameterToImageFileInfoV4_SRATIONAL(ref imageFileInfo, (uint)tagKind | 0x9, 
                                clsAdjustParam.srX3FillLightColor, ref ifd);
						}
						break;
					}
                    case EAdjustmentParameters.E_FID_bColorHPCorrectionSwitch: {
						// The capability flag gates the write. The bool is then stored as an
						// explicit 1 or 0 through the integer overload, unlike the film grain and
						// vignetting switches below, which pass the bool itself.
						if (capability.bColorHPCorrectionSwitch) {
							if (clsAdjustParam.bColorHPCorrectionSwitch == true) {
								setAdjustmentParameterToImageFileInfoV4(ref imageFileInfo, (uint)tagKind | 0x38, 1, ref ifd);
							} else {
								setAdjustmentParameterToImageFileInfoV4(ref imageFileInfo, (uint)tagKind | 0x38, 0, ref ifd);
							}
						}
						break;
					}    
                    case EAdjustmentParameters.E_FID_srHighlightCorrection: {
						if (capability.srHighlightCorrectionStep.slNum != 0) {
							setAdjustmentParameterToImageFileInfoV4_SRATIONAL(ref imageFileInfo, (uint)tagKind | 0x0A, 
								clsAdjustParam.srHighlightCorrection, ref ifd);
						}
						break;
					}
                    case EAdjustmentParameters.E_FID_eWhiteBalancePreset: {
						// The preset is written only if its bit is set in the capability mask,
						// where bit (value - 1) stands for a preset value. For example, preset
						// value 3 tests 1 << 2 = 4, so a mask of 0x0006 accepts it and a mask of
						// 0x0003 does not. A zero mask fails both tests.
						if ((capability.usWhiteBalancePreset != 0) && ( (capability.usWhiteBalancePreset & (1 << ((int)clsAdjustParam.eWhiteBalancePreset - 1) )) > 0) ) {
							setAdjustmentParameterToImageFileInfoV4(ref imageFileInfo, (uint)tagKind | 0x1, 
								clsAdjustParam.eWhiteBalancePreset, ref ifd);
							// The temperature tag is written only together with the
							// colour-temperature preset. Only its numerator slNum is stored, cast
							// to int, and the denominator is not written.
							if (EWhiteBalancePreset.E_WB_COLOR_TEMP == clsAdjustParam.eWhiteBalancePreset)
							{
								setAdjustmentParameterToImageFileInfoV4(ref imageFileInfo, (uint)tagKind | 0x32, 
									(int)clsAdjustParam.srWhiteBalanceTemperature.slNum, ref ifd);
							}
						}
						break;
					}                    
                    case EAdjustmentParameters.E_FID_eColorMode: {
						// Same bit test as the white balance preset: colour mode value n needs bit
						// n - 1 of usColorMode. For example, value 1 tests bit 0, the mask value
						// 1.
						if (capability.usColorMode != 0 && ( (capability.usColorMode & (1 << ((int)clsAdjustParam.eColorMode -1)) ) > 0) ) {
							setAdjustmentParameterToImageFileInfoV4(ref imageFileInfo, (uint)tagKind | 0x2, 
								clsAdjustParam.eColorMode, ref ifd);
						}
						break;
					}                    
                    case EAdjustmentParameters.E_FID_usColorAdjustRed: {
						// This one list ID writes the red, green and blue adjust tags together,
						// each gated by its own Max value. No other case in this switch writes the
						// green or blue adjust tags.
						if (capability.usColorAdjustRedMax != 0) {
							setAdjustmentParameterToImageFileInfoV4(ref imageFileInfo, (uint)tagKind | 0x0B, 
								clsAdjustParam.usColorAdjustRed, ref ifd);
						}
						if (capability.usColorAdjustGreenMax != 0) {
							setAdjustmentParameterToImageFileInfoV4(ref imageFileInfo, (uint)tagKind | 0x0C, 
								clsAdjustParam.usColorAdjustGreen, ref ifd);
						}
						if (capability.usColorAdjustBlueMax != 0) {
							setAdjustmentParameterToImageFileInfoV4(ref imageFileInfo, (uint)tagKind | 0x0D, 
								clsAdjustParam.usColorAdjustBlue, ref ifd);
						}
						break;
					}    
                    case EAdjustmentParameters.E_FID_srChromaNoiseColor: {
						if (capability.srChromaNoiseColorStep.slNum != 0) {
							setAdjustmentParameterToImageFileInfoV4_SRATIONAL(ref imageFileInfo, (uint)tagKind | 0x0E, 
								clsAdjustParam.srChromaNoiseColor, ref ifd);
						}
						break;
					}
                    case EAdjustmentParameters.E_FID_srLumaNoiseColor: {
						if (capability.srLumaNoiseColorStep.slNum != 0) {
							setAdjustmentParameterToImageFileInfoV4_SRATIONAL(ref imageFileInfo, (uint)tagKind | 0x0F, 
								clsAdjustParam.srLumaNoiseColor, ref ifd);
						}
						break;
					}
                    case EAdjustmentParameters.E_FID_srBandingNoiseColor: {
						if (capability.srBandingNoiseColorStep.slNum != 0) {
							setAdjustmentParameterToImageFileInfoV4_SRATIONAL(ref imageFileInfo, (uint)tagKind | 0x10, 
								clsAdjustParam.srBandingNoiseColor, ref ifd);
						}
						break;
					}
                    case EAdjustmentParameters.E_FID_srResidualColor: {
						if (capability.srResidualColorStep.slNum != 0) {
							setAdjustmentParameterToImageFileInfoV4_SRATIONAL(ref imageFileInfo, (uint)tagKind | 0x3C, 
								clsAdjustParam.srResidualColor, ref ifd);
						}
						break;
					}                    
                    case EAdjustmentParameters.E_FID_eColorAberrationSwitch: {
						// The switch tag is written first for any mode. Dependent value tags
						// follow only for the manual and profile modes, and any other mode writes
						// the switch alone.
						if (capability.usColorAberrationSwitch != 0) {
							setAdjustmentParameterToImageFileInfoV4(ref imageFileInfo, (uint)tagKind | 0x20, 
								clsAdjustParam.eColorAberrationSwitch, ref ifd);
							
							if (EColorAberrationSwitch.E_ABERRATION_MANUAL == clsAdjustParam.eColorAberrationSwitch) {
								if (capability.srColorAberrationRedStep.slNum != 0) {
									setAdjustmentParameterToImageFileInfoV4_SRATIONAL(ref imageFileInfo, (uint)tagKind | 0x22, 
										clsAdjustParam.srColorAberrationRed, ref ifd);
								}
								if (capability.srColorAberrationBlueStep.slNum != 0) {
									setAdjustmentParameterToImageFileInfoV4_SRATIONAL(ref imageFileInfo, (uint)tagKind | 0x23, 
										clsAdjustParam.srColorAberrationBlue, ref ifd);
								}
							} else if (EColorAberrationSwitch.E_ABERRATION_PROFILE == clsAdjustParam.eColorAberrationSwitch) {
								// The profile amount also needs getLensProfileExistence to report
								// true for this image, so without a lens profile only the switch
								// tag is written in profile mode.
								if (capability.srColorAberrationProfileStep.slNum != 0 && getLensProfileExistence(imageFileInfo)) {
									setAdjustmentParameterToImageFileInfoV4_SRATIONAL(ref imageFileInfo, (uint)tagKind | 0x21,
										clsAdjustParam.srColorAberrationProfile, ref ifd);
								}
							}
						}
						break;
					}
                    case EAdjustmentParameters.E_FID_eDefringeSwitch: {
						// Same pattern as the aberration switch: write the mode, then that mode's
						// dependent tags. Green writes offsets 0x25 to 0x27, magenta writes 0x28
						// to 0x2A, and GM writes all six; any other mode writes the switch alone.
						if (capability.usDefringeSwitch != 0) {
							setAdjustmentParameterToImageFileInfoV4(ref imageFileInfo, (uint)tagKind | 0x24, 
								clsAdjustParam.eDefringeSwitch, ref ifd);

							if (EFringeCorrectionSwitch.E_DEFRINGE_G == clsAdjustParam.eDefringeSwitch) {
								// The hue step is a plain signed number rather than a rational, so
								// it is tested against 0 directly and the hue goes through the
								// non-rational overload.
								if (capability.ssDefringeGreenHueStep != 0) {
									setAdjustmentParameterToImageFileInfoV4(ref imageFileInfo, (uint)tagKind | 0x25, 
										clsAdjustParam.ssDefringeGreenHue, ref ifd);
								}
								if (capability.srDefringeGreenRangeStep.slNum != 0) {
									setAdjustmentParameterToImageFileInfoV4_SRATIONAL(ref imageFileInfo, (uint)tagKind | 0x26, 
										clsAdjustParam.srDefringeGreenRange, ref ifd);
								}
								if (capability.srDefringeGreenFuzzinessStep.slNum != 0) {
									setAdjustmentParameterToImageFileInfoV4_SRATIONAL(ref imageFileInfo, (uint)tagKind | 0x27, 
										clsAdjustParam.srDefringeGreenFuzziness, ref ifd);
								}
							} else if (EFringeCorrectionSwitch.E_DEFRINGE_M == clsAdjustParam.eDefringeSwitch) {
								if (capability.ssDefringeMagentaHueStep != 0) {
									setAdjustmentParameterToImageFileInfoV4(ref imageFileInfo, (uint)tagKind | 0x28, 
										clsAdjustParam.ssDefringeMagentaHue, ref ifd);
								}
								if (capability.srDefringeMagentaRangeStep.slNum != 0) {
									setAdjustmentParameterToImageFileInfoV4_SRATIONAL(ref imageFileInfo, (uint)tagKind | 0x29, 
										clsAdjustParam.srDefringeMagentaRange, ref ifd);
								}
								if (capability.srDefringeMagentaFuzzinessStep.slNum != 0) {
									setAdjustmentParameterToImageFileInfoV4_SRATIONAL(ref imageFileInfo, (uint)tagKind | 0x2A, 
										clsAdjustParam.srDefringeMagentaFuzziness, ref ifd);
								}
							} else if (EFringeCorrectionSwitch.E_DEFRINGE_GM == clsAdjustParam.eDefringeSwitch) {
								// This block repeats the green block and then the magenta block in
								// the same order, so a change to either single-colour block needs
								// the same change here.
								if (capability.ssDefringeGreenHueStep != 0) {
									setAdjustmentParameterToImageFileInfoV4(ref imageFileInfo, (uint)tagKind | 0x25, 
										clsAdjustParam.ssDefringeGreenHue, ref ifd);
								}
								if (capability.srDefringeGreenRangeStep.slNum != 0) {
									setAdjustmentParameterToImageFileInfoV4_SRATIONAL(ref imageFileInfo, (uint)tagKind | 0x26, 
										clsAdjustParam.srDefringeGreenRange, ref ifd);
								}
								if (capability.srDefringeGreenFuzzinessStep.slNum != 0) {
									setAdjustmentParameterToImageFileInfoV4_SRATIONAL(ref imageFileInfo, (uint)tagKind | 0x27, 
										clsAdjustParam.srDefringeGreenFuzziness, ref ifd);
								}
								if (capability.ssDefringeMagentaHueStep != 0) {
									setAdjustmentParameterToImageFileInfoV4(ref imageFileInfo, (uint)tagKind | 0x28, 
										clsAdjustParam.ssDefringeMagentaHue, ref ifd);
								}
								if (capability.srDefringeMagentaRangeStep.slNum != 0) {
									setAdjustmentParameterToImageFileInfoV4_SRATIONAL(ref imageFileInfo, (uint)tagKind | 0x29, 
										clsAdjustParam.srDefringeMagentaRange, ref ifd);
								}
								if (capability.srDefringeMagentaFuzzinessStep.slNum != 0) {
									setAdjustmentParameterToImageFileInfoV4_SRATIONAL(ref imageFileInfo, (uint)tagKind | 0x2A, 
										clsAdjustParam.srDefringeMagentaFuzziness, ref ifd);
								}
							}
						}
						break;
					}  
                    // The monochrome cases follow the colour cases with their own offsets, mostly
                    // 0x11 to 0x18 plus 0x3D for residual, each gated by its own monochrome step.
                    case EAdjustmentParameters.E_FID_srExposureMonochrome: {
						if (capability.srExposureMonochromeStep.slNum != 0) {
							setAdjustmentParameterToImageFileInfoV4_SRATIONAL(ref imageFileInfo, (uint)tagKind | 0x11, 
								clsAdjustParam.srExposureMonochrome, ref ifd);
						}
						break;
					}
                    case EAdjustmentParameters.E_FID_srContrastMonochrome: {
						if (capability.srContrastMonochromeStep.slNum != 0) {
							setAdjustmentParameterToImageFileInfoV4_SRATIONAL(ref imageFileInfo, (uint)tagKind | 0x12, 
								clsAdjustParam.srContrastMonochrome, ref ifd);
						}
						break;
					}
                    case EAdjustmentParameters.E_FID_srShadowMonochrome: {
						if (capability.srShadowMonochromeStep.slNum != 0) {
							setAdjustmentParameterToImageFileInfoV4_SRATIONAL(ref imageFileInfo, (uint)tagKind | 0x13, 
								clsAdjustParam.srShadowMonochrome, ref ifd);
						}
						break;
					}
                    case EAdjustmentParameters.E_FID_srSharpnessMonochrome: {
						if (capability.srSharpnessMonochromeStep.slNum != 0) {
							setAdjustmentParameterToImageFileInfoV4_SRATIONAL(ref imageFileInfo, (uint)tagKind | 0x15,
								clsAdjustParam.srSharpnessMonochrome, ref ifd);
						}
						break;
					}
                    case EAdjustmentParameters.E_FID_srHighlightMonochrome: {
						if (capability.srHighlightMonochromeStep.slNum != 0) {
							setAdjustmentParameterToImageFileInfoV4_SRATIONAL(ref imageFileInfo, (uint)tagKind | 0x14, 
								clsAdjustParam.srHighlightMonochrome, ref ifd);
						}
						break;
					}
                    case EAdjustmentParameters.E_FID_srX3FillLightMonochrome: {
						if (capability.srX3FillLightMonochromeStep.slNum != 0) {
							setAdjustmentParameterToImageFileInfoV4_SRATIONAL(ref imageFileInfo, (uint)tagKind | 0x16, 
								clsAdjustParam.srX3FillLightMonochrome, ref ifd);
						}
						break;
					}
                    case EAdjustmentParameters.E_FID_bMonochromeHPCorrectionSwitch: {
						if (capability.bMonochromeHPCorrectionSwitch) {
							// Same explicit 1 or 0 conversion as the colour HP switch, under
							// offset 0x3A.
							if (clsAdjustParam.bMonochromeHPCorrectionSwitch == true) {
								setAdjustmentParameterToImageFileInfoV4(ref imageFileInfo, (uint)tagKind | 0x3A, 1, ref ifd);
							} else {
								setAdjustmentParameterToImageFileInfoV4(ref imageFileInfo, (uint)tagKind | 0x3A, 0, ref ifd);
							}
						}
						break;
					}
                    case EAdjustmentParameters.E_FID_usColorMixingRed: {
						// As with colour adjust, the red mixing ID also carries green and blue,
						// each checked against its own Max.
						if (capability.usColorMixingRedMax != 0) {
							setAdjustmentParameterToImageFileInfoV4(ref imageFileInfo, (uint)tagKind | 0x19, 
								clsAdjustParam.usColorMixingRed, ref ifd);
						}
						if (capability.usColorMixingGreenMax != 0) {
							setAdjustmentParameterToImageFileInfoV4(ref imageFileInfo, (uint)tagKind | 0x1A, 
								clsAdjustParam.usColorMixingGreen, ref ifd);
						}
						if (capability.usColorMixingBlueMax != 0) {
							setAdjustmentParameterToImageFileInfoV4(ref imageFileInfo, (uint)tagKind | 0x1B, 
								clsAdjustParam.usColorMixingBlue, ref ifd);
						}
						break;
					}
                    case EAdjustmentParameters.E_FID_bFilmGrainSwitch: {
						if (capability.bFilmGrainSwitch) {
							// The bool goes to the V4 setter unchanged, so the stored form is
							// whatever that overload makes of a bool. The HP switches above
							// convert to 1 or 0 first.
							setAdjustmentParameterToImageFileInfoV4(ref imageFileInfo, (uint)tagKind | 0x2B, 
								clsAdjustParam.bFilmGrainSwitch, ref ifd);
						}
						break;
					}
                    // Grain size and roughness are separate IDs and are not checked against
                    // bFilmGrainSwitch, so they are written whenever the capability allows,
                    // whatever the switch state.
                    case EAdjustmentParameters.E_FID_srFilmGrainSize: {
						if (capability.srFilmGrainSizeStep.slNum != 0) {
							setAdjustmentParameterToImageFileInfoV4_SRATIONAL(ref imageFileInfo, (uint)tagKind | 0x2C, 
								clsAdjustParam.srFilmGrainSize, ref ifd);
						}
						break;
					}
                    case EAdjustmentParameters.E_FID_srFilmGrainRoughness: {
						if (capability.srFilmGrainRoughnessStep.slNum != 0) {
							setAdjustmentParameterToImageFileInfoV4_SRATIONAL(ref imageFileInfo, (uint)tagKind | 0x2D, 
								clsAdjustParam.srFilmGrainRoughness, ref ifd);
						}
						break;
					}
                    case EAdjustmentParameters.E_FID_srLumaNoiseMonochrome: {
						if (capability.srLumaNoiseMonochromeStep.slNum != 0) {
							setAdjustmentParameterToImageFileInfoV4_SRATIONAL(ref imageFileInfo, (uint)tagKind | 0x17, 
								clsAdjustParam.srLumaNoiseMonochrome, ref ifd);
						}
						break;
					}
                    case EAdjustmentParameters.E_FID_srBandingNoiseMonochrome: {
						if (capability.srBandingNoiseMonochromeStep.slNum != 0) {
							setAdjustmentParameterToImageFileInfoV4_SRATIONAL(ref imageFileInfo, (uint)tagKind | 0x18, 
								clsAdjustParam.srBandingNoiseMonochrome, ref ifd);
						}
						break;
					}
                    case EAdjustmentParameters.E_FID_srResidualMonochrome: {
						if (capability.srResidualMonochromeStep.slNum != 0) {
							setAdjustmentParameterToImageFileInfoV4_SRATIONAL(ref imageFileInfo, (uint)tagKind | 0x3D, 
								clsAdjustParam.srResidualMonochrome, ref ifd);
						}
						break;
					}
                    case EAdjustmentParameters.E_FID_bVignettingEffectSwitch: {
						if (capability.bVignettingEffectSwitch) {
							setAdjustmentParameterToImageFileInfoV4(ref imageFileInfo, (uint)tagKind | 0x2E, 
								clsAdjustParam.bVignettingEffectSwitch, ref ifd);
						}
						break;
					}
                    // Like the grain values, amount and midpoint are written without looking at
                    // bVignettingEffectSwitch.
                    case EAdjustmentParameters.E_FID_srVignettingEffectAmount: {
						if (capability.srVignettingEffectAmountStep.slNum != 0) {
							setAdjustmentParameterToImageFileInfoV4_SRATIONAL(ref imageFileInfo, (uint)tagKind | 0x2F, 
								clsAdjustParam.srVignettingEffectAmount, ref ifd);
						}
						break;
					}
                    case EAdjustmentParameters.E_FID_srVignettingEffectMidpoint: {
						if (capability.srVignettingEffectMidpointStep.slNum != 0) {
							setAdjustmentParameterToImageFileInfoV4_SRATIONAL(ref imageFileInfo, (uint)tagKind | 0x30, 
								clsAdjustParam.srVignettingEffectMidpoint, ref ifd);
						}
						break;
					}
					case EAdjustmentParameters.E_FID_usMonochromeToneRed: {
						// Same three-channel pattern as colour adjust and mixing, gated per
						// channel by the tone Max values.
						if (capability.usMonochromeToneRedMax != 0) {
							setAdjustmentParameterToImageFileInfoV4(ref imageFileInfo, (uint)tagKind | 0x1C, 
								clsAdjustParam.usMonochromeToneRed, ref ifd);
						}
						if (capability.usMonochromeToneGreenMax != 0) {
							setAdjustmentParameterToImageFileInfoV4(ref imageFileInfo, (uint)tagKind | 0x1D, 
								clsAdjustParam.usMonochromeToneGreen, ref ifd);
						}
						if (capability.usMonochromeToneBlueMax != 0) {
							setAdjustmentParameterToImageFileInfoV4(ref imageFileInfo, (uint)tagKind | 0x1E, 
								clsAdjustParam.usMonochromeToneBlue, ref ifd);
						}
						break;
					}

                    case EAdjustmentParameters.E_FID_usDCCroppingRaw: {                    
                        // Crop tags are written only when usTrimmingMode is nonzero. The four
                        // edges start at 0, and sizeTableIndex selects a single fixed entry of
                        // F23_HI_IMAGE_SIZE_NORMAL for the size comparison below.
                        if (capability.usTrimmingMode != 0) {
                            ushort cropLeft = 0, cropTop = 0, cropRight = 0, cropBottom = 0;
                            int sizeTableIndex = 3;
                            // アスペクト比
                            if (clsAdjustParam.eAspectRatio == E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_ORIGINAL)
                            {                               
                                // For the original ratio, the edges come from the V4 header start
                                // and end position tags of imageFileInfo. The ratio is then
                                // recomputed from rows, columns and usDCCroppingRaw and stored
                                // into clsAdjustParam.eAspectRatio. Note that rows are passed
                                // before columns.
                                imageFileInfo.getTagValue(EmTagID.TAG_V4HEAD_START_POSITION_X, ref cropLeft);
                                imageFileInfo.getTagValue(EmTagID.TAG_V4HEAD_START_POSITION_Y, ref cropTop);
                                imageFileInfo.getTagValue(EmTagID.TAG_V4HEAD_END_POSITION_X, ref cropRight);
                                imageFileInfo.getTagValue(EmTagID.TAG_V4HEAD_END_POSITION_Y, ref cropBottom);
                                clsAdjustParam.eAspectRatio = LanveNorUtility.getAspectRateFromCropPos(
														(ushort)imageFileInfo.FileHeader.imageRows, (ushort)imageFileInfo.FileHeader.imageColumns,
														clsAdjustParam.usDCCroppingRaw,
														imageFileInfo.DataFormat);

                            }
                            else if (imageFileInfo.FileHeader.imageRows > imageFileInfo.FileHeader.imageColumns)
                            {
                                // Portrait images, with more rows than columns, compare rows with
                                // usRight and columns with usBottom; the other branch swaps the
                                // pair. An image matching the table size in either orientation
                                // gets the Hi edges, and any other size gets the Lo edges. Both
                                // CompareTo results must be exactly 0, so an image one pixel off
                                // in either dimension takes Lo.
                                if ( imageFileInfo.FileHeader.imageRows.CompareTo(Common.Const.F23_HI_IMAGE_SIZE_NORMAL[sizeTableIndex].usRight)==0 &&
                                    imageFileInfo.FileHeader.imageColumns.CompareTo(Common.Const.F23_HI_IMAGE_SIZE_NORMAL[sizeTableIndex].usBottom)==0)
                                {
                                    // The helper fills the four edges by ref from eAspectRatio
                                    // alone; the image size only chose between the Hi and Lo
                                    // helpers.
                                    LanveNorUtility.getCropPosFromAspectRateFixedHi(
                                        clsAdjustParam.eAspectRatio,
                                        ref cropLeft, ref cropTop, ref cropRight, ref cropBottom);

                                }else{

                                    LanveNorUtility.getCropPosFromAspectRateFixedLo(
                                        clsAdjustParam.eAspectRatio,
                                        ref cropLeft, ref cropTop, ref cropRight, ref cropBottom);
                                }
                            }else{
                                // Square images, with rows equal to columns, also land in this
                                // branch and compare columns with usRight.
                                if ( imageFileInfo.FileHeader.imageColumns.CompareTo(Common.Const.F23_HI_IMAGE_SIZE_NORMAL[sizeTableIndex].usRight)==0 &&
                                    imageFileInfo.FileHeader.imageRows.CompareTo(Common.Const.F23_HI_IMAGE_SIZE_NORMAL[sizeTableIndex].usBottom)==0)
                                {
                                    LanveNorUtility.getCropPosFromAspectRateFixedHi(
                                        clsAdjustParam.eAspectRatio,
                                        ref cropLeft, ref cropTop, ref cropRight, ref cropBottom);

                                }else{

                                    LanveNorUtility.getCropPosFromAspectRateFixedLo(
                                        clsAdjustParam.eAspectRatio,
                                        ref cropLeft, ref cropTop, ref cropRight, ref cropBottom);
                                }
                            }

                            stRECT trimmingArea;
                            // The four values are passed as left, top, right and bottom, the
                            // order in which FileIOToStructRectData reads the same tag back.
                            trimmingArea = new stRECT(cropLeft, cropTop, cropRight, cropBottom);

                            // クロップ
                            setAdjustmentParameterToImageFileInfoV4_RECT(ref imageFileInfo, (uint)tagKind | 0x1F, 
                                    trimmingArea, ref ifd);
                        }
                        break;
                    }
					default: {
                        // IDs without a case are only logged by enum name. Nothing is written, and
                        // the loop continues with the next entry.
                        LanveNorUtility.Log("default:" + eTagStatusLane.ToString(), false);
						break;
					}
                }
            }
        }
		
		/// <summary>
		/// Maps an index 0 to 10 onto tenths: 3 gives 0.3F and 10 gives 1.0F. An index below 0 or
		/// above 10 throws IndexOutOfRangeException from the array access. The array is rebuilt on
		/// every call.
		/// </summary>
		private static float getFringeStep(int value) {
			float[] stepArray = {0, 0.1F, 0.2F, 0.3F, 0.4F, 0.5F, 0.6F, 0.7F, 0.8F, 0.9F, 1.0F};
			return stepArray[value];
		}
		
		/// <summary>
		/// Reads one tag as a float, returning fInitValue when the tag is absent or its field type
		/// has no case below. The entry is looked up first to learn its field type. That type
		/// decides between a typed getTagValue call and reading the raw value list directly.
		/// </summary>
		private static float FileIOToStructFloatData(ImageFileInfo imagefileinfo, EmTagID tagId, float fInitValue = 0.0f) {
			float resultData = fInitValue;

			IfdEntry ifdentyr = imagefileinfo.fineIfdEntry (tagId);
			if (ifdentyr == null)
				return resultData;

			EmFieldType type = ifdentyr.fieldType;

			switch (type) {
			case EmFieldType.ASCII:
			case EmFieldType.UNDEFINED:
				string uTmpResultData = null;
				if (EmReturn.OK == imagefileinfo.getTagValue (tagId, ref uTmpResultData)) {
					// Text values are parsed by LanveNorUtility.floatParse, which writes straight
					// into resultData through its out parameter.
					LanveNorUtility.floatParse (uTmpResultData, out resultData);
				}
				break;
			case EmFieldType.LONG:
				uint lTmpResultData = 0;
				if (EmReturn.OK == imagefileinfo.getTagValue (tagId, ref lTmpResultData)) {
					// An unsigned 32-bit value loses precision as a float above 2^24; for example,
					// 16777217 reads back as 16777216.
					resultData = (float)lTmpResultData;
				}
				break;
			case EmFieldType.FLOAT:
				float fTmpResultData = 0;
				if (EmReturn.OK == imagefileinfo.getTagValue (tagId, ref fTmpResultData)) {
					resultData = fTmpResultData;
				}
				break;
			case EmFieldType.RATIONAL:
				// Rationals are read from the value list with the numerator at index 0 and the
				// denominator at index 1; for example, SRATIONAL [-3, 10] gives about -0.3f. The
				// unboxing casts need the elements boxed as exactly uint or int, and a zero
				// denominator yields infinity or NaN under float rules instead of an exception.
				uint uLCaltmp = (uint)((List<object>)ifdentyr.Value) [1];
				resultData = (float)((uint)((List<object>)ifdentyr.Value) [0]) / (float)uLCaltmp;
				break;
			case EmFieldType.SRATIONAL:
				int lLCaltmp = (int)((List<object>)ifdentyr.Value) [1];
				resultData = (float)((int)((List<object>)ifdentyr.Value) [0]) / (float)lLCaltmp;
				break;
			case EmFieldType.SHORT:
				// Only the first element of a SHORT, SSHORT or BYTE list is read, and any further
				// elements are ignored.
				resultData = (ushort)((List<object>)ifdentyr.Value) [0];
				break;
			case EmFieldType.SSHORT:
				resultData = (short)((List<object>)ifdentyr.Value) [0];
				break;
			case EmFieldType.BYTE:
				resultData = (byte)((List<object>)ifdentyr.Value) [0];
				break;
			default:
				break;
			}
			return resultData;
		}

        /// <summary>
        /// Reads one tag as a rectangle. Only a SHORT entry with exactly four elements fills it. A
        /// missing tag, any other count or any other field type returns the value of new stRECT().
        /// </summary>
        private static stRECT FileIOToStructRectData(ImageFileInfo imagefileinfo, EmTagID tagId) {

            stRECT resultData = new stRECT();
            IfdEntry ifdentyr = imagefileinfo.fineIfdEntry(tagId);
            if (ifdentyr == null)
                return resultData;

            switch (ifdentyr.fieldType)
            {
                case EmFieldType.SHORT:
                    if (((List<object>)ifdentyr.Value).Count == 4)
                    {
                        resultData.left = (ushort)((List<object>)ifdentyr.Value)[0];
                        resultData.top = (ushort)((List<object>)ifdentyr.Value)[1];
                        resultData.right = (ushort)((List<object>)ifdentyr.Value)[2];
                        resultData.bottom = (ushort)((List<object>)ifdentyr.Value)[3];
                    }
                    break;
				// These field types are listed with no action and give the same result as default.
				case EmFieldType.BYTE:
					break;
				case EmFieldType.ASCII:
					break;
				case EmFieldType.UNDEFINED:
					break;
				case EmFieldType.FLOAT:
					break;
				case EmFieldType.RATIONAL:
					break;
				case EmFieldType.SRATIONAL:
					break;
				case EmFieldType.SSHORT:
					break;
				case EmFieldType.LONG:
					break;
				case EmFieldType.SLONG:
					break;
				case EmFieldType.NON:
					break;
				default:
					break;
            }

            return resultData;
        }
	}
}
