/*
 * Sets up and tears down the image-editing back end and builds adjustment parameters for opened
 * images. The private constructor creates the managers, the working folders and the request-order
 * state. getDllVerInfo then fills the shared capability list, which both adjustment-parameter
 * methods need to be non-empty. Capability data for an image is picked from that list by camera
 * model, process version, file version and firmware; for FOVi files these come from the first
 * x3fDataList entry, except in getClassDllCapabilityData. Closing windows frees surfaces and
 * deletes the per-window temp files tmp1 to tmp3. The application's own exceptions are rethrown,
 * others go to throwDortanexException, and finally blocks log an error code when one is set or the
 * result is nonzero.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Collections.Generic;
using LanveNor.Manager.ParameterManager;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.VersionCheckManager;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Common;

namespace LanveNor.Main.MainProcess
{
    /// <summary>
    /// main process クラス
    /// </summary>
    public partial class MainProcess
    {
        /* Plug-in SDK VERISION DEVINITION ******************************/
        private List<ClassDllCapabilityData> m_clsDllCapabilityDataList;
        /* Management ***************************************************/
        private ClassVersionCheckManager m_clsVersionCheckManager;
        private ClassParameterManager m_clsParameterManager;
        private LanveNor.Manager.FileIOManager.FileIOManager m_fileIoManager;
        /// <summary>
        /// Owns the processing surfaces: initSurface runs from initializeProcess, and
        /// returnSurface, returnInitialSurface and finalizeEditImageMain hand surfaces and window
        /// resources back to it.
        /// </summary>
        private ClassImageProcessingManager m_clsImageProcessingManager;
        /// <summary>
        /// Per-window info. getAdjustmentParameters indexes its reviewWindowInfoItemArray with a
        /// zero-based window number, and returnInitialSurface resets its lastActiveWindowNo to 0.
        /// </summary>
        public ReviewWindowInfoManagement reviewWindowInfoManagement
        {
            get { return m_reviewWindowInfoManagement; }
            set { m_reviewWindowInfoManagement = value; }
        }

        // for Rendering Pro
        public bool RequestComposeRetry
        {
            get { return m_RequestComposeRetry; }
            set { m_RequestComposeRetry = value; }
        }

        public FrameCheckWindowInfoManagement frameCheckWindowInfoManagement
        {
            get { return m_frameCheckWindowInfoManagement; }
            set { m_frameCheckWindowInfoManagement = value; }
        }

        private ReviewWindowInfoManagement m_reviewWindowInfoManagement;
        private FrameCheckWindowInfoManagement m_frameCheckWindowInfoManagement;
        /* AdjustmentParametersSettingFile Object ***********************/
        private AdjustmentParametersSettingFile m_adjustmentParametersSettingFile;

        //List of each dll information
        public List<ClassDllCapabilityData> clsDllCapabilityDataList
        {
            // Filled by getDllVerInfo through the version check manager and read by every
            // capability lookup in this class, so replacing it through this setter changes what
            // those lookups choose from.
            set { m_clsDllCapabilityDataList = value; }
            get { return m_clsDllCapabilityDataList; }
        }

        //the image processing manager of the process, whose surface library all share
        public ClassImageProcessingManager clsImageProcessingManager
        {
            // Read-only from outside; the manager is created in the constructor.
            get { return m_clsImageProcessingManager; }
        }

        //for customAdjust
        public CustomAdjust customAdjust
        {
            // Forwards to the settings file object, which the constructor creates before any
            // caller can reach this property; that object is initialized in initializeProcess and
            // written by terminateProcess.
            set { m_adjustmentParametersSettingFile.customAdjust = value; }
            get { return m_adjustmentParametersSettingFile.customAdjust; }
        }

        public bool lockTaken
        {
            get { return m_lockTaken; }
        }

        public string funcImageFileName
        {
            get { return m_funcImageFileName; }
        }

        public ClassAdjustmentParameters CurrentAdjustParam
        {
            get { return m_CurrentAdjustParam; }
        }

        private object m_syncObject;
        private bool m_lockTaken;

        //Error code
        private const string ERROR_CODE_C_1 = "C-1";
        private const string ERROR_CODE_C_2 = "C-2";
        private const string ERROR_CODE_C_3 = "C-3";
        private const string ERROR_CODE_C_4 = "C-4";
        private const string ERROR_CODE_C_5 = "C-5";
        private const string ERROR_CODE_C_6 = "C-6";
        private const string ERROR_CODE_C_7 = "C-7";
        private const string ERROR_CODE_C_8 = "C-8";
        private const string ERROR_CODE_C_9 = "C-9";
        private const string ERROR_CODE_C_10 = "C-10";
        private const string ERROR_CODE_C_11 = "C-11";
        private const string ERROR_CODE_C_12 = "C-12";
        private const string ERROR_CODE_C_13 = "C-13";
        private const string ERROR_CODE_C_14 = "C-14";
        private const string ERROR_CODE_C_15 = "C-15";
        private const string ERROR_CODE_C_16 = "C-16";
        private const string ERROR_CODE_C_17 = "C-17";

        // member for Initial Browser and Review Window
        private IntPtr m_InputSurface = IntPtr.Zero;

        //temp folder name
        private const string TEMP_INPUT_IMAGE1 = "/tmp1";
        /// <summary>
        /// Together with TEMP_INPUT_IMAGE1 and TEMP_INPUT_IMAGE3 these are appended to m_tmpPath,
        /// one temp file per window number 1 to 3; for example, window 2 uses m_tmpPath + "/tmp2".
        /// finalizeEditImageMain or returnInitialSurface deletes them.
        /// </summary>
        private const string TEMP_INPUT_IMAGE2 = "/tmp2";
        private const string TEMP_INPUT_IMAGE3 = "/tmp3";

        //image size temp files is saved
        private int m_iInputImageSize1 = 0;
        private int m_iInputImageSize2 = 0;
        private int m_iInputImageSize3 = 0;

        //bitmap arry size of InputBitmap
        private const int INPUT_BITMAP_ARRAY_SIZE = 84000;

        //LocalApplicationDataPath
        private string m_localAppDataPath;
        /// <summary>
        /// Folder named after the running executable under the local application data folder; it is
        /// the parent of m_tmpPath and is handed to the settings file object.
        /// </summary>
        private string m_brirerelPath;

        /// <summary>
        /// tmp folder Path
        /// </summary>
        private string m_tmpPath;

        // for cache
        private IntPtr m_pLastCamFile;
        private IntPtr m_pLastLensData;
        private IntPtr m_pLastImageUniqueID;
        private UInt16 m_usLastProcessedWindowID;

        #region diretory path

        /// <summary>
        /// These path parts start with a slash and are appended by string concatenation, not by
        /// Path.Combine. getLensDBPath joins them into the chromatic lens database path, and
        /// TMP_DIRECTORY ends m_tmpPath.
        /// </summary>
        private const string LIBRALY_DIRECTORY = "/Library";
        private const string APP_SUPPORT_DIRECTORY = "/Application Support";
        private const string LENSUPDINFO_DIRECTORY = "/.LensData";
        private const string LENSDB_DIRECTORY = "/LensDatabase";
        private const string CHROMATIC_DIRECTORY = "/Chromatic";
        private const string TMP_DIRECTORY = "/Temp";

        #endregion

        private const int X3F_PIXCEL_BYTE_SIZE = 12;

        // for X3f preference
        private const string conststag_X3F_Name = "Filter/X3F_Name";
        private const string conststag_X3F_NameBW = "Filter/X3F_NameBW";

        // for_function_image
        private string m_funcImageFileName;

        /// <summary>
        /// Imageの横幅
        /// </summary>
        private UInt16 m_usLastWidth;
        /// <summary>
        /// Imageの高さ
        /// </summary>
        private UInt16 m_usLastHeight;

        // current Param
        private ClassAdjustmentParameters m_CurrentAdjustParam;

        // for Rendering Pro
        private bool m_RequestComposeRetry;

        //block flag
        private bool m_block;

        //X3iPrintをしたかフラグ
        public bool isX3IPrint = false;

        // 前回の起動モード
        private EmFilterMode m_preMode;

        // 前回の画像調整パラメータ（ノーマル）
        private ClassAdjustmentParameters m_pretAdjustParam;

        // 前回の画像調整パラメータ（クイック）
        private ClassAdjustmentParameters m_pretAdjustParam_quick;

        //編集プリントであるかのフラグ
        public bool isEditPrint = false;

        //クイック編集ジャケットを編集するためのフラグ
        public bool isQuick = false;

        // プリント指示ダイアログNo（リトライカウントアップ用）
        private int m_nDisplayingPrintDialogNo;

        // リトライ用画像調整パラメータ
        private ClassAdjustmentParameters m_clRetryAdjustParam;

        /// <summary>
        /// プリント指示ダイアログを表示中か（リトライカウントアップ用）
        /// </summary>
        private bool m_bReRequestProcess;

        #region Rendering Pro

        /// <summary>
        /// 処理ID
        /// </summary>
        private E_RPEventProcessID m_eProcessID;

        /// <summary>
        /// 処理イベントテーブル
        /// </summary>
        private E_RPEventProcessID[,] m_eRpEventTable;

        /// <summary>
        /// One order slot for each E_RPOrderNo value below E_MAX, allocated in the constructor;
        /// releaseCallback clears the callbacks of slots 0 and 1.
        /// </summary>
        private stRpOrder[] m_stRpOrder;

        /// <summary>
        /// RenderingPro用のリトライ出来る最初のイベントを設定
        /// </summary>
        private E_RPEventID m_eRpFirstRetryDlgOrder;

        #endregion

        /// <summary>
        /// Binds the Windows kernel32 CopyMemory export, which copies count bytes from src to dest;
        /// both pointers must address at least count bytes of unmanaged memory.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "CopyMemory")]
        public static extern void CopyMemory(System.IntPtr dest, System.IntPtr src, uint count);

        /// <summary>
        /// インスタンスを取得する
        /// </summary>
        /// <returns>MainProcessのインスタンス</returns>
        public static MainProcess getInstance()
        {
            // Returns the static m_mainProcess; the constructor is private, so no other class can
            // create an instance.
            return m_mainProcess;
        }

        /// <summary>
        /// コンストラクタ: the managers, the working folders and the request-process state that
        /// the members of this class work on.
        /// </summary>
        private MainProcess()
        {
            // The managers and collections are created first, so the getters above return live
            // objects as soon as the instance exists.
            m_clsDllCapabilityDataList = new List<ClassDllCapabilityData>();
            m_clsVersionCheckManager = new ClassVersionCheckManager();
            m_clsParameterManager = new ClassParameterManager();
            m_fileIoManager = new LanveNor.Manager.FileIOManager.FileIOManager();
            m_clsImageProcessingManager = new ClassImageProcessingManager();
            m_reviewWindowInfoManagement = new ReviewWindowInfoManagement();
            m_frameCheckWindowInfoManagement = new FrameCheckWindowInfoManagement();
            m_syncObject = new object();

            // Example: with a local application data folder of C:\Users\a\AppData\Local and an
            // executable name of App, m_brirerelPath becomes C:\Users\a\AppData\Local\App and
            // m_tmpPath becomes C:\Users\a\AppData\Local\App/Temp, because TMP_DIRECTORY is
            // concatenated rather than combined.
            m_localAppDataPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            m_brirerelPath = Path.Combine(m_localAppDataPath, LanveNorUtility.ExeProcessname.sExeProcessName);
            m_tmpPath = m_brirerelPath + TMP_DIRECTORY;
            // CreateDirectory also creates missing parent folders and does nothing when the folder
            // already exists, so repeated starts leave existing content in place; the per-window
            // temp files tmp1 to tmp3 live in this folder.
            Directory.CreateDirectory(m_tmpPath);
            // The work folder of the image savers (003) and of the engines (004) is made at start too.
            Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) + Const.LIBRALY_DIRECTORY + Const.APP_SUPPORT_DIRECTORY, LanveNorUtility.ExeProcessname.sExeProcessName) + Const.TMP_DIRECTORY);
            // The work folder of the windows (the editor's frame copies and exposure view, the review window's print and warning) too.
            Directory.CreateDirectory(m_localAppDataPath + Path.Combine(Const.DORTANEX_DIRECTORY, LanveNorUtility.ExeProcessname.sExeProcessName) + Const.TMP_DIRECTORY);
            // Built only after m_brirerelPath is set, because it is given that folder; its
            // initialize and writeSettingXml calls come later, from initializeProcess and
            // terminateProcess.
            m_adjustmentParametersSettingFile = new AdjustmentParametersSettingFile(m_brirerelPath);

            // The previous and retry parameter holders start as default parameter objects, not
            // null.
            m_pretAdjustParam = new ClassAdjustmentParameters();
            m_pretAdjustParam_quick = new ClassAdjustmentParameters();
            m_clRetryAdjustParam = new ClassAdjustmentParameters();
            m_nDisplayingPrintDialogNo = DisplayingPrintDialogNoDefault;

            m_stRpOrder = new stRpOrder[(int)E_RPOrderNo.E_MAX];
            initRequestProcessOrderCtrl();
            m_eRpEventTable = createRpEventTable();
        }

        /// <summary>
        /// DLLのCapability情報を取得する
        /// </summary>
        /// <returns>0 : success</returns>
        public int getDllVerInfo()
        {
            int iRet = 0;
            // Preset to C-14 because the finally block logs this code whenever iRet is nonzero,
            // which includes a nonzero return from makeDllCapabilityDataList with no exception.
            string errCode = ERROR_CODE_C_14;

            try
            {
                // 各DLLのCapability情報を取得する
                iRet = m_clsVersionCheckManager.makeDllCapabilityDataList(m_clsDllCapabilityDataList);
            }
            catch (LanveNorException e)
            {
                LanveNorUtility.InitLog("m_clsVersionCheckManager.makeDllCapabilityDataList() failed. Message:" + e.Message, false);
                // If the exception came from inside the call, iRet was never assigned and is still
                // 0, so the finally block logs nothing for this path.
                throw e;
            }
            catch (Exception e)
            {
                LanveNorUtility.InitLog("m_clsVersionCheckManager.makeDllCapabilityDataList() failed. Message:" + e.Message, false);
                // Set to 1 before wrapping, so the finally block logs errCode, which
                // throwDortanexException receives by reference and may change.
                iRet = 1;
                LanveNorException.throwDortanexException(e, ref errCode);
            }
            finally
            {
                if (iRet != 0)
                {
                    logOut(errCode);
                }
            }

            // 0 when the list was built; otherwise the manager's own return value is passed
            // through.
            return iRet;
        }

        /// <summary>
        /// MainProcessを初期化する
        /// </summary>
        /// <returns>0 : success</returns>
        public int initializeProcess()
        {
            LanveNorUtility.InitLog("start initializeProcess()", false);
            int iRet = 0;
            string errCode = null;

            try
            {
                LanveNorUtility.InitLog("---startup dir---:" + PreferenceManager.getSPhotoproXMLFileStringValue("Thumb/ThumbDir"), false);

                // The settings file is initialized before the processing surface; if it throws,
                // initSurface is not reached.
                m_adjustmentParametersSettingFile.initialize();

                // 現像処理用サーフェイスの初期化
                m_clsImageProcessingManager.initSurface();
            }
            catch (LanveNorException e)
            {
                LanveNorUtility.InitLog("LanveNorException occurred", false);
                throw e;
            }
            catch (Exception e)
            {
                LanveNorUtility.InitLog("Exception occurred message:" + e.Message, false);
                // The -1 reaches the caller only if control comes back from
                // throwDortanexException.
                iRet = -1;
                LanveNorException.throwDortanexException(e, ref errCode);
            }
            finally
            {
                // errCode starts as null and is logged only when throwDortanexException sets it.
                if (errCode != null)
                {
                    logOut(errCode);
                }
            }

            return iRet;
        }

        /// <summary>
        /// PreferenceManagerを初期化する
        /// </summary>
        /// <returns>0 : success</returns>
        public int initializePreferenceMgr()
        {
            int iRet = 0;
            string errCode = null;

            try
            {
                // A false from initialize gives -1 without an exception, and because errCode stays
                // null, nothing is logged for that case.
                if (PreferenceManager.initialize(false) == false)
                {
                    iRet = -1;
                }
            }
            catch (LanveNorException e)
            {
                LanveNorUtility.InitLog("LanveNorException occurred", false);
                throw e;
            }
            catch (Exception e)
            {
                LanveNorUtility.InitLog("Exception occurred message:" + e.Message, false);
                iRet = -1;
                LanveNorException.throwDortanexException(e, ref errCode);
            }
            finally
            {
                if (errCode != null)
                {
                    logOut(errCode);
                }
            }

            return iRet;
        }

        /// <summary>
        /// MainProcessを終了する
        /// </summary>
        /// <returns>0 : success</returns>
        public int terminateProcess()
        {
            int iRet = 0;
            string errCode = null;

            // Each step runs even when an earlier one reports failure. A false from
            // PreferenceManager.end only sets -1, and the settings are still written and the named
            // helper processes still stopped.
            try
            {
                // 処理プロセスの終了処理を行う
                if (PreferenceManager.end() == false)
                {
                    iRet = -1;
                }

                // AdjustmentParametersSettingFile データ書き込み
                m_adjustmentParametersSettingFile.writeSettingXml(null);

                //スペシャル用にx3iprintbuttonを追加したことにより、FileConverterが消えないことがあるので追加。
                Process[] tmpProcess;
                // GetProcessesByName returns an empty array when no process of that name runs.
                // HasExited is checked so that Kill is only sent to processes still running.
                tmpProcess = System.Diagnostics.Process.GetProcessesByName("FileConverter");
                foreach (Process pro in tmpProcess)
                {
                    if (false == pro.HasExited)
                    {
                        pro.Kill();
                        LanveNorUtility.Log("Kill FileConverter in terminateProcess", false);
                    }
                }
            }
            catch (LanveNorException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                iRet = -1;
                LanveNorException.throwDortanexException(e, ref errCode);
            }
            finally
            {
                if (errCode != null)
                {
                    logOut(errCode);
                }
            }

            return iRet;
        }

        /// <summary>
        /// 画像情報からDLLのCapability情報を取得する
        /// </summary>
        /// <param name="fileInfo">画像情報</param>
        /// <returns>DLLのCapability情報</returns>
        public ClassDllCapabilityData getClassDllCapabilityData(ImageFileInfo fileInfo)
        {
            // Unlike getClsDllCapabilityData, version data is read from fileInfo itself even for
            // FOVi files.
            string cameraModel = null;
            ulong processVersion = 0;
            uint x3fVersion = 0;
            ClassDllCapabilityData clsDllCapabilityData = null;
            string errCode = null;

            try
            {
                if (fileInfo != null)
                {
                    // checkX3FFileVersion fills the three ref locals. Together with the firmware
                    // string and the image limit status, they select the matching entry from the
                    // shared capability list.
                    checkX3FFileVersion(fileInfo, ref cameraModel, ref processVersion, ref x3fVersion);
                    string strCamFirData = getCamFWVersion(fileInfo);
                    clsDllCapabilityData = SelectDllCapabilityData.selectDllCapabilityData(m_clsDllCapabilityDataList, x3fVersion, cameraModel, processVersion, strCamFirData, fileInfo.getImageLimitStatus());
                }
                else
                {
                    // A null fileInfo does not throw here: it sets C-14 so the finally block logs
                    // it, and null is returned.
                    errCode = ERROR_CODE_C_14;
                }
            }
            catch (LanveNorException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                LanveNorException.throwDortanexException(e, ref errCode);
            }
            finally
            {
                if (errCode != null)
                {
                    logOut(errCode);
                }
            }

            // null when fileInfo was null; otherwise whatever the selection returned.
            return clsDllCapabilityData;
        }

        /// <summary>
        /// レンズデータベース（Chromatic）のパスを返す
        /// </summary>
        /// <returns>パス</returns>
        public string getLensDBPath()
        {
            // Path.Combine joins only the profile part with the executable name; the other parts
            // are appended. Example: profile C:\Users\a and name App give
            // C:\Users\a/Library/Application Support\App/.LensData/LensDatabase/Chromatic on
            // Windows.
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) + LIBRALY_DIRECTORY + APP_SUPPORT_DIRECTORY, LanveNorUtility.ExeProcessname.sExeProcessName) + LENSUPDINFO_DIRECTORY + LENSDB_DIRECTORY + CHROMATIC_DIRECTORY;
        }

        #region Initial Browser

        /// <summary>
        /// release given surface
        /// </summary>
        /// <param name="retSurf"></param>
        public void returnSurface( IntPtr retSurf )
        {
            // Passes the pointer straight to the image processing manager with a second argument
            // of 0; the caller's own pointer variable is not cleared.
            m_clsImageProcessingManager.returnSurface( retSurf , 0);
        }

        /// <summary>
        /// InitialBrowser終了時の処理
        /// </summary>
        public void returnInitialSurface()
        {
            // free Initial Surface
            this.m_clsImageProcessingManager.returnSurface( m_InputSurface, 0);
            // Cleared after release, so a later call hands IntPtr.Zero to returnSurface rather
            // than the freed pointer again.
            m_InputSurface = IntPtr.Zero;

            // delete temporaly image file
            if (File.Exists(m_tmpPath + TEMP_INPUT_IMAGE1))
            {
                // Each of the three window temp files is deleted only if it exists, so missing
                // files are skipped without error.
                File.Delete(m_tmpPath + TEMP_INPUT_IMAGE1);
            }

            if (File.Exists(m_tmpPath + TEMP_INPUT_IMAGE2))
            {
                File.Delete(m_tmpPath + TEMP_INPUT_IMAGE2);
            }

            if (File.Exists(m_tmpPath + TEMP_INPUT_IMAGE3))
            {
                File.Delete(m_tmpPath + TEMP_INPUT_IMAGE3);
            }

            // Resets the active window number to 0, the value the first finalizeEditImage overload
            // falls back on when no window ID is passed.
            reviewWindowInfoManagement.lastActiveWindowNo = 0;
        }

        #endregion

        #region ReviewWindow

        /// <summary>
        /// 画像編集終了処理を行う（REVIEW WINDOW終了時呼び出し）
        /// </summary>
        /// <param name="fileInfo">画像情報</param>
        /// <param name="isDeleteTempFile">TMPフォルダを削除するか</param>
        /// <param name="eFreeType">リソース解放の種類</param>
        public void finalizeEditImage(ImageFileInfo fileInfo, bool isDeleteTempFile, E_FREE_DLL eFreeType = E_FREE_DLL.E_FREE_DLL_WINDOW, int aWindowID = 0)
        {
            string errCode = null;

            try
            {
                LanveNorUtility.Log();

                // The window to finalize is the last active one unless a nonzero aWindowID is
                // given; passing 0 keeps the fallback.
                int tempWindowID = reviewWindowInfoManagement.lastActiveWindowNo;
                if (aWindowID != 0)
                {
                    tempWindowID = aWindowID;
                }

                //FileDLC取得
                ClassDllCapabilityData tempclsDllCapabilityData = getCapabilityDataClass(fileInfo);
                //処理開始
                finalizeEditImageMain(tempclsDllCapabilityData, isDeleteTempFile, tempWindowID, eFreeType);
            }
            catch (LanveNorException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                LanveNorException.throwDortanexException(e, ref errCode);
            }
            finally
            {
                if (errCode != null)
                {
                    logOut(errCode);
                }
            }
        }

        /// <summary>
        /// 画像編集終了処理を行う（THUMBNAIL WINDOW終了時呼び出し）
        /// </summary>
        /// <param name="fileInfo">画像情報</param>
        /// <param name="isDeleteTempFile">TMPフォルダを削除するか</param>
        /// <param name="iWindowNo">サムネイルID</param>
        /// <param name="eFreeType">リソース解放の種類</param>
        public void finalizeEditImage(ImageFileInfo fileInfo, bool isDeleteTempFile, int iWindowNo, E_FREE_DLL eFreeType = E_FREE_DLL.E_FREE_DLL_WINDOW)
        {
            // Calls with an int as the third argument bind here rather than to the overload above,
            // even with the literal 0: int matches exactly, while 0 only converts to E_FREE_DLL.
            // Example: finalizeEditImage(f, true, 2) finalizes window 2 and deletes tmp2. fileInfo
            // must not be null, because getClsDllCapabilityData reads it.
            string errCode = null;

            try
            {
                //fileInfoのFileType識別はしない。

                //FileDLC取得
                ClassDllCapabilityData tempclsDllCapabilityData = getClsDllCapabilityData(fileInfo);
                //処理開始
                finalizeEditImageMain(tempclsDllCapabilityData, isDeleteTempFile, iWindowNo, eFreeType);
            }
            catch (LanveNorException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                LanveNorException.throwDortanexException(e, ref errCode);
            }
            finally
            {
                if (errCode != null)
                {
                    logOut(errCode);
                }
            }
        }

        /// <summary>
        /// 画像編集終了処理を行う（実処理部分、共通）
        /// </summary>
        /// <param name="clsDllCapabilityData">Mlp.dllのバーション情報保持クラス</param>
        /// <param name="isDeleteTempFile">TMPフォルダを削除するか</param>
        /// <param name="iWindowNo">ウィンドウNOかサムネイルID</param>
        /// <param name="eFreeType">リソース解放の種類</param>
        public void finalizeEditImageMain(ClassDllCapabilityData clsDllCapabilityData, bool isDeleteTempFile, int iWindowNo, E_FREE_DLL eFreeType)
        {
            string errCode = null;

            try
            {
                // The cached last width and height are zeroed first, even when no capability data
                // is given or a later step throws.
                m_usLastWidth = 0;
                m_usLastHeight = 0;

                // A null capability skips the engine-side finalization, but the temp file below is
                // still deleted when requested.
                if (clsDllCapabilityData != null)
                {
                    m_clsImageProcessingManager.finalizeEditingImage(clsDllCapabilityData, (UInt16)iWindowNo, eFreeType);
                }

                if (isDeleteTempFile == true)
                {
                    string sTempFilePath = "";

                    // Only window numbers 1, 2 and 3 have temp files. For any other number, such
                    // as a thumbnail ID of 7, no file is picked and nothing is deleted.
                    switch (iWindowNo)
                    {
                        case 1:
                            sTempFilePath = m_tmpPath + TEMP_INPUT_IMAGE1;
                            break;
                        
                        case 2:
                            sTempFilePath = m_tmpPath + TEMP_INPUT_IMAGE2;
                            break;
                        
                        case 3:
                            sTempFilePath = m_tmpPath + TEMP_INPUT_IMAGE3;
                            break;
                    }

                    if (File.Exists(sTempFilePath))
                    {
                        File.Delete(sTempFilePath);
                    }
                }
            }
            catch (LanveNorException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                LanveNorException.throwDortanexException(e, ref errCode);
            }
            finally
            {
                if (errCode != null)
                {
                    logOut(errCode);
                }
            }
        }

        /// <summary>
        /// Mlp.dllのバージョン情報保持クラスを返す
        /// </summary>
        /// <param name="fileInfo">参照アドレス</param>
        /// <returns>Mlp.dllのバージョン情報保持クラス</returns>
        public ClassDllCapabilityData getClsDllCapabilityData(ImageFileInfo fileInfo)
        {
            // fileInfo must not be null, because its FileType is read first. For FOVi files the
            // first element of x3fDataList supplies the camera data, so that list must hold at
            // least one entry.
            string cameraModel = "";
            ulong processVersion = 0;
            uint x3fVersion = 0;
            String strCamFirData = "";

            if (fileInfo.FileType == EmFileType.FOVi)
            {
                checkX3FFileVersion(fileInfo.x3fDataList[0], ref cameraModel, ref processVersion, ref x3fVersion);
                strCamFirData = getCamFWVersion(fileInfo.x3fDataList[0]);
            }
            else
            {
                checkX3FFileVersion(fileInfo, ref cameraModel, ref processVersion, ref x3fVersion);
                strCamFirData = getCamFWVersion(fileInfo);
            }

            // Returns whatever the selection picks from the shared list; there is no null or
            // empty-list check here.
            return SelectDllCapabilityData.selectDllCapabilityData(clsDllCapabilityDataList, x3fVersion, cameraModel, processVersion, strCamFirData, fileInfo.getImageLimitStatus());

        }

        #endregion ReviewWindow

        #region ThumbnailWindow
       
        /// <summary>
        /// リリース用コールバック解放
        /// </summary>
        public void releaseCallback()
        {
            // Drops the end-of-edit and progress callbacks of order slots 0 and 1 only, so those
            // slots no longer refer to the delegates; any other slots keep theirs.
            m_stRpOrder[0].m_OrderParam.imageEditEndCallBack = null;
            m_stRpOrder[0].m_OrderParam.progressBarCallBack = null;
            m_stRpOrder[1].m_OrderParam.imageEditEndCallBack = null;
            m_stRpOrder[1].m_OrderParam.progressBarCallBack = null;
        }

        #endregion

        #region Adjustment Parameters

        /// <summary>
        /// 画像調整パラメータ値を取得する
        /// </summary>
        /// <param name="filterMode">現在のモード</param>
        /// <param name="reviewWindowNo">リビューウインドウNo</param>
        /// <param name="customName">カスタム名</param>
        /// <param name="IfParam">アダプトメントパラメータインターフェース</param>
        /// <param name="clsAdjustmentParameters">調整パラメータ構造体(INPUT)</param>
        /// <returns>0 : success</returns>
        public int getAdjustmentParameters(EmFilterMode filterMode, int reviewWindowNo, string customName, AdjustmentParametersIF IfParam, ref ClassAdjustmentParameters clsAdjustmentParameters)
        {
            int iRet = 0;
            string cameraModel = "";
            ulong processVersion = 0;
            uint x3fVersion = 0;
            // Preset to C-14; the finally block logs it whenever iRet is nonzero, which covers
            // both the invalid-input path and a null capability selection.
            string errCode = ERROR_CODE_C_14;
            ClassDllCapabilityData clsDllCapabilityData = null;

            StructAdjustmentParametersFloat clstempParam;
            // The scratch struct starts from a default parameter object. In CUSTOM mode on FOVb or
            // FOVi files, nothing below reads file values into it, so the header and custom values
            // are layered on these defaults.
            clstempParam = new StructAdjustmentParametersFloat();
            SetAdjustmentParametersUI.AdjustmentParametersStrucClassDataTotFloatData(new ClassAdjustmentParameters(), ref clstempParam);

            // Exceptions of the application's own type are passed up unchanged. Any other
            // exception is wrapped through throwDortanexException.
            try
            {
                // 不正な値渡しをチェック
                if (IfParam.cFileInfo != null && m_clsDllCapabilityDataList != null && m_clsDllCapabilityDataList.Count != 0)
                {
                    // 現在のprocessModeを退避
                    short s_tempProcessMode = (short)clsAdjustmentParameters.eProcessMode;
                    // Process mode and rotation are saved on entry. The mode is written back near
                    // the end, and the rotation is compared to decide whether its field stays
                    // marked as present.
                    ERotate ertRotatetemp = clsAdjustmentParameters.eRotate;
                    string strCamFWVersion = "";

                    // x3ファイル情報チェック
                    if (IfParam.cFileInfo.FileType == EmFileType.FOVi)
                    {
                        checkX3FFileVersion(IfParam.cFileInfo.x3fDataList[0], ref cameraModel, ref processVersion, ref x3fVersion);
                        strCamFWVersion = getCamFWVersion(IfParam.cFileInfo.x3fDataList[0]);
                    }
                    else
                    {
                        checkX3FFileVersion(IfParam.cFileInfo, ref cameraModel, ref processVersion, ref x3fVersion);
                        strCamFWVersion = getCamFWVersion(IfParam.cFileInfo);
                    }

                    // eProcessVersionを退避
                    clsAdjustmentParameters.eProcessVersion = (EProcessVersion)processVersion;

                    // バージョン情報取得
                    clsDllCapabilityData = SelectDllCapabilityData.selectDllCapabilityData(clsDllCapabilityDataList, x3fVersion, cameraModel, processVersion, strCamFWVersion, IfParam.cFileInfo.getImageLimitStatus());

                    // ColorModeの退避
                    uint dwColorModeRecode = (uint)clsAdjustmentParameters.eImageData;

                    // LastSection -> Reviewへ変更
                    if ((EmFilterMode.AUTO_MODE == filterMode) && (0 == reviewWindowNo))
                    {
                        // AUTO with window 0 is handled as X3F mode. The last section stored for
                        // the file goes into IfParam's color or mono slot, chosen by the current
                        // process mode, and the window number is left at 0.
                        filterMode = EmFilterMode.X3F_MODE;

                        if (clsAdjustmentParameters.eProcessMode == EProcessMode.E_PROCESS_MODE_COLOR)
                        {
                            IfParam.eColorSec = getSppaLastSection(IfParam.cFileInfo, EProcessMode.E_PROCESS_MODE_COLOR);
                        }
                        else
                        {
                            IfParam.eMonoSec = getSppaLastSection(IfParam.cFileInfo, EProcessMode.E_PROCESS_MODE_MONO);
                        }
                    }
                    else
                    {
                        // それ以外の場合はウィンドウ番号を-1する
                        reviewWindowNo -= 1;
                    }

                    // Callers pass 1-based window numbers and the array is 0-based, so window 3
                    // reads reviewWindowInfoItemArray[2]. This branch is only reached with a
                    // caller number of 1 or more, because AUTO with 0 was switched to X3F above.
                    if (EmFilterMode.AUTO_MODE == filterMode)
                    {
                        // ReviewWindowにあるデータを取得
                        fillAdjustParamFromFileInfo(IfParam.cFileInfo, dwColorModeRecode, ref clsAdjustmentParameters);
                        // The values taken from the file info are filled first, and then the
                        // window entry's copyAutoParam is called with the same parameter object.
                        m_reviewWindowInfoManagement.reviewWindowInfoItemArray[reviewWindowNo].clsAutoAdjustmentParameters.copyAutoParam(ref clsAdjustmentParameters);

                        // For FOVb and FOVi files, the values recorded in the file then replace
                        // the aspect ratio, trimming, color mode, white balance, residual, noise
                        // and defringe settings.
                        if (EmFileType.FOVb == IfParam.cFileInfo.FileType || EmFileType.FOVi == IfParam.cFileInfo.FileType)
                        {
                            // ファイルに記録された値で置き換え
                            StructAdjustmentParametersFloat clsFileParam = new StructAdjustmentParametersFloat();
                            SetAdjustmentParametersFileIO.AdjustmentParametersFileIOToStructFloatData(IfParam, ref clsFileParam);
                            clsAdjustmentParameters.eAspectRatio = (E_ASPECT_RATIO_SETTING)clsFileParam.eAspectRatioEnum;
                            clsAdjustmentParameters.usTrimmingBottom = (ushort)clsFileParam.usTrimmingBottom;
                            clsAdjustmentParameters.usTrimmingTop = (ushort)clsFileParam.usTrimmingTop;
                            clsAdjustmentParameters.usTrimmingLeft = (ushort)clsFileParam.usTrimmingLeft;
                            clsAdjustmentParameters.usTrimmingRight = (ushort)clsFileParam.usTrimmingRight;
                            clsAdjustmentParameters.eColorMode = (EColorMode)(ushort)clsFileParam.eColorMode;
                            clsAdjustmentParameters.eWhiteBalancePreset = (EWhiteBalancePreset)(ushort)clsFileParam.eWhiteBalancePreset;
                            // Float values from the file become rationals using the step of the
                            // chosen capability entry. clsDllCapabilityData is dereferenced here,
                            // so a null selection ends in the general catch with -1.
                            clsAdjustmentParameters.srWhiteBalanceTemperature = AdjustmentParametersItemChange.FLOATtoSRATIONAL(clsFileParam.srWhiteBalanceTemperature, clsDllCapabilityData.srWhiteBalanceTemperatureStep);
                            clsAdjustmentParameters.srResidualColor = AdjustmentParametersItemChange.FLOATtoSRATIONAL(clsFileParam.srResidualColor, clsDllCapabilityData.srResidualColorStep);
                            clsAdjustmentParameters.srResidualMonochrome = AdjustmentParametersItemChange.FLOATtoSRATIONAL(clsFileParam.srResidualMonochrome, clsDllCapabilityData.srResidualMonochromeStep);
                            clsAdjustmentParameters.srChromaNoiseColor = AdjustmentParametersItemChange.FLOATtoSRATIONAL(clsFileParam.srChromaNoiseColor, clsDllCapabilityData.srChromaNoiseColorStep);
                            clsAdjustmentParameters.srLumaNoiseColor = AdjustmentParametersItemChange.FLOATtoSRATIONAL(clsFileParam.srLumaNoiseColor, clsDllCapabilityData.srLumaNoiseColorStep);
                            clsAdjustmentParameters.srLumaNoiseMonochrome = AdjustmentParametersItemChange.FLOATtoSRATIONAL(clsFileParam.srLumaNoiseMonochrome, clsDllCapabilityData.srLumaNoiseMonochromeStep);
                            clsAdjustmentParameters.eDefringeSwitch = (EFringeCorrectionSwitch)(ushort)clsFileParam.eDefringeSwitch;
                            clsAdjustmentParameters.srDefringeGreenRange = AdjustmentParametersItemChange.FLOATtoSRATIONAL(clsFileParam.srDefringeGreenRange, clsDllCapabilityData.srDefringeGreenRangeStep);
                            clsAdjustmentParameters.srDefringeMagentaRange = AdjustmentParametersItemChange.FLOATtoSRATIONAL(clsFileParam.srDefringeMagentaRange, clsDllCapabilityData.srDefringeMagentaRangeStep);
                            clsAdjustmentParameters.ssDefringeGreenHue = (short)clsFileParam.ssDefringeGreenHue;
                            clsAdjustmentParameters.ssDefringeMagentaHue = (short)clsFileParam.ssDefringeMagentaHue;
                        }
                    }
                    else
                    {
                        // Outside AUTO mode, FOVb and FOVi files read file values into the scratch
                        // struct only in X3F mode; other file types get defaults derived from
                        // their file info.
                        if (EmFileType.FOVb == IfParam.cFileInfo.FileType || EmFileType.FOVi == IfParam.cFileInfo.FileType)
                        {
                            if (EmFilterMode.X3F_MODE == filterMode)
                            {
                                SetAdjustmentParametersFileIO.AdjustmentParametersFileIOToStructFloatData(IfParam, ref clstempParam);
                            }
                        }
                        else
                        {
                            //when the image isn't raw of cfi or x3i, set StructAdjustmentParametersFloat clstempParam to default.
                            SetAdjustmentParametersFileIO.AdjustmentParametersInitStructFloatData(IfParam.cFileInfo, ref clstempParam);
                        }

                        // x3ファイル情報チェック
                        checkX3FFileVersion(IfParam.cFileInfo, ref clstempParam.pCamfileData, ref clstempParam.eProcessVersion, ref clstempParam.uiX3FileVersion);

                        // Just before this conversion, the version fields of the scratch struct
                        // are refreshed from cFileInfo itself, also for FOVi files.
                        SetAdjustmentParametersUI.AdjustmentParametersStructFloatDataToClassData(clsAdjustmentParameters, clstempParam, clsDllCapabilityData);

                        if (filterMode == EmFilterMode.CUSTOM_MODE)
                        {
                            // In CUSTOM mode the header values are layered on and the process mode
                            // saved on entry is put back into the struct. The named custom
                            // settings are then applied, and the struct is converted again,
                            // replacing the first conversion.
                            getAdjustmentParametersFromHeader(IfParam, ref clstempParam);

                            //ここで、現在のprocessModeをテンポラリに保存した値までにする。
                            clstempParam.eProcessMode = s_tempProcessMode;

                            // カスタム情報取得
                            getCustomAdjustmentParameters(customName, IfParam.cFileInfo, ref clstempParam);

                            // 構造体からクラスに取得
                            SetAdjustmentParametersUI.AdjustmentParametersStructFloatDataToClassData(clsAdjustmentParameters, clstempParam, clsDllCapabilityData);

                            string tempJpegTag = "";
                            // The white balance mode tag is read from the file, falling back to
                            // the description tag when the mode tag cannot be read.
                            EmReturn emRet = IfParam.cFileInfo.getTagValue(EmTagID.TAG_WHITEBALANCEMODE, ref tempJpegTag);
                            if (emRet != EmReturn.OK)
                            {
                                // 取得できない場合はインストール時の設定を流用
                                emRet = IfParam.cFileInfo.getTagValue(EmTagID.TAG_WHITEBALANCEDESC, ref tempJpegTag);
                            }
                            EWhiteBalancePreset WhiteBalancPresetValue = LanveNorUtility.getEnumFromString_WhiteBalancePreset(tempJpegTag);
                            // A custom preset coming from the custom settings is kept only when
                            // the file's tag also maps to custom; for example, CUSTOM against a
                            // file tagged with any other preset becomes AUTO.
                            if (clsAdjustmentParameters.eWhiteBalancePreset == EWhiteBalancePreset.E_WB_CUSTOM && WhiteBalancPresetValue != EWhiteBalancePreset.E_WB_CUSTOM)
                            {
                                clsAdjustmentParameters.eWhiteBalancePreset = EWhiteBalancePreset.E_WB_AUTO;
                            }
                        }
                    }

                    // plugIn fill
                    fillAdjustParamFromFileInfo(IfParam.cFileInfo, dwColorModeRecode, ref clsAdjustmentParameters);

                    // fillAdjustParamFromFileInfo has just run again on every path, so in AUTO
                    // mode it runs twice. When the rotation still equals the value saved on entry,
                    // E_FID_eRotate is passed to ReSetFieldPresents.
                    if (ertRotatetemp == clsAdjustmentParameters.eRotate)
                    {
                        SetAdjustmentParameters.ReSetFieldPresents(clsAdjustmentParameters, EAdjustmentParameters.E_FID_eRotate);
                    }

                    // The saved mode goes back through ushort because it was stored as short;
                    // whatever mode the fills set is discarded.
                    clsAdjustmentParameters.eProcessMode = (EProcessMode)(ushort)s_tempProcessMode;

                    // When the process version does not support color mode, color mode is forced
                    // to UNKNOWN; otherwise an UNKNOWN color mode is filled from the file.
                    if (!MainProcess.getInstance().checkColorModeProcessVersion((EProcessVersion)processVersion))
                    {
                        clsAdjustmentParameters.eColorMode = EColorMode.E_COLOR_MODE_UNKNOWN;
                    }
                    else if (EColorMode.E_COLOR_MODE_UNKNOWN == clsAdjustmentParameters.eColorMode)
                    {
                        // 最後にファイルから直接取得した値で置き換え
                        // ファイルに記録がない場合はdefaultを返してくるので大丈夫
                        StructAdjustmentParametersFloat clsColorParam = new StructAdjustmentParametersFloat();
                        SetAdjustmentParametersFileIO.AdjustmentParametersFileIOToStructFloatData(IfParam, ref clsColorParam);
                        clsAdjustmentParameters.eColorMode = (EColorMode)(ushort)clsColorParam.eColorMode;
                    }

                    // 調整パラメータから各paramFieldの有無を設定する
                    if (iRet == 0)
                    {
                        // A null capability selection turns an otherwise successful call into -1,
                        // and SetNumberOfFields is skipped.
                        if (clsDllCapabilityData == null)
                        {
                            iRet = -1;
                        }
                        else
                        {
                            SetAdjustmentParameters.SetNumberOfFields(clsAdjustmentParameters);
                        }
                    }

                    // Shutter speed is set from the file even when iRet is already -1.
                    clsAdjustmentParameters.urShutterSpeed = SetAdjustmentParametersFileIO.getShutterValueRational(IfParam.cFileInfo);
                }
                else
                {
                    // 不正の場合
                    iRet = -1;
                }
            }
            catch (LanveNorException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                iRet = -1;
                LanveNorException.throwDortanexException(e, ref errCode);
            }
            finally
            {
                // The logged code is C-14 unless throwDortanexException changed it.
                if (iRet != 0)
                {
                    logOut(errCode);
                }
            }

            return iRet;
        }

        /// <summary>
        /// 画像調整パラメータ値を取得する（初期用）
        /// </summary>
        /// <param name="filterMode">現在のモード</param>
        /// <param name="reviewWindowNo">リビューウインドウNo</param>
        /// <param name="customName">カスタム名</param>
        /// <param name="IfParam">アダプトメントパラメータインターフェース</param>
        /// <param name="clsAdjustmentParameters">調整パラメータ構造体(INPUT)</param>
        /// <returns>0 : success</returns>
        public int getAdjustmentParametersFirstGeneration(EmFilterMode filterMode, int reviewWindowNo, string customName, AdjustmentParametersIF IfParam, ref ClassAdjustmentParameters clsAdjustmentParameters)
        {
            int iRet = 0;
            string cameraModel = "";
            ulong processVersion = 0;
            uint x3fVersion = 0;
            string strCamFWVersion = "";
            ClassDllCapabilityData clsDllCapabilityData = null;
            // Unlike getAdjustmentParameters, the input check here is outside any try block. When
            // cFileInfo is null or the capability list is empty, nothing runs and 0 is returned.
            // IfParam itself must not be null.
            string errCode = ERROR_CODE_C_14;

            // 不正な値渡しをチェック
            if ((IfParam.cFileInfo != null) && (m_clsDllCapabilityDataList != null) && (0 != m_clsDllCapabilityDataList.Count))
            {
                // X3FVerInfoの取得
                if (IfParam.cFileInfo.FileType == EmFileType.FOVi)
                {
                    checkX3FFileVersion(IfParam.cFileInfo.x3fDataList[0], ref cameraModel, ref processVersion, ref x3fVersion);
                    strCamFWVersion = getCamFWVersion(IfParam.cFileInfo.x3fDataList[0]);
                }
                else
                {
                    checkX3FFileVersion(IfParam.cFileInfo, ref cameraModel, ref processVersion, ref x3fVersion);
                    strCamFWVersion = getCamFWVersion(IfParam.cFileInfo);
                }

                // A DataFormat of 0 is treated as not yet known, and getInputImageDataformat is
                // called on the file info before the crop check below.
                if (IfParam.cFileInfo.DataFormat == (UInt32)0)
                {
                    //DataFormatが不明だった場合、改めて取得（※ここではこれ以上処理しない。）
                    m_mainProcess.getInputImageDataformat(IfParam.cFileInfo);
                }

                //downSample情報保持
                if ((UInt32)DataFormat.TIFF_1_CROP_ON == IfParam.cFileInfo.DataFormat ||
                    (UInt32)DataFormat.TIFF_2_CROP_ON == IfParam.cFileInfo.DataFormat)
                {
                    // Only the two TIFF crop-on formats switch DC cropping on; other formats leave
                    // usDCCroppingRaw as the caller passed it.
                    clsAdjustmentParameters.usDCCroppingRaw = (UInt16)EDCCroppingRAW.ON;
                }

                // バージョン情報取得
                clsDllCapabilityData = SelectDllCapabilityData.selectDllCapabilityData(clsDllCapabilityDataList, x3fVersion, cameraModel, processVersion, strCamFWVersion, IfParam.cFileInfo.getImageLimitStatus());

                // The capability selection above is separate from the one inside this call and
                // feeds only the bit conversion below; the nested call does the full parameter
                // build and logs its own failures.
                iRet = getAdjustmentParameters(filterMode, reviewWindowNo, customName, IfParam, ref clsAdjustmentParameters);

                // The bit conversion runs even when the nested call returned -1.
                try
                {
                    // 撮影リクエストパラメーターをアプリケーションにおける各画像処理の有無に変換
                    SetAdjustmentParametersUI.AdjustmentParametersManagementBitFirstGeneration(clsAdjustmentParameters, clsDllCapabilityData);
                }
                catch (LanveNorException e)
                {
                    throw e;
                }
                catch (Exception e)
                {
                    iRet = -1;
                    LanveNorException.throwDortanexException(e, ref errCode);
                }
                finally
                {
                    // A failure from the nested call is logged a second time here, with C-14
                    // unless the conversion's wrapping changed the code.
                    if (iRet != 0)
                    {
                        logOut(errCode);
                    }
                }
            }

            // 0 when the input check failed; otherwise the result of the nested build, or -1 after
            // a wrapped conversion error.
            return iRet;

        }

        #endregion
    }
}
