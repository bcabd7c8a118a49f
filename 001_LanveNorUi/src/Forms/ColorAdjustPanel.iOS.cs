/*
 * A CtmPalettePanel subclass that takes batch-display, loupe-lock, capability, adjustment,
 * window-id and filter-mode values, plus picker-mode and [+]/[-] notifications. Only
 * LoupeLockActive and Dispose reach the base class. Every other setter and method, including
 * clearPrevColor and UpdatedPickerMode, has an empty body. Construction runs the CtmPalettePanel
 * constructor first and then this type's private Initialize.
 */
using LanveNor.Common;
using LanveNor.Common.Constants;
using LanveNor.Manager.DownloadManager;
using LanveNor.Manager.FileIoManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Ui.AdustPalette;
using LanveNor.Ui.Control;
using LanveNor.Ui.Dictionary;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using System.Collections.Generic;
using System.Linq;
using RectangleF = LanveNor.Ui.Control.RectangleF;
using SizeF = LanveNor.Ui.Control.SizeF;
using static LanveNor.Ui.Dictionary.DefinitionString;


namespace LanveNor.Ui.Forms
{
    /// <summary>
    /// 色調整ツールパレットパネルクラス
    /// </summary>
    public class ColorAdjustPanel : CtmPalettePanel
    {
        #region プロパティ

        /// <summary>
        /// バッチ画面アクティブ プロパティ
        /// </summary>
        public override bool BatchDisplay
        {
            // This empty override means that for both true and false, btnOpenClose, DisplayNow,
            // DisplayBase and Separator keep their current visibility and enabled state. The
            // CtmPalettePanel setter that would change them is never called.
            set
            {
            }
        }

        /// <summary>
        /// LoupeLock Status 取得、設定プロパティ
        /// </summary>
        public override bool LoupeLockActive
        {
            set
            {
                // The value is forwarded to the base setter, whose body is empty.
                base.LoupeLockActive = value;
            }
        }

        /// <summary>
        /// CapabilityData プロパティ
        /// </summary>
        public override ClassDllCapabilityData CapabilityData
        {
            // The capability data is dropped and the base setter is skipped.
            set
            {
            }
        }

        /// <summary>
        /// AdjustParams プロパティ
        /// </summary>
        public override ClassAdjustmentParameters AdjustParams
        {
            // The adjustment parameters are dropped the same way.
            set
            {
            }
        }

        /// <summary>
        /// usWindowID プロパティ
        /// </summary>
        public int usWindowID
        {
            // usWindowID, eFilterMode and eLastFilterMode are set-only and keep nothing. Their
            // values cannot be read back from this panel, and any int or enum value is accepted.
            set
            {
            }
        }

        /// <summary>
        /// eFilterMode プロパティ
        /// </summary>
        public EmFilterMode eFilterMode
        {
            // The assigned EmFilterMode is not stored.
            set
            {
            }
        }

        /// <summary>
        /// eLastFilterMode プロパティ
        /// </summary>
        public EmFilterMode eLastFilterMode
        {
            // The previous filter mode is not stored either.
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
        public ColorAdjustPanel() : base()
        {
            // This runs after base construction, so its Initialize always follows
            // CtmPalettePanel.Initialize.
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

        /// <summary>
        /// 初期化パレット[初期化]ボタンタップ時呼出処理
        /// </summary>
        public void clearPrevColor()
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
            // The disposing flag goes on to CtmPalettePanel.Dispose, which is empty.
            base.Dispose(disposing);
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
