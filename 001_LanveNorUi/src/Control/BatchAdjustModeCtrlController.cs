/*
 * Batch-mode name picker: a drop-down list of saved adjustment names, built on the save/delete
 * base controller. AwakeFromNib wires the buttons, fills the list from GetNameList through a
 * NameListDataSource and hooks selection changes. Save and delete requests reach listeners as
 * CustomNameEdited, and the user's list picks as LstChanged. The bInitialized flag keeps
 * programmatic refills and SelectName writes from raising LstChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AppKit;
using Foundation;

using LanveNor.Main.MainProcess;
using LanveNor.Ui.AdustPalette;
using LanveNor.Ui.Forms;
using LanveNor.Preferences;
using LanveNor.Manager.DownloadManager;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.ImageProcessingManager;

namespace LanveNor.Ui.Control
{
	[Register ("BatchAdjustModeCtrlController")]
	public class BatchAdjustModeCtrlController : AdjustModeCtrlBaseController
	{
		private NameListDataSource m_DataSource;

		#region Constructors

		// Called when created from unmanaged code
        public BatchAdjustModeCtrlController(IntPtr handle)
			: base(handle)
		{
			Initialize();
		}

		[Export("initWithCoder:")]
		public BatchAdjustModeCtrlController(NSCoder coder)
			: base(coder)
		{
			Initialize();
		}

		// Call to load from the XIB/NIB file
		public BatchAdjustModeCtrlController()
			: base("BatchAdjustModeCtrl", NSBundle.MainBundle)
		{
			Initialize();
		}

		// Shared initialization code
		void Initialize()
		{
		}

		#endregion

		// Strongly typed view accessor
		public new BatchAdjustModeCtrl View
		{
			get
			{
				return (BatchAdjustModeCtrl)base.View;
			}
		}

		public override void AwakeFromNib()
		{
			base.AwakeFromNib();
			InitializeButtons(btnSave, btnDelete);

			// initialize
            List<string> nameList = GetNameList();
            // The list reads its items from the data source rather than from its own item list.
            lst.UsesDataSource = true;
			lst.SelectionChanged += HandleSelectionChanged;
			InitializeNameList(nameList);

            NSUtility.SetupResourceTxt(this.View.Subviews);
		}

		protected override void Dispose(bool disposing)
		{
            if (disposing)
            {
            if (lst != null)
            {
                lst.SelectionChanged -= HandleSelectionChanged;
            }

            // Only a view that has already loaded is disposed, since reading View would otherwise
            // load it.
            if (ViewLoaded)
            {
                View.Dispose();
            }
            ReleaseDesignerOutlets();
            }

            base.Dispose(disposing);
		}

		#region Outlets
        [Outlet]
        CtmButton btnDelete { get; set; }
        [Outlet]
        CtmButton btnSave { get; set; }
        [Outlet]
        CtmDropDownlist lst { get; set; }
        #endregion

		private void ReleaseDesignerOutlets()
		{
            if (btnDelete != null) { btnDelete.Dispose(); btnDelete = null; }
            if (btnSave != null) { btnSave.Dispose(); btnSave = null; }
            if (lst != null) { lst.Dispose(); lst = null; }
		}

        /// <summary>
        /// Accepts capability data and ignores it.
        /// </summary>
        public void CapabilityData(ClassDllCapabilityData value)
        {

        }

        /// <summary>
        /// Ignores the parameters and always reports success.
        /// </summary>
        public bool AdjustParams(ClassAdjustmentParameters value)
        {
            return true;
        }

		#region Response Events
		
		internal event CustomNameEditEventHandler CustomNameEdited;
		protected override void HandleCustomNameEdited(CustomNameEditEventArgs e)
		{
			if (CustomNameEdited != null)
			{
				CustomNameEdited(this, e);
			}
		}

		internal event EventHandler LstChanged;
		/// <summary>
		/// Forwards only user-driven changes; while bInitialized is false the event is swallowed.
		/// </summary>
		private void HandleSelectionChanged(object sender, EventArgs e)
		{
			if (LstChanged != null && bInitialized)
			{
				LstChanged(this, e);
			}
		}

		#endregion

		#region Public Methods

        public void InitializeNameList(List<string> nameList)
		{
			bInitialized = false;

            // Copies the list so that later changes to the caller's list don't alter the data
            // source.
            List<string> tmpNameList = new List<string>(nameList);

            // The previous data source is disposed before it is replaced.
            if (m_DataSource != null) { m_DataSource.Dispose(); }
            m_DataSource = new NameListDataSource(tmpNameList);
            lst.DataSource = m_DataSource;
            lst.ReloadData();

			bInitialized = true;
		}

		public string SelectName
		{
			get
			{
                // With an item selected, the getter returns that item's text. With none selected
                // (index -1), it returns whatever text the combo box field holds, such as a typed
                // name.
                int nSelect = (int)lst.SelectedIndex;
                if (nSelect >= 0)
                {
                    return m_DataSource.ObjectValueForItem(lst, nSelect).ToString();
                }
                return lst.StringValue;

			}

			set
			{
				bInitialized = false;

                // A known name is selected. An unknown name clears any selection and is written
                // into the text field, so the getter later returns it.
                int nIndex = (int)m_DataSource.IndexOfItem(lst, value);
                if (0 <= nIndex && nIndex < lst.Count)
                {
                    lst.SelectItem(nIndex);
                }
                else
                {
                    nIndex = (int)lst.SelectedIndex;
                    if (nIndex >= 0)
                    {
                        lst.DeselectItem(nIndex);
                    }
                    lst.StringValue = value;
                }

				bInitialized = true;
			}
		}
		#endregion
	}
}
