/*
 * Shared base for the adjust-mode name controls: it wires a save button and a delete button, shows
 * a modal dialog for each, and hands the chosen name to a subclass hook. ProcessMode decides
 * whether the monochrome (BW) name list or the color name list of the shared MainProcess
 * custom-adjust store is offered. A subclass must call InitializeButtons with its outlets before
 * either button reacts, as the batch control does from AwakeFromNib. Dispose detaches those
 * handlers again. When a dialog ends with code 0, HandleCustomNameEdited receives the name, with a
 * first argument of false for save and true for delete.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Foundation;
using AppKit;

using LanveNor.Main.MainProcess;
using LanveNor.Ui.AdustPalette;
using LanveNor.Ui.Forms;
using LanveNor.Preferences;
using LanveNor.Ui;
using LanveNor.Manager.DownloadManager;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;

namespace LanveNor.Ui.Control
{
	public class AdjustModeCtrlBaseController : AppKit.NSViewController
	{
		/// <summary>
		/// Kept so Dispose can detach the handlers attached in InitializeButtons; null until then,
		/// which Dispose checks for.
		/// </summary>
		private CtmButton m_btnSave;
		private CtmButton m_btnDelete;

		#region Constructors

		// Called when created from unmanaged code
        public AdjustModeCtrlBaseController(IntPtr handle)
			: base(handle)
		{
			Initialize();
		}

		public AdjustModeCtrlBaseController(NSCoder coder)
			: base(coder)
		{
			Initialize();
		}

		// Call to load from the XIB/NIB file
        public AdjustModeCtrlBaseController(string xibName, NSBundle bundle)
			: base(xibName, bundle)
		{
		}

		// Shared initialization code
		void Initialize()
		{
		}

		#endregion

        /// <summary>
        /// The mono mode selects the BW name list; every other mode falls through to the color
        /// list.
        /// </summary>
        public EPaletteProcessMode ProcessMode
        {
            get;
            set;
        }

        /// <summary>
        /// Public setter and protected getter: subclasses read it to tell programmatic list updates
        /// apart from user changes.
        /// </summary>
        public bool bInitialized { protected get; set; }


        public override void AwakeFromNib()
        {
            base.AwakeFromNib();
        }

        protected override void Dispose(bool disposing)
        {
            if (m_btnSave != null)
            {
                m_btnSave.Activated -= HandleActivatedSave;
            }

            if (m_btnDelete != null)
            {
                m_btnDelete.Activated -= HandleActivatedDelete;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both buttons get the same three image states. Each call attaches the handlers again, so
        /// call it once per pair of buttons.
        /// </summary>
        protected void InitializeButtons(CtmButton btnSave, CtmButton btnDelete)
        {
            m_btnSave = btnSave;
            m_btnDelete = btnDelete;

            AppDelegate app = NSApplication.SharedApplication.Delegate as AppDelegate;
            app.SetupButtonImage(m_btnSave, "Universal_Btn_stay108.png", "Universal_Btn_rollover108.png", "Universal_Btn_click108.png", "");
            app.SetupButtonImage(m_btnDelete, "Universal_Btn_stay108.png", "Universal_Btn_rollover108.png", "Universal_Btn_click108.png", "");

            btnSave.Activated += HandleActivatedSave;
            btnDelete.Activated += HandleActivatedDelete;
        }

        /// <summary>
        /// Returns the store's list for the current mode; the empty list created first is always
        /// replaced by one branch or the other.
        /// </summary>
        protected List<string> GetNameList()
        {
            MainProcess main = MainProcess.getInstance();
            List<string> nameList = new List<string>();
            if (ProcessMode == EPaletteProcessMode.E_PROCESS_MODE_MONO)
            {
                nameList = main.customAdjust.getBWNameList();
            }
            else
            {
                nameList = main.customAdjust.getColorNameList();
            }
            return nameList;
        }

        void HandleActivatedSave(object sender, EventArgs e)
        {
            List<string> nameList = null;
            MainProcess main = MainProcess.getInstance();
            if (ProcessMode == EPaletteProcessMode.E_PROCESS_MODE_MONO)
            {
                nameList = main.customAdjust.getBWNameList();
            }
            else
            {
                nameList = main.customAdjust.getColorNameList();
            }

            // active dialog
            AdjustModeSaveDialogController dialog = new AdjustModeSaveDialogController();
            dialog.NameList = nameList;
            NSWindow window = (NSWindow)dialog.Window;
            // The list is read fresh on every click, so the dialog sees names saved or deleted
            // earlier. Only a modal result of 0 applies the save; any other result goes straight
            // to disposing the dialog.
            if ((int)NSApplication.SharedApplication.RunModalForWindow(window) == 0)
            {
                // save
                string name = dialog.SelectedName;
                CustomNameEditEventArgs args = new CustomNameEditEventArgs(false, name);
                HandleCustomNameEdited(args);
            }
            // Disposed on both paths, after the selected name has been read.
            dialog.Dispose();
        }

        void HandleActivatedDelete(object sender, EventArgs e)
        {
            List<string> nameList = null;
            MainProcess main = MainProcess.getInstance();
            if (ProcessMode == EPaletteProcessMode.E_PROCESS_MODE_MONO)
            {
                nameList = main.customAdjust.getBWNameList();
            }
            else
            {
                nameList = main.customAdjust.getColorNameList();
            }

            // active dialog
            AdjustModeDeleteDialogController dialog = new AdjustModeDeleteDialogController();
            dialog.NameList = nameList;
            NSWindow window = (NSWindow)dialog.Window;
            // Same flow as save, but the event args carry true to mark a deletion.
            if ((int)NSApplication.SharedApplication.RunModalForWindow(window) == 0)
            {
                // delete
                string name = dialog.SelectedName;
                CustomNameEditEventArgs args = new CustomNameEditEventArgs(true, name);
                HandleCustomNameEdited(args);
            }

            dialog.Dispose();
        }

        /// <summary>
        /// Does nothing here; subclasses override it to act on the save or delete request.
        /// </summary>
        protected virtual void HandleCustomNameEdited(CustomNameEditEventArgs e)
        {
        }
    }
}
