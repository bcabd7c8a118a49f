/*
 * Drives a save-image dialog that picks its source items (all, marked or selected) from the lists
 * handed in by the caller, keeps only items that BusinessLogic.isX3F or isX3I accepts, and gathers
 * adjustment choices for the base controller's save flow. The list constructor stores the caller's
 * lists. AwakeFromNib then builds the three target lists, the color and black-and-white dropdowns
 * and the sppa group selector, and openPreference restores the last choices from the preference
 * file. SelectionChanged is the shared handler: it enables controls from the two radio matrices,
 * refreshes the size label and swaps the output-size data source. dialogOk checks the folder and
 * saves preferences before handing over to the base.
 */
using System;
using System.Collections.Generic;
using System.IO;
using AppKit;
using Foundation;
using PreferenceManager = LanveNor.Manager.PreferenceManager;
using FileIOManager = LanveNor.Manager.FileIOManager;
using LanveNor.Common;
using LanveNor.Main.MainProcess;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Ui.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.UiParts;
using LanveNor.Ui.Utilities;
using LanveNor.Ui.View;

namespace LanveNor.Ui.Forms
{
    /// <summary>
    /// Save image dialog main controller.
    /// </summary>
    [Register("SaveImageDialogMainController")]
    public class SaveImageDialogMainController : SaveImageDialogBaseController
    {

        /// <summary>
        /// The caller's lists as passed in; only the list constructor sets them, and AwakeFromNib
        /// reads m_allItems[0], so the dialog needs that constructor with a non-empty list.
        /// </summary>
        private List<CtmListViewItem> m_allItems;
        private List<CtmListViewItem> m_selectedItems;

        /// <summary>
        /// Filtered subsets matching matrixIf rows 0, 1 and 2; Initialize creates them empty,
        /// InitializeTargetItems fills them and Dispose clears them.
        /// </summary>
        private List<CtmListViewItem> m_targetAllItems;
        private List<CtmListViewItem> m_targetMarkedItems;
        private List<CtmListViewItem> m_targetSelectedItems;

        /// <summary>
        /// Backing data for lstColor and lstBw, built in InitializePanelAdj; openPreference looks
        /// saved names up in them, so it must run after that method.
        /// </summary>
        private NameListDataSource m_colDataSource;
        private NameListDataSource m_bwDataSource;

        /// <summary>
        /// Takes the place and frame of the sppaSelector view; its SelectedIndex is cast to
        /// E_SPPA_SELECT_GROUP by eSppaSection.
        /// </summary>
        private CtmSppaGroupButtonController m_sppaSelectorController;
        /// <summary>
        /// Read only by InitializeTargetItems during AwakeFromNib; when true, all three matrixIf
        /// cells are disabled, and setting it later does not change the cells.
        /// </summary>
        private Boolean m_isXEWindow;

        [Outlet]
        CtmButton btnCancel { get; set; }

        [Outlet]
        CtmButton btnOk { get; set; }

        [Outlet]
        CtmButton btnSelectFolder { get; set; }

        [Outlet]
        NSButton chkSaveX3f { get; set; }

        [Outlet]
        NSTextField lblIfSourcesizeText { get; set; }

        [Outlet]
        NSTextField lblJpegQuality { get; set; }

        [Outlet]
        CtmDropDownlist lstBw { get; set; }

        [Outlet]
        CtmDropDownlist lstColor { get; set; }

        [Outlet]
        CtmDropDownlist lstColorSpace { get; set; }

        [Outlet]
        CtmDropDownlist lstOutputFileType { get; set; }

        [Outlet]
        CtmDropDownlist lstOutputImageSize { get; set; }

        [Outlet]
        NSMatrix matrixIf { get; set; }

        [Outlet]
        NSMatrix matrixX3fAdj { get; set; }

        [Outlet]
        NSView sliderJpegQuality { get; set; }

        [Outlet]
        NSView sppaSelector { get; set; }

        [Outlet]
        NSTextField txtFolder { get; set; }

		[Action ("SelectionChanged:")]
		void SelectionChanged (NSObject sender) {
            NSMatrix matrix = sender as NSMatrix;
            if (matrix == matrixX3fAdj) {
                // Row 0 maps to EmFilterMode.X3FIMG, where the x3f checkbox is off; both custom
                // dropdowns are usable only in row 2 (CUSTOM_ADJ).
                chkSaveX3f.Enabled = matrix.SelectedRow != 0;
                lstColor.Enabled = (matrix.SelectedRow == 2);
				lstBw.Enabled = (matrix.SelectedRow == 2);
                // The sppa selector depends on both this row and the checkbox, so it is recomputed
                // whenever either changes.
                updateEnalbeSppaSelector();
                
            } else if (matrix == matrixIf) {
                var strImageSize = "";
				// Rows map to the same lists as Targets; any other row leaves the empty string in
				// the label.
				switch (matrixIf.SelectedRow) {
				case 0:
					strImageSize = BusinessLogic.GetImageSizeMP(m_targetAllItems);
					break;
				case 1:
					strImageSize = BusinessLogic.GetImageSizeMP(m_targetMarkedItems);
					break;
				case 2:
					strImageSize = BusinessLogic.GetImageSizeMP(m_targetSelectedItems);
					break;
				default:
					break;
				}
                lblIfSourcesizeText.StringValue = Utility.GetResourceStringIfNeeded(strImageSize);
                updateEnalbeSppaSelector();
            }
			// Recomputed from scratch on every call, from whichever list Targets gives for the
			// current matrixIf row. An item counts when its version is at least IFD_VERSION.V4 or
			// its type is X3R, and its sensor id tag reads "HI"; the first match ends the scan.
			m_isV4Included = false;
			foreach (CtmListViewItem item in Targets)
			{
				if (IFD_VERSION.V4 <= item.imageFileInfoItem.imageFileInfo.version || item.imageFileInfoItem.imageFileInfo.FileType == FileIOManager.EmFileType.X3R)
				{
					String sensorId = null;
					EmReturn emReturn;
					if (item.imageFileInfoItem.imageFileInfo.FileType == FileIOManager.EmFileType.X3R) {
						// X3R items read the tag from the first entry of x3fDataList, others from
						// the file info itself; if the read does not return SUCCESS, the item does
						// not count.
						emReturn = item.imageFileInfoItem.imageFileInfo.x3fDataList[0].getTagValue(FileIOManager.EmTagID.X3F_GROUP1_SENSOR_ID, ref sensorId);
					} else {
						emReturn = item.imageFileInfoItem.imageFileInfo.getTagValue(FileIOManager.EmTagID.X3F_GROUP1_SENSOR_ID, ref sensorId);
					}
					if (emReturn == EmReturn.SUCCESS && sensorId == "HI")
					{
						m_isV4Included = true;
						break;
					}
				}
			}
			if (m_isV4Included)
			{
				// If the matching data source has not been set, the dropdown keeps whatever source
				// it had before.
				if (m_sizeDataSourceWithSHI != null)
				{
					lstOutputImageSize.DataSource = m_sizeDataSourceWithSHI;
					lstOutputImageSize.ReloadData();
				}
			}
			else
			{
				if (m_sizeDataSource != null)
				{
					lstOutputImageSize.DataSource = m_sizeDataSource;
					lstOutputImageSize.ReloadData();
				}
			}
        }



        /// <summary>
        /// Each outlet that is still set is disposed and nulled, so a repeat call does nothing;
        /// sppaSelector is already null once InitializePanelAdj has replaced it.
        /// </summary>
        void ReleaseDesignerOutlets ()
        {
            if (btnCancel != null) {
                btnCancel.Dispose ();
                btnCancel = null;
            }
            if (btnOk != null) {
                btnOk.Dispose ();
                btnOk = null;
            }
            if (btnSelectFolder != null) {
                btnSelectFolder.Dispose ();
                btnSelectFolder = null;
            }
            if (chkSaveX3f != null) {
                chkSaveX3f.Dispose ();
                chkSaveX3f = null;
            }
            if (lblIfSourcesizeText != null) {
                lblIfSourcesizeText.Dispose ();
                lblIfSourcesizeText = null;
            }
            if (lblJpegQuality != null) {
                lblJpegQuality.Dispose ();
                lblJpegQuality = null;
            }
            if (lstBw != null) {
                lstBw.Dispose ();
                lstBw = null;
            }
            if (lstColor != null) {
                lstColor.Dispose ();
                lstColor = null;
            }
            if (lstColorSpace != null) {
                lstColorSpace.Dispose ();
                lstColorSpace = null;
            }
            if (lstOutputFileType != null) {
                lstOutputFileType.Dispose ();
                lstOutputFileType = null;
            }
            if (lstOutputImageSize != null) {
                lstOutputImageSize.Dispose ();
                lstOutputImageSize = null;
            }
            if (matrixIf != null) {
                matrixIf.Dispose ();
                matrixIf = null;
            }
            if (matrixX3fAdj != null) {
                matrixX3fAdj.Dispose ();
                matrixX3fAdj = null;
            }
            if (sliderJpegQuality != null) {
                sliderJpegQuality.Dispose ();
                sliderJpegQuality = null;
            }
            if (sppaSelector != null) {
                sppaSelector.Dispose ();
                sppaSelector = null;
            }
            if (txtFolder != null) {
                txtFolder.Dispose ();
                txtFolder = null;
            }
        }

        #region Constructors

        // Called when created from unmanaged code
        public SaveImageDialogMainController(IntPtr handle) : base(handle)
        {
            Initialize();
        }
        // Called when created directly from a XIB file
        [Export("initWithCoder:")]
        public SaveImageDialogMainController (NSCoder coder) : base (coder)
        {
            Initialize();
        }
        // Call to load from the XIB/NIB file
        public SaveImageDialogMainController(List<CtmListViewItem> mainWindowItems, List<CtmListViewItem> mainWindowSelectedItems)
            : base("SaveImageDialogMain")
        {
            // Initialize does not touch m_allItems or m_selectedItems, so storing them afterwards
            // is not overwritten.
            Initialize();
            m_allItems = mainWindowItems;
            m_selectedItems = mainWindowSelectedItems;
        }
        // Shared initialization code
        private void Initialize()
        {
            m_targetAllItems = new List<CtmListViewItem>();
            m_targetMarkedItems = new List<CtmListViewItem>();
            m_targetSelectedItems = new List<CtmListViewItem>();
            m_colDataSource = null;
            m_bwDataSource = null;
			m_isXEWindow = false;
        }
        #endregion

		#region Properties

		/// <summary>
		/// Narrows the base window to the dialog's own window type by a cast.
		/// </summary>
		public new SaveImageDialogMain Window {
			get { return (SaveImageDialogMain) base.Window; }
		}

        /// <summary>
        /// Any matrixIf row other than 0 to 2 yields null rather than an empty list.
        /// </summary>
        public List<CtmListViewItem> Targets
        {
            get
            {
                List<CtmListViewItem> retItems = null;
                switch (matrixIf.SelectedRow)
                {
                    case 0:
                        retItems = m_targetAllItems;
                        break;
                    case 1:
                        retItems = m_targetMarkedItems;
                        break;
                    case 2:
                        retItems = m_targetSelectedItems;
                        break;
                    default:
                        break;
                }
                return retItems;
            }
        }

        /// <summary>
        /// Rows 0 to 2 map to X3FIMG, AUTO_ADJ and CUSTOM_ADJ; any other row gives NO_ADJ.
        /// </summary>
        public EmFilterMode FilterMode
        {
            get
            {
                var emFilterMode = EmFilterMode.NO_ADJ;
				switch (matrixX3fAdj.SelectedRow)
				{
					case 0:
						emFilterMode = EmFilterMode.X3FIMG;
						break;
					case 1:
						emFilterMode = EmFilterMode.AUTO_ADJ;
						break;
					case 2:
						emFilterMode = EmFilterMode.CUSTOM_ADJ;
						break;
					default:
						break;
				}
              return emFilterMode;
            }
        }

		/// <summary>
		/// Counts only while the checkbox is enabled, so in row 0 this is false whatever the box
		/// shows.
		/// </summary>
		public Boolean X3fChecked
		{
			get
			{
				return chkSaveX3f.Enabled && chkSaveX3f.State == NSCellStateValue.On;
            }
        }

        /// <summary>
        /// Empty unless the custom row (2) is chosen, whatever the dropdown shows.
        /// </summary>
        public string CustomColorName
        {
            get
            {
                string col = "";
                if(matrixX3fAdj.SelectedRow == 2)
                {
                    col = lstColor.StringValue;
                }
                return col;
            }
        }
        public string CustomBwName
        {
            get
            {
                string col = "";
                if (matrixX3fAdj.SelectedRow == 2)
                {
                    col = lstBw.StringValue;
                }
                return col;
            }
        }
        /// <summary>
        /// The selector's index is cast directly, with no range check.
        /// </summary>
        public E_SPPA_SELECT_GROUP eSppaSection
        {
            get { return (E_SPPA_SELECT_GROUP)m_sppaSelectorController.SelectedIndex; }
        }

        public Boolean IsXEWindow
        {
            get { return m_isXEWindow; }
            set { m_isXEWindow = value; }
        }
        #endregion

        #region Override methods

        /// <summary>
        /// The order matters. Target lists must exist before InitializePanelAdj, because its
        /// SelectionChanged call walks Targets. Data sources and the sppa controller must exist
        /// before openPreference uses them.
        /// </summary>
        public override void AwakeFromNib ()
        {
            base.AwakeFromNib();
            SetupTextButton(btnOk, RETURN_CODE.OK);
            SetupTextButton(btnCancel, RETURN_CODE.CANCEL);
			txtFolder.Editable = true;

            InitializePanelOP(lstOutputImageSize, lstColorSpace, lstOutputFileType, sliderJpegQuality, lblJpegQuality, true);
            InitializePanelSP(btnSelectFolder, txtFolder);
            InitializeTargetItems();
            InitializePanelAdj();

			// The folder is the part of the first item's path before its last "/", e.g.
			// "/a/b/c.X3F" gives "/a/b"; the path must contain a "/".
			var idx = m_allItems[0].imageFileInfoItem.imageFileInfo.FileName.LastIndexOf("/");
			txtFolder.StringValue = m_allItems[0].imageFileInfoItem.imageFileInfo.FileName.Substring(0, idx);

            // Runs last so saved preferences override the defaults chosen above.
            openPreference();
        }

        /// <summary>
        /// Only the filtered target lists are cleared, not the caller's lists; the handler added in
        /// InitializePanelAdj is removed first.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
			chkSaveX3f.Activated -= HandleChkChanged;

            if (m_sppaSelectorController != null)
            {
                m_sppaSelectorController.View.RemoveFromSuperview();
                m_sppaSelectorController.Dispose();
                m_sppaSelectorController = null;
            }
            releaseSliderJpegQuality();
            m_targetAllItems.Clear();
            m_targetMarkedItems.Clear();
            m_targetSelectedItems.Clear();

            Window.Dispose();
            ReleaseDesignerOutlets();
            base.Dispose(disposing);
        }

		public override void dialogOk (Object sender, EventArgs e)
		{
			// A missing folder shows an error box and returns, leaving the dialog open with
			// preferences unsaved.
			if (!Directory.Exists(txtFolder.StringValue))
			{
				var msgDlg = new MessageBoxDialogOK("E_STR_MSGDLG_ERROR", "E_STR_RENAMEDLG_MSG_ALERT", null);
				msgDlg.RunModal();
				msgDlg.Dispose();
				return;
			}
            // Preferences are written only on this OK path, after the folder check passes.
            closePreference();
			base.dialogOk(sender, e);
		}

        protected override void openPreference()
        {
            base.openPreference();

            string colorSetting = PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue(kSettingName);
            string bwSetting = PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue(kSettingBWName);
            Int32 settingRb = PreferenceManager.PreferenceManager.getSPhotoproXMLFileIntValue(kSettingRB);
            string chkX3f = PreferenceManager.PreferenceManager.getSPhotoproXMLFileStringValue(kChkX3F);

            // After selecting the saved row, SelectionChanged is called directly so the checkbox,
            // dropdowns and sppa state follow the restored row.
            if (matrixX3fAdj.SelectedRow != settingRb)
            {
                matrixX3fAdj.SelectCell(settingRb, 0);
                SelectionChanged(matrixX3fAdj);

            }

            // A saved name not found, or an index out of range, leaves the dropdown's current
            // selection as is.
            Int32 i = (Int32)m_colDataSource.IndexOfItem(lstColor, colorSetting);
            if (0 <= i  && i < lstColor.Count)
            {
                lstColor.SelectItem(i);
            }
            i = (Int32)m_bwDataSource.IndexOfItem(lstBw, bwSetting);
            if (0 <= i && i < lstBw.Count)
            {
                lstBw.SelectItem(i);
            }

            int sppaGroup = PreferenceManager.PreferenceManager.getSPhotoproXMLFileIntValue(kSppaSelectGroup);
            // The saved group is assigned without a range check.
            m_sppaSelectorController.SelectedIndex = sppaGroup;

            // Only the stored string "1" means checked; the handler call then re-evaluates the
            // sppa selector.
            chkSaveX3f.State = (chkX3f == "1") ? NSCellStateValue.On : NSCellStateValue.Off;
            HandleChkChanged(chkSaveX3f, null);
        }

        protected override void closePreference()
        {
            base.closePreference();

            // 色調整プルダウン
            PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(kSettingName, lstColor.StringValue);
            // 白黒調整プルダウン
            PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(kSettingBWName, lstBw.StringValue);

            // Stored as text and read back as an int under the same key by openPreference.
            PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(kSettingRB, matrixX3fAdj.SelectedRow.ToString());

            // Saved only while enabled, so in row 0 the previously stored value is kept; the sppa
            // group below follows the same rule.
            if (chkSaveX3f.Enabled)
            {
                PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(kChkX3F, (chkSaveX3f.State == NSCellStateValue.On) ? "1" : "0");
            }

            if(m_sppaSelectorController.Enabled)
            {
                int sppaGroup = (int)eSppaSection;
                PreferenceManager.PreferenceManager.setSPhotoproXMLFileValue(kSppaSelectGroup, sppaGroup.ToString());
            }

        }

        /// <summary>
        /// The marked list is a subset of the all list, but the selected list is filtered from
        /// m_selectedItems on its own, not checked against m_allItems.
        /// </summary>
        private void InitializeTargetItems()
        {
            foreach(CtmListViewItem item in m_allItems)
            {
                if(BusinessLogic.isX3F(item) || BusinessLogic.isX3I(item))
                {
                    m_targetAllItems.Add(item);
                }
            }
            foreach (CtmListViewItem item in m_targetAllItems)
            {
                if (item.Mark)
                {
                    m_targetMarkedItems.Add(item);
                }
            }
            foreach (CtmListViewItem item in m_selectedItems)
            {
                if (BusinessLogic.isX3F(item) || BusinessLogic.isX3I(item))
                {
                    m_targetSelectedItems.Add(item);
                }
            }
			// In the normal case cell 0 is left as the nib set it; cells 1 and 2 are enabled only
			// when their lists are non-empty.
			var matrixIfCells = matrixIf.Cells;
			if (!IsXEWindow)
			{
				matrixIfCells[1].Enabled = m_targetMarkedItems.Count > 0;
				matrixIfCells[2].Enabled = m_targetSelectedItems.Count > 0;
			}
			else
			{
				matrixIfCells[0].Enabled = false;
				matrixIfCells[1].Enabled = false;
				matrixIfCells[2].Enabled = false;
			}

            var strImageSize = "";
            // Default source preference is selected, then marked; with neither, the row stays as
            // the nib left it and the size comes from the all list.
            if (m_targetSelectedItems.Count > 0)
            {
                matrixIf.SelectCell(2, 0);
                strImageSize = BusinessLogic.GetImageSizeMP(m_targetSelectedItems);
            }
            else if (m_targetMarkedItems.Count > 0)
            {
                matrixIf.SelectCell(1, 0);
                strImageSize = BusinessLogic.GetImageSizeMP(m_targetMarkedItems);
            }
            else
            {
                strImageSize = BusinessLogic.GetImageSizeMP(m_targetAllItems);
            }
            lblIfSourcesizeText.StringValue = Utility.GetResourceStringIfNeeded(strImageSize);

			// The all cell always gets the count text appended; the other two only when it is
			// non-empty.
			var strNumber = BusinessLogic.GetImagesCountAndTotalSizeString(m_targetAllItems, true);
			matrixIfCells[0].SetTitleWithMnemonic(matrixIfCells[0].Title + strNumber);
			strNumber = BusinessLogic.GetImagesCountAndTotalSizeString(m_targetMarkedItems, true);
			if (strNumber.Length > 0) matrixIfCells[1].SetTitleWithMnemonic(matrixIfCells[1].Title + strNumber);
			strNumber = BusinessLogic.GetImagesCountAndTotalSizeString(m_targetSelectedItems, true);
			if (strNumber.Length > 0) matrixIfCells[2].SetTitleWithMnemonic(matrixIfCells[2].Title + strNumber);
        }

        private void InitializePanelAdj()
        {
            // sppaSelector is a placeholder whose frame positions the real selector view before it
            // is disposed.
            if (sppaSelector != null)
            {
                CoreGraphics.CGRect frame = sppaSelector.Frame;
                m_sppaSelectorController = new CtmSppaGroupButtonController();
                m_sppaSelectorController.View.Frame = frame;
                sppaSelector.Superview.AddSubview(m_sppaSelectorController.View);
                sppaSelector.Dispose();
                sppaSelector = null;
            }

            List<string> nameList = MainProcess.getInstance().customAdjust.getColorNameList();
            List<string> namelistBw = MainProcess.getInstance().customAdjust.getBWNameList();

            StringTxtData s = null;
            s = Utility.GetStringTxt4Control("E_STR_COMMON_SETTING_ORIGINAL");
            // Both lists get the localized original-setting entry at index 0, or the raw key if no
            // text is found.
            nameList.Insert(0, (s != null) ? s.Text : "E_STR_COMMON_SETTING_ORIGINAL");
            namelistBw.Insert(0, (s != null) ? s.Text : "E_STR_COMMON_SETTING_ORIGINAL");

            m_colDataSource = new NameListDataSource(nameList);
            m_bwDataSource = new NameListDataSource(namelistBw);

            lstColor.UsesDataSource = true;
            lstColor.DataSource = m_colDataSource;
            lstBw.UsesDataSource = true;
            lstBw.DataSource = m_bwDataSource;

            // XE版対応
			chkSaveX3f.Activated += HandleChkChanged;
            // Sets the initial enabled state of the checkbox, dropdowns and size source from the
            // nib's row.
            SelectionChanged(matrixX3fAdj);
        }

        private void updateEnalbeSppaSelector()
        {
            // Disabled when a non-zero row is chosen with the checkbox enabled but off. Example:
            // row 1 with the box unchecked gives false; row 0 goes on to the target check.
            bool isEnbale = !((matrixX3fAdj.SelectedRow != 0) && chkSaveX3f.Enabled && (chkSaveX3f.State == NSCellStateValue.Off));
            if(isEnbale)
            {
                // 形式が未対応の場合はDisabled
                isEnbale = false;
                // Stays enabled only if some current target has version V4 or later or is X3R.
                foreach(CtmListViewItem item in Targets)
                {
                    if (IFD_VERSION.V4 <= item.imageFileInfoItem.imageFileInfo.version || item.imageFileInfoItem.imageFileInfo.FileType == FileIOManager.EmFileType.X3R)
                    {
                        isEnbale = true;
                        break;
                    }
                }
            }
            m_sppaSelectorController.Enabled = isEnbale;
        }

        private void HandleChkChanged(object sender, EventArgs e)
        {
            updateEnalbeSppaSelector();
        }

        // Ifd情報取得
        public override void GetIfdSetting(ref Ifd ifd)
        {
            base.GetIfdSetting(ref ifd);

            // 画像調整方法タグ書き込み
            String emAdjustType = null;
            // Rows 0 to 2 write "X3F", "Auto" or "Custom"; any other row adds no tag.
            switch(matrixX3fAdj.SelectedRow)
            {
                case 0:
                    emAdjustType = "X3F";
                    break;
                case 1:
                    emAdjustType = "Auto";
                    break;
                case 2:
                    emAdjustType = "Custom";
                    break;
                default:
                    break;
            }
            
            if (emAdjustType != null)
            {
                BusinessLogic.AddIfdEntryAscii(ifd, EmTagID.TAG_CUSTOM_ADJUST_TYPE, emAdjustType);
            }
        }

        #endregion
    }
}
