/*
 * Exposes thumbnail-window and application settings as static properties, each of which reads or
 * writes one key of the preference store through PreferenceManager on every access, so nothing is
 * cached here except the recent-folder list. Booleans are stored as "0"/"1", enums and flag words
 * as their integer text, and each filter flag word falls back to its *_ALL value when its key is
 * absent. The recent-folder list lives only in the static arrayFolderDir: readXmlArrayFolderDir
 * fills it from ten numbered keys, AddFolderDirArray reorders it in memory, and
 * writeXmlArrayFolderDir stores it back, so in-memory changes reach the store only once the write
 * runs. The remaining methods turn the stored filter flags into file-pattern arrays, dialog filter
 * strings, localized labels, a rendered strip image and a tooltip text, all fetching display
 * strings by ID through Utility.GetStringTxt4Control.
 */
using LanveNor.Common;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Ui.Utilities;
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using PreferenceManager = LanveNor.Manager.PreferenceManager;

namespace LanveNor.Ui.Common
{
    /// <summary>
    /// メインウィンドウ設定クラス
    /// </summary>
    public static class MainWindowPreference
    {

        /// <summary>
        /// ウィンドウの位置
        /// </summary>
        public static int iWindowLeft
        {
            // Reads the stored integer fresh on each access; the four window edges sit under
            // sibling Thumb keys and are read independently of one another.
            get { return PreferenceManager.PreferenceManager.getSPhotoproXMLFileIntValue("Thumb/WindowLeft"); }
            // Every setter in this class passes the same trailing true argument and stores the
            // value as text, so an int is kept as its decimal string, e.g. 120 becomes "120".
            set { PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue("Thumb/WindowLeft", value.ToString(), true); }
        }
        public static int iWindowTop
        {
            get { return PreferenceManager.PreferenceManager.getSPhotoproXMLFileIntValue("Thumb/WindowTop"); }
            set { PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue("Thumb/WindowTop", value.ToString(), true); }
        }
        public static int iWindowRight
        {
            get { return PreferenceManager.PreferenceManager.getSPhotoproXMLFileIntValue("Thumb/WindowRight"); }
            set { PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue("Thumb/WindowRight", value.ToString(), true); }
        }
        public static int iWindowBottom
        {
            get { return PreferenceManager.PreferenceManager.getSPhotoproXMLFileIntValue("Thumb/WindowBottom"); }
            set { PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue("Thumb/WindowBottom", value.ToString(), true); }
        }
        /// <summary>
        /// ThumbWindow InfoPalette 表示の有無
        /// </summary>
        public static bool bOpenInfoPalette
        {
            // Convert.ToBoolean on the stored int treats any nonzero value as true, so a stored 2
            // also reads back as true; the setter writes only 1 or 0, via Convert.ToInt32(bool).
            get { return Convert.ToBoolean(PreferenceManager.PreferenceManager.getSPhotoproXMLFileIntValue("Thumb/OpenInfoPalette")); }
            set { PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue("Thumb/OpenInfoPalette", Convert.ToInt32(value).ToString(), true); }
        }
        /// <summary>
        /// ウィンドウが最大化されているか
        /// </summary>
        public static bool bMaxSize
        {
            // Uses the same 0/1 encoding as bOpenInfoPalette.
            get { return Convert.ToBoolean(PreferenceManager.PreferenceManager.getSPhotoproXMLFileIntValue("Thumb/MaxSize")); }
            set { PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue("Thumb/MaxSize", Convert.ToInt32(value).ToString(), true); }
        }
        /// <summary>
        /// フォルダリストの幅
        /// </summary>
        public static int iFolderWidth
        {
            get { return PreferenceManager.PreferenceManager.getSPhotoproXMLFileIntValue("Thumb/FolderWidth"); }
            set { PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue("Thumb/FolderWidth", value.ToString(), true); }
        }
        /// <summary>
        /// サムネイルリストの幅
        /// </summary>
        public static int iThumbWidth
        {
            get { return PreferenceManager.PreferenceManager.getSPhotoproXMLFileIntValue("Thumb/ThumbWidth"); }
            set { PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue("Thumb/ThumbWidth", value.ToString(), true); }
        }
        /// <summary>
        /// 前回開いていたフォルダ
        /// </summary>
        public static string sLastDir
        {
            // The path string passes through unchanged in both directions, so whatever
            // getSPhotoproXMLFileStringValue returns, null included, reaches the caller as is.
            get { return PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue("Thumb/ThumbDir"); }
            set { PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue("Thumb/ThumbDir", value, true); }
        }
        /// <summary>
        /// OS Version情報
        /// </summary>
        public static string sOSVersion
        {
            get { return PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue("Thumb/OSVersion"); }
            set { PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue("Thumb/OSVersion", value, true); }
        }
        /// <summary>
        /// 履歴フォルダPATHの配列
        /// </summary>
        public static ArrayList arrayFolderDir = new ArrayList();

        /// <summary>
        /// Returns the list object itself, not a copy. AddFolderDirArray assigns a new ArrayList to
        /// arrayFolderDir, so a reference taken before that call keeps showing the old order.
        /// </summary>
        public static ArrayList getArrayFolderPath()
        {
            return arrayFolderDir;
        }
        /// <summary>
        /// ThumbWindow Icon Size
        /// </summary>
        public static int iThumbSize
        {
            get { return PreferenceManager.PreferenceManager.getSPhotoproXMLFileIntValue("Thumb/ThumbSize"); }
            set { PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue("Thumb/ThumbSize", value.ToString(), true); }
        }
        /// <summary>
        /// ThumbWindow 情報表示の有無
        /// </summary>
        public static bool bThumbWithInfo
        {
            get
            {
                // Zero means off and any other stored integer means on; the setter writes only "1"
                // or "0".
                if (PreferenceManager.PreferenceManager.getSPhotoproXMLFileIntValue("Thumb/ThumbWithInfo") == 0)
                    return false;
                else
                    return true;
            }
            set
            {
                if (value)
                    PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue("Thumb/ThumbWithInfo", "1", true);
                else
                    PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue("Thumb/ThumbWithInfo", "0", true);
            }
        }
        /// <summary>
        /// サムネイル・比較２画面比較選択情報
        /// </summary>
        public static E_DISP_THUMB_STATUS eDispThumbStatus
        {
            get
            {
                // Decodes two keys. DispThumbStatus 0 gives E_DISP_THUMB no matter what
                // QuickCheckMode holds.
                if (PreferenceManager.PreferenceManager.getSPhotoproXMLFileIntValue("Thumb/DispThumbStatus") == 0)
                    return E_DISP_THUMB_STATUS.E_DISP_THUMB;
                else
                {
                    // A nonzero DispThumbStatus is split by the separate QuickCheckMode key:
                    // exactly 1 gives E_DISP_VERTICAL, and every other value, 0 or 2 for example,
                    // gives E_DISP_HORIZONTAL.
                    if (iQuickCheckMode == 1)
                        return E_DISP_THUMB_STATUS.E_DISP_VERTICAL;
                    else
                        return E_DISP_THUMB_STATUS.E_DISP_HORIZONTAL;
                }
            }
            set
            {
                int iDisp;
                int i2in1Disp;
                // Maps the enum onto the pair (DispThumbStatus, QuickCheckMode): thumbnail (0,0),
                // horizontal (1,0), vertical (1,1). Any value outside these three falls back to
                // (0,0).
                switch (value)
                {
                    case E_DISP_THUMB_STATUS.E_DISP_THUMB:
                        iDisp = 0;
                        i2in1Disp = 0;
                        break;
                    case E_DISP_THUMB_STATUS.E_DISP_HORIZONTAL:
                        iDisp = 1;
                        i2in1Disp = 0;
                        break;
                    case E_DISP_THUMB_STATUS.E_DISP_VERTICAL:
                        iDisp = 1;
                        i2in1Disp = 1;
                        break;
                    default:
                        iDisp = 0;
                        i2in1Disp = 0;
                        break;

                }
                // Both keys are written on every set, so choosing E_DISP_THUMB also resets
                // QuickCheckMode to 0, and a later read of iQuickCheckMode sees 0.
                PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue("Thumb/DispThumbStatus", iDisp.ToString(), true);
                iQuickCheckMode = i2in1Disp;
            }
        }
        /// <summary>
        /// ThumbWindow ２面表示方法情報
        /// </summary>
        public static int iQuickCheckMode
        {
            // Shared with eDispThumbStatus: writing this property directly changes which two-pane
            // layout that getter reports, without touching DispThumbStatus.
            get { return PreferenceManager.PreferenceManager.getSPhotoproXMLFileIntValue("Thumb/QuickCheckMode"); }
            set
            {
                PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue("Thumb/QuickCheckMode", value.ToString(), true);
            }
        }
        /// <summary>
        /// サムネイル表示フィルタ (拡張子)
        /// </summary>
        public static EListViewFormatFilter eFormatFilter
        {
            // The stored integer is cast straight to the enum with no range check. A number that
            // matches no named member still comes back and falls into the default branches of the
            // string methods below.
            get { return (EListViewFormatFilter)PreferenceManager.PreferenceManager.getSPhotoproXMLFileIntValue("Thumb/FormatFilter"); }
            set { PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue("Thumb/FormatFilter", ((int)value).ToString(), true); }
        }
        /// <summary>
        /// サムネイル表示フィルタ (状態)
        /// </summary>
        public static EListViewStateFilter eStateFilter
        {
            // Same unchecked cast as eFormatFilter; getViewFormatStateFilterString maps an unnamed
            // value to sMessageDoesNotExist.
            get { return (EListViewStateFilter)PreferenceManager.PreferenceManager.getSPhotoproXMLFileIntValue("Thumb/StateFilter"); }
            set { PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue("Thumb/StateFilter", ((int)value).ToString(), true); }
        }
        /// <summary>
        /// サムネイル表示フィルタ (ソート状態)
        /// </summary>
        public static EListViewSortMode eSortMode
        {
            // Same unchecked int-to-enum cast; the setter stores the enum's underlying integer.
            get { return (EListViewSortMode)PreferenceManager.PreferenceManager.getSPhotoproXMLFileIntValue("Thumb/SortMode"); }
            set { PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue("Thumb/SortMode", ((int)value).ToString(), true); }
        }
        /// <summary>
        /// Eagle　表示フィルター　(マーク)
        /// </summary>
        public static uint eMarkState
        {
            get
            {
                // A missing key (null) yields MARK_ALL. Otherwise the text goes through int.Parse,
                // which throws FormatException on non-numeric text, and the resulting int is cast
                // to uint.
                string ret = PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue("Thumb/FilterMark");
                if (ret == null)
                    return (UInt32)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.MARK_ALL;
                else
                    return (UInt32)int.Parse(ret);
            }
            set { PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue("Thumb/FilterMark", value.ToString(), true); }
        }
        /// <summary>
        /// Eagle　表示フィルター　(モノ)
        /// </summary>
        public static uint eMonoState
        {
            get
            {
                // Same read pattern as eMarkState, with MONO_ALL returned when the key is absent.
                string ret = PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue("Thumb/FilterMono");
                if (ret == null)
                    return (UInt32)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.MONO_ALL;
                else
                    return (UInt32)int.Parse(ret);
            }
            set { PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue("Thumb/FilterMono", value.ToString(), true); }
        }
        /// <summary>
        /// Eagle　表示フィルター　(ロック)
        /// </summary>
        public static uint eLockState
        {
            get
            {
                // Same read pattern as eMarkState, with LOCK_ALL returned when the key is absent.
                string ret = PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue("Thumb/FilterLock");
                if (ret == null)
                    return (UInt32)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.LOCK_ALL;
                else
                    return (UInt32)int.Parse(ret);
            }
            set { PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue("Thumb/FilterLock", value.ToString(), true); }
        }
        /// <summary>
        /// Eagle　表示フィルター　(レーティング)
        /// </summary>
        public static uint eRateState
        {
            get
            {
                // Same read pattern as eMarkState, with RATEALL returned when the key is absent.
                string ret = PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue("Thumb/FilterRate");
                if (ret == null)
                    return (UInt32)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.RATEALL;
                else
                    return (UInt32)int.Parse(ret);
            }
            set { PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue("Thumb/FilterRate", value.ToString(), true); }
        }
        /// <summary>
        /// Eagle　表示フィルター　(ラベル)
        /// </summary>
        public static uint eLabelState
        {
            get
            {
                // Same read pattern as eMarkState, with LABELALL returned when the key is absent.
                string ret = PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue("Thumb/FilterLabel");
                if (ret == null)
                    return (UInt32)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.LABELALL;
                else
                    return (UInt32)int.Parse(ret);
            }
            set { PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue("Thumb/FilterLabel", value.ToString(), true); }
        }
        /// <summary>
        /// Eagle　表示フィルター　(ファイル種類)
        /// </summary>
        public static uint eFileState
        {
            get
            {
                // Same read pattern as eMarkState, with FILEALL returned when the key is absent;
                // getViewFormatStateFilterImage and the tooltip test this word against FILEALL.
                string ret = PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue("Thumb/FilterFile");
                if (ret == null)
                    return (UInt32)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.FILEALL;
                else
                    return (UInt32)int.Parse(ret);
            }
            set { PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue("Thumb/FilterFile", value.ToString(), true); }
        }
        /// <summary>
        /// サムネイル表示フィルタ (ソートの昇順・降順)
        /// </summary>
        public static bool bSortInvert
        {
            get
            {
                // Stored as 0/1; any nonzero stored value reads back as true.
                if (PreferenceManager.PreferenceManager.getSPhotoproXMLFileIntValue("Thumb/SortInvert") == 0)
                    return false;
                else
                    return true;
            }
            set
            {
                if (value)
                    PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue("Thumb/SortInvert", "1", true);
                else
                    PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue("Thumb/SortInvert", "0", true);
            }
        }
        /// <summary>
        /// アニメーションでアプリ切替
        /// </summary>
        public static bool bAnimationApp
        {
            get
            {
                // Lives under the Preference section rather than Thumb but uses the same 0/1
                // encoding.
                if (PreferenceManager.PreferenceManager.getSPhotoproXMLFileIntValue("Preference/AnimationApp") == 0)
                    return false;
                else
                    return true;
            }
            set
            {
                if (value)
                    PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue("Preference/AnimationApp", "1", true);
                else
                    PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue("Preference/AnimationApp", "0", true);
            }
        }
        /// <summary>
        /// アプリの選択情報
        /// </summary>
        public static string sSelAppName
        {
            // Passes the string through unchanged under the Preference section.
            get { return PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue("Preference/SelAppName"); }
            set { PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue("Preference/SelAppName", value, true); }
        }
        /// <summary>
        /// X3I編集
        /// </summary>
        public static bool bOpenX3IWindow
        {
            get
            {
                // Same 0/1 encoding, stored under Preference/X3IEdit.
                if (PreferenceManager.PreferenceManager.getSPhotoproXMLFileIntValue("Preference/X3IEdit") == 0)
                    return false;
                else
                    return true;
            }
            set
            {
                if (value)
                    PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue("Preference/X3IEdit", "1", true);
                else
                    PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue("Preference/X3IEdit", "0", true);
            }
        }
        /// <summary>
        /// サムネイル表示のフィルター情報からファイル形式を求める
        /// </summary>
        public static string[] getFormatFilterString(uint eType)
        {
            // Collects glob patterns of the form "*" plus extension for each format flag set in
            // eType.
            ArrayList arrStr = new ArrayList();
            // Falls back to the full pattern list when eType has no FORMAT bit at all or equals
            // FILEALL exactly; the XOR is zero only when the two values are equal.
            if ((((eType & (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.FORMAT) == 0) || ((eType ^ (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.FILEALL) == 0)))
            {
                arrStr.AddRange(LanveNorUtility.ExtentionName.sFilterAll);
            }
            else
            {
                // Each set flag adds its patterns in the fixed order X3F, X3I, TIFF, JPG, DNG,
                // AVI. For example X3F|JPG gives four patterns, the X3F one then three JPEG
                // spellings. If none of these six flags is set on this path, the array is empty.
                if ((eType & (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.X3F) != 0)
                    arrStr.Add("*" + LanveNorUtility.ExtentionName.sX3F);
                if ((eType & (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.X3I) != 0)
                    arrStr.Add("*" + LanveNorUtility.ExtentionName.sX3I);
                if ((eType & (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.TIFF) != 0)
                {
                    arrStr.Add("*" + LanveNorUtility.ExtentionName.sTIF);
                    arrStr.Add("*" + LanveNorUtility.ExtentionName.sTIFF);
                }
                if ((eType & (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.JPG) != 0)
                {
                    arrStr.Add("*" + LanveNorUtility.ExtentionName.sJPG);
                    arrStr.Add("*" + LanveNorUtility.ExtentionName.sJPEG);
                    arrStr.Add("*" + LanveNorUtility.ExtentionName.sJPE);
                }
                if ((eType & (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.DNG) != 0)
                {
                    arrStr.Add("*" + LanveNorUtility.ExtentionName.sDNG);
                }
                if ((eType & (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.AVI) != 0)
                {
                    arrStr.Add("*" + LanveNorUtility.ExtentionName.sAVI);
                }
            }
            // The typed ToArray overload builds a string[], so the cast succeeds.
            return (string[])arrStr.ToArray(typeof(string));
        }
        /// <summary>
        /// サムネイル表示のフィルター情報からファイル形式拡張子を求める
        /// </summary>
        public static string getFormatFilterExtensionString(uint eType)
        {
            // Joins one dialog-filter fragment per set format flag with "|"; bSetFilter records
            // whether a fragment is already present, so that a bar goes between fragments and
            // never before the first one.
            string strFilter = String.Empty;
            bool bSetFilter = false;
            // Same fallback rule as getFormatFilterString: no FORMAT bit, or a value exactly equal
            // to FILEALL, gives the single sFilterAll string.
            if ((((eType & (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.FORMAT) == 0) || ((eType ^ (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.FILEALL) == 0)))
            {
                strFilter = LanveNorUtility.FilterExtensionString.sFilterAll;
                bSetFilter = true;
            }
            else
            {
                // Example: eType with X3F and TIFF set and not equal to FILEALL gives sFilterX3f +
                // "|" + sFilterTif. The first fragment gets no leading bar because bSetFilter
                // starts false on this path.
                if ((eType & (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.X3F) != 0)
                {
                    if (bSetFilter)
                        strFilter += "|";
                    strFilter += LanveNorUtility.FilterExtensionString.sFilterX3f;
                    bSetFilter = true;
                }
                if ((eType & (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.X3I) != 0)
                {
                    if (bSetFilter)
                        strFilter += "|";
                    strFilter += LanveNorUtility.FilterExtensionString.sFilterX3i;
                    bSetFilter = true;
                }
                if ((eType & (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.TIFF) != 0)
                {
                    if (bSetFilter)
                        strFilter += "|";
                    strFilter += LanveNorUtility.FilterExtensionString.sFilterTif;
                    bSetFilter = true;
                }
                if ((eType & (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.JPG) != 0)
                {
                    if (bSetFilter)
                        strFilter += "|";
                    strFilter += LanveNorUtility.FilterExtensionString.sFilterJpg;
                    bSetFilter = true;
                }
                if ((eType & (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.DNG) != 0)
                {
                    if (bSetFilter)
                        strFilter += "|";
                    strFilter += LanveNorUtility.FilterExtensionString.sFilterDNG;
                    bSetFilter = true;
                }
                if ((eType & (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.AVI) != 0)
                {
                    if (bSetFilter)
                        strFilter += "|";
                    strFilter += LanveNorUtility.FilterExtensionString.sFilterAVI;
                    bSetFilter = true;
                }
            }
            // Empty when this path ran but none of the six flags was set.
            return strFilter;
        }
        /// <summary>
        /// Shown in place of any display string whose ID lookup returns null or whose enum value is
        /// not recognized.
        /// </summary>
        private const string sMessageDoesNotExist = "Message does not exist. ";
        /// <summary>
        /// Drawn between items in the filter image, and inserted between entries on the rating,
        /// label and file lines of the tooltip.
        /// </summary>
        private const string mSeparator = ",";
        /// <summary>
        /// Drawn once, when an item would start at or beyond mImageMaxWidth; nothing is drawn after
        /// it.
        /// </summary>
        private const string mEndOF = "...";
        /// <summary>
        /// X position in pixels at which DrawStringText and DrawIcon stop adding items. An item
        /// that starts before this point can still extend past it, up to the 480-pixel width of the
        /// source bitmap.
        /// </summary>
        private const int mImageMaxWidth = 380;
        /// <summary>
        /// 表示フィルター情報（拡張子、状態）から表示用文字列を返す
        /// </summary>
        public static string getViewFormatStateFilterString(EListViewFormatFilter eFormatFilter, EListViewStateFilter eStateFilter)
        {
            LanveNor.Manager.PreferenceManager.StringTxtData data = null;

            string ret = "";
            // The title text prefixes every result. If the title cannot be found, the method
            // returns only sMessageDoesNotExist and ignores both filters.
            data = Utility.GetStringTxt4Control("E_STR_THUMB_DISPLAY_FILTER");
            if (data != null)
                ret = data.Text;
            else
            {
                ret += sMessageDoesNotExist;
                return ret;
            }
            // E_ALL_MARK has no state text, so it uses the "only" wording of the format label.
            // Each single-state filter appends the state label followed by the plain format label.
            // Example: E_ONLY_LOCK with E_JPG yields title + locked text + JPEG text.
            switch (eStateFilter)
            {
                case EListViewStateFilter.E_ALL_MARK:
                    ret += getViewFormatFilterOnlyString(eFormatFilter);
                    break;
                case EListViewStateFilter.E_ONLY_MARK:
                case EListViewStateFilter.E_ONLY_NONMARK:
                case EListViewStateFilter.E_ONLY_MONO:
                case EListViewStateFilter.E_ONLY_NONMONO:
                case EListViewStateFilter.E_ONLY_LOCK:
                case EListViewStateFilter.E_ONLY_NONLOCK:
                    ret += (getViewStateFilterString(eStateFilter) + getViewFormatFilterString(eFormatFilter));
                    break;
                // Any other state value appends the fallback text after the title.
                default:
                    ret += sMessageDoesNotExist;
                    break;
            }
            return ret;
        }


        /// <summary>
        /// 拡張子表示フィルタを表示文字列に変換。ファイルヘルプ用として、ファイルのみもオプションとしてついているので対応させる
        /// </summary>
        public static string getViewFormatFilterOnlyString(EListViewFormatFilter eFormatFilter)
        {
            LanveNor.Manager.PreferenceManager.StringTxtData data = null;

            string ret = "";
            // Picks the ONLY variant of each format string ID. These differ from the IDs in
            // getViewFormatFilterString, which are used after a state label.
            switch (eFormatFilter)
            {
                case EListViewFormatFilter.E_X3F:
                    data = Utility.GetStringTxt4Control("E_STR_THUMB_DISP_ONLY_X3F");
                    break;
                case EListViewFormatFilter.E_X3I:
                    data = Utility.GetStringTxt4Control("E_STR_THUMB_DISP_ONLY_X3I");
                    break;
                case EListViewFormatFilter.E_JPG:
                    data = Utility.GetStringTxt4Control("E_STR_THUMB_DISP_ONLY_JPEG");
                    break;
                case EListViewFormatFilter.E_TIFF:
                    data = Utility.GetStringTxt4Control("E_STR_THUMB_DISP_ONLY_TIFF");
                    break;
                case EListViewFormatFilter.E_PICTURE_ONLY:
                    data = Utility.GetStringTxt4Control("E_STR_THUMB_DISP_ONLY_STILL");//静止画のみ
                    break;
                case EListViewFormatFilter.E_ALL:
                    data = Utility.GetStringTxt4Control("E_STR_THUMB_DISP_ALL_IMG");
                    break;
                // The text appended here is replaced below anyway: data stays null, and the null
                // branch assigns sMessageDoesNotExist outright.
                default:
                    ret += sMessageDoesNotExist;
                    break;
            }
            // A found string replaces ret entirely. A missing string or an unmatched enum returns
            // exactly sMessageDoesNotExist, never an empty string.
            if (data != null)
                ret = data.Text;
            else
            {
                ret = sMessageDoesNotExist;
            }
            return ret;
        }

        /// <summary>
        /// 状態表示フィルタを表示文字列に変換
        /// </summary>
        public static string getViewStateFilterString(EListViewStateFilter eStateFilter)
        {
            LanveNor.Manager.PreferenceManager.StringTxtData data = null;
            string ret = "";
            switch (eStateFilter)
            {
                // No state restriction means no label. This early return yields an empty string,
                // so concatenating the result adds nothing.
                case EListViewStateFilter.E_ALL_MARK:
                    return ret;
                case EListViewStateFilter.E_ONLY_MARK:
                    data = Utility.GetStringTxt4Control("E_STR_THUMB_DISP_MARKED");
                    break;
                case EListViewStateFilter.E_ONLY_NONMARK:
                    data = Utility.GetStringTxt4Control("E_STR_THUMB_DISP_UNMARKED");
                    break;
                case EListViewStateFilter.E_ONLY_MONO:
                    data = Utility.GetStringTxt4Control("E_STR_THUMB_DISP_BW_MARKED");
                    break;
                case EListViewStateFilter.E_ONLY_NONMONO:
                    data = Utility.GetStringTxt4Control("E_STR_THUMB_DISP_BW_UNMARKED");
                    break;
                case EListViewStateFilter.E_ONLY_LOCK:
                    data = Utility.GetStringTxt4Control("E_STR_THUMB_DISP_LOCKED");
                    break;
                case EListViewStateFilter.E_ONLY_NONLOCK:
                    data = Utility.GetStringTxt4Control("E_STR_THUMB_DISP_UNLOCKED");
                    break;
                default:
                    ret += sMessageDoesNotExist;
                    break;
            }
            // Unmatched states and missing strings both end here as sMessageDoesNotExist.
            if (data != null)
                ret = data.Text;
            else
            {
                ret = sMessageDoesNotExist;
            }
            return ret;
        }


        /// <summary>
        /// 拡張子表示フィルタを表示文字列に変換
        /// </summary>
        public static string getViewFormatFilterString(EListViewFormatFilter eFormatFilter)
        {
            LanveNor.Manager.PreferenceManager.StringTxtData data = null;

            string ret = "";
            // Same mapping as getViewFormatFilterOnlyString but with the non-ONLY string IDs;
            // unmatched values and missing strings both return sMessageDoesNotExist.
            switch (eFormatFilter)
            {
                case EListViewFormatFilter.E_X3F:
                    data = Utility.GetStringTxt4Control("E_STR_THUMB_DISP_X3F");
                    break;
                case EListViewFormatFilter.E_X3I:
                    data = Utility.GetStringTxt4Control("E_STR_THUMB_DISP_X3I");
                    break;
                case EListViewFormatFilter.E_JPG:
                    data = Utility.GetStringTxt4Control("E_STR_THUMB_DISP_JPEG");
                    break;
                case EListViewFormatFilter.E_TIFF:
                    data = Utility.GetStringTxt4Control("E_STR_THUMB_DISP_TIFF");
                    break;
                case EListViewFormatFilter.E_PICTURE_ONLY:
                    data = Utility.GetStringTxt4Control("E_STR_THUMB_DISP_STILL");//静止画
                    break;
                case EListViewFormatFilter.E_ALL:
                    data = Utility.GetStringTxt4Control("E_STR_THUMB_DISP_IMG");
                    break;
                default:
                    ret += sMessageDoesNotExist;
                    break;
            }
            if (data != null)
                ret = data.Text;
            else
            {
                ret = sMessageDoesNotExist;
            }
            return ret;
        }

        /// <summary>
        /// ディレクトリパスの配列を設定ファイルから取得する
        /// </summary>
        public static void readXmlArrayFolderDir()
        {

            // Reads keys ThumbFolderDir_0 through ThumbFolderDir_9 in order and skips empty ones,
            // so the stored order is kept but gaps close up: stored indexes 0, 2 and 5 become list
            // positions 0, 1 and 2.
            string strName = "";
            string strRetStirng;
            for (int i = 0; i < 10; i++)
            {
                strName = "Thumb/ThumbFolderDir_" + i.ToString();
                strRetStirng = PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue(strName);
                if (!string.IsNullOrEmpty(strRetStirng))
                {
                    // Appends to whatever arrayFolderDir already holds. The list is not cleared
                    // first, so a second call adds the stored paths again.
                    arrayFolderDir.Add(strRetStirng);
                }
            }
        }

        /// <summary>
        /// ディレクトリパスの配列を設定ファイルに保存する
        /// </summary>
        public static void writeXmlArrayFolderDir()
        {
            string strName = "";
            // The bound i is taken from Count once, before the loop. Each non-empty entry at
            // position j goes to key ThumbFolderDir_j. A null or empty entry is skipped and its
            // key keeps its earlier stored value. Keys at or above Count are not written.
            for (int i = arrayFolderDir.Count, j = 0; j < i; j++)
            {
                if (arrayFolderDir[j] != null && !string.IsNullOrEmpty(arrayFolderDir[j].ToString()))
                {
                    strName = "Thumb/ThumbFolderDir_" + j.ToString();
                    PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(strName, arrayFolderDir[j].ToString(), true);
                }
            }
        }
        /// <summary>
        /// 指定したディレクトリパスをディレクトリパスの配列に保存する
        /// </summary>
        /// <param name="dirPath">ディレクトリパス文字列</param>
        public static void AddFolderDirArray(string dirPath)
        {
            // Works on a copy, then assigns a new ArrayList built from that copy to
            // arrayFolderDir, so the list object previously returned by getArrayFolderPath is left
            // unchanged.
            ArrayList arrayTemp = new ArrayList(arrayFolderDir);

            bool bSameDir = false;

            int iSameIndex = 0;

            // Linear search using string.Compare with ignoreCase true, so "Photos" and "PHOTOS"
            // count as the same folder. On a match the break leaves iSameIndex at the matching
            // position.
            for (iSameIndex = 0; iSameIndex < arrayTemp.Count; iSameIndex++)
            {
                //配列内に同じパス文字列があるか比較す
                if (string.Compare(arrayTemp[iSameIndex].ToString(), dirPath, true) == 0)
                {
                    //同じパス文字列を発見
                    bSameDir = true;

                    break;
                }
            }

            // Keeps at most ten entries. A new path added to a full list drops the last entry. A
            // path already present is removed from its old position instead, so the count stays
            // the same.
            if (!bSameDir)
            {
                if (arrayTemp.Count == 10)
                {
                    arrayTemp.RemoveAt(arrayFolderDir.Count - 1);
                }
            }
            else
            {
                //文字列を削除
                arrayTemp.RemoveAt(iSameIndex);
            }
            //文字列を追加
            arrayTemp.Insert(0, dirPath);

            // The added path always ends up at index 0, in the caller's spelling. Example: [A, B,
            // C] plus "b" gives [b, A, C], and a new path added to a ten-entry list drops the
            // tenth entry.
            arrayFolderDir = new ArrayList(arrayTemp);
        }

        /// <summary>
        /// 表示フィルターの設定内容を描写した画像を返す
        /// </summary>
        /// <returns>必要なアイコンのみ表示したIMA</returns>
        public static System.Drawing.Image getViewFormatStateFilterImage()
        {
            // bCommaFlg says a separator must come before the next item, and bEndOF says the
            // ellipsis has been drawn. fWideLength is the running x position, and it also becomes
            // the width of the final image.
            System.Drawing.Image img = null;
            bool bCommaFlg = false;
            bool bEndOF = false;
            bool ExistFlag = false;
            float fWideLength = 0;
            float fFontSize = 7f;
            int iMarginY = 4;


            // Items are drawn left to right onto a fixed 480×25 canvas, which is cropped to the
            // used width at the end.
            System.Drawing.Bitmap imgSource = new System.Drawing.Bitmap(480, 25);
            System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(imgSource);
            // Font size and top margin grow together with the icon-size setting: 7pt/4px by
            // default, 8pt/6px for medium, and 9pt/8px for large.
            switch (CommonPreference.eCharIconSize)
            {
                case ECharIconSize.E_CHARICON_SIZE_MID:
                    fFontSize = 8f;
                    iMarginY = 6;
                    break;
                case ECharIconSize.E_CHARICON_SIZE_LARGE:
                    fFontSize = 9f;
                    iMarginY = 8;
                    break;
                default:
                    fFontSize = 7f;
                    iMarginY = 4;
                    break;
            }

            //フィルタ
            System.Drawing.Font font = new System.Drawing.Font("Verdana", fFontSize);
            // The title is drawn first. Resetting bCommaFlg afterwards stops a comma from
            // appearing between the title and the first filter item.
            DrawStringText(g, font, iMarginY, ref bCommaFlg, ref bEndOF, ref fWideLength, "E_STR_THUMB_DISPLAY_FILTER_SETTING");
            bCommaFlg = false;


            // A category is drawn only when its lowest bit is set and its word differs from its
            // _ALL value. getViewFormatStateFilterTooltip repeats the same test, so the image and
            // the tooltip list the same categories.
            if (((eMarkState & 1u) != 0) && ((eMarkState ^ (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.MARK_ALL) != 0))
            {
                // ExistFlag records that at least one category qualified; if none did, a single
                // all-images label is drawn instead.
                ExistFlag = true;
                if ((eMarkState & (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.MARK) != 0)
                    DrawIcon(g, font, iMarginY, ref bCommaFlg, ref bEndOF, ref fWideLength, LanveNor.Properties.Resources.ico_mark);

                if ((eMarkState & (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.NON_MARK) != 0)
                    DrawIcon(g, font, iMarginY, ref bCommaFlg, ref bEndOF, ref fWideLength, LanveNor.Properties.Resources.ico_nonmark);
            }

            // Mono and lock follow the same test, each drawing one icon for the ON flag and
            // another for the NON flag, so a word with both flags set shows both icons.
            if (((eMonoState & 1u) != 0) && ((eMonoState ^ (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.MONO_ALL) != 0))
            {
                ExistFlag = true;
                if ((eMonoState & (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.MONO) != 0)
                    DrawIcon(g, font, iMarginY, ref bCommaFlg, ref bEndOF, ref fWideLength, LanveNor.Properties.Resources.ico_mono);

                if ((eMonoState & (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.NON_MONO) != 0)
                    DrawIcon(g, font, iMarginY, ref bCommaFlg, ref bEndOF, ref fWideLength, LanveNor.Properties.Resources.ico_nonmono);
            }
            if (((eLockState & 1u) != 0) && ((eLockState ^ (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.LOCK_ALL) != 0))
            {
                ExistFlag = true;
                if ((eLockState & (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.LOCK) != 0)
                    DrawIcon(g, font, iMarginY, ref bCommaFlg, ref bEndOF, ref fWideLength, LanveNor.Properties.Resources.ico_lock);

                if ((eLockState & (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.NON_LOCK) != 0)
                    DrawIcon(g, font, iMarginY, ref bCommaFlg, ref bEndOF, ref fWideLength, LanveNor.Properties.Resources.ico_nonlock);
            }

            // Ratings mix an icon for RATENONE with text labels for RATE1 to RATE5, all drawn
            // through the same shared position and separator state.
            if (((eRateState & 1u) != 0) && ((eRateState ^ (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.RATEALL) != 0))
            {
                ExistFlag = true;
                if ((eRateState & (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.RATENONE) != 0)
                    DrawIcon(g, font, iMarginY, ref bCommaFlg, ref bEndOF, ref fWideLength, LanveNor.Properties.Resources.rate_delete);

                if ((eRateState & (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.RATE1) != 0)
                    DrawStringText(g, font, iMarginY, ref bCommaFlg, ref bEndOF, ref fWideLength, "E_STR_THUMB_DISPLAY_FILTER_RATING_ONE");

                if ((eRateState & (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.RATE2) != 0)
                    DrawStringText(g, font, iMarginY, ref bCommaFlg, ref bEndOF, ref fWideLength, "E_STR_THUMB_DISPLAY_FILTER_RATING_TWO");

                if ((eRateState & (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.RATE3) != 0)
                    DrawStringText(g, font, iMarginY, ref bCommaFlg, ref bEndOF, ref fWideLength, "E_STR_THUMB_DISPLAY_FILTER_RATING_THREE");

                if ((eRateState & (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.RATE4) != 0)
                    DrawStringText(g, font, iMarginY, ref bCommaFlg, ref bEndOF, ref fWideLength, "E_STR_THUMB_DISPLAY_FILTER_RATING_FOUR");

                if ((eRateState & (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.RATE5) != 0)
                    DrawStringText(g, font, iMarginY, ref bCommaFlg, ref bEndOF, ref fWideLength, "E_STR_THUMB_DISPLAY_FILTER_RATING_FIVE");
            }

            // Label icons are drawn in the fixed order red, yellow, green, blue, purple, none.
            if (((eLabelState & 1u) != 0) && ((eLabelState ^ (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.LABELALL) != 0))
            {
                ExistFlag = true;
                if ((eLabelState & (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.LABELRED) != 0)
                    DrawIcon(g, font, iMarginY, ref bCommaFlg, ref bEndOF, ref fWideLength, LanveNor.Properties.Resources.rabel_red);

                if ((eLabelState & (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.LABELYELLOW) != 0)
                    DrawIcon(g, font, iMarginY, ref bCommaFlg, ref bEndOF, ref fWideLength, LanveNor.Properties.Resources.rabel_yellow);

                if ((eLabelState & (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.LABELGREEN) != 0)
                    DrawIcon(g, font, iMarginY, ref bCommaFlg, ref bEndOF, ref fWideLength, LanveNor.Properties.Resources.rabel_green);

                if ((eLabelState & (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.LABELBLUE) != 0)
                    DrawIcon(g, font, iMarginY, ref bCommaFlg, ref bEndOF, ref fWideLength, LanveNor.Properties.Resources.rabel_blue);

                if ((eLabelState & (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.LABELPURPLE) != 0)
                    DrawIcon(g, font, iMarginY, ref bCommaFlg, ref bEndOF, ref fWideLength, LanveNor.Properties.Resources.rabel_purple);

                if ((eLabelState & (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.LABELNONE) != 0)
                    DrawIcon(g, font, iMarginY, ref bCommaFlg, ref bEndOF, ref fWideLength, LanveNor.Properties.Resources.rabel_off);
            }

            // File types are drawn as text labels in the fixed order X3F, X3I, TIFF, JPEG, DNG,
            // AVI, matching the flag order used by getFormatFilterString.
            if (((eFileState & 1u) != 0) && ((eFileState ^ (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.FILEALL) != 0))
            {
                ExistFlag = true;
                if ((eFileState & (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.X3F) != 0)
                    DrawStringText(g, font, iMarginY, ref bCommaFlg, ref bEndOF, ref fWideLength, "E_STR_THUMB_DISPLAY_FILTER_FILE_X3F");

                if ((eFileState & (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.X3I) != 0)
                    DrawStringText(g, font, iMarginY, ref bCommaFlg, ref bEndOF, ref fWideLength, "E_STR_THUMB_DISPLAY_FILTER_FILE_X3I");

                if ((eFileState & (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.TIFF) != 0)
                    DrawStringText(g, font, iMarginY, ref bCommaFlg, ref bEndOF, ref fWideLength, "E_STR_THUMB_DISPLAY_FILTER_FILE_TIFF");

                if ((eFileState & (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.JPG) != 0)
                    DrawStringText(g, font, iMarginY, ref bCommaFlg, ref bEndOF, ref fWideLength, "E_STR_THUMB_DISPLAY_FILTER_FILE_JPEG");

                if ((eFileState & (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.DNG) != 0)
                    DrawStringText(g, font, iMarginY, ref bCommaFlg, ref bEndOF, ref fWideLength, "E_STR_THUMB_DISPLAY_FILTER_FILE_DNG");

                if ((eFileState & (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.AVI) != 0)
                    DrawStringText(g, font, iMarginY, ref bCommaFlg, ref bEndOF, ref fWideLength, "E_STR_THUMB_DISPLAY_FILTER_FILE_AVI");
            }
            // With no active category, the single label tells the viewer that everything is shown.
            if (!ExistFlag)
            {
                DrawStringText(g, font, iMarginY, ref bCommaFlg, ref bEndOF, ref fWideLength, "E_STR_THUMB_DISP_ALL_IMG");
            }


            // Crops to the final x position. Each text item advances by its measured width minus
            // 2, and each icon by its full width. Example: a 60px title, two 16px icons and a 6px
            // comma give 58 + 16 + 4 + 16 = 94.
            System.Drawing.Rectangle rect = new System.Drawing.Rectangle(0, 0, (int)fWideLength, 25);
            // The returned image is the cropped clone; the font and Graphics are disposed only
            // after it has been taken.
            img = imgSource.Clone(rect, imgSource.PixelFormat);
            font.Dispose();
            g.Dispose();

            return img;
        }
        /// <summary>
        /// 文字列を描写する
        /// </summary>
        /// <param name="g">グラフィック</param>
        /// <param name="fnt">フォント</param>
        /// <param name="iMarginY">描写位置Y</param>
        /// <param name="isSeparator">区切りの判定</param>
        /// <param name="isEndOF">…判定</param>
        /// <param name="posX">描写位置</param>
        /// <param name="sID">文字ID</param>
        private static void DrawStringText(System.Drawing.Graphics g, System.Drawing.Font fnt, int iMarginY, ref bool isSeparator, ref bool isEndOF, ref float posX, string sID)
        {
            // Draws the text for string ID sID at posX; every text item in the filter image goes
            // through here. A missing string, or an ellipsis already drawn, makes the call do
            // nothing and leaves the flags and posX unchanged.
            LanveNor.Manager.PreferenceManager.StringTxtData st = null;
            st = Utility.GetStringTxt4Control(sID);
            if (st != null && !isEndOF)
            {
                // The width check comes before drawing, so an item starting at 379 is drawn in
                // full. The first call at or past 380 draws the ellipsis instead of its own text
                // and sets isEndOF, which stops every later call in both draw methods.
                if (posX >= mImageMaxWidth && !isEndOF)
                {
                    System.Drawing.Size recoords_EndOF = TextRenderer.MeasureText(mEndOF, fnt);
                    TextRenderer.DrawText(g, mEndOF, fnt, new System.Drawing.Rectangle((int)posX, iMarginY, recoords_EndOF.Width, recoords_EndOF.Height), System.Drawing.Color.White, TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter);
                    posX += recoords_EndOF.Width - 2;
                    isEndOF = true;
                    return;
                }
                // A comma goes before this item only when the previous call drew something. The
                // flag is cleared here and set again once the text is drawn.
                if (isSeparator)
                {
                    System.Drawing.Size recoords_separator = TextRenderer.MeasureText(mSeparator, fnt);
                    TextRenderer.DrawText(g, mSeparator, fnt, new System.Drawing.Rectangle((int)posX, iMarginY, recoords_separator.Width, recoords_separator.Height), System.Drawing.Color.White, TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter);
                    posX += recoords_separator.Width - 2;
                    isSeparator = false;
                }
                // The measured size gives both the drawing rectangle and the advance, so each text
                // occupies exactly its own box, placed at the top offset iMarginY.
                System.Drawing.Size recoords_text = TextRenderer.MeasureText(st.Text, fnt);
                TextRenderer.DrawText(g, st.Text, fnt, new System.Drawing.Rectangle((int)posX, iMarginY, recoords_text.Width, recoords_text.Height), System.Drawing.Color.White, TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter);
                // Advancing by width minus 2 overlaps neighbouring items by two pixels, trimming
                // the padding that TextRenderer.MeasureText includes around the text.
                posX += recoords_text.Width - 2;
                isSeparator = true;
            }
        }
        /// <summary>
        /// アイコンを描写する
        /// </summary>
        /// <param name="g">イメージ</param>
        /// <param name="fnt">フォント</param>
        /// <param name="iMarginY">描写位置Y</param>
        /// <param name="isSeparator">区切りの判定</param>
        /// <param name="isEndOF">…判定</param>
        /// <param name="posX">描写位置</param>
        /// <param name="img">描写対象イメージ</param>
        private static void DrawIcon(System.Drawing.Graphics g, System.Drawing.Font fnt, int iMarginY, ref bool isSeparator, ref bool isEndOF, ref float posX, System.Drawing.Image img)
        {
            System.Drawing.Size recoords;
            float marginY;
            // Same flow as DrawStringText, but the item is an image: a null image is ignored, and
            // nothing more is drawn once the ellipsis is out.
            if (img != null && !isEndOF)
            {
                if (posX >= mImageMaxWidth && !isEndOF)
                {
                    recoords = TextRenderer.MeasureText(mEndOF, fnt);
                    TextRenderer.DrawText(g, mEndOF, fnt, new System.Drawing.Rectangle((int)posX, iMarginY, recoords.Width, recoords.Height), System.Drawing.Color.White, TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter);
                    posX += recoords.Width - 2;
                    isEndOF = true;
                    return;
                }
                if (isSeparator)
                {
                    recoords = TextRenderer.MeasureText(mSeparator, fnt);
                    TextRenderer.DrawText(g, mSeparator, fnt, new System.Drawing.Rectangle((int)posX, iMarginY, recoords.Width, recoords.Height), System.Drawing.Color.White, TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter);
                    posX += recoords.Width - 2;
                    isSeparator = false;
                }
                // Centres the icon on the height of one line of text in the same font. For
                // example, a text height of 14 and an icon height of 10 give marginY 2, so the
                // icon top sits at iMarginY + 2. A taller icon makes marginY negative, and the
                // icon then rises above iMarginY.
                marginY = (TextRenderer.MeasureText(mSeparator, fnt).Height - img.Height) / 2.0f;
                g.DrawImage(img, (int)posX, (int)marginY + iMarginY, img.Width, img.Height);
                // Icons advance by their full width, unlike text, which advances by its width
                // minus 2.
                posX += img.Width;
                isSeparator = true;
            }
        }
        /// <summary>
        /// ViewFormatStateFilterImage の ToolTip の内容を作成する
        /// </summary>
        /// <returns>ToolTip の内容</returns>
        public static string getViewFormatStateFilterTooltip()
        {
            // tooltip gathers a single flowing version of the text, while strMark to strFile each
            // gather one padded line per category. The return value is built from strTitle, strAll
            // and those lines.
            string tooltip = "";
            string separator = "\r\n";
            string detailSeparator = mSeparator;
            LanveNor.Manager.PreferenceManager.StringTxtData st = null;
            int nMaxLength = 0;
            bool ExistFlag = false;
            st = Utility.GetStringTxt4Control("E_STR_TOOLCHIP_FILTER_SETTING");
            if (st != null)
            {
                tooltip += st.Text;
            }
            LanveNor.Manager.PreferenceManager.StringTxtData st_title_mark = Utility.GetStringTxt4Control("E_STR_TOOLCHIP_FILTER_MARK");
            // Title widths are measured in bytes under code page 932 rather than in characters; a
            // missing title counts as 0.
            int len = (st_title_mark != null) ? Encoding.GetEncoding(932).GetByteCount(st_title_mark.Text) : 0;
            // nMaxLength becomes the largest title byte count among the categories that pass the
            // same active test as the image; inactive categories do not widen it.
            if ((((eMarkState & 1u) != 0) && ((eMarkState ^ (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.MARK_ALL) != 0))
                && nMaxLength < len)
                nMaxLength = len;
            LanveNor.Manager.PreferenceManager.StringTxtData st_title_mono = Utility.GetStringTxt4Control("E_STR_TOOLCHIP_FILTER_MONOCHROME");
            int len2 = (st_title_mono != null) ? Encoding.GetEncoding(932).GetByteCount(st_title_mono.Text) : 0;
            if ((((eMonoState & 1u) != 0) && ((eMonoState ^ (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.MONO_ALL) != 0))
                && nMaxLength < len2)
                nMaxLength = len2;
            LanveNor.Manager.PreferenceManager.StringTxtData st_title_lock = Utility.GetStringTxt4Control("E_STR_TOOLCHIP_FILTER_LOCK");
            int len3 = (st_title_lock != null) ? Encoding.GetEncoding(932).GetByteCount(st_title_lock.Text) : 0;
            if ((((eLockState & 1u) != 0) && ((eLockState ^ (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.LOCK_ALL) != 0))
                && nMaxLength < len3)
                nMaxLength = len3;
            LanveNor.Manager.PreferenceManager.StringTxtData st_title_rate = Utility.GetStringTxt4Control("E_STR_TOOLCHIP_FILTER_RATING");
            int len4 = (st_title_rate != null) ? Encoding.GetEncoding(932).GetByteCount(st_title_rate.Text) : 0;
            if ((((eRateState & 1u) != 0) && ((eRateState ^ (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.RATEALL) != 0))
                && nMaxLength < len4)
                nMaxLength = len4;
            LanveNor.Manager.PreferenceManager.StringTxtData st_title_label = Utility.GetStringTxt4Control("E_STR_TOOLCHIP_FILTER_LABEL");
            int len5 = (st_title_label != null) ? Encoding.GetEncoding(932).GetByteCount(st_title_label.Text) : 0;
            if ((((eLabelState & 1u) != 0) && ((eLabelState ^ (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.LABELALL) != 0))
                && nMaxLength < len5)
                nMaxLength = len5;
            LanveNor.Manager.PreferenceManager.StringTxtData st_title_file = Utility.GetStringTxt4Control("E_STR_TOOLCHIP_FILTER_FILE");
            int len6 = (st_title_file != null) ? Encoding.GetEncoding(932).GetByteCount(st_title_file.Text) : 0;
            if ((((eFileState & 1u) != 0) && ((eFileState ^ (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.FILEALL) != 0))
                && nMaxLength < len6)
                nMaxLength = len6;
            // Adds 2 to the maximum, so every active title gets at least some padding. Example:
            // active titles of 4 and 6 bytes give nMaxLength 8, and pads of (8-4)/2 = 2 and
            // (8-6)/2 = 1.
            nMaxLength += 2;
            // An inactive category whose title is longer than nMaxLength gets a negative pad. Its
            // padding loop then runs zero times, and its line is never added to the result.
            int MARK_PAD = (nMaxLength - len) / 2;
            int MONO_PAD = (nMaxLength - len2) / 2;
            int LOCK_PAD = (nMaxLength - len3) / 2;
            int RATE_PAD = (nMaxLength - len4) / 2;
            int LABEL_PAD = (nMaxLength - len5) / 2;
            int FILE_PAD = (nMaxLength - len6) / 2;
            int nPad = 0;

            // strTitle comes from the E_STR_TOOLCHIP_FILTER_SETTING lookup above, before st is
            // reused for the detail strings below.
            string strTitle = st.Text;
            string strAll = "";
            string strMark = st_title_mark.Text;
            string strMono = st_title_mono.Text;
            string strLock = st_title_lock.Text;
            string strRate = st_title_rate.Text;
            string strLabel = st_title_label.Text;
            string strFile = st_title_file.Text;

            // Each title is followed by its pad count of full-width spaces, so detail text lines
            // up after titles of different byte widths.
            for (nPad = 0; nPad < MARK_PAD; nPad++)
            {
                strMark += "　";
            }
            for (nPad = 0; nPad < MONO_PAD; nPad++)
            {
                strMono += "　";
            }
            for (nPad = 0; nPad < LOCK_PAD; nPad++)
            {
                strLock += "　";
            }
            for (nPad = 0; nPad < RATE_PAD; nPad++)
            {
                strRate += "　";
            }
            for (nPad = 0; nPad < LABEL_PAD; nPad++)
            {
                strLabel += "　";
            }
            for (nPad = 0; nPad < FILE_PAD; nPad++)
            {
                strFile += "　";
            }

            // These flags only record which categories were active, and so decide which lines
            // appear in the returned text.
            bool isFirstMark = false;
            bool isFirstMono = false;
            bool isFirstLock = false;
            bool isFirstRate = false;
            bool isFirstLabel = false;
            bool isFirstFile = false;


            // eMarkState
            if (((eMarkState & 1u) != 0) && ((eMarkState ^ (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.MARK_ALL) != 0))
            {
                ExistFlag = true;
                if (tooltip.Length > 0)
                    tooltip += separator;
                // For mark, mono and lock the tab count is the byte gap divided by 4, e.g. (8-4)/4
                // = 1 tab, while a gap of 2 gives none. The gap is at least 2 here, because
                // nMaxLength covers this active title, so PadRight always gets a valid width.
                tooltip += ((st_title_mark != null) ? st_title_mark.Text : string.Empty) + string.Empty.PadRight((nMaxLength - len) / 4, '\t');
                // The ON and OFF texts are appended one after the other with no separator, so a
                // word with both flags set shows both texts run together.
                if ((eMarkState & (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.MARK) != 0)
                {
                    st = Utility.GetStringTxt4Control("E_STR_TOOLCHIP_FILTER_MARK_ON");
                    if (st != null) tooltip += st.Text;
                    if (st != null) strMark += st.Text;
                }
                if ((eMarkState & (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.NON_MARK) != 0)
                {
                    st = Utility.GetStringTxt4Control("E_STR_TOOLCHIP_FILTER_MARK_OFF");
                    if (st != null) tooltip += st.Text;
                    if (st != null) strMark += st.Text;
                }
                isFirstMark = true;
            }
            // eMonoState
            if (((eMonoState & 1u) != 0) && ((eMonoState ^ (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.MONO_ALL) != 0))
            {
                // Mono uses the same title-plus-tabs layout and the same back-to-back ON/OFF texts
                // as the mark block.
                ExistFlag = true;
                if (tooltip.Length > 0)
                    tooltip += separator;
                tooltip += ((st_title_mono != null) ? st_title_mono.Text : string.Empty) + string.Empty.PadRight((nMaxLength - len2) / 4, '\t');
                if ((eMonoState & (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.MONO) != 0)
                {
                    st = Utility.GetStringTxt4Control("E_STR_TOOLCHIP_FILTER_MONOCHROME_ON");
                    if (st != null) tooltip += st.Text;
                    if (st != null) strMono += st.Text;
                }
                if ((eMonoState & (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.NON_MONO) != 0)
                {
                    st = Utility.GetStringTxt4Control("E_STR_TOOLCHIP_FILTER_MONOCHROME_OFF");
                    if (st != null) tooltip += st.Text;
                    if (st != null) strMono += st.Text;
                }
                isFirstMono = true;
            }
            // eLockState
            if (((eLockState & 1u) != 0) && ((eLockState ^ (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.LOCK_ALL) != 0))
            {
                // Lock follows the mark and mono layout exactly, ending by flagging its line for
                // the returned text.
                ExistFlag = true;
                if (tooltip.Length > 0)
                    tooltip += separator;
                tooltip += ((st_title_lock != null) ? st_title_lock.Text : string.Empty) + string.Empty.PadRight((nMaxLength - len3) / 4, '\t');
                if ((eLockState & (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.LOCK) != 0)
                {
                    st = Utility.GetStringTxt4Control("E_STR_TOOLCHIP_FILTER_LOCK_ON");
                    if (st != null) tooltip += st.Text;
                    if (st != null) strLock += st.Text;
                }
                if ((eLockState & (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.NON_LOCK) != 0)
                {
                    st = Utility.GetStringTxt4Control("E_STR_TOOLCHIP_FILTER_LOCK_OFF");
                    if (st != null) tooltip += st.Text;
                    if (st != null) strLock += st.Text;
                }
                isFirstLock = true;
            }

            // eRateState
            if (((eRateState & 1u) != 0) && ((eRateState ^ (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.RATEALL) != 0))
            {
                ExistFlag = true;
                if (tooltip.Length > 0)
                    tooltip += separator;
                // Rating, label and file lines pad with one tab per byte of difference, e.g. 8-4 =
                // 4 tabs, rather than the divide-by-4 used for mark, mono and lock.
                tooltip += ((st_title_rate != null) ? st_title_rate.Text : string.Empty) + string.Empty.PadRight((nMaxLength - len4), '\t');
                // existFlag is local to this block and puts detailSeparator only between
                // consecutive entries. For example, RATENONE and RATE3 set give the none text, a
                // comma, then the three text.
                bool existFlag = false;

                if ((eRateState & (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.RATENONE) != 0)
                {
                    if (existFlag)
                        strRate += detailSeparator;
                    if (existFlag)
                        tooltip += detailSeparator;
                    st = Utility.GetStringTxt4Control("E_STR_TOOLCHIP_FILTER_RATING_NONE");
                    if (st != null)
                        tooltip += st.Text;
                    if (st != null)
                        strRate += st.Text;
                    existFlag = true;
                }
                if ((eRateState & (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.RATE1) != 0)
                {
                    if (existFlag)
                        strRate += detailSeparator;
                    if (existFlag)
                        tooltip += detailSeparator;
                    st = Utility.GetStringTxt4Control("E_STR_TOOLCHIP_FILTER_RATING_ONE");
                    if (st != null)
                        tooltip += st.Text;
                    if (st != null)
                        strRate += st.Text;
                    existFlag = true;
                }
                if ((eRateState & (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.RATE2) != 0)
                {
                    if (existFlag)
                        strRate += detailSeparator;
                    if (existFlag)
                        tooltip += detailSeparator;
                    st = Utility.GetStringTxt4Control("E_STR_TOOLCHIP_FILTER_RATING_TWO");
                    if (st != null)
                        tooltip += st.Text;
                    if (st != null)
                        strRate += st.Text;
                    existFlag = true;
                }
                if ((eRateState & (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.RATE3) != 0)
                {
                    if (existFlag)
                        strRate += detailSeparator;
                    if (existFlag)
                        tooltip += detailSeparator;
                    st = Utility.GetStringTxt4Control("E_STR_TOOLCHIP_FILTER_RATING_THREE");
                    if (st != null)
                        tooltip += st.Text;
                    if (st != null)
                        strRate += st.Text;
                    existFlag = true;
                }
                if ((eRateState & (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.RATE4) != 0)
                {
                    if (existFlag)
                        strRate += detailSeparator;
                    if (existFlag)
                        tooltip += detailSeparator;
                    st = Utility.GetStringTxt4Control("E_STR_TOOLCHIP_FILTER_RATING_FOUR");
                    if (st != null)
                        tooltip += st.Text;
                    if (st != null)
                        strRate += st.Text;
                    existFlag = true;
                }
                if ((eRateState & (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.RATE5) != 0)
                {
                    if (existFlag)
                        strRate += detailSeparator;
                    if (existFlag)
                        tooltip += detailSeparator;
                    // The two appends run in the other order here; this changes neither string,
                    // because each goes to its own variable.
                    st = Utility.GetStringTxt4Control("E_STR_TOOLCHIP_FILTER_RATING_FIVE");
                    if (st != null)
                        strRate += st.Text;
                    if (st != null)
                        tooltip += st.Text;
                    existFlag = true;
                }
                isFirstRate = true;
            }
            // eLabelState
            if (((eLabelState & 1u) != 0) && ((eLabelState ^ (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.LABELALL) != 0))
            {
                ExistFlag = true;
                if (tooltip.Length > 0)
                    tooltip += separator;
                // Labels use the full tab padding and the same comma-between-entries rule as
                // ratings, in the order red, yellow, green, blue, purple, none.
                tooltip += ((st_title_label != null) ? st_title_label.Text : string.Empty) + string.Empty.PadRight((nMaxLength - len5), '\t');
                bool existFlag = false;
                if ((eLabelState & (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.LABELRED) != 0)
                {
                    if (existFlag)
                        strLabel += detailSeparator;
                    if (existFlag)
                        tooltip += detailSeparator;
                    st = Utility.GetStringTxt4Control("E_STR_TOOLCHIP_FILTER_LABEL_RED");
                    if (st != null)
                        tooltip += st.Text;
                    if (st != null)
                        strLabel += st.Text;
                    existFlag = true;
                }
                if ((eLabelState & (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.LABELYELLOW) != 0)
                {
                    if (existFlag)
                        strLabel += detailSeparator;
                    if (existFlag)
                        tooltip += detailSeparator;
                    st = Utility.GetStringTxt4Control("E_STR_TOOLCHIP_FILTER_LABEL_YELLOW");
                    if (st != null)
                        tooltip += st.Text;
                    if (st != null)
                        strLabel += st.Text;
                    existFlag = true;
                }
                if ((eLabelState & (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.LABELGREEN) != 0)
                {
                    if (existFlag)
                        strLabel += detailSeparator;
                    if (existFlag)
                        tooltip += detailSeparator;
                    st = Utility.GetStringTxt4Control("E_STR_TOOLCHIP_FILTER_LABEL_GREEN");
                    if (st != null)
                        tooltip += st.Text;
                    if (st != null)
                        strLabel += st.Text;
                    existFlag = true;
                }
                if ((eLabelState & (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.LABELBLUE) != 0)
                {
                    if (existFlag)
                        strLabel += detailSeparator;
                    if (existFlag)
                        tooltip += detailSeparator;
                    st = Utility.GetStringTxt4Control("E_STR_TOOLCHIP_FILTER_LABEL_BLUE");
                    if (st != null)
                        tooltip += st.Text;
                    if (st != null)
                        strLabel += st.Text;
                    existFlag = true;
                }
                if ((eLabelState & (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.LABELPURPLE) != 0)
                {
                    if (existFlag)
                        strLabel += detailSeparator;
                    if (existFlag)
                        tooltip += detailSeparator;
                    st = Utility.GetStringTxt4Control("E_STR_TOOLCHIP_FILTER_LABEL_PURPLE");
                    if (st != null)
                        tooltip += st.Text;
                    if (st != null)
                        strLabel += st.Text;
                    existFlag = true;
                }
                if ((eLabelState & (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.LABELNONE) != 0)
                {
                    if (existFlag)
                        strLabel += detailSeparator;
                    if (existFlag)
                        tooltip += detailSeparator;
                    st = Utility.GetStringTxt4Control("E_STR_TOOLCHIP_FILTER_LABEL_NONE");
                    if (st != null)
                        tooltip += st.Text;
                    if (st != null)
                        strLabel += st.Text;
                    existFlag = true;
                }
                isFirstLabel = true;
            }
            // eFileState
            if (((eFileState & 1u) != 0) && ((eFileState ^ (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.FILEALL) != 0))
            {
                ExistFlag = true;
                if (tooltip.Length > 0)
                    tooltip += separator;
                // File types use the full tab padding and comma rule, in the order X3F, X3I, TIFF,
                // JPEG, DNG, AVI.
                tooltip += ((st_title_file != null) ? st_title_file.Text : string.Empty) + string.Empty.PadRight((nMaxLength - len6), '\t');
                bool existFlag = false;
                if ((eFileState & (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.X3F) != 0)
                {
                    if (existFlag)
                        strFile += detailSeparator;
                    if (existFlag)
                        tooltip += detailSeparator;
                    st = Utility.GetStringTxt4Control("E_STR_TOOLCHIP_FILTER_FILE_X3F");
                    if (st != null)
                        tooltip += st.Text;
                    if (st != null)
                        strFile += st.Text;
                    existFlag = true;
                }
                if ((eFileState & (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.X3I) != 0)
                {
                    if (existFlag)
                        strFile += detailSeparator;
                    if (existFlag)
                        tooltip += detailSeparator;
                    st = Utility.GetStringTxt4Control("E_STR_TOOLCHIP_FILTER_FILE_X3I");
                    if (st != null)
                        tooltip += st.Text;
                    if (st != null)
                        strFile += st.Text;
                    existFlag = true;
                }
                if ((eFileState & (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.TIFF) != 0)
                {
                    if (existFlag)
                        strFile += detailSeparator;
                    if (existFlag)
                        tooltip += detailSeparator;
                    st = Utility.GetStringTxt4Control("E_STR_TOOLCHIP_FILTER_FILE_TIFF");
                    if (st != null)
                        strFile += st.Text;
                    if (st != null)
                        tooltip += st.Text;
                    existFlag = true;
                }
                if ((eFileState & (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.JPG) != 0)
                {
                    if (existFlag)
                        strFile += detailSeparator;
                    if (existFlag)
                        tooltip += detailSeparator;
                    st = Utility.GetStringTxt4Control("E_STR_TOOLCHIP_FILTER_FILE_JPEG");
                    if (st != null)
                        tooltip += st.Text;
                    if (st != null)
                        strFile += st.Text;
                    existFlag = true;
                }
                if ((eFileState & (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.DNG) != 0)
                {
                    if (existFlag)
                        strFile += detailSeparator;
                    if (existFlag)
                        tooltip += detailSeparator;
                    st = Utility.GetStringTxt4Control("E_STR_TOOLCHIP_FILTER_FILE_DNG");
                    if (st != null)
                        tooltip += st.Text;
                    if (st != null)
                        strFile += st.Text;
                    existFlag = true;
                }
                if ((eFileState & (uint)BRIREREL_DEFINE.BRIREREL_THUMB_DISP_FLAG.AVI) != 0)
                {
                    if (existFlag)
                        strFile += detailSeparator;
                    if (existFlag)
                        tooltip += detailSeparator;
                    st = Utility.GetStringTxt4Control("E_STR_TOOLCHIP_FILTER_FILE_AVI");
                    if (st != null)
                        tooltip += st.Text;
                    if (st != null)
                        strFile += st.Text;
                    existFlag = true;
                }
                isFirstFile = true;
            }
            // When no category is active, the all text goes into strAll. The return below uses
            // title plus strAll only if that text is longer than one character; otherwise every
            // line flag is false and the result is just the title.
            if (!ExistFlag)
            {
                st = Utility.GetStringTxt4Control("E_STR_TOOLCHIP_FILTER_ALL");
                if (st != null)
                    tooltip += st.Text;
                if (st != null)
                    strAll += st.Text;
            }

            //簡易表示するのか？
            if (strAll.Length > 1)
                return strTitle + strAll;
            else
            {
                // Builds the result from the title plus a CRLF and that category's padded line for
                // each active category, in the order mark, mono, lock, rating, label, file.
                // Example: only mark active with MARK set gives title + "\r\n" + mark title + pad
                // spaces + ON text.
                string strRetTolTip = strTitle;

                //Mark
                if (isFirstMark)
                    strRetTolTip += separator + strMark;

                //Mono
                if (isFirstMono)
                    strRetTolTip += separator + strMono;

                //Lock
                if (isFirstLock)
                    strRetTolTip += separator + strLock;

                //Rate
                if (isFirstRate)
                    strRetTolTip += separator + strRate;

                //Label
                if (isFirstLabel)
                    strRetTolTip += separator + strLabel;

                //File
                if (isFirstFile)
                    strRetTolTip += separator + strFile;

                return strRetTolTip;
            }
        }
    }
}
