/*
 * Hosts save and delete buttons for custom adjustment names, plus a drop-down of saved names. Each
 * button fetches the black-and-white or color name list according to ProcessMode and shows a modal
 * dialog over the control's window. When that dialog returns code 0, the chosen name is wrapped in
 * CustomNameEditEventArgs and passed to the virtual HandleCustomNameEdited, which
 * BatchAdjustModeCtrl turns into its CustomNameEdited event. The drop-down is filled in
 * AwakeFromNib, which needs ProcessMode already set and the layout's platform view already
 * created. The bInitialized flag is cleared while the list or selection is changed in code, so
 * only other changes raise LstChanged.
 */
using LanveNor.Common;
using LanveNor.Ui.AdustPalette;
using LanveNor.Ui.Utilities;
using LanveNor.Manager.ImageProcessingManager;
using UIKit;

namespace LanveNor.Ui.Control
{
    /// <summary>
    /// Carries one confirmed edit: DeleleFlg is true when it comes from the delete dialog and false
    /// from the save dialog, and Name is the name selected there.
    /// </summary>
    public class CustomNameEditEventArgs
    {
        public bool DeleleFlg { get; private set; }
        public string Name { get; private set; }
        public CustomNameEditEventArgs(bool bDel, string name)
        {
            DeleleFlg = bDel;
            Name = name;
        }
    }
    /// <summary>
    /// Subclasses pass their own buttons to InitializeButtons, set ProcessMode, and override
    /// HandleCustomNameEdited to receive confirmed saves and deletes.
    /// </summary>
    public class AdjustModeCtrlBase : ContentView
    {
        CtmButton m_btnSave;
        CtmButton m_btnDelete;

        public AdjustModeCtrlBase()
        {
            Initialize();
        }
        private void Initialize()
        {
		}
        /// <summary>
        /// E_PROCESS_MODE_MONO selects the BW name list; every other value selects the color name
        /// list, both here and in the button handlers.
        /// </summary>
        public EPaletteProcessMode ProcessMode { get; set; }

        /// 初期化済みかどうか
        public bool bInitialized { protected get; set; }

        public virtual void AwakeFromNib()
        {
        }
        /// <summary>
        /// Button fields stay null until InitializeButtons runs, so only handlers that were
        /// actually attached are detached.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (m_btnSave != null)
            {
                m_btnSave.Activated -= HandleActivatedSave;
            }
            if (m_btnDelete != null)
            {
                m_btnDelete.Activated -= HandleActivatedDelete;
            }
        }

        /// <summary>
        /// Calling this again does not attach each click handler twice, because the earlier
        /// subscriptions are removed first.
        /// </summary>
        protected void InitializeButtons(CtmButton btnSave, CtmButton btnDelete)
        {
            this.m_btnSave = btnSave;
            this.m_btnDelete = btnDelete;

			// Assumes the shared application delegate is an AppDelegate; both buttons receive the
			// same stay, rollover and click images.
			AppDelegate ad = UIApplication.SharedApplication.Delegate as AppDelegate;
			ad.SetupButtonImage(m_btnSave, "universal_btn_stay108.png", "universal_btn_rollover108.png", "universal_btn_click108.png", "");
			ad.SetupButtonImage(m_btnDelete, "universal_btn_stay108.png", "universal_btn_rollover108.png", "universal_btn_click108.png", "");

			// ボタンイベント
			btnSave.Activated -= HandleActivatedSave;
			btnSave.Activated += HandleActivatedSave;
			btnDelete.Activated -= HandleActivatedDelete;
			btnDelete.Activated += HandleActivatedDelete;
        }
        /// <summary>
        /// The empty list created first is replaced in both branches by the list that customAdjust
        /// returns for the current ProcessMode.
        /// </summary>
        protected List<string> GetNameList()
        {
			var mainProcess = Main.MainProcess.MainProcess.getInstance();
			List<string> nameList = new List<string>();
            if (ProcessMode == EPaletteProcessMode.E_PROCESS_MODE_MONO)
            {
                nameList = mainProcess.customAdjust.getBWNameList();
            }
            else
            {
                nameList = mainProcess.customAdjust.getColorNameList();
            }
            return nameList;
        }
        /// <summary>
        /// The modal dialog is awaited, so the code after it runs only once the dialog closes;
        /// being async void, nothing awaits this handler itself.
        /// </summary>
        private async void HandleActivatedSave(object sender, EventArgs e)
        {
            List<string> nameList = null;
            var mainProcess = Main.MainProcess.MainProcess.getInstance();
            if (ProcessMode == EPaletteProcessMode.E_PROCESS_MODE_MONO)
            {
                nameList = mainProcess.customAdjust.getBWNameList();
            }
            else
            {
                nameList = mainProcess.customAdjust.getColorNameList();
            }
            Forms.AdjustModeSaveDialog saveController = new Forms.AdjustModeSaveDialog();
            saveController.NameList = nameList;
            var modalWindw = new CtmModalWnd(saveController);
            modalWindw.ParentWnd = this.Window;
            await modalWindw.RunModal();
            // Only return code 0 counts as a confirmed save; any other code returns without
            // calling HandleCustomNameEdited.
            if (saveController.retCode == 0)
            {
                string selectedName = saveController.SelectedName;
                CustomNameEditEventArgs args = new CustomNameEditEventArgs(false, selectedName);
                HandleCustomNameEdited(args);
            }
        }
        /// <summary>
        /// Same flow as saving, but the args carry DeleleFlg true so the receiver can tell a delete
        /// from a save.
        /// </summary>
        private async void HandleActivatedDelete(object sender, EventArgs e)
        {
			List<string> nameList = null;
			var mainProcess = Main.MainProcess.MainProcess.getInstance();
			if (ProcessMode == EPaletteProcessMode.E_PROCESS_MODE_MONO)
            {
                nameList = mainProcess.customAdjust.getBWNameList();
            }
            else
            {
                nameList = mainProcess.customAdjust.getColorNameList();
            }
            // 削除確認ダイアログ
            Forms.AdjustModeDeleteDialog deleteController = new Forms.AdjustModeDeleteDialog();
            deleteController.NameList = nameList;
            var modalWindw = new CtmModalWnd(deleteController);
            modalWindw.ParentWnd = this.Window;
            await modalWindw.RunModal();
            if (deleteController.retCode == 0)
            {
                string selectedName = deleteController.SelectedName;
                CustomNameEditEventArgs args = new CustomNameEditEventArgs(true, selectedName);
                HandleCustomNameEdited(args);
            }
        }
        /// <summary>
        /// Does nothing in the base; overriding it is how a subclass learns of a confirmed edit.
        /// </summary>
        protected virtual void HandleCustomNameEdited(CustomNameEditEventArgs e)
        {
        }
    }

    public partial class BatchAdjustModeCtrl : AdjustModeCtrlBase
    {
        NameListDataSource m_DataSource;
        /// <summary>
        /// Raised with this control as sender for every confirmed save or delete.
        /// </summary>
        internal event CustomNameEditEventHandler CustomNameEdited;
        /// <summary>
        /// Raised for selection changes in the drop-down, but only while bInitialized is true.
        /// </summary>
        internal event EventHandler LstChanged;
        CtmDropDownlist lst = new CtmDropDownlist();

        public BatchAdjustModeCtrl()
        {
            InitializeComponent();
        }
		/// <summary>
		/// Each handler change runs AwakeFromNib again, so its setup steps must tolerate being
		/// repeated.
		/// </summary>
		void OnHandlerChanged(object sender, EventArgs evt)
		{
			AwakeFromNib();
		}
		public override void AwakeFromNib()
        {
            base.AwakeFromNib();

            // Button setup comes first, then the name list for the current ProcessMode.
            InitializeButtons(btnSave, btnDelete);

            List<string> nameList = GetNameList();
            // Places the drop-down at x 8, y 10 inside the layout, 221 wide and 26 high, before
            // UpdateSize.
            lst.Frame = new CoreGraphics.CGRect(8, 10, 221, 26);
            lst.UpdateSize();
            lst.SelectionChanged -= HandleSelectionChanged;
            lst.SelectionChanged += HandleSelectionChanged;
            // The names are loaded before the drop-down is added to the view; InitializeNameList
            // sets bInitialized back to true when it finishes.
            InitializeNameList(nameList);
			// Requires the layout's handler to exist already, since its platform view receives the
			// drop-down.
			var view = AbsLayout.Handler.PlatformView as UIView;
			view.Add(lst);
            //macでは割り当てないと何か動きがおかしい
			NSUtility.SetupResourceTxt(view.Subviews);
        }
        protected override void Dispose(bool disposing)
        {
            if (lst != null)
            {
                lst.SelectionChanged -= HandleSelectionChanged;
            }
            base.Dispose(disposing);
        }
		public void CapabilityData(ClassDllCapabilityData value)
		{
		}
		public bool AdjustParams(ClassAdjustmentParameters value)
		{
            return true;
		}
		/// <summary>
		/// With no subscribers, a confirmed edit is simply dropped.
		/// </summary>
		protected override void HandleCustomNameEdited(CustomNameEditEventArgs e)
        {
            if (CustomNameEdited != null)
            {
                CustomNameEdited(this, e);
            }
        }
        /// <summary>
        /// Changes made by InitializeNameList or by the SelectName setter happen while bInitialized
        /// is false, so they are not forwarded.
        /// </summary>
        void HandleSelectionChanged(object sender, EventArgs e)
        {
            if (LstChanged != null && bInitialized)
            {
                LstChanged(this, e);
            }
        }
        public void InitializeNameList(List<string> nameList)
        {
            // データの初期化をしている間は、選択変更イベントを無視する
            bInitialized = false;

            // Copying means later changes to the caller's nameList do not reach the data source.
            List<string> newNameList = new List<string>(nameList);
            m_DataSource = new NameListDataSource(newNameList);
            lst.DataSource = m_DataSource;
            // An empty list disables the drop-down; one or more names enable it.
            lst.Enabled = (lst.DataSource.Count <= 0) ? false : true;
            bInitialized = true;
        }
        /// <summary>
        /// Reading gives the selected item's text, or the drop-down's shown text when nothing is
        /// selected, which can be a name outside the list.
        /// </summary>
        public string SelectName
        {
            get
            {
                int index = lst.SelectedIndex;
                if (index >= 0)
                {
                    return m_DataSource.ObjectValueForItem(index);
                }
                else
                {
                    return lst.StringValue;
                }
            }
            // Example: with names A and B, setting B selects index 1, while setting C clears any
            // selection and shows C as text; neither raises LstChanged, and bInitialized ends
            // true.
            set
            {
                // 初期化
                bInitialized = false;    // CBFunc不動作
                // 比較して同じだったら、Selectする
                int nIndex = m_DataSource.IndexOfItem(value);
                if (nIndex >= 0 && nIndex < lst.Count)
                {
                    lst.SelectItem(nIndex);
                }
                else
                {
                    // Itemの選択がなければ、選択状態をDeSelectして強制的に変更する
                    int nSelectedIndex = lst.SelectedIndex;
                    if (nSelectedIndex >= 0)
                    {
                        lst.DeselectItem(nSelectedIndex);
                    }
                    if (lst.StringValue != value)
                    {
                        lst.StringValue = value;
                    }
                }
                bInitialized = true;
            }
        }
    }
}
