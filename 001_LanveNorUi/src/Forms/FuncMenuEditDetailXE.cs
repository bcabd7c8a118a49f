/*
 * Provides the per-step callbacks for batch operations on a CtmListView: mark, monochrome and lock
 * toggles, rotation, delete, list rebuild and paste. Each operation is a Start, Next(index), End
 * triple. Start captures shared state such as isSelectAllOn, lst or prevSelectedPaths, Next runs
 * once per index, and End finishes the work. File headers are read and written in the calling
 * method, while list-item and view changes are posted through InvokeOnMainThread. Callers set the
 * public inputs (files, dstPath, display filter and sort options) before starting the matching
 * Start method.
 */
using System;
using Foundation;
using UIKit;
using System.Collections.Generic;
using System.Drawing;
using LanveNor.Ui.View;
using LanveNor.Ui.Common;
using LanveNor.Common;
using SkiaSharp;
using LanveNor.Manager.FileIOManager; // 追加20200625
using FileIOManager = LanveNor.Manager.FileIOManager;

namespace LanveNor.Ui.Forms
{

    /// <summary>
    /// Derives from NSObject so that InvokeOnMainThread is available for pushing item and view
    /// updates onto the main thread.
    /// </summary>
    public class FuncMenuEditDetailXE : Foundation.NSObject, IDisposable
    {
        /// <summary>
        /// Each toggle Start sets this from a BusinessLogic all-flagged check. The Next steps then
        /// toggle only flagged items when it is true, and only unflagged items when it is false.
        /// Example: with three selected items and two of them marked, the value is false, so only
        /// the unmarked item is toggled and all three end up marked.
        /// </summary>
        private bool isSelectAllOn { get; set; }

        /// <summary>
        /// Holds the file names that were selected before ListDelegateThreadFuncStart clears the
        /// view, so ListDelegateThreadFuncEnd can select them again.
        /// </summary>
        private List<string> prevSelectedPaths = null;
        
        /// <summary>
        /// Buffer of items that passed the display filter in ListDelegatThreadFuncNext;
        /// ListDelegateThreadFuncEnd sorts it before moving it into the view.
        /// </summary>
        private List<CtmListViewItem> lst;
        private LanveNor.Ui.View.CtmListView _ctmListView { get; set; }

        
        
        public FuncMenuEditDetailXE(CtmListView ctmListView) {
            _ctmListView = ctmListView;
        }
        protected override void Dispose(bool disposing)
         {
            base.Dispose(disposing);
        }

        /// <summary>
        /// 一括マーク反転処理のスレッド処理にて、実行されるメソッド（開始）
        /// </summary>
        /// <returns></returns>
        public bool MarkDelegateThreadFuncStart() {
            Boolean funcRet = true;

            //選択された項目がすべてMarkか判定
            isSelectAllOn = BusinessLogic.IsItemSelectAllMark(_ctmListView);
            
            return funcRet;
        }
        /// <summary>
        /// 一括マーク反転処理のスレッド処理にて、selectedItem内の項目数分実行されるメソッド
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public bool MarkDelegatThreadFuncNext(Int32 index) {
            Boolean funcRet = true;
            // The index is into SelectedItems, so it must be less than that collection's count.
            var currentViewItem = _ctmListView.SelectedItems[index]; // 現在選択中のアイテムを取得
            //---------------------------------------------20200616
            if (currentViewItem.Lock == true) return true;
            FileIOManager.ImageFileInfo fileInfo = currentViewItem.imageFileInfoItem.imageFileInfo;

            //20200802 Mark - - - - - - - - - - - - - - - - - - -
            if (fileInfo.FileType == FileIOManager.EmFileType.FileByFOV) return true;
            // With isSelectAllOn true only marked items continue, so all marks get cleared; with
            // it false only unmarked items continue, so all get marked.
            if (isSelectAllOn == true && currentViewItem.Mark == false) return true; // 全件Markの場合
            if (isSelectAllOn == false && currentViewItem.Mark == true) return true; // それ以外
            // - - - - - - - - - - - - - - - - - - - - - - - - -

            bool IfdMarkValue = false;
            // ToggleMark reports the new state through IfdMarkValue. The view item is updated only
            // when ToggleMark returns true, but this method returns true either way.
            if (BusinessLogic.ToggleMark(currentViewItem, ref IfdMarkValue))
            {
                //結果をウィンドウ上に反映している
                setMarkMainThread(currentViewItem, IfdMarkValue);
            }
            //--------------------------------------------------
            return funcRet;
        }

        private void setMarkMainThread(LanveNor.Ui.View.CtmListViewItem item, Boolean value) {
            // The item's Mark is changed on the main thread because it is displayed state of the
            // list.
            InvokeOnMainThread(() =>
            {
                item.Mark = value;
            });
        }

        /// <summary>
        /// 一括マーク反転処理のスレッド処理にて、実行されるメソッド（終了）
        /// </summary>
        /// <returns></returns>
        public bool MarkDelegateThreadFuncEnd() {
            return true;
        }


        /// <summary>
        /// 一括モノクローム切り替え処理のスレッド処理にて、実行されるメソッド（開始）
        /// </summary>
        /// <returns></returns>
        public bool MonoDelegateThreadFuncStart()
        {
            Boolean funcRet = true;

            //選択された項目がすべてモノクロか判定
            isSelectAllOn = BusinessLogic.IsItemSelectAllMono(_ctmListView);

            return funcRet;
        }
        /// <summary>
        /// 一括モノクローム切り替え処理のスレッド処理にて、selectedItem内の項目数分実行されるメソッド
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public bool MonoDelegatThreadFuncNext(Int32 index)
        {
            Boolean funcRet = true;
            UInt32 IfdMonoValue = 0;
            var curretViewItem = _ctmListView.SelectedItems[index]; // 現在選択中のアイテムを取得
            //selectAllMonoの条件同じにすると、条件が分けられない(ゴースト条件分岐はモノクロ可能、popupeditはモノクロ不可能)
            if (BusinessLogicMenu.CanMonochrome(curretViewItem) == false) return true;
            //一括処理対象の画像の場合
            if (curretViewItem.Lock == true) return true; // 20200616
            FileIOManager.ImageFileInfo ifdInfo = curretViewItem.imageFileInfoItem.imageFileInfo;
            if (ifdInfo.FileType != EmFileType.ByFile
                && ifdInfo.FileType != EmFileType.SD14RAW) return funcRet;
            // If the mark tag cannot be read, nothing is toggled, but the thumbnail is still
            // refreshed below.
            if (FileIOManager.FileIOUtility.getFileTagMarkValue(ifdInfo, ref IfdMonoValue))
            {
                // Same selection rule as the mark toggle. These returns also skip the thumbnail
                // refresh.
                if (isSelectAllOn == true && curretViewItem.Mono == false) return true; // 全件Monoの場合
                if (isSelectAllOn == false && curretViewItem.Mono == true) return true; // それ以外
                //モノクロビットオフ　または、オン
                if ((IfdMonoValue & 2u) != 0)
                {
                    IfdMonoValue &= ~2u;
                    setMonoMainThread(curretViewItem, false);
                }
                else
                {
                    IfdMonoValue |= 2u;
                    setMonoMainThread(curretViewItem, true);
                }
                EmTagID eTagId;
                // setFileTagMarkValue returns the tag id to write, and zero means no header write.
                // In that case the item's Mono has already been changed above.
                eTagId = FileIOManager.FileIOUtility.setFileTagMarkValue(ifdInfo, IfdMonoValue);
                if (eTagId != 0)
                {
                    Ifd newTag = BusinessLogic.SetIfdTagHead((UInt32)eTagId, IfdMonoValue);

                    // UnlockFileDir fills attr with the saved attributes. After the header write
                    // those attributes are applied again, and a failure to relock is logged but
                    // not returned as an error.
                    bool Lock = curretViewItem.Lock;
                    NSFileAttributes attr = null;
                    if (Lock == true)
                    {
                        LanveNor.Ui.Control.NSUtility.UnlockFileDir(curretViewItem.FileName, ref attr);
                    }
                    LanveNor.Main.MainProcess.MainProcess instance = LanveNor.Main.MainProcess.MainProcess.getInstance();
                    // The tag built by SetIfdTagHead is written into the file header through the
                    // MainProcess singleton.
                    instance.setImageHeaderInfo(ifdInfo, newTag);
                    instance = null;

                    if (Lock == true && attr != null)
                    {
                        NSError pError = null;
                        if (!NSFileManager.DefaultManager.SetAttributes(attr, curretViewItem.FileName, out pError))
                        {
                            //エラーログ
                            LanveNor.Common.LanveNorUtility.Log(" failed to lock[5] curretViewItem.FileName=" + curretViewItem.FileName + ", err=" + pError, false);
                        }
                        else
                        {
                            LanveNor.Common.LanveNorUtility.Log(" locked[5] curretViewItem.FileName=" + curretViewItem.FileName, false);
                        }
                    }

                }
            }

            // The thumbnail is redrawn on the main thread whether or not a header write happened.
            InvokeOnMainThread(() =>
            {
                curretViewItem.RefreshThumbnailImage();
            });





            return funcRet;
        }

        private void setMonoMainThread(LanveNor.Ui.View.CtmListViewItem item, Boolean value)
        {
            InvokeOnMainThread(() =>
            {
                item.Mono = value;
            });
        }

        /// <summary>
        /// 一括モノクローム切り替え処理のスレッド処理にて、実行されるメソッド（終了）
        /// </summary>
        /// <returns></returns>
        public bool MonoDelegateThreadFuncEnd()
        {
            return true;
        }


        /// <summary>
        /// 一括回転処理の、スレッドが開始する前に実行される処理
        /// </summary>
        /// <returns></returns>
        public bool RotateDelegateThreadFuncStart()
        {
            Boolean funcRet = true;

            return funcRet;
        }
        /// <summary>
        /// 一括回転処理の、スレッドにより実行される処理（右回転である場合の処理）
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public bool RotateRightDelegatThreadFuncNext(Int32 index)
        {
            // Right rotation passes true with Clockwise90 and left rotation passes false with
            // AntiClockwise90; both share RotateFuncNext.
            return RotateFuncNext(index, true, FileIOUtility.RotateFlipType.Clockwise90);
        }
        /// <summary>
        /// 一括回転処理の、スレッドにより実行される処理（左回転である場合の処理）
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public bool RotateLeftDelegatThreadFuncNext(Int32 index)
        {
            return RotateFuncNext(index, false, FileIOUtility.RotateFlipType.AntiClockwise90);
        }

        /// <summary>
        /// Rotates one item through a tag when the format allows it, otherwise through a save
        /// dialog. ByFile and SD14RAW files have CamArea advanced by GetRotateNextValueFOVb. Jpeg
        /// types whose Orientation is nonzero have Orientation advanced by GetRotateNextValueJPEG.
        /// The tag path rewrites the header, rotates the cached thumbnail in place and notifies the
        /// AppDelegate. Other files get a preview image that is handed to SaveDocumentByRotate.
        /// </summary>
        private bool RotateFuncNext(Int32 index, bool bRightOrLeft, FileIOUtility.RotateFlipType defaultRotateFlipType) {
            Boolean funcRet = true;
            UInt32 IfdRotateValue = 0;
            UInt16 rotate = 0;
            // Indexes Items, the full list, whereas the mark, mono and lock steps index
            // SelectedItems.
            var m_item = _ctmListView.Items[index];
            FileIOManager.ImageFileInfo ifdInfo = m_item.imageFileInfoItem.imageFileInfo;

            if (m_item.Lock == true) return true; // 20200616

            rotate = 0;
            // rotate starts at 0, so a Jpeg whose Orientation read leaves it at 0 goes to the
            // save-dialog branch.
            ifdInfo.getTagValue(EmTagID.Orientation, ref rotate);
            var s_main = LanveNor.Main.MainProcess.MainProcess.getInstance();
            if (EmFileType.ByFile == ifdInfo.FileType
                || EmFileType.SD14RAW == ifdInfo.FileType
                || ((EmFileType.Jpeg == ifdInfo.FileType
                || EmFileType.JpegFavorites == ifdInfo.FileType
                || EmFileType.JpegFavorites == ifdInfo.FileType  ) // 20200630
                && rotate != 0)
                )
            {
                if (EmFileType.ByFile == ifdInfo.FileType
                    || EmFileType.SD14RAW == ifdInfo.FileType) // 20200630
                {
                    // If CamArea cannot be read or written, the header and image size stay
                    // unchanged, but the thumbnail below is still rotated.
                    if (ifdInfo.getTagValue(EmTagID.CamArea, ref IfdRotateValue) == FileIOManager.EmReturn.SUCCESS)
                    {
                        IfdRotateValue = BusinessLogic.GetRotateNextValueFOVb(IfdRotateValue, bRightOrLeft);
                        if (ifdInfo.setTagValue(EmTagID.CamArea, IfdRotateValue) == FileIOManager.EmReturn.SUCCESS)
                        {
                            Ifd newTag = BusinessLogic.SetIfdTagHead((UInt32)EmTagID.CamArea, IfdRotateValue);
                            s_main.setImageHeaderInfo(ifdInfo, newTag);
                            m_item.ResetImageSize(); // add 20200605
                        }
                    }
                }
                else
                {
                    // For Jpeg types the Orientation value is advanced in the right or left
                    // direction and written back. The header is updated only when setTagValue
                    // succeeds.
                    rotate = BusinessLogic.GetRotateNextValueJPEG(rotate, bRightOrLeft);
                    if (ifdInfo.setTagValue(EmTagID.Orientation, rotate) == FileIOManager.EmReturn.SUCCESS)
                    {
                        Ifd newTag = BusinessLogic.SetIfdTagHead((UInt32)EmTagID.Orientation, rotate);
                        s_main.setImageHeaderInfo(ifdInfo, newTag);
                    }
                }
                if (m_item.imageFileInfoItem.imageThumb != null)
                {
                    // Clears the cached native thumbnail, then rotates the SKImage thumbnail in
                    // the same direction, stores it back and updates the item.
                    m_item.NSThumnailImageMac = null;
                    SKImage s_image = m_item.imageFileInfoItem.imageThumb;
                    FileIOManager.FileIOUtility.RotateFlip(ref s_image, defaultRotateFlipType);
                    m_item.imageFileInfoItem.imageThumb = s_image;
                    m_item.Update(false);
                }

                setRotateMainThread(m_item, true);

                InvokeOnMainThread(() =>
                {
                    // The AppDelegate is fetched on the main thread and told which direction was
                    // applied to this item.
                    AppDelegate appDelegate = UIApplication.SharedApplication.Delegate as AppDelegate;
                    if (bRightOrLeft == true)
                        appDelegate.fromMainRotateR(m_item);
                    else
                        appDelegate.fromMainRotateL(m_item);
                });
            }
            else
            {
                // A ByFile item that is not a Dortanex image returns here without the final
                // ResetImageSize.
                if (EmFileType.ByFile == ifdInfo.FileType && ifdInfo.IsDortanexImage == false) {
                    return true; // ファイル形式がSD15 Rawで、かつ、FOVファイルが存在しない場合は回転出来ないので、処理終了。
                }
    
                SKImage previewImage = null;
                // getPreviewImage fills previewImage by reference. The image is then handed to
                // SaveDocumentByRotate, queued on the main thread with the rotation type, and
                // disposed here afterwards.
                s_main.getPreviewImage(m_item.imageFileInfoItem.imageFileInfo, ref previewImage);
                showFileSaveDialog(m_item, previewImage, defaultRotateFlipType);
                previewImage.Dispose();
                previewImage = null;
            }
            // Every path that reaches this point, tag-based or save-dialog, resets the item's
            // image size on the main thread.
            InvokeOnMainThread(() =>
            {
                m_item.ResetImageSize();
            });
            s_main = null;
            return funcRet;
        }
        /// <summary>
        /// 一括回転処理の、スレッドが終了する際に実行される処理
        /// </summary>
        /// <returns></returns>
        public bool RotateDelegateThreadFuncEnd()
        {
            return true;
        }

        private void setRotateMainThread(LanveNor.Ui.View.CtmListViewItem item, Boolean value)
        {
            // The Rotate flag is set on the main thread; RotateFuncNext always passes true.
            InvokeOnMainThread(() => { item.Rotate = value; });
        }

        private void showFileSaveDialog(CtmListViewItem curretViewItem, SKImage rotatedImage, FileIOUtility.RotateFlipType rotateFlipType)
        {
            InvokeOnMainThread(() => {
                AppDelegate appDelegate = UIApplication.SharedApplication.Delegate as AppDelegate;
                // SaveDocumentByRotate receives the item, the preview image and the direction,
                // with false as its last argument.
                appDelegate.SaveDocumentByRotate(curretViewItem, rotatedImage, rotateFlipType, false); // 20200601 SD15 RAW対策
            });
        }
        public void UpdateThunbnailCasheRebuild()
        {
            InvokeOnMainThread(() =>
            {
                // Rebuilds the list view's thumbnail cache on the main thread; no Start or Next
                // method here calls this.
                _ctmListView.thumbnailCacheRebuild();
            });
        }
        /// <summary>
        /// 一括ロック切り替え処理の、スレッドが開始する前に実行される処理
        /// </summary>
        /// <returns></returns>
        public bool LockDelegateThreadFuncStart()
        {
            Boolean funcRet = true;

            //選択された項目がすべてLockか判定
            isSelectAllOn = BusinessLogic.IsItemSelectAllLock(_ctmListView);

            return funcRet;
        }
        /// <summary>
        /// 一括ロック切り替え処理の、スレッドにより実行される処理
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public bool LockDelegatThreadFuncNext(Int32 index)
        {
            // Same rule as the other toggles: if every selected item is locked, only locked items
            // are unlocked; otherwise only unlocked items are locked.
            var curretViewItem = _ctmListView.SelectedItems[index]; // 現在選択中のアイテムを取得

            //一括処理対象の画像の場合
            if (isSelectAllOn == true && curretViewItem.Lock == false) return true; // 全件Lockの場合
            if (isSelectAllOn == false && curretViewItem.Lock == true) return true; // それ以外

            // Reports success when toggleLockFile returns 0.
            return 0 == toggleLockFile(curretViewItem);
        }
        /// <summary>
        /// 一括ロック切り替え処理の、スレッドが終了する際に実行される処理
        /// </summary>
        /// <returns></returns>
        public bool LockDelegateThreadFuncEnd()
        {
            return true;
        }
        /// <summary>
        /// リードオンリーのONOFF処理
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public int toggleLockFile(CtmListViewItem item)
        {
            // err starts at -1 and becomes 0 once InvokeOnMainThread has returned. If the call
            // throws, the catch only writes to the console and -1 is returned.
            int err = -1;
            try
            {
                InvokeOnMainThread(() =>
                {
                    // ToggleLockFileDir is passed both the path and the list item.
                    LanveNor.Ui.Control.NSUtility.ToggleLockFileDir(item.FileName, item);
                });
                err = 0;
            }
            catch
            {
                Console.WriteLine("catch in BusinessLogic.LockFiles");
            }
            return err;
        }

        /// <summary>
        /// DeleteDelegateThreadFuncStart resets deletedFiles to an empty list and errorString to an
        /// empty string; the delete Next step reads errorString for its result.
        /// </summary>
        public List<string> deletedFiles { private set; get; } = null;
        public string errorString { get; private set; } = null;

        public bool DeleteDelegateThreadFuncStart()
        {
            Boolean funcRet = true;
            deletedFiles = new List<string>();
            errorString = "";
            return funcRet;
        }
        public bool DeleteDelegatThreadFuncNext(Int32 index)
        {
            // Builds an NSUrl for every path in files, whatever the index, so files must be set
            // before the delete batch runs.
            var urls = new NSMutableArray();          
            foreach (var file in files)
            {
                urls.Add(NSUrl.FromFilename(file));
            }
            InvokeOnMainThread(() =>
            {
                bool whileCondition = true;
                while (!whileCondition)
                    NSRunLoop.Main.RunUntil(NSDate.FromTimeIntervalSinceReferenceDate(0.1));
            
            });         
            // Success depends only on errorString being empty, which Start sets to an empty
            // string.
            return errorString.Length == 0;
        }
        public bool DeleteDelegateThreadFuncEnd()
        {
            return true;
        }
        // 以下警告非表示処理。
        /// <summary>
        /// ファイル上書き警告の表示
        /// </summary>
        public string stOverWrite { private get ; set; } = null;
        /// <summary>
        /// 複数選択している場合、複数保存に伴う警告メッセージ一度のみ表示
        /// </summary>
        public Boolean m_bMessageBoxDialogWarningMultipleDisplay { private get; set; }
        /// <summary>
        /// 各項目の警告
        /// </summary>
        public string m_sDuplicationSaveFileMultiple { private get; set; } = null;
        /// <summary>
        /// 貼り付け先のファイルパス
        /// </summary>
        public string m_sDstFile { private get; set; } = null;
        /// <summary>
        /// 貼り付け元のファイルパス
        /// </summary>
        public string m_sSrcFile { private get; set; } = null;

        /// <summary>
        /// ファイルの一覧取得
        /// </summary>
        public List<string> files { private get; set; }
        /// <summary>
        /// 表示条件：マーク・モノクロ・ロック
        /// </summary>
        public DISPLAY_PROP displayProp { private get; set; }  
        /// <summary>
        /// 並び替え：ファイル名・拡張子・サイズ・日付
        /// </summary>
        public SortColumn displayOrder { private get; set; } 
        /// <summary>
        /// 降順か否か
        /// </summary>
        public SortOrder orderReverse { private get; set; } 
        public bool ListDelegateThreadFuncStart()
        {
            // Creates fresh buffers, records the current selection, clears the view on the main
            // thread, and returns whether files has any entries.
            lst = new List<CtmListViewItem>();
            prevSelectedPaths = new List<string>();

            // ListViewで選択されているファイルのパスを記録しておき、リストアップ後に
            // 再度選択状態にする。（20200802）
            foreach (var elem in _ctmListView.SelectedItems) {
                // Selected paths are copied before the clear below, because Clear empties the
                // view's items.
                prevSelectedPaths.Add(elem.FileName);
            }

            // 画像ファイルを一度クリアしておく。
            InvokeOnMainThread(() =>
            {
                _ctmListView.Items.Clear();
            });

            return files.Count > 0;
        }
        public bool ListDelegatThreadFuncNext(Int32 index)
        {
            // Builds a new item from the path and filters it by displayProp. A filtered-out item
            // still returns true so that the remaining indexes are processed. A displayProp value
            // other than the six checked adds every file.
            var item = new CtmListViewItem(files[index], false);

            if (displayProp == DISPLAY_PROP.MARK && item.Mark == false) return true;
            if (displayProp == DISPLAY_PROP.NO_MARK && item.Mark == true) return true;
            if (displayProp == DISPLAY_PROP.MONO && item.Mono == false) return true;
            if (displayProp == DISPLAY_PROP.NO_MONO && item.Mono == true) return true;
            if (displayProp == DISPLAY_PROP.LOCK && item.Lock == false) return true;
            if (displayProp == DISPLAY_PROP.NO_LOCK && item.Lock == true) return true;

            lst.Add(item);
            return true;
        }

        /// <summary>
        /// Sorts lst by displayOrder and orderReverse, breaking ties by file name through
        /// SortCompare. It then marks previously selected paths as Selected and fills the view on
        /// the main thread. Only one of the four column checks can match, and any other column
        /// leaves lst in file order.
        /// </summary>
        public bool ListDelegateThreadFuncEnd() {
            Boolean bRet = true;


            SortCompare comp = new SortCompare();
            if (displayOrder == SortColumn.Name)
            {
                // 名前順
                if (orderReverse == SortOrder.Ascending)
                {
                    lst.Sort(delegate (CtmListViewItem c1, CtmListViewItem c2)
                    {
                        return comp.Compare(c1.FileName, c2.FileName);
                    });
                }
                else
                {
                    lst.Sort(delegate (CtmListViewItem c1, CtmListViewItem c2)
                    {
                        // Descending order swaps the arguments instead of negating the result.
                        return comp.Compare(c2.FileName, c1.FileName);
                    });
                }
            }
            if (displayOrder == SortColumn.Extension)
            {

                // 拡張子
                IComparer<CtmListViewItem> extensionComp = new ExtensionComparer((orderReverse == SortOrder.Ascending ? ExtensionComparer.ORDER.ASCEND : ExtensionComparer.ORDER.DESCEND));
                if (orderReverse == SortOrder.Ascending)
                {
                    lst.Sort(delegate (CtmListViewItem c1, CtmListViewItem c2)
                    {
                        int ret = extensionComp.Compare(c1, c2);
                        if (ret == 0)
                        {
                            ret = comp.Compare(c1.FileName, c2.FileName);
                        }
                        return ret;
                    });
                }
                else
                {
                    lst.Sort(delegate (CtmListViewItem c1, CtmListViewItem c2)
                    {
                        int ret = extensionComp.Compare(c1, c2);
                        if (ret == 0)
                        {
                            ret = comp.Compare(c2.FileName, c1.FileName);
                        }
                        return ret;
                    });
                }

            }
            if (displayOrder == SortColumn.Size)
            {
                // サイズ
                if (orderReverse == SortOrder.Ascending)
                {
                    lst.Sort(delegate (CtmListViewItem c1, CtmListViewItem c2)
                    {
                        // Sizes are compared by subtraction cast to int. Example: 100 and 250 give
                        // -150, which puts the 100-byte file first in ascending order.
                        int ret = (int)(c1.FileSize - c2.FileSize);
                        if (ret == 0)
                        {
                            ret = comp.Compare(c1.FileName, c2.FileName);
                        }
                        return ret;
                    });
                }
                else
                {
                    lst.Sort(delegate (CtmListViewItem c1, CtmListViewItem c2)
                    {
                        int ret = (int)(c2.FileSize - c1.FileSize);
                        if (ret == 0)
                        {
                            ret = comp.Compare(c2.FileName, c1.FileName);
                        }
                        return ret;
                    });
                }
            }
            if (displayOrder == SortColumn.Date)
            {
                // 日付
                if (orderReverse == SortOrder.Ascending)
                {
                    lst.Sort(delegate (CtmListViewItem c1, CtmListViewItem c2)
                    {
                        // Dates are compared as strings with culture-sensitive string.Compare, so
                        // the order follows the text form of Date.
                        var ret = string.Compare(c1.Date, c2.Date);
                        if (ret == 0)
                        {
                            ret = comp.Compare(c1.FileName, c2.FileName);
                        }
                        return ret;
                    });
                }
                else
                {
                    lst.Sort(delegate (CtmListViewItem c1, CtmListViewItem c2)
                    {
                        int ret = string.Compare(c2.Date, c1.Date);
                        if (ret == 0)
                        {
                            ret = comp.Compare(c2.FileName, c1.FileName);
                        }
                        return ret;
                    });
                }
            }

            // 先ほど選択されていたファイルであれば、Selected状態にする。
            for (int i = 0; i < lst.Count; i++) {
                // Matching is by full path, with a linear Contains over prevSelectedPaths for each
                // item.
                if (prevSelectedPaths.Contains(lst[i].FileName)) {
                    lst[i].Selected = true;
                }
            }

            InvokeOnMainThread(() => {
                // 20200618 Start
                for (var i = 0; i < lst.Count; i++)
                {
                    var temp = lst[i];
                    string filePath;
                    filePath = lst[i].imageFileInfoItem.imageFileInfo.FileName;
                    // X3I files are matched only as ".X3I" or ".x3i" and are expanded: each
                    // x3fDataList entry becomes its own row, named stem plus "_" plus SortNum and
                    // carrying the parent info. Example: an entry "shot.X3F" with SortNum 2
                    // appears as "shot_2". The X3I item itself is not added.
                    if (System.IO.Path.GetExtension(filePath).Equals(".X3I") || System.IO.Path.GetExtension(filePath).Equals(".x3i"))
                    {
                        for (int x3i = 0; x3i < temp.imageFileInfoItem.imageFileInfo.x3fDataList.Count; x3i++)
                        {
                            var imageFileInfoTemp = temp.imageFileInfoItem.imageFileInfo.x3fDataList[x3i];
                            var pathTemp = imageFileInfoTemp.FileName;
                            var nameTemp = System.IO.Path.GetFileNameWithoutExtension(pathTemp) + "_" + imageFileInfoTemp.SortNum.ToString();
                            _ctmListView.Items.Add(pathTemp, nameTemp, imageFileInfoTemp, temp.imageFileInfoItem.imageFileInfo);
                        }
                    }
                    else
                    {
                        _ctmListView.Items.Add(lst[i]);
                    }
                }
                // 20200618 End
                _ctmListView.Refresh();
            });

            return bRet;
        }

        /// <summary>
        /// 上書き保存の確認用ウィンドウでの選択結果
        /// </summary>
        public X3IEditWindow.enumCopyCutType eCopyCutType { private get; set; }
        /// <summary>
        /// ダイアログでの選択結果を格納しておく
        ///  ダイアログは上書き用と複合保存用で使っている
        /// </summary>
        public DialogResult m_dialogResult { get; set; }
        /// <summary>
        /// 一括ペーストのスレッド処理にて、実行されるメソッド（開始）
        /// </summary>
        /// <returns></returns>
        public bool PasteDelegateThreadFuncStart()
        {
            return true;
        }
        /// <summary>
        /// 一括ペーストのスレッド処理にて、files内の項目数分実行されるメソッド
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public bool PasteDelegatThreadFuncNext(Int32 index)
        {
            // Only records the source and destination paths; nothing is copied here. The
            // destination is dstPath, "/" and the source file name, for example "/out" and
            // "/in/a.jpg" give "/out/a.jpg". Each call overwrites the previous pair.
            m_sSrcFile = files[index];
            string sDirPath = dstPath + "/" + System.IO.Path.GetFileName(files[index]);
            m_sDstFile = sDirPath;
            return true;
        }
        /// <summary>
        /// 一括ペースト処理のスレッド処理にて、実行されるメソッド（終了）
        /// </summary>
        /// <returns></returns>
        public bool PasteDelegateThreadFuncEnd()
        {
            return true;
        }
       

        /// <summary>
        /// Must be set before the paste batch, since PasteDelegatThreadFuncNext concatenates it
        /// directly.
        /// </summary>
        public string dstPath { private get; set; }
        public bool bRefreshListView { get; set; } = false;
        
    }
    
}
