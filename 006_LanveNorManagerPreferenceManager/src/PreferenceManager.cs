/*
 * Holds the application preferences as an XML tree and the UI string table, both loaded under one
 * lock by initialize on first use. The user's preference file under local application data is
 * tried first, then the bundled default next to the program, and finally an empty document holding
 * only the root element. Values are addressed by slash-separated element paths. Setters create
 * missing elements and save at once unless told not to, and end writes the tree back.
 * Initialization also reads the font table that string entries refer to, and probes OpenCL once
 * for GPUs, keeping each GPU's properties and its platform and device index in two parallel lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;

[assembly: InternalsVisibleTo("LanveNor.Tests")]

namespace LanveNor.Manager.PreferenceManager
{
    /// <summary>
    /// 環境設定と文字列情報を管理する。
    /// 環境設定はユーザーのアプリケーションデータフォルダの設定XMLファイルに保存し、
    /// 起動時に読み込んで書き戻す。ファイルが無ければプログラムに同梱の既定値ファイルを読む。
    /// キーは "Preference/Splash" のように、ルート要素からの要素名を '/' で区切ったもの。
    /// 文字列情報（テキスト・色・フォント）はプログラムに同梱の文字列設定ファイルから
    /// StringTxtFileInputで読み込む。
    /// 最初に使われた時に初期化される。
    /// </summary>
    public static class PreferenceManager
    {
        #region 定数

        /// <summary>
        /// アプリケーションデータフォルダ配下のメーカーフォルダ名
        /// </summary>
        private const string DORTANEX_DIRECTORY = "DORTANEX";

        /// <summary>
        /// メーカーフォルダ配下のプログラムのフォルダ名
        /// </summary>
        private const string EXE_PROCESS_NAME = "LanveNor6";

        /// <summary>
        /// 設定XMLファイル名（ユーザーのフォルダと同梱の既定値ファイルで同じ名前）
        /// </summary>
        private const string PREFERENCE_FILE_NAME = "preference.xml";

        /// <summary>
        /// 文字列設定ファイル名（UTF-16、タブ区切り：テキストID、フォントID、色、テキスト、ショートカットキー1、2）
        /// </summary>
        private const string STRING_TXT_FILE_NAME = "StringTxt.txt";

        /// <summary>
        /// フォント設定ファイル名（UTF-8、タブ区切り：フォントID、フォント名、サイズ(pt)、スタイル）
        /// </summary>
        private const string FONT_TXT_FILE_NAME = "FontTxt.txt";

        /// <summary>
        /// 設定XMLファイルのルート要素名
        /// </summary>
        private const string ROOT_ELEMENT_NAME = "LanveNor";

        /// <summary>
        /// GPUInfoの各辞書のキー（OpenCLの情報の種類の値）
        /// </summary>
        private const uint CL_PLATFORM_VERSION = 0x0901;
        private const uint CL_PLATFORM_VENDOR = 0x0903;
        private const uint CL_DEVICE_GLOBAL_MEM_SIZE = 0x101F;
        /// <summary>
        /// In decimal these keys are the numbers listed in the GPUInfo documentation, for example
        /// 0x102B is 4139 for the device name and 0x101F is 4127 for the memory size.
        /// </summary>
        private const uint CL_DEVICE_NAME = 0x102B;
        private const uint CL_DRIVER_VERSION = 0x102D;
        /// <summary>
        /// Bit 2, value 4, is OpenCL's GPU device-type flag; passed to clGetDeviceIDs it limits the
        /// listing to GPU devices.
        /// </summary>
        private const ulong CL_DEVICE_TYPE_GPU = 1 << 2;

        #endregion

        #region メンバ

        /// <summary>
        /// 設定XMLファイルのパス（ユーザーのアプリケーションデータフォルダ）
        /// </summary>
        internal static string m_strPreferenceFilePath = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
            DORTANEX_DIRECTORY, EXE_PROCESS_NAME, PREFERENCE_FILE_NAME);

        /// <summary>
        /// 同梱データファイルのフォルダ（プログラムのフォルダ）
        /// </summary>
        private static readonly string m_strDataDirectory = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>
        /// Guards the XML tree, the string table and the initialized flag; initialize, end, the XML
        /// getters and setters and getStringTxtData all take it.
        /// </summary>
        private static readonly object m_lockObject = new object();

        /// <summary>
        /// Becomes true as soon as loading starts, not when it succeeds, so later calls without
        /// bReload return at once in either case.
        /// </summary>
        private static bool m_bInitialized = false;

        /// <summary>
        /// After initialize this is never null, because a missing or unreadable file is replaced by
        /// the default file or an empty root.
        /// </summary>
        private static XmlDocument m_xmlDocument = null;

        /// <summary>
        /// 文字列情報（キー：テキストID、値：StringTxtData）
        /// </summary>
        private static Hashtable m_hashTableStringTxt = new Hashtable();

        /// <summary>
        /// GPUInfoの各行のOpenCLのプラットフォーム番号とデバイス番号
        /// </summary>
        private static List<int[]> m_listGPUNumber = null;

        /// <summary>
        /// Row i here and row i of m_listGPUNumber describe the same device.
        /// </summary>
        private static List<Dictionary<int, string>> m_listGPUInfo = null;

        private static bool m_bGetPreferenceInfo = false;

        #endregion

        #region プロパティ

        /// <summary>
        /// 認識したGPUの一覧。1行が1つのGPUで、OpenCLの情報の種類の値
        /// （4139:名前、4141:ドライバのバージョン、4127:VRAMサイズ(MB)、
        ///   2307:プラットフォームのベンダー、2305:プラットフォームのバージョン）をキーとする。
        /// </summary>
        public static List<Dictionary<int, string>> GPUInfo
        {
            get
            {
                // The list itself is returned, not a copy, so it is the same instance that
                // getSelectGPUInfo indexes.
                initialize(false);
                return m_listGPUInfo;
            }
        }

        /// <summary>
        /// 起動時にユーザーの設定XMLファイルを読み込めたかどうか（falseなら既定値で起動した）
        /// </summary>
        public static bool bGetPreferenceInfo
        {
            get
            {
                initialize(false);
                return m_bGetPreferenceInfo;
            }
        }

        /// <summary>
        /// メモリ拡張（Preference/RichMemory）を選べる環境かどうか。64ビットのプロセスで有効。
        /// </summary>
        public static bool EnableRichMemory
        {
            get
            {
                // Depends only on the process bitness, so unlike the other properties it does not
                // trigger initialize.
                return Environment.Is64BitProcess;
            }
        }

        #endregion

        #region 初期化・終了

        /// <summary>
        /// 設定XMLファイル、フォント設定ファイル、文字列設定ファイルを読み込み、GPUを調べる。
        /// </summary>
        /// <param name="bReload">true: 読み込み済みでも読み直す　false: 未読み込みの時だけ読む</param>
        /// <returns>true: 成功　false: 文字列設定ファイルを読めなかった</returns>
        public static bool initialize(bool bReload)
        {
            lock (m_lockObject)
            {
                // With bReload false, every call after the first returns true here, even when the
                // string file failed to load on that first call.
                if (m_bInitialized && !bReload)
                {
                    return true;
                }
                m_bInitialized = true;

                // 設定XMLファイル（無い、または壊れていれば同梱の既定値ファイル）
                m_bGetPreferenceInfo = loadXml(m_strPreferenceFilePath, out m_xmlDocument);
                if (!m_bGetPreferenceInfo)
                {
                    XmlDocument defaultDocument;
                    if (!loadXml(Path.Combine(m_strDataDirectory, PREFERENCE_FILE_NAME), out defaultDocument))
                    {
                        // Neither file loaded; a bare root element still gives the key walks a
                        // DocumentElement to start from, and lets setters build elements under it.
                        defaultDocument = new XmlDocument();
                        defaultDocument.AppendChild(defaultDocument.CreateElement(ROOT_ELEMENT_NAME));
                    }
                    m_xmlDocument = defaultDocument;
                }

                // フォント情報、文字列情報
                Hashtable hashTableFontData = readFontData(Path.Combine(m_strDataDirectory, FONT_TXT_FILE_NAME));
                // A fresh table is filled and then assigned, so a reload drops entries that are no
                // longer in the file.
                Hashtable hashTableStringTxt = new Hashtable();
                StringTxtFileInput stringTxtFileInput = new StringTxtFileInput();
                // The && skips readValue when the file cannot be opened; the possibly empty table
                // is still installed and false is returned.
                bool bRet = stringTxtFileInput.initialize(Path.Combine(m_strDataDirectory, STRING_TXT_FILE_NAME), hashTableFontData)
                    && stringTxtFileInput.readValue(ref hashTableStringTxt);
                m_hashTableStringTxt = hashTableStringTxt;

                // GPUは起動中に変わらないので一度だけ調べる
                if (m_listGPUInfo == null)
                {
                    // readGPUInfo always leaves a non-null list, even without OpenCL, so a reload
                    // never probes the GPUs again.
                    readGPUInfo();
                }

                return bRet;
            }
        }

        /// <summary>
        /// 設定XMLファイルを書き出す。
        /// </summary>
        /// <returns>true: 成功　false: 失敗</returns>
        public static bool end()
        {
            lock (m_lockObject)
            {
                // Nothing was loaded, so nothing is written; this keeps an empty tree from
                // overwriting the user's file.
                if (!m_bInitialized)
                {
                    return true;
                }
                return saveXml();
            }
        }

        #endregion

        #region 設定値

        /// <summary>
        /// 設定値を設定する。キーの要素が無ければ作る。
        /// </summary>
        /// <param name="key">キー（例 "Preference/Splash"）</param>
        /// <param name="value">値</param>
        /// <param name="bSave">true: すぐに設定XMLファイルに書き出す　false: end()で書き出す</param>
        public static void setSPhotoproXMLFileValue(string key, string value, bool bSave = true)
        {
            initialize(false);
            lock (m_lockObject)
            {
                XmlElement element = m_xmlDocument.DocumentElement;
                // Example: "Preference/Splash" goes root, Preference, Splash, creating each
                // missing element; empty segments are skipped, so "/Preference//Splash/" reaches
                // the same element.
                foreach (string name in key.Split('/'))
                {
                    if (name.Length == 0)
                    {
                        continue;
                    }
                    // element[name] returns the first child element with that name, so with
                    // duplicate siblings only the first is read or changed.
                    XmlElement child = element[name];
                    if (child == null)
                    {
                        child = m_xmlDocument.CreateElement(name);
                        element.AppendChild(child);
                    }
                    element = child;
                }
                // Setting InnerText replaces any child elements of the target with this text.
                element.InnerText = value;

                if (bSave)
                {
                    // The result of saveXml is ignored; if writing fails, the value stays only in
                    // memory until end tries again.
                    saveXml();
                }
            }
        }

        /// <summary>
        /// 設定値を文字列で取得する。
        /// </summary>
        /// <param name="key">キー（例 "Preference/Splash"）</param>
        /// <returns>値。キーが無ければnull</returns>
        public static string getSPhotoproXMLFileStringValue(string key)
        {
            initialize(false);
            lock (m_lockObject)
            {
                XmlElement element = m_xmlDocument.DocumentElement;
                foreach (string name in key.Split('/'))
                {
                    if (name.Length == 0)
                    {
                        continue;
                    }
                    // A missing element anywhere on the path ends the walk with null; an empty key
                    // never moves and returns the root's text.
                    element = element[name];
                    if (element == null)
                    {
                        return null;
                    }
                }
                // InnerText joins all descendant text, so a key naming an element with children
                // returns their combined text.
                return element.InnerText;
            }
        }

        /// <summary>
        /// 設定値を整数で取得する。
        /// </summary>
        /// <param name="key">キー（例 "Preference/Splash"）</param>
        /// <returns>値。キーが無い、または整数でなければ0</returns>
        public static int getSPhotoproXMLFileIntValue(string key)
        {
            int iValue;
            // TryParse leaves 0 on failure, including the null from a missing key; " 12 " parses
            // to 12 because Integer allows surrounding white space, while "1.5" gives 0.
            int.TryParse(getSPhotoproXMLFileStringValue(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out iValue);
            return iValue;
        }

        #endregion

        #region 文字列情報

        /// <summary>
        /// 文字列情報を取得する。
        /// </summary>
        /// <param name="key">テキストID</param>
        /// <returns>文字列情報。キーがnull、または文字列設定ファイルに無ければnull</returns>
        public static StringTxtData getStringTxtData(string key)
        {
            initialize(false);
            // A Hashtable throws on a null key but returns null for an absent one, hence this
            // separate check.
            if (key == null)
            {
                return null;
            }
            lock (m_lockObject)
            {
                return (StringTxtData)m_hashTableStringTxt[key];
            }
        }

        #endregion

        #region GPU

        /// <summary>
        /// 環境設定で選ばれたGPU（Preference/GPUName、Preference/GPUIndex）の情報を取得する。
        /// </summary>
        /// <param name="iDeviceId">OpenCLのデバイス番号</param>
        /// <param name="pDeviceName">GPU名</param>
        /// <param name="pDriverVersion">ドライバのバージョン</param>
        /// <param name="usVRAMSize">VRAMサイズ(MB)</param>
        /// <param name="iPlatformId">OpenCLのプラットフォーム番号</param>
        /// <param name="pPlatformVendor">プラットフォームのベンダー</param>
        /// <param name="pPlatformVersion">プラットフォームのバージョン</param>
        /// <returns>GPUInfoの行番号。選ばれたGPUが一覧に無ければ-1（引数は変えない）</returns>
        public static int getSelectGPUInfo(ref int iDeviceId, ref string pDeviceName, ref string pDriverVersion,
            ref UInt16 usVRAMSize, ref int iPlatformId, ref string pPlatformVendor, ref string pPlatformVersion)
        {
            initialize(false);
            string sGPUName = getSPhotoproXMLFileStringValue("Preference/GPUName");
            int index;
            // The saved index is used only if it is in range and its row still has the saved name,
            // so a changed or reordered GPU set gives -1 instead of another device.
            if (sGPUName == null ||
                !int.TryParse(getSPhotoproXMLFileStringValue("Preference/GPUIndex"), out index) ||
                index < 0 || index >= m_listGPUInfo.Count ||
                !sGPUName.Equals(m_listGPUInfo[index][(int)CL_DEVICE_NAME]))
            {
                return -1;
            }

            Dictionary<int, string> info = m_listGPUInfo[index];
            // Column 0 is the platform's position in OpenCL's platform list and column 1 the
            // device's position among that platform's GPUs, as stored by readGPUInfo.
            iPlatformId = m_listGPUNumber[index][0];
            iDeviceId = m_listGPUNumber[index][1];
            pDeviceName = info[(int)CL_DEVICE_NAME];
            pDriverVersion = info[(int)CL_DRIVER_VERSION];
            // The size is stored in MB as text; 8589934592 bytes became "8192", which fits, while
            // 131072 would be clamped to 65535.
            usVRAMSize = (UInt16)Math.Min(ulong.Parse(info[(int)CL_DEVICE_GLOBAL_MEM_SIZE]), UInt16.MaxValue);
            pPlatformVendor = info[(int)CL_PLATFORM_VENDOR];
            pPlatformVersion = info[(int)CL_PLATFORM_VERSION];
            return index;
        }

        #endregion

        #region 内部処理

        /// <summary>
        /// XMLファイルを読み込む。
        /// </summary>
        /// <returns>true: 読めた　false: ファイルが無い、または読めない</returns>
        private static bool loadXml(string path, out XmlDocument document)
        {
            // Set before any check, so every false return leaves document null.
            document = null;
            if (!File.Exists(path))
            {
                return false;
            }
            try
            {
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.Load(path);
                if (xmlDocument.DocumentElement == null)
                {
                    return false;
                }
                document = xmlDocument;
                return true;
            }
            catch (XmlException)
            {
                // Only malformed XML is caught; other exceptions, such as I/O errors while
                // reading, reach the caller of initialize.
                return false;
            }
        }

        /// <summary>
        /// 設定XMLファイルを書き出す。フォルダが無ければ作る。
        /// </summary>
        private static bool saveXml()
        {
            try
            {
                // Creates the maker and program folders on the first save; if they already exist
                // this does nothing.
                Directory.CreateDirectory(Path.GetDirectoryName(m_strPreferenceFilePath));
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Indent = true;
                // false means no byte-order mark is written.
                settings.Encoding = new UTF8Encoding(false);
                // XmlWriter.Create replaces an existing file, so the whole tree is rewritten each
                // time.
                using (XmlWriter writer = XmlWriter.Create(m_strPreferenceFilePath, settings))
                {
                    m_xmlDocument.Save(writer);
                }
                return true;
            }
            catch (IOException)
            {
                // Write failures from I/O or permissions return false; other exceptions propagate.
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }

        /// <summary>
        /// フォント設定ファイルを読み込む。
        /// </summary>
        /// <returns>フォント情報（キー：フォントID、値：Font）。ファイルが無ければ空</returns>
        private static Hashtable readFontData(string path)
        {
            Hashtable hashTable = new Hashtable();
            if (!File.Exists(path))
            {
                return hashTable;
            }
            // Lines with fewer than four tab-separated fields are skipped, and a later line with
            // the same ID replaces an earlier one. Example: "ID\tname\t9.5\tBold, Italic" gives a
            // 9.5 pt Bold|Italic font, since Enum.Parse accepts comma-separated names.
            foreach (string strLine in File.ReadAllLines(path, Encoding.UTF8))
            {
                string[] label = strLine.Split('\t');
                if (label.Length < 4)
                {
                    continue;
                }
                FontStyle style = (FontStyle)Enum.Parse(typeof(FontStyle), label[3]);
                // InvariantCulture makes "9.5" parse the same under any system locale; unparsable
                // text throws.
                float size = float.Parse(label[2], CultureInfo.InvariantCulture);
                hashTable[label[0]] = new Font(label[1], size, style);
            }
            return hashTable;
        }

        /// <summary>
        /// OpenCLでGPUを調べてGPUInfoを作る。OpenCLが無い環境では空。
        /// </summary>
        private static void readGPUInfo()
        {
            // Rows collect in locals and are assigned at the end, so if a missing library or entry
            // point stops the probe, the rows found so far are kept.
            List<Dictionary<int, string>> listInfo = new List<Dictionary<int, string>>();
            List<int[]> listNumber = new List<int[]>();
            try
            {
                uint numPlatforms;
                // The first call with zero entries only asks for the count; a return of 0 is
                // OpenCL's success code.
                if (clGetPlatformIDs(0, null, out numPlatforms) == 0 && numPlatforms > 0)
                {
                    IntPtr[] platforms = new IntPtr[numPlatforms];
                    clGetPlatformIDs(numPlatforms, platforms, out numPlatforms);
                    for (int p = 0; p < platforms.Length; p++)
                    {
                        uint numDevices;
                        // A platform with no GPUs or an error is skipped, but p still counts it,
                        // so the stored platform number stays its position in OpenCL's list.
                        if (clGetDeviceIDs(platforms[p], CL_DEVICE_TYPE_GPU, 0, null, out numDevices) != 0 || numDevices == 0)
                        {
                            continue;
                        }
                        IntPtr[] devices = new IntPtr[numDevices];
                        clGetDeviceIDs(platforms[p], CL_DEVICE_TYPE_GPU, numDevices, devices, out numDevices);
                        // Vendor and version are read once per platform and shared by all of its
                        // devices.
                        string vendor = getPlatformString(platforms[p], CL_PLATFORM_VENDOR);
                        string version = getPlatformString(platforms[p], CL_PLATFORM_VERSION);
                        for (int d = 0; d < devices.Length; d++)
                        {
                            byte[] memSize = getDeviceInfo(devices[d], CL_DEVICE_GLOBAL_MEM_SIZE);
                            Dictionary<int, string> info = new Dictionary<int, string>();
                            info[(int)CL_DEVICE_NAME] = toCLString(getDeviceInfo(devices[d], CL_DEVICE_NAME));
                            info[(int)CL_DRIVER_VERSION] = toCLString(getDeviceInfo(devices[d], CL_DRIVER_VERSION));
                            // The 8-byte size is read in machine byte order and turned into MB;
                            // 4294967296 bytes gives "4096".
                            info[(int)CL_DEVICE_GLOBAL_MEM_SIZE] = (BitConverter.ToUInt64(memSize, 0) / 1024 / 1024).ToString(CultureInfo.InvariantCulture);
                            info[(int)CL_PLATFORM_VENDOR] = vendor;
                            info[(int)CL_PLATFORM_VERSION] = version;
                            listInfo.Add(info);
                            // Row order matches listInfo, pairing the platform position with the
                            // device position.
                            listNumber.Add(new int[] { p, d });
                        }
                    }
                }
            }
            catch (DllNotFoundException)
            {
                // OpenCLが入っていない
            }
            catch (EntryPointNotFoundException)
            {
            }
            // Without OpenCL both lists end up empty, not null.
            m_listGPUInfo = listInfo;
            m_listGPUNumber = listNumber;
        }

        private static string getPlatformString(IntPtr platform, uint paramName)
        {
            // Each OpenCL query runs twice: first for the byte size, then to fill a buffer of that
            // size.
            UIntPtr size;
            clGetPlatformInfo(platform, paramName, UIntPtr.Zero, null, out size);
            byte[] value = new byte[(int)size.ToUInt32()];
            clGetPlatformInfo(platform, paramName, size, value, out size);
            return toCLString(value);
        }

        private static byte[] getDeviceInfo(IntPtr device, uint paramName)
        {
            UIntPtr size;
            clGetDeviceInfo(device, paramName, UIntPtr.Zero, null, out size);
            byte[] value = new byte[(int)size.ToUInt32()];
            clGetDeviceInfo(device, paramName, size, value, out size);
            return value;
        }

        /// <summary>
        /// OpenCLの文字列（NUL終端）をstringにする。
        /// </summary>
        private static string toCLString(byte[] value)
        {
            // The text stops at the first NUL, or takes the whole buffer if there is none; Trim
            // then drops surrounding spaces, so "GPU  " plus NUL becomes "GPU".
            int length = Array.IndexOf(value, (byte)0);
            return Encoding.ASCII.GetString(value, 0, length < 0 ? value.Length : length).Trim();
        }

        /// <summary>
        /// When the OpenCL library cannot be loaded, the first call throws DllNotFoundException,
        /// which readGPUInfo catches.
        /// </summary>
        [DllImport("OpenCL")]
        private static extern int clGetPlatformIDs(uint num_entries, IntPtr[] platforms, out uint num_platforms);

        [DllImport("OpenCL")]
        private static extern int clGetPlatformInfo(IntPtr platform, uint param_name, UIntPtr param_value_size, byte[] param_value, out UIntPtr param_value_size_ret);

        [DllImport("OpenCL")]
        private static extern int clGetDeviceIDs(IntPtr platform, ulong device_type, uint num_entries, IntPtr[] devices, out uint num_devices);

        [DllImport("OpenCL")]
        private static extern int clGetDeviceInfo(IntPtr device, uint param_name, UIntPtr param_value_size, byte[] param_value, out UIntPtr param_value_size_ret);

        #endregion
    }
}
