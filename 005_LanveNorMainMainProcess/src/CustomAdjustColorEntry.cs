/*
 * Holds one named colour setting as plain public fields, with no logic or checks of its own.
 * CustomAdjust.addColor writes Name from the key it stores the entry under, so a name set
 * beforehand is replaced.
 */
namespace LanveNor.Main.MainProcess
{
    /// <summary>
    /// カスタム調整値（カラー）: one named colour setting of the adjustment settings file.
    /// Values are kept in the float form of StructAdjustmentParametersFloat; switches and presets
    /// that the UI tests bit by bit are whole numbers.
    /// </summary>
    public class CustomAdjustColorEntry
    {
        /// <summary>
        /// 設定名称
        /// </summary>
        public string Name;

        /// <summary>
        /// The fields have no initialisers, so a new entry starts with every number 0 and Name null
        /// until a reader or addColor fills them.
        /// </summary>
        public float Exposure;
        public float Contrast;
        public float Blackness;
        public float Highlight;
        public float Saturation;
        public float Sharpness;
        public float FillLight;
        public float ColorAdjustR;
        public float ColorAdjustG;
        public float ColorAdjustB;

        public int WhiteBalance;
        public float ColorTemp;
        public int ColorMode;
        public float ColorModeEffetSlider;
        public int DuoTonePreset;
        public float HilightCorrection;
        public float ChromaNoise;
        public float LumaNoise;
        public float BandingNoise;
        public float ResidualNoise;

        /// <summary>
        /// ColorAberrationSW and DefringeSW are declared int, unlike the float values of their
        /// groups that follow each of them.
        /// </summary>
        public int ColorAberrationSW;
        public float ColorAberrationProfile;
        public float ColorAberrationRed;
        public float ColorAberrationBlue;
        public float ColorAberrationControl;

        public int DefringeSW;
        public float DefringeGreenHue;
        public float DefringeGreenRange;
        public float DefringeGreenFuzziness;
        public float DefringeMagentaHue;
        public float DefringeMagentaRange;
        public float DefringeMagentaFuzziness;

        public int AspectRatioEnum;
        public float HP_Correction;
        public float GCRemovalColor;

        public float ShadowCurve;
        public float DarkCurve;
        public float LightCurve;
        public float HighlightCurve;
        public float range1;
        public float range2;
        public float range3;
        public float range4;
        public float range5;
        public float ColorTornCurvPreset;

        /// <summary>
        /// The three SW fields of the shading, vignetting, distortion and diffraction groups below
        /// are declared float, not int, so code that fills or reads them must keep that type.
        /// </summary>
        public float ColorShadingCorrectSW;
        public float ColorShadingCorrectRed;
        public float ColorShadingCorrectBlue;
        public float ColorVignettingProfileSW;
        public float ColorVignettingRadius;
        public float ColorVignettingAmount;

        public float ColorDistortionProfileSW;
        public float ColorDistortionProfileControl;
        public float ColorDiffractionSW;
    }
}
