/*
 * Color variant of the X3F photo-information tables. It lists which EmTagID values fill photo-info
 * columns 2 and 3, the labels of the X3F settings table, and the display-format callback for each
 * setting. The constructor copies these tables into the _base slots inherited from
 * PhotoInfoImageBase, replacing whatever the base constructor put there. setAdjustParam fills
 * stAdjust from the file header only and leaves the shooting-adjustment argument unchanged.
 */
using Microsoft.VisualBasic;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Common;
using LanveNor.Main.MainProcess;
namespace LanveNor.Ui.Common
{
	internal class PhotoInfoX3fV4Color: PhotoInfoImageBase
	{
#region  定義部 
/// <summary>
/// Every entry is a boxed EmTagID except 0xFFFFFFFE, which is boxed as uint, so code reading this
/// object[] has to handle both types. Both this array and m_ePhotoInfoColumn3 hold 23 entries.
/// </summary>
protected object[] m_ePhotoInfoColumn2 = new object[] {((EmTagID) (0x29003)), ((EmTagID) (0x80008)), ((EmTagID) (0x8004D)), ((EmTagID) (0x28827)), ((EmTagID) (0x8000001)), ((EmTagID) (0x8000002)), ((EmTagID) (0x29209)), ((EmTagID) (0x2829A)), ((EmTagID) (0x2829D)), ((EmTagID) (0x80009)), ((EmTagID) (0x80005)), ((EmTagID) (0x2920A)), ((EmTagID) (0x80027)), 0xFFFFFFFE, ((EmTagID) (0x80004)), ((EmTagID) (0x80003)), ((EmTagID) (0x80063)), ((EmTagID) (0x8008D)), ((EmTagID) (0x13B)), ((EmTagID) (0x8298)), EmTagID.TAG_MODEL, ((EmTagID) (0x80017)), ((EmTagID) (0x2A420))};
/// <summary>
/// Most entries are the uint literal 0xFFFFFFFD. EmTagID values appear only at positions 5, 12, 13
/// and 21, counting from 1.
/// </summary>
protected object[] m_ePhotoInfoColumn3 = new object[] {0xFFFFFFFD, 0xFFFFFFFD, 0xFFFFFFFD, 0xFFFFFFFD, ((EmTagID) (0x8000024)), 0xFFFFFFFD, 0xFFFFFFFD, 0xFFFFFFFD, 0xFFFFFFFD, 0xFFFFFFFD, 0xFFFFFFFD, ((EmTagID) (0x2A405)), ((EmTagID) (0x8000A)), 0xFFFFFFFD, 0xFFFFFFFD, 0xFFFFFFFD, 0xFFFFFFFD, 0xFFFFFFFD, 0xFFFFFFFD, 0xFFFFFFFD, ((EmTagID) (0x80002)), 0xFFFFFFFD, 0xFFFFFFFD};
/// <summary>
/// Holds 29 entries, the same count as m_cbX3FInfoArray, and each StringTextEnums label names the
/// same setting as the callback at its position. The remaining positions hold
/// StringTextEnums.UNKNOWN or the uint literal 0xFFFFFFFF.
/// </summary>
protected object[] m_eX3fSettingColumn1 = new object[] {StringTextEnums.tPHOTO_INFO_X3F_RESIDUAL_NOISE_COLOR, StringTextEnums.tPHOTO_INFO_X3F_EXPOSURE_COLOR, StringTextEnums.tPHOTO_INFO_X3F_CONTRAST_COLOR, StringTextEnums.tPHOTO_INFO_X3F_SHADOW_COLOR, StringTextEnums.tPHOTO_INFO_X3F_HIGHLIGHT_COLOR, StringTextEnums.tPHOTO_INFO_X3F_SATURATION_COLOR, StringTextEnums.tPHOTO_INFO_X3F_SHARPNESS_COLOR, StringTextEnums.tPHOTO_INFO_X3F_FILL_LIGHT_COLOR, StringTextEnums.tPHOTO_INFO_X3F_HIGHLIGHT_PIXEL, StringTextEnums.tPHOTO_INFO_X3F_TONE_CURVE_RANGE, StringTextEnums.UNKNOWN, StringTextEnums.UNKNOWN, StringTextEnums.UNKNOWN, StringTextEnums.UNKNOWN, StringTextEnums.tPHOTO_INFO_X3F_HIGHLIGHT_BLEND_LEVEL_COLOR, StringTextEnums.tPHOTO_INFO_X3F_COLOR_ADJUST_COLOR, StringTextEnums.tPHOTO_INFO_X3F_NOISE_REDUCTION_CHROMA_COLOR, 0xFFFFFFFF, 0xFFFFFFFF, StringTextEnums.BRIREREL_SETTINGS_CA_CORRECTION, 0xFFFFFFFF, StringTextEnums.tPHOTO_INFO_X3F_DEFRINGE_GREEN_COLOR, 0xFFFFFFFF, 0xFFFFFFFF, StringTextEnums.BRIREREL_SETTINGS_DEFRINGE_MAGENTA, 0xFFFFFFFF, 0xFFFFFFFF, StringTextEnums.tPHOTO_INFO_X3F_GC_REMOVAL_COLOR, StringTextEnums.tPHOTO_INFO_X3F_ASPECT_RATIO};
/// <summary>
/// Columns 2 to 7 are empty arrays, not null.
/// </summary>
protected object[] m_eX3fSettingColumn2 = new object[0];
protected object[] m_eX3fSettingColumn3 = new object[0];
protected object[] m_eX3fSettingColumn4 = new object[0];
protected object[] m_eX3fSettingColumn5 = new object[0];
protected object[] m_eX3fSettingColumn6 = new object[0];
protected object[] m_eX3fSettingColumn7 = new object[0];
/// <summary>
/// Each callback is wrapped in an explicit new cbDisplayFormatX3F(...), which yields the same
/// delegate as the implicit method-group conversion. As in any field initializer, m_dispConv must
/// be static to be referenced here.
/// </summary>
protected PhotoInfoDisplayFormat.cbDisplayFormatX3F[] m_cbX3FInfoArray = new PhotoInfoDisplayFormat.cbDisplayFormatX3F[] {new PhotoInfoDisplayFormat.cbDisplayFormatX3F(m_dispConv.createDisplayValue_ResidualNoiseColor), new PhotoInfoDisplayFormat.cbDisplayFormatX3F(m_dispConv.createDisplayValue_ExposureColor), new PhotoInfoDisplayFormat.cbDisplayFormatX3F(m_dispConv.createDisplayValue_ContrastColor), new PhotoInfoDisplayFormat.cbDisplayFormatX3F(m_dispConv.createDisplayValue_ShadowColor), new PhotoInfoDisplayFormat.cbDisplayFormatX3F(m_dispConv.createDisplayValue_HighlightColor), new PhotoInfoDisplayFormat.cbDisplayFormatX3F(m_dispConv.createDisplayValue_SaturationColor), new PhotoInfoDisplayFormat.cbDisplayFormatX3F(m_dispConv.createDisplayValue_SharpnessColor), new PhotoInfoDisplayFormat.cbDisplayFormatX3F(m_dispConv.createDisplayValue_X3FillLightColor), new PhotoInfoDisplayFormat.cbDisplayFormatX3F(m_dispConv.createDisplayValue_HighlightPxcel), new PhotoInfoDisplayFormat.cbDisplayFormatX3F(m_dispConv.createDisplayValue_ToneCurveRange), new PhotoInfoDisplayFormat.cbDisplayFormatX3F(m_dispConv.createDisplayValue_ToneCurveShadow), new PhotoInfoDisplayFormat.cbDisplayFormatX3F(m_dispConv.createDisplayValue_ToneCurveDark), new PhotoInfoDisplayFormat.cbDisplayFormatX3F(m_dispConv.createDisplayValue_ToneCurveLight), new PhotoInfoDisplayFormat.cbDisplayFormatX3F(m_dispConv.createDisplayValue_ToneCurveHighLight), new PhotoInfoDisplayFormat.cbDisplayFormatX3F(m_dispConv.createDisplayValue_HighlightBlendLevelColor), new PhotoInfoDisplayFormat.cbDisplayFormatX3F(m_dispConv.createDisplayValue_ColorAdjustColor), new PhotoInfoDisplayFormat.cbDisplayFormatX3F(m_dispConv.createDisplayValue_NoiseReductionChromaColor), new PhotoInfoDisplayFormat.cbDisplayFormatX3F(m_dispConv.createDisplayValue_NoiseReductionLumaColor), new PhotoInfoDisplayFormat.cbDisplayFormatX3F(m_dispConv.createDisplayValue_NoiseReductionBandingColor), new PhotoInfoDisplayFormat.cbDisplayFormatX3F(m_dispConv.createDisplayValue_ColorAbberationCorrectionLenzColor_NODATA), new PhotoInfoDisplayFormat.cbDisplayFormatX3F(m_dispConv.createDisplayValue_ColorAbberationCorrectionManualColor_NODATA), new PhotoInfoDisplayFormat.cbDisplayFormatX3F(m_dispConv.createDisplayValue_DefringeGreenHueX3F_NODATA), new PhotoInfoDisplayFormat.cbDisplayFormatX3F(m_dispConv.createDisplayValue_DefringeGreenRangeX3F_NODATA), new PhotoInfoDisplayFormat.cbDisplayFormatX3F(m_dispConv.createDisplayValue_DefringeGreenAmountX3F_NODATA), new PhotoInfoDisplayFormat.cbDisplayFormatX3F(m_dispConv.createDisplayValue_DefringeMagentaHueX3F), new PhotoInfoDisplayFormat.cbDisplayFormatX3F(m_dispConv.createDisplayValue_DefringeMagentaRangeX3F), new PhotoInfoDisplayFormat.cbDisplayFormatX3F(m_dispConv.createDisplayValue_DefringeMagentaAmountX3F), new PhotoInfoDisplayFormat.cbDisplayFormatX3F(m_dispConv.createDisplayValue_GCRemovalColor), new PhotoInfoDisplayFormat.cbDisplayFormatX3F(m_dispConv.createDisplayValue_AspectRatioX3F)};
#endregion
		
/// <summary>
/// Unlike the monochrome variant, this class declares its own photo-info column 2 and 3 tables, and
/// it does not choose an SPPA APD number.
/// </summary>
public PhotoInfoX3fV4Color(ImageFileInfo clsImageFileInfo, PhotoInfoDisplayFormat.enumInfoKind eInfoKind = PhotoInfoDisplayFormat.enumInfoKind.Kind_PotoDialog): base(clsImageFileInfo, eInfoKind)
{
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
}

#region  共有メソッド 

	#endregion
#region  ヘルパメソッド 


	/// <summary>
	/// 画像の調整値設定処理を行います。
	/// </summary>
	/// <param name="stAdjust">[IN/OUT] 画像データ</param>
	protected override void setAdjustParam(ref StructAdjustmentParametersFloat stAdjust, ref StructAdjustmentParametersFloat? shootingAdjus)
	{
		// No SPPA section is selected on adjustmentCal, and the object is disposed before the
		// method returns.
		var adjustmentCal = new AdjustmentParametersIF(m_clsImageFileInfo);
		var MainProcess = LanveNor.Main.MainProcess.MainProcess.getInstance();

		// stAdjust is filled straight from the file header, with eProcessMode left as the caller
		// set it, and no SPPA read follows. shootingAdjus is never assigned, so it keeps the
		// caller's value, which is null if the caller passed null.
		MainProcess.getAdjustmentParametersFromHeader(adjustmentCal, ref stAdjust);

		adjustmentCal.Dispose();

		// This only clears the local reference to the singleton.
		MainProcess = null;
	}
	#endregion

}
}
