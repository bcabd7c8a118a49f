/*
 * Reads image-adjustment parameters from a file's tagged entries into a float adjustment struct
 * that is updated in place. It first picks which of three tag groups to use for colour settings
 * and which for monochrome settings, then ORs that group into each base tag ID before every read.
 * Some values are scaled by 1/32768 and have zero replaced, and optional noise and ghost tags get
 * fixed fallbacks when absent. The crop rectangle is read from the group that matches the struct's
 * existing process mode, and it then feeds the aspect-ratio setting. Because of this, eProcessMode
 * and usDCCroppingRaw must already be set before the call.
 */
using System;

using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ParameterManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.VersionCheckManager;
using LanveNor.Common;


namespace LanveNor.Main.MainProcess
{
	public partial class SetAdjustmentParametersFileIO
	{
		/// <summary>
		/// Fills stAdjustment from IfParam.cFileInfo using the group selections in
		/// IfParam.eColorSec and IfParam.eMonoSec. Every FileIOToStructFloatData call gets the
		/// field's current value as its third argument, and the result is assigned back to that
		/// same field. Fields that this method never assigns keep the values they came in with.
		/// </summary>
		public static void AdjustmentParametersFileIOToStructFloatDataV4FromSppa
			(AdjustmentParametersIF IfParam,
			ref StructAdjustmentParametersFloat stAdjustment)
		{
			// Both groups start at group 1, so any selection value outside the three handled cases
			// still reads group 1 tags.
			EmTagKind emColor = EmTagKind.TAG_KIND_BRIREREL1;
			EmTagKind emMono = EmTagKind.TAG_KIND_BRIREREL1;

			// Example: when eColorSec is E_SPPA_GROUP_2, emColor becomes TAG_KIND_BRIREREL2, so
			// the exposure read below uses TAG_BRIREREL_EXPOSURE_ADJUST | TAG_KIND_BRIREREL2.
			switch (IfParam.eColorSec)
			{
				case E_SPPA_SELECT_GROUP.E_SPPA_GROUP_1:
					emColor = EmTagKind.TAG_KIND_BRIREREL1;
					break;
				case E_SPPA_SELECT_GROUP.E_SPPA_GROUP_2:
					emColor = EmTagKind.TAG_KIND_BRIREREL2;
					break;
				case E_SPPA_SELECT_GROUP.E_SPPA_GROUP_3:
					emColor = EmTagKind.TAG_KIND_BRIREREL3;
					break;
				default:
					break;
			}

            // The monochrome selection is separate from the colour one, so one call can read
            // colour settings from group 3 and monochrome settings from group 1.
            switch (IfParam.eMonoSec)
			{
				case E_SPPA_SELECT_GROUP.E_SPPA_GROUP_1:
					emMono = EmTagKind.TAG_KIND_BRIREREL1;
					break;
				case E_SPPA_SELECT_GROUP.E_SPPA_GROUP_2:
					emMono = EmTagKind.TAG_KIND_BRIREREL2;
					break;
				case E_SPPA_SELECT_GROUP.E_SPPA_GROUP_3:
					emMono = EmTagKind.TAG_KIND_BRIREREL3;
					break;
				default:
					break;
			}

            // 画質パラメーターからstruct画像調整データに反映
			stAdjustment.srExposureColor = FileIOToStructFloatData(
				IfParam.cFileInfo, EmTagID.TAG_BRIREREL_EXPOSURE_ADJUST | (EmTagID)emColor,
                stAdjustment.srExposureColor);
			stAdjustment.srContrastColor = FileIOToStructFloatData(
				IfParam.cFileInfo, EmTagID.TAG_BRIREREL_CONTRAST_ADJUST | (EmTagID)emColor,
                stAdjustment.srContrastColor);
			stAdjustment.srShadowColor = FileIOToStructFloatData(
				IfParam.cFileInfo, EmTagID.TAG_BRIREREL_SHADOW_ADJUST | (EmTagID)emColor,
                stAdjustment.srShadowColor);
			stAdjustment.srHighlightColor = FileIOToStructFloatData(
				IfParam.cFileInfo, EmTagID.TAG_BRIREREL_HIGHLIGHT_ADJUST | (EmTagID)emColor,
                stAdjustment.srHighlightColor);
			stAdjustment.srSaturationColor = FileIOToStructFloatData(
				IfParam.cFileInfo, EmTagID.TAG_BRIREREL_SATURATION_ADJUST | (EmTagID)emColor,
                stAdjustment.srSaturationColor);
			stAdjustment.srSharpnessColor = FileIOToStructFloatData(
				IfParam.cFileInfo, EmTagID.TAG_BRIREREL_SHARPNESS_ADJUST | (EmTagID)emColor,
                stAdjustment.srSharpnessColor);
            stAdjustment.srX3FillLightColor = FileIOToStructFloatData(
				IfParam.cFileInfo, EmTagID.TAG_BRIREREL_X3_FILL_LIGHT_ADJUST | (EmTagID)emColor,
                stAdjustment.srX3FillLightColor);

			// Highlight correction is combined with the colour group (emColor), not the monochrome
			// one.
			stAdjustment.srHighlightCorrection = FileIOToStructFloatData(
				IfParam.cFileInfo, EmTagID.TAG_BRIREREL_HIGHLIGHT_BLEND_LVL | (EmTagID)emColor,
				stAdjustment.srHighlightCorrection);

			// From here on the BW tag IDs are combined with emMono, so the monochrome fields come
			// from the monochrome group selection.
			stAdjustment.srExposureMonochrome = FileIOToStructFloatData(
				IfParam.cFileInfo, EmTagID.TAG_BRIREREL_BW_EXPOSURE_ADJUST | (EmTagID)emMono,
				stAdjustment.srExposureMonochrome);
			stAdjustment.srContrastMonochrome = FileIOToStructFloatData(
                IfParam.cFileInfo, EmTagID.TAG_BRIREREL_BW_CONTRAST_ADJUST | (EmTagID)emMono,
				stAdjustment.srContrastMonochrome);
			stAdjustment.srShadowMonochrome = FileIOToStructFloatData(
                IfParam.cFileInfo, EmTagID.TAG_BRIREREL_BW_SHADOW_ADJUST | (EmTagID)emMono,
				stAdjustment.srShadowMonochrome);
			stAdjustment.srHighlightMonochrome = FileIOToStructFloatData(
                IfParam.cFileInfo, EmTagID.TAG_BRIREREL_BW_HIGHLIGHT_ADJUST | (EmTagID)emMono,
				stAdjustment.srHighlightMonochrome);
			stAdjustment.srSharpnessMonochrome = FileIOToStructFloatData(
                IfParam.cFileInfo, EmTagID.TAG_BRIREREL_BW_SHARPNESS_ADJUST | (EmTagID)emMono,
				stAdjustment.srSharpnessMonochrome);
			stAdjustment.srX3FillLightMonochrome = FileIOToStructFloatData(
                IfParam.cFileInfo, EmTagID.TAG_BRIREREL_BW_X3_FILL_LIGHT_ADJUST | (EmTagID)emMono,
				stAdjustment.srX3FillLightMonochrome);

			//実値(0～100)へ変換
            stAdjustment.usColorAdjustRed = (float)(FileIOToStructFloatData(
                IfParam.cFileInfo, EmTagID.TAG_BRIREREL_COLOR_ADJUST_RED | (EmTagID)emColor,
                stAdjustment.usColorAdjustRed) / 32768.0f);
            // A zero ratio is replaced with 1.0, which is the same value a stored 32768 gives.
            // Example: stored 16384 gives 0.5 and is kept, while stored 0 gives 0 and becomes 1.0.
            if (stAdjustment.usColorAdjustRed == 0)
            {
                stAdjustment.usColorAdjustRed = 1.0f;
            }
            stAdjustment.usColorAdjustGreen = (float)(FileIOToStructFloatData(
                IfParam.cFileInfo, EmTagID.TAG_BRIREREL_COLOR_ADJUST_GREEN | (EmTagID)emColor,
                stAdjustment.usColorAdjustGreen) / 32768.0f);
            // Green uses the same scaling and zero replacement as red.
            if (stAdjustment.usColorAdjustGreen == 0)
            {
                stAdjustment.usColorAdjustGreen = 1.0f;
            }
            stAdjustment.usColorAdjustBlue = (float)(FileIOToStructFloatData(
                IfParam.cFileInfo, EmTagID.TAG_BRIREREL_COLOR_ADJUST_BLUE | (EmTagID)emColor,
                stAdjustment.usColorAdjustBlue) / 32768.0f);
            // Blue uses the same scaling and zero replacement as red and green.
            if (stAdjustment.usColorAdjustBlue == 0)
            {
                stAdjustment.usColorAdjustBlue = 1.0f;
            }

			// The white balance preset, colour temperature and colour mode are read with the same
			// float helper as the numeric sliders, all from the colour group.
			stAdjustment.eWhiteBalancePreset = FileIOToStructFloatData(
				IfParam.cFileInfo, EmTagID.TAG_BRIREREL_WHITEBALANCE | (EmTagID)emColor,
				stAdjustment.eWhiteBalancePreset);

			stAdjustment.srWhiteBalanceTemperature = FileIOToStructFloatData(
				IfParam.cFileInfo, EmTagID.TAG_BRIREREL_COLOR_TEMPARTURE | (EmTagID)emColor,
				stAdjustment.srWhiteBalanceTemperature);

			stAdjustment.eColorMode = FileIOToStructFloatData(
				IfParam.cFileInfo, EmTagID.TAG_BRIREREL_COLOR_MODE | (EmTagID)emColor,
				stAdjustment.eColorMode);


            // DP2Qはエラーにしない
            IfdEntry ifdEntry = IfParam.cFileInfo.fineIfdEntry(EmTagID.TAG_BRIREREL_CHROMA_NOISE_REDUC_LVL | (EmTagID)emColor);
            // The lookup only tests whether the tag exists. When it does, the value is read again
            // by tag ID through FileIOToStructFloatData. When it does not, the field is set to 0.5
            // and the stored value is ignored.
            if (ifdEntry != null)
            {
                stAdjustment.srChromaNoiseColor = FileIOToStructFloatData(
                    IfParam.cFileInfo, EmTagID.TAG_BRIREREL_CHROMA_NOISE_REDUC_LVL | (EmTagID)emColor,
                    stAdjustment.srChromaNoiseColor);
            }
            else
            {
                stAdjustment.srChromaNoiseColor = 0.5f;
            }

            // ifdEntry is reused for every presence check. Each check reassigns it before testing,
            // so no result carries over from the previous tag.
            ifdEntry = IfParam.cFileInfo.fineIfdEntry(EmTagID.TAG_BRIREREL_LUMA_NOISE_REDUCTION_LVL | (EmTagID)emColor);
            if (ifdEntry != null)
            {
                stAdjustment.srLumaNoiseColor = FileIOToStructFloatData(
                    IfParam.cFileInfo, EmTagID.TAG_BRIREREL_LUMA_NOISE_REDUCTION_LVL | (EmTagID)emColor,
                    stAdjustment.srLumaNoiseColor);
            }
            else
            {
                stAdjustment.srLumaNoiseColor = 0.5f;
            }

            // Banding noise follows the same rule: it is read if present, otherwise set to 0.5.
            ifdEntry = IfParam.cFileInfo.fineIfdEntry(EmTagID.TAG_BRIREREL_BANDING_NOISE_REDUC_LVL | (EmTagID)emColor);
            if (ifdEntry != null)
            {
                stAdjustment.srBandingNoiseColor = FileIOToStructFloatData(
                    IfParam.cFileInfo, EmTagID.TAG_BRIREREL_BANDING_NOISE_REDUC_LVL | (EmTagID)emColor,
                    stAdjustment.srBandingNoiseColor);
            }
            else
            {
                stAdjustment.srBandingNoiseColor = 0.5f;
            }

            // Residual colour noise has its own colour-specific tag ID. It falls back to 0.5 like
            // the other noise levels.
            ifdEntry = IfParam.cFileInfo.fineIfdEntry(EmTagID.TAG_BRIREREL_RESIDUAL_NOISE_REDUC_LVL_COLOR | (EmTagID)emColor);
            if (ifdEntry != null)
            {
                stAdjustment.srResidualColor = FileIOToStructFloatData(
                    IfParam.cFileInfo, EmTagID.TAG_BRIREREL_RESIDUAL_NOISE_REDUC_LVL_COLOR | (EmTagID)emColor,
                    stAdjustment.srResidualColor);
            }
            else
            {
                stAdjustment.srResidualColor= 0.5f;
            }

            // The three monochrome noise levels are checked against the emMono group. A tag that
            // is present in the colour group but missing in the monochrome group still gives 0.5
            // here.
            ifdEntry = IfParam.cFileInfo.fineIfdEntry(EmTagID.TAG_BRIREREL_BW_LUMA_NOISE_REDUC_LVL | (EmTagID)emMono);
            if (ifdEntry != null)
            {
                stAdjustment.srLumaNoiseMonochrome = FileIOToStructFloatData(
                    IfParam.cFileInfo, EmTagID.TAG_BRIREREL_BW_LUMA_NOISE_REDUC_LVL | (EmTagID)emMono,
                    stAdjustment.srLumaNoiseMonochrome);
            }
            else
            {
                stAdjustment.srLumaNoiseMonochrome = 0.5f;
            }

            ifdEntry = IfParam.cFileInfo.fineIfdEntry(EmTagID.TAG_BRIREREL_BW_BANDING_NOISE_REDUC_LVL | (EmTagID)emMono);
            if (ifdEntry != null)
            {
                stAdjustment.srBandingNoiseMonochrome = FileIOToStructFloatData(
                    IfParam.cFileInfo, EmTagID.TAG_BRIREREL_BW_BANDING_NOISE_REDUC_LVL | (EmTagID)emMono,
                    stAdjustment.srBandingNoiseMonochrome);
            }
            else
            {
                stAdjustment.srBandingNoiseMonochrome = 0.5f;
            }

            ifdEntry = IfParam.cFileInfo.fineIfdEntry(EmTagID.TAG_BRIREREL_RESIDUAL_NOISE_REDUC_LVL_MONO | (EmTagID)emMono);
            if (ifdEntry != null)
            {
                stAdjustment.srResidualMonochrome = FileIOToStructFloatData(
                    IfParam.cFileInfo, EmTagID.TAG_BRIREREL_RESIDUAL_NOISE_REDUC_LVL_MONO | (EmTagID)emMono,
                    stAdjustment.srResidualMonochrome);
            }
            else
            {
                stAdjustment.srResidualMonochrome = 0.5f;
            }

			// Ver2.9 色収差補正のスイッチ
			stAdjustment.eColorAberrationSwitch = FileIOToStructFloatData(
				IfParam.cFileInfo, EmTagID.TAG_BRIREREL_COLOR_ABER_CORREC_ONOFF_SW | (EmTagID)emColor,
				stAdjustment.eColorAberrationSwitch);
			// The lens profile, red and blue chromatic-aberration values are read from the colour
			// group whatever the switch value read just above.
			stAdjustment.srColorAberrationProfile = FileIOToStructFloatData(
				IfParam.cFileInfo, EmTagID.TAG_BRIREREL_COLOR_ABER_CORREC_LENS_SW | (EmTagID)emColor,
				stAdjustment.srColorAberrationProfile);
			stAdjustment.srColorAberrationRed = FileIOToStructFloatData(
				IfParam.cFileInfo, EmTagID.TAG_BRIREREL_COLOR_ABER_CORREC_RED | (EmTagID)emColor,
				stAdjustment.srColorAberrationRed);
			stAdjustment.srColorAberrationBlue = FileIOToStructFloatData(
				IfParam.cFileInfo, EmTagID.TAG_BRIREREL_COLOR_ABER_CORREC_BLUE | (EmTagID)emColor,
				stAdjustment.srColorAberrationBlue);

			
			// 色収差補正(Defring)のスイッチ
			stAdjustment.eDefringeSwitch = FileIOToStructFloatData(
				IfParam.cFileInfo, EmTagID.TAG_BRIREREL_DEFRINGE_CORREC_SW | (EmTagID)emColor,
				stAdjustment.eDefringeSwitch);
			// The defringe settings come in matching green and magenta sets of hue, range and
			// fuzziness, all from the colour group.
			stAdjustment.ssDefringeGreenHue = FileIOToStructFloatData(
				IfParam.cFileInfo, EmTagID.TAG_BRIREREL_DEFRINGE_GREEN_HUE | (EmTagID)emColor,
				stAdjustment.ssDefringeGreenHue);
			stAdjustment.srDefringeGreenRange = FileIOToStructFloatData(
				IfParam.cFileInfo, EmTagID.TAG_BRIREREL_DEFRINGE_GREEN_HUE_RANGE | (EmTagID)emColor,
				stAdjustment.srDefringeGreenRange);
			stAdjustment.srDefringeGreenFuzziness = FileIOToStructFloatData(
				IfParam.cFileInfo, EmTagID.TAG_BRIREREL_DEFRINGE_GREEN_FUZZINESS | (EmTagID)emColor,
				stAdjustment.srDefringeGreenFuzziness);
			stAdjustment.ssDefringeMagentaHue = FileIOToStructFloatData(
				IfParam.cFileInfo, EmTagID.TAG_BRIREREL_DEFRINGE_MAGENT_HUE | (EmTagID)emColor,
				stAdjustment.ssDefringeMagentaHue);
			stAdjustment.srDefringeMagentaRange = FileIOToStructFloatData(
				IfParam.cFileInfo, EmTagID.TAG_BRIREREL_DEFRINGE_MAGENT_HUE_RANGE | (EmTagID)emColor,
				stAdjustment.srDefringeMagentaRange);
			stAdjustment.srDefringeMagentaFuzziness = FileIOToStructFloatData(
				IfParam.cFileInfo, EmTagID.TAG_BRIREREL_DEFRINGE_MAGENT_FUZZINESS | (EmTagID)emColor,
				stAdjustment.srDefringeMagentaFuzziness);
			// カラーミキシング
			stAdjustment.usColorMixingRed = (float)(FileIOToStructFloatData(
				IfParam.cFileInfo, EmTagID.TAG_BRIREREL_BW_COLOR_MIXING_RED | (EmTagID)emMono,
				stAdjustment.usColorMixingRed) / 32768.0f);
			// The green and blue mixing channels use the same 1/32768 scaling as red. Unlike the
			// colour adjust and toning channels, none of the three mixing channels has zero
			// replaced.
			stAdjustment.usColorMixingGreen = (float)(FileIOToStructFloatData(
				IfParam.cFileInfo, EmTagID.TAG_BRIREREL_BW_COLOR_MIXING_GREEN | (EmTagID)emMono,
				stAdjustment.usColorMixingGreen) / 32768.0f);
			stAdjustment.usColorMixingBlue = (float)(FileIOToStructFloatData(
				IfParam.cFileInfo, EmTagID.TAG_BRIREREL_BW_COLOR_MIXING_BLUE | (EmTagID)emMono,
				stAdjustment.usColorMixingBlue) / 32768.0f);
			// フィルムグレイン
			stAdjustment.usFilmGrainSwitch = FileIOToStructFloatData(
				IfParam.cFileInfo, EmTagID.TAG_BRIREREL_BW_FILM_GRAIN_ONOFF_SW | (EmTagID)emMono,
				stAdjustment.usFilmGrainSwitch);
			// Film grain and vignetting settings are read only from the monochrome group.
			stAdjustment.srFilmGrainSize = FileIOToStructFloatData(
				IfParam.cFileInfo, EmTagID.TAG_BRIREREL_BW_FILM_GRAIN_SIZE | (EmTagID)emMono,
				stAdjustment.srFilmGrainSize);
			stAdjustment.srFilmGrainRoughness = FileIOToStructFloatData(
				IfParam.cFileInfo, EmTagID.TAG_BRIREREL_BW_FILM_GRAIN_ROUGHNESS | (EmTagID)emMono,
				stAdjustment.srFilmGrainRoughness);
			//ビネット
			stAdjustment.usVignettingEffectSwitch = FileIOToStructFloatData(
				IfParam.cFileInfo, EmTagID.TAG_BRIREREL_BW_VIGNETTING_SW | (EmTagID)emMono,
				stAdjustment.usVignettingEffectSwitch);
			stAdjustment.srVignettingEffectMidpoint = FileIOToStructFloatData(
				IfParam.cFileInfo, EmTagID.TAG_BRIREREL_BW_VIGNETTING_POSITION | (EmTagID)emMono,
				stAdjustment.srVignettingEffectMidpoint);
			// The vignetting amount uses the BW_VIGNETTING_ADJUST tag, and the midpoint just above
			// uses BW_VIGNETTING_POSITION.
			stAdjustment.srVignettingEffectAmount = FileIOToStructFloatData(
				IfParam.cFileInfo, EmTagID.TAG_BRIREREL_BW_VIGNETTING_ADJUST | (EmTagID)emMono,
				stAdjustment.srVignettingEffectAmount);

			// モノクロトーン
			stAdjustment.usMonochromeToneRed = (float)(FileIOToStructFloatData(
				IfParam.cFileInfo, EmTagID.TAG_BRIREREL_BW_TONING_COLORS_RED | (EmTagID)emMono,
				stAdjustment.usMonochromeToneRed) / 32768.0f);

            // ゼロを割る計算が発生しないようにする
            if (stAdjustment.usMonochromeToneRed == 0)
            {
                stAdjustment.usMonochromeToneRed = 1.0f;
            }

            // Green toning uses the same scaling and zero replacement as red.
            stAdjustment.usMonochromeToneGreen = (float)(FileIOToStructFloatData(
                IfParam.cFileInfo, EmTagID.TAG_BRIREREL_BW_TONING_COLORS_GREEN | (EmTagID)emMono,
                stAdjustment.usMonochromeToneGreen) / 32768.0f);

            // ゼロを割る計算が発生しないようにする
            if (stAdjustment.usMonochromeToneGreen == 0)
            {
                stAdjustment.usMonochromeToneGreen = 1.0f;
            }

            // Blue toning uses the same scaling and zero replacement as red and green.
            stAdjustment.usMonochromeToneBlue = (float)(FileIOToStructFloatData(
                IfParam.cFileInfo, EmTagID.TAG_BRIREREL_BW_TONING_COLORS_BLUE | (EmTagID)emMono,
                stAdjustment.usMonochromeToneBlue) / 32768.0f);

            // ゼロを割る計算が発生しないようにする
            if (stAdjustment.usMonochromeToneBlue == 0)
            {
                stAdjustment.usMonochromeToneBlue = 1.0f;
            }

			//トリミング枠
			// VER2.8 モノトロ時もモード毎の設定を読むように
			UInt32 uiTagID;
			// サービスマンモードのトリミング枠判定方法を変更
			if (stAdjustment.eProcessMode == (float)EProcessMode.E_PROCESS_MODE_MONO)
			{
				// eProcessMode is not read in this method; it is the value already in
				// stAdjustment, compared as a float. When it equals the mono mode, the crop comes
				// from the monochrome group; any other mode uses the colour group.
				uiTagID = (uint)emMono;
			}
			else
			{
				uiTagID = (uint)emColor;
			}
			// The crop rectangle is read whole and its four edges are copied into the trimming
			// fields, without the float default pattern used elsewhere.
			stRECT stRect = FileIOToStructRectData(IfParam.cFileInfo, EmTagID.TAG_BRIREREL_CROP_AREA | (EmTagID)uiTagID);
            stAdjustment.usTrimmingLeft = stRect.left;
            stAdjustment.usTrimmingTop = stRect.top;
			stAdjustment.usTrimmingRight = stRect.right;
			stAdjustment.usTrimmingBottom = stRect.bottom;
			
			//VER2.4
			stAdjustment.eAspectRatioEnum = (int)LanveNorUtility.getAspectRateFromCropPos(
				(UInt16)Math.Abs(stRect.right - stRect.left), 
				(UInt16)Math.Abs(stRect.top - stRect.bottom), 
				(UInt32)(UInt16)stAdjustment.usDCCroppingRaw,
				IfParam.cFileInfo.DataFormat);
			// The aspect-ratio setting left in the struct comes from the four trimming edges just
			// copied, cast to UInt16, together with the file's data format.
			stAdjustment.eAspectRatioEnum = (int)LanveNorUtility.GetAspectRatioSetting(
				(UInt16)stAdjustment.usTrimmingLeft, 
				(UInt16)stAdjustment.usTrimmingTop, 
				(UInt16)stAdjustment.usTrimmingRight,
				(UInt16)stAdjustment.usTrimmingBottom,
				IfParam.cFileInfo.DataFormat);

			// Skinカラーホワイトバランス補正スイッチ取得
			stAdjustment.bColorHPCorrectionSwitch = FileIOToStructFloatData(
				IfParam.cFileInfo, EmTagID.TAG_BRIREREL_HPC_SW | (EmTagID)emColor,
				stAdjustment.bColorHPCorrectionSwitch);

			// Skinモノクロレベル補正スイッチ取得
			stAdjustment.bMonochromeHPCorrectionSwitch = FileIOToStructFloatData(
				IfParam.cFileInfo, EmTagID.TAG_BRIREREL_BW_HPC_SW | (EmTagID)emMono,
				stAdjustment.bMonochromeHPCorrectionSwitch);

			// Skin GC除去レベル取得
            ifdEntry = IfParam.cFileInfo.fineIfdEntry(EmTagID.TAG_BRIREREL_GHOST_CRRECTION_COLOR | (EmTagID)emColor);
			// The ghost-correction level for the colour group falls back to 1.0 when the tag is
			// absent, unlike the 0.5 fallback used for the noise levels.
			if (ifdEntry != null)
			{
                stAdjustment.usGCRemovalColor = FileIOToStructFloatData(
					IfParam.cFileInfo, EmTagID.TAG_BRIREREL_GHOST_CRRECTION_COLOR | (EmTagID)emColor,
					stAdjustment.usGCRemovalColor);
			}
			else
			{
				stAdjustment.usGCRemovalColor = 1.0f;
			}

		}
	}
}
