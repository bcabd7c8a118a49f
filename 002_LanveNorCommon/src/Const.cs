using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace LanveNor.Common
{
    /// <summary>
    /// Constants shared by every part: the folders and file names of the program's data, the image
    /// size tables of the sensors and the display tables of the adjustment lists.
    /// </summary>
    public static partial class Const
    {
        #region Folders and file names

        // The folders are joined by plain concatenation, e.g.
        //   UserProfile + LIBRALY_DIRECTORY + APP_SUPPORT_DIRECTORY, then Path.Combine(.., exe name) + TMP_DIRECTORY
        //   LocalApplicationData + Path.Combine(DORTANEX_DIRECTORY, exe name) + TMP_DIRECTORY + TMP_CACHE_BIN + n + TMP_CACHE_EXT
        // so each piece carries its own leading separator. "/" works on Windows and on Mono alike.

        /// <summary>Library folder under the user's home folder.</summary>
        public const string LIBRALY_DIRECTORY = "/Library";
        /// <summary>Application support folder under LIBRALY_DIRECTORY.</summary>
        public const string APP_SUPPORT_DIRECTORY = "/Application Support";
        /// <summary>The maker's folder under the local application data folder.</summary>
        public const string DORTANEX_DIRECTORY = "/DORTANEX";
        /// <summary>Temporary folder under the program's data folder.</summary>
        public const string TMP_DIRECTORY = "/tmp";
        /// <summary>Folder under TMP_DIRECTORY for copies shown in the multi preview; file names are appended to it.</summary>
        public const string TMP_MULTIPREVIEW = "/MultiPreview/";
        /// <summary>Developed image of a review window: TMP_CACHE_BIN + window number + TMP_CACHE_EXT.</summary>
        public const string TMP_CACHE_BIN = "/cache_";
        /// <summary>Warning (over/under exposure) image of a review window.</summary>
        public const string TMP_CACHE_WRN = "/cache_wrn_";
        /// <summary>Picture of a review window.</summary>
        public const string TMP_CACHE_PICT = "/cache_pict_";
        /// <summary>Extension of the cache files (raw 24-bit pixel rows).</summary>
        public const string TMP_CACHE_EXT = ".bin";
        /// <summary>Developed image that 005 dumps (a bitmap, e.g. 48-bit) in the main process' temporary folder; joined with "/".</summary>
        public const string TMP_INPUT_NAME = "temp.bin";
        /// <summary>Thumbnail written before it is embedded in a saved file; appended to the temporary folder.</summary>
        public const string TMP_THUMB_NAME = "/thumb.jpg";
        /// <summary>JPEG written before the EXIF is added; appended to the temporary folder.</summary>
        public const string TMP_JPEG_NAME = "/tmp.jpg";

        /// <summary>Platform shown after the version in the About dialog.</summary>
        public const string PLATFORM_NAME_WIN64 = "(64bit)";

        #endregion

        #region Image sizes

        /// <summary>
        /// One crop rectangle in image pixels. A size table holds one per E_ASPECT_RATIO_SETTING,
        /// indexed by its value; entry 0 is the whole image, so its usRight and usBottom are the
        /// image width and height.
        /// </summary>
        public struct ASPECT_CROP_VALUE
        {
            public ushort usLeft;
            public ushort usTop;
            public ushort usRight;
            public ushort usBottom;

            public ASPECT_CROP_VALUE(ushort left, ushort top, ushort right, ushort bottom)
            {
                usLeft = left;
                usTop = top;
                usRight = right;
                usBottom = bottom;
            }
        }

        /// <summary>Image data formats of the sensors, compared against the file's data format.</summary>
        public const uint F23_HI_IMAGE_NORMAL = 0x00000010;
        public const uint COL5_SIGHI_LOW_IMAGE_NORMAL = 0x00000011;
        public const uint COL5_SIGHI_HI_IMAGE_NORMAL = 0x00000012;

        // Static fields start in the order written: the ratios must stand before the tables.
        /// <summary>Width to height of each E_ASPECT_RATIO_SETTING by value; 0 means the whole image.</summary>
        private static readonly int[,] RATIOS =
        {
            { 0, 0 },                                                   // UNKNOWN
            { 21, 9 }, { 16, 9 }, { 3, 2 }, { 4, 3 }, { 1, 1 }, { 4, 5 }, { 7, 6 },
            { 21, 9 }, { 16, 9 }, { 3, 2 }, { 4, 3 }, { 1, 1 }, { 7, 6 }, // DC
            { 0, 0 },                                                   // ORIGINAL
        };
        private const int PLAIN_COUNT = 8;
        private const int FIRST_DC = 8;

        // Sensor sizes. A Tiger sensor with DC crop on gives the F23 image size: the DC area is the
        // F23 sized centre of the Tiger frame. This is why settings past the F23 table are served by
        // the Tiger crop-on table, and why DP and MERRILL data are looked up there.
        private const int F23_HI_W = 4704, F23_HI_H = 3136;
        private const int F23_LO_W = 2352, F23_LO_H = 1568;
        private const int TIGER_HI_W = 5424, TIGER_HI_H = 3616;
        private const int TIGER_LO_W = 2712, TIGER_LO_H = 1808;

        /// <summary>F23 sensor, full size: the plain settings (UNKNOWN to 7:6).</summary>
        public static readonly ReadOnlyCollection<ASPECT_CROP_VALUE> F23_HI_IMAGE_SIZE_NORMAL = makeTable(F23_HI_W, F23_HI_H, 0, 0, TableKind.PlainOnly);
        /// <summary>F23 sensor, half size.</summary>
        public static readonly ReadOnlyCollection<ASPECT_CROP_VALUE> F23_LO_IMAGE_SIZE_NORMAL = makeTable(F23_LO_W, F23_LO_H, 0, 0, TableKind.PlainOnly);
        /// <summary>Tiger sensor, full size, DC crop on (the image is the DC area).</summary>
        public static readonly ReadOnlyCollection<ASPECT_CROP_VALUE> TIGER_HI_CROP_ON_IMAGE_SIZE_NORMAL = makeTable(F23_HI_W, F23_HI_H, F23_HI_W, F23_HI_H, TableKind.CropOn);
        /// <summary>Tiger sensor, full size, DC crop off (the DC area is the F23 sized centre).</summary>
        public static readonly ReadOnlyCollection<ASPECT_CROP_VALUE> TIGER_HI_CROP_OFF_IMAGE_SIZE_NORMAL = makeTable(TIGER_HI_W, TIGER_HI_H, F23_HI_W, F23_HI_H, TableKind.CropOff);
        /// <summary>Tiger sensor, half size, DC crop on.</summary>
        public static readonly ReadOnlyCollection<ASPECT_CROP_VALUE> TIGER_LO_CROP_ON_IMAGE_SIZE_NORMAL = makeTable(F23_LO_W, F23_LO_H, F23_LO_W, F23_LO_H, TableKind.CropOn);
        /// <summary>Tiger sensor, half size, DC crop off.</summary>
        public static readonly ReadOnlyCollection<ASPECT_CROP_VALUE> TIGER_LO_CROP_OFF_IMAGE_SIZE_NORMAL = makeTable(TIGER_LO_W, TIGER_LO_H, F23_LO_W, F23_LO_H, TableKind.CropOff);

        /// <summary>Recorded image sizes of the Bayer sensor cameras, the keys of the BAYER tables.</summary>
        public enum CropType
        {
            SIZE_L,
            SIZE_M,
            SIZE_S,
        }

        /// <summary>Bayer sensor: developed (JPEG, DNG) image sizes.</summary>
        public static readonly Dictionary<CropType, ReadOnlyCollection<ASPECT_CROP_VALUE>> BAYER_IMAGE_NOMAL_DATAS = makeBayer(6000, 4000, 4200, 2800, 3008, 2000);
        /// <summary>Bayer sensor: raw frame sizes (the image with its margin).</summary>
        public static readonly Dictionary<CropType, ReadOnlyCollection<ASPECT_CROP_VALUE>> BAYER_FRAME_NOMAL_DATAS = makeBayer(6048, 4032, 4240, 2824, 3040, 2024);
        /// <summary>Bayer sensor, crop zoom: developed image sizes.</summary>
        public static readonly Dictionary<CropType, ReadOnlyCollection<ASPECT_CROP_VALUE>> BAYER_CROP_ZOOM_IMAGE_NOMAL_DATAS = makeBayer(4800, 3200, 3840, 2560, 0, 0);
        /// <summary>Bayer sensor, crop zoom: raw frame sizes.</summary>
        public static readonly Dictionary<CropType, ReadOnlyCollection<ASPECT_CROP_VALUE>> BAYER_CROP_ZOOM_FRAME_NOMAL_DATAS = makeBayer(4848, 3232, 3888, 2592, 0, 0);
        /// <summary>Bayer sensor without blur filter (BF): developed image sizes.</summary>
        public static readonly Dictionary<CropType, ReadOnlyCollection<ASPECT_CROP_VALUE>> BAYER_BF_IMAGE_NOMAL_DATAS = makeBayer(9504, 6336, 6624, 4416, 4752, 3168);

        private enum TableKind
        {
            /// <summary>Entries UNKNOWN to 7:6 only.</summary>
            PlainOnly,
            /// <summary>All settings; the plain ones cut the whole image, the DC ones the DC area.</summary>
            CropOff,
            /// <summary>All settings; the image is the DC area, so the plain ones (not offered) hold the whole image.</summary>
            CropOn,
            /// <summary>All settings; no DC area, the DC ones cut the whole image like the plain ones.</summary>
            NoDc,
        }

        private static ReadOnlyCollection<ASPECT_CROP_VALUE> makeTable(int w, int h, int dcW, int dcH, TableKind kind)
        {
            int count = (kind == TableKind.PlainOnly) ? PLAIN_COUNT : RATIOS.GetLength(0);
            List<ASPECT_CROP_VALUE> list = new List<ASPECT_CROP_VALUE>();
            for (int i = 0; i < count; i++)
            {
                int rw = RATIOS[i, 0];
                int rh = RATIOS[i, 1];
                bool isDc = (FIRST_DC <= i && i < FIRST_DC + 6);
                if (rw == 0 || (kind == TableKind.CropOn && !isDc))
                {
                    list.Add(new ASPECT_CROP_VALUE(0, 0, (ushort)w, (ushort)h));
                }
                else if (isDc && kind == TableKind.CropOff)
                {
                    list.Add(cropCentre(w, h, dcW, dcH, rw, rh));
                }
                else
                {
                    list.Add(cropCentre(w, h, w, h, rw, rh));
                }
            }
            return list.AsReadOnly();
        }

        /// <summary>
        /// The largest rw:rh rectangle inside the area (areaW x areaH) centred in the image
        /// (w x h). Offsets are snapped to a multiple of 8 (remainders above 4 go up), as the
        /// trimming positions are.
        /// </summary>
        private static ASPECT_CROP_VALUE cropCentre(int w, int h, int areaW, int areaH, int rw, int rh)
        {
            int cw = areaW;
            int ch = areaH;
            if ((long)areaW * rh > (long)areaH * rw)
            {
                cw = areaH * rw / rh;
            }
            else
            {
                ch = areaW * rh / rw;
            }
            int left = snap8((w - cw) / 2);
            int top = snap8((h - ch) / 2);
            return new ASPECT_CROP_VALUE((ushort)left, (ushort)top, (ushort)(left + cw), (ushort)(top + ch));
        }

        private static int snap8(int value)
        {
            int mod = value % 8;
            if (mod > 4)
            {
                return value + (8 - mod);
            }
            return value - mod;
        }

        private static Dictionary<CropType, ReadOnlyCollection<ASPECT_CROP_VALUE>> makeBayer(int lW, int lH, int mW, int mH, int sW, int sH)
        {
            Dictionary<CropType, ReadOnlyCollection<ASPECT_CROP_VALUE>> dic = new Dictionary<CropType, ReadOnlyCollection<ASPECT_CROP_VALUE>>();
            dic.Add(CropType.SIZE_L, makeTable(lW, lH, lW, lH, TableKind.NoDc));
            dic.Add(CropType.SIZE_M, makeTable(mW, mH, mW, mH, TableKind.NoDc));
            if (sW != 0)
            {
                dic.Add(CropType.SIZE_S, makeTable(sW, sH, sW, sH, TableKind.NoDc));
            }
            return dic;
        }

        #endregion

        #region Aspect ratio list

        /// <summary>One aspect ratio of the lists: its setting, the key of its text, and whether it is a DC crop.</summary>
        public class AspectData
        {
            public E_ASPECT_RATIO_SETTING Aspect { get; private set; }
            public string AspectString { get; private set; }
            public bool isDcCrop { get; private set; }

            public AspectData(E_ASPECT_RATIO_SETTING aspect, string aspectString, bool dcCrop)
            {
                Aspect = aspect;
                AspectString = aspectString;
                isDcCrop = dcCrop;
            }
        }

        /// <summary>The aspect ratios offered, in list order.</summary>
        public static readonly List<AspectData> ASPECT_STRING_DATAS = new List<AspectData>
        {
            new AspectData(E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_21_9, "E_STR_ASPECT_21_9", false),
            new AspectData(E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_16_9, "E_STR_ASPECT_16_9", false),
            new AspectData(E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_3_2, "E_STR_ASPECT_3_2", false),
            new AspectData(E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_4_3, "E_STR_ASPECT_4_3", false),
            new AspectData(E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_1_1, "E_STR_ASPECT_1_1", false),
            new AspectData(E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_4_5, "E_STR_ASPECT_4_5", false),
            new AspectData(E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_7_6, "E_STR_ASPECT_7_6", false),
            new AspectData(E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_DC_21_9, "E_STR_ASPECT_DC_21_9", true),
            new AspectData(E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_DC_16_9, "E_STR_ASPECT_DC_16_9", true),
            new AspectData(E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_DC_3_2, "E_STR_ASPECT_DC_3_2", true),
            new AspectData(E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_DC_4_3, "E_STR_ASPECT_DC_4_3", true),
            new AspectData(E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_DC_1_1, "E_STR_ASPECT_DC_1_1", true),
            new AspectData(E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_DC_7_6, "E_STR_ASPECT_DC_7_6", true),
        };

        /// <summary>Calls add for each entry of ASPECT_STRING_DATAS with its position.</summary>
        public static void CreateAspectList(Action<AspectData, int> add)
        {
            for (int i = 0; i < ASPECT_STRING_DATAS.Count; i++)
            {
                add(ASPECT_STRING_DATAS[i], i);
            }
        }

        #endregion

        #region Display tables of the adjustment lists

        /// <summary>A colour mode and the key of its text.</summary>
        public class ColorModeDispData
        {
            public EColorMode mode;
            public string modeName;

            public ColorModeDispData(EColorMode mode, string modeName)
            {
                this.mode = mode;
                this.modeName = modeName;
            }
        }

        /// <summary>The colour modes; bit (mode - 1) of the camera's colour mode field offers a mode.</summary>
        public static readonly List<ColorModeDispData> COLORMODE_DISP_DATAS = new List<ColorModeDispData>
        {
            new ColorModeDispData(EColorMode.E_COLOR_MODE_SEPIA, "E_STR_COLMODE_SEPIA"),
            new ColorModeDispData(EColorMode.E_COLOR_MODE_MONOCHROME, "E_STR_COLMODE_MONOCHROME"),
            new ColorModeDispData(EColorMode.E_COLOR_MODE_STANDARD, "E_STR_COLMODE_STANDARD"),
            new ColorModeDispData(EColorMode.E_COLOR_MODE_VIVID, "E_STR_COLMODE_VIVID"),
            new ColorModeDispData(EColorMode.E_COLOR_MODE_NEUTRAL, "E_STR_COLMODE_NEUTRAL"),
            new ColorModeDispData(EColorMode.E_COLOR_MODE_PORTRAIT, "E_STR_COLMODE_PORTRAIT"),
            new ColorModeDispData(EColorMode.E_COLOR_MODE_LANDSCAPE, "E_STR_COLMODE_LANDSCAPE"),
            new ColorModeDispData(EColorMode.E_COLOR_MODE_FCBLUE, "E_STR_COLMODE_FCBLUE"),
            new ColorModeDispData(EColorMode.E_COLOR_MODE_SUNSETRED, "E_STR_COLMODE_SUNSETRED"),
            new ColorModeDispData(EColorMode.E_COLOR_MODE_FCGREEN, "E_STR_COLMODE_FCGREEN"),
            new ColorModeDispData(EColorMode.E_COLOR_MODE_FCYELLOW, "E_STR_COLMODE_FCYELLOW"),
            new ColorModeDispData(EColorMode.E_COLOR_MODE_CINEMA, "E_STR_COLMODE_CINEMA"),
        };

        /// <summary>A duo tone preset and the key of its text.</summary>
        public class ColorModeDuoToneDispData
        {
            public EColorModeDuoTone mode;
            public string modeName;

            public ColorModeDuoToneDispData(EColorModeDuoTone mode, string modeName)
            {
                this.mode = mode;
                this.modeName = modeName;
            }
        }

        /// <summary>The duo tone presets; bit (mode - 1) of the camera's preset field offers one.</summary>
        public static readonly List<ColorModeDuoToneDispData> COLORMODE_DUOTONE_DISP_DATAS = new List<ColorModeDuoToneDispData>
        {
            new ColorModeDuoToneDispData(EColorModeDuoTone.ECDUOTONEPRESET_FERROTYPE, "E_STR_DUOTONE_FERROTYPE"),
        };

        /// <summary>A white balance preset and the key of its text.</summary>
        public class WhiteBalanceDispData
        {
            public EWhiteBalancePreset mode;
            public string modeName;

            public WhiteBalanceDispData(EWhiteBalancePreset mode, string modeName)
            {
                this.mode = mode;
                this.modeName = modeName;
            }
        }

        /// <summary>The white balance presets; bit (mode - 1) of the camera's field offers one. No mode repeats.</summary>
        public static readonly List<WhiteBalanceDispData> WHITEBALANCE_DISP_DATAS = new List<WhiteBalanceDispData>
        {
            new WhiteBalanceDispData(EWhiteBalancePreset.E_WB_AUTO, "E_STR_WB_AUTO"),
            new WhiteBalanceDispData(EWhiteBalancePreset.E_WB_DAYLIGHT, "E_STR_WB_DAYLIGHT"),
            new WhiteBalanceDispData(EWhiteBalancePreset.E_WB_SHADE, "E_STR_WB_SHADE"),
            new WhiteBalanceDispData(EWhiteBalancePreset.E_WB_OVERCAST, "E_STR_WB_OVERCAST"),
            new WhiteBalanceDispData(EWhiteBalancePreset.E_WB_INCANDESCENT, "E_STR_WB_INCANDESCENT"),
            new WhiteBalanceDispData(EWhiteBalancePreset.E_WB_FLUORESCENT, "E_STR_WB_FLUORESCENT"),
            new WhiteBalanceDispData(EWhiteBalancePreset.E_WB_FLASH, "E_STR_WB_FLASH"),
            new WhiteBalanceDispData(EWhiteBalancePreset.E_WB_CUSTOM, "E_STR_WB_CUSTOM"),
            new WhiteBalanceDispData(EWhiteBalancePreset.E_WB_MONOCHROME, "E_STR_WB_MONOCHROME"),
            new WhiteBalanceDispData(EWhiteBalancePreset.E_WB_AUTO_LIGHT, "E_STR_WB_AUTO_LIGHT"),
            new WhiteBalanceDispData(EWhiteBalancePreset.E_WB_COLOR_TEMP, "E_STR_WB_COLOR_TEMP"),
        };

        /// <summary>A monochrome toning preset, the key of its text and whether its effect slider value is shown.</summary>
        public class MonoTornDispData
        {
            public enMonochromeTorningPreset preset;
            public string presetName;
            public bool bShowSliderData;

            public MonoTornDispData(enMonochromeTorningPreset preset, string presetName, bool showSliderData)
            {
                this.preset = preset;
                this.presetName = presetName;
                this.bShowSliderData = showSliderData;
            }
        }

        /// <summary>The monochrome toning presets; bit (preset - 1) of the camera's field offers one.</summary>
        public static readonly List<MonoTornDispData> MONOTONE_DISP_DATAS = new List<MonoTornDispData>
        {
            new MonoTornDispData(enMonochromeTorningPreset.NONE, "E_STR_MONOTONE_NONE", false),
            new MonoTornDispData(enMonochromeTorningPreset.eMONOCHROME_TONE_PRESET_BLACKWHITE, "E_STR_MONOTONE_BLACKWHITE", false),
            new MonoTornDispData(enMonochromeTorningPreset.USER, "E_STR_MONOTONE_USER", true),
        };

        /// <summary>The toning colour of a monochrome toning preset.</summary>
        public class MonoTornCalcData
        {
            public enMonochromeTorningPreset preset;
            public ushort R;
            public ushort G;
            public ushort B;
            /// <summary>The toning effect slider moves the colour away from grey (see MonoTorningPanel).</summary>
            public bool bDoCalc;

            public MonoTornCalcData(enMonochromeTorningPreset preset, ushort r, ushort g, ushort b)
            {
                this.preset = preset;
                R = r;
                G = g;
                B = b;
            }
        }

        /// <summary>Toning colours used when the camera has no effect slider (black and white: no tint).</summary>
        public static readonly List<MonoTornCalcData> MONOTONE_CALC_DATAS = new List<MonoTornCalcData>
        {
            new MonoTornCalcData(enMonochromeTorningPreset.eMONOCHROME_TONE_PRESET_BLACKWHITE, 0, 0, 0),
            new MonoTornCalcData(enMonochromeTorningPreset.NONE, 0, 0, 0),
            new MonoTornCalcData(enMonochromeTorningPreset.USER, 0, 0, 0),
        };

        /// <summary>A tone curve preset: its list position, its preset and the key of its text.</summary>
        public class ToneCurvePresetData
        {
            public int Index { get; private set; }
            public enTornCurveEditorPreset eCurveMode { get; private set; }
            private readonly string m_text;

            public ToneCurvePresetData(int index, enTornCurveEditorPreset curveMode, string text)
            {
                Index = index;
                eCurveMode = curveMode;
                m_text = text;
            }

            /// <summary>The value sent as the adjustment parameter when the preset is chosen.</summary>
            public int GetAdjustParamValue()
            {
                return (int)eCurveMode;
            }

            /// <summary>The key of the preset's text.</summary>
            public string GetText()
            {
                return m_text;
            }
        }

        /// <summary>The tone curve presets; bit (preset - 1) of the camera's field offers one.</summary>
        public static readonly List<ToneCurvePresetData> TONE_CURVE_PRESET_DATA_MAP = new List<ToneCurvePresetData>
        {
            new ToneCurvePresetData(0, enTornCurveEditorPreset.enNormal, "E_STR_TONECURVE_PRESET_NORMAL"),
        };

        /// <summary>Initial colour mode slider value as numerator and denominator.</summary>
        public static readonly int[] COLOR_MODE_SLIDER_INIT_VALUE = { 0, 1 };

        /// <summary>Grey levels of the review window background, one per slider position.</summary>
        public static readonly byte[] bBgColorTable = { 0, 32, 64, 96, 128, 160, 192, 224, 255 };

        #endregion
    }
}
