/*
 * Turns photo metadata rows and image-adjustment parameter structs into the strings shown in a
 * photo information dialog or a thumbnail label. Most public createDisplayValue_ methods write
 * their result into Row.DisplayItem.oData. Some read tag values held in Row.RowItems (item 1
 * onward) through a TagValueConversion. Others take the current adjustment struct plus an optional
 * shooting-time struct, and many of those add an " (ex- …)" suffix when the two differ. Tone
 * sliders are clamped to ranges set by the Capability setter, missing values travel as float.NaN
 * and usually come out as "-", and labels come from the localized string table. m_ImageFileInfo
 * must be assigned before any method that reads tags straight from the file, and eInfoKind and
 * bNotBrirerelJpeg change later output.
 */
using LanveNor;
using LanveNor.Common;
using LanveNor.Main.MainProcess;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Ui.Utilities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace LanveNor.Ui.Common
{
	/// <summary>
	/// Keeps only configuration between calls: capability ranges, info kind, the JPEG flag and the
	/// image file. Each call reads the row and that configuration and rewrites the row's
	/// DisplayItem, so one configured instance can format every row of an image.
	/// </summary>
	public class PhotoInfoDisplayFormat
	{
        /// <summary>
        /// Matches the createDisplayValue_ methods that take only the row, such as
        /// createDisplayValue_Iso. The row is passed by ref and its DisplayItem.oData receives the
        /// text.
        /// </summary>
        public delegate void cbDisplayFormat(ref PhotoInfoData Row);
        /// <summary>
        /// Matches the createDisplayValue_ methods that also take the current adjustment struct and
        /// an optional shooting-time struct. A null shootingAdjust means there are no shooting
        /// values, which most of these methods render either as no ex- part or as "-" inside one.
        /// </summary>
        public delegate void cbDisplayFormatX3F(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust);

		/// <summary>
		/// Selects a layout for a few rows. With Kind_ThumnailLabel the white-balance row drops its
		/// ex- comparison, and the focal-length row uses a short "(real)" suffix instead of the
		/// localized long form.
		/// </summary>
		public enum enumInfoKind
		{
			Kind_PotoDialog,		// フォトのインフォ表示
			Kind_ThumnailLabel		// サムネイルラベル表示
		};

		#region define

		// [フォーマット定義]画像表示の微調整項目に含まれる比率項目 Bug記載形式です。
		// NOISEREDUCTION ノイズリダクション（マルチ処理 3-3）
		private const string FORMAT_NOISEREDUCTION          = "{0} {1:f2}";
		// DEFURINGE1 DEFURINGE2 フリンジ軽減（マルチ処理 3-4）
		private const string FORMAT_DEFURINGE1              = "{0} {1:f2}";
		/// <summary>
		/// Used by the green and magenta range and amount rows. It gives the label, a space, and
		/// the value with one decimal; for example label "X" and 3.5 give "X 3.5".
		/// </summary>
		private const string FORMAT_DEFURINGE2              = "{0} {1:f1}";
		// BWVIGNETTING BW ヴィネッティング（マルチ処理 3-6）
		private const string FORMAT_BWVIGNETTING            = "{0} {1:f1}";
		// BWFILMGRAIN BW フィルムグレイン（マルチ処理 3-7 3-8）
		private const string FORMAT_BWFILMGRAIN             = "{0} {1:f1}";
		// COLORABBERATION カラー収差補正（マルチ処理 3-12 3-13）
		private const string FORMAT_COLORABBERATION          = "{0} {1:f1}";
		// 小数点第1位あり プレフィックス付き
		private const string FORMAT_FIRST_DECIMAL_SUB       = "{0} {1:f1}";
		// 小数点第1位あり プレフィックスなし
		private const string FORMAT_FIRST_DECIMAL_NOSUB     = "{0:f1}";
		//カラーミキシング
		private const string FORMAT_COLORMXINGMONO          = "R{0:f0} G{1:f0} B{2:f0}";

		// [フォーマット定義]シャッタースピードの比較用フォーマット
		private const string FORMAT_EX                      = " (ex-{0})";

		//[フォーマット定義]データなし用フォーマット
		private const string FORMAT_NODATA                  = "{0} {1}";

		// Switchの条件分岐
		private const string SWITCH_OFF                     = "OFF";

		// データなし/数値とみなさない用
		private const string INVALID_STRING                 = "-";

		// プロセスバージョン判定値
		private const ulong PROCESS_VERSION_5_00            = 0xFFFE000000000000;
		/// <summary>
		/// Bound used by checkIsoSpeed: process versions at or below this value hide luma and
		/// chroma noise for ISO under 400. PROCESS_VERSION_5_00 is the bound below which banding,
		/// residual and highlight-blend values depend on the capability table.
		/// </summary>
		private const ulong PROCESS_VERSION_6_03            = 0x0001000300020000;

		#endregion define

		/// <summary>
		/// Converts raw tag objects, with their tag id, into display strings or floats. Many
		/// numeric rows reuse getStringFromInt_ExposureComp only to turn a stored tag value into a
		/// float.
		/// </summary>
		private TagValueConversion m_Conv;

		/// <summary>
		/// Defaults to Kind_PotoDialog, the enum's first member, until a caller sets eInfoKind.
		/// </summary>
		private enumInfoKind m_eInfoKind;
		public enumInfoKind eInfoKind
		{
			get { return m_eInfoKind; }
			set { m_eInfoKind = value; }
		}

        /// <summary>
        /// When true, the colour adjustment row shows "-" and the noise-reduction and residual rows
        /// are forced to NaN, so they render as "-" instead of reading the struct.
        /// </summary>
        private bool    m_bNotBrirerelJpeg = false;
        public  bool    bNotBrirerelJpeg
        {
            get { return m_bNotBrirerelJpeg; }
            set { m_bNotBrirerelJpeg = value; }
        }

		/// <summary>
		/// Source of tags read directly by many formatters: gain-map mode bits, shading and
		/// distortion switches, lens model and DataFormat. It must be assigned before those calls,
		/// since only createDisplayValue_HDR_GainMap checks it for null.
		/// </summary>
		public ImageFileInfo m_ImageFileInfo { get; set; }

        /// <summary>
        /// Starts as a default instance and is replaced by the Capability setter. The balance and
        /// colour-mixing rows do not use it; they fetch their own capability data from MainProcess.
        /// </summary>
        private ClassDllCapabilityData clsDllCapabilityData = new ClassDllCapabilityData();
		/// <summary>
		/// Write-only. Each range is slNum divided by slDen in float arithmetic, so a rational of
		/// 5/2 becomes 2.5, and a zero denominator gives infinity or NaN rather than throwing.
		/// </summary>
		public ClassDllCapabilityData Capability
		{
			set {
				clsDllCapabilityData = value;

				// Colour-mode ranges feed the clamps in the *Color formatters below; they replace
				// the defaults declared further down.
				fExposureColorMax = (float)clsDllCapabilityData.srExposureColorMax.slNum / clsDllCapabilityData.srExposureColorMax.slDen;
				fExposureColorMin = (float)clsDllCapabilityData.srExposureColorMin.slNum / clsDllCapabilityData.srExposureColorMin.slDen;
				fContrastColorMax = (float)clsDllCapabilityData.srContrastColorMax.slNum / clsDllCapabilityData.srContrastColorMax.slDen;
				fContrastColorMin = (float)clsDllCapabilityData.srContrastColorMin.slNum / clsDllCapabilityData.srContrastColorMin.slDen;
				fShadowColorMax = (float)clsDllCapabilityData.srShadowColorMax.slNum / clsDllCapabilityData.srShadowColorMax.slDen;
				fShadowColorMin = (float)clsDllCapabilityData.srShadowColorMin.slNum / clsDllCapabilityData.srShadowColorMin.slDen;
				fHighlightColorMax = (float)clsDllCapabilityData.srHighlightColorMax.slNum / clsDllCapabilityData.srHighlightColorMax.slDen;
				fHighlightColorMin = (float)clsDllCapabilityData.srHighlightColorMin.slNum / clsDllCapabilityData.srHighlightColorMin.slDen;
				fSaturationColorMax = (float)clsDllCapabilityData.srSaturationColorMax.slNum / clsDllCapabilityData.srSaturationColorMax.slDen;
				fSaturationColorMin = (float)clsDllCapabilityData.srSaturationColorMin.slNum / clsDllCapabilityData.srSaturationColorMin.slDen;
				fSharpnessColorMax = (float)clsDllCapabilityData.srSharpnessColorMax.slNum / clsDllCapabilityData.srSharpnessColorMax.slDen;
				fSharpnessColorMin = (float)clsDllCapabilityData.srSharpnessColorMin.slNum / clsDllCapabilityData.srSharpnessColorMin.slDen;
				fX3FillLightColorMax = (float)clsDllCapabilityData.srX3FillLightColorMax.slNum / clsDllCapabilityData.srX3FillLightColorMax.slDen;
				fX3FillLightColorMin = (float)clsDllCapabilityData.srX3FillLightColorMin.slNum / clsDllCapabilityData.srX3FillLightColorMin.slDen;

				// Monochrome ranges feed the clamps in the *Mono formatters. This group has no
				// saturation pair.
				fExposureMonochromeMax = (float)clsDllCapabilityData.srExposureMonochromeMax.slNum / clsDllCapabilityData.srExposureMonochromeMax.slDen;
				fExposureMonochromeMin = (float)clsDllCapabilityData.srExposureMonochromeMin.slNum / clsDllCapabilityData.srExposureMonochromeMin.slDen;
				fContrastMonochromeMax = (float)clsDllCapabilityData.srContrastMonochromeMax.slNum / clsDllCapabilityData.srContrastMonochromeMax.slDen;
				fContrastMonochromeMin = (float)clsDllCapabilityData.srContrastMonochromeMin.slNum / clsDllCapabilityData.srContrastMonochromeMin.slDen;
				fShadowMonochromeMax = (float)clsDllCapabilityData.srShadowMonochromeMax.slNum / clsDllCapabilityData.srShadowMonochromeMax.slDen;
				fShadowMonochromeMin = (float)clsDllCapabilityData.srShadowMonochromeMin.slNum / clsDllCapabilityData.srShadowMonochromeMin.slDen;
				fHighlightMonochromeMax = (float)clsDllCapabilityData.srHighlightMonochromeMax.slNum / clsDllCapabilityData.srHighlightMonochromeMax.slDen;
				fHighlightMonochromeMin = (float)clsDllCapabilityData.srHighlightMonochromeMin.slNum / clsDllCapabilityData.srHighlightMonochromeMin.slDen;
				fSharpnessMonochromeMax = (float)clsDllCapabilityData.srSharpnessMonochromeMax.slNum / clsDllCapabilityData.srSharpnessMonochromeMax.slDen;
				fSharpnessMonochromeMin = (float)clsDllCapabilityData.srSharpnessMonochromeMin.slNum / clsDllCapabilityData.srSharpnessMonochromeMin.slDen;
				fX3FillLightMonochromeMax = (float)clsDllCapabilityData.srX3FillLightMonochromeMax.slNum / clsDllCapabilityData.srX3FillLightMonochromeMax.slDen;
				fX3FillLightMonochromeMin = (float)clsDllCapabilityData.srX3FillLightMonochromeMin.slNum / clsDllCapabilityData.srX3FillLightMonochromeMin.slDen;


			}
		}

		//[データ]ON/OFF切り替え
		private readonly Dictionary<bool, string> ONOFF_STRING = new Dictionary<bool, string>()
		{
			{true, "ON"}, {false, "OFF"}
		};

		//[データ]Highlight Pixcel xのON/OFF切り替え対象のカメラ名
		private readonly List<uint> ShowShootingHighlightPxcelCameraNames = new List<uint>()
		{
			35u, 36u,
		};

		/// <summary>
		/// Fallback clamp bounds used until Capability is assigned. Fill light defaults to ±5,
		/// while the other sliders default to ±2.
		/// </summary>
		private float fExposureColorMax = 2f;
		private float fExposureColorMin = -2f;
		private float fContrastColorMax = 2f;
		private float fContrastColorMin = -2f;
		private float fShadowColorMax = 2f;
		private float fShadowColorMin = -2f;
		private float fHighlightColorMax = 2f;
		private float fHighlightColorMin = -2f;
		private float fSaturationColorMax = 2f;
		private float fSaturationColorMin = -2f;
		private float fSharpnessColorMax = 2f;
		private float fSharpnessColorMin = -2f;
		private float fX3FillLightColorMax = 5f;
		private float fX3FillLightColorMin = -5f;

		/// <summary>
		/// Monochrome fallback bounds. They mirror the colour ones except that there is no
		/// saturation pair.
		/// </summary>
		private float fExposureMonochromeMax = 2f;
		private float fExposureMonochromeMin = -2f;
		private float fContrastMonochromeMax = 2f;
		private float fContrastMonochromeMin = -2f;
		private float fShadowMonochromeMax = 2f;
		private float fShadowMonochromeMin = -2f;
		private float fHighlightMonochromeMax = 2f;
		private float fHighlightMonochromeMin = -2f;
		private float fSharpnessMonochromeMax = 2f;
		private float fSharpnessMonochromeMin = -2f;
		private float fX3FillLightMonochromeMax = 5f;
		private float fX3FillLightMonochromeMin = -5f;



		/// <summary>
		/// コンストラクタ
		/// </summary>
		public PhotoInfoDisplayFormat()
		{
			// The converter is created once and shared by every call on this instance.
			m_Conv = new TagValueConversion();
		}

		/// <summary>
		/// Matches cbDisplayFormat but leaves the row unchanged.
		/// </summary>
		public void createDisplayValue(ref PhotoInfoData Row)
		{
		}

		//[DateTime] 撮影日時 ファイル名
		public void createDisplayValue_DateTime(ref PhotoInfoData Row)
		{

			// RowItems[1].oData is cast to String, so the date must be stored as text. A value of
			// another type throws InvalidCastException here, while null passes to the converter.
			Row.DisplayItem.oData = m_Conv.getStringFromInt_DateTime((String)Row.RowItems[1].oData, Row.RowItems[1].uiId);
		}

		//[Exposure Mode] 露出モード
		public void createDisplayValue_ExposureMode(ref PhotoInfoData Row)
		{
			// Uses the same string cast as the date row. The converter picks the text using the
			// item's tag id uiId.
			Row.DisplayItem.oData = m_Conv.getStringFromString_ExposureMode((String)Row.RowItems[1].oData, Row.RowItems[1].uiId);
		}

		//[ExposureComp] 露出補正
		public void createDisplayValue_ExposureComp(ref PhotoInfoData Row)
		{
			// The converter returns a float, and formatRationalData1 signs it and gives it one
			// decimal. For example 0.7 becomes "+0.7", -1.3 stays "-1.3" and 0 becomes "0.0".
			float value = m_Conv.getStringFromInt_ExposureComp(Row.RowItems[1].oData, Row.RowItems[1].uiId);
			Row.DisplayItem.oData = formatRationalData1(value);
		}

		//[Iso] ISO感度
		public void createDisplayValue_Iso(ref PhotoInfoData Row)
		{
			// value receives the BRIREREL speed only when the tag read returns OK. Otherwise the
			// converted text is kept.
			uint value = 0;
			string strValue = m_Conv.getStringFromInt_Iso(Row.RowItems[1].oData, Row.RowItems[1].uiId);
			// An ISO stored as 65535 (ushort max) means the value overflowed the tag. The speed-up
			// BRIREREL tag then supplies the real ISO when it reads successfully; otherwise the text
			// stays as 65535.
			if (strValue == (ushort.MaxValue).ToString() &&
				m_ImageFileInfo.getTagValue(LanveNor.Manager.FileIOManager.EmTagID.SPEED_UP_VALUE_BRIREREL, ref value) == Manager.FileIOManager.EmReturn.OK)
			{
				strValue = value.ToString();
			}

			Row.DisplayItem.oData = strValue;
		}

		//[WhiteBalance]ホワイトバランス
		public void createDisplayValue_WhiteBalance(ref PhotoInfoData Row)
		{
			// jpText keeps the converted WB name apart from dispText, so the later comparisons use
			// the name without any Kelvin suffix.
			string jpText = "";
			string exText = "";
			string dispText = "";

			jpText = m_Conv.getStringFromObject_WhiteBalance(Row.RowItems[1].oData, Row.RowItems[1].uiId);
			dispText = jpText;
			if (Row.RowItems.Count >= 3)		// 色温度もあり?
			{
				// Kelvin is appended only when the converted name equals the localized STR_WB_1015
				// text. For example, a third item of 5500 then gives the name plus " 5500K".
				if (jpText.CompareTo(m_Conv.getInfoString(StringTextEnums.STR_WB_1015.ToString())) == 0)
				{
					dispText = dispText + " " + Row.RowItems[2].oData.ToString() + "K";
				}
			}
			// Thumbnail labels skip the comparison with the other WB value entirely.
			if (eInfoKind != enumInfoKind.Kind_ThumnailLabel)
			{
				// When the third item carries tag id 1048664, that item is the value compared.
				// Otherwise a fourth item, if present, is compared. The suffix appears only when
				// the two converted texts differ, and then reads " (ex- name)".
				if (Row.RowItems.Count >= 3 && 1048664u == Row.RowItems[2].uiId)		// WB補正機能の補正後
				{
					exText = m_Conv.getStringFromObject_WhiteBalance(Row.RowItems[2].oData, Row.RowItems[2].uiId);
					if (jpText.CompareTo(exText) != 0)
					{
						dispText += string.Format(" (ex- {0})", exText);
					}
				}
				else if (Row.RowItems.Count >= 4)	// カメラ撮影WB
				{
					exText = m_Conv.getStringFromObject_WhiteBalance(Row.RowItems[3].oData, Row.RowItems[3].uiId);
					if (jpText.CompareTo(exText) != 0)
					{
						dispText += string.Format(" (ex- {0})", exText);
					}
				}
			}

			Row.DisplayItem.oData = dispText;

		}

		//[ColorMode] シグマカラーモード、デフォルトカラーモード
		public void createDisplayValue_ColorMode(ref PhotoInfoData Row)
		{
			// The ex- comparison runs only when the row has exactly three items. With two or four
			// items only the converted mode is shown.
			string Value = "";
			string exValue = "";
			string dispText = "";
			Value = m_Conv.getStringFromObject_ColoerMode(Row.RowItems[1].oData, Row.RowItems[1].uiId);
			dispText = Value;
			if (Row.RowItems.Count == 3)
			{
				exValue = m_Conv.getStringFromObject_ColoerMode(Row.RowItems[2].oData, Row.RowItems[2].uiId);
				if (Value.CompareTo(exValue) != 0)
				{
					dispText += string.Format(" (ex- {0})", exValue);
				}
			}
			Row.DisplayItem.oData = dispText;
		}

		//[ColorModeShootingX3F] シグマカラーモード
		public void createDisplayValue_ColorModeShootingX3F(ref PhotoInfoData Row)
		{
			// Only the two X3F families listed here take the BRIREREL slider path. Every other file
			// falls back to the plain colour-mode row.
			if (BusinessLogic.IsX3fF23(m_ImageFileInfo) || BusinessLogic.IsX3fTiger(m_ImageFileInfo))
			{
				// PhotoInfoTagValueIF reads tags from the current file. The code below treats a
				// null result from getTagValueCustom as a tag that is not present.
				var Manager = new PhotoInfoTagValueIF(m_ImageFileInfo);

				// Item 1 holds the editor colour mode as a boxed byte, so the unboxing cast throws
				// for any other type. The mode is widened to uint and later ORed into the raw tag
				// id that keys the shooting-mode conversion.
				uint editorColorMode = (uint)((byte)Row.RowItems[1].oData);
				// The adjusted values come from the tags of the most recently used SPPA section in
				// colour mode.
				E_SPPA_SELECT_GROUP lastSection = Main.MainProcess.MainProcess.getInstance().getSppaLastSection(m_ImageFileInfo, EProcessMode.E_PROCESS_MODE_COLOR);

				//adjustInfoValue key-------------------------------
				uint adjustModeKey = (uint)(Main.MainProcess.MainProcess.getInstance().SPPA_GROUP_TAG_KIND_MAP[lastSection]) | 0x00000002;
				// Both keys take the section's base tag kind from SPPA_GROUP_TAG_KIND_MAP and OR
				// in a fixed low part: 0x02 for the mode tag and 0x53 for the slider tag.
				uint adjustSliderKey = (uint)(Main.MainProcess.MainProcess.getInstance().SPPA_GROUP_TAG_KIND_MAP[lastSection]) | 0x00000053;

				//shootingInfoValue-----------------------------------
				var rawColorMode = Manager.getTagValueCustom(EmTagID.RAW_COLORMODE_X3F);
				// For these X3F families the shooting slider is not read from a tag. It starts as
				// the initial slider pair, so it is never null here.
				int[] shootingSliderValue = new int[] { Const.COLOR_MODE_SLIDER_INIT_VALUE[0], Const.COLOR_MODE_SLIDER_INIT_VALUE[1] };
				string shootingModeString = rawColorMode == null ? String.Empty :
					m_Conv.getStringFromObject_ColoerMode((byte)rawColorMode, (uint)EmTagID.RAW_COLORMODE_X3F | editorColorMode);

				//adjustInfoValue-------------------------------------
				var adjustModeValue = Manager.getTagValueCustom((EmTagID)adjustModeKey);
				var adjustSliderValue = Manager.getTagValueCustom((EmTagID)adjustSliderKey);
				// A missing adjusted slider also falls back to the initial pair. Both sliders
				// therefore reach the helper non-null, and it always takes its last branch:
				// adjusted mode and rate, plus an ex- part only when they differ.
				if (adjustSliderValue == null)
				{
					adjustSliderValue = new int[] { Const.COLOR_MODE_SLIDER_INIT_VALUE[0], Const.COLOR_MODE_SLIDER_INIT_VALUE[1] };
				}
				string adjustModeString = adjustModeValue == null ? string.Empty :
					m_Conv.getStringFromObject_ColoerMode((byte)adjustModeValue, adjustModeKey);

				createColorModeStringUsedBRIRERELSlider(
					ref Row,
					Manager,
					rawColorMode,
					shootingSliderValue,
					shootingModeString,
					adjustModeValue, adjustSliderValue, adjustModeString);
				return;
			}

			// Files outside the two X3F families reuse the plain colour-mode formatter on the same
			// row items.
			createDisplayValue_ColorMode(ref Row);
		}

		//[ColorModeShooting] シグマカラーモード
		public void createDisplayValue_ColorModeShooting(ref PhotoInfoData Row)
		{
			// Unlike the X3F path, shooting mode and slider come from RAW_COLORMODE tags and
			// either may be null, so the helper can take any of its four branches.
			var Manager = new PhotoInfoTagValueIF(m_ImageFileInfo);

			uint editorColorMode = (uint)((byte)Row.RowItems[1].oData);
			E_SPPA_SELECT_GROUP lastSection = Main.MainProcess.MainProcess.getInstance().getSppaLastSection(m_ImageFileInfo, EProcessMode.E_PROCESS_MODE_COLOR);

			//adjustInfoValue key-------------------------------
			uint adjustModeKey = (uint)(Main.MainProcess.MainProcess.getInstance().SPPA_GROUP_TAG_KIND_MAP[lastSection]) | 0x00000002;
			// Mode and slider keys are built from the last section's base kind exactly as in the
			// X3F path.
			uint adjustSliderKey = (uint)(Main.MainProcess.MainProcess.getInstance().SPPA_GROUP_TAG_KIND_MAP[lastSection]) | 0x00000053;

			//shootingInfoValue-----------------------------------
			var shootingModeValue = Manager.getTagValueCustom(EmTagID.RAW_COLORMODE);
			var shootingSliderValue = Manager.getTagValueCustom(EmTagID.RAW_COLORMODE_SLIDER);
			string shootingModeString = shootingModeValue == null ? String.Empty :
				m_Conv.getStringFromObject_ColoerMode((byte)shootingModeValue, (uint)EmTagID.RAW_COLORMODE | editorColorMode);

			//adjustInfoValue-------------------------------------
			var adjustModeValue = Manager.getTagValueCustom((EmTagID)adjustModeKey);
			var adjustSliderValue = Manager.getTagValueCustom((EmTagID)adjustSliderKey);
			string adjustModeString = adjustModeValue == null ? string.Empty :
				m_Conv.getStringFromObject_ColoerMode((byte)adjustModeValue, adjustModeKey);

			//duotone(shooting/adjust)----------------------------
			uint adjustDuotoneKey = (uint)(Main.MainProcess.MainProcess.getInstance().SPPA_GROUP_TAG_KIND_MAP[lastSection]) | 0x0000006d;  // Mono Level

			// Duotone text is read for both sides. The shooting side uses RAW_COLORMODE_MONOTONE;
			// the adjusted side uses the base kind ORed with 0x6d. A tag that is not present
			// becomes an empty string, which appends nothing.
			var shootingDuotoneValue = Manager.getTagValueCustom(EmTagID.RAW_COLORMODE_MONOTONE);
			string shootingDuotoneString = shootingDuotoneValue == null ? string.Empty :
				m_Conv.getStringFromObject_DuoTone((byte)shootingDuotoneValue);

			var adjustDuotoneValue = Manager.getTagValueCustom((EmTagID)adjustDuotoneKey);
			string adjustDuotoneString = adjustDuotoneValue == null ? string.Empty :
				m_Conv.getStringFromObject_DuoTone((byte)adjustDuotoneValue);

			// The ten-argument overload is chosen here, so duotone text follows each rate and
			// takes part in the difference check.
			createColorModeStringUsedBRIRERELSlider(
				ref Row,
				Manager,
				shootingModeValue,
				shootingSliderValue,
				shootingModeString,
				shootingDuotoneString,
				adjustModeValue, adjustSliderValue, adjustModeString, adjustDuotoneString);
		}

		/// <summary>
		/// Builds colour-mode text from mode strings and slider pairs. Each slider is an int[2]
		/// ratio. Which of the two sliders is null decides the layout, with "-" standing in for the
		/// missing side.
		/// </summary>
		private void createColorModeStringUsedBRIRERELSlider(
			ref PhotoInfoData Row,
			PhotoInfoTagValueIF tagValueIF,
			object shootingModeValue,
			object shootingSliderValue,
			string shootingMode,
			object adjustModeValue,
			object adjustSliderValue,
			string adjustMode)
		{
			// Turns an int[2] ratio into a signed whole number. {30,10} gives "+3" and {-20,10}
			// gives "-2". {-5,10} truncates to 0, and the empty zero section of "+#;-#;" makes it
			// "" even though the numerator is non-zero.
			string formatRationalValue(object value)
			{
				if (value == null)
				{
					// A null slider is treated as {0,0}, which returns an empty string.
					value = new int[2];
				}

				int[] values = (int[])value;
				int rate = 0;
				// A zero denominator leaves rate at 0 instead of dividing.
				if (values[1] != 0)
				{
					rate = (int)(values[0] / (double)(values[1]));
				}
				// A zero numerator gives an empty string, so an unchanged slider shows only the
				// mode name.
				if (values[0] != 0)
				{
					return rate.ToString("+#;-#;");
				}
				else
				{
					return "";
				}
			}

			// Both rate strings get a leading space, for example " +3", or just " " when the rate
			// text is empty.
			string shooting = " " + formatRationalValue(shootingSliderValue);
			string adjust = " " + formatRationalValue(adjustSliderValue);

			// With neither slider present, only " -" is shown, with no mode text.
			if (shootingSliderValue == null && adjustSliderValue == null)
			{
				Row.DisplayItem.oData = " " + INVALID_STRING;
				return;
			}
			// With only the shooting slider present, the adjusted side is "-" and the shooting
			// mode and rate go into the ex- part. For example, mode X with {30,10} gives " - (ex-X
			// +3)".
			if (shootingSliderValue != null && adjustSliderValue == null)
			{
				Row.DisplayItem.oData = " " + INVALID_STRING + string.Format(FORMAT_EX, shootingMode + shooting);
				return;
			}
			// With only the adjusted slider present, the result is the adjusted mode and rate
			// followed by " (ex--)", because FORMAT_EX wraps "-" directly after "ex-".
			if (shootingSliderValue == null && adjustSliderValue != null)
			{
				Row.DisplayItem.oData = adjustMode + adjust + string.Format(FORMAT_EX, INVALID_STRING);
				return;
			}
			// With both present, the ex- part appears when either the rate strings or the mode
			// strings differ. That part rebuilds the rate without the leading space, for example
			// "X +3 (ex-Y+1)".
			if (shootingSliderValue != null && adjustSliderValue != null)
			{
				Row.DisplayItem.oData = adjustMode + adjust;
				if (!((object)shooting).Equals(adjust) || !shootingMode.Equals(adjustMode))
				{
					Row.DisplayItem.oData += string.Format(FORMAT_EX, shootingMode + formatRationalValue(shootingSliderValue));
				}
			}
		}

		/// <summary>
		/// Same four-way layout as the overload above. A duotone string is appended after each rate
		/// and compared as a third field.
		/// </summary>
		private void createColorModeStringUsedBRIRERELSlider(
			ref PhotoInfoData Row,
			PhotoInfoTagValueIF tagValueIF,
			object shootingModeValue,
			object shootingSliderValue,
			string shootingMode,
			string shootingDuotone,
			object adjustModeValue,
			object adjustSliderValue,
			string adjustMode,
			string adjustDuotone)
		{
			// Same ratio rules as the other overload: null counts as {0,0}, and a zero numerator
			// or a rate that truncates to 0 gives an empty string.
			string formatRationalValue(object value)
			{
				if (value == null)
				{
					value = new int[2];
				}

				int[] values = (int[])value;
				int rate = 0;
				if (values[1] != 0)
				{
					rate = (int)(values[0] / (double)(values[1]));
				}
				if (values[0] != 0)
				{
					return rate.ToString("+#;-#;");
				}
				else
				{
					return "";
				}
			}

			string shooting = " " + formatRationalValue(shootingSliderValue);
			string adjust = " " + formatRationalValue(adjustSliderValue);
			// Null and empty duotone both display as nothing. The difference check further down
			// compares the raw duotone arguments, not these copies.
			string shootingDuotoneFormat = string.IsNullOrEmpty(shootingDuotone) ? "" : shootingDuotone;
			string adjustDuotoneFormat = string.IsNullOrEmpty(adjustDuotone) ? "" : adjustDuotone;

			// With neither slider present, the row shows only " -"; the duotone text is dropped.
			if (shootingSliderValue == null && adjustSliderValue == null)
			{
				Row.DisplayItem.oData = " " + INVALID_STRING;
				return;
			}
			if (shootingSliderValue != null && adjustSliderValue == null)
			{
				// The shooting duotone follows the shooting rate inside the ex- part, for example
				// " - (ex-X +3D)" for duotone text "D".
				Row.DisplayItem.oData = " " + INVALID_STRING + string.Format(FORMAT_EX, shootingMode + shooting + shootingDuotoneFormat);
				return;
			}
			if (shootingSliderValue == null && adjustSliderValue != null)
			{
				// The adjusted duotone follows the adjusted rate, and the missing shooting side
				// shows as " (ex--)".
				Row.DisplayItem.oData = adjustMode + adjust + adjustDuotoneFormat + string.Format(FORMAT_EX, INVALID_STRING);
				return;
			}
			if (shootingSliderValue != null && adjustSliderValue != null)
			{
				Row.DisplayItem.oData = adjustMode + adjust + adjustDuotoneFormat;
				// Any difference in rate, mode or duotone text adds the shooting-side ex- part,
				// whose rate again has no leading space.
				if (shooting != adjust || shootingMode != adjustMode || shootingDuotone != adjustDuotone)
				{
					Row.DisplayItem.oData += string.Format(FORMAT_EX, shootingMode + formatRationalValue(shootingSliderValue) + shootingDuotoneFormat);
				}
			}
		}

		//[ColorModeShootingColor] シグマカラーモード、カラー調整
		public void createDisplayValue_ColorModeShootingColor(ref PhotoInfoData Row)
		{
			// Unlike the BRIREREL formatter, this helper has no null guard. The callers below reach it
			// only after checking shootingSliderValue for null.
			string formatRationalValue(object value)
			{
				// A zero denominator leaves the rate at 0. A zero numerator, or a rate that
				// truncates to 0, gives an empty string.
				int[] values = (int[])value;
				int rate = 0;
				if (values[1] != 0)
				{
					rate = (int)(values[0] / (double)(values[1]));
				}
				if (values[0] != 0)
				{
					return rate.ToString("+#;-#;");
				}
				else
				{
					return "";
				}
			}

			// The row stays "-" when the shooting mode is not present or converts to an empty
			// string, since both branches below need a non-empty mode.
			Row.DisplayItem.oData = INVALID_STRING;

			PhotoInfoTagValueIF Manager = new PhotoInfoTagValueIF(m_ImageFileInfo);

			//shootingInfoValue-----------------------------------
			var shootingModeValue = Manager.getTagValueCustom(EmTagID.RAW_COLORMODE_TYPECOLORADJ);
			var shootingSliderValue = Manager.getTagValueCustom(EmTagID.RAW_COLORMODE_TYPECOLORADJ_SLIDER);
			// The mode is converted with the tag id alone; no editor mode is ORed in, unlike the
			// other colour-mode rows.
			string shootingMode = shootingModeValue == null ? string.Empty :
				m_Conv.getStringFromObject_ColoerMode(shootingModeValue, (uint)EmTagID.RAW_COLORMODE_TYPECOLORADJ);

			//duotone(shooting)-----------------------------------
			var shootingDuotoneValue = Manager.getTagValueCustom(EmTagID.RAW_COLORMODE_TYPECOLORADJ_MONOTONE);	// 色調調整_モノトーン
			// If the monotone tag is not present, the BW hue tag supplies the duotone text
			// instead. With neither, the text is empty.
			if (shootingDuotoneValue == null)
			{
				shootingDuotoneValue = Manager.getTagValueCustom(EmTagID.RAW_COLORMODE_TYPECOLORADJ_BW_HUE);	// 色調調整_BW_色相
			}
			string shootingDuotone = shootingDuotoneValue != null ? m_Conv.getStringFromObject_DuoTone((byte)shootingDuotoneValue) : string.Empty;

			//--------------------------------
			if (!string.IsNullOrEmpty(shootingMode) && shootingSliderValue != null)
			{
				// With a slider, for example mode "X", ratio {20,10} and no duotone, the row reads
				// "X +2". A zero slider leaves "X " with a trailing space.
				Row.DisplayItem.oData = shootingMode + " " + formatRationalValue(shootingSliderValue) + shootingDuotone;
			}
			else if (!string.IsNullOrEmpty(shootingMode) && shootingSliderValue == null)
			{
				// Without a slider, only the mode and duotone text are shown, with no separating
				// space.
				Row.DisplayItem.oData = shootingMode + shootingDuotone;
			}
		}

		//[Flash] フラッシュ
		public void createDisplayValue_Flash(ref PhotoInfoData Row)
		{
			// The converter chooses the flash text from the raw value and its tag id.
			Row.DisplayItem.oData = m_Conv.getStringFromObject_Flash(Row.RowItems[1].oData, Row.RowItems[1].uiId);
		}

		//[ShutterSpeed] シャッタースピード
		public void createDisplayValue_ShutterSpeed(ref PhotoInfoData Row)
		{
			// The converted speed is compared with the literal "BULB" before any unit is added.
			Row.DisplayItem.oData = m_Conv.getStringFromObject_ShutterSpeed(Row.RowItems[1].oData, Row.RowItems[1].uiId);
			// A BULB value is replaced by the localized STR_DISP_1008 text only when that entry
			// exists and is non-empty, and it never gets the unit suffix.
			if("BULB" == (string)Row.DisplayItem.oData )
			{
				// BULB表示の場合、ロケール文字列を取得して表示する
				StringTxtData stringTxt = Utilities.Utility.GetStringTxt4Control(StringTextEnums.STR_DISP_1008.ToString());
				if (null != stringTxt)
				{
					if(!String.IsNullOrEmpty(stringTxt.Text))
					{
						Row.DisplayItem.oData = stringTxt.Text;
					}
				}
				return;
			}
			// sData is reused to hold the localized unit entry. If the entry is not found, the
			// bare speed is left.
			Row.DisplayItem.sData = Utilities.Utility.GetStringTxt4Control(StringTextEnums.STR_DISP_1009.ToString());			
			if(Row.DisplayItem.sData != null)
			{
				// For example, a converted "1/250" becomes "1/250", a space, and the unit text.
				Row.DisplayItem.oData = Row.DisplayItem.oData?.ToString() + " " + Row.DisplayItem.sData.Text;
			}
		}

		//[FNumber] F値
		public void createDisplayValue_FNumber(ref PhotoInfoData Row)
		{
			// The localized prefix is appended to whatever oData already holds, before the number,
			// so the row reads prefix then value.
			Row.DisplayItem.sData = Utilities.Utility.GetStringTxt4Control(StringTextEnums.STR_DISP_1010.ToString());			
			if(Row.DisplayItem.sData != null)
			{
				Row.DisplayItem.oData = Row.DisplayItem.oData?.ToString() + Row.DisplayItem.sData.Text;
			}
			string sTemp = m_Conv.getStringFromObject_FNumber(Row.RowItems[1].oData, Row.RowItems[1].uiId);
			// get2FigureString trims the converted number. For example "5.66" becomes "5.6",
			// "11.0" becomes "11" and "8" becomes "8.0".
			string sReturn = get2FigureString(sTemp);
			
			Row.DisplayItem.oData = Row.DisplayItem.oData?.ToString() + sReturn;
		}

		//[AEmode]測光モード
		public void createDisplayValue_AEmode(ref PhotoInfoData Row)
		{

			// Item 1 is cast to String as in the date row, so a value of another type throws.
			Row.DisplayItem.oData = m_Conv.getStringFromInt_MeteringMode((String)Row.RowItems[1].oData, Row.RowItems[1].uiId);
			// A new icon item is appended to RowItems on every call, so formatting the same row
			// twice leaves two icon items.
			PhotoInfoItem newIcon = new PhotoInfoItem();
			newIcon.oData = m_Conv.getStringFromInt_MeteringModeIcon((String)Row.RowItems[1].oData);
			Row.RowItems.Add(newIcon);
		}

		//[FocusMode]フォーカスモード
		public void createDisplayValue_FocusMode(ref PhotoInfoData Row)
		{
			Row.DisplayItem.oData = m_Conv.getStringFromInt_FocusMode((String)Row.RowItems[1].oData, Row.RowItems[1].uiId);
		}

		//[FLength] 焦点距離
		public void createDisplayValue_FLength(ref PhotoInfoData Row)
		{
			StringTxtData JPmmFocus = Utilities.Utility.GetStringTxt4Control(StringTextEnums.STR_DISP_1089.ToString());
			// Rows with fewer than three items show "-". Two values are needed: the displayed
			// focal length in item 1 and the real one in item 2.
			if (Row.RowItems.Count < 3)
			{
				Row.DisplayItem.oData = INVALID_STRING;
				return;
			}

			// Both lengths are converted with their own tag ids, and the two strings are compared
			// as text below.
			string disFlens = m_Conv.getStringFromObject_FLength(Row.RowItems[1].oData, Row.RowItems[1].uiId);
			string realFlens = m_Conv.getStringFromObject_FLength(Row.RowItems[2].oData, Row.RowItems[2].uiId);
			Row.DisplayItem.oData = disFlens;
			Row.DisplayItem.oData = Row.DisplayItem.oData?.ToString() + JPmmFocus.Text;
			// A differing real length is appended. With display 50, real 75 and unit text U, a
			// thumbnail shows "50U(75)" and the dialog shows "50U ( " + STR_DISP_1090 text + " :
			// 75mm)".
			if (disFlens != realFlens)
			{
				if (eInfoKind == enumInfoKind.Kind_ThumnailLabel)
				{
					Row.DisplayItem.oData = Row.DisplayItem.oData?.ToString() + "(";
					Row.DisplayItem.oData = Row.DisplayItem.oData?.ToString() + realFlens;
					Row.DisplayItem.oData = Row.DisplayItem.oData?.ToString() + ")";
				}
				else
				{
					StringTxtData tTempEx = Utilities.Utility.GetStringTxt4Control(StringTextEnums.STR_DISP_1090.ToString());
					Row.DisplayItem.oData = Row.DisplayItem.oData?.ToString() + " ( ";
					Row.DisplayItem.oData = Row.DisplayItem.oData?.ToString() + tTempEx.Text + " : ";
					Row.DisplayItem.oData = Row.DisplayItem.oData?.ToString() + realFlens;
					Row.DisplayItem.oData = Row.DisplayItem.oData?.ToString() + "mm)";
				}
			}
		}

		//[LensModel] レンズモデル
		public void createDisplayValue_LensModel(ref PhotoInfoData Row)
		{

			// Any exception in the lookup chain is logged, and DisplayItem.oData keeps whatever it
			// held at that moment; it is not reset.
			try
			{
				// 元々の処理
				Row.DisplayItem.oData = m_Conv.getStringFromObject_LensName(Row.RowItems[1].oData);

				// STEP1による情報を再度
				if (Row.DisplayItem.oData == null)
				{
					// A null from the name converter starts the fallbacks. For JPEG files, the
					// main image is extracted to a temporary file and that file's lens model tag
					// is read.
					if ((m_ImageFileInfo.FileType == Manager.FileIOManager.EmFileType.JPEG) ||
                        (m_ImageFileInfo.FileType == Manager.FileIOManager.EmFileType.JPEG))
					{
						// temporaluser取得する
						String sLocALData_path = System.Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
						// The temporary path is built from the local application data folder,
						// DORTANEX_DIRECTORY, the running process name and TMP_DIRECTORY.
						String sPhotoPro6Path = sLocALData_path + System.IO.Path.Combine(Const.DORTANEX_DIRECTORY, LanveNorUtility.ExeProcessname.sExeProcessName);
						String sTempPath = sPhotoPro6Path + LanveNor.Common.Const.TMP_DIRECTORY;
						String sPath = sTempPath + @"\inCamera.jpg";
						// A leftover inCamera.jpg is deleted first, so an older extract is never
						// read as this image's.
						if (System.IO.File.Exists(sPath))
						{
							System.IO.File.Delete(sPath);
						}

						// 抽出する
						Main.MainProcess.MainProcess.getInstance().extractMainImage(this.m_ImageFileInfo, sPath);
						// The existence check after extraction is the only test of success used
						// here.
						if (System.IO.File.Exists(sPath))
						{
							try
							{
								Manager.FileIOManager.FileIOManager file = new Manager.FileIOManager.FileIOManager();
								Manager.FileIOManager.ImageFileInfo readImageFileInfo = new Manager.FileIOManager.ImageFileInfo();
								// A second FileIOManager parses the extracted file. Only an OK
								// read lets its lens model tag fill the row, and the temporary
								// file is deleted afterwards either way.
								Manager.FileIOManager.EmReturn emReturn = file.readFileInfo(sPath, readImageFileInfo);
								if (emReturn == Manager.FileIOManager.EmReturn.OK)
								{
									string value = null;
									readImageFileInfo.IfdInfo.getTagValue(LanveNor.Manager.FileIOManager.EmTagID.TAG_LENSMODEL, ref value);
									if (value != null)
									{
										Row.DisplayItem.oData = value;
									}
								}

								// ファイルがあれば削除
								System.IO.File.Delete(sPath);
							}
							catch (Exception)
							{

							}

						}
					}
					else if ((m_ImageFileInfo.FileType == Manager.FileIOManager.EmFileType.JPEG) ||
						(m_ImageFileInfo.FileType == Manager.FileIOManager.EmFileType.NON) ||
                        (m_ImageFileInfo.FileType == Manager.FileIOManager.EmFileType.JPEG) ||
                        (m_ImageFileInfo.FileType == Manager.FileIOManager.EmFileType.JPEG) ||
                        (m_ImageFileInfo.FileType == Manager.FileIOManager.EmFileType.JPEG))
					{
						// For a file type of NON (JPEG is taken by the branch above), the lens
						// model tag is read from the open file and used only when non-empty.
						string value = null;
						m_ImageFileInfo.getTagValue(LanveNor.Manager.FileIOManager.EmTagID.TAG_LENSMODEL, ref value);
						if (!string.IsNullOrEmpty(value))
						{
							Row.DisplayItem.oData = value;
						}


					}

					// STEP2 元々の処理
					if (Row.DisplayItem.oData == null)
					{
						// The last fallback uses item 2 with " to " replaced by " - ", so "18 to
						// 35mm" becomes "18 - 35mm". It runs only when every earlier step left
						// oData null.
						string sTempLens = m_Conv.getStringFromObject_LensModel(Row.RowItems[2].oData);
						sTempLens = sTempLens.Replace(" to ", " - ");
						Row.DisplayItem.oData = sTempLens;
					}

				}
			}
			catch (Exception ex)
			{
				LanveNorUtility.InitLog("createDisplayValue_LensModel[Exception]" + ex.Message, false);

			}

		}

		//[Magnification]写りこみ補正
		public void createDisplayValue_Magnification(ref PhotoInfoData Row)
		{
			// The converter takes the raw value only, without the tag id.
			Row.DisplayItem.oData = m_Conv.getStringFromObject_Magnification(Row.RowItems[1].oData);
		}

		//[Resolution] 拡大率	
		public void createDisplayValue_Resolution(ref PhotoInfoData Row)
		{
			// The icon is derived from the converted display text, not from the raw value. It is
			// appended to RowItems on every call.
			Row.DisplayItem.oData = m_Conv.getStringFromObject_Resolution(Row.RowItems[1].oData);
			PhotoInfoItem newIcon = new PhotoInfoItem();
			newIcon.oData = m_Conv.getStringFromObject_ResolutionIcon((string)Row.DisplayItem.oData);
			Row.RowItems.Add(newIcon);
		}

		//[Resolution v7以降]拡大率
		public void createDisplayValue_ResolutionV7(ref PhotoInfoData Row)
		{
			// Version 7 resolution uses its own converter pair. The icon again comes from the
			// converted text and is appended on each call.
			Row.DisplayItem.oData = m_Conv.getStringFromObject_ResolutionV7(Row.RowItems[1].oData);
			string startupResolutionV7 = (string)Row.DisplayItem.oData;
			PhotoInfoItem newIcon = new PhotoInfoItem();
			newIcon.oData = m_Conv.getStringFromObject_ResolutionIconV7(startupResolutionV7);
			Row.RowItems.Add(newIcon);
		}


		//[Drive]　ドライブ
		public void createDisplayValue_Drive(ref PhotoInfoData Row)
		{
			// The drive-mode converter takes the raw value only.
			Row.DisplayItem.oData = m_Conv.getStringFromInt_DriveMode(Row.RowItems[1].oData);
		}

		//[BracketAmount] ブラケット幅
		public void createDisplayValue_BracketAmount(ref PhotoInfoData Row)
		{
			// Uses the same signing as exposure compensation, for example 0.3 becomes "+0.3" and 0
			// becomes "0.0".
			float BracketAmount = m_Conv.getStringFromInt_BracketAmount(Row.RowItems[1].oData, Row.RowItems[1].uiId);
			Row.DisplayItem.oData = formatRationalData1(BracketAmount);
		}

		//[BracketRange] ブラケット幅
		public void createDisplayValue_BracketRange(ref PhotoInfoData Row)
		{
			// Range values go through the same one-decimal signed formatting as the bracket
			// amount.
			float BracketRange = m_Conv.getStringFromInt_BracketRange(Row.RowItems[1].oData, Row.RowItems[1].uiId);
			Row.DisplayItem.oData = formatRationalData1(BracketRange);
		}

		//[CamModel] カメラモデル
		public void createDisplayValue_CamModel(ref PhotoInfoData Row)
		{
			// The result is the model text, a space, then the serial from item 2. A null model
			// gives just the leading space before the serial.
			Row.DisplayItem.oData = m_Conv.getStringFromObject_CamModel(Row.RowItems[1].oData);
			Row.DisplayItem.oData = Row.DisplayItem.oData?.ToString() + " ";
			Row.DisplayItem.oData = Row.DisplayItem.oData?.ToString() + m_Conv.getStringFromObject_CamSerial(Row.RowItems[2].oData);
		}

		//[FirmwareVersion] ファームウェアバージョン
		public void createDisplayValue_FirmwareVersion(ref PhotoInfoData Row)
		{
			Row.DisplayItem.oData = m_Conv.getStringFromObject_FirmwareVersion(Row.RowItems[1].oData);
		}

		//[ImageUniqueId]　イメージユニークID
		public void createDisplayValue_ImageUniqueId(ref PhotoInfoData Row)
		{
			Row.DisplayItem.oData = m_Conv.getStringFromObject_ImageUniqueId(Row.RowItems[1].oData);
		}

		//[Copyright] コピーライト
		public void createDisplayValue_Copyright(ref PhotoInfoData Row)
		{
			Row.DisplayItem.oData = m_Conv.getStringFromObject_Copyright(Row.RowItems[1].oData);
		}

		//[Artist] 撮影者
		public void createDisplayValue_Artist(ref PhotoInfoData Row)
		{
			Row.DisplayItem.oData = m_Conv.getStringFromObject_Artist(Row.RowItems[1].oData);
		}

		//[Exposure] 露出
		public void createDisplayValue_ExposureColor(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			// The adjusted value is clamped to the capability range before formatting; for example
			// 3.4 with a maximum of 2 shows "+2.0". A NaN passes through Math.Max and Math.Min
			// unchanged and still shows "-". The shooting struct is ignored for this row.
			float fValue1 = Math.Min(Math.Max(stAdjust.srExposureColor, (fExposureColorMin)), (fExposureColorMax));
			Row.DisplayItem.oData = formatPattern_Number1(fValue1);
		}

		//[Contrast] コントラスト
		public void createDisplayValue_ContrastColor(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			// When a shooting struct is given, its value is clamped the same way and added as an
			// ex- part if it differs, for example "+0.5 (ex- +1.0)".
			float fValue1 = Math.Min(Math.Max(stAdjust.srContrastColor, fContrastColorMin), fContrastColorMax);
			float? fValue2 = null;
			if (shootingAdjust != null)
			{
				fValue2 = 0;
				StructAdjustmentParametersFloat shootValue = (StructAdjustmentParametersFloat)shootingAdjust;
				fValue2 = Math.Min(Math.Max(shootValue.srContrastColor, fContrastColorMin), fContrastColorMax);
			}
			Row.DisplayItem.oData = formatPattern_Number2(fValue1, fValue2);
		}

		//[Shadow] シャドウ
		public void createDisplayValue_ShadowColor(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			// Shadow has no ex- comparison, even when shooting values exist.
			float fValue1 = Math.Min(Math.Max(stAdjust.srShadowColor, fShadowColorMin), fShadowColorMax);
			Row.DisplayItem.oData = formatPattern_Number1(fValue1);
		}

		//[Highlight] ハイライト
		public void createDisplayValue_HighlightColor(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			// Highlight is clamped and signed like exposure, with no ex- comparison.
			float fValue1 = Math.Min(Math.Max(stAdjust.srHighlightColor, fHighlightColorMin), fHighlightColorMax);
			Row.DisplayItem.oData = formatPattern_Number1(fValue1);
		}

		//[Saturation] 彩度
		public void createDisplayValue_SaturationColor(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			// Saturation compares with the clamped shooting value like contrast does.
			float fValue1 = Math.Min(Math.Max(stAdjust.srSaturationColor, fSaturationColorMin), fSaturationColorMax);
			float? fValue2 = null;
			if (shootingAdjust != null)
			{
				fValue2 = 0;
				StructAdjustmentParametersFloat shootValue = (StructAdjustmentParametersFloat)shootingAdjust;
				fValue2 = Math.Min(Math.Max(shootValue.srSaturationColor, fSaturationColorMin), fSaturationColorMax);
			}
			Row.DisplayItem.oData = formatPattern_Number2(fValue1, fValue2);
		}

		//[Sharpness] シャープネス
		public void createDisplayValue_SharpnessColor(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			// Sharpness compares with the clamped shooting value like contrast does.
			float fValue1 = Math.Min(Math.Max(stAdjust.srSharpnessColor, fSharpnessColorMin), fSharpnessColorMax);
			float? fValue2 = null;
			if (shootingAdjust != null)
			{
				fValue2 = 0;
				StructAdjustmentParametersFloat shootValue = (StructAdjustmentParametersFloat)shootingAdjust;
				fValue2 = Math.Min(Math.Max(shootValue.srSharpnessColor, fSharpnessColorMin), fSharpnessColorMax);
			}
			Row.DisplayItem.oData = formatPattern_Number2(fValue1, fValue2);
		}

		//[Fill LightColor] フィルライト
		public void createDisplayValue_X3FillLightColor(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			// Clamped to the fill-light range, which is ±5 until Capability supplies other bounds.
			float fValue1 = Math.Min(Math.Max(stAdjust.srX3FillLightColor, fX3FillLightColorMin), fX3FillLightColorMax);
			Row.DisplayItem.oData = formatPattern_Number1(fValue1);
		}

		//[Exposure Mono] 露出
		public void createDisplayValue_ExposureMono(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			// Monochrome exposure uses the monochrome range and has no ex- comparison.
			float fValue1 = Math.Min(Math.Max(stAdjust.srExposureMonochrome, fExposureMonochromeMin), fExposureMonochromeMax);
			Row.DisplayItem.oData = formatPattern_Number1(fValue1);
		}

		//[Contrast Mono] モノクロ コントラスト
		public void createDisplayValue_ContrastMono(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			// Monochrome contrast clamps both sides to the monochrome range before comparing them.
			float fValue1 = Math.Min(Math.Max(stAdjust.srContrastMonochrome, fContrastMonochromeMin), fContrastMonochromeMax);
			float? fValue2 = null;
			if (shootingAdjust != null)
			{
				fValue2 = 0;
				StructAdjustmentParametersFloat shootValue = (StructAdjustmentParametersFloat)shootingAdjust;
				fValue2 = Math.Min(Math.Max(shootValue.srContrastMonochrome, fContrastMonochromeMin), fContrastMonochromeMax);
			}
			Row.DisplayItem.oData = formatPattern_Number2(fValue1, fValue2);
		}

		//[Shadow Mono] モノクロ シャドウ
		public void createDisplayValue_ShadowMono(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			// Monochrome shadow is clamped and signed only.
			float fValue1 = Math.Min(Math.Max(stAdjust.srShadowMonochrome, fShadowMonochromeMin), fShadowMonochromeMax);
			Row.DisplayItem.oData = formatPattern_Number1(fValue1);
		}

		//[Highlight Mono] モノクロ ハイライト
		public void createDisplayValue_HighlightMono(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			// Monochrome highlight is clamped and signed only.
			float fValue1 = Math.Min(Math.Max(stAdjust.srHighlightMonochrome, fHighlightMonochromeMin), fHighlightMonochromeMax);
			Row.DisplayItem.oData = formatPattern_Number1(fValue1);
		}

		//[Sharpness Mono] モノクロ シャープネス
		public void createDisplayValue_SharpnessMono(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			// Monochrome sharpness clamps both sides to the monochrome range before comparing
			// them.
			float fValue1 = Math.Min(Math.Max(stAdjust.srSharpnessMonochrome, fSharpnessMonochromeMin), fSharpnessMonochromeMax);
			float? fValue2 = null;
			if (shootingAdjust != null)
			{
				fValue2 = 0;
				StructAdjustmentParametersFloat shootValue = (StructAdjustmentParametersFloat)shootingAdjust;
				fValue2 = Math.Min(Math.Max(shootValue.srSharpnessMonochrome, fSharpnessMonochromeMin), fSharpnessMonochromeMax);
			}
			Row.DisplayItem.oData = formatPattern_Number2(fValue1, fValue2);
		}

		//[Fill LightMono] フィルライト
		public void createDisplayValue_X3FillLightMono(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			// Monochrome fill light is clamped to its wider range and signed.
			float fValue1 = Math.Min(Math.Max(stAdjust.srX3FillLightMonochrome, fX3FillLightMonochromeMin), fX3FillLightMonochromeMax);
			Row.DisplayItem.oData = formatPattern_Number1(fValue1);
		}

		//[HighlightPxcel] Highlight Pixcel
		public void createDisplayValue_HighlightPxcel(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			// Any non-zero switch shows "ON". Zero shows SWITCH_OFF, whose text matches
			// ONOFF_STRING[false].
			if (stAdjust.bColorHPCorrectionSwitch != 0)
			{
				Row.DisplayItem.oData = ONOFF_STRING[true];
			}
			else
			{
				Row.DisplayItem.oData = LanveNor.Ui.Common.PhotoInfoDisplayFormat.SWITCH_OFF;
			}
		}


		//[HighlightPixcelX3F] Highlight Pixcel x
		public void createDisplayValue_HighlightPixcelX3F(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			// Process mode 0 selects the colour switch, and any other value the monochrome one.
			float value = stAdjust.eProcessMode == 0 ? stAdjust.bColorHPCorrectionSwitch : stAdjust.bMonochromeHPCorrectionSwitch;
			// Without a shooting struct, ex_value copies value, so no ex- part can appear.
			float ex_value = stAdjust.eProcessMode == 0 ? (shootingAdjust?.bColorHPCorrectionSwitch ?? value) : (shootingAdjust?.bMonochromeHPCorrectionSwitch ?? value);

			Row.DisplayItem.oData = ONOFF_STRING[(value != 0)];
			// The comparison is shown only for files whose DataFormat is listed in
			// ShowShootingHighlightPxcelCameraNames.
			if (ShowShootingHighlightPxcelCameraNames.Contains(m_ImageFileInfo.DataFormat) && value != ex_value)
			{
				Row.DisplayItem.oData += String.Format(" (ex- {0})", ONOFF_STRING[(ex_value != 0)]);
			}
		}

		//[HighlightPxcelBW] Highlight Pixcel BW
		public void createDisplayValue_HighlightPxcelBW(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			// Same ON/OFF rule as the colour switch, applied to the monochrome switch.
			if (stAdjust.bMonochromeHPCorrectionSwitch != 0)
			{
				Row.DisplayItem.oData = ONOFF_STRING[true];
			}
			else
			{
				Row.DisplayItem.oData = LanveNor.Ui.Common.PhotoInfoDisplayFormat.SWITCH_OFF;
			}
		}

		//[GCRemoval Color] GC（グレーカードカラー）
		public void createDisplayValue_GCRemovalColor(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			// Any non-zero grey-card removal value shows "ON".
			if (stAdjust.usGCRemovalColor != 0)
			{
				Row.DisplayItem.oData = ONOFF_STRING[true];
			}
			else
			{
				Row.DisplayItem.oData = LanveNor.Ui.Common.PhotoInfoDisplayFormat.SWITCH_OFF;
			}
		}

		//[ToneCurvePresetName] トーンカーブ
		public void createDisplayValue_ToneCurvePresetName(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			// The curve mode comes from the colour or monochrome field, chosen by process mode,
			// and is matched exactly against each preset's eCurveMode.
			float curveMode =
				stAdjust.eProcessMode == 0 ?
				stAdjust.eToneurveEditorStringColor : stAdjust.eToneurveEditorStringMonochrome;

			var data = Const.TONE_CURVE_PRESET_DATA_MAP.Find(preset => (int)preset.eCurveMode == curveMode);
			// An unmatched mode falls back to the STR_DISP_1053 key. Either result is then looked
			// up again through getStringText.
			string curveModeText = data == null ?
				StringTextEnums.STR_DISP_1053.ToString() : data.GetText();

			// The STR_DISP_1052 label and the curve name are joined with no separator.
			Row.DisplayItem.oData = getStringText(StringTextEnums.STR_DISP_1052.ToString())
				+ getStringText(curveModeText);
		}

		//[ToneCurveRange] レンジ範囲切り替え
		public void createDisplayValue_ToneCurveRange(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			float value1 = 0;
			float value2 = 0;
			float value3 = 0;
			float value4 = 0;
			// Mode 0 uses the colour range sliders, and any other mode the monochrome ones.
			if (stAdjust.eProcessMode == 0)
			{
				value1 = stAdjust.usToneCurveEditorRangeSlider2nd;
				value2 = stAdjust.usToneCurveEditorRangeSlider3rd;
				value3 = stAdjust.usToneCurveEditorRangeSlider4th;
				value4 = stAdjust.usToneCurveEditorRangeSlider5th;
			}
			else
			{
				value1 = stAdjust.usToneCurveEditorRangeSlider2ndMonochrome;
				value2 = stAdjust.usToneCurveEditorRangeSlider3rdMonochrome;
				value3 = stAdjust.usToneCurveEditorRangeSlider4thMonochrome;
				value4 = stAdjust.usToneCurveEditorRangeSlider5thMonochrome;
			}

			// A zero 5th slider marks the range as unset and shows "-". The 5th value is never
			// displayed itself.
			if (value4 == 0)
			{
				Row.DisplayItem.oData = INVALID_STRING;
				return;
			}

			string ToneCurveRange = getStringText(StringTextEnums.STR_DISP_1051.ToString());
			// For example, sliders of 64, 128 and 192 give the label plus "64/128/192", using each
			// float's default ToString.
			Row.DisplayItem.oData =
				 ToneCurveRange + value1.ToString() + "/" + value2.ToString() + "/" + value3.ToString();
		}

		//[ToneCurveShadow] Shadow
		public void createDisplayValue_ToneCurveShadow(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			// Both colour and monochrome values are passed, and the helper picks one by process
			// mode.
			Row.DisplayItem.oData = createDisplayValue_ToneCurveTones(
				StringTextEnums.STR_DISP_1054, stAdjust.srShadowCurve, stAdjust.srToneCurveEditorShadowMonochrome, stAdjust);
		}

		//[ToneCurveDark] Dark
		public void createDisplayValue_ToneCurveDark(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			// Dark uses the same helper, so it shares the 5th-slider gate.
			Row.DisplayItem.oData = createDisplayValue_ToneCurveTones(
				StringTextEnums.STR_DISP_1055, stAdjust.srDarkCurve, stAdjust.srToneCurveEditorDarkMonochrome, stAdjust);
		}

		//[ToneCurveLight] Light
		public void createDisplayValue_ToneCurveLight(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			// Light uses the same helper and gate.
			Row.DisplayItem.oData = createDisplayValue_ToneCurveTones(
				StringTextEnums.STR_DISP_1056, stAdjust.srLightCurve, stAdjust.srToneCurveEditorLightMonochrome, stAdjust);
		}

		//[ToneCurveHighLight] HighLight
		public void createDisplayValue_ToneCurveHighLight(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			// Highlight uses the same helper and gate.
			Row.DisplayItem.oData = createDisplayValue_ToneCurveTones(
				StringTextEnums.STR_DISP_1057, stAdjust.srHighlightCurve, stAdjust.srToneCurveEditorHighlightMonochrome, stAdjust);
		}

		/// <summary>
		/// Shows "-" when the current mode's 5th range slider is zero. Otherwise it shows the label
		/// and the value with two decimals; for example 0.5 gives "label 0.50".
		/// </summary>
		private string createDisplayValue_ToneCurveTones(
			StringTextEnums title, float adjustColor, float adjustMono, StructAdjustmentParametersFloat adjustParam)
		{
			float adjustValue;
			float adjuseRange;

			if (adjustParam.eProcessMode == 0)
			{
				adjuseRange = adjustParam.usToneCurveEditorRangeSlider5th;
				adjustValue = adjustColor;
			}
			else
			{
				adjuseRange = adjustParam.usToneCurveEditorRangeSlider5thMonochrome;
				adjustValue = adjustMono;
			}

			if (adjuseRange == 0)
			{
				return LanveNor.Ui.Common.PhotoInfoDisplayFormat.INVALID_STRING;
			}
			return formatPattern_SubTitleValue(title, "{0} {1:f2}", adjustValue);
		}

		//[HighlightBlendLevelColor] ハイライトブレンディングレベル
		public void createDisplayValue_HighlightBlendLevelColor(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			// The value is hidden only when three things are all true: the process version is
			// non-zero, the row's capability maximum numerator is zero, and the version is below
			// PROCESS_VERSION_5_00. A version of 0 always shows the value.
			float value = stAdjust.srHighlightCorrection;
			if (stAdjust.eProcessVersion != 0 &&
				Row.Capability.srHighlightCorrectionMax.slNum == 0 &&
				stAdjust.eProcessVersion < PROCESS_VERSION_5_00)
			{
				value = float.NaN;
			}

			// A shown value is signed with one decimal, for example 1.5 gives "+1.5". NaN shows
			// "-".
			Row.DisplayItem.oData = formatPattern_Number1(value);
		}

		//[ColorAdjust Color] カラー調整
		public void createDisplayValue_ColorAdjustColor(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			//値の存在チェック
			string displayData = INVALID_STRING;
			// Non-BRIREREL JPEGs always show "-". All three gains must be numbers before any
			// formatting.
			if ((!bNotBrirerelJpeg))
			{
				// float.Equals treats NaN as equal to NaN, unlike ==, so this is how unset gains
				// are detected.
				if (!stAdjust.usColorAdjustRed.Equals(float.NaN) && !stAdjust.usColorAdjustGreen.Equals(float.NaN) && !stAdjust.usColorAdjustBlue.Equals(float.NaN))
				{
					FColorFloat adjustColorData = new FColorFloat();
					adjustColorData.R = stAdjust.usColorAdjustRed;
					adjustColorData.G = stAdjust.usColorAdjustGreen;
					adjustColorData.B = stAdjust.usColorAdjustBlue;

					// The three gains go through formatPattern_ColorRGBA, which turns them into
					// labelled colour-compensation text.
					displayData = formatPattern_ColorRGBA(adjustColorData);

					// An empty result from the formatter still shows "-".
					if (string.IsNullOrEmpty(displayData))
					{
						displayData = INVALID_STRING;
					}

					//採用値がある場合
					if (shootingAdjust != null)
					{
						StructAdjustmentParametersFloat sad = (StructAdjustmentParametersFloat)shootingAdjust;
						// The ex- part needs all three shooting gains to be present and at least
						// one to differ by value from the adjusted gains.
						if (!sad.usColorAdjustRed.Equals(float.NaN) && !sad.usColorAdjustGreen.Equals(float.NaN) && !sad.usColorAdjustBlue.Equals(float.NaN))
						{
							if (((object)stAdjust.usColorAdjustRed).Equals(sad.usColorAdjustRed) == false ||
								((object)stAdjust.usColorAdjustGreen).Equals(sad.usColorAdjustGreen) == false ||
								((object)stAdjust.usColorAdjustBlue).Equals(sad.usColorAdjustBlue) == false)
							{
								FColorFloat shootingAdjustColorData = new FColorFloat();
								sad = (StructAdjustmentParametersFloat)shootingAdjust;
								shootingAdjustColorData.R = sad.usColorAdjustRed;
								shootingAdjustColorData.G = sad.usColorAdjustGreen;
								shootingAdjustColorData.B = sad.usColorAdjustBlue;

								string exData = formatPattern_ColorRGBA(shootingAdjustColorData);

								// An empty shooting text becomes "-" inside the suffix.
								if (string.IsNullOrEmpty(exData))
								{
									exData = INVALID_STRING;
								}

								displayData += string.Format(" (ex- {0})", exData);
							}
						}
					}
				}
			}
			Row.DisplayItem.oData = displayData;
		}

		//[NoiseReductionLumaColor]ノイズリダクション 輝度:カラー
		public void createDisplayValue_NoiseReductionLumaColor(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			float value1 = stAdjust.srLumaNoiseColor;
			// Luma noise is hidden for non-BRIREREL JPEGs, and for low ISO on older process versions
			// (see checkIsoSpeed).
			if (bNotBrirerelJpeg || !checkIsoSpeed((EProcessVersion)stAdjust.eProcessVersion, (uint)stAdjust.ulIsoSpeed))
			{
				value1 = float.NaN;
			}

			// A NaN value renders as "label -" through formatPattern_SubTitleValue. Otherwise the
			// value has two decimals, for example "label 0.50".
			string strDisp = formatPattern_SubTitleValue(StringTextEnums.STR_DISP_1024, FORMAT_NOISEREDUCTION, value1);
			Row.DisplayItem.oData = strDisp;
		}

		public void createDisplayValue_DistortionLensProfile(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			// These are lifted comparisons. With no shooting struct the nullable switch is null,
			// and "> 0" yields false.
			bool shootAdjust = ((stAdjust.eProcessMode == 0 ? shootingAdjust?.bDistortionProfileSwitchColor : shootingAdjust?.bDistortionProfileSwitchMonochrome) > 0);
			bool adjust = ((stAdjust.eProcessMode == 0 ? stAdjust.bDistortionProfileSwitchColor : stAdjust.bDistortionProfileSwitchMonochrome) > 0);

			string title = getStringText(StringTextEnums.STR_DISP_1058.ToString());

			if (shootingAdjust == null)//[Shooting Adjust]採用値がない時
			{
				// With no shooting struct, the row is the title, the adjusted state, and "
				// (ex--)".
				Row.DisplayItem.oData = title + ONOFF_STRING[adjust] + string.Format(FORMAT_EX, INVALID_STRING);
			}
			else if (shootAdjust == adjust)
			{
				// Equal switch states show only the adjusted state after the title.
				Row.DisplayItem.oData = title + ONOFF_STRING[adjust];
			}
			else
			{
				// Different states add the shooting state, for example title + "ON (ex-OFF)".
				Row.DisplayItem.oData = title + ONOFF_STRING[adjust] + string.Format(FORMAT_EX, ONOFF_STRING[shootAdjust]);
			}
		}


		public void createDisplayValue_DistortionValue(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			// The value appears when the adjusted switch is on or when there is no shooting
			// struct. Otherwise the row shows "-".
			bool adjust = ((stAdjust.eProcessMode == 0 ? stAdjust.bDistortionProfileSwitchColor : stAdjust.bDistortionProfileSwitchMonochrome) > 0);
			float distortionValue = stAdjust.eProcessMode == 0 ? stAdjust.srDistortionProfileControlColor : stAdjust.srDistortionProfileControlMonochrome;

			// FORMAT_FIRST_DECIMAL_NOSUB gives one decimal with no label, for example -3 shows
			// "-3.0".
			string adjustValueText = adjust || shootingAdjust == null ? String.Format(FORMAT_FIRST_DECIMAL_NOSUB, distortionValue) : INVALID_STRING;

			Row.DisplayItem.oData = adjustValueText;
		}


		//[NoiseReductionChromaColor] ノイズリダクション 色:カラー
		public void createDisplayValue_NoiseReductionChromaColor(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			// Chroma noise uses the same JPEG and ISO gate as luma noise.
			float value = stAdjust.srChromaNoiseColor;
			if (bNotBrirerelJpeg || !checkIsoSpeed((EProcessVersion)stAdjust.eProcessVersion, (uint)stAdjust.ulIsoSpeed))
			{
				value = float.NaN;
			}

			string strDisp = formatPattern_SubTitleValue(StringTextEnums.STR_DISP_1036, FORMAT_NOISEREDUCTION, value);
			Row.DisplayItem.oData = strDisp;
		}

		//[NoiseReductionBandingColor] ノイズリダクション バンディング低減: カラー
		public void createDisplayValue_NoiseReductionBandingColor(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			// Banding is hidden for non-BRIREREL JPEGs, for process version 0, and for versions
			// below PROCESS_VERSION_5_00 whose capability maximum numerator is zero.
			float value1 = stAdjust.srBandingNoiseColor;
			if (bNotBrirerelJpeg)
			{
				value1 = float.NaN;
			}
			else if (stAdjust.eProcessVersion != 0)
			{
				if (stAdjust.eProcessVersion < PROCESS_VERSION_5_00 &&
					Row.Capability.srBandingNoiseColorMax.slNum == 0)
				{
					value1 = float.NaN;
				}
			}
			else
			{
				value1 = float.NaN;
			}

			string strDisp = formatPattern_SubTitleValue(StringTextEnums.STR_DISP_1063, FORMAT_NOISEREDUCTION, value1);
			Row.DisplayItem.oData = strDisp;
		}

		//[DistortionLensProfileTag] 歪曲収差補正 レンズプロファイル
		public void createDisplayValue_DistortionLensProfileTag(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			//プロセスモードをタグ情報から判定しtagIDを決める
			EmTagID tagID = decideProcessModeFromTag(EmTagID.DISTORTION_PROFILE_SWITCH, EmTagID.DISTORTION_PROFILE_SWITCH_MONO);

			//値の存在チェック
			byte displayData = 0;
			// The switch tag is read from the file. decideProcessModeFromTag picks the monochrome
			// tag when the gain-map mode bit says so.
			string distortionLensProfileData = getStringText(StringTextEnums.STR_DISP_1058.ToString());
			if (m_ImageFileInfo.getTagValue(tagID, ref displayData) != Manager.FileIOManager.EmReturn.OK)
			{
				// A tag that does not read OK shows the label followed by "-".
				Row.DisplayItem.oData = distortionLensProfileData + INVALID_STRING;
				return;
			}
			// The read state appears only inside the ex- wrapper, for example label + " (ex-ON)";
			// no adjusted state precedes it.
			Row.DisplayItem.oData = distortionLensProfileData + String.Format(FORMAT_EX, ONOFF_STRING[displayData > 0]);
		}

		//[DistortionProfileControlTag] 歪曲収差補正 補正値
		public void createDisplayValue_DistortionProfileControlTag(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			// The row stays "-" unless the switch tag reads as non-zero and item 1 holds something
			// other than "-".
			Row.DisplayItem.oData = INVALID_STRING;
			EmTagID tagID = decideProcessModeFromTag(EmTagID.DISTORTION_PROFILE_SWITCH, EmTagID.DISTORTION_PROFILE_SWITCH_MONO);
			byte checkFlg = 0;
			if (m_ImageFileInfo.getTagValue(tagID, ref checkFlg) == Manager.FileIOManager.EmReturn.OK)
			{
				if (checkFlg != 0)
				{
					if (Row.RowItems.Count >= 2 &&
						Row.RowItems[1] != null &&
						Row.RowItems[1].oData != null &&
						!Row.RowItems[1].oData.Equals(INVALID_STRING))
					{
						// The stored value is turned into a float by the exposure-comp conversion
						// and shown with one decimal.
						Row.DisplayItem.oData = formatPattern_FirstDecimal(FORMAT_FIRST_DECIMAL_NOSUB, m_Conv.getStringFromInt_ExposureComp(Row.RowItems[1].oData, Row.RowItems[1].uiId));
					}
				}
			}
		}

		//[ColorAbberationCorrectionLenzTag]
		public void createDisplayValue_ColorAbberationCorrectionLenzTag(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			// Empty strings in item 1 are rejected too, unlike in the neighbouring tag rows.
			Row.DisplayItem.oData = INVALID_STRING;

			if (Row.RowItems.Count >= 2 &&
				Row.RowItems[1] != null &&
				Row.RowItems[1].oData != null &&
				!Row.RowItems[1].oData.Equals(INVALID_STRING) &&
				!Row.RowItems[1].oData.Equals(""))
			{
				Row.DisplayItem.oData = formatPattern_FirstDecimal(FORMAT_FIRST_DECIMAL_NOSUB, m_Conv.getStringFromInt_ExposureComp(Row.RowItems[1].oData, Row.RowItems[1].uiId));
			}
		}

		//[Balance]
		public void createDisplayValue_ColorAbberationCorrectionLenzBalanceTag(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			// Shows the label and "-" unless item 1 is present and the adjusted aberration switch
			// is above 1.
			string strCamControl = getStringText(StringTextEnums.STR_DISP_1064.ToString());

			Row.DisplayItem.oData = strCamControl + INVALID_STRING;

			if (Row.RowItems.Count >= 2 &&
				Row.RowItems[1] != null &&
				Row.RowItems[1].oData != null &&
				!Row.RowItems[1].oData.Equals(INVALID_STRING) &&
				stAdjust.eColorAberrationSwitch > 1)
			{
				Row.DisplayItem.oData = formatPattern_SubTitleValue(StringTextEnums.STR_DISP_1064, FORMAT_FIRST_DECIMAL_SUB, m_Conv.getStringFromInt_ExposureComp(Row.RowItems[1].oData, Row.RowItems[1].uiId));
			}
		}

		//	[SwitchRedChannel]
		public void createDisplayValue_ColorAbberationCorrectionRedChannelTag(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			// Shows the label and the value with one decimal, or a bare "-" with no label when
			// item 1 is not usable.
			Row.DisplayItem.oData = INVALID_STRING;

			if (Row.RowItems.Count >= 2 &&
				Row.RowItems[1] != null &&
				Row.RowItems[1].oData != null &&
				!Row.RowItems[1].oData.Equals(INVALID_STRING))
			{
				Row.DisplayItem.oData = formatPattern_SubTitleValue(StringTextEnums.STR_DISP_1073, FORMAT_FIRST_DECIMAL_SUB, m_Conv.getStringFromInt_ExposureComp(Row.RowItems[1].oData, Row.RowItems[1].uiId));
			}
		}

		//	[SwitchBlueChannel]
		public void createDisplayValue_ColorAbberationCorrectionBlueChannelTag(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			// Same rule as the red channel row, with the blue label.
			Row.DisplayItem.oData = INVALID_STRING;

			if (Row.RowItems.Count >= 2 &&
				Row.RowItems[1] != null &&
				Row.RowItems[1].oData != null &&
				!Row.RowItems[1].oData.Equals(INVALID_STRING))
			{
				Row.DisplayItem.oData = formatPattern_SubTitleValue(StringTextEnums.STR_DISP_1074, FORMAT_FIRST_DECIMAL_SUB, m_Conv.getStringFromInt_ExposureComp(Row.RowItems[1].oData, Row.RowItems[1].uiId));
			}
		}

		//	[Diffraction]
		public void createDisplayValue_DiffractionTag(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			// Convert.ToBoolean turns a non-zero number into ON. A string item must read true or
			// false, or the conversion throws.
			Row.DisplayItem.oData = INVALID_STRING;

			//値の存在チェック
			if (Row.RowItems.Count >= 2 &&
				Row.RowItems[1] != null &&
				Row.RowItems[1].oData != null &&
				!Row.RowItems[1].oData.Equals(INVALID_STRING))
			{
				Row.DisplayItem.oData = ONOFF_STRING[Convert.ToBoolean(Row.RowItems[1].oData)];
			}
		}

		//	[Lens]
		public void createDisplayValue_VignettingLensTag(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			//ラベル
			Row.DisplayItem.oData = getStringText(StringTextEnums.STR_DISP_1079.ToString()) + INVALID_STRING;

			//値の存在チェック
			if (Row.RowItems.Count >= 2 &&
				Row.RowItems[1] != null &&
				Row.RowItems[1].oData != null &&
				!Row.RowItems[1].oData.Equals(INVALID_STRING))
			{
				// The label is kept in both cases; only ON/OFF or "-" changes after it.
				Row.DisplayItem.oData = getStringText(StringTextEnums.STR_DISP_1079.ToString()) + ONOFF_STRING[Convert.ToBoolean(Row.RowItems[1].oData)];
			}
		}

		//	[Size]
		public void createDisplayValue_VignettingRadiusTag(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			//ラベル
			Row.DisplayItem.oData = getStringText(StringTextEnums.STR_DISP_1080.ToString()) + INVALID_STRING;

			//値の存在チェック
			if (Row.RowItems.Count >= 2 &&
				Row.RowItems[1] != null &&
				Row.RowItems[1].oData != null &&
				!Row.RowItems[1].oData.Equals(INVALID_STRING))
			{
				// Label and radius value with one decimal, or the label and "-".
				Row.DisplayItem.oData = formatPattern_SubTitleValue(StringTextEnums.STR_DISP_1080, FORMAT_FIRST_DECIMAL_SUB, m_Conv.getStringFromInt_ExposureComp(Row.RowItems[1].oData, Row.RowItems[1].uiId));
			}
		}

		//	[Amount]
		public void createDisplayValue_VignettingAmountTag(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			//ラベル
			Row.DisplayItem.oData = getStringText(StringTextEnums.STR_DISP_1081.ToString()) + INVALID_STRING;

			//値の存在チェック
			if (Row.RowItems.Count >= 2 &&
				Row.RowItems[1] != null &&
				Row.RowItems[1].oData != null &&
				!Row.RowItems[1].oData.Equals(INVALID_STRING))
			{
				// Label and amount value with one decimal, or the label and "-".
				Row.DisplayItem.oData = formatPattern_SubTitleValue(StringTextEnums.STR_DISP_1081, FORMAT_FIRST_DECIMAL_SUB, m_Conv.getStringFromInt_ExposureComp(Row.RowItems[1].oData, Row.RowItems[1].uiId));
			}
		}

		//	[ColorShadingValid]
		public void createDisplayValue_ColorShadingValidTag(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			// Same ON/OFF rule as the diffraction tag row.
			Row.DisplayItem.oData = INVALID_STRING;

			if (Row.RowItems.Count >= 2 &&
				Row.RowItems[1] != null &&
				Row.RowItems[1].oData != null &&
				!Row.RowItems[1].oData.Equals(INVALID_STRING))
			{
				Row.DisplayItem.oData = ONOFF_STRING[Convert.ToBoolean(Row.RowItems[1].oData)];
			}
		}

		//	[Red]
		public void createDisplayValue_ColorShadingRedTag(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			// Red and blue both go through the shared slider helper, which reads the same switch
			// tag for both colours.
			Row.DisplayItem.oData = createDisplayValue_ColorShadingSliderCommon(Row, StringTextEnums.STR_DISP_1083);
		}

		//	[Blue]
		public void createDisplayValue_ColorShadingBlueTag(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			Row.DisplayItem.oData = createDisplayValue_ColorShadingSliderCommon(Row, StringTextEnums.STR_DISP_1084);
		}

		/// <summary>
		/// Returns the label and "-" unless the shading switch tag reads non-zero and item 1 holds
		/// a value. The value is then shown with one decimal after the label.
		/// </summary>
		public string createDisplayValue_ColorShadingSliderCommon(PhotoInfoData Row, StringTextEnums title)
		{
			StringTxtData colorshadingSliderValue = Utilities.Utility.GetStringTxt4Control(title.ToString());

			//ラベル
			string displaydata = colorshadingSliderValue.Text + INVALID_STRING;

			//プロセスモードをタグ情報から判定しtagIDを決める
			EmTagID tagID = decideProcessModeFromTag(EmTagID.SHADING_CORRECTION_RED, EmTagID.SHADING_CORRECTION_RED_MONO);

			//値の存在チェック
			byte switchValue = 0;
			// The switch is the red-named tag pair for either colour, chosen between colour and
			// monochrome by the gain-map mode bit.
			if (m_ImageFileInfo.getTagValue(tagID, ref switchValue) == Manager.FileIOManager.EmReturn.OK)
			{
				if (switchValue != 0)
				{

					if (Row.RowItems.Count >= 2 &&
						Row.RowItems[1] != null &&
						Row.RowItems[1].oData != null &&
						!Row.RowItems[1].oData.Equals(INVALID_STRING))
					{
						displaydata = formatPattern_SubTitleValue(title, FORMAT_FIRST_DECIMAL_SUB,
							m_Conv.getStringFromInt_ExposureComp(Row.RowItems[1].oData, Row.RowItems[1].uiId));
					}
				}
			}

			return displaydata;
		}

		//[ResidualNoiseColor]Residualノイズ低減
		public void createDisplayValue_ResidualNoiseColor(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			// Hidden for non-BRIREREL JPEGs, for process version 0, and for versions below
			// PROCESS_VERSION_5_00 whose capability maximum numerator is zero. A shown value has
			// two decimals and no label.
			float value = stAdjust.srResidualColor;
			if (bNotBrirerelJpeg)
			{
				value = float.NaN;
			}
			else if (stAdjust.eProcessVersion != 0)
			{
				if (stAdjust.eProcessVersion < PROCESS_VERSION_5_00 &&
					Row.Capability.srResidualColorMax.slNum == 0)
				{
					value = float.NaN;
				}
			}
			else
			{
				value = float.NaN;
			}

			Row.DisplayItem.oData = formatPattern_f2(value);
		}

		//[NoiseReductionLumaMono] ノイズリダクション輝度:Monochrome
		public void createDisplayValue_NoiseReductionLumaMono(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			// Only the JPEG flag hides monochrome luma noise; this row has no ISO check, unlike
			// the colour row.
			float value = stAdjust.srLumaNoiseMonochrome;
			if (bNotBrirerelJpeg)
			{
				value = float.NaN;
			}

			string strDisp = formatPattern_SubTitleValue(StringTextEnums.STR_DISP_1024, FORMAT_NOISEREDUCTION, value);
			Row.DisplayItem.oData = strDisp;
		}

		//[NoiseReductionBandingMono] ノイズリダクション バンディング低減: Monochrome
		public void createDisplayValue_NoiseReductionBandingMono(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			// Process version 0 is not tested on its own here. It is below PROCESS_VERSION_5_00,
			// so it hides the value only when the capability numerator is zero.
			float value1 = stAdjust.srBandingNoiseMonochrome;
			if (bNotBrirerelJpeg)
			{
				value1 = float.NaN;
			}
			else if (stAdjust.eProcessVersion < PROCESS_VERSION_5_00 &&
				Row.Capability.srBandingNoiseMonochromeMax.slNum == 0)
			{
				value1 = float.NaN;
			}

			string strDisp = formatPattern_SubTitleValue(StringTextEnums.STR_DISP_1063, FORMAT_NOISEREDUCTION, value1);
			Row.DisplayItem.oData = strDisp;
		}

		//[ResidualNoiseMono] Residualノイズ低減: Monochrome
		public void createDisplayValue_ResidualNoiseMono(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			// Residual monochrome follows the same two rules as banding monochrome and shows two
			// decimals with no label.
			float value = stAdjust.srResidualMonochrome;
			if (bNotBrirerelJpeg)
			{
				value = float.NaN;
			}
			else if (stAdjust.eProcessVersion < PROCESS_VERSION_5_00 &&
				Row.Capability.srResidualMonochromeMax.slNum == 0)
			{
				value = float.NaN;
			}

			Row.DisplayItem.oData = formatPattern_f2(value);
		}

		//[ColorAbberationProfileColor] 収差補正 レンズプロファイル補正
		public void createDisplayValue_ColorAbberationCorrectionLenzColor(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			// Switch 0 shows "label OFF". Otherwise the value appears only when the switch is
			// exactly 2; any other switch gives "label -".
			float value1 = stAdjust.srColorAberrationProfile;
			float adjustFlg = stAdjust.eColorAberrationSwitch;
			string strDisp = null;
			if ((int)adjustFlg == 0)
			{
				string strTemp = getStringText(StringTextEnums.STR_DISP_1026.ToString());
				strDisp = string.Format(FORMAT_NODATA, strTemp, LanveNor.Ui.Common.PhotoInfoDisplayFormat.SWITCH_OFF);
			}
			else
			{
				strDisp = formatPattern_SubTitleValueCheckFlgEQ(StringTextEnums.STR_DISP_1026, FORMAT_COLORABBERATION, value1, adjustFlg, 2);
			}
			Row.DisplayItem.oData = strDisp;
		}

		/// <summary>
		/// 収差補正項目の表示値生成ロジック(採用値との比較あり)
		/// </summary>
		public string createDisplayValue_ColorAbberationCorrectionCommonLogic(
			StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust,
			Func<string> valueShotOnAdjustOn,
			Func<string> valueShotOnAdjustOff,
			Func<string> valueShotOffAdjustOn,
			Func<string> valueShotOffAdjustOff,
			Func<string> valueShotInvalid,
			bool isLensprofile)
		{
			//採用値がない場合
			if (shootingAdjust == null)
			{
				// With no shooting struct, the invalid text is returned whatever the adjusted
				// switch holds.
				return valueShotInvalid?.Invoke();
			}

			//補正有効とみなすスイッチ値
			float[] validSwitches = new float[] { 3, isLensprofile ? 2 : 1 };
			// A switch counts as on when it is 3 or, for lens-profile rows, 2, and otherwise 1.
			// For example, on a lens-profile row an adjusted 2 and a shooting 1 select
			// valueShotOffAdjustOn.
			bool adjust = Array.IndexOf(validSwitches, stAdjust.eColorAberrationSwitch) >= 0;
			bool shootAdjust = Array.IndexOf(validSwitches, shootingAdjust.Value.eColorAberrationSwitch) >= 0;

			// Each of the four pairings returns its own delegate's text, and a null delegate
			// yields null.
			if (adjust && shootAdjust)
			{
				return valueShotOnAdjustOn?.Invoke();
			}
			if (adjust && !shootAdjust)
			{
				return valueShotOffAdjustOn?.Invoke();
			}
			if (!adjust && shootAdjust)
			{
				return valueShotOnAdjustOff?.Invoke();
			}
			return valueShotOffAdjustOff?.Invoke();
		}

		//[ColorAbberationCorrectionLensProfileValid] レンズプロファイルを適用する　有効/無効
		public void createDisplayValue_ColorAbberationCorrectionLensProfileValid(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			// Here adjust and shootAdjust use "> 1", so switches 2 and 3 read as ON.
			string title = getStringText(StringTextEnums.STR_DISP_1058.ToString());
			bool adjust = stAdjust.eColorAberrationSwitch > 1;
			bool shootAdjust = shootingAdjust != null ? shootingAdjust.Value.eColorAberrationSwitch > 1 : false;
			// Mixed states add the shooting state, for example title + "ON (ex-OFF)". A missing
			// shooting struct gives title + "-".
			Row.DisplayItem.oData = createDisplayValue_ColorAbberationCorrectionCommonLogic(stAdjust, shootingAdjust,
				() => { return title + ONOFF_STRING[adjust]; },
				() => { return title + ONOFF_STRING[adjust] + string.Format(FORMAT_EX, ONOFF_STRING[shootAdjust]); },
				() => { return title + ONOFF_STRING[adjust] + string.Format(FORMAT_EX, ONOFF_STRING[shootAdjust]); },
				() => { return title + ONOFF_STRING[adjust]; },
				() => { return title + INVALID_STRING; },
				true);
		}

		//[ColorAbberationCorrectionLensProfileValue] レンズプロファイル値
		public void createDisplayValue_ColorAbberationCorrectionLensProfileValue(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			// The profile value shows with one decimal only when the adjusted switch counts as on.
			// Otherwise the row shows "-".
			float adjustLensValue = stAdjust.srColorAberrationProfile;
			Row.DisplayItem.oData = createDisplayValue_ColorAbberationCorrectionCommonLogic(stAdjust, shootingAdjust,
				() => { return adjustLensValue.ToString("F1"); },
				() => { return INVALID_STRING; },
				() => { return adjustLensValue.ToString("F1"); },
				() => { return INVALID_STRING; },
				() => { return INVALID_STRING; },
				true);
		}

		//[ColorAbberationCorrectionBalance] バランス
		public void createDisplayValue_ColorAbberationCorrectionBalance(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			string title = getStringText(StringTextEnums.STR_DISP_1064.ToString());

			//table存在チェック
			ClassDllCapabilityData capabilityData = Main.MainProcess.MainProcess.getInstance().getClassDllCapabilityData(m_ImageFileInfo);
			// A capability table whose maximum, minimum and step numerators are all zero has no
			// balance control, so the row shows the label and "-".
			if (capabilityData.srColorAberrationControlMax.slNum == 0 &&
				capabilityData.srColorAberrationControlMin.slNum == 0 &&
				capabilityData.srColorAberrationControlStep.slNum == 0)
			{
				Row.DisplayItem.oData = title + INVALID_STRING;
				return;
			}

			// Shown with one decimal when the adjusted switch counts as on, otherwise the label
			// and "-".
			float adjustBalanceValue = stAdjust.srColorAberrationControl;
			Row.DisplayItem.oData = createDisplayValue_ColorAbberationCorrectionCommonLogic(stAdjust, shootingAdjust,
				() => { return title + adjustBalanceValue.ToString("F1"); },
				() => { return title + INVALID_STRING; },
				() => { return title + adjustBalanceValue.ToString("F1"); },
				() => { return title + INVALID_STRING; },
				() => { return title + INVALID_STRING; },
				true);
		}

		//[ColorAbberationCorrectionLenzProfileManual] 手動補正　有効/無効
		public void createDisplayValue_ColorAbberationCorrectionLenzProfileManual(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			string title = getStringText(StringTextEnums.STR_DISP_1075.ToString());
			// Manual counts as on for any positive switch except 2, such as 1 or 3. All four
			// pairings return the same text, so the shooting state matters only when it is absent.
			bool adjustmanualValue = stAdjust.eColorAberrationSwitch > 0 && stAdjust.eColorAberrationSwitch != 2;
			Row.DisplayItem.oData = createDisplayValue_ColorAbberationCorrectionCommonLogic(stAdjust, shootingAdjust,
				() => { return title + ONOFF_STRING[adjustmanualValue]; },
				() => { return title + ONOFF_STRING[adjustmanualValue]; },
				() => { return title + ONOFF_STRING[adjustmanualValue]; },
				() => { return title + ONOFF_STRING[adjustmanualValue]; },
				() => { return title + INVALID_STRING; },
				false);
		}

		//[ColorAbberationCorrectionRedChannel] 収差補正 Rチャンネル
		public void createDisplayValue_ColorAbberationCorrectionRedChannel(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			// Because isLensprofile is false, the red value shows with one decimal when the
			// adjusted switch is 1 or 3.
			string title = getStringText(StringTextEnums.STR_DISP_1073.ToString());
			float adjustRedChValue = stAdjust.srColorAberrationRed;
			Row.DisplayItem.oData = createDisplayValue_ColorAbberationCorrectionCommonLogic(stAdjust, shootingAdjust,
				() => { return title + adjustRedChValue.ToString("F1"); },
				() => { return title + INVALID_STRING; },
				() => { return title + adjustRedChValue.ToString("F1"); },
				() => { return title + INVALID_STRING; },
				() => { return title + INVALID_STRING; },
				false);
		}

		//[ColorAbberationCorrectionBlueChannel] 収差補正 Bチャンネル
		public void createDisplayValue_ColorAbberationCorrectionBlueChannel(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			// The blue channel follows the same switch rule as red.
			string title = getStringText(StringTextEnums.STR_DISP_1074.ToString());
			float adjustBlueChValue = stAdjust.srColorAberrationBlue;
			Row.DisplayItem.oData = createDisplayValue_ColorAbberationCorrectionCommonLogic(stAdjust, shootingAdjust,
				() => { return title + adjustBlueChValue.ToString("F1"); },
				() => { return title + INVALID_STRING; },
				() => { return title + adjustBlueChValue.ToString("F1"); },
				() => { return title + INVALID_STRING; },
				() => { return title + INVALID_STRING; },
				false);
		}

		//[ColorAbberationProfileColor_NODATA] 収差補正 レンズプロファイル補正(no data)
		public void createDisplayValue_ColorAbberationCorrectionLenzColor_NODATA(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			// Always "label -".
			string strDisp = dformatPattern_SubTitleValue_NODATA(StringTextEnums.STR_DISP_1026);
			Row.DisplayItem.oData = strDisp;
		}

		//[ColorAbberationManualColor] 収差補正 手動補正
		public void createDisplayValue_ColorAbberationCorrectionManualColor(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			float red = stAdjust.srColorAberrationRed;
			float blue = stAdjust.srColorAberrationBlue;
			float adjustFlg = stAdjust.eColorAberrationSwitch;
			string strDisp = null;
			// Switch 0 keeps the localized text up to and including its first colon and adds "
			// OFF". With no colon the prefix is empty, and only " OFF" remains.
			if ((int)adjustFlg == 0)
			{
				string strTemp = getStringText(StringTextEnums.STR_DISP_1027.ToString());
				string strResult = "";
				int posColon = strTemp.IndexOf(':');
				posColon = posColon < 0 ? 0 : posColon + 1;
				strResult = strTemp.Substring(0, posColon);
				strDisp = strResult + " " + LanveNor.Ui.Common.PhotoInfoDisplayFormat.SWITCH_OFF;
			}
			else
			{
				string strTemp = getStringText(StringTextEnums.STR_DISP_1027.ToString());
				// Values are filled in only for a switch of exactly 1. A switch of 3, or a NaN
				// red, falls through to "-" in both slots.
				if (!red.Equals(float.NaN) && !adjustFlg.Equals(float.NaN) && (int)adjustFlg == 1)
				{
					strDisp = string.Format(strTemp, red, blue);
				}
				if (string.IsNullOrEmpty(strDisp))
				{
					strDisp = string.Format(strTemp, INVALID_STRING, INVALID_STRING);
				}
			}
			Row.DisplayItem.oData = strDisp;
		}

		//[ColorAbberationManualColor_NODATA] 収差補正 手動補正(no data)
		public void createDisplayValue_ColorAbberationCorrectionManualColor_NODATA(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			string adjust = getStringText(StringTextEnums.STR_DISP_1027.ToString());
			// The localized text is a two-slot format, and both slots get "-".
			string strDisp = string.Format(adjust, INVALID_STRING, INVALID_STRING);
			Row.DisplayItem.oData = strDisp;
		}

		//[ColorAbberationCorrectionLensProfileValidJPEG] レンズプロファイルを適用する　有効/無効
		public void createDisplayValue_ColorAbberationCorrectionLensProfileValidJPEG(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			// The label is followed by ON for a switch above 1, otherwise OFF.
			Row.DisplayItem.oData = getStringText(StringTextEnums.STR_DISP_1058.ToString());
			bool flg = stAdjust.eColorAberrationSwitch > 1;
			Row.DisplayItem.oData = Row.DisplayItem.oData?.ToString() + (stAdjust.eColorAberrationSwitch != float.NaN ? ONOFF_STRING[flg] : INVALID_STRING);
		}

		public void createDisplayValue_ColorAbberationCorrectionLensProfileValueJPEG(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			// JPEG rows have no shooting comparison: the profile value shows with one decimal when
			// the switch is above 1, otherwise "-".
			Row.DisplayItem.oData =
				createDisplayValue_ColorAbberationCorrectionCommonLogicJPEG(
				   stAdjust, stAdjust.srColorAberrationProfile,
				   () => { return stAdjust.srColorAberrationProfile.ToString("F1"); },
				   () => { return INVALID_STRING; },
					true);
		}

		public void createDisplayValue_ColorAbberationCorrectionLenzProfileManualJPEG(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			// Manual is ON for a switch of 1 or 3.
			Row.DisplayItem.oData = getStringText(StringTextEnums.STR_DISP_1075.ToString());

			//プロファイル補正が手動のかどうかを見て表示欄の値を切り替えている
			bool flg = stAdjust.eColorAberrationSwitch == 1 || stAdjust.eColorAberrationSwitch == 3;
			Row.DisplayItem.oData = Row.DisplayItem.oData?.ToString() + (stAdjust.eColorAberrationSwitch != float.NaN ? ONOFF_STRING[flg] : INVALID_STRING);
		}

		//[ColorAbberationCorrectionRedChannelJPEG] 収差補正 Rチャンネル
		public void createDisplayValue_ColorAbberationCorrectionRedChannelJPEG(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			// The red value shows with one decimal for a switch of 1 or 3, otherwise the title and
			// "-".
			string title = getStringText(StringTextEnums.STR_DISP_1073.ToString());
			Row.DisplayItem.oData =
				createDisplayValue_ColorAbberationCorrectionCommonLogicJPEG(
				   stAdjust, stAdjust.srColorAberrationRed,
				   () => { return title + stAdjust.srColorAberrationRed.ToString("F1"); },
				   () => { return title + INVALID_STRING; },
					false);
		}

		//[ColorAbberationCorrectionBlueChannelJPEG] 収差補正 Bチャンネル
		public void createDisplayValue_ColorAbberationCorrectionBlueChannelJPEG(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			// The blue value follows the same switch rule as red. The label is looked up inside
			// each delegate.
			Row.DisplayItem.oData =
				createDisplayValue_ColorAbberationCorrectionCommonLogicJPEG(
				   stAdjust, stAdjust.srColorAberrationBlue,
				   () => { return getStringText(StringTextEnums.STR_DISP_1074.ToString()) + stAdjust.srColorAberrationBlue.ToString("F1"); },
				   () => { return getStringText(StringTextEnums.STR_DISP_1074.ToString()) + INVALID_STRING; },
					false);
		}

		/// <summary>
		/// Chooses between two texts from the adjusted switch alone: above 1 for lens-profile rows,
		/// and 1 or 3 otherwise.
		/// </summary>
		public string createDisplayValue_ColorAbberationCorrectionCommonLogicJPEG(
		   StructAdjustmentParametersFloat stAdjust, float value,
		   Func<string> valueShotOffAdjustOn,
		   Func<string> valueShotInvalid,
		   bool isLensprofile)
		{
			//JPEGは採用値との比較なしで調整値のみで判定する
			bool flg = isLensprofile ?
				stAdjust.eColorAberrationSwitch > 1 :
				stAdjust.eColorAberrationSwitch == 1 || stAdjust.eColorAberrationSwitch == 3;
			if (flg && value != float.NaN)
			{
				return valueShotOffAdjustOn();
			}
			else
			{
				return valueShotInvalid();
			}
		}

		public void createDisplayValue_Diffraction(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			string strDisp = String.Empty;
			// The adjusted state comes from the colour or monochrome switch, chosen by process
			// mode, and the shooting state uses the same mode. Only a difference adds " (ex- ON)"
			// or " (ex- OFF)".
			bool bAdjust
				= ((stAdjust.eProcessMode == 0 ? stAdjust.bDiffractionSwitchColor : stAdjust.bDiffractionSwitchMonochrome) > 0);
			strDisp = ONOFF_STRING[bAdjust];
			if (shootingAdjust != null)
			{
				bool bShootAdjust = ((stAdjust.eProcessMode == 0 ? shootingAdjust.Value.bDiffractionSwitchColor : shootingAdjust.Value.bDiffractionSwitchMonochrome) > 0);
				if (bAdjust.CompareTo(bShootAdjust) != 0)
				{
					strDisp += string.Format(" (ex- {0})", ONOFF_STRING[bShootAdjust]);
				}
			}

			Row.DisplayItem.oData = strDisp;
		}

		//[VignettingLens] ヴィネッティング　レンズ補正
		public void createDisplayValue_VignettingLens(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			// With no shooting struct, both lifted comparisons give false, so the helper takes a
			// shooting-off branch.
			String title = getStringText(StringTextEnums.STR_DISP_1079.ToString());
			bool adjust = ((stAdjust.eProcessMode == 0 ? stAdjust.bVignettingProfileSwitchColor : stAdjust.bVignettingProfileSwitchMonochrome) > 0);
			bool shootingAdjustValue = ((stAdjust.eProcessMode == 0 ? shootingAdjust?.bVignettingProfileSwitchColor : shootingAdjust?.bVignettingProfileSwitchMonochrome) > 0);
			// The second and third texts carry the shooting state in an ex- part. Equal states
			// show only the adjusted state.
			Row.DisplayItem.oData = createDisplayValue_ConditionProcess(stAdjust, shootingAdjust,
				stAdjust.bVignettingProfileSwitchColor, stAdjust.bVignettingProfileSwitchMonochrome, shootingAdjust?.bVignettingProfileSwitchColor, shootingAdjust?.bVignettingProfileSwitchMonochrome, () =>
			{
				return title + ONOFF_STRING[adjust];
			},
				() =>
				{
					return title + ONOFF_STRING[adjust] + string.Format(FORMAT_EX, ONOFF_STRING[shootingAdjustValue]);
				},
				() =>
				{
					return title + ONOFF_STRING[adjust] + string.Format(FORMAT_EX, ONOFF_STRING[shootingAdjustValue]);
				},
				() =>
				{
					return title + ONOFF_STRING[adjust];
				});
		}

		//[Size] ヴィネッティング	
		public void createDisplayValue_VignettingRadius(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			string displayFormat = getStringText(StringTextEnums.STR_DISP_1080.ToString());
			// There is no switch or shooting check: the current mode's radius always shows with
			// one decimal after the label.
			float adjust = stAdjust.eProcessMode == 0 ? stAdjust.srVignettingManualRadiusColor : stAdjust.srVignettingManualRadiusMonochrome;
			Row.DisplayItem.oData = displayFormat + adjust.ToString("F1");
		}

		//[Amount] ヴィネッティング
		public void createDisplayValue_VignettingAmount(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			// The amount always shows with one decimal after the label, whatever the switches
			// hold.
			float adjust = stAdjust.eProcessMode == 0 ? stAdjust.srVignettingManualAmountColor : stAdjust.srVignettingManualAmountMonochrome;
			string title = getStringText(StringTextEnums.STR_DISP_1081.ToString());
			Row.DisplayItem.oData = title + adjust.ToString("F1");
		}

		/// <summary>
		/// お試し条件付き項目の表示値生成ロジック
		/// </summary>
		/// <param name="stAdjust">adjust構造体</param>
		/// <param name="shootingAdjust">shooting構造体</param>
		/// <param name="valueShotOffAdjustOff">shooting OFFでadjust OFFの表示文字列</param>
		/// <param name="valueShotOffAdjustOn">shooting OFFでadjust ONの表示文字列</param>
		/// <returns>判定結果から取得した表示文字列</returns>
		private string createDisplayValue_ConditionProcess(
			StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust,
			float adjustColor, float adjustMono, float? shootColor, float? shootMono,
			Func<string> valueShotOnAdjustOn,
			Func<string> valueShotOnAdjustOff,
			Func<string> valueShotOffAdjustOn,
			Func<string> valueShotOffAdjustOff)
		{
			//処理が終わったらValue系関数内で書き換えているので変換不要

			//modeに基づいて色を分ける
			bool adjust = ((stAdjust.eProcessMode == 0 ? adjustColor : adjustMono) > 0);
			// shootColor and shootMono are nullable, so a missing shooting struct makes
			// shootAdjust false and sends the call to the shooting-off texts.
			bool shootAdjust = ((stAdjust.eProcessMode == 0 ? shootColor : shootMono) > 0);
			// There are four outcomes; for example, adjusted on with shooting off returns
			// valueShotOffAdjustOn.
			if (shootAdjust)
			{
				if (!adjust)
				{
					return valueShotOnAdjustOff();
				}
				else
				{
					return valueShotOnAdjustOn();
				}
			}
			else
			{
				if (!adjust)
				{
					return valueShotOffAdjustOff();
				}
				else
				{
					return valueShotOffAdjustOn();
				}
			}
		}

		//[RedAdjust] カラーシェーディング	
		public void createDisplayValue_ColorShadingRed(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			// The title carries a trailing space, so values and "-" follow it directly.
			String title = getStringText(StringTextEnums.STR_DISP_1083.ToString()) + " ";
			float adjust = stAdjust.eProcessMode == 0 ? stAdjust.srShadingCorrectionRedColor : stAdjust.srShadingCorrectionRedMonochrome;
			float? shootingAdjustValue = stAdjust.eProcessMode == 0 ? shootingAdjust?.srShadingCorrectionRedColor : shootingAdjust?.srShadingCorrectionRedMonochrome;
			Row.DisplayItem.oData = createDisplayValue_ConditionProcess(stAdjust, shootingAdjust,
				stAdjust.bShadingCorrectionSwitchColor, stAdjust.bShadingCorrectionSwitchMonochrome, shootingAdjust?.bShadingCorrectionSwitchColor, shootingAdjust?.bShadingCorrectionSwitchMonochrome, () =>
			{
				// With both switches on, the values are compared, and the shooting value is added
				// only when they differ. For example, 1.5 against 2.0 gives title + "1.5 (ex-
				// 2.0)".
				if (adjust == shootingAdjustValue)
				{
					return title + adjust.ToString("F1");
				}
				else
				{
					return title + adjust.ToString("F1") + String.Format(FORMAT_EX, " " + ((float)shootingAdjustValue).ToString("f1"));
				}
			},
				() =>
				{
					// With shooting on and adjusted off, the row shows "-" and then the shooting
					// value in the ex- part.
					return title + INVALID_STRING + String.Format(FORMAT_EX, " " + ((float)shootingAdjustValue).ToString("f1"));
				},
				() =>
				{
					// With adjusted on and shooting off or missing, the row shows the value
					// followed by " (ex- -)".
					return title + adjust.ToString("F1") + string.Format(FORMAT_EX, " " + INVALID_STRING);
				},
				() =>
				{
					return title + INVALID_STRING;
				});
		}

		//[ColorShadingValid] カラーシェーディング		
		public void createDisplayValue_ColorShadingValid(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			// Plain ON/OFF, with the shooting state added when the two switches differ.
			bool adjust = ((stAdjust.eProcessMode == 0 ? stAdjust.bShadingCorrectionSwitchColor : stAdjust.bShadingCorrectionSwitchMonochrome) > 0);
			bool shootingAdjustValue = ((stAdjust.eProcessMode == 0 ? shootingAdjust?.bShadingCorrectionSwitchColor : shootingAdjust?.bShadingCorrectionSwitchMonochrome) > 0);
			Row.DisplayItem.oData = createDisplayValue_ConditionProcess(stAdjust, shootingAdjust,
				stAdjust.bShadingCorrectionSwitchColor, stAdjust.bShadingCorrectionSwitchMonochrome, shootingAdjust?.bShadingCorrectionSwitchColor, shootingAdjust?.bShadingCorrectionSwitchMonochrome,
				() => { return ONOFF_STRING[adjust]; },
				() => { return ONOFF_STRING[adjust] + String.Format(FORMAT_EX, ONOFF_STRING[shootingAdjustValue]); },
				() => { return ONOFF_STRING[adjust] + String.Format(FORMAT_EX, ONOFF_STRING[shootingAdjustValue]); },
				() => { return ONOFF_STRING[adjust]; });
		}

		//[BlueAdjust] カラーシェーディング
		public void createDisplayValue_ColorShadingBlue(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			// Same layout as the red row, using the blue values and the shared shading switches.
			String title = getStringText(StringTextEnums.STR_DISP_1084.ToString()) + " ";
			float adjust = stAdjust.eProcessMode == 0 ? stAdjust.srShadingCorrectionBlueColor : stAdjust.srShadingCorrectionBlueMonochrome;
			float? shootingAdjustValue = stAdjust.eProcessMode == 0 ? shootingAdjust?.srShadingCorrectionBlueColor : shootingAdjust?.srShadingCorrectionBlueMonochrome;
			Row.DisplayItem.oData = createDisplayValue_ConditionProcess(stAdjust, shootingAdjust,
				stAdjust.bShadingCorrectionSwitchColor, stAdjust.bShadingCorrectionSwitchMonochrome, shootingAdjust?.bShadingCorrectionSwitchColor, shootingAdjust?.bShadingCorrectionSwitchMonochrome, () =>
			{
				if (adjust == shootingAdjustValue)
				{
					return title + adjust.ToString("F1");
				}
				else
				{
					return title + adjust.ToString("F1") + string.Format(FORMAT_EX, " " + ((float)shootingAdjustValue).ToString("f1"));
				}
			},
				() =>
				{
					return title + INVALID_STRING + String.Format(FORMAT_EX, " " + ((float)shootingAdjustValue).ToString("f1"));
				},
				() =>
				{
					return title + adjust.ToString("F1") + string.Format(FORMAT_EX, " " + INVALID_STRING);
				},
				() =>
				{
					return title + INVALID_STRING;
				});
		}

		//[DefringeGreenHueX3F] フリンジ軽減
		public void createDisplayValue_DefringeGreenHueX3F(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			// The stored hue is doubled and divided by 100, so 50 becomes "1.00" with
			// FORMAT_DEFURINGE1. It is shown only when the defringe switch is 1 or 3.
			float value1 = (stAdjust.ssDefringeGreenHue * 2) / 100;
			float value2 = stAdjust.eDefringeSwitch;

			String displayData = formatPattern_SubTitleValueCheckFlgEQ3(StringTextEnums.STR_DISP_1044, FORMAT_DEFURINGE1, value1, value2, 1, 3);
			Row.DisplayItem.oData = displayData;
		}

		//[DefringeGreenHueX3F_NODATA] フリンジ軽減
		public void createDisplayValue_DefringeGreenHueX3F_NODATA(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			// Always "label -".
			String displayData = dformatPattern_SubTitleValue_NODATA(StringTextEnums.STR_DISP_1044);
			Row.DisplayItem.oData = displayData;
		}

		//[DefringeGreenRangeX3F] フリンジ軽減 G軸 閾値
		public void createDisplayValue_DefringeGreenRangeX3F(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			// The range is shown with one decimal when the switch is 1 or 3, otherwise "label -".
			float value1 = stAdjust.srDefringeGreenRange;
			float value2 = stAdjust.eDefringeSwitch;

			String displayData = formatPattern_SubTitleValueCheckFlgEQ3(StringTextEnums.STR_DISP_1045, FORMAT_DEFURINGE2, value1, value2, 1, 3);
			Row.DisplayItem.oData = displayData;
		}

		//[DefringeGreenRangeX3F_NODATA] フリンジ軽減 G軸 閾値
		public void createDisplayValue_DefringeGreenRangeX3F_NODATA(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			String displayData = dformatPattern_SubTitleValue_NODATA(StringTextEnums.STR_DISP_1045);
			Row.DisplayItem.oData = displayData;
		}

		//[DefringeGreenAmountX3F] フリンジ軽減
		public void createDisplayValue_DefringeGreenAmountX3F(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			// The amount is shown with one decimal when the switch is 1 or 3, otherwise "label -".
			float value1 = stAdjust.srDefringeGreenFuzziness;
			float value2 = stAdjust.eDefringeSwitch;

			String displayData = formatPattern_SubTitleValueCheckFlgEQ3(StringTextEnums.STR_DISP_1046, FORMAT_DEFURINGE2, value1, value2, 1, 3);
			Row.DisplayItem.oData = displayData;
		}

		//[DefringeGreenAmountX3F_NODATA] フリンジ軽減
		public void createDisplayValue_DefringeGreenAmountX3F_NODATA(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			String displayData = dformatPattern_SubTitleValue_NODATA(StringTextEnums.STR_DISP_1046);
			Row.DisplayItem.oData = displayData;
		}

		//[DefringeMagentaHueX3F] フリンジ軽減 しきい値
		public void createDisplayValue_DefringeMagentaHueX3F(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			// Magenta rows accept switches 2 or 3, unlike the green rows, which accept 1 or 3.
			float value1 = (stAdjust.ssDefringeMagentaHue * 2) / 100;
			float value2 = stAdjust.eDefringeSwitch;  // オートONは、自動のとき有効。マニュアル以外はOFFになる
			float? value3 = null;
			float? value4 = null;
			// For X3F file versions at or above 262145, and for JPEG, shooting values feed the ex-
			// part. For other files value3 and value4 stay null, and no ex- part appears.
			if (262145 <= stAdjust.uiX3FileVersion ||       //存在チェック
				m_ImageFileInfo.FileType == Manager.FileIOManager.EmFileType.JPEG ||
                m_ImageFileInfo.FileType == Manager.FileIOManager.EmFileType.JPEG)
			{
				if (shootingAdjust != null)
				{
					StructAdjustmentParametersFloat spfValues = (StructAdjustmentParametersFloat)shootingAdjust;
					value3 = spfValues.ssDefringeMagentaHue * 2 / 100;  // 0-100の範囲を0-2へ変換
					value4 = spfValues.eDefringeSwitch;
				}
				else
				{
					// Without a shooting struct, the adjusted value moves to the ex- side and the
					// adjusted side becomes NaN. A scaled hue of 1 with switch 2 therefore shows
					// "label - (ex- 1)".
					value3 = value1;
					value4 = value2;

					value1 = value2 = float.NaN;           // 調整値欄は「なし」を表示させる
				}
			}

			String displayData = formatPattern_SubTitleValueCheckFlgEQ2(StringTextEnums.STR_DISP_1044, FORMAT_DEFURINGE1, value1, value3, value2, 2, 3, value4);
			Row.DisplayItem.oData = displayData;
		}


		//[DefringeMagentaHueX3F_NODATA] フリンジ軽減 しきい値
		public void createDisplayValue_DefringeMagentaHueX3F_NODATA(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			String displayData = dformatPattern_SubTitleValue_NODATA(StringTextEnums.STR_DISP_1044);
			Row.DisplayItem.oData = displayData;
		}

		//[DefringeMagentaRangeX3F] フリンジ軽減 M軸 範囲
		public void createDisplayValue_DefringeMagentaRangeX3F(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			// Same rules as the magenta hue row, without the rescaling.
			float value1 = stAdjust.srDefringeMagentaRange;
			float value2 = stAdjust.eDefringeSwitch;  // オートONは、自動のとき有効。マニュアル以外はOFFになる
			float? value3 = null;
			float? value4 = null;
			if (262145 <= stAdjust.uiX3FileVersion ||           //存在チェック
				m_ImageFileInfo.FileType == Manager.FileIOManager.EmFileType.JPEG ||
                m_ImageFileInfo.FileType == Manager.FileIOManager.EmFileType.JPEG)
			{
				if (shootingAdjust != null)
				{
					StructAdjustmentParametersFloat spfValues = (StructAdjustmentParametersFloat)shootingAdjust;
					value3 = spfValues.srDefringeMagentaRange;
					value4 = spfValues.eDefringeSwitch;
				}
				else
				{
					value3 = value1;
					value4 = value2;

					value1 = value2 = float.NaN;    // 調整値欄は「なし」を表示させる
				}
			}

			String displayData = formatPattern_SubTitleValueCheckFlgEQ2(StringTextEnums.STR_DISP_1045, FORMAT_DEFURINGE2, value1, value3, value2, 2, 3, value4);
			Row.DisplayItem.oData = displayData;
		}

		//[DefringeMagentaRangeX3F_NODATA] フリンジ軽減 M軸 範囲
		public void createDisplayValue_DefringeMagentaRangeX3F_NODATA(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			String displayData = dformatPattern_SubTitleValue_NODATA(StringTextEnums.STR_DISP_1045);
			Row.DisplayItem.oData = displayData;
		}

		//[DefringeMagentaAmountX3F] フリンジ軽減
		public void createDisplayValue_DefringeMagentaAmountX3F(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			// Same rules as the magenta hue row, using the fuzziness values with no rescaling.
			float value1 = stAdjust.srDefringeMagentaFuzziness;
			float value2 = stAdjust.eDefringeSwitch;  // オートONは、自動のとき有効。マニュアル以外はOFFになる
			float? value3 = null;
			float? value4 = null;

			if (262145 <= stAdjust.uiX3FileVersion ||           //存在チェック
				m_ImageFileInfo.FileType == Manager.FileIOManager.EmFileType.JPEG ||
                m_ImageFileInfo.FileType == Manager.FileIOManager.EmFileType.JPEG)
			{
				if (shootingAdjust != null)
				{
					StructAdjustmentParametersFloat spfValues = (StructAdjustmentParametersFloat)shootingAdjust;
					value3 = spfValues.srDefringeMagentaFuzziness;
					value4 = spfValues.eDefringeSwitch;
				}
				else
				{
					value3 = value1;
					value4 = value2;

					value1 = value2 = float.NaN;    // 調整値欄は「なし」を表示させる
				}
			}

			String displayData = formatPattern_SubTitleValueCheckFlgEQ2(StringTextEnums.STR_DISP_1046, FORMAT_DEFURINGE2, value1, value3, value2, 2, 3, value4);
			Row.DisplayItem.oData = displayData;
		}

		//[包括ロジック] HDR方式判定表示
		public void createDisplayValue_HDR_GainMap(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			// Without image info, the row is left untouched.
			if (m_ImageFileInfo != null)
			{
				UInt32 value = 0;
				// value starts at 0, so if the read leaves it unset, the prohibition bit is clear
				// and the sensor check runs.
				m_ImageFileInfo.getTagValue(Manager.FileIOManager.EmTagID.EDIT_COLORMODE_GAIN_MAP, ref value);
				string data;
				if ((value & 0x2000) != 0)		// ゲインマップ禁止フラグ
				{
					data = getStringText(StringTextEnums.STR_DISP_1085.ToString());
				}
				else
				{
					UInt16[] sensor = new UInt16[4];
					// Only the first sensor entry is examined: 8 selects STR_DISP_1086, and
					// anything else shows "-".
					m_ImageFileInfo.getTagValue(Manager.FileIOManager.EmTagID.HDR_EXPO_SENSOR, ref sensor);
					if (sensor[0] == 8)		// 8 VALID_SENSOR_LOW
					{
						data = getStringText(StringTextEnums.STR_DISP_1086.ToString());
					}
					else
					{
						data = INVALID_STRING;
					}
				}
				Row.DisplayItem.oData = data;
			}
		}

		//[DefringeMagentaAmountX3F_NODATA] フリンジ軽減
		public void createDisplayValue_DefringeMagentaAmountX3F_NODATA(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			String displayData = dformatPattern_SubTitleValue_NODATA(StringTextEnums.STR_DISP_1046);
			Row.DisplayItem.oData = displayData;
		}

		//[AspectRatioX3F] 撮影画面比 X3F
		public void createDisplayValue_AspectRatioX3F(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			//トリミング4値より撮影設定を導出する
			E_ASPECT_RATIO_SETTING aspectType = E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_UNKNOWN;
			// The aspect setting is recovered from the four trim values, using a lookup chosen by
			// the file's DataFormat.
			aspectType = GetAspectRatioSetting(
				(ushort)stAdjust.usTrimmingLeft,
				(ushort)stAdjust.usTrimmingTop,
				(ushort)stAdjust.usTrimmingRight,
				(ushort)stAdjust.usTrimmingBottom
				);

			// formatPattern_AspectRatio treats 3:2 as unknown before its table lookup.
			string strAspect = formatPattern_AspectRatio(aspectType);
			//採用値に結果を入れ替えかつ採用値に画面比データが存在する場合
			if (shootingAdjust != null)
			{
				StructAdjustmentParametersFloat shootingAdjustStruct = (StructAdjustmentParametersFloat)shootingAdjust;
				E_ASPECT_RATIO_SETTING shootingAdjustType = E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_UNKNOWN;
				shootingAdjustType = GetAspectRatioSetting(
					(ushort)shootingAdjustStruct.usTrimmingLeft,
					(ushort)shootingAdjustStruct.usTrimmingTop,
					(ushort)shootingAdjustStruct.usTrimmingRight,
					(ushort)shootingAdjustStruct.usTrimmingBottom
					);

				// Only the right and bottom trims are compared, so a change limited to the left or
				// top adds no ex- part.
				if ((stAdjust.usTrimmingRight != shootingAdjustStruct.usTrimmingRight) || (stAdjust.usTrimmingBottom != shootingAdjustStruct.usTrimmingBottom))
				{
					string exdata = formatPattern_AspectRatio(shootingAdjustType);
					strAspect += string.Format(" (ex- {0})", exdata);
				}
			}

			Row.DisplayItem.oData = strAspect;
		}

		//[AspectRatioJPEG] 撮影画面比	
		public void createDisplayValue_AspectRatioJPEG(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			// A non-empty string in item 1 is shown as it is.
			string displaydata = INVALID_STRING;

			//値の存在チェック
			if (Row.RowItems.Count >= 2 &&
				Row.RowItems[1] != null &&
				Row.RowItems[1].oData != null)
			{
				// for Source JPEG 縦横比文字列をそのまま表示させる
				string strValue = Row.RowItems[1].oData as string;
				if (!String.IsNullOrEmpty(strValue))
				{
					displaydata = strValue;
				}
				else
				{
					// Byte値で色空間タグの値を持つ場合は一旦独自形式に変換する
					byte[] byte3 = new byte[3];
					// Otherwise item 1 must be a boxed byte; the cast throws for other types.
					byte aspecyCode = (byte)Row.RowItems[1].oData;

					// When the JPEG colour-space extension tag reads OK, a third byte equal to 1
					// marks vertical trimming, and the JPEG aspect code is converted to the
					// adjustment enum. Otherwise the raw code is cast as it is.
					if (m_ImageFileInfo.getTagValue(EmTagID.COLORSPACE_JPEG_EXT, ref byte3) == Manager.FileIOManager.EmReturn.OK && byte3.Length >= 3)
					{
						bool isVerticalTrimming = (byte3[2] == 0x01);
						aspecyCode = (byte)LanveNorUtility.changeAspectRatioJpegToAdjustParam((E_JPEG_ASPECT_RATIO_SETTING)aspecyCode, isVerticalTrimming);
					}
					E_ASPECT_RATIO_SETTING aspectType = (E_ASPECT_RATIO_SETTING)aspecyCode;
					displaydata = formatPattern_AspectRatio(aspectType);
				}
			}
			Row.DisplayItem.oData = displaydata;
		}

		//[AspectRatioFromEnum] 撮影画面比
		public void createDisplayValue_AspectRatioFromEnum(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			string strAspect = string.Empty;
			// The enum is compared as an int with the stored value; no match shows "-".
			var data = Const.ASPECT_STRING_DATAS.Find(date => (int)date.Aspect == stAdjust.eAspectRatioEnum);
			strAspect = data == null ?
				INVALID_STRING : getStringText(data.AspectString);

			//採用値が存在する場合
			if (shootingAdjust != null)
			{
				var shootData = Const.ASPECT_STRING_DATAS.Find(date => (int)date.Aspect == shootingAdjust.Value.eAspectRatioEnum);
				// The ex- part appears when the shooting aspect is known and either its string key
				// differs or the adjusted aspect is unknown.
				if (shootData != null && (data == null || data.AspectString.CompareTo(shootData.AspectString) != 0))
				{
					strAspect += string.Format(" (ex- {0})", getStringText(shootData.AspectString));
				}
			}

			Row.DisplayItem.oData = strAspect;
		}

		//[ColorSpaceJPEG] カラースペース
		public void createDisplayValue_ColorSpaceJPEG(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			// Any non-null item 1 is shown through ToString.
			string displaydata = INVALID_STRING;

			//値の存在チェック
			if (Row.RowItems.Count >= 2 &&
				Row.RowItems[1] != null &&
				Row.RowItems[1].oData != null)
			{
				displaydata = Row.RowItems[1].oData.ToString();
			}
			Row.DisplayItem.oData = displaydata;
		}

		//[QualityJPEG] jpeg品質
		public void createDisplayValue_QualityJPEG(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			string displaydata = INVALID_STRING;

			//値の存在チェック
			if (Row.RowItems.Count >= 2 &&
				Row.RowItems[1] != null &&
				Row.RowItems[1].oData != null)
			{
				displaydata = Row.RowItems[1].oData.ToString();
				string replaceString = displaydata;
				// Every "Qual:" is removed, then every "JPEG ". For example, "Qual:JPEG Fine"
				// becomes "Fine".
				replaceString = displaydata.Replace("Qual:", "");
				if (replaceString.Contains("JPEG "))
				{
					replaceString = replaceString.Replace("JPEG ", "");
				}
				displaydata = replaceString;
			}
			Row.DisplayItem.oData = displaydata;
		}

		//[ToneCurvePresetNameTag] トーンカーブプレビュー
		public void createDisplayValue_ToneCurvePresetNameTag(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			//displayDataの初期値決定
			Row.DisplayItem.oData = INVALID_STRING;

			//値の存在チェック
			if (Row.RowItems.Count >= 2 &&
				Row.RowItems[1] != null &&
				Row.RowItems[1].oData != null &&
				!Row.RowItems[1].oData.Equals(INVALID_STRING))
			{
				//カーブモードの値を変換する処理が入っているので先に取る
				float value1 = m_Conv.getStringFromInt_ExposureComp(Row.RowItems[1].oData, Row.RowItems[1].uiId);
				// Same preset lookup as the struct-based row, but the mode comes from item 1
				// through the exposure-comp conversion.
				var data = Const.TONE_CURVE_PRESET_DATA_MAP.Find(preset => (int)preset.eCurveMode == value1);
				string curveModeText = data == null ?
					StringTextEnums.STR_DISP_1053.ToString() : data.GetText();

				Row.DisplayItem.oData = getStringText(StringTextEnums.STR_DISP_1052.ToString())
					+ getStringText(curveModeText);
				return;
			}
		}

		//[ToneCurveRangeJPEG] レンジ範囲切り替えスイッチ
		public void createDisplayValue_ToneCurveRangeJPEG(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			//displayDataの初期値決定
			Row.DisplayItem.oData = INVALID_STRING;

			//値の存在チェック
			if (Row.RowItems.Count >= 2 &&
				Row.RowItems[1] != null &&
				Row.RowItems[1].oData != null &&
				!Row.RowItems[1].oData.Equals(INVALID_STRING))
			{
				string ToneCurveRangeTag = getStringText(StringTextEnums.STR_DISP_1051.ToString());
				// Item 1 is appended as text after the range label.
				Row.DisplayItem.oData = ToneCurveRangeTag + Row.RowItems[1].oData?.ToString();
				return;
			}
		}

		//[ToneCurveShadowJPEG] シャドウ
		public void createDisplayValue_ToneCurveShadowJPEG(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			//displayDataの初期値決定
			Row.DisplayItem.oData = INVALID_STRING;

			//値の存在チェック
			if (Row.RowItems.Count >= 2 &&
				Row.RowItems[1] != null &&
				Row.RowItems[1].oData != null &&
				!Row.RowItems[1].oData.Equals(INVALID_STRING))
			{
				float value1 = m_Conv.getStringFromInt_ExposureComp(Row.RowItems[1].oData, Row.RowItems[1].uiId);

				// Label and value with two decimals, for example "label -0.25".
				Row.DisplayItem.oData = formatPattern_SubTitleValue(StringTextEnums.STR_DISP_1054, "{0} {1:f2}", value1);
				return;
			}
		}

		//[ToneCurveDarkJPEG] ダーク
		public void createDisplayValue_ToneCurveDarkJPEG(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			//displayDataの初期値決定
			Row.DisplayItem.oData = INVALID_STRING;

			//値の存在チェック
			if (Row.RowItems.Count >= 2 &&
				Row.RowItems[1] != null &&
				Row.RowItems[1].oData != null &&
				!Row.RowItems[1].oData.Equals(INVALID_STRING))
			{
				// Label and value with two decimals, as in the shadow row.
				float value1 = m_Conv.getStringFromInt_ExposureComp(Row.RowItems[1].oData, Row.RowItems[1].uiId);
				Row.DisplayItem.oData = formatPattern_SubTitleValue(StringTextEnums.STR_DISP_1055, "{0} {1:f2}", value1);
				return;

			}
		}

		//[ToneCurveLightJPEG] ライト
		public void createDisplayValue_ToneCurveLightJPEG(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			//displayDataの初期値決定
			Row.DisplayItem.oData = INVALID_STRING;

			//値の存在チェック
			if (Row.RowItems.Count >= 2 &&
				Row.RowItems[1] != null &&
				Row.RowItems[1].oData != null &&
				!Row.RowItems[1].oData.Equals(INVALID_STRING))
			{
				// Label and value with two decimals, as in the shadow row.
				float value1 = m_Conv.getStringFromInt_ExposureComp(Row.RowItems[1].oData, Row.RowItems[1].uiId);
				Row.DisplayItem.oData = formatPattern_SubTitleValue(StringTextEnums.STR_DISP_1056, "{0} {1:f2}", value1);
				return;

			}
		}

		//[ToneCurveHighLightJPEG] ハイライト
		public void createDisplayValue_ToneCurveHighLightJPEG(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			//displayDataの初期値決定
			Row.DisplayItem.oData = INVALID_STRING;

			//値の存在チェック
			if (Row.RowItems.Count >= 2 &&
				Row.RowItems[1] != null &&
				Row.RowItems[1].oData != null &&
				!Row.RowItems[1].oData.Equals(INVALID_STRING))
			{
				// Label and value with two decimals, as in the shadow row.
				float value1 = m_Conv.getStringFromInt_ExposureComp(Row.RowItems[1].oData, Row.RowItems[1].uiId);
				Row.DisplayItem.oData = formatPattern_SubTitleValue(StringTextEnums.STR_DISP_1057, "{0} {1:f2}", value1);
				return;

			}
		}

		//[ToneCurveRangeTagJPEGMono] レンジ範囲切り替えスイッチ:Monochrome
		public void createDisplayValue_ToneCurveRangeJPEGMono(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			try
			{
				// The three display-range tags are read only when the luminance category tag
				// exists. Otherwise oData keeps whatever it already held.
				PhotoInfoTagValueIF Manager = new PhotoInfoTagValueIF(m_ImageFileInfo);
				Manager = new PhotoInfoTagValueIF(m_ImageFileInfo);
				if (m_ImageFileInfo.IfdInfo.list.ContainsKey((uint)EmTagID.TONE_CURVE_LUMINANCE_CATEGORY))
					//for trinity=sd-quattro最終版
				{

					// Each value is unboxed to ushort, so a null result or another type throws,
					// and the catch shows "-".
					ushort usValue1 = (ushort)Manager.getTagValueCustom(EmTagID.TONE_CURVE_DISPLAY_RANGE);
					ushort usValue2 = (ushort)Manager.getTagValueCustom(EmTagID.TONE_CURVE_DISPLAY_RANGE_MIDDLE_VALUE);
					ushort usValue3 = (ushort)Manager.getTagValueCustom(EmTagID.TONE_CURVE_DISPLAY_RANGE_MAX_VALUE);

					string ToneCurveRange = getStringText(StringTextEnums.STR_DISP_1051.ToString());
					Row.DisplayItem.oData =
						 ToneCurveRange + usValue1.ToString() + "/" + usValue2.ToString() + "/" + usValue3.ToString();
				}
			}
			catch
			{
				//displayDataの初期値決定
				Row.DisplayItem.oData = INVALID_STRING;
			}
		}

		//[ToneCurveShadowTagJPEGMono] シャドウ:Monochrome
		public void createDisplayValue_ToneCurveShadowJPEGMono(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			// SD QUATTRO最終版～
			uint key = (uint)EmTagID.TONE_CURVE_DEFINITION_SHADOW;

			// Reads the definition tag directly from the file instead of from the row items.
			Row.DisplayItem.oData = createDisplayValue_ToneCurveMonoSliderCommon(key, StringTextEnums.STR_DISP_1054);
		}

		//[ToneCurveDarkTagJPEGMono] ダーク:Monochrome
		public void createDisplayValue_ToneCurveDarkJPEGMono(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			// SD QUATTRO最終版～
			uint key = (uint)EmTagID.TONE_CURVE_DEFINITION_DARK;

			// Reads the dark definition tag through the shared helper.
			Row.DisplayItem.oData = createDisplayValue_ToneCurveMonoSliderCommon(key, StringTextEnums.STR_DISP_1055);
		}

		//[ToneCurveLightTagJPEGMono] ライト:Monochrome
		public void createDisplayValue_ToneCurveLightJPEGMono(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			// SD QUATTRO最終版～
			uint key = (uint)EmTagID.TONE_CURVE_DEFINITION_LIGHT;

			// Reads the light definition tag through the shared helper.
			Row.DisplayItem.oData = createDisplayValue_ToneCurveMonoSliderCommon(key, StringTextEnums.STR_DISP_1056);
		}

		//[ToneCurveHighLightTagJPEGMono] ハイライト:Monochrome
		public void createDisplayValue_ToneCurveHighLightJPEGMono(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			// SD QUATTRO最終版～
			uint key = (uint)EmTagID.TONE_CURVE_DEFINITION_HIGH;

			// Reads the high definition tag through the shared helper.
			Row.DisplayItem.oData = createDisplayValue_ToneCurveMonoSliderCommon(key, StringTextEnums.STR_DISP_1057);
		}

		public string createDisplayValue_ToneCurveMonoSliderCommon(uint tag, StringTextEnums title)
		{
			//ラベル
			string displaydata = INVALID_STRING;

			// Shows the label and a two-decimal value only when the tag exists with at least two
			// non-null values. Otherwise the result is a bare "-".
			if (m_ImageFileInfo.IfdInfo.list.ContainsKey(tag))
			{
				List<object> values = m_ImageFileInfo.IfdInfo.list[tag].Value;
				if (values != null && values.Count >= 2 &&
					values[0] != null && values[1] != null)
				{
					// Every element is unboxed to int, so a tag holding another type throws.
					int[] iValue = values.Select(x => (int)x).ToArray();
					float value1 = m_Conv.getStringFromInt_ExposureComp(iValue, tag);
					displaydata = formatPattern_SubTitleValue(title, "{0} {1:f2}", value1);
				}
			}

			return displaydata;
		}

		//[PPMode] 撮影設定モードJPEG
		public void createDisplayValue_PPSettingModeJPEG(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			//displayDataの初期値決定
			Row.DisplayItem.oData = INVALID_STRING;

			//値の存在チェック
			if (Row.RowItems.Count >= 2 &&
				Row.RowItems[1] != null &&
				Row.RowItems[1].oData != null)
			{
				// Item 1 is shown through ToString.
				Row.DisplayItem.oData = Row.RowItems[1].oData?.ToString();
			}
		}

		//[ColorMixingMono] モノクロ	
		public void createDisplayValue_BWColorMixingMono(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			string strDisp = INVALID_STRING;

			//table存在コチェック
			ClassDllCapabilityData capabilityData = Main.MainProcess.MainProcess.getInstance().getClassDllCapabilityData(m_ImageFileInfo);
			// All-zero mixing limits in the capability table mean there is no mixing control, so
			// the row shows "-".
			if (capabilityData.usColorMixingRedMax == 0 &&
				capabilityData.usColorMixingRedMin == 0 &&
				capabilityData.usColorMixingGreenMax == 0 &&
				capabilityData.usColorMixingGreenMin == 0 &&
				capabilityData.usColorMixingBlueMax == 0 &&
				capabilityData.usColorMixingBlueMin == 0)
			{
				Row.DisplayItem.oData = INVALID_STRING;
				return;
			}

			//値の存在チェック
			if (!stAdjust.usColorMixingRed.Equals(float.NaN) &&
				!stAdjust.usColorMixingGreen.Equals(float.NaN) &&
				!stAdjust.usColorMixingBlue.Equals(float.NaN))
			{
				// Gains are scaled by 100 and shown without decimals, so 1.25, 0.5 and 1 become
				// "R125 G50 B100".
				strDisp = string.Format(FORMAT_COLORMXINGMONO, stAdjust.usColorMixingRed * 100, stAdjust.usColorMixingGreen * 100, stAdjust.usColorMixingBlue * 100);  // 0.00～1.99の範囲を、0%～199%へ変換

				//採用値がある場合
				if (shootingAdjust != null)
				{
					StructAdjustmentParametersFloat sad = (StructAdjustmentParametersFloat)shootingAdjust;
					if (!sad.usColorMixingRed.Equals(float.NaN) &&
						!sad.usColorMixingGreen.Equals(float.NaN) &&
						!sad.usColorMixingBlue.Equals(float.NaN))
					{
						// The ex- part needs all three shooting gains to be present and at least
						// one to differ.
						if (((object)stAdjust.usColorMixingRed).Equals(sad.usColorMixingRed) == false ||
							((object)stAdjust.usColorMixingGreen).Equals(sad.usColorMixingGreen) == false ||
							((object)stAdjust.usColorMixingBlue).Equals(sad.usColorMixingBlue) == false)
						{
							string exdata =
								string.Format(FORMAT_COLORMXINGMONO, sad.usColorMixingRed * 100, sad.usColorMixingGreen * 100, sad.usColorMixingBlue * 100);  // 0.00～1.99の範囲を、0%～199%へ変換
							strDisp += string.Format(" (ex- {0})", exdata);
						}
					}
				}
			}
			Row.DisplayItem.oData = strDisp;
		}

		//[FilmGrainSizeMono] フィルムグレイン（モノクロのみ）
		public void createDisplayValue_BWFilmGrainSizeMono(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			float value = stAdjust.srFilmGrainSize;
			// A zero grain switch hides the size as "label -". Otherwise the size shows with one
			// decimal.
			if (stAdjust.usFilmGrainSwitch == 0)
			{
				value = float.NaN;
			}
			string strDisp = formatPattern_SubTitleValue(StringTextEnums.STR_DISP_1060, FORMAT_BWFILMGRAIN, value);
			Row.DisplayItem.oData = strDisp;
		}

		//[FilmGrainSizeMono_NODATA] フィルムグレイン（モノクロのみ）
		public void createDisplayValue_BWFilmGrainSizeMono_NODATA(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			//値の存在チェック
			string strDisp = dformatPattern_SubTitleValue_NODATA(StringTextEnums.STR_DISP_1060);
			Row.DisplayItem.oData = strDisp;
		}

		//[FilmGrainRoughnessMono] フィルムグレイン（モノクロのみ）
		public void createDisplayValue_BWFilmGrainRoughnessMono(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			// The roughness follows the same switch rule as the size.
			float value = stAdjust.srFilmGrainRoughness;
			if (stAdjust.usFilmGrainSwitch == 0)
			{
				value = float.NaN;
			}
			string strDisp = formatPattern_SubTitleValue(StringTextEnums.STR_DISP_1061, FORMAT_BWFILMGRAIN, value);
			Row.DisplayItem.oData = strDisp;
		}

		//[FilmGrainRoughnessMono_NODATA] フィルムグレイン（モノクロのみ）
		public void createDisplayValue_BWFilmGrainRoughnessMono_NODATA(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			//値の存在チェック
			String strDisp = dformatPattern_SubTitleValue_NODATA(StringTextEnums.STR_DISP_1061);
			Row.DisplayItem.oData = strDisp;
		}

		//[VignettingPositionMono] ヴィネッティング（モノクロのみ）
		public void createDisplayValue_VignettingPositionMono(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			float value = stAdjust.srVignettingEffectMidpoint;
			float adjustFlg = stAdjust.usVignettingEffectSwitch;
			// Shown with one decimal whenever the effect switch is not 0.
			String strDisp = formatPattern_SubTitleValueCheckFlgNOTEQ(StringTextEnums.STR_DISP_1066, FORMAT_BWVIGNETTING, value, adjustFlg, 0);
			Row.DisplayItem.oData = strDisp;
		}

		//[VignettingPositionMono_NODATA] ヴィネッティング（モノクロのみ）
		public void createDisplayValue_VignettingPositionMono_NODATA(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			//値の存在チェック
			string strDisp = dformatPattern_SubTitleValue_NODATA(StringTextEnums.STR_DISP_1066);
			Row.DisplayItem.oData = strDisp;
		}

		//[VignettingAdjustMono] ヴィネッティング（モノクロのみ）
		public void createDisplayValue_VignettingAdjustMono(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			float value = stAdjust.srVignettingEffectAmount;
			float adjustFlg = stAdjust.usVignettingEffectSwitch;
			// The amount follows the same rule as the position.
			String strDisp = formatPattern_SubTitleValueCheckFlgNOTEQ(StringTextEnums.STR_DISP_1067, FORMAT_BWVIGNETTING, value, adjustFlg, 0);
			Row.DisplayItem.oData = strDisp;
		}

		//[VignettingAdjustMono_NODATA] ヴィネッティング（モノクロのみ）
		public void createDisplayValue_VignettingAdjustMono_NODATA(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			//値の存在チェック
			String strDisp = dformatPattern_SubTitleValue_NODATA(StringTextEnums.STR_DISP_1067);
			Row.DisplayItem.oData = strDisp;
		}

		//[BWTorningColorNameTag] 調色項目
		public void createDisplayValue_BWTorningColorNameTag(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			//displayDataの初期値決定
			Row.DisplayItem.oData = INVALID_STRING;

			//値の存在チェック
			if (Row.RowItems.Count >= 3 &&
				Row.RowItems[1] != null && Row.RowItems[1].oData != null && !Row.RowItems[1].oData.Equals(INVALID_STRING) &&
				Row.RowItems[2] != null && Row.RowItems[2].oData != null && !Row.RowItems[2].oData.Equals(INVALID_STRING))
			{
				// Item 1 must be a boxed byte preset and item 2 an int[] ratio.
				string Chousyoku = "{0}";
				byte numValue = (byte)Row.RowItems[1].oData;
				int[] floatvalue = (int[])Row.RowItems[2].oData;

				Const.MonoTornDispData data = Const.MONOTONE_DISP_DATAS.Find(preset => (int)preset.preset == numValue);

				// The ratio divides as integers before formatPattern_Number3. {15,10} becomes 1
				// and shows "+1", while {5,10} becomes 0 and leaves only "name ".
				Row.DisplayItem.oData = string.Format(Chousyoku,
					getStringText(data.presetName) + " " + formatPattern_Number3(floatvalue[0] / floatvalue[1]));
			}
		}

		//[CndBWTorningColorName] 調色項目 Neutral
		public void createDisplayValue_BWTorningColorName(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			// A preset of 0 counts as no toning on either side.
			bool shootAdjust = shootingAdjust != null ?
				(ushort)shootingAdjust.Value.eMonochromeTonePreset != 0 : false;
			bool adjust = (ushort)stAdjust.eMonochromeTonePreset != 0;
			// With no shooting struct, both comparisons are against null and false, so
			// isSameBelted is false.
			bool isSameBelted = stAdjust.eMonochromeTonePreset == shootingAdjust?.eMonochromeTonePreset &&
				stAdjust.srMonochromeToneEffectSlider == shootingAdjust?.srMonochromeToneEffectSlider;
			if (adjust)
			{
				string Chousyoku = "{0}";
				var data = Const.MONOTONE_DISP_DATAS.Find(preset => (int)preset.preset == (ushort)stAdjust.eMonochromeTonePreset);

				Row.DisplayItem.oData = string.Format(Chousyoku, getStringText(data.presetName));
				// The slider follows the name only for presets flagged bShowSliderData; a zero
				// slider adds just a space.
				Row.DisplayItem.oData = Row.DisplayItem.oData?.ToString() + (data.bShowSliderData ? " " + formatPattern_Number3(stAdjust.srMonochromeToneEffectSlider) : "");
			}
			else
			{
				Row.DisplayItem.oData = INVALID_STRING;
			}

			// An ex- part is added when shooting toning is on and either the two sides differ or
			// adjusted toning is off. The shooting slider goes after the closing parenthesis, for
			// example "- (ex- name) +1".
			if (shootAdjust && (!isSameBelted || !adjust))
			{
				var shootData = Const.MONOTONE_DISP_DATAS.Find(preset => (int)preset.preset == (ushort)shootingAdjust.Value.eMonochromeTonePreset);
				//括弧
				Row.DisplayItem.oData = Row.DisplayItem.oData?.ToString() + string.Format(FORMAT_EX, " " + getStringText(shootData.presetName));
				Row.DisplayItem.oData = Row.DisplayItem.oData?.ToString() +
					(shootData.bShowSliderData ? " " + formatPattern_Number3(shootingAdjust.Value.srMonochromeToneEffectSlider) : "");
				return;
			}

			// With no shooting toning, an adjusted preset gets " (ex- -)", while adjusted off
			// stays "-".
			if (!shootAdjust)
			{
				Row.DisplayItem.oData = Row.DisplayItem.oData?.ToString() + (adjust ? string.Format(FORMAT_EX, " -") : "");   // 「調色項目：」の表示値(Neutral時)
			}
		}

		//[BWTorningMono] 調色項目:Color/Mixed/B&W/Sepia/Cyanotype/Red/Yellow/Green/Blue
		public void createDisplayValue_BWTorningMono(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			string strDisp = INVALID_STRING;

			//値の存在チェック
			if ((!stAdjust.usMonochromeToneRed.Equals(float.NaN) && !stAdjust.usMonochromeToneGreen.Equals(float.NaN) && !stAdjust.usMonochromeToneBlue.Equals(float.NaN)))
			{
				FColorFloat monochromeTone = new FColorFloat();
				monochromeTone.R = stAdjust.usMonochromeToneRed;
				monochromeTone.G = stAdjust.usMonochromeToneGreen;
				monochromeTone.B = stAdjust.usMonochromeToneBlue;
				// RGB gains become colour-compensation text through RGBGainsToCCString. Any NaN
				// gain leaves "-".
				strDisp = CalcurateAutoAdjustSetting.RGBGainsToCCString(monochromeTone);	//inc.のRGBゲイン変換

				//採用値がある場合
				if (shootingAdjust != null)
				{
					StructAdjustmentParametersFloat sad = (StructAdjustmentParametersFloat)shootingAdjust;
					if (!sad.usMonochromeToneRed.Equals(float.NaN) && !sad.usMonochromeToneGreen.Equals(float.NaN) && !sad.usMonochromeToneBlue.Equals(float.NaN))
					{
						// The shooting text is added only when all three shooting gains exist and
						// at least one differs.
						if (((object)stAdjust.usMonochromeToneRed).Equals(sad.usMonochromeToneRed) == false ||
							((object)stAdjust.usMonochromeToneGreen).Equals(sad.usMonochromeToneGreen) == false ||
							((object)stAdjust.usMonochromeToneBlue).Equals(sad.usMonochromeToneBlue) == false)
						{
							FColorFloat shootingMonochromeTone = new FColorFloat();
							shootingMonochromeTone.R = sad.usMonochromeToneRed;
							shootingMonochromeTone.G = sad.usMonochromeToneGreen;
							shootingMonochromeTone.B = sad.usMonochromeToneBlue;
							string exData = CalcurateAutoAdjustSetting.RGBGainsToCCString(shootingMonochromeTone);	//inc.のRGBゲイン変換

							strDisp += string.Format(" (ex- {0})", exData);
						}
					}
				}
			}
			Row.DisplayItem.oData = strDisp;
		}

		/// <summary>
		/// プロセスモードをタグ情報から判定しtagIDを決める
		/// </summary>
		/// <param name="colorTag"></param>
		/// <param name="monoTag"></param>
		/// <returns></returns>
		public EmTagID decideProcessModeFromTag(EmTagID colorTag, EmTagID monoTag)
		{
			// processMode starts at 0, so a read that leaves it unset selects the colour tag.
			uint processMode = 0;
			m_ImageFileInfo.getTagValue(EmTagID.EDIT_COLORMODE_GAIN_MAP, ref processMode);
			// Only the E_PROCESS_MODE_MONO bit of the EDIT_COLORMODE_GAIN_MAP value is tested; the
			// HDR row reads the same tag for its 0x2000 bit.
			if ((processMode & (uint)EProcessMode.E_PROCESS_MODE_MONO) != 0)
			{
				return monoTag;
			}

			return colorTag;
		}

		//[CommonNOTAG]該当タグの情報なし
		public void createDisplayValue_CommonNOTAG(ref PhotoInfoData Row, StructAdjustmentParametersFloat stAdjust, StructAdjustmentParametersFloat? shootingAdjust)
		{
			// Always "-", whatever the row holds.
			string strDisp = INVALID_STRING;
			Row.DisplayItem.oData = strDisp;
		}
		#region フォーマットパターン


		// Formatパターン(+/- 小数点第１位あり)
		private string formatRationalData1(float data)
		{
			string sReturn = "";

			// Positive values gain an explicit "+", and negatives keep their own sign. Zero gives
			// "0.0", and so does NaN, because both comparisons fail; for example 0.7 gives "+0.7".
			if (0 < data)
			{
				sReturn = "+" + data.ToString("F1");
			}
			else if (data < 0)
			{
				sReturn = data.ToString("F1");
			}
			else
			{
				sReturn = "0.0";
			}

			return sReturn;
		}

		// Formatパターン(+/- 小数点桁数指定なし)
		private string formatRationalData2(float data)
		{
			string sReturn = "";

			// Same signing, but with the float's default ToString, so 1.5 gives "+1.5" and 2 gives
			// "+2".
			if (0 < data)
			{
				sReturn = "+" + data.ToString();
			}
			else if (data < 0)
			{
				sReturn = data.ToString();
			}
			else
			{
				sReturn = "0";
			}

			return sReturn;
		}

		//プロセスバージョンによるISO感度の判定
		private bool checkIsoSpeed(EProcessVersion eProcessVersion, uint ulIsoSpeed)
		{
			// For process versions at or below PROCESS_VERSION_6_03, ISO 200 returns false and the
			// noise row shows "-", while ISO 400 returns true. Later versions always return true.
			if (PROCESS_VERSION_6_03 >= (ulong)eProcessVersion)
			{
				if (400 <= ulIsoSpeed)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			return true;
		}

		//小数点第2位あり
		private string formatPattern_f2(float fValue1)
		{
			// NaN gives "-". Other values get two decimals with no sign, for example "0.50".
			string strDisp = INVALID_STRING;
			if (!fValue1.Equals(float.NaN))
			{
				strDisp = String.Format("{0:f2}", fValue1);
			}

			return strDisp;
		}
  
       //(+/- 小数点第１位あり)
		private string formatPattern_Number1(float fValue1)
		{
			// Guards NaN, which formatRationalData1 would otherwise print as "0.0".
			string strDisp = INVALID_STRING;
			if (!fValue1.Equals(float.NaN))
			{
				strDisp = formatRationalData1(fValue1);
			}
			return strDisp;
		}

		//(+/- 小数点第１位あり) フォーマットパターン
		private string formatPattern_Number2(float fValue1, float? fValue2)
		{
			string strDisp = INVALID_STRING;
			// A NaN in either value shows only "-". A null second value skips the comparison.
			if (fValue1.Equals(float.NaN) || (fValue2 != null && fValue2.Equals(float.NaN)))
			{
				return strDisp;
			}
			strDisp = formatRationalData1(fValue1);
			if (fValue2 != null && !fValue2.Equals(float.NaN))
			{
				// The first value is boxed and compared by value with the second. For example, 0.5
				// and 1.0 give "+0.5 (ex- +1.0)".
				if (!((object)fValue1).Equals(fValue2))
				{
					string strTemp = formatRationalData1((float)fValue2);
					strDisp += string.Format(" (ex- {0})", strTemp);
				}
			}

			return strDisp;
		}


		// Formatパターン(+/- 小数点桁数指定なし、0は空文字)
		private string formatPattern_Number3(float fValue1)
		{
			string strDisp = INVALID_STRING;

			if (!fValue1.Equals(float.NaN))
			{
				// Zero becomes an empty string and NaN becomes "-". Other values are signed, for
				// example -0.5 gives "-0.5".
				strDisp = fValue1 == 0 ? "" : formatRationalData2(fValue1);
			}

			return strDisp;
		}

		// Formatパターン １桁のみ
		private string formatPattern_FirstDecimal(string displayFormat, float value1)
		{
			string strDisp;

			// NaN gives "-". Otherwise the format receives the value as its only argument.
			if (!value1.Equals(float.NaN))
			{
				strDisp = String.Format(displayFormat, value1);
			}
			else
			{
				strDisp = INVALID_STRING;
			}

			return strDisp;
		}



		//　サブタイトル項目を含んだフォーマットパターン
		private string formatPattern_SubTitleValue(StringTextEnums subTitleEnum, string displayFormat, float value1)
		{
			string strDisp = null;
			string strSubTitle = getStringText(subTitleEnum.ToString());
			// The format gets the localized label as {0} and the value as {1}; NaN yields "label
			// -".
			if (!value1.Equals(float.NaN))
			{
				strDisp = string.Format(displayFormat, strSubTitle, value1);
			}
			else
			{
				strDisp = string.Format(FORMAT_NODATA, strSubTitle, INVALID_STRING);
			}
			return strDisp;
		}

		//　サブタイトル項目を含んだフォーマットパターン
		private string formatPattern_SubTitleValueCheckFlgEQ(StringTextEnums subTitleEnum, string displayFormat, float value1, float valueFlg, float EQValue)
		{
			string strDisp = null;
			string strSubTitle = getStringText(subTitleEnum.ToString());
			// The flag must equal EQValue exactly. A NaN value or flag also falls back to "label
			// -".
			if (!value1.Equals(float.NaN) && !valueFlg.Equals(float.NaN) && valueFlg == EQValue)
			{
				strDisp = string.Format(displayFormat, strSubTitle, value1);
			}
			if (string.IsNullOrEmpty(strDisp))
			{
				strDisp = string.Format(FORMAT_NODATA, strSubTitle, INVALID_STRING);
			}
			return strDisp;
		}
  
		//　サブタイトル項目を含んだフォーマットパターン
		private string formatPattern_SubTitleValueCheckFlgEQ2(StringTextEnums subTitleEnum, string displayFormat, float value1, float? value2,
			float valueFlg, float EQValue1, float EQValue2, float? value2Flg)
		{
			string strDisp = null;
			string strSubTitle = getStringText(subTitleEnum.ToString());
			// The adjusted value shows only when valueFlg equals one of the two accepted values.
			if (!value1.Equals(float.NaN) && !valueFlg.Equals(float.NaN))
			{
				if (valueFlg == EQValue1 || valueFlg == EQValue2)
				{
					strDisp = string.Format(displayFormat, strSubTitle, value1);
				}
			}
			if (string.IsNullOrEmpty(strDisp))
			{
				strDisp = string.Format(FORMAT_NODATA, strSubTitle, INVALID_STRING);
			}

			string strValue2 = null;
			string value2Formatted = null;
			// The ex- part depends on the shooting flag. An accepted flag with a value that
			// differs gives that value's default ToString, an accepted flag with no value gives
			// "-", and equal values give nothing. A rejected shooting flag gives "-" only when the
			// adjusted flag was accepted.
			if (value2Flg != null && !value2Flg.Equals(float.NaN))
			{
				if (value2Flg == EQValue1 || value2Flg == EQValue2)
				{
					if (value2 != null && !value2.Equals(float.NaN) && !value2Flg.Equals(float.NaN))
					{
						// value1 is boxed and compared with the nullable value2. So 1.0 against
						// 1.0 adds nothing, while NaN against 1.0 adds " (ex- 1)".
						if (!((object)value1).Equals(value2))
						{
							value2Formatted = value2.ToString();
						}
					}
					else
					{
						value2Formatted = INVALID_STRING;
					}
				}
				else
				{
					if (!valueFlg.Equals(float.NaN))
					{
						if (valueFlg == EQValue1 || valueFlg == EQValue2)
						{
							value2Formatted = INVALID_STRING;
						}
					}
				}
				if (value2Formatted != null)
				{
					strValue2 = string.Format(" (ex- {0})", value2Formatted);
				}
			}
			if (strValue2 != null)
			{
				strDisp += strValue2;
			}

			return strDisp;
		}

		//　サブタイトル項目を含んだフォーマットパターン
		private string formatPattern_SubTitleValueCheckFlgEQ3(StringTextEnums subTitleEnum, string displayFormat, float value1, float valueFlg, float EQValue1, float EQValue2)
		{
			string strDisp = null;
			string strSubTitle = getStringText(subTitleEnum.ToString());
			// The value is shown when the flag equals either accepted value, for example 1 or 3
			// for the green defringe rows.
			if (!value1.Equals(float.NaN) && !valueFlg.Equals(float.NaN))
			{
				if (valueFlg == EQValue1 || valueFlg == EQValue2)
				{
					strDisp = string.Format(displayFormat, strSubTitle, value1);
				}
			}
			if (string.IsNullOrEmpty(strDisp))
			{
				strDisp = string.Format(FORMAT_NODATA, strSubTitle, INVALID_STRING);
			}
			return strDisp;
		}


		//　サブタイトル項目を含んだフォーマットパターン
		private string formatPattern_SubTitleValueCheckFlgNOTEQ(StringTextEnums subTitleEnum, string displayFormat, float value1, float valueFlg, float EQValue)
		{
			string strDisp = null;
			string strSubTitle = getStringText(subTitleEnum.ToString());
			if (!value1.Equals(float.NaN) && !valueFlg.Equals(float.NaN))
			{
				// The value is shown whenever the flag differs from EQValue, for example any
				// non-zero vignetting switch.
				if (valueFlg != EQValue)
				{
					strDisp = string.Format(displayFormat, strSubTitle, value1);
				}
			}
			if (string.IsNullOrEmpty(strDisp))
			{
				strDisp = string.Format(FORMAT_NODATA, strSubTitle, INVALID_STRING);
			}
			return strDisp;
		}

		//　サブタイトル項目を含んだフォーマットパターン(No Data)
		private string dformatPattern_SubTitleValue_NODATA(StringTextEnums subTitleEnum)
		{
			// Always "label -", built through FORMAT_NODATA.
			string strSubTitle = getStringText(subTitleEnum.ToString());
			return string.Format(FORMAT_NODATA, strSubTitle, INVALID_STRING);
		}

		// Formatパターン(撮影画面比設定)
		private string formatPattern_AspectRatio(E_ASPECT_RATIO_SETTING enumAspect)
		{
			if (enumAspect == E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_3_2)
			{
				enumAspect = E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_UNKNOWN;    // 3:2は「-」
			}
			// Settings not found in ASPECT_STRING_DATAS show "-"; found ones use their localized
			// text.
			var data = Const.ASPECT_STRING_DATAS.Find(aspect => aspect.Aspect == enumAspect);
			return data == null ?
				INVALID_STRING : getStringText(data.AspectString);
		}

		// Formatパターン(format from RGBA(RGB only))
		private string formatPattern_ColorRGBA(FColorFloat RGB)
		{
			string displayData = null;
			double dWb = 0;
			double dWB_estimate_color_temp = 0;
			double dGB = 0;
			double dGB_tint = 0;

			// RGBデータを整数部5bit小数部7bit(Q5.7型)に変換し、CC値用LBCC色温値を取得する
			FColorFloat wbValue = CalcurateAutoAdjustSetting.ChangeRGBToLBCC(RGB);

			// LBCC色温値をGB-WB形式のCC値に変換する
			CalcurateAutoAdjustSetting.ChangeLBCCToGBAM(wbValue, ref dWB_estimate_color_temp, ref dGB_tint, ref dGB, ref dWb);

			// Four localized labels are fetched for the two axes. Which label appears depends on
			// which computed term is non-zero.
			string strFormatR = getStringText(StringTextEnums.STR_COL_1040.ToString());
			string strFormatG = getStringText(StringTextEnums.STR_COL_1041.ToString());
			string strFormatB = getStringText(StringTextEnums.STR_COL_1042.ToString());
			string strFormatA = getStringText(StringTextEnums.STR_COL_1043.ToString());

			// 表示用文字列を取得する
			if (dGB_tint == 0 && dGB == 0 && dWB_estimate_color_temp == 0 && dWb == 0)
			{
				// When all four terms are zero, the G and R labels are followed by the B and A
				// labels and a single "0".
				displayData += string.Format("{0}{1}{2}{3}0", strFormatG, strFormatR, strFormatB, strFormatA);
			}
			else
			{
				string strY;
				double dYRate;
				// For the first axis, both terms zero give the G and R labels and "0 ". Otherwise
				// dGB is used under the G label when non-zero, else dGB_tint under the R label,
				// with one decimal and a trailing space; for example dGB 1.5 gives G + "1.5 ".
				if (dGB == 0 && dGB_tint == 0)
				{
					displayData += string.Format("{0}{1}0 ", strFormatG, strFormatR);
				}
				else
				{
					if (dGB == 0)
					{
						strY = strFormatR;
						dYRate = dGB_tint;
					}
					else
					{
						strY = strFormatG;
						dYRate = dGB;
					}
					displayData += string.Format("{0}{1:f1} ", strY, dYRate);
				}
				// For the second axis, dWB_estimate_color_temp is used under the B label when
				// non-zero, else dWb under the A label. Both zero give the B and A labels and "0".
				if (dWB_estimate_color_temp == 0 && dWb == 0)
				{
					displayData += string.Format("{0}{1}0", strFormatB, strFormatA);
				}
				else
				{
					if (dWB_estimate_color_temp == 0)
					{
						strY = strFormatA;
						dYRate = dWb;
					}
					else
					{
						strY = strFormatB;
						dYRate = dWB_estimate_color_temp;
					}
					displayData += string.Format("{0}{1:f1}", strY, dYRate);
				}
			}

			return displayData;
		}


		// Formatパターン(Key引数付きロケール取得)
		private string getStringText(string stringText)
		{
			// An entry that is not found yields an empty string instead of null, so labels can be
			// concatenated without checks.
			StringTxtData tempString = Utilities.Utility.GetStringTxt4Control(stringText);
			return tempString != null ? tempString.Text : String.Empty;
		}

		// FNumber取得メソッド
		private string get2FigureString(string sTemp)
		{
			string sReturn = null;
			// With no dot, strings of two or more characters are kept ("16"), and shorter ones get
			// ".0" added ("8" becomes "8.0").
			int index = sTemp.IndexOf('.');
			// ドットがないケース その時点で短い値が入っていた場合
			// -1のケース
			if (index < 0)
			{
				if (sTemp.Length >= 2)
				{
					sReturn = sTemp;
				}
				else
				{
					sReturn = sTemp + ".0";
				}
			}
			else if (index >= 2)					// 整数部が３桁の場合(桁あふれも考慮)
			{
				// Two or more integer digits drop the fraction, so "11.0" becomes "11".
				sReturn = sTemp.Substring(0, index);
			}
			else if (sTemp.Length >= 4)				// 整数部が１～２桁の場合(桁あふれも考慮)
			{
				// One integer digit keeps three characters, so "5.66" becomes "5.6". Shorter
				// strings such as "2.8" are returned unchanged.
				sReturn = sTemp.Substring(0, 3);
			}
			else
			{
				sReturn = sTemp;			// 整数部桁数不明の場合
			}

			return sReturn;
		}

		// アスペクト取得用ローテーション
		private E_ASPECT_RATIO_SETTING GetAspectRatioSetting(ushort trimL, ushort trimT, ushort trimR, ushort trimB)
		{
			// Each branch tries the Hi lookup first and falls back to the Lo lookup when it
			// returns a negative value.
			int getAspectRatio = -1;
			E_ASPECT_RATIO_SETTING enumAspectRatio = E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_UNKNOWN;

			switch (m_ImageFileInfo.DataFormat)
			{
				// DataFormat 39 and 40 use the crop-off lookups.
				case 39:
				case 40:
					{
						getAspectRatio = (int)LanveNorUtility.getAspectRateFromCropOFFPosFixedHi4Tiger(trimL, trimT, trimR, trimB);
						if (0 > getAspectRatio)
						{
							getAspectRatio = (int)LanveNorUtility.getAspectRateFromCropOFFPosFixedLo4Tiger(trimL, trimT, trimR, trimB);
						}
						if (0 > getAspectRatio)
						{
							enumAspectRatio = E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_UNKNOWN;
						}
						else
						{
							enumAspectRatio = (E_ASPECT_RATIO_SETTING)getAspectRatio;
						}
					}
					break;
				// DataFormat 41 and 42 use the crop-on lookups.
				case 41:
				case 42:
					{
						getAspectRatio = (int)LanveNorUtility.getAspectRateFromCropONPosFixedHi4Tiger(trimL, trimT, trimR, trimB);
						if (0 > getAspectRatio)
						{
							getAspectRatio = (int)LanveNorUtility.getAspectRateFromCropONPosFixedLo4Tiger(trimL, trimT, trimR, trimB);
						}
						// Here a result of 0 is also treated as unknown, unlike in the other two
						// branches.
						if (0 >= getAspectRatio)
						{
							enumAspectRatio = E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_UNKNOWN;
						}
						else
						{
							enumAspectRatio = (E_ASPECT_RATIO_SETTING)getAspectRatio;
						}
					}
					break;

				default:
					{
						// All other formats use the generic fixed-position lookups.
						getAspectRatio = (int)LanveNorUtility.getAspectRateFromCropPosFixedHi(trimL, trimT, trimR, trimB);
						if (0 > getAspectRatio)
						{
							getAspectRatio = (int)LanveNorUtility.getAspectRateFromCropPosFixedLo(trimL, trimT, trimR, trimB);
						}
						if (0 > getAspectRatio)
						{
							enumAspectRatio = E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_UNKNOWN;
						}
						else
						{
							enumAspectRatio = (E_ASPECT_RATIO_SETTING)getAspectRatio;
						}
					}
					break;
			}

			return enumAspectRatio;
		}

		#endregion
	}
}
