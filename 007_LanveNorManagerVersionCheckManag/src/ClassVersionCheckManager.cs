/**
	@file		ClassVersionCheckManager.cs
	@brief		버전정보를 체크하는 모듈
	@date		2013. 07. 01. 월요일.
	@version	1.0.0d2
*/

using System;
using System.Linq;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;

using LanveNor.Common;
using LanveNor.Manager.ImageProcessingManager;

namespace LanveNor.Manager.VersionCheckManager
{
    /// <summary>
    /// Keeps the sensor libraries in static state shared by every instance: they are loaded once
    /// per process, each one is queried for capability data through the image-processing manager,
    /// and they are released only when the last instance is finalized. The static version check
    /// needs no instance.
    /// </summary>
    public class ClassVersionCheckManager
    {
        /**
        @brief  Dll File List
        */

        private static String[] sSensorDllList = null;

        /**
        @brief  ImageProcessing Manager
        */

        private static ClassImageProcessingManager clsImageProcessingManager = null;

        /**
        @brief  Dll Capability Data Manager
        */
        private static ClassDllCapabilityData clsDllCapabilityData = null;

        /**
        @brief  Managed Dll List
        */
        private static List<UnManagedDll> hdlDortanexDllist = null;

        /**
        @brief  Live instance count sharing the library list
        */
        private static int iInstanceCount = 0;

        /**
        @brief      생성자.
        @pre        None
        @post       None
        @throws     None
        @time       ---
        */

        public ClassVersionCheckManager()
        {
            Interlocked.Increment(ref iInstanceCount);
            // The first instance creates the shared list and manager, and later instances reuse
            // them; the list must exist before makeDllCapabilityDataList is called.
            if (hdlDortanexDllist == null)
            {
                hdlDortanexDllist = new List<UnManagedDll>();
            }
            
            if (clsImageProcessingManager == null)
            {
                clsImageProcessingManager = new ClassImageProcessingManager();
            }
        }

        /**
        @brief      소멸자.
        @pre        None
        @post       None
        @throws     None
        @time       ---
        */

        ~ClassVersionCheckManager()
        {
            // With two instances, the first finalizer takes the count from 2 to 1 and returns. The
            // second takes it from 1 to 0 and releases everything.
            if (Interlocked.Decrement(ref iInstanceCount) != 0 || hdlDortanexDllist == null)
            {
                return;
            }
            foreach (UnManagedDll clsDortanexDllItem in hdlDortanexDllist)
            {
                // Each library is finalized through the image-processing manager before its handle
                // is disposed.
                clsImageProcessingManager.dllFinalize(clsDortanexDllItem);
                clsDortanexDllItem.Dispose();
            }
            // An empty list lets a later makeDllCapabilityDataList call load the libraries again.
            hdlDortanexDllist.Clear();
        }

        /**
        @brief      Dll Data Capability List를 만드는 함수
        @pre        None
        @post       None
        @throws     None
        @time       ---
        */

        public int makeDllCapabilityDataList(List<ClassDllCapabilityData> clsDllCapabilityDataList)
        {
            int iRet = 0;
            
            // A repeated call returns this status right away and leaves the caller's list
            // untouched.
            if (hdlDortanexDllist.Count > 0)
            {
                return (int)EReturnStatus.E_RTS_VALID_ONLY_FOR_FIRST_TIME;
            }

            try
            {
                // Any non-zero status from the search is returned unchanged, and no library is
                // loaded.
                iRet = getDllFiles();
                if (iRet == 0)
                {
                    foreach (String sDllFullPath in sSensorDllList)
                    {
                        UnManagedDll clsDortanexDll = new UnManagedDll(sDllFullPath);
                        
                        // A zero handle means the load failed; that library is neither kept nor
                        // disposed here.
                        if (!clsDortanexDll.ipModuleHandle.Equals(IntPtr.Zero))
                        {
                            hdlDortanexDllist.Add(clsDortanexDll);

                            /*
                             * 뒤에서 Dispose()를 호출하면서 다른 곳에서도 사용할수 있도록 new를 여기서 한번 더 해준다. 
                             */
                            clsDllCapabilityData = new ClassDllCapabilityData();

                            // The library stays in the shared list even when this query fails, so
                            // the finalizer still releases it. Only the capability object is
                            // dropped.
                            iRet = clsImageProcessingManager.getDllCapabilityData(clsDllCapabilityData, clsDortanexDll);
                            if (iRet == 0)
                            {
                                clsDllCapabilityDataList.Add(clsDllCapabilityData);
                            }
                            else
                            {
                                clsDllCapabilityData.Dispose();
                            }
                        }
                        else
                        {
                            // A failed load does not stop the loop; later libraries are still
                            // tried.
                            iRet = (int)EReturnStatus.E_RTS_PLUGIN_DLL_NOT_FOUND;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }

            // The result reflects only the last library processed. For example, with three files
            // where the first fails to load and the other two succeed, the result is 0. If the
            // last file's capability query fails, its status is returned even though earlier files
            // succeeded.
            return iRet;
        }

        /**
        @brief      현재 실행파일의 Path로부터 Dylibs의 Path를 만들어서 dll list를 가져옴
        @pre        None
        @post       None
        @throws     None
        @time       ---
        */

        private int getDllFiles()
        {
            int iRet = 0;
            
            // The search is based on the entry assembly's directory, not on the current working
            // directory.
            String sDylibDirFullPath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);

            // The folder constant begins with a slash, so plain concatenation yields a child path.
            sDylibDirFullPath += ClassVersionCheckConst.sSensorDllFolder;

             
            if (!Directory.Exists(sDylibDirFullPath))
            {
                return (int)EReturnStatus.E_RTS_PLUGIN_FOLDER_NOT_FOUND;
            }

            // GetFiles searches only the top folder and returns full paths.
            sSensorDllList = Directory.GetFiles(sDylibDirFullPath, ClassVersionCheckConst.sSensorDllExtension);

            // An existing but empty folder is reported as not found, while a missing folder has
            // its own status.
            if (sSensorDllList.Count() == 0)
            {
                return (int)EReturnStatus.E_RTS_PLUGIN_DLL_NOT_FOUND;
            }

            return iRet;
        }

        /**
        @brief      X3F 파일 버전 체크
        @pre        uiX3FileVersion - X3F File Version
                    sCamModel       - Cameral Model
                    ulProcessVersion- Process Version
        @post       None
        @throws     None
        @time       15. Dec. 2014, KST.
        */

        public static int checkX3FFileVersion(UInt32 uiX3FileVersion, String sCammodel, UInt64 ulProcessVersion)
        {
            int iRet = 0;

            try
            {
                // Each known file version accepts a fixed set of model names compared by exact,
                // case-sensitive equality; any other model gives the camera-model error. A null
                // model throws in these four branches, because Equals is called on it.
                if (uiX3FileVersion == 0x00020002)
                {
                    /**
                    Flag, BGAIN : 별 차이 없음, BGAIN은 DP2 이후 모델에서 추가됨
                    */

                    if (!sCammodel.Equals("DORTANEX SD9") && !sCammodel.Equals("DORTANEX SD10") && !sCammodel.Equals("DORTANEX SD14")
                        && !sCammodel.Equals("DORTANEX DP1") && !sCammodel.Equals("DORTANEX DP1S"))
                    {
                        iRet = (int)EReturnStatus.E_RTS_CAMERA_MODEL_ERROR;
                    }

                }
                else if (uiX3FileVersion == 0x00020003)
                {
                    /**
                    Flag, 1D LUT
                    */

                    if (!sCammodel.Equals("DORTANEX DP2") && !sCammodel.Equals("DORTANEX DP2S") && !sCammodel.Equals("DORTANEX SD15")
                        && !sCammodel.Equals("DORTANEX DP1X") && !sCammodel.Equals("DORTANEX DP2X") && !sCammodel.Equals("DORTANEX SD1")
                        && !sCammodel.Equals("DORTANEX SD1 Merrill") && !sCammodel.Equals("DORTANEX DP1 Merrill") && !sCammodel.Equals("DORTANEX DP2 Merrill")
                        && !sCammodel.Equals("DORTANEX DP3 Merrill"))
                    {
                        iRet = (int)EReturnStatus.E_RTS_CAMERA_MODEL_ERROR;
                    }

                }

                else if (uiX3FileVersion == 0x00030000)
                {
                    /**
                    Flag 오류 수정
                    */

                    if (!sCammodel.Equals("DORTANEX SD1") && !sCammodel.Equals("DORTANEX SD1 Merrill") && !sCammodel.Equals("DORTANEX DP1 Merrill")
                        && !sCammodel.Equals("DORTANEX DP2 Merrill") && !sCammodel.Equals("DORTANEX DP3 Merrill"))
                    {
                        iRet = (int)EReturnStatus.E_RTS_CAMERA_MODEL_ERROR;
                    }

                }

                else if (uiX3FileVersion == 0x00030001)
                {
                    /**
                    SDQ에 대응
                    */

                    if (!sCammodel.Equals("DORTANEX SD1") && !sCammodel.Equals("DORTANEX SD1 Merrill") && !sCammodel.Equals("DORTANEX DP1 Merrill")
                        && !sCammodel.Equals("DORTANEX DP2 Merrill") && !sCammodel.Equals("DORTANEX DP3 Merrill"))
                    {
                        iRet = (int)EReturnStatus.E_RTS_CAMERA_MODEL_ERROR;
                    }

                }
                else if (uiX3FileVersion == 0x00040000)
                {
                    // For this version only the process version is checked, and the model is
                    // ignored.
                    if (ulProcessVersion != ClassImageProcessingConst.ulProcessVersionF23M7)
                    {
                        iRet = (int)EReturnStatus.E_RTS_PROCESS_VERSION_ERROR;
                    }

                }
                else if (uiX3FileVersion == 0x00000000)
                {
                    // A zero file version accepts either of two process versions, and the model is
                    // not consulted.
                    if (ulProcessVersion != ClassImageProcessingConst.ulProcessVersionTIFF16 && ulProcessVersion != ClassImageProcessingConst.ulProcessVersionJPEGTIFF8)
                    {
                        iRet = (int)EReturnStatus.E_RTS_PROCESS_VERSION_ERROR;
                    }

                }
                else
                {
                    // An unrecognized file version is rejected before either the model or the
                    // process version is looked at.
                    iRet = (int)EReturnStatus.E_RTS_FILE_VERSION_ERROR;
                }

            }
            catch (Exception e)
            {
                throw e;
            }

            return iRet;
        }
    }
}
