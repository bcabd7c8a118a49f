using Microsoft.Maui.Controls;
using LanveNor.Common;
using LanveNor.Main.MainProcess;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.View;
using System;
using System.Collections.Generic;
using CoreGraphics;
using SkiaSharp;
using LanveNor.Ui.Resources;

namespace LanveNor.Ui.Forms
{
    /// <summary>
    /// 印刷用画像調整ダイアログ
    /// </summary>
    public partial class ProgressStatusDialogPrint:ProgressStatusDialogBaseController
    {
        /// <summary>
        ///画像調整対象データ
        /// fileHandleDataの年末の_threadParamにセットするダミー変数。
        /// </summary>
        public nint inputimage { set { } }
        /// <summary>
        /// Write-only native pointer, like inputimage. Assignments are accepted, and no getter
        /// exists to read them back.
        /// </summary>
        public nint lensinfo { set { } }
        /// <summary>
        /// Write-only native pointer for the camera information. No getter exists to read it back.
        /// </summary>
        public nint caminfo { set { } }
        /// <summary>
        /// 各ページのユニークid
        /// </summary>
        public nint uniqueID { set { } }

        /// <summary>
        /// 新規印刷向けコンストラクタ
        /// </summary>
        /// <param name="targetItems">印刷対象アイテム一覧</param>
        /// <param name="outputImageSize">拡大率等計算から分かる、画像サイズ</param>
        /// <param name="filterMode">フィルタモード</param>
        /// <param name="cstmNameColor">カラードライバ色味設定名</param>
        /// <param name="cstmNameBw">モノクロドライバ色味設定名</param>
        /// <param name="sppaSelect">分割調整の場合の設定種別</param>
        /// <param name="clAdjustParam">画像調整値がない場合は画像調整ファイルから読み込む</param>
        /// <param name="previewType">調整値がない場合は画像調整ファイルから読む。　IDセット済</param>
        public ProgressStatusDialogPrint(List<CtmListViewItem> targetItems,
                                        List<CGSize> outputImageSize,
                                        EmFilterMode filterMode,
                                        string cstmNameColor, string cstmNameBw,
                                        E_SPPA_SELECT_GROUP sppaSelect,
                                        ClassAdjustmentParameters clAdjustParam,
                                        PrintDefine.PREVIEW_TYPE previewType)
            : base()
        {
            // The targetItems list, the outputImageSize list, the custom colour-setting names and
            // the adjustment parameters passed in are not stored by this constructor. Only the
            // XAML controls are built here.
            InitializeComponent();
        }
        /// <summary>
        /// Public entry point kept alongside absLayout_HandlerChanged. In the XAML-based dialogs,
        /// HandlerChanged takes over the pre-display setup.
        /// </summary>
        public void AwakeFromNib()
        {
        }
        /// <summary>
        /// XMLの設定に基づくハンドラ登録＋ダイアログ表示前処理（AwakeFromNibの代替）
        /// </summary>
        private void absLayout_HandlerChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 印刷用画像調整スレッド
        /// </summary>
        private void funcPrintImageStart()
        {
        }

        /// <summary>
        /// 調整値要求用イベントハンドラ
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void HandlePrintImageStart(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 画像要求
        /// </summary>
        ///

        private void request_Image(bool bUpdateLabel = false)
        {
        }

        /// <summary>
        /// 画像編集完了コールバック
        /// </summary>
        /// <param name="cpInputImage">入力画像</param>
        /// <param name="cpLensInfo">レンズ補正情報</param>
        /// <param name="bmOutputImage">出力画像</param>
        /// <param name="rcInputImagePixel">入力画像モザイク部数値</param>
        /// <param name="cpCamFile">撮影メーカー回答</param>
        /// <param name="returnStatus">戻り値</param>
        /// <param name="param">パラメータ</param>
        public void ImageEditEndCallBack(nint cpInputImage, nint cpLensInfo, SKBitmap bmOutputImage, stRECT rcInputImagePixel, nint cpCamFile, int returnStatus, MainProcess.FuncImagePram param)
        {
        }

        /// <summary>
        /// 画像適応
        /// </summary>
        /// <param name="index">表示対象ページ</param>
        private void getEditImage(int index)
        {
        }
        /// <summary>
        /// Internal completion event, so only code in this assembly can subscribe.
        /// </summary>
        internal event EventHandler? Finish;

        /// <summary>
        /// OKボタンイベントハンドラ
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        public void dialogOk(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// キャンセルボタンイベントハンドラ
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>

        public void dialogCancel(object sender, EventArgs e)
        {
        }
    }
}
