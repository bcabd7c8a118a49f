/*
 * A modal progress dialog built on ProgressStatusDialogBaseController, used when pages are
 * processed in batch. Both constructors build the XAML layout. Callers learn about completion by
 * subscribing to the public Finish event. OnHandlerChangedLayout removes itself on its first run,
 * so it acts as a one-shot setup hook. ImageEditEndCallBack has the shape of an image-processing
 * completion callback: it takes native handles, the output SKBitmap, the input pixel rectangle, a
 * status code and the request parameters.
 */
using System;
using System.Collections.Generic;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Controls.PlatformConfiguration;
using Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific;
using CoreGraphics;
using UIKit;
using ObjCRuntime;
using SkiaSharp;
using LanveNor.Ui.Resources;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Main.MainProcess;
using LanveNor.Ui.View;
using LanveNor.Common;

namespace LanveNor.Ui.Forms
{
    /// <summary>
    /// 各ページが全解像度で画像処理を行い、一時フォルダに保存と画像処理を行うダイアログ
    /// 現在は画像調整値エクスポート時に使用する
    /// </summary>
    public partial class ProgressStatusDialogBatch:ProgressStatusDialogBaseController
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ProgressStatusDialogBatch()
            :base()
        {
            // The layout must be built here, before any code touches the page's named controls.
            InitializeComponent();
        }

        /// <summary>
        /// The event is public and stays null until a handler is attached, so raising it needs a
        /// null check.
        /// </summary>
        public event EventHandler? Finish;
        /// <summary>
        /// 意味のないコンストラクタ。
        /// </summary>
        public ProgressStatusDialogBatch(List<CtmListViewItem> itemList, FileIOManager.EmColor eColor, ClassAdjustmentParameters adjustParam, List<EAdjustmentParameters> updateParamIds, E_SPPA_SELECT_GROUP eSection)
        {
            // With no explicit base call, this overload still runs the parameterless base
            // constructor implicitly before the layout is built, so both constructors reach the
            // same initialized page.
            InitializeComponent();
        }

        /// <summary>
        /// XMLの設定に基づくハンドラ登録＋ダイアログ表示前処理（AwakeFromNibの代替）
        /// </summary>
        private void OnHandlerChangedLayout(object sender, EventArgs evt)
        {
            // The as-cast yields null for any sender that is not a MAUI View.
            var nibView = (sender as Microsoft.Maui.Controls.View);
            // The early return skips the unsubscribe below, so a subscription from a non-View
            // sender stays attached.
            if (nibView == null) return;
            // Removing the handler inside itself makes it one-shot, so later HandlerChanged
            // events, for instance when the handler is detached, do not run it again.
            nibView.HandlerChanged -= OnHandlerChangedLayout;
        }
        /// <summary>
        /// This method does nothing; the layout is built in the constructors.
        /// </summary>
        public void AwakeFromNib()
        {
        }

        /// <summary>
        /// キャンセル
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        public void dialogCancel(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// 画像調整スレッド
        /// </summary>
        private void funcAdjustUpdateThread()
        {
        }
        /// <summary>
        /// 画像要求
        /// </summary>
        private void request_Image()
        {
        }

        /// <summary>
        /// 画像調整パラメータ適応
        /// </summary>
        private void updateAdjust(int nIdx)
        {
        }

        /// <summary>
        /// 画像要求完了密カウック関数
        /// </summary>
        /// <param name="cpInputImage"></param>
        /// <param name="cpLensInfo"></param>
        /// <param name="bmOutputImage"></param>
        /// <param name="rcInputImagePixel"></param>
        /// <param name="cpCamFile"></param>
        /// <param name="returnStatus"></param>
        /// <param name="param"></param>
        public void ImageEditEndCallBack(nint cpInputImage, nint cpLensInfo, SKBitmap bmOutputImage, stRECT rcInputImagePixel, nint cpCamFile, int returnStatus, MainProcess.FuncImagePram param)
        {
        }

        /// <summary>
        /// 次の画像へ更新
        /// </summary>
        private void nextImageUpdate()
        {
        }
    }
}
