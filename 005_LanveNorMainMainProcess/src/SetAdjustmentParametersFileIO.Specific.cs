/*
 * Carries image adjustment parameters between an image's tagged header entries and a
 * StructAdjustmentParametersFloat passed in by the caller.
 * AdjustmentParametersFileIOToStructFloatDataV4FromHeader reads V4 header tags into the struct: it
 * divides colour and toning gains by 32768, replaces zero gains with 1, gives absent noise and
 * ghost tags fixed defaults, and derives an aspect-ratio code from the crop rectangle it has just
 * read. AdjustmentParametersInitStructFloatData only sets eProcessMode, from a file mark bit and
 * the file type. AdjustmentParametersStructDataToClassDataSpecific goes the other way and writes
 * struct fields into an Ifd through setAdjustmentParameterToImageFileInfo. On that path it skips
 * the legacy tone tags for file version 0x00040000 and later, turns preset codes into strings and
 * packs the defringe settings into two bit fields.
 */
using System;
using LanveNor.Common;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;

namespace LanveNor.Main.MainProcess
{
    public partial class SetAdjustmentParametersFileIO
    {
        //============================================================================
        /// <summary>
        /// DortanexPhoto ファイル読込 調整パラメータ
        /// </summary>
        /// <param name="imageFileInfo">                String Tag に変換するための辞書</param>
        /// <param name="stAdjustment">                 調整パラメータ</param>
        //============================================================================
        public static void AdjustmentParametersFileIOToStructFloatDataV4FromHeader(
                ImageFileInfo imageFileInfo,
                ref StructAdjustmentParametersFloat stAdjustment)
        {

            //露出
            stAdjustment.srExposureColor = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_V4HEAD_EXPOSURE_ADJUST, stAdjustment.srExposureColor);
            //コントラスト
            stAdjustment.srContrastColor = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_V4HEAD_CONTRAST_ADJUST, stAdjustment.srContrastColor);
            //シャドー
            stAdjustment.srShadowColor = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_V4HEAD_SHADOW_ADJUST, stAdjustment.srShadowColor);
            //ハイライト
            stAdjustment.srHighlightColor = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_V4HEAD_HIGHLIGHT_ADJUST, stAdjustment.srHighlightColor);
            //彩度
            stAdjustment.srSaturationColor = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_V4HEAD_SATURATION_ADJUST, stAdjustment.srSaturationColor);
            //シャープネス
            stAdjustment.srSharpnessColor = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_V4HEAD_SHARPNESS_ADJUST, stAdjustment.srSharpnessColor);
            //X3フィルライト
            stAdjustment.srX3FillLightColor = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_V4HEAD_X3_FILL_LIGHT_ADJUST, stAdjustment.srX3FillLightColor);
            //ハイライト補正
            stAdjustment.srHighlightCorrection = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_V4HEAD_HIGHLIGHT_BLEND_LVL, stAdjustment.srHighlightCorrection);
            //露出(モノクロ)
            stAdjustment.srExposureMonochrome = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_V4HEAD_BW_EXPOSURE_ADJUST, stAdjustment.srExposureMonochrome);
            //コントラスト(モノクロ)
            stAdjustment.srContrastMonochrome = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_V4HEAD_BW_CONTRAST_ADJUST, stAdjustment.srContrastMonochrome);
            //シャドー(モノクロ)
            stAdjustment.srShadowMonochrome = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_V4HEAD_BW_SHADOW_ADJUST, stAdjustment.srShadowMonochrome);
            //ハイライト(モノクロ)
            stAdjustment.srHighlightMonochrome = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_V4HEAD_BW_HIGHLIGHT_ADJUST, stAdjustment.srHighlightMonochrome);
            //シャープネス(モノクロ)
            stAdjustment.srSharpnessMonochrome = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_V4HEAD_BW_SHARPNESS_ADJUST, stAdjustment.srSharpnessMonochrome);
            //X3フィルライト(モノクロ)
            stAdjustment.srX3FillLightMonochrome = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_V4HEAD_BW_X3_FILL_LIGHT_ADJUST, stAdjustment.srX3FillLightMonochrome);
            //Color Adjust R
            stAdjustment.usColorAdjustRed = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_V4HEAD_COLOR_ADJUST_RED, stAdjustment.usColorAdjustRed)/32768;
            // Dividing by 32768 turns the stored integer gain into a factor, so a stored 32768
            // gives 1 and 65536 gives 2. A result of exactly 0 is replaced by 1, so a zero red
            // gain read from the header does not reach the struct.
            if (stAdjustment.usColorAdjustRed == 0) stAdjustment.usColorAdjustRed = 1;
            //Color Adjust G
            stAdjustment.usColorAdjustGreen = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_V4HEAD_COLOR_ADJUST_GREEN, stAdjustment.usColorAdjustGreen)/32768;
            // Green gets the same scaling and zero guard as red; for example, a stored 65536 gives
            // 2 and a stored 0 ends up as 1.
            if (stAdjustment.usColorAdjustGreen == 0) stAdjustment.usColorAdjustGreen = 1;
            //Color Adjust B
            stAdjustment.usColorAdjustBlue = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_V4HEAD_COLOR_ADJUST_BLUE, stAdjustment.usColorAdjustBlue)/32768;
            // Blue gets the same scaling and zero guard. All three colour adjust gains are handled
            // alike, so changing one convention means changing all three.
            if (stAdjustment.usColorAdjustBlue == 0) stAdjustment.usColorAdjustBlue = 1;

            //ホワイトバランス
            stAdjustment.eWhiteBalancePreset = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_V4HEAD_WHITEBALANCE, stAdjustment.eWhiteBalancePreset);
            //ホワイトバランスColor Temp
            stAdjustment.srWhiteBalanceTemperature = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_V4HEAD_COLOR_TEMPARTURE, stAdjustment.srWhiteBalanceTemperature);

            //カラーモード
            stAdjustment.eColorMode = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_V4HEAD_COLOR_MODE, stAdjustment.eColorMode);

            // fineIfdEntry returns null when the tag is absent from the header. Each
            // noise-reduction level is read only if its tag exists and otherwise falls back to 50.
            // The tone tags above are read without this check.
            if (imageFileInfo.fineIfdEntry(EmTagID.TAG_V4HEAD_CHROMA_NOISE_REDUC_LVL) != null)
            {
                //クロマノイズ
                stAdjustment.srChromaNoiseColor = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_V4HEAD_CHROMA_NOISE_REDUC_LVL, stAdjustment.srChromaNoiseColor);
            }
            else
            {
                // When the chroma noise tag is absent the level is forced to 50, so the value the
                // struct held on entry is discarded.
                stAdjustment.srChromaNoiseColor = 50.0f;
            }

            if (imageFileInfo.fineIfdEntry(EmTagID.TAG_V4HEAD_LUMA_NOISE_REDUCTION_LVL) != null)
            {
                //ルミナンスノイズ
                stAdjustment.srLumaNoiseColor = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_V4HEAD_LUMA_NOISE_REDUCTION_LVL, stAdjustment.srLumaNoiseColor);
            }
            else
            {
                // An absent luminance noise tag gives the same fixed fallback of 50 as chroma
                // noise.
                stAdjustment.srLumaNoiseColor = 50.0f;
            }

            if (imageFileInfo.fineIfdEntry(EmTagID.TAG_V4HEAD_BANDING_NOISE_REDUC_LVL) != null)
            {
                //バンディングノイズリデュース
                stAdjustment.srBandingNoiseColor = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_V4HEAD_BANDING_NOISE_REDUC_LVL, stAdjustment.srBandingNoiseColor);
            }
            else
            {
                // An absent banding noise tag also falls back to 50.
                stAdjustment.srBandingNoiseColor = 50.0f;
            }

            if (imageFileInfo.fineIfdEntry(EmTagID.TAG_V4HEAD_RESIDUAL_NOISE_REDUC_LVL_COLOR) != null)
            {
                //ノイズ
                stAdjustment.srResidualColor = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_V4HEAD_RESIDUAL_NOISE_REDUC_LVL_COLOR, stAdjustment.srResidualColor);
            }
            else
            {
                // An absent colour residual noise tag falls back to 50.
                stAdjustment.srResidualColor = 50.0f;
            }

            if (imageFileInfo.fineIfdEntry(EmTagID.TAG_V4HEAD_BW_LUMA_NOISE_REDUC_LVL) != null)
            {
                //ルミナンスノイズ(モノクロ)
                stAdjustment.srLumaNoiseMonochrome = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_V4HEAD_BW_LUMA_NOISE_REDUC_LVL, stAdjustment.srLumaNoiseMonochrome);
            }
            else
            {
                // The monochrome noise levels repeat the colour pattern: present tags are read and
                // absent ones become 50.
                stAdjustment.srLumaNoiseMonochrome = 50.0f;
            }

            if (imageFileInfo.fineIfdEntry(EmTagID.TAG_V4HEAD_BW_BANDING_NOISE_REDUC_LVL) != null)
            {
                //バンディングノイズリデュース(モノクロ)
                stAdjustment.srBandingNoiseMonochrome = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_V4HEAD_BW_BANDING_NOISE_REDUC_LVL, stAdjustment.srBandingNoiseMonochrome);
            }
            else
            {
                // An absent monochrome banding noise tag falls back to 50.
                stAdjustment.srBandingNoiseMonochrome = 50.0f;
            }

            if (imageFileInfo.fineIfdEntry(EmTagID.TAG_V4HEAD_RESIDUAL_NOISE_REDUC_LVL_MONO) != null)
            {
                //ノイズ(モノクロ)
                stAdjustment.srResidualMonochrome = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_V4HEAD_RESIDUAL_NOISE_REDUC_LVL_MONO, stAdjustment.srResidualMonochrome);
            }
            else
            {
                // An absent monochrome residual noise tag falls back to 50. This is the last of
                // the seven noise defaults.
                stAdjustment.srResidualMonochrome = 50.0f;
            }

            //Defringe switch
            if (imageFileInfo.fineIfdEntry(EmTagID.TAG_V4HEAD_DEFRINGE_CORREC_SW) != null)
            {
                // The defringe tags differ from the noise tags because they have no else branch.
                // When a tag is absent the field keeps the value it had when the struct was passed
                // in.
                stAdjustment.eDefringeSwitch = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_V4HEAD_DEFRINGE_CORREC_SW, stAdjustment.eDefringeSwitch);
            }
            //DefringeGreenHue
            if (imageFileInfo.fineIfdEntry(EmTagID.TAG_V4HEAD_DEFRINGE_GREEN_HUE) != null)
            {
                // The green hue is read here as a whole value. The write method later casts it to
                // uint and shifts it to bit 16 of the packed green word.
                stAdjustment.ssDefringeGreenHue = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_V4HEAD_DEFRINGE_GREEN_HUE, stAdjustment.ssDefringeGreenHue);
            }
            //DefringeGreenRange
            if (imageFileInfo.fineIfdEntry(EmTagID.TAG_V4HEAD_DEFRINGE_GREEN_HUE_RANGE) != null)
            {
                // The green range is later multiplied by 10, rounded and shifted to bit 8 of the
                // packed word; for example, 5.0 is stored as 50.
                stAdjustment.srDefringeGreenRange = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_V4HEAD_DEFRINGE_GREEN_HUE_RANGE, stAdjustment.srDefringeGreenRange);
            }
            //DefringeGreenFuzziness
            if (imageFileInfo.fineIfdEntry(EmTagID.TAG_V4HEAD_DEFRINGE_GREEN_FUZZINESS) != null)
            {
                // The green fuzziness is later multiplied by 10 and shifted to bit 1; for example,
                // 2.5 becomes 25, which is 50 once shifted.
                stAdjustment.srDefringeGreenFuzziness = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_V4HEAD_DEFRINGE_GREEN_FUZZINESS, stAdjustment.srDefringeGreenFuzziness);
            }
            //DefringeMagentaHue
            if (imageFileInfo.fineIfdEntry(EmTagID.TAG_V4HEAD_DEFRINGE_MAGENT_HUE) != null)
            {
                // The magenta hue follows the green hue rules and keeps its entry value when the
                // tag is missing.
                stAdjustment.ssDefringeMagentaHue = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_V4HEAD_DEFRINGE_MAGENT_HUE, stAdjustment.ssDefringeMagentaHue);
            }
            //DefringeMagentaRange
            if (imageFileInfo.fineIfdEntry(EmTagID.TAG_V4HEAD_DEFRINGE_MAGENT_HUE_RANGE) != null)
            {
                // The magenta range is later scaled by 10 into bits starting at bit 8 of the
                // magenta word.
                stAdjustment.srDefringeMagentaRange = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_V4HEAD_DEFRINGE_MAGENT_HUE_RANGE, stAdjustment.srDefringeMagentaRange);
            }
            //DefringeMagentaFuzziness
            if (imageFileInfo.fineIfdEntry(EmTagID.TAG_V4HEAD_DEFRINGE_MAGENT_FUZZINESS) != null)
            {
                // The magenta fuzziness is the last guarded defringe field. Like the others, it is
                // left untouched when the tag is missing.
                stAdjustment.srDefringeMagentaFuzziness = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_V4HEAD_DEFRINGE_MAGENT_FUZZINESS, stAdjustment.srDefringeMagentaFuzziness);
            }

            //ColorMixingRed
            stAdjustment.usColorMixingRed = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_V4HEAD_BW_COLOR_MIXING_RED, stAdjustment.usColorMixingRed)/32768;
            //ColorMixingGreen
            stAdjustment.usColorMixingGreen = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_V4HEAD_BW_COLOR_MIXING_GREEN, stAdjustment.usColorMixingGreen)/32768;
            //ColorMixingBlue
            stAdjustment.usColorMixingBlue = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_V4HEAD_BW_COLOR_MIXING_BLUE, stAdjustment.usColorMixingBlue)/32768;

            //MonochromeRed            
            stAdjustment.usMonochromeToneRed = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_V4HEAD_BW_TONING_COLORS_RED, stAdjustment.usMonochromeToneRed) / 32768;
            // The monochrome toning gains get the same 32768 scaling and zero-to-1 guard as the
            // colour adjust gains. The colour mixing gains just above are scaled but can stay 0.
            if(stAdjustment.usMonochromeToneRed == 0)stAdjustment.usMonochromeToneRed = 1;
            //MonochromeGreen
            stAdjustment.usMonochromeToneGreen = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_V4HEAD_BW_TONING_COLORS_GREEN, stAdjustment.usMonochromeToneGreen) / 32768;
            // The green toning gain goes through the same scaling and zero guard; a stored 0 ends
            // up as 1.
            if(stAdjustment.usMonochromeToneGreen == 0)stAdjustment.usMonochromeToneGreen = 1;
            //MonochromeBlue
            stAdjustment.usMonochromeToneBlue = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_V4HEAD_BW_TONING_COLORS_BLUE, stAdjustment.usMonochromeToneBlue) / 32768;
            // The blue toning gain goes through the same scaling and zero guard.
            if(stAdjustment.usMonochromeToneBlue == 0)stAdjustment.usMonochromeToneBlue = 1;

            //クロッピング情報取得
            stAdjustment.usTrimmingLeft = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_V4HEAD_START_POSITION_X, stAdjustment.usTrimmingLeft);
            // Top pairs with bottom to give the height passed to the aspect-ratio lookup. The
            // absolute difference gives the same height whichever edge holds the larger number;
            // for example, top 200 and bottom 3200 give 3000.
            stAdjustment.usTrimmingTop = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_V4HEAD_START_POSITION_Y, stAdjustment.usTrimmingTop);
            // Right pairs with left to give the width; for example, left 100 and right 5100 give
            // 5000. The lookup also receives usDCCroppingRaw, which this method never sets, so it
            // uses whatever the caller's struct carried, along with the file's DataFormat.
            stAdjustment.usTrimmingRight = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_V4HEAD_END_POSITION_X, stAdjustment.usTrimmingRight);
            // Bottom is the last crop edge read. The aspect-ratio call after it needs all four
            // edges, so it has to stay below these four reads.
            stAdjustment.usTrimmingBottom = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_V4HEAD_END_POSITION_Y, stAdjustment.usTrimmingBottom);

            //アスペクト比
            stAdjustment.eAspectRatioEnum = (int) LanveNorUtility.getAspectRateFromCropPos(
                (ushort)Math.Abs(stAdjustment.usTrimmingRight - stAdjustment.usTrimmingLeft),
                (ushort)Math.Abs(stAdjustment.usTrimmingTop - stAdjustment.usTrimmingBottom),
                (uint)stAdjustment.usDCCroppingRaw, imageFileInfo.DataFormat);
                

            //色収差
            stAdjustment.bColorHPCorrectionSwitch = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_V4HEAD_HPC_SW, stAdjustment.bColorHPCorrectionSwitch);
            // Both HPC switches are read without a presence check. The ghost correction value that
            // follows is guarded like the noise levels.
            stAdjustment.bMonochromeHPCorrectionSwitch = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_V4HEAD_BW_HPC_SW, stAdjustment.bMonochromeHPCorrectionSwitch);
            // Ghost correction is read only when its tag exists.
            if (imageFileInfo.fineIfdEntry(EmTagID.TAG_V4HEAD_GHOST_CRRECTION_COLOR) != null)
            {
                stAdjustment.usGCRemovalColor = FileIOToStructFloatData(imageFileInfo, EmTagID.TAG_V4HEAD_GHOST_CRRECTION_COLOR, stAdjustment.usGCRemovalColor);
            }
            else
            {
                // A missing ghost correction tag gives 1.0, the only fallback in this method that
                // is not 50.
                stAdjustment.usGCRemovalColor = 1.0f;
            }

        }

        //==========================================================================
        /// <summary>
        /// 調整パラメータの初期化
        /// </summary>
        /// <param name="imageFileInfo">ファイル情報</param>
        /// <param name="stAdjustment">調整パラメータ</param>
        //==========================================================================
        public static void AdjustmentParametersInitStructFloatData(ImageFileInfo imageFileInfo, ref StructAdjustmentParametersFloat stAdjustment)
        {
            // The mark word is passed by ref, which C# allows only for a definitely assigned
            // variable, so it starts at 0.
            UInt32 FileTagMarkValue = 0;

            // The process mode defaults to 0 and stays 0 if the mark cannot be read, so any mode
            // the caller held before is overwritten.
            stAdjustment.eProcessMode = 0.0f;
            // The mark is examined only when getFileTagMarkValue reports success.
            if (FileIOUtility.getFileTagMarkValue(imageFileInfo, ref FileTagMarkValue) == true)
            {
                // Mode 1 needs both bit 0x0002 in the mark and a DNG file type. A mark of 0x0003
                // on a DNG gives 1, 0x0001 on a DNG gives 0, and 0x0002 on any other file type
                // gives 0.
                if (((FileTagMarkValue & 0x0002u) !=  0) && (imageFileInfo.FileType == EmFileType.DNG))
                {
                    // Mode 1 is the only non-zero value this method assigns.
                    stAdjustment.eProcessMode = 1.0f;
                }
                else
                {
                    // This repeats the default set before the read, so any failed condition leaves
                    // the mode at 0.
                    stAdjustment.eProcessMode = 0.0f;
                }
            }
        }

        //==========================================================================
        /// <summary>
        /// SD1Merrill以降機種用 StructAdjustmentParametersFloat調整値からTIFFファイルInfoに設定する
        /// </summary>
        /// <param name="imageFileInfo">                ファイルInfo</param>
        /// <param name="stAdjustment">                 調整値</param>
        /// <param name="ifd">                          Ifd</param>
        //==========================================================================
        public static void AdjustmentParametersStructDataToClassDataSpecific(
                                                    ImageFileInfo imageFileInfo,
                                                    StructAdjustmentParametersFloat stAdjustment,
                                                    ref Ifd ifd)
        {
            //露出
            string strValue = null;

            // uiX3FileVersion gates the legacy tone tags. Versions below 0x00040000, such as
            // 0x00030001, write the TAG_HEAD exposure through colour adjust entries. Version
            // 0x00040000 and above skip every one of these blocks, so this method writes none of
            // those tags.
            if (stAdjustment.uiX3FileVersion < 0x00040000u)
            {
                // Every write goes through setAdjustmentParameterToImageFileInfo with the tag cast
                // to UInt32 and the Ifd passed by ref at each call.
                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_EXPOSURE_ADJUST, stAdjustment.srExposureColor, ref ifd);
            }

            //コントラスト
            if (stAdjustment.uiX3FileVersion < 0x00040000u)
            {
                // The contrast write uses the same version gate as exposure. Each tone value is
                // checked separately, but all checks compare against the same constant.
                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_CONTRAST_ADJUST, stAdjustment.srContrastColor, ref ifd);
            }
            //シャドー
            if (stAdjustment.uiX3FileVersion < 0x00040000u)
            {
                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_SHADOW_ADJUST, stAdjustment.srShadowColor, ref ifd);
            }
            //ハイライト
            if (stAdjustment.uiX3FileVersion < 0x00040000u)
            {
                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_HIGHLIGHT_ADJUST, stAdjustment.srHighlightColor, ref ifd);
            }
            //彩度
            if (stAdjustment.uiX3FileVersion < 0x00040000u)
            {
                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_SATURATION_ADJUST, stAdjustment.srSaturationColor, ref ifd);
            }
            //シャープネス
            if (stAdjustment.uiX3FileVersion < 0x00040000u)
            {
                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_SHARPNESS_ADJUST, stAdjustment.srSharpnessColor, ref ifd);
            }
            //X3フィルライト
            if (stAdjustment.uiX3FileVersion < 0x00040000u)
            {
                // The colour fill light is written only for pre-0x00040000 versions.
                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_X3_FILL_LIGHT_ADJUST, stAdjustment.srX3FillLightColor, ref ifd);
            }
            //ハイライト補正
            if (stAdjustment.uiX3FileVersion < 0x00040000u)
            {
                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_HIGHLIGHT_BLEND_LVL, stAdjustment.srHighlightCorrection, ref ifd);
            }

            //露出(モノクロ)
            if (stAdjustment.uiX3FileVersion < 0x00040000u)
            {
                // The monochrome tone values follow the same version gate as the colour tone
                // values.
                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_BW_EXPOSURE_ADJUST, stAdjustment.srExposureMonochrome, ref ifd);
            }
            //コントラスト(モノクロ)
            if (stAdjustment.uiX3FileVersion < 0x00040000u)
            {
                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_BW_CONTRAST_ADJUST, stAdjustment.srContrastMonochrome, ref ifd);
            }
            //シャドー(モノクロ)
            if (stAdjustment.uiX3FileVersion < 0x00040000u)
            {
                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_BW_SHADOW_ADJUST, stAdjustment.srShadowMonochrome, ref ifd);
            }
            //ハイライト(モノクロ)
            if (stAdjustment.uiX3FileVersion < 0x00040000u)
            {
                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_BW_HIGHLIGHT_ADJUST, stAdjustment.srHighlightMonochrome, ref ifd);
            }
            //シャープネス(モノクロ)
            if (stAdjustment.uiX3FileVersion < 0x00040000u)
            {
                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_BW_SHARPNESS_ADJUST, stAdjustment.srSharpnessMonochrome, ref ifd);
            }
            //X3フィルライト(モノクロ)
            if (stAdjustment.uiX3FileVersion < 0x00040000u)
            {
                // The monochrome fill light write is the last single-value write under the version
                // gate.
                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_BW_X3_FILL_LIGHT_ADJUST, stAdjustment.srX3FillLightMonochrome, ref ifd);
            }

            //Color Adjust
            if (stAdjustment.uiX3FileVersion < 0x00040000u)
            {
                // The three colour adjust gains share one version check, so either all three are
                // written or none.
                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_COLOR_ADJUST_RED, stAdjustment.usColorAdjustRed, ref ifd);
                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_COLOR_ADJUST_GREEN, stAdjustment.usColorAdjustGreen, ref ifd);
                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_COLOR_ADJUST_BLUE, stAdjustment.usColorAdjustBlue, ref ifd);
            }

            //ColorMixingRed
            setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_BW_COLOR_MIXING_RED, stAdjustment.usColorMixingRed, ref ifd);
            //ColorMixingGreen
            setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_BW_COLOR_MIXING_GREEN, stAdjustment.usColorMixingGreen, ref ifd);
            //ColorMixingBlue
            setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_BW_COLOR_MIXING_BLUE, stAdjustment.usColorMixingBlue, ref ifd);

            //FilmGrain
            setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_BW_FILM_GRAIN_ONOFF_SW, stAdjustment.usFilmGrainSwitch, ref ifd);
            //FilmGrainSize
            setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_BW_FILM_GRAIN_SIZE, stAdjustment.srFilmGrainSize, ref ifd);
            //FilmGrainRoughness
            setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_BW_FILM_GRAIN_ROUGHNESS, stAdjustment.srFilmGrainRoughness, ref ifd);

            //ホワイトバランス
            switch ((EWhiteBalancePreset)(ushort)stAdjustment.eWhiteBalancePreset)
            {
                // The float preset code is cast to ushort before the enum cast, so a fraction is
                // truncated (2.7 becomes 2) and only whole codes that match an enum member reach a
                // case.
                case EWhiteBalancePreset.E_WB_DAYLIGHT:
                    {
                        // The daylight preset is written as the word Sunlight, not as its enum
                        // name.
                        strValue = "Sunlight";
                        break;
                    }
                case EWhiteBalancePreset.E_WB_SHADE:
                    {
                        strValue = "Shade";
                        break;
                    }
                case EWhiteBalancePreset.E_WB_OVERCAST:
                    {
                        strValue = "Overcast";
                        break;
                    }
                case EWhiteBalancePreset.E_WB_INCANDESCENT:
                    {
                        strValue = "Incandescent";
                        break;
                    }
                case EWhiteBalancePreset.E_WB_FLUORESCENT:
                    {
                        strValue = "Fluorescent";
                        break;
                    }
                case EWhiteBalancePreset.E_WB_FLASH:
                    {
                        strValue = "Flash";
                        break;
                    }
                case EWhiteBalancePreset.E_WB_AUTO:
                    {
                        // Plain Auto is kept separate from the Auto light preset further down.
                        strValue = "Auto";
                        break;
                    }
                case EWhiteBalancePreset.E_WB_MONOCHROME:
                    {
                        strValue = "Monochrome";
                        break;
                    }
                case EWhiteBalancePreset.E_WB_CUSTOM:
                    {
                        strValue = "Custom";
                        break;
                    }
                case EWhiteBalancePreset.E_WB_COLOR_TEMP:
                    {
                        // The colour temperature preset writes only this label here;
                        // srWhiteBalanceTemperature is not written by this method.
                        strValue = "ColorTemp";
                        break;
                    }
                case EWhiteBalancePreset.E_WB_AUTO_LIGHT:
                    {
                        // The Auto light preset is written with a parenthesised qualifier so it
                        // differs from plain Auto.
                        strValue = "Auto(Natural)";
                        break;
                    }
                default:
                    {
                        // An unknown preset code leaves strValue null, and the check below then
                        // writes no white balance entry.
                        strValue = null;
                        break;
                    }
            }
            if (null != strValue)
            {
                // The white balance tag receives a string, not a number.
                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_WHITEBALANCE, strValue, ref ifd);
            }

            //カラーモード
            switch ((EColorMode)(ushort)stAdjustment.eColorMode)
            {
                // strValue is reused here. Every case, default included, reassigns it, so the
                // white balance string cannot carry over into the colour mode tag.
                case EColorMode.E_COLOR_MODE_STANDARD:
                    {
                        // The colour mode cast truncates the same way as the white balance cast,
                        // so a mode of 0.9 is treated as 0.
                        strValue = "Standard";
                        break;
                    }
                case EColorMode.E_COLOR_MODE_VIVID:
                    {
                        strValue = "Vivid";
                        break;
                    }
                case EColorMode.E_COLOR_MODE_NEUTRAL:
                    {
                        strValue = "Neutral";
                        break;
                    }
                case EColorMode.E_COLOR_MODE_PORTRAIT:
                    {
                        strValue = "Portrait";
                        break;
                    }
                case EColorMode.E_COLOR_MODE_LANDSCAPE:
                    {
                        strValue = "Landscape";
                        break;
                    }
                case EColorMode.E_COLOR_MODE_FCBLUE:
                    {
                        strValue = "FCBlue";
                        break;
                    }
                case EColorMode.E_COLOR_MODE_CINEMA:
                    {
                        // The cinema mode is written as Cinematic, which does not match the enum
                        // name.
                        strValue = "Cinematic";
                        break;
                    }
                case EColorMode.E_COLOR_MODE_SUNSETRED:
                    {
                        strValue = "SunsetRed";
                        break;
                    }
                case EColorMode.E_COLOR_MODE_FCGREEN:
                    {
                        strValue = "FCGreen";
                        break;
                    }
                case EColorMode.E_COLOR_MODE_FCYELLOW:
                    {
                        strValue = "FCYellow";
                        break;
                    }
                default:
                    {
                        // An unrecognised colour mode leaves strValue null, so no colour mode tag
                        // is written.
                        strValue = null;
                        break;
                    }
            }
            if (null != strValue)
            {
                // The colour mode tag, like white balance, is written as a string.
                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_COLOR_MODE, strValue, ref ifd);
            }

            //クロマノイズノイズリデュース
            setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_CHROMA_NOISE_REDUC_LVL, stAdjustment.srChromaNoiseColor, ref ifd);
            //ルミナンスノイズノイズリデュース
            setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_LUMA_NOISE_REDUCTION_LVL, stAdjustment.srLumaNoiseColor, ref ifd);
            //バンディングノイズリデュース
            setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_BANDING_NOISE_REDUC_LVL, stAdjustment.srBandingNoiseColor, ref ifd);
            //ノイズ
            setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_RESIDUAL_NOISE_REDUC_LVL, stAdjustment.srResidualColor, ref ifd);
            //ルミナンスノイズノイズリデュース(モノクロ）
            setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_BW_LUMA_NOISE_REDUC_LVL, stAdjustment.srLumaNoiseMonochrome, ref ifd);
            // バンディングノイズリデュース(モノクロ）
            setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_BW_BANDING_NOISE_REDUC_LVL, stAdjustment.srBandingNoiseMonochrome, ref ifd);
            // ノイズ(モノクロ）
            setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_RESIDUAL_NOISE_REDUC_LVL, stAdjustment.srResidualMonochrome, ref ifd);

            //色収差補正のON/OFFの設定
            if (1.0f == stAdjustment.eColorAberrationSwitch)
            {
                // eColorAberrationSwitch is a three-way code split across two tags. A value of 1
                // turns correction on with the lens switch off.
                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_COLOR_ABER_CORREC_ONOFF_SW, 1.0f, ref ifd);
                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_COLOR_ABER_CORREC_LENS_SW, (float)0, ref ifd);
            }
            else if (2.0f == stAdjustment.eColorAberrationSwitch)
            {
                // A value of 2 turns both the correction switch and the lens switch on.
                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_COLOR_ABER_CORREC_ONOFF_SW, 1.0f, ref ifd);
                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_COLOR_ABER_CORREC_LENS_SW, 1.0f, ref ifd);
            }
            else
            {
                // Any other value, including 0 or a fraction, turns both switches off. Both tags
                // are therefore written whatever the code holds.
                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_COLOR_ABER_CORREC_ONOFF_SW, (float)0, ref ifd);
                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_COLOR_ABER_CORREC_LENS_SW, (float)0, ref ifd);
            }
            //色収差補正プロファイルの設定
            setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_COLOR_ABER_CORREC_LVL, stAdjustment.srColorAberrationProfile, ref ifd);
            //色収差の赤パラメータ
            setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_COLOR_ABER_CORREC_RED, stAdjustment.srColorAberrationRed, ref ifd);
            //色収差青パラメータ
            setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_COLOR_ABER_CORREC_BLUE, stAdjustment.srColorAberrationBlue, ref ifd);
            //パープルフリンジ
            UInt32 tmpValue = 0;
            // The green and magenta enables start at 0, so a defringe switch outside 1 to 3 packs
            // both words with a cleared enable bit.
            UInt32 defringeGreenOn = 0;
            UInt32 defringeMagentaOn = 0;
            // A switch of 1 enables green only, 2 enables magenta only and 3 enables both. The
            // enables are 0 or 1, so each fits exactly in bit 24.
            if (1.0f == stAdjustment.eDefringeSwitch)
            {
                // Green only: magenta stays 0.
                defringeGreenOn = 1;
                //グリーン判断用
                //DefringeSwitch:1、DefringeMagentaOn:0
            }
            else if (2.0f == stAdjustment.eDefringeSwitch)
            {
                // Magenta only: green stays 0.
                defringeMagentaOn = 1;
                //マゼンダ判断用
                //DefringeSwitch:0、DefringeMagentaOn:1
            }
            else if (3.0f == stAdjustment.eDefringeSwitch)
            {
                // Both colours are enabled when the switch is 3.
                defringeGreenOn = 1;
                defringeMagentaOn = 1;
                //両方
                //DefringeSwitch:1、DefringeMagentaOn:1
            }

            // グリーン処理

            //パープルフリンジグリーン判断用
            tmpValue = 0x0;
            // Green word layout: the enable is in bit 24, the hue starts at bit 16, the range
            // times 10 starts at bit 8, the fuzziness times 10 starts at bit 1, and bit 0 stays
            // clear.
            tmpValue |= (defringeGreenOn << 24);

            //DefringeGreenHue
            tmpValue |= (uint)(stAdjustment.ssDefringeGreenHue) << 16;

            //DefringeGreenRange
            defringeGreenOn = Convert.ToUInt32(stAdjustment.srDefringeGreenRange * 10);
            // defringeGreenOn is reused as scratch once its enable bit is placed, so it no longer
            // means on/off. Convert.ToUInt32 rounds to the nearest integer with ties to even, so a
            // range of 5.04 becomes 50; a negative range makes it throw OverflowException.
            tmpValue |= defringeGreenOn<< 8;

            //DefringeGreenFuzziness
            defringeGreenOn = Convert.ToUInt32(stAdjustment.srDefringeGreenFuzziness * 10);
            // The fuzziness is rounded the same way; 2.5 gives 25, which is 50 (0x32) after the
            // shift by one.
            tmpValue |= defringeGreenOn << 1;

            // The packed integer is converted to a float and that float's IEEE bits become the
            // stored uint. For example, enable on, hue 30, range 5.0 and fuzziness 2.5 give
            // 0x011E3232 = 18756146. Between 2^24 and 2^25 floats are spaced by 2, so with bit 0
            // clear and each field inside its bits, the number survives the conversion unchanged.
            tmpValue = BitConverter.ToUInt32(BitConverter.GetBytes((float)tmpValue), 0);
            // The value passed here is that float bit pattern, not the packed number itself.
            setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_DEFRINGE_GREEN, tmpValue, ref ifd);

            // マゼンダ処理

            //パープルフリンジマゼンダ判断用
            tmpValue = 0x0;
            // The magenta word uses the same layout as green. defringeMagentaOn then becomes
            // scratch for the hue, range and fuzziness, just like the green variable.
            tmpValue |= (defringeMagentaOn << 24);

            //DefringeMagentaHue
            defringeMagentaOn = (uint)(stAdjustment.ssDefringeMagentaHue);
            // Casting the float hue to uint truncates, so 45.7 gives 45 (0x2D), which lands at
            // 0x2D0000.
            tmpValue |= defringeMagentaOn << 16;

            //DefringeMagentaRange
            defringeMagentaOn = Convert.ToUInt32(stAdjustment.srDefringeMagentaRange * 10);
            // The magenta range is scaled by 10 and rounded like the green range.
            tmpValue |= defringeMagentaOn << 8;

            //DefringeMagentaFuzziness
            defringeMagentaOn = Convert.ToUInt32(stAdjustment.srDefringeMagentaFuzziness * 10);
            // The magenta fuzziness goes to bit 1, leaving bit 0 clear as in the green word.
            tmpValue |= defringeMagentaOn << 1;

            // This is the same float bit reinterpretation as the green word.
            tmpValue = BitConverter.ToUInt32(BitConverter.GetBytes((float)tmpValue), 0);
            // The magenta word is written under its own tag, separate from green.
            setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_DEFRINGE_MAGENTA, tmpValue, ref ifd);

            // ビネットエフェクト
            setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_BW_VIGNETTING_SW, stAdjustment.usVignettingEffectSwitch, ref ifd);
            // The vignetting switch, midpoint and amount are written as they stand, with no
            // version gate and no scaling.
            setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_BW_VIGNETTING_POSITION, stAdjustment.srVignettingEffectMidpoint, ref ifd);
            // The vignetting amount completes the trio; unlike the defringe settings, it needs no
            // packing.
            setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_BW_VIGNETTING_ADJUST, stAdjustment.srVignettingEffectAmount, ref ifd);

            //モノクロトーン
            //MonochromeRed
            setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_BW_TONING_COLORS_RED, stAdjustment.usMonochromeToneRed, ref ifd);
            //MonochromeGreen
            setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_BW_TONING_COLORS_GREEN, stAdjustment.usMonochromeToneGreen, ref ifd);
            //MonochromeBlue
            setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.TAG_HEAD_BW_TONING_COLORS_BLUE, stAdjustment.usMonochromeToneBlue, ref ifd);
        }
    }
}
