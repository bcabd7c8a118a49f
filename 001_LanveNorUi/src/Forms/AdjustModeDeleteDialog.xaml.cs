/*
 * Modal dialog that lists names and records the one the user picks. The caller fills the list
 * through NameList, then reads SelectedName after the dialog closes. The OK and cancel handlers
 * only set the modal result, so that result is what tells the caller whether the pick counts.
 */
using Foundation;
using Microsoft.Maui.Controls;
using LanveNor.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.UiParts;
using LanveNor.Ui.View;
using System;
using System.Collections.Generic;
using UIKit;

namespace LanveNor.Ui.Forms;

public partial class AdjustModeDeleteDialog : CtmPage4Modal
{
    public AdjustModeDeleteDialog()
    {
        InitializeComponent();

        // 保存ボタン
        btnOk.setCaption(UiMessageDef.BUTTON_CAPTION_OK);
        btnOk.setBackgroundColor();

        // キャンセルボタン
        btnCancel.setCaption(UiMessageDef.BUTTON_CAPTION_CANCEL);
        btnCancel.setBackgroundColor();
    }

    public List<string> NameList
    {
        set
        {
            tvSetting.AddItems(CommonUtility.StringList2XamarinFormList(value));
        }
    }
    public string SelectedName { get; private set; }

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
    /// Stores the text of the newly selected row in SelectedName by wrapping SelectedItem's string
    /// in a CtmListViewItem and reading its TextValue. The value stays set whichever button later
    /// closes the dialog.
    /// </summary>
    public void HandleSelectionDidChange(object sender, SelectedItemChangedEventArgs e)
    {
        //　セルが選択された時
        var item = new CtmListViewItem(e.SelectedItem.ToString());
        SelectedName = item.TextValue;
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
