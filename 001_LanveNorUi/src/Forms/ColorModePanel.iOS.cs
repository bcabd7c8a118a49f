/*
 * A CtmPalettePanel subclass that accepts capability data, adjustment parameters, an EColorMode,
 * an EColorModeDuoTone, a window id, two filter modes and, through OriginalSliderValue, a pair of
 * ints. None of these is stored. OriginalSliderValue, clearSliderValue, the [+]/[-] handler
 * methods, AwakeFromNib and Dispose also have empty bodies, and none calls the base class.
 * Construction runs the CtmPalettePanel constructor and then this type's private Initialize.
 */
using LanveNor.Common;
using LanveNor.Common.Constants;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Ui.Control;
using LanveNor.Ui.Dictionary;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace LanveNor.Ui.Forms
{
    /// <summary>
    /// カラーモードパレットパネルクラス
    /// </summary>
    public class ColorModePanel : CtmPalettePanel
    {
        #region プロパティ

        /// <summary>
        /// CapabilityData プロパティ
        /// </summary>
        public override ClassDllCapabilityData CapabilityData
        {
            // The override replaces the base setter without calling it, and the value is dropped.
            set
            {
            }
        }

        /// <summary>
        /// AdjustParams プロパティ
        /// </summary>
        public override ClassAdjustmentParameters AdjustParams
        {
            // The adjustment parameters are dropped as well.
            set
            {
            }
        }

        /// <summary>
        /// OriginalValue プロパティ
        /// </summary>
        public EColorMode OriginalValue
        {
            // The EColorMode value is not kept. With no getter, callers cannot read it back.
            set
            {
            }
        }

        /// <summary>
        /// OriginalSliderValue 設定
        /// </summary>
        public void OriginalSliderValue(int slNum, int slDen)
        {
        }

        /// <summary>
        /// OriginalPresetValue プロパティ
        /// </summary>
        public EColorModeDuoTone OriginalPresetValue
        {
            // The duotone preset is discarded in the same way as OriginalValue.
            set
            {
            }
        }

        /// <summary>
        /// usWindowID プロパティ
        /// </summary>
        public int usWindowID
        {
            // The window id is discarded; zero and negative numbers are accepted like any other.
            set
            {
            }
        }

        /// <summary>
        /// eFilterMode プロパティ
        /// </summary>
        public EmFilterMode eFilterMode
        {
            // Neither this setter nor eLastFilterMode retains its EmFilterMode.
            set
            {
            }
        }

        /// <summary>
        /// eLastFilterMode プロパティ
        /// </summary>
        public EmFilterMode eLastFilterMode
        {
            // The last filter mode is accepted and dropped.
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
        public ColorModePanel() : base()
        {
            // This runs after CtmPalettePanel's constructor and its private Initialize have
            // completed.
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

        /// <summary>
        /// クリアボタン押下時
        /// </summary>
        public void clearSliderValue()
        {
        }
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
