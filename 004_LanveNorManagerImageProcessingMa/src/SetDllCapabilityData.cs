/*
 * Copies a device capability record from a StructDllCapabilityData value into a
 * ClassDllCapabilityData object and attaches an UnManagedDll handle to it. One static method does
 * all the work: the caller passes in a target object it already owns, and the method fills that
 * object in place and returns nothing. Each sr member is copied as its slNum and slDen halves, and
 * other values are assigned directly. The sc and b flag members become bool by comparing with 1.
 * No value is checked, reordered or reduced, so the target holds exactly what the source held,
 * apart from those flags.
 */
using System;

namespace LanveNor.Manager.ImageProcessingManager
{
    /// <summary>
    /// The class holds no fields and no instance state, and its only useful member is static, so
    /// you do not need an instance to perform the copy.
    /// </summary>
    public class SetDllCapabilityData
    {
        /// <summary>
        /// Empty constructor; an instance carries nothing that DllCapabilityStructDataToClassData
        /// reads or writes.
        /// </summary>
        public SetDllCapabilityData()
        {
        }

        /// <summary>
        /// The finalizer body is empty, so finalizing an instance releases nothing. It also never
        /// touches any UnManagedDll handle passed through the static method.
        /// </summary>
        ~SetDllCapabilityData()
        {
        }

        /// <summary>
        /// Fills clsCapability in place from stCapability and hdlDortanexDll. clsCapability must be
        /// a live object: if it is null, the first assignment throws NullReferenceException and
        /// nothing is copied. The method creates no new capability object and stores no argument
        /// anywhere except the handle placed into clsCapability. Any field of clsCapability not
        /// assigned below keeps its earlier value, so a reused target can mix old and new data.
        /// </summary>
        public static void DllCapabilityStructDataToClassData(
            ClassDllCapabilityData clsCapability,
            StructDllCapabilityData stCapability,
            UnManagedDll hdlDortanexDll
            )
        {
            // Every assignment sits inside one try, so a failure partway leaves clsCapability half
            // filled. Fields above the failing line already hold the new values, and fields after
            // it keep their old ones. The handle is among the replaced values unless its own
            // assignment is what failed. The exception then reaches the caller through the catch
            // below.
            try
            {
                // The handle is stored as given, with no null check, so the capability object
                // refers to the same library instance the caller passed in. Code that later uses
                // clsCapability.hdlDortanexDll sees whatever the caller supplied, including null.
                clsCapability.hdlDortanexDll = hdlDortanexDll;

                // ulProcessVersion, usWidth, usHeight, usRotate and usProcessMode are copied by
                // plain assignment with no range check. A zero usWidth or usHeight arrives as
                // zero, and an unexpected usRotate or usProcessMode value passes through
                // unchanged.
                clsCapability.ulProcessVersion = stCapability.ulProcessVersion;
                clsCapability.usWidth = stCapability.usWidth;
                clsCapability.usHeight = stCapability.usHeight;
                clsCapability.usRotate = stCapability.usRotate;
                clsCapability.usProcessMode = stCapability.usProcessMode;

                // Each sr member is copied as two separate assignments, slNum then slDen, into the
                // existing sr member of clsCapability rather than by replacing it whole. The pair
                // is neither reduced nor evaluated: a source of slNum 3 and slDen 6 stays 3 and 6,
                // not 1 and 2, and a slDen of 0 is copied as 0 with no division. Each adjustment
                // comes as a Max, Min and Step triple. Nothing checks that Min is not above Max or
                // that Step is non-zero.
                clsCapability.srExposureColorMax.slNum = stCapability.srExposureColorMax.slNum;
                clsCapability.srExposureColorMax.slDen = stCapability.srExposureColorMax.slDen;
                clsCapability.srExposureColorMin.slNum = stCapability.srExposureColorMin.slNum;
                clsCapability.srExposureColorMin.slDen = stCapability.srExposureColorMin.slDen;
                clsCapability.srExposureColorStep.slNum = stCapability.srExposureColorStep.slNum;
                clsCapability.srExposureColorStep.slDen = stCapability.srExposureColorStep.slDen;

                // The Color contrast triple follows the same Max, Min, Step order. The order of
                // these assignments does not change the result, because no step reads a field of
                // clsCapability.
                clsCapability.srContrastColorMax.slNum = stCapability.srContrastColorMax.slNum;
                clsCapability.srContrastColorMax.slDen = stCapability.srContrastColorMax.slDen;
                clsCapability.srContrastColorMin.slNum = stCapability.srContrastColorMin.slNum;
                clsCapability.srContrastColorMin.slDen = stCapability.srContrastColorMin.slDen;
                clsCapability.srContrastColorStep.slNum = stCapability.srContrastColorStep.slNum;
                clsCapability.srContrastColorStep.slDen = stCapability.srContrastColorStep.slDen;

                // The Color shadow and highlight triples follow the same pattern. A source whose
                // Max is below its Min, such as Max 1/1 with Min 2/1, reaches clsCapability
                // unchanged.
                clsCapability.srShadowColorMax.slNum = stCapability.srShadowColorMax.slNum;
                clsCapability.srShadowColorMax.slDen = stCapability.srShadowColorMax.slDen;
                clsCapability.srShadowColorMin.slNum = stCapability.srShadowColorMin.slNum;
                clsCapability.srShadowColorMin.slDen = stCapability.srShadowColorMin.slDen;
                clsCapability.srShadowColorStep.slNum = stCapability.srShadowColorStep.slNum;
                clsCapability.srShadowColorStep.slDen = stCapability.srShadowColorStep.slDen;

                clsCapability.srHighlightColorMax.slNum = stCapability.srHighlightColorMax.slNum;
                clsCapability.srHighlightColorMax.slDen = stCapability.srHighlightColorMax.slDen;
                clsCapability.srHighlightColorMin.slNum = stCapability.srHighlightColorMin.slNum;
                clsCapability.srHighlightColorMin.slDen = stCapability.srHighlightColorMin.slDen;
                clsCapability.srHighlightColorStep.slNum = stCapability.srHighlightColorStep.slNum;
                clsCapability.srHighlightColorStep.slDen = stCapability.srHighlightColorStep.slDen;

                // The Color saturation and sharpness triples are copied pair by pair, like the
                // ones above.
                clsCapability.srSaturationColorMax.slNum = stCapability.srSaturationColorMax.slNum;
                clsCapability.srSaturationColorMax.slDen = stCapability.srSaturationColorMax.slDen;
                clsCapability.srSaturationColorMin.slNum = stCapability.srSaturationColorMin.slNum;
                clsCapability.srSaturationColorMin.slDen = stCapability.srSaturationColorMin.slDen;
                clsCapability.srSaturationColorStep.slNum = stCapability.srSaturationColorStep.slNum;
                clsCapability.srSaturationColorStep.slDen = stCapability.srSaturationColorStep.slDen;

                clsCapability.srSharpnessColorMax.slNum = stCapability.srSharpnessColorMax.slNum;
                clsCapability.srSharpnessColorMax.slDen = stCapability.srSharpnessColorMax.slDen;
                clsCapability.srSharpnessColorMin.slNum = stCapability.srSharpnessColorMin.slNum;
                clsCapability.srSharpnessColorMin.slDen = stCapability.srSharpnessColorMin.slDen;
                clsCapability.srSharpnessColorStep.slNum = stCapability.srSharpnessColorStep.slNum;
                clsCapability.srSharpnessColorStep.slDen = stCapability.srSharpnessColorStep.slDen;

                // X3FillLight closes the Color group of seven triples: Exposure, Contrast, Shadow,
                // Highlight, Saturation, Sharpness and X3FillLight. The Monochrome group that
                // follows has only six, with no saturation triple.
                clsCapability.srX3FillLightColorMax.slNum = stCapability.srX3FillLightColorMax.slNum;
                clsCapability.srX3FillLightColorMax.slDen = stCapability.srX3FillLightColorMax.slDen;
                clsCapability.srX3FillLightColorMin.slNum = stCapability.srX3FillLightColorMin.slNum;
                clsCapability.srX3FillLightColorMin.slDen = stCapability.srX3FillLightColorMin.slDen;
                clsCapability.srX3FillLightColorStep.slNum = stCapability.srX3FillLightColorStep.slNum;
                clsCapability.srX3FillLightColorStep.slDen = stCapability.srX3FillLightColorStep.slDen;

                // The Monochrome triples are separate members from the Color ones, so the two sets
                // can hold different bounds, and copying one never affects the other.
                clsCapability.srExposureMonochromeMax.slNum = stCapability.srExposureMonochromeMax.slNum;
                clsCapability.srExposureMonochromeMax.slDen = stCapability.srExposureMonochromeMax.slDen;
                clsCapability.srExposureMonochromeMin.slNum = stCapability.srExposureMonochromeMin.slNum;
                clsCapability.srExposureMonochromeMin.slDen = stCapability.srExposureMonochromeMin.slDen;
                clsCapability.srExposureMonochromeStep.slNum = stCapability.srExposureMonochromeStep.slNum;
                clsCapability.srExposureMonochromeStep.slDen = stCapability.srExposureMonochromeStep.slDen;

                clsCapability.srContrastMonochromeMax.slNum = stCapability.srContrastMonochromeMax.slNum;
                clsCapability.srContrastMonochromeMax.slDen = stCapability.srContrastMonochromeMax.slDen;
                clsCapability.srContrastMonochromeMin.slNum = stCapability.srContrastMonochromeMin.slNum;
                clsCapability.srContrastMonochromeMin.slDen = stCapability.srContrastMonochromeMin.slDen;
                clsCapability.srContrastMonochromeStep.slNum = stCapability.srContrastMonochromeStep.slNum;
                clsCapability.srContrastMonochromeStep.slDen = stCapability.srContrastMonochromeStep.slDen;

                // The Monochrome shadow and highlight triples are copied as slNum and slDen
                // halves, like their Color counterparts.
                clsCapability.srShadowMonochromeMax.slNum = stCapability.srShadowMonochromeMax.slNum;
                clsCapability.srShadowMonochromeMax.slDen = stCapability.srShadowMonochromeMax.slDen;
                clsCapability.srShadowMonochromeMin.slNum = stCapability.srShadowMonochromeMin.slNum;
                clsCapability.srShadowMonochromeMin.slDen = stCapability.srShadowMonochromeMin.slDen;
                clsCapability.srShadowMonochromeStep.slNum = stCapability.srShadowMonochromeStep.slNum;
                clsCapability.srShadowMonochromeStep.slDen = stCapability.srShadowMonochromeStep.slDen;

                clsCapability.srHighlightMonochromeMax.slNum = stCapability.srHighlightMonochromeMax.slNum;
                clsCapability.srHighlightMonochromeMax.slDen = stCapability.srHighlightMonochromeMax.slDen;
                clsCapability.srHighlightMonochromeMin.slNum = stCapability.srHighlightMonochromeMin.slNum;
                clsCapability.srHighlightMonochromeMin.slDen = stCapability.srHighlightMonochromeMin.slDen;
                clsCapability.srHighlightMonochromeStep.slNum = stCapability.srHighlightMonochromeStep.slNum;
                clsCapability.srHighlightMonochromeStep.slDen = stCapability.srHighlightMonochromeStep.slDen;

                // The Monochrome sharpness and X3FillLight triples end this group; no Monochrome
                // saturation triple is copied anywhere in the method.
                clsCapability.srSharpnessMonochromeMax.slNum = stCapability.srSharpnessMonochromeMax.slNum;
                clsCapability.srSharpnessMonochromeMax.slDen = stCapability.srSharpnessMonochromeMax.slDen;
                clsCapability.srSharpnessMonochromeMin.slNum = stCapability.srSharpnessMonochromeMin.slNum;
                clsCapability.srSharpnessMonochromeMin.slDen = stCapability.srSharpnessMonochromeMin.slDen;
                clsCapability.srSharpnessMonochromeStep.slNum = stCapability.srSharpnessMonochromeStep.slNum;
                clsCapability.srSharpnessMonochromeStep.slDen = stCapability.srSharpnessMonochromeStep.slDen;

                clsCapability.srX3FillLightMonochromeMax.slNum = stCapability.srX3FillLightMonochromeMax.slNum;
                clsCapability.srX3FillLightMonochromeMax.slDen = stCapability.srX3FillLightMonochromeMax.slDen;
                clsCapability.srX3FillLightMonochromeMin.slNum = stCapability.srX3FillLightMonochromeMin.slNum;
                clsCapability.srX3FillLightMonochromeMin.slDen = stCapability.srX3FillLightMonochromeMin.slDen;
                clsCapability.srX3FillLightMonochromeStep.slNum = stCapability.srX3FillLightMonochromeStep.slNum;
                clsCapability.srX3FillLightMonochromeStep.slDen = stCapability.srX3FillLightMonochromeStep.slDen;

                // HighlightCorrection has a single triple with no Color or Monochrome split.
                clsCapability.srHighlightCorrectionMax.slNum = stCapability.srHighlightCorrectionMax.slNum;
                clsCapability.srHighlightCorrectionMax.slDen = stCapability.srHighlightCorrectionMax.slDen;
                clsCapability.srHighlightCorrectionMin.slNum = stCapability.srHighlightCorrectionMin.slNum;
                clsCapability.srHighlightCorrectionMin.slDen = stCapability.srHighlightCorrectionMin.slDen;
                clsCapability.srHighlightCorrectionStep.slNum = stCapability.srHighlightCorrectionStep.slNum;
                clsCapability.srHighlightCorrectionStep.slDen = stCapability.srHighlightCorrectionStep.slDen;

                // The ColorAdjust Red, Green and Blue bounds are plain values with only Max and
                // Min, no Step and no slNum/slDen halves. Each one is copied by a single direct
                // assignment.
                clsCapability.usColorAdjustRedMax = stCapability.usColorAdjustRedMax;
                clsCapability.usColorAdjustRedMin = stCapability.usColorAdjustRedMin;

                clsCapability.usColorAdjustGreenMax = stCapability.usColorAdjustGreenMax;
                clsCapability.usColorAdjustGreenMin = stCapability.usColorAdjustGreenMin;

                clsCapability.usColorAdjustBlueMax = stCapability.usColorAdjustBlueMax;
                clsCapability.usColorAdjustBlueMin = stCapability.usColorAdjustBlueMin;

                // usWhiteBalancePreset and usColorMode are single values, not ranges, and pass
                // through unchanged whatever they hold.
                clsCapability.usWhiteBalancePreset = stCapability.usWhiteBalancePreset;

                clsCapability.usColorMode = stCapability.usColorMode;

                // ChromaNoise appears only in the Color set, while LumaNoise and BandingNoise have
                // both Color and Monochrome triples, giving five noise triples in all.
                clsCapability.srChromaNoiseColorMax.slNum = stCapability.srChromaNoiseColorMax.slNum;
                clsCapability.srChromaNoiseColorMax.slDen = stCapability.srChromaNoiseColorMax.slDen;
                clsCapability.srChromaNoiseColorMin.slNum = stCapability.srChromaNoiseColorMin.slNum;
                clsCapability.srChromaNoiseColorMin.slDen = stCapability.srChromaNoiseColorMin.slDen;
                clsCapability.srChromaNoiseColorStep.slNum = stCapability.srChromaNoiseColorStep.slNum;
                clsCapability.srChromaNoiseColorStep.slDen = stCapability.srChromaNoiseColorStep.slDen;

                clsCapability.srLumaNoiseColorMax.slNum = stCapability.srLumaNoiseColorMax.slNum;
                clsCapability.srLumaNoiseColorMax.slDen = stCapability.srLumaNoiseColorMax.slDen;
                clsCapability.srLumaNoiseColorMin.slNum = stCapability.srLumaNoiseColorMin.slNum;
                clsCapability.srLumaNoiseColorMin.slDen = stCapability.srLumaNoiseColorMin.slDen;
                clsCapability.srLumaNoiseColorStep.slNum = stCapability.srLumaNoiseColorStep.slNum;
                clsCapability.srLumaNoiseColorStep.slDen = stCapability.srLumaNoiseColorStep.slDen;

                clsCapability.srBandingNoiseColorMax.slNum = stCapability.srBandingNoiseColorMax.slNum;
                clsCapability.srBandingNoiseColorMax.slDen = stCapability.srBandingNoiseColorMax.slDen;
                clsCapability.srBandingNoiseColorMin.slNum = stCapability.srBandingNoiseColorMin.slNum;
                clsCapability.srBandingNoiseColorMin.slDen = stCapability.srBandingNoiseColorMin.slDen;
                clsCapability.srBandingNoiseColorStep.slNum = stCapability.srBandingNoiseColorStep.slNum;
                clsCapability.srBandingNoiseColorStep.slDen = stCapability.srBandingNoiseColorStep.slDen;

                // These are the Monochrome luma and banding noise triples; no
                // ChromaNoiseMonochrome member is copied.
                clsCapability.srLumaNoiseMonochromeMax.slNum = stCapability.srLumaNoiseMonochromeMax.slNum;
                clsCapability.srLumaNoiseMonochromeMax.slDen = stCapability.srLumaNoiseMonochromeMax.slDen;
                clsCapability.srLumaNoiseMonochromeMin.slNum = stCapability.srLumaNoiseMonochromeMin.slNum;
                clsCapability.srLumaNoiseMonochromeMin.slDen = stCapability.srLumaNoiseMonochromeMin.slDen;
                clsCapability.srLumaNoiseMonochromeStep.slNum = stCapability.srLumaNoiseMonochromeStep.slNum;
                clsCapability.srLumaNoiseMonochromeStep.slDen = stCapability.srLumaNoiseMonochromeStep.slDen;

                clsCapability.srBandingNoiseMonochromeMax.slNum = stCapability.srBandingNoiseMonochromeMax.slNum;
                clsCapability.srBandingNoiseMonochromeMax.slDen = stCapability.srBandingNoiseMonochromeMax.slDen;
                clsCapability.srBandingNoiseMonochromeMin.slNum = stCapability.srBandingNoiseMonochromeMin.slNum;
                clsCapability.srBandingNoiseMonochromeMin.slDen = stCapability.srBandingNoiseMonochromeMin.slDen;
                clsCapability.srBandingNoiseMonochromeStep.slNum = stCapability.srBandingNoiseMonochromeStep.slNum;
                clsCapability.srBandingNoiseMonochromeStep.slDen = stCapability.srBandingNoiseMonochromeStep.slDen;

                // usColorAberrationSwitch is copied as its raw value, unlike the sc switches
                // further down, which become bool. A value such as 2 therefore survives here,
                // while the same 2 in an sc switch would become false.
                clsCapability.usColorAberrationSwitch = stCapability.usColorAberrationSwitch;

                // ColorAberration has three triples, Profile, Red and Blue, each copied in Max,
                // Min, Step order.
                clsCapability.srColorAberrationProfileMax.slNum = stCapability.srColorAberrationProfileMax.slNum;
                clsCapability.srColorAberrationProfileMax.slDen = stCapability.srColorAberrationProfileMax.slDen;
                clsCapability.srColorAberrationProfileMin.slNum = stCapability.srColorAberrationProfileMin.slNum;
                clsCapability.srColorAberrationProfileMin.slDen = stCapability.srColorAberrationProfileMin.slDen;
                clsCapability.srColorAberrationProfileStep.slNum = stCapability.srColorAberrationProfileStep.slNum;
                clsCapability.srColorAberrationProfileStep.slDen = stCapability.srColorAberrationProfileStep.slDen;

                // The Red and Blue aberration triples have no Green counterpart in this copy.
                clsCapability.srColorAberrationRedMax.slNum = stCapability.srColorAberrationRedMax.slNum;
                clsCapability.srColorAberrationRedMax.slDen = stCapability.srColorAberrationRedMax.slDen;
                clsCapability.srColorAberrationRedMin.slNum = stCapability.srColorAberrationRedMin.slNum;
                clsCapability.srColorAberrationRedMin.slDen = stCapability.srColorAberrationRedMin.slDen;
                clsCapability.srColorAberrationRedStep.slNum = stCapability.srColorAberrationRedStep.slNum;
                clsCapability.srColorAberrationRedStep.slDen = stCapability.srColorAberrationRedStep.slDen;

                clsCapability.srColorAberrationBlueMax.slNum = stCapability.srColorAberrationBlueMax.slNum;
                clsCapability.srColorAberrationBlueMax.slDen = stCapability.srColorAberrationBlueMax.slDen;
                clsCapability.srColorAberrationBlueMin.slNum = stCapability.srColorAberrationBlueMin.slNum;
                clsCapability.srColorAberrationBlueMin.slDen = stCapability.srColorAberrationBlueMin.slDen;
                clsCapability.srColorAberrationBlueStep.slNum = stCapability.srColorAberrationBlueStep.slNum;
                clsCapability.srColorAberrationBlueStep.slDen = stCapability.srColorAberrationBlueStep.slDen;

                // usDefringeSwitch, like usColorAberrationSwitch, keeps its raw value rather than
                // becoming a bool.
                clsCapability.usDefringeSwitch = stCapability.usDefringeSwitch;

                // The Green hue bounds are single values with Max, Min and Step but no slNum/slDen
                // halves, so each takes one assignment. The Range and Fuzziness members that
                // follow are sr triples.
                clsCapability.ssDefringeGreenHueMax = stCapability.ssDefringeGreenHueMax;
                clsCapability.ssDefringeGreenHueMin = stCapability.ssDefringeGreenHueMin;
                clsCapability.ssDefringeGreenHueStep = stCapability.ssDefringeGreenHueStep;

                clsCapability.srDefringeGreenRangeMax.slNum = stCapability.srDefringeGreenRangeMax.slNum;
                clsCapability.srDefringeGreenRangeMax.slDen = stCapability.srDefringeGreenRangeMax.slDen;
                clsCapability.srDefringeGreenRangeMin.slNum = stCapability.srDefringeGreenRangeMin.slNum;
                clsCapability.srDefringeGreenRangeMin.slDen = stCapability.srDefringeGreenRangeMin.slDen;
                clsCapability.srDefringeGreenRangeStep.slNum = stCapability.srDefringeGreenRangeStep.slNum;
                clsCapability.srDefringeGreenRangeStep.slDen = stCapability.srDefringeGreenRangeStep.slDen;

                clsCapability.srDefringeGreenFuzzinessMax.slNum = stCapability.srDefringeGreenFuzzinessMax.slNum;
                clsCapability.srDefringeGreenFuzzinessMax.slDen = stCapability.srDefringeGreenFuzzinessMax.slDen;
                clsCapability.srDefringeGreenFuzzinessMin.slNum = stCapability.srDefringeGreenFuzzinessMin.slNum;
                clsCapability.srDefringeGreenFuzzinessMin.slDen = stCapability.srDefringeGreenFuzzinessMin.slDen;
                clsCapability.srDefringeGreenFuzzinessStep.slNum = stCapability.srDefringeGreenFuzzinessStep.slNum;
                clsCapability.srDefringeGreenFuzzinessStep.slDen = stCapability.srDefringeGreenFuzzinessStep.slDen;

                // The Magenta block mirrors the Green block member for member: one hue triple of
                // single values, then Range and Fuzziness sr triples.
                clsCapability.ssDefringeMagentaHueMax = stCapability.ssDefringeMagentaHueMax;
                clsCapability.ssDefringeMagentaHueMin = stCapability.ssDefringeMagentaHueMin;
                clsCapability.ssDefringeMagentaHueStep = stCapability.ssDefringeMagentaHueStep;

                clsCapability.srDefringeMagentaRangeMax.slNum = stCapability.srDefringeMagentaRangeMax.slNum;
                clsCapability.srDefringeMagentaRangeMax.slDen = stCapability.srDefringeMagentaRangeMax.slDen;
                clsCapability.srDefringeMagentaRangeMin.slNum = stCapability.srDefringeMagentaRangeMin.slNum;
                clsCapability.srDefringeMagentaRangeMin.slDen = stCapability.srDefringeMagentaRangeMin.slDen;
                clsCapability.srDefringeMagentaRangeStep.slNum = stCapability.srDefringeMagentaRangeStep.slNum;
                clsCapability.srDefringeMagentaRangeStep.slDen = stCapability.srDefringeMagentaRangeStep.slDen;

                clsCapability.srDefringeMagentaFuzzinessMax.slNum = stCapability.srDefringeMagentaFuzzinessMax.slNum;
                clsCapability.srDefringeMagentaFuzzinessMax.slDen = stCapability.srDefringeMagentaFuzzinessMax.slDen;
                clsCapability.srDefringeMagentaFuzzinessMin.slNum = stCapability.srDefringeMagentaFuzzinessMin.slNum;
                clsCapability.srDefringeMagentaFuzzinessMin.slDen = stCapability.srDefringeMagentaFuzzinessMin.slDen;
                clsCapability.srDefringeMagentaFuzzinessStep.slNum = stCapability.srDefringeMagentaFuzzinessStep.slNum;
                clsCapability.srDefringeMagentaFuzzinessStep.slDen = stCapability.srDefringeMagentaFuzzinessStep.slDen;

                // The ColorMixing Red, Green and Blue bounds are Max and Min pairs of single
                // values with no Step, handled the same way as the ColorAdjust bounds.
                clsCapability.usColorMixingRedMax = stCapability.usColorMixingRedMax;
                clsCapability.usColorMixingRedMin = stCapability.usColorMixingRedMin;

                clsCapability.usColorMixingGreenMax = stCapability.usColorMixingGreenMax;
                clsCapability.usColorMixingGreenMin = stCapability.usColorMixingGreenMin;

                clsCapability.usColorMixingBlueMax = stCapability.usColorMixingBlueMax;
                clsCapability.usColorMixingBlueMin = stCapability.usColorMixingBlueMin;

                // Flag conversion: only a source value of exactly 1 gives true. For example,
                // scFilmGrainSwitch 1 gives bFilmGrainSwitch true, while 0, 2 or any other value
                // gives false, so anything beyond on or off is dropped. Every sc and b source flag
                // below uses this same test.
                if ( stCapability.scFilmGrainSwitch == 1 )
                    clsCapability.bFilmGrainSwitch = true;
                else
                    clsCapability.bFilmGrainSwitch = false;

                // The FilmGrain Size and Roughness triples are copied whatever bFilmGrainSwitch
                // became, so these bounds are present even when the switch is false.
                clsCapability.srFilmGrainSizeMax.slNum = stCapability.srFilmGrainSizeMax.slNum;
                clsCapability.srFilmGrainSizeMax.slDen = stCapability.srFilmGrainSizeMax.slDen;
                clsCapability.srFilmGrainSizeMin.slNum = stCapability.srFilmGrainSizeMin.slNum;
                clsCapability.srFilmGrainSizeMin.slDen = stCapability.srFilmGrainSizeMin.slDen;
                clsCapability.srFilmGrainSizeStep.slNum = stCapability.srFilmGrainSizeStep.slNum;
                clsCapability.srFilmGrainSizeStep.slDen = stCapability.srFilmGrainSizeStep.slDen;

                clsCapability.srFilmGrainRoughnessMax.slNum = stCapability.srFilmGrainRoughnessMax.slNum;
                clsCapability.srFilmGrainRoughnessMax.slDen = stCapability.srFilmGrainRoughnessMax.slDen;
                clsCapability.srFilmGrainRoughnessMin.slNum = stCapability.srFilmGrainRoughnessMin.slNum;
                clsCapability.srFilmGrainRoughnessMin.slDen = stCapability.srFilmGrainRoughnessMin.slDen;
                clsCapability.srFilmGrainRoughnessStep.slNum = stCapability.srFilmGrainRoughnessStep.slNum;
                clsCapability.srFilmGrainRoughnessStep.slDen = stCapability.srFilmGrainRoughnessStep.slDen;

                // The vignetting switch uses the same exactly-1 test as the film grain switch. The
                // Midpoint and Amount triples below are copied regardless of the result.
                if ( stCapability.scVignettingEffectSwitch == 1 )
                    clsCapability.bVignettingEffectSwitch = true;
                else
                    clsCapability.bVignettingEffectSwitch = false;

                clsCapability.srVignettingEffectMidpointMax.slNum = stCapability.srVignettingEffectMidpointMax.slNum;
                clsCapability.srVignettingEffectMidpointMax.slDen = stCapability.srVignettingEffectMidpointMax.slDen;
                clsCapability.srVignettingEffectMidpointMin.slNum = stCapability.srVignettingEffectMidpointMin.slNum;
                clsCapability.srVignettingEffectMidpointMin.slDen = stCapability.srVignettingEffectMidpointMin.slDen;
                clsCapability.srVignettingEffectMidpointStep.slNum = stCapability.srVignettingEffectMidpointStep.slNum;
                clsCapability.srVignettingEffectMidpointStep.slDen = stCapability.srVignettingEffectMidpointStep.slDen;

                clsCapability.srVignettingEffectAmountMax.slNum = stCapability.srVignettingEffectAmountMax.slNum;
                clsCapability.srVignettingEffectAmountMax.slDen = stCapability.srVignettingEffectAmountMax.slDen;
                clsCapability.srVignettingEffectAmountMin.slNum = stCapability.srVignettingEffectAmountMin.slNum;
                clsCapability.srVignettingEffectAmountMin.slDen = stCapability.srVignettingEffectAmountMin.slDen;
                clsCapability.srVignettingEffectAmountStep.slNum = stCapability.srVignettingEffectAmountStep.slNum;
                clsCapability.srVignettingEffectAmountStep.slDen = stCapability.srVignettingEffectAmountStep.slDen;

                // MonochromeTone Red, Green and Blue carry only Max and Min single values, copied
                // directly with no Step.
                clsCapability.usMonochromeToneRedMax = stCapability.usMonochromeToneRedMax;
                clsCapability.usMonochromeToneRedMin = stCapability.usMonochromeToneRedMin;

                clsCapability.usMonochromeToneGreenMax = stCapability.usMonochromeToneGreenMax;
                clsCapability.usMonochromeToneGreenMin = stCapability.usMonochromeToneGreenMin;

                clsCapability.usMonochromeToneBlueMax = stCapability.usMonochromeToneBlueMax;
                clsCapability.usMonochromeToneBlueMin = stCapability.usMonochromeToneBlueMin;

                // usSpecialUIEnabled is copied raw, not converted to bool, so whatever value it
                // holds, including values other than 0 and 1, is kept as is.
                clsCapability.usSpecialUIEnabled = stCapability.usSpecialUIEnabled;

                // The white balance temperature range is an sr triple; no conversion or clamping
                // is applied to its halves.
                clsCapability.srWhiteBalanceTemperatureMax.slNum = stCapability.srWhiteBalanceTemperatureMax.slNum;
                clsCapability.srWhiteBalanceTemperatureMax.slDen = stCapability.srWhiteBalanceTemperatureMax.slDen;
                clsCapability.srWhiteBalanceTemperatureMin.slNum = stCapability.srWhiteBalanceTemperatureMin.slNum;
                clsCapability.srWhiteBalanceTemperatureMin.slDen = stCapability.srWhiteBalanceTemperatureMin.slDen;
                clsCapability.srWhiteBalanceTemperatureStep.slNum = stCapability.srWhiteBalanceTemperatureStep.slNum;
                clsCapability.srWhiteBalanceTemperatureStep.slDen = stCapability.srWhiteBalanceTemperatureStep.slDen;

                // usTrimmingMode is assigned directly, with no check against any set of allowed
                // values.
                clsCapability.usTrimmingMode = stCapability.usTrimmingMode;

                // The Color and Monochrome HPCorrection switches each go through the exactly-1
                // test. Each has its own Level triple, copied right after it whatever the switch
                // value.
                if ( stCapability.scColorHPCorrectionSwitch == 1 )
                    clsCapability.bColorHPCorrectionSwitch = true;
                else
                    clsCapability.bColorHPCorrectionSwitch = false;

                clsCapability.srColorHPCorrectionLevelMax.slNum = stCapability.srColorHPCorrectionLevelMax.slNum;
                clsCapability.srColorHPCorrectionLevelMax.slDen = stCapability.srColorHPCorrectionLevelMax.slDen;
                clsCapability.srColorHPCorrectionLevelMin.slNum = stCapability.srColorHPCorrectionLevelMin.slNum;
                clsCapability.srColorHPCorrectionLevelMin.slDen = stCapability.srColorHPCorrectionLevelMin.slDen;
                clsCapability.srColorHPCorrectionLevelStep.slNum = stCapability.srColorHPCorrectionLevelStep.slNum;
                clsCapability.srColorHPCorrectionLevelStep.slDen = stCapability.srColorHPCorrectionLevelStep.slDen;

                if ( stCapability.scMonochromeHPCorrectionSwitch == 1 )
                    clsCapability.bMonochromeHPCorrectionSwitch = true;
                else
                    clsCapability.bMonochromeHPCorrectionSwitch = false;
                
                clsCapability.srMonochromeHPCorrectionLevelMax.slNum = stCapability.srMonochromeHPCorrectionLevelMax.slNum;
                clsCapability.srMonochromeHPCorrectionLevelMax.slDen = stCapability.srMonochromeHPCorrectionLevelMax.slDen;
                clsCapability.srMonochromeHPCorrectionLevelMin.slNum = stCapability.srMonochromeHPCorrectionLevelMin.slNum;
                clsCapability.srMonochromeHPCorrectionLevelMin.slDen = stCapability.srMonochromeHPCorrectionLevelMin.slDen;
                clsCapability.srMonochromeHPCorrectionLevelStep.slNum = stCapability.srMonochromeHPCorrectionLevelStep.slNum;
                clsCapability.srMonochromeHPCorrectionLevelStep.slDen = stCapability.srMonochromeHPCorrectionLevelStep.slDen;

                // eBinningSetting is assigned as is, with no range check on the value. The source
                // and target members must have assignment-compatible types for this line to
                // compile.
                clsCapability.eBinningSetting = stCapability.eBinningSetting;

                // Residual has separate Color and Monochrome triples, copied in that order.
                clsCapability.srResidualColorMax.slNum = stCapability.srResidualColorMax.slNum;
                clsCapability.srResidualColorMax.slDen = stCapability.srResidualColorMax.slDen;
                clsCapability.srResidualColorMin.slNum = stCapability.srResidualColorMin.slNum;
                clsCapability.srResidualColorMin.slDen = stCapability.srResidualColorMin.slDen;
                clsCapability.srResidualColorStep.slNum = stCapability.srResidualColorStep.slNum;
                clsCapability.srResidualColorStep.slDen = stCapability.srResidualColorStep.slDen;

                clsCapability.srResidualMonochromeMax.slNum = stCapability.srResidualMonochromeMax.slNum;
                clsCapability.srResidualMonochromeMax.slDen = stCapability.srResidualMonochromeMax.slDen;
                clsCapability.srResidualMonochromeMin.slNum = stCapability.srResidualMonochromeMin.slNum;
                clsCapability.srResidualMonochromeMin.slDen = stCapability.srResidualMonochromeMin.slDen;
                clsCapability.srResidualMonochromeStep.slNum = stCapability.srResidualMonochromeStep.slNum;
                clsCapability.srResidualMonochromeStep.slDen = stCapability.srResidualMonochromeStep.slDen;

                // The numbered sr triples here and below are copied like every other triple,
                // halves in slNum then slDen order, with no check between Max, Min and Step.
                clsCapability.srDebug3Max.slNum = stCapability.srDebug3Max.slNum;
                clsCapability.srDebug3Max.slDen = stCapability.srDebug3Max.slDen;
                clsCapability.srDebug3Min.slNum = stCapability.srDebug3Min.slNum;
                clsCapability.srDebug3Min.slDen = stCapability.srDebug3Min.slDen;
                clsCapability.srDebug3Step.slNum = stCapability.srDebug3Step.slNum;
                clsCapability.srDebug3Step.slDen = stCapability.srDebug3Step.slDen;

                clsCapability.srDebug4Max.slNum = stCapability.srDebug4Max.slNum;
                clsCapability.srDebug4Max.slDen = stCapability.srDebug4Max.slDen;
                clsCapability.srDebug4Min.slNum = stCapability.srDebug4Min.slNum;
                clsCapability.srDebug4Min.slDen = stCapability.srDebug4Min.slDen;
                clsCapability.srDebug4Step.slNum = stCapability.srDebug4Step.slNum;
                clsCapability.srDebug4Step.slDen = stCapability.srDebug4Step.slDen;

                // From here, several members hold only Max and Min single values. GCRemovalColor,
                // DCCroppingRaw and the numbered us pairs are all copied without comparing Max to
                // Min.
                clsCapability.usGCRemovalColorMax = stCapability.usGCRemovalColorMax;
                clsCapability.usGCRemovalColorMin = stCapability.usGCRemovalColorMin;

                clsCapability.usDCCroppingRawMax = stCapability.usDCCroppingRawMax;
                clsCapability.usDCCroppingRawMin = stCapability.usDCCroppingRawMin;

                clsCapability.usDebug7Max = stCapability.usDebug7Max;
                clsCapability.usDebug7Min = stCapability.usDebug7Min;

                clsCapability.usDebug8Max = stCapability.usDebug8Max;
                clsCapability.usDebug8Min = stCapability.usDebug8Min;

                // usDebug9 and usDebug10 are single values with no bounds, copied raw.
                clsCapability.usDebug9 = stCapability.usDebug9;

                clsCapability.usDebug10 = stCapability.usDebug10;

                // Both GPU flags use the exactly-1 test, so a source of 0, or any value other than
                // 1, leaves the matching bool false.
                if ( stCapability.scGPUProcessing == 1 )
                    clsCapability.bGPUProcessing = true;
                else
                    clsCapability.bGPUProcessing = false;

                // bstSavedGPUCard is filled from scStSavedGPUCard; the names differ in case, but
                // the mapping is one to one.
                if ( stCapability.scStSavedGPUCard == 1 )
                    clsCapability.bstSavedGPUCard = true;
                else
                    clsCapability.bstSavedGPUCard = false;

                // bDebug13 has the same name in source and target, but the types differ. The
                // source member is numeric, since C# does not allow comparing a bool with 1, while
                // the target receives a bool.
                if ( stCapability.bDebug13 == 1 )
                    clsCapability.bDebug13 = true;
                else
                    clsCapability.bDebug13 = false;

                if ( stCapability.bDebug14 == 1 )
                     clsCapability.bDebug14 = true;
                else
                     clsCapability.bDebug14 = false;

                // Six numbered sr triples, 15 through 20, are copied in ascending order. The order
                // carries no meaning, because none of them reads another.
                clsCapability.srDebug15Max.slNum = stCapability.srDebug15Max.slNum;
                clsCapability.srDebug15Max.slDen = stCapability.srDebug15Max.slDen;
                clsCapability.srDebug15Min.slNum = stCapability.srDebug15Min.slNum;
                clsCapability.srDebug15Min.slDen = stCapability.srDebug15Min.slDen;
                clsCapability.srDebug15Step.slNum = stCapability.srDebug15Step.slNum;
                clsCapability.srDebug15Step.slDen = stCapability.srDebug15Step.slDen;

                clsCapability.srDebug16Max.slNum = stCapability.srDebug16Max.slNum;
                clsCapability.srDebug16Max.slDen = stCapability.srDebug16Max.slDen;
                clsCapability.srDebug16Min.slNum = stCapability.srDebug16Min.slNum;
                clsCapability.srDebug16Min.slDen = stCapability.srDebug16Min.slDen;
                clsCapability.srDebug16Step.slNum = stCapability.srDebug16Step.slNum;
                clsCapability.srDebug16Step.slDen = stCapability.srDebug16Step.slDen;

                clsCapability.srDebug17Max.slNum = stCapability.srDebug17Max.slNum;
                clsCapability.srDebug17Max.slDen = stCapability.srDebug17Max.slDen;
                clsCapability.srDebug17Min.slNum = stCapability.srDebug17Min.slNum;
                clsCapability.srDebug17Min.slDen = stCapability.srDebug17Min.slDen;
                clsCapability.srDebug17Step.slNum = stCapability.srDebug17Step.slNum;
                clsCapability.srDebug17Step.slDen = stCapability.srDebug17Step.slDen;

                clsCapability.srDebug18Max.slNum = stCapability.srDebug18Max.slNum;
                clsCapability.srDebug18Max.slDen = stCapability.srDebug18Max.slDen;
                clsCapability.srDebug18Min.slNum = stCapability.srDebug18Min.slNum;
                clsCapability.srDebug18Min.slDen = stCapability.srDebug18Min.slDen;
                clsCapability.srDebug18Step.slNum = stCapability.srDebug18Step.slNum;
                clsCapability.srDebug18Step.slDen = stCapability.srDebug18Step.slDen;

                clsCapability.srDebug19Max.slNum = stCapability.srDebug19Max.slNum;
                clsCapability.srDebug19Max.slDen = stCapability.srDebug19Max.slDen;
                clsCapability.srDebug19Min.slNum = stCapability.srDebug19Min.slNum;
                clsCapability.srDebug19Min.slDen = stCapability.srDebug19Min.slDen;
                clsCapability.srDebug19Step.slNum = stCapability.srDebug19Step.slNum;
                clsCapability.srDebug19Step.slDen = stCapability.srDebug19Step.slDen;

                clsCapability.srDebug20Max.slNum = stCapability.srDebug20Max.slNum;
                clsCapability.srDebug20Max.slDen = stCapability.srDebug20Max.slDen;
                clsCapability.srDebug20Min.slNum = stCapability.srDebug20Min.slNum;
                clsCapability.srDebug20Min.slDen = stCapability.srDebug20Min.slDen;
                clsCapability.srDebug20Step.slNum = stCapability.srDebug20Step.slNum;
                clsCapability.srDebug20Step.slDen = stCapability.srDebug20Step.slDen;

                // Five numbered pairs of single values, 21 through 25, each with Max and Min but
                // no Step member.
                clsCapability.usDebug21Max = stCapability.usDebug21Max;
                clsCapability.usDebug21Min = stCapability.usDebug21Min;

                clsCapability.usDebug22Max = stCapability.usDebug22Max;
                clsCapability.usDebug22Min = stCapability.usDebug22Min;

                clsCapability.usDebug23Max = stCapability.usDebug23Max;
                clsCapability.usDebug23Min = stCapability.usDebug23Min;

                clsCapability.usDebug24Max = stCapability.usDebug24Max;
                clsCapability.usDebug24Min = stCapability.usDebug24Min;

                clsCapability.usDebug25Max = stCapability.usDebug25Max;
                clsCapability.usDebug25Min = stCapability.usDebug25Min;

                // The last three flags go through the same exactly-1 test as the other sc and b
                // source members, so only 1 maps to true.
                if (stCapability.bDebug26 == 1)
                    clsCapability.bDebug26 = true;
                else
                    clsCapability.bDebug26 = false;

                if (stCapability.bDebug27 == 1)
                    clsCapability.bDebug27 = true;
                else
                    clsCapability.bDebug27 = false;                

                if (stCapability.bDebug28 == 1)
                    clsCapability.bDebug28 = true;
                else
                    clsCapability.bDebug28 = false;

                stCapability.usAdjustmentVariable1 = 0;
           }
            catch ( Exception ex )
            {
                // Any exception thrown above is caught and thrown again, so callers still receive
                // the same exception object. clsCapability is left partly filled, as described at
                // the start of the try.
                throw ex;
            }
        }
    }
}
