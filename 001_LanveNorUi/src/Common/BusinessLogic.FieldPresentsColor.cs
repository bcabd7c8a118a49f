/*
 * Compares a source set of colour adjustment parameters with a destination set, field by field,
 * and for each field whose value differs raises that field's presence flag on the destination
 * through SetAdjustmentParameters.SetFieldPresents, copying the source value across first when
 * bUpdateValue is true. Rational fields are compared on slNum only and, when copied, take both
 * slNum and slDen; single-value, boolean and enum fields are compared and copied directly. The
 * order of the checks matters in two places: the white balance preset is handled before the manual
 * temperature, whose test reads the destination preset, and the defringe switch is handled before
 * an optional pass that clears defringe flags with ReSetFieldPresents according to that switch.
 * The result says whether any compared field differed, whether or not values were copied.
 */
using LanveNor.Manager;
using ImageProcessingManager = LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.ImageProcessingManager;

namespace LanveNor.Ui.Common
{
    using Common = LanveNor.Common;

    //! @brief      Provide a file to describe the defines for the business logic.
    public partial class BusinessLogic
    {
        /// <summary>
        /// Update COLOR fileTheField presents according to parameters of source color
        /// </summary>
        /// <param name="srcAdjustParam">Source adjust parameter</param>
        /// <param name="destAdjustParam">Destination adjust parameter</param>
        /// <returns>Color status is change</returns>
        public static bool UpdateFiledPresentsColor(ImageProcessingManager.ClassAdjustmentParameters srcAdjustParam, bool bUpdateValue, ref ImageProcessingManager.ClassAdjustmentParameters destAdjustParam,bool bPartialReset = true)
        {
            // Starts false and is set by every block whose values differ, and nothing ever sets it
            // back. One difference anywhere therefore makes the method return true. The defringe
            // partial reset further down never touches it, so clearing flags alone cannot make the
            // result true.
            bool bDirty = false;

            // Contrast
            if (destAdjustParam.srContrastColor.slNum != srcAdjustParam.srContrastColor.slNum)
            {
                // bUpdateValue only decides whether the source value is copied; the presence flag
                // and bDirty below are set either way. Example: source contrast slNum 5,
                // destination slNum 3, bUpdateValue false. The destination keeps 3, flag 16 is
                // raised, and the method will return true.
                if (bUpdateValue)
                {
                    // The test above looks at slNum alone. The numerator and denominator are
                    // therefore copied together, so the destination holds a pair taken from a
                    // single source value. If two rationals differ only in slDen, they compare
                    // equal here and nothing is copied or flagged.
                    destAdjustParam.srContrastColor.slNum = srcAdjustParam.srContrastColor.slNum;
                    destAdjustParam.srContrastColor.slDen = srcAdjustParam.srContrastColor.slDen;
                }
                // Receives the destination after any copy, so the flag goes on the same parameters
                // whose value was just written. The field is picked by the literal id 16, not by
                // an EAdjustmentParameters member as in the reset calls further down.
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam, 16);
                bDirty = true;
            }
            // Exposure
            if (destAdjustParam.srExposureColor.slNum != srcAdjustParam.srExposureColor.slNum)
            {
                // Exposure follows the same compare, copy and flag steps with id 15. Each block
                // stands alone, so exposure is checked and flagged even when contrast has already
                // set bDirty.
                if (bUpdateValue)
                {
                    destAdjustParam.srExposureColor.slNum = srcAdjustParam.srExposureColor.slNum;
                    destAdjustParam.srExposureColor.slDen = srcAdjustParam.srExposureColor.slDen;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam, 15);
                bDirty = true;
            }
            // Highlights
            if (destAdjustParam.srHighlightColor.slNum != srcAdjustParam.srHighlightColor.slNum)
            {
                // The literal ids do not follow the order of the blocks. Highlights use 18, while
                // shadow, checked next, uses 17. When a block is added or moved, its id must come
                // from its field, not from its position in this list.
                if (bUpdateValue)
                {
                    destAdjustParam.srHighlightColor.slNum = srcAdjustParam.srHighlightColor.slNum;
                    destAdjustParam.srHighlightColor.slDen = srcAdjustParam.srHighlightColor.slDen;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam, 18);
                bDirty = true;
            }
            // Shadow
            if (destAdjustParam.srShadowColor.slNum != srcAdjustParam.srShadowColor.slNum)
            {
                // Shadow is paired with id 17. Like every block here, it raises its flag and sets
                // bDirty even when bUpdateValue is false and the destination value stays as it
                // was.
                if (bUpdateValue)
                {
                    destAdjustParam.srShadowColor.slNum = srcAdjustParam.srShadowColor.slNum;
                    destAdjustParam.srShadowColor.slDen = srcAdjustParam.srShadowColor.slDen;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam, 17);
                bDirty = true;
            }
            // Saturation
            if (destAdjustParam.srSaturationColor.slNum != srcAdjustParam.srSaturationColor.slNum)
            {
                // Saturation uses id 19. Its test and copy use only the srSaturationColor pair, so
                // it is unaffected by the tone fields checked above.
                if (bUpdateValue)
                {
                    destAdjustParam.srSaturationColor.slNum = srcAdjustParam.srSaturationColor.slNum;
                    destAdjustParam.srSaturationColor.slDen = srcAdjustParam.srSaturationColor.slDen;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam, 19);
                bDirty = true;
            }
            // Sharpness
            if (destAdjustParam.srSharpnessColor.slNum != srcAdjustParam.srSharpnessColor.slNum)
            {
                // Sharpness uses id 20. Its numerator and denominator come from the same source
                // value in one step, as in the other rational blocks.
                if (bUpdateValue)
                {
                    destAdjustParam.srSharpnessColor.slNum = srcAdjustParam.srSharpnessColor.slNum;
                    destAdjustParam.srSharpnessColor.slDen = srcAdjustParam.srSharpnessColor.slDen;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam, 20);
                bDirty = true;
            }
            // X3 fill light
            if (destAdjustParam.srX3FillLightColor.slNum != srcAdjustParam.srX3FillLightColor.slNum)
            {
                // This is the last tone rational before the three colour curve channels. Those
                // channels are single values, compared and copied whole with no denominator.
                if (bUpdateValue)
                {
                    destAdjustParam.srX3FillLightColor.slNum = srcAdjustParam.srX3FillLightColor.slNum;
                    destAdjustParam.srX3FillLightColor.slDen = srcAdjustParam.srX3FillLightColor.slDen;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam, 21);
                bDirty = true;
            }
            // Color adjustment (Red curve)
            if (destAdjustParam.usColorAdjustRed != srcAdjustParam.usColorAdjustRed)
            {
                // The red, green and blue channels are independent fields. A change in one raises
                // only its own flag (29, 30 or 31), and a single assignment copies it.
                if (bUpdateValue)
                {
                    destAdjustParam.usColorAdjustRed = srcAdjustParam.usColorAdjustRed;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam, 29);
                bDirty = true;
            }
            // Color adjustment (Green curve)
            if (destAdjustParam.usColorAdjustGreen != srcAdjustParam.usColorAdjustGreen)
            {
                if (bUpdateValue)
                {
                    // Green channel, id 30. A difference here alone is enough to return true, even
                    // if red and blue match.
                    destAdjustParam.usColorAdjustGreen = srcAdjustParam.usColorAdjustGreen;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam, 30);
                bDirty = true;
            }
            // Color adjustment (Blue curve)
            if (destAdjustParam.usColorAdjustBlue != srcAdjustParam.usColorAdjustBlue)
            {
                if (bUpdateValue)
                {
                    // Blue channel, id 31. It is compared and copied the same way as red and
                    // green.
                    destAdjustParam.usColorAdjustBlue = srcAdjustParam.usColorAdjustBlue;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam, 31);
                bDirty = true;
            }
            // Highlight correction
            if (destAdjustParam.srHighlightCorrection.slNum != srcAdjustParam.srHighlightCorrection.slNum)
            {
                if (bUpdateValue)
                {
                    // The highlight correction rational is separate from the highlight tone value
                    // above. It is compared on its own slNum and flagged with id 28.
                    destAdjustParam.srHighlightCorrection.slNum = srcAdjustParam.srHighlightCorrection.slNum;
                    destAdjustParam.srHighlightCorrection.slDen = srcAdjustParam.srHighlightCorrection.slDen;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam, 28);
                bDirty = true;
            }
            // White balance
            if (destAdjustParam.eWhiteBalancePreset != srcAdjustParam.eWhiteBalancePreset)
            {
                if (bUpdateValue)
                {
                    // This block must stay ahead of the manual temperature block. When
                    // bUpdateValue is true, this copy is what lets the next test see the source's
                    // preset rather than the old destination preset.
                    destAdjustParam.eWhiteBalancePreset = srcAdjustParam.eWhiteBalancePreset;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam, 32);
                bDirty = true;
            }
            // White balance (manual)
            if ((destAdjustParam.srWhiteBalanceTemperature.slNum != srcAdjustParam.srWhiteBalanceTemperature.slNum) &&    // Manual(Cct)
                 (destAdjustParam.eWhiteBalancePreset == Common.EWhiteBalancePreset.E_WB_COLOR_TEMP)) {
                // Reached only when the destination preset is the colour temperature preset. With
                // bUpdateValue true, that preset may have been copied from the source one step
                // earlier. With bUpdateValue false, the destination's own preset decides, so under
                // any other preset a temperature difference is ignored and does not set bDirty.
                if (bUpdateValue)
                {
                    destAdjustParam.srWhiteBalanceTemperature.slNum = srcAdjustParam.srWhiteBalanceTemperature.slNum;
                    destAdjustParam.srWhiteBalanceTemperature.slDen = srcAdjustParam.srWhiteBalanceTemperature.slDen;
                }
                // Example: the destination preset is different, the source preset is colour
                // temperature, source slNum is 5200 and destination slNum is 4000, with
                // bUpdateValue true. The preset block copies the preset and raises flag 32, this
                // test then sees temperature mode, so 5200 is copied and flag 68 is raised too.
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam, 68);
                bDirty = true;
            }
            // Color mode (Transform)
            if (destAdjustParam.eColorMode != srcAdjustParam.eColorMode &&
                srcAdjustParam.eColorMode != Common.EColorMode.E_COLOR_MODE_STANDARD)
            {
                // Reached only when the source mode is not STANDARD. A source set to STANDARD
                // leaves the destination's mode and flag 33 untouched and does not count as a
                // difference, even when the two modes differ.
                if (bUpdateValue)
                {
                    destAdjustParam.eColorMode = srcAdjustParam.eColorMode;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam, 33);
                bDirty = true;
            }
            // Color mode (Transform) effect
            if (destAdjustParam.srColorModeEffectSlider.slNum != srcAdjustParam.srColorModeEffectSlider.slNum)
            {
                // The effect slider is compared separately from the mode. It is copied and flagged
                // with id 134 even when the mode block above was skipped because the source mode
                // is STANDARD.
                if (bUpdateValue)
                {
                    destAdjustParam.srColorModeEffectSlider.slNum = srcAdjustParam.srColorModeEffectSlider.slNum;
                    destAdjustParam.srColorModeEffectSlider.slDen = srcAdjustParam.srColorModeEffectSlider.slDen;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam, 134);
                bDirty = true;
            }
            // Duotone (Preset)
            if (destAdjustParam.eDuoTonePreset != srcAdjustParam.eDuoTonePreset)
            {
                if (bUpdateValue)
                {
                    // The duotone preset is an enum copied whole and flagged with id 164. It is
                    // not tied to the colour mode check above.
                    destAdjustParam.eDuoTonePreset = srcAdjustParam.eDuoTonePreset;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam, 164);
                bDirty = true;
            }
            // Chroma noise removal
            if (destAdjustParam.srChromaNoiseColor.slNum != srcAdjustParam.srChromaNoiseColor.slNum)
            {
                // The four noise removal blocks (chroma, luminance, banding, residual) are
                // independent rationals, each with its own id. Residual uses 85, apart from the 34
                // to 36 used by the other three.
                if (bUpdateValue)
                {
                    destAdjustParam.srChromaNoiseColor.slNum = srcAdjustParam.srChromaNoiseColor.slNum;
                    destAdjustParam.srChromaNoiseColor.slDen = srcAdjustParam.srChromaNoiseColor.slDen;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam, 34);
                bDirty = true;
            }
            // Luminance noise removal
            if (destAdjustParam.srLumaNoiseColor.slNum != srcAdjustParam.srLumaNoiseColor.slNum)
            {
                if (bUpdateValue)
                {
                    // Luminance noise uses id 35. It is copied as a slNum and slDen pair like
                    // chroma noise.
                    destAdjustParam.srLumaNoiseColor.slNum = srcAdjustParam.srLumaNoiseColor.slNum;
                    destAdjustParam.srLumaNoiseColor.slDen = srcAdjustParam.srLumaNoiseColor.slDen;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam, 35);
                bDirty = true;
            }
            // Banding noise removal
            if (destAdjustParam.srBandingNoiseColor.slNum != srcAdjustParam.srBandingNoiseColor.slNum)
            {
                if (bUpdateValue)
                {
                    // Banding noise uses id 36. A difference here sets bDirty even when the other
                    // noise fields match.
                    destAdjustParam.srBandingNoiseColor.slNum = srcAdjustParam.srBandingNoiseColor.slNum;
                    destAdjustParam.srBandingNoiseColor.slDen = srcAdjustParam.srBandingNoiseColor.slDen;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam, 36);
                bDirty = true;
            }
            // Residual luminance noise removal
            if (destAdjustParam.srResidualColor.slNum != srcAdjustParam.srResidualColor.slNum)
            {
                if (bUpdateValue)
                {
                    // Residual luminance noise uses id 85. Its test looks only at
                    // srResidualColor.slNum.
                    destAdjustParam.srResidualColor.slNum = srcAdjustParam.srResidualColor.slNum;
                    destAdjustParam.srResidualColor.slDen = srcAdjustParam.srResidualColor.slDen;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam, 85);
                bDirty = true;
            }
            // Color aberration removal (Prifile, Red, Blue, Switch)
            if (destAdjustParam.srColorAberrationProfile.slNum != srcAdjustParam.srColorAberrationProfile.slNum)
            {
                if (bUpdateValue)
                {
                    // The aberration profile, red, blue and switch are four separate checks.
                    // Because the switch is compared last, the values are copied and flagged even
                    // when the switch itself is unchanged.
                    destAdjustParam.srColorAberrationProfile.slNum = srcAdjustParam.srColorAberrationProfile.slNum;
                    destAdjustParam.srColorAberrationProfile.slDen = srcAdjustParam.srColorAberrationProfile.slDen;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam, 40);
                bDirty = true;
            }
            // The red aberration amount is compared on its own and uses id 41, so it can change
            // without the profile or blue amount.
            if (destAdjustParam.srColorAberrationRed.slNum != srcAdjustParam.srColorAberrationRed.slNum)
            {
                if (bUpdateValue)
                {
                    destAdjustParam.srColorAberrationRed.slNum = srcAdjustParam.srColorAberrationRed.slNum;
                    destAdjustParam.srColorAberrationRed.slDen = srcAdjustParam.srColorAberrationRed.slDen;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam, 41);
                bDirty = true;
            }
            // The blue aberration amount uses id 42 and follows the same pair copy as red.
            if (destAdjustParam.srColorAberrationBlue.slNum != srcAdjustParam.srColorAberrationBlue.slNum)
            {
                if (bUpdateValue)
                {
                    destAdjustParam.srColorAberrationBlue.slNum = srcAdjustParam.srColorAberrationBlue.slNum;
                    destAdjustParam.srColorAberrationBlue.slDen = srcAdjustParam.srColorAberrationBlue.slDen;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam, 42);
                bDirty = true;
            }
            // The switch uses id 39, lower than the three ids set just above. The flag calls
            // therefore do not run in id order, and nothing here depends on that order.
            if (destAdjustParam.eColorAberrationSwitch != srcAdjustParam.eColorAberrationSwitch)
            {
                if (bUpdateValue)
                {
                    destAdjustParam.eColorAberrationSwitch = srcAdjustParam.eColorAberrationSwitch;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam, 39);
                bDirty = true;
            }
            // Lens correction (User Adjust Control)
            if (destAdjustParam.srColorAberrationControl.slNum != srcAdjustParam.srColorAberrationControl.slNum)
            {
                // The user control rational uses id 136. It is compared separately from the
                // aberration profile and switch above.
                if (bUpdateValue)
                {
                    destAdjustParam.srColorAberrationControl.slNum = srcAdjustParam.srColorAberrationControl.slNum;
                    destAdjustParam.srColorAberrationControl.slDen = srcAdjustParam.srColorAberrationControl.slDen;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam, 136);
                bDirty = true;
            }
            // Green Hue
            if (destAdjustParam.ssDefringeGreenHue != srcAdjustParam.ssDefringeGreenHue)
            {
                // Green hue is a single value copied with one assignment. The range and fuzziness
                // fields that follow are numerator and denominator pairs.
                if (bUpdateValue)
                {
                    destAdjustParam.ssDefringeGreenHue = srcAdjustParam.ssDefringeGreenHue;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam, 44);
                bDirty = true;
            }
            // Green Range
            if (destAdjustParam.srDefringeGreenRange.slNum != srcAdjustParam.srDefringeGreenRange.slNum)
            {
                if (bUpdateValue)
                {
                    // Green range uses id 45. Its copy takes both parts from the source pair.
                    destAdjustParam.srDefringeGreenRange.slNum = srcAdjustParam.srDefringeGreenRange.slNum;
                    destAdjustParam.srDefringeGreenRange.slDen = srcAdjustParam.srDefringeGreenRange.slDen;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam, 45);
                bDirty = true;
            }
            // Green Fuzziness
            if (destAdjustParam.srDefringeGreenFuzziness.slNum != srcAdjustParam.srDefringeGreenFuzziness.slNum)
            {
                if (bUpdateValue)
                {
                    // Green fuzziness uses id 46. The flag set here can still be cleared by the
                    // partial reset below, depending on the defringe switch.
                    destAdjustParam.srDefringeGreenFuzziness.slNum = srcAdjustParam.srDefringeGreenFuzziness.slNum;
                    destAdjustParam.srDefringeGreenFuzziness.slDen = srcAdjustParam.srDefringeGreenFuzziness.slDen;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam, 46);
                bDirty = true;
            }
            // Magenta Hue
            if (destAdjustParam.ssDefringeMagentaHue != srcAdjustParam.ssDefringeMagentaHue)
            {
                if (bUpdateValue)
                {
                    // Magenta hue is a single value with id 47. It mirrors green hue.
                    destAdjustParam.ssDefringeMagentaHue = srcAdjustParam.ssDefringeMagentaHue;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam, 47);
                bDirty = true;
            }
            // Magenta Range
            if (destAdjustParam.srDefringeMagentaRange.slNum != srcAdjustParam.srDefringeMagentaRange.slNum)
            {
                if (bUpdateValue)
                {
                    // Magenta range uses id 48. The flag set here can be cleared again by the
                    // partial reset below.
                    destAdjustParam.srDefringeMagentaRange.slNum = srcAdjustParam.srDefringeMagentaRange.slNum;
                    destAdjustParam.srDefringeMagentaRange.slDen = srcAdjustParam.srDefringeMagentaRange.slDen;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam, 48);
                bDirty = true;
            }
            // Magenta Fuzziness
            if (destAdjustParam.srDefringeMagentaFuzziness.slNum != srcAdjustParam.srDefringeMagentaFuzziness.slNum)
            {
                if (bUpdateValue)
                {
                    // Magenta fuzziness uses id 49. It is the last of the six defringe value
                    // fields the reset below may clear.
                    destAdjustParam.srDefringeMagentaFuzziness.slNum = srcAdjustParam.srDefringeMagentaFuzziness.slNum;
                    destAdjustParam.srDefringeMagentaFuzziness.slDen = srcAdjustParam.srDefringeMagentaFuzziness.slDen;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam, 49);
                bDirty = true;
            }
            // Lens Correction Switch
            if (destAdjustParam.eDefringeSwitch != srcAdjustParam.eDefringeSwitch)
            {
                if (bUpdateValue)
                {
                    // This must run before the partial reset. With bUpdateValue true, the reset
                    // then acts on the switch just copied from the source; with bUpdateValue
                    // false, it acts on the destination's unchanged switch.
                    destAdjustParam.eDefringeSwitch = srcAdjustParam.eDefringeSwitch;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam, 43);
                bDirty = true;
            }
            // Lens Correction Switch
            if (bPartialReset)
            {
                // This pass runs on every call where bPartialReset is true, the default, whether
                // or not anything differed above. It only clears flags: destination values and
                // bDirty are left as they are. A flag cleared here may have been raised earlier in
                // this same call, so a defringe difference can make the method return true while
                // leaving no flag for that field.
                if (destAdjustParam.eDefringeSwitch == Common.EFringeCorrectionSwitch.E_DEFRINGE_OFF)
                {
                    // When the switch is Off, all six green and magenta hue, range and fuzziness
                    // flags are cleared. A switch value not named in this chain (Both) clears nothing.
                    SetAdjustmentParameters.ReSetFieldPresents(destAdjustParam, Common.EAdjustmentParameters.E_FID_ssDefringeGreenHue);
                    SetAdjustmentParameters.ReSetFieldPresents(destAdjustParam, Common.EAdjustmentParameters.E_FID_srDefringeGreenRange);
                    SetAdjustmentParameters.ReSetFieldPresents(destAdjustParam, Common.EAdjustmentParameters.E_FID_srDefringeGreenFuzziness);
                    SetAdjustmentParameters.ReSetFieldPresents(destAdjustParam, Common.EAdjustmentParameters.E_FID_ssDefringeMagentaHue);
                    SetAdjustmentParameters.ReSetFieldPresents(destAdjustParam, Common.EAdjustmentParameters.E_FID_srDefringeMagentaRange);
                    SetAdjustmentParameters.ReSetFieldPresents(destAdjustParam, Common.EAdjustmentParameters.E_FID_srDefringeMagentaFuzziness);
                }
                else if (destAdjustParam.eDefringeSwitch == Common.EFringeCorrectionSwitch.E_DEFRINGE_G)
                {
                    // Green only: the three magenta flags are cleared. The green flags, including
                    // any raised a few steps above, are kept.
                    SetAdjustmentParameters.ReSetFieldPresents(destAdjustParam, Common.EAdjustmentParameters.E_FID_ssDefringeMagentaHue);
                    SetAdjustmentParameters.ReSetFieldPresents(destAdjustParam, Common.EAdjustmentParameters.E_FID_srDefringeMagentaRange);
                    SetAdjustmentParameters.ReSetFieldPresents(destAdjustParam, Common.EAdjustmentParameters.E_FID_srDefringeMagentaFuzziness);
                }
                else if (destAdjustParam.eDefringeSwitch == Common.EFringeCorrectionSwitch.E_DEFRINGE_M)
                {
                    // Magenta only: the mirror of the green case. The green flags are cleared even
                    // if this call has just raised them because the green values differed.
                    SetAdjustmentParameters.ReSetFieldPresents(destAdjustParam, Common.EAdjustmentParameters.E_FID_ssDefringeGreenHue);
                    SetAdjustmentParameters.ReSetFieldPresents(destAdjustParam, Common.EAdjustmentParameters.E_FID_srDefringeGreenRange);
                    SetAdjustmentParameters.ReSetFieldPresents(destAdjustParam, Common.EAdjustmentParameters.E_FID_srDefringeGreenFuzziness);
                }
            }
            // Trimming (Left)                
            if (destAdjustParam.usTrimmingLeft != srcAdjustParam.usTrimmingLeft)
            {
                if (bUpdateValue)
                {
                    // Each edge copy also brings eAspectRatio from the source. The aspect ratio
                    // has no comparison of its own, so it only follows the source when some edge
                    // differs and bUpdateValue is true.
                    destAdjustParam.usTrimmingLeft = srcAdjustParam.usTrimmingLeft;
                    destAdjustParam.eAspectRatio = srcAdjustParam.eAspectRatio;
                }
                // All four ids, 69 to 72, are raised whichever edge changed, so any crop edit
                // flags the whole rectangle. If several edges differ, the same four flags are
                // simply set again.
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam, 69);
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam, 70);
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam, 71);
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam, 72);
                bDirty = true;
            }
            // Trimming (Top)
            if (destAdjustParam.usTrimmingTop != srcAdjustParam.usTrimmingTop)
            {
                if (bUpdateValue)
                {
                    // Top edge: same four flags and aspect ratio copy as the left edge. If only
                    // the top differs, the left, right and bottom values are not copied, but their
                    // flags are still raised.
                    destAdjustParam.usTrimmingTop = srcAdjustParam.usTrimmingTop;
                    destAdjustParam.eAspectRatio = srcAdjustParam.eAspectRatio;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam, 69);
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam, 70);
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam, 71);
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam, 72);
                bDirty = true;
            }
            // Trimming (Right)
            if (destAdjustParam.usTrimmingRight != srcAdjustParam.usTrimmingRight)
            {
                if (bUpdateValue)
                {
                    // Right edge: the aspect ratio is copied again here. When several edges
                    // differ, it ends up as the source value each time.
                    destAdjustParam.usTrimmingRight = srcAdjustParam.usTrimmingRight;
                    destAdjustParam.eAspectRatio = srcAdjustParam.eAspectRatio;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam, 69);
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam, 70);
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam, 71);
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam, 72);
                bDirty = true;
            }
            // Trimming (Bottom)
            if (destAdjustParam.usTrimmingBottom != srcAdjustParam.usTrimmingBottom)
            {
                if (bUpdateValue)
                {
                    // Bottom edge: the last of the four edge checks. It raises the same ids 69 to
                    // 72.
                    destAdjustParam.usTrimmingBottom = srcAdjustParam.usTrimmingBottom;
                    destAdjustParam.eAspectRatio = srcAdjustParam.eAspectRatio;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam, 69);
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam, 70);
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam, 71);
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam, 72);
                bDirty = true;
            }
            // Color HP
            if (destAdjustParam.bColorHPCorrectionSwitch != srcAdjustParam.bColorHPCorrectionSwitch)
            {
                if (bUpdateValue)
                {
                    // The boolean correction switch is compared and copied directly and flagged
                    // with id 73.
                    destAdjustParam.bColorHPCorrectionSwitch = srcAdjustParam.bColorHPCorrectionSwitch;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam, 73);
                bDirty = true;
            }
            // Level of GC removal process
            if (destAdjustParam.usGCRemovalColor != srcAdjustParam.usGCRemovalColor)
            {
                if (bUpdateValue)
                {
                    // The removal level is a single ushort with id 89. Any difference, including
                    // to zero, counts as a change.
                    destAdjustParam.usGCRemovalColor = srcAdjustParam.usGCRemovalColor;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam, 89);
                bDirty = true;
            }
            // Color Tone Editor (Range 1st)
            if (destAdjustParam.usToneCurveEditorRangeSlider1st != srcAdjustParam.usToneCurveEditorRangeSlider1st)
            {
                if (bUpdateValue)
                {
                    // The five range sliders are separate values flagged 109 and then 118 to 121.
                    // Each can change alone without affecting the others.
                    destAdjustParam.usToneCurveEditorRangeSlider1st = srcAdjustParam.usToneCurveEditorRangeSlider1st;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam, 109);
                bDirty = true;
            }
            // Color Tone Editor (Range 2nd)
            if (destAdjustParam.usToneCurveEditorRangeSlider2nd != srcAdjustParam.usToneCurveEditorRangeSlider2nd)
            {
                if (bUpdateValue)
                {
                    // Second range slider, id 118. The gap after 109 means the slider ids cannot
                    // be derived from the first one.
                    destAdjustParam.usToneCurveEditorRangeSlider2nd = srcAdjustParam.usToneCurveEditorRangeSlider2nd;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam, 118);
                bDirty = true;
            }
            // Color Tone Editor (Range 3rd)
            if (destAdjustParam.usToneCurveEditorRangeSlider3rd != srcAdjustParam.usToneCurveEditorRangeSlider3rd)
            {
                if (bUpdateValue)
                {
                    // Third range slider, id 119.
                    destAdjustParam.usToneCurveEditorRangeSlider3rd = srcAdjustParam.usToneCurveEditorRangeSlider3rd;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam, 119);
                bDirty = true;
            }
            // Color Tone Editor (Range 4th)
            if (destAdjustParam.usToneCurveEditorRangeSlider4th != srcAdjustParam.usToneCurveEditorRangeSlider4th)
            {
                if (bUpdateValue)
                {
                    // Fourth range slider, id 120.
                    destAdjustParam.usToneCurveEditorRangeSlider4th = srcAdjustParam.usToneCurveEditorRangeSlider4th;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam, 120);
                bDirty = true;
            }
            // Color Tone Editor (Range 5th)
            if (destAdjustParam.usToneCurveEditorRangeSlider5th != srcAdjustParam.usToneCurveEditorRangeSlider5th)
            {
                if (bUpdateValue)
                {
                    // Fifth range slider, id 121. This is the last of the slider values.
                    destAdjustParam.usToneCurveEditorRangeSlider5th = srcAdjustParam.usToneCurveEditorRangeSlider5th;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam, 121);
                bDirty = true;
            }
            // Color Tone Editor (Shadow)
            if (destAdjustParam.srShadowCurve.slNum != srcAdjustParam.srShadowCurve.slNum)
            {
                if (bUpdateValue)
                {
                    // The tone editor curve points are rationals whose ids follow no block order:
                    // shadow 100, dark 99, highlight 87, light 88.
                    destAdjustParam.srShadowCurve.slNum = srcAdjustParam.srShadowCurve.slNum;
                    destAdjustParam.srShadowCurve.slDen = srcAdjustParam.srShadowCurve.slDen;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam, 100);
                bDirty = true;
            }
            // Color Tone Editor (Dark)
            if (destAdjustParam.srDarkCurve.slNum != srcAdjustParam.srDarkCurve.slNum)
            {
                if (bUpdateValue)
                {
                    // The dark point uses id 99 and copies both parts of the pair.
                    destAdjustParam.srDarkCurve.slNum = srcAdjustParam.srDarkCurve.slNum;
                    destAdjustParam.srDarkCurve.slDen = srcAdjustParam.srDarkCurve.slDen;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam, 99);
                bDirty = true;
            }
            // Color Tone Editor (Highlight)
            if (destAdjustParam.srHighlightCurve.slNum != srcAdjustParam.srHighlightCurve.slNum)
            {
                if (bUpdateValue)
                {
                    // The highlight curve point is separate from the srHighlightColor and
                    // srHighlightCorrection fields checked earlier. It has its own id, 87.
                    destAdjustParam.srHighlightCurve.slNum = srcAdjustParam.srHighlightCurve.slNum;
                    destAdjustParam.srHighlightCurve.slDen = srcAdjustParam.srHighlightCurve.slDen;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam, 87);
                bDirty = true;
            }
            // Color Tone Editor (Light)
            if (destAdjustParam.srLightCurve.slNum != srcAdjustParam.srLightCurve.slNum)
            {
                if (bUpdateValue)
                {
                    // The light point uses id 88.
                    destAdjustParam.srLightCurve.slNum = srcAdjustParam.srLightCurve.slNum;
                    destAdjustParam.srLightCurve.slDen = srcAdjustParam.srLightCurve.slDen;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam, 88);
                bDirty = true;
            }
            // Color Tone Editor (String color)
            if (destAdjustParam.eToneCurveEditorStringColor != srcAdjustParam.eToneCurveEditorStringColor)
            {
                if (bUpdateValue)
                {
                    // The string colour is an enum copied whole and flagged with id 149.
                    destAdjustParam.eToneCurveEditorStringColor = srcAdjustParam.eToneCurveEditorStringColor;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam, 149);
                bDirty = true;
            }
            // Shading Correction Switch
            if (destAdjustParam.bShadingCorrectionSwitchColor != srcAdjustParam.bShadingCorrectionSwitchColor)
            {
                if (bUpdateValue)
                {
                    // This shading switch is compared apart from the red and blue amounts that
                    // follow. Those amounts are flagged even when the switch matches.
                    destAdjustParam.bShadingCorrectionSwitchColor = srcAdjustParam.bShadingCorrectionSwitchColor;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam, 111);
                bDirty = true;
            }
            // Shading Correction Red
            if (destAdjustParam.srShadingCorrectionRedColor.slNum != srcAdjustParam.srShadingCorrectionRedColor.slNum)
            {
                if (bUpdateValue)
                {
                    // Shading red uses id 113, copied as a pair.
                    destAdjustParam.srShadingCorrectionRedColor.slNum = srcAdjustParam.srShadingCorrectionRedColor.slNum;
                    destAdjustParam.srShadingCorrectionRedColor.slDen = srcAdjustParam.srShadingCorrectionRedColor.slDen;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam, 113);
                bDirty = true;
            }
            // Shading Correction Blue
            if (destAdjustParam.srShadingCorrectionBlueColor.slNum != srcAdjustParam.srShadingCorrectionBlueColor.slNum)
            {
                if (bUpdateValue)
                {
                    // Shading blue uses id 114. It is compared independently of shading red.
                    destAdjustParam.srShadingCorrectionBlueColor.slNum = srcAdjustParam.srShadingCorrectionBlueColor.slNum;
                    destAdjustParam.srShadingCorrectionBlueColor.slDen = srcAdjustParam.srShadingCorrectionBlueColor.slDen;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam, 114);
                bDirty = true;
            }
            // Vignetting Profile Switch
            if (destAdjustParam.bVignettingProfileSwitchColor != srcAdjustParam.bVignettingProfileSwitchColor)
            {
                if (bUpdateValue)
                {
                    // The vignetting profile switch is a boolean with id 137. The manual radius
                    // and amount below are checked whatever its value.
                    destAdjustParam.bVignettingProfileSwitchColor = srcAdjustParam.bVignettingProfileSwitchColor;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam, 137);
                bDirty = true;
            }
            // Vignettging Correction Manual Radius
            if (destAdjustParam.srVignettingManualRadiusColor.slNum != srcAdjustParam.srVignettingManualRadiusColor.slNum)
            {
                if (bUpdateValue)
                {
                    // The manual radius rational uses id 138.
                    destAdjustParam.srVignettingManualRadiusColor.slNum = srcAdjustParam.srVignettingManualRadiusColor.slNum;
                    destAdjustParam.srVignettingManualRadiusColor.slDen = srcAdjustParam.srVignettingManualRadiusColor.slDen;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam, 138);
                bDirty = true;
            }
            // Vignetting Correction Manual Amount
            if (destAdjustParam.srVignettingManualAmountColor.slNum != srcAdjustParam.srVignettingManualAmountColor.slNum)
            {
                if (bUpdateValue)
                {
                    // The manual amount rational uses id 139.
                    destAdjustParam.srVignettingManualAmountColor.slNum = srcAdjustParam.srVignettingManualAmountColor.slNum;
                    destAdjustParam.srVignettingManualAmountColor.slDen = srcAdjustParam.srVignettingManualAmountColor.slDen;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam, 139);
                bDirty = true;
            }
            // Distortion Profile Switch
            if (destAdjustParam.bDistortionProfileSwitchColor != srcAdjustParam.bDistortionProfileSwitchColor)
            {
                if (bUpdateValue)
                {
                    // The distortion profile switch is a boolean with id 143. It is compared apart
                    // from the control value below.
                    destAdjustParam.bDistortionProfileSwitchColor = srcAdjustParam.bDistortionProfileSwitchColor;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam, 143);
                bDirty = true;
            }
            // Distortion Profile Control
            if (destAdjustParam.srDistortionProfileControlColor.slNum != srcAdjustParam.srDistortionProfileControlColor.slNum)
            {
                if (bUpdateValue)
                {
                    // The distortion control rational uses id 144.
                    destAdjustParam.srDistortionProfileControlColor.slNum = srcAdjustParam.srDistortionProfileControlColor.slNum;
                    destAdjustParam.srDistortionProfileControlColor.slDen = srcAdjustParam.srDistortionProfileControlColor.slDen;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam, 144);
                bDirty = true;
            }
            // Diffraction Switch
            if (destAdjustParam.bDiffractionSwitchColor != srcAdjustParam.bDiffractionSwitchColor)
            {
                if (bUpdateValue)
                {
                    // The diffraction switch is the final field compared, with id 147.
                    destAdjustParam.bDiffractionSwitchColor = srcAdjustParam.bDiffractionSwitchColor;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam, 147);
                bDirty = true;
            }         
            // True when at least one compared field differed, even if bUpdateValue was false and
            // nothing was copied. Flags cleared by the partial reset have no effect on this value.
            return bDirty;
        }
    }
}
