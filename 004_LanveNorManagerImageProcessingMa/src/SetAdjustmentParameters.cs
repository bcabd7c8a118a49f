/*
 * Tracks which adjustment parameters hold a value through six 32-bit presence words on
 * ClassAdjustmentParameters, and moves the parameter set to and from StructAdjustmentParameters
 * for the processing engine. A field number indexes both a presence bit and a reflection-built
 * table that maps each number to the class field of the same name, in the struct's memory order.
 * Callers set or clear bits with SetFieldPresents and ReSetFieldPresents. SetNumberOfFields then
 * stores the bit count that AdjustmentParametersClassDataToStructData sends as usNumberOfFields.
 * The struct-to-class copy recounts on its own, and only the first four presence words cross to
 * the struct; the fifth and sixth stay on the class.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

namespace LanveNor.Manager.ImageProcessingManager
{
    /// <summary>
    /// 現像パラメータの設定処理
    /// Keeps the field-present bits of ClassAdjustmentParameters (field number N is bit (N % 32) of
    /// ulFieldPresents(N / 32)) and copies the engine's field table between the class and
    /// StructAdjustmentParameters, the form that the processing library receives.
    /// </summary>
    public class SetAdjustmentParameters
    {
        /// <summary>
        /// エンジンのフィールドテーブル: フィールド番号順の ClassAdjustmentParameters のフィールド
        /// Built from the fields of StructAdjustmentParameters in memory order, after its header.
        /// </summary>
        private static readonly FieldInfo[] s_afiTableFields = typeof(StructAdjustmentParameters).GetFields()
            .OrderBy(fi => Marshal.OffsetOf(typeof(StructAdjustmentParameters), fi.Name).ToInt64())
            .Skip(5)
            .Select(fi => typeof(ClassAdjustmentParameters).GetField(fi.Name))
            .ToArray();

        /// <summary>
        /// フィールド番号の ClassAdjustmentParameters のフィールド
        /// </summary>
        /// <param name="iFieldNo">フィールド番号 (EAdjustmentParameters)</param>
        /// <returns>フィールド</returns>
        internal static FieldInfo GetTableField(int iFieldNo)
        {
            // The field number is the index itself. A number at or past the table length throws
            // IndexOutOfRangeException. An entry is null when ClassAdjustmentParameters has no
            // public field with the struct field's name, because Type.GetField returns null for a
            // missing name. Since the table follows the struct's layout, inserting a struct field
            // renumbers every later entry.
            return s_afiTableFields[iFieldNo];
        }

        /// <summary>
        /// フィールド有無のビットを立てる
        /// </summary>
        /// <param name="clAdjustment">画像パラメータ</param>
        /// <param name="ulFieldNo">フィールド番号</param>
        public static void SetFieldPresents(ClassAdjustmentParameters clAdjustment, UInt64 ulFieldNo)
        {
            // The word index is the number divided by 32 and the bit is the remainder: field 37
            // gives 37 / 32 = 1 and 37 % 32 = 5, so bit 5 (0x20) is ORed into ulFieldPresents1.
            // Setting a bit that is already set changes nothing. A number of 192 or more matches
            // no case and is dropped without error. usNumberOfFieldsInner is not updated here.
            switch (ulFieldNo / 32)
            {
                // The (UInt32)1 cast keeps the shift in 32 bits, and the remainder always lies
                // between 0 and 31.
                case 0: clAdjustment.ulFieldPresents0 |= (UInt32)1 << (int)(ulFieldNo % 32); break;
                case 1: clAdjustment.ulFieldPresents1 |= (UInt32)1 << (int)(ulFieldNo % 32); break;
                case 2: clAdjustment.ulFieldPresents2 |= (UInt32)1 << (int)(ulFieldNo % 32); break;
                case 3: clAdjustment.ulFieldPresents3 |= (UInt32)1 << (int)(ulFieldNo % 32); break;
                case 4: clAdjustment.ulFieldPresents4 |= (UInt32)1 << (int)(ulFieldNo % 32); break;
                // Word 5 holds fields 160 to 191, the highest numbers any case accepts.
                case 5: clAdjustment.ulFieldPresents5 |= (UInt32)1 << (int)(ulFieldNo % 32); break;
            }
        }

        /// <summary>
        /// フィールド有無のビットを立てる
        /// </summary>
        public static void SetFieldPresents(ClassAdjustmentParameters clAdjustment, UInt32 uiFieldNo)
        {
            // Widening to UInt64 keeps the value unchanged, so this overload behaves exactly like
            // the UInt64 one.
            SetFieldPresents(clAdjustment, (UInt64)uiFieldNo);
        }

        /// <summary>
        /// フィールド有無のビットを立てる
        /// </summary>
        public static void SetFieldPresents(ClassAdjustmentParameters clAdjustment, Int32 iFieldNo)
        {
            // Going through UInt32 first turns a negative number into a large one: -1 becomes
            // 4294967295, whose word index 134217727 hits no case. A negative number therefore
            // sets nothing.
            SetFieldPresents(clAdjustment, (UInt64)(UInt32)iFieldNo);
        }

        /// <summary>
        /// フィールド有無のビットを立てる
        /// </summary>
        public static void SetFieldPresents(ClassAdjustmentParameters clAdjustment, Common.EAdjustmentParameters eFieldNo)
        {
            // The enum value goes through the same UInt32 conversion as the Int32 overload, so a
            // member past 191 or below zero is dropped silently.
            SetFieldPresents(clAdjustment, (UInt64)(UInt32)eFieldNo);
        }

        /// <summary>
        /// フィールド有無のビットを落とす
        /// </summary>
        /// <param name="clAdjustment">画像パラメータ</param>
        /// <param name="eFieldNo">フィールド番号</param>
        public static void ReSetFieldPresents(ClassAdjustmentParameters clAdjustment, Common.EAdjustmentParameters eFieldNo)
        {
            // The mask has every bit set except the field's own bit. For field 70, 70 % 32 = 6, so
            // the mask is ~0x40 = 0xFFFFFFBF, and ANDing with it clears only bit 6.
            UInt32 uiMask = ~((UInt32)1 << ((int)eFieldNo % 32));
            // For field 70, 70 / 32 = 2 selects ulFieldPresents2 and the other words stay as they
            // are. A word index outside 0 to 5 leaves all six words unchanged. Clearing does not
            // touch usNumberOfFieldsInner, so run SetNumberOfFields afterwards when the count
            // matters.
            switch ((int)eFieldNo / 32)
            {
                case 0: clAdjustment.ulFieldPresents0 &= uiMask; break;
                case 1: clAdjustment.ulFieldPresents1 &= uiMask; break;
                case 2: clAdjustment.ulFieldPresents2 &= uiMask; break;
                case 3: clAdjustment.ulFieldPresents3 &= uiMask; break;
                case 4: clAdjustment.ulFieldPresents4 &= uiMask; break;
                case 5: clAdjustment.ulFieldPresents5 &= uiMask; break;
            }
        }

        /// <summary>
        /// フィールドが値を持つか
        /// </summary>
        /// <param name="clAdjustment">画像パラメータ</param>
        /// <param name="eFieldNo">フィールド番号</param>
        /// <returns>true:値を持つ</returns>
        public static bool IsFieldPresents(ClassAdjustmentParameters clAdjustment, Common.EAdjustmentParameters eFieldNo)
        {
            // Passes the six current words in order, so each word's position in the params array
            // equals the word index that IsBitSet computes.
            return IsBitSet(eFieldNo, clAdjustment.ulFieldPresents0, clAdjustment.ulFieldPresents1, clAdjustment.ulFieldPresents2,
                                      clAdjustment.ulFieldPresents3, clAdjustment.ulFieldPresents4, clAdjustment.ulFieldPresents5);
        }

        /// <summary>
        /// フィールドが元の値で値を持つか
        /// </summary>
        /// <param name="clAdjustment">画像パラメータ</param>
        /// <param name="eFieldNo">フィールド番号</param>
        /// <returns>true:値を持つ</returns>
        public static bool IsFieldPresentsOrg(ClassAdjustmentParameters clAdjustment, Common.EAdjustmentParameters eFieldNo)
        {
            // Runs the same test against the six ...Org words. No method here writes those words,
            // so the answer reflects whatever the caller stored in them.
            return IsBitSet(eFieldNo, clAdjustment.ulFieldPresents0Org, clAdjustment.ulFieldPresents1Org, clAdjustment.ulFieldPresents2Org,
                                      clAdjustment.ulFieldPresents3Org, clAdjustment.ulFieldPresents4Org, clAdjustment.ulFieldPresents5Org);
        }

        /// <summary>
        /// フィールド番号のビットが立っているか
        /// </summary>
        private static bool IsBitSet(Common.EAdjustmentParameters eFieldNo, params UInt32[] auiPresents)
        {
            // Field 37 gives word 1 and bit 5, so the result is true exactly when auiPresents[1] &
            // 0x20 is nonzero.
            int iWord = (int)eFieldNo / 32;
            // Guards the array read: with six words, any field number of 192 or more returns false
            // instead of throwing.
            if (iWord < 0 || iWord >= auiPresents.Length)
            {
                return false;
            }
            return 0 != (auiPresents[iWord] & ((UInt32)1 << ((int)eFieldNo % 32)));
        }

        /// <summary>
        /// 値を持つフィールドの数を数える (usNumberOfFieldsInner)
        /// </summary>
        /// <param name="clAdjustment">画像パラメータ</param>
        public static void SetNumberOfFields(ClassAdjustmentParameters clAdjustment)
        {
            // UInt16 cannot overflow here, because six 32-bit words hold at most 192 set bits.
            UInt16 usCount = 0;
            // All six words are counted, including ulFieldPresents4 and ulFieldPresents5, which
            // are never sent to the struct. The stored count can therefore exceed the number of
            // set bits the struct receives.
            foreach (UInt32 uiPresents in new UInt32[] { clAdjustment.ulFieldPresents0, clAdjustment.ulFieldPresents1, clAdjustment.ulFieldPresents2,
                                                        clAdjustment.ulFieldPresents3, clAdjustment.ulFieldPresents4, clAdjustment.ulFieldPresents5 })
            {
                // Each pass clears the lowest set bit with x & (x - 1), so the loop runs once per
                // set bit. For example, 0b1011 becomes 0b1010, then 0b1000, then 0, which counts
                // 3. A zero word adds nothing.
                for (UInt32 uiBits = uiPresents; 0 != uiBits; uiBits &= uiBits - 1)
                {
                    usCount++;
                }
            }
            // The count is only written here. Setting or clearing bits elsewhere leaves it stale
            // until this method runs again.
            clAdjustment.usNumberOfFieldsInner = usCount;
        }

        /// <summary>
        /// 画像パラメータ(クラス)をエンジンに渡す構造体に写す
        /// </summary>
        /// <param name="stAdjustment">[O] 画像パラメータ 構造体</param>
        /// <param name="clAdjustment">[I] 画像パラメータ クラス</param>
        public static void AdjustmentParametersClassDataToStructData(ref StructAdjustmentParameters stAdjustment, ClassAdjustmentParameters clAdjustment)
        {
            // Takes the stored count rather than recounting. SetNumberOfFields must run after the
            // last bit change, or the struct gets a stale usNumberOfFields.
            stAdjustment.usNumberOfFields = clAdjustment.usNumberOfFieldsInner;
            // Only words 0 to 3 are sent; bits set in ulFieldPresents4 or ulFieldPresents5 never
            // reach the struct.
            stAdjustment.ulFieldPresents0 = clAdjustment.ulFieldPresents0;
            stAdjustment.ulFieldPresents1 = clAdjustment.ulFieldPresents1;
            stAdjustment.ulFieldPresents2 = clAdjustment.ulFieldPresents2;
            stAdjustment.ulFieldPresents3 = clAdjustment.ulFieldPresents3;
            // From here each parameter is assigned by name, one line per field, without using the
            // reflection table. A field added to both types must be listed here and in
            // AdjustmentParametersStructDataToClassData. Any struct field not listed keeps
            // whatever value stAdjustment already held.
            stAdjustment.usWidth = clAdjustment.usWidth;
            stAdjustment.usHeight = clAdjustment.usHeight;
            stAdjustment.eRotate = clAdjustment.eRotate;
            stAdjustment.eSensorModel = clAdjustment.eSensorModel;
            stAdjustment.eProcessVersion = clAdjustment.eProcessVersion;
            stAdjustment.pCamfileData = clAdjustment.pCamfileData;
            stAdjustment.ulIsoSpeed = clAdjustment.ulIsoSpeed;
            stAdjustment.urFocalLength = clAdjustment.urFocalLength;
            stAdjustment.urFNumber = clAdjustment.urFNumber;
            stAdjustment.urShutterSpeed = clAdjustment.urShutterSpeed;
            stAdjustment.urObjectDistance = clAdjustment.urObjectDistance;
            stAdjustment.srExposureCamera = clAdjustment.srExposureCamera;
            // The bool becomes a single byte, 1 for true and 0 for false. Every b-prefixed flag
            // below follows the same rule, and the reverse copy reads only 1 as true.
            stAdjustment.bFlash = (Byte)(clAdjustment.bFlash ? 1 : 0);
            stAdjustment.pLensProfileData = clAdjustment.pLensProfileData;
            stAdjustment.eProcessMode = clAdjustment.eProcessMode;
            stAdjustment.srExposureColor = clAdjustment.srExposureColor;
            stAdjustment.srContrastColor = clAdjustment.srContrastColor;
            stAdjustment.srShadowColor = clAdjustment.srShadowColor;
            stAdjustment.srHighlightColor = clAdjustment.srHighlightColor;
            stAdjustment.srSaturationColor = clAdjustment.srSaturationColor;
            stAdjustment.srSharpnessColor = clAdjustment.srSharpnessColor;
            stAdjustment.srX3FillLightColor = clAdjustment.srX3FillLightColor;
            stAdjustment.srExposureMonochrome = clAdjustment.srExposureMonochrome;
            stAdjustment.srContrastMonochrome = clAdjustment.srContrastMonochrome;
            stAdjustment.srShadowMonochrome = clAdjustment.srShadowMonochrome;
            stAdjustment.srHighlightMonochrome = clAdjustment.srHighlightMonochrome;
            stAdjustment.srSharpnessMonochrome = clAdjustment.srSharpnessMonochrome;
            stAdjustment.srX3FillLightMonochrome = clAdjustment.srX3FillLightMonochrome;
            stAdjustment.srHighlightCorrection = clAdjustment.srHighlightCorrection;
            stAdjustment.usColorAdjustRed = clAdjustment.usColorAdjustRed;
            stAdjustment.usColorAdjustGreen = clAdjustment.usColorAdjustGreen;
            stAdjustment.usColorAdjustBlue = clAdjustment.usColorAdjustBlue;
            stAdjustment.eWhiteBalancePreset = clAdjustment.eWhiteBalancePreset;
            stAdjustment.eColorMode = clAdjustment.eColorMode;
            stAdjustment.srChromaNoiseColor = clAdjustment.srChromaNoiseColor;
            stAdjustment.srLumaNoiseColor = clAdjustment.srLumaNoiseColor;
            stAdjustment.srBandingNoiseColor = clAdjustment.srBandingNoiseColor;
            stAdjustment.srLumaNoiseMonochrome = clAdjustment.srLumaNoiseMonochrome;
            stAdjustment.srBandingNoiseMonochrome = clAdjustment.srBandingNoiseMonochrome;
            stAdjustment.eColorAberrationSwitch = clAdjustment.eColorAberrationSwitch;
            stAdjustment.srColorAberrationProfile = clAdjustment.srColorAberrationProfile;
            stAdjustment.srColorAberrationRed = clAdjustment.srColorAberrationRed;
            stAdjustment.srColorAberrationBlue = clAdjustment.srColorAberrationBlue;
            stAdjustment.eDefringeSwitch = clAdjustment.eDefringeSwitch;
            stAdjustment.ssDefringeGreenHue = clAdjustment.ssDefringeGreenHue;
            stAdjustment.srDefringeGreenRange = clAdjustment.srDefringeGreenRange;
            stAdjustment.srDefringeGreenFuzziness = clAdjustment.srDefringeGreenFuzziness;
            stAdjustment.ssDefringeMagentaHue = clAdjustment.ssDefringeMagentaHue;
            stAdjustment.srDefringeMagentaRange = clAdjustment.srDefringeMagentaRange;
            stAdjustment.srDefringeMagentaFuzziness = clAdjustment.srDefringeMagentaFuzziness;
            stAdjustment.usColorMixingRed = clAdjustment.usColorMixingRed;
            stAdjustment.usColorMixingGreen = clAdjustment.usColorMixingGreen;
            stAdjustment.usColorMixingBlue = clAdjustment.usColorMixingBlue;
            // Uses the same bool-to-byte rule as bFlash, so the engine only ever receives 0 or 1.
            stAdjustment.bFilmGrainSwitch = (Byte)(clAdjustment.bFilmGrainSwitch ? 1 : 0);
            stAdjustment.srFilmGrainSize = clAdjustment.srFilmGrainSize;
            stAdjustment.srFilmGrainRoughness = clAdjustment.srFilmGrainRoughness;
            stAdjustment.bVignettingEffectSwitch = (Byte)(clAdjustment.bVignettingEffectSwitch ? 1 : 0);
            stAdjustment.srVignettingEffectMidpoint = clAdjustment.srVignettingEffectMidpoint;
            stAdjustment.srVignettingEffectAmount = clAdjustment.srVignettingEffectAmount;
            stAdjustment.usMonochromeToneRed = clAdjustment.usMonochromeToneRed;
            stAdjustment.usMonochromeToneGreen = clAdjustment.usMonochromeToneGreen;
            stAdjustment.usMonochromeToneBlue = clAdjustment.usMonochromeToneBlue;
            stAdjustment.eImageSize = clAdjustment.eImageSize;
            stAdjustment.eColorSpace = clAdjustment.eColorSpace;
            stAdjustment.srFlashExposure = clAdjustment.srFlashExposure;
            stAdjustment.pImageUniqueID = clAdjustment.pImageUniqueID;
            stAdjustment.eImageData = clAdjustment.eImageData;
            stAdjustment.usWindowID = clAdjustment.usWindowID;
            stAdjustment.srWhiteBalanceTemperature = clAdjustment.srWhiteBalanceTemperature;
            stAdjustment.usTrimmingLeft = clAdjustment.usTrimmingLeft;
            stAdjustment.usTrimmingTop = clAdjustment.usTrimmingTop;
            stAdjustment.usTrimmingRight = clAdjustment.usTrimmingRight;
            stAdjustment.usTrimmingBottom = clAdjustment.usTrimmingBottom;
            stAdjustment.bColorHPCorrectionSwitch = (Byte)(clAdjustment.bColorHPCorrectionSwitch ? 1 : 0);
            stAdjustment.srColorHPCorrectionLevel = clAdjustment.srColorHPCorrectionLevel;
            stAdjustment.bMonochromeHPCorrectionSwitch = (Byte)(clAdjustment.bMonochromeHPCorrectionSwitch ? 1 : 0);
            stAdjustment.srMonochromeHPCorrectionLevel = clAdjustment.srMonochromeHPCorrectionLevel;
            stAdjustment.usBracket = clAdjustment.usBracket;
            stAdjustment.usBurst = clAdjustment.usBurst;
            stAdjustment.eWB_Desc = clAdjustment.eWB_Desc;
            stAdjustment.eCM_Desc = clAdjustment.eCM_Desc;
            stAdjustment.srExpnet = clAdjustment.srExpnet;
            stAdjustment.srExptime = clAdjustment.srExptime;
            stAdjustment.eFocus = clAdjustment.eFocus;
            stAdjustment.eBinningSetting = clAdjustment.eBinningSetting;
            stAdjustment.srResidualColor = clAdjustment.srResidualColor;
            stAdjustment.srResidualMonochrome = clAdjustment.srResidualMonochrome;
            stAdjustment.srDebug3 = clAdjustment.srDebug3;
            stAdjustment.srDebug4 = clAdjustment.srDebug4;
            stAdjustment.usGCRemovalColor = clAdjustment.usGCRemovalColor;
            stAdjustment.usDCCroppingRaw = clAdjustment.usDCCroppingRaw;
            stAdjustment.usDebug7 = clAdjustment.usDebug7;
            stAdjustment.usDebug8 = clAdjustment.usDebug8;
            stAdjustment.eDebug9 = clAdjustment.eDebug9;
            stAdjustment.eDebug10 = clAdjustment.eDebug10;
            // Follows the same 1/0 byte rule as bFlash.
            stAdjustment.bGPUProcessing = (Byte)(clAdjustment.bGPUProcessing ? 1 : 0);
            stAdjustment.stSavedGPUCard = clAdjustment.stSavedGPUCard;
            stAdjustment.pDebug13 = clAdjustment.pDebug13;
            stAdjustment.pDebug14 = clAdjustment.pDebug14;
            stAdjustment.srDebug15 = clAdjustment.srDebug15;
            stAdjustment.srDebug16 = clAdjustment.srDebug16;
            stAdjustment.srDebug17 = clAdjustment.srDebug17;
            stAdjustment.srDebug18 = clAdjustment.srDebug18;
            stAdjustment.srDebug19 = clAdjustment.srDebug19;
            stAdjustment.srDebug20 = clAdjustment.srDebug20;
            stAdjustment.usDebug21 = clAdjustment.usDebug21;
            stAdjustment.usDebug22 = clAdjustment.usDebug22;
            stAdjustment.usDebug23 = clAdjustment.usDebug23;
            stAdjustment.usDebug24 = clAdjustment.usDebug24;
            stAdjustment.usDebug25 = clAdjustment.usDebug25;
            stAdjustment.bDebug26 = (Byte)(clAdjustment.bDebug26 ? 1 : 0);
            stAdjustment.bDebug27 = (Byte)(clAdjustment.bDebug27 ? 1 : 0);
            // The method returns nothing and checks no range, so class values reach the struct
            // exactly as they are held.
            stAdjustment.bDebug28 = (Byte)(clAdjustment.bDebug28 ? 1 : 0);
        }

        /// <summary>
        /// エンジンから返った構造体を画像パラメータ(クラス)に写す
        /// ulFieldPresents4 and ulFieldPresents5 are not in the engine's table and keep their bits.
        /// </summary>
        /// <param name="clAdjustment">[O] 画像パラメータ クラス</param>
        /// <param name="stAdjustment">[I] 画像パラメータ 構造体</param>
        public static void AdjustmentParametersStructDataToClassData(ClassAdjustmentParameters clAdjustment, StructAdjustmentParameters stAdjustment)
        {
            // Overwrites words 0 to 3 with the engine's bits, replacing any bits the caller had
            // set in them. ulFieldPresents4, ulFieldPresents5 and the ...Org words are not
            // touched.
            clAdjustment.ulFieldPresents0 = stAdjustment.ulFieldPresents0;
            clAdjustment.ulFieldPresents1 = stAdjustment.ulFieldPresents1;
            clAdjustment.ulFieldPresents2 = stAdjustment.ulFieldPresents2;
            clAdjustment.ulFieldPresents3 = stAdjustment.ulFieldPresents3;
            // Parameters come back by the same names and in the same order as the outgoing copy,
            // so the two lists must be kept in step when a field is added or removed.
            clAdjustment.usWidth = stAdjustment.usWidth;
            clAdjustment.usHeight = stAdjustment.usHeight;
            clAdjustment.eRotate = stAdjustment.eRotate;
            clAdjustment.eSensorModel = stAdjustment.eSensorModel;
            clAdjustment.eProcessVersion = stAdjustment.eProcessVersion;
            clAdjustment.pCamfileData = stAdjustment.pCamfileData;
            clAdjustment.ulIsoSpeed = stAdjustment.ulIsoSpeed;
            clAdjustment.urFocalLength = stAdjustment.urFocalLength;
            clAdjustment.urFNumber = stAdjustment.urFNumber;
            clAdjustment.urShutterSpeed = stAdjustment.urShutterSpeed;
            clAdjustment.urObjectDistance = stAdjustment.urObjectDistance;
            clAdjustment.srExposureCamera = stAdjustment.srExposureCamera;
            // Only the byte value 1 maps to true; 0 and any other value, such as 2, become false.
            // This matches the 1/0 written by the outgoing copy.
            clAdjustment.bFlash = (1 == stAdjustment.bFlash);
            clAdjustment.pLensProfileData = stAdjustment.pLensProfileData;
            clAdjustment.eProcessMode = stAdjustment.eProcessMode;
            clAdjustment.srExposureColor = stAdjustment.srExposureColor;
            clAdjustment.srContrastColor = stAdjustment.srContrastColor;
            clAdjustment.srShadowColor = stAdjustment.srShadowColor;
            clAdjustment.srHighlightColor = stAdjustment.srHighlightColor;
            clAdjustment.srSaturationColor = stAdjustment.srSaturationColor;
            clAdjustment.srSharpnessColor = stAdjustment.srSharpnessColor;
            clAdjustment.srX3FillLightColor = stAdjustment.srX3FillLightColor;
            clAdjustment.srExposureMonochrome = stAdjustment.srExposureMonochrome;
            clAdjustment.srContrastMonochrome = stAdjustment.srContrastMonochrome;
            clAdjustment.srShadowMonochrome = stAdjustment.srShadowMonochrome;
            clAdjustment.srHighlightMonochrome = stAdjustment.srHighlightMonochrome;
            clAdjustment.srSharpnessMonochrome = stAdjustment.srSharpnessMonochrome;
            clAdjustment.srX3FillLightMonochrome = stAdjustment.srX3FillLightMonochrome;
            clAdjustment.srHighlightCorrection = stAdjustment.srHighlightCorrection;
            clAdjustment.usColorAdjustRed = stAdjustment.usColorAdjustRed;
            clAdjustment.usColorAdjustGreen = stAdjustment.usColorAdjustGreen;
            clAdjustment.usColorAdjustBlue = stAdjustment.usColorAdjustBlue;
            clAdjustment.eWhiteBalancePreset = stAdjustment.eWhiteBalancePreset;
            clAdjustment.eColorMode = stAdjustment.eColorMode;
            clAdjustment.srChromaNoiseColor = stAdjustment.srChromaNoiseColor;
            clAdjustment.srLumaNoiseColor = stAdjustment.srLumaNoiseColor;
            clAdjustment.srBandingNoiseColor = stAdjustment.srBandingNoiseColor;
            clAdjustment.srLumaNoiseMonochrome = stAdjustment.srLumaNoiseMonochrome;
            clAdjustment.srBandingNoiseMonochrome = stAdjustment.srBandingNoiseMonochrome;
            clAdjustment.eColorAberrationSwitch = stAdjustment.eColorAberrationSwitch;
            clAdjustment.srColorAberrationProfile = stAdjustment.srColorAberrationProfile;
            clAdjustment.srColorAberrationRed = stAdjustment.srColorAberrationRed;
            clAdjustment.srColorAberrationBlue = stAdjustment.srColorAberrationBlue;
            clAdjustment.eDefringeSwitch = stAdjustment.eDefringeSwitch;
            clAdjustment.ssDefringeGreenHue = stAdjustment.ssDefringeGreenHue;
            clAdjustment.srDefringeGreenRange = stAdjustment.srDefringeGreenRange;
            clAdjustment.srDefringeGreenFuzziness = stAdjustment.srDefringeGreenFuzziness;
            clAdjustment.ssDefringeMagentaHue = stAdjustment.ssDefringeMagentaHue;
            clAdjustment.srDefringeMagentaRange = stAdjustment.srDefringeMagentaRange;
            clAdjustment.srDefringeMagentaFuzziness = stAdjustment.srDefringeMagentaFuzziness;
            clAdjustment.usColorMixingRed = stAdjustment.usColorMixingRed;
            clAdjustment.usColorMixingGreen = stAdjustment.usColorMixingGreen;
            clAdjustment.usColorMixingBlue = stAdjustment.usColorMixingBlue;
            // Uses the same rule as bFlash, where only 1 reads as true.
            clAdjustment.bFilmGrainSwitch = (1 == stAdjustment.bFilmGrainSwitch);
            clAdjustment.srFilmGrainSize = stAdjustment.srFilmGrainSize;
            clAdjustment.srFilmGrainRoughness = stAdjustment.srFilmGrainRoughness;
            clAdjustment.bVignettingEffectSwitch = (1 == stAdjustment.bVignettingEffectSwitch);
            clAdjustment.srVignettingEffectMidpoint = stAdjustment.srVignettingEffectMidpoint;
            clAdjustment.srVignettingEffectAmount = stAdjustment.srVignettingEffectAmount;
            clAdjustment.usMonochromeToneRed = stAdjustment.usMonochromeToneRed;
            clAdjustment.usMonochromeToneGreen = stAdjustment.usMonochromeToneGreen;
            clAdjustment.usMonochromeToneBlue = stAdjustment.usMonochromeToneBlue;
            clAdjustment.eImageSize = stAdjustment.eImageSize;
            clAdjustment.eColorSpace = stAdjustment.eColorSpace;
            clAdjustment.srFlashExposure = stAdjustment.srFlashExposure;
            clAdjustment.pImageUniqueID = stAdjustment.pImageUniqueID;
            clAdjustment.eImageData = stAdjustment.eImageData;
            clAdjustment.usWindowID = stAdjustment.usWindowID;
            clAdjustment.srWhiteBalanceTemperature = stAdjustment.srWhiteBalanceTemperature;
            clAdjustment.usTrimmingLeft = stAdjustment.usTrimmingLeft;
            clAdjustment.usTrimmingTop = stAdjustment.usTrimmingTop;
            clAdjustment.usTrimmingRight = stAdjustment.usTrimmingRight;
            clAdjustment.usTrimmingBottom = stAdjustment.usTrimmingBottom;
            clAdjustment.bColorHPCorrectionSwitch = (1 == stAdjustment.bColorHPCorrectionSwitch);
            clAdjustment.srColorHPCorrectionLevel = stAdjustment.srColorHPCorrectionLevel;
            clAdjustment.bMonochromeHPCorrectionSwitch = (1 == stAdjustment.bMonochromeHPCorrectionSwitch);
            clAdjustment.srMonochromeHPCorrectionLevel = stAdjustment.srMonochromeHPCorrectionLevel;
            clAdjustment.usBracket = stAdjustment.usBracket;
            clAdjustment.usBurst = stAdjustment.usBurst;
            clAdjustment.eWB_Desc = stAdjustment.eWB_Desc;
            clAdjustment.eCM_Desc = stAdjustment.eCM_Desc;
            clAdjustment.srExpnet = stAdjustment.srExpnet;
            clAdjustment.srExptime = stAdjustment.srExptime;
            clAdjustment.eFocus = stAdjustment.eFocus;
            clAdjustment.eBinningSetting = stAdjustment.eBinningSetting;
            clAdjustment.srResidualColor = stAdjustment.srResidualColor;
            clAdjustment.srResidualMonochrome = stAdjustment.srResidualMonochrome;
            clAdjustment.srDebug3 = stAdjustment.srDebug3;
            clAdjustment.srDebug4 = stAdjustment.srDebug4;
            clAdjustment.usGCRemovalColor = stAdjustment.usGCRemovalColor;
            clAdjustment.usDCCroppingRaw = stAdjustment.usDCCroppingRaw;
            clAdjustment.usDebug7 = stAdjustment.usDebug7;
            clAdjustment.usDebug8 = stAdjustment.usDebug8;
            clAdjustment.eDebug9 = stAdjustment.eDebug9;
            clAdjustment.eDebug10 = stAdjustment.eDebug10;
            // Uses the same rule as bFlash, where only 1 reads as true.
            clAdjustment.bGPUProcessing = (1 == stAdjustment.bGPUProcessing);
            clAdjustment.stSavedGPUCard = stAdjustment.stSavedGPUCard;
            clAdjustment.pDebug13 = stAdjustment.pDebug13;
            clAdjustment.pDebug14 = stAdjustment.pDebug14;
            clAdjustment.srDebug15 = stAdjustment.srDebug15;
            clAdjustment.srDebug16 = stAdjustment.srDebug16;
            clAdjustment.srDebug17 = stAdjustment.srDebug17;
            clAdjustment.srDebug18 = stAdjustment.srDebug18;
            clAdjustment.srDebug19 = stAdjustment.srDebug19;
            clAdjustment.srDebug20 = stAdjustment.srDebug20;
            clAdjustment.usDebug21 = stAdjustment.usDebug21;
            clAdjustment.usDebug22 = stAdjustment.usDebug22;
            clAdjustment.usDebug23 = stAdjustment.usDebug23;
            clAdjustment.usDebug24 = stAdjustment.usDebug24;
            clAdjustment.usDebug25 = stAdjustment.usDebug25;
            // The three trailing flags follow the same rule, where only 1 reads as true.
            clAdjustment.bDebug26 = (1 == stAdjustment.bDebug26);
            clAdjustment.bDebug27 = (1 == stAdjustment.bDebug27);
            clAdjustment.bDebug28 = (1 == stAdjustment.bDebug28);
            // The struct's usNumberOfFields is never read; the count is rebuilt from all six
            // words. It covers the engine's bits in words 0 to 3 plus the class's own bits in
            // words 4 and 5. For example, 10 bits returned by the engine and 2 kept in word 4 give
            // usNumberOfFieldsInner = 12.
            SetNumberOfFields(clAdjustment);
        }
    }
}
