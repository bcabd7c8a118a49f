/*
 * Modal dialog for choosing one entry to delete. The NameList setter rebuilds a shared list
 * control on the UI thread and routes its selection back here. Each selection sets SelectedName
 * and enables OK. OK closes the page with (true, -1) through the modal form on a background task,
 * but only when a name is chosen; otherwise a message is shown and the dialog stays open. Dispose
 * expects this instance to be the one registered in Forms and clears that slot.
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
    /// LanveNor.Ui.Forms.AdjustModeDeleteDialog.
    /// </summary>
    public partial class AdjustModeDeleteDialog : CtmPage4Modal
	{
        /// <summary>
        /// Initializes a new instance of the 	<see cref="LanveNor.Ui.Forms.AdjustModeDeleteDialog"/> class.
        /// </summary>
        public AdjustModeDeleteDialog()
        {
            InitializeComponent();

            // OK stays disabled until HandleSelectionDidChange sets a name, and Cancel is the
            // default button.
            btnCancel.IsDefaultButton = true;
            btnOk.IsEnabled = false;

            // ツールチップの設定
            btnCancel.ToolTip = StringTable.GetInstance().GetString("CANCEL_B");
            btnOk.ToolTip = StringTable.GetInstance().GetString("OK_B");
            this.HandlerChanged += OnHandlerChangedDialog;
        }

        public List<string> NameList
        {
            set
            {
                // The whole rebuild, storing nameList included, runs later on the UI thread
                // through Dispatcher.Dispatch, so the setter returns before either the list or
                // nameList changes.
                Action UpdateUIAction = (delegate
                {
                    nameList = value;
                    // One row per slot, ADJUST_MNGR_FU_NUM in all, labelled by slot number from 1
                    // upward; the row text comes from Frames.BtnLabel, not from the names passed
                    // in.
                    CtmListViewItem[] items = new CtmListViewItem[Adjust_UpdateDelete.ADJUST_MNGR_FU_NUM];
                    for (int j = 0; j < Adjust_UpdateDelete.ADJUST_MNGR_FU_NUM; j++)
                    {
                        items[j] = new CtmListViewItem(Frames.BtnLabel(ButtonTypes.Adjust_Gyro_U, j + 1), CtmColor4(ColorTypes.W06), CtmColor4(ColorTypes.W061), CtmColor4(ColorTypes.W061), CtmColor4(ColorTypes.BLK26));
                    }

                    AccessManager_Data.GetInstance().lstFU.CustomColumnWidths = new double[] { 350 };
                    // Size is the 350 column plus 5, by 25 per row; with 4 rows that gives 355 by
                    // 100, and the same size becomes the layout bounds below.
                    AccessManager_Data.GetInstance().lstFU.PixelSize = new PointF(350 + 5, 25 * Adjust_UpdateDelete.ADJUST_MNGR_FU_NUM);
                    AccessManager_Data.GetInstance().lstFU.HeaderText = new string[]
                    {
                    "  " + StringTable.GetInstance().GetString("GRID_COUNT")
                    };
                    AccessManager_Data.GetInstance().lstFU.MultiSelection = false;
                    AccessManager_Data.GetInstance().lstFU.Content = items;

                    AbsLayout.SetLayoutBounds(AccessManager_Data.GetInstance().lstFU, new Rect(4, 4, AccessManager_Data.GetInstance().lstFU.PixelSize.X, AccessManager_Data.GetInstance().lstFU.PixelSize.Y));
                    AbsLayout.SetLayoutFlags(AccessManager_Data.GetInstance().lstFU, AbsoluteLayoutFlags.None);

                    AbsLayout.Add(AccessManager_Data.GetInstance().lstFU);
                    // Assigned rather than added, so it replaces any handler that another dialog
                    // using the same shared lstFU left on it.
                    AccessManager_Data.GetInstance().lstFU.SelectionDidChanged = HandleSelectionDidChange;
                }
                );
                Dispatcher.Dispatch(UpdateUIAction);
            }
        }
        private void OnHandlerChangedDialog(System.Object sender, EventArgs evt)
        {
            AdjustDeleteDialogRead();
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
                // OK follows the selection, so a null name disables it.
                btnOk.IsEnabled = selectedName != null;
            }
        }

        public void AwakeFromNib()
        {
            pickListName.SelectItemAtIndex(0);
        }

        protected void Dispose(bool disposing)
        {
            // Expects Forms to still hold this instance, then clears the slot so the page is no
            // longer reached through it.
            Debug.Assert(Object.ReferenceEquals(Forms.GetInstance().PageAdjustModeDelete, this));

            Forms.GetInstance().PageAdjustModeDelete = null;
        }

        public void HandleSelectionDidChange(System.Object sender, SelectedItemChangedEventArgs e)
        {
            // The row index is used directly into nameList, so nameList must have at least as many
            // entries as the row chosen.
            SelectedName = nameList[e.SelectedItemIndex];

            btnOk.IsEnabled = true;
        }


        public void dialogOk(object sender, System.EventArgs e)
        {
            // This guard returns whenever IsEnly is false; after it passes, IsEnly is set to false.
            if (!btnOk.IsEnly) return;

            // ダイアログを閉じる
            btnOk.IsEnly = false;

            // With no name chosen, the message is shown and IsEnly is restored so OK can be
            // pressed again.
            if (string.IsNullOrEmpty(selectedName))
            {
                FormCustomMsgDialog.GetInstance().PageCustom.ShowMessageStack7(StringTable.GetInstance().GetString("NO_SELECT_GRID"), 1);
                btnOk.IsEnly = true;

                return;
            }

            // The close runs on a background task and passes (true, -1) for the OK path; Cancel
            // closes with no arguments.
            Task.Run(() => Forms.GetInstance().Frm_AdjustDeleteDialog.CloseModalPage(true, -1));

        }

        public void dialogCancel(object sender, System.EventArgs e)
        {
            string evtType = e.GetType().ToString();
            // Key events go through the btnCancel.IsEnly guard, so repeated keys close only once;
            // clicks close directly without it.
            if (evtType.Contains("KeyEvent"))
            {
                if (!btnCancel.IsEnly) return;

                // ダイアログを閉じる
                btnCancel.IsEnly = false;

                Task.Run(() => Forms.GetInstance().Frm_AdjustDeleteDialog.CloseModalPage());
            }
            else
            {
                Task.Run(() => Forms.GetInstance().Frm_AdjustDeleteDialog.CloseModalPage());
           }
            return;
        }
    }
}
