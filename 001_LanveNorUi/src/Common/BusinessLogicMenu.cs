using System;
using System.Collections.Generic;
using System.Linq;
using LanveNor.Ui.View;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.FileIOManager;
using LanveNor.Main.MainProcess;

namespace LanveNor.Ui.Common
{
    /// <summary>
    /// メニューの処理をする、ビジネスロジック
    /// </summary>
    public class BusinessLogicMenu
    {
        #region public関数一覧

        /// <summary>
        /// SFFファイルの存在チェック
        /// file Existence check of SFF
        /// </summary>
        /// <param name="ctmListView"></param>
        /// <param name="bSensorDllCapability"></param>
        /// <param name="bFocusCheck">Focus checks </param>
        /// <param name="bSelectCheck">Selecte checks </param>
        /// <param name="bAllCheck">ALLcheck </param>
        /// <param name="topFileExist">top File Exist ?</param>
        /// <returns></returns>
        public static bool CtmIsSFFFileExist(CtmListView ctmListView, bool bSensorDllCapability,
                                            bool bFocusCheck, bool bSelectCheck, 
                                            bool bAllCheck, bool topFileExist)
        {
            if (ctmListView == null || ctmListView.Items.Count <= 0)
            {
                return false;
            }
            bool bRetBool = false;
            if (bFocusCheck)
            {
                CtmListViewItem focusItem = ctmListView.Items.FocusedItem;

                bRetBool = IsSFFFileExist(focusItem, bSensorDllCapability);

                if (bRetBool)
                {
                    return true;
                }
            }

            // Select All check
            if (bSelectCheck || bAllCheck)
            {
                IList<CtmListViewItem> SelectFileList = null;
                if (bAllCheck)
                {
                    SelectFileList = ctmListView.Items;
                }
                else
                {
                    SelectFileList = new List<CtmListViewItem>(ctmListView.SelectedItems);
                }
                if (SelectFileList != null)
                {

                    //Select Error
                    if (SelectFileList.Count == 0)
                    {
                        // An empty list counts as available rather than unavailable. Changing it
                        // to false would alter menu enablement when nothing is selected.
                        return true;
                    }

                    List<CtmListViewItem> checkedFileList = null;

                    // Each file-type group is tested in a fixed order: X3F, X3I, JPEG/TIFF, AVI,
                    // DNGProcess6. The first group that yields true ends the method, so later
                    // groups are only reached when earlier ones are absent or fail the capability
                    // check.
                    checkedFileList = SelectFileList.Where(emp => emp.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVb).ToList();
                    // If there are X3F files and sensor DLL functions are not possible, exit operation processing.
                    if (checkedFileList != null && checkedFileList.Count > 0)
                    {
                        if (bSensorDllCapability)
                        {
                            // The focus check is passed as false because the focused item was
                            // already tested above. The list-wide helper rescans the whole
                            // selection or list, not only the X3F items filtered here.
                            bRetBool = CtmIsX3fExist(ctmListView, bSensorDllCapability, false, bSelectCheck, bAllCheck);

                            if (bRetBool)
                            {
                                return true;
                            }

                        }
                        else
                        {
                            // Without sensor capability, the mere presence of this file type is
                            // enough to return true. No capability data is fetched.
                            return true;
                        }
                    }

                    checkedFileList = SelectFileList.Where(emp => emp.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVi).ToList();
                    // If there are X3FI files and sensor DLL functions are not possible, exit operation processing.
                    if (checkedFileList != null && checkedFileList.Count > 0)
                    {
                        if (bSensorDllCapability)
                        {
                            bRetBool = CtmIsX3fExist(ctmListView, bSensorDllCapability, false, bSelectCheck, bAllCheck);

                            if (bRetBool)
                            {
                                return true;
                            }

                        }
                        else
                        {
                            return true;
                        }
                    }

                    //　Select the JPEG, TIFF files
                    checkedFileList = SelectFileList.Where(emp => emp.imageFileInfoItem.imageFileInfo.FileType == EmFileType.JPEG
                                                                || emp.imageFileInfoItem.imageFileInfo.FileType == EmFileType.TIFF).ToList();
                    // If there are JPEG/TIFF files and sensor DLL functions are not possible, exit operation processing.
                    if (checkedFileList != null && checkedFileList.Count > 0)
                    {
                        if (bSensorDllCapability)
                        {
                            bRetBool = CtmIsJPEG_TIFFExist(ctmListView, bSensorDllCapability, false, bSelectCheck, bAllCheck);

                            if (bRetBool)
                            {
                                return true;
                            }
                        }
                        else
                        {
                            return true;
                        }
                    }

                    //　Select the AVI files
                    checkedFileList = SelectFileList.Where(emp => emp.imageFileInfoItem.imageFileInfo.FileType == EmFileType.AVI).ToList();
                    // If there are AVI files operation processing
                    if (checkedFileList != null && checkedFileList.Count > 0)
                    {
                        // AVI files make the result true regardless of sensor capability.
                        return true;
                    }

                    //　Select the DNGProcess6 files
                    checkedFileList = SelectFileList.Where(emp => emp.imageFileInfoItem.imageFileInfo.FileType == EmFileType.DNG
                                                                || emp.imageFileInfoItem.imageFileInfo.FileType == EmFileType.DNG).ToList();
                    // If there are DNGProcess6 files operation processing
                    if (checkedFileList != null && checkedFileList.Count > 0)
                    {
                        // The frame flag is always true here, so DNGProcess6 frame files are
                        // accepted in this path.
                        if (!bSensorDllCapability)
                        {
                            return true;
                        }
                        else if (CtmIsDNGProcess6Exist(ctmListView, bSensorDllCapability, false, bSelectCheck, bAllCheck, true))
                        {
                            return true;
                        }
                    }
                }
            }
            #region Warning

            // 選択状態をチェックしてもfalseだった場合は一番上の状態をチェックする。
            if (topFileExist && ctmListView.SelectedItems.Count <= 0)
            {
                
                CtmListViewItem topItem = ctmListView.Items[0];

                bRetBool = IsSFFFileExist(topItem, bSensorDllCapability);
                if (bRetBool)
                {
                    return true;
                }
            }

            #endregion

            return false;
        }

        /// <summary>
        /// X3_IMAGEファイルの存在チェック
        /// file Existence check of X3_IMAGE
        /// </summary>
        /// <param name="ctmListView"></param>
        /// <param name="bSensorDllCapability"></param>
        /// <param name="bFocusCheck">Focus checks </param>
        /// <param name="bSelectCheck">Selecte checks </param>
        /// <param name="bAllCheck">ALLcheck </param>
        /// <param name="topFileExist">top File Exist ?</param>
        /// <returns></returns>
        public static bool CtmIsX3IFileExist(CtmListView ctmListView, bool bSensorDllCapability,
                                             bool bFocusCheck, bool bSelectCheck,
                                             bool bAllCheck, bool topFileExist)
        {

            if (ctmListView == null || ctmListView.Items.Count <= 0)
            {
                return false;
            }
            bool bRetBool = false;
            if (bFocusCheck)
            {
                CtmListViewItem focusItem = ctmListView.Items.FocusedItem;

                bRetBool = IsX3IExistAndCapability(focusItem, bSensorDllCapability);

                if (bRetBool)
                {
                    return true;
                }
            }

            // Select All check
            if (bSelectCheck || bAllCheck)
            {
                IList<CtmListViewItem> SelectFileList = null;
                if (bAllCheck)
                {
                    SelectFileList = ctmListView.Items;
                }
                else
                {
                    SelectFileList = new List<CtmListViewItem>(ctmListView.SelectedItems);
                }
                if (SelectFileList != null)
                {

                    //Select Error
                    if (SelectFileList.Count == 0)
                    {
                        // An empty selection counts as "exists", so the caller treats the menu as
                        // available. This matches the same branch in CtmIsSFFFileExist.
                        return true;
                    }

                    // This looks at the first item of the checked list (the selection, or the whole
                    // list for bAllCheck). If that item is not X3I, the method returns false without
                    // scanning the rest.
                    if (SelectFileList[0].imageFileInfoItem.imageFileInfo.FileType != EmFileType.FOVi)
                    {
                        return false;
                    }

                    List<CtmListViewItem> checkedFileList = null;
                    checkedFileList = SelectFileList.Where(emp => emp.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVi).ToList();
                    // If there are X3FI files and sensor DLL functions are not possible, exit operation processing.
                    if (checkedFileList != null && checkedFileList.Count > 0)
                    {
                        if (bSensorDllCapability)
                        {
                            bRetBool = CtmIsX3fExist(ctmListView, bSensorDllCapability, false, bSelectCheck, bAllCheck);

                            if (bRetBool)
                            {
                                return true;
                            }

                        }
                        else
                        {
                            return true;
                        }
                    }
                }
            }
            #region WARING

            // If false if the selected state is checked, check the top state.
            if (topFileExist && ctmListView.SelectedItems.Count <= 0)
            {
                
                CtmListViewItem topItem = ctmListView.Items[0];

                bRetBool = IsX3IExistAndCapability(topItem, bSensorDllCapability);
                if (bRetBool)
                {
                    return true;
                }
            }

            #endregion

            return false;
        }

        /// <summary>
        /// SFFFile判定
        /// SFFFile Judgement
        /// </summary>
        /// <param name="item"></param>
        /// <param name="bSensorDllCapability"></param>
        private static bool IsSFFFileExist(CtmListViewItem item, bool bSensorDllCapability)
        {
            bool ret = false;
            if (item != null)
            {

                if (item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVb ||
                    item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVi ||
                    item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.JPEG ||
                    item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.TIFF ||
                    item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.AVI ||
                    item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.DNG ||
                    item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.DNG)
                {
                    // Without sensor capability, any type in the list above is accepted. With it,
                    // each type must also yield capability data.
                    if (bSensorDllCapability)
                    {
                        if (item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVb ||
                            item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVi)
                        {
                            return IsX3FExistAndCapability(item, bSensorDllCapability);
                        }
                        else if (item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.JPEG ||
                                 item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.TIFF)
                        {
                            return IsJPEG_TIFFExistAndCapability(item, bSensorDllCapability);
                        }
                        else if (item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.DNG ||
                            item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.DNG)
                        {
                               return IsDNGProcess6ExistAndCapability(item, bSensorDllCapability, true); 
                        }
                    }
                    // SFF_AVI reaches here in both cases, because no capability branch covers it.
                    ret = true;
                }
                else
                {
                    ret = false;
                }
            }
            return ret;
        }


        /// <summary>
        /// Determination of X3F need for menu (initialization, reading of Focus, select all)
        /// X3Fの存在チェック
        /// file Existence check of X3FExistence needed for the operation menu judgment
        /// </summary>
        /// <param name="ctmListView"></param>
        /// <param name="bSensorDllCapability"></param>
        /// <param name="bFocusCheck">focusCheck?</param>
        /// <param name="bSelectCheck">selectedItemCheck?</param>
        /// <param name="bAllCheck">AllItemsCheck?</param>
        /// <returns></returns>
        public static bool CtmIsX3fExist(CtmListView ctmListView, bool bSensorDllCapability,
                                        bool bFocusCheck, bool bSelectCheck, bool bAllCheck)
        {

            if (ctmListView == null || ctmListView.Items.Count <= 0)
            {
                return false;
            }

            bool bRetBool = false;
            // A null focused item is skipped here, so the selection scan can still run.
            if (bFocusCheck && ctmListView.Items.FocusedItem != null)
            {
                bRetBool = IsX3FExistAndCapability(ctmListView.Items.FocusedItem, bSensorDllCapability);
                if (bRetBool)
                {
                    return true;
                }
            }
            // Select All check
            if (bSelectCheck || bAllCheck)
            {
                IList<CtmListViewItem> SelectFileList = null;
                if (bAllCheck)
                {
                    SelectFileList = ctmListView.Items;
                }
                else
                {
                    SelectFileList = new List<CtmListViewItem>(ctmListView.SelectedItems);
                }
                if (SelectFileList != null)
                {
                    // The loop stops at the first item that passes. If none passes, the result of
                    // the last item tested is false.
                    foreach (CtmListViewItem item in SelectFileList)
                    {
                        bRetBool = IsX3FExistAndCapability(item, bSensorDllCapability);
                        if (bRetBool)
                        {
                            break;
                        }
                    }
                }
            }
            // This is false when neither bSelectCheck nor bAllCheck is set and the focus test
            // failed.
            return bRetBool;
        }
        
        /// <summary>
        /// Determination of JPEG/TIFF need for the operation menu
        /// （initialization, reading of Focus, select all）
        /// </summary>
        /// <param name="ctmListView"></param>
        /// <param name="bSensorDllCapability"></param>
        /// <param name="bFocusCheck">focusCheck?</param>
        /// <param name="bSelectCheck">selectedItemCheck?</param>
        /// <param name="bAllCheck">AllItemsCheck?</param>
        /// <returns></returns>
        public static bool CtmIsJPEG_TIFFExist(CtmListView ctmListView, bool bSensorDllCapability,
                                        bool bFocusCheck, bool bSelectCheck, bool bAllCheck)
        {

            if (ctmListView == null || ctmListView.Items.Count <= 0)
            {
                return false;
            }

            bool bRetBool = false;
            if (bFocusCheck && ctmListView.Items.FocusedItem != null)
            {
                bRetBool = IsJPEG_TIFFExistAndCapability(ctmListView.Items.FocusedItem, bSensorDllCapability);
                if (bRetBool)
                {
                    return true;
                }
            }
            // Select All check
            if (bSelectCheck || bAllCheck)
            {
                IList<CtmListViewItem> SelectFileList = null;
                if (bAllCheck)
                {
                    SelectFileList = ctmListView.Items;
                }
                else
                {
                    SelectFileList = new List<CtmListViewItem>(ctmListView.SelectedItems);
                }
                if (SelectFileList != null)
                {
                    foreach (CtmListViewItem item in SelectFileList)
                    {
                        bRetBool = IsJPEG_TIFFExistAndCapability(item, bSensorDllCapability);
                        if (bRetBool)
                        {
                            break;
                        }
                    }
                }
            }
            return bRetBool;
        }

        /// <summary>
        /// Determination of anything other than X3F,X3I,X3FV,HEIF need for the operation menu is judged
        /// （initialization, reading of Focus, select all）
        /// </summary>
        public static bool CtmIsDNGProcess6Exist(CtmListView ctmListView, bool bSensorDllCapability, 
            bool bFocusCheck, bool bSelectCheck, bool bAllCheck, bool bAcceptableDngProcess6Frame)
        {

            if (ctmListView == null || ctmListView.Items.Count <= 0)
            {
                return false;
            }

            bool bRetBool = false;
            // The flag is forwarded to BusinessLogic.isDNGProcess6 so that frame files can be
            // admitted or rejected per caller.
            if (bFocusCheck && ctmListView.Items.FocusedItem != null && 
                IsDNGProcess6ExistAndCapability(ctmListView.Items.FocusedItem, bSensorDllCapability, bAcceptableDngProcess6Frame))
            {
               return true;
            }
            // Select All check
            if (bSelectCheck || bAllCheck)
            {
                IList<CtmListViewItem> SelectFileList = null;
                if (bAllCheck)
                {
                    SelectFileList = ctmListView.Items;
                }
                else
                {
                    SelectFileList = new List<CtmListViewItem>(ctmListView.SelectedItems);
                }
                if (SelectFileList != null)
                {
                    foreach (CtmListViewItem item in SelectFileList)
                    {
                        bRetBool = IsDNGProcess6ExistAndCapability(item, bSensorDllCapability, bAcceptableDngProcess6Frame);
                        if (bRetBool)
                        {
                            break;
                        }
                    }
                }
            }
            return bRetBool;
        }        

        /// <summary>
        /// Determination of anything other than X3F,X3I,X3FV,HEIF need for the operation menu is judged
        /// （initialization, reading of Focus, select all、top files）
        /// file Existence check of SFF
        /// </summary>
        /// <param name="ctmListView"></param>
        /// <param name="bSensorDllCapability"></param>
        /// <param name="bFocusCheck">focusCheck?</param>
        /// <param name="bSelectCheck">selectedItemCheck?</param>
        /// <param name="bAllCheck">AllItemsCheck?</param>
        /// <param name="topFileExist">top File Exist ?</param>
        /// <returns></returns>
        public static bool CtmIsFileExistMonochrome(CtmListView ctmListView, bool bSensorDllCapability,
                                            bool bFocusCheck, bool bSelectCheck,
                                            bool bAllCheck, bool topFileExist)
        {
            if (ctmListView == null || ctmListView.Items.Count <= 0)
            {
                return false;
            }
            
            bool bRetBool = false;
            if (bFocusCheck)
            {
                CtmListViewItem focusItem = ctmListView.Items.FocusedItem;

                // Only display it as selectable if only 1 and the group is selected.
                if (focusItem != null && CanMonochrome(focusItem) && ctmListView.SelectedItems.Count == 1)
                {
                    return true;
                }
            }

            // Select All check
            if (bSelectCheck || bAllCheck)
            {
                IList<CtmListViewItem> SelectFileList = null;
                if (bAllCheck)
                {
                    SelectFileList = ctmListView.Items;
                }
                else
                {
                    SelectFileList = new List<CtmListViewItem>(ctmListView.SelectedItems);
                }
                if (SelectFileList != null)
                {
                    foreach (var item in SelectFileList)
                    {
                        // DNGProcess6 items are judged by their own capability check. Everything
                        // else must pass CanMonochrome plus X3F/X3I capability.
                        if (BusinessLogic.isAllOfDNGP(item))
                        {
                            bRetBool = IsDNGProcess6ExistAndCapability(item, bSensorDllCapability, true);
                        }
                        else
                        {
                            bRetBool = IsX3fMonocromeAndCapability(item, bSensorDllCapability);
                        }
                        if (bRetBool)
                        {
                            return true;
                        }
                    }
                }
            }

            // If false if the selected state is checked, check the top state.
            if (topFileExist && ctmListView.SelectedItems.Count <= 0)
            {

                CtmListViewItem topItem = ctmListView.Items[0];
                // The top-item fallback checks only CanMonochrome, with no sensor capability
                // lookup.
                if (CanMonochrome(topItem))
                {
                    return true;
                }
            }


            return false;
        }

        /// <summary>
        /// Correctness judgment of the need for operation menu of X3FI/X3F(*.x3f) and sensor availability
        /// </summary>
        /// <param name="item"></param>
        /// <param name="bSensorDllCapability"></param>
        public static bool IsX3FExistAndCapability(CtmListViewItem item, bool bSensorDllCapability)
        {
            ClassDllCapabilityData dllCapabilityData = null;

            bool bRetBool = false;

            if (item != null)
            {
                if (BusinessLogic.isX3F(item) || BusinessLogic.isX3I(item))
                {
                    if (bSensorDllCapability)
                    {
                        MainProcess mainObj = MainProcess.getInstance();
                        // Plain X3F is queried with its own file info. X3I is queried with its
                        // first x3fData entry, so x3fDataList must hold at least one element for
                        // X3I items.
                        if (BusinessLogic.isX3F(item))
                        {
                            dllCapabilityData = mainObj.getClassDllCapabilityData(item.imageFileInfoItem.imageFileInfo);
                            if (dllCapabilityData == null)
                            {
                                mainObj = null;
                                return false;
                            }
                        }
                        else
                        {
                            // The X3I branch reads element 0 without checking the list length.
                            dllCapabilityData = mainObj.getClassDllCapabilityData(item.imageFileInfoItem.imageFileInfo.x3fDataList[0]);
                            if (dllCapabilityData == null)
                            {
                                mainObj = null;
                                return false;
                            }
                        }
                        // The capability data is only probed for non-null and then disposed at
                        // once. It is never kept, so each call fetches it afresh.
                        dllCapabilityData.Dispose();
                        mainObj = null;
                    }
                    bRetBool = true;
                }
                else
                {
                    bRetBool = false;
                }
            }

            return bRetBool;

            
        }

        /// <summary>
        /// Correctness judgment of the need for operation menu of X3FI/X3F(*.x3f) and sensor availability
        /// </summary>
        /// <param name="item"></param>
        /// <param name="bSensorDllCapability"></param>
        public static bool IsX3IExistAndCapability(CtmListViewItem item, bool bSensorDllCapability)
        {
            ClassDllCapabilityData dllCapabilityData = null;

            bool bRetBool = false;

            if (item != null)
            {
                if (BusinessLogic.isX3I(item))
                {
                    if (bSensorDllCapability)
                    {
                        MainProcess mainObj = MainProcess.getInstance();
                        // As above, x3fDataList must hold at least one entry for X3I items.
                        dllCapabilityData = mainObj.getClassDllCapabilityData(item.imageFileInfoItem.imageFileInfo.x3fDataList[0]);
                        if (dllCapabilityData == null)
                        {
                            mainObj = null;
                            return false;
                        }
                        dllCapabilityData.Dispose();
                        mainObj = null;
                    }
                    bRetBool = true;
                }
                else
                {
                    // Only X3I qualifies here. X3F_IMA_JPEG returns false.
                    bRetBool = false;
                }
            }

            return bRetBool;


        }
    
        /// <summary>
        /// Correctness judgment of the need for operation menu of JPEG/TIFF  and sensor availability
        /// </summary>
        /// <param name="item"></param>
        /// <param name="bSensorDllCapability"></param>
        public static bool IsJPEG_TIFFExistAndCapability(CtmListViewItem item, bool bSensorDllCapability)
        {
            bool ret = false;

            // Unlike the other helpers, item is not checked for null here, so callers must pass a
            // non-null item.
            if (item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.JPEG ||
                item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.TIFF)
            {
                ClassDllCapabilityData dllCapabilityData = null;
                if (bSensorDllCapability)
                {
                    MainProcess mainObj = MainProcess.getInstance();
                    dllCapabilityData = mainObj.getClassDllCapabilityData(item.imageFileInfoItem.imageFileInfo);
                    if (dllCapabilityData == null)
                    {
                        mainObj = null;
                        return false;
                    }
                    dllCapabilityData.Dispose();
                    mainObj = null;
                }
                ret = true;
            }
            else
            {
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// Correctness judgment of the need for operation menu of DNGPROCESS6 and sensor availability
        /// </summary>
        /// <param name="item"></param>
        /// <param name="bSensorDllCapability"></param>
        /// <param name="bAcceptableDngProcess6Frame"></param>
        public static bool IsDNGProcess6ExistAndCapability(CtmListViewItem item, bool bSensorDllCapability, bool bAcceptableDngProcess6Frame)
        {
            ClassDllCapabilityData dllCapabilityData = null;

            // A null item or a non-DNGProcess6 item returns false before MainProcess is touched.
            if (item == null || !BusinessLogic.isDNGProcess6(item, bAcceptableDngProcess6Frame))
            {
                return false;
            }
            if (bSensorDllCapability)
            {
                MainProcess mainObj = MainProcess.getInstance();
                dllCapabilityData = mainObj.getClassDllCapabilityData(item.imageFileInfoItem.imageFileInfo);
                if (dllCapabilityData == null)
                {
                    mainObj = null;
                    return false;
                }
                dllCapabilityData.Dispose();
                mainObj = null;
            }
            return true;
        }

        /// <summary>
        /// Correctness judgment of the need for operation menu of X3F file and sensor availability( monochrome)
        /// </summary>
        /// <param name="item"></param>
        /// <param name="bSensorDllCapability"></param>
        public static bool IsX3fMonocromeAndCapability(CtmListViewItem item, bool bSensorDllCapability)
        {
            ClassDllCapabilityData dllCapabilityData = null;

            // Bulk operation x3f, x3i discrimination
            if (CanMonochrome(item))
            {
                if (BusinessLogic.isX3F(item) || BusinessLogic.isX3I(item))
                {
                    MainProcess mainObj = MainProcess.getInstance();
                    // Only X3F_IMA_JPEG is queried with its own info. Other X3F or X3I kinds use
                    // x3fDataList[0].
                    if (item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVb)
                    {
                        dllCapabilityData = mainObj.getClassDllCapabilityData(item.imageFileInfoItem.imageFileInfo);
                    }
                    else
                    {
                        dllCapabilityData = mainObj.getClassDllCapabilityData(item.imageFileInfoItem.imageFileInfo.x3fDataList[0]);
                    }
                    if (dllCapabilityData == null)
                    {
                        mainObj = null;
                        return false;
                    }
                    dllCapabilityData.Dispose();
                    mainObj = null;
                    return true;
                }
            }

            return false;
        }

        public static bool CanMonochrome(CtmListViewItem item)
        {
            if (item == null)
            {
                return false;
            }
            ImageFileInfo fileInfo = item.imageFileInfoItem.imageFileInfo;

            // X3F made after Ver 3.0 and X3I, DNGProcess6 is possible to monochrome
            uint version_3_0 = 196608;
            if ((fileInfo.FileType == EmFileType.FOVb && version_3_0 < fileInfo.version) ||
                   fileInfo.FileType == EmFileType.FOVi ||
                   fileInfo.FileType == EmFileType.DNG ||
                   fileInfo.FileType == EmFileType.DNG)
            {
                return true;
            }

            // Monochroming is also possible for image files of the model "F20".
            string szVal = null;
            // The model tag is read for any file type that fell through, so IfdInfo must be
            // non-null for every item passed here. If the tag is absent, szVal stays null and the
            // comparison fails.
            fileInfo.IfdInfo.getTagValue(EmTagID.TAG_MODEL, ref szVal);
            // This is an exact, case-sensitive string comparison.
            if (szVal == "F20")
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// When menu operations become no, operation judgment for the button
        /// </summary>
        public static bool CtmIsPicState(CtmListView ctmListView, enumEditMenuState eEditMenuState)
        {
            #region Status Check

            bool ret = false;


            bool SFFExistChk = false;
            bool ExistFileChk = false;
            // Despite its name, this is true when the selection is empty or when at least one
            // selected item is unlocked. Every case except Lock uses it as the final gate, so a
            // fully locked selection disables mark, mono, rotate, rating and label.
            bool isSelectCheckAllLocked = !IsSelectedAllLock(ctmListView);

            //Select file check
            switch (eEditMenuState)
            {
                case enumEditMenuState.Mark:
                    // Mark, Mono, ratings and labels all need at least one selected non-AVI item
                    // whose mark tag can be read.
                    SFFExistChk = CtmIsSFFFileSelectNonAVIMark(ctmListView);
                    if (SFFExistChk)
                    {
                        SFFExistChk = isSelectCheckAllLocked;
                    }
                    ret = SFFExistChk;
                    break;
                case enumEditMenuState.Mono:
                    SFFExistChk = CtmIsSFFFileSelectNonAVIMark(ctmListView);

                    if (SFFExistChk)
                    {
                        // Mono additionally needs a selected item that can be made monochrome. The
                        // sensor capability is passed as false, so no capability data is required
                        // for that item test.
                        ExistFileChk = CtmIsFileExistMonochrome(ctmListView, false, false, true, false, false);
                    }
                    else
                    {
                        ExistFileChk = SFFExistChk;
                    }

                    if (ExistFileChk)
                    {
                        if (SFFExistChk)
                        {
                            SFFExistChk = isSelectCheckAllLocked;
                        }

                        ret = SFFExistChk;
                    }
                    break;
                case enumEditMenuState.RotateR:
                    // Rotation needs only a selected non-AVI item. It does not read the mark tag.
                    SFFExistChk = CtmIsSFFFileSelectNonAVI(ctmListView);
                    if (SFFExistChk)
                    {
                        SFFExistChk = isSelectCheckAllLocked;
                    }
                    ret = SFFExistChk;
                    break;
                case enumEditMenuState.RotateL:
                    SFFExistChk = CtmIsSFFFileSelectNonAVI(ctmListView);
                    if (SFFExistChk)
                    {
                        SFFExistChk = isSelectCheckAllLocked;
                    }
                    ret = SFFExistChk;
                    break;
                case enumEditMenuState.Lock:
                    // Lock needs only a non-empty selection. It is the one command not blocked
                    // when all selected items are locked.
                    SFFExistChk = CtmIsSFFFileSelect(ctmListView);
                    ret = SFFExistChk;
                    break;

                case enumEditMenuState.RateOne:            
                case enumEditMenuState.RateTwo:
                case enumEditMenuState.RateThree:
                case enumEditMenuState.RateFour:
                case enumEditMenuState.RateFive:
                case enumEditMenuState.RateNone:
                    SFFExistChk = CtmIsSFFFileSelectNonAVIMark(ctmListView);
                    if (SFFExistChk)
                    {
                        SFFExistChk = isSelectCheckAllLocked;
                    }
                    ret = SFFExistChk;
                    break;

                case enumEditMenuState.LabelRed:
                case enumEditMenuState.LabelYellow:
                case enumEditMenuState.LabelGreen:
                case enumEditMenuState.LabelBlue:
                case enumEditMenuState.LabelPurple:
                case enumEditMenuState.LabelNone:
                    SFFExistChk = CtmIsSFFFileSelectNonAVIMark(ctmListView);
                    if (SFFExistChk)
                    {
                        SFFExistChk = isSelectCheckAllLocked;
                    }
                    ret = SFFExistChk;
                    break;
            }



            #endregion
            return ret;
        }

        /// <summary>
        /// Status of the edit menu display CheckStatus And EditMenu
        /// </summary>
        /// <param name="ctmListView"></param>
        /// <param name="eEditMenuState"></param>
        /// <returns></returns>
        public static string EditMenuCkStatusTitle(CtmListView ctmListView, enumEditMenuState eEditMenuState, bool bEnabled)
        {
            string ret = null;
            MenuState retMenuState = MenuState.EnableON;

            // Status CheckStatus if it is, if, EditMenu
            switch (eEditMenuState)
            {
                case enumEditMenuState.Mark:     //Mark
                    retMenuState = GetEditMenuStatus(ctmListView, eEditMenuState, bEnabled);
                    // Index 1 of the title table is the reversing title (unmark). It is chosen
                    // only when all selected items are already marked.
                    ret = (retMenuState == MenuState.EnableOFF) ? MenuTitleMark[1] : MenuTitleMark[0];
                    break;
            
                case enumEditMenuState.Mono:     //B/W
                    retMenuState = GetEditMenuStatus(ctmListView, eEditMenuState, bEnabled);
                    // Index 1 is the "no B/W" title, chosen when every selected item is already
                    // monochrome.
                    ret = (retMenuState == MenuState.EnableOFF) ? MenuTitleMono[1] : MenuTitleMono[0];
                    break;
            
                case enumEditMenuState.Lock:     //Lock
                    retMenuState = GetEditMenuStatus(ctmListView, eEditMenuState, bEnabled);
                    // Index 1 is the unlock title, chosen when every selected item is already
                    // locked.
                    ret = (retMenuState == MenuState.EnableOFF) ? MenuTitleLock[1] : MenuTitleLock[0];
                    break;
            
                default:
                    // Commands other than Mark, Mono and Lock have no title pair, so the result is
                    // null.
                    return ret;
            }
            return ret;
        }

        /// <summary>
        /// EditMenu let it kneel down CkStatus to check status ON/OFFJudgment in
        /// </summary>
        /// <param name="ctmListView"></param>
        /// <param name="eEditMenuState"></param>
        /// <returns></returns>
        public static bool EditMenuCheckStatus(CtmListView ctmListView, enumEditMenuState eEditMenuState, bool bEnabled)
        {

            // Status CheckStatus if it is, if, EditMenu
            MenuState ret = MenuState.EnableON;
            switch (eEditMenuState)
            {
                // Status CheckStatus if it is, if, ReviewMenu
                case enumEditMenuState.Mark:     //Mark
                    ret = GetEditMenuStatus(ctmListView, eEditMenuState, bEnabled);
                    break;

                case enumEditMenuState.Mono:     //B/W
                    ret = GetEditMenuStatus(ctmListView, eEditMenuState, bEnabled);
                    break;

                case enumEditMenuState.Lock:     //Lock
                    ret = GetEditMenuStatus(ctmListView, eEditMenuState, bEnabled);
                    break;
   
            }
            // This is true only when GetEditMenuStatus found the selection consistent. Any other
            // command, or a disabled menu, leaves the result false.
            return (ret == MenuState.EnableOFF);          // If it is each menu available, Menu shall:ON , Otherwise, it shall:OFF
        }

        public static MenuState GetEditMenuStatus(CtmListView ctmListView, enumEditMenuState eEditMenuState, bool bEnabled)
        {
            MenuState ret = MenuState.EnableON;
            // Only Mark, Mono, Lock and the Rate and Label ranges are accepted. RotateR and
            // RotateL throw here, so callers must not ask for a check status for rotation.
            if (eEditMenuState != enumEditMenuState.Mark &&
                eEditMenuState != enumEditMenuState.Mono &&
                !(eEditMenuState >= enumEditMenuState.RateOne && eEditMenuState <= enumEditMenuState.RateNone) &&
                !(eEditMenuState >= enumEditMenuState.LabelRed && eEditMenuState <= enumEditMenuState.LabelNone) &&  
                eEditMenuState != enumEditMenuState.Lock)
                throw new InvalidOperationException($"[MainWindowController:GetMenuCkStatusTitle]");

            // A disabled menu reports DisableON before any list scan, so the list view is not read
            // at all in that case.
            if (!bEnabled) return MenuState.DisableON;

            bool isConsistent = true;
            switch (eEditMenuState)
            {
                case enumEditMenuState.Mark:
                    isConsistent = BusinessLogic.IsItemSelectAllMark(ctmListView);
                    break;
                case enumEditMenuState.Mono:
                    isConsistent = BusinessLogic.IsItemSelectAllMono(ctmListView);
                    break;
                case enumEditMenuState.Lock:
                    isConsistent = BusinessLogic.IsItemSelectAllLock(ctmListView);
                    break;
                case enumEditMenuState.RateOne:
                case enumEditMenuState.RateTwo:
                case enumEditMenuState.RateThree:
                case enumEditMenuState.RateFour:
                case enumEditMenuState.RateFive:
                    // This relies on RateOne..RateFive being consecutive in enumEditMenuState. For
                    // example, RateThree (7) - RateOne (5) + 1 = 3 stars. Reordering the enum
                    // would change the rating being tested.
                    int rate = eEditMenuState - enumEditMenuState.RateOne + 1;
                    isConsistent = BusinessLogic.IsItemSelectAllRate(ctmListView, rate);
                    break;
                case enumEditMenuState.RateNone:
                    isConsistent = BusinessLogic.IsItemSelectAllRate(ctmListView, 0);
                    break;
                case enumEditMenuState.LabelRed:
                case enumEditMenuState.LabelYellow:
                case enumEditMenuState.LabelGreen:
                case enumEditMenuState.LabelBlue:
                case enumEditMenuState.LabelPurple:
                    // This uses the same consecutive-order rule as the ratings. For example,
                    // LabelBlue (14) - LabelRed (11) + 1 = label level 4. LabelNone is handled
                    // separately as 0.
                    int label = eEditMenuState - enumEditMenuState.LabelRed + 1;
                    isConsistent = BusinessLogic.IsItemSelectAllLabel(ctmListView, label);
                    break;
                case enumEditMenuState.LabelNone:
                    isConsistent = BusinessLogic.IsItemSelectAllLabel(ctmListView, 0);
                    break;
            }

            // EnableOFF means every selected item already has the state, for example all marked.
            // Callers then show the "undo" title (index 1) and a checked menu item.
            ret = isConsistent ? MenuState.EnableOFF : MenuState.EnableON;

            return ret;
        }
        
        /// <summary>
        /// SFFFile判定(MonoMenu not available, ReRender Menu)
        /// </summary>
        /// <param name="ctmListView"></param>
        private static bool CtmIsSFFFileSelectNonAVI(CtmListView ctmListView)
        {
            // Judge the type of file of the item selected from the list view. If there are more selection items than aminotic files, it will be judged true. If the selected item is only an aminotic file, it will be false. Used when Monochrome with multiple selected files and ReRender when a single file is selected.
            if (0 < ctmListView.SelectedItems.Count)
            {
                // This counts the AVI items in the selection; only AVI increments it.
                int cntFileTypeNone = 0;

                for (int i = 0; i < ctmListView.SelectedItems.Count; i++)
                {
                    if (ctmListView.SelectedItems[i].imageFileInfoItem.imageFileInfo.FileType == EmFileType.AVI)
                    {
                        cntFileTypeNone++;
                    }
                }
                // This returns false when every selected item is AVI.
                if (ctmListView.SelectedItems.Count == cntFileTypeNone)
                {
                    return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// [MarkMenu]choose Mark SFFFile判定
        /// SFFFile Determination in[MarkMenu]choose Mark
        /// </summary>
        /// <param name="ctmListView"></param>
        private static bool CtmIsSFFFileSelectNonAVIMark(CtmListView ctmListView)
        {
            // Judge the type of file of the item selected from the list view. If there are more selection items than aminotic files, it will be judged true. If the selected item is only an aminotic file, it will be false. Used for Mark operation when you choose multiple files and Select Mark.
            if (0 < ctmListView.SelectedItems.Count)
            {
                // This becomes true once any non-AVI item yields a mark tag. It stays false for
                // AVI-only or unreadable selections.
                bool bRetBool = false;
                int cntFileTypeNone = 0;

                for (int i = 0; i < ctmListView.SelectedItems.Count; i++)
                {
                    if (ctmListView.SelectedItems[i].imageFileInfoItem.imageFileInfo.FileType == EmFileType.AVI)
                    {
                        cntFileTypeNone++;
                    }
                    else
                    {
                        ImageFileInfo info = ctmListView.SelectedItems[i].imageFileInfoItem.imageFileInfo;
                        uint markValue = 0;
                        // The result is true if any selected non-AVI item's mark tag can be read.
                        // The value read is not used.
                        if (FileIOUtility.getFileTagMarkValue(info, ref markValue))
                        {
                            bRetBool = true;
                        }
                    }
                }
                if (ctmListView.SelectedItems.Count == cntFileTypeNone)
                {
                    return false;
                }
                // A selection with non-AVI items whose mark tags all fail to read returns false.
                return bRetBool;
            }
            return false;
        }

        /// <summary>
        /// Operation menu judgment(Delete)
        /// file type judgment of the selected file
        /// </summary>
        private static bool CtmIsSFFFileSelect(CtmListView ctmListView)
        {
            // Judge the type of file of the item selected from the list view.
            if (0 < ctmListView.SelectedItems.Count)
            {
                // Any non-empty selection qualifies, whatever the file types.
                return true;
            }
            return false;
        }

        /// <summary>
        /// Determination of whether a non - renderable image ( imageFileInfo.FileType.SFF_UNKNOWN, imageFileInfo.FileType.SFF_AVI ) are not included in the list .
        /// </summary>
        /// <param name="ctmListView"></param>
        /// <param name="bNotAviExistFlg"> Whether to exclude the renderingundoable file</param>
        public static bool IsExistPicture(CtmListView ctmListView, bool bNotAviExistFlg)
        {
            // renderingundoable file (in the list)existence
            bool bRet = false;
            // Pick up items are set to listview and loop it.
            foreach (CtmListViewItem item in ctmListView.Items)
            {
                if (bNotAviExistFlg)
                {
                    EmFileType fileType = item.imageFileInfoItem.imageFileInfo.FileType;
                    // When filtering, types in IncompatiblePrintTypes are skipped, so X3F_RAW, X3I
                    // and HEIF are excluded here but not in IsExistNotAVI. When not filtering, any
                    // first item makes the result true.
                    if (IncompatiblePrintTypes.Contains(fileType))
                    {
                        continue;
                    }
                    bRet = true;
                    break;
                }
                // With filtering off, the first item alone decides, so only emptiness matters.
                bRet = true;
                break;
            }
            return bRet;
        }

        /// <summary>
        /// Determination of whether a non - renderable image ( imageFileInfo.FileType.SFF_UNKNOWN, imageFileInfo.FileType.SFF_AVI ) are not included in the list .
        /// </summary>
        /// <param name="ctmListView"></param>
        /// <param name="bNotAviExistFlg"> Whether to exclude the renderingundoable file</param>
        public static bool IsExistNotAVI(CtmListView ctmListView, bool bNotAviExistFlg)
        {
            // Pick up items are set to listview and loop it.
            bool bRet = false;
            foreach (CtmListViewItem item in ctmListView.Items)
            {
                if (bNotAviExistFlg)
                {
                    // Only SFF_UNKNOWN and SFF_AVI are skipped here. The result is true on the
                    // first other item, and false for an empty list.
                    switch (item.imageFileInfoItem.imageFileInfo.FileType)
                    {
                        // Incompatible print type
                        case EmFileType.NON:
                        case EmFileType.AVI:
                            continue;
                        default:
                            break;
                    }

                    bRet = true;
                    break;
                }
                // As above, with filtering off only the list being non-empty matters.
                bRet = true;
                break;
            }
            return bRet;
        }

        /// <summary>
        /// choose the non file that can render images Determine whether it is in the list
        /// </summary>
        /// <param name="ctmListView"></param>
        /// <returns></returns>
        public static bool IsSelectedPicture(CtmListView ctmListView)
        {
            // Repaintnon - renderable files (in the list)existence
            bool bRet = false;
            // Pick up selected items are set to listview and loop it.
            foreach (CtmListViewItem item in ctmListView.SelectedItems)
            {
                // X3F_RAW is skipped here in addition to the unknown and AVI types. An empty
                // selection gives false.
                switch (item.imageFileInfoItem.imageFileInfo.FileType)
                {
                    // Incompatible print type
                    case EmFileType.NON:
                    case EmFileType.AVI:
                    case EmFileType.FOVb:
                        continue;
                    default:
                        break;
                }

                bRet = true;
                break;
            }
            return bRet;
        }

        /// <summary>
        /// Determination of whether a file exists in the file list.
        /// </summary>
        /// <param name="ctmListView"></param>
        public static bool IsExistFile(CtmListView ctmListView)
        {
            // Pick up items are set to listview and loop it.
            return (0 < ctmListView.Items.Count);
        }

        /// <summary>
        /// Rennameの時、Nameが入っている。
        /// Determination of whether it is in the list
        /// </summary>
        public static bool IsRenameExistFile(CtmListView ctmListView)
        {
            // When there is a selection, only the selection is judged. Otherwise the whole list
            // is.
            if (ctmListView.SelectedItems.Count > 0)
            {
                return IsRenameExistFileSelect(ctmListView);
            }

            //Rename the judgment of the case
            Func<CtmListViewItem, bool> judgmentRename = data =>
            {
                return (data.imageFileInfoItem.imageFileInfo.FileType == EmFileType.NON);
            };



            // Renaming is possible when the list is non-empty and not every item is HEIF. For
            // example, 3 items with 3 HEIF gives false, and 3 with 2 HEIF gives true.
            return (0 < ctmListView.Items.Count && ctmListView.Items.Count != ctmListView.Items.OfType<CtmListViewItem>().ToList().Count(judgmentRename));

        }

        /// <summary>
        /// Rename if Name is included.
        /// Determination of whether it is in the list
        /// </summary>
        /// <param name="ctmListView"></param>
        public static bool IsRenameExistFileSelect(CtmListView ctmListView)
        {
            //Rename the judgment of the case
            Func<CtmListViewItem, bool> judgmentRename = data =>
            {
                return (data.imageFileInfoItem.imageFileInfo.FileType == EmFileType.NON);
            };

            // The same HEIF rule applied to the selection only. For example, 2 selected, both
            // HEIF, gives false.
            return (0 < ctmListView.SelectedItems.Count && ctmListView.SelectedItems.Count != ctmListView.SelectedItems.OfType<CtmListViewItem>().ToList().Count(judgmentRename));
        }

        /// <summary>
        /// Determination of whether it is in the list selected file
        /// </summary>
        /// <param name="ctmListView"></param>
        public static bool IsSelectedFile(CtmListView ctmListView)
        {
            // Pick up selected items are set to listview and loop it.
            return (0 < ctmListView.SelectedItems.Count);
        }

        /// <summary>
        /// Determination of whether all selected files are locked
        /// </summary>
        /// <param name="ctmListView"></param>
        public static bool IsSelectedAllLock(CtmListView ctmListView)
        {
            bool bRet = false;
            if (0 < ctmListView.SelectedItems.Count)
            {
                // This is true only for a non-empty selection in which every item has Lock set. An
                // empty selection gives false.
                if (ctmListView.SelectedItems.Where(e => e.Lock).ToList().Count == ctmListView.SelectedItems.Count)
                {
                    bRet = true;
                }
            }
            return bRet;
        }
        
        /// <summary>
        /// Determination of whether its column mark should show as “isn't mark”
        /// </summary>
        public static string GetReviewMenuTitleLock(bool bDuplicate, bool bLock)
        {
            string menuTitle = MenuTitleLock[0];
            // When items are duplicated, the default "lock" title is kept whatever bLock says.
            if (bDuplicate)
            {
                return menuTitle;
            }

            if (bLock)
            {
                //「ロックをしない」
                menuTitle = MenuTitleLock[1];
            }

            return menuTitle;
        }

        /// <summary>
        /// Determination of whether its column mark should show as “mark”
        /// </summary>
        public static string GetReviewMenuTitleMark(bool bDuplicate, bool bMark)
        {          
            string menuTitle = MenuTitleMark[0];

            // When items are duplicated, the default "mark" title is kept whatever bMark says.
            if (bDuplicate)
            {
                return menuTitle;
            }

            if (bMark)
            {
                //「マークを外す」
                menuTitle = MenuTitleMark[1];
            }

            return menuTitle;
        }

        /// <summary>
        /// EditMenu's CheckStatus Definition of constants
        /// </summary>
        public enum enumEditMenuState : int
        {
            Mark = 0,                       //Mark
            Mono,                           //B/W
            RotateR,                        //Right turn menu
            RotateL,                        //Left rotation menu
            Lock,                           //Lock menu
            RateOne,                        //Initial rating Star1s
            RateTwo,                        //Initial rating Star2
            RateThree,                      //Initial rating Star 3
            RateFour,                       //Initial rating Star 4
            RateFive,                       //Initial rating Star 5
            RateNone,                       //No Star out of initial rating
            LabelRed,                       //Red level 1 label
            LabelYellow,                    //Level 2 label Yellow
            LabelGreen,                     //Level 3 label Green
            LabelBlue,                      //Level 4 label Blue
            LabelPurple,                    //Level 5 label Purple
            LabelNone,                      //Non label label information
        }

        /// <summary>
        /// EnableOFF means "enabled, state already applied to all"; EnableON means enabled with the
        /// state not uniformly applied; DisableON means the menu is disabled.
        /// </summary>
        public enum MenuState : int
        {
            DisableON = 0,
            EnableON = 1,
            EnableOFF = 2
        }
        #endregion

        /// <summary>
        /// Mark-Menu initial contents
        /// </summary>
        public static string[] MenuTitleMark =
        {
            "E_STR_THUMBMENU_EDIT_MARK",
            "E_STR_THUMBMENU_EDIT_UNMARK"
        };

        /// <summary>
        /// Mono-Menu initial contents
        /// </summary>
        public static string[] MenuTitleMono =
        {
            "E_STR_THUMBMENU_EDIT_BW",
            "E_STR_THUMBMENU_EDIT_NO_BW"
        };

        /// <summary>
        /// Lock-Menu initial contents
        /// </summary>
        public static string[] MenuTitleLock =
        {
            "E_STR_THUMBMENU_EDIT_LOCK",
            "E_STR_THUMBMENU_EDIT_UNLOCK"
        };

        /// <summary>
        /// These types are the ones IsExistPicture skips when filtering. Adding a type here changes
        /// that result.
        /// </summary>
        public static readonly List<EmFileType> IncompatiblePrintTypes = new List<EmFileType>()
        {
            EmFileType.NON,
            EmFileType.AVI,
            EmFileType.FOVb,
            EmFileType.FOVi,
            EmFileType.NON
        };
    }
}
