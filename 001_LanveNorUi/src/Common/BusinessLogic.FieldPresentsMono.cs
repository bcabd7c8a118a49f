/*
 * Compares a source set of monochrome adjustment parameters with a destination set one field at a
 * time and returns whether any field differs. Each differing value can optionally be copied into
 * the destination, and each differing field is marked as present in the destination through
 * SetAdjustmentParameters.SetFieldPresents. Film grain and the vignetting effect each have an
 * on/off switch; when partial reset is requested and the destination switch is off after the
 * comparison, the presence marks of the sliders that depend on it are cleared again. The four
 * trimming edges are handled as one group. Two smaller helpers decide from file type and version
 * whether an image file counts for selection, and fill a custom color entry with camera reset
 * defaults converted to float form.
 */
using LanveNor.Common;
using LanveNor.Main.MainProcess;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.PreferenceManager;

namespace LanveNor.Ui.Common
{
    public partial class BusinessLogic
    {
        #region adjust module api

        /// <summary>
        /// パラメータ格納政内容比較　処理
        /// </summary>
        /// <param name="srcAdjustParam">ソース調整パラメータ</param>
        /// <param name="bUpdateValue">更新するフラグ</param>
        /// <param name="destAdjustParam">　調整パラメータ</param>
        /// <param name="bPartialReset">初期値なら、リセットにするか</param>
        public static bool UpdateFiledPresentsMono(ClassAdjustmentParameters srcAdjustParam, bool bUpdateValue,
                                                   ref ClassAdjustmentParameters destAdjustParam,
                                                   bool bPartialReset = true)
        {
            // bIsModify starts false and becomes true as soon as any compared field differs.
            // Nothing in the method sets it back to false, so a later ReSetFieldPresents call does
            // not change the returned result. Both parameter sets must be non-null, because every
            // block reads from both of them without a check. With bUpdateValue false, no
            // destination value is written, so the method only reports and marks the fields that
            // differ.
            var bIsModify = false;
            // For rational fields only slNum is compared, and slDen is copied along with it when
            // slNum differs. Example: destination 5/10 and source 5/20 count as equal here, so
            // nothing is copied or marked for exposure, and this block alone leaves the result
            // false.
            if (destAdjustParam.srExposureMonochrome.slNum != srcAdjustParam.srExposureMonochrome.slNum)
            {
                // The presence mark below is set whether or not the value is copied. With
                // bUpdateValue false the destination is therefore flagged for a field that still
                // holds its old value.
                if (bUpdateValue)
                {
                    // Numerator and denominator are copied as a pair, so the destination takes the
                    // source's whole ratio instead of a new numerator over its old denominator.
                    // Example: destination 2/10 and source 4/100 give 4/100, not 4/10.
                    destAdjustParam.srExposureMonochrome.slNum = srcAdjustParam.srExposureMonochrome.slNum;
                    destAdjustParam.srExposureMonochrome.slDen = srcAdjustParam.srExposureMonochrome.slDen;
                }
                // The enum member is cast to int because SetFieldPresents receives a numeric field
                // id here. ReSetFieldPresents further down is given the enum value without a cast.
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam,
                                                         (int)
                                                         EAdjustmentParameters
                                                             .E_FID_srExposureMonochrome);
                // Setting the flag inside the differing branch means that a field with equal
                // values adds nothing to the result, even when its presence mark is already set in
                // the destination.
                bIsModify = true;
            }
            // Contrast follows the same compare, copy and mark pattern as exposure. It reads and
            // writes only its own field, so its position relative to other independent blocks does
            // not affect the outcome.
            if (destAdjustParam.srContrastMonochrome.slNum != srcAdjustParam.srContrastMonochrome.slNum)
            {
                if (bUpdateValue)
                {
                    destAdjustParam.srContrastMonochrome.slNum = srcAdjustParam.srContrastMonochrome.slNum;
                    destAdjustParam.srContrastMonochrome.slDen = srcAdjustParam.srContrastMonochrome.slDen;
                }
                // The mark names the contrast field specifically. Copying a block for a new field
                // without also changing this enum member would mark the wrong field while copying
                // the right value.
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam,
                                                         (int)
                                                         EAdjustmentParameters
                                                             .E_FID_srContrastMonochrome);

                bIsModify = true;
            }
            // Shadow is independent of every other field. Only the switch and trimming blocks have
            // an order or grouping that matters: each switch block must stay before the reset step
            // that reads that switch.
            if (destAdjustParam.srShadowMonochrome.slNum != srcAdjustParam.srShadowMonochrome.slNum)
            {
                if (bUpdateValue)
                {
                    destAdjustParam.srShadowMonochrome.slNum = srcAdjustParam.srShadowMonochrome.slNum;
                    destAdjustParam.srShadowMonochrome.slDen = srcAdjustParam.srShadowMonochrome.slDen;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam,
                                                         (int)
                                                         EAdjustmentParameters
                                                             .E_FID_srShadowMonochrome);
                bIsModify = true;
            }
            // Highlight uses the same rational pattern. Example with bUpdateValue true:
            // destination 0/1 and source 3/1 leave the destination at 3/1, mark
            // E_FID_srHighlightMonochrome, and make the method return true.
            if (destAdjustParam.srHighlightMonochrome.slNum != srcAdjustParam.srHighlightMonochrome.slNum)
            {
                if (bUpdateValue)
                {
                    destAdjustParam.srHighlightMonochrome.slNum = srcAdjustParam.srHighlightMonochrome.slNum;
                    destAdjustParam.srHighlightMonochrome.slDen = srcAdjustParam.srHighlightMonochrome.slDen;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam,
                                                         (int)
                                                         EAdjustmentParameters
                                                             .E_FID_srHighlightMonochrome);
                bIsModify = true;
            }
            // Sharpness is compared on slNum only, like the other rational sliders. A source that
            // differs only in slDen leaves the destination's sharpness and its mark unchanged.
            if (destAdjustParam.srSharpnessMonochrome.slNum != srcAdjustParam.srSharpnessMonochrome.slNum)
            {
                if (bUpdateValue)
                {
                    destAdjustParam.srSharpnessMonochrome.slNum = srcAdjustParam.srSharpnessMonochrome.slNum;
                    destAdjustParam.srSharpnessMonochrome.slDen = srcAdjustParam.srSharpnessMonochrome.slDen;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam,
                                                         (int)
                                                         EAdjustmentParameters
                                                             .E_FID_srSharpnessMonochrome);
                bIsModify = true;
            }
            // srX3FillLightMonochrome is handled like the other rational sliders: the numerators
            // are compared, the whole ratio is copied when allowed, and its own field id is
            // marked.
            if (destAdjustParam.srX3FillLightMonochrome.slNum != srcAdjustParam.srX3FillLightMonochrome.slNum)
            {
                if (bUpdateValue)
                {
                    destAdjustParam.srX3FillLightMonochrome.slNum = srcAdjustParam.srX3FillLightMonochrome.slNum;
                    destAdjustParam.srX3FillLightMonochrome.slDen = srcAdjustParam.srX3FillLightMonochrome.slDen;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam,
                                                         (int)
                                                         EAdjustmentParameters
                                                             .E_FID_srX3FillLightMonochrome);
                bIsModify = true;
            }
            // Color mixing values are compared directly as single values, so there is no
            // denominator to carry. Red, green and blue are checked and marked independently, and
            // a change to one channel neither copies nor marks the other two.
            if (destAdjustParam.usColorMixingRed != srcAdjustParam.usColorMixingRed)
            {
                if (bUpdateValue)
                {
                    destAdjustParam.usColorMixingRed = srcAdjustParam.usColorMixingRed;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam,
                                                         (int)
                                                         EAdjustmentParameters
                                                             .E_FID_usColorMixingRed);
                bIsModify = true;
            }
            // Green follows the red pattern. Example: the same red and blue with a different green
            // leaves only E_FID_usColorMixingGreen newly marked by these three blocks.
            if (destAdjustParam.usColorMixingGreen != srcAdjustParam.usColorMixingGreen)
            {
                if (bUpdateValue)
                {
                    destAdjustParam.usColorMixingGreen = srcAdjustParam.usColorMixingGreen;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam,
                                                         (int)
                                                         EAdjustmentParameters
                                                             .E_FID_usColorMixingGreen);
                bIsModify = true;
            }
            // Blue closes the color mixing group. The three channels share no state, so any subset
            // of them can be marked after one call.
            if (destAdjustParam.usColorMixingBlue != srcAdjustParam.usColorMixingBlue)
            {
                if (bUpdateValue)
                {
                    destAdjustParam.usColorMixingBlue = srcAdjustParam.usColorMixingBlue;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam,
                                                         (int)
                                                         EAdjustmentParameters
                                                             .E_FID_usColorMixingBlue);
                bIsModify = true;
            }
            // Film grain size is marked here like any other slider. The partial reset step after
            // the film grain switch block can remove this mark again in the same call.
            if (destAdjustParam.srFilmGrainSize.slNum != srcAdjustParam.srFilmGrainSize.slNum)
            {
                if (bUpdateValue)
                {
                    destAdjustParam.srFilmGrainSize.slNum = srcAdjustParam.srFilmGrainSize.slNum;
                    destAdjustParam.srFilmGrainSize.slDen = srcAdjustParam.srFilmGrainSize.slDen;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam,
                                                         (int)
                                                         EAdjustmentParameters
                                                             .E_FID_srFilmGrainSize);
                bIsModify = true;
            }
            // Roughness is the second film grain slider that the later partial reset can unmark,
            // together with size, when grain ends up switched off.
            if (destAdjustParam.srFilmGrainRoughness.slNum != srcAdjustParam.srFilmGrainRoughness.slNum)
            {
                if (bUpdateValue)
                {
                    destAdjustParam.srFilmGrainRoughness.slNum = srcAdjustParam.srFilmGrainRoughness.slNum;
                    destAdjustParam.srFilmGrainRoughness.slDen = srcAdjustParam.srFilmGrainRoughness.slDen;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam,
                                                         (int)
                                                         EAdjustmentParameters
                                                             .E_FID_srFilmGrainRoughness);
                bIsModify = true;
            }
            // The switch is compared and copied before the reset check below. With bUpdateValue
            // true the check therefore sees the switch value just taken from the source; with
            // bUpdateValue false it sees the destination's own unchanged switch.
            if (destAdjustParam.bFilmGrainSwitch != srcAdjustParam.bFilmGrainSwitch)
            {
                if (bUpdateValue)
                {
                    destAdjustParam.bFilmGrainSwitch = srcAdjustParam.bFilmGrainSwitch;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam,
                                                         (int)
                                                         EAdjustmentParameters
                                                             .E_FID_bFilmGrainSwitch);
                bIsModify = true;
            }

            // When partial reset is on and grain is off in the destination, the size and roughness
            // marks are cleared even if the blocks above set them. Example: source grain off, a
            // different size, bUpdateValue true: size is copied and marked, its mark is then
            // cleared, and the method still returns true. Passing bPartialReset false keeps those
            // marks.
            if (bPartialReset && !destAdjustParam.bFilmGrainSwitch)
            {
                // The reset runs whether or not size or roughness differed in this call, so marks
                // that an earlier call left in the destination are also cleared while grain is
                // off.
                SetAdjustmentParameters.ReSetFieldPresents(destAdjustParam,
                                                           EAdjustmentParameters
                                                               .E_FID_srFilmGrainSize);
                SetAdjustmentParameters.ReSetFieldPresents(destAdjustParam,
                                                           EAdjustmentParameters
                                                               .E_FID_srFilmGrainRoughness);
            }

            // The vignetting effect amount is marked here and, like the grain sliders, it is
            // subject to the partial reset that follows the vignetting effect switch block.
            if (destAdjustParam.srVignettingEffectAmount.slNum != srcAdjustParam.srVignettingEffectAmount.slNum)
            {
                if (bUpdateValue)
                {
                    destAdjustParam.srVignettingEffectAmount.slNum = srcAdjustParam.srVignettingEffectAmount.slNum;
                    destAdjustParam.srVignettingEffectAmount.slDen = srcAdjustParam.srVignettingEffectAmount.slDen;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam,
                                                         (int)
                                                         EAdjustmentParameters
                                                             .E_FID_srVignettingEffectAmount);

                bIsModify = true;
            }
            // The midpoint pairs with the amount as the second slider controlled by the vignetting
            // effect switch.
            if (destAdjustParam.srVignettingEffectMidpoint.slNum != srcAdjustParam.srVignettingEffectMidpoint.slNum)
            {
                if (bUpdateValue)
                {
                    destAdjustParam.srVignettingEffectMidpoint.slNum = srcAdjustParam.srVignettingEffectMidpoint.slNum;
                    destAdjustParam.srVignettingEffectMidpoint.slDen = srcAdjustParam.srVignettingEffectMidpoint.slDen;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam,
                                                         (int)
                                                         EAdjustmentParameters
                                                             .E_FID_srVignettingEffectMidpoint);
                bIsModify = true;
            }
            // As with film grain, this switch block must run before the reset below, so that with
            // bUpdateValue true the reset decision uses the source's switch value.
            if (destAdjustParam.bVignettingEffectSwitch != srcAdjustParam.bVignettingEffectSwitch)
            {
                if (bUpdateValue)
                {
                    destAdjustParam.bVignettingEffectSwitch = srcAdjustParam.bVignettingEffectSwitch;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam,
                                                         (int)
                                                         EAdjustmentParameters
                                                             .E_FID_bVignettingEffectSwitch);
                bIsModify = true;
            }

            // When partial reset is requested and the vignetting effect is off in the destination,
            // the amount and midpoint marks are cleared, including marks set a few lines earlier.
            // The values already copied into the destination are not changed by this step.
            if (bPartialReset && !destAdjustParam.bVignettingEffectSwitch)
            {
                SetAdjustmentParameters.ReSetFieldPresents(destAdjustParam,
                                                           EAdjustmentParameters
                                                               .E_FID_srVignettingEffectAmount);
                SetAdjustmentParameters.ReSetFieldPresents(destAdjustParam,
                                                           EAdjustmentParameters
                                                               .E_FID_srVignettingEffectMidpoint);
            }

            // Banding noise is an independent rational slider with no switch, so no later step in
            // this method clears its mark.
            if (destAdjustParam.srBandingNoiseMonochrome.slNum != srcAdjustParam.srBandingNoiseMonochrome.slNum)
            {
                if (bUpdateValue)
                {
                    destAdjustParam.srBandingNoiseMonochrome.slNum = srcAdjustParam.srBandingNoiseMonochrome.slNum;
                    destAdjustParam.srBandingNoiseMonochrome.slDen = srcAdjustParam.srBandingNoiseMonochrome.slDen;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam,
                                                         (int)
                                                         EAdjustmentParameters
                                                             .E_FID_srBandingNoiseMonochrome);
                bIsModify = true;
            }
            // Luma noise follows the same rule: compare numerators, copy the ratio when
            // bUpdateValue is true, mark, and flag a modification.
            if (destAdjustParam.srLumaNoiseMonochrome.slNum != srcAdjustParam.srLumaNoiseMonochrome.slNum)
            {
                if (bUpdateValue)
                {
                    destAdjustParam.srLumaNoiseMonochrome.slNum = srcAdjustParam.srLumaNoiseMonochrome.slNum;
                    destAdjustParam.srLumaNoiseMonochrome.slDen = srcAdjustParam.srLumaNoiseMonochrome.slDen;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam,
                                                         (int)
                                                         EAdjustmentParameters
                                                             .E_FID_srLumaNoiseMonochrome);
                bIsModify = true;
            }
            // srResidualMonochrome uses the same pattern and has no switch or reset step of its
            // own in this method.
            if (destAdjustParam.srResidualMonochrome.slNum != srcAdjustParam.srResidualMonochrome.slNum)
            {
                if (bUpdateValue)
                {
                    destAdjustParam.srResidualMonochrome.slNum = srcAdjustParam.srResidualMonochrome.slNum;
                    destAdjustParam.srResidualMonochrome.slDen = srcAdjustParam.srResidualMonochrome.slDen;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam,
                                                         (int)
                                                         EAdjustmentParameters
                                                             .E_FID_srResidualMonochrome);
                bIsModify = true;
            }

            // The monochrome tone red, green and blue values are compared as single values, each
            // marked on its own, like the color mixing channels.
            if (destAdjustParam.usMonochromeToneRed != srcAdjustParam.usMonochromeToneRed)
            {
                if (bUpdateValue)
                {
                    destAdjustParam.usMonochromeToneRed = srcAdjustParam.usMonochromeToneRed;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam,
                                                         (int)
                                                         EAdjustmentParameters
                                                             .E_FID_usMonochromeToneRed);
                bIsModify = true;
            }
            // Green of the monochrome tone is independent of red and blue; only the channels that
            // differ get copied and marked.
            if (destAdjustParam.usMonochromeToneGreen != srcAdjustParam.usMonochromeToneGreen)
            {
                if (bUpdateValue)
                {
                    destAdjustParam.usMonochromeToneGreen = srcAdjustParam.usMonochromeToneGreen;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam,
                                                         (int)
                                                         EAdjustmentParameters
                                                             .E_FID_usMonochromeToneGreen);
                bIsModify = true;
            }
            // Blue completes the three monochrome tone channels. No step here checks that the
            // three channels belong together.
            if (destAdjustParam.usMonochromeToneBlue != srcAdjustParam.usMonochromeToneBlue)
            {
                if (bUpdateValue)
                {
                    destAdjustParam.usMonochromeToneBlue = srcAdjustParam.usMonochromeToneBlue;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam,
                                                         (int)
                                                         EAdjustmentParameters
                                                             .E_FID_usMonochromeToneBlue);
                bIsModify = true;
            }

            // The tone effect slider is rational and compared by slNum only, while the tone colors
            // above are compared as whole values.
            if (destAdjustParam.srMonochromeToneEffectSlider.slNum != srcAdjustParam.srMonochromeToneEffectSlider.slNum)
            {
                if (bUpdateValue)
                {
                    destAdjustParam.srMonochromeToneEffectSlider.slNum = srcAdjustParam.srMonochromeToneEffectSlider.slNum;
                    destAdjustParam.srMonochromeToneEffectSlider.slDen = srcAdjustParam.srMonochromeToneEffectSlider.slDen;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam,
                                                         (int)
                                                         EAdjustmentParameters
                                                             .E_FID_srMonochromeToneEffectSlider);
                bIsModify = true;
            }
            // The preset is compared with != as a single value and copied directly, with no link
            // here to the tone color or slider values that precede it.
            if (destAdjustParam.eMonochromeTonePreset != srcAdjustParam.eMonochromeTonePreset)
            {
                if (bUpdateValue)
                {
                    destAdjustParam.eMonochromeTonePreset = srcAdjustParam.eMonochromeTonePreset;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam,
                                                         (int)
                                                         EAdjustmentParameters
                                                             .E_FID_eMonochromeTonePreset);
                bIsModify = true;
            }
            // A change to any one edge copies only that edge plus eAspectRatio, but marks all four
            // edges, so the crop rectangle is always flagged as a whole. eAspectRatio is never
            // compared and gets no mark of its own, so a source that differs only in aspect ratio
            // produces no change here.
            if (destAdjustParam.usTrimmingLeft != srcAdjustParam.usTrimmingLeft)
            {
                if (bUpdateValue)
                {
                    destAdjustParam.usTrimmingLeft = srcAdjustParam.usTrimmingLeft;
                    // The aspect ratio travels with each differing edge. If several edges differ,
                    // it is assigned once per edge and ends with the same source value.
                    destAdjustParam.eAspectRatio = srcAdjustParam.eAspectRatio;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam,
                                                         (int)
                                                         EAdjustmentParameters
                                                             .E_FID_usTrimmingLeft);
                // Marking the other three edges as well, even though their values were not copied,
                // keeps later readers of the presence flags treating the trimming as one unit.
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam,
                                                         (int)
                                                         EAdjustmentParameters
                                                             .E_FID_usTrimmingTop);
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam,
                                                         (int)
                                                         EAdjustmentParameters
                                                             .E_FID_usTrimmingRight);
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam,
                                                         (int)
                                                         EAdjustmentParameters
                                                             .E_FID_usTrimmingBottom);
                bIsModify = true;
            }
            // The top edge repeats the left edge's grouping. If both left and top differ, all four
            // marks are set twice and bIsModify is set again, which changes nothing further.
            if (destAdjustParam.usTrimmingTop != srcAdjustParam.usTrimmingTop)
            {
                if (bUpdateValue)
                {
                    destAdjustParam.usTrimmingTop = srcAdjustParam.usTrimmingTop;
                    destAdjustParam.eAspectRatio = srcAdjustParam.eAspectRatio;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam,
                                                         (int)
                                                         EAdjustmentParameters
                                                             .E_FID_usTrimmingLeft);
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam,
                                                         (int)
                                                         EAdjustmentParameters
                                                             .E_FID_usTrimmingTop);
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam,
                                                         (int)
                                                         EAdjustmentParameters
                                                             .E_FID_usTrimmingRight);
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam,
                                                         (int)
                                                         EAdjustmentParameters
                                                             .E_FID_usTrimmingBottom);
                bIsModify = true;
            }
            // The right edge copies only its own value and the aspect ratio; the other edges keep
            // their destination values unless their own blocks find a difference.
            if (destAdjustParam.usTrimmingRight != srcAdjustParam.usTrimmingRight)
            {
                if (bUpdateValue)
                {
                    destAdjustParam.usTrimmingRight = srcAdjustParam.usTrimmingRight;
                    destAdjustParam.eAspectRatio = srcAdjustParam.eAspectRatio;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam,
                                                         (int)
                                                         EAdjustmentParameters
                                                             .E_FID_usTrimmingLeft);
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam,
                                                         (int)
                                                         EAdjustmentParameters
                                                             .E_FID_usTrimmingTop);
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam,
                                                         (int)
                                                         EAdjustmentParameters
                                                             .E_FID_usTrimmingRight);
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam,
                                                         (int)
                                                         EAdjustmentParameters
                                                             .E_FID_usTrimmingBottom);
                bIsModify = true;
            }
            // The bottom edge finishes the group. Example: only the bottom differs, bUpdateValue
            // true: the bottom and aspect ratio are copied and all four trimming marks are set.
            if (destAdjustParam.usTrimmingBottom != srcAdjustParam.usTrimmingBottom)
            {
                if (bUpdateValue)
                {
                    destAdjustParam.usTrimmingBottom = srcAdjustParam.usTrimmingBottom;
                    destAdjustParam.eAspectRatio = srcAdjustParam.eAspectRatio;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam,
                                                         (int)
                                                         EAdjustmentParameters
                                                             .E_FID_usTrimmingLeft);
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam,
                                                         (int)
                                                         EAdjustmentParameters
                                                             .E_FID_usTrimmingTop);
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam,
                                                         (int)
                                                         EAdjustmentParameters
                                                             .E_FID_usTrimmingRight);
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam,
                                                         (int)
                                                         EAdjustmentParameters
                                                             .E_FID_usTrimmingBottom);
                bIsModify = true;
            }
            // bMonochromeHPCorrectionSwitch is a plain boolean compared directly. No slider in
            // this method depends on it through a partial reset.
            if (destAdjustParam.bMonochromeHPCorrectionSwitch != srcAdjustParam.bMonochromeHPCorrectionSwitch)
            {
                if (bUpdateValue)
                {
                    destAdjustParam.bMonochromeHPCorrectionSwitch = srcAdjustParam.bMonochromeHPCorrectionSwitch;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam,
                                                         (int)
                                                         EAdjustmentParameters
                                                             .E_FID_bMonochromeHPCorrectionSwitch);
                bIsModify = true;

            }

            // The five tone curve range sliders are compared as single values, one block each, so
            // moving one slider marks only that slider's field.
            if (destAdjustParam.usToneCurveEditorRangeSlider1stMonochrome !=
                srcAdjustParam.usToneCurveEditorRangeSlider1stMonochrome)
            {
                if (bUpdateValue)
                {
                    destAdjustParam.usToneCurveEditorRangeSlider1stMonochrome =
                        srcAdjustParam.usToneCurveEditorRangeSlider1stMonochrome;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam,
                                                         (int)
                                                         EAdjustmentParameters
                                                             .E_FID_usToneCurveEditorRangeSlider1stMonochrome);

                bIsModify = true;
            }

            // The second range slider is independent of the first; the method does not check any
            // ordering between the slider values.
            if (destAdjustParam.usToneCurveEditorRangeSlider2ndMonochrome !=
                srcAdjustParam.usToneCurveEditorRangeSlider2ndMonochrome)
            {
                if (bUpdateValue)
                {
                    destAdjustParam.usToneCurveEditorRangeSlider2ndMonochrome =
                        srcAdjustParam.usToneCurveEditorRangeSlider2ndMonochrome;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam,
                                                         (int)
                                                         EAdjustmentParameters
                                                             .E_FID_usToneCurveEditorRangeSlider2ndMonochrome);

                bIsModify = true;
            }

            // The third range slider follows the same single-value compare, copy and mark steps.
            if (destAdjustParam.usToneCurveEditorRangeSlider3rdMonochrome !=
                srcAdjustParam.usToneCurveEditorRangeSlider3rdMonochrome)
            {
                if (bUpdateValue)
                {
                    destAdjustParam.usToneCurveEditorRangeSlider3rdMonochrome =
                        srcAdjustParam.usToneCurveEditorRangeSlider3rdMonochrome;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam,
                                                         (int)
                                                         EAdjustmentParameters
                                                             .E_FID_usToneCurveEditorRangeSlider3rdMonochrome);

                bIsModify = true;
            }
            // The fourth range slider is handled the same way and affects only its own mark.
            if (destAdjustParam.usToneCurveEditorRangeSlider4thMonochrome !=
                srcAdjustParam.usToneCurveEditorRangeSlider4thMonochrome)
            {
                if (bUpdateValue)
                {
                    destAdjustParam.usToneCurveEditorRangeSlider4thMonochrome =
                        srcAdjustParam.usToneCurveEditorRangeSlider4thMonochrome;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam,
                                                         (int)
                                                         EAdjustmentParameters
                                                             .E_FID_usToneCurveEditorRangeSlider4thMonochrome);

                bIsModify = true;
            }

            // The fifth range slider closes the range group; none of the five is copied unless it
            // differs.
            if (destAdjustParam.usToneCurveEditorRangeSlider5thMonochrome !=
                srcAdjustParam.usToneCurveEditorRangeSlider5thMonochrome)
            {
                if (bUpdateValue)
                {
                    destAdjustParam.usToneCurveEditorRangeSlider5thMonochrome =
                        srcAdjustParam.usToneCurveEditorRangeSlider5thMonochrome;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam,
                                                         (int)
                                                         EAdjustmentParameters
                                                             .E_FID_usToneCurveEditorRangeSlider5thMonochrome);

                bIsModify = true;
            }


            // The tone curve editor shadow value is rational, unlike the range sliders, so both of
            // its parts are copied when its numerator differs.
            if (destAdjustParam.srToneCurveEditorShadowMonochrome.slNum !=
                srcAdjustParam.srToneCurveEditorShadowMonochrome.slNum)
            {
                if (bUpdateValue)
                {
                    destAdjustParam.srToneCurveEditorShadowMonochrome.slNum =
                        srcAdjustParam.srToneCurveEditorShadowMonochrome.slNum;
                    destAdjustParam.srToneCurveEditorShadowMonochrome.slDen =
                        srcAdjustParam.srToneCurveEditorShadowMonochrome.slDen;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam,
                                                         (int)
                                                         EAdjustmentParameters
                                                             .E_FID_srToneCurveEditorShadowMonochrome);

                bIsModify = true;
            }

            // The dark point of the tone curve editor uses the same rational compare on slNum.
            if (destAdjustParam.srToneCurveEditorDarkMonochrome.slNum !=
                srcAdjustParam.srToneCurveEditorDarkMonochrome.slNum)
            {
                if (bUpdateValue)
                {
                    destAdjustParam.srToneCurveEditorDarkMonochrome.slNum =
                        srcAdjustParam.srToneCurveEditorDarkMonochrome.slNum;
                    destAdjustParam.srToneCurveEditorDarkMonochrome.slDen =
                        srcAdjustParam.srToneCurveEditorDarkMonochrome.slDen;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam,
                                                         (int)
                                                         EAdjustmentParameters
                                                             .E_FID_srToneCurveEditorDarkMonochrome);

                bIsModify = true;
            }

            // The highlight point of the tone curve editor is kept separate from
            // srHighlightMonochrome above and has its own field id.
            if (destAdjustParam.srToneCurveEditorHighlightMonochrome.slNum !=
                srcAdjustParam.srToneCurveEditorHighlightMonochrome.slNum)
            {
                if (bUpdateValue)
                {
                    destAdjustParam.srToneCurveEditorHighlightMonochrome.slNum =
                        srcAdjustParam.srToneCurveEditorHighlightMonochrome.slNum;
                    destAdjustParam.srToneCurveEditorHighlightMonochrome.slDen =
                        srcAdjustParam.srToneCurveEditorHighlightMonochrome.slDen;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam,
                                                         (int)
                                                         EAdjustmentParameters
                                                             .E_FID_srToneCurveEditorHighlightMonochrome);

                bIsModify = true;
            }

            // The light point is the last rational tone curve editor value; a difference in slDen
            // alone is not detected here.
            if (destAdjustParam.srToneCurveEditorLightMonochrome.slNum !=
                srcAdjustParam.srToneCurveEditorLightMonochrome.slNum)
            {
                if (bUpdateValue)
                {
                    destAdjustParam.srToneCurveEditorLightMonochrome.slNum =
                        srcAdjustParam.srToneCurveEditorLightMonochrome.slNum;
                    destAdjustParam.srToneCurveEditorLightMonochrome.slDen =
                        srcAdjustParam.srToneCurveEditorLightMonochrome.slDen;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam,
                                                         (int)
                                                         EAdjustmentParameters
                                                             .E_FID_srToneCurveEditorLightMonochrome);

                bIsModify = true;
            }

            // eToneurveEditorStringMonochrome is compared with != and copied as one value, under a
            // field id with the same spelling.
            if (destAdjustParam.eToneurveEditorStringMonochrome != srcAdjustParam.eToneurveEditorStringMonochrome)
            {
                if (bUpdateValue)
                {
                    destAdjustParam.eToneurveEditorStringMonochrome = srcAdjustParam.eToneurveEditorStringMonochrome;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam,
                                                         (int)
                                                         EAdjustmentParameters
                                                             .E_FID_eToneurveEditorStringMonochrome);

                bIsModify = true;
            }


            // The shading correction switch is compared on its own. Unlike the grain and
            // vignetting effect switches, no reset step clears the shading sliders when it is off.
            if (destAdjustParam.bShadingCorrectionSwitchMonochrome !=
                srcAdjustParam.bShadingCorrectionSwitchMonochrome)
            {
                if (bUpdateValue)
                {
                    destAdjustParam.bShadingCorrectionSwitchMonochrome =
                        srcAdjustParam.bShadingCorrectionSwitchMonochrome;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam,
                                                         (int)
                                                         EAdjustmentParameters
                                                             .E_FID_bShadingCorrectionSwitchMonochrome);

                bIsModify = true;
            }

            // Only the red and blue shading values are compared for monochrome; each is rational
            // and marked on its own.
            if (destAdjustParam.srShadingCorrectionRedMonochrome.slNum !=
                srcAdjustParam.srShadingCorrectionRedMonochrome.slNum)
            {
                if (bUpdateValue)
                {
                    destAdjustParam.srShadingCorrectionRedMonochrome.slNum =
                        srcAdjustParam.srShadingCorrectionRedMonochrome.slNum;
                    destAdjustParam.srShadingCorrectionRedMonochrome.slDen =
                        srcAdjustParam.srShadingCorrectionRedMonochrome.slDen;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam,
                                                         (int)
                                                         EAdjustmentParameters
                                                             .E_FID_srShadingCorrectionRedMonochrome);
                bIsModify = true;
            }

            // Blue shading mirrors red: the numerators are compared and the full ratio is copied
            // when allowed.
            if (destAdjustParam.srShadingCorrectionBlueMonochrome.slNum !=
                srcAdjustParam.srShadingCorrectionBlueMonochrome.slNum)
            {
                if (bUpdateValue)
                {
                    destAdjustParam.srShadingCorrectionBlueMonochrome.slNum =
                        srcAdjustParam.srShadingCorrectionBlueMonochrome.slNum;
                    destAdjustParam.srShadingCorrectionBlueMonochrome.slDen =
                        srcAdjustParam.srShadingCorrectionBlueMonochrome.slDen;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam,
                                                         (int)
                                                         EAdjustmentParameters
                                                             .E_FID_srShadingCorrectionBlueMonochrome);
                bIsModify = true;
            }

            // The vignetting profile switch has no partial reset, so the manual radius and amount
            // marks below stay set regardless of its value.
            if (destAdjustParam.bVignettingProfileSwitchMonochrome !=
                srcAdjustParam.bVignettingProfileSwitchMonochrome)
            {
                if (bUpdateValue)
                {
                    destAdjustParam.bVignettingProfileSwitchMonochrome = srcAdjustParam.bVignettingProfileSwitchMonochrome;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam,
                                                         (int)
                                                         EAdjustmentParameters
                                                             .E_FID_bVignettingProfileSwitchMonochrome);

                bIsModify = true;
            }

            // The manual vignetting radius is a rational slider compared by slNum and marked
            // independently of the profile switch.
            if (destAdjustParam.srVignettingManualRadiusMonochrome.slNum !=
                srcAdjustParam.srVignettingManualRadiusMonochrome.slNum)
            {
                if (bUpdateValue)
                {
                    destAdjustParam.srVignettingManualRadiusMonochrome.slNum =
                        srcAdjustParam.srVignettingManualRadiusMonochrome.slNum;
                    destAdjustParam.srVignettingManualRadiusMonochrome.slDen =
                        srcAdjustParam.srVignettingManualRadiusMonochrome.slDen;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam,
                                                         (int)
                                                         EAdjustmentParameters
                                                             .E_FID_srVignettingManualRadiusMonochrome);

                bIsModify = true;
            }

            // The manual vignetting amount is distinct from srVignettingEffectAmount and has its
            // own field id and mark.
            if (destAdjustParam.srVignettingManualAmountMonochrome.slNum !=
                srcAdjustParam.srVignettingManualAmountMonochrome.slNum)
            {
                if (bUpdateValue)
                {
                    destAdjustParam.srVignettingManualAmountMonochrome.slNum =
                        srcAdjustParam.srVignettingManualAmountMonochrome.slNum;
                    destAdjustParam.srVignettingManualAmountMonochrome.slDen =
                        srcAdjustParam.srVignettingManualAmountMonochrome.slDen;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam,
                                                         (int)
                                                         EAdjustmentParameters
                                                             .E_FID_srVignettingManualAmountMonochrome);

                bIsModify = true;
            }

            // The distortion profile switch is compared directly; its control value below is
            // marked regardless of the switch.
            if (destAdjustParam.bDistortionProfileSwitchMonochrome !=
                srcAdjustParam.bDistortionProfileSwitchMonochrome)
            {
                if (bUpdateValue)
                {
                    destAdjustParam.bDistortionProfileSwitchMonochrome =
                        srcAdjustParam.bDistortionProfileSwitchMonochrome;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam,
                                                         (int)
                                                         EAdjustmentParameters
                                                             .E_FID_bDistortionProfileSwitchMonochrome);
                bIsModify = true;
            }

            // The distortion control is rational, and its mark is never cleared by this method.
            if (destAdjustParam.srDistortionProfileControlMonochrome.slNum !=
                srcAdjustParam.srDistortionProfileControlMonochrome.slNum)
            {
                if (bUpdateValue)
                {
                    destAdjustParam.srDistortionProfileControlMonochrome.slNum =
                        srcAdjustParam.srDistortionProfileControlMonochrome.slNum;
                    destAdjustParam.srDistortionProfileControlMonochrome.slDen =
                        srcAdjustParam.srDistortionProfileControlMonochrome.slDen;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam,
                                                         (int)
                                                         EAdjustmentParameters
                                                             .E_FID_srDistortionProfileControlMonochrome);
                bIsModify = true;
            }

            // The diffraction switch is the last field checked. Adding a new monochrome field
            // needs its own block before the return to be compared and marked.
            if (destAdjustParam.bDiffractionSwitchMonochrome != srcAdjustParam.bDiffractionSwitchMonochrome)
            {
                if (bUpdateValue)
                {
                    destAdjustParam.bDiffractionSwitchMonochrome = srcAdjustParam.bDiffractionSwitchMonochrome;
                }
                SetAdjustmentParameters.SetFieldPresents(destAdjustParam,
                                                         (int)
                                                         EAdjustmentParameters
                                                             .E_FID_bDiffractionSwitchMonochrome);
                bIsModify = true;
            }

            // The result is true if at least one field differed, whether or not bUpdateValue
            // allowed any value to be copied.
            return bIsModify;
        }

        #endregion

        /// <summary>
        /// Decides whether an image file counts for selection, using its type and, for FOVb only,
        /// its version. Examples: null gives false; JPEG gives true at any version; DNG and NON
        /// give true at any version; FOVb at version 0x3FFFF gives false and at 0x40000 gives true.
        /// </summary>
        public static bool CanSppaSelect(ImageFileInfo imageFileInfo)
        {
            // RAW画像、JPEG画像、Layered Images以外のファイルタイプの場合は枚数カウント対象外でよい。（非表示でよい）
            if (null == imageFileInfo)
            {
                // A null file info is treated as not selectable instead of throwing, so callers
                // can pass an entry that failed to load.
                return false;
            }
            // Only JPEG, FOVb, DNG and NON get past this filter; every other file type returns
            // false here before its version is read.
            if (imageFileInfo.FileType != EmFileType.JPEG
                && imageFileInfo.FileType != EmFileType.FOVb
                && imageFileInfo.FileType != EmFileType.DNG
                && imageFileInfo.FileType != EmFileType.NON)
            {
                return false;
            }
            // JPEG returns before the version test, so a JPEG with a low version number still
            // counts.
            if (imageFileInfo.FileType == EmFileType.JPEG)
            {
                // JPEG画像は無条件でカウント対象とする
                return true;
            }

            // バージョン情報が262144未満はカウントしない
            if (imageFileInfo.FileType == EmFileType.FOVb
                && imageFileInfo.version < 0x40000)
            {
                // FOVb files below version 0x40000 are excluded; DNG and NON never reach a version
                // test and fall through to true.
                return false;
            }
            // Reached by DNG, NON and FOVb files at or above version 0x40000.
            return true;
        }

        /// <summary>
        /// Fills the given color entry with camera reset defaults. The class-form parameters are
        /// first converted into a float structure, which is then written into entry. imageFileInfo
        /// is read without a null check, so it must be non-null.
        /// </summary>
        public static void setCustomAdjustColorEntryDefault(ImageFileInfo imageFileInfo, ClassAdjustmentParameters clsAdjustParamForCaptReset, LanveNor.Main.MainProcess.CustomAdjustColorEntry entry)
        {
            // カメラリセットの初期値取得処理
            StructAdjustmentParametersFloat structAdjustParamactReset = new StructAdjustmentParametersFloat(); ;
            // structAdjustParamactReset starts as a new default structure and is filled through
            // ref by the conversion, so the write below sees only values taken from
            // clsAdjustParamForCaptReset.
            SetAdjustmentParametersUI.AdjustmentParametersStrucClassDataTotFloatData(clsAdjustParamForCaptReset, ref structAdjustParamactReset);
            // The old-format branch is taken only for non-JPEG files below version 0x40000; a JPEG
            // always takes the else branch. Both branches make the same call with the same
            // arguments, so entry receives the same data whichever branch runs.
            if (imageFileInfo.version < 0x40000 && imageFileInfo.FileType != EmFileType.JPEG)
            {
                // 旧フォーマットデータを読み込みの場合
                // カメラリセットの初期値XMLの書き込み処理
                LanveNor.Main.MainProcess.SetAdjustmentParametersXml.AdjustmentParametersStructDataToSettingXmlColorData(structAdjustParamactReset, ref entry);
            }
            else
            {
                // 新フォーマットデータを読み込みの場合
                // カメラリセットの初期値XMLの書き込み処理
                LanveNor.Main.MainProcess.SetAdjustmentParametersXml.AdjustmentParametersStructDataToSettingXmlColorData(structAdjustParamactReset, ref entry);
            }
        }
    }
}
