/*
 * Runs the per-item steps of batch list operations, with the work split between a background
 * worker and the UI thread: marking, labelling and rating, monochrome flags, rotation, locking,
 * moving to the trash, reloading the file list, and copy/cut paste. Each operation is a
 * Start/Next/End triple. Start prepares shared state (isSelectAllOn, lst, prevSelectedPaths,
 * deletedFiles), Next is called once per index, and End finishes the run. A false return from
 * Start or Next reports that the step failed. Work runs on the calling thread, and every change to
 * list items or views is marshalled through InvokeOnMainThread. The list reload depends on Start,
 * Next and End running in that order, because Start creates lst and captures the selection, Next
 * fills lst, and End sorts lst, reselects items and pushes them to the view.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Foundation;
using UIKit;
using CoreGraphics;
using SkiaSharp;
using SkiaSharp.Views.iOS;

using LanveNor.Manager.FileIOManager;
using LanveNor.Common;
using LanveNor.Main.MainProcess;
using LanveNor.Ui.View;
using LanveNor.Ui.Control;
using LanveNor.Ui.Common;

namespace LanveNor.Ui.Forms
{
    public class FuncMenuEditDetail : NSObject
    {
        /// <summary>
        /// Set by each Start method (mark, mono, lock) and read by the matching Next method. It
        /// decides whether only items already in the state are processed, or only items not yet in
        /// it.
        /// </summary>
        private bool isSelectAllOn { get; set; }
        /// <summary>
        /// Scroll position saved by ListDelegateThreadFuncStart when bSaveContentOffset is true.
        /// ListDelegateThreadFuncEnd restores it after the list is rebuilt.
        /// </summary>
        private CoreGraphics.CGPoint saveContentOffset;
        /// <summary>
        /// File names of the items selected when a list reload began. ListDelegateThreadFuncEnd
        /// uses them to select the matching rebuilt items again.
        /// </summary>
        private List<string> prevSelectedPaths;

        private CtmListView _ctmListView { get; set; }
        /// <summary>
        /// When set through the second constructor, rotation works on the one list item with this
        /// exact file name and ignores the index passed to the Next method.
        /// </summary>
        private string _x3ifilename { get; set; }

        /// <summary>
        /// Read by the list reload at both ends. Start saves the scroll offset only when this is
        /// true, and End restores it and then clears the flag, so each set covers one reload.
        /// </summary>
        public bool bSaveContentOffset { get; set; }

        /// <summary>
        /// A value of -1 means unset. When color is set, the mark step applies this label color and
        /// skips rating and marking.
        /// </summary>
        public int color = -1;
        /// <summary>
        /// A value of -1 means unset. The rating is only used when color is -1, and marking is used
        /// only when both are -1.
        /// </summary>
        public int rate = -1;

        public FuncMenuEditDetail(CtmListView ctmListView)
        {
            bSaveContentOffset = false;

            _ctmListView = ctmListView;
        }
        public FuncMenuEditDetail(CtmListView ctmListView, String fileName)
        {
            bSaveContentOffset = false;

            _ctmListView = ctmListView;
            _x3ifilename = fileName;
        }
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        # region "マーク"
        //Mark対象を取得開始時
        public bool MarkDelegateThreadFuncStart()
        {
            bool bRet = true;

            // Captured once per run so that every later Next call compares against the same flag,
            // even while the Mark values of earlier items change during the run.
            isSelectAllOn = BusinessLogic.IsItemSelectAllMark(_ctmListView);
            return bRet;
        }
        //Mark対象を取得
        public bool MarkDelegatThreadFuncNext(int index)
        {
            bool bRet = true;

            // The index refers to the selection, not to all items, so the caller must keep it
            // below SelectedItems.Count.
            CtmListViewItem curretViewItem = _ctmListView.SelectedItems[index];

            if (curretViewItem.Lock)
            {
                // プロテクト状態の場合は処理を行わない
                return true;
            }

            if (curretViewItem.imageFileInfoItem.imageFileInfo.FileType == EmFileType.EM_FIVKP_DIRECTORY)
            {
                // ディレクトリもスルー
                return true;
            }

            // The order sets the priority: a label color wins over a rating, and the mark toggle
            // is the fallback when neither is set.
            if (this.color != -1)
            {
                // The list item is updated only when the file-level toggle reports success, so the
                // view never shows a color that was not stored.
                if (BusinessLogic.ToggleColor(curretViewItem.imageFileInfoItem.imageFileInfo, this.color))
                {
                    setColorkMainThread(curretViewItem, this.color);
                }
            }
            else if (this.rate != -1)
            {
                if (BusinessLogic.ToggleRate(curretViewItem.imageFileInfoItem.imageFileInfo, this.rate))
                {
                    setRatekMainThread(curretViewItem, this.rate);
                }
            }
            else
            {
                // Only items whose Mark equals isSelectAllOn reach ToggleMark. For example, with
                // the flag true an unmarked item returns here and a marked one is toggled; with
                // the flag false the reverse happens.
                if ((this.isSelectAllOn && !curretViewItem.Mark) || (!this.isSelectAllOn && curretViewItem.Mark))
                {
                    return true;
                }
                bool bMark = false;

                // ToggleMark reports the new mark state through bMark, and that value is then
                // copied to the item on the UI thread.
                if (BusinessLogic.ToggleMark(curretViewItem, ref bMark))
                {
                    setMarkMainThread(curretViewItem, bMark);
                }
            }
            return bRet;
        }
        // 全ファイルのMark処理が終了したとき
        public bool MarkDelegateThreadFuncEnd()
        {
            return true;
        }

        /// <summary>
        /// Item properties drive the UI, so this setter and the two below only assign them on the
        /// main thread.
        /// </summary>
        void setMarkMainThread(CtmListViewItem item, bool value)
        {
            this.InvokeOnMainThread(() =>
            {
                item.Mark = value;
            });
        }

        void setRatekMainThread(CtmListViewItem item, int _rate)
        {
            this.InvokeOnMainThread(() =>
            {
                item.RatingNo = _rate;
            });
        }

        void setColorkMainThread(CtmListViewItem item, int _color)
        {
            this.InvokeOnMainThread(() =>
            {
                item.LabeleColorNo = _color;
            });
        }
        #endregion

        #region "モノクローム"
        //モノクロ対象を取得開始時
        public bool MonoDelegateThreadFuncStart()
        {
            bool bRet = true;

            // Same role as in marking: the flag fixes for the whole run which items the monochrome
            // toggle processes.
            isSelectAllOn = BusinessLogic.IsItemSelectAllMono(_ctmListView);
            return bRet;
        }
        //モノクロ対象を取得
        public bool MonoDelegatThreadFuncNext(int index)
        {
            bool bRet = true;
            uint uintValue = 0;
            // The checks below each return true, meaning the item is skipped while the run
            // continues. They go in order: monochrome eligibility, lock state, then file format.
            CtmListViewItem curretViewItem = _ctmListView.SelectedItems[index];

            if (!BusinessLogicMenu.CanMonochrome(curretViewItem))
            {
                //モノクローム適応しないファイル 
                return true;
            }

            if (curretViewItem.Lock)
            {
                // プロテクト状態の場合は処理を行わない
                return true;
            }

            ImageFileInfo imageFileInfo = curretViewItem.imageFileInfoItem.imageFileInfo;

            // Only the XIF, X3F, DNG and CR3 formats carry the mark value that the monochrome bit
            // is stored in.
            if (imageFileInfo.FileType != EmFileType.EM_FIVKP_XIF
             && imageFileInfo.FileType != EmFileType.EM_FIVKP_X3F
             && imageFileInfo.FileType != EmFileType.EM_FIVKP_DNG
             && imageFileInfo.FileType != EmFileType.EM_FIVKP_CR3)
            {//モノクロに対応しているファイルフォーマットかチェック
                return true;
            }
            // If the mark value cannot be read, the toggle and header write are skipped, but the
            // thumbnail below is still refreshed.
            if (FileIOUtility.getFileTagMarkValue(imageFileInfo, ref uintValue))
            {
                // This uses the same rule as marking: only items whose Mono equals isSelectAllOn
                // are flipped.
                if ((this.isSelectAllOn && !curretViewItem.Mono) || (!this.isSelectAllOn && curretViewItem.Mono))
                {
                    return true;
                }
                // Bit 2 of the mark value is the monochrome flag, and the other bits are kept. For
                // example, 3 becomes 1 and the item is shown as not mono, while 1 becomes 3 and it
                // is shown as mono.
                if ((uintValue & 2u) != 0u)
                {
                    uintValue = uintValue & ~2u;

                    setMonoMainThread(curretViewItem, false);
                }
                else
                {
                    uintValue = uintValue | 2u;

                    setMonoMainThread(curretViewItem, true);
                }
                #region IFDの更新
                // The tag that holds the mark depends on the format. EM_TAGID_NULL means nothing
                // was stored, and in that case no header is written.
                EmTagID tagID = FileIOUtility.setFileTagMarkValue(imageFileInfo, uintValue);
                if (tagID != EmTagID.EM_TAGID_NULL)
                {
                    // A one-tag IFD carrying just the new mark value is built, so the header
                    // update below only touches that tag.
                    Ifd ifd = BusinessLogic.SetIfdTagHead((uint)tagID, uintValue);

                    // モノクロマークされたファイルが、リネーム、マークが出来ないバグ対応(ロックされていて書き込み出来ないケースがある)
                    bool bLocked = curretViewItem.Lock;
                    NSFileAttributes sNSFileAttributes = null;
                    if (bLocked)
                    {
                        // ロックファイルのブログ対応として、一時的なロック解除の仕組みをここに追加
                        // [note]bLockedとbAccestoIfdForInfoの処理で大きな違いがあるため、ここでは、bLocked=falseでは
                        // 本処理は行わないことにした。
                        NSUtility.UnlockFileDir(curretViewItem.FileName, ref sNSFileAttributes);
                    }

                    MainProcess mainProcess = MainProcess.getInstance();

                    // This writes the new tag to the image header. The local reference is dropped
                    // right after use because MainProcess is reached through its shared instance.
                    mainProcess.setImageHeaderInfo(imageFileInfo, ifd);
                    mainProcess = null;

                    if (bLocked)
                    {
                        if (sNSFileAttributes != null)
                        {
                            NSError error = null;
                            if (NSFileManager.DefaultManager.SetAttributes(sNSFileAttributes, curretViewItem.FileName, out error))
                            {
                                LanveNorUtility.Log(" locked[5] curretViewItem.FileName=" + curretViewItem.FileName, false);
                            }
                            else {
                                LanveNorUtility.Log(" failed to lock[5] curretViewItem.FileName=" + curretViewItem.FileName + ", err=" + error, false);
                            }
                            
                        }
                    }
                }
                #endregion
            }
            // The thumbnail is refreshed for every item that passed the format check, whether or
            // not the mark value was changed.
            this.InvokeOnMainThread(() =>
            {
                curretViewItem.RefreshThumbnailImage();
            });

            return bRet;
        }
        // 全ファイルのモノクロ処理が終了したとき
        public bool MonoDelegateThreadFuncEnd()
        {
            return true;
        }
        void setMonoMainThread(CtmListViewItem item, bool value)
        {
            this.InvokeOnMainThread(() =>
            {
                item.Mono = value;
            });
        }
        #endregion

        #region "回転"
        public bool RotateDelegateThreadFuncStart()
        {
            return true;
        }
        public bool RotateRightDelegatThreadFuncNext(int index)
        {
            // A right turn moves the orientation value forward and rotates the cached thumbnail by
            // 90 degrees. A left turn uses 270 degrees, which is a quarter turn back.
            return RotateFuncNext(index, true, FileIOUtility.RotateFlipType.Rotate90FlipNone);
        }
        public bool RotateLeftDelegatThreadFuncNext(int index)
        {
            return RotateFuncNext(index, false, FileIOUtility.RotateFlipType.Rotate270FlipNone);
        }

        /// <summary>
        /// Rotates one item. File types with a writable orientation tag get the tag updated in
        /// place and the thumbnail rotated in memory. Other types are passed as a rotated preview
        /// image to a save-as step on the UI thread. Directories, locked items and 16-bit TIFFs are
        /// skipped and still count as success.
        /// </summary>
        private bool RotateFuncNext(int index, bool bRightOrLeft, FileIOUtility.RotateFlipType defaultRotateFlipType)
        {
            bool bRet = true;
            uint uintValue = 0;
            UInt16 u16Value = 0;
            CtmListViewItem m_item = null;
            ImageFileInfo imageFileInfo;
            MainProcess mainProcess;

            // In single-file mode the item is found by its exact file name among all items, not
            // among the selection. If no item matches, the call returns true and nothing is done.
            if (_x3ifilename != null)
            {
                for (int i = 0; i < _ctmListView.Items.Count; i++)
                {
                    if (_x3ifilename.Equals(_ctmListView.Items[i].FileName))
                    {
                        m_item = _ctmListView.Items[i];
                        break;
                    }
                }
                if (m_item == null)
                {
                    return true;
                }
            }
            else
            {
                m_item = _ctmListView.SelectedItems[index];
            }
            imageFileInfo = m_item.imageFileInfoItem.imageFileInfo;

            if (imageFileInfo.FileType == EmFileType.EM_FIVKP_DIRECTORY)
            {
                // ディレクトリの場合は回転出来ないようにする
                // MacではLanveNor.Manager.FileIOManager.FileIOUtility.bSkipLockCheck==trueであり、
                // ディレクトリがロック状態でも、バスになる。事前に、回避させておく
                return true;
            }

            if (m_item.Lock)
            {
                // プロテクト状態の場合は処理を行わない
                return true;
            }
            // 縦16bitTiffは回転しない
            if (BusinessLogic.IsTiff16bit(imageFileInfo))
            {
                return true;
            }

            // タグから回転値を取得
            u16Value = 0;
            // If the tag cannot be read, u16Value stays 0. That sends JPG, TIF and the raw types
            // to the save-as branch instead of the tag-writing branch.
            imageFileInfo.getTagValue(EmTagID.EM_TAGID_ORIENTATION, ref u16Value);

            mainProcess = MainProcess.getInstance();

            // XIF and X3F always take the tag-writing branch. JPG, TIF, CR2, DNG, CR3 and NEF take
            // it only when a non-zero orientation was read.
            if ((EmFileType.EM_FIVKP_XIF == imageFileInfo.FileType) ||
                (EmFileType.EM_FIVKP_X3F == imageFileInfo.FileType) ||
                ((EmFileType.EM_FIVKP_JPG == imageFileInfo.FileType) ||
                 (EmFileType.EM_FIVKP_TIF == imageFileInfo.FileType) ||
                 (EmFileType.EM_FIVKP_CR2 == imageFileInfo.FileType) ||
                 (EmFileType.EM_FIVKP_DNG == imageFileInfo.FileType) ||
                 (EmFileType.EM_FIVKP_CR3 == imageFileInfo.FileType) ||
                 (EmFileType.EM_FIVKP_NEF == imageFileInfo.FileType)) &&
                (u16Value != 0))
            {
                //  回転の適応ファイルの場合は直接タグに書き込む
                if ((EmFileType.EM_FIVKP_XIF == imageFileInfo.FileType) ||
                   (EmFileType.EM_FIVKP_X3F == imageFileInfo.FileType))
                {
                    // XIF and X3F keep their rotation in EM_TAGID_INFO_TIFF_OFFSET, not in the
                    // orientation tag, and the next value is derived with the FOVb rule.
                    if (imageFileInfo.getTagValue(EmTagID.EM_TAGID_INFO_TIFF_OFFSET, ref uintValue) == EmReturn.EM_RETURN_NORMAL)
                    {
                        //  回転値を取得
                        uintValue = BusinessLogic.GetRotateNextValueFOVb(uintValue, bRightOrLeft);

                        // The header is only rewritten after the in-memory tag was set
                        // successfully. This keeps the file and imageFileInfo consistent.
                        if (imageFileInfo.setTagValue(EmTagID.EM_TAGID_INFO_TIFF_OFFSET, uintValue) == EmReturn.EM_RETURN_NORMAL)
                        {
                            Ifd ifd = BusinessLogic.SetIfdTagHead((uint)EmTagID.EM_TAGID_INFO_TIFF_OFFSET, uintValue);
                            mainProcess.setImageHeaderInfo(imageFileInfo, ifd);

                            // Imageビューフォーカスで回転させると回転し続ける
                            // cf)BusinessLogicMenuを確認すると、サムネイルサイズとイメージファイル情報を同時に更新している。
                            //    現在、MainWindow_MAUIをほぼ以下では、BusinessLogicMenuを使用していないため、注意が必要
                            m_item.ResetImageSize();
                        }
                    }
                }
                else
                {
                    //  回転値を取得
                    u16Value = BusinessLogic.GetRotateNextValueJPEG(u16Value, bRightOrLeft);
                    // For the other formats the orientation tag value is advanced with the JPEG
                    // rule, and then written the same way.
                    if (imageFileInfo.setTagValue(EmTagID.EM_TAGID_ORIENTATION, u16Value) == EmReturn.EM_RETURN_NORMAL)
                    {
                        Ifd ifd = BusinessLogic.SetIfdTagHead((uint)EmTagID.EM_TAGID_ORIENTATION, u16Value);
                        mainProcess.setImageHeaderInfo(imageFileInfo, ifd);
                    }
                }
                // The cached thumbnail is turned by the same quarter turn so the list matches the
                // new orientation without decoding the file again. Clearing the separate thumbnail
                // cache field makes it be rebuilt from the rotated image.
                if(m_item.imageFileInfoItem.imageThumb != null)
                {
                    // Mac版画像キャッシュ削除
                    m_item.NSThumnailImageMac = null;

                    var rotatedImage = m_item.imageFileInfoItem.imageThumb;
                    // RotateFlip takes the image by ref, so the rotated result is stored back into
                    // the item's imageThumb.
                    FileIOUtility.RotateFlip(ref rotatedImage, defaultRotateFlipType);
                    m_item.imageFileInfoItem.imageThumb = rotatedImage;

                    m_item.Update(false);
                }
                setRotateMainThread(m_item, true);

                // The app delegate is told the direction so it can update any other view that
                // shows this item.
                this.InvokeOnMainThread(() =>
                {
                    AppDelegate appDelegate = UIApplication.SharedApplication.Delegate as AppDelegate;

                    if (bRightOrLeft)
                    {
                        appDelegate.fromMainRotateR(m_item);
                    }
                    else
                    {
                        appDelegate.fromMainRotateL(m_item);
                    }
                });
            }
            else
            {//回転適応以外の拡張子
                // Only Dortanex XIF files can be rotated through a saved copy. Any other XIF is
                // skipped and still counts as success.
                if ((EmFileType.EM_FIVKP_XIF == imageFileInfo.FileType) &&
                    (imageFileInfo.IsDortanexImage == false))
                {//X3I以外のXIF(JPEG)ファイルは回転できない。
                    return true;
                }
                // This is the path for formats with no writable orientation tag: the preview image
                // is fetched and handed to a save-as step that writes a rotated copy.
                SKImage rotatedImage = null;
                mainProcess.getPreviewImage(m_item.imageFileInfoItem.imageFileInfo, ref rotatedImage);

                // The save step runs through InvokeOnMainThread, and Xamarin's InvokeOnMainThread
                // waits for the block to finish. So the Dispose below runs after
                // SaveDocumentByRotate has returned.
                showFileSaveDialog(m_item, rotatedImage, defaultRotateFlipType);
                rotatedImage.Dispose();
                rotatedImage = null;
            }

            // Every item that reaches this point resets its image size on the UI thread, in both
            // branches, so its layout is worked out again after rotation.
            this.InvokeOnMainThread(() =>
            {
                // 00086 対応
                m_item.ResetImageSize();
            });

            mainProcess = null;

            return bRet;
        }


        // 全ファイルの回転処理が終了したとき
        public bool RotateDelegateThreadFuncEnd()
        {
            return true;
        }

        void setRotateMainThread(CtmListViewItem item, bool value)
        {
            this.InvokeOnMainThread(() =>
            {
                item.Rotate = value;
            });
        }

        /// <summary>
        /// 新規別名保存
        /// </summary>
        void showFileSaveDialog(
            CtmListViewItem _curretViewItem,
            SKImage _rotatedImage,
            FileIOUtility.RotateFlipType _rotateFlipType)
        {
            this.InvokeOnMainThread(() =>
            {
                AppDelegate appDelegate = UIApplication.SharedApplication.Delegate as AppDelegate;
                // The last argument is passed as false along with the item, preview image and
                // rotation type. Its meaning lies inside SaveDocumentByRotate.
                appDelegate.SaveDocumentByRotate(_curretViewItem, _rotatedImage, _rotateFlipType, false);
            });
        }
        #endregion

        #region "サムネールキャッシュ"
        /// <summary>
        /// Rebuilding the thumbnail cache touches the list view, so the call is sent to the main
        /// thread.
        /// </summary>
        public void UpdateThunbnailCasheRebuild()
        {
            this.InvokeOnMainThread(() =>
            {
                _ctmListView.thumbnailCacheRebuild();
            });
        }

        #endregion
        #region "ロック"
        //Lock対象を取得開始時
        public bool LockDelegateThreadFuncStart()
        {
            bool bRet = true;

            // Fixes for the whole run which items the lock toggle processes, as with marking.
            isSelectAllOn = BusinessLogic.IsItemSelectAllLock(_ctmListView);
            return bRet;
        }

        //Lock対象を取得
        public bool LockDelegatThreadFuncNext(int index)
        {
            CtmListViewItem item = _ctmListView.SelectedItems[index];

            // This uses the same selection rule as mark and mono: only items whose Lock equals
            // isSelectAllOn are toggled, and all others are skipped as success.
            Boolean blockOFF = (isSelectAllOn && !item.Lock) || (!isSelectAllOn && item.Lock);  // 選択していない物を選択 または 選択しているものを解除       2015/08/21
            if (blockOFF)
            {
                return true;
            }

            int process = toggleLockFile(item);

            // A run step fails only when toggleLockFile returns -1.
            return (process == 0);
        }

        // 全ファイルのロック処理が終了したとき
        public bool LockDelegateThreadFuncEnd()
        {
            return true;
        }

        // ファイルのロック状態を切り替える
        public int toggleLockFile(CtmListViewItem item)
        {
            // Starts at -1 and becomes 0 once the main-thread call returns without throwing. Any
            // exception leaves -1, which LockDelegatThreadFuncNext reports as failure.
            int process = -1;

            try
            {
                this.InvokeOnMainThread(() =>
                {
                    // The path comes from getFileNameConsideration rather than FileName. The item
                    // is also passed so the toggle can update it.
                    NSUtility.ToggleLockFileDir(item.imageFileInfoItem.imageFileInfo.getFileNameConsideration(), item);
                });
                process = 0;
            }
            catch
            {
                Console.WriteLine("catch in BusinessLogic.LockFiles");
            }
            return process;
        }
        #endregion

        #region "削除"
        public List<string> deletedFiles { get; private set; }
        public string errorString { get; private set; }

        public bool DeleteDelegateThreadFuncStart()
        {
            bool bRet = true;

            // Both results are reset at the start of each delete run. The caller reads
            // deletedFiles and errorString after the run.
            this.deletedFiles = new List<string>();
            this.errorString = "";

            return bRet;
        }
        public bool DeleteDelegatThreadFuncNext(int index)
        {
            // Each path in files is moved to the Trash, and the index is not used to pick a path.
            foreach (string deleteFile in files)
            {
                var url = NSUrl.FromFilename(deleteFile);
                NSUrl nsOutUl;
                NSError nsError;

                if (!NSFileManager.DefaultManager.TrashItem(url, out nsOutUl, out nsError))
                {
                    // Only the most recent failure message is kept, and any non-empty message
                    // makes this step report failure.
                    this.errorString = nsError.ToString();
                }
                else
                {
                    // Only paths that TrashItem accepted are recorded, so deletedFiles lists
                    // exactly the files that left their folder.
                    this.deletedFiles.Add(deleteFile);
                }
            }

            // Returns true while no failure has been recorded. errorString is never cleared within
            // a run, so once a failure happens every later step also returns false.
            return (this.errorString.Length == 0);
        }

        // 全ファイルの削除処理が終了したとき
        public bool DeleteDelegateThreadFuncEnd()
        {
            return true;
        }
        #endregion

        #region "Selectイベント" 
        /// <summary>
        /// These inputs are set by the caller before a list reload or paste. files supplies the
        /// paths for both, and the other three drive list sorting.
        /// </summary>
        public List<string> files { private get; set; }
        public DISPLAY_PROP displayProp { private get; set; }
        public SortColumn displayOrder { private get; set; }
        public SortOrder orderReverse { private get; set; }

        /// <summary>
        /// Holds the items built during one list reload, in order. It is created in Start, filled
        /// in Next, and sorted and published in End.
        /// </summary>
        private List<CtmListViewItem> lst;

        //ファイルリスト内のファイル取得
        public bool ListDelegateThreadFuncStart()
        {
            //ここで生成されるのはCtmListViewItemのみなので、UIColorは生成されない為MainThreadではない。
            lst = new List<CtmListViewItem>();

            // The selection is copied into a plain list of paths before the view is cleared, so
            // reselection in End does not depend on the view while it is being rebuilt.
            prevSelectedPaths = new List<string>();
            foreach (CtmListViewItem item in this._ctmListView.SelectedItems)
            {
                // IOException: NSArrayM was mutated while being enumerated. 対応
                // NSWorkspace.SharedWorkspace.RecycleUrls がにイベントを送ることがある。
                // おそらく._ctmListView.Itemsの初期化中にイベントが発生するため、
                // そのイベントを受け付けないよう prevSelectedPaths を使う
                prevSelectedPaths.Add(item.FileName);
            }

            this.InvokeOnMainThread(() =>
            {
                // The old items are removed at the start, which leaves the list empty until End
                // adds the new ones.
                _ctmListView.Items.Clear();

                if (this.bSaveContentOffset)
                {
                    this.saveContentOffset = _ctmListView.EnclosingScrollView.ContentOffset;
                }
            });

            // If files is empty, Start returns false and reports that there is nothing to load.
            return (files.Count > 0);
        }

        public bool ListDelegatThreadFuncNext(int index)
        {
            // Files that the item constructor marks as unsupported are dropped without stopping
            // the run.
            CtmListViewItem item = new CtmListViewItem(files[index], true);
            if (!item.isSupport)
            {
                return true;
            }
            #region "レヴュー・モードファイルはアイテムから除外"
            // レビューモードで開いているファイルは、サイズが1x1.
            // 2. 表示していない情報の向き変更が追従されない。Work3.png,TQ-NW-113.txt
            // 37. 自動レーティング機能 Alt+3(評価:3)の際にファイルリスト上で明るさ調整中のファイル名がちらつく。

            AppDelegate appDelegate = UIApplication.SharedApplication.Delegate as AppDelegate; 
            // A file open in the review window is rebuilt with the second constructor argument set
            // to false instead of being left out. This keeps it in the list.
            if (appDelegate.IsOpenInReviewWindow(item))
            {
                // アイテムリストから除外すると、レビューモードの終了時に選択アイテムがなくなる。
                item = null;
                item = new CtmListViewItem(files[index], false);
                if (!item.isSupport)
                {
                    return true;
                }
            }
            #endregion

            // The filters run in a fixed order and the first one that matches drops the item. Only
            // an item that passes all six is added to lst.
            if (isRemoveMarkFilter(item))
            {
                return true;
            }
            if (isRemoveMonochromeFilter(item))
            {
                return true;
            }
            if (isRemoveLockFilter(item))
            {
                return true;
            }
            if (isRemoveRateFilter(item))
            {
                return true;
            }
            if (isRemoveLabelFilter(item))
            {
                return true;
            }
            if (isRemoveFileFilter(item))
            {
                return true;
            }

            lst.Add(item);

            return true;
        }

        private bool isRemoveMarkFilter(CtmListViewItem item)
        {
            bool bRet = false;
            // Bit 1 turns the filter on, bit 2 hides unmarked items, and bit 4 hides marked ones.
            // A value of 7 sets all three and is treated as no filter. For example, 3 keeps only
            // marked items and 5 keeps only unmarked ones.
            if ((MainWindowPreference.eMarkState & 1u) != 0u
                && MainWindowPreference.eMarkState != 7u)
            {
                if ((MainWindowPreference.eMarkState & 2u) != 0u
                    && false == item.Mark)
                {
                    bRet = true;
                }
                if ((MainWindowPreference.eMarkState & 4u) != 0u
                    && item.Mark)
                {
                    bRet = true;
                }
            }
            return bRet;
        }
        private bool isRemoveMonochromeFilter(CtmListViewItem item)
        {
            bool bRet = false;
            // This uses the same bit layout as the mark filter, applied to the monochrome flag: 3
            // keeps only mono items, 5 keeps only non-mono ones, and 7 filters nothing.
            if ((MainWindowPreference.eMonoState & 1u) != 0u
                && MainWindowPreference.eMonoState != 7u)
            {
                if ((MainWindowPreference.eMonoState & 2u) != 0u
                    && false == item.Mono)
                {
                    bRet = true;
                }
                if ((MainWindowPreference.eMonoState & 4u) != 0u
                    && item.Mono)
                {
                    bRet = true;
                }
            }
            return bRet;
        }
        private bool isRemoveLockFilter(CtmListViewItem item)
        {
            bool bRet = false;
            // This uses the same bit layout applied to the lock flag: 3 keeps only locked items, 5
            // keeps only unlocked ones, and 7 filters nothing.
            if ((MainWindowPreference.eLockState & 1u) != 0u
                && MainWindowPreference.eLockState != 7u)
            {
                if ((MainWindowPreference.eLockState & 2u) != 0u
                    && false == item.Lock)
                {
                    bRet = true;
                }
                if ((MainWindowPreference.eLockState & 4u) != 0u
                    && item.Lock)
                {
                    bRet = true;
                }
            }
            return bRet;
        }
        private bool isRemoveRateFilter(CtmListViewItem item)
        {
            bool bRet = false;
            // Bit 1 turns the filter on, and 127 means every bit is set, which is treated as no
            // filter. Bits 2, 4, 8, 16 and 32 keep ratings 1 to 5, and bit 64 keeps rating 0. For
            // example, 1|8|64 = 73 keeps only ratings 3 and 0.
            if ((MainWindowPreference.eRateState & 1u) != 0u
                && MainWindowPreference.eRateState != 127u)
            {
                // A rating outside 0 to 5 falls to default and is never removed by this filter.
                switch (item.RatingNo)
                {
                    case 0:
                        if ((MainWindowPreference.eRateState & 64u) == 0u)
                        {
                            bRet = true;
                        }
                        break;
                    case 1:
                        if ((MainWindowPreference.eRateState & 2u) == 0u)
                        {
                            bRet = true;
                        }
                        break;
                    case 2:
                        if ((MainWindowPreference.eRateState & 4u) == 0u)
                        {
                            bRet = true;
                        }
                        break;
                    case 3:
                        if ((MainWindowPreference.eRateState & 8u) == 0u)
                        {
                            bRet = true;
                        }
                        break;
                    case 4:
                        if ((MainWindowPreference.eRateState & 16u) == 0u)
                        {
                            bRet = true;
                        }
                        break;
                    case 5:
                        if ((MainWindowPreference.eRateState & 32u) == 0u)
                        {
                            bRet = true;
                        }
                        break;
                    default:
                        break;
                }
            }
            return bRet;
        }
        private bool isRemoveLabelFilter(CtmListViewItem item)
        {
            bool bRet = false;
            // This uses the same layout as the rating filter, applied to the label color number.
            // For example, 1|2|64 = 67 keeps label 1 and unlabelled items, and numbers outside 0
            // to 5 are always kept.
            if ((MainWindowPreference.eLabelState & 1u) != 0u
                && MainWindowPreference.eLabelState != 127u)
            {
                switch (item.LabeleColorNo)
                {
                    case 0:
                        if ((MainWindowPreference.eLabelState & 64u) == 0u)
                        {
                            bRet = true;
                        }
                        break;
                    case 1:
                        if ((MainWindowPreference.eLabelState & 2u) == 0u)
                        {
                            bRet = true;
                        }
                        break;
                    case 2:
                        if ((MainWindowPreference.eLabelState & 4u) == 0u)
                        {
                            bRet = true;
                        }
                        break;
                    case 3:
                        if ((MainWindowPreference.eLabelState & 8u) == 0u)
                        {
                            bRet = true;
                        }
                        break;
                    case 4:
                        if ((MainWindowPreference.eLabelState & 16u) == 0u)
                        {
                            bRet = true;
                        }
                        break;
                    case 5:
                        if ((MainWindowPreference.eLabelState & 32u) == 0u)
                        {
                            bRet = true;
                        }
                        break;
                    default:
                        break;
                }
            }
            return bRet;
        }
        private bool isRemoveFileFilter(CtmListViewItem item)
        {
            bool bRet = false;
            // Bit 1 turns the filter on and 127 disables it. The keep bits are 2 for XIF, 4 for
            // X3F, 8 for TIF and 16 for JPG; 32 is shared by CR2, DNG, CR3 and NEF; 64 keeps
            // directories. Other file types are never removed.
            if ((MainWindowPreference.eFileState & 1u) != 0u
                && MainWindowPreference.eFileState != 127u)
            {
                switch (item.imageFileInfoItem.imageFileInfo.FileType)
                {
                    case EmFileType.EM_FIVKP_XIF:
                        if ((MainWindowPreference.eFileState & 2u) == 0u)
                        {
                            bRet = true;
                        }
                        break;
                    case EmFileType.EM_FIVKP_X3F:
                        if ((MainWindowPreference.eFileState & 4u) == 0u)
                        {
                            bRet = true;
                        }
                        break;
                    case EmFileType.EM_FIVKP_TIF:
                        if ((MainWindowPreference.eFileState & 8u) == 0u)
                        {
                            bRet = true;
                        }
                        break;
                    case EmFileType.EM_FIVKP_JPG:
                        if ((MainWindowPreference.eFileState & 16u) == 0u)
                        {
                            bRet = true;
                        }
                        break;
                    case EmFileType.EM_FIVKP_CR2:
                    case EmFileType.EM_FIVKP_DNG:
                    case EmFileType.EM_FIVKP_CR3:
                    case EmFileType.EM_FIVKP_NEF:
                        if ((MainWindowPreference.eFileState & 32u) == 0u)
                        {
                            bRet = true;
                        }
                        break;
                    case EmFileType.EM_FIVKP_DIRECTORY:
                        if ((MainWindowPreference.eFileState & 64u) == 0u)
                        {
                            bRet = true;
                        }
                        break;
                    default:
                        break;
                }
            }
            return bRet;
        }

        // ファイルリスト内のファイル取得終了
        public bool ListDelegateThreadFuncEnd()
        {
            bool bRet = true;
            // Each sort below uses the file name as a tie-break when its primary key is equal. The
            // tie-break goes in the same direction as the main order, so descending reverses it
            // too.
            SortCompare sortCompare = new SortCompare();

            //ここのソート処理はどこのスレッドで動いても問題ない。
            // 名前　ソート
            if (displayOrder == SortColumn.Name)
            {
                // Only the block whose column matches displayOrder runs. A displayOrder that
                // matches none of them leaves lst in the order Next built it.
                if (orderReverse == SortOrder.Ascending)
                {
                    // 昇順
                    lst.Sort(delegate(CtmListViewItem c1, CtmListViewItem c2)
                    {
                        return sortCompare.Compare(c1.FileName, c2.FileName);
                    });
                }
                else
                {
                    // 降順
                    lst.Sort(delegate(CtmListViewItem c1, CtmListViewItem c2)
                    {
                        return sortCompare.Compare(c2.FileName, c1.FileName);
                    });
                }
            }
            // 拡張子　ソート
            if (displayOrder == SortColumn.Extension)
            {
                // The extension comparer is given the direction when it is built. The tie-break on
                // the file name below follows the same direction.
                IComparer<CtmListViewItem> ecmp =
                    new ExtensionComparer(
                        (orderReverse == SortOrder.Ascending)
                            ? ExtensionComparer.ORDER.ASCEND
                            : ExtensionComparer.ORDER.DESCEND);

                if (orderReverse == SortOrder.Ascending)
                {
                    // 昇順
                    lst.Sort(delegate(CtmListViewItem c1, CtmListViewItem c2)
                    {
                        int cmp = ecmp.Compare(c1, c2);
                        if (0 == cmp)
                        {
                            cmp = sortCompare.Compare(c1.FileName, c2.FileName);
                        }
                        return cmp;
                    });
                }
                else
                {
                    // 降順
                    lst.Sort(delegate(CtmListViewItem c1, CtmListViewItem c2)
                    {
                        int cmp = ecmp.Compare(c1, c2);
                        if (0 == cmp)
                        {
                            cmp = sortCompare.Compare(c2.FileName, c1.FileName);
                        }
                        return cmp;
                    });
                }
            }
            // サイズ　ソート
            if (displayOrder == SortColumn.Size)
            {
                if (orderReverse == SortOrder.Ascending)
                {
                    // 昇順
                    lst.Sort(delegate(CtmListViewItem c1, CtmListViewItem c2)
                    {
                        // The size difference is cast to Int32, and only its sign is used as the
                        // comparison result.
                        int cmp = (Int32)(c1.FileSize - c2.FileSize);
                        if (0 == cmp)
                        {
                            cmp = sortCompare.Compare(c1.FileName, c2.FileName);
                        }
                        return cmp;
                    });
                }
                else
                {
                    // 降順
                    lst.Sort(delegate(CtmListViewItem c1, CtmListViewItem c2)
                    {
                        int cmp = (Int32)(c2.FileSize - c1.FileSize);
                        if (0 == cmp)
                        {
                            cmp = sortCompare.Compare(c2.FileName, c1.FileName);
                        }
                        return cmp;
                    });
                }
            }
            // 日付　ソート
            if (displayOrder == SortColumn.Date)
            {
                if (orderReverse == SortOrder.Ascending)
                {
                    // 昇順
                    lst.Sort(delegate(CtmListViewItem c1, CtmListViewItem c2)
                    {
                        // Date values are compared as strings. Chronological order therefore
                        // depends on the text format used for Date.
                        int cmp = String.Compare(c1.Date, c2.Date);
                        if (0 == cmp)
                        {
                            cmp = sortCompare.Compare(c1.FileName, c2.FileName);
                        }
                        return cmp;
                    });
                }
                else
                {
                    // 降順
                    lst.Sort(delegate(CtmListViewItem c1, CtmListViewItem c2)
                    {
                        int cmp = String.Compare(c2.Date, c1.Date);
                        if (0 == cmp)
                        {
                            cmp = sortCompare.Compare(c2.FileName, c1.FileName);
                        }
                        return cmp;
                    });
                }
            }
            if (displayOrder == SortColumn.Rate)
            {
                if (orderReverse == SortOrder.Ascending)
                {
                    // 昇順
                    lst.Sort(delegate(CtmListViewItem c1, CtmListViewItem c2)
                    {
                        // Ratings compare by plain difference. For example, ratings 2 and 5
                        // ascending give -3, so the rating-2 item comes first.
                        int cmp = (Int32)(c1.RatingNo - c2.RatingNo);
                        if (0 == cmp)
                        {
                            cmp = sortCompare.Compare(c1.FileName, c2.FileName);
                        }
                        return cmp;
                    });
                }
                else
                {
                    // 降順
                    lst.Sort(delegate(CtmListViewItem c1, CtmListViewItem c2)
                    {
                        int cmp = (Int32)(c2.RatingNo - c1.RatingNo);
                        if (0 == cmp)
                        {
                            cmp = sortCompare.Compare(c2.FileName, c1.FileName);
                        }
                        return cmp;
                    });
                }
            }
            // ラベル　ソート
            if (displayOrder == SortColumn.Label)
            {
                if (orderReverse == SortOrder.Ascending)
                {
                    // 昇順
                    lst.Sort(delegate(CtmListViewItem c1, CtmListViewItem c2)
                    {
                        // Label numbers are compared by difference in the same way as ratings.
                        int cmp = (Int32)(c1.LabeleColorNo - c2.LabeleColorNo);
                        if (0 == cmp)
                        {
                            cmp = sortCompare.Compare(c1.FileName, c2.FileName);
                        }
                        return cmp;
                    });
                }
                else
                {
                    // 降順
                    lst.Sort(delegate(CtmListViewItem c1, CtmListViewItem c2)
                    {
                        int cmp = (Int32)(c2.LabeleColorNo - c1.LabeleColorNo);
                        if (0 == cmp)
                        {
                            cmp = sortCompare.Compare(c2.FileName, c1.FileName);
                        }
                        return cmp;
                    });
                }
            }

            for (int i = 0; i < lst.Count; i++)
            {
                // Items whose path was selected before the reload are marked selected again,
                // before they are added to the view.
                if (prevSelectedPaths.Contains(lst[i].FileName))
                {
                    // 直前に選択していたアイテムは選択状態にセット
                    lst[i].Selected = true;
                }
            }
            
            //リスト追加のみmainThreadで動かす
            this.InvokeOnMainThread(() =>
            {
                // Only adding items and refreshing touch the view, so building, filtering and
                // sorting all happen off the main thread.
                for (int i = 0; i < lst.Count; i++)
                {
                    _ctmListView.Items.Add(lst[i]);
                }
                _ctmListView.Refresh();

                if (this.bSaveContentOffset)
                {
                    // The offset is restored without animation. Clearing the flag right after
                    // means a later reload does not jump back unless the caller sets the flag
                    // again.
                    _ctmListView.EnclosingScrollView.SetContentOffset(this.saveContentOffset, false);
                    this.bSaveContentOffset = false;
                }
            });
            return bRet;
        }
        #endregion

        #region "
        // 文字列格納変数
        public string stOverWrite { private get; set; }
        /// <summary>
        /// Along with stOverWrite and the file-name fields below, these are set by the caller for
        /// the paste run. The paste step also writes m_sSrcFile and m_sDstFile for each file.
        /// </summary>
        public bool m_bMessageBoxDialogWarningMultipleDisplay { private get; set; }
        public string m_sDuplicationSaveFileMultiple { private get; set; }
        public string m_sDstFile { private get; set; }
        public string m_sSrcFile { private get; set; }

        // 入出力ファイル格納
        public string dstPath { private get; set; }
        /// <summary>
        /// Set to true by a paste step that got past the dialog-result check. The caller uses it to
        /// decide whether to reload the list.
        /// </summary>
        public bool bRefreshListView { get; set; }

        public MainWindow.enumCopyCutType eCopyCutType { private get; set; }
        /// <summary>
        /// Holds the answer that lets an existing destination be overwritten. Only OK or All let
        /// the paste proceed, and the paste step forces OK when the destination does not exist.
        /// </summary>
        public DialogResult m_dialogResult { get; set; }


        //コピー・カット対象を取得
        public bool PasteDelegateThreadFuncStart()
        {
            return true;
        }
        public bool PasteDelegatThreadFuncNext(int index)
        {
            m_sSrcFile = files[index];
            // The destination is dstPath joined with the source's file name. For example, the
            // source "/a/b/img.jpg" with dstPath "/c" gives "/c/img.jpg".
            String _m_sDstFile = dstPath + "/" + Path.GetFileName(files[index]);


            m_sDstFile = _m_sDstFile;
            // With no file at the destination, there is nothing to overwrite. The local copy is
            // blanked and the step goes ahead as if the user had confirmed.
            if (!File.Exists(_m_sDstFile))
            {
                _m_sDstFile = "";
                m_dialogResult = DialogResult.OK;
            }

            if (DialogResult.OK == m_dialogResult || DialogResult.All == m_dialogResult)
            {
                if (MainWindow.enumCopyCutType.Copy == eCopyCutType)
                {   // コピーとして動作
                    // Copying a file onto itself is skipped, because source and destination would
                    // be the same path.
                    if( m_sDstFile != m_sSrcFile )
                    {
                        try{
                            if (File.Exists(_m_sDstFile))
                            {
                                File.Delete(m_sDstFile);
                            }

                            // Overwrite is allowed. Any exception from delete or copy is
                            // swallowed, so a failed copy still counts as a successful step.
                            File.Copy(m_sSrcFile, m_sDstFile, true);
                        }catch{
                        }
                    }
                }
                else if (MainWindow.enumCopyCutType.Cut == eCopyCutType)
                {   // カットとして動作
                    if (m_sDstFile != m_sSrcFile)
                    {
                        try{
                            // The existing destination is removed first so the move below can take
                            // its name.
                            File.Delete(m_sDstFile);
                            NSFileAttributes _sFileDirAttr = null;
                            // A locked source cannot be moved. Its attributes are saved, the lock
                            // is lifted for the move, and then the saved attributes are put back
                            // on the file at its new path.
                            bool isSourceFileDirLocked = NSUtility.IsFileDirLocked(m_sSrcFile, ref _sFileDirAttr);
                        
                            // 2021.12.09. MP-100-4 : ロックファイルのブログ対応として、一時的なロック解除の仕組みをここに追加
                            if (isSourceFileDirLocked)
                            {
                                NSUtility.UnlockFileDir(m_sSrcFile, ref _sFileDirAttr);
                            }

                            File.Move(m_sSrcFile, m_sDstFile);

                            if (isSourceFileDirLocked)
                            {
                                if (_sFileDirAttr != null)
                                {
                                    NSError error = null;
                                    // The attributes are applied to m_sDstFile because after the
                                    // move the file only exists there. The result is logged either
                                    // way.
                                    if (NSFileManager.DefaultManager.SetAttributes(_sFileDirAttr, m_sDstFile, out error))
                                    {
                                        LanveNorUtility.Log(" locked[4] m_sDstFile=" + m_sDstFile, false);
                                    }
                                    else
                                    {
                                        LanveNorUtility.Log(" failed to lock[4] m_sDstFile=" + m_sDstFile + ", err=" + error, false);
                                    }
                                }
                            }

                            //Macではカットを行うと、クリップボード上の対象ファイル名を消去
                            this.InvokeOnMainThread(() =>
                            {
                                UIPasteboard pb = UIPasteboard.General;
                                // After a cut, the clipboard text is set to null on the UI thread
                                // so the moved source path cannot be pasted again.
                                Microsoft.Maui.ApplicationModel.DataTransfer.Clipboard.Default.SetTextAsync(null);
                                pb.Dispose();
                            });
                        }catch{
                        }
                    }
                }

                // Set whenever the OK or All branch ran, even when the copy or move inside it
                // threw and was swallowed.
                this.bRefreshListView = true;
            }
            // Paste steps always return true, so one failed file never stops the rest of the run.
            return true;
        }

        public bool PasteDelegateThreadFuncEnd()
        {
            return true;
        }
        #endregion
    }
}
