/*
 * Hosts a colour settings panel and a mono settings panel in one dialog and applies the chosen
 * adjustments to a batch of list items. Both panels sit in the content view with colour on top.
 * Which panel is active is tracked only by whether the colour view is hidden. Each panel's close
 * and tab events come back here. A close with OK runs fileUpdate, which opens a modal progress
 * dialog over the active panel's targets and parameters. The dialog ends only when that update
 * returns true or the user closes without OK.
 */
using System;
using System.Collections.Generic;

using AppKit;
using Foundation;

using LanveNor.Common;
using LanveNor.Manager.ImageProcessingManager;
using LanveNor.Manager.FileIOManager;
using LanveNor.Ui.View;

namespace LanveNor.Ui.Forms {
	
	[Register ("BatchSettingDialogController")]
	public class BatchSettingDialogController : CtmDialogController {
		private SettingColorController m_settingColor;
		private SettingMonoController m_settingMono;

		private List<CtmListViewItem> m_allItems = null;
		private List<CtmListViewItem> m_selectedItems = null;

		private void ReleaseDesignerOutlets() {
		}

		#region Constructors

		public BatchSettingDialogController (IntPtr handle) : base (handle) {
			Initialize ();
		}

		[Export ("initWithCoder:")]
		public BatchSettingDialogController (NSCoder coder) : base (coder) {
			Initialize ();
		}

		/// <summary>
		/// Keeps the main window's item lists by reference; they reach the panels only later, in
		/// AwakeFromNib through InitializeTargetItems.
		/// </summary>
		public BatchSettingDialogController (List<CtmListViewItem> mainWindowItems, List<CtmListViewItem> mainWindowSelectedItems) : base ("BatchSettingDialog") {
			Initialize ();

			m_allItems = mainWindowItems;
			m_selectedItems = mainWindowSelectedItems;
		}

		void Initialize () {
		}

		#endregion

		// Shared initialization code

		// strongly typed window accessor
		public new BatchSettingDialog Window {
			get {
				return (BatchSettingDialog)base.Window;
			}
		}

		// Called after the window is loaded
		public override void AwakeFromNib () {
			base.AwakeFromNib ();

			m_settingColor = new SettingColorController ();
			m_settingMono = new SettingMonoController ();
			// Mono is added first and colour second, so the colour view sits above it and is shown
			// until HandleClickTab hides it.
			Window.ContentView.AddSubview (m_settingMono.View);
			Window.ContentView.AddSubview (m_settingColor.View);

			m_settingColor.ClickClose += HandleClickClose;
			m_settingMono.ClickClose += HandleClickClose;
			m_settingColor.ClickTab += HandleClickTab;
			m_settingMono.ClickTab += HandleClickTab;

			// Runs after both panels exist, since it calls into each of them.
			InitializeTargetItems ();
		}

		// Release process
		// protected method, called in the base class.

		protected override void Dispose (bool disposing) {
			if (m_settingColor != null) {
				m_settingColor.View.RemoveFromSuperview ();
				m_settingColor.Dispose ();
				m_settingColor = null;
			}

			if (m_settingMono != null) {
				m_settingMono.View.RemoveFromSuperview ();
				m_settingMono.Dispose ();
				m_settingMono = null;
			}

			Window.Dispose ();
			ReleaseDesignerOutlets ();

			// base class call in last
			base.Dispose (disposing);
		}

		// close button click event
		private void HandleClickClose(object sender, BatchSettingCloseEventArgs e) {
			// Ignores a close from the inactive panel: mono while colour is visible, or colour
			// while it is hidden.
			if ((sender == m_settingMono && !m_settingColor.View.Hidden) || (sender == m_settingColor && m_settingColor.View.Hidden)) {
				return;
			}

			// If the update does not report success, this window is brought back to the front and
			// stays open with its handlers still attached.
			if (e.bOkSelected && !fileUpdate ()) {
				Window.OrderFront (this);
				return;
			}

			// Handlers are unhooked before ending the dialog so the panels stop calling into this
			// controller.
			m_settingColor.ClickClose -= HandleClickClose;
			m_settingMono.ClickClose -= HandleClickClose;
			m_settingColor.ClickTab -= HandleClickTab;
			m_settingMono.ClickTab -= HandleClickTab;

			if (e.bOkSelected) {
				dialogOk (sender, null);
			} else {
				dialogCancel (sender, null);
			}
		}

		// mode change
		private void HandleClickTab(object sender, EventArgs e) {
			// A tab click from the colour panel hides it and reveals mono; a click from mono shows
			// colour again.
			m_settingColor.View.Hidden = (sender == m_settingColor);
		}

		// TargetItems initialization
		private void InitializeTargetItems() {
			m_settingColor.InitializeTargetItems (m_allItems, m_selectedItems, false);
			m_settingMono.InitializeTargetItems (m_allItems, m_selectedItems, true);
		}

		/// <summary>
		/// These setters dereference the panels, which exist only after AwakeFromNib, so they must
		/// be used after the window loads.
		/// </summary>
		public ClassDllCapabilityData CapabilityData {
			set {
				m_settingColor.CapabilityData = value;
				m_settingMono.CapabilityData = value;
			}
		}

		public ClassAdjustmentParameters AdjustParams {
			set {
				m_settingColor.AdjustParams = value;
				m_settingMono.AdjustParams = value;
			}
		}

		// update process
		private bool fileUpdate() {
			// Hides this window while the progress dialog runs; HandleClickClose orders it front
			// again on failure.
			Window.OrderOut (this);

			var updateParams = new List<EAdjustmentParameters> ();
			List<CtmListViewItem> updateItems = null;

			// A hidden colour view means mono is active, so parameters, targets, colour mode,
			// adjustment set and section all come from the mono panel.
			if (m_settingColor.View.Hidden) {
				// Mono
				m_settingMono.SetUpdateAdjust (ref updateParams);
				updateItems = m_settingMono.Targets;
			} else {
				// Color
				m_settingColor.SetUpdateAdjust (ref updateParams);
				updateItems = m_settingColor.Targets;
			}

			var progDialog = new ProgressStatusDialogBatchController (updateItems, (m_settingColor.View.Hidden) ? EmColor.Mono : EmColor.Color, (m_settingColor.View.Hidden) ? m_settingMono.AdjustParams : m_settingColor.AdjustParams, updateParams, (m_settingColor.View.Hidden) ? m_settingMono.eSppaSection : m_settingColor.eSppaSection);
			progDialog.Finish += HandleFinishProgressDialog;
			// started model dialog.
			NSWindow batchSettingWindow = progDialog.Window;
			// Blocks until the progress window's modal session ends; the Finish event ends it
			// through AbortModal.
			Int32 returnCode = (Int32)NSApplication.SharedApplication.RunModalForWindow (batchSettingWindow);

			progDialog.Finish -= HandleFinishProgressDialog;
			progDialog.Dispose ();

			// Success only when the session ended with NSModalResponse.Cancel. An abort from
			// HandleFinishProgressDialog returns NSModalResponse.Abort and so yields false.
			return (returnCode == (Int32)NSModalResponse.Cancel) ? true : false;
		}

		/// <summary>
		/// Static because it uses only the shared application. It ends the running modal session,
		/// making RunModalForWindow return NSModalResponse.Abort.
		/// </summary>
		private static void HandleFinishProgressDialog(object sender, EventArgs e) {
			NSApplication.SharedApplication.AbortModal ();
		}
	}
}
