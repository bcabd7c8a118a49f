/*
 * Sets up the photo info display for a colour still image by picking fixed tag tables and
 * development-setting labels and building matching lists of formatter delegates bound to this
 * instance's m_dispConv. The shooting-info tag tables line up by index with m_cbPhotoInfoArray,
 * and X3fSettingColumn1 lines up with m_cbX3FInfoArray. The constructor hands every table and list
 * to the _base fields. It may then swap the resolution formatter for a DNG with drive mode 7, and
 * it stores the SPPA group number of the image's last colour section. setAdjustParam fills two
 * adjustment structs in colour mode: one from the SPPA and one from the header.
 */
using System;

using LanveNor.Common;
using LanveNor.Main.MainProcess;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;

namespace LanveNor.Ui.Common {
	/// <summary>
	/// X3FイメージのPhotoInfo管理クラス
	/// </summary>
	/// <remarks>
	/// PhotoInfoImageBaseから派生となっているが、
	/// StillDngColor, StillDngMono, StillX3fColor, StillX3fMonoで
	/// 同一のため、このクラスのみ実装
	/// </remarks>
	internal class PhotoInfoStillDngColor : PhotoInfoImageBase {
		#region declaration

		/// <summary>
		/// PhotoInfo2行目
		/// </summary>
		/// <remarks>
		/// コレは上記のPhotoInfoの2行目を定義している
		/// </remarks>
		protected object[] m_ePhotoInfoColumn2;

		/// <summary>
		/// PhotoInfo3行目
		/// </summary>
		/// <remarks>
		/// コレは上記のPhotoInfoの3行目を定義している
		/// </remarks>
		protected object[] m_ePhotoInfoColumn3;

		/// <summary>
		/// PhotoInfo4行目
		/// </summary>
		/// <remarks>
		/// コレは上記のPhotoInfoの4行目を定義している
		/// </remarks>
		protected object[] m_ePhotoInfoColumn4;

		/// <summary>
		/// X3F設定情報
		/// </summary>
		/// <remarks>
		/// X3Fのコンバータに設定してあるアプリに渡す前の生データを表示するだけの物
		/// リネーム情報や、X3Fから先読みした情報を編集しても、表示方法としては別で
		/// 気にしなくって良い
		/// </remarks>
		protected object[] m_eX3fSettingColumn1, m_eX3fSettingColumn2, m_eX3fSettingColumn3, m_eX3fSettingColumn4, m_eX3fSettingColumn5,
			m_eX3fSettingColumn6, m_eX3fSettingColumn7;

		/// <summary>
		/// X3FのPhotoInfoの表示文字列を作るモノ
		/// </summary>
		/// <remarks>
		/// X3Fのコンバータに設定してあるアプリに渡す前の生データを表示するだけの物
		/// リネーム情報や、X3Fから先読みした情報を編集しても、表示方法としては別で
		/// 気にしなくって良い
		/// </remarks>
		protected PhotoInfoDisplayFormat.cbDisplayFormatX3F[] m_cbX3FInfoArray;

		/// <summary>
		/// X3F以外のPhotoInfoの表示文字列を作るモノ
		/// </summary>
		/// <remarks>
		/// X3Fのコンバータに設定してあるアプリに渡す前の生データを表示するだけの物
		/// リネーム情報や、X3Fから先読みした情報を編集しても、表示方法としては別で
		/// 気にしなくって良い
		/// </remarks>
		protected PhotoInfoDisplayFormat.cbDisplayFormat[] m_cbPhotoInfoArray;


		/// <summary>撮影情報 中カラム (カラーの静止画 DNG)</summary>
		private static readonly object[] PhotoInfoColumn2StillDngColor = new object[23]
		{
			EmTagID.TAG_DATETIMEORIGINAL, EmTagID.TAG_CAMERAEXPOSUREMODE, EmTagID.TAG_EXPOSUREBIASVALUE, EmTagID.TAG_PHOTOGRAPICSENSITIVITY,
			EmTagID.TAG_WHITEBALANCEMODE, EmTagID.TAG_COLORMODE, EmTagID.TAG_FLASH, EmTagID.TAG_EXPOSURETIME, EmTagID.TAG_FNUMBER,
			EmTagID.TAG_AEMODE, EmTagID.TAG_AUTOFOCUSMODE, EmTagID.TAG_FOCALLENGTH, EmTagID.TAG_LENSID, (EmTagID)0x8012E,
			EmTagID.TAG_PICTUREQUALITYMODE, EmTagID.TAG_DRIVEMODE, EmTagID.TAG_BRACKETAMOUNT, EmTagID.TAG_BRACKETRANGE,
			EmTagID.TAG_ARTIST, EmTagID.TAG_COPYRIGHT, EmTagID.TAG_MODEL, EmTagID.TAG_DIGITALFIRMWAREVERSION, EmTagID.TAG_IMAGEUNIQUEID
		};

		/// <summary>撮影情報 右カラム (焦点距離の35mm換算, レンズの焦点距離範囲, カメラのシリアル番号)</summary>
		private static readonly object[] PhotoInfoColumn3 = new object[23]
		{
			ITEM_NOADD_ID, ITEM_NOADD_ID, ITEM_NOADD_ID, ITEM_NOADD_ID, ITEM_NOADD_ID, ITEM_NOADD_ID, ITEM_NOADD_ID, ITEM_NOADD_ID,
			ITEM_NOADD_ID, ITEM_NOADD_ID, ITEM_NOADD_ID, EmTagID.TAG_FOCALLENGTHIN35MMFILM, EmTagID.TAG_LENSFRANGE, ITEM_NOADD_ID,
			ITEM_NOADD_ID, ITEM_NOADD_ID, ITEM_NOADD_ID, ITEM_NOADD_ID, ITEM_NOADD_ID, ITEM_NOADD_ID, EmTagID.TAG_CAMERASERIALNUMBER,
			ITEM_NOADD_ID, ITEM_NOADD_ID
		};

		/// <summary>撮影情報 4列目 (使用しない)</summary>
		private static readonly object[] PhotoInfoColumn4StillDngColor = new object[23]
		{
			ITEM_NOADD_ID, ITEM_NOADD_ID, ITEM_NOADD_ID, ITEM_NOADD_ID, ITEM_NOADD_ID, ITEM_NOADD_ID, ITEM_NOADD_ID, ITEM_NOADD_ID,
			ITEM_NOADD_ID, ITEM_NOADD_ID, ITEM_NOADD_ID, ITEM_NOADD_ID, ITEM_NOADD_ID, ITEM_NOADD_ID, ITEM_NOADD_ID, ITEM_NOADD_ID,
			ITEM_NOADD_ID, ITEM_NOADD_ID, ITEM_NOADD_ID, ITEM_NOADD_ID, ITEM_NOADD_ID, ITEM_NOADD_ID, ITEM_NOADD_ID
		};

		/// <summary>現像設定の項目名: m_cbX3FInfoArray と同じ順 (ITEM_BLANK_ID は前の行の続き)</summary>
		private static readonly object[] X3fSettingColumn1 = new object[]
		{
			(StringTextEnums)3109, (StringTextEnums)3061, (StringTextEnums)3068, (StringTextEnums)3062, (StringTextEnums)3069,
			StringTextEnums.BRIREREL_SETTINGS_SATURATION, (StringTextEnums)3070, (StringTextEnums)3064, (StringTextEnums)3102,
			(StringTextEnums)3114, ITEM_BLANK_ID, ITEM_BLANK_ID, ITEM_BLANK_ID, ITEM_BLANK_ID, ITEM_BLANK_ID,
			StringTextEnums.BRIREREL_SETTINGS_HIGHLIGHT_BLEND_LEVEL, StringTextEnums.BRIREREL_SETTINGS_COLOR_ADJUST_X3FSHOOTING,
			StringTextEnums.BRIREREL_SETTINGS_NR_CHROMA, (StringTextEnums)3105, unchecked((StringTextEnums)(-1)),
			(StringTextEnums)3121, ITEM_BLANK_ID, StringTextEnums.BRIREREL_SETTINGS_CA_CORRECTION, ITEM_BLANK_ID, ITEM_BLANK_ID,
			ITEM_BLANK_ID, ITEM_BLANK_ID, ITEM_BLANK_ID, (StringTextEnums)3124, (StringTextEnums)3125, ITEM_BLANK_ID, ITEM_BLANK_ID,
			(StringTextEnums)3129, ITEM_BLANK_ID, ITEM_BLANK_ID, StringTextEnums.BRIREREL_SETTINGS_DEFRINGE, ITEM_BLANK_ID, ITEM_BLANK_ID,
			StringTextEnums.BRIREREL_SETTINGS_DEFRINGE_MAGENTA, ITEM_BLANK_ID, ITEM_BLANK_ID, StringTextEnums.BRIREREL_SETTINGS_GC_REMOVAL,
			(StringTextEnums)3136, (StringTextEnums)3106
		};

		/// <summary>現像設定の 2～7 列目 (カラーの静止画 DNG は 1 列目だけ)</summary>
		private static readonly object[] X3fSettingColumn2 = new object[0], X3fSettingColumn3 = new object[0],
			X3fSettingColumn4 = new object[0], X3fSettingColumn5 = new object[0], X3fSettingColumn6 = new object[0],
			X3fSettingColumn7 = new object[0];
		#endregion

		#region constructor

		/// <summary>
		/// PhotoInfoStillDngColorのコンストラクタ
		/// </summary>
		/// <param name="clsImageFileInfo">表示画像の情報クラス</param>
		/// <param name="eInfoKind">PhotoInfoの表示形態</param>
		public PhotoInfoStillDngColor(ImageFileInfo clsImageFileInfo, PhotoInfoDisplayFormat.enumInfoKind eInfoKind = PhotoInfoDisplayFormat.enumInfoKind.Kind_PotoDialog) : base(clsImageFileInfo, eInfoKind) {
			// PhotoInfoの各行で書き込みに使用する列定義を作成
			m_ePhotoInfoColumn2 = PhotoInfoColumn2StillDngColor;
			// PhotoInfoColumn3 fills only three rows, matched by index to the middle column: row
			// 12, TAG_FOCALLENGTH, gets TAG_FOCALLENGTHIN35MMFILM; row 13, TAG_LENSID, gets
			// TAG_LENSFRANGE; and row 21, TAG_MODEL, gets TAG_CAMERASERIALNUMBER. Every other row
			// holds ITEM_NOADD_ID.
			m_ePhotoInfoColumn3 = PhotoInfoColumn3;
			// Like the two lines above, this stores the static array itself, not a copy, so every
			// instance shares it and an element written through one instance would show in all of
			// them.
			m_ePhotoInfoColumn4 = PhotoInfoColumn4StillDngColor;

			// X3fSettingColumn1 has 44 entries, one per delegate in m_cbX3FInfoArray below. For
			// example, entry 6, BRIREREL_SETTINGS_SATURATION, sits beside
			// createDisplayValue_SaturationColor. The five ITEM_BLANK_ID after entry 10 sit beside
			// the range, shadow, dark, light and highlight tone-curve delegates.
			m_eX3fSettingColumn1 = X3fSettingColumn1;
			// Columns 2 to 7 get zero-length arrays rather than null, so they carry no labels for
			// this image kind.
			m_eX3fSettingColumn2 = X3fSettingColumn2;
			m_eX3fSettingColumn3 = X3fSettingColumn3;
			m_eX3fSettingColumn4 = X3fSettingColumn4;
			m_eX3fSettingColumn5 = X3fSettingColumn5;
			m_eX3fSettingColumn6 = X3fSettingColumn6;
			m_eX3fSettingColumn7 = X3fSettingColumn7;

			// X3Fの書き込み処理を書いた関数の配列
			m_cbX3FInfoArray = new PhotoInfoDisplayFormat.cbDisplayFormatX3F[]
			{
				m_dispConv.createDisplayValue_ResidualNoiseColor,
				m_dispConv.createDisplayValue_ExposureColor,
				m_dispConv.createDisplayValue_ContrastColor,
				m_dispConv.createDisplayValue_ShadowColor,
				m_dispConv.createDisplayValue_HighlightColor,
				m_dispConv.createDisplayValue_SaturationColor,
				m_dispConv.createDisplayValue_SharpnessColor,
				m_dispConv.createDisplayValue_X3FillLightColor,
				m_dispConv.createDisplayValue_HighlightPxcel,
				m_dispConv.createDisplayValue_ToneCurvePresetName,
				m_dispConv.createDisplayValue_ToneCurveRange,
				m_dispConv.createDisplayValue_ToneCurveShadow,
				m_dispConv.createDisplayValue_ToneCurveDark,
				m_dispConv.createDisplayValue_ToneCurveLight,
				m_dispConv.createDisplayValue_ToneCurveHighLight,
				m_dispConv.createDisplayValue_HighlightBlendLevelColor,
				m_dispConv.createDisplayValue_ColorAdjustColor,
				m_dispConv.createDisplayValue_NoiseReductionChromaColor,
				m_dispConv.createDisplayValue_NoiseReductionLumaColor,
				m_dispConv.createDisplayValue_NoiseReductionBandingColor,
				m_dispConv.createDisplayValue_DistortionLensProfile,
				m_dispConv.createDisplayValue_DistortionValue,
				m_dispConv.createDisplayValue_ColorAbberationCorrectionLensProfileValid,
				m_dispConv.createDisplayValue_ColorAbberationCorrectionLensProfileValue,
				m_dispConv.createDisplayValue_ColorAbberationCorrectionBalance,
				m_dispConv.createDisplayValue_ColorAbberationCorrectionLenzProfileManual,
				m_dispConv.createDisplayValue_ColorAbberationCorrectionRedChannel,
				m_dispConv.createDisplayValue_ColorAbberationCorrectionBlueChannel,
				m_dispConv.createDisplayValue_Diffraction,
				m_dispConv.createDisplayValue_VignettingLens,
				m_dispConv.createDisplayValue_VignettingRadius,
				m_dispConv.createDisplayValue_VignettingAmount,
				m_dispConv.createDisplayValue_ColorShadingValid,
				m_dispConv.createDisplayValue_ColorShadingRed,
				m_dispConv.createDisplayValue_ColorShadingBlue,
				m_dispConv.createDisplayValue_DefringeGreenHueX3F,
				m_dispConv.createDisplayValue_DefringeGreenRangeX3F,
				m_dispConv.createDisplayValue_DefringeGreenAmountX3F,
				m_dispConv.createDisplayValue_DefringeMagentaHueX3F,
				m_dispConv.createDisplayValue_DefringeMagentaRangeX3F,
				m_dispConv.createDisplayValue_DefringeMagentaAmountX3F,
				m_dispConv.createDisplayValue_GCRemovalColor,
				m_dispConv.createDisplayValue_HDR_GainMap,
				m_dispConv.createDisplayValue_AspectRatioFromEnum,
			};

			// X3F以外の書き込み処理を書いた関数の配列
			m_cbPhotoInfoArray = new PhotoInfoDisplayFormat.cbDisplayFormat[]{
				m_dispConv.createDisplayValue_DateTime,
				m_dispConv.createDisplayValue_ExposureMode,
				m_dispConv.createDisplayValue_ExposureComp,
				m_dispConv.createDisplayValue_Iso,
				m_dispConv.createDisplayValue_WhiteBalance,
				m_dispConv.createDisplayValue_ColorModeShooting,
				m_dispConv.createDisplayValue_Flash,
				m_dispConv.createDisplayValue_ShutterSpeed,
				m_dispConv.createDisplayValue_FNumber,
				m_dispConv.createDisplayValue_AEmode,
				m_dispConv.createDisplayValue_FocusMode,
				m_dispConv.createDisplayValue_FLength,
				m_dispConv.createDisplayValue_LensModel,
				m_dispConv.createDisplayValue_Magnification,
				m_dispConv.createDisplayValue_Resolution,
				m_dispConv.createDisplayValue_Drive,
				m_dispConv.createDisplayValue_BracketAmount,
				m_dispConv.createDisplayValue_BracketRange,
				m_dispConv.createDisplayValue_Artist,
				m_dispConv.createDisplayValue_Copyright,
				m_dispConv.createDisplayValue_CamModel,
				m_dispConv.createDisplayValue_FirmwareVersion,
				m_dispConv.createDisplayValue_ImageUniqueId,
			};

			// The _base fields are declared outside this file and receive the same references.
			// This must happen after every array above is built, because until then the local
			// fields are still null.
			m_ePhotoInfoColumn2_base = m_ePhotoInfoColumn2;
			m_ePhotoInfoColumn3_base = m_ePhotoInfoColumn3;
			m_ePhotoInfoColumn4_base = m_ePhotoInfoColumn4;

			m_eX3fSettingColumn1_base = m_eX3fSettingColumn1;
			m_eX3fSettingColumn2_base = m_eX3fSettingColumn2;
			m_eX3fSettingColumn3_base = m_eX3fSettingColumn3;
			m_eX3fSettingColumn4_base = m_eX3fSettingColumn4;
			m_eX3fSettingColumn5_base = m_eX3fSettingColumn5;
			m_eX3fSettingColumn6_base = m_eX3fSettingColumn6;
			m_eX3fSettingColumn7_base = m_eX3fSettingColumn7;

			// The formatter lists are handed over last. The drive-mode check below edits
			// m_cbPhotoInfoArray_base, so it relies on this assignment having already run.
			m_cbX3FInfoArray_base = m_cbX3FInfoArray;
			m_cbPhotoInfoArray_base = m_cbPhotoInfoArray;

			// v7のビニングカラーでレゾリューションの表示を入れ替え

			// StDNGかStX3FカラーかStX3Fフルビットカラーの場合はビニングかを見る
			ushort[] driveMode = { 0, 0, 0, 0 };
			// driveMode starts as four zeros, and only its first element is tested below.
			clsImageFileInfo.getTagValue(EmTagID.TAG_DRIVEMODE, ref driveMode);
			// The resolution formatter is swapped only when both hold: the first drive mode value
			// is 7 and the file type is DNG. Every other image keeps the
			// standard resolution entry.
			if (driveMode[0] == 7 &&
				 clsImageFileInfo.FileType == EmFileType.DNG) {
				// Vの場合の解像度表示に入れ替える。V用はV6のと同じなので、V6のを置き換え
				int index = Array.IndexOf(m_cbPhotoInfoArray_base, new PhotoInfoDisplayFormat.cbDisplayFormat(m_dispConv.createDisplayValue_Resolution));
				// Array.IndexOf compares with Equals, and two delegates are equal when they name
				// the same method on the same target. So the freshly created delegate above still
				// matches the entry built from m_dispConv. In the list built here, that entry is
				// the 15th, the row paired with TAG_PICTUREQUALITYMODE. With no match, IndexOf
				// returns -1 and the guard skips the write instead of indexing out of range.
				if (0 <= index) { m_cbPhotoInfoArray_base[index] = m_dispConv.createDisplayValue_ResolutionV7; } // v7用かV用
			}

			// SPPAグループ
			E_SPPA_SELECT_GROUP eSppaSection = MainProcess.getInstance().getSppaLastSection(clsImageFileInfo, EProcessMode.E_PROCESS_MODE_COLOR);
			// The group number comes from the last SPPA section used for this image in colour mode.
			// It is cast to uint from whatever the map holds.
			m_uiSppaApdNumber = (uint)MainProcess.getInstance().SPPA_GROUP_TAG_KIND_MAP[eSppaSection];
		}

		#endregion

		#region funtion

		/// <summary>
		/// SPPAとイメージのデフォルトの調整パラメータから
		/// GrayImageWindowに渡す値を取得する
		/// </summary>
		/// <param name="stAdjust">[IN/OUT]GrayImageWindowに渡す調整情報</param>
		/// <param name="shootingAdjust">[OUT]GrayImageWindowに渡すイメージにデフォルトで設定された調整パラメータ</param>
		protected override void setAdjustParam(ref StructAdjustmentParametersFloat stAdjust, ref StructAdjustmentParametersFloat? shootingAdjust) {
			// 補正反映用に現像設定を上書き
			AdjustmentParametersIF clsAdjustParam = new AdjustmentParametersIF(m_clsImageFileInfo);

			// SPAは設定してあるSPAから読み出すので、PAはとりあえず'A'を設定しておく
			clsAdjustParam.setBrirerelSection(E_SPPA_SELECT_GROUP.E_SPPA_GROUP_1);

			// mainの関数なんで、インスタンスを取得
			MainProcess clsMainProcess = MainProcess.getInstance();

			// The process mode is set before the SPPA read so that the parameters are fetched for
			// colour mode. It is stored as a float because every field of the struct is a float.
			stAdjust.eProcessMode = (float)EProcessMode.E_PROCESS_MODE_COLOR;
			// stAdjust is passed by ref, so the caller's struct receives what this call produces
			// for clsAdjustParam, whose section was set to group 1 above.
			clsMainProcess.getAdjustmentParametersFromSppa(clsAdjustParam, ref stAdjust);

			// A local struct is used because the inner value of a nullable cannot be passed by
			// ref. It is filled and then copied into shootingAdjust, which is therefore non-null
			// whenever this method returns normally.
			StructAdjustmentParametersFloat shootingAdjust2 = new StructAdjustmentParametersFloat();
			shootingAdjust2.eProcessMode = (float)EProcessMode.E_PROCESS_MODE_COLOR;
			// This uses the same clsAdjustParam as the SPPA call, so both structs are filled for
			// the same image file info.
			clsMainProcess.getAdjustmentParametersFromHeader(clsAdjustParam, ref shootingAdjust2);
			shootingAdjust = shootingAdjust2;

			//インスタンスを解放
			clsAdjustParam.Dispose();
			// Setting the local to null only drops this method's reference; the instance returned
			// by getInstance is not affected.
			clsMainProcess = null;
		}

		#endregion
	}
}
