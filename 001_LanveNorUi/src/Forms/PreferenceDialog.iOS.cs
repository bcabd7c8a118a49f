/*
 * Modal preference page whose write-only int properties push values into the panel. Each of the
 * six matrix properties converts its number to a decimal string and forwards it to one of the
 * setMatrix methods in the Save value region. App ignores its value and only refreshes the
 * animation app text. Because none of these properties has a getter, code outside the page can set
 * the selections but never read them back through them. The remaining members handle sliders,
 * check boxes, the PRI and GPU selectors, the help popup, and the OK and Cancel buttons.
 */
using Foundation;
using UIKit;
using SkiaSharp;
using SkiaSharp.Views.iOS;
using Microsoft.Maui.Devices;

using LanveNor.Ui.Control;
using LanveNor.Manager;
using LanveNor.Manager.CaptureOne;
using LanveNor.Manager.DPP;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.lrprev;

namespace LanveNor.Ui.Forms
{
    public partial class PreferenceDialog : CtmPage4Modal
    {
        /// <summary>
        /// The assigned number is dropped and the setter only reruns UpdateAnimationAppText, so any
        /// value, including 0, has the same effect.
        /// </summary>
        public int App { set { UpdateAnimationAppText(); } }
        /// <summary>
        /// Passes value.ToString() to setMatrixX3FColorSetting, so 1 becomes "1".
        /// </summary>
        public int X3FXS { set { setMatrixX3FColorSetting(value.ToString()); } }
        /// <summary>
        /// Same pattern: the number is turned into text and handed to setMatrixDefaultSaveSetting.
        /// </summary>
        public int DefSave { set { setMatrixDefaultSaveSetting(value.ToString()); } }
        /// <summary>
        /// Forwards the number as text to setMatrixOpeningSetting.
        /// </summary>
        public int Open { set { setMatrixOpeningSetting(value.ToString()); } }
        /// <summary>
        /// Kept apart from Open so the X3I opening choice goes to its own method,
        /// setMatrixOpeningSettingX3I.
        /// </summary>
        public int OpenX3I { set { setMatrixOpeningSettingX3I(value.ToString()); } }
        /// <summary>
        /// Forwards the number as text to setMatrixIconSizeSetting.
        /// </summary>
        public int IconSize { set { setMatrixIconSizeSetting(value.ToString()); } }
        /// <summary>
        /// Forwards the number as text to setMatrixResetModeSetting.
        /// </summary>
        public int ResetMode { set { setMatrixResetModeSetting(value.ToString()); } }

        public PreferenceDialog()
        {
        }

        private void OnHandlerChangedLayout(object sender, EventArgs evt)
        {
        }

        public void AwakeFromNib()
        {
        }

        protected void Dispose(Boolean disposing)
        {
        }

        protected void setupSlider(CtmMultiSlider target, string title)
        {
        }

        // Case Non Warning
        private void HandleSliderValueChangedHDD(object? sender, EventArgs e)
        {
        }

        // For Warning（GPU情報用メッセージの制御）
        private void HandleSliderValueChanged(object? sender, EventArgs e)
        {
        }

        private void HandleBtnAnimeAppActivated(object sender, EventArgs e)
        {
        }

        private void HandleMatrixAnimeAppActivated(object? sender, CheckedChangedEventArgs e)
        {
        }
        public void MatrixSelectionChanged()
        {
        }

        private void HandleCheckBoxRichMemory(object? sender, EventArgs e)
        {
        }

        private void HandleCheckBoxPre(object? sender, EventArgs e)
        {
        }

        // GPU、CPD、PREスライダー初期化制御
        private void HandleCheckBoxGPU(object? sender, EventArgs e)
        {
        }

        // PRIスライダーバリュー変更時
        public void HandleCmbPRIChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Callers that omit the argument pass -1, unlike setGPULabel, which requires an index.
        /// </summary>
        private void setPRILabel(int _index = -1)
        {
        }

        // GPUスライダーバリュー変更時
        public void HandleCmbGPUChanged(object sender, EventArgs e)
        {
        }

        private void setGPULabel(int index)
        {
        }


        //PreferenceDialogPopupHelp
        private void InitializePreferenceDialogPopupHelp()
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

        private void ShowAnimeAppSelectDialog()
        {
        }

        /// <summary>
        /// multiSliderBackgroundValue change
        /// </summary>
        private void ctmMultiSliderBackgroundValueChange()
        {
        }

        private void LoadPreferenceDialogInformation()
        {
        }

        /// <summary>
        /// Load panel panel "panel" of preference dialog
        /// </summary>
        private void LoadPreferenceDialogPanelBaseDisplaySettings()
        {
        }

        #region Save value
        /// <summary>
        /// Animation app path
        /// </summary>
        private void setMatrixAnimationApp(string fileValue)
        {
        }
        /// <summary>
        /// Bool Matrix X3FColorSettings
        /// </summary>
        private void setMatrixX3FColorSetting(string fileValue)
        {
        }
        /// <summary>
        /// Bool Matrix Default Save Settings
        /// </summary>
        private void setMatrixDefaultSaveSetting(string fileValue)
        {
        }
        /// <summary>
        /// Bool Matrix Opening Settings
        /// </summary>
        private void setMatrixOpeningSetting(string fileValue)
        {
        }
        /// <summary>
        /// X3I Opening Settings
        /// </summary>
        private void setMatrixOpeningSettingX3I(string fileValue)
        {
        }
        /// <summary>
        /// Bool Matrix Icon Size Settings
        /// </summary>
        private void setMatrixIconSizeSetting(string fileValue)
        {
        }
        /// <summary>
        /// Bool Matrix Reverse Backgroun dColor Settings
        /// </summary>
        private void setMatrixRevBGColSetting(string fileValue)
        {
        }
        /// <summary>
        /// Bool Matrix Reset Mode Settings
        /// </summary>
        private void setMatrixResetModeSetting(string fileValue)
        {
        }

        /// <summary>
        /// Select Animation app name
        /// </summary>
        private void UpdateAnimationAppText()
        {
        }
        /// <summary>
        /// Save Preferece dialog
        /// </summary>
        private void SetPreferenceDialogInformation()
        {
        }
        #endregion
    }
}
