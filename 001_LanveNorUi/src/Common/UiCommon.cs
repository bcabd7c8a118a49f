using System;

namespace LanveNor.Ui.Common
{
    /// <summary>
    /// Historam/Waveform Index
    /// </summary>
    public enum HistCmbIdxEnum : int
    {
        /// <summary>
        /// These values are indexes into the histogram and waveform channel list. All is 0 and Blue
        /// is 4, so the order must match the order of the items in the list.
        /// </summary>
        E_HIST_INDEX_ALL = 0,       // All
        E_HIST_INDEX_INTENSTY,      // Intensity
        E_HIST_INDEX_RED,           // Red
        E_HIST_INDEX_GREEN,         // Green
        E_HIST_INDEX_BLUE,          // Blue
    }

    /// <summary>
    /// Loupe[h̎LbV
    /// </summary>
    public enum ELoupeLockMode
    {
        E_LOUPE_MODE_LOCK_OFF = 0,          // LbVOFF
        E_LOUPE_MODE_LOCK_ON,               // LbVON
    }

    /// <summary>
    /// Loupe[hݒ
    /// </summary>
    public enum ELoupeMode
    {
        E_LOUPE_MODE_OFF = 0,               // OFF
        E_LOUPE_MODE_ON,                    // ON
    }

    /// <summary>
    /// Loupe\̎
    /// </summary>
    public enum ELoupeSize
    {
        /// <summary>
        /// The values are the sizes themselves, not positions, so casting to int gives 160, 240 or
        /// 320 directly. Each step up adds 80.
        /// </summary>
        E_LOUPE_SIZE_SMALL = 160,        // Xu
        E_LOUPE_SIZE_MID = 240,         //  Xg
        E_LOUPE_SIZE_LARGE = 320,        // Ru
    }

    /// <summary>
    /// Review display mode
    /// </summary>
    public enum EReviewMode
    {
        /// <summary>
        /// Zoom is 0, so a review mode left unset reads as Zoom.
        /// </summary>
        Zoom = 0,
        Fitin,
    }

    /// <summary>
    /// tB^[  filefilter
    /// </summary>
    public enum EListViewFileFilter : uint
    {
        /// <summary>
        /// StGtBbg
        /// </summary>
        E_ALL_FILE = (uint)(4294967295 >> 25),
        /// <summary>
        /// {ݒLhc
        /// </summary>
        E_FILE_FILTER = 0x01,
        /// <summary>
        /// X3fŃOt@C
        /// </summary>
        E_MASK_FILEX3F = 0x02,
        /// <summary>
        /// X3iŃOt@C
        /// </summary>
        E_MASK_FILEX3I = 0x04,
        /// <summary>
        /// Tifft@C
        /// </summary>
        E_MASK_FILETIFF = 0x08,
        /// <summary>
        /// Jpegt@C
        /// </summary>
        E_MASK_FILEJPEG = 0x10,
        /// <summary>
        /// DNGt@C
        /// </summary>
        E_MASK_FILEDNG = 0x20,
        /// <summary>
        /// AVI t@C
        /// </summary>
        E_MASK_FILEAVI = 0x40,

    }

    /// <summary>
    /// tB^[  formatfilter
    /// </summary>
    public enum EListViewFormatFilter
    {
        /// <summary>
        ///  StGtBbg
        /// </summary>
        E_ALL = 0,
        /// <summary>
        ///  X3f݂Ŋe摜\
        /// </summary>
        E_X3F = 1,
        /// <summary>
        ///  Jpeg݂Ŋe摜\
        /// </summary>
        E_JPG = 2,
        /// <summary>
        ///  Tiff݂Ŋe摜\
        /// </summary>
        E_TIFF = 3,
        /// <summary>
        ///  摜݂̂\
        /// </summary>
        E_PICTURE_ONLY = 4,
        /// <summary>
        ///  X3i
        /// </summary>
        E_X3I = 5,
    }

    /// <summary>
    /// tB^[  labelfilter
    /// </summary>
    public enum EListViewLabelFilter : uint
    {
        /// <summary>
        /// StGtBbg
        /// </summary>
        E_ALL_LABEL = (uint)(4294967295 >> 25),
        /// <summary>
        /// {ݒLhc
        /// </summary>
        E_LABEL_FILTER = 0x01,
        /// <summary>
        /// 摜(}[Nۗ)ԗt@Ĉ݂\
        /// </summary>
        E_MASK_LABELRED = 0x02,
        /// <summary>
        /// 摜(}[Nۗ)Cxt@Ĉ݂\
        /// </summary>
        E_MASK_LABELYELLOW = 0x04,
        /// <summary>
        /// 摜(}[Nۗ)Οt@Ĉ݂\
        /// </summary>
        E_MASK_LABELGREEN = 0x08,
        /// <summary>
        /// 摜(}[Nۗ)t@Ĉ݂\
        /// </summary>
        E_MASK_LABELBLUE = 0x10,
        /// <summary>
        /// 摜(}[Nۗ)[t@Ĉ݂\
        /// </summary>
        E_MASK_LABELPURPLE = 0x20,
        /// <summary>
        /// 摜(}[Nۗ)iLj}[NȂt@Ĉ݂\
        /// </summary>
        E_MASK_LABELNONE = 0x40,

    }

    /// <summary>
    /// tB^[ lockfilter
    /// </summary>
    public enum EListViewLockFilter : uint
    {
        /// <summary>
        /// StGtBbg
        /// </summary>
        E_ALL_LOCK = (uint)(4294967295 >> 29),
        /// <summary>
        /// {ݒLhc
        /// </summary>
        E_LOCK_FILTER = 0x01,
        /// <summary>
        /// bNt@Ĉ݂\
        /// </summary>
        E_MASK_LOCK = 0x02,
        /// <summary>
        /// bNȂt@Ĉ݂\
        /// </summary>
        E_MASK_NONLOCK = 0x04,

    }

    /// <summary>
    /// tB^[ Markfilter
    /// </summary>
    public enum EListViewMarkFilter : uint
    {
        /// <summary>
        /// StGtBbg
        /// </summary>
        E_ALL_MARK = (uint)(4294967295 >> 29),
        /// <summary>
        /// {ݒLhc
        /// </summary>
        E_MARK_FILTER = 0x01,
        /// <summary>
        /// }[Nt@Ĉ݂\
        /// </summary>
        E_MASK_MARK = 0x02,
        /// <summary>
        /// }[NȂt@Ĉ݂\
        /// </summary>
        E_MASK_NONMARK = 0x04,

    }

    /// <summary>
    /// tB^[ monofilter
    /// </summary>
    public enum EListViewMonoFilter : uint
    {
        /// <summary>
        /// StGtBbg
        /// </summary>
        E_ALL_MONO = (uint)(4294967295 >> 29),
        /// <summary>
        /// {ݒLhc
        /// </summary>
        E_MONO_FILTER = 0x01,
        /// <summary>
        /// mItOt@Ĉ݂\
        /// </summary>
        E_MASK_MONO = 0x02,
        /// <summary>
        /// mItOȊOt@Ĉ݂\
        /// </summary>
        E_MASK_NONMONO = 0x04,

    }

    /// <summary>
    /// tB^[ ratefilter
    /// </summary>
    public enum EListViewRateFilter :uint
    {
        /// <summary>
        /// StGtBbg
        /// </summary>
        E_ALL_RATE = (uint)(4294967295 >> 25),
        /// <summary>
        /// {ݒLhc
        /// </summary>
        E_RATE_FILTER = 0x01,
        /// <summary>
        /// 1_t@Ĉ݂\
        /// </summary>
        E_MASK_RATEONE = 0x02,
        /// <summary>
        /// 2_t@Ĉ݂\
        /// </summary>
        E_MASK_RATETWO = 0x04,
        /// <summary>
        /// 3_t@Ĉ݂\
        /// </summary>
        E_MASK_RATETHREE = 0x08,
        /// <summary>
        /// 4_t@Ĉ݂\
        /// </summary>
        E_MASK_RATEFOUR = 0x10,
        /// <summary>
        /// 5_t@Ĉ݂\
        /// </summary>
        E_MASK_RATEFIVE = 0x20,
        /// <summary>
        /// 0_t@Ĉ݂\
        /// </summary>
        E_MASK_RATENONE = 0x40,
    }

    /// <summary>
    /// Listview sort
    /// </summary>
    public enum EListViewSortMode
    {
        /// <summary>
        /// Only the first member is numbered, so the sort modes run from 0 to 5 in declaration
        /// order; reordering them changes any stored sort value.
        /// </summary>
        E_NAME = 0,
        E_CATEGORY,
        E_SIZE,
        E_DATE,
        E_RATE,
        E_LABEL,
    }

    /// <summary>
    /// Unlike the bit-flag filters, these state filters are plain values from 0 to 6, and only one
    /// can be chosen at a time.
    /// </summary>
    public enum EListViewStateFilter
    {
        /// <summary>
        /// This member has the same name as one in EListViewMarkFilter, but here it is 0 rather
        /// than the mask 7; the enum prefix decides which one is meant.
        /// </summary>
        E_ALL_MARK = 0,
        E_ONLY_MARK,
        E_ONLY_NONMARK,
        E_ONLY_MONO,
        E_ONLY_NONMONO,
        E_ONLY_LOCK,
        E_ONLY_NONLOCK
    }

    /// <summary>
    /// KCh
    /// </summary>
    public enum ERulerMode
    {
        E_RULER_MODE_OFF = 0,
        E_RULER_MODE_ON,
    }

    /// <summary>
    /// J[vJ
    /// </summary>
    public enum EPointColor
    {
        White = 0,         // 
        Red,                 // Ԏ
    }

    /// <summary>
    /// /\ԑJ
    /// </summary>
    public enum E_DISP_THUMB_STATUS
    {
        /// <summary>
        /// Undefined is -1 so that it lies outside the valid states, which run from 0 to 2.
        /// </summary>
        E_DISP_Undefined = -1,
        E_DISP_THUMB = 0,
        E_DISP_HORIZONTAL,              //  
        E_DISP_VERTICAL,                //  
    }

    /// <summary>
    /// p}EX[h
    /// </summary>
    public enum E_SELECTED_PICKER
    {
        /// <summary>
        /// Value 1 is skipped. NONE is 0 and the picker modes are 2 to 5, so code must never count
        /// members to find a value.
        /// </summary>
        NONE = 0,
        EXPOSURE_COLOR = 2,
        EXPOSURE_MONOCHROME = 3,
        COLOR_BALANCE = 4,
        DEFRINGE = 5,
    }
    /// <summary>
    /// }EX
    /// </summary>
    public enum E_MOUSE_EVENT 
    {
        E_MOUSE_EVENT_DOWN = 0,
        E_MOUSE_EVENT_NONE,
    }

    /// <summary>
    /// cA[νR[h
    /// </summary>
    public enum EAdjTorningPreset
    {
        /// <summary>
        /// The presets are implicitly 0 to 10 in declaration order. The misspelled WARM and COOL
        /// names are used elsewhere as they stand, so renaming them breaks every reference.
        /// </summary>
        E_ADJ_TORNING_PRESET_RED = 0,			// 
        E_ADJ_TORNIGN_PRESET_WARM,				// Ȃ
        E_ADJ_TORNING_PRESET_SEPIA,				// Z sp
        E_ADJ_TORNING_PRESET_GREEN,				// Ό
        E_ADJ_TORNING_PRESET_BG,				// Œ
        E_ADJ_TORNING_PRESET_BLUE,				// 
        E_ADJ_TORNIGN_PRESET_COOL,				// KȂ
        E_ADJ_TORNING_PRESET_BP,				// IŒԁiΐ  Bypassj
        E_ADJ_TORNING_PRESET_PURPLE,			// Wn
        /// <summary>
        /// BW and CSTM come last, at 9 and 10, after the fixed colour presets from 0 to 8.
        /// </summary>
        E_ADJ_TORNING_PRESET_BW,				// B&W iEӐF\jDi蓮ݒ莞ɂ̂ݑIOKCȐݒj
        E_ADJ_TORNING_PRESET_CSTM,				 // J X^}C Xid蓮ݒ莞j
    }

    /// <summary>
    /// CRmTCY
    /// </summary>
    public enum ECharIconSize
    {
        E_CHARICON_SIZE_NORMAL = 0,
        E_CHARICON_SIZE_MID,
        E_CHARICON_SIZE_LARGE
    }

    /// <summary>
    /// cellX
    /// </summary>
    public enum EPaletteReset
    {
        /// <summary>
        /// Camera reset is 0 and the default, and zero reset is 1.
        /// </summary>
        E_PALETTE_RESET_CAMERA = 0,	//LOAD OFF BY ULCH0LOAD BGE
        E_PALETTE_RESET_0_RESET,	//LOAD ON  By Ucángl nŁ@

    }

    /// <summary>
    /// ۑ_CAO-CSpaceIZ
    /// </summary>
    public enum ESavedlgColorSpace
    {
        /// <summary>
        /// These values are 0 to 4 in declaration order. If they index a combo box, the order of
        /// its items must match.
        /// </summary>
        E_SAVEDLG_OP_SRGB = 0,
        E_SAVEDLG_OP_APRGB,
        E_SAVEDLG_OP_ADRGB,
        E_SAVEDLG_OP_CMRGB,
        E_SAVEDLG_OP_PRORGB,
    }

    /// <summary>
    /// ۑ_CAO-FileTypeIZ
    /// </summary>
    public enum ESavedlgFileType
    {
        /// <summary>
        /// JPEG is 0, and the two TIFF depths follow at 1 and 2.
        /// </summary>
        E_SAVEDLG_OP_JPEG = 0,
        E_SAVEDLG_OP_8TIFF,
        E_SAVEDLG_OP_16TIFF,
    }

    /// <summary>
    /// ۑ_CAO-Jpeg  
    /// </summary>
    public enum ESavedlgJpegQlty
    {
        /// <summary>
        /// The quality figure in each comment is the index times 5, so index 12 gives 60. Print is
        /// at index 0, web high at index 2 and web low at index 12.
        /// </summary>
        E_SAVEDLG_OP_JPEGQLTY_0 = 0,   //0 : PRINT
        E_SAVEDLG_OP_JPEGQLTY_1,        //5
        E_SAVEDLG_OP_JPEGQLTY_2,        //10 : WEB HI
        E_SAVEDLG_OP_JPEGQLTY_3,        //15
        E_SAVEDLG_OP_JPEGQLTY_4,        //20
        E_SAVEDLG_OP_JPEGQLTY_5,        //25
        E_SAVEDLG_OP_JPEGQLTY_6,        //30
        E_SAVEDLG_OP_JPEGQLTY_7,        //35
        E_SAVEDLG_OP_JPEGQLTY_8,        //40
        E_SAVEDLG_OP_JPEGQLTY_9,        //45
        E_SAVEDLG_OP_JPEGQLTY_10,       //50
        E_SAVEDLG_OP_JPEGQLTY_11,       //55
        E_SAVEDLG_OP_JPEGQLTY_12        //60 : WEB LO
    }

    /// <summary>
    /// ۑ_CAO-OutputSizeIZ
    /// </summary>
    public enum ESavedlgOutputSize
    {
        /// <summary>
        /// Same size is 0, so a setting that has not been set reads as same size.
        /// </summary>
        E_SAVEDLG_OP_SAMESIZE = 0,
        E_SAVEDLG_OP_HALFSIZE,
        E_SAVEDLG_OP_DOUBLESIZE,
        E_SAVEDLG_OP_39MP,
    }

    /// <summary>
    /// ۑ_CAO-ԂIZ
    /// </summary>
    public enum ESavedlgSetting
    {
        /// <summary>
        /// X3F is 0, followed by auto at 1 and custom at 2.
        /// </summary>
        E_SAVEDLG_ADJ_X3F = 0,
        E_SAVEDLG_ADJ_AUTO,
        E_SAVEDLG_ADJ_CUSTOM,
    }

    /// <summary>
    /// ۑ_CAO-ۑ
    /// </summary>
    public enum ESavedlgX3fSave
    {
        E_SAVEDLG_ADJ_X3FSAVE_OFF = 0,
        E_SAVEDLG_ADJ_X3FSAVE_ON,
    }

    /// <summary>
    /// XChVݒID
    /// </summary>
    public enum ESlideshowDuration
    {
        /// <summary>
        /// Each member equals its number of seconds, from 1 to 10, so casting to int gives the
        /// duration directly. There is no member for 0, so zero or default(ESlideshowDuration) is
        /// not a named duration.
        /// </summary>
        E_SSDLG_DURATION_1 = 1,
        E_SSDLG_DURATION_2 = 2,
        E_SSDLG_DURATION_3 = 3,
        E_SSDLG_DURATION_4 = 4,
        E_SSDLG_DURATION_5 = 5,
        E_SSDLG_DURATION_6 = 6,
        E_SSDLG_DURATION_7 = 7,
        E_SSDLG_DURATION_8 = 8,
        E_SSDLG_DURATION_9 = 9,
        E_SSDLG_DURATION_10 = 10,

    }

    /// <summary>
    /// XChVݒmItO
    /// </summary>
    public enum ESlideshowLoop
    {
        /// <summary>
        /// Off is 0, so the default value of this enum means no looping.
        /// </summary>
        E_SSDLG_LOOP_OFF = 0,
        E_SSDLG_LOOP_ON,
    }

    /// <summary>
    /// mItȊOItȊOI
    /// </summary>
    public enum ESlideshowMacType
    {
        /// <summary>
        /// The nine transitions are numbered 0 to 8 in declaration order.
        /// </summary>
        E_SSDLG_MAC_TYPE_SWIPE = 0,         // Swipe
        E_SSDLG_MAC_TYPE_RIPPLE,            // Ripple
        E_SSDLG_MAC_TYPE_PAGECURL,          // PageCurl
        E_SSDLG_MAC_TYPE_MOD,               // Mod
        E_SSDLG_MAC_TYPE_FLASH,             // Flash
        E_SSDLG_MAC_TYPE_DISSOLVE,          // Dissolve
        E_SSDLG_MAC_TYPE_MASK,              // Mask
        E_SSDLG_MAC_TYPE_COPY,              // Copy
        E_SSDLG_MAC_TYPE_BAR_SWIPE,         // Bar Swipe
    }

    /// <summary>
    /// XChVݒȪE^Cv
    /// </summary>
    public enum ESlideshowWinType
    {
        /// <summary>
        /// The five transitions are numbered 0 to 4 in declaration order.
        /// </summary>
        E_SSDLG_WIN_TYPE_ZOOM = 0,
        E_SSDLG_WIN_TYPE_FADE,
        E_SSDLG_WIN_TYPE_ROLL,
        E_SSDLG_WIN_TYPE_PAGE,
        E_SSDLG_WIN_TYPE_DIAMOND,
    }

    /// <summary>
    /// CEh[hC
    /// </summary>
    public enum E_DISP_WINDOW_MODE
    {
        /// <summary>
        /// The values are explicit, so they stay fixed even if members are added or reordered.
        /// </summary>
        E_DISP_MAIN = 0,
        E_DISP_REVIEW = 1,
        E_DISP_X3IEDIT = 2,
        E_DISP_MAIN_HSCROLL = 3,
    }

}
