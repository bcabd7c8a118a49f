/*
 * Copies image-adjustment settings from a flat parameter struct into an image's tag metadata, and
 * collects every tag it writes into an Ifd for output. AdjustmentParametersStructDataToClassData
 * walks the struct group by group, picks a tag ID for each value and passes it to one of three
 * setAdjustmentParameterToImageFileInfo overloads. The compiler picks the overload from the
 * value's compile-time type: float, UInt32 or String. Each overload either updates the tag through
 * the ImageFileInfo or builds a new entry for it, and in both cases adds an entry to the caller's
 * Ifd, so both objects get one entry per call. Some groups are written only when the file version
 * is below 0x40000, enum settings become text labels, and defringe settings are bit-packed into
 * one 32-bit word.
 */
using System;
using System.Text;
using LanveNor.Common;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.ParameterManager;
namespace LanveNor.Main.MainProcess
{
    public partial class SetAdjustmentParametersFileIO
    {
        /// <summary>
        /// The constructor does no setup; the conversion method is static and needs no instance.
        /// </summary>
        public SetAdjustmentParametersFileIO()
        {

        }

        ~SetAdjustmentParametersFileIO()
        {
        }

        /// <summary>
        /// Float variant: if setTagValue returns OK, the entry that fineIfdEntry returns for the
        /// tag goes into ifd. Otherwise a new one-value FLOAT entry is built, added to
        /// imageFileInfo and then to ifd. Either branch makes exactly one addEntry call. ifd is
        /// passed by ref, so the additions reach the caller's variable even if Ifd is a value type.
        /// </summary>
        static private void setAdjustmentParameterToImageFileInfo(ImageFileInfo imageFileInfo, UInt32 tagHead, float value, ref Ifd ifd)
        {
            //
            // 画像情報にタグIDとパラメーターが存在するか
            //
            if (imageFileInfo.setTagValue((EmTagID)tagHead, value) == EmReturn.OK)
            {
                //
                // 書き込み用IfdにIfdEntry追加
                //
                ifd.addEntry(imageFileInfo.fineIfdEntry(tagHead));
            }
            else
            {
                //
                // IfdEntryを作成
                //
                IfdEntry ifdEntry = new IfdEntry();
                // A count of 1 marks a single scalar value.
                ifdEntry.count = 1;
                // Only new entries get FLOAT here; the OK branch reuses whatever entry
                // fineIfdEntry returns and sets no type on it.
                ifdEntry.fieldType = EmFieldType.FLOAT;
                // The tag ID is the UInt32 the caller parsed. The same number, cast to EmTagID, is
                // what setTagValue was tried with above.
                ifdEntry.tagId = tagHead;
                // リストに値格納
                ifdEntry.Value.Add(value);
                //
                // 画像情報にIfdEntryを追加
                //
                imageFileInfo.addIfdEntry(ifdEntry);
                //
                // 書き込み用IfdにIfdEntry追加
                //
                ifd.addEntry(ifdEntry);
            }
        }

        /// <summary>
        /// Same flow as the float overload, but new entries are typed LONG. The packed defringe
        /// words come here because they are held in UInt32 locals.
        /// </summary>
        static private void setAdjustmentParameterToImageFileInfo(ImageFileInfo imageFileInfo, UInt32 tagHead, UInt32 value, ref Ifd ifd)
        {
            //
            // 画像情報にタグIDとパラメーターが存在するか
            //
            if (imageFileInfo.setTagValue((EmTagID)tagHead, value) == EmReturn.OK)
            {
                //
                // 書き込み用IfdにIfdEntry追加
                //
                ifd.addEntry(imageFileInfo.fineIfdEntry(tagHead));
            }
            else
            {
                //
                // IfdEntryを作成
                //
                IfdEntry ifdEntry = new IfdEntry();
                ifdEntry.count = 1;
                // A LONG entry built here holds one UInt32, so a float bit pattern passed in is
                // stored unchanged as an integer.
                ifdEntry.fieldType = EmFieldType.LONG;
                ifdEntry.tagId = tagHead;
                // リストに値格納
                ifdEntry.Value.Add(value);
                //
                // 画像情報にIfdEntryを追加
                //
                imageFileInfo.addIfdEntry(ifdEntry);
                //
                // 書き込み用IfdにIfdEntry追加
                //
                ifd.addEntry(ifdEntry);
            }
        }

        /// <summary>
        /// String variant of the same flow; the text labels built from the white balance and color
        /// mode enums come through here.
        /// </summary>
        static private void setAdjustmentParameterToImageFileInfo(ImageFileInfo imageFileInfo, UInt32 tagHead, String value, ref Ifd ifd)
        {
            //
            // 画像情報にタグIDとパラメーターが存在するか
            //
            if (imageFileInfo.setTagValue((EmTagID)tagHead, value) == EmReturn.OK)
            {
                //
                // 書き込み用IfdにIfdEntry追加
                //
                ifd.addEntry(imageFileInfo.fineIfdEntry(tagHead));
            }
            else
            {
                //
                // IfdEntryを作成
                //
                IfdEntry ifdEntry = new IfdEntry();
                // count is the character count, so "Sunlight" gives 8. No extra terminator
                // character is added to the value here.
                ifdEntry.count = value.Length;
                // New text entries are typed ASCII; the OK branch again leaves the type of the
                // existing entry alone.
                ifdEntry.fieldType = EmFieldType.ASCII;
                ifdEntry.tagId = tagHead;
                // リストに値格納
                ifdEntry.Value.Add(value);
                //
                // 画像情報にIfdEntryを追加
                //
                imageFileInfo.addIfdEntry(ifdEntry);
                //
                // 書き込み用IfdにIfdEntry追加
                //
                ifd.addEntry(ifdEntry);
            }
        }

        //
        // 調整値structからクラスのデータに変換
        //
        static public void AdjustmentParametersStructDataToClassData(ImageFileInfo imageFileInfo, StructAdjustmentParametersFloat stAdjustment, ref Ifd ifd)
        {
            // Holds the label chosen by each enum switch below; null means the enum value had no
            // label and the tag is skipped.
            String tmp = null;


            // White Balance
            if (stAdjustment.uiX3FileVersion  < UInt32.Parse("040000", System.Globalization.NumberStyles.HexNumber))
            {
                // Runs only when uiX3FileVersion is below 0x040000 (262144). For that version and
                // later, none of these eight tags is written or updated here.
                setAdjustmentParameterToImageFileInfo(imageFileInfo, UInt32.Parse("02000001", System.Globalization.NumberStyles.HexNumber), stAdjustment.srExposureColor, ref ifd);
                setAdjustmentParameterToImageFileInfo(imageFileInfo, UInt32.Parse("02000002", System.Globalization.NumberStyles.HexNumber), stAdjustment.srContrastColor, ref ifd);
                setAdjustmentParameterToImageFileInfo(imageFileInfo, UInt32.Parse("02000003", System.Globalization.NumberStyles.HexNumber), stAdjustment.srShadowColor, ref ifd);
                setAdjustmentParameterToImageFileInfo(imageFileInfo, UInt32.Parse("02000004", System.Globalization.NumberStyles.HexNumber), stAdjustment.srHighlightColor, ref ifd);
                setAdjustmentParameterToImageFileInfo(imageFileInfo, UInt32.Parse("02000005", System.Globalization.NumberStyles.HexNumber), stAdjustment.srSaturationColor, ref ifd);
                setAdjustmentParameterToImageFileInfo(imageFileInfo, UInt32.Parse("02000006", System.Globalization.NumberStyles.HexNumber), stAdjustment.srSharpnessColor, ref ifd);
                setAdjustmentParameterToImageFileInfo(imageFileInfo, UInt32.Parse("0200000A", System.Globalization.NumberStyles.HexNumber), stAdjustment.srX3FillLightColor, ref ifd);
                setAdjustmentParameterToImageFileInfo(imageFileInfo, UInt32.Parse("0200000F", System.Globalization.NumberStyles.HexNumber), stAdjustment.srHighlightCorrection, ref ifd);
            }

            // Monochrome mode
            if (stAdjustment.uiX3FileVersion < UInt32.Parse("040000", System.Globalization.NumberStyles.HexNumber))
            {
                // The same version test guards the six monochrome-mode tags, so they are present
                // or absent together with the block above.
                setAdjustmentParameterToImageFileInfo(imageFileInfo, UInt32.Parse("0200001E", System.Globalization.NumberStyles.HexNumber), stAdjustment.srExposureMonochrome, ref ifd);
                setAdjustmentParameterToImageFileInfo(imageFileInfo, UInt32.Parse("0200001F", System.Globalization.NumberStyles.HexNumber), stAdjustment.srContrastMonochrome, ref ifd);
                setAdjustmentParameterToImageFileInfo(imageFileInfo, UInt32.Parse("02000020", System.Globalization.NumberStyles.HexNumber), stAdjustment.srShadowMonochrome, ref ifd);
                setAdjustmentParameterToImageFileInfo(imageFileInfo, UInt32.Parse("02000021", System.Globalization.NumberStyles.HexNumber), stAdjustment.srHighlightMonochrome, ref ifd);
                setAdjustmentParameterToImageFileInfo(imageFileInfo, UInt32.Parse("02000022", System.Globalization.NumberStyles.HexNumber), stAdjustment.srSharpnessMonochrome, ref ifd);
                setAdjustmentParameterToImageFileInfo(imageFileInfo, UInt32.Parse("02000023", System.Globalization.NumberStyles.HexNumber), stAdjustment.srX3FillLightMonochrome, ref ifd);
            }

            // Skin Tone
            if (stAdjustment.uiX3FileVersion < UInt32.Parse("040000", System.Globalization.NumberStyles.HexNumber))
            {
                // The third version-gated group. All three blocks use the same bound, so they are
                // always all written or all skipped.
                setAdjustmentParameterToImageFileInfo(imageFileInfo, UInt32.Parse("02000007", System.Globalization.NumberStyles.HexNumber), stAdjustment.usColorAdjustRed, ref ifd);
                setAdjustmentParameterToImageFileInfo(imageFileInfo, UInt32.Parse("02000008", System.Globalization.NumberStyles.HexNumber), stAdjustment.usColorAdjustGreen, ref ifd);
                setAdjustmentParameterToImageFileInfo(imageFileInfo, UInt32.Parse("02000009", System.Globalization.NumberStyles.HexNumber), stAdjustment.usColorAdjustBlue, ref ifd);
            }

            //
            // WhiteBalanceMode
            //
            switch ((EWhiteBalancePreset)(UInt16)stAdjustment.eWhiteBalancePreset)
            {
                // The stored preset is converted to UInt16 and then to the enum before matching.
                // Any value without a case falls to default and leaves tmp null.
                case EWhiteBalancePreset.E_WB_DAYLIGHT:
                    tmp = "Sunlight"; break;
                case EWhiteBalancePreset.E_WB_SHADE:
                    tmp = "Shade"; break;
                case EWhiteBalancePreset.E_WB_OVERCAST:
                    tmp = "Overcast"; break;
                case EWhiteBalancePreset.E_WB_INCANDESCENT:
                    tmp = "Incandescent"; break;
                case EWhiteBalancePreset.E_WB_FLUORESCENT:
                    tmp = "Fluorescent"; break;
                case EWhiteBalancePreset.E_WB_FLASH:
                    tmp = "Flash"; break;
                case EWhiteBalancePreset.E_WB_AUTO:
                    tmp = "Auto"; break;
                case EWhiteBalancePreset.E_WB_MONOCHROME:
                    tmp = "Monochrome"; break;
                case EWhiteBalancePreset.E_WB_CUSTOM:
                    tmp = "Custom"; break;
                case EWhiteBalancePreset.E_WB_COLOR_TEMP:
                    tmp = "ColorTemp"; break;
                case EWhiteBalancePreset.E_WB_AUTO_LIGHT:
                    // The label includes the parentheses, so a new entry gets count 13.
                    tmp = "Auto(Natural)"; break;
                default:
                    tmp = null; break;
            }
            // With no label, the WhiteBalanceMode tag is neither updated nor added to ifd; this
            // method leaves any existing value in imageFileInfo untouched.
            if (tmp != null)
            {
                // Goes to the String overload, so a newly created entry is ASCII with count equal
                // to the label length.
                setAdjustmentParameterToImageFileInfo(imageFileInfo, UInt32.Parse("01000003", System.Globalization.NumberStyles.HexNumber), tmp, ref ifd);
            }
            //
            // Color Mode
            //
            switch ((EColorMode)(UInt16)stAdjustment.eColorMode)
            {
                // Every case and the default assign tmp, so the white balance label cannot carry
                // over into the color mode tag.
                case EColorMode.E_COLOR_MODE_STANDARD:
                    tmp = "Standard"; break;
                case EColorMode.E_COLOR_MODE_VIVID:
                    tmp = "Vivid"; break;
                case EColorMode.E_COLOR_MODE_NEUTRAL:
                    tmp = "Neutral"; break;
                case EColorMode.E_COLOR_MODE_PORTRAIT:
                    tmp = "Portrait"; break;
                case EColorMode.E_COLOR_MODE_LANDSCAPE:
                    tmp = "Landscape"; break;
                case EColorMode.E_COLOR_MODE_FCBLUE:
                    tmp = "FCBlue"; break;
                case EColorMode.E_COLOR_MODE_CINEMA:
                    tmp = "Cinematic"; break;
                case EColorMode.E_COLOR_MODE_SUNSETRED:
                    tmp = "SunsetRed"; break;
                case EColorMode.E_COLOR_MODE_FCGREEN:
                    tmp = "FCGreen"; break;
                case EColorMode.E_COLOR_MODE_FCYELLOW:
                    tmp = "FCYellow"; break;
                default:
                    tmp = null; break;
            }
            // Same skip rule as for white balance: an unmapped color mode writes nothing for this
            // tag.
            if (tmp != null)
            {
                // A new entry gets the label length as its count, for example 9 for "Cinematic".
                setAdjustmentParameterToImageFileInfo(imageFileInfo, UInt32.Parse("01000004", System.Globalization.NumberStyles.HexNumber), tmp, ref ifd);
            }
            // NoiseReduction fuction
            setAdjustmentParameterToImageFileInfo(imageFileInfo, UInt32.Parse("0200000C", System.Globalization.NumberStyles.HexNumber), stAdjustment.srChromaNoiseColor, ref ifd);
            // Noise-reduction values are written for every file version, unlike the gated groups
            // above.
            setAdjustmentParameterToImageFileInfo(imageFileInfo, UInt32.Parse("0200000D", System.Globalization.NumberStyles.HexNumber), stAdjustment.srLumaNoiseColor, ref ifd);
            setAdjustmentParameterToImageFileInfo(imageFileInfo, UInt32.Parse("02000017", System.Globalization.NumberStyles.HexNumber), stAdjustment.srBandingNoiseColor, ref ifd);
            setAdjustmentParameterToImageFileInfo(imageFileInfo, UInt32.Parse("0200002C", System.Globalization.NumberStyles.HexNumber), stAdjustment.srResidualColor, ref ifd);

            // NR for monochrome mode
            setAdjustmentParameterToImageFileInfo(imageFileInfo, UInt32.Parse("02000024", System.Globalization.NumberStyles.HexNumber), stAdjustment.srLumaNoiseMonochrome, ref ifd);
            // Monochrome noise-reduction values are also written regardless of version.
            setAdjustmentParameterToImageFileInfo(imageFileInfo, UInt32.Parse("02000025", System.Globalization.NumberStyles.HexNumber), stAdjustment.srBandingNoiseMonochrome, ref ifd);
            setAdjustmentParameterToImageFileInfo(imageFileInfo, UInt32.Parse("0200002C", System.Globalization.NumberStyles.HexNumber), stAdjustment.srResidualMonochrome, ref ifd);

            // Color Aberration Correction
            if (1f == stAdjustment.eColorAberrationSwitch)
            {
                // The switch is compared with exact float equality. A value of 1 writes tag
                // 02000011 = 1 and 02000014 = 0; 2 writes both as 1; any other value, such as 0 or
                // 1.5, writes both as 0.
                setAdjustmentParameterToImageFileInfo(imageFileInfo, UInt32.Parse("02000011", System.Globalization.NumberStyles.HexNumber), (float)1, ref ifd);
                setAdjustmentParameterToImageFileInfo(imageFileInfo, UInt32.Parse("02000014", System.Globalization.NumberStyles.HexNumber), (float)0, ref ifd);
            }
            else if (2f == stAdjustment.eColorAberrationSwitch)
            {
                // Value 2 turns on both flags.
                setAdjustmentParameterToImageFileInfo(imageFileInfo, UInt32.Parse("02000011", System.Globalization.NumberStyles.HexNumber), (float)1, ref ifd);
                setAdjustmentParameterToImageFileInfo(imageFileInfo, UInt32.Parse("02000014", System.Globalization.NumberStyles.HexNumber), (float)1, ref ifd);

            }
            else
            {
                // The fallback branch means both tags are always written, always as one of three
                // pairs.
                setAdjustmentParameterToImageFileInfo(imageFileInfo, UInt32.Parse("02000011", System.Globalization.NumberStyles.HexNumber), (float)0, ref ifd);
                setAdjustmentParameterToImageFileInfo(imageFileInfo, UInt32.Parse("02000014", System.Globalization.NumberStyles.HexNumber), (float)0, ref ifd);
            }
            // The profile and the red/blue amounts are written after the flag pair, whichever
            // branch ran.
            setAdjustmentParameterToImageFileInfo(imageFileInfo, UInt32.Parse("02000010", System.Globalization.NumberStyles.HexNumber), stAdjustment.srColorAberrationProfile, ref ifd);
            setAdjustmentParameterToImageFileInfo(imageFileInfo, UInt32.Parse("02000012", System.Globalization.NumberStyles.HexNumber), stAdjustment.srColorAberrationRed, ref ifd);
            setAdjustmentParameterToImageFileInfo(imageFileInfo, UInt32.Parse("02000013", System.Globalization.NumberStyles.HexNumber), stAdjustment.srColorAberrationBlue, ref ifd);

            // Defring
            UInt32 defrangeGreenHex = 0;
            // Each Hex local builds one packed word. Each HexValue local starts as that word's
            // enable flag and is then reused as scratch for each field.
            UInt32 defrangeMagentaHex = 0;
            UInt32 definGreenHexValue = 0;
            UInt32 definMagentaHexValue = 0;
            // A value of 1 sets only the green flag, 2 only magenta, and 3 both. Any other value
            // leaves both flags 0, but hue, range and fuzziness are still packed and written.
            if (1f == stAdjustment.eDefringeSwitch)
            {
                definGreenHexValue = 1;
            }
            else if (2f == stAdjustment.eDefringeSwitch)
            {
                definMagentaHexValue = 1;
            }
            else if (3f == stAdjustment.eDefringeSwitch)
            {
                definGreenHexValue = 1;
                definMagentaHexValue = 1;
            }

            // DEFRINGE_GREEN
            defrangeGreenHex = 0;
            // Bit layout: enable flag at bit 24, hue from bit 16, range×10 from bit 8,
            // fuzziness×10 from bit 1. The fields are ORed, so a value wider than its slot spills
            // into the bits above it.
            defrangeGreenHex |= (definGreenHexValue << 24);
            // The flag is already packed into defrangeGreenHex, so overwriting the scratch value
            // loses nothing.
            definGreenHexValue = (UInt32)stAdjustment.ssDefringeGreenHue;
            defrangeGreenHex |= (definGreenHexValue << 16);
            // Convert.ToUInt32 rounds to the nearest integer, with halves going to even, so a
            // range of 0.25 gives 2. It throws OverflowException if the scaled value is negative.
            definGreenHexValue = Convert.ToUInt32(stAdjustment.srDefringeGreenRange * 10);
            defrangeGreenHex |= (definGreenHexValue << 8);
            definGreenHexValue = Convert.ToUInt32(stAdjustment.srDefringeGreenFuzziness * 10);
            defrangeGreenHex |= (definGreenHexValue << 1);
            // Example: flag 1, hue 30, range 2.5, fuzziness 1.0 gives 16777216 + 1966080 + 6400 +
            // 20 = 18749716. That number converts exactly to float 18749716.0, and its IEEE 754
            // bytes read back as a UInt32 are what gets stored. Integers above 2^24 may round in
            // this step. GetBytes and ToUInt32 use the same byte order, so the float's bit pattern
            // is kept.
            defrangeGreenHex = BitConverter.ToUInt32(BitConverter.GetBytes((Single)defrangeGreenHex), 0);
            // The UInt32 overload is used, so a newly created entry is LONG holding the float's
            // bit pattern.
            setAdjustmentParameterToImageFileInfo(imageFileInfo, UInt32.Parse("02000015", System.Globalization.NumberStyles.HexNumber), defrangeGreenHex, ref ifd);

            // DEFRINGE_MAGENTA
            defrangeMagentaHex = 0;
            // Magenta uses the same layout. Its flag comes from the defringe switch above: set for
            // values 2 or 3.
            defrangeMagentaHex |= (definMagentaHexValue << 24);
            definMagentaHexValue = (UInt32)stAdjustment.ssDefringeMagentaHue;
            defrangeMagentaHex |= (definMagentaHexValue << 16);
            definMagentaHexValue = Convert.ToUInt32(stAdjustment.srDefringeMagentaRange * 10);
            defrangeMagentaHex |= (definMagentaHexValue << 8);
            definMagentaHexValue = Convert.ToUInt32(stAdjustment.srDefringeMagentaFuzziness * 10);
            defrangeMagentaHex |= (definMagentaHexValue << 1);
            // The same integer-to-float bit reinterpretation as the green word, with the same
            // rounding above 2^24.
            defrangeMagentaHex = BitConverter.ToUInt32(BitConverter.GetBytes((Single)defrangeMagentaHex), 0);
            // The magenta word goes into its own tag, right after the green one.
            setAdjustmentParameterToImageFileInfo(imageFileInfo, UInt32.Parse("02000016", System.Globalization.NumberStyles.HexNumber), defrangeMagentaHex, ref ifd);

            // Color Mixing
            setAdjustmentParameterToImageFileInfo(imageFileInfo, UInt32.Parse("02000018", System.Globalization.NumberStyles.HexNumber), stAdjustment.usColorMixingRed, ref ifd);
            // The color mixing channels are written unconditionally, in red, green, blue order.
            setAdjustmentParameterToImageFileInfo(imageFileInfo, UInt32.Parse("02000019", System.Globalization.NumberStyles.HexNumber), stAdjustment.usColorMixingGreen, ref ifd);
            setAdjustmentParameterToImageFileInfo(imageFileInfo, UInt32.Parse("0200001A", System.Globalization.NumberStyles.HexNumber), stAdjustment.usColorMixingBlue, ref ifd);

            // Film Grain
            setAdjustmentParameterToImageFileInfo(imageFileInfo, UInt32.Parse("0200001D", System.Globalization.NumberStyles.HexNumber), stAdjustment.usFilmGrainSwitch, ref ifd);
            // The grain switch is written before size and roughness; all three are written whether
            // the switch is on or off.
            setAdjustmentParameterToImageFileInfo(imageFileInfo, UInt32.Parse("0200001B", System.Globalization.NumberStyles.HexNumber), stAdjustment.srFilmGrainSize, ref ifd);
            setAdjustmentParameterToImageFileInfo(imageFileInfo, UInt32.Parse("0200001C", System.Globalization.NumberStyles.HexNumber), stAdjustment.srFilmGrainRoughness, ref ifd);

            // Vilnetting Effect
            setAdjustmentParameterToImageFileInfo(imageFileInfo, UInt32.Parse("0200002B", System.Globalization.NumberStyles.HexNumber), stAdjustment.usVignettingEffectSwitch, ref ifd);
            // As with grain, the vignetting switch does not gate its midpoint and amount; both are
            // always written.
            setAdjustmentParameterToImageFileInfo(imageFileInfo, UInt32.Parse("0200002A", System.Globalization.NumberStyles.HexNumber), stAdjustment.srVignettingEffectMidpoint, ref ifd);
            setAdjustmentParameterToImageFileInfo(imageFileInfo, UInt32.Parse("02000029", System.Globalization.NumberStyles.HexNumber), stAdjustment.srVignettingEffectAmount, ref ifd);

            // Monochrome Tone
            setAdjustmentParameterToImageFileInfo(imageFileInfo, UInt32.Parse("02000026", System.Globalization.NumberStyles.HexNumber), stAdjustment.usMonochromeToneRed, ref ifd);
            // Monochrome tone channels close the method and are written for every file version,
            // even though the monochrome mode group above is version-gated.
            setAdjustmentParameterToImageFileInfo(imageFileInfo, UInt32.Parse("02000027", System.Globalization.NumberStyles.HexNumber), stAdjustment.usMonochromeToneGreen, ref ifd);
            setAdjustmentParameterToImageFileInfo(imageFileInfo, UInt32.Parse("02000028", System.Globalization.NumberStyles.HexNumber), stAdjustment.usMonochromeToneBlue, ref ifd);
        }

    }
}
