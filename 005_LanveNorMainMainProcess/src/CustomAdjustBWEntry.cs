/*
 * Holds one named monochrome setting as public fields; AdjustmentParametersSettingFile writes each
 * such entry through XmlSerializer as an Entry element under Monochrome, and CustomAdjust.addBW
 * keys it by Name.
 */
namespace LanveNor.Main.MainProcess
{
    /// <summary>
    /// カスタム調整値（モノクロ）: one named monochrome setting of the adjustment settings file.
    /// Values are kept in the float form of StructAdjustmentParametersFloat; switches and presets
    /// that the UI tests bit by bit are whole numbers.
    /// </summary>
    public class CustomAdjustBWEntry
    {
        /// <summary>
        /// 設定名称
        /// </summary>
        public string Name;

        /// <summary>
        /// Each public field becomes an XML element of the same name, so renaming one makes values
        /// already saved under the old name load as 0.
        /// </summary>
        public float Exposure;
        public float Contrast;
        public float Blackness;
        public float Highlight;
        public float Sharpness;
        public float FillLight;
        public float ColorAdjustR;
        public float ColorAdjustG;
        public float ColorAdjustB;

        /// <summary>
        /// A bool is written as true or false, unlike the number-valued fields around it.
        /// </summary>
        public bool State;
        public float Size;
        public float Roughness;
        public float LumaNoiseBW;
        public float BandingNoiseBW;
        public float ResidualNoiseBW;
        public float VignettingSwitch;
        public float VignettingMidPoint;
        public float VignettingAmount;

        public float ToneR;
        public float ToneG;
        public float ToneB;
        public float ToneEffectSlider;
        public float TonePreset;
        /// <summary>
        /// Stored as a whole number, so a fractional value cannot reach the file for this field.
        /// </summary>
        public int AspectRatioEnum;
        public float HP_CorrectionBW;

        public float MonoShadowCurve;
        public float MonoDarkCurve;
        public float MonoLightCurve;
        public float MonoHighlightCurve;
        public float MonoRange1;
        public float MonoRange2;
        public float MonoRange3;
        public float MonoRange4;
        public float MonoRange5;
        public float MonoTornCurvPreset;

        /// <summary>
        /// These fields follow the curve group in declaration order, which XmlSerializer keeps in
        /// the written file.
        /// </summary>
        public float MonoShadingCorrectSW;
        public float MonoShadingCorrectRed;
        public float MonoShadingCorrectBlue;
        public float MonoVignettingProfileSW;
        public float MonoVignettingRadius;
        public float MonoVignettingAmount;

        public float MonoDistortionProfileSW;
        public float MonoDistortionProfileControl;
        public float MonoDiffractionSW;
    }
}
