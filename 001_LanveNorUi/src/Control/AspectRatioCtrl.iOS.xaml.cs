/*
 * Aspect ratio palette view for trimming mode, built from XAML by its constructor. It exposes
 * write-only properties for the aspect setting dialog type and the capability data. It takes
 * AdjustParamChangedEventHandler delegates through a Plus/Minus method pair rather than through an
 * event.
 */
using System;

using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.PlatformConfiguration;
using Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Graphics;

using LanveNor.Ui.Control;

namespace LanveNor.Ui.Control
{
    /// @class    AspectRatioCtrl
    /// 
    /// @brief   トリミングモード用アスペクトモードパレットビューコントロール.
    public partial class AspectRatioCtrl : ContentView
    {
        /// <summary>
        /// アスペクトIIリストビューのビューに表示するダイアログタイプ
        /// </summary>
        public CtmCmbAspectSetting.ASPECT_SET_DIALOG_TYPE AspectSetDialogType
        {
            // The property is write-only with no getter, so callers can't read the dialog type
            // back.
            set
            {
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public AspectRatioCtrl()
        {
            // Creates the XAML-declared elements, which don't exist before this call.
            InitializeComponent();
        }

        private void OnHandlerChanged(object sender, EventArgs e)
        {

        }

        #region Override
        /// <summary>
        /// XIB出し入れ
        /// </summary>
        public void AwakeFromNib()
        {
        }

        /// <summary>
        /// XIB出し入れ
        /// </summary>
        protected void Dispose(bool disposing)
        {
        }
        #endregion

        /// <summary>
        /// DLL能力データの設定
        /// </summary>
        public Manager.ImageProcessingManager.ClassDllCapabilityData CapabilityData
        {
            // The type is qualified with its Manager.ImageProcessingManager namespace because this
            // file has no using directive for that namespace.
            set
            {
            }
        }

        /// <summary>
        /// 調整パラメータ更新イベントハンドラ
        /// </summary>
        /// <param name="func"></param>
        public void PlusEqualAdjustParamChanged(AdjustParamChangedEventHandler func)
        {
        }

        /// <summary>
        /// 調整パラメータ更新イベントハンドラ
        /// </summary>
        /// <param name="func"></param>
        public void MinusEqualAdjustParamChanged(AdjustParamChangedEventHandler func)
        {
        }

    }
}
