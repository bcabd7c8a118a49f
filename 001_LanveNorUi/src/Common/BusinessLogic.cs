/*
 * Static helpers for an image-list UI. They switch a file between colour and monochrome processing
 * by toggling bit 0x02 of its tag-mark flag and writing the new flag back as a one-entry IFD. They
 * also pick the filter mode a file is loaded with from preferences and the load mode, store
 * adjustment parameters and custom-setting names in preferences, and look up localized text.
 * SaveProcessModeOfFile reads the flag through FileIOUtility, updates item.Mono, and hands an IFD
 * built by SetIfdTagHead to the main process. InitFilterMode may first call saveAdjustParameters,
 * which compares the selected name with labels fetched by GetStringInCurrentLanguage.
 */
#region ե
using System;
using System.Drawing;
using LanveNor.Common;
using LanveNor.Manager.FileIOManager;
using LanveNor.Ui.View;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.AdustPalette;
using LanveNor.Manager.ImageProcessingManager;
#endregion
namespace LanveNor.Ui.Common
{
    /// <summary>
    /// 쐬Ŏg郍W[
    /// </summary>
    public partial class BusinessLogic
    {
        #region 閧ϐ
        private const string STR_LEFT_PARENTHESIS = " (";
        private const string STR_CROSS = " x ";
        private const string STR_RIGHT_PARENTHESIS = ")";
        private const string STR_CROSS_THREE_RIGHT_PARENTHESIS = " x 3)";
        /// <summary>
        /// Format string taking six values, read as three width-by-height pairs.
        /// </summary>
        private const string STR_IMAGESIZE_F23_FORMAT = " (T:{0} x {1}  M:{2} x {3}  B:{4} x {5})"; //Vv 

        /// <summary>
        /// String and char forms of the same line feed, public for callers that build or split
        /// multi-line text.
        /// </summary>
        public const string STR_LINE_FEED = "\n";
        public const char CHAR_LINE_FEED = '\n';
        #endregion

        #region Property
        /// <summary>
        /// ꎞtH_
        /// </summary>
        public static String strTempPath
        {
            // Static auto-property shared by every caller; nothing here assigns it, so it is null
            // until set elsewhere.
            get;
            set;
        }
        #endregion

        #region Methods
        /// <summary>
        /// 폜
        /// </summary>
        /// <param name="selected"></param>
        public static int deleteFiles(CtmListView.CtmListViewSelectedItemCollection selected)
        {
            return -1;

        }


        #region Mono[h
        /// <summary>
        /// Mono[h
        /// </summary>
        /// <param name="pm">Mono[h(0:k[Xgta[@1:gmET~`Aptg)</param>
        public static int SaveProcessModeOfFile(EProcessMode pm, ref CtmListViewItem item)
        {
            // Only items that pass isX3F, isX3I or isDNGProcess6(item, true) go on; any other item
            // returns 1 and neither its flag nor item.Mono changes.
            if (!BusinessLogic.isX3F(item) && !BusinessLogic.isX3I(item) && !BusinessLogic.isDNGProcess6(item, true))
                return 1; //GW[ɂ͍s킸I

            // iRtn stays -1 if the tag-mark flag cannot be read, so a failed read returns -1 and
            // leaves item.Mono untouched.
            uint iFlg = 0;
            int iRtn = -1;

            if (FileIOUtility.getFileTagMarkValue(item.imageFileInfoItem.imageFileInfo, ref iFlg))
            {
                // Bit 0x02 set means mono. A colour request on a flag whose bit is already clear
                // returns 1 with no write; otherwise the bit is cleared, e.g. 0x03 becomes 0x01.
                if (pm == EProcessMode.E_PROCESS_MODE_COLOR)
                {
                    //ʏ납蔦
                    if ((iFlg & 0x02) == 0)
                        return 1;//GW[ɂ͍s킸I
                    iFlg = iFlg & ~0x02u;
                    item.Mono = false;
                }
                else
                {
                    // A mono request on a flag whose bit is already set returns 1; otherwise the
                    // bit is set, e.g. 0x01 becomes 0x03.
                    if ((iFlg & 0x02) == 0x02)
                        return 1;//GW[ɂ͍s킸IԁI
                    iFlg = iFlg | 0x02u;
                    item.Mono = true;
                }

                // TagMark C^tO
                EmTagID etagID = FileIOUtility.setFileTagMarkValue(item.imageFileInfoItem.imageFileInfo, iFlg);
                // When setFileTagMarkValue reports TAG_IBIS_DEFAULT, no header is written and 0 is
                // returned; any other tag id is written to the header, and the result of
                // setImageHeaderInfo becomes the return value.
                if (etagID != EmTagID.TAG_IBIS_DEFAULT)
                {
                    // iFlg is uint, so the LONG overload of SetIfdTagHead is chosen.
                    Ifd ifd = SetIfdTagHead((uint)etagID, iFlg);
                    iRtn = Main.MainProcess.MainProcess.getInstance().setImageHeaderInfo(item.imageFileInfoItem.imageFileInfo, ifd);
                }
                else
                    iRtn = 0;
            }

            return iRtn;
        }

        /// <summary>
        /// Builds an IFD holding one LONG entry, count 1, for the given tag and value.
        /// </summary>
        public static Ifd SetIfdTagHead(uint tagHead, uint value)
        {
            Ifd ifd = new Ifd();
            IfdEntry curIfdEntry = new IfdEntry();
            curIfdEntry.count = 1;
            curIfdEntry.fieldType = EmFieldType.LONG;
            curIfdEntry.tagId = tagHead;
            curIfdEntry.Value.Add((value));
            ifd.addEntry(curIfdEntry);

            return ifd;
        }

        /// <summary>
        /// SHORT twin of the overload above; the argument's static type decides which one a caller
        /// reaches.
        /// </summary>
        public static Ifd SetIfdTagHead(uint tagHead, ushort value)
        {
            Ifd ifd = new Ifd();
            IfdEntry curIfdEntry = new IfdEntry();
            curIfdEntry.count = 1;
            curIfdEntry.fieldType = EmFieldType.SHORT;
            curIfdEntry.tagId = tagHead;
            curIfdEntry.Value.Add((value));
            ifd.addEntry(curIfdEntry);

            return ifd;
        }
        #endregion
        /// <summary>
        /// t@C
        /// </summary>
        /// <param name="item"></param>
        public static EmFilterMode InitFilterMode(CtmListViewItem item, ref EmFilterMode mX3fSettingClickFilterMode, emumFileLoadFilterMode eFileLoadFilterMode,
            EmFilterMode preFilterMode, ClassAdjustmentParameters AdjustParam, string customSelectedName)
        {
            EmFilterMode eFilterMode = EmFilterMode.NON_MODE;
            string xml = "Preference/";
            // FOVi files read a separate DisplayAdjustX3I key instead of DisplayAdjust.
            string stDisplayAdjust = PreferenceManager.getSPhotoproXMLFileStringValue(xml + "DisplayAdjust");

            if (item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVi)
            {
                stDisplayAdjust = PreferenceManager.getSPhotoproXMLFileStringValue(xml + "DisplayAdjustX3I");
            }

            // Stays 3 when the item is neither X3F/DNG nor X3I, because neither parse below runs.
            int setoptname = 3;

            if (BusinessLogic.isX3F(item) || BusinessLogic.isDNGProcess6(item, true))
            {
                try
                {
                    // int.TryParse writes 0 when the text doesn't parse, e.g. "2" gives 2 but an
                    // empty or non-numeric value gives 0.
                    int.TryParse(stDisplayAdjust, out setoptname);
                }
                catch
                {
                    setoptname = 3;
                }
            }

            // Checked separately from the branch above, so an item passing both tests has the same
            // string parsed twice.
            if (BusinessLogic.isX3I(item))
            {
                try
                {
                    int.TryParse(stDisplayAdjust, out setoptname);
                }
                catch
                {
                    setoptname = 2;
                }
            }

            // Adjustment parameters are saved before the mode is chosen, and only for this load
            // mode.
            if (eFileLoadFilterMode == emumFileLoadFilterMode.PRE_REVIEW_ROTATE_SAME_JPEGTIFF)
            {
                saveAdjustParameters(AdjustParam, item, customSelectedName);
            }

            //摜̓ǂݍ݌500dpi팻txB\̃T[rXۏؑΏۂɂ邽600dpi𖾎B
            if ((eFileLoadFilterMode == emumFileLoadFilterMode.PIC_SAVE_SAME_JPEG_TIFF))
            {
                eFilterMode = EmFilterMode.NON_MODE;
                mX3fSettingClickFilterMode = EmFilterMode.NON_MODE;
            }
            else if ((eFileLoadFilterMode == emumFileLoadFilterMode.PRE_REVIEW_ROTATE_SAME_JPEGTIFF) ||
                (eFileLoadFilterMode == emumFileLoadFilterMode.PRE_REVIEW_MAIN_ROTATE_SAME))
            {
                // The two rotate modes carry the previous filter mode over unchanged.
                eFilterMode = preFilterMode;
                mX3fSettingClickFilterMode = preFilterMode;
            }
            else if ((eFileLoadFilterMode == emumFileLoadFilterMode.PRE_REVIEW) && (BusinessLogic.isX3I(item) == true))
            {
                // For X3I previews the number is cast straight to the enum; any result other than
                // NON_MODE or AUTO_MODE becomes X3F_MODE for the click mode.
                eFilterMode = (EmFilterMode)setoptname;

                if (eFilterMode == EmFilterMode.NON_MODE)
                {
                    mX3fSettingClickFilterMode = EmFilterMode.NON_MODE;
                }
                else if (eFilterMode == EmFilterMode.AUTO_MODE)
                {
                    mX3fSettingClickFilterMode = EmFilterMode.AUTO_MODE;
                }
                else
                {
                    mX3fSettingClickFilterMode = EmFilterMode.X3F_MODE;
                }
            }
            else if ((eFileLoadFilterMode == emumFileLoadFilterMode.PRE_REVIEW) &&
                (BusinessLogic.isX3F(item) == false && BusinessLogic.isDNGProcess6(item, true) == false))
            {
                // Previews of items that are not X3F/DNG take AdjustPreference.eJT_FilterMode
                // instead of the parsed number.
                eFilterMode = AdjustPreference.eJT_FilterMode;

                if (eFilterMode == EmFilterMode.NON_MODE)
                {
                    mX3fSettingClickFilterMode = EmFilterMode.NON_MODE;
                }
                else if (eFilterMode == EmFilterMode.AUTO_MODE)
                {
                    mX3fSettingClickFilterMode = EmFilterMode.AUTO_MODE;
                }
                else
                {
                    mX3fSettingClickFilterMode = EmFilterMode.X3F_MODE;
                }
            }
            else
            {
                // Reached by X3F/DNG previews and any load mode not handled above. 1 maps to
                // NON_MODE and 2 to AUTO_MODE; 3, the 0 left by a failed parse and any other value
                // fall to the file-type preference.
                switch (setoptname)
                {
                    case 1:
                        eFilterMode = EmFilterMode.NON_MODE;
                        mX3fSettingClickFilterMode = EmFilterMode.NON_MODE;
                        break;
                    case 2:
                        eFilterMode = EmFilterMode.AUTO_MODE;
                        mX3fSettingClickFilterMode = EmFilterMode.AUTO_MODE;
                        break;
                    case 3:
                    default:
                        //Low modification to use FilterMode of X3F.  Default of x3f must be 600dpi.

                        EmFilterMode selectFilterMode = EmFilterMode.NON_MODE;

                        // FOVb and DNG files use the X3F filter preference, and every other type
                        // uses the JT one.
                        if (item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVb || item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.DNG
                            || item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVb)
                            selectFilterMode = AdjustPreference.eX3F_FilterMode;
                        else
                            selectFilterMode = AdjustPreference.eJT_FilterMode;

                        eFilterMode = selectFilterMode;
                        ImageFileInfo file = item.imageFileInfoItem.imageFileInfo;

                        if (eFilterMode == EmFilterMode.NON_MODE)
                        {
                            mX3fSettingClickFilterMode = EmFilterMode.NON_MODE;
                        }
                        else if (eFilterMode == EmFilterMode.AUTO_MODE)
                        {
                            mX3fSettingClickFilterMode = EmFilterMode.AUTO_MODE;
                        }
                        else
                        {
                            mX3fSettingClickFilterMode = EmFilterMode.X3F_MODE;
                        }
                        break;
                }
            }

            //16bit摜ǂݍpixelf[^Ő؂
            if (!item.imageFileInfoItem.imageFileInfo.getImageLimitStatus() || BusinessLogic.IsTiff16bit(item.imageFileInfoItem.imageFileInfo))
                mX3fSettingClickFilterMode = EmFilterMode.NON_MODE;
            // The ref value is returned, so the caller's field and the return value agree; the
            // local eFilterMode is not returned.
            return mX3fSettingClickFilterMode;
        }

        /// <summary>
        /// [hL[
        /// </summary>
        /// <param name="AdjustParam"></param>
        /// <param name="item"></param>
        /// <param name="customSelectedName"></param>
        public static void saveAdjustParameters(ClassAdjustmentParameters AdjustParam,
            CtmListViewItem item, string customSelectedName)
        {
            // Either label can be null if its lookup fails. customSelectedName itself must not be
            // null when the X3F_MODE branch runs, since Equals is called on it.
            string strNoTitle = GetStringInCurrentLanguage("E_STR_COMMON_SETTING_NOTITLE");
            string strOriginalImage = GetStringInCurrentLanguage("E_STR_COMMON_SETTING_ORIGINAL");

            if (BusinessLogic.isX3F(item) || BusinessLogic.isDNGProcess6(item, true))
            {
                //Add Save x3f Custom Adjust data to Preference
                if (AdjustPreference.eX3F_FilterMode == EmFilterMode.X3F_MODE)
                {
                    if (AdjustParam.eProcessMode == EProcessMode.E_PROCESS_MODE_COLOR)
                    {
                        //PhotoPro Color
                        if (customSelectedName.Equals(strNoTitle))
                        {
                            AdjustPreference.sX3F_Name_Num = E_CUSTOM_SETTING.NO_TITLE;
                        }
                        else if (customSelectedName.Equals(strOriginalImage))
                        {
                            AdjustPreference.sX3F_Name_Num = E_CUSTOM_SETTING.ORIGINAL_IMAGE;
                        }

                        else
                        {
                            AdjustPreference.sX3F_Name_Num = E_CUSTOM_SETTING.CUSTOM;
                        }
                        //Name save to preference
                        AdjustPreference.sX3F_Name = customSelectedName;
                    }

                    else if (AdjustParam.eProcessMode == EProcessMode.E_PROCESS_MODE_MONO)
                    {
                        //PhotoPro Mono
                        if (customSelectedName.Equals(strNoTitle))
                        {
                            AdjustPreference.sX3F_NameBW_Num = E_CUSTOM_SETTING.NO_TITLE;
                        }
                        else if (customSelectedName.Equals(strOriginalImage))
                        {
                            AdjustPreference.sX3F_NameBW_Num = E_CUSTOM_SETTING.ORIGINAL_IMAGE;
                        }
                        else
                        {
                            AdjustPreference.sX3F_NameBW_Num = E_CUSTOM_SETTING.CUSTOM;
                        }
                        //Name save to preference
                        AdjustPreference.sX3F_NameBW = customSelectedName;
                    }
                }
            }
            // Runs for every item type, including those that skipped the name storage above.
            AdjustPaletteModifyControl.setAdjustParam2Preference(item.imageFileInfoItem.imageFileInfo, AdjustParam);
        }

        /// <summary>
        /// Get String in Current Language.
        /// </summary>
        /// <param name="E_STR_ARGUMENT"></param>
        /// <returns></returns>
        public static string GetStringInCurrentLanguage(string E_STR_ARGUMENT)
        {
            // Stays null when the key has no file name or the preference manager returns no text
            // data.
            string ret = null;

            // Two-step lookup: the key gives a language file name, and that name gives the text
            // data whose Text is returned.
            string langfilename = StringTextUtility.GetStringText(E_STR_ARGUMENT);

            if (langfilename != null)
            {
                var temp = PreferenceManager.getStringTxtData(langfilename);

                if (temp != null)
                {
                    ret = temp.Text;
                }
            }

            return ret;
        }
        #endregion
    }
}
