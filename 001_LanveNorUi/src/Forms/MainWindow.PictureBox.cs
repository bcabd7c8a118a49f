using CoreGraphics;
using Microsoft.Maui.Graphics;
using LanveNor.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.UiParts;
using LanveNor.Ui.Utility;
using LanveNor.Ui.View;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Foundation;
using DRALEZO.FolderTree;
using LanveNor.Ui.Constants;
using LanveNor.Manager;
using Microsoft.Maui.Dispatching;

#if MACCATALYST
using AppKit;
#else
using System.Windows.Forms;
#endif


namespace LanveNor.Ui.Forms;

public partial class MainWindow : ContentPage, IWindowDelegate, IToolbarItemValidation
    {
        #region コンテキストメニュー操作
        enum enumCopyCutType
        {
            None,       //ペーストできない
            Copy,       //コピー
            Cut,        //切り取り
        };
        #endregion

        #region "基本SystemMethod 処理"
        /// <summary>
        /// copy file
        /// </summary>
        /// <param name="sourceDirName">source file path name</param>
        /// <param name="destDirName">dest file path name</param>
        public static void ContextMenuCopyFile(string sourceDirName, string destDirName)
        {
            FileInfo sFileInfo = new (sourceDirName);
            FileInfo dFileInfo = new (destDirName);

            // set file to be temporarily copyable if it is read-only.
            bool bRemoveFlg = false;
            if (sFileInfo.Exists)
            {
                if ((sFileInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    bRemoveFlg = true;
                    sFileInfo.Attributes = FileAttributes.Normal;
                }
                if (dFileInfo.Exists)
                {
                    if ((dFileInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                    {
                        bRemoveFlg = true;
                        dFileInfo.Attributes = FileAttributes.Normal;
                    }
                }
                System.IO.File.Copy(sourceDirName, destDirName, true);
                if (bRemoveFlg)
                {
                    sFileInfo.Attributes = FileAttributes.ReadOnly;
                    dFileInfo.Attributes = FileAttributes.ReadOnly;
                }
            }
        }

        public void copyDirectory(string sourceDirName, string destDirName, List<string> copyDestFileList, List< string > copyDestDirList)
        {
            MakeDirectory(destDirName, sourceDirName);
            if (destDirName[destDirName.Length - 1] != System.IO.Path.DirectorySeparatorChar)
            {
                destDirName = destDirName + System.IO.Path.DirectorySeparatorChar;
            }
            string[] files = Directory.GetFiles(sourceDirName);
            string[] dirs = Directory.GetDirectories(sourceDirName);
            foreach (string file in files)
            {
                string destfileName = destDirName + System.IO.Path.GetFileName(file);
                Int32 cnt = copyDestFileList.Where(ex => ex == destfileName).ToList().Count();
                if (cnt > 0)
                {
                    ContextMenuCopyFile(file, destfileName);
                }
            }
            foreach (string dir in dirs)
            {
                string destSubFolderName = destDirName + System.IO.Path.GetFileName(dir);
                int nNum = destSubFolderName.Length;
                int nCnt = 0;
                foreach(string sourceDirPath in copyDestDirList)
                {
                    if(sourceDirPath.Length >= nNum)
                    {
                        string strTmp = sourceDirPath.Substring(0, nNum);
                        if(strTmp == destSubFolderName)
                        {
                            nCnt++;
                        }
                    }
                }
                if(nCnt >0)
                {
                    copyDirectory(dir, destSubFolderName, copyDestFileList, copyDestDirList);
                }
            }
        }
        /// <summary>
        /// move directory
        /// </summary>
        /// <param name="sourceDirName">source directory path name</param>
        /// <param name="destDirName">dest directory path name</param>
        private void moveDirectory(string sourceDirName, string destDirName)
        {
            if (!Directory.Exists(destDirName))
            {
                System.IO.Directory.CreateDirectory(destDirName);
                File.SetAttributes(destDirName, File.GetAttributes(sourceDirName));
            }
            if (destDirName[destDirName.Length - 1] != System.IO.Path.DirectorySeparatorChar)
            {
                destDirName = destDirName + Path.DirectorySeparatorChar;
            }

            string[] files = System.IO.Directory.GetFiles(sourceDirName);
            string[] dirs = System.IO.Directory.GetDirectories(sourceDirName);
            foreach (string file in files)
            {
                ContextMenuCopyFile(file, destDirName + Path.GetFileName(file));
                ContextMenuDeleteFile(file);
            }
            foreach (string dir in dirs)
            {
                moveDirectory(dir, destDirName + System.IO.Path.GetFileName(dir));
            }
            Directory.Delete(sourceDirName, true);
        }
        /// <summary>
        /// delete file
        /// </summary>
        /// <param name="stFilePath">target file path</param>
        public static void ContextMenuDeleteFile(string stFilePath)
        {
            FileInfo sFileInfo = new FileInfo(stFilePath);
            if (sFileInfo.Exists)
            {
                // set file to be temporarily deletable if it is read-only.
                if ((sFileInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    sFileInfo.Attributes = FileAttributes.Normal;
                }
                sFileInfo.Delete();
            }
        }
        private bool isSubFolder(string sourceDirName, string destDirName)
        {
            bool ret = true;
            string[] temp = sourceDirName.Split('/');
            string[] dest = destDirName.Split('/');

            for(int i=0; i <temp.Length; i++)
            {
                if(i!=temp.Length-1)
                {
                    if(i == dest.Length - 1)
                    {
                        ret = false;
                        break;
                    }
                }
                if(!temp[i].Equals(dest[i]))
                {
                    ret = false;
                    break;
                }
            }
            return ret;
        }

        private bool isExistsFolder(string sourceDirName, ref string destDirName)
        {
            bool ret = false;
            string tempdestDirName = destDirName;
            string[] temp = sourceDirName.Split('/');
            tempdestDirName = tempdestDirName + "/" + temp[temp.Length - 1];

            if(Directory.Exists(tempdestDirName))
            {
                ret = true;
            }
            destDirName = tempdestDirName;
            return ret;
        }
        #endregion

        #region "基本FolderTree 処理"
        /// <summary>
        /// ペースト可否
        /// </summary>
        /// <returns></returns>
        private bool CtmIsPasteState()
        {   
            string[] paths = UIKit.UIPasteboard.General.Strings;
            if (paths == null || paths.Count()<=0) {
                 _eCopyCutType = enumCopyCutType.None;
                 return false;
            } else {
                if (_eCopyCutType == enumCopyCutType.None) {
                     _eCopyCutType = enumCopyCutType.Copy;
                }
                return true;
            }
        }
        /// <summary>
        ///ファルダ削除
        /// </summary>
        private async void deleteFolderFunc()
        {
            var selectedFolderPath = GetSelectedFolderPath();
            if (String.IsNullOrEmpty(selectedFolderPath)) return;
            // 「フォルダを削除する事でこのフォルダにあるファイルは見えなくなります。」
            var messageBoxDialog = new MessageBoxDialogWarningSingular("E_STR_MSGDLG_WARNING", "E_STR_THUMB_MESSAGE_DELFOLDER");
            int nResult = (int)messageBoxDialog.RunModal();
            if(nResult == 0)
            {
                try
                {
                    folderTreeView.rootDirectoryWatcher.Renamed -= folderTreeView.OnFileRenamed;
                    string[] items = Directory.GetFiles(selectedFolderPath);
                    // ファイルをゴミ箱に移動する
                    var fileURL = Foundation.NSUrl.FromFilename(selectedFolderPath);
                    NSError error;
                    NSUrl? url;
                    var ret = NSFileManager.DefaultManager.TrashItem(fileURL, out url, out error);      
                    if (error == null)
                    {
                        // 親ディレクトリのTreeViewを更新する
                        updateParentTreeView();
                        List<string> backupDeleteFileList = items.ToList();
                        var appDelegate = UIKit.UIApplication.SharedApplication.Delegate as AppDelegate;
                        appDelegate?.ReviewAllFiles2Trash(backupDeleteFileList);
                        appDelegate?.UpdateMainWindowDisplayItemsDelete();
                    }
                    folderTreeView.rootDirectoryWatcher.Renamed += folderTreeView.OnFileRenamed;
                }
                catch (Exception e)
                {
                    //メッセージ　システムエラー
                    using var messageBoxDialog2 = new MessageBoxDialogOK("E_STR_MSGDLG_ERROR", e.Message);
                    messageBoxDialog2.RunModal();
                }
            }
        }
        #endregion


        private void HandleStepValueChangedMw(object sender, EventArgs e)
        {
            CtmTextStepper? ctmTextStepper = sender as CtmTextStepper;
            int value = ctmTextStepper?.IntValue ?? 0;
            float ratio = (float)(1.0 / Math.Pow(2, value));

            if (m_imageCompareSyncMode)
            {
                pictureBoxMw.FitIn = false;
                pictureBoxMw.Magnification = ratio;
                pictureBoxSubMw.FitIn = false;
                pictureBoxSubMw.Magnification = ratio;

                if (pictureBoxMw.Image is not null &&
                    pictureBoxSubMw.Image is not null)
                {
                    Size orgImageSizeMw = pictureBoxMw.PixelSize;
                    Size orgImageSizeSubMw = pictureBoxSubMw.PixelSize;

                    if (orgImageSizeMw.Width != orgImageSizeSubMw.Width ||
                        orgImageSizeMw.Height != orgImageSizeSubMw.Height)
                    {
                        Size compareImageSize = new Size(
                            Math.Max(orgImageSizeMw.Width, orgImageSizeSubMw.Width),
                            Math.Max(orgImageSizeMw.Height, orgImageSizeSubMw.Height));

                        pictureBoxMw.SetCompareImage(compareImageSize);
                        pictureBoxSubMw.SetCompareImage(compareImageSize);
                    }
                }
            }
            else if (pictureBoxMw.isSelectedPictureBox == true)
            {
                pictureBoxMw.FitIn = false;
                pictureBoxMw.Magnification = ratio;
            }
            else
            {
                pictureBoxSubMw.FitIn = false;
                pictureBoxSubMw.Magnification = ratio;
            }
            ctmTextStepper!.DisplayType = CtmTextStepper.TYPES.SCALE;
        }
        private void HandleMagnificationChangedMw(object sender, EventArgs e)
        {
            float mag = 0;
            if (pictureBoxMw.isSelectedPictureBox == true)
            {
                mag = pictureBoxMw.Magnification;
            }
            else
            {
                mag = pictureBoxSubMw.Magnification;
            }
            frmToolStripBottom.ImageZoomController()?.Zoom(mag);
        }
        private void HandlePictureBoxOneClicked(object sender, PictClickEventArgs e)
        {
            string? name = null;
            CtmPictureBoxMw ploader = sender as CtmPictureBoxMw;
            if (ctmListView.isImageCompareMode && ctmListView.SelectedItems.Count > 1 )
            { 
                ctmListView.SelectedItems.Clear();
            }
            bool isCtmSelected = ploader!.isCtmPictureBoxMw;
            if (ploader!.isSelectedPictureBox)
            {
                if (ploader!.Image is not null && ploader!.FitIn)
                {
                    float mag = ploader.Magnification;

                    Size orgImageSizeMw = pictureBoxMw.PixelSize;
                    Size orgImageSizeSubMw = pictureBoxSubMw.PixelSize;
                    Size orgImageSizeFocus = ploader.PixelSize;
                    Size compareImageSize = new Size(
                        Math.Max(orgImageSizeMw.Width, orgImageSizeSubMw.Width),
                        Math.Max(orgImageSizeMw.Height, orgImageSizeSubMw.Height));
                    Size compareImageSizeFocus = new Size(
                        Math.Min(orgImageSizeMw.Width, orgImageSizeSubMw.Width),
                        Math.Min(orgImageSizeMw.Height, orgImageSizeSubMw.Height));

                    Point focusPoint = ploader.ConvertPointFromView(e.Location);

                    if (m_imageCompareSyncMode)
                    {
                        if (orgImageSizeMw.Width != orgImageSizeSubMw.Width ||
                            orgImageSizeMw.Height != orgImageSizeSubMw.Height)
                        {
                            pictureBoxMw.SetCompareImage(compareImageSize);
                            pictureBoxSubMw.SetCompareImage(compareImageSize);
                        }
                    }

                    if (m_imageCompareSyncMode)
                    {
                        m_imageCompareSyncMode = false;
                        ZoomPictBoxCmb(m_preDisplayRatio);
                        ZoomPictBoxSubCmb(m_preDisplayRatio);
                        m_imageCompareSyncMode = true;
                    }
                    else
                    {
                        if (isCtmSelected == true)
                        {
                            ZoomPictBoxCmb(m_preDisplayRatio);
                        }
                        else
                        {
                            ZoomPictBoxSubCmb(m_preDisplayRatio);
                        }
                    }

                    if(m_firstDisplayRatio!=E_ZOOM_SIZE.MAX_SIZE)
                    {
                        m_preDisplayRatio = E_ZOOM_SIZE.STEP_MAX;
                        m_firstDisplayRatio = E_ZOOM_SIZE.MAX_SIZE;

                        orgImageSizeMw = pictureBoxMw.PixelSize;
                        orgImageSizeSubMw = pictureBoxSubMw.PixelSize;
                        if (orgImageSizeMw.Width != orgImageSizeSubMw.Width ||
                            orgImageSizeMw.Height != orgImageSizeSubMw.Height)
                        {
                            pictureBoxMw.SetOrgImage();
                            pictureBoxSubMw.SetOrgImage();
                        }
                        pictBoxMainAndSub(m_preDisplayRatio);
                    }

                    frmToolStripBottom.ImageZoomController()?.Zoom(ploader.Magnification);

                    ScrollView sv = ploader.EnclosingScrollView;
                    float cmag = (float)(1.0 / mag);
                    focusPoint.X *= cmag;
                    focusPoint.Y *= cmag;
                    if (m_imageCompareSyncMode)
                    {
                        if (orgImageSizeFocus.Width != compareImageSize.Width)
                        {
                            focusPoint.X += (compareImageSize.Width - compareImageSizeFocus.Width) / 2.0;
                        }
                        if (orgImageSizeFocus.Height != compareImageSize.Height)
                        {
                            focusPoint.Y += (compareImageSize.Height - compareImageSizeFocus.Height) / 2.0;
                        }
                    }

                    focusPoint.X *= ploader.Magnification;
                    focusPoint.Y *= ploader.Magnification;

                    focusPoint.X -= ((VisualElement)sv).Width/2;
                    focusPoint.Y -= ((VisualElement)sv).Height/2;

                    focusPoint.X = Math.Max(focusPoint.X, 0);
                    focusPoint.Y = Math.Max(focusPoint.Y, 0);

                    sv = null;

                    m_mainScrollPoint = (CGPoint)focusPoint;

                    if (m_imageCompareSyncMode)
                    {
                        m_imageCompareSyncMode = false;
                        pictureBoxMw.ScrollToAsyncOnMainThread(focusPoint.X, focusPoint.Y);
                        pictureBoxSubMw.ScrollToAsyncOnMainThread (focusPoint.X, focusPoint.Y);
                        m_imageCompareSyncMode = true;
                    }
                    else
                    {
                        if (isCtmSelected == true)
                        {
                            pictureBoxMw.ScrollToAsyncOnMainThread(focusPoint.X, focusPoint.Y);
                        }
                        else
                        {
                            pictureBoxSubMw.ScrollToAsyncOnMainThread(focusPoint.X, focusPoint.Y);
                        }
                    }
                }
                else
                {
                    m_mainScrollPoint = (CGPoint)Point.Zero;
                    if (m_imageCompareSyncMode)
                    {
                        m_imageCompareSyncMode = false;
                        ActionFitIn();
                        ActionFitInForSubWindow();
                        m_imageCompareSyncMode = true;
                    }
                    else
                    {
                        if (isCtmSelected == true)
                        {
                            ActionFitIn();
                        }
                        else
                        {
                            ActionFitInForSubWindow();
                        }
                    }
                }
            }
            //見た目選択
            pictureBoxMw.isSelectedPictureBox = isCtmSelected;
            pictureBoxSubMw.isSelectedPictureBox = !isCtmSelected;

            if (ctmListView.isImageCompareMode)
            {
                pictureBoxMw.BorderThin = isCtmSelected ? 1 : 3;
                pictureBoxSubMw.BorderThin = !isCtmSelected ? 1 : 3;
            }

            name = isCtmSelected ? mainPath : subPath;
            if (name is not null)
            {
                CtmListViewItem? selectMainItem = GetCtmListViewMainItem();
                CtmListViewItem? selectSubItem = GetCtmListViewSubItem();
                if (selectMainItem is not null && name is not null && name.Equals(selectMainItem.FileName)) {
                    //Selecteditemの時CtmListViewと画像表示のみ
                    return;
                }
                else if (selectSubItem is not null && name is not null && name.Equals(selectSubItem.FileName))
                {
                    //select を変更
                    if (selectMainItem is not null)
                    {
                        selectMainItem.SelectedNonRefresh = false;
                        selectMainItem.SelectedSub = true;
                    }
                    selectSubItem.SelectedNonRefresh = true;
                    selectSubItem.SelectedSub = false;
                }
                float mag = 0;
                if (pictureBoxMw.isSelectedPictureBox == true)
                {
                    mag = pictureBoxMw.Magnification;
                }
                else
                {
                    mag = pictureBoxSubMw.Magnification;
                }
                frmToolStripBottom.ImageZoomController()?.Zoom(mag);

                //情報更新
                UpdateMainItemInfo();
                //CtmListView更新
                if (ctmListView.isImageCompareMode == true)
                {
                    selectMainItem = GetCtmListViewMainItem();
                    selectSubItem = GetCtmListViewSubItem();
                    Boolean moveDown = true;
                    if (selectMainItem is not null && selectSubItem is not null && selectMainItem.Index >= selectSubItem.Index)
                    {
                        moveDown = false;
                    }
                    if (selectMainItem is not null)
                    {
                       ctmListView.EnsureVisible(selectMainItem.Index, moveDown);
                    };
                };
            }
            else
            {
                CtmListViewItem? selectMainItem = GetCtmListViewMainItem();
                if (selectMainItem is not null && ctmListView.isImageCompareMode == true)
                {
                    selectMainItem.Selected = false;
                    selectMainItem.SelectedSub = true;
                }
            }
        }
        private void HandleDispRectChanged4Mw(object sender, DispRectUpdatedEventArgs e)
        {
            try
            {
                if (e != null)
                {
                    //スクロール同期
                    if (m_imageCompareSyncMode)
                    {
                        if (e.DispRect.X == 0 && e.DispRect.Y == 0)
                        {
                            return;
                        }
                        if (pictureBoxSubMw!.Image is not null)
                        {
                            pictureBoxSubMw!.ScrollNotice = false;
                            var img = pictureBoxSubMw!.Image;
                            float magValue = 1;
                            nfloat xPostRateDisRect = 1, yPostRateDisRect = 1;

                            m_mainScrollPoint = new CGPoint(e.DispRect.X / magValue * xPostRateDisRect, e.DispRect.Y / magValue * yPostRateDisRect);
                            pictureBoxSubMw!.ScrollPoint = new Point((double)(e.DispRect.X / magValue * xPostRateDisRect), (double)(e.DispRect.Y / magValue * yPostRateDisRect));
                            pictureBoxSubMw!.ScrollToAsyncOnMainThread(e.DispRect.X / magValue * xPostRateDisRect, e.DispRect.Y / (float)magValue * yPostRateDisRect);
                        }
                    }
                    else
                    {
                        if (pictureBoxMw.isSelectedPictureBox == true)
                        {
                            m_mainScrollPoint = e.DispRect.Location;
                        }
                    }
                }
            }
            catch(Exception)
            {

            }
        }
        private void HandleDispRectChanged4Sub(object sender, DispRectUpdatedEventArgs e)
        {
            try
            {
                if (e != null)
                {
                    //スクロール同期
                    if (m_imageCompareSyncMode)
                    {
                        if (e.DispRect.X == 0 && e.DispRect.Y == 0)
                        {
                            return;
                        }
                        if (pictureBoxMw!.Image is not null)
                        {
                            pictureBoxMw!.ScrollNotice = false;
                            var img = pictureBoxMw!.Image;
                            float magValue = 1;
                            nfloat xPostRateDisRect = 1, yPostRateDisRect = 1;
                            
                            m_mainScrollPoint = new CGPoint(e.DispRect.X / magValue * xPostRateDisRect, e.DispRect.Y / magValue * yPostRateDisRect);
                            pictureBoxMw!.ScrollPoint = new Point((double)(e.DispRect.X / magValue * xPostRateDisRect), (double)(e.DispRect.Y / magValue * yPostRateDisRect));
                            pictureBoxMw!.ScrollToAsyncOnMainThread(e.DispRect.X / magValue * xPostRateDisRect, e.DispRect.Y / magValue * yPostRateDisRect);
                        }
                    }
                    else
                    {
                        if (pictureBoxSubMw.isSelectedPictureBox == true)
                        {
                            m_mainScrollPoint = e.DispRect.Location;
                        }
                    }
                }
            }
            catch(Exception)
            {

            }
        }
        private void HandlePictDragged(object sender, PictDraggedEventArgs e)
        {
            if (m_bLoupeLockActive == true)
            {
                return;
            }
            nfloat movedX = (nfloat)(e.Location.X - e.OldLocation.X);
            nfloat movedY = (nfloat)(e.Location.Y - e.OldLocation.Y);
            ScrollView scrollViewMw = pictureBoxMw.EnclosingScrollView;
            ScrollView scrollViewSub = pictureBoxSubMw.EnclosingScrollView;

            Rect scrolledAreaMw = new(scrollViewMw.ScrollX, scrollViewMw.ScrollY, scrollViewMw.Width, scrollViewMw.Height);
            Rect scrolledAreaSub = new(scrollViewSub.ScrollX, scrollViewSub.ScrollY, scrollViewSub.Width, scrollViewSub.Height);
           
            Size pbMwSize = default;
            Size pbSubSize= default;
            
            pbMwSize = pictureBoxMw.PixelSize * pictureBoxMw.Magnification;
            pbSubSize = pictureBoxSubMw.PixelSize * pictureBoxSubMw.Magnification;

            Point newPointMw = scrolledAreaMw.Location;
            Point newPointSub = scrolledAreaSub.Location;

            if ((sender as CtmPictureBoxMw)!.IsFlipped)
            {
                movedY *= -1;
            }

            newPointMw.X -= (double)movedX;
            newPointMw.Y -= (double)movedY;

            if (pbMwSize.Width <= scrolledAreaMw.Width)
            {
                newPointMw.X = 0;
            }
            else
            {
                if (newPointMw.X > pbMwSize.Width - scrolledAreaMw.Width)
                {
                    newPointMw.X = pbMwSize.Width - scrolledAreaMw.Width;
                }
                else if (newPointMw.X < 0)
                {
                    newPointMw.X = 0;
                }
            }

            if (pbMwSize.Height <= scrolledAreaMw.Height)
            {
                newPointMw.Y = 0;
            }
            else
            {
                if (newPointMw.Y > pbMwSize.Height - scrolledAreaMw.Height)
                {
                    newPointMw.Y = pbMwSize.Height - scrolledAreaMw.Height;
                }
                else if (newPointMw.Y < 0)
                {
                    newPointMw.Y = 0;
                }
            }


            newPointSub.X -= (double)movedX;
            newPointSub.Y -= (double)movedY;
            

            if (pbSubSize.Width <= scrolledAreaSub.Width)
            {
                newPointSub.X = 0;
            }
            else
            {
                if (newPointSub.X > pbSubSize.Width - scrolledAreaSub.Width)
                {
                    newPointSub.X = pbSubSize.Width - scrolledAreaSub.Width;
                }
                else if (newPointSub.X < 0)
                {
                    newPointSub.X = 0;
                }
            }

            if (pbSubSize.Height <= scrolledAreaSub.Height)
            {
                newPointSub.Y = 0;
            }
            else
            {
                if (newPointSub.Y > pbSubSize.Height - scrolledAreaSub.Height)
                {
                    newPointSub.Y = pbSubSize.Height - scrolledAreaSub.Height;
                }
                else if (newPointSub.Y < 0)
                {
                    newPointSub.Y = 0;
                }
            }
            //情報更新
            bool changeActive = false;
            float zoomRatio = 0;
            //見た目選択
            if ((sender as CtmPictureBoxMw)!.isCtmPictureBoxMw)
            {
                if (!pictureBoxMw.isSelectedPictureBox)
                {
                    pictureBoxMw.isSelectedPictureBox = true;
                    pictureBoxSubMw.isSelectedPictureBox = false;

                    pictureBoxMw.BorderThin = 1;
                    pictureBoxSubMw.BorderThin = 3;

                    changeActive = true;
                    zoomRatio = pictureBoxMw.Magnification;
                }
                m_mainScrollPoint = (CGPoint)newPointMw;
            }
            else
            {
                if (!pictureBoxSubMw.isSelectedPictureBox)
                {
                    pictureBoxMw.isSelectedPictureBox = false;
                    pictureBoxSubMw.isSelectedPictureBox = true;
                    pictureBoxMw.BorderThin = 3;
                    pictureBoxSubMw.BorderThin = 1;
                    changeActive = true;
                    zoomRatio = pictureBoxSubMw.Magnification;
                }
                m_mainScrollPoint = (CGPoint)newPointSub;
            }

            if (changeActive)
            {
                CtmListViewItem? selectMainItem = GetCtmListViewMainItem();
                CtmListViewItem? selectSubItem = GetCtmListViewSubItem();
                if (selectMainItem is not null)
                {
                    selectMainItem.SelectedNonRefresh = false;
                    selectMainItem.SelectedSub = true;
                }
                if (selectSubItem is not null)
                {
                    selectSubItem.SelectedNonRefresh = true;
                    selectSubItem.SelectedSub = false;
                }
                //情報更新
                frmToolStripBottom.ImageZoomController()?.Zoom(zoomRatio);
                UpdateMainItemInfo();
                //CtmListView更新
                if (ctmListView.isImageCompareMode)
                {
                    selectMainItem = GetCtmListViewMainItem();
                    selectSubItem = GetCtmListViewSubItem();
                    Boolean moveDown = true;
                    if (selectMainItem is not null && selectSubItem is not null && selectMainItem.Index >= selectSubItem.Index)
                    {
                        moveDown = false;
                    }
                    if (selectMainItem is not null)
                    {
                        ctmListView.EnsureVisible(selectMainItem.Index, moveDown);
                    }
                }
            }
            //スクロール
            if (m_imageCompareSyncMode)
            {
                CtmListViewItem? selectMainItem = GetCtmListViewMainItem();
                CtmListViewItem? selectSubItem = GetCtmListViewSubItem();
                if (selectMainItem is not null)
                {
                    pictureBoxMw!.ScrollToAsyncOnMainThread(newPointMw.X, newPointMw.Y);
                }
                if (selectSubItem is not null)
                {
                    pictureBoxSubMw!.ScrollToAsyncOnMainThread(newPointSub.X, newPointSub.Y);
                }
            }
            else
            {
                if ((sender as CtmPictureBoxMw)!.isCtmPictureBoxMw)
                {
                    pictureBoxMw.ScrollToAsyncOnMainThread(newPointMw.X, newPointMw.Y);
                }
                else
                {
                    pictureBoxSubMw.ScrollToAsyncOnMainThread(newPointSub.X, newPointSub.Y);
                }
            }
            scrollViewMw = null;
            scrollViewSub = null;
        }
        private void ZoomPictBox(int iValue)
        {
            if (pictureBoxMw.Image is null) return;
            pictureBoxMw.FitIn = false;
            pictureBoxMw.IsFitIn = false;
            float ratio = (float)(1.0 / Math.Pow(2, iValue));
            pictureBoxMw.Magnification = ratio;
            frmToolStripBottom.ImageZoomController()?.Zoom(ratio);
        }
        private void ZoomPictBoxCmb(E_ZOOM_SIZE size, Boolean scrollAfterZoom = true)
        {
            if (pictureBoxMw.Image is null) return;
            pictureBoxMw.FitIn = false;
            pictureBoxMw.IsFitIn = false;
            pictureBoxMw.ScrollAfterMagnification = scrollAfterZoom;
            pictureBoxMw.Magnification = m_zoomMapMw[(int)size];
            m_preDisplayRatio = size;
        }
        private void ZoomPictBoxSubCmb(E_ZOOM_SIZE size, Boolean scrollAfterZoom = true)
        {
            if (pictureBoxSubMw.Image is null) return;
            pictureBoxSubMw.FitIn = false;
            pictureBoxSubMw.IsFitIn = false;
            pictureBoxSubMw.ScrollAfterMagnification = scrollAfterZoom;
            pictureBoxSubMw.Magnification = m_zoomMapMw[(int)size];
            m_preDisplayRatio = size;
        }
        private void ActionFitIn()
        {
            if (pictureBoxMw.Image is null) return;
            pictureBoxMw.SetOrgImage();
            pictureBoxMw.IsFitIn = true;
            pictureBoxMw.FitIn = true;
        }
        private void ZoomPictBoxForSubWindow(int iValue)
        {
            if (pictureBoxSubMw.Image is null) return;
            pictureBoxSubMw.FitIn = false;
            pictureBoxSubMw.IsFitIn = false;
            float ratio = (float)(1.0 / Math.Pow(2, iValue));
            pictureBoxSubMw.Magnification = ratio;
            frmToolStripBottom.ImageZoomController()?.Zoom(ratio);
        }
        private void ActionFitInForSubWindow()
        {
            if (pictureBoxSubMw.Image is null) return;
            pictureBoxSubMw.SetOrgImage();
            pictureBoxSubMw.IsFitIn = true;
            pictureBoxSubMw.FitIn = true;
        }
    }
