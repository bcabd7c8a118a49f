/*
 * Modal dialog for choosing a name to save under. The caller supplies existing names through
 * NameList. SelectedName ends up holding whichever came last: a clicked row or text typed into the
 * name box. OK and cancel only set the modal result, so the caller reads SelectedName after
 * checking for OK.
 */
using Foundation;
using Microsoft.Maui.Controls;
using LanveNor.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.UiParts;
using LanveNor.Ui.UiViews;
using LanveNor.Ui.View;
using System;
using System.Collections.Generic;
using UIKit;

namespace LanveNor.Ui.Forms;

public partial class AdjustModeSaveDialog : CtmPage4Modal
{
    #region --- constructor ---
    public AdjustModeSaveDialog()
    {
        InitializeComponent();
    }

    #endregion

    #region --- public method ---


    public List<string> NameList
    {
        set { tvSetting.AddItems(CommonUtility.StringList2XamarinFormList(value)); }
    }
    /// <summary>
    /// Filled by selecting an existing row or by typing into the name box.
    /// </summary>
    public string SelectedName { get; private set; }
    #endregion

    private void OnHandlerChangedDialog(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// xibから呼ばれる
    /// </summary>
    public void AwakeFromNib()
    {
    }

    protected void Dispose(bool disposing)
    {
    }

    /// <summary>
    /// Ignores a cleared selection, because SelectedItem is null then.
    /// </summary>
    public void HandleSelectionDidChange(object sender, SelectedItemChangedEventArgs e)
    {
        //　セルが選択された時
        if (e.SelectedItem == null) return;
        var item = new CtmListViewItem(e.SelectedItem.ToString());
        SelectedName = item.TextValue;
    }

    /// <summary>
    /// Every text change overwrites SelectedName, so typing after picking a row replaces the row's
    /// name, and picking a row after typing replaces the typed text.
    /// </summary>
    private void txtSetName_TextChanged(object sender, TextChangedEventArgs e)
    {
        SelectedName = e.NewTextValue;
    }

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
