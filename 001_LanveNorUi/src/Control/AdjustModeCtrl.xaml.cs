/*
 * Shows the review tool control (rvTool) with Save and Delete buttons for adjustment mode
 * settings, and hands each rvTool event on to the review window that AppDelegate reports as
 * active. Parameters that arrive before the native handler exists are copied and held, then
 * applied again once OnHandlerChanged runs. The arguments of the last UpdateRvToolEnable call are
 * stored so that the next AdjustParams can repeat that call after it sets the display type for the
 * new item. JPEG and TIFF items hide both buttons and ask the host through
 * ChangeSmallViewSizeEvent to shrink the view; other types restore it through ResetViewSizeEvent.
 */
using System.Diagnostics;
using Microsoft.Maui.Graphics.Platform;
using UIKit;

using LanveNor.Common;
using LanveNor.Manager.FileIOManager;

namespace LanveNor.Ui.Control
{
    public partial class AdjustModeCtrl : AdjustModeCtrlBase
    {
        /// <summary>
        /// The argument is the new, smaller height worked out in UpdateRvToolEnable (the current
        /// height minus 25), not the 25 itself.
        /// </summary>
        public delegate void ChangeSmallViewSizeDelegate(float minusSize);
        public delegate void ResetlViewSizeDelegate();
        /// <summary>
        /// Raised only for JPEG and TIFF items, from UpdateRvToolEnable.
        /// </summary>
        public ChangeSmallViewSizeDelegate ChangeSmallViewSizeEvent;
        /// <summary>
        /// Raised for every other file type when an item is known, so the host can undo the shrink.
        /// </summary>
        public ResetlViewSizeDelegate ResetViewSizeEvent;

        /// <summary>
        /// Becomes true in OnHandlerChanged; until then AdjustParams only stores a copy and builds
        /// no view state.
        /// </summary>
        bool bHandlerChanged = false;

        /// <summary>
        /// Item of the active review window, taken in AdjustParams; UpdateRvToolEnable reads its
        /// file type and passes it to rvTool.
        /// </summary>
        View.CtmListViewItem? m_Item = null;
        /// <summary>
        /// Parameters received before the handler was ready; OnHandlerChanged passes them to
        /// AdjustParams again.
        /// </summary>
        private Manager.ImageProcessingManager.ClassAdjustmentParameters? tmpAdjParam;
        /// <summary>
        /// Set by UpdateRvToolEnable and cleared by AdjustParams once that call has been repeated.
        /// </summary>
        private bool bUpdated;
        private bool bLastBtnEnable;
        private Forms.ReviewWindow.DuplicateImage eLastDuplicateImage;

        public AdjustModeCtrl()
        {
            InitializeComponent();
            UpdateNameList();
            if (rvTool is not null)
            {
                // Every handler looks up the active review window and calls its matching method,
                // so these events assume such a window exists.
                rvTool.FilterModeChanged     += HandleFilterModeChanged;
                rvTool.BtnClicked            += HandleBtnSaveClicked;
                rvTool.LstChanged            += HandleLstNameChanged;
                rvTool.SectionChanged        += HandleSectionChanged;
            }
            InitializeButtons(btnSave, btnDelete);
            rvTool.WidthRequest = 218;
            rvTool.HeightRequest = 64;
            rvTool.relocate4Palette();
        }

        // 前回RVToolの位置に戻す
        public void OnHandlerChanged(Object? sender, EventArgs evt)
        {
            // Text setup needs the platform view, so it runs here. The flag must be set before the
            // stored parameters are applied, or AdjustParams would only store them again.
            AwakeFromNib();
            bHandlerChanged = true;
            if (tmpAdjParam != null) { AdjustParams(tmpAdjParam); }
        }

        public Ui.AdustPalette.EPaletteProcessMode ProcessModeRv { set { rvTool.ProcessMode = value; } }

        public override void AwakeFromNib()
        {
            // 文字列設定
            var s = AbsLayout.Handler.PlatformView as UIView;
            // Applies resource text to the native subviews; this needs AbsLayout.Handler to be
            // present.
            NSUtility.SetupResourceTxt(s.Subviews);
        }

        // リソース解放処理
        protected override void Dispose(bool disposing)
        {
        }

        public void CapabilityData(Manager.ImageProcessingManager.ClassDllCapabilityData value)
        {

        }

        // 設定変更
        public bool AdjustParams(Manager.ImageProcessingManager.ClassAdjustmentParameters value)
        {
            // 画面構築前は保存クラスにコピー
            if (!bHandlerChanged) 
            {
                // Returning true while deferred reports the call as accepted, although no control
                // has changed yet.
                tmpAdjParam = new Manager.ImageProcessingManager.ClassAdjustmentParameters();
                value.copy(ref tmpAdjParam);
                return true;
            }

            // Stays false when there is no active window, or in mono mode for a file type without
            // adjustment settings.
            var bEnableUpdate = false;
            var pAppDelegate = UIApplication.SharedApplication.Delegate as AppDelegate;
            var window = pAppDelegate.GetActiveReveiwWindow();
            if (window is not null )
            {
                m_Item = window.Item;
                //  DNG	X3FとX3IとDNG process 6用調整設定の有効無効の判定を分ける
                var   IsAdjustModeSetting 
                = Common.BusinessLogic.isX3F(m_Item)                      // X3F,X3I
                | Common.BusinessLogic.isX3I(m_Item)                      // 
                | Common.BusinessLogic.isDNGProcess6(m_Item, true)// 調整設定利用可能なDNG Process 6/Process 7
                ;
                // File types not listed here leave the previous DisplayType in place.
                switch (m_Item.imageFileInfoItem.imageFileInfo.FileType)
                {
                    case EmFileType.X3F:
                        rvTool.DisplayType = Ui.Control.CtmHorizon3RadioButtonCell.Type.X3FMode;
                        break;
                    case EmFileType.X3I:
                        rvTool.DisplayType = Ui.Control.CtmHorizon3RadioButtonCell.Type.X3IMode;
                        break;
                    case EmFileType.JPEG:
                        rvTool.DisplayType = Ui.Control.CtmHorizon3RadioButtonCell.Type.JPEGMode;
                        break;
                    case EmFileType.DNGProcess6:
                    case EmFileType.DNGProcess7:
                        rvTool.DisplayType = Ui.Control.CtmHorizon3RadioButtonCell.Type.DNGProcess6Mode;
                        break;
                    case EmFileType.TIFF:
                        rvTool.DisplayType = Ui.Control.CtmHorizon3RadioButtonCell.Type.TIFFMode;
                        break;
                }
                btnSave.Enabled = IsAdjustModeSetting;
                btnDelete.Enabled = IsAdjustModeSetting;

                // Repeated after DisplayType is set, so rvTool gets the new item. This sets the
                // button states again from the loupe lock and the file type, replacing the two
                // assignments above.
                if (bUpdated)
                {
                    UpdateRvToolEnable(bLastBtnEnable, eLastDuplicateImage);
                    bUpdated = false;
                }

                // In mono mode a file type without adjustment settings returns false here, and the
                // filter, section and name are not synced.
                if (ProcessMode == Ui.AdustPalette.EPaletteProcessMode.E_PROCESS_MODE_MONO)
                {
                    if (!IsAdjustModeSetting) { return bEnableUpdate; }
                }

                var w = pAppDelegate.GetActiveReveiwWindow();
                // Syncs rvTool with the window's current filter mode, section and custom name.
                UpdateView(w.FilterMode, w.eSppaSection, w.CustomName);
                bEnableUpdate = true;
            }
             
            return bEnableUpdate;
        }
        void HandleFilterModeChanged(Object? sender, EventArgs e)
        {
            var pAppDelegate = UIApplication.SharedApplication.Delegate as AppDelegate;
            var window = pAppDelegate.GetActiveReveiwWindow();
            window.HandleFilterModeChanged( sender, e );
        }
        void HandleBtnSaveClicked(object sender, EventArgs e)
        {
            var pAppDelegate = UIApplication.SharedApplication.Delegate as AppDelegate;
            var window = pAppDelegate.GetActiveReveiwWindow();
            window.HandleAdjustSaveClicked(sender, e);
        }
        void HandleLstNameChanged(object sender, EventArgs e)
        {
            var pAppDelegate = UIApplication.SharedApplication.Delegate as AppDelegate;
            var window = pAppDelegate.GetActiveReveiwWindow();
            window.HandleAdjustLstChanged(sender, e);
        }
        void HandleSectionChanged(object sender, EventArgs e)
        {
            var pAppDelegate = UIApplication.SharedApplication.Delegate as AppDelegate;
            var window = pAppDelegate.GetActiveReveiwWindow();
            window.HandleAdjustSectionChanged(sender, e);
        }

        protected override void HandleCustomNameEdited(CustomNameEditEventArgs e)
        {
            var pAppDelegate = UIApplication.SharedApplication.Delegate as AppDelegate;
            var window = pAppDelegate.GetActiveReveiwWindow();
            // Passes rvTool, not this control, as the sender, because the edit came from rvTool.
            window.HandleCustomNameEdited(this.rvTool, e);
        }

        public void UpdateView(EmFilterMode mode, E_SPPA_SELECT_GROUP eSection, string name)
        {
            // The filter mode is always applied. Under loupe lock the buttons are then disabled,
            // and the name and section are left as they were.
            rvTool.FilterMode = mode;

			var pAppDelegate  = UIApplication.SharedApplication.Delegate as AppDelegate;
			var activeWindow  = pAppDelegate.GetActiveReveiwWindow();
			if (activeWindow != null && activeWindow.IsLoupeLocking)
			{
			    btnSave.Enabled   = false;
			    btnDelete.Enabled = false;
                return;
            }

            // This sentinel name switches rvTool to its no-title display instead of selecting an
            // entry.
            if(name == Ui.Control.CtmRvToolCtrl.kCustomNameNoTitle)
            {
                rvTool.DisplayNameNoTitle();
            }
            else
            {
                // Assigns only on a change, so an equal name does not set SelectedName again.
                if (rvTool.SelectedName != name)
                {
                    rvTool.SelectedName = name;
                }
            }

            rvTool.eSppaSection = eSection;
        }

        public void UpdateRvToolEnable(bool bBtnEnable, Forms.ReviewWindow.DuplicateImage duplicateImage)
        {
            rvTool.UpdateCtrlsEnabled(m_Item, bBtnEnable, duplicateImage);
            // Stored so that AdjustParams can repeat this call after it changes the item.
            bLastBtnEnable   = bBtnEnable;
            eLastDuplicateImage = duplicateImage;
		    bUpdated         = true;

            var pAppDelegate = UIApplication.SharedApplication.Delegate as AppDelegate;
            var window       = pAppDelegate.GetActiveReveiwWindow();
            // Loupe lock disables both buttons; otherwise both are enabled before the file type
            // check below.
            if (window != null && window.IsLoupeLocking)
            {
                btnSave.Enabled = false;
                btnDelete.Enabled = false;
            }
            else
            {
                btnSave.Enabled   = true;
                btnDelete.Enabled = true;
            }

            if (m_Item != null)
            {
                if (m_Item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.JPEG ||
                    m_Item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.TIFF)
                {
                    btnSave.IsVisible = false;
                    btnSave.Enabled   = false;
                    btnDelete.IsVisible = false;
                    btnDelete.Enabled   = false;

                    // Example: a frame height of 120 gives 95 to ChangeSmallViewSizeEvent. A
                    // negative frame height, meaning no layout yet, falls back to HeightRequest.
                    float tmpMaxResize = 25f;
                    var frameSize = this.Frame.Size;
                    var sizeVal = 0d <= frameSize.Height ? frameSize.Height : this.HeightRequest;
                    var newSizeVal = (float)sizeVal - tmpMaxResize;
                    ChangeSmallViewSizeEvent?.Invoke(newSizeVal);
                }
                else
                {
                    btnSave.IsVisible = true;
                    // Shown again, and enabled unless the loupe is locked.
                    btnSave.Enabled   = !(window != null && window.IsLoupeLocking);
                    btnDelete.IsVisible = true;
                    btnDelete.Enabled   = !(window != null && window.IsLoupeLocking);

                    if (ResetViewSizeEvent is not null)
                    {
                        ResetViewSizeEvent();
                    }

                }
            }
        }

        public void UpdateNameList()
        {
            // Names come from the base class GetNameList and replace rvTool's list completely.
            var nameList = GetNameList();
            rvTool.NameList = nameList;
        }

        /// <summary>
        /// ルーペ固定中かどうか
        /// </summary>
        public bool LoupeLockActive
        {
            set
            {
                // Write-only: locking the loupe disables the whole rvTool, unlocking enables it.
                rvTool.Enabled = !value;
            }
        }
    }
}
