/*
 * Turns camera metadata tag values into display strings, numbers or icons for the UI. These values
 * arrive as boxed objects of varying types. Most conversions follow one path. An object-typed
 * entry point checks the exact runtime type and hands the value to a string- or int-keyed variant,
 * which builds its lookup table on first use and may choose it by the tag kind held in the upper
 * 16 bits of tagInfo. The found enum name is then turned into localized text through
 * getInfoStringFromDictionary or getInfoString, with "-" as the fallback. Rational values held as
 * two-element arrays are divided and formatted directly, and a lens name is read from a per-lens
 * file in a database folder. Every table is an instance field registered in one of three shared
 * lists, and Dispose empties and drops the string- and int-keyed lists, so the instance should not
 * be used once Dispose has run.
 */
using System;
using System.Collections.Generic;
using System.Text;

using LanveNor.Common;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.PreferenceManager;

namespace LanveNor.Ui.Common
{
    /// <summary>
    /// Keeps every lookup table as a lazily built instance field, so one instance keeps its tables
    /// for its whole lifetime. The methods read and add to these fields without any locking.
    /// </summary>
    internal class TagValueConversion : IDisposable
    {

        #region 露出モード
        /// <summary>
        /// 露出モードをStringにして返す
        /// </summary>
        /// <param name="sPreset">文字列</param>
        /// <param name="tagInfo">タグ情報</param>
        /// <returns>露出モード文字列</returns>
        public string getStringFromString_ExposureMode(string sPreset, uint tagInfo)
        {
            // A null table is handed on to getInfoStringFromDictionary when the tag kind is not
            // accepted, and that lookup answers "-" for it.
            Dictionary<string, string> dic = null;
            // The upper 16 bits of tagInfo carry the tag kind and the lower 16 bits are masked
            // off, so for example 0x00030011 and 0x0003FFFF both yield the kind value 0x00030000.
            EmTagKind tagKind = (EmTagKind)((int)tagInfo & 0xFFFF0000);

            // The table is built only on the first call and kept in the field, and later calls
            // reuse it. Add throws ArgumentException on a repeated key, so the keys written here
            // must stay unique.
            if(this._dicExposureMode == null)
            {
                this._dicExposureMode = new Dictionary<string, string>();
                this._dicExposureMode.Add("P", StringTextEnums.EXPOSURE_MODE_AUTO.ToString());
                this._dicExposureMode.Add("A", StringTextEnums.EXPOSURE_MODE_A.ToString());
                this._dicExposureMode.Add("S", StringTextEnums.EXPOSURE_MODE_S.ToString());
                this._dicExposureMode.Add("M", StringTextEnums.EXPOSURE_MODE_M.ToString());
                this._dicExposureMode.Add("O", StringTextEnums.EXPOSURE_MODE_OPEN.ToString());

                // Registering the table lets Dispose clear it later. This Add throws
                // NullReferenceException if Dispose has already set the list to null.
                this._allListString.Add(this._dicExposureMode);
            }

            // Only the NOTE and PROP kinds select the table. Any other kind leaves dic null, which
            // ends in "-".
            switch(tagKind)
            {
                case EmTagKind.TAG_KIND_NOTE:
                case EmTagKind.TAG_KIND_PROP:
                    dic = this._dicExposureMode;
                    break;
            }

            // Keys are matched with the default ordinal, case-sensitive comparer, so "p" does not
            // find the entry for "P" and gives "-".
            return this.getInfoStringFromDictionary(sPreset, dic);
        }
        #endregion

        #region WB(ホワイトバランス)
        /// <summary>
        /// WB(ホワイトバランス)をStringにして返す
        /// </summary>
        /// <param name="oPreset">値</param>
        /// <param name="tagInfo">タグ情報</param>
        /// <returns>WB(ホワイトバランス)文字列</returns>
        public string getStringFromObject_WhiteBalance(object oPreset, uint tagInfo)
        {
            string ret = "";
            // Dispatch is by exact runtime type. A null value throws NullReferenceException at
            // GetType, and types not listed here, such as long or sbyte, leave the result as the
            // empty string rather than "-".
            if(oPreset.GetType() == typeof(string))
            {
                ret = this.getStringFromString_WhiteBalance((string)oPreset, tagInfo);
            }
            else if(oPreset.GetType() == typeof(Int32))
            {
                ret = this.getStringFromInt_WhiteBalance((Int32)oPreset, tagInfo);
            }
            else if(oPreset.GetType() == typeof(Int16))
            {
                // Int16 and byte widen implicitly to int for the numeric lookup, so a short 3 and
                // an int 3 give the same text.
                ret = this.getStringFromInt_WhiteBalance((Int16)oPreset, tagInfo);
            }
            else if(oPreset.GetType() == typeof(byte))
            {
                ret = this.getStringFromInt_WhiteBalance((byte)oPreset, tagInfo);
            }
            else if(oPreset.GetType() == typeof(UInt32))
            {
                // The object must first be unboxed as UInt32 and only then converted. A value
                // above Int32.MaxValue wraps to a negative int in the default unchecked context
                // and then matches no key, giving "-".
                ret = this.getStringFromInt_WhiteBalance((Int32)(UInt32)oPreset, tagInfo);
            }
            else if(oPreset.GetType() == typeof(UInt16))
            {
                ret = this.getStringFromInt_WhiteBalance((UInt16)oPreset, tagInfo);
            }

            return ret;
        }

        /// <summary>
        /// WB(ホワイトバランス)をStringにして返す
        /// </summary>
        /// <param name="sPreset">文字列</param>
        /// <param name="tagInfo">タグ情報</param>
        /// <returns>WB(ホワイトバランス)文字列</returns>
        public string getStringFromString_WhiteBalance(string sPreset, uint tagInfo)
        {
            Dictionary<string, string> dic = null;

            // The tagInfo argument is not read in this method: the same table serves every tag
            // kind.
            if(this._dicWhiteBalance1 == null)
            {
                // Several camera spellings share one text: "Incandescent" and "Tungsten" both map
                // to WHITE_BALANCE_INCANDESCENT, and "Custom" through "Custom10" all map to
                // WHITE_BALANCE_CUSTOM.
                this._dicWhiteBalance1 = new Dictionary<string, string>();
                this._dicWhiteBalance1.Add("Auto", StringTextEnums.WHITE_BALANCE_AUTO.ToString());
                this._dicWhiteBalance1.Add("Sunlight", StringTextEnums.WHITE_BALANCE_SUNLIGHT.ToString());
                this._dicWhiteBalance1.Add("Daylight", StringTextEnums.WHITE_BALANCE_DAYLIGHT.ToString());
                this._dicWhiteBalance1.Add("Shade", StringTextEnums.WHITE_BALANCE_SHADE.ToString());
                this._dicWhiteBalance1.Add("Overcast", StringTextEnums.WHITE_BALANCE_OVERCAST.ToString());
                this._dicWhiteBalance1.Add("Cloudy", StringTextEnums.WHITE_BALANCE_CLOUDY.ToString());
                this._dicWhiteBalance1.Add("Incandescent", StringTextEnums.WHITE_BALANCE_INCANDESCENT.ToString());
                this._dicWhiteBalance1.Add("Tungsten", StringTextEnums.WHITE_BALANCE_INCANDESCENT.ToString());
                this._dicWhiteBalance1.Add("Fluorescent", StringTextEnums.WHITE_BALANCE_FLUORESCENT.ToString());
                this._dicWhiteBalance1.Add("Flash", StringTextEnums.WHITE_BALANCE_FLASH.ToString());
                this._dicWhiteBalance1.Add("Custom", StringTextEnums.WHITE_BALANCE_CUSTOM.ToString());
                this._dicWhiteBalance1.Add("Custom1", StringTextEnums.WHITE_BALANCE_CUSTOM.ToString());
                this._dicWhiteBalance1.Add("Custom2", StringTextEnums.WHITE_BALANCE_CUSTOM.ToString());
                this._dicWhiteBalance1.Add("Custom3", StringTextEnums.WHITE_BALANCE_CUSTOM.ToString());
                this._dicWhiteBalance1.Add("Custom4", StringTextEnums.WHITE_BALANCE_CUSTOM.ToString());
                this._dicWhiteBalance1.Add("Custom5", StringTextEnums.WHITE_BALANCE_CUSTOM.ToString());
                this._dicWhiteBalance1.Add("Custom6", StringTextEnums.WHITE_BALANCE_CUSTOM.ToString());
                this._dicWhiteBalance1.Add("Custom7", StringTextEnums.WHITE_BALANCE_CUSTOM.ToString());
                this._dicWhiteBalance1.Add("Custom8", StringTextEnums.WHITE_BALANCE_CUSTOM.ToString());
                this._dicWhiteBalance1.Add("Custom9", StringTextEnums.WHITE_BALANCE_CUSTOM.ToString());
                this._dicWhiteBalance1.Add("Custom10", StringTextEnums.WHITE_BALANCE_CUSTOM.ToString());
                this._dicWhiteBalance1.Add("Monochrome", StringTextEnums.WHITE_BALANCE_MONOCHROME.ToString());
                this._dicWhiteBalance1.Add("ColorTemp", StringTextEnums.WHITE_BALANCE_COLOR_TEMP.ToString());
                this._dicWhiteBalance1.Add("Auto(Natural)", StringTextEnums.PREFERENCE_WB_WHITE_BALANCE_OPTIONS_NATURAL_WARM_WHITE.ToString());

                // The string-keyed table joins the list that Dispose clears.
                this._allListString.Add(this._dicWhiteBalance1);
            }

            dic = null;
            dic = this._dicWhiteBalance1;

            // An unknown spelling, or one differing only in letter case such as "auto", gives "-".
            return this.getInfoStringFromDictionary(sPreset, dic);
        }

        /// <summary>
        /// WB(ホワイトバランス)をStringにして返す
        /// </summary>
        /// <param name="iPreset">数値</param>
        /// <param name="tagInfo">タグ情報</param>
        /// <returns>WB(ホワイトバランス)文字列</returns>
        public string getStringFromInt_WhiteBalance(int iPreset, uint tagInfo)
        {
            Dictionary<int, string> dic = null;

            // Numeric codes start at 1. A code of 0, a negative code or any code above 11 has no
            // entry and yields "-". For example, 5 gives the text for WHITE_BALANCE_INCANDESCENT.
            if(this._dicWhiteBalance2 == null)
            {
                this._dicWhiteBalance2 = new Dictionary<int, string>();
                this._dicWhiteBalance2.Add(1, StringTextEnums.WHITE_BALANCE_AUTO.ToString());
                this._dicWhiteBalance2.Add(2, StringTextEnums.WHITE_BALANCE_SUNLIGHT.ToString());
                this._dicWhiteBalance2.Add(3, StringTextEnums.WHITE_BALANCE_SHADE.ToString());
                this._dicWhiteBalance2.Add(4, StringTextEnums.WHITE_BALANCE_OVERCAST.ToString());
                this._dicWhiteBalance2.Add(5, StringTextEnums.WHITE_BALANCE_INCANDESCENT.ToString());
                this._dicWhiteBalance2.Add(6, StringTextEnums.WHITE_BALANCE_FLUORESCENT.ToString());
                this._dicWhiteBalance2.Add(7, StringTextEnums.WHITE_BALANCE_FLASH.ToString());
                this._dicWhiteBalance2.Add(8, StringTextEnums.WHITE_BALANCE_CUSTOM.ToString());
                this._dicWhiteBalance2.Add(9, StringTextEnums.WHITE_BALANCE_MONOCHROME.ToString());
                this._dicWhiteBalance2.Add(10, StringTextEnums.PREFERENCE_WB_WHITE_BALANCE_OPTIONS_NATURAL_WARM_WHITE.ToString());
                this._dicWhiteBalance2.Add(11, StringTextEnums.WHITE_BALANCE_COLOR_TEMP.ToString());

                // The int-keyed table goes to its own list, which Dispose also clears.
                this._allListInt.Add(this._dicWhiteBalance2);
            }

            dic = null;
            dic = this._dicWhiteBalance2;

            return this.getInfoStringFromDictionary(iPreset, dic);
        }
        #endregion

        #region 色モード
        /// <summary>
        /// 色モードをStringにして返す
        /// </summary>
        /// <param name="oPreset">値</param>
        /// <param name="tagInfo">タグ情報</param>
        /// <returns>文字列</returns>
        public string getStringFromObject_ColoerMode(object oPreset, uint tagInfo)
        {
            string ret = "";
            // Uses the same exact-type dispatch as the white balance entry point. Byte, short and
            // UInt16 widen implicitly to int, and any unlisted type returns the empty string.
            if(oPreset.GetType() == typeof(string))
            {
                ret = this.getStringFromString_ColoerMode((string)oPreset, tagInfo);
            }
            else if(oPreset.GetType() == typeof(Int32))
            {
                ret = this.getStringFromInt_ColoerMode((int)oPreset, tagInfo);
            }
            else if(oPreset.GetType() == typeof(UInt32))
            {
                // The boxed value is unboxed as UInt32 before the unchecked conversion. Values
                // beyond Int32.MaxValue turn negative and give "-".
                ret = this.getStringFromInt_ColoerMode((int)(UInt32)oPreset, tagInfo);
            }
            else if(oPreset.GetType() == typeof(byte))
            {
                ret = this.getStringFromInt_ColoerMode((byte)oPreset, tagInfo);
            }
            else if(oPreset.GetType() == typeof(short))
            {
                ret = this.getStringFromInt_ColoerMode((short)oPreset, tagInfo);
            }
            else if(oPreset.GetType() == typeof(UInt16))
            {
                ret = this.getStringFromInt_ColoerMode((UInt16)oPreset, tagInfo);
            }

            return ret;
        }

        /// <summary>
        /// 色モードをStringにして返す
        /// </summary>
        /// <param name="sPreset">文字列</param>
        /// <param name="tagInfo">タグ情報</param>
        /// <returns>色モード文字列</returns>
        public string getStringFromString_ColoerMode(string sPreset, uint tagInfo)
        {
            Dictionary<string, string> dic = null;

            // The tagInfo argument is ignored here as well, so every tag kind uses this table.
            if(this._dicColorMode1 == null)
            {
                // Some camera strings share a text: "FCGreen" and "ForestGreen" both give
                // COLOR_MODE_FORESTGREEN, and "FCBlue" gives COLOR_MODE_COOLBLUE.
                this._dicColorMode1 = new Dictionary<string, string>();

                this._dicColorMode1.Add("NORMAL", StringTextEnums.COLOR_MODE_NORMAL.ToString());
                this._dicColorMode1.Add("SEPIA", StringTextEnums.COLOR_MODE_SEPIA.ToString());
                this._dicColorMode1.Add("B&W", StringTextEnums.COLOR_MODE_BW.ToString());
                this._dicColorMode1.Add("Standard", StringTextEnums.COLOR_MODE_STANDARD.ToString());
                this._dicColorMode1.Add("Vivid", StringTextEnums.COLOR_MODE_VIVID.ToString());
                this._dicColorMode1.Add("Neutral", StringTextEnums.COLOR_MODE_NEUTRAL.ToString());
                this._dicColorMode1.Add("Portrait", StringTextEnums.COLOR_MODE_PORTRAIT.ToString());
                this._dicColorMode1.Add("Landscape", StringTextEnums.COLOR_MODE_LANDSCAPE.ToString());
                this._dicColorMode1.Add("Cinematic", StringTextEnums.COLOR_MODE_CINEMATIC.ToString());
                this._dicColorMode1.Add("SunsetRed", StringTextEnums.COLOR_MODE_SUNSET.ToString());
                this._dicColorMode1.Add("FCGreen", StringTextEnums.COLOR_MODE_FORESTGREEN.ToString());
                this._dicColorMode1.Add("ForestGreen", StringTextEnums.COLOR_MODE_FORESTGREEN.ToString());
                this._dicColorMode1.Add("FCYellow", StringTextEnums.COLOR_MODE_FCYELLOW.ToString());
                this._dicColorMode1.Add("FCBlue", StringTextEnums.COLOR_MODE_COOLBLUE.ToString());
                this._dicColorMode1.Add("TealAndOrange", StringTextEnums.COLOR_MODE_TEALANDORANGE.ToString());
                this._dicColorMode1.Add("OFF", StringTextEnums.COLOR_MODE_OFF.ToString());
                this._dicColorMode1.Add("PowderBlue", StringTextEnums.COLOR_MODE_POWDERBLUE.ToString());
                this._dicColorMode1.Add("DuoTone", StringTextEnums.COLOR_MODE_DUOTONE.ToString());
                this._dicColorMode1.Add("WarmGold", StringTextEnums.COLOR_MODE_WARMGOLD.ToString());
                this._dicColorMode1.Add("Rich", StringTextEnums.COLOR_MODE_RICH.ToString());
                this._dicColorMode1.Add("Calm", StringTextEnums.COLOR_MODE_CALM.ToString());
                this._dicColorMode1.Add("709Look", StringTextEnums.COLOR_MODE_709LOOK.ToString());

                this._allListString.Add(this._dicColorMode1);
            }

            dic = null;
            dic = this._dicColorMode1;

            // Keys are case-sensitive, so "normal" misses the "NORMAL" entry and gives "-".
            return this.getInfoStringFromDictionary(sPreset, dic);
        }

        /// <summary>
        /// 色モードをStringにして返す
        /// </summary>
        /// <param name="iPreset">数値</param>
        /// <param name="tagInfo">タグ情報</param>
        /// <returns>色モード文字列</returns>
        public string getStringFromInt_ColoerMode(int iPreset, uint tagInfo)
        {
            Dictionary<int, string> dic = null;

            // The numeric codes are ordered differently from the string table. There is no entry
            // for a normal mode, 1 is sepia and 8 is cool blue. Zero and codes above 20 yield "-".
            if(this._dicColorMode2 == null)
            {
                this._dicColorMode2 = new Dictionary<int, string>();
                this._dicColorMode2.Add(1, StringTextEnums.COLOR_MODE_SEPIA.ToString());
                this._dicColorMode2.Add(2, StringTextEnums.COLOR_MODE_BW.ToString());
                this._dicColorMode2.Add(3, StringTextEnums.COLOR_MODE_STANDARD.ToString());
                this._dicColorMode2.Add(4, StringTextEnums.COLOR_MODE_VIVID.ToString());
                this._dicColorMode2.Add(5, StringTextEnums.COLOR_MODE_NEUTRAL.ToString());
                this._dicColorMode2.Add(6, StringTextEnums.COLOR_MODE_PORTRAIT.ToString());
                this._dicColorMode2.Add(7, StringTextEnums.COLOR_MODE_LANDSCAPE.ToString());
                this._dicColorMode2.Add(8, StringTextEnums.COLOR_MODE_COOLBLUE.ToString());
                this._dicColorMode2.Add(9, StringTextEnums.COLOR_MODE_SUNSET.ToString());
                this._dicColorMode2.Add(10, StringTextEnums.COLOR_MODE_FORESTGREEN.ToString());
                this._dicColorMode2.Add(11, StringTextEnums.COLOR_MODE_FCYELLOW.ToString());
                this._dicColorMode2.Add(12, StringTextEnums.COLOR_MODE_CINEMATIC.ToString());
                this._dicColorMode2.Add(13, StringTextEnums.COLOR_MODE_TEALANDORANGE.ToString());
                this._dicColorMode2.Add(14, StringTextEnums.COLOR_MODE_OFF.ToString());
                this._dicColorMode2.Add(15, StringTextEnums.COLOR_MODE_POWDERBLUE.ToString());
                this._dicColorMode2.Add(16, StringTextEnums.COLOR_MODE_DUOTONE.ToString());
                this._dicColorMode2.Add(17, StringTextEnums.COLOR_MODE_WARMGOLD.ToString());
                this._dicColorMode2.Add(18, StringTextEnums.COLOR_MODE_RICH.ToString());
                this._dicColorMode2.Add(19, StringTextEnums.COLOR_MODE_CALM.ToString());
                this._dicColorMode2.Add(20, StringTextEnums.COLOR_MODE_709LOOK.ToString());

                this._allListInt.Add(this._dicColorMode2);
            }

            dic = null;
            dic = this._dicColorMode2;

            return this.getInfoStringFromDictionary(iPreset, dic);
        }
        #endregion

        #region デュアルトーン
        /// <summary>
        /// デュアルトーンをStringにして返す
        /// </summary>
        /// <param name="oPreset">値</param>
        /// <returns>文字列</returns>
        public string getStringFromObject_DuoTone(object oPreset)
        {
            string ret = "";
            // There is no string branch here. A string value, like any other unlisted type,
            // returns the empty string.
            if(oPreset.GetType() == typeof(Int32))
            {
                ret = this.getStringFromInt_DuoTone((int)oPreset);
            }
            else if(oPreset.GetType() == typeof(UInt32))
            {
                ret = this.getStringFromInt_DuoTone((int)(UInt32)oPreset);
            }
            else if(oPreset.GetType() == typeof(byte))
            {
                ret = this.getStringFromInt_DuoTone((byte)oPreset);
            }
            else if(oPreset.GetType() == typeof(short))
            {
                ret = this.getStringFromInt_DuoTone((short)oPreset);
            }
            else if(oPreset.GetType() == typeof(UInt16))
            {
                ret = this.getStringFromInt_DuoTone((UInt16)oPreset);
            }

            return ret;
        }

        /// <summary>
        /// デュアルトーンをStringにして返す
        /// </summary>
        /// <param name="iPreset">数値</param>
        /// <returns>デュアルトーン文字列</returns>
        public string getStringFromInt_DuoTone(int iPreset)
        {
            Dictionary<int, string> dic = null;

            // Codes run from 1 to 10. Any other code misses the table and ends as the empty string
            // below.
            if(this._dicDuoTone == null)
            {
                this._dicDuoTone = new Dictionary<int, string>();
                this._dicDuoTone.Add(1, StringTextEnums.DUOTONE_BLACK.ToString());
                this._dicDuoTone.Add(2, StringTextEnums.DUOTONE_WHITE.ToString());
                this._dicDuoTone.Add(3, StringTextEnums.DUOTONE_MAGENTA.ToString());
                this._dicDuoTone.Add(4, StringTextEnums.DUOTONE_RED.ToString());
                this._dicDuoTone.Add(5, StringTextEnums.DUOTONE_YELLOW.ToString());
                this._dicDuoTone.Add(6, StringTextEnums.DUOTONE_GREEN.ToString());
                this._dicDuoTone.Add(7, StringTextEnums.DUOTONE_CYAN.ToString());
                this._dicDuoTone.Add(8, StringTextEnums.DUOTONE_BLUE.ToString());
                this._dicDuoTone.Add(9, StringTextEnums.DUOTONE_SEPIA.ToString());
                this._dicDuoTone.Add(10, StringTextEnums.DUOTONE_GREEN2.ToString());

                this._allListInt.Add(this._dicDuoTone);
            }

            dic = null;
            dic = this._dicDuoTone;

            // A missing code gives "-" from the lookup, and that "-" is swapped for an empty
            // string so an unknown tone shows nothing. A code such as 11 therefore returns
            // String.Empty.
            string returnString = this.getInfoStringFromDictionary(iPreset, dic);
            if(returnString.CompareTo("-")==0)
            {
                returnString = String.Empty;
            }
            return returnString;
        }
        #endregion

        #region フラッシュ
        /// <summary>
        /// フラッシュをStringにして返す
        /// </summary>
        /// <param name="oPreset">値</param>
        /// <param name="tagInfo">タグ情報</param>
        /// <returns>文字列</returns>
        public string getStringFromObject_Flash(object oPreset, uint tagInfo)
        {
            string ret = "";
            // String values go to the PROP-only text table. The numeric types are all treated as
            // an Exif flash bit field, and any other type returns the empty string.
            if(oPreset.GetType() == typeof(string))
            {
                ret = this.getStringFromString_Flash((string)oPreset, tagInfo);
            }
            else
            {
                if (oPreset.GetType() == typeof(Int32)
                    || oPreset.GetType() == typeof(UInt32) 
                    || oPreset.GetType() == typeof(byte)
                    || oPreset.GetType() == typeof(short)
                    || oPreset.GetType() == typeof(UInt16))
                {
                    // Convert.ToInt64 accepts each listed type, and the cast then keeps only the
                    // low 16 bits in the default unchecked context. For example, a UInt32 of
                    // 0x00010041 becomes 0x0041.
                    ret = this.getStringFromUShort_Flash((UInt16)Convert.ToInt64(oPreset), tagInfo);
                }
            }
            return ret;
        }

        /// <summary>
        /// フラッシュをStringにして返す
        /// </summary>
        /// <param name="sPreset">文字列</param>
        /// <param name="tagInfo">タグ情報</param>
        /// <returns>フラッシュ文字列</returns>
        public string getStringFromString_Flash(string sPreset, uint tagInfo)
        {
            Dictionary<string, string> dic = null;
            // The upper 16 bits of tagInfo give the tag kind, as in the other lookups.
            EmTagKind tagKind = (EmTagKind)((int)tagInfo & 0xFFFF0000);

            if(this._dicFlash == null)
            {
                // Keys are upper case and matched case-sensitively, so "On" gives "-".
                this._dicFlash = new Dictionary<string, string>();
                this._dicFlash.Add("ON", StringTextEnums.FLASH_ON.ToString());
                this._dicFlash.Add("OFF", StringTextEnums.FLASH_OFF.ToString());
                this._dicFlash.Add("REDEYE", StringTextEnums.FLASH_RED.ToString());

                this._allListString.Add(this._dicFlash);
            }

            // Only PROP selects the table here. Unlike exposure, metering and focus modes, a NOTE
            // value falls to "-".
            switch(tagKind)
            {
                case EmTagKind.TAG_KIND_PROP:
                    dic = this._dicFlash;
                    break;
            }
            return this.getInfoStringFromDictionary(sPreset, dic);
        }

        /// <summary>
        /// フラッシュをStringにして返す
        /// </summary>
        /// <param name="uPreset">数値</param>
        /// <param name="tagInfo">タグ情報</param>
        /// <returns>フラッシュ文字列</returns>
        public string getStringFromUShort_Flash(UInt16 uPreset, uint tagInfo)
        {
            // Only the EXIF kind is decoded. Any other kind leaves the empty string, which
            // getInfoString turns into "-".
            EmTagKind tagKind = (EmTagKind)((int)tagInfo & 0xFFFF0000);
            string sReturnString = string.Empty;

            switch(tagKind)
            {
                case EmTagKind.TAG_KIND_EXIF:
                    // Bit 0 of the Exif Flash value records whether the flash fired. For example,
                    // 0x0010 has it clear and gives FLASH_OFF.
                    if((uPreset & 0x0001) == 0)
                    {
                        sReturnString = StringTextEnums.FLASH_OFF.ToString();
                    }
                    else
                    {
                        // When the flash fired, bit 6 (0x0040), the Exif red-eye bit, chooses
                        // between red-eye and plain on. For example, 0x0041 gives FLASH_RED and
                        // 0x0019 gives FLASH_ON.
                        if((uPreset & 0x0040) != 0)
                        {
                            sReturnString = StringTextEnums.FLASH_RED.ToString();
                        }
                        else
                        {
                            sReturnString = StringTextEnums.FLASH_ON.ToString();
                        }
                    }
                    break;
            }
            // The chosen enum name is converted to display text here instead of going through a
            // table.
            return this.getInfoString(sReturnString);
        }
        #endregion

        #region シャッタースピード
        /// <summary>
        /// シャッタースピードをStringにして返す
        /// </summary>
        /// <param name="oPreset">値</param>
        /// <param name="tagInfo">タグ情報</param>
        /// <returns>シャッタースピード文字列</returns>
        public string getStringFromObject_ShutterSpeed(object oPreset, uint tagInfo)
        {
            // The default "-" is returned whenever tagInfo is not the exposure-time tag or the
            // value is not a UInt32 array.
            string sReturnString = "-";

            // Here the whole tagInfo is compared with a tag ID, not just its upper kind bits.
            switch((EmTagID)tagInfo)
            {
                case EmTagID.TAG_EXPOSURETIME:
                    if(oPreset.GetType() == typeof(UInt32[]))
                    {
                        UInt32[] a_uValue = (UInt32[])oPreset;
                        // The array is an Exif rational, with element 0 the numerator and element
                        // 1 the denominator. An array shorter than two throws
                        // IndexOutOfRangeException. For example, {1, 250} gives "1/250".
                        sReturnString = String.Format("{0}/{1}", a_uValue[0], a_uValue[1]);

                        // Float division does not throw on a zero denominator; it yields infinity
                        // or NaN. NaN fails the comparison below and leaves the fraction text.
                        float f = (float)a_uValue[0] / (float)a_uValue[1];
                        float slow_speed = (float)0.3;
                        // Exposures of 0.3 second or longer are shown as decimal seconds instead
                        // of a fraction. For example, {1, 2} gives "0.5" and {13, 10} gives "1.3".
                        if (f >= slow_speed)
                        {
                            // F1 rounds to one decimal in the current culture. Removing ".0" then
                            // trims whole seconds, so {2, 1} gives "2.0" and then "2", and {10, 1}
                            // gives "10".
                            string str = String.Format("{0:F1}", f);
                            str = str.Replace(".0", "");
                            sReturnString = str;
                        }
                    }
                    break;

                    if(oPreset.GetType() == typeof(String))
                    {
                        sReturnString = (string)oPreset;
                    }
                    break;
            }

            return sReturnString;
        }
        #endregion

        #region 絞り値
        /// <summary>
        /// 絞り値をStringにして返す
        /// </summary>
        /// <param name="oPreset">値</param>
        /// <param name="tagInfo">タグ情報</param>
        /// <returns>絞り値文字列</returns>
        public string getStringFromObject_FNumber(object oPreset, uint tagInfo)
        {
            string sReturnString = "-";

            // Like shutter speed, the whole tagInfo must equal the F-number tag ID; otherwise "-"
            // is returned.
            switch((EmTagID)tagInfo)
            {
                case EmTagID.TAG_FNUMBER:
                    if(oPreset.GetType() == typeof(UInt32[]))
                    {
                        UInt32[] a_uValue = (UInt32[])oPreset;
                        // The rational is divided as floats and printed with default formatting.
                        // For example, {28, 10} gives "2.8". A zero denominator gives infinity or
                        // NaN text rather than an exception.
                        sReturnString = ((float)a_uValue[0] / (float)a_uValue[1]).ToString();
                    }
                    break;

                    if(oPreset.GetType() == typeof(String))
                    {
                        sReturnString = (string)oPreset;
                    }
                    break;
            }

            return sReturnString;
        }
        #endregion

        #region 測光モード
        /// <summary>
        /// 測光モードをStringにして返す
        /// </summary>
        /// <param name="sPreset">値</param>
        /// <param name="tagInfo">タグ情報</param>
        /// <returns>測光モード文字列</returns>
        public string getStringFromInt_MeteringMode(string sPreset, uint tagInfo)
        {
            Dictionary<string, string> dic = null;
            // The tag kind again comes from the upper 16 bits of tagInfo.
            EmTagKind tagKind = (EmTagKind)((int)tagInfo & 0xFFFF0000);

            if(this._dicMeteringMode == null)
            {
                // Metering keys are single characters compared case-sensitively. As with exposure
                // mode, the NOTE and PROP kinds select the table and any other kind gives "-".
                this._dicMeteringMode = new Dictionary<string, string>();
                 this._dicMeteringMode.Add("8", StringTextEnums.METERING_MODE_EVALUATIVE.ToString());
                this._dicMeteringMode.Add("A", StringTextEnums.METERING_MODE_AVERAGE.ToString());
                this._dicMeteringMode.Add("C", StringTextEnums.METERING_MODE_CENTER.ToString());
                this._dicMeteringMode.Add("S", StringTextEnums.METERING_MODE_SPOT.ToString());

                this._allListString.Add(this._dicMeteringMode);
            }

            switch(tagKind)
            {
                case EmTagKind.TAG_KIND_NOTE:
                case EmTagKind.TAG_KIND_PROP:
                    dic = this._dicMeteringMode;
                    break;
            }

            return this.getInfoStringFromDictionary(sPreset, dic);
        }

        /// <summary>
        /// 測光モード画像を返す
        /// </summary>
        /// <param name="sPreset">値</param>
        /// <returns>測光モード画像</returns>
        public System.Drawing.Image getStringFromInt_MeteringModeIcon(string sPreset)
        {
            // The icon table uses the same four keys as the text table, so a value that gets text
            // also gets an icon.
            if (_dicMeteringModeImage == null)
            {
                this._dicMeteringModeImage = new Dictionary<string, System.Drawing.Image>();
                this._dicMeteringModeImage.Add("8", LanveNor.Properties.Resources.Evaluative_Metering);
                this._dicMeteringModeImage.Add("A", LanveNor.Properties.Resources.Average_Metering);
                this._dicMeteringModeImage.Add("C", LanveNor.Properties.Resources.Center_Area_Metering);
                this._dicMeteringModeImage.Add("S", LanveNor.Properties.Resources.Spot_Metering);
                // Image tables are registered in their own list.
                this._allListImage.Add(this._dicMeteringModeImage);
            }

            System.Drawing.Image ret = null;
            // A missing key leaves ret null, so callers receive null rather than a placeholder
            // image. A null key makes TryGetValue throw ArgumentNullException.
            this._dicMeteringModeImage.TryGetValue(sPreset, out ret);
            return ret;
        }
        #endregion

        #region フォーカスモード
        /// <summary>
        /// フォーカスモードをStringにして返す
        /// </summary>
        /// <param name="sPreset">値</param>
        /// <param name="tagInfo">タグ情報</param>
        /// <returns>フォーカスモード文字列</returns>
        public string getStringFromInt_FocusMode(string sPreset, uint tagInfo)
        {
            Dictionary<string, string> dic = null;
            EmTagKind tagKind = (EmTagKind)((int)tagInfo & 0xFFFF0000);

            // Focus keys must match exactly, including the hyphen and case. For example, "AFS" or
            // "af-s" give "-".
            if(this._dicFocusMode == null)
            {
                this._dicFocusMode = new Dictionary<string, string>();
                this._dicFocusMode.Add("AF-S", StringTextEnums.FOCUS_MODE_AFS.ToString());
                this._dicFocusMode.Add("AF-C", StringTextEnums.FOCUS_MODE_AFC.ToString());
                this._dicFocusMode.Add("MF", StringTextEnums.FOCUS_MODE_MF.ToString());

                this._allListString.Add(this._dicFocusMode);
            }

            // NOTE and PROP kinds use the table and any other kind yields "-".
            switch(tagKind)
            {
                case EmTagKind.TAG_KIND_NOTE:
                case EmTagKind.TAG_KIND_PROP:
                    dic = this._dicFocusMode;
                    break;
            }

            return this.getInfoStringFromDictionary(sPreset, dic);
        }
        #endregion

        #region 焦点距離
        /// <summary>
        /// 焦点距離をStringにして返す
        /// </summary>
        /// <param name="oValue">値</param>
        /// <param name="tagInfo">タグ情報</param>
        /// <returns>焦点距離文字列</returns>
        public string getStringFromObject_FLength(object oValue, uint tagInfo)
        {
            // Integer types are shown as they are, strings pass through and rationals are divided.
            // Any other type, including byte, gives "-".
            string sReturnString = "-";
            if(oValue.GetType() == typeof(short)
                || oValue.GetType() == typeof(UInt16) 
                || oValue.GetType() == typeof(Int32) 
                || oValue.GetType() == typeof(UInt32))
            {
                sReturnString = oValue.ToString();
            }
            else if(oValue.GetType() == typeof(Int32[]))
            {
                Int32[] a_iValue = (Int32[])oValue;

                // For a signed rational such as {350, 10}, the quotient 35 goes through
                // ToRoundDown with 1 as its second argument before ToString. Double division
                // yields infinity or NaN on a zero denominator rather than throwing.
                double dValue = (double)a_iValue[0] / (double)a_iValue[1];

                dValue = LanveNorUtility.ToRoundDown(dValue, 1);

                sReturnString = dValue.ToString();
            }
            else if(oValue.GetType() == typeof(UInt32[]))
            {
                UInt32[] a_uValue = (UInt32[])oValue;

                // Each element is converted to double before dividing, so there is no integer
                // division. For example, {245, 10} gives 24.5 before rounding.
                double dValue = (double)a_uValue[0] / (double)a_uValue[1];

                dValue = LanveNorUtility.ToRoundDown(dValue, 1);

                sReturnString = dValue.ToString();
            }
            else if(oValue.GetType() == typeof(String))
            {
                sReturnString = (string)oValue;
            }

            return sReturnString;
        }
        #endregion

        #region ドライブモード
        /// <summary>
        /// ドライブモードをStringにして返す
        /// </summary>
        /// <param name="oValue">値</param>
        /// <returns>ドライブモード文字列</returns>
        public string getStringFromInt_DriveMode(object oValue)
        {
            Dictionary<string, string> dic = null;
            // The table is built before the type check, so even a call with a non-string value
            // creates and registers it.
            if(this._dicDriveMode == null)
            {
                this._dicDriveMode = new Dictionary<string, string>();
                // Keys are case-sensitive camera codes. For example, "10S" finds the ten-second
                // timer text and "10s" gives "-".
                this._dicDriveMode.Add("SINGLE", StringTextEnums.DRIVE_MODE_1SHOT.ToString());
                this._dicDriveMode.Add("MULTI", StringTextEnums.DRIVE_MODE_CONTINUOUS.ToString());
                this._dicDriveMode.Add("2S", StringTextEnums.DRIVE_MODE_TIMER_2SECOND.ToString());
                this._dicDriveMode.Add("10S", StringTextEnums.DRIVE_MODE_TIMER_10SECOND.ToString());
                this._dicDriveMode.Add("UP", StringTextEnums.DRIVE_MODE_UPSELFTIMER.ToString());
                this._dicDriveMode.Add("INT", StringTextEnums.DRIVE_MODE_INTERVAL_SHOOTING.ToString());

                this._allListString.Add(this._dicDriveMode);
            }

            dic = null;

            string returnString = "-";

            // Only string values are looked up. Any other type keeps "-".
            if(oValue.GetType() == typeof(string))
            {
                dic = this._dicDriveMode;
                returnString = this.getInfoStringFromDictionary((string)oValue, dic);
            }

            return returnString;
        }
        #endregion

        #region ブラケット
        /// <summary>
        /// ブラケット幅をStringにして返す
        /// </summary>
        /// <param name="sPreset">値</param>
        /// <param name="tagInfo">タグ情報</param>
        /// <returns>ブラケット幅文字列</returns>
        public float getStringFromInt_BracketAmount(object sPreset, uint tagInfo)
        {
            // Returns a number, not text. An Int32 rational is divided, a boxed float is unboxed
            // and a string is parsed. Any other type, including double, as well as an empty string
            // or a failed parse, yields 0. For example, {1, 3} gives about 0.333.
            float fStep = 0.0f;
            
            if(sPreset.GetType() == typeof(System.Int32[]))
            {
                System.Int32[] iFstep_step = (System.Int32[])sPreset;
                // Float division, so a zero denominator gives infinity or NaN rather than an
                // exception. Index 1 must exist.
                fStep = (float)iFstep_step[0] / (float)iFstep_step[1];
            }
            else if(sPreset.GetType() == typeof(float))
            {
                fStep = (float)sPreset;
            }
            else if (sPreset.GetType() == typeof(string))
            {
                string check = (string)sPreset;
                if (!string.IsNullOrEmpty(check))
                {
                    float result = 0.0f;
                    // The parsed result is taken only when floatParse reports success, so the 0
                    // default survives a failed parse.
                    if (LanveNorUtility.floatParse(check, out result))
                    {
                        fStep = result;
                    }
                }
            }
            return fStep;
        }
        /// <summary>
        /// ブラケット幅をStringにして返す
        /// </summary>
        /// <param name="sPreset">値</param>
        /// <param name="tagInfo">タグ情報</param>
        /// <returns>ブラケット幅文字列</returns>
        public float getStringFromInt_BracketRange(object sPreset, uint tagInfo)
        {
            // Performs the same conversion as the bracket amount. Neither method reads tagInfo.
            float fStep = 0.0f;

            if (sPreset.GetType() == typeof(System.Int32[]))
            {
                System.Int32[] iFstep_step = (System.Int32[])sPreset;
                fStep = (float)iFstep_step[0] / (float)iFstep_step[1];
            }
            else if (sPreset.GetType() == typeof(float))
            {
                fStep = (float)sPreset;
            }
            else if (sPreset.GetType() == typeof(string))
            {
                string check = (string)sPreset;
                if (!string.IsNullOrEmpty(check))
                {
                    float result = 0.0f;
                    if (LanveNorUtility.floatParse(check, out result))
                    {
                        fStep = result;
                    }
                }
            }
            return fStep;
        }
        #endregion

        #region 日時
        /// <summary>
        /// 日時をStringにして返す
        /// </summary>
        /// <param name="sPreset">値</param>
        /// <param name="tagInfo">タグ情報</param>
        /// <returns>日時文字列</returns>
        public string getStringFromInt_DateTime(string sPreset, uint tagInfo)
        {
            string dateTimeString = "";
            EmTagKind tagKind = (EmTagKind)((int)tagInfo & 0xFFFF0000);
            // A null or empty value returns the empty string before the tag kind is examined.
            if (string.IsNullOrEmpty(sPreset))
            {
                return string.Empty;
            }
            // Tag kinds other than EXIF and PROP leave the result empty, and the slash replacement
            // below then has nothing to change.
            switch (tagKind)
            {
                case EmTagKind.TAG_KIND_EXIF:
                    dateTimeString = sPreset;
                    dateTimeString.Remove(4, 1);
                    dateTimeString.Insert(4, "/");
                    dateTimeString.Remove(6, 1);
                    dateTimeString.Insert(6, "/");
                 break;

                case EmTagKind.TAG_KIND_PROP:
                    // PROP values are seconds counted from the epoch fixed here. The DateTime has
                    // unspecified kind, so no time-zone shift is applied.
                    DateTime epochTime = new DateTime(1970, 01, 01, 00, 00, 00, 0);
                    Double doubleSec = 0;
                    LanveNorUtility.doubleParse(sPreset, out doubleSec);
                    // The value is read as a double, so fractional seconds are kept. For example,
                    // 90 gives one minute thirty seconds after the epoch. AddSeconds throws
                    // ArgumentOutOfRangeException if the sum falls outside the DateTime range.
                    DateTime retTime = epochTime.AddSeconds(doubleSec);
                    // ToString follows the current culture's date and time pattern. The
                    // replacement below therefore changes only those colons that fall within the
                    // first nine characters of that text.
                    dateTimeString = retTime.ToString();

                    break;
            }

            System.Text.StringBuilder sb = new System.Text.StringBuilder(dateTimeString);
            // Only the first 9 characters (or fewer in a shorter value) are searched, so the colons in the date part
            // "YYYY:MM:DD" become slashes while the time colons in "hh:mm:ss" are kept.
            sb.Replace(":", "/", 0, Math.Min(9, sb.Length));
            dateTimeString = sb.ToString();

            return dateTimeString;
        }
        #endregion

        #region 露出補正
        /// <summary>
        /// 露出補正をStringにして返す
        /// </summary>
        /// <param name="sPreset">値</param>
        /// <param name="tagInfo">タグ情報</param>
        /// <returns>露出補正文字列</returns>
        public float getStringFromInt_ExposureComp(object sPreset, uint tagInfo)
        {
            // Works like the bracket conversions but also accepts a byte, which widens to a value
            // from 0 to 255, so a byte never gives a negative compensation. For example, {-1, 3}
            // gives about -0.333.
            float fStep = 0.0f;

            if (sPreset.GetType() == typeof(System.Int32[]))
            {
                System.Int32[] iFstep_step = (System.Int32[])sPreset;
                fStep = (float)iFstep_step[0] / (float)iFstep_step[1];
            }
            else if (sPreset.GetType() == typeof(float))
            {
                fStep = (float)sPreset;
            }
            else if (sPreset.GetType() == typeof(byte))
            {
                // The byte is unboxed at its exact type and then widened to float.
                fStep = (byte)sPreset;
            }
            else if (sPreset.GetType() == typeof(string))
            {
                string check = (string)sPreset;
                if (!string.IsNullOrEmpty(check))
                {
                    float result = 0.0f;
                    if (LanveNorUtility.floatParse(check, out result))
                    {
                        fStep = result;
                    }
                }
            }
            return fStep;
        }
        #endregion

        #region ISO感度
        /// <summary>
        /// ISO感度をStringにして返す
        /// </summary>
        /// <param name="oValue">値</param>
        /// <param name="tagInfo">タグ情報</param>
        /// <returns>ISO感度文字列</returns>
        public string getStringFromInt_Iso(object oValue, uint tagInfo)
        {
            string sReturnString = "";
            // Int32, UInt32, Int16 and UInt16 are printed as they are. A byte or any other
            // unlisted type leaves the empty string.
            if(oValue.GetType() == typeof(Int32) || oValue.GetType() == typeof(UInt32) || oValue.GetType() == typeof(Int16) || oValue.GetType() == typeof(UInt16))
            {
                sReturnString = oValue.ToString();
            }
            // This test is not chained with else, but a value cannot be both a number and a
            // string, so at most one branch runs.
            if(oValue.GetType() == typeof(string))
            {
                Int32 iResult = 0;
                // TryParse uses the current UI culture with the Integer style, which allows
                // surrounding white space and a leading sign. On failure iResult is 0, so "ISO100"
                // or an empty string returns "0".
                Int32.TryParse((string)oValue, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.CurrentUICulture, out iResult);
                sReturnString = iResult.ToString();
            }

            return sReturnString;
        }
        #endregion

        #region レンズ名
        /// <summary>
        /// レンズ名をStringにして返す
        /// </summary>
        /// <param name="oLensId">レンズID</param>
        /// <returns>レンズ名文字列</returns>
        public string getStringFromObject_LensName(object oLensId)
        {
            String lensId = String.Empty;
            // An integer or string ID becomes the file name. Any other type leaves it empty.
            if (oLensId.GetType() == typeof(Int32) || oLensId.GetType() == typeof(UInt32) || oLensId.GetType() == typeof(Int16) || oLensId.GetType() == typeof(UInt16))
            {
                lensId = oLensId.ToString();
            }
            else if (oLensId.GetType() == typeof(string))
            {
                lensId = (string)oLensId;
            }

            LanveNor.Main.MainProcess.MainProcess mainProcessInstance = LanveNor.Main.MainProcess.MainProcess.getInstance();

            // The lens database folder comes from the MainProcess singleton.
            string lensDBPath = mainProcessInstance.getLensDBPath();
            mainProcessInstance = null;

            // An ID containing any character that is invalid in a file name, such as a path
            // separator, returns null before the path is built. This method uses null, not "-", as
            // its not-found result.
            if (lensId.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) >= 0) return null;

            // For example, ID "123" in folder D becomes D/123.lpi, and an empty ID gives D/.lpi.
            string lensIdPath = lensDBPath + "/" + lensId + ".lpi";

            // A missing file also returns null, without opening anything.
            if (System.IO.File.Exists(lensIdPath) == false) return null;

            // The name field is taken as at most 64 bytes starting 16 bytes into the file.
            byte[] buffer = new byte[64];

            EmReturn emReturn = EmReturn.OK;
            FileIOReadWrite ioLpi = new FileIOReadWrite();

            ioLpi.openRead(lensIdPath);
            ioLpi.seek(16);
            emReturn = ioLpi.readBytes(ref buffer);

            // A read that does not report OK returns null.
            if (emReturn != EmReturn.OK)
                return null;

            ioLpi.close();

            // Each byte is decoded as ASCII, so any byte above 0x7F becomes '?'.
            string lensName = System.Text.Encoding.ASCII.GetString(buffer);

            // The name ends at the first NUL, so a buffer holding "ABC" followed by zeros gives
            // "ABC". With no NUL, all 64 characters are kept.
            int index = lensName.IndexOf("\0");
            if (index >= 0)
                lensName = lensName.Remove(index, lensName.Length - index);

            return lensName;
        }
        #endregion

        #region レンズモデル名
        /// <summary>
        /// レンズモデル名をStringにして返す
        /// </summary>
        /// <param name="oLensId">値</param>
        /// <returns>レンズモデル名文字列</returns>
        public string getStringFromObject_LensModel(object oLensId)
        {
            string sReturnString = "";
            // Applies the same conversion as getStringFormat, except that unmatched types give the
            // empty string rather than "-".
            if(oLensId.GetType() == typeof(Int32) || oLensId.GetType() == typeof(UInt32) || oLensId.GetType() == typeof(Int16) || oLensId.GetType() == typeof(UInt16))
            {
                sReturnString =oLensId.ToString();
            }
            if(oLensId.GetType() == typeof(string))
            {
                sReturnString = (string)oLensId;
            }

            return sReturnString;
        }
        #endregion

        #region 拡大率
        /// <summary>
        /// 拡大率をStringにして返す
        /// </summary>
        /// <param name="oValue">値</param>
        /// <returns>拡大率文字列</returns>
        public string getStringFromObject_Magnification(object oValue)
        {
            string sReturnString = "-";

            // Non-array values keep "-".
            if (oValue.GetType() == typeof(Int32[]))
            {
                Int32[] iValue = (Int32[])oValue;
                double dRet = (double)iValue[0] / (double)iValue[1];
                // The "0.00" format always shows two decimals and rounds the third, so {3, 2}
                // gives "x1.50" and {2, 3} gives "x0.67". A zero denominator gives infinity or NaN
                // text rather than an exception.
                sReturnString = "x" + dRet.ToString("0.00");
            }
            else if (oValue.GetType() == typeof(UInt32[]))
            {
                UInt32[] uValue = (UInt32[])oValue;
                double dRet = (double)uValue[0] / (double)uValue[1];
                sReturnString = "x"+dRet.ToString("0.00");
            }

            return sReturnString;
        }
        #endregion

        #region 解像度
        /// <summary>
        /// 画質をStringにして返す
        /// </summary>
        /// <param name="oValue">値</param>
        /// <returns>画像サイズ文字列</returns>
        public string getStringFromObject_Resolution(object oValue)
        {
            // The raw code is first turned into text by getStringFormat. Only the two codes
            // without a hyphen are rewritten, so anything else, including "-", is returned
            // unchanged.
            string ret = this.getStringFormat(oValue);
            if (ret == "SHI")
            {
                ret = "S-HI";
            }
            else if (ret == "SLO")
            {
                ret = "S-LO";
            }

            return ret;
        }

        /// <summary>
        /// Quattro V7用 画質をStringにして返す
        /// </summary>
        /// <param name="oValue">値</param>
        /// <returns>画像サイズ文字列</returns>
        public string getStringFromObject_ResolutionV7(object oValue)
        {
            // String codes HI, MED and LOW are renamed to the same labels that the numeric codes
            // below produce.
            string ret = this.getStringFormat(oValue);
            if (ret == "HI")
            {
                ret = "9.5K";
            }
            else if (ret == "MED")
            {
                ret = "6.2K";
            }
            else if (ret == "LOW")
            {
                ret = "4.8K";
            }

            // A UInt32 array holds a numeric code in its first element, which replaces the "-"
            // that getStringFormat gave it. For example, {62} gives "6.2K" and {38} gives "UHD".
            // An unlisted code such as {50} stays "-", and an empty array throws
            // IndexOutOfRangeException.
            if (oValue.GetType() == typeof(UInt32[]))
            {
                UInt32[] uValue = (UInt32[])oValue;

                switch (uValue[0])
                {
                    case 95:
                        ret = "9.5K";
                        break;
                    case 62:
                        ret = "6.2K";
                        break;
                    case 48:
                        ret = "4.8K";
                        break;
                    case 38:
                        ret = "UHD";
                        break;
                    case 19:
                        ret = "FHD";
                        break;
                }
            }
            return ret;
        }

        /// <summary>
        /// 画質icon画像を返す
        /// </summary>
        /// <param name="sPreset">値</param>
        /// <returns>画質icon画像</returns>
        public System.Drawing.Image getStringFromObject_ResolutionIcon(string sPreset)
        {
            // Both the raw codes "SHI" and "SLO" and their hyphenated forms from
            // getStringFromObject_Resolution are keys, so either text finds the same image.
            // Unknown keys return null, and a null key throws ArgumentNullException.
            if(this._dicResolutionImage == null)
            {
                this._dicResolutionImage = new Dictionary<string, System.Drawing.Image>();
                this._dicResolutionImage.Add("SHI", LanveNor.Properties.Resources.S_HI);
                this._dicResolutionImage.Add("S-HI", LanveNor.Properties.Resources.S_HI);
                this._dicResolutionImage.Add("HI", LanveNor.Properties.Resources.HI);
                this._dicResolutionImage.Add("MED", LanveNor.Properties.Resources.MED);
                this._dicResolutionImage.Add("LOW", LanveNor.Properties.Resources.LOW);
                this._dicResolutionImage.Add("WID", LanveNor.Properties.Resources.WID);
                this._dicResolutionImage.Add("SLO", LanveNor.Properties.Resources.S_LO);
                this._dicResolutionImage.Add("S-LO", LanveNor.Properties.Resources.S_LO);

                this._allListImage.Add(this._dicResolutionImage);
            }
            System.Drawing.Image ret = null;
            this._dicResolutionImage.TryGetValue(sPreset, out ret);
            return ret;
        }

        /// <summary>
        /// 画質icon画像を返す(Quattro V7用)
        /// </summary>
        /// <param name="sPreset">値</param>
        /// <returns>画質icon画像</returns>
        public System.Drawing.Image getStringFromObject_ResolutionIconV7(string sPreset)
        {
            // The keys match exactly the labels produced by getStringFromObject_ResolutionV7. UHD
            // and FHD reuse the LOW image, and any other text returns null.
            if (this._dicResolutionImageV7 == null)
            {
                this._dicResolutionImageV7 = new Dictionary<string, System.Drawing.Image>();
                this._dicResolutionImageV7.Add("9.5K", LanveNor.Properties.Resources.HI);
                this._dicResolutionImageV7.Add("6.2K", LanveNor.Properties.Resources.MED);
                this._dicResolutionImageV7.Add("4.8K", LanveNor.Properties.Resources.LOW);
                this._dicResolutionImageV7.Add("UHD", LanveNor.Properties.Resources.LOW);
                this._dicResolutionImageV7.Add("FHD", LanveNor.Properties.Resources.LOW);

                this._allListImage.Add(this._dicResolutionImageV7);
            }
            System.Drawing.Image ret = null;
            this._dicResolutionImageV7.TryGetValue(sPreset, out ret); 
            return ret;
        }
        #endregion

        #region モデル機種名
        /// <summary>
        /// モデル機種名をStringにして返す
        /// </summary>
        /// <param name="oValue">値</param>
        /// <returns>モデル機種名文字列</returns>
        public string getStringFromObject_CamModel(object oValue)
        {
            // Integers and strings become text, and any other type gives "-".
            return this.getStringFormat(oValue);
        }
        #endregion

        #region シリアルナンバー
        /// <summary>
        /// シリアルナンバーをStringにして返す
        /// </summary>
        /// <param name="oValue">値</param>
        /// <returns>シリアルナンバー文字列</returns>
        public string getStringFromObject_CamSerial(object oValue)
        {
            return this.getStringFormat(oValue);
        }
        #endregion

        #region ファームウェア バージョン
        /// <summary>
        /// ファームウェア バージョンをStringにして返す
        /// </summary>
        /// <param name="oValue">値</param>
        /// <returns>ファームウェアバージョン文字列</returns>
        public string getStringFromObject_FirmwareVersion(object oValue)
        {
            return this.getStringFormat(oValue);
        }
        #endregion

        #region ユニークID
        /// <summary>
        /// ユニークIDをStringにして返す
        /// </summary>
        /// <param name="oValue">値</param>
        /// <returns>ユニークID文字列</returns>
        public string getStringFromObject_ImageUniqueId(object oValue)
        {
            string sReturnString = "";

            // The first 16 bytes become 32 uppercase hex digits; for example, an array starting
            // {0x0A, 0xFF} gives text starting "0AFF". Bytes after the sixteenth are ignored, and
            // a shorter array throws IndexOutOfRangeException.
            if(oValue.GetType() == typeof(byte[]))
            {
                byte[] buf = (byte[])oValue;
                for(int lp=0;lp<16;lp++)
                {
                    sReturnString += buf[lp].ToString("X2");
                }
            }
            else if(oValue.GetType() == typeof(string))
            {
                sReturnString = (string)oValue;
            }
            else
            {
                // Any type other than a byte array or a string gives "-".
                sReturnString = "-";
            }

            return sReturnString;
        }
        #endregion

        #region 著作権
        /// <summary>
        /// 著作権をStringにして返す
        /// </summary>
        /// <param name="oValue">値</param>
        /// <returns>著作権文字列</returns>
        public string getStringFromObject_Copyright(object oValue)
        {
            return this.getStringFormat(oValue);
        }
        #endregion

        #region 作者
        /// <summary>
        /// 作者をStringにして返す
        /// </summary>
        /// <param name="oValue">値</param>
        /// <returns>作者文字列</returns>
        public string getStringFromObject_Artist(object oValue)
        {
            return this.getStringFormat(oValue);
        }
        #endregion
        #region その他プライベート
        /// <summary>
        /// オブジェクトを文字列に変換して返す
        /// </summary>
        /// <param name="oValue">オブジェクト</param>
        /// <returns>文字列</returns>
        private string getStringFormat(object oValue)
        {
            string sReturnString = "-";
            if(oValue.GetType() == typeof(Int32)
                || oValue.GetType() == typeof(UInt32)
                || oValue.GetType() == typeof(Int16)
                || oValue.GetType() == typeof(UInt16))
            {
                sReturnString = oValue.ToString();
            }
            if(oValue.GetType() == typeof(string))
            {
                sReturnString = (string)oValue;
            }
            return sReturnString;
        }
        #endregion
        /// <summary>
        /// 文字定義からメッセージ本文を返す
        /// </summary>
        /// <param name="enumString">文字定義</param>
        /// <returns>文字列</returns>
        public string getInfoString(string enumString)
        {
            // The enum member name is passed to GetStringTxt4Control and the Text of the returned
            // entry is used. Empty input, a null entry or empty text all give "-".
            string str = "-";
            if(!string.IsNullOrEmpty(enumString))
            {
                Manager.PreferenceManager.StringTxtData textInfo = Ui.Utilities.Utility.GetStringTxt4Control(enumString);
                if(textInfo != null)
                {
                    if(!string.IsNullOrEmpty(textInfo.Text))
                    {
                        str = textInfo.Text;
                    }
                }
            }
            return str;
        }

        /// <summary>
        /// 辞書から文字定義からメッセージ本文を返す
        /// </summary>
        /// <param name="sPreset">値</param>
        /// <param name="dic">辞書</param>
        /// <returns>文字列</returns>
        private string getInfoStringFromDictionary(string sPreset, Dictionary<string, string> dic)
        {
            // Every miss ends in "-": a null table, a missing key, an empty enum name, or a null
            // or empty text entry. A null sPreset with a non-null table makes TryGetValue throw
            // ArgumentNullException.
            string str = "-";
            string enumString = string.Empty;
            if(dic != null)
            {
                if(dic.TryGetValue(sPreset, out enumString))
                {
                    if(!string.IsNullOrEmpty(enumString))
                    {
                        Manager.PreferenceManager.StringTxtData textInfo = Ui.Utilities.Utility.GetStringTxt4Control(enumString);
                        if(textInfo != null)
                        {
                            if(!string.IsNullOrEmpty(textInfo.Text))
                            {
                                str = textInfo.Text;
                            }
                        }
                    }
                }
            }
            return str;
        }

        /// <summary>
        /// 辞書から文字定義からメッセージ本文を返す
        /// </summary>
        /// <param name="iPreset">値</param>
        /// <param name="dic">辞書</param>
        /// <returns>文字列</returns>
        private string getInfoStringFromDictionary(Int32 iPreset, Dictionary<Int32, string> dic)
        {
            // The int overload has the same fallbacks, and an int key cannot be null.
            string str = "-";
            string enumString = string.Empty;
            if(dic != null)
            {
                if(dic.TryGetValue(iPreset, out enumString))
                {
                    if(!string.IsNullOrEmpty(enumString))
                    {
                        Manager.PreferenceManager.StringTxtData textInfo = Ui.Utilities.Utility.GetStringTxt4Control(enumString);
                        if(textInfo != null)
                        {
                            if(!string.IsNullOrEmpty(textInfo.Text))
                            {
                                str = textInfo.Text;
                            }
                        }
                    }
                }
            }
            return str;
        }

        #region プライベート変数
        /// <summary>露出モード</summary>
        private Dictionary<string, string> _dicExposureMode = null;
        /// <summary>ホワイトバランス1</summary>
        private Dictionary<string, string> _dicWhiteBalance1 = null;
        /// <summary>ホワイトバランス2</summary>
        private Dictionary<int, string> _dicWhiteBalance2 = null;
        /// <summary>色モード1</summary>
        private Dictionary<string, string> _dicColorMode1 = null;
        /// <summary>色モード2</summary>
        private Dictionary<int, string> _dicColorMode2 = null;
        /// <summary>フラッシュ</summary>
        private Dictionary<string, string> _dicFlash = null;
        /// <summary>測光モード</summary>
        private Dictionary<string, string> _dicMeteringMode = null;
        /// <summary>デュアルトーン</summary>
        private Dictionary<int, string> _dicDuoTone = null;
        /// <summary>測光モード画像</summary>
        private Dictionary<string, System.Drawing.Image> _dicMeteringModeImage = null;
        /// <summary>フォーカスモード</summary>
        private Dictionary<string, string> _dicFocusMode = null;
        /// <summary>解像度</summary>
        private Dictionary<string, System.Drawing.Image> _dicResolutionImage = null;
        /// <summary>解像度(Quattro)</summary>
        private Dictionary<string, System.Drawing.Image> _dicResolutionImageV7 = null;
        /// <summary>ドライブモード</summary>
        private Dictionary<string, string> _dicDriveMode = null;

        /// <summary>保有しているComboBox格納用DictionaryのList</summary>
        private List<Dictionary<string, string>> _allListString = new List<Dictionary<string, string>>();        
        /// <summary>保有しているComboBox格納用DictionaryのList</summary>
        private List<Dictionary<int, string>> _allListInt = new List<Dictionary<int, string>>();        
        /// <summary>保有しているComboBox格納用DictionaryのList</summary>
        private List<Dictionary<string, System.Drawing.Image>> _allListImage = new List<Dictionary<string, System.Drawing.Image>>();        

        #endregion
        #region IDisposable メンバ

        /// <summary>
        /// Empties every registered string- and int-keyed table and sets both lists to null. The
        /// table fields still point at the emptied dictionaries, so later lookups on an already
        /// built table return "-". A method whose table was never built would instead call Add on a
        /// null list and throw NullReferenceException. Calling Dispose again likewise throws in its
        /// first loop, so it must run only once.
        /// </summary>
        public void Dispose()
        {
            // 保有しているDictionaryのリスト削除
            foreach(Dictionary<string, string> dic in this._allListString)
            {
                dic.Clear();
            }
            // Setting the list to null makes any later registration fail, so no table can be added
            // after disposal.
            this._allListString = null;

            foreach(Dictionary<int, string> dic in this._allListInt)
            {
                dic.Clear();
            }
            // The int-keyed list is dropped in the same way after its tables are cleared.
            this._allListInt = null;
        }
        #endregion
    }
}
