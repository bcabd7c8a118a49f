/*
 * Exposes application preferences as static properties, each mapping one slash-separated key in
 * the Preference, PrintSetting, InfoPrintSetting or HeadFootPrintSetting group to a
 * PreferenceManager read or write. Nothing is cached. Every get reads through
 * getSPhotoproXMLFileIntValue or getSPhotoproXMLFileStringValue, and every set writes a string
 * through setSPhotoproXMLFileValue, so the stored data is the only state. Booleans are kept as the
 * text "1" or "0" and enums as their underlying integer. No getter checks a range except
 * iPreliminary_HDD, which has a lower bound.
 */
using System;
using LanveNor.Manager.PreferenceManager;

namespace LanveNor.Ui.Common
{
    public static class CommonPreference
    {
        public static Boolean bSplash
        {
            get
            {
                // Any nonzero stored integer reads as true, for example 2 or -1. This differs from
                // bCopyrightSave, which needs exactly 1.
                if (PreferenceManager.getSPhotoproXMLFileIntValue("Preference/Splash") != 0) { return true; }
                return false;
            }
            set
            {
                // The literal "1" or "0" written here is the same text Convert.ToInt32 produces in
                // the other boolean setters, so all flags share one encoding.
                if (value == true)
                {
                    PreferenceManager.setSPhotoproXMLFileValue("Preference/Splash", "1");
                }
                else
                {
                    PreferenceManager.setSPhotoproXMLFileValue("Preference/Splash", "0");
                }
            }
        }

        public static ECharIconSize eCharIconSize
        {
            get
            {
                // The integer is cast without checking that it names a defined ECharIconSize
                // member, so an out-of-range stored number comes back as an undefined enum value
                // rather than failing.
                return (ECharIconSize)PreferenceManager.getSPhotoproXMLFileIntValue("Preference/CharIconSize");
            }
            set
            {
                // Only this setter passes a third argument, false. What that argument changes is
                // decided inside PreferenceManager, so keep it when editing this line.
                PreferenceManager.setSPhotoproXMLFileValue("Preference/CharIconSize", ((int)value).ToString(), false);
            }
        }

        public static int iReviewBackground
        {
            get
            {
                return PreferenceManager.getSPhotoproXMLFileIntValue("Preference/ReviewBackground");
            }
            set
            {
                PreferenceManager.setSPhotoproXMLFileValue("Preference/ReviewBackground", value.ToString());
            }
        }

        public static EPaletteReset eResetMode
        {
            get
            {
                // As with eCharIconSize, the cast does not validate, so any stored integer becomes
                // an EPaletteReset value, defined or not.
                return (EPaletteReset)PreferenceManager.getSPhotoproXMLFileIntValue("Preference/ResetMode");
            }
            set
            {
                // The enum is stored as its underlying integer text, so renumbering EPaletteReset
                // members changes what previously saved values mean.
                PreferenceManager.setSPhotoproXMLFileValue("Preference/ResetMode", ((int)value).ToString());
            }
        }

        public static Boolean bFullResolutionMode
        {
            get
            {
                // Convert.ToBoolean maps 0 to false and any other integer to true, the same rule
                // bSplash uses.
                return Convert.ToBoolean(PreferenceManager.getSPhotoproXMLFileIntValue("Preference/FullResolutionMode"));
            }
            set
            {
                // Convert.ToInt32 turns true into 1 and false into 0, so the stored text is "1" or
                // "0".
                PreferenceManager.setSPhotoproXMLFileValue("Preference/FullResolutionMode", Convert.ToInt32(value).ToString());
            }
        }

        public static Boolean bMerrillFullRes
        {
            get
            {
                return Convert.ToBoolean(PreferenceManager.getSPhotoproXMLFileIntValue("Preference/MerrillFullRes"));
            }
            set
            {
                PreferenceManager.setSPhotoproXMLFileValue("Preference/MerrillFullRes", Convert.ToInt32(value).ToString());
            }
        }

        public static Boolean bPreliminary
        {
            get
            {
                return Convert.ToBoolean(PreferenceManager.getSPhotoproXMLFileIntValue("Preference/Preliminary"));
            }
            set
            {
                PreferenceManager.setSPhotoproXMLFileValue("Preference/Preliminary", Convert.ToInt32(value).ToString());
            }
        }

        public static Boolean bPreliminary_SELECT
        {
            get
            {
                return Convert.ToBoolean(PreferenceManager.getSPhotoproXMLFileIntValue("Preference/Preliminary_SELECT"));
            }
            set
            {
                PreferenceManager.setSPhotoproXMLFileValue("Preference/Preliminary_SELECT", Convert.ToInt32(value).ToString());
            }
        }

        public static int iPreliminary_HDD
        {
            get
            {
                // Values read below 10 are raised to 10, so a stored 3 or -1 returns 10 while a
                // stored 25 returns 25.
                int iValue = PreferenceManager.getSPhotoproXMLFileIntValue("Preference/Preliminary_HDD");
                if (iValue < 10)
                {
                    iValue = 10;
                }
                return iValue;
            }
            set
            {
                // The setter does not clamp, so the file can hold a number under 10 that the
                // getter never reports.
                PreferenceManager.setSPhotoproXMLFileValue("Preference/Preliminary_HDD", value.ToString());
            }
        }

        public static int iPreliminary_PRI
        {
            get
            {
                // Returned raw with no bound, unlike iPreliminary_HDD above.
                return PreferenceManager.getSPhotoproXMLFileIntValue("Preference/Preliminary_PRI");
            }
            set
            {
                PreferenceManager.setSPhotoproXMLFileValue("Preference/Preliminary_PRI", value.ToString());
            }
        }

        public static Boolean bCopyrightSave
        {
            get
            {
                // Only the exact value 1 counts as true. A stored 2 or -1 reads as false, even
                // though bSplash would read those as true.
                if (1 == PreferenceManager.getSPhotoproXMLFileIntValue("Preference/CopyrightSave"))
                {
                    return true;
                }
                return false;
            }
            set
            {
                // Writes the same "1"/"0" pair as bSplash, so this getter's stricter test only
                // matters for values written elsewhere.
                if (value == true)
                {
                    PreferenceManager.setSPhotoproXMLFileValue("Preference/CopyrightSave", "1");
                }
                else
                {
                    PreferenceManager.setSPhotoproXMLFileValue("Preference/CopyrightSave", "0");
                }
            }
        }

        public static Boolean bPrintSettingAutoRotate
        {
            get
            {
                // The PrintSetting flags use the same 0 or nonzero reading and "1"/"0" writing as
                // the Convert-based Preference flags.
                return Convert.ToBoolean(PreferenceManager.getSPhotoproXMLFileIntValue("PrintSetting/AutoRotate"));
            }
            set
            {
                PreferenceManager.setSPhotoproXMLFileValue("PrintSetting/AutoRotate", Convert.ToInt32(value).ToString());
            }
        }

        public static Boolean bPrintSettingAutoCrop
        {
            get
            {
                return Convert.ToBoolean(PreferenceManager.getSPhotoproXMLFileIntValue("PrintSetting/AutoCrop"));
            }
            set
            {
                PreferenceManager.setSPhotoproXMLFileValue("PrintSetting/AutoCrop", Convert.ToInt32(value).ToString());
            }
        }

        public static Boolean bPrintSettingPictCopy
        {
            get
            {
                return Convert.ToBoolean(PreferenceManager.getSPhotoproXMLFileIntValue("PrintSetting/PictCopy"));
            }
            set
            {
                PreferenceManager.setSPhotoproXMLFileValue("PrintSetting/PictCopy", Convert.ToInt32(value).ToString());
            }
        }

        public static int iPrintSettingPictCopyNumber
        {
            get
            {
                // The copy count is returned as stored, with no lower or upper limit, so zero or
                // negative numbers pass through unchanged.
                return PreferenceManager.getSPhotoproXMLFileIntValue("PrintSetting/PictCopyNumber");
            }
            set
            {
                PreferenceManager.setSPhotoproXMLFileValue("PrintSetting/PictCopyNumber", value.ToString());
            }
        }

        public static Boolean bPrintSettingInfo
        {
            get
            {
                return Convert.ToBoolean(PreferenceManager.getSPhotoproXMLFileIntValue("PrintSetting/Info"));
            }
            set
            {
                PreferenceManager.setSPhotoproXMLFileValue("PrintSetting/Info", Convert.ToInt32(value).ToString());
            }
        }

        public static Boolean bPrintSettingHeader
        {
            get
            {
                return Convert.ToBoolean(PreferenceManager.getSPhotoproXMLFileIntValue("PrintSetting/Header"));
            }
            set
            {
                PreferenceManager.setSPhotoproXMLFileValue("PrintSetting/Header", Convert.ToInt32(value).ToString());
            }
        }

        #region Property: public static String sPrintSettingPrintSiz
        /// <summary>
        /// [試刷]用紙サイズ
        /// </summary>
        /// <value>文字列</value>
        public static String sPrintSettingPrintSiz
        {
            get
            {
                // The key is spelled PrintSize, not the same as the property name, so a search by
                // property name will not find the stored key.
                return PreferenceManager.getSPhotoproXMLFileStringValue("PrintSetting/PrintSize");
            }
            set
            {
                // The string is passed through unchanged, with no conversion or trimming here.
                PreferenceManager.setSPhotoproXMLFileValue("PrintSetting/PrintSize", value);
            }
        }
        #endregion


        #region Property: public static int iPrintSettingX3FSetting
        /// <summary>
        /// [試刷]X3F現像設定
        /// </summary>
        /// <value>数値</value>
        public static int iPrintSettingX3FSetting
        {
            get
            {
                // The numeric setting and the two name strings live under separate keys. Writing
                // one leaves X3FSettingName and X3FSettingBWName untouched, so a caller changing
                // this must update those itself.
                return PreferenceManager.getSPhotoproXMLFileIntValue("PrintSetting/X3FSetting");
            }
            set
            {
                PreferenceManager.setSPhotoproXMLFileValue("PrintSetting/X3FSetting", value.ToString());
            }
        }
        #endregion

        #region Property: public static String sPrintSettingX3FSettingName
        /// <summary>
        /// [試刷]X3F現像設定
        /// </summary>
        /// <value>文字列</value>
        public static String sPrintSettingX3FSettingName
        {
            get
            {
                // Read as a string, independent of the integer X3FSetting key.
                return PreferenceManager.getSPhotoproXMLFileStringValue("PrintSetting/X3FSettingName");
            }
            set
            {
                PreferenceManager.setSPhotoproXMLFileValue("PrintSetting/X3FSettingName", value);
            }
        }
        #endregion

        #region Property: public static String sPrintSettingX3FSettingBWName
        /// <summary>
        /// [試刷]X3F現像設定
        /// </summary>
        /// <value>文字列</value>
        public static String sPrintSettingX3FSettingBWName
        {
            get
            {
                // This key is separate from X3FSettingName, so each one can hold its own name.
                return PreferenceManager.getSPhotoproXMLFileStringValue("PrintSetting/X3FSettingBWName");
            }
            set
            {
                PreferenceManager.setSPhotoproXMLFileValue("PrintSetting/X3FSettingBWName", value);
            }
        }
        #endregion

        public static Boolean bInfoPrintSettingBasic
        {
            get
            {
                // The InfoPrintSetting flags follow the same 0 or nonzero reading and "1"/"0"
                // writing as the PrintSetting flags.
                return Convert.ToBoolean(PreferenceManager.getSPhotoproXMLFileIntValue("InfoPrintSetting/Basic"));
            }
            set
            {
                PreferenceManager.setSPhotoproXMLFileValue("InfoPrintSetting/Basic", Convert.ToInt32(value).ToString());
            }
        }

        public static Boolean bInfoPrintSettingCapture
        {
            get
            {
                return Convert.ToBoolean(PreferenceManager.getSPhotoproXMLFileIntValue("InfoPrintSetting/Capture"));
            }
            set
            {
                PreferenceManager.setSPhotoproXMLFileValue("InfoPrintSetting/Capture", Convert.ToInt32(value).ToString());
            }
        }

        public static int iInfoPrintSettingPos
        {
            get
            {
                // The position is a raw integer with no range check. Its meaning is set by whoever
                // reads it.
                return PreferenceManager.getSPhotoproXMLFileIntValue("InfoPrintSetting/Pos");
            }
            set
            {
                PreferenceManager.setSPhotoproXMLFileValue("InfoPrintSetting/Pos", value.ToString());
            }
        }

        public static String sInfoPrintSettingColor
        {
            get
            {
                // The colour text is stored and returned as is; nothing here parses or validates
                // its format.
                return PreferenceManager.getSPhotoproXMLFileStringValue("InfoPrintSetting/Color");
            }
            set
            {
                PreferenceManager.setSPhotoproXMLFileValue("InfoPrintSetting/Color", value);
            }
        }

        public static String sInfoPrintSettingFont
        {
            get
            {
                // The font text is stored unparsed, the same as the colour.
                return PreferenceManager.getSPhotoproXMLFileStringValue("InfoPrintSetting/Font");
            }
            set
            {
                PreferenceManager.setSPhotoproXMLFileValue("InfoPrintSetting/Font", value);
            }
        }

        public static String sHeadFootPrintSettingText
        {
            get
            {
                // The property name ends in Text but the key is HeadFoot, so searches by either
                // name give different hits.
                return PreferenceManager.getSPhotoproXMLFileStringValue("HeadFootPrintSetting/HeadFoot");
            }
            set
            {
                PreferenceManager.setSPhotoproXMLFileValue("HeadFootPrintSetting/HeadFoot", value);
            }
        }

        public static int iHeadFootPrintSettingPos
        {
            get
            {
                // This is a separate key from InfoPrintSetting/Pos even though the property names
                // look alike.
                return PreferenceManager.getSPhotoproXMLFileIntValue("HeadFootPrintSetting/Pos");
            }
            set
            {
                PreferenceManager.setSPhotoproXMLFileValue("HeadFootPrintSetting/Pos", value.ToString());
            }
        }

        public static String sHeadFootPrintSettingColor
        {
            get
            {
                // The colour string is kept apart from the InfoPrintSetting colour, so each can
                // differ.
                return PreferenceManager.getSPhotoproXMLFileStringValue("HeadFootPrintSetting/Color");
            }
            set
            {
                PreferenceManager.setSPhotoproXMLFileValue("HeadFootPrintSetting/Color", value);
            }
        }

        public static String sHeadFootPrintSettingFont
        {
            get
            {
                // Stored as plain text, like the other font and colour strings.
                return PreferenceManager.getSPhotoproXMLFileStringValue("HeadFootPrintSetting/Font");
            }
            set
            {
                PreferenceManager.setSPhotoproXMLFileValue("HeadFootPrintSetting/Font", value);
            }
        }
    }
}
