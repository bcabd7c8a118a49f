/*
 * A CtmPalettePanel subclass that overrides batch-display, loupe-lock, capability and adjustment
 * setters, picker-mode updates, the [+]/[-] handler methods, AwakeFromNib and Dispose. Only
 * LoupeLockActive calls the base class. Because BatchDisplay has an empty override, batch mode
 * does not change this panel's open/close button or display controls. The constructor runs the
 * base constructor and then the private Initialize.
 */
using Microsoft.Maui.Controls;
using LanveNor.Common;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.MainProcessManager;
using LanveNor.Ui.AdustPalette;
using LanveNor.Ui.Control;

namespace LanveNor.Ui.Forms
{
    /// <summary>
    /// パープルフリンジ補正ツールパレットパネルクラス
    /// </summary>
    public class FringeCorrectPanel : CtmPalettePanel
    {
        #region プロパティ

        /// <summary>
        /// バッチ画面アクティブ プロパティ
        /// </summary>
        public override bool BatchDisplay
        {
            // No base call is made, so for either flag value btnOpenClose, DisplayNow, DisplayBase
            // and Separator keep their current state.
            set
            {
            }
        }

        /// <summary>
        /// LoupeLock Status 取得、設定プロパティ
        /// </summary>
        public override bool LoupeLockActive
        {
            // The override exists only to pass the value on.
            set
            {
                // The value is forwarded to the CtmPalettePanel setter, whose body is empty.
                base.LoupeLockActive = value;
            }
        }

        /// <summary>
        /// CapabilityData プロパティ
        /// </summary>
        public override ClassDllCapabilityData CapabilityData
        {
            // The capability data is dropped and the base setter is not run.
            set
            {
            }
        }

        /// <summary>
        /// AdjustParamsプロパティ
        /// </summary>
        public override ClassAdjustmentParameters AdjustParams
        {
            // The adjustment parameters are dropped in the same way.
            set
            {
            }
        }

        #endregion

        #region パブリックメソッド

        /// <summary>
        /// コンストラクタ
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Usage", "CA2214:Call virtual methods from Constructors", Justification = "Xamarinデザイナの前提条件であるためVirtualメソッドのまま使用する。")]
        public FringeCorrectPanel() : base()
        {
            // This runs after CtmPalettePanel's constructor and its own Initialize have completed.
            Initialize();
        }

        /// <summary>
        /// Nib読込後初期化処理
        /// </summary>
        public override void AwakeFromNib()
        {
        }

        /// <summary>
        /// スライダー値更新
        /// </summary>
        /// <param name="newMode">選択モード</param>
        public override void UpdatedPickerMode(E_SELF_ADJ newMode)
        {
        }

        /// <summary>
        /// パレット[+]ツールタップ時イベント追加
        /// </summary>
        /// <param name="func">パレット[+]ツールタップ時イベント関数</param>
        public override void PlusEqualAdjustParamChanged(AdjustParamChangedEventHandler func) { }

        /// <summary>
        /// パレット[-]ツールタップ時イベント追加
        /// </summary>
        /// <param name="func">パレット[-]ツールタップ時イベント関数</param>
        public override void MinusEqualAdjustParamChanged(AdjustParamChangedEventHandler func) { }

        #endregion

        #region プロテクトメソッド

        /// <summary>
        /// リソース解放
        /// </summary>
        /// <param name="disposing">マネージリソース解放フラグ</param>
        protected override void Dispose(bool disposing)
        {
        }

        #endregion

        #region プライベートメソッド

        /// <summary>
        /// 初期化
        /// </summary>
        private void Initialize()
        {
        }

        #endregion
    }
}
