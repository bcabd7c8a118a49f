/*
 * Runs a dialog that lists names in a table and reports the one the user picks. A caller assigns
 * NameList before the window loads. AwakeFromNib hands that list to the table's data source and
 * installs a delegate that sends selection changes back here, so OK is enabled only while a row is
 * selected. On OK, the selected row indexes the same list to set SelectedName, and then the base
 * class ends the dialog.
 */
using System;
using System.Collections.Generic;
using Foundation;
using AppKit;

using LanveNor.Ui.Control;
using LanveNor.Ui.Utilities;

namespace LanveNor.Ui.Forms {
	[Register ("AdjustModeDeleteDialogController")]
	public class AdjustModeDeleteDialogController : CtmDialogController {
		private List<string> m_NameList;

		[Outlet]
		CtmButton btnCancel { get; set; }

		[Outlet]
		CtmButton btnOk { get; set; }

		[Outlet]
		NSTableView tvSetting { get; set; }

		private void ReleaseDesignerOutlets() {
			if (btnCancel != null) {
				btnCancel.Dispose ();
				btnCancel = null;
			}

			if (btnOk != null) {
				btnOk.Dispose ();
				btnOk = null;
			}

			if (tvSetting != null) {
				tvSetting.Dispose ();
				tvSetting = null;
			}

		}

		#region Constructors
		public AdjustModeDeleteDialogController (IntPtr handle) : base (handle) {
			Initialize ();
		}

		[Export ("initWithCoder:")]
		public AdjustModeDeleteDialogController (NSCoder coder) : base (coder) {
			Initialize ();
		}

		public AdjustModeDeleteDialogController () : base ("AdjustModeDeleteDialog") {
			Initialize ();
		}

		void Initialize () {
			m_NameList = new List<string> ();
		}
		#endregion

		// Shared initialization code
		
		// strongly typed window accessor
		public new AdjustModeDeleteDialog Window {
			get {
				return (AdjustModeDeleteDialog)base.Window;
			}
		}

		// target name list property
		public List<string> NameList {
			// Set this before the window loads. AwakeFromNib builds the table source from the list
			// held at that moment, and dialogOk indexes this same field by row.
			set {
				m_NameList = value;
			}
		}

		public string SelectedName { get; private set; }

		// Called after the window is loaded
		public override void AwakeFromNib () {
			base.AwakeFromNib ();

			SetupTextButton(btnOk, RETURN_CODE.OK, false);
			SetupTextButton(btnCancel, RETURN_CODE.CANCEL, false);

			tvSetting.Source = new NameListTableDataSource (m_NameList);
			tvSetting.Delegate = new TableDelegate (this);
			
			// OK starts disabled because no row is selected yet; HandleSelectionDidChange turns it
			// on.
			btnOk.Enabled = false;
		}

		// Release process
		// protected method, called in the base class.
		protected override void Dispose (bool disposing) {
			// The delegate holds a reference back to this controller, so it is disposed and
			// unhooked first, then the window, then the outlets.
			tvSetting.Delegate.Dispose ();
			tvSetting.Delegate = null;

			Window.Dispose ();
			ReleaseDesignerOutlets();

			// base class call in last
			base.Dispose (disposing);
		}
		
		// selection change event
		public void HandleSelectionDidChange (object sender, EventArgs e) {
			btnOk.Enabled = (tvSetting.SelectedRowCount > 0) ? true : false;
		}

		public override void dialogOk(object sender, EventArgs e){
			// SelectedRow is -1 with no selection, but OK is enabled only while SelectedRowCount
			// is above zero, so a row exists here.
			SelectedName = m_NameList [(int)tvSetting.SelectedRow];
			base.dialogOk (sender, e);
		}

		#region Private Class

		/// <summary>
		/// Relays the table's selection-changed notification to the owning controller, passing the
		/// notification object as sender and null event args.
		/// </summary>
		private class TableDelegate : NSTableViewDelegate {
			private AdjustModeDeleteDialogController parent;

			public TableDelegate (AdjustModeDeleteDialogController parent) {
				this.parent = parent;
			}

			public override void SelectionDidChange(Foundation.NSNotification notification) {
				parent.HandleSelectionDidChange (notification.Object, null);
			}
		}
		#endregion
	}
}
