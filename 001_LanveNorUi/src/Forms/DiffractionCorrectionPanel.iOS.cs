/*
 * A CtmPalettePanel subclass that takes capability data, adjustment parameters, a process mode and
 * [+]/[-] handlers, with empty bodies throughout and no calls to the base class. Construction runs
 * the CtmPalettePanel constructor and then this type's private Initialize. AwakeFromNib and
 * Dispose override the base versions with empty bodies as well.
 */
using System.Diagnostics.CodeAnalysis;
using LanveNor.Common;
using LanveNor.Common.Constants;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.MainProcessManager;
using LanveNor.Ui.AdustPalette;
using LanveNor.Ui.Control;
using LanveNor.Ui.Dictionary;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using LanveNor.Maui.Ui;

namespace LanveNor.Ui.Forms
{
    /// <summary>
    /// 回折補正ツールパレットパネルクラス
    /// </summary>
    public class DiffractionCorrectionPanel : CtmPalettePanel
    {
        #region プロパティ

        /// <summary>
        /// CapabilityData プロパティ
        /// </summary>
        public override ClassDllCapabilityData CapabilityData
        {
            // The override drops the value and skips the base setter.
            set
            {
            }
        }

        /// <summary>
        /// AdjustParams プロパティ
        /// </summary>
        public override ClassAdjustmentParameters AdjustParams
        {
            // The adjustment parameters are not kept, so nothing on the panel reflects them.
            set
            {
            }
        }

        /// <summary>
        /// ProcessMode プロパティ
        /// </summary>
        public EPaletteProcessMode ProcessMode
        {
            // The inherited eProcessMode is not written here and keeps its initial
            // EPaletteProcessMode.None.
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
        public DiffractionCorrectionPanel() : base()
        {
            // This is called once the CtmPalettePanel constructor and its private Initialize have
            // run.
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
