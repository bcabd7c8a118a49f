/*
 * A CtmPalettePanel subclass with set-only capability, adjustment and process-mode properties,
 * [+]/[-] handler overrides, and AwakeFromNib and Dispose overrides. All of them have empty bodies
 * and none calls the base class. The constructor chains to the base constructor and then runs its
 * own private Initialize.
 */
using LanveNor.Manager.FileIoManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.AdustPalette;
using LanveNor.Ui.Control;
using LanveNor.Ui.Dictionary;
using Microsoft.Maui.Controls;

namespace LanveNor.Ui.Forms
{
    /// <summary>
    /// ディストーションツールパレットパネルクラス
    /// </summary>
    public partial class DistortionPanel : CtmPalettePanel
    {
        #region プロパティ

        /// <summary>
        /// CapabilityData プロパティ
        /// </summary>
        public override ClassDllCapabilityData CapabilityData
        {
            // The value is discarded, and because there is no getter it cannot be read back.
            set
            {
            }
        }

        /// <summary>
        /// AdjustParams プロパティ
        /// </summary>
        public override ClassAdjustmentParameters AdjustParams
        {
            // The adjustment parameters are discarded too.
            set
            {
            }
        }

        /// <summary>
        /// ProcessMode プロパティ
        /// </summary>
        public EPaletteProcessMode ProcessMode
        {
            // Setting ProcessMode leaves eProcessMode unchanged, since only a write to that
            // protected setter would change it.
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
        public DistortionPanel() : base()
        {
            // Base construction is complete before this runs.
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
