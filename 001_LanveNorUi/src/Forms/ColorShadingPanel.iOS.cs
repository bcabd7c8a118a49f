/*
 * A CtmPalettePanel subclass whose capability, adjustment and process-mode setters, [+]/[-]
 * handler methods, AwakeFromNib and Dispose all have empty bodies that do not call the base class.
 * The constructor runs base construction and then its private Initialize. Because ProcessMode
 * stores nothing, the inherited eProcessMode keeps its value.
 */
using LanveNor.Manager.DownloadManager;
using LanveNor.Manager.FileIoManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Ui.AdustPalette;
using LanveNor.Ui.Control;
using LanveNor.Ui.Dictionary;

namespace LanveNor.Ui.Forms
{
    /// <summary>
    /// 色彩ツールパレットパネルクラス
    /// </summary>
    public class ColorShadingPanel : CtmPalettePanel
    {
        #region プロパティ

        /// <summary>
        /// CapabilityData プロパティ
        /// </summary>
        public override ClassDllCapabilityData CapabilityData
        {
            // The value is neither stored nor passed to CtmPalettePanel.
            set
            {
            }
        }

        /// <summary>
        /// AdjustParams プロパティ
        /// </summary>
        public override ClassAdjustmentParameters AdjustParams
        {
            // The adjustment parameters are treated the same as the capability data.
            set
            {
            }
        }

        /// <summary>
        /// ProcessMode プロパティ
        /// </summary>
        public EPaletteProcessMode ProcessMode
        {
            // eProcessMode is not updated by this setter. Reading it still gives
            // EPaletteProcessMode.None unless another subclass member writes it.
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
        public ColorShadingPanel() : base()
        {
            // Base construction, including CtmPalettePanel.Initialize, finishes first.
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
