/*
 * A CtmPalettePanel subclass that overrides the batch-display, capability and adjustment setters,
 * the [+]/[-] handler methods, AwakeFromNib and Dispose. All of these overrides have empty bodies
 * and none calls the base class. The constructor runs the base constructor and then its own
 * private Initialize.
 */
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.Control;
using LanveNor.Common;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace LanveNor.Ui.Forms
{
    /// <summary>
    /// 色収差ツールパレットパネルクラス
    /// </summary>
    public partial class ChromaticAberratePanel : CtmPalettePanel
    {
        #region プロパティ

        /// <summary>
        /// バッチ画面アクティブ プロパティ
        /// </summary>
        public override bool BatchDisplay
        {
            // No base call is made here. So on this panel, setting batch mode neither hides nor
            // shows btnOpenClose, and it leaves DisplayNow, DisplayBase and Separator as they
            // were. In CtmPalettePanel those steps run for either flag value.
            set
            {
            }
        }

        /// <summary>
        /// CapabilityData プロパティ
        /// </summary>
        public override ClassDllCapabilityData CapabilityData
        {
            // The capability data is discarded.
            set
            {
            }
        }

        /// <summary>
        /// AdjustParams プロパティ
        /// </summary>
        public override ClassAdjustmentParameters AdjustParams
        {
            // The adjustment parameters are discarded the same way.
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
        public ChromaticAberratePanel() : base()
        {
            // This runs only after CtmPalettePanel's constructor and Initialize have finished.
            Initialize();
        }

        /// <summary>
        /// Nib読込後初期化処理
        /// </summary>
        public override void AwakeFromNib()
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
