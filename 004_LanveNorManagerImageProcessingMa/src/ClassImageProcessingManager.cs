/*
 * Wraps two natively loaded libraries: an image-processing library whose handle callers pass in,
 * and a surface-memory library that the class loads itself. The first instance built sets up state
 * shared by the whole process: an unmanaged certification buffer, two callback delegates, the
 * surface library handle and the hardware information. A count of live instances lets only the
 * last finalizer release that state. Public methods copy managed structs into unmanaged buffers,
 * call the DynamicProgramLoad wrappers, read the results back and free the buffers in finally
 * blocks. The processing calls hand over funcGetSurface and funcReturnSurface, so native memory
 * requests go to the surface library.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.IO;
using System.Reflection;

namespace LanveNor.Manager.ImageProcessingManager
{
    /// <summary>
    /// 現像処理管理クラス
    /// </summary>
    public class ClassImageProcessingManager
    {
        /// <summary>
        /// 証明書文字列  
        /// </summary>
        private static IntPtr pCertificationCharacter = IntPtr.Zero;
        /// <summary>
        /// サーフェイスメモリママネージャ　DLL用
        /// </summary>
        private static IntPtr stpSurface = IntPtr.Zero;
        /// <summary>
        /// Live instance count sharing the static resources
        /// </summary>
        private static int iInstanceCount = 0;

        /// <summary>
        /// エリアごとのサーフェイス数
        /// </summary>
        public StructNumberOfSurface stNumberOfSurface
        {
            // The backing field is static, so every instance reads and writes one shared value;
            // initSurface also overwrites it with what the surface library wrote back.
            get { return m_stNumberOfSurface; }
            set { m_stNumberOfSurface = value; }
        }

        /// <summary>
        /// ハードウェア情報
        /// </summary>
        private static IntPtr stpHwInfo = IntPtr.Zero;

        /// <summary>
        /// ハードウェア情報
        /// </summary>
        public StructHwInfo stHwInfo
        {
            // The backing field is static and is filled by the hardware query in the constructor
            // that first loads the surface library, so every instance sees that same data.
            get { return m_stHwInfo; }
            set { m_stHwInfo = value; }
        }
        /// <summary>
        /// GetSurface関数用デリゲート
        /// </summary>
        private static funcPtrGetSurface funcGetSurfaceCallBack = null;
        /// <summary>
        /// ReturnSurface関数用デリゲート
        /// </summary>
        private static funcPtrReturnSurface funcReturnSurfaceCallBack = null;
        /// <summary>
        /// サーフェイスメモリID
        /// </summary>
        private static UnManagedDll hdlDortanexSurfaceDll = null;
        /// <summary>
        /// 各サーフェイスに張り付けるサーフェイス数管理
        /// </summary>
        private static StructNumberOfSurface m_stNumberOfSurface;
        /// <summary>
        /// ハードウェア情報
        /// </summary>
        private static StructHwInfo m_stHwInfo;

        /// <summary>
        /// コンストラクタ
        /// 証明書用文字列の作成処理およびコールバック関数の実体化
        /// </summary>
        public ClassImageProcessingManager()
        {
            // Incremented atomically on every construction, before the one-time setup below, so
            // each finalizer run has a matching count to decrement; only the run that brings the
            // count to zero frees the static resources.
            System.Threading.Interlocked.Increment(ref iInstanceCount);
            // Only a construction that finds no buffer builds one; later instances reuse the
            // pointer until the last finalizer frees it and sets it back to zero.
            if (pCertificationCharacter == IntPtr.Zero)
            {
                // The array is used only for its length, iCertificationCharacterSize (128), which
                // sizes the unmanaged buffer.
                char[] chaTmpCertificationCharacter = new char[ClassImageProcessingConst.iCertificationCharacterSize];
                // The unmanaged buffer is owned by the static field from here on, and only the
                // last instance's finalizer releases it with FreeCoTaskMem.
                IntPtr uipTmpCertificationCharacter = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(Char)) * chaTmpCertificationCharacter.Length);

                // The encoding is chosen by the code page number held in iGetEncodingCode.
                System.Text.Encoding enc = System.Text.Encoding.GetEncoding(ClassImageProcessingConst.iGetEncodingCode);
                // The constant text is only converted to bytes here; its content is passed through
                // unchanged to the native side.
                byte[] bArray = enc.GetBytes(ClassImageProcessingConst.sCertificationCharacter);
                // Copies iByteArrayCopyEndIndex + 1 = 12 bytes from a freshly created managed
                // array, whose elements are all zero, so the start of the uninitialised buffer is
                // cleared. The byte at offset 11 stays zero after the next copy and follows the
                // copied text.
                Marshal.Copy(new Byte[Marshal.SizeOf(typeof(Byte)) * chaTmpCertificationCharacter.Length] 
                                                                                     , ClassImageProcessingConst.iByteArrayCopyStartIndex 
                                                                                     , uipTmpCertificationCharacter 
                                                                                     , ClassImageProcessingConst.iByteArrayCopyEndIndex + 1);
                // Copies the first 11 encoded bytes to offset 0 of the buffer; Marshal.Copy throws
                // if the encoded text were shorter than 11 bytes.
                Marshal.Copy(bArray, ClassImageProcessingConst.iByteArrayCopyStartIndex, uipTmpCertificationCharacter, ClassImageProcessingConst.iByteArrayCopyEndIndex);

                // The pointer is published only after both copies, and it is the certification
                // argument later given to the hardware query and to the capability initialisation.
                pCertificationCharacter = uipTmpCertificationCharacter;
            }
            // Storing the delegate in a static field keeps it reachable for as long as native code
            // may call the function pointer made from it; a delegate that the garbage collector
            // had reclaimed would leave native code calling a released thunk.
            if (funcGetSurfaceCallBack == null)
            {
                funcGetSurfaceCallBack = new funcPtrGetSurface(funcGetSurface);
            }

            if (funcReturnSurfaceCallBack == null)
            {
                // Kept in a static field for the same reason as the get-surface delegate, and
                // passed together with it to every processing call.
                funcReturnSurfaceCallBack = new funcPtrReturnSurface(funcReturnSurface);
            }

            // The surface library is loaded at most once per process while the field stays
            // non-null.
            if (hdlDortanexSurfaceDll == null)
            {
                // The path is the entry assembly's directory followed by a forward slash and the
                // library file name, so the library must sit next to the executable.
                hdlDortanexSurfaceDll = new UnManagedDll(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + "/SurfaceManager.dylib");
                // A zero module handle means the load failed. The field is reset to null so that
                // the next construction tries again, and this construction throws
                // NotSupportedException with the text "Surface".
                if (hdlDortanexSurfaceDll.ipModuleHandle.Equals(System.IntPtr.Zero))
                {
                    hdlDortanexSurfaceDll = null;
                    throw new NotSupportedException("Surface");
                }
                else
                {
                    // Zero means success, and the check happens only after the try block has
                    // already copied the struct back.
                    Int32 iResult = 0;
                    try
                    {
                        // Allocates a buffer the size of StructHwInfo and copies the current
                        // static struct into it (default values on a first load), so the native
                        // call starts from an initialised struct.
                        stpHwInfo = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(StructHwInfo)));
                        Marshal.StructureToPtr(m_stHwInfo, stpHwInfo, false);
                        // The native query gets the surface library handle, the certification
                        // pointer built above and the struct buffer, and fills the buffer with
                        // hardware data.
                        iResult = DynamicProgramLoadGetHwInfo.dllExecuteGetHwInfo(hdlDortanexSurfaceDll, ClassImageProcessingManager.pCertificationCharacter, ClassImageProcessingManager.stpHwInfo);
                        // The buffer is read back before the result code is checked, so m_stHwInfo
                        // is overwritten even when the query reports failure.
                        m_stHwInfo = (StructHwInfo)Marshal.PtrToStructure(ClassImageProcessingManager.stpHwInfo, typeof(StructHwInfo));
                        // Publishes the OS architecture and the maximum memory size (field
                        // memSixeMax) to static utility fields that the rest of the program reads.
                        Common.LanveNorUtility.iOsArchitect = m_stHwInfo.osArchitect;
                        Common.LanveNorUtility.ulMemMaxSize = m_stHwInfo.memSixeMax;
                    }
                    catch (SystemException SExc)
                    {
                        throw SExc;
                    }
                    // On a non-zero result the constructor throws, but the library handle is kept,
                    // so later constructions skip this whole loading block.
                    if(0 != iResult)
                    {
                        throw new NotSupportedException("Surface");
                    }
                }
            }
        }
        /// <summary>
        /// デストラクタ
        /// </summary>
        ~ClassImageProcessingManager()
        {
            // Runs on the finalizer thread. Every finalizer except the one that brings the count
            // to zero returns here and leaves the shared state untouched.
            if (System.Threading.Interlocked.Decrement(ref iInstanceCount) != 0)
            {
                return;
            }
            // The finalizer of the last instance releases the static, process-wide resources.
            if (IntPtr.Zero != pCertificationCharacter)
            {
                // Frees the certification buffer and resets the pointer, so a construction after
                // this point rebuilds it.
                Marshal.FreeCoTaskMem(pCertificationCharacter);
                pCertificationCharacter = IntPtr.Zero;
            }
            if (hdlDortanexSurfaceDll != null)
            {
                Int32 iResult = 0;
                try
                {
                    // Ends the surface library's session before the surface table buffer that
                    // initSurface allocated is freed.
                    iResult = DynamicProgramLoadEndSurface.dllExecuteEndSurface(hdlDortanexSurfaceDll);
                }
                catch (SystemException SExc)
                {
                    throw SExc;
                }
                finally
                {
                    // The finally block frees the table buffer even if the end call throws;
                    // FreeCoTaskMem ignores IntPtr.Zero, so this also works when initSurface was
                    // never called.
                    Marshal.FreeCoTaskMem(stpSurface);
                    stpSurface = IntPtr.Zero;
                }
                // The constructor already sets the field to null when loading fails, so a handle
                // reaching this point is normally a loaded one.
                if (!hdlDortanexSurfaceDll.ipModuleHandle.Equals(System.IntPtr.Zero))
                {
                    // Releases the loaded library and clears the field, so a later construction
                    // loads it again.
                    hdlDortanexSurfaceDll.Dispose();
                    hdlDortanexSurfaceDll = null;
                }
            }
        }
        //-------------------------------------------------------
        //機種依存テーブル管理部処理
        //-------------------------------------------------------
        /// <summary>
        /// DLLケーパビリティデータ取得処理
        /// </summary>
        /// <param name="clsDllCapabilityData">ケーパビリティ格納エリア　クラス</param>
        /// <param name="hdlDortanexDll">DLLハンドラー</param>
        /// <returns>0(正常)or1(パラメータエラー)or123（ファイル取得エラー）or253(不正なファイルのフォーマット)</returns>
        public Int32 getDllCapabilityData(ClassDllCapabilityData clsDllCapabilityData, UnManagedDll hdlDortanexDll)
        {
            // Returns the native initialise result. The capability object passed in is filled only
            // when that result is 0; for any other code it is left unchanged.
            Int32 iResult = 0;
            IntPtr pStructDllCapablityData = IntPtr.Zero;
            IntPtr pTemporaryPath = IntPtr.Zero;

            StructDllCapabilityData stDllCapablityData;
            try
            {
                // Builds the temporary directory path: the user profile, the library and
                // application-support directories, the process name and the temporary directory.
                // The first three parts are joined by plain concatenation, so those constants must
                // carry their own separators. The ANSI copy lives in HGlobal memory and is freed
                // with FreeHGlobal.
                pTemporaryPath = Marshal.StringToHGlobalAnsi(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) + Common.Const.LIBRALY_DIRECTORY + Common.Const.APP_SUPPORT_DIRECTORY
                    , Common.LanveNorUtility.ExeProcessname.sExeProcessName) + Common.Const.TMP_DIRECTORY);
                // An uninitialised buffer for the native initialise call to fill with capability
                // data.
                pStructDllCapablityData = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(StructDllCapabilityData)));
                DynamicProgramLoadInitialize mDynamicProgramLoadInitialize = new DynamicProgramLoadInitialize();
                // The initialise call gets the processing library handle from the caller, not the
                // surface library, plus the static certification pointer. That pointer exists
                // because constructing any instance builds it.
                iResult = mDynamicProgramLoadInitialize.dllExecuteInitialize(hdlDortanexDll, pCertificationCharacter, pStructDllCapablityData, pTemporaryPath);

                // The struct is read only on success; documented error codes such as 1, 123 and
                // 253 are returned as they are.
                if (0 == iResult)
                {
                    stDllCapablityData = (StructDllCapabilityData)Marshal.PtrToStructure(pStructDllCapablityData, typeof(StructDllCapabilityData));

                    // Converts the native struct into the caller's class object and also hands
                    // over the library handle.
                    SetDllCapabilityData.DllCapabilityStructDataToClassData(clsDllCapabilityData, stDllCapablityData, hdlDortanexDll);
                }
            }
            catch (SystemException SExc)
            {
                throw SExc;
            }
            finally
            {
                // Both buffers are freed on success and on exception alike, and each is freed with
                // the function that matches how it was allocated.
                Marshal.FreeCoTaskMem(pStructDllCapablityData);
                Marshal.FreeHGlobal(pTemporaryPath);
            }
            return iResult;
        }
        /// <summary>
        /// ホワイトバランス取得処理
        /// </summary>
        /// <param name="hdlDortanexDll"></param>
        /// <param name="clsAdjustmentParameters"></param>
        /// <param name="uiDevelopingDesignation"></param>
        /// <param name="cpInputImage"></param>
        /// <param name="eType"></param>
        /// <param name="usPositionX"></param>
        /// <param name="usPositionY"></param>
        /// <param name="funcCallBack"></param>
        /// <returns></returns>
        public Int32 getAutoAdjustmentParameters(UnManagedDll hdlDortanexDll, ClassAdjustmentParameters clsAdjustmentParameters, uint uiDevelopingDesignation, IntPtr cpInputImage, Common.E_SELF_ADJ eType, ushort usPositionX, ushort usPositionY, funcPtrPercentage funcCallBack)
        {
            // Results flow back through clsAdjustmentParameters, which is updated in place only
            // when the native query returns 0.
            Int32 iResult = 0;

            IntPtr pStructAdjustmentParameters = IntPtr.Zero;
            try
            {
                // The unmanaged buffer holds the parameters in both directions: the native query
                // reads it and writes its adjusted values back into it.
                pStructAdjustmentParameters = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(StructAdjustmentParameters)));
                StructAdjustmentParameters stAdjustmentParameters = new StructAdjustmentParameters();

                // Converts the class data into a fresh struct before copying it into the buffer,
                // so the native side starts from the caller's current settings.
                SetAdjustmentParameters.AdjustmentParametersClassDataToStructData(ref stAdjustmentParameters, clsAdjustmentParameters);
                Marshal.StructureToPtr(stAdjustmentParameters, pStructAdjustmentParameters, false);

                DynamicProgramLoadQuerySelfAdjustment mDynamicProgramLoadQuerySelfAdjustment = new DynamicProgramLoadQuerySelfAdjustment();
                // Runs the self-adjustment of kind eType at (usPositionX, usPositionY) on the
                // input image. The surface callbacks route the native library's temporary memory
                // to the surface library, and funcCallBack reports progress.
                iResult = mDynamicProgramLoadQuerySelfAdjustment.dllExecuteQuerySelfAdjustment(hdlDortanexDll, pStructAdjustmentParameters, uiDevelopingDesignation
                                                                                , cpInputImage, eType, usPositionX, usPositionY
                                                                                , funcGetSurfaceCallBack, funcReturnSurfaceCallBack, funcCallBack);
                if (0 == iResult)
                {
                    // Reads the buffer back and copies it into the same class object the caller
                    // passed, which is how the adjusted values reach the caller.
                    StructAdjustmentParameters stTmpAdjustmentParameters = (StructAdjustmentParameters)Marshal.PtrToStructure(pStructAdjustmentParameters, typeof(StructAdjustmentParameters));
                    SetAdjustmentParameters.AdjustmentParametersStructDataToClassData(clsAdjustmentParameters, stTmpAdjustmentParameters);
                }
            }
            catch (Common.LanveNorException exc)
            {
                throw exc;
            }
            catch (Exception exc)
            {
                // Any exception that is not a LanveNorException is passed to
                // throwDortanexException, so callers see one exception family.
                Common.LanveNorException.throwDortanexException(exc);
            }
            finally
            {
                // Freed on every path, including after throwDortanexException has raised its
                // exception.
                Marshal.FreeCoTaskMem(pStructAdjustmentParameters);
            }
            return iResult;
        }
        //-------------------------------------------------------
        //現像処理部
        //-------------------------------------------------------
        /// <summary>
        /// 現像処理実行
        /// </summary>
        /// <param name="stAdjustmentParameters">現像パラメータ</param>
        /// <param name="clsDllCapabilityData">ケーパビリティ情報　クラス</param>
        /// <param name="rcInputImagePixel">矩形情報</param>
        /// <param name="iPixcelByteSize">1ピクセルのサイズ Byte 固定的</param>
        /// <param name="rcLoupeLockImagePixel">ズーム位置情報</param>
        /// <param name="uiDevelopingDesignation">現像指定</param>
        /// <param name="cpInputImage">入力バッファ用 ポインタ</param>
        /// <param name="funcCallBack">進捗状況反映 コールバック</param>
        /// <param name="cpOutputImage">出力バッファ用 ポインタ</param>
        /// <param name="isUseSurfaceManager">サーフェイスマネージャの使用フラグ</param>
        /// <param name="sFirmVersion">ファームバージョン(4桁)</param>
        /// <param name="usOutputImageSize">出力画像サイズ(0:フル、1:Zoom) </param>
        /// <returns>0(正常)or1(パラメータエラー)or3(メモリ不足)or253(バージョン不一致)or254(メモリ不足)</returns>
        public Int32 editImage(
              StructAdjustmentParameters stAdjustmentParameters
            , ClassDllCapabilityData clsDllCapabilityData
            , stRECT rcInputImagePixel
            , Int32 iPixcelByteSize
            , stRECT rcLoupeLockImagePixel
            , uint uiDevelopingDesignation
            , IntPtr cpInputImage
            , funcPtrPercentage funcCallBack
            , ref IntPtr cpOutputImage
            , ref bool isUseSurfaceManager
            , string sFirmVersion
            , ushort usOutputImageSize)
        {
            // The Start and End log lines bracket the native call; End is not logged when the call
            // throws.
            Common.LanveNorUtility.Log("Start");
            Int32 iResult = 0;
            try
            {
                // Only the loupe rectangle, the developing designation, the input pointer, the
                // three callbacks, the output size selector (0 full, 1 zoom) and the current value
                // of cpOutputImage are forwarded. The result code comes back unchanged from the
                // native call.
                iResult = DynamicProgramLoadRequestProcess.dllExecuteRequestProcess(clsDllCapabilityData.hdlDortanexDll, stAdjustmentParameters,
                    rcLoupeLockImagePixel, uiDevelopingDesignation, cpInputImage, funcGetSurfaceCallBack, funcReturnSurfaceCallBack, funcCallBack, usOutputImageSize, cpOutputImage);
            }
            catch (Exception SExc)
            {
                throw SExc;
            }
            Common.LanveNorUtility.Log("End");
            return iResult;
        }
		
        /// <summary>
        /// 現像処理実行　高速処理版
        /// </summary>
        /// <param name="stAdjustmentParameters">現像パラメータ</param>
        /// <param name="clsDllCapabilityData">ケーパビリティ情報　クラス</param>
        /// <param name="rcInputImagePixel">矩形情報</param>
        /// <param name="iPixcelByteSize">1ピクセルのサイズ Byte 固定的</param>
        /// <param name="rcLoupeLockImagePixel">ズーム位置情報</param>
        /// <param name="uiDevelopingDesignation">現像指定</param>
        /// <param name="cpInputImage">入力バッファ用 ポインタ</param>
        /// <param name="funcCallBack">進捗状況反映 コールバック</param>
        /// <param name="cpOutputImage">出力バッファ用 ポインタ</param>
        /// <param name="isUseSurfaceManager">サーフェイスマネージャの使用フラグ</param>
        /// <param name="sFirmVersion">ファームバージョン(4桁)</param>
        /// <param name="usOutputImageSize">出力画像サイズ(0:フル、1:Zoom) </param>
        /// <returns>0(正常)or1(パラメータエラー)or3(メモリ不足)or253(バージョン不一致)or254(メモリ不足)</returns>
        public Int32 editImage_quick(StructAdjustmentParameters stAdjustmentParameters
                                    , ClassDllCapabilityData clsDllCapabilityData
                                    , stRECT rcInputImagePixel
                                    , Int32 iPixcelByteSize
                                    , stRECT rcLoupeLockImagePixel
                                    , uint uiDevelopingDesignation
                                    , IntPtr cpInputImage
                                    , funcPtrPercentage funcCallBack
                                    , ref IntPtr cpOutputImage
                                    , ref bool isUseSurfaceManager
                                    , string sFirmVersion
                                    , ushort usOutputImageSize)
        {
            // Follows the same steps as editImage but calls the quick-display native entry point;
            // the parameters are forwarded in the same way.
            Common.LanveNorUtility.Log("Start");
            Int32 iResult = 0;
            try
            {
                // The same callbacks and arguments as editImage go to the quick-display wrapper,
                // and its result code is returned as it is.
                iResult = DynamicProgramLoadRequestProcess_quickdisplay.dllExecuteRequestProcess_quickdisplay(clsDllCapabilityData.hdlDortanexDll, stAdjustmentParameters,
                    rcLoupeLockImagePixel, uiDevelopingDesignation, cpInputImage, funcGetSurfaceCallBack, funcReturnSurfaceCallBack, funcCallBack, usOutputImageSize, cpOutputImage);
            }
            catch (Exception SExc)
            {
                throw SExc;
            }
            Common.LanveNorUtility.Log("End");
            return iResult;
        }

        /// <summary>
        /// 合成処理
        /// </summary>
        /// <param name="stAdjustmentParameters">現像パラメータ</param>
        /// <param name="clsDllCapabilityData">ケーパビリティ情報　クラス</param>
        /// <param name="rcInputImagePixel">矩形情報</param>
        /// <param name="iPixcelByteSize">1ピクセルのサイズ Byte 固定的</param>
        /// <param name="rcLoupeLockImagePixel">ズーム位置情報</param>
        /// <param name="uiDevelopingDesignation">現像指定</param>
        /// <param name="cpInputImage">入力バッファ用 ポインタ</param>
        /// <param name="funcCallBack">進捗状況反映 コールバック</param>
        /// <param name="isUseSurfaceManager">サーフェイスマネージャの使用フラグ</param>
        /// <param name="sFirmVersion">ファームバージョン(4桁)</param>
        /// <param name="usTotalImage">合成する枚数(2~5)</param>
        /// <param name="usCurrentImageNumber">今回入力する画像が順列番号何番目か(入力は1～4)</param>
        /// <param name="fShortestShutterSpped">撮影に使用した最速シャッター速度 単位:秒</param>
        /// <returns>0(正常)or1(パラメータエラー)or3(メモリ不足)or253(バージョン不一致)or254(メモリ不足)</returns>
        public Int32 composeImage(StructAdjustmentParameters stAdjustmentParameters
                                    , ClassDllCapabilityData clsDllCapabilityData
                                    , stRECT rcInputImagePixel
                                    , Int32 iPixcelByteSize
                                    , stRECT rcLoupeLockImagePixel
                                    , uint uiDevelopingDesignation
                                    , IntPtr cpInputImage
                                    , funcPtrPercentage funcCallBack
                                    , ref bool isUseSurfaceManager
                                    , string sFirmVersion
                                    , ushort usTotalImage
                                    ,ushort usCurrentImageNumber
                                    ,float  fShortestShutterSpped)
        {
            // The Start and End log lines bracket the native compose call in the same way as in
            // editImage.
            Common.LanveNorUtility.Log("Start");
            Int32 iResult = 0;
            try
            {
                // Unlike editImage, no output pointer is passed. Each call feeds one input image,
                // number usCurrentImageNumber of usTotalImage, along with the shortest shutter
                // speed in seconds.
                iResult = DynamicProgramLoadRequestCompose.dllExecuteRequestCompose(clsDllCapabilityData.hdlDortanexDll, stAdjustmentParameters,
                    rcLoupeLockImagePixel, uiDevelopingDesignation, cpInputImage, funcGetSurfaceCallBack, funcReturnSurfaceCallBack, funcCallBack,
                    usTotalImage, usCurrentImageNumber, fShortestShutterSpped);
            }
            catch (Exception SExc)
            {
                throw SExc;
            }
            Common.LanveNorUtility.Log("End");
            return iResult;
        }
        //-------------------------------------------------------
        //サーフェイスメモリー迂回処理
        //-------------------------------------------------------
        private static int funcGetSurface(int iRequestMemorySize, IntPtr uipMemoryAddress, IntPtr ulpIndex)
        {
            // Static, so native code can call it through the stored delegate whichever instance
            // started the processing; it always uses the process-wide surface library handle.
            Int32 iResult = 0;
            try
            {
                // Forwards the requested size and the two output pointers, through which the
                // surface library returns the memory address and the index, and passes its result
                // code back to native code.
                iResult = DynamicProgramLoadGetSurface.dllExecuteGetSurface(hdlDortanexSurfaceDll, iRequestMemorySize, uipMemoryAddress, ulpIndex);
            }
            catch (SystemException SExc)
            {
                throw SExc;
            }
            
            return iResult;
        }
        private static int funcReturnSurface(IntPtr uipMemoryAddress, uint ulIndex)
        {
            // Called by native code to hand a surface back, using the address and index that
            // funcGetSurface gave out earlier.
            Int32 iResult = 0;
            try
            {
                // Forwards the address and index to the surface library and returns its result
                // code to the native caller.
                iResult = DynamicProgramLoadReturnSurface.dllExecuteReturnSurface(hdlDortanexSurfaceDll, uipMemoryAddress, ulIndex);
            }
            catch (SystemException SExc)
            {
                throw SExc;
            }
            
            return iResult;
        }
        //-------------------------------------------------------
        //現像処理後処理
        //-------------------------------------------------------
        /// <summary>
        /// 現像処理　Dll解放処理
        /// </summary>
        /// <param name="hdlDortanexDll">DLLハンドラ</param>
        /// <returns>0(正常)</returns>
        public Int32 dllFinalize(UnManagedDll hdlDortanexDll)
        {
            // Finalises the processing library handle passed in; the surface library and the
            // static state are left alone.
            Int32 iResult = 0;
            try
            {
                DynamicProgramLoadFinalize mDynamicProgramLoadFinalize = new DynamicProgramLoadFinalize();
                // A new wrapper object is created for each call, so no state carries over between
                // finalisations.
                iResult = mDynamicProgramLoadFinalize.dllExecuteFinalize(hdlDortanexDll);
            }
            catch (SystemException SExc)
            {
                throw SExc;
            }
            return iResult;
        }
             
        /// <summary>
        /// ロードしたイメージのメモリーを解放する処理
        /// </summary>
        public void freeMemoryForImages()
        {
             
        }
        /// <summary>
        /// 編集処理を中断する処理
        /// </summary>
        /// <returns>0(正常)</returns>
        public Int32 cancelEditingImage()
        {
            return 0;
        }

       /// <summary>
        /// サーフェイスの張り付け処理
        /// </summary>
        /// <param name="iRequestMemorySize">取得するメモリサイズ format:int32 </param>
        /// <param name="uipMemoryAddress">入手したメモリのアドレス format:uint32 </param>
        /// <param name="ulpIndex">サーフェイス識別のためのインデックス format:*uint64 </param> 
        /// <returns>0(正常)or1(パラメータエラー)or254(うまく取得できない)</returns>
        public Int32 getSurface(int iRequestMemorySize, IntPtr uipMemoryAddress, IntPtr ulpIndex)
        {
            // Does the same as the funcGetSurface callback, but as an instance method that managed
            // callers can use directly.
            Int32 iResult;
            try
            {
                // Uses the static surface library handle, so it relies on a constructor having
                // loaded the library.
                iResult = DynamicProgramLoadGetSurface.dllExecuteGetSurface(hdlDortanexSurfaceDll, iRequestMemorySize, uipMemoryAddress, ulpIndex);
            }
            catch (SystemException SExc)
            {
                throw SExc;
            }

            return iResult;
        }
       /// <summary>
        /// サーフェイスを返却する処理
        /// </summary>
        /// <param name="uipMemoryAddress">解放するメモリのアドレス</param>
        /// <param name="ulIndex">サーフェイス識別のためのインデックス</param> 
        /// <returns>0(正常)or1(パラメータエラー)or254(割り当てられていない)</returns>
        public Int32 returnSurface(IntPtr uipMemoryAddress, uint ulIndex)
        {
            // The managed counterpart of the funcReturnSurface callback, with the same arguments
            // and result code.
            Int32 iResult;
            try
            {
                iResult = DynamicProgramLoadReturnSurface.dllExecuteReturnSurface(hdlDortanexSurfaceDll, uipMemoryAddress, ulIndex);
            }
            catch (SystemException SExc)
            {
                throw SExc;
            }

            return iResult;
        }
        /// <summary>
        /// サーフェイスメモリを追加する処理
        /// </summary>
        /// <param name="ulIndex">サーフェイス識別のためのインデックス</param> 
        /// <returns>0(正常)or1(パラメータエラー)</returns>
        public Int32 addSurface(uint ulIndex)
        {
            // Asks the surface library to add surface memory for the given index and returns its
            // result code unchanged.
            Int32 iResult;
            try
            {
                iResult = DynamicProgramLoadAddSurface.dllExecuteAddSurface(hdlDortanexSurfaceDll, ulIndex); 
            }
            catch (SystemException SExc)
            {
                throw SExc;
            }

            return iResult;
        }

        /// <summary>
        /// パラメータ編集終了処理
        /// </summary>
        /// <param name="clsDllCapabilityData"></param>
        /// <param name="usWindowID"></param>
        /// <param name="eFreeType"></param>
        /// <returns></returns>
        public Int32 finalizeEditingImage(ClassDllCapabilityData clsDllCapabilityData, UInt16 usWindowID, Common.E_FREE_DLL eFreeType)
        {
            // Frees native memory held for the window identified by usWindowID, of the kind given
            // by eFreeType.
            Int32 iResult = 0;
            try
            {
                // Passes a new delegate made from funcReturnSurface rather than the stored one, so
                // native code can rely on it only while this call runs; the native side returns
                // surfaces through it.
                iResult = DynamicProgramLoadFreeDllMemory.dllExecuteFreeDllMemory(clsDllCapabilityData.hdlDortanexDll, eFreeType, usWindowID, funcReturnSurface);
            }
            catch (Exception SExc)
            {
                // Logs the message before rethrowing, so the failure is recorded even if a caller
                // swallows the exception.
                Common.LanveNorUtility.Log("finalizeEditingImage() :[freeDLLMemory] Message:" + SExc.Message);
                throw SExc;
            }
            return iResult;
        }

        /// <summary>
        /// 現像出力サイズ取得
        /// </summary>
        /// <param name="stAdjustmentParameters">調整パラメータ</param>
        /// <param name="clsDllCapabilityData">DLLハンドラ</param>
        /// <param name="uiX3FileVersion">X3Fバージョン(上位16bit:Major, 下位16bit:minor</param>
        /// <param name="sCammodel">カメラ品名</param>
        /// <param name="ulProcessVersion">現像処理バージョン(上位16bit:Major, 下位16bit:minor</param>
        /// <param name="rcInputImagePixel">入力情報矩形</param>
        /// <param name="iPixcelByteSize">入力RAW1pixelのbyteサイズ</param>
        /// <param name="uiDevelopingDesignation">現像指定</param>
        /// <param name="sFirmVersion">ファームバージョン</param>
        /// <param name="iOutputImageSize">出力画像サイズ</param>
        /// <returns>0(正常)</returns>
        public Int32 getOutputImageSize(StructAdjustmentParameters stAdjustmentParameters, 
                                        ClassDllCapabilityData clsDllCapabilityData, 
                                        UInt32 uiX3FileVersion,
                                        string sCammodel,
                                        UInt64 ulProcessVersion,
                                        stRECT rcInputImagePixel,
                                        Int32 iPixcelByteSize,
                                        UInt32 uiDevelopingDesignation,
                                        string sFirmVersion,
                                        ref Int32 iOutputImageSize
                                        )
        {
            // Computes the output buffer size in bytes: each row is padded up to a multiple of 4
            // bytes, and a 54-byte header is added. iOutputImageSize is written only when the
            // native size query returns 0.
            Int32 iResult = 0;
            IntPtr pRectangle = IntPtr.Zero;
            IntPtr pRectangleLockImage = IntPtr.Zero;
            IntPtr pUiDevelopingDesignation = IntPtr.Zero;
            IntPtr pUsBytePerPixel = IntPtr.Zero;
            IntPtr pInputImageData = IntPtr.Zero;

            try
            {
                // pRectangle receives the output rectangle and pUsBytePerPixel receives the 16-bit
                // bytes-per-pixel value from the native size query.
                pRectangle = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(stRECT)));
                pUiDevelopingDesignation = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(UInt32)));
                pUsBytePerPixel = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(UInt16)));

                // A null capability object returns 3 without calling native code; the finally
                // block still frees the buffers allocated above.
                if (null == clsDllCapabilityData)
                {
                    return 3;
                }

                if (0 == iResult)
                {
                    DynamicProgramLoadQueryAllocationSize mDynamicProgramLoadQueryAllocationSize = new DynamicProgramLoadQueryAllocationSize();
                    // The native query works out the output rectangle and the bytes per pixel from
                    // the adjustment parameters, the input rectangle and the developing
                    // designation.
                    iResult = mDynamicProgramLoadQueryAllocationSize.dllExecuteQueryAllocationSize(clsDllCapabilityData.hdlDortanexDll//HDLSIGMADLL
                                                                                                    , stAdjustmentParameters               //PDLGADJUSTMENTPARAMETRS
                                                                                                    , rcInputImagePixel                    //PRECT
                                                                                                    , uiDevelopingDesignation              //UI_DEVELOPING_DESIGNATION
                                                                                                    , pRectangle                           //PRECTOUTPUT
                                                                                                    , pUsBytePerPixel);                //puiOutputImageSize
                    if (0 == iResult)
                    {
                        stRECT rectQueryAllocation;                                         // 現像後画像サイズ
                        UInt16 usBytePerPixel;                                              // 1ピクセルのバイト数
                        Common.ERotate eRotate = stAdjustmentParameters.eRotate;            // 回転指定

                        // Both values are read back only after the query has succeeded.
                        rectQueryAllocation = (stRECT)Marshal.PtrToStructure(pRectangle, typeof(stRECT));
                        usBytePerPixel = (UInt16)Marshal.PtrToStructure(pUsBytePerPixel, typeof(UInt16));

                        int iTmpWidth, iTmpHight;

                        // Width and height are differences of the edges; for example, left 0 and
                        // right 101 give a width of 101.
                        iTmpWidth = rectQueryAllocation.right - rectQueryAllocation.left;
                        iTmpHight = rectQueryAllocation.bottom - rectQueryAllocation.top;

                        // The width and height swap only for loupe or loupe-lock designations
                        // combined with one of the four 90-degree rotations; for any other
                        // designation the rectangle is used as returned.
                        if ((uint)Common.EDevelopingDesignation.E_LOUPE == uiDevelopingDesignation
                            || (uint)Common.EDevelopingDesignation.E_LOUPE_LOCK == uiDevelopingDesignation)
                        {
                            if (   Common.ERotate.E_ROTATE_90CW == eRotate
                                || Common.ERotate.E_ROTATE_90CW_MIRROR == eRotate
                                || Common.ERotate.E_ROTATE_90CCW_MIRROR == eRotate
                                || Common.ERotate.E_ROTATE_90CCW == eRotate ) 
                            {
                                int iTmp = iTmpWidth;
                                iTmpWidth = iTmpHight;
                                iTmpHight = iTmp;
                            }
                        }

                        // Example: width 101 at 3 bytes per pixel gives 303 bytes, and 303 % 4 =
                        // 3, so the row rounds up to 76 * 4 = 304. With height 50 the size is 304
                        // * 50 + 54 = 15254.
                        int iPixelByteWidth = iTmpWidth * usBytePerPixel;  // １行で必要な領域
                        int iPixelByteWidthMod = iPixelByteWidth % 4;       // ４バイト単位にした時の余り
                        int iTmpPixelByteWidth = 0;
                        if (0 != iPixelByteWidthMod)
                        {
                            iTmpPixelByteWidth = ((iPixelByteWidth / 4) + 1) * 4;   // ４バイト単位に引き上げる
                        }
                        else
                        {
                            iTmpPixelByteWidth = iPixelByteWidth;                   // 元々　４バイトの場合はそのまま
                        }

                        // サイズを求める
                        iOutputImageSize = iTmpPixelByteWidth * iTmpHight + ClassImageProcessingConst.iBMPHeaderOffset; // ビットマップ情報領域を４バイトごとにファイルに書く処理であれ
                    }
                }
            }
            catch (Exception SExc)
            {
                throw SExc;
            }
            finally
            {
                // All five pointers are freed on every path; FreeCoTaskMem ignores IntPtr.Zero, so
                // pointers still at zero are harmless here.
                Marshal.FreeCoTaskMem(pRectangle);
                Marshal.FreeCoTaskMem(pUiDevelopingDesignation);
                Marshal.FreeCoTaskMem(pUsBytePerPixel);
                Marshal.FreeCoTaskMem(pInputImageData);
            }
            return iResult;
        }

		
        /// <summary>
        /// 現像出力サイズ取得　高速処理版
        /// </summary>
        /// <param name="stAdjustmentParameters">調整パラメータ</param>
        /// <param name="clsDllCapabilityData">DLLハンドラ</param>
        /// <param name="uiX3FileVersion">X3Fバージョン(上位16bit:Major, 下位16bit:minor</param>
        /// <param name="sCammodel">カメラ品名</param>
        /// <param name="ulProcessVersion">現像処理バージョン(上位16bit:Major, 下位16bit:minor</param>
        /// <param name="rcInputImagePixel">入力情報矩形</param>
        /// <param name="iPixcelByteSize">入力RAW1pixelのbyteサイズ</param>
        /// <param name="uiDevelopingDesignation">現像指定</param>
        /// <param name="sFirmVersion">ファームバージョン</param>
        /// <param name="iOutputImageSize">出力画像サイズ</param>
        /// <returns>0(正常)</returns>
        public Int32 getOutputImageSizeQuick(StructAdjustmentParameters stAdjustmentParameters,
                                        ClassDllCapabilityData clsDllCapabilityData,
                                        UInt32 uiX3FileVersion,
                                        string sCammodel,
                                        UInt64 ulProcessVersion,
                                        stRECT rcInputImagePixel,
                                        Int32 iPixcelByteSize,
                                        UInt32 uiDevelopingDesignation,
                                        string sFirmVersion,
                                        ref Int32 iOutputImageSize
                                        )
        {
            // Works like getOutputImageSize, except that the width and height are capped before
            // rotation and padding are applied.
            Int32 iResult = 0;

            IntPtr pRectangle = IntPtr.Zero;
            IntPtr pRectangleLockImage = IntPtr.Zero;
            IntPtr pUiDevelopingDesignation = IntPtr.Zero;
            IntPtr pUsBytePerPixel = IntPtr.Zero;
            IntPtr pInputImageData = IntPtr.Zero;

            try
            {
                // Allocates the same buffers as the full-size version, and the finally block frees
                // them in the same way.
                pRectangle = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(stRECT)));
                pUiDevelopingDesignation = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(UInt32)));
                pUsBytePerPixel = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(UInt16)));

                if (null == clsDllCapabilityData)
                {
                    // A null capability object returns 3 without calling native code; the buffers
                    // are still freed in finally.
                    return 3;
                }

                if (0 == iResult)
                {
                    DynamicProgramLoadQueryAllocationSize mDynamicProgramLoadQueryAllocationSize = new DynamicProgramLoadQueryAllocationSize();
                    // The same native query as in the full-size path, so any difference in the
                    // result comes only from the caps below.
                    iResult = mDynamicProgramLoadQueryAllocationSize.dllExecuteQueryAllocationSize(clsDllCapabilityData.hdlDortanexDll//HDLSIGMADLL
                                                                                                    , stAdjustmentParameters               //PDLGADJUSTMENTPARAMETRS
                                                                                                    , rcInputImagePixel                    //PRECT
                                                                                                    , uiDevelopingDesignation              //UI_DEVELOPING_DESIGNATION
                                                                                                    , pRectangle                           //PRECTOUTPUT
                                                                                                    , pUsBytePerPixel);                //puiOutputImageSize
                    if (0 == iResult)
                    {
                        stRECT rectQueryAllocation;                                         // 現像後画像サイズ
                        UInt16 usBytePerPixel;                                              // 1ピクセルのバイト数
                        Common.ERotate eRotate = stAdjustmentParameters.eRotate;            // 回転指定

                        rectQueryAllocation = (stRECT)Marshal.PtrToStructure(pRectangle, typeof(stRECT));
                        usBytePerPixel = (UInt16)Marshal.PtrToStructure(pUsBytePerPixel, typeof(UInt16));

                        int iTmpWidth, iTmpHight;

                        iTmpWidth = rectQueryAllocation.right - rectQueryAllocation.left;
                        iTmpHight = rectQueryAllocation.bottom - rectQueryAllocation.top;

                        // 高速の場合　width  1024以下
                        //             height 1024超は768
                        if (iTmpWidth > 0x400)
                        {
                            iTmpWidth = 0x400;      // 1024
                        }
                        if (iTmpHight > 0x400)
                        {
                            iTmpHight = 0x300;      // 768
                        }

                        if ((uint)Common.EDevelopingDesignation.E_LOUPE == uiDevelopingDesignation
                            || (uint)Common.EDevelopingDesignation.E_LOUPE_LOCK == uiDevelopingDesignation)
                        {
                            if (Common.ERotate.E_ROTATE_90CW == eRotate
                                || Common.ERotate.E_ROTATE_90CW_MIRROR == eRotate
                                || Common.ERotate.E_ROTATE_90CCW_MIRROR == eRotate
                                || Common.ERotate.E_ROTATE_90CCW == eRotate)
                            {
                                int iTmp = iTmpWidth;
                                iTmpWidth = iTmpHight;
                                iTmpHight = iTmp;
                            }
                        }

                        // Example: 1024 x 768 at 3 bytes per pixel gives 3072-byte rows, already a
                        // multiple of 4, so the size is 3072 * 768 + 54 = 2359350.
                        int iPixelByteWidth = iTmpWidth * usBytePerPixel;  // １行で必要な領域
                        int iPixelByteWidthMod = iPixelByteWidth % 4;       // ４バイト単位にした時の余り
                        int iTmpPixelByteWidth = 0;
                        if (0 != iPixelByteWidthMod)
                        {
                            iTmpPixelByteWidth = ((iPixelByteWidth / 4) + 1) * 4;   // ４バイト単位に引き上げる
                        }
                        else
                        {
                            iTmpPixelByteWidth = iPixelByteWidth;                   // 元々　４バイトの場合はそのまま
                        }

                        // サイズを求める
                        iOutputImageSize = iTmpPixelByteWidth * iTmpHight + ClassImageProcessingConst.iBMPHeaderOffset; // ビットマップ情報領域を４バイトごとにファイルに書く処理であれ
                    }
                }
            }
            catch (Exception SExc)
            {
                throw SExc;
            }
            finally
            {
                Marshal.FreeCoTaskMem(pRectangle);
                Marshal.FreeCoTaskMem(pUiDevelopingDesignation);
                Marshal.FreeCoTaskMem(pUsBytePerPixel);
                Marshal.FreeCoTaskMem(pInputImageData);
            }
            return iResult;
        }

        /// <summary>
        /// Surface用の情報を作成する事
        /// </summary>
        private void createSurfaceMemInfo()
        { 
            // The table is rebuilt from scratch in the static field on every call, so a changed
            // RichMemory preference takes effect on the next initSurface. Each area N has a count
            // (numSurfaceN) and a size (sizeSurfaceN).
            m_stNumberOfSurface = new StructNumberOfSurface();
            // 平滑化
            m_stNumberOfSurface.numSurface1 = 1;
            // Area 1 gets one surface; the sizes here are the values passed to the surface library
            // as they are.
            m_stNumberOfSurface.sizeSurface1 = 420;
            // 周辺減光
            m_stNumberOfSurface.numSurface2 = 1;
            m_stNumberOfSurface.sizeSurface2 = 250;
            // 現像リサイズ
            m_stNumberOfSurface.numSurface3 = 1;
            m_stNumberOfSurface.sizeSurface3 = 192;
            // 画像処理
            m_stNumberOfSurface.numSurface4 = 1;
            // Area 4 starts with one surface and is the only area the RichMemory setting below
            // enlarges.
            m_stNumberOfSurface.sizeSurface4 = 180;
            // 現像処理
            m_stNumberOfSurface.numSurface5 = 1;
            //64bit環境だと、PointerサイズはSurfaceに入りきらないので
            //SurfaceがPointerを持つ必要がない部分はサイズを減らす処理を取る。
            if ( 4 == IntPtr.Size )
            {
                //32bit
                m_stNumberOfSurface.sizeSurface5 = 115;
            }
            else
            {
                //64bit
                m_stNumberOfSurface.sizeSurface5 = 180;
            }
            // 現像・入力バッファ切出し
            m_stNumberOfSurface.numSurface6 = 1;
            // Areas 6, 7 and 8 each get one surface of fixed size, and their size does not depend
            // on the pointer width.
            m_stNumberOfSurface.sizeSurface6 = 74;
            // 共通演算アドレス
            m_stNumberOfSurface.numSurface7 = 1;
            m_stNumberOfSurface.sizeSurface7 = 31;
            // 共通演算アドレス
            m_stNumberOfSurface.numSurface8 = 1;
            m_stNumberOfSurface.sizeSurface8 = 31;
            // 平滑化データ
            m_stNumberOfSurface.numSurface9 = 0;
            // Areas 9 and 10 get a count of zero, so they request no surfaces even though a size
            // is set.
            m_stNumberOfSurface.sizeSurface9 = 31;
            // 周辺減光パラメータ
            m_stNumberOfSurface.numSurface10 = 0;
            m_stNumberOfSurface.sizeSurface10 = 31;

            // Only a preference value of exactly 1 turns the extra surfaces on; numSurface4 then
            // goes from 1 to 7.
            if (1 == PreferenceManager.PreferenceManager.getSPhotoproXMLFileIntValue("Preference/RichMemory"))
            {
                // Rich memoryがONの場合6個ずつ追加
                m_stNumberOfSurface.numSurface4 += 6;        //歪曲収差用
            }
        }
        //-------------------------------------------------------
        //Surface取り扱い部分
        //-------------------------------------------------------
        /// <summary>
        /// サーフェイスメモリ初期送り処理
        /// </summary>
        /// <returns>0(正常)or1(パラメータエラー)or253(不正なファイルのフォーマット)or254(うまく取得できない)</returns>
        public Int32 deleteSurface()
        {
            Int32 iResult = 0;
            try
            {
                // Uses the static surface library handle and returns its result code unchanged.
                iResult = DynamicProgramLoadDeleteSurface.dllExecuteDeleteSurface(hdlDortanexSurfaceDll);
            }
            catch (SystemException SExc)
            {
                throw SExc;
            }
            return iResult;
        }
        /// <summary>
        /// サーフェイスメモリアロケーター初期化
        /// </summary>
        /// <returns>0(正常)or1(ﾊﾟﾗﾒｰﾀｴﾗｰ)or253(不正なファイル)or131(メモリ不足)</returns>
        public Int32 initSurface()
        {
            Int32 iResult = 0;
            try
            {
                // The order matters: the table is built, copied into new unmanaged memory and
                // handed to the surface library, then read back into the shared property.
                createSurfaceMemInfo();
                // The buffer is kept in the static stpSurface after the call; the last finalizer
                // frees it after the end-surface call.
                stpSurface = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(StructNumberOfSurface)));
                Marshal.StructureToPtr(m_stNumberOfSurface, stpSurface, false);
                iResult = DynamicProgramLoadInitSurface.dllExecuteInitSurface(hdlDortanexSurfaceDll, stpSurface);

                // The table is read back whatever the result code, so any values the surface
                // library wrote become visible through stNumberOfSurface.
                stNumberOfSurface = (StructNumberOfSurface)Marshal.PtrToStructure(stpSurface, typeof(StructNumberOfSurface));
            }
            catch (SystemException SExc)
            {
                throw SExc;
            }
            return iResult;
        }
    }
}
