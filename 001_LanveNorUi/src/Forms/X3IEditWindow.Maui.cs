using Microsoft.Maui.Controls;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using PreferenceManager_MAUI;
using Dortanex.Common.PreferenceManager;
using Dortanex.Common.TreeNode;
using Dortanex.Common.MessageManager;
using LanveNor.Common;
using LanveNor.Core.Algorithm;
using LanveNor.Main.Conversion;
using LanveNor.Main.MainProcess;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.View;
using static LanveNor.Ui.Common.MessageStrings;
using System.Runtime.CompilerServices;
using System.Linq.Expressions;
using DownloadManager_MAUI;
using FileIOManager_MAUI;
using Foundation;
using UIKit;
using CoreGraphics;
using CoreFoundation;
using static LanveNor.Ui.Forms.X3IEditWindow;
using CoreImage;
using ObjCRuntime;
using static PreferenceManager_MAUI.PreferenceManagerForm;
using LanveNor.Ui.Android;
using LanveNor.Ui.Android.DialogForms;
using static LanveNor.Common.Common_MAUI;
using Microsoft.Maui.Platform;
using static Microsoft.Maui.ApplicationModel.Permissions;
using System.Collections.Concurrent;
using System.Runtime.Intrinsics.Arm;
using SkiaSharp;
using Microsoft.Maui.Controls.Shapes;
using System.Runtime;
using static LanveNor.Ui.Control.EnumDragSource;
using LanveNor.Ui.Forms;
using CoreAnimation;
using static LanveNor.Main.MainProcess.MainProcess_MAUI;
using Thumbview_MAUI;
using static IPC_MAUI.IPC_MAUI;
using Microsoft.Maui.Dispatching;

namespace LanveNor.Ui.Forms
{
    /// <summary>
    /// X3i編集ウィンドウ
    /// </summary>
    public partial class X3IEditWindow : ContentPage, IToolbarItemValidation, IWindowDelegate
    {
        /// <summary>
        /// コンテキスト メニュー・デリゲート
        /// </summary>
        public class CtmListViewXEMenuDelegate : UIContextMenuInteractionDelegate
        {
        }

        #region EventHandler

        /// <summary>
        /// プログレスダイヤログ終了イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HandleFinishProgressDialog(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="srcFileNameList"></param>
        /// <param name="dstPath"></param>
        /// <param name="eCopyCutType"></param>
        public void pasteFileFunc(List<string> srcFileNameList, string dstPath, enumCopyCutType eCopyCutType)
        {
        } // public void pasteFileFunc(List<string> srcFileNameList, string dstPath, enumCopyCutType eCopyCutType)end

        /// <summary>
        /// ディレクトリ構成設定ファイルを生成する
        /// </summary>
        private void makeNewFolderFunc()
        {

        } // private void makeNewFolderFunc()end

        /// <summary>
        /// TreeViewの更新
        /// </summary>
        private void updateCurrentTreeView()
        {

        } // private void updateCurrentTreeView()end

        /// <summary>
        /// TreeViewの更新
        /// </summary>
        private void updateParentTreeView()
        {

        } // private void updateParentTreeView()end

        /// <summary>
        /// TreeViewの更新
        /// </summary>
        /// <param name="obj"></param>
        public void updateTreeView(NSObject obj)
        {

        } // public void updateTreeView(NSObject obj)end

        /// <summary>
        /// TreeView更新(Main Thread)
        /// </summary>
        /// <param name="strPath"></param>
        public void UpdateTreeUpper(string strPath)
        {

        }  // public void UpdateTreeUpper(string strPath)end

        /// <summary>
        /// リスト表示の更新
        /// </summary>
        private void updateCurrentListView()
        {

        } // private void updateCurrentListView()end

        /// <summary>
        /// コピー・カットのイベント処理
        /// </summary>
        /// <param name="fileStrings"></param>
        /// <param name="isCopyOrCut"></param>
        /// <param name="isDirectory"></param>
        private void CopyFunc(string[] fileStrings, bool isCopyOrCut, bool isDirectory)
        {

        } // private void CopyFunc(string[] fileStrings, bool isCopyOrCut, bool isDirectory)end

        /// <summary>
        /// Paste処理
        /// </summary>
        private void PasteFunc()
        {

        } // private void PasteFunc()end

        /// <summary>
        /// フォルダデータの貼り付け処理
        /// </summary>
        /// <param name="sourceDirName"></param>
        /// <param name="destDirName"></param>
        /// <param name="eCopyCutType"></param>
        private void pasteFolderFunc(string sourceDirName, string destDirName, enumCopyCutType eCopyCutType)
        {
        } // private void pasteFolderFunc(string sourceDirName, string destDirName, enumCopyCutType eCopyCutType)end

        /// <summary>
        /// MessageCounter = copyMessageDirectoryCounter + 文字列連結用日時
        /// attributePath = 作成したフォルダのパス + フォルダのパース
        /// ユーザが作成したフォルダにフォルダプロパティファイルを作成する
        /// </summary>
        /// <param name="dstpath"></param>
        /// <param name="attributePath"></param>
        private void MakeDirectory(string dstpath, string attributePath)
        {

        } // private void MakeDirectory(string dstpath, string attributePath)

        /// <summary>
        /// XEウィンドウコンテキストのコピー
        /// X3Iファイルのダイレクトコピー　
        /// XEウィンドウ用
        /// </summary>
        /// <param name="sourceDirName"></param>
        /// <param name="destDirName"></param>
        public static void ContextMenuCopyFile(string sourceDirName, string destDirName)
        {
        } 

        // copyFileと重複しているのは、xwファイル連番
        /// <summary>
        /// XEウィンドウコンテキストのコピー
        /// X3Iファイルのディレクトリコピー　
        /// XEウィンドウ用
        /// </summary>
        /// <param name="sourceDirName"></param>
        /// <param name="destDirName"></param>
        /// <param name="copyDestFileList"></param>
        /// <param name="copyDestDirList"></param>
        public void copyDirectory(string sourceDirName, string destDirName, List<string> copyDestFileList, List<string> copyDestDirList)
        {

        } // public void copyDirectory(string sourceDirName, string destDirName, List<string> copyDestFileList, List<string> copyDestDirList)end

        /// <summary>
        /// 移動処理
        /// </summary>
        /// <param name="sourceDirName"></param>
        /// <param name="destDirName"></param>
        private void moveDirectory(string sourceDirName, string destDirName)
        {

        } // private void moveDirectory(string sourceDirName, string destDirName)

        /// <summary>
        /// XEウィンドウコンテキストの削除
        /// X3Iファイルの削除　
        /// XEウィンドウ用
        /// </summary>
        /// <param name="stFilePath"></param>
        public static void ContextMenuDeleteFile(string stFilePath)
        {

        } // ContextMenuDeleteFileend

        /// <summary>
        /// フォルダデータの削除処理
        /// </summary>
        private void deleteFolderFunc()
        {

        } // private void deleteFolderFunc()end

        #endregion

        private void HandleStepValueChangedXw(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// 倍率変更イベント(UpDown)発生時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HandleMagnificationChangedXw(object sender, EventArgs e)
        {

        }


        /// <summary>
        /// ドラッグによる画像移動ハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HandlePictDragged(object sender, PictDraggedEventArgs e)
        {

        } // private void HandlePictDragged(object sender, PictDraggedEventArgs e)
        #region EventHandler
        /// <summary>
        /// 倍率イベント発生時の処理
        /// </summary>
        /// <param name="iValue"></param>
        private void ZoomPictBox(int iValue)
        {


        } // private void ZoomPictBox(int iValue)end

        /// <summary>
        /// 倍率選択変更時の処理
        /// </summary>
        /// <param name="size"></param>
        private void ZoomPictBoxCmb(E_ZOOM_SIZE size)
        {

        } // private void ZoomPictBoxCmb(E_ZOOM_SIZE size)end

        /// <summary>
        /// Fit In実行時の処理
        /// </summary>
        private void ActionFitIn()
        {

        } // private void ActionFitIn()end

        /// <summary>
        /// Zoom In実行時の処理
        /// </summary>
        private void ActionZoom()
        {

        } // private void ActionZoom()end

        /// <summary>
        /// 表示の最大・最小ボタン
        /// </summary>
        /// <param name="eDispThumbStatus"></param>
        private void HandleToggleDispThumb(E_DISP_THUMB_STATUS eDispThumbStatus)
        {
        } // private void HandleToggleDispThumb(E_DISP_THUMB_STATUS eDispThumbStatus)end
        #endregion

        /// <summary>
        /// ツールバー Enable/Disable のトグル
        /// </summary>
        /// <param name="bEnableFlag"></param>
        private void setEnabledFrmToolStripBottom(bool bEnableFlag)
        {
        } // private void setEnabledFrmToolStripBottom(bool bEnableFlag)end
        /// <summary>
        /// 編集結果の取得
        /// </summary>
        private void initImage()
        {
            try
            {
                //mainImageの生成
                getEditImage(currentDisplayItemXw.imageFileInfo, ref mainImage, currentDisplayItemXw.imageFileInfoX3F);

                SetPictureBoxOne(mainImage);
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// 編集結果の取得
        /// </summary>
        /// <param name="imageFileInfo"></param>
        /// <param name="image"></param>
        /// <param name="imageFileInfoX3F"></param>
        private void getEditImage(ImageFileInfo imageFileInfo, ref SKImage image, ImageFileInfo imageFileInfoX3F)
        {
            // 画素数
            eImageImageCode mEImageCode = eImageImageCode.IIC_VGA;
            // 一時保存したサムネイルBitmap
            SKBitmap tmpThumbnailbitmap = TemporaryKeepController.getBitmapThumbnailInCache(imageFileInfo.FilePath);


            image = ToolKit.readImage(this.currentDisplayItemXw.imageFileInfo, mEImageCode, tmpThumbnailbitmap, imageFileInfo, imageFileInfoX3F);

        } // private void getEditImage(ImageFileInfo imageFileInfo, ref SKImage image, ImageFileInfo imageFileInfoX3F)



        /// <summary>
        /// サムネイル色温度算出コールバック
        /// </summary>
        /// <param name="cpInputImage"></param>
        /// <param name="cpLensInfo"></param>
        /// <param name="bmOutputImage"></param>
        /// <param name="rcInputImagePixel"></param>
        /// <param name="cpCamFile"></param>
        /// <param name="returnStatus"></param>
        /// <param name="param"></param>
        public void ImageEditEndCallBack(IntPtr cpInputImage, IntPtr cpLensInfo, SKBitmap bmOutputImage,
                                         stRECT rcInputImagePixel, IntPtr cpCamFile, int returnStatus,
                                         FuncImagePram param)
        {
            SKImage skAInputImage = SKImage.FromBitmap(bmOutputImage);



            // サムネイルの表示
            SetPictureBoxOne(skAInputImage);

        }

        // ADD-STR 2020/11/20 初期表示時に1/4サイズでアクティブ表示させる
        /// <summary>
        /// スプリッターの初期位置を設定
        /// （初期表示のみ）
        /// </summary>
        private void setSplitterPositionOfQuickCheck()
        {


        }
        // ADD-END 2020/11/20 初期表示時に1/4サイズでアクティブ表示させる
        /// <summary>
        /// 1×1のプレビューのイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HandlePictureBoxOneClicked(object sender, PictClickEventArgs e)
        {
        } // private void HandlePictureBoxOneClicked(object sender, PictClickEventArgs e)end

        /// <summary>
        /// Cutコンテキスト選択
        /// </summary>
        public void ActionCutListView()
        {
        } // public void ActionCutListView()

        /// <summary>
        /// Copyコンテキスト選択
        /// </summary>
        public void ActionCopyListView()
        {
        } // public void ActionCopyListView()

        /// <summary>
        /// Pasteコンテキスト選択
        /// </summary>
        public void ActionPasteListView()
        {

        } // public void ActionPasteListView()end

        /// <summary>
        /// フォルダ削除コンテキスト選択
        /// </summary>
        public void ActionDeleteFolderTreeView()
        {



        } // public void ActionDeleteFolderTreeView()end

        /// <summary>
        /// VIEWウィンドウ輝度調整(XEウィンドウ輝度調整メソッド)
        /// </summary>
        public bool AdjustBrightness
        {
            set
            {
            }
        }

        private bool bIgnoreRectChangeEvent = false;
        public bool isIgnoreRectChangeEvent
        {
            set
            {
                bIgnoreRectChangeEvent = value;
            }
        }

        private bool bReOpenedXeWindow = false;
        /// <summary>
        /// 再度XEウィンドウを開いたか
        /// </summary>
        public bool isReOpenedXeWindow
        {
            set
            {
                bReOpenedXeWindow = value;
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="item"></param>
        public X3IEditWindow(CtmListViewItem item)
        {
            //ウインドウ関連の初期化
            InitializeToolbarItems();
            InitializeComponent();
            SetupBackgrouondColors();

            //コントローラの初期化
            InitializeController();

            BindingContext = this;

            //MOD-STR MonitorSize対応 2020/11/20 一覧エリア
            SetupInnerSplitContents((ECharIconSize)PreferenceUtility.GetPreferenceInt32(RecordType.GENERAL, GeneralAttribute.SHOW_LIST_ICON, (int)ECharIconSize.ICON_SIZE_16));

            //XEウインドウ生成パラメータの初期化ここから

            //list（フォルダ等も含む）に対するインデックス
            int targetItemIdx = item == null ? 0 : item.ListIndex;
            imageFileInfoX3F = GetImageFileInfo(targetItemIdx);

            //フォルダアイテムダブルクリックの場合はmainWindowの選択中のファイルをとる
            if (item != null && item.IsDirectory)
            {
                imageFileInfoX3F = GetImageFileInfo(mainxw.listViewList.getSelectedPhotoListIndex());
            }
            //ダブルクリック以外（N-Upボタン等）の場合はcurrentDisplayItemXwの格納状態をチェック
            else if (currentDisplayItemXw != null && string.IsNullOrEmpty(currentDisplayItemXw.imageFileInfo.FileName) == false)
            {
                imageFileInfoX3F = currentDisplayItemXw.imageFileInfoX3F;
            }

            //処理回数初期化
            currentCalDone = 0;

            // XEウインドウ設定情報を読込
            nUpValueXw = PreferenceUtility.GetPreferenceInt32(RecordType.VIEWER_SETTING, ReviewAttribute.TARGET_DISPLAY_NUM, 1);
            lastReviewActiveRow = PreferenceUtility.GetPreferenceInt32(RecordType.VIEWER_SETTING, ReviewAttribute.ACTIVE_ROW, 0);
            lastReviewActiveCol = PreferenceUtility.GetPreferenceInt32(RecordType.VIEWER_SETTING, ReviewAttribute.ACTIVE_COL, 0);

            //現像モードを1x1以外から表示する場合はここで対処する
            int reviewTargetDisplayNum = PreferenceUtility.GetPreferenceInt32(RecordType.VIEWER_SETTING, ReviewAttribute.TARGET_DISPLAY_NUM, 1);
            if (reviewTargetDisplayNum != 1)
            {
                toolStripTop.Children.Cast<Microsoft.Maui.Controls.View>().ToList().ForEach(x => ((Grid)x).IsVisible = false);
                frmToolStripTop2_9.IsVisible = true;
            }

            //初期化終わり

            #region ファイルブラウザ

            // 情報取得が終了している場合は情報取得
            string lastReviewDir = this.currentReview.PictFilePath;
            
            isExecSplitterViewLayout = false;
            updateTreeView(null);
            try
            {
                initialFolder = lastReviewDir;

                setTreeViewSelectedDirectory();

                //ツールバー情報取得
                ControlCommonMethod.CreateComboBox(Common.ComboBoxType.POWER_LEVEL_FOR_INDIVIDUAL, toolStripComboBoxPowerCutTime);
                ControlCommonMethod.CreateComboBox(Common.ComboBoxType.MOVE_FOLDER, toolStripComboBoxMoveFolderRegist);
                ControlCommonMethod.CreateComboBox(Common.ComboBoxType.CLIPBOARD, toolStripComboBoxClipboard);

                //パレットの生成
                dockingPalette = new UndockableToolbar(toolStripWindowPalette);

                
            }
            catch (Exception ex)
            {
                MessageManager.WriteDebug(ex.Message);
            }

            #endregion


#if MACCATALYST

            nsOpenWindow.dortanexRecvInfo = dortanexRecvInfo;


            wndXw = item != null && item.IsDirectory;


            if (PreferenceManagerForm.AdjustBrightness) AdjustBrightness = false;        // 輝度調整

            windowReview.DidEndLiveResize += HandleViewDidEndLiveResize;

            if (PreferenceManagerForm.ImageRendererType == 0)
            {
                RenderToolButton.Title = Common_MAUI.GetLoaclizedString("Change to GPU Renderer");
                RenderToolButton.Image = ToolKit.LoadResourceImage("Resources/Static/Toolbar/GPUToolbarButton~dark.png");
                isCpuRenderer = false;
            }
            else
            {
                RenderToolButton.Title = Common_MAUI.GetLoaclizedString("Change to CPU Renderer");
                RenderToolButton.Image = ToolKit.LoadResourceImage("Resources/Static/Toolbar/CPUToolbarButton~dark.png");
                isCpuRenderer = true;
            }

#endif
            if (item != null && item.IsDirectory)
            {
                listViewList.CurrentDirectory = imageFileInfoX3F.Directory;
            }
            else
            {
                listViewList.CurrentDirectory = Path.GetDirectoryName(imageFileInfoX3F.FilePath);
            }

            UpdateDisplayItems();




            //currentDisplayItemXwを生成する必要がある

            //失敗した場合はxw起動できない
            if (currentDisplayItemXw == null)
            {
                throw new Exception("currentDisplayItemXw is null");
            }


            //--- X3F表示対応で項目が変更となっため追加
            imageFileInfo = GetImageFileInfo(targetItemIdx);
            currentDisplayItem = new ItemInfoEx(imageFileInfo);
            currentDisplayItem.Index = targetItemIdx;    // 初期化時（タイミング的に指定不可）のため
            currentDisplayItem.SortedItems = sortedItems;
            //---

            menuListViewList.Title = listViewList.CurrentDirectory;

            // 元画像取得　ここから　=================================
            initImage();

            //元画像取得　ここまで　=================================

            //ツールバー更新
            UpdateToolStripEnabled();

            if (imageFileInfoX3F.FilePath.EndsWith(".ModifiedJPEG", StringComparison.OrdinalIgnoreCase))
            {
                frmToolStripBottom.IsEnabled = false;
                frmToolStripTop.IsEnabled = false;
            }
        }

        /// <summary>
        /// 画面表示時の処理
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();

            setSplitterPositionOfQuickCheck();
        }
        
        void OnSizeChanged(object sender, System.EventArgs e)
        {
            // XEウィンドウでサイズが切り替わった時に呼び出される

            if (windowReview == null)
            {
                return;

            }

            CGRect fullSize = windowReview.Frame;
            int width = (int)(fullSize.Width / 2);
            int height = (int)(fullSize.Height / 2);

            pictureBoxXw.Unload();
            pictureBoxXw.ContentScale = 100;
            pictureBoxXw.Initialize(width, height, true); //初期化

                


            setEnabledFrmToolStripBottom(!scrollViewPictBox.Row.IsGroupStart);

        }
        /// <summary>
        /// スプリッターを開く　滑らかにアニメーションする
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="evt"></param>
        private void OnSplitterThumb(object sender, EventArgs evt)
        {
        }

        /// <summary>
        /// XEウインドウのコントローラの初期設定
        /// </summary>
        private void InitializeController()
        {
            LoupeController = new LoupeController(LoupeImageContainer, PanSpeedUIRenewConfig);
        }

        /// <summary>
        /// アニメーションが新しいスクロール位置を別のアニメーションや
        /// カスタムレンダリングと衝突せずに適用できるように明示的に時刻を供給したスクロールイベントハンドラ。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">スクローラのスクロール位置</param>
        private void ScrollViewList_Scrolled(object sender, ScrolledEventArgs e)
        {
            listViewList.UpdateScrollOffset(0, e.ScrollY, TimeSpan.FromMilliseconds(100));
        }

        private void ScrollViewList_SizeChanged(object sender, System.EventArgs e)
        {
        }
        
        /// <summary>
        /// X330ビュー再利用時の動作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnHandlerChanged(object sender, EventArgs e)
        {
        }

        public void AwakeFromNib()
        {
        }

        /// <summary>
        /// ListViewChangeCheckBoxデリゲート
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HandleItemCheckBoxClickEventHandler(object sender, ItemEventArgs e)
        {
        }
        #region EventHandler
        /// <summary>
        /// 画像表示エリアのイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HandlePictClickEventHandler(object sender, PictClickEventArgs e)
        {
        } // private void HandlePictClickEventHandler(object sender, PictClickEventArgs e)end
        public void pictBoxZoomXwCmbBox(E_ZOOM_SIZE eZoom)
        {
            ZoomPictBoxCmb(eZoom);
            layoutControlXw.comboBoxRegionXw.SelectedIndex = (int)eZoom;
        }
        #endregion
        private void HandleViewDidEndLiveResize(object sender, EventArgs e)
        {
            if (currentDisplayItemXw == null || string.IsNullOrEmpty(currentDisplayItemXw.imageFileInfo.FileName))
            {
                return;
            }
        }

        /// <summary>
        /// 画像表示エリアのDispose処理
        /// </summary>
        /// <param name="disposing"></param>
        public void Dispose(bool disposing)
        {
        }

        /// <summary>
        /// 背景色初期設定
        /// </summary>
        private void SetupBackgrouondColors()
        {
        }

        /// <summary>
        /// 内部のスプリットコンテンツのセットアップ
        /// </summary>
        /// <param name="displaySize"></param>
        private void SetupInnerSplitContents(ECharIconSize displaySize)
        {

            
        }
        #region ToolBar Action
        /// <summary>
        /// ツールバー関連の初期化
        /// </summary>
        private void InitializeToolbarItems()
        {
#if MACCATALYST
            WindowsMethod.setPointOfMenuSegment();    // 位置を の後へ移動（位置変更対応）
#endif
        }
        #endregion
        /// <summary>
        /// ループ切り替えボタンの外部アクセス可能プロパティ
        /// </summary>
        public bool LoupeLockActive
        {
            set
            {
            }
        }

        /// <summary>
        /// サムネイル一覧のサムネイルサイズ調整
        /// </summary>
        /// <param name="newValue">範囲は[s_iSmallestSize ~ s_iLargestSize]</param>
        private void UpdateThumbnailSize(float newValue)
        {
        }

        /// <summary>
        /// ツリー表示のシングルクリックイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void HandleTreeSingleClick(object sender, EventArgs e)
        {
        }

        #region TreeViewメソッド


        /// <summary>
        /// ツリー表示の選択変更イベントハンドラ（これ通るからcommon.listひとつでおｋ）
        /// </summary>
        /// <param name="notification"></param>
        public void TreeSelectionDidChange(NSNotification notification)
        {
            mainxw.ReceivedDarkModeChanged(this);
        }
        #endregion
        #region ToolBar Action
        public void HandleToolbarItemClicked(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// レンダラー（CPU/GPU）を切り替える。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void HandleToggleRenderer(object sender, EventArgs e)
        {
            dortanexRecvInfo.RequestRendererSoftware = isCpuRenderer;
            IPCProxy.RecvData(dortanexRecvInfo);

            if (ViewModel.isViewJpeg)
            {
                RenderToolButton.IsEnabled = false;
            }
            else
            {
                initImage();

                if (isCpuRenderer)
                {
                    RenderToolButton.Title = Common_MAUI.GetLoaclizedString("Change to GPU Renderer");
                    RenderToolButton.Image = ToolKit.LoadResourceImage("Resources/Static/Toolbar/GPUToolbarButton~dark.png");
                }
                else
                {
                    RenderToolButton.Title = Common_MAUI.GetLoaclizedString("Change to CPU Renderer");
                    RenderToolButton.Image = ToolKit.LoadResourceImage("Resources/Static/Toolbar/CPUToolbarButton~dark.png");
                }

                isCpuRenderer = !isCpuRenderer;

                SetPictureBoxOne(mainImage);
            }
        }
        #endregion

        #region ListViewメソッド
        /// <summary>
        /// ファイルリストのダブルクリックイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void HandleListViewDoubleClicked(object sender, ItemClickEventArgs e)
        {
            if (listViewList.Items[e.Index].IsDirectory != true)
            {
                currentDisplayItemXw = new ListViewItem(listViewList.Items[e.Index]);
                int cnt = 0;

                for (int i = 0; i < listViewList.Items.Count; i++)
                {
                    if (!listViewList.Items[i].IsChecked)
                    {
                        cnt++;
                    }
                }
                if (cnt == listViewList.Items.Count)
                {
                    currentDisplayItemXw = new ListViewItem(listViewList.Items[0]);
                }
            }
        }
        /// <summary>
        /// 表示領域変更イベントハンドラ
        /// </summary>

        private void HandleDispRectChanged(object sender, DispRectUpdatedEventArgs e)
        {
            if (e.LastDisplayImageRenderRect == null
                || (bIgnoreRectChangeEvent && e.LastDisplayImageRenderRect != null))
            {
                return;
            }
            RectD cropRect = (RectD)e.LastDisplayImageRenderRect;
            cropRect.X = CalcControlUtility.convertRoundPointMain100(e.NewValue.X);
            cropRect.Y = CalcControlUtility.convertRoundPointMain100(e.NewValue.Y);
            cropRect.Height = CalcControlUtility.convertRoundPointMain100(e.NewValue.Height);
            cropRect.Width = CalcControlUtility.convertRoundPointMain100(e.NewValue.Width);

            pictureBoxXw.LastDisplayImageRenderRect = cropRect;

        }

        /// <summary>
        /// ファイルリストのシングルクリックイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void HandleListViewSelectionChanged(object sender, EventArgs e)
        {
        } // public void HandleListViewSelectionChanged(object sender, EventArgs e)end
        #endregion
        /// <summary>
        /// 詳細情報を更新する
        /// </summary>
        public void UpdateMainItemInfo()
        {
        }
        /// <summary>
        /// XEウィンドウの回転情報を更新する
        /// </summary>
        public void UpdateReviewWindowRotate()
        {
            if (isProcessingThumbSizeAction)
            {
                isToggleComplete = true;
                return;
            }
        }
        /// <summary>
        /// リストビューのサイズが変わっら時に呼ばれる
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void HandleListViewOnResize(object sender, EventArgs e)
        {
        }
        #region ListViewメソッド
        /// <summary>
        /// チェックボックスのクリックイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void HandleCheckBoxClicked(object sender, ItemEventArgs e)
        {
        }
        #endregion

        /// <summary>
        /// 終了要求イベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void HandleRequestedQuit(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 合成フラグの保存
        /// </summary>
        public void saveComposeFlag()
        {
        }

        /// <summary>
        /// XEウィンドウのサムネイルサイズ変更
        /// </summary>
        /// <param name="tag"></param>
        public void thumbnailSizeXE(int tag)
        {
        }

        /// <summary>
        /// XEウィンドウの表示モード変更
        /// </summary>
        /// <param name="sender"></param>
        public void displayModeXE(NSObject sender)
        {
        }

        /// <summary>
        /// 輝度調整
        /// </summary>
        public void adjustBrightness()
        {
        }

        /// <summary>
        /// X3Fとしてコピー
        /// </summary>
        public void copyAsX3F()
        {
        }

        /// <summary>
        /// ウィンドウがキーウィンドウになった時
        /// </summary>
        /// <param name="notification"></param>
        public void DidBecomeKey(NSNotification notification)
        {
        }

        /// <summary>
        /// ウィンドウがキーウィンドウでなくなった時
        /// </summary>
        /// <param name="notification"></param>
        public void DidResignKey(NSNotification notification)
        {
        }

        /// <summary>
        /// ウィンドウのサイズ変更時
        /// </summary>
        /// <param name="notification"></param>
        public void DidResize(NSNotification notification)
        {
        }

        /// <summary>
        /// ドッキングパレットの更新
        /// </summary>
        /// <param name="bResign"></param>
        /// <param name="bUserExecDockingOperation"></param>
        private void updateDockingPalette(bool bResign, bool bUserExecDockingOperation = false)
        {
        }

        /// <summary>
        /// ライブリサイズ開始時
        /// </summary>
        /// <param name="notification"></param>
        public void WillStartLiveResize(NSNotification notification)
        {
        }

        /// <summary>
        /// ライブリサイズ終了時
        /// </summary>
        /// <param name="notification"></param>
        public void DidEndLiveResize(NSNotification notification)
        {
        }

        /// <summary>
        /// ウィンドウを閉じる時
        /// </summary>
        /// <param name="obj"></param>
        public void WindowWillClose(NSObject obj)
        {
        }

        /// <summary>
        /// 再生プログレスバーを後で使うのでメンバに定義しておく
        /// </summary>
        ProgressDialog m_Dlg;

        /// <summary>機能を申請できるようにNSApplicationを参照するメソッド</summary>
        private void CallAppDelegate(string selector)
        {
        }

        #region ファイル一覧・サムネイル処理

        /// <summary>
        /// 一覧の表示フィルター
        /// </summary>
        private void UpdateDisplayFilter()
        {
            var dbParameter = new DBParameter(listViewList.CurrentDirectory, this.sortKey, this.sortOrder);
            sortedItems = ItemSortManager.CreateSortedItems(dbParameter, this.frmToolStripTop.IsEnabled);
        }

        /// <summary>
        /// 一覧の表示更新
        /// 不要処理があったので必要なことだけ抜き出す
        /// </summary>
        /// <param name="currentFolder"></param>
        public void UpdateDisplayItemsIfNeeded(string currentFolder)
        {
            if (!currentFolder.Equals(listViewList.CurrentDirectory, StringComparison.OrdinalIgnoreCase))
            {
                listViewList.CurrentDirectory = currentFolder;
                UpdateDisplayItems(true);
            }
        }

        /// <summary>
        /// 一覧の表示更新
        /// </summary>
        /// <param name="bSelectedClear"></param>
        public void UpdateDisplayItems(bool bSelectedClear = false)
        {
            PerformanceManager.PerformanceSet(0);
            UpdateDisplayFilter();
            PerformanceManager.PerformanceSet(1);

            ControlCommonMethod.HandleFinishProgressMakeCtmListViewItem(sortedItems.Count, EditType.Browser);

        } // public void UpdateDisplayItems()end

        /// <summary>
        /// ctmListViewItemデータを取得した後のプログレスバーを終了させるイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HandleFinishProgressMakeCtmListViewItem(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 一覧のサムネイル更新
        /// </summary>
        public void UpdateListViewThumbnail()
        {
        } // public void UpdateListViewThumbnail()
        #endregion

        #region ツールバー
        /// <summary>
        /// 環境設定画面ポップアップ
        /// </summary>
        private void openPreference()
        {
#if MACCATALYST
            if (windowReview.Name.Equals(WindowConstants.MAIN_WINDOW))
            {
                windowReview.Close();
            }
            else
            {
                if (isCpuRenderer != PreferenceUtility.GetRendererSwitch())
                {
                    treeViewNotify();
                }
                this.IsVisible = false;
            }
#endif
        }

        /// <summary>
        /// 編集画面起動した後の初期化を実装(編集画面の初期化がサムネと被って処理が重くなるので画面起動の後に回す)
        /// </summary>
        public void  InitAfterAppExec()
        {
            if (PreferenceUtility.IsShowBrowser() == false)
            {
                // 編集画面表示する設定なら次のイベント(初期表示の非表示設定をONにする処理)に進む
                mainxw.CloseTimer.Interval = 10;
                System.Timers.ElapsedEventHandler handler
                    = (s, e) =>
                      {
                          mainxw.CloseTimer.Stop();
                          Microsoft.Maui.ApplicationModel.MainThread.BeginInvokeOnMainThread(delegate
                          {
                              PreferenceUtility.SetPreference(RecordType.GENERAL, GeneralAttribute.REMOVE_MAIN_EF_OFF, true);
                          });
                      };

                mainxw.CloseTimer.Elapsed += handler;
                mainxw.CloseTimer.Start();
            }

            setTreeViewSelectedDirectory(true);
            mainxw.UpdateListViewThumbnail();
        }

        /// <summary>
        /// ツリー表示のディレクトリ選択
        /// </summary>
        /// <param name="bAppExec"></param>
        private void setTreeViewSelectedDirectory(bool bAppExec = false)
        {
        }

        /// <summary>
        /// ファイル表示とサムネイル一覧のON/OFF処理
        /// </summary>
        // READ_ONLYと排他
        public void UpdateToolStripEnabled()
        {

        }

        /// <summary>
        /// 環境設定画面終了
        /// </summary>
        public void closePreference()
        {


            dockingPalette.ReleaseWindowObserver(windowReview);

            //閉じるメッセージ
            NSNotification mainReviewClose = NSNotification.FromName("mainReviewClose", null);
            NSNotificationCenter center = NSNotificationCenter.DefaultCenter;
            center.PostNotification(mainReviewClose);

            windowReview.Close();

#if MACCATALYST
            if (PreferenceUtility.IsShowBrowser() == false)
            {
                // メインウインドウ非表示の場合は終了する
                this.Content = null;
                this.windowReview.Dispose();
                this.windowReview = null;
                Microsoft.Maui.Controls.Application.Current?.Quit();

            }
#endif

        } // public void closePreference()end
        #endregion

        #region ズーム倍率メニューアイテムClicked

        /// <summary>
        /// 表示をフルサイズで実施
        /// </summary>
        public void PictBoxXwSameSize()
        {
            pictBoxZoomXwCmbBox(E_ZOOM_SIZE.E300);
        }
        /// <summary>
        /// 表示を400％で実施
        /// </summary>
        public void PictBoxXwZoom4000()
        {
            pictBoxZoomXwCmbBox(E_ZOOM_SIZE.E400);
        }
        /// <summary>
        /// 表示を200％で実施
        /// </summary>
        public void PictBoxXwZoom2000()
        {
            pictBoxZoomXwCmbBox(E_ZOOM_SIZE.E200);
        }
        /// <summary>
        /// 表示をフィットインで実施
        /// </summary>
        public void PictBoxXwFitIn()
        {
            pictBoxZoomXwCmbBox(E_ZOOM_SIZE.FITIN_LARGE);
        }
        /// <summary>
        /// 表示を倍率25％で実施
        /// </summary>
        public void PictBoxXwZoom0250()
        {
            pictBoxZoomXwCmbBox(E_ZOOM_SIZE.E025);
        }
        /// <summary>
        /// 表示を倍率への50％で実施
        /// </summary>
        public void PictBoxXwZoom0500()
        {
            pictBoxZoomXwCmbBox(E_ZOOM_SIZE.E050);
        }
        /// <summary>
        /// 表示を倍率100％で実施
        /// </summary>
        public void PictBoxXwZoom1000()
        {
            pictBoxZoomXwCmbBox(E_ZOOM_SIZE.E100);
        }
        #endregion
        #region TreeViewメソッド（チーム開発）

        /// TreeViewのチェックボックスをあえて共通化し、ここに置いてある

        internal int initCheckAllSpeed = 20;
        public void checkAllFrames()
        {
            ExecTaskAsync(Task.Run(() =>
            {

            }));
        }

        #endregion

        #region デバイス監視（チーム開発）
        /// <summary>
        /// 画像デバイスが接続されたことを通知するNSNotificationを購読
        /// </summary>
        /// <param name="notification"></param>
        private void OnDidMount(NSNotification notification)
        {
        }

        /// <summary>
        /// 画像デバイスが外されたことを通知するNSNotificationを購読
        /// </summary>
        /// <param name="notification"></param>
        private void OnDidUnmount(NSNotification notification)
        {
        }

        private delegate void DragMenuActionHandler(List<string> srcFileList, string dstFolder);

        private delegate void DragDirActionHandler(string srcFolder, string dstFolder);

        /// <summary>
        /// ドラッグ動作にファイルコピーを割り当てたコンテキストメニュー項目用のハンドラ
        /// </summary>
        /// <param name="srcFileList">コピー元のファイル一覧</param>
        /// <param name="dstFolder">コピー先のフォルダパス（ドロップ先）</param>
        private void HandleDragFileCopy(List<string> srcFileList, string dstFolder)
        {


        }

        /// <summary>
        /// ドラッグ動作にファイルを移動を割り当てたコンテキストメニュー項目用のハンドラ
        /// </summary>
        /// <param name="srcFileList">移動元のファイル一覧</param>
        /// <param name="dstFolder">移動先のフォルダパス（ドロップ先）</param>
        private void HandleDragFileMove(List<string> srcFileList, string dstFolder)
        {


        }


        /// <summary>
        /// ドラッグ動作にフォルダー移動を割り当てたコンテキストメニュー項目用のハンドラ
        /// </summary>
        /// <param name="srcFolder">移動元のフォルダパス</param>
        /// <param name="dstFolder">移動先のフォルダパス（ドロップ先）</param>
        private void HandleDragDirMove(string srcFolder, string dstFolder)
        {


        }


        /// <summary>
        /// ドラッグ動作にフォルダーコピーを割り当てたコンテキストメニュー項目用のハンドラ
        /// </summary>
        /// <param name="srcFolder">コピー元のフォルダパス</param>
        /// <param name="dstFolder">コピー先のフォルダパス（ドロップ先）</param>
        private void HandleDragDirCopy(string srcFolder, string dstFolder)
        {

        }
        #endregion

        #region ファイル監視
        /// <summary>ファイル監視</summary>
        /// <remarks>
        /// FileSystemWatcherは指定されたor監視出来る状態の別のファイル名を
        /// 作成/変更/削除するとイベントが発生する
        /// </remarks>
        public void FuncFileWatch()
        {
        }

        /// <summary>
        /// プラスチェックと前回検証日時設定
        /// </summary>
        /// <param name="lastDirName"></param>
        private void saveExecInfo(string lastDirName)
        {
            if (PreferenceUtility.IsAutoPlusCheck(lastDirName))
            {
                // ＋チェック実行時刻のみ設定
                // ファイルビューワに変更があったらXmlファイルを作成し更新時刻を実行時刻に「する」
                strLastExecDate = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
                XmlFileDataUtility.setFolderPlusCheckDate(lastDirName, strLastExecDate);
            }
            if (PreferenceUtility.IsAutoVerification(lastDirName) && PreferenceUtility.IsAutoPlusCheck(lastDirName))
            {
                // ベリファイ実行時刻＋＋チェック実行時刻設定
                // ファイルビューワに変更があったらXmlファイルを作成し更新時刻を実行時刻に「する」
                strLastExecDate = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
                XmlFileDataUtility.setFolderVerifyDate(lastDirName, strLastExecDate);
                XmlFileDataUtility.setFolderPlusCheckDate(lastDirName, strLastExecDate);
            }

        }
        private delegate void funcWholeObserveActionHandler(int level, string message);

        /// <summary>
        /// Watch用
        /// メインスレッドでの実行に切り替える必要があるためDell pgara指定でメインスレッドでの実行を実現
        /// </summary>
        /// <param name="level"></param>
        /// <param name="message"></param>
        private void debugWatchLog(int level, string message)
        {

        }


        /// <summary>
        /// ファイル監視は変更後3000ms経過した後に動作させる 最長300秒まで
        /// </summary>
        /// <param name="sender"></param>
        private void timerDelayStart_Tick(NSObject sender)
        {
        }

        #endregion

        #region File Converter
        /// <summary>
        /// 現像を実行する
        /// </summary>
        private void runFileConverter()
        {
        }
        #endregion

        #region Public Menu Action
        /// <summary>
        /// 編集情報のボタンリプレース
        /// </summary>
        /// <param name="bStatus"></param>
        public void SetEnableEditButton(bool bStatus)
        {
        }
        bool enableW;
        public bool EnableWindow
        {
            set
            {
            }
        }
        #endregion

        
        private void Layout_HandlerChanged(object sender, EventArgs e)
        {
        }
    }
}
