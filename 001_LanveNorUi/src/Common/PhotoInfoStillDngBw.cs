/*
 * Builds the row tables that a photo-info display reads for an image handled in mono processing
 * mode. The tables are tag-ID and text-ID columns plus matching arrays of formatter delegates
 * bound to the shared m_dispConv converter. The constructor fills these arrays and mirrors them
 * into the inherited _base fields. It can then swap the resolution formatter for a V7 variant,
 * based on drive mode and DNG file type. Last, it stores a number mapped from the last SPPA
 * section in mono mode. setAdjustParam later fills two adjustment-parameter structs through an
 * AdjustmentParametersIF, one from SPPA data and one from the file header.
 */
using System;
using LanveNor.Common;
using LanveNor.Main.MainProcess;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;

namespace LanveNor.Ui.Common
{
	internal class PhotoInfoStillDngBw : PhotoInfoImageBase
	{
		/// <summary>
		/// The base constructor runs first with the same file info and kind. The body's order then
		/// matters: the arrays are built, then published to the _base fields, and only then can the
		/// resolution formatter be replaced inside the _base array.
		/// </summary>
		public PhotoInfoStillDngBw(ImageFileInfo clsImageFileInfo, PhotoInfoDisplayFormat.enumInfoKind eInfoKind = PhotoInfoDisplayFormat.enumInfoKind.Kind_PotoDialog)
			: base(clsImageFileInfo, eInfoKind)
		{
			// Holds 23 entries, as do the column-3 array and the cbDisplayFormat array below.
			// Adding or removing a row here without doing the same there changes which entries
			// share an index. Slots with ITEM_NOSUPPORT_ID carry no tag.
			object[] photoInfoColumn2 = new object[23]
			{
				(EmTagID)167939,
				(EmTagID)524296,
				(EmTagID)168452,
				(EmTagID)165927,
				ITEM_NOSUPPORT_ID,
				ITEM_NOSUPPORT_ID,
				(EmTagID)168457,
				(EmTagID)164506,
				(EmTagID)164509,
				(EmTagID)524297,
				(EmTagID)524293,
				(EmTagID)168458,
				(EmTagID)524327,
				(EmTagID)524590,
				(EmTagID)524292,
				(EmTagID)524291,
				(EmTagID)524387,
				(EmTagID)524429,
				(EmTagID)315,
				(EmTagID)33432,
				(EmTagID)272,
				(EmTagID)524311,
				(EmTagID)173088
			};
			m_ePhotoInfoColumn2 = photoInfoColumn2;
			// Every slot is ITEM_NOADD_ID except the three at zero-based positions 11, 12 and 20.
			// In the formatter array, those positions hold FLength, LensModel and CamModel.
			object[] photoInfoColumn3 = new object[23]
			{
				ITEM_NOADD_ID,
				ITEM_NOADD_ID,
				ITEM_NOADD_ID,
				ITEM_NOADD_ID,
				ITEM_NOADD_ID,
				ITEM_NOADD_ID,
				ITEM_NOADD_ID,
				ITEM_NOADD_ID,
				ITEM_NOADD_ID,
				ITEM_NOADD_ID,
				ITEM_NOADD_ID,
				(EmTagID)173061,
				(EmTagID)524298,
				ITEM_NOADD_ID,
				ITEM_NOADD_ID,
				ITEM_NOADD_ID,
				ITEM_NOADD_ID,
				ITEM_NOADD_ID,
				ITEM_NOADD_ID,
				ITEM_NOADD_ID,
				(EmTagID)524290,
				ITEM_NOADD_ID,
				ITEM_NOADD_ID
			};
			m_ePhotoInfoColumn3 = photoInfoColumn3;
			// Has 32 entries, the same count as the cbDisplayFormatX3F array below. ITEM_BLANK_ID
			// slots and the two -1 entries are kept as they stand, so the positions after them
			// stay in step.
			object[] x3fSettingColumn1 = new object[32]
			{
				(StringTextEnums)3109,
				(StringTextEnums)3061,
				(StringTextEnums)3068,
				(StringTextEnums)3062,
				(StringTextEnums)3069,
				(StringTextEnums)3070,
				(StringTextEnums)3064,
				(StringTextEnums)3102,
				(StringTextEnums)3114,
				ITEM_BLANK_ID,
				ITEM_BLANK_ID,
				ITEM_BLANK_ID,
				ITEM_BLANK_ID,
				ITEM_BLANK_ID,
				(StringTextEnums)3083,
				(StringTextEnums)3100,
				unchecked((StringTextEnums)(-1)),
				(StringTextEnums)3105,
				unchecked((StringTextEnums)(-1)),
				(StringTextEnums)3121,
				ITEM_BLANK_ID,
				(StringTextEnums)3124,
				(StringTextEnums)3125,
				ITEM_BLANK_ID,
				ITEM_BLANK_ID,
				(StringTextEnums)3129,
				ITEM_BLANK_ID,
				ITEM_BLANK_ID,
				(StringTextEnums)3096,
				ITEM_BLANK_ID,
				(StringTextEnums)3136,
				(StringTextEnums)3106
			};
			m_eX3fSettingColumn1 = x3fSettingColumn1;
			// Columns 2 to 7 get empty arrays rather than null, so a length check or loop over
			// them finds zero items instead of throwing.
			m_eX3fSettingColumn2 = new object[0];
			m_eX3fSettingColumn3 = new object[0];
			m_eX3fSettingColumn4 = new object[0];
			m_eX3fSettingColumn5 = new object[0];
			m_eX3fSettingColumn6 = new object[0];
			m_eX3fSettingColumn7 = new object[0];
			// Every delegate is bound to the static PhotoInfoImageBase.m_dispConv instance, so
			// these formatters share that converter with every other user of it.
			PhotoInfoDisplayFormat.cbDisplayFormatX3F[] x3fInfoArray = new PhotoInfoDisplayFormat.cbDisplayFormatX3F[32]
			{
				new PhotoInfoDisplayFormat.cbDisplayFormatX3F(PhotoInfoImageBase.m_dispConv.createDisplayValue_ResidualNoiseMono),
				new PhotoInfoDisplayFormat.cbDisplayFormatX3F(PhotoInfoImageBase.m_dispConv.createDisplayValue_ExposureMono),
				new PhotoInfoDisplayFormat.cbDisplayFormatX3F(PhotoInfoImageBase.m_dispConv.createDisplayValue_ContrastMono),
				new PhotoInfoDisplayFormat.cbDisplayFormatX3F(PhotoInfoImageBase.m_dispConv.createDisplayValue_ShadowMono),
				new PhotoInfoDisplayFormat.cbDisplayFormatX3F(PhotoInfoImageBase.m_dispConv.createDisplayValue_HighlightMono),
				new PhotoInfoDisplayFormat.cbDisplayFormatX3F(PhotoInfoImageBase.m_dispConv.createDisplayValue_SharpnessMono),
				new PhotoInfoDisplayFormat.cbDisplayFormatX3F(PhotoInfoImageBase.m_dispConv.createDisplayValue_X3FillLightMono),
				new PhotoInfoDisplayFormat.cbDisplayFormatX3F(PhotoInfoImageBase.m_dispConv.createDisplayValue_HighlightPxcelBW),
				new PhotoInfoDisplayFormat.cbDisplayFormatX3F(PhotoInfoImageBase.m_dispConv.createDisplayValue_ToneCurvePresetName),
				new PhotoInfoDisplayFormat.cbDisplayFormatX3F(PhotoInfoImageBase.m_dispConv.createDisplayValue_ToneCurveRange),
				new PhotoInfoDisplayFormat.cbDisplayFormatX3F(PhotoInfoImageBase.m_dispConv.createDisplayValue_ToneCurveShadow),
				new PhotoInfoDisplayFormat.cbDisplayFormatX3F(PhotoInfoImageBase.m_dispConv.createDisplayValue_ToneCurveDark),
				new PhotoInfoDisplayFormat.cbDisplayFormatX3F(PhotoInfoImageBase.m_dispConv.createDisplayValue_ToneCurveLight),
				new PhotoInfoDisplayFormat.cbDisplayFormatX3F(PhotoInfoImageBase.m_dispConv.createDisplayValue_ToneCurveHighLight),
				new PhotoInfoDisplayFormat.cbDisplayFormatX3F(PhotoInfoImageBase.m_dispConv.createDisplayValue_BWColorMixingMono),
				new PhotoInfoDisplayFormat.cbDisplayFormatX3F(PhotoInfoImageBase.m_dispConv.createDisplayValue_BWFilmGrainSizeMono),
				new PhotoInfoDisplayFormat.cbDisplayFormatX3F(PhotoInfoImageBase.m_dispConv.createDisplayValue_BWFilmGrainRoughnessMono),
				new PhotoInfoDisplayFormat.cbDisplayFormatX3F(PhotoInfoImageBase.m_dispConv.createDisplayValue_NoiseReductionLumaMono),
				new PhotoInfoDisplayFormat.cbDisplayFormatX3F(PhotoInfoImageBase.m_dispConv.createDisplayValue_NoiseReductionBandingMono),
				new PhotoInfoDisplayFormat.cbDisplayFormatX3F(PhotoInfoImageBase.m_dispConv.createDisplayValue_DistortionLensProfile),
				new PhotoInfoDisplayFormat.cbDisplayFormatX3F(PhotoInfoImageBase.m_dispConv.createDisplayValue_DistortionValue),
				new PhotoInfoDisplayFormat.cbDisplayFormatX3F(PhotoInfoImageBase.m_dispConv.createDisplayValue_Diffraction),
				new PhotoInfoDisplayFormat.cbDisplayFormatX3F(PhotoInfoImageBase.m_dispConv.createDisplayValue_VignettingLens),
				new PhotoInfoDisplayFormat.cbDisplayFormatX3F(PhotoInfoImageBase.m_dispConv.createDisplayValue_VignettingRadius),
				new PhotoInfoDisplayFormat.cbDisplayFormatX3F(PhotoInfoImageBase.m_dispConv.createDisplayValue_VignettingAmount),
				new PhotoInfoDisplayFormat.cbDisplayFormatX3F(PhotoInfoImageBase.m_dispConv.createDisplayValue_ColorShadingValid),
				new PhotoInfoDisplayFormat.cbDisplayFormatX3F(PhotoInfoImageBase.m_dispConv.createDisplayValue_ColorShadingRed),
				new PhotoInfoDisplayFormat.cbDisplayFormatX3F(PhotoInfoImageBase.m_dispConv.createDisplayValue_ColorShadingBlue),
				new PhotoInfoDisplayFormat.cbDisplayFormatX3F(PhotoInfoImageBase.m_dispConv.createDisplayValue_BWTorningColorName),
				new PhotoInfoDisplayFormat.cbDisplayFormatX3F(PhotoInfoImageBase.m_dispConv.createDisplayValue_BWTorningMono),
				new PhotoInfoDisplayFormat.cbDisplayFormatX3F(PhotoInfoImageBase.m_dispConv.createDisplayValue_HDR_GainMap),
				new PhotoInfoDisplayFormat.cbDisplayFormatX3F(PhotoInfoImageBase.m_dispConv.createDisplayValue_AspectRatioFromEnum)
			};
			m_cbX3FInfoArray = x3fInfoArray;
			// Order follows the 23 rows: DateTime at index 0 through ImageUniqueId at index 22,
			// with Resolution at index 14.
			PhotoInfoDisplayFormat.cbDisplayFormat[] photoInfoArray = new PhotoInfoDisplayFormat.cbDisplayFormat[23]
			{
				new PhotoInfoDisplayFormat.cbDisplayFormat(PhotoInfoImageBase.m_dispConv.createDisplayValue_DateTime),
				new PhotoInfoDisplayFormat.cbDisplayFormat(PhotoInfoImageBase.m_dispConv.createDisplayValue_ExposureMode),
				new PhotoInfoDisplayFormat.cbDisplayFormat(PhotoInfoImageBase.m_dispConv.createDisplayValue_ExposureComp),
				new PhotoInfoDisplayFormat.cbDisplayFormat(PhotoInfoImageBase.m_dispConv.createDisplayValue_Iso),
				new PhotoInfoDisplayFormat.cbDisplayFormat(PhotoInfoImageBase.m_dispConv.createDisplayValue_WhiteBalance),
				new PhotoInfoDisplayFormat.cbDisplayFormat(PhotoInfoImageBase.m_dispConv.createDisplayValue_ColorModeShooting),
				new PhotoInfoDisplayFormat.cbDisplayFormat(PhotoInfoImageBase.m_dispConv.createDisplayValue_Flash),
				new PhotoInfoDisplayFormat.cbDisplayFormat(PhotoInfoImageBase.m_dispConv.createDisplayValue_ShutterSpeed),
				new PhotoInfoDisplayFormat.cbDisplayFormat(PhotoInfoImageBase.m_dispConv.createDisplayValue_FNumber),
				new PhotoInfoDisplayFormat.cbDisplayFormat(PhotoInfoImageBase.m_dispConv.createDisplayValue_AEmode),
				new PhotoInfoDisplayFormat.cbDisplayFormat(PhotoInfoImageBase.m_dispConv.createDisplayValue_FocusMode),
				new PhotoInfoDisplayFormat.cbDisplayFormat(PhotoInfoImageBase.m_dispConv.createDisplayValue_FLength),
				new PhotoInfoDisplayFormat.cbDisplayFormat(PhotoInfoImageBase.m_dispConv.createDisplayValue_LensModel),
				new PhotoInfoDisplayFormat.cbDisplayFormat(PhotoInfoImageBase.m_dispConv.createDisplayValue_Magnification),
				new PhotoInfoDisplayFormat.cbDisplayFormat(PhotoInfoImageBase.m_dispConv.createDisplayValue_Resolution),
				new PhotoInfoDisplayFormat.cbDisplayFormat(PhotoInfoImageBase.m_dispConv.createDisplayValue_Drive),
				new PhotoInfoDisplayFormat.cbDisplayFormat(PhotoInfoImageBase.m_dispConv.createDisplayValue_BracketAmount),
				new PhotoInfoDisplayFormat.cbDisplayFormat(PhotoInfoImageBase.m_dispConv.createDisplayValue_BracketRange),
				new PhotoInfoDisplayFormat.cbDisplayFormat(PhotoInfoImageBase.m_dispConv.createDisplayValue_Artist),
				new PhotoInfoDisplayFormat.cbDisplayFormat(PhotoInfoImageBase.m_dispConv.createDisplayValue_Copyright),
				new PhotoInfoDisplayFormat.cbDisplayFormat(PhotoInfoImageBase.m_dispConv.createDisplayValue_CamModel),
				new PhotoInfoDisplayFormat.cbDisplayFormat(PhotoInfoImageBase.m_dispConv.createDisplayValue_FirmwareVersion),
				new PhotoInfoDisplayFormat.cbDisplayFormat(PhotoInfoImageBase.m_dispConv.createDisplayValue_ImageUniqueId)
			};
			m_cbPhotoInfoArray = photoInfoArray;
			// These assignments copy array references, not contents, so each _base field and its
			// matching field point at the same array. A later write through either field is seen
			// by both.
			m_ePhotoInfoColumn2_base = m_ePhotoInfoColumn2;
			m_ePhotoInfoColumn3_base = m_ePhotoInfoColumn3;
			m_eX3fSettingColumn1_base = m_eX3fSettingColumn1;
			m_eX3fSettingColumn2_base = m_eX3fSettingColumn2;
			m_eX3fSettingColumn3_base = m_eX3fSettingColumn3;
			m_eX3fSettingColumn4_base = m_eX3fSettingColumn4;
			m_eX3fSettingColumn5_base = m_eX3fSettingColumn5;
			m_eX3fSettingColumn6_base = m_eX3fSettingColumn6;
			m_eX3fSettingColumn7_base = m_eX3fSettingColumn7;
			m_cbX3FInfoArray_base = m_cbX3FInfoArray;
			m_cbPhotoInfoArray_base = m_cbPhotoInfoArray;
			// The four-element buffer starts zero-filled. If getTagValue leaves it unwritten,
			// driveMode[0] stays 0 and the check below is false.
			ushort[] driveMode = new ushort[4];
			clsImageFileInfo.getTagValue(EmTagID.TAG_DRIVEMODE, ref driveMode);
			// The swap needs both conditions: the first drive-mode value must equal 7, and the
			// file type must be DNG. A non-DNG file with drive mode 7 keeps the standard
			// Resolution formatter.
			if (driveMode[0] == 7 && clsImageFileInfo.FileType == EmFileType.DNG)
			{
				// Delegate equality compares the target object and the method. So a new delegate
				// for createDisplayValue_Resolution on the same m_dispConv equals the one stored
				// at index 14, and IndexOf finds it.
				int index = Array.IndexOf(m_cbPhotoInfoArray_base, new PhotoInfoDisplayFormat.cbDisplayFormat(m_dispConv.createDisplayValue_Resolution));
				// IndexOf returns -1 when no match exists, and the replacement is then skipped.
				if (0 <= index)
				{
					// The array is shared with m_cbPhotoInfoArray, so this write replaces the
					// Resolution formatter in both fields at once.
					m_cbPhotoInfoArray_base[index] = new PhotoInfoDisplayFormat.cbDisplayFormat(m_dispConv.createDisplayValue_ResolutionV7);
				}
			}
			// Asks MainProcess for the last SPPA section of this file in mono mode, then maps it
			// through SPPA_GROUP_TAG_KIND_MAP. The mapped value is cast to uint and stored in
			// m_uiSppaApdNumber.
			E_SPPA_SELECT_GROUP sppaLastSection = MainProcess.getInstance().getSppaLastSection(clsImageFileInfo, EProcessMode.E_PROCESS_MODE_MONO);
			m_uiSppaApdNumber = (uint)MainProcess.getInstance().SPPA_GROUP_TAG_KIND_MAP[sppaLastSection];
		}

		/// <summary>
		/// The column fields below hold the constructor's tables. Column 2 and 3 hold tag IDs or
		/// placeholders, and the X3F columns hold text IDs or placeholders.
		/// </summary>
		protected object[] m_ePhotoInfoColumn2;

		protected object[] m_ePhotoInfoColumn3;

		protected object[] m_eX3fSettingColumn1;

		protected object[] m_eX3fSettingColumn2;

		protected object[] m_eX3fSettingColumn3;

		protected object[] m_eX3fSettingColumn4;

		protected object[] m_eX3fSettingColumn5;

		protected object[] m_eX3fSettingColumn6;

		protected object[] m_eX3fSettingColumn7;

		protected PhotoInfoDisplayFormat.cbDisplayFormatX3F[] m_cbX3FInfoArray;

		protected PhotoInfoDisplayFormat.cbDisplayFormat[] m_cbPhotoInfoArray;

		/// <summary>
		/// Fills stAdjust from the SPPA data and shootingAdjust from the header. Both reads go
		/// through one AdjustmentParametersIF, which is disposed when the using block ends.
		/// </summary>
		protected override void setAdjustParam(ref StructAdjustmentParametersFloat stAdjust, ref StructAdjustmentParametersFloat? shootingAdjust)
		{
			// The section is fixed at E_SPPA_GROUP_1 here. The constructor instead asks
			// MainProcess for the last section.
			E_SPPA_SELECT_GROUP section = E_SPPA_SELECT_GROUP.E_SPPA_GROUP_1;
			using (AdjustmentParametersIF adjustmentParametersIF = new AdjustmentParametersIF(m_clsImageFileInfo))
			{
				adjustmentParametersIF.setBrirerelSection(section);
				MainProcess instance = MainProcess.getInstance();
				// eProcessMode is set to 1f on stAdjust before its fill call, and again on the
				// header struct before its own call.
				stAdjust.eProcessMode = 1f;
				instance.getAdjustmentParametersFromSppa(adjustmentParametersIF, ref stAdjust);
				// The header values go into a fresh default struct rather than into stAdjust. This
				// keeps the SPPA and header results separate. Assigning the struct also turns the
				// nullable shootingAdjust into a non-null value.
				StructAdjustmentParametersFloat value = default(StructAdjustmentParametersFloat);
				value.eProcessMode = 1f;
				instance.getAdjustmentParametersFromHeader(adjustmentParametersIF, ref value);
				shootingAdjust = value;
			}
		}
	}
}
