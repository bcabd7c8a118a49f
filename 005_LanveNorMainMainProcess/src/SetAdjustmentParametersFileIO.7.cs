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
            stAdjustment.srExposureColor = FileIOToStructFloatData(imageFileInfo, EmTagID.CROP_230_Exposure, stAdjustment.srExposureColor);
            //コントラスト
            stAdjustment.srContrastColor = FileIOToStructFloatData(imageFileInfo, EmTagID.CROP_230_Contrast, stAdjustment.srContrastColor);
            //シャドー
            stAdjustment.srShadowColor = FileIOToStructFloatData(imageFileInfo, EmTagID.CROP_230_Shadow, stAdjustment.srShadowColor);
            //ハイライト
            stAdjustment.srHighlightColor = FileIOToStructFloatData(imageFileInfo, EmTagID.CROP_230_Highlight, stAdjustment.srHighlightColor);
            //彩度
            stAdjustment.srSaturationColor = FileIOToStructFloatData(imageFileInfo, EmTagID.CROP_230_Saturation, stAdjustment.srSaturationColor);
            //シャープネス
            stAdjustment.srSharpnessColor = FileIOToStructFloatData(imageFileInfo, EmTagID.CROP_230_Sharpness, stAdjustment.srSharpnessColor);
            //X3フィルライト
            stAdjustment.srX3FillLightColor = FileIOToStructFloatData(imageFileInfo, EmTagID.CROP_230_X3FillLight, stAdjustment.srX3FillLightColor);
            //ハイライト補正
            stAdjustment.srHighlightCorrection = FileIOToStructFloatData(imageFileInfo, EmTagID.CROP_230_HighlightCorrection, stAdjustment.srHighlightCorrection);
            //露出(モノクロ)
            stAdjustment.srExposureMonochrome = FileIOToStructFloatData(imageFileInfo, EmTagID.CROP_230_ExposureMonochrome, stAdjustment.srExposureMonochrome);
            //コントラスト(モノクロ)
            stAdjustment.srContrastMonochrome = FileIOToStructFloatData(imageFileInfo, EmTagID.CROP_230_ContrastMonochrome, stAdjustment.srContrastMonochrome);
            //シャドー(モノクロ)
            stAdjustment.srShadowMonochrome = FileIOToStructFloatData(imageFileInfo, EmTagID.CROP_230_ShadowMonochrome, stAdjustment.srShadowMonochrome);
            //ハイライト(モノクロ)
            stAdjustment.srHighlightMonochrome = FileIOToStructFloatData(imageFileInfo, EmTagID.CROP_230_HighlightMonochrome, stAdjustment.srHighlightMonochrome);
            //シャープネス(モノクロ)
            stAdjustment.srSharpnessMonochrome = FileIOToStructFloatData(imageFileInfo, EmTagID.CROP_230_SharpnessMonochrome, stAdjustment.srSharpnessMonochrome);
            //X3フィルライト(モノクロ)
            stAdjustment.srX3FillLightMonochrome = FileIOToStructFloatData(imageFileInfo, EmTagID.CROP_230_X3FillLightMonochrome, stAdjustment.srX3FillLightMonochrome);
            //Color Adjust R
            stAdjustment.usColorAdjustRed = FileIOToStructFloatData(imageFileInfo, EmTagID.CROP_230_ColorAdjustRed, stAdjustment.usColorAdjustRed)/32768;
            // The stored value is divided by 32768, so 32768 reads as 1.0 and 16384 as 0.5. A
            // result of exactly 0 is replaced by 1, so the red factor never ends up zero.
            if (stAdjustment.usColorAdjustRed == 0) stAdjustment.usColorAdjustRed = 1;
            //Color Adjust G
            stAdjustment.usColorAdjustGreen = FileIOToStructFloatData(imageFileInfo, EmTagID.CROP_230_ColorAdjustGreen, stAdjustment.usColorAdjustGreen)/32768;
            // The green factor uses the same scaling by 32768, and zero is forced to 1.
            if (stAdjustment.usColorAdjustGreen == 0) stAdjustment.usColorAdjustGreen = 1;
            //Color Adjust B
            stAdjustment.usColorAdjustBlue = FileIOToStructFloatData(imageFileInfo, EmTagID.CROP_230_ColorAdjustBlue, stAdjustment.usColorAdjustBlue)/32768;
            // The blue factor uses the same scaling by 32768, and zero is forced to 1.
            if (stAdjustment.usColorAdjustBlue == 0) stAdjustment.usColorAdjustBlue = 1;

            //ホワイトバランス
            stAdjustment.eWhiteBalancePreset = FileIOToStructFloatData(imageFileInfo, EmTagID.CROP_230_WhiteBalance, stAdjustment.eWhiteBalancePreset);
            //ホワイトバランスColor Temp
            stAdjustment.srWhiteBalanceTemperature = FileIOToStructFloatData(imageFileInfo, EmTagID.CROP_230_TemperatureTuning, stAdjustment.srWhiteBalanceTemperature);

            //カラーモード
            stAdjustment.eColorMode = FileIOToStructFloatData(imageFileInfo, EmTagID.CROP_230_ColorMode, stAdjustment.eColorMode);

            // When the chroma noise entry is absent, the field is set to 50 rather than left at
            // its incoming value. The same applies to every noise and residual field below.
            if (imageFileInfo.fineIfdEntry(EmTagID.CROP_230_ChromaNoiseColor) != null)
            {
                //クロマノイズ
                stAdjustment.srChromaNoiseColor = FileIOToStructFloatData(imageFileInfo, EmTagID.CROP_230_ChromaNoiseColor, stAdjustment.srChromaNoiseColor);
            }
            else
            {
                stAdjustment.srChromaNoiseColor = 50.0f;
            }

            if (imageFileInfo.fineIfdEntry(EmTagID.CROP_230_LumaNoiseColor) != null)
            {
                //ルミナンスノイズ
                stAdjustment.srLumaNoiseColor = FileIOToStructFloatData(imageFileInfo, EmTagID.CROP_230_LumaNoiseColor, stAdjustment.srLumaNoiseColor);
            }
            else
            {
                stAdjustment.srLumaNoiseColor = 50.0f;
            }

            if (imageFileInfo.fineIfdEntry(EmTagID.CROP_230_BandingNoiseColor) != null)
            {
                //バンディングノイズリデュース
                stAdjustment.srBandingNoiseColor = FileIOToStructFloatData(imageFileInfo, EmTagID.CROP_230_BandingNoiseColor, stAdjustment.srBandingNoiseColor);
            }
            else
            {
                stAdjustment.srBandingNoiseColor = 50.0f;
            }

            if (imageFileInfo.fineIfdEntry(EmTagID.CROP_230_ResidualColor) != null)
            {
                //ノイズ
                stAdjustment.srResidualColor = FileIOToStructFloatData(imageFileInfo, EmTagID.CROP_230_ResidualColor, stAdjustment.srResidualColor);
            }
            else
            {
                stAdjustment.srResidualColor = 50.0f;
            }

            if (imageFileInfo.fineIfdEntry(EmTagID.CROP_230_LumaNoiseMonochrome) != null)
            {
                //ルミナンスノイズ(モノクロ)
                stAdjustment.srLumaNoiseMonochrome = FileIOToStructFloatData(imageFileInfo, EmTagID.CROP_230_LumaNoiseMonochrome, stAdjustment.srLumaNoiseMonochrome);
            }
            else
            {
                stAdjustment.srLumaNoiseMonochrome = 50.0f;
            }

            if (imageFileInfo.fineIfdEntry(EmTagID.CROP_230_BandingNoiseMonochrome) != null)
            {
                //バンディングノイズリデュース(モノクロ)
                stAdjustment.srBandingNoiseMonochrome = FileIOToStructFloatData(imageFileInfo, EmTagID.CROP_230_BandingNoiseMonochrome, stAdjustment.srBandingNoiseMonochrome);
            }
            else
            {
                stAdjustment.srBandingNoiseMonochrome = 50.0f;
            }

            if (imageFileInfo.fineIfdEntry(EmTagID.CROP_230_ResidualMonochrome) != null)
            {
                //ノイズ(モノクロ)
                stAdjustment.srResidualMonochrome = FileIOToStructFloatData(imageFileInfo, EmTagID.CROP_230_ResidualMonochrome, stAdjustment.srResidualMonochrome);
            }
            else
            {
                stAdjustment.srResidualMonochrome = 50.0f;
            }

            //Defringe switch
            if (imageFileInfo.fineIfdEntry(EmTagID.CROP_230_DefringeSwitch) != null)
            {
                // The defringe fields are assigned only when their entry exists. When it is
                // missing, whatever the caller put in stAdjustment is kept, with no fixed default.
                stAdjustment.eDefringeSwitch = FileIOToStructFloatData(imageFileInfo, EmTagID.CROP_230_DefringeSwitch, stAdjustment.eDefringeSwitch);
            }
            //DefringeGreenHue
            if (imageFileInfo.fineIfdEntry(EmTagID.CROP_230_DefringeGreenHue) != null)
            {
                stAdjustment.ssDefringeGreenHue = FileIOToStructFloatData(imageFileInfo, EmTagID.CROP_230_DefringeGreenHue, stAdjustment.ssDefringeGreenHue);
            }
            //DefringeGreenRange
            if (imageFileInfo.fineIfdEntry(EmTagID.CROP_230_DefringeGreenRange) != null)
            {
                stAdjustment.srDefringeGreenRange = FileIOToStructFloatData(imageFileInfo, EmTagID.CROP_230_DefringeGreenRange, stAdjustment.srDefringeGreenRange);
            }
            //DefringeGreenFuzziness
            if (imageFileInfo.fineIfdEntry(EmTagID.CROP_230_DefringeGreenFuzziness) != null)
            {
                stAdjustment.srDefringeGreenFuzziness = FileIOToStructFloatData(imageFileInfo, EmTagID.CROP_230_DefringeGreenFuzziness, stAdjustment.srDefringeGreenFuzziness);
            }
            //DefringeMagentaHue
            if (imageFileInfo.fineIfdEntry(EmTagID.CROP_230_DefringeMagentaHue) != null)
            {
                stAdjustment.ssDefringeMagentaHue = FileIOToStructFloatData(imageFileInfo, EmTagID.CROP_230_DefringeMagentaHue, stAdjustment.ssDefringeMagentaHue);
            }
            //DefringeMagentaRange
            if (imageFileInfo.fineIfdEntry(EmTagID.CROP_230_DefringeMagentaRange) != null)
            {
                stAdjustment.srDefringeMagentaRange = FileIOToStructFloatData(imageFileInfo, EmTagID.CROP_230_DefringeMagentaRange, stAdjustment.srDefringeMagentaRange);
            }
            //DefringeMagentaFuzziness
            if (imageFileInfo.fineIfdEntry(EmTagID.CROP_230_DefringeMagentaFuzziness) != null)
            {
                stAdjustment.srDefringeMagentaFuzziness = FileIOToStructFloatData(imageFileInfo, EmTagID.CROP_230_DefringeMagentaFuzziness, stAdjustment.srDefringeMagentaFuzziness);
            }

            //ColorMixingRed
            stAdjustment.usColorMixingRed = FileIOToStructFloatData(imageFileInfo, EmTagID.CROP_230_ColorMixingRed, stAdjustment.usColorMixingRed)/32768;
            //ColorMixingGreen
            stAdjustment.usColorMixingGreen = FileIOToStructFloatData(imageFileInfo, EmTagID.CROP_230_ColorMixingGreen, stAdjustment.usColorMixingGreen)/32768;
            //ColorMixingBlue
            stAdjustment.usColorMixingBlue = FileIOToStructFloatData(imageFileInfo, EmTagID.CROP_230_ColorMixingBlue, stAdjustment.usColorMixingBlue)/32768;

            //MonochromeRed            
            stAdjustment.usMonochromeToneRed = FileIOToStructFloatData(imageFileInfo, EmTagID.CROP_230_MonochromeToneRed, stAdjustment.usMonochromeToneRed) / 32768;
            // Monochrome tone uses the same scaling by 32768 and the same rule that zero becomes
            // 1. The colour mixing values just above are scaled but keep a zero.
            if(stAdjustment.usMonochromeToneRed == 0)stAdjustment.usMonochromeToneRed = 1;
            //MonochromeGreen
            stAdjustment.usMonochromeToneGreen = FileIOToStructFloatData(imageFileInfo, EmTagID.CROP_230_MonochromeToneGreen, stAdjustment.usMonochromeToneGreen) / 32768;
            if(stAdjustment.usMonochromeToneGreen == 0)stAdjustment.usMonochromeToneGreen = 1;
            //MonochromeBlue
            stAdjustment.usMonochromeToneBlue = FileIOToStructFloatData(imageFileInfo, EmTagID.CROP_230_MonochromeToneBlue, stAdjustment.usMonochromeToneBlue) / 32768;
            if(stAdjustment.usMonochromeToneBlue == 0)stAdjustment.usMonochromeToneBlue = 1;

            //クロッピング情報取得
            stAdjustment.usTrimmingLeft = FileIOToStructFloatData(imageFileInfo, EmTagID.CROP_230_TrimmingLeft, stAdjustment.usTrimmingLeft);
            stAdjustment.usTrimmingTop = FileIOToStructFloatData(imageFileInfo, EmTagID.CROP_230_TrimmingTop, stAdjustment.usTrimmingTop);
            stAdjustment.usTrimmingRight = FileIOToStructFloatData(imageFileInfo, EmTagID.CROP_230_TrimmingRight, stAdjustment.usTrimmingRight);
            // Bottom is the last edge read, and the aspect ratio below uses all four edges, so it
            // must come after this line. Math.Abs gives a positive width and height even when the
            // edges are reversed. For example, left 100, right 4100, top 50 and bottom 3050 give
            // 4000 × 3000. usDCCroppingRaw is not read in this method, so it is whatever the
            // caller set.
            stAdjustment.usTrimmingBottom = FileIOToStructFloatData(imageFileInfo, EmTagID.CROP_230_TrimmingBottom, stAdjustment.usTrimmingBottom);

            //アスペクト比
            stAdjustment.eAspectRatioEnum = (int) LanveNorUtility.getAspectRateFromCropPos(
                (ushort)Math.Abs(stAdjustment.usTrimmingRight - stAdjustment.usTrimmingLeft),
                (ushort)Math.Abs(stAdjustment.usTrimmingTop - stAdjustment.usTrimmingBottom),
                (uint)stAdjustment.usDCCroppingRaw, imageFileInfo.DataFormat);
                

            //色収差
            stAdjustment.bColorHPCorrectionSwitch = FileIOToStructFloatData(imageFileInfo, EmTagID.CROP_230_ColorHPCorrectionSwitch, stAdjustment.bColorHPCorrectionSwitch);
            stAdjustment.bMonochromeHPCorrectionSwitch = FileIOToStructFloatData(imageFileInfo, EmTagID.CROP_230_MonochromeHPCorrectionSwitch, stAdjustment.bMonochromeHPCorrectionSwitch);
            // When the GC removal entry is absent, the field is set to 1.0. Its two switches above
            // have no such presence test.
            if (imageFileInfo.fineIfdEntry(EmTagID.CROP_230_GCRemovalColor) != null)
            {
                stAdjustment.usGCRemovalColor = FileIOToStructFloatData(imageFileInfo, EmTagID.CROP_230_GCRemovalColor, stAdjustment.usGCRemovalColor);
            }
            else
            {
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
            UInt32 FileTagMarkValue = 0;

            // eProcessMode is cleared first, so it stays 0 when the tag mark cannot be read at
            // all.
            stAdjustment.eProcessMode = 0.0f;
            if (FileIOUtility.getFileTagMarkValue(imageFileInfo, ref FileTagMarkValue) == true)
            {
                // Mode 1 needs both conditions: the CROP_RICOH_PROFILE bit set in the tag mark and
                // a DNG file. Either alone gives 0.
                if (((FileTagMarkValue & (UInt32)EmFileTagMark.CROP_RICOH_PROFILE) !=  0) && (imageFileInfo.FileType == EmFileType.DNG))
                {
                    stAdjustment.eProcessMode = 1.0f;
                }
                else
                {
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

            // Files whose uiX3FileVersion is below 0x00040000 get this tag and the other tone tags
            // up to the colour adjust block. From 0x00040000 on, none of them are written. For
            // example, 0x00030001 writes the tag and 0x00040000 does not. Each block repeats the
            // same test, so changing the threshold means changing every copy.
            if (stAdjustment.uiX3FileVersion < 0x00040000u)
            {
                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.Exposure, stAdjustment.srExposureColor, ref ifd);
            }

            //コントラスト
            if (stAdjustment.uiX3FileVersion < 0x00040000u)
            {
                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.Contrast, stAdjustment.srContrastColor, ref ifd);
            }
            //シャドー
            if (stAdjustment.uiX3FileVersion < 0x00040000u)
            {
                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.Shadow, stAdjustment.srShadowColor, ref ifd);
            }
            //ハイライト
            if (stAdjustment.uiX3FileVersion < 0x00040000u)
            {
                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.Highlight, stAdjustment.srHighlightColor, ref ifd);
            }
            //彩度
            if (stAdjustment.uiX3FileVersion < 0x00040000u)
            {
                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.Saturation, stAdjustment.srSaturationColor, ref ifd);
            }
            //シャープネス
            if (stAdjustment.uiX3FileVersion < 0x00040000u)
            {
                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.Sharpness, stAdjustment.srSharpnessColor, ref ifd);
            }
            //X3フィルライト
            if (stAdjustment.uiX3FileVersion < 0x00040000u)
            {
                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.X3FillLight, stAdjustment.srX3FillLightColor, ref ifd);
            }
            //ハイライト補正
            if (stAdjustment.uiX3FileVersion < 0x00040000u)
            {
                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.HighlightCorrection, stAdjustment.srHighlightCorrection, ref ifd);
            }

            //露出(モノクロ)
            if (stAdjustment.uiX3FileVersion < 0x00040000u)
            {
                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.ExposureMonochrome, stAdjustment.srExposureMonochrome, ref ifd);
            }
            //コントラスト(モノクロ)
            if (stAdjustment.uiX3FileVersion < 0x00040000u)
            {
                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.ContrastMonochrome, stAdjustment.srContrastMonochrome, ref ifd);
            }
            //シャドー(モノクロ)
            if (stAdjustment.uiX3FileVersion < 0x00040000u)
            {
                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.ShadowMonochrome, stAdjustment.srShadowMonochrome, ref ifd);
            }
            //ハイライト(モノクロ)
            if (stAdjustment.uiX3FileVersion < 0x00040000u)
            {
                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.HighlightMonochrome, stAdjustment.srHighlightMonochrome, ref ifd);
            }
            //シャープネス(モノクロ)
            if (stAdjustment.uiX3FileVersion < 0x00040000u)
            {
                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.SharpnessMonochrome, stAdjustment.srSharpnessMonochrome, ref ifd);
            }
            //X3フィルライト(モノクロ)
            if (stAdjustment.uiX3FileVersion < 0x00040000u)
            {
                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.X3FillLightMonochrome, stAdjustment.srX3FillLightMonochrome, ref ifd);
            }

            //Color Adjust
            if (stAdjustment.uiX3FileVersion < 0x00040000u)
            {
                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.ColorAdjustRed, stAdjustment.usColorAdjustRed, ref ifd);
                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.ColorAdjustGreen, stAdjustment.usColorAdjustGreen, ref ifd);
                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.ColorAdjustBlue, stAdjustment.usColorAdjustBlue, ref ifd);
            }

            //ColorMixingRed
            setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.ColorMixingRed, stAdjustment.usColorMixingRed, ref ifd);
            //ColorMixingGreen
            setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.ColorMixingGreen, stAdjustment.usColorMixingGreen, ref ifd);
            //ColorMixingBlue
            setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.ColorMixingBlue, stAdjustment.usColorMixingBlue, ref ifd);

            //FilmGrain
            setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.FilmGrain, stAdjustment.usFilmGrainSwitch, ref ifd);
            //FilmGrainSize
            setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.FilmGrainSize, stAdjustment.srFilmGrainSize, ref ifd);
            //FilmGrainRoughness
            setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.FilmGrainRoughness, stAdjustment.srFilmGrainRoughness, ref ifd);

            //ホワイトバランス
            switch ((EWhiteBalancePreset)(ushort)stAdjustment.eWhiteBalancePreset)
            {
                // The float preset goes through ushort, so the fraction is dropped. For example,
                // 3.7 selects the same case as 3.
                case EWhiteBalancePreset.E_WB_DAYLIGHT:
                    {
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
                        // The text written is "Incandescent", which is spelled differently from
                        // the enum member. The text is what ends up in the file.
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
                        strValue = "ColorTemp";
                        break;
                    }
                case EWhiteBalancePreset.E_WB_AUTO_LIGHT:
                    {
                        // ACUW is written as "Auto(Natural)", not as its member name.
                        strValue = "Auto(Natural)";
                        break;
                    }
                default:
                    {
                        // null marks a preset with no name.
                        strValue = null;
                        break;
                    }
            }
            // For a preset with no name, no WhiteBalance tag is written by this method.
            if (null != strValue)
            {
                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.WhiteBalance, strValue, ref ifd);
            }

            //カラーモード
            switch ((EColorMode)(ushort)stAdjustment.eColorMode)
            {
                case EColorMode.E_COLOR_MODE_STANDARD:
                    {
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
                        // strValue still holds the white balance name from above. Resetting it to
                        // null here keeps an unknown colour mode from being written with that
                        // name.
                        strValue = null;
                        break;
                    }
            }
            // For a colour mode with no name, no ColorMode tag is written.
            if (null != strValue)
            {
                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.ColorMode, strValue, ref ifd);
            }

            //クロマノイズノイズリデュース
            setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.ChromaNoiseColor, stAdjustment.srChromaNoiseColor, ref ifd);
            //ルミナンスノイズノイズリデュース
            setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.LumaNoiseColor, stAdjustment.srLumaNoiseColor, ref ifd);
            //バンディングノイズリデュース
            setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.BandingNoiseColor, stAdjustment.srBandingNoiseColor, ref ifd);
            //ノイズ
            setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.ResidualColor, stAdjustment.srResidualColor, ref ifd);
            //ルミナンスノイズノイズリデュース(モノクロ）
            setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.LumaNoiseMonochrome, stAdjustment.srLumaNoiseMonochrome, ref ifd);
            // バンディングノイズリデュース(モノクロ）
            setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.BandingNoiseMonochrome, stAdjustment.srBandingNoiseMonochrome, ref ifd);
            // ノイズ(モノクロ）
            setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.ResidualColor, stAdjustment.srResidualMonochrome, ref ifd);

            //色収差補正のON/OFFの設定
            if (1.0f == stAdjustment.eColorAberrationSwitch)
            {
                // eColorAberrationSwitch is matched by exact float equality. Value 1 turns
                // aberration correction on and defringe off.
                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.ColorAberrationSwitch, 1.0f, ref ifd);
                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.DefringeSwitch, (float)0, ref ifd);
            }
            else if (2.0f == stAdjustment.eColorAberrationSwitch)
            {
                // Value 2 turns both aberration correction and defringe on.
                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.ColorAberrationSwitch, 1.0f, ref ifd);
                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.DefringeSwitch, 1.0f, ref ifd);
            }
            else
            {
                // Any value other than exactly 1 or 2, including fractions such as 1.5, turns both
                // off.
                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.ColorAberrationSwitch, (float)0, ref ifd);
                setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.DefringeSwitch, (float)0, ref ifd);
            }
            //色収差補正プロファイルの設定
            setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.ColorAberrationProfile, stAdjustment.srColorAberrationProfile, ref ifd);
            //色収差の赤パラメータ
            setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.ColorAberrationRed, stAdjustment.srColorAberrationRed, ref ifd);
            //色収差青パラメータ
            setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.ColorAberrationBlue, stAdjustment.srColorAberrationBlue, ref ifd);
            //パープルフリンジ
            UInt32 tmpValue = 0;
            // Both flags start at 0, so an eDefringeSwitch other than 1, 2 or 3 packs both words
            // with their on bit clear. Hue, range and fuzziness are still written in that case.
            UInt32 defringeGreenOn = 0;
            UInt32 defringeMagentaOn = 0;
            if (1.0f == stAdjustment.eDefringeSwitch)
            {
                // Value 1 enables green only.
                defringeGreenOn = 1;
                //グリーン判断用
                //DefringeSwitch:1、DefringeMagentaOn:0
            }
            else if (2.0f == stAdjustment.eDefringeSwitch)
            {
                // Value 2 enables magenta only.
                defringeMagentaOn = 1;
                //マゼンダ判断用
                //DefringeSwitch:0、DefringeMagentaOn:1
            }
            else if (3.0f == stAdjustment.eDefringeSwitch)
            {
                // Value 3 enables both green and magenta.
                defringeGreenOn = 1;
                defringeMagentaOn = 1;
                //両方
                //DefringeSwitch:1、DefringeMagentaOn:1
            }

            // グリーン処理

            //パープルフリンジグリーン判断用
            tmpValue = 0x0;
            // The green word is packed as: flag at bit 24, hue at bits 16 to 23, range × 10 at
            // bits 8 to 15, fuzziness × 10 from bit 1. For example, flag 1, hue 5, range 2.5 and
            // fuzziness 1.0 give 0x01000000 | 0x00050000 | 0x00001900 | 0x00000014 = 0x01051914.
            // The shift by 1 for fuzziness keeps bit 0 clear.
            tmpValue |= (defringeGreenOn << 24);

            //DefringeGreenHue
            tmpValue |= (uint)(stAdjustment.ssDefringeGreenHue) << 16;

            //DefringeGreenRange
            defringeGreenOn = Convert.ToUInt32(stAdjustment.srDefringeGreenRange * 10);
            // defringeGreenOn is reused as scratch space after its flag was ORed in above, so the
            // flag must be packed before the variable is overwritten.
            tmpValue |= defringeGreenOn<< 8;

            //DefringeGreenFuzziness
            defringeGreenOn = Convert.ToUInt32(stAdjustment.srDefringeGreenFuzziness * 10);
            // Fuzziness uses the same × 10 rounding and the same overflow rule as range, then sits
            // one bit up.
            tmpValue |= defringeGreenOn << 1;

            // The packed integer is converted to float and its IEEE 754 bit pattern is taken as a
            // UInt32. The float holds the integer exactly because bit 0 is always clear and the
            // value stays below 2^25 while hue fits in a byte. For example, 0x01051914 (17111316)
            // becomes the bits 0x4B851914. Without the float step the raw integer would be stored
            // instead.
            tmpValue = BitConverter.ToUInt32(BitConverter.GetBytes((float)tmpValue), 0);
            setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.DefringeGreenHue, tmpValue, ref ifd);

            // マゼンダ処理

            //パープルフリンジマゼンダ判断用
            tmpValue = 0x0;
            // As with green, the flag must go in before defringeMagentaOn is reused for hue, range
            // and fuzziness below.
            tmpValue |= (defringeMagentaOn << 24);

            //DefringeMagentaHue
            defringeMagentaOn = (uint)(stAdjustment.ssDefringeMagentaHue);
            tmpValue |= defringeMagentaOn << 16;

            //DefringeMagentaRange
            defringeMagentaOn = Convert.ToUInt32(stAdjustment.srDefringeMagentaRange * 10);
            tmpValue |= defringeMagentaOn << 8;

            //DefringeMagentaFuzziness
            defringeMagentaOn = Convert.ToUInt32(stAdjustment.srDefringeMagentaFuzziness * 10);
            tmpValue |= defringeMagentaOn << 1;

            // The same float bit reinterpretation as the green word applies here. Both words must
            // be produced the same way, since only the bit layout carries the values.
            tmpValue = BitConverter.ToUInt32(BitConverter.GetBytes((float)tmpValue), 0);
            setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.DefringeMagentaHue, tmpValue, ref ifd);

            // ビネットエフェクト
            setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.VignettingEffectSwitch, stAdjustment.usVignettingEffectSwitch, ref ifd);
            setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.VignettingEffectMidpoint, stAdjustment.srVignettingEffectMidpoint, ref ifd);
            setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.VignettingEffectAmount, stAdjustment.srVignettingEffectAmount, ref ifd);

            //モノクロトーン
            //MonochromeRed
            setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.MonochromeToneRed, stAdjustment.usMonochromeToneRed, ref ifd);
            //MonochromeGreen
            setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.MonochromeToneGreen, stAdjustment.usMonochromeToneGreen, ref ifd);
            //MonochromeBlue
            setAdjustmentParameterToImageFileInfo(imageFileInfo, (UInt32)EmTagID.MonochromeToneBlue, stAdjustment.usMonochromeToneBlue, ref ifd);
        }
    }
}
