/*
 * Mac Catalyst page that shows information for photos chosen in a list, with window-delegate
 * callbacks, scroll and table setup, header values and preference load and save grouped by region.
 * The decision logic is in SetPhotoInfoFile. It reads global flags from PCFConfig and may rewrite
 * the shared histogram colour option there. It then either hands the single-photo case to
 * getPhotoInfo or falls back to getPhotoInfoNoData, which clears the displayed values through
 * clearVal. The photo described comes from the class field _imageFileInfo, not from the list
 * passed in, whose only role is its count.
 */
using CoreGraphics;
using Foundation;
using ImageIO;
using SkiaSharp;
using SkiaSharp.Views.iOS;
using CoreAnimation;
using UIKit;

using LanveNor.Ui.View;
using LanveNor.Ui.Forms.Print;
using LanveNor.Manager;
using LanveNor.Manager.FileIOManager;

using ToolKitW = global::Microsoft.Maui.Controls.Compatibility.Platform.MacCatalyst;

namespace LanveNor.Ui.Forms
{
    public partial class PhotoInfoDialog : ContentPage, IWindowDelegate
    {
        int colorIndex;
        int colorIndexScroll;
        bool init = false;
        internal event EventHandler Finish;

        public PhotoInfoDialog()
        {
        }

        public PhotoInfoDialog(List<CtmListViewItem> selectedItems)
        {
        }

        #region IWindowDelegate impl
        public void DidBecomeKey(NSNotification notification)
        {
        }

        public void DidResignKey(NSNotification notification)
        {
        }

        public void DidResize(NSNotification notification)
        {
        }

        public void WillStartLiveResize(NSNotification notification)
        {
        }

        public void DidEndLiveResize(NSNotification notification)
        {
        }

        public void WindowWillClose(NSObject sender)
        {
        }

        public void ValidateTitle()
        {
        }
        #endregion

        private void OnHandlerChanged(object sender, EventArgs evt)
        {
        }

        private void OnHandlerChangedScrollAllView(object sender, EventArgs evt)
        {
        }

        private void OnHandlerChangedScrollInView(object sender, EventArgs evt)
        {
        }

        private void OnSizeChanged(object sender, EventArgs evt)
        {
        }

        public void AwakeFromNib()
        {
        }

        protected void Dispose(Boolean disposing)
        {
        }

        public void initPhotoListInfo()
        {
        }

        // Scroll View
        private void initalizeScrollView()
        {
        }

        /// <summary>
        ///  OKボタンクリック時の処理
        /// </summary>
        public void dialogOk(object? sender, EventArgs e)
        {
        }

        /// <summary>
        /// キャンセルボタンクリック時の処理
        /// </summary>
        public void dialogCancel(object? sender, EventArgs e)
        {
        }

        /// <summary>
        /// Chooses what the dialog shows for the given selection. Only itemList.Count is read.
        /// Exactly one item shows whatever _imageFileInfo currently holds, while zero items or two
        /// or more items take the no-data path. A three-item selection therefore clears the fields
        /// instead of showing the first item, and a null list throws when Count is read.
        /// </summary>
        public void SetPhotoInfoFile(List<CtmListViewItem> itemList)
        {

            // QUIXAXⅢ：　XⅢファイル情報の表示
            if (true == PCFConfig.m_bProXIII)
            {
                if (1 == itemList.Count)
                {
                    // The histogram option is touched only for non-mono photos, so when the mono
                    // flag is set the earlier HistogramColor value stays as it was.
                    if (false == PCFConfig.m_bMonoCameraPhoto)
                    {
                        // Compares x3f2Jpeg by exact, case-sensitive match against the two
                        // literals. Any other value, including null, reaches default and selects
                        // the colour histogram. The assignment writes PCFConfig.DPPOption, so it
                        // outlives this dialog and affects every later reader of that option.
                        switch (PCFConfig.PRFile.x3f2Jpeg)
                        {
                            case "DORTANEX fp":
                            case "DORTANEX fp L":
                                {
                                    PCFConfig.DPPOption.HistogramColor = PCFConfig.DPPDM.HistogramColorMono;
                                }
                                break;
                            default:
                                {
                                    PCFConfig.DPPOption.HistogramColor = PCFConfig.DPPDM.HistogramColorColor;
                                }
                                break;
                        }
                    }

                    // 個情報の表示
                    getPhotoInfo(_imageFileInfo, PCFConfig.m_bMonoCameraPhoto);
                }
                else
                {
                    getPhotoInfoNoData();
                }
            }

            // PRO Version　：　PRO表示用INFO情報
            else
            {
                // Here the mono flag is not consulted, so a single selection always reaches
                // getPhotoInfo with false.
                if (1 == itemList.Count)
                {
                    getPhotoInfo(_imageFileInfo, false);
                }
                else
                {
                    getPhotoInfoNoData();
                }
            }
        }

        private void getPhotoInfo(ImageFileInfo imageFileInfo, bool bMonoFlg)
        {
        }

        /// <summary>
        /// 情報なしの情報表示設定
        /// </summary>
        private void getPhotoInfoNoData()
        {
            // For an empty or multi-item selection, clearing the values is the whole display
            // change.
            clearVal();
        }

        #region Header設定
        // 値クリア
        private void clearVal()
        {
        }
        /// <summary>
        /// ヘッダーの値を設定
        /// </summary>
        private void setHeaderValue(ImageFileInfo imageFileInfo)
        {
        }

        /// <summary>
        /// X3F、X3Iのヘッダー設定
        /// </summary>
        private void setHeaderValueForX3FinX3I(ImageFileInfo imageFileInfo)
        {
        }
        #endregion

        #region TableView

        private void setTableInfo()
        {
        }

        private void initTableView()
        {
        }

        private void setShadowLabel(Label txtField, String stringEnum)
        {
        }

        private void setShadowFontColor(Label txtField, String stringEnum, string stringValue)
        {
        }

        private void setTextFieldOKNG(Label txtField, string strVal, string stringEnumOK, string stringValueNG)
        {
        }
        #endregion

        /// <summary>
        /// Thumbnail image
        /// </summary>
        private void setImage()
        {
        }
        #region Preference
        /// <summary>
        /// Preference reading
        /// </summary>
        private void loadPreference()
        {
        }
        /// <summary>
        /// Preference save
        /// </summary>
        private void savePreference()
        {
        }
        #endregion
    }
}
