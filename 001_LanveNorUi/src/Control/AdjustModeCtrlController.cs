/*
 * Hosts a CtmRvToolCtrlController in place of the rvTool placeholder view and passes the tool's
 * filter-mode, save, list, section and custom-name events on to the active review window from the
 * AppDelegate. AdjustParams reads the active review's item to choose the tool's display type and
 * to set Save/Delete. UpdateView and UpdateRvToolEnable push the review window's state back into
 * the tool. AwakeFromNib must run before the other members, because it is the only place
 * rvToolController is created. Dispose detaches the handlers and releases the tool.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Foundation;
using AppKit;
using ObjCRuntime;
using CoreGraphics;
using LanveNor.Manager;
using LanveNor.Ui.View;
using LanveNor.Ui.Common;
using LanveNor.Ui.Forms;
using LanveNor.Ui.AdustPalette;
using LanveNor.Common;
using ImageProcessingManager = LanveNor.Manager.ImageProcessingManager;

namespace LanveNor.Ui.Control
{
	[Register ("AdjustModeCtrlController")]
	public class AdjustModeCtrlController : AdjustModeCtrlBaseController
	{
        /// <summary>
        /// Created only in AwakeFromNib, and only when the rvTool outlet exists; the other members
        /// use it without a null check.
        /// </summary>
        private CtmRvToolCtrlController rvToolController = null;
        /// <summary>
        /// Set by AdjustParams from the active review window, then passed to the tool by
        /// UpdateRvToolEnable; it stays null until AdjustParams has found an active review.
        /// </summary>
        private CtmListViewItem m_Item;

        #region -- Project Explorer / Properties --

        [Outlet]
        CtmButton btnDelete { get; set; }

        [Outlet]
        CtmButton btnSave { get; set; }

        /// <summary>
        /// Placeholder from the nib whose frame positions the tool view; it is released as soon as
        /// the tool has replaced it.
        /// </summary>
        [Outlet]
        NSView rvTool { get; set; }

        /// <summary>
        /// Each outlet is disposed only when non-null, so rvTool, already nulled in AwakeFromNib,
        /// is skipped.
        /// </summary>
        void ReleaseDesignerOutlets ()
        {
            if (btnDelete != null)
            {
                btnDelete.Dispose();
                btnDelete = null;
            }

            if (btnSave != null) {
                btnSave.Dispose();
                btnSave = null;
            }

            if (rvTool != null)
            {
                rvTool.Dispose();
                rvTool = null;
            }
        }

        #endregion

		#region Event
		internal event AdjustParamChangedEventHandler AdjustParamChanged;
		#endregion

		#region Constructors

		public AdjustModeCtrlController(IntPtr handle) : base (handle)
		{
			Initialize ();
		}
		[Export("initWithCoder:")]
		public AdjustModeCtrlController(NSCoder coder) : base (coder)
		{
			Initialize ();
		}
		public AdjustModeCtrlController() : base ("AdjustModeCtrl", NSBundle.MainBundle)
		{
			Initialize();
		}
		void Initialize ()
		{

		}
		#endregion

		//strongly typed view accessor
		public new AdjustModeCtrl View {
			get {
				return (AdjustModeCtrl)base.View;
			}
		}

		public override void AwakeFromNib ()
		{
			base.AwakeFromNib ();

            // RvTool
            if (rvTool != null) {
                // Frame is copied before the placeholder is disposed, so the tool view takes its
                // place and size.
                CGRect frame = rvTool.Frame;

                rvToolController = new CtmRvToolCtrlController();
                this.rvToolController.View.Frame = frame;
                this.View.AddSubview(this.rvToolController.View);

                // Subscribed with method-group delegates; Dispose can remove them with fresh
                // delegates because delegate equality compares target and method.
                rvToolController.FilterModeChanged += new EventHandler(HandleFilterModeChanged);
                rvToolController.BtnClicked += new EventHandler(HandleBtnSaveClicked);
                rvToolController.LstChanged += new EventHandler(HandleLstNameChanged);
                rvToolController.SectionChanged += new EventHandler(HandleSectionChanged);

                // Nulling the reference makes ReleaseDesignerOutlets skip this outlet later.
                rvTool.Dispose();
                rvTool = null;
            }
            // buttons
            InitializeButtons(this.btnSave, this.btnDelete);

            // Relies on rvToolController having been created in the block above.
            rvToolController.relocate4Palette();

            // update names
            UpdateNameList();

            // Runs after the tool view is added, so that view is part of the subviews passed in.
            NSUtility.SetupResourceTxt(this.View.Subviews);

        }
        
        protected override void Dispose(bool disposing)
		{
            // Handlers are removed before disposal, so the tool no longer calls into this
            // controller.
            if (rvToolController != null)
            {
                rvToolController.FilterModeChanged -= new EventHandler(HandleFilterModeChanged);
                rvToolController.BtnClicked -= new EventHandler(HandleBtnSaveClicked);
                rvToolController.LstChanged -= new EventHandler(HandleLstNameChanged);
                rvToolController.SectionChanged -= new EventHandler(HandleSectionChanged);

                rvToolController.Dispose();
                rvToolController = null;
            }

            this.View.Dispose();

			ReleaseDesignerOutlets ();

			base.Dispose(disposing);
		}

		public void CapabilityData(ImageProcessingManager.ClassDllCapabilityData value)
		{
		}

        /// <summary>
        /// Returns true only when there is an active review and UpdateView ran. Other file types
        /// keep FileMode with Save/Delete disabled. For an X3F item that passes isX3F, the display
        /// becomes JpgAllRule and both buttons are enabled. For an X3I item that fails isX3I, it
        /// falls back to FileMode with the buttons disabled.
        /// </summary>
        public bool AdjustParams(ImageProcessingManager.ClassAdjustmentParameters value)
        {
            bool bRet = false;
            AppDelegate appDelegate = (NSApplication.SharedApplication.Delegate as AppDelegate);
            ReviewWindowController currentReview = appDelegate.GetActiveReveiwWindow();
            if (currentReview != null)
            {
                m_Item = currentReview.Item;
                bool bEnableSave = false;
                rvToolController.DisplayType = CtmHorizon3RadioButtonCell.Type.FileMode;
                if (m_Item.imageFileInfoItem.imageFileInfo.FileType == FileIOManager.EmFileType.EM_FILE_TYPE_X3F)
                {
                    bEnableSave = BusinessLogic.isX3F(m_Item);
                    rvToolController.DisplayType = bEnableSave ? CtmHorizon3RadioButtonCell.Type.JpgAllRule : CtmHorizon3RadioButtonCell.Type.FileMode;
                }
                if (m_Item.imageFileInfoItem.imageFileInfo.FileType == FileIOManager.EmFileType.EM_FILE_TYPE_X3I)
                {
                    bEnableSave = BusinessLogic.isX3I(m_Item);
                    rvToolController.DisplayType = bEnableSave ? CtmHorizon3RadioButtonCell.Type.InstantView : CtmHorizon3RadioButtonCell.Type.FileMode;
                }

                btnSave.Enabled = bEnableSave;
                btnDelete.Enabled = bEnableSave;

                // In mono process mode, an item that cannot be saved leaves the tool's name and
                // section untouched, and the method returns false.
                if (ProcessMode == EPaletteProcessMode.E_PROCESS_MODE_MONO &&
                    bEnableSave == false)
                {
                    return bRet;
                }

                ReviewWindowController currentReviewController = appDelegate.GetActiveReveiwWindow();
                UpdateView(currentReviewController.FilterMode, currentReviewController.eSppaSection, currentReviewController.CustomName);
                bRet = true;
            }
            return bRet;
        }

        #region Rv Tool Custom Name

        /// <summary>
        /// These forwarders dereference the active review window directly, so they require one to
        /// exist when the tool raises an event.
        /// </summary>
        private void HandleFilterModeChanged(object sender, EventArgs e)
        {
            (NSApplication.SharedApplication.Delegate as AppDelegate).GetActiveReveiwWindow().HandleFilterModeChanged(sender, e);
        }

        private void HandleBtnSaveClicked(object sender, EventArgs e)
        {
            (NSApplication.SharedApplication.Delegate as AppDelegate).GetActiveReveiwWindow().HandleAdjustSaveClicked(sender, e);
        }

        private void HandleLstNameChanged(object sender, EventArgs e)
        {
            (NSApplication.SharedApplication.Delegate as AppDelegate).GetActiveReveiwWindow().HandleAdjustLstChanged(sender, e);
        }

        private void HandleSectionChanged(object sender, EventArgs e)
        {
            (NSApplication.SharedApplication.Delegate as AppDelegate).GetActiveReveiwWindow().HandleAdjustSectionChanged(sender, e);
        }

        /// <summary>
        /// The tool controller, not this controller, is passed as the sender.
        /// </summary>
        protected override void HandleCustomNameEdited(CustomNameEditEventArgs e)
        {
            (NSApplication.SharedApplication.Delegate as AppDelegate).GetActiveReveiwWindow().HandleCustomNameEdited(rvToolController, e);
        }

        /// <summary>
        /// The filter mode is applied even under loupe lock. Name and section are skipped there,
        /// and both buttons are forced off.
        /// </summary>
        public void UpdateView(EmFilterMode mode, E_SPPA_SELECT_GROUP eSection, string name)
        {
            this.rvToolController.FilterMode = mode;

            ReviewWindowController currentReviewController = (NSApplication.SharedApplication.Delegate as AppDelegate).GetActiveReveiwWindow();
            if (currentReviewController != null &&
                currentReviewController.IsLoupeLocking == true)
            {
                // Loupeロック時のデフォルトになっているため
                this.btnSave.Enabled = false;
                this.btnDelete.Enabled = false;
                return;
            }

            // The sentinel name shows the tool's no-title state. Any other name is assigned only
            // when it differs from the current selection.
            if (name == CtmRvToolCtrlController.kCustomNameNoTitle)
            {
                this.rvToolController.DisplayNameNoTitle();
            }
            else
                if (this.rvToolController.SelectedName != name)
                    this.rvToolController.SelectedName = name;
            this.rvToolController.eSppaSection = eSection;
        }

        /// <summary>
        /// The review's duplicate-image state goes to the tool. Save/Delete are then turned back on
        /// unless loupe lock is active, whatever AdjustParams chose earlier.
        /// </summary>
        public void UpdateRvToolEnable(bool bBtnEnable, ReviewWindowController.DuplicateImage duplicateImage)
        {
            rvToolController.UpdateCtrlsEnabled(m_Item, bBtnEnable, duplicateImage);

            ReviewWindowController currentReviewController = (NSApplication.SharedApplication.Delegate as AppDelegate).GetActiveReveiwWindow();
            if (currentReviewController != null &&
                currentReviewController.IsLoupeLocking == true)
            {
                // Loupeロック時のデフォルトになっているため
                this.btnSave.Enabled = false;
                this.btnDelete.Enabled = false;
                return;
            }
            // ソート変更時にSave、Deleteボタンの状態を復帰させる
            this.btnSave.Enabled = true;
            this.btnDelete.Enabled = true;

        }

        public void UpdateNameList()
        {
            List<string> pNames = GetNameList();
            rvToolController.NameList = pNames;
        }

        #endregion

        /// <summary>
        /// Write-only: true disables the whole tool.
        /// </summary>
        public bool LoupeLockActive
        {
            set
            {
                rvToolController.Enabled = !value;
            }
        }
    



	}
}
