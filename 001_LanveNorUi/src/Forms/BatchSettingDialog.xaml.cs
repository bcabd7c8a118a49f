/*
 * Modal page that hosts a BatchSettingView for editing adjustment settings on items taken from the
 * main window. The default constructor sizes the layout and the modal holder. The two-argument
 * constructor instead hands the main window's items, selected items and monochrome flag to the
 * view and sets the request list. Initialize sizes and styles the page and subscribes to the
 * view's close and tab events. Capability data and adjustment parameters reach the view only
 * through write-only properties, and OK and cancel only set the modal result.
 */
using Foundation;
using Microsoft.Maui.Controls;
using LanveNor.Common;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Ui.AdustPalette;
using LanveNor.Ui.Control;
using LanveNor.Ui.UiParts;
using LanveNor.Ui.View;
using System;
using System.Collections.Generic;
using UIKit;
using static LanveNor.Common.EAdjustmentParameters;

namespace LanveNor.Ui.Forms;

/// <summary>
/// バッチ調整編集ダイアログ
/// </summary>
public partial class BatchSettingDialog : CtmPage4Modal
{
    // ダイアログ横幅
    private const double DEFAULT_WIDTH = 640 ;
    /// <summary>
    /// Padding added on each side of the holder width in the default constructor; at zero the
    /// holder is exactly DEFAULT_WIDTH, 640.
    /// </summary>
    private const double DEFAULT_OFFSET = 0;
    // ダイアログ高さ
    private const double DEFAULT_HEIGHT = 280 + 4;
    // 背景色
    private const ConstantsDef.StateColorKind BG_COLORKIND = ConstantsDef.StateColorKind.FormBackground;
    #region ---- instance fields ----
    /// <summary>
    /// カスタム調整ダイアログ
    /// </summary>
    private BatchSettingView view = new BatchSettingView();
    #endregion
    public BatchSettingDialog()
    {
        InitializeComponent();
        // The layout becomes 640 by 284. The holder below gets width 640 + 2 × 0 = 640 and height
        // 284 + DIALOG_ADD_HEIGHT + 30. Both calls need Content.Content to be an
        // iOSPage4ModalUIHolder.
        AbsLayout.WidthRequest = DEFAULT_WIDTH;
        AbsLayout.HeightRequest = DEFAULT_HEIGHT;

        // モダル表示依存のせい
        (Content.Content as iOSPage4ModalUIHolder).SetWidth(DEFAULT_WIDTH + DEFAULT_OFFSET * 2);
        (Content.Content as iOSPage4ModalUIHolder).SetHeight(DEFAULT_HEIGHT + ConstantsDef.DIALOG_ADD_HEIGHT + 30);

        // Hooks size changes of the content to OnHandlerChangedLayout, whose body is empty.
        Content.SizeChanged += OnHandlerChangedLayout;
    }

    public BatchSettingDialog(List<CtmListViewItem> mainWindowItems, List<CtmListViewItem> mainWindowSelectedItems)
    {
        InitializeComponent();
        
        // The main window's monochrome flag decides whether the view's profile selector switches
        // to mono palette mode.
        this.view.InitializeTargetItems(mainWindowItems, mainWindowSelectedItems, MainWindow.MonochromeFlag);
        this.requestList = ConstantsDef.REQUEST_LIST_BATCH_SETTING;
    }


    #region ---- overrider methods ----
    private void Initialize()
    {
        AbsLayout.WidthRequest = DEFAULT_WIDTH;
        // The layout here is 40 taller than in the default constructor, 324. The holder takes
        // width without the offset and keeps the same height formula.
        AbsLayout.HeightRequest = DEFAULT_HEIGHT + 40;

        // モダル表示依存のせい
        (Content.Content as iOSPage4ModalUIHolder).SetWidth(DEFAULT_WIDTH);
        (Content.Content as iOSPage4ModalUIHolder).SetHeight(DEFAULT_HEIGHT + ConstantsDef.DIALOG_ADD_HEIGHT + 30);

        // The view gets the dialog width, height 285.5 (284 plus 1.5), and the zero offset.
        view.Initialize(DEFAULT_WIDTH, DEFAULT_HEIGHT + 1.5f, DEFAULT_OFFSET);

        this.DialogSetNormalMode(_equalStyle: false,
            _isNormalModal: false,
            _style: Ui.AbsLayout.CtmAbsLayout.DialogCloseButtonStyle.NONE);

        this.SetBackgroundColor(BG_COLORKIND,isUpdate:true);
        AbsLayout.BackgroundColor = ConstantsDef.SystemColor.Window;

        // Close and tab events from the view are routed to this page; running this subscription a
        // second time would call each handler twice per event.
        view.ClickClose += HandleClickClose;
        view.ClickTab += HandleClickTab;

        this.requestList = ConstantsDef.REQUEST_LIST_BATCH_SETTING;
    }

    private void OnHandlerChangedLayout(object sender, EventArgs evt)
    {
    }

    /// <summary>
    /// xibから呼ばれる
    /// </summary>
    public void AwakeFromNib()
    {
        view.AwakeFromNib();
    }

    protected void Dispose(bool disposing)
    {
        view.Dispose();
    }
    private void HandleClickClose(object sender, BatchSettingCloseEventArgs e)
    {
     }
    private void HandleClickTab(object sender, EventArgs e)
    {
        // A null SettingView counts as hidden, so a tab tap only hides the main window's setting
        // view when it exists and is visible.
        var isSetting = MainWindow.SettingView == null ? false : MainWindow.SettingView.Visibility;
        if(isSetting)
        {
            MainWindow.SettingView.Visibility = false;
        }
    }
    #endregion
    private void InitializeTargetItems()
    {
    }
    /// <summary>
    /// 選択中のパレット現像の圧縮状態　true：圧縮　false：非圧縮
    /// </summary>
    public ClassDllCapabilityData CapabilityData { set { view.CapabilityData = value; } }
    /// <summary>
    /// 調整値リストのデータ構造入力用（レイアウト更新用）
    /// </summary>
    public ClassAdjustmentParameters AdjustParams { set { view.AdjustParams = value; } }
    #region ---- actions ----

    private void HandleFinishProgressDialog(object sender, EventArgs e)
    {
    }
    #endregion
    #region ---- actionHandler ----
    public void dialogOk(object sender, EventArgs e)
    {
        SetModalResult(CtmPageResult.OK);
    }

    public void dialogCancel(object sender, EventArgs e)
    {
        SetModalResult(CtmPageResult.CANCEL);
    }
    #endregion
}
