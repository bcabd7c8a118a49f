/*
 * Applies one palette edit, named by an EAdjustmentParameters id and carried in an
 * AdjustChangeParam, to a ClassAdjustmentParameters record, and marks which fields it changed.
 * setPaletteParam picks one of six helper switches by the id's numeric range. Each helper copies
 * the matching value from param into AdjustParam only when it differs, and reports whether
 * anything changed. On a change, the id's bit (plus sibling bits for grouped edits) is OR-ed into
 * the matching ulFieldPresents word, SetNumberOfFields is run on the record, and
 * usNumberOfFieldsInner is returned; otherwise 0 is returned. setAdjustParam2Preference is
 * separate: it converts a record to its float struct form and hands that, with an ImageFileInfo,
 * to the XML writer.
 */
using System;
using System.Windows.Forms;
using PpCommon  = LanveNor.Common;
using PpManager = LanveNor.Manager;
using PmManager = LanveNor.Manager.ImageProcessingManager;
using PpMain    = LanveNor.Main;

namespace LanveNor.Ui.AdustPalette
{
    /// <summary>
    /// Holds no fields, so every method works only on the objects passed in; the caller owns
    /// AdjustParam and decides whether successive edits share one record.
    /// </summary>
    public static class AdjustPaletteModifyControl
    {
        /// <summary>
        /// Routes by (Int32)id in 32-wide blocks: 0–31, 32–61, 64–95, 96–127, 128–159 and 160–188.
        /// Block k uses ulFieldPresentsk, and the bit index is the id minus the block base. Ids 62
        /// and 63, anything above 188, and negative values match no block, so they return 0 without
        /// touching AdjustParam. A return of 0 means either "nothing changed" or "id not handled",
        /// and the value alone cannot tell these apart.
        /// </summary>
        public static ushort setPaletteParam( PpCommon.EAdjustmentParameters id, AdjustChangeParam param, PmManager.ClassAdjustmentParameters AdjustParam, PmManager.ClassDllCapabilityData Capability )
        {
            //----- 処理変数初期化 -----//
            ushort result = 0;

            //--- 0～31 ---//
            if ( (0 <= (Int32)id) && ((Int32)id <= 31) )
            {
                // The presence bit is set only when the helper actually wrote a new value. An edit
                // that repeats the stored value leaves the mask, the record and the return value
                // untouched.
                if ( setPaletteParamChange0( id, param, AdjustParam, Capability ) )
                {
                    // Worked example: id 5 gives 1 << 5 = 0x20. Bits are only OR-ed in, never
                    // cleared here, so a field once marked stays marked on this AdjustParam
                    // through later calls. For id 31, 1 << 31 is int.MinValue, and the cast in
                    // C#'s default unchecked context gives 0x80000000.
                    AdjustParam.ulFieldPresents0 |= (uint) (1 << (Int32)id);

                    // The only case for this id in setPaletteParamChange0 rewrites the red, green
                    // and blue adjust fields together, so extra bits are added next to the id's
                    // own bit.
                    if( id == PpCommon.EAdjustmentParameters.E_FID_usColorAdjustBlue )
                    {
                        // 0x20000000 and 0x40000000 are bits 29 and 30 of group 0, which by the 1
                        // << id mapping are the bits of ids 29 and 30.
                        AdjustParam.ulFieldPresents0 |= 0x20000000;
                        AdjustParam.ulFieldPresents0 |= 0x40000000;
                    }

                    // Runs after the mask update, so the helper sees the record with its new
                    // presence bits, and the value returned on the next line is read only after it
                    // has run.
                    PmManager.SetAdjustmentParameters.SetNumberOfFields( AdjustParam );
                    // Read from the record rather than computed here, so this method returns
                    // whatever SetNumberOfFields left in usNumberOfFieldsInner.
                    result = AdjustParam.usNumberOfFieldsInner;
                }
            }

            //--- 32～61 ---//
            else if ( (32 <= (Int32)id) && ((Int32)id <= 61) )
            {
                // Same shape as block 0. Ids 62 and 63 would map to bits 30 and 31, but the range
                // check stops at 61, so those two bits of ulFieldPresents1 are never set by this
                // method.
                if ( setPaletteParamChange1(  id, param, AdjustParam, Capability ) )
                {
                    // Bit index is id − 32. For example, id 45 gives 1 << 13 = 0x2000.
                    AdjustParam.ulFieldPresents1 |= (uint)(1 << ((Int32)id - 32));

                    // All three colour-mixing ids are handled by one case that rewrites red, green
                    // and blue at once, so whichever of them the change is sent under, all three
                    // bits are marked. The same holds for the three monochrome tone ids.
                    if( id == PpCommon.EAdjustmentParameters.E_FID_usColorMixingRed ||
                        id == PpCommon.EAdjustmentParameters.E_FID_usColorMixingGreen ||
                        id == PpCommon.EAdjustmentParameters.E_FID_usColorMixingBlue )
                    {
                        // 0x40000, 0x80000 and 0x100000 are bits 18, 19 and 20 of group 1, which
                        // are the bits of ids 50, 51 and 52.
                        AdjustParam.ulFieldPresents1 |= 0x40000;
                        AdjustParam.ulFieldPresents1 |= 0x80000;
                        AdjustParam.ulFieldPresents1 |= 0x100000;
                    }
                    else if (id == PpCommon.EAdjustmentParameters.E_FID_usMonochromeToneRed ||
                             id == PpCommon.EAdjustmentParameters.E_FID_usMonochromeToneGreen ||
                             id == PpCommon.EAdjustmentParameters.E_FID_usMonochromeToneBlue)
                    {
                        // 0x8000000, 0x10000000 and 0x20000000 are bits 27, 28 and 29 of group 1,
                        // which are the bits of ids 59, 60 and 61.
                        AdjustParam.ulFieldPresents1 |= 0x8000000;
                        AdjustParam.ulFieldPresents1 |= 0x10000000;
                        AdjustParam.ulFieldPresents1 |= 0x20000000;
                    }

                    // Called inside each branch rather than once at the end, so it runs only when
                    // a helper reported a change. When nothing changed, SetNumberOfFields is not
                    // called from here.
                    PmManager.SetAdjustmentParameters.SetNumberOfFields( AdjustParam );
                    result = AdjustParam.usNumberOfFieldsInner;
                }
            }

            //--- 64-95 ---//
            else if ( (64 <= (Int32)id) && ((Int32)id <= 95) )
            {
                // Block 64–95. The trimming ids share one case in the helper, which is why several
                // bits are set below.
                if ( setPaletteParamChange2(  id, param, AdjustParam, Capability ) )
                {
                    // Bit index is id − 64. For example, id 80 gives 1 << 16 = 0x10000.
                    AdjustParam.ulFieldPresents2 |= (uint)(1 << ((Int32)id - 64));

                    // A crop change always carries all four edges, and one case rewrites them all,
                    // so whichever edge id the change is sent under, all four edge fields are
                    // flagged together with it.
                    if (id == PpCommon.EAdjustmentParameters.E_FID_usTrimmingLeft ||
                        id == PpCommon.EAdjustmentParameters.E_FID_usTrimmingTop ||
                        id == PpCommon.EAdjustmentParameters.E_FID_usTrimmingRight ||
                        id == PpCommon.EAdjustmentParameters.E_FID_usTrimmingBottom)
                    {
                        // 0x40, 0x80 and 0x100 are bits 6, 7 and 8 of group 2, which are the bits
                        // of ids 70, 71 and 72. The helper also returns true for an
                        // aspect-ratio-only trimming edit, so that edit flags all four edge bits
                        // too.
                        AdjustParam.ulFieldPresents2 |= 0x40;
                        AdjustParam.ulFieldPresents2 |= 0x80;
                        AdjustParam.ulFieldPresents2 |= 0x100;
                        // 0x20 is bit 5 of group 2, the bit of id 69 (the left edge).
                        AdjustParam.ulFieldPresents2 |= 0x20;
                    }

                    PmManager.SetAdjustmentParameters.SetNumberOfFields( AdjustParam );
                    result = AdjustParam.usNumberOfFieldsInner;
                }
            }

            //--- 96-127 ---//
            else if ( (96 <= (Int32)id) && ((Int32)id <= 127) )
            {
                // Block 96–127 adds no sibling bits: each id marks only its own field.
                if ( setPaletteParamChange3( id, param, AdjustParam, Capability ) )
                {
                    // Bit index is id − 96. For example, id 100 gives 1 << 4 = 0x10.
                    AdjustParam.ulFieldPresents3 |= (uint)(1 << ((Int32)id - 96));

                    // Same order as the other blocks: mask first, then SetNumberOfFields, then
                    // read usNumberOfFieldsInner.
                    PmManager.SetAdjustmentParameters.SetNumberOfFields( AdjustParam );
                    result = AdjustParam.usNumberOfFieldsInner;
                }
            }

            //--- 128～159 ---//
            else if ( (128 <= (Int32)id) && ((Int32)id <= 159) )
            {
                // Block 128–159, again one bit per id with no grouping.
                if ( setPaletteParamChange4(  id, param, AdjustParam, Capability ) )
                {
                    // Bit index is id − 128. For example, id 140 gives 1 << 12 = 0x1000.
                    AdjustParam.ulFieldPresents4 |= (uint)(1 << ((Int32)id - 128));

                    PmManager.SetAdjustmentParameters.SetNumberOfFields( AdjustParam );
                    result = AdjustParam.usNumberOfFieldsInner;
                }
            }
            //--- 160～188 ---//
            else if ( (160 <= (Int32)id) && ((Int32)id <= 188) )
            {
                // The range stops at 188, so only bits 0–28 of ulFieldPresents5 can be set here.
                if ( setPaletteParamChange5( id, param, AdjustParam, Capability ) )
                {
                    // Bit index is id − 160. For example, id 170 gives 1 << 10 = 0x400.
                    AdjustParam.ulFieldPresents5 |= (uint)(1 << ((Int32)id - 160));

                    PmManager.SetAdjustmentParameters.SetNumberOfFields( AdjustParam );
                    result = AdjustParam.usNumberOfFieldsInner;
                }
            }


            // There is no separate error value: an unknown id, an id with no case in its helper
            // and an unchanged value all come back as 0.
            return result;
        }

        /// <summary>
        /// Helper for ids 0–31. Each case follows the same compare-then-assign pattern: write the
        /// param value into AdjustParam only if it differs, and return true if any write happened.
        /// Capability is not read here. Ids in 0–31 with no case fall to default and return false,
        /// so setPaletteParam sets no bit for them.
        /// </summary>
        private static Boolean setPaletteParamChange0( PpCommon.EAdjustmentParameters id, AdjustChangeParam param, PmManager.ClassAdjustmentParameters AdjustParam, PmManager.ClassDllCapabilityData Capability )
        {
            Boolean result = false;

            switch ( id )
            {
                // The process mode arrives in usValue rather than iValue.
                case    PpCommon.EAdjustmentParameters.E_FID_eProcessMode:
                    // The cast accepts any ushort, because C# enum casts do not check that the
                    // number is a defined member.
                    if ( AdjustParam.eProcessMode != (PpCommon.EProcessMode)param.usValue )
                    {
                        AdjustParam.eProcessMode = (PpCommon.EProcessMode)param.usValue;
                        result = true;
                    }
                    break;
                // The sr* fields are compared and written only through their slNum member; any
                // other members they carry are left as they were by this method.
                case    PpCommon.EAdjustmentParameters.E_FID_srExposureColor:
                    // iValue is signed, so negative slider positions are stored as given.
                    if ( AdjustParam.srExposureColor.slNum != param.iValue )
                    {
                        AdjustParam.srExposureColor.slNum = param.iValue;
                        result = true;
                    }
                    break;
                case    PpCommon.EAdjustmentParameters.E_FID_srContrastColor:
                    if ( AdjustParam.srContrastColor.slNum != param.iValue )
                    {
                        AdjustParam.srContrastColor.slNum = param.iValue;
                        result = true;
                    }
                    break;
                // Shadow, highlight, saturation, sharpness and fill-light colour values all take
                // iValue unchanged, with no clamping in this method.
                case    PpCommon.EAdjustmentParameters.E_FID_srShadowColor:
                    if ( AdjustParam.srShadowColor.slNum != param.iValue )
                    {
                        AdjustParam.srShadowColor.slNum = param.iValue;
                        result = true;
                    }
                    break;
                case    PpCommon.EAdjustmentParameters.E_FID_srHighlightColor:
                    if ( AdjustParam.srHighlightColor.slNum != param.iValue )
                    {
                        AdjustParam.srHighlightColor.slNum = param.iValue;
                        result = true;
                    }
                    break;
                case    PpCommon.EAdjustmentParameters.E_FID_srSaturationColor:
                    if ( AdjustParam.srSaturationColor.slNum != param.iValue )
                    {
                        AdjustParam.srSaturationColor.slNum = param.iValue;
                        result = true;
                    }
                    break;
                case    PpCommon.EAdjustmentParameters.E_FID_srSharpnessColor:
                    if ( AdjustParam.srSharpnessColor.slNum != param.iValue )
                    {
                        AdjustParam.srSharpnessColor.slNum = param.iValue;
                        result = true;
                    }
                    break;
                case    PpCommon.EAdjustmentParameters.E_FID_srX3FillLightColor:
                    if ( AdjustParam.srX3FillLightColor.slNum != param.iValue )
                    {
                        AdjustParam.srX3FillLightColor.slNum = param.iValue;
                        result = true;
                    }
                    break;
                // The monochrome cases mirror the colour ones above but write their own fields, so
                // a colour edit never changes a monochrome value and a monochrome edit never
                // changes a colour value.
                case    PpCommon.EAdjustmentParameters.E_FID_srExposureMonochrome:
                    if ( AdjustParam.srExposureMonochrome.slNum != param.iValue )
                    {
                        AdjustParam.srExposureMonochrome.slNum = param.iValue;
                        result = true;
                    }
                    break;
                case    PpCommon.EAdjustmentParameters.E_FID_srContrastMonochrome:
                    if ( AdjustParam.srContrastMonochrome.slNum != param.iValue )
                    {
                        AdjustParam.srContrastMonochrome.slNum = param.iValue;
                        result = true;
                    }
                    break;
                case    PpCommon.EAdjustmentParameters.E_FID_srShadowMonochrome:
                    if ( AdjustParam.srShadowMonochrome.slNum != param.iValue )
                    {
                        AdjustParam.srShadowMonochrome.slNum = param.iValue;
                        result = true;
                    }
                    break;
                case    PpCommon.EAdjustmentParameters.E_FID_srHighlightMonochrome:
                    if ( AdjustParam.srHighlightMonochrome.slNum != param.iValue )
                    {
                        AdjustParam.srHighlightMonochrome.slNum = param.iValue;
                        result = true;
                    }
                    break;
                case    PpCommon.EAdjustmentParameters.E_FID_srSharpnessMonochrome:
                    if ( AdjustParam.srSharpnessMonochrome.slNum != param.iValue )
                    {
                        AdjustParam.srSharpnessMonochrome.slNum = param.iValue;
                        result = true;
                    }
                    break;
                case    PpCommon.EAdjustmentParameters.E_FID_srX3FillLightMonochrome:
                    if ( AdjustParam.srX3FillLightMonochrome.slNum != param.iValue )
                    {
                        AdjustParam.srX3FillLightMonochrome.slNum = param.iValue;
                        result = true;
                    }
                    break;
                // Highlight correction has one field shared by both modes, unlike the
                // colour/monochrome pairs above.
                case PpCommon.EAdjustmentParameters.E_FID_srHighlightCorrection:
                    if ( AdjustParam.srHighlightCorrection.slNum != param.iValue )
                    {
                        AdjustParam.srHighlightCorrection.slNum = param.iValue;
                        result = true;
                    }
                    break;
                // Only the blue id has a case here; it writes all three channels from usR, usG and
                // usB. Red and green ids in this block, if sent, reach default and change nothing.
                case    PpCommon.EAdjustmentParameters.E_FID_usColorAdjustBlue:
                    // Each channel is compared on its own, so result becomes true if any one
                    // differs, and a channel that already matches is not rewritten.
                    if ( AdjustParam.usColorAdjustRed != param.usR )
                    {
                        AdjustParam.usColorAdjustRed = param.usR;
                        result = true;
                    }

                    if ( AdjustParam.usColorAdjustGreen != param.usG )
                    {
                        AdjustParam.usColorAdjustGreen = param.usG;
                        result = true;
                    }

                    if ( AdjustParam.usColorAdjustBlue != param.usB )
                    {
                        AdjustParam.usColorAdjustBlue = param.usB;
                        result = true;
                    }
                    break;

                // Any other id in 0–31 ends here and leaves result false.
                default:
                    break;
            }

            return result;
        }

        /// <summary>
        /// Helper for ids 32–61. Only the colour-mixing and monochrome-tone cases read Capability,
        /// for the maximum values passed to convertFloatToUint16; the other cases here do not use
        /// it.
        /// </summary>
        private static Boolean setPaletteParamChange1(PpCommon.EAdjustmentParameters id, AdjustChangeParam param, PmManager.ClassAdjustmentParameters AdjustParam, PmManager.ClassDllCapabilityData Capability)
        {
            Boolean result = false;

            switch ( id )
            {
                case PpCommon.EAdjustmentParameters.E_FID_eWhiteBalancePreset:
                    // iValue is first narrowed to UInt16, which keeps its low 16 bits, and then
                    // cast to the enum. For example, iValue 65537 becomes 1, and iValue −1 becomes
                    // 65535 in the default unchecked context.
                    if ( AdjustParam.eWhiteBalancePreset != (PpCommon.EWhiteBalancePreset)(UInt16)param.iValue )
                    {
                        AdjustParam.eWhiteBalancePreset = (PpCommon.EWhiteBalancePreset)(UInt16)param.iValue;
                        result = true;
                    }
                    break;
                // Colour mode uses the same low-16-bit narrowing as the white balance preset.
                case PpCommon.EAdjustmentParameters.E_FID_eColorMode:
                    if ( AdjustParam.eColorMode != (PpCommon.EColorMode)(UInt16)param.iValue )
                    {
                        AdjustParam.eColorMode = (PpCommon.EColorMode)(UInt16)param.iValue;
                        result = true;
                    }
                    break;
                case PpCommon.EAdjustmentParameters.E_FID_srChromaNoiseColor:
                    // These noise values come from usValue widened to Int32, so the stored slNum
                    // always lies in 0–65535, whatever the control sends.
                    if ( AdjustParam.srChromaNoiseColor.slNum != (Int32)param.usValue )
                    {
                        AdjustParam.srChromaNoiseColor.slNum = (Int32)param.usValue;
                        result = true;
                    }
                    break;
                case PpCommon.EAdjustmentParameters.E_FID_srLumaNoiseColor:
                    if ( AdjustParam.srLumaNoiseColor.slNum != (Int32)param.usValue )
                    {
                        AdjustParam.srLumaNoiseColor.slNum = (Int32)param.usValue;
                        result = true;
                    }
                    break;
                case PpCommon.EAdjustmentParameters.E_FID_srBandingNoiseColor:
                    if ( AdjustParam.srBandingNoiseColor.slNum != (Int32)param.usValue )
                    {
                        AdjustParam.srBandingNoiseColor.slNum = (Int32)param.usValue;
                        result = true;
                    }
                    break;
                // Monochrome noise has luma and banding cases only; there is no monochrome chroma
                // noise case in this helper.
                case PpCommon.EAdjustmentParameters.E_FID_srLumaNoiseMonochrome:
                    if ( AdjustParam.srLumaNoiseMonochrome.slNum != (Int32)param.usValue )
                    {
                        AdjustParam.srLumaNoiseMonochrome.slNum = (Int32)param.usValue;
                        result = true;
                    }
                    break;
                case PpCommon.EAdjustmentParameters.E_FID_srBandingNoiseMonochrome:
                    if ( AdjustParam.srBandingNoiseMonochrome.slNum != (Int32)param.usValue )
                    {
                        AdjustParam.srBandingNoiseMonochrome.slNum = (Int32)param.usValue;
                        result = true;
                    }
                    break;
                // Aberration and defringe switches take usValue and cast it to their enums without
                // any range check.
                case PpCommon.EAdjustmentParameters.E_FID_eColorAberrationSwitch:
                    if ( AdjustParam.eColorAberrationSwitch != (PpCommon.EColorAberrationSwitch)param.usValue )
                    {
                        AdjustParam.eColorAberrationSwitch = (PpCommon.EColorAberrationSwitch)param.usValue;
                        result = true;
                    }
                    break;
                // Profile, red and blue aberration take the signed iValue directly.
                case PpCommon.EAdjustmentParameters.E_FID_srColorAberrationProfile:
                    if ( AdjustParam.srColorAberrationProfile.slNum != param.iValue )
                    {
                        AdjustParam.srColorAberrationProfile.slNum = param.iValue;
                        result = true;
                    }
                    break;
                case PpCommon.EAdjustmentParameters.E_FID_srColorAberrationRed:
                    if ( AdjustParam.srColorAberrationRed.slNum != param.iValue )
                    {
                        AdjustParam.srColorAberrationRed.slNum = param.iValue;
                        result = true;
                    }
                    break;
                case PpCommon.EAdjustmentParameters.E_FID_srColorAberrationBlue:
                    if ( AdjustParam.srColorAberrationBlue.slNum != param.iValue )
                    {
                        AdjustParam.srColorAberrationBlue.slNum = param.iValue;
                        result = true;
                    }
                    break;
                // The hue cases below read the signed 16-bit sValue, while the range and fuzziness
                // cases read iValue, so each control must fill the member its case expects.
                case PpCommon.EAdjustmentParameters.E_FID_eDefringeSwitch:
                    if ( AdjustParam.eDefringeSwitch != (PpCommon.EFringeCorrectionSwitch)param.usValue )
                    {
                        AdjustParam.eDefringeSwitch = (PpCommon.EFringeCorrectionSwitch)param.usValue;
                        result = true;
                    }
                    break;
                case PpCommon.EAdjustmentParameters.E_FID_ssDefringeMagentaHue:
                    if ( AdjustParam.ssDefringeGreenHue != param.sValue )
                    {
                        AdjustParam.ssDefringeGreenHue = param.sValue;
                        result = true;
                    }
                    break;
                case PpCommon.EAdjustmentParameters.E_FID_srDefringeMagentaRange:
                    if ( AdjustParam.srDefringeGreenRange.slNum != param.iValue )
                    {
                        AdjustParam.srDefringeGreenRange.slNum = param.iValue;
                        result = true;
                    }
                    break;
                case PpCommon.EAdjustmentParameters.E_FID_srDefringeMagentaFuzziness:
                    if ( AdjustParam.srDefringeGreenFuzziness.slNum != param.iValue )
                    {
                        AdjustParam.srDefringeGreenFuzziness.slNum = param.iValue;
                        result = true;
                    }
                    break;
                case PpCommon.EAdjustmentParameters.E_FID_ssDefringeGreenHue:
                    if ( AdjustParam.ssDefringeMagentaHue != param.sValue )
                    {
                        AdjustParam.ssDefringeMagentaHue = param.sValue;
                        result = true;
                    }
                    break;
                case PpCommon.EAdjustmentParameters.E_FID_srDefringeGreenRange:
                    if ( AdjustParam.srDefringeMagentaRange.slNum != param.iValue )
                    {
                        AdjustParam.srDefringeMagentaRange.slNum = param.iValue;
                        result = true;
                    }
                    break;
                case PpCommon.EAdjustmentParameters.E_FID_srDefringeGreenFuzziness:
                    if ( AdjustParam.srDefringeMagentaFuzziness.slNum != param.iValue )
                    {
                        AdjustParam.srDefringeMagentaFuzziness.slNum = param.iValue;
                        result = true;
                    }
                    break;
                // One case serves all three mixing ids. Each channel's float (floatR, floatG or
                // floatB) is converted against that channel's own maximum from Capability before
                // the comparison.
                case PpCommon.EAdjustmentParameters.E_FID_usColorMixingRed:
                case PpCommon.EAdjustmentParameters.E_FID_usColorMixingGreen:
                case PpCommon.EAdjustmentParameters.E_FID_usColorMixingBlue:
                    // convertFloatToUint16 is called once to compare and again to assign, so the
                    // stored value is the result of the second call with the same inputs.
                    if (AdjustParam.usColorMixingRed != param.convertFloatToUint16(param.floatR, Capability.usColorMixingRedMax))
                    {
                        AdjustParam.usColorMixingRed = param.convertFloatToUint16(param.floatR, Capability.usColorMixingRedMax);
                        result = true;
                    }

                    // Green and blue are checked independently of red, so a change in any single
                    // channel is enough to return true.
                    if (AdjustParam.usColorMixingGreen != param.convertFloatToUint16(param.floatG, Capability.usColorMixingGreenMax))
                    {
                        AdjustParam.usColorMixingGreen = param.convertFloatToUint16(param.floatG, Capability.usColorMixingGreenMax);
                        result = true;
                    }

                    if (AdjustParam.usColorMixingBlue != param.convertFloatToUint16(param.floatB, Capability.usColorMixingBlueMax))
                    {
                        AdjustParam.usColorMixingBlue = param.convertFloatToUint16(param.floatB, Capability.usColorMixingBlueMax);
                        result = true;
                    }
                    break;
                // The film grain switch and its size and roughness are separate ids: changing the
                // size neither turns the switch on nor marks its bit.
                case PpCommon.EAdjustmentParameters.E_FID_bFilmGrainSwitch:
                    if ( AdjustParam.bFilmGrainSwitch != param.bValue )
                    {
                        AdjustParam.bFilmGrainSwitch = param.bValue;
                        result = true;
                    }
                    break;
                case PpCommon.EAdjustmentParameters.E_FID_srFilmGrainSize:
                    if ( AdjustParam.srFilmGrainSize.slNum != param.iValue )
                    {
                        AdjustParam.srFilmGrainSize.slNum = param.iValue;
                        result = true;
                    }
                    break;
                case PpCommon.EAdjustmentParameters.E_FID_srFilmGrainRoughness:
                    if ( AdjustParam.srFilmGrainRoughness.slNum != param.iValue )
                    {
                        AdjustParam.srFilmGrainRoughness.slNum = param.iValue;
                        result = true;
                    }
                    break;
                // Same separation for vignetting: the switch, midpoint and amount are each written
                // and marked only by their own id.
                case PpCommon.EAdjustmentParameters.E_FID_bVignettingEffectSwitch:
                    if ( AdjustParam.bVignettingEffectSwitch != param.bValue )
                    {
                        AdjustParam.bVignettingEffectSwitch = param.bValue;
                        result = true;
                    }
                    break;
                case PpCommon.EAdjustmentParameters.E_FID_srVignettingEffectMidpoint:
                    if ( AdjustParam.srVignettingEffectMidpoint.slNum != param.iValue )
                    {
                        AdjustParam.srVignettingEffectMidpoint.slNum = param.iValue;
                        result = true;
                    }
                    break;
                case PpCommon.EAdjustmentParameters.E_FID_srVignettingEffectAmount:
                    if ( AdjustParam.srVignettingEffectAmount.slNum != param.iValue )
                    {
                        AdjustParam.srVignettingEffectAmount.slNum = param.iValue;
                        result = true;
                    }
                    break;
                // Same shape as the mixing case, but limited by the usMonochromeTone*Max values
                // from Capability and written to the tone fields.
                case PpCommon.EAdjustmentParameters.E_FID_usMonochromeToneRed:
                case PpCommon.EAdjustmentParameters.E_FID_usMonochromeToneGreen:
                case PpCommon.EAdjustmentParameters.E_FID_usMonochromeToneBlue:
                    // As with mixing, the float is converted once for the comparison and again for
                    // the stored value.
                    if (AdjustParam.usMonochromeToneRed != param.convertFloatToUint16(param.floatR, Capability.usMonochromeToneRedMax))
                    {
                        AdjustParam.usMonochromeToneRed = param.convertFloatToUint16(param.floatR, Capability.usMonochromeToneRedMax);
                        result = true;
                    }

                    if (AdjustParam.usMonochromeToneGreen != param.convertFloatToUint16(param.floatG, Capability.usMonochromeToneGreenMax))
                    {
                        AdjustParam.usMonochromeToneGreen = param.convertFloatToUint16(param.floatG, Capability.usMonochromeToneGreenMax);
                        result = true;
                    }

                    if (AdjustParam.usMonochromeToneBlue != param.convertFloatToUint16(param.floatB, Capability.usMonochromeToneBlueMax))
                    {
                        AdjustParam.usMonochromeToneBlue = param.convertFloatToUint16(param.floatB, Capability.usMonochromeToneBlueMax);
                        result = true;
                    }
                    break;
                // Unlisted ids in 32–61 return false, so setPaletteParam leaves ulFieldPresents1
                // unchanged for them.
                default:
                    break;
            }

            return result;
        }

        /// <summary>
        /// Helper for ids 64–95. It reads Capability only in the trimming case and checks it for
        /// null there first, so a null Capability simply rules out an edge change.
        /// </summary>
        private static Boolean setPaletteParamChange2( PpCommon.EAdjustmentParameters id, AdjustChangeParam param, PmManager.ClassAdjustmentParameters AdjustParam, PmManager.ClassDllCapabilityData Capability )
        {
            Boolean result = false;

            switch( id )
            {
                case    PpCommon.EAdjustmentParameters.E_FID_srWhiteBalanceTemperature:
                    if ( AdjustParam.srWhiteBalanceTemperature.slNum != (Int32)(UInt16)param.iValue )
                    {
                        AdjustParam.srWhiteBalanceTemperature.slNum = param.iValue;
                        result = true;
                    }
                    break;
                // One case for all four trimming ids. param.bValue selects the mode: true means a
                // crop edit carrying four edges in usLeft, usTop, usRight and usBottom; false
                // means only the aspect-ratio setting in iValue is applied.
                case    PpCommon.EAdjustmentParameters.E_FID_usTrimmingBottom:
                case    PpCommon.EAdjustmentParameters.E_FID_usTrimmingLeft:
                case    PpCommon.EAdjustmentParameters.E_FID_usTrimmingTop:
                case    PpCommon.EAdjustmentParameters.E_FID_usTrimmingRight:
                    if ( param.bValue )
                    {
                        // Edges are written only if Capability exists and usTrimmingMode is
                        // positive. Otherwise nothing is written, not even the aspect ratio, and
                        // the helper returns false.
                        if ( Capability != null && Capability.usTrimmingMode > 0 )
                        {
                            // The rectangle counts as changed if any single edge differs. Then all
                            // four are copied, so the stored edges always come from one param.
                            if( param.usLeft   != AdjustParam.usTrimmingLeft ||
                                param.usTop    != AdjustParam.usTrimmingTop ||
                                param.usRight  != AdjustParam.usTrimmingRight ||
                                param.usBottom != AdjustParam.usTrimmingBottom )
                            {
                                AdjustParam.usTrimmingLeft = param.usLeft;
                                AdjustParam.usTrimmingTop = param.usTop;
                                AdjustParam.usTrimmingRight = param.usRight;
                                AdjustParam.usTrimmingBottom = param.usBottom;
                                result = true;
                                // In the edge path, the aspect ratio from iValue is stored only
                                // with a real edge change; a repeat of the same edges keeps the
                                // old aspect ratio.
                                AdjustParam.eAspectRatio = (PpCommon.E_ASPECT_RATIO_SETTING)param.iValue;
                            }
                        }
                    }
                    else
                    {
                        // Without bValue, the aspect ratio is written and reported as a change
                        // even when it equals the stored one. setPaletteParam therefore always
                        // sets the trimming bits and calls SetNumberOfFields for this path.
                        AdjustParam.eAspectRatio = (PpCommon.E_ASPECT_RATIO_SETTING)param.iValue;
                        result = true;
                    }
                    break;
                // The colour and monochrome correction switches are separate fields, each compared
                // against param.bValue.
                case    PpCommon.EAdjustmentParameters.E_FID_bColorHPCorrectionSwitch:
                    if ( param.bValue != AdjustParam.bColorHPCorrectionSwitch )
                    {
                        AdjustParam.bColorHPCorrectionSwitch = param.bValue;
                        result = true;
                    }
                    break;
                case    PpCommon.EAdjustmentParameters.E_FID_bMonochromeHPCorrectionSwitch:
                    if ( param.bValue != AdjustParam.bMonochromeHPCorrectionSwitch )
                    {
                        AdjustParam.bMonochromeHPCorrectionSwitch = param.bValue;
                        result = true;
                    }
                    break;
                // Residual values take usValue widened to Int32, so they are never negative.
                case    PpCommon.EAdjustmentParameters.E_FID_srResidualColor:
                    if ( AdjustParam.srResidualColor.slNum != (Int32)param.usValue )
                    {
                        AdjustParam.srResidualColor.slNum = (Int32)param.usValue;
                        result = true;
                    }
                    break;
                case    PpCommon.EAdjustmentParameters.E_FID_srResidualMonochrome:
                    if ( AdjustParam.srResidualMonochrome.slNum != (Int32)param.usValue )
                    {
                        AdjustParam.srResidualMonochrome.slNum = (Int32)param.usValue;
                        result = true;
                    }
                    break;
                // usGCRemovalColor is a plain ushort and is stored straight from usValue.
                case    PpCommon.EAdjustmentParameters.E_FID_usGCRemovalColor:
                    if ( param.usValue != AdjustParam.usGCRemovalColor )
                    {
                        AdjustParam.usGCRemovalColor = param.usValue;
                        result = true;
                    }
                    break;
                // The light and highlight curve points take the signed iValue into slNum.
                case    PpCommon.EAdjustmentParameters.E_FID_srLightCurve:
                    if ( AdjustParam.srLightCurve.slNum != param.iValue )
                    {
                        AdjustParam.srLightCurve.slNum = param.iValue;
                        result = true;
                    }
                    break;
                case    PpCommon.EAdjustmentParameters.E_FID_srHighlightCurve:
                    if ( AdjustParam.srHighlightCurve.slNum != param.iValue )
                    {
                        AdjustParam.srHighlightCurve.slNum = param.iValue;
                        result = true;
                    }
                    break;
                // The monochrome tone preset uses the low 16 bits of iValue, as the other presets
                // do.
                case    PpCommon.EAdjustmentParameters.E_FID_eMonochromeTonePreset:
                    if ( AdjustParam.eMonochromeTonePreset != (PpCommon.enMonochromeTorningPreset)(UInt16)param.iValue )
                    {
                        AdjustParam.eMonochromeTonePreset = (PpCommon.enMonochromeTorningPreset)(UInt16)param.iValue;
                        result = true;
                    }
                    break;
                // Unlisted ids in 64–95 leave result false.
                default:
                    break;
            }

            return result;
        }

        /// <summary>
        /// Helper for ids 96–127, covering curve points, range sliders, shading correction and the
        /// in-camera tone value. It never reads Capability.
        /// </summary>
        private static Boolean setPaletteParamChange3( PpCommon.EAdjustmentParameters id, AdjustChangeParam param, PmManager.ClassAdjustmentParameters AdjustParam, PmManager.ClassDllCapabilityData Capability )
        {
            Boolean result = false;

            switch ( id )
            {
                // Dark and shadow curve points take the signed iValue, like the light and
                // highlight points handled in the previous helper.
                case    PpCommon.EAdjustmentParameters.E_FID_srDarkCurve:
                    if ( AdjustParam.srDarkCurve.slNum != param.iValue )
                    {
                        AdjustParam.srDarkCurve.slNum = param.iValue;
                        result = true;
                    }
                    break;
                case PpCommon.EAdjustmentParameters.E_FID_srShadowCurve:
                    if ( AdjustParam.srShadowCurve.slNum != param.iValue )
                    {
                        AdjustParam.srShadowCurve.slNum = param.iValue;
                        result = true;
                    }
                    break;
                case PpCommon.EAdjustmentParameters.E_FID_srToneCurveEditorHighlightMonochrome:
                    if ( AdjustParam.srToneCurveEditorHighlightMonochrome.slNum != param.iValue )
                    {
                        AdjustParam.srToneCurveEditorHighlightMonochrome.slNum = param.iValue;
                        result = true;
                    }
                    break;
                case PpCommon.EAdjustmentParameters.E_FID_srToneCurveEditorLightMonochrome:
                    if ( AdjustParam.srToneCurveEditorLightMonochrome.slNum != param.iValue )
                    {
                        AdjustParam.srToneCurveEditorLightMonochrome.slNum = param.iValue;
                        result = true;
                    }
                    break;
                case PpCommon.EAdjustmentParameters.E_FID_srToneCurveEditorDarkMonochrome:
                    if ( AdjustParam.srToneCurveEditorDarkMonochrome.slNum != param.iValue )
                    {
                        AdjustParam.srToneCurveEditorDarkMonochrome.slNum = param.iValue;
                        result = true;
                    }
                    break;
                // Each range slider is its own id and field. This helper does not order or limit
                // them against each other, so any usValue is stored as given.
                case PpCommon.EAdjustmentParameters.E_FID_usToneCurveEditorRangeSlider1st:
                    if ( param.usValue != AdjustParam.usToneCurveEditorRangeSlider1st )
                    {
                        AdjustParam.usToneCurveEditorRangeSlider1st = param.usValue;
                        result = true;
                    }
                    break;
                // The colour and monochrome shading switches are separate, so toggling one mode
                // leaves the other as it was.
                case PpCommon.EAdjustmentParameters.E_FID_bShadingCorrectionSwitchColor:
                    if ( param.bValue != AdjustParam.bShadingCorrectionSwitchColor )
                    {
                        AdjustParam.bShadingCorrectionSwitchColor = param.bValue;
                        result = true;
                    }
                    break;
                case PpCommon.EAdjustmentParameters.E_FID_bShadingCorrectionSwitchMonochrome:
                    if ( param.bValue != AdjustParam.bShadingCorrectionSwitchMonochrome )
                    {
                        AdjustParam.bShadingCorrectionSwitchMonochrome = param.bValue;
                        result = true;
                    }
                    break;
                // The red and blue shading amounts are signed iValue slots, written independently
                // of their switch.
                case PpCommon.EAdjustmentParameters.E_FID_srShadingCorrectionRedColor:
                    if ( AdjustParam.srShadingCorrectionRedColor.slNum != param.iValue )
                    {
                        AdjustParam.srShadingCorrectionRedColor.slNum = param.iValue;
                        result = true;
                    }
                    break;
                case PpCommon.EAdjustmentParameters.E_FID_srShadingCorrectionBlueColor:
                    if ( AdjustParam.srShadingCorrectionBlueColor.slNum != param.iValue )
                    {
                        AdjustParam.srShadingCorrectionBlueColor.slNum = param.iValue;
                        result = true;
                    }
                    break;
                case PpCommon.EAdjustmentParameters.E_FID_srShadingCorrectionRedMonochrome:
                    if ( AdjustParam.srShadingCorrectionRedMonochrome.slNum != param.iValue )
                    {
                        AdjustParam.srShadingCorrectionRedMonochrome.slNum = param.iValue;
                        result = true;
                    }
                    break;
                case PpCommon.EAdjustmentParameters.E_FID_srShadingCorrectionBlueMonochrome:
                    if ( AdjustParam.srShadingCorrectionBlueMonochrome.slNum != param.iValue )
                    {
                        AdjustParam.srShadingCorrectionBlueMonochrome.slNum = param.iValue;
                        result = true;
                    }
                    break;
                case PpCommon.EAdjustmentParameters.E_FID_srToneCurveEditorShadowMonochrome:
                    if ( AdjustParam.srToneCurveEditorShadowMonochrome.slNum != param.iValue )
                    {
                        AdjustParam.srToneCurveEditorShadowMonochrome.slNum = param.iValue;
                        result = true;
                    }
                    break;
                case PpCommon.EAdjustmentParameters.E_FID_usToneCurveEditorRangeSlider2nd:
                    if ( param.usValue != AdjustParam.usToneCurveEditorRangeSlider2nd )
                    {
                        AdjustParam.usToneCurveEditorRangeSlider2nd = param.usValue;
                        result = true;
                    }
                    break;
                case PpCommon.EAdjustmentParameters.E_FID_usToneCurveEditorRangeSlider3rd:
                    if ( param.usValue != AdjustParam.usToneCurveEditorRangeSlider3rd )
                    {
                        AdjustParam.usToneCurveEditorRangeSlider3rd = param.usValue;
                        result = true;
                    }
                    break;
                case PpCommon.EAdjustmentParameters.E_FID_usToneCurveEditorRangeSlider4th:
                    if ( param.usValue != AdjustParam.usToneCurveEditorRangeSlider4th )
                    {
                        AdjustParam.usToneCurveEditorRangeSlider4th = param.usValue;
                        result = true;
                    }
                    break;
                case PpCommon.EAdjustmentParameters.E_FID_usToneCurveEditorRangeSlider5th:
                    if ( param.usValue != AdjustParam.usToneCurveEditorRangeSlider5th )
                    {
                        AdjustParam.usToneCurveEditorRangeSlider5th = param.usValue;
                        result = true;
                    }
                    break;
                // Stored straight from usValue with no conversion.
                case PpCommon.EAdjustmentParameters.E_FID_usInCameraToneControl:
                    if ( param.usValue != AdjustParam.usInCameraToneControl )
                    {
                        AdjustParam.usInCameraToneControl = param.usValue;
                        result = true;
                    }
                    break;

                // Unlisted ids in 96–127 return false.
                default:
                    break;
            }

            return result;
        }

        /// <summary>
        /// Helper for ids 128–159, covering the monochrome range sliders, the effect sliders and
        /// the lens-correction switches and amounts. Capability is not read.
        /// </summary>
        private static Boolean setPaletteParamChange4( PpCommon.EAdjustmentParameters id, AdjustChangeParam param, PmManager.ClassAdjustmentParameters AdjustParam, PmManager.ClassDllCapabilityData Capability )
        {
            Boolean result = false;

            switch ( id )
            {
                // The monochrome sliders have fields separate from the colour sliders in
                // setPaletteParamChange3, so editing one set leaves the other set and its presence
                // bits untouched.
                case PpCommon.EAdjustmentParameters.E_FID_usToneCurveEditorRangeSlider1stMonochrome:
                    if ( param.usValue != AdjustParam.usToneCurveEditorRangeSlider1stMonochrome )
                    {
                        AdjustParam.usToneCurveEditorRangeSlider1stMonochrome = param.usValue;
                        result = true;
                    }
                    break;
                case PpCommon.EAdjustmentParameters.E_FID_usToneCurveEditorRangeSlider2ndMonochrome:
                    if ( param.usValue != AdjustParam.usToneCurveEditorRangeSlider2ndMonochrome )
                    {
                        AdjustParam.usToneCurveEditorRangeSlider2ndMonochrome = param.usValue;
                        result = true;
                    }
                    break;
                case PpCommon.EAdjustmentParameters.E_FID_usToneCurveEditorRangeSlider3rdMonochrome:
                    if ( param.usValue != AdjustParam.usToneCurveEditorRangeSlider3rdMonochrome )
                    {
                        AdjustParam.usToneCurveEditorRangeSlider3rdMonochrome = param.usValue;
                        result = true;
                    }
                    break;
                case PpCommon.EAdjustmentParameters.E_FID_usToneCurveEditorRangeSlider4thMonochrome:
                    if ( param.usValue != AdjustParam.usToneCurveEditorRangeSlider4thMonochrome )
                    {
                        AdjustParam.usToneCurveEditorRangeSlider4thMonochrome = param.usValue;
                        result = true;
                    }
                    break;
                case PpCommon.EAdjustmentParameters.E_FID_usToneCurveEditorRangeSlider5thMonochrome:
                    if ( param.usValue != AdjustParam.usToneCurveEditorRangeSlider5thMonochrome )
                    {
                        AdjustParam.usToneCurveEditorRangeSlider5thMonochrome = param.usValue;
                        result = true;
                    }
                    break;
                // The effect sliders take the signed iValue into slNum.
                case PpCommon.EAdjustmentParameters.E_FID_srColorModeEffectSlider:
                    if ( AdjustParam.srColorModeEffectSlider.slNum != param.iValue )
                    {
                        AdjustParam.srColorModeEffectSlider.slNum = param.iValue;
                        result = true;
                    }
                    break;
                case PpCommon.EAdjustmentParameters.E_FID_srMonochromeToneEffectSlider:
                    if ( AdjustParam.srMonochromeToneEffectSlider.slNum != param.iValue )
                    {
                        AdjustParam.srMonochromeToneEffectSlider.slNum = param.iValue;
                        result = true;
                    }
                    break;
                case PpCommon.EAdjustmentParameters.E_FID_srColorAberrationControl:
                    if ( AdjustParam.srColorAberrationControl.slNum != param.iValue )
                    {
                        AdjustParam.srColorAberrationControl.slNum = param.iValue;
                        result = true;
                    }
                    break;
                // Each switch and its amount are separate ids: turning a switch off does not reset
                // the amount, and setting an amount does not turn the switch on.
                case PpCommon.EAdjustmentParameters.E_FID_bVignettingProfileSwitchColor:
                    if ( param.bValue != AdjustParam.bVignettingProfileSwitchColor )
                    {
                        AdjustParam.bVignettingProfileSwitchColor = param.bValue;
                        result = true;
                    }
                    break;
                case PpCommon.EAdjustmentParameters.E_FID_srVignettingManualRadiusColor:
                    if ( AdjustParam.srVignettingManualRadiusColor.slNum != param.iValue )
                    {
                        AdjustParam.srVignettingManualRadiusColor.slNum = param.iValue;
                        result = true;
                    }
                    break;
                case PpCommon.EAdjustmentParameters.E_FID_srVignettingManualAmountColor:
                    if ( AdjustParam.srVignettingManualAmountColor.slNum != param.iValue )
                    {
                        AdjustParam.srVignettingManualAmountColor.slNum = param.iValue;
                        result = true;
                    }
                    break;
                case PpCommon.EAdjustmentParameters.E_FID_bVignettingProfileSwitchMonochrome:
                    if ( param.bValue != AdjustParam.bVignettingProfileSwitchMonochrome )
                    {
                        AdjustParam.bVignettingProfileSwitchMonochrome = param.bValue;
                        result = true;
                    }
                    break;
                case PpCommon.EAdjustmentParameters.E_FID_srVignettingManualRadiusMonochrome:
                    if ( AdjustParam.srVignettingManualRadiusMonochrome.slNum != param.iValue )
                    {
                        AdjustParam.srVignettingManualRadiusMonochrome.slNum = param.iValue;
                        result = true;
                    }
                    break;
                case PpCommon.EAdjustmentParameters.E_FID_srVignettingManualAmountMonochrome:
                    if ( AdjustParam.srVignettingManualAmountMonochrome.slNum != param.iValue )
                    {
                        AdjustParam.srVignettingManualAmountMonochrome.slNum = param.iValue;
                        result = true;
                    }
                    break;
                // Distortion follows the same split, with one switch and one control value per
                // mode.
                case PpCommon.EAdjustmentParameters.E_FID_bDistortionProfileSwitchColor:
                    if ( param.bValue != AdjustParam.bDistortionProfileSwitchColor )
                    {
                        AdjustParam.bDistortionProfileSwitchColor = param.bValue;
                        result = true;
                    }
                    break;
                case PpCommon.EAdjustmentParameters.E_FID_srDistortionProfileControlColor:
                    if ( AdjustParam.srDistortionProfileControlColor.slNum != param.iValue )
                    {
                        AdjustParam.srDistortionProfileControlColor.slNum = param.iValue;
                        result = true;
                    }
                    break;
                case PpCommon.EAdjustmentParameters.E_FID_bDistortionProfileSwitchMonochrome:
                    if ( param.bValue != AdjustParam.bDistortionProfileSwitchMonochrome )
                    {
                        AdjustParam.bDistortionProfileSwitchMonochrome = param.bValue;
                        result = true;
                    }
                    break;
                case PpCommon.EAdjustmentParameters.E_FID_srDistortionProfileControlMonochrome:
                    if ( AdjustParam.srDistortionProfileControlMonochrome.slNum != param.iValue )
                    {
                        AdjustParam.srDistortionProfileControlMonochrome.slNum = param.iValue;
                        result = true;
                    }
                    break;
                // The diffraction switches have no matching amount in this helper; only the
                // boolean is stored.
                case PpCommon.EAdjustmentParameters.E_FID_bDiffractionSwitchColor:
                    if ( param.bValue != AdjustParam.bDiffractionSwitchColor )
                    {
                        AdjustParam.bDiffractionSwitchColor = param.bValue;
                        result = true;
                    }
                    break;
                case PpCommon.EAdjustmentParameters.E_FID_bDiffractionSwitchMonochrome:
                    if ( param.bValue != AdjustParam.bDiffractionSwitchMonochrome )
                    {
                        AdjustParam.bDiffractionSwitchMonochrome = param.bValue;
                        result = true;
                    }
                    break;
                // The tone curve editor presets take the low 16 bits of iValue before the enum
                // cast, so iValue 65536 would store 0.
                case PpCommon.EAdjustmentParameters.E_FID_eToneCurveEditorStringColor:
                    if ( AdjustParam.eToneCurveEditorStringColor != (PpCommon.enTornCurveEditorPreset)(UInt16)param.iValue )
                    {
                        AdjustParam.eToneCurveEditorStringColor = (PpCommon.enTornCurveEditorPreset)(UInt16)param.iValue;
                        result = true;
                    }
                    break;
                case PpCommon.EAdjustmentParameters.E_FID_eToneurveEditorStringMonochrome:
                    if ( AdjustParam.eToneurveEditorStringMonochrome != (PpCommon.enTornCurveEditorPreset)(UInt16)param.iValue )
                    {
                        AdjustParam.eToneurveEditorStringMonochrome = (PpCommon.enTornCurveEditorPreset)(UInt16)param.iValue;
                        result = true;
                    }
                    break;
                // Unlisted ids in 128–159 return false.
                default:
                    break;
            }

            return result;
        }

        /// <summary>
        /// Helper for ids 160–188 with a single case. Every other id in that range returns false
        /// and leaves ulFieldPresents5 as it was.
        /// </summary>
        private static Boolean setPaletteParamChange5( PpCommon.EAdjustmentParameters id, AdjustChangeParam param, PmManager.ClassAdjustmentParameters AdjustParam, PmManager.ClassDllCapabilityData Capability )
        {
            Boolean result = false;

            switch ( id )
            {
                case    PpCommon.EAdjustmentParameters.E_FID_eDuoTonePreset:
                    // Narrowed to UInt16 first, like the other preset enums.
                    if ( AdjustParam.eDuoTonePreset != (PpCommon.EColorModeDuoTone)(UInt16)param.iValue )
                    {
                        AdjustParam.eDuoTonePreset = (PpCommon.EColorModeDuoTone)(UInt16)param.iValue;
                        result = true;
                    }
                    break;
                default:
                    break;
            }

            return result;
        }

        /// <summary>
        /// Writes one adjustment record out for an image. A float struct is filled from param,
        /// eProcessMode is then overwritten, and the XML writer receives the struct and
        /// imageFileInfo. Nothing is returned, and the presence masks are neither read nor changed
        /// here.
        /// </summary>
        public static void setAdjustParam2Preference( PpManager.FileIOManager.ImageFileInfo imageFileInfo, PmManager.ClassAdjustmentParameters param )
        {
            // A new value on each call, so nothing from an earlier call carries over into what is
            // written.
            PmManager.StructAdjustmentParametersFloat structAdjustParamFloat = new PmManager.StructAdjustmentParametersFloat();

            // Passed by ref, so the conversion fills this local in place.
            PpMain.MainProcess.SetAdjustmentParametersUI.AdjustmentParametersStrucClassDataTotFloatData( param, ref structAdjustParamFloat );
            // Assigned after the conversion, so the process mode written out is always param's
            // enum value as an Int32, whatever the conversion left in this field.
            structAdjustParamFloat.eProcessMode = (Int32)param.eProcessMode;

            // param itself does not reach the writer; what gets written is what the float struct
            // holds after the two steps above.
            PpMain.MainProcess.SetAdjustmentParametersXml.AdjustmentParametersStructDataToBrirerelXmlData( imageFileInfo, structAdjustParamFloat );
        }
    }
}
