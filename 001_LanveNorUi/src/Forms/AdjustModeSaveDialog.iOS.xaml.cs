/*
 * Modal dialog for saving under a name. After the handler is attached, the saved names are loaded
 * into a pick list and its selected item is copied into the text field; separately, the NameList
 * setter rebuilds the shared list control on the UI thread. OK is enabled by a list selection or
 * by text that is not blank, whichever event came last. On OK the process mode decides the work:
 * the filter mode reads the selected set, while any other mode requires a name and shows a message
 * otherwise. Both buttons close through the modal form on a background task.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;

using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Layouts;

using ImageIO;

using LanveNor.Lib;
using LanveNor.Manager.ApplicationManager;
using LanveNor.Ui.Control;
using LanveNor.Ui.AdustPalette;
using LanveNor.Ui.View;

namespace LanveNor.Ui.Forms
{
    /// <summary>
    /// LanveNor.Ui.Forms.AdjustModeSaveDialog.
    /// </summary>
    public partial class AdjustModeSaveDialog : CtmPage4Modal
	{
        /// <summary>
        /// Initializes a new instance of the 	<see cref="LanveNor.Ui.Forms.AdjustModeSaveDialog"/> class.
        /// </summary>
        public AdjustModeSaveDialog()
        {
            InitializeComponent();
            // OK starts disabled; a name in the text field enables it.
            btnOk.IsEnabled = false;
            // Edits re-evaluate OK on every change, including deletions.
            txtSetName.TextChanged += txtSetName_TextChanged;

            // ツールチップの設定
            btnCancel.ToolTip = StringTable.GetInstance().GetString("CANCEL_B");
            btnOk.ToolTip = StringTable.GetInstance().GetString("OK_B");

            this.HandlerChanged += OnHandlerChangedDialog;
        }

        public List<string> NameList
        {
            set
            {
                // Deferred to the UI thread with Dispatcher.Dispatch, so nameList is only replaced
                // when the action runs.
                Action UpdateUIAction = (delegate
                {
                    nameList = value;
                    CtmListViewItem[] items = new CtmListViewItem[Adjust_UpdateDelete.ADJUST_MNGR_FU_NUM];
                    for (int j = 0; j < Adjust_UpdateDelete.ADJUST_MNGR_FU_NUM; j++)
                    {
                        items[j] = new CtmListViewItem(Frames.BtnLabel(ButtonTypes.Adjust_Gyro_U, j + 1), CtmColor4(ColorTypes.W06), CtmColor4(ColorTypes.W061), CtmColor4(ColorTypes.W061), CtmColor4(ColorTypes.BLK26));
                    }

                    AccessManager_Data.GetInstance().lstFU.CustomColumnWidths = new double[] { 230 };
                    // Width is the 230 column plus 5; height is 25 per row, and the list is placed
                    // at 5,145 with that size.
                    AccessManager_Data.GetInstance().lstFU.PixelSize = new PointF(230 + 5, 25 * Adjust_UpdateDelete.ADJUST_MNGR_FU_NUM);
                    AccessManager_Data.GetInstance().lstFU.HeaderText = new string[]
                    {
                    "  " + StringTable.GetInstance().GetString("GRID_NAME")
                    };
                    AccessManager_Data.GetInstance().lstFU.MultiSelection = false;
                    AccessManager_Data.GetInstance().lstFU.Content = items;

                    AbsLayout.SetLayoutBounds(AccessManager_Data.GetInstance().lstFU, new Rect(5, 145, AccessManager_Data.GetInstance().lstFU.PixelSize.X, AccessManager_Data.GetInstance().lstFU.PixelSize.Y));
                    AbsLayout.SetLayoutFlags(AccessManager_Data.GetInstance().lstFU, AbsoluteLayoutFlags.None);
                    AbsLayout.Add(AccessManager_Data.GetInstance().lstFU);
                    // Assigned rather than added, so it replaces any handler left on the shared
                    // lstFU by another dialog.
                    AccessManager_Data.GetInstance().lstFU.SelectionDidChanged = HandleSelectionDidChange;
                }
                );
                Dispatcher.Dispatch(UpdateUIAction);
            }
        }

        private void OnHandlerChangedDialog(System.Object sender, EventArgs evt)
        {
            AdjustSaveDialogRead();

            // Names are appended in array order, and the text field is filled only when at least
            // one name exists, taking whatever item the pick list reports as selected.
            foreach (string name in AccessManager_Adjust.GetInstance().adjustDataName)
            {
                pickListName.Add(name);
            }

            if (AccessManager_Adjust.GetInstance().adjustDataName.Length > 0)
            {
                txtSetName.Text = (string)pickListName.SelectedItem;
            }
        }
        public string SelectedName
        {
            get
            {
                return selectedName;
            }
            private set
            {
                selectedName = value;
                // A non-null name enables OK even when the text field is empty; the next edit can
                // disable it again through txtSetName_TextChanged.
                btnOk.IsEnabled = selectedName != null;
            }
        }

        public void AwakeFromNib()
        {
            // ホバー時の文言設定
            btnCancel.ToolTip = StringTable.GetInstance().GetString("CANCEL_B");
            btnOk.ToolTip = StringTable.GetInstance().GetString("OK_B");
        }

        protected void Dispose(bool disposing)
        {
            Debug.Assert(Object.ReferenceEquals(Forms.GetInstance().PageAdjustModeSave, this));

            Forms.GetInstance().PageAdjustModeSave = null;
        }

        public void HandleSelectionDidChange(System.Object sender, SelectedItemChangedEventArgs evt)
        {
            // The row index picks from nameList, which must be long enough for the chosen row.
            SelectedName = nameList[evt.SelectedItemIndex];

            btnOk.IsEnabled = true;
        }

        // response

        public void dialogOk(object sender, System.EventArgs e)
        {
            if (!btnOk.IsEnly) return;

            // ダイアログを閉じる
            btnOk.IsEnly = true;

            string name = SelectedName;

            // In the filter mode the selected set is read and the dialog closes without checking
            // the text field; every other mode requires both a selected name and a non-empty text
            // field.
            switch (m_ProcessMode)
            {
                case EPaletteProcessMode.MENU_FILE_ADJUSTMENT_FILTER:
                    DortanexUtil.GetInstance().ReadingSetData((SelectedName.ToString()));
                    break;
                default:
                    if (string.IsNullOrEmpty(name) || (txtSetName.Length == 0))
                    {
                        FormCustomMsgDialog.GetInstance().PageCustom.ShowMessageStack7(StringTable.GetInstance().GetString("NO_ENTERED_NAME"), 1);
                        // Returning here leaves the dialog open after the message.
                        return;
                    }
                    break;
            }

            // (true, -1) marks the OK path for the modal form; Cancel closes with no arguments.
            Task.Run(() => Forms.GetInstance().Frm_AdjustSaveDialog.CloseModalPage(true, -1));
        }

        public void dialogCancel(object sender, System.EventArgs e)
        {
            string evtType = e.GetType().ToString();
            // Only key events are gated by btnCancel.IsEnly; clicks close directly.
            if (evtType.Contains("KeyEvent"))
            {
                if (!btnCancel.IsEnly) return;

                // ダイアログを閉じる
                btnCancel.IsEnly = true;

                Task.Run(() => Forms.GetInstance().Frm_AdjustSaveDialog.CloseModalPage());
            }
            else
            {
                Task.Run(() => Forms.GetInstance().Frm_AdjustSaveDialog.CloseModalPage());
            }
        }
        /// <summary>
        /// Text that is empty or only spaces disables OK: "  " becomes "" once spaces are removed,
        /// while "a b" keeps OK enabled. Only the space character is stripped, so a tab counts as
        /// text.
        /// </summary>
        private void txtSetName_TextChanged(System.Object sender, TextChangedEventArgs e)
        {
            /*
             * テキストの変更、削除時の処理
             * 
            */
            if(string.IsNullOrEmpty(txtSetName.Text) || string.IsNullOrEmpty(txtSetName.Text.Replace(" ", "")))
            {
                btnOk.IsEnabled = false;
            }
            else
            btnOk.IsEnabled = true;

        }
    }
}
