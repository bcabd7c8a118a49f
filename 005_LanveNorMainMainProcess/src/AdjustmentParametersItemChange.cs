using System;
using LanveNor.Manager.ImageProcessingManager;

namespace LanveNor.Main.MainProcess
{
    /// <summary>
    /// 調整パラメータの値変換: between the float form of the adjustment values
    /// (StructAdjustmentParametersFloat, the settings files) and the rational form of the
    /// processing library (ClassAdjustmentParameters).
    /// </summary>
    public class AdjustmentParametersItemChange
    {
        /// <summary>
        /// Float to rational on the step of the processing library: the value is rounded to the
        /// nearest whole number of steps and kept over the step's denominator. For example 0.34
        /// on a step of 1/10 gives 3/10. A step without a numerator only fixes the denominator.
        /// </summary>
        public static ClassAdjustmentParameters.SRATIONAL FLOATtoSRATIONAL(float fValue, ClassAdjustmentParameters.SRATIONAL srStep)
        {
            ClassAdjustmentParameters.SRATIONAL srValue = new ClassAdjustmentParameters.SRATIONAL();
            srValue.slDen = (srStep.slDen != 0) ? srStep.slDen : 1;
            if (srStep.slNum != 0)
            {
                srValue.slNum = (Int32)Math.Round(fValue * srValue.slDen / srStep.slNum, MidpointRounding.AwayFromZero) * srStep.slNum;
            }
            else
            {
                srValue.slNum = (Int32)Math.Round(fValue * srValue.slDen, MidpointRounding.AwayFromZero);
            }
            return srValue;
        }

        /// <summary>
        /// Rational to float; a rational without a denominator is 0.
        /// </summary>
        public static float SRATIONALtoFLOAT(ClassAdjustmentParameters.SRATIONAL srValue)
        {
            if (srValue.slDen == 0)
            {
                return 0.0f;
            }
            return (float)srValue.slNum / (float)srValue.slDen;
        }
    }
}
