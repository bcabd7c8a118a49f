/*
 * Shared base view for batch setting pages. Callers wire their OK, Cancel and optional colour and
 * mono tab buttons through InitilaizeButtons, and the base turns those clicks into ClickClose and
 * ClickTab events for the hosting dialog. It also keeps the target item lists, the selector id and
 * the adjustment parameters that the dialog pushes in. When the adjustment state has Gvs set, it
 * adjusts palette activation.
 */
using System;
using System.Linq;

using Microsoft.Maui.Controls;

using ImageIO;

using LanveNor.Common;
using LanveNor.Lib;
using LanveNor.Ui.AdustPalette;
using LanveNor.Ui.Control;
using LanveNor.Ui.UiParts;
using LanveNor.Ui.View;
using LanveNor.Manager.ImageProcessingManager;

namespace LanveNor.Ui.Forms
{

	public partial class BatchSettingViewBase : ContentView
	{
        #region swift

        public int If { set; get; }

        #region イベント定義

        internal event BatchSettingCloseEventHandler? ClickClose;

        internal event EventHandler? ClickTab;

        #endregion

        public BatchSettingViewBase()
		{
            Initialize();
		}

        /// <summary>
        /// Tab settings are applied first, then the apply button is hidden for every view built on
        /// this base.
        /// </summary>
        private void Initialize()
        {
            consideringMultiScreens?.SetTabButtonsSettings();
            //単眼モデルは無効にしておく
            consideringMultiScreens.PageFooter.ApplyBtn.IsVisible = false;
        }

        public virtual void AwakeFromNib()
        {
        }

        protected void releaseSppaSelector()
        {
            // The owner back-reference is cleared before the field is dropped, so the selector no
            // longer points at this view.
            if (m_sppaSelectorImpl is not null)
            {
                m_sppaSelectorImpl.owner = null;
                m_sppaSelectorImpl = null;
            }
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        protected void InitilaizeButtons(CtmButton btnOk, CtmButton btnCancel, CtmButton? btnColor = null, CtmButton? btnMono = null)
        {
            btnOk.Clicked += HandleCloseActivated;
            // ButtonId tells HandleCloseActivated which button fired; only the OK id yields Ok =
            // true.
            btnOk.ButtonId = (int)ButtonId.BTN_ID_BUTTON_OK;
            btnCancel.Clicked += HandleCloseActivated;
            btnCancel.ButtonId = (int)ButtonId.BTN_ID_BUTTON_CANCEL;

            // Colour and mono tabs are optional; when given, each raises ClickTab with its tab id.
            if (btnColor is not null)
            {
                btnColor.Clicked += HandleTabActivated;
                btnColor.ButtonId = (int)BatchTabType.SETTING_TAB_BTN_COLOR;
            }
            if (btnMono is not null)
            {
                btnMono.Clicked += HandleTabActivated;
                btnMono.ButtonId = (int)BatchTabType.SETTING_TAB_BTN_BW;
            }
        }

        public void InitializeTargetItems(System.Collections.Generic.List<CtmListViewItem> allItems, System.Collections.Generic.List<CtmListViewItem> selectedItems, bool bMono)
        {
            // A null selected list yields two empty target lists even when allItems has entries;
            // otherwise both lists go through View with the mono flag.
            if (selectedItems is not null)
            {
                targetAll = bMono ? View(allItems,true) : View(allItems,false);
                targetSelected = bMono ? View(selectedItems,true) : View(selectedItems, false);
            }
            else
            {
                targetAll = targetSelected = [];
            }
        }

        protected void InitializeSppaSelector(CtmSppaSelectorH sppaSelector)
        {
            // The stored id is pushed into the selector first; HandleSppaSelectionChanged copies
            // the selector's id back, narrowed to a byte.
            sppaSelector.SppaID = sppaId;
            sppaSelector.SelectionChangedHandler = HandleSppaSelectionChanged;
        }

        protected void HandleSppaSelectionChanged(object sender, EventArgs evt)
        {
            var sppaSelector = (CtmSppaSelectorH)sender;
            sppaId = (byte)sppaSelector.SppaID;
        }

        protected void HandleCloseActivated(object? sender, EventArgs e)
        {
            CtmButton close = (CtmButton)sender;
            // The event args carry an empty collection, and the hosting dialog reads only Ok from
            // them.
            ClickClose?.Invoke(this, new BatchSettingCloseEventArgs([], close.ButtonId == (int)ButtonId.BTN_ID_BUTTON_OK));
        }

        protected void HandleTabActivated(object? sender, EventArgs e)
        {
            var tab = (CtmButton)sender;

            // The button, not this view, is passed as sender so the handler can read its ButtonId.
            ClickTab?.Invoke(tab, e);
        }

        public ClassDllCapabilityData CapabilityData { set => capabilityData = value; }
        public ClassAdjustmentParameters AdjustParams { set => adjustParams = value; }

        public virtual void SetUpdateAdjust(ref System.Collections.Generic.List<EAdjustmentParameters> param2)
        {
        }

        protected void HandleAdjustPaletteParamChanged(EAdjustmentParameters id, AdjustChangeParam param)
        {

			var key = id;
			adjustParams.GetAdjustmentState();
			int gvsState = 0;

			// gvsState becomes 1 only when the adjustment state exists and Gvs is set; otherwise
			// activation is left alone.
			if (adjustParams.GetAdjustmentState() is { } && adjustParams.GetAdjustmentState().Gvs
				)
			{
				gvsState = 1;
			}

            switch (gvsState)
            {
                // Examples for key A: {B: DISABLE} adds A as DISABLE; {B: ENABLE, A: ENABLE} turns
                // A to DISABLE; {B: ENABLE} or an empty map stays unchanged.
                case 1:
                    // The key is disabled when any entry is disabled or the key itself is enabled.
                    if (param.activateParams.Any(p => p.Value == AdjustChangeType.ADJUST_CHANGE_TYPE_DISABLE || (param.activateParams.ContainsKey(key) && param.activateParams[key] == AdjustChangeType.ADJUST_CHANGE_TYPE_ENABLE)))
                    {
                        param.activateParams[key] = AdjustChangeType.ADJUST_CHANGE_TYPE_DISABLE;
                    }

                    break;
			}
		}

        protected void HandleCustomNameEdited(object sender, CustomNameEditEventArgs e)
        {

        }

        public void HandleAdjustLstChanged(object sender, EventArgs e)
        {
        }

        private void SetupAdjustParams2CustomName(EPaletteProcessMode processMode, string selectName)
        {
            // Both arguments are ignored; the call only asks consideringMultiScreens to update its
            // adjustment parameters.
            consideringMultiScreens?.SetUpdateAdjustmentParam();
        }
    }
        #endregion
}
