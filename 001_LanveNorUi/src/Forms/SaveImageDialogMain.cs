/*
 * Runs the save dialog for the images in a list view. On Load it splits the view's items into
 * three candidate lists (all savable, marked, selected) with running byte totals, picks a default
 * source, and restores earlier choices from PreferenceManager into the radio buttons, adjustment
 * combo boxes, the ckbX3fSetting box and the SPPA selector. Radio and checkbox handlers keep
 * m_source, m_filterMode, the output-size list and the SPPA selector's enabled state in step. OK
 * stores preferences, re-reads file info in parallel, builds an Ifd, checks the folder and runs
 * ProgressStatusDialogSaveImage.
 */
using LanveNor.Common;
using LanveNor.Main.MainProcess;
using LanveNor.Manager.FileIOManager;
using LanveNor.Manager.PreferenceManager;
using LanveNor.Ui.Common;
using LanveNor.Ui.Control;
using LanveNor.Ui.UiParts;
using LanveNor.Ui.Utilities;
using LanveNor.Ui.View;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;
using static LanveNor.Ui.Control.CtmComboBox;
using static LanveNor.Ui.Control.CtmRadioButton;
using LanveNor;
namespace LanveNor.Ui.Forms
{
    public class SaveImageDialogMain : SaveImageDialogBase
    {
        /// <summary>
        /// Set in InitializeComponenSaveImageDialogMain; supplies the custom adjustment name lists
        /// and reReadFileInfoIfSkip.
        /// </summary>
        private MainProcess m_mainProcess;
        /// <summary>
        /// Filled once by soucFileCheck during Load. An empty list makes Load return early, and
        /// btnOk_ClickEvent clears whichever list was saved.
        /// </summary>
        private List<CtmListViewItem> m_saveAllItemList = new List<CtmListViewItem>();

        /// <summary>
        /// Sum of FileSize over m_saveAllItemList; zero means the count and size suffix is not
        /// added to rdbAllSave.
        /// </summary>
        private long m_saveAllItemSize = 0;

        /// <summary>
        /// Filled by createSaveMackItemList; when it stays empty soucFileCheck disables
        /// rdbMarkSave.
        /// </summary>
        private List<CtmListViewItem> m_saveMarkItemList = new List<CtmListViewItem>(); // MARKが付いているもの

        private long m_saveMarkItemSize = 0;

        /// <summary>
        /// Holds only the selected items that pass the createSaveItemList type filter, so it can be
        /// empty even when items are selected.
        /// </summary>
        private List<CtmListViewItem> m_saveSelectItemList = new List<CtmListViewItem>();
        
        private long m_saveSelectItemSize = 0;

        /// <summary>
        /// These codes are compared with m_stSettingRb in Load and match the nCheckId values
        /// written under SaveDlg/SettingRB, so the three must stay in step.
        /// </summary>
        private const string SETTING_X3F = "0";
        private const string SETTING_AUTO = "1";
        private const string SETTING_CUSTOM = "2";
        /// <summary>
        /// Items whose imageFileInfo.version is at or above this value count as newer files in
        /// changeSppaGroupControl and updateSizeList.
        /// </summary>
        private const uint VERSION_V4CAMERA = 0x40000;
        /// <summary>
        /// Goes into the TAG_PPSETTINGMODE entry and to the progress dialog, and in RAW mode it
        /// keeps RAW files from being overwritten on re-read.
        /// </summary>
        private EmFilterMode m_filterMode = EmFilterMode.X3F_MODE;            // デフォルトはRAW(X3F)
        /// <summary>
        /// Chooses which of the three lists btnOk_ClickEvent saves; set by soucFileCheck and then
        /// by the source radio handlers.
        /// </summary>
        private EmSource m_source = EmSource.ALL_SOURCE;

        /// <summary>
        /// Disposed in Dispose only when non-null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private CtmGroupBox ctmGroupBoxSource;
        private CtmRadioButton rdbSelectSave;
        private CtmRadioButton rdbMarkSave;
        private CtmRadioButton rdbAllSave;
        private CtmGroupBox ctmGroupBox1;
        private CtmRadioButton rdbCustomFile;
        private CtmRadioButton rdbAutoFile;
        private CtmRadioButton rdbX3fFile;
        private CtmShadowLabel ctmShadowLabelColor;
        private CtmShadowLabel ctmShadowLabelBW;
        private CtmComboBox ctmComboBoxColor;
        private CtmComboBox ctmComboBoxBw;
        private CtmSppaSelectorH ctmSppaSelectorH1;

        /// <summary>
        /// The numeric values are not stored anywhere; only the member names are compared.
        /// </summary>
        private enum EmSource
        {
            ALL_SOURCE = 0,
            MARK_SOURCE = 1,
            SELECT_SOURCE = 2,
        }

        /// <summary>
        /// InitializeComponent must run first because the later steps configure and subscribe to
        /// the controls it creates.
        /// </summary>
        public SaveImageDialogMain(CtmListView clv)
            : base(clv)
        {
            InitializeComponent();
            initialzeMinMaxControl();
            InitializeComponenSaveImageDialogMain(clv);
            EnterKeyDown += btnOk_Click;    // Enter押下時のイベントハンドラ

            // Only direct children of the form are visited, so each one gets TabIndex 0 and no tab
            // stop; the radio buttons inside the group boxes get TabStop false from the designer.
            foreach (System.Windows.Forms.Control ctrls in this.Controls)
            {
                ctrls.TabIndex = 0;
                ctrls.TabStop = false;
            }

        }

        /// <summary>
        /// Replaces the three lists created by the field initializers and wires the radio and
        /// checkbox handlers that drive the rest of the dialog.
        /// </summary>
        private void InitializeComponenSaveImageDialogMain(CtmListView clv)
        {
            m_mainProcess = MainProcess.getInstance();
            m_clv = clv;
            m_saveAllItemList = new List<CtmListViewItem>();
            m_saveMarkItemList = new List<CtmListViewItem>();
            m_saveSelectItemList = new List<CtmListViewItem>();

            // ラジオボタンのイベントハンドラ
            rdbAllSave.evtHandlerChangeValue += CtmAllSaveRadioButton_evtHandlerChangeValue;
            rdbMarkSave.evtHandlerChangeValue += CtmMarkSaveRadioButton_evtHandlerChangeValue;
            rdbSelectSave.evtHandlerChangeValue += CtmSelectSaveRadioButton_evtHandlerChangeValue;
            rdbX3fFile.evtHandlerChangeValue += CtmX3fFileRadioButton_evtHandlerChangeValue;
            rdbAutoFile.evtHandlerChangeValue += CtmAutoFileRadioButton_evtHandlerChangeValue;
            rdbCustomFile.evtHandlerChangeValue += CtmCustomFileRadioButton_evtHandlerChangeValue;

            // チェックボックスのイベントハンドラ
            ckbX3fSetting.CheckedChanged += ckbX3fSetting_CheckedChanged;
            ckbX3fSetting.EnabledChanged += ckbX3fSetting_EnabledChanged;

            // Keeps the path box's own font size but uses the font family of the radio buttons.
            txbChoose.Font = new System.Drawing.Font(rdbSelectSave.Font.Name, txbChoose.Font.Size);
        }

        /// <summary>
        /// Reached from both btnOk.Click and EnterKeyDown. Preferences are stored before the save
        /// is tried, so they persist even when btnOk_ClickEvent returns false and the dialog stays
        /// open.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            setSaveDlgPreference();

            bool bRet = btnOk_ClickEvent();
            if (bRet)
            {
                Close();
            }
        }

        /// <summary>
        /// SelectedItem is non-null only after Load has filled both combo boxes and set an index of
        /// at least 0, so the setting names are stored only then.
        /// </summary>
        protected override void setSaveDlgPreference()
        {
            // The base dialog's keys are written first, then the keys for this dialog's own
            // controls.
            base.setSaveDlgPreference();

            // 前回選択の設定を保存
            if (ctmComboBoxColor.SelectedItem != null)
            {
                PreferenceManager.setSPhotoproXMLFileValue("SaveDlg/SettingName", ctmComboBoxColor.SelectedItem.ToString(), true);
                PreferenceManager.setSPhotoproXMLFileValue("SaveDlg/SettingBWName", ctmComboBoxBw.SelectedItem.ToString(), true);
            }

            // The IDs match SETTING_X3F, SETTING_AUTO and SETTING_CUSTOM. If no adjustment radio
            // is checked the value stays 0.
            int nCheckId = 0;
            if (rdbX3fFile.Checked) { nCheckId = 0; }
            else if (rdbAutoFile.Checked) { nCheckId = 1; }
            else if (rdbCustomFile.Checked) { nCheckId = 2; }
            PreferenceManager.setSPhotoproXMLFileValue("SaveDlg/SettingRB", nCheckId.ToString(), true);

            // チェックボックスが有効なときのみ保存する
            if (ckbX3fSetting.Enabled)
            {
                // While the box is disabled (RAW mode), the stored ChkX3F value is left as it was.
                PreferenceManager.setSPhotoproXMLFileValue("SaveDlg/ChkX3F", ckbX3fSetting.Checked ? "1" : "0", true);
            }

            // SPPA適用グループのコントロールが有効なときのみ保存する
            if (ctmSppaSelectorH1.Enabled)
            {
                // The group enum is stored as its integer, which Load reads back with
                // int.TryParse.
                int val = (int)ctmSppaSelectorH1.eSelectedGroup;
                PreferenceManager.setSPhotoproXMLFileValue("SaveDlg/SppaSelectGroup", val.ToString(), true);
            }
        }

        /// <summary>
        /// Order matters: the lists must be built before the labels and size options, and the
        /// adjustment radios must be set before changeSppaGroupControl runs at the end.
        /// </summary>
        private void SaveImageDialogMain_Load(object sender, EventArgs e)
        {
            // 保存対象の設定
            m_source = soucFileCheck();

            // The source chosen by soucFileCheck sets the checked radio, the size label and the
            // output-size options.
            if (m_source == EmSource.ALL_SOURCE)
            {
                rdbAllSave.Checked = true;
                lblIfSourcesizeText.Text = BusinessLogic.GetImageSizeMP(m_saveAllItemList);
                updateSizeList(m_saveAllItemList);
            }
            else if (m_source == EmSource.MARK_SOURCE)
            {
                rdbMarkSave.Checked = true;
                lblIfSourcesizeText.Text = BusinessLogic.GetImageSizeMP(m_saveMarkItemList);
                updateSizeList(m_saveMarkItemList);
            }
            else
            {
                rdbSelectSave.Checked = true;
                lblIfSourcesizeText.Text = BusinessLogic.GetImageSizeMP(m_saveSelectItemList);
                updateSizeList(m_saveSelectItemList);
            }

            // With no savable items, the destination, adjustment radios, combo boxes and SPPA
            // selector are all left at their designer state.
            if (m_saveAllItemList.Count == 0)
            {
                return;
            }
            // The first savable item's FilePath is the default destination unless a stored folder
            // replaces it.
            String saveTxbChoosedir = m_saveAllItemList[0].FilePath;

            txbChoose.Text = "";

            // 保存先を決める
            String key = "SaveDlg/LastDirPath";
            // Any m_stgSavePlace other than "0" prefers SaveDlg/LastDirPath, but only when that
            // directory still exists.
            if (m_stgSavePlace != "0")
            {
                String tmpTxbChoosedir = PreferenceManager.getSPhotoproXMLFileStringValue(key);
                if (tmpTxbChoosedir != "")
                {
                    if (System.IO.Directory.Exists(tmpTxbChoosedir))
                    {
                        saveTxbChoosedir = tmpTxbChoosedir;
                    }
                }
            }

            // 保存対象の枚数とサイズを表示
            if (m_saveAllItemSize != 0)
            {
                rdbAllSave.Text = String.Concat(rdbAllSave.Text, BusinessLogic.GetImagesCountAndTotalSizeString(m_saveAllItemList, true));
                txbChoose.Text = saveTxbChoosedir;
            }
            if (rdbMarkSave.Enabled && (m_saveMarkItemSize != 0))
            {
                rdbMarkSave.Text = String.Concat(rdbMarkSave.Text, BusinessLogic.GetImagesCountAndTotalSizeString(m_saveMarkItemList, true));
                txbChoose.Text = saveTxbChoosedir;
            }
            if (rdbSelectSave.Enabled && (m_saveSelectItemSize != 0))
            {
                rdbSelectSave.Text = String.Concat(rdbSelectSave.Text, BusinessLogic.GetImagesCountAndTotalSizeString(m_saveSelectItemList, true));
                txbChoose.Text = saveTxbChoosedir;
            }
            // m_lastDirPath is not changed when no destination was shown.
            if (txbChoose.Text != "")
            {
                m_lastDirPath = txbChoose.Text;
            }

            // Settingのラジオボタンの設定
            // 前回選択
            if (m_stSettingRb == SETTING_X3F)		// X3Fを選択
            {
                rdbX3fFile.Checked = true;
                m_filterMode = EmFilterMode.X3F_MODE;
                ctmComboBoxColor.Enabled = false;
                ctmComboBoxBw.Enabled = false;
                ckbX3fSetting.Enabled = false;
                ckbX3fSetting.ForeColor = System.Drawing.Color.Gray;
            }
            else if (m_stSettingRb == SETTING_AUTO)	// AutoSettingを選択
            {
                rdbAutoFile.Checked = true;
                m_filterMode = EmFilterMode.AUTO_MODE;
                ctmComboBoxColor.Enabled = false;
                ctmComboBoxBw.Enabled = false;
                ckbX3fSetting.Enabled = true;
                ckbX3fSetting.ForeColor = System.Drawing.Color.White;
            }
            else
            {
                // SETTING_CUSTOMとそれ以外
                rdbCustomFile.Checked = true;
                m_filterMode = EmFilterMode.CUSTOM_MODE;
                ctmComboBoxColor.Enabled = true;
                ctmComboBoxBw.Enabled = true;
                ckbX3fSetting.Enabled = true;
                ckbX3fSetting.ForeColor = System.Drawing.Color.White;
            }

            // 調整ComboBoxの設定
            String adjName = "E_STR_COMMON_SETTING_ORIGINAL";
            StringTxtData sttc = Utility.GetStringTxt4Control(adjName);
            ctmComboBoxColor.Items.Clear();
            if (sttc != null)
            {
                // The colour and font come from the string table entry when present; the BW box
                // copies them below.
                if (sttc.StringColor != null) { ctmComboBoxColor.ForeColor = (System.Drawing.Color)sttc.StringColor; }
                if (sttc.StringFont != null) { ctmComboBoxColor.Font = (System.Drawing.Font)sttc.StringFont; }
                if (sttc.Text != null) { adjName = sttc.Text; }
            }
            ctmComboBoxColor.Items.Add(adjName);
            List<string> adjList = m_mainProcess.customAdjust.getColorNameList();

            int idx = 0;
            int cnt = 1;
            foreach (String adj in adjList)
            {
                ctmComboBoxColor.Items.Add(adj);
                if (!String.IsNullOrEmpty(m_stSettingName))
                {
                    if (adj == m_stSettingName) { idx = cnt; }
                }
                cnt++;
            }
            ctmComboBoxColor.SelectedIndex = idx;

            ctmComboBoxBw.Items.Clear();
            // The BW combo is filled the same way from getBWNameList, matched against
            // m_stSettingBWName.
            ctmComboBoxBw.ForeColor = ctmComboBoxColor.ForeColor; // BW用
            ctmComboBoxBw.Font = ctmComboBoxColor.Font;           // BW用
            ctmComboBoxBw.Items.Add(adjName);
            adjList = m_mainProcess.customAdjust.getBWNameList();

            idx = 0;
            cnt = 1;
            foreach (String adj in adjList)
            {
                ctmComboBoxBw.Items.Add(adj);
                if (!String.IsNullOrEmpty(m_stSettingBWName))
                {
                    if (adj == m_stSettingBWName) { idx = cnt; }
                }
                cnt++;
            }
            ctmComboBoxBw.SelectedIndex = idx;

            // X3fSettingのCheckBoxの設定
            if (m_stChkX3b == "1")
            {
                ckbX3fSetting.Checked = true;
            }

            // SPPA適用グループの設定
            ctmSppaSelectorH1.bLastSetting = true;
            int apdLastVal = 0;
            int.TryParse(m_stSppaApd, out apdLastVal);
            ctmSppaSelectorH1.eSelectedGroup = (E_SPPA_SELECT_GROUP)apdLastVal;
            // Called last so the selector's enabled state reflects the restored source, adjustment
            // mode and checkbox.
            changeSppaGroupControl();

        }

        /// <summary>
        /// The choice order is a selection with at least one savable item, then marked items, then
        /// all. A selection with no savable item disables rdbSelectSave and returns ALL_SOURCE.
        /// Because the helpers append, this must run only once per dialog.
        /// </summary>
        private EmSource soucFileCheck()
        {
            EmSource tmpSource = EmSource.ALL_SOURCE;

            CtmListView.CtmListViewItemCollection items = m_clv.Items;
            CtmListView.CtmListViewSelectedItemCollection selectedItems = m_clv.SelectedItems;

            // The all-items list is built from every item in the view, whatever is selected.
            createSaveItemList(items, m_saveAllItemList, ref m_saveAllItemSize);

            createSaveMackItemList(items);
            if (m_saveMarkItemList.Count > 0)
            {
                // MARK写真が存在するとき
                if (tmpSource != EmSource.SELECT_SOURCE)
                {
                    tmpSource = EmSource.MARK_SOURCE;
                }
            }
            else
            {
                // MARK写真が存在しないとき
                rdbMarkSave.Enabled = false;
            }

            if (selectedItems.Count > 0)
            {
                // 選択写真が存在するとき
                tmpSource = EmSource.SELECT_SOURCE;
                // The selected collection is copied into a List so it fits the IList parameter.
                createSaveItemList(new List<CtmListViewItem>(selectedItems), m_saveSelectItemList, ref m_saveSelectItemSize);

                // 選択のうち保存対象となる写真
                if (m_saveSelectItemList.Count == 0)
                {
                    rdbSelectSave.Enabled = false;
                    // 選択写真は存在するが、保存対象が存在しないとき
                    tmpSource = EmSource.ALL_SOURCE;
                }
            }
            else
            {
                // 選択写真が存在しないとき
                rdbSelectSave.Enabled = false;
            }

            return tmpSource;
        }

        /// <summary>
        /// Appends to saveItemList and adds to size without resetting either. JPEG counts only when
        /// IsDortanexImage is set. X3I, X3F and DNG always count.
        /// </summary>
        private void createSaveItemList(IList<CtmListViewItem> ctmListViewItemCollection, List<CtmListViewItem> saveItemList, ref long size)
        {
            foreach (CtmListViewItem item in ctmListViewItemCollection)
            {
                if ((EmFileType.JPEG == item.imageFileInfoItem.imageFileInfo.FileType && item.imageFileInfoItem.imageFileInfo.IsDortanexImage)
                    || EmFileType.FOVi == item.imageFileInfoItem.imageFileInfo.FileType
                    || EmFileType.FOVb == item.imageFileInfoItem.imageFileInfo.FileType
                    || EmFileType.DNG == item.imageFileInfoItem.imageFileInfo.FileType)
                {
                    saveItemList.Add(item);
                    // Totals are kept as long so many large files do not overflow.
                    size = size + item.FileSize;
                }
                else
                {
                    // 何もしません。
                }
            }
        }

        /// <summary>
        /// File types other than JPEG, X3I, X3F and DNG are skipped. Files whose mark value
        /// cannot be read are skipped too.
        /// </summary>
        private void createSaveMackItemList(IList<CtmListViewItem> ctmListViewItemCollection)
        {
            // マークをつけた写真
            uint itemTagMarks = 0;
            // itemTagMarks is shared across iterations; it is read only when getFileTagMarkValue
            // returns true for the current item.
            foreach (CtmListViewItem item in ctmListViewItemCollection)
            {
                if (EmFileType.JPEG != item.imageFileInfoItem.imageFileInfo.FileType
                    && EmFileType.FOVi != item.imageFileInfoItem.imageFileInfo.FileType
                    && EmFileType.FOVb != item.imageFileInfoItem.imageFileInfo.FileType
                    && EmFileType.DNG != item.imageFileInfoItem.imageFileInfo.FileType)
                {
                    // 何もしません。
                }
                else
                {
                    if (FileIOUtility.getFileTagMarkValue(item.imageFileInfoItem.imageFileInfo, ref itemTagMarks))
                    {
                        // Only the lowest bit of the mark value decides whether an item is marked.
                        if ((itemTagMarks & 0x01) != 0)
                        {
                            m_saveMarkItemList.Add(item);
                            m_saveMarkItemSize += item.FileSize;
                        }
                        else
                        {
                            // 何もしません。
                        }
                    }
                    else
                    {
                        // 何もしません。
                    }
                }
            }
        }

        /// <summary>
        /// Adds one ASCII TAG_PPSETTINGMODE entry after the base entries: "Auto", "Custom" or "RAW"
        /// from m_filterMode. Any other mode adds nothing.
        /// </summary>
        protected override void getIfdSetting(ref Ifd ifd)
        {
            base.getIfdSetting(ref ifd);
            IfdEntry entry = new IfdEntry();

            String strFilterMode = null;
            switch (m_filterMode)
            {
                case EmFilterMode.AUTO_MODE:
                    strFilterMode = "Auto";
                    break;
                case EmFilterMode.CUSTOM_MODE:
                    strFilterMode = "Custom";
                    break;
                case EmFilterMode.X3F_MODE:
                    strFilterMode = "RAW";
                    break;
            }
            if (!String.IsNullOrEmpty(strFilterMode))
            {
                BusinessLogic.AddIfdEntryAscii(ifd, EmTagID.TAG_PPSETTINGMODE, strFilterMode);
            }
        }

        private bool btnOk_ClickEvent()
        {
            // targetfilenames refers to the field list itself, not a copy, so the Clear at the end
            // empties that field.
            List<CtmListViewItem> targetfilenames = m_saveAllItemList; // 保存対象全体

            Ifd ifd = new Ifd();
            bool bSpecialSetting = false;   // 特別な設定を行ったかどうか

            this.getIfdSetting(ref ifd);

            if (m_source == EmSource.ALL_SOURCE)
            {
                targetfilenames = m_saveAllItemList;
            }
            else if (m_source == EmSource.MARK_SOURCE)
            {
                targetfilenames = m_saveMarkItemList;
            }
            else
            {
                targetfilenames = m_saveSelectItemList;
            }

            // RAWを上書きしないかどうかのフラグ
            bool bNotOverWriteRAW = false;
            // RAW files are not overwritten on re-read when X3FChk is false or RAW mode is chosen.
            if (!X3FChk || m_filterMode == EmFilterMode.X3F_MODE)
            {
                bNotOverWriteRAW = true;
            }

            // Each item's file info is re-read in parallel, and any non-OK result counts as an
            // error.
            int ErrorCount = 0;

            // ファイル情報の読み直しをParallel化
            // ファイル情報の読み直しで、読み直しに失敗したアイテムが1件以上あればReturnする
            Parallel.ForEach(targetfilenames, (item, _) =>
            {
                ImageFileInfo fileInfoNew = null;
                if (m_mainProcess.reReadFileInfoIfSkip(item.imageFileInfoItem.imageFileInfo, ref fileInfoNew, bNotOverWriteRAW) != EmReturn.OK)
                {
                    int idx = ErrorCount;
                    ErrorCount = idx + 1;
                }
                else
                {
                    if (fileInfoNew != null)
                    {
                        // A fresh ImageFileInfo replaces the item's info only when the re-read
                        // returns one.
                        item.imageFileInfoItem.imageFileInfo = fileInfoNew;
                    }
                }
            });

            // A single failed re-read shows WARN_FAIL_OPEN_FILE and cancels the whole save.
            if (ErrorCount != 0)
            {
                StringTextEnums strMsg = StringTextEnums.WARN_FAIL_OPEN_FILE;
                MessageBoxDialogOK fk = new MessageBoxDialogOK(strMsg.ToString());
                fk.ShowDialog();
                fk.Dispose();
                return false;
            }

            // X3F設定時のForceEncode
            {
                // チェックボックスが有効でチェックが付いているとき
                IfdEntry entry = new IfdEntry();
                // The X3F entry (SHORT value 1) is added only when the checkbox is both enabled
                // and checked, and bSpecialSetting reports this to the progress dialog.
                if (ckbX3fSetting.Enabled && ckbX3fSetting.Checked)
                {
                    bSpecialSetting = true;
                    entry.Value.Add((ushort)1);
                    entry.fieldType = EmFieldType.SHORT;
                    entry.tagId = (uint)EmTagID.TAG_PRM_SAVE_X3F;
                    ifd.addEntry(entry);
                }

                // 著作権情報を付与するかどうかの設定
                ushort ForceCopyRight = 0;
                if (CommonPreference.bCopyrightSave)
                {
                    ForceCopyRight = 1;
                }
                entry = new IfdEntry();
                entry.Value.Add(ForceCopyRight);
                entry.fieldType = EmFieldType.SHORT;
                entry.tagId = (uint)EmTagID.TAG_PRM_SAVE_COPYRIGHT;
                ifd.addEntry(entry);
            }

            // 保存先チェック
            if (!System.IO.Directory.Exists(txbChoose.Text))
            {
                StringTextEnums strMsg = StringTextEnums.WARN_NO_FOLDER;
                MessageBoxDialogOK fk = new MessageBoxDialogOK(strMsg.ToString());
                fk.ShowDialog();
                fk.Dispose();
                return false;
            }

            // The dialog is hidden while the modal progress dialog runs with this form as its
            // owner.
            this.Hide();

            LanveNorUtility.LogDebug("+++SaveStart");

            m_lastDirPath = txbChoose.Text;

            
            ProgressStatusDialogSaveImage progressDialog = new ProgressStatusDialogSaveImage(targetfilenames, m_lastDirPath, ifd, m_filterMode, m_extension, bSpecialSetting, null, null, ctmComboBoxColor.SelectedText, ctmComboBoxBw.SelectedText, false, null, ctmSppaSelectorH1.eSelectedGroup,null, E_RPProgressStatusDialogSave.E_RP_PROGRESS_STATUS_DIALOG_SAVE_NORMAL, this.Owner);
            // isShowDialog is true only while the progress dialog is shown.
            MainWindow.GetInstance().isShowDialog = true;
            progressDialog.ShowDialog(this);
            progressDialog.Dispose();
            MainWindow.GetInstance().isShowDialog = false;

            LanveNorUtility.LogDebug("+++SaveEnd");

            // The folder, SPPA group and JPEG quality are stored only after the progress dialog
            // returns.
            PreferenceManager.setSPhotoproXMLFileValue("SaveDlg/LastDirPath", txbChoose.Text, true);

            // SPPAグループ指定を保存
            PreferenceManager.setSPhotoproXMLFileValue("SaveDlg/SppaSelectGroup", ((int)ctmSppaSelectorH1.eSelectedGroup).ToString(), true);

            // JPG品質設定を保存
            PreferenceManager.setSPhotoproXMLFileValue("SaveDlg/JPEG", ctmMultiSliderJpegQuality.SliderValue.ToString(), true);

            // Emptying the saved list means a second OK in the same dialog instance would have no
            // items for that source.
            targetfilenames.Clear();
            DialogResult = DialogResult.OK;
            return true;
        }

        /// <summary>
        /// The SPPA selector is enabled only when RAW mode is chosen or ckbX3fSetting is enabled
        /// and checked, and at least one item in the current source list has version at or above
        /// VERSION_V4CAMERA or type FOVi or DNG. For example, in Auto mode with the box checked and
        /// one FOVi item marked, Mark source enables it.
        /// </summary>
        private void changeSppaGroupControl()
        {
            // チェックボックスの表示状態を優先する
            bool bCkbX3fDispChecked = false;
            if (rdbX3fFile.Checked || (ckbX3fSetting.Enabled && ckbX3fSetting.Checked)) { bCkbX3fDispChecked = true; }

            if (bCkbX3fDispChecked)
            {
                // 編集対象ファイルを取得する
                List<CtmListViewItem> targets;

                if (rdbMarkSave.Checked)
                {
                    targets = m_saveMarkItemList;
                }
                else if (rdbAllSave.Checked)
                {
                    targets = m_saveAllItemList;
                }
                else if (rdbSelectSave.Checked)
                {
                    targets = m_saveSelectItemList;
                }
                else
                {
                    // When no source radio is checked, the selector keeps its current enabled
                    // state.
                    return;
                }

                // It is disabled first and re-enabled by the loop only when a qualifying item is
                // found.
                if (ctmSppaSelectorH1.Enabled)
                {
                    ctmSppaSelectorH1.Enabled = false;
                }

                for (int i = 0; i < targets.Count; i++)
                {
                    if (VERSION_V4CAMERA <= targets[i].imageFileInfoItem.imageFileInfo.version
                            || targets[i].imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVi
                            || targets[i].imageFileInfoItem.imageFileInfo.FileType == EmFileType.DNG
                            || targets[i].imageFileInfoItem.imageFileInfo.FileType == EmFileType.DNG)
                    {
                        ctmSppaSelectorH1.Enabled = true;
                        break;
                    }
                }
            }
            else
            {
                ctmSppaSelectorH1.Enabled = false;
            }
        }

        /// <summary>
        /// Scans the items in order. The first newer item (version at or above VERSION_V4CAMERA, or
        /// FOVi) whose resolution is HI, SHI or THI2 adds the super-hi output size. An older item
        /// with HI ends the scan without adding it, so that order decides the result. Otherwise the
        /// option is removed.
        /// </summary>
        private void updateSizeList(List<CtmListViewItem> items)
        {
            bool isSHI = false;
            foreach (CtmListViewItem item in items)
            {
                String str = null;
                EmReturn iRet;

                if (item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVi)
                {
                    // X3I files read the resolution from their first x3fDataList entry, so at least
                    // one entry is required.
                    iRet = item.imageFileInfoItem.imageFileInfo.x3fDataList[0].IfdInfo.getTagValue(EmTagID.TAG_PROP_RESOLUTION, ref str);
                }
                else
                {
                    iRet = item.imageFileInfoItem.imageFileInfo.IfdInfo.getTagValue(EmTagID.TAG_PROP_RESOLUTION, ref str);
                }

                // Items whose resolution tag cannot be read are skipped.
                if (iRet == EmReturn.OK)
                {
                    if (((VERSION_V4CAMERA <= item.imageFileInfoItem.imageFileInfo.version) || (item.imageFileInfoItem.imageFileInfo.FileType == EmFileType.FOVi)))
                    {
                        if (str == CaptureSettingConst.COMPRESSION_STRING_HI || str == CaptureSettingConst.COMPRESSION_STRING_SHI ||
                            str == CaptureSettingConst.COMPRESSION_STRING_THI2)
                        {
                            isSHI = true;
                            break;
                        }
                    }
                    else
                    {
                        if (str == CaptureSettingConst.COMPRESSION_STRING_HI)
                        {
                            break;
                        }
                    }
                }
            }

            if (isSHI)
            {
                addSHI();
            }
            else
            {
                removeSHI();
            }
        }

        /// <summary>
        /// Nothing happens when the E_STR_SAVEDLG_OP_SUPERHI string entry is missing. Otherwise the
        /// option is added once, with the super-hi label under E_SAVEDLG_OP_DOUBLESIZE.
        /// </summary>
        private void addSHI()
        {
            bool isExists = false;
            String text = "";
            StringTxtData sttc = Utility.GetStringTxt4Control("E_STR_SAVEDLG_OP_SUPERHI");
            if (sttc != null)
            {
                text = sttc.Text;

                // 追加ずみ？（List)
                foreach (string item in ctmComboBoxOutputImageSize.ListItem)
                {
                    if (item.Equals(text))
                    {
                        isExists = true;
                        break;
                    }
                }

                // 未入なら
                if (!isExists)
                {
                    // 追加
                    ctmComboBoxOutputImageSize.CtmAdd(ESavedlgOutputSize.E_SAVEDLG_OP_DOUBLESIZE, "E_STR_SAVEDLG_OP_SUPERHI");

                    // m_stOutputImagesizeが3且つ追加の際
                    if (m_stOutputImagesize == "3")
                    {
                        // When the stored output size is "3", index 3 is selected right after the
                        // option is added.
                        int val = 0;
                        int.TryParse("3", out val);
                        ctmComboBoxOutputImageSize.SelectedIndex = val;
                    }
                }
            }
        }

        /// <summary>
        /// Removes the super-hi entry by clearing the ESavedlgOutputSize items and adding back
        /// same, half and double size in that order. It does nothing when the label is absent or
        /// the string entry is missing.
        /// </summary>
        private void removeSHI()
        {
            bool isExists = false;
            String text = "";
            StringTxtData sttc = Utility.GetStringTxt4Control("E_STR_SAVEDLG_OP_SUPERHI");
            if (sttc != null)
            {
                text = sttc.Text;

                // 追加ずみ？（List)
                foreach (string item in ctmComboBoxOutputImageSize.ListItem)
                {
                    if (item.Equals(text))
                    {
                        isExists = true;
                        break;
                    }
                }

                // 追加ずみなら
                if (isExists)
                {
                    // 削除
                    ctmComboBoxOutputImageSize.CtmRemove<ESavedlgOutputSize>();

                    // E_SAVEDLG_OP_SAMESIZE、E_SAVEDLG_OP_HALFSIZE、E_SAVEDLG_OP_DOUBLESIZEを追加し直す
                    ctmComboBoxOutputImageSize.CtmAdd(ESavedlgOutputSize.E_SAVEDLG_OP_SAMESIZE, "E_STR_SAVEDLG_OP_SAMESIZE");
                    ctmComboBoxOutputImageSize.CtmAdd(ESavedlgOutputSize.E_SAVEDLG_OP_HALFSIZE, "E_STR_SAVEDLG_OP_HALFSIZE");
                    ctmComboBoxOutputImageSize.CtmAdd(ESavedlgOutputSize.E_SAVEDLG_OP_DOUBLESIZE, "E_STR_SAVEDLG_OP_DOUBLESIZE");
                }
            }
        }

        /// <summary>
        /// The three source handlers are alike: set m_source, redraw the size label at once,
        /// rebuild the output-size options and re-evaluate the SPPA selector.
        /// </summary>
        private void CtmAllSaveRadioButton_evtHandlerChangeValue(object sender, CtmRadioButtonEventArgs e)
        {
            m_source = EmSource.ALL_SOURCE;
            lblIfSourcesizeText.Text = BusinessLogic.GetImageSizeMP(m_saveAllItemList);
            lblIfSourcesizeText.Refresh();
            updateSizeList(m_saveAllItemList);
            changeSppaGroupControl();
        }

        private void CtmMarkSaveRadioButton_evtHandlerChangeValue(object sender, CtmRadioButtonEventArgs e)
        {
            m_source = EmSource.MARK_SOURCE;
            lblIfSourcesizeText.Text = BusinessLogic.GetImageSizeMP(m_saveMarkItemList);
            lblIfSourcesizeText.Refresh();
            updateSizeList(m_saveMarkItemList);
            changeSppaGroupControl();
        }

        private void CtmSelectSaveRadioButton_evtHandlerChangeValue(object sender, CtmRadioButtonEventArgs e)
        {
            m_source = EmSource.SELECT_SOURCE;
            lblIfSourcesizeText.Text = BusinessLogic.GetImageSizeMP(m_saveSelectItemList);
            lblIfSourcesizeText.Refresh();
            updateSizeList(m_saveSelectItemList);
            changeSppaGroupControl();
        }

        /// <summary>
        /// RAW mode greys out the combo boxes and checkbox. The SPPA selector is re-evaluated
        /// through ckbX3fSetting_EnabledChanged, not here.
        /// </summary>
        private void CtmX3fFileRadioButton_evtHandlerChangeValue(object sender, CtmRadioButtonEventArgs e)
        {
            m_filterMode = EmFilterMode.X3F_MODE;
            ckbX3fSetting.Enabled = false;          // RAW保存の場合は調整に対してX3F転送チェックボックスを利用しない
            ckbX3fSetting.ForeColor = System.Drawing.Color.Gray;
            ctmComboBoxColor.Enabled = false;
            ctmComboBoxBw.Enabled = false;
            ckbX3fSetting.Refresh();
        }

        /// <summary>
        /// Auto mode enables the checkbox but keeps the custom combo boxes disabled.
        /// </summary>
        private void CtmAutoFileRadioButton_evtHandlerChangeValue(object sender, CtmRadioButtonEventArgs e)
        {
            m_filterMode = EmFilterMode.AUTO_MODE;
            ckbX3fSetting.Enabled = true;
            ckbX3fSetting.ForeColor = System.Drawing.Color.White;
            ctmComboBoxColor.Enabled = false;
            ctmComboBoxBw.Enabled = false;
            ckbX3fSetting.Refresh();
        }

        /// <summary>
        /// Custom mode is the only mode that enables the colour and BW combo boxes.
        /// </summary>
        private void CtmCustomFileRadioButton_evtHandlerChangeValue(object sender, CtmRadioButtonEventArgs e)
        {
            m_filterMode = EmFilterMode.CUSTOM_MODE;
            ckbX3fSetting.Enabled = true;
            ckbX3fSetting.ForeColor = System.Drawing.Color.White;
            ctmComboBoxColor.Enabled = true;
            ctmComboBoxBw.Enabled = true;
            ckbX3fSetting.Refresh();
        }

        /// <summary>
        /// Checking or clearing the box changes whether the SPPA selector can be enabled.
        /// </summary>
        private void ckbX3fSetting_CheckedChanged(Object sender, CtmCheckBox.CheckBoxEventArgs e)
        {
            // X3fSettingのチェックボックスのオン・オフによって、SPPAグループの選択を有効・無効を切り替える
            changeSppaGroupControl();
        }

        /// <summary>
        /// Runs when an adjustment radio handler or Load changes ckbX3fSetting.Enabled.
        /// </summary>
        private void ckbX3fSetting_EnabledChanged(Object sender, EventArgs e)
        {
            // X3fSettingのチェックボックスのオン・オフによって、SPPAグループの選択を有効・無効を切り替える
            changeSppaGroupControl();
        }

        /// <summary>
        /// Frees components when disposing, then the base dialog's resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the source and adjustment groups, combo boxes and SPPA selector over the base
        /// dialog's controls. Text values here are string keys. It wires btnOk.Click and Load, and
        /// moves each control to the front of the Z-order.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SaveImageDialogMain));
            this.ctmGroupBoxSource = new CtmGroupBox();
            this.rdbSelectSave = new CtmRadioButton();
            this.rdbMarkSave = new CtmRadioButton();
            this.rdbAllSave = new CtmRadioButton();
            this.ctmGroupBox1 = new CtmGroupBox();
            this.rdbCustomFile = new CtmRadioButton();
            this.rdbAutoFile = new CtmRadioButton();
            this.rdbX3fFile = new CtmRadioButton();
            this.ctmShadowLabelColor = new CtmShadowLabel();
            this.ctmShadowLabelBW = new CtmShadowLabel();
            this.ctmComboBoxColor = new CtmComboBox();
            this.ctmComboBoxBw = new CtmComboBox();
            this.ctmSppaSelectorH1 = new CtmSppaSelectorH();
            this.ctmGroupBoxSource.SuspendLayout();
            this.ctmGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ctmDialogPanelBaseAdjustmentMode
            // 
            this.ctmDialogPanelBaseAdjustmentMode.Title = "E_STR_SAVEDLG_ADJ_TITLE";
            // 
            // ckbX3fSetting
            // 
            this.ckbX3fSetting.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ckbX3fSetting.Text = "E_STR_SAVEDLG_ADJ_X3FSAVE";
            // 
            // lblIfSourcesize
            // 
            this.lblIfSourcesize.Location = new System.Drawing.Point(49, 93);
            // 
            // lblIfSourcesizeText
            // 
            this.lblIfSourcesizeText.Location = new System.Drawing.Point(154, 93);
            this.lblIfSourcesizeText.Size = new System.Drawing.Size(274, 27);
            // 
            // btnChoose
            // 
            this.btnChoose.FlatAppearance.BorderSize = 0;
            this.btnChoose.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnChoose.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnChoose.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            // 
            // btnOk
            // 
            this.btnOk.FlatAppearance.BorderSize = 0;
            this.btnOk.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnOk.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnOk.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnOk.Location = new System.Drawing.Point(97, 499);
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.Location = new System.Drawing.Point(228, 499);
            // 
            // ctmGroupBoxSource
            // 
            this.ctmGroupBoxSource.BackColor = System.Drawing.Color.Transparent;
            this.ctmGroupBoxSource.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ctmGroupBoxSource.Controls.Add(this.rdbSelectSave);
            this.ctmGroupBoxSource.Controls.Add(this.rdbMarkSave);
            this.ctmGroupBoxSource.Controls.Add(this.rdbAllSave);
            this.ctmGroupBoxSource.Location = new System.Drawing.Point(0, 33);
            this.ctmGroupBoxSource.Name = "ctmGroupBoxSource";
            this.ctmGroupBoxSource.Size = new System.Drawing.Size(438, 59);
            this.ctmGroupBoxSource.TabIndex = 26;
            this.ctmGroupBoxSource.TabStop = false;
            // 
            // rdbSelectSave
            // 
            this.rdbSelectSave.BackColor = System.Drawing.Color.Transparent;
            this.rdbSelectSave.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("rdbSelectSave.BackgroundImage")));
            this.rdbSelectSave.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.rdbSelectSave.bBackGroundImage = true;
            this.rdbSelectSave.Checked = false;
            this.rdbSelectSave.Font = new System.Drawing.Font("Verdana", 7F);
            this.rdbSelectSave.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.rdbSelectSave.Location = new System.Drawing.Point(28, 40);
            this.rdbSelectSave.Name = "rdbSelectSave";
            this.rdbSelectSave.SelectImage = ((System.Drawing.Image)(resources.GetObject("rdbSelectSave.SelectImage")));
            this.rdbSelectSave.Shadow = true;
            this.rdbSelectSave.Size = new System.Drawing.Size(357, 17);
            this.rdbSelectSave.TabIndex = 2;
            this.rdbSelectSave.TabStop = false;
            this.rdbSelectSave.Text = "E_STR_SAVEDLG_FI_SELECT";
            this.rdbSelectSave.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.rdbSelectSave.usItemNo = 0;
            // 
            // rdbMarkSave
            // 
            this.rdbMarkSave.BackColor = System.Drawing.Color.Transparent;
            this.rdbMarkSave.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("rdbMarkSave.BackgroundImage")));
            this.rdbMarkSave.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.rdbMarkSave.bBackGroundImage = true;
            this.rdbMarkSave.Checked = false;
            this.rdbMarkSave.Font = new System.Drawing.Font("Verdana", 7F);
            this.rdbMarkSave.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.rdbMarkSave.Location = new System.Drawing.Point(28, 20);
            this.rdbMarkSave.Name = "rdbMarkSave";
            this.rdbMarkSave.SelectImage = ((System.Drawing.Image)(resources.GetObject("rdbMarkSave.SelectImage")));
            this.rdbMarkSave.Shadow = true;
            this.rdbMarkSave.Size = new System.Drawing.Size(357, 17);
            this.rdbMarkSave.TabIndex = 1;
            this.rdbMarkSave.TabStop = false;
            this.rdbMarkSave.Text = "E_STR_SAVEDLG_FI_MARK";
            this.rdbMarkSave.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.rdbMarkSave.usItemNo = 0;
            // 
            // rdbAllSave
            // 
            this.rdbAllSave.BackColor = System.Drawing.Color.Transparent;
            this.rdbAllSave.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("rdbAllSave.BackgroundImage")));
            this.rdbAllSave.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.rdbAllSave.bBackGroundImage = true;
            this.rdbAllSave.Checked = false;
            this.rdbAllSave.Font = new System.Drawing.Font("Verdana", 7F);
            this.rdbAllSave.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.rdbAllSave.Location = new System.Drawing.Point(28, 0);
            this.rdbAllSave.Name = "rdbAllSave";
            this.rdbAllSave.SelectImage = ((System.Drawing.Image)(resources.GetObject("rdbAllSave.SelectImage")));
            this.rdbAllSave.Shadow = true;
            this.rdbAllSave.Size = new System.Drawing.Size(357, 17);
            this.rdbAllSave.TabIndex = 0;
            this.rdbAllSave.TabStop = false;
            this.rdbAllSave.Text = "E_STR_SAVEDLG_FI_ALL";
            this.rdbAllSave.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.rdbAllSave.usItemNo = 0;
            // 
            // ctmGroupBox1
            // 
            this.ctmGroupBox1.BackColor = System.Drawing.Color.Transparent;
            this.ctmGroupBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ctmGroupBox1.Controls.Add(this.rdbCustomFile);
            this.ctmGroupBox1.Controls.Add(this.rdbAutoFile);
            this.ctmGroupBox1.Controls.Add(this.rdbX3fFile);
            this.ctmGroupBox1.Location = new System.Drawing.Point(3, 154);
            this.ctmGroupBox1.Name = "ctmGroupBox1";
            this.ctmGroupBox1.Size = new System.Drawing.Size(125, 82);
            this.ctmGroupBox1.TabIndex = 27;
            this.ctmGroupBox1.TabStop = false;
            // 
            // rdbCustomFile
            // 
            this.rdbCustomFile.BackColor = System.Drawing.Color.Transparent;
            this.rdbCustomFile.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("rdbCustomFile.BackgroundImage")));
            this.rdbCustomFile.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.rdbCustomFile.bBackGroundImage = true;
            this.rdbCustomFile.Checked = false;
            this.rdbCustomFile.Font = new System.Drawing.Font("Verdana", 7F);
            this.rdbCustomFile.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.rdbCustomFile.Location = new System.Drawing.Point(25, 42);
            this.rdbCustomFile.Name = "rdbCustomFile";
            this.rdbCustomFile.SelectImage = ((System.Drawing.Image)(resources.GetObject("rdbCustomFile.SelectImage")));
            this.rdbCustomFile.Shadow = true;
            this.rdbCustomFile.Size = new System.Drawing.Size(357, 18);
            this.rdbCustomFile.TabIndex = 5;
            this.rdbCustomFile.TabStop = false;
            this.rdbCustomFile.Text = "E_STR_SAVEDLG_ADJ_CUSTOM";
            this.rdbCustomFile.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.rdbCustomFile.usItemNo = 0;
            // 
            // rdbAutoFile
            // 
            this.rdbAutoFile.BackColor = System.Drawing.Color.Transparent;
            this.rdbAutoFile.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("rdbAutoFile.BackgroundImage")));
            this.rdbAutoFile.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.rdbAutoFile.bBackGroundImage = true;
            this.rdbAutoFile.Checked = false;
            this.rdbAutoFile.Font = new System.Drawing.Font("Verdana", 7F);
            this.rdbAutoFile.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.rdbAutoFile.Location = new System.Drawing.Point(25, 22);
            this.rdbAutoFile.Name = "rdbAutoFile";
            this.rdbAutoFile.SelectImage = ((System.Drawing.Image)(resources.GetObject("rdbAutoFile.SelectImage")));
            this.rdbAutoFile.Shadow = true;
            this.rdbAutoFile.Size = new System.Drawing.Size(357, 18);
            this.rdbAutoFile.TabIndex = 4;
            this.rdbAutoFile.TabStop = false;
            this.rdbAutoFile.Text = "E_STR_SAVEDLG_ADJ_AUTO";
            this.rdbAutoFile.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.rdbAutoFile.usItemNo = 0;
            // 
            // rdbX3fFile
            // 
            this.rdbX3fFile.BackColor = System.Drawing.Color.Transparent;
            this.rdbX3fFile.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("rdbX3fFile.BackgroundImage")));
            this.rdbX3fFile.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.rdbX3fFile.bBackGroundImage = true;
            this.rdbX3fFile.Checked = false;
            this.rdbX3fFile.Font = new System.Drawing.Font("Verdana", 7F);
            this.rdbX3fFile.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.rdbX3fFile.Location = new System.Drawing.Point(25, 2);
            this.rdbX3fFile.Name = "rdbX3fFile";
            this.rdbX3fFile.SelectImage = ((System.Drawing.Image)(resources.GetObject("rdbX3fFile.SelectImage")));
            this.rdbX3fFile.Shadow = true;
            this.rdbX3fFile.Size = new System.Drawing.Size(357, 18);
            this.rdbX3fFile.TabIndex = 3;
            this.rdbX3fFile.TabStop = false;
            this.rdbX3fFile.Text = "E_STR_SAVEDLG_ADJ_X3F";
            this.rdbX3fFile.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.rdbX3fFile.usItemNo = 0;
            // 
            // ctmShadowLabelColor
            // 
            this.ctmShadowLabelColor.BackColor = System.Drawing.Color.Transparent;
            this.ctmShadowLabelColor.fAlignment = 0F;
            this.ctmShadowLabelColor.Location = new System.Drawing.Point(137, 196);
            this.ctmShadowLabelColor.Name = "ctmShadowLabelColor";
            this.ctmShadowLabelColor.Shadow = true;
            this.ctmShadowLabelColor.Size = new System.Drawing.Size(62, 17);
            this.ctmShadowLabelColor.TabIndex = 0;
            this.ctmShadowLabelColor.TabStop = false;
            this.ctmShadowLabelColor.Text = "E_STR_SAVEDLG_CUSTOM_COLOR";
            this.ctmShadowLabelColor.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ctmShadowLabelColor.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmShadowLabelColor.TextFont = new System.Drawing.Font("Verdana", 7F);
            // 
            // ctmShadowLabelBW
            // 
            this.ctmShadowLabelBW.BackColor = System.Drawing.Color.Transparent;
            this.ctmShadowLabelBW.fAlignment = 0F;
            this.ctmShadowLabelBW.Location = new System.Drawing.Point(137, 218);
            this.ctmShadowLabelBW.Name = "ctmShadowLabelBW";
            this.ctmShadowLabelBW.Shadow = true;
            this.ctmShadowLabelBW.Size = new System.Drawing.Size(62, 17);
            this.ctmShadowLabelBW.TabIndex = 0;
            this.ctmShadowLabelBW.TabStop = false;
            this.ctmShadowLabelBW.Text = "E_STR_SAVEDLG_CUSTOM_BW";
            this.ctmShadowLabelBW.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ctmShadowLabelBW.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ctmShadowLabelBW.TextFont = new System.Drawing.Font("Verdana", 7F);
            // 
            // ctmComboBoxColor
            // 
            this.ctmComboBoxColor.AllLineDisp = false;
            this.ctmComboBoxColor.BackColor = System.Drawing.Color.Transparent;
            this.ctmComboBoxColor.CbPaletteParam = null;
            this.ctmComboBoxColor.CbPaletteParamBatch = null;
            this.ctmComboBoxColor.DropDownLines = 3;
            this.ctmComboBoxColor.eIconSize = ECharIconSize.E_CHARICON_SIZE_NORMAL;
            this.ctmComboBoxColor.Font = new System.Drawing.Font("Verdana", 6.75F);
            this.ctmComboBoxColor.IconSizeFix = true;
            this.ctmComboBoxColor.Location = new System.Drawing.Point(208, 194);
            this.ctmComboBoxColor.Name = "ctmComboBoxColor";
            this.ctmComboBoxColor.SelectedIndex = -1;
            this.ctmComboBoxColor.SelectedItem = null;
            this.ctmComboBoxColor.SelectedText = "ctmShadowLabel1";
            this.ctmComboBoxColor.Size = new System.Drawing.Size(217, 21);
            this.ctmComboBoxColor.TabIndex = 28;
            // 
            // ctmComboBoxBw
            // 
            this.ctmComboBoxBw.AllLineDisp = false;
            this.ctmComboBoxBw.BackColor = System.Drawing.Color.Transparent;
            this.ctmComboBoxBw.CbPaletteParam = null;
            this.ctmComboBoxBw.CbPaletteParamBatch = null;
            this.ctmComboBoxBw.DropDownLines = 3;
            this.ctmComboBoxBw.eIconSize = ECharIconSize.E_CHARICON_SIZE_NORMAL;
            this.ctmComboBoxBw.Font = new System.Drawing.Font("Verdana", 6.75F);
            this.ctmComboBoxBw.IconSizeFix = true;
            this.ctmComboBoxBw.Location = new System.Drawing.Point(208, 218);
            this.ctmComboBoxBw.Name = "ctmComboBoxBw";
            this.ctmComboBoxBw.SelectedIndex = -1;
            this.ctmComboBoxBw.SelectedItem = null;
            this.ctmComboBoxBw.SelectedText = "ctmShadowLabel1";
            this.ctmComboBoxBw.Size = new System.Drawing.Size(217, 21);
            this.ctmComboBoxBw.TabIndex = 29;
            // 
            // ctmSppaSelectorH1
            // 
            this.ctmSppaSelectorH1.AutoSize = true;
            this.ctmSppaSelectorH1.bLastSetting = true;
            this.ctmSppaSelectorH1.eSelectedGroup = default(E_SPPA_SELECT_GROUP);
            this.ctmSppaSelectorH1.Location = new System.Drawing.Point(154, 154);
            this.ctmSppaSelectorH1.Name = "ctmSppaSelectorH1";
            this.ctmSppaSelectorH1.Size = new System.Drawing.Size(211, 36);
            this.ctmSppaSelectorH1.TabIndex = 30;
            // 
            // SaveImageDialogMain
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(437, 535);
            this.Controls.Add(this.ctmSppaSelectorH1);
            this.Controls.Add(this.ctmComboBoxBw);
            this.Controls.Add(this.ctmComboBoxColor);
            this.Controls.Add(this.ctmShadowLabelBW);
            this.Controls.Add(this.ctmShadowLabelColor);
            this.Controls.Add(this.ctmGroupBox1);
            this.Controls.Add(this.ctmGroupBoxSource);
            this.Name = "SaveImageDialogMain";
            this.Text = "E_STR_SAVEDLG_TITLE";
            this.Load += new System.EventHandler(this.SaveImageDialogMain_Load);
            this.Controls.SetChildIndex(this.ctmDialogPanelBaseDestination, 0);
            this.Controls.SetChildIndex(this.ctmDialogPanelBaseOption, 0);
            this.Controls.SetChildIndex(this.ctmDialogPanelBaseSource, 0);
            this.Controls.SetChildIndex(this.ctmDialogPanelBaseAdjustmentMode, 0);
            this.Controls.SetChildIndex(this.lblJpegValue, 0);
            this.Controls.SetChildIndex(this.lblIfSourcesize, 0);
            this.Controls.SetChildIndex(this.lblIfSourcesizeText, 0);
            this.Controls.SetChildIndex(this.ckbX3fSetting, 0);
            this.Controls.SetChildIndex(this.lblOutputImageSize, 0);
            this.Controls.SetChildIndex(this.lblColorSpace, 0);
            this.Controls.SetChildIndex(this.lblOutputFileType, 0);
            this.Controls.SetChildIndex(this.lblJpegQuality, 0);
            this.Controls.SetChildIndex(this.ctmComboBoxOutputImageSize, 0);
            this.Controls.SetChildIndex(this.ctmComboBoxColorSpace, 0);
            this.Controls.SetChildIndex(this.ctmMultiSliderJpegQuality, 0);
            this.Controls.SetChildIndex(this.ctmComboBoxOutputFileType, 0);
            this.Controls.SetChildIndex(this.btnChoose, 0);
            this.Controls.SetChildIndex(this.txbChoose, 0);
            this.Controls.SetChildIndex(this.btnOk, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.ctmGroupBoxSource, 0);
            this.Controls.SetChildIndex(this.ctmGroupBox1, 0);
            this.Controls.SetChildIndex(this.ctmShadowLabelColor, 0);
            this.Controls.SetChildIndex(this.ctmShadowLabelBW, 0);
            this.Controls.SetChildIndex(this.ctmComboBoxColor, 0);
            this.Controls.SetChildIndex(this.ctmComboBoxBw, 0);
            this.Controls.SetChildIndex(this.ctmSppaSelectorH1, 0);
            this.ctmGroupBoxSource.ResumeLayout(false);
            this.ctmGroupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
