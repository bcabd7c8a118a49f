/*
 * Base content view for the batch setting screen. It fills a profile selector with main-window
 * items, gives a level adjustment control the selector's adjustment list, and turns button presses
 * into close and tab events for a hosting page. The If setter works as a numeric command: 1 calls
 * isClickClose, 2 saves levelAdjust1, 4 calls releaseSppaSelector, and any other value does
 * nothing. A close event reports OK only when the pressed button carries the OK id, so
 * InitilaizeButtons must run on the buttons before a press is handled.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Microsoft.Maui.Controls;

using LanveNor.Common;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.AdustPalette;
using LanveNor.Ui.Control;
using LanveNor.Ui.UiParts;
using LanveNor.Ui.View;
using UIKit;

using static LanveNor.Common.EAdjustmentParameters;
using static LanveNor.Ui.AdustPalette.PaletteEnum;

using Rect = Microsoft.Maui.Graphics.Rect;
using iSize = System.Drawing.Size;

namespace LanveNor.Ui.Forms;

public partial class BatchSettingViewBase : ContentView
{
    public int If { set { if (value == 1) { isClickClose(); } else if (value == 2) { levelAdjust1.Save(); } else if (value == 4) { releaseSppaSelector(); } } }

    /// <summary>
    /// Both events start with an empty delegate, so they are non-null unless reassigned and can be
    /// raised with no subscribers.
    /// </summary>
    internal event BatchSettingCloseEventHandler ClickClose = delegate { };
    internal event System.EventHandler ClickTab = delegate { };
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public BatchSettingViewBase()
    {
    }
    private void Initialize()
    {

    }

    #region ---- overrider methods ----
    /// <summary>
    /// [abstract]xibから呼ばれる
    /// </summary>
    public virtual void AwakeFromNib()
    {
    }

    protected void releaseSppaSelector()
    {
    }

    protected virtual void Dispose(bool disposing)
    {
    }
    #endregion
    /// <summary>
    /// Only the cancel button is styled here; OK and cancel get the button ids that the close
    /// handler reads, and the optional colour and mono buttons are left unchanged.
    /// </summary>
    protected void InitilaizeButtons(CtmButton btnOk, CtmButton btnCancel, CtmButton btnColor = null, CtmButton btnMono = null)
    {
        btnOk.ButtonId = (int)ButtonId.BTN_ID_BUTTON_OK;
        btnCancel.ButtonId = (int)ButtonId.BTN_ID_BUTTON_CANCEL;
        // キャンセルボタン
        btnCancel.setBackgroundColor();
        btnCancel.setCaption(UiMessageDef.BUTTON_CAPTION_CANCEL);
    }
    /// <summary>
    /// バッチ設定対象のメインウィンドウ上のアイテム一覧と選択中のアイテム一覧を初期化する。
    /// </summary>
    /// <param name="allItems">メインウィンドウ上のすべてのアイテム</param>
    /// <param name="selectedItems">メインウィンドウ上の選択中のアイテム</param>
    public void InitializeTargetItems(List<CtmListViewItem> allItems, List<CtmListViewItem> selectedItems, bool bMono)
    {
        adjustProfileSelector.InitializeTargetItems(allItems,
                                                    selectedItems,
                                                    bProfile: true);
        if (bMono)
        {
            adjustProfileSelector.IsMonoPaletteMode = true;
        }

        adjustProfileSelector.setBackgroundColor(UiCommonDef.TEXT_AREA_BG_COLORKIND);

        // The level control is given the selector's adjustList before any index is chosen.
        levelAdjust1.SetPalettes(adjustProfileSelector.adjustList);

        // A non-empty list starts at index 1, not 0; with three profiles, for example, the second
        // one is selected. An empty list sets the index to -1, and only in that case does
        // levelAdjust1 load values from the selector's current index.
        var nonIndex = adjustProfileSelector.adjustList.Count > 0 ? 1 : -1;
        adjustProfileSelector.selectedIndex = nonIndex;
        if (adjustProfileSelector.adjustList.Count > 0)
        {
        }
        else
        {
            levelAdjust1.setAdjustValueFromSelectedIndex(adjustProfileSelector.selectedIndex);
        }
    }

    /// <summary>
    /// 現像プロファイルの初期化。
    /// </summary>
    protected void InitializeSppaSelector(CtmSppaSelectorH sppaSelector)
    {
    }

    /// <summary>
    /// 現像プロファイルのセレクトボックスが変更された時に実行されるハンドラ
    /// （調整スライダーのレイアウトを更新する）
    /// </summary>
    protected void HandleSppaSelectionChanged(object sender, EventArgs evt)
    {
    }

    protected void HandleCloseActivated(object sender, EventArgs e)
    {
        // Senders that are not a CtmButton raise no close event.
        if (sender is CtmButton btn)
        {
            // Ok is true only for a button whose id is BTN_ID_BUTTON_OK, so any other CtmButton,
            // including one with no id set, reports a cancel close.
            var close = new BatchSettingCloseEventArgs { Ok = btn.ButtonId == (int)ButtonId.BTN_ID_BUTTON_OK };
            if (ClickClose != null)
            {
                // The event is raised through CtmButton.doubleButtonBlock, with the pressed button
                // as sender.
                CtmButton.doubleButtonBlock(()=> {
                    ClickClose?.Invoke(btn, close);
                });
            }
        }
    }

    protected void HandleTabActivated(object sender, EventArgs e)
    {
        isClickTab();
    }

    public ClassDllCapabilityData CapabilityData
    {
        set
        {
        }
    }

    /// <summary>
    /// 調整値リストのデータ構造入力用（レイアウト更新用）
    /// </summary>
    public ClassAdjustmentParameters AdjustParams { set; get; }

    public virtual void SetUpdateAdjust(ref List<EAdjustmentParameters> param2)
    {
    }

    /// <summary>
    /// 調整値変更のハンドラ
    /// </summary>
    protected void HandleAdjustPaletteParamChanged(Common.EAdjustmentParameters id, AdustPalette.AdjustChangeParam param)
    {
    }
    #region ---- others ----
    /// <summary>
    /// （調整値がいじられた時の）プロファイルリスト表示変更のハンドラー
    /// </summary>
    protected void HandleCustomNameEdited(object sender, CustomNameEditEventArgs e)
    {
    }
    public void HandleAdjustLstChanged(object sender, EventArgs e)
    {
    }
    private void SetupAdjustParams2CustomName(EPaletteProcessMode processMode, string selectName)
    {
    }
    #endregion
}
