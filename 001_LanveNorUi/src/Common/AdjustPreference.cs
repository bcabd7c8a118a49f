/*
 * Exposes image-adjustment and window-layout settings as static properties, each reading and
 * writing one slash-separated key through PreferenceManager. The class holds no state of its own,
 * so every get and every set goes straight to PreferenceManager. Getters read an integer or string
 * and turn it into the property's type: an enum cast, a bool via Convert.ToBoolean, or the raw
 * value. Setters turn the value back into a string and pass a third argument of true. The white
 * balance preset is the only property here that passes false.
 */
using LanveNor.Common;
using LanveNor.Manager.PreferenceManager;
using System;

namespace LanveNor.Ui.Common
{
    public static class AdjustPreference
    {
        /// <summary>
        /// Stored as the enum's integer value. The getter casts without checking, so a stored
        /// number that matches no EmFilterMode member comes back as an undefined enum value rather
        /// than failing.
        /// </summary>
        public static EmFilterMode eX3F_FilterMode
        {
            get { return (EmFilterMode)PreferenceManager.getSPhotoproXMLFileIntValue("Filter/X3F_FilterMode"); }
            set { PreferenceManager.setSPhotoproXMLFileValue("Filter/X3F_FilterMode", ((int)value).ToString(), true); }
        }
        /// <summary>
        /// Uses its own key beside the X3F one, so the two filter modes are read and written
        /// independently of each other.
        /// </summary>
        public static EmFilterMode eJT_FilterMode
        {
            get { return (EmFilterMode)PreferenceManager.getSPhotoproXMLFileIntValue("Filter/JT_FilterMode"); }
            set { PreferenceManager.setSPhotoproXMLFileValue("Filter/JT_FilterMode", ((int)value).ToString(), true); }
        }
        /// <summary>
        /// Each palette edge lives under its own key and is written by its own setter call. Moving
        /// a palette therefore takes up to four separate writes, and nothing here groups them into
        /// one update.
        /// </summary>
        public static int iPalette1Left
        {
            get { return PreferenceManager.getSPhotoproXMLFileIntValue("Adjust/Palette1Left"); }
            set { PreferenceManager.setSPhotoproXMLFileValue("Adjust/Palette1Left", value.ToString(), true); }
        }
        public static int iPalette1Top
        {
            get { return PreferenceManager.getSPhotoproXMLFileIntValue("Adjust/Palette1Top"); }
            set { PreferenceManager.setSPhotoproXMLFileValue("Adjust/Palette1Top", value.ToString(), true); }
        }
        public static int iPalette1Right
        {
            get { return PreferenceManager.getSPhotoproXMLFileIntValue("Adjust/Palette1Right"); }
            set { PreferenceManager.setSPhotoproXMLFileValue("Adjust/Palette1Right", value.ToString(), true); }
        }
        public static int iPalette1Bottom
        {
            get { return PreferenceManager.getSPhotoproXMLFileIntValue("Adjust/Palette1Bottom"); }
            set { PreferenceManager.setSPhotoproXMLFileValue("Adjust/Palette1Bottom", value.ToString(), true); }
        }
        /// <summary>
        /// The second palette follows the same four-edge layout as the first, under the Palette2
        /// keys instead of Palette1.
        /// </summary>
        public static int iPalette2Left
        {
            get { return PreferenceManager.getSPhotoproXMLFileIntValue("Adjust/Palette2Left"); }
            set { PreferenceManager.setSPhotoproXMLFileValue("Adjust/Palette2Left", value.ToString(), true); }
        }
        public static int iPalette2Top
        {
            get { return PreferenceManager.getSPhotoproXMLFileIntValue("Adjust/Palette2Top"); }
            set { PreferenceManager.setSPhotoproXMLFileValue("Adjust/Palette2Top", value.ToString(), true); }
        }
        public static int iPalette2Right
        {
            get { return PreferenceManager.getSPhotoproXMLFileIntValue("Adjust/Palette2Right"); }
            set { PreferenceManager.setSPhotoproXMLFileValue("Adjust/Palette2Right", value.ToString(), true); }
        }
        public static int iPalette2Bottom
        {
            get { return PreferenceManager.getSPhotoproXMLFileIntValue("Adjust/Palette2Bottom"); }
            set { PreferenceManager.setSPhotoproXMLFileValue("Adjust/Palette2Bottom", value.ToString(), true); }
        }

        /// <summary>
        /// The X3F colour adjustments each map to one integer key under the Filter prefix. Their
        /// monochrome counterparts further down reuse the same names with a BW suffix.
        /// </summary>
        public static int iX3F_Brightness
        {
            get { return PreferenceManager.getSPhotoproXMLFileIntValue("Filter/X3F_Brightness"); }
            set { PreferenceManager.setSPhotoproXMLFileValue("Filter/X3F_Brightness", value.ToString(), true); }
        }
        public static int iX3F_Contrast
        {
            get { return PreferenceManager.getSPhotoproXMLFileIntValue("Filter/X3F_Contrast"); }
            set { PreferenceManager.setSPhotoproXMLFileValue("Filter/X3F_Contrast", value.ToString(), true); }
        }
        public static int iX3F_Shadow
        {
            get { return PreferenceManager.getSPhotoproXMLFileIntValue("Filter/X3F_Shadow"); }
            set { PreferenceManager.setSPhotoproXMLFileValue("Filter/X3F_Shadow", value.ToString(), true); }
        }
        public static int iX3F_Hilight
        {
            get { return PreferenceManager.getSPhotoproXMLFileIntValue("Filter/X3F_Hilight"); }
            set { PreferenceManager.setSPhotoproXMLFileValue("Filter/X3F_Hilight", value.ToString(), true); }
        }
        public static int iX3F_Saturation
        {
            get { return PreferenceManager.getSPhotoproXMLFileIntValue("Filter/X3F_Saturation"); }
            set { PreferenceManager.setSPhotoproXMLFileValue("Filter/X3F_Saturation", value.ToString(), true); }
        }
        public static int iX3F_Sharpness
        {
            get { return PreferenceManager.getSPhotoproXMLFileIntValue("Filter/X3F_Sharpness"); }
            set { PreferenceManager.setSPhotoproXMLFileValue("Filter/X3F_Sharpness", value.ToString(), true); }
        }
        public static int iX3F_FillLight
        {
            get { return PreferenceManager.getSPhotoproXMLFileIntValue("Filter/X3F_FillLight"); }
            set { PreferenceManager.setSPhotoproXMLFileValue("Filter/X3F_FillLight", value.ToString(), true); }
        }

        /// <summary>
        /// The red, green and blue components are three independent keys, so setting one channel
        /// leaves the other two as they were stored.
        /// </summary>
        public static int iX3F_ColorR
        {
            get { return PreferenceManager.getSPhotoproXMLFileIntValue("Filter/X3F_ColorR"); }
            set { PreferenceManager.setSPhotoproXMLFileValue("Filter/X3F_ColorR", value.ToString(), true); }
        }
        public static int iX3F_ColorG
        {
            get { return PreferenceManager.getSPhotoproXMLFileIntValue("Filter/X3F_ColorG"); }
            set { PreferenceManager.setSPhotoproXMLFileValue("Filter/X3F_ColorG", value.ToString(), true); }
        }
        public static int iX3F_ColorB
        {
            get { return PreferenceManager.getSPhotoproXMLFileIntValue("Filter/X3F_ColorB"); }
            set { PreferenceManager.setSPhotoproXMLFileValue("Filter/X3F_ColorB", value.ToString(), true); }
        }

        /// <summary>
        /// Reads the key X3F_AspectRatio, without the Enum in the property name. Convert.ToInt32 on
        /// a value that is already an int returns it unchanged, so this getter behaves like the
        /// plain integer getters.
        /// </summary>
        public static int iX3F_AspectRatioEnum
        {
            get { return Convert.ToInt32(PreferenceManager.getSPhotoproXMLFileIntValue("Filter/X3F_AspectRatio")); }
            set { PreferenceManager.setSPhotoproXMLFileValue("Filter/X3F_AspectRatio", value.ToString(), true); }
        }

        /// <summary>
        /// The monochrome set has brightness, contrast, shadow, highlight, sharpness, fill light
        /// and three colour keys, but no saturation. The colour keys here are spelled with an
        /// underscore before the channel letter, as in ColorBW_R.
        /// </summary>
        public static int iX3F_BrightnessBW
        {
            get { return PreferenceManager.getSPhotoproXMLFileIntValue("Filter/X3F_BrightnessBW"); }
            set { PreferenceManager.setSPhotoproXMLFileValue("Filter/X3F_BrightnessBW", value.ToString(), true); }
        }
        public static int iX3F_ContrastBW
        {
            get { return PreferenceManager.getSPhotoproXMLFileIntValue("Filter/X3F_ContrastBW"); }
            set { PreferenceManager.setSPhotoproXMLFileValue("Filter/X3F_ContrastBW", value.ToString(), true); }
        }
        public static int iX3F_ShadowBW
        {
            get { return PreferenceManager.getSPhotoproXMLFileIntValue("Filter/X3F_ShadowBW"); }
            set { PreferenceManager.setSPhotoproXMLFileValue("Filter/X3F_ShadowBW", value.ToString(), true); }
        }
        public static int iX3F_HilightBW
        {
            get { return PreferenceManager.getSPhotoproXMLFileIntValue("Filter/X3F_HilightBW"); }
            set { PreferenceManager.setSPhotoproXMLFileValue("Filter/X3F_HilightBW", value.ToString(), true); }
        }
        public static int iX3F_SharpnessBW
        {
            get { return PreferenceManager.getSPhotoproXMLFileIntValue("Filter/X3F_SharpnessBW"); }
            set { PreferenceManager.setSPhotoproXMLFileValue("Filter/X3F_SharpnessBW", value.ToString(), true); }
        }
        public static int iX3F_FillLightBW
        {
            get { return PreferenceManager.getSPhotoproXMLFileIntValue("Filter/X3F_FillLightBW"); }
            set { PreferenceManager.setSPhotoproXMLFileValue("Filter/X3F_FillLightBW", value.ToString(), true); }
        }
        public static int iX3F_ColorBW_R
        {
            get { return PreferenceManager.getSPhotoproXMLFileIntValue("Filter/X3F_ColorBW_R"); }
            set { PreferenceManager.setSPhotoproXMLFileValue("Filter/X3F_ColorBW_R", value.ToString(), true); }
        }
        public static int iX3F_ColorBW_G
        {
            get { return PreferenceManager.getSPhotoproXMLFileIntValue("Filter/X3F_ColorBW_G"); }
            set { PreferenceManager.setSPhotoproXMLFileValue("Filter/X3F_ColorBW_G", value.ToString(), true); }
        }
        public static int iX3F_ColorBW_B
        {
            get { return PreferenceManager.getSPhotoproXMLFileIntValue("Filter/X3F_ColorBW_B"); }
            set { PreferenceManager.setSPhotoproXMLFileValue("Filter/X3F_ColorBW_B", value.ToString(), true); }
        }
        /// <summary>
        /// A bool is stored as "1" or "0" through Convert.ToInt32. On reading, any nonzero integer
        /// gives true. For example, a stored 2 reads as true and is written back as "1" on the next
        /// set.
        /// </summary>
        public static bool bX3F_GrainState
        {
            get { return Convert.ToBoolean(PreferenceManager.getSPhotoproXMLFileIntValue("Filter/X3F_GrainState")); }
            set { PreferenceManager.setSPhotoproXMLFileValue("Filter/X3F_GrainState", Convert.ToInt32(value).ToString(), true); }
        }
        /// <summary>
        /// Grain size and roughness are plain integers stored next to the GrainState switch. Their
        /// getters do not consult GrainState.
        /// </summary>
        public static int iX3F_GrainSize
        {
            get { return PreferenceManager.getSPhotoproXMLFileIntValue("Filter/X3F_GrainSize"); }
            set { PreferenceManager.setSPhotoproXMLFileValue("Filter/X3F_GrainSize", value.ToString(), true); }
        }
        public static int iX3F_GrainRoughness
        {
            get { return PreferenceManager.getSPhotoproXMLFileIntValue("Filter/X3F_GrainRoughness"); }
            set { PreferenceManager.setSPhotoproXMLFileValue("Filter/X3F_GrainRoughness", value.ToString(), true); }
        }

        /// <summary>
        /// The JT set covers brightness, contrast, shadow, highlight, saturation, sharpness and
        /// three colour channels. It has no fill light, no monochrome variants and no grain keys.
        /// </summary>
        public static int iJT_Brightness
        {
            get { return PreferenceManager.getSPhotoproXMLFileIntValue("Filter/JT_Brightness"); }
            set { PreferenceManager.setSPhotoproXMLFileValue("Filter/JT_Brightness", value.ToString(), true); }
        }
        public static int iJT_Contrast
        {
            get { return PreferenceManager.getSPhotoproXMLFileIntValue("Filter/JT_Contrast"); }
            set { PreferenceManager.setSPhotoproXMLFileValue("Filter/JT_Contrast", value.ToString(), true); }
        }
        public static int iJT_Shadow
        {
            get { return PreferenceManager.getSPhotoproXMLFileIntValue("Filter/JT_Shadow"); }
            set { PreferenceManager.setSPhotoproXMLFileValue("Filter/JT_Shadow", value.ToString(), true); }
        }
        public static int iJT_Hilight
        {
            get { return PreferenceManager.getSPhotoproXMLFileIntValue("Filter/JT_Hilight"); }
            set { PreferenceManager.setSPhotoproXMLFileValue("Filter/JT_Hilight", value.ToString(), true); }
        }
        public static int iJT_Saturation
        {
            get { return PreferenceManager.getSPhotoproXMLFileIntValue("Filter/JT_Saturation"); }
            set { PreferenceManager.setSPhotoproXMLFileValue("Filter/JT_Saturation", value.ToString(), true); }
        }
        public static int iJT_Sharpness
        {
            get { return PreferenceManager.getSPhotoproXMLFileIntValue("Filter/JT_Sharpness"); }
            set { PreferenceManager.setSPhotoproXMLFileValue("Filter/JT_Sharpness", value.ToString(), true); }
        }
        public static int iJT_ColorR
        {
            get { return PreferenceManager.getSPhotoproXMLFileIntValue("Filter/JT_ColorR"); }
            set { PreferenceManager.setSPhotoproXMLFileValue("Filter/JT_ColorR", value.ToString(), true); }
        }
        public static int iJT_ColorG
        {
            get { return PreferenceManager.getSPhotoproXMLFileIntValue("Filter/JT_ColorG"); }
            set { PreferenceManager.setSPhotoproXMLFileValue("Filter/JT_ColorG", value.ToString(), true); }
        }
        public static int iJT_ColorB
        {
            get { return PreferenceManager.getSPhotoproXMLFileIntValue("Filter/JT_ColorB"); }
            set { PreferenceManager.setSPhotoproXMLFileValue("Filter/JT_ColorB", value.ToString(), true); }
        }
        /// <summary>
        /// Like the other enum properties, this is stored as the enum's integer and cast back
        /// without range checking. It has its own key, separate from the X3F_NameBW string key
        /// below.
        /// </summary>
        public static E_CUSTOM_SETTING sX3F_NameBW_Num
        {
            get { return (E_CUSTOM_SETTING)PreferenceManager.getSPhotoproXMLFileIntValue("Filter/X3F_NameBW_Num"); }
            set { PreferenceManager.setSPhotoproXMLFileValue("Filter/X3F_NameBW_Num", ((int)value).ToString(), true); }
        }
        public static E_CUSTOM_SETTING sX3F_Name_Num
        {
            get { return (E_CUSTOM_SETTING)PreferenceManager.getSPhotoproXMLFileIntValue("Filter/X3F_Name_Num"); }
            set { PreferenceManager.setSPhotoproXMLFileValue("Filter/X3F_Name_Num", ((int)value).ToString(), true); }
        }
        /// <summary>
        /// The string is passed to setSPhotoproXMLFileValue as given, with no conversion. Whatever
        /// the caller supplies, including null, reaches PreferenceManager unchanged.
        /// </summary>
        public static string sX3F_NameBW
        {
            get { return PreferenceManager.getSPhotoproXMLFileStringValue("Filter/X3F_NameBW"); }
            set { PreferenceManager.setSPhotoproXMLFileValue("Filter/X3F_NameBW", value, true); }
        }
        public static string sX3F_Name
        {
            get { return PreferenceManager.getSPhotoproXMLFileStringValue("Filter/X3F_Name"); }
            set { PreferenceManager.setSPhotoproXMLFileValue("Filter/X3F_Name", value, true); }
        }
        /// <summary>
        /// The getter narrows the stored int to ushort before the enum cast. In the default
        /// unchecked context this keeps only the low 16 bits, so a stored 65537 reads as preset 1
        /// and -1 reads as 65535. This is the only setter in the class that passes false as the
        /// third argument.
        /// </summary>
        public static EWhiteBalancePreset eWhiteBalancePreset
        {
            get { return (EWhiteBalancePreset)(ushort)PreferenceManager.getSPhotoproXMLFileIntValue("Filter/X3F_WhiteBalancePreset"); }
            set { PreferenceManager.setSPhotoproXMLFileValue("Filter/X3F_WhiteBalancePreset", ((int)value).ToString(), false); }
        }
        /// <summary>
        /// Stored under the Adjust prefix, not Filter, using the same 1/0 bool encoding as
        /// GrainState.
        /// </summary>
        public static bool bShowGraph
        {
            get { return Convert.ToBoolean(PreferenceManager.getSPhotoproXMLFileIntValue("Adjust/ShowGraph")); }
            set { PreferenceManager.setSPhotoproXMLFileValue("Adjust/ShowGraph", Convert.ToInt32(value).ToString(), true); }
        }
    }
}
