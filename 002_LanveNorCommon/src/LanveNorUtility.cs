/*
 * Gathers static helpers shared by several applications: file-extension filters, a binding to the
 * shell's file-operation call, name and enum conversions for colour modes and white balance
 * presets, a timestamped log writer, aspect-ratio and crop-position lookups against the size
 * tables in Const, locale-aware number parsing and a guarded file replacement. All state is
 * static. The log file names and a ReaderWriterLock tie InitLog to StartLogServerDefalutSetting
 * and LogServerStopEventHandler. The cached decimal separators are shared by floatParse and
 * doubleParse, and the watcher must be handed in through Watcher before EnableWatcher or
 * DisableWatcher runs. The crop helpers work in pairs: getCropPosFromAspectRate* index a table to
 * turn a setting into a left/top/right/bottom rectangle, and the getAspectRateFrom* methods search
 * the same tables to turn a rectangle back into the index, and so the setting, where it sits.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Diagnostics;

namespace LanveNor.Common
{
    /// <summary>
    /// DORTANEX PhotoPro Utility Common Functions Class
    /// </summary>
    public class LanveNorUtility
    {
        /// <summary>
        /// Watcher handed in through the Watcher setter; it must be set before EnableWatcher or
        /// DisableWatcher is called, because both read it directly.
        /// </summary>
        private static System.IO.FileSystemWatcher m_Watcher = null;

        /// <summary>
        /// Current process, fetched on the first designerCheck call and kept for every later call.
        /// </summary>
        private static Process m_hProcess = null;

        /// <summary>
        /// Init log file name fixed by the first InitLog call with isSave false; it stays the same
        /// until StartLogServerDefalutSetting sets it back to null.
        /// </summary>
        public static String m_LogName = null;
        /// <summary>
        /// Save log file name fixed by the first InitLog call with isSave true; once it is
        /// non-null, InitLog writes every line to it, whatever isSave is.
        /// </summary>
        public static String m_LogNameSave = null;

        /// <summary>
        /// log file exclusive
        /// </summary>
        static ReaderWriterLock rwl = new ReaderWriterLock();
        /// <summary>
        /// Process-name prefix used in the log folder path, and by designerCheck, which returns
        /// false for a process whose name starts with it.
        /// </summary>
        public static class ExeProcessname
        {
            public static String sExeProcessName
            {
                get { return "LanveNor6"; }
            }
        }
        /// <summary>
        /// Extensions with a leading dot, and wildcard patterns for directory searches. Each array
        /// property builds a new array on every call, so a caller may change its copy without
        /// affecting others. sFilterPicture covers jpg, jpeg, tiff, tif, x3f and x3i, and
        /// sFilterAll adds avi and dng; only sFilterJpg lists *.jpe.
        /// </summary>
        public static class ExtentionName
        {
            public static String sJPG
            {
                get { return ".jpg"; }
            }
            public static String sJPEG
            {
                get { return ".jpeg"; }
            }
            public static String sJPE
            {
                get { return ".jpe"; }
            }
            public static String sTIF
            {
                get { return ".tif"; }
            }
            public static String sTIFF
            {
                get { return ".tiff"; }
            }
            public static String sX3F
            {
                get { return ".x3f"; }
            }
            public static String sX3I
            {
                get { return ".x3i"; }
            }
            public static String sAVI
            {
                get { return ".avi"; }
            }
            public static String sDNG
            {
                get { return ".dng"; }
            }

            public static String[] sFilterJpg
            {
                get { return new string[] { "*.jpg", "*.jpeg", "*.jpe" }; }
            }
            public static String[] sFilterTif
            {
                get { return new string[] { "*.tif", "*.tiff" }; }
            }
            public static String[] sFilterX3f
            {
                get { return new string[] { "*.x3f" }; }
            }
            public static String[] sFilterX3i
            {
                get { return new string[] { "*.x3i" }; }
            }
            public static String[] sFilterPicture
            {
                get { return new string[] { "*.jpg", "*.jpeg", "*.tiff", "*.tif", "*.x3f", "*.x3i" }; }
            }
            public static String[] sFilterAll
            {
                get { return new string[] { "*.jpg", "*.jpeg", "*.tiff", "*.tif", "*.x3f", "*.avi", "*.x3i", "*.dng" }; }
            }
        }
        /// <summary>
        /// Regular-expression alternatives that match file names by their ending. Each extension
        /// appears in an all-lower and an all-upper form and is anchored with $. sFilterPicture
        /// joins the jpg, tif, x3f and x3i groups, and sFilterAll adds the dng and avi groups.
        /// </summary>
        public static class FilterExtensionString
        {
            public static String sFilterJpg
            {
                get { return ".*.jpg$|.*.JPG$|.*.jpeg$|.*.JPEG$|.*.jpe$|.*.JPE$"; }
            }
            public static String sFilterTif
            {
                get { return ".*.tif$|.*.TIF$|.*.tiff$|.*.TIFF$"; }
            }
            public static String sFilterX3f
            {
                get { return ".*.x3f$|.*.X3F$"; }
            }
            public static String sFilterX3i
            {
                get { return ".*.x3i$|.*.X3I$"; }
            }
            public static String sFilterPicture
            {
                get { return ".*.jpg$|.*.JPG$|.*.jpeg$|.*.JPEG$|.*.jpe$|.*.JPE$|.*.tif$|.*.TIF$|.*.tiff$|.*.TIFF$|.*.x3f$|.*.X3F$|.*.x3i$|.*.X3I$"; }
            }
            public static String sFilterAll
            {
                get { return ".*.jpg$|.*.JPG$|.*.jpeg$|.*.JPEG$|.*.jpe$|.*.JPE$|.*.tif$|.*.TIF$|.*.tiff$|.*.TIFF$|.*.x3f$|.*.X3F$|.*.x3i$|.*.X3I$|.*.dng$|.*.DNG$|.*.avi$|.*.AVI$"; }
            }
            public static String sFilterDNG
            {
                get { return ".*.dng$|.*.DNG$"; }
            }
            public static String sFilterAVI
            {
                get { return ".*.avi$|.*.AVI$"; }
            }
        }

        /// <summary>
        /// Operation codes for the wFunc field of SHFILEOPSTRUCT; the uint base makes the
        /// marshalled field four bytes wide.
        /// </summary>
        public enum FOFunc : uint
        {
            FO_MOVE = 0x0001,
            FO_COPY = 0x0002,
            FO_DELETE = 0x0003,
            FO_RENAME = 0x0004
        }

        /// <summary>
        /// Bit flags combined with | into fFlags; the ushort base makes the marshalled field two
        /// bytes wide, the width of the native flags word.
        /// </summary>
        [Flags]
        public enum FOFlags : ushort
        {
            /// <summary>
            /// 指定された複数のファイルを、ファイル単位で確認・処理します。
            /// </summary>
            FOF_MULTIDESTFILES = 0x0001,
            /// <summary>
            /// マウスのカーソルをビジー状態にして、ユーザーがファイル処理の進行状況を
            /// 確認できるようにします。
            /// </summary>
            FOF_CONFIRMMOUSE = 0x0002,
            /// <summary>
            /// ファイル処理の進行状況を示すダイアログ ボックスの表示を抑止します。
            /// FOF_SIMPLEPROGRESS フラグと併用すると、ステータス ウィンドウに、処理
            /// 対象のファイルの文字アニメーションを表示します。
            /// </summary>
            FOF_SILENT = 0x0004,
            /// <summary>
            /// ファイルの名称変更の確認がない状態で、ファイル名が名称変更されます。
            /// </summary>
            FOF_RENAMEONCOLLISION = 0x0008,
            /// <summary>
            /// Yes To All ダイアログボックスの表示を抑止します。ユーザーが [全てはい]
            /// ボタンをクリックしたものとして処理されます。
            /// </summary>
            FOF_NOCONFIRMATION = 0x0010,
            /// <summary>
            /// 削除ファイルの一覧を作成します。アプリケーションは、シェルが作成した
            /// 削除済みファイルの名前を取得できます。名前を取得するには、SHFILEOPSTRUCT
            /// 構造体の hNameMappings メンバ変数を使用します。
            /// </summary>
            FOF_WANTMAPPINGHANDLE = 0x0020,
            /// <summary>
            /// 規定の操作を実行したときに削除するために、指定したファイルをごみ箱に
            /// 移動します。
            /// </summary>
            FOF_ALLOWUNDO = 0x0040,
            /// <summary>
            /// 指定されたファイル名パターンがワイルドカード「*.*」の場合、ディレクトリを
            /// 処理しません。
            /// </summary>
            FOF_FILESONLY = 0x0080,
            /// <summary>
            /// ファイルの名前を正確に示さない、進行状況ダイアログ ボックスを表示します。
            /// </summary>
            FOF_SIMPLEPROGRESS = 0x0100,
            /// <summary>
            /// ダイアログ ボックスとして、ディレクトリを作成する既知のフォルダを表示
            /// しません。Windows Vista では効果はありません。
            /// </summary>
            FOF_NOCONFIRMMKDIR = 0x0200,
            /// <summary>
            /// 発生したエラーを報告するダイアログ ボックスの表示を抑止します。
            /// </summary>
            FOF_NOERRORUI = 0x0400,
            /// <summary>
            /// ファイルのセキュリティ属性をコピー先ファイルにコピーしません。コピー
            /// 先ファイルには、コピー先フォルダのセキュリティ属性が適用されます。この
            /// フラグを指定しない場合、FOF_NOINHERITSECURITY フラグが有効な場合を除き、
            /// コピー先フォルダからの継承可能属性は適用されません。
            /// </summary>
            FOF_NOCOPYSECURITYATTRIBS = 0x0800,
            /// <summary>
            /// フォルダのすべてのファイルをコピーしません。ファイルのみがコピーされま
            /// す。ただし、*.* の指定はディレクトリの削除を許可するため、FOF_NORECURSION
            /// メッセージは無視され、指定したディレクトリは削除されます。
            /// </summary>
            FOF_NORECURSION = 0x1000,
            /// <summary>
            /// pFrom パラメータの中のファイル名は、pTo パラメータで指定されたディレクトリに連結
            /// された各ファイルとは別に扱われるように変更されます。
            /// </summary>
            FOF_NO_CONNECTED_ELEMENTS = 0x2000,
            /// <summary>
            /// ファイルを削除するとき、ファイルをごみ箱に移動しないで削除する場合に、ごみ箱へ
            /// 移動せずに削除するという確認ダイアログを表示します。
            /// </summary>
            FOF_WANTNUKEWARNING = 0x4000,
            /// <summary>
            /// ファイル操作に際して、再記述ポイントを処理しません。
            /// </summary>
            FOF_NORECURSEREPARSE = 0x8000
        }

        /// <summary>
        /// Managed mirror of the shell's file-operation structure, passed by ref to
        /// SHFileOperation. Sequential layout marshals the fields in declaration order, so their
        /// order and types must match the native structure, and the strings go out as UTF-16
        /// pointers.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct SHFILEOPSTRUCT
        {
            public IntPtr hwnd;
            public FOFunc wFunc;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string pFrom;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string pTo;
            public FOFlags fFlags;
            /// <summary>
            /// By default a Boolean struct field marshals as a four-byte Win32 BOOL.
            /// </summary>
            public Boolean fAnyOperationsAborted;
            public IntPtr hNameMappings;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string lpszProgressTitle;
        }
        /// <summary>
        /// Shell32 entry point that copies, moves, deletes or renames as the structure describes;
        /// it returns zero on success and non-zero otherwise.
        /// </summary>
        [DllImportAttribute("Shell32.dll", CharSet = CharSet.Unicode)]
        public static extern int SHFileOperation(ref SHFILEOPSTRUCT lpFileOp);

        /// <summary>
        /// Guards m_isMainProgressBarShowing so that isMainProgressBarShowing can read and write
        /// the flag from different threads.
        /// </summary>
        private static object m_MainProgressLock = new object();

        public static Boolean isMainProgressBarShowing
        {
            get
            {
                Boolean value = false;
                lock (m_MainProgressLock)
                {
                    value = m_isMainProgressBarShowing;
                }
                return value;
            }
            set
            {
                lock (m_MainProgressLock)
                {
                    m_isMainProgressBarShowing = value;
                }
            }
        }

        /// <summary>
        /// OS architect 32 bit or 64 bit
        /// </summary>
        public static uint iOsArchitect { get; set; }
        /// <summary>
        /// RAM max size
        /// </summary>
        public static ulong ulMemMaxSize { get; set; }

        /// <summary>
        /// Decimal separator of the current culture and the other separator. They are found on the
        /// first floatParse or doubleParse call and shared by both methods; an empty value means
        /// they have not been detected yet.
        /// </summary>
        private static String m_strPointCurrent = String.Empty;
        private static String m_strPointNotCurrent = String.Empty;

        /// <summary>
        /// Backing field for isMainProgressBarShowing; read or write it only while holding
        /// m_MainProgressLock.
        /// </summary>
        private static Boolean m_isMainProgressBarShowing = false;

        private static String m_WarnTmpPath = null;
        public static String WarnTmpPath
        {
            get
            {
                return m_WarnTmpPath;
            }
            set
            {
                m_WarnTmpPath = value;
            }
        }

        private static String m_OrgTmpPath = null;
        public static String OrgTmpPath
        {
            get
            {
                return m_OrgTmpPath;
            }
            set
            {
                m_OrgTmpPath = value;
            }
        }

        #region ConversionEnum

        /// <summary>
        /// Text name of a colour mode. Any mode without a case, E_COLOR_MODE_UNKNOWN included,
        /// gives an empty string; getEnumFromString_ColorMode reads the same names back.
        /// </summary>
        public static String getStringFromEnum_ColorMode(EColorMode mode)
        {
            String str = "";
            switch (mode)
            {
                case EColorMode.E_COLOR_MODE_STANDARD: str = "Standard"; break;
                case EColorMode.E_COLOR_MODE_VIVID: str = "Vivid"; break;
                case EColorMode.E_COLOR_MODE_NEUTRAL: str = "Neutral"; break;
                case EColorMode.E_COLOR_MODE_PORTRAIT: str = "Portrait"; break;
                case EColorMode.E_COLOR_MODE_LANDSCAPE: str = "Landscape"; break;
                case EColorMode.E_COLOR_MODE_FCBLUE: str = "FCBlue"; break;
                case EColorMode.E_COLOR_MODE_CINEMA: str = "Cinematic"; break;
                case EColorMode.E_COLOR_MODE_SUNSETRED: str = "SunsetRed"; break;
                case EColorMode.E_COLOR_MODE_FCGREEN: str = "FCGreen"; break;
                case EColorMode.E_COLOR_MODE_FCYELLOW: str = "FCYellow"; break;
            }
            return str;
        }
        /// <summary>
        /// Reverse of getStringFromEnum_ColorMode. The string switch matches exactly and
        /// case-sensitively, and null or any other text gives E_COLOR_MODE_UNKNOWN.
        /// </summary>
        public static EColorMode getEnumFromString_ColorMode(String mode)
        {
            EColorMode Mode = EColorMode.E_COLOR_MODE_UNKNOWN;
            switch (mode)
            {
                case "Standard": Mode = EColorMode.E_COLOR_MODE_STANDARD; break;
                case "Vivid": Mode = EColorMode.E_COLOR_MODE_VIVID; break;
                case "Neutral": Mode = EColorMode.E_COLOR_MODE_NEUTRAL; break;
                case "Portrait": Mode = EColorMode.E_COLOR_MODE_PORTRAIT; break;
                case "Landscape": Mode = EColorMode.E_COLOR_MODE_LANDSCAPE; break;
                case "FCBlue": Mode = EColorMode.E_COLOR_MODE_FCBLUE; break;
                case "Cinematic": Mode = EColorMode.E_COLOR_MODE_CINEMA; break;
                case "SunsetRed": Mode = EColorMode.E_COLOR_MODE_SUNSETRED; break;
                // Two spellings map to one mode, so "ForestGreen" read in comes back out as
                // "FCGreen" when it is turned into a string again.
                case "FCGreen": case "ForestGreen": Mode = EColorMode.E_COLOR_MODE_FCGREEN; break;
                case "FCYellow": Mode = EColorMode.E_COLOR_MODE_FCYELLOW; break;
            }

            return Mode;
        }
        /// <summary>
        /// Text name of a white balance preset; unlisted presets, E_WB_UNKNOWN included, give an
        /// empty string.
        /// </summary>
        public static String getStringFromEnum_WhiteBalancePreset(EWhiteBalancePreset Preset)
        {
            String str = "";
            switch (Preset)
            {
                case EWhiteBalancePreset.E_WB_DAYLIGHT: str = "Daylight"; break;
                case EWhiteBalancePreset.E_WB_SHADE: str = "Shade"; break;
                case EWhiteBalancePreset.E_WB_OVERCAST: str = "Overcast"; break;
                case EWhiteBalancePreset.E_WB_INCANDESCENT: str = "Incandescent"; break;
                case EWhiteBalancePreset.E_WB_FLUORESCENT: str = "Fluorescent"; break;
                case EWhiteBalancePreset.E_WB_FLASH: str = "Flash"; break;
                case EWhiteBalancePreset.E_WB_AUTO: str = "Auto"; break;
                case EWhiteBalancePreset.E_WB_MONOCHROME: str = "Monochrome"; break;
                case EWhiteBalancePreset.E_WB_CUSTOM: str = "Custom"; break;
                case EWhiteBalancePreset.E_WB_COLOR_TEMP: str = "ColorTemp"; break;
                // The only name with punctuation; the reverse lookup must match it character for
                // character, parentheses included.
                case EWhiteBalancePreset.E_WB_AUTO_LIGHT: str = "Auto(Natural)"; break;
            }
            return str;
        }
        /// <summary>
        /// Exact, case-sensitive reverse of getStringFromEnum_WhiteBalancePreset: "auto" in lower
        /// case, null or any other text gives E_WB_UNKNOWN.
        /// </summary>
        public static EWhiteBalancePreset getEnumFromString_WhiteBalancePreset(String Preset)
        {
            EWhiteBalancePreset setEWhiteBalancePreset = EWhiteBalancePreset.E_WB_UNKNOWN;
            switch (Preset)
            {
                case "Daylight": setEWhiteBalancePreset = EWhiteBalancePreset.E_WB_DAYLIGHT; break;
                case "Shade": setEWhiteBalancePreset = EWhiteBalancePreset.E_WB_SHADE; break;
                case "Overcast": setEWhiteBalancePreset = EWhiteBalancePreset.E_WB_OVERCAST; break;
                case "Incandescent": setEWhiteBalancePreset = EWhiteBalancePreset.E_WB_INCANDESCENT; break;
                case "Fluorescent": setEWhiteBalancePreset = EWhiteBalancePreset.E_WB_FLUORESCENT; break;
                case "Flash": setEWhiteBalancePreset = EWhiteBalancePreset.E_WB_FLASH; break;
                case "Auto": setEWhiteBalancePreset = EWhiteBalancePreset.E_WB_AUTO; break;
                case "Monochrome": setEWhiteBalancePreset = EWhiteBalancePreset.E_WB_MONOCHROME; break;
                case "Custom": setEWhiteBalancePreset = EWhiteBalancePreset.E_WB_CUSTOM; break;
                case "ColorTemp": setEWhiteBalancePreset = EWhiteBalancePreset.E_WB_COLOR_TEMP; break;
                case "Auto(Natural)": setEWhiteBalancePreset = EWhiteBalancePreset.E_WB_AUTO_LIGHT; break;
            }
            return setEWhiteBalancePreset;
        }

        #endregion

        //////////////////////////////////////////////////////////////////////
        ////  log
        //////////////////////////////////////////////////////////////////////
        public static void Log()
        {
            StackFrame sf = new StackTrace(true).GetFrame(1);
            MethodBase methodBase = sf.GetMethod();
            int iNowThreadID = Thread.CurrentThread.ManagedThreadId;
        }
        public static void Log(String str, Boolean isSave = false)
        {
        }
        /// <summary>
        /// Appends one line to the current log file, prefixed with the time, thread id and the
        /// caller's source file, line and method. The first call of each kind fixes a timestamped
        /// file name that later calls keep using. Writes are serialised through rwl, and any
        /// failure, including a lock wait over 500 ms, silently drops the line.
        /// </summary>
        public static void InitLog(String str, Boolean isSave = false)
        {
            // Frame 1 is the method that called InitLog. Its file name and line are filled in only
            // when debug symbols are available; without them the file part comes out empty and the
            // line number is 0.
            StackFrame sf = new StackTrace(true).GetFrame(1);

            MethodBase methodBase = sf.GetMethod();
            int iNowThreadID = Thread.CurrentThread.ManagedThreadId;

            // Null or empty text is logged as an empty message after the prefix.
            if (str == null || str == "")
            {
                str = "";
            }

            // ログファイル保存用ディレクトリ作成
            string path = Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.UserProfile)
                                            + Const.LIBRALY_DIRECTORY + Const.APP_SUPPORT_DIRECTORY, ExeProcessname.sExeProcessName) + "/Log";
            // The folder path is built by string concatenation of the two Const parts onto the
            // user profile, so those constants must carry their own separators. The folder is
            // created here on demand, as well as in StartLogServerDefalutSetting.
            if (Directory.Exists(path) == false)
            {
                Directory.CreateDirectory(path);
            }

            // 現在時刻を取得する
            DateTime dt = System.DateTime.Now;
            // yyyy/MM/dd hh:mm:ss.fff 形式で表示する ※"HH"は24時間表示
            String clock = dt.ToString("HH:mm:ss.fff");

            // PhotoPro側とソート順を合わせる為、ToStringのクロック部分を
            // 書き換え、変数:str部分にファイルタイムスタンプを付属する
            String timestamp = dt.ToString("yyyyMMdd_HHmmss");
            // Example: 9 h 5 min 3 s 7 ms gives 09:05:03:007, each field padded to a fixed width.
            clock = System.DateTime.Now.Hour.ToString("00") + ":"
                 + System.DateTime.Now.Minute.ToString("00") + ":"
                 + System.DateTime.Now.Second.ToString("00") + ":"
                 + System.DateTime.Now.Millisecond.ToString("000");

            // Resulting line: the clock, "[App] ThreadID:", the id, the caller's file, Line_ and
            // its number, then the method name joined to the message by an underscore, for example
            // 09:05:03:007[App] ThreadID:1 : Main.cs : Line_42 : Load_started.
            str = clock + "[App] ThreadID:" + iNowThreadID.ToString()
                + " : " + Path.GetFileName(sf.GetFileName()) + " : Line_" + sf.GetFileLineNumber()
                + " : " + methodBase.Name + "_" + str;

            // INIファイル読み取りログ用
            string filename = String.Format(path + "/BRIREREL_Init_Log_{0}.txt", timestamp);
            // The timestamp has one-second resolution and is used only while the matching name is
            // still null, so each file is named after the first line of its kind written since the
            // last reset.
            if (isSave)
            {
                filename = String.Format(path + "/BRIREREL_Save_Log_{0}.txt", timestamp);
            }

            if (!isSave)
            {
                // Each name is fixed only once. Later calls compute a new file name and discard
                // it, so all lines of a kind go to one file until StartLogServerDefalutSetting
                // clears the names.
                if (m_LogName == null)
                {
                    m_LogName = filename;
                }
            }
            else
            {
                if (m_LogNameSave == null)
                {
                    m_LogNameSave = filename;
                }
            }

            try
            {
                // Waits at most 500 ms for the writer lock. On timeout ReaderWriterLock throws,
                // the catch below swallows the exception, and the line is not written.
                rwl.AcquireWriterLock(500);

                String useFileName = m_LogName;
                // The save log takes over once it has a name: after one isSave call, every later
                // line, init lines included, goes to the save file.
                if (m_LogNameSave != null)
                {
                    useFileName = m_LogNameSave;
                }

                // The file is opened in append mode and closed after each line, so no handle stays
                // open between calls. "UNICODE" selects UTF-16 little endian, and a byte-order
                // mark is written only when the file is new and empty.
                using (StreamWriter sw = new StreamWriter(useFileName, true, System.Text.Encoding.GetEncoding("UNICODE")))
                using (TextWriter writer = TextWriter.Synchronized(sw))
                {
                    if (writer != null)
                    {
                        writer.WriteLine(str);
                    }
                }
            }
            catch
            {
                // ignore
            }
            finally
            {
                // Releases only when the acquire succeeded; releasing a writer lock that is not
                // held would throw from the finally block.
                if (rwl.IsWriterLockHeld)
                    rwl.ReleaseWriterLock();
            }
        }
        public static void LogDebug(String str)
        {
        }
        /// <summary>
        /// Sets the log up for this run: the log folder is made and the next lines start new log
        /// files.
        /// </summary>
        public static void StartLogServerDefalutSetting()
        {
            // Same folder path that InitLog builds; CreateDirectory does nothing when the folder
            // already exists.
            string path = Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.UserProfile)
                                            + Const.LIBRALY_DIRECTORY + Const.APP_SUPPORT_DIRECTORY, ExeProcessname.sExeProcessName) + "/Log";
            Directory.CreateDirectory(path);
            // Clearing both names makes the next InitLog call of each kind pick a new timestamped
            // file.
            m_LogName = null;
            m_LogNameSave = null;
        }
        /// <summary>
        /// Ends the log at the program's exit: waits until a line being written is done.
        /// </summary>
        public static void LogServerStopEventHandler(object sender, EventArgs e)
        {
            try
            {
                // Acquiring the writer lock waits up to 500 ms for an InitLog write in progress; a
                // timeout is swallowed and shutdown goes on.
                rwl.AcquireWriterLock(500);
            }
            catch
            {
                // ignore
            }
            finally
            {
                if (rwl.IsWriterLockHeld)
                    rwl.ReleaseWriterLock();
            }
        }
        /// <summary>
        /// get crop pos per aspect rate setting
        /// </summary>
        /// <param name="baseW"></param>
        /// <param name="baseH"></param>
        /// <param name="setting"></param>
        public static void getCropPosFromAspectRate(int baseW, int baseH, E_ASPECT_RATIO_SETTING setting, ref ushort left, ref ushort top, ref ushort right, ref ushort bottom)
        {
            // DC settings choose among the four Tiger tables by matching baseW against the width
            // of each table's entry 0. When no width matches, left, top, right and bottom keep
            // their incoming values. Only baseW takes part in choosing the table.
            if (setting == E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_DC_16_9 ||
                setting == E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_DC_21_9 ||
                setting == E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_DC_3_2 ||
                setting == E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_DC_4_3 ||
                setting == E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_DC_7_6 ||
                setting == E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_DC_1_1)
            {
                if ((ushort)baseW == Const.TIGER_HI_CROP_ON_IMAGE_SIZE_NORMAL[0].usRight)
                {
                    getCropPosFromAspectRateFixedHi4Tiger(true, setting, ref left, ref top, ref right, ref bottom);
                }
                else if ((ushort)baseW == Const.TIGER_HI_CROP_OFF_IMAGE_SIZE_NORMAL[0].usRight)
                {
                    getCropPosFromAspectRateFixedHi4Tiger(false, setting, ref left, ref top, ref right, ref bottom);
                }
                else if ((ushort)baseW == Const.TIGER_LO_CROP_ON_IMAGE_SIZE_NORMAL[0].usRight)
                {
                    getCropPosFromAspectRateFixedLo4Tiger(true, setting, ref left, ref top, ref right, ref bottom);
                }
                else if ((ushort)baseW == Const.TIGER_LO_CROP_OFF_IMAGE_SIZE_NORMAL[0].usRight)
                {
                    getCropPosFromAspectRateFixedLo4Tiger(false, setting, ref left, ref top, ref right, ref bottom);
                }
            }
            else 
            {
                // Non-DC settings try the F23 Hi width, then the two Tiger crop-off widths. Any
                // other width falls to the F23 Lo table, so in this branch no width leaves the
                // positions untouched.
                if ((ushort)baseW == Const.F23_HI_IMAGE_SIZE_NORMAL[0].usRight)
                {
                    getCropPosFromAspectRateFixedHi(setting, ref left, ref top, ref right, ref bottom);
                }
                else if ((ushort)baseW == Const.TIGER_HI_CROP_OFF_IMAGE_SIZE_NORMAL[0].usRight)
                {
                    getCropPosFromAspectRateFixedHi4Tiger(false, setting, ref left, ref top, ref right, ref bottom);
                }
                else if ((ushort)baseW == Const.TIGER_LO_CROP_OFF_IMAGE_SIZE_NORMAL[0].usRight)
                {
                    getCropPosFromAspectRateFixedLo4Tiger(false, setting, ref left, ref top, ref right, ref bottom);
                }
                else
                {
                    // Every width not matched above ends up here, including sizes that belong to
                    // no known table.
                    getCropPosFromAspectRateFixedLo(setting, ref left, ref top, ref right, ref bottom);
                }
            }
        }
        /// <summary>
        /// Crop of a size table: the entry whose whole image (entry 0) is baseW x baseH, at the
        /// setting's index; a setting past the entry gives the whole image. Returns false, leaving
        /// the positions as they were, when no entry has that size.
        /// </summary>
        public static Boolean getCropPosFromAspectRateTable(Dictionary<Const.CropType, ReadOnlyCollection<Const.ASPECT_CROP_VALUE>> table,
            int baseW, int baseH, E_ASPECT_RATIO_SETTING setting, ref ushort left, ref ushort top, ref ushort right, ref ushort bottom)
        {
            if (table == null)
            {
                return false;
            }
            // Tables are scanned in the dictionary's enumeration order, and the first one whose
            // entry 0 is exactly baseW by baseH is used; if two tables had the same full size,
            // whichever came first would win.
            foreach (ReadOnlyCollection<Const.ASPECT_CROP_VALUE> crops in table.Values)
            {
                if (crops[0].usRight == baseW && crops[0].usBottom == baseH)
                {
                    int iSet = (int)setting;
                    // Example: setting index 3 on a table of 7 entries takes entry 3, while index
                    // 9 or a negative cast value takes entry 0, the full image.
                    Const.ASPECT_CROP_VALUE crop = (0 <= iSet && iSet < crops.Count) ? crops[iSet] : crops[0];
                    left = crop.usLeft;
                    top = crop.usTop;
                    right = crop.usRight;
                    bottom = crop.usBottom;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Aspect ratio setting of a JPEG's aspect code; a vertical trimming turns 5:4 into 4:5.
        /// Codes that are not known give 3:2.
        /// </summary>
        public static E_ASPECT_RATIO_SETTING changeAspectRatioJpegToAdjustParam(E_JPEG_ASPECT_RATIO_SETTING jpegAspect, bool isVerticalTrimming)
        {
            switch (jpegAspect)
            {
                case E_JPEG_ASPECT_RATIO_SETTING.E_JPEG_ASPECT_RATIO_16_9: return E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_16_9;
                case E_JPEG_ASPECT_RATIO_SETTING.E_JPEG_ASPECT_RATIO_4_3: return E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_4_3;
                case E_JPEG_ASPECT_RATIO_SETTING.E_JPEG_ASPECT_RATIO_1_1: return E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_1_1;
                case E_JPEG_ASPECT_RATIO_SETTING.E_JPEG_ASPECT_RATIO_21_9: return E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_21_9;
                case E_JPEG_ASPECT_RATIO_SETTING.E_JPEG_ASPECT_RATIO_7_6: return E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_7_6;
                // Without vertical trimming, the 5:4 code maps to plain 4:3.
                case E_JPEG_ASPECT_RATIO_SETTING.E_JPEG_ASPECT_RATIO_5_4:
                    return isVerticalTrimming ? E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_4_5 : E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_4_3;
                default: return E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_3_2;
            }
        }

        /// <summary>The bits of a process version that the mask keeps.</summary>
        public static UInt64 GetMaskedProcessVarsion(UInt64 processVersion, UInt64 mask)
        {
            // Example: 0x1234 masked with 0xFF00 gives 0x1200.
            return processVersion & mask;
        }

        public static UInt64 GetMaskedProcessVarsion(EProcessVersion processVersion, UInt64 mask)
        {
            // Enum overload: the version's numeric value is masked the same way.
            return GetMaskedProcessVarsion((UInt64)processVersion, mask);
        }

        /// <summary>
        /// Whether the camera's colour aberration capability (bit 1 manual, bit 2 profile, the
        /// values of EColorAberrationSwitch) has every mode asked for.
        /// </summary>
        public static Boolean IsSuportAberrationSwitch(UInt16 capability, EColorAberrationSwitch modes)
        {
            // Every bit of modes must be set in capability. With capability 0x3, modes 0x2 gives 3
            // & 2 = 2 and true, while modes 0x4 gives 0 and false. A modes value of zero passes
            // for any capability.
            return (capability & (UInt16)modes) == (UInt16)modes;
        }

        /// <summary>
        /// The colour aberration switch to keep for a camera: the lens profile when it has one,
        /// else the manual correction, else off.
        /// </summary>
        public static EColorAberrationSwitch getCanSaveAberrationSwitch(UInt16 capability)
        {
            // The profile is tested first, so a camera with both bits set keeps the profile.
            if (IsSuportAberrationSwitch(capability, EColorAberrationSwitch.E_ABERRATION_PROFILE))
            {
                return EColorAberrationSwitch.E_ABERRATION_PROFILE;
            }
            if (IsSuportAberrationSwitch(capability, EColorAberrationSwitch.E_ABERRATION_MANUAL))
            {
                return EColorAberrationSwitch.E_ABERRATION_MANUAL;
            }
            return EColorAberrationSwitch.E_ABERRATION_OFF;
        }

        /// <summary>
        /// The switch for a body whose correction cannot be turned off: off becomes the lens
        /// profile, the others stay.
        /// </summary>
        public static EColorAberrationSwitch getColorAberrationSwitchStatus(EColorAberrationSwitch colorAberrationSwitch)
        {
            if (colorAberrationSwitch == EColorAberrationSwitch.E_ABERRATION_OFF)
            {
                return EColorAberrationSwitch.E_ABERRATION_PROFILE;
            }
            return colorAberrationSwitch;
        }

        /// <summary>
        /// get crop pos from base size and final size
        /// </summary>
        /// <param name="BaseSize"></param>
        /// <param name="OutSize"></param>
        /// <returns></returns>
        private static ushort getTrimmingPos(float BaseSize, float OutSize)
        {
            Double Result = BaseSize / 2f - OutSize / 2f;
            Result = System.Math.Round(Result);     // 四捨五入
            ushort usResult = (ushort)Result;

            int mod = usResult % 8;
            if (mod > 0)
            {
                if (mod > 4)
                {
                    usResult += (ushort)(8 - mod);
                }
                else
                {
                    usResult -= (ushort)(mod);
                }
            }

            return usResult;
        }

        /// <summary>
        /// Writes the integer width-to-height ratio of a setting, treating the DC and non-DC forms
        /// alike. Any setting not listed, such as E_ASPECT_RATIO_4_5, gets 3:2.
        /// </summary>
        public static void getRatio(ref int ratioW, ref int ratioH, E_ASPECT_RATIO_SETTING setting)
        {
            switch (setting)
            {
                case E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_21_9:
                case E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_DC_21_9:
                    ratioW = 21;
                    ratioH = 9;
                    break;
                case E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_16_9:
                case E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_DC_16_9:
                    ratioW = 16;
                    ratioH = 9;
                    break;
                case E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_3_2:
                case E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_DC_3_2:
                    ratioW = 3;
                    ratioH = 2;
                    break;
                case E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_4_3:
                case E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_DC_4_3:
                    ratioW = 4;
                    ratioH = 3;
                    break;
                case E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_7_6:
                case E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_DC_7_6:
                    ratioW = 7;
                    ratioH = 6;
                    break;
                case E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_1_1:
                case E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_DC_1_1:
                    ratioW = 1;
                    ratioH = 1;
                    break;
                default:
                    ratioW = 3;
                    ratioH = 2;
                    break;
            }

        }


        /// <summary>
        /// Picks a setting from a width and height by the ratio of the long side to the short side,
        /// so 4000 by 6000 and 6000 by 4000 both give 1.5. The DC form of the result is used when
        /// dcCroppingRaw is non-zero or the data format is MERRILL or DP.
        /// </summary>
        public static E_ASPECT_RATIO_SETTING getAspectRateFromCropPos(ushort arguW, ushort arguH, UInt32 dcCroppingRaw = 0, UInt32 dataFormat = 0)
        {
            Boolean bDC = false;
            if (dcCroppingRaw != 0) { bDC = true; } // DCクロップ:ON時はセンサの中心周辺クロップとして扱う.
            if (dataFormat == (UInt32)DataFormat.MERRILL || dataFormat == (UInt32)DataFormat.DP) { bDC = true; }       // Merril/DP1Quatroは単体DC扱い

            float fW = 0.0f;
            // A zero side makes the division give infinity or NaN, which is within tolerance of no
            // target, so the 3:2 default is returned.
            if (arguW > arguH)
            {
                fW = ((float)arguW / (float)arguH);
            }
            else
            {
                fW = ((float)arguH / (float)arguW);
            }

            // 3:2 is the default when no target is within 0.05. The targets are checked in order
            // 2.33, 1.77, 1.33, 1.5, 1.16, 1.0, and the first within tolerance wins. Example: 6000
            // by 4000 gives 1.5, so 3:2. 7000 by 6000 gives 1.167, so 7:6.
            E_ASPECT_RATIO_SETTING setting = (bDC ? E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_DC_3_2 : E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_3_2);
            // The tolerance windows do not overlap (2.28 to 2.38, 1.72 to 1.82, 1.28 to 1.38, 1.45
            // to 1.55, 1.11 to 1.21, 0.95 to 1.05). A ratio therefore matches at most one target,
            // and a ratio outside all of them keeps the default.
            if ((System.Math.Abs(2.33f - fW)) <= 0.05f)
            {
                setting = (bDC ? E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_DC_21_9 : E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_21_9);
            }
            else if ((System.Math.Abs(1.77f - fW)) <= 0.05f)
            {
                setting = (bDC ? E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_DC_16_9 : E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_16_9);
            }
            else if ((System.Math.Abs(1.33f - fW)) <= 0.05f)
            {
                setting = (bDC ? E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_DC_4_3 : E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_4_3);
            }
            else if ((System.Math.Abs(1.5f - fW)) <= 0.05f)
            {
                setting = (bDC ? E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_DC_3_2 : E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_3_2);
            }
            else if ((System.Math.Abs(1.16f - fW)) <= 0.05f)
            {
                setting = (bDC ? E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_DC_7_6 : E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_7_6);
            }
            else if ((System.Math.Abs(1.0f - fW)) <= 0.05f)
            {
                setting = (bDC ? E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_DC_1_1 : E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_1_1);
            }

            return setting;

        }

        /// <summary>
        /// Finds the setting whose table entry equals the trim rectangle exactly, choosing the pair
        /// of tables by data format and trying Hi before Lo. Index 0, the full-image entry, and no
        /// match both count as not found and lead to the 3:2 fallback.
        /// </summary>
        public static E_ASPECT_RATIO_SETTING GetAspectRatioSetting(UInt16 trimL, UInt16 trimT, UInt16 trimR, UInt16 trimB, UInt32 dataFormat)
        {
            int setIndex = -1;
            E_ASPECT_RATIO_SETTING aspectRatio = (E_ASPECT_RATIO_SETTING)(-1);  // 無効扱い
            if (dataFormat == (uint)DataFormat.TIFF_1_CROP_ON ||
                     dataFormat == (uint)DataFormat.TIFF_2_CROP_ON)
            {
                // The two TIFF formats are matched against the Tiger crop-off tables, Hi then Lo.
                setIndex = (int)getAspectRateFromCropOFFPosFixedHi4Tiger(trimL, trimT, trimR, trimB);
                // The Hi lookup returns -1 on no match, and only that sends the search on to the
                // Lo table; a Hi match at index 0 stops the search and still gives the fallback.
                if (setIndex < 0)
                {
                    setIndex = (int)getAspectRateFromCropOFFPosFixedLo4Tiger(trimL, trimT, trimR, trimB);
                }
                if (setIndex <= 0)
                {
                    aspectRatio = E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_3_2;  //パラメータ不正の場合は3:2モード
                }
                else
                {
                    aspectRatio = (E_ASPECT_RATIO_SETTING)setIndex;
                }
            }
            else if (dataFormat == (uint)DataFormat.DP ||
                    dataFormat == (uint)DataFormat.MERRILL)
            {
                // DP and MERRILL are matched against the Tiger crop-on tables, and their fallback
                // is the DC form of 3:2.
                setIndex = (int)getAspectRateFromCropONPosFixedHi4Tiger(trimL, trimT, trimR, trimB);
                if (setIndex < 0)
                {
                    setIndex = (int)getAspectRateFromCropONPosFixedLo4Tiger(trimL, trimT, trimR, trimB);
                }
                if (setIndex <= 0)
                {
                    aspectRatio = E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_DC_3_2;  //パラメータ不正の場合は3:2モード
                }
                else
                {
                    aspectRatio = (E_ASPECT_RATIO_SETTING)setIndex;
                }
            }
            else
            {
                // Every other format is matched against the F23 Hi table, then the F23 Lo table.
                setIndex = (int)getAspectRateFromCropPosFixedHi(trimL, trimT, trimR, trimB);
                if (setIndex < 0)
                {
                    setIndex = (int)getAspectRateFromCropPosFixedLo(trimL, trimT, trimR, trimB);
                }
                if (setIndex <= 0)
                {
                    aspectRatio = E_ASPECT_RATIO_SETTING.E_ASPECT_RATIO_3_2;  //パラメータ不正の場合は3:2モード
                }
                else
                {
                    aspectRatio = (E_ASPECT_RATIO_SETTING)setIndex;
                }
            }
            return aspectRatio;
        }


        ///////////////////////////////////////////////////////////////////////
        ////　複数のアプリで呼ばれているので、ここに記述
        ///////////////////////////////////////////////////////////////////////
        public static void getCropPosFromAspectRateFixedHi(E_ASPECT_RATIO_SETTING setting, ref ushort left, ref ushort top, ref ushort right, ref ushort bottom)
        {
            // A setting whose index is past the end of the F23 Hi table is served from the Tiger
            // Hi crop-on table instead, so such settings must exist in that table.
            int iSet = (int)setting;

            if(iSet > (Const.F23_HI_IMAGE_SIZE_NORMAL.Count-1))
            {
                getCropPosFromAspectRateFixedHi4Tiger(true, setting, ref left, ref top, ref right, ref bottom);
            }
            else
            {
                left = Const.F23_HI_IMAGE_SIZE_NORMAL[iSet].usLeft;
                top = Const.F23_HI_IMAGE_SIZE_NORMAL[iSet].usTop;
                right = Const.F23_HI_IMAGE_SIZE_NORMAL[iSet].usRight;
                bottom = Const.F23_HI_IMAGE_SIZE_NORMAL[iSet].usBottom;
            }
        }

        /// <summary>
        /// Indexes the chosen Tiger Hi table directly by the setting's value, with no range check,
        /// so the caller must pass a setting within that table. isCrop true picks the crop-on table
        /// and false the crop-off table.
        /// </summary>
        public static void getCropPosFromAspectRateFixedHi4Tiger(Boolean isCrop,E_ASPECT_RATIO_SETTING setting, ref ushort left, ref ushort top, ref ushort right, ref ushort bottom)
        {
            int iSet = (int)setting;
            if (isCrop)
            {
                left = Const.TIGER_HI_CROP_ON_IMAGE_SIZE_NORMAL[iSet].usLeft;
                top = Const.TIGER_HI_CROP_ON_IMAGE_SIZE_NORMAL[iSet].usTop;
                right = Const.TIGER_HI_CROP_ON_IMAGE_SIZE_NORMAL[iSet].usRight;
                bottom = Const.TIGER_HI_CROP_ON_IMAGE_SIZE_NORMAL[iSet].usBottom;
            }
            else
            {
                left = Const.TIGER_HI_CROP_OFF_IMAGE_SIZE_NORMAL[iSet].usLeft;
                top = Const.TIGER_HI_CROP_OFF_IMAGE_SIZE_NORMAL[iSet].usTop;
                right = Const.TIGER_HI_CROP_OFF_IMAGE_SIZE_NORMAL[iSet].usRight;
                bottom = Const.TIGER_HI_CROP_OFF_IMAGE_SIZE_NORMAL[iSet].usBottom;
            }
        }

        /// <summary>
        /// Same as the Hi form, using the F23 Lo table and, for indexes past its end, the Tiger Lo
        /// crop-on table.
        /// </summary>
        public static void getCropPosFromAspectRateFixedLo(E_ASPECT_RATIO_SETTING setting, ref ushort left, ref ushort top, ref ushort right, ref ushort bottom)
        {
            int iSet = (int)setting;


            if (iSet > (Const.F23_LO_IMAGE_SIZE_NORMAL.Count - 1))
            {
                getCropPosFromAspectRateFixedLo4Tiger(true, setting, ref left, ref top, ref right, ref bottom);
            }
            else
            {
                left = Const.F23_LO_IMAGE_SIZE_NORMAL[iSet].usLeft;
                top = Const.F23_LO_IMAGE_SIZE_NORMAL[iSet].usTop;
                right = Const.F23_LO_IMAGE_SIZE_NORMAL[iSet].usRight;
                bottom = Const.F23_LO_IMAGE_SIZE_NORMAL[iSet].usBottom;
            }

        }

        /// <summary>
        /// Lo counterpart of getCropPosFromAspectRateFixedHi4Tiger: it indexes directly with no
        /// range check, and isCrop chooses crop-on over crop-off.
        /// </summary>
        public static void getCropPosFromAspectRateFixedLo4Tiger(Boolean isCrop,E_ASPECT_RATIO_SETTING setting, ref ushort left, ref ushort top, ref ushort right, ref ushort bottom)
        {
            int iSet = (int)setting;

            if (isCrop)
            {
                left = Const.TIGER_LO_CROP_ON_IMAGE_SIZE_NORMAL[iSet].usLeft;
                top = Const.TIGER_LO_CROP_ON_IMAGE_SIZE_NORMAL[iSet].usTop;
                right = Const.TIGER_LO_CROP_ON_IMAGE_SIZE_NORMAL[iSet].usRight;
                bottom = Const.TIGER_LO_CROP_ON_IMAGE_SIZE_NORMAL[iSet].usBottom;
            }
            else
            {
                left = Const.TIGER_LO_CROP_OFF_IMAGE_SIZE_NORMAL[iSet].usLeft;
                top = Const.TIGER_LO_CROP_OFF_IMAGE_SIZE_NORMAL[iSet].usTop;
                right = Const.TIGER_LO_CROP_OFF_IMAGE_SIZE_NORMAL[iSet].usRight;
                bottom = Const.TIGER_LO_CROP_OFF_IMAGE_SIZE_NORMAL[iSet].usBottom;
            }
        }
        /// <summary>
        /// Reverse lookup: returns the index of the first F23 Hi entry whose four positions all
        /// equal the arguments, cast to the setting, or -1 when none matches. CompareTo(...) == 0
        /// acts as plain equality here.
        /// </summary>
        public static E_ASPECT_RATIO_SETTING getAspectRateFromCropPosFixedHi(ushort left, ushort top, ushort right, ushort bottom)
        {
            E_ASPECT_RATIO_SETTING setting = (E_ASPECT_RATIO_SETTING)(-1);  // 無効扱い
            for (int i = 0; i < Const.F23_HI_IMAGE_SIZE_NORMAL.Count; ++i)
            {
                if (left.CompareTo(Const.F23_HI_IMAGE_SIZE_NORMAL[i].usLeft) == 0 &&
                    top.CompareTo(Const.F23_HI_IMAGE_SIZE_NORMAL[i].usTop) == 0 &&
                    right.CompareTo(Const.F23_HI_IMAGE_SIZE_NORMAL[i].usRight) == 0 &&
                    bottom.CompareTo(Const.F23_HI_IMAGE_SIZE_NORMAL[i].usBottom) == 0)
                {
                    setting = (E_ASPECT_RATIO_SETTING)i;
                    break;
                }
            }
            return setting;
        }

        
        /// <summary>
        /// Same search over the Tiger Hi crop-on table; returns -1 when no entry matches.
        /// </summary>
        public static E_ASPECT_RATIO_SETTING getAspectRateFromCropONPosFixedHi4Tiger(ushort left, ushort top, ushort right, ushort bottom)
        {
            E_ASPECT_RATIO_SETTING setting = (E_ASPECT_RATIO_SETTING)(-1);  // 無効扱い
            for (int i = 0; i < Const.TIGER_HI_CROP_ON_IMAGE_SIZE_NORMAL.Count ; ++i)
            {
                if (left.CompareTo(Const.TIGER_HI_CROP_ON_IMAGE_SIZE_NORMAL[i].usLeft) == 0 &&
                    top.CompareTo(Const.TIGER_HI_CROP_ON_IMAGE_SIZE_NORMAL[i].usTop) == 0 &&
                    right.CompareTo(Const.TIGER_HI_CROP_ON_IMAGE_SIZE_NORMAL[i].usRight) == 0 &&
                    bottom.CompareTo(Const.TIGER_HI_CROP_ON_IMAGE_SIZE_NORMAL[i].usBottom) == 0)
                {
                    setting = (E_ASPECT_RATIO_SETTING)i;
                    break;
                }
            }
            return setting;
        }

        
        /// <summary>
        /// Same search over the Tiger Hi crop-off table; returns -1 when no entry matches.
        /// </summary>
        public static E_ASPECT_RATIO_SETTING getAspectRateFromCropOFFPosFixedHi4Tiger(ushort left, ushort top, ushort right, ushort bottom)
        {
            E_ASPECT_RATIO_SETTING setting = (E_ASPECT_RATIO_SETTING)(-1);  // 無効扱い
            for (int i = 0; i < Const.TIGER_HI_CROP_OFF_IMAGE_SIZE_NORMAL.Count; ++i)
            {
                if (left.CompareTo(Const.TIGER_HI_CROP_OFF_IMAGE_SIZE_NORMAL[i].usLeft) == 0 &&
                    top.CompareTo(Const.TIGER_HI_CROP_OFF_IMAGE_SIZE_NORMAL[i].usTop) == 0 &&
                    right.CompareTo(Const.TIGER_HI_CROP_OFF_IMAGE_SIZE_NORMAL[i].usRight) == 0 &&
                    bottom.CompareTo(Const.TIGER_HI_CROP_OFF_IMAGE_SIZE_NORMAL[i].usBottom) == 0)
                {
                    setting = (E_ASPECT_RATIO_SETTING)i;
                    break;
                }
            }
            return setting;
        }

        
        /// <summary>
        /// Same search over the F23 Lo table; returns -1 when no entry matches.
        /// </summary>
        public static E_ASPECT_RATIO_SETTING getAspectRateFromCropPosFixedLo(ushort left, ushort top, ushort right, ushort bottom)
        {
            E_ASPECT_RATIO_SETTING setting = (E_ASPECT_RATIO_SETTING)(-1);  // 無効扱い
            for (int i = 0; i < Const.F23_LO_IMAGE_SIZE_NORMAL.Count; ++i)
            {
                if (left.CompareTo(Const.F23_LO_IMAGE_SIZE_NORMAL[i].usLeft) == 0 &&
                    top.CompareTo(Const.F23_LO_IMAGE_SIZE_NORMAL[i].usTop) == 0 &&
                    right.CompareTo(Const.F23_LO_IMAGE_SIZE_NORMAL[i].usRight) == 0 &&
                    bottom.CompareTo(Const.F23_LO_IMAGE_SIZE_NORMAL[i].usBottom) == 0)
                {
                    setting = (E_ASPECT_RATIO_SETTING)i;
                    break;
                }
            }
            return setting;
        }

        
        /// <summary>
        /// Same search over the Tiger Lo crop-on table; returns -1 when no entry matches.
        /// </summary>
        public static E_ASPECT_RATIO_SETTING getAspectRateFromCropONPosFixedLo4Tiger(ushort left, ushort top, ushort right, ushort bottom)
        {
            E_ASPECT_RATIO_SETTING setting = (E_ASPECT_RATIO_SETTING)(-1);  // 無効扱い
            for (int i = 0; i < Const.TIGER_LO_CROP_ON_IMAGE_SIZE_NORMAL.Count; ++i)
            {
                if (left.CompareTo(Const.TIGER_LO_CROP_ON_IMAGE_SIZE_NORMAL[i].usLeft) == 0 &&
                    top.CompareTo(Const.TIGER_LO_CROP_ON_IMAGE_SIZE_NORMAL[i].usTop) == 0 &&
                    right.CompareTo(Const.TIGER_LO_CROP_ON_IMAGE_SIZE_NORMAL[i].usRight) == 0 &&
                    bottom.CompareTo(Const.TIGER_LO_CROP_ON_IMAGE_SIZE_NORMAL[i].usBottom) == 0)
                {
                    setting = (E_ASPECT_RATIO_SETTING)i;
                    break;
                }
            }
            return setting;
        }

        
        /// <summary>
        /// Same search over the Tiger Lo crop-off table; returns -1 when no entry matches.
        /// </summary>
        public static E_ASPECT_RATIO_SETTING getAspectRateFromCropOFFPosFixedLo4Tiger(ushort left, ushort top, ushort right, ushort bottom)
        {
            E_ASPECT_RATIO_SETTING setting = (E_ASPECT_RATIO_SETTING)(-1);  // 無効扱い
            for (int i = 0; i < Const.TIGER_LO_CROP_OFF_IMAGE_SIZE_NORMAL.Count; ++i)
            {
                if (left.CompareTo(Const.TIGER_LO_CROP_OFF_IMAGE_SIZE_NORMAL[i].usLeft) == 0 &&
                    top.CompareTo(Const.TIGER_LO_CROP_OFF_IMAGE_SIZE_NORMAL[i].usTop) == 0 &&
                    right.CompareTo(Const.TIGER_LO_CROP_OFF_IMAGE_SIZE_NORMAL[i].usRight) == 0 &&
                    bottom.CompareTo(Const.TIGER_LO_CROP_OFF_IMAGE_SIZE_NORMAL[i].usBottom) == 0)
                {
                    setting = (E_ASPECT_RATIO_SETTING)i;
                    break;
                }
            }
            return setting;
        }

        /// <summary>
        /// Garbage Collect
        /// </summary>
        public static void garbageCollect()
        {
            // Forces a collection of all generations and blocks the calling thread until it
            // finishes.
            System.GC.Collect();

        }

        /// <summary>
        /// designer check
        /// </summary>
        /// <returns></returns>
        public static Boolean designerCheck()
        {
            // Returns true unless the current process name starts with the ExeProcessname value or
            // with "FileConverter"; for those processes it returns false.
            Boolean isGUI = true;

            // Process.GetCurrentProcess is called only once and the object is cached, so later
            // calls only read its name.
            if (m_hProcess == null)
            {
                // ORG player process
                m_hProcess = Process.GetCurrentProcess();
            }

            if (m_hProcess != null)
            {
                if (m_hProcess.ProcessName.StartsWith(ExeProcessname.sExeProcessName))
                {
                    // LiteAPP no use GUI
                    isGUI = false;
                }
                else if (m_hProcess.ProcessName.StartsWith("FileConverter"))
                {
                    // LiteAPP no use GUI
                    isGUI = false;
                }
            }

            return isGUI;
        }

        /// <summary>
        /// 自身がロードしている必要なファイルがおかしい時に表示させる警告メッセージ取得
        /// </summary>
        /// <returns></returns>
        public static String getErrorMsgWithEnvironmentLang()
        {
            String errMsg = null;

            // 環境の言語取得（２バイトのコードを取得）
            String fullCul = System.Threading.Thread.CurrentThread.CurrentCulture.Name;
            // Only the first two characters, the language part of a name such as "ja-JP", choose
            // the message; the region matters only for Chinese.
            String strCul2 = fullCul.Substring(0, 2);

            switch (strCul2)
            {
                case "ja":
                    errMsg = "DORTANEX Photo Proを起動するためのファイルがロードできません。\nDORTANEX Photo Proを再インストールしてください。";
                    break;
                case "en":
                    errMsg = "Necessary DLLs cannot be found.\nPlease update to the latest version of DORTANEX Photo Pro.";
                    break;
                case "fr":
                    errMsg = "Des fichiers de démarrage de DORTANEX Photo Pro sont manquants.\nVeuillez réinstaller DORTANEX Photo Pro.";
                    break;
                case "de":
                    errMsg = "DORTANEX Photo Pro Start-Dateien fehlen.\nBitte DORTANEX Photo Pro neu installieren.";
                    break;
                case "it":
                    errMsg = "I file di avvio di DORTANEX Photo Pro sono mancanti.\nReinstallare DORTANEX Photo Pro.";
                    break;
                case "ko":
                    errMsg = "DORTANEX Photo Pro 시작 파일을 찾을 수 없습니다.\nDORTANEX Photo Pro를 재설치 하시기 바랍니다.";
                    break;
                case "ru":
                    errMsg = "Отстутствует стартовы й файл.\nПожалуйста, переустановите DORTANEX Photo Pro.";
                    break;
                case "es":
                    errMsg = "No se encuentran los archivos de inicio de DORTANEX Photo Pro.\nPor favor, reinstale DORTANEX Photo Pro.";
                    break;
                // A zh name ending in CN gets the simplified text; every other zh name, such as
                // zh-TW or zh-HK, gets the traditional one.
                case "zh":
                    // ロケール名（country）で多言語対応可能性有り
                    // zh-cn or zh-sg=>"zh-CN"
                    // zh-tw or zh-hk or zh-mo=>"zh-TW"

                    if (fullCul.EndsWith("CN")) { errMsg = "DORTANEX Photo Pro 之始动文件失效. 请重新安装 DORTANEX Photo Pro."; }
                    else { errMsg = "DORTANEX Photo Pro 之啟動檔案失效. 請重新安裝 DORTANEX Photo Pro."; }
                    break;
                // Languages without a case fall back to the English text.
                default:
                    errMsg = "Necessary DLLs cannot be found.\nPlease update to the latest version of DORTANEX Photo Pro.";
                    break;
            }

            return errMsg;
        }

        /// <summary>
        /// Set the Watcher variable for divide.
        /// </summary>
        public static FileSystemWatcher Watcher
        {
            set
            {
                m_Watcher = value;
            }
        }
        /// <summary>
        /// Start the watcher of divide.
        /// </summary>
        public static void EnableWatcher()
        {
            // Events are turned on only when the watcher has a non-empty Path; a null or empty
            // Path leaves EnableRaisingEvents as it was.
            if ((m_Watcher.Path != null) && (0 < m_Watcher.Path.Length))
            {
                m_Watcher.EnableRaisingEvents = true;
            }
        }
        /// <summary>
        /// Stop the watcher of divide.
        /// </summary>
        public static void DisableWatcher()
        {
            // Turns events off whatever the Path is; the watcher object is kept, so a later
            // EnableWatcher can turn them back on.
            m_Watcher.EnableRaisingEvents = false;
        }

        /// <summary>
        /// Change JPEG quality
        /// </summary>
        /// <param name="qualityNo"></param>
        /// <returns></returns>
        public static Int64 chgJpgQuality(int qualityNo)
        {
            // Maps a quality index from 0 to 12 to the value paired with each Fine label; any
            // index outside that range gives 99, the same value as index 12.
            switch (qualityNo)
            {
                case 0: return 11;      //Fine+5
                case 1: return 21;      //Fine+4
                case 2: return 30;      //Fine+3
                case 3: return 47;      //Fine+2
                case 4: return 61;      //Fine+1
                case 5: return 71;      //Fine               
                case 6: return 80;      //Fine-1
                case 7: return 79;      //Fine-2
                case 8: return 86;      //Fine-3
                case 9: return 91;      //Fine-4
                case 10: return 94;     //Fine-5
                case 11: return 97;     //Fine-6
                case 12: return 99;      //Fine-7
            }
            return 99;
        }


        /// <summary>
        /// 更新できないUIパーツの処理で ユーザーの操作を止めるメッセージのリストを渡すとBOOLが返る.
        /// PreProcessMessage 内から呼び出しを想定.
        /// </summary>
        /// <param name="wmMsg"></param>
        /// <returns></returns>
        public static Boolean isUiPartsUnavailableWMMsg(int wmMsg)
        {
            // Both ranges are inclusive, and 0x020A lies between them, so that value returns false
            // while its neighbours return true.
            if ((0x0204 <= wmMsg && wmMsg <= 0x0209)    /* マウスボタンダウンその他のメッセージ定数 */
                || (0x020B <= wmMsg && wmMsg <= 0x020D))/* マウスボタンダウンその他のメッセージ定数 */
            {
                return true;
            }
            else
            {
                return false;
            }
        }



        /// <summary>
        /// Replaces basefile with tempfile by way of a backup: copy base to a backup named basefile
        /// plus a fixed suffix, delete base, move temp into base, then delete the backup. Returns
        /// true only when all four steps complete; on a false return tempfile has not been moved.
        /// </summary>
        public static bool changeTempToBase(String tempfile, String basefile)
        {
            String Cpfile = basefile + "backupvgybbhu";
            try
            {
                // File.Copy without overwrite throws when a file of the backup's name already
                // exists, so a leftover backup makes the call return false before basefile is
                // touched.
                System.IO.File.Copy(basefile, Cpfile);
            }
            catch
            {
                return false;
            }

            try
            {
                System.IO.File.Delete(basefile);
            }
            catch
            {

                // If the delete failed but basefile is still there, the original is intact and
                // only the backup is removed; if basefile is gone, the backup is moved back into
                // its place.
                if (File.Exists(basefile))
                {
                    if (File.Exists(Cpfile)) { File.Delete(Cpfile); }
                }
                else
                {
                    File.Move(Cpfile, basefile);
                }
                return false;
            }

            try
            {
                // basefile was deleted above, so the move target is free; if the move fails, the
                // backup is moved back so basefile holds its original content again.
                System.IO.File.Move(tempfile, basefile);
            }
            catch
            {
                // ファイル戻す
                File.Move(Cpfile, basefile);
                return false;
            }

            // Reached only after the move succeeded, when the backup is no longer needed.
            File.Delete(Cpfile);

            return true;
        }


        /// <summary>
        /// 指定桁数で切り捨て
        /// </summary>
        /// <param name="dValue">丸め対象の数値</param>
        /// <param name="iDigits">有効とする小数点以下の桁数</param>
        public static double ToRoundDown(double dValue, int iDigits)
        {
            // Truncates toward zero at iDigits decimals: 1.239 with 2 gives floor(123.9)/100 =
            // 1.23, and -1.239 gives ceiling(-123.9)/100 = -1.23. Zero goes through Ceiling and
            // stays 0, and a negative iDigits truncates to tens, hundreds and so on.
            double dCoef = System.Math.Pow(10, iDigits);
            if (dValue > 0)
                return System.Math.Floor(dValue * dCoef) / dCoef;
            else
                return System.Math.Ceiling(dValue * dCoef) / dCoef;
        }


        /// <summary>
        /// 最新のファームウェアに対応したISO感度をチェック
        /// 最新に更新しないとISO感度６４、８０、１００は選択できない。
        /// 最新に更新した場合は２００，４００、…、６４００を選択できる
        /// 
        /// ・更新していない⇒ISO感度６４、８０、１００を選択できない
        ///                   2013/09　ver1.23.1.0
        /// ・更新済み    ⇒Hiller(DP) Ver1.24,　Tiger(SD) Ver1.08から変更あり
        ///                   ISO 6400まで可能
        /// </summary>
        /// <param name="eProcessVersion">ファイル生成に使われたカメラのバージョン</param>
        /// <param name="ulIsoSpeed"></param>
        /// <returns></returns>
        public static Boolean checkIsoSpeed(EProcessVersion eProcessVersion, UInt32 ulIsoSpeed)
        {

            // Versions at or below E_PROCESS_1320 by numeric value reject ISO speeds under 400:
            // ISO 200 gives false, while ISO 400 and above give true. Later versions accept every
            // speed.
            if ((UInt64)EProcessVersion.E_PROCESS_1320 >= (UInt64)eProcessVersion)
            {
                if (400 <= ulIsoSpeed)
                {
                    // 選択可能
                }
                else
                {
                    // 選択不可
                    return false;
                }
            }
            else
            {
                // 現在ISO感度によるチェック不要
            }

            return true;

        }


        /// <summary>
        /// 文字列から数値に変換
        /// 区切り文字を現在のロケールに合わせて変換し数値化する
        /// </summary>
        /// <param name="str">変換対象の文字列</param>
        /// <param name="fOut">変換後の数値</param>
        /// <returns></returns>
        public static Boolean floatParse(String str, out float fOut)
        {
            Boolean blret = false;
            try
            {
                // The separators are detected once per process. Formatting 1.5f in the current
                // culture shows which character it uses as the decimal point, and the result stays
                // in the shared fields even if the culture changes later.
                if (m_strPointCurrent == null || m_strPointCurrent == String.Empty ||
                    m_strPointNotCurrent == null || m_strPointNotCurrent == String.Empty)
                {
                    float f = 1.5f;

                    if (0 <= f.ToString().IndexOf(","))
                    {
                        m_strPointCurrent = ",";
                        m_strPointNotCurrent = ".";
                    }
                    else
                    {
                        m_strPointCurrent = ".";
                        m_strPointNotCurrent = ",";
                    }
                }

                // Every occurrence of the other separator is swapped, so in a comma culture "1.5"
                // becomes "1,5" and parses as 1.5. Group separators are swapped as well, so
                // "1,000.5" in a dot culture becomes "1.000.5", which does not parse.
                if (0 <= str.IndexOf(m_strPointNotCurrent))
                {
                     str = str.Replace(m_strPointNotCurrent, m_strPointCurrent);
                }
                // The separator was detected from CurrentCulture, and parsing uses the same
                // culture. A null str throws on
                // IndexOf; that is caught, and the method returns false with 0.
                blret = float.TryParse(str, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.CurrentCulture, out fOut);

            }
            catch
            {
                fOut = 0.0f;
            }
            return blret;
        }


        /// <summary>
        /// 文字列から数値に変換
        /// 区切り文字を現在のロケールに合わせて変換し数値化する
        /// </summary>
        /// <param name="str">変換対象の文字列</param>
        /// <param name="dOut">変換後の数値</param>
        /// <returns></returns>
        public static Boolean doubleParse(String str, out double dOut)
        {
            Boolean blret = false;
            try
            {
                // Shares the separator cache with floatParse; whichever of the two runs first
                // fills it.
                if (m_strPointCurrent == null || m_strPointCurrent == String.Empty ||
                    m_strPointNotCurrent == null || m_strPointNotCurrent == String.Empty)
                {
                    float f = 1.5f;

                    if (0 <= f.ToString().IndexOf(","))
                    {
                        m_strPointCurrent = ",";
                        m_strPointNotCurrent = ".";
                    }
                    else
                    {
                        m_strPointCurrent = ".";
                        m_strPointNotCurrent = ",";
                    }
                }

                if (0 <= str.IndexOf(m_strPointNotCurrent))
                {
                    str = str.Replace(m_strPointNotCurrent, m_strPointCurrent);
                }
                // Same rules as floatParse: the separator is swapped before parsing, the culture
                // used is CurrentCulture, and a null input returns false with 0.
                blret = double.TryParse(str, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.CurrentCulture, out dOut);

            }
            catch
            {
                dOut = 0.0d;
            }
            return blret;
        }

        /// <summary>
        /// Crop of one size table (the crops of one image size, entry 0 the whole image) at the
        /// setting's index; a setting past the table gives the whole image. A null table (no table
        /// of the image's size) leaves the positions as they were.
        /// </summary>
        public static void setCropPosFromAspectRate(ReadOnlyCollection<Const.ASPECT_CROP_VALUE> crops, E_ASPECT_RATIO_SETTING setting,
            ref ushort left, ref ushort top, ref ushort right, ref ushort bottom)
        {
            // An empty table is treated like a null one, and the positions are left as they were.
            if (crops == null || crops.Count == 0)
            {
                return;
            }
            int iSet = (int)setting;
            // Example: setting index 2 on a table of 7 crops takes crops[2], while index 7 or
            // above, or a negative cast value, takes crops[0], the full image.
            Const.ASPECT_CROP_VALUE crop = (0 <= iSet && iSet < crops.Count) ? crops[iSet] : crops[0];
            left = crop.usLeft;
            top = crop.usTop;
            right = crop.usRight;
            bottom = crop.usBottom;
        }
    }

}
