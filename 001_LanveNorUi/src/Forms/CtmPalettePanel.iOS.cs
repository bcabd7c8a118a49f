/*
 * Base class for the palette panels: a MAUI ContentView with set-only properties for title, panel
 * type, batch mode, checked state and collapsed state, plus virtual members that subclasses
 * override. The Type, BatchDisplay and Checked setters do the actual work by switching the
 * visibility and enabled state of btnOpenClose, DisplayNow, DisplayBase, Separator and chkSelect.
 * Type always unchecks chkSelect, so a caller that wants a checked panel must set Checked after
 * Type. The virtual setters, handler methods, HideButtons, SetContentHeight, AddContent and the
 * open/close handler have empty bodies here. eProcessMode is the one readable state, and only
 * subclasses can write it.
 */
using LanveNor.Common;
using LanveNor.Common.Constants;
using LanveNor.Manager.FileIoManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Ui.AdustPalette;
using LanveNor.Ui.Control;
using Microsoft.Maui.Controls;
using System;
using System.Diagnostics.CodeAnalysis;

namespace LanveNor.Ui.Forms
{
    /// <summary>
    /// 各種ツールパレットの親クラス
    /// </summary>
    public partial class CtmPalettePanel : ContentView
    {
        #region イベント

        /// <summary>
        /// 開閉ボタン押下イベント
        /// </summary>
        internal event EventHandler OpenCloseChanged;

        #endregion

        #region プロパティ

        /// <summary>
        /// Title プロパティ
        /// </summary>
        public string Title
        {
            set
            {
                // This returns early when lblTitle is null. Otherwise the setter has no further
                // step, so the assigned title is not applied to lblTitle here.
                if (null == lblTitle)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Type プロパティ
        /// </summary>
        public PALETTE_PANEL_TYPE Type
        {
            set
            {
                // A value that matches no case leaves all visibility and enabled states unchanged,
                // but it still reaches the chkSelect reset below.
                switch (value)
                {
                    // NONE hides every control, including the open/close button.
                    case PALETTE_PANEL_TYPE.NONE:
                        btnOpenClose.IsVisible = false;
                        DisplayNow.IsVisible = false;
                        DisplayBase.IsVisible = false;
                        Separator.IsVisible = false;
                        break;
                    // DISPLAY_ONLY shows all four controls but does not change IsEnabled. If
                    // NORMAL or BatchDisplay disabled DisplayNow and DisplayBase earlier, they
                    // become visible yet stay disabled.
                    case PALETTE_PANEL_TYPE.DISPLAY_ONLY:
                        btnOpenClose.IsVisible = true;
                        DisplayNow.IsVisible = true;
                        DisplayBase.IsVisible = true;
                        Separator.IsVisible = true;
                        break;
                    // COMPARE_AND_OPEN and NORMAL give the same visibility: only btnOpenClose is
                    // shown.
                    case PALETTE_PANEL_TYPE.COMPARE_AND_OPEN:
                        btnOpenClose.IsVisible = true;
                        DisplayNow.IsVisible = false;
                        DisplayBase.IsVisible = false;
                        Separator.IsVisible = false;
                        break;
                    // NORMAL also disables DisplayNow and DisplayBase. This class only ever sets
                    // IsEnabled to false, never back to true.
                    case PALETTE_PANEL_TYPE.NORMAL:
                        btnOpenClose.IsVisible = true;
                        DisplayNow.IsVisible = false;
                        DisplayBase.IsVisible = false;
                        Separator.IsVisible = false;
                        DisplayNow.IsEnabled = false;
                        DisplayBase.IsEnabled = false;
                        break;
                }

                // This runs for every value, matched or not, so choosing a type always clears the
                // checkbox. Example: Checked = true followed by Type = NORMAL leaves chkSelect
                // unchecked.
                chkSelect.IsChecked = false;
            }
        }

        /// <summary>
        /// バッチ画面アクティブ プロパティ
        /// </summary>
        public virtual bool BatchDisplay{
            set
            {
                // Only the open/close button depends on the flag: true hides it and false shows
                // it.
                if (value)
                {
                    btnOpenClose.IsVisible = false;
                }
                else
                {
                    btnOpenClose.IsVisible = true;
                }
                // Whatever the flag, the two display controls are disabled and hidden along with
                // the separator. Example: BatchDisplay = false after Type = DISPLAY_ONLY shows
                // btnOpenClose but hides DisplayNow, DisplayBase and Separator.
                DisplayNow.IsEnabled = false;
                DisplayBase.IsEnabled = false;
                DisplayNow.IsVisible = false;
                DisplayBase.IsVisible = false;
                Separator.IsVisible = false;
            }
        }

        /// <summary>
        /// LoupeLock Status 取得、設定プロパティ
        /// </summary>
        public virtual bool LoupeLockActive
        {
            // The body is empty. Subclass overrides that call base.LoupeLockActive end up here and
            // change nothing.
            set
            {
            }
        }

        /// <summary>
        /// パレットパネル展開時 チェック状態
        /// </summary>
        public bool Checked
        {
            set
            {
                // The value is written straight to chkSelect; a later Type assignment resets it to
                // false.
                chkSelect.IsChecked = value;
            }
        }

        /// <summary>
        /// パレットパネル折りたたみ パレット状態
        /// </summary>
        public bool Collapsed
        {
            set
            {
                // Only true does anything, and it calls HideButtons, whose body is empty. Setting
                // false does not show any buttons again.
                if (value)
                {
                    HideButtons();
                }
            }
        }

        /// <summary>
        /// CapabilityData プロパティ
        /// </summary>
        public virtual ClassDllCapabilityData CapabilityData
        {
            // The body is empty; every subclass override replaces it rather than adding to it.
            set
            {
            }
        }

        /// <summary>
        /// AdjustParams プロパティ
        /// </summary>
        public virtual ClassAdjustmentParameters AdjustParams
        {
            // This is an empty virtual setter, overridden in the same way as CapabilityData.
            set
            {
            }
        }

        #endregion

        #region パブリックメソッド

        /// <summary>
        /// コンストラクタ
        /// </summary>
        [SuppressMessage("Usage", "CA2214:Call virtual methods from Constructors", Justification = "Xamarinデザイナの前提条件であるためVirtualメソッドのまま使用する。")]
        public CtmPalettePanel()
        {
            // Initialize is private, so a derived constructor cannot replace it. Each derived
            // constructor that chains with base() runs this Initialize first and then its own.
            Initialize();
        }

        /// <summary>
        /// Nib読込後初期化処理
        /// </summary>
        public virtual void AwakeFromNib()
        {
        }

        /// <summary>
        /// スライダー値更新
        /// </summary>
        /// <param name="newMode">選択モード</param>
        public virtual void UpdatedPickerMode(E_SELF_ADJ newMode)
        {
        }

        /// <summary>
        /// スライダー値更新
        /// </summary>
        /// <param name="currentMode">選択モード</param>
        public virtual void UpdatedPickerValue(E_SELF_ADJ currentMode, ClassAdjustmentParameters param)
        {
        }

        /// <summary>
        /// パレット[+]ツールタップ時イベント追加
        /// </summary>
        /// <param name="func">パレット[+]ツールタップ時イベント関数</param>
        public virtual void PlusEqualAdjustParamChanged(AdjustParamChangedEventHandler func) { }

        /// <summary>
        /// パレット[-]ツールタップ時イベント追加
        /// </summary>
        /// <param name="func">パレット[-]ツールタップ時イベント関数</param>
        public virtual void MinusEqualAdjustParamChanged(AdjustParamChangedEventHandler func) { }

        /// <summary>
        /// サイズ変更対応
        /// </summary>
        /// <param name="minusHeightValue">サイズ変更後の値</param>
        protected void SetContentHeight(float minusHeightValue)
        {
        }

        #endregion

        #region プロテクトメソッド

        /// <summary>
        /// リソース解放
        /// </summary>
        /// <param name="disposing">マネージリソース解放フラグ</param>
        protected virtual void Dispose(bool disposing)
        {
        }

        /// <summary>
        /// ボタン非表示
        /// </summary>
        protected void HideButtons()
        {
        }

        /// <summary>
        /// Add functions to Content Property of ContentView.
        /// </summary>
        /// <param name="content">The added content.</param>
        protected virtual void AddContent(Microsoft.Maui.Controls.View content)
        {
        }

        #endregion

        #region プロテクトプロパティ

        /// <summary>
        /// eProcessMode プロパティ
        /// </summary>
        public EPaletteProcessMode eProcessMode
        {
            // This gives public read access to the current process mode, which starts at
            // EPaletteProcessMode.None.
            get;
            // Only this class and its subclasses can write the value. The derived panels'
            // ProcessMode setters do not, so the value stays None.
            protected set;
        } = EPaletteProcessMode.None;
        #endregion

        #region プライベートメソッド

        /// <summary>
        /// 初期化
        /// </summary>
        private void Initialize()
        {
        }

        /// <summary>
        /// 開閉ボタン押下時処理
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベント引数</param>
        private void HandleOpenCloseActivated(object sender, EventArgs e)
        {
        }

        #endregion
    }
}
