/*
 * Backs the main browser window page: it reacts to page and window lifecycle events, routes rating
 * and color-label menu actions, collects the list view's selection for cut and copy, cycles the
 * comparison splitter through fixed positions, and rebuilds the folder-tree breadcrumb for the
 * current path. The file manager's current path feeds setTreeViewSelectedDirectory, which fills
 * FolderTreeDataSource and lazily creates the static CtmListView caches. WindowWillClose and
 * makeNewFolderFunc drop those caches, so the next tree rebuild creates them again. _isActive and
 * _handleReviewWhenChange are set when the window gains key focus and cleared when it loses it.
 * _splitterviewState and the two compare buttons' Tag values together choose the splitter position
 * on each click.
 */
using Foundation;
using ImageIO;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using LanveNor.Common;
using LanveNor.Data;
using LanveNor.Manager;
using LanveNor.Manager.DownloadManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Preferences;
using LanveNor.Process;
using LanveNor.Ui.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.Forms;
using LanveNor.Ui.View;
using SkiaSharp;
using SkiaSharp.Views.iOS;
using DRALEZO;
using DRALEZO.FolderTree;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using UIKit;
using static LanveNor.FileIOManager.FileIOManager;
using CoreFoundation;
using static LanveNor.Preferences.PreferenceDefine;
using static CoreFoundation.DispatchTime;
using static System.Collections.Specialized.BitVector32;
using Color = Microsoft.Maui.Graphics.Color;
using Font = Microsoft.Maui.Font;
using static LanveNor.FileWatchFunc.FileWatchFunc;
using static LanveNor.Ui.View.CtmListView;
using Microsoft.Maui.ApplicationModel;
using LanveNor.Filewatch;
using LanveNor.Ui.FolderTree;

namespace LanveNor.Ui.Forms;
/// <summary>  メインウィンドウクラス（Macバージョン） </summary>
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class MainWindow : ContentPage, IWindowDelegate, IToolbarItemValidation
{
    /// <summary>
    /// Write-only; the value goes through setValue into the backing field, and nothing here reads
    /// it back through this property.
    /// </summary>
    public E_IMAGECOMPARE_MODE m_eImageCompareMode { set { setValue(ref _m_eImageCompareMode, value); } }
    /// <summary>
    /// Write-only; HandleCompareOverrapChangeButton reads the backing field _m_imageCompareSyncMode
    /// to pick between the synced and the unsynced splitter cycle.
    /// </summary>
    public bool m_imageCompareSyncMode { set { setValue(ref _m_imageCompareSyncMode, value); }  }

    /// <summary>
    /// The Tag of the stored button drives the synced cycle in HandleCompareOverrapChangeButton,
    /// and update_btn_tag advances it there.
    /// </summary>
    public CtmButton compOverrollChangeMwBtn
    {
        set
        {
            // The toolbar reference is updated only when setValue returns true, so a set that
            // setValue reports as false leaves toolbarCompareOverrapChangeMWButton as it was.
            if (setValue(ref _compOverrollChangeMwBtn, value))
            {
                toolbarCompareOverrapChangeMWButton = value;
            }
        }

    }
    /// <summary>
    /// The Tag of the stored button drives the unsynced cycle in HandleCompareOverrapChangeButton.
    /// </summary>
    public CtmButton compOverrollChangeSubBtn { set { setValue(ref _compOverrollChangeSubBtn, value); } }

    public MainWindow()
    {
        // The window starts out active; DidResignKey clears this flag and DidBecomeKey sets it
        // again.
        _isActive = true;
        // OnSizeChanged reads mxAbsoluteLayoutForList, which InitializeComponent creates, so the
        // handler depends on no size change arriving before that call returns.
        this.SizeChanged += OnSizeChanged;

        // Builds the XAML elements this class uses (vbButtonOk, pictureBoxMw, pictureBoxSubMw,
        // folderTreeView, mxsplChangeDisp, tbPaste); none of them exist until this returns.
        InitializeComponent();
    }

    /// <summary>
    /// Click mxAbsoluteLayoutForList defalut behebiour
    /// </summary>
    private void OnSizeChanged(object sender, EventArgs evt)
    {
        // Runs on every size change and sets CatchClickAl back to false, whatever value it held
        // before.
        this.mxAbsoluteLayoutForList.CatchClickAl = false;
    }

    private void ScrollViewForList_Scrolled(object sender, ScrolledEventArgs e)
    {
    }


    private void ScrollViewForList_SizeChanged(object sender, EventArgs e)
    {
    }

    private void OnCmbTreeUpper(object sender, EventArgs evt)
    {
    }
    private void OnSplitter(object sender, EventArgs evt)
    {
    }



    private void OnSplitterView1(object sender, EventArgs evt)
    {
    }
    private void OnSplitterThumb(object sender, EventArgs evt)
    {
    }

    private void OnSplitterCmp(object sender, EventArgs evt)
    {
    }


    public bool EnableWindow
    {
        set
        {

        }
    }

    private void Layout_HandlerChanged(object sender, EventArgs e)
    {

    }



    protected override void OnAppearing()
    {
        base.OnAppearing();
        // Runs on every appearance, so Initialize has to give the same result however often it is
        // called.
        Initialize();
    }

    /// <summary>
    /// Called from OnAppearing and from InitAfterAppExec. Ok_Click stays subscribed once, however
    /// often this runs.
    /// </summary>
    private void Initialize()
    {
        // Removing a handler that was never attached does nothing for a .NET event, so the first
        // call is harmless, and the remove-then-add pair keeps exactly one subscription.
        vbButtonOk.Clicked -= Ok_Click;
        vbButtonOk.Clicked += Ok_Click;
    }

    private void btnSelectFreeItems_Clicked(object sender, EventArgs e)
    {
    }

    // In .NET MAUI, there isn't a specific ControlAdded event.
    // Instead, you can use the HandlerChanged event to detect when the handler for the control is created.
    private void OnHandlerChanged(object sender, EventArgs e)
    {

    }


    private void MyBoxWhenInactive_PointerMoved(object sender, MouseEventArgs e)
    {

    }

    private void myBoxWhenInactive_MouseUp(object sender, MouseEventArgs e)
    {

    }


    private void OnHandlerChangedSplitter(object sender, EventArgs e)
    {
    }

    private unsafe void HandleSplitterMove(object sender, double pos)
    {

    }


    #region IWindowDelegateインターフェースの実装



    public unsafe void AfterInitializeComponent() //onCreateで呼出
    {
        InitializeToolbarItems();
    }




    private void HandlePictClickEventHandler(object sender, PictClickEventArgs e)
    {
        // Passes the click to pictureBoxMw's ToMouseEventArgs as it is; this handler does nothing
        // else.
        pictureBoxMw.ToMouseEventArgs(e);
    }
    private void HandleViewDidEndLiveResize(object sender, EventArgs e)
    {

    }



    #endregion

    private void SetupBackgrouondColors()
    {

    }

    private void SetupInnerSplitContents(ECharIconSize displaySize)
    {
    }

    private void InitializeToolbarItems()
    {

    }

    public bool LoupeLockActive
    {
        set
        {
            // Write-only. True turns dragging off on both the main and the comparison picture box,
            // and false turns it back on for both, so the two boxes always end up with the same
            // draggable state.
            if (value == true)
            {
                pictureBoxMw.EnableIsDraggable = false;
                pictureBoxSubMw.EnableIsDraggable = false;
            }
            else
            {
                pictureBoxMw.EnableIsDraggable = true;
                pictureBoxSubMw.EnableIsDraggable = true;
            }
        }
    }
    private void UpdateThumbnailSize(float newValue)
    {
    }

    #region ツリービューイベントハンドラ
    /// <summary> ツリービュー（folderTreeView）の１回クリック時の動作 </summary>
    public void HandleTreeSingleClick(object sender, EventArgs e)
    {
    }

    /// <summary> ツリービュー（folderTreeView）の選択状態が変化した時の動作 </summary>
    public void TreeSelectionDidChange(NSNotification notification)
    {
        this.Dispatcher.Dispatch(() =>
        {

        });
    }

    #endregion

    #region HandleToolbarItemClicked

    /// <summary> ツールバーの‘ブラウザ表示’アイコンをクリックした際の処理 </summary>
    /// <param name="sender"> メジャーイベント発生オブジェクトクエリー（NSToolbarItemGroup型）  </param>
    /// <param name="e">      マイナーイベント発生オブジェクTクエリー（NSObject型）             </param>
    public void HandleToolbarItemClicked(object sender, EventArgs e)
    {

    }
    public void HandleToggleRenderer(object sender, EventArgs e)
    {
    }

    /// <summary> ブラウザーのCtmListView（左下）でのダブルクリックイベント処理 </summary>
    /// <param name="sender"> メジャーイベント発生オブジェクトクエリー（NSToolbarItemGroup型）  </param>
    /// <param name="e">      マイナーイベント発生オブジェクTクエリー（NSObject型）             </param>
    public void HandleListViewDoubleClicked(object sender, ItemClickEventArgs e)
    {
        // GetType().Name gives the runtime type name and frame 0 is this method, so the output
        // reads like "MainWindow#HandleListViewDoubleClicked"; Debug.WriteLine is conditional on
        // the DEBUG symbol, so release builds drop the call.
        System.Diagnostics.Debug.WriteLine($"{GetType().Name}#{new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().Name}");
    }

    /// <summary>
    /// Taken only in setTreeViewSelectedDirectory, around the lazy creation of the static
    /// CtmListView data sources.
    /// </summary>
    private object _lockd = new object();

    /// <summary> ブラウザーのCtmListView（左下）での選択状態が変更された際のイベント処理 </summary>
    /// <param name="sender"> メジャーイベント発生オブジェクトクエリー（NSToolbarItemGroup型）  </param>
    /// <param name="e">      マイナーイベント発生オブジェクTクエリー（NSObject型）             </param>
    public void HandleListViewSelectionChanged(object sender, EventArgs e)
    {

    }

    public void UpdateMainItemInfo()
    {

    }

    public void UpdateReviewWindowRotate(CtmListViewItem item, ReviewWindow.enumRotateActionType eRotateActionType)
    {

    }

    /// <summary> ブラウザーのCtmListView（左下）でリサイズされた際の処理 </summary>
    /// <param name="sender">メジャーイベント発生オブジェクトクエリー（CtmListView型） </param>
	/// <param name="e">マイナーイベント発生オブジェクトクエリー（NSObject型）          </param>
    public void HandleListViewOnResize(object sender, EventArgs e)
    {

    }

    public void SlideShow(NSObject sender)
    {

    }

    public void HandleRequestedQuit(object sender, EventArgs e)
    {
    }

    /// <summary> 編集メニュー＞全てを選択 </summary>
    /// <param name="sender"> メジャーイベント発生オブジェクトクエリー（NSToolbarItemGroup型）  </param>
    public void SelectAllItems(NSObject sender)
    {

    }

    /// <summary> 編集メニュー＞マーク付きを選択 </summary>
    /// <param name="sender"> メジャーイベント発生オブジェクトクエリー（NSToolbarItemGroup型）  </param>
    public void SelectMarkItems(NSObject sender)
    {

    }

    /// <summary> 編集メニュー＞モノクロを選択 </summary>
    /// <param name="sender"> メジャーイベント発生オブジェクトクエリー（NSToolbarItemGroup型）  </param>
    public void SelectBWItems(NSObject sender)
    {

    }


    /// <summary> 編集メニュー＞ロック付きを選択 </summary>
    /// <param name="sender"> メジャーイベント発生オブジェクトクエリー（NSToolbarItemGroup型）  </param>
    public void SelectLockItems(NSObject sender)
    {

    }

    /// <summary> 編集メニュー＞フリーを選択 </summary>
    /// <param name="sender"> メジャーイベント発生オブジェクトクエリー（NSToolbarItemGroup型）  </param>
    public void SelectFreeItems(NSObject sender)
    {

    }

    /// <summary> 編集メニュー＞反転を選択 / 反転した選択状態に変更 / 現在の選択を反転し、何も選択されていないファイルをすべて選択します。 </summary>
    /// <param name="sender"> メジャーイベント発生オブジェクトクエリー（NSToolbarItemGroup型）  </param>
    public void SelectInvertItems(NSObject sender)
    {

    }

    /// <summary> 編集メニュー＞ロック / ロック機能 / 選択ファイルをプロテクトする機能 / ロック(する) </summary>
    /// <param name="sender"> メジャーイベント発生オブジェクトクエリー（NSToolbarItemGroup型）  </param>
    private void LockFiles(NSObject sender)
    {

    }

    /// <summary> 編集メニュー＞Delete / ファイルを削除する / Delete(selected) </summary>
    /// <param name="sender"> メジャーイベント発生オブジェクトクエリー（NSToolbarItemGroup型）  </param>
    public void Delete(NSObject sender)
    {

    }

    /// <summary> ファイル＞名前の変更 </summary>
    /// <param name="sender"> メジャーイベント発生オブジェクトクエリー（NSToolbarItemGroup型）  </param>
    public void RenameFile(NSObject sender)
    {

    }
    public void ChangeFileNames(NSObject sender)
    {
    }


    /// <summary>
    /// The Action attribute exports the method under the given Objective-C selector, so native menu
    /// items can target it by that name.
    /// </summary>
    [Action("whiteBalance:")]
    private void WhiteBalance(NSObject sender)
    {

    }


    [Action("colorMode:")]
    private void ColorMode(NSObject sender)
    {

    }

    [Action("noiseReduction:")]
    private void noiseReduction(NSObject sender)
    {

    }



    public void BatchSetting()
    {

    }

    private void Rate0(NSObject sender)
    {
        // A non-null AccessibilityHint overrides the fixed level, so a sender whose hint is "3"
        // sets rate 3 even through Rate0. int.Parse throws FormatException on a non-numeric hint
        // and OverflowException on one out of int range, and no range check comes before SetRate.
        // Rate1 to rate5 follow the same pattern with their own defaults.
        if (sender.AccessibilityHint == null)
            SetRate(0);
        else
            SetRate(int.Parse(sender.AccessibilityHint));
    }

    private void Rate1(NSObject sender)
    {
        if (sender.AccessibilityHint == null)
            SetRate(1);
        else
            SetRate(int.Parse(sender.AccessibilityHint));
    }

    private void Rate2(NSObject sender)
    {
        if (sender.AccessibilityHint == null)
            SetRate(2);
        else
            SetRate(int.Parse(sender.AccessibilityHint));
    }

    private void Rate3(NSObject sender)
    {
        if (sender.AccessibilityHint == null)
            SetRate(3);
        else
            SetRate(int.Parse(sender.AccessibilityHint));
    }

    private void rate4(NSObject sender)
    {
        if (sender.AccessibilityHint == null)
            SetRate(4);
        else
            SetRate(int.Parse(sender.AccessibilityHint));
    }

    /// <summary>
    /// Of the six rate-level handlers, only this one is exported under a selector.
    /// </summary>
    [Action("rate5:")]
    private void rate5(NSObject sender)
    {
        if (sender.AccessibilityHint == null)
            SetRate(5);
        else
            SetRate(int.Parse(sender.AccessibilityHint));
    }

    private void Color0(NSObject sender)
    {
        // Same hint rule as the rate handlers: the hint overrides the fixed label index, and a
        // non-numeric hint throws before SetColorLabel is reached. Color1 to Color5 follow the
        // same pattern with their own defaults.
        if (sender.AccessibilityHint == null)
            SetColorLabel(0);
        else
            SetColorLabel(int.Parse(sender.AccessibilityHint));
    }

    private void Color1(NSObject sender)
    {
        if (sender.AccessibilityHint == null)
            SetColorLabel(1);
        else
            SetColorLabel(int.Parse(sender.AccessibilityHint));
    }

    private void Color2(NSObject sender)
    {
        if (sender.AccessibilityHint == null)
            SetColorLabel(2);
        else
            SetColorLabel(int.Parse(sender.AccessibilityHint));
    }

    private void Color3(NSObject sender)
    {
        if (sender.AccessibilityHint == null)
            SetColorLabel(3);
        else
            SetColorLabel(int.Parse(sender.AccessibilityHint));
    }

    private void Color4(NSObject sender)
    {
        if (sender.AccessibilityHint == null)
            SetColorLabel(4);
        else
            SetColorLabel(int.Parse(sender.AccessibilityHint));
    }

    private void Color5(NSObject sender)
    {
        if (sender.AccessibilityHint == null)
            SetColorLabel(5);
        else
            SetColorLabel(int.Parse(sender.AccessibilityHint));
    }

    [Action("color:")]
    private void Color_(NSObject sender)
    {
        // Toggles instead of setting; with no hint it toggles label 0, and otherwise it toggles
        // the parsed hint value.
        if (sender.AccessibilityHint == null)
            ToggleColorLabel(0);
        else
            ToggleColorLabel(int.Parse(sender.AccessibilityHint));
    }


    [Action("rate:")]
    private void Rate(NSObject sender)
    {
        // The toggle counterpart for rates; a null hint toggles 0.
        if (sender.AccessibilityHint == null)
            ToggleRate(0);
        else
            ToggleRate(int.Parse(sender.AccessibilityHint));
    }


    public void DisplayThumbnailMode(int tag)
    {

    }


    public void ThumbnailSize(int tag)
    {

    }


    public void DisplayMode(NSObject sender)
    {

    }


    public void DisplayExtension(NSObject sender)
    {

    }


    public void DisplayProperties(NSObject sender)
    {

    }


    public void DisplayOrderBy(SortColumn tag)
    {

    }


    public void ToggleSortOrder(NSObject sender)
    {

    }


    public void Refresh(NSObject sender)
    {

    }


    private void CallAppDelegate(string selector)
    {

    }


    /// <summary> "Refresh"or"DisplayBy"イベント処理 </summary>
    /// <remarks> RefreshボタンまたはメニューバーのDisplayByをクリックした時の処理を行う。  </remarks>
    public void UpdateDisplayFilter()
    {

    }

    public void UpdateDisplayItemsIfNeeded(string currentFolder)
    {

    }

    /// <summary> Sort Viewの時に，カテゴリで並び替えるとフリーズする時があったので応提</summary>
    /// <remarks> Sort Viewの時に，カテゴリで並び替えるとフリーズすることがあったので </remarks>
    public void UpdateDisplayItems(bool bSelectedClear = false)
    {

    }


    /// <summary> プリインインポート結果取得完了イベントハンドラ </summary>
    /// <param name="sender"> イベント送信オブジェクト    </param>
    /// <param name="e">      イベントハンドラのデータ    </param>   
    private void HandleFinishProgressMakeCtmListViewItem(object sender, EventArgs e)
    {

    }

    private void updateCtmListView4PreInputImages()
    {

    }

    public void StartUpdateCtmListView4PreInputImages()
    {

    }
    public void StopUpdateCtmListView4PreInputImages()
    {

    }

    /// <summary> プリ登録済み画像 </summary>
    public void getPreInputImages(bool select = false)
    {

    }



    public void UpdateListViewThumbnail()
    {

    }


    /// <summary> アドレス＞'Increment' / Incrementメニュー⇒ サムネイルサイズ更新メニュー用 </summary>
    public void ValidateMenuItem(UICommand anItem)
    {

    }

    public void showLensUpdateDialog(LanveNor.Manager.DownloadManager.DownloadManager downloadManager)
    {
        // The UI-thread work is started and its task discarded, so the method returns at once and
        // any exception inside is not observed here. The queued work resets the current path to
        // DOCUMENT_PATH and rebuilds the tree with bAppExec set to true.
        _ = Dispatcher.DispatchAsync(async () =>
        {
            // Assigned before the rebuild is queued, so setTreeViewSelectedDirectory walks up from
            // the document path.
            _fileManager.currentFullPath = PreferenceDefine.DOCUMENT_PATH;
            setTreeViewSelectedDirectory(true);
        });

    }
    #endregion

    /// <summary> 環境設定開くメソッド </summary>
    private void openPreference()
    {
    }


    /// <summary> アプリ起動時にいきなりサムネ表示すると激重くなるの防ぐため、アプリ起動後バックで動作させる </summary>
    public void appAndLensUpdate_1st()
    {
        // isExistUpdateSwitch reports the kind of update through its out parameter. Nothing
        // happens when it returns false, and any UpdateType other than App or Lens falls through
        // the switch without action.
        if (_fileManager.isExistUpdateSwitch(out FileManager.UpdateType updateType))
        {              
            switch (updateType)
            {
                case FileManager.UpdateType.App:
                    // Each case builds a DownloadManager of the matching DownloadType and hands it
                    // to the same dialog method.
                    var downloadManager = new DownloadManager(DownloadType.App);
                    showLensUpdateDialog(downloadManager);
                    break;
                case FileManager.UpdateType.Lens:
                    downloadManager = new DownloadManager(DownloadType.Lens);
                    showLensUpdateDialog(downloadManager);
                    break;
            }
        }
    }


    public void InitAfterAppExec()
    {
        // Does the same registration as OnAppearing; because Initialize removes before it adds,
        // calling both leaves Ok_Click attached once.
        Initialize();
    }

    /// <summary> ツリービューに選択されているディレクトリを設定する </summary>
    private void setTreeViewSelectedDirectory(bool bAppExec = false)
    {
        // The whole rebuild runs on folderTreeView's dispatcher. An exception at any step is
        // caught at the end and logged through _fileManager.debug, and the steps after it are
        // skipped.
        this.folderTreeView.Dispatcher.Dispatch(() =>
        {
            try
            {
                // Counts the entries collected in the upward walk; the second pass then uses it to
                // number the final list.
                int itemCount = 0;
                var itemPath = _fileManager.CurrentFullPath;
                _fileManager.debug($"itemPath {itemPath}");
                ObservableCollection<TitledFolderTreeData> tempList = new();
                // Walks up from the current path and adds one entry per level. It stops at the
                // bare separator, at an empty string, on a match with initialPath, or when a cut
                // no longer shortens the path.
                while (itemPath != StringConstants.PATH_SEPARATOR &&
                      !string.IsNullOrEmpty(itemPath))
                {
                    var dirInfo = new DirectoryInfo(itemPath);

                    itemCount++;
                    int idInt = itemCount;
                    var id = idInt.ToString();
                    var name = dirInfo.Name;
                    var path = itemPath;
                    var date = dirInfo.LastWriteTime;
                    // The id is the 1-based walk position, so the deepest folder gets "1".
                    tempList.Add(TitledFolderTreeData.MakeTreeData(id, name, path, date));

                    var prevPath = itemPath;
                    // With '/' as the separator, "/ab/cd/" trims to "/ab/cd", whose last separator
                    // is at index 3; adding 2 keeps 5 characters, "/ab/c", one character past the
                    // parent folder.
                    itemPath = itemPath.Substring(0, itemPath.TrimEnd(StringConstants.PATH_SEPARATOR_CHAR).LastIndexOf(StringConstants.PATH_SEPARATOR_CHAR) + 2);
                    // initialPath is compared with this intermediate value, one character past the
                    // parent. On a match, one more entry with the next id is added and the walk
                    // ends. The break sits inside the try, so if building that entry throws, the
                    // exception is logged and the walk goes on.
                    if (itemPath == initialPath && initialPath!= StringConstants.PATH_SEPARATOR)
                    {
                        try
                        {
                            var dirInfo1 = new DirectoryInfo(initialPath);
                            idInt = idInt + 1;
                            var id1 = idInt.ToString();
                            var name1 = dirInfo1.Name;
                            var path1 = itemPath;
                            var date1 = dirInfo1.LastWriteTime;
                            tempList.Add(TitledFolderTreeData.MakeTreeData(id1, name1, path1, date1));
                            break;
                        }
                        catch (Exception e)
                        {
                            _fileManager.debug($"{e}");
                        }
                    }

                    // Stops when the cut leaves the path unchanged. For example, "/ab/c" keeps
                    // index 3 plus 2, which is 5 characters, giving back "/ab/c", so without this
                    // check the loop would never end.
                    if (itemPath == prevPath)
                        break;

                    // Drops the extra character, turning "/ab/c" into the parent "/ab/". The next
                    // step gives "/a" and then "/", which ends the loop, so "/ab/cd/" yields
                    // "/ab/cd/" and "/ab/" and the root itself is never added.
                    itemPath = itemPath.Substring(0, itemPath.Length - 1);
                }
                    
                

                // Reverses the walk by popping from the end of tempList, so tempList2 runs from
                // the topmost collected folder down to the current one. Ids continue upward from
                // the final itemCount: in the "/ab/cd/" trace, "/ab/" gets "2" and "/ab/cd/" gets
                // "3". Name and date are read again from the stored fullPath.
                ObservableCollection<TitledFolderTreeData> tempList2 = new();
                    while (tempList.Count() > 0)
                    {
                        var count = tempList.Count();
                        var itemInx = tempList[count - 1];
                        var itemPathX = itemInx.fullPath;
                        _fileManager.debug($"itemPath {itemPathX}");
                        var dirInfo = new DirectoryInfo(itemPathX);


                        int idInt = itemCount;
                        var id = idInt.ToString();
                        var name = dirInfo.Name;
                        var path = itemPathX;
                        var date = dirInfo.LastWriteTime;

                        tempList2.Add(TitledFolderTreeData.MakeTreeData(id, name, path, date));
                        itemCount++;
                        tempList.RemoveAt(count - 1);
                    }

                // The source is replaced as a whole and then the selection is set. itemPath now
                // holds its value from the end of the walk, and FirstOrDefault gives null when no
                // entry's fullPath equals it, which leaves nothing selected.
                FolderTreeDataSource = tempList2;
                folderTreeView.SelectedItem = tempList2?.FirstOrDefault(x =>itemPath == x.fullPath);
                folderTreeView.UpdateLayout();



                lock (_lockd)
                {
                    // The delay list is created here, inside the lock. tempDataSourceNoFilter is
                    // assigned later by the queued dispatcher callback, which runs after the lock
                    // has been released.
                    if (CtmListView.tempDataSourceDelay == null) CtmListView.tempDataSourceDelay = new List<CtmListViewItem>();
                    if (CtmListView.tempDataSourceNoFilter == null)
                    {
                        _ = Dispatcher.DispatchAsync(async () =>
                        {
                            // Built from the current path, with bAppExec passed through, so a
                            // rebuild started by showLensUpdateDialog passes true.
                            CtmListView.tempDataSourceNoFilter =
                                new CtmListViewItemSource(_fileManager.CurrentFullPath, bAppExec);//CurrentFileName
                        });
                    }
                }
            }
            catch (Exception e)
            {
                _fileManager.debug($"{e}");
            }
        });
    }

    /// <summary> 変更前のプレビュー画像確認  </summary>
    public void preUpdateStatus()
    {
        
    }

    public void updateAppStatus()
    {
        
    }

    public void updateLensStatus()
    {
        
    }

    public void UpdateToolStripEnabled()
    {
    }

    public void closePreference()
    {
    }

    public void Copy(NSObject sender)
    {
    }

    public void Cut(NSObject sender)
    {
    }

    public void Paste(NSObject sender)
    {
    }

    public void pictBoxZoomMwCmbBox(E_ZOOM_SIZE eZoom)
    {
    }

    public void pictBoxMainAndSub(E_ZOOM_SIZE eZoom, bool bSetCompareImageIfNeeded = true, bool scrollAfterZoom = true)
    {
    }

    public void pictBoxFitIn()
    {
    }

    [Action("onDidMount:")]
    private void OnDidMount(NSNotification notification)
    {
    }

    private void OnDidUnmount(NSNotification notification)
    {
    }

    private void HandleKeyDelete(object sender, EventArgs e)
    {
    }

    private void HandleDragFileCopy(List<string> srcFileList, string dstFolder)
    {
    }

    private void HandleDragFileMove(List<string> srcFileList, string dstFolder)
    {
    }

    private void HandleDragDirMove(string srcFolder, string dstFolder)
    {
    }

    private void HandleDragDirCopy(string srcFolder, string dstFolder)
    {
    }

    public void FuncFileWatch()
    {
    }

    private void saveExecInfo(string lastDirName)
    {
    }

    private void debugWatchLog(int level, string message)
    {
    }

    private void timerDelayStart_Tick(NSObject sender)
    {
    }

    private void runFileConverter()
    {
    }

    public void HandleCmbTreeUpperChanged(object sender, EventArgs e)
    {
    }

    public void SetSplitViewForCompareMode(E_IMAGECOMPARE_MODE eImageCompareMode)
    {
    }

    public void SetEnableEditButton(bool bStatus)
    {
    }

    public void SetEnableLockButton(bool bStatus)
    {
    }

    private void setSplitterPositionOfMainWindow(E_IMAGECOMPARE_MODE eImageCompareMode)
    {
    }



    #region window操作系

    /// <summary>
    /// DidBecomeKeyEvent (ファイルを閉じるダイアログが定期的に起動する事象わからず、Application.DidBecomeActiveもダメ)
    /// </summary>
    public void DidBecomeKey(NSNotification notification)
    {
        // TriggerEvent fires only when MainWindowDatFile exists on disk; otherwise activation just
        // restores the two flags.
        if (File.Exists(_fileManager.MainWindowDatFile))
        {
            TriggerEvent();
        }


        // Both flags are set on activation, and DidResignKey clears them again.
        _isActive = true;
        _handleReviewWhenChange = true;

        // Every activation asks _commonMethods to delete files from the processimages folder.
        _commonMethods.DeleteFileFromProcessimagesFolder();

    }



    /// <summary>
    /// DidResignKeyEvent
    /// </summary>
    public void DidResignKey(NSNotification notification)
    {
        // Order matters here: _isActive is cleared first, then the review window pushes its rate
        // and state into the list view while _handleReviewWhenChange is still true, then that flag
        // is cleared, and only after that are the file list and the model updated.
        _isActive = false;
        _reviewWindow.ReflectRateAndStateToListView();
        _handleReviewWhenChange = false;
        updateSetOfFilelistAndFileInModel();
    }

    /// <summary>
    /// リサイズイベント
    /// </summary>
    public void DidResize(NSNotification notification)
    {
        // Every resize notification goes straight to resizeMainWindow.
        resizeMainWindow();
    }

    /// <summary>
    /// リサイズイベント
    /// </summary>
    public void WillStartLiveResize(NSNotification notification)
    {
        // preUpdateStatus runs on a thread-pool thread and is not awaited, so this handler returns
        // before it finishes and its exceptions are not observed. Any UI work inside it has to be
        // dispatched.
        Task.Run(() =>
        {
            preUpdateStatus();
        });
    }
    public void DidEndLiveResize(NSNotification notification)
    {
    }
    /// <summary> ウィンドウが閉じた時のスライドショーウィンドウを閉じる </summary>
    /// <param name="sender"> window for review </param>
    public void WindowWillClose(NSObject sender)
    {
        // The review window is disposed first; after that the static list caches are dropped, so
        // the next setTreeViewSelectedDirectory creates them again.
        _reviewWindow.Dispose();

        if (CtmListView.tempDataSourceDelay != null)
        {
            // The list is cleared before the field is set to null, so any other holder of the same
            // list instance also sees it empty.
            CtmListView.tempDataSourceDelay.Clear();
            CtmListView.tempDataSourceDelay = null;
        }
        if (CtmListView.tempDataSourceNoFilter != null)
        {
            CtmListView.tempDataSourceNoFilter = null;
        }
    }

    #endregion

    /// <summary> ファイルコピー・ファイル移動・フォルダの上書きコピー終了イベントハンドラ </summary>
    /// <param name="sender"> イベント送信オブジェクト                              </param>
    /// <param name="e">      イベントハンドラのデータ                              </param>   
    private async void HandleFinishProgressDialog(object sender, EventArgs e)
    {

    }

    private async void makeNewFolderFunc()
    {
        // Stays EMPTY_STRING unless makeNewFolder's callback assigns a path; the comparison below
        // uses that to tell whether a folder was made.
        string dstPath = StringConstants.EMPTY_STRING;

        // Awaited, so the callback has set dstPath before the check. Being async void, this method
        // passes its exceptions to the synchronization context and not to a caller.
        await FileManageMethods.makeNewFolder(twindowDelegate, stPath => dstPath = stPath);

        if (!dstPath.Equals(StringConstants.EMPTY_STRING))
        {
            // Drops the unfiltered list cache, so listing the new folder builds a fresh one.
            CtmListView.tempDataSourceNoFilter = null;

            //初期化 for 新規に作成した場合
            BrowserMethods.beforeNum = -1;

            //Treeview更新 --> Browser表示更新
            await Dispatcher.DispatchAsync(async () =>
            {
                // Runs on the dispatcher and is awaited, so the method finishes only after
                // HandleToolbarMoveItem has handled dstPath with _cmdGo.
                await HandleToolbarMoveItem(dstPath, _cmdGo);
            });
            return;
        }
    }

    private void updateCurrentTreeView()
    {

    }

    private void updateParentTreeView()
    {

    }

    public void updateTreeView(NSObject obj)
    {

    }

    public void UpdateTreeUpper(string strPath)
    {
    }

    private void updateCurrentListView()
    {

    }

    /// <summary> ファイルコピー用補助機能 </summary>
    /// <remarks> 貼り付け対象のパスにフォルダが存在するかdirectory.exists()で調べたらゆっくり処理待ちしてくれるが  </remarks>
    private async void CopyFunc(string[] fileStrings, bool isCopyOrCut, bool isDirectory)
    {

    }


    /// <summary> ファイル貼り付け補助機能 </summary>
    /// <remarks> コピー・カット時は、貼り付け先用particltList               </remarks>
    private async void PasteFunc()
    {

    }
    private async void pasteFolderFunc(string sourceDirName, string destDirName, enumCopyCutType eCopyCutType)
    {

    }

    /// <summary> フォルダーのディレクトリを作成  </summary>
    /// <param name="dstpath">       作成予定のフォルダパス  </param>
    /// <param name="attributePath ">作成対象の元になるフォルダパス </param>
    private void MakeDirectory(string dstpath, string attributePath)
    {

    }

    /// <summary> ファイルコピー・カット機能 </summary>
    /// <remarks> 貼り付け対象のパスにフォルダが存在するかdirectory.exists()で調べたらゆっくり処理待ちしてくれるが  </remarks>
    public static void ContextMenuCopyFile(string sourceDirName, string destDirName)
    {

    }


    public void copyDirectory(string sourceDirName, string destDirName, List<string> copyDestFileList, List<string> copyDestDirList)
    {
    }


    /// <summary> ファイル移動機能 </summary>
    private async void moveDirectory(string sourceDirName, string destDirName)
    {

    }

    /// <summary> ファイル削除機能 </summary>
    public static async void ContextMenuDeleteFile(string stFilePath)
    {

    }

    private async void deleteFolderFunc()
    {
  
    }


    #region MyBox操作系SetRMU

    private void HandleStepValueChangedMw(object sender, EventArgs e)
    {
    }

    /// <summary> メインビューの倍率が変更された際の処理 </summary>
    private void HandleMagnificationChangedMw(object sender, EventArgs e)
    {
    }

    private void HandlePictureBoxOneClicked(object sender, PictClickEventArgs e)
    {
    }

    private void HandleDispRectChanged4Mw(object sender, DispRectUpdatedEventArgs e)
    {
    }

    private void HandleDispRectChanged4Sub(object sender, DispRectUpdatedEventArgs e)
    {
    }

    #endregion
    #region mainwindow操作系
    #region メイン画像表示系

    private void HandlePictDragged(object sender, PictDraggedEventArgs e)
    {

    }

    private void ZoomPictBox(int iValue)
    {

    }

    private void ZoomPictBoxCmb(E_ZOOM_SIZE size, bool scrollAfterZoom = true)
    {

    }


    private void ZoomPictBoxSubCmb(E_ZOOM_SIZE size, bool scrollAfterZoom = true)
    {

    }

    private void ActionFitIn()
    {

    }
    #endregion
    #region メイン画像表示系 の　比較画像(SUB画像)
    private void ZoomPictBoxForSubWindow(int iValue)
    {
    }

    private void ActionFitInForSubWindow()
    {
    }
    #endregion
    #endregion

    private void HandleToggleDispThumb(E_DISP_THUMB_STATUS eDispThumbStatus)
    {

    }

    private void HandleToggleImageCompare(object sender, EventArgs e)
    {

    }
    private void HandleToggleImageCompareSync(object sender, EventArgs e)
    {

    }
    /// <summary>
    /// Moves the compare splitter through positions derived from the list layout width W: 0, W/3-4,
    /// W/2, 2W/3-4 and W. With W = 900 these are 0, 296, 450, 596 and 900. Width is a double, so
    /// the divisions are not truncated.
    /// </summary>
    public void HandleCompareOverrapChangeButton(object sender, EventArgs e)
    {
        if (_m_imageCompareSyncMode == true)
        {
            // State 4 wraps to 0 and puts the splitter at 0 without advancing the button Tag.
            if (_splitterviewState == 4)
            {
                setValue(ref _splitterviewState, 0);
                mxsplChangeDisp.AxPosition = 0;
            }
            else
            {
                // The state goes up by one per click, cast back to ushort after int arithmetic,
                // while the Tag advances 0→1→2→3→4→0 and chooses the position. Because the two
                // wrap separately, starting from state 0 and Tag 0, four clicks give 0, 296, 450
                // and 596, the fifth resets to 0 with the Tag left at 4, and the sixth gives 900
                // and sets the Tag back to 0.
                setValue(ref _splitterviewState, (ushort)(_splitterviewState + 1));
                switch (_compOverrollChangeMwBtn.Tag)
                {
                    case 0:
                        mxsplChangeDisp.AxPosition = 0;
                        update_btn_tag(_compOverrollChangeMwBtn, 1);
                        break;
                    case 1:
                        mxsplChangeDisp.AxPosition = mxAbsoluteLayoutForList.Width / 3 - 4;
                        update_btn_tag(_compOverrollChangeMwBtn, 2);
                        break;
                    case 2:
                        mxsplChangeDisp.AxPosition = mxAbsoluteLayoutForList.Width / 2;
                        update_btn_tag(_compOverrollChangeMwBtn, 3);
                        break;
                    case 3:
                        mxsplChangeDisp.AxPosition = mxAbsoluteLayoutForList.Width / 3 * 2 - 4;
                        update_btn_tag(_compOverrollChangeMwBtn, 4);
                        break;
                    case 4:
                        mxsplChangeDisp.AxPosition = mxAbsoluteLayoutForList.Width;
                        update_btn_tag(_compOverrollChangeMwBtn, 0);
                        break;

                }

            }
        }
        else
        {
            // The unsynced branch uses the same wrap at state 4, but otherwise leaves
            // _splitterviewState as it is and only advances the sub button's Tag.
            if (_splitterviewState == 4)
            {
                setValue(ref _splitterviewState, 0);
                mxsplChangeDisp.AxPosition = 0;
            }
            else
            {
                switch (_compOverrollChangeSubBtn.Tag)
                {
                    case 0:
                        // In states 1 and 3 the sequence runs mirrored, 0, 2W/3-4, W/2, W/3-4, 0;
                        // in other states it runs W, W/3-4, W/2, 2W/3-4, W. With W = 900 the
                        // mirrored run is 0, 596, 450, 296, 0.
                        if (_splitterviewState == 1 ||
                            _splitterviewState == 3)
                            mxsplChangeDisp.AxPosition = 0;
                        else
                            mxsplChangeDisp.AxPosition = mxAbsoluteLayoutForList.Width;
                        update_btn_tag(_compOverrollChangeSubBtn, 1);
                        break;
                    case 1:
                        if (_splitterviewState == 1 ||
                            _splitterviewState == 3)
                            mxsplChangeDisp.AxPosition = mxAbsoluteLayoutForList.Width / 3 * 2 - 4;
                        else
                            mxsplChangeDisp.AxPosition = mxAbsoluteLayoutForList.Width / 3 - 4;
                        update_btn_tag(_compOverrollChangeSubBtn, 2);
                        break;
                    case 2:
                        // Both branches give W/2, so the middle step is the same in every state.
                        if (_splitterviewState == 1 ||
                            _splitterviewState == 3)
                            mxsplChangeDisp.AxPosition = mxAbsoluteLayoutForList.Width / 2;
                        else
                            mxsplChangeDisp.AxPosition = mxAbsoluteLayoutForList.Width / 2;
                        update_btn_tag(_compOverrollChangeSubBtn, 3);
                        break;
                    case 3:
                        if (_splitterviewState == 1 ||
                            _splitterviewState == 3)
                            mxsplChangeDisp.AxPosition = mxAbsoluteLayoutForList.Width / 3 - 4;
                        else
                            mxsplChangeDisp.AxPosition = mxAbsoluteLayoutForList.Width / 3 * 2 - 4;
                        update_btn_tag(_compOverrollChangeSubBtn, 4);
                        break;
                    case 4:
                        if (_splitterviewState == 1 ||
                            _splitterviewState == 3)
                            mxsplChangeDisp.AxPosition = 0;
                        else
                            mxsplChangeDisp.AxPosition = mxAbsoluteLayoutForList.Width;
                        update_btn_tag(_compOverrollChangeSubBtn, 0);
                        break;

                }
            }
        }
    }
    private void setEnabledFrmToolStripBottom(bool bEnableFlag)
    {

    }

    private void initImage()
    {

    }

    private void setErrorInfoToPictureBox(string message)
    {
    }

    /// <summary> QuicCheckBoxMenuItem.Click時の動作 </summary>
    private void setSplitterPositionOfQuickCheck()
    {

    }


    #region リスト編集操作
    public void ActionCutListView()
    {
        // Takes the current list selection from BrowserMethods; an empty selection leads to no cut
        // and only the menu-point or paste-button step below.
        IList<CtmListViewItem> sourceItemList = BrowserMethods.getSelectedItems();
        List<string> fileNameList = new List<string>();
        List<string> dirNameList = new List<string>();
        foreach (CtmListViewItem item in sourceItemList)
        {
            string path = item.path;
            // Skips items with a null or empty path. The rest are kept when the flag at INDEX_FILE
            // is '1', '9' or 'i', or the flag at INDEX_DIRECTORY is '1'. file1 is indexed
            // directly, so it must reach both indexes.
            if(path == null || 0 == path.Length ||
                ( item.file1[StringConstants.INDEX_FILE] != '1' &&
                    item.file1[StringConstants.INDEX_FILE] != '9' &&
                    item.file1[StringConstants.INDEX_FILE] != 'i' && //If cut throuh context menu, empty block icon(file no exist) may be selected
                    item.file1[StringConstants.INDEX_DIRECTORY] != '1' ))
                continue;

            //フォルダーを取得
            if (item.file1[StringConstants.INDEX_DIRECTORY] == '1')
            {
                // The directory flag is checked first, so an item flagged as both file and
                // directory goes only into the folder list.
                dirNameList.Add(path);
            }
            else
            {
                fileNameList.Add(path);
            }
        }
        // Folders are passed before files, each list only when it is non-empty, with true marking
        // a cut.
        if(dirNameList.Count > 0)
        {
            //フォルダペーストの場合
            onCopyFolder(dirNameList.ToArray(), true); //カット判定でフォルダを移動
        }
        if (fileNameList.Count > 0)
        {
            //ファイルペーストの場合
            onCopyFile(fileNameList.ToArray(), true); // カット判定でファイルを移動
        }

        // A pending menu point is used up here, so the next cut or copy starts without one, and
        // tbPaste is left as it was in that case.
        if (_menuPressedPoint != null)
        {
            _menuPressedPoint = null;
        }
        else
        {
            //メニューからの動作でなければ
            tbPaste.Dispatcher.Dispatch(() =>
            {
                tbPaste.IsEnabled = true;
            });
        }
    }

    /// <summary>
    /// ファイルコピーメソッド
    /// </summary>
    public void ActionCopyListView()
    {
        // Uses the same selection and filter rules as ActionCutListView.
        IList<CtmListViewItem> sourceItemList = BrowserMethods.getSelectedItems();
        List<string> fileNameList = new List<string>();
        List<string> dirNameList = new List<string>();
        foreach (CtmListViewItem item in sourceItemList)
        {
            string path = item.path;
            if (path == null || 0 == path.Length ||
                ( item.file1[StringConstants.INDEX_FILE] != '1' &&
                    item.file1[StringConstants.INDEX_FILE] != '9' &&
                    item.file1[StringConstants.INDEX_FILE] != 'i' && //If cut throuh context menu, empty block icon(file no exist) may be selected
                    item.file1[StringConstants.INDEX_DIRECTORY] != '1' ))
                continue;

            //フォルダーを取得
            if (item.file1[StringConstants.INDEX_DIRECTORY] == '1')
            {
                dirNameList.Add(path);
            }
            else
            {
                fileNameList.Add(path);
            }
        }

        // false marks a copy; otherwise the calls and their order match the cut path.
        if (dirNameList.Count > 0)
        {
            //フォルダペーストの場合
            onCopyFolder(dirNameList.ToArray(), false);
        }
        if (fileNameList.Count > 0)
        {
            //ファイルペーストの場合
            onCopyFile(fileNameList.ToArray(), false);
        }
        // The menu point and tbPaste are handled exactly as in ActionCutListView.
        if (_menuPressedPoint != null)
        {
            _menuPressedPoint = null;
        }
        else
        {
            //メニューからの動作でなければ
            tbPaste.Dispatcher.Dispatch(() =>
            {
                tbPaste.IsEnabled = true;
            });
        }
    }

    public void ActionPasteListView()
    {
        // PasteFunc is async void, so this returns before pasting finishes, and its exceptions do
        // not reach the caller.
        PasteFunc();
    }

    /// <summary> フォルダツリービュー上の選択ファイルフォルダを削除 </summary>
    public void ActionDeleteFolderTreeView()
    {
    }

    /// <summary> コンテキストメニューから"appname New Folder"選択時に動作する。 </summary>
    public void ActionNewFolderTreeView()
    {
    }

    /// <summary> ツリービューでCut選択時の動作</summary>
    public void ActionCutTreeView()
    {
    }

    /// <summary> ツリービューでCopy選択時の動作 </summary>
    public void ActionCopyTreeView()
    {
    }

    /// <summary> ツリービューでの右クリックメニューでPaste選択時の動作 </summary>
    public void ActionPasteTreeView()
    {
        // The tree-view paste uses the same PasteFunc as the list view, with the same
        // fire-and-forget behaviour.
        PasteFunc();
    }


    #endregion

    #region Protocol interface
    void OnProtocolAction1()
    {

    }

    void OnProtocolAction2()
    {

    }
    void OnProtocolAction3()
    {

    }

    void OnProtocolAction4()
    {

    }

    void OnProtocolAction5()
    {

    }

    void OnProtocolAction6()
    {

    }
    #endregion
    #region Private methods
    private async void OnBrowserTimer(NSTimer timer)
    {
    }
    private async void OnListViewTimer(NSTimer timer)
    {

    }


    #endregion

    /// <summary>
    /// Context-menu delegate for the list view; it holds the CtmListView it belongs to.
    /// </summary>
    public class CtmListViewMenuDelegate : UIContextMenuInteractionDelegate
    {
        /// <summary>
        /// Stays null until SetListView is called.
        /// </summary>
        private CtmListView _parent;

        public void SetListView(CtmListView pParent)
        {
            _parent = pParent;

        }
    }

    public class CtmTreeViewMenuDelegate : UIContextMenuInteractionDelegate
    {
        public CtmTreeViewMenuDelegate(DRALEZO.FolderTree.FolderTreeView parent, MyBox self, string path)
        {
        }
    }
}
