/*
 * Runs a dialog for choosing a save name, either by picking an existing entry in a table or by
 * typing a new one. Selecting a row copies that name into the text field. Editing the field
 * enables OK whenever the trimmed text is non-empty. NameList must be assigned before the window
 * loads, because AwakeFromNib builds the table source from it. On OK, the trimmed field text
 * becomes SelectedName, not the table row.
 */
using System;
using System.Collections.Generic;
using Foundation;
using AppKit;

using LanveNor.Ui.Control;
using LanveNor.Ui.Utilities;

namespace LanveNor.Ui.Forms {
	[Register ("AdjustModeSaveDialogController")]
	public class AdjustModeSaveDialogController : CtmDialogController {
		private List<string> m_NameList;

		[Outlet]
		CtmButton btnCancel { get; set; }

		[Outlet]
		CtmButton btnOk { get; set; }

		[Outlet]
		NSTableView tvSetting { get; set; }

		[Outlet]
		NSTextField txtSetName { get; set; }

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

			if (txtSetName != null) {
				txtSetName.Dispose ();
				txtSetName = null;
			}

		}

		#region Constructors
		public AdjustModeSaveDialogController (IntPtr handle) : base (handle) {
			Initialize ();
		}

		[Export ("initWithCoder:")]
		public AdjustModeSaveDialogController (NSCoder coder) : base (coder) {
			Initialize ();
		}

		public AdjustModeSaveDialogController () : base ("AdjustModeSaveDialog") {
			Initialize ();
		}
		
		void Initialize () {
			m_NameList = new List<string> ();
		}
		#endregion
		
		// Shared initialization code
		
		// strongly typed window accessor
		public new AdjustModeSaveDialog Window {
			get {
				return (AdjustModeSaveDialog)base.Window;
			}
		}

		public List<string> NameList {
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
			
			// Subscribed here and removed first in Dispose, so the field stops calling
			// HandleTextChanged once teardown begins.
			txtSetName.Changed += HandleTextChanged;
			
			btnOk.Enabled = false;
		}

		// Release process
		// protected method, called in the base class.
		protected override void Dispose (bool disposing) {
			txtSetName.Changed -= HandleTextChanged;
			
			tvSetting.Delegate.Dispose ();
			tvSetting.Delegate = null;

			Window.Dispose ();
			ReleaseDesignerOutlets();

			// base class call in last
			base.Dispose (disposing);
		}
		
		// selection change event
		public void HandleSelectionDidChange (object sender, EventArgs e) {
			var row = tvSetting.SelectedRow;
			// Deselecting gives row -1 and clears the field. For example, selecting row 2 of [A,
			// B, C] puts C in the field and enables OK.
			txtSetName.StringValue = (row < 0) ? "" : m_NameList [(int)row];
			
			// Here OK follows the selection; HandleTextChanged applies the typed-text rule
			// instead.
			btnOk.Enabled = (row >= 0);
		}

		// text field change event, space check only
		private void HandleTextChanged(object sender, EventArgs e) {
			// Whitespace-only input such as "   " trims to an empty string and disables OK.
			var sValue = (txtSetName.StringValue).Trim();
			
			btnOk.Enabled = (sValue.Length > 0);
		}
		
		public override void dialogOk(object sender, EventArgs e){
			// Trimmed the same way as in HandleTextChanged, so " Mode1 " is returned as "Mode1".
			SelectedName = (txtSetName.StringValue).Trim ();
			base.dialogOk (sender, e);
		}
		
		#region Private Class
		
		/// <summary>
		/// Relays the table's selection-changed notification to the owning controller, with null
		/// event args.
		/// </summary>
		private class TableDelegate : NSTableViewDelegate {
			private AdjustModeSaveDialogController parent;
			
			public TableDelegate (AdjustModeSaveDialogController parent) {
				this.parent = parent;
			}

			public override void SelectionDidChange(Foundation.NSNotification notification) {
				parent.HandleSelectionDidChange(notification.Object, null);
			}
		}
		#endregion
	}
}
