/*
 * Modal dialog that hosts the batch setting view grv. It gives grv the adjustment parameters, the
 * capability data and the main window's items, and reacts to its close and tab events.
 * m_BatchSettingParam drives the buttons. In the setting state, OK validates, colours the target
 * items and shows the modal page, and Cancel closes. In the finish state, both buttons mark the
 * run processed and close. In the saving and canceling states, both do nothing. Closing goes
 * through Forms on a background task, and Dispose expects this instance to be the one Forms holds.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;

using Microsoft.Maui.Controls;

using ImageIO;

using LanveNor.Common;
using LanveNor.Lib;
using LanveNor.Manager.ApplicationManager;
using LanveNor.Ui.AdustPalette;
using LanveNor.Ui.Control;
using LanveNor.Ui.View;
using LanveNor.Manager.ImageProcessingManager;

namespace LanveNor.Ui.Forms
{
    /// <summary>
    /// LanveNor.Ui.Forms.BatchSettingDialog.
    /// </summary>
    public partial class BatchSettingDialog : CtmPage4Modal
	{
        /// <summary>
        /// Initializes a new instance of the 	<see cref="LanveNor.Ui.Forms.BatchSettingDialog"/> class.
        /// </summary>
        public BatchSettingDialog()
        {
        }
        /// <summary>
        /// Null lists are skipped, leaving PListItem and PSelectList as they were; only this
        /// constructor calls Initialize and with it InitializeComponent.
        /// </summary>
        public BatchSettingDialog(System.Collections.Generic.List<CtmListViewItem> mainWindowItems, System.Collections.Generic.List<CtmListViewItem> mainWindowSelectedItems)
        {
            if (mainWindowItems != null)
            {
                PListItem = mainWindowItems;
            }
            if (mainWindowSelectedItems != null)
            {
                PSelectList = mainWindowSelectedItems;
            }
            
            Initialize();
        }

        private void Initialize()
        {
            InitializeComponent();

            // grv gets the values these fields hold at this point; later assignments through
            // CapabilityData and AdjustParams are forwarded to grv as well.
            grv.AdjustParams = adjustParams;
            grv.CapabilityData = capabilityData;

            grv.IsVisible = true;
            // grv.If starts at 0; the close and OK paths below test grvOuterCtm.If against 1.
            grv.If = 0;
            grv.ClickClose += HandleClickClose;
            grv.ClickTab += HandleClickTab;

            // Each dialog starts in the setting state, the only state in which OK starts a run.
            m_BatchSettingParam = BatchSettingState.BATCH_SETTING_STATE_BATCH_SETTING;

            AbsLayout.Add(grv);

            // Target items are built once a handler exists, from the lists stored by the
            // constructor.
            this.HandlerChanged += OnHandlerChangedLayout;
        }

        private void OnHandlerChangedLayout(System.Object sender, EventArgs evt)
        {
            InitializeTargetItems();
        }

        public void AwakeFromNib()
        {
        }

        protected void Dispose(bool disposing)
        {
            // Expects Forms to still hold this instance before clearing the slot.
            Debug.Assert(Object.ReferenceEquals(Forms.GetInstance().PageBatchSetting, this));

            Forms.GetInstance().PageBatchSetting = null;
        }

        private void HandleClickClose(object sender, BatchSettingCloseEventArgs e)
        {
            if (e.Ok == true)
            {
                // OK keeps the dialog open only when USMPageOption(false) returns false and
                // grvOuterCtm.If is 1; any other combination, and every cancel, closes it.
                if (!grvOuterCtm.USMPageOption(false) && grvOuterCtm.If == 1)
                {
                    return;
                }
                Task.Run(() => Forms.GetInstance().Frm_BatchSettingDialog.CloseModalPage());
            }
            else
            {
                Task.Run(() => Forms.GetInstance().Frm_BatchSettingDialog.CloseModalPage());
            }
        }

        private void HandleClickTab(object sender, EventArgs e)
        {
            // sender must be a CtmButton, and HandleTabActivated in the base view passes the tab
            // button itself. Unknown ids fall to default and change nothing.
            CtmButton tab = (CtmButton)sender;
            consideringMultiScreens?.SetTabButtonsSettings();
            switch (tab.ButtonId)
            {
                case (int)BatchTabType.SETTING_TAB_BTN_DEVELOP:
                    SetView(EPageId.CONF_ADJUST_DIVELOP_SETTINGS_PAGE, false, true, false);
                    break;
                case (int)BatchTabType.SETTING_TAB_BTN_TONE:
                    SetView(EPageId.CONF_TONE_PAGE, false, true, false);
                    break;
                case (int)BatchTabType.SETTING_TAB_BTN_EXP:
                    SetView(EPageId.CONF_EXPOSURE_PAGE, false, true, false);
                    break;
                case (int)BatchTabType.SETTING_TAB_BTN_COLOR:
                    SetView(EPageId.CONF_COLORS_PAGE, false, true, false);
                    break;
                case (int)BatchTabType.SETTING_TAB_BTN_BW:
                    SetView(EPageId.CONF_MONO_PAGE, false, true, false);
                    break;
                default:
                    break;
            }
        }
        private void InitializeTargetItems()
        {
            // The mono flag is passed on so the view builds its target lists for the mono case or
            // the other case.
            grv.InitializeTargetItems(PListItem, PSelectList, grv._BWModeOn ? true : false);
        }

        public ClassDllCapabilityData CapabilityData
        {
            set
            {
                capabilityData = value;
                grv.CapabilityData = value;
            }
        }

        public ClassAdjustmentParameters AdjustParams
        {
            set
            {
                adjustParams = value;
                grv.AdjustParams = value;
            }
        }

        private void HandleFinishProgressDialog(object sender, EventArgs e)
        {
            // Reaching this handler counts as a finished run.
            m_IsProcessed = true;

            Task.Run(async () =>
            {
                // The close waits 100 ms on a background thread and passes false, unlike the
                // button paths.
                await Task.Delay(100).ConfigureAwait(false); // 遅延処理のために一旦処理を待つ
                Forms.GetInstance().Frm_BatchSettingDialog.CloseModalPage(false);
            });
        }


        public void dialogOk(object sender, EventArgs e)
        {
            switch (m_BatchSettingParam)
            {
                case BatchSettingState.BATCH_SETTING_STATE_BATCH_SETTING:
                    // A switch shares one scope, so evtType declared here is reused by the finish
                    // case below. That case must assign evtType itself, because this initialiser
                    // does not run there.
                    string evtType = e.GetType().ToString();
                    if (evtType.Contains("KeyEvent"))
                    {
                        // Only key events pass through the OkBtn.IsEnly guard; clicks skip it.
                        if (!grv.PageFooter.OkBtn.IsEnly) return;
                        // ダイアログを閉じる
                        grv.PageFooter.OkBtn.IsEnly = true;

                    }
                    // 実行開始なら、バッチ設定アイテムに背景色の設定とプログレスウィンドウの表示を行う
                    if (!grvOuterCtm.USMPageOption(true) && grvOuterCtm.If == 1)
                    {
                        // If USMPageOption(true) fails while grvOuterCtm.If is 1, the state stays
                        // unchanged and the dialog stays open.
                        return;
                    }
                    Forms.GetInstance().Frm_BatchSettingDialog.ChangeBgColor();

                    // Items returned by View for the stored lists get the P06 background before
                    // the modal page is shown.
                    foreach (CtmListViewItem item in  this.View(PListItem ,PSelectList))
                    {
                        item.CustomBackColor = CtmColor4(ColorTypes.P06);
                    }

                    Task.Run(() => Forms.GetInstance().Frm_BatchSettingDialog.ShowModalPage());

                    break;
                // Presses during saving or canceling are ignored.
                case BatchSettingState.BATCH_SETTING_STATE_SAVING:
                    return;
                case BatchSettingState.BATCH_SETTING_STATE_FINISH:

                    evtType = e.GetType().ToString();
                    if (evtType.Contains("KeyEvent"))
                    {
                        if (!grv.PageFooter.OkBtn.IsEnly) return;
                        // ダイアログを閉じる
                        grv.PageFooter.OkBtn.IsEnly = true;
                    }
                    // 終了時は閉じるボタンを押された
                    m_IsProcessed = true;
                    // m_IsProcessed is true here, as it is in HandleFinishProgressDialog.
                    Task.Run(() => Forms.GetInstance().Frm_BatchSettingDialog.CloseModalPage());
                    break;
                case BatchSettingState.BATCH_SETTING_STATE_CANCELING:
                    return;
              
            }

        }

        public void dialogCancel(object sender, EventArgs e)
        {
            switch (m_BatchSettingParam)
            {
                case BatchSettingState.BATCH_SETTING_STATE_BATCH_SETTING:

                    string evtType = e.GetType().ToString();
                    if (evtType.Contains("KeyEvent"))
                    {
                        if (!grv.PageFooter.CancelBtn.IsEnly) return;
                        // ダイアログを閉じる
                        grv.PageFooter.CancelBtn.IsEnly = true;
                    }

                    // Cancelling in the setting state records that nothing was processed.
                    m_IsProcessed = false;
                    // バッチ設定中なら、閉じる
                    Task.Run(() => Forms.GetInstance().Frm_BatchSettingDialog.CloseModalPage());
                    break;
                case BatchSettingState.BATCH_SETTING_STATE_SAVING:
                    return;
                case BatchSettingState.BATCH_SETTING_STATE_FINISH:
                    evtType = e.GetType().ToString();
                    if (evtType.Contains("KeyEvent"))
                    {
                        if (!grv.PageFooter.CancelBtn.IsEnly) return;
                        // ダイアログを閉じる
                        grv.PageFooter.CancelBtn.IsEnly = true;
                    }
                    // 終了時は閉じるボタンを押された
                    m_IsProcessed = true;
                    // In the finish state Cancel behaves like OK: the run is marked processed and
                    // the page closes.
                    Task.Run(() => Forms.GetInstance().Frm_BatchSettingDialog.CloseModalPage());
                    break;
                case BatchSettingState.BATCH_SETTING_STATE_CANCELING:
                    return;
            }

        }

        /// <summary>
        /// Each dialog instance creates its own Core.
        /// </summary>
        public Core core = new Core();
    }
}
