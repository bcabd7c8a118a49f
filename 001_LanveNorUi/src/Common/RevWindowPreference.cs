/*
 * Maps the Review window's layout, display options and adjust-palette docking state onto
 * preference entries under Review/ and Adjust/ keys, with each property going to PreferenceManager
 * on every get and set and nothing cached here. Integers are written as decimal text, bools as 1
 * or 0, and enums as their underlying number. Two uint words, Adjust/PaletteState for color and
 * Adjust/PaletteState_BW for mono, pack per-panel flags. Each flag property reads its word, sets
 * or clears its mask and writes the whole word back, so other bits survive. bResidualNoise and
 * bGhostColor use two-bit masks that overlap single-bit flags.
 */
using System;
using LanveNor.Manager.PreferenceManager;

namespace LanveNor.Ui.Common
{
    /// <summary>
    /// RevwindowPreferenceの設定クラス
    /// </summary>
    public static class RevWindowPreference
    {
        /// <summary>
        /// RevwindowPreferenceの位置[Left]
        /// </summary>
        public static int iWindowLeft
        {
            // Like every setter here, it turns the value into text and passes it with the flag
            // true. A later get reads the store again rather than a field of this class.
            set
            {
                PreferenceManager.setSPhotoproXMLFileValue("Review/WindowLeft", value.ToString(), true);
            }
            // Each getter performs a fresh lookup in the store, so two reads in a row are two
            // separate calls to PreferenceManager.
            get
            {
                return PreferenceManager.getSPhotoproXMLFileIntValue("Review/WindowLeft");
            }
        }
        /// <summary>
        /// RevwindowPreferenceの位置[Top]
        /// </summary>
        public static int iWindowTop
        {
            set
            {
                PreferenceManager.setSPhotoproXMLFileValue("Review/WindowTop", value.ToString(), true);
            }
            get
            {
                return PreferenceManager.getSPhotoproXMLFileIntValue("Review/WindowTop");
            }
        }

        /// <summary>
        /// RevwindowPreferenceの位置[Right]
        /// </summary>
        public static int iWindowRight
        {
            set
            {
                // Right is kept under its own key rather than being derived from left plus a
                // width, so callers must write all four edges to save a full rectangle.
                PreferenceManager.setSPhotoproXMLFileValue("Review/WindowRight", value.ToString(), true);
            }
            get
            {
                return PreferenceManager.getSPhotoproXMLFileIntValue("Review/WindowRight");
            }
        }

        /// <summary>
        /// RevwindowPreferenceの位置[Bottom]
        /// </summary>
        public static int iWindowBottom
        {
            set
            {
                // Bottom is stored as its own edge value, matching iWindowRight, and is not a
                // height.
                PreferenceManager.setSPhotoproXMLFileValue("Review/WindowBottom", value.ToString(), true);
            }
            get
            {
                return PreferenceManager.getSPhotoproXMLFileIntValue("Review/WindowBottom");
            }
        }
        /// <summary>
        /// 調整用パレット１　表示
        /// </summary>
        public static bool bOpenAdjustPalette1
        {
            set
            {
                // Convert.ToInt32(bool) writes true as "1" and false as "0".
                PreferenceManager.setSPhotoproXMLFileValue("Review/OpenAdjustPalette1", Convert.ToInt32(value).ToString(), true);
            }
            get
            {
                // Convert.ToBoolean(int) treats any non-zero stored number as true, so a stored 2
                // or -1 also reads back as true; only 0 reads as false.
                return Convert.ToBoolean(PreferenceManager.getSPhotoproXMLFileIntValue("Review/OpenAdjustPalette1"));
            }
        }
        /// <summary>
        /// 調整用パレット２　表示
        /// </summary>
        public static bool bOpenAdjustPalette2
        {
            set
            {
                // Stored as "1" or "0", independently of bOpenAdjustPalette1.
                PreferenceManager.setSPhotoproXMLFileValue("Review/OpenAdjustPalette2", Convert.ToInt32(value).ToString(), true);
            }
            get
            {
                // Any non-zero stored value reads back as true, as with the other bool properties.
                return Convert.ToBoolean(PreferenceManager.getSPhotoproXMLFileIntValue("Review/OpenAdjustPalette2"));
            }
        }
        /// <summary>
        /// 調整ウィンドウを開く
        /// </summary>
        public static bool bOpenDispGuidePalette
        {
            set
            {
                // Stored as "1" or "0" under Review/OpenDispGuidePalette.
                PreferenceManager.setSPhotoproXMLFileValue("Review/OpenDispGuidePalette", Convert.ToInt32(value).ToString(), true);
            }
            get
            {
                return Convert.ToBoolean(PreferenceManager.getSPhotoproXMLFileIntValue("Review/OpenDispGuidePalette"));
            }
        }

        /// <summary>
        /// 最大化
        /// </summary>
        public static bool bMaxSize
        {
            set
            {
                // Maximized state is kept apart from the four edge values, so the saved edges stay
                // as they were when this flag is set.
                PreferenceManager.setSPhotoproXMLFileValue("Review/MaxSize", Convert.ToInt32(value).ToString(), true);
            }
            get
            {
                // Reads true for any non-zero stored number.
                return Convert.ToBoolean(PreferenceManager.getSPhotoproXMLFileIntValue("Review/MaxSize"));
            }
        }

        /// <summary>
        /// ｘｘｘ％を保存
        /// </summary>
        public static int iZoomIndex
        {
            set
            {
                // Saved as a plain integer index with no range check here, so the reader has to
                // map it onto its own list of zoom steps.
                PreferenceManager.setSPhotoproXMLFileValue("Review/ZoomIndex", value.ToString(), true);
            }
            get
            {
                return PreferenceManager.getSPhotoproXMLFileIntValue("Review/ZoomIndex");
            }
        }

        /// <summary>
        /// ルーペ：LoupeSize
        /// </summary>
        public static ELoupeMode eLoupeMode
        {
            set
            {
                // The enum is stored as its underlying integer, so a member whose value is 2 is
                // written as "2".
                PreferenceManager.setSPhotoproXMLFileValue("Review/LoupeMode", ((int)value).ToString(), true);
            }
            get
            {
                // The stored integer is cast to ELoupeMode without any check, so a number matching
                // no member still yields an enum value, just one with no name.
                return (ELoupeMode)PreferenceManager.getSPhotoproXMLFileIntValue("Review/LoupeMode");
            }
        }

        /// <summary>
        /// ルーペ：拡大率
        /// </summary>
        public static int iLoupeScale
        {
            set
            {
                // The scale is stored as a bare integer; no limits are applied on either write or
                // read.
                PreferenceManager.setSPhotoproXMLFileValue("Review/LoupeScale", value.ToString(), true);
            }
            get
            {
                return PreferenceManager.getSPhotoproXMLFileIntValue("Review/LoupeScale");
            }
        }
        /// <summary>
        /// 表示エリアで選択された範囲
        /// </summary>
        public static ELoupeSize eLoupeArea
        {
            set
            {
                // The property type is ELoupeSize while the key is Review/LoupeArea; it is written
                // as its underlying integer.
                PreferenceManager.setSPhotoproXMLFileValue("Review/LoupeArea", ((int)value).ToString(), true);
            }
            get
            {
                // Unchecked cast from the stored integer, as with eLoupeMode.
                return (ELoupeSize)PreferenceManager.getSPhotoproXMLFileIntValue("Review/LoupeArea");
            }
        }

        /// <summary>
        /// ルーラ表示
        /// </summary>
        public static ERulerMode eRulerMode
        {
            set
            {
                // Written as the underlying integer of ERulerMode.
                PreferenceManager.setSPhotoproXMLFileValue("Review/RulerMode", ((int)value).ToString(), true);
            }
            get
            {
                // A stored number with no matching ERulerMode member passes through the cast
                // unchanged.
                return (ERulerMode)PreferenceManager.getSPhotoproXMLFileIntValue("Review/RulerMode");
            }
        }


        /// <summary>
        /// オーバーしている部分の確認
        /// </summary>
        public static bool bDispWarn
        {
            set
            {
                // Stored as "1" or "0" under Review/DispWarn.
                PreferenceManager.setSPhotoproXMLFileValue("Review/DispWarn", Convert.ToInt32(value).ToString(), true);
            }
            get
            {
                // Any non-zero stored value reads as true.
                return Convert.ToBoolean(PreferenceManager.getSPhotoproXMLFileIntValue("Review/DispWarn"));
            }
        }

        /// <summary>
        /// シャドウ値
        /// </summary>
        public static int iShadow
        {
            set
            {
                // Stored as a plain integer with no clamping, so the caller is responsible for
                // keeping it in range.
                PreferenceManager.setSPhotoproXMLFileValue("Review/Shadow", value.ToString(), true);
            }
            get
            {
                return PreferenceManager.getSPhotoproXMLFileIntValue("Review/Shadow");
            }
        }
        /// <summary>
        /// ハイライト値
        /// </summary>
        public static int iHighLight
        {
            set
            {
                // Stored as a plain integer, independent of iShadow; nothing here checks that the
                // two values are ordered.
                PreferenceManager.setSPhotoproXMLFileValue("Review/HighLight", value.ToString(), true);
            }
            get
            {
                return PreferenceManager.getSPhotoproXMLFileIntValue("Review/HighLight");
            }
        }

        /// <summary>
        /// ヒストグラム表示（RGB・明度）
        /// </summary>
        public static HistCmbIdxEnum eHistCmbIdx
        {
            set
            {
                // The enum is stored under the key Review/HistType as its underlying integer.
                PreferenceManager.setSPhotoproXMLFileValue("Review/HistType", ((int)value).ToString(), true);
            }
            get
            {
                // Unchecked cast, so an out-of-range stored number yields an unnamed
                // HistCmbIdxEnum value.
                return (HistCmbIdxEnum)PreferenceManager.getSPhotoproXMLFileIntValue("Review/HistType");
            }
        }

        /// <summary>
        ///スポットＡＷＢ・露出補正基準ピッカー
        /// </summary>
        public static bool bExposurePickerMode
        {
            set
            {
                // Stored as "1" or "0".
                PreferenceManager.setSPhotoproXMLFileValue("Review/ExposurePickerMode", Convert.ToInt32(value).ToString(), true);
            }
            get
            {
                // Any non-zero stored value reads as true.
                return Convert.ToBoolean(PreferenceManager.getSPhotoproXMLFileIntValue("Review/ExposurePickerMode"));
            }
        }

        /// <summary>
        /// カラーバランス（グレーポイント）
        /// </summary>
        public static LanveNor.Common.E_SELF_ADJ eGrayPointMode
        {
            set
            {
                // Convert.ToUInt32 converts the enum through its underlying number; a member with
                // a negative value would make it throw OverflowException.
                PreferenceManager.setSPhotoproXMLFileValue("Review/GrayPointMode", Convert.ToUInt32(value).ToString(), true);
            }
            get
            {
                // Unlike the other getters, this one reads the raw string and parses it. A null
                // string converts to 0, while empty or non-numeric text makes Convert.ToUInt32
                // throw FormatException.
                return (LanveNor.Common.E_SELF_ADJ)Convert.ToUInt32(PreferenceManager.getSPhotoproXMLFileStringValue("Review/GrayPointMode"));
            }
        }

        /// <summary>
        /// ドッキング：調整パレット１
        /// </summary>
        public static bool bDockingAdjustPalette1
        {
            set
            {
                // Docking flags under Adjust/ are stored as "1" or "0" like the Review/ bools.
                PreferenceManager.setSPhotoproXMLFileValue("Adjust/Palette1", Convert.ToInt32(value).ToString(), true);
            }
            get
            {
                return Convert.ToBoolean(PreferenceManager.getSPhotoproXMLFileIntValue("Adjust/Palette1"));
            }
        }
        /// <summary>
        /// ドッキング：調整パレット１　表示を右下にするかどうか
        /// </summary>
        public static bool bDockingAdjustPalette1Pos
        {
            set
            {
                // Kept separately from bDockingAdjustPalette1, so the position flag is remembered
                // even while the palette itself is off.
                PreferenceManager.setSPhotoproXMLFileValue("Adjust/Palette1Pos", Convert.ToInt32(value).ToString(), true);
            }
            get
            {
                return Convert.ToBoolean(PreferenceManager.getSPhotoproXMLFileIntValue("Adjust/Palette1Pos"));
            }
        }
        /// <summary>
        /// ドッキング：調整パレット２
        /// </summary>
        public static bool bDockingAdjustPalette2
        {
            set
            {
                // Stored as "1" or "0" for the second palette.
                PreferenceManager.setSPhotoproXMLFileValue("Adjust/Palette2", Convert.ToInt32(value).ToString(), true);
            }
            get
            {
                return Convert.ToBoolean(PreferenceManager.getSPhotoproXMLFileIntValue("Adjust/Palette2"));
            }
        }
        /// <summary>
        /// ドッキング：調整パレット２　表示を右下にするかどうか
        /// </summary>
        public static bool bDockingAdjustPalette2Pos
        {
            set
            {
                // Position flag for the second palette, independent of bDockingAdjustPalette2.
                PreferenceManager.setSPhotoproXMLFileValue("Adjust/Palette2Pos", Convert.ToInt32(value).ToString(), true);
            }
            get
            {
                return Convert.ToBoolean(PreferenceManager.getSPhotoproXMLFileIntValue("Adjust/Palette2Pos"));
            }
        }

        /// <summary>
        /// ドッキング：調整パレットカラー
        /// </summary>
        public static uint uiPaletteState
        {
            set
            {
                // Writes the whole packed color flag word. Every color flag property below goes
                // through this setter, so assigning here directly replaces all of those flags at
                // once.
                PreferenceManager.setSPhotoproXMLFileValue("Adjust/PaletteState", value.ToString(), true);
            }
            get
            {
                // The int from the store is cast to uint, keeping the bit pattern; for example, a
                // stored -1 becomes 0xFFFFFFFF with every flag set.
                return (uint)PreferenceManager.getSPhotoproXMLFileIntValue("Adjust/PaletteState");
            }
        }
        /// <summary>
        /// ドッキング：調整パレットBW
        /// </summary>
        public static uint uiPaletteStateBW
        {
            set
            {
                // Writes the whole packed mono flag word; all the mono flag properties go through
                // this setter.
                PreferenceManager.setSPhotoproXMLFileValue("Adjust/PaletteState_BW", value.ToString(), true);
            }
            get
            {
                // Same int-to-uint cast as uiPaletteState, so a negative stored number keeps its
                // bit pattern.
                return (uint)PreferenceManager.getSPhotoproXMLFileIntValue("Adjust/PaletteState_BW");
            }
        }
        /// <summary>
        /// ドッキング：ガイド表示を右上にするかどうか
        /// </summary>
        public static bool bDockingGuide
        {
            set
            {
                // Stored as "1" or "0".
                PreferenceManager.setSPhotoproXMLFileValue("Adjust/Guide", Convert.ToInt32(value).ToString(), true);
            }
            get
            {
                return Convert.ToBoolean(PreferenceManager.getSPhotoproXMLFileIntValue("Adjust/Guide"));
            }
        }

        /// <summary>
        /// ドッキング：ガイド表示を右上にするかどうか
        /// </summary>
        public static bool bDockingGuidePos
        {
            set
            {
                // Position flag for the guide, kept apart from bDockingGuide.
                PreferenceManager.setSPhotoproXMLFileValue("Adjust/GuidePos", Convert.ToInt32(value).ToString(), true);
            }
            get
            {
                return Convert.ToBoolean(PreferenceManager.getSPhotoproXMLFileIntValue("Adjust/GuidePos"));
            }
        }

        //--------color
        private const uint uiAdjustModeMask = 0x1;
        /// <summary>
        /// Each drop constant is the bitwise complement of its mask (here ~0x1), so ANDing with it
        /// clears just that bit and keeps the rest.
        /// </summary>
        private const uint uiAdjustModeMaskDrop = 0xFFFFFFFE;
        /// <summary>
        /// AdjustMode
        /// </summary>
        public static bool bAdjustMode
        {
            set
            {
                // This is a read-modify-write: the uiPaletteState getter reads the word, the bit
                // is set or cleared, and the setter stores the whole word. Each assignment
                // therefore makes one read and one write to the store. Example: 0x4 with true
                // gives 0x5.
                if (value == true)
                {
                    uiPaletteState |= uiAdjustModeMask;
                }
                else
                {
                    // Example: 0x5 & 0xFFFFFFFE = 0x4, leaving the other flags as they were.
                    uiPaletteState &= uiAdjustModeMaskDrop;
                }
            }
            get
            {
                // True only when all bits of the mask are set; for this one-bit mask that is bit
                // 0.
                if ((uiPaletteState & uiAdjustModeMask) == uiAdjustModeMask)
                {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Bit 1 of the color word.
        /// </summary>
        private const uint uiTotalAdjustMask = 0x2;
        private const uint uiTotalAdjustMaskDrop = 0xFFFFFFFD;

        /// <summary>
        /// TotalAdjust
        /// </summary>
        public static bool bTotalAdjust
        {
            set
            {
                if (value == true)
                {
                    // Example: 0x1 | 0x2 = 0x3, keeping the adjust-mode bit on.
                    uiPaletteState |= uiTotalAdjustMask;
                }
                else
                {
                    // Example: 0x3 & 0xFFFFFFFD = 0x1.
                    uiPaletteState &= uiTotalAdjustMaskDrop;
                }
            }
            get
            {
                // True only when bit 1 is set, regardless of the other bits.
                if ((uiPaletteState & uiTotalAdjustMask) == uiTotalAdjustMask)
                {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Bit 2 of the color word.
        /// </summary>
        private const uint uiHighlightCorrectMask = 0x4;
        private const uint uiHighlightCorrectMaskDrop = 0xFFFFFFFB;

        /// <summary>
        /// HighlightCorrect
        /// </summary>
        public static bool bHighlightCorrect
        {
            set
            {
                if (value == true)
                {
                    // Example: 0x3 | 0x4 = 0x7.
                    uiPaletteState |= uiHighlightCorrectMask;
                }
                else
                {
                    // Example: 0x7 & 0xFFFFFFFB = 0x3.
                    uiPaletteState &= uiHighlightCorrectMaskDrop;
                }
            }
            get
            {
                if ((uiPaletteState & uiHighlightCorrectMask) == uiHighlightCorrectMask)
                {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Bit 3 of the color word.
        /// </summary>
        private const uint uiWhiteBalanceMask = 0x8;
        private const uint uiWhiteBalanceMaskDrop = 0xFFFFFFF7;

        /// <summary>
        /// WhiteBalance
        /// </summary>
        public static bool bWhiteBalance
        {
            set
            {
                if (value == true)
                {
                    // Each of these setters writes the word back even when the bit was already in
                    // the requested state.
                    uiPaletteState |= uiWhiteBalanceMask;
                }
                else
                {
                    uiPaletteState &= uiWhiteBalanceMaskDrop;
                }
            }
            get
            {
                // Example: with the word at 0x8 or 0xF this reads true, and with 0x7 it reads
                // false.
                if ((uiPaletteState & uiWhiteBalanceMask) == uiWhiteBalanceMask)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Bit 4 of the color word. It is also part of the two-bit masks of bResidualNoise and
        /// bGhostColor, so clearing it makes both of those read false, and setting either of them
        /// makes this read true.
        /// </summary>
        private const uint uiColorModeMask = 0x10;
        private const uint uiColorModeMaskDrop = 0xFFFFFFEF;

        /// <summary>
        /// ColorMode
        /// </summary>
        public static bool bColorMode
        {
            set
            {
                if (value == true)
                {
                    uiPaletteState |= uiColorModeMask;
                }
                else
                {
                    // Example: 0x30 & 0xFFFFFFEF = 0x20; clearing this bit also makes bGhostColor
                    // read false.
                    uiPaletteState &= uiColorModeMaskDrop;
                }
            }
            get
            {
                if ((uiPaletteState & uiColorModeMask) == uiColorModeMask)
                {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Bit 5 of the color word, shared with the mask of bGhostColor.
        /// </summary>
        private const uint uiColorAdjustMask = 0x20;
        private const uint uiColorAdjustMaskDrop = 0xFFFFFFDF;

        /// <summary>
        /// ColorAdjust
        /// </summary>
        public static bool bColorAdjust
        {
            set
            {
                if (value == true)
                {
                    uiPaletteState |= uiColorAdjustMask;
                }
                else
                {
                    // Clearing bit 5 also makes bGhostColor read false, because that flag needs
                    // both 0x20 and 0x10.
                    uiPaletteState &= uiColorAdjustMaskDrop;
                }
            }
            get
            {
                if ((uiPaletteState & uiColorAdjustMask) == uiColorAdjustMask)
                {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Bit 6 of the color word, shared with the mask of bResidualNoise.
        /// </summary>
        private const uint uiNoiseReductMask = 0x40;
        private const uint uiNoiseReductMaskDrop = 0xFFFFFFBF;

        /// <summary>
        /// NoiseReduct
        /// </summary>
        public static bool bNoiseReduct
        {
            set
            {
                if (value == true)
                {
                    uiPaletteState |= uiNoiseReductMask;
                }
                else
                {
                    // Clearing bit 6 also makes bResidualNoise read false, because that flag needs
                    // both 0x40 and 0x10.
                    uiPaletteState &= uiNoiseReductMaskDrop;
                }
            }
            get
            {
                if ((uiPaletteState & uiNoiseReductMask) == uiNoiseReductMask)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Two-bit mask 0x50 covering the NoiseReduct (0x40) and ColorMode (0x10) bits; 0xFFFFFFAF
        /// is its complement.
        /// </summary>
        private const uint uiResidualNoiseMask = (0x40 | 0x10);
        private const uint uiResidualNoiseDrop = 0xFFFFFFAF;

        /// <summary>
        /// ResidualNoise
        /// </summary>
        public static bool bResidualNoise
        {
            set
            {
                if (value == true)
                {
                    // Setting true turns on both bits, so bNoiseReduct and bColorMode then read
                    // true as well.
                    uiPaletteState |= uiResidualNoiseMask;
                }
                else
                {
                    // Clearing removes both bits, for example 0x53 & 0xFFFFFFAF = 0x03, which also
                    // switches off bNoiseReduct and bColorMode.
                    uiPaletteState &= uiResidualNoiseDrop;
                }
            }
            get
            {
                // Reads true only when both bits are set; with just 0x40 set it reads false even
                // though bNoiseReduct reads true.
                if ((uiPaletteState & uiResidualNoiseMask) == uiResidualNoiseMask)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Two-bit mask 0x30 covering the ColorAdjust (0x20) and ColorMode (0x10) bits; 0xFFFFFFCF
        /// is its complement.
        /// </summary>
        private const uint uiGhostMask = (0x20 | 0x10);
        private const uint uiGhostMaskDrop = 0xFFFFFFCF;

        /// <summary>
        /// GhostColor
        /// </summary>
        public static bool bGhostColor
        {
            set
            {
                if (value == true)
                {
                    // Turns on both 0x20 and 0x10, so bColorAdjust and bColorMode also read true
                    // afterwards.
                    uiPaletteState |= uiGhostMask;
                }
                else
                {
                    // Example: 0x33 & 0xFFFFFFCF = 0x03, which switches off bColorAdjust and
                    // bColorMode too.
                    uiPaletteState &= uiGhostMaskDrop;
                }
            }
            get
            {
                // Needs both bits; with only 0x20 set it reads false while bColorAdjust reads
                // true.
                if ((uiPaletteState & uiGhostMask) == uiGhostMask)
                {
                    return true;
                }
                return false;
            }
        }

   
        /// <summary>
        /// Bit 9 of the color word; the bits are not assigned in the order the properties appear,
        /// since 0x80 and 0x100 follow below.
        /// </summary>
        private const uint uiToneCurveMask = 0x200;
        private const uint uiToneCurveMaskDrop = 0xFFFFFDFF;

        /// <summary>
        /// ToneCurve
        /// </summary>
        public static bool bToneCurve
        {
            set
            {
                if (value == true)
                {
                    // Example: 0x1 | 0x200 = 0x201.
                    uiPaletteState |= uiToneCurveMask;
                }
                else
                {
                    uiPaletteState &= uiToneCurveMaskDrop;
                }
            }
            get
            {
                if ((uiPaletteState & uiToneCurveMask) == uiToneCurveMask)
                {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Bit 7 of the color word.
        /// </summary>
        private const uint uiChromaticAberrateMask = 0x80;
        private const uint uiChromaticAberrateMaskDrop = 0xFFFFFF7F;

        /// <summary>
        /// ChromaticAberrate
        /// </summary>
        public static bool bChromaticAberrate
        {
            set
            {
                if (value == true)
                {
                    uiPaletteState |= uiChromaticAberrateMask;
                }
                else
                {
                    // Example: 0x81 & 0xFFFFFF7F = 0x1.
                    uiPaletteState &= uiChromaticAberrateMaskDrop;
                }
            }
            get
            {
                if ((uiPaletteState & uiChromaticAberrateMask) == uiChromaticAberrateMask)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Bit 8 of the color word.
        /// </summary>
        private const uint uiFringeCorrectMask = 0x100;
        private const uint uiFringeCorrectMaskDrop = 0xFFFFFEFF;

        /// <summary>
        /// FringeCorrect
        /// </summary>
        public static bool bFringeCorrect
        {
            set
            {
                if (value == true)
                {
                    uiPaletteState |= uiFringeCorrectMask;
                }
                else
                {
                    // Example: 0x300 & 0xFFFFFEFF = 0x200, leaving bToneCurve set.
                    uiPaletteState &= uiFringeCorrectMaskDrop;
                }
            }
            get
            {
                if ((uiPaletteState & uiFringeCorrectMask) == uiFringeCorrectMask)
                {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Bit 10 of the color word.
        /// </summary>
        private const uint uiColorShadingMask = 0x400;
        private const uint uiColorShadingMaskDrop = 0xFFFFFBFF;

        /// <summary>
        /// ColorShading
        /// </summary>
        public static bool bColorShading
        {
            set
            {
                if (value == true)
                {
                    uiPaletteState |= uiColorShadingMask;
                }
                else
                {
                    uiPaletteState &= uiColorShadingMaskDrop;
                }
            }
            get
            {
                if ((uiPaletteState & uiColorShadingMask) == uiColorShadingMask)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Bit 11 of the color word.
        /// </summary>
        private const uint uiColorVignettingMask = 0x800;
        private const uint uiColorVignettingMaskDrop = 0xFFFFF7FF;

        /// <summary>
        /// ColorVignetting
        /// </summary>
        public static bool bColorVignetting
        {
            set
            {
                if (value == true)
                {
                    uiPaletteState |= uiColorVignettingMask;
                }
                else
                {
                    uiPaletteState &= uiColorVignettingMaskDrop;
                }
            }
            get
            {
                if ((uiPaletteState & uiColorVignettingMask) == uiColorVignettingMask)
                {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Bit 12 of the color word.
        /// </summary>
        private const uint uiColorDistortioningMask = 0x1000;
        private const uint uiColorDistortioningMaskDrop = 0xFFFFEFFF;

        /// <summary>
        /// ColorDistortioning
        /// </summary>
        public static bool bColorDistortioning
        {
            set
            {
                if (value == true)
                {
                    uiPaletteState |= uiColorDistortioningMask;
                }
                else
                {
                    uiPaletteState &= uiColorDistortioningMaskDrop;
                }
            }
            get
            {
                if ((uiPaletteState & uiColorDistortioningMask) == uiColorDistortioningMask)
                {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Bit 13 and the highest bit used in the color word, so the shown flags occupy bits 0
        /// through 13.
        /// </summary>
        private const uint uiColorDiffractioningMask = 0x2000;
        private const uint uiColorDiffractioningMaskDrop = 0xFFFFDFFF;

        /// <summary>
        /// ColorDiffractioning
        /// </summary>
        public static bool bColorDiffractioning
        {
            set
            {
                if (value == true)
                {
                    uiPaletteState |= uiColorDiffractioningMask;
                }
                else
                {
                    // Example: 0x2001 & 0xFFFFDFFF = 0x1.
                    uiPaletteState &= uiColorDiffractioningMaskDrop;
                }
            }
            get
            {
                // Reads true only when bit 13 is set.
                if ((uiPaletteState & uiColorDiffractioningMask) == uiColorDiffractioningMask)
                {
                    return true;
                }
                return false;
            }
        }

        //--------mono
        private const uint uiAdjustModeMonoMask = 0x1;
        /// <summary>
        /// The mono flags reuse the same bit values as the color flags but live in
        /// uiPaletteStateBW, a separate word under Adjust/PaletteState_BW. For example, bAdjustMode
        /// and bAdjustModeMono never affect each other.
        /// </summary>
        private const uint uiAdjustModeMonoMaskDrop = 0xFFFFFFFE;
        /// <summary>
        /// AdjustModeMono
        /// </summary>
        public static bool bAdjustModeMono
        {
            set
            {
                if (value == true)
                {
                    // This is a read-modify-write on the mono word, with one store read and one
                    // store write per assignment. Example: 0x0 with true gives 0x1.
                    uiPaletteStateBW |= uiAdjustModeMonoMask;
                }
                else
                {
                    // Example: 0x3 & 0xFFFFFFFE = 0x2.
                    uiPaletteStateBW &= uiAdjustModeMonoMaskDrop;
                }
            }
            get
            {
                // True only when bit 0 of the mono word is set.
                if ((uiPaletteStateBW & uiAdjustModeMonoMask) == uiAdjustModeMonoMask)
                {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Bit 1 of the mono word.
        /// </summary>
        private const uint uiTotalAdjustMonoMask = 0x2;
        private const uint uiTotalAdjustMonoMaskDrop = 0xFFFFFFFD;

        /// <summary>
        /// TotalAdjustMono
        /// </summary>
        public static bool bTotalAdjustMono
        {
            set
            {
                if (value == true)
                {
                    // Example: 0x1 | 0x2 = 0x3.
                    uiPaletteStateBW |= uiTotalAdjustMonoMask;
                }
                else
                {
                    uiPaletteStateBW &= uiTotalAdjustMonoMaskDrop;
                }
            }
            get
            {
                if ((uiPaletteStateBW & uiTotalAdjustMonoMask) == uiTotalAdjustMonoMask)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Bit 2 of the mono word.
        /// </summary>
        private const uint uiMonoColorMixerMask = 0x4;
        private const uint uiMonoColorMixerMaskDrop = 0xFFFFFFFB;

        /// <summary>
        /// MonoColorMixer
        /// </summary>
        public static bool bMonoColorMixer
        {
            set
            {
                if (value == true)
                {
                    uiPaletteStateBW |= uiMonoColorMixerMask;
                }
                else
                {
                    uiPaletteStateBW &= uiMonoColorMixerMaskDrop;
                }
            }
            get
            {
                if ((uiPaletteStateBW & uiMonoColorMixerMask) == uiMonoColorMixerMask)
                {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Bit 3 of the mono word.
        /// </summary>
        private const uint uiMonoFilmGrainMask = 0x8;
        private const uint uiMonoFilmGrainMaskDrop = 0xFFFFFFF7;

        /// <summary>
        /// MonoFilmGrain
        /// </summary>
        public static bool bMonoFilmGrain
        {
            set
            {
                if (value == true)
                {
                    uiPaletteStateBW |= uiMonoFilmGrainMask;
                }
                else
                {
                    uiPaletteStateBW &= uiMonoFilmGrainMaskDrop;
                }
            }
            get
            {
                if ((uiPaletteStateBW & uiMonoFilmGrainMask) == uiMonoFilmGrainMask)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Bit 4 of the mono word. Unlike bit 0x10 in the color word, no two-bit mask here includes
        /// it.
        /// </summary>
        private const uint uiMonoNoiseReductMask = 0x10;
        private const uint uiMonoNoiseReductMaskDrop = 0xFFFFFFEF;

        /// <summary>
        /// MonoNoiseReduct
        /// </summary>
        public static bool bMonoNoiseReduct
        {
            set
            {
                if (value == true)
                {
                    uiPaletteStateBW |= uiMonoNoiseReductMask;
                }
                else
                {
                    // Example: 0x1F & 0xFFFFFFEF = 0xF.
                    uiPaletteStateBW &= uiMonoNoiseReductMaskDrop;
                }
            }
            get
            {
                if ((uiPaletteStateBW & uiMonoNoiseReductMask) == uiMonoNoiseReductMask)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Bit 7 of the mono word, a single bit with no overlap with bMonoNoiseReduct; bits 5 and 6
        /// follow below.
        /// </summary>
        private const uint uiMonoResidualNoiseMask = (0x80);
        private const uint uiMonoResidualNoiseMaskDrop = 0xFFFFFF7F;

        /// <summary>
        /// MonoResidualNoise
        /// </summary>
        public static bool bMonoResidualNoise
        {
            set
            {
                if (value == true)
                {
                    uiPaletteStateBW |= uiMonoResidualNoiseMask;
                }
                else
                {
                    // Example: 0x90 & 0xFFFFFF7F = 0x10, leaving bMonoNoiseReduct set.
                    uiPaletteStateBW &= uiMonoResidualNoiseMaskDrop;
                }
            }
            get
            {
                // Reads true only when bit 7 is set.
                if ((uiPaletteStateBW & uiMonoResidualNoiseMask) == uiMonoResidualNoiseMask)
                {
                    return true;
                }
                return false;
            }
        }


        /// <summary>
        /// Bit 5 of the mono word.
        /// </summary>
        private const uint uiMonoShadeffMask = (0x20);
        private const uint uiMonoShadeffMaskDrop = 0xFFFFFFDF;

        /// <summary>
        /// MonoShadeff
        /// </summary>
        public static bool bMonoShadeff
        {
            set
            {
                if (value == true)
                {
                    uiPaletteStateBW |= uiMonoShadeffMask;
                }
                else
                {
                    uiPaletteStateBW &= uiMonoShadeffMaskDrop;
                }
            }
            get
            {
                if ((uiPaletteStateBW & uiMonoShadeffMask) == uiMonoShadeffMask)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Bit 6 of the mono word.
        /// </summary>
        private const uint uiMonoTorningMask = (0x40);
        private const uint uiMonoTorningMaskDrop = 0xFFFFFFBF;

        /// <summary>
        /// MonoTorning
        /// </summary>
        public static bool bMonoTorning
        {
            set
            {
                if (value == true)
                {
                    uiPaletteStateBW |= uiMonoTorningMask;
                }
                else
                {
                    uiPaletteStateBW &= uiMonoTorningMaskDrop;
                }
            }
            get
            {
                if ((uiPaletteStateBW & uiMonoTorningMask) == uiMonoTorningMask)
                {
                    return true;
                }
                return false;
            }
        }
      
        /// <summary>
        /// Bit 8 of the mono word.
        /// </summary>
        private const uint uiColorShadingMonoMask = 0x100;
        private const uint uiColorShadingMonoMaskDrop = 0xFFFFFEFF;

        /// <summary>
        /// ColorShadingMono
        /// </summary>
        public static bool bColorShadingMono
        {
            set
            {
                if (value == true)
                {
                    uiPaletteStateBW |= uiColorShadingMonoMask;
                }
                else
                {
                    uiPaletteStateBW &= uiColorShadingMonoMaskDrop;
                }
            }
            get
            {
                if ((uiPaletteStateBW & uiColorShadingMonoMask) == uiColorShadingMonoMask)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Bit 9 of the mono word.
        /// </summary>
        private const uint uiMonoVignettingMask = 0x200;
        private const uint uiMonoVignettingMaskDrop = 0xFFFFFDFF;

        /// <summary>
        /// MonoVignetting
        /// </summary>
        public static bool bMonoVignetting
        {
            set
            {
                if (value == true)
                {
                    uiPaletteStateBW |= uiMonoVignettingMask;
                }
                else
                {
                    uiPaletteStateBW &= uiMonoVignettingMaskDrop;
                }
            }
            get
            {
                if ((uiPaletteStateBW & uiMonoVignettingMask) == uiMonoVignettingMask)
                {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Bit 10 of the mono word.
        /// </summary>
        private const uint uiMonoDistortioningMask = 0x400;
        private const uint uiMonoDistortioningMaskDrop = 0xFFFFFBFF;

        /// <summary>
        /// MonoDistortioning
        /// </summary>
        public static bool bMonoDistortioning
        {
            set
            {
                if (value == true)
                {
                    uiPaletteStateBW |= uiMonoDistortioningMask;
                }
                else
                {
                    uiPaletteStateBW &= uiMonoDistortioningMaskDrop;
                }
            }
            get
            {
                if ((uiPaletteStateBW & uiMonoDistortioningMask) == uiMonoDistortioningMask)
                {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Bit 11 and the highest bit used in the mono word, so the shown mono flags occupy bits 0
        /// through 11.
        /// </summary>
        private const uint uiMonoDiffractioningMask = 0x800;
        private const uint uiMonoDiffractioningMaskDrop = 0xFFFFF7FF;

        /// <summary>
        /// MonoDiffractioning
        /// </summary>
        public static bool bMonoDiffractioning
        {
            set
            {
                if (value == true)
                {
                    uiPaletteStateBW |= uiMonoDiffractioningMask;
                }
                else
                {
                    // Example: 0x801 & 0xFFFFF7FF = 0x1.
                    uiPaletteStateBW &= uiMonoDiffractioningMaskDrop;
                }
            }
            get
            {
                // Reads true only when bit 11 of the mono word is set; the color word's bit 11
                // (bColorVignetting) has no effect here.
                if ((uiPaletteStateBW & uiMonoDiffractioningMask) == uiMonoDiffractioningMask)
                {
                    return true;
                }
                return false;
            }
        }
    }
}
