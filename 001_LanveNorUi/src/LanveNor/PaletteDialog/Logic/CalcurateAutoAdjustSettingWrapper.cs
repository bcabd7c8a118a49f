using System.Linq;
using LanveNor.Common;

namespace LanveNor.PaletteDialog.Logic
{
    /// <summary>
    /// About:This class is methods of the RGBアトバランス関連の演算処理.
    /// </summary>
    public static class CalcurateAutoAdjustSettingWrapper
    {
        /// <summary>
        /// About : Calculates LBCC and RGB values from the GBAM positions.
        /// </summary>
        /// <param name="greenPosition">Parameter of green position.</param>
        /// <param name="bluePosition">Parameter of blue position.</param>
        /// <param name="amberPosition">Parameter of amber position.</param>
        /// <param name="magentPosition">Parameter of magenta position.</param>
        /// <returns>Returns a tuple containing LBCC values and RGB values.</returns>
        public static (FColorFloat, FColorFloat) calculatingRGBValues(double greenPosition, double bluePosition, double amberPosition, double magentPosition)
        {
            // Converts through LBCC. Both the intermediate LBCC and the RGB derived from it are
            // returned, so callers need not convert again.
            FColorFloat lbccValueResult = CalcurateAutoAdjustSetting.ChangeGBAMToLBCC(greenPosition, bluePosition, amberPosition, magentPosition);

            FColorFloat rgbValue = CalcurateAutoAdjustSetting.ChangeLBCCToRGB(lbccValueResult);
            return (lbccValueResult, rgbValue);
        }

        /// <summary>
        /// Calculates GBAM and RGB values from the given RGB values.
        /// </summary>
        /// <param name="greenPosition">Parameter of green position.</param>
        /// <param name="bluePosition">Parameter of blue position.</param>
        /// <param name="amberPosition">Parameter of amber position.</param>
        /// <param name="magentPosition">Parameter of magenta position.</param>
        /// <param name="rgb">Struct Contains RGB values.</param>
        /// <returns>Returns a tuple containing GBAM values and RGB values.</returns>
        public static (FColorFloat, FColorFloat) calculatingGBAMValues(ref double greenPosition, ref double bluePosition, ref double amberPosition, ref double magentPosition, FColorFloat rgb)
        {

            FColorFloat lbccValueResult = CalcurateAutoAdjustSetting.ChangeRGBToLBCC(rgb);
            // Writes the four positions back through the ref parameters. The returned value is the
            // GBAM result of the same conversion.
            FColorFloat gbamValueResult = CalcurateAutoAdjustSetting.ChangeLBCCToGBAM(lbccValueResult, ref greenPosition, ref bluePosition, ref amberPosition, ref magentPosition);

            // RGB is rebuilt from LBCC rather than passing the input through, so the returned RGB
            // is the converted one.
            FColorFloat rgbValue = CalcurateAutoAdjustSetting.ChangeLBCCToRGB(lbccValueResult);
            return (gbamValueResult, rgbValue);
        }
    }
}
